/*
 * Tests the pattern model: a cell takes its value from the last-added active layer with a non-zero
 * value there, palette entry counts follow the shown cells, and removing or merging entries
 * renumbers cells in every layer, active or not. Cell values are 1-based palette positions, with 0
 * meaning empty. Cloning is checked for depth and kept ids, and FindColor, text layers and contour
 * trimming get one test each.
 */
using System.Drawing;
using IxroVio.Patterns;
using IxroVio.Threads;
using Xunit;

public class PatternTests
{
	/// <summary>
	/// Entry i is named C plus i with red channel i, so a cell value v refers to entry v - 1.
	/// </summary>
	static Pattern NewPattern(int w, int h, int colors)
	{
		Pattern p = new Pattern(w, h);
		for (int i = 0; i < colors; i++)
			p.PaletteEntries.Add(new ThreadColor("C" + i, "DMC", (byte)i, 0, 0));
		return p;
	}

	static RasterPatternLayer Raster(Pattern p, int x, int y, int w, int h, params int[] cells)
	{
		RasterPatternLayer l = new RasterPatternLayer("r", x, y, w, h);
		p.Layers.Add(l);
		// Fills cells row by row: with w = 4, cell index 5 lands at (1, 1).
		for (int i = 0; i < cells.Length; i++)
			l[i % w, i / w] = cells[i];
		return l;
	}

	[Fact]
	public void CellComesFromTopActiveLayerAndCountsFollow()
	{
		Pattern p = NewPattern(4, 2, 3);
		Raster(p, 0, 0, 4, 2, 1, 1, 1, 1, 1, 1, 1, 1);
		Raster(p, 2, 1, 2, 1, 2, 0);                       // offset; 0 lets the layer below show
		Raster(p, 0, 0, 4, 2, 3, 3, 3, 3, 3, 3, 3, 3).Active = false;
		RasterPatternLayer m = Raster(p, 2, 0, -2, 1);      // mirrored: covers x 0..1
		m[-1, 0] = 3;

		// Trace: the first layer gives 1 everywhere, the offset layer puts 2 at (2,1) and its 0 at
		// (3,1) keeps 1, the inactive layer of 3s is ignored, and the mirrored layer's cell -1
		// lands at x = 2 + (-1) = 1.
		Assert.Equal(new[] { 1, 3, 1, 1, 1, 1, 2, 1 }, new[] { p[0, 0], p[1, 0], p[2, 0], p[3, 0], p[0, 1], p[1, 1], p[2, 1], p[3, 1] });
		// Counts cover only the shown cells: six 1s, one 2 and one 3; the eight 3s of the inactive
		// layer are not counted.
		Assert.Equal(new[] { 6, 1, 1 }, new[] { p.PaletteEntries[0].Count, p.PaletteEntries[1].Count, p.PaletteEntries[2].Count });
	}

	[Fact]
	public void RemoveAndMergeRenumberEveryLayer()
	{
		Pattern p = NewPattern(3, 1, 3);
		RasterPatternLayer r = Raster(p, 0, 0, 3, 1, 1, 2, 3);
		RasterPatternLayer hidden = Raster(p, 0, 0, 3, 1, 3, 0, 0);
		hidden.Active = false;
		TextPatternLayer t = new TextPatternLayer("t", "A");
		p.Layers.Add(t);
		t.Color = 3;
		t.Active = false;

		// Removing entry 0 (value 1) empties r's first cell and shifts 2 to 1 and 3 to 2, also in
		// the hidden layer and in the inactive text layer's colour.
		p.PaletteEntries.Remove(0);
		Assert.Equal(new[] { 0, 1, 2, 2, 2 }, new[] { p[0, 0], p[1, 0], p[2, 0], hidden[0, 0], t.Color });
		Assert.Equal(new[] { 1, 1 }, new[] { p.PaletteEntries[0].Count, p.PaletteEntries[1].Count });

		// Merging entry 1 into entry 0 turns every value 2 into 1, leaving one entry that counts
		// both shown cells.
		p.PaletteEntries.Merge(0, 1);
		Assert.Equal(new[] { 0, 1, 1, 1, 1 }, new[] { p[0, 0], p[1, 0], p[2, 0], hidden[0, 0], t.Color });
		Assert.Equal(1, p.PaletteEntries.Count);
		Assert.Equal(2, p.PaletteEntries[0].Count);
	}

	[Fact]
	public void CloneIsDeepAndKeepsIds()
	{
		Pattern p = NewPattern(2, 1, 2);
		RasterPatternLayer r = Raster(p, 0, 0, 2, 1, 1, 2);
		p.PatternTitle = "T";

		Pattern c = (Pattern)p.Clone();
		((RasterPatternLayer)c.Layers[0])[0, 0] = 2;
		// Removing entry 1 (value 2) in the clone empties both its cells, since the first was just
		// set to 2; p's cells and entry count must stay as they were.
		c.PaletteEntries.Remove(1);

		// The clone finds the original's layer id and first entry id at index 0, the same
		// positions as in the original.
		Assert.Equal(0, c.Layers.GetById(r.Id));
		Assert.Equal(1, c.PaletteEntries.GetById(p.PaletteEntries[0].Id) + 1);
		Assert.Equal("T", c.PatternTitle);
		Assert.Equal(new[] { 1, 2, 2 }, new[] { p[0, 0], p[1, 0], p.PaletteEntries.Count });
		Assert.Equal(new[] { 0, 0 }, new[] { c[0, 0], c[1, 0] });
	}

	[Fact]
	public void FindColorFindsAndMisses()
	{
		ThreadPalette tp = new ThreadPalette("P");
		tp.ThreadColors.Add(new ThreadColor("310", "DMC", 0, 0, 0));
		tp.ThreadColors.Add(new ThreadColor("White", "DMC", 255, 255, 255));

		// An exact match of name, palette and colour is found at index 1; the call with the extra
		// argument 1 is expected to miss although index 1 matches.
		Assert.Equal(1, tp.FindColor(new ThreadColor("White", "DMC", 255, 255, 255), true));
		Assert.Equal(-1, tp.FindColor(new ThreadColor("White", "DMC", 255, 255, 255), true, 1));
		Assert.Equal(-1, tp.FindColor(new ThreadColor("White", "DMC", 1, 2, 3), true));
		// With false, the lower-case name and an empty palette name still find index 1; with true
		// the same lower-case name misses.
		Assert.Equal(1, tp.FindColor("white", "", false));
		Assert.Equal(-1, tp.FindColor("white", "DMC", true));
		Assert.Equal(0, ((ThreadPalette)tp.Clone()).FindColor("310", "DMC", true));
	}

	[Fact]
	public void TextLayerGivesCells()
	{
		Pattern p = NewPattern(60, 30, 1);
		TextPatternLayer t = new TextPatternLayer("t", "H");
		p.Layers.Add(t);
		t.Font = new Font("Arial", 16);
		t.Color = 1;

		int count = p.PaletteEntries[0].Count;
		Assert.True(t.Width > 0 && t.Height > 0);
		// A 16-point "H" must fill more than ten cells but not its whole box, so the layer gives a
		// glyph shape rather than nothing or a filled rectangle.
		Assert.True(count > 10 && count < t.Width * t.Height, count + " of " + t.Width + "x" + t.Height);
	}

	[Fact]
	public void CopiedRectangleKeepsOnlyContoursThatCrossIt()
	{
		// As a copy of the rectangle at (2,2) sized 4x4 does: each entry is shifted to the
		// rectangle's corner, then clipped to 0..4 by 0..4.
		ContoursEntry across = ContoursEntry.TrimEntry(new ContoursEntry { X1 = 1 - 2, Y1 = 3 - 2, X2 = 9 - 2, Y2 = 3 - 2, LineHeight = 1, Color = 1 }, 0, 0, 4, 4);
		// The entry runs along y = 1 from x = -1 to 7 and is cut at both edges to x 0..4.
		Assert.Equal(new[] { 0.0, 1, 4, 1 }, new[] { across.X1, across.Y1, across.X2, across.Y2 });
		// This one passes just below the rectangle's lower left corner (at x = 2 it is at y = 6.33).
		Assert.Null(ContoursEntry.TrimEntry(new ContoursEntry { X1 = 1 - 2, Y1 = 5 - 2, X2 = 4 - 2, Y2 = 9 - 2, LineHeight = 1, Color = 1 }, 0, 0, 4, 4));
	}
}
