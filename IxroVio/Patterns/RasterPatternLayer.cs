/*
 * Stores a layer's colour values and stitch types in two arrays sized by the absolute width and
 * height, so a mirrored layer with negative size still has storage. A value of 0 is an empty cell
 * and n stands for palette entry n-1. Every access goes through GetCell, which may rewrite x and y
 * by reference; when it returns false, reads give 0 or FullStitch and writes do nothing.
 */
using System;

namespace IxroVio.Patterns
{
	/// <summary>
	/// Layer whose cells are stored one by one, each with its own stitch type.
	/// </summary>
	public class RasterPatternLayer : CellPatternLayer
	{
		private	int[,]		fCells;
		private	CellType[,]	fCellTypes;

		public RasterPatternLayer(string Name, int Width, int Height)
			: this(Name, 0, 0, Width, Height)
		{
		}
		public RasterPatternLayer(string Name, int X, int Y, int Width, int Height)
			: base(Name)
		{
			fX			= X;
			fY			= Y;
			fWidth		= Width;
			fHeight		= Height;
			fCells		= new int[Math.Abs(Width), Math.Abs(Height)];
			fCellTypes	= new CellType[Math.Abs(Width), Math.Abs(Height)];
		}

		public override bool CanMove
		{
			get
			{
				return true;
			}
		}
		public override bool CanDraw
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Values outside 0..palette count, cells outside the layer and writes before the layer
		/// joins a pattern are ignored.
		/// </summary>
		public override int this[int x, int y]
		{
			set
			{
				// With 3 palette entries, values 0 to 3 are stored and 4 is dropped. SetCellType,
				// unlike this setter, does not refresh the colour count.
				if (fPattern != null && value >= 0 && value <= fPattern.fPaletteEntries.Count && GetCell(ref x, ref y))
				{
					fCells[x, y] = value;
					fPattern.RefreshColorCount();
				}
			}
		}

		public override int GetValue(int x, int y)
		{
			return GetCell(ref x, ref y) ? fCells[x, y] : 0;
		}
		public override CellType GetCellType(int x, int y)
		{
			return GetCell(ref x, ref y) ? fCellTypes[x, y] : CellType.FullStitch;
		}
		public void SetCellType(int x, int y, CellType CellType)
		{
			if (GetCell(ref x, ref y))
			{
				fCellTypes[x, y] = CellType;
			}
		}

		internal override PatternLayer Clone(Pattern DestinationPattern)
		{
			// The zero size makes the constructor allocate empty arrays, which the copies below
			// replace; the clone then keeps the source's id instead of the one the constructor
			// drew.
			RasterPatternLayer Clone = new RasterPatternLayer(fName, fX, fY, 0, 0);

			Clone.fId			= fId;
			Clone.fActive		= fActive;
			Clone.fPattern		= DestinationPattern;
			Clone.fWidth		= fWidth;
			Clone.fHeight		= fHeight;
			Clone.fCells		= (int[,])fCells.Clone();
			Clone.fCellTypes	= (CellType[,])fCellTypes.Clone();

			return Clone;
		}

		// Palette color
		internal override void ClearColor(int Index)
		{
			for (int x = 0; x < fCells.GetLength(0); x++)
			{
				for (int y = 0; y < fCells.GetLength(1); y++)
				{
					// With Index 1, value 2 becomes empty and 3 becomes 2, so the higher cells
					// still name the same entries.
					if (fCells[x, y] == Index + 1)
					{
						fCells[x, y] = 0;
					}
					else if (fCells[x, y] > Index + 1)
					{
						fCells[x, y]--;
					}
				}
			}
		}
		internal override void MergeColors(int Index, int MergedIndex)
		{
			for (int x = 0; x < fCells.GetLength(0); x++)
			{
				for (int y = 0; y < fCells.GetLength(1); y++)
				{
					// Higher values are not shifted here: with Index 0 and MergedIndex 2, value 3
					// becomes 1.
					if (fCells[x, y] == MergedIndex + 1)
					{
						fCells[x, y] = Index + 1;
					}
				}
			}
		}
	}
}
