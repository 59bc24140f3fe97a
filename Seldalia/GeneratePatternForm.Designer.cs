using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ABDesktopControls;

namespace Seldalia
{
	/// <summary>
	/// Description of GeneratePatternForm.
	/// </summary>
	partial class GeneratePatternForm
    {
        /// <summary>
        /// Must run before LoadLanguage and SetButtons; the confirm button starts disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAnuluj = new System.Windows.Forms.Button();
            this.btnZatwierdz = new System.Windows.Forms.Button();
            this.tcZakladki = new System.Windows.Forms.TabControl();
            this.tpPodstawowe = new System.Windows.Forms.TabPage();
            this.sizeControl = new ABDesktopControls.SelectPatternSizeControl();
            this.grbNici = new System.Windows.Forms.GroupBox();
            this.selectPalette = new ABDesktopControls.SelectPaletteControl();
            this.lblZestaw = new System.Windows.Forms.Label();
            this.txtLKolorow = new System.Windows.Forms.TextBox();
            this.lblMaxLiczbakolorow = new System.Windows.Forms.Label();
            this.tpZaawansowane = new System.Windows.Forms.TabPage();
            this.grbOpcjeZaawansowane = new System.Windows.Forms.GroupBox();
            this.lblDithering = new System.Windows.Forms.Label();
            this.cmbDithering = new System.Windows.Forms.ComboBox();
            this.cmbAlgorytm = new System.Windows.Forms.ComboBox();
            this.lblAlgorytm = new System.Windows.Forms.Label();
            this.tcZakladki.SuspendLayout();
            this.tpPodstawowe.SuspendLayout();
            this.grbNici.SuspendLayout();
            this.tpZaawansowane.SuspendLayout();
            this.grbOpcjeZaawansowane.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.Location = new System.Drawing.Point(385, 552);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 1;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // btnZatwierdz
            // 
            this.btnZatwierdz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZatwierdz.Enabled = false;
            this.btnZatwierdz.Location = new System.Drawing.Point(304, 552);
            this.btnZatwierdz.Name = "btnZatwierdz";
            this.btnZatwierdz.Size = new System.Drawing.Size(75, 23);
            this.btnZatwierdz.TabIndex = 0;
            this.btnZatwierdz.Text = "Zatwierdź";
            this.btnZatwierdz.UseVisualStyleBackColor = true;
            this.btnZatwierdz.Click += new System.EventHandler(this.btnZatwierdz_Click);
            // 
            // tcZakladki
            // 
            this.tcZakladki.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tcZakladki.Controls.Add(this.tpPodstawowe);
            this.tcZakladki.Controls.Add(this.tpZaawansowane);
            this.tcZakladki.Location = new System.Drawing.Point(12, 12);
            this.tcZakladki.Name = "tcZakladki";
            this.tcZakladki.SelectedIndex = 0;
            this.tcZakladki.Size = new System.Drawing.Size(448, 534);
            this.tcZakladki.TabIndex = 2;
            // 
            // tpPodstawowe
            // 
            this.tpPodstawowe.Controls.Add(this.sizeControl);
            this.tpPodstawowe.Controls.Add(this.grbNici);
            this.tpPodstawowe.Location = new System.Drawing.Point(4, 22);
            this.tpPodstawowe.Name = "tpPodstawowe";
            this.tpPodstawowe.Padding = new System.Windows.Forms.Padding(3);
            this.tpPodstawowe.Size = new System.Drawing.Size(440, 508);
            this.tpPodstawowe.TabIndex = 0;
            this.tpPodstawowe.Text = "Podstawowe";
            this.tpPodstawowe.UseVisualStyleBackColor = true;
            // 
            // sizeControl
            // 
            this.sizeControl.ConstraintProportions = true;
            this.sizeControl.ConstraintProportionsAspectRatio = 1D;
            this.sizeControl.ConstraintProportionsVisible = true;
            this.sizeControl.Location = new System.Drawing.Point(6, 6);
            this.sizeControl.MinimumSize = new System.Drawing.Size(420, 275);
            this.sizeControl.Name = "sizeControl";
            this.sizeControl.PatternHeight = 100;
            this.sizeControl.PatternWidth = 100;
            this.sizeControl.Size = new System.Drawing.Size(428, 275);
            this.sizeControl.TabIndex = 2;
            this.sizeControl.ValueChange += new ABDesktopControls.ValueChangeEventHandler(this.sizeControl_ValueChange);
            // 
            // grbNici
            // 
            this.grbNici.Controls.Add(this.selectPalette);
            this.grbNici.Controls.Add(this.lblZestaw);
            this.grbNici.Controls.Add(this.txtLKolorow);
            this.grbNici.Controls.Add(this.lblMaxLiczbakolorow);
            this.grbNici.Location = new System.Drawing.Point(6, 287);
            this.grbNici.Name = "grbNici";
            this.grbNici.Size = new System.Drawing.Size(428, 215);
            this.grbNici.TabIndex = 1;
            this.grbNici.TabStop = false;
            this.grbNici.Text = "Nici";
            // 
            // selectPalette
            // 
            this.selectPalette.Location = new System.Drawing.Point(21, 81);
            this.selectPalette.Name = "selectPalette";
            this.selectPalette.Size = new System.Drawing.Size(387, 111);
            this.selectPalette.TabIndex = 10;
            this.selectPalette.PaletteChanged += new ABDesktopControls.SelectPaletteControlEventHandler(this.selectPalette_PaletteChanged);
            // 
            // lblZestaw
            // 
            this.lblZestaw.AutoSize = true;
            this.lblZestaw.Location = new System.Drawing.Point(18, 58);
            this.lblZestaw.Name = "lblZestaw";
            this.lblZestaw.Size = new System.Drawing.Size(45, 13);
            this.lblZestaw.TabIndex = 7;
            this.lblZestaw.Text = "Zestaw:";
            // 
            // txtLKolorow
            // 
            this.txtLKolorow.Location = new System.Drawing.Point(184, 24);
            this.txtLKolorow.Name = "txtLKolorow";
            this.txtLKolorow.Size = new System.Drawing.Size(78, 20);
            this.txtLKolorow.TabIndex = 6;
            this.txtLKolorow.TextChanged += new System.EventHandler(this.txtLKolorow_TextChanged);
            // 
            // lblMaxLiczbakolorow
            // 
            this.lblMaxLiczbakolorow.AutoSize = true;
            this.lblMaxLiczbakolorow.Location = new System.Drawing.Point(18, 27);
            this.lblMaxLiczbakolorow.Name = "lblMaxLiczbakolorow";
            this.lblMaxLiczbakolorow.Size = new System.Drawing.Size(139, 13);
            this.lblMaxLiczbakolorow.TabIndex = 3;
            this.lblMaxLiczbakolorow.Text = "Maksymalna liczba kolorów:";
            // 
            // tpZaawansowane
            // 
            this.tpZaawansowane.Controls.Add(this.grbOpcjeZaawansowane);
            this.tpZaawansowane.Location = new System.Drawing.Point(4, 22);
            this.tpZaawansowane.Name = "tpZaawansowane";
            this.tpZaawansowane.Padding = new System.Windows.Forms.Padding(3);
            this.tpZaawansowane.Size = new System.Drawing.Size(440, 508);
            this.tpZaawansowane.TabIndex = 1;
            this.tpZaawansowane.Text = "Zaawansowane";
            this.tpZaawansowane.UseVisualStyleBackColor = true;
            // 
            // grbOpcjeZaawansowane
            // 
            this.grbOpcjeZaawansowane.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grbOpcjeZaawansowane.Controls.Add(this.lblDithering);
            this.grbOpcjeZaawansowane.Controls.Add(this.cmbDithering);
            this.grbOpcjeZaawansowane.Controls.Add(this.cmbAlgorytm);
            this.grbOpcjeZaawansowane.Controls.Add(this.lblAlgorytm);
            this.grbOpcjeZaawansowane.Location = new System.Drawing.Point(6, 6);
            this.grbOpcjeZaawansowane.Name = "grbOpcjeZaawansowane";
            this.grbOpcjeZaawansowane.Size = new System.Drawing.Size(428, 102);
            this.grbOpcjeZaawansowane.TabIndex = 0;
            this.grbOpcjeZaawansowane.TabStop = false;
            this.grbOpcjeZaawansowane.Text = "Opcje zaawansowane";
            // 
            // lblDithering
            // 
            this.lblDithering.AutoSize = true;
            this.lblDithering.Location = new System.Drawing.Point(18, 54);
            this.lblDithering.Name = "lblDithering";
            this.lblDithering.Size = new System.Drawing.Size(52, 13);
            this.lblDithering.TabIndex = 12;
            this.lblDithering.Text = "Dithering:";
            // 
            // cmbDithering
            // 
            this.cmbDithering.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDithering.FormattingEnabled = true;
            this.cmbDithering.Location = new System.Drawing.Point(184, 54);
            this.cmbDithering.Name = "cmbDithering";
            this.cmbDithering.Size = new System.Drawing.Size(217, 21);
            this.cmbDithering.TabIndex = 11;
            // 
            // cmbAlgorytm
            // 
            this.cmbAlgorytm.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbAlgorytm.FormattingEnabled = true;
            this.cmbAlgorytm.Location = new System.Drawing.Point(184, 27);
            this.cmbAlgorytm.Name = "cmbAlgorytm";
            this.cmbAlgorytm.Size = new System.Drawing.Size(217, 21);
            this.cmbAlgorytm.TabIndex = 10;
            // 
            // lblAlgorytm
            // 
            this.lblAlgorytm.AutoSize = true;
            this.lblAlgorytm.Location = new System.Drawing.Point(18, 27);
            this.lblAlgorytm.Name = "lblAlgorytm";
            this.lblAlgorytm.Size = new System.Drawing.Size(142, 13);
            this.lblAlgorytm.TabIndex = 4;
            this.lblAlgorytm.Text = "Algorytm dobierania kolorów:";
            // 
            // GeneratePatternForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(472, 587);
            this.Controls.Add(this.tcZakladki);
            this.Controls.Add(this.btnZatwierdz);
            this.Controls.Add(this.btnAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GeneratePatternForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Generuj wzór";
            this.tcZakladki.ResumeLayout(false);
            this.tpPodstawowe.ResumeLayout(false);
            this.grbNici.ResumeLayout(false);
            this.grbNici.PerformLayout();
            this.tpZaawansowane.ResumeLayout(false);
            this.grbOpcjeZaawansowane.ResumeLayout(false);
            this.grbOpcjeZaawansowane.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
