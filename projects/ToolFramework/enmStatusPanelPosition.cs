namespace ToolFramework
{
    /// <summary>
    /// A status bar panel by its position. At log-off UserMgr removes the panels at positions 4 to 6
    /// by the names this enum gives them; no caller names a position, so the name is the number.
    /// </summary>
    public enum enmStatusPanelPosition
    {
    }
}
