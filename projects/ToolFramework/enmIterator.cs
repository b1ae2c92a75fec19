namespace ToolFramework
{
    /// <summary>
    /// Start and not-found values of index loops.
    /// </summary>
    public enum enmIterator
    {
        MinusOne = -1,
        Zero = 0
    }
}
