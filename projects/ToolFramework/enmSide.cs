namespace ToolFramework
{
    /// <summary>
    /// Side of a block a connector or connection sits on; the connector spells the sides in lower case.
    /// </summary>
    public enum enmSide
    {
        Left,
        Right,
        Top,
        Bottom,
        left = Left,
        right = Right,
        top = Top,
        bottom = Bottom
    }
}
