/*
 * Pre-renders one small bitmap per palette entry of the assigned pattern, plus a leading tile for
 * the empty cell, so callers can fetch a finished tile by index instead of drawing each cell. The
 * Pattern setter, a real size change in SetSymbolSize and a real mode change in RenderMode all
 * call RenderSymbols. RenderSymbols clears the shared list and refills it, using one pixel routine
 * picked by mode and by the style fixed at construction. Each routine locks the bitmap as 24-bit,
 * walks every pixel through the stride, and unlocks it. A routine mixes the thread colour with a
 * greyscale symbol mask or a stitch texture from PatternSymbols, which is built at the tile size.
 * Size and mode may be set before the pattern, but no tiles exist until a non-null pattern is
 * assigned.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using IxroVio.Patterns;
using IxroVio.Threads;
using IxroVio;

namespace ABPatternDrawing
{
    /// <summary>
    /// Caches one bitmap per palette colour plus an empty-cell tile. The cache is rebuilt whenever
    /// the pattern, tile size or render mode changes. RendererStyle picks between plain chart tiles
    /// and framed legend tiles.
    /// </summary>
    public class SymbolRenderer
    {
        /// <summary>
        /// Holds Bitmap objects in palette order, offset by one; index 0 is the empty cell.
        /// </summary>
        private ArrayList fRenderedSymbols;

        /// <summary>
        /// Source of the palette whose PaletteEntries count sets how many tiles are built. It is
        /// null until assigned, and while it is null every rebuild leaves the cache empty.
        /// </summary>
        private Pattern fPattern;
        /// <summary>
        /// Starts at the enum's default value. The setter rebuilds only on change, so first
        /// assigning that same default value triggers no rebuild.
        /// </summary>
        private ABPatternRenderMode fRenderMode;
        /// <summary>
        /// Written only by the constructor, so one renderer produces either chart tiles or legend
        /// tiles for its whole lifetime.
        /// </summary>
        private RendererStyle fRendererStyle;

        /// <summary>
        /// A 10 by 10 tile is used by any rebuild that happens before SetSymbolSize is called.
        /// Because SetSymbolSize compares against these values, calling it with 10 and 10 does not
        /// rebuild.
        /// </summary>
        private int fSymbolWidth = 10;
        private int fSymbolHeight = 10;

        /// <summary>
        /// Stores the style and creates the empty list. No tiles are built here, so GetSymbolBitmap
        /// returns null for every index until a pattern is assigned.
        /// </summary>
        public SymbolRenderer(RendererStyle RendererStyle)
        {
            fRendererStyle = RendererStyle;
            fRenderedSymbols = new ArrayList();
        }

        /// <summary>
        /// Assigning null is allowed and empties the cache. Changes made to the pattern's palette
        /// after assignment are not reflected in the tiles until the pattern is assigned again, or
        /// until the size or mode changes, because RenderSymbols is private and only these setters
        /// call it.
        /// </summary>
        public Pattern Pattern
        {
            get { return fPattern; }
            set 
            {
                fPattern = value;
                // Assigning the pattern always rebuilds the tiles, even when the same pattern is
                // assigned again.
                RenderSymbols();
            }
        }

        /// <summary>
        /// Sizes below 1 are raised to 1, because a Bitmap cannot have a zero or negative size.
        /// Tiles are rebuilt only when the clamped size really changes.
        /// </summary>
        public void SetSymbolSize(int SymbolWidth, int SymbolHeight)
        {
            // Each dimension is clamped on its own. Example: SetSymbolSize(0, -3) is treated as a
            // 1 by 1 tile.
            int symSizeW = SymbolWidth;
            if (symSizeW < 1)
                symSizeW = 1;

            int symSizeH = SymbolHeight;
            if (symSizeH < 1)
                symSizeH = 1;

            // A change in either dimension is enough to rebuild. The fields are updated before
            // RenderSymbols because the rebuild reads them for both the bitmaps and the
            // PatternSymbols masks.
            if (symSizeW != fSymbolWidth || symSizeH != fSymbolHeight)
            {
                fSymbolWidth = symSizeW;
                fSymbolHeight = symSizeH;
                RenderSymbols();
            }
        }

        /// <summary>
        /// Changing the mode rebuilds every tile. Setting the same mode again does nothing.
        /// </summary>
        public ABPatternRenderMode RenderMode
        {
            get { return fRenderMode; }
            set
            {
                ABPatternRenderMode newRenderMode = value;
                if (newRenderMode != fRenderMode)
                {
                    // The field is stored before the rebuild because RenderSymbols reads the mode
                    // back through this property's getter.
                    fRenderMode = newRenderMode;
                    RenderSymbols();
                }
            }

        }

        /// <summary>
        /// Returns null for any index outside the cache instead of throwing, including when no
        /// pattern is set.
        /// </summary>
        public Bitmap GetSymbolBitmap(int Index)
        {
            // Index 0 is the empty-cell tile and palette entry k sits at k+1. The cached Bitmap
            // object itself is returned, and a later rebuild replaces it, so a reference kept
            // across a pattern, size or mode change points at an old tile.
            if ((Index >= 0) && (Index < fRenderedSymbols.Count)) return (Bitmap)fRenderedSymbols[Index];
            return null;
        }

        /// <summary>
        /// Gives how many distinct colours a mode can show with distinct tiles. The black-and-white
        /// mode doubles the count because each symbol also appears inverted. Simulation and unknown
        /// modes return 0.
        /// </summary>
        public static int GetColorsThatCanRenderCount(ABPatternRenderMode RenderMode)
        {
            int renderColors = 0;
            // The result depends only on the mode and the shared symbol count, not on any renderer
            // instance, pattern or tile size, which is why the method can be static.
            switch (RenderMode)
            {
                case ABPatternRenderMode.ColorsAndSymbols:
                case ABPatternRenderMode.ColorsOnly:
                case ABPatternRenderMode.SymbolsOnly:
                    // Example: with 20 symbols loaded, each of these three modes reports 20.
                    renderColors = SymbolFileReader.Instance.SymbolCount;
                    break;
                case ABPatternRenderMode.SymbolsOnlyBW:
                    // Example: 20 symbols give 40, matching the plain and inverted passes in the
                    // two BW tile routines.
                    renderColors = SymbolFileReader.Instance.SymbolCount * 2;
                    break;
                default:
                    renderColors = 0;
                    break;
            }
            return renderColors;
        }

        /// <summary>
        /// Builds Count+1 tiles for the current mode and style. Any mode not listed here leaves the
        /// cache empty.
        /// </summary>
        private void RenderSymbols()
        {
            // Old tiles are dropped before rebuilding. With no pattern the list stays empty and
            // GetSymbolBitmap returns null for every index.
            fRenderedSymbols.Clear();

            // This guard protects every routine below, all of which read fPattern.PaletteEntries.
            if (fPattern != null)
            {
                // The symbol and stitch masks are built at the current tile size, so their pixel
                // indices match the bitmap's x and y.
                PatternSymbols ps = new PatternSymbols(fSymbolWidth, fSymbolHeight);
                // Each case pairs a chart routine with a legend routine for the same mode. Only
                // RendererStyle.Pattern selects the chart one, and any other style value selects
                // the legend one.
                switch (RenderMode)
                {
                    case ABPatternRenderMode.ColorsAndSymbols:
                        if (fRendererStyle == RendererStyle.Pattern)
                        {
                            // The loop runs to Count inclusive, making Count+1 tiles. Tile 0 has
                            // no palette entry and is drawn as the empty cell; tile i shows
                            // palette entry i-1.
                            for (int i = 0; i <= fPattern.PaletteEntries.Count; i++)
                            {
                                // Bitmap(width, height) creates a 32-bit ARGB image. The routines
                                // lock it as 24bppRgb, so GDI+ converts the pixels on lock and
                                // converts them back on unlock.
                                Bitmap bmp = new Bitmap(fSymbolWidth, fSymbolHeight);
                                RenderColorColorsAndSymbols(bmp, i, ps);
                                // Tiles are appended in loop order, so a tile's list position
                                // equals the ColorNr it was rendered with. GetSymbolBitmap relies
                                // on this.
                                fRenderedSymbols.Add(bmp);
                            }
                        }
                        else
                        {
                            // The legend branch builds the same number of tiles as the chart
                            // branch; only the per-pixel routine differs.
                            for (int i = 0; i <= fPattern.PaletteEntries.Count; i++)
                            {
                                Bitmap bmp = new Bitmap(fSymbolWidth, fSymbolHeight);
                                RenderLegendColorsAndSymbols(bmp, i, ps);
                                fRenderedSymbols.Add(bmp);
                            }
                        }
                        break;
                    // The solid-colour routines take no PatternSymbols, so their tiles depend only
                    // on the palette colours and the tile size.
                    case ABPatternRenderMode.ColorsOnly:
                        if (fRendererStyle == RendererStyle.Pattern)
                        {
                            for (int i = 0; i <= fPattern.PaletteEntries.Count; i++)
                            {
                                Bitmap bmp = new Bitmap(fSymbolWidth, fSymbolHeight);
                                RenderColorColorsOnly(bmp, i);
                                fRenderedSymbols.Add(bmp);
                            }
                        }
                        else
                        {
                            for (int i = 0; i <= fPattern.PaletteEntries.Count; i++)
                            {
                                Bitmap bmp = new Bitmap(fSymbolWidth, fSymbolHeight);
                                RenderLegendColorsOnly(bmp, i);
                                fRenderedSymbols.Add(bmp);
                            }
                        }
                        break;
                    // Symbols are drawn in the thread colour on a white background.
                    case ABPatternRenderMode.SymbolsOnly:
                        if (fRendererStyle == RendererStyle.Pattern)
                        {
                            for (int i = 0; i <= fPattern.PaletteEntries.Count; i++)
                            {
                                Bitmap bmp = new Bitmap(fSymbolWidth, fSymbolHeight);
                                RenderColorSymbols(bmp, i, ps);
                                fRenderedSymbols.Add(bmp);
                            }
                        }
                        else
                        {
                            for (int i = 0; i <= fPattern.PaletteEntries.Count; i++)
                            {
                                Bitmap bmp = new Bitmap(fSymbolWidth, fSymbolHeight);
                                RenderLegendSymbols(bmp, i, ps);
                                fRenderedSymbols.Add(bmp);
                            }
                        }
                        break;
                    // Tile i uses symbol (i-1) modulo the symbol count and is inverted once i
                    // exceeds that count. Example with 20 symbols: tile 21 shows symbol 0
                    // inverted.
                    case ABPatternRenderMode.SymbolsOnlyBW:
                        if (fRendererStyle == RendererStyle.Pattern)
                        {
                            for (int i = 0; i <= fPattern.PaletteEntries.Count; i++)
                            {
                                Bitmap bmp = new Bitmap(fSymbolWidth, fSymbolHeight);
                                RenderColorSymbolsBW(bmp, i, ps);
                                fRenderedSymbols.Add(bmp);
                            }
                        }
                        else
                        {
                            for (int i = 0; i <= fPattern.PaletteEntries.Count; i++)
                            {
                                Bitmap bmp = new Bitmap(fSymbolWidth, fSymbolHeight);
                                RenderLegendSymbolsBW(bmp, i, ps);
                                fRenderedSymbols.Add(bmp);
                            }
                        }
                        break;
                    // Simulation draws from ps.Stitches textures rather than from ps.Symbols
                    // masks.
                    case ABPatternRenderMode.Simulation:
                        if (fRendererStyle == RendererStyle.Pattern)
                        {
                            for (int i = 0; i <= fPattern.PaletteEntries.Count; i++)
                            {
                                Bitmap bmp = new Bitmap(fSymbolWidth, fSymbolHeight);
                                RenderColorSimulation(bmp, i, ps);
                                fRenderedSymbols.Add(bmp);
                            }
                        }
                        else
                        {
                            for (int i = 0; i <= fPattern.PaletteEntries.Count; i++)
                            {
                                Bitmap bmp = new Bitmap(fSymbolWidth, fSymbolHeight);
                                RenderLegendSimulation(bmp, i, ps);
                                fRenderedSymbols.Add(bmp);
                            }
                        }
                        break;
                    // For an unlisted mode the list stays empty after the Clear above, so every
                    // lookup returns null.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Chart tile: the thread colour with its symbol mixed in against a contrast shade. With no
        /// symbols loaded it falls back to solid colour, and the empty cell is white.
        /// </summary>
        private unsafe void RenderColorColorsAndSymbols(Bitmap bmp, int ColorNr, PatternSymbols ps)
        {
            // Locking as 24bppRgb gives three bytes per pixel in blue, green, red order. That is
            // why offset 0 below receives the blue channel and offset 2 receives red.
            BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
             ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmd.Stride;
            IntPtr Scan0 = bmd.Scan0;

            ThreadColor actColor = null;
            // Index 0 means no thread colour, and each renderer then paints the empty-cell look;
            // palette entries are shifted by one.
            if (ColorNr > 0)
                actColor = fPattern.PaletteEntries[ColorNr - 1].ThreadColor;

            // Raw pointer into the locked buffer; every write below is addressed from it.
            byte* p = (byte*)(void*)Scan0;

            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    // Rows are addressed through Stride, not Width*3, because GDI+ pads each row
                    // to a multiple of 4 bytes. Example: a width of 10 gives 30 bytes of data but
                    // a stride of 32.
                    byte* currentPixel = p + (y * stride) + (x * 3);
                    // Tile 0 has no colour and becomes plain white in the final else branch.
                    if (actColor != null)
                    {
                        // With an empty symbol list, the modulo below would divide by zero. This
                        // check routes that case to solid colour instead.
                        if (ps.Symbols.Count > 0)
                        {
                            int xpos = x;
                            int ypos = y;
                            // Colours beyond the symbol count reuse symbols cyclically. Example:
                            // with 20 symbols, colour 21 gets symbol 0 again.
                            int symbolType = (ColorNr - 1) % ps.Symbols.Count;
                            // Each symbol mask holds one byte per pixel, stored row by row with a
                            // row length of ps.SymbolWidth.
                            byte[] symbol = (byte[])ps.Symbols[symbolType];
                            // r, g and b receive the contrast shade. The blend after the branch
                            // weights the thread colour by the mask byte and the shade by its
                            // complement. Example: a mask byte of 255 gives the pure thread colour
                            // and 0 gives the pure shade. A byte of 128 with thread 200 and shade
                            // 72 gives (200*128 + 72*127) / 255 = 136.
                            int r, g, b;
                            // Picks a contrast shade for the symbol: a light thread (R+G+B above
                            // 384) is darkened by 128 per channel, a dark one is lightened by 128,
                            // each clamped to 0..255. Example: thread (200,200,200) sums to 600,
                            // so the shade is (72,72,72).
                            if (((actColor.R + actColor.G + actColor.B) > (512 - 128)))
                            {
                                // Each channel is shifted separately, so a light colour can clamp
                                // to 0 in its dark channel. Example: (250,250,50) sums to 550 and
                                // gives the shade (122,122,0).
                                r = actColor.R - 128;
                                g = actColor.G - 128;
                                b = actColor.B - 128;
                                r = r < 0 ? 0 : r;
                                g = g < 0 ? 0 : g;
                                b = b < 0 ? 0 : b;
                            }
                            else
                            {
                                // Example: the dark thread (30,60,200) sums to 290 and gives the
                                // shade (158,188,255), with blue clamped from 328.
                                r = actColor.R + 128;
                                g = actColor.G + 128;
                                b = actColor.B + 128;
                                r = r > 255 ? 255 : r;
                                g = g > 255 ? 255 : g;
                                b = b > 255 ? 255 : b;
                            }
                            *currentPixel = (byte)(((actColor.B * symbol[(ps.SymbolWidth * ypos) + xpos])
                                 + (b * (255 - symbol[(ps.SymbolWidth * ypos) + xpos]))) / 255);
                            *(currentPixel + 1) = (byte)(((actColor.G * symbol[(ps.SymbolWidth * ypos) + xpos])
                                 + (g * (255 - symbol[(ps.SymbolWidth * ypos) + xpos]))) / 255);
                            *(currentPixel + 2) = (byte)(((actColor.R * symbol[(ps.SymbolWidth * ypos) + xpos])
                                 + (r * (255 - symbol[(ps.SymbolWidth * ypos) + xpos]))) / 255);
                        }
                        else
                        {
                            *currentPixel = actColor.B;
                            *(currentPixel + 1) = actColor.G;
                            *(currentPixel + 2) = actColor.R;
                        }
                    }
                    else
                    {
                        *currentPixel = (byte)0xFF;
                        *(currentPixel + 1) = (byte)0xFF;
                        *(currentPixel + 2) = (byte)0xFF;
                    }
                }
            }
            // The bits must be unlocked before the bitmap is drawn or used again. An exception
            // thrown inside the loop would leave them locked, since there is no finally block.
            bmp.UnlockBits(bmd);
        }

        /// <summary>
        /// Legend variant of the colour-and-symbol tile, with a one-pixel black frame.
        /// </summary>
        private unsafe void RenderLegendColorsAndSymbols(Bitmap bmp, int ColorNr, PatternSymbols ps)
        {
            // Uses the same lock, pixel layout and blending as the chart tile; only the frame test
            // is added.
            BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
             ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmd.Stride;
            IntPtr Scan0 = bmd.Scan0;

            ThreadColor actColor = null;
            if (ColorNr > 0)
                actColor = fPattern.PaletteEntries[ColorNr - 1].ThreadColor;

            byte* p = (byte*)(void*)Scan0;

            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    byte* currentPixel = p + (y * stride) + (x * 3);
                    // The outermost ring of pixels becomes the black legend frame, so the symbol
                    // or colour only shows in the inner (width-2)x(height-2) area.
                    if ((x == 0) || (y == 0) || (x == fSymbolWidth - 1) || (y == fSymbolHeight - 1))
                    {
                        *currentPixel = (byte)0x00;
                        *(currentPixel + 1) = (byte)0x00;
                        *(currentPixel + 2) = (byte)0x00;
                    }
                    else if (actColor != null)
                    {
                        // Same divide-by-zero guard as the chart tile. With no symbols loaded, the
                        // inside of the frame shows the solid thread colour.
                        if (ps.Symbols.Count > 0)
                        {
                            int xpos = x;
                            int ypos = y;
                            // Example: ColorNr 1 (palette entry 0) uses symbol 0. With 20 symbols,
                            // ColorNr 21 wraps to symbol 0 as well, so those two legend tiles
                            // differ only in colour.
                            int symbolType = (ColorNr - 1) % ps.Symbols.Count;
                            byte[] symbol = (byte[])ps.Symbols[symbolType];
                            int r, g, b;
                            // The comparison is strict, so a colour whose channels sum to exactly
                            // 384 counts as dark and is lightened.
                            if (((actColor.R + actColor.G + actColor.B) > (512 - 128)))
                            {
                                r = actColor.R - 128;
                                g = actColor.G - 128;
                                b = actColor.B - 128;
                                r = r < 0 ? 0 : r;
                                g = g < 0 ? 0 : g;
                                b = b < 0 ? 0 : b;
                            }
                            else
                            {
                                r = actColor.R + 128;
                                g = actColor.G + 128;
                                b = actColor.B + 128;
                                r = r > 255 ? 255 : r;
                                g = g > 255 ? 255 : g;
                                b = b > 255 ? 255 : b;
                            }
                            *currentPixel = (byte)(((actColor.B * symbol[(ps.SymbolWidth * ypos) + xpos])
                                 + (b * (255 - symbol[(ps.SymbolWidth * ypos) + xpos]))) / 255);
                            *(currentPixel + 1) = (byte)(((actColor.G * symbol[(ps.SymbolWidth * ypos) + xpos])
                                 + (g * (255 - symbol[(ps.SymbolWidth * ypos) + xpos]))) / 255);
                            *(currentPixel + 2) = (byte)(((actColor.R * symbol[(ps.SymbolWidth * ypos) + xpos])
                                 + (r * (255 - symbol[(ps.SymbolWidth * ypos) + xpos]))) / 255);
                        }
                        else
                        {
                            *currentPixel = actColor.B;
                            *(currentPixel + 1) = actColor.G;
                            *(currentPixel + 2) = actColor.R;
                        }
                    }
                    else
                    {
                        *currentPixel = (byte)0xFF;
                        *(currentPixel + 1) = (byte)0xFF;
                        *(currentPixel + 2) = (byte)0xFF;
                    }
                }
            }
            // Unlocking writes the converted pixels back before RenderSymbols stores the bitmap in
            // the cache.
            bmp.UnlockBits(bmd);
        }

        /// <summary>
        /// Chart tile showing only the thread colour; the empty cell is white.
        /// </summary>
        private unsafe void RenderColorColorsOnly(Bitmap bmp, int ColorNr)
        {
            // No mask is involved, so every pixel of a given tile gets the same value.
            BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
              ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmd.Stride;
            IntPtr Scan0 = bmd.Scan0;

            ThreadColor actColor = null;
            if (ColorNr > 0)
                actColor = fPattern.PaletteEntries[ColorNr - 1].ThreadColor;

            byte* p = (byte*)(void*)Scan0;

            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    byte* currentPixel = p + (y * stride) + (x * 3);
                    // Tile 0 is white; every other tile is its palette colour, written as B, G, R.
                    if (actColor != null)
                    {
                        *currentPixel = actColor.B;
                        *(currentPixel + 1) = actColor.G;
                        *(currentPixel + 2) = actColor.R;
                    }
                    else
                    {
                        *currentPixel = (byte)0xFF;
                        *(currentPixel + 1) = (byte)0xFF;
                        *(currentPixel + 2) = (byte)0xFF;
                    }
                }
            }
            bmp.UnlockBits(bmd);
        }

        /// <summary>
        /// Legend solid-colour tile with a one-pixel black frame.
        /// </summary>
        private unsafe void RenderLegendColorsOnly(Bitmap bmp, int ColorNr)
        {
            // For a 10 by 10 tile, 36 frame pixels are black and the inner 64 pixels carry the
            // colour, or white for tile 0.
            BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
             ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmd.Stride;
            IntPtr Scan0 = bmd.Scan0;

            ThreadColor actColor = null;
            if (ColorNr > 0)
                actColor = fPattern.PaletteEntries[ColorNr - 1].ThreadColor;

            byte* p = (byte*)(void*)Scan0;

            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    byte* currentPixel = p + (y * stride) + (x * 3);
                    // A width or height of 1 or 2 leaves no inner pixels, because every x or y is
                    // then 0 or the last index, so the whole tile becomes black.
                    if ((x == 0) || (y == 0) || (x == fSymbolWidth - 1) || (y == fSymbolHeight - 1))
                    {
                        *currentPixel = (byte)0x00;
                        *(currentPixel + 1) = (byte)0x00;
                        *(currentPixel + 2) = (byte)0x00;
                    }
                    else if (actColor != null)
                    {
                        *currentPixel = actColor.B;
                        *(currentPixel + 1) = actColor.G;
                        *(currentPixel + 2) = actColor.R;
                    }
                    else
                    {
                        *currentPixel = (byte)0xFF;
                        *(currentPixel + 1) = (byte)0xFF;
                        *(currentPixel + 2) = (byte)0xFF;
                    }
                }
            }
            bmp.UnlockBits(bmd);
        }

        /// <summary>
        /// Symbol tinted by the thread colour on a white background. With no symbols loaded the
        /// tile is plain white.
        /// </summary>
        private unsafe void RenderColorSymbols(Bitmap bmp, int ColorNr, PatternSymbols ps)
        {
            // The symbol is drawn in the thread colour on white; the contrast shade used by the
            // colour-and-symbol tiles plays no part here.
            BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
              ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmd.Stride;
            IntPtr Scan0 = bmd.Scan0;
            ThreadColor actColor = null;
            if (ColorNr > 0)
            {
                actColor = fPattern.PaletteEntries[ColorNr - 1].ThreadColor;
            }

            byte* p = (byte*)(void*)Scan0;

            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    byte* currentPixel = p + (y * stride) + (x * 3);
                    if (actColor != null)
                    {
                        // An empty symbol list leaves the tile white. The colour-and-symbol tiles
                        // fall back to solid colour in that case instead.
                        if (ps.Symbols.Count > 0)
                        {
                            int xpos = x;
                            int ypos = y;
                            int symbolType = (ColorNr - 1) % ps.Symbols.Count;
                            byte[] symbol = (byte[])ps.Symbols[symbolType];
                            // Screen-style mix: where the symbol byte is 255 the pixel stays
                            // white, and where it is 0 it takes the full thread colour. Example:
                            // byte 0 with thread R=100 gives 255-(255*155/255)=100.
                            int r = 255 - (((255 - symbol[(ps.SymbolWidth * ypos) + xpos]) * (255 - actColor.R)) / 255);
                            // Example: a mask byte of 128 with thread G=100 gives 255 -
                            // (127*155/255) = 178, a lighter tint of the thread.
                            int g = 255 - (((255 - symbol[(ps.SymbolWidth * ypos) + xpos]) * (255 - actColor.G)) / 255);
                            int b = 255 - (((255 - symbol[(ps.SymbolWidth * ypos) + xpos]) * (255 - actColor.B)) / 255);
                            // For byte inputs the formula already lies within 0..255; the clamps
                            // bound the values before the byte casts.
                            r = r < 0 ? 0 : r;
                            g = g < 0 ? 0 : g;
                            b = b < 0 ? 0 : b;
                            r = r > 255 ? 255 : r;
                            g = g > 255 ? 255 : g;
                            b = b > 255 ? 255 : b;
                            *currentPixel = (byte)b;
                            *(currentPixel + 1) = (byte)g;
                            *(currentPixel + 2) = (byte)r;
                        }
                        else
                        {
                            *currentPixel = (byte)0xFF;
                            *(currentPixel + 1) = (byte)0xFF;
                            *(currentPixel + 2) = (byte)0xFF;
                        }
                    }
                    else
                    {
                        *currentPixel = (byte)0xFF;
                        *(currentPixel + 1) = (byte)0xFF;
                        *(currentPixel + 2) = (byte)0xFF;
                    }
                }
            }
            bmp.UnlockBits(bmd);
        }

        /// <summary>
        /// Legend variant of the tinted symbol tile, with a black frame.
        /// </summary>
        private unsafe void RenderLegendSymbols(Bitmap bmp, int ColorNr, PatternSymbols ps)
        {
            // Tinted symbol inside a black frame; the mask selection and colour maths match the
            // chart version.
            BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
             ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmd.Stride;
            IntPtr Scan0 = bmd.Scan0;
            ThreadColor actColor = null;
            if (ColorNr > 0)
            {
                actColor = fPattern.PaletteEntries[ColorNr - 1].ThreadColor;
            }

            byte* p = (byte*)(void*)Scan0;

            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    byte* currentPixel = p + (y * stride) + (x * 3);
                    // The frame is tested before the colour, so tile 0 also gets a black border
                    // around its white centre.
                    if ((x == 0) || (y == 0) || (x == fSymbolWidth - 1) || (y == fSymbolHeight - 1))
                    {
                        *currentPixel = (byte)0x00;
                        *(currentPixel + 1) = (byte)0x00;
                        *(currentPixel + 2) = (byte)0x00;
                    }
                    else if (actColor != null)
                    {
                        // With no symbols loaded, the inner area is white for every colour.
                        if (ps.Symbols.Count > 0)
                        {
                            int xpos = x;
                            int ypos = y;
                            int symbolType = (ColorNr - 1) % ps.Symbols.Count;
                            byte[] symbol = (byte[])ps.Symbols[symbolType];
                            // Example: a mask byte of 255 gives 255 on every channel whatever the
                            // thread colour, so the light parts of a symbol match the white of the
                            // empty tile.
                            int r = 255 - (((255 - symbol[(ps.SymbolWidth * ypos) + xpos]) * (255 - actColor.R)) / 255);
                            int g = 255 - (((255 - symbol[(ps.SymbolWidth * ypos) + xpos]) * (255 - actColor.G)) / 255);
                            int b = 255 - (((255 - symbol[(ps.SymbolWidth * ypos) + xpos]) * (255 - actColor.B)) / 255);
                            r = r < 0 ? 0 : r;
                            g = g < 0 ? 0 : g;
                            b = b < 0 ? 0 : b;
                            r = r > 255 ? 255 : r;
                            g = g > 255 ? 255 : g;
                            b = b > 255 ? 255 : b;
                            *currentPixel = (byte)b;
                            *(currentPixel + 1) = (byte)g;
                            *(currentPixel + 2) = (byte)r;
                        }
                        else
                        {
                            *currentPixel = (byte)0xFF;
                            *(currentPixel + 1) = (byte)0xFF;
                            *(currentPixel + 2) = (byte)0xFF;
                        }
                    }
                    else
                    {
                        *currentPixel = (byte)0xFF;
                        *(currentPixel + 1) = (byte)0xFF;
                        *(currentPixel + 2) = (byte)0xFF;
                    }
                }
            }
            bmp.UnlockBits(bmd);
        }

        /// <summary>
        /// Grey symbol tile that ignores the thread colour apart from whether one exists.
        /// </summary>
        private unsafe void RenderColorSymbolsBW(Bitmap bmp, int ColorNr, PatternSymbols ps)
        {
            // The mask byte is copied to all three channels, giving greys. The thread colour only
            // decides whether a symbol is drawn or the tile stays white.
            BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
             ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmd.Stride;
            IntPtr Scan0 = bmd.Scan0;
            ThreadColor actColor = null;
            if (ColorNr > 0)
            {
                actColor = fPattern.PaletteEntries[ColorNr - 1].ThreadColor;
            }

            byte* p = (byte*)(void*)Scan0;

            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    byte* currentPixel = p + (y * stride) + (x * 3);
                    // Tile 0 is white, the same as a mask whose bytes are all 255.
                    if (actColor != null)
                    {
                        if (ps.Symbols.Count > 0)
                        {
                            int xpos = x;
                            int ypos = y;
                            // Example with 20 symbols: ColorNr 5 takes symbol 4 as is, and ColorNr
                            // 25 takes symbol 4 inverted. ColorNr 45 also maps to symbol 4 and,
                            // being above 20, is inverted too, so beyond twice the symbol count
                            // the tiles repeat.
                            int symbolType = (ColorNr - 1) % ps.Symbols.Count;
                            byte[] symbol = (byte[])ps.Symbols[symbolType];
                            // The first pass through the symbols draws them as they are. Colours
                            // past the symbol count reuse the same symbols with inverted grey, so
                            // each symbol serves two colours. This is why
                            // GetColorsThatCanRenderCount doubles the count for this mode.
                            if (ColorNr <= ps.Symbols.Count)
                            {
                                *currentPixel = symbol[(ps.SymbolWidth * ypos) + xpos];
                                *(currentPixel + 1) = symbol[(ps.SymbolWidth * ypos) + xpos];
                                *(currentPixel + 2) = symbol[(ps.SymbolWidth * ypos) + xpos];
                            }
                            else
                            {
                                *currentPixel = (byte)(255 - symbol[(ps.SymbolWidth * ypos) + xpos]);
                                *(currentPixel + 1) = (byte)(255 - symbol[(ps.SymbolWidth * ypos) + xpos]);
                                *(currentPixel + 2) = (byte)(255 - symbol[(ps.SymbolWidth * ypos) + xpos]);
                            }
                        }
                        else
                        {
                            *currentPixel = (byte)0xFF;
                            *(currentPixel + 1) = (byte)0xFF;
                            *(currentPixel + 2) = (byte)0xFF;
                        }
                    }
                    else
                    {
                        *currentPixel = (byte)0xFF;
                        *(currentPixel + 1) = (byte)0xFF;
                        *(currentPixel + 2) = (byte)0xFF;
                    }
                }
            }
            bmp.UnlockBits(bmd);
        }

        /// <summary>
        /// Legend variant of the grey symbol tile, with a black frame.
        /// </summary>
        private unsafe void RenderLegendSymbolsBW(Bitmap bmp, int ColorNr, PatternSymbols ps)
        {
            // Uses the same plain and inverted grey scheme as the chart BW tile, inside a
            // one-pixel black frame.
            BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
             ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmd.Stride;
            IntPtr Scan0 = bmd.Scan0;
            ThreadColor actColor = null;
            if (ColorNr > 0)
            {
                actColor = fPattern.PaletteEntries[ColorNr - 1].ThreadColor;
            }

            byte* p = (byte*)(void*)Scan0;

            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    byte* currentPixel = p + (y * stride) + (x * 3);
                    // Frame pixels are written black before the symbol branch, for plain and
                    // inverted tiles alike.
                    if ((x == 0) || (y == 0) || (x == fSymbolWidth - 1) || (y == fSymbolHeight - 1))
                    {
                        *currentPixel = (byte)0x00;
                        *(currentPixel + 1) = (byte)0x00;
                        *(currentPixel + 2) = (byte)0x00;
                    }
                    else if (actColor != null)
                    {
                        // With no symbols loaded, the inner area is white for every colour.
                        if (ps.Symbols.Count > 0)
                        {
                            int xpos = x;
                            int ypos = y;
                            // Example with 20 symbols: ColorNr 1 and ColorNr 21 both use symbol 0,
                            // the first drawn plain and the second inverted.
                            int symbolType = (ColorNr - 1) % ps.Symbols.Count;
                            byte[] symbol = (byte[])ps.Symbols[symbolType];
                            // Colours up to the symbol count draw the symbol as it is; later
                            // colours reuse it inverted, giving two distinct tiles per symbol.
                            if (ColorNr <= ps.Symbols.Count)
                            {
                                *currentPixel = symbol[(ps.SymbolWidth * ypos) + xpos];
                                *(currentPixel + 1) = symbol[(ps.SymbolWidth * ypos) + xpos];
                                *(currentPixel + 2) = symbol[(ps.SymbolWidth * ypos) + xpos];
                            }
                            else
                            {
                                *currentPixel = (byte)(255 - symbol[(ps.SymbolWidth * ypos) + xpos]);
                                *(currentPixel + 1) = (byte)(255 - symbol[(ps.SymbolWidth * ypos) + xpos]);
                                *(currentPixel + 2) = (byte)(255 - symbol[(ps.SymbolWidth * ypos) + xpos]);
                            }
                        }
                        else
                        {
                            *currentPixel = (byte)0xFF;
                            *(currentPixel + 1) = (byte)0xFF;
                            *(currentPixel + 2) = (byte)0xFF;
                        }
                    }
                    else
                    {
                        *currentPixel = (byte)0xFF;
                        *(currentPixel + 1) = (byte)0xFF;
                        *(currentPixel + 2) = (byte)0xFF;
                    }
                }
            }
            bmp.UnlockBits(bmd);
        }

        /// <summary>
        /// Simulated stitch tile. Thread colours use stitch texture 1, and the empty cell uses
        /// texture 0 tinted. Missing textures fall back to solid colour or white.
        /// </summary>
        private unsafe void RenderColorSimulation(Bitmap bmp, int ColorNr, PatternSymbols ps)
        {
            // The brightness of a stitch texture is added to the thread colour pixel by pixel,
            // instead of blending with a symbol mask.
            BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
             ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmd.Stride;
            IntPtr Scan0 = bmd.Scan0;
            ThreadColor actColor = null;
            if (ColorNr > 0)
            {
                actColor = fPattern.PaletteEntries[ColorNr - 1].ThreadColor;
            }

            byte* p = (byte*)(void*)Scan0;
            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    byte* currentPixel = p + (y * stride) + (x * 3);
                    if (actColor != null)
                    {
                        // At least two textures are needed because index 1 is read. With fewer,
                        // coloured tiles are the solid thread colour.
                        if (ps.Stitches.Count >= 2)
                        {
                            // The texture is indexed with ps.SymbolWidth as its row length, the
                            // same layout as the symbol masks.
                            byte[] stitch = (byte[])ps.Stitches[1];
                            // Stitch texture index 1 is shifted by the thread colour around an
                            // offset of 188. A texture byte of 188 reproduces the thread colour
                            // exactly; brighter or darker texture bytes lighten or darken it,
                            // clamped to 0..255.
                            int r = stitch[(ps.SymbolWidth * y) + x] + actColor.R - 188;
                            // Example: texture byte 200 with thread (100,150,250) gives
                            // (112,162,262), and blue is clamped to 255.
                            int g = stitch[(ps.SymbolWidth * y) + x] + actColor.G - 188;
                            int b = stitch[(ps.SymbolWidth * y) + x] + actColor.B - 188;
                            // Texture bytes below 188 darken the colour. Example: byte 100 with
                            // R=50 gives -38, which is clamped to 0.
                            r = r < 0 ? 0 : r;
                            g = g < 0 ? 0 : g;
                            b = b < 0 ? 0 : b;
                            r = r > 255 ? 255 : r;
                            g = g > 255 ? 255 : g;
                            b = b > 255 ? 255 : b;
                            *currentPixel = (byte)b;
                            *(currentPixel + 1) = (byte)g;
                            *(currentPixel + 2) = (byte)r;
                        }
                        else
                        {
                            *currentPixel = actColor.B;
                            *(currentPixel + 1) = actColor.G;
                            *(currentPixel + 2) = actColor.R;
                        }
                    }
                    else
                    {
                        // The empty cell needs only texture 0, so with a single texture tile 0 is
                        // still textured while the coloured tiles fall back to solid colour.
                        if (ps.Stitches.Count >= 1)
                        {
                            byte[] stitch = (byte[])ps.Stitches[0];
                            // With no thread colour, texture index 0 is scaled by 1.4 and offset
                            // less for red than for blue, which tints the empty cell. Example: a
                            // byte of 150 gives (130,110,80) as R,G,B.
                            int r = (int)(stitch[(ps.SymbolWidth * y) + x] * 1.4 - 80);
                            // The (int) cast truncates toward zero before the clamps. Example:
                            // byte 50 gives 70 before the offsets, then (-10,-30,-60), all clamped
                            // to 0, so dark texture areas turn black.
                            int g = (int)(stitch[(ps.SymbolWidth * y) + x] * 1.4 - 100);
                            int b = (int)(stitch[(ps.SymbolWidth * y) + x] * 1.4 - 130);
                            r = r < 0 ? 0 : r;
                            g = g < 0 ? 0 : g;
                            b = b < 0 ? 0 : b;
                            // The upper clamp matters for bright bytes. Example: byte 255 gives
                            // 357 before the offsets, so red is 277 clamped to 255, green is 257
                            // clamped to 255, and blue is 227.
                            r = r > 255 ? 255 : r;
                            g = g > 255 ? 255 : g;
                            b = b > 255 ? 255 : b;
                            *currentPixel = (byte)b;
                            *(currentPixel + 1) = (byte)g;
                            *(currentPixel + 2) = (byte)r;
                        }
                        else
                        {
                            *currentPixel = (byte)0xFF;
                            *(currentPixel + 1) = (byte)0xFF;
                            *(currentPixel + 2) = (byte)0xFF;
                        }

                    }
                }
            }
            bmp.UnlockBits(bmd);
        }

        /// <summary>
        /// Legend variant of the stitch simulation, with a black frame.
        /// </summary>
        private unsafe void RenderLegendSimulation(Bitmap bmp, int ColorNr, PatternSymbols ps)
        {
            // The frame is drawn first; inside it, coloured tiles get the same texture shading and
            // tile 0 the same tint as the chart simulation.
            BitmapData bmd = bmp.LockBits(new Rectangle(0, 0, bmp.Width, bmp.Height),
             ImageLockMode.ReadWrite, PixelFormat.Format24bppRgb);

            int stride = bmd.Stride;
            IntPtr Scan0 = bmd.Scan0;
            ThreadColor actColor = null;
            if (ColorNr > 0)
            {
                actColor = fPattern.PaletteEntries[ColorNr - 1].ThreadColor;
            }
            
            byte* p = (byte*)(void*)Scan0;
            for (int y = 0; y < bmp.Height; ++y)
            {
                for (int x = 0; x < bmp.Width; ++x)
                {
                    byte* currentPixel = p + (y * stride) + (x * 3);
                    // A tile narrower or shorter than 3 pixels has no interior, so the textures
                    // are never sampled and the tile is entirely black.
                    if ((x == 0) || (y == 0) || (x == fSymbolWidth - 1) || (y == fSymbolHeight - 1))
                    {
                        *currentPixel = (byte)0x00;
                        *(currentPixel + 1) = (byte)0x00;
                        *(currentPixel + 2) = (byte)0x00;
                    }
                    else if (actColor != null)
                    {
                        // Coloured tiles need at least two textures here as well; with fewer, the
                        // interior is the solid thread colour.
                        if (ps.Stitches.Count >= 2)
                        {
                            byte[] stitch = (byte[])ps.Stitches[1];
                            // Same texture shading as the chart simulation: a texture byte of 188
                            // leaves the thread colour unchanged.
                            int r = stitch[(ps.SymbolWidth * y) + x] + actColor.R - 188;
                            int g = stitch[(ps.SymbolWidth * y) + x] + actColor.G - 188;
                            int b = stitch[(ps.SymbolWidth * y) + x] + actColor.B - 188;
                            r = r < 0 ? 0 : r;
                            g = g < 0 ? 0 : g;
                            b = b < 0 ? 0 : b;
                            r = r > 255 ? 255 : r;
                            g = g > 255 ? 255 : g;
                            b = b > 255 ? 255 : b;
                            *currentPixel = (byte)b;
                            *(currentPixel + 1) = (byte)g;
                            *(currentPixel + 2) = (byte)r;
                        }
                        else
                        {
                            *currentPixel = actColor.B;
                            *(currentPixel + 1) = actColor.G;
                            *(currentPixel + 2) = actColor.R;
                        }
                    }
                    else
                    {
                        // Tile 0 needs only texture 0; without any texture its interior is white.
                        if (ps.Stitches.Count >= 1)
                        {
                            byte[] stitch = (byte[])ps.Stitches[0];
                            // Empty-cell tint as in the chart simulation: a byte of 150 gives
                            // R,G,B (130,110,80).
                            int r = (int)(stitch[(ps.SymbolWidth * y) + x] * 1.4 - 80);
                            int g = (int)(stitch[(ps.SymbolWidth * y) + x] * 1.4 - 100);
                            int b = (int)(stitch[(ps.SymbolWidth * y) + x] * 1.4 - 130);
                            r = r < 0 ? 0 : r;
                            g = g < 0 ? 0 : g;
                            b = b < 0 ? 0 : b;
                            r = r > 255 ? 255 : r;
                            g = g > 255 ? 255 : g;
                            b = b > 255 ? 255 : b;
                            *currentPixel = (byte)b;
                            *(currentPixel + 1) = (byte)g;
                            *(currentPixel + 2) = (byte)r;
                        }
                        else
                        {
                            *currentPixel = (byte)0xFF;
                            *(currentPixel + 1) = (byte)0xFF;
                            *(currentPixel + 2) = (byte)0xFF;
                        }
                    }
                }
            }
            bmp.UnlockBits(bmd);
        }
    }
}
