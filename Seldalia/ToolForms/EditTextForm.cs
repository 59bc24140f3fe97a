/*
 * A modal dialog for the properties of a text layer: its name, text, font and palette colour
 * index, with width and height shown read-only. The caller-facing properties read and write the
 * controls directly, except TextFont, which keeps its own Font and refreshes a read-only summary
 * box. The constructor subscribes the colour button to the pattern item's palette changes and
 * Dispose removes that subscription. The colour and font buttons open their own pickers and take a
 * value only when the picker returns OK; the OK and Cancel buttons just set DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using ABDesktopControls;
using CyneRa;

namespace Seldalia.ToolForms
{
	/// <summary>
	/// Edits a text layer's name, text, font and palette colour index; width and height are shown
	/// read-only.
	/// </summary>
	class EditTextForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private Button btnAnuluj;
		private Button btnZatwierdz;
		private Label lblNazwaWarstwy;
		private TextBox txtNazwa;
		private TextBox txtSzerokosc;
		private Label lblWymiaryWarstwy;
		private TextBox txtWysokosc;
		private Label label4;
		private TextBox txtTekst;
		private Label lblTekst;
		private Label lblKolorTekstu;
		private ABDesktopControls.PatternColorButton btnKolor;
		private TextBox txtCzcionka;
		private Label lblCzcionka;
		private Button btnCzcionka;

		/// <summary>
		/// Shared by LoadLanguage and DisplayFont; every lookup passes a section, a key and a
		/// Polish text.
		/// </summary>
		private LocalizationManager lmgr;

		private CurrentPatternItem fCurrentItem;
		/// <summary>
		/// The Arial 10 default means DisplayFont and the font dialog have a font before TextFont
		/// is ever set, but the font summary box stays empty until the setter runs.
		/// </summary>
		private Font fFont = new Font("Arial", 10);

		#region Dispose metoda i designer resources ---------------------------------

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				// Unsubscribing here is what lets the form be collected; the pattern item's event
				// would otherwise keep a reference to it and call OnPaletteChange after it closes.
				fCurrentItem.PaletteChange -= new CurrentPatternItemChangeEventHandler(OnPaletteChange);
			}

			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTextForm));
			this.btnAnuluj = new System.Windows.Forms.Button();
			this.btnZatwierdz = new System.Windows.Forms.Button();
			this.lblNazwaWarstwy = new System.Windows.Forms.Label();
			this.txtNazwa = new System.Windows.Forms.TextBox();
			this.txtSzerokosc = new System.Windows.Forms.TextBox();
			this.lblWymiaryWarstwy = new System.Windows.Forms.Label();
			this.txtWysokosc = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtTekst = new System.Windows.Forms.TextBox();
			this.lblTekst = new System.Windows.Forms.Label();
			this.lblKolorTekstu = new System.Windows.Forms.Label();
			this.btnKolor = new ABDesktopControls.PatternColorButton();
			this.txtCzcionka = new System.Windows.Forms.TextBox();
			this.lblCzcionka = new System.Windows.Forms.Label();
			this.btnCzcionka = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// btnAnuluj
			// 
			this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.None)));
			this.btnAnuluj.Location = new System.Drawing.Point(381, 232);
			this.btnAnuluj.Name = "btnAnuluj";
			this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
			this.btnAnuluj.TabIndex = 0;
			this.btnAnuluj.Text = "Anuluj";
			this.btnAnuluj.UseVisualStyleBackColor = true;
			this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
			// 
			// btnZatwierdz
			// 
			this.btnZatwierdz.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.None)));
			this.btnZatwierdz.Location = new System.Drawing.Point(300, 232);
			this.btnZatwierdz.Name = "btnZatwierdz";
			this.btnZatwierdz.Size = new System.Drawing.Size(75, 23);
			this.btnZatwierdz.TabIndex = 1;
			this.btnZatwierdz.Text = "Zatwierdź";
			this.btnZatwierdz.UseVisualStyleBackColor = true;
			this.btnZatwierdz.Click += new System.EventHandler(this.btnZatwierdz_Click);
			// 
			// lblNazwaWarstwy
			// 
			this.lblNazwaWarstwy.AutoSize = true;
			this.lblNazwaWarstwy.Location = new System.Drawing.Point(12, 18);
			this.lblNazwaWarstwy.Name = "lblNazwaWarstwy";
			this.lblNazwaWarstwy.Size = new System.Drawing.Size(84, 13);
			this.lblNazwaWarstwy.TabIndex = 4;
			this.lblNazwaWarstwy.Text = "Nazwa warstwy:";
			// 
			// txtNazwa
			// 
			this.txtNazwa.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right));
			this.txtNazwa.Location = new System.Drawing.Point(155, 15);
			this.txtNazwa.Name = "txtNazwa";
			this.txtNazwa.Size = new System.Drawing.Size(301, 20);
			this.txtNazwa.TabIndex = 5;
			this.txtNazwa.Text = "";
			this.txtNazwa.TextChanged += new System.EventHandler(this.txtNazwa_TextChanged);
			// 
			// txtSzerokosc
			// 
			this.txtSzerokosc.Location = new System.Drawing.Point(155, 41);
			this.txtSzerokosc.Name = "txtSzerokosc";
			this.txtSzerokosc.ReadOnly = true;
			this.txtSzerokosc.Size = new System.Drawing.Size(68, 20);
			this.txtSzerokosc.TabIndex = 6;
			this.txtSzerokosc.Text = "0";
			this.txtSzerokosc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// lblWymiaryWarstwy
			// 
			this.lblWymiaryWarstwy.AutoSize = true;
			this.lblWymiaryWarstwy.Location = new System.Drawing.Point(12, 44);
			this.lblWymiaryWarstwy.Name = "lblWymiaryWarstwy";
			this.lblWymiaryWarstwy.Size = new System.Drawing.Size(91, 13);
			this.lblWymiaryWarstwy.TabIndex = 7;
			this.lblWymiaryWarstwy.Text = "Wymiary warstwy:";
			// 
			// txtWysokosc
			// 
			this.txtWysokosc.Location = new System.Drawing.Point(247, 41);
			this.txtWysokosc.Name = "txtWysokosc";
			this.txtWysokosc.ReadOnly = true;
			this.txtWysokosc.Size = new System.Drawing.Size(68, 20);
			this.txtWysokosc.TabIndex = 8;
			this.txtWysokosc.Text = "0";
			this.txtWysokosc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(229, 48);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(12, 13);
			this.label4.TabIndex = 9;
			this.label4.Text = "x";
			// 
			// txtTekst
			// 
			this.txtTekst.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtTekst.Location = new System.Drawing.Point(155, 88);
			this.txtTekst.Multiline = true;
			this.txtTekst.Name = "txtTekst";
			this.txtTekst.Size = new System.Drawing.Size(301, 59);
			this.txtTekst.TabIndex = 10;
			this.txtTekst.Text = "";
			this.txtTekst.TextChanged += new System.EventHandler(this.txtTekst_TextChanged);
			// 
			// lblTekst
			// 
			this.lblTekst.AutoSize = true;
			this.lblTekst.Location = new System.Drawing.Point(12, 91);
			this.lblTekst.Name = "lblTekst";
			this.lblTekst.Size = new System.Drawing.Size(37, 13);
			this.lblTekst.TabIndex = 11;
			this.lblTekst.Text = "Tekst:";
			// 
			// lblKolorTekstu
			// 
			this.lblKolorTekstu.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.None)));
			this.lblKolorTekstu.AutoSize = true;
			this.lblKolorTekstu.Location = new System.Drawing.Point(12, 200);
			this.lblKolorTekstu.Name = "lblKolorTekstu";
			this.lblKolorTekstu.Size = new System.Drawing.Size(66, 13);
			this.lblKolorTekstu.TabIndex = 12;
			this.lblKolorTekstu.Text = "Kolor tekstu:";
			// 
			// btnKolor
			// 
			this.btnKolor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.None)));
			this.btnKolor.ColorIndex = 0;
			this.btnKolor.Image = ((System.Drawing.Image)(resources.GetObject("btnKolor.Image")));
			this.btnKolor.Location = new System.Drawing.Point(155, 190);
			this.btnKolor.Name = "btnKolor";
			this.btnKolor.Pattern = null;
			this.btnKolor.RenderMode = IxroVio.ABPatternRenderMode.ColorsAndSymbols;
			this.btnKolor.Size = new System.Drawing.Size(33, 33);
			this.btnKolor.TabIndex = 16;
			this.btnKolor.UseVisualStyleBackColor = true;
			this.btnKolor.Click += new System.EventHandler(this.btnKolor_Click);
			// 
			// txtCzcionka
			// 
			this.txtCzcionka.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.txtCzcionka.Location = new System.Drawing.Point(155, 155);
			this.txtCzcionka.Name = "txtCzcionka";
			this.txtCzcionka.ReadOnly = true;
			this.txtCzcionka.Size = new System.Drawing.Size(270, 20);
			this.txtCzcionka.TabIndex = 18;
			this.txtCzcionka.Text = "";
			// 
			// lblCzcionka
			// 
			this.lblCzcionka.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.None)));
			this.lblCzcionka.AutoSize = true;
			this.lblCzcionka.Location = new System.Drawing.Point(12, 158);
			this.lblCzcionka.Name = "lblCzcionka";
			this.lblCzcionka.Size = new System.Drawing.Size(54, 13);
			this.lblCzcionka.TabIndex = 17;
			this.lblCzcionka.Text = "Czcionka:";
			// 
			// btnCzcionka
			// 
			this.btnCzcionka.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)
						| System.Windows.Forms.AnchorStyles.None)));
			this.btnCzcionka.Location = new System.Drawing.Point(431, 153);
			this.btnCzcionka.Name = "btnCzcionka";
			this.btnCzcionka.Size = new System.Drawing.Size(25, 23);
			this.btnCzcionka.TabIndex = 19;
			this.btnCzcionka.Text = "...";
			this.btnCzcionka.UseVisualStyleBackColor = true;
			this.btnCzcionka.Click += new System.EventHandler(this.btnCzcionka_Click);
			// 
			// EditTextForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(468, 267);
			this.Controls.Add(this.btnCzcionka);
			this.Controls.Add(this.txtCzcionka);
			this.Controls.Add(this.lblCzcionka);
			this.Controls.Add(this.btnKolor);
			this.Controls.Add(this.lblKolorTekstu);
			this.Controls.Add(this.lblTekst);
			this.Controls.Add(this.txtTekst);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtWysokosc);
			this.Controls.Add(this.lblWymiaryWarstwy);
			this.Controls.Add(this.txtSzerokosc);
			this.Controls.Add(this.txtNazwa);
			this.Controls.Add(this.lblNazwaWarstwy);
			this.Controls.Add(this.btnZatwierdz);
			this.Controls.Add(this.btnAnuluj);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "EditTextForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Właściwości tekstu";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		public EditTextForm(CurrentPatternItem CurrentItem)
		{
			// Must come first, because LoadLanguage and the button assignments below write to
			// controls that InitializeComponent creates.
			InitializeComponent();

			// The localization manager must be set before LoadLanguage, which reads every label
			// through it.
			lmgr = LocalizationManager.Instance;
			LoadLanguage();
			
			fCurrentItem = CurrentItem;
			// The colour button follows palette changes of the current pattern until Dispose
			// removes this handler.
			fCurrentItem.PaletteChange += new CurrentPatternItemChangeEventHandler(OnPaletteChange);
			// These replace the designer's null pattern, so the colour button draws the current
			// item's palette from the start.
			btnKolor.RenderMode = CurrentItem.RenderMode;
			btnKolor.Pattern = CurrentItem.Pattern;
		}

		private void LoadLanguage()
		{
			this.Text = lmgr.GetValue("ToolWindow", "TextProperties", "Własciwości tekstu");

			btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
			btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
			
			// The colon is appended here rather than looked up, so the localized strings carry no
			// punctuation.
			lblNazwaWarstwy.Text = lmgr.GetValue("ToolWindow", "LayerName", "Nazwa warstwy") + ":";
			lblWymiaryWarstwy.Text = lmgr.GetValue("ToolWindow", "LayerSize", "Wymiary warstwy") + ":";
			lblTekst.Text = lmgr.GetValue("ToolWindow", "Text", "Tekst") + ":";
			lblCzcionka.Text = lmgr.GetValue("ToolWindow", "Font", "Czcionka") + ":";
			lblKolorTekstu.Text = lmgr.GetValue("ToolWindow", "TextColor", "Kolor tekstu") + ":";
		}

		public string Nazwa
		{
			get { return txtNazwa.Text; }
			set { txtNazwa.Text = value; }
		}

		public string Tekst
		{
			get { return txtTekst.Text; }
			set { txtTekst.Text = value; }
		}

		/// <summary>
		/// The setter writes value.ToString() into a read-only box, so the getter reads back the
		/// same number, e.g. 120 becomes "120" and parses to 120.
		/// </summary>
		public int Szerokosc
		{
			get
			{
				int result = 0;
				try { 
					// A blank or non-numeric box yields 0 instead of throwing; the caller cannot
					// tell that from a real zero.
					result = Convert.ToInt32(txtSzerokosc.Text);
				} catch { }
				return result;
			}
			set
			{
				txtSzerokosc.Text = value.ToString();
			}
		}

		public int Wysokosc
		{
			get
			{
				int result = 0;
				try
				{ 
					// Same fallback as Szerokosc: blank or non-numeric text leaves result at 0.
					result = Convert.ToInt32(txtWysokosc.Text);
				} catch { }
				return result;
			}
			set
			{
				txtWysokosc.Text = value.ToString();
			}
		}

		/// <summary>
		/// The palette index lives on the colour button; btnKolor_Click changes it only when the
		/// picker returns OK.
		/// </summary>
		public int Kolor
		{
			get { return btnKolor.ColorIndex; }
			set { btnKolor.ColorIndex = value; }
		}

		public Font TextFont
		{
			// Returns the form's own Font reference, the same object the font dialog was opened
			// with or returned.
			get { return fFont; }
			set
			{
				// A null font is ignored, so fFont always holds a usable font for DisplayFont and
				// the font dialog.
				if (value != null)
				{
					fFont = value;
					
					DisplayFont();
				}
			}
		}

		private void DisplayFont()
		{
			string fontStyle = "";
			// Bold and italic together are tested first; otherwise the else-if chain would stop at
			// bold and drop the italic word.
			if (fFont.Bold && fFont.Italic)
				fontStyle = lmgr.GetValue("ToolWindow", "FontBold", "pogrubiona") + " " 
					+ lmgr.GetValue("ToolWindow", "FontItalic", "kursywa");
			else if (fFont.Bold)
				fontStyle = lmgr.GetValue("ToolWindow", "FontBold", "pogrubiona");
			else if (fFont.Italic)
				fontStyle = lmgr.GetValue("ToolWindow", "FontItalic", "kursywa");
			else
				fontStyle = lmgr.GetValue("ToolWindow", "FontRegular", "regularna");
			string fontEffects = "";
			if (fFont.Strikeout)
				fontEffects = lmgr.GetValue("ToolWindow", "FontStrikeout", "przekreślona");
			if (fFont.Underline)
			{
				// Separates strikeout from underline with a comma when both are set.
				if (fontEffects != "")
					fontEffects = fontEffects + ", ";
				fontEffects = fontEffects + lmgr.GetValue("ToolWindow", "FontUnderline", "podkreślona");
			}
			// The decoration list gets its own "; " prefix only when present, e.g. "Arial; 12;
			// pogrubiona kursywa; przekreślona, podkreślona".
			if (fontEffects != "")
				fontEffects = "; " + fontEffects;

			// The size is rounded for display only, e.g. 10.5 shows as "10" or "11" while fFont
			// keeps 10.5.
			txtCzcionka.Text = fFont.Name + "; " + Math.Round(fFont.Size).ToString() + "; " + fontStyle + fontEffects;
		}

		public void OnPaletteChange()
		{
			// Only the pattern is reassigned here, so the button redraws with the new palette;
			// ColorIndex is not touched.
			btnKolor.Pattern = fCurrentItem.Pattern;
		}

		private void btnAnuluj_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a form shown with ShowDialog closes it and returns this
			// value to the caller.
			DialogResult = DialogResult.Cancel;
		}

		private void btnZatwierdz_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}

		private void btnKolor_Click(object sender, System.EventArgs e)
		{
			// The picker gets the current item as well as the pattern set on it below.
			SelectPatternColorForm frmSelectColor = new SelectPatternColorForm(fCurrentItem);
			
			// The picker gets the button's current pattern and render mode, so it shows the same
			// palette the button shows.
			frmSelectColor.Pattern = btnKolor.Pattern;
			frmSelectColor.RenderMode = btnKolor.RenderMode;
			
			if (frmSelectColor.ShowDialog() == DialogResult.OK)
				btnKolor.ColorIndex = frmSelectColor.SelectedColor;
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here
			// after its result has been read.
			frmSelectColor.Dispose();
		}

		/// <summary>
		/// Runs only from the TextChanged handlers, so the OK button keeps its designer state until
		/// one of the two boxes changes.
		/// </summary>
		private void SetButtons()
		{
			// Both the name and the text must be non-blank after trimming; whitespace alone still
			// keeps the OK button disabled.
			if (txtNazwa.Text.Trim() == "")
			{
				btnZatwierdz.Enabled = false;
				return;
			}
			if (txtTekst.Text.Trim() == "")
			{
				btnZatwierdz.Enabled = false;
				return;
			}

			btnZatwierdz.Enabled = true;
		}

		private void txtNazwa_TextChanged(object sender, System.EventArgs e)
		{
			SetButtons();
		}

		private void txtTekst_TextChanged(object sender, System.EventArgs e)
		{
			SetButtons();
		}

		private void btnCzcionka_Click(object sender, System.EventArgs e)
		{
			FontDialog fDlg = new FontDialog();
			
			// The dialog opens on the current font; a cancelled dialog leaves fFont unchanged.
			fDlg.Font = fFont;
			// Script, colour and apply options are hidden, so only name, size, style and effects
			// come back, which is all DisplayFont reports; the colour comes from the palette index
			// instead.
			fDlg.AllowScriptChange = false;
			fDlg.ShowColor = false;
			fDlg.ShowApply = false;
			
			if (fDlg.ShowDialog() == DialogResult.OK)
				TextFont = fDlg.Font;
			fDlg.Dispose();
		}
	}
}
