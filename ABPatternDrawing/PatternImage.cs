/*
 * Renders a pattern and its colour legend into 24-bit bitmaps. GetPatternImage paints one symbol
 * bitmap per cell from a SymbolRenderer, then overlays contour lines from active contour layers.
 * Outside Simulation mode it then adds a thin grid with heavier lines every ten cells.
 * GetPatternLegendImage fills a white canvas and has a PatternLegendRenderer draw a header and one
 * row per palette entry. Both methods return null for a null pattern and give the caller a new
 * bitmap to own.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using IxroVio.Patterns;
using IxroVio;

namespace ABPatternDrawing
{
    public class PatternImage
    {

        public static Bitmap GetPatternImage(Pattern Pattern, ABPatternRenderMode RenderMode)
        {
            // Uses 20 by 20 pixel cells, so a 50 by 40 pattern yields a 1000 by 800 image.
            return GetPatternImage(Pattern, RenderMode, 20, 20);
        }

        public static Bitmap GetPatternImage(Pattern Pattern, ABPatternRenderMode RenderMode, int CellWidth, int CellHeight)
        {
            Bitmap image = null;

            if (Pattern != null)
            {
                SymbolRenderer renderer = new SymbolRenderer(RendererStyle.Pattern);
                renderer.Pattern = Pattern;
                renderer.RenderMode = RenderMode;
                renderer.SetSymbolSize(CellWidth, CellHeight);

                // Image size is cell count times cell size; a pattern with zero width or height
                // makes the Bitmap constructor throw.
                int width = Pattern.Width * CellWidth;
                int height = Pattern.Height * CellHeight;
  
                Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                Graphics g = Graphics.FromImage(bmp);

                // Cell (i, j) is drawn with its top-left corner at pixel (i * CellWidth, j *
                // CellHeight).
                for (int j = 0; j <= Pattern.Height - 1; j++)
                {
                    for (int i = 0; i <= Pattern.Width - 1; i++)
                    {
                        Bitmap symbol = renderer.GetSymbolBitmap(Pattern[i, j]);
                        g.DrawImage(symbol, i * CellWidth, j * CellHeight);
                    }
                }

                // Antialiasing is on only while contour lines are drawn and is switched off again
                // below, so the grid is drawn without it.
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

                // Layers and their entries are walked from last to first, so lower-index layers
                // and entries are painted on top.
                for (int i = Pattern.Layers.Count - 1; i >= 0; i--)
                {
                    if (Pattern.Layers[i].Active)
                    {
                        if (Pattern.Layers[i] as ContoursPatternLayer != null)
                        {
                            ContoursPatternLayer contours_layer = (ContoursPatternLayer)Pattern.Layers[i];
                            for (int j = contours_layer.EntriesCount - 1; j >= 0; j--)
                            {
                                ContoursEntry entry = contours_layer.GetEntryTrimmedToPattern(j);
                                // Color is a 1-based palette index and values of 0 or below draw
                                // nothing; Color 3 uses PaletteEntries[2].
                                if ((entry != null) && (entry.Color > 0))
                                {
                                    PaletteEntry pe = Pattern.PaletteEntries[entry.Color - 1];
                                    if (pe != null)
                                    {
                                        // Contour coordinates are in cell units and are scaled by
                                        // the cell size. Pen width is LineHeight tenths of a cell
                                        // width, so LineHeight 5 with 20-pixel cells gives a
                                        // 10-pixel pen.
                                        Pen pen = new Pen(Color.FromArgb(pe.ThreadColor.R, pe.ThreadColor.G, pe.ThreadColor.B), (float)(entry.LineHeight * CellWidth / 10.0));
                                        pen.StartCap = System.Drawing.Drawing2D.LineCap.Round;
                                        pen.EndCap = System.Drawing.Drawing2D.LineCap.Round;
                                        g.DrawLine(pen, (float)(entry.X1 * CellWidth), (float)(entry.Y1 * CellHeight), (float)(entry.X2 * CellWidth), (float)(entry.Y2 * CellHeight));
                                        pen.Dispose();
                                    }
                                }
                            }
                        }
                    }
                }

                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

                // The grid is left out in Simulation mode.
                if (RenderMode != ABPatternRenderMode.Simulation)
                {
                    System.Drawing.Drawing2D.GraphicsPath gp_grid = new System.Drawing.Drawing2D.GraphicsPath();
                    System.Drawing.Drawing2D.GraphicsPath gp_grid_count = new System.Drawing.Drawing2D.GraphicsPath();

                    // The thin grid has Height + 1 horizontal and Width + 1 vertical lines, so
                    // both outer edges are included; CloseFigure keeps each line a separate
                    // figure.
                    for (int j = 0; j <= Pattern.Height; j++)
                    {
                        gp_grid.AddLine(0, j * CellHeight, Pattern.Width * CellWidth, j * CellHeight);
                        gp_grid.CloseFigure();
                    }

                    for (int i = 0; i <= Pattern.Width; i++)
                    {
                        gp_grid.AddLine(i * CellWidth, 0, i * CellWidth, Pattern.Height * CellHeight);
                        gp_grid.CloseFigure();
                    }

                    // Heavy lines fall on every tenth line from 0. The added rectangle makes the
                    // border heavy even when the pattern size is not a multiple of ten; a 25-cell
                    // width gets heavy verticals at 0, 10, 20 and the edge.
                    for (int j = 0; j <= Pattern.Height; j += 10)
                    {
                        gp_grid_count.AddLine(0, j * CellHeight, Pattern.Width * CellWidth, j * CellHeight);
                        gp_grid_count.CloseFigure();
                    }

                    for (int i = 0; i <= Pattern.Width; i += 10)
                    {
                        gp_grid_count.AddLine(i * CellWidth, 0, i * CellWidth, Pattern.Height * CellHeight);
                        gp_grid_count.CloseFigure();
                    }
                    gp_grid_count.AddRectangle(new Rectangle(0, 0, Pattern.Width * CellWidth, Pattern.Height * CellHeight));

                    Pen pen_grid = new Pen(Color.FromArgb(0, 0, 0), 1);
                    g.DrawPath(pen_grid, gp_grid);
                    // Drawn after the thin grid, so the 5-pixel lines cover the 1-pixel ones where
                    // they coincide.
                    Pen pen_grid_count = new Pen(Color.FromArgb(0, 0, 0), 5);
                    g.DrawPath(pen_grid_count, gp_grid_count);
                    pen_grid.Dispose();
                    pen_grid_count.Dispose();
                    gp_grid.Dispose();
                    gp_grid_count.Dispose();
                }

                g.Dispose();
                image = bmp;
            }

            return image;
        }

        /// <summary>
        /// The canvas is 600 pixels wide and 20 plus 30 per palette entry tall, so 12 entries give
        /// a 380-pixel height.
        /// </summary>
        public static Bitmap GetPatternLegendImage(Pattern Pattern, ABPatternRenderMode RenderMode)
        {
            Bitmap image = null;
            if (Pattern != null)
            {
                int page_width = 600;
                int top_margin = 20;

                int entry_width = 600;
                int entry_height = 30;

                // The renderer is given a top margin and entry height one pixel larger than the 20
                // and 30 used below to place the rows.
                PatternLegendRenderer renderer = new PatternLegendRenderer(Pattern, RenderMode, page_width, top_margin + 1, entry_width, entry_height + 1);

                int width = page_width;
                int height = top_margin + (entry_height * Pattern.PaletteEntries.Count);
                Bitmap bmp = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                Graphics g = Graphics.FromImage(bmp);
                g.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
                g.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                SolidBrush br = new SolidBrush(Color.White);
                // The Bitmap starts with undefined pixels for this format, so it is filled white
                // before anything is drawn.
                g.FillRectangle(br, 0, 0, width, height);
                br.Dispose();

                renderer.DrawLegendHeader(g, 0, 0);
                for (int i = 0; i < Pattern.PaletteEntries.Count; i++)
                {
                    // Row i starts at 20 + 30 * i, directly under the header drawn at the origin.
                    renderer.DrawLegendEntry(g, 0, i * entry_height + top_margin, i);
                }

                g.Dispose();
                image = bmp;
            }
            return image;
        }

    }

}
