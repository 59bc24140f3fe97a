namespace ABDesktopControls {
	// System namespaces
	using System;
	using System.Windows.Forms;

	partial class ThreadColorView : UserControl
	{
		protected override void Dispose(bool disposing) {
			if (disposing) {
				cmgr.ApplicationLanguageChange -= OnLanguageChange;
			}
			if( disposing && (components != null) )
				components.Dispose();
			base.Dispose( disposing );
		}
		
		// Required method for Designer support - do not modify
		// the contents of this method with the code editor.
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.lsvPaleta = new System.Windows.Forms.ListView();
			this.chKolor = new System.Windows.Forms.ColumnHeader();
			this.chZestaw = new System.Windows.Forms.ColumnHeader();
			this.imageList = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
			// 
			// lsvPaleta
			// 
			this.lsvPaleta.Alignment = System.Windows.Forms.ListViewAlignment.Left;
			this.lsvPaleta.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.chKolor,
			this.chZestaw});
			this.lsvPaleta.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lsvPaleta.FullRowSelect = true;
			this.lsvPaleta.GridLines = true;
			this.lsvPaleta.HideSelection = false;
			this.lsvPaleta.Location = new System.Drawing.Point(0, 0);
			this.lsvPaleta.MultiSelect = false;
			this.lsvPaleta.Name = "lsvPaleta";
			this.lsvPaleta.ShowGroups = false;
			this.lsvPaleta.Size = new System.Drawing.Size(329, 346);
			this.lsvPaleta.SmallImageList = this.imageList;
			this.lsvPaleta.TabIndex = 0;
            this.lsvPaleta.UseCompatibleStateImageBehavior = false;
			this.lsvPaleta.View = System.Windows.Forms.View.Details;
			this.lsvPaleta.SelectedIndexChanged += new System.EventHandler(this.lsvPaleta_SelectedIndexChanged);
			// 
			// chKolor
			// 
			this.chKolor.Text = "Kolor / Nazwa";
			this.chKolor.Width = 110;
			// 
			// chZestaw
			// 
			this.chZestaw.Text = "Zestaw";
			this.chZestaw.Width = 170;
			// 
			// imageList
			// 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imageList.ImageSize = new System.Drawing.Size(30, 15);
			this.imageList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// ThreadColorView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lsvPaleta);
			this.Name = "ThreadColorView";
			this.Size = new System.Drawing.Size(329, 346);
			this.ResumeLayout(false);

		}
		
		#region Inicjalizacja Designera
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.ListView lsvPaleta;
	private System.Windows.Forms.ColumnHeader chKolor;
	private System.Windows.Forms.ColumnHeader chZestaw;
	private System.Windows.Forms.ImageList imageList;
	#endregion
	}
}
