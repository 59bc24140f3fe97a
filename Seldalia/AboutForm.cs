/*
 * Fixed-size dialog with the program name and one button that is both the accept and the cancel
 * button, so Enter and Escape both close it with OK.
 */
using System.Drawing;
using System.Windows.Forms;
using CyneRa;

namespace Seldalia
{
    /// <summary>
    /// Okno "O programie"
    /// </summary>
    internal class AboutForm : Form
    {
        private Button btnZatwierdz;
        private Label lblNazwa;

        private LocalizationManager lmgr;

        private void InitializeComponent()
        {
            btnZatwierdz = new Button();
            lblNazwa = new Label();
            this.SuspendLayout();
            // lblNazwa
            lblNazwa.Font = new Font("Microsoft Sans Serif", 18f, FontStyle.Bold);
            lblNazwa.Location = new Point(12, 12);
            lblNazwa.Name = "lblNazwa";
            lblNazwa.Size = new Size(276, 60);
            lblNazwa.Text = "Seldalia 5.0";
            lblNazwa.TextAlign = ContentAlignment.MiddleCenter;
            // btnZatwierdz
            btnZatwierdz.DialogResult = DialogResult.OK;
            btnZatwierdz.Location = new Point(112, 84);
            btnZatwierdz.Name = "btnZatwierdz";
            btnZatwierdz.Size = new Size(75, 23);
            btnZatwierdz.TabIndex = 0;
            btnZatwierdz.Text = "Zatwierdź";
            btnZatwierdz.UseVisualStyleBackColor = true;
            // AboutForm
            this.AcceptButton = btnZatwierdz;
            this.CancelButton = btnZatwierdz;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(300, 119);
            this.Controls.Add(lblNazwa);
            this.Controls.Add(btnZatwierdz);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "O programie";
            this.ResumeLayout(false);
        }

        public AboutForm()
        {
            InitializeComponent();

            lmgr = LocalizationManager.Instance;
            LoadLanguage();
        }

        /// <summary>
        /// Only the title and the button are localized; the name label is not.
        /// </summary>
        private void LoadLanguage()
        {
            this.Text = lmgr.GetValue("MainMenu", "AboutMenu", "O programie");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
        }
    }
}
