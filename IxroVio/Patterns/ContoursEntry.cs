/*
 * Describes one straight contour segment from (X1,Y1) to (X2,Y2) with a line height and a palette
 * color number, and clips such segments against an axis-aligned box. TrimEntry returns the part
 * inside the box, and TrimEntryOutside builds on it to return the parts outside; both work on
 * copies and leave the passed entry unchanged.
 */
using System.Collections.Generic;

namespace IxroVio.Patterns
{
	public class ContoursEntry
	{
		private double	fX1;
		private double	fY1;
		private double	fX2;
		private double	fY2;
		private double	fLineHeight;
		private	int		fColor;

		public double X1
		{
			get
			{
				return fX1;
			}
			set
			{
				fX1 = value;
			}
		}
		public double Y1
		{
			get
			{
				return fY1;
			}
			set
			{
				fY1 = value;
			}
		}
		public double X2
		{
			get
			{
				return fX2;
			}
			set
			{
				fX2 = value;
			}
		}
		public double Y2
		{
			get
			{
				return fY2;
			}
			set
			{
				fY2 = value;
			}
		}
		public double LineHeight
		{
			get
			{
				return fLineHeight;
			}
			set
			{
				fLineHeight = value;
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
				fColor = value;
			}
		}
		
		/// <summary>
		/// Clips in two passes, first to the x range and then to the y range, moving each
		/// out-of-range end along the segment by linear interpolation. Example: (-2,0)-(2,4) in box
		/// 0..10 gets X1=0 and Y1 = 4*2/4 = 2, giving (0,2)-(2,4). Returns null for a null entry, a
		/// segment that misses the box, or one left with zero length, including a zero-length
		/// input.
		/// </summary>
		public static ContoursEntry TrimEntry(ContoursEntry entry, double TrimX1, double TrimY1, double TrimX2, double TrimY2)
		{
			ContoursEntry Trimmed = null;

			if (entry != null)
			{
				double BoundX1 = TrimX1;
				double BoundX2 = TrimX2;
				double BoundY1 = TrimY1;
				double BoundY2 = TrimY2;

				// The corners may come in any order; they are swapped so each Bound*1 is never
				// above its Bound*2.
				if (TrimX2 < TrimX1)
				{
					BoundX1 = TrimX2;
					BoundX2 = TrimX1;
				}
				if (TrimY2 < TrimY1)
				{
					BoundY1 = TrimY2;
					BoundY2 = TrimY1;
				}
				
				ContoursEntry clone = new ContoursEntry();
				clone.X1		= entry.X1;
				clone.X2		= entry.X2;
				clone.Y1		= entry.Y1;
				clone.Y2		= entry.Y2;
				clone.LineHeight= entry.LineHeight;
				clone.Color		= entry.Color;
				// Both ends past the same edge means no part of the segment can lie inside.
				if (clone.X1 < BoundX1 && clone.X2 < BoundX1 || clone.X1 > BoundX2 && clone.X2 > BoundX2 || clone.Y1 < BoundY1 && clone.Y2 < BoundY1 || clone.Y1 > BoundY2 && clone.Y2 > BoundY2)
				{
					Trimmed = null;					
				}
				else
				{
					// Trim horizontal
					if (clone.X1 != clone.X2)
					{
						// The unclipped ends are kept in locals because the first assignment
						// overwrites the clone's fields while the second formula still needs the
						// original coordinates.
						double cx1 = clone.X1;
						double cy1 = clone.Y1;
						double cx2 = clone.X2;
						double cy2 = clone.Y2;
						// One branch per direction, so the end with smaller x is tested against
						// BoundX1 and the larger one against BoundX2.
						if (cx2 > cx1)
						{
							if (cx1 < BoundX1)
							{
								clone.X1 = BoundX1;
								clone.Y1 = (cy2 - cy1) * (BoundX1 - cx1) / (cx2 - cx1) + cy1;
							}
							if (cx2 > BoundX2)
							{
								clone.X2 = BoundX2;
								clone.Y2 = (cy2 - cy1) * (BoundX2 - cx1) / (cx2 - cx1) + cy1;
							}
						}
						else
						{
							if (cx2 < BoundX1)
							{
								clone.X2 = BoundX1;
								clone.Y2 = (cy1 - cy2) * (BoundX1 - cx2) / (cx1 - cx2) + cy2;
							}
							if (cx1 > BoundX2)
							{
								clone.X1 = BoundX2;
								clone.Y1 = (cy1 - cy2) * (BoundX2 - cx2) / (cx1 - cx2) + cy2;
							}
						}
					}
					
					// After the horizontal trim both ends can lie beyond the same side, when the
					// segment passes outside a corner of the box; then it misses the box.
					bool Missed = clone.Y1 < BoundY1 && clone.Y2 < BoundY1 || clone.Y1 > BoundY2 && clone.Y2 > BoundY2;
					
					// Trim vertical
					if (clone.Y1 != clone.Y2)
					{
						double cx1 = clone.X1;
						double cy1 = clone.Y1;
						double cx2 = clone.X2;
						double cy2 = clone.Y2;
						if (cy2 > cy1)
						{
							if (cy1 < BoundY1)
							{
								clone.Y1 = BoundY1;
								clone.X1 = (cx2 - cx1) * (BoundY1 - cy1) / (cy2 - cy1) + cx1;
							}
							if (cy2 > BoundY2)
							{
								clone.Y2 = BoundY2;
								clone.X2 = (cx2 - cx1) * (BoundY2 - cy1) / (cy2 - cy1) + cx1;
							}
						}
						else
						{
							if (cy2 < BoundY1)
							{
								clone.Y2 = BoundY1;
								clone.X2 = (cx1 - cx2) * (BoundY1 - cy2) / (cy1 - cy2) + cx2;
							}
							if (cy1 > BoundY2)
							{
								clone.Y1 = BoundY2;
								clone.X1 = (cx1 - cx2) * (BoundY2 - cy2) / (cy1 - cy2) + cx2;
							}
						}
					}
					
					// A result is kept only if the segment did not miss the box after the
					// horizontal pass and still has nonzero length.
					if (!Missed && (clone.X1 != clone.X2 || clone.Y1 != clone.Y2))
					{
						Trimmed = clone;
					}
					else
					{
						Trimmed = null;
					}
				}
			}

			return Trimmed;
		}

		/// <summary>
		/// Returns the parts outside the box as new entries with the original color and line
		/// height. The list is empty for a null entry or one wholly inside; the whole segment is
		/// copied when TrimEntry finds no inside part; otherwise there are one or two pieces.
		/// Example: (-2,0)-(2,4) in box 0..10 yields only the start piece (-2,0)-(0,2).
		/// </summary>
		public static List<ContoursEntry> TrimEntryOutside(ContoursEntry entry, double TrimX1, double TrimY1, double TrimX2, double TrimY2)
		{
			List<ContoursEntry> Trimmed = new List<ContoursEntry>();

			if (entry != null)
			{
				ContoursEntry ce = TrimEntry(entry, TrimX1, TrimY1, TrimX2, TrimY2);
				if (ce != null)
				{
					// Clipped ends are told apart from the originals by exact double comparison;
					// an unchanged end gives no piece.
					if (entry.X1 != ce.X1 || entry.Y1 != ce.Y1 || entry.X2 != ce.X2 || entry.Y2 != ce.Y2)
					{
						// Trim at start
						if (entry.X1 != ce.X1 || entry.Y1 != ce.Y1)
						{
							ContoursEntry ce_SE = new ContoursEntry();
							ce_SE.X1 = entry.X1;
							ce_SE.Y1 = entry.Y1;
							ce_SE.X2 = ce.X1;
							ce_SE.Y2 = ce.Y1;
							ce_SE.LineHeight = entry.LineHeight;
							ce_SE.Color = entry.Color;
							Trimmed.Add(ce_SE);
						}
						
						// Trim at the end
						if (entry.X2 != ce.X2 || entry.Y2 != ce.Y2)
						{
							ContoursEntry ce_SE = new ContoursEntry();
							ce_SE.X1 = ce.X2;
							ce_SE.Y1 = ce.Y2;
							ce_SE.X2 = entry.X2;
							ce_SE.Y2 = entry.Y2;
							ce_SE.LineHeight = entry.LineHeight;
							ce_SE.Color = entry.Color;
							Trimmed.Add(ce_SE);
						}
					}
				}
				else
				{
					ContoursEntry ce_SE = new ContoursEntry();
					ce_SE.X1 = entry.X1;
					ce_SE.Y1 = entry.Y1;
					ce_SE.X2 = entry.X2;
					ce_SE.Y2 = entry.Y2;
					ce_SE.LineHeight = entry.LineHeight;
					ce_SE.Color = entry.Color;
					Trimmed.Add(ce_SE);
				}
			}

			return Trimmed;
		}
	}
}
