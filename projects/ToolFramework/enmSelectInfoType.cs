namespace ToolFramework
{
    /// <summary>
    /// Selection change passed to a view's SelectEntity.
    /// </summary>
    public enum enmSelectInfoType
    {
        Selected,
        Unselected
    }
}
