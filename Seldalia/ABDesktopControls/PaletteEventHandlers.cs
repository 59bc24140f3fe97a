using IxroVio.Threads;

namespace ABDesktopControls
{
    /// <summary>
    /// Palette event handler.
    /// </summary>
    public delegate void PaletteEventHandler(object Sender);

    /// <summary>
    /// Thread color palette event handler.
    /// </summary>
    public delegate void ThreadPaletteEditEventHandler(object Sender);

    /// <summary>
    /// Thread color palette event handler.
    /// </summary>
    public delegate void SelectPaletteControlEventHandler(object Sender);

    /// <summary>
    /// Thread color palette event handler.
    /// </summary>
    public delegate void ThreadPaletteEditColorEventHandler(object Sender, ThreadColor Color);
}
