using IxroVio.Threads;

namespace IxroVio.Patterns
{
	/// <summary>
	/// One colour of a pattern's palette, with the number of stitches of that colour.
	/// </summary>
	public class PaletteEntry
	{
		internal	int			fId;
		// Filled by the owning pattern when its palette is read after a change.
		internal	int			fCount;
		private		ThreadColor	fThreadColor;

		internal PaletteEntry(ThreadColor Color)
		{
			fId				= IdGenerator.GetId();
			fThreadColor	= Color;
		}

		public int Id
		{
			get
			{
				return fId;
			}
		}
		public ThreadColor ThreadColor
		{
			get
			{
				return fThreadColor;
			}
			set
			{
				fThreadColor = value;
			}
		}
		/// <summary>
		/// Number of stitches of this colour in the pattern.
		/// </summary>
		public int Count
		{
			get
			{
				return fCount;
			}
		}

		/// <summary>
		/// Keeps the id, so the copy is found again by it.
		/// </summary>
		internal PaletteEntry Clone()
		{
			PaletteEntry Clone = new PaletteEntry(fThreadColor);
			Clone.fId = fId;
			return Clone;
		}
	}
}
