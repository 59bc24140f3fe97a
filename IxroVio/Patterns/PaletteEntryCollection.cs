/*
 * Ordered palette of a pattern; layers refer to an entry by its position plus one. Removing or
 * merging entries first notifies the parent pattern, so layers can drop or renumber their colors.
 */
using System;
using System.Collections;
using IxroVio.Threads;

namespace IxroVio.Patterns
{
	public class PaletteEntryCollection
	{
		internal	Pattern parent;

		private		ArrayList fList;

		/// <summary>
		/// Empties the list without notifying the parent, leaving layer colors untouched.
		/// </summary>
		internal void ClearFast()
		{
			fList.Clear();
		}

		internal PaletteEntryCollection()
		{
			fList = new ArrayList();
		}

		public int Count
		{
			get
			{
				return fList.Count;
			}
		}
		public PaletteEntry this[int Index]
		{
			get
			{
				return (PaletteEntry)fList[Index];
			}
		}

		/// <summary>
		/// Goes through Remove from last to first so the parent hears about each color.
		/// </summary>
		public void Clear()
		{
			for (int i = fList.Count-1; i >= 0; i--)
			{
				Remove(i);
			}
		}
		public void Add(ThreadColor Color)
		{
			if (Color != null)
			{
				fList.Add(new PaletteEntry(Color));
			}
		}
		/// <summary>
		/// Takes the entry over with its id, as a resized pattern takes over the old one's.
		/// </summary>
		public void Add(PaletteEntry Entry)
		{
			fList.Add(Entry);
		}
		public void Remove(int Index)
		{
			if (Index >= 0 && Index < Count)
			{
				if (parent != null)
				{
					parent.ClearColor(Index);
				}
				fList.RemoveAt(Index);
			}
		}
		/// <summary>
		/// The parent rewrites uses of MergedIndex to Index before Remove has it clear MergedIndex.
		/// Out-of-range or equal indices do nothing.
		/// </summary>
		public void Merge(int Index, int MergedIndex)
		{
			if (Index >= 0 && Index < Count
				&& MergedIndex >= 0 && MergedIndex < Count && Index != MergedIndex)
			{
				if (parent != null)
				{
					parent.MergeColors(Index, MergedIndex);
				}
				Remove(MergedIndex);
			}
		}

		/// <summary>
		/// Linear search returning the first match, or -1 if no entry has the id.
		/// </summary>
		public int GetById(int Id)
		{
			int Pos = -1;
			bool bFound = false;
			for (int i = 0; i < fList.Count && !bFound; i++)
			{
				if (((PaletteEntry)fList[i]).fId == Id)
				{
					Pos = i;
					bFound = true;
				}
			}
			return Pos;
		}

		internal PaletteEntryCollection Clone(Pattern DestinationPattern)
		{
			PaletteEntryCollection Clone = new PaletteEntryCollection();

			Clone.parent = DestinationPattern;
			for (int i = 0; i < fList.Count; i++)
			{
				Clone.fList.Add(((PaletteEntry)fList[i]).Clone());
			}
			
			return Clone;
		}
	}
}
