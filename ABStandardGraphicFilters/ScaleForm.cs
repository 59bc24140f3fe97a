namespace ABStandardGraphicFilters
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Filtr z suwakiem skali: FilterImage filtrów BlurFilter, SharpenFilter i EmbossFilter.
    /// </summary>
    internal delegate void ScaleFilterHandler(Bitmap PictureIn, Rectangle CropRectangle, Size PictureOutSize, out Bitmap PictureOut, IxroVio.ProgressHandler ProgressHandler, double Skala);

    /// <summary>
    /// Dialog filtra ze skalą (rozmycie, wyostrzenie, płaskorzeźba): suwak skali (0..100, na
    /// początku 50). Podgląd pokazuje środkowy fragment obrazu (najwyżej 250x250) w skali 1:1.
    /// </summary>
    public class ScaleForm : SliderForm
    {
        private TrackBar trackBar1;
        private ScaleFilterHandler fFilter;
        private Bitmap fPicture;
        private Rectangle fPodglad;

        internal ScaleForm(Bitmap Picture, ScaleFilterHandler Filter, string NameKey, string NameDefault) : base(NameKey, NameDefault)
        {
            this.fFilter = Filter;
            this.fPicture = Picture;
            int Szer = Math.Min(Picture.Width, 250);
            int Wys = Math.Min(Picture.Height, 250);
            this.fPodglad = new Rectangle((Picture.Width - Szer) / 2, (Picture.Height - Wys) / 2, Szer, Wys);
            trackBar1 = AddSlider("Scale", "Skala", 0, 100);
            trackBar1.Value = 50;
            SetFilter();
        }

        public double Skala
        {
            get { return trackBar1.Value; }
        }

        protected override Bitmap Preview()
        {
            Bitmap PictureDisp;
            fFilter(fPicture, fPodglad, fPodglad.Size, out PictureDisp, null, Skala);
            return PictureDisp;
        }
    }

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
