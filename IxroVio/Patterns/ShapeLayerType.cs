namespace IxroVio.Patterns
{
	/// <summary>
	/// Shape drawn by ShapePatternLayer; the int values follow declaration order.
	/// </summary>
	public enum ShapeLayerType : int
	{
		Line,
		Rectangle,
		Ellipse,
	}
}
