/*
 * Loads every localization XML file found under a Languages folder in the install path, grouping
 * entries by language ID, package name and item key. It then answers string lookups for the
 * language currently chosen in ConfigManager. The shared instance is built on first access, which
 * also makes ConfigManager load if it has not yet. Unknown languages, packages or keys never
 * throw; lookups fall back to a caller-supplied default.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Collections;

namespace CyneRa
{
    public class LocalizationManager
    {
        private static LocalizationManager fSeldaliaInstance;

        /// <summary>
        /// Maps each upper-cased language ID to its display name, taken from the first file that
        /// declares that ID.
        /// </summary>
        private SortedList availlangs;
        // List of available languages
        private SortedList langs;
        // Loaded languages

        public static LocalizationManager Instance
        {
            get
            {
                if (fSeldaliaInstance == null)
                {
                    // The path is the install path's Languages folder plus a fixed subfolder, made
                    // absolute.
                    string path = Path.GetFullPath(Path.Combine(Path.Combine(ConfigManager.Instance.ApplicationInstallPath, "Languages"), "Seldalia"));
                    LocalizationManager.fSeldaliaInstance = new LocalizationManager(path);
                }
                return fSeldaliaInstance;
            }
        }

        private LocalizationManager(string Path)
        {
            // Create empty list
            availlangs = new SortedList();
            langs = new SortedList();
            // Load localizations
            try
            {
                // Subfolders are searched too. Any exception, such as a missing folder or a
                // malformed file, ends the whole loop in the catch below, so files after the
                // failing one are skipped while earlier ones stay loaded.
                foreach (string filename in Directory.GetFiles(Path, "*.xml", SearchOption.AllDirectories))
                {
                    XmlDocument xd = new XmlDocument();
                    xd.Load(filename);
                    XmlElement xlocalization = xd.SelectSingleNode("/LOCALIZATION") as XmlElement;
                    if (xlocalization != null)
                    {
                        foreach (XmlElement xlanguage in xlocalization.SelectNodes("LANGUAGE"))
                        {
                            // IDs are upper-cased so files differing only in case merge into one
                            // language and match GetValue's upper-cased lookup.
                            string langid = xlanguage.GetAttribute("ID").ToUpper();
                            string langname = xlanguage.GetAttribute("Name");
                            SortedList packages;
                            if (!langs.ContainsKey(langid))
                            {
                                packages = new SortedList();
                            }
                            else
                            {
                                // Reusing the stored list means later files add packages to an
                                // already registered language in place.
                                packages = (SortedList)langs[langid];
                            }

                            foreach (XmlElement xpackage in xlanguage.SelectNodes("PACKAGE"))
                            {
                                string packagename = xpackage.GetAttribute("Name");
                                SortedList items;
                                if (!packages.ContainsKey(packagename))
                                {
                                    items = new SortedList();
                                }
                                else
                                {
                                    items = (SortedList)packages[packagename];
                                }
                                foreach (XmlElement xitem in xpackage.SelectNodes("ITEM"))
                                {
                                    string key = xitem.GetAttribute("Key");
                                    string value = xitem.GetAttribute("Value");
                                    // The first definition of a key wins; a later item with the
                                    // same key, in this file or another, is ignored, so file order
                                    // decides duplicates.
                                    if (!items.ContainsKey(key))
                                    {
                                        items.Add(key, value);
                                    }
                                }
                                if (!packages.ContainsKey(packagename))
                                {
                                    packages.Add(packagename, items);
                                }
                            }

                            // Update available langs list
                            if (!availlangs.ContainsKey(langid))
                            {
                                availlangs.Add(langid, langname);
                            }
                            // Add package to list
                            if (!langs.ContainsKey(langid))
                            {
                                // Only new languages need adding; existing ones were already
                                // updated in place through the shared list.
                                langs.Add(langid, packages);
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public string GetValue(string Package, string Key)
        {
            return GetValue(Package, Key, "");
        }

        /// <summary>
        /// The current language is read on every call, so a language change takes effect on the
        /// next lookup without reloading. The SortedList indexer returns null for a missing key, so
        /// each level is null-checked. For example, with language "" or an ID no file defines,
        /// DefaultValue is returned unchanged. Package and key are not case-normalized.
        /// </summary>
        public string GetValue(string Package, string Key, string DefaultValue)
        {
            // Set default value
            string result = DefaultValue;
            // Get selected language
            string lang = ConfigManager.Instance.ApplicationLanguage.ToUpper();
            // If language selected
            if (lang != "")
            {
                // Get corresponding package
                SortedList package = (SortedList)langs[lang];
                if (package != null)
                {
                    SortedList items = (SortedList)package[Package];
                    if (items != null)
                    {
                        object v = items[Key];
                        if (v != null)
                        {
                            result = (string)v;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a copy, so callers can add or remove entries without touching the loaded list;
        /// keys are language IDs and values are display names.
        /// </summary>
        public SortedList GetAvailableLanguages()
        {
            SortedList result = new SortedList();
            foreach (string name in availlangs.Keys)
            {
                result.Add(name, availlangs[name]);
            }
            return result;
        }
    }
}
