/*
 * Unit in which a pattern size is given, with fixed int values 0 to 2.
 */
namespace IxroVio
{
	public enum ABPatternSizeUnit : int
	{
		Stitch = 0,
		Inch = 1,
		Centimeter = 2
	}
}
