using System.Collections;

namespace IxroVio.Threads
{
	/// <summary>
	/// Ordered list of thread colours; Remove takes out the very object given.
	/// </summary>
	public class ThreadColorCollection
	{
		private ArrayList fList;

		public ThreadColorCollection()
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
		public ThreadColor this[int Index]
		{
			get
			{
				return (ThreadColor)fList[Index];
			}
		}

		public void Add(ThreadColor Color)
		{
			fList.Add(Color);
		}
		public void Insert(int Index, ThreadColor Color)
		{
			fList.Insert(Index, Color);
		}
		public void Remove(ThreadColor Color)
		{
			fList.Remove(Color);
		}
		public void RemoveAt(int Index)
		{
			fList.RemoveAt(Index);
		}
	}
}
