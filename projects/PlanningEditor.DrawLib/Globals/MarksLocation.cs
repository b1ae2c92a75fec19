namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// The side of a ruler its tick marks are drawn on.
    /// </summary>
    public enum MarksLocation
    {
        Up,
        Down
    }
}
