namespace ToolFramework
{
    /// <summary>
    /// Kind of message shown in the status bar's message panel.
    /// </summary>
    public enum enmMessgeType
    {
        Ready,
        Normal,
        Status,
        Information,
        INFORMATION
    }
}
