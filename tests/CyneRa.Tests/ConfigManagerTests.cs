/*
 * Checks the shared ConfigManager: its default Filters and Threads folders lie beside the CyneRa
 * assembly, the symbols path is stored under the current user's registry key, and setting the
 * application language raises ApplicationLanguageChange only when the value changes.
 */
using System.IO;
using CyneRa;
using Microsoft.Win32;
using Xunit;

public class ConfigManagerTests
{
    [Fact]
    public void DefaultFoldersLieBesideCyneRaAndAreStored()
    {
        string dir = Path.GetDirectoryName(typeof(ConfigManager).Assembly.Location);
        ConfigManager config = ConfigManager.Instance;
        Assert.Equal(Path.Combine(dir, "Filters"), config.GraphicFiltersPath);
        Assert.Equal(Path.Combine(dir, "Threads"), config.ThreadsPath);
        RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Seldalia\5.0");
        Assert.Equal(config.SymbolsPath, key.GetValue("SymbolsPath"));
    }

    [Fact]
    public void LanguageChangeIsAnnouncedAndUnknownKeysGiveTheDefault()
    {
        ConfigManager config = ConfigManager.Instance;
        int changes = 0;
        config.ApplicationLanguageChange += () => changes++;
        config.ApplicationLanguage = "XYZ";
        config.ApplicationLanguage = "XYZ";
        // The second, identical assignment raises no event.
        Assert.Equal(1, changes);
        Assert.Equal("Plik", LocalizationManager.Instance.GetValue("MainMenu", "NoSuchKey", "Plik"));
        // Restores POL because ConfigManager.Instance is shared by every test in the process.
        config.ApplicationLanguage = "POL";
    }
}
