using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using IxroVio;
using IxroVio.GraphicFilters;

namespace ABStandardGraphicFilters
{
	/// <summary>
	/// Filtr "Owalna ramka" - zaokrągla tło wokół obrazu.
	/// </summary>
	public class OvalFrameFilter : GraphicFilter
	{
		/// <summary>
		/// Pradefiniowana ścieżka do klienckiego pliku XML oraz pakietu językowego.
		/// </summary>
		public override string NameLanguagePackage
		{
			get { return "ImageFilters"; }
		}

		/// <summary>
		/// Domyślnie zdefiniowany wpis identyfikujący nazwę filtra.
		/// </summary>
		public override string NameLanguageKey
		{
			get { return "OvalFrame"; }
		}

		/// <summary>
		/// Domyślnie zdefiniowane nazwa filtra.
		/// </summary>
		public override string NameLanguageDefault
		{
			get { return "Owalna ramka"; }
		}

		/// <summary>
		/// Pobiera typ filtra.
		/// </summary>
		public override ABGraphicFilterType FilterType
		{
			get { return ABGraphicFilterType.SpecialEffectFilter; }
		}

		/// <summary>
		/// Uruchamia logikę przetwarzania tego filtra.
		/// </summary>
		/// <param name="OwnerForm">Wskazuje obiekt formularza aplikacji klienckiej.</param>
		/// <param name="PictureIn">Wskazuje obiekt bitmapy wejściowej.</param>
		/// <param name="PictureOut">Wskazuje obiekt bitmapy wejściowej po zastosowaniu filtra.</param>
		/// <param name="ProgressHandler">Wskazuje delegat do obsługi postępu w wykonywanej operacji.</param>
		/// <returns>Wartość logiczna oznaczająca wykonanie metody.</returns>
		public override bool Execute(Form OwnerForm, Bitmap PictureIn, out Bitmap PictureOut, ProgressHandler ProgressHandler)
		{
			PictureOut = null;
			if (PictureIn == null) return false;
			bool IsOK = false;
			int Szer, Wys;
			// Scale the preview so its longer side is 250 px while keeping the aspect ratio. For
			// example, 1000x500 becomes 250x125.
			if ((float)PictureIn.Width / (float)PictureIn.Height >= 1.0)
			{
				Szer = 250;
				Wys = Math.Max(1, (int)((double)Szer * (double)PictureIn.Height/(double)PictureIn.Width));
			} 
			else
			{
				Wys = 250;
				Szer = Math.Max(1, (int)((double)Wys * (double)PictureIn.Width/(double)PictureIn.Height));
			}
			Bitmap PicPodgl = new Bitmap(PictureIn, new Size(Szer, Wys));
			OvalFrameForm MyForm = new OvalFrameForm(this, PicPodgl);
			MyForm.Owner = OwnerForm;
			if (MyForm.ShowDialog() == DialogResult.OK)
			{
				if (ProgressHandler != null) ProgressHandler(0);
				FilterImage(PictureIn, out PictureOut, ProgressHandler, MyForm.Szerokosc, MyForm.Wysokosc, MyForm.PrzesuniecieX,
					MyForm.PrzesuniecieY, MyForm.Kolor);
				IsOK = true;
			}
			MyForm.Dispose();
			PicPodgl.Dispose();
			if (ProgressHandler != null) ProgressHandler(100);
			return IsOK;
		} //Execute
		
		/// <summary>
		/// Realizuje operację graficzną zdefiniowaną w filtrze.
		/// </summary>
		/// <param name="PictureIn">Wskazuje obiekt bitmapy wejściowej.</param>
		/// <param name="PictureOut">Wskazuje obiekt bitmapy wyjściowej.</param>
		/// <param name="ProgressHandler">Wskazuje delegat do obsługi postępu w wykonywanej operacji.</param>
		/// <param name="Szerokosc">Szerokość ramki zdefiniowana w %.</param>
		/// <param name="Wysokosc">Wysokość ramki zdefiniowana w %.</param>
		/// <param name="PrzesuniecieX">Przesunięcie w osi X zdefiniowane w %.</param>
		/// <param name="PrzesuniecieY">Przesunięcie w osi Y zdefiniowane w %.</param>
		/// <param name="Kolor">Kolor ramki.</param>
		internal void FilterImage(Bitmap PictureIn, out Bitmap PictureOut, ProgressHandler ProgressHandler, double Szerokosc,
			double Wysokosc, double PrzesuniecieX, double PrzesuniecieY, Color Kolor)
		{
			// The frame is painted onto a clone, so PictureIn is never modified.
			PictureOut = (Bitmap)PictureIn.Clone();
			BitmapData PicOut = PictureOut.LockBits(new Rectangle(0, 0, PictureOut.Width, PictureOut.Height), ImageLockMode.ReadWrite,
				PixelFormat.Format32bppArgb);
			double SrodekX = PictureIn.Width / 2.0;
			double SrodekY = PictureIn.Height / 2.0;
			// Each semi-axis is half the image size plus half the given percentage of it. For
			// example, width 400 and Szerokosc 50 give 200 + 100 + 0.01 = 300.01. The 0.01 keeps
			// the axis non-zero when Szerokosc is -100, so the division below stays defined.
			double SzerOwal = ((double)PictureIn.Width * Szerokosc / 200.0) + SrodekX + 0.01;
			double WysOwal = ((double)PictureIn.Height * Wysokosc / 200.0) + SrodekY + 0.01;
			// The shift is a percentage of the full size added to the centre. For example, width
			// 400 and PrzesuniecieX 10 move the centre to x = 240.
			double PrzOwalX = ((double)PictureIn.Width * PrzesuniecieX / 100.0) + SrodekX;
			double PrzOwalY = ((double)PictureIn.Height * PrzesuniecieY / 100.0) + SrodekY;
			unsafe
			{
				int BytesPerPixelOut = 4;
				int HeightInPixelsOut = PictureOut.Height;
				int WidthInBytesOut = PicOut.Stride;
				IntPtr PtrFirstPixelOut = PicOut.Scan0;
				byte* PtrOut = (byte*)(void*)PtrFirstPixelOut;
				for (int i = 0; i < PictureOut.Height; i++)
				{
					for (int j = 0; j < PictureOut.Width; j++)
					{
						int jj2 = j * 4;
						byte* oldOut = PtrOut + (i * WidthInBytesOut) + jj2;
						byte Alfa = oldOut[3];
						int Red = oldOut[2];
						int Green = oldOut[1];
						int Blue = oldOut[0];

						// Ellipse test: pixels on or outside the ellipse (value >= 1) take the
						// frame colour, and pixels inside keep their original value.
						if ((((((double)j - PrzOwalX) * ((double)j - PrzOwalX)) / (SzerOwal * SzerOwal)) +
							(((double)i - PrzOwalY) * ((double)i - PrzOwalY)) / (WysOwal * WysOwal)) >= 1.0)
						{
							Red = Kolor.R;
							Green = Kolor.G;
							Blue = Kolor.B;
							// The frame is always opaque, whatever the alpha of Kolor.
							Alfa = 255;
						}

						//Uzyskanie efektów graficznych na bitmapie wyjściowej.
						oldOut[0] = (byte)(Blue);
						oldOut[1] = (byte)(Green);
						oldOut[2] = (byte)(Red);
						oldOut[3] = Alfa;
					}

					if (ProgressHandler != null)
					{
						double wk;
						wk = (double)i / (double)PictureIn.Height * 100d;
						ProgressHandler(wk);
					}
				}
			}
			PictureOut.UnlockBits(PicOut);
		} //FilterImage
	} //OvalFrameFilter
} //ABStandardGraphicFilters
