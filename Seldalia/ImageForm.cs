using System;
using System.Drawing;
using System.Windows.Forms;
using IxroVio;
using IxroVio.FileExtensions;
using IxroVio.GraphicFilters;
using IxroVio.Patterns;
using CyneRa;
using ABGraphicFilters;
using ABImportExport;
using ABPatternGenerating;

namespace Seldalia
{
  /// <summary>
  /// Window of an imported picture: runs the graphic filters on it, generates a pattern from it
  /// and exports it, with undo and redo.
  /// </summary>
  internal partial class ImageForm : Form
  {
    private string fOperationPackage = "";
    private string fOperationKey = "";
    private string fOperationDefault = "";

    private CurrentImageItem fCurrentItem;
    private ConfigManager cmgr;
    private LocalizationManager lmgr;

    public ImageForm()
    {
      InitializeComponent();
      this.cmgr = ConfigManager.Instance;
      // Removed in FormClosing.
      this.cmgr.ApplicationLanguageChange += this.OnLanguageChange;
      this.fCurrentItem = new CurrentImageItem(null);
      this.fCurrentItem.HistoryChange += OnHistoryChange;
      this.lmgr = LocalizationManager.Instance;
      // The filter items are made before LoadLanguage, which names them.
      GraphicFilterManager gmgr = new GraphicFilterManager();
      this.AddFilters(this.narzedziaToolStripMenuItem, gmgr.GraphicToolFilters);
      this.AddFilters(this.korektaToolStripMenuItem, gmgr.QualityAdjustmentFilters);
      this.AddFilters(this.efektyToolStripMenuItem, gmgr.SpecialEffectFilters);
      this.AddFilters(this.splotoweToolStripMenuItem, gmgr.ConvolutionFilters);
      this.AddFilters(this.inneToolStripMenuItem, gmgr.OtherFilters);
      this.LoadLanguage();
    }

    /// <summary>
    /// A category without filters stays in the menu, disabled.
    /// </summary>
    private void AddFilters(ToolStripMenuItem Menu, GraphicFilterCollection Filters)
    {
      for (int i = 0; i < Filters.Count; i++)
      {
        ToolStripMenuItem item = new ToolStripMenuItem();
        item.Tag = Filters[i];
        item.Click += new EventHandler(this.filtrToolStripMenuItem_Click);
        Menu.DropDownItems.Add(item);
      }
      Menu.Enabled = Filters.Count > 0;
    }

    private void LoadLanguage()
    {
      this.Text = this.lmgr.GetValue("Common", "Image", "Obraz");
      this.plikToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "FileMenu", "Plik");
      this.eksportujToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "ExportImageMenu", "Eksportuj obraz");
      this.edycjaToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "EditMenu", "Edycja");
      this.cofnijToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "UndoMenu", "Cofnij operację");
      this.ponowToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "RedoMenu", "Ponów operację");
      this.powiekszToolStripMenuItem.Text = this.lmgr.GetValue("Common", "ZoomIn", "Powiększ");
      this.pomniejszToolStripMenuItem.Text = this.lmgr.GetValue("Common", "ZoomOut", "Pomniejsz");
      this.generujWzorToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "GeneratePatternMenu", "Generuj wzór");
      this.filtryToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "FiltersMenu", "Filtry");
      this.narzedziaToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "GraphicToolFiltersMenu", "Narzędzia");
      this.korektaToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "QualityAdjustmentFiltersMenu", "Korekta jakości");
      this.efektyToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "SpecialEffectFiltersMenu", "Efekty specjalne");
      this.splotoweToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "ConvolutionFiltersMenu", "Filtry splotowe");
      this.inneToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "OtherFiltersMenu", "Inne");
      foreach (ToolStripItem category in this.filtryToolStripMenuItem.DropDownItems)
      {
        foreach (ToolStripItem item in ((ToolStripMenuItem)category).DropDownItems)
        {
          GraphicFilter filter = (GraphicFilter)item.Tag;
          item.Text = this.lmgr.GetValue(filter.NameLanguagePackage, filter.NameLanguageKey, filter.NameLanguageDefault);
        }
      }
      this.opcjeToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "OptionsMenu", "Opcje");
      this.historiaToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "HistoryMenu", "Historia");
      this.SetStatus(ImageFormStatus.Ready);
    }

    private void OnLanguageChange()
    {
      this.LoadLanguage();
    }

    private void SetStatus(ImageFormStatus Status)
    {
      if (Status == ImageFormStatus.Processing)
      {
        this.lblStatus.Text = this.lmgr.GetValue("MainLabels", "ProcessingLabel", "Przetwarzanie");
        this.postepToolStripProgressBar.Value = 0;
        this.Cursor = Cursors.WaitCursor;
      }
      else
      {
        this.lblStatus.Text = this.lmgr.GetValue("MainLabels", "ReadyLabel", "Gotowe");
        this.Cursor = Cursors.Default;
      }
      this.postepToolStripProgressBar.Visible = Status == ImageFormStatus.Processing;
      this.statusStrip.Refresh();
    }

    /// <summary>
    /// Progress of a filter or of the generator, 0 to 100. They run on this thread, so the status
    /// bar is repainted here.
    /// </summary>
    private void OnProgress(double Progress)
    {
      this.postepToolStripProgressBar.Value = Math.Max(0, Math.Min(100, (int)Progress));
      this.statusStrip.Refresh();
    }

    public string OperationPackage
    {
      set { this.fOperationPackage = value; }
    }
    public string OperationKey
    {
      set { this.fOperationKey = value; }
    }
    public string OperationDefault
    {
      set { this.fOperationDefault = value; }
    }

    /// <summary>
    /// The first history entry is labelled with the Operation* values, so those must be set
    /// before the picture is assigned.
    /// </summary>
    public Bitmap Bitmap
    {
      get { return this.fCurrentItem.Bitmap; }
      set
      {
        this.fCurrentItem.Bitmap = value;
        this.fCurrentItem.HistorySave(this.fOperationPackage, this.fOperationKey, this.fOperationDefault);
      }
    }

    /// <summary>
    /// Runs on every history change, this form's own included: shows the item's picture and sets
    /// undo and redo as PaletteForm does.
    /// </summary>
    private void OnHistoryChange()
    {
      this.imageView.Bitmap = this.fCurrentItem.Bitmap;
      this.cofnijToolStripMenuItem.Enabled = this.fCurrentItem.HistoryIndex >= 1;
      this.ponowToolStripMenuItem.Enabled = this.fCurrentItem.HistoryIndex <= this.fCurrentItem.HistoryCount - 2;
    }

    private void ImageForm_Activated(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).CurrentItem = this.fCurrentItem;
    }

    private void ImageForm_Deactivate(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).CurrentItem = null;
    }

    private void ImageForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      this.cmgr.ApplicationLanguageChange -= this.OnLanguageChange;
      // Mono raises Deactivate only after the closed window has left its parent.
      this.Deactivate -= this.ImageForm_Deactivate;
      ((MainForm)this.ParentForm).CurrentItem = null;
    }

    private void cofnijToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.fCurrentItem.HistoryBack();
    }

    private void ponowToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.fCurrentItem.HistoryForward();
    }

    private void historiaToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).ShowHistory();
    }

    /// <summary>
    /// Each step scales by 1.4, as the print preview does.
    /// </summary>
    private void powiekszToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.imageView.Zoom = this.imageView.Zoom * 1.4f;
    }

    private void pomniejszToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.imageView.Zoom = this.imageView.Zoom / 1.4f;
    }

    /// <summary>
    /// A filter with settings shows its own dialog, owned by this form; Cancel there returns false
    /// and leaves the picture as it was. A result is saved in history under the filter's name.
    /// </summary>
    private void filtrToolStripMenuItem_Click(object sender, EventArgs e)
    {
      GraphicFilter filter = (GraphicFilter)((ToolStripItem)sender).Tag;
      Bitmap result;
      this.SetStatus(ImageFormStatus.Processing);
      bool ok = filter.Execute(this, this.fCurrentItem.Bitmap, out result, new ProgressHandler(this.OnProgress));
      this.SetStatus(ImageFormStatus.Ready);
      if (ok && result != null)
      {
        this.fCurrentItem.Bitmap = result;
        this.fCurrentItem.HistorySave(filter.NameLanguagePackage, filter.NameLanguageKey, filter.NameLanguageDefault);
      }
    }

    /// <summary>
    /// The size is asked in the dialog's unit; the generator turns it into stitches.
    /// </summary>
    private void generujWzorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      Bitmap bitmap = this.fCurrentItem.Bitmap;
      GeneratePatternForm gf = new GeneratePatternForm(bitmap.Width, bitmap.Height);
      if (gf.ShowDialog() == DialogResult.OK)
      {
        this.SetStatus(ImageFormStatus.Processing);
        Pattern pattern = PatternGenerator.Generate(bitmap, gf.AlphaThreshold, gf.ThreadColors, gf.PatternWidth, gf.PatternHeight, gf.PatternColorCount, gf.DitheringMode, gf.ColorReductionMode, gf.PatternSizeUnit, gf.FabricDensity, new ProgressHandler(this.OnProgress));
        this.SetStatus(ImageFormStatus.Ready);
        ((MainForm)this.ParentForm).AddPatternForm(pattern, "MainMenu", "GeneratePatternMenu", "Generuj wzór", true);
      }
    }

    /// <summary>
    /// The filter lists each export format as "Description (*.a;*.b)|*.a;*.b", as the import
    /// dialog of MainForm does.
    /// </summary>
    private void eksportujToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ImportExportManager iemgr = new ImportExportManager();
      string filter = "";
      for (int i = 0; i < iemgr.ExportFileExtensions.Count; i++)
      {
        FileExtension extension = iemgr.ExportFileExtensions[i];
        string names = "*" + String.Join(";*", extension.ExtensionNames);
        filter = filter + (i == 0 ? "" : "|") + extension.ExtensionDescription + " (" + names + ")|" + names;
      }
      SaveFileDialog sd = new SaveFileDialog();
      sd.Filter = filter;
      sd.AddExtension = true;
      if (sd.ShowDialog() == DialogResult.OK)
      {
        if (iemgr.ExportImage(this.fCurrentItem.Bitmap, sd.FileName) == false)
        {
          MessageBox.Show(this.lmgr.GetValue("CommonMessages", "SavingFailedInfo", "Zapisywanie pliku nie powiodło się"), "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }
  }
}
