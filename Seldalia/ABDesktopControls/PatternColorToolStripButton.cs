using System;
using System.Windows.Forms;
using ABPatternDrawing;
using IxroVio.Patterns;
using System.ComponentModel;
using System.Drawing;
using IxroVio;
using CyneRa;

namespace ABDesktopControls
{
    /// <summary>
    /// Kontrolka dla ToolStrip reprezentująca kolor we wzorze.
    /// </summary>
    public class PatternColorToolStripButton : System.Windows.Forms.ToolStripButton
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Component Fields
        private Pattern fPattern = null;
        private SymbolRenderer renderer = null;
        private int fColorIndex = 0;
        private int fOldColorId = -1;

        private ConfigManager cmgr;
        private LocalizationManager lmgr;
        #endregion

        #region Dispose; InitializeComponent
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribe from the singleton ConfigManager, which would otherwise keep this
                // button alive and call into it after disposal.
                cmgr.ApplicationLanguageChange -= new CyneRa.ConfigEventHandler(OnLanguageChange);
            }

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
        #endregion

        /// <summary>
        /// Konstruktor.
        /// </summary>
        public PatternColorToolStripButton()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            renderer = new SymbolRenderer(RendererStyle.Legend);
            renderer.SetSymbolSize(16, 16);

            // The tooltip is built by SetToolTip from the colour and palette names instead of
            // being taken from Text.
            this.AutoToolTip = false;
            this.ToolTipText = "";

            cmgr = ConfigManager.Instance;
            cmgr.ApplicationLanguageChange += new ConfigEventHandler(OnLanguageChange);
            
            lmgr = LocalizationManager.Instance;
            // Needs lmgr, so it must run after the LocalizationManager instance is fetched.
            this.LoadLanguage();
        }

        private void OnLanguageChange()
        {
            this.LoadLanguage();
        }

        private void LoadLanguage()
        {
            this.SetToolTip();
        }

        #region Właściwości
        /// <summary>
        /// Zwraca lub ustawia indeks koloru, którego symbol ma być wyświetlony (indeks 1-based).
        /// </summary>
        /// <remarks>Indeks 0 oznacza wyświetlenie pustego symbolu.</remarks>
        public int ColorIndex
        {
            get
            {
                return this.fColorIndex;
            }

            set
            {
                // Reset first so an out-of-range value or a missing pattern leaves the empty
                // symbol, index 0, with no remembered id.
                this.fColorIndex = 0;
                fOldColorId = -1;

                if (fPattern != null)
                {
                    // The index is 1-based: value 3 selects PaletteEntries[2], and its id is
                    // remembered for later pattern changes.
                    if (value > 0 && value <= fPattern.PaletteEntries.Count)
                    {
                        fColorIndex = value;
                        fOldColorId = fPattern.PaletteEntries[fColorIndex - 1].Id;
                    }
                }

                this.ReloadImage();

            }
        }

        /// <summary>
        /// Zwraca lub ustawia tryb wyświetlania kolorów.
        /// </summary>
        public IxroVio.ABPatternRenderMode RenderMode
        {
            get
            {
                return renderer.RenderMode;
            }

            set
            {
                if (renderer.RenderMode != value)
                {
                    renderer.RenderMode = value;
                    this.ReloadImage();
                }
            }
        }

        /// <summary>
        /// Zwraca lub ustawia wzór, którego symbole powinny być wyświetlane.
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

                    // nie powinniśmy zmieniać wybieranego koloru w palecie, zatem ustalamy kierunek odwrotny: indeks koloru w palecie musi się zgadzać
                    // z kolorem z zapamiętanego wcześniej ID, o ile ID >=0; w przeciwnym wypadku chcieliśmy ustawić kolor pusty i ustawiamy pusty indeks

                    if (fOldColorId >= 0)
                    {
                        // GetById returns a 0-based position, or a negative value when the id is
                        // absent, which clears the selection to the empty symbol.
                        int idIndex = fPattern.PaletteEntries.GetById(fOldColorId);

                        if (idIndex >= 0)
                        {
                            fColorIndex = idIndex + 1;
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

                    // odtwarzamy aktualne ID

                    if (fColorIndex > 0 && fColorIndex <= fPattern.PaletteEntries.Count)
                    {
                        fOldColorId = fPattern.PaletteEntries[fColorIndex - 1].Id;
                    }
                    else
                    {
                        fOldColorId = -1;
                    }
                    
                    // The renderer must get the new pattern before ReloadImage draws the symbol
                    // for the remapped index.
                    renderer.Pattern = fPattern;
                }
                else
                {
                    // A null pattern clears the selection, so a later non-null pattern starts with
                    // the empty symbol.
                    fPattern = null;
                    fColorIndex = 0;
                    fOldColorId = -1;
                }

                ReloadImage();
            }
        }
        #endregion

        private void SetToolTip()
        {
            // Default tooltip for the empty symbol, e.g. "Colour: <Brak>"; replaced below when a
            // colour is selected.
            ToolTipText = Text + ": <" + lmgr.GetValue("Common", "Empty", "Brak") + ">";

            // ColorIndex and Pattern only store indices within 1..Count, so the lookup below stays
            // in range.
            if (fPattern != null && fColorIndex > 0)
            {
                string colorName = this.fPattern.PaletteEntries[fColorIndex - 1].ThreadColor.Name;
                

                // Blank or whitespace-only names are shown with a translated placeholder instead.
                if (colorName.Trim() == "")
                {
                    colorName = lmgr.GetValue("Common", "UnnamedColor", "Kolor bez nazwy");
                }
                
                string paletteName = this.fPattern.PaletteEntries[fColorIndex - 1].ThreadColor.PaletteName;
                

                if (paletteName.Trim() == "")
                {
                    paletteName = lmgr.GetValue("Common", "UnnamedPalette", "Zestaw bez nazwy");
                }
                
                ToolTipText = Text + ": "+ colorName + " - " + paletteName;
            }
        }

      
        #region Metody prywatne
        /// <summary>
        /// Wyświetla aktualny zaznaczony kolor;
        /// </summary>
        private void ReloadImage()
        {
            if (fPattern != null)
            {
                // Index 0 asks the renderer for the empty symbol.
                this.Image = renderer.GetSymbolBitmap(fColorIndex);
            }
            else
            {
                // tworzymy przezroczystą mapą bitową i ją włażnie wyświetlamy

                Bitmap bmp = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                Graphics g = Graphics.FromImage(bmp);
                // With a null pattern a 16x16 image matching the symbol size is drawn as a black
                // outline on a transparent background.
                using (SolidBrush brush = new SolidBrush(Color.FromArgb(0, 0, 0)))
                using (Pen pen = new Pen(brush))
                {
                    g.DrawRectangle(pen, 0, 0, 15, 15);
                }
                g.Dispose();

                this.Image = bmp;
            }

            // The tooltip depends on the selected colour, so it is rebuilt on every image change.
            SetToolTip();
        }
        #endregion

        #region Overridable methods - wrappery
        /// <summary>
        /// Zwraca lub ustawia tekst wyświetlany w etykiecie.
        /// </summary>
        /// <remarks>Przesłanie w wersji Pattern.NET 1.3.0.0 spowodowane względami optymalizacyjnymi</remarks>
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                // The tooltip starts with Text, so it is rebuilt whenever the label changes.
                SetToolTip();
            }
        }
        #endregion

    }
}
