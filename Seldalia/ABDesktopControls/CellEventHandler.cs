using System.Windows.Forms;

namespace ABDesktopControls
{
    /// <summary>
    /// Cell event handler.
    /// </summary>
    public delegate void CellEventHandler(object Sender, int X, int Y, MouseButtons Button);
}
