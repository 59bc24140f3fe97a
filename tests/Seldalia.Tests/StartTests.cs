using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using ABDesktopControls;
using CyneRa;
using IxroVio;
using IxroVio.Patterns;
using Xunit;

// The program's start, its resources and small dialogs; its classes are internal, so reflection.
public class StartTests
{
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly Assembly Exe = typeof(ImageView).Assembly;

    static object New(string type, params object[] args) =>
        Activator.CreateInstance(Exe.GetType(type), Any, null, args, null);

    static object Field(object o, string name) => o.GetType().GetField(name, Any).GetValue(o);

    [Fact]
    public void FormsReadTheirIconsImagesAndImageLists()
    {
        Form main = (Form)New("Seldalia.MainForm");
        Assert.NotNull(main.Icon);
        Assert.Equal(6, ((ImageList)Field(Field(main, "fToolForm"), "imageList1")).Images.Count);
        Assert.NotNull(((Form)New("Seldalia.PaletteForm")).Icon);
        object item = New("Seldalia.CurrentPatternItem", new Pattern(4, 4));
        Assert.NotNull(((Button)Field(New("Seldalia.ToolForms.EditShapeForm", item), "btnKolor")).Image);
        Assert.NotNull(((Button)Field(New("Seldalia.ToolForms.EditTextForm", item), "btnKolor")).Image);
    }

    [Fact]
    public void SplashClosesItself()
    {
        Form splash = (Form)New("Seldalia.SplashForm");
        splash.GetType().GetMethod("StartSplash").Invoke(splash, null);
        Assert.True(splash.Visible);
        Stopwatch sw = Stopwatch.StartNew();
        while (!splash.IsDisposed && sw.ElapsedMilliseconds < 10000)
            Application.DoEvents();
        Assert.True(splash.IsDisposed);
    }

    [Fact]
    public void AWrongActivationKeyIsRefused()
    {
        ConfigManager.Instance.ApplicationUserID = "JAN";
        ConfigManager.Instance.ApplicationKey = "0123456789ABCDEF0123456789ABCDEF";
        Assert.False((bool)Exe.GetType("Seldalia.KeyValidator").GetProperty("IsKeyValidated").GetValue(null));
    }

    [Fact]
    public void DitheringFollowsTheChosenItem()
    {
        object form = New("Seldalia.GeneratePatternForm", 100, 100);
        PropertyInfo mode = form.GetType().GetProperty("DitheringMode");
        Assert.Equal(ABDitheringMode.FloydSteinberg, mode.GetValue(form));
        mode.SetValue(form, ABDitheringMode.NoDithering);
        Assert.Equal(0, ((ComboBox)Field(form, "cmbDithering")).SelectedIndex);
    }
}
