namespace ToolFramework
{
    /// <summary>
    /// Action on the output window's text.
    /// </summary>
    public enum enmOutputText
    {
        Append,
        Replace,
        ClearAll,
        Copy,
        Refresh,
        SaveAsFile,
        SelectAll
    }
}
