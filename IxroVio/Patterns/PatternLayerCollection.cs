/*
 * Ordered layer list of a pattern. Adding or inserting binds the layer to the pattern, and every
 * add, insert, remove or move asks the pattern to recount its colors.
 */
using System;
using System.Collections;

namespace IxroVio.Patterns
{
	public class PatternLayerCollection
	{
		private	ArrayList		list;
		internal Pattern		fPattern;

		public PatternLayerCollection()
		{
			list = new ArrayList();
		}

		public int Count
		{
			get
			{
				return this.list.Count;
			}
		}
		/// <summary>
		/// Returns null instead of throwing for a bad index.
		/// </summary>
		public PatternLayer this[int Index]
		{
			get
			{
				if (Index >= 0 && Index < this.Count)
				{
					return (PatternLayer)this.list[Index];
				}
				else
				{
					return null;
				}
			}
		}

		/// <summary>
		/// Also empties the pattern's palette, without per-color notifications.
		/// </summary>
		public void Clear()
		{
			this.list.Clear();
			if (fPattern != null)
			{
				fPattern.PaletteEntries.ClearFast();
			}
		}

		/// <summary>
		/// Adds at the front, index 0; a null layer is ignored.
		/// </summary>
		public void Add(PatternLayer PatternLayer)
		{
			if (PatternLayer != null)
			{
				PatternLayer.fPattern = this.fPattern;
				this.list.Insert(0, PatternLayer);
				if (fPattern != null)
				{
					fPattern.RefreshColorCount();
				}
			}
		}

		/// <summary>
		/// Index may equal Count to append.
		/// </summary>
		public void Insert(int Index, PatternLayer PatternLayer)
		{
			if (PatternLayer != null && Index >= 0 && Index <= Count)
			{
				PatternLayer.fPattern = fPattern;
				this.list.Insert(Index, PatternLayer);
				if (fPattern != null)
				{
					fPattern.RefreshColorCount();
				}
			}
		}

		public void Remove(int Index)
		{
			if (Index >= 0 && Index < this.Count)
			{
				this.list.RemoveAt(Index);
				if (fPattern != null)
				{
					fPattern.RefreshColorCount();
				}
			}
		}

		/// <summary>
		/// NewIndex counts after the removal: on [A,B,C], Move(0,2) gives [B,C,A].
		/// </summary>
		public void Move(int Index, int NewIndex)
		{
			if (Index >= 0 && Index < Count && NewIndex >= 0 && NewIndex < Count)
			{
				object o = list[Index];
				list.RemoveAt(Index);
				list.Insert(NewIndex, o);
				if (fPattern != null)
				{
					fPattern.RefreshColorCount();
				}
			}
		}

		public int GetById(int Id)
		{
			int Pos = -1;
			bool bFound = false;
			for (int i = 0; i < this.list.Count && !bFound; i++)
			{
				if (((PatternLayer)this.list[i]).fId == Id)
				{
					Pos = i;
					bFound = true;
				}
			}
			return Pos;
		}

		/// <summary>
		/// Names match after trimming surrounding spaces; returns the first match or -1.
		/// </summary>
		public int GetByName(string Name)
		{
			int Pos = -1;
			bool bFound = false;
			for (int i = 0; i < this.list.Count && !bFound; i++)
			{
				if (((PatternLayer)this.list[i]).Name.Trim() == Name.Trim())
				{
					Pos = i;
					bFound = true;
				}
			}
			return Pos;
		}

		/// <summary>
		/// Clones each layer into DestinationPattern in the same order.
		/// </summary>
		internal PatternLayerCollection Clone(Pattern DestinationPattern)
		{
			PatternLayerCollection Clone = new PatternLayerCollection();

			Clone.fPattern = DestinationPattern;
			for (int i = 0; i < this.list.Count; i++)
			{
				Clone.list.Add(((PatternLayer)list[i]).Clone(DestinationPattern));
			}
			return Clone;
		}
	}
}
