using System.Drawing;

namespace Seldalia
{
    /// <summary>
    /// Copy Paste event handler.
    /// </summary>
    internal delegate void CopyPasteEventHandler();

    /// <summary>
    /// Current pattern item change event handler.
    /// </summary>
    internal delegate void CurrentPatternItemChangeEventHandler();

    /// <summary>
    /// Selected tool type.
    /// </summary>
	internal enum SelectedToolType
	{
        /// <summary>
        /// Hand.
        /// </summary>
        Hand,

        /// <summary>
        /// Selection tool.
        /// </summary>
        Select,

        /// <summary>
        /// Pen.
        /// </summary>
        Pen,

        /// <summary>
        /// Flood fill.
        /// </summary>
        FloodFill,

        /// <summary>
        /// Color picker.
        /// </summary>
        ColorPicker,

        /// <summary>
        /// Text creation.
        /// </summary>
        Text,

        /// <summary>
        /// Line creation.
        /// </summary>
        Line,

        /// <summary>
        /// Rectangle creation.
        /// </summary>
        Rectangle,

        /// <summary>
        /// Ellipse creation.
        /// </summary>
        Ellipse,

        /// <summary>
        /// Raster creation.
        /// </summary>
        Raster
    }

    /// <summary>
    /// Hand tool type.
    /// </summary>
    internal enum HandToolType
    {
        /// <summary>
        /// None.
        /// </summary>
        None,

        /// <summary>
        /// Selection.
        /// </summary>
        Select,

        /// <summary>
        /// Move.
        /// </summary>
        Move,

        /// <summary>
        /// Resize top-left corner.
        /// </summary>
        ResizeTL,

        /// <summary>
        /// Resize top side.
        /// </summary>
        ResizeT,

        /// <summary>
        /// Resize top-right corner.
        /// </summary>
        ResizeTR,

        /// <summary>
        /// Resize right side.
        /// </summary>
        ResizeR,

        /// <summary>
        /// Resize bottom-right corner.
        /// </summary>
        ResizeBR,

        /// <summary>
        /// Resize bottom side.
        /// </summary>
        ResizeB,

        /// <summary>
        /// Resize bottom-left corner.
        /// </summary>
        ResizeBL,

        /// <summary>
        /// Resize left side.
        /// </summary>
        ResizeL
    }
}
