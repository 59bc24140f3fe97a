/*
 * Opens a modal editor for one pattern layer, picked by the layer's runtime type, and applies the
 * edits only when the dialog returns OK. Each branch fills its form from the layer, shows it, and
 * on OK writes fields back, saves a history entry on CurrentItem and then refreshes the palette,
 * layer list, preview and display in that order. The form is disposed whether or not OK was
 * chosen.
 */
using System;
using IxroVio.Patterns;
using IxroVio;
using System.Drawing;
using System.Windows.Forms;

namespace Seldalia
{
    class LayerPropertiesDisplay
    {
        /// <summary>
        /// A null Layer does nothing; CurrentItem is used without a null check, so a non-null layer
        /// with a null CurrentItem fails on the branches that pass it to a form or reach
        /// HistorySave.
        /// </summary>
        public static void ShowLayerProperties(PatternLayer Layer, CurrentPatternItem CurrentItem)
        {
            if (Layer != null)
            {
                // The type tests run top to bottom and the first match wins, so a layer type
                // matching more than one test gets the earliest editor.
                if (Layer is ShapePatternLayer)
                {
                    Seldalia.ToolForms.EditShapeForm Ef = new ToolForms.EditShapeForm(CurrentItem);
                    Ef.Ksztalt = ((ShapePatternLayer)Layer).ShapeType;
                    Ef.Nazwa = Layer.Name;
                    // The form always sees non-negative sizes, so a layer with Width -40 shows 40;
                    // the sign is not sent back, since no branch writes Width or Height back.
                    Ef.Szerokosc = Math.Abs(Layer.Width);
                    Ef.Wysokosc = Math.Abs(Layer.Height);
                    Ef.Grubosc = ((ShapePatternLayer)Layer).BorderWidth;
                    Ef.KsztaltEnabled = true;
                    Ef.Kolor = ((ShapePatternLayer)Layer).Color;
                    Ef.KolorWypelnienia = ((ShapePatternLayer)Layer).FillColor;
                    // Cancel or closing the dialog leaves the layer untouched and records no
                    // history.
                    if (Ef.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Layer.Name = Ef.Nazwa;
                        ((ShapePatternLayer)Layer).ShapeType = Ef.Ksztalt;
                        ((ShapePatternLayer)Layer).Color = Ef.Kolor;
                        ((ShapePatternLayer)Layer).FillColor = Ef.KolorWypelnienia;
                        ((ShapePatternLayer)Layer).BorderWidth = Ef.Grubosc;
                        // History is saved after the layer fields are changed, so the entry holds
                        // the edited state; the three strings are passed through unchanged.
                        CurrentItem.HistorySave("MainLabels", "ModifyShapeLabel", "Zmień kształt");
                        // All four refreshes run after every accepted edit, including a name-only
                        // change.
                        CurrentItem.RefreshPalette();
                        CurrentItem.RefreshLayers();
                        CurrentItem.RefreshPreview();
                        CurrentItem.RefreshDisplay();
                    }
                    // Disposed outside the OK block, so the form is released on cancel too.
                    Ef.Dispose();
                }
                else if (Layer is RasterPatternLayer)
                {
                    Seldalia.ToolForms.EditRasterForm Ef = new ToolForms.EditRasterForm();
                    Ef.Nazwa = Layer.Name;
                    Ef.Szerokosc = Math.Abs(Layer.Width);
                    Ef.Wysokosc = Math.Abs(Layer.Height);
                    if (Ef.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Only the name is copied back here; the size fields shown in the form are
                        // display only.
                        Layer.Name = Ef.Nazwa;

                        CurrentItem.HistorySave("MainLabels", "ModifyRasterLabel", "Zmień raster");
                        CurrentItem.RefreshPalette();
                        CurrentItem.RefreshLayers();
                        CurrentItem.RefreshPreview();
                        CurrentItem.RefreshDisplay();
                    }
                    Ef.Dispose();
                }
                else if (Layer is TextPatternLayer)
                {
                    // Only the shape and text editors receive CurrentItem in their constructors;
                    // the other forms are built without it.
                    Seldalia.ToolForms.EditTextForm Ef = new ToolForms.EditTextForm(CurrentItem);
                    Ef.Nazwa = Layer.Name;
                    Ef.Szerokosc = Math.Abs(Layer.Width);
                    Ef.Wysokosc = Math.Abs(Layer.Height);
                    Ef.Tekst = ((TextPatternLayer)Layer).Text;
                    Ef.Kolor = ((TextPatternLayer)Layer).Color;
                    Ef.TextFont = ((TextPatternLayer)Layer).Font;

                    if (Ef.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // Name, colour, text and font are written back, then history and refresh
                        // follow as in the other branches.
                        Layer.Name = Ef.Nazwa;
                        ((TextPatternLayer)Layer).Color = Ef.Kolor;
                        ((TextPatternLayer)Layer).Text = Ef.Tekst;
                        ((TextPatternLayer)Layer).Font = Ef.TextFont;
                        CurrentItem.HistorySave("MainLabels", "ModifyTextLabel", "Zmień tekst");
                        CurrentItem.RefreshPalette();
                        CurrentItem.RefreshLayers();
                        CurrentItem.RefreshPreview();
                        CurrentItem.RefreshDisplay();
                    }
                    Ef.Dispose();
                }
                else if (Layer is ContoursPatternLayer)
                {
                    Seldalia.ToolForms.EditContoursForm Ef = new ToolForms.EditContoursForm();
                    Ef.Nazwa = Layer.Name;
                    Ef.Szerokosc = Math.Abs(Layer.Width);
                    Ef.Wysokosc = Math.Abs(Layer.Height);
                    if (Ef.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Layer.Name = Ef.Nazwa;

                        CurrentItem.HistorySave("MainLabels", "ModifyContoursLabel", "Zmień kontury");
                        CurrentItem.RefreshPalette();
                        CurrentItem.RefreshLayers();
                        CurrentItem.RefreshPreview();
                        CurrentItem.RefreshDisplay();
                    }
                    Ef.Dispose();
                }
                else
                {
                    // Any non-null layer that matches none of the four tests above ends up in this
                    // generic editor.
                    Seldalia.ToolForms.EditLayerForm Ef = new ToolForms.EditLayerForm();
                    Ef.Nazwa = Layer.Name;
                    Ef.Szerokosc = Math.Abs(Layer.Width);
                    Ef.Wysokosc = Math.Abs(Layer.Height);
                    if (Ef.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        Layer.Name = Ef.Nazwa;
                        CurrentItem.HistorySave("MainLabels", "ModifyLayerLabel", "Zmień warstwę");
                        CurrentItem.RefreshPalette();
                        CurrentItem.RefreshLayers();
                        CurrentItem.RefreshPreview();
                        CurrentItem.RefreshDisplay();
                    }
                    Ef.Dispose();

                }
            }
        }

    }

}
