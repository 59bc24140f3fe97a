/*
 * Blurs a bitmap with a 3x3 convolution whose strength the user picks in a modal dialog. Execute
 * shows BlurForm for the input image and, only when the dialog returns OK, passes its Skala value
 * to FilterImage for the whole image at its original size. FilterImage samples a crop rectangle of
 * a private clone of the input and scales it to the requested output size. Each output pixel is a
 * weighted average of its source pixel and that pixel's eight neighbours. Progress goes to the
 * optional ProgressHandler as a percentage, starting at 0 and ending with 100 from Execute.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using IxroVio;
using IxroVio.GraphicFilters;

namespace ABStandardGraphicFilters
{
	/// <summary>
	/// Filtr "Rozmywanie" - wygładza obraz poprzez usuwanie szczegółów.
	/// </summary>
	public class BlurFilter : GraphicFilter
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
			get { return "Blur"; }
		}

		/// <summary>
		/// Domyślnie zdefiniowane nazwa filtra.
		/// </summary>
		public override string NameLanguageDefault
		{
			get { return "Rozmyj obraz"; }
		}

		/// <summary>
		/// Pobiera typ filtra.
		/// </summary>
		public override ABGraphicFilterType FilterType
		{
			get { return ABGraphicFilterType.ConvolutionFilter; }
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
			// A null input yields false with PictureOut left null, before any dialog is shown.
			if (PictureIn == null) return false;
			bool IsOK = false;
			BlurForm MyForm = new BlurForm(this, PictureIn);
			MyForm.Owner = OwnerForm;
			// Cancelling the dialog skips filtering, so PictureOut stays null and the method
			// returns false.
			if (MyForm.ShowDialog() == DialogResult.OK)
			{
				if (ProgressHandler != null) ProgressHandler(0);
				FilterImage(PictureIn, new Rectangle(0, 0, PictureIn.Width, PictureIn.Height), new Size(PictureIn.Width, PictureIn.Height),
					out PictureOut, ProgressHandler, MyForm.Skala);
				IsOK = true;
			}
			MyForm.Dispose();
			// Sent after the dialog closes whether or not filtering ran; it also completes the
			// bar, since FilterImage reports at most (Height-1)/Height of 100.
			if (ProgressHandler != null) ProgressHandler(100);
			return IsOK;
		} //Execute
		
		/// <summary>
		/// Realizuje operację graficzną zdefiniowaną w filtrze.
		/// </summary>
		/// <param name="PictureIn">Wskazuje obiekt bitmapy wejściowej.</param>
		/// <param name="CropRectangle">Wskazuje prostokąt z bitmapy wejściowej.</param>
		/// <param name="PictureOutSize">Wskazuje wymaganą wielkość bitmapy wyjściowej.</param>
		/// <param name="PictureOut">Wskazuje obiekt bitmapy wyjściowej.</param>
		/// <param name="ProgressHandler">Wskazuje delegat do obsługi postępu w wykonywanej operacji.</param>
		/// <param name="Skala">Wartość rozmycia.</param>
		internal void FilterImage(Bitmap PictureIn, Rectangle CropRectangle, Size PictureOutSize, out Bitmap PictureOut, ProgressHandler ProgressHandler, double Skala)
		{
			int Xp0 = CropRectangle.X;
			int Yp0 = CropRectangle.Y;
			int Wsp = CropRectangle.Width;
			int Hsp = CropRectangle.Height;
			// Clamps the crop rectangle into the input: the origin to the last valid pixel, the
			// size to what remains from that origin. For example, X=-5 and Width=2000 on an
			// 800-wide image give X=0 and Width=800.
			if (Xp0 < 0) Xp0 = 0;
			if (Xp0 > PictureIn.Width - 1) Xp0 = PictureIn.Width - 1;
			if (Yp0 < 0) Yp0 = 0;
			if (Yp0 > PictureIn.Height - 1) Yp0 = PictureIn.Height - 1;
			if (Wsp < 0) Wsp = 0;
			if (Wsp > PictureIn.Width - Xp0) Wsp = PictureIn.Width - Xp0;
			if (Hsp < 0) Hsp = 0;
			if (Hsp > PictureIn.Height - Yp0) Hsp = PictureIn.Height - Yp0;
			
			//Macierz filtra rozmywającego 3x3.
			double sc = Skala / 100;
			// Each neighbour weighs (Skala/100) squared and the centre weighs 1. Skala 100 gives
			// sc=1 and wsp=9, a plain 3x3 mean. Skala 50 gives sc=0.25 and wsp=3, so the centre
			// keeps 1/3 and each neighbour adds 1/12. Skala 0 copies the sampled pixel.
			sc *= sc;
			Double[,] ml = {
				{sc,      sc,     sc},
				{sc,		1.0,  sc},
				{sc,      sc,     sc}
				};
			// The sum of all weights is used as the divisor, so a uniform area keeps its
			// brightness.
			double wsp = ml[0, 0] + ml[0, 1] + ml[0, 2] + ml[1, 0] + ml[1, 1] + ml[1, 2] + ml[2, 0] + ml[2, 1] + ml[2, 2];
			double przes = 0;
			// Reads come from a clone, which is unlocked and disposed at the end, so PictureIn
			// itself is never locked here.
			Bitmap iwejsc = (Bitmap)PictureIn.Clone();
			BitmapData PicIn = iwejsc.LockBits(new Rectangle(0, 0, iwejsc.Width, iwejsc.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);

			PictureOut = new Bitmap(PictureOutSize.Width, PictureOutSize.Height, PixelFormat.Format32bppArgb);
			BitmapData PicOut = PictureOut.LockBits(new Rectangle(0, 0, PictureOut.Width, PictureOut.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
			
			unsafe
			{
				// Both locks request Format32bppArgb, so each pixel is 4 bytes in memory order
				// blue, green, red, alpha. Rows advance by Stride, which can exceed Width*4.
				int BytesPerPixelOut = 4, ii2, jj2;
				int HeightInPixelsOut = PictureOut.Height;
				int WidthInBytesOut = PicOut.Stride;
				int BytesPerPixelIn = 4;
				int WidthInBytesIn = PicIn.Stride;
				IntPtr PtrFirstPixelOut = PicOut.Scan0;
				IntPtr PtrFirstPixelIn = PicIn.Scan0;
				byte* PtrOut = (byte*)(void*)PtrFirstPixelOut;
				byte* PtrIn = (byte*)(void*)PtrFirstPixelIn;
				for (int i = 0; i < PictureOut.Height; i++)
				{
					// Nearest-lower sampling maps the output grid into the crop. With Hsp=100 and
					// an output height of 50, row i=10 reads source row 20.
					ii2 = i * Hsp / PictureOut.Height + Yp0;
					for (int j = 0; j < PictureOut.Width; j++)
					{
						jj2 = j * Wsp / PictureOut.Width + Xp0;
						// Neighbour columns and rows are clamped to the whole image, not to the
						// crop. Image edge pixels therefore reuse themselves, and a crop edge
						// still blends pixels just outside it.
						int LewaK = jj2 - 1;
						if (LewaK < 0) LewaK = 0;
						int CentralnaK = jj2;
						int PrawaK = jj2 + 1;
						if (PrawaK > iwejsc.Width - 1) PrawaK = iwejsc.Width - 1;
						int GoraW = ii2 - 1;
						if (GoraW < 0) GoraW = 0;
						int CentralneW = ii2;
						int DolW = ii2 + 1;
						if (DolW > iwejsc.Height - 1) DolW = iwejsc.Height - 1;

						byte* LewaGorna = PtrIn + (GoraW * WidthInBytesIn) + (LewaK * BytesPerPixelIn);
						byte* CentralnaGorna = PtrIn + (GoraW * WidthInBytesIn) + (CentralnaK * BytesPerPixelIn);
						byte* PrawaGorna = PtrIn + (GoraW * WidthInBytesIn) + (PrawaK * BytesPerPixelIn);
						byte* LewaSrodkowa = PtrIn + (CentralneW * WidthInBytesIn) + (LewaK * BytesPerPixelIn);
						byte* CentralnaSrodkowa = PtrIn + (CentralneW * WidthInBytesIn) + (CentralnaK * BytesPerPixelIn);
						byte* PrawaSrodkowa = PtrIn + (CentralneW * WidthInBytesIn) + (PrawaK * BytesPerPixelIn);
						byte* LewaDolna = PtrIn + (DolW * WidthInBytesIn) + (LewaK * BytesPerPixelIn);
						byte* CentralnaDolna = PtrIn + (DolW * WidthInBytesIn) + (CentralnaK * BytesPerPixelIn);
						byte* PrawaDolna = PtrIn + (DolW * WidthInBytesIn) + (PrawaK * BytesPerPixelIn);


						byte* oldOut = PtrOut + (i * WidthInBytesOut) + (j * BytesPerPixelOut);
						// Channel index 2 is red, 1 is green and 0 is blue, matching the byte
						// order above.
						double Red = ((LewaGorna[2] * ml[0, 0]) + (CentralnaGorna[2] * ml[0, 1]) + (PrawaGorna[2] * ml[0, 2])
							+ (LewaSrodkowa[2] * ml[1, 0]) + (CentralnaSrodkowa[2] * ml[1, 1]) + (PrawaSrodkowa[2] * ml[1, 2])
							+ (LewaDolna[2] * ml[2, 0]) + (CentralnaDolna[2] * ml[2, 1]) + (PrawaDolna[2] * ml[2, 2])) / wsp + przes;
						double Green = ((LewaGorna[1] * ml[0, 0]) + (CentralnaGorna[1] * ml[0, 1]) + (PrawaGorna[1] * ml[0, 2])
							+ (LewaSrodkowa[1] * ml[1, 0]) + (CentralnaSrodkowa[1] * ml[1, 1]) + (PrawaSrodkowa[1] * ml[1, 2])
							+ (LewaDolna[1] * ml[2, 0]) + (CentralnaDolna[1] * ml[2, 1]) + (PrawaDolna[1] * ml[2, 2])) / wsp + przes;
						double Blue = ((LewaGorna[0] * ml[0, 0]) + (CentralnaGorna[0] * ml[0, 1]) + (PrawaGorna[0] * ml[0, 2])
							+ (LewaSrodkowa[0] * ml[1, 0]) + (CentralnaSrodkowa[0] * ml[1, 1]) + (PrawaSrodkowa[0] * ml[1, 2])
							+ (LewaDolna[0] * ml[2, 0]) + (CentralnaDolna[0] * ml[2, 1]) + (PrawaDolna[0] * ml[2, 2])) / wsp + przes;

						// Values are clamped before the byte cast, which truncates, so 127.8
						// becomes 127.
						if (Red < 0.0) Red = 0.0;
						if (Red > 255.0) Red = 255.0;
						if (Green < 0.0) Green = 0.0;
						if (Green > 255.0) Green = 255.0;
						if (Blue < 0.0) Blue = 0.0;
						if (Blue > 255.0) Blue = 255.0;

						//Uzyskanie efektów graficznych na bitmapie wyjściowej.
						oldOut[0] = (byte)(Blue);
						oldOut[1] = (byte)(Green);
						oldOut[2] = (byte)(Red);
						// Alpha is copied from the sampled centre pixel, not blurred.
						oldOut[3] = CentralnaSrodkowa[3];
					}

					// Progress is reported after each row as i/height*100, so the last row reports
					// below 100.
					if (ProgressHandler != null)
					{
						double wk;
						wk = (double)i / (double)HeightInPixelsOut * 100d;
						ProgressHandler(wk);
					}
				}
			}
			// Both bitmaps are unlocked before the clone is disposed; PictureOut is handed to the
			// caller.
			PictureOut.UnlockBits(PicOut);
			iwejsc.UnlockBits(PicIn);
			iwejsc.Dispose();
		} //FilterImage
	} //BlurFilter
} //ABStandardGraphicFilters
