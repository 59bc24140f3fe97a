/*
 * Adjusts hue, saturation and brightness of a bitmap. Execute builds a small preview, shows
 * HueSaturationForm with it, and only if the dialog returns OK runs FilterImage on the full
 * picture with the form's Odcien, Nasycenie and Jasnosc values. FilterImage converts every pixel
 * of a clone from RGB to HSV, shifts or scales the components, and converts back. A null input, or
 * a cancelled dialog, returns false with PictureOut null.
 */
namespace ABStandardGraphicFilters
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using IxroVio.GraphicFilters;
          
    public unsafe class HueSaturationFilter : GraphicFilter
    {
        public override string NameLanguagePackage { get { return "ImageFilters"; } }
        public override string NameLanguageKey { get { return "HueSaturation"; } }
        public override string NameLanguageDefault { get { return "Odcień / Nasycenie"; } }
        public override ABGraphicFilterType FilterType { get { return ABGraphicFilterType.QualityAdjustmentFilter; } }

        public override bool Execute(Form OwnerForm, Bitmap PictureIn, out Bitmap PictureOut, IxroVio.ProgressHandler ProgressHandler)
        {
            PictureOut = null;
            if (PictureIn != null)
            {
                bool result = false;

                int width;
                int height;
                // Integer division makes this true whenever width is at least height. The longer
                // side then becomes 250 and the other keeps the ratio: 1000×600 gives 250×150. The
                // minimum of 1 keeps very thin images from collapsing to zero.
                if ((PictureIn.Width / PictureIn.Height) >= 1)
                {
                    width = 250;
                    height = Math.Max(1, (int)((double)width * PictureIn.Height / PictureIn.Width));
                }
                else
                {
                    height = 250;
                    width = Math.Max(1, (int)((double)height * PictureIn.Width / PictureIn.Height));
                }
                Bitmap PicturePreview = new Bitmap(PictureIn, new Size(width, height));
                
                HueSaturationForm form = new HueSaturationForm(this, PicturePreview);
                form.Owner = OwnerForm;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    if (ProgressHandler != null) { ProgressHandler(0); }
                    // Only the confirmed path filters the full-size image; the dialog itself only
                    // ever receives the preview.
                    FilterImage(PictureIn, out PictureOut, ProgressHandler, form.Odcien, form.Nasycenie, form.Jasnosc);
                    result = true;
                }
                // The form and preview are disposed on both paths, and 100 is reported even when
                // the dialog was cancelled.
                form.Dispose();
                PicturePreview.Dispose();

                if (ProgressHandler != null)
                {
                    ProgressHandler(100);
                }

                return result;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Works on a clone, so PictureIn is never modified and alpha passes through untouched.
        /// Odcien is added to the hue in degrees.
        /// </summary>
        internal void FilterImage(Bitmap PictureIn, out Bitmap PictureOut, IxroVio.ProgressHandler ProgressHandler, double Odcien, double Nasycenie, double Jasnosc)
        {
            PictureOut = (Bitmap)PictureIn.Clone();

            BitmapData dData = PictureOut.LockBits(new Rectangle(0, 0, PictureOut.Width, PictureOut.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            int dStride = dData.Stride;
            IntPtr dScan0 = dData.Scan0;
            byte* dPtr = (byte*)(void*)dScan0;

            double ns;

            double r, g, b, h = 0, s = 0, v = 0;

            int dPixelSize = 4;

            for (int dy = 0; dy < PictureOut.Height; dy++)
            {
                for (int dx = 0; dx < PictureOut.Width; dx++)
                {
                    int ddx = dx * dPixelSize;
                    byte* dPixel = dPtr + (dy * dStride) + ddx;

                    // In 32-bit ARGB memory the byte order is blue, green, red, so index 2 is red.
                    r = dPixel[2];
                    g = dPixel[1];
                    b = dPixel[0];

                    // Saturation scales exponentially: Nasycenie 100 doubles s, -100 halves it,
                    // and 0 leaves it unchanged.
                    ns = Math.Pow(2, Nasycenie / 100);

                    // Brightness, in hundredths, raises v and lowers s by the same amount. A grey
                    // has no hue, so its s stays 0. Both are clamped to 0..1.
                    double ccJ = Jasnosc / 100;

                    RGB2HSV(r, g, b, out h, out s, out v);
                    // A hue outside 0..360 is wrapped inside HSV2RGB, so 350 + 30 = 380 acts as
                    // 20.
                    h = h + Odcien;
                    if (s > 0) { s = s * ns - ccJ; }
                    v = v + ccJ;
                    if (s > 1) { s = 1; }
                    if (s < 0) { s = 0; }
                    if (v > 1) { v = 1; }
                    if (v < 0) { v = 0; }

                    HSV2RGB(h, s, v, out r, out g, out b);

                    // With s and v in 0..1 HSV2RGB stays within 0..255; clamping still keeps the
                    // byte casts from wrapping.
                    if (r < 0) { r = 0; }
                    if (r > 255) { r = 255; }
                    if (g < 0) { g = 0; }
                    if (g > 255) { g = 255; }
                    if (b < 0) { b = 0; }
                    if (b > 255) { b = 255; }
                    dPixel[0] = (byte)b;
                    dPixel[1] = (byte)g;
                    dPixel[2] = (byte)r;
                }

                if (ProgressHandler != null)
                {
                    double progress = ((double)dy / (double)PictureIn.Height) * 100;
                    ProgressHandler(progress);
                }
            }

            PictureOut.UnlockBits(dData);
        }

        /// <summary>
        /// Expects r, g, b in 0..255 and returns h in degrees 0..360, with s and v in 0..1. v is
        /// the largest channel and s is the spread relative to it. For pure red (255, 0, 0) this
        /// gives v 255, delta 255, s 1 and h 0, and v finally becomes 1.
        /// </summary>
        private void RGB2HSV(double r, double g, double b, out double h, out double s, out double v)
        {
            double min = Math.Min(Math.Min(r, g), b);
            double max = Math.Max(Math.Max(r, g), b);

            // stąd wynika V
            v = max;

            // różnica pomiędzy maksymalną i minimalną wartością
            double delta = max - min;

            // stąd wynika S
            if (v == 0)
            {
                s = 0;
            }
            else
            {
                s = delta / v;
            }

            // stąd wyznaczamy H
            if (s == 0)
            {
                h = 0.0;
            }
            else
            {
                // The largest channel picks the 120-degree sector, red at 0, green at 120 and blue
                // at 240. The other two channels set the offset within ±60 degrees.
                if (r == v) { h = 60.0 * (g - b) / delta; }
                else if (g == v) { h = 120 + 60.0 * (b - r) / delta; }
                else { h = 240 + 60.0 * (r - g) / delta; }

                if (h < 0.0) { h = h + 360.0; }
            }

            // h and s are ratios of raw values, so only v needs scaling to 0..1, and only at the
            // end.
            v = v / 255;
        }

        /// <summary>
        /// Inverse of RGB2HSV: takes s and v in 0..1 and returns channels in 0..255. When s is zero
        /// the colour is grey and hue is ignored.
        /// </summary>
        private void HSV2RGB(double h, double s, double v, out double r, out double g, out double b)
        {
            if (s == 0)
            {
                r = v;
                g = v;
                b = v;
            }
            else
            {
                double angle = h;
                if (angle < 0)
                {
                    while (angle < 0) { angle += 360; }
                }
                if (angle >= 360)
                {
                    while (angle >= 360) { angle -= 360; }
                }
                // The wrapped angle is split into a sector index 0..5 and a fraction within it.
                // For h = 90, angle is 1.5, so idx is 1 and fArg is 0.5.
                angle = angle / 60;

                int idx = (int)Math.Floor(angle);
                double fArg = angle - idx;

                double v1 = v * (1 - s);
                double v2 = v * (1 - s * fArg);
                double v3 = v * (1 - s * (1 - fArg));

                switch (idx)
                {
                    // For pure red, h 0, s 1 and v 1 give v1 0 and v3 0, so r, g, b are 1, 0, 0,
                    // which scales back to 255, 0, 0.
                    case 0: { r = v; g = v3; b = v1; break; }
                    case 1: { r = v2; g = v; b = v1; break; }
                    case 2: { r = v1; g = v; b = v3; break; }
                    case 3: { r = v1; g = v2; b = v; break; }
                    case 4: { r = v3; g = v1; b = v; break; }
                    case 5: { r = v; g = v1; b = v2; break; }
                    default: { r = v; g = v3; b = v1; break; }
                }
            }

            // Scaling applies to both the grey path and the hue path.
            r *= 255;
            g *= 255;
            b *= 255;
        }
    }
}
