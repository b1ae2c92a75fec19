namespace ToolFramework
{
    /// <summary>
    /// Progress shown in the status bar's progress panel.
    /// </summary>
    public enum enmProgressType
    {

    }
}
