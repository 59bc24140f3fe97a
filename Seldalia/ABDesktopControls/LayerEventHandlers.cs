using IxroVio.Patterns;

namespace ABDesktopControls
{
    /// <summary>
    /// Layer event handler.
    /// </summary>
    public delegate void LayerEventHandler(object Sender);

    /// <summary>
    /// Layer event handler.
    /// </summary>
    public delegate void LayerPropertiesEventHandler(object Sender, PatternLayer Layer);
}
