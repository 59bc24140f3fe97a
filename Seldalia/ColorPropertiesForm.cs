/*
 * Dialog for a thread colour's name, palette name and red, green and blue values. The caller sets
 * the properties, shows the form and reads them back after OK. Each spinner's ValueChanged
 * repaints the preview panel, so setting R, G or B from code also updates the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CyneRa;

namespace Seldalia
{
    /// <summary>
    /// Nazwa, zestaw i składowe RGB koloru nici, dodawanego lub zmienianego w zestawie kolorów.
    /// </summary>
    internal class ColorPropertiesForm : Form
    {
        private Button btnZatwierdz;
        private Button btnAnuluj;
        private Label lblNazwa;
        private Label lblZestaw;
        private Label lblCzerwony;
        private Label lblZielony;
        private Label lblNiebieski;
        private TextBox txtNazwa;
        private TextBox txtZestaw;
        /// <summary>
        /// Minimum stays at the default 0 and Maximum is 255, so the byte casts in R, G and B
        /// always fit.
        /// </summary>
        private NumericUpDown nudCzerwony;
        private NumericUpDown nudZielony;
        private NumericUpDown nudNiebieski;
        /// <summary>
        /// Starts black to match the spinners' initial 0, because setting a spinner to the value it
        /// already holds raises no ValueChanged. Without this, a colour of 0,0,0 set by the caller
        /// would never reach the panel.
        /// </summary>
        private Panel pnlKolor;

        private LocalizationManager lmgr;

        private void InitializeComponent()
        {
            btnZatwierdz = new Button();
            btnAnuluj = new Button();
            lblNazwa = new Label();
            lblZestaw = new Label();
            lblCzerwony = new Label();
            lblZielony = new Label();
            lblNiebieski = new Label();
            txtNazwa = new TextBox();
            txtZestaw = new TextBox();
            nudCzerwony = new NumericUpDown();
            nudZielony = new NumericUpDown();
            nudNiebieski = new NumericUpDown();
            pnlKolor = new Panel();
            this.SuspendLayout();
            // lblNazwa
            lblNazwa.AutoSize = true;
            lblNazwa.Location = new Point(12, 15);
            lblNazwa.Name = "lblNazwa";
            lblNazwa.Text = "Nazwa:";
            // txtNazwa
            txtNazwa.Location = new Point(110, 12);
            txtNazwa.Name = "txtNazwa";
            txtNazwa.Size = new Size(200, 20);
            txtNazwa.TabIndex = 0;
            // lblZestaw
            lblZestaw.AutoSize = true;
            lblZestaw.Location = new Point(12, 41);
            lblZestaw.Name = "lblZestaw";
            lblZestaw.Text = "Zestaw:";
            // txtZestaw
            txtZestaw.Location = new Point(110, 38);
            txtZestaw.Name = "txtZestaw";
            txtZestaw.Size = new Size(200, 20);
            txtZestaw.TabIndex = 1;
            // lblCzerwony
            lblCzerwony.AutoSize = true;
            lblCzerwony.Location = new Point(12, 67);
            lblCzerwony.Name = "lblCzerwony";
            lblCzerwony.Text = "Czerwony:";
            // nudCzerwony
            nudCzerwony.Location = new Point(110, 64);
            nudCzerwony.Maximum = 255;
            nudCzerwony.Name = "nudCzerwony";
            nudCzerwony.Size = new Size(60, 20);
            nudCzerwony.TabIndex = 2;
            nudCzerwony.ValueChanged += new EventHandler(nudKolor_ValueChanged);
            // lblZielony
            lblZielony.AutoSize = true;
            lblZielony.Location = new Point(12, 93);
            lblZielony.Name = "lblZielony";
            lblZielony.Text = "Zielony:";
            // nudZielony
            nudZielony.Location = new Point(110, 90);
            nudZielony.Maximum = 255;
            nudZielony.Name = "nudZielony";
            nudZielony.Size = new Size(60, 20);
            nudZielony.TabIndex = 3;
            nudZielony.ValueChanged += new EventHandler(nudKolor_ValueChanged);
            // lblNiebieski
            lblNiebieski.AutoSize = true;
            lblNiebieski.Location = new Point(12, 119);
            lblNiebieski.Name = "lblNiebieski";
            lblNiebieski.Text = "Niebieski:";
            // nudNiebieski
            nudNiebieski.Location = new Point(110, 116);
            nudNiebieski.Maximum = 255;
            nudNiebieski.Name = "nudNiebieski";
            nudNiebieski.Size = new Size(60, 20);
            nudNiebieski.TabIndex = 4;
            nudNiebieski.ValueChanged += new EventHandler(nudKolor_ValueChanged);
            // pnlKolor
            pnlKolor.BackColor = Color.Black;
            pnlKolor.BorderStyle = BorderStyle.FixedSingle;
            pnlKolor.Location = new Point(190, 64);
            pnlKolor.Name = "pnlKolor";
            pnlKolor.Size = new Size(120, 72);
            // btnZatwierdz
            btnZatwierdz.DialogResult = DialogResult.OK;
            btnZatwierdz.Location = new Point(154, 150);
            btnZatwierdz.Name = "btnZatwierdz";
            btnZatwierdz.Size = new Size(75, 23);
            btnZatwierdz.TabIndex = 5;
            btnZatwierdz.Text = "Zatwierdź";
            btnZatwierdz.UseVisualStyleBackColor = true;
            // btnAnuluj
            btnAnuluj.DialogResult = DialogResult.Cancel;
            btnAnuluj.Location = new Point(235, 150);
            btnAnuluj.Name = "btnAnuluj";
            btnAnuluj.Size = new Size(75, 23);
            btnAnuluj.TabIndex = 6;
            btnAnuluj.Text = "Anuluj";
            btnAnuluj.UseVisualStyleBackColor = true;
            // ColorPropertiesForm
            this.AcceptButton = btnZatwierdz;
            this.CancelButton = btnAnuluj;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(322, 185);
            this.Controls.Add(lblNazwa);
            this.Controls.Add(txtNazwa);
            this.Controls.Add(lblZestaw);
            this.Controls.Add(txtZestaw);
            this.Controls.Add(lblCzerwony);
            this.Controls.Add(nudCzerwony);
            this.Controls.Add(lblZielony);
            this.Controls.Add(nudZielony);
            this.Controls.Add(lblNiebieski);
            this.Controls.Add(nudNiebieski);
            this.Controls.Add(pnlKolor);
            this.Controls.Add(btnZatwierdz);
            this.Controls.Add(btnAnuluj);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ColorPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Właściwości koloru";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ColorPropertiesForm()
        {
            InitializeComponent();

            lmgr = LocalizationManager.Instance;
            LoadLanguage();
        }

        private void LoadLanguage()
        {
            this.Text = lmgr.GetValue("ColorWindow", "ColorProperties", "Właściwości koloru");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            lblNazwa.Text = lmgr.GetValue("ColorWindow", "Name", "Nazwa") + ":";
            lblZestaw.Text = lmgr.GetValue("Common", "ThreadPalette", "Zestaw") + ":";
            lblCzerwony.Text = lmgr.GetValue("ImageFilters", "Red", "Czerwony") + ":";
            lblZielony.Text = lmgr.GetValue("ImageFilters", "Green", "Zielony") + ":";
            lblNiebieski.Text = lmgr.GetValue("ImageFilters", "Blue", "Niebieski") + ":";
        }

        /// <summary>
        /// Nazwa koloru
        /// </summary>
        public string NazwaKoloru
        {
            get
            {
                // Trimmed on read, so " Red " comes back as "Red"; the setter stores the text
                // unchanged.
                return txtNazwa.Text.Trim();
            }
            set
            {
                txtNazwa.Text = value;
            }
        }

        /// <summary>
        /// Nazwa zestawu, z którego pochodzi kolor
        /// </summary>
        public string Zestaw
        {
            get
            {
                return txtZestaw.Text.Trim();
            }
            set
            {
                txtZestaw.Text = value;
            }
        }

        /// <summary>
        /// Składowa czerwona
        /// </summary>
        public byte R
        {
            get
            {
                return (byte)nudCzerwony.Value;
            }
            set
            {
                // A byte always lies in 0 to 255, so this never leaves the spinner's range.
                nudCzerwony.Value = value;
            }
        }

        /// <summary>
        /// Składowa zielona
        /// </summary>
        public byte G
        {
            get
            {
                return (byte)nudZielony.Value;
            }
            set
            {
                nudZielony.Value = value;
            }
        }

        /// <summary>
        /// Składowa niebieska
        /// </summary>
        public byte B
        {
            get
            {
                return (byte)nudNiebieski.Value;
            }
            set
            {
                nudNiebieski.Value = value;
            }
        }

        /// <summary>
        /// Reads the values back through R, G and B, and FromArgb with three values gives an opaque
        /// colour.
        /// </summary>
        private void nudKolor_ValueChanged(object sender, EventArgs e)
        {
            // The panel shows the colour the three values make.
            pnlKolor.BackColor = Color.FromArgb(R, G, B);
        }
    }
}
