/*
 * Produces an embossed copy of a bitmap. Execute opens an EmbossForm on the source image and, on
 * OK, passes the form's Skala value to FilterImage with a crop rectangle and output size that
 * cover the whole picture. FilterImage clamps the crop rectangle to the source and maps each
 * output pixel back to a source pixel by nearest-neighbour scaling. It then applies a fixed 3x3
 * diagonal kernel scaled by Skala/100 and adds a grey offset of 127. Progress goes to the optional
 * ProgressHandler as percentages, and Execute sends the final 100 after the form closes whether or
 * not the filter ran.
 */
using System;
using System.Drawing;
using IxroVio.GraphicFilters;

namespace ABStandardGraphicFilters
{
    /// <summary>
    /// płaskorzeźba z grafiki
    /// </summary>
    public class EmbossFilter : GraphicFilter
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
                return "Emboss";
            }
        }
        /// <summary>
        /// Nazwa domyślna (w języku polskim) dla Name (ciąg znaków opisujący filtr graficzny)
        /// </summary>
        public override string NameLanguageDefault
        {
            get 
            {
                return "Płaskorzeźba";
            }
        }
        
        /// <summary>
        /// Typ filtra graficznego
        /// </summary>
        public override ABGraphicFilterType FilterType
        {
            get 
            {
                return ABGraphicFilterType.ConvolutionFilter;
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
            // The out parameter must be assigned on every path, so a null input or a cancelled
            // dialog leaves the caller with a null bitmap.
            PictureOut = null;
            
            if (PictureIn != null)
            {
                bool ret = false;
                // The form receives the full-size source image and this filter instance, so any
                // preview it draws works on the original pixels.
                EmbossForm form = new EmbossForm(this, PictureIn);
                form.Owner = OwnerForm;
                if (form.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // pokazanie postępu przetwarzania
                    if (ProgressHandler != null)
                        ProgressHandler(0.0);

                    // Cropping to the whole image at its own size makes the nearest-neighbour
                    // mapping in FilterImage an identity, so each output pixel reads the source
                    // pixel at the same position.
                    FilterImage(PictureIn, new Rectangle(0, 0, PictureIn.Width, PictureIn.Height), new Size(PictureIn.Width, PictureIn.Height), out PictureOut, ProgressHandler, form.Skala);
                    ret = true;
                }
                // The form is disposed only after Skala has been read from it.
                form.Dispose();
                // pokazanie postępu przetwarzania
                if (ProgressHandler != null)
                    ProgressHandler(100.0);
                // Returns true only when the dialog ended with OK and FilterImage finished, and
                // the caller then owns PictureOut.
                return ret;
            }
            return false;
        }

        /// <summary>
        /// Stosowanie filtra graficznego do obrazu
        /// </summary>
        /// <param name="PictureIn">obraz wejściowy</param>
        /// <param name="PictureOut">obraz wyjściowy</param>
        internal unsafe void FilterImage(Bitmap PictureIn, Rectangle CropRectangle, Size PictureOutSize, out Bitmap PictureOut, IxroVio.ProgressHandler ProgressHandler, double Skala)
        {
            // The crop values are copied so they can be clamped without changing the caller's
            // rectangle.
            int tX = CropRectangle.X;
            int tY = CropRectangle.Y;
            int tWidth = CropRectangle.Width;
            int tHeight = CropRectangle.Height;

            // X and Y are clamped into the image first, because the width and height limits below
            // depend on the clamped origin; for example, X = 500 on a 300-pixel-wide image becomes
            // 299, and Width is then capped at 1.
            if (tX < 0)
                tX = 0;
            if (tX > PictureIn.Width - 1)
                tX = PictureIn.Width - 1;
            if (tY < 0)
                tY = 0;
            if (tY > PictureIn.Height - 1)
                tY = PictureIn.Height - 1;
            // A negative or oversized width shrinks to fit, and a width of 0 makes every output
            // column read column tX.
            if (tWidth < 0)
                tWidth = 0;
            if (tWidth > PictureIn.Width - tX)
                tWidth = PictureIn.Width - tX;
            if (tHeight < 0)
                tHeight = 0;
            if (tHeight > PictureIn.Height - tY)
                tHeight = PictureIn.Height - tY;


            // Skala is a percentage: 100 gives weights of 2, -1 and -1, and 50 halves them.
            double tn = Skala / 100.0;
            // The weights sum to zero, so a flat area always yields the offset; e.g. three grey
            // 200 samples give 400 - 200 - 200 + 127 = 127, while 255 at the top-left with 0 at
            // the centre and bottom-right gives 510 + 127, clamped to 255.
            double[,] kernel = new double[,] {  {2*tn,0,0},
                                                {0,-1*tn,0},
                                                {0,0,-1*tn}};

            // A denominator of 1 leaves the weighted sum unscaled, and the offset 127 centres the
            // result on mid-grey.
            double denominator = 1.0;
            double offset = 127.0;

            // The clone is read through its own lock so the source bitmap is never locked here;
            // the clone is disposed at the end.
            Bitmap tTemp = (Bitmap)PictureIn.Clone();
            // Locking both buffers as 32bpp ARGB fixes each pixel at 4 bytes, which the iLength
            // offsets below rely on.
            System.Drawing.Imaging.BitmapData tTempData = tTemp.LockBits(new Rectangle(0, 0, tTemp.Width, tTemp.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            // The output has the requested size, which can differ from the crop size; its pixels
            // are all written in the loop.
            PictureOut = new Bitmap(PictureOutSize.Width, PictureOutSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            System.Drawing.Imaging.BitmapData PictureOutData = PictureOut.LockBits(new Rectangle(0, 0, PictureOut.Width, PictureOut.Height), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);

            // Each buffer keeps its own stride because the output and the clone can differ in
            // width.
            int tStridePictureOut = PictureOutData.Stride;
            int tStrideTemp = tTempData.Stride;
            IntPtr scanPictureOut = PictureOutData.Scan0;
            IntPtr scanTempData = tTempData.Scan0;
            byte* tPictureOutPtr = (byte*)(void*)scanPictureOut;
            byte* tTempDataPtr = (byte*)(void*)scanTempData;

            for (int i = 0; i < PictureOut.Height; ++i)
            {
                // Integer scaling maps output row i to a source row; for example, with a crop
                // height of 100 and an output height of 50, row 49 reads source row 98 + tY.
                int yy = i * tHeight / PictureOut.Height + tY;
                for (int j = 0; j < PictureOut.Width; ++j)
                {
                    int xx = j * tWidth / PictureOut.Width + tX;
                    // Neighbours are clamped to the whole image, not the crop rectangle, so at the
                    // crop's edges the kernel can read pixels outside it, and at the image border
                    // the edge pixel is reused.
                    int xLeft = xx - 1;     //Left Pixel & Right
                    if (xLeft < 0)
                        xLeft = 0;
                    int xMiddle = xx;
                    int xRight = xx + 1;
                    if (xRight > tTemp.Width - 1)
                        xRight = tTemp.Width - 1;

                    // The same border rule applies vertically: the first and last rows reuse
                    // themselves as the missing neighbour.
                    int yTop = yy - 1;     //Top & Bottom Pixel
                    if (yTop < 0)
                        yTop = 0;
                    int yMiddle = yy;
                    int yBottom = yy + 1;
                    if (yBottom > tTemp.Height - 1)
                        yBottom = tTemp.Height - 1;

                    int iLength = 4;
                    // p0 to p8 cover the 3x3 neighbourhood row by row, so p0 pairs with kernel[0,
                    // 0], p4 with the centre and p8 with kernel[2, 2].
                    byte* p0 = tTempDataPtr + yTop * tStrideTemp + xLeft * iLength;
                    byte* p1 = tTempDataPtr + yTop * tStrideTemp + xMiddle * iLength;
                    byte* p2 = tTempDataPtr + yTop * tStrideTemp + xRight * iLength;
                    byte* p3 = tTempDataPtr + yMiddle * tStrideTemp + xLeft * iLength;
                    byte* p4 = tTempDataPtr + yMiddle * tStrideTemp + xMiddle * iLength;
                    byte* p5 = tTempDataPtr + yMiddle * tStrideTemp + xRight * iLength;
                    byte* p6 = tTempDataPtr + yBottom * tStrideTemp + xLeft * iLength;
                    byte* p7 = tTempDataPtr + yBottom * tStrideTemp + xMiddle * iLength;
                    byte* p8 = tTempDataPtr + yBottom * tStrideTemp + xRight * iLength;
                    // The output pointer uses the output's own stride and the unscaled position
                    // (i, j).
                    byte* oPtr = tPictureOutPtr + i * tStridePictureOut + j * iLength;

                    // The zero weights still take part in the sum, so each channel is a plain 3x3
                    // convolution plus the offset.
                    double tR = (p0[RGBComponentIndexes.RIndex] * kernel[0, 0] + p1[RGBComponentIndexes.RIndex] * kernel[0, 1] + p2[RGBComponentIndexes.RIndex] * kernel[0, 2] +
                    p3[RGBComponentIndexes.RIndex] * kernel[1, 0] + p4[RGBComponentIndexes.RIndex] * kernel[1, 1] + p5[RGBComponentIndexes.RIndex] * kernel[1, 2] +
                    p6[RGBComponentIndexes.RIndex] * kernel[2, 0] + p7[RGBComponentIndexes.RIndex] * kernel[2, 1] + p8[RGBComponentIndexes.RIndex] * kernel[2, 2]) / denominator + offset;
                    double tG = (p0[RGBComponentIndexes.GIndex] * kernel[0, 0] + p1[RGBComponentIndexes.GIndex] * kernel[0, 1] + p2[RGBComponentIndexes.GIndex] * kernel[0, 2] +
                    p3[RGBComponentIndexes.GIndex] * kernel[1, 0] + p4[RGBComponentIndexes.GIndex] * kernel[1, 1] + p5[RGBComponentIndexes.GIndex] * kernel[1, 2] +
                    p6[RGBComponentIndexes.GIndex] * kernel[2, 0] + p7[RGBComponentIndexes.GIndex] * kernel[2, 1] + p8[RGBComponentIndexes.GIndex] * kernel[2, 2]) / denominator + offset;
                    double tB = (p0[RGBComponentIndexes.BIndex] * kernel[0, 0] + p1[RGBComponentIndexes.BIndex] * kernel[0, 1] + p2[RGBComponentIndexes.BIndex] * kernel[0, 2] +
                        p3[RGBComponentIndexes.BIndex] * kernel[1, 0] + p4[RGBComponentIndexes.BIndex] * kernel[1, 1] + p5[RGBComponentIndexes.BIndex] * kernel[1, 2] +
                        p6[RGBComponentIndexes.BIndex] * kernel[2, 0] + p7[RGBComponentIndexes.BIndex] * kernel[2, 1] + p8[RGBComponentIndexes.BIndex] * kernel[2, 2]) / denominator + offset;
                    // Clamping before the byte cast keeps out-of-range sums from wrapping around,
                    // and the cast then drops any fraction.
                    if (tR < 0)
                        tR = 0;
                    if (tR > 255.0)
                        tR = 255.0;
                    if (tG < 0)
                        tG = 0;
                    if (tG > 255.0)
                        tG = 255.0;
                    if (tB < 0)
                        tB = 0;
                    if (tB > 255.0)
                        tB = 255.0;

                    oPtr[RGBComponentIndexes.RIndex] = (byte)tR;
                    oPtr[RGBComponentIndexes.GIndex] = (byte)tG;
                    oPtr[RGBComponentIndexes.BIndex] = (byte)tB;
                    // Alpha is copied from the centre source pixel and not filtered, so
                    // transparency is kept.
                    oPtr[3] = p4[3];
                }
                // pokazanie postępu przetwarzania
                if (ProgressHandler != null)
                {
                    // Row progress is based on the output height and stays below 100, since the
                    // last row reports (H - 1) / H; Execute sends the final 100.
                    double tProgress = (double)i / (double)PictureOut.Height * 100.0;
                    ProgressHandler(tProgress);
                }
            } // for i

            // Both locks are released before the clone is disposed, and the unlocked PictureOut is
            // handed to the caller.
            PictureOut.UnlockBits(PictureOutData);
            tTemp.UnlockBits(tTempData);
            tTemp.Dispose();
        }
        
    } // public class EmbossFilter : GraphicFilter
}
