/*
 * Colour balance filter. Execute opens ColorBalanceForm with a shrunken copy of the picture for
 * previews, and on OK runs FilterImage on the full picture with the three chosen percentages.
 * FilterImage works on a clone: it adds a fixed offset to the blue, green and red bytes of every
 * pixel and clamps each to 0..255, leaving alpha unchanged.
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
	/// Filtr "Balans kolorów" - przesuwa każdą ze składowych R, G, B o podany procent zakresu.
	/// </summary>
	public class ColorBalanceFilter : GraphicFilter
	{
		public override string NameLanguagePackage
		{
			get { return "ImageFilters"; }
		}

		public override string NameLanguageKey
		{
			get { return "ColorBalance"; }
		}

		public override string NameLanguageDefault
		{
			get { return "Balans kolorów"; }
		}

		public override ABGraphicFilterType FilterType
		{
			get { return ABGraphicFilterType.QualityAdjustmentFilter; }
		}

		public override bool Execute(Form OwnerForm, Bitmap PictureIn, out Bitmap PictureOut, ProgressHandler ProgressHandler)
		{
			PictureOut = null;
			if (PictureIn == null) return false;
			bool IsOK = false;
			int Szer, Wys;
			// The longer side of the preview becomes 250 and the other side keeps the aspect
			// ratio, with a minimum of 1. For example, 1000x400 gives 250x100 and 300x600 gives
			// 125x250.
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
			ColorBalanceForm MyForm = new ColorBalanceForm(this, new Bitmap(PictureIn, new Size(Szer, Wys)));
			MyForm.Owner = OwnerForm;
			if (MyForm.ShowDialog() == DialogResult.OK)
			{
				if (ProgressHandler != null) ProgressHandler(0);
				FilterImage(PictureIn, out PictureOut, ProgressHandler, MyForm.Czerwony, MyForm.Zielony, MyForm.Niebieski);
				IsOK = true;
			}
			MyForm.Dispose();
			// This line is reached on cancel as well, so a progress display ends at 100.
			// FilterImage's own last report is below 100.
			if (ProgressHandler != null) ProgressHandler(100);
			return IsOK;
		} //Execute

		/// <summary>
		/// Realizuje operację graficzną zdefiniowaną w filtrze.
		/// </summary>
		/// <param name="Czerwony">Przesunięcie czerwonego w % (-100..100).</param>
		/// <param name="Zielony">Przesunięcie zielonego w % (-100..100).</param>
		/// <param name="Niebieski">Przesunięcie niebieskiego w % (-100..100).</param>
		internal unsafe void FilterImage(Bitmap PictureIn, out Bitmap PictureOut, ProgressHandler ProgressHandler, double Czerwony,
			double Zielony, double Niebieski)
		{
			PictureOut = (Bitmap)PictureIn.Clone();
			// Locking as 32bpp ARGB gives four bytes per pixel in B, G, R, A order, whatever the
			// stored format is. The j * 4 step and the RGBComponentIndexes positions depend on
			// that layout.
			BitmapData PicOut = PictureOut.LockBits(new Rectangle(0, 0, PictureOut.Width, PictureOut.Height), ImageLockMode.ReadWrite,
				PixelFormat.Format32bppArgb);
			double[] Przes = new double[3];
			// A percentage becomes a byte offset here: 50 gives 127.5. A byte of 100 then becomes
			// 227 after the cast truncates, and a byte of 200 clamps to 255.
			Przes[RGBComponentIndexes.RIndex] = 2.55 * Czerwony;
			Przes[RGBComponentIndexes.GIndex] = 2.55 * Zielony;
			Przes[RGBComponentIndexes.BIndex] = 2.55 * Niebieski;
			byte* PtrOut = (byte*)(void*)PicOut.Scan0;
			for (int i = 0; i < PictureOut.Height; i++)
			{
				for (int j = 0; j < PictureOut.Width; j++)
				{
					byte* oldOut = PtrOut + (i * PicOut.Stride) + j * 4;
					for (int k = 0; k < 3; k++)
						oldOut[k] = (byte)Math.Max(0.0, Math.Min(255.0, oldOut[k] + Przes[k]));
				}

				if (ProgressHandler != null)
					ProgressHandler((double)i / (double)PictureIn.Height * 100d);
			}
			PictureOut.UnlockBits(PicOut);
		} //FilterImage
	} //ColorBalanceFilter
} //ABStandardGraphicFilters
