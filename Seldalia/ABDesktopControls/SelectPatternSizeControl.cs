/*
 * Lays out width, height, the proportions lock, the unit list and the fabric count in one group
 * box, relabels them through LocalizationManager, and exposes the parsed text as properties. While
 * the lock is on, the width and height handlers tie the two fields through fAspectRatio, and
 * fUpdating stops the field they set from writing back. Ticking the lock runs the width handler,
 * so the height is recomputed at that moment. Every path ends in Value_Changed, which raises
 * ValueChange.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CyneRa;
using IxroVio;

namespace ABDesktopControls
{
    /// <summary>
    /// Asks for a pattern's width and height in the chosen size unit, the fabric density (stitches
    /// per inch) and, when shown, a proportions lock. Raises ValueChange on every change.
    /// </summary>
    public class SelectPatternSizeControl : UserControl
    {
        private GroupBox grbWymiary;
        private Label lblSzerokosc;
        private Label lblWysokosc;
        private Label lblJednostka;
        private Label lblKanwa;
        private Label lblCt;
        private TextBox txtSzerokosc;
        private TextBox txtWysokosc;
        private TextBox txtKanwa;
        private ComboBox cmbJednostka;
        private CheckBox chkProporcje;

        /// <summary>
        /// Width divided by height, kept while the proportions lock is on.
        /// </summary>
        private double fAspectRatio = 1;
        private bool fUpdating = false;

        private LocalizationManager lmgr;

        public event ValueChangeEventHandler ValueChange;

        private void InitializeComponent()
        {
            grbWymiary = new GroupBox();
            lblSzerokosc = new Label();
            lblWysokosc = new Label();
            lblJednostka = new Label();
            lblKanwa = new Label();
            lblCt = new Label();
            txtSzerokosc = new TextBox();
            txtWysokosc = new TextBox();
            txtKanwa = new TextBox();
            cmbJednostka = new ComboBox();
            chkProporcje = new CheckBox();
            grbWymiary.SuspendLayout();
            this.SuspendLayout();
            // lblSzerokosc
            lblSzerokosc.AutoSize = true;
            lblSzerokosc.Location = new Point(18, 30);
            lblSzerokosc.Text = "Szerokość:";
            // txtSzerokosc
            txtSzerokosc.Location = new Point(184, 27);
            txtSzerokosc.Size = new Size(78, 20);
            txtSzerokosc.TabIndex = 0;
            txtSzerokosc.TextChanged += new EventHandler(txtSzerokosc_TextChanged);
            // lblWysokosc
            lblWysokosc.AutoSize = true;
            lblWysokosc.Location = new Point(18, 60);
            lblWysokosc.Text = "Wysokość:";
            // txtWysokosc
            txtWysokosc.Location = new Point(184, 57);
            txtWysokosc.Size = new Size(78, 20);
            txtWysokosc.TabIndex = 1;
            txtWysokosc.TextChanged += new EventHandler(txtWysokosc_TextChanged);
            // chkProporcje
            chkProporcje.AutoSize = true;
            chkProporcje.Location = new Point(270, 43);
            chkProporcje.TabIndex = 2;
            chkProporcje.Text = "Zachowaj proporcje";
            chkProporcje.CheckedChanged += new EventHandler(txtSzerokosc_TextChanged);
            // lblJednostka
            lblJednostka.AutoSize = true;
            lblJednostka.Location = new Point(18, 90);
            lblJednostka.Text = "Jednostka:";
            // cmbJednostka
            cmbJednostka.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbJednostka.Location = new Point(184, 87);
            cmbJednostka.Size = new Size(120, 21);
            cmbJednostka.TabIndex = 3;
            cmbJednostka.SelectedIndexChanged += new EventHandler(Value_Changed);
            // lblKanwa
            lblKanwa.AutoSize = true;
            lblKanwa.Location = new Point(18, 120);
            lblKanwa.Text = "Kanwa:";
            // txtKanwa
            txtKanwa.Location = new Point(184, 117);
            txtKanwa.Size = new Size(78, 20);
            txtKanwa.TabIndex = 4;
            txtKanwa.Text = "14";
            txtKanwa.TextChanged += new EventHandler(Value_Changed);
            // lblCt
            lblCt.AutoSize = true;
            lblCt.Location = new Point(268, 120);
            lblCt.Text = "ct";
            // grbWymiary
            grbWymiary.Controls.Add(lblSzerokosc);
            grbWymiary.Controls.Add(txtSzerokosc);
            grbWymiary.Controls.Add(lblWysokosc);
            grbWymiary.Controls.Add(txtWysokosc);
            grbWymiary.Controls.Add(chkProporcje);
            grbWymiary.Controls.Add(lblJednostka);
            grbWymiary.Controls.Add(cmbJednostka);
            grbWymiary.Controls.Add(lblKanwa);
            grbWymiary.Controls.Add(txtKanwa);
            grbWymiary.Controls.Add(lblCt);
            grbWymiary.Dock = DockStyle.Fill;
            grbWymiary.TabStop = false;
            grbWymiary.Text = "Wymiary wzoru";
            // SelectPatternSizeControl
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(grbWymiary);
            this.Name = "SelectPatternSizeControl";
            this.Size = new Size(428, 160);
            grbWymiary.ResumeLayout(false);
            grbWymiary.PerformLayout();
            this.ResumeLayout(false);
        }

        public SelectPatternSizeControl()
        {
            InitializeComponent();

            lmgr = LocalizationManager.Instance;
            // LoadLanguage fills the unit list, so setting SelectedIndex to 0 before it would
            // throw on the empty list.
            LoadLanguage();
            // The item order follows ABPatternSizeUnit: stitches, inches, centimetres.
            cmbJednostka.SelectedIndex = 0;
        }

        private void LoadLanguage()
        {
            grbWymiary.Text = lmgr.GetValue("Common", "PatternSize", "Wymiary wzoru");
            lblSzerokosc.Text = lmgr.GetValue("Common", "Width", "Szerokość") + ":";
            lblWysokosc.Text = lmgr.GetValue("Common", "Height", "Wysokość") + ":";
            chkProporcje.Text = lmgr.GetValue("DesktopControls", "ConstraintProportions", "Zachowaj proporcje");
            lblJednostka.Text = lmgr.GetValue("DesktopControls", "SizeUnit", "Jednostka") + ":";
            lblKanwa.Text = lmgr.GetValue("Common", "Fabric", "Kanwa") + ":";

            // Clearing first keeps a second call from adding the units twice, and it also drops
            // the current selection.
            cmbJednostka.Items.Clear();
            cmbJednostka.Items.Add(lmgr.GetValue("DesktopControls", "Stitches", "Oczka"));
            cmbJednostka.Items.Add(lmgr.GetValue("DesktopControls", "Inches", "Cale"));
            cmbJednostka.Items.Add(lmgr.GetValue("DesktopControls", "Centimeters", "Centymetry"));
        }

        /// <summary>
        /// In PatternSizeUnit. Text that does not parse gives 0.
        /// </summary>
        public int PatternWidth
        {
            // int.TryParse fails on "12.5" or on an empty box, so both read as 0.
            get { int val; int.TryParse(txtSzerokosc.Text, out val); return val; }
            set { txtSzerokosc.Text = value.ToString(); }
        }

        public int PatternHeight
        {
            get { int val; int.TryParse(txtWysokosc.Text, out val); return val; }
            set { txtWysokosc.Text = value.ToString(); }
        }

        /// <summary>
        /// Stitches per inch. Text that does not parse gives 0.
        /// </summary>
        public double FabricDensity
        {
            // The decimal separator accepted here follows the current culture. The box starts at
            // 14.
            get { double val; double.TryParse(txtKanwa.Text, out val); return val; }
        }

        public ABPatternSizeUnit PatternSizeUnit
        {
            get { return (ABPatternSizeUnit)cmbJednostka.SelectedIndex; }
        }

        public bool ConstraintProportions
        {
            get { return chkProporcje.Checked; }
            set { chkProporcje.Checked = value; }
        }

        /// <summary>
        /// Setting it while the lock is on recomputes the height from the width.
        /// </summary>
        public double ConstraintProportionsAspectRatio
        {
            get { return fAspectRatio; }
            set
            {
                fAspectRatio = value;
                // Calling the width handler reapplies the ratio at once when the lock is on, and
                // it raises ValueChange even when the lock is off.
                txtSzerokosc_TextChanged(this, EventArgs.Empty);
            }
        }

        public bool ConstraintProportionsVisible
        {
            get { return chkProporcje.Visible; }
            set { chkProporcje.Visible = value; }
        }

        private void txtSzerokosc_TextChanged(object sender, EventArgs e)
        {
            // fUpdating keeps the height set here from setting the width back.
            if (chkProporcje.Checked && !fUpdating && fAspectRatio > 0)
            {
                fUpdating = true;
                // Math.Round rounds halves to even: width 5 with ratio 2 gives 2.5 and a height of
                // 2, while width 120 with ratio 1.5 gives 80. Changing the height text runs its
                // handler, which then only raises ValueChange, so one edit can raise that event
                // twice.
                PatternHeight = (int)Math.Round(PatternWidth / fAspectRatio);
                fUpdating = false;
            }
            Value_Changed(sender, e);
        }

        private void txtWysokosc_TextChanged(object sender, EventArgs e)
        {
            // No ratio check is needed here because the ratio multiplies; height 80 with ratio 1.5
            // sets the width to 120.
            if (chkProporcje.Checked && !fUpdating)
            {
                fUpdating = true;
                PatternWidth = (int)Math.Round(PatternHeight * fAspectRatio);
                fUpdating = false;
            }
            Value_Changed(sender, e);
        }

        private void Value_Changed(object sender, EventArgs e)
        {
            // The event is null while nothing has subscribed, as during construction.
            if (ValueChange != null)
            {
                ValueChange();
            }
        }
    }
}
