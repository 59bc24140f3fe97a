using System.Collections;
using ABPatternDrawing;
using CyneRa;
using Xunit;

public class DataTests
{
    [Fact]
    public void ShippedSymbolsLoad()
    {
        Assert.Equal(8, SymbolFileReader.Instance.SymbolCount);
    }

    [Fact]
    public void ShippedLanguagesAreListedAndEnglishGivesTheMenus()
    {
        SortedList langs = LocalizationManager.Instance.GetAvailableLanguages();
        Assert.Equal(new object[] { "ENG", "POL" }, new ArrayList(langs.Keys).ToArray());
        ConfigManager.Instance.ApplicationLanguage = "ENG";
        Assert.Equal("File", LocalizationManager.Instance.GetValue("MainMenu", "FileMenu", "Plik"));
        ConfigManager.Instance.ApplicationLanguage = "POL";
        Assert.Equal("Plik", LocalizationManager.Instance.GetValue("MainMenu", "FileMenu", "Plik"));
    }
}
