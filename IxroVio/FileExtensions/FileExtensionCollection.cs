/*
 * Keeps file types in the order they were added, in an untyped ArrayList. The indexer casts each
 * item back to FileExtension, and an out-of-range index throws from the ArrayList.
 */
using System.Collections;

namespace IxroVio.FileExtensions
{
	/// <summary>
	/// Ordered list of file types.
	/// </summary>
	public class FileExtensionCollection
	{
		private ArrayList fList;

		public FileExtensionCollection()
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
		public FileExtension this[int Index]
		{
			get
			{
				return (FileExtension)fList[Index];
			}
		}

		public void Add(FileExtension Extension)
		{
			fList.Add(Extension);
		}
	}
}
