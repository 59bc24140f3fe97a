/*
 * Edits one thread palette held in a CurrentPaletteItem, which owns the palette and its undo/redo
 * history. The embedded editor control changes the palette itself and raises add, delete, modify
 * and move events, and each of those handlers records a named history entry through HistorySave.
 * History changes come back through OnHistoryChange, which either redraws the whole form via
 * SetDisplay or, while fAllowHistoryChange is false, refreshes only undo, redo and the status bar.
 * The parent MainForm is told which item is current on activation, undo and redo, and that is
 * cleared on deactivation and closing. SavePaletteToFile writes the palette out, and FormClosing
 * also calls it when the item is still marked modified.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ABDesktopControls;
using IxroVio;
using IxroVio.Threads;
using CyneRa;
using ABThreadPalettes;

namespace Seldalia
{
  internal partial class PaletteForm : Form
  {
    /// <summary>
    /// When false, OnHistoryChange skips SetDisplay so the editor is not reloaded with the palette
    /// it has just changed. The colour event handlers and the rename on lost focus set it false
    /// only around their own HistorySave call.
    /// </summary>
    private bool fAllowHistoryChange = true;

    /// <summary>
    /// Localization package, key and default text naming the first history entry, which the
    /// ThreadPalette setter saves. They must be set before the palette is assigned, or the entry is
    /// named with empty strings.
    /// </summary>
    private string fOperationPackage = "";
    private string fOperationKey = "";
    private string fOperationDefault = "";

    /// <summary>
    /// Copied to the item's Modified flag each time ThreadPalette is assigned. It starts true, so a
    /// palette assigned without clearing this first counts as unsaved and triggers the save
    /// question on closing.
    /// </summary>
    private bool fModified = true;

    /// <summary>
    /// Created with a null palette in the constructor, so ThreadPalette reads null until the setter
    /// runs, and every null check in this form refers to that state.
    /// </summary>
    private CurrentPaletteItem fCurrentItem;
    /// <summary>
    /// Set by the name box's TextChanged while a palette exists. The lost-focus handler turns it
    /// into a single rename history entry, so several keystrokes give one entry. RefreshStatus
    /// clears it because its own write into the box also fires TextChanged.
    /// </summary>
    private bool raisechangeevent;
    private ConfigManager cmgr;
    private LocalizationManager lmgr;

    public PaletteForm()
    {
      // Must run first, because LoadLanguage and the LostFocus wiring below touch the controls it
      // creates.
      InitializeComponent();
      this.cmgr = ConfigManager.Instance;
      // Removed again in FormClosing once the close goes ahead. Until then the singleton holds a
      // reference to this form and calls LoadLanguage on it.
      this.cmgr.ApplicationLanguageChange += this.OnLanguageChange;
      this.fCurrentItem = new CurrentPaletteItem(null);
      this.fCurrentItem.HistoryChange += OnHistoryChange;
      this.lmgr = LocalizationManager.Instance;
      this.LoadLanguage();
      // LostFocus is wired here in code; the designer wires only TextChanged on this box.
      this.nazwaToolStripTextBox.LostFocus += new EventHandler(nazwaToolStripTextBox_LostFocus);
    }

    /// <summary>
    /// Replaces each designer text with a localized string, using the Polish third argument as the
    /// fallback. It ends with RefreshStatus so the status and count labels follow the language too.
    /// It runs from the constructor and again on every language change.
    /// </summary>
    private void LoadLanguage()
    {
      this.Text = this.lmgr.GetValue("Common", "ThreadPaletteLong", "Zestaw kolorów");
      this.plikToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "FileMenu", "Plik");
      this.zapiszToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "SaveFileMenu", "Zapisz do pliku");
      this.edycjaToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "EditMenu", "Edycja");
      this.cofnijToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "UndoMenu", "Cofnij operację");
      this.ponowToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "RedoMenu", "Ponów operację");
      this.znajdzKolorToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "FindColorMenu", "Znajdź kolor");
      this.otworzWNowymOknieToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "NewWindowMenu", "Otwórz w nowym oknie");
      this.opcjeToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "OptionsMenu", "Opcje");
      this.historiaToolStripMenuItem.Text = this.lmgr.GetValue("MainMenu", "HistoryMenu", "Historia");
      // The colon is appended here, so translations of this key are expected without one.
      this.nazwaZestawuToolStripLabel.Text = this.lmgr.GetValue("MainLabels", "ThreadPaletteNameLabel", "Nazwa zestawu") + ":";
      this.znajdzKolorToolStripButton.Text = this.lmgr.GetValue("MainMenu", "FindColorMenu", "Znajdź kolor");
      this.dodajToolStripButton.Text = this.lmgr.GetValue("Common", "AddColors", "Dodaj kolory");
      this.dodajListaToolStripButton.Text = this.lmgr.GetValue("MainLabels", "AddColorsFromListLabel", "Dodaj kolory z listy");
      this.zmienToolStripButton.Text = this.lmgr.GetValue("Common", "ModifyColors", "Zmień kolory");
      this.usunToolStripButton.Text = this.lmgr.GetValue("Common", "DeleteColors", "Usuń kolory");
      this.znajdzKolorToolStripButton.ToolTipText = this.lmgr.GetValue("MainMenu", "FindColorMenu", "Znajdź kolor");
      this.dodajToolStripButton.ToolTipText = this.lmgr.GetValue("Common", "AddColors", "Dodaj kolory");
      this.dodajListaToolStripButton.ToolTipText = this.lmgr.GetValue("MainLabels", "AddColorsFromListLabel", "Dodaj kolory z listy");
      this.zmienToolStripButton.ToolTipText = this.lmgr.GetValue("Common", "ModifyColors", "Zmień kolory");
      this.usunToolStripButton.ToolTipText = this.lmgr.GetValue("Common", "DeleteColors", "Usuń kolory");
      this.RefreshStatus();
    }

    private void OnLanguageChange()
    {
      this.LoadLanguage();
    }

    /// <summary>
    /// Resets the status text to ready. When a palette exists, it also writes the palette's name
    /// into the name box and the colour count into the status bar; for example, 12 colours shows
    /// the localized label followed by ": 12".
    /// </summary>
    private void RefreshStatus()
    {
      this.lblStatus.Text = this.lmgr.GetValue("MainLabels", "ReadyLabel", "Gotowe");
      if (this.ThreadPalette != null)
      {
        this.nazwaToolStripTextBox.Text = this.ThreadPalette.PaletteName;
        this.koloryToolStripStatusLabel.Text = this.lmgr.GetValue("MainLabels", "ColorCountLabel", "Licza kolorów") + ": " + this.ThreadPalette.ThreadColors.Count.ToString();
      }
      // Cancels the flag that the name write above just set through TextChanged, so showing the
      // stored name is not recorded as a rename.
      this.raisechangeevent = false;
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

    /// <summary>
    /// The setter assigns the palette, saves its first history entry under the Operation strings,
    /// and then applies Modified. Set those properties before assigning, because changing them
    /// afterwards has no effect on this palette.
    /// </summary>
    public ThreadPalette ThreadPalette
    {
      get { return this.fCurrentItem.ThreadPalette; }
      set
      {
        this.fCurrentItem.ThreadPalette = value;
        this.fCurrentItem.HistorySave(this.fOperationPackage, this.fOperationKey, this.fOperationDefault);
        this.fCurrentItem.Modified = this.fModified;
        // The cast needs a parent form of type MainForm, so assign the palette only after the form
        // is attached. RefreshItem runs only when this item is already the parent's current item.
        if (((MainForm)this.ParentForm).CurrentItem == this.fCurrentItem)
        {
          this.fCurrentItem.RefreshItem();
        }
      }
    }

    /// <summary>
    /// Loads the palette into the editor and sets undo and redo from the history position. Undo is
    /// on when HistoryIndex &gt;= 1, and redo is on when HistoryIndex &lt;= HistoryCount - 2. For
    /// example, with 3 entries, index 2 gives undo on and redo off (2 &gt; 1), while index 0 gives
    /// undo off and redo on.
    /// </summary>
    private void SetDisplay()
    {
      this.tpEdit.ThreadPalette = fCurrentItem.ThreadPalette;
      if (this.fCurrentItem.HistoryIndex < 1)
      {
        this.cofnijToolStripMenuItem.Enabled = false;
      }
      else
      {
        this.cofnijToolStripMenuItem.Enabled = true;
      }
      if (this.fCurrentItem.HistoryIndex > this.fCurrentItem.HistoryCount - 2)
      {
        this.ponowToolStripMenuItem.Enabled = false;
      }
      else
      {
        this.ponowToolStripMenuItem.Enabled = true;
      }
      // With no palette, find, new window and the colour count are turned off. RefreshStatus is
      // not called in that case, so the name box keeps its last text.
      if (this.ThreadPalette != null)
      {
        this.RefreshStatus();
        this.koloryToolStripStatusLabel.Visible = true;
        this.otworzWNowymOknieToolStripMenuItem.Enabled = true;
        this.znajdzKolorToolStripButton.Enabled = true;
        this.znajdzKolorToolStripMenuItem.Enabled = true;
      }
      else
      {
        this.znajdzKolorToolStripButton.Enabled = false;
        this.koloryToolStripStatusLabel.Visible = false;
        this.otworzWNowymOknieToolStripMenuItem.Enabled = false;
        this.znajdzKolorToolStripMenuItem.Enabled = false;
      }
    }
    /// <summary>
    /// Handler for the item's HistoryChange event, which is subscribed in the constructor.
    /// </summary>
    public void OnHistoryChange()
    {
      if (this.fAllowHistoryChange == true)
      {
        this.SetDisplay();
      }
      else
      {
        // The editor already shows the change; only undo, redo and the status follow it.
        this.cofnijToolStripMenuItem.Enabled = this.fCurrentItem.HistoryIndex >= 1;
        this.ponowToolStripMenuItem.Enabled = this.fCurrentItem.HistoryIndex <= this.fCurrentItem.HistoryCount - 2;
        this.RefreshStatus();
      }
    }

    /// <summary>
    /// Makes this item MainForm's current item whenever the window gains focus; Deactivate sets it
    /// back to null.
    /// </summary>
    private void PaletteForm_Activated(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).CurrentItem = this.fCurrentItem;
    }

    /// <summary>
    /// The new window receives the result of Clone rather than this palette object. Its first
    /// history entry is named with the new-window menu key.
    /// </summary>
    private void otworzWNowymOknieToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (this.ThreadPalette != null)
      {
        ThreadPalette threadpalette = (ThreadPalette)this.ThreadPalette.Clone();
        ((MainForm)this.ParentForm).AddPaletteForm(threadpalette, "MainMenu", "NewWindowMenu", "Otwórz w nowym oknie", false);
      }
    }

    /// <summary>
    /// Steps back one history entry and redraws everything through SetDisplay. It then sets this
    /// item as MainForm's current item again so the parent reflects the restored state.
    /// </summary>
    private void cofnijToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.fCurrentItem.HistoryBack();
      this.SetDisplay();
      ((MainForm)this.ParentForm).CurrentItem = this.fCurrentItem;
    }

    /// <summary>
    /// Mirror of undo: steps forward one entry, redraws, and sets this item as current again.
    /// </summary>
    private void ponowToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.fCurrentItem.HistoryForward();
      this.SetDisplay();
      ((MainForm)this.ParentForm).CurrentItem = this.fCurrentItem;
    }

    /// <summary>
    /// When the item is modified, the user is asked Yes, No or Cancel. Cancel keeps the form open.
    /// Yes keeps it open unless the save succeeds, so a cancelled file dialog or a failed write
    /// also blocks the close. No closes without saving.
    /// </summary>
    private void PaletteForm_FormClosing(object sender, FormClosingEventArgs e)
    {
      if (this.fCurrentItem.Modified == true)
      {
        // Raises this window so the question appears over the palette it concerns.
        this.BringToFront();
        DialogResult dret = MessageBox.Show(this.lmgr.GetValue("CommonMessages", "PaletteNotSavedQuestion", "Zestaw kolorów nie został zapisany. Czy chcesz go zapisać ?"), "Seldalia", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        if (dret == DialogResult.Cancel)
        {
          e.Cancel = true;
        }
        else
        {
          if (dret == DialogResult.Yes)
          {
            if (this.SavePaletteToFile() == false)
            {
              e.Cancel = true;
            }
          }
        }
      }
      // Unsubscribing and clearing the current item happen only when the close is not cancelled; a
      // cancelled close leaves the form fully wired.
      if (e.Cancel == false)
      {
        this.cmgr.ApplicationLanguageChange -= this.OnLanguageChange;
        // Mono raises Deactivate only after the closed window has left its parent.
        this.Deactivate -= this.PaletteForm_Deactivate;
        ((MainForm)this.ParentForm).CurrentItem = null;
      }
    }

    /// <summary>
    /// Sizes the window from the parent's client area. The width starts at 650, and the height at
    /// 90% of the parent's client height minus the menu. Each is clipped to leave a 25 px margin
    /// from the form's position, then raised to MinimumSize. For example, with a parent of
    /// 1000x700, a 24 px menu and the form at (100, 50): h = 676 * 0.9 = 608.4, and since 50 +
    /// 608.4 &gt; 651, h = 700 - 24 - 50 - 25 = 601. The width stays 650 because 750 &lt;= 975.
    /// </summary>
    private void PaletteForm_Load(object sender, EventArgs e)
    {
      double w = 650;
      double h = 0;
      h = (this.ParentForm.ClientSize.Height - this.ParentForm.MainMenuStrip.Height) * 0.9;
      if (this.Left + w > this.ParentForm.ClientSize.Width - 25)
      {
        w = this.ParentForm.ClientSize.Width - this.Left - 25;
      }
      if (this.Top + h > this.ParentForm.ClientSize.Height - this.ParentForm.MainMenuStrip.Height - 25)
      {
        h = this.ParentForm.ClientSize.Height - this.ParentForm.MainMenuStrip.Height - this.Top - 25;
      }
      // MinimumSize wins over the margin clipping, so in a small parent the form can extend past
      // the edge.
      if (w < this.MinimumSize.Width)
      {
        w = this.MinimumSize.Width;
      }
      if (h < this.MinimumSize.Height)
      {
        h = this.MinimumSize.Height;
      }
      this.Width = (int)w;
      this.Height = (int)h;
    }

    /// <summary>
    /// The palette name was already updated keystroke by keystroke in TextChanged; here only the
    /// history entry is made, once, when focus leaves the box. The flag around HistorySave keeps
    /// the editor from being reloaded.
    /// </summary>
    private void nazwaToolStripTextBox_LostFocus(object sender, EventArgs e)
    {
      if (this.raisechangeevent == true)
      {
        if (this.ThreadPalette != null)
        {
          this.fAllowHistoryChange = false;
          this.fCurrentItem.HistorySave("MainLabels", "RenameThreadPaletteLabel", "Zmień nazwę zestawu");
          this.fAllowHistoryChange = true;
        }
        this.raisechangeevent = false;
      }
    }

    private void historiaToolStripMenuItem_Click(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).ShowHistory();
    }

    /// <summary>
    /// Returns true only when the file was written. This clears the modified flag, which lets
    /// FormClosing go ahead. A missing palette, a name of only spaces or a palette with no colours is
    /// refused with a warning.
    /// </summary>
    public bool SavePaletteToFile()
    {
      bool ret = false;
      // A name of only spaces fails here, because trimming it leaves an empty string.
      if (ThreadPalette != null && ThreadPalette.PaletteName.Trim() != "")
      {
        if (ThreadPalette.ThreadColors.Count > 0)
        {
          if (ThreadPalette != null)
          {
            System.Windows.Forms.SaveFileDialog sd = new System.Windows.Forms.SaveFileDialog();
            // Only the .nci filter is offered, and AddExtension appends that extension when the
            // user types a name without one.
            sd.Filter = this.lmgr.GetValue("MainLabels", "SeldaliaThreadPaletteFilesLabel", "Pliki palet kolorów programu Seldalia") + " (*.nci)|*.nci";
            sd.AddExtension = true;
            if (sd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
              if (ThreadPaletteFileManager.SaveThreadPalette(ThreadPalette, sd.FileName) == true)
              {
                // Modified is cleared only after a successful write. A cancelled dialog or a
                // failed write leaves the item unsaved and returns false.
                fCurrentItem.Modified = false;
                ret = true;
              }
              else
              {
                MessageBox.Show(this.lmgr.GetValue("CommonMessages", "SavingFailedInfo", "Zapisywanie pliku nie powiodło się"), "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Error);
              }
            }
            // The dialog is disposed on every path inside this branch, including when the user
            // cancels it.
            sd.Dispose();
          }
        }
        else
        {
          MessageBox.Show(this.lmgr.GetValue("CommonMessages", "NoThreadPaletteColorsInfo", "Zestaw nie zawiera żadnych kolorów"), "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
      else
      {
        MessageBox.Show(this.lmgr.GetValue("CommonMessages", "NoThreadPaletteNameInfo", "Nie podano nazwy zestawu"), "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      return ret;
    }

    private void zapiszToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // The result is ignored here because SavePaletteToFile already shows its own warnings and
      // errors.
      this.SavePaletteToFile();
    }

    /// <summary>
    /// Mirrors the editor's CanAddColors, CanModifyColor and CanDeleteColors onto the side toolbar,
    /// and both add buttons follow CanAddColors. These buttons start disabled in the designer, and
    /// this is the only place that enables them.
    /// </summary>
    private void tpEdit_Changed(object Sender)
    {
      if (this.tpEdit.CanAddColors == true)
      {
        this.dodajToolStripButton.Enabled = true;
        this.dodajListaToolStripButton.Enabled = true;
      }
      else
      {
        this.dodajToolStripButton.Enabled = false;
        this.dodajListaToolStripButton.Enabled = false;
      }
      if (this.tpEdit.CanModifyColor == true)
      {
        this.zmienToolStripButton.Enabled = true;
      }
      else
      {
        this.zmienToolStripButton.Enabled = false;
      }
      if (this.tpEdit.CanDeleteColors == true)
      {
        this.usunToolStripButton.Enabled = true;
      }
      else
      {
        this.usunToolStripButton.Enabled = false;
      }
    }

    /// <summary>
    /// The editor has already added the colours when this is raised. This only records a history
    /// entry named by the localization key, with SetDisplay suppressed so the editor is not
    /// reloaded mid-edit.
    /// </summary>
    private void tpEdit_ColorsAdd(object Sender)
    {
      this.fAllowHistoryChange = false;
      this.fCurrentItem.HistorySave("Common", "AddColors", "Dodaj kolory");
      this.fAllowHistoryChange = true;
    }

    /// <summary>
    /// Same pattern as ColorsAdd, naming the entry as a delete.
    /// </summary>
    private void tpEdit_ColorsDelete(object Sender)
    {
      this.fAllowHistoryChange = false;
      this.fCurrentItem.HistorySave("Common", "DeleteColors", "Usuń kolory");
      this.fAllowHistoryChange = true;
    }

    /// <summary>
    /// Same pattern, naming the entry as a modification.
    /// </summary>
    private void tpEdit_ColorsModify(object Sender)
    {
      this.fAllowHistoryChange = false;
      this.fCurrentItem.HistorySave("Common", "ModifyColors", "Zmień kolory");
      this.fAllowHistoryChange = true;
    }

    /// <summary>
    /// Same pattern, naming the entry as a move of colours.
    /// </summary>
    private void tpEdit_ColorsMove(object Sender)
    {
      this.fAllowHistoryChange = false;
      this.fCurrentItem.HistorySave("Common", "MoveColors", "Przesuń kolory");
      this.fAllowHistoryChange = true;
    }

    /// <summary>
    /// Writes the trimmed text into the palette on every keystroke without touching history; the
    /// rename entry is made on lost focus. With no palette, typing changes nothing and no rename is
    /// queued.
    /// </summary>
    private void nazwaToolStripTextBox_TextChanged(object sender, EventArgs e)
    {
      if (this.ThreadPalette != null)
      {
        this.ThreadPalette.PaletteName = this.nazwaToolStripTextBox.Text.Trim();
        this.raisechangeevent = true;
      }
    }

    private void usunToolStripButton_Click(object sender, EventArgs e)
    {
      // The editor deletes the selected colours only after a Yes answer.
      if (MessageBox.Show(LocalizationManager.Instance.GetValue("CommonMessages", "ColorRemoveQuestion", "Czy na pewno chcesz usunąć wybrane kolory ?"), "Seldalia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
      {
        this.tpEdit.DeleteColors();
      }
    }

    /// <summary>
    /// Opens the properties dialog filled with the selected colour's name, palette name and RGB
    /// values. On OK it builds a new ThreadColor and checks it with FindColor, passing the selected
    /// index. If FindColor reports a match, a warning is shown and the same dialog instance opens
    /// again. The loop ends on a colour FindColor does not report, which is applied via
    /// ModifyColor, or on Cancel, which changes nothing.
    /// </summary>
    private void zmienToolStripButton_Click(object sender, EventArgs e)
    {
      ThreadColor threadcolor = this.tpEdit.SelectedColor;
      if (threadcolor != null)
      {
        ColorPropertiesForm cf = new ColorPropertiesForm();
        cf.NazwaKoloru = threadcolor.Name;
        cf.Zestaw = threadcolor.PaletteName;
        cf.R = threadcolor.R;
        cf.G = threadcolor.G;
        cf.B = threadcolor.B;
        bool repeat = true;
        while (repeat == true)
        {
          repeat = false;
          if (cf.ShowDialog() == DialogResult.OK)
          {
            threadcolor = new ThreadColor(cf.NazwaKoloru, cf.Zestaw, cf.R, cf.G, cf.B);
            // The third argument is the editor's selected index; a result below zero means no
            // conflicting colour was found and the change is applied.
            if (this.ThreadPalette.FindColor(threadcolor, true, this.tpEdit.SelectedIndex) < 0)
            {
              this.tpEdit.ModifyColor(threadcolor);
            }
            else
            {
              repeat = true;
              MessageBox.Show(LocalizationManager.Instance.GetValue("CommonMessages", "CantModifyColorInfo", "Nie można zmienić koloru") + ". " + LocalizationManager.Instance.GetValue("CommonMessages", "ColorAlreadyExistsInfo", "Wybrany kolor już istnieje") + ".", "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
        }
        // Disposed once after the loop, because the same dialog instance is reused for each retry.
        cf.Dispose();
      }
    }

    /// <summary>
    /// Same retry loop as modifying a colour, but starting from an empty dialog and checking
    /// duplicates without an index. After adding, the editor scrolls to its last row, where the new
    /// colour is expected.
    /// </summary>
    private void dodajToolStripButton_Click(object sender, EventArgs e)
    {
      ColorPropertiesForm cf = new ColorPropertiesForm();
      bool repeat = true;
      while (repeat == true)
      {
        repeat = false;
        if (cf.ShowDialog() == DialogResult.OK)
        {
          ThreadColor threadcolor = new ThreadColor(cf.NazwaKoloru, cf.Zestaw, cf.R, cf.G, cf.B);
          if (this.ThreadPalette.FindColor(threadcolor, true) < 0)
          {
            this.tpEdit.AddColor(threadcolor);
            this.tpEdit.EnsureVisible(this.tpEdit.ItemCount - 1);
          }
          else
          {
            repeat = true;
            MessageBox.Show(LocalizationManager.Instance.GetValue("CommonMessages", "CantAddColorInfo", "Nie można dodać koloru") + ". " + LocalizationManager.Instance.GetValue("CommonMessages", "ColorAlreadyExistsInfo", "Wybrany kolor już istnieje") + ".", "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          }
        }
      }
      cf.Dispose();
    }

    /// <summary>
    /// Picks an existing colour from a list instead of entering one. Pressing OK with nothing
    /// selected ends the loop without adding, while a duplicate shows the warning and reopens the
    /// list.
    /// </summary>
    private void dodajListaToolStripButton_Click(object sender, EventArgs e)
    {
      ABDesktopControls.SelectThreadColorForm sf = new ABDesktopControls.SelectThreadColorForm();
      bool repeat = true;
      while (repeat == true)
      {
        repeat = false;
        if (sf.ShowDialog() == DialogResult.OK)
        {
          ThreadColor threadcolor = sf.SelectedColor;
          if (threadcolor != null)
          {
            if (this.ThreadPalette.FindColor(threadcolor, true) < 0)
            {
              this.tpEdit.AddColor(threadcolor);
              this.tpEdit.EnsureVisible(this.tpEdit.ItemCount - 1);
            }
            else
            {
              repeat = true;
              MessageBox.Show(LocalizationManager.Instance.GetValue("CommonMessages", "CantAddColorInfo", "Nie można dodać koloru") + ". " + LocalizationManager.Instance.GetValue("CommonMessages", "ColorAlreadyExistsInfo", "Wybrany kolor już istnieje") + ".", "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
        }
      }
      sf.Dispose();
    }

    /// <summary>
    /// Edits the double-clicked colour with the same retry loop as the modify button. The duplicate
    /// check still uses the editor's selected index, not the position of the clicked colour.
    /// </summary>
    private void tpEdit_ColorDoubleClick(object Sender, ThreadColor Color)
    {
      ThreadColor threadcolor = Color;
      if (threadcolor != null)
      {
        ColorPropertiesForm cf = new ColorPropertiesForm();
        cf.NazwaKoloru = threadcolor.Name;
        cf.Zestaw = threadcolor.PaletteName;
        cf.R = threadcolor.R;
        cf.G = threadcolor.G;
        cf.B = threadcolor.B;
        bool repeat = true;
        while (repeat == true)
        {
          repeat = false;
          if (cf.ShowDialog() == DialogResult.OK)
          {
            threadcolor = new ThreadColor(cf.NazwaKoloru, cf.Zestaw, cf.R, cf.G, cf.B);
            if (this.ThreadPalette.FindColor(threadcolor, true, this.tpEdit.SelectedIndex) < 0)
            {
              this.tpEdit.ModifyColor(threadcolor);
            }
            else
            {
              repeat = true;
              MessageBox.Show(LocalizationManager.Instance.GetValue("CommonMessages", "CantModifyColorInfo", "Nie można zmienić koloru") + ". " + LocalizationManager.Instance.GetValue("CommonMessages", "ColorAlreadyExistsInfo", "Wybrany kolor już istnieje") + ".", "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
          }
        }
        cf.Dispose();
      }
    }

    /// <summary>
    /// Searches by name and palette name, with case sensitivity chosen in the dialog. A
    /// non-negative index selects that row and scrolls to it; a negative index shows a not-found
    /// message.
    /// </summary>
    private void znajdzKolorToolStripButton_Click(object sender, EventArgs e)
    {
      FindColorForm ff = new FindColorForm();
      if (ff.ShowDialog() == DialogResult.OK)
      {
        int idx = this.ThreadPalette.FindColor(ff.Nazwa, ff.Zestaw, ff.UwzgledniajWielkoscLiter);
        if (idx >= 0)
        {
          this.tpEdit.SelectItem(idx);
          this.tpEdit.EnsureVisible(idx);
        }
        else
        {
          MessageBox.Show(LocalizationManager.Instance.GetValue("CommonMessages", "CantFindColorInfo", "Nie znaleziono żadnego koloru"), "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      ff.Dispose();
    }

    /// <summary>
    /// Same search as the toolbar button, reached from the menu or Ctrl+F.
    /// </summary>
    private void znajdzKolorToolStripMenuItem_Click(object sender, EventArgs e)
    {
      FindColorForm ff = new FindColorForm();
      if (ff.ShowDialog() == DialogResult.OK)
      {
        int idx = this.ThreadPalette.FindColor(ff.Nazwa, ff.Zestaw, ff.UwzgledniajWielkoscLiter);
        if (idx >= 0)
        {
          this.tpEdit.SelectItem(idx);
          this.tpEdit.EnsureVisible(idx);
        }
        else
        {
          MessageBox.Show(LocalizationManager.Instance.GetValue("CommonMessages", "CantFindColorInfo", "Nie znaleziono żadnego koloru"), "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
      }
      ff.Dispose();
    }

    /// <summary>
    /// Clears MainForm's current item when focus leaves; Activated sets it again. FormClosing
    /// unsubscribes this handler so closing clears the item itself.
    /// </summary>
    private void PaletteForm_Deactivate(object sender, EventArgs e)
    {
      ((MainForm)this.ParentForm).CurrentItem = null;
    }
  }
}
