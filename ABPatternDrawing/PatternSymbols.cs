/*
 * Builds two lists of grayscale byte arrays for one symbol size, each array SymbolWidth ×
 * SymbolHeight and stored row by row. The first list holds symbols rasterized from the metafile of
 * the shared SymbolFileReader, and the second holds stitches resampled from that reader's 64x64
 * stitch arrays. SetSymbolSize stores the size and rebuilds both lists, and the constructor runs
 * it, so the lists are filled once the object exists. Every later size change clears and refills
 * the same list objects, so references taken from Symbols or Stitches see each rebuild.
 */
using System;

namespace ABPatternDrawing
{
    public class PatternSymbols
    {
        /// <summary>
        /// Shared reader that supplies the source metafile, its per-symbol cell size and the raw
        /// stitch arrays.
        /// </summary>
        private SymbolFileReader sfr;

        private System.Collections.ArrayList fSymbols;
        private System.Collections.ArrayList fStitches;
        
        public PatternSymbols() : this(10, 10)
        {

        }

        private int fSymbolWidth = 10;
        private int fSymbolHeight = 10;
        public PatternSymbols(int SymbolWidth, int SymbolHeight)
        {
            fSymbols = new System.Collections.ArrayList();
            fStitches = new System.Collections.ArrayList();
            sfr = SymbolFileReader.Instance;

            SetSymbolSize(SymbolWidth, SymbolHeight);
        }

        public int SymbolWidth
        {
            get { return fSymbolWidth; }
        }

        public int SymbolHeight
        {
            get { return fSymbolHeight; }
        }

        public System.Collections.ArrayList Symbols
        {
            get { return fSymbols; }
        }

        public System.Collections.ArrayList Stitches
        {
            get { return fStitches; }
        }

        public void SetSymbolSize(int SymbolWidth, int SymbolHeight)
        {
            fSymbolWidth = SymbolWidth;
            fSymbolHeight = SymbolHeight;

            PrepareSymbols();
            PrepareStitches();
        }

        /// <summary>
        /// Symbols sit side by side in one row of the metafile, with symbol i in the cell starting
        /// at i × MetafileSymbolWidth. Each cell is scaled with high-quality settings into a new
        /// bitmap of the target size. Any exception ends the loop silently, leaving the list
        /// holding only the symbols finished before it.
        /// </summary>
        private void PrepareSymbols()
        {
            try
            {
                fSymbols.Clear();

                for (int i = 0; i < sfr.MetafileSymbolCount; i++)
                {
                    // get the symbol data
                    System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(SymbolWidth, SymbolHeight);
                    System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp);
                    g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                    g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    g.DrawImage(sfr.SymbolsMetafile, new System.Drawing.Rectangle(0, 0, SymbolWidth, SymbolHeight), new System.Drawing.Rectangle(i * sfr.MetafileSymbolWidth, 0, sfr.MetafileSymbolWidth, sfr.MetafileSymbolHeight), System.Drawing.GraphicsUnit.Pixel);
                    g.Dispose();

                    byte[] symData = new byte[SymbolWidth * SymbolHeight];
                    for (int py = 0; py < SymbolHeight; py++)
                    {
                        for (int px = 0; px < SymbolWidth; px++)
                        {
                            // Each byte is 255 minus the pixel's alpha, so fully covered pixels
                            // become 0 and untouched ones 255. A pixel with alpha 128 gives 127.
                            symData[py * SymbolWidth + px] = (byte)(255 - bmp.GetPixel(px, py).A);
                        }
                    }

                    fSymbols.Add(symData);
                    bmp.Dispose();
                }
            }
            catch
            {
                //ignore
            }
        }

        /// <summary>
        /// Shrinks each 64x64 source stitch to the symbol size in two steps. First it box-averages
        /// by a power-of-two factor, then it bilinearly resamples the averaged grid to the exact
        /// size.
        /// </summary>
        private void PrepareStitches()
        {
            int cellWidth = 64;
            int cellHeight = 64;
            fStitches.Clear();
            for (int ss = 0; ss < sfr.Stitches.Count; ss++)
            {
                byte[] stitchData = new byte[SymbolWidth * SymbolHeight];
                byte[] origStitchData = (byte[])sfr.Stitches[ss];

                // The scale is the largest power of two not above 64 / size. Size 10 gives 6.4,
                // log2 about 2.68, floor 2, so scale 4 and a 16x16 grid; size 60 gives scale 1 and
                // the full 64x64 grid.
                int scaleX = (int)Math.Pow(2,Math.Floor(Math.Log(cellWidth / (double)SymbolWidth, 2.0)));
                int scaleY = (int)Math.Pow(2,Math.Floor(Math.Log(cellHeight / (double)SymbolHeight, 2.0)));
                
                // For sizes above 64 the power is a fraction such as 0.5 that casts to 0, so it is
                // raised to 1 and no averaging takes place.
                if (scaleX < 1) scaleX = 1;
                if (scaleY < 1) scaleY = 1;

                int cellCountX = cellWidth / scaleX;
                int cellCountY = cellHeight / scaleY;

                // The buffer is allocated at 64x64 but filled with stride cellCountX, so only the
                // first cellCountX × cellCountY bytes are used.
                byte[] transData = new byte[cellWidth *cellHeight];
                for (int ty = 0; ty < cellCountY; ty++)
                {
                    for (int tx = 0; tx < cellCountX; tx++)
                    {
                        int newValue = 0;

                        for (int sy = 0; sy < scaleY; sy++)
                        {
                            for (int sx = 0; sx < scaleX; sx++)
                            {
                                int posx = tx * scaleX + sx;
                                int posy = ty * scaleY + sy;

                                newValue += origStitchData[posy * cellWidth + posx];
                            }
                        }
                        // Integer division truncates the block average. For example, a 4x4 block
                        // summing to 2000 gives 125.
                        newValue /= (scaleX * scaleY);

                        transData[ty * cellCountX + tx] = (byte)newValue;

                    }
                }

                for (int py = 0; py < SymbolHeight; py++)
                {
                    for (int px = 0; px < SymbolWidth; px++)
                    {
                        // posx, posY is the position in the trasndata array that correspons to px, py location
                        double posX = 0;
                        // Maps the first and last output pixels onto the first and last grid
                        // cells. For size 10 on a 16-cell grid, px 9 gives 15 and px 1 gives 1.67.
                        // A size of 1 skips the mapping to avoid dividing by zero.
                        if (SymbolWidth > 1) posX = px * (cellCountX-1) / (double)(SymbolWidth -1);
                        double posY = 0;
                        if (SymbolHeight > 1) posY = py * (cellCountY-1) / (double)(SymbolHeight - 1);
                        
                        double p00 = Math.Floor(posX);  //pixel coordinates grid lower left front
                        double p10 = p00 + 1;           //pixel coordinates grid lower right rear

                        // Each neighbor's weight is set by its distance: at posX 1.67, cell 1 gets
                        // 0.33 and cell 2 gets 0.67.
                        double p10_fork = posX - p00;
                        double p00_fork = 1 - p10_fork;
                      
                        if (p00 < 0) p00 = 0;
                        // On the last column p10 would fall past the grid and is pulled back. Its
                        // weight is 0 there, because posX is a whole number.
                        if (p10 > cellCountX -1) p10 = cellCountX - 1;
                        
                        double p01 = Math.Floor(posY);  //pixel coordinates grid upper left
                        double p11 = p01 + 1; ;         //pixel coordinates grid upper right

                        double p11_fork = posY - p01;
                        double p01_fork = 1- p11_fork;

                        if (p01 < 0) p01 = 0;
                        if (p11 > cellCountY -1) p11 = cellCountY - 1;
                        
                        // Blends the four surrounding grid values. The weights sum to 1, so the
                        // result already lies within 0..255 and the clamps below leave it
                        // unchanged.
                        double newValue = transData[(int)(p01*cellCountX + p00)]*p00_fork*p01_fork + transData[(int)(p01 * cellCountX + p10)]*p10_fork*p01_fork + transData[(int)(p11 * cellCountX + p00)]*p00_fork*p11_fork + transData[(int)(p11 * cellCountX + p10)] * p10_fork*p11_fork;
                        if (newValue < 0) newValue = 0;
                        if (newValue > 255) newValue = 255;

                        stitchData[py*SymbolWidth+px] = (byte)newValue;

                    }
                }

                fStitches.Add(stitchData);
            }
        }

    }
}
