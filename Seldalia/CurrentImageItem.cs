using System.Drawing;
using ABDesktopControls;
using CyneRa;

namespace Seldalia
{
    /// <summary>
    /// Klasa przechowująca aktualnie wybrany obiekt.
    /// </summary>
    internal class CurrentImageItem : CurrentItem
    {
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="Bitmap">Obiekt do zapamiętania</param>
        public CurrentImageItem(Bitmap Bitmap)
            : base(Bitmap)
        {
        }

        /// <summary>
        /// Zwraca zapamiętany obiekt.
        /// </summary>
        new public Bitmap Bitmap
        {
            get
            {
                // The cast throws InvalidCastException if StoredObject holds something that is not
                // a Bitmap; a null stored object is returned as null.
                return (Bitmap)this.StoredObject;
            }

            set
            {
                // Hiding with new means callers typed as CurrentItem do not go through this
                // setter.
                this.StoredObject = value;
            }
        }
    }
}
