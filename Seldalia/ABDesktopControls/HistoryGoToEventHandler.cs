namespace ABDesktopControls
{
    /// <summary>
    /// State history go to event handler.
    /// </summary>
    public delegate void HistoryGoToEventHandler(object sender, int HistoryIndex);
}
