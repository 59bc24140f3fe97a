/*
 * Reads thread palettes from several binary and text palette formats and writes two binary .NCI
 * layouts. LoadThreadPalettes is the one public entry point for reading: it opens the file, picks
 * a private loader by upper-cased extension (and, for .COL, by exact file size), and closes the
 * stream when done. Every loader reads sequentially from that stream, wraps its whole parse in a
 * catch and returns null on any error. Callers therefore get either a fully parsed collection or
 * null. SaveThreadPalette and SaveThreadPaletteV1 produce the two layouts that
 * LoadSeldaliaPaletteFile accepts.
 */
using System;
using System.Text;
using System.IO;
using IxroVio.Threads;

namespace ABThreadPalettes
{
    /// <summary>
    /// Loads and saves thread palette files.
    /// </summary>
    public class ThreadPaletteFileManager
    {
        /// <summary>
        /// Returns the part of Str before its first control character, so a fixed-width field
        /// padded with NUL bytes loses the padding and anything after it. For "AB\0CD" the result
        /// is "AB"; an empty string or one starting with a control character yields "".
        /// </summary>
        private static string RemoveUnwantedChars(string Str)
        {
            string RetStr = "";
            int i = 0;
            bool bStop = false;
            while ((i < Str.Length) && (!bStop))
            {
                if (!char.IsControl(Str[i]))
                    RetStr += Str[i];
                else
                    bStop = true;
                i++;
            }
            return RetStr;
        }

        /// <summary>
        /// Reads the older .NCI layout. The header is a 1-byte name length, a 20-byte name field
        /// and a 2-byte count (23 bytes). Each record is a length byte, 20 name bytes and 3 color
        /// bytes (24 bytes). The size test checks that shape: for a 71-byte file (71-23)%24 is 0,
        /// so two records fit. A file failing the test returns null without reading.
        /// </summary>
        private static ThreadPaletteCollection LoadSeldalia4PaletteFile(Stream stream)
        {
            ThreadPaletteCollection Palettes = null;

            try
            {
                //reading file
                byte[] bytes;
                byte len;
                long size = stream.Length;

                if (size >= (23) && (size - 23) % 24 == 0)
                {
                    string PaletteName;
                    BinaryReader br = new BinaryReader(stream);

                    // 1 bytes + 20 - name + 1 word - number of patterns

                    len = br.ReadByte();
                    bytes = br.ReadBytes(20);
                    // Only the first len bytes of the 20-byte field form the name. A length byte
                    // above 20 makes GetString throw, and the catch turns that into null.
                    PaletteName = Encoding.Default.GetString(bytes, 0, len).Trim();

                    ThreadPalette Palette = new ThreadPalette(PaletteName);

                    // The loop trusts this stored count rather than the file size. A count larger
                    // than the records present ends in an end-of-stream exception and a null
                    // result.
                    UInt16 NumberOfBasicCodes = br.ReadUInt16();
                    for (int i = 0; i < NumberOfBasicCodes; i++)
                    {
                        len = br.ReadByte();
                        bytes = br.ReadBytes(20);
                        string sName = Encoding.Default.GetString(bytes, 0, len).Trim();
                        byte iRed = br.ReadByte();
                        byte iGreen = br.ReadByte();
                        byte iBlue = br.ReadByte();

                        // In this format every ThreadColor receives the palette name as its second
                        // argument.
                        ThreadColor thread = new ThreadColor(sName, PaletteName, iRed, iGreen, iBlue);
                        Palette.ThreadColors.Add(thread);
                    }
                    Palettes = new ThreadPaletteCollection();
                    Palettes.Add(Palette);
                }
                //reading the file ended
            }
            catch
            {
                Palettes = null;
            }

            return Palettes;
        }

        /// <summary>
        /// Reads the newer .NCI layout written by SaveThreadPalette. Strings are length-prefixed
        /// UTF-8 as BinaryReader.ReadString expects. The 8-byte size fields the writer stores are
        /// read past in order, so records are taken strictly one after another rather than located
        /// by offset.
        /// </summary>
        private static ThreadPaletteCollection LoadSeldalia5PaletteFile(Stream stream)
        {
            ThreadPaletteCollection Palettes = null;

            try
            {
                //reading file
                int len;
                byte[] bytes;
                BinaryReader br = new BinaryReader(stream, Encoding.UTF8);

                len = 6;
                bytes = br.ReadBytes(6);

                string sVersion = Encoding.UTF8.GetString(bytes, 0, len).Trim().ToUpper();
                // A stream that does not start with NCI2.0 (any case, after trimming) yields null
                // without an exception, which lets LoadSeldaliaPaletteFile fall back to the older
                // layout.
                if (sVersion == "NCI2.0")
                {
                    UInt64 iFilePositions = br.ReadUInt64();    //positions of indexes
                    string sPaletteName = br.ReadString().Trim();

                    UInt32 iPatternCount = br.ReadUInt32();     

                    ThreadPalette Palette = new ThreadPalette(sPaletteName);

                    UInt64 iIndexesPosition = br.ReadUInt64();
                    
                    for (UInt32 i = 0; i < iPatternCount; i++)
                    {
                        UInt64 iColorPosition = br.ReadUInt64();
                        // The second string of each record becomes the ThreadColor's second
                        // argument; SaveThreadPalette stores the color's PaletteName there.
                        string sName = br.ReadString().Trim();
                        string sCode = br.ReadString().Trim();

                        byte R = br.ReadByte();
                        byte G = br.ReadByte();
                        byte B = br.ReadByte();

                        ThreadColor thread = new ThreadColor(sName, sCode, R, G, B);
                        Palette.ThreadColors.Add(thread);
                    }
                    Palettes = new ThreadPaletteCollection();
                    Palettes.Add(Palette);
                }
                //reading the file ended
            }
            catch
            {
                Palettes = null;
            }

            return Palettes;
        }

        private static ThreadPaletteCollection LoadSeldaliaPaletteFile(Stream stream)
        {
            // The newer layout is tried first, and a null from it sends the same stream, rewound,
            // to the older reader.
            ThreadPaletteCollection Palettes = LoadSeldalia5PaletteFile(stream);

            if (Palettes == null)
            {
                //move to offset 0 - otherwise we will load a sequence of bytes 
                //which isn't in the right format
                stream.Seek(0, SeekOrigin.Begin);
                Palettes = LoadSeldalia4PaletteFile(stream);
            }

            return Palettes;
        }

        /// <summary>
        /// Reads a PCStitch 5 .COL file, which holds three parallel name columns per color. A
        /// skipped 27-byte block and three 10-byte palette names make the 57-byte header. Each
        /// 63-byte record is 27 skipped bytes, three 10-byte names and three 2-byte color values,
        /// matching the size test in LoadThreadPalettes. Every row feeds up to three palettes that
        /// share one color.
        /// </summary>
        private static ThreadPaletteCollection LoadPCStitch5PaletteFile(Stream stream, long size)
        {
            ThreadPaletteCollection Palettes = null;

            try
            {
                //reading file
                byte[] bytes;
                byte len;
                BinaryReader br = new BinaryReader(stream);

                bytes = br.ReadBytes(27);

                len = 10;
                bytes = br.ReadBytes(10);
                // Each palette name gets a format suffix, so a field reading "Basic" yields "Basic
                // (PCStitch 5)".
                string PaletteName = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, len)).Trim() + " (PCStitch 5)";
                ThreadPalette PaletteNCI = new ThreadPalette(PaletteName);

                len = 10;
                bytes = br.ReadBytes(10);
                string PaletteNameFenix = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, len)).Trim() + " (PCStitch 5)";
                ThreadPalette PaletteFenix = new ThreadPalette(PaletteNameFenix);

                len = 10;
                bytes = br.ReadBytes(10);
                string PaletteNameDMC = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, len)).Trim() + " (PCStitch 5)";
                ThreadPalette PaletteDMC = new ThreadPalette(PaletteNameDMC);


                // Runs until the position reaches the size passed in. A trailing partial record
                // makes a read or GetString throw, so the whole file returns null rather than a
                // shortened palette.
                while (br.BaseStream.Position < size)
                {
                    bytes = br.ReadBytes(27);

                    len = 10;
                    bytes = br.ReadBytes(10);
                    string sNameNCI = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, len)).Trim();

                    len = 10;
                    bytes = br.ReadBytes(10);
                    string sNameFenix = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, len)).Trim();

                    len = 10;
                    bytes = br.ReadBytes(10);
                    string sNameDMC = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, len)).Trim();

                    // Each color component is stored in two bytes, and the cast keeps only the low
                    // byte, so a stored 0x00C8 gives 200.
                    byte red = (byte)br.ReadUInt16();
                    byte green = (byte)br.ReadUInt16();
                    byte blue = (byte)br.ReadUInt16();

                    ThreadColor thread;

                    // A blank name in a column means that palette has no entry for this color, so
                    // the color is added only to the palettes whose field is filled.
                    if (sNameNCI != "")
                    {
                        thread = new ThreadColor(sNameNCI, PaletteName, red, green, blue);
                        PaletteNCI.ThreadColors.Add(thread);
                    }

                    if (sNameFenix != "")
                    {
                        thread = new ThreadColor(sNameFenix, PaletteNameFenix, red, green, blue);
                        PaletteFenix.ThreadColors.Add(thread);
                    }

                    if (sNameDMC != "")
                    {
                        thread = new ThreadColor(sNameDMC, PaletteNameDMC, red, green, blue);
                        PaletteDMC.ThreadColors.Add(thread);
                    }
                }
                //reading the file ended
                Palettes = new ThreadPaletteCollection();
                // All three palettes are returned, even one that received no colors.
                Palettes.Add(PaletteNCI);
                Palettes.Add(PaletteFenix);
                Palettes.Add(PaletteDMC);
            }
            catch
            {
                Palettes = null;
            }

            return Palettes;
        }

        /// <summary>
        /// Reads a PCStitch 6 .COL file. A 30-byte palette name and 24 skipped bytes make the
        /// 54-byte header. Each 57-byte record is 34 skipped bytes, a 10-byte name, three 2-byte
        /// color values and 7 trailing bytes.
        /// </summary>
        private static ThreadPaletteCollection LoadPCStitch6PaletteFile(Stream stream, long size)
        {
            ThreadPaletteCollection Palettes = null;

            try
            {
                //reading file
                byte[] bytes;
                byte len;
                BinaryReader br = new BinaryReader(stream);

                len = 30;
                bytes = br.ReadBytes(30);
                string PaletteName = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, len)).Trim() + " (PCStitch 6)";
                ThreadPalette Palette = new ThreadPalette(PaletteName);

                bytes = br.ReadBytes(24);


                while (br.BaseStream.Position < size)
                {
                    bytes = br.ReadBytes(34);

                    len = 10;
                    bytes = br.ReadBytes(10);
                    string sName = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, len)).Trim();
                    byte red = (byte)br.ReadUInt16();
                    byte green = (byte)br.ReadUInt16();
                    byte blue = (byte)br.ReadUInt16();
                    bytes = br.ReadBytes(7);

                    ThreadColor thread = new ThreadColor(sName, PaletteName, red, green, blue);
                    Palette.ThreadColors.Add(thread);
                }
                //reading the file ended
                Palettes = new ThreadPaletteCollection();
                Palettes.Add(Palette);
            }
            catch
            {
                Palettes = null;
            }

            return Palettes;
        }
        
        /// <summary>
        /// Reads a PCStitch 7 .COL file. 37 skipped bytes, a 50-byte name and 12 more skipped bytes
        /// form the 99-byte header. Each 53-byte record holds a 10-byte name, 30 skipped bytes,
        /// three 2-byte color values and 7 trailing bytes.
        /// </summary>
        private static ThreadPaletteCollection LoadPCStitch7PaletteFile(Stream stream, long size)
        {
            ThreadPaletteCollection Palettes = null;

            try
            {
                //reading file
                byte[] bytes;
                byte len;
                BinaryReader br = new BinaryReader(stream);

                bytes = br.ReadBytes(37);

                len = 50;
                bytes = br.ReadBytes(50);
                string PaletteName = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, len)).Trim() + " (PCStitch 7)";
                ThreadPalette Palette = new ThreadPalette(PaletteName);

                bytes = br.ReadBytes(12);


                while (br.BaseStream.Position < size)
                {
                    len = 10;
                    bytes = br.ReadBytes(10);
                    string sName = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, len)).Trim();
                    bytes = br.ReadBytes(30);
                    byte red = (byte)br.ReadUInt16();
                    byte green = (byte)br.ReadUInt16();
                    byte blue = (byte)br.ReadUInt16();
                    bytes = br.ReadBytes(7);

                    ThreadColor thread = new ThreadColor(sName, PaletteName, red, green, blue);
                    Palette.ThreadColors.Add(thread);
                }
                //reading the file ended
                Palettes = new ThreadPaletteCollection();
                Palettes.Add(Palette);
            }
            catch
            {
                Palettes = null;
            }

            return Palettes;
        }

        /// <summary>
        /// Reads a Pattern Maker .MASTER file. After 4 skipped bytes, two little-endian 16-bit
        /// values give the record count and the record kind. The kind selects a fixed record layout
        /// of 28 bytes (kind 1), 111 bytes (kind 4) or 123 bytes (kind 5). The palette is named
        /// after the FileName argument.
        /// </summary>
        private static ThreadPaletteCollection LoadPatternMaker4_01PaletteFile(Stream stream, long size, string FileName)
        {
            ThreadPaletteCollection Palettes = null;

            try
            {
                //reading file
                byte[] bytes;
                BinaryReader br = new BinaryReader(stream);

                bytes = br.ReadBytes(4);
                byte b1 = br.ReadByte();
                byte b2 = br.ReadByte();
                // Low byte first: b1 = 0x2C and b2 = 0x01 give 1*256 + 44 = 300 records.
                int iPatternCount = (b2 * 256) + b1;

                byte b3 = br.ReadByte();
                byte b4 = br.ReadByte();
                
                int iRecordKind = (b4 * 256) + b3;

                string PaletteName = FileName + " (Patt. Maker 4.01)";

                ThreadPalette Palette = new ThreadPalette(PaletteName);

                // The loop ends at the stored count or when the position reaches size, whichever
                // comes first.
                for (int i = 0; ((br.BaseStream.Position < size) && (i < iPatternCount)); i++)
                {
                    string ColorName = "";
                    byte red = 0;
                    byte green = 0;
                    byte blue = 0;

                    switch (iRecordKind)
                    {
                        // Kind 1 stores the color number as a 16-bit value, and its decimal text
                        // becomes the name; bytes 0x36 0x01 give "310".
                        case 1:     br.ReadByte();
                                    b1 = br.ReadByte();
                                    b2 = br.ReadByte();
                                    int iNumber = (b2 * 256) + b1;
                                    ColorName = iNumber.ToString();
                                    bytes = br.ReadBytes(21);
                                    red = br.ReadByte();
                                    green = br.ReadByte();
                                    blue = br.ReadByte();
                                    br.ReadByte();
                                    break;
                        case 4:     bytes = br.ReadBytes(1);
                                    bytes = br.ReadBytes(10);
                                    ColorName = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, 10)).Trim();
                                    bytes = br.ReadBytes(42);
                                    red = br.ReadByte();
                                    green = br.ReadByte();
                                    blue = br.ReadByte();
                                    bytes = br.ReadBytes(55);
                                    break;
                        case 5:     bytes = br.ReadBytes(3);
                                    bytes = br.ReadBytes(10);
                                    ColorName = RemoveUnwantedChars(Encoding.Default.GetString(bytes, 0, 10)).Trim();
                                    bytes = br.ReadBytes(42);
                                    red = br.ReadByte();
                                    green = br.ReadByte();
                                    blue = br.ReadByte();
                                    bytes = br.ReadBytes(65);
                                    break;
                    }

                    // For a record kind other than 1, 4 or 5 nothing is read. Each pass then adds
                    // an entry with an empty name and color 0,0,0 until the count is reached.
                    ThreadColor thread = new ThreadColor(ColorName, PaletteName, red, green, blue);
                    Palette.ThreadColors.Add(thread);
                }
                //reading the file ended
                Palettes = new ThreadPaletteCollection();
                Palettes.Add(Palette);
            }
            catch
            {
                Palettes = null;
            }

            return Palettes;
        }

        /// <summary>
        /// Reads a HaftiX text palette. The first line must be #PROD (case and surrounding spaces
        /// ignored), and lines starting with // are skipped. Every other line is split on '|' into
        /// at most three parts: the first is a six-digit hex color and the second the name.
        /// </summary>
        private static ThreadPaletteCollection LoadHaftixPaletteFile(Stream stream, long size, string FileName)
        {
            ThreadPaletteCollection Palettes = null;

            try
            {
                //reading file
                StreamReader sr = new StreamReader(stream);
                // An empty file makes ReadLine return null; the exception from Trim is caught,
                // giving null.
                string sLine = sr.ReadLine();
                bool bValidFile = (sLine.Trim().ToUpper() == "#PROD");
                
                if (bValidFile)
                {
                    string PaletteName = FileName + " (HaftiX v.4)";
                    ThreadPalette Palette = new ThreadPalette(PaletteName);
                    
                    while ((sLine = sr.ReadLine()) != null)
                    {
                        if (!sLine.StartsWith("//"))
                        {
                            char[] sep = new char[] { '|' };
                            // A line without a '|', including an empty line, leaves vals with one
                            // element, so vals[1] throws and the whole file loads as null.
                            string[] vals = sLine.Split(sep, 3);
                            string sCode = vals[0];
                            string sName = vals[1].Trim();

                            // Two hex digits per channel: for 1A2B3C the variables get red 0x1A,
                            // green 0x2B and blue 0x3C. They are passed to ThreadColor in the
                            // order blue, green, red.
                            byte red = Convert.ToByte(sCode.Substring(0, 2), 16);
                            byte green = Convert.ToByte(sCode.Substring(2, 2), 16);
                            byte blue = Convert.ToByte(sCode.Substring(4, 2), 16);

                            ThreadColor thread = new ThreadColor(sName, PaletteName, blue, green, red);
                            Palette.ThreadColors.Add(thread);
                        }
                    }

                    Palettes = new ThreadPaletteCollection();
                    Palettes.Add(Palette);
                }
                //reading the file ended
            }
            catch
            {
                Palettes = null;
            }

            return Palettes;
        }

        /// <summary>
        /// Instantiates the thread palettes from the specified file.
        /// </summary>
        /// <param name="File">The file.</param>
        /// <returns></returns>
        public static ThreadPaletteCollection LoadThreadPalettes(string File)
        {
            // Returns null for an unknown extension, for a .COL size that fits no PCStitch layout,
            // or for any loader failure. The stream opened here is closed in the finally block in
            // every case.
            ThreadPaletteCollection Palettes = null;

            Stream stream = null;
            try
            {
                stream = System.IO.File.OpenRead(File);   //otevrem zdrojovy soubor s barevnou paletou
                long size = stream.Length;

                // The extension is upper-cased, so .col and .COL are handled alike.
                string sExtension = System.IO.Path.GetExtension(File).ToUpper();
                string sPaletteName = System.IO.Path.GetFileNameWithoutExtension(File);
                //palettes
                //----------------------------
                if (sExtension == ".NCI")
                {   
                    Palettes = LoadSeldaliaPaletteFile(stream);
                }
                else if (sExtension == ".COL")
                {
                    // Sizes are tested in the order 7, 6, 5, and the first layout whose header
                    // plus whole records equals the file length wins. A 205-byte file is 99 +
                    // 2*53, so it is read as PCStitch 7.
                    if (size >= (99) && (size - 99) % 53 == 0)
                    {
                        Palettes = LoadPCStitch7PaletteFile(stream, size);
                    }
                    else if (size >= (54) && (size - 54) % 57 == 0)
                    {
                        Palettes = LoadPCStitch6PaletteFile(stream, size);
                    }
                    else if (size >= (57) && (size - 57) % 63 == 0)
                    {
                        Palettes = LoadPCStitch5PaletteFile(stream, size);
                    }
                }
                else if (sExtension == ".MASTER")
                {
                    Palettes = LoadPatternMaker4_01PaletteFile(stream, size, sPaletteName);
                }
                else if (sExtension == ".KRD")
                {
                    Palettes = LoadHaftixPaletteFile(stream, size, sPaletteName);
                }
            }
            catch
            {
                Palettes = null;
            }
            finally
            { 
                if (stream != null)
                    stream.Close(); 
            }

            return Palettes;
        }

        public static bool SaveThreadPalettes(ThreadPaletteCollection Palettes, string File)
        {
            return false;
        }

        /// <summary>
        /// Writes the "NCI2.0" layout read by LoadSeldalia5PaletteFile. Returns false for a null
        /// palette or any write error, which may leave a partial file.
        /// </summary>
        public static bool SaveThreadPalette(ThreadPalette Palette, string File)
        {
            bool bSuccess = false;
            if (Palette != null)
            {
                Stream stream = null;
                try
                {
                    //creating new file .NCI of the same palette
                    stream = System.IO.File.Create(File);   //vytvorime a otevreme soubor pro zapis
                    BinaryWriter bw = new BinaryWriter(stream, Encoding.UTF8);

                    // Written as six bytes through the UTF-8 writer, matching the six-byte
                    // signature the reader compares.
                    char[] NCI_SIGNATURE = { 'N', 'C', 'I', '2', '.', '0' };
                    bw.Write(NCI_SIGNATURE);
                    // The first 8-byte field is a placeholder. After the name and count are
                    // written it is back-patched with the distance from the field's start to the
                    // end of the count. With palette name "Abc" that is 8 + 4 (one length byte
                    // plus three characters) + 4 = 16.
                    long lIndexesPosition = bw.BaseStream.Position;
                    UInt64 i64 = 0;
                    bw.Write(i64);

                    bw.Write(Palette.PaletteName);

                    UInt32 PatternCount = (uint)Palette.ThreadColors.Count;
                    bw.Write(PatternCount);

                    long lPosition = bw.BaseStream.Position;
                    i64 = (ulong)(lPosition - lIndexesPosition);
                    // Seeking back to patch, then returning to lPosition, keeps the following
                    // writes after the header instead of overwriting it.
                    bw.BaseStream.Seek(lIndexesPosition, SeekOrigin.Begin);
                    bw.Write(i64);
                    bw.BaseStream.Seek(lPosition, SeekOrigin.Begin);
                    // A second placeholder, patched at the end with the byte count from its own
                    // start to the end of the file, covering all records.
                    lIndexesPosition = bw.BaseStream.Position;
                    i64 = 0;
                    bw.Write(i64);

                    for (uint patternindex = 0; patternindex < PatternCount; patternindex++)
                    {
                        // Each record begins with its own 8-byte length, patched after the record
                        // is written. With name "310" and palette name "Abc" it is 8 + 4 + 4 + 3 =
                        // 19.
                        long lPatternPosition = bw.BaseStream.Position;
                        i64 = 0;
                        bw.Write(i64);

                        bw.Write(Palette.ThreadColors[(int)patternindex].Name);
                        // The color's PaletteName goes where LoadSeldalia5PaletteFile reads the
                        // second string, so on reading back this value becomes the ThreadColor's
                        // second argument.
                        bw.Write(Palette.ThreadColors[(int)patternindex].PaletteName);

                        byte BYTE_R = Palette.ThreadColors[(int)patternindex].R;
                        byte BYTE_G = Palette.ThreadColors[(int)patternindex].G;
                        byte BYTE_B = Palette.ThreadColors[(int)patternindex].B;

                        bw.Write(BYTE_R);
                        bw.Write(BYTE_G);
                        bw.Write(BYTE_B);

                        lPosition = bw.BaseStream.Position;
                        i64 = (ulong)(lPosition - lPatternPosition);
                        bw.BaseStream.Seek(lPatternPosition, SeekOrigin.Begin);
                        bw.Write(i64);
                        bw.BaseStream.Seek(lPosition, SeekOrigin.Begin);
                    }

                    lPosition = bw.BaseStream.Position;
                    i64 = (ulong)(lPosition - lIndexesPosition);
                    bw.BaseStream.Seek(lIndexesPosition, SeekOrigin.Begin);
                    bw.Write(i64);
                    bw.BaseStream.Seek(lPosition, SeekOrigin.Begin);

                    bw.Close();
                    stream.Close();

                    bSuccess = true;
                }
                catch
                {
                    if (stream != null) { try { stream.Close(); } catch { } }
                }
            }

            return bSuccess;
        }

        /// <summary>
        /// Writes the older NCI layout read by LoadSeldalia4PaletteFile, using windows-1250 text.
        /// </summary>
        public static bool SaveThreadPaletteV1(ThreadPalette Palette, string File)
        {
            // Each name is a length byte plus a 20-byte field, so the file is 23 + 24 * count
            // bytes and passes the size test in LoadSeldalia4PaletteFile. A null palette throws
            // after the file is created, leaving an empty file and a false result.
            bool bSuccess = false;
            Stream stream = null;

            try
            {

                //creating new file .NCI of the same palette
                stream = System.IO.File.Create(File);   //vytvorime a otevreme soubor pro zapis
                BinaryWriter bw = new BinaryWriter(stream);

                // If windows-1250 is not available from Encoding.GetEncoding, the exception is
                // caught and false is returned.
                Encoding enc = System.Text.Encoding.GetEncoding("windows-1250");

                // Zero bytes that pad names shorter than 20 bytes up to the fixed field width.
                byte[] abytes = new byte[20];
                byte[] bytes = enc.GetBytes(Palette.PaletteName);
                // The length byte is the encoded length cast to byte. At 20 or more only the first
                // 20 bytes are written, so a 25-byte name is stored as its first 20 bytes with
                // length 20.
                byte bylen = (byte)(bytes.Length);

                if (bylen >= 20)
                {
                    bylen = 20;
                    bw.Write(bylen);
                    bw.Write(bytes, 0, 20);
                }
                else
                {
                    bw.Write(bylen);
                    bw.Write(bytes, 0, bylen);
                    bw.Write(abytes, 0, 20 - bylen);
                }

                // The count is written as 16 bits, the width LoadSeldalia4PaletteFile reads.
                UInt16 PatternCount = (ushort)Palette.ThreadColors.Count;

                bw.Write(PatternCount);

                for (int patternindex = 0; patternindex < PatternCount; patternindex++)
                {
                    bytes = enc.GetBytes(Palette.ThreadColors[patternindex].Name);
                    bylen = (byte)(bytes.Length);

                    if (bylen >= 20)
                    {
                        bylen = 20;
                        bw.Write(bylen);
                        bw.Write(bytes, 0, 20);
                    }
                    else
                    {
                        bw.Write(bylen);
                        bw.Write(bytes, 0, bylen);
                        bw.Write(abytes, 0, 20 - bylen);
                    }

                    byte BYTE_R = Palette.ThreadColors[patternindex].R;
                    byte BYTE_G = Palette.ThreadColors[patternindex].G;
                    byte BYTE_B = Palette.ThreadColors[patternindex].B;

                    bw.Write(BYTE_R);
                    bw.Write(BYTE_G);
                    bw.Write(BYTE_B);
                }

                bw.Close();
                stream.Close();

                bSuccess = true;
            }
            catch
            {
                bSuccess = false;
                if (stream != null) { try { stream.Close(); } catch { } }
            }

            return bSuccess;
        }
    }
}
