/*
 * Turns a bitmap into a sepia-toned copy without any dialog. Execute averages each pixel's red,
 * green and blue into one grey level, then writes red 30 above that level, green equal to it and
 * blue 30 below it, keeping alpha. The result is a new bitmap of the same size, the input is only
 * read, and progress goes to the optional ProgressHandler row by row from 0 to 100.
 */
using System;
using System.Drawing;
using IxroVio.GraphicFilters;

namespace ABStandardGraphicFilters
{
    /// <summary>
    /// sephia z grafiki
    /// </summary>
    public class SephiaFilter : GraphicFilter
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
                return "Sephia";
            }
        }
        /// <summary>
        /// Nazwa domyślna (w języku polskim) dla Name (ciąg znaków opisujący filtr graficzny)
        /// </summary>
        public override string NameLanguageDefault
        {
            get 
            {
                return "Sepia";
            }
        }
        
        /// <summary>
        /// Typ filtra graficznego
        /// </summary>
        public override ABGraphicFilterType FilterType
        {
            get 
            {
                return ABGraphicFilterType.SpecialEffectFilter;
            }
        }
        
        /// <summary>
        /// Stosowanie filtra graficznego do obrazu
        /// </summary>
        /// <param name="PictureIn">obraz wejściowy</param>
        /// <param name="PictureOut">obraz wyjściowy</param>
        /// <returns>informacja czy stosowanie zakończyło się sukcesem</returns>
        public override unsafe bool Execute(System.Windows.Forms.Form OwnerForm, Bitmap PictureIn, out Bitmap PictureOut, IxroVio.ProgressHandler ProgressHandler)
        {
            // The out parameter is set first so that a null input returns false with a null
            // bitmap.
            PictureOut = null;
            
            if (PictureIn != null)
            {
                // pokazanie postępu przetwarzania
                if (ProgressHandler != null)
                    ProgressHandler(0.0);

                // The output bitmap uses the default 32bpp ARGB format and has the input's size,
                // and every pixel is overwritten below.
                PictureOut = new Bitmap(PictureIn.Width, PictureIn.Height);
                // The input is locked as 32bpp ARGB so each pixel is 4 bytes, whatever its stored
                // format; it is only read here.
                System.Drawing.Imaging.BitmapData InputPicData = PictureIn.LockBits(new Rectangle(0, 0, PictureIn.Width, PictureIn.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                System.Drawing.Imaging.BitmapData PictureData = PictureOut.LockBits(new Rectangle(0, 0, PictureOut.Width, PictureOut.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                // The input's stride also serves for the output, which relies on both locked areas
                // having the same width and the same 4-byte pixel format.
                int tStride = InputPicData.Stride;
                IntPtr scanInputPic = InputPicData.Scan0;
                IntPtr scanPictureData = PictureData.Scan0;
                byte* tInputPicPtr = (byte*)(void*)scanInputPic;
                byte* tPictureDataPtr = (byte*)(void*)scanPictureData;
                for (int i = 0; i < PictureIn.Height; ++i)
                {
                    for (int j = 0; j < PictureIn.Width; ++j)
                    {
                        int xx = j * 4;
                        byte* ipPrt = tInputPicPtr + i * tStride + xx;
                        byte* oPtr = tPictureDataPtr + i * tStride + xx;

                        byte tAlpha = ipPrt[3];
                        byte tR = ipPrt[RGBComponentIndexes.RIndex];
                        byte tG = ipPrt[RGBComponentIndexes.GIndex];
                        byte tB = ipPrt[RGBComponentIndexes.BIndex];
                        // The grey level is the truncated mean of the three channels; for example,
                        // (200, 100, 60) gives 120, and the output becomes (150, 120, 90).
                        byte tY = (byte)(((double)tR + (double)tG + (double)tB) / 3.0);
                        // Red and blue are clamped only on the side where they can leave the byte
                        // range: white 255 becomes (255, 255, 225), and black becomes (30, 0, 0).
                        int tRR = tY + 30;
                        int tGG = tY;
                        int tBB = tY - 30;
                        if (tRR > 255)
                            tRR = 255;
                        if (tBB < 0)
                            tBB = 0;

                        oPtr[RGBComponentIndexes.RIndex] = (byte)tRR;
                        oPtr[RGBComponentIndexes.GIndex] = (byte)tGG;
                        oPtr[RGBComponentIndexes.BIndex] = (byte)tBB;
                        // Alpha is copied unchanged, so transparent areas stay transparent.
                        oPtr[3] = tAlpha;
                    }
                    // pokazanie postępu przetwarzania
                    if (ProgressHandler != null)
                    {
                        // The reported value stays below 100 during the loop, and the explicit 100
                        // follows once both bitmaps are unlocked.
                        double tProgress = (double)i / (double)PictureIn.Height * 100.0;
                        ProgressHandler(tProgress);
                    }
                } // for i

                // Both locks must be released before the bitmaps are used again, and the caller
                // owns PictureOut afterwards.
                PictureOut.UnlockBits(PictureData);
                PictureIn.UnlockBits(InputPicData);

                // pokazanie postępu przetwarzania
                if (ProgressHandler != null)
                    ProgressHandler(100.0);

                return true;
            }
            return false;
        }
    }
}
