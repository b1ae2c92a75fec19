namespace ToolFramework
{
    /// <summary>
    /// Kind of window a view, rule or search applies to.
    /// </summary>
    public enum enmWindowType
    {
        Document,
        ListViewControl,
        Attribute,
        BOTTOM,
        CANVAS,
        CustomWindow,
        Diagnostic,
        Editor,
        EntityTreeView,
        SearchWindow,
        TOOLBOX,
        TOPMOST,
        VIEW
    }
}
