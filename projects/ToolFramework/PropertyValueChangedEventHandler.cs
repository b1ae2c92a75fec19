namespace ToolFramework
{
    /// <summary>
    /// Raised by an entity when one of its property values changes.
    /// </summary>
    public delegate void PropertyValueChangedEventHandler(string ProjectId, enmType Type);
}
