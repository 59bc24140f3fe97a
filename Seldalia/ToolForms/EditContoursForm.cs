/*
 * Shows a dialog for renaming a contour layer. The caller fills Nazwa, Szerokosc and Wysokosc
 * before showing it and reads Nazwa back after OK. OK stays enabled only while the name is not
 * blank, and this is checked at construction and on each edit of the name box. The two size fields
 * are read-only text boxes that turn ints into text and parse them back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Seldalia.ToolForms
{
    /// <summary>
    /// Edits a contour layer's name. Width and height are shown read-only and are set by the caller
    /// through Szerokosc and Wysokosc.
    /// </summary>
    internal class EditContoursForm : Form
    {
        /// <summary>
        /// Cached localisation singleton used only by LoadLanguage.
        /// </summary>
        private CyneRa.LocalizationManager lmgr;
        private IContainer components;
        private Button btnAnuluj;
        private Button btnZatwierdz;
        private Label lblNazwaWarstwy;
        private TextBox txtNazwa;
        private TextBox txtSzerokosc;
        private Label lblWymiaryWarstwy;
        private TextBox txtWysokosc;
        private Label label4;

        /// <summary>
        /// The OK state follows txtNazwa.TextChanged, so assigning Nazwa also updates the button.
        /// </summary>
        public EditContoursForm()
        {
            InitializeComponent();
            lmgr = CyneRa.LocalizationManager.Instance;
            LoadLanguage();
            // The designer leaves OK enabled, and the name box starts empty, so this call is what
            // disables OK until a name is set.
            SetButtons();
        }

        private void LoadLanguage()
        {
            this.Text = lmgr.GetValue("ToolWindow", "ContoursProperties", "Właściwości konturów");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            // The colon is appended here, so the localised values carry none.
            lblNazwaWarstwy.Text = lmgr.GetValue("ToolWindow", "LayerName", "Nazwa warstwy") + ":";
            lblWymiaryWarstwy.Text = lmgr.GetValue("ToolWindow", "LayerSize", "Wymiary warstwy") + ":";
        }

        public string Nazwa
        {
            get { return txtNazwa.Text; }
            set { txtNazwa.Text = value; }
        }

        public int Szerokosc
        {
            get
            {
                // Empty, non-numeric or overflowing text makes Convert.ToInt32 throw; the
                // exception is swallowed and 0 is returned. For example, "12x" gives 0.
                int result = 0;
                try
                {
                    result = Convert.ToInt32(txtSzerokosc.Text);
                }
                catch
                {
                }
                return result;
            }
            // Both ToString here and Convert.ToInt32 in the getter use the current culture, so a
            // value such as -5 reads back unchanged.
            set { txtSzerokosc.Text = value.ToString(); }
        }

        public int Wysokosc
        {
            get
            {
                // Same fallback as Szerokosc: text that fails to parse yields 0 rather than an
                // exception.
                int result = 0;
                try
                {
                    result = Convert.ToInt32(txtWysokosc.Text);
                }
                catch
                {
                }
                return result;
            }
            set { txtWysokosc.Text = value.ToString(); }
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modally shown form closes it and becomes the return value
            // of ShowDialog.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnZatwierdz_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void SetButtons()
        {
            // A name that is only whitespace counts as empty and disables OK.
            if (txtNazwa.Text.Trim() == "")
            {
                btnZatwierdz.Enabled = false;
                return;
            }

            btnZatwierdz.Enabled = true;
        }

        private void txtNazwa_TextChanged(object sender, EventArgs e)
        {
            SetButtons();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both size boxes are read-only and start as "0", so their getters return 0 until the
        /// caller assigns a size. The lone "x" label sits between the two boxes, and only the name
        /// box stretches when the width changes.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAnuluj = new Button();
            this.btnZatwierdz = new Button();
            this.lblNazwaWarstwy = new Label();
            this.txtNazwa = new TextBox();
            this.txtSzerokosc = new TextBox();
            this.lblWymiaryWarstwy = new Label();
            this.txtWysokosc = new TextBox();
            this.label4 = new Label();
            this.SuspendLayout();
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAnuluj.Location = new Point(381, 79);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new Size(75, 23);
            this.btnAnuluj.TabIndex = 0;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new EventHandler(this.btnAnuluj_Click);
            // 
            // btnZatwierdz
            // 
            this.btnZatwierdz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnZatwierdz.Location = new Point(300, 79);
            this.btnZatwierdz.Name = "btnZatwierdz";
            this.btnZatwierdz.Size = new Size(75, 23);
            this.btnZatwierdz.TabIndex = 1;
            this.btnZatwierdz.Text = "Zatwierdź";
            this.btnZatwierdz.UseVisualStyleBackColor = true;
            this.btnZatwierdz.Click += new EventHandler(this.btnZatwierdz_Click);
            // 
            // lblNazwaWarstwy
            // 
            this.lblNazwaWarstwy.AutoSize = true;
            this.lblNazwaWarstwy.Location = new Point(12, 19);
            this.lblNazwaWarstwy.Name = "lblNazwaWarstwy";
            this.lblNazwaWarstwy.Size = new Size(84, 13);
            this.lblNazwaWarstwy.TabIndex = 4;
            this.lblNazwaWarstwy.Text = "Nazwa warstwy:";
            // 
            // txtNazwa
            // 
            this.txtNazwa.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.txtNazwa.Location = new Point(155, 16);
            this.txtNazwa.Name = "txtNazwa";
            this.txtNazwa.Size = new Size(301, 20);
            this.txtNazwa.TabIndex = 5;
            this.txtNazwa.TextChanged += new EventHandler(this.txtNazwa_TextChanged);
            // 
            // txtSzerokosc
            // 
            this.txtSzerokosc.Location = new Point(155, 42);
            this.txtSzerokosc.Name = "txtSzerokosc";
            this.txtSzerokosc.ReadOnly = true;
            this.txtSzerokosc.Size = new Size(68, 20);
            this.txtSzerokosc.TabIndex = 6;
            this.txtSzerokosc.Text = "0";
            this.txtSzerokosc.TextAlign = HorizontalAlignment.Right;
            // 
            // lblWymiaryWarstwy
            // 
            this.lblWymiaryWarstwy.AutoSize = true;
            this.lblWymiaryWarstwy.Location = new Point(12, 45);
            this.lblWymiaryWarstwy.Name = "lblWymiaryWarstwy";
            this.lblWymiaryWarstwy.Size = new Size(91, 13);
            this.lblWymiaryWarstwy.TabIndex = 7;
            this.lblWymiaryWarstwy.Text = "Wymiary warstwy:";
            // 
            // txtWysokosc
            // 
            this.txtWysokosc.Location = new Point(247, 42);
            this.txtWysokosc.Name = "txtWysokosc";
            this.txtWysokosc.ReadOnly = true;
            this.txtWysokosc.Size = new Size(68, 20);
            this.txtWysokosc.TabIndex = 8;
            this.txtWysokosc.Text = "0";
            this.txtWysokosc.TextAlign = HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(229, 49);
            this.label4.Name = "label4";
            this.label4.Size = new Size(12, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "x";
            // 
            // EditContoursForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(468, 114);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtWysokosc);
            this.Controls.Add(this.lblWymiaryWarstwy);
            this.Controls.Add(this.txtSzerokosc);
            this.Controls.Add(this.txtNazwa);
            this.Controls.Add(this.lblNazwaWarstwy);
            this.Controls.Add(this.btnZatwierdz);
            this.Controls.Add(this.btnAnuluj);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditContoursForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Właściwości konturów";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
