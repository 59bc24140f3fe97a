/*
 * Shows a modal settings dialog where the user picks the program language and the
 * stitches-per-thread count. The constructor builds the controls, applies localized captions,
 * fills the language list from LocalizationManager, and preselects and prefills both fields from
 * ConfigManager. Each edit of the count box re-parses the number and enables OK only when it is
 * above zero. OK and Cancel just set DialogResult, and the caller reads StitchesPerThread and
 * ApplicationLanguage afterwards, since the form itself stores nothing back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CyneRa;

namespace Seldalia
{
    
    /// <summary>
    /// Klasa okna ustawień
    /// </summary>
    internal  class PreferencesForm : Form
    {
       
        /// <summary>
        /// Combo box entry that pairs a display name with a language value. ToString returns the
        /// name, so the list shows names while ApplicationLanguage reads Value.
        /// </summary>
        private class LanguageItem
        {
            private string fName = "";
            private string fValue = "";

            public LanguageItem(string Name, string Value)
            {
                fName = Name;
                fValue = Value;
            }

            /// <summary>
            /// Nazwa języka
            /// </summary>
            public string Name
            {
                get
                {
                    return fName;
                }
            }

            /// <summary>
            /// Wartość języka
            /// </summary>
            public string Value
            {
                get
                {
                    return fValue;
                }
            }

            public override string ToString()
            {
                return fName;
            }
        }

        private ConfigManager cmgr;
        private LocalizationManager lmgr;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnAnuluj;
        private System.Windows.Forms.Button btnZatwierdz;
        private System.Windows.Forms.GroupBox grbJezyk;
        private System.Windows.Forms.GroupBox grbInne;
        private System.Windows.Forms.ComboBox cmbJezyk;
        private System.Windows.Forms.Label lblJezykprogramu;
        private System.Windows.Forms.Label lblLiczbaoczek;
        private System.Windows.Forms.Label lblLiczbaOczekOpis;
        private System.Windows.Forms.TextBox txtLiczbaOczek;
        private System.Windows.Forms.Button btnDomyslne;

        public PreferencesForm()
        {
            InitializeComponent();
            lmgr = LocalizationManager.Instance;
            // LoadLanguage must run after InitializeComponent because it writes captions onto the
            // controls created there.
            LoadLanguage();

            SortedList resources = LocalizationManager.Instance.GetAvailableLanguages();
            string langName;
            LanguageItem langItem;
            // SortedList enumerates its keys in sorted order, so the list is ordered by language
            // value rather than display name. Each key becomes Value and its mapped string becomes
            // Name.
            foreach (string lang in resources.Keys)
            {
                langName = (string)resources[lang];
                langItem = new LanguageItem(langName, lang);
                cmbJezyk.Items.Add(langItem);
            }

            cmgr = ConfigManager.Instance;

            // Both sides are upper-cased and trimmed, so a stored "pl " matches an item value
            // "PL". The loop does not stop at a match, so with duplicates the last one is
            // selected; with no match SelectedIndex stays -1.
            string currentLang = cmgr.ApplicationLanguage.ToUpper().Trim();

            for (int i = 0; i < cmbJezyk.Items.Count; i++)
            {
                if (((LanguageItem)cmbJezyk.Items[i]).Value.ToUpper().Trim() == currentLang)
                {
                    cmbJezyk.SelectedIndex = i;
                }
            }

            // Setting the text fires txtLiczbaOczek_TextChanged, which enables OK when the stored
            // count is above zero, because OK starts disabled in InitializeComponent.
            txtLiczbaOczek.Text = cmgr.StitchesPerThread.ToString();

        }
        private void LoadLanguage()
        {
            Text = lmgr.GetValue("MainMenu", "SettingsMenu", "Ustawienia");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");

            grbJezyk.Text = lmgr.GetValue("SettingsWindow", "Language", "Język");
            lblJezykprogramu.Text = lmgr.GetValue("SettingsWindow", "ApplicationLanguage", "Język programu") + ":";
            grbInne.Text = lmgr.GetValue("SettingsWindow", "Other", "Inne");

            lblLiczbaOczekOpis.Text = lmgr.GetValue("SettingsWindow", "StitchesPerThreadDescription", "Liczba oczek na motek nici - oznacza ile przeciętnie oczek można wyhaftować wykorzystując jeden motek nici. Jest wykorzystywana do obliczania liczby motków potrzebnych do wyhaftowania wzoru.");
            lblLiczbaoczek.Text = lmgr.GetValue("SettingsWindow", "StitchesPerThreadCount", "Liczba oczek na motek") + ":";
            btnDomyslne.Text = lmgr.GetValue("SettingsWindow", "SetDefault", "Ustaw domyślne");
        }

        /// <summary>
        /// Pobiera liczbę oczek na motek nici
        /// </summary>
        public double StitchesPerThread
        {
            get
            {
                double retVal = 0;
                try
                {
                    retVal = Convert.ToDouble(txtLiczbaOczek.Text);
                }
                catch
                {
                }
                return retVal;
            }
        }

        /// <summary>
        /// Pobiera język programu
        /// </summary>
        public string ApplicationLanguage
        {
            get
            {
                // An empty string means nothing is selected, for example when no language matched
                // in the constructor.
                string retVal = "";
                if (cmbJezyk.SelectedItem != null)
                {
                    retVal = ((LanguageItem)cmbJezyk.SelectedItem).Value;
                }
                return retVal;
            }
        }

        private void btnZatwierdz_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult closes a form shown with ShowDialog and hands the choice to
            // the caller.
            DialogResult = DialogResult.OK;
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnDomyslne_Click(object sender, EventArgs e)
        {
            // Fills in the configured default, which also fires TextChanged and re-evaluates the
            // OK button.
            txtLiczbaOczek.Text = cmgr.DefaultStitchesPerThread.ToString();
        }

        private void txtLiczbaOczek_TextChanged(object sender, EventArgs e)
        {
            // OK is enabled only for a count strictly above zero, so "0", "-3" and "abc" all
            // disable it.
            if (this.StitchesPerThread > 0)
            {
                btnZatwierdz.Enabled = true;
            }
            else
            {
                btnZatwierdz.Enabled = false;
            }
        }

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
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.btnZatwierdz = new System.Windows.Forms.Button();
            this.grbJezyk = new System.Windows.Forms.GroupBox();
            this.cmbJezyk = new System.Windows.Forms.ComboBox();
            this.lblJezykprogramu = new System.Windows.Forms.Label();
            this.grbInne = new System.Windows.Forms.GroupBox();
            this.btnDomyslne = new System.Windows.Forms.Button();
            this.txtLiczbaOczek = new System.Windows.Forms.TextBox();
            this.lblLiczbaoczek = new System.Windows.Forms.Label();
            this.lblLiczbaOczekOpis = new System.Windows.Forms.Label();
            this.grbJezyk.SuspendLayout();
            this.grbInne.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.Location = new System.Drawing.Point(369, 241);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 0;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // btnZatwierdz
            // 
            this.btnZatwierdz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZatwierdz.Enabled = false;
            this.btnZatwierdz.Location = new System.Drawing.Point(288, 241);
            this.btnZatwierdz.Name = "btnZatwierdz";
            this.btnZatwierdz.Size = new System.Drawing.Size(75, 23);
            this.btnZatwierdz.TabIndex = 1;
            this.btnZatwierdz.Text = "Zatwierdź";
            this.btnZatwierdz.UseVisualStyleBackColor = true;
            this.btnZatwierdz.Click += new System.EventHandler(this.btnZatwierdz_Click);
            // 
            // grbJezyk
            // 
            this.grbJezyk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grbJezyk.Controls.Add(this.cmbJezyk);
            this.grbJezyk.Controls.Add(this.lblJezykprogramu);
            this.grbJezyk.Location = new System.Drawing.Point(12, 12);
            this.grbJezyk.Name = "grbJezyk";
            this.grbJezyk.Size = new System.Drawing.Size(432, 78);
            this.grbJezyk.TabIndex = 2;
            this.grbJezyk.TabStop = false;
            this.grbJezyk.Text = "Język";
            // 
            // cmbJezyk
            // 
            this.cmbJezyk.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbJezyk.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbJezyk.FormattingEnabled = true;
            this.cmbJezyk.Location = new System.Drawing.Point(153, 29);
            this.cmbJezyk.Name = "cmbJezyk";
            this.cmbJezyk.Size = new System.Drawing.Size(260, 21);
            this.cmbJezyk.TabIndex = 1;
            // 
            // lblJezykprogramu
            // 
            this.lblJezykprogramu.AutoSize = true;
            this.lblJezykprogramu.Location = new System.Drawing.Point(17, 32);
            this.lblJezykprogramu.Name = "lblJezykprogramu";
            this.lblJezykprogramu.Size = new System.Drawing.Size(84, 13);
            this.lblJezykprogramu.TabIndex = 0;
            this.lblJezykprogramu.Text = "Język programu:";
            // 
            // grbInne
            // 
            this.grbInne.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.grbInne.Controls.Add(this.btnDomyslne);
            this.grbInne.Controls.Add(this.txtLiczbaOczek);
            this.grbInne.Controls.Add(this.lblLiczbaoczek);
            this.grbInne.Controls.Add(this.lblLiczbaOczekOpis);
            this.grbInne.Location = new System.Drawing.Point(12, 96);
            this.grbInne.Name = "grbInne";
            this.grbInne.Size = new System.Drawing.Size(432, 127);
            this.grbInne.TabIndex = 3;
            this.grbInne.TabStop = false;
            this.grbInne.Text = "Inne";
            // 
            // btnDomyslne
            // 
            this.btnDomyslne.Location = new System.Drawing.Point(276, 83);
            this.btnDomyslne.Name = "btnDomyslne";
            this.btnDomyslne.Size = new System.Drawing.Size(137, 23);
            this.btnDomyslne.TabIndex = 4;
            this.btnDomyslne.Text = "Ustaw domyślne";
            this.btnDomyslne.UseVisualStyleBackColor = true;
            this.btnDomyslne.Click += new System.EventHandler(this.btnDomyslne_Click);
            // 
            // txtLiczbaOczek
            // 
            this.txtLiczbaOczek.Location = new System.Drawing.Point(153, 85);
            this.txtLiczbaOczek.Name = "txtLiczbaOczek";
            this.txtLiczbaOczek.Size = new System.Drawing.Size(100, 20);
            this.txtLiczbaOczek.TabIndex = 3;
            this.txtLiczbaOczek.TextChanged += new System.EventHandler(this.txtLiczbaOczek_TextChanged);
            // 
            // lblLiczbaoczek
            // 
            this.lblLiczbaoczek.AutoSize = true;
            this.lblLiczbaoczek.Location = new System.Drawing.Point(17, 88);
            this.lblLiczbaoczek.Name = "lblLiczbaoczek";
            this.lblLiczbaoczek.Size = new System.Drawing.Size(120, 13);
            this.lblLiczbaoczek.TabIndex = 2;
            this.lblLiczbaoczek.Text = "Liczba oczek na motek:";
            // 
            // lblLiczbaOczekOpis
            // 
            this.lblLiczbaOczekOpis.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLiczbaOczekOpis.Location = new System.Drawing.Point(17, 31);
            this.lblLiczbaOczekOpis.Name = "lblLiczbaOczekOpis";
            this.lblLiczbaOczekOpis.Size = new System.Drawing.Size(396, 45);
            this.lblLiczbaOczekOpis.TabIndex = 1;
            this.lblLiczbaOczekOpis.Text = "Liczba oczek na motek nici - oznacza ile przeciętnie oczek można wyhaftować wykorzystując jeden motek nici. Jest wykorzystywana do obliczania liczby motków potrzebnych do wyhaftowania wzoru.";
            // 
            // PreferencesForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(456, 276);
            this.Controls.Add(this.grbInne);
            this.Controls.Add(this.grbJezyk);
            this.Controls.Add(this.btnZatwierdz);
            this.Controls.Add(this.btnAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreferencesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ustawienia";
            this.grbJezyk.ResumeLayout(false);
            this.grbJezyk.PerformLayout();
            this.grbInne.ResumeLayout(false);
            this.grbInne.PerformLayout();
            this.ResumeLayout(false);
        }
        
    }
}
