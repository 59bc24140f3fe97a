using System;
using System.Drawing;
using System.Windows.Forms;
using ABImportExport;
using ABPatternDrawing;
using ABPatternFiles;
using CyneRa;
using IxroVio;
using IxroVio.FileExtensions;
using IxroVio.Patterns;
using Seldalia.ToolForms;

namespace Seldalia
{
  /// <summary>
  /// MDI window of one pattern, kept as PaletteForm keeps a palette: the item with its history
  /// becomes the main form's current item while the window is active.
  /// </summary>
  internal partial class PatternForm : Form
  {
    private string fOperationPackage = "";
    private string fOperationKey = "";
    private string fOperationDefault = "";

    /// <summary>
    /// Starts as true, so a pattern assigned without changing this counts as unsaved.
    /// </summary>
    private bool fModified = true;

    private SelectedToolType fSelectedTool = SelectedToolType.Hand;
    private HandToolType fHandTool = HandToolType.None;

    /// <summary>
    /// True from CellMouseDown to CellMouseUp. fDownX/fDownY is the cell pressed, fLastX/fLastY the
    /// last cell the pointer was in.
    /// </summary>
    private bool fDrag = false;
    private int fDownX, fDownY, fLastX, fLastY;

    private CurrentPatternItem fCurrentItem;
    private ConfigManager cmgr;
    private LocalizationManager lmgr;

    public PatternForm()
    {
      InitializeComponent();
      this.cmgr = ConfigManager.Instance;
      // Removed in FormClosing once the close is confirmed.
      this.cmgr.ApplicationLanguageChange += this.OnLanguageChange;
      this.fCurrentItem = new CurrentPatternItem(null);
      this.fCurrentItem.HistoryChange += SetDisplay;
      this.fCurrentItem.DisplayChange += SetDisplay;
      this.lmgr = LocalizationManager.Instance;
      this.LoadLanguage();
      this.trybToolStripComboBox.SelectedIndex = 0;
    }

    private void LoadLanguage()
    {
      this.Text = this.lmgr.GetValue("Common", "Pattern", "Wzór");
      this.plikToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "FileMenu", "Plik");
      this.zapiszToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "SaveFileMenu", "Zapisz do pliku");
      this.drukujToolStripMenuItem.Text = this.lmgr.GetValue("Common", "Print", "Drukuj");
      this.eksportujWzorToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "ExportPatternMenu", "Eksportuj wzór do pliku graficznego");
      this.eksportujLegendeToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "ExportLegendMenu", "Eksportuj legendę do pliku graficznego");
      this.edycjaToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "EditMenu", "Edycja");
      this.cofnijToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "UndoMenu", "Cofnij operację");
      this.ponowToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "RedoMenu", "Ponów operację");
      this.wytnijToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "CutMenu", "Wytnij");
      this.kopiujToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "CopyMenu", "Kopiuj");
      this.kopiujScaloneToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "CopyMergedMenu", "Kopiuj scalone");
      this.wklejToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "PasteMenu", "Wklej");
      this.wytnijWarstweToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "CutLayerMenu", "Wytnij warstwę");
      this.kopiujWarstweToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "CopyLayerMenu", "Kopiuj warstwę");
      this.zmienWymiaryToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "ResizePatternMenu", "Zmień wymiary wzoru");
      this.opcjeToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "OptionsMenu", "Opcje");
      this.paletaToolStripMenuItem.Text = this.lmgr.GetValue("MainLabels", "PaletteLabel", "Paleta");
      this.warstwyToolStripMenuItem.Text = this.lmgr.GetValue("MainLabels", "LayersLabel", "Warstwy");
      this.historiaToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "HistoryMenu", "Historia");
      this.podgladToolStripMenuItem.Text = this.lmgr.GetValue("MainLabels", "PreviewLabel", "Podgląd");
      this.informacjeToolStripMenuItem.Text = this.lmgr.GetValue("MainLabels", "InfoLabel", "Informacje");
      this.warstwaToolStripComboBox.ToolTipText = this.lmgr.GetValue("MainLabels", "LayersLabel", "Warstwy");
      this.kolorToolStripButton.Text = this.lmgr.GetValue("Common", "SelectColor", "Wybierz kolor");
      this.powiekszToolStripButton.Text = this.lmgr.GetValue("Common", "ZoomIn", "Powiększ");
      this.pomniejszToolStripButton.Text = this.lmgr.GetValue("Common", "ZoomOut", "Pomniejsz");
      this.raczkaToolStripButton.Text = this.lmgr.GetValue("MainLabels", "HandToolLabel", "Rączka");
      this.zaznaczenieToolStripButton.Text = this.lmgr.GetValue("MainLabels", "SelectToolLabel", "Zaznaczenie");
      this.olowekToolStripButton.Text = this.lmgr.GetValue("MainLabels", "PenToolLabel", "Ołówek");
      this.wypelnienieToolStripButton.Text = this.lmgr.GetValue("MainLabels", "FloodFillToolLabel", "Wypełnienie");
      this.pipetaToolStripButton.Text = this.lmgr.GetValue("MainLabels", "ColorPickerToolLabel", "Pipeta");
      this.tekstToolStripButton.Text = this.lmgr.GetValue("Common", "Text", "Tekst");
      this.liniaToolStripButton.Text = this.lmgr.GetValue("Common", "Line", "Linia");
      this.prostokatToolStripButton.Text = this.lmgr.GetValue("Common", "Rectangle", "Prostokąt");
      this.elipsaToolStripButton.Text = this.lmgr.GetValue("Common", "Ellipse", "Elipsa");
      this.rasterToolStripButton.Text = this.lmgr.GetValue("Common", "Raster", "Raster");
      // The items follow ABPatternRenderMode in order, so the index is the mode.
      int tryb = this.trybToolStripComboBox.SelectedIndex;
      this.trybToolStripComboBox.Items.Clear();
      this.trybToolStripComboBox.Items.Add(this.lmgr.GetValue("MainLabels", "ColorsAndSymbolsLabel", "Kolory i symbole"));
      this.trybToolStripComboBox.Items.Add(this.lmgr.GetValue("MainLabels", "ColorsOnlyLabel", "Tylko kolory"));
      this.trybToolStripComboBox.Items.Add(this.lmgr.GetValue("MainLabels", "SymbolsOnlyLabel", "Tylko symbole"));
      this.trybToolStripComboBox.Items.Add(this.lmgr.GetValue("MainLabels", "SymbolsOnlyBWLabel", "Symbole czarno-białe"));
      this.trybToolStripComboBox.Items.Add(this.lmgr.GetValue("MainLabels", "SimulationLabel", "Symulacja"));
      this.trybToolStripComboBox.SelectedIndex = tryb;
      this.SetStatus(PatternFormStatus.Ready);
    }

    private void SetStatus(PatternFormStatus Status)
    {
      if (Status == PatternFormStatus.Generating)
      {
        this.lblStatus.Text = this.lmgr.GetValue("MainLabels", "GeneratingLabel", "Generowanie");
        this.Cursor = Cursors.WaitCursor;
      }
      else
      {
        this.lblStatus.Text = this.lmgr.GetValue("MainLabels", "ReadyLabel", "Gotowe");
        this.Cursor = Cursors.Default;
      }
      this.statusStrip.Refresh();
    }

    private void OnLanguageChange()
    {
      this.LoadLanguage();
    }

    public string OperationPackage
    {
      get { return this.fOperationPackage; }
      set { this.fOperationPackage = value; }
    }
    public string OperationKey
    {
      get { return this.fOperationKey; }
      set { this.fOperationKey = value; }
    }
    public string OperationDefault
    {
      get { return this.fOperationDefault; }
      set { this.fOperationDefault = value; }
    }

    public bool Modified
    {
      get { return this.fModified; }
      set { this.fModified = value; }
    }

    public Pattern Pattern
    {
      get { return this.fCurrentItem.Pattern; }
      set
      {
        this.fCurrentItem.Pattern = value;
        // The first entry is labelled with the Operation* values, so those must be set first.
        this.fCurrentItem.HistorySave(this.fOperationPackage, this.fOperationKey, this.fOperationDefault);
        this.fCurrentItem.Modified = this.fModified;
        // Requires a MainForm parent. The main window is refreshed only when this form's item is
        // the current one.
        if (((MainForm)this.ParentForm).CurrentItem == this.fCurrentItem)
        {
          this.fCurrentItem.RefreshItem();
        }
      }
    }

    /// <summary>
    /// Binds the views to the item's pattern, which undo and redo replace by a clone. The layer
    /// combo and the colour button find their layer and colour again by Id.
    /// </summary>
    private void SetDisplay()
    {
      this.patternView.Pattern = this.fCurrentItem.Pattern;
      this.warstwaToolStripComboBox.Pattern = this.fCurrentItem.Pattern;
      this.patternView.SelectedLayer = this.warstwaToolStripComboBox.LayerIndex;
      this.kolorToolStripButton.Pattern = this.fCurrentItem.Pattern;
      this.fCurrentItem.SelectedColor = this.kolorToolStripButton.ColorIndex;
      // Edits made in the tool window reach the Info tab here.
      this.fCurrentItem.RefreshInfo();
      // Index 0 is the oldest entry; redo needs a later one.
      this.cofnijToolStripMenuItem.Enabled = this.fCurrentItem.HistoryIndex >= 1;
      this.ponowToolStripMenuItem.Enabled = this.fCurrentItem.HistoryIndex <= this.fCurrentItem.HistoryCount - 2;
      this.SetEditMenu();
    }

    /// <summary>
    /// Cut and Copy need a selection and a layer, because CopyPasteManager empties the clipboard
    /// for an empty selection. Paste follows the shared clipboard, and its OnChange calls this in
    /// every pattern window.
    /// </summary>
    private void SetEditMenu()
    {
      bool zaznaczenie = this.patternView.Selection.Width != 0 && this.patternView.Selection.Height != 0;
      bool warstwa = this.warstwaToolStripComboBox.LayerIndex >= 0;
      this.wytnijToolStripMenuItem.Enabled = zaznaczenie && warstwa;
      this.kopiujToolStripMenuItem.Enabled = zaznaczenie && warstwa;
      this.kopiujScaloneToolStripMenuItem.Enabled = zaznaczenie;
      this.wytnijWarstweToolStripMenuItem.Enabled = warstwa;
      this.kopiujWarstweToolStripMenuItem.Enabled = warstwa;
      this.wklejToolStripMenuItem.Enabled = ((MainForm)this.ParentForm).CopyPasteManager.CanPaste;
    }

    /// <summary>
    /// Records an operation of this window, which HistoryChange rebinds, and refreshes the views
    /// as ToolForm does. The tool window's views are refreshed only while this item is current:
    /// its handlers read the current item.
    /// </summary>
    private void SaveOperation(string Package, string Key, string Default)
    {
      this.fCurrentItem.HistorySave(Package, Key, Default);
      if (((MainForm)this.ParentForm).CurrentItem == this.fCurrentItem)
      {
        this.fCurrentItem.RefreshPalette();
        this.fCurrentItem.RefreshLayers();
        this.fCurrentItem.RefreshPreview();
      }
    }

    private void PatternForm_Activated(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).CurrentItem = this.fCurrentItem;
    }

    private void PatternForm_Deactivate(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).CurrentItem = null;
    }

    private void PatternForm_Load(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).CopyPasteManager.OnChange += this.SetEditMenu;
      // Sized as PaletteForm: 650 wide and 90% of the parent's client height below its menu, kept
      // 25 px inside the parent, but not below MinimumSize.
      int h = this.ParentForm.ClientSize.Height - this.ParentForm.MainMenuStrip.Height;
      this.Width = Math.Max(this.MinimumSize.Width, Math.Min(650, this.ParentForm.ClientSize.Width - this.Left - 25));
      this.Height = Math.Max(this.MinimumSize.Height, Math.Min((int)(h * 0.9), h - this.Top - 25));
    }

    private void PatternForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (this.fCurrentItem.Modified == true)
      {
        this.BringToFront();
        DialogResult dret = MessageBox.Show(this.lmgr.GetValue("CommonMessages", "PatternNotSavedQuestion", "Wzór nie został zapisany. Czy chcesz go zapisać ?"), "Seldalia", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        // Cancel keeps the form open; Yes closes only if the save succeeds.
        if (dret == DialogResult.Cancel || (dret == DialogResult.Yes && this.SavePatternToFile() == false))
        {
          e.Cancel = true;
        }
      }
      if (e.Cancel == false)
      {
        this.cmgr.ApplicationLanguageChange -= this.OnLanguageChange;
        ((MainForm)this.ParentForm).CopyPasteManager.OnChange -= this.SetEditMenu;
        // Mono raises Deactivate only after the closed window has left its parent.
        this.Deactivate -= this.PatternForm_Deactivate;
        ((MainForm)this.ParentForm).CurrentItem = null;
      }
    }

    /// <summary>
    /// Returns true only when the file was written, which clears the modified flag.
    /// </summary>
    public bool SavePatternToFile()
    {
      bool ret = false;
      SaveFileDialog sd = new SaveFileDialog();
      sd.Filter = this.lmgr.GetValue("MainLabels", "SeldaliaPatternFilesLabel", "Wzory programu Seldalia") + " (*.hkp)|*.hkp";
      sd.AddExtension = true;
      if (sd.ShowDialog() == DialogResult.OK)
      {
        if (ABPatternFileManager.SavePattern(this.Pattern, sd.FileName) == true)
        {
          this.fCurrentItem.Modified = false;
          ret = true;
        }
        else
        {
          MessageBox.Show(this.lmgr.GetValue("CommonMessages", "SavingFailedInfo", "Zapisywanie pliku nie powiodło się"), "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
      return ret;
    }

    private void zapiszToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.SavePatternToFile();
    }

    private void drukujToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ABPrinting.PrintDocument doc = new ABPrinting.PrintDocument(this.Pattern, this.fCurrentItem.RenderMode);
      PrintPreviewForm pf = new PrintPreviewForm();
      pf.Document = doc;
      if (pf.ShowDialog() == DialogResult.OK)
      {
        // Mono's preview leaves its own controller on the document, which prints nothing.
        doc.PrintController = new System.Drawing.Printing.StandardPrintController();
        doc.Print();
      }
    }

    private void eksportujWzorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.SetStatus(PatternFormStatus.Generating);
      Bitmap image = PatternImage.GetPatternImage(this.Pattern, this.fCurrentItem.RenderMode);
      this.SetStatus(PatternFormStatus.Ready);
      this.ExportImage(image);
    }

    private void eksportujLegendeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.SetStatus(PatternFormStatus.Generating);
      Bitmap image = PatternImage.GetPatternLegendImage(this.Pattern, this.fCurrentItem.RenderMode);
      this.SetStatus(PatternFormStatus.Ready);
      this.ExportImage(image);
    }

    /// <summary>
    /// Saves the image through the export plug-ins, with one filter entry per export format as
    /// MainForm builds the import filter.
    /// </summary>
    private void ExportImage(Bitmap Image)
    {
      ImportExportManager iem = new ImportExportManager();
      FileExtensionCollection fec = iem.ExportFileExtensions;
      string filter = "";
      for (int i = 0; i < fec.Count; i++)
      {
        string ext = "*" + String.Join(";*", fec[i].ExtensionNames);
        filter = filter + (i == 0 ? "" : "|") + fec[i].ExtensionDescription + " (" + ext + ")|" + ext;
      }
      SaveFileDialog sd = new SaveFileDialog();
      sd.Filter = filter;
      sd.AddExtension = true;
      if (sd.ShowDialog() == DialogResult.OK && iem.ExportImage(Image, sd.FileName) == false)
      {
        MessageBox.Show(this.lmgr.GetValue("CommonMessages", "SavingFailedInfo", "Zapisywanie pliku nie powiodło się"), "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    private void cofnijToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // HistoryGoTo refreshes every view of the item, this window through HistoryChange.
      this.fCurrentItem.HistoryBack();
    }

    private void ponowToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.fCurrentItem.HistoryForward();
    }

    private void wytnijToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Rectangle r = this.patternView.Selection;
      ((MainForm)this.ParentForm).CopyPasteManager.Cut(this.Pattern, this.warstwaToolStripComboBox.LayerIndex, r.X, r.Y, r.Width, r.Height);
      this.SaveOperation("MainMenu", "CutMenu", "Wytnij");
    }

    private void kopiujToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Rectangle r = this.patternView.Selection;
      ((MainForm)this.ParentForm).CopyPasteManager.Copy(this.Pattern, this.warstwaToolStripComboBox.LayerIndex, r.X, r.Y, r.Width, r.Height);
    }

    private void kopiujScaloneToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Rectangle r = this.patternView.Selection;
      ((MainForm)this.ParentForm).CopyPasteManager.CopyMerged(this.Pattern, r.X, r.Y, r.Width, r.Height);
    }

    private void wklejToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).CopyPasteManager.Paste(this.Pattern);
      this.SaveOperation("MainMenu", "PasteMenu", "Wklej");
      // The pasted layers are added on top.
      this.warstwaToolStripComboBox.LayerIndex = 0;
    }

    private void wytnijWarstweToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).CopyPasteManager.CutLayer(this.Pattern, this.warstwaToolStripComboBox.LayerIndex);
      this.SaveOperation("MainMenu", "CutLayerMenu", "Wytnij warstwę");
    }

    private void kopiujWarstweToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).CopyPasteManager.CopyLayer(this.Pattern, this.warstwaToolStripComboBox.LayerIndex);
    }

    private void zmienWymiaryToolStripMenuItem_Click(object sender, EventArgs e)
    {
      PatternSizeForm sf = new PatternSizeForm(this.Pattern.Width, this.Pattern.Height);
      if (sf.ShowDialog() == DialogResult.OK)
      {
        int kolor = this.fCurrentItem.SelectedColor;
        this.fCurrentItem.Pattern = ResizePattern(this.Pattern, sf.PatternWidth, sf.PatternHeight, sf.PatternX, sf.PatternY);
        this.SaveOperation("MainMenu", "ResizePatternMenu", "Zmień wymiary wzoru");
        this.SetColor(kolor);
      }
    }

    /// <summary>
    /// A pattern has no setter for its size, so the resized pattern is a new one with the same
    /// description that takes over the palette entries and the layers, shifted by the old pattern's
    /// offset.
    /// </summary>
    internal static Pattern ResizePattern(Pattern Old, int Width, int Height, int X, int Y)
    {
      Pattern p = new Pattern(Width, Height);
      p.FabricDensity = Old.FabricDensity;
      p.PatternSizeUnit = Old.PatternSizeUnit;
      p.PatternTitle = Old.PatternTitle;
      p.PatternAuthor = Old.PatternAuthor;
      p.PatternNumber = Old.PatternNumber;
      p.PatternCode = Old.PatternCode;
      p.PatternDescription = Old.PatternDescription;
      p.PatternCreationDate = Old.PatternCreationDate;
      for (int i = 0; i < Old.PaletteEntries.Count; i++)
      {
        p.PaletteEntries.Add(Old.PaletteEntries[i]);
      }
      // Add puts a layer on top, so the bottom layer goes first.
      for (int i = Old.Layers.Count - 1; i >= 0; i--)
      {
        PatternLayer pl = Old.Layers[i];
        pl.SetPosition(pl.X + X, pl.Y + Y);
        p.Layers.Add(pl);
      }
      return p;
    }

    private void paletaToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).ShowPalette();
    }

    private void warstwyToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).ShowLayers();
    }

    private void historiaToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).ShowHistory();
    }

    private void podgladToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).ShowPreview();
    }

    private void informacjeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).ShowInfo();
    }

    private void warstwaToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.patternView.SelectedLayer = this.warstwaToolStripComboBox.LayerIndex;
      this.SetEditMenu();
    }

    /// <summary>
    /// Sets the current colour on the button and in the item; invalid indexes give the empty colour.
    /// </summary>
    private void SetColor(int ColorIndex)
    {
      this.kolorToolStripButton.ColorIndex = ColorIndex;
      this.fCurrentItem.SelectedColor = this.kolorToolStripButton.ColorIndex;
    }

    private void kolorToolStripButton_Click(object sender, EventArgs e)
    {
      SelectPatternColorForm sf = new SelectPatternColorForm(this.fCurrentItem);
      sf.Pattern = this.Pattern;
      sf.RenderMode = this.fCurrentItem.RenderMode;
      if (sf.ShowDialog() == DialogResult.OK)
      {
        this.SetColor(sf.SelectedColor);
      }
    }

    private void powiekszToolStripButton_Click(object sender, EventArgs e)
    {
      this.patternView.Zoom = this.patternView.Zoom * 2;
    }

    private void pomniejszToolStripButton_Click(object sender, EventArgs e)
    {
      // Halving from 1 reaches 0.125, so zooming in returns to 1; far below it a cell is 0 px wide
      // and the view's mouse mapping divides by zero.
      this.patternView.Zoom = Math.Max(this.patternView.Zoom / 2, 0.125f);
    }

    private void trybToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // LoadLanguage clears the items, which passes through -1.
      if (this.trybToolStripComboBox.SelectedIndex >= 0)
      {
        this.fCurrentItem.RenderMode = (ABPatternRenderMode)this.trybToolStripComboBox.SelectedIndex;
        this.patternView.RenderMode = this.fCurrentItem.RenderMode;
        this.kolorToolStripButton.RenderMode = this.fCurrentItem.RenderMode;
        // The tool window reads the mode in its palette refresh.
        if (this.ParentForm != null && ((MainForm)this.ParentForm).CurrentItem == this.fCurrentItem)
        {
          this.fCurrentItem.RefreshPalette();
        }
      }
    }

    /// <summary>
    /// The tool buttons are in SelectedToolType order.
    /// </summary>
    private void toolStripNarzedzia2_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
    {
      for (int i = 0; i < this.toolStripNarzedzia2.Items.Count; i++)
      {
        ((ToolStripButton)this.toolStripNarzedzia2.Items[i]).Checked = this.toolStripNarzedzia2.Items[i] == e.ClickedItem;
      }
      this.fSelectedTool = (SelectedToolType)this.toolStripNarzedzia2.Items.IndexOf(e.ClickedItem);
    }

    /// <summary>
    /// The selected layer when its cells can be drawn, otherwise null.
    /// </summary>
    private CellPatternLayer DrawingLayer
    {
      get
      {
        CellPatternLayer cl = this.Pattern.Layers[this.warstwaToolStripComboBox.LayerIndex] as CellPatternLayer;
        return (cl != null && cl.CanDraw) ? cl : null;
      }
    }

    /// <summary>
    /// The cells from the pressed cell to the given one, both included, as the signed rectangle
    /// PatternView.Selection and the layers take: a drag to the left or up gives a negative size
    /// counted from the edge past the pressed cell.
    /// </summary>
    internal static Rectangle CellRectangle(int X1, int Y1, int X2, int Y2)
    {
      return new Rectangle(X2 >= X1 ? X1 : X1 + 1, Y2 >= Y1 ? Y1 : Y1 + 1, X2 >= X1 ? X2 - X1 + 1 : X2 - X1 - 1, Y2 >= Y1 ? Y2 - Y1 + 1 : Y2 - Y1 - 1);
    }

    /// <summary>
    /// What the hand does from a cell: inside the layer's box it moves the layer, on the ring of
    /// cells just outside it resizes the layer by that corner or side, elsewhere nothing. A layer
    /// that cannot move or resize gives None.
    /// </summary>
    internal static HandToolType GetHandToolType(PatternLayer Layer, int X, int Y)
    {
      if (Layer == null)
      {
        return HandToolType.None;
      }
      int x1 = Math.Min(Layer.X, Layer.X + Layer.Width), x2 = Math.Max(Layer.X, Layer.X + Layer.Width) - 1;
      int y1 = Math.Min(Layer.Y, Layer.Y + Layer.Height), y2 = Math.Max(Layer.Y, Layer.Y + Layer.Height) - 1;
      if (X >= x1 && X <= x2 && Y >= y1 && Y <= y2)
      {
        return Layer.CanMove ? HandToolType.Move : HandToolType.None;
      }
      if (!Layer.CanResize || X < x1 - 1 || X > x2 + 1 || Y < y1 - 1 || Y > y2 + 1)
      {
        return HandToolType.None;
      }
      HandToolType[] t = { HandToolType.ResizeTL, HandToolType.ResizeT, HandToolType.ResizeTR, HandToolType.ResizeL, HandToolType.None, HandToolType.ResizeR, HandToolType.ResizeBL, HandToolType.ResizeB, HandToolType.ResizeBR };
      return t[(Y < y1 ? 0 : (Y > y2 ? 6 : 3)) + (X < x1 ? 0 : (X > x2 ? 2 : 1))];
    }

    /// <summary>
    /// Moves the layer, or the sides the hand holds, by DX, DY cells. The side at X is the left
    /// one for a non-negative width and the right one for a negative width: moving it shifts X
    /// and changes the width by the opposite amount; moving the side at X + Width changes the
    /// width only. Likewise for Y. A change that would make a side 0 is skipped.
    /// </summary>
    internal static void MoveHand(PatternLayer Layer, HandToolType Hand, int DX, int DY)
    {
      bool l = Hand == HandToolType.ResizeTL || Hand == HandToolType.ResizeL || Hand == HandToolType.ResizeBL;
      bool r = Hand == HandToolType.ResizeTR || Hand == HandToolType.ResizeR || Hand == HandToolType.ResizeBR;
      bool t = Hand == HandToolType.ResizeTL || Hand == HandToolType.ResizeT || Hand == HandToolType.ResizeTR;
      bool b = Hand == HandToolType.ResizeBL || Hand == HandToolType.ResizeB || Hand == HandToolType.ResizeBR;
      int x = Layer.X, y = Layer.Y, w = Layer.Width, h = Layer.Height;
      if (Hand == HandToolType.Move)
      {
        x += DX;
        y += DY;
      }
      if ((l && w >= 0) || (r && w < 0)) { x += DX; w -= DX; } else if (l || r) { w += DX; }
      if ((t && h >= 0) || (b && h < 0)) { y += DY; h -= DY; } else if (t || b) { h += DY; }
      if (w != 0 && h != 0)
      {
        Layer.SetSize(w, h);
        Layer.SetPosition(x, y);
      }
    }

    private void patternView_CellMouseDown(object Sender, int X, int Y, MouseButtons Button)
    {
      this.fDrag = true;
      this.fDownX = this.fLastX = X;
      this.fDownY = this.fLastY = Y;
      this.fHandTool = GetHandToolType(this.Pattern.Layers[this.warstwaToolStripComboBox.LayerIndex], X, Y);
      CellPatternLayer cl = this.DrawingLayer;
      switch (this.fSelectedTool)
      {
        case SelectedToolType.FloodFill:
          // Only a raster layer is filled.
          if (cl is RasterPatternLayer)
          {
            // Layer cells are counted from the layer's X, Y.
            FloodFillGenerator.FloodFill(this.Pattern, this.warstwaToolStripComboBox.LayerIndex, this.fCurrentItem.SelectedColor, X - cl.X, Y - cl.Y);
            this.SaveOperation("MainLabels", "FloodFillLabel", "Wypełnij");
          }
          break;
        case SelectedToolType.ColorPicker:
          this.SetColor(this.Pattern[X, Y]);
          break;
        case SelectedToolType.Text:
          this.fDrag = false;
          EditTextForm ef = new EditTextForm(this.fCurrentItem);
          ef.Nazwa = LayerNames.GetUniqueLayerName(this.lmgr.GetValue("Common", "Text", "Tekst"), this.Pattern);
          ef.Kolor = this.fCurrentItem.SelectedColor;
          // The dialog shows the font that a new text layer has.
          ef.TextFont = new Font("Arial", 10);
          if (ef.ShowDialog() == DialogResult.OK)
          {
            TextPatternLayer tl = new TextPatternLayer(ef.Nazwa, ef.Tekst);
            // Colours are taken only once the layer belongs to the pattern.
            this.Pattern.Layers.Add(tl);
            tl.X = X;
            tl.Y = Y;
            tl.Font = ef.TextFont;
            tl.Color = ef.Kolor;
            this.AddLayer();
          }
          break;
        case SelectedToolType.Hand:
        case SelectedToolType.Pen:
          break;
        default:
          // Select and the Line, Rectangle, Ellipse and Raster tools drag a selection.
          this.patternView.Selection = new Rectangle(X, Y, 1, 1);
          this.patternView.Invalidate();
          break;
      }
    }

    private void patternView_CellClick(object Sender, int X, int Y, MouseButtons Button)
    {
      CellPatternLayer cl = this.DrawingLayer;
      // Raised again for each new cell of a drag; the entry is saved on mouse up.
      if (this.fSelectedTool == SelectedToolType.Pen && cl != null)
      {
        cl[X - cl.X, Y - cl.Y] = this.fCurrentItem.SelectedColor;
        this.patternView.RepaintCell(X, Y, X, Y);
      }
    }

    private void patternView_CellMouseMove(object Sender, int X, int Y, MouseButtons Button)
    {
      if (this.fDrag && (X != this.fLastX || Y != this.fLastY))
      {
        if (this.fSelectedTool == SelectedToolType.Hand && this.fHandTool != HandToolType.None)
        {
          MoveHand(this.Pattern.Layers[this.warstwaToolStripComboBox.LayerIndex], this.fHandTool, X - this.fLastX, Y - this.fLastY);
          this.patternView.Invalidate();
        }
        else if (this.fSelectedTool == SelectedToolType.Select || this.fSelectedTool >= SelectedToolType.Line)
        {
          this.patternView.Selection = CellRectangle(this.fDownX, this.fDownY, X, Y);
          this.patternView.Invalidate();
        }
        this.fLastX = X;
        this.fLastY = Y;
      }
    }

    private void patternView_CellMouseUp(object Sender, int X, int Y, MouseButtons Button)
    {
      if (this.fDrag == false)
      {
        return;
      }
      this.fDrag = false;
      Rectangle r = this.patternView.Selection;
      switch (this.fSelectedTool)
      {
        case SelectedToolType.Hand:
          if (this.fHandTool == HandToolType.Move && (X != this.fDownX || Y != this.fDownY))
          {
            this.SaveOperation("MainLabels", "MoveLayerLabel", "Przesuń warstwę");
          }
          else if (this.fHandTool != HandToolType.None && (X != this.fDownX || Y != this.fDownY))
          {
            this.SaveOperation("MainLabels", "ResizeLayerLabel", "Zmień rozmiar warstwy");
          }
          break;
        case SelectedToolType.Pen:
          if (this.DrawingLayer != null)
          {
            this.SaveOperation("MainLabels", "DrawLabel", "Rysuj");
          }
          break;
        case SelectedToolType.Select:
          this.SetEditMenu();
          break;
        case SelectedToolType.Line:
        case SelectedToolType.Rectangle:
        case SelectedToolType.Ellipse:
          ShapePatternLayer sl = new ShapePatternLayer(LayerNames.GetUniqueLayerName(this.lmgr.GetValue("Common", "Shape", "Kształt"), this.Pattern));
          // Colours are taken only once the layer belongs to the pattern.
          this.Pattern.Layers.Add(sl);
          sl.SetSize(r.Width, r.Height);
          sl.SetPosition(r.X, r.Y);
          sl.ShapeType = (ShapeLayerType)(this.fSelectedTool - SelectedToolType.Line);
          sl.Color = this.fCurrentItem.SelectedColor;
          this.AddLayer();
          break;
        case SelectedToolType.Raster:
          // A raster is stored with a positive size.
          this.Pattern.Layers.Add(new RasterPatternLayer(LayerNames.GetUniqueLayerName(this.lmgr.GetValue("Common", "Raster", "Raster"), this.Pattern), Math.Min(r.Left, r.Right), Math.Min(r.Top, r.Bottom), Math.Abs(r.Width), Math.Abs(r.Height)));
          this.AddLayer();
          break;
      }
    }

    /// <summary>
    /// Records a layer just added on top and selects it; the selection that drew it is cleared.
    /// </summary>
    private void AddLayer()
    {
      this.patternView.Selection = Rectangle.Empty;
      this.SaveOperation("MainLabels", "AddLayerLabel", "Dodaj warstwę");
      this.warstwaToolStripComboBox.LayerIndex = 0;
    }
  }
}
