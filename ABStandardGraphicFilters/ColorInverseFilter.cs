/*
 * Produces a photographic negative of a bitmap. Execute locks the source and a new bitmap of the
 * same size, both as 32-bit ARGB, and walks every pixel through raw pointers. It inverts the three
 * colour bytes, copies alpha unchanged and reports progress once per row, then unlocks both
 * bitmaps. A null input returns false and leaves PictureOut null; any other input returns true.
 */
namespace ABStandardGraphicFilters
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows.Forms;
    using IxroVio.GraphicFilters;
          
    public unsafe class ColorInverseFilter : GraphicFilter
    {
        public override string NameLanguagePackage { get { return "ImageFilters"; } }
        public override string NameLanguageKey { get { return "ColorInverse"; } }
        public override string NameLanguageDefault { get { return "Negatyw"; } }
        public override ABGraphicFilterType FilterType { get { return ABGraphicFilterType.SpecialEffectFilter; } }

        public override bool Execute(Form OwnerForm, Bitmap PictureIn, out Bitmap PictureOut, IxroVio.ProgressHandler ProgressHandler)
        {
            PictureOut = null;
            if (PictureIn != null)
            {
                if (ProgressHandler != null) { ProgressHandler(0); }

                PictureOut = new Bitmap(PictureIn.Width, PictureIn.Height);
                
                // Both locks request Format32bppArgb, so GDI+ presents every pixel as four bytes
                // whatever format is stored. The fixed pixelSize of 4 and the byte offsets below
                // rely on this.
                BitmapData sData = PictureIn.LockBits(new Rectangle(0, 0, PictureIn.Width, PictureIn.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                BitmapData dData = PictureOut.LockBits(new Rectangle(0, 0, PictureOut.Width, PictureOut.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                
                int pixelSize = 4;
                int sStride = sData.Stride;
                IntPtr sScan0 = sData.Scan0;
                IntPtr dScan0 = dData.Scan0;

                byte* sPtr = (byte*)(void*)sScan0;
                byte* dPtr = (byte*)(void*)dScan0;

                for (int sy = 0; sy < PictureIn.Height; sy++)
                {
                    for (int sx = 0; sx < PictureIn.Width; sx++)
                    {
                        int ssx = sx * pixelSize;
                        byte* sPixel = sPtr + (sy * sStride) + ssx;
                        // Bytes 0 to 2 of each pixel are blue, green and red, and each becomes 255
                        // minus its value, so 200 becomes 55. Byte 3 is alpha and is copied as is,
                        // which keeps transparency.
                        byte* dPixel = dPtr + (sy * sStride) + ssx;

                        *dPixel = (byte)(255 - *sPixel);
                        *(dPixel + 1) = (byte)(255 - *(sPixel + 1));
                        *(dPixel + 2) = (byte)(255 - *(sPixel + 2));
                        *(dPixel + 3) = *(sPixel + 3);
                    }

                    if (ProgressHandler != null)
                    {
                        // Progress is computed before the row counts as done, so the last row
                        // reports (Height-1)/Height*100. The explicit 100 after unlocking
                        // completes the range.
                        double progress = ((double)sy / (double)PictureIn.Height) * 100;
                        ProgressHandler(progress);
                    }
                }

                // Both bitmaps must be unlocked before PictureOut is handed back or PictureIn is
                // used again.
                PictureOut.UnlockBits(dData);
                PictureIn.UnlockBits(sData);

                if (ProgressHandler != null)
                {
                    ProgressHandler(100);
                }

                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
