namespace ToolFramework
{
    /// <summary>
    /// Framework module an attribute marks.
    /// </summary>
    public enum enmFrameworkModules
    {
        PlanningEditorAdaptor
    }
}
