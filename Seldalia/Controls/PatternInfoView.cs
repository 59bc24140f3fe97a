/*
 * Shows a pattern's details as label and value rows in a two-column list with no header.
 * ReloadList clears and rebuilds the rows each time a pattern is assigned and each time the
 * application language changes. The constructor subscribes to the config singleton's language
 * event and Dispose removes that handler, so the two stay paired.
 */
using System.Windows.Forms;
using CyneRa;
using IxroVio.Patterns;

namespace Seldalia.Controls
{
    /// <summary>
    /// Lists a pattern's description, size, fabric, colour and stitch counts, one row each.
    /// </summary>
    public class PatternInfoView : UserControl
    {
        /// <summary>
        /// Fills the whole control; the first column holds the label and the second holds the
        /// value.
        /// </summary>
        private ListView lsvInformacje;
        private ColumnHeader chNazwa;
        private ColumnHeader chWartosc;

        /// <summary>
        /// Set only through the write-only Pattern property; while it is null the list stays empty.
        /// </summary>
        private Pattern fPattern;

        private ConfigManager cmgr;
        private LocalizationManager lmgr;

        /// <summary>
        /// Unsubscribes from the singleton config event so it does not keep this control alive.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                cmgr.ApplicationLanguageChange -= this.OnLanguageChange;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lsvInformacje = new ListView();
            this.chNazwa = new ColumnHeader();
            this.chWartosc = new ColumnHeader();
            this.SuspendLayout();
            // lsvInformacje
            this.lsvInformacje.Columns.AddRange(new ColumnHeader[] { this.chNazwa, this.chWartosc });
            this.lsvInformacje.Dock = DockStyle.Fill;
            this.lsvInformacje.FullRowSelect = true;
            this.lsvInformacje.HeaderStyle = ColumnHeaderStyle.None;
            this.lsvInformacje.Name = "lsvInformacje";
            this.lsvInformacje.View = View.Details;
            this.chNazwa.Width = 120;
            this.chWartosc.Width = 200;
            // PatternInfoView
            this.Controls.Add(this.lsvInformacje);
            this.Name = "PatternInfoView";
            this.Size = new System.Drawing.Size(348, 347);
            this.ResumeLayout(false);
        }

        public PatternInfoView()
        {
            // LoadLanguage is not used here; ReloadList reads the labels itself, and it needs the
            // list view created first.
            InitializeComponent();
            cmgr = ConfigManager.Instance;
            cmgr.ApplicationLanguageChange += this.OnLanguageChange;
            lmgr = LocalizationManager.Instance;
        }

        private void OnLanguageChange()
        {
            this.ReloadList();
        }

        public Pattern Pattern
        {
            set
            {
                // Assigning null clears the list; assigning the same pattern again rebuilds it.
                fPattern = value;
                this.ReloadList();
            }
        }

        private void AddRow(string Name, string Value)
        {
            // The first array element becomes the item text in the label column, and the second
            // becomes its subitem in the value column.
            this.lsvInformacje.Items.Add(new ListViewItem(new string[] { Name, Value }));
        }

        /// <summary>
        /// The labels are read on every reload, so a language change only needs a reload.
        /// </summary>
        private void ReloadList()
        {
            // Cleared first so that a repeated reload replaces the rows instead of appending to
            // them.
            this.lsvInformacje.Items.Clear();
            if (fPattern == null)
            {
                return;
            }
            int stitches = 0;
            // The total stitch count is the sum of every palette entry's count; for example,
            // entries of 300 and 200 give 500.
            for (int i = 0; i < fPattern.PaletteEntries.Count; i++)
            {
                stitches += fPattern.PaletteEntries[i].Count;
            }
            AddRow(lmgr.GetValue("Common", "Title", "Tytuł"), fPattern.PatternTitle);
            AddRow(lmgr.GetValue("Common", "Author", "Autor"), fPattern.PatternAuthor);
            AddRow(lmgr.GetValue("Common", "Number", "Numer"), fPattern.PatternNumber);
            AddRow(lmgr.GetValue("Common", "Code", "Kod"), fPattern.PatternCode);
            AddRow(lmgr.GetValue("Common", "Description", "Opis"), fPattern.PatternDescription);
            AddRow(lmgr.GetValue("Common", "CreationDate", "Data utworzenia"), fPattern.PatternCreationDate.ToShortDateString());
            // Written as width x height; for example, a width of 120 and a height of 80 give
            // "120x80".
            AddRow(lmgr.GetValue("Common", "PatternSize", "Wymiary wzoru"), fPattern.Width.ToString() + "x" + fPattern.Height.ToString());
            // The "0" format shows the density with no decimals, so a density of 14 is shown as
            // "14 ct".
            AddRow(lmgr.GetValue("Common", "Fabric", "Kanwa"), fPattern.FabricDensity.ToString("0") + " ct");
            AddRow(lmgr.GetValue("MainLabels", "ColorCountLabel", "Liczba kolorów"), fPattern.PaletteEntries.Count.ToString());
            AddRow(lmgr.GetValue("Common", "StitchCount", "L. oczek"), stitches.ToString());
        }
    }
}
