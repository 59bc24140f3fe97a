/*
 * Shows the pattern's palette in a list and returns the chosen row when the user confirms. While
 * the dialog is open, adding, changing or removing colours through the list raises events that
 * each record a history step on the current item and then refresh its views. The Pattern and
 * RenderMode setters only pass their values on to the list, and OK stays disabled until a row is
 * selected.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using IxroVio;
using IxroVio.Patterns;
using CyneRa;
using ABDesktopControls;

namespace Seldalia.ToolForms
{
    /// <summary>
    /// Lets the user pick one of the pattern's colours, or the empty row. Colours added, changed
    /// or removed through the list's menu are saved in the item's history.
    /// </summary>
    internal class SelectPatternColorForm : Form
    {
        private Button btnZatwierdz;
        private Button btnAnuluj;
        private PatternPaletteView paletteView;

        private LocalizationManager lmgr;
        private CurrentPatternItem fCurrentItem;

        private void InitializeComponent()
        {
            this.btnZatwierdz = new Button();
            this.btnAnuluj = new Button();
            this.paletteView = new PatternPaletteView();
            this.SuspendLayout();
            // paletteView
            this.paletteView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.paletteView.Location = new Point(12, 12);
            this.paletteView.Name = "paletteView";
            this.paletteView.Size = new Size(364, 300);
            this.paletteView.TabIndex = 0;
            this.paletteView.SelectedIndexChanged += new PaletteEventHandler(this.paletteView_SelectedIndexChanged);
            this.paletteView.ColorsAdd += new PaletteEventHandler(this.paletteView_ColorsAdd);
            this.paletteView.ColorsChange += new PaletteEventHandler(this.paletteView_ColorsChange);
            this.paletteView.ColorsRemove += new PaletteEventHandler(this.paletteView_ColorsRemove);
            // btnZatwierdz
            this.btnZatwierdz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnZatwierdz.Enabled = false;
            this.btnZatwierdz.Location = new Point(220, 321);
            this.btnZatwierdz.Name = "btnZatwierdz";
            this.btnZatwierdz.Size = new Size(75, 23);
            this.btnZatwierdz.TabIndex = 1;
            this.btnZatwierdz.Text = "Zatwierdź";
            this.btnZatwierdz.UseVisualStyleBackColor = true;
            this.btnZatwierdz.Click += new EventHandler(this.btnZatwierdz_Click);
            // btnAnuluj
            this.btnAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAnuluj.Location = new Point(301, 321);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new Size(75, 23);
            this.btnAnuluj.TabIndex = 2;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new EventHandler(this.btnAnuluj_Click);
            // SelectPatternColorForm
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(388, 356);
            this.Controls.Add(this.paletteView);
            this.Controls.Add(this.btnZatwierdz);
            this.Controls.Add(this.btnAnuluj);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectPatternColorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Wybierz kolor";
            this.ResumeLayout(false);
        }

        public SelectPatternColorForm(CurrentPatternItem CurrentItem)
        {
            InitializeComponent();

            // Captions come from the localization manager, with the Polish texts as fallbacks; the
            // item is kept so that palette edits can be recorded on it.
            lmgr = LocalizationManager.Instance;
            this.Text = lmgr.GetValue("Common", "SelectColor", "Wybierz kolor");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");

            fCurrentItem = CurrentItem;
        }

        public Pattern Pattern
        {
            set { paletteView.Pattern = value; }
        }

        public ABPatternRenderMode RenderMode
        {
            set { paletteView.RenderMode = value; }
        }

        /// <summary>
        /// The list row is the 1-based palette index, with 0 for the empty row.
        /// </summary>
        public int SelectedColor
        {
            get { return paletteView.SelectedIndex; }
        }

        private void paletteView_SelectedIndexChanged(object Sender)
        {
            // Zero, the empty row, also counts as a choice; only a negative index, meaning no
            // selection, disables OK.
            btnZatwierdz.Enabled = paletteView.SelectedIndex >= 0;
        }

        /// <summary>
        /// Saves the palette change as ToolForm does; every view of the pattern, the colour count
        /// included, follows it.
        /// </summary>
        private void SavePaletteChange(string Key, string Default)
        {
            // The history step is saved before the views are refreshed; all three palette events
            // share this method and differ only in the history key and its default caption.
            fCurrentItem.HistorySave("Common", Key, Default);
            fCurrentItem.RefreshPalette();
            fCurrentItem.RefreshLayers();
            fCurrentItem.RefreshPreview();
            fCurrentItem.RefreshInfo();
            fCurrentItem.RefreshDisplay();
        }

        private void paletteView_ColorsAdd(object Sender)
        {
            SavePaletteChange("AddColors", "Dodaj kolory");
        }

        private void paletteView_ColorsChange(object Sender)
        {
            SavePaletteChange("ModifyColors", "Zmień kolory");
        }

        private void paletteView_ColorsRemove(object Sender)
        {
            SavePaletteChange("DeleteColors", "Usuń kolory");
        }

        private void btnZatwierdz_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes a form that was shown modally with ShowDialog.
            DialogResult = DialogResult.OK;
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }
    }
}
