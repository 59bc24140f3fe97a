/*
 * A movable, resizable layer storing contour segments in layer coordinates. Entries are copied on
 * the way in and out, so callers never hold a stored entry. Insertion checks color and line height
 * and clips to the layer's own size. Palette removals and merges reach it through ClearColor and
 * MergeColors, which renumber the 1-based colors.
 */
using System.Collections.Generic;

namespace IxroVio.Patterns
{
	public class ContoursPatternLayer : PatternLayer
	{
		private List<ContoursEntry> fEntries;

		public ContoursPatternLayer() :
			this("")
		{
		}
		public ContoursPatternLayer(string Name)
			: base(Name)
		{
			fEntries = new List<ContoursEntry>();
		}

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

		public int EntriesCount
		{
			get
			{
				int iCount = 0;
				if (fEntries != null)
				{
					iCount = fEntries.Count;
				}
				return iCount;
			}
		}

		/// <summary>
		/// Returns a copy, or null for an out-of-range index.
		/// </summary>
		public ContoursEntry GetEntry(int Index)
		{
			ContoursEntry ce = null;
			if (Index >= 0 && Index < fEntries.Count)
			{
				ContoursEntry ce_entry	= new ContoursEntry();
				ContoursEntry ce_fEntry	= fEntries[Index];
				ce_entry.X1			= ce_fEntry.X1;
				ce_entry.X2			= ce_fEntry.X2;
				ce_entry.Y1			= ce_fEntry.Y1;
				ce_entry.Y2			= ce_fEntry.Y2;
				ce_entry.LineHeight	= ce_fEntry.LineHeight;
				ce_entry.Color		= ce_fEntry.Color;

				ce = ce_entry;
			}
			return ce;
		}

		/// <summary>
		/// Example: an entry (1,1)-(4,1) in a layer at fX=3, fY=2 becomes (4,3)-(7,3) before
		/// clipping to the pattern's width and height. Null if no pattern is attached or the index
		/// is bad.
		/// </summary>
		public ContoursEntry GetEntryTrimmedToPattern(int Index)
		{
			ContoursEntry ce = null;
			if (fPattern != null && Index >= 0 && Index < fEntries.Count)
			{
				ContoursEntry ce_entry	= new ContoursEntry();
				ContoursEntry ce_fEntry	= fEntries[Index];
				ce_entry.X1			= ce_fEntry.X1 + fX;
				ce_entry.X2			= ce_fEntry.X2 + fX;
				ce_entry.Y1			= ce_fEntry.Y1 + fY;
				ce_entry.Y2			= ce_fEntry.Y2 + fY;
				ce_entry.LineHeight	= ce_fEntry.LineHeight;
				ce_entry.Color		= ce_fEntry.Color;

				ce = ContoursEntry.TrimEntry(ce_entry, 0, 0, fPattern.Width, fPattern.Height);
			}
			return ce;
		}

		/// <summary>
		/// New entries go to the front, index 0, not the end.
		/// </summary>
		public void AddEntry(ContoursEntry entry)
		{
			InsertEntry(0, entry);
		}
		public void InsertEntry(int Index, ContoursEntry entry)
		{
			// Invalid input is ignored silently: the layer must belong to a pattern, the color
			// must be 1..palette count (so 0 is rejected), and the line height must be positive.
			if (entry != null && Index >= 0 && Index <= EntriesCount && fPattern != null && entry.Color > 0 && entry.Color <= fPattern.PaletteEntries.Count && entry.LineHeight > 0)
			{
				ContoursEntry tempentry = null;
				if (entry.X1 >= 0 && entry.X1 <= fWidth && entry.X2 >= 0 && entry.X2 <= fWidth && entry.Y1 >= 0 && entry.Y1 <= fHeight && entry.Y2 >= 0 && entry.Y2 <= fHeight)
				{
					tempentry			= new ContoursEntry();
					tempentry.X1		= entry.X1;
					tempentry.X2		= entry.X2;
					tempentry.Y1		= entry.Y1;
					tempentry.Y2		= entry.Y2;
					tempentry.LineHeight= entry.LineHeight;
					tempentry.Color		= entry.Color;
				}
				else
				{
					tempentry = ContoursEntry.TrimEntry(entry, 0, 0, fWidth, fHeight);
				}

				if (tempentry != null)
				{
					// Zero-length segments are never stored.
					if (entry.X1 != entry.X2 || entry.Y1 != entry.Y2)
					{
						fEntries.Insert(Index, tempentry);
					}
				}
			}
		}
		public void RemoveEntry(int Index)
		{
			if (Index >= 0 && Index < fEntries.Count)
			{
				fEntries.RemoveAt(Index);
			}
		}

		/// <summary>
		/// Ratios are taken before fWidth and fHeight are overwritten. Each stored endpoint is then
		/// scaled in place, e.g. width 10 to 20 doubles every X.
		/// </summary>
		public override void SetSize(int Width, int Height)
		{
			double RatioWidth	= (double)Width / (double)fWidth;
			double RatioHeight	= (double)Height / (double)fHeight;
			fWidth	= Width;
			fHeight	= Height;
			for (int i = 0; i < fEntries.Count; i++)
			{
				ContoursEntry tempentry = fEntries[i];
				tempentry.X1 = tempentry.X1 * RatioWidth;
				tempentry.X2 = tempentry.X2 * RatioWidth;
				tempentry.Y1 = tempentry.Y1 * RatioHeight;
				tempentry.Y2 = tempentry.Y2 * RatioHeight;
			}
		}

		// Palette color
		internal override void ClearColor(int Index)
		{
			// Index is 0-based while entry colors are 1-based, hence Index + 1. Entries of the
			// removed color are dropped and higher colors shift down by one, e.g. removing index 2
			// drops color 3 and turns 5 into 4. Walking backwards keeps RemoveAt from skipping an
			// entry.
			for (int j = fEntries.Count - 1; j >= 0; j--)
			{
				if (fEntries[j].Color == Index + 1)
				{
					fEntries.RemoveAt(j);
				}
				else if (fEntries[j].Color > Index + 1)
				{
					fEntries[j].Color--;
				}
			}
		}
		/// <summary>
		/// Repoints entries of the merged color to the kept one without renumbering any others.
		/// </summary>
		internal override void MergeColors(int Index, int MergedIndex)
		{
			for (int j = 0; j < fEntries.Count; j++)
			{
				if (fEntries[j].Color == MergedIndex + 1)
				{
					fEntries[j].Color = Index + 1;
				}
			}
		}

		/// <summary>
		/// Deep copy that keeps the same id and binds to DestinationPattern.
		/// </summary>
		internal override PatternLayer Clone(Pattern DestinationPattern)
		{
			ContoursPatternLayer Clone = new ContoursPatternLayer();

			Clone.fId			= fId;
			Clone.fName			= fName;
			Clone.fX			= fX;
			Clone.fY			= fY;
			Clone.fActive		= fActive;
			Clone.fPattern		= DestinationPattern;
			Clone.fWidth		= fWidth;
			Clone.fHeight		= fHeight;

			for (int i = 0; i < fEntries.Count; i++)
			{
				ContoursEntry tempentry = new ContoursEntry();

				ContoursEntry tempfEntry = fEntries[i];
				tempentry.X1			= tempfEntry.X1;
				tempentry.X2			= tempfEntry.X2;
				tempentry.Y1			= tempfEntry.Y1;
				tempentry.Y2			= tempfEntry.Y2;
				tempentry.LineHeight	= tempfEntry.LineHeight;
				tempentry.Color			= tempfEntry.Color;

				Clone.fEntries.Add(tempentry);
			}

			return Clone;
		}
	}
}
