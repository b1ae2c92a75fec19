namespace ToolFramework
{
    /// <summary>
    /// Kind of a function block.
    /// </summary>
    public enum enmBlockType
    {

    }
}
