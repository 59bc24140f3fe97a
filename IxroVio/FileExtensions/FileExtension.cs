/*
 * Pairs a set of file extension names with a description. The parameterless constructor starts
 * with an empty name array and an empty description rather than nulls.
 */
namespace IxroVio.FileExtensions
{
	public class FileExtension
	{
		private string[] fExtensionNames			= new string[0];
		private string fExtensionDescription		= "";

		public FileExtension()
		{
		}
		public FileExtension(string[] ExtensionNames, string ExtensionDescription)
		{
			fExtensionNames			= ExtensionNames;
			fExtensionDescription	= ExtensionDescription;
		}

		public string[] ExtensionNames
		{
			get
			{
				return fExtensionNames;
			}
			set
			{
				fExtensionNames = value;
			}
		}
		public string ExtensionDescription
		{
			get
			{
				return fExtensionDescription;
			}
			set
			{
				fExtensionDescription = value;
			}
		}
	}
}
