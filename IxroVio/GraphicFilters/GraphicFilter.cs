/*
 * Base for image filters: each gives a category and a localized name as package, key and fallback
 * text. Execute turns an input bitmap into an output bitmap, reports progress and returns a
 * success flag.
 */
using System.Windows.Forms;
using System.Drawing;

namespace IxroVio.GraphicFilters
{
	public abstract class GraphicFilter
	{
		// --------------
		// Public methods
		// --------------

		public abstract ABGraphicFilterType FilterType
		{
			get;
		}
		public abstract string NameLanguagePackage
		{
			get;
		}  
		public abstract string NameLanguageKey
		{
			get;
		}  
		public abstract string NameLanguageDefault
		{
			get;
		}  
		public abstract bool Execute(Form OwnerForm, Bitmap PictureIn, out Bitmap PictureOut, ProgressHandler ProgressHandler);
	}
}
