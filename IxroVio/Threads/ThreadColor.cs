/*
 * A thread color: a name, the name of its palette, and red, green and blue bytes, all fixed at
 * construction since there are no setters.
 */
namespace IxroVio.Threads
{
	public class ThreadColor
	{
		private string fName				= "";
		private string fPaletteName			= "";
		private byte fR						= 0;
		private byte fG						= 0;
		private byte fB						= 0;

		public ThreadColor(string Name, string PaletteName, byte R, byte G, byte B)
		{
			fName		= Name;
			fPaletteName= PaletteName;
			fR			= R;
			fG			= G;
			fB			= B;
		}

		public string Name
		{
			get
			{
				return fName;
			}
		}
		public string PaletteName
		{
			get
			{
				return fPaletteName;
			}
		}

		public byte R
		{
			get
			{
				return fR;
			}
		}
		public byte G
		{
			get
			{
				return fG;
			}
		}
		public byte B
		{
			get
			{
				return fB;
			}
		}
	}
}
