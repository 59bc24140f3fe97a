namespace ABStandardGraphicFilters
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CyneRa;

    /// <summary>
    /// Dialog filtra "Jasność / Kontrast": dwa suwaki -100..100 (na początku 0); każda zmiana
    /// odświeża podgląd zmniejszonego obrazu.
    /// </summary>
    public class BrightnessContrastForm : Form
    {
        private Label label2;
        private Label lblJasnosc;
        private TrackBar trackBar1;
        private Label label3;
        private Label lblKontrast;
        private TrackBar trackBar2;
        private PictureBox pctImage;
        private Panel panImage;
        private Button btnZatwierdz;
        private Button btnAnuluj;
        private BrightnessContrastFilter fParent;
        private Bitmap fPicture;
        private Bitmap fPictureDisp;
        private LocalizationManager lmgr;

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.lblJasnosc = new Label();
            this.trackBar1 = new TrackBar();
            this.label3 = new Label();
            this.lblKontrast = new Label();
            this.trackBar2 = new TrackBar();
            this.pctImage = new PictureBox();
            this.panImage = new Panel();
            this.btnZatwierdz = new Button();
            this.btnAnuluj = new Button();
            //label2
            this.label2.Location = new Point(424, 16);
            this.label2.Size = new Size(56, 16);
            this.label2.Text = "0";
            this.label2.TextAlign = ContentAlignment.TopRight;
            //lblJasnosc
            this.lblJasnosc.Location = new Point(272, 16);
            this.lblJasnosc.Size = new Size(152, 16);
            this.lblJasnosc.Text = "Jasność:";
            //trackBar1
            this.trackBar1.Location = new Point(264, 32);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Minimum = (-100);
            this.trackBar1.Size = new Size(232, 45);
            this.trackBar1.TickFrequency = 100;
            this.trackBar1.TickStyle = TickStyle.TopLeft;
            this.trackBar1.Scroll += new EventHandler(this.trackBar_Scroll);
            //label3
            this.label3.Location = new Point(424, 72);
            this.label3.Size = new Size(56, 16);
            this.label3.Text = "0";
            this.label3.TextAlign = ContentAlignment.TopRight;
            //lblKontrast
            this.lblKontrast.Location = new Point(272, 72);
            this.lblKontrast.Size = new Size(152, 16);
            this.lblKontrast.Text = "Kontrast:";
            //trackBar2
            this.trackBar2.Location = new Point(264, 88);
            this.trackBar2.Maximum = 100;
            this.trackBar2.Minimum = (-100);
            this.trackBar2.Size = new Size(232, 45);
            this.trackBar2.TickFrequency = 100;
            this.trackBar2.TickStyle = TickStyle.TopLeft;
            this.trackBar2.Scroll += new EventHandler(this.trackBar_Scroll);
            //pctImage
            this.pctImage.Dock = DockStyle.Fill;
            this.pctImage.SizeMode = PictureBoxSizeMode.CenterImage;
            //panImage
            this.panImage.BorderStyle = BorderStyle.Fixed3D;
            this.panImage.Controls.Add(pctImage);
            this.panImage.Location = new Point(8, 8);
            this.panImage.Size = new Size(254, 254);
            //btnZatwierdz
            this.btnZatwierdz.FlatStyle = FlatStyle.System;
            this.btnZatwierdz.Location = new Point(338, 266);
            this.btnZatwierdz.Size = new Size(75, 23);
            this.btnZatwierdz.Text = "Zatwierdź";
            this.btnZatwierdz.Click += new EventHandler(this.btnZatwierdz_Click);
            //btnAnuluj
            this.btnAnuluj.FlatStyle = FlatStyle.System;
            this.btnAnuluj.Location = new Point(418, 266);
            this.btnAnuluj.Size = new Size(75, 23);
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.Click += new EventHandler(this.btnAnuluj_Click);
            //Set form properties
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(498, 296);
            this.Controls.Add(label2);
            this.Controls.Add(lblJasnosc);
            this.Controls.Add(trackBar1);
            this.Controls.Add(label3);
            this.Controls.Add(lblKontrast);
            this.Controls.Add(trackBar2);
            this.Controls.Add(panImage);
            this.Controls.Add(btnZatwierdz);
            this.Controls.Add(btnAnuluj);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BrightnessContrastForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Jasność / Kontrast";
        }

        public BrightnessContrastForm(BrightnessContrastFilter Parent, Bitmap PicturePreview)
        {
            InitializeComponent();
            lmgr = LocalizationManager.Instance;
            LoadLanguage();
            this.fParent = Parent;
            this.fPicture = PicturePreview;
            SetFilter();
        }

        private void LoadLanguage()
        {
            Text = lmgr.GetValue("ImageFilters", "BrightnessContrast", "Jasność / Kontrast");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            lblJasnosc.Text = lmgr.GetValue("ImageFilters", "Brightness", "Jasność") + ":";
            lblKontrast.Text = lmgr.GetValue("ImageFilters", "Contrast", "Kontrast") + ":";
        }

        public double Jasnosc
        {
            get { return trackBar1.Value; }
        }

        public double Kontrast
        {
            get { return trackBar2.Value; }
        }

        private void SetFilter()
        {
            fParent.FilterImage(fPicture, out fPictureDisp, null, Jasnosc, Kontrast);
            pctImage.Image = fPictureDisp;
            label2.Text = Jasnosc.ToString();
            label3.Text = Kontrast.ToString();
        }

        private void btnZatwierdz_Click(object sender, EventArgs e)
        {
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
    }
}
