namespace ToolFramework
{
    /// <summary>
    /// Change made to an entity collection.
    /// </summary>
    public enum enmOperation
    {
        Add,
        Delete,
        Copy,
        CUT
    }
}
