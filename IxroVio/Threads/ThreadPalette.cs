using System;

namespace IxroVio.Threads
{
	/// <summary>
	/// Named set of thread colours.
	/// </summary>
	public class ThreadPalette : ICloneable
	{
		private string					fPaletteName	= "";
		private ThreadColorCollection	fThreadColors	= new ThreadColorCollection();

		public ThreadPalette()
		{
		}
		public ThreadPalette(string PaletteName)
		{
			fPaletteName = PaletteName;
		}

		public string PaletteName
		{
			get
			{
				return fPaletteName;
			}
			set
			{
				fPaletteName = value;
			}
		}
		public ThreadColorCollection ThreadColors
		{
			get
			{
				return fThreadColors;
			}
		}

		/// <summary>
		/// Index of the colour with the same name, palette name and RGB, or -1.
		/// </summary>
		public int FindColor(ThreadColor Color, bool CaseSensitive)
		{
			return FindColor(Color, CaseSensitive, -1);
		}
		/// <summary>
		/// As FindColor, skipping ExcludedIndex (the colour being edited).
		/// </summary>
		public int FindColor(ThreadColor Color, bool CaseSensitive, int ExcludedIndex)
		{
			int Pos = -1;
			for (int i = 0; i < fThreadColors.Count && Pos < 0; i++)
			{
				ThreadColor tc = fThreadColors[i];
				if (i != ExcludedIndex && tc.R == Color.R && tc.G == Color.G && tc.B == Color.B
					&& string.Compare(tc.Name, Color.Name, !CaseSensitive) == 0
					&& string.Compare(tc.PaletteName, Color.PaletteName, !CaseSensitive) == 0)
				{
					Pos = i;
				}
			}
			return Pos;
		}
		/// <summary>
		/// Index of the first colour with the name and palette name, or -1; an empty one matches
		/// any.
		/// </summary>
		public int FindColor(string Name, string PaletteName, bool CaseSensitive)
		{
			int Pos = -1;
			for (int i = 0; i < fThreadColors.Count && Pos < 0; i++)
			{
				ThreadColor tc = fThreadColors[i];
				if ((Name == "" || string.Compare(tc.Name, Name, !CaseSensitive) == 0)
					&& (PaletteName == "" || string.Compare(tc.PaletteName, PaletteName, !CaseSensitive) == 0))
				{
					Pos = i;
				}
			}
			return Pos;
		}

		/// <summary>
		/// The copy has its own list, so edits to either palette stay apart.
		/// </summary>
		public object Clone()
		{
			ThreadPalette Clone = new ThreadPalette(fPaletteName);
			for (int i = 0; i < fThreadColors.Count; i++)
			{
				Clone.fThreadColors.Add(fThreadColors[i]);
			}
			return Clone;
		}
	}
}
