/*
 * Tests the graphic filter plugins: that GraphicFilterManager puts each filter into its category,
 * that filters without a dialog and the internal FilterImage of those with one give the expected
 * pixels, and that each dialog applies its filter on OK and nothing on Cancel. Filters are looked
 * up by type name across all categories of one shared manager. FilterImage is reached by
 * reflection, and dialogs are answered by a timer that sets the DialogResult of every open form.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABGraphicFilters;
using IxroVio.GraphicFilters;
using Xunit;

public class GraphicFilterTests
{
    /// <summary>
    /// One manager for every test; Find and the category asserts all read its collections.
    /// </summary>
    static readonly GraphicFilterManager Manager = new GraphicFilterManager();

    static string Names(GraphicFilterCollection c)
    {
        // Sorted type names, so the asserts do not depend on load order.
        return string.Join(",", Enumerable.Range(0, c.Count).Select(i => c[i].GetType().Name).OrderBy(n => n));
    }

    static GraphicFilter Find(string name)
    {
        GraphicFilterCollection[] all = { Manager.GraphicToolFilters, Manager.QualityAdjustmentFilters,
            Manager.SpecialEffectFilters, Manager.ConvolutionFilters, Manager.OtherFilters };
        // Single throws when no filter, or more than one, has the name, so a filter found in two
        // categories also fails the test.
        return all.SelectMany(c => Enumerable.Range(0, c.Count).Select(i => c[i])).Single(f => f.GetType().Name == name);
    }

    // Calls the filter's internal FilterImage as its dialog does; null stands in the out slot.
    static Bitmap Filter(string name, params object[] args)
    {
        GraphicFilter f = Find(name);
        MethodInfo m = f.GetType().GetMethod("FilterImage", BindingFlags.NonPublic | BindingFlags.Instance);
        m.Invoke(f, args);
        // Invoke writes out parameters back into args, so the output bitmap is read from the slot
        // of FilterImage's out parameter.
        return (Bitmap)args[Array.FindIndex(m.GetParameters(), p => p.IsOut)];
    }

    static Bitmap Bmp(int w, int h, Color c)
    {
        Bitmap b = new Bitmap(w, h);
        using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
        return b;
    }

    static Color Rgb(Bitmap b, int x, int y)
    {
        // Rebuilding from ToArgb drops a known colour's name, which Color.Equals would otherwise
        // compare, so only channel values are asserted.
        return Color.FromArgb(b.GetPixel(x, y).ToArgb());
    }

    [Fact]
    public void ManagerLoadsEveryFilterIntoItsCategory()
    {
        Assert.Equal("CropImageFilter", Names(Manager.GraphicToolFilters));
        Assert.Equal("BrightnessContrastFilter,ColorBalanceFilter,GreyscaleFilter,HueSaturationFilter", Names(Manager.QualityAdjustmentFilters));
        Assert.Equal("ColorInverseFilter,OvalFrameFilter,SephiaFilter", Names(Manager.SpecialEffectFilters));
        Assert.Equal("BlurFilter,EmbossFilter,SharpenFilter", Names(Manager.ConvolutionFilters));
        Assert.Equal(0, Manager.OtherFilters.Count);
    }

    [Fact]
    public void FiltersWithoutDialogRecolourEveryPixel()
    {
        Color c = Color.FromArgb(200, 100, 60);
        Bitmap o;
        // 120 is the mean of 200, 100 and 60; the sepia value below is that mean moved by +30, 0
        // and -30.
        Assert.True(Find("GreyscaleFilter").Execute(null, Bmp(2, 2, c), out o, null));
        Assert.Equal(Color.FromArgb(120, 120, 120), Rgb(o, 1, 1));
        Assert.True(Find("SephiaFilter").Execute(null, Bmp(2, 2, c), out o, null));
        Assert.Equal(Color.FromArgb(150, 120, 90), Rgb(o, 1, 1));
    }

    [Fact]
    public void ColourFiltersChangeAsTheirSettingsSay()
    {
        Bitmap grey = Bmp(9, 9, Color.FromArgb(100, 100, 100));
        // After the source bitmap come two nulls and then the filter's settings in order, here 50
        // and 0 on a flat grey of 100.
        Assert.Equal(Color.FromArgb(164, 164, 164), Rgb(Filter("BrightnessContrastFilter", grey, null, null, 50.0, 0.0), 4, 4));
        // A hue turn of 120 moves pure red to pure green.
        Assert.Equal(Color.FromArgb(0, 255, 0), Rgb(Filter("HueSaturationFilter", Bmp(2, 2, Color.Red), null, null, 120.0, 0.0, 0.0), 1, 1));
        // Brightness leaves a grey grey; doubled saturation keeps a full colour's hue.
        Assert.Equal(Color.FromArgb(151, 151, 151), Rgb(Filter("HueSaturationFilter", grey, null, null, 0.0, 0.0, 20.0), 4, 4));
        Assert.Equal(Color.FromArgb(48, 48, 48), Rgb(Filter("HueSaturationFilter", grey, null, null, 0.0, 0.0, -20.0), 4, 4));
        // Saturation 100 leaves an already fully saturated orange as it was.
        Assert.Equal(Color.FromArgb(255, 128, 0), Rgb(Filter("HueSaturationFilter", Bmp(2, 2, Color.FromArgb(255, 128, 0)), null, null, 0.0, 100.0, 0.0), 1, 1));
        // The first setting raises red to its 255 limit and the last lowers blue to 0, while green
        // stays at 100.
        Assert.Equal(Color.FromArgb(255, 100, 0), Rgb(Filter("ColorBalanceFilter", grey, null, null, 100.0, 0.0, -100.0), 4, 4));
        Bitmap oval = Filter("OvalFrameFilter", grey, null, null, 0.0, 0.0, 0.0, 0.0, Color.Blue);
        // The frame colour fills the corner while the centre keeps the source grey.
        Assert.Equal(Color.Blue.ToArgb(), oval.GetPixel(0, 0).ToArgb());
        Assert.Equal(Color.FromArgb(100, 100, 100), Rgb(oval, 4, 4));
    }

    [Fact]
    public void CropCutsThePercentOfEachEdge()
    {
        Bitmap b = Bmp(8, 4, Color.White);
        b.SetPixel(2, 1, Color.Red);
        // 25 percent of each edge is 2 of 8 columns and 1 of 4 rows per side, so 4 x 2 remain and
        // the red pixel at (2,1) becomes (0,0).
        Bitmap o = Filter("CropImageFilter", b, null, 25.0, 25.0, 25.0, 25.0);
        Assert.Equal(new Size(4, 2), o.Size);
        Assert.Equal(Color.Red.ToArgb(), o.GetPixel(0, 0).ToArgb());
    }

    [Fact]
    public void ConvolutionFiltersWeighTheNeighbours()
    {
        Bitmap b = Bmp(3, 3, Color.FromArgb(100, 100, 100));
        b.SetPixel(1, 1, Color.FromArgb(130, 130, 130));
        b.SetPixel(0, 0, Color.FromArgb(150, 150, 150));
        Rectangle all = new Rectangle(0, 0, 3, 3);
        // Blur at 100: mean of 9; sharpen at 100: (11c - 2 * 4 n) / 3; emboss at 100: 2 tl - c - br + 127.
        Assert.Equal(108, Filter("BlurFilter", b, all, all.Size, null, null, 100.0).GetPixel(1, 1).G);
        Assert.Equal(210, Filter("SharpenFilter", b, all, all.Size, null, null, 100.0).GetPixel(1, 1).G);
        Assert.Equal(197, Filter("EmbossFilter", b, all, all.Size, null, null, 100.0).GetPixel(1, 1).G);
    }

    [Fact]
    public void DialogsApplyTheirFilterOnOkAndNothingOnCancel()
    {
        string[] names = { "BlurFilter", "SharpenFilter", "EmbossFilter", "BrightnessContrastFilter",
            "HueSaturationFilter", "ColorBalanceFilter", "CropImageFilter", "OvalFrameFilter" };
        DialogResult answer = DialogResult.OK;
        // A Windows Forms timer ticks on the UI thread, so it runs inside each dialog's modal loop
        // and closes it with whatever answer holds at that moment.
        Timer t = new Timer { Interval = 50 };
        t.Tick += (s, e) => { foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) f.DialogResult = answer; };
        t.Start();
        foreach (string name in names)
        {
            Bitmap o;
            // answer is set before each Execute, since the next tick reads it.
            answer = DialogResult.OK;
            Assert.True(Find(name).Execute(null, Bmp(30, 20, Color.Red), out o, null), name);
            // OK with default settings keeps the 30 x 20 size, the crop included.
            Assert.Equal(new Size(30, 20), o.Size);
            answer = DialogResult.Cancel;
            Assert.False(Find(name).Execute(null, Bmp(30, 20, Color.Red), out o, null), name);
            // Cancel makes Execute return false and leave the out bitmap null.
            Assert.Null(o);
        }
        t.Stop();
    }
}
