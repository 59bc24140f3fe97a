/*
 * Shows a modal dialog for sizing a new pattern. The embedded size control supplies width, height,
 * unit and fabric density, and the form converts width and height to stitches through ToStitches
 * each time they are read. Each value change of that control enables or disables the OK button,
 * and both buttons close the dialog by setting DialogResult. The designer code sets the captions
 * first, and LoadLanguage then replaces them with localized text, keeping the Polish strings as
 * fallbacks.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using CyneRa;
using IxroVio;

namespace Seldalia
{
    /// <summary>
    /// Asks for the size of a new pattern. Callers read PatternWidth and PatternHeight in
    /// stitches, FabricDensity, PatternSizeUnit and CreateRaster after OK.
    /// </summary>
    internal class NewPatternForm : Form
    {
        private Button btnZatwierdz;
        private Button btnAnuluj;
        private ABDesktopControls.SelectPatternSizeControl sizeControl;
        private CheckBox chkRaster;

        private LocalizationManager lmgr;

        private void InitializeComponent()
        {
            btnZatwierdz = new Button();
            btnAnuluj = new Button();
            sizeControl = new ABDesktopControls.SelectPatternSizeControl();
            chkRaster = new CheckBox();
            this.SuspendLayout();
            // sizeControl
            sizeControl.ConstraintProportionsVisible = false;
            sizeControl.Location = new Point(12, 12);
            sizeControl.Name = "sizeControl";
            sizeControl.PatternHeight = 100;
            sizeControl.PatternWidth = 100;
            sizeControl.Size = new Size(428, 160);
            sizeControl.TabIndex = 0;
            sizeControl.ValueChange += new ABDesktopControls.ValueChangeEventHandler(sizeControl_ValueChange);
            // chkRaster
            chkRaster.AutoSize = true;
            chkRaster.Checked = true;
            chkRaster.Location = new Point(30, 182);
            chkRaster.Name = "chkRaster";
            chkRaster.TabIndex = 1;
            chkRaster.Text = "Utwórz warstwę rastrową";
            // btnZatwierdz
            btnZatwierdz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnZatwierdz.Location = new Point(284, 214);
            btnZatwierdz.Name = "btnZatwierdz";
            btnZatwierdz.Size = new Size(75, 23);
            btnZatwierdz.TabIndex = 2;
            btnZatwierdz.Text = "Zatwierdź";
            btnZatwierdz.UseVisualStyleBackColor = true;
            btnZatwierdz.Click += new EventHandler(btnZatwierdz_Click);
            // btnAnuluj
            btnAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnAnuluj.Location = new Point(365, 214);
            btnAnuluj.Name = "btnAnuluj";
            btnAnuluj.Size = new Size(75, 23);
            btnAnuluj.TabIndex = 3;
            btnAnuluj.Text = "Anuluj";
            btnAnuluj.UseVisualStyleBackColor = true;
            btnAnuluj.Click += new EventHandler(btnAnuluj_Click);
            // NewPatternForm
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(452, 249);
            this.Controls.Add(sizeControl);
            this.Controls.Add(chkRaster);
            this.Controls.Add(btnZatwierdz);
            this.Controls.Add(btnAnuluj);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NewPatternForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Nowy wzór";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public NewPatternForm()
        {
            InitializeComponent();

            // LoadLanguage must run after InitializeComponent because it writes to the controls
            // created there.
            lmgr = LocalizationManager.Instance;
            LoadLanguage();
        }

        private void LoadLanguage()
        {
            this.Text = lmgr.GetValue("MainMenu", "NewPatternMenu", "Nowy wzór");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            chkRaster.Text = lmgr.GetValue("NewPatternWindow", "CreateRaster", "Utwórz warstwę rastrową");
        }

        /// <summary>
        /// A size in the chosen unit turned into stitches: FabricDensity is stitches per inch, as
        /// in printing, so 10 in on 14 ct give 140 stitches and 10 cm give 55.
        /// </summary>
        private int ToStitches(int Value)
        {
            // Any unit other than inch or centimetre keeps a scale of 1, so the value is taken as
            // stitches already.
            double scale = 1.0;
            if (PatternSizeUnit == ABPatternSizeUnit.Inch)
                scale = FabricDensity;
            else if (PatternSizeUnit == ABPatternSizeUnit.Centimeter)
                scale = FabricDensity / 2.54;
            // Math.Round rounds midpoints to even by default, so 12.5 stitches becomes 12 and 13.5
            // becomes 14.
            return (int)Math.Round(Value * scale);
        }

        public int PatternWidth
        {
            get { return ToStitches(sizeControl.PatternWidth); }
        }

        public int PatternHeight
        {
            get { return ToStitches(sizeControl.PatternHeight); }
        }

        public double FabricDensity
        {
            get { return sizeControl.FabricDensity; }
        }

        public ABPatternSizeUnit PatternSizeUnit
        {
            get { return sizeControl.PatternSizeUnit; }
        }

        public bool CreateRaster
        {
            get { return chkRaster.Checked; }
        }

        private void btnZatwierdz_Click(object sender, EventArgs e)
        {
            // Setting DialogResult on a modal form closes it, and callers read the size properties
            // only after OK.
            DialogResult = DialogResult.OK;
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void sizeControl_ValueChange()
        {
            // Inches or centimetres on a density of 0 give 0 stitches, so this also needs a density
            // there.
            btnZatwierdz.Enabled = PatternWidth > 0 && PatternHeight > 0;
        }
    }
}
