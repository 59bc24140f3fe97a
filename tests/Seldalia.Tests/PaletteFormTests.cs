using System;
using System.Linq;
using System.Windows.Forms;
using ABDesktopControls;
using IxroVio.Threads;
using Xunit;
using static PatternFormTests;

// The palette window, opened with File > New colour set, edited with its own buttons and dialogs.
public class PaletteFormTests
{
    static string Names(ThreadPalette p) => string.Join(",", Enumerable.Range(0, p.ThreadColors.Count).Select(i => p.ThreadColors[i].Name));

    // The colour dialog is filled in with Name and OK; the delete question is answered Yes.
    static void Answered(string name, ToolStripItem button) => Answering(f =>
    {
        if (name != null)
            f.GetType().GetProperty("NazwaKoloru").SetValue(f, name);
        return name != null ? DialogResult.OK : DialogResult.Yes;
    }, button.PerformClick);

    [Fact]
    public void NewColourSetIsEditedAndUndoFollowsEachEdit()
    {
        Form main = (Form)Main();
        Field<ToolStripMenuItem>(main, "nowyZestawToolStripMenuItem").PerformClick();
        Form form = main.MdiChildren.Single();
        ThreadPaletteEditControl edit = Field<ThreadPaletteEditControl>(form, "tpEdit");
        ToolStripMenuItem undo = Field<ToolStripMenuItem>(form, "cofnijToolStripMenuItem");
        Assert.False(undo.Enabled);
        Answered("A", Field<ToolStripButton>(form, "dodajToolStripButton"));
        Assert.True(undo.Enabled);
        // The list's selection is kept by its window, as on screen.
        Assert.NotEqual(IntPtr.Zero, Field<ListView>(edit, "lsvKolory").Handle);
        edit.SelectItem(0);
        Answered("B", Field<ToolStripButton>(form, "zmienToolStripButton"));
        Assert.Equal("B", Names(edit.ThreadPalette));
        Answered(null, Field<ToolStripButton>(form, "usunToolStripButton"));
        Assert.Equal("", Names(edit.ThreadPalette));
        undo.PerformClick();
        Assert.Equal("B", Names((ThreadPalette)form.GetType().GetProperty("ThreadPalette").GetValue(form)));
    }
}
