/*
 * Shows a borderless, topmost window with the program name centred and closes it itself two
 * seconds after StartSplash is called; the timer is the only link between showing and closing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Seldalia
{
    /// <summary>
    /// Okno powitalne pokazywane przy starcie programu. Zamyka się samo po chwili.
    /// </summary>
    internal class SplashForm : Form
    {
        private IContainer components;
        private Label lblNazwa;
        private Timer tmrZamknij;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
            lblNazwa = new Label();
            tmrZamknij = new Timer(components);
            this.SuspendLayout();
            // lblNazwa
            lblNazwa.Dock = DockStyle.Fill;
            lblNazwa.Font = new Font("Microsoft Sans Serif", 24f, FontStyle.Bold);
            lblNazwa.Name = "lblNazwa";
            lblNazwa.Text = "Seldalia 5.0";
            lblNazwa.TextAlign = ContentAlignment.MiddleCenter;
            // tmrZamknij
            tmrZamknij.Interval = 2000;
            tmrZamknij.Tick += new EventHandler(tmrZamknij_Tick);
            // SplashForm
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.ClientSize = new Size(360, 180);
            this.Controls.Add(lblNazwa);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SplashForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        public SplashForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Pokazuje okno i uruchamia zegar, który je zamknie.
        /// </summary>
        public void StartSplash()
        {
            Show();
            // The timer starts only after Show, so the 2000 ms interval counts from when the
            // window appears.
            tmrZamknij.Start();
        }

        private void tmrZamknij_Tick(object sender, EventArgs e)
        {
            // Stopped first, so no second Tick reaches a form that is already closed.
            tmrZamknij.Stop();
            Close();
        }
    }
}
