/*
 * Shows a dialog with a raster's name and its read-only width and height, with localized captions
 * loaded in the constructor. The caller sets Nazwa, Szerokosc and Wysokosc before ShowDialog and
 * reads them after OK. Name edits pass through SetButtons, which blocks OK while the name is
 * blank.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CyneRa;

namespace Seldalia.ToolForms
{
    /// <summary>
    /// Klasa okna właściwości rastra
    /// </summary>
    internal  class EditRasterForm : Form
    {
        
        private LocalizationManager lmgr;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnAnuluj;
        private System.Windows.Forms.Button btnZatwierdz;
        private System.Windows.Forms.Label lblNazwaWarstwy;
        private System.Windows.Forms.TextBox txtNazwa;
        private System.Windows.Forms.TextBox txtSzerokosc;
        private System.Windows.Forms.Label lblWymiaryWarstwy;
        private System.Windows.Forms.TextBox txtWysokosc;
        private System.Windows.Forms.Label label4;

         public EditRasterForm()
        {
            InitializeComponent();
            lmgr = LocalizationManager.Instance;
            // LoadLanguage runs after InitializeComponent because the controls it captions exist
            // only after that call.
            LoadLanguage();
        }

         private void LoadLanguage()
         {
             Text = lmgr.GetValue("ToolWindow", "RasterProperties", "Właściwości rastra");
             
             btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
             btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");

             lblNazwaWarstwy.Text = lmgr.GetValue("ToolWindow", "LayerName", "Nazwa warstwy") + ":";
             lblWymiaryWarstwy.Text = lmgr.GetValue("ToolWindow", "LayerSize", "Wymiary warstwy") + ":";
         }

        /// <summary>
        /// Pobiera / ustawia nazwę warstwy
        /// </summary>
         public string Nazwa
         {
             get
             {
                 return txtNazwa.Text;
             }
             set
             {
                 // Assigning a different text raises txtNazwa_TextChanged, so the OK button
                 // follows the name set here.
                 txtNazwa.Text = value;
             }
         }

        /// <summary>
        /// Pobiera / ustawia szerokość rastra
        /// </summary>
         public int Szerokosc
         {
             get
             {
                 int retVal = 0;
                 try
                 {
                     // Convert.ToInt32 parses with the current culture. Text such as "7.5", "abc"
                     // or a value beyond Int32 range throws, the catch swallows it, and the getter
                     // yields 0.
                     retVal = Convert.ToInt32(txtSzerokosc.Text);
                 }
                 catch
                 {
                 }
                 return retVal;
             }
             set
             {
                 // The box is read-only for the user, so its contents come from this setter.
                 txtSzerokosc.Text = value.ToString();
             }
         }


        /// <summary>
        /// Pobiera / ustawia wysokość rastra
        /// </summary>
         public int Wysokosc
         {
             get
             {
                 int retVal = 0;
                 try
                 {
                     // Parses the same way as the width, so any conversion failure returns 0.
                     retVal = Convert.ToInt32(txtWysokosc.Text);
                 }
                 catch
                 {
                 }
                 return retVal;
             }
             set
             {
                 txtWysokosc.Text = value.ToString();
             }
         }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            // Assigning DialogResult closes a form shown with ShowDialog and reports Cancel to the
            // caller.
            DialogResult = DialogResult.Cancel;
        }

        private void btnZatwierdz_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Ustawia stan przycisków we właściwym stanie
        /// </summary>
        private void SetButtons()
        {
            //Jeśli nazwa warstwy jest pusta to blokuje zatwierdzanie formularza
            if (txtNazwa.Text.Trim() == "")
            {
                btnZatwierdz.Enabled = false;
                return;
            }
            // Reached only when the trimmed name has text; for example "x" enables OK while "  "
            // keeps it disabled.
            btnZatwierdz.Enabled = true;
        }


        private void txtNazwa_TextChanged(object sender, EventArgs e)
        {
            SetButtons();
        }

        protected override void Dispose(bool disposing)
        {
            // Designer components are released only when disposing explicitly, before the base
            // form cleans up its own handles.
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
            this.lblNazwaWarstwy = new System.Windows.Forms.Label();
            this.txtNazwa = new System.Windows.Forms.TextBox();
            this.txtSzerokosc = new System.Windows.Forms.TextBox();
            this.lblWymiaryWarstwy = new System.Windows.Forms.Label();
            this.txtWysokosc = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.Location = new System.Drawing.Point(381, 79);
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
            this.btnZatwierdz.Location = new System.Drawing.Point(300, 79);
            this.btnZatwierdz.Name = "btnZatwierdz";
            this.btnZatwierdz.Size = new System.Drawing.Size(75, 23);
            this.btnZatwierdz.TabIndex = 1;
            this.btnZatwierdz.Text = "Zatwierdź";
            this.btnZatwierdz.UseVisualStyleBackColor = true;
            this.btnZatwierdz.Click += new System.EventHandler(this.btnZatwierdz_Click);
            // 
            // lblNazwaWarstwy
            // 
            this.lblNazwaWarstwy.AutoSize = true;
            this.lblNazwaWarstwy.Location = new System.Drawing.Point(12, 19);
            this.lblNazwaWarstwy.Name = "lblNazwaWarstwy";
            this.lblNazwaWarstwy.Size = new System.Drawing.Size(84, 13);
            this.lblNazwaWarstwy.TabIndex = 4;
            this.lblNazwaWarstwy.Text = "Nazwa warstwy:";
            // 
            // txtNazwa
            // 
            this.txtNazwa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNazwa.Location = new System.Drawing.Point(155, 16);
            this.txtNazwa.Name = "txtNazwa";
            this.txtNazwa.Size = new System.Drawing.Size(301, 20);
            this.txtNazwa.TabIndex = 5;
            this.txtNazwa.TextChanged += new System.EventHandler(this.txtNazwa_TextChanged);
            // 
            // txtSzerokosc
            // 
            this.txtSzerokosc.Location = new System.Drawing.Point(155, 42);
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
            this.lblWymiaryWarstwy.Location = new System.Drawing.Point(12, 45);
            this.lblWymiaryWarstwy.Name = "lblWymiaryWarstwy";
            this.lblWymiaryWarstwy.Size = new System.Drawing.Size(91, 13);
            this.lblWymiaryWarstwy.TabIndex = 7;
            this.lblWymiaryWarstwy.Text = "Wymiary warstwy:";
            // 
            // txtWysokosc
            // 
            this.txtWysokosc.Location = new System.Drawing.Point(247, 42);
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
            this.label4.Location = new System.Drawing.Point(229, 49);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(12, 13);
            this.label4.TabIndex = 9;
            this.label4.Text = "x";
            // 
            // EditRasterForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(468, 114);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtWysokosc);
            this.Controls.Add(this.lblWymiaryWarstwy);
            this.Controls.Add(this.txtSzerokosc);
            this.Controls.Add(this.txtNazwa);
            this.Controls.Add(this.lblNazwaWarstwy);
            this.Controls.Add(this.btnZatwierdz);
            this.Controls.Add(this.btnAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditRasterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Właściwości rastra";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
       
    }
}
