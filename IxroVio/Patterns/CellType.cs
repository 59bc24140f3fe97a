/*
 * Whether a cell holds a full stitch or a right or left half stitch.
 */
namespace IxroVio.Patterns
{
	public enum CellType
	{
		FullStitch,
		HalfStitchRight,
		HalfStitchLeft
	}
}
