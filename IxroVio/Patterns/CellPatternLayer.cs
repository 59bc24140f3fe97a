namespace IxroVio.Patterns
{
	/// <summary>
	/// Layer made of cells; a cell value is a 1-based palette position and 0 is an empty cell.
	/// </summary>
	public abstract class CellPatternLayer : PatternLayer
	{
		protected CellPatternLayer()
			: base("")
		{
		}
		protected CellPatternLayer(string Name)
			: base(Name)
		{
		}

		/// <summary>
		/// Only layers that can be drawn on keep what is written here.
		/// </summary>
		public virtual int this[int x, int y]
		{
			get
			{
				return GetValue(x, y);
			}
			set
			{
			}
		}

		public virtual bool CanDraw
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Returns null for an empty cell.
		/// </summary>
		public PaletteEntry PaletteEntry(int x, int y)
		{
			int Value = GetValue(x, y);
			if (Value > 0 && fPattern != null && Value <= fPattern.PaletteEntries.Count)
			{
				return fPattern.PaletteEntries[Value - 1];
			}
			return null;
		}

		public abstract int GetValue(int x, int y);
		public abstract CellType GetCellType(int x, int y);

		/// <summary>
		/// Turns layer-local coordinates into the stored cell; x = -1 of a mirrored layer is cell
		/// 0. Returns false outside the layer.
		/// </summary>
		protected bool GetCell(ref int x, ref int y)
		{
			bool Inside = (fWidth >= 0 ? x >= 0 && x < fWidth : x < 0 && x >= fWidth)
				&& (fHeight >= 0 ? y >= 0 && y < fHeight : y < 0 && y >= fHeight);
			if (x < 0)
			{
				x = -x - 1;
			}
			if (y < 0)
			{
				y = -y - 1;
			}
			return Inside;
		}
	}
}
