/*
 * Loads the symbol artwork shared by the renderers once, through a lazily created singleton. The
 * private constructor reads two files from the configured symbols path. Symbols.dat holds a header
 * followed by a metafile, and Stitches.dat is a sequence of fixed 4096-byte raster records. Load
 * failures are swallowed, leaving a null metafile with a zero count and sizes, or an empty stitch
 * list.
 */
using System.Collections;
using System.Drawing.Imaging;
using System.IO;
using CyneRa;

namespace ABPatternDrawing
{
    /// <summary>
    /// Passed to SymbolRenderer; PatternImage uses Pattern for chart cells.
    /// </summary>
    public enum RendererStyle
    {
        Pattern,
        Legend
    }

    public class SymbolFileReader
    {

        private static SymbolFileReader fInstance;

        private Metafile fSymbolsMetafile;
        private ArrayList fStitches;
        private int fSymbolWidth;      
        private int fSymbolHeight;     
        private int fSymbolCount;
        private string fSymbolsFile = "";
        private string fStitchesFile = "";

        private SymbolFileReader()
        {     
            string dir = ConfigManager.Instance.SymbolsPath;

            this.fSymbolsFile = System.IO.Path.Combine(dir, "Symbols.dat");
            this.fStitchesFile = System.IO.Path.Combine(dir, "Stitches.dat");

            LoadSymbolsMetafile();
            fStitches = ReadRasterSymbols();
        }

        /// <summary>
        /// The files are read on first access only; later changes on disk are not picked up.
        /// </summary>
        public static SymbolFileReader Instance
        {
            get
            {
                if (fInstance == null)
                {
                    fInstance = new SymbolFileReader();
                }
                return fInstance;
            }
        }

        internal Metafile SymbolsMetafile
        {
            get
            {
                return this.fSymbolsMetafile;
            }
        }

        internal ArrayList Stitches
        {
            get
            {
                return this.fStitches;
            }
        }

        internal int MetafileSymbolWidth
        {
            get
            {
                return this.fSymbolWidth;
            }
        }

        internal int MetafileSymbolHeight
        {
            get
            {
                return this.fSymbolHeight;
            }
        }

        internal int MetafileSymbolCount
        {
            get
            {
                return this.fSymbolCount;
            }
        }

        /// <summary>
        /// Symbols.dat layout: three uint32 values (count, width, height), then a metafile stream.
        /// If loading fails, the metafile stays null and the count and sizes are 0.
        /// </summary>
        private void LoadSymbolsMetafile()
        {
            try
            {
                using (Stream ms = System.IO.File.OpenRead(this.fSymbolsFile))
                {
                    BinaryReader br = new BinaryReader(ms);

                    this.fSymbolCount = (int)br.ReadUInt32();
                    this.fSymbolWidth = (int)(br.ReadUInt32());
                    this.fSymbolHeight = (int)(br.ReadUInt32());

                    // The metafile is read from the stream's current position, immediately after
                    // the 12-byte header.
                    fSymbolsMetafile = new Metafile(ms);
                    br.Close();
                    ms.Close();
                }
            }
            catch
            {
                this.fSymbolCount = 0;
                this.fSymbolWidth = 0;
                this.fSymbolHeight = 0;
            }
        }

        private ArrayList ReadRasterSymbols()
        {
            ArrayList list = new ArrayList();
            try
            {
                Stream ms = System.IO.File.OpenRead(this.fStitchesFile);
                BinaryReader br = new BinaryReader(ms);
                
                long size = ms.Length;
                // The file is used only if its length is a whole multiple of 4096, otherwise the
                // list stays empty; a 12288-byte file gives three byte-array records.
                if (size % 4096 == 0)
                {
                    while (br.BaseStream.Position < size)
                    {
                        byte[] b = br.ReadBytes(4096);
                        list.Add(b);
                    }
                }
                br.Close();
                ms.Close();
            }
            catch
            {
            }
            return list;
        }

        /// <summary>
        /// Returns the same field as MetafileSymbolCount, but publicly; it is 0 when Symbols.dat
        /// failed to load.
        /// </summary>
        public int SymbolCount
        {
            get
            {
                return fSymbolCount;
            }
        }

    }

}
