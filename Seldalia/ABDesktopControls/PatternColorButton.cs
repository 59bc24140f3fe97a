using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxroVio.Patterns;
using ABPatternDrawing;

namespace ABDesktopControls
{
    /// <summary>
    /// Provides a colored button for accessing the attached pattern entry.
    /// </summary>
    public class PatternColorButton : Button
    {
        /// <summary>
        /// The target pattern.
        /// </summary>
        private Pattern fPattern;
        /// <summary>
        /// The color id we should find when our pattern is set.
        /// </summary>
        private int fOldColorId = -1;
        /// <summary>
        /// The current color index.
        /// </summary>
        private int fColorIndex;

        /// <summary>
        /// The private symbol renderer.
        /// </summary>
        private SymbolRenderer renderer;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Default class constructor.
        /// </summary>
        public PatternColorButton()
        {
            InitializeComponent();

            renderer = new SymbolRenderer(RendererStyle.Legend);
            // This 25 by 25 size matches the placeholder bitmap that ReloadImage draws when no
            // pattern is attached.
            renderer.SetSymbolSize(25, 25);
        }

        /// <summary>
        /// Gets or sets our color index.
        /// </summary>
        public int ColorIndex
        {
            get
            {
                return fColorIndex;
            }
            set
            {
                // Any value outside 1 to the palette count, or any value set while no pattern is
                // attached, falls back to 0 with no tracked color id.
                fColorIndex = 0;
                fOldColorId = -1;
                if ((fPattern != null) && (value > 0) && (value <= fPattern.PaletteEntries.Count))
                {
                    fColorIndex = value;
                    // ColorIndex is 1-based against PaletteEntries, so index 3 refers to entry 2.
                    // The entry's Id is saved so the same color can be found again after the
                    // pattern changes.
                    fOldColorId = fPattern.PaletteEntries[fColorIndex - 1].Id;
                }

                ReloadImage();
            }
        }

        public IxroVio.ABPatternRenderMode RenderMode
        {
            get
            {
                return renderer.RenderMode;
            }
            set
            {
                // The image is only rebuilt when the mode really changes, which avoids creating a
                // new bitmap for a repeated value.
                if (renderer.RenderMode != value)
                {
                    renderer.RenderMode = value;

                    ReloadImage();
                }
            }
        }

        /// <summary>
        /// Gets or sets the target thread pattern.
        /// </summary>
        public Pattern Pattern
        {
            get
            {
                return fPattern;
            }
            set
            {
                if (value != null)
                {
                    fPattern = value;
                    // When a pattern is attached, the saved color id is looked up again, because
                    // the color may sit at a different index in the new palette or may be missing.
                    // GetById returns a 0-based index, so a result of 4 becomes ColorIndex 5.
                    if (fOldColorId >= 0)
                    {
                        int iIndex = fPattern.PaletteEntries.GetById(fOldColorId);
                        if (iIndex >= 0)
                        {
                            fColorIndex = iIndex + 1;
                        }
                        else
                        {
                            fColorIndex = 0;
                        }
                    }
                    else
                    {
                        fColorIndex = 0;
                    }

                    // The id is taken again from the resolved index so that fOldColorId always
                    // matches the color shown, or is -1 when none is selected.
                    if ((fColorIndex > 0) && (fColorIndex <= fPattern.PaletteEntries.Count))
                    {
                        fOldColorId = fPattern.PaletteEntries[fColorIndex - 1].Id;
                    }
                    else
                    {
                        fOldColorId = -1;
                    }

                    // The renderer is only given non-null patterns; when the pattern is cleared,
                    // the renderer keeps its earlier pattern, but ReloadImage does not use it.
                    renderer.Pattern = fPattern;
                }
                else
                {
                    fPattern = null;
                    fColorIndex = 0;
                    fOldColorId = -1;
                }

                ReloadImage();
            }
        }

        /// <summary>
        /// Reloads the image.
        /// </summary>
        private void ReloadImage()
        {
            if (fPattern != null)
            {
                // Index 0 is passed through as is, and the result for 0 depends on SymbolRenderer.
                Image = renderer.GetSymbolBitmap(fColorIndex);
            }
            else
            {
                // With no pattern, the button shows a 25 by 25 empty frame drawn with a black
                // 1-pixel outline, which matches the symbol size set in the constructor.
                Bitmap iBitmap = new Bitmap(25, 25, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                Graphics iGraphics = Graphics.FromImage(iBitmap);
                using (SolidBrush iBrush = new SolidBrush(Color.FromArgb(0, 0, 0)))
                using (Pen iPen = new Pen(iBrush))
                {
                    iGraphics.DrawRectangle(iPen, 0, 0, 24, 24);
                }
                iGraphics.Dispose();
                Image = iBitmap;
            }
        }

        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
