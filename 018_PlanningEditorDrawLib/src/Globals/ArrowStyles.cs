namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// None is zero, so an unset field means no arrows are drawn.
    /// </summary>
    public enum ArrowStyles
    {
        None = 0,
        Bidirectional = 1,
        Unidirectional = 2,
    }
}
