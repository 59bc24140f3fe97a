/*
 * Tests that each thread palette reader turns a file into the named palettes expected, that saved
 * .nci palettes reload, that unreadable files give null, and that the palette manager gathers
 * every palette file below the configured Threads folder. Every file goes through Load, which
 * writes bytes into one temporary folder and hands the path to
 * ThreadPaletteFileManager.LoadThreadPalettes. A null writer reloads a file saved earlier, or a
 * path never written. ManagerTests points the shared ConfigManager at its own folder before asking
 * ThreadPaletteManager for its palettes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using ABThreadPalettes;
using CyneRa;
using IxroVio.Threads;
using Xunit;

public class ThreadPaletteFileTests
{
    /// <summary>
    /// Made once when the class is first used, so each test process writes into its own fresh
    /// folder; every file name below is distinct, so tests do not overwrite each other's files.
    /// </summary>
    static readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;

    static ThreadPaletteCollection Load(string name, Action<BinaryWriter> write)
    {
        string file = Path.Combine(Dir, name);
        // With a null writer nothing is written, so the path must already hold a file saved by the
        // test itself, or, as for missing.nci, no file at all.
        if (write != null)
            using (var bw = new BinaryWriter(File.Create(file))) write(bw);
        return ThreadPaletteFileManager.LoadThreadPalettes(file);
    }

    static void Text(BinaryWriter bw, string s, int length)
    {
        var b = new byte[length];
        // Pads s with zero bytes to a fixed-width field of length bytes; a string longer than
        // length makes CopyTo throw.
        Encoding.ASCII.GetBytes(s).CopyTo(b, 0);
        bw.Write(b);
    }

    /// <summary>
    /// Writes the colour as three unsigned 16-bit values, six bytes, as the .col samples below
    /// store it.
    /// </summary>
    static void Rgb16(BinaryWriter bw) { bw.Write((ushort)199); bw.Write((ushort)43); bw.Write((ushort)59); }

    // The palette at Index is named Palette and its first colour is 321 = (199,43,59).
    static void AssertRed(ThreadPaletteCollection palettes, int index, string palette)
    {
        Assert.Equal(palette, palettes[index].PaletteName);
        ThreadColor c = palettes[index].ThreadColors[0];
        // Joining the four values into one string makes a failing assert show the name and all
        // three channels at once.
        Assert.Equal("321 199 43 59", $"{c.Name} {c.R} {c.G} {c.B}");
    }

    [Fact]
    public void EachReaderLoadsItsFormat()
    {
        // In the BBGGRR line, 3B2BC7 gives R = C7 = 199, G = 2B = 43, B = 3B = 59; the palette
        // name is the file name H with the format's tag.
        AssertRed(Load("H.krd", bw => bw.Write(Encoding.ASCII.GetBytes("#PROD\n// BBGGRR\n3B2BC7|321|Red\n"))), 0, "H (HaftiX v.4)");
        // PCStitch 7 sample: the palette name in a 50-byte field at offset 37, the colour name at
        // 99, the colour at 139 and 7 trailing bytes; here the palette name comes from the
        // content, not the file name.
        AssertRed(Load("a.col", bw => { bw.Write(new byte[37]); Text(bw, "P7", 50); bw.Write(new byte[12]); Text(bw, "321", 10); bw.Write(new byte[30]); Rgb16(bw); bw.Write(new byte[7]); }), 0, "P7 (PCStitch 7)");
        // PCStitch 6 sample: the name in the first 30 bytes, the colour name at 30 + 58 = 88, the
        // colour at 98, then 7 trailing bytes.
        AssertRed(Load("b.col", bw => { Text(bw, "P6", 30); bw.Write(new byte[24 + 34]); Text(bw, "321", 10); Rgb16(bw); bw.Write(new byte[7]); }), 0, "P6 (PCStitch 6)");
        // PCStitch 5 sample: three 10-byte palette names at offsets 27, 37 and 47, then "321" at
        // 84 and again at 104 before the colour at 114; the asserts expect the first and third
        // palettes to get the red colour and the second none.
        ThreadPaletteCollection p5 = Load("c.col", bw => { bw.Write(new byte[27]); Text(bw, "X", 10); Text(bw, "Y", 10); Text(bw, "Z", 10);
                                                          bw.Write(new byte[27]); Text(bw, "321", 10); bw.Write(new byte[10]); Text(bw, "321", 10); Rgb16(bw); });
        AssertRed(p5, 0, "X (PCStitch 5)");
        Assert.Equal(0, p5[1].ThreadColors.Count);
        AssertRed(p5, 2, "Z (PCStitch 5)");
        // Pattern Maker sample named after the file M: 4 zero bytes, the 16-bit values 1 and 4, a
        // zero byte, the colour name at offset 9, the colour as three single bytes at 61 and 55
        // trailing bytes.
        AssertRed(Load("M.master", bw => { bw.Write(new byte[4]); bw.Write((ushort)1); bw.Write((ushort)4); bw.Write((byte)0); Text(bw, "321", 10);
                                           bw.Write(new byte[42]); bw.Write(new byte[] { 199, 43, 59 }); bw.Write(new byte[55]); }), 0, "M (Patt. Maker 4.01)");
    }

    [Fact]
    public void SavedNciReloadsInBothLayouts()
    {
        var palette = new ThreadPalette("Demo");
        palette.ThreadColors.Add(new ThreadColor("321", "DMC", 199, 43, 59));
        Assert.True(ThreadPaletteFileManager.SaveThreadPalette(palette, Path.Combine(Dir, "v5.nci")));
        Assert.True(ThreadPaletteFileManager.SaveThreadPaletteV1(palette, Path.Combine(Dir, "v4.nci")));
        ThreadPaletteCollection v5 = Load("v5.nci", null);
        AssertRed(v5, 0, "Demo");
        // Only the palette saved by SaveThreadPalette is checked for keeping each colour's own
        // palette name.
        Assert.Equal("DMC", v5[0].ThreadColors[0].PaletteName);
        AssertRed(Load("v4.nci", null), 0, "Demo");
    }

    [Theory]
    [InlineData("a.txt", "#PROD\n000000|1|K\n")]
    [InlineData("b.krd", "#PROD\n000000|1|K\n\n")]
    [InlineData("c.krd", "PROD\n000000|1|K\n")]
    [InlineData("d.nci", "NCI2.0 truncated")]
    [InlineData("e.col", "no PCStitch size")]
    [InlineData("missing.nci", null)]
    public void UnreadableFileGivesNull(string name, string content)
    {
        // Cases: valid .krd text under a .txt name, a .krd with a trailing blank line, one whose
        // first line lacks '#', a cut-off .nci, a .col too short, and a path never written; each
        // must give null.
        Assert.Null(Load(name, content == null ? null : (Action<BinaryWriter>)(bw => bw.Write(Encoding.ASCII.GetBytes(content)))));
    }
}

/// <summary>
/// ThreadsPath points at a Threads folder made here, in this process only: the test runs share one
/// HOME, so the registry value it is read from would reach the other test processes.
/// </summary>
public class ManagerTests
{
    static ManagerTests()
    {
        string root = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        // Creating Threads\Sub also creates Threads, which Parent then gives back.
        string threads = Directory.CreateDirectory(Path.Combine(root, "Threads", "Sub")).Parent.FullName;
        // A text palette at the top, a stray .txt that is not a palette and an empty .nci one
        // folder down, so the expected list checks both skipping and descending.
        File.WriteAllText(Path.Combine(threads, "Demo.krd"), "#PROD\n000000|310|Black\n");
        File.WriteAllText(Path.Combine(threads, "notes.txt"), "not a palette");
        ThreadPaletteFileManager.SaveThreadPalette(new ThreadPalette("Sub"), Path.Combine(threads, "Sub", "Sub.nci"));
        // Sets the private field on the shared instance directly, without running the ThreadsPath
        // setter.
        typeof(ConfigManager).GetField("fThreadsPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(ConfigManager.Instance, threads);
    }

    [Fact]
    public void ThreadPaletteManagerLoadsEveryPaletteFileUnderThreads()
    {
        ThreadPaletteCollection p = ThreadPaletteManager.Instance.ThreadPalettes;
        // Sorted so the order in which files are found does not matter; notes.txt must not appear
        // and Sub.nci keeps its bare name.
        Assert.Equal(new[] { "Demo (HaftiX v.4)", "Sub" }, Enumerable.Range(0, p.Count).Select(i => p[i].PaletteName).OrderBy(n => n));
    }

}
