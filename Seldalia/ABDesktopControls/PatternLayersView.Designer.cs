namespace ABDesktopControls
{
    partial class PatternLayersView
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ListView listView;
        private System.Windows.Forms.ColumnHeader chWarstwy;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ColumnHeader chAktywna;
        private System.Windows.Forms.ContextMenuStrip layersContextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem aktywujToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dezaktywujToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem usunToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rasteryzujToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem polaczWarstwyToolStripMenuItem;
        private System.Windows.Forms.ColumnHeader chTyp;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem wlasciwosciToolStripMenuItem;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                cmgr.ApplicationLanguageChange -= OnLanguageChange;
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
            this.listView = new System.Windows.Forms.ListView();
            this.chWarstwy = new System.Windows.Forms.ColumnHeader();
            this.chAktywna = new System.Windows.Forms.ColumnHeader();
            this.chTyp = new System.Windows.Forms.ColumnHeader();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.layersContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.aktywujToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dezaktywujToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.usunToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rasteryzujToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.polaczWarstwyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.wlasciwosciToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.layersContextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView
            // 
            this.listView.AllowDrop = true;
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.chWarstwy,
            this.chAktywna,
            this.chTyp});
            this.listView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listView.FullRowSelect = true;
            this.listView.GridLines = true;
            this.listView.LargeImageList = this.imageList;
            this.listView.Location = new System.Drawing.Point(0, 0);
            this.listView.MultiSelect = false;
            this.listView.Name = "listView";
            this.listView.ShowGroups = false;
            this.listView.Size = new System.Drawing.Size(319, 237);
            this.listView.SmallImageList = this.imageList;
            this.listView.TabIndex = 0;
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            this.listView.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView_MouseDoubleClick);
            this.listView.DragEnter += new System.Windows.Forms.DragEventHandler(this.listView_DragEnter);
            this.listView.DragDrop += new System.Windows.Forms.DragEventHandler(this.listView_DragDrop);
            this.listView.DragOver += new System.Windows.Forms.DragEventHandler(this.listView_DragOver);
            this.listView.SelectedIndexChanged += new System.EventHandler(this.listView_SelectedIndexChanged);
            this.listView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.listView_ItemDrag);
            // 
            // chWarstwy
            // 
            this.chWarstwy.Text = "Podgląd / nazwa warstwy";
            this.chWarstwy.Width = 201;
            // 
            // chAktywna
            // 
            this.chAktywna.Text = "Aktywna";
            // 
            // chTyp
            // 
            this.chTyp.Text = "Typ";
            // 
            // imageList
            // 
            this.imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList.ImageSize = new System.Drawing.Size(64, 48);
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // layersContextMenuStrip
            // 
            this.layersContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aktywujToolStripMenuItem,
            this.dezaktywujToolStripMenuItem,
            this.toolStripSeparator1,
            this.usunToolStripMenuItem,
            this.rasteryzujToolStripMenuItem,
            this.toolStripSeparator2,
            this.polaczWarstwyToolStripMenuItem,
            this.toolStripSeparator3,
            this.wlasciwosciToolStripMenuItem});
            this.layersContextMenuStrip.Name = "layersContextMenuStrip";
            this.layersContextMenuStrip.Size = new System.Drawing.Size(182, 176);
            // 
            // aktywujToolStripMenuItem
            // 
            this.aktywujToolStripMenuItem.Name = "aktywujToolStripMenuItem";
            this.aktywujToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.aktywujToolStripMenuItem.Text = "Aktywuj";
            this.aktywujToolStripMenuItem.Click += new System.EventHandler(this.aktywujToolStripMenuItem_Click);
            // 
            // dezaktywujToolStripMenuItem
            // 
            this.dezaktywujToolStripMenuItem.Name = "dezaktywujToolStripMenuItem";
            this.dezaktywujToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.dezaktywujToolStripMenuItem.Text = "Dezaktywuj";
            this.dezaktywujToolStripMenuItem.Click += new System.EventHandler(this.dezaktywujToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(178, 6);
            // 
            // usunToolStripMenuItem
            // 
            this.usunToolStripMenuItem.Name = "usunToolStripMenuItem";
            this.usunToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.usunToolStripMenuItem.Text = "Usuń warstwę";
            this.usunToolStripMenuItem.Click += new System.EventHandler(this.usunToolStripMenuItem_Click);
            // 
            // rasteryzujToolStripMenuItem
            // 
            this.rasteryzujToolStripMenuItem.Name = "rasteryzujToolStripMenuItem";
            this.rasteryzujToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.rasteryzujToolStripMenuItem.Text = "Rasteryzuj warstwę";
            this.rasteryzujToolStripMenuItem.Click += new System.EventHandler(this.rasteryzujToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(178, 6);
            // 
            // polaczWarstwyToolStripMenuItem
            // 
            this.polaczWarstwyToolStripMenuItem.Name = "polaczWarstwyToolStripMenuItem";
            this.polaczWarstwyToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.polaczWarstwyToolStripMenuItem.Text = "Połącz warstwy";
            this.polaczWarstwyToolStripMenuItem.Click += new System.EventHandler(this.połączWarstwyToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(178, 6);
            // 
            // wlasciwosciToolStripMenuItem
            // 
            this.wlasciwosciToolStripMenuItem.Name = "wlasciwosciToolStripMenuItem";
            this.wlasciwosciToolStripMenuItem.Size = new System.Drawing.Size(181, 22);
            this.wlasciwosciToolStripMenuItem.Text = "Właściwości";
            this.wlasciwosciToolStripMenuItem.Click += new System.EventHandler(this.wlasciwosciToolStripMenuItem_Click);
            // 
            // PatternLayersView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.listView);
            this.Name = "PatternLayersView";
            this.Size = new System.Drawing.Size(319, 237);
            this.layersContextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
