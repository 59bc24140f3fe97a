/*
 * Returns 0, 1, 2 and so on from one static counter shared by all callers.
 */
namespace IxroVio
{
	internal class IdGenerator
	{
		private static int fLastId = 0;

		public static int GetId()
		{
			int reply = fLastId;
			fLastId++;
			return reply;
		}
	}
}
