/*
 * Shows a grid pattern in a control that can scroll and zoom. Each cell is drawn as a bitmap from
 * the symbol renderer, followed by contour lines from active contour layers, a thin and a thick
 * grid, and dashed outlines for the selected layer and the selection. The cell size is 10 pixels
 * times the zoom factor. That one cell size drives the renderer's symbol size, the cached grid
 * paths, the scroll extent and the mouse-to-cell conversion, so the Zoom and Pattern setters
 * refresh all of them together. When the client area is larger than the pattern, the pattern is
 * centred, and painting, partial invalidation and mouse handling all add the same half-difference
 * offset to the scroll position. Mouse events are converted to cell coordinates clamped to the
 * pattern and raised as cell events, and left or right drags raise CellClick once for each newly
 * entered cell.
 */
#region using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using IxroVio;
using IxroVio.Patterns;
using ABPatternDrawing;

#endregion using

namespace ABDesktopControls
{
    public class PatternView : System.Windows.Forms.UserControl
    {

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Cell size in pixels, recomputed by Zoom as (int)(10 * zoom), so zoom 1.0 gives 10 by 10
        /// and zoom 1.25 truncates to 12.
        /// </summary>
        private int CellHeight = 10;
        private int CellWidth = 10;
        /// <summary>
        /// Cell last reported through CellClick, so that a drag raises CellClick only when the
        /// pointer enters a different cell.
        /// </summary>
        private int lastcx, lastcy;
        /// <summary>
        /// Stored layer index, where -1 means no layer; the SelectedLayer getter also reports -1
        /// when this index is no longer below the layer count.
        /// </summary>
        private int fSelectedLayer = -1;
        /// <summary>
        /// Selection in cell units rather than pixels; width and height may be negative and are
        /// normalised when drawn.
        /// </summary>
        private Rectangle fSelection = new Rectangle(0,0,0,0);
        /// <summary>
        /// Zoom factor that multiplies the base 10-pixel cell and the pen widths of grid, contours
        /// and outlines.
        /// </summary>
        private float fZoom = 1.0f;

        private bool fShowSelectedLayer = false;

        public event ABDesktopControls.CellEventHandler CellClick;
        public event ABDesktopControls.CellEventHandler CellMouseUp;
        public event ABDesktopControls.CellEventHandler CellMouseMove;
        public event ABDesktopControls.CellEventHandler CellMouseDown;

        private IxroVio.Patterns.Pattern fPattern = null;

        /// <summary>
        /// Thin grid with one line on every cell boundary, rebuilt by SetGridDisplay in pattern
        /// pixel coordinates whenever the pattern or the cell size changes.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath spath;
        /// <summary>
        /// Thick grid with every tenth boundary plus the outer border, built and drawn alongside
        /// the thin grid.
        /// </summary>
        private System.Drawing.Drawing2D.GraphicsPath spath2;

        /// <summary>
        /// Supplies the bitmap for each cell value; its symbol size is kept equal to CellWidth and
        /// CellHeight so the bitmaps tile the grid exactly.
        /// </summary>
        private ABPatternDrawing.SymbolRenderer renderer;

        public PatternView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // User painting with double buffering and all painting in the paint message avoids
            // flicker; ResizeRedraw repaints on resize, which the centring offset depends on.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            renderer = new ABPatternDrawing.SymbolRenderer(ABPatternDrawing.RendererStyle.Pattern);
            // Must match the initial 10-pixel cell size; Zoom updates it again whenever the cell
            // size changes.
            renderer.SetSymbolSize(CellWidth,CellHeight);
            spath = new GraphicsPath();
            spath2 = new GraphicsPath();
            AutoScroll = true;
        }

        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
                // Both grid paths are created in the constructor and belong only to this control,
                // so they are released here with the designer components.
                spath.Dispose();
                spath2.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PatternView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Name = "PatternView";
            this.Size = new System.Drawing.Size(101, 70);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PatternView_Paint);
            this.ResumeLayout(false);
        }
        #endregion
    	
        [Category("Framework"),
        Description("The IxroVio pattern to render in the control."),
        DefaultValue(null)]
        public IxroVio.Patterns.Pattern Pattern
        {
            get
            {
                return fPattern;
            }
            set
            {
                // Any previous layer selection is dropped because its index may not exist in the
                // new pattern.
                fPattern = value;
                fSelectedLayer = -1;
                Invalidate();
                // With a null pattern the grid paths and renderer keep their old contents; Paint
                // and the mouse handlers check fPattern before using them.
                if (fPattern != null)
                {
                    SetGridDisplay();
                    renderer.Pattern = fPattern;
                }
                // Runs for null too, where it shrinks the scroll extent to zero.
                SetAutoScrollMinSize();
            }

        }

        [Category("Framework"),
        Description("The rendering mode used to render the pattern in the control"),
        DefaultValue(IxroVio.ABPatternRenderMode.ColorsAndSymbols)]
        public IxroVio.ABPatternRenderMode RenderMode
        {
            get
            {
                return renderer.RenderMode;
            }
            set
            {
                // Refresh repaints at once, and only when the mode actually changes.
                if (value != renderer.RenderMode)
                {
                    renderer.RenderMode = value;
                    Refresh();
                }
            }
        }

        [Category("Framework"),
        Description("The zoom level of the viewer in percentage"),
        DefaultValue(1.0)]
        public float Zoom
        {
            get
            {
                return fZoom;
            }
            set
            {
                if (value != fZoom)
                {
                    // The stored factor changes even if the truncated cell size does not, so pen
                    // widths still follow it.
                    fZoom = value;
                    int oldcw = CellWidth;
                    int oldch = CellHeight;
                    CellWidth = (int)(10 * fZoom);
                    CellHeight = (int)(10 * fZoom);
                    
                    // Zoom 1.01 and 1.05 both give 10-pixel cells, so neither the renderer nor the
                    // grid paths need rebuilding between them.
                    if(oldcw != CellWidth || oldch != CellHeight)
                    {
                        renderer.SetSymbolSize(CellWidth,CellHeight);
                        // Without a pattern the grid is built when one is assigned.
                        if (fPattern != null)
                        {
                            SetGridDisplay();
                        }
                    }
                    Invalidate();
                    // The scroll extent grows and shrinks with the cell size so that scrolling
                    // covers the whole zoomed pattern.
                    SetAutoScrollMinSize();
                }
            }
        }

        [Category("Framework"),
        Description("The area of the pattern that is currently selected. Always given by the bounding rectangle."),
        DefaultValue(null)]
        public Rectangle Selection
        {
            get
            {
                return fSelection;
            }
            set
            {
                // Setting the selection does not repaint; the new rectangle appears after the next
                // Invalidate or RepaintCell covering it.
                fSelection = value;
            }
        }

        [Category("Framework"),
        Description("The index of the currently selected layer"),
        DefaultValue(-1)]
        public int SelectedLayer
        {
            get
            {
                if (fPattern != null)
                {
                    // Guards against a stored index left beyond the layer list, for example after
                    // layers are removed from the pattern.
                    if (fSelectedLayer < Pattern.Layers.Count)
                        return fSelectedLayer;
                    else
                        return -1;
                }
                else
                    return -1;
            }
            set
            {
                // Out-of-range values, including -1, are ignored, so only assigning a Pattern
                // clears the selection back to -1.
                if ((fPattern != null) && ((value >= 0) && (value < fPattern.Layers.Count)))
                {
                    fSelectedLayer = value;
                    Invalidate();
                }
            }
        }

        [Category("Framework"),
        Description("Is the current layer shown during display"),
        DefaultValue(false)]
        public bool ShowSelectedLayer
        {
            get
            {
                return fShowSelectedLayer;
            }
            set
            {
                fShowSelectedLayer = value;
                // Without a pattern nothing is painted, so no repaint is requested.
                if (fPattern != null)
                {
                    Invalidate();
                }
            }
        }

        private void SetAutoScrollMinSize()
        {
            if (fPattern != null)
            {
                // The extra pixel leaves room for the last grid line: a 20 by 10 pattern at
                // 10-pixel cells needs 201 by 101 pixels.
                AutoScrollMinSize = new Size(fPattern.Width * CellWidth + 1, fPattern.Height * CellHeight + 1);
            }
            else
                AutoScrollMinSize = new Size(0, 0);
        }


        /// <summary>
        /// Needs a non-null fPattern. Coordinates start at the pattern origin; Paint shifts them by
        /// scroll position and centring through its transform.
        /// </summary>
        private void SetGridDisplay()
        {
            spath.Reset();
            spath2.Reset();
            // Uses <= so a pattern 10 cells high gets 11 horizontal lines, closing both the top
            // and bottom edges.
            for (int i = 0; i <= fPattern.Height; i ++)
            {
                spath.AddLine(0,i*CellHeight,fPattern.Width*CellWidth,i*CellHeight);
                spath.CloseFigure();
            }

            for (int i = 0; i <= fPattern.Width; i ++)
            {
                spath.AddLine(i*CellWidth,0,i*CellWidth,fPattern.Height*CellHeight);
                spath.CloseFigure();
            }

            // Thick lines fall on every tenth boundary counted from the origin; for a width of 25
            // they are at 0, 10 and 20.
            for (int i = 0; i <= fPattern.Height; i += 10)
            {
                spath2.AddLine(0,i*CellHeight,fPattern.Width*CellWidth,i*CellHeight);
                spath2.CloseFigure();
            }

            for (int i = 0; i <= fPattern.Width; i += 10)
            {
                spath2.AddLine(i*CellWidth,0,i*CellWidth,fPattern.Height*CellHeight);
                spath2.CloseFigure();
            }

            // The border rectangle adds the outer edge when a side is not a multiple of ten, such
            // as the right edge at 25 in that example.
            spath2.AddRectangle(new Rectangle(0,0,fPattern.Width*CellWidth,fPattern.Height*CellHeight));
        }

        #region PaletteControl Methods
        /// <summary>
        /// Repaints the inclusive cell block from (X1,Y1) to (X2,Y2). Nothing happens without a
        /// pattern, if either corner lies outside it, or if the second corner is above or left of
        /// the first.
        /// </summary>
        public void RepaintCell(int X1, int Y1, int X2, int Y2)
        {
            if (fPattern != null)
            {
                if ((X1 >= 0) && (X1 < fPattern.Width) && (Y1 >= 0) && (Y1 < fPattern.Height))
                {
                    if ((X2 >= 0) && (X2 < fPattern.Width) && (Y2 >= 0) && (Y2 < fPattern.Height))
                    {
                        if ((X2 >= X1) && (Y2 >= Y1))
                        {
                            int idisplx = 0;
                            // Same centring offset as Paint, so the invalidated pixels line up
                            // with where the cells are drawn.
                            if (ClientSize.Width > AutoScrollMinSize.Width)
                            {
                                idisplx = (ClientSize.Width - AutoScrollMinSize.Width) / 2;
                            }

                            int idisply = 0;
                            if (ClientSize.Height > AutoScrollMinSize.Height)
                            {
                                idisply = (ClientSize.Height - AutoScrollMinSize.Height) / 2;
                            }
                            // Cells (2,3) to (4,3) at 10-pixel cells, unscrolled and uncentred,
                            // give a rectangle at (20,30) that is 30 wide and 10 high.
                            Invalidate(new Rectangle(X1 *CellWidth+AutoScrollPosition.X+idisplx,Y1 *CellHeight+AutoScrollPosition.Y+idisply,(X2 - X1 + 1) *CellWidth, (Y2 - Y1 + 1) * CellHeight));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Draws in layers from bottom to top: cell bitmaps, contour lines, grid, selected-layer
        /// outline, then selection. Only the cells inside the clip rectangle are rendered.
        /// </summary>
        private void PatternView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (fPattern != null)
            {
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

                int idisplx = 0;
                // When the client is wider than the scroll extent, the pattern is centred: a
                // 301-pixel client and a 201-pixel extent give an offset of 50.
                if (ClientSize.Width > AutoScrollMinSize.Width)
                {
                    idisplx = (ClientSize.Width - AutoScrollMinSize.Width) / 2;
                }

                int idisply = 0;
                if (ClientSize.Height > AutoScrollMinSize.Height)
                {
                    idisply = (ClientSize.Height - AutoScrollMinSize.Height) / 2;
                }

                // Clips to the centred area so nothing is drawn in the margins around the pattern.
                Rectangle cliprect = new Rectangle(idisplx,idisply,ClientSize.Width - 2*idisplx,ClientSize.Height - 2*idisply);
                e.Graphics.SetClip(cliprect);

                System.Drawing.Drawing2D.Matrix mat = new System.Drawing.Drawing2D.Matrix();
                // After this transform, everything below draws in pattern pixel coordinates, where
                // cell (x,y) starts at x*CellWidth, y*CellHeight.
                mat.Translate(AutoScrollPosition.X+idisplx,AutoScrollPosition.Y+idisply);
                e.Graphics.Transform = mat;
                mat.Dispose();
                //Calculate the rectangle of the pattern that should be repainted:
                int sx = (int)(((float)e.ClipRectangle.Left - AutoScrollPosition.X - idisplx)/CellWidth);
                int sy = (int)(((float)e.ClipRectangle.Top - AutoScrollPosition.Y - idisply)/CellHeight);
                int ex = (int)(((float)e.ClipRectangle.Left + e.ClipRectangle.Width - AutoScrollPosition.X - idisplx)/CellWidth);
                int ey = (int)(((float)e.ClipRectangle.Top + e.ClipRectangle.Height - AutoScrollPosition.Y - idisply)/CellHeight);

                if (sx < 0)
                    sx = 0;
                if (sy < 0)
                    sy = 0;

                // Clamping keeps the loops inside the pattern even when the damaged area reaches
                // into the margins or beyond the last cell.
                if (ex > fPattern.Width - 1)
                    ex = fPattern.Width-1;
                if (ey > fPattern.Height - 1)
                    ey = fPattern.Height-1;

                for (int y = sy; y <= ey; y ++)
                {
                    for (int x = sx; x <= ex; x ++)
                    {
                        // The pattern indexer gives the cell value, and the renderer turns it into
                        // a bitmap of the current symbol size and render mode.
                        e.Graphics.DrawImage(renderer.GetSymbolBitmap(fPattern[x,y]),x*CellWidth,y*CellHeight);
                    }
                }
                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                // Layers and their entries are walked from last to first, so lower indices are
                // drawn later and end up on top.
                for (int i = fPattern.Layers.Count - 1; i >=0; i--)
                {
                    if ((fPattern.Layers[i].Active) && ((fPattern.Layers[i] is ContoursPatternLayer)))
                    {
                        ContoursPatternLayer cpl = (ContoursPatternLayer)fPattern.Layers[i];
                        for (int j = cpl.EntriesCount - 1; j >= 0; j--)
                        {
                            ContoursEntry ce = cpl.GetEntryTrimmedToPattern(j);
                            // Colour 0 means the entry has no colour; other values index the
                            // palette one-based, so colour 1 is PaletteEntries[0].
                            if (ce != null && ce.Color > 0)
                            {
                                PaletteEntry pe = fPattern.PaletteEntries[ce.Color - 1];
                                if (pe != null)
                                {
                                    Pen pend;
                                    // In the black-and-white symbol mode contours ignore the
                                    // thread colour and are drawn in black.
                                    if (RenderMode != ABPatternRenderMode.SymbolsOnlyBW)
                                    {
                                        pend = new Pen(Color.FromArgb(pe.ThreadColor.R,pe.ThreadColor.G,pe.ThreadColor.B),(float)ce.LineHeight*fZoom);
                                    }
                                    else
                                    {
                                        pend = new Pen(Color.FromArgb(0,0,0),(float)ce.LineHeight*fZoom);
                                    }
                                    pend.StartCap = LineCap.Round;
                                    pend.EndCap = LineCap.Round;
                                    // Contour endpoints are in cell units and scaled by the cell
                                    // size, so an endpoint of 2 lies on the boundary between cells
                                    // 1 and 2.
                                    e.Graphics.DrawLine(pend,(float)(ce.X1*CellWidth),(float)(ce.Y1*CellHeight),(float)(ce.X2*CellWidth),(float)(ce.Y2*CellHeight));
                                    pend.Dispose();
                                }
                            }
                        }
                    }
                }

                e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;

                // The grid is drawn after symbols and contours so it stays visible on top.
                // Simulation skips both grid paths.
                if (RenderMode != ABPatternRenderMode.Simulation)
                {
                    Pen p = new Pen(Color.FromArgb(0,0,0),1 * fZoom);
                    e.Graphics.DrawPath(p,spath);
                    p.Dispose();

                    Pen p2 = new Pen(Color.FromArgb(0,0,0),3 * fZoom);
                    e.Graphics.DrawPath(p2,spath2);
                    p2.Dispose();
                }

                if (fShowSelectedLayer)
                {
                    // Reads the property rather than the field, so a stored index past the layer
                    // list is treated as no selection.
                    if (SelectedLayer >= 0)
                    {
                        PatternLayer pl = fPattern.Layers[SelectedLayer];

                        Pen lp = new Pen(Color.FromArgb(255,0,0),4 * fZoom);
                        lp.DashStyle = DashStyle.Dash;
                        lp.DashCap = DashCap.Round;

                        float rx = 0,ry = 0;

                        float rw = 0, rh = 0;

                        // A negative extent is normalised: X 5 with Width -3 starts the outline at
                        // cell 2 and makes it 3 cells wide.
                        if (pl.Width >= 0)
                        {
                            rx = pl.X * CellWidth;
                            rw = pl.Width * CellWidth;
                        }
                        else
                        {
                            rx = (pl.X + pl.Width) * CellWidth;
                            rw = -pl.Width * CellWidth;
                        }

                        if (pl.Height >= 0)
                        {
                            ry = pl.Y * CellHeight;
                            rh = pl.Height * CellHeight;
                        }
                        else
                        {
                            ry = (pl.Y + pl.Height) * CellHeight;
                            rh = -pl.Height * CellWidth;
                        }

                        e.Graphics.DrawRectangle(lp,rx,ry,rw,rh);
                        lp.Dispose();
                    }
                
                }

                // A selection with zero width or height draws nothing; otherwise it is outlined
                // with a green dashed pen using the same normalisation.
                if ((fSelection.Width != 0) && (fSelection.Height != 0))
                {
                    Pen lp = new Pen(Color.FromArgb(0,255,0),4 * fZoom);
                    lp.DashStyle = DashStyle.Dash;
                    lp.DashCap = DashCap.Round;

                    float rx = 0,ry = 0;

                    float rw = 0, rh = 0;

                    if (fSelection.Width >= 0)
                    {
                        rx = fSelection.X * CellWidth;
                        rw = fSelection.Width * CellWidth;
                    }
                    else
                    {
                        rx = (fSelection.X + fSelection.Width) * CellWidth;
                        rw = -fSelection.Width * CellWidth;
                    }

                    if (fSelection.Height >= 0)
                    {
                        ry = fSelection.Y * CellHeight;
                        rh = fSelection.Height * CellHeight;
                    }
                    else
                    {
                        ry = (fSelection.Y + fSelection.Height) * CellHeight;
                        rh = -fSelection.Height * CellWidth;
                    }

                    e.Graphics.DrawRectangle(lp,rx,ry,rw,rh);
                    lp.Dispose();
                }
            }
        }

        /// <summary>
        /// Raises CellClick with cell coordinates, and only when a handler is attached.
        /// </summary>
        private void OnCellClick(int X, int Y, System.Windows.Forms.MouseButtons Button)
        {
            if (CellClick != null)
            {
                CellClick(this, X, Y, Button);
            }
        }
        private void OnCellMouseDown(int X, int Y, System.Windows.Forms.MouseButtons Button)
        {
            if (CellMouseDown != null)
            {
                CellMouseDown(this, X, Y, Button);
            }
        }
        private void OnCellMouseMove(int X, int Y, System.Windows.Forms.MouseButtons Button)
        {
            if (CellMouseMove != null)
            {
                CellMouseMove(this, X, Y, Button);
            }
        }
        private void OnCellMouseUp(int X, int Y, System.Windows.Forms.MouseButtons Button)
        {
            if (CellMouseUp != null)
            {
                CellMouseUp(this, X, Y, Button);
            }
        }

        /// <summary>
        /// Maps a client point to a clamped cell and raises CellClick. With reset true it always
        /// fires; otherwise it fires only when the cell differs from the last one reported.
        /// </summary>
        private void DoCellClick(int x, int y, System.Windows.Forms.MouseButtons Button, bool reset)
        {
            if (fPattern != null)
            {
                // Combines scroll position and centring into a single offset that is subtracted
                // from the mouse coordinates.
                int idisplx = AutoScrollPosition.X;
                if (ClientSize.Width > AutoScrollMinSize.Width)
                {
                    idisplx = AutoScrollPosition.X + (ClientSize.Width - AutoScrollMinSize.Width) / 2;
                }

                int idisply = AutoScrollPosition.Y;
                if (ClientSize.Height > AutoScrollMinSize.Height)
                {
                    idisply = AutoScrollPosition.Y + (ClientSize.Height - AutoScrollMinSize.Height) / 2;
                }
                int cx,cy;
                // Integer division truncates toward zero, so x 7 pixels left of the pattern gives
                // -7/10 = 0, and any point outside is clamped to the nearest edge cell.
                cx = (x-idisplx)/CellWidth;
                cy = (y-idisply)/CellHeight;
                if (cx < 0) cx = 0;
                if (cx > fPattern.Width - 1) cx = fPattern.Width-1;
                if (cy < 0) cy = 0;
                if (cy > fPattern.Height - 1) cy = fPattern.Height-1;
                // A press always reports its cell and starts a new drag, even when that cell
                // equals the last one reported.
                if (reset)
                {
                    lastcx = cx;
                    lastcy = cy;
                    OnCellClick(cx, cy, Button);
                }
                else if ((lastcx != cx) || (lastcy != cy))
                {
                    lastcx = cx;
                    lastcy = cy;
                    OnCellClick(cx, cy, Button);
                }
            }
        }

        /// <summary>
        /// Uses the same offset and clamping as DoCellClick, so a release outside the pattern still
        /// reports an edge cell.
        /// </summary>
        private void DoMouseUp(int x, int y, System.Windows.Forms.MouseButtons Button)
        {
            if (fPattern != null)
            {
                int idisplx = AutoScrollPosition.X;
                if (ClientSize.Width > AutoScrollMinSize.Width)
                {
                    idisplx = AutoScrollPosition.X + (ClientSize.Width - AutoScrollMinSize.Width) / 2;
                }

                int idisply = AutoScrollPosition.Y;
                if (ClientSize.Height > AutoScrollMinSize.Height)
                {
                    idisply = AutoScrollPosition.Y + (ClientSize.Height - AutoScrollMinSize.Height) / 2;
                }
                int cx,cy;
                cx = (x-idisplx)/CellWidth;
                cy = (y-idisply)/CellHeight;
                if (cx < 0) cx = 0;
                if (cx > fPattern.Width - 1) cx = fPattern.Width-1;
                if (cy < 0) cy = 0;
                if (cy > fPattern.Height - 1) cy = fPattern.Height-1;
                OnCellMouseUp(cx, cy, Button);
            }
        }

        /// <summary>
        /// Raises CellMouseMove on every move, unlike CellClick, which is filtered by cell change.
        /// </summary>
        private void DoMouseMove(int x, int y, System.Windows.Forms.MouseButtons Button)
        {
            if (fPattern != null)
            {
                int idisplx = AutoScrollPosition.X;
                if (ClientSize.Width > AutoScrollMinSize.Width)
                {
                    idisplx = AutoScrollPosition.X + (ClientSize.Width - AutoScrollMinSize.Width) / 2;
                }

                int idisply = AutoScrollPosition.Y;
                if (ClientSize.Height > AutoScrollMinSize.Height)
                {
                    idisply = AutoScrollPosition.Y + (ClientSize.Height - AutoScrollMinSize.Height) / 2;
                }
                int cx,cy;
                cx = (x-idisplx)/CellWidth;
                cy = (y-idisply)/CellHeight;
                if (cx < 0) cx = 0;
                if (cx > fPattern.Width - 1) cx = fPattern.Width-1;
                if (cy < 0) cy = 0;
                if (cy > fPattern.Height - 1) cy = fPattern.Height-1;
                OnCellMouseMove(cx, cy, Button);
            }
        }

        /// <summary>
        /// Uses the same offset and clamping as the other handlers and raises CellMouseDown for the
        /// cell under the pointer.
        /// </summary>
        private void DoMouseDown(int x, int y, System.Windows.Forms.MouseButtons Button)
        {
            if (fPattern != null)
            {
                int idisplx = AutoScrollPosition.X;
                if (ClientSize.Width > AutoScrollMinSize.Width)
                {
                    idisplx = AutoScrollPosition.X + (ClientSize.Width - AutoScrollMinSize.Width) / 2;
                }

                int idisply = AutoScrollPosition.Y;
                if (ClientSize.Height > AutoScrollMinSize.Height)
                {
                    idisply = AutoScrollPosition.Y + (ClientSize.Height - AutoScrollMinSize.Height) / 2;
                }
                int cx,cy;
                cx = (x-idisplx)/CellWidth;
                cy = (y-idisply)/CellHeight;
                if (cx < 0) cx = 0;
                if (cx > fPattern.Width - 1) cx = fPattern.Width-1;
                if (cy < 0) cy = 0;
                if (cy > fPattern.Height - 1) cy = fPattern.Height-1;
                OnCellMouseDown(cx, cy, Button);
            }
        }

        /// <summary>
        /// CellMouseDown is raised before CellClick for the same press, and only left or right
        /// buttons produce a CellClick.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            DoMouseDown(e.X,e.Y,e.Button);
            if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DoCellClick(e.X,e.Y, e.Button, true);
            }
            base.OnMouseDown (e);
        }

        /// <summary>
        /// During a left or right drag, CellClick fires once for each newly entered cell,
        /// continuing from the cell recorded at the press.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            DoMouseMove(e.X,e.Y,e.Button);
            if (e.Button == System.Windows.Forms.MouseButtons.Left || e.Button == System.Windows.Forms.MouseButtons.Right)
            {
                DoCellClick(e.X,e.Y, e.Button, false);
            }
            base.OnMouseMove (e);
        }

        /// <summary>
        /// A release raises only CellMouseUp; the last reported cell is kept until the next press
        /// resets it.
        /// </summary>
        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
            DoMouseUp(e.X,e.Y,e.Button);
            base.OnMouseUp (e);
        }
        #endregion


    }
}
