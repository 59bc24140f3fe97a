/*
 * Shows a thread colour palette as a detail list with one colour swatch per row, and lets the host
 * add, replace and delete colours, reorder them by dragging, or copy them in from another such
 * control. Row i of the list always corresponds to entry i of the palette's ThreadColors, so every
 * edit changes the list and the palette at the same index, inside one BeginUpdate/EndUpdate pair.
 * Each row points at its swatch through ImageIndex, and the image list is renumbered whenever a
 * swatch is removed. Each kind of edit raises its own event afterwards, while Changed follows a
 * new palette or a new selection. Column captions come from the localization manager and are
 * reloaded when the configuration reports a language change.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

using CyneRa;

namespace ABDesktopControls
{
    /// <summary>
    /// Summary description for ThreadPaletteEditControl.
    /// </summary>
    public class ThreadPaletteEditControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

		/// <summary>
		/// Aktualnie wyświetlana paleta kolorów.
		/// </summary>
        private IxroVio.Threads.ThreadPalette fThreadPalette;

        /// <summary>
        /// Raised after the palette is replaced and after every selection change; edits to colours
        /// raise the Colors* events instead.
        /// </summary>
        public event ThreadPaletteEditEventHandler Changed;
        public event ThreadPaletteEditEventHandler ColorsAdd;
        public event ThreadPaletteEditEventHandler ColorsModify;
        public event ThreadPaletteEditEventHandler ColorsDelete;
        public event ThreadPaletteEditEventHandler ColorsMove;
        /// <summary>
        /// Carries the single selected colour of the row that was double-clicked.
        /// </summary>
        public event ThreadPaletteEditColorEventHandler ColorDoubleClick;

        /// <summary>
        /// Every row is a ColorItem, and its position matches the index of its colour in
        /// ThreadPalette.ThreadColors.
        /// </summary>
        private System.Windows.Forms.ListView lsvKolory;
        /// <summary>
        /// Holds one swatch per row, but a row's ImageIndex need not equal its row index, because
        /// new swatches are always appended at the end.
        /// </summary>
        private System.Windows.Forms.ImageList imlKolory;
        private System.Windows.Forms.ColumnHeader chKolor;
        private System.Windows.Forms.ColumnHeader chZestaw;
        private System.Windows.Forms.ColumnHeader chR;
        private System.Windows.Forms.ColumnHeader chG;
        private System.Windows.Forms.ColumnHeader chB;

        /// <summary>
        /// Kept so that Dispose can detach the language-change handler from the same manager.
        /// </summary>
        private ConfigManager cmgr = null;
        private LocalizationManager lmgr = null;

		public ThreadPaletteEditControl() : base()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            cmgr = ConfigManager.Instance;
            // The singleton holds this handler until Dispose removes it; otherwise a disposed
            // control would still receive language changes.
            cmgr.ApplicationLanguageChange += new ConfigEventHandler(OnLanguageChange);
            lmgr = LocalizationManager.Instance;

            LoadLanguage();
		}

        /// <summary>
        /// Uaktualnienie interfejsu.
        /// </summary>
        private void LoadLanguage()
        {
            // The third argument is the same caption the designer sets, so the default and the
            // localized text agree.
            chKolor.Text = lmgr.GetValue("Common", "ColorName", "Kolor / Nazwa");
            chZestaw.Text = lmgr.GetValue("Common", "ThreadPalette", "Zestaw");
        }

        /// <summary>
        /// Zmiana ustawień interfejsu.
        /// </summary>
        private void OnLanguageChange()
        {
            LoadLanguage();
        }

        #region API methods

        /// <summary>
        /// Depends only on a palette being present; the selection does not matter.
        /// </summary>
        public bool CanAddColors
        {
            get
            {
                bool canAddColors = false;
                if (ThreadPalette != null)
                {
                    canAddColors = true;
                }
                return canAddColors;
            }
        }

        public bool CanModifyColor
        {
            get
            {
                bool canModifyColor = false;
                if (ThreadPalette != null)
                {
                    // Replacing works on exactly one selected row; none or several give false.
                    canModifyColor = (lsvKolory.SelectedItems.Count == 1);
                }
                return canModifyColor;
            }
        }

        public bool CanDeleteColors
        {
            get
            {
                bool canDeleteColors = false;
                if (ThreadPalette != null)
                {
                    // Any non-empty selection allows deletion.
                    canDeleteColors = (lsvKolory.SelectedItems.Count > 0);
                }
                return canDeleteColors;
            }
        }

        /// <summary>
        /// Pobranie liczby kolorów aktualnie wyświetlanych na liście.
        /// </summary>
        public int ItemCount
        {
            get
            {
                return lsvKolory.Items.Count;
            }
        }

        /// <summary>
        /// Ustawienie wskazanego kolory w widoku tak, aby był widoczny.
        /// </summary>
        /// <param name="Index">Indeks koloru na liście wyświetlania.</param>
        public void EnsureVisible(int Index)
        {
            // Out-of-range indices, including the -1 that SelectedIndex returns, are ignored
            // silently.
            if ((Index >= 0) && (Index < lsvKolory.Items.Count))
            {
                this.lsvKolory.EnsureVisible(Index);
            }
        }

        /// <summary>
        /// Wskazanie wybranego koloru na liście.
        /// </summary>
        /// <param name="Index">Indeks koloru na liście wyświetlania.</param>
        public void SelectItem(int Index)
        {
            if ((Index >= 0) && (Index < lsvKolory.Items.Count))
            {
                // Clearing first leaves exactly one selected row; each selection change goes
                // through lsvKolory_SelectedIndexChanged and so may raise Changed.
                this.lsvKolory.SelectedItems.Clear();
                this.lsvKolory.Items[Index].Selected = true;
            }
        }

        /// <summary>
        /// Dodanie nowego koloru do palety.
        /// </summary>
        /// <param name="ThreadColor">Obiekt opisujący kolor węłą.</param>
        public void AddColor(IxroVio.Threads.ThreadColor ThreadColor)
        {
            // With no palette or a null colour nothing changes and no event is raised.
            if (CanAddColors && (ThreadColor != null))
            {
                this.lsvKolory.BeginUpdate();
                // The row goes in at the current palette count, that is, at the end, and Add then
                // puts the colour at the same index; with 3 colours both land at index 3.
                AddColorToList(this.ThreadPalette.ThreadColors.Count, ThreadColor);
                this.ThreadPalette.ThreadColors.Add(ThreadColor);
                this.lsvKolory.EndUpdate();

                if (ColorsAdd != null)
                {
                    ColorsAdd(this);
                }
            }
        }
        
        /// <summary>
        /// Edycja opisu koloru węzła.
        /// </summary>
        /// <param name="ThreadColor">Obiekt opisujący kolor węła.</param>
        public void ModifyColor(IxroVio.Threads.ThreadColor ThreadColor)
        {
            // Requires exactly one selected row; the replacement keeps that row's position.
            if (CanModifyColor && (ThreadColor != null) && (this.lsvKolory.SelectedIndices.Count > 0))
            {
                int SelectedIndex = this.lsvKolory.SelectedIndices[0];
                this.lsvKolory.BeginUpdate();
                // Redraws the swatch in its existing image slot, so no other row's ImageIndex has
                // to change.
                ModifyColorInList(SelectedIndex, ThreadColor);
                // Remove and insert at the same index put the new object where the old one was in
                // the palette.
                this.ThreadPalette.ThreadColors.RemoveAt(SelectedIndex);
                this.ThreadPalette.ThreadColors.Insert(SelectedIndex, ThreadColor);
                this.lsvKolory.EndUpdate();
                // ModifyColorInList replaced the row with a new, unselected item, so the selection
                // is restored here.
                this.lsvKolory.Items[SelectedIndex].Selected = true;

                if (ColorsModify != null)
                {
                    ColorsModify(this);
                }
            }
        }

        /// <summary>
        /// Usuwanie wybranych kolorów palety.
        /// </summary>
        public void DeleteColors()
        {
            // Works on whatever is selected; with nothing selected no row is removed, but
            // ColorsDelete is still raised.
            this.lsvKolory.BeginUpdate();
            // Going from the highest selected index down means each removal leaves the lower
            // indices still to be processed unchanged; with rows 1 and 4 selected, row 4 goes
            // first, then row 1.
            for (int i = this.lsvKolory.SelectedIndices.Count - 1; i >= 0; i--)
            {
                int Index = this.lsvKolory.SelectedIndices[i];
                // Removes the row and its swatch and renumbers the ImageIndex of the remaining
                // rows; the palette entry at the same index follows.
                DeleteColorFromList(Index);
                this.ThreadPalette.ThreadColors.RemoveAt(Index);
            }
            this.lsvKolory.EndUpdate();

            if (ColorsDelete != null)
            {
                ColorsDelete(this);
            }
        }

        /// <summary>
        /// Pobranie opisu zaznaczonego koloru.
        /// </summary>
        public IxroVio.Threads.ThreadColor SelectedColor
        {
            get
            {
                IxroVio.Threads.ThreadColor Color = null;
                if (this.lsvKolory.SelectedItems.Count == 1)
                {
                    // The cast holds because every row is created as a ColorItem.
                    Color = ((ColorItem)this.lsvKolory.SelectedItems[0]).Color;
                }
                return Color;
            }
        }

        /// <summary>
        /// Pobranie indeksu zaznaczonego koloru.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                // -1 means no row or more than one row is selected.
                int SelectedIndex = -1;
                if (this.lsvKolory.SelectedIndices.Count == 1)
                {
                    SelectedIndex = this.lsvKolory.SelectedIndices[0];
                }
                return SelectedIndex;
            }
        }

        /// <summary>
        /// Pobranie lub ustawienie palety prezentowanej w kontrolce.
        /// </summary>
        public IxroVio.Threads.ThreadPalette ThreadPalette
        {
            get
            {
                return this.fThreadPalette;
            }
            set
            {
                // Assigning the same palette again still reloads the list and raises Changed; null
                // leaves the list empty.
                this.fThreadPalette = value;
                this.LoadPalette();

                if (Changed != null)
                {
                    Changed(this);
                }
            }
        }

        /// <summary>
        /// Wypelnienie listy węzły elementami.
        /// </summary>
        private void LoadPalette()
        {
            this.lsvKolory.BeginUpdate();

            // The images are cleared too, so after loading, row i uses swatch i.
            this.lsvKolory.Items.Clear();
            this.imlKolory.Images.Clear();
            if (this.fThreadPalette != null)
            {
                for (int i = 0; i < this.fThreadPalette.ThreadColors.Count; i++)
                {
                    IxroVio.Threads.ThreadColor ThreadColor = this.fThreadPalette.ThreadColors[i];
                    AddColorToList(i, ThreadColor);
                }
            }

            this.lsvKolory.EndUpdate();
        }

        /// <summary>
        /// Dodanie wskazanego koloru do listy elementów.
        /// </summary>
        /// <param name="Index">Indeks koloru w wektorze kolorów palety.</param>
        /// <param name="Color">Kolor węła.</param>
        private void AddColorToList(int Index, IxroVio.Threads.ThreadColor Color)
        {
            // The size matches imlKolory.ImageSize (48x24).
            Bitmap SwatchBitmap = new Bitmap(48, 24);
            // The fill covers 47x24 pixels, and the 47x23 outline spans pixels 0 to 47 and 0 to
            // 23, so the black border ends on the bitmap's last column and row.
            Graphics SwatchGraphics = Graphics.FromImage(SwatchBitmap);

            SolidBrush ColorBrush = new SolidBrush(System.Drawing.Color.FromArgb(Color.R, Color.G, Color.B));
            SolidBrush BorderBrush = new SolidBrush(System.Drawing.Color.Black);
            Pen BorderPen = new Pen(BorderBrush, 1);

            SwatchGraphics.FillRectangle(ColorBrush, 0, 0, SwatchBitmap.Width - 1, SwatchBitmap.Height - 1);
            SwatchGraphics.DrawRectangle(BorderPen, 0, 0, SwatchBitmap.Width - 1, SwatchBitmap.Height - 1);

            // The drawing objects are released at once; the bitmap stays alive because the image
            // list keeps it.
            SwatchGraphics.Dispose();
            BorderPen.Dispose();
            BorderBrush.Dispose();
            ColorBrush.Dispose();

            // The swatch is appended at the end whatever Index is.
            this.imlKolory.Images.Add(SwatchBitmap);

            ColorItem NewItem = new ColorItem(Color);

            // With 5 swatches already present the new row gets ImageIndex 5, even if it is
            // inserted at row 0.
            NewItem.ImageIndex = this.imlKolory.Images.Count - 1;
            // Inserting shifts every later row down by one, which matches the shift the caller
            // makes in the palette.
            this.lsvKolory.Items.Insert(Index, NewItem);
        }

        /// <summary>
        /// Edycja zawartości elementu listy.
        /// </summary>
        /// <param name="Index">Indeks koloru w wektorze kolorów palety.</param>
        /// <param name="Color">Kolor węła.</param>
        private void ModifyColorInList(int Index, IxroVio.Threads.ThreadColor Color)
        {
            // The row's current slot is reused, so the images of other rows keep their indices.
            int ImageIndex = this.lsvKolory.Items[Index].ImageIndex;
            Bitmap SwatchBitmap = new Bitmap(48, 24);
            Graphics SwatchGraphics = Graphics.FromImage(SwatchBitmap);

            SolidBrush ColorBrush = new SolidBrush(System.Drawing.Color.FromArgb(Color.R, Color.G, Color.B));
            SolidBrush BorderBrush = new SolidBrush(System.Drawing.Color.Black);
            Pen BorderPen = new Pen(BorderBrush, 1);

            SwatchGraphics.FillRectangle(ColorBrush, 0, 0, SwatchBitmap.Width - 1, SwatchBitmap.Height - 1);
            SwatchGraphics.DrawRectangle(BorderPen, 0, 0, SwatchBitmap.Width - 1, SwatchBitmap.Height - 1);

            SwatchGraphics.Dispose();
            BorderPen.Dispose();
            BorderBrush.Dispose();
            ColorBrush.Dispose();

            this.imlKolory.Images[ImageIndex] = SwatchBitmap;

            ColorItem NewItem = new ColorItem(Color);
            NewItem.ImageIndex = ImageIndex;

            // A ColorItem sets its cell texts only in its constructor, so the row is rebuilt to
            // show the new values.
            this.lsvKolory.Items.RemoveAt(Index);
            this.lsvKolory.Items.Insert(Index, NewItem);
        }

        /// <summary>
        /// Usunięcie wskazanego elementu z listy.
        /// </summary>
        /// <param name="Index">Indeks koloru w wektorze kolorów palety.</param>
        private void DeleteColorFromList(int Index)
        {
            // Every index at or above the removed slot moves down by one; with slots 0 to 4 and
            // slot 2 removed, the rows using 3 and 4 get 2 and 3, and the removed row's own value
            // changes too just before it goes.
            int ImageIndex = this.lsvKolory.Items[Index].ImageIndex;
            for (int i = 0; i < this.lsvKolory.Items.Count; i++)
            {
                if (this.lsvKolory.Items[i].ImageIndex >= ImageIndex)
                {
                    this.lsvKolory.Items[i].ImageIndex = this.lsvKolory.Items[i].ImageIndex - 1;
                }
            }
            this.imlKolory.Images.RemoveAt(ImageIndex);
            this.lsvKolory.Items.RemoveAt(Index);
        }
        #endregion

        #region events

        /// <summary>
        /// Raises Changed for each selection change, and CanModifyColor, CanDeleteColors and
        /// SelectedColor all depend on the selection.
        /// </summary>
        private void lsvKolory_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (Changed != null)
            {
                Changed(this);
            }
        }

        private void lsvKolory_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            // The payload names only the source list; the receiver reads that list's SelectedItems
            // when it handles the drop.
            DragDropItem SelectedItems = new DragDropItem();
            SelectedItems.SourceListView = this.lsvKolory;
            // Both effects are offered; DragOver picks Move within one list and Copy between
            // lists.
            DoDragDrop(SelectedItems, DragDropEffects.Copy | DragDropEffects.Move);
        }

        private void lsvKolory_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Starts at None, so data of any other type, or no valid target, refuses the drop.
            e.Effect = DragDropEffects.None;
            // DragDropItem is a private nested type, so only data from instances of this control
            // matches.
            if (e.Data.GetDataPresent(typeof(DragDropItem)))
            {
                DragDropItem DraggedItems = (DragDropItem)e.Data.GetData(typeof(DragDropItem));

                // Within one list the drop must land on an existing row that is not itself being
                // dragged; empty space below the rows refuses it.
                if (DraggedItems.SourceListView == this.lsvKolory)
                {
                    Point ListViewCoordinates = this.lsvKolory.PointToClient(new Point(e.X, e.Y));
                    ListViewItem TargetItem = this.lsvKolory.GetItemAt(ListViewCoordinates.X, ListViewCoordinates.Y);
                    if (TargetItem != null)
                    {
                        TargetItem.EnsureVisible();
                        e.Effect = DragDropEffects.Move;
                        foreach (ListViewItem DraggedItem in DraggedItems.SourceListView.SelectedItems)
                        {
                            if (DraggedItem == TargetItem)
                            {
                                e.Effect = DragDropEffects.None;
                            }
                        }
                    }
                }
                else if (CanAddColors)
                {
                    // From another control, copying needs a palette here, and it is refused if
                    // FindColor locates any of the dragged colours.
                    e.Effect = DragDropEffects.Copy;
                    for (int i = 0; i < DraggedItems.SourceListView.SelectedItems.Count; i++)
                    {
                        if (this.ThreadPalette.FindColor(((ColorItem)DraggedItems.SourceListView.SelectedItems[i]).Color, true) >= 0)
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }

                }
            }
        }

        private void lsvKolory_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(DragDropItem)))
            {
                DragDropItem DraggedItems = (DragDropItem)e.Data.GetData(typeof(DragDropItem));

                if (DraggedItems.SourceListView == this.lsvKolory)
                {
                    Point ListViewCoordinates = this.lsvKolory.PointToClient(new Point(e.X, e.Y));
                    ListViewItem TargetItem = this.lsvKolory.GetItemAt(ListViewCoordinates.X, ListViewCoordinates.Y);
                    if (TargetItem != null)
                    {
                        // Each dragged row is re-created after the target and its old copy
                        // removed, working from the last selected row back to the first; Offset
                        // counts the removed rows that sat above the target, since each such
                        // removal shifts the target up by one.
                        this.lsvKolory.BeginUpdate();
                        int Offset = 0;
                        // Zapamiętanie indeksu elementu docelowego.
                        int Index = TargetItem.Index;
                        // Trace with rows A B C D E, B and D selected, drop on E (Index 4): D'
                        // goes to 5 and D is removed, leaving A B C E D' with Offset 1; B' goes to
                        // 4 and B is removed, leaving A C E B' D'.
                        for (int i = DraggedItems.SourceListView.SelectedItems.Count - 1; i >= 0; i--)
                        {
                            ListViewItem DraggedItem = DraggedItems.SourceListView.SelectedItems[i];
                            
                            // Zapamiętanie indeksu elementu do przesunięcia.
                            int DraggedIndex = DraggedItem.Index;
                            
                            // Dodanie nowego elementu.
                            IxroVio.Threads.ThreadColor Color = ((ColorItem)DraggedItem).Color;
                            // The new row holds the fresh ThreadColor that the palette gets, so a
                            // later move of this row finds its own colour in the palette to remove.
                            IxroVio.Threads.ThreadColor Color2 = new IxroVio.Threads.ThreadColor(Color.Name, Color.PaletteName, Color.R, Color.G, Color.B);
                            ColorItem NewItem = new ColorItem(Color2);
                            // The new row takes over the dragged row's swatch; the old row is
                            // removed with Remove rather than DeleteColorFromList, so the image
                            // stays and no renumbering is needed.
                            NewItem.ImageIndex = ((ColorItem)DraggedItem).ImageIndex;
                            this.lsvKolory.Items.Insert(Index + 1 - Offset, NewItem);
                            // The palette gets the fresh ThreadColor at the same position as the
                            // list item, so list rows and palette entries stay aligned by index.
                            this.ThreadPalette.ThreadColors.Insert(Index + 1 - Offset, Color2);

                            if (DraggedIndex < Index)
                            {
                                Offset++;
                            }
                            DraggedItem.Remove();
                            // The old colour is removed by object rather than by index, because
                            // the insert above may have shifted its index.
                            this.ThreadPalette.ThreadColors.Remove(Color);
                        }
                        this.lsvKolory.EndUpdate();

                        if (ColorsMove != null)
                        {
                            ColorsMove(this);
                        }
                    }

                }
                else
                {
                    // A copy goes after the target row, or after the last row when the drop lands
                    // on empty space.
                    this.lsvKolory.BeginUpdate();
                    Point ListViewCoordinates = this.lsvKolory.PointToClient(new Point(e.X, e.Y));
                    ListViewItem TargetItem = this.lsvKolory.GetItemAt(ListViewCoordinates.X, ListViewCoordinates.Y);
                    
                    int Index = 0;
                    if (TargetItem != null)
                    {
                        Index = TargetItem.Index + 1;
                    }
                    else
                    {
                        Index = this.lsvKolory.Items.Count;
                    }

                    // Each copy is inserted at the same Index, working from the last selected row
                    // back, so the copies keep their order in the source; Y then X at position k
                    // give X Y.
                    for (int i = DraggedItems.SourceListView.SelectedItems.Count - 1; i >= 0; i--)
                    {
                        ListViewItem DraggedItem = DraggedItems.SourceListView.SelectedItems[i];
                        
                        IxroVio.Threads.ThreadColor Color = ((ColorItem)DraggedItem).Color;
                        // A new object means the two palettes never share one ThreadColor.
                        IxroVio.Threads.ThreadColor Color2 = new IxroVio.Threads.ThreadColor(Color.Name, Color.PaletteName, Color.R, Color.G, Color.B);
                        AddColorToList(Index, Color2);
                        this.ThreadPalette.ThreadColors.Insert(Index, Color2);

                    }

                    this.lsvKolory.EndUpdate();

                    // A drop from another list counts as an addition, so ColorsAdd is raised
                    // rather than ColorsMove.
                    if (ColorsAdd != null)
                    {
                        ColorsAdd(this);
                    }

                }
            }
        }

        /// <summary>
        /// Obsługa zdarzenia "Nastąpiło 2 krotne kliknięcie na liście".
        /// </summary>
        /// <param name="sender">Nadawca zdarzenia.</param>
        /// <param name="e">Informacje związane ze zdarzeniem.</param>
        private void lsvKolory_DoubleClick(object sender, System.EventArgs e)
        {
            // SelectedColor is non-null only when exactly one row is selected.
            if ((SelectedColor != null) && (ColorDoubleClick != null))
            {
                ColorDoubleClick(this, SelectedColor);
            }
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the handler attached in the constructor; a new delegate for the same
                // method and target removes it.
                cmgr.ApplicationLanguageChange -= new ConfigEventHandler(OnLanguageChange);
            }
            if(disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The columns run name, palette, R, G, B, in the same order as the cells ColorItem fills;
        /// the 48x24 image size matches the bitmaps drawn for swatches, and AllowDrop lets the list
        /// act as a drop target.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lsvKolory = new System.Windows.Forms.ListView();
            this.chKolor = new System.Windows.Forms.ColumnHeader();
            this.chZestaw = new System.Windows.Forms.ColumnHeader();
            this.chR = new System.Windows.Forms.ColumnHeader();
            this.chG = new System.Windows.Forms.ColumnHeader();
            this.chB = new System.Windows.Forms.ColumnHeader();
            this.imlKolory = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // lsvKolory
            // 
            this.lsvKolory.AllowDrop = true;
            this.lsvKolory.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
                                                                                        this.chKolor,
                                                                                        this.chZestaw,
                                                                                        this.chR,
                                                                                        this.chG,
                                                                                        this.chB});
            this.lsvKolory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lsvKolory.FullRowSelect = true;
            this.lsvKolory.GridLines = true;
            this.lsvKolory.HideSelection = false;
            this.lsvKolory.Location = new System.Drawing.Point(0, 0);
            this.lsvKolory.Name = "lsvKolory";
            this.lsvKolory.Size = new System.Drawing.Size(616, 464);
            this.lsvKolory.SmallImageList = this.imlKolory;
            this.lsvKolory.TabIndex = 0;
            this.lsvKolory.UseCompatibleStateImageBehavior = false;
            this.lsvKolory.View = System.Windows.Forms.View.Details;
            this.lsvKolory.SelectedIndexChanged += new System.EventHandler(this.lsvKolory_SelectedIndexChanged);
            this.lsvKolory.DoubleClick += new System.EventHandler(this.lsvKolory_DoubleClick);
            this.lsvKolory.DragDrop += new System.Windows.Forms.DragEventHandler(this.lsvKolory_DragDrop);
            this.lsvKolory.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.lsvKolory_ItemDrag);
            this.lsvKolory.DragOver += new System.Windows.Forms.DragEventHandler(this.lsvKolory_DragOver);
            // 
            // chKolor
            // 
            this.chKolor.Text = "Kolor / Nazwa";
            this.chKolor.Width = 200;
            // 
            // chZestaw
            // 
            this.chZestaw.Text = "Zestaw";
            this.chZestaw.Width = 200;
            // 
            // chR
            // 
            this.chR.Text = "R";
            // 
            // chG
            // 
            this.chG.Text = "G";
            // 
            // chB
            // 
            this.chB.Text = "B";
            // 
            // imlKolory
            // 
            this.imlKolory.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.imlKolory.ImageSize = new System.Drawing.Size(48, 24);
            this.imlKolory.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ThreadPaletteEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lsvKolory);
            this.DoubleBuffered = true;
            this.Name = "ThreadPaletteEditControl";
            this.Size = new System.Drawing.Size(616, 464);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// The row keeps its ThreadColor, so selection and drag code can get back from a row to the
        /// palette object; its texts are set once, from the name, palette name and R, G and B
        /// values.
        /// </summary>
        private class ColorItem : ListViewItem
        {
            public IxroVio.Threads.ThreadColor Color;

            public ColorItem(IxroVio.Threads.ThreadColor color) : base()
            {
                this.Color = color;
                this.Text = color.Name;
                this.SubItems.Add(color.PaletteName);
                this.SubItems.Add(color.R.ToString());
                this.SubItems.Add(color.G.ToString());
                this.SubItems.Add(color.B.ToString());
            }
        }

        /// <summary>
        /// Being private, this type lets only this control's own lists create and recognise the
        /// payload.
        /// </summary>
        private class DragDropItem
        {
            public ListView SourceListView;
        }
    }
}
