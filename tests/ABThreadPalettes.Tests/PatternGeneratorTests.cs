/*
 * Tests PatternGenerator.Generate on small bitmaps. It checks which threads each colour-reduction
 * mode keeps, how transparent pixels become empty cells, how a size in inches or centimetres
 * becomes a cell count through the fabric density, and how Floyd–Steinberg dithering breaks up a
 * gradient. Cells renders a pattern as one letter per cell, row by row, so results compare as
 * plain strings.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ABPatternGenerating;
using IxroVio;
using IxroVio.Patterns;
using IxroVio.Threads;
using Xunit;

public class PatternGeneratorTests
{
    /// <summary>
    /// Thread names are single letters so Cells can use the first letter; C is a darker blue close
    /// to B, W is white and K is black.
    /// </summary>
    static readonly ThreadColor A = new ThreadColor("A", "T", 255, 0, 0), B = new ThreadColor("B", "T", 0, 0, 255),
        C = new ThreadColor("C", "T", 0, 0, 200), W = new ThreadColor("W", "T", 255, 255, 255), K = new ThreadColor("K", "T", 0, 0, 0);

    static ThreadColorCollection Threads(params ThreadColor[] colors)
    {
        var c = new ThreadColorCollection();
        foreach (ThreadColor t in colors) c.Add(t);
        return c;
    }

    // Cells as letters of their thread colours, '.' for empty.
    static string Cells(Pattern p) => string.Concat(from y in Enumerable.Range(0, p.Height) from x in Enumerable.Range(0, p.Width)
                                                    select p[x, y] == 0 ? '.' : p.PaletteEntries[p[x, y] - 1].ThreadColor.Name[0]);

    // 3 pixels near A (alpha at the threshold), 5 B, 4 C, 4 below the threshold; W is never used.
    [Theory]
    [InlineData(ABColorReductionMode.Popularity, 1, "BBBBBBBBBBBB....")]
    [InlineData(ABColorReductionMode.Elimination, 1, "CCCCCCCCCCCC....")]
    [InlineData(ABColorReductionMode.Elimination, 2, "CCCBBBBBCCCC....")]
    [InlineData(ABColorReductionMode.MulticriteriaElimination, 2, "AAABBBBBBBBB....")]
    public void ReductionModesChooseAtMostColorCountThreadsAndLeaveTransparentCellsEmpty(ABColorReductionMode mode, int count, string cells)
    {
        var bmp = new Bitmap(4, 4);
        // With Elimination and two colours, the A pixels (250, 10, 0) end up as C, because their
        // squared distance to C, 250² + 10² + 200², is smaller than to B, 250² + 10² + 255².
        string layout = "AAABBBBBCCCC....";
        Color[] colors = { Color.FromArgb(128, 250, 10, 0), Color.FromArgb(0, 0, 250), Color.FromArgb(0, 10, 200), Color.FromArgb(127, 0, 0, 0) };
        // Pixel i goes to (i % 4, i / 4), so the layout string is read row by row, in the same
        // order Cells uses.
        for (int i = 0; i < 16; i++) bmp.SetPixel(i % 4, i / 4, colors["ABC.".IndexOf(layout[i])]);
        // The offered threads are W, A, B and C; 128 is the alpha threshold the comment above
        // refers to.
        Pattern p = PatternGenerator.Generate(bmp, 128, Threads(W, A, B, C), 4, 4, count, ABDitheringMode.NoDithering, mode, null);
        Assert.Equal(cells, Cells(p));
        // The palette size is the number of distinct letters minus one for '.'; for example,
        // "CCCBBBBBCCCC...." gives 3 - 1 = 2, and every expected string contains '.'.
        Assert.Equal(cells.Distinct().Count() - 1, p.PaletteEntries.Count);
        Assert.Equal("Auto", p.Layers[0].Name);
    }

    [Theory]
    [InlineData(ABPatternSizeUnit.Inch, 2, 1, 3.0, "AAA...AAA...AAA...")]
    [InlineData(ABPatternSizeUnit.Centimeter, 2, 1, 7.62, "AAA...AAA...AAA...")]
    public void SizeInInchesOrCentimetresIsScaledByFabricDensity(ABPatternSizeUnit unit, int width, int height, double density, string cells)
    {
        var bmp = new Bitmap(2, 1);
        bmp.SetPixel(0, 0, Color.Red);
        Pattern p = PatternGenerator.Generate(bmp, 128, Threads(A, W), width, height, 2, ABDitheringMode.FloydSteinberg, ABColorReductionMode.MulticriteriaElimination, unit, density, null);
        // 2 x 1 inches at density 3 give 6 x 3 cells; 2 x 1 cm at 7.62 give 2 / 2.54 * 7.62 = 6 by
        // 1 / 2.54 * 7.62 = 3.
        Assert.Equal(new object[] { 6, 3, unit, density }, new object[] { p.Width, p.Height, p.PatternSizeUnit, p.FabricDensity });
        // The red left pixel becomes a 3 x 3 block of A in each row; the right pixel of a new
        // Bitmap is transparent, so its block stays empty.
        Assert.Equal(cells, Cells(p));
    }

    [Fact]
    public void FloydSteinbergDithersAGradientAndProgressRunsTo100()
    {
        var bmp = new Bitmap(32, 2);
        for (int x = 0; x < 32; x++) { bmp.SetPixel(x, 0, Color.FromArgb(x * 8, x * 8, x * 8)); bmp.SetPixel(x, 1, Color.FromArgb(x * 8, x * 8, x * 8)); }
        var progress = new List<double>();
        string plain = Cells(PatternGenerator.Generate(bmp, 128, Threads(K, W), 32, 2, 2, ABDitheringMode.NoDithering, ABColorReductionMode.Popularity, null));
        string dithered = Cells(PatternGenerator.Generate(bmp, 128, Threads(K, W), 32, 2, 2, ABDitheringMode.FloydSteinberg, ABColorReductionMode.Popularity, progress.Add));
        // Without dithering, the grey levels 0 to 120 map to K and 128 to 248 map to W.
        Assert.Equal(new string('K', 16) + new string('W', 16), plain.Substring(0, 32));
        // Only the first row is checked: it must have more than four changes between neighbouring
        // cells, where the plain result has a single change.
        Assert.True(Enumerable.Range(1, 31).Count(i => dithered[i] != dithered[i - 1]) > 4, dithered);
        Assert.Equal(0, progress.First());
        Assert.Equal(100, progress.Last());
    }
}
