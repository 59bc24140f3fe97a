using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABDesktopControls;
using ABPatternGenerating;
using IxroVio;
using IxroVio.Patterns;
using IxroVio.Threads;
using Xunit;

// The forms are internal to Seldalia.exe, so they are made and read through reflection.
public class ImageFormTests
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    static object New(string type, params object[] args) =>
        Activator.CreateInstance(typeof(ImageView).Assembly.GetType(type), Any, null, args, null);

    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

    static object Prop(object o, string name) => o.GetType().GetProperty(name).GetValue(o);

    [Fact]
    public void FilterReplacesTheImageUnderItsNameAndUndoRestoresIt()
    {
        object form = New("Seldalia.ImageForm");
        Bitmap bmp = new Bitmap(2, 2);
        bmp.SetPixel(0, 0, Color.Red);
        form.GetType().GetProperty("Bitmap").SetValue(form, bmp);
        ToolStripItem negative = Field<ToolStripMenuItem>(form, "efektyToolStripMenuItem").DropDownItems
            .Cast<ToolStripItem>().Single(i => i.Tag.GetType().Name == "ColorInverseFilter");
        Assert.Equal("Negatyw", negative.Text);
        negative.PerformClick();
        Assert.Equal(Color.Cyan.ToArgb(), ((Bitmap)Prop(form, "Bitmap")).GetPixel(0, 0).ToArgb());
        Field<ToolStripMenuItem>(form, "cofnijToolStripMenuItem").PerformClick();
        Assert.Equal(Color.Red.ToArgb(), ((Bitmap)Prop(form, "Bitmap")).GetPixel(0, 0).ToArgb());
        Assert.True(Field<ToolStripMenuItem>(form, "ponowToolStripMenuItem").Enabled);
    }

    // Mono's MDI raises Deactivate from Closed, after the window has left its parent, as here.
    [Fact]
    public void ClosingAnImageWindowLeavesTheOthersOpen()
    {
        object main = New("Seldalia.MainForm");
        MethodInfo add = main.GetType().GetMethod("AddImageForm");
        Form a = (Form)add.Invoke(main, new object[] { new Bitmap(2, 2), "MainMenu", "ImportMenu", "Importuj" });
        Form b = (Form)add.Invoke(main, new object[] { new Bitmap(2, 2), "MainMenu", "ImportMenu", "Importuj" });
        Assert.NotEqual(IntPtr.Zero, b.Handle);
        b.Closed += (s, e) => typeof(Form).GetMethod("OnDeactivate", Any).Invoke(b, new object[] { EventArgs.Empty });
        b.Close();
        Assert.False(a.IsDisposed);
    }

    // The size control keeps the picture's proportions; the dialog's values make a pattern that size.
    [Fact]
    public void GeneratePatternDialogFeedsTheGeneratorThePictureProportions()
    {
        object g = New("Seldalia.GeneratePatternForm", 200, 100);
        Assert.Equal(50, Prop(g, "PatternHeight"));
        Assert.Equal(ABDitheringMode.FloydSteinberg, Prop(g, "DitheringMode"));
        Pattern p = PatternGenerator.Generate(new Bitmap(200, 100), (byte)Prop(g, "AlphaThreshold"), (ThreadColorCollection)Prop(g, "ThreadColors"),
            (int)Prop(g, "PatternWidth"), (int)Prop(g, "PatternHeight"), (int)Prop(g, "PatternColorCount"), (ABDitheringMode)Prop(g, "DitheringMode"),
            (ABColorReductionMode)Prop(g, "ColorReductionMode"), (ABPatternSizeUnit)Prop(g, "PatternSizeUnit"), (double)Prop(g, "FabricDensity"), null);
        Assert.Equal(new Size(100, 50), new Size(p.Width, p.Height));
    }

    // 10 units on the default 14 ct fabric.
    [Theory]
    [InlineData(0, 10)]
    [InlineData(1, 140)]
    [InlineData(2, 55)]
    public void NewPatternSizeIsHandedOverInStitches(int unit, int stitches)
    {
        object f = New("Seldalia.NewPatternForm");
        SelectPatternSizeControl size = Field<SelectPatternSizeControl>(f, "sizeControl");
        Field<ComboBox>(size, "cmbJednostka").SelectedIndex = unit;
        size.PatternWidth = 10;
        Assert.Equal(stitches, Prop(f, "PatternWidth"));
        Assert.Equal((ABPatternSizeUnit)unit, Prop(f, "PatternSizeUnit"));
    }
}
