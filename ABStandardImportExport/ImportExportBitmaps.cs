using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

using IxroVio.FileExtensions;
using IxroVio.ImportExport;

using CyneRa;

namespace ABStandardImportExport
{
    /// <summary>
    /// Plik rozszerzeń importujący/eksportujący pliki BMP, JPG, PNG i GIF
    /// </summary>
    public class ImportExportBitmaps : ImportExportPlugin
    {
        private FileExtensionCollection fec = new FileExtensionCollection();

        public ImportExportBitmaps()
        {
            this.fec.Add(new FileExtension(new string[] { ".bmp" }, LocalizationManager.Instance.GetValue("ImportExport", "BMPFiles", "Pliki BMP")));
            // One entry lists both ".jpg" and ".jpeg", so the host shows them as a single file
            // type.
            this.fec.Add(new FileExtension(new string[] { ".jpg", ".jpeg" }, LocalizationManager.Instance.GetValue("ImportExport", "JPGFiles", "Pliki JPG")));
            this.fec.Add(new FileExtension(new string[] { ".png" }, LocalizationManager.Instance.GetValue("ImportExport", "PNGFiles", "Pliki PNG")));
            this.fec.Add(new FileExtension(new string[] { ".gif" }, LocalizationManager.Instance.GetValue("ImportExport", "GIFFiles", "Pliki GIF")));
        }

        /// <summary>
        /// Importuje obraz do Bitmapy lub zwraca null, jeżeli obsługiwany format pliku nie obsługuje tej metody
        /// </summary>
        public override Bitmap ImportImage(string File)
        {
            Bitmap res = null; //używana jako wynik

            try
            {
                // Any failure to read or decode the file is caught below, so the caller gets null
                // instead of an exception.
                Bitmap BM = (Bitmap)Bitmap.FromFile(File);

                // A bitmap already in 32-bit ARGB is returned as loaded, without copying.
                if (BM.PixelFormat == PixelFormat.Format32bppArgb) //Jeżeli obraz jest w tym formacie to nie ma potrzeby konwersji
                    res = BM;
                else //Konwertujemy do tego formatu (RGB z kanałem alfa)
                {
                    // Drawing onto a new 32-bit ARGB bitmap of the same size converts the pixels,
                    // so callers always receive ARGB.
                    res = new Bitmap(BM.Width, BM.Height, PixelFormat.Format32bppArgb);
                    Graphics G = Graphics.FromImage(res);
                    G.DrawImage(BM, 0, 0, res.Width, res.Height);
                    G.Dispose();
                    // The Graphics and the source are disposed; the converted copy is what the
                    // caller owns.
                    BM.Dispose();
                }
            }
            catch
            {
                res = null;
            }

            return res;
        }

        /// <summary>
        /// Zwraca true jeżeli operacja przebiegła pomyślnie
        /// </summary>
        public override bool ExportImage(Bitmap Picture, string File)
        {
            bool res = false;

            try
            {
                // Upper-casing makes the extension check case-insensitive, so ".Png" and ".PNG"
                // match alike.
                string Ext = Path.GetExtension(File).ToUpper();

                if (Ext == ".BMP")
                {
                    Picture.Save(File, ImageFormat.Bmp);
                }
                else if ((Ext == ".JPG") || (Ext == ".JPEG"))
                {
                    Picture.Save(File, ImageFormat.Jpeg);
                }
                else if (Ext == ".PNG")
                {
                    Picture.Save(File, ImageFormat.Png);
                }
                else if (Ext == ".GIF")
                {
                    Picture.Save(File, ImageFormat.Gif);
                }
                else
                {
                    // Any extension not listed above is still written, as BMP data, whatever the
                    // file name says.
                    Picture.Save(File, ImageFormat.Bmp);
                }

                // Reached only if Save did not throw; any exception leaves the result false.
                res = true;
            }
            catch
            {
                res = false;
            }

            return res;
        }

        public override bool SupportsImport
        {
            get { return true; }
        }

        public override bool SupportsExport
        {
            get { return true; }
        }

        public override FileExtensionCollection FileExtensions
        {
            get { return this.fec; }
        }
    }
}
