/*
 * Shows a Pattern's thread palette as a list. Row 0 is an empty placeholder with no palette entry,
 * and row r shows PaletteEntries[r-1]. Image r in the image list is the SymbolRenderer bitmap for
 * symbol r, so image and row indices line up. A context menu adds, recolors or merges, and removes
 * entries. Each of these edits the Pattern, reassigns renderer.Pattern, rebuilds the whole list
 * through ReloadList and then raises the matching event. Language and stitches-per-thread changes
 * from ConfigManager also rebuild text or rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using IxroVio;
using IxroVio.Patterns;
using ABPatternDrawing;
using CyneRa;
using IxroVio.Threads;

namespace ABDesktopControls
{
	public class PatternPaletteView : UserControl
	{
		private System.ComponentModel.IContainer components;
		private ListView lsvPaleta;
		private ColumnHeader chKolor;
		private ColumnHeader chZestaw;
		private ColumnHeader chLOczek;
		private ColumnHeader chLMotkow;
		private ImageList imageList;
		private ContextMenuStrip paletteContextMenuStrip;
		private ToolStripMenuItem dodajKolorToolStripMenuItem;
		private ToolStripSeparator toolStripSeparator3;
		private ToolStripMenuItem zmienKolorToolStripMenuItem;
		private ToolStripMenuItem usunKolorToolStripMenuItem;

		private PaletteEventHandler fColorsAddEvent;
		private PaletteEventHandler fColorsChangeEvent;
		private PaletteEventHandler fColorsRemoveEvent;
		private PaletteEventHandler fSelectedIndexChangedEvent;

		private Pattern fPattern;
		private SymbolRenderer renderer;

		private class PaletteListItem : ListViewItem
		{
			private PaletteEntry fPaletteEntry = null;

			public PaletteListItem(PaletteEntry PaletteEntry)
			{
				fPaletteEntry = PaletteEntry;
				ReloadItem();
			}

			public PaletteEntry PaletteEntry
			{
				get { return fPaletteEntry; }
			}

			public void ReloadItem()
			{
				this.SubItems.Clear();
				if (fPaletteEntry != null)
				{
					this.Text = fPaletteEntry.ThreadColor.Name;
					this.SubItems.Add(fPaletteEntry.ThreadColor.PaletteName);
					this.SubItems.Add(fPaletteEntry.Count.ToString());
					
					// The thread count is rounded up. For example, 250 stitches at 100 stitches
					// per thread gives 2.5, which is shown as 3.
					double silk_coeff = ConfigManager.Instance.StitchesPerThread;
					int threads = (int)Math.Ceiling(fPaletteEntry.Count / silk_coeff);

					this.SubItems.Add(threads.ToString());
				}
				else
				{
					this.Text = "<" + LocalizationManager.Instance.GetValue("Common", "Empty", "Brak") + ">";
				}
			}
		}

		private ConfigManager cmgr;
		private LocalizationManager lmgr;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				cmgr.ApplicationLanguageChange -= this.OnLanguageChange;
				cmgr.StitchesPerThreadChange -= this.OnStitchesPerThreadChange;
			}

			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lsvPaleta = new System.Windows.Forms.ListView();
			this.chKolor = new System.Windows.Forms.ColumnHeader();
			this.chZestaw = new System.Windows.Forms.ColumnHeader();
			this.chLOczek = new System.Windows.Forms.ColumnHeader();
			this.chLMotkow = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.paletteContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.dodajKolorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.zmienKolorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.usunKolorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.paletteContextMenuStrip.SuspendLayout();
			this.SuspendLayout();
			// 
			// lsvPaleta
			// 
			this.lsvPaleta.Alignment = System.Windows.Forms.ListViewAlignment.Left;
			this.lsvPaleta.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chKolor,
            this.chZestaw,
            this.chLOczek,
            this.chLMotkow});
			this.lsvPaleta.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lsvPaleta.FullRowSelect = true;
			this.lsvPaleta.GridLines = true;
			this.lsvPaleta.HideSelection = false;
			this.lsvPaleta.LargeImageList = this.imageList;
			this.lsvPaleta.Location = new System.Drawing.Point(0, 0);
			this.lsvPaleta.Name = "lsvPaleta";
			this.lsvPaleta.ShowGroups = false;
			this.lsvPaleta.Size = new System.Drawing.Size(364, 346);
			this.lsvPaleta.SmallImageList = this.imageList;
			this.lsvPaleta.TabIndex = 0;
			this.lsvPaleta.UseCompatibleStateImageBehavior = false;
			this.lsvPaleta.View = System.Windows.Forms.View.Details;
			this.lsvPaleta.SelectedIndexChanged += new System.EventHandler(this.lsvPaleta_SelectedIndexChanged);
			// 
			// chKolor
			// 
			this.chKolor.Text = "Kolor / Nazwa";
			this.chKolor.Width = 100;
			// 
			// chZestaw
			// 
			this.chZestaw.Text = "Zestaw";
			this.chZestaw.Width = 80;
			// 
			// chLOczek
			// 
			this.chLOczek.Text = "L. oczek";
			this.chLOczek.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// chLMotkow
			// 
			this.chLMotkow.Text = "L. motków";
			this.chLMotkow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.chLMotkow.Width = 70;
			// 
			// imageList
			// 
			this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
			this.imageList.ImageSize = new System.Drawing.Size(20, 20);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// paletteContextMenuStrip
			// 
			this.paletteContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dodajKolorToolStripMenuItem,
            this.toolStripSeparator3,
            this.zmienKolorToolStripMenuItem,
            this.usunKolorToolStripMenuItem});
			this.paletteContextMenuStrip.Name = "paletteContextMenuStrip";
			this.paletteContextMenuStrip.Size = new System.Drawing.Size(140, 76);
			// 
			// dodajKolorToolStripMenuItem
			// 
			this.dodajKolorToolStripMenuItem.Name = "dodajKolorToolStripMenuItem";
			this.dodajKolorToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
			this.dodajKolorToolStripMenuItem.Text = "Dodaj kolor";
			this.dodajKolorToolStripMenuItem.Click += new System.EventHandler(this.dodajKolorToolStripMenuItem_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(136, 6);
			// 
			// zmienKolorToolStripMenuItem
			// 
			this.zmienKolorToolStripMenuItem.Name = "zmienKolorToolStripMenuItem";
			this.zmienKolorToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
			this.zmienKolorToolStripMenuItem.Text = "Zmień kolor";
			this.zmienKolorToolStripMenuItem.Click += new System.EventHandler(this.zmienKolorToolStripMenuItem_Click);
			// 
			// usunKolorToolStripMenuItem
			// 
			this.usunKolorToolStripMenuItem.Name = "usunKolorToolStripMenuItem";
			this.usunKolorToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
			this.usunKolorToolStripMenuItem.Text = "Usuń kolor";
			this.usunKolorToolStripMenuItem.Click += new System.EventHandler(this.usunKolorToolStripMenuItem_Click);
			// 
			// PatternPaletteView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lsvPaleta);
			this.Name = "PatternPaletteView";
			this.Size = new System.Drawing.Size(364, 346);
			this.paletteContextMenuStrip.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Custom add and remove accessors keep the handlers in private fields; each raise site
		/// checks the field for null before calling it.
		/// </summary>
		public event PaletteEventHandler ColorsAdd
		{
			add
			{
				fColorsAddEvent = (PaletteEventHandler)System.Delegate.Combine(fColorsAddEvent, value);
			}
			remove
			{
				fColorsAddEvent = (PaletteEventHandler)System.Delegate.Remove(fColorsAddEvent, value);
			}
		}

		public event PaletteEventHandler ColorsChange
		{
			add
			{
				fColorsChangeEvent = (PaletteEventHandler)System.Delegate.Combine(fColorsChangeEvent, value);
			}
			remove
			{
				fColorsChangeEvent = (PaletteEventHandler)System.Delegate.Remove(fColorsChangeEvent, value);
			}
		}

		public event PaletteEventHandler ColorsRemove
		{
			add
			{
				fColorsRemoveEvent = (PaletteEventHandler)System.Delegate.Combine(fColorsRemoveEvent, value);
			}
			remove
			{
				fColorsRemoveEvent = (PaletteEventHandler)System.Delegate.Remove(fColorsRemoveEvent, value);
			}
		}

		public event PaletteEventHandler SelectedIndexChanged
		{
			add
			{
				fSelectedIndexChangedEvent = (PaletteEventHandler)System.Delegate.Combine(fSelectedIndexChangedEvent, value);
			}
			remove
			{
				fSelectedIndexChangedEvent = (PaletteEventHandler)System.Delegate.Remove(fSelectedIndexChangedEvent, value);
			}
		}

		public PatternPaletteView()
		{
			InitializeComponent();

			renderer = new SymbolRenderer(RendererStyle.Legend);
			
			renderer.SetSymbolSize(imageList.ImageSize.Width, imageList.ImageSize.Height);

			cmgr = ConfigManager.Instance;
			cmgr.ApplicationLanguageChange += this.OnLanguageChange;
			cmgr.StitchesPerThreadChange += this.OnStitchesPerThreadChange;

			lmgr = LocalizationManager.Instance;
			this.LoadLanguage();
		}

		public bool ShowCounts
		{
			// Columns 2 and 3 are the stitch and thread count columns, so more than two columns
			// means the counts are shown.
			get { return (lsvPaleta.Columns.Count > 2); }
			set
			{
				if (value == true)
				{
					if (lsvPaleta.Columns.Count <= 2)
					{
						lsvPaleta.Columns.Add(chLOczek);
						lsvPaleta.Columns.Add(chLMotkow);
					}
				}
				else if (lsvPaleta.Columns.Count > 3)
				{
					// Column 3 is removed before column 2 so that the first removal does not shift
					// the second column's index.
					lsvPaleta.Columns.RemoveAt(3);
					lsvPaleta.Columns.RemoveAt(2);
				}
			}
		}

		private void LoadLanguage()
		{
			chKolor.Text = lmgr.GetValue("Common", "ColorName", "Kolor / Nazwa");
			chZestaw.Text = lmgr.GetValue("Common", "ThreadPalette", "Zestaw");
			chLOczek.Text = lmgr.GetValue("Common", "StitchCount", "L. oczek");
			chLMotkow.Text = lmgr.GetValue("Common", "ThreadCount", "L. motków");

			dodajKolorToolStripMenuItem.Text = lmgr.GetValue("Common", "AddColors", "Dodaj kolory");
			usunKolorToolStripMenuItem.Text = lmgr.GetValue("Common", "DeleteColors", "Usuń kolory");
			zmienKolorToolStripMenuItem.Text = lmgr.GetValue("Common", "ModifyColors", "Zmień kolory");

			// Only row 0 shows localized text, its placeholder; every other row shows color data,
			// so it alone is refreshed.
			if (lsvPaleta.Items.Count > 0)
			{
				PaletteListItem item = (PaletteListItem)lsvPaleta.Items[0];
				item.ReloadItem();
			}
		}

		private void OnLanguageChange()
		{
			this.LoadLanguage();
		}

		private void OnStitchesPerThreadChange()
		{
			this.ReloadList();
		}

		private void SetMenu()
		{
			this.ContextMenuStrip = null;

			if (this.fPattern != null)
			{
				this.toolStripSeparator3.Visible = false;
				this.zmienKolorToolStripMenuItem.Visible = false;
				this.usunKolorToolStripMenuItem.Visible = false;

				// Change and remove are offered only when the selection does not include row 0,
				// because that row has no palette entry. Add is always offered once a pattern is
				// set.
				if (this.lsvPaleta.Items.Count > 0 && this.lsvPaleta.SelectedItems.Count > 0)
				{
					bool exists_tlo = false;
					for (int i = 0; i < lsvPaleta.SelectedIndices.Count && !exists_tlo; i++)
						if (lsvPaleta.SelectedIndices[i] == 0)
							exists_tlo = true;

					if (!exists_tlo)
					{
						this.toolStripSeparator3.Visible = true;
						this.zmienKolorToolStripMenuItem.Visible = true;
						this.usunKolorToolStripMenuItem.Visible = true;
					}
				}

				this.ContextMenuStrip = this.paletteContextMenuStrip;
			}
		}

		public ABPatternRenderMode RenderMode
		{
			get { return renderer.RenderMode; }
			set
			{
				// Symbol bitmaps depend on the render mode, so the list is rebuilt only when the
				// mode actually changes.
				if (renderer.RenderMode != value)
				{
					renderer.RenderMode = value;
					ReloadList();
				}

			}
		}

		public Pattern Pattern
		{
			get { return fPattern; }
			set
			{
				this.fPattern = value;
				// On null the renderer keeps its previous pattern, but ReloadList leaves the list
				// empty and SetMenu removes the menu.
				if (this.fPattern != null)
					this.renderer.Pattern = this.fPattern;
				this.ReloadList();
			}
		}

		private void ReloadList()
		{
			this.lsvPaleta.BeginUpdate();
			this.lsvPaleta.Items.Clear();
			// Images are cleared together with the rows so that image index i keeps matching row i
			// after the rebuild.
			imageList.Images.Clear();
			if (this.fPattern != null)
			{
				PaletteListItem item = new PaletteListItem(null);
				imageList.Images.Add(renderer.GetSymbolBitmap(0));
				item.ImageIndex = 0;
				this.lsvPaleta.Items.Add(item);

				for (int i = 1; i <= fPattern.PaletteEntries.Count; i++)
				{
					imageList.Images.Add(renderer.GetSymbolBitmap(i));
					item = new PaletteListItem(fPattern.PaletteEntries[i - 1]);
					item.ImageIndex = i;
					this.lsvPaleta.Items.Add(item);
				}
			}
			this.lsvPaleta.EndUpdate();
			// Rebuilding clears the selection, so the menu items are recomputed for the new state.
			this.SetMenu();
		}

		private void lsvPaleta_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.SetMenu();

			if (fSelectedIndexChangedEvent != null)
				fSelectedIndexChangedEvent(this);
		}

		public int SelectedIndex
		{
			get
			{
				int res = -1;

				// Returns -1 both when nothing is selected and when several rows are selected.
				if (this.lsvPaleta.SelectedIndices.Count == 1)
				{
					res = this.lsvPaleta.SelectedIndices[0];
				}

				return res;
			}
		}

		private void dodajKolorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.fPattern != null)
			{
				SelectThreadColorForm ctcf = new SelectThreadColorForm();
				if (ctcf.ShowDialog() == DialogResult.OK)
				{
					ThreadColor tc = ctcf.SelectedColor;
					if (tc != null)
					{
						bool exists = false;
						// A color counts as already present only if its name, palette name and all
						// three RGB components match an existing entry.
						for (int i = 0; i < this.fPattern.PaletteEntries.Count && !exists; i++)
						{
							ThreadColor tc2 = fPattern.PaletteEntries[i].ThreadColor;
							if (tc2.Name == tc.Name && tc2.PaletteName == tc.PaletteName &&
								tc2.R == tc.R && tc2.G == tc.G && tc2.B == tc.B)
							{
								exists = true;
							}
						}

						if (!exists)
						{
							fPattern.PaletteEntries.Add(tc);
							this.renderer.Pattern = fPattern;
							ReloadList();
							// The new entry is appended, so it appears as the last row; it is
							// selected and scrolled into view.
							this.lsvPaleta.Items[this.lsvPaleta.Items.Count - 1].Selected = true;
							this.lsvPaleta.Items[this.lsvPaleta.Items.Count - 1].EnsureVisible();

							if (fColorsAddEvent != null)
								fColorsAddEvent(this);
						}
						else
						{
							MessageBox.Show(lmgr.GetValue("CommonMessages", "ColorAddedInfo", "Wybrany kolor już został dodany"), "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Information);
						}
					}
				}
				// A form shown with ShowDialog is not disposed when it closes, so it is disposed
				// here.
				ctcf.Dispose();
			}
		}

		private void usunKolorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.fPattern != null)
			{			
				if (this.lsvPaleta.SelectedIndices.Count > 0)
				{
					if (MessageBox.Show(lmgr.GetValue("CommonMessages", "ColorRemoveQuestion", "Czy na pewno chcesz usunąć wybrane kolory ?"), "Seldalia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
					{
						// Selected indices are walked from last to first, and the list is not
						// rebuilt until the loop ends. Removing higher entries first keeps the
						// lower indices valid. Row r maps to entry r-1, and row 0 is skipped.
						for (int i = this.lsvPaleta.SelectedIndices.Count - 1; i >= 0; i--)
						{
							int selectedIndex = this.lsvPaleta.SelectedIndices[i];
							if (selectedIndex != 0)
							{
								fPattern.PaletteEntries.Remove(selectedIndex - 1);
							}
						}
						this.renderer.Pattern = fPattern;
						ReloadList();
						if (fColorsRemoveEvent != null)
							fColorsRemoveEvent(this);
					}
				}
			}
		}

		private void zmienKolorToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (this.fPattern != null)
			{
				if (this.lsvPaleta.SelectedIndices.Count > 0)
				{
					SelectThreadColorForm ctcf = new SelectThreadColorForm();
					if (ctcf.ShowDialog() == DialogResult.OK)
					{
						ThreadColor tc = ctcf.SelectedColor;
						if (tc != null)
						{
							int existingIndex = -1;
							for (int i = 0; i < this.fPattern.PaletteEntries.Count && existingIndex == -1; i++)
							{
								ThreadColor tc2 = fPattern.PaletteEntries[i].ThreadColor;
								if (tc2.Name == tc.Name && tc2.PaletteName == tc.PaletteName &&
									tc2.R == tc.R && tc2.G == tc.G && tc2.B == tc.B)
								{
									existingIndex = i;
								}
							}

							// The chosen color is new, so the first selected row's entry takes the
							// color and every other selected row is merged into it.
							if (existingIndex == -1)
							{
								int selectedIndexFirst = this.lsvPaleta.SelectedIndices[0];
								if (selectedIndexFirst != 0)
								{
									this.fPattern.PaletteEntries[selectedIndexFirst - 1].ThreadColor = tc;
								}
								// Sources are merged from the last selected row down, so the
								// target's position does not shift. For example, with rows 2, 4
								// and 5 selected, entry 1 is recolored, and then entries 4 and 3
								// are merged into it.
								for (int i = this.lsvPaleta.SelectedIndices.Count - 1; i > 0; i--)
								{
									int selectedIndex = this.lsvPaleta.SelectedIndices[i];
									if (selectedIndex != 0)
									{
										fPattern.PaletteEntries.Merge(selectedIndexFirst - 1, selectedIndex - 1);
									}
								}
								this.renderer.Pattern = fPattern;
								ReloadList();
								this.lsvPaleta.Items[selectedIndexFirst].Selected = true;
								this.lsvPaleta.Items[selectedIndexFirst].EnsureVisible();
							}
							else
							{
								// The chosen color already exists, so every selected entry is
								// merged into that existing entry. For example, with existingIndex
								// 3 and rows 1 and 5 selected, entry 4 is merged first with no
								// shift, then entry 0 is merged and existingIndex becomes 2, so
								// row 3 is selected afterwards.
								for (int i = this.lsvPaleta.SelectedIndices.Count - 1; i >= 0; i--)
								{
									int selectedIndex = this.lsvPaleta.SelectedIndices[i];
									if (selectedIndex - 1 != existingIndex && selectedIndex != 0)
									{
										fPattern.PaletteEntries.Merge(existingIndex, selectedIndex - 1);
										// Merge removes the merged entry, so an entry before the target moves it up by one.
										if (selectedIndex - 1 < existingIndex) existingIndex--;
									}
								}
								this.renderer.Pattern = fPattern;
								ReloadList();

								// The entry that received the merges is selected again after the
								// rebuild, at row existingIndex + 1.
								this.lsvPaleta.Items[existingIndex + 1].Selected = true;
								this.lsvPaleta.Items[existingIndex + 1].EnsureVisible();
							}

							if (this.fColorsChangeEvent != null)
							{
								this.fColorsChangeEvent(this);
							}
						}
					}
					ctcf.Dispose();
				}
			}
		}
	}
}
