/*
 * Typed list of thread palettes over an ArrayList. The indexer casts each item and throws for an
 * index outside 0..Count-1, while Remove takes out only the first matching palette.
 */
using System.Collections;

namespace IxroVio.Threads
{
	public class ThreadPaletteCollection
	{
		private ArrayList fList;

		public ThreadPaletteCollection()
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
		public ThreadPalette this[int Index]
		{
			get
			{
				return (ThreadPalette)fList[Index];
			}
		}

		public void Clear()
		{
			fList.Clear();
		}
		public void Add(ThreadPalette Palette)
		{
			fList.Add(Palette);
		}
		public void Remove(ThreadPalette Palette)
		{
			fList.Remove(Palette);
		}
		public void RemoveAt(int Index)
		{
			fList.RemoveAt(Index);
		}
	}
}
