/*
 * Dialog for an oval frame filter. It offers four sliders from -100 to 100 for width, height and
 * horizontal and vertical shift, plus a clickable panel whose background is the frame colour.
 * Every slider move or confirmed colour choice re-runs the parent filter's FilterImage on the
 * preview bitmap and shows the result. The public properties expose the current values as doubles.
 */
namespace ABStandardGraphicFilters
{
    using System;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Windows.Forms;
    using CyneRa;
    using IxroVio.GraphicFilters;

    public class OvalFrameForm : Form
    {
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Label lblKolorRamki;
        private Label label7;
        private Label lblPrzesPion;
        private TrackBar trackBar4;
        private Label label5;
        private Label lblPrzesPoz;
        private TrackBar trackBar3;
        private Label label3;
        private Label lblWysokosc;
        private TrackBar trackBar2;
        private PictureBox pctImage;
        private Label label2;
        private Label lblSzerokosc;
        private TrackBar trackBar1;
        private Panel panImage;
        private Button btnZatwierdz;
        private Button btnAnuluj;
        /// <summary>
        /// fParent renders the preview and fPicture is its input. fPictureDisp is the latest
        /// rendered result, owned and disposed by this form.
        /// </summary>
        private OvalFrameFilter fParent;
        private Bitmap fPicture;
        private Bitmap fPictureDisp;
        private LocalizationManager lmgr;
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            { components.Dispose(); }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            //Create all widgets
            this.panel1 = new Panel();
            this.lblKolorRamki = new Label();
            this.label7 = new Label();
            this.lblPrzesPion = new Label();
            this.trackBar4 = new TrackBar();
            this.label5 = new Label();
            this.lblPrzesPoz = new Label();
            this.trackBar3 = new TrackBar();
            this.label3 = new Label();
            this.lblWysokosc = new Label();
            this.trackBar2 = new TrackBar();
            this.pctImage = new PictureBox();
            this.label2 = new Label();
            this.lblSzerokosc = new Label();
            this.trackBar1 = new TrackBar();
            this.panImage = new Panel();
            this.btnZatwierdz = new Button();
            this.btnAnuluj = new Button();
            ((System.ComponentModel.ISupportInitialize)trackBar4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)trackBar3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)trackBar2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)pctImage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)trackBar1).BeginInit();
            panImage.SuspendLayout();
            this.SuspendLayout();
            //panel1
            this.panel1.BackColor = Color.White;
            this.panel1.BorderStyle = BorderStyle.FixedSingle;
            this.panel1.Location = new Point(136, 264);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(72, 24);
            this.panel1.TabIndex = 33;
            this.panel1.Click += new EventHandler(this.panel1_Click);
            //lblKolorRamki
            this.lblKolorRamki.Location = new Point(8, 268);
            this.lblKolorRamki.Name = "lblKolorRamki";
            this.lblKolorRamki.Size = new Size(112, 16);
            this.lblKolorRamki.TabIndex = 32;
            this.lblKolorRamki.Text = "Kolor ramki:";
            //label7
            this.label7.Location = new Point(424, 184);
            this.label7.Name = "label7";
            this.label7.Size = new Size(56, 16);
            this.label7.TabIndex = 31;
            this.label7.Text = "0";
            this.label7.TextAlign = ContentAlignment.TopRight;
            //lblPrzesPion
            this.lblPrzesPion.Location = new Point(272, 184);
            this.lblPrzesPion.Name = "lblPrzesPion";
            this.lblPrzesPion.Size = new Size(152, 16);
            this.lblPrzesPion.TabIndex = 30;
            this.lblPrzesPion.Text = "Przesunięcie pionowe:";
            //trackBar4
            this.trackBar4.Location = new Point(264, 200);
            this.trackBar4.Maximum = 100;
            this.trackBar4.Minimum = (-100);
            this.trackBar4.Name = "trackBar4";
            this.trackBar4.Size = new Size(232, 45);
            this.trackBar4.TabIndex = 29;
            this.trackBar4.TickFrequency = 100;
            this.trackBar4.TickStyle = TickStyle.TopLeft;
            this.trackBar4.Scroll += new EventHandler(this.trackBar_Scroll);
            //label5
            this.label5.Location = new Point(424, 128);
            this.label5.Name = "label5";
            this.label5.Size = new Size(56, 16);
            this.label5.TabIndex = 28;
            this.label5.Text = "0";
            this.label5.TextAlign = ContentAlignment.TopRight;
            //lblPrzesPoz
            this.lblPrzesPoz.Location = new Point(272, 128);
            this.lblPrzesPoz.Name = "lblPrzesPoz";
            this.lblPrzesPoz.Size = new Size(152, 16);
            this.lblPrzesPoz.TabIndex = 27;
            this.lblPrzesPoz.Text = "Przesunięcie poziome:";
            //trackBar3
            this.trackBar3.Location = new Point(264, 144);
            this.trackBar3.Maximum = 100;
            this.trackBar3.Minimum = (-100);
            this.trackBar3.Name = "trackBar3";
            this.trackBar3.Size = new Size(232, 45);
            this.trackBar3.TabIndex = 26;
            this.trackBar3.TickFrequency = 100;
            this.trackBar3.TickStyle = TickStyle.TopLeft;
            this.trackBar3.Scroll += new EventHandler(this.trackBar_Scroll);
            //label3
            this.label3.Location = new Point(424, 72);
            this.label3.Name = "label3";
            this.label3.Size = new Size(56, 16);
            this.label3.TabIndex = 25;
            this.label3.Text = "0";
            this.label3.TextAlign = ContentAlignment.TopRight;
            //lblWysokosc
            this.lblWysokosc.Location = new Point(272, 72);
            this.lblWysokosc.Name = "lblWysokosc";
            this.lblWysokosc.Size = new Size(152, 16);
            this.lblWysokosc.TabIndex = 24;
            this.lblWysokosc.Text = "Wysokość:";
            //trackBar2
            this.trackBar2.Location = new Point(264, 88);
            this.trackBar2.Maximum = 100;
            this.trackBar2.Minimum = (-100);
            this.trackBar2.Name = "trackBar2";
            this.trackBar2.Size = new Size(232, 45);
            this.trackBar2.TabIndex = 23;
            this.trackBar2.TickFrequency = 100;
            this.trackBar2.TickStyle = TickStyle.TopLeft;
            this.trackBar2.Scroll += new EventHandler(this.trackBar_Scroll);
            //pctImage
            this.pctImage.Dock = DockStyle.Fill;
            this.pctImage.Location = new Point(0, 0);
            this.pctImage.Name = "pctImage";
            this.pctImage.Size = new Size(250, 250);
            this.pctImage.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pctImage.TabIndex = 0;
            this.pctImage.TabStop = false;
            //label2
            this.label2.Location = new Point(424, 16);
            this.label2.Name = "label2";
            this.label2.Size = new Size(56, 16);
            this.label2.TabIndex = 22;
            this.label2.Text = "0";
            this.label2.TextAlign = ContentAlignment.TopRight;
            //lblSzerokosc
            this.lblSzerokosc.Location = new Point(272, 16);
            this.lblSzerokosc.Name = "lblSzerokosc";
            this.lblSzerokosc.Size = new Size(152, 16);
            this.lblSzerokosc.TabIndex = 21;
            this.lblSzerokosc.Text = "Szerokość:";
            //trackBar1
            this.trackBar1.Location = new Point(264, 32);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Minimum = (-100);
            this.trackBar1.Name = "trackBar1";
            this.trackBar1.Size = new Size(232, 45);
            this.trackBar1.TabIndex = 20;
            this.trackBar1.TickFrequency = 100;
            this.trackBar1.TickStyle = TickStyle.TopLeft;
            this.trackBar1.Scroll += new EventHandler(this.trackBar_Scroll);
            //panImage
            this.panImage.BorderStyle = BorderStyle.Fixed3D;
            this.panImage.Controls.Add(pctImage);
            this.panImage.Location = new Point(8, 8);
            this.panImage.Name = "panImage";
            this.panImage.Size = new Size(254, 254);
            this.panImage.TabIndex = 19;
            //btnZatwierdz
            this.btnZatwierdz.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnZatwierdz.FlatStyle = FlatStyle.System;
            this.btnZatwierdz.Location = new Point(338, 266);
            this.btnZatwierdz.Name = "btnZatwierdz";
            this.btnZatwierdz.Size = new Size(75, 23);
            this.btnZatwierdz.TabIndex = 18;
            this.btnZatwierdz.Text = "Zatwierdź";
            this.btnZatwierdz.Click += new EventHandler(this.btnZatwierdz_Click);
            //btnAnuluj
            this.btnAnuluj.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Right));
            this.btnAnuluj.FlatStyle = FlatStyle.System;
            this.btnAnuluj.Location = new Point(418, 266);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new Size(75, 23);
            this.btnAnuluj.TabIndex = 17;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.Click += new EventHandler(this.btnAnuluj_Click);
            //Set form properties
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(498, 296);
            //Add widgets to form
            this.Controls.Add(panel1);
            this.Controls.Add(lblKolorRamki);
            this.Controls.Add(label7);
            this.Controls.Add(lblPrzesPion);
            this.Controls.Add(trackBar4);
            this.Controls.Add(label5);
            this.Controls.Add(lblPrzesPoz);
            this.Controls.Add(trackBar3);
            this.Controls.Add(label3);
            this.Controls.Add(lblWysokosc);
            this.Controls.Add(trackBar2);
            this.Controls.Add(label2);
            this.Controls.Add(lblSzerokosc);
            this.Controls.Add(trackBar1);
            this.Controls.Add(panImage);
            this.Controls.Add(btnZatwierdz);
            this.Controls.Add(btnAnuluj);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OvalFrameForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Owalna ramka";
            ((System.ComponentModel.ISupportInitialize)trackBar4).EndInit();
            ((System.ComponentModel.ISupportInitialize)trackBar3).EndInit();
            ((System.ComponentModel.ISupportInitialize)trackBar2).EndInit();
            ((System.ComponentModel.ISupportInitialize)pctImage).EndInit();
            ((System.ComponentModel.ISupportInitialize)trackBar1).EndInit();
            panImage.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public OvalFrameForm(OvalFrameFilter Parent, Bitmap PicturePreview)
        {
            InitializeComponent();
            lmgr = LocalizationManager.Instance;
            LoadLanguage();
            // SetFilter uses fParent and fPicture, so both must be assigned before it runs.
            this.fParent = Parent;
            this.fPicture = PicturePreview;
            SetFilter();
        }

        private void LoadLanguage()
        {
            Text = lmgr.GetValue("ImageFilters", "OvalFrame", "Owalna ramka");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            lblSzerokosc.Text = lmgr.GetValue("ImageFilters", "Width", "Szerokość") + ":";
            lblWysokosc.Text = lmgr.GetValue("ImageFilters", "Height", "Wysokość") + ":";
            lblPrzesPoz.Text = lmgr.GetValue("ImageFilters", "HorizontalShift", "Przesunięcie poziome") + ":";
            lblPrzesPion.Text = lmgr.GetValue("ImageFilters", "VerticalShift", "Przesunięcie pionowe") + ":";
            lblKolorRamki.Text = lmgr.GetValue("ImageFilters", "FrameColor", "Kolor ramki") + ":";
        }

        public double Szerokosc
        {
            get { return trackBar1.Value; }
        }

        public double Wysokosc
        {
            get { return trackBar2.Value; }
        }

        public double PrzesuniecieX
        {
            get { return trackBar3.Value; }
        }

        public double PrzesuniecieY
        {
            get { return trackBar4.Value; }
        }

        public Color Kolor
        {
            get { return panel1.BackColor; }
        }

        private void SetFilter()
        {
            // The new image is shown before the previous one is disposed, so the PictureBox never
            // holds a disposed bitmap. On the first call there is no previous image.
            Bitmap Poprzedni = fPictureDisp;
            fParent.FilterImage(fPicture, out fPictureDisp, null, Szerokosc, Wysokosc, PrzesuniecieX, PrzesuniecieY, Kolor);
            pctImage.Image = fPictureDisp;
            if (Poprzedni != null) Poprzedni.Dispose();
            label2.Text = Szerokosc.ToString();
            label3.Text = Wysokosc.ToString();
            label5.Text = PrzesuniecieX.ToString();
            label7.Text = PrzesuniecieY.ToString();
        }

        private void btnZatwierdz_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it and returns this value from
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void trackBar_Scroll(object sender, EventArgs e)
        {
            SetFilter();
        }

        private void panel1_Click(object sender, EventArgs e)
        {
            // The colour and preview change only when the user confirms; cancelling leaves both as
            // they were.
            ColorDialog cd = new ColorDialog();
            cd.FullOpen = true;
            cd.Color = panel1.BackColor;
            if (cd.ShowDialog() == DialogResult.OK)
            {
                panel1.BackColor = cd.Color;
                SetFilter();
            }
            cd.Dispose();
        }
    }
}
