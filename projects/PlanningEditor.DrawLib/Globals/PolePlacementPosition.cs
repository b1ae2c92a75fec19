namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// The corner of the plan where the north arrow is shown.
    /// </summary>
    public enum PolePlacementPosition
    {
        TopRight,
        TopLeft,
        BottomRight,
        BottomLeft
    }
}
