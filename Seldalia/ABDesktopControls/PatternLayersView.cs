/*
 * Shows the layers of a Pattern as rows of a details list, each with a thumbnail from GetImage,
 * the layer name, an active flag and a type. Right-click, double-click and drag actions on those
 * rows become edits of fPattern.Layers. Setting Pattern rebuilds the rows and the image list
 * together, so row i, image i and layer i stay aligned, while RefreshLayer rewrites one row in
 * place when the layer count is unchanged. SetMenu decides which context-menu items show after
 * each selection change or edit. Each edit handler changes the pattern and the list before raising
 * its event, so hosts see the updated pattern; texts reload when ConfigManager raises
 * ApplicationLanguageChange.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using IxroVio.Patterns;
using CyneRa;

namespace ABDesktopControls
{
    public partial class PatternLayersView : UserControl
    {
        #region Events And Delegates
        /// <summary>
        /// Raised after the rows and fPattern.Layers have been reordered by a drop, but before the
        /// list's EndUpdate.
        /// </summary>
        public event LayerEventHandler LayerMove;
        public event LayerEventHandler LayerActivate;
        public event LayerEventHandler LayerDeactivate;
        public event LayerEventHandler LayerRemove;
        public event LayerEventHandler LayersMerge;
        public event LayerEventHandler LayerRasterize;
        /// <summary>
        /// The only event that carries a layer: the one under the first selected row, for the host
        /// to show its properties.
        /// </summary>
        public event LayerPropertiesEventHandler LayerShowProperties;
        #endregion

        #region Members
        /// <summary>
        /// Backing field of Pattern; null until a pattern is set, and every method that reads
        /// layers either checks it or runs only when the list has rows.
        /// </summary>
        private Pattern fPattern;
        private ConfigManager cmgr;
        private LocalizationManager lmgr;
        #endregion

        #region Constructor & Destructor
        public PatternLayersView()
        {
            // The designer controls must exist before LoadLanguage writes their texts.
            this.InitializeComponent();
            this.cmgr = ConfigManager.Instance;
            // Subscribed here and unsubscribed in Dispose, so the singleton does not keep calling
            // into a disposed control.
            this.cmgr.ApplicationLanguageChange += this.OnLanguageChange;
            this.lmgr = LocalizationManager.Instance;
            // At construction fPattern is still null, so only the column and menu texts change;
            // RefreshLayersLanguage does nothing yet.
            this.LoadLanguage();
        }
        #endregion

        #region Properties
        public Pattern Pattern
        {
            get { return this.fPattern; }
            set
            {
                // Any new value, including the same pattern or null, triggers a full rebuild of
                // rows, thumbnails and menu state.
                this.fPattern = value;
                this.ReloadLayers();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// The third argument of each GetValue call is the Polish fallback text used when the key
        /// has no translation.
        /// </summary>
        private void LoadLanguage()
        {
            this.chWarstwy.Text = this.lmgr.GetValue("DesktopControls", "LayerPreviewName", "Podgląd / Nazwa warstwy");
            this.chAktywna.Text = this.lmgr.GetValue("DesktopControls", "LayerActive", "Aktywna");
            this.chTyp.Text = this.lmgr.GetValue("DesktopControls", "LayerType", "Typ");

            this.aktywujToolStripMenuItem.Text = this.lmgr.GetValue("DesktopControls", "ActivateLayer", "Aktywuj");
            this.dezaktywujToolStripMenuItem.Text = this.lmgr.GetValue("DesktopControls", "DeactivateLayer", "Dezaktywuj");
            this.usunToolStripMenuItem.Text = this.lmgr.GetValue("DesktopControls", "DeleteLayer", "Usuń warstwę");
            this.rasteryzujToolStripMenuItem.Text = this.lmgr.GetValue("DesktopControls", "RasterizeLayer", "Rasteryzuj warstwę");
            this.polaczWarstwyToolStripMenuItem.Text = this.lmgr.GetValue("DesktopControls", "MergeLayers", "Połącz warstwy");
            this.wlasciwosciToolStripMenuItem.Text = this.lmgr.GetValue("DesktopControls", "LayerProperties", "Właściwości");

            // Row texts such as Yes/No and the type names are also localized, so existing rows are
            // rewritten too.
            this.RefreshLayersLanguage();
        }

        private void OnLanguageChange()
        {
            this.LoadLanguage();
        }

        /// <summary>
        /// The context menu is detached first and reattached only when the list has rows, so an
        /// empty list shows no menu at all.
        /// </summary>
        private void SetMenu()
        {
            this.ContextMenuStrip = null;

            if (this.listView.Items.Count > 0)
            {
                if (this.listView.SelectedItems.Count > 0)
                {
                    int index = this.listView.SelectedItems[0].Index;

                    // Guards against a selected row with no matching layer; in that case all
                    // per-layer items and separators are hidden.
                    if (index < this.fPattern.Layers.Count)
                    {
                        this.usunToolStripMenuItem.Visible = true;
                        this.wlasciwosciToolStripMenuItem.Visible = true;

                        // Rasterize is offered only for cell layers that are not already rasters.
                        if (fPattern.Layers[index] is CellPatternLayer && !(fPattern.Layers[index] is RasterPatternLayer))
                        {
                            this.rasteryzujToolStripMenuItem.Visible = true;
                        }
                        else
                        {
                            this.rasteryzujToolStripMenuItem.Visible = false;
                        }

                        this.toolStripSeparator1.Visible = true;
                        this.toolStripSeparator2.Visible = true;
                        this.toolStripSeparator3.Visible = true;

                        // Exactly one of Activate and Deactivate shows, the one that would change
                        // the layer's current state.
                        if (fPattern.Layers[index].Active)
                        {
                            this.aktywujToolStripMenuItem.Visible = false;
                            this.dezaktywujToolStripMenuItem.Visible = true;
                        }
                        else
                        {
                            this.aktywujToolStripMenuItem.Visible = true;
                            this.dezaktywujToolStripMenuItem.Visible = false;
                        }
                    }
                    else
                    {
                        this.aktywujToolStripMenuItem.Visible = false;
                        this.dezaktywujToolStripMenuItem.Visible = false;
                        this.usunToolStripMenuItem.Visible = false;
                        this.wlasciwosciToolStripMenuItem.Visible = false;
                        this.rasteryzujToolStripMenuItem.Visible = false;

                        this.toolStripSeparator1.Visible = false;
                        this.toolStripSeparator2.Visible = false;
                        this.toolStripSeparator3.Visible = false;
                    }
                }
                else
                {
                    // With rows but no selection only the merge item stays visible, since it acts
                    // on all layers and needs no selection.
                    this.aktywujToolStripMenuItem.Visible = false;
                    this.dezaktywujToolStripMenuItem.Visible = false;
                    this.usunToolStripMenuItem.Visible = false;
                    this.wlasciwosciToolStripMenuItem.Visible = false;
                    this.rasteryzujToolStripMenuItem.Visible = false;

                    this.toolStripSeparator1.Visible = false;
                    this.toolStripSeparator2.Visible = false;
                    this.toolStripSeparator3.Visible = false;
                }

                // The merge item is never hidden here, so whenever the menu is attached it offers
                // at least that item.
                this.ContextMenuStrip = this.layersContextMenuStrip;
            }
        }

        /// <summary>
        /// Rewrites the texts of existing rows without touching thumbnails; row i is filled from
        /// layer i, so the list must match the layer order.
        /// </summary>
        private void RefreshLayersLanguage()
        {
            if (fPattern != null)
            {
                this.listView.BeginUpdate();

                for (int i = 0; i < this.listView.Items.Count; i++)
                {
                    PatternLayer layer = fPattern.Layers[i];
                    ListViewItem listViewItem = this.listView.Items[i];

                    // Sub-item 0 is the item text itself, so after Clear the text is set again and
                    // the two columns are added back in order.
                    listViewItem.SubItems.Clear();

                    listViewItem.Text = layer.Name;
                    listViewItem.SubItems.Add(layer.Active ? this.lmgr.GetValue("Common", "Yes", "Tak") : this.lmgr.GetValue("Common", "No", "Nie"));

                    // A layer of none of the four listed types gets no type column text.
                    if (layer is RasterPatternLayer)
                    {
                        listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Raster", "Raster"));
                    }
                    else if (layer is TextPatternLayer)
                    {
                        listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Text", "Tekst"));
                    }
                    else if (layer is ShapePatternLayer)
                    {
                        listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Shape", "Kształt"));
                    }
                    else if (layer is ContoursPatternLayer)
                    {
                        listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Contours", "Kontury"));
                    }
                }

                this.listView.EndUpdate();
            }
        }

        /// <summary>
        /// Replaces the thumbnail at Index in the image list; the row keeps ImageIndex Index, so it
        /// picks up the new image without changes.
        /// </summary>
        private void RefreshLayer(int Index)
        {
            if (fPattern != null)
            {
                this.listView.BeginUpdate();

                PatternLayer layer = fPattern.Layers[Index];

                this.imageList.Images[Index] = GetImage(layer);

                ListViewItem listViewItem = this.listView.Items[Index];

                listViewItem.SubItems.Clear();

                listViewItem.Text = layer.Name;
                listViewItem.SubItems.Add(layer.Active ? this.lmgr.GetValue("Common", "Yes", "Tak") : this.lmgr.GetValue("Common", "No", "Nie"));

                if (layer is RasterPatternLayer)
                {
                    listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Raster", "Raster"));
                }
                else if (layer is TextPatternLayer)
                {
                    listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Text", "Tekst"));
                }
                else if (layer is ShapePatternLayer)
                {
                    listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Shape", "Kształt"));
                }
                else if (layer is ContoursPatternLayer)
                {
                    listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Contours", "Kontury"));
                }

                this.listView.EndUpdate();
            }
        }

        /// <summary>
        /// Clearing first means a null pattern leaves an empty list, and SetMenu then detaches the
        /// context menu.
        /// </summary>
        private void ReloadLayers()
        {
            this.listView.Items.Clear();
            this.imageList.Images.Clear();

            if (fPattern != null)
            {
                this.listView.BeginUpdate();

                for (int i = 0; i < fPattern.Layers.Count; i++)
                {
                    PatternLayer layer = fPattern.Layers[i];

                    // Images are added in layer order, so image i belongs to layer i and the row's
                    // ImageIndex can simply be i.
                    this.imageList.Images.Add(GetImage(layer));

                    ListViewItem listViewItem;

                    listViewItem = new ListViewItem(layer.Name);
                    listViewItem.SubItems.Add(layer.Active ? this.lmgr.GetValue("Common", "Yes", "Tak") : this.lmgr.GetValue("Common", "No", "Nie"));

                    if (layer is RasterPatternLayer)
                    {
                        listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Raster", "Raster"));
                    }
                    else if (layer is TextPatternLayer)
                    {
                        listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Text", "Tekst"));
                    }
                    else if (layer is ShapePatternLayer)
                    {
                        listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Shape", "Kształt"));
                    }
                    else if (layer is ContoursPatternLayer)
                    {
                        listViewItem.SubItems.Add(this.lmgr.GetValue("Common", "Contours", "Kontury"));
                    }

                    listViewItem.ImageIndex = i;

                    this.listView.Items.Add(listViewItem);
                }

                this.listView.EndUpdate();
            }

            SetMenu();
        }

        /// <summary>
        /// Builds a 64x48 thumbnail (the image list size) with the layer scaled to fit, its aspect
        /// kept, centred, and a black outline around the drawn area.
        /// </summary>
        private unsafe Bitmap GetImage(PatternLayer Layer)
        {
            int WIDTH = this.imageList.ImageSize.Width;
            int HEIGHT = this.imageList.ImageSize.Height;
            // A negative width or height is handled as a layer whose cell coordinates run below
            // zero, so sizes are taken as absolute values here.
            int SRC_WIDTH = Math.Abs(Layer.Width);
            int SRC_HEIGHT = Math.Abs(Layer.Height);

            Bitmap image = new Bitmap(WIDTH, HEIGHT);

            Graphics graphics = Graphics.FromImage(image);

            // High quality mode
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            int X = 0;
            int Y = 0;
            int WIDTH_ON_IMAGE = WIDTH;
            int HEIGHT_ON_IMAGE = HEIGHT;

            // Compares aspect ratios by cross-multiplying instead of dividing. For a 100x50 layer:
            // 100*48=4800 >= 64*50=3200, so it fills the width, height becomes 50*64/100=32 and
            // Y=(48-32)/2=8.
            if (SRC_WIDTH * HEIGHT >= WIDTH * SRC_HEIGHT)
            {
                X = 0;
                WIDTH_ON_IMAGE = WIDTH;
                HEIGHT_ON_IMAGE = SRC_HEIGHT * WIDTH / SRC_WIDTH;
                Y = (HEIGHT - HEIGHT_ON_IMAGE) / 2;
            }
            else
            {
                // Taller layers fill the height instead. For a 30x60 layer: width becomes
                // 30*48/60=24 and X=(64-24)/2=20.
                Y = 0;
                HEIGHT_ON_IMAGE = HEIGHT;
                WIDTH_ON_IMAGE = SRC_WIDTH * HEIGHT / SRC_HEIGHT;
                X = (WIDTH - WIDTH_ON_IMAGE) / 2;
            }

            int SRC_X;
            int SRC_Y;

            if (Layer.Width >= 0)
            {
                SRC_X = 0;
            }
            else
            {
                // Offset for reading cells: with Width -10, SRC_X is 10 and columns 0..9 are read
                // as cells -10..-1.
                SRC_X = SRC_WIDTH;
            }

            if (Layer.Height >= 0)
            {
                SRC_Y = 0;
            }
            else
            {
                SRC_Y = SRC_HEIGHT;
            }

            if (Layer is CellPatternLayer)
            {
                Rectangle destRect = new Rectangle(X, Y, WIDTH_ON_IMAGE, HEIGHT_ON_IMAGE);
                Rectangle srcRect = new Rectangle(0, 0, SRC_WIDTH, SRC_HEIGHT);

                // Lock the bitmap's bits.  
                Bitmap bigImage = new Bitmap(SRC_WIDTH, SRC_HEIGHT);

                // Format32bppArgb stores each pixel as four bytes in B, G, R, A order, which is
                // why index 0 gets blue and index 2 red below.
                BitmapData bigImageData = bigImage.LockBits(new Rectangle(0, 0, bigImage.Width, bigImage.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
                Int32 bigImageStride = bigImageData.Stride;
                System.IntPtr bigImageScan0 = bigImageData.Scan0;

                byte* bigImagePtrFirstPixel = (byte*)bigImageScan0;

                for (int targetY = 0; targetY < SRC_HEIGHT; targetY++)
                {
                    for (int targetX = 0; targetX < SRC_WIDTH; targetX++)
                    {
                        byte* currentPixel = bigImagePtrFirstPixel + (targetY * bigImageStride) + (targetX * 4);

                        // Cells are read at full size, one pixel per cell, and the full-size image
                        // is scaled down afterwards by DrawImage.
                        PaletteEntry entry = ((CellPatternLayer)Layer).PaletteEntry(targetX - SRC_X, targetY - SRC_Y);

                        if (entry != null)
                        {
                            if (Layer.Active)
                            {
                                currentPixel[0] = entry.ThreadColor.B;
                                currentPixel[1] = entry.ThreadColor.G;
                                currentPixel[2] = entry.ThreadColor.R;
                            }
                            else
                            {
                                // Inactive layers are drawn in gray as the plain average of the
                                // channels. Example: R=200, G=100, B=0 gives 100.
                                byte gray = (byte)((entry.ThreadColor.R + entry.ThreadColor.G + entry.ThreadColor.B) / 3);

                                currentPixel[0] = gray;
                                currentPixel[1] = gray;
                                currentPixel[2] = gray;
                            }
                            currentPixel[3] = 255;
                        }
                        else
                        {
                            // Cells with no palette entry become fully transparent, so the
                            // thumbnail background shows through.
                            currentPixel[0] = 255;
                            currentPixel[1] = 255;
                            currentPixel[2] = 255;
                            currentPixel[3] = 0;
                        }
                    }
                }

                bigImage.UnlockBits(bigImageData);

                // Nearest-neighbour interpolation keeps cell edges sharp when the cell image is
                // scaled into destRect.
                graphics.DrawImage(bigImage, destRect, srcRect, GraphicsUnit.Pixel);
                bigImage.Dispose();
            }
            else if (Layer is ContoursPatternLayer)
            {
                // Contours are drawn as vectors directly on the thumbnail, so their coordinates
                // are scaled by the same fit factors as the cell image.
                double ZOOM_X = (double)WIDTH_ON_IMAGE / SRC_WIDTH;
                double ZOOM_Y = (double)HEIGHT_ON_IMAGE / SRC_HEIGHT;

                ContoursPatternLayer contoursLayer = (ContoursPatternLayer)Layer;

                // Entries are drawn from last to first, so lower-index entries are painted on top.
                for (int entryIndex = contoursLayer.EntriesCount - 1; entryIndex >= 0; entryIndex--)
                {
                    ContoursEntry contoursEntry = contoursLayer.GetEntry(entryIndex);

                    if (contoursEntry != null)
                    {
                        // Color is a 1-based palette index; 0 or less means the entry has no color
                        // and is skipped.
                        if (contoursEntry.Color > 0)
                        {
                            PaletteEntry paletteEntry = fPattern.PaletteEntries[contoursEntry.Color - 1];

                            if (paletteEntry != null)
                            {
                                // Pen width scales LineHeight by the horizontal zoom and divides
                                // by 10. Example: LineHeight 10 at zoom 0.64 gives a 0.64-pixel
                                // pen.
                                float linePitch = (float)(contoursEntry.LineHeight * ZOOM_X / 10);

                                Pen pen;

                                if (contoursLayer.Active)
                                {
                                    pen = new Pen(Color.FromArgb(paletteEntry.ThreadColor.R, paletteEntry.ThreadColor.G, paletteEntry.ThreadColor.B), linePitch);
                                }
                                else
                                {
                                    byte gray = (byte)((paletteEntry.ThreadColor.R + paletteEntry.ThreadColor.G + paletteEntry.ThreadColor.B) / 3);

                                    pen = new Pen(Color.FromArgb(gray, gray, gray), linePitch);
                                }
                                pen.StartCap = LineCap.Round;
                                pen.EndCap = LineCap.Round;

                                // Adding SRC_X and SRC_Y shifts coordinates of negatively sized
                                // layers back to start at 0 before scaling.
                                graphics.DrawLine(pen, (float)(X + ((contoursEntry.X1 + SRC_X) * ZOOM_X)), (float)(Y + ((contoursEntry.Y1 + SRC_Y) * ZOOM_Y)), (float)(X + ((contoursEntry.X2 + SRC_X) * ZOOM_X)), (float)(Y + ((contoursEntry.Y2 + SRC_Y) * ZOOM_Y)));
                            }
                        }
                    }
                }
            }

            // Low Quality Mode
            graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            graphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighSpeed;
            graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

            // The width and height are reduced by one because DrawRectangle covers one pixel more
            // than the rectangle's size.
            Rectangle rcinfo = new Rectangle(X, Y, WIDTH_ON_IMAGE - 1, HEIGHT_ON_IMAGE - 1);
            // draw outline around image
            graphics.DrawRectangle(new Pen(Color.FromArgb(0, 0, 0)), rcinfo);
            graphics.Dispose();
            return image;
        }

        /// <summary>
        /// Runs only with a selection and raises LayerShowProperties only when a handler is
        /// attached; the layer is found by the selected row's index.
        /// </summary>
        private void ShowProperties()
        {
            if (this.listView.SelectedItems.Count > 0)
            {
                int index = this.listView.SelectedItems[0].Index;

                if (this.LayerShowProperties != null)
                {
                    this.LayerShowProperties(this, fPattern.Layers[index]);
                }
            }
        }
        #endregion

        #region Events
        private void listView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The payload is a fixed text marker rather than the item, so the drop handlers
            // recognize an internal reorder by comparing text.
            this.DoDragDrop("PatternLayersView_REORDER", DragDropEffects.Move);
        }

        private void listView_DragEnter(object sender, DragEventArgs e)
        {
            // Drops are refused unless the dragged text is exactly the reorder marker, so drags of
            // other data show no drop cursor.
            e.Effect = DragDropEffects.None;

            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                string text = (string)e.Data.GetData(DataFormats.Text);

                if (text == "PatternLayersView_REORDER")
                {
                    e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// Refuses a drop while the pointer is over empty space or over the dragged row itself, and
        /// scrolls the hovered row into view.
        /// </summary>
        private void listView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.None;

            if (e.Data.GetDataPresent(DataFormats.Text))
            {
                string text = (string)e.Data.GetData(DataFormats.Text);

                if (text == "PatternLayersView_REORDER")
                {
                    Point pt = this.listView.PointToClient(new Point(e.X, e.Y));
                    ListViewItem destinationItem = this.listView.GetItemAt(pt.X, pt.Y);

                    if (destinationItem != null)
                    {
                        destinationItem.EnsureVisible();
                        e.Effect = DragDropEffects.Move;

                        foreach (ListViewItem source in this.listView.SelectedItems)
                        {
                            if (source.Index == destinationItem.Index)
                            {
                                e.Effect = DragDropEffects.None;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the current selection as the dragged rows, because the drag payload carries only
        /// the marker text.
        /// </summary>
        private void listView_DragDrop(object sender, DragEventArgs e)
        {
            if (this.listView.SelectedItems.Count > 0)
            {
                Point pt = this.listView.PointToClient(new Point(e.X, e.Y));
                ListViewItem destinationItem = this.listView.GetItemAt(pt.X, pt.Y);

                if (destinationItem != null)
                {
                    this.listView.BeginUpdate();

                    // Walks the selection backwards; with MultiSelect off there is at most one
                    // row, and each row is moved in the list and in fPattern.Layers together so
                    // both orders stay equal.
                    for (int i = this.listView.SelectedItems.Count - 1; i >= 0; i--)
                    {
                        ListViewItem source = this.listView.SelectedItems[i];

                        int idest = destinationItem.Index;
                        int isource = source.Index;

                        PatternLayer layer = fPattern.Layers[isource];

                        this.listView.Items.Remove(source);
                        // The layer is removed by index; the reference read just above is what
                        // gets reinserted.
                        fPattern.Layers.Remove(isource);

                        // The item takes the target's old index: after the removal the target has
                        // moved up by one when the source was above it, so the item lands after it.
                        // Example: moving 1 onto 3 removes 1, the target moves to 2, and the item
                        // is reinserted at 3. The index is the one read before the removal, since
                        // Mono renumbers the items only at EndUpdate. The moved item keeps its own
                        // ImageIndex until LayerMove's handler reloads the list.
                        this.listView.Items.Insert(idest, source);
                        fPattern.Layers.Insert(idest, layer);
                    }

                    // The handler is raised inside BeginUpdate, so it runs before the list
                    // repaints.
                    if (this.LayerMove != null)
                    {
                        this.LayerMove(this);
                    }

                    this.listView.EndUpdate();
                }
            }
        }

        private void listView_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.SetMenu();
        }

        /// <summary>
        /// Sets the selected layer active, redraws its row in color, then lets SetMenu swap
        /// Activate for Deactivate before notifying the host.
        /// </summary>
        private void aktywujToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count > 0)
            {
                int index = this.listView.SelectedItems[0].Index;

                fPattern.Layers[index].Active = true;

                this.RefreshLayer(index);
                this.SetMenu();

                if (this.LayerActivate != null)
                {
                    this.LayerActivate(this);
                }
            }
        }

        private void dezaktywujToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count > 0)
            {
                int index = this.listView.SelectedItems[0].Index;

                // The same steps as activation; RefreshLayer redraws the thumbnail in gray because
                // GetImage checks Active.
                fPattern.Layers[index].Active = false;

                this.RefreshLayer(index);
                this.SetMenu();

                if (this.LayerDeactivate != null)
                {
                    this.LayerDeactivate(this);
                }
            }
        }

        private void usunToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count > 0)
            {
                // The selected index is read only after the user confirms the removal.
                if (MessageBox.Show(this.lmgr.GetValue("CommonMessages", "LayerRemoveQuestion", "Czy na pewno usunąć wybraną warstwę ?"), "Seldalia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    int index = this.listView.SelectedItems[0].Index;

                    fPattern.Layers.Remove(index);
                    // A full reload is needed because removing a layer shifts every later row,
                    // image and ImageIndex by one.
                    this.ReloadLayers();

                    if (this.LayerRemove != null)
                    {
                        this.LayerRemove(this);
                    }
                }
            }
        }

        private void połączWarstwyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Asks once for all layers; no selection is needed.
            if (MessageBox.Show(this.lmgr.GetValue("CommonMessages", "LayerMergeQuestion", "Czy na pewno połączyć wszystkie warstwy ?"), "Seldalia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The merged raster covers the whole pattern and is named "Auto".
                RasterPatternLayer newLayer = new RasterPatternLayer("Auto", fPattern.Width, fPattern.Height);

                fPattern.Layers.Add(newLayer);

                for (int y = 0; y < fPattern.Height; y++)
                {
                    for (int x = 0; x < fPattern.Width; x++)
                    {
                        // Each cell is copied from the pattern's own indexer, whose value for a
                        // position comes from the pattern's layers.
                        newLayer[x, y] = fPattern[x, y];
                    }
                }

                bool areContoursOnAnyLayer = false;

                // Stops at the first active contours layer; only active contours layers take part
                // in the merge.
                for (int i = 0; i < fPattern.Layers.Count && !areContoursOnAnyLayer; i++)
                {
                    if (fPattern.Layers[i].Active && fPattern.Layers[i] is ContoursPatternLayer)
                    {
                        areContoursOnAnyLayer = true;
                    }
                }
                if (areContoursOnAnyLayer)
                {
                    ContoursPatternLayer contoursNewLayer = new ContoursPatternLayer("Auto 2");

                    fPattern.Layers.Add(contoursNewLayer);

                    contoursNewLayer.Width = fPattern.Width;
                    contoursNewLayer.Height = fPattern.Height;

                    for (int i = 0; i < fPattern.Layers.Count; i++)
                    {
                        if (fPattern.Layers[i].Active && fPattern.Layers[i] is ContoursPatternLayer)
                        {
                            ContoursPatternLayer currLayer = (ContoursPatternLayer)fPattern.Layers[i];

                            for (int j = 0; j < currLayer.EntriesCount; j++)
                            {
                                // Each entry comes from GetEntryTrimmedToPattern; entries for
                                // which it returns null are skipped.
                                ContoursEntry currEntry = currLayer.GetEntryTrimmedToPattern(j);

                                if (currEntry != null)
                                {
                                    contoursNewLayer.InsertEntry(contoursNewLayer.EntriesCount, currEntry);
                                }
                            }
                        }
                    }

                    // A contours layer with no entries is dropped again; the removal of index 0
                    // relies on Add having placed it there.
                    if (contoursNewLayer.EntriesCount == 0)
                    {
                        fPattern.Layers.Remove(0);
                    }
                }

                // Only the new layers are kept: the merged raster, and the merged contours above it
                // when they were kept.
                for (int i = fPattern.Layers.Count - 1; i >= (fPattern.Layers[0] is ContoursPatternLayer ? 2 : 1); i--)
                {
                    // Removes from the end so lower indices stay valid. Example: with the contours
                    // layer at 0 and the raster at 1, a count of 5 removes 4, 3 and 2.
                    fPattern.Layers.Remove(i);
                }

                // A full reload is needed because the layer count and order have changed.
                this.ReloadLayers();

                if (this.LayersMerge != null)
                {
                    this.LayersMerge(this);
                }
            }
        }

        /// <summary>
        /// Turns a non-raster cell layer into a raster layer with the same cells, name, position
        /// and active state.
        /// </summary>
        private void rasteryzujToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.listView.SelectedItems.Count > 0)
            {
                int index = this.listView.SelectedItems[0].Index;

                PatternLayer layer = fPattern.Layers[index];

                // The type test comes before the dialog, so the question is asked only when the
                // layer can be rasterized.
                if (layer is CellPatternLayer && !(layer is RasterPatternLayer) && MessageBox.Show(this.lmgr.GetValue("CommonMessages", "LayerRasterizeQuestion", "Czy na pewno zamienić wybraną warstwę na raster ?"), "Seldalia", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    int CURRENT_X = 0;
                    int CURRENT_Y = 0;
                    int CURRENT_WIDTH = 0;
                    int CURRENT_HEIGHT = 0;
                    int SRC_X = 0;
                    int SRC_Y = 0;

                    if (layer.Width >= 0)
                    {
                        SRC_X = 0;
                        CURRENT_X = layer.X;
                        CURRENT_WIDTH = layer.Width;
                    }
                    else
                    {
                        // For negative sizes the raster starts at the far edge. Example: X=10,
                        // Width=-5 gives CURRENT_X=5, CURRENT_WIDTH=5, and columns 0..4 read cells
                        // -5..-1.
                        SRC_X = -layer.Width;
                        CURRENT_X = layer.X + layer.Width;
                        CURRENT_WIDTH = -layer.Width;
                    }

                    if (layer.Height >= 0)
                    {
                        SRC_Y = 0;
                        CURRENT_Y = layer.Y;
                        CURRENT_HEIGHT = layer.Height;
                    }
                    else
                    {
                        SRC_Y = -layer.Height;
                        CURRENT_Y = layer.Y + layer.Height;
                        CURRENT_HEIGHT = -layer.Height;
                    }

                    RasterPatternLayer rasterLayer = new RasterPatternLayer(layer.Name, CURRENT_WIDTH, CURRENT_HEIGHT);

                    rasterLayer.SetPosition(CURRENT_X, CURRENT_Y);
                    rasterLayer.Active = layer.Active;

                    // Inserting the raster at index pushes the old layer to index+1, which is
                    // removed after the cells are copied.
                    fPattern.Layers.Insert(index, rasterLayer);

                    for (int y = 0; y < CURRENT_HEIGHT; y++)
                    {
                        for (int x = 0; x < CURRENT_WIDTH; x++)
                        {
                            rasterLayer[x, y] = ((CellPatternLayer)layer)[x - SRC_X, y - SRC_Y];
                        }
                    }

                    fPattern.Layers.Remove(index + 1);

                    // The layer count is unchanged, so refreshing just this row keeps rows and
                    // images aligned.
                    this.RefreshLayer(index);

                    if (this.LayerRasterize != null)
                    {
                        this.LayerRasterize(this);
                    }
                }
            }
        }

        private void wlasciwosciToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.ShowProperties();
        }

        /// <summary>
        /// A double-click anywhere in the list opens the properties of the selected row, as the
        /// context-menu item does.
        /// </summary>
        private void listView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.ShowProperties();
        }
        #endregion
    }
}
