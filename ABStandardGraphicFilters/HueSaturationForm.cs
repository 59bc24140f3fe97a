/*
 * Dialog for the hue/saturation filter, built on SliderForm. Three sliders are added in order, and
 * then SetFilter draws the first preview. Each preview passes the current hue, saturation and
 * brightness to the parent filter's FilterImage on the stored small picture, with no progress
 * handler.
 */
namespace ABStandardGraphicFilters
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog filtra "Odcień / Nasycenie": odcień -180..180 stopni, nasycenie i jasność -100..100
    /// (na początku 0); podgląd to zmniejszony obraz.
    /// </summary>
    public class HueSaturationForm : SliderForm
    {
        private TrackBar trackBar1;
        private TrackBar trackBar2;
        private TrackBar trackBar3;
        private HueSaturationFilter fParent;
        private Bitmap fPicture;

        public HueSaturationForm(HueSaturationFilter Parent, Bitmap PicturePreview) : base("HueSaturation", "Odcień / Nasycenie")
        {
            this.fParent = Parent;
            this.fPicture = PicturePreview;
            // Hue spans -180..180, so AddSlider gives it a tick step of 180, which marks both ends
            // and the middle.
            trackBar1 = AddSlider("Hue", "Odcień", -180, 180);
            trackBar2 = AddSlider("Saturation", "Nasycenie", -100, 100);
            trackBar3 = AddSlider("Brightness", "Jasność", -100, 100);
            SetFilter();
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

        protected override Bitmap Preview()
        {
            Bitmap PictureDisp;
            fParent.FilterImage(fPicture, out PictureDisp, null, Odcien, Nasycenie, Jasnosc);
            return PictureDisp;
        }
    }
}
