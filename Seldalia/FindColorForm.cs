/*
 * A modal dialog that asks for a colour name, a set name and a case-sensitivity choice. Its OK and
 * Cancel buttons close it with the matching DialogResult, and Enter and Escape reach the same
 * buttons. The caller reads the three properties after the dialog closes. The constructor replaces
 * the designer's fixed texts with localized ones.
 */
using System.Drawing;
using System.Windows.Forms;
using CyneRa;

namespace Seldalia
{
    /// <summary>
    /// Pyta o nazwę koloru i nazwę zestawu szukanego koloru. Puste pole pasuje do każdego koloru.
    /// </summary>
    internal class FindColorForm : Form
    {
        /// <summary>
        /// Its DialogResult is OK, so a click closes the dialog without any handler.
        /// </summary>
        private Button btnZatwierdz;
        private Button btnAnuluj;
        private Label lblNazwa;
        private Label lblZestaw;
        private TextBox txtNazwa;
        private TextBox txtZestaw;
        private CheckBox chkWielkoscLiter;

        private LocalizationManager lmgr;

        private void InitializeComponent()
        {
            btnZatwierdz = new Button();
            btnAnuluj = new Button();
            lblNazwa = new Label();
            lblZestaw = new Label();
            txtNazwa = new TextBox();
            txtZestaw = new TextBox();
            chkWielkoscLiter = new CheckBox();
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
            // chkWielkoscLiter
            chkWielkoscLiter.AutoSize = true;
            chkWielkoscLiter.Location = new Point(110, 66);
            chkWielkoscLiter.Name = "chkWielkoscLiter";
            chkWielkoscLiter.TabIndex = 2;
            chkWielkoscLiter.Text = "Uwzględniaj wielkość liter";
            chkWielkoscLiter.UseVisualStyleBackColor = true;
            // btnZatwierdz
            btnZatwierdz.DialogResult = DialogResult.OK;
            btnZatwierdz.Location = new Point(154, 96);
            btnZatwierdz.Name = "btnZatwierdz";
            btnZatwierdz.Size = new Size(75, 23);
            btnZatwierdz.TabIndex = 3;
            btnZatwierdz.Text = "Zatwierdź";
            btnZatwierdz.UseVisualStyleBackColor = true;
            // btnAnuluj
            btnAnuluj.DialogResult = DialogResult.Cancel;
            btnAnuluj.Location = new Point(235, 96);
            btnAnuluj.Name = "btnAnuluj";
            btnAnuluj.Size = new Size(75, 23);
            btnAnuluj.TabIndex = 4;
            btnAnuluj.Text = "Anuluj";
            btnAnuluj.UseVisualStyleBackColor = true;
            // FindColorForm
            this.AcceptButton = btnZatwierdz;
            this.CancelButton = btnAnuluj;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(322, 131);
            this.Controls.Add(lblNazwa);
            this.Controls.Add(txtNazwa);
            this.Controls.Add(lblZestaw);
            this.Controls.Add(txtZestaw);
            this.Controls.Add(chkWielkoscLiter);
            this.Controls.Add(btnZatwierdz);
            this.Controls.Add(btnAnuluj);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FindColorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Znajdź kolor";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FindColorForm()
        {
            // LoadLanguage writes into the controls, so they must be created first.
            InitializeComponent();

            lmgr = LocalizationManager.Instance;
            LoadLanguage();
        }

        private void LoadLanguage()
        {
            this.Text = lmgr.GetValue("MainMenu", "FindColorMenu", "Znajdź kolor");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            // A colon is added after the looked-up label, as in the designer text.
            lblNazwa.Text = lmgr.GetValue("ColorWindow", "Name", "Nazwa") + ":";
            lblZestaw.Text = lmgr.GetValue("Common", "ThreadPalette", "Zestaw") + ":";
            chkWielkoscLiter.Text = lmgr.GetValue("ColorWindow", "CaseSensitive", "Uwzględniaj wielkość liter");
        }

        /// <summary>
        /// Pobiera nazwę szukanego koloru
        /// </summary>
        public string Nazwa
        {
            get
            {
                // The text is trimmed, so a field holding only spaces yields an empty string.
                return txtNazwa.Text.Trim();
            }
        }

        /// <summary>
        /// Pobiera nazwę zestawu szukanego koloru
        /// </summary>
        public string Zestaw
        {
            get
            {
                return txtZestaw.Text.Trim();
            }
        }

        /// <summary>
        /// Czy przy porównywaniu nazw uwzględniać wielkość liter
        /// </summary>
        public bool UwzgledniajWielkoscLiter
        {
            get
            {
                // Gives the checkbox's current state, which is unchecked until the user ticks it.
                return chkWielkoscLiter.Checked;
            }
        }
    }
}
