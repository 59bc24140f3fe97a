/*
 * Callback through which filters report progress as a double.
 */
namespace IxroVio
{
	public delegate void ProgressHandler(double Progress);
}
