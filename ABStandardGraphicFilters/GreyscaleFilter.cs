using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using IxroVio;
using IxroVio.GraphicFilters;

namespace ABStandardGraphicFilters
{
	/// <summary>
	/// Filtr "Odcienie szarości" - konwertuje obraz kolorowy na odcienie szarości.
	/// </summary>
	public class GreyscaleFilter : GraphicFilter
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
			get { return "Greyscale"; }
		}

		/// <summary>
		/// Domyślnie zdefiniowane nazwa filtra.
		/// </summary>
		public override string NameLanguageDefault
		{
			get { return "Odcienie szarości"; }
		}

		/// <summary>
		/// Pobiera typ filtra.
		/// </summary>
		public override ABGraphicFilterType FilterType
		{
			get { return ABGraphicFilterType.QualityAdjustmentFilter; }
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
			// This filter has no dialog; it always runs and returns true for any non-null input.
			if (ProgressHandler != null) ProgressHandler(0);
			PictureOut = new Bitmap(PictureIn.Width, PictureIn.Height);
			// The caller's bitmap is locked directly and only read. It stays locked until the call
			// below, so the caller cannot use it before this method returns.
			BitmapData PicIn = PictureIn.LockBits(new Rectangle(0, 0, PictureIn.Width, PictureIn.Height), ImageLockMode.ReadWrite,
				PixelFormat.Format32bppArgb);
			BitmapData PicOut = PictureOut.LockBits(new Rectangle(0, 0, PictureOut.Width, PictureOut.Height), ImageLockMode.ReadWrite,
				PixelFormat.Format32bppArgb);

			unsafe
			{
				int BytesPerPixelIn = 4, BytesPerPixelOut = 4;
				int HeightInPixelsOut = PictureOut.Height;
				int WidthInBytesIn = PicIn.Stride;
				int WidthInBytesOut = PicOut.Stride;
				IntPtr PtrFirstPixelIn = PicIn.Scan0;
				IntPtr PtrFirstPixelOut = PicOut.Scan0;

				byte* PtrIn = (byte*)(void*)PtrFirstPixelIn;
				byte* PtrOut = (byte*)(void*)PtrFirstPixelOut;

				for (int i = 0; i < PictureIn.Height; i++)
				{
					for (int j = 0; j < PictureIn.Width; j++)
					{
						// Both bitmaps use 4 bytes per pixel, so the column offset is shared; only
						// the row stride differs between them.
						int jj2 = j * 4;
						byte* oldIn = PtrIn + (i * WidthInBytesIn) + jj2;
						byte A = oldIn[3];
						byte R = oldIn[2];
						byte G = oldIn[1];
						byte B = oldIn[0];

						// This is an unweighted mean with the fraction truncated. For example, R
						// 255, G 0, B 1 gives 256 / 3 = 85.33, which becomes 85. The maximum is
						// 255, so the value always fits in a byte.
						byte M = (byte)(((double)R + (double)G + (double)B) / 3.0);
						byte* oldOut = PtrOut + (i * WidthInBytesOut) + jj2;
						oldOut[0] = M;
						oldOut[1] = M;
						oldOut[2] = M;
						oldOut[3] = A; //Pozostawienie wartości Alpha.
					}

					if (ProgressHandler != null)
					{
						double wk;
						// Inside the loop, progress reaches at most (Height - 1) / Height * 100;
						// the final 100 is reported after unlocking.
						wk = (double)i / (double)PictureIn.Height * 100d;
						ProgressHandler(wk);
					}
				}
			}

			PictureOut.UnlockBits(PicOut);
			PictureIn.UnlockBits(PicIn);
			if (ProgressHandler != null) ProgressHandler(100);
			return true;
		} //Execute
	} //GreyscaleFilter
} //ABStandardGraphicFilters
