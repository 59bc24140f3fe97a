using IxroVio.Threads;
using IxroVio.Patterns;

namespace Seldalia
{
    /// <summary>
    /// The class provides a description for an editor palette thread
    /// </summary>
    class CurrentPaletteItem : CurrentItem
    {
        /// <summary>
        /// Default constructor for this class
        /// </summary>
        /// <param name="ThreadPalette">The thread palette to be attached.</param>
        public CurrentPaletteItem(ThreadPalette ThreadPalette)
            : base(ThreadPalette)
        {
        }

        /// <summary>
        /// Gets and sets the attached thread palette
        /// </summary>
        public ThreadPalette ThreadPalette
        {
            get
            {
                // The cast expects StoredObject to hold a ThreadPalette; any other stored type
                // throws InvalidCastException, while null comes back as null.
                return (ThreadPalette)StoredObject;
            }
            set
            {
                StoredObject = value;
            }
        }
    }
}
