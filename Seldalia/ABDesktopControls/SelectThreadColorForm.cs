/*
 * Shows a modal dialog in which the user picks a palette in selectPalette and then one colour from
 * that palette in threadColorView. The form copies the selected palette's colour list into the
 * view once in the constructor and again on each PaletteChanged event. After each palette or
 * colour change it re-checks whether OK may be enabled. SelectedColor reads straight from the
 * view, and the two buttons only set DialogResult.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IxroVio.Threads;

namespace ABDesktopControls
{
    /// <summary>
    /// Modal dialog for picking one thread colour. The caller reads SelectedColor after the dialog
    /// returns OK. OK is enabled only while a colour is selected.
    /// </summary>
    public class SelectThreadColorForm : Form
    {
        /// <summary>
        /// Wraps a palette so that ToString supplies its display text.
        /// </summary>
        private class TPComboItem
        {
            private ThreadPalette fPalette;

            public TPComboItem(ThreadPalette Palette)
            {
                fPalette = Palette;
            }

            public ThreadPalette Palette
            {
                get { return fPalette; }
            }

            public override string ToString()
            {
                if (fPalette != null)
                {
                    // A name that is only whitespace counts as unnamed and gets the localised
                    // placeholder in angle brackets.
                    if (fPalette.PaletteName.Trim() != "")
                        return fPalette.PaletteName.Trim();
                    else
                        return "<" + CyneRa.LocalizationManager.Instance.GetValue("Common", "UnnamedPalette", "Zestaw bez nazwy") + ">";
                }
                else
                    return "<" + CyneRa.LocalizationManager.Instance.GetValue("Common", "UnnamedPalette", "Zestaw bez nazwy") + ">";
            }
        }

        /// <summary>
        /// Cached localisation singleton that LoadLanguage reads all captions from.
        /// </summary>
        private CyneRa.LocalizationManager lmgr;
        private IContainer components;
        private ThreadColorView threadColorView;
        private Button btnAnuluj;
        private Button btnZatwierdz;
        private GroupBox grbZestaw;
        private SelectPaletteControl selectPalette;

        public SelectThreadColorForm()
        {
            InitializeComponent();
            lmgr = CyneRa.LocalizationManager.Instance;
            LoadLanguage();
            // Controls must exist first, and LoadLanguage overwrites the designer texts. The view
            // starts with the selector's current palette, and later switches come through
            // selectPalette_PaletteChanged.
            threadColorView.Colors = selectPalette.ThreadPalette.ThreadColors;
            SetButtons();
        }

        private void LoadLanguage()
        {
            this.Text = lmgr.GetValue("Common", "SelectColor", "Wybierz kolor");
            btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
            btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
            grbZestaw.Text = lmgr.GetValue("Common", "ThreadPalette", "Zestaw");
        }

        /// <summary>
        /// Called from the constructor, after each palette switch and on each SelectedColorChanged,
        /// so OK follows the view's selection. If the view reports null after its Colors are
        /// replaced, OK is disabled again.
        /// </summary>
        private void SetButtons()
        {
            if (threadColorView.SelectedColor != null)
            {
                btnZatwierdz.Enabled = true;
                return;
            }

            btnZatwierdz.Enabled = false;
        }

        /// <summary>
        /// Read live from the view, so it reflects the selection at the moment of reading.
        /// </summary>
        public IxroVio.Threads.ThreadColor SelectedColor
        {
            get { return threadColorView.SelectedColor; }
        }

        private void btnAnuluj_Click(object sender, EventArgs e)
        {
            // On a form shown with ShowDialog, setting DialogResult closes the form, and
            // ShowDialog returns this value.
            this.DialogResult = DialogResult.Cancel;
        }

        private void btnZatwierdz_Click(object sender, EventArgs e)
        {
            // This button can only be clicked while SetButtons has enabled it, so a caller that
            // gets OK normally finds a non-null SelectedColor.
            this.DialogResult = DialogResult.OK;
        }

        private void threadColorView_SelectedColorChanged(object sender, EventArgs e)
        {
            SetButtons();
        }

        private void selectPalette_PaletteChanged(object Sender)
        {
            // A new palette replaces the colour list, so the button state is re-checked.
            threadColorView.Colors = selectPalette.ThreadPalette.ThreadColors;
            SetButtons();
        }

        /// <summary>
        /// Disposes the designer container only when called from Dispose(), not from the finaliser,
        /// then lets Form release the controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// OK starts disabled and the view's Colors start null until the constructor assigns them.
        /// The view is anchored on all four sides, so it is the part that would grow if the client
        /// size changed, while the buttons stay pinned bottom-right.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnAnuluj = new Button();
            this.btnZatwierdz = new Button();
            this.grbZestaw = new GroupBox();
            this.selectPalette = new SelectPaletteControl();
            this.threadColorView = new ThreadColorView();
            this.grbZestaw.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnAnuluj
            // 
            this.btnAnuluj.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnAnuluj.Location = new Point(266, 493);
            this.btnAnuluj.Name = "btnAnuluj";
            this.btnAnuluj.Size = new Size(75, 23);
            this.btnAnuluj.TabIndex = 3;
            this.btnAnuluj.Text = "Anuluj";
            this.btnAnuluj.UseVisualStyleBackColor = true;
            this.btnAnuluj.Click += new EventHandler(this.btnAnuluj_Click);
            // 
            // btnZatwierdz
            // 
            this.btnZatwierdz.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnZatwierdz.Enabled = false;
            this.btnZatwierdz.Location = new Point(185, 493);
            this.btnZatwierdz.Name = "btnZatwierdz";
            this.btnZatwierdz.Size = new Size(75, 23);
            this.btnZatwierdz.TabIndex = 4;
            this.btnZatwierdz.Text = "Zatwierdź";
            this.btnZatwierdz.UseVisualStyleBackColor = true;
            this.btnZatwierdz.Click += new EventHandler(this.btnZatwierdz_Click);
            // 
            // grbZestaw
            // 
            this.grbZestaw.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.grbZestaw.Controls.Add(this.selectPalette);
            this.grbZestaw.Location = new Point(12, 12);
            this.grbZestaw.Name = "grbZestaw";
            this.grbZestaw.Size = new Size(329, 139);
            this.grbZestaw.TabIndex = 5;
            this.grbZestaw.TabStop = false;
            this.grbZestaw.Text = "Zestaw";
            // 
            // selectPalette
            // 
            this.selectPalette.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.selectPalette.Location = new Point(12, 19);
            this.selectPalette.Name = "selectPalette";
            this.selectPalette.Size = new Size(304, 110);
            this.selectPalette.TabIndex = 6;
            this.selectPalette.PaletteChanged += new SelectPaletteControlEventHandler(this.selectPalette_PaletteChanged);
            // 
            // threadColorView
            // 
            this.threadColorView.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.threadColorView.Colors = null;
            this.threadColorView.Location = new Point(12, 164);
            this.threadColorView.Name = "threadColorView";
            this.threadColorView.Size = new Size(329, 323);
            this.threadColorView.TabIndex = 0;
            this.threadColorView.SelectedColorChanged += new EventHandler(this.threadColorView_SelectedColorChanged);
            // 
            // SelectThreadColorForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(353, 528);
            this.Controls.Add(this.grbZestaw);
            this.Controls.Add(this.btnZatwierdz);
            this.Controls.Add(this.btnAnuluj);
            this.Controls.Add(this.threadColorView);
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectThreadColorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Wybierz kolor";
            this.grbZestaw.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
