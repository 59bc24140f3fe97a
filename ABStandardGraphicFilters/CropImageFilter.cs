/*
 * Crops an image by percentages chosen in a dialog. Execute scales the source so its longer side
 * is 250 pixels and shows that preview in CropImageForm. If the user confirms, Execute passes the
 * form's four edge percentages to FilterImage, which cuts the remaining rectangle from the
 * full-size source.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using IxroVio;
using IxroVio.GraphicFilters;

namespace ABStandardGraphicFilters
{
    /// <summary>
    /// Filtr "Przytnij obraz" - odcina podany procent obrazu od każdej krawędzi.
    /// </summary>
    public class CropImageFilter : GraphicFilter
    {
        public override string NameLanguagePackage
        {
            get { return "ImageFilters"; }
        }

        public override string NameLanguageKey
        {
            get { return "CropImage"; }
        }

        public override string NameLanguageDefault
        {
            get { return "Przytnij obraz"; }
        }

        public override ABGraphicFilterType FilterType
        {
            get { return ABGraphicFilterType.GraphicToolFilter; }
        }

        public override bool Execute(Form OwnerForm, Bitmap PictureIn, out Bitmap PictureOut, ProgressHandler ProgressHandler)
        {
            PictureOut = null;
            if (PictureIn == null) return false;
            bool Wykonano = false;
            int Szer, Wys;
            // A ratio of at least 1 means landscape or square. For example, 1000×400 gives a
            // 250×100 preview. Math.Max keeps a very thin image at least 1 pixel tall or wide.
            if ((double)PictureIn.Width / (double)PictureIn.Height >= 1.0)
            {
                Szer = 250;
                Wys = Math.Max(1, (int)((double)Szer * (double)PictureIn.Height / (double)PictureIn.Width));
            }
            else
            {
                Wys = 250;
                Szer = Math.Max(1, (int)((double)Wys * (double)PictureIn.Width / (double)PictureIn.Height));
            }
            // The form only sees this scaled copy. Its percentages are applied to the full-size
            // PictureIn in FilterImage.
            CropImageForm frmPic = new CropImageForm(this, new Bitmap(PictureIn, new Size(Szer, Wys)));
            frmPic.Owner = OwnerForm;
            if (frmPic.ShowDialog() == DialogResult.OK)
            {
                if (ProgressHandler != null) ProgressHandler(0);
                FilterImage(PictureIn, out PictureOut, frmPic.ZLewej, frmPic.ZPrawej, frmPic.ZGory, frmPic.ZDolu);
                Wykonano = true;
            }
            frmPic.Dispose();
            // Sent on cancel too, so progress always ends at 100.
            if (ProgressHandler != null) ProgressHandler(100);
            return Wykonano;
        }

        /// <summary>
        /// Wycina z obrazka prostokąt pozostały po odcięciu podanych procentów krawędzi (co najmniej 1 piksel).
        /// </summary>
        internal void FilterImage(Bitmap PictureIn, out Bitmap PictureOut, double ZLewej, double ZPrawej, double ZGory, double ZDolu)
        {
            // Capping at Width-1 leaves at least one column even at 100%. For width 200, ZLewej 10
            // gives X = 20.
            int X = Math.Min((int)(PictureIn.Width * ZLewej / 100.0), PictureIn.Width - 1);
            int Y = Math.Min((int)(PictureIn.Height * ZGory / 100.0), PictureIn.Height - 1);
            // Continuing the example, ZPrawej 25 cuts 50, so W = 200 - 50 - 20 = 130. If the two
            // cuts together reach the full width, W is kept at 1.
            int W = Math.Max(PictureIn.Width - (int)(PictureIn.Width * ZPrawej / 100.0) - X, 1);
            int H = Math.Max(PictureIn.Height - (int)(PictureIn.Height * ZDolu / 100.0) - Y, 1);
            PictureOut = PictureIn.Clone(new Rectangle(X, Y, W, H), PixelFormat.Format32bppArgb);
        }
    }
}
