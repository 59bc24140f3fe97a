/*
 * Loads the application's settings from the registry into one lazily created shared instance and
 * exposes them through properties. For each setting the constructor tries the current user's
 * subkey, then the local machine's subkey, and otherwise uses a default. Path and version defaults
 * come from the executing assembly and are written back under the current user, so later runs find
 * them there. Four settings have setters that persist changes to the current user's subkey, and
 * two of those setters also raise change events. Events are switched off while the constructor
 * runs, so defaults applied through setters notify nobody.
 */
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace CyneRa
{
    /// <summary>
    /// Delegate methods
    /// </summary>
    public delegate void ConfigEventHandler();

    /// <summary>
    /// Configuration manager class
    /// </summary>
    public class ConfigManager
    {
        /// <summary>
        /// Set on the first read of Instance and reused afterwards.
        /// </summary>
        private static ConfigManager fInstance;
        /// <summary>
        /// Holds 0 until the constructor loads or defaults it; the setter only ever stores values
        /// above 0.
        /// </summary>
        private double fStitchesPerThread;
        /// <summary>
        /// Raised by the ApplicationLanguage setter, only when the value actually changes and
        /// AllowEvents is true.
        /// </summary>
        public event ConfigEventHandler ApplicationLanguageChange;
        /// <summary>
        /// Raised by the StitchesPerThread setter under the same conditions as the language event.
        /// </summary>
        public event ConfigEventHandler StitchesPerThreadChange;

        #region Default values
        /// <summary>
        /// Used when neither registry hive holds a readable StitchesPerThread value; also exposed
        /// through DefaultStitchesPerThread.
        /// </summary>
        private double fDefaultStitchesPerThread = 800;
        #endregion

        #region Readonly fields
        /// <summary>
        /// The path and version fields below are assigned only in the constructor; language, user
        /// ID and key also have setters further down.
        /// </summary>
        private string fGraphicFiltersPath = "";
        private string fImportExportFiltersPath = "";
        private string fThreadsPath = "";
        private string fSymbolsPath = "";
        private string fApplicationInstallPath = "";
        private string fApplicationLanguage = "";
        private string fApplicationVersion = "";
        private string fApplicationUserID = "";
        private string fApplicationKey = "";
        #endregion

        /// <summary>
        /// Gate for both change events; false during construction so setter calls that apply
        /// defaults stay silent.
        /// </summary>
        bool AllowEvents = true;

        /// <summary>
        /// Each block below resolves one setting the same way: current user first, then local
        /// machine, then a default. The empty catches cover every way a lookup can fail. OpenSubKey
        /// returns null when the subkey is absent and GetValue returns null when the value is
        /// missing, and either makes the following call throw, so found stays false and the next
        /// source is tried.
        /// </summary>
        private ConfigManager()
        {
            AllowEvents = false;

            RegistryKey rkey = null;
            string subname = "";
            bool found = false;

            // First, try to read application install path

            // Try to read from CurrentUser\Software\SeldaLia\5.0
            rkey = null;
            subname = @"Software\Seldalia\5.0";
            found = false;
            try
            {
                // A null key or a missing InstallPath value throws here or on the next line,
                // before found is set.
                rkey = Registry.CurrentUser.OpenSubKey(subname);
                fApplicationInstallPath = rkey.GetValue("InstallPath").ToString();
                found = true;
            }
            catch
            {
            }
            // Try to read from LocalMachine\Software\SeldaLia\5.0
            if (!found)
            {
                try
                {
                    // Reached only when the current user has no usable value; OpenSubKey with just
                    // a name opens the key read-only.
                    rkey = Registry.LocalMachine.OpenSubKey(subname);
                    fApplicationInstallPath = rkey.GetValue("InstallPath").ToString();
                    found = true;
                }
                catch
                {
                }
            }
            // Set default install path
            if (!found)
            {
                // Fallback install path is the folder holding the running assembly, made absolute
                // before its directory is taken.
                Assembly assembly = Assembly.GetExecutingAssembly();
                fApplicationInstallPath = Path.GetDirectoryName(Path.GetFullPath(assembly.Location));
                try
                {
                    // CreateSubKey opens the subkey if it exists or creates it, so the default is
                    // stored under the current user and found there on the next start; a failed
                    // write is ignored and only this run uses the default.
                    RegistryKey krk = Registry.CurrentUser.CreateSubKey(subname);
                    krk.SetValue("InstallPath", fApplicationInstallPath);
                }
                catch
                {
                }
            }

            // Try to read value from CurrentUser\Software\SeldaLia\5.0
            rkey = null;
            subname = @"Software\Seldalia\5.0";
            found = false;
            try
            {
                rkey = Registry.CurrentUser.OpenSubKey(subname);
                // Same lookup pattern as the install path, for the FiltersPath value.
                fGraphicFiltersPath = rkey.GetValue("FiltersPath").ToString();
                found = true;
            }
            catch
            {
            }
            // Try to read value from LocalMachine\Software\SeldaLia\5.0
            if (!found)
            {
                try
                {
                    rkey = Registry.LocalMachine.OpenSubKey(subname);
                    fGraphicFiltersPath = rkey.GetValue("FiltersPath").ToString();
                    found = true;
                }
                catch
                {
                }
            }
            // Set default value
            if (!found)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Default is a Filters folder beside the assembly; for example, an assembly in
                // C:\App gives C:\App\Filters.
                fGraphicFiltersPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(assembly.Location)),
                    "Filters");
                try
                {
                    RegistryKey krk = Registry.CurrentUser.CreateSubKey(subname);
                    krk.SetValue("FiltersPath", fGraphicFiltersPath);
                }
                catch
                {
                }
            }

            // Try to read value from CurrentUser\Software\SeldaLia\5.0
            rkey = null;
            subname = @"Software\Seldalia\5.0";
            found = false;
            try
            {
                rkey = Registry.CurrentUser.OpenSubKey(subname);
                fImportExportFiltersPath = rkey.GetValue("ImportExportPath").ToString();
                found = true;
            }
            catch
            {
            }
            // Try to read value from LocalMachine\Software\SeldaLia\5.0
            if (!found)
            {
                try
                {
                    rkey = Registry.LocalMachine.OpenSubKey(subname);
                    fImportExportFiltersPath = rkey.GetValue("ImportExportPath").ToString();
                    found = true;
                }
                catch
                {
                }
            }
            // Set default value
            if (!found)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Default is an ImportExport folder beside the assembly, saved under the
                // ImportExportPath value name, which is the name read back above.
                fImportExportFiltersPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(assembly.Location)),
                    "ImportExport");
                try
                {
                    RegistryKey krk = Registry.CurrentUser.CreateSubKey(subname);
                    krk.SetValue("ImportExportPath", fImportExportFiltersPath);
                }
                catch
                {
                }
            }

            // Try to read value from CurrentUser\Software\SeldaLia\5.0
            rkey = null;
            subname = @"Software\Seldalia\5.0";
            found = false;
            try
            {
                rkey = Registry.CurrentUser.OpenSubKey(subname);
                fSymbolsPath = rkey.GetValue("SymbolsPath").ToString();
                found = true;
            }
            catch
            {
            }
            // Try to read value from LocalMachine\Software\SeldaLia\5.0
            if (!found)
            {
                try
                {
                    rkey = Registry.LocalMachine.OpenSubKey(subname);
                    fSymbolsPath = rkey.GetValue("SymbolsPath").ToString();
                    found = true;
                }
                catch
                {
                }
            }
            // Set default value
            if (!found)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Default is a Symbols folder beside the assembly, saved under SymbolsPath.
                fSymbolsPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(assembly.Location)),
                    "Symbols");
                try
                {
                    RegistryKey krk = Registry.CurrentUser.CreateSubKey(subname);
                    krk.SetValue("SymbolsPath", fSymbolsPath);
                }
                catch
                {
                }
            }

            // Try to read value from CurrentUser\Software\SeldaLia\5.0
            rkey = null;
            subname = @"Software\Seldalia\5.0";
            found = false;
            try
            {
                rkey = Registry.CurrentUser.OpenSubKey(subname);
                fThreadsPath = rkey.GetValue("ThreadsPath").ToString();
                found = true;
            }
            catch
            {
            }
            // Try to read value from LocalMachine\Software\SeldaLia\5.0
            if (!found)
            {
                try
                {
                    rkey = Registry.LocalMachine.OpenSubKey(subname);
                    fThreadsPath = rkey.GetValue("ThreadsPath").ToString();
                    found = true;
                }
                catch
                {
                }
            }
            // Set default value
            if (!found)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Default is a Threads folder beside the assembly, saved under ThreadsPath.
                fThreadsPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(assembly.Location)),
                    "Threads");
                try
                {
                    RegistryKey krk = Registry.CurrentUser.CreateSubKey(subname);
                    krk.SetValue("ThreadsPath", fThreadsPath);
                }
                catch
                {
                }
            }

            // Try to read value from CurrentUser\Software\SeldaLia\5.0
            rkey = null;
            subname = @"Software\Seldalia\5.0";
            found = false;
            try
            {
                rkey = Registry.CurrentUser.OpenSubKey(subname);
                // The registry text is parsed with the current culture, matching the setter, which
                // writes it with ToString in the current culture; text that does not parse throws
                // and moves on to the next source.
                fStitchesPerThread = Convert.ToDouble(rkey.GetValue("StitchesPerThread").ToString());
                found = true;
            }
            catch
            {
            }
            // Try to read value from LocalMachine\Software\SeldaLia\5.0
            if (!found)
            {
                try
                {
                    rkey = Registry.LocalMachine.OpenSubKey(subname);
                    // Values read from either hive go straight into the field, so the setter's
                    // positive-number check applies only to the default and to later assignments.
                    fStitchesPerThread = Convert.ToDouble(rkey.GetValue("StitchesPerThread").ToString());
                    found = true;
                }
                catch
                {
                }
            }
            // Set default value
            if (!found)
            {
                // Goes through the setter: the field still holds 0, so 800 counts as a change and
                // is stored and written to the current user's subkey, while no event fires because
                // AllowEvents is false.
                this.StitchesPerThread = fDefaultStitchesPerThread;
            }

            // Try to read value from CurrentUser\Software\SeldaLia\5.0
            rkey = null;
            subname = @"Software\Seldalia\5.0";
            found = false;
            try
            {
                rkey = Registry.CurrentUser.OpenSubKey(subname);
                // Stored as read, without upper-casing; LocalizationManager.GetValue upper-cases
                // it at lookup time.
                fApplicationLanguage = rkey.GetValue("Language").ToString();
                found = true;
            }
            catch
            {
            }
            // Try to read value from LocalMachine\Software\SeldaLia\5.0
            if (!found)
            {
                try
                {
                    rkey = Registry.LocalMachine.OpenSubKey(subname);
                    fApplicationLanguage = rkey.GetValue("Language").ToString();
                    found = true;
                }
                catch
                {
                }
            }
            // Set default value
            if (!found)
            {
                // The setter applies the default: the field is still empty, so "POL" differs, is
                // saved to the registry, and the language event stays silent.
                this.ApplicationLanguage = "POL";
            }

            // Try to read value from CurrentUser\Software\SeldaLia\5.0
            rkey = null;
            subname = @"Software\Seldalia\5.0";
            found = false;
            try
            {
                rkey = Registry.CurrentUser.OpenSubKey(subname);
                fApplicationUserID = rkey.GetValue("UserID").ToString();
                found = true;
            }
            catch
            {
            }
            // Try to read value from LocalMachine\Software\SeldaLia\5.0
            if (!found)
            {
                try
                {
                    rkey = Registry.LocalMachine.OpenSubKey(subname);
                    fApplicationUserID = rkey.GetValue("UserID").ToString();
                    found = true;
                }
                catch
                {
                }
            }
            // Set default value
            if (!found)
            {
                // The setter trims and upper-cases "" to "", which equals the field's initial "",
                // so nothing is stored and no registry value is written.
                this.ApplicationUserID = "";
            }

            // Try to read value from CurrentUser\Software\SeldaLia\5.0
            rkey = null;
            subname = @"Software\Seldalia\5.0";
            found = false;
            try
            {
                rkey = Registry.CurrentUser.OpenSubKey(subname);
                fApplicationKey = rkey.GetValue("Key").ToString();
                found = true;
            }
            catch
            {
            }
            // Try to read value from LocalMachine\Software\SeldaLia\5.0
            if (!found)
            {
                try
                {
                    rkey = Registry.LocalMachine.OpenSubKey(subname);
                    fApplicationKey = rkey.GetValue("Key").ToString();
                    found = true;
                }
                catch
                {
                }
            }
            // Set default value
            if (!found)
            {
                // As with the user ID, "" matches the initial field value, so the setter writes
                // nothing.
                this.ApplicationKey = "";
            }

            // Try to read value from CurrentUser\Software\SeldaLia\5.0
            rkey = null;
            subname = @"Software\Seldalia\5.0";
            found = false;
            try
            {
                rkey = Registry.CurrentUser.OpenSubKey(subname);
                // Same lookup pattern for the Version value; unlike the setters, values read here
                // are not trimmed or upper-cased.
                fApplicationVersion = rkey.GetValue("Version").ToString();
                found = true;
            }
            catch
            {
            }
            // Try to read value from LocalMachine\Software\SeldaLia\5.0
            if (!found)
            {
                try
                {
                    rkey = Registry.LocalMachine.OpenSubKey(subname);
                    fApplicationVersion = rkey.GetValue("Version").ToString();
                    found = true;
                }
                catch
                {
                }
            }
            // Set default value
            if (!found)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                // Default is the executing assembly's version as a string, written back under the
                // current user like the path defaults.
                fApplicationVersion = assembly.GetName().Version.ToString();
                try
                {
                    RegistryKey krk = Registry.CurrentUser.CreateSubKey(subname);
                    krk.SetValue("Version", fApplicationVersion);
                }
                catch
                {
                }
            }

            // Events turn on only after every setting is loaded, so subscribers see only changes
            // made after construction.
            AllowEvents = true;
        }

        /// <summary>
        /// The constructor, and with it every registry read, runs only when this getter finds no
        /// instance yet.
        /// </summary>
        public static ConfigManager Instance
        {
            get
            {
                if (fInstance == null)
                {
                    fInstance = new ConfigManager();
                }
                return fInstance;
            }
        }
        public double StitchesPerThread
        {
            get
            {
                return fStitchesPerThread;
            }
            set
            {
                // Zero, negative and unchanged values are ignored entirely: nothing is stored,
                // written or raised. For example, setting 800 while the value is already 800 does
                // nothing.
                if ((value > 0) && (value != fStitchesPerThread))
                {
                    // The field changes before the registry write, so if the write fails the new
                    // value holds in memory for this run only.
                    fStitchesPerThread = value;
                    string subname = @"Software\Seldalia\5.0";
                    try
                    {
                        RegistryKey krk = Registry.CurrentUser.CreateSubKey(subname);
                        krk.SetValue("StitchesPerThread", this.fStitchesPerThread.ToString());
                        krk.Close();
                    }
                    catch
                    {
                    }
                    // The event fires even when the registry write failed, because the catch above
                    // swallows the error.
                    if (AllowEvents && this.StitchesPerThreadChange != null)
                    {
                        this.StitchesPerThreadChange();
                    }
                }
            }
        }
        /// <summary>
        /// Returns the fixed fallback value, independent of what StitchesPerThread currently holds.
        /// </summary>
        public double DefaultStitchesPerThread
        {
            get
            {
                return fDefaultStitchesPerThread;
            }
        }
        /// <summary>
        /// Path getters return what the constructor resolved; they change only if the registry is
        /// edited and the process starts again.
        /// </summary>
        public string GraphicFiltersPath
        {
            get
            {
                return fGraphicFiltersPath;
            }
        }
        public string ImportExportFiltersPath
        {
            get
            {
                return fImportExportFiltersPath;
            }
        }
        public string ThreadsPath
        {
            get
            {
                return fThreadsPath;
            }
        }
        public string SymbolsPath
        {
            get
            {
                return fSymbolsPath;
            }
        }
        public string ApplicationInstallPath
        {
            get
            {
                return fApplicationInstallPath;
            }
        }
        public string ApplicationLanguage
        {
            get
            {
                return fApplicationLanguage;
            }
            set
            {
                // Any different string is accepted, including one differing only in case; nothing
                // here checks it against the languages LocalizationManager loaded.
                if (value != fApplicationLanguage)
                {
                    fApplicationLanguage = value;
                    string subname = @"Software\Seldalia\5.0";
                    try
                    {
                        RegistryKey krk = Registry.CurrentUser.CreateSubKey(subname);
                        krk.SetValue("Language", fApplicationLanguage);
                        krk.Close();
                    }
                    catch
                    {
                    }
                    // Listeners calling LocalizationManager.GetValue afterwards get text in the
                    // new language, because GetValue reads ApplicationLanguage on each call.
                    if (AllowEvents && this.ApplicationLanguageChange != null)
                    {
                        this.ApplicationLanguageChange();
                    }
                }
            }
        }
        public string ApplicationUserID
        {
            get
            {
                return fApplicationUserID;
            }
            set
            {
                // Input is upper-cased and trimmed before the comparison, so " abc " and "ABC"
                // count as the same ID; a null value throws here, before anything is stored.
                string ul = value.ToUpper().Trim();
                if (ul != fApplicationUserID)
                {
                    fApplicationUserID = ul;
                    string subname = @"Software\Seldalia\5.0";
                    try
                    {
                        RegistryKey krk = Registry.CurrentUser.CreateSubKey(subname);
                        // No event is raised for this setting, and a failed write leaves only the
                        // in-memory value changed.
                        krk.SetValue("UserID", fApplicationUserID);
                    }
                    catch
                    {
                    }
                }
            }
        }
        public string ApplicationKey
        {
            get
            {
                return fApplicationKey;
            }
            set
            {
                // Same normalization as the user ID: upper-cased and trimmed, and a null value
                // throws before anything is stored.
                string ul = value.ToUpper().Trim();
                if (ul != fApplicationKey)
                {
                    fApplicationKey = ul;
                    string subname = @"Software\Seldalia\5.0";
                    try
                    {
                        RegistryKey krk = Registry.CurrentUser.CreateSubKey(subname);
                        krk.SetValue("Key", fApplicationKey);
                    }
                    catch
                    {
                    }
                }
            }
        }
        /// <summary>
        /// Either read from the registry or taken from the assembly in the constructor, then fixed
        /// for the life of the instance.
        /// </summary>
        public string ApplicationVersion
        {
            get
            {
                return fApplicationVersion;
            }
        }
    }
}
