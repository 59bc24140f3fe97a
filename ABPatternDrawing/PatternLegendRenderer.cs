/*
 * Draws a four-column palette table for a pattern: a header row of localized column titles and,
 * for a given palette entry, a row with its symbol image, thread color name, palette name, stitch
 * count and the number of threads needed. Both row kinds place their columns with the same
 * formula. That formula is scaled by a zoom factor taken from the row width, so the header and
 * entry dividers line up when HeaderWidth equals EntryWidth. The caller supplies the Graphics and
 * the top-left corner of every row, so stacking the rows is up to the caller.
 */
using System;

namespace ABPatternDrawing
{
    public class PatternLegendRenderer
    {
        private IxroVio.Patterns.Pattern fPattern;
        private SymbolRenderer renderer;

        /// <summary>
        /// Row sizes in pixels. A width of 600 is the reference at which column positions and font
        /// sizes come out at zoom 1.0. The constructor overwrites all four.
        /// </summary>
        private int fHeaderWidth = 600;
        private int fHeaderHeight = 20;
        
        private int fEntryWidth = 600;
        private int fEntryHeight = 30;

        public PatternLegendRenderer(IxroVio.Patterns.Pattern Pattern, IxroVio.ABPatternRenderMode RenderMode, int HeaderWidth, int HeaderHeight, int EntryWidth, int EntryHeight)
        {
            fPattern = Pattern;

            fHeaderWidth = HeaderWidth;
            fHeaderHeight = HeaderHeight;
            fEntryWidth = EntryWidth;
            fEntryHeight = EntryHeight;

            // The renderer makes 60x60 symbol bitmaps, and DrawLegendEntry shrinks them into a
            // 20x20 box.
            renderer = new SymbolRenderer(RendererStyle.Pattern);
            renderer.Pattern = fPattern;
            renderer.RenderMode = RenderMode;
            renderer.SetSymbolSize(60, 60);
        }

        /// <summary>
        /// Zoom is recomputed from these widths on every draw call, so a new value takes effect on
        /// the next row drawn.
        /// </summary>
        public int HeaderWidth
        {
            get { return fHeaderWidth; }
            set { fHeaderWidth = value; }
        }

        public int EntryWidth
        {
            get { return fEntryWidth; }
            set { fEntryWidth = value; }
        }

        public void DrawLegendHeader(System.Drawing.Graphics g, int x, int y)
        {
            // Zoom maps the width beyond the fixed 30-pixel symbol column onto the 570 pixels it
            // has at width 600. Width 600 gives 1.0, and width 315 gives 285/570 = 0.5. Font size,
            // text inset and column positions all scale by zoom, so a width of 30 or less gives a
            // zero or negative font size.
            double zoom = (fHeaderWidth - 30) / (600.0 - 30);
            System.Drawing.SolidBrush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            System.Drawing.SolidBrush grayBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(180,180,180));
            System.Drawing.Pen blackPen = new System.Drawing.Pen(blackBrush, 1.0f);
            System.Drawing.Font font = new System.Drawing.Font("Arial", (float)((10.0) * zoom), System.Drawing.FontStyle.Bold);

            g.FillRectangle(grayBrush, x, y, fHeaderWidth - 1, fHeaderHeight - 1);
            int textOffset = (int)(5.0 * zoom);
            System.Drawing.SizeF charSize = g.MeasureString("O", font);
            // Centers the text vertically by the height of one measured glyph. For example, a row
            // height of 20 and a glyph height of 16 give an offset of 2.
            int textOffsetY = (int)(((double)fHeaderHeight - charSize.Height) / 2.0);
            
            int imgOffset = 30;

            g.DrawRectangle(blackPen, x, y, fHeaderWidth - 1, fHeaderHeight - 1);
            // The first title starts at the left edge and spans the symbol column, because the
            // header draws no divider at 30.
            g.DrawString(CyneRa.LocalizationManager.Instance.GetValue("Common", "ColorName", "Kolor / Nazwa"), font, blackBrush, x+textOffset, y+textOffsetY);
            // Dividers sit at 30 plus 180, 360 and 465 times zoom. At width 600 they fall at 210,
            // 390 and 495, the same places as in the entry rows.
            imgOffset = (int)(30.0 + 180.0 * zoom);
            g.DrawLine(blackPen, x + imgOffset, y, x + imgOffset, y + fHeaderHeight - 1);
            g.DrawString(CyneRa.LocalizationManager.Instance.GetValue("Common", "ThreadPalette", "Zestaw"), font, blackBrush, x + imgOffset + textOffset, y + textOffsetY);
            imgOffset = (int)(30.0 + 360.0 * zoom);
            g.DrawLine(blackPen, x + imgOffset, y, x + imgOffset, y + fHeaderHeight - 1);
            g.DrawString(CyneRa.LocalizationManager.Instance.GetValue("Common", "StitchCount", "L. oczek"), font, blackBrush, x + imgOffset + textOffset, y + textOffsetY);
            imgOffset = (int)(30.0 + 465.0 * zoom);
            g.DrawLine(blackPen, x + imgOffset, y, x + imgOffset, y + fHeaderHeight - 1);
            g.DrawString(CyneRa.LocalizationManager.Instance.GetValue("Common", "ThreadCount", "L. motków"), font, blackBrush, x + imgOffset + textOffset, y + textOffsetY);
        }

        public void DrawLegendEntry(System.Drawing.Graphics g, int x, int y, int ColorNr)
        {
            double zoom = (fEntryWidth - 30) / (600.0 - 30);
            System.Drawing.SolidBrush blackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            System.Drawing.Pen blackPen = new System.Drawing.Pen(blackBrush, 1.0f);
            System.Drawing.Font font = new System.Drawing.Font("Arial", (float)((8.0) * zoom), System.Drawing.FontStyle.Regular);

            g.DrawRectangle(blackPen, x, y, fEntryWidth - 1, fEntryHeight - 1);

            // The symbol is requested with ColorNr + 1, while the palette data below is read at
            // ColorNr. The image goes into a fixed 20x20 box at offset 5, which does not scale
            // with zoom and fits the 30-pixel first column and the default 30-pixel row height.
            System.Drawing.Bitmap bmp = renderer.GetSymbolBitmap(ColorNr + 1);
            g.DrawImage(bmp, x + 5, y + 5, 20, 20);
            g.DrawRectangle(blackPen, x + 5, y + 5, 20, 20);

            int textOffset = (int)(5.0 * zoom);
            System.Drawing.SizeF charSize = g.MeasureString("O", font);
            int textOffsetY = (int)(((double)fEntryHeight - charSize.Height) / 2.0);
            
            int imgOffset = 30;

            // Unlike the header, entry rows draw a divider at 30 to close the symbol cell, and the
            // color name starts after it.
            g.DrawLine(blackPen, x + imgOffset, y, x + imgOffset, y + fEntryHeight - 1);
            g.DrawString(fPattern.PaletteEntries[ColorNr].ThreadColor.Name, font, blackBrush, x + imgOffset + textOffset, y + textOffsetY);
            imgOffset = (int)(30.0 + 180.0 * zoom);
            g.DrawLine(blackPen, x + imgOffset, y, x + imgOffset, y + fEntryHeight - 1);
            g.DrawString(fPattern.PaletteEntries[ColorNr].ThreadColor.PaletteName, font, blackBrush, x + imgOffset + textOffset, y + textOffsetY);
            imgOffset = (int)(30.0 + 360.0 * zoom); 
            g.DrawLine(blackPen, x + imgOffset, y, x + imgOffset, y + fEntryHeight - 1);
            g.DrawString(fPattern.PaletteEntries[ColorNr].Count.ToString(), font, blackBrush, x + imgOffset + textOffset, y + textOffsetY);
            imgOffset = (int)(30.0 + 465.0 * zoom);
            g.DrawLine(blackPen, x + imgOffset, y, x + imgOffset, y + fEntryHeight - 1);
            // Threads needed is the stitch count divided by the configured stitches per thread,
            // rounded up. The double keeps the division from truncating. For example, 250 stitches
            // at 100 per thread gives ceil(2.5) = 3, and 0 stitches gives 0.
            double threadLength = CyneRa.ConfigManager.Instance.StitchesPerThread;
            int threadCount = (int)Math.Ceiling(fPattern.PaletteEntries[ColorNr].Count / threadLength);
            g.DrawString(threadCount.ToString(), font, blackBrush, x + imgOffset + textOffset, y + textOffsetY);
        }

    }
}
