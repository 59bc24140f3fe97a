namespace IxroVio
{
	/// <summary>
	/// How a pattern is drawn; the BW variant draws symbols in black and white.
	/// </summary>
	public enum ABPatternRenderMode
	{
		ColorsAndSymbols,			// Render pattern with colors and symbols.
		ColorsOnly,					// Render pattern with colors.
		SymbolsOnly,
		SymbolsOnlyBW,
		Simulation					// Render a simulation of the pattern.
	}
}
