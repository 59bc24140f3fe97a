/*
 * Tests ImportExportManager: BMP and PNG files come back as 32-bit ARGB bitmaps with their pixels,
 * an imported bitmap exports to PNG and reads back, and a file that is not a picture gives null.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using ABImportExport;
using Xunit;

public class ImportExportTests
{
    [Fact]
    public void ImportsBmpAndPngAndExportsBack()
    {
        ImportExportManager manager = new ImportExportManager();
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        Bitmap b = new Bitmap(3, 2, PixelFormat.Format24bppRgb);
        b.SetPixel(1, 1, Color.Red);
        b.Save(Path.Combine(dir, "a.bmp"), ImageFormat.Bmp);
        b.Save(Path.Combine(dir, "a.png"), ImageFormat.Png);
        foreach (string name in new[] { "a.bmp", "a.png" })
        {
            Bitmap i = manager.ImportImage(Path.Combine(dir, name));
            // A 24-bit source is still handed over in 32-bit ARGB.
            Assert.Equal(PixelFormat.Format32bppArgb, i.PixelFormat);
            Assert.Equal(Color.Red.ToArgb(), i.GetPixel(1, 1).ToArgb());
        }
        Assert.True(manager.ExportImage(manager.ImportImage(Path.Combine(dir, "a.bmp")), Path.Combine(dir, "b.png")));
        // Disposed at once so the file opened by new Bitmap is released.
        using (Bitmap back = new Bitmap(Path.Combine(dir, "b.png")))
            Assert.Equal(Color.Red.ToArgb(), back.GetPixel(1, 1).ToArgb());
    }

    [Fact]
    public void UnreadableFileGivesNull()
    {
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".png");
        // The .png extension alone does not make the text file readable as an image.
        File.WriteAllText(file, "not a picture");
        Assert.Null(new ImportExportManager().ImportImage(file));
    }
}
