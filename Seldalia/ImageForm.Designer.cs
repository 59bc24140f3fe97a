namespace Seldalia
{
  internal partial class ImageForm
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.plikToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.eksportujToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.edycjaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.cofnijToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ponowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.powiekszToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.pomniejszToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.generujWzorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.filtryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.narzedziaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.korektaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.efektyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.splotoweToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.inneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.opcjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.historiaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.statusStrip = new System.Windows.Forms.StatusStrip();
      this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
      this.postepToolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
      this.imageView = new ABDesktopControls.ImageView();
      this.menuStrip1.SuspendLayout();
      this.statusStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.plikToolStripMenuItem,
            this.edycjaToolStripMenuItem,
            this.filtryToolStripMenuItem,
            this.opcjeToolStripMenuItem});
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(652, 24);
      this.menuStrip1.TabIndex = 0;
      this.menuStrip1.Visible = false;
      // 
      // plikToolStripMenuItem
      // 
      this.plikToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.eksportujToolStripMenuItem});
      this.plikToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
      this.plikToolStripMenuItem.Name = "plikToolStripMenuItem";
      this.plikToolStripMenuItem.Text = "Plik";
      // 
      // eksportujToolStripMenuItem
      // 
      this.eksportujToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_save;
      this.eksportujToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.eksportujToolStripMenuItem.MergeIndex = 5;
      this.eksportujToolStripMenuItem.Name = "eksportujToolStripMenuItem";
      this.eksportujToolStripMenuItem.Text = "Eksportuj obraz";
      this.eksportujToolStripMenuItem.Click += new System.EventHandler(this.eksportujToolStripMenuItem_Click);
      // 
      // edycjaToolStripMenuItem
      // 
      this.edycjaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cofnijToolStripMenuItem,
            this.ponowToolStripMenuItem,
            this.toolStripSeparator1,
            this.powiekszToolStripMenuItem,
            this.pomniejszToolStripMenuItem,
            this.toolStripSeparator2,
            this.generujWzorToolStripMenuItem});
      this.edycjaToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.edycjaToolStripMenuItem.MergeIndex = 1;
      this.edycjaToolStripMenuItem.Name = "edycjaToolStripMenuItem";
      this.edycjaToolStripMenuItem.Text = "Edycja";
      // 
      // cofnijToolStripMenuItem
      // 
      this.cofnijToolStripMenuItem.Enabled = false;
      this.cofnijToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_undo;
      this.cofnijToolStripMenuItem.Name = "cofnijToolStripMenuItem";
      this.cofnijToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
      this.cofnijToolStripMenuItem.Text = "Cofnij operację";
      this.cofnijToolStripMenuItem.Click += new System.EventHandler(this.cofnijToolStripMenuItem_Click);
      // 
      // ponowToolStripMenuItem
      // 
      this.ponowToolStripMenuItem.Enabled = false;
      this.ponowToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_redo;
      this.ponowToolStripMenuItem.Name = "ponowToolStripMenuItem";
      this.ponowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y;
      this.ponowToolStripMenuItem.Text = "Ponów operację";
      this.ponowToolStripMenuItem.Click += new System.EventHandler(this.ponowToolStripMenuItem_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      // 
      // powiekszToolStripMenuItem
      // 
      this.powiekszToolStripMenuItem.Image = global::Seldalia.Properties.Resources.designbar_zoomin;
      this.powiekszToolStripMenuItem.Name = "powiekszToolStripMenuItem";
      this.powiekszToolStripMenuItem.Text = "Powiększ";
      this.powiekszToolStripMenuItem.Click += new System.EventHandler(this.powiekszToolStripMenuItem_Click);
      // 
      // pomniejszToolStripMenuItem
      // 
      this.pomniejszToolStripMenuItem.Image = global::Seldalia.Properties.Resources.designbar_zoomout;
      this.pomniejszToolStripMenuItem.Name = "pomniejszToolStripMenuItem";
      this.pomniejszToolStripMenuItem.Text = "Pomniejsz";
      this.pomniejszToolStripMenuItem.Click += new System.EventHandler(this.pomniejszToolStripMenuItem_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      // 
      // generujWzorToolStripMenuItem
      // 
      this.generujWzorToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_new_design;
      this.generujWzorToolStripMenuItem.Name = "generujWzorToolStripMenuItem";
      this.generujWzorToolStripMenuItem.Text = "Generuj wzór";
      this.generujWzorToolStripMenuItem.Click += new System.EventHandler(this.generujWzorToolStripMenuItem_Click);
      // 
      // filtryToolStripMenuItem
      // 
      this.filtryToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.narzedziaToolStripMenuItem,
            this.korektaToolStripMenuItem,
            this.efektyToolStripMenuItem,
            this.splotoweToolStripMenuItem,
            this.inneToolStripMenuItem});
      this.filtryToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.filtryToolStripMenuItem.MergeIndex = 2;
      this.filtryToolStripMenuItem.Name = "filtryToolStripMenuItem";
      this.filtryToolStripMenuItem.Text = "Filtry";
      // 
      // narzedziaToolStripMenuItem
      // 
      this.narzedziaToolStripMenuItem.Name = "narzedziaToolStripMenuItem";
      this.narzedziaToolStripMenuItem.Text = "Narzędzia";
      // 
      // korektaToolStripMenuItem
      // 
      this.korektaToolStripMenuItem.Name = "korektaToolStripMenuItem";
      this.korektaToolStripMenuItem.Text = "Korekta jakości";
      // 
      // efektyToolStripMenuItem
      // 
      this.efektyToolStripMenuItem.Name = "efektyToolStripMenuItem";
      this.efektyToolStripMenuItem.Text = "Efekty specjalne";
      // 
      // splotoweToolStripMenuItem
      // 
      this.splotoweToolStripMenuItem.Name = "splotoweToolStripMenuItem";
      this.splotoweToolStripMenuItem.Text = "Filtry splotowe";
      // 
      // inneToolStripMenuItem
      // 
      this.inneToolStripMenuItem.Name = "inneToolStripMenuItem";
      this.inneToolStripMenuItem.Text = "Inne";
      // 
      // opcjeToolStripMenuItem
      // 
      this.opcjeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator5,
            this.historiaToolStripMenuItem});
      this.opcjeToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
      this.opcjeToolStripMenuItem.Name = "opcjeToolStripMenuItem";
      this.opcjeToolStripMenuItem.Text = "Opcje";
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.toolStripSeparator5.MergeIndex = 1;
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      // 
      // historiaToolStripMenuItem
      // 
      this.historiaToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_historia;
      this.historiaToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.historiaToolStripMenuItem.MergeIndex = 2;
      this.historiaToolStripMenuItem.Name = "historiaToolStripMenuItem";
      this.historiaToolStripMenuItem.Text = "Historia";
      this.historiaToolStripMenuItem.Click += new System.EventHandler(this.historiaToolStripMenuItem_Click);
      // 
      // statusStrip
      // 
      this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus,
            this.postepToolStripProgressBar});
      this.statusStrip.Location = new System.Drawing.Point(0, 507);
      this.statusStrip.Name = "statusStrip";
      this.statusStrip.Size = new System.Drawing.Size(652, 22);
      this.statusStrip.TabIndex = 2;
      // 
      // lblStatus
      // 
      this.lblStatus.Name = "lblStatus";
      this.lblStatus.Text = "Gotowe";
      // 
      // postepToolStripProgressBar
      // 
      this.postepToolStripProgressBar.Name = "postepToolStripProgressBar";
      this.postepToolStripProgressBar.Size = new System.Drawing.Size(150, 16);
      this.postepToolStripProgressBar.Visible = false;
      // 
      // imageView
      // 
      this.imageView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.imageView.Location = new System.Drawing.Point(0, 0);
      this.imageView.Name = "imageView";
      this.imageView.Size = new System.Drawing.Size(652, 507);
      this.imageView.TabIndex = 1;
      // 
      // ImageForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(652, 529);
      this.Controls.Add(this.imageView);
      this.Controls.Add(this.statusStrip);
      this.Controls.Add(this.menuStrip1);
      this.MainMenuStrip = this.menuStrip1;
      this.MinimumSize = new System.Drawing.Size(360, 200);
      this.Name = "ImageForm";
      this.ShowInTaskbar = false;
      this.Text = "Obraz";
      this.Deactivate += new System.EventHandler(this.ImageForm_Deactivate);
      this.Activated += new System.EventHandler(this.ImageForm_Activated);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ImageForm_FormClosing);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.statusStrip.ResumeLayout(false);
      this.statusStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem plikToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem eksportujToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem edycjaToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem cofnijToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ponowToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem powiekszToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem pomniejszToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem generujWzorToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem filtryToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem narzedziaToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem korektaToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem efektyToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem splotoweToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem inneToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem opcjeToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ToolStripMenuItem historiaToolStripMenuItem;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.ToolStripStatusLabel lblStatus;
    private System.Windows.Forms.ToolStripProgressBar postepToolStripProgressBar;
    private ABDesktopControls.ImageView imageView;
  }
}
