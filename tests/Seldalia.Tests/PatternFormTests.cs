/*
 * Exercises the pattern editing window of the Seldalia executable without showing it on screen.
 * Each test builds a MainForm, opens a pattern window through MainForm's AddPatternForm, and then
 * calls private event handlers and reads private designer fields by name. Tool use is simulated by
 * sending cell events in the order PatternView would raise them. Modal dialogs are answered by a
 * timer that sets their DialogResult while the action that opened them runs. Results are checked
 * on the Pattern the window currently holds.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ABDesktopControls;
using IxroVio.Patterns;
using IxroVio.Threads;
using Xunit;

// Forms share libgdiplus and fontconfig, which are not safe from two threads at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The pattern window is internal to Seldalia.exe: it is opened through MainForm and driven by
// reflection, with the cells PatternView reports to its handlers.
public class PatternFormTests
{
    /// <summary>
    /// Includes static and non-public members, so private handlers, private fields and static
    /// helpers on PatternForm can all be reached by name.
    /// </summary>
    const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly Type Form = typeof(PatternView).Assembly.GetType("Seldalia.PatternForm");

    /// <summary>
    /// A Type argument selects a static method on that type and invokes it with no target; any
    /// other object selects an instance method on its runtime type.
    /// </summary>
    internal static object Call(object o, string name, params object[] args) =>
        (o as Type ?? o.GetType()).GetMethod(name, Any).Invoke(o is Type ? null : o, args);

    internal static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, Any).GetValue(o);

    /// <summary>
    /// Parses the member name against the HandToolType enum found by name, so it compares equal to
    /// the boxed value that GetHandToolType returns.
    /// </summary>
    static object Hand(string name) => Enum.Parse(typeof(PatternView).Assembly.GetType("Seldalia.HandToolType"), name);

    /// <summary>
    /// Builds a 6x4 pattern with one palette entry and one blank raster layer covering it; the
    /// tests treat cell value 1 as that first palette entry and 0 as an empty cell.
    /// </summary>
    static Pattern Sample()
    {
        Pattern p = new Pattern(6, 4);
        p.PaletteEntries.Add(new ThreadColor("310", "DMC", 0, 0, 0));
        p.Layers.Add(new RasterPatternLayer("Auto", 0, 0, 6, 4));
        return p;
    }

    // The main window is not shown here, so its windows are loaded by hand.
    static object Open(object main)
    {
        object form = Call(main, "AddPatternForm", Sample(), "MainMenu", "NewPatternMenu", "Nowy wzór", true);
        // The form is never shown, so its Load event does not fire and the handler is invoked
        // directly.
        Call(form, "PatternForm_Load", form, EventArgs.Empty);
        return form;
    }

    /// <summary>
    /// Passes true for nonPublic so that a non-public parameterless constructor is accepted.
    /// </summary>
    internal static object Main() => Activator.CreateInstance(typeof(PatternView).Assembly.GetType("Seldalia.MainForm"), true);

    // Answers each modal dialog as it opens, with what Answer gives for it, while Body runs.
    internal static void Answering(Func<System.Windows.Forms.Form, DialogResult> answer, Action body)
    {
        // A Windows Forms timer ticks only while a message loop runs, and the loop of a modal
        // ShowDialog is enough; setting DialogResult on a modal form closes it. Disposing in
        // finally stops the answering even when body throws.
        Timer t = new Timer { Interval = 50, Enabled = true };
        t.Tick += (s, e) => Application.OpenForms.Cast<System.Windows.Forms.Form>().Where(f => f.Modal).ToList().ForEach(f => f.DialogResult = answer(f));
        try { body(); } finally { t.Dispose(); }
    }

    /// <summary>
    /// Reads the property again on every call, so each assertion sees whatever Pattern the window
    /// holds at that moment, for example after undo.
    /// </summary>
    static Pattern Shown(object form) => (Pattern)Form.GetProperty("Pattern").GetValue(form);

    // Drags the tool (its place in the tool strip) from one cell to another.
    static void Drag(object form, int tool, int x1, int y1, int x2, int y2)
    {
        ToolStrip tools = Field<ToolStrip>(form, "toolStripNarzedzia2");
        // Selects the tool by its position in the strip: going by the asserts, index 1 makes a
        // selection, 2 draws with the pen, 6 adds a line shape layer and 9 adds a raster layer.
        Call(form, "toolStripNarzedzia2_ItemClicked", tools, new ToolStripItemClickedEventArgs(tools.Items[tool]));
        PatternView v = Field<PatternView>(form, "patternView");
        // Replays down, click, move, click, up, with the same left button throughout, so handlers
        // that depend on each other's state see a complete drag.
        Call(form, "patternView_CellMouseDown", v, x1, y1, MouseButtons.Left);
        Call(form, "patternView_CellClick", v, x1, y1, MouseButtons.Left);
        Call(form, "patternView_CellMouseMove", v, x2, y2, MouseButtons.Left);
        Call(form, "patternView_CellClick", v, x2, y2, MouseButtons.Left);
        Call(form, "patternView_CellMouseUp", v, x2, y2, MouseButtons.Left);
    }

    [Fact]
    public void PenDrawsTheCurrentColourAndUndoRedoFollow()
    {
        object form = Open(Main());
        Call(form, "SetColor", 1);
        Drag(form, 2, 1, 1, 2, 1);
        // Drawing from cell 1,1 to cell 2,1 leaves the current colour in both cells; undo clears
        // 1,1 again and redo restores it.
        Assert.Equal(1, Shown(form)[2, 1]);
        Field<ToolStripMenuItem>(form, "cofnijToolStripMenuItem").PerformClick();
        Assert.Equal(0, Shown(form)[1, 1]);
        Field<ToolStripMenuItem>(form, "ponowToolStripMenuItem").PerformClick();
        Assert.Equal(1, Shown(form)[1, 1]);
        for (int i = 0; i < 6; i++)
            Field<ToolStripButton>(form, "pomniejszToolStripButton").PerformClick();
        // The test expects six presses of pomniejszToolStripButton to reach 0.125 and three
        // presses of powiekszToolStripButton to bring the zoom back to 1.
        Assert.Equal(0.125f, Field<PatternView>(form, "patternView").Zoom);
        for (int i = 0; i < 3; i++)
            Field<ToolStripButton>(form, "powiekszToolStripButton").PerformClick();
        Assert.Equal(1f, Field<PatternView>(form, "patternView").Zoom);
    }

    // A drag to the left and up starts the shape at the pressed cell; both end cells are covered.
    [Fact]
    public void ShapeAndRasterToolsAddANamedLayerOverTheDraggedCells()
    {
        object form = Open(Main());
        Call(form, "SetColor", 1);
        Drag(form, 6, 4, 3, 1, 0);
        ShapePatternLayer line = (ShapePatternLayer)Shown(form).Layers[0];
        Assert.Equal("Kształt 1", line.Name);
        // Pressing at 4,3 and releasing at 1,0 gives X 5 and Y 4 with width and height -4, so the
        // far edge X + Width is 1 and Y + Height is 0.
        Assert.Equal(new Rectangle(5, 4, -4, -4), new Rectangle(line.X, line.Y, line.Width, line.Height));
        Assert.Equal(ShapeLayerType.Line, line.ShapeType);
        Assert.Equal(1, line.Color);
        // The same drag with the raster tool gives a normalised box at 1,0 of size 4x4, that is
        // cells 1 to 4 by 0 to 3.
        Drag(form, 9, 4, 3, 1, 0);
        PatternLayer raster = Shown(form).Layers[0];
        Assert.Equal(new Rectangle(1, 0, 4, 4), new Rectangle(raster.X, raster.Y, raster.Width, raster.Height));
        // The new layer is at index 0 and warstwaToolStripComboBox selects it.
        Assert.Equal(0, Field<ToolStripComboBox>(form, "warstwaToolStripComboBox").SelectedIndex);
    }

    // Cut and Copy wait for a selection, because an empty one would empty the clipboard.
    [Fact]
    public void ClipboardIsSharedByEveryPatternWindow()
    {
        object main = Main();
        object a = Open(main), b = Open(main);
        ToolStripMenuItem copy = Field<ToolStripMenuItem>(a, "kopiujToolStripMenuItem");
        Assert.False(copy.Enabled);
        // A selection from 0,0 to 2,1 includes both end cells, so it is 3 cells wide and 2 high.
        Drag(a, 1, 0, 0, 2, 1);
        Assert.True(copy.Enabled);
        copy.PerformClick();
        ToolStripMenuItem paste = Field<ToolStripMenuItem>(b, "wklejToolStripMenuItem");
        Assert.True(paste.Enabled);
        paste.PerformClick();
        // The paste in window b yields a layer of the copied 3x2 size at index 0.
        Assert.Equal(new Size(3, 2), new Size(Shown(b).Layers[0].Width, Shown(b).Layers[0].Height));
    }

    // The resize dialog is closed with OK as it opens; undo then finds the chosen colour again.
    [Fact]
    public void UndoingAResizeKeepsTheChosenColour()
    {
        object form = Open(Main());
        Call(form, "SetColor", 1);
        // PerformClick is passed as the Action, so the dialog it opens is closed with OK by the
        // timer.
        Answering(f => DialogResult.OK, Field<ToolStripMenuItem>(form, "zmienWymiaryToolStripMenuItem").PerformClick);
        Field<ToolStripMenuItem>(form, "cofnijToolStripMenuItem").PerformClick();
        Assert.Equal(1, Field<PatternColorToolStripButton>(form, "kolorToolStripButton").ColorIndex);
    }

    // A layer dragged onto another row is shown with its own thumbnail: row i has image i, so
    // deactivating the moved layer greys its own thumbnail (its red cell is drawn at 12,8).
    [Fact]
    public void LayersDraggedToANewPlaceKeepTheirThumbnails()
    {
        Form main = (Form)Main();
        object form = Open(main);
        // The red entry is the second palette entry, so cell value 2 below paints it.
        Shown(form).PaletteEntries.Add(new ThreadColor("666", "DMC", 255, 0, 0));
        Shown(form).Layers.Add(new RasterPatternLayer("b", 0, 0, 2, 2));
        Shown(form).Layers.Add(new RasterPatternLayer("c", 0, 0, 3, 3));
        ((RasterPatternLayer)Shown(form).Layers[0])[0, 0] = 2;
        // The window is activated before the tool window is opened, so the layers view shows this
        // pattern.
        Call(form, "PatternForm_Activated", form, EventArgs.Empty);
        Call(main, "ShowLayers");
        PatternLayersView view = Field<PatternLayersView>(Field<Form>(main, "fToolForm"), "patternLayersView");
        ListView list = Field<ListView>(view, "listView");
        list.Items[0].Selected = true;
        // DragEventArgs takes screen coordinates, so a point a few pixels inside the bounds of row
        // 2 is converted from list coordinates.
        Point to = list.PointToScreen(new Point(list.Items[2].Bounds.X + 5, list.Items[2].Bounds.Y + 2));
        Call(view, "listView_DragDrop", list, new DragEventArgs(null, 0, to.X, to.Y, DragDropEffects.Move, DragDropEffects.Move));
        Assert.Equal("c", Shown(form).Layers[2].Name);
        for (int i = 0; i < list.Items.Count; i++)
            Assert.Equal(i, list.Items[i].ImageIndex);
        list.Items[2].Selected = true;
        Call(view, "dezaktywujToolStripMenuItem_Click", view, EventArgs.Empty);
        Assert.False(Shown(form).Layers[2].Active);
        Color cell = ((Bitmap)list.SmallImageList.Images[list.Items[2].ImageIndex]).GetPixel(12, 8);
        Assert.Equal((85, 85, 85), (cell.R, cell.G, cell.B));
    }

    // Two colours changed into one already in the palette are merged into it: the shipped 310.
    [Fact]
    public void ToolWindowChangesColoursIntoOneAlreadyInThePalette()
    {
        Form main = (Form)Main();
        object form = Open(main);
        Pattern p = Shown(form);
        p.PaletteEntries.Add(new ThreadColor("1", "A", 1, 1, 1));
        // Adds a second entry coded 310 with a different maker string, giving three entries; cell
        // value 2 refers to the entry coded 1.
        p.PaletteEntries.Add(new ThreadColor("310", "DMC (HaftiX v.4)", 0, 0, 0));
        ((RasterPatternLayer)p.Layers[0])[0, 0] = 2;
        Call(form, "PatternForm_Activated", form, EventArgs.Empty);
        Call(main, "ShowPalette");
        PatternPaletteView view = Field<PatternPaletteView>(Field<Form>(main, "fToolForm"), "threadPaletteView");
        // Rows 1 and 2 are the two entries to change.
        Field<ListView>(view, "lsvPaleta").Items[1].Selected = true;
        Field<ListView>(view, "lsvPaleta").Items[2].Selected = true;
        Answering(f =>
        {
            // Inside the colour dialog, row 0 of its own palette list is chosen as the target
            // colour.
            Field<ListView>(Field<ThreadColorView>(f, "threadColorView"), "lsvPaleta").Items[0].Selected = true;
            return DialogResult.OK;
        }, Field<ToolStripMenuItem>(view, "zmienKolorToolStripMenuItem").PerformClick);
        Assert.Equal(1, Shown(form).PaletteEntries.Count);
        // The cell that held 2 now holds 1, the index of the single remaining entry.
        Assert.Equal(1, Shown(form)[0, 0]);
    }

    [Fact]
    public void ToolWindowMergesAllLayersIntoOne()
    {
        Form main = (Form)Main();
        object form = Open(main);
        Shown(form).Layers.Add(new RasterPatternLayer("b", 1, 1, 2, 2));
        ((RasterPatternLayer)Shown(form).Layers[0])[0, 0] = 1;
        Call(form, "PatternForm_Activated", form, EventArgs.Empty);
        Call(main, "ShowLayers");
        PatternLayersView view = Field<PatternLayersView>(Field<Form>(main, "fToolForm"), "patternLayersView");
        // Yes answers the confirmation dialog that the merge handler opens.
        Answering(f => DialogResult.Yes, () => Call(view, "połączWarstwyToolStripMenuItem_Click", view, EventArgs.Empty));
        Assert.Equal(1, Shown(form).Layers.Count);
        Assert.Equal(1, Shown(form)[1, 1]);
        // An active contour layer without lines gives no merged contour layer, and is dropped too.
        Shown(form).Layers.Add(new ContoursPatternLayer("k") { Width = 6, Height = 4 });
        Answering(f => DialogResult.Yes, () => Call(view, "połączWarstwyToolStripMenuItem_Click", view, EventArgs.Empty));
        Assert.Equal(1, Shown(form).Layers.Count);
        Assert.IsType<RasterPatternLayer>(Shown(form).Layers[0]);
        Assert.Equal(1, Shown(form)[1, 1]);
    }

    [Fact]
    public void ResizeKeepsColoursAndShiftsLayersByTheOffset()
    {
        Pattern p = Sample();
        ((RasterPatternLayer)p.Layers[0])[0, 1] = 1;
        // Resizes to 8x3 with offset 2,-1, so the cell at 0,1 moves to 2,0 and 0,0 stays empty;
        // the single palette entry is kept.
        Pattern r = (Pattern)Call(Form, "ResizePattern", p, 8, 3, 2, -1);
        Assert.Equal(new Size(8, 3), new Size(r.Width, r.Height));
        Assert.Equal(1, r.PaletteEntries.Count);
        Assert.Equal(1, r[2, 0]);
        Assert.Equal(0, r[0, 0]);
    }

    // The box of a layer 3x2 at (2,2) covers cells 2-4 and 2-3.
    [Fact]
    public void HandMovesInsideTheBoxAndResizesFromTheRingAroundIt()
    {
        ShapePatternLayer s = new ShapePatternLayer("s");
        s.SetSize(3, 2);
        s.SetPosition(2, 2);
        // Cell 4,3 is the bottom-right cell inside the box, so it moves the layer.
        Assert.Equal(Hand("Move"), Call(Form, "GetHandToolType", s, 4, 3));
        // Cells in the one-cell ring around the box resize from the matching side or corner: 1,1
        // is the top-left corner and 5,2 the right side, while 6,2 is two cells out and gives
        // None.
        Assert.Equal(Hand("ResizeTL"), Call(Form, "GetHandToolType", s, 1, 1));
        Assert.Equal(Hand("ResizeR"), Call(Form, "GetHandToolType", s, 5, 2));
        Assert.Equal(Hand("None"), Call(Form, "GetHandToolType", s, 6, 2));
        // A raster layer gives None even on its corner ring cell.
        Assert.Equal(Hand("None"), Call(Form, "GetHandToolType", new RasterPatternLayer("r", 2, 2, 3, 2), 1, 1));
        Call(Form, "MoveHand", s, Hand("ResizeL"), -1, 0);
        // ResizeL by -1 moves X from 2 to 1 and widens the box from 3 to 4 while keeping the right
        // edge.
        Assert.Equal(new Rectangle(1, 2, 4, 2), new Rectangle(s.X, s.Y, s.Width, s.Height));
        // ResizeR by -4 would take the width from 4 to 0; the assertion expects it to stay 4.
        Call(Form, "MoveHand", s, Hand("ResizeR"), -4, 0);
        Assert.Equal(4, s.Width);
        // Mirrored: the left side is X + Width.
        s.SetSize(-3, 2);
        // With X 1 and width -3 the left side is at -2; ResizeL by -1 moves it to -3, so X stays 1
        // and the width becomes -4.
        Call(Form, "MoveHand", s, Hand("ResizeL"), -1, 0);
        Assert.Equal(new Rectangle(1, 2, -4, 2), new Rectangle(s.X, s.Y, s.Width, s.Height));
    }

    // A pattern edited after another kind of window became current leaves the tool window alone.
    [Fact]
    public void ToolWindowFollowsOnlyTheCurrentWindow()
    {
        Form main = (Form)Main();
        object form = Open(main);
        Call(form, "PatternForm_Activated", form, EventArgs.Empty);
        // nowyZestawToolStripMenuItem opens a PaletteForm as an MDI child of the main window.
        Field<ToolStripMenuItem>(main, "nowyZestawToolStripMenuItem").PerformClick();
        Form palette = main.MdiChildren.Single(f => f.GetType().Name == "PaletteForm");
        // Activating the PaletteForm makes it the current window instead of the pattern window.
        Call(palette, "PaletteForm_Activated", palette, EventArgs.Empty);
        Call(form, "SetColor", 1);
        // The pen still draws into the pattern, which must not involve the tool window that now
        // follows the PaletteForm.
        Drag(form, 2, 1, 1, 2, 1);
        Assert.Equal(1, Shown(form)[2, 1]);
    }
}
