using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace Seldalia
{
	partial class GeneratePatternForm : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Button btnAnuluj;
		private System.Windows.Forms.Button btnZatwierdz;
		private System.Windows.Forms.TabControl tcZakladki;
		private System.Windows.Forms.TabPage tpPodstawowe;
		private System.Windows.Forms.TabPage tpZaawansowane;
		private System.Windows.Forms.GroupBox grbNici;
		private System.Windows.Forms.Label lblMaxLiczbakolorow;
		private System.Windows.Forms.Label lblZestaw;
		private System.Windows.Forms.TextBox txtLKolorow;
		private System.Windows.Forms.GroupBox grbOpcjeZaawansowane;
		private System.Windows.Forms.ComboBox cmbAlgorytm;
		private System.Windows.Forms.Label lblAlgorytm;
		private System.Windows.Forms.Label lblDithering;
		private System.Windows.Forms.ComboBox cmbDithering;
		private ABDesktopControls.SelectPatternSizeControl sizeControl;
		private ABDesktopControls.SelectPaletteControl selectPalette;
		private CyneRa.LocalizationManager lmgr;

		/// <summary>
		/// Czyszczenie wszystkich używanych zasobów.
		/// </summary>
		/// <param name="disposing">prawda, jeżeli zarządzane zasoby powinny zostać zlikwidowane; Fałsz w przeciwnym wypadku.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// Konstruktor klasy formatki generowania wzoru.
		/// </summary>
		/// <param name="ImgWidth">Szerokość obrazu</param>
		/// <param name="ImgHeight">Wysokość obrazu</param>
		public GeneratePatternForm(int ImgWidth, int ImgHeight) : base()
		{
			InitializeComponent();
			
			// Pobranie menedżera lokalizacji
			lmgr = CyneRa.LocalizationManager.Instance;
			LoadLanguage();
			
			// Ustaw proporcje
			sizeControl.ConstraintProportionsAspectRatio = (Convert.ToDouble(ImgWidth) / Convert.ToDouble(ImgHeight));
			
			// Ustaw maksymalną liczbę kolorów
			txtLKolorow.Text = "30";
			
			// Domyślny algorytm i dithering
			cmbAlgorytm.SelectedIndex = 2;
			cmbDithering.SelectedIndex = 1;
			
			SetButtons();
		}

		/// <summary>
		/// Metoda wywoływana przy tworzeniu formatki, celem ustawienia etykiet itp. na właściwych językach.
		/// </summary>
		private void LoadLanguage()
		{
			// Nazwa okienka
			this.Text = lmgr.GetValue("MainMenu", "GeneratePatternMenu", "Generuj wzór");

			// Przyciski
			btnZatwierdz.Text = lmgr.GetValue("Common", "OK", "Zatwierdź");
			btnAnuluj.Text = lmgr.GetValue("Common", "Cancel", "Anuluj");

			// Etykiety podstawowe
			tpPodstawowe.Text = lmgr.GetValue("GeneratePatternWindow", "Standard", "Podstawowe");
			tpZaawansowane.Text = lmgr.GetValue("GeneratePatternWindow", "Advanced", "Zaawansowane");
			
			// Sekcja nici
			grbNici.Text = lmgr.GetValue("Common", "Threads", "Nici");
			lblMaxLiczbakolorow.Text = lmgr.GetValue("GeneratePatternWindow", "MaxColorCount", "Maksymalna liczba kolorów") + ":";
			lblZestaw.Text = lmgr.GetValue("Common", "ThreadPalette", "Zestaw") + ":";

			// Sekcja opcji zaawansowanych			
			grbOpcjeZaawansowane.Text = lmgr.GetValue("GeneratePatternWindow", "AdvancedOptions", "Opcje zaawansowane");
			lblAlgorytm.Text = lmgr.GetValue("GeneratePatternWindow", "ColorSelectionAlgorithm", "Algorytm dobierania kolorów") + ":";
			lblDithering.Text = lmgr.GetValue("GeneratePatternWindow", "Dithering", "Dithering") + ":";
						
			// Uzupełnij combowe.			
			cmbAlgorytm.Items.Clear();	
			cmbAlgorytm.Items.Add(lmgr.GetValue("GeneratePatternWindow", "Popularity", "Popularność"));
			cmbAlgorytm.Items.Add(lmgr.GetValue("GeneratePatternWindow", "Elimination", "Eliminacja"));
			cmbAlgorytm.Items.Add(lmgr.GetValue("GeneratePatternWindow", "MulticriteriaElimination", "Eliminacja wielokryterialna") + " (" + lmgr.GetValue("GeneratePatternWindow", "Recommended", "zalecany") + ")");

			cmbDithering.Items.Clear();
			cmbDithering.Items.Add(lmgr.GetValue("GeneratePatternWindow", "NoDithering", "Bez ditheringu"));
			cmbDithering.Items.Add(lmgr.GetValue("GeneratePatternWindow", "FloydSteinberg", "Floyd - Steinberg") + " (" + lmgr.GetValue("GeneratePatternWindow", "Recommended", "zalecany") + ")");
		}
		
		/// <summary>
		/// Ustawia stan przycisków na podstawie poprawności danych.
		/// </summary>
		private void SetButtons()
		{
			if (selectPalette.ThreadPalette.ThreadColors.Count > 0 && sizeControl.PatternWidth > 0 && sizeControl.PatternHeight > 0 && this.PatternColorCount > 0) {
				btnZatwierdz.Enabled = (sizeControl.FabricDensity > 0 || sizeControl.PatternSizeUnit == IxroVio.ABPatternSizeUnit.Stitch);
			} else {
				btnZatwierdz.Enabled = false;
			}
		}

		#region " Właściwości publiczne (parametry generowania wzoru) "

		/// <summary>
		/// Wyznacza próg przezroczystości.
		/// </summary>
		/// <value>Pozostaw bez ustawienia, gdyż ustawiony na 128.</value>
		/// <returns>Wartość 128 (na sztywno).</returns>
		public byte AlphaThreshold
		{
			get { return 128; }
		}
		
		/// <summary>
		/// Zwraca lub ustawia szerokość wzoru.
		/// </summary>
		/// <value>Szerokość wzoru w jednostkach ustawionych w sizeControl.</value>
		/// <returns>Szerokość wzoru w jednostkach ustawionych w sizeControl.</returns>
		public int PatternWidth {
			get { return sizeControl.PatternWidth; }
			set { sizeControl.PatternWidth = value; }
		}

		/// <summary>
		/// Zwraca lub ustawia wysokość wzoru.
		/// </summary>
		/// <value>Wysokość wzoru w jednostkach ustawionych w sizeControl.</value>
		/// <returns>Wysokość wzoru w jednostkach ustawionych w sizeControl.</returns>
		public int PatternHeight {
			get { return sizeControl.PatternHeight; }
			set { sizeControl.PatternHeight = value; }
		}
		
		/// <summary>
		/// Zwraca lub ustawia maksymalną liczbę kolorów.
		/// </summary>
		/// <value>Maksymalna liczba kolorów we wzorze.</value>
		/// <returns>Maksymalna liczba kolorów we wzorze.</returns>
		public int PatternColorCount {
			get {
				int ret = 0;
				
				try {
					ret = Convert.ToInt32(txtLKolorow.Text);
				} catch (Exception ex) {
				}
				
				if (ret < 0) {
					ret = 0;
				}
				
				return ret;
			}
			set {
				txtLKolorow.Text = value.ToString();
			}
		}

		/// <summary>
		/// Name of the thread palette 
		/// </summary>
		/// <value>Nazwa palety nici, z której ma być dobrana paleta kolorów.</value>
		/// <returns>Nazwa palety nici, z której ma być dobrana paleta kolorów.</returns>
		public string ThreadPaletteName {
			get {
				return selectPalette.ThreadPalette.PaletteName;
			}
		}

		/// <summary>
		/// Thread colors
		/// </summary>
		/// <value>Paleta, z której mają zostać dobrane kolory.</value>
		/// <returns>Paleta, z której mają zostać dobrane kolory.</returns>
		public IxroVio.Threads.ThreadColorCollection ThreadColors {
			get { return selectPalette.ThreadPalette.ThreadColors; }
		}

		/// <summary>
		/// Zwraca algorytm redukcji kolorów.
		/// </summary>
		/// <value>Algorytm redukcji kolorów, wybrany w cmbAlgorytm</value>
		/// <returns>Algorytm redukcji kolorów, wybrany w cmbAlgorytm</returns>
		public IxroVio.ABColorReductionMode ColorReductionMode {
			get {
				IxroVio.ABColorReductionMode ret = IxroVio.ABColorReductionMode.MulticriteriaElimination;
	
				if (cmbAlgorytm.SelectedIndex == 0) {
					ret = IxroVio.ABColorReductionMode.Popularity;
				} else if (cmbAlgorytm.SelectedIndex == 1) {
					ret = IxroVio.ABColorReductionMode.Elimination;
				}
				
				return ret;
			}
			set {
				if (value == IxroVio.ABColorReductionMode.Popularity) {
					cmbAlgorytm.SelectedIndex = 0;
				} else if (value == IxroVio.ABColorReductionMode.Elimination) {
					cmbAlgorytm.SelectedIndex = 1;
				} else {
					cmbAlgorytm.SelectedIndex = 2;
				}
			}
		}

		/// <summary>
		/// Returns selected color dithering algorithm.
		/// </summary>
		/// <returns>Algorytm rozmycia kolorów wybrany w cmbDithering.</returns>
		public IxroVio.ABDitheringMode DitheringMode {
			get {
				IxroVio.ABDitheringMode ret = IxroVio.ABDitheringMode.NoDithering;

				if (cmbDithering.SelectedIndex == 1) {
					ret = IxroVio.ABDitheringMode.FloydSteinberg;
				}
				
				return ret;
			}
			set {
				if (value == IxroVio.ABDitheringMode.FloydSteinberg) {
					cmbDithering.SelectedIndex = 1;
				} else {
					cmbDithering.SelectedIndex = 0;
				}

			}
		}

		/// <summary>
		/// Returns specified fabric density.
		/// </summary>
		/// <returns>Gęstość splotu określona w sizeControl.</returns>
		public double FabricDensity {			
			get { return sizeControl.FabricDensity; }
		}
		
		/// <summary>
		/// Returns selected pattern size unit.
		/// </summary>
		/// <returns>Jednostka wymiaru wzoru wybrana w sizeControl.</returns>
		public IxroVio.ABPatternSizeUnit PatternSizeUnit {
			get { return sizeControl.PatternSizeUnit; }
		}
		#endregion
		
		#region " Obsluga zdarzen "

		/// <summary>
		/// Zatwierdza formatkę.
		/// </summary>
		/// <param name="sender">obiekt wywołujący.</param>
		/// <param name="e">argumenty zdarzenia.</param>
		private void btnZatwierdz_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
		}
		
		/// <summary>
		/// Anuluje formatkę.
		/// </summary>
		/// <param name="sender">obiekt wywołujący.</param>
		/// <param name="e">argumenty zdarzenia.</param>
		private void btnAnuluj_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
		}
		
		/// <summary>
		/// Aktualizuje stan przycisków po zmianie liczby kolorów.
		/// </summary>
		/// <param name="sender">obiekt wywołujący.</param>
		/// <param name="e">argumenty zdarzenia.</param>
		private void txtLKolorow_TextChanged(System.Object sender, System.EventArgs e)
		{
			SetButtons();
		}

		/// <summary>
		/// Aktualizuje stan przycisków po zmianie rozmiaru wzoru w sizeControl.
		/// </summary>
		private void sizeControl_ValueChange()
		{
			SetButtons();
		}

		/// <summary>
		/// When user changes thread palette in selectPalette, adjust buttons.
		/// </summary>
		/// <param name="Sender">obiekt wywołujący.</param>
		private void selectPalette_PaletteChanged(object Sender)
		{
			SetButtons();
		}

		#endregion
	}
}
