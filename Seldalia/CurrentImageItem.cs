using System.Drawing;
using ABDesktopControls;
using CyneRa;

namespace Seldalia
{
    /// <summary>
    /// Klasa przechowuj¹ca aktualnie wybrany obiekt.
    /// </summary>
    internal class CurrentImageItem : CurrentItem
    {
        /// <summary>
        /// Konstruktor.
        /// </summary>
        /// <param name="Bitmap">Obiekt do zapamiêtania</param>
        public CurrentImageItem(Bitmap Bitmap)
            : base(Bitmap)
        {
        }

        /// <summary>
        /// Zwraca zapamiêtany obiekt.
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
