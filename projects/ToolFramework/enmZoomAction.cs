namespace ToolFramework
{
    /// <summary>
    /// Zoom step reported by a canvas.
    /// </summary>
    public enum enmZoomAction
    {

    }
}
