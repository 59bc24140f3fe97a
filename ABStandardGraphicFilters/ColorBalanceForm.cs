/*
 * A modal dialog previews a colour balance adjustment before it is applied. Three track bars, each
 * limited to -100..100, hold the red, green and blue values. Every scroll calls the owning
 * filter's FilterImage on the stored preview bitmap with the three values. The result is shown in
 * the picture box, and the previously rendered bitmap is disposed. Texts come from the shared
 * LocalizationManager, and each lookup passes a package, a key and a Polish text. The OK and
 * Cancel buttons only set DialogResult, and the caller reads Czerwony, Zielony and Niebieski once
 * the dialog closes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using CyneRa;

namespace ABStandardGraphicFilters
{
	/// <summary>
	/// Formularz graficzny filtra "Balans kolorów"
	/// </summary>
	public class ColorBalanceForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label lblNiebieski;
		private System.Windows.Forms.TrackBar trackBar3;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblZielony;
		private System.Windows.Forms.TrackBar trackBar2;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label lblCzerwony;
		private System.Windows.Forms.Panel panImage;
		private System.Windows.Forms.PictureBox pctImage;
		private System.Windows.Forms.Button btnZatwierdz;
		private System.Windows.Forms.TrackBar trackBar1;
		private System.Windows.Forms.Button btnAnuluj;
		/// <summary>
		/// The filter that owns this dialog; its FilterImage renders every preview.
		/// </summary>
		private ColorBalanceFilter fParent;
		/// <summary>
		/// fPicture is passed unchanged to every FilterImage call, while fPictureDisp holds the
		/// latest rendered preview, which this form replaces and disposes in SetFilter.
		/// </summary>
		private Bitmap fPicture, fPictureDisp;
		LocalizationManager lmgr;

		protected override void Dispose( bool disposing )
		{
			if (disposing)
				if (components != null)
					components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Metoda generowany za pomocą automatycznie generowanego kodu w Visual Studio.
		/// </summary>
		private void InitializeComponent()
		{
			this.label5 = new System.Windows.Forms.Label();
			this.lblNiebieski = new System.Windows.Forms.Label();
			this.trackBar3 = new System.Windows.Forms.TrackBar();
			this.label3 = new System.Windows.Forms.Label();
			this.lblZielony = new System.Windows.Forms.Label();
			this.trackBar2 = new System.Windows.Forms.TrackBar();
			this.label2 = new System.Windows.Forms.Label();
			this.lblCzerwony = new System.Windows.Forms.Label();
			this.panImage = new System.Windows.Forms.Panel();
			this.pctImage = new System.Windows.Forms.PictureBox();
			this.btnZatwierdz = new System.Windows.Forms.Button();
			this.trackBar1 = new System.Windows.Forms.TrackBar();
			this.btnAnuluj = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.trackBar3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar2)).BeginInit();
			this.panImage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pctImage)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(424, 160);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(56, 16);
			this.label5.TabIndex = 23;
			this.label5.Text = "0";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblNiebieski
			// 
			this.lblNiebieski.Location = new System.Drawing.Point(272, 160);
			this.lblNiebieski.Name = "lblNiebieski";
			this.lblNiebieski.Size = new System.Drawing.Size(152, 16);
			this.lblNiebieski.TabIndex = 22;
			this.lblNiebieski.Text = "Niebieski:";
			// 
			// trackBar3
			// 
			this.trackBar3.Location = new System.Drawing.Point(264, 176);
			this.trackBar3.Maximum = 100;
			this.trackBar3.Minimum = -100;
			this.trackBar3.Name = "trackBar3";
			this.trackBar3.Size = new System.Drawing.Size(232, 45);
			this.trackBar3.TabIndex = 21;
			this.trackBar3.TickFrequency = 100;
			this.trackBar3.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.trackBar3.Scroll += new System.EventHandler(this.trackBar_Scroll);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(424, 96);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 20;
			this.label3.Text = "0";
			this.label3.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblZielony
			// 
			this.lblZielony.Location = new System.Drawing.Point(272, 96);
			this.lblZielony.Name = "lblZielony";
			this.lblZielony.Size = new System.Drawing.Size(152, 16);
			this.lblZielony.TabIndex = 19;
			this.lblZielony.Text = "Zielony:";
			// 
			// trackBar2
			// 
			this.trackBar2.Location = new System.Drawing.Point(264, 112);
			this.trackBar2.Maximum = 100;
			this.trackBar2.Minimum = -100;
			this.trackBar2.Name = "trackBar2";
			this.trackBar2.Size = new System.Drawing.Size(232, 45);
			this.trackBar2.TabIndex = 18;
			this.trackBar2.TickFrequency = 100;
			this.trackBar2.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.trackBar2.Scroll += new System.EventHandler(this.trackBar_Scroll);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(424, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 17;
			this.label2.Text = "0";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// lblCzerwony
			// 
			this.lblCzerwony.Location = new System.Drawing.Point(272, 32);
			this.lblCzerwony.Name = "lblCzerwony";
			this.lblCzerwony.Size = new System.Drawing.Size(144, 16);
			this.lblCzerwony.TabIndex = 16;
			this.lblCzerwony.Text = "Czerwony:";
			// 
			// panImage
			// 
			this.panImage.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panImage.Controls.Add(this.pctImage);
			this.panImage.Location = new System.Drawing.Point(8, 8);
			this.panImage.Name = "panImage";
			this.panImage.Size = new System.Drawing.Size(254, 254);
			this.panImage.TabIndex = 14;
			// 
			// pctImage
			// 
			this.pctImage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pctImage.Location = new System.Drawing.Point(0, 0);
			this.pctImage.Name = "pctImage";
			this.pctImage.Size = new System.Drawing.Size(250, 250);
			this.pctImage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.pctImage.TabIndex = 0;
			this.pctImage.TabStop = false;
			// 
			// btnZatwierdz
			// 
			this.btnZatwierdz.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnZatwierdz.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnZatwierdz.Location = new System.Drawing.Point(338, 266);
			this.btnZatwierdz.Name = "btnZatwierdz";
			this.btnZatwierdz.Size = new System.Drawing.Size(75, 23);
			this.btnZatwierdz.TabIndex = 13;
			this.btnZatwierdz.Text = "Zatwierdź";
			this.btnZatwierdz.Click += new System.EventHandler(this.btnZatwierdz_Click);
			// 
			// trackBar1
			// 
			this.trackBar1.Location = new System.Drawing.Point(264, 48);
			this.trackBar1.Maximum = 100;
			this.trackBar1.Minimum = -100;
			this.trackBar1.Name = "trackBar1";
			this.trackBar1.Size = new System.Drawing.Size(232, 45);
			this.trackBar1.TabIndex = 15;
			this.trackBar1.TickFrequency = 100;
			this.trackBar1.TickStyle = System.Windows.Forms.TickStyle.TopLeft;
			this.trackBar1.Scroll += new System.EventHandler(this.trackBar_Scroll);
			// 
			// btnAnuluj
			// 
			this.btnAnuluj.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAnuluj.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAnuluj.Location = new System.Drawing.Point(418, 266);
			this.btnAnuluj.Name = "btnAnuluj";
			this.btnAnuluj.Size = new System.Drawing.Size(75, 23);
			this.btnAnuluj.TabIndex = 12;
			this.btnAnuluj.Text = "Anuluj";
			this.btnAnuluj.Click += new System.EventHandler(this.btnAnuluj_Click);
			// 
			// ColorBalanceForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(498, 296);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.lblNiebieski);
			this.Controls.Add(this.trackBar3);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblZielony);
			this.Controls.Add(this.trackBar2);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblCzerwony);
			this.Controls.Add(this.panImage);
			this.Controls.Add(this.btnZatwierdz);
			this.Controls.Add(this.trackBar1);
			this.Controls.Add(this.btnAnuluj);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ColorBalanceForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Balans kolorów";
			((System.ComponentModel.ISupportInitialize)(this.trackBar3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar2)).EndInit();
			this.panImage.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pctImage)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.trackBar1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		/// <summary>
		/// Konstruktor główny.
		/// </summary>
		/// <param name="Parent">Wskazuje filtr, z którym jest formularz powiązany.</param>
		/// <param name="PicturePreview">Wskazuje podgląd filtrowanego obrazu.</param>
		public ColorBalanceForm(ColorBalanceFilter Parent, Bitmap PicturePreview)
		{
			// Order matters: LoadLanguage reads lmgr, and SetFilter needs fParent and fPicture, so
			// both must be assigned before these calls.
			InitializeComponent();
			lmgr = LocalizationManager.Instance;
			LoadLanguage();
			fParent = Parent;
			fPicture = PicturePreview;
			// The first preview uses each track bar's starting value of 0, so it is rendered
			// before the user moves anything.
			SetFilter();
		} //ColorBalanceForm

		/// <summary>
		/// Wczytuje do komponentów formularza treść w odpowiednim języku.
		/// </summary>
		private void LoadLanguage()
		{
			Text = lmgr.GetValue("ImageFilters", "ColorBalance", "Balans kolorów");
			btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
			btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");
			// The colon is appended after the lookup, so translated entries do not need one of
			// their own.
			lblCzerwony.Text = lmgr.GetValue("ImageFilters", "Red", "Czerwony") + ":";
			lblZielony.Text = lmgr.GetValue("ImageFilters", "Green", "Zielony") + ":";
			lblNiebieski.Text = lmgr.GetValue("ImageFilters", "Blue", "Niebieski") + ":";
		} //LoadLanguage

		/// <summary>
		/// Pobiera ustawiony procent Red.
		/// </summary>
		public double Czerwony
		{
			// The track bars are limited to -100..100, so each value is a whole number in that
			// range.
			get { return (double)trackBar1.Value; }
		} //Czerwony
		/// <summary>
		/// Pobiera ustawiony procent Green.
		/// </summary>
		public double Zielony
		{
			get { return (double)trackBar2.Value; }
		} //Zielony
		/// <summary>
		/// Pobiera ustawiony procent Blue.
		/// </summary>
		public double Niebieski
		{
			get { return (double)trackBar3.Value; }
		} //Niebieski

		/// <summary>
		/// Ustawia filtr.
		/// </summary>
		private void SetFilter()
		{
			// This runs on every scroll event and replaces the preview bitmap with a new one. A
			// null handler means the preview reports no progress.
			Bitmap Poprzedni = fPictureDisp;
			fParent.FilterImage(fPicture, out fPictureDisp, null, Czerwony, Zielony, Niebieski);
			pctImage.Image = fPictureDisp;
			// The old bitmap is disposed only after pctImage points to the new one, so the picture
			// box never shows a disposed image; on the first call Poprzedni is null and nothing is
			// disposed.
			if (Poprzedni != null) Poprzedni.Dispose();
			// label2, label3 and label5 show the red, green and blue values in that order.
			label2.Text = Czerwony.ToString();
			label3.Text = Zielony.ToString();
			label5.Text = Niebieski.ToString();
		} //SetFilter

		private void btnZatwierdz_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult closes the modal dialog, after which the caller reads Czerwony,
			// Zielony and Niebieski.
			DialogResult = DialogResult.OK;
		} //btnZatwierdz_Click

		private void btnAnuluj_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		} //btnAnuluj_Click

		/// <summary>
		/// All three track bars share this handler, so any change recomputes the whole preview.
		/// </summary>
		private void trackBar_Scroll(object sender, System.EventArgs e)
		{
			SetFilter();
		} //trackBar_Scroll
	} //ColorBalanceForm
} //ABStandardGraphicFilters
