/*
 * Draws a string in a font onto a grid of cells, one pixel per cell, and reports the layer's
 * colour position for covered cells and 0 elsewhere. Setting Text or Font measures the string and
 * resizes the layer, and every resize drops the cached cell mask. GetValue rebuilds the mask on
 * its first read after that. Clone copies the fields, shares the same Font object and leaves the
 * mask unbuilt. ClearColor and MergeColors renumber fColor when the palette changes.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace IxroVio.Patterns
{
	/// <summary>
	/// Layer whose cells are the text drawn with its font, one pixel to a cell. Setting Text or
	/// Font sizes the layer to the text; a size set afterwards crops or pads it.
	/// </summary>
	public class TextPatternLayer : CellPatternLayer
	{
		private	string		fText		= "";
		private	Font		fFont		= new Font("Arial", 10);
		private	int			fColor		= 0;
		private	CellType	fCellType	= CellType.FullStitch;
		// Cells covered by the text; null until needed after a change.
		private	bool[,]		fCells;

		/// <summary>
		/// Used only by Clone, which sets every field directly, so no text is measured here.
		/// </summary>
		private TextPatternLayer()
		{
		}
		public TextPatternLayer(string Name, string Text)
			: base(Name)
		{
			this.Text = Text;
		}

		public override bool CanMove
		{
			get
			{
				return true;
			}
		}

		public string Text
		{
			get
			{
				return fText;
			}
			set
			{
				fText = value;
				FitSize();
			}
		}
		public Font Font
		{
			get
			{
				return fFont;
			}
			set
			{
				if (value != null)
				{
					fFont = value;
					FitSize();
				}
			}
		}
		/// <summary>
		/// 1-based palette position, 0 for none; ignored out of range or with no owning pattern.
		/// </summary>
		public int Color
		{
			get
			{
				return fColor;
			}
			set
			{
				if (fPattern != null && value >= 0 && value <= fPattern.PaletteEntries.Count)
				{
					fColor = value;
					RefreshPattern();
				}
			}
		}
		public CellType CellType
		{
			get
			{
				return fCellType;
			}
			set
			{
				fCellType = value;
			}
		}

		private void FitSize()
		{
			using (Bitmap Picture = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(Picture))
			{
				SizeF Size = g.MeasureString(fText, fFont, PointF.Empty, StringFormat.GenericTypographic);
				SetSize((int)Math.Ceiling(Size.Width), (int)Math.Ceiling(Size.Height));
			}
		}
		public override void SetSize(int Width, int Height)
		{
			fCells = null;
			base.SetSize(Width, Height);
		}

		public override int GetValue(int x, int y)
		{
			if (!GetCell(ref x, ref y))
			{
				return 0;
			}
			if (fCells == null)
			{
				// Abs because a negative size mirrors the layer. GetCell has already folded x and
				// y into 0..|size|-1.
				fCells = new bool[Math.Abs(fWidth), Math.Abs(fHeight)];
				using (Bitmap Picture = new Bitmap(fCells.GetLength(0), fCells.GetLength(1)))
				{
					using (Graphics g = Graphics.FromImage(Picture))
					{
						g.TextRenderingHint = TextRenderingHint.SingleBitPerPixelGridFit;
						g.DrawString(fText, fFont, Brushes.Black, PointF.Empty, StringFormat.GenericTypographic);
					}
					for (int i = 0; i < Picture.Width; i++)
					{
						for (int j = 0; j < Picture.Height; j++)
						{
							// With single-bit rendering, a pixel the text touched is opaque black
							// and an untouched pixel keeps the new bitmap's transparent alpha 0,
							// so 128 splits the two cleanly.
							fCells[i, j] = Picture.GetPixel(i, j).A >= 128;
						}
					}
				}
			}
			return fCells[x, y] ? fColor : 0;
		}
		public override CellType GetCellType(int x, int y)
		{
			return fCellType;
		}

		internal override PatternLayer Clone(Pattern DestinationPattern)
		{
			TextPatternLayer Clone = new TextPatternLayer();

			// fCells stays null in the copy, so it draws its own mask on its first read.
			Clone.fId			= fId;
			Clone.fName			= fName;
			Clone.fX			= fX;
			Clone.fY			= fY;
			Clone.fActive		= fActive;
			Clone.fPattern		= DestinationPattern;
			Clone.fWidth		= fWidth;
			Clone.fHeight		= fHeight;
			Clone.fText			= fText;
			Clone.fFont			= fFont;
			Clone.fColor		= fColor;
			Clone.fCellType		= fCellType;

			return Clone;
		}

		// Palette color
		internal override void ClearColor(int Index)
		{
			// Removing palette Index 2 (position 3) turns fColor 3 into 0 and 5 into 4, and leaves
			// 2 as it is.
			if (fColor == Index + 1)
			{
				fColor = 0;
			}
			else if (fColor > Index + 1)
			{
				fColor--;
			}
		}
		internal override void MergeColors(int Index, int MergedIndex)
		{
			// Cells that used the merged colour now use the kept one at position Index + 1.
			if (fColor == MergedIndex + 1)
			{
				fColor = Index + 1;
			}
		}
	}
}
