/*
 * A modal dialog for editing a shape layer's type, name, size, line thickness and two palette
 * colour indices. Each public property reads or writes its control directly, so the controls
 * themselves hold the edited values. The constructor subscribes to the current pattern item's
 * PaletteChange event and Dispose removes that subscription. The item's pattern also feeds both
 * colour buttons and the picker dialogs they open. Edits to the name or thickness rerun
 * SetButtons, which decides whether OK is enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using IxroVio;
using CyneRa;
using ABDesktopControls;
using IxroVio.Patterns;

namespace Seldalia.ToolForms
{
    internal partial class EditShapeForm : Form
    {
        private LocalizationManager lmgr;
        /// <summary>
        /// Assigned once in the constructor. It is then read by OnPaletteChange, by both colour
        /// pickers and by Dispose.
        /// </summary>
        private CurrentPatternItem fCurrentItem;

        /// <summary>
        /// Unsubscribes from the current item's palette event so the item no longer holds this form
        /// alive or calls into it after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing) {
                fCurrentItem.PaletteChange -= OnPaletteChange;
            }
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The width and height boxes are read-only. The thickness text "1" is assigned before its
        /// TextChanged handler is attached, so that assignment does not call SetButtons.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditShapeForm));
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.btnZatwierdz = new System.Windows.Forms.Button();
            this.lblRodzajKsztaltu = new System.Windows.Forms.Label();
            this.cmbKsztalt = new System.Windows.Forms.ComboBox();
            this.lblNazwaWarstwy = new System.Windows.Forms.Label();
            this.txtNazwa = new System.Windows.Forms.TextBox();
            this.txtSzerokosc = new System.Windows.Forms.TextBox();
            this.lblWymiaryWarstwy = new System.Windows.Forms.Label();
            this.txtWysokosc = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtGrubosc = new System.Windows.Forms.TextBox();
            this.lblGruboscLinii = new System.Windows.Forms.Label();
            this.lblKolorPierwszegoPlanu = new System.Windows.Forms.Label();
            this.lblKolorTla = new System.Windows.Forms.Label();
            this.btnKolorWypelnienia = new ABDesktopControls.PatternColorButton();
            this.btnKolor = new ABDesktopControls.PatternColorButton();
            this.SuspendLayout();
            //
            // btnAnuluj
            //
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.Location = new System.Drawing.Point(381, 237);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 0;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += btnAnuluj_Click;
            //
            // btnZatwierdz
            //
            this.btnZatwierdz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZatwierdz.Location = new System.Drawing.Point(300, 237);
            this.btnZatwierdz.Name = "btnZatwierdz";
            this.btnZatwierdz.Size = new System.Drawing.Size(75, 23);
            this.btnZatwierdz.TabIndex = 1;
            this.btnZatwierdz.Text = "Zatwierdź";
            this.btnZatwierdz.UseVisualStyleBackColor = true;
            this.btnZatwierdz.Click += btnZatwierdz_Click;
            //
            // lblRodzajKsztaltu
            //
            this.lblRodzajKsztaltu.AutoSize = true;
            this.lblRodzajKsztaltu.Location = new System.Drawing.Point(12, 20);
            this.lblRodzajKsztaltu.Name = "lblRodzajKsztaltu";
            this.lblRodzajKsztaltu.Size = new System.Drawing.Size(84, 13);
            this.lblRodzajKsztaltu.TabIndex = 2;
            this.lblRodzajKsztaltu.Text = "Rodzaj kształtu:";
            //
            // cmbKsztalt
            //
            this.cmbKsztalt.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbKsztalt.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbKsztalt.FormattingEnabled = true;
            this.cmbKsztalt.Location = new System.Drawing.Point(155, 17);
            this.cmbKsztalt.Name = "cmbKsztalt";
            this.cmbKsztalt.Size = new System.Drawing.Size(301, 21);
            this.cmbKsztalt.TabIndex = 3;
            this.cmbKsztalt.SelectedIndexChanged += cmbKsztalt_SelectedIndexChanged;
            //
            // lblNazwaWarstwy
            //
            this.lblNazwaWarstwy.AutoSize = true;
            this.lblNazwaWarstwy.Location = new System.Drawing.Point(12, 47);
            this.lblNazwaWarstwy.Name = "lblNazwaWarstwy";
            this.lblNazwaWarstwy.Size = new System.Drawing.Size(84, 13);
            this.lblNazwaWarstwy.TabIndex = 4;
            this.lblNazwaWarstwy.Text = "Nazwa warstwy:";
            //
            // txtNazwa
            //
            this.txtNazwa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNazwa.Location = new System.Drawing.Point(155, 44);
            this.txtNazwa.Name = "txtNazwa";
            this.txtNazwa.Size = new System.Drawing.Size(301, 20);
            this.txtNazwa.TabIndex = 5;
            this.txtNazwa.TextChanged += txtNazwa_TextChanged;
            //
            // txtSzerokosc
            //
            this.txtSzerokosc.Location = new System.Drawing.Point(155, 70);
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
            this.lblWymiaryWarstwy.Location = new System.Drawing.Point(12, 73);
            this.lblWymiaryWarstwy.Name = "lblWymiaryWarstwy";
            this.lblWymiaryWarstwy.Size = new System.Drawing.Size(91, 13);
            this.lblWymiaryWarstwy.TabIndex = 7;
            this.lblWymiaryWarstwy.Text = "Wymiary warstwy:";
            //
            // txtWysokosc
            //
            this.txtWysokosc.Location = new System.Drawing.Point(247, 70);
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
            this.label4.Location = new System.Drawing.Point(229, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(12, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "x";
            //
            // txtGrubosc
            //
            this.txtGrubosc.Location = new System.Drawing.Point(155, 117);
            this.txtGrubosc.Name = "txtGrubosc";
            this.txtGrubosc.Size = new System.Drawing.Size(68, 20);
            this.txtGrubosc.TabIndex = 10;
            this.txtGrubosc.Text = "1";
            this.txtGrubosc.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtGrubosc.TextChanged += txtGrubosc_TextChanged;
            //
            // lblGruboscLinii
            //
            this.lblGruboscLinii.AutoSize = true;
            this.lblGruboscLinii.Location = new System.Drawing.Point(12, 120);
            this.lblGruboscLinii.Name = "lblGruboscLinii";
            this.lblGruboscLinii.Size = new System.Drawing.Size(67, 13);
            this.lblGruboscLinii.TabIndex = 11;
            this.lblGruboscLinii.Text = "Grubość linii:";
            //
            // lblKolorPierwszegoPlanu
            //
            this.lblKolorPierwszegoPlanu.AutoSize = true;
            this.lblKolorPierwszegoPlanu.Location = new System.Drawing.Point(12, 167);
            this.lblKolorPierwszegoPlanu.Name = "lblKolorPierwszegoPlanu";
            this.lblKolorPierwszegoPlanu.Size = new System.Drawing.Size(119, 13);
            this.lblKolorPierwszegoPlanu.TabIndex = 12;
            this.lblKolorPierwszegoPlanu.Text = "Kolor pierwszego planu:";
            //
            // lblKolorTla
            //
            this.lblKolorTla.AutoSize = true;
            this.lblKolorTla.Location = new System.Drawing.Point(12, 203);
            this.lblKolorTla.Name = "lblKolorTla";
            this.lblKolorTla.Size = new System.Drawing.Size(50, 13);
            this.lblKolorTla.TabIndex = 13;
            this.lblKolorTla.Text = "Kolor tła:";
            //
            // btnKolorWypelnienia
            //
            this.btnKolorWypelnienia.ColorIndex = 0;
            this.btnKolorWypelnienia.Image = ((System.Drawing.Image)(resources.GetObject("btnKolorWypelnienia.Image")));
            this.btnKolorWypelnienia.Location = new System.Drawing.Point(155, 193);
            this.btnKolorWypelnienia.Name = "btnKolorWypelnienia";
            this.btnKolorWypelnienia.Pattern = null;
            this.btnKolorWypelnienia.RenderMode = ABPatternRenderMode.ColorsAndSymbols;
            this.btnKolorWypelnienia.Size = new System.Drawing.Size(33, 33);
            this.btnKolorWypelnienia.TabIndex = 17;
            this.btnKolorWypelnienia.UseVisualStyleBackColor = true;
            this.btnKolorWypelnienia.Click += btnKolorWypelnienia_Click;
            //
            // btnKolor
            //
            this.btnKolor.ColorIndex = 0;
            this.btnKolor.Image = ((System.Drawing.Image)(resources.GetObject("btnKolor.Image")));
            this.btnKolor.Location = new System.Drawing.Point(155, 157);
            this.btnKolor.Name = "btnKolor";
            this.btnKolor.Pattern = null;
            this.btnKolor.RenderMode = ABPatternRenderMode.ColorsAndSymbols;
            this.btnKolor.Size = new System.Drawing.Size(33, 33);
            this.btnKolor.TabIndex = 16;
            this.btnKolor.UseVisualStyleBackColor = true;
            this.btnKolor.Click += btnKolor_Click;
            //
            // EditShapeForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 272);
            this.Controls.Add(this.btnKolorWypelnienia);
            this.Controls.Add(this.btnKolor);
            this.Controls.Add(this.lblKolorTla);
            this.Controls.Add(this.lblKolorPierwszegoPlanu);
            this.Controls.Add(this.lblGruboscLinii);
            this.Controls.Add(this.txtGrubosc);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtWysokosc);
            this.Controls.Add(this.lblWymiaryWarstwy);
            this.Controls.Add(this.txtSzerokosc);
            this.Controls.Add(this.txtNazwa);
            this.Controls.Add(this.lblNazwaWarstwy);
            this.Controls.Add(this.cmbKsztalt);
            this.Controls.Add(this.lblRodzajKsztaltu);
            this.Controls.Add(this.btnZatwierdz);
            this.Controls.Add(this.btnAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditShapeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Właściwości kształtu";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// The item is used for palette changes and passed on to the colour picker, so it must not
        /// be null and must outlive this form until Dispose.
        /// </summary>
        public EditShapeForm(CurrentPatternItem CurrentItem)
        {
            InitializeComponent();

            // Cached here because LoadLanguage, called next, reads it.
            lmgr = LocalizationManager.Instance;
            // Runs before the index is set because it rebuilds the combo items; selecting index 0
            // on the empty designer list would throw.
            LoadLanguage();

            // Line is the default; this raises SelectedIndexChanged, which disables the fill
            // colour button.
            cmbKsztalt.SelectedIndex = 0;
            fCurrentItem = CurrentItem;
            // This must stay paired with the unsubscription in Dispose.
            fCurrentItem.PaletteChange += OnPaletteChange;
            // Both colour buttons take the pattern and render mode from the current item so their
            // swatches match the active palette.
            btnKolor.RenderMode = CurrentItem.RenderMode;
            btnKolor.Pattern = CurrentItem.Pattern;
            btnKolorWypelnienia.RenderMode = CurrentItem.RenderMode;
            btnKolorWypelnienia.Pattern = CurrentItem.Pattern;
        }

        private void LoadLanguage()
        {
            // Each call passes a section, a key and the Polish text that the designer also uses.
            Text = lmgr.GetValue("ToolWindow", "ShapeProperties", "Własciwości kształtu");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            // The colon is appended here rather than being part of the localized text.
            lblNazwaWarstwy.Text = lmgr.GetValue("ToolWindow", "LayerName", "Nazwa warstwy") + ":";
            lblWymiaryWarstwy.Text = lmgr.GetValue("ToolWindow", "LayerSize", "Wymiary warstwy") + ":";
            lblRodzajKsztaltu.Text = lmgr.GetValue("ToolWindow", "ShapeType", "Rodzaj kształtu") + ":";
            lblGruboscLinii.Text = lmgr.GetValue("ToolWindow", "LineHeight", "Grubość linii") + ":";
            lblKolorPierwszegoPlanu.Text = lmgr.GetValue("Common", "ForegroundColor", "Kolor pierwszego planu") + ":";
            lblKolorTla.Text = lmgr.GetValue("Common", "BackgroundColor", "Kolor tła") + ":";

            // Clearing first keeps repeated calls from duplicating entries. The add order fixes
            // the index mapping that Ksztalt relies on.
            cmbKsztalt.Items.Clear();
            cmbKsztalt.Items.Add(lmgr.GetValue("Common", "Line", "Linia"));
            cmbKsztalt.Items.Add(lmgr.GetValue("Common", "Rectangle", "Prostokąt"));
            cmbKsztalt.Items.Add(lmgr.GetValue("Common", "Ellipse", "Elipsa"));
        }

        public ShapeLayerType Ksztalt {
            get {
                // Index order matches the items added in LoadLanguage: 0 Line, 1 Rectangle, 2
                // Ellipse. No selection (-1) also reads as Line.
                switch (cmbKsztalt.SelectedIndex) {
                    case 0:
                        return ShapeLayerType.Line;
                    case 1:
                        return ShapeLayerType.Rectangle;
                    case 2:
                        return ShapeLayerType.Ellipse;
                    default:
                        return ShapeLayerType.Line;
                }
            }
            set {
                // Any other shape type leaves the current selection unchanged.
                switch (value) {
                    case ShapeLayerType.Line:
                        // Setting the index raises SelectedIndexChanged, which updates the fill
                        // button's enabled state.
                        cmbKsztalt.SelectedIndex = 0;
                        break;
                    case ShapeLayerType.Rectangle:
                        cmbKsztalt.SelectedIndex = 1;
                        break;
                    case ShapeLayerType.Ellipse:
                        cmbKsztalt.SelectedIndex = 2;
                        break;
                }
            }
        }

        public string Nazwa {
            get {
                return txtNazwa.Text;
            }
            set {
                // Assigning the text raises TextChanged, which reruns SetButtons.
                txtNazwa.Text = value;
            }
        }

        /// <summary>
        /// Width and height are read-only here; unparsable text reads as 0.
        /// </summary>
        public int Szerokosc {
            get {
                // Convert.ToInt32 throws on empty, non-numeric or out-of-range text, for example
                // "12a" or "99999999999". The catch turns all of these into 0.
                int result = 0;
                try {
                    result = Convert.ToInt32(txtSzerokosc.Text);
                } catch {
                }
                return result;
            }
            set {
                txtSzerokosc.Text = value.ToString();
            }
        }

        public int Wysokosc {
            get {
                // Uses the same parse-or-zero rule as Szerokosc.
                int result = 0;
                try {
                    result = Convert.ToInt32(txtWysokosc.Text);
                } catch {
                }
                return result;
            }
            set {
                txtWysokosc.Text = value.ToString();
            }
        }

        /// <summary>
        /// Parsed with the current culture, so the decimal separator follows the user's locale;
        /// unparsable text reads as 0.
        /// </summary>
        public double Grubosc {
            get {
                double result = 0;
                try {
                    // With a Polish culture "1,5" reads as 1.5. Under en-US the comma is a group
                    // separator, so the same text reads as 15.
                    result = Convert.ToDouble(txtGrubosc.Text);
                } catch {
                }
                return result;
            }
            set {
                // Formatting uses the current culture too, so a value written here parses back the
                // same way in the getter.
                txtGrubosc.Text = value.ToString();
            }
        }

        /// <summary>
        /// Lets the caller lock the shape type so that only the other properties can be edited.
        /// </summary>
        public bool KsztaltEnabled {
            get {
                return cmbKsztalt.Enabled;
            }
            set {
                cmbKsztalt.Enabled = value;
            }
        }

        public int Kolor {
            get {
                // This is an index into the pattern's colours, not a Color value.
                return btnKolor.ColorIndex;
            }
            set {
                btnKolor.ColorIndex = value;
            }
        }

        public int KolorWypelnienia {
            get {
                return btnKolorWypelnienia.ColorIndex;
            }
            set {
                btnKolorWypelnienia.ColorIndex = value;
            }
        }

        /// <summary>
        /// Called when the item's palette changes; reassigning Pattern makes both buttons redraw
        /// with the new colours.
        /// </summary>
        public void OnPaletteChange()
        {
            // Both buttons get the same pattern instance from the item.
            btnKolor.Pattern = fCurrentItem.Pattern;
            btnKolorWypelnienia.Pattern = fCurrentItem.Pattern;
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            // On a modal form, setting DialogResult closes the dialog and returns this value from
            // ShowDialog.
            DialogResult = DialogResult.Cancel;
        }

        private void btnZatwierdz_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void cmbKsztalt_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A line has no interior, so fill colour is only offered for rectangle and ellipse.
            if (cmbKsztalt.SelectedIndex == 0) {
                btnKolorWypelnienia.Enabled = false;
                return;
            }
            btnKolorWypelnienia.Enabled = true;
        }

        private void btnKolor_Click(object sender, EventArgs e)
        {
            // The picker opens on the button's own pattern and render mode; the colour index
            // changes only when the user confirms.
            SelectPatternColorForm frm = new SelectPatternColorForm(fCurrentItem);
            frm.Pattern = btnKolor.Pattern;
            frm.RenderMode = btnKolor.RenderMode;

            if (frm.ShowDialog() == DialogResult.OK) {
                btnKolor.ColorIndex = frm.SelectedColor;
            }
            // A form shown with ShowDialog is not disposed when it closes, so it is released here
            // explicitly.
            frm.Dispose();
        }

        private void btnKolorWypelnienia_Click(object sender, EventArgs e)
        {
            // Mirrors btnKolor_Click but seeds the picker from, and writes back to, the fill
            // colour button.
            SelectPatternColorForm frm = new SelectPatternColorForm(fCurrentItem);
            frm.Pattern = btnKolorWypelnienia.Pattern;
            frm.RenderMode = btnKolorWypelnienia.RenderMode;

            if (frm.ShowDialog() == DialogResult.OK) {
                btnKolorWypelnienia.ColorIndex = frm.SelectedColor;
            }
            frm.Dispose();
        }

        /// <summary>
        /// OK is allowed only with a non-blank name and a thickness that parses to zero or more;
        /// "1,5" vs "1.5" depends on the locale.
        /// </summary>
        private void SetButtons()
        {
            // A whitespace-only name such as "  " trims to empty and disables OK.
            if (txtNazwa.Text.Trim() == "") {
                btnZatwierdz.Enabled = false;
                return;
            }

            try {
                // "0" enables OK and "-2" disables it. Empty or non-numeric text throws, which the
                // catch turns into a disabled button.
                double tmp = Convert.ToDouble(txtGrubosc.Text);
                if (tmp >= 0) {
                    btnZatwierdz.Enabled = true ;
                } else {
                    btnZatwierdz.Enabled = false;
                }
            } catch {
                btnZatwierdz.Enabled = false;
            }
        }

        private void txtGrubosc_TextChanged(object sender, EventArgs e)
        {
            // Both fields are checked together, so an edit to either one rechecks both.
            SetButtons();
        }

        private void txtNazwa_TextChanged(object sender, EventArgs e)
        {
            SetButtons();
        }
    }
}
