/*
 * Offers two ways to choose a thread palette: a drop-down filled in the constructor from the
 * installed palettes, or a file picked through a dialog and loaded by the palette file manager.
 * Two radio buttons decide which input is enabled. The ThreadPalette property reads the same radio
 * state and returns either the combo selection or the cached file palette. A mode switch, a new
 * list selection or a file load that yields at least one palette raises PaletteChanged with the
 * control as its only argument. Handlers then read ThreadPalette to get the current choice.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using CyneRa;
using IxroVio.Threads;
using ABThreadPalettes;

namespace ABDesktopControls
{
    /// <summary>
    /// Lets the user take a thread palette from the installed list or from a palette file, and
    /// raises PaletteChanged whenever the effective choice may have changed.
    /// </summary>
    public class SelectPaletteControl : UserControl
    {
        private IContainer components;
        private RadioButton rbLista;
        private RadioButton rbPlik;
        private ComboBox cmbNici;
        private TextBox txtPlik;
        private Button btnPlik;

        /// <summary>
        /// Holds the first palette from the last file that yielded any palettes. It is null until
        /// then, and it survives switches back to list mode, so returning to file mode restores it.
        /// </summary>
        private ThreadPalette fPaletteFromFile;

        private LocalizationManager lmgr;

        /// <summary>
        /// Backing delegate for PaletteChanged. The handlers below test it for null and then invoke
        /// it with this control.
        /// </summary>
        private event SelectPaletteControlEventHandler PaletteChangedEvent;
        public event SelectPaletteControlEventHandler PaletteChanged
        {
            add
            {
                SelectPaletteControlEventHandler tmpEventHandler;
                SelectPaletteControlEventHandler compareEventHandler;
                tmpEventHandler = PaletteChangedEvent;
                do
                {
                    compareEventHandler = tmpEventHandler;
                    // Lock-free subscribe: if another thread swapped the delegate between the read
                    // and the exchange, the loop retries with the newer value, so no subscriber is
                    // lost.
                    SelectPaletteControlEventHandler combinedEventHandler = (SelectPaletteControlEventHandler)Delegate.Combine(compareEventHandler, value);
                    tmpEventHandler = Interlocked.CompareExchange(ref PaletteChangedEvent, combinedEventHandler, compareEventHandler);
                } while ((tmpEventHandler != compareEventHandler));
            }
            remove
            {
                SelectPaletteControlEventHandler tmpEventHandler;
                SelectPaletteControlEventHandler compareEventHandler;
                tmpEventHandler = PaletteChangedEvent;
                do
                {
                    compareEventHandler = tmpEventHandler;
                    // Same retry loop as add; removing a handler that was never added leaves the
                    // delegate unchanged.
                    SelectPaletteControlEventHandler removeEventHandler = (SelectPaletteControlEventHandler)Delegate.Remove(compareEventHandler, value);
                    tmpEventHandler = Interlocked.CompareExchange(ref PaletteChangedEvent, removeEventHandler, compareEventHandler);
                } while ((tmpEventHandler != compareEventHandler));
            }
        }

        /// <summary>
        /// Child controls in Controls are disposed by base.Dispose, so only the components
        /// container needs a separate release, and only when it exists.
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
        /// Places the list row above the file row and checks list mode by default. The text box and
        /// browse button start disabled to match that default. Both radio buttons share one
        /// CheckedChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            rbLista = new RadioButton();
            rbPlik = new RadioButton();
            cmbNici = new ComboBox();
            txtPlik = new TextBox();
            btnPlik = new Button();
            this.SuspendLayout();
            // rbLista
            rbLista.AutoSize = true;
            rbLista.Checked = true;
            rbLista.Location = new Point(0, 3);
            rbLista.Name = "rbLista";
            rbLista.Size = new Size(91, 17);
            rbLista.TabIndex = 0;
            rbLista.TabStop = true;
            rbLista.Text = "Wybierz z listy";
            rbLista.UseVisualStyleBackColor = true;
            rbLista.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
            // rbPlik
            rbPlik.AutoSize = true;
            rbPlik.Location = new Point(0, 59);
            rbPlik.Name = "rbPlik";
            rbPlik.Size = new Size(96, 17);
            rbPlik.TabIndex = 1;
            rbPlik.Text = "Wczytaj z pliku";
            rbPlik.UseVisualStyleBackColor = true;
            rbPlik.CheckedChanged += new EventHandler(radioButton_CheckedChanged);
            // cmbNici
            cmbNici.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            cmbNici.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbNici.FormattingEnabled = true;
            cmbNici.Location = new Point(23, 26);
            cmbNici.Name = "cmbNici";
            cmbNici.Size = new Size(408, 21);
            cmbNici.TabIndex = 2;
            cmbNici.SelectedIndexChanged += new EventHandler(cmbNici_SelectedIndexChanged);
            // txtPlik
            txtPlik.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            txtPlik.Enabled = false;
            txtPlik.Location = new Point(23, 82);
            txtPlik.Name = "txtPlik";
            txtPlik.ReadOnly = true;
            txtPlik.Size = new Size(371, 20);
            txtPlik.TabIndex = 3;
            // btnPlik
            btnPlik.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btnPlik.Enabled = false;
            btnPlik.Location = new Point(400, 80);
            btnPlik.Name = "btnPlik";
            btnPlik.Size = new Size(31, 23);
            btnPlik.TabIndex = 4;
            btnPlik.Text = "...";
            btnPlik.UseVisualStyleBackColor = true;
            btnPlik.Click += new EventHandler(btnPlik_Click);
            // SelectPaletteControl
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(btnPlik);
            this.Controls.Add(txtPlik);
            this.Controls.Add(cmbNici);
            this.Controls.Add(rbPlik);
            this.Controls.Add(rbLista);
            this.Name = "SelectPaletteControl";
            this.Size = new Size(431, 124);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public SelectPaletteControl()
        {
            InitializeComponent();

            lmgr = LocalizationManager.Instance;
            // Must run after InitializeComponent because it overwrites texts on controls created
            // there. Each GetValue call takes a section, a key and fallback text.
            LoadLanguage();

            // Entries follow the manager's collection order, and each item keeps the palette
            // object it was given, so ThreadPalette hands back that same object.
            ThreadPaletteManager tpManager = ThreadPaletteManager.Instance;
            ThreadPaletteCollection palettes = tpManager.ThreadPalettes;
            // Nobody can subscribe before the constructor returns, so selecting the first palette
            // here raises nothing outside. With no installed palettes nothing is selected.
            for (int i = 0; i < palettes.Count; i++)
            {
                cmbNici.Items.Add(new NiciItem(palettes[i]));
                if (cmbNici.Items.Count > 0)
                {
                    cmbNici.SelectedIndex = 0;
                }
            }
        }

        private void LoadLanguage()
        {
            rbLista.Text = lmgr.GetValue("DesktopControls", "SelectFromList", "Wybierz z listy");
            rbPlik.Text = lmgr.GetValue("DesktopControls", "LoadFromFile", "Wczytaj z pliku");
        }

        public ThreadPalette ThreadPalette
        {
            // Never returns null. It falls back to a new empty palette when list mode has no
            // selection or file mode has no file loaded yet.
            get
            {
                ThreadPalette retVal = null;
                if (rbLista.Checked)
                {
                    // SelectedItem is null when nothing is selected, for example when no palettes
                    // are installed.
                    if (cmbNici.Items.Count > 0 && cmbNici.SelectedItem != null)
                    {
                        retVal = ((NiciItem)cmbNici.SelectedItem).Palette;
                    }
                }
                else
                {
                    retVal = fPaletteFromFile;
                }
                if (retVal == null)
                {
                    // A new object is created on each call, so two reads made without any choice
                    // return distinct empty palettes.
                    retVal = new ThreadPalette();
                }
                return retVal;
            }
        }

        private void radioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Switching modes raises CheckedChanged on both radio buttons, once for the one
            // cleared and once for the one set, so subscribers get PaletteChanged twice per
            // switch.
            if (rbLista.Checked)
            {
                // Only the active mode's inputs are enabled. The text box stays read-only in both
                // modes because it only displays the loaded palette's name.
                cmbNici.Enabled = true;
                txtPlik.Enabled = false;
                btnPlik.Enabled = false;
            }
            else
            {
                cmbNici.Enabled = false;
                txtPlik.Enabled = true;
                btnPlik.Enabled = true;
            }
            if (PaletteChangedEvent != null)
            {
                PaletteChangedEvent(this);
            }
        }

        private void btnPlik_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Multiselect = false;
            // The filter is a sequence of description|pattern pairs. The first entry matches four
            // extensions, the second only .nci, and the dialog opens on the first one.
            ofd.Filter = lmgr.GetValue("MainLabels", "AllFormats", "Wszystkie obsługiwane formaty") + "|*.nci;*.col;*.master;*.krd|" 
                + lmgr.GetValue("MainLabels", "SeldaliaThreadPaletteFilesLabel", "Pliki palet kolorów programu Seldalia") + " (*.nci)|*.nci";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // May return several palettes, one palette, none, or null for a format it cannot
                // read.
                ThreadPaletteCollection pals = ThreadPaletteFileManager.LoadThreadPalettes(ofd.FileName);
                // A null result is treated as an unknown format. An empty collection is ignored
                // silently and keeps the previous file palette.
                if (pals != null)
                {
                    if (pals.Count > 0)
                    {
                        // Only the first palette in a multi-palette file is used.
                        fPaletteFromFile = pals[0];
                        // Shows the palette's own name rather than the file path.
                        txtPlik.Text = fPaletteFromFile.PaletteName;

                        if (PaletteChangedEvent != null)
                        {
                            PaletteChangedEvent(this);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(lmgr.GetValue("CommonMessages", "UnknownFileFormatInfo", "Nieznany format pliku"), "Seldalia", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            // Runs after both OK and Cancel, so the dialog is released whichever button closed it.
            ofd.Dispose();
        }

        private void cmbNici_SelectedIndexChanged(object sender, EventArgs e)
        {
            // No palette is passed; subscribers call ThreadPalette, which in list mode now returns
            // the newly selected item's palette.
            if (PaletteChangedEvent != null)
            {
                PaletteChangedEvent(this);
            }
        }

        /// <summary>
        /// Wraps a palette so the combo box shows its PaletteName through ToString.
        /// </summary>
        private class NiciItem
        {
            private ThreadPalette fThreadPalette;
            /// <summary>
            /// Stores the palette reference exactly as given; the constructor passes each entry of
            /// the manager's collection.
            /// </summary>
            public NiciItem(ThreadPalette Palette)
            {
                fThreadPalette = Palette;
            }

            public ThreadPalette Palette
            {
                get { return fThreadPalette; }
            }

            public override string ToString()
            {
                return fThreadPalette.PaletteName;
            }
        }
    }
}
