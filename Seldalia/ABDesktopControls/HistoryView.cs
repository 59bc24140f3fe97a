/*
 * Shows a list of history operations, one row per Add call, and marks how far along the history
 * the current position is. Rows at or before the current index get image 0 and later rows get
 * image 1; StopUpdate then gives the current row a highlighted background and scrolls it into
 * view. A rebuild is meant to run as StartUpdate, then optionally Clear and setting HistoryIndex,
 * then Add for each entry, then StopUpdate. Clicking a row moves the index there, repaints every
 * row and raises HistoryGoTo with the new index.
 */
using System;
using System.Windows.Forms;
using CyneRa;

namespace ABDesktopControls
{
	public class HistoryView : UserControl
	{
	   public event HistoryGoToEventHandler HistoryGoTo;

	   private System.ComponentModel.IContainer components;
		private ListView listView;
		private ColumnHeader chOperacja;
		private ImageList imageList;
		
		/// <summary>
		/// Zero-based row of the current history position; Add reads it to choose each row's image,
		/// so set it before adding rows.
		/// </summary>
		private int fHistoryIndex = 0;

		private ConfigManager cmgr = null;
		private LocalizationManager lmgr = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				cmgr.ApplicationLanguageChange -= this.OnLanguageChange;
			}

			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HistoryView));
			this.listView = new System.Windows.Forms.ListView();
			this.chOperacja = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chOperacja});
			this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listView.FullRowSelect = true;
			this.listView.GridLines = true;
			this.listView.LargeImageList = this.imageList;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.MultiSelect = false;
			this.listView.Name = "listView";
			this.listView.ShowGroups = false;
			this.listView.Size = new System.Drawing.Size(188, 161);
			this.listView.SmallImageList = this.imageList;
			this.listView.TabIndex = 0;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.View = System.Windows.Forms.View.Details;
			this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
			// 
			// chOperacja
			// 
			this.chOperacja.Text = "Nazwa operacji";
			this.chOperacja.Width = 200;
			// 
			// imageList
			// 
			this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			this.imageList.Images.SetKeyName(0, "HistoryActive.png");
			this.imageList.Images.SetKeyName(1, "HistoryInactive.png");
			// 
			// HistoryView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.listView);
			this.Name = "HistoryView";
			this.Size = new System.Drawing.Size(188, 161);
			this.ResumeLayout(false);

		}

		public HistoryView()
		{
		   InitializeComponent();

			cmgr = ConfigManager.Instance;
			cmgr.ApplicationLanguageChange += this.OnLanguageChange;

			lmgr = LocalizationManager.Instance;
			this.LoadLanguage();
		}

		private void LoadLanguage()
		{
			chOperacja.Text = lmgr.GetValue("DesktopControls", "HistoryOperationName", "Nazwa operacji");
		}

		private void OnLanguageChange()
		{
			this.LoadLanguage();
		}

		public void Clear()
		{
			this.listView.Items.Clear();
			this.fHistoryIndex = 0;
		}

		public int HistoryIndex
		{
			get { return this.fHistoryIndex; }
			set { this.fHistoryIndex = value; }
		}

		public void StartUpdate()
		{
			this.listView.BeginUpdate();
		}

		/// <summary>
		/// The new row's index equals the item count before it is added. For example, with
		/// fHistoryIndex 2, rows 0 to 2 get image 0 and row 3 onward get image 1.
		/// </summary>
		public void Add(string Name)
		{
			ListViewItem it = new ListViewItem(Name);
		   it.BackColor = System.Drawing.Color.FromKnownColor( System.Drawing.KnownColor.Window);
			if (listView.Items.Count <= fHistoryIndex)
				it.ImageIndex = 0;
			else
				it.ImageIndex = 1;

			this.listView.Items.Add( it);
		}

		public void StopUpdate()
		{
			// The range check skips the highlight when the list is empty or the index points past
			// the last row, while EndUpdate still runs to pair with StartUpdate.
			if (fHistoryIndex >= 0 && fHistoryIndex < this.listView.Items.Count)
			{
				this.listView.Items[this.HistoryIndex].BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaptionText);
				this.listView.EnsureVisible(this.HistoryIndex);
			}

			this.listView.EndUpdate();
		}

		private void listView_SelectedIndexChanged(object sender, EventArgs e)
		{
		   // A click that moves the selection can also fire this event with an empty selection;
		   // that case is ignored, so no GoTo is raised.
		   if (listView.SelectedIndices.Count > 0)
		   {
		      fHistoryIndex = listView.SelectedIndices[0];

		      listView.BeginUpdate();
		      for (int i = 0; i < listView.Items.Count; i++)
		      {
		         listView.Items[i].BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Window);
		         if (i <= fHistoryIndex)
		            listView.Items[i].ImageIndex = 0;
		         else
		            listView.Items[i].ImageIndex = 1;
		      }

				if (fHistoryIndex >= 0 && fHistoryIndex < this.listView.Items.Count)
				{
					listView.Items[this.HistoryIndex].BackColor = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.InactiveCaptionText);
				}
		      listView.EndUpdate();

		      if (HistoryGoTo != null)
		      {
		         HistoryGoTo(this, fHistoryIndex);
		      }
		   }
		}
	}
}
