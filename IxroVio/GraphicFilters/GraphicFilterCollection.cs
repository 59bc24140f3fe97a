/*
 * Typed list of graphic filters over an untyped ArrayList. The indexer casts each item and, like
 * RemoveAt, throws for an index outside 0..Count-1, while Remove drops only the first matching
 * filter.
 */
using System.Collections;

namespace IxroVio.GraphicFilters
{
	public class GraphicFilterCollection
	{
		private ArrayList	fList;

		public GraphicFilterCollection()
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
		public GraphicFilter this[int Index]
		{
			get
			{
				return (GraphicFilter)fList[Index];
			}
		}

		public void Clear()
		{
			fList.Clear();
		}
		public void Add(GraphicFilter Filter)
		{
			fList.Add(Filter);
		}
		public void Remove(GraphicFilter Filter)
		{
			fList.Remove(Filter);
		}
		public void RemoveAt(int Index)
		{
			fList.RemoveAt(Index);
		}
	}
}
