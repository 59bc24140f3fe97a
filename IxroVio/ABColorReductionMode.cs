/*
 * Selects the algorithm used to reduce an image's colors.
 */
namespace IxroVio
{
	public enum ABColorReductionMode
	{
		Popularity,
		Elimination,
		MulticriteriaElimination
	}
}
