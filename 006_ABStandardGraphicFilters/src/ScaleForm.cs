namespace ABStandardGraphicFilters
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using CyneRa;

    /// <summary>
    /// Filtr z suwakiem skali: FilterImage filtrów BlurFilter, SharpenFilter i EmbossFilter.
    /// </summary>
    internal delegate void ScaleFilterHandler(Bitmap PictureIn, Rectangle CropRectangle, Size PictureOutSize, out Bitmap PictureOut, IxroVio.ProgressHandler ProgressHandler, double Skala);

    /// <summary>
    /// Dialog filtra ze skalą (rozmycie, wyostrzenie, płaskorzeźba): suwak skali (0..100, na
    /// początku 50). Podgląd pokazuje środkowy fragment obrazu (najwyżej 250x250) w skali 1:1 i
    /// odświeża się przy każdej zmianie.
    /// </summary>
    public class ScaleForm : Form
    {
        private Label label2;
        private Label lblSkala;
        private TrackBar trackBar1;
        private PictureBox pctImage;
        private Panel panImage;
        private Button btnZatwierdz;
        private Button btnAnuluj;
        private ScaleFilterHandler fFilter;
        private string fNameKey;
        private string fNameDefault;
        private Bitmap fPicture;
        private Bitmap fPictureDisp;
        private Rectangle fPodglad;
        private LocalizationManager lmgr;

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.lblSkala = new Label();
            this.trackBar1 = new TrackBar();
            this.pctImage = new PictureBox();
            this.panImage = new Panel();
            this.btnZatwierdz = new Button();
            this.btnAnuluj = new Button();
            //label2
            this.label2.Location = new Point(424, 16);
            this.label2.Size = new Size(56, 16);
            this.label2.Text = "50";
            this.label2.TextAlign = ContentAlignment.TopRight;
            //lblSkala
            this.lblSkala.Location = new Point(272, 16);
            this.lblSkala.Size = new Size(152, 16);
            this.lblSkala.Text = "Skala:";
            //trackBar1
            this.trackBar1.Location = new Point(264, 32);
            this.trackBar1.Maximum = 100;
            this.trackBar1.Size = new Size(232, 45);
            this.trackBar1.TickFrequency = 50;
            this.trackBar1.TickStyle = TickStyle.TopLeft;
            this.trackBar1.Value = 50;
            this.trackBar1.Scroll += new EventHandler(this.trackBar_Scroll);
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
            this.Controls.Add(lblSkala);
            this.Controls.Add(trackBar1);
            this.Controls.Add(panImage);
            this.Controls.Add(btnZatwierdz);
            this.Controls.Add(btnAnuluj);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        internal ScaleForm(Bitmap Picture, ScaleFilterHandler Filter, string NameKey, string NameDefault)
        {
            InitializeComponent();
            lmgr = LocalizationManager.Instance;
            this.fNameKey = NameKey;
            this.fNameDefault = NameDefault;
            LoadLanguage();
            this.fFilter = Filter;
            this.fPicture = Picture;
            int Szer = Math.Min(Picture.Width, 250);
            int Wys = Math.Min(Picture.Height, 250);
            this.fPodglad = new Rectangle((Picture.Width - Szer) / 2, (Picture.Height - Wys) / 2, Szer, Wys);
            SetFilter();
        }

        private void LoadLanguage()
        {
            Text = lmgr.GetValue("ImageFilters", fNameKey, fNameDefault);
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            lblSkala.Text = lmgr.GetValue("ImageFilters", "Scale", "Skala") + ":";
        }

        public double Skala
        {
            get { return trackBar1.Value; }
        }

        private void SetFilter()
        {
            fFilter(fPicture, fPodglad, fPodglad.Size, out fPictureDisp, null, Skala);
            pctImage.Image = fPictureDisp;
            label2.Text = Skala.ToString();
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

namespace ABStandardGraphicFilters
{
    using System.Drawing;

    /// <summary>
    /// Dialog filtra "Rozmyj obraz".
    /// </summary>
    public class BlurForm : ScaleForm
    {
        public BlurForm(BlurFilter Parent, Bitmap Picture) : base(Picture, Parent.FilterImage, "Blur", "Rozmyj obraz") { }
    }

    /// <summary>
    /// Dialog filtra "Wyostrz obraz".
    /// </summary>
    public class SharpenForm : ScaleForm
    {
        public SharpenForm(SharpenFilter Parent, Bitmap Picture) : base(Picture, Parent.FilterImage, "Sharpen", "Wyostrz obraz") { }
    }

    /// <summary>
    /// Dialog filtra "Płaskorzeźba".
    /// </summary>
    public class EmbossForm : ScaleForm
    {
        public EmbossForm(EmbossFilter Parent, Bitmap Picture) : base(Picture, Parent.FilterImage, "Emboss", "Płaskorzeźba") { }
    }
}
