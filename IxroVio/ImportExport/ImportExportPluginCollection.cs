/*
 * Keeps import/export plug-ins in the order they were added, in an untyped ArrayList. The indexer
 * casts each item back to ImportExportPlugin, and an out-of-range index throws from the ArrayList.
 */
using System.Collections;

namespace IxroVio.ImportExport
{
	/// <summary>
	/// Ordered list of import/export plug-ins.
	/// </summary>
	public class ImportExportPluginCollection
	{
		private ArrayList fList;

		public ImportExportPluginCollection()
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
		public ImportExportPlugin this[int Index]
		{
			get
			{
				return (ImportExportPlugin)fList[Index];
			}
		}

		public void Add(ImportExportPlugin Plugin)
		{
			fList.Add(Plugin);
		}
	}
}
