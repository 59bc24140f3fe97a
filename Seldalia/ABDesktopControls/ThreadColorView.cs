namespace ABDesktopControls {
	// System namespaces
	using System;
	using System.Drawing;
	using System.Windows.Forms;
	// IxroVio namespaces
	using IxroVio.Threads;
	// CyneRa namespaces
	using CyneRa;

	public partial class ThreadColorView : UserControl {
		private ConfigManager cmgr = null;
		private LocalizationManager lmgr = null;
		private ThreadColorCollection fColors;
		
		/// <summary>
		/// Zestaw kontrolki przechowujący dostępne kolory nici.
		/// </summary>
		public ThreadColorCollection Colors {
			get { return fColors; }
			set {
				fColors = value;
				ReloadList();
			}
		}
		/// <summary>
		/// Aktualnie zaznaczony kolor nici w kontrolce.
		/// </summary>
		public ThreadColor SelectedColor {
			get {
				if ( lsvPaleta.SelectedIndices.Count > 0 ) {
					ThreadColor k = ((ColorListItem)lsvPaleta.SelectedItems[0]).Color;
					// Returns a fresh copy built from the selected item's values, so callers can
					// change it without touching the item shown in the list; null when nothing is
					// selected.
					return new ThreadColor(k.Name, k.PaletteName, k.R, k.G, k.B);
				}
				return null;
			}
		}
		
		/// <summary>
		/// Obsługa zdarzeń (EventHandler) - zmiana aktualnie zaznaczonego koloru.
		/// </summary>
		public event EventHandler SelectedColorChanged;
		
		private class ColorListItem : ListViewItem {
			private ThreadColor fColor;
			
			public ColorListItem(ThreadColor Color) {
				fColor = Color;
				ReloadItem();
			}
			
			public ThreadColor Color {
				get { return fColor; }
			}
			public void ReloadItem() {
				// Clearing SubItems also resets the first cell, so Text is set again before the
				// palette name goes into the second column.
				SubItems.Clear();
				if ( fColor != null ) {
					Text = fColor.Name;
					SubItems.Add(fColor.PaletteName);
				}
			}
		}

		public ThreadColorView()
		{
			//
			// The InitializeComponent() call is required for Windows Forms designer support.
			//
			InitializeComponent();
			
			// Pobranie menadżera konfiguracji aplikacji:
			cmgr = ConfigManager.Instance;
			// Column headings follow language changes for the control's whole lifetime; Dispose
			// removes this handler so the shared manager keeps no reference to a closed control.
			cmgr.ApplicationLanguageChange += new ConfigEventHandler(OnLanguageChange);
			// Pobranie menadżera tłumaczeń aplikacji:
			lmgr = LocalizationManager.Instance;
			LoadLanguage();
		}
		private void LoadLanguage() {
			chKolor.Text = lmgr.GetValue("Common", "ColorName", "Kolor / Nazwa");
			chZestaw.Text = lmgr.GetValue("Common", "ThreadPalette", "Zestaw");
		}
		private void OnLanguageChange() {
			LoadLanguage();
		}
		
		/// <summary>
		/// Wymuszenie aktualizacji dostępnych kolorów w zestawie.
		/// </summary>
		private void ReloadList() {
			// Items are cleared before the images so no item is left pointing at an image index
			// that no longer exists.
			lsvPaleta.Items.Clear();
			lsvPaleta.BeginUpdate();
			imageList.Images.Clear();
			if ( fColors != null ) {
				for ( int i=0; i<fColors.Count; i++) {
					imageList.Images.Add(GetColorImage(i));
					ColorListItem item = new ColorListItem(fColors[i]);
					// The swatch for item i was added to imageList just before it, so image i and
					// item i always line up; reordering or skipping an add would show the wrong
					// swatches.
					item.ImageIndex = i;
					lsvPaleta.Items.Add(item);
				}
			}
			lsvPaleta.EndUpdate();
		}

		/// <summary>
		/// Obsługa zdarzenia - zmiana aktualnie zaznaczonego koloru.
		/// </summary>
		private void lsvPaleta_SelectedIndexChanged(object sender, EventArgs e) {
			// Fires for both selection and deselection, so a handler may find SelectedColor null.
			if ( SelectedColorChanged != null )
				SelectedColorChanged(this, e);
		}
		
		/// <summary>
		/// Utworzenie obrazka z kolorem nici na podstawie jego numeru.
		/// </summary>
		/// <param name="Index">Numer koloru.</param>
		/// <returns>Obrazek z kolorem nici.</returns>
		private Bitmap GetColorImage(int Index) {
			Bitmap k = null;
			if ( fColors != null && Index >= 0 && Index < fColors.Count ) {
				// Swatch size follows imageList.ImageSize (30x15), so each bitmap fits the list's
				// small-image slot without scaling.
				k = new Bitmap(imageList.ImageSize.Width, imageList.ImageSize.Height);
				ThreadColor t = fColors[Index];
				Graphics gr = Graphics.FromImage(k);
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(t.R, t.G, t.B)))
				using (Pen pen = new Pen(Color.FromArgb(0,0,0))) {
					gr.FillRectangle(brush, 0, 0, k.Width-1, k.Height-1);
					gr.DrawRectangle(pen, 0, 0, k.Width-1, k.Height-1);
				}
				gr.Dispose();
			}
			return k;
		}
	}
}
