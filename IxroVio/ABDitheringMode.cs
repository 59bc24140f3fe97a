namespace IxroVio
{
	/// <summary>
	/// Dithering mode for the new image.
	/// </summary>
	public enum ABDitheringMode
	{
		/// <summary>
		/// Perform Floyd-Steinberg dithering.
		/// </summary>
		FloydSteinberg,
		/// <summary>
		/// Does not perform image dithering.
		/// </summary>
		NoDithering
	}
}
