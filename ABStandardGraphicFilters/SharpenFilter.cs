/*
 * Sharpens a bitmap with a 3×3 convolution mask whose strength comes from a value chosen in
 * SharpenForm. Execute shows that dialog modally and, on OK, calls FilterImage over the whole
 * image at its original size, reporting progress through the optional handler. FilterImage is
 * internal, so code in this assembly can also pass a crop rectangle and another output size, which
 * it samples by nearest neighbour. The name properties give the localization package, key and
 * Polish fallback text, and FilterType marks this as a convolution filter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using IxroVio;
using IxroVio.GraphicFilters;

namespace ABStandardGraphicFilters
{
    public class SharpenFilter : GraphicFilter
    {
        #region Właściwości

        public override string NameLanguagePackage
        {
            get { return "ImageFilters"; }
        }

        public override string NameLanguageKey
        {
            get { return "Sharpen"; }
        }

        public override string NameLanguageDefault
        {
            get { return "Wyostrz obraz"; }
        }

        public override ABGraphicFilterType FilterType
        {
            get { return IxroVio.GraphicFilters.ABGraphicFilterType.ConvolutionFilter; }
        }
        #endregion
        /// <summary>
        /// Returns true only when the dialog ends with OK; with a null input it returns false at
        /// once and PictureOut stays null.
        /// </summary>
        public override bool Execute(Form OwnerForm, Bitmap PictureIn, out Bitmap PictureOut, ProgressHandler ProgressHandler)
        {
            PictureOut = null;
            if (PictureIn != null)
            {
                bool Wykonano = false;

                SharpenForm frmPic = new SharpenForm(this, PictureIn);
                frmPic.Owner = OwnerForm;
                if (frmPic.ShowDialog() == DialogResult.OK)
                {
                    if (ProgressHandler != null) ProgressHandler(0);

                    FilterImage(PictureIn,
                         new Rectangle(0, 0, PictureIn.Width, PictureIn.Height),
                         new Size(PictureIn.Width, PictureIn.Height),
                         out PictureOut,
                         ProgressHandler,
                         frmPic.Skala);
                    Wykonano = true;
                }
                // Skala has already been read above, so the dialog can be disposed here whether or
                // not it was confirmed.
                frmPic.Dispose();

                // This also runs on cancel, so once the dialog has been shown a handler always
                // ends at 100.
                if (ProgressHandler != null) ProgressHandler(100);

                return Wykonano;
            }
            else
            {
                return false;
            }
        }

        #region Nałożenie filtra na obrazek
        /// <summary>
        /// Nakłada wyrostzenie na obrazek.
        /// </summary>
        unsafe internal void FilterImage(Bitmap PictureIn,
            Rectangle CropRectangle,
            Size PictureOutSize,
            out Bitmap PictureOut,
            ProgressHandler ProgressHandler,
            double Skala)
        {
            int CropX = CropRectangle.X;
            int CropY = CropRectangle.Y;
            int CropW = CropRectangle.Width;
            int CropH = CropRectangle.Height;

            // The crop rectangle is clamped into the source so every sample address lies inside
            // the locked bitmap: for a 100-pixel-wide image with X = 120 and Width = 50, CropX
            // becomes 99 and CropW 1.
            if (CropX < 0) CropX = 0;
            if (CropX > PictureIn.Width - 1) CropX = PictureIn.Width - 1;
            if (CropY < 0) CropY = 0;
            if (CropY > PictureIn.Height - 1) CropY = PictureIn.Height - 1;
            if (CropW < 0) CropW = 0;
            if (CropW > PictureIn.Width - CropX) CropW = PictureIn.Width - CropX;
            if (CropH < 0) CropH = 0;
            if (CropH > PictureIn.Height - CropY) CropH = PictureIn.Height - CropY;
            #region Maska

            // Maps Skala onto a parabola that peaks at strength 1 when Skala is 100: Skala 0 gives
            // 0, 50 gives 0.75 and 200 gives 0. At strength 0 only the centre weight 11 remains,
            // and after division the output equals the input.
            double SkalaTrans = Skala / 100.0;
            SkalaTrans = 1 - (SkalaTrans - 1) * (SkalaTrans - 1);
            double[,] Maska = new double[3, 3];
            Maska[0, 0] = 0; Maska[0, 1] = -2.0 * SkalaTrans; Maska[0, 2] = 0;
            Maska[1, 0] = -2.0 * SkalaTrans; Maska[1, 1] = 11; Maska[1, 2] = -2.0 * SkalaTrans;
            Maska[2, 0] = 0; Maska[2, 1] = -2.0 * SkalaTrans; Maska[2, 2] = 0;

            // Dividing by the weight sum keeps flat areas unchanged. The strength is never above
            // 1, so the sum 11 − 8·strength is at least 3 and never zero. At strength 1, a centre
            // of 100 with four neighbours of 90 gives (1100 − 720) / 3 ≈ 126.7.
            double MaskaSumaMnoznikow = Maska[0, 0] + Maska[0, 1] + Maska[0, 2] + Maska[1, 0] + Maska[1, 1] + Maska[1, 2] + Maska[2, 0] + Maska[2, 1] + Maska[2, 2];
            // Offset added after the division; it is zero, so results are not shifted.
            double MaskaDodatek = 0;

            #endregion

            // The clone, not PictureIn, is locked as 32-bit ARGB, so each source pixel is read as
            // four bytes in blue, green, red, alpha order.
            Bitmap bmp = (Bitmap)PictureIn.Clone();
            BitmapData bmData = bmp.LockBits(
                new Rectangle(0, 0, bmp.Width, bmp.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            PictureOut = new Bitmap(PictureOutSize.Width, PictureOutSize.Height, PixelFormat.Format32bppArgb);

            BitmapData bmDataOut = PictureOut.LockBits(
            new Rectangle(0, 0, PictureOut.Width, PictureOut.Height),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

            // Rows can be padded, so each bitmap's own stride is used for row offsets instead of
            // width × 4.
            int stride = bmDataOut.Stride;
            int strideSrc = bmData.Stride;

            System.IntPtr Scan0 = bmDataOut.Scan0;
            System.IntPtr Scan0Src = bmData.Scan0;

            byte* p = (byte*)(void*)Scan0;
            byte* pSrc = (byte*)(void*)Scan0Src;

            // The loops run over the output size, so PictureOutSize can differ from the crop size
            // and the image is resized while it is filtered.
            for (int y = 0; y < PictureOut.Height; y++)
            {
                // Nearest-neighbour mapping from an output row to a source row inside the crop:
                // with CropH = 100, an output height of 50 and y = 10, ty = 20 + CropY. The column
                // mapping below works the same way.
                int ty = y * CropH / PictureOut.Height + CropY;
                for (int x = 0; x < PictureOut.Width; x++)
                {
                    int tx = x * CropW / PictureOut.Width + CropX;

                    #region Określenie współrzędnych

                    // Neighbour indices are clamped to the whole bitmap, not to the crop. A crop
                    // edge therefore still samples pixels just outside it, and only the image
                    // border repeats its own edge pixel.
                    int xL = tx - 1; if (xL < 0) xL = 0;
                    int xC = tx;
                    int xR = tx + 1; if (xR > bmp.Width - 1) xR = bmp.Width - 1;

                    int yU = ty - 1; if (yU < 0) yU = 0;
                    int yC = ty;
                    int yD = ty + 1; if (yD > bmp.Height - 1) yD = bmp.Height - 1;

                    int PWCols = 4;//każdy piksel ma 4 kanały bajtów.

                    /*
                     * (-1|-1) (0|-1) (+1|-1)
                     * 
                     * (-1|0)  (0|0)  (+1|0)
                     * 
                     * (-1|+1) (0|+1) (+1|+1)
                     */

                    #region Kanały
                    byte* psrc00 = (pSrc + yU * strideSrc + xL * PWCols);//Lewy górny róg
                    byte* psrc01 = (pSrc + yU * strideSrc + xC * PWCols);
                    byte* psrc02 = (pSrc + yU * strideSrc + xR * PWCols);

                    byte* psrc10 = (pSrc + yC * strideSrc + xL * PWCols);
                    byte* psrc11 = (pSrc + yC * strideSrc + xC * PWCols);
                    byte* psrc12 = (pSrc + yC * strideSrc + xR * PWCols);

                    byte* psrc20 = (pSrc + yD * strideSrc + xL * PWCols);
                    byte* psrc21 = (pSrc + yD * strideSrc + xC * PWCols);
                    byte* psrc22 = (pSrc + yD * strideSrc + xR * PWCols);

                    #endregion

                    // Destination of output pixel (x, y); its alpha byte is copied unchanged from
                    // the centre source pixel, and only the colour channels are filtered.
                    byte* pdest = (p + y * stride + x * PWCols);

                    #region Nałożenie maski

                    // Byte offset 2 is red, 1 is green and 0 is blue in the locked 32bpp ARGB
                    // layout.
                    double PixelRed = ((*(psrc00 + 2) * Maska[0, 0]) + //Lewy górny róg
                               (*(psrc01 + 2) * Maska[0, 1]) +
                               (*(psrc02 + 2) * Maska[0, 2]) +

                               (*(psrc10 + 2) * Maska[1, 0]) +
                               (*(psrc11 + 2) * Maska[1, 1]) +
                               (*(psrc12 + 2) * Maska[1, 2]) +

                               (*(psrc20 + 2) * Maska[2, 0]) +
                               (*(psrc21 + 2) * Maska[2, 1]) +
                               (*(psrc22 + 2) * Maska[2, 2])) / MaskaSumaMnoznikow + MaskaDodatek;

                    double PixelGreen = ((*(psrc00 + 1) * Maska[0, 0]) + //Lewy górny róg
                                   (*(psrc01 + 1) * Maska[0, 1]) +
                                   (*(psrc02 + 1) * Maska[0, 2]) +

                                   (*(psrc10 + 1) * Maska[1, 0]) +
                                   (*(psrc11 + 1) * Maska[1, 1]) +
                                   (*(psrc12 + 1) * Maska[1, 2]) +

                                   (*(psrc20 + 1) * Maska[2, 0]) +
                                   (*(psrc21 + 1) * Maska[2, 1]) +
                                   (*(psrc22 + 1) * Maska[2, 2])) / MaskaSumaMnoznikow + MaskaDodatek;

                    double PixelBlue = ((*(psrc00 + 0) * Maska[0, 0]) + //Lewy górny róg
                                   (*(psrc01 + 0) * Maska[0, 1]) +
                                   (*(psrc02 + 0) * Maska[0, 2]) +

                                   (*(psrc10 + 0) * Maska[1, 0]) +
                                   (*(psrc11 + 0) * Maska[1, 1]) +
                                   (*(psrc12 + 0) * Maska[1, 2]) +

                                   (*(psrc20 + 0) * Maska[2, 0]) +
                                   (*(psrc21 + 0) * Maska[2, 1]) +
                                   (*(psrc22 + 0) * Maska[2, 2])) / MaskaSumaMnoznikow + MaskaDodatek;

                    #region Obsługa wyjścia poza zakres

                    // Results leave 0..255 near strong edges: a centre of 255 among four zero
                    // neighbours gives 255 · 11 / 3 = 935. Each channel is therefore clamped
                    // before the byte cast.
                    if (PixelRed < 0) PixelRed = 0;
                    if (PixelRed > 255) PixelRed = 255;
                    if (PixelGreen < 0) PixelGreen = 0;
                    if (PixelGreen > 255) PixelGreen = 255;
                    if (PixelBlue < 0) PixelBlue = 0;
                    if (PixelBlue > 255) PixelBlue = 255;

                    #endregion
                    #endregion

                    #region Zapis piksela

                    *(pdest+0) = (byte)PixelBlue;
                    *(pdest+1) = (byte)PixelGreen;
                    *(pdest+2) = (byte)PixelRed;
                    *(pdest+3) = *(psrc11 + 3);

                    #endregion
                }

                #region Przesunięcie wskaźnika

                if (ProgressHandler != null)
                {
                    // Based on the output height, as the loop is. The last row reports
                    // (H-1)/H·100, e.g. 99.5 for 200 rows, and Execute sends the final 100.
                    double PercentDone = (double)y / (double)PictureOut.Height * 100.0;
                    ProgressHandler(PercentDone);
                }

                #endregion
            }

            // Both bitmaps are unlocked before the clone is disposed, and PictureOut is returned
            // unlocked for the caller to own.
            PictureOut.UnlockBits(bmDataOut);
            bmp.UnlockBits(bmData);
            bmp.Dispose();

            #endregion
        }

        #endregion
    }
}
