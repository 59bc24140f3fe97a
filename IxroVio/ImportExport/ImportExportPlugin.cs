/*
 * Base for file format plugins: each states whether it can import, export or both, lists its file
 * extensions, and reads a bitmap from a path or writes one, returning success.
 */
using System.Drawing;

namespace IxroVio.ImportExport
{
	public abstract class ImportExportPlugin
	{
		//--------------------
		// Public method(s)
		//--------------------
		public abstract Bitmap ImportImage(string File);
		public abstract bool ExportImage(Bitmap Picture, string File);

		//--------------------
		// Public propertie(s)
		//--------------------
		public abstract bool SupportsImport
		{
			get;
		}
		public abstract bool SupportsExport
		{
			get;
		}

		public abstract FileExtensions.FileExtensionCollection FileExtensions
		{
			get;
		}
	}
}
