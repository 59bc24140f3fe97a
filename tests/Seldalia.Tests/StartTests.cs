/*
 * Tests the start of Seldalia.exe and some of its dialogs through reflection: a cancelled
 * activation that still opens the start file, opening files by extension, switching language and
 * stitch count in the settings, the splash closing itself, refusing a wrong key, and the dithering
 * choice. Dialogs are answered through PatternFormTests.Answering, which here also records each
 * form it is asked about. The tests change the shared ConfigManager, so the language is put back
 * to POL afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABDesktopControls;
using ABPatternFiles;
using ABThreadPalettes;
using CyneRa;
using IxroVio;
using IxroVio.Patterns;
using IxroVio.Threads;
using Xunit;

// The program's start, its resources and small dialogs; its classes are internal, so reflection.
public class StartTests
{
    /// <summary>
    /// Includes static members as well as instance ones.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly Assembly Exe = typeof(ImageView).Assembly;

    static object New(string type, params object[] args) =>
        Activator.CreateInstance(Exe.GetType(type), Any, null, args, null);

    static object Field(object o, string name) => o.GetType().GetField(name, Any).GetValue(o);

    // Cancelling the activation runs the demo version, which opens the file it was started with.
    [Fact]
    public void CancelledActivationStartsTheDemoWithTheGivenFile()
    {
        // A real palette saved to a temporary .nci path is the file the main form is started with.
        string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".nci");
        ThreadPalette palette = new ThreadPalette("Start");
        palette.ThreadColors.Add(new ThreadColor("321", "DMC", 199, 43, 59));
        ThreadPaletteFileManager.SaveThreadPalette(palette, file);
        Form main = (Form)New("Seldalia.MainForm", file);
        List<Form> asked = new List<Form>();
        // Every dialog shown while the main form opens is recorded and cancelled.
        PatternFormTests.Answering(f => { asked.Add(f); return DialogResult.Cancel; }, main.Show);
        // Distinct keeps the order of first appearance, so the activation form must come before
        // the message box.
        Assert.Equal(new[] { "ActivateForm", "MessageBoxForm" }, asked.Distinct().Select(f => f.GetType().Name));
        // The .nci start file opens as the only MDI child, a PaletteForm.
        Assert.Equal("PaletteForm", main.MdiChildren.Single().GetType().Name);
        main.Close();
    }

    // File > Open gives each file its window by its extension; an unknown one gets a message.
    [Fact]
    public void OpenedFilesGetTheirWindowsAndAnUnknownOneAMessage()
    {
        Form main = (Form)New("Seldalia.MainForm");
        string hkp = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".hkp");
        string txt = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt");
        // A saved empty 4 x 4 pattern opens as a PatternForm; the .txt file opens no window.
        ABPatternFileManager.SavePattern(new Pattern(4, 4), hkp);
        File.WriteAllText(txt, "not a pattern");
        List<Form> asked = new List<Form>();
        PatternFormTests.Answering(f => { asked.Add(f); return DialogResult.OK; }, () =>
        {
            PatternFormTests.Call(main, "OpenFile", hkp);
            PatternFormTests.Call(main, "OpenFile", txt);
        });
        Assert.Equal("PatternForm", main.MdiChildren.Single().GetType().Name);
        // The message box is the only kind of dialog shown for the two files.
        Assert.Equal("MessageBoxForm", asked.Distinct().Single().GetType().Name);
    }

    // Settings: the chosen language renames the menus at once, and the stitch count is kept.
    [Fact]
    public void SettingsSwitchTheLanguageAndKeepTheStitchCount()
    {
        object main = New("Seldalia.MainForm");
        try
        {
            PatternFormTests.Answering(f =>
            {
                ComboBox language = (ComboBox)Field(f, "cmbJezyk");
                // The language is picked by its shown text, not by index.
                language.SelectedIndex = language.FindStringExact("English");
                ((TextBox)Field(f, "txtLiczbaOczek")).Text = "1500";
                return DialogResult.OK;
            }, ((ToolStripMenuItem)Field(main, "ustawieniaToolStripMenuItem")).PerformClick);
            Assert.Equal("File", ((ToolStripMenuItem)Field(main, "plikToolStripMenuItem")).Text);
            // The typed text is stored as the number 1500.
            Assert.Equal(1500, ConfigManager.Instance.StitchesPerThread);
        }
        finally
        {
            // Runs even when an assert fails, so later tests still start in POL.
            ConfigManager.Instance.ApplicationLanguage = "POL";
        }
    }

    [Fact]
    public void SplashClosesItself()
    {
        Form splash = (Form)New("Seldalia.SplashForm");
        // StartSplash shows the form; nothing else is called to close it.
        splash.GetType().GetMethod("StartSplash").Invoke(splash, null);
        Assert.True(splash.Visible);
        Stopwatch sw = Stopwatch.StartNew();
        // DoEvents pumps messages so whatever closes the splash can run on this thread; the loop
        // gives up after 10 seconds.
        while (!splash.IsDisposed && sw.ElapsedMilliseconds < 10000)
            Application.DoEvents();
        Assert.True(splash.IsDisposed);
    }

    [Fact]
    public void AWrongActivationKeyIsRefused()
    {
        // Sets the user and a 32-character key on the shared ConfigManager; this pair must be
        // refused.
        ConfigManager.Instance.ApplicationUserID = "JAN";
        ConfigManager.Instance.ApplicationKey = "0123456789ABCDEF0123456789ABCDEF";
        // IsKeyValidated is a static property, hence the null target.
        Assert.False((bool)Exe.GetType("Seldalia.KeyValidator").GetProperty("IsKeyValidated").GetValue(null));
    }

    [Fact]
    public void DitheringFollowsTheChosenItem()
    {
        // The two 100s are passed to the form's constructor.
        object form = New("Seldalia.GeneratePatternForm", 100, 100);
        PropertyInfo mode = form.GetType().GetProperty("DitheringMode");
        // Floyd-Steinberg is the default.
        Assert.Equal(ABDitheringMode.FloydSteinberg, mode.GetValue(form));
        mode.SetValue(form, ABDitheringMode.NoDithering);
        // Choosing NoDithering through the property selects combo item 0.
        Assert.Equal(0, ((ComboBox)Field(form, "cmbDithering")).SelectedIndex);
    }
}
