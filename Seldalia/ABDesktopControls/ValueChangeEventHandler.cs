namespace ABDesktopControls
{
    /// <summary>
    /// ValueUpDown value change event handler.
    /// </summary>
    public delegate void ValueChangeEventHandler();
}
