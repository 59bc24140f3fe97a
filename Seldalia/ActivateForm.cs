/*
 * Fixed-size dialog with two text boxes whose contents UserID and Key return as typed, untrimmed.
 * The first button or Enter closes it with OK, and the second button or Escape closes it with
 * Cancel.
 */
using System.Drawing;
using System.Windows.Forms;
using CyneRa;

namespace Seldalia
{
    /// <summary>
    /// Pyta o ID użytkownika i klucz aktywacyjny. MainForm pokazuje to samo okno, dopóki klucz nie
    /// zostanie przyjęty, więc wpisane wartości zostają między kolejnymi pokazami.
    /// </summary>
    internal class ActivateForm : Form
    {
        private Button btnZatwierdz;
        private Button btnAnuluj;
        private Label lblIdUzytkownika;
        private Label lblKlucz;
        private TextBox txtIdUzytkownika;
        private TextBox txtKlucz;

        private LocalizationManager lmgr;

        private void InitializeComponent()
        {
            btnZatwierdz = new Button();
            btnAnuluj = new Button();
            lblIdUzytkownika = new Label();
            lblKlucz = new Label();
            txtIdUzytkownika = new TextBox();
            txtKlucz = new TextBox();
            this.SuspendLayout();
            // lblIdUzytkownika
            lblIdUzytkownika.AutoSize = true;
            lblIdUzytkownika.Location = new Point(12, 15);
            lblIdUzytkownika.Name = "lblIdUzytkownika";
            lblIdUzytkownika.Text = "ID użytkownika:";
            // txtIdUzytkownika
            txtIdUzytkownika.Location = new Point(130, 12);
            txtIdUzytkownika.Name = "txtIdUzytkownika";
            txtIdUzytkownika.Size = new Size(250, 20);
            txtIdUzytkownika.TabIndex = 0;
            // lblKlucz
            lblKlucz.AutoSize = true;
            lblKlucz.Location = new Point(12, 41);
            lblKlucz.Name = "lblKlucz";
            lblKlucz.Text = "Klucz aktywacyjny:";
            // txtKlucz
            txtKlucz.Location = new Point(130, 38);
            txtKlucz.Name = "txtKlucz";
            txtKlucz.Size = new Size(250, 20);
            txtKlucz.TabIndex = 1;
            // btnZatwierdz
            btnZatwierdz.DialogResult = DialogResult.OK;
            btnZatwierdz.Location = new Point(224, 72);
            btnZatwierdz.Name = "btnZatwierdz";
            btnZatwierdz.Size = new Size(75, 23);
            btnZatwierdz.TabIndex = 2;
            btnZatwierdz.Text = "Zatwierdź";
            btnZatwierdz.UseVisualStyleBackColor = true;
            // btnAnuluj
            btnAnuluj.DialogResult = DialogResult.Cancel;
            btnAnuluj.Location = new Point(305, 72);
            btnAnuluj.Name = "btnAnuluj";
            btnAnuluj.Size = new Size(75, 23);
            btnAnuluj.TabIndex = 3;
            btnAnuluj.Text = "Anuluj";
            btnAnuluj.UseVisualStyleBackColor = true;
            // ActivateForm
            this.AcceptButton = btnZatwierdz;
            this.CancelButton = btnAnuluj;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(392, 107);
            this.Controls.Add(lblIdUzytkownika);
            this.Controls.Add(txtIdUzytkownika);
            this.Controls.Add(lblKlucz);
            this.Controls.Add(txtKlucz);
            this.Controls.Add(btnZatwierdz);
            this.Controls.Add(btnAnuluj);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Aktywacja programu";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public ActivateForm()
        {
            // The controls must exist before LoadLanguage replaces their default Polish texts with
            // localized ones.
            InitializeComponent();

            lmgr = LocalizationManager.Instance;
            LoadLanguage();
        }

        private void LoadLanguage()
        {
            this.Text = lmgr.GetValue("MainMenu", "ActivationMenu", "Aktywacja programu");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            lblIdUzytkownika.Text = lmgr.GetValue("ActivationWindow", "UserID", "ID użytkownika") + ":";
            lblKlucz.Text = lmgr.GetValue("ActivationWindow", "Key", "Klucz aktywacyjny") + ":";
        }

        /// <summary>
        /// Pobiera ID użytkownika
        /// </summary>
        public string UserID
        {
            get
            {
                // Whitespace around the ID is kept, unlike the trimmed fields of
                // ColorPropertiesForm.
                return txtIdUzytkownika.Text;
            }
        }

        /// <summary>
        /// Pobiera klucz aktywacyjny
        /// </summary>
        public string Key
        {
            get
            {
                // Returned exactly as entered, since this form makes no format check.
                return txtKlucz.Text;
            }
        }
    }
}
