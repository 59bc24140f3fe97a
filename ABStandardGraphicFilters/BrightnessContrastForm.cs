/*
 * Dialog for the brightness/contrast filter, built on SliderForm. The constructor adds two sliders
 * and then calls SetFilter to draw the first preview. Each preview runs the parent filter's
 * FilterImage on the stored small picture, using the current slider values and no progress
 * handler.
 */
namespace ABStandardGraphicFilters
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Dialog filtra "Jasność / Kontrast": dwa suwaki -100..100 (na początku 0); podgląd to
    /// zmniejszony obraz.
    /// </summary>
    public class BrightnessContrastForm : SliderForm
    {
        private TrackBar trackBar1;
        private TrackBar trackBar2;
        private BrightnessContrastFilter fParent;
        private Bitmap fPicture;

        public BrightnessContrastForm(BrightnessContrastFilter Parent, Bitmap PicturePreview) : base("BrightnessContrast", "Jasność / Kontrast")
        {
            this.fParent = Parent;
            this.fPicture = PicturePreview;
            trackBar1 = AddSlider("Brightness", "Jasność", -100, 100);
            trackBar2 = AddSlider("Contrast", "Kontrast", -100, 100);
            SetFilter();
        }

        public double Jasnosc
        {
            get { return trackBar1.Value; }
        }

        public double Kontrast
        {
            get { return trackBar2.Value; }
        }

        protected override Bitmap Preview()
        {
            Bitmap PictureDisp;
            // The integer slider positions are passed as doubles. The filter returns a new bitmap,
            // which SliderForm shows and disposes once the next preview replaces it.
            fParent.FilterImage(fPicture, out PictureDisp, null, Jasnosc, Kontrast);
            return PictureDisp;
        }
    }
}
