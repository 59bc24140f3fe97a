using System;
using System.Drawing;
using IxroVio.GraphicFilters;

namespace ABStandardGraphicFilters
{
    /// <summary>
    ///  filtr do zmiany jasności lub kontrastu
    /// </summary>
    public class BrightnessContrastFilter : GraphicFilter
    {
        /// <summary>
        /// Nazwa pakietu językowego dla Name (ciąg znaków opisujący filtr graficzny)
        /// </summary>
        public override string NameLanguagePackage
        {
            get 
            {
                return "ImageFilters";
            }
        }

        /// <summary>
        /// Nazwa klucza językowego dla Name (ciąg znaków opisujący filtr graficzny)
        /// </summary>
        public override string NameLanguageKey
        {
            get 
            {
                return "BrightnessContrast";
            }
        }
        /// <summary>
        /// Nazwa domyślna (w języku polskim) dla Name (ciąg znaków opisujący filtr graficzny)
        /// </summary>
        public override string NameLanguageDefault
        {
            get 
            {
                return "Jasność / Kontrast";
            }
        }
        
        /// <summary>
        /// Typ filtra graficznego
        /// </summary>
        public override ABGraphicFilterType FilterType
        {
            get 
            {
                return ABGraphicFilterType.QualityAdjustmentFilter;
            }
        }
        
        /// <summary>
        /// Stosowanie filtra graficznego do obrazu
        /// </summary>
        /// <param name="PictureIn">obraz wejściowy</param>
        /// <param name="PictureOut">obraz wyjściowy</param>
        /// <returns>informacja czy stosowanie zakończyło się sukcesem</returns>
        public override bool Execute(System.Windows.Forms.Form OwnerForm, Bitmap PictureIn, out Bitmap PictureOut, IxroVio.ProgressHandler ProgressHandler)
        {
            PictureOut = null;
            
            if (PictureIn != null)
            {
                bool ret = false;
                // szukanie najlepszego rozmiaru obrazu dla podglądu
                int tWidth;
                int tHeight;
                // The preview fits a 250-pixel box and keeps the aspect ratio. For example,
                // 1000x500 becomes 250x125. Square pictures take the width branch.
                if ((double)PictureIn.Width / (double)(PictureIn.Height) >= 1.0)
                {
                    tWidth = 250;
                    tHeight = Math.Max(1, (int)((double)tWidth * (double)(PictureIn.Height) / PictureIn.Width));
                }
                else
                {
                    tHeight = 250;
                    tWidth = Math.Max(1, (int)((double)tHeight * (double)(PictureIn.Width) / PictureIn.Height));
                }
                // The dialog works only on this small copy. The full picture is processed only
                // after OK.
                Bitmap tPictureInSmall = new Bitmap(PictureIn, new Size(tWidth, tHeight));
                // okna dialogowe BrightnessContrastForm wraz z tPictureInSmall
                BrightnessContrastForm form = new BrightnessContrastForm(this, tPictureInSmall);
                form.Owner = OwnerForm;
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // pokazanie postępu przetwarzania
                    if (ProgressHandler != null)
                        ProgressHandler(0.0);

                    FilterImage(PictureIn, out PictureOut, ProgressHandler, form.Jasnosc, form.Kontrast);
                    ret = true;
                }
                form.Dispose();
                tPictureInSmall.Dispose();
                // pokazanie postępu przetwarzania
                if (ProgressHandler != null)
                    ProgressHandler(100.0);

                return ret;
            }
            return false;
        }

        /// <summary>
        /// Stosowanie filtra graficznego do obrazu
        /// </summary>
        /// <param name="PictureIn">obraz wejściowy</param>
        /// <param name="PictureOut">obraz wyjściowy</param>
        internal unsafe void FilterImage(Bitmap PictureIn, out Bitmap PictureOut, IxroVio.ProgressHandler ProgressHandler, double Jasnosc, double Kontrast)
        {
            // The clone is edited in place. Only the RGB bytes are written, so alpha is kept.
            PictureOut = (Bitmap)PictureIn.Clone();
            System.Drawing.Imaging.BitmapData tempData = PictureOut.LockBits(new Rectangle(0, 0, PictureOut.Width, PictureOut.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            int tStride = tempData.Stride;
            IntPtr scanTemp = tempData.Scan0;
            byte* tTempPointer = (byte*)(void*)scanTemp;
            for (int i = 0; i < PictureOut.Height; ++i)
            {
                for (int j = 0; j < PictureOut.Width; ++j)
                {
                    int xx = j * 4;
                    byte* ptr = tTempPointer + i * tStride + xx;
                    int r = ptr[RGBComponentIndexes.RIndex];
                    int g = ptr[RGBComponentIndexes.GIndex];
                    int b = ptr[RGBComponentIndexes.BIndex];

                    // Contrast is an exponent of 2: Kontrast 0 gives a factor of 1, 25 gives 2 and
                    // -25 gives 0.5. Jasnosc 100 moves luma by +128, and -100 moves it by -128.
                    double tKontrastPow = Math.Pow(2, Kontrast / 25.0);
                    // przesunięcie niezależnie dla wszystkich trzech skladowych o skalę w górę lub w dół
                    double tParam = 128.0 * Jasnosc / 100.0;

                    // The pixel is split into luma and two channels centred on 128. Brightness
                    // shifts only luma, while contrast scales all three about 128. A gray pixel
                    // 100/100/100 gives Y 100 with both other channels at 128. With Jasnosc 50 it
                    // becomes 164/164/164.
                    double Y = 0.299 * r + 0.587 * g + 0.114 * b;
                    double Cb = 0.500 * r - 0.4187 * g - 0.0813 * b + 128;
                    double Cr = -0.1687 * r - 0.3313 * g + 0.500 * b + 128;
                    Y += tParam;
                    Y = (Y - 128.0) * tKontrastPow + 128.0;
                    Cb = (Cb - 128) * tKontrastPow + 128.0;
                    Cr = (Cr - 128) * tKontrastPow + 128.0;

                    // The int cast truncates toward zero, and the result is then clamped to
                    // 0..255.
                    r = (int)(Y + 1.402 * (Cb - 128));
                    g = (int)(Y - 0.34414 * (Cr - 128) - 0.71414 * (Cb - 128));
                    b = (int)(Y + 1.772 * (Cr - 128));
                    if (r < 0)
                        r = 0;
                    if (r > 255)
                        r = 255;
                    if (g < 0)
                        g = 0;
                    if (g > 255)
                        g = 255;
                    if (b < 0)
                        b = 0;
                    if (b > 255)
                        b = 255;
                    ptr[RGBComponentIndexes.RIndex] = (byte)r;
                    ptr[RGBComponentIndexes.GIndex] = (byte)g;
                    ptr[RGBComponentIndexes.BIndex] = (byte)b;
                }
                // pokazanie postępu przetwarzania
                if (ProgressHandler != null)
                {
                    // Progress is the share of rows done. Execute reports the final 100.
                    double tProgress = (double)i / (double)PictureIn.Height * 100.0;
                    ProgressHandler(tProgress);
                }
            } // for i
            // The clone stays locked until every row is written.
            PictureOut.UnlockBits(tempData);
        }
        
    } // public class BrightnessContrastFilter : GraphicFilter
}
