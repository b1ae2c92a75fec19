namespace ToolFramework
{
    /// <summary>
    /// Which property collection of an entity a property belongs to.
    /// </summary>
    public enum enmPropertyType
    {
        FRAMEWORK,
        CUSTOM
    }
}
