/*
 * Shows a modal tool window where the user chooses how much to cut from each of the four edges of
 * an image, and previews the result. Four trackbars, each ranging 0 to 100, feed the ZLewej,
 * ZPrawej, ZGory and ZDolu properties. Every Scroll event reruns SetFilter, which asks the owning
 * CropImageFilter for a new preview built from the unchanged source bitmap and shows it. The two
 * buttons only set DialogResult, so the caller reads the four properties once ShowDialog returns
 * OK.
 */
using System;
using System.Windows.Forms;
using IxroVio;
using System.Drawing.Imaging;
using System.Drawing;
using IxroVio.GraphicFilters;

namespace ABStandardGraphicFilters
{
    public class CropImageForm : System.Windows.Forms.Form
    {
        #region Kod wygenerowany przez Kreatora składników Windows Forms

        private System.ComponentModel.IContainer components;

        #region Deklaracje zmiennych do kreatora

        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lblZDolu;
        private System.Windows.Forms.TrackBar trackBar4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label lblZGory;
        private System.Windows.Forms.TrackBar trackBar3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label lblZPrawej;
        private System.Windows.Forms.TrackBar trackBar2;
        private System.Windows.Forms.PictureBox pctImage;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblZLewej;
        private System.Windows.Forms.TrackBar trackBar1;
        private System.Windows.Forms.Panel panImage;
        private System.Windows.Forms.Button btnZatwierdz;
        private System.Windows.Forms.Button btnAnuluj;
        #endregion

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Generowanie metody komponentu

        private void InitializeComponent()
        {
            this.label7 = new System.Windows.Forms.Label();
            this.lblZDolu = new System.Windows.Forms.Label();
            this.trackBar4 = new System.Windows.Forms.TrackBar();
            this.label5 = new System.Windows.Forms.Label();
            this.lblZGory = new System.Windows.Forms.Label();
            this.trackBar3 = new System.Windows.Forms.TrackBar();
            this.label3 = new System.Windows.Forms.Label();
            this.lblZPrawej = new System.Windows.Forms.Label();
            this.trackBar2 = new System.Windows.Forms.TrackBar();
            this.pctImage = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.lblZLewej = new System.Windows.Forms.Label();
            this.trackBar1 = new System.Windows.Forms.TrackBar();
            this.panImage = new System.Windows.Forms.Panel();
            this.btnZatwierdz = new System.Windows.Forms.Button();
            this.btnAnuluj = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctImage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
            this.panImage.SuspendLayout();
            this.SuspendLayout();
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(424, 184);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(56, 16);
            this.label7.TabIndex = 29;
            this.label7.Text = "0";
            this.label7.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblZDolu
            // 
            this.lblZDolu.Location = new System.Drawing.Point(272, 184);
            this.lblZDolu.Name = "lblZDolu";
            this.lblZDolu.Size = new System.Drawing.Size(144, 16);
            this.lblZDolu.TabIndex = 28;
            this.lblZDolu.Text = "Dół:";
            // 
            // trackBar4
            // 
            this.trackBar4.Location = new System.Drawing.Point(264, 200);
            this.trackBar4.Maximum = 100;
            this.trackBar4.Name = "trackBar4";
            this.trackBar4.Size = new System.Drawing.Size(232, 45);
            this.trackBar4.TabIndex = 27;
            this.trackBar4.TickFrequency = 50;
            this.trackBar4.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBar4.Scroll += new System.EventHandler(this.trackBar_Scroll);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(424, 128);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(56, 16);
            this.label5.TabIndex = 26;
            this.label5.Text = "0";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblZGory
            // 
            this.lblZGory.Location = new System.Drawing.Point(272, 128);
            this.lblZGory.Name = "lblZGory";
            this.lblZGory.Size = new System.Drawing.Size(144, 16);
            this.lblZGory.TabIndex = 25;
            this.lblZGory.Text = "Góra:";
            // 
            // trackBar3
            // 
            this.trackBar3.Location = new System.Drawing.Point(264, 144);
            this.trackBar3.Maximum = 100;
            this.trackBar3.Name = "trackBar3";
            this.trackBar3.Size = new System.Drawing.Size(232, 45);
            this.trackBar3.TabIndex = 24;
            this.trackBar3.TickFrequency = 50;
            this.trackBar3.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBar3.Scroll += new System.EventHandler(this.trackBar_Scroll);
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(424, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(56, 16);
            this.label3.TabIndex = 23;
            this.label3.Text = "0";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblZPrawej
            // 
            this.lblZPrawej.Location = new System.Drawing.Point(272, 72);
            this.lblZPrawej.Name = "lblZPrawej";
            this.lblZPrawej.Size = new System.Drawing.Size(144, 16);
            this.lblZPrawej.TabIndex = 22;
            this.lblZPrawej.Text = "Prawa:";
            // 
            // trackBar2
            // 
            this.trackBar2.Location = new System.Drawing.Point(264, 88);
            this.trackBar2.Maximum = 100;
            this.trackBar2.Name = "trackBar2";
            this.trackBar2.Size = new System.Drawing.Size(232, 45);
            this.trackBar2.TabIndex = 21;
            this.trackBar2.TickFrequency = 50;
            this.trackBar2.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBar2.Scroll += new System.EventHandler(this.trackBar_Scroll);
            // 
            // pctImage
            // 
            this.pctImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pctImage.Location = new System.Drawing.Point(0, 0);
            this.pctImage.Name = "pctImage";
            this.pctImage.Size = new System.Drawing.Size(250, 250);
            this.pctImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pctImage.TabIndex = 0;
            this.pctImage.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(424, 16);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(56, 16);
            this.label2.TabIndex = 20;
            this.label2.Text = "0";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblZLewej
            // 
            this.lblZLewej.Location = new System.Drawing.Point(272, 16);
            this.lblZLewej.Name = "lblZLewej";
            this.lblZLewej.Size = new System.Drawing.Size(144, 16);
            this.lblZLewej.TabIndex = 19;
            this.lblZLewej.Text = "Lewa:";
            // 
            // trackBar1
            // 
            this.trackBar1.Location = new System.Drawing.Point(264, 32);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new System.Drawing.Size(232, 45);
            this.trackBar1.TabIndex = 18;
            this.trackBar1.TickFrequency = 50;
            this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
            this.trackBar1.Scroll += new System.EventHandler(this.trackBar_Scroll);
            // 
            // panImage
            // 
            this.panImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panImage.Controls.Add(this.pctImage);
            this.panImage.Location = new System.Drawing.Point(8, 8);
            this.panImage.Name = "panImage";
            this.panImage.Size = new System.Drawing.Size(254, 254);
            this.panImage.TabIndex = 17;
            // 
            // btnZatwierdz
            // 
            this.btnZatwierdz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnZatwierdz.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnZatwierdz.Location = new System.Drawing.Point(338, 266);
            this.btnZatwierdz.Name = "btnZatwierdz";
            this.btnZatwierdz.Size = new System.Drawing.Size(75, 23);
            this.btnZatwierdz.TabIndex = 16;
            this.btnZatwierdz.Text = "Zatwierdź";
            this.btnZatwierdz.Click += new System.EventHandler(this.btnZatwierdz_Click);
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAnuluj.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAnuluj.Location = new System.Drawing.Point(418, 266);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
            this.btnAnuluj.TabIndex = 15;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
            // 
            // CropImageForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(498, 296);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.lblZDolu);
            this.Controls.Add(this.trackBar4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.lblZGory);
            this.Controls.Add(this.trackBar3);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.lblZPrawej);
            this.Controls.Add(this.trackBar2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblZLewej);
            this.Controls.Add(this.trackBar1);
            this.Controls.Add(this.panImage);
            this.Controls.Add(this.btnZatwierdz);
            this.Controls.Add(this.btnAnuluj);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CropImageForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Przytnij obraz";
            ((System.ComponentModel.ISupportInitialize)(this.trackBar4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pctImage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
            this.panImage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion

        private CropImageFilter fParent;
        /// <summary>
        /// Source preview handed in by the caller; every preview is rebuilt from it, and this form
        /// never disposes it.
        /// </summary>
        private Bitmap fPicture;
        /// <summary>
        /// Preview currently shown, produced by FilterImage; SetFilter replaces it on each call and
        /// disposes the one it replaces.
        /// </summary>
        private Bitmap fPictureDisp;
        private CyneRa.LocalizationManager lmgr;

        /// <summary>
        /// fParent and fPicture must be assigned before SetFilter runs, because it uses both to
        /// render the first preview with all four trackbars at their initial value of 0.
        /// </summary>
        public CropImageForm(CropImageFilter Parent, Bitmap PicturePreview)
        {
            //Domyślne metody kreatora - nie ruszać
            InitializeComponent();

            //Ładowanie słownika językowego
            lmgr = CyneRa.LocalizationManager.Instance;
            LoadLanguage();

            //Inicjalizacja
            fParent = Parent;
            fPicture = PicturePreview;

            SetFilter();
        }
        
        /// <summary>
        /// Each lookup passes the designer's Polish text as the third argument, and the four side
        /// labels get a colon appended here.
        /// </summary>
        private void LoadLanguage()
        {
            this.Text = lmgr.GetValue("ImageFilters", "CropImage", "Przytnij obraz");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            lblZLewej.Text = lmgr.GetValue("ImageFilters", "Left", "Lewa") + ":";
            lblZPrawej.Text = lmgr.GetValue("ImageFilters", "Right", "Prawa") + ":";
            lblZGory.Text = lmgr.GetValue("ImageFilters", "Top", "Góra") + ":";
            lblZDolu.Text = lmgr.GetValue("ImageFilters", "Bottom", "Dół") + ":";
        }
        #region Własności

        /// <summary>
        /// Odczytuje procentowo z którego % paska zacząć wycinać od lewej krawędzi.
        /// </summary>
        public double ZLewej
        {
            // Returns the trackbar's integer position, from 0 to 100, widened to double; the other
            // three properties work the same way on their own trackbars.
            get
            {
                return trackBar1.Value;
            }
        }

        /// <summary>
        /// Odczytuje procentowo z którego % paska zacząć wycinać od prawej krawędzi.
        /// </summary>
        public double ZPrawej
        {
            get
            {
                return trackBar2.Value;
            }
        }

        /// <summary>
        /// Odczytuje procentowo z którego % paska zacząć wycinać od góry.
        /// </summary>
        public double ZGory
        {
            get
            {
                return trackBar3.Value;
            }
        }

        /// <summary>
        /// Odczytuje procentowo z którego % paska zacząć wycinać od dołu.
        /// </summary>
        public double ZDolu
        {
            get
            {
                return trackBar4.Value;
            }
        }
        #endregion

        /// <summary>
        /// Nakłada filtr na obrazek w celu podglądu.
        /// </summary>
        private void SetFilter()
        {
            // The old bitmap is held and disposed only after pctImage shows the new one, so the
            // picture box never paints a disposed image.
            Bitmap Poprzedni = fPictureDisp;
            fParent.FilterImage(fPicture, out fPictureDisp, ZLewej, ZPrawej, ZGory, ZDolu);
            pctImage.Image = fPictureDisp;
            if (Poprzedni != null) Poprzedni.Dispose();
            // label2, label3, label5 and label7 echo the left, right, top and bottom values next
            // to their trackbars.
            label2.Text = ZLewej.ToString();
            label3.Text = ZPrawej.ToString();
            label5.Text = ZGory.ToString();
            label7.Text = ZDolu.ToString();
        }

        #region Zdarzenia

        private void btnZatwierdz_Click(object sender, System.EventArgs e)
        {
            // On a modal form, setting DialogResult closes it and makes ShowDialog return this
            // value; btnAnuluj does the same with Cancel.
            DialogResult = DialogResult.OK;
        }

        private void btnAnuluj_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// All four trackbars share this handler, so moving any of them rebuilds the whole preview.
        /// </summary>
        private void trackBar_Scroll(object sender, System.EventArgs e)
        {
            SetFilter();
        }
        #endregion
    }
}
