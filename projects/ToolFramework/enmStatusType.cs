namespace ToolFramework
{
    /// <summary>
    /// State shown in the status bar's status panel.
    /// </summary>
    public enum enmStatusType
    {
        Ready
    }
}
