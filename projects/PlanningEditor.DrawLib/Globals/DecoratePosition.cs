namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// Where a decorator sits on a rectangle shape. The upper-case and row-first names are the
    /// same positions under the names the plug-ins use.
    /// </summary>
    public enum DecoratePosition
    {
        TopLeft,
        TopCenter,
        TopRight,
        RightCenter,
        Center,
        LeftCenter,
        BottomLeft,
        BottomCenter,
        BottomRight,
        TOP_LEFT = TopLeft,
        TOP = TopCenter,
        TOP_RIGHT = TopRight,
        CenterCenter = Center,
        BOTTOM = BottomCenter,
        CenterBottom = BottomCenter,
        LeftBottom = BottomLeft,
        RightBottom = BottomRight
    }
}
