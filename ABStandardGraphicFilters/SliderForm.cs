/*
 * Base dialog for the slider filters. The constructor lays out the preview pane and buttons and
 * localises their texts; a derived constructor then adds sliders with AddSlider and calls
 * SetFilter once. Every user scroll of a slider calls SetFilter, which asks the derived Preview
 * for a new bitmap and refreshes the value labels. The buttons only set DialogResult, which ends
 * the modal ShowDialog.
 */
namespace ABStandardGraphicFilters
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using CyneRa;

    /// <summary>
    /// Dialog filtra w układzie OvalFrameForm: podgląd po lewej, po prawej suwaki dodane przez
    /// klasę pochodną (AddSlider), każdy z nazwą i bieżącą wartością. Każda zmiana odświeża podgląd.
    /// </summary>
    public abstract class SliderForm : Form
    {
        private PictureBox pctImage;
        private Panel panImage;
        private Button btnZatwierdz;
        private Button btnAnuluj;
        private List<TrackBar> fSuwaki = new List<TrackBar>();
        private List<Label> fWartosci = new List<Label>();
        private LocalizationManager lmgr;

        private void InitializeComponent()
        {
            this.pctImage = new PictureBox();
            this.panImage = new Panel();
            this.btnZatwierdz = new Button();
            this.btnAnuluj = new Button();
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
            this.btnZatwierdz.Click += new EventHandler(this.btnZatwierdz_Click);
            //btnAnuluj
            this.btnAnuluj.FlatStyle = FlatStyle.System;
            this.btnAnuluj.Location = new Point(418, 266);
            this.btnAnuluj.Size = new Size(75, 23);
            this.btnAnuluj.Click += new EventHandler(this.btnAnuluj_Click);
            //Set form properties
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(498, 296);
            this.Controls.Add(panImage);
            this.Controls.Add(btnZatwierdz);
            this.Controls.Add(btnAnuluj);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
        }

        internal SliderForm(string NameKey, string NameDefault)
        {
            InitializeComponent();
            lmgr = LocalizationManager.Instance;
            Text = lmgr.GetValue("ImageFilters", NameKey, NameDefault);
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
        }

        /// <summary>
        /// Dodaje pod poprzednim suwak Min..Max (na początku 0 lub Min) z nazwą z pakietu "ImageFilters".
        /// </summary>
        protected TrackBar AddSlider(string Key, string Default, int Min, int Max)
        {
            // Sliders stack 56 pixels apart in the right column, each with its name and value
            // labels above the bar. For example, the third slider (two before it) has its labels
            // at Y 128 and its bar at 144.
            int Y = 16 + 56 * fSuwaki.Count;
            Label lblNazwa = new Label();
            lblNazwa.Location = new Point(272, Y);
            lblNazwa.Size = new Size(152, 16);
            lblNazwa.Text = lmgr.GetValue("ImageFilters", Key, Default) + ":";
            Label lblWartosc = new Label();
            lblWartosc.Location = new Point(424, Y);
            lblWartosc.Size = new Size(56, 16);
            lblWartosc.TextAlign = ContentAlignment.TopRight;
            TrackBar trackBar = new TrackBar();
            trackBar.Location = new Point(264, Y + 16);
            trackBar.Minimum = Min;
            trackBar.Maximum = Max;
            trackBar.Size = new Size(232, 45);
            // The tick step is half the range, so ticks sit at both ends and in the middle;
            // -100..100 gives a step of 100.
            trackBar.TickFrequency = (Max - Min) / 2;
            trackBar.TickStyle = TickStyle.TopLeft;
            // Scroll fires only when the user moves a slider. A Value set in code therefore needs
            // its own SetFilter call.
            trackBar.Scroll += new EventHandler(this.trackBar_Scroll);
            this.Controls.Add(lblWartosc);
            this.Controls.Add(lblNazwa);
            this.Controls.Add(trackBar);
            fSuwaki.Add(trackBar);
            fWartosci.Add(lblWartosc);
            return trackBar;
        }

        /// <summary>
        /// Podgląd filtra dla bieżących wartości suwaków (bez obsługi postępu).
        /// </summary>
        protected abstract Bitmap Preview();

        protected void SetFilter()
        {
            Image Poprzedni = pctImage.Image;
            pctImage.Image = Preview();
            // The old image is disposed only after the PictureBox holds the new one, so it never
            // shows a disposed bitmap.
            if (Poprzedni != null) Poprzedni.Dispose();
            for (int i = 0; i < fSuwaki.Count; i++)
                fWartosci[i].Text = fSuwaki[i].Value.ToString();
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
