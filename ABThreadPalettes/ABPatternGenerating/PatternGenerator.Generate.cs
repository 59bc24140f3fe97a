/*
 * Turns a picture into a cross-stitch pattern in three passes. First, GetCells shrinks or
 * stretches the picture to one averaged colour per stitch. Next, the thread colours are cut down
 * to at most ColorCount. Finally, each cell is mapped to the nearest kept colour, optionally with
 * Floyd-Steinberg dithering. The cell buffer is shared by all three passes, uses NaN to mark empty
 * cells, and is changed in place by the dithering.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using IxroVio;
using IxroVio.Patterns;
using IxroVio.Threads;

namespace ABPatternGenerating
{
    public partial class PatternGenerator
    {
        /// <summary>
        /// Generates the pattern. Width and Height are given in PatternSizeUnit (FabricDensity is
        /// stitches per inch); at most ColorCount colours are chosen from Colors by ColorReductionMode.
        /// Cells hold 1-based palette indices, 0 where the picture is more transparent than AlphaThreshold.
        /// </summary>
        public static Pattern Generate(Bitmap Picture, byte AlphaThreshold, ThreadColorCollection Colors, int Width, int Height, int ColorCount, ABDitheringMode DitheringMode, ABColorReductionMode ColorReductionMode, ABPatternSizeUnit PatternSizeUnit, double FabricDensity, ProgressHandler ProgressHandler)
        {
            if (ProgressHandler != null)
                ProgressHandler(0);

            //size in stitches - the inverse of the conversion used in printing
            double dScale = 1.0;
            // Inches times stitches per inch give stitches, centimetres use density / 2.54, and
            // any other unit counts stitches directly. For example, 10 cm at 14 gives 10 * 14 /
            // 2.54 = 55.1, which rounds to 55; the result is at least 1.
            if (PatternSizeUnit == ABPatternSizeUnit.Inch)
                dScale = FabricDensity;
            else if (PatternSizeUnit == ABPatternSizeUnit.Centimeter)
                dScale = FabricDensity / 2.54;
            int w = Math.Max(1, (int)Math.Round(Width * dScale));
            int h = Math.Max(1, (int)Math.Round(Height * dScale));

            //picture scaled to w x h cells, R, G, B per cell, NaN for an empty cell
            double[] Cells = GetCells(Picture, AlphaThreshold, w, h);

            //every cell goes to its nearest thread colour
            List<int> Chosen = new List<int>();
            for (int c = 0; c < Colors.Count; c++)
                Chosen.Add(c);
            // Counts[c] is the number of non-empty cells whose nearest colour is c. Colours that
            // no cell picks are dropped before the reduction, so they do not count toward
            // ColorCount.
            int[] Nearest = new int[w * h];
            int[] Counts = new int[Colors.Count];
            for (int i = 0; i < w * h; i++)
            {
                if (!double.IsNaN(Cells[i * 3]))
                {
                    Nearest[i] = FindNearest(Colors, Chosen, Cells[i * 3], Cells[i * 3 + 1], Cells[i * 3 + 2], -1);
                    Counts[Nearest[i]]++;
                }
            }
            Chosen.RemoveAll(c => Counts[c] == 0);

            // Popularity sorts the colours by use and keeps the ColorCount most used, so palette
            // position 1 is the most used colour.
            if (ColorReductionMode == ABColorReductionMode.Popularity)
            {
                //the colours that most cells are nearest to
                Chosen.Sort((a, b) => Counts[b].CompareTo(Counts[a]));
                if (Chosen.Count > ColorCount)
                    Chosen.RemoveRange(ColorCount, Chosen.Count - ColorCount);
            }
            else
            {
                //removes the cheapest colour one at a time and moves its cells to the nearest colour left
                while (Chosen.Count > ColorCount)
                {
                    int Removed = -1;
                    double MinCost = double.MaxValue;
                    foreach (int c in Chosen)
                    {
                        // Plain elimination sets a colour's cost to its cell count. Multicriteria
                        // multiplies that count by the RGB distance to the nearest other kept
                        // colour. For example, 40 cells at distance 5 (cost 200) are removed
                        // before 10 cells at distance 30 (cost 300).
                        double Cost = Counts[c];
                        if (ColorReductionMode == ABColorReductionMode.MulticriteriaElimination)
                        {
                            ThreadColor Other = Colors[FindNearest(Colors, Chosen, Colors[c].R, Colors[c].G, Colors[c].B, c)];
                            Cost *= Math.Sqrt(Distance(Other, Colors[c].R, Colors[c].G, Colors[c].B));
                        }
                        if (Cost < MinCost)
                        {
                            MinCost = Cost;
                            Removed = c;
                        }
                    }
                    // Only the removed colour's cells are reassigned, each to its nearest
                    // remaining colour. That colour's count grows, so later costs include the
                    // merged cells.
                    Chosen.Remove(Removed);
                    for (int i = 0; i < w * h; i++)
                    {
                        if (!double.IsNaN(Cells[i * 3]) && Nearest[i] == Removed)
                        {
                            Nearest[i] = FindNearest(Colors, Chosen, Cells[i * 3], Cells[i * 3 + 1], Cells[i * 3 + 2], -1);
                            Counts[Nearest[i]]++;
                        }
                    }
                }
            }
            if (ProgressHandler != null)
                ProgressHandler(50);

            Pattern Pattern = new Pattern(w, h);
            Pattern.FabricDensity = FabricDensity;
            Pattern.PatternSizeUnit = PatternSizeUnit;
            // One raster layer covers the whole pattern. Its cell values are 1-based positions in
            // the palette added next, which follows Chosen's order; that is why a cell's value is
            // Chosen.IndexOf(c) + 1.
            RasterPatternLayer Layer = new RasterPatternLayer("Auto", 0, 0, w, h);
            Pattern.Layers.Add(Layer);
            foreach (int c in Chosen)
                Pattern.PaletteEntries.Add(Colors[c]);

            //each cell to the nearest chosen colour, the error spread Floyd-Steinberg way when dithering
            double[] Error = new double[3];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    int i = (y * w + x) * 3;
                    if (double.IsNaN(Cells[i]))
                        continue;
                    // Errors pushed from earlier cells can move a value outside 0..255, so the
                    // cell is clamped before matching. Its error is then measured from the clamped
                    // value.
                    for (int k = 0; k < 3; k++)
                        Cells[i + k] = Math.Min(255, Math.Max(0, Cells[i + k]));
                    // The match is made again against the kept colours using the possibly dithered
                    // value, rather than taken from the reduction's assignment.
                    int c = FindNearest(Colors, Chosen, Cells[i], Cells[i + 1], Cells[i + 2], -1);
                    Layer[x, y] = Chosen.IndexOf(c) + 1;
                    if (DitheringMode == ABDitheringMode.FloydSteinberg)
                    {
                        Error[0] = Cells[i] - Colors[c].R;
                        Error[1] = Cells[i + 1] - Colors[c].G;
                        Error[2] = Cells[i + 2] - Colors[c].B;
                        // The Floyd-Steinberg weights are 7/16 right, 3/16 below-left, 5/16 below
                        // and 1/16 below-right. For example, red 100 matched to thread red 90
                        // sends +4.375 to the cell on the right. Empty cells stay NaN, because NaN
                        // plus any error is NaN.
                        Spread(Cells, w, h, x + 1, y, Error, 7.0 / 16);
                        Spread(Cells, w, h, x - 1, y + 1, Error, 3.0 / 16);
                        Spread(Cells, w, h, x, y + 1, Error, 5.0 / 16);
                        Spread(Cells, w, h, x + 1, y + 1, Error, 1.0 / 16);
                    }
                }
                // Progress reports 0 at the start and 50 after the reduction, then climbs to 100
                // as each row is finished.
                if (ProgressHandler != null)
                    ProgressHandler(50 + 50.0 * (y + 1) / h);
            }

            return Pattern;
        }

        /// <summary>
        /// Averages the picture's pixels under each of w x h cells, weighted by alpha.
        /// </summary>
        private static double[] GetCells(Bitmap Picture, byte AlphaThreshold, int w, int h)
        {
            int pw = Picture.Width;
            int ph = Picture.Height;
            int[] Pixels = new int[pw * ph];
            BitmapData Data = Picture.LockBits(new Rectangle(0, 0, pw, ph), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            // Rows are copied one at a time because Stride can be larger than pw * 4. Each int
            // holds one ARGB pixel, ready for Color.FromArgb.
            for (int y = 0; y < ph; y++)
                Marshal.Copy(Data.Scan0 + y * Data.Stride, Pixels, y * pw, pw);
            Picture.UnlockBits(Data);

            double[] Cells = new double[w * h * 3];
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    // Integer division splits the pixels evenly: 10 pixels over 4 cells give
                    // columns 0-1, 2-4, 5-6 and 7-9. When there are more cells than pixels, Max
                    // keeps at least one pixel per cell, so pixels are repeated.
                    int x0 = x * pw / w, x1 = Math.Max(x0 + 1, (x + 1) * pw / w);
                    int y0 = y * ph / h, y1 = Math.Max(y0 + 1, (y + 1) * ph / h);
                    double A = 0, R = 0, G = 0, B = 0;
                    for (int sy = y0; sy < y1; sy++)
                    {
                        for (int sx = x0; sx < x1; sx++)
                        {
                            Color Pixel = Color.FromArgb(Pixels[sy * pw + sx]);
                            A += Pixel.A;
                            // Colours are weighted by alpha, so transparent pixels add nothing to
                            // the average colour.
                            R += Pixel.R * Pixel.A;
                            G += Pixel.G * Pixel.A;
                            B += Pixel.B * Pixel.A;
                        }
                    }
                    int i = (y * w + x) * 3;
                    // A cell is empty when its mean alpha is below the threshold; for example, 4
                    // pixels at threshold 128 need an alpha sum of at least 512. The A == 0 test
                    // also prevents division by zero when the threshold is 0.
                    if (A == 0 || A < AlphaThreshold * (x1 - x0) * (y1 - y0))
                        Cells[i] = double.NaN;
                    else
                    {
                        Cells[i] = R / A;
                        Cells[i + 1] = G / A;
                        Cells[i + 2] = B / A;
                    }
                }
            }
            return Cells;
        }

        private static double Distance(ThreadColor Color, double R, double G, double B)
        {
            // This is the squared RGB distance; comparisons need no square root.
            return (Color.R - R) * (Color.R - R) + (Color.G - G) * (Color.G - G) + (Color.B - B) * (Color.B - B);
        }

        /// <summary>
        /// Index of the colour of Set (other than Excluded) nearest to R, G, B; -1 when none.
        /// </summary>
        private static int FindNearest(ThreadColorCollection Colors, List<int> Set, double R, double G, double B, int Excluded)
        {
            int Nearest = -1;
            double MinDistance = double.MaxValue;
            foreach (int c in Set)
            {
                double d = Distance(Colors[c], R, G, B);
                // Using strict < keeps the first of several equally near colours, in Set order.
                if (c != Excluded && d < MinDistance)
                {
                    MinDistance = d;
                    Nearest = c;
                }
            }
            return Nearest;
        }

        private static void Spread(double[] Cells, int w, int h, int x, int y, double[] Error, double Factor)
        {
            // No y >= 0 test is needed, because errors only go to the same row or the row below.
            if (x >= 0 && x < w && y < h)
                for (int k = 0; k < 3; k++)
                    Cells[(y * w + x) * 3 + k] += Error[k] * Factor;
        }
    }
}
