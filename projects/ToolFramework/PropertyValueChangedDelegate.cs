namespace ToolFramework
{
    /// <summary>
    /// Raised by the menu manager when a menu item is enabled or disabled.
    /// </summary>
    public delegate void PropertyValueChangedDelegate(CustomMenuItem MenuItem, bool bEnable);
}
