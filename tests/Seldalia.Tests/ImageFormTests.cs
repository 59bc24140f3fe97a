/*
 * Tests the image, main and new-pattern windows of Seldalia.exe: applying a menu filter and taking
 * it back, closing one of several MDI image windows, generating a pattern from an image, and
 * turning a new pattern's size into stitches. Instances are made through New, which reaches
 * non-public constructors, and private fields and public properties are read by name, so renamed
 * members make these tests fail.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABDesktopControls;
using IxroVio;
using IxroVio.Patterns;
using Xunit;

// The forms are internal to Seldalia.exe, so they are made and read through reflection.
public class ImageFormTests
{
    /// <summary>
    /// Instance members of any visibility; static members are not included.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    static object New(string type, params object[] args) =>
        Activator.CreateInstance(typeof(ImageView).Assembly.GetType(type), Any, null, args, null);

    static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

    /// <summary>
    /// Only public properties are found here, unlike Field.
    /// </summary>
    static object Prop(object o, string name) => o.GetType().GetProperty(name).GetValue(o);

    [Fact]
    public void FilterReplacesTheImageUnderItsNameAndUndoRestoresIt()
    {
        object form = New("Seldalia.ImageForm");
        Bitmap bmp = new Bitmap(2, 2);
        bmp.SetPixel(0, 0, Color.Red);
        form.GetType().GetProperty("Bitmap").SetValue(form, bmp);
        // The menu item is picked by the filter object in its Tag, and its text is then checked on
        // its own.
        ToolStripItem negative = Field<ToolStripMenuItem>(form, "efektyToolStripMenuItem").DropDownItems
            .Cast<ToolStripItem>().Single(i => i.Tag.GetType().Name == "ColorInverseFilter");
        Assert.Equal("Negatyw", negative.Text);
        negative.PerformClick();
        // Inverting red 255, 0, 0 gives 0, 255, 255, cyan.
        Assert.Equal(Color.Cyan.ToArgb(), ((Bitmap)Prop(form, "Bitmap")).GetPixel(0, 0).ToArgb());
        Field<ToolStripMenuItem>(form, "cofnijToolStripMenuItem").PerformClick();
        Assert.Equal(Color.Red.ToArgb(), ((Bitmap)Prop(form, "Bitmap")).GetPixel(0, 0).ToArgb());
        // After cofnijToolStripMenuItem brings red back, ponowToolStripMenuItem must be enabled.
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
        // Reading Handle creates b's window, so the close below runs through a real window.
        Assert.NotEqual(IntPtr.Zero, b.Handle);
        // Deactivate is raised on b after it is closed; a must come through undisposed.
        b.Closed += (s, e) => typeof(Form).GetMethod("OnDeactivate", Any).Invoke(b, new object[] { EventArgs.Empty });
        b.Close();
        Assert.False(a.IsDisposed);
    }

    // The dialog's defaults keep the picture's proportions; the pattern opens in its own window.
    [Fact]
    public void GeneratedPatternOpensInAPatternWindowWithThePictureProportions()
    {
        Form main = (Form)New("Seldalia.MainForm");
        object image = main.GetType().GetMethod("AddImageForm").Invoke(main, new object[] { new Bitmap(200, 100), "MainMenu", "ImportMenu", "Importuj" });
        // The dialog opened by generujWzorToolStripMenuItem is answered OK with its defaults
        // untouched.
        PatternFormTests.Answering(f => DialogResult.OK, Field<ToolStripMenuItem>(image, "generujWzorToolStripMenuItem").PerformClick);
        Pattern p = (Pattern)Prop(main.MdiChildren.Single(f => f.GetType().Name == "PatternForm"), "Pattern");
        // A 200 x 100 picture gives 100 x 50 stitches, the same 2:1 ratio.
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
        // The unit is chosen first, so the width of 10 below is read in that unit.
        Field<ComboBox>(size, "cmbJednostka").SelectedIndex = unit;
        size.PatternWidth = 10;
        // 10 x 14 = 140 for index 1, and 10 / 2.54 x 14 = 55.1, given as 55, for index 2.
        Assert.Equal(stitches, Prop(f, "PatternWidth"));
        // The combo index maps straight onto ABPatternSizeUnit.
        Assert.Equal((ABPatternSizeUnit)unit, Prop(f, "PatternSizeUnit"));
    }
}
