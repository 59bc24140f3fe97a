namespace ABStandardGraphicFilters
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CyneRa;

    /// <summary>
    /// Dialog filtra "Odcień / Nasycenie": odcień -180..180 stopni, nasycenie i jasność -100..100
    /// (na początku 0); każda zmiana odświeża podgląd zmniejszonego obrazu.
    /// </summary>
    public class HueSaturationForm : Form
    {
        private Label label2;
        private Label lblOdcien;
        private TrackBar trackBar1;
        private Label label3;
        private Label lblNasycenie;
        private TrackBar trackBar2;
        private Label label5;
        private Label lblJasnosc;
        private TrackBar trackBar3;
        private PictureBox pctImage;
        private Panel panImage;
        private Button btnZatwierdz;
        private Button btnAnuluj;
        private HueSaturationFilter fParent;
        private Bitmap fPicture;
        private Bitmap fPictureDisp;
        private LocalizationManager lmgr;

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.lblOdcien = new Label();
            this.trackBar1 = new TrackBar();
            this.label3 = new Label();
            this.lblNasycenie = new Label();
            this.trackBar2 = new TrackBar();
            this.label5 = new Label();
            this.lblJasnosc = new Label();
            this.trackBar3 = new TrackBar();
            this.pctImage = new PictureBox();
            this.panImage = new Panel();
            this.btnZatwierdz = new Button();
            this.btnAnuluj = new Button();
            //label2
            this.label2.Location = new Point(424, 16);
            this.label2.Size = new Size(56, 16);
            this.label2.Text = "0";
            this.label2.TextAlign = ContentAlignment.TopRight;
            //lblOdcien
            this.lblOdcien.Location = new Point(272, 16);
            this.lblOdcien.Size = new Size(152, 16);
            this.lblOdcien.Text = "Odcień:";
            //trackBar1
            this.trackBar1.Location = new Point(264, 32);
            this.trackBar1.Maximum = 180;
            this.trackBar1.Minimum = (-180);
            this.trackBar1.Size = new Size(232, 45);
            this.trackBar1.TickFrequency = 180;
            this.trackBar1.TickStyle = TickStyle.TopLeft;
            this.trackBar1.Scroll += new EventHandler(this.trackBar_Scroll);
            //label3
            this.label3.Location = new Point(424, 72);
            this.label3.Size = new Size(56, 16);
            this.label3.Text = "0";
            this.label3.TextAlign = ContentAlignment.TopRight;
            //lblNasycenie
            this.lblNasycenie.Location = new Point(272, 72);
            this.lblNasycenie.Size = new Size(152, 16);
            this.lblNasycenie.Text = "Nasycenie:";
            //trackBar2
            this.trackBar2.Location = new Point(264, 88);
            this.trackBar2.Maximum = 100;
            this.trackBar2.Minimum = (-100);
            this.trackBar2.Size = new Size(232, 45);
            this.trackBar2.TickFrequency = 100;
            this.trackBar2.TickStyle = TickStyle.TopLeft;
            this.trackBar2.Scroll += new EventHandler(this.trackBar_Scroll);
            //label5
            this.label5.Location = new Point(424, 128);
            this.label5.Size = new Size(56, 16);
            this.label5.Text = "0";
            this.label5.TextAlign = ContentAlignment.TopRight;
            //lblJasnosc
            this.lblJasnosc.Location = new Point(272, 128);
            this.lblJasnosc.Size = new Size(152, 16);
            this.lblJasnosc.Text = "Jasność:";
            //trackBar3
            this.trackBar3.Location = new Point(264, 144);
            this.trackBar3.Maximum = 100;
            this.trackBar3.Minimum = (-100);
            this.trackBar3.Size = new Size(232, 45);
            this.trackBar3.TickFrequency = 100;
            this.trackBar3.TickStyle = TickStyle.TopLeft;
            this.trackBar3.Scroll += new EventHandler(this.trackBar_Scroll);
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
            this.Controls.Add(lblOdcien);
            this.Controls.Add(trackBar1);
            this.Controls.Add(label3);
            this.Controls.Add(lblNasycenie);
            this.Controls.Add(trackBar2);
            this.Controls.Add(label5);
            this.Controls.Add(lblJasnosc);
            this.Controls.Add(trackBar3);
            this.Controls.Add(panImage);
            this.Controls.Add(btnZatwierdz);
            this.Controls.Add(btnAnuluj);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "HueSaturationForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Odcień / Nasycenie";
        }

        public HueSaturationForm(HueSaturationFilter Parent, Bitmap PicturePreview)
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
            Text = lmgr.GetValue("ImageFilters", "HueSaturation", "Odcień / Nasycenie");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            lblOdcien.Text = lmgr.GetValue("ImageFilters", "Hue", "Odcień") + ":";
            lblNasycenie.Text = lmgr.GetValue("ImageFilters", "Saturation", "Nasycenie") + ":";
            lblJasnosc.Text = lmgr.GetValue("ImageFilters", "Brightness", "Jasność") + ":";
        }

        public double Odcien
        {
            get { return trackBar1.Value; }
        }

        public double Nasycenie
        {
            get { return trackBar2.Value; }
        }

        public double Jasnosc
        {
            get { return trackBar3.Value; }
        }

        private void SetFilter()
        {
            fParent.FilterImage(fPicture, out fPictureDisp, null, Odcien, Nasycenie, Jasnosc);
            pctImage.Image = fPictureDisp;
            label2.Text = Odcien.ToString();
            label3.Text = Nasycenie.ToString();
            label5.Text = Jasnosc.ToString();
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
