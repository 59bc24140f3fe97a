/*
 * Shows an ABPrinting.PrintDocument in a PrintPreviewControl, with a tab strip beside it that
 * shows the printer and page settings and offers options that are written back to the document.
 * The constructor builds the controls, loads the localized texts and blanks the fields. The caller
 * then assigns Document, which runs DisplaySettings and, through it, DisplayPageNr. The option
 * handlers change the document, call InvalidatePreview so the preview is rendered again, and then
 * call DisplaySettings. The only shared state is the document held by printPreviewControl, which
 * the Document property reads back by cast. The Print and Cancel buttons end the dialog through
 * DialogResult.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using System.Drawing.Printing;

using CyneRa;
using ABPrinting;

namespace Seldalia
{
    /// <summary>
    /// Modal preview dialog. The caller assigns Document, shows the form, and reads DialogResult to
    /// learn whether Print or Cancel was pressed.
    /// </summary>
    public class PrintPreviewForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Disposed in Dispose only when it is non-null. InitializeComponent does not assign it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnAnuluj;
        private System.Windows.Forms.Button btnDrukuj;
        /// <summary>
        /// Sets the document's FitToPage and disables the two size buttons in grbOpcje while it is
        /// checked.
        /// </summary>
        private System.Windows.Forms.CheckBox chkDopasuj;
        private System.Windows.Forms.GroupBox grbDrukarka;
        private System.Windows.Forms.Label lblNazwa;
        /// <summary>
        /// This and the other txt boxes are read-only. They are written only by DisplaySettings,
        /// which fills them from the document or blanks them when no document is set.
        /// </summary>
        private System.Windows.Forms.TextBox txtDrukarka;
        private System.Windows.Forms.GroupBox grbStrona;
        private System.Windows.Forms.Label lblPrawy;
        private System.Windows.Forms.TextBox txtPrawy;
        private System.Windows.Forms.Label lblGorny;
        private System.Windows.Forms.TextBox txtGorny;
        private System.Windows.Forms.Label lblLewy;
        private System.Windows.Forms.TextBox txtLewy;
        private System.Windows.Forms.Label lblMarginesy;
        private System.Windows.Forms.Label lblOrientacja;
        private System.Windows.Forms.TextBox txtOrientacja;
        private System.Windows.Forms.Label lblZrodloPapieru;
        private System.Windows.Forms.TextBox txtZrodlo;
        private System.Windows.Forms.Label lblRozmiarPapieru;
        private System.Windows.Forms.TextBox txtRozmiar;
        private System.Windows.Forms.Label lblDolny;
        private System.Windows.Forms.TextBox txtDolny;
        private System.Windows.Forms.GroupBox grbZakresWydruku;
        private System.Windows.Forms.Label lblLiczbaKopii;
        private System.Windows.Forms.TextBox txtLiczbaKopii;
        private System.Windows.Forms.Label lblZakresStron;
        private System.Windows.Forms.TextBox txtZakresStron;
        private System.Windows.Forms.GroupBox grbOpcje;
        private System.Windows.Forms.Button btnUstStrony;
        private System.Windows.Forms.Label lblRozmiarOczka;
        private System.Windows.Forms.Button btnRWPowieksz;
        private System.Windows.Forms.Button btnRWPomniejsz;
        private System.Windows.Forms.Button btnUstWydruku;
        /// <summary>
        /// Its selected index maps to ABPrintPageNumbersMode in
        /// cmbNumeryStron_SelectedIndexChanged. LoadLanguage replaces its designer items.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbNumeryStron;
        /// <summary>
        /// Its selected index maps to ABPatternPrintMode in cmbDrukuj_SelectedIndexChanged. It has
        /// no designer items and is filled only by LoadLanguage.
        /// </summary>
        private System.Windows.Forms.ComboBox cmbDrukuj;
        private System.Windows.Forms.Label lblNumeryStron;
        private System.Windows.Forms.Label lblDrukuj;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tpDrukarka;
        private System.Windows.Forms.TabPage tpOpcje;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Holds the document for the whole form. Document, the dialogs and every option handler
        /// read it from here.
        /// </summary>
        private System.Windows.Forms.PrintPreviewControl printPreviewControl;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripDropDownButton rodzajPodgladuToolStripDropDownButton;
        private System.Windows.Forms.ToolStripMenuItem jednaStronaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dwieStrony2x1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dwieStrony1x2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem czteryStrony2x2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem szescStron3x2ToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton btnPowieksz;
        private System.Windows.Forms.ToolStripButton btnPomniejsz;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// Written only by DisplayPageNr. It shows the visible page or page range over the
        /// document's page count.
        /// </summary>
        private System.Windows.Forms.ToolStripLabel tslblStrona;
        private System.Windows.Forms.ToolStripButton poprzedniaToolStripButton;
        private System.Windows.Forms.ToolStripButton nastepnaToolStripButton;
        /// <summary>
        /// Every visible text is looked up through this singleton, each call passing a section, a
        /// key and a Polish text. It must be set before LoadLanguage or DisplaySettings run.
        /// </summary>
        private LocalizationManager lmgr;

        /// <summary>
        /// Standard dispose pattern. The component container is released only on an explicit
        /// dispose, and base.Dispose always runs.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code

        /// <summary>
        /// Builds the layout: the toolbar and preview fill a panel on the left, the tab control
        /// sits on the right, and Print and Cancel sit at the bottom right. It also wires every
        /// event to the handlers below. Most Text values set here are overwritten by LoadLanguage
        /// right after this runs.
        /// </summary>
        private void InitializeComponent() {
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.btnDrukuj = new System.Windows.Forms.Button();
            this.chkDopasuj = new System.Windows.Forms.CheckBox();
            this.grbDrukarka = new System.Windows.Forms.GroupBox();
            this.lblNazwa = new System.Windows.Forms.Label();
            this.txtDrukarka = new System.Windows.Forms.TextBox();
            this.grbStrona = new System.Windows.Forms.GroupBox();
            this.lblDolny = new System.Windows.Forms.Label();
            this.txtDolny = new System.Windows.Forms.TextBox();
            this.lblPrawy = new System.Windows.Forms.Label();
            this.txtPrawy = new System.Windows.Forms.TextBox();
            this.lblGorny = new System.Windows.Forms.Label();
            this.txtGorny = new System.Windows.Forms.TextBox();
            this.lblLewy = new System.Windows.Forms.Label();
            this.txtLewy = new System.Windows.Forms.TextBox();
            this.lblMarginesy = new System.Windows.Forms.Label();
            this.lblOrientacja = new System.Windows.Forms.Label();
            this.txtOrientacja = new System.Windows.Forms.TextBox();
            this.lblZrodloPapieru = new System.Windows.Forms.Label();
            this.txtZrodlo = new System.Windows.Forms.TextBox();
            this.lblRozmiarPapieru = new System.Windows.Forms.Label();
            this.txtRozmiar = new System.Windows.Forms.TextBox();
            this.grbZakresWydruku = new System.Windows.Forms.GroupBox();
            this.lblLiczbaKopii = new System.Windows.Forms.Label();
            this.txtLiczbaKopii = new System.Windows.Forms.TextBox();
            this.lblZakresStron = new System.Windows.Forms.Label();
            this.txtZakresStron = new System.Windows.Forms.TextBox();
            this.grbOpcje = new System.Windows.Forms.GroupBox();
            this.cmbNumeryStron = new System.Windows.Forms.ComboBox();
            this.cmbDrukuj = new System.Windows.Forms.ComboBox();
            this.lblNumeryStron = new System.Windows.Forms.Label();
            this.lblDrukuj = new System.Windows.Forms.Label();
            this.lblRozmiarOczka = new System.Windows.Forms.Label();
            this.btnRWPowieksz = new System.Windows.Forms.Button();
            this.btnRWPomniejsz = new System.Windows.Forms.Button();
            this.btnUstStrony = new System.Windows.Forms.Button();
            this.btnUstWydruku = new System.Windows.Forms.Button();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tpDrukarka = new System.Windows.Forms.TabPage();
            this.tpOpcje = new System.Windows.Forms.TabPage();
            this.panel1 = new System.Windows.Forms.Panel();
            this.printPreviewControl = new System.Windows.Forms.PrintPreviewControl();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnPowieksz = new System.Windows.Forms.ToolStripButton();
            this.btnPomniejsz = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tslblStrona = new System.Windows.Forms.ToolStripLabel();
            this.poprzedniaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.nastepnaToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.rodzajPodgladuToolStripDropDownButton = new System.Windows.Forms.ToolStripDropDownButton();
            this.jednaStronaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dwieStrony2x1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.dwieStrony1x2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.czteryStrony2x2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.szescStron3x2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.grbDrukarka.SuspendLayout();
            this.grbStrona.SuspendLayout();
            this.grbZakresWydruku.SuspendLayout();
            this.grbOpcje.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tpDrukarka.SuspendLayout();
            this.tpOpcje.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.Location = new System.Drawing.Point(705, 511);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 0;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // btnDrukuj
            // 
            this.btnDrukuj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDrukuj.Location = new System.Drawing.Point(624, 511);
            this.btnDrukuj.Name = "btnDrukuj";
            this.btnDrukuj.Size = new System.Drawing.Size(75, 23);
            this.btnDrukuj.TabIndex = 1;
            this.btnDrukuj.Text = "Drukuj";
            this.btnDrukuj.UseVisualStyleBackColor = true;
            this.btnDrukuj.Click += new System.EventHandler(this.btnDrukuj_Click);
            // 
            // chkDopasuj
            // 
            this.chkDopasuj.Location = new System.Drawing.Point(190, 15);
            this.chkDopasuj.Name = "chkDopasuj";
            this.chkDopasuj.Size = new System.Drawing.Size(123, 33);
            this.chkDopasuj.TabIndex = 12;
            this.chkDopasuj.Text = "Dostosuj do rozmiarów strony";
            this.chkDopasuj.UseVisualStyleBackColor = true;
            this.chkDopasuj.CheckedChanged += new System.EventHandler(this.chkDopasuj_CheckedChanged);
            // 
            // grbDrukarka
            // 
            this.grbDrukarka.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.grbDrukarka.Controls.Add(this.lblNazwa);
            this.grbDrukarka.Controls.Add(this.txtDrukarka);
            this.grbDrukarka.Location = new System.Drawing.Point(6, 6);
            this.grbDrukarka.Name = "grbDrukarka";
            this.grbDrukarka.Size = new System.Drawing.Size(319, 54);
            this.grbDrukarka.TabIndex = 15;
            this.grbDrukarka.TabStop = false;
            this.grbDrukarka.Text = "Drukarka";
            // 
            // lblNazwa
            // 
            this.lblNazwa.AutoSize = true;
            this.lblNazwa.Location = new System.Drawing.Point(16, 22);
            this.lblNazwa.Name = "lblNazwa";
            this.lblNazwa.Size = new System.Drawing.Size(43, 13);
            this.lblNazwa.TabIndex = 1;
            this.lblNazwa.Text = "Nazwa:";
            // 
            // txtDrukarka
            // 
            this.txtDrukarka.Location = new System.Drawing.Point(108, 19);
            this.txtDrukarka.Name = "txtDrukarka";
            this.txtDrukarka.ReadOnly = true;
            this.txtDrukarka.Size = new System.Drawing.Size(193, 20);
            this.txtDrukarka.TabIndex = 0;
            // 
            // grbStrona
            // 
            this.grbStrona.Controls.Add(this.lblDolny);
            this.grbStrona.Controls.Add(this.txtDolny);
            this.grbStrona.Controls.Add(this.lblPrawy);
            this.grbStrona.Controls.Add(this.txtPrawy);
            this.grbStrona.Controls.Add(this.lblGorny);
            this.grbStrona.Controls.Add(this.txtGorny);
            this.grbStrona.Controls.Add(this.lblLewy);
            this.grbStrona.Controls.Add(this.txtLewy);
            this.grbStrona.Controls.Add(this.lblMarginesy);
            this.grbStrona.Controls.Add(this.lblOrientacja);
            this.grbStrona.Controls.Add(this.txtOrientacja);
            this.grbStrona.Controls.Add(this.lblZrodloPapieru);
            this.grbStrona.Controls.Add(this.txtZrodlo);
            this.grbStrona.Controls.Add(this.lblRozmiarPapieru);
            this.grbStrona.Controls.Add(this.txtRozmiar);
            this.grbStrona.Location = new System.Drawing.Point(6, 66);
            this.grbStrona.Name = "grbStrona";
            this.grbStrona.Size = new System.Drawing.Size(319, 169);
            this.grbStrona.TabIndex = 16;
            this.grbStrona.TabStop = false;
            this.grbStrona.Text = "Strona";
            // 
            // lblDolny
            // 
            this.lblDolny.AutoSize = true;
            this.lblDolny.Location = new System.Drawing.Point(202, 136);
            this.lblDolny.Name = "lblDolny";
            this.lblDolny.Size = new System.Drawing.Size(37, 13);
            this.lblDolny.TabIndex = 14;
            this.lblDolny.Text = "Dolny:";
            // 
            // txtDolny
            // 
            this.txtDolny.Location = new System.Drawing.Point(251, 133);
            this.txtDolny.Name = "txtDolny";
            this.txtDolny.ReadOnly = true;
            this.txtDolny.Size = new System.Drawing.Size(50, 20);
            this.txtDolny.TabIndex = 13;
            // 
            // lblPrawy
            // 
            this.lblPrawy.AutoSize = true;
            this.lblPrawy.Location = new System.Drawing.Point(202, 110);
            this.lblPrawy.Name = "lblPrawy";
            this.lblPrawy.Size = new System.Drawing.Size(39, 13);
            this.lblPrawy.TabIndex = 12;
            this.lblPrawy.Text = "Prawy:";
            // 
            // txtPrawy
            // 
            this.txtPrawy.Location = new System.Drawing.Point(251, 107);
            this.txtPrawy.Name = "txtPrawy";
            this.txtPrawy.ReadOnly = true;
            this.txtPrawy.Size = new System.Drawing.Size(50, 20);
            this.txtPrawy.TabIndex = 11;
            // 
            // lblGorny
            // 
            this.lblGorny.AutoSize = true;
            this.lblGorny.Location = new System.Drawing.Point(105, 136);
            this.lblGorny.Name = "lblGorny";
            this.lblGorny.Size = new System.Drawing.Size(38, 13);
            this.lblGorny.TabIndex = 10;
            this.lblGorny.Text = "Górny:";
            // 
            // txtGorny
            // 
            this.txtGorny.Location = new System.Drawing.Point(146, 133);
            this.txtGorny.Name = "txtGorny";
            this.txtGorny.ReadOnly = true;
            this.txtGorny.Size = new System.Drawing.Size(50, 20);
            this.txtGorny.TabIndex = 9;
            // 
            // lblLewy
            // 
            this.lblLewy.AutoSize = true;
            this.lblLewy.Location = new System.Drawing.Point(105, 110);
            this.lblLewy.Name = "lblLewy";
            this.lblLewy.Size = new System.Drawing.Size(35, 13);
            this.lblLewy.TabIndex = 8;
            this.lblLewy.Text = "Lewy:";
            // 
            // txtLewy
            // 
            this.txtLewy.Location = new System.Drawing.Point(146, 107);
            this.txtLewy.Name = "txtLewy";
            this.txtLewy.ReadOnly = true;
            this.txtLewy.Size = new System.Drawing.Size(50, 20);
            this.txtLewy.TabIndex = 7;
            // 
            // lblMarginesy
            // 
            this.lblMarginesy.AutoSize = true;
            this.lblMarginesy.Location = new System.Drawing.Point(16, 110);
            this.lblMarginesy.Name = "lblMarginesy";
            this.lblMarginesy.Size = new System.Drawing.Size(58, 13);
            this.lblMarginesy.TabIndex = 6;
            this.lblMarginesy.Text = "Marginesy:";
            // 
            // lblOrientacja
            // 
            this.lblOrientacja.AutoSize = true;
            this.lblOrientacja.Location = new System.Drawing.Point(16, 74);
            this.lblOrientacja.Name = "lblOrientacja";
            this.lblOrientacja.Size = new System.Drawing.Size(58, 13);
            this.lblOrientacja.TabIndex = 5;
            this.lblOrientacja.Text = "Orientacja:";
            // 
            // txtOrientacja
            // 
            this.txtOrientacja.Location = new System.Drawing.Point(108, 71);
            this.txtOrientacja.Name = "txtOrientacja";
            this.txtOrientacja.ReadOnly = true;
            this.txtOrientacja.Size = new System.Drawing.Size(193, 20);
            this.txtOrientacja.TabIndex = 4;
            // 
            // lblZrodloPapieru
            // 
            this.lblZrodloPapieru.AutoSize = true;
            this.lblZrodloPapieru.Location = new System.Drawing.Point(16, 48);
            this.lblZrodloPapieru.Name = "lblZrodloPapieru";
            this.lblZrodloPapieru.Size = new System.Drawing.Size(80, 13);
            this.lblZrodloPapieru.TabIndex = 3;
            this.lblZrodloPapieru.Text = "Źródło papieru:";
            // 
            // txtZrodlo
            // 
            this.txtZrodlo.Location = new System.Drawing.Point(108, 45);
            this.txtZrodlo.Name = "txtZrodlo";
            this.txtZrodlo.ReadOnly = true;
            this.txtZrodlo.Size = new System.Drawing.Size(193, 20);
            this.txtZrodlo.TabIndex = 2;
            // 
            // lblRozmiarPapieru
            // 
            this.lblRozmiarPapieru.AutoSize = true;
            this.lblRozmiarPapieru.Location = new System.Drawing.Point(16, 22);
            this.lblRozmiarPapieru.Name = "lblRozmiarPapieru";
            this.lblRozmiarPapieru.Size = new System.Drawing.Size(86, 13);
            this.lblRozmiarPapieru.TabIndex = 1;
            this.lblRozmiarPapieru.Text = "Rozmiar papieru:";
            // 
            // txtRozmiar
            // 
            this.txtRozmiar.Location = new System.Drawing.Point(108, 19);
            this.txtRozmiar.Name = "txtRozmiar";
            this.txtRozmiar.ReadOnly = true;
            this.txtRozmiar.Size = new System.Drawing.Size(193, 20);
            this.txtRozmiar.TabIndex = 0;
            // 
            // grbZakresWydruku
            // 
            this.grbZakresWydruku.Controls.Add(this.lblLiczbaKopii);
            this.grbZakresWydruku.Controls.Add(this.txtLiczbaKopii);
            this.grbZakresWydruku.Controls.Add(this.lblZakresStron);
            this.grbZakresWydruku.Controls.Add(this.txtZakresStron);
            this.grbZakresWydruku.Location = new System.Drawing.Point(6, 241);
            this.grbZakresWydruku.Name = "grbZakresWydruku";
            this.grbZakresWydruku.Size = new System.Drawing.Size(319, 80);
            this.grbZakresWydruku.TabIndex = 17;
            this.grbZakresWydruku.TabStop = false;
            this.grbZakresWydruku.Text = "Zakres wydruku";
            // 
            // lblLiczbaKopii
            // 
            this.lblLiczbaKopii.AutoSize = true;
            this.lblLiczbaKopii.Location = new System.Drawing.Point(16, 48);
            this.lblLiczbaKopii.Name = "lblLiczbaKopii";
            this.lblLiczbaKopii.Size = new System.Drawing.Size(66, 13);
            this.lblLiczbaKopii.TabIndex = 3;
            this.lblLiczbaKopii.Text = "Liczba kopii:";
            // 
            // txtLiczbaKopii
            // 
            this.txtLiczbaKopii.Location = new System.Drawing.Point(108, 45);
            this.txtLiczbaKopii.Name = "txtLiczbaKopii";
            this.txtLiczbaKopii.ReadOnly = true;
            this.txtLiczbaKopii.Size = new System.Drawing.Size(50, 20);
            this.txtLiczbaKopii.TabIndex = 2;
            // 
            // lblZakresStron
            // 
            this.lblZakresStron.AutoSize = true;
            this.lblZakresStron.Location = new System.Drawing.Point(16, 22);
            this.lblZakresStron.Name = "lblZakresStron";
            this.lblZakresStron.Size = new System.Drawing.Size(69, 13);
            this.lblZakresStron.TabIndex = 1;
            this.lblZakresStron.Text = "Zakres stron:";
            // 
            // txtZakresStron
            // 
            this.txtZakresStron.Location = new System.Drawing.Point(108, 19);
            this.txtZakresStron.Name = "txtZakresStron";
            this.txtZakresStron.ReadOnly = true;
            this.txtZakresStron.Size = new System.Drawing.Size(193, 20);
            this.txtZakresStron.TabIndex = 0;
            // 
            // grbOpcje
            // 
            this.grbOpcje.Controls.Add(this.cmbNumeryStron);
            this.grbOpcje.Controls.Add(this.cmbDrukuj);
            this.grbOpcje.Controls.Add(this.lblNumeryStron);
            this.grbOpcje.Controls.Add(this.lblDrukuj);
            this.grbOpcje.Controls.Add(this.lblRozmiarOczka);
            this.grbOpcje.Controls.Add(this.btnRWPowieksz);
            this.grbOpcje.Controls.Add(this.btnRWPomniejsz);
            this.grbOpcje.Controls.Add(this.chkDopasuj);
            this.grbOpcje.Location = new System.Drawing.Point(6, 6);
            this.grbOpcje.Name = "grbOpcje";
            this.grbOpcje.Size = new System.Drawing.Size(319, 127);
            this.grbOpcje.TabIndex = 18;
            this.grbOpcje.TabStop = false;
            this.grbOpcje.Text = "Opcje";
            // 
            // cmbNumeryStron
            // 
            this.cmbNumeryStron.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbNumeryStron.FormattingEnabled = true;
            this.cmbNumeryStron.Items.AddRange(new object[] {
            "Brak",
            "Górna lewa",
            "Górna prawa",
            "Dolna lewa",
            "Dolna prawa"});
            this.cmbNumeryStron.Location = new System.Drawing.Point(108, 87);
            this.cmbNumeryStron.Name = "cmbNumeryStron";
            this.cmbNumeryStron.Size = new System.Drawing.Size(193, 21);
            this.cmbNumeryStron.TabIndex = 23;
            this.cmbNumeryStron.SelectedIndexChanged += new System.EventHandler(this.cmbNumeryStron_SelectedIndexChanged);
            // 
            // cmbDrukuj
            // 
            this.cmbDrukuj.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDrukuj.FormattingEnabled = true;
            this.cmbDrukuj.Location = new System.Drawing.Point(108, 60);
            this.cmbDrukuj.Name = "cmbDrukuj";
            this.cmbDrukuj.Size = new System.Drawing.Size(193, 21);
            this.cmbDrukuj.TabIndex = 22;
            this.cmbDrukuj.SelectedIndexChanged += new System.EventHandler(this.cmbDrukuj_SelectedIndexChanged);
            // 
            // lblNumeryStron
            // 
            this.lblNumeryStron.AutoSize = true;
            this.lblNumeryStron.Location = new System.Drawing.Point(16, 90);
            this.lblNumeryStron.Name = "lblNumeryStron";
            this.lblNumeryStron.Size = new System.Drawing.Size(72, 13);
            this.lblNumeryStron.TabIndex = 21;
            this.lblNumeryStron.Text = "Numery stron:";
            // 
            // lblDrukuj
            // 
            this.lblDrukuj.AutoSize = true;
            this.lblDrukuj.Location = new System.Drawing.Point(16, 63);
            this.lblDrukuj.Name = "lblDrukuj";
            this.lblDrukuj.Size = new System.Drawing.Size(41, 13);
            this.lblDrukuj.TabIndex = 20;
            this.lblDrukuj.Text = "Drukuj:";
            // 
            // lblRozmiarOczka
            // 
            this.lblRozmiarOczka.AutoSize = true;
            this.lblRozmiarOczka.Location = new System.Drawing.Point(16, 24);
            this.lblRozmiarOczka.Name = "lblRozmiarOczka";
            this.lblRozmiarOczka.Size = new System.Drawing.Size(80, 13);
            this.lblRozmiarOczka.TabIndex = 19;
            this.lblRozmiarOczka.Text = "Rozmiar oczka:";
            // 
            // btnRWPowieksz
            // 
            this.btnRWPowieksz.Location = new System.Drawing.Point(120, 19);
            this.btnRWPowieksz.Name = "btnRWPowieksz";
            this.btnRWPowieksz.Size = new System.Drawing.Size(23, 23);
            this.btnRWPowieksz.TabIndex = 18;
            this.btnRWPowieksz.Text = "+";
            this.btnRWPowieksz.UseVisualStyleBackColor = true;
            this.btnRWPowieksz.Click += new System.EventHandler(this.btnRWPowieksz_Click);
            // 
            // btnRWPomniejsz
            // 
            this.btnRWPomniejsz.Location = new System.Drawing.Point(149, 19);
            this.btnRWPomniejsz.Name = "btnRWPomniejsz";
            this.btnRWPomniejsz.Size = new System.Drawing.Size(23, 23);
            this.btnRWPomniejsz.TabIndex = 17;
            this.btnRWPomniejsz.Text = "-";
            this.btnRWPomniejsz.UseVisualStyleBackColor = true;
            this.btnRWPomniejsz.Click += new System.EventHandler(this.btnRWPomniejsz_Click);
            // 
            // btnUstStrony
            // 
            this.btnUstStrony.Location = new System.Drawing.Point(171, 332);
            this.btnUstStrony.Name = "btnUstStrony";
            this.btnUstStrony.Size = new System.Drawing.Size(154, 23);
            this.btnUstStrony.TabIndex = 20;
            this.btnUstStrony.Text = "Ustawienia strony";
            this.btnUstStrony.UseVisualStyleBackColor = true;
            this.btnUstStrony.Click += new System.EventHandler(this.btnUstStrony_Click);
            // 
            // btnUstWydruku
            // 
            this.btnUstWydruku.Location = new System.Drawing.Point(6, 332);
            this.btnUstWydruku.Name = "btnUstWydruku";
            this.btnUstWydruku.Size = new System.Drawing.Size(154, 23);
            this.btnUstWydruku.TabIndex = 22;
            this.btnUstWydruku.Text = "Ustawienia wydruku";
            this.btnUstWydruku.UseVisualStyleBackColor = true;
            this.btnUstWydruku.Click += new System.EventHandler(this.btnUstWydruku_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl1.Controls.Add(this.tpDrukarka);
            this.tabControl1.Controls.Add(this.tpOpcje);
            this.tabControl1.Location = new System.Drawing.Point(435, 12);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(345, 493);
            this.tabControl1.TabIndex = 23;
            // 
            // tpDrukarka
            // 
            this.tpDrukarka.Controls.Add(this.grbDrukarka);
            this.tpDrukarka.Controls.Add(this.btnUstWydruku);
            this.tpDrukarka.Controls.Add(this.grbStrona);
            this.tpDrukarka.Controls.Add(this.grbZakresWydruku);
            this.tpDrukarka.Controls.Add(this.btnUstStrony);
            this.tpDrukarka.Location = new System.Drawing.Point(4, 22);
            this.tpDrukarka.Name = "tpDrukarka";
            this.tpDrukarka.Padding = new System.Windows.Forms.Padding(3);
            this.tpDrukarka.Size = new System.Drawing.Size(337, 467);
            this.tpDrukarka.TabIndex = 0;
            this.tpDrukarka.Text = "Drukarka";
            this.tpDrukarka.UseVisualStyleBackColor = true;
            // 
            // tpOpcje
            // 
            this.tpOpcje.Controls.Add(this.grbOpcje);
            this.tpOpcje.Location = new System.Drawing.Point(4, 22);
            this.tpOpcje.Name = "tpOpcje";
            this.tpOpcje.Padding = new System.Windows.Forms.Padding(3);
            this.tpOpcje.Size = new System.Drawing.Size(337, 467);
            this.tpOpcje.TabIndex = 1;
            this.tpOpcje.Text = "Opcje";
            this.tpOpcje.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Controls.Add(this.printPreviewControl);
            this.panel1.Controls.Add(this.toolStrip1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(422, 546);
            this.panel1.TabIndex = 24;
            // 
            // printPreviewControl
            // 
            this.printPreviewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.printPreviewControl.Location = new System.Drawing.Point(0, 25);
            this.printPreviewControl.Name = "printPreviewControl";
            this.printPreviewControl.Size = new System.Drawing.Size(422, 521);
            this.printPreviewControl.TabIndex = 4;
            this.printPreviewControl.UseAntiAlias = true;
            this.printPreviewControl.StartPageChanged += new System.EventHandler(this.printPreviewControl_StartPageChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnPowieksz,
            this.btnPomniejsz,
            this.toolStripSeparator2,
            this.tslblStrona,
            this.poprzedniaToolStripButton,
            this.nastepnaToolStripButton,
            this.toolStripSeparator1,
            this.rodzajPodgladuToolStripDropDownButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(422, 25);
            this.toolStrip1.TabIndex = 3;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnPowieksz
            // 
            this.btnPowieksz.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPowieksz.Image = global::Seldalia.Properties.Resources.designbar_zoomin;
            this.btnPowieksz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPowieksz.Name = "btnPowieksz";
            this.btnPowieksz.Size = new System.Drawing.Size(23, 22);
            this.btnPowieksz.Text = "+";
            this.btnPowieksz.ToolTipText = "Powiększ";
            this.btnPowieksz.Click += new System.EventHandler(this.btnPowieksz_Click);
            // 
            // btnPomniejsz
            // 
            this.btnPomniejsz.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnPomniejsz.Image = global::Seldalia.Properties.Resources.designbar_zoomout;
            this.btnPomniejsz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPomniejsz.Name = "btnPomniejsz";
            this.btnPomniejsz.Size = new System.Drawing.Size(23, 22);
            this.btnPomniejsz.Text = "-";
            this.btnPomniejsz.ToolTipText = "Pomniejsz";
            this.btnPomniejsz.Click += new System.EventHandler(this.btnPomniejsz_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tslblStrona
            // 
            this.tslblStrona.Name = "tslblStrona";
            this.tslblStrona.Size = new System.Drawing.Size(43, 22);
            this.tslblStrona.Text = "Strona:";
            // 
            // poprzedniaToolStripButton
            // 
            this.poprzedniaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.poprzedniaToolStripButton.Image = global::Seldalia.Properties.Resources.print_previous;
            this.poprzedniaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.poprzedniaToolStripButton.Name = "poprzedniaToolStripButton";
            this.poprzedniaToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.poprzedniaToolStripButton.Text = "<";
            this.poprzedniaToolStripButton.ToolTipText = "Poprzednia strona";
            this.poprzedniaToolStripButton.Click += new System.EventHandler(this.btnLewo_Click);
            // 
            // nastepnaToolStripButton
            // 
            this.nastepnaToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.nastepnaToolStripButton.Image = global::Seldalia.Properties.Resources.print_next;
            this.nastepnaToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.nastepnaToolStripButton.Name = "nastepnaToolStripButton";
            this.nastepnaToolStripButton.Size = new System.Drawing.Size(23, 22);
            this.nastepnaToolStripButton.Text = ">";
            this.nastepnaToolStripButton.ToolTipText = "Następna strona";
            this.nastepnaToolStripButton.Click += new System.EventHandler(this.btnPrawo_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // rodzajPodgladuToolStripDropDownButton
            // 
            this.rodzajPodgladuToolStripDropDownButton.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.jednaStronaToolStripMenuItem,
            this.dwieStrony2x1ToolStripMenuItem,
            this.dwieStrony1x2ToolStripMenuItem,
            this.czteryStrony2x2ToolStripMenuItem,
            this.szescStron3x2ToolStripMenuItem});
            this.rodzajPodgladuToolStripDropDownButton.Image = global::Seldalia.Properties.Resources.print_layuot;
            this.rodzajPodgladuToolStripDropDownButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.rodzajPodgladuToolStripDropDownButton.Name = "rodzajPodgladuToolStripDropDownButton";
            this.rodzajPodgladuToolStripDropDownButton.Size = new System.Drawing.Size(116, 22);
            this.rodzajPodgladuToolStripDropDownButton.Text = "Rodzaj podglądu";
            this.rodzajPodgladuToolStripDropDownButton.ToolTipText = "Rodzaj podglądu";
            // 
            // jednaStronaToolStripMenuItem
            // 
            this.jednaStronaToolStripMenuItem.Image = global::Seldalia.Properties.Resources.print_1set;
            this.jednaStronaToolStripMenuItem.Name = "jednaStronaToolStripMenuItem";
            this.jednaStronaToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.jednaStronaToolStripMenuItem.Text = "Jedna strona (1x1)";
            this.jednaStronaToolStripMenuItem.Click += new System.EventHandler(this.btn1Strona_Click);
            // 
            // dwieStrony2x1ToolStripMenuItem
            // 
            this.dwieStrony2x1ToolStripMenuItem.Image = global::Seldalia.Properties.Resources.print_2set_land;
            this.dwieStrony2x1ToolStripMenuItem.Name = "dwieStrony2x1ToolStripMenuItem";
            this.dwieStrony2x1ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.dwieStrony2x1ToolStripMenuItem.Text = "Dwie strony (2x1)";
            this.dwieStrony2x1ToolStripMenuItem.Click += new System.EventHandler(this.btn2StronyPoziomo_Click);
            // 
            // dwieStrony1x2ToolStripMenuItem
            // 
            this.dwieStrony1x2ToolStripMenuItem.Image = global::Seldalia.Properties.Resources.print_2set_port;
            this.dwieStrony1x2ToolStripMenuItem.Name = "dwieStrony1x2ToolStripMenuItem";
            this.dwieStrony1x2ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.dwieStrony1x2ToolStripMenuItem.Text = "Dwie strony (1x2)";
            this.dwieStrony1x2ToolStripMenuItem.Click += new System.EventHandler(this.btn2StronyPionowo_Click);
            // 
            // czteryStrony2x2ToolStripMenuItem
            // 
            this.czteryStrony2x2ToolStripMenuItem.Image = global::Seldalia.Properties.Resources.print_4set;
            this.czteryStrony2x2ToolStripMenuItem.Name = "czteryStrony2x2ToolStripMenuItem";
            this.czteryStrony2x2ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.czteryStrony2x2ToolStripMenuItem.Text = "Cztery strony (2x2)";
            this.czteryStrony2x2ToolStripMenuItem.Click += new System.EventHandler(this.btn4Strony_Click);
            // 
            // szescStron3x2ToolStripMenuItem
            // 
            this.szescStron3x2ToolStripMenuItem.Image = global::Seldalia.Properties.Resources.print_6set;
            this.szescStron3x2ToolStripMenuItem.Name = "szescStron3x2ToolStripMenuItem";
            this.szescStron3x2ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.szescStron3x2ToolStripMenuItem.Text = "Sześć stron (3x2)";
            this.szescStron3x2ToolStripMenuItem.Click += new System.EventHandler(this.btn6Stron_Click);
            // 
            // PrintPreviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(792, 546);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnDrukuj);
            this.Controls.Add(this.btnAnuluj);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(560, 480);
            this.Name = "PrintPreviewForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Podgląd wydruku";
            this.grbDrukarka.ResumeLayout(false);
            this.grbDrukarka.PerformLayout();
            this.grbStrona.ResumeLayout(false);
            this.grbStrona.PerformLayout();
            this.grbZakresWydruku.ResumeLayout(false);
            this.grbZakresWydruku.PerformLayout();
            this.grbOpcje.ResumeLayout(false);
            this.grbOpcje.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tpDrukarka.ResumeLayout(false);
            this.tpOpcje.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion 

		#region Konstruktor
		/// <summary>
		/// Runs the steps in a fixed order: controls, localization manager, texts, blank settings,
		/// then the default combo selections.
		/// </summary>
		public PrintPreviewForm()
		{
			// Must come first, because every later step touches controls created here.
			InitializeComponent();

            // Must precede LoadLanguage and DisplaySettings, which both call lmgr.GetValue.
            lmgr = LocalizationManager.Instance;

            LoadLanguage();

            // Document is still null at this point, so this only blanks the fields and sets the
            // page label to "-".
            DisplaySettings();

            // This must run after LoadLanguage, which clears and refills both combo boxes and
            // drops any earlier selection. Index 4 of cmbNumeryStron is the bottom-right entry. No
            // document is set yet, so both SelectedIndexChanged handlers skip their null-checked
            // body here.
            cmbDrukuj.SelectedIndex = 0;
            cmbNumeryStron.SelectedIndex = 4;
		}
		#endregion

        #region private void LoadLanguage()
        /// <summary>
        /// Replaces every caption, tooltip and combo list with the looked-up text. The designer
        /// strings only matter until this runs.
        /// </summary>
        private void LoadLanguage()
        {
            // ustawieia okienka
            this.Text = lmgr.GetValue("PrintPreviewWindow", "PrintPreview", "Podgląd wydruku");

            //przyciski
            btnDrukuj.Text = lmgr.GetValue("Common", "Print", "Drukuj");
            // Print and Cancel use the "Common" section, so they share their texts with other
            // windows, while the form-specific captions use "PrintPreviewWindow".
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");

            // tabcontrol
            tpDrukarka.Text = lmgr.GetValue("PrintPreviewWindow", "Printer", "Drukarka");
            // The tab page and its group box below use the same key, so they always show the same
            // caption.
            tpOpcje.Text = lmgr.GetValue("PrintPreviewWindow", "Options", "Opcje");

            grbDrukarka.Text = lmgr.GetValue("PrintPreviewWindow", "Printer", "Drukarka");
            grbStrona.Text = lmgr.GetValue("Common", "Page", "Strona");
            grbZakresWydruku.Text = lmgr.GetValue("PrintPreviewWindow", "PrintRange", "Zakres wydruku");
            grbOpcje.Text = lmgr.GetValue("PrintPreviewWindow", "Options", "Opcje");

            // The trailing colon is added here rather than taken from the lookup, so the texts
            // under these keys must not contain their own colon.
            lblNazwa.Text = lmgr.GetValue("PrintPreviewWindow", "PrinterName", "Nazwa") + ":";
            lblRozmiarPapieru.Text = lmgr.GetValue("PrintPreviewWindow", "PaperSize", "Rozmiar papieru") + ":";
            lblZrodloPapieru.Text = lmgr.GetValue("PrintPreviewWindow", "PaperSource", "Źródło papieru") + ":";
            lblOrientacja.Text = lmgr.GetValue("PrintPreviewWindow", "PaperOrientation", "Orientacja") + ":";
            lblMarginesy.Text = lmgr.GetValue("PrintPreviewWindow", "Margins", "Marginesy") + ":";
            lblLewy.Text = lmgr.GetValue("PrintPreviewWindow", "LeftMargin", "Lewy") + ":";
            lblPrawy.Text = lmgr.GetValue("PrintPreviewWindow", "RightMargin", "Prawy") + ":";
            lblGorny.Text = lmgr.GetValue("PrintPreviewWindow", "TopMargin", "Górny") + ":";
            lblDolny.Text = lmgr.GetValue("PrintPreviewWindow", "BottomMargin", "Dolny") + ":";
            lblZakresStron.Text = lmgr.GetValue("PrintPreviewWindow", "PageRange", "Zakres stron") + ":";
            lblLiczbaKopii.Text = lmgr.GetValue("PrintPreviewWindow", "CopyCount", "Liczba kopii") + ":";
            
            // These three labels and the check box belong to the Options tab. The Print label
            // reuses the Print button's key, with a colon added.
            lblRozmiarOczka.Text = lmgr.GetValue("PrintPreviewWindow", "StitchSize", "Rozmiar oczka") + ":";
            lblDrukuj.Text = lmgr.GetValue("Common", "Print", "Drukuj") + ":";
            lblNumeryStron.Text = lmgr.GetValue("PrintPreviewWindow", "PageNumbers", "Numery stron") + ":";
            chkDopasuj.Text = lmgr.GetValue("PrintPreviewWindow", "FitToPage", "Dopasuj do rozmiarów strony");

            btnUstWydruku.Text = lmgr.GetValue("PrintPreviewWindow", "PrinterSettings", "Ustawienia wydruku");
            btnUstStrony.Text = lmgr.GetValue("PrintPreviewWindow", "PageSettings", "Ustawienia strony");

            // For these toolbar buttons DisplayStyle is Image, so Text is not drawn. The tooltip
            // is the text the user actually sees.
            btnPomniejsz.Text = lmgr.GetValue("Common", "ZoomOut", "Pomniejsz");
            btnPomniejsz.ToolTipText = lmgr.GetValue("Common", "ZoomOut", "Pomniejsz");
            btnPowieksz.Text = lmgr.GetValue("Common", "ZoomIn", "Powiększ");
            btnPowieksz.ToolTipText = lmgr.GetValue("Common", "ZoomIn", "Powiększ");

            nastepnaToolStripButton.Text = lmgr.GetValue("PrintPreviewWindow", "NextPage", "Następna strona");
            nastepnaToolStripButton.ToolTipText = lmgr.GetValue("PrintPreviewWindow", "NextPage", "Następna strona");

            poprzedniaToolStripButton.Text = lmgr.GetValue("PrintPreviewWindow", "PreviousPage", "Poprzednia strona");
            poprzedniaToolStripButton.ToolTipText = lmgr.GetValue("PrintPreviewWindow", "PreviousPage", "Poprzednia strona");

            rodzajPodgladuToolStripDropDownButton.Text = lmgr.GetValue("PrintPreviewWindow", "PreviewType", "Rodzaj podglądu");
            rodzajPodgladuToolStripDropDownButton.ToolTipText = lmgr.GetValue("PrintPreviewWindow", "PreviewType", "Rodzaj podglądu");

            // The grid size is appended outside the lookup, so "(1x1)" and the others read the
            // same in every language. 1x2 is two rows and 2x1 is two columns, matching the Rows
            // and Columns set in the click handlers.
            jednaStronaToolStripMenuItem.Text = lmgr.GetValue("PrintPreviewWindow", "OnePage", "Jedna strona") + " (1x1)";
            dwieStrony1x2ToolStripMenuItem.Text = lmgr.GetValue("PrintPreviewWindow", "TwoPages", "Dwie strony") + " (1x2)";
            dwieStrony2x1ToolStripMenuItem.Text = lmgr.GetValue("PrintPreviewWindow", "TwoPages", "Dwie strony") + " (2x1)";
            czteryStrony2x2ToolStripMenuItem.Text = lmgr.GetValue("PrintPreviewWindow", "FourPages", "Cztery strony") + " (2x2)";
            szescStron3x2ToolStripMenuItem.Text = lmgr.GetValue("PrintPreviewWindow", "SixPages", "Sześć stron") + " (3x2)";

            // The items are rebuilt in a fixed order that the SelectedIndexChanged switches rely
            // on.
            cmbDrukuj.Items.Clear();
            // Index 0 shows all pages. Indexes 1 to 3 select Pattern, Legend and TitlePage in
            // cmbDrukuj_SelectedIndexChanged.
            cmbDrukuj.Items.Add(lmgr.GetValue("PrintPreviewWindow", "PrintAllPages", "Wszystkie strony"));
            cmbDrukuj.Items.Add(lmgr.GetValue("PrintPreviewWindow", "PatternOnly", "Tylko wzór"));
            cmbDrukuj.Items.Add(lmgr.GetValue("PrintPreviewWindow", "LegendOnly", "Tylko legendę"));
            cmbDrukuj.Items.Add(lmgr.GetValue("PrintPreviewWindow", "TitlePageOnly", "Tylko stronę tytułową"));
            
            cmbNumeryStron.Items.Clear();
            // Index 0 means no page numbers. Indexes 1 to 4 run top-left, top-right, bottom-left,
            // bottom-right, which is the order cmbNumeryStron_SelectedIndexChanged expects.
            cmbNumeryStron.Items.Add(lmgr.GetValue("PrintPreviewWindow", "DoNotPrint", "Nie drukuj"));
            cmbNumeryStron.Items.Add(lmgr.GetValue("PrintPreviewWindow", "TopLeft", "Górna lewa"));
            cmbNumeryStron.Items.Add(lmgr.GetValue("PrintPreviewWindow", "TopRight", "Górna prawa"));
            cmbNumeryStron.Items.Add(lmgr.GetValue("PrintPreviewWindow", "BottomLeft", "Dolna lewa"));
            cmbNumeryStron.Items.Add(lmgr.GetValue("PrintPreviewWindow", "BottomRight", "Dolna prawa"));
        }
        #endregion

        #region Properties
        // dla wszystkich właściwości - odwołanie do printPreviewControl
        public ABPrinting.PrintDocument Document
        {
            // An explicit cast of null yields null, so the getter returns null before any document
            // is set, and every null check in this form relies on that.
            get { return (ABPrinting.PrintDocument)this.printPreviewControl.Document; }
            // The setter accepts only ABPrinting.PrintDocument, so the getter's cast holds for any
            // document assigned through this property.
            set
            {
                // Changing the document refreshes all displayed settings and the page label. The
                // print mode and page-number combo selections are not reapplied here.
                this.printPreviewControl.Document = value;

                DisplaySettings();
            }
        }
        #endregion

        #region private void DisplayPageNr()
        /// <summary>
        /// Builds the toolbar page label from the control's StartPage and its Rows × Columns grid,
        /// clamped to the document's page range and page count. It runs after every layout change,
        /// settings refresh and StartPageChanged event.
        /// </summary>
        private void DisplayPageNr()
        {
            if (this.Document != null)
            {
                // implementuje ograniczenia na wyswietlane strony
                int from = this.Document.FromPage;
                int to = this.Document.ToPage;
                // StartPage is zero-based and relative to FromPage. The last visible page is that
                // start plus Rows*Columns-1. For example, from=1, StartPage=2 and a 2x2 grid give
                // 3-6, which is clamped to 3-5 when there are 5 pages.
                int current = from + this.printPreviewControl.StartPage;
                int currentLast = current + (this.printPreviewControl.Rows *
                    this.printPreviewControl.Columns) - 1;

                // Used both as the clamp limit and as the total after the slash.
                int stronyDokumentu = this.Document.PageCount;

                // Lower bounds are applied before upper bounds, so the page count and ToPage
                // always win. With an empty document both numbers end at 0 and the label reads
                // "0/0".
                if (current < 1)
                {
                    current = 1;
                }

                if (current < from)
                {
                    current = from;
                }

                if (current > stronyDokumentu)
                {
                    current = stronyDokumentu;
                }

                if (current > to)
                {
                    current = to;
                }

                if (currentLast < 1)
                {
                    currentLast = 1;
                }

                if (currentLast < from)
                {
                    currentLast = from;
                }

                if (currentLast > stronyDokumentu)
                {
                    currentLast = stronyDokumentu;
                }

                if (currentLast > to)
                {
                    currentLast = to;
                }

                // When the clamping collapses the range to one page, a single number is shown
                // instead of "n-n".
                if (current == currentLast) // pojedyncza strona
                {
                    // For example, from=1, StartPage=4 and a 1x1 grid on a 5-page document give
                    // "Strona: 5/5", with the word looked up through lmgr.
                    this.tslblStrona.Text = lmgr.GetValue("Common", "Page", "Strona") + ": " + current.ToString() + "/" + stronyDokumentu.ToString();
                }
                else
                {
                    // For example, from=1, StartPage=0 and a 2x2 grid on a 10-page document give
                    // 1-4, shown as "Strona: 1-4/10".
                    this.tslblStrona.Text = lmgr.GetValue("Common", "Page", "Strona") + ": " + current.ToString() + "-" + currentLast.ToString() + "/" + stronyDokumentu.ToString();
                }


            }
            else
            {
                // With no document there is no page count, so only a dash follows the label.
                this.tslblStrona.Text = lmgr.GetValue("Common", "Page", "Strona") + ": -";
            }
        }
        #endregion

        #region private void DisplaySettings()
        /// <summary>
        /// Copies the document's printer and page settings into the read-only fields, or blanks
        /// them all when there is no document, and then updates the page label. Every option
        /// handler calls it after changing the document.
        /// </summary>
        private void DisplaySettings()
        {
            if (this.Document != null)
            {
                // Clamp the stored range before it is displayed. ToPage is capped first so the
                // FromPage check compares against the capped value. For example, with ToPage 9999,
                // FromPage 7 and 5 pages, ToPage becomes 5 and then FromPage becomes 5. These
                // writes change the printer settings themselves, not just the text shown.
                if (this.Document.DefaultPageSettings.PrinterSettings.ToPage > this.Document.PageCount)
                {
                    this.Document.DefaultPageSettings.PrinterSettings.ToPage = this.Document.PageCount;
                }

                if (this.Document.DefaultPageSettings.PrinterSettings.FromPage >
                    this.Document.DefaultPageSettings.PrinterSettings.ToPage)
                {
                    this.Document.DefaultPageSettings.PrinterSettings.FromPage =
                        this.Document.DefaultPageSettings.PrinterSettings.ToPage;
                }

                // This and the two following values are shown as the print system reports them,
                // without localization.
                txtDrukarka.Text = this.Document.DefaultPageSettings.PrinterSettings.PrinterName;
                
                txtRozmiar.Text = this.Document.DefaultPageSettings.PaperSize.PaperName;
                
                txtZrodlo.Text = this.Document.DefaultPageSettings.PaperSource.SourceName;
                
                // Only Landscape is tested, so any other state is shown as portrait.
                if (this.Document.DefaultPageSettings.Landscape)
                {
                    txtOrientacja.Text = lmgr.GetValue("PrintPreviewWindow", "Landscape", "Pozioma");
                }
                else
                {
                    txtOrientacja.Text = lmgr.GetValue("PrintPreviewWindow", "Portrait", "Pionowa");
                }

                // Margins are in hundredths of an inch. Multiplying by 2.54 gives tenths of a
                // millimetre, Floor truncates, and dividing by 10 shows millimetres to one
                // decimal. For example, 100 becomes 254, which is shown as "25.4", and 79 becomes
                // 200.66, then 200, shown as "20". The decimal separator follows the current
                // culture.
                double temp = 2.54;

                txtLewy.Text = (System.Math.Floor(this.Document.DefaultPageSettings.Margins.Left * temp) / 10.0).ToString();
                txtPrawy.Text = (System.Math.Floor(this.Document.DefaultPageSettings.Margins.Right * temp) / 10.0).ToString();
                txtGorny.Text = (System.Math.Floor(this.Document.DefaultPageSettings.Margins.Top * temp) / 10.0).ToString();
                txtDolny.Text = (System.Math.Floor(this.Document.DefaultPageSettings.Margins.Bottom * temp) / 10.0).ToString();
                
                // Any range other than AllPages, for example SomePages, is shown in the from-to
                // form using the clamped FromPage and ToPage.
                if (this.Document.DefaultPageSettings.PrinterSettings.PrintRange ==
                    System.Drawing.Printing.PrintRange.AllPages)
                {
                    txtZakresStron.Text = lmgr.GetValue("PrintPreviewWindow", "AllPages", "Wszystkie");
                }
                else
                {
                    // For example, FromPage 2 and ToPage 5 read "Strony od 2 do 5" with the Polish
                    // texts.
                    txtZakresStron.Text = lmgr.GetValue("PrintPreviewWindow", "Pages", "Strony") + " " + 
                        lmgr.GetValue("PrintPreviewWindow", "From", "od") + " " + this.Document.DefaultPageSettings.PrinterSettings.FromPage.ToString() + 
                        " " + lmgr.GetValue("PrintPreviewWindow", "To", "do") + " " + 
                        this.Document.DefaultPageSettings.PrinterSettings.ToPage.ToString();
                }
                
                // Shown as a plain integer. The box is read-only, so the copy count changes only
                // through the print dialog.
                txtLiczbaKopii.Text = this.Document.DefaultPageSettings.PrinterSettings.Copies.ToString();
            }
            else
            {
                // Clears every field, so settings from a previous document do not remain on
                // screen.
                txtDrukarka.Text = "";
                txtRozmiar.Text = "";
                txtZrodlo.Text = "";
                txtOrientacja.Text = "";
                txtLewy.Text = "";
                txtPrawy.Text = "";
                txtGorny.Text = "";
                txtDolny.Text = "";
                txtZakresStron.Text = "";
                txtLiczbaKopii.Text = "";
            }
            // Runs in both branches, so the page label always reflects the state just displayed.
            DisplayPageNr();
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btnAnuluj
        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it. The caller reads OK or Cancel to
            // decide whether to print.
            this.DialogResult = DialogResult.Cancel;
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btnDrukuj
        /// <summary>
        /// Closes the modal form with OK. The form itself does not print; printing is left to the
        /// caller.
        /// </summary>
        private void btnDrukuj_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btn1Strona
        /// <summary>
        /// The grid handlers set Rows and Columns on the control. DisplayPageNr then recomputes the
        /// range, because the last visible page depends on Rows × Columns.
        /// </summary>
        private void btn1Strona_Click(object sender, EventArgs e)
        {
            this.printPreviewControl.Rows = 1;
            this.printPreviewControl.Columns = 1;
            // AutoZoom lets the control fit the new grid into the panel, which replaces any zoom
            // set with the toolbar buttons.
            this.printPreviewControl.AutoZoom = true;
            DisplayPageNr();
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btn2StronyPoziomo
        /// <summary>
        /// One row and two columns, shown as "(2x1)" in the menu.
        /// </summary>
        private void btn2StronyPoziomo_Click(object sender, EventArgs e)
        {
            this.printPreviewControl.Rows = 1;
            this.printPreviewControl.Columns = 2;
            this.printPreviewControl.AutoZoom = true;
            DisplayPageNr();
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btn2StronyPionowo
        /// <summary>
        /// Two rows and one column, shown as "(1x2)" in the menu.
        /// </summary>
        private void btn2StronyPionowo_Click(object sender, EventArgs e)
        {
            this.printPreviewControl.Rows = 2;
            this.printPreviewControl.Columns = 1;
            this.printPreviewControl.AutoZoom = true;
            DisplayPageNr();
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btn4Strony
        /// <summary>
        /// A 2x2 grid shows four pages. For example, StartPage 0 with from=1 gives the range 1-4.
        /// </summary>
        private void btn4Strony_Click(object sender, EventArgs e)
        {
            this.printPreviewControl.Rows = 2;
            this.printPreviewControl.Columns = 2;
            this.printPreviewControl.AutoZoom = true;
            DisplayPageNr();
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btn6Stron
        /// <summary>
        /// Two rows of three columns, shown as "(3x2)". Six pages are visible at once.
        /// </summary>
        private void btn6Stron_Click(object sender, EventArgs e)
        {
            this.printPreviewControl.Rows = 2;
            this.printPreviewControl.Columns = 3;
            this.printPreviewControl.AutoZoom = true;
            DisplayPageNr();
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btnPowieksz
        /// <summary>
        /// Setting Zoom on a PrintPreviewControl switches AutoZoom off, so the zoom stays fixed
        /// until a grid item sets AutoZoom again.
        /// </summary>
        private void btnPowieksz_Click(object sender, EventArgs e)
        {
            // Preview zoom changes by a factor of 1.4 per click. It only scales the on-screen
            // preview, unlike the stitch zoom on the document.
            this.printPreviewControl.Zoom = this.printPreviewControl.Zoom * 1.4;
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku BtnPomniejsz
        /// <summary>
        /// The inverse of btnPowieksz_Click. Zooming in and then out returns the same zoom up to
        /// floating-point rounding, for example 1.0 to 1.4 and back to 1.0.
        /// </summary>
        private void btnPomniejsz_Click(object sender, EventArgs e)
        {
            this.printPreviewControl.Zoom = this.printPreviewControl.Zoom / 1.4;
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btnLewo
        /// <summary>
        /// Moves the first visible page back by one. A change to StartPage raises StartPageChanged,
        /// whose handler updates the label.
        /// </summary>
        private void btnLewo_Click(object sender, EventArgs e)
        {
            // StartPage is zero-based, and going back stops at the first page of the range.
            if (this.printPreviewControl.StartPage > 0)
            {
                this.printPreviewControl.StartPage = this.printPreviewControl.StartPage - 1;
            }
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btnPrawo
        /// <summary>
        /// Moves the first visible page forward by one. The label follows through
        /// printPreviewControl_StartPageChanged.
        /// </summary>
        private void btnPrawo_Click(object sender, EventArgs e)
        {
            this.printPreviewControl.StartPage = this.printPreviewControl.StartPage + 1;
        }
        #endregion

        #region Metoda - obsługa wydarzenia CheckedChanged checkboksa chkDopasuj
        /// <summary>
        /// Applies the fit-to-page check box to the document and refreshes the preview and the
        /// displayed settings.
        /// </summary>
        private void chkDopasuj_CheckedChanged(object sender, EventArgs e)
        {
            // While fit-to-page is on, the stitch size buttons are disabled, because the page fit
            // sets the scale instead.
            this.btnRWPowieksz.Enabled = !this.chkDopasuj.Checked;
            this.btnRWPomniejsz.Enabled = !this.chkDopasuj.Checked;

            // The cast goes through the control rather than the Document property, but it reads
            // the same document.
            ABPrinting.PrintDocument pd = (ABPrinting.PrintDocument)this.printPreviewControl.Document;
            pd.FitToPage = this.chkDopasuj.Checked;

            // PrintPreviewControl keeps the pages it has already rendered. After any change to the
            // document's print options the preview must be invalidated, or it shows stale pages.
            this.printPreviewControl.InvalidatePreview();

            DisplaySettings();
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btnUstWydruku
        /// <summary>
        /// Opens the standard print dialog on the current document. On OK it refreshes the
        /// document's settings, the displayed fields and the preview. On Cancel nothing is
        /// refreshed.
        /// </summary>
        private void btnUstWydruku_Click(object sender, EventArgs e)
        {
            // MaximumPage caps the page range the dialog will accept at the document's current
            // page count.
            this.Document.DefaultPageSettings.PrinterSettings.MaximumPage = this.Document.PageCount;
            // Created per click and not kept after the handler returns.
            PrintDialog pd = new PrintDialog();
            pd.Document = this.printPreviewControl.Document;
            // Lets the user pick a from-to page range. Selection printing is turned off.
            pd.AllowSomePages = true;
            pd.AllowSelection = false;
            // Selects the newer Windows print dialog instead of the legacy one.
            pd.UseEXDialog = true;

            if (pd.ShowDialog() == DialogResult.OK)
            {
                // Puts the dialog's document back into the control, so the rest of the form keeps
                // reading one document.
                this.printPreviewControl.Document = pd.Document;
                // After OK, settings are refreshed before DisplaySettings so the fields and the
                // page clamp see the values chosen in the dialog. The preview is regenerated last.
                this.Document.RefreshSettings();
                this.DisplaySettings();
                this.printPreviewControl.InvalidatePreview();
            }
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btnUstStrony
        /// <summary>
        /// Opens the page setup dialog, with the margins scaled on metric regions. On OK it
        /// refreshes the document, the fields and the preview, and on cancel it restores the
        /// margins kept before the dialog.
        /// </summary>
        private void btnUstStrony_Click(object sender, EventArgs e)
        {
            this.Document.DefaultPageSettings.PrinterSettings.MaximumPage = this.Document.PageCount;
            // Like the print dialog, it is built new on each click.
            PageSetupDialog pd = new PageSetupDialog();
            pd.Document = this.printPreviewControl.Document;
            // Keep the unscaled margins. The metric branch assigns a new Margins object rather
            // than changing this one, so oldMargins still holds the original values for the cancel
            // path.
            Margins oldMargins = this.printPreviewControl.Document.DefaultPageSettings.Margins;
            
            // On metric regions the margins are multiplied by 2.54 before PageSetupDialog is
            // shown, so a 100 (one inch, in hundredths of an inch) goes in as 254. The dialog's OK
            // path writes its own margins back into the document, so this scaled value never
            // survives an accepted dialog.
            if (RegionInfo.CurrentRegion.IsMetric)
            {
                // The same inch-to-millimetre factor that DisplaySettings uses.
                double temp = 2.54;
                // The (int) casts truncate. For example, margins of 79 become 200, not 201.
                this.printPreviewControl.Document.DefaultPageSettings.Margins = 
                    new Margins((int)(oldMargins.Left * temp), (int)(oldMargins.Right * temp), (int)(oldMargins.Top * temp), (int)(oldMargins.Bottom * temp));
            }

            if (pd.ShowDialog() == DialogResult.OK)
            {
                // As in btnUstWydruku_Click, the settings are refreshed before DisplaySettings and
                // the preview is invalidated last.
                this.printPreviewControl.Document = pd.Document;
                this.Document.RefreshSettings();
                this.DisplaySettings();
                this.printPreviewControl.InvalidatePreview();
            }
            else
            {
                // Cancel must undo the 2.54 scaling done above. Without this the document would
                // keep margins 2.54 times too large after a cancelled dialog.
                this.printPreviewControl.Document.DefaultPageSettings.Margins = oldMargins;
            }
        }
        #endregion

        #region Metoda - obsługa wydarzenia StartPageChanged komnonentu printPreviewControl
        /// <summary>
        /// Handles changes of StartPage, whether they come from the arrow buttons or from the
        /// control itself.
        /// </summary>
        private void printPreviewControl_StartPageChanged(object sender, EventArgs e)
        {
            // Keeps the "Strona" label in step when the control changes the first visible page
            // itself, for example while scrolling.
            DisplayPageNr();
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btnRWPowieksz
        /// <summary>
        /// Enlarges the document's Zoom, which the Rozmiar oczka label refers to, by 1.41 per
        /// click. It then regenerates the preview and refreshes the settings.
        /// </summary>
        private void btnRWPowieksz_Click(object sender, EventArgs e)
        {
            // Read from the control without a null check, so the handler expects a document to be
            // set before it is clicked.
            ABPrinting.PrintDocument pd = (ABPrinting.PrintDocument)this.printPreviewControl.Document;
            // The limit is checked before multiplying, so the stitch zoom can pass 3 by one step.
            // Starting from 1, the steps go 1.41, 1.99, 2.80, 3.95, and then it stops. 1.41 is
            // close to the square root of 2, so two steps roughly double the stitch size.
            if (pd.Zoom < 3)
            {
                pd.Zoom = pd.Zoom * 1.41;
                this.printPreviewControl.InvalidatePreview();

                this.DisplaySettings();
            }
        }
        #endregion

        #region Metoda - obsługa wydarzenia Click przycisku btnRWPomniejsz
        /// <summary>
        /// Reduces the same document Zoom by the inverse step. One increase followed by one
        /// decrease returns the original value up to rounding.
        /// </summary>
        private void btnRWPomniejsz_Click(object sender, EventArgs e)
        {
            ABPrinting.PrintDocument pd = (ABPrinting.PrintDocument)this.printPreviewControl.Document;

            // The lower limit is also checked before dividing, so the zoom can end just under 0.3.
            // From 0.35 one step gives about 0.25.
            if (pd.Zoom > 0.3)
            {
                pd.Zoom = pd.Zoom / 1.41;

                this.printPreviewControl.InvalidatePreview();

                this.DisplaySettings();
            }
        }
        #endregion

        #region Metoda - obsługa wydarzenia SelectedIndexChanged comboboksa cmbDrukuj
        /// <summary>
        /// Maps the selected cmbDrukuj entry to the document's PatternPrintMode. It then
        /// regenerates the preview and refreshes the settings, since the mode changes which pages
        /// are produced.
        /// </summary>
        private void cmbDrukuj_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This check makes the handler do nothing when the constructor sets the default index
            // before any document exists.
            if (this.printPreviewControl.Document != null)
            {
                ABPrinting.PrintDocument pd = (ABPrinting.PrintDocument)this.printPreviewControl.Document;

                // The cases follow the order in which LoadLanguage adds the items to cmbDrukuj.
                // Reordering those items changes which mode each entry selects. Index 0 and any
                // unexpected index fall to All.
                switch (this.cmbDrukuj.SelectedIndex)
                {
                    case 1: // Tylko wzór
                        pd.PatternPrintMode = ABPatternPrintMode.Pattern;
                        break;
                    case 2: // Tylko legenda
                        pd.PatternPrintMode = ABPatternPrintMode.Legend;
                        break;
                    case 3: // Tylko strona tytułowa
                        pd.PatternPrintMode = ABPatternPrintMode.TitlePage;
                        break;
                    default: // wszystkie strony
                        pd.PatternPrintMode = ABPatternPrintMode.All;
                        break;
                }

                // The new mode can change the page count, so DisplaySettings then clamps the page
                // range and the label against the new count.
                this.printPreviewControl.InvalidatePreview();

                DisplaySettings();
            }
        }
        #endregion

        #region Metoda - obsługa wydarzenia SelectedIndexChanged comboboksa cmbNumeryStron
        /// <summary>
        /// Maps the selected cmbNumeryStron entry to the document's PrintPageNumbersMode, then
        /// regenerates the preview and refreshes the settings.
        /// </summary>
        private void cmbNumeryStron_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Skips the body when no document is set, as happens when the constructor selects
            // index 4.
            if (this.printPreviewControl.Document != null)
            {
                ABPrinting.PrintDocument pd = (ABPrinting.PrintDocument)this.printPreviewControl.Document;

                // The case numbers follow the item order in LoadLanguage, and index 0 means no
                // page numbers. The designer's item list is replaced at construction, so only
                // LoadLanguage's order counts.
                switch (this.cmbNumeryStron.SelectedIndex)
                {
                    case 1:
                        pd.PrintPageNumbersMode = ABPrintPageNumbersMode.TopLeft;
                        break;
                    case 2:
                        pd.PrintPageNumbersMode = ABPrintPageNumbersMode.TopRight;
                        break;
                    case 3:
                        pd.PrintPageNumbersMode = ABPrintPageNumbersMode.BottomLeft;
                        break;
                    case 4:
                        pd.PrintPageNumbersMode = ABPrintPageNumbersMode.BottomRight;
                        break;
                    default:
                        pd.PrintPageNumbersMode = ABPrintPageNumbersMode.None;
                        break;
                }

                this.printPreviewControl.InvalidatePreview();

                this.DisplaySettings();
            }
        }
        #endregion

    }
}
