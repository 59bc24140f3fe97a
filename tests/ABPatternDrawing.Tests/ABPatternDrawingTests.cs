/*
 * Tests round trips of the pattern file formats, image and legend drawing, stitch texture scaling,
 * print paging, and the import/export manager without plug-ins. MakePattern builds one pattern
 * with all four layer kinds, three palette colours, mixed cell types and filled details. Dump
 * turns a pattern into text, so two patterns compare with a single string equality. Temporary
 * files go into one random directory made when the class is first used.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Text;
using ABImportExport;
using ABPatternDrawing;
using ABPatternFiles;
using CyneRa;
using IxroVio;
using IxroVio.Patterns;
using IxroVio.Threads;
using Xunit;

public class ABPatternDrawingTests
{
    /// <summary>
    /// Created once per test process under the temp folder; it holds the .hkp files from TempFile
    /// and the bitmaps of the plug-in test, and it also serves as the plug-in folder.
    /// </summary>
    static readonly string Empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    static Pattern MakePattern()
    {
        Pattern p = new Pattern(30, 20);
        p.PaletteEntries.Add(new ThreadColor("310", "DMC", 10, 10, 10));
        p.PaletteEntries.Add(new ThreadColor("Czerwień", "Anchor", 200, 30, 40));
        p.PaletteEntries.Add(new ThreadColor("3865", "DMC", 250, 248, 240));
        RasterPatternLayer raster = new RasterPatternLayer("Tło", 30, 20);
        ShapePatternLayer shape = new ShapePatternLayer("Elipsa");
        TextPatternLayer text = new TextPatternLayer("Napis", "Ab");
        ContoursPatternLayer contours = new ContoursPatternLayer("Kontury");
        // Each insert goes at the end, so the final order is contours 0, text 1, shape 2, raster
        // 3; the tests below address layers by these indices.
        foreach (PatternLayer l in new PatternLayer[] { contours, text, shape, raster })
            p.Layers.Insert(p.Layers.Count, l);
        for (int x = 0; x < 30; x++)
            raster[x, x % 20] = x % 4;
        raster.SetCellType(1, 1, CellType.HalfStitchRight);
        raster.SetCellType(2, 2, CellType.HalfStitchLeft);
        shape.SetPosition(2, 3);
        shape.SetSize(10, 8);
        shape.ShapeType = ShapeLayerType.Ellipse;
        shape.BorderWidth = 1.5;
        shape.Color = 2;
        shape.FillColor = 3;
        shape.CellType = CellType.HalfStitchLeft;
        text.SetPosition(15, 4);
        text.Color = 1;
        text.Font = new Font("Arial", 9, FontStyle.Bold | FontStyle.Underline);
        text.CellType = CellType.HalfStitchRight;
        // Leaves the text layer inactive, so the round trip also checks a false Active flag.
        text.Active = false;
        contours.SetSize(30, 20);
        contours.InsertEntry(0, new ContoursEntry { X1 = 1, Y1 = 1, X2 = 7.5, Y2 = 4, LineHeight = 3, Color = 2 });
        p.PatternSizeUnit = ABPatternSizeUnit.Centimeter;
        p.FabricDensity = 14;
        p.PatternTitle = "Róża";
        p.PatternAuthor = "Autor";
        p.PatternNumber = "12";
        p.PatternCode = "R-1";
        p.PatternDescription = "Opis\nwzoru";
        p.PatternCreationDate = new DateTime(2008, 5, 17, 10, 30, 0, DateTimeKind.Utc);
        return p;
    }

    static string Dump(Pattern p)
    {
        StringBuilder s = new StringBuilder();
        // The creation date is printed in UTC round-trip form, so patterns compare equal whatever
        // kind of DateTime the load returns.
        s.AppendFormat("{0}x{1} {2} {3} {4}|{5}|{6}|{7}|{8} {9:o}\n", p.Width, p.Height, p.PatternSizeUnit, p.FabricDensity,
            p.PatternTitle, p.PatternAuthor, p.PatternNumber, p.PatternCode, p.PatternDescription, p.PatternCreationDate.ToUniversalTime());
        for (int i = 0; i < p.PaletteEntries.Count; i++)
        {
            ThreadColor c = p.PaletteEntries[i].ThreadColor;
            // Each palette entry's Count is compared along with its thread name, palette name and
            // RGB values.
            s.AppendFormat("{0}/{1} {2},{3},{4} n={5}\n", c.Name, c.PaletteName, c.R, c.G, c.B, p.PaletteEntries[i].Count);
        }
        for (int i = 0; i < p.Layers.Count; i++)
        {
            PatternLayer l = p.Layers[i];
            // Writes the type name, name, Active flag, position and size of every layer, then the
            // fields of its own kind.
            s.AppendFormat("{0} {1} {2} {3},{4} {5}x{6}", l.GetType().Name, l.Name, l.Active, l.X, l.Y, l.Width, l.Height);
            ShapePatternLayer sl = l as ShapePatternLayer;
            TextPatternLayer tl = l as TextPatternLayer;
            ContoursPatternLayer cl = l as ContoursPatternLayer;
            if (sl != null) s.AppendFormat(" {0} {1} {2} {3} {4}", sl.ShapeType, sl.BorderWidth, sl.Color, sl.FillColor, sl.CellType);
            if (tl != null) s.AppendFormat(" {0} {1} {2} {3} {4} {5}", tl.Text, tl.Color, tl.Font.Name, tl.Font.Size, tl.Font.Style, tl.CellType);
            for (int j = 0; cl != null && j < cl.EntriesCount; j++)
            {
                ContoursEntry e = cl.GetEntry(j);
                s.AppendFormat(" [{0},{1} {2},{3} {4} {5}]", e.X1, e.Y1, e.X2, e.Y2, e.LineHeight, e.Color);
            }
            CellPatternLayer cells = l as CellPatternLayer;
            for (int y = 0; cells != null && y < l.Height; y++)
            {
                s.Append("\n ");
                for (int x = 0; x < l.Width; x++)
                    s.AppendFormat("{0}{1}", cells.GetValue(x, y), "fRL"[(int)cells.GetCellType(x, y)]);
            }
            s.Append("\n");
        }
        return s.ToString();
    }

    static string TempFile()
    {
        return Path.Combine(Empty, Path.GetRandomFileName() + ".hkp");
    }

    [Fact]
    public void SavedPatternLoadsBackWithLayersPaletteAndDetails()
    {
        Pattern p = MakePattern();
        string file = TempFile();
        // The default save must report success before the load; the loaded pattern is then
        // compared in full through Dump.
        Assert.True(ABPatternFileManager.SavePattern(p, file));
        Pattern q = ABPatternFileManager.LoadPattern(file);
        Assert.Equal(Dump(p), Dump(q));
        Assert.StartsWith("Seldalia v", q.PatternApplication);

        // The 2.0 format keeps no cell types, so with full stitches only it loads back the same,
        // the contours layer (written first) included.
        ((RasterPatternLayer)p.Layers[3]).SetCellType(1, 1, CellType.FullStitch);
        ((RasterPatternLayer)p.Layers[3]).SetCellType(2, 2, CellType.FullStitch);
        ((ShapePatternLayer)p.Layers[2]).CellType = CellType.FullStitch;
        ((TextPatternLayer)p.Layers[1]).CellType = CellType.FullStitch;
        // Overwrites the same file in the 2.0 format after the cell types above have been reset to
        // full stitch.
        Assert.True(ABPatternFileManager.SavePatternV2_0(p, file));
        Assert.Equal(Dump(p), Dump(ABPatternFileManager.LoadPattern(file)));
    }

    [Fact]
    public void OldFormatLoadsTheVisibleCellsAndOtherFilesGiveNull()
    {
        Pattern p = MakePattern();
        string file = TempFile();
        // The loaded pattern has a single layer, and its cells must match the indexer of the
        // original p[x, y] over the whole 30 x 20 grid.
        Assert.True(ABPatternFileManager.SavePatternV1(p, file));
        Pattern q = ABPatternFileManager.LoadPattern(file);
        Assert.Equal(1, q.Layers.Count);
        Assert.Equal("Czerwień", q.PaletteEntries[1].ThreadColor.Name);
        for (int y = 0; y < 20; y++)
            for (int x = 0; x < 30; x++)
                Assert.Equal(p[x, y], q[x, y]);

        // A 1.0 file must be exactly as long as its header says; anything else is not a pattern.
        File.AppendAllText(file, "x");
        // One extra byte is enough to make the load return null.
        Assert.Null(ABPatternFileManager.LoadPattern(file));
        File.WriteAllText(file, "HKP3.0 not a pattern");
        // A file with a different header also loads as null, and so does a path that does not
        // exist, without throwing.
        Assert.Null(ABPatternFileManager.LoadPattern(file));
        Assert.Null(ABPatternFileManager.LoadPattern(file + ".missing"));
    }

    [Fact]
    public void PatternAndLegendAreDrawnInEveryMode()
    {
        Pattern p = MakePattern();
        foreach (ABPatternRenderMode mode in Enum.GetValues(typeof(ABPatternRenderMode)))
        {
            Bitmap image = PatternImage.GetPatternImage(p, mode, 10, 10);
            // 30 x 20 cells at 10 x 10 pixels each give 300 x 200 pixels in every mode.
            Assert.Equal(new Size(300, 200), image.Size);
            Bitmap legend = PatternImage.GetPatternLegendImage(p, mode);
            // The legend is 600 wide in every mode; its height is 20 plus 30 for each of the three
            // palette colours, which is 110.
            Assert.Equal(new Size(600, 20 + 3 * 30), legend.Size);
            // Cell (26,6) holds colour 2; the grid runs along x = 0 except in the simulation.
            if (mode == ABPatternRenderMode.ColorsOnly)
                Assert.Equal(Color.FromArgb(200, 30, 40).ToArgb(), image.GetPixel(265, 65).ToArgb());
            // Compares two booleans: pixel (0, 5) must be black in every mode except Simulation,
            // and must not be black in Simulation.
            Assert.Equal(mode != ABPatternRenderMode.Simulation, image.GetPixel(0, 5).ToArgb() == Color.Black.ToArgb());
        }
    }

    [Fact]
    public void StitchTexturesFollowEachNewSymbolSize()
    {
        // At 64x64 the textures are the shipped 64x64 grey maps as they are.
        PatternSymbols ps = new PatternSymbols(64, 64);
        // Two stitch textures; entry 1 at 64 x 64 serves as the reference for the scaled one.
        Assert.Equal(2, ps.Stitches.Count);
        byte[] full = (byte[])ps.Stitches[1];

        // A wide 64x16 cell keeps every column and averages each four rows.
        ps.SetSymbolSize(64, 16);
        Assert.Equal(2, ps.Stitches.Count);
        byte[] wide = (byte[])ps.Stitches[1];
        // Still 64 columns but now 16 rows, with one byte per pixel.
        Assert.Equal(64 * 16, wide.Length);
        for (int y = 0; y < 16; y++)
            for (int x = 0; x < 64; x++)
                Assert.Equal((full[(4 * y) * 64 + x] + full[(4 * y + 1) * 64 + x] + full[(4 * y + 2) * 64 + x] + full[(4 * y + 3) * 64 + x]) / 4, wide[y * 64 + x]);
    }

    [Fact]
    public void PrintedPagesAreTitlePatternAndLegendAndFollowTheZoom()
    {
        ABPrinting.PrintDocument doc = new ABPrinting.PrintDocument(MakePattern(), ABPatternRenderMode.ColorsAndSymbols);
        // Title page, pattern and legend give three pages at the default zoom and mode.
        Assert.Equal(3, doc.PageCount);
        PreviewPrintController preview = new PreviewPrintController();
        // A preview controller renders the pages to images in memory instead of a printer, so the
        // page count and pixels can be checked.
        doc.PrintController = preview;
        doc.Print();
        PreviewPageInfo[] shown = preview.GetPreviewPageInfo();
        Assert.Equal(3, shown.Length);
        // The cover's grey 627 x 969 frame fills the margins of the A4 page (100 each side).
        Assert.Equal(220, ((Bitmap)shown[0].Image).GetPixel(727, 600).R);

        doc.Zoom = 4;
        doc.PatternPrintMode = ABPrinting.ABPatternPrintMode.Pattern;
        // In pattern-only mode at zoom 4 the grid spreads over more than one page; the count is
        // read before printing, and the second print must produce exactly that many preview pages.
        int pages = doc.PageCount;
        Assert.True(pages > 1);
        doc.Print();
        Assert.Equal(pages, preview.GetPreviewPageInfo().Length);
    }

    [Fact]
    public void WithoutPluginsNothingIsImportedOrExported()
    {
        // The plug-in folder is pointed at an empty one in this process only: test runs share one
        // HOME, so the registry value it is read from would reach the other test processes.
        typeof(ConfigManager).GetField("fImportExportFiltersPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ConfigManager.Instance, Empty);
        ImportExportManager manager = new ImportExportManager();
        Assert.Equal(0, manager.ImportFileExtensions[0].ExtensionNames.Length);
        Assert.Equal(0, manager.ExportFileExtensions.Count);
        string file = Path.Combine(Empty, "a.bmp");
        new Bitmap(4, 4).Save(file);
        // A real bitmap file still imports as null, and export returns false, when no plug-in is
        // present.
        Assert.Null(manager.ImportImage(file));
        Assert.False(manager.ExportImage(new Bitmap(4, 4), Path.Combine(Empty, "b.bmp")));
    }
}
