/*
 * Checks that the symbol file shipped with the program loads exactly eight symbols.
 */
using ABPatternDrawing;
using Xunit;

public class DataTests
{
    [Fact]
    public void ShippedSymbolsLoad()
    {
        Assert.Equal(8, SymbolFileReader.Instance.SymbolCount);
    }
}
