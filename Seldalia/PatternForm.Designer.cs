namespace Seldalia
{
  internal partial class PatternForm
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
      this.zapiszToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.drukujToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.eksportujWzorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.eksportujLegendeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.edycjaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.cofnijToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ponowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.wytnijToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.kopiujToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.kopiujScaloneToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.wklejToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.wytnijWarstweToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.kopiujWarstweToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.zmienWymiaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.opcjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.paletaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.warstwyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.historiaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.podgladToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.informacjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.statusStrip = new System.Windows.Forms.StatusStrip();
      this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripNarzedzia = new System.Windows.Forms.ToolStrip();
      this.warstwaToolStripComboBox = new ABDesktopControls.PatternLayerToolStripComboBox();
      this.kolorToolStripButton = new ABDesktopControls.PatternColorToolStripButton();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.powiekszToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.pomniejszToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.trybToolStripComboBox = new System.Windows.Forms.ToolStripComboBox();
      this.toolStripNarzedzia2 = new System.Windows.Forms.ToolStrip();
      this.raczkaToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.zaznaczenieToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.olowekToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.wypelnienieToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.pipetaToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.tekstToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.liniaToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.prostokatToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.elipsaToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.rasterToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.patternView = new ABDesktopControls.PatternView();
      this.menuStrip1.SuspendLayout();
      this.statusStrip.SuspendLayout();
      this.toolStripNarzedzia.SuspendLayout();
      this.toolStripNarzedzia2.SuspendLayout();
      this.SuspendLayout();
      // 
      // menuStrip1
      // 
      this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.plikToolStripMenuItem,
            this.edycjaToolStripMenuItem,
            this.opcjeToolStripMenuItem});
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Visible = false;
      // 
      // plikToolStripMenuItem
      // 
      this.plikToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zapiszToolStripMenuItem,
            this.drukujToolStripMenuItem,
            this.eksportujWzorToolStripMenuItem,
            this.eksportujLegendeToolStripMenuItem});
      this.plikToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
      this.plikToolStripMenuItem.Name = "plikToolStripMenuItem";
      this.plikToolStripMenuItem.Text = "Plik";
      // 
      // zapiszToolStripMenuItem
      // 
      this.zapiszToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_save;
      this.zapiszToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.zapiszToolStripMenuItem.MergeIndex = 5;
      this.zapiszToolStripMenuItem.Name = "zapiszToolStripMenuItem";
      this.zapiszToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
      this.zapiszToolStripMenuItem.Text = "Zapisz do pliku";
      this.zapiszToolStripMenuItem.Click += new System.EventHandler(this.zapiszToolStripMenuItem_Click);
      // 
      // drukujToolStripMenuItem
      // 
      this.drukujToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.drukujToolStripMenuItem.MergeIndex = 6;
      this.drukujToolStripMenuItem.Name = "drukujToolStripMenuItem";
      this.drukujToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P;
      this.drukujToolStripMenuItem.Text = "Drukuj";
      this.drukujToolStripMenuItem.Click += new System.EventHandler(this.drukujToolStripMenuItem_Click);
      // 
      // eksportujWzorToolStripMenuItem
      // 
      this.eksportujWzorToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.eksportujWzorToolStripMenuItem.MergeIndex = 7;
      this.eksportujWzorToolStripMenuItem.Name = "eksportujWzorToolStripMenuItem";
      this.eksportujWzorToolStripMenuItem.Text = "Eksportuj wzór do pliku graficznego";
      this.eksportujWzorToolStripMenuItem.Click += new System.EventHandler(this.eksportujWzorToolStripMenuItem_Click);
      // 
      // eksportujLegendeToolStripMenuItem
      // 
      this.eksportujLegendeToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.eksportujLegendeToolStripMenuItem.MergeIndex = 8;
      this.eksportujLegendeToolStripMenuItem.Name = "eksportujLegendeToolStripMenuItem";
      this.eksportujLegendeToolStripMenuItem.Text = "Eksportuj legendę do pliku graficznego";
      this.eksportujLegendeToolStripMenuItem.Click += new System.EventHandler(this.eksportujLegendeToolStripMenuItem_Click);
      // 
      // edycjaToolStripMenuItem
      // 
      this.edycjaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cofnijToolStripMenuItem,
            this.ponowToolStripMenuItem,
            this.toolStripSeparator1,
            this.wytnijToolStripMenuItem,
            this.kopiujToolStripMenuItem,
            this.kopiujScaloneToolStripMenuItem,
            this.wklejToolStripMenuItem,
            this.toolStripSeparator2,
            this.wytnijWarstweToolStripMenuItem,
            this.kopiujWarstweToolStripMenuItem,
            this.toolStripSeparator3,
            this.zmienWymiaryToolStripMenuItem});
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
      // wytnijToolStripMenuItem
      // 
      this.wytnijToolStripMenuItem.Enabled = false;
      this.wytnijToolStripMenuItem.Name = "wytnijToolStripMenuItem";
      this.wytnijToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X;
      this.wytnijToolStripMenuItem.Text = "Wytnij";
      this.wytnijToolStripMenuItem.Click += new System.EventHandler(this.wytnijToolStripMenuItem_Click);
      // 
      // kopiujToolStripMenuItem
      // 
      this.kopiujToolStripMenuItem.Enabled = false;
      this.kopiujToolStripMenuItem.Name = "kopiujToolStripMenuItem";
      this.kopiujToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
      this.kopiujToolStripMenuItem.Text = "Kopiuj";
      this.kopiujToolStripMenuItem.Click += new System.EventHandler(this.kopiujToolStripMenuItem_Click);
      // 
      // kopiujScaloneToolStripMenuItem
      // 
      this.kopiujScaloneToolStripMenuItem.Enabled = false;
      this.kopiujScaloneToolStripMenuItem.Name = "kopiujScaloneToolStripMenuItem";
      this.kopiujScaloneToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.C;
      this.kopiujScaloneToolStripMenuItem.Text = "Kopiuj scalone";
      this.kopiujScaloneToolStripMenuItem.Click += new System.EventHandler(this.kopiujScaloneToolStripMenuItem_Click);
      // 
      // wklejToolStripMenuItem
      // 
      this.wklejToolStripMenuItem.Enabled = false;
      this.wklejToolStripMenuItem.Name = "wklejToolStripMenuItem";
      this.wklejToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V;
      this.wklejToolStripMenuItem.Text = "Wklej";
      this.wklejToolStripMenuItem.Click += new System.EventHandler(this.wklejToolStripMenuItem_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      // 
      // wytnijWarstweToolStripMenuItem
      // 
      this.wytnijWarstweToolStripMenuItem.Enabled = false;
      this.wytnijWarstweToolStripMenuItem.Name = "wytnijWarstweToolStripMenuItem";
      this.wytnijWarstweToolStripMenuItem.Text = "Wytnij warstwę";
      this.wytnijWarstweToolStripMenuItem.Click += new System.EventHandler(this.wytnijWarstweToolStripMenuItem_Click);
      // 
      // kopiujWarstweToolStripMenuItem
      // 
      this.kopiujWarstweToolStripMenuItem.Enabled = false;
      this.kopiujWarstweToolStripMenuItem.Name = "kopiujWarstweToolStripMenuItem";
      this.kopiujWarstweToolStripMenuItem.Text = "Kopiuj warstwę";
      this.kopiujWarstweToolStripMenuItem.Click += new System.EventHandler(this.kopiujWarstweToolStripMenuItem_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      // 
      // zmienWymiaryToolStripMenuItem
      // 
      this.zmienWymiaryToolStripMenuItem.Name = "zmienWymiaryToolStripMenuItem";
      this.zmienWymiaryToolStripMenuItem.Text = "Zmień wymiary wzoru";
      this.zmienWymiaryToolStripMenuItem.Click += new System.EventHandler(this.zmienWymiaryToolStripMenuItem_Click);
      // 
      // opcjeToolStripMenuItem
      // 
      this.opcjeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator4,
            this.paletaToolStripMenuItem,
            this.warstwyToolStripMenuItem,
            this.historiaToolStripMenuItem,
            this.podgladToolStripMenuItem,
            this.informacjeToolStripMenuItem});
      this.opcjeToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
      this.opcjeToolStripMenuItem.Name = "opcjeToolStripMenuItem";
      this.opcjeToolStripMenuItem.Text = "Opcje";
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.toolStripSeparator4.MergeIndex = 1;
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      // 
      // paletaToolStripMenuItem
      // 
      this.paletaToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.paletaToolStripMenuItem.MergeIndex = 2;
      this.paletaToolStripMenuItem.Name = "paletaToolStripMenuItem";
      this.paletaToolStripMenuItem.Text = "Paleta";
      this.paletaToolStripMenuItem.Click += new System.EventHandler(this.paletaToolStripMenuItem_Click);
      // 
      // warstwyToolStripMenuItem
      // 
      this.warstwyToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.warstwyToolStripMenuItem.MergeIndex = 3;
      this.warstwyToolStripMenuItem.Name = "warstwyToolStripMenuItem";
      this.warstwyToolStripMenuItem.Text = "Warstwy";
      this.warstwyToolStripMenuItem.Click += new System.EventHandler(this.warstwyToolStripMenuItem_Click);
      // 
      // historiaToolStripMenuItem
      // 
      this.historiaToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_historia;
      this.historiaToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.historiaToolStripMenuItem.MergeIndex = 4;
      this.historiaToolStripMenuItem.Name = "historiaToolStripMenuItem";
      this.historiaToolStripMenuItem.Text = "Historia";
      this.historiaToolStripMenuItem.Click += new System.EventHandler(this.historiaToolStripMenuItem_Click);
      // 
      // podgladToolStripMenuItem
      // 
      this.podgladToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.podgladToolStripMenuItem.MergeIndex = 5;
      this.podgladToolStripMenuItem.Name = "podgladToolStripMenuItem";
      this.podgladToolStripMenuItem.Text = "Podgląd";
      this.podgladToolStripMenuItem.Click += new System.EventHandler(this.podgladToolStripMenuItem_Click);
      // 
      // informacjeToolStripMenuItem
      // 
      this.informacjeToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.informacjeToolStripMenuItem.MergeIndex = 6;
      this.informacjeToolStripMenuItem.Name = "informacjeToolStripMenuItem";
      this.informacjeToolStripMenuItem.Text = "Informacje";
      this.informacjeToolStripMenuItem.Click += new System.EventHandler(this.informacjeToolStripMenuItem_Click);
      // 
      // statusStrip
      // 
      this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
      this.statusStrip.Name = "statusStrip";
      // 
      // lblStatus
      // 
      this.lblStatus.Name = "lblStatus";
      this.lblStatus.Text = "Gotowe";
      // 
      // toolStripNarzedzia
      // 
      this.toolStripNarzedzia.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStripNarzedzia.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.warstwaToolStripComboBox,
            this.kolorToolStripButton,
            this.toolStripSeparator5,
            this.powiekszToolStripButton,
            this.pomniejszToolStripButton,
            this.trybToolStripComboBox});
      this.toolStripNarzedzia.Name = "toolStripNarzedzia";
      // 
      // warstwaToolStripComboBox
      // 
      this.warstwaToolStripComboBox.Name = "warstwaToolStripComboBox";
      this.warstwaToolStripComboBox.Size = new System.Drawing.Size(200, 25);
      this.warstwaToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.warstwaToolStripComboBox_SelectedIndexChanged);
      // 
      // kolorToolStripButton
      // 
      this.kolorToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.kolorToolStripButton.Name = "kolorToolStripButton";
      this.kolorToolStripButton.Click += new System.EventHandler(this.kolorToolStripButton_Click);
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      // 
      // powiekszToolStripButton
      // 
      this.powiekszToolStripButton.Image = global::Seldalia.Properties.Resources.designbar_zoomin;
      this.powiekszToolStripButton.Name = "powiekszToolStripButton";
      this.powiekszToolStripButton.Text = "Powiększ";
      this.powiekszToolStripButton.Click += new System.EventHandler(this.powiekszToolStripButton_Click);
      // 
      // pomniejszToolStripButton
      // 
      this.pomniejszToolStripButton.Image = global::Seldalia.Properties.Resources.designbar_zoomout;
      this.pomniejszToolStripButton.Name = "pomniejszToolStripButton";
      this.pomniejszToolStripButton.Text = "Pomniejsz";
      this.pomniejszToolStripButton.Click += new System.EventHandler(this.pomniejszToolStripButton_Click);
      // 
      // trybToolStripComboBox
      // 
      this.trybToolStripComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.trybToolStripComboBox.Name = "trybToolStripComboBox";
      this.trybToolStripComboBox.Size = new System.Drawing.Size(150, 25);
      this.trybToolStripComboBox.SelectedIndexChanged += new System.EventHandler(this.trybToolStripComboBox_SelectedIndexChanged);
      // 
      // toolStripNarzedzia2
      // 
      this.toolStripNarzedzia2.Dock = System.Windows.Forms.DockStyle.Left;
      this.toolStripNarzedzia2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStripNarzedzia2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
      this.toolStripNarzedzia2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.raczkaToolStripButton,
            this.zaznaczenieToolStripButton,
            this.olowekToolStripButton,
            this.wypelnienieToolStripButton,
            this.pipetaToolStripButton,
            this.tekstToolStripButton,
            this.liniaToolStripButton,
            this.prostokatToolStripButton,
            this.elipsaToolStripButton,
            this.rasterToolStripButton});
      this.toolStripNarzedzia2.Name = "toolStripNarzedzia2";
      this.toolStripNarzedzia2.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.toolStripNarzedzia2_ItemClicked);
      // 
      // raczkaToolStripButton
      // 
      this.raczkaToolStripButton.Checked = true;
      this.raczkaToolStripButton.Name = "raczkaToolStripButton";
      this.raczkaToolStripButton.Text = "Rączka";
      // 
      // zaznaczenieToolStripButton
      // 
      this.zaznaczenieToolStripButton.Name = "zaznaczenieToolStripButton";
      this.zaznaczenieToolStripButton.Text = "Zaznaczenie";
      // 
      // olowekToolStripButton
      // 
      this.olowekToolStripButton.Name = "olowekToolStripButton";
      this.olowekToolStripButton.Text = "Ołówek";
      // 
      // wypelnienieToolStripButton
      // 
      this.wypelnienieToolStripButton.Name = "wypelnienieToolStripButton";
      this.wypelnienieToolStripButton.Text = "Wypełnienie";
      // 
      // pipetaToolStripButton
      // 
      this.pipetaToolStripButton.Name = "pipetaToolStripButton";
      this.pipetaToolStripButton.Text = "Pipeta";
      // 
      // tekstToolStripButton
      // 
      this.tekstToolStripButton.Name = "tekstToolStripButton";
      this.tekstToolStripButton.Text = "Tekst";
      // 
      // liniaToolStripButton
      // 
      this.liniaToolStripButton.Name = "liniaToolStripButton";
      this.liniaToolStripButton.Text = "Linia";
      // 
      // prostokatToolStripButton
      // 
      this.prostokatToolStripButton.Name = "prostokatToolStripButton";
      this.prostokatToolStripButton.Text = "Prostokąt";
      // 
      // elipsaToolStripButton
      // 
      this.elipsaToolStripButton.Name = "elipsaToolStripButton";
      this.elipsaToolStripButton.Text = "Elipsa";
      // 
      // rasterToolStripButton
      // 
      this.rasterToolStripButton.Name = "rasterToolStripButton";
      this.rasterToolStripButton.Text = "Raster";
      // 
      // patternView
      // 
      this.patternView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.patternView.Name = "patternView";
      this.patternView.ShowSelectedLayer = true;
      this.patternView.TabIndex = 6;
      this.patternView.CellMouseDown += new ABDesktopControls.CellEventHandler(this.patternView_CellMouseDown);
      this.patternView.CellClick += new ABDesktopControls.CellEventHandler(this.patternView_CellClick);
      this.patternView.CellMouseMove += new ABDesktopControls.CellEventHandler(this.patternView_CellMouseMove);
      this.patternView.CellMouseUp += new ABDesktopControls.CellEventHandler(this.patternView_CellMouseUp);
      // 
      // PatternForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(652, 529);
      this.Controls.Add(this.patternView);
      this.Controls.Add(this.toolStripNarzedzia2);
      this.Controls.Add(this.toolStripNarzedzia);
      this.Controls.Add(this.statusStrip);
      this.Controls.Add(this.menuStrip1);
      this.MainMenuStrip = this.menuStrip1;
      this.MinimumSize = new System.Drawing.Size(360, 200);
      this.Name = "PatternForm";
      this.ShowInTaskbar = false;
      this.Text = "Wzór";
      this.Deactivate += new System.EventHandler(this.PatternForm_Deactivate);
      this.Load += new System.EventHandler(this.PatternForm_Load);
      this.Activated += new System.EventHandler(this.PatternForm_Activated);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PatternForm_FormClosing);
      this.menuStrip1.ResumeLayout(false);
      this.menuStrip1.PerformLayout();
      this.statusStrip.ResumeLayout(false);
      this.statusStrip.PerformLayout();
      this.toolStripNarzedzia.ResumeLayout(false);
      this.toolStripNarzedzia.PerformLayout();
      this.toolStripNarzedzia2.ResumeLayout(false);
      this.toolStripNarzedzia2.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.MenuStrip menuStrip1;
    private System.Windows.Forms.ToolStripMenuItem plikToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem zapiszToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem drukujToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem eksportujWzorToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem eksportujLegendeToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem edycjaToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem cofnijToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ponowToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem wytnijToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem kopiujToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem kopiujScaloneToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem wklejToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripMenuItem wytnijWarstweToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem kopiujWarstweToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem zmienWymiaryToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem opcjeToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripMenuItem paletaToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem warstwyToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem historiaToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem podgladToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem informacjeToolStripMenuItem;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.ToolStripStatusLabel lblStatus;
    private System.Windows.Forms.ToolStrip toolStripNarzedzia;
    private ABDesktopControls.PatternLayerToolStripComboBox warstwaToolStripComboBox;
    private ABDesktopControls.PatternColorToolStripButton kolorToolStripButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ToolStripButton powiekszToolStripButton;
    private System.Windows.Forms.ToolStripButton pomniejszToolStripButton;
    private System.Windows.Forms.ToolStripComboBox trybToolStripComboBox;
    private System.Windows.Forms.ToolStrip toolStripNarzedzia2;
    private System.Windows.Forms.ToolStripButton raczkaToolStripButton;
    private System.Windows.Forms.ToolStripButton zaznaczenieToolStripButton;
    private System.Windows.Forms.ToolStripButton olowekToolStripButton;
    private System.Windows.Forms.ToolStripButton wypelnienieToolStripButton;
    private System.Windows.Forms.ToolStripButton pipetaToolStripButton;
    private System.Windows.Forms.ToolStripButton tekstToolStripButton;
    private System.Windows.Forms.ToolStripButton liniaToolStripButton;
    private System.Windows.Forms.ToolStripButton prostokatToolStripButton;
    private System.Windows.Forms.ToolStripButton elipsaToolStripButton;
    private System.Windows.Forms.ToolStripButton rasterToolStripButton;
    private ABDesktopControls.PatternView patternView;
  }
}
