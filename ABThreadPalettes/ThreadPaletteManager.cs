/*
 * Holds one shared collection of thread palettes, built on first access to Instance. Every file
 * under the configured threads directory and its subdirectories is passed to
 * ThreadPaletteFileManager.LoadThreadPalettes, and the palettes of each non-null result are kept
 * in file order.
 */
using IxroVio.Threads;
using System.IO;
using CyneRa;

namespace ABThreadPalettes
{
    /// <summary>
    /// Manages library of thread palettes. Shared object.
    /// </summary>
    public class ThreadPaletteManager
    {
        private ThreadPaletteCollection fThreadPalettes;

        private static ThreadPaletteManager fInstance;

        private ThreadPaletteManager()
        {            
            //Get the location of source file directory from configuration manager
            string sDirectoryPath = ConfigManager.Instance.ThreadsPath;
            fThreadPalettes = new ThreadPaletteCollection();

            try
            {
                //Load palettes from all files of the directory and its subdirectories
                string DirectoryPath = (Path.GetFullPath(sDirectoryPath));
                // Every file is tried whatever its extension; files the loader does not recognize
                // come back as null and are skipped.
                string[] DirectoryFilenames = Directory.GetFiles(DirectoryPath, "*.*", SearchOption.AllDirectories);
                foreach (string sFileName in DirectoryFilenames)
                {
                    ThreadPaletteCollection palettes = ThreadPaletteFileManager.LoadThreadPalettes(sFileName);
                    if (palettes != null)
                    {
                        for (int j = 0; j < palettes.Count; j++)
                        {
                            fThreadPalettes.Add(palettes[j]);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public static ThreadPaletteManager Instance
        {
            get
            {
                // Later calls return the same object, so the directory is scanned only once.
                if (fInstance == null)
                    fInstance = new ThreadPaletteManager();
                return fInstance;
            }
        }

        public ThreadPaletteCollection ThreadPalettes
        {
            get { return this.fThreadPalettes; }
        }

    }
}
