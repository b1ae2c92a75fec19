namespace ToolFramework
{
    /// <summary>
    /// Level of detail a view shows.
    /// </summary>
    public enum enmUIDisplayLevel
    {
        Default,
        BASIC,
        Entity
    }
}
