/*
 * A movable, resizable cell layer drawing one line, rectangle or ellipse that fills its width by
 * height box, possibly with negative sizes. GetValue gives each cell's 1-based palette color, or 0
 * for empty, using the border color near the outline and the fill color inside. Every cell shares
 * one stitch type, and setters that change the drawing ask the owning pattern to recount colors.
 */
using System;

namespace IxroVio.Patterns
{
	public class ShapePatternLayer : CellPatternLayer
	{
		// Figure properties
		private	double	fBorderWidth	= 1;

		// Paint properties
		private	int				fColor		= 0;
		private	int				fFillColor	= 0;
		private	ShapeLayerType	fShapeType	= ShapeLayerType.Line;
		private	CellType		fCellType	= CellType.FullStitch;
			

		// CTOR
		private ShapePatternLayer()
		{
		}
		public ShapePatternLayer(string Name)
			: base(Name)
		{
		}

		// Patterns stuff

		public override bool CanMove
		{
			get
			{
				return true;
			}
		}
		public override bool CanResize
		{
			get
			{
				return true;
			}
		}

		public double BorderWidth
		{
			get
			{
				return fBorderWidth;
			}
			set
			{
				if (value >= 0)
				{
					fBorderWidth = value;
					if (fPattern != null)
					{
						fPattern.RefreshColorCount();
					}
				}
			}
		}

		public int Color
		{
			get
			{
				return fColor;
			}
			set
			{
				// Values outside 0..palette count, or any value while no pattern is attached, are
				// ignored.
				if (fPattern != null && value >= 0 && value <= fPattern.PaletteEntries.Count)
				{
					fColor = value;
					if (fPattern != null)
					{
						fPattern.RefreshColorCount();
					}
				}
			}
		}
		public int FillColor
		{
			get
			{
				return fFillColor;
			}
			set
			{
				if (fPattern != null && value >= 0 && value <= fPattern.PaletteEntries.Count)
				{
					fFillColor = value;
					if (fPattern != null)
					{
						fPattern.RefreshColorCount();
					}
				}
			}
		}
		public ShapeLayerType ShapeType
		{
			get
			{
				return fShapeType;
			}
			set
			{
				fShapeType = value;
				if (fPattern != null)
				{
					fPattern.RefreshColorCount();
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
				if (fPattern != null)
				{
					fPattern.RefreshColorCount();
				}
			}
		}

		/// <summary>
		/// Cells are tested by their centres. Math.Abs on x + 0.5 and on the size mirrors a box
		/// with negative width or height onto positive coordinates.
		/// </summary>
		public override int GetValue(int x, int y)
		{
			int Value = 0;
			switch (fShapeType)
			{
				case ShapeLayerType.Ellipse:
				{
					if (fWidth > 0 && x >= 0 && x < fWidth
						|| fWidth < 0 && x < 0 && x >= fWidth)
					{
						if (fHeight > 0 && y >= 0 && y < fHeight
							|| fHeight < 0 && y < 0 && y >= fHeight)
						{
							// Inside the outer ellipse, a cell takes the fill color only if it is
							// also inside the ellipse shrunk by BorderWidth on each radius.
							// Example, 10x10 with border 2: cell (5,5) gives 0.02 outer and 0.06
							// inner, so fill; cell (0,5) gives 0.82 outer and 2.28 inner, so
							// border color.
							double Ra = Math.Abs(fWidth) / 2.0;
							double Rb = Math.Abs(fHeight) / 2.0;
							double dx = Math.Abs((double)x + 0.5) - Ra;
							double dy = Math.Abs((double)y + 0.5) - Rb;
							if ((dx * dx) / (Ra * Ra) + (dy * dy) / (Rb * Rb) <= 1)
							{
								double Ra2 = Math.Abs(fWidth) / 2.0 - fBorderWidth;
								double Rb2 = Math.Abs(fHeight) / 2.0 - fBorderWidth;
								if ((dx * dx) / (Ra2 * Ra2) + (dy * dy) / (Rb2 * Rb2) <= 1 && Ra2 >= 0 && Rb2 >= 0)
								{
									Value = fFillColor;
								}
								else
								{
									Value = fColor;
								}
							}
						}
					}
					break;
				}
				case ShapeLayerType.Rectangle:
				{
					if (fWidth >= 0 && x >= 0 && x < fWidth
						|| fWidth < 0 && x < 0 && x >= fWidth)
					{
						if (fHeight >= 0 && y >= 0 && y < fHeight
							|| fHeight < 0 && y < 0 && y >= fHeight)
						{
							// Cells within BorderWidth of any edge take the border color and the
							// rest the fill. For example, width 5 with border 1 gives border at x
							// 0 and 4 and fill at x 1 to 3.
							if (x >= -fBorderWidth && x < fBorderWidth
								|| x >= fWidth - fBorderWidth && x < fWidth + fBorderWidth
								|| y >= -fBorderWidth && y < fBorderWidth
								|| y >= fHeight - fBorderWidth && y < fHeight + fBorderWidth)
							{
								Value = fColor;
							}
							else
							{
								Value = fFillColor;
							}
						}
					}
					break;
				}
				case ShapeLayerType.Line:
				{
					if (fWidth > 0 && x >= 0 && x < fWidth
						|| fWidth < 0 && x < 0 && x >= fWidth)
					{
						if (fHeight > 0 && y >= 0 && y < fHeight
							|| fHeight < 0 && y < 0 && y >= fHeight)
						{
							// Determine line
							double X1 = fBorderWidth / 2.0;
							double Y1 = fBorderWidth / 2.0;
							double X2 = X1;
							double Y2 = Y1;
							double X3 = Math.Abs(fWidth) - X1;
							double Y3 = Math.Abs(fHeight) - Y1;
							double X4 = X3;
							double Y4 = Y3;
							// The diagonal runs between corners inset by half the border; A, B and
							// C are its line coefficients, so D is a cell centre's perpendicular
							// distance from it. Example, 10x10 with border 2: A=8, B=-8, C=0; cell
							// (3,3) has D=0 and takes the color, while cell (3,5) has D about 1.41
							// and stays empty.
							double A = Y4 - Y2;
							double B = X2 - X3;
							double C = X3 * Y2 - Y4 * X2;

							double D = Math.Abs(A * Math.Abs((double)x + 0.5) + B * Math.Abs((double)y + 0.5) + C)/Math.Sqrt(A*A+B*B);
							if (D < fBorderWidth / 2.0)
							{
								Value = fColor;
							}
						}
					}
					break;
				}
			}

			return Value;
		}
		public override CellType GetCellType(int x, int y)
		{
			return fCellType;
		}
		
		internal override PatternLayer Clone(Pattern DestinationPattern)
		{
			// Copies every field, so the clone keeps this layer's id.
			ShapePatternLayer Clone = new ShapePatternLayer();

			Clone.fId			= fId;
			Clone.fName			= fName;
			Clone.fX			= fX;
			Clone.fY			= fY;
			Clone.fColor		= fColor;
			Clone.fFillColor	= fFillColor;
			Clone.fActive		= fActive;
			Clone.fPattern		= DestinationPattern;
			Clone.fBorderWidth	= fBorderWidth;
			Clone.fWidth		= fWidth;
			Clone.fHeight		= fHeight;
			Clone.fShapeType	= fShapeType;
			Clone.fCellType		= fCellType;

			return Clone;
		}

		// Palette color
		internal override void ClearColor(int Index)
		{
			// Goes through the Color and FillColor setters, so each change refreshes the color
			// count and is ignored while no pattern is attached. Renumbering matches
			// ContoursPatternLayer.ClearColor.
			if (Color == Index + 1)
			{
				Color = 0;
			}
			else if (Color > Index + 1)
			{
				Color--;
			}

			if (FillColor == Index + 1)
			{
				FillColor = 0;
			}
			else if (FillColor > Index + 1)
			{
				FillColor--;
			}
		}
		internal override void MergeColors(int Index, int MergedIndex)
		{
			if (Color == MergedIndex + 1)
			{
				Color = Index + 1;
			}

			if (FillColor == MergedIndex + 1)
			{
				FillColor = Index + 1;
			}
		}
	}
}
