using System;

namespace IxroVio.Patterns
{
	/// <summary>
	/// Cross-stitch pattern: a stack of layers (index 0 on top), its palette and its details.
	/// </summary>
	public class Pattern : ICloneable
	{
		private		int						fWidth;
		private		int						fHeight;
		private		PatternLayerCollection	fLayers;
		internal	PaletteEntryCollection	fPaletteEntries;
		// False after any change that may alter the stitch counts; they are counted again when
		// the palette is next read.
		private		bool					fColorCountValid	= false;

		private		ABPatternSizeUnit		fPatternSizeUnit;
		private		double					fFabricDensity;
		private		string					fPatternTitle		= "";
		private		string					fPatternAuthor		= "";
		private		string					fPatternNumber		= "";
		private		string					fPatternCode		= "";
		private		string					fPatternDescription	= "";
		private		string					fPatternApplication	= "";
		private		DateTime				fPatternCreationDate		= DateTime.Now;
		private		DateTime				fPatternModificationDate	= DateTime.Now;

		public Pattern(int Width, int Height)
		{
			fWidth						= Width;
			fHeight						= Height;
			fLayers						= new PatternLayerCollection();
			fLayers.fPattern			= this;
			fPaletteEntries				= new PaletteEntryCollection();
			fPaletteEntries.parent		= this;
		}

		public int Width
		{
			get
			{
				return fWidth;
			}
		}
		public int Height
		{
			get
			{
				return fHeight;
			}
		}

		/// <summary>
		/// The cell as stitched: the value of the first active cell layer, from index 0 down, that
		/// is not empty there; 0 when every layer is empty.
		/// </summary>
		public int this[int x, int y]
		{
			get
			{
				int Value = 0;
				for (int i = 0; i < fLayers.Count && Value == 0; i++)
				{
					CellPatternLayer Layer = fLayers[i] as CellPatternLayer;
					if (Layer != null && Layer.Active)
					{
						Value = Layer.GetValue(x - Layer.X, y - Layer.Y);
					}
				}
				return Value;
			}
		}

		public PatternLayerCollection Layers
		{
			get
			{
				return fLayers;
			}
		}
		public PaletteEntryCollection PaletteEntries
		{
			get
			{
				if (!fColorCountValid)
				{
					fColorCountValid = true;
					int[] Counts = new int[fPaletteEntries.Count + 1];
					for (int y = 0; y < fHeight; y++)
					{
						for (int x = 0; x < fWidth; x++)
						{
							int Value = this[x, y];
							if (Value >= 0 && Value < Counts.Length)
							{
								Counts[Value]++;
							}
						}
					}
					for (int i = 0; i < fPaletteEntries.Count; i++)
					{
						fPaletteEntries[i].fCount = Counts[i + 1];
					}
				}
				return fPaletteEntries;
			}
		}

		#region Pattern details
		public ABPatternSizeUnit PatternSizeUnit
		{
			get
			{
				return fPatternSizeUnit;
			}
			set
			{
				fPatternSizeUnit = value;
			}
		}
		/// <summary>
		/// Stitches per inch of the fabric.
		/// </summary>
		public double FabricDensity
		{
			get
			{
				return fFabricDensity;
			}
			set
			{
				fFabricDensity = value;
			}
		}
		public string PatternTitle
		{
			get
			{
				return fPatternTitle;
			}
			set
			{
				fPatternTitle = value;
			}
		}
		public string PatternAuthor
		{
			get
			{
				return fPatternAuthor;
			}
			set
			{
				fPatternAuthor = value;
			}
		}
		public string PatternNumber
		{
			get
			{
				return fPatternNumber;
			}
			set
			{
				fPatternNumber = value;
			}
		}
		public string PatternCode
		{
			get
			{
				return fPatternCode;
			}
			set
			{
				fPatternCode = value;
			}
		}
		public string PatternDescription
		{
			get
			{
				return fPatternDescription;
			}
			set
			{
				fPatternDescription = value;
			}
		}
		public string PatternApplication
		{
			get
			{
				return fPatternApplication;
			}
			set
			{
				fPatternApplication = value;
			}
		}
		public DateTime PatternCreationDate
		{
			get
			{
				return fPatternCreationDate;
			}
			set
			{
				fPatternCreationDate = value;
			}
		}
		public DateTime PatternModificationDate
		{
			get
			{
				return fPatternModificationDate;
			}
			set
			{
				fPatternModificationDate = value;
			}
		}
		#endregion

		internal void RefreshColorCount()
		{
			fColorCountValid = false;
		}

		// Palette color
		/// <summary>
		/// Every layer, active or not, follows the removal of palette entry Index.
		/// </summary>
		internal void ClearColor(int Index)
		{
			for (int i = 0; i < fLayers.Count; i++)
			{
				fLayers[i].ClearColor(Index);
			}
			RefreshColorCount();
		}
		internal void MergeColors(int Index, int MergedIndex)
		{
			for (int i = 0; i < fLayers.Count; i++)
			{
				fLayers[i].MergeColors(Index, MergedIndex);
			}
			RefreshColorCount();
		}

		/// <summary>
		/// Deep copy; layers and palette entries keep their ids.
		/// </summary>
		public object Clone()
		{
			Pattern Clone = new Pattern(fWidth, fHeight);

			Clone.fLayers						= fLayers.Clone(Clone);
			Clone.fPaletteEntries				= fPaletteEntries.Clone(Clone);
			Clone.fPatternSizeUnit				= fPatternSizeUnit;
			Clone.fFabricDensity				= fFabricDensity;
			Clone.fPatternTitle					= fPatternTitle;
			Clone.fPatternAuthor				= fPatternAuthor;
			Clone.fPatternNumber				= fPatternNumber;
			Clone.fPatternCode					= fPatternCode;
			Clone.fPatternDescription			= fPatternDescription;
			Clone.fPatternApplication			= fPatternApplication;
			Clone.fPatternCreationDate			= fPatternCreationDate;
			Clone.fPatternModificationDate		= fPatternModificationDate;

			return Clone;
		}
	}
}
