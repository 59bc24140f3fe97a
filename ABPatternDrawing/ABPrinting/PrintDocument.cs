/*
 * Prints a pattern as a run of pages: an optional title page, then the pattern grid split into
 * page-sized tiles, then palette legend pages, with PatternPrintMode choosing which of these
 * appear. Zoom and FitToPage feed RefreshSettings, which derives cell and symbol sizes from the
 * default page settings, and the page counts follow from those sizes. OnBeginPrint caches the
 * counts, layout and page range in fields. OnQueryPageSettings raises the shared page counter
 * before each page, and OnPrintPage reads that counter to pick and draw the title, tile or legend
 * page. Page numbers run across the whole document, so pages 1 to PageCount are the title, then
 * the tiles, then the legend.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

using IxroVio;
using IxroVio.Patterns;
using CyneRa;

using ABPatternDrawing;

namespace ABPrinting
{
    /// <summary>
    /// Extends the framework print document and hooks its own handlers to its events in the
    /// constructor, so callers configure it through its properties and then print it.
    /// </summary>
    public class PrintDocument : System.Drawing.Printing.PrintDocument
    {
        /// <summary>
        /// Snapshot of PrintController.IsPreview taken in OnBeginPrint; it decides whether
        /// OnPrintPage shifts the origin by the hard margins.
        /// </summary>
        private bool preview;
        private Pattern fPattern;
        private ABPatternRenderMode fRenderMode;

        /// <summary>
        /// 1-based number of the page being printed, counted across title, grid and legend pages in
        /// that order; OnBeginPrint sets it one below the first page and OnQueryPageSettings raises
        /// it before each page.
        /// </summary>
        private int pagenr;

        /// <summary>
        /// Draws legend headers and entries; its header and entry widths are reset to the usable
        /// column width in OnBeginPrint.
        /// </summary>
        private PatternLegendRenderer plr;

        /// <summary>
        /// Symbol and cell sizes at zoom 1; RefreshSettings multiplies them by the zoom to get the
        /// working sizes below.
        /// </summary>
        private double StdSymbolWidth = 30;
        private double StdSymbolHeight = 30;
        private double StdCellWidth = 10;
        private double StdCellHeight = 10;
        private bool fFitToPage = false;

        private int pcx = 1; // Pattern page count - horizontal
        private int pcy = 1; // Pattern page count - vertical
        private int pgc = 1; // Total page count
        private int pcl = 1; // Legend page count
        private int pci = 1; // Image page count
        private int pct = 1; // Title page count

        /// <summary>
        /// Legend layout cached in OnBeginPrint: columns and rows per legend page, entry width
        /// clipped to the printable width, row pitch and header height.
        /// </summary>
        private int lex = 1;
        private int ley = 1;
        private int lew = 1;
        private int leh = 1;
        private int lhh = 1;

        private int fp = 1; // from page
        private int tp = 1; // to page

        /// <summary>
        /// Legend geometry in page units: header and entry sizes, and the gap between legend
        /// columns.
        /// </summary>
        private int headerw = 600;
        private int headerh = 20;
        private int entryw = 600;
        private int entryh = 30;
        private int colspace = 20;

        /// <summary>
        /// Renders one bitmap per symbol at the zoomed size set in OnBeginPrint; grid pages scale
        /// those bitmaps into cells.
        /// </summary>
        private SymbolRenderer renderer;

        /// <summary>
        /// Working values derived by RefreshSettings; the cell sizes also drive the page counts, so
        /// they must be refreshed before the counts are read.
        /// </summary>
        private double fZoom = 1;
        private double fSymbolWidth = 30;
        private double fSymbolHeight = 30;
        private double fCellWidth = 10;
        private double fCellHeight = 10;

        private ABPatternPrintMode fPatternPrintMode = ABPatternPrintMode.All;
        private ABPrintPageNumbersMode fPrintPageNumbersMode = ABPrintPageNumbersMode.BottomRight;

        /// <summary>
        /// Page counts here use zoom 1 because RefreshSettings has not run yet; later changes to
        /// Zoom, FitToPage or PatternPrintMode update MaximumPage again.
        /// </summary>
        public PrintDocument(Pattern Pattern, ABPatternRenderMode RenderMode)
        {
            fPattern = Pattern;
            fRenderMode = RenderMode;

            this.BeginPrint += new PrintEventHandler(this.OnBeginPrint);
            this.EndPrint += new PrintEventHandler(this.OnEndPrint);
            this.PrintPage += new PrintPageEventHandler(this.OnPrintPage);
            this.QueryPageSettings += new QueryPageSettingsEventHandler(this.OnQueryPageSettings);
            renderer = new SymbolRenderer(RendererStyle.Pattern);
            renderer.RenderMode = fRenderMode;
            renderer.Pattern = fPattern;

            // The legend renderer gets header and entry heights one unit larger than headerh and
            // entryh, while entries are placed entryh apart, so neighbouring rows overlap by one
            // unit.
            plr = new PatternLegendRenderer(fPattern, fRenderMode, headerw, headerh + 1, entryw, entryh + 1);

            DocumentName = LocalizationManager.Instance.GetValue("Printing", "SeldaliaDocument", "Dokument programu Seldalia");
            
            // Maksymalne i minimalne numery stron
            DefaultPageSettings.PrinterSettings.MinimumPage = 0;
            DefaultPageSettings.PrinterSettings.MaximumPage = 99999;
            // Wyjście z wartości pożyczonych
            DefaultPageSettings.PrinterSettings.FromPage = 1;
            // FromPage and ToPage are assigned while the limits are still 0 to 99999, before the
            // real 1 to PageCount range is applied below.
            DefaultPageSettings.PrinterSettings.ToPage = this.PageCount;
            // Właściwe maksimum i minimum
            DefaultPageSettings.PrinterSettings.MinimumPage = 1;
            DefaultPageSettings.PrinterSettings.MaximumPage = this.PageCount;
        }

        private void InitializeComponent()
        {
        }

        /// <summary>
        /// Turning fit on makes RefreshSettings compute the zoom; turning it off restores zoom 1
        /// rather than keeping the fitted value.
        /// </summary>
        public bool FitToPage
        {
            get { return fFitToPage; }
            set
            {
                fFitToPage = value;
                if (!fFitToPage)
                    fZoom = 1;
                RefreshSettings();
            }
        }

        /// <summary>
        /// Setting an explicit zoom always cancels fit-to-page, then recomputes the sizes and the
        /// maximum page.
        /// </summary>
        public double Zoom
        {
            get { return fZoom; }
            set
            {
                fZoom = value;
                fFitToPage = false;
                RefreshSettings();
            }
        }

        /// <summary>
        /// k is how many whole cells fit across the printable width. Example: a width of 700 and a
        /// cell width of 10 give k = 70, so a pattern 150 cells wide needs ceiling(150 / 70) = 3
        /// page columns.
        /// </summary>
        private int PageCountX
        {
            get
            {
                int w = this.DefaultPageSettings.Bounds.Width - this.DefaultPageSettings.Margins.Left - this.DefaultPageSettings.Margins.Right;
                int k = (int)Math.Floor(w / fCellWidth);
                return (int)Math.Ceiling((double)fPattern.Width / (double)k);
            }
        }

        /// <summary>
        /// The same calculation runs vertically, over the printable height.
        /// </summary>
        private int PageCountY
        {
            get
            {
                int h = this.DefaultPageSettings.Bounds.Height - this.DefaultPageSettings.Margins.Top - this.DefaultPageSettings.Margins.Bottom;
                int k = (int)Math.Floor(h / fCellHeight);
                return (int)Math.Ceiling((double)fPattern.Height / (double)k);
            }
        }

        /// <summary>
        /// Grid tiles form a PageCountX by PageCountY block and are printed only in Pattern or All
        /// mode.
        /// </summary>
        private int ImagePageCount
        {
            get
            {
                if (fPatternPrintMode == ABPatternPrintMode.Pattern || fPatternPrintMode == ABPatternPrintMode.All)
                    return PageCountX * PageCountY;
                else
                    return 0;
            }
        }

        /// <summary>
        /// The first column needs entryw, and each further one needs entryw plus colspace. Example:
        /// a width of 1300 gives floor(700 / 620) + 1 = 2 columns. A width at or below entryw still
        /// yields one column, whose width OnBeginPrint clips.
        /// </summary>
        private int LegendEntryCountX
        {
            get
            {
                int w = this.DefaultPageSettings.Bounds.Width - this.DefaultPageSettings.Margins.Left - this.DefaultPageSettings.Margins.Right;
                int k = 1;
                if (w > entryw)
                    k = (int)Math.Floor((double)(w - entryw) / (double)(entryw + colspace)) + 1;
                return k;
            }
        }

        /// <summary>
        /// Rows below the header are each entryh high, with at least one row even when the page is
        /// too short. Example: a height of 950 gives floor(930 / 30) = 31 rows.
        /// </summary>
        private int LegendEntryCountY
        {
            get
            {
                int h = this.DefaultPageSettings.Bounds.Height - this.DefaultPageSettings.Margins.Top - this.DefaultPageSettings.Margins.Bottom;
                int k = (int)Math.Floor((double)(h - headerh) / (double)entryh);
                if (k < 1)
                    k = 1;
                return k;
            }
        }

        /// <summary>
        /// Palette entries are divided into pages of columns times rows, rounded up; 80 entries at
        /// 2 by 31 per page need 2 pages, and an empty palette needs none.
        /// </summary>
        private int LegendPageCount
        {
            get
            {
                if (fPatternPrintMode == ABPatternPrintMode.Legend || fPatternPrintMode == ABPatternPrintMode.All)
                    return (int)Math.Ceiling((double)fPattern.PaletteEntries.Count / (double)(LegendEntryCountX * LegendEntryCountY));
                else
                    return 0;
            }
        }

        private int TitlePageCount
        {
            get
            {
                if (fPatternPrintMode == ABPatternPrintMode.TitlePage || fPatternPrintMode == ABPatternPrintMode.All)
                    return 1;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Pages run title first, then grid tiles, then legend, and OnPrintPage relies on that
        /// order when it maps pagenr to a page kind.
        /// </summary>
        public int PageCount
        {
            get
            {
                return TitlePageCount + ImagePageCount + LegendPageCount;
            }
        }

        /// <summary>
        /// The dialog's from and to values apply only when the user chose a page range; otherwise
        /// the whole document from page 1 is printed.
        /// </summary>
        public int FromPage
        {
            get
            {
                if (DefaultPageSettings.PrinterSettings.PrintRange == PrintRange.SomePages)
                    return DefaultPageSettings.PrinterSettings.FromPage;
                return 1;
            }
        }

        public int ToPage
        {
            get
            {
                if (DefaultPageSettings.PrinterSettings.PrintRange == PrintRange.SomePages)
                    return DefaultPageSettings.PrinterSettings.ToPage;
                return PageCount;
            }
        }

        /// <summary>
        /// Changing what is printed changes the page count, so the dialog's maximum page is updated
        /// at once.
        /// </summary>
        public ABPatternPrintMode PatternPrintMode
        {
            get { return fPatternPrintMode; }
            set
            {
                fPatternPrintMode = value;
                DefaultPageSettings.PrinterSettings.MaximumPage = PageCount;
            }
        }

        public ABPrintPageNumbersMode PrintPageNumbersMode
        {
            get
            {
                return fPrintPageNumbersMode;
            }
            set
            {
                fPrintPageNumbersMode = value;
            }
        }

        /// <summary>
        /// With fit on, zoom is the smaller of the width and height ratios between the printable
        /// area and the pattern at standard cell size. Example: a printable area of 700 by 900 and
        /// a 100 by 200 pattern give 0.7 and 0.45, so zoom is 0.45, cells are 4.5 units wide and
        /// the whole pattern lands on one page.
        /// </summary>
        public void RefreshSettings()
        {
            if (fFitToPage)
            {
                int w;
                int h;
                double k1;
                double k2;

                w = this.DefaultPageSettings.Bounds.Width - this.DefaultPageSettings.Margins.Left - this.DefaultPageSettings.Margins.Right;
                h = this.DefaultPageSettings.Bounds.Height - this.DefaultPageSettings.Margins.Top - this.DefaultPageSettings.Margins.Bottom;

                k1 = ((double)w) / ((double)(fPattern.Width) * StdCellWidth);
                k2 = ((double)h) / ((double)(fPattern.Height) * StdCellHeight);

                if (k1 <= k2)
                    fZoom = k1;
                else
                    fZoom = k2;

                // Rounding down to five decimals keeps the cell size at or under the exact fit, so
                // PageCountX and PageCountY do not lose a cell to rounding up and push a row or
                // column onto an extra page. A zero result is replaced by the smallest step so
                // later divisions by cell size use a nonzero divisor.
                fZoom = Math.Floor(fZoom * 100000) / 100000;

                if (fZoom == 0)
                    fZoom = 0.00001;
            }

            fSymbolWidth = StdSymbolWidth * fZoom;
            fSymbolHeight = StdSymbolHeight * fZoom;
            fCellWidth = StdCellWidth * fZoom;
            fCellHeight = StdCellHeight * fZoom;

            // Cell sizes are rounded down the same way and kept above zero separately, because an
            // explicit Zoom skips the fitted rounding above.
            fCellWidth = Math.Floor(fCellWidth * 100000) / 100000;
            if (fCellWidth == 0)
                fCellWidth = 0.00001;
            fCellHeight = Math.Floor(fCellHeight * 100000) / 100000;
            if (fCellHeight == 0)
                fCellHeight = 0.00001;

            // Keeps the dialog's page limit in step with the new cell size.
            DefaultPageSettings.PrinterSettings.MaximumPage = PageCount;
        }

        /// <summary>
        /// Counts and layout are cached once per print job, so every page of the job uses the same
        /// values.
        /// </summary>
        private void OnBeginPrint(object sender, PrintEventArgs e)
        {
            preview = PrintController.IsPreview;
            fp = this.FromPage;
            tp = this.ToPage;

            // QueryPageSettings fires before every PrintPage and raises pagenr, so starting one
            // below FromPage makes the first printed page FromPage.
            pagenr = fp - 1;
            pcx = this.PageCountX;
            pcy = this.PageCountY;
            pct = this.TitlePageCount;
            pci = this.ImagePageCount;
            pcl = this.LegendPageCount;
            pgc = this.PageCount;

            // Symbol bitmaps are rendered at the zoomed size rounded up to whole pixels; grid
            // pages then scale them to the fractional cell size.
            renderer.SetSymbolSize((int)Math.Ceiling(fSymbolWidth), (int)Math.Ceiling(fSymbolHeight));

            lex = this.LegendEntryCountX;
            ley = this.LegendEntryCountY;

            // When the printable width is smaller than entryw, legend columns use that narrower
            // width, and the renderer is told so before any legend page is drawn.
            int w = this.DefaultPageSettings.Bounds.Width - this.DefaultPageSettings.Margins.Left - this.DefaultPageSettings.Margins.Right;
            lew = entryw;
            if (w < entryw)
                lew = w;
            leh = entryh;
            lhh = headerh;

            plr.HeaderWidth = lew;
            plr.EntryWidth = lew;
        }

        private void OnEndPrint(object sender, PrintEventArgs e)
        {
        }

        /// <summary>
        /// Chooses the page kind from pagenr against the cached counts and draws it, then adds a
        /// page number on non-title pages and sets HasMorePages.
        /// </summary>
        private void OnPrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.SmoothingMode = SmoothingMode.None;
            // On a real printer the graphics origin sits at the corner of the printable area, so
            // shifting by the hard margins moves it to the paper corner that MarginBounds and
            // PageBounds are measured from; preview already uses the paper corner.
            if (preview == false)
            {
                e.Graphics.TranslateTransform(-e.PageSettings.HardMarginX, -e.PageSettings.HardMarginY);
            }
            // Strona tytułowa
            if (pagenr <= pct)
            {
                // The title page is laid out in a fixed 627 by 969 space that is then scaled into
                // the margins, with the pattern image in a 500-unit square near the top and the
                // text block below it.
                Brush blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));
                Brush framingBrush = new SolidBrush(Color.FromArgb(220, 220, 220));

                // The title image always uses Simulation mode, whatever render mode the document
                // was created with.
                Bitmap bmp = PatternImage.GetPatternImage(fPattern, ABPatternRenderMode.Simulation, 10, 10);

                int marginx = e.MarginBounds.X;
                int marginy = e.MarginBounds.Y;
                int marginw = e.MarginBounds.Width;
                int marginh = e.MarginBounds.Height;

                // On landscape paper the portrait layout is turned 90 degrees. The origin moves to
                // the top-right corner, so the paper's right side becomes the layout's top. The
                // margins are swapped to match: the layout's left comes from the top margin and
                // its top from the right margin.
                if (e.PageBounds.Width > e.PageBounds.Height)
                {
                    e.Graphics.TranslateTransform(e.PageBounds.Width, 0);
                    e.Graphics.RotateTransform(90);

                    marginx = e.MarginBounds.Y;
                    marginy = e.PageBounds.Width - e.MarginBounds.Right;
                    marginw = e.MarginBounds.Height;
                    marginh = e.MarginBounds.Width;
                }

                // A uniform scale makes the whole 627 by 969 layout fit the margin box. Example: a
                // 700 by 900 box gives 1.116 and 0.929, so 0.929 is used and the layout fills the
                // height.
                float w1 = 1;
                float w2 = (float)marginw / 627f;
                float w3 = (float)marginh / 969f;

                if (w2 <= w3)
                    w1 = w2;
                else
                    w1 = w3;

                e.Graphics.TranslateTransform(marginx, marginy);
                e.Graphics.ScaleTransform(w1, w1);

                int awidth = 500;
                int aheight = 500;
                int ax1 = 63;
                int ay1 = 63;

                int bwidth = awidth;
                int bheight = aheight;
                int bx1 = ax1;
                int by1 = ay1;

                // The bitmap keeps its aspect ratio inside the 500 square and is centred along its
                // shorter side. Example: a 200 by 100 image gets a height of 250 and a top of 63 +
                // 125 = 188.
                if (bmp.Width >= bmp.Height)
                {
                    bheight = bwidth * bmp.Height / bmp.Width;
                    by1 = ay1 + (aheight - bheight) / 2;
                }
                else
                {
                    bwidth = bheight * bmp.Width / bmp.Height;
                    bx1 = ax1 + (awidth - bwidth) / 2;
                }
                // The black frame sits 12 units outside the image on every side; the grey
                // rectangle outlines the whole layout.
                int bwcf = bwidth + 24;
                int bhcf = bheight + 24;
                int bxcf = bx1 - 12;
                int bycf = by1 - 12;
                e.Graphics.DrawRectangle(new Pen(framingBrush, 1), 0, 0, 627, 969);
                e.Graphics.DrawRectangle(new Pen(blackBrush, 3), bxcf, bycf, bwcf, bhcf);
                e.Graphics.DrawImage(bmp, bx1, by1, bwidth, bheight);

                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                Font tfont1 = new Font("Arial", 25, FontStyle.Regular, GraphicsUnit.Point);
                Font tfont2 = new Font("Arial", 12, FontStyle.Regular, GraphicsUnit.Point);
                Font tfont3 = new Font("Arial", 12, FontStyle.Bold, GraphicsUnit.Point);
                Font tfont4 = new Font("Arial", 10, FontStyle.Italic, GraphicsUnit.Point);

                // Text lines are centred in a 527-wide column starting at x 50 and stacked
                // downward from y 620. Each non-blank field advances titlepos by its measured
                // height, and the title and author add a further 10.
                string tstr = "";
                float titlepos = 620;
                if (fPattern.PatternTitle.Trim() != "")
                {
                    tstr = fPattern.PatternTitle;
                    SizeF titlesize1 = e.Graphics.MeasureString(tstr, tfont1, 527, sf);
                    e.Graphics.DrawString(tstr, tfont1, blackBrush, new RectangleF(50, titlepos, 527, titlesize1.Height), sf);
                    titlepos = titlepos + titlesize1.Height;
                    titlepos += 10;
                }
                if (fPattern.PatternAuthor.Trim() != "")
                {
                    tstr = LocalizationManager.Instance.GetValue("Common", "Author", "Autor") + ": " + fPattern.PatternAuthor;
                    SizeF titlesize1 = e.Graphics.MeasureString(tstr, tfont2, 527, sf);
                    e.Graphics.DrawString(tstr, tfont3, blackBrush, new RectangleF(50, titlepos, 527, titlesize1.Height), sf);
                    titlepos = titlepos + titlesize1.Height;
                    titlepos += 10;
                }
                if (fPattern.PatternNumber.Trim() != "")
                {
                    tstr = LocalizationManager.Instance.GetValue("Common", "Number", "Numer") + ": " + fPattern.PatternNumber;
                    SizeF titlesize1 = e.Graphics.MeasureString(tstr, tfont2, 527, sf);
                    e.Graphics.DrawString(tstr, tfont2, blackBrush, new RectangleF(50, titlepos, 527, titlesize1.Height), sf);
                    titlepos = titlepos + titlesize1.Height;
                }
                if (fPattern.PatternCode.Trim() != "")
                {
                    tstr = LocalizationManager.Instance.GetValue("Common", "Code", "Kod") + ": " + fPattern.PatternCode;
                    SizeF titlesize1 = e.Graphics.MeasureString(tstr, tfont2, 527, sf);
                    e.Graphics.DrawString(tstr, tfont2, blackBrush, new RectangleF(50, titlepos, 527, titlesize1.Height), sf);
                    titlepos = titlepos + titlesize1.Height;
                }

                // The logo is optional: any failure to load or draw it is ignored and the page
                // prints without it. It is drawn at a third of its pixel size, centred, 30 units
                // below the text.
                try
                {
                    Bitmap logo = (Bitmap)Image.FromFile(System.IO.Path.Combine(ConfigManager.Instance.ApplicationInstallPath, "Logo.png"));
                    titlepos += 30;
                    e.Graphics.DrawImage(logo, (627 - logo.Width / 3) / 2, titlepos, logo.Width / 3, logo.Height / 3);
                    logo.Dispose();
                }
                catch
                {
                }

                // Physical size is cells divided by fabric density in count per inch, times 2.54
                // for centimetres. Example: 140 by 70 cells at 14 ct give 10.00x5.00 in or
                // 25.40x12.70 cm; other units add no size text.
                string dstr = "";
                double w;
                double h;
                switch (fPattern.PatternSizeUnit)
                {
                    case ABPatternSizeUnit.Inch:
                        w = (double)(fPattern.Width) / fPattern.FabricDensity;
                        h = (double)(fPattern.Height) / fPattern.FabricDensity;
                        dstr = " (" + w.ToString("0.00") + "x" + h.ToString("0.00") + " in - " + LocalizationManager.Instance.GetValue("Common", "Fabric", "Kanwa") + " " + fPattern.FabricDensity.ToString("0") + " ct)";
                        break;
                    case ABPatternSizeUnit.Centimeter:
                        w = (double)(fPattern.Width) * 2.54 / fPattern.FabricDensity;
                        h = (double)(fPattern.Height) * 2.54 / fPattern.FabricDensity;
                        dstr = " (" + w.ToString("0.00") + "x" + h.ToString("0.00") + " cm - " + LocalizationManager.Instance.GetValue("Common", "Fabric", "Kanwa") + " " + fPattern.FabricDensity.ToString("0") + " ct)";
                        break;
                }

                // The size and colour summary is pinned 30 units above the layout's lower edge
                // rather than placed after the text above.
                tstr = LocalizationManager.Instance.GetValue("Common", "PatternSize", "Wymiary wzoru") + ": " + fPattern.Width.ToString() + "x" + fPattern.Height.ToString() + dstr + ", " + LocalizationManager.Instance.GetValue("MainLabels", "ColorCountLabel", "Liczba kolorów") + ": " + fPattern.PaletteEntries.Count.ToString();
                SizeF titlesize2 = e.Graphics.MeasureString(tstr, tfont2, 527, sf);
                e.Graphics.DrawString(tstr, tfont4, blackBrush, new RectangleF(50, 969 - 30 - titlesize2.Height, 527, titlesize2.Height), sf);
                titlepos = titlepos + titlesize2.Height;
            }
            else
            // Strona wzoru
            if (pagenr > pct && pagenr <= (pct + pci))
            {
                // ww and hh are the cells per tile, computed from this page's margin bounds, as
                // PageCountX and PageCountY do from the default page settings.
                int ww = (int)Math.Floor(e.MarginBounds.Width / fCellWidth);
                int hh = (int)Math.Floor(e.MarginBounds.Height / fCellHeight);

                // Tiles are numbered row by row. Example: with one title page and pcx = 3, page 6
                // is tile 4, so xo = 1 and yo = 1, and the tile starts at cell column ww and row
                // hh.
                int xo = ((pagenr - pct - 1) % pcx);
                int yo = ((pagenr - pct - 1) / pcx);
                int istart = xo * ww;
                int jstart = yo * hh;
                int iend = (xo + 1) * ww - 1;
                int jend = (yo + 1) * hh - 1;

                // Tiles on the right and bottom edges are cut at the pattern's last column and
                // row.
                if (iend > fPattern.Width - 1) iend = fPattern.Width - 1;
                if (jend > fPattern.Height - 1) jend = fPattern.Height - 1;

                for (int j = jstart; j <= jend; j++)
                    for (int i = istart; i <= iend; i++)
                    {
                        // Cell positions are relative to the tile's first cell; in preview each
                        // symbol is drawn 0.3 units larger, so neighbouring cells overlap
                        // slightly.
                        int jj = j - jstart;
                        int ii = i - istart;
                        if (this.PrintController.IsPreview)
                            e.Graphics.DrawImage(renderer.GetSymbolBitmap(fPattern[i, j]), (float)(ii * fCellWidth) + e.MarginBounds.X, (float)(jj * fCellHeight) + e.MarginBounds.Y, (float)fCellWidth + 0.3f, (float)fCellHeight + 0.3f);
                        else
                            e.Graphics.DrawImage(renderer.GetSymbolBitmap(fPattern[i, j]), (float)(ii * fCellWidth) + e.MarginBounds.X, (float)(jj * fCellHeight) + e.MarginBounds.Y, (float)fCellWidth, (float)fCellHeight);
                    }
                // Contours are clipped to the drawn cells and anti-aliased, and both layers and
                // entries are drawn from last to first.
                Rectangle cliprect = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, (int)((iend - istart + 1) * fCellWidth), (int)((jend - jstart + 1) * fCellHeight));
                e.Graphics.SetClip(cliprect);
                e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
                for (int d = fPattern.Layers.Count - 1; d >= 0; d--)
                    if (fPattern.Layers[d].Active && fPattern.Layers[d] is ContoursPatternLayer)
                    {
                        ContoursPatternLayer layer = (ContoursPatternLayer)fPattern.Layers[d];
                        for (int i = layer.EntriesCount - 1; i >= 0; i--)
                        {
                            // Each line is trimmed to the pattern, then to this tile's cell range.
                            // The end bound is one past the last cell, so lines can reach the
                            // tile's far edge. A null result means no part of the line lies on
                            // this tile.
                            ContoursEntry ent = layer.GetEntryTrimmedToPattern(i);
                            if (ent != null)
                                ent = ContoursEntry.TrimEntry(ent, (double)istart, (double)jstart, (double)(iend + 1), (double)(jend + 1));
                            // Entry colours are 1-based palette indexes, and 0 draws nothing.
                            if (ent != null && ent.Color > 0)
                            {
                                PaletteEntry pent = fPattern.PaletteEntries[ent.Color - 1];
                                if (pent != null)
                                {
                                    Pen pen;
                                    // In SymbolsOnlyBW mode contours are drawn black instead of in
                                    // thread colour.
                                    if (fRenderMode != ABPatternRenderMode.SymbolsOnlyBW)
                                        pen = new Pen(Color.FromArgb(pent.ThreadColor.R, pent.ThreadColor.G, pent.ThreadColor.B), (float)(ent.LineHeight * fZoom));
                                    else
                                        pen = new Pen(Color.FromArgb(0, 0, 0), (float)(ent.LineHeight * fZoom));
                                    pen.StartCap = LineCap.Round;
                                    pen.EndCap = LineCap.Round;
                                    // Endpoints are in cell units; they are shifted by the tile
                                    // origin and scaled by the cell size.
                                    e.Graphics.DrawLine(pen, (float)((ent.X1 - istart) * fCellWidth) + e.MarginBounds.X, (float)((ent.Y1 - jstart) * fCellHeight) + e.MarginBounds.Y, (float)((ent.X2 - istart) * fCellWidth) + e.MarginBounds.X, (float)((ent.Y2 - jstart) * fCellHeight) + e.MarginBounds.Y);
                                    pen.Dispose();
                                }
                            }
                        }
                    }
                // Smoothing and clip are reset before the grid, so grid lines are drawn without
                // anti-aliasing and the thick border is not cut at the clip edge.
                e.Graphics.SmoothingMode = SmoothingMode.None;

                e.Graphics.ResetClip();
                // Simulation mode prints no grid lines.
                if (fRenderMode != ABPatternRenderMode.Simulation)
                {
                    // Pen widths scale with the zoom.
                    Pen linePenFine = new Pen(Color.FromArgb(0, 0, 0), 1 * (float)this.Zoom);
                    Pen linePenThick = new Pen(Color.FromArgb(0, 0, 0), 3 * (float)this.Zoom);

                    int w = iend - istart + 1;
                    int h = jend - jstart + 1;

                    for (int i = 0; i <= h; i++)
                        if ((i + jstart) % 10 == 0)
                            e.Graphics.DrawLine(linePenThick, (float)e.MarginBounds.X, (float)(i * fCellHeight) + e.MarginBounds.Y, (float)(w * fCellWidth) + e.MarginBounds.X, (float)(i * fCellHeight) + e.MarginBounds.Y);
                        else
                            e.Graphics.DrawLine(linePenFine, (float)e.MarginBounds.X, (float)(i * fCellHeight) + e.MarginBounds.Y, (float)(w * fCellWidth) + e.MarginBounds.X, (float)(i * fCellHeight) + e.MarginBounds.Y);
                    for (int i = 0; i <= w; i++)
                        if ((i + istart) % 10 == 0)
                            e.Graphics.DrawLine(linePenThick, (float)(i * fCellWidth) + e.MarginBounds.X, (float)e.MarginBounds.Y, (float)(i * fCellWidth) + e.MarginBounds.X, (float)(h * fCellHeight) + e.MarginBounds.Y);
                        else
                            e.Graphics.DrawLine(linePenFine, (float)(i * fCellWidth) + e.MarginBounds.X, (float)e.MarginBounds.Y, (float)(i * fCellWidth) + e.MarginBounds.X, (float)(h * fCellHeight) + e.MarginBounds.Y);

                    // A thick border closes the tile.
                    e.Graphics.DrawRectangle(linePenThick, e.MarginBounds.X, (float)e.MarginBounds.Y, (float)(w * fCellWidth), (float)(h * fCellHeight));
                }
            }
            else
            // Strona legendy
            if (pagenr > pct + pci)
            {
                // i is the 1-based legend page, and bi and ei are the first and last palette
                // indexes on it. Example: with 2 by 31 entries per page and 80 entries, page 2
                // covers indexes 62 to 79.
                int i = pagenr - pct - pci;
                int bi = (i - 1) * lex * ley;
                int ei = i * lex * ley - 1;
                if (ei > fPattern.PaletteEntries.Count - 1) ei = fPattern.PaletteEntries.Count - 1;

                Graphics g = e.Graphics;

                // One header is drawn for each column that holds entries; for the example page
                // that is ceiling(18 / 31) = 1.
                for (int j = 0; (double)j < Math.Ceiling((double)(ei - bi + 1) / (double)ley); j++)
                {
                    plr.DrawLegendHeader(g, j * (lew + colspace) + e.MarginBounds.X, e.MarginBounds.Y);
                }

                // Entries fill each column top to bottom before moving right; bei is the column,
                // bew the row, and rows start below the header.
                for (int j = 0; j <= ei - bi; j++)
                {
                    int bei = j / ley;
                    int bew = j % ley;
                    int peai = bi + j;

                    plr.DrawLegendEntry(g, bei * (lew + colspace) + e.MarginBounds.X, bew * leh + lhh + e.MarginBounds.Y, peai);
                }
            }

            // Numbers appear on every page except the title page, yet they count the title page,
            // so the first grid page is numbered 2 when a title page is printed.
            if (fPrintPageNumbersMode != ABPrintPageNumbersMode.None && pagenr > pct)
            {
                string pn = LocalizationManager.Instance.GetValue("Common", "Page", "Strona") + " " + pagenr;
                Font f = new Font("Arial", 8);

                Brush blackBrush = new SolidBrush(Color.FromArgb(0, 0, 0));

                // The text is measured so the right and bottom placements keep the whole number 60
                // units inside the paper edge.
                float x = e.Graphics.MeasureString(pn, f).Width;
                float y = e.Graphics.MeasureString(pn, f).Height;

                switch (fPrintPageNumbersMode)
                {
                    case ABPrintPageNumbersMode.TopLeft:
                        e.Graphics.DrawString(pn, f, blackBrush, e.PageBounds.Left + 60, e.PageBounds.Top + 60);
                        break;
                    case ABPrintPageNumbersMode.TopRight:
                        e.Graphics.DrawString(pn, f, blackBrush, e.PageBounds.Right - x - 60, e.PageBounds.Top + 60);
                        break;
                    case ABPrintPageNumbersMode.BottomLeft:
                        e.Graphics.DrawString(pn, f, blackBrush, e.PageBounds.Left + 60, e.PageBounds.Bottom - y - 60);
                        break;
                    case ABPrintPageNumbersMode.BottomRight:
                        e.Graphics.DrawString(pn, f, blackBrush, e.PageBounds.Right - x - 60, e.PageBounds.Bottom - y - 60);
                        break;
                }
            }

            // Printing continues until the last page of the document or the chosen ToPage,
            // whichever comes first.
            if (pagenr < pgc && pagenr < tp)
                e.HasMorePages = true;
            else
                e.HasMorePages = false;
        }

        /// <summary>
        /// Runs before each PrintPage, so pagenr already holds the number of the page about to be
        /// drawn.
        /// </summary>
        private void OnQueryPageSettings(object sender, QueryPageSettingsEventArgs e)
        {
            pagenr += 1;
        }
    }
}
