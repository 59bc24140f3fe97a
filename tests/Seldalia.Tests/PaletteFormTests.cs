/*
 * Tests the palette window: adding, changing and deleting colours through its tool buttons with
 * the undo item following each edit, and moving rows by calling its drop handler directly. Dialogs
 * are answered through Answering, and Main, Field and Call come from PatternFormTests.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ABDesktopControls;
using IxroVio.Threads;
using Xunit;
using static PatternFormTests;

// The palette window, opened with File > New colour set, edited with its own buttons and dialogs.
public class PaletteFormTests
{
    /// <summary>
    /// Colour names in palette order, joined by commas; an empty palette gives "".
    /// </summary>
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
        // A fresh palette has nothing to take back.
        Assert.False(undo.Enabled);
        Answered("A", Field<ToolStripButton>(form, "dodajToolStripButton"));
        Assert.True(undo.Enabled);
        // The list's selection is kept by its window, as on screen.
        Assert.NotEqual(IntPtr.Zero, Field<ListView>(edit, "lsvKolory").Handle);
        // Row 0 is the only colour, A, which the change below renames.
        edit.SelectItem(0);
        Answered("B", Field<ToolStripButton>(form, "zmienToolStripButton"));
        Assert.Equal("B", Names(edit.ThreadPalette));
        Answered(null, Field<ToolStripButton>(form, "usunToolStripButton"));
        // Answering Yes deletes the selected colour, leaving the palette empty.
        Assert.Equal("", Names(edit.ThreadPalette));
        undo.PerformClick();
        // Undo is checked on the form's ThreadPalette property, which must hold B again once the
        // delete is taken back.
        Assert.Equal("B", Names((ThreadPalette)form.GetType().GetProperty("ThreadPalette").GetValue(form)));
    }

    // A row dragged below another and then back up is moved each time, in the list and the palette.
    [Fact]
    public void ColourDraggedTwiceIsMovedEachTime()
    {
        Form main = (Form)Main();
        Field<ToolStripMenuItem>(main, "nowyZestawToolStripMenuItem").PerformClick();
        Form form = main.MdiChildren.Single();
        ThreadPaletteEditControl edit = Field<ThreadPaletteEditControl>(form, "tpEdit");
        foreach (string name in new[] { "A", "B", "C" })
            Answered(name, Field<ToolStripButton>(form, "dodajToolStripButton"));
        ListView list = Field<ListView>(edit, "lsvKolory");
        Assert.NotEqual(IntPtr.Zero, list.Handle);
        // DragDropItem is a non-public nested type, so it is built by reflection and given the
        // list as its source.
        Type item = typeof(ThreadPaletteEditControl).GetNestedType("DragDropItem", System.Reflection.BindingFlags.NonPublic);
        object dragged = Activator.CreateInstance(item);
        item.GetField("SourceListView").SetValue(dragged, list);
        Action<int, int> drag = (from, onto) =>
        {
            edit.SelectItem(from);
            // The drop point lies 5 pixels right of and 2 below the target row's corner, inside
            // that row, in screen coordinates as DragEventArgs carries them.
            Point to = list.PointToScreen(new Point(list.Items[onto].Bounds.X + 5, list.Items[onto].Bounds.Y + 2));
            Call(edit, "lsvKolory_DragDrop", list, new DragEventArgs(new DataObject(dragged), 0, to.X, to.Y, DragDropEffects.Move, DragDropEffects.Move));
        };
        drag(0, 2);
        // A dropped onto C's row ends last.
        Assert.Equal("B,C,A", Names(edit.ThreadPalette));
        drag(2, 0);
        // A, now last, dropped onto B's row ends just below B; both results fit the moved row
        // landing just below the row it is dropped on.
        Assert.Equal("B,A,C", Names(edit.ThreadPalette));
        // The ListView rows must match the palette order.
        Assert.Equal("B,A,C", string.Join(",", list.Items.Cast<ListViewItem>().Select(i => i.Text)));
    }
}
