/*
 * Category a graphic filter reports through its FilterType property.
 */
namespace IxroVio.GraphicFilters
{
	public enum ABGraphicFilterType
	{
		GraphicToolFilter,
		QualityAdjustmentFilter,
		SpecialEffectFilter,
		ConvolutionFilter,
		OtherFilter
	}
}
