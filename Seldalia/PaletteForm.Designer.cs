namespace Seldalia
{
  internal partial class PaletteForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PaletteForm));
      this.menuStrip1 = new System.Windows.Forms.MenuStrip();
      this.plikToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.zapiszToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.edycjaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.cofnijToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.ponowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.znajdzKolorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
      this.otworzWNowymOknieToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.opcjeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.historiaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.statusStrip = new System.Windows.Forms.StatusStrip();
      this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
      this.koloryToolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
      this.toolStripNarzedzia = new System.Windows.Forms.ToolStrip();
      this.nazwaZestawuToolStripLabel = new System.Windows.Forms.ToolStripLabel();
      this.nazwaToolStripTextBox = new System.Windows.Forms.ToolStripTextBox();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.znajdzKolorToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripNarzedzia2 = new System.Windows.Forms.ToolStrip();
      this.dodajToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.dodajListaToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.zmienToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.usunToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.tpEdit = new ABDesktopControls.ThreadPaletteEditControl();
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
      this.menuStrip1.Location = new System.Drawing.Point(0, 0);
      this.menuStrip1.Name = "menuStrip1";
      this.menuStrip1.Size = new System.Drawing.Size(652, 24);
      this.menuStrip1.TabIndex = 0;
      this.menuStrip1.Text = "menuStrip1";
      this.menuStrip1.Visible = false;
      // 
      // plikToolStripMenuItem
      // 
      this.plikToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.zapiszToolStripMenuItem});
      this.plikToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
      this.plikToolStripMenuItem.Name = "plikToolStripMenuItem";
      this.plikToolStripMenuItem.Size = new System.Drawing.Size(34, 20);
      this.plikToolStripMenuItem.Text = "Plik";
      // 
      // zapiszToolStripMenuItem
      // 
      this.zapiszToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_save;
      this.zapiszToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.zapiszToolStripMenuItem.MergeIndex = 5;
      this.zapiszToolStripMenuItem.Name = "zapiszToolStripMenuItem";
      this.zapiszToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S;
      this.zapiszToolStripMenuItem.Size = new System.Drawing.Size(192, 22);
      this.zapiszToolStripMenuItem.Text = "Zapisz do pliku";
      this.zapiszToolStripMenuItem.Click += new System.EventHandler(this.zapiszToolStripMenuItem_Click);
      // 
      // edycjaToolStripMenuItem
      // 
      this.edycjaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cofnijToolStripMenuItem,
            this.ponowToolStripMenuItem,
            this.toolStripSeparator1,
            this.znajdzKolorToolStripMenuItem,
            this.toolStripSeparator6,
            this.otworzWNowymOknieToolStripMenuItem});
      this.edycjaToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.edycjaToolStripMenuItem.MergeIndex = 1;
      this.edycjaToolStripMenuItem.Name = "edycjaToolStripMenuItem";
      this.edycjaToolStripMenuItem.Size = new System.Drawing.Size(51, 20);
      this.edycjaToolStripMenuItem.Text = "Edycja";
      // 
      // cofnijToolStripMenuItem
      // 
      this.cofnijToolStripMenuItem.Enabled = false;
      this.cofnijToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_undo;
      this.cofnijToolStripMenuItem.Name = "cofnijToolStripMenuItem";
      this.cofnijToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z;
      this.cofnijToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
      this.cofnijToolStripMenuItem.Text = "Cofnij operację";
      this.cofnijToolStripMenuItem.Click += new System.EventHandler(this.cofnijToolStripMenuItem_Click);
      // 
      // ponowToolStripMenuItem
      // 
      this.ponowToolStripMenuItem.Enabled = false;
      this.ponowToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_redo;
      this.ponowToolStripMenuItem.Name = "ponowToolStripMenuItem";
      this.ponowToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Y;
      this.ponowToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
      this.ponowToolStripMenuItem.Text = "Ponów operację";
      this.ponowToolStripMenuItem.Click += new System.EventHandler(this.ponowToolStripMenuItem_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(262, 6);
      // 
      // znajdzKolorToolStripMenuItem
      // 
      this.znajdzKolorToolStripMenuItem.Enabled = false;
      this.znajdzKolorToolStripMenuItem.Image = global::Seldalia.Properties.Resources.btn_find;
      this.znajdzKolorToolStripMenuItem.Name = "znajdzKolorToolStripMenuItem";
      this.znajdzKolorToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F;
      this.znajdzKolorToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
      this.znajdzKolorToolStripMenuItem.Text = "Znajdź kolor";
      this.znajdzKolorToolStripMenuItem.Click += new System.EventHandler(this.znajdzKolorToolStripMenuItem_Click);
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      this.toolStripSeparator6.Size = new System.Drawing.Size(262, 6);
      // 
      // otworzWNowymOknieToolStripMenuItem
      // 
      this.otworzWNowymOknieToolStripMenuItem.Enabled = false;
      this.otworzWNowymOknieToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_new_window;
      this.otworzWNowymOknieToolStripMenuItem.Name = "otworzWNowymOknieToolStripMenuItem";
      this.otworzWNowymOknieToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.N;
      this.otworzWNowymOknieToolStripMenuItem.Size = new System.Drawing.Size(265, 22);
      this.otworzWNowymOknieToolStripMenuItem.Text = "Otwórz w nowym oknie";
      this.otworzWNowymOknieToolStripMenuItem.Click += new System.EventHandler(this.otworzWNowymOknieToolStripMenuItem_Click);
      // 
      // opcjeToolStripMenuItem
      // 
      this.opcjeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator5,
            this.historiaToolStripMenuItem});
      this.opcjeToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
      this.opcjeToolStripMenuItem.Name = "opcjeToolStripMenuItem";
      this.opcjeToolStripMenuItem.Size = new System.Drawing.Size(47, 20);
      this.opcjeToolStripMenuItem.Text = "Opcje";
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.toolStripSeparator5.MergeIndex = 1;
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      this.toolStripSeparator5.Size = new System.Drawing.Size(149, 6);
      // 
      // historiaToolStripMenuItem
      // 
      this.historiaToolStripMenuItem.Image = global::Seldalia.Properties.Resources.menu_historia;
      this.historiaToolStripMenuItem.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.historiaToolStripMenuItem.MergeIndex = 2;
      this.historiaToolStripMenuItem.Name = "historiaToolStripMenuItem";
      this.historiaToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.historiaToolStripMenuItem.Text = "Historia";
      this.historiaToolStripMenuItem.Click += new System.EventHandler(this.historiaToolStripMenuItem_Click);
      // 
      // statusStrip
      // 
      this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus,
            this.koloryToolStripStatusLabel});
      this.statusStrip.Location = new System.Drawing.Point(0, 507);
      this.statusStrip.Name = "statusStrip";
      this.statusStrip.Size = new System.Drawing.Size(652, 22);
      this.statusStrip.TabIndex = 3;
      this.statusStrip.Text = "statusStrip1";
      // 
      // lblStatus
      // 
      this.lblStatus.Name = "lblStatus";
      this.lblStatus.Size = new System.Drawing.Size(44, 17);
      this.lblStatus.Text = "Gotowe";
      // 
      // koloryToolStripStatusLabel
      // 
      this.koloryToolStripStatusLabel.Name = "koloryToolStripStatusLabel";
      this.koloryToolStripStatusLabel.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
      this.koloryToolStripStatusLabel.Size = new System.Drawing.Size(593, 17);
      this.koloryToolStripStatusLabel.Spring = true;
      this.koloryToolStripStatusLabel.Text = "Liczba kolorów";
      this.koloryToolStripStatusLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      this.koloryToolStripStatusLabel.Visible = false;
      // 
      // toolStripNarzedzia
      // 
      this.toolStripNarzedzia.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStripNarzedzia.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nazwaZestawuToolStripLabel,
            this.nazwaToolStripTextBox,
            this.toolStripSeparator2,
            this.znajdzKolorToolStripButton});
      this.toolStripNarzedzia.Location = new System.Drawing.Point(0, 0);
      this.toolStripNarzedzia.Name = "toolStripNarzedzia";
      this.toolStripNarzedzia.Size = new System.Drawing.Size(652, 25);
      this.toolStripNarzedzia.TabIndex = 4;
      this.toolStripNarzedzia.Text = "toolStrip1";
      // 
      // nazwaZestawuToolStripLabel
      // 
      this.nazwaZestawuToolStripLabel.Name = "nazwaZestawuToolStripLabel";
      this.nazwaZestawuToolStripLabel.Size = new System.Drawing.Size(86, 22);
      this.nazwaZestawuToolStripLabel.Text = "Nazwa zestawu:";
      // 
      // nazwaToolStripTextBox
      // 
      this.nazwaToolStripTextBox.Name = "nazwaToolStripTextBox";
      this.nazwaToolStripTextBox.Size = new System.Drawing.Size(230, 25);
      this.nazwaToolStripTextBox.TextChanged += new System.EventHandler(this.nazwaToolStripTextBox_TextChanged);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
      // 
      // znajdzKolorToolStripButton
      // 
      this.znajdzKolorToolStripButton.Enabled = false;
      this.znajdzKolorToolStripButton.Image = global::Seldalia.Properties.Resources.btn_find;
      this.znajdzKolorToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.znajdzKolorToolStripButton.Name = "znajdzKolorToolStripButton";
      this.znajdzKolorToolStripButton.Size = new System.Drawing.Size(85, 22);
      this.znajdzKolorToolStripButton.Text = "Znajdź kolor";
      this.znajdzKolorToolStripButton.Click += new System.EventHandler(this.znajdzKolorToolStripButton_Click);
      // 
      // toolStripNarzedzia2
      // 
      this.toolStripNarzedzia2.Dock = System.Windows.Forms.DockStyle.Left;
      this.toolStripNarzedzia2.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      this.toolStripNarzedzia2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.dodajToolStripButton,
            this.dodajListaToolStripButton,
            this.toolStripSeparator3,
            this.zmienToolStripButton,
            this.toolStripSeparator4,
            this.usunToolStripButton});
      this.toolStripNarzedzia2.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.VerticalStackWithOverflow;
      this.toolStripNarzedzia2.Location = new System.Drawing.Point(0, 25);
      this.toolStripNarzedzia2.Name = "toolStripNarzedzia2";
      this.toolStripNarzedzia2.Size = new System.Drawing.Size(24, 482);
      this.toolStripNarzedzia2.TabIndex = 5;
      this.toolStripNarzedzia2.Text = "toolStrip1";
      // 
      // dodajToolStripButton
      // 
      this.dodajToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.dodajToolStripButton.Enabled = false;
      this.dodajToolStripButton.Image = global::Seldalia.Properties.Resources.btn_add_color;
      this.dodajToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.dodajToolStripButton.Name = "dodajToolStripButton";
      this.dodajToolStripButton.Size = new System.Drawing.Size(21, 20);
      this.dodajToolStripButton.Text = "Dodaj kolory";
      this.dodajToolStripButton.Click += new System.EventHandler(this.dodajToolStripButton_Click);
      // 
      // dodajListaToolStripButton
      // 
      this.dodajListaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.dodajListaToolStripButton.Enabled = false;
      this.dodajListaToolStripButton.Image = global::Seldalia.Properties.Resources.btn_add_color_from_list;
      this.dodajListaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.dodajListaToolStripButton.Name = "dodajListaToolStripButton";
      this.dodajListaToolStripButton.Size = new System.Drawing.Size(21, 20);
      this.dodajListaToolStripButton.Text = "Dodaj kolory z listy";
      this.dodajListaToolStripButton.Click += new System.EventHandler(this.dodajListaToolStripButton_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(21, 6);
      // 
      // zmienToolStripButton
      // 
      this.zmienToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.zmienToolStripButton.Enabled = false;
      this.zmienToolStripButton.Image = global::Seldalia.Properties.Resources.btn_modify_color;
      this.zmienToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.zmienToolStripButton.Name = "zmienToolStripButton";
      this.zmienToolStripButton.Size = new System.Drawing.Size(21, 20);
      this.zmienToolStripButton.Text = "Zmień kolory";
      this.zmienToolStripButton.Click += new System.EventHandler(this.zmienToolStripButton_Click);
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      this.toolStripSeparator4.Size = new System.Drawing.Size(21, 6);
      // 
      // usunToolStripButton
      // 
      this.usunToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.usunToolStripButton.Enabled = false;
      this.usunToolStripButton.Image = global::Seldalia.Properties.Resources.btn_delete_color;
      this.usunToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.usunToolStripButton.Name = "usunToolStripButton";
      this.usunToolStripButton.Size = new System.Drawing.Size(21, 20);
      this.usunToolStripButton.Text = "Usuń kolory";
      this.usunToolStripButton.Click += new System.EventHandler(this.usunToolStripButton_Click);
      // 
      // tpEdit
      // 
      this.tpEdit.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tpEdit.Location = new System.Drawing.Point(24, 25);
      this.tpEdit.Name = "tpEdit";
      this.tpEdit.Size = new System.Drawing.Size(628, 482);
      this.tpEdit.TabIndex = 6;
      this.tpEdit.ThreadPalette = null;
      this.tpEdit.ColorDoubleClick += new ABDesktopControls.ThreadPaletteEditColorEventHandler(this.tpEdit_ColorDoubleClick);
      this.tpEdit.ColorsMove += new ABDesktopControls.ThreadPaletteEditEventHandler(this.tpEdit_ColorsMove);
      this.tpEdit.ColorsDelete += new ABDesktopControls.ThreadPaletteEditEventHandler(this.tpEdit_ColorsDelete);
      this.tpEdit.ColorsModify += new ABDesktopControls.ThreadPaletteEditEventHandler(this.tpEdit_ColorsModify);
      this.tpEdit.Changed += new ABDesktopControls.ThreadPaletteEditEventHandler(this.tpEdit_Changed);
      this.tpEdit.ColorsAdd += new ABDesktopControls.ThreadPaletteEditEventHandler(this.tpEdit_ColorsAdd);
      // 
      // PaletteForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(652, 529);
      this.Controls.Add(this.tpEdit);
      this.Controls.Add(this.toolStripNarzedzia2);
      this.Controls.Add(this.toolStripNarzedzia);
      this.Controls.Add(this.statusStrip);
      this.Controls.Add(this.menuStrip1);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MainMenuStrip = this.menuStrip1;
      this.MinimumSize = new System.Drawing.Size(360, 200);
      this.Name = "PaletteForm";
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "Zestaw kolorów";
      this.Deactivate += new System.EventHandler(this.PaletteForm_Deactivate);
      this.Load += new System.EventHandler(this.PaletteForm_Load);
      this.Activated += new System.EventHandler(this.PaletteForm_Activated);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PaletteForm_FormClosing);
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
    private System.Windows.Forms.ToolStripMenuItem edycjaToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem cofnijToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem ponowToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.ToolStripMenuItem otworzWNowymOknieToolStripMenuItem;
    private System.Windows.Forms.StatusStrip statusStrip;
    private System.Windows.Forms.ToolStripStatusLabel lblStatus;
    private System.Windows.Forms.ToolStripStatusLabel koloryToolStripStatusLabel;
    private System.Windows.Forms.ToolStrip toolStripNarzedzia;
    private System.Windows.Forms.ToolStripButton znajdzKolorToolStripButton;
    private System.Windows.Forms.ToolStripLabel nazwaZestawuToolStripLabel;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStrip toolStripNarzedzia2;
    private System.Windows.Forms.ToolStripButton dodajToolStripButton;
    private System.Windows.Forms.ToolStripButton dodajListaToolStripButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripButton zmienToolStripButton;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
    private System.Windows.Forms.ToolStripButton usunToolStripButton;
    private System.Windows.Forms.ToolStripTextBox nazwaToolStripTextBox;
    private ABDesktopControls.ThreadPaletteEditControl tpEdit;
    private System.Windows.Forms.ToolStripMenuItem opcjeToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ToolStripMenuItem historiaToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem znajdzKolorToolStripMenuItem;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
  }
}
