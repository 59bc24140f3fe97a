/*
 * Dialog that asks for a new pattern width and height, plus an anchor chosen from a 3×3 grid of
 * toggle-style radio buttons. It reports where the old pattern should sit inside the new size. The
 * caller passes the old size to the constructor, which prefills both text boxes and keeps it for
 * the offset calculation. After OK the caller reads PatternWidth, PatternHeight, PatternX and
 * PatternY. OK is enabled only while both fields hold positive integers.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CyneRa;

namespace Seldalia
{
    public class PatternSizeForm : Form
    {
        private IContainer components;
        private Button btnZatwierdz;
        private Button btnAnuluj;
        private TextBox txtWysokosc;
        private TextBox txtSzerokosc;
        private Label lblWysokosc;
        private Label lblSzerokosc;
        private GroupBox grbPolozenie;
        private RadioButton rb00;
        private RadioButton rb22;
        private RadioButton rb21;
        private RadioButton rb20;
        private RadioButton rb12;
        private RadioButton rb11;
        private RadioButton rb10;
        private RadioButton rb02;
        private RadioButton rb01;

        /// <summary>
        /// Old dimensions from the constructor. PatternX and PatternY subtract them from the new
        /// size.
        /// </summary>
        private int fOldPatternWidth;
        private int fOldPatternHeight;

        private LocalizationManager lmgr;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            btnZatwierdz = new Button();
            btnAnuluj = new Button();
            txtWysokosc = new TextBox();
            txtSzerokosc = new TextBox();
            lblWysokosc = new Label();
            lblSzerokosc = new Label();
            grbPolozenie = new GroupBox();
            rb22 = new RadioButton();
            rb21 = new RadioButton();
            rb20 = new RadioButton();
            rb12 = new RadioButton();
            rb11 = new RadioButton();
            rb10 = new RadioButton();
            rb02 = new RadioButton();
            rb01 = new RadioButton();
            rb00 = new RadioButton();
            grbPolozenie.SuspendLayout();
            this.SuspendLayout();
            // btnZatwierdz
            btnZatwierdz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnZatwierdz.Enabled = false;
            btnZatwierdz.Location = new Point(52, 302);
            btnZatwierdz.Name = "btnZatwierdz";
            btnZatwierdz.Size = new Size(75, 23);
            btnZatwierdz.TabIndex = 2;
            btnZatwierdz.Text = "Zatwierdź";
            btnZatwierdz.UseVisualStyleBackColor = true;
            btnZatwierdz.Click += new EventHandler(btnZatwierdz_Click);
            // btnAnuluj
            btnAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnAnuluj.Location = new Point(133, 302);
            btnAnuluj.Name = "btnAnuluj";
            btnAnuluj.Size = new Size(75, 23);
            btnAnuluj.TabIndex = 3;
            btnAnuluj.Text = "Anuluj";
            btnAnuluj.UseVisualStyleBackColor = true;
            btnAnuluj.Click += new EventHandler(btnAnuluj_Click);
            // txtWysokosc
            txtWysokosc.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtWysokosc.Location = new Point(126, 48);
            txtWysokosc.Name = "txtWysokosc";
            txtWysokosc.Size = new Size(78, 20);
            txtWysokosc.TabIndex = 9;
            txtWysokosc.TextChanged += new EventHandler(txtWysokosc_TextChanged);
            // txtSzerokosc
            txtSzerokosc.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            txtSzerokosc.Location = new Point(126, 19);
            txtSzerokosc.Name = "txtSzerokosc";
            txtSzerokosc.Size = new Size(78, 20);
            txtSzerokosc.TabIndex = 8;
            txtSzerokosc.TextChanged += new EventHandler(txtSzerokosc_TextChanged);
            // lblWysokosc
            lblWysokosc.AutoSize = true;
            lblWysokosc.Location = new Point(12, 48);
            lblWysokosc.Name = "lblWysokosc";
            lblWysokosc.Size = new Size(60, 13);
            lblWysokosc.TabIndex = 7;
            lblWysokosc.Text = "Wysokość:";
            // lblSzerokosc
            lblSzerokosc.AutoSize = true;
            lblSzerokosc.Location = new Point(12, 22);
            lblSzerokosc.Name = "lblSzerokosc";
            lblSzerokosc.Size = new Size(60, 13);
            lblSzerokosc.TabIndex = 6;
            lblSzerokosc.Text = "Szerokość:";
            // grbPolozenie
            grbPolozenie.Controls.Add(rb22);
            grbPolozenie.Controls.Add(rb21);
            grbPolozenie.Controls.Add(rb20);
            grbPolozenie.Controls.Add(rb12);
            grbPolozenie.Controls.Add(rb11);
            grbPolozenie.Controls.Add(rb10);
            grbPolozenie.Controls.Add(rb02);
            grbPolozenie.Controls.Add(rb01);
            grbPolozenie.Controls.Add(rb00);
            grbPolozenie.Location = new Point(15, 82);
            grbPolozenie.Name = "grbPolozenie";
            grbPolozenie.Size = new Size(190, 201);
            grbPolozenie.TabIndex = 12;
            grbPolozenie.TabStop = false;
            grbPolozenie.Text = "Położenie";
            // rb22
            rb22.Appearance = Appearance.Button;
            rb22.Location = new Point(119, 130);
            rb22.Name = "rb22";
            rb22.Size = new Size(50, 50);
            rb22.TabIndex = 8;
            rb22.UseVisualStyleBackColor = true;
            // rb21
            rb21.Appearance = Appearance.Button;
            rb21.Location = new Point(70, 130);
            rb21.Name = "rb21";
            rb21.Size = new Size(50, 50);
            rb21.TabIndex = 7;
            rb21.UseVisualStyleBackColor = true;
            // rb20
            rb20.Appearance = Appearance.Button;
            rb20.Location = new Point(21, 130);
            rb20.Name = "rb20";
            rb20.Size = new Size(50, 50);
            rb20.TabIndex = 6;
            rb20.UseVisualStyleBackColor = true;
            // rb12
            rb12.Appearance = Appearance.Button;
            rb12.Location = new Point(119, 81);
            rb12.Name = "rb12";
            rb12.Size = new Size(50, 50);
            rb12.TabIndex = 5;
            rb12.UseVisualStyleBackColor = true;
            // rb11
            rb11.Appearance = Appearance.Button;
            rb11.Location = new Point(70, 81);
            rb11.Name = "rb11";
            rb11.Size = new Size(50, 50);
            rb11.TabIndex = 4;
            rb11.UseVisualStyleBackColor = true;
            // rb10
            rb10.Appearance = Appearance.Button;
            rb10.Location = new Point(21, 81);
            rb10.Name = "rb10";
            rb10.Size = new Size(50, 50);
            rb10.TabIndex = 3;
            rb10.UseVisualStyleBackColor = true;
            // rb02
            rb02.Appearance = Appearance.Button;
            rb02.Location = new Point(119, 32);
            rb02.Name = "rb02";
            rb02.Size = new Size(50, 50);
            rb02.TabIndex = 2;
            rb02.UseVisualStyleBackColor = true;
            // rb01
            rb01.Appearance = Appearance.Button;
            rb01.Location = new Point(70, 32);
            rb01.Name = "rb01";
            rb01.Size = new Size(50, 50);
            rb01.TabIndex = 1;
            rb01.UseVisualStyleBackColor = true;
            // rb00
            rb00.Appearance = Appearance.Button;
            rb00.Checked = true;
            rb00.Location = new Point(21, 32);
            rb00.Name = "rb00";
            rb00.Size = new Size(50, 50);
            rb00.TabIndex = 0;
            rb00.TabStop = true;
            rb00.UseVisualStyleBackColor = true;
            // PatternSizeForm
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(220, 337);
            this.Controls.Add(grbPolozenie);
            this.Controls.Add(txtWysokosc);
            this.Controls.Add(txtSzerokosc);
            this.Controls.Add(lblWysokosc);
            this.Controls.Add(lblSzerokosc);
            this.Controls.Add(btnZatwierdz);
            this.Controls.Add(btnAnuluj);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PatternSizeForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Zmień wymiary wzoru";
            grbPolozenie.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public PatternSizeForm(int OldPatternWidth, int OldPatternHeight)
        {
            InitializeComponent();

            lmgr = LocalizationManager.Instance;
            // Runs after InitializeComponent because it overwrites the texts of controls created
            // there. Each lookup passes the Polish text as the fallback.
            LoadLanguage();

            fOldPatternWidth = OldPatternWidth;
            fOldPatternHeight = OldPatternHeight;
            // Setting Text raises TextChanged. After the width is set, the height box is still
            // empty, so OK stays disabled. Setting the height then enables OK if both values are
            // positive.
            txtSzerokosc.Text = fOldPatternWidth.ToString();
            txtWysokosc.Text = fOldPatternHeight.ToString();
        }

        private void LoadLanguage()
        {
            this.Text = lmgr.GetValue("MainMenu", "ResizePatternMenu", "Zmień wymiary wzoru");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            lblSzerokosc.Text = lmgr.GetValue("Common", "Width", "Szerokość") + ":";
            lblWysokosc.Text = lmgr.GetValue("Common", "Height", "Wysokość") + ":";
            grbPolozenie.Text = lmgr.GetValue("ResizePatternWindow", "Location", "Położenie");
        }

        public int PatternWidth
        {
            get
            {
                // Text that Convert.ToInt32 cannot parse, such as empty, non-numeric or
                // out-of-range text, is swallowed and reported as 0.
                int val = 0;
                try
                {
                    val = Convert.ToInt32(txtSzerokosc.Text);
                }
                catch { }
                return val;
            }
        }

        public int PatternHeight
        {
            get
            {
                int val = 0;
                try
                {
                    val = Convert.ToInt32(txtWysokosc.Text);
                }
                catch { }
                return val;
            }
        }

        public int PatternX
        {
            get
            {
                // The second digit of the button name picks the column. The first column keeps x
                // at 0, the middle centres, and the last aligns right. Example: old width 10, new
                // width 15, centre gives (15-10)/2 = 2 because integer division truncates.
                // Shrinking to 6 gives -2, a negative offset. With no button checked, x stays 0.
                int x = 0;
                if (rb00.Checked || rb10.Checked || rb20.Checked) // L
                {
                    x = 0;
                }
                else if (rb01.Checked || rb11.Checked || rb21.Checked) // Ś
                {
                    x = (PatternWidth - fOldPatternWidth) / 2;
                }
                else if (rb02.Checked || rb12.Checked || rb22.Checked) // P
                {
                    x = PatternWidth - fOldPatternWidth;
                }
                return x;
            }
        }

        public int PatternY
        {
            get
            {
                // The first digit of the button name picks the row in the same way: top gives 0,
                // middle gives half the height difference, bottom gives the full difference.
                int y = 0;
                if (rb00.Checked || rb01.Checked || rb02.Checked)
                {
                    y = 0;
                }
                else if (rb10.Checked || rb11.Checked || rb12.Checked)
                {
                    y = (PatternHeight - fOldPatternHeight) / 2;
                }
                else if (rb20.Checked || rb21.Checked || rb22.Checked)
                {
                    y = PatternHeight - fOldPatternHeight;
                }
                return y;
            }
        }

        private void btnZatwierdz_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a form shown modally closes it and returns this value to the
            // caller.
            DialogResult = DialogResult.OK;
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void txtSzerokosc_TextChanged(object sender, EventArgs e)
        {
            // This rule is repeated in both TextChanged handlers. Zero, negative or unparsable
            // input in either box disables OK.
            if (PatternWidth > 0 && PatternHeight > 0)
            {
                btnZatwierdz.Enabled = true;
            }
            else
            {
                btnZatwierdz.Enabled = false;
            }
        }

        private void txtWysokosc_TextChanged(object sender, EventArgs e)
        {
            if (PatternWidth > 0 && PatternHeight > 0)
            {
                btnZatwierdz.Enabled = true;
            }
            else
            {
                btnZatwierdz.Enabled = false;
            }
        }
    }
}
