/*
 * Discovers image import and export plugins when constructed and routes each image read or write
 * to one of them by file extension. The constructor scans every DLL under the configured filters
 * path, including subfolders. It creates each subclass of ImportExportPlugin through its
 * parameterless constructor and adds it to the import list, the export list or both, according to
 * its support flags. ImportImage and ExportImage search those lists for an extension match and
 * fall back differently when none matches. The two extension properties build filter lists from
 * the same plugins. Failures are swallowed and show up as null, false or fewer plugins rather than
 * as exceptions.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using IxroVio;
using CyneRa;
using IxroVio.ImportExport;
using IxroVio.FileExtensions;

namespace ABImportExport
{

    public class ImportExportManager
    {

        /// <summary>
        /// Plugins whose SupportsImport is true, in discovery order; that order decides which
        /// plugin wins when several list the same extension.
        /// </summary>
        private ImportExportPluginCollection fImportPlugins;
        /// <summary>
        /// Plugins whose SupportsExport is true, in discovery order; a plugin supporting both
        /// appears in both lists.
        /// </summary>
        private ImportExportPluginCollection fExportPlugins;

        public ImportExportManager() 
        {
            string PluginDirectory = ConfigManager.Instance.ImportExportFiltersPath;
            fImportPlugins = new ImportExportPluginCollection();
            fExportPlugins = new ImportExportPluginCollection();
            // Three nested catch blocks limit how much a failure skips: a missing or unreadable
            // directory leaves both lists empty, a DLL that fails to load skips only that file,
            // and a type that fails to construct skips only that type.
            try
            {
                string path = System.IO.Path.GetFullPath(PluginDirectory);
                foreach (string file in Directory.GetFiles(path, "*.dll", SearchOption.AllDirectories))
                {
                    try
                    {
                        Assembly assembly = System.Reflection.Assembly.LoadFile(file);
                        foreach (Type type in assembly.GetTypes())
                        {
                            try
                            {
                                if (type.IsSubclassOf(typeof(ImportExportPlugin)))
                                {
                                    // A plugin type without a parameterless constructor makes
                                    // GetConstructor return null, so Invoke throws and the inner
                                    // catch skips that type.
                                    ImportExportPlugin plugin = (type.GetConstructor(new Type[] { })).Invoke(new object[] { }) as ImportExportPlugin;
                                    if (plugin.SupportsImport) fImportPlugins.Add(plugin);
                                    if (plugin.SupportsExport) fExportPlugins.Add(plugin);
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the loaded bitmap, or null if no plugin produced one. Matching upper-cases both
        /// sides, so it ignores case. GetExtension keeps the leading dot, so "photo.png" gives
        /// ".PNG", and a plugin name stored as "png" would not match.
        /// </summary>
        public Bitmap ImportImage(string FileName) 
        {
            Bitmap image = null;
            try
            {
                string ext = (System.IO.Path.GetExtension(FileName)).ToUpper();
                ImportExportPlugin choosen_plugin = null;
                // A file name with no extension skips the lookup and goes straight to the fallback
                // loop below.
                if (ext != "")
                {
                    // Every loop condition also tests choosen_plugin, so the search stops at the
                    // first match and the earliest import plugin listing the extension wins.
                    for (int i = 0; (i < fImportPlugins.Count) && (choosen_plugin == null); i++)
                    {
                        ImportExportPlugin plugin = fImportPlugins[i];
                        for (int j = 0; (j < plugin.FileExtensions.Count) && (choosen_plugin == null); j++)
                        {
                            FileExtension ext_collection = plugin.FileExtensions[j];
                            for (int k = 0; (k < ext_collection.ExtensionNames.Length) && (choosen_plugin == null); k++)
                            {
                                string ext_name = ext_collection.ExtensionNames[k].ToUpper();
                                if (ext_name == ext)
                                {
                                    choosen_plugin = plugin;
                                }
                            }
                        }
                    }
                }

                if (choosen_plugin != null)
                {
                    try
                    {
                        image = choosen_plugin.ImportImage(FileName);
                    }
                    catch
                    {
                        image = null;
                    }
                }

                // Runs when no plugin matched, or when the matched one threw or returned null.
                // Every import plugin is then tried in order, including the matched one again,
                // until one returns a non-null bitmap.
                if (image == null)
                {
                    for (int i = 0; (i < fImportPlugins.Count) && (image == null); i++)
                    {
                        try
                        {
                            image = fImportPlugins[i].ImportImage(FileName);
                        }
                        catch
                        {
                            image = null;
                        }
                    }
                }


            }
            catch
            {
            }
            return image;
        }

        /// <summary>
        /// Returns true only when a plugin reports success. The extension lookup works as in
        /// ImportImage but searches the export list.
        /// </summary>
        public bool ExportImage(Bitmap Image, string FileName)
        {
            bool exported = false;
            try
            {
                string ext = (System.IO.Path.GetExtension(FileName)).ToUpper();
                ImportExportPlugin choosen_plugin = null;
                if (ext != "")
                {
                    for (int i = 0; (i < fExportPlugins.Count) && (choosen_plugin == null); i++)
                    {
                        ImportExportPlugin plugin = fExportPlugins[i];
                        for (int j = 0; (j < plugin.FileExtensions.Count) && (choosen_plugin == null); j++)
                        {
                            FileExtension ext_collection = plugin.FileExtensions[j];
                            for (int k = 0; (k < ext_collection.ExtensionNames.Length) && (choosen_plugin == null); k++)
                            {
                                string ext_name = ext_collection.ExtensionNames[k].ToUpper();
                                if (ext_name == ext)
                                {
                                    choosen_plugin = plugin;
                                }
                            }
                        }
                    }
                }

                // Unlike ImportImage, a matched plugin that fails is not followed by other
                // plugins. Only an unmatched extension falls back, and then only to the first
                // export plugin.
                if (choosen_plugin != null)
                {
                    try
                    {
                        exported = choosen_plugin.ExportImage(Image, FileName);
                    }
                    catch
                    {
                        exported = false;
                    }
                }
                else if (fExportPlugins.Count > 0)
                {
                    try
                    {
                        exported = fExportPlugins[0].ExportImage(Image, FileName);
                    }
                    catch
                    {
                        exported = false;
                    }
                }
                else 
                {
                    exported = false;
                }
            }
            catch
            {
                exported = false;
            }
            return exported;
        }

        /// <summary>
        /// Appends r unless the list already holds it ignoring case, so the first spelling seen is
        /// kept; adding ".jpg" then ".JPG" leaves the single entry ".jpg".
        /// </summary>
        private void DodajRozszerzenie(ArrayList list, string r)
        {
            bool b = false;
            for (int i = 0; (i < list.Count) && (!b); i++)
            {
                if (((string)(list[i])).ToUpper() == r.ToUpper())
                {
                    b = true;
                }
            }
            if (!b) list.Add(r);
        }

        /// <summary>
        /// Starts with one combined entry holding every distinct extension from all import plugins,
        /// followed by each plugin's own FileExtension entries unchanged. Duplicates can therefore
        /// remain among the per-plugin entries.
        /// </summary>
        public FileExtensionCollection ImportFileExtensions
        {
            get
            {
                FileExtensionCollection ext = new FileExtensionCollection();
                ArrayList lista_rozszerzen = new ArrayList();

                for (int i = 0; i < fImportPlugins.Count; i++)
                {
                    for (int j = 0; j < fImportPlugins[i].FileExtensions.Count; j++)
                    {
                        for (int k = 0; k < fImportPlugins[i].FileExtensions[j].ExtensionNames.Length; k++)
                        {
                            DodajRozszerzenie(lista_rozszerzen, fImportPlugins[i].FileExtensions[j].ExtensionNames[k]);
                        }
                    }
                }

                string[] lista_wszystkie = new string[lista_rozszerzen.Count];
                for (int i = 0; i < lista_rozszerzen.Count; i++)
                {
                    lista_wszystkie[i] = (string)(lista_rozszerzen[i]);
                }

                // The combined entry's description is looked up by localization under MainLabels
                // and AllFormats, with the given literal as fallback text.
                FileExtension rozszerzenie_wszystkie = new FileExtension(lista_wszystkie, LocalizationManager.Instance.GetValue("MainLabels", "AllFormats", "Wszystkie obsługiwane formaty"));

                ext.Add(rozszerzenie_wszystkie);

                for (int i = 0; i < fImportPlugins.Count; i++)
                {
                    for (int j = 0; j < fImportPlugins[i].FileExtensions.Count; j++)
                    {
                        ext.Add(fImportPlugins[i].FileExtensions[j]);
                    }
                }
                return ext;
            }
        }

        /// <summary>
        /// Unlike the import list, this has no combined all-formats entry; it lists each export
        /// plugin's entries in plugin order, duplicates included.
        /// </summary>
        public FileExtensionCollection ExportFileExtensions
        {
            get
            {
                FileExtensionCollection ext = new FileExtensionCollection();
                for (int i = 0; i < fExportPlugins.Count; i++)
                {
                    for (int j = 0; j < fExportPlugins[i].FileExtensions.Count; j++)
                    {
                        ext.Add(fExportPlugins[i].FileExtensions[j]);
                    }
                }
                return ext;
            }
        }

    }

}
