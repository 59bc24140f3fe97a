/*
 * Reads and writes stitch patterns in a binary format with three header tags: 1.0 uses fixed-size
 * palette records and one 16-bit value per cell, while 2.0 and 2.1 use length-prefixed sections
 * for the palette, a typed list of layers and trailing pattern details. LoadPattern picks the
 * layout from the six tag bytes and builds a Pattern with its palette entries and layers,
 * returning null on any failure. SavePattern writes 2.1, SavePatternV2_0 writes the same layout
 * without cell-type bytes, and SavePatternV1 writes 1.0 from the pattern's own cell indexer. The
 * 2.x writers first write each length field as zero, then the section, then seek back to store the
 * byte count measured from the start of that field. The loader depends on that convention to find
 * each layer's end. Every method is static and none keeps state between calls.
 */
using System;
using System.Text;
using System.IO;
using System.Drawing;

using IxroVio;
using IxroVio.Patterns;
using IxroVio.Threads;
using CyneRa;

namespace ABPatternFiles
{
   /// <summary>
   /// Provides methods for loading and saving pattern files
   /// </summary>
   public class ABPatternFileManager
   {
      #region CONSTRUCTOR AND DESTRUCTOR

      /// <summary>
      /// A private constructor means no instance can ever be created; every member is static and
      /// there are no fields, so calls need no setup and no particular order.
      /// </summary>
      private ABPatternFileManager() { } // Static class

      #endregion
      #region METHODS

      /// <summary>
      /// Opens the file, reads a six-byte tag and branches on it. It returns a built Pattern for
      /// HKP1.0, HKP2.0 or HKP2.1. It returns null for any other tag, for a 1.0 file whose length
      /// does not match its header, and for any exception thrown while opening or reading, because
      /// the outer catch swallows it. Callers therefore get either a pattern or null, never an
      /// exception.
      /// </summary>
      public static Pattern LoadPattern(string File)
      {
         // i is reused as a byte count: first the tag length, then each 1.0 name length.
         int i; 
         byte[] b;
         // Stays null unless a known tag is found and the pattern is constructed; the outer catch
         // also resets it, so a half-read pattern is never returned after an exception.
         Pattern Ret_Val = null;  
         try
         {
            // OpenRead throws for a missing or unreadable path; that lands in the outer catch and
            // the method returns null.
            Stream iStream = System.IO.File.OpenRead(File);
            // The total length is taken once for the 1.0 check, which requires the file to be
            // exactly the size its header implies.
            long file_length = iStream.Length;
            // UTF-8 matches the writers' encoding, so length-prefixed strings in 2.x files read
            // back unchanged; 1.0 names are decoded separately with code page 1250.
            BinaryReader rdr = new BinaryReader(iStream, System.Text.Encoding.UTF8);

            // Every layout starts with six ASCII tag bytes; Trim and ToUpper also let a lower-case
            // tag such as hkp2.1 match. A file shorter than six bytes makes GetString throw, which
            // ends in null.
            i = 6;
            b = rdr.ReadBytes(i);
            string cFileVersion = System.Text.Encoding.UTF8.GetString(b, 0, i).Trim().ToUpper();

            // Layout 1.0: an 18-byte header (6 tag bytes and three UInt32 values for width, height
            // and palette count), then 45-byte palette records, then one UInt16 per cell, row by
            // row.
            if (cFileVersion == "HKP1.0")
            {
               // Load the width, height and palette size
               uint iWidth = rdr.ReadUInt32();
               uint iHeight = rdr.ReadUInt32();
               // In the size check below, HasBytesForCells runs first and && short-circuits, so
               // width × height is only multiplied once the cells are known to fit in the
               // remaining bytes and the long product cannot overflow. The file must then be
               // exactly 18 + 45 per colour + 2 per cell: width 10, height 5 and 2 colours need 18
               // + 90 + 100 = 208 bytes, and any other length leaves the result null.
               uint iPaletteSize = rdr.ReadUInt32();

               // Check the file size
               if (HasBytesForCells(iStream, iWidth, iHeight, 2) &&
                   file_length == 18 + (long)iPaletteSize * 45 + (long)iWidth * iHeight * 2)
               {
                  // Names in 1.0 records are stored as code page 1250 bytes, not UTF-8.
                  System.Text.Encoding Encoding1250 = System.Text.Encoding.GetEncoding("windows-1250");

                  // Create the pattern and the raster layer
                  Ret_Val = new Pattern((int)iWidth, (int)iHeight);
                  // A 1.0 file holds a single grid, so it becomes one raster layer named Auto with
                  // the pattern's width and height.
                  RasterPatternLayer NewLayer = new RasterPatternLayer("Auto", (int)iWidth, (int)iHeight);
                  Ret_Val.Layers.Add(NewLayer);

                  // Load the palette entries
                  for (uint temp = 0; temp < iPaletteSize; temp++)
                  {
                     // Load the name
                     i = (int)rdr.ReadByte();
                     // Each name field is a length byte followed by a fixed 20-byte slot; only the
                     // first i bytes are decoded and the rest is padding. A length byte above 20
                     // makes GetString throw, so the whole load returns null.
                     b = rdr.ReadBytes(20);
                     string name = Encoding1250.GetString(b, 0, i).Trim();

                     // Load the palette name
                     i = (int)rdr.ReadByte();
                     // The palette name uses the same length byte plus 20-byte slot.
                     b = rdr.ReadBytes(20);
                     string palettename = Encoding1250.GetString(b, 0, i).Trim();

                     // Load the color
                     byte R = rdr.ReadByte();
                     byte G = rdr.ReadByte();
                     byte B = rdr.ReadByte();
                     // Three colour bytes complete the record: 1 + 20 + 1 + 20 + 3 = 45 bytes, the
                     // per-colour size used in the length check.
                     ThreadColor Color = new ThreadColor(name, palettename, R, G, B);
                     Ret_Val.PaletteEntries.Add(Color);
                  }

                  // Load the canvas cells
                  for (uint temp1 = 0; temp1 < iHeight; temp1++)
                  {
                     for (uint temp2 = 0; temp2 < iWidth; temp2++)
                     {
                        // Cells are stored row by row, with y in the outer loop, as unsigned
                        // 16-bit values, so each lies in 0..65535 before being widened to int.
                        ushort obj_no = rdr.ReadUInt16();
                        // The layer indexer takes the column first and the row second.
                        NewLayer[(int)temp2, (int)temp1] = (int)obj_no;
                     }
                  }
               }
            }
            else if (cFileVersion == "HKP2.0" || cFileVersion == "HKP2.1")
            {
               // Get the width, height and other data
               uint iWidth = rdr.ReadUInt32();
               uint iHeight = rdr.ReadUInt32();
               uint iPaletteSize = rdr.ReadUInt32();
               // Unlike 1.0, the 2.x header has a fourth UInt32, the layer count, which drives the
               // layer loop below.
               uint iLayersCount = rdr.ReadUInt32();
               
               // Create the pattern
               Ret_Val = new Pattern((int)iWidth, (int)iHeight);

               // Load the palette
               ulong iPaletteLength = rdr.ReadUInt64();
               for (uint iColor=0;iColor<iPaletteSize;iColor++)
               {
                  // Each palette entry begins with its own 64-bit byte count, which is consumed
                  // here so the reader is positioned at the entry's strings.
                  ulong iColorLength = rdr.ReadUInt64();
                  // ReadString reads the 7-bit encoded length prefix that
                  // BinaryWriter.Write(string) produces, followed by that many UTF-8 bytes, so
                  // names of any length round-trip.
                  string name = rdr.ReadString().Trim();
                  string palettename = rdr.ReadString().Trim();
                  byte R = rdr.ReadByte();
                  byte G = rdr.ReadByte();
                  byte B = rdr.ReadByte();
                  ThreadColor Color = new ThreadColor(name, palettename, R, G, B);
                  Ret_Val.PaletteEntries.Add(Color);
               }

               // Load the layers
               ulong iLayersLength = rdr.ReadUInt64();
               // For each layer the reader notes where its length field starts. The writer
               // measures each layer from that same point, so position + length is the first byte
               // after the layer, and the checks below use that end mark to detect optional 2.1
               // data and to skip whatever was not read.
               for (uint iLayer=0;iLayer<iLayersCount;iLayer++)
               {
                  // Position, length and layer type
                  long iLayerPosition = rdr.BaseStream.Position;
                  long iTemp = iLayerPosition;
                  // Example: a layer whose length field sits at offset 200 with a stored length of
                  // 60 ends at 260; its type byte is at 208 and its payload starts at 209.
                  ulong iLayerLength = rdr.ReadUInt64();
                  byte LayerType = rdr.ReadByte();

                  // Raster layer ------------------------------------------------------------------
                  if (LayerType == 0)
                  {
                     // All four known layer types share the same prefix: name, an active byte,
                     // then X, Y, width and height as Int32 values.
                     string LayerName = rdr.ReadString().Trim();
                     byte temp_b = rdr.ReadByte();
                     // Only the byte value 1 counts as active; 0 or any other value loads as
                     // inactive.
                     bool Active = (temp_b == 1);
                     int iPosX = rdr.ReadInt32();
                     int iPosY = rdr.ReadInt32();
                     int iLayerWidth = rdr.ReadInt32();
                     int iLayerHeight = rdr.ReadInt32();
                     // Width and height come from the file as signed Int32 and may be negative or
                     // huge. The check rejects negatives and any size whose 4-byte cells would run
                     // past the end of the stream, before the layer and its cell storage are
                     // created. The thrown exception reaches the outer catch, so the whole load
                     // returns null.
                     if (!HasBytesForCells(rdr.BaseStream, iLayerWidth, iLayerHeight, 4))
                     {
                        throw new InvalidDataException("Raster layer size exceeds the file data.");
                     }
                     RasterPatternLayer NewLayer = new RasterPatternLayer(LayerName, iPosX, iPosY, iLayerWidth, iLayerHeight);
                     // Inserting at Count appends, so layers keep the order they have in the file.
                     Ret_Val.Layers.Insert(Ret_Val.Layers.Count, NewLayer);
                     NewLayer.Active = Active;

                     for (int iRow=0;iRow<iLayerHeight;iRow++)
                     {
                        for (int iCol = 0; iCol < iLayerWidth; iCol++)
                        {
                           // Raster cell values are stored as UInt32; the unchecked cast back to
                           // int reinterprets the bits, so a value written from a negative int
                           // comes back as the same negative int.
                           uint iColor = rdr.ReadUInt32();
                           NewLayer[iCol, iRow] = (int)iColor;
                        }
                     }

                     iTemp = rdr.BaseStream.Position;
                     // A 2.0 raster layer ends right after its cell values. If the recorded end is
                     // still ahead, the layer was written as 2.1 and carries one cell-type byte
                     // per cell, in the same row order as the values.
                     if (iTemp < iLayerPosition + (long)iLayerLength)
                     {
                        // Cell type is stored in HKP 2.1 format
                        for (int iRow = 0; iRow < iLayerHeight; iRow++)
                        {
                           for (int iCol = 0; iCol < iLayerWidth; iCol++)
                           {
                              byte ct = rdr.ReadByte();
                              // Codes other than 0, 1 and 2 fall through the switch and keep
                              // FullStitch; the three codes mirror those the writers emit.
                              CellType CorrectedCellType = CellType.FullStitch;
                              switch (ct)
                              {
                                 case 0: CorrectedCellType = CellType.FullStitch; break;
                                 case 1: CorrectedCellType = CellType.HalfStitchRight; break;
                                 case 2: CorrectedCellType = CellType.HalfStitchLeft;break;
                              }
                              NewLayer.SetCellType(iCol, iRow, CorrectedCellType);
                           }
                        }
                     }
                  }
                     // Shape layer ------------------------------------------------------------------
                  else if (LayerType == 1)
                  {
                     string LayerName = rdr.ReadString().Trim();
                     byte temp_b = rdr.ReadByte();
                     bool Active = (temp_b == 1);
                     int iPosX = rdr.ReadInt32();
                     int iPosY = rdr.ReadInt32();
                     int iLayerWidth = rdr.ReadInt32();
                     int iLayerHeight = rdr.ReadInt32();
                     // Shape-specific fields follow the common prefix: a shape code, the border
                     // width as a double, then line and fill colours as UInt32.
                     byte iShapeType = rdr.ReadByte();
                     double dBorderWidth = rdr.ReadDouble();
                     uint iColor = rdr.ReadUInt32();
                     uint iFillColor = rdr.ReadUInt32();
                     ShapePatternLayer NewLayer = new ShapePatternLayer(LayerName);
                     Ret_Val.Layers.Insert(Ret_Val.Layers.Count, NewLayer);
                     NewLayer.X = iPosX;
                     NewLayer.Y = iPosY;
                     NewLayer.Width = iLayerWidth;
                     NewLayer.Height = iLayerHeight;
                     NewLayer.Active = Active;
                     // Shape codes outside 0..2 load as Rectangle instead of failing.
                     switch (iShapeType)
                     {
                        case 0: NewLayer.ShapeType = ShapeLayerType.Rectangle; break;
                        case 1: NewLayer.ShapeType = ShapeLayerType.Ellipse; break;
                        case 2: NewLayer.ShapeType = ShapeLayerType.Line; break;
                        default: NewLayer.ShapeType = ShapeLayerType.Rectangle; break;
                     }
                     NewLayer.BorderWidth = dBorderWidth;
                     NewLayer.Color = (int)iColor;
                     NewLayer.FillColor = (int)iFillColor;

                     iTemp = rdr.BaseStream.Position;
                     // A 2.1 shape layer has a single cell-type byte for the whole layer. It is
                     // read only when the layer's recorded end lies beyond the current position.
                     if (iTemp < iLayerPosition + (long)iLayerLength)
                     {
                        // Cell type is stored in HKP 2.1 format
                        byte ct = rdr.ReadByte();
                        CellType CorrectedCellType = CellType.FullStitch;
                        switch (ct)
                        {
                           case 0: CorrectedCellType = CellType.FullStitch; break;
                           case 1: CorrectedCellType = CellType.HalfStitchRight; break;
                           case 2: CorrectedCellType = CellType.HalfStitchLeft; break;
                        }
                        NewLayer.CellType = CorrectedCellType;
                     }
                  }
                     // Text layer ------------------------------------------------------------------
                  else if (LayerType == 2)
                  {
                     string LayerName = rdr.ReadString().Trim();
                     byte temp_b = rdr.ReadByte();
                     bool Active = (temp_b == 1);
                     int iPosX = rdr.ReadInt32();
                     int iPosY = rdr.ReadInt32();
                     int iLayerWidth = rdr.ReadInt32();
                     int iLayerHeight = rdr.ReadInt32();
                     // Text-specific fields: the text, its colour, the font family name, the font
                     // size as a double, then one style byte.
                     string Text = rdr.ReadString().Trim();
                     uint Color = rdr.ReadUInt32();
                     string FontName = rdr.ReadString().Trim();
                     double dFontSize = rdr.ReadDouble();
                     FontStyle fs = FontStyle.Regular;
                     byte BoolFS = rdr.ReadByte();
                     // Style bits are 8 bold, 4 italic, 2 underline and 1 strikeout; a byte of 12
                     // gives Bold | Italic, and 0 leaves Regular.
                     if ((BoolFS & 8) == 8) { fs = fs | FontStyle.Bold; }
                     if ((BoolFS & 4) == 4) { fs = fs | FontStyle.Italic; }
                     if ((BoolFS & 2) == 2) { fs = fs | FontStyle.Underline; }
                     if ((BoolFS & 1) == 1) { fs = fs | FontStyle.Strikeout; }

                     TextPatternLayer NewLayer = new TextPatternLayer(LayerName, Text);
                     Ret_Val.Layers.Insert(Ret_Val.Layers.Count, NewLayer);
                     NewLayer.X = iPosX;
                     NewLayer.Y = iPosY;
                     NewLayer.Active = Active;
                     NewLayer.Color = (int)Color;
                     // A new System.Drawing.Font is built from the stored family name, the size
                     // narrowed from double to float, and the decoded style.
                     NewLayer.Font = new Font(FontName, (float)dFontSize, fs);
                     NewLayer.Width = iLayerWidth;
                     NewLayer.Height = iLayerHeight;
                     
                     iTemp = rdr.BaseStream.Position;
                     // As with shape layers, a single cell-type byte follows only in 2.1 layers,
                     // detected by the recorded layer end.
                     if (iTemp < iLayerPosition + (long)iLayerLength)
                     {
                        // Cell type is stored in HKP 2.1 format
                        byte ct = rdr.ReadByte();
                        CellType CorrectedCellType = CellType.FullStitch;
                        switch (ct)
                        {
                           case 0: CorrectedCellType = CellType.FullStitch; break;
                           case 1: CorrectedCellType = CellType.HalfStitchRight; break;
                           case 2: CorrectedCellType = CellType.HalfStitchLeft; break;
                        }
                        NewLayer.CellType = CorrectedCellType;
                     }
                  }
                     // Contours layer ------------------------------------------------------------------
                  else if (LayerType == 3)
                  {
                     string LayerName = rdr.ReadString().Trim();
                     byte temp_b = rdr.ReadByte();
                     bool Active = (temp_b == 1);
                     int iPosX = rdr.ReadInt32();
                     int iPosY = rdr.ReadInt32();
                     int iLayerWidth = rdr.ReadInt32();
                     int iLayerHeight = rdr.ReadInt32();
                     // Contours layers store a UInt32 entry count and then that many 44-byte
                     // entries: five doubles (X1, Y1, X2, Y2, line height) and a UInt32 colour.
                     uint iEntriesCount = rdr.ReadUInt32();
                     ContoursPatternLayer NewLayer = new ContoursPatternLayer(LayerName);
                     Ret_Val.Layers.Insert(Ret_Val.Layers.Count, NewLayer);
                     NewLayer.X = iPosX;
                     NewLayer.Y = iPosY;
                     NewLayer.Active = Active;
                     NewLayer.Width = iLayerWidth;
                     NewLayer.Height = iLayerHeight;

                     // Add the entries
                     for (uint iEntry = 0; iEntry < iEntriesCount; iEntry++)
                     {
                        ContoursEntry NewEntry = new ContoursEntry();
                        NewEntry.X1 = rdr.ReadDouble();
                        NewEntry.Y1 = rdr.ReadDouble();
                        NewEntry.X2 = rdr.ReadDouble();
                        NewEntry.Y2 = rdr.ReadDouble();
                        NewEntry.LineHeight = rdr.ReadDouble();
                        NewEntry.Color = (int)rdr.ReadUInt32();
                        // Inserting at EntriesCount appends, so entries keep their file order.
                        NewLayer.InsertEntry(NewLayer.EntriesCount, NewEntry);
                     }
                  }
                  else
                  {
                     // Unknown layer, so skip it
                     long iShiftLength = (long)iLayerLength - 9; // 9 is for LayerType (1 byte)
                     // and iLayerLength (ulong)
                     rdr.BaseStream.Seek(iShiftLength, SeekOrigin.Current);
                  }

                  // Make sure that we've read this layer to the end
                  iTemp = rdr.BaseStream.Position;
                  // After any branch, if fewer bytes were consumed than the layer declared, the
                  // reader jumps to the recorded end, so trailing fields the reader does not know
                  // cannot shift the next layer. Unknown type codes are skipped the same way, by
                  // seeking past the declared length minus the 8-byte length field and the 1-byte
                  // type already read.
                  if (iTemp < iLayerPosition + (long)iLayerLength)
                  {
                     rdr.BaseStream.Seek(iLayerPosition + (long)iLayerLength, SeekOrigin.Begin);
                  }

               }

               // Load the pattern details (optional)
               try
               {
                  // The pattern details follow the layers: a 64-bit length, a size-unit byte, the
                  // fabric density, a second 64-bit length, six strings and two file-time dates.
                  // The inner catch absorbs any failure here, including files that end right after
                  // the layers, so the pattern still loads and keeps any detail fields assigned
                  // before the failure.
                  ulong iPatternDetailsLength = rdr.ReadUInt64();
                  byte pSizeUnit = rdr.ReadByte();
                  double dFabricDensity = rdr.ReadDouble();
                  // Unit code 1 means inches and 2 means centimetres; 0 or any other value falls
                  // back to stitches.
                  switch (pSizeUnit)
                  {
                     case 1: Ret_Val.PatternSizeUnit = ABPatternSizeUnit.Inch; break;
                     case 2: Ret_Val.PatternSizeUnit = ABPatternSizeUnit.Centimeter; break;
                     default: Ret_Val.PatternSizeUnit = ABPatternSizeUnit.Stitch; break;
                  }
                  Ret_Val.FabricDensity = dFabricDensity;

                  ulong pDetails = rdr.ReadUInt64();
                  Ret_Val.PatternTitle = rdr.ReadString();
                  Ret_Val.PatternAuthor = rdr.ReadString();
                  Ret_Val.PatternNumber = rdr.ReadString();
                  Ret_Val.PatternCode = rdr.ReadString();
                  Ret_Val.PatternDescription = rdr.ReadString();
                  Ret_Val.PatternApplication = rdr.ReadString();
                  // Dates are stored as Windows file times, 100-nanosecond ticks since 1601 UTC.
                  // FromFileTimeUtc throws for a negative value, which the inner catch absorbs,
                  // leaving that date and any after it unset.
                  long creat_date = rdr.ReadInt64();
                  long mod_date = rdr.ReadInt64();
                  Ret_Val.PatternCreationDate = DateTime.FromFileTimeUtc(creat_date);
                  Ret_Val.PatternModificationDate = DateTime.FromFileTimeUtc(mod_date);

               }
               catch { }
            }

            rdr.Close();
            iStream.Close();

         }
         catch { Ret_Val = null; }
         // Null covers an unknown tag, a 1.0 size mismatch and any exception alike.
         return Ret_Val;
      }

      /// <summary>
      /// Writes the pattern as HKP 2.1. It returns true only if every write and both closes
      /// complete, and false for a null pattern or any exception. The layout is the 2.x header, the
      /// back-patched palette section, one back-patched block per layer including the 2.1 cell-type
      /// bytes, then the details section.
      /// </summary>
      public static bool SavePattern(Pattern Pattern, string File)
      {
         bool Ret_Val = false;
         if (Pattern != null)
         {
            try
            {
               // File.Create replaces any existing file at that path.
               Stream iStream = System.IO.File.Create(File);
               // UTF-8 matches the reader, so each Write(string) emits a 7-bit encoded byte count
               // followed by UTF-8 bytes, which ReadString decodes.
               BinaryWriter wr = new BinaryWriter(iStream, Encoding.UTF8);

               // Write the file header
               char[] cHeader = { 'H', 'K', 'P', '2', '.', '1' };
               // Writing a char array emits only the encoded characters with no length prefix;
               // these six ASCII characters take exactly the six bytes the loader reads as the
               // tag.
               wr.Write(cHeader);

               // Width, height, palette entries count, layers count
               uint iWidth = (uint)Pattern.Width;
               uint iHeight = (uint)Pattern.Height;
               uint iPaletteSize = (uint)Pattern.PaletteEntries.Count;
               // The counts are taken once here and written into the header. The loops below
               // iterate over the same counts, so the header and the number of records written
               // stay in step.
               uint iLayersCount = (uint)Pattern.Layers.Count;
               wr.Write(iWidth);
               wr.Write(iHeight);
               wr.Write(iPaletteSize);
               wr.Write(iLayersCount);

               // iStreamPos marks the start of the section being measured and iTempPos the
               // position just after it; both are reused for each back-patched length.
               long iStreamPos, iTempPos;

               // ----------------------------------------------------------------------------------
               // Palette length
               iStreamPos = wr.BaseStream.Position;
               // A zero is written first as a placeholder. After the section is written, the
               // writer seeks back, overwrites the zero with the section size and returns to the
               // end. The size is counted from the start of the placeholder, so it includes the
               // field's own 8 bytes.
               ulong iPaletteLength = 0;
               wr.Write(iPaletteLength);
               for (uint temp = 0; temp < iPaletteSize; temp++)
               {
                  // Color length
                  long iColorPos = wr.BaseStream.Position;
                  // Each colour gets its own back-patched length. Example: name A and palette name
                  // B take 2 bytes each (1 prefix byte plus 1 character), so the entry is 8 + 2 +
                  // 2 + 3 = 15 bytes and 15 is stored.
                  ulong iColorLength = 0;
                  wr.Write(iColorLength);

                  wr.Write(Pattern.PaletteEntries[(int)temp].ThreadColor.Name);
                  wr.Write(Pattern.PaletteEntries[(int)temp].ThreadColor.PaletteName);
                  byte R = Pattern.PaletteEntries[(int)temp].ThreadColor.R;
                  byte G = Pattern.PaletteEntries[(int)temp].ThreadColor.G;
                  byte B = Pattern.PaletteEntries[(int)temp].ThreadColor.B;
                  wr.Write(R);
                  wr.Write(G);
                  wr.Write(B);

                  // Correct color length
                  iTempPos = wr.BaseStream.Position;
                  iColorLength = (ulong)(iTempPos - iColorPos);
                  // Seeking back needs a seekable stream, which the FileStream from File.Create
                  // is; the second seek restores the end position so later data is appended rather
                  // than written over this entry.
                  wr.BaseStream.Seek(iColorPos, SeekOrigin.Begin);
                  wr.Write(iColorLength);
                  wr.BaseStream.Seek(iTempPos, SeekOrigin.Begin);
               }

               // Correct palette length
               iTempPos = wr.BaseStream.Position;
               // The palette length covers its own field plus every entry; with no colours it is
               // 8.
               iPaletteLength = (ulong)(iTempPos - iStreamPos);
               wr.BaseStream.Seek(iStreamPos, SeekOrigin.Begin);
               wr.Write(iPaletteLength);
               wr.BaseStream.Seek(iTempPos, SeekOrigin.Begin);

               // ----------------------------------------------------------------------------------
               // Layers length
               iStreamPos = wr.BaseStream.Position;
               ulong iLayersLength = 0;
               // The same placeholder scheme wraps the whole layer section, and again each single
               // layer inside the loop.
               wr.Write(iLayersLength);
               for (uint temp = 0; temp < iLayersCount; temp++)
               {
                  // Layer length
                  long iLayerPos = wr.BaseStream.Position;
                  ulong iLayerLength = 0;
                  // Each layer length includes its 8-byte length field. This matches how the
                  // loader computes a layer's end as the position of that field plus the length.
                  wr.Write(iLayerLength);

                  // Raster pattern layer ------------------------------------------------------
                  if (Pattern.Layers[(int)temp] is RasterPatternLayer)
                  {
                     RasterPatternLayer RPL = (RasterPatternLayer)Pattern.Layers[(int)temp];
                     byte LayerType = 0;
                     wr.Write(LayerType);

                     // Details
                     wr.Write(RPL.Name);
                     // Active is stored as 1 or 0; the loader treats only 1 as active.
                     byte act = (byte)(RPL.Active ? 1 : 0);
                     wr.Write(act);
                     // X, Y, Width and Height share one Int32 temporary and are written in the
                     // order the loader reads them back.
                     int iTemp = RPL.X;
                     wr.Write(iTemp);
                     iTemp = RPL.Y;
                     wr.Write(iTemp);
                     iTemp = RPL.Width;
                     wr.Write(iTemp);
                     iTemp = RPL.Height;
                     wr.Write(iTemp);

                     // Write objects
                     for (int gy = 0; gy < RPL.Height; gy++)
                     {
                        // Cell values go row by row, column inside row, as UInt32 through an
                        // unchecked cast, so negative ints keep their bit pattern and reload
                        // unchanged.
                        for (int gx = 0; gx < RPL.Width; gx++)
                        {
                           uint iSaveTemp = (uint)RPL[gx, gy];
                           wr.Write(iSaveTemp);
                        }
                     }

                     // Write cells
                     // To preserve backward compatibility, we have to keep
                     // the same cell types structures: 0..FullStitch, 1..HalfStitchRight, 2..HalfStitchLeft
                     for (int gyCell = 0; gyCell < RPL.Height; gyCell++)
                     {
                        // A second full pass writes one cell-type byte per cell in the same row
                        // order. This block makes the layer a 2.1 layer, and the loader finds it
                        // only because the layer's recorded end then lies beyond the cell values.
                        for (int gxCell = 0; gxCell < RPL.Width; gxCell++)
                        {
                           CellType ct = RPL.GetCellType(gxCell, gyCell);
                           byte bct = 0;
                           // A CellType other than the three listed keeps 0 and reloads as
                           // FullStitch.
                           switch (ct)
                           {
                              case CellType.FullStitch: bct = 0; break;
                              case CellType.HalfStitchRight: bct = 1; break;
                              case CellType.HalfStitchLeft: bct = 2; break;
                           }
                           wr.Write(bct);
                        }
                     }
                  }

                  // Shape pattern layer -------------------------------------------------------
                  else if (Pattern.Layers[(int)temp] is ShapePatternLayer)
                  {
                     ShapePatternLayer SPL = (ShapePatternLayer)Pattern.Layers[(int)temp];
                     byte LayerType = 1;
                     wr.Write(LayerType);

                     // Details
                     wr.Write(SPL.Name);
                     byte act = (byte)(SPL.Active ? 1 : 0);
                     wr.Write(act);
                     int iTemp = SPL.X;
                     wr.Write(iTemp);
                     iTemp = SPL.Y;
                     wr.Write(iTemp);
                     iTemp = SPL.Width;
                     wr.Write(iTemp);
                     iTemp = SPL.Height;
                     wr.Write(iTemp);
                     byte bstt = 0;
                     // A shape type other than the three listed writes 0, which reloads as
                     // Rectangle.
                     switch (SPL.ShapeType)
                     {
                        case ShapeLayerType.Rectangle: bstt = 0; break;
                        case ShapeLayerType.Ellipse: bstt = 1; break;
                        case ShapeLayerType.Line: bstt = 2; break;
                     }
                     wr.Write(bstt);
                     double dBorderWidth = SPL.BorderWidth;
                     wr.Write(dBorderWidth);
                     // Colours are stored as UInt32 and the cast keeps the bit pattern: -1 is
                     // written as 4294967295 and reads back as -1.
                     uint iTempColor = (uint)SPL.Color;
                     wr.Write(iTempColor);
                     uint iTempFillColor = (uint)SPL.FillColor;
                     wr.Write(iTempFillColor);

                     // Save cell type (HKP 2.1)
                     CellType ct = SPL.CellType;
                     byte bct = 0;
                     switch (ct)
                     {
                        case CellType.FullStitch: bct = 0; break;
                        case CellType.HalfStitchRight: bct = 1; break;
                        case CellType.HalfStitchLeft: bct = 2; break;
                     }
                     wr.Write(bct);
                  }

                  // Text pattern layer --------------------------------------------------------
                  else if (Pattern.Layers[(int)temp] is TextPatternLayer)
                  {
                     TextPatternLayer TPL = (TextPatternLayer)Pattern.Layers[(int)temp];
                     byte LayerType = 2;
                     wr.Write(LayerType);

                     // Details
                     wr.Write(TPL.Name);
                     byte act = (byte)(TPL.Active ? 1 : 0);
                     wr.Write(act);
                     int iTemp = TPL.X;
                     wr.Write(iTemp);
                     iTemp = TPL.Y;
                     wr.Write(iTemp);
                     iTemp = TPL.Width;
                     wr.Write(iTemp);
                     iTemp = TPL.Height;
                     wr.Write(iTemp);
                     wr.Write(TPL.Text);
                     uint iTempColor = (uint)TPL.Color;
                     wr.Write(iTempColor);
                     // Only the font's family name, size and style bits are saved; the size is
                     // widened from float to double.
                     wr.Write(TPL.Font.Name);
                     double dFontSize = TPL.Font.Size;
                     wr.Write(dFontSize);
                     byte BoolFS = 0;
                     // The style flags are packed into one byte using the loader's bit values;
                     // Bold with Underline gives 8 | 2 = 10.
                     if (TPL.Font.Bold) { BoolFS |= 8; }
                     if (TPL.Font.Italic) { BoolFS |= 4; }
                     if (TPL.Font.Underline) { BoolFS |= 2; }
                     if (TPL.Font.Strikeout) { BoolFS |= 1; }
                     wr.Write(BoolFS);

                     // Save cell type (HKP 2.1)
                     CellType ct = TPL.CellType;
                     byte bct = 0;
                     switch (ct)
                     {
                        case CellType.FullStitch: bct = 0; break;
                        case CellType.HalfStitchRight: bct = 1; break;
                        case CellType.HalfStitchLeft: bct = 2; break;
                     }
                     wr.Write(bct);
                  }

                  // Contours pattern layer --------------------------------------------------------
                  else if (Pattern.Layers[(int)temp] is ContoursPatternLayer)
                  {
                     ContoursPatternLayer CPL = (ContoursPatternLayer)Pattern.Layers[(int)temp];
                     byte LayerType = 3;
                     wr.Write(LayerType);

                     // Details
                     wr.Write(CPL.Name);
                     byte act = (byte)(CPL.Active ? 1 : 0);
                     wr.Write(act);
                     int iTemp = CPL.X;
                     wr.Write(iTemp);
                     iTemp = CPL.Y;
                     wr.Write(iTemp);
                     iTemp = CPL.Width;
                     wr.Write(iTemp);
                     iTemp = CPL.Height;
                     wr.Write(iTemp);

                     // Entries count
                     uint iTempEntriesCount = (uint)CPL.EntriesCount;
                     // The count precedes the entries, and the loader reads exactly this many
                     // 44-byte entries.
                     wr.Write(iTempEntriesCount);

                     // Entries
                     for (int iEntry = 0; iEntry < CPL.EntriesCount; iEntry++)
                     {
                        ContoursEntry CE = CPL.GetEntry(iEntry);
                        if (CE != null)
                        {
                           double dTemp = CE.X1;
                           wr.Write(dTemp);
                           dTemp = CE.Y1;
                           wr.Write(dTemp);
                           dTemp = CE.X2;
                           wr.Write(dTemp);
                           dTemp = CE.Y2;
                           wr.Write(dTemp);
                           dTemp = CE.LineHeight;
                           wr.Write(dTemp);
                           uint uiTemp = (uint)CE.Color;
                           wr.Write(uiTemp);
                        }
                     }
                  }

                  // Correct layer length
                  iTempPos = wr.BaseStream.Position;
                  // Example: a contours layer named C with one entry measures 8 length + 1 type +
                  // 2 name + 1 active + 16 for X, Y, Width and Height + 4 count + 44 entry = 76
                  // bytes.
                  iLayerLength = (ulong)(iTempPos - iLayerPos);
                  wr.BaseStream.Seek(iLayerPos, SeekOrigin.Begin);
                  wr.Write(iLayerLength);
                  wr.BaseStream.Seek(iTempPos, SeekOrigin.Begin);
               }

               // Correct layers length
               iTempPos = wr.BaseStream.Position;
               iLayersLength = (ulong)(iTempPos - iStreamPos);
               wr.BaseStream.Seek(iStreamPos, SeekOrigin.Begin);
               wr.Write(iLayersLength);
               wr.BaseStream.Seek(iTempPos, SeekOrigin.Begin);

               // ----------------------------------------------------------------------------------
               // Pattern details (optional)
               ulong pDetailsLength = 17;
               wr.Write(pDetailsLength);
               byte pSizeUnit = 0;
               // Units map to 0 stitch, 1 inch and 2 centimetre, the inverse of the loader's
               // switch; an unlisted unit writes 0.
               switch (Pattern.PatternSizeUnit)
               {
                  case ABPatternSizeUnit.Stitch: pSizeUnit = 0; break;
                  case ABPatternSizeUnit.Inch: pSizeUnit = 1; break;
                  case ABPatternSizeUnit.Centimeter: pSizeUnit = 2; break;
               }
               wr.Write(pSizeUnit);
               double dFabricDensity = Pattern.FabricDensity;
               wr.Write(dFabricDensity);

               iStreamPos = wr.BaseStream.Position;
               // A second back-patched length covers the six strings and the two dates.
               ulong pDetails = 0;
               wr.Write(pDetails);

               wr.Write(Pattern.PatternTitle);
               wr.Write(Pattern.PatternAuthor);
               wr.Write(Pattern.PatternNumber);
               wr.Write(Pattern.PatternCode);
               wr.Write(Pattern.PatternDescription);
               // The application string is not taken from the pattern. It is rebuilt on every save
               // from a fixed prefix and ConfigManager.Instance.ApplicationVersion, so the stored
               // value reflects the build doing the save.
               string sApp = "Seldalia v" + ConfigManager.Instance.ApplicationVersion;
               wr.Write(sApp);
               // ToFileTimeUtc converts a Local-kind date to UTC and throws for dates before 1601,
               // which here ends the save with false.
               long created = Pattern.PatternCreationDate.ToFileTimeUtc();
               wr.Write(created);
               // The modification time written is the moment of saving, taken from the local clock
               // and converted to UTC; the pattern's own modification date is not used.
               long modified = DateTime.Now.ToFileTimeUtc();
               wr.Write(modified);

               iTempPos = wr.BaseStream.Position;
               pDetails = (ulong)(iTempPos - iStreamPos);
               wr.BaseStream.Seek(iStreamPos, SeekOrigin.Begin);
               wr.Write(pDetails);
               wr.BaseStream.Seek(iTempPos, SeekOrigin.Begin);


               // Closing the writer flushes buffered bytes to the file; true is set only after
               // both closes succeed.
               wr.Close();
               iStream.Close();

               // Everything ok
               Ret_Val = true;
            }
            catch { }
         }
         // False means either a null pattern or an exception somewhere above.
         return Ret_Val;
      }

      /// <summary>
      /// Writes HKP 2.0 with the same header, palette, layer and details layout as SavePattern,
      /// except for the tag and the absence of every cell-type byte. A raster layer therefore ends
      /// right after its cell values, and shape and text layers end after their last style field.
      /// The loader tells the two layouts apart per layer by comparing its position with the
      /// recorded layer end.
      /// </summary>
      public static bool SavePatternV2_0(Pattern Pattern, string File)
      {
         bool Ret_Val = false;
         if (Pattern != null)
         {
            try
            {
               Stream iStream = System.IO.File.Create(File);
               // Same UTF-8 writer as the 2.1 path, so both outputs encode strings identically.
               BinaryWriter wr = new BinaryWriter(iStream, Encoding.UTF8);

               // Write the file header
               char[] cHeader = { 'H', 'K', 'P', '2', '.', '0' };
               // The loader reads this tag on the same path as 2.1.
               wr.Write(cHeader);

               // Width, height, palette entries count, layers count
               uint iWidth = (uint)Pattern.Width;
               uint iHeight = (uint)Pattern.Height;
               uint iPaletteSize = (uint)Pattern.PaletteEntries.Count;
               uint iLayersCount = (uint)Pattern.Layers.Count;
               wr.Write(iWidth);
               wr.Write(iHeight);
               wr.Write(iPaletteSize);
               wr.Write(iLayersCount);

               long iStreamPos, iTempPos;

               // ----------------------------------------------------------------------------------
               // Palette length
               iStreamPos = wr.BaseStream.Position;
               ulong iPaletteLength = 0;
               // Palette back-patching works exactly as in SavePattern: zero placeholder, entries,
               // then the measured size written over the placeholder.
               wr.Write(iPaletteLength);
               for (uint temp = 0; temp < iPaletteSize; temp++)
               {
                  // Color length
                  long iColorPos = wr.BaseStream.Position;
                  ulong iColorLength = 0;
                  wr.Write(iColorLength);

                  wr.Write(Pattern.PaletteEntries[(int)temp].ThreadColor.Name);
                  wr.Write(Pattern.PaletteEntries[(int)temp].ThreadColor.PaletteName);
                  byte R = Pattern.PaletteEntries[(int)temp].ThreadColor.R;
                  byte G = Pattern.PaletteEntries[(int)temp].ThreadColor.G;
                  byte B = Pattern.PaletteEntries[(int)temp].ThreadColor.B;
                  wr.Write(R);
                  wr.Write(G);
                  wr.Write(B);

                  // Correct color length
                  iTempPos = wr.BaseStream.Position;
                  iColorLength = (ulong)(iTempPos - iColorPos);
                  wr.BaseStream.Seek(iColorPos, SeekOrigin.Begin);
                  wr.Write(iColorLength);
                  wr.BaseStream.Seek(iTempPos, SeekOrigin.Begin);
               }

               // Correct palette length
               iTempPos = wr.BaseStream.Position;
               iPaletteLength = (ulong)(iTempPos - iStreamPos);
               wr.BaseStream.Seek(iStreamPos, SeekOrigin.Begin);
               wr.Write(iPaletteLength);
               wr.BaseStream.Seek(iTempPos, SeekOrigin.Begin);

               // ----------------------------------------------------------------------------------
               // Layers length
               iStreamPos = wr.BaseStream.Position;
               ulong iLayersLength = 0;
               wr.Write(iLayersLength);
               for (uint temp = 0; temp < iLayersCount; temp++)
               {
                  // Layer length
                  long iLayerPos = wr.BaseStream.Position;
                  ulong iLayerLength = 0;
                  // Each layer length again includes its own 8 bytes, which lets the loader
                  // compute where the layer ends.
                  wr.Write(iLayerLength);

                  // Raster pattern layer ------------------------------------------------------
                  if (Pattern.Layers[(int)temp] is RasterPatternLayer)
                  {
                     RasterPatternLayer RPL = (RasterPatternLayer)Pattern.Layers[(int)temp];
                     byte LayerType = 0;
                     wr.Write(LayerType);

                     // Details
                     wr.Write(RPL.Name);
                     byte act = (byte)(RPL.Active ? 1 : 0);
                     wr.Write(act);
                     int iTemp = RPL.X;
                     wr.Write(iTemp);
                     iTemp = RPL.Y;
                     wr.Write(iTemp);
                     iTemp = RPL.Width;
                     wr.Write(iTemp);
                     iTemp = RPL.Height;
                     wr.Write(iTemp);

                     // Write objects
                     for (int gy = 0; gy < RPL.Height; gy++)
                     {
                        for (int gx = 0; gx < RPL.Width; gx++)
                        {
                           uint iSaveTemp = (uint)RPL[gx, gy];
                           // No cell-type pass follows the values, so when reloading, the layer's
                           // end is reached right here and the cell-type block is not read.
                           wr.Write(iSaveTemp);
                        }
                     }

                  }

                  // Shape pattern layer -------------------------------------------------------
                  else if (Pattern.Layers[(int)temp] is ShapePatternLayer)
                  {
                     ShapePatternLayer SPL = (ShapePatternLayer)Pattern.Layers[(int)temp];
                     byte LayerType = 1;
                     wr.Write(LayerType);

                     // Details
                     wr.Write(SPL.Name);
                     byte act = (byte)(SPL.Active ? 1 : 0);
                     wr.Write(act);
                     int iTemp = SPL.X;
                     wr.Write(iTemp);
                     iTemp = SPL.Y;
                     wr.Write(iTemp);
                     iTemp = SPL.Width;
                     wr.Write(iTemp);
                     iTemp = SPL.Height;
                     wr.Write(iTemp);
                     byte bstt = 0;
                     switch (SPL.ShapeType)
                     {
                        case ShapeLayerType.Rectangle: bstt = 0; break;
                        case ShapeLayerType.Ellipse: bstt = 1; break;
                        case ShapeLayerType.Line: bstt = 2; break;
                     }
                     wr.Write(bstt);
                     double dBorderWidth = SPL.BorderWidth;
                     wr.Write(dBorderWidth);
                     uint iTempColor = (uint)SPL.Color;
                     wr.Write(iTempColor);
                     uint iTempFillColor = (uint)SPL.FillColor;
                     // No cell-type byte is written, so the loader leaves the shape layer's
                     // CellType as the layer was constructed.
                     wr.Write(iTempFillColor);

                  }

                  // Text pattern layer --------------------------------------------------------
                  else if (Pattern.Layers[(int)temp] is TextPatternLayer)
                  {
                     TextPatternLayer TPL = (TextPatternLayer)Pattern.Layers[(int)temp];
                     byte LayerType = 2;
                     wr.Write(LayerType);

                     // Details
                     wr.Write(TPL.Name);
                     byte act = (byte)(TPL.Active ? 1 : 0);
                     wr.Write(act);
                     int iTemp = TPL.X;
                     wr.Write(iTemp);
                     iTemp = TPL.Y;
                     wr.Write(iTemp);
                     iTemp = TPL.Width;
                     wr.Write(iTemp);
                     iTemp = TPL.Height;
                     wr.Write(iTemp);
                     wr.Write(TPL.Text);
                     uint iTempColor = (uint)TPL.Color;
                     wr.Write(iTempColor);
                     wr.Write(TPL.Font.Name);
                     double dFontSize = TPL.Font.Size;
                     wr.Write(dFontSize);
                     byte BoolFS = 0;
                     if (TPL.Font.Bold) { BoolFS |= 8; }
                     if (TPL.Font.Italic) { BoolFS |= 4; }
                     if (TPL.Font.Underline) { BoolFS |= 2; }
                     if (TPL.Font.Strikeout) { BoolFS |= 1; }
                     // As with shapes, the text layer ends after the style byte, without a
                     // cell-type byte.
                     wr.Write(BoolFS);

                  }

                  // Contours pattern layer --------------------------------------------------------
                  else if (Pattern.Layers[(int)temp] is ContoursPatternLayer)
                  {
                     ContoursPatternLayer CPL = (ContoursPatternLayer)Pattern.Layers[(int)temp];
                     byte LayerType = 3;
                     wr.Write(LayerType);

                     // Details
                     wr.Write(CPL.Name);
                     byte act = (byte)(CPL.Active ? 1 : 0);
                     wr.Write(act);
                     int iTemp = CPL.X;
                     wr.Write(iTemp);
                     iTemp = CPL.Y;
                     wr.Write(iTemp);
                     iTemp = CPL.Width;
                     wr.Write(iTemp);
                     iTemp = CPL.Height;
                     wr.Write(iTemp);

                     // Entries count
                     uint iTempEntriesCount = (uint)CPL.EntriesCount;
                     // The count precedes the 44-byte entries, exactly as in the 2.1 writer.
                     wr.Write(iTempEntriesCount);

                     // Entries
                     for (int iEntry = 0; iEntry < CPL.EntriesCount; iEntry++)
                     {
                        ContoursEntry CE = CPL.GetEntry(iEntry);
                        if (CE != null)
                        {
                           double dTemp = CE.X1;
                           wr.Write(dTemp);
                           dTemp = CE.Y1;
                           wr.Write(dTemp);
                           dTemp = CE.X2;
                           wr.Write(dTemp);
                           dTemp = CE.Y2;
                           wr.Write(dTemp);
                           dTemp = CE.LineHeight;
                           wr.Write(dTemp);
                           uint uiTemp = (uint)CE.Color;
                           wr.Write(uiTemp);
                        }
                     }
                  }

                  // Correct layer length
                  iTempPos = wr.BaseStream.Position;
                  iLayerLength = (ulong)(iTempPos - iLayerPos);
                  wr.BaseStream.Seek(iLayerPos, SeekOrigin.Begin);
                  wr.Write(iLayerLength);
                  wr.BaseStream.Seek(iTempPos, SeekOrigin.Begin);
               }

               // Correct layers length
               iTempPos = wr.BaseStream.Position;
               iLayersLength = (ulong)(iTempPos - iStreamPos);
               wr.BaseStream.Seek(iStreamPos, SeekOrigin.Begin);
               wr.Write(iLayersLength);
               wr.BaseStream.Seek(iTempPos, SeekOrigin.Begin);

               // ----------------------------------------------------------------------------------
               // Pattern details (optional)
               ulong pDetailsLength = 17;
               // The fixed 17 again counts its own 8 bytes plus the unit byte and the 8-byte
               // density.
               wr.Write(pDetailsLength);
               byte pSizeUnit = 0;
               switch (Pattern.PatternSizeUnit)
               {
                  case ABPatternSizeUnit.Stitch: pSizeUnit = 0; break;
                  case ABPatternSizeUnit.Inch: pSizeUnit = 1; break;
                  case ABPatternSizeUnit.Centimeter: pSizeUnit = 2; break;
               }
               wr.Write(pSizeUnit);
               double dFabricDensity = Pattern.FabricDensity;
               wr.Write(dFabricDensity);

               iStreamPos = wr.BaseStream.Position;
               ulong pDetails = 0;
               wr.Write(pDetails);

               wr.Write(Pattern.PatternTitle);
               wr.Write(Pattern.PatternAuthor);
               wr.Write(Pattern.PatternNumber);
               wr.Write(Pattern.PatternCode);
               wr.Write(Pattern.PatternDescription);
               string sApp = "Seldalia v" + ConfigManager.Instance.ApplicationVersion;
               // The application string is rebuilt from the version setting on each save, as in
               // SavePattern.
               wr.Write(sApp);
               long created = Pattern.PatternCreationDate.ToFileTimeUtc();
               wr.Write(created);
               long modified = DateTime.Now.ToFileTimeUtc();
               // The modification time is the moment of saving, converted to UTC.
               wr.Write(modified);

               iTempPos = wr.BaseStream.Position;
               pDetails = (ulong)(iTempPos - iStreamPos);
               wr.BaseStream.Seek(iStreamPos, SeekOrigin.Begin);
               wr.Write(pDetails);
               wr.BaseStream.Seek(iTempPos, SeekOrigin.Begin);
 

               // Closing flushes the writer; reaching the following assignment is the only way to
               // return true.
               wr.Close();
               iStream.Close();

               // Everything ok
               Ret_Val = true;
            }
            catch { }
         }
         return Ret_Val;
      }

      /// <summary>
      /// Writes HKP 1.0: no layers, section lengths or details, just the header, 45-byte palette
      /// records and one UInt16 per cell read through the pattern's own indexer, so whatever that
      /// indexer returns for a position is what gets saved. The output is 18 + 45 × colours + 2 ×
      /// cells bytes, the exact length LoadPattern demands for this tag.
      /// </summary>
      public static bool SavePatternV1(Pattern Pattern, string File)
      {
         bool Ret_Val = false;
         if (Pattern != null)
         {
            try
            {
               Stream iStream = System.IO.File.Create(File);
               // The default BinaryWriter encoding is UTF-8 and is used here only for the six tag
               // characters; names are converted to code page 1250 explicitly.
               BinaryWriter wr = new BinaryWriter(iStream);
               System.Text.Encoding Encoding1250 = System.Text.Encoding.GetEncoding("windows-1250");
               // A reused 20-byte buffer of zeros supplies the padding after short names.
               byte[] temp_b = new byte[20];

               // Write the file header
               char[] cHeader = { 'H', 'K', 'P', '1', '.', '0' };
               wr.Write(cHeader);
               
               // Width, height, palette entries count
               uint iWidth = (uint)Pattern.Width;
               uint iHeight = (uint)Pattern.Height;
               uint iPaletteSize = (uint)Pattern.PaletteEntries.Count;
               wr.Write(iWidth);
               wr.Write(iHeight);
               wr.Write(iPaletteSize);

               // Write the palette
               for (uint temp = 0; temp < iPaletteSize; temp++)
               {
                  // Write the name
                  byte[] name = Encoding1250.GetBytes(Pattern.PaletteEntries[(int)temp].ThreadColor.Name);
                  // When the count is 20 or more, only the first 20 bytes are written and 20 is
                  // stored as the length; shorter names are padded. Example: Red writes length 3,
                  // its 3 bytes, then 17 zero bytes, 21 bytes in all like every name field.
                  byte count = (byte)name.Length;
                  if (count >= 20)
                  {
                     count = 20;
                     wr.Write(count);
                     wr.Write(name, 0, 20);
                  }
                  else
                  {
                     wr.Write(count);
                     wr.Write(name, 0, (int)count);
                     wr.Write(temp_b, 0, 20 - count);
                  }

                  // Write the palette name
                  name = Encoding1250.GetBytes(Pattern.PaletteEntries[(int)temp].ThreadColor.PaletteName);
                  // The palette name uses the same 21-byte field: length byte, text, zero padding.
                  count = (byte)name.Length;
                  if (count >= 20)
                  {
                     count = 20;
                     wr.Write(count);
                     wr.Write(name, 0, 20);
                  }
                  else
                  {
                     wr.Write(count);
                     wr.Write(name, 0, (int)count);
                     wr.Write(temp_b, 0, 20 - count);
                  }

                  // Write the color
                  byte R = Pattern.PaletteEntries[(int)temp].ThreadColor.R;
                  byte G = Pattern.PaletteEntries[(int)temp].ThreadColor.G;
                  byte B = Pattern.PaletteEntries[(int)temp].ThreadColor.B;
                  wr.Write(R);
                  wr.Write(G);
                  // The three colour bytes close the 45-byte record the loader expects.
                  wr.Write(B);

               }

               // Write the canvas cells
               for (uint temp1 = 0; temp1 < iHeight; temp1++)
               {
                  for (uint temp2 = 0; temp2 < iWidth; temp2++)
                  {
                     // Cells go row by row, column inside row; the cast to ushort keeps only the
                     // low 16 bits of each value, since 1.0 stores two bytes per cell.
                     ushort obj_no = (ushort)Pattern[(int)temp2, (int)temp1];
                     wr.Write(obj_no);
                  }
               }

               // Closing flushes the writer; true is returned only once this has succeeded.
               wr.Close();
               iStream.Close();

               // Everything ok
               Ret_Val = true;

            }
            catch { }
         }
         return Ret_Val;
      }

      /// <summary>
      /// Tells whether the stream still holds width × height cells of bytesPerCell bytes each,
      /// counted from its current position. Negative sizes fail, and a zero size passes before any
      /// division, so a zero height never divides by zero. The test divides the remaining byte
      /// count instead of multiplying the sizes, so huge values cannot overflow: with 100 bytes
      /// left, height 5 and 2 bytes per cell, 100 / 10 = 10, so widths up to 10 pass and 11 fails.
      /// </summary>
      private static bool HasBytesForCells(Stream s, long width, long height, long bytesPerCell)
      {
         if (width < 0 || height < 0) return false;
         if (width == 0 || height == 0) return true;
         long remaining = s.Length - s.Position;
         return width <= remaining / (bytesPerCell * height);
      }

      /// <summary>
      /// Returns a new array holding .hkp on each call, so a caller that changes it does not affect
      /// later calls.
      /// </summary>
      public static string[] GetFileExtensions()
      {
         string[] ext = { ".hkp" };
         return ext;
      }

      #endregion

   }
}
