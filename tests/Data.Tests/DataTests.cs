using System.Collections;
using ABPatternDrawing;
using ABThreadPalettes;
using CyneRa;
using IxroVio.Threads;
using Xunit;

public class DataTests
{
    [Fact]
    public void ShippedPaletteIsFoundWithItsColours()
    {
        ThreadPaletteCollection palettes = ThreadPaletteManager.Instance.ThreadPalettes;
        ThreadPalette dmc = null;
        for (int i = 0; i < palettes.Count; i++)
            if (palettes[i].PaletteName == "DMC (HaftiX v.4)") dmc = palettes[i];
        Assert.Equal(53, dmc.ThreadColors.Count);
        ThreadColor red = dmc.ThreadColors[10];
        Assert.Equal(new object[] { "321", dmc.PaletteName, (byte)199, (byte)43, (byte)59 },
            new object[] { red.Name, red.PaletteName, red.R, red.G, red.B });
    }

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
