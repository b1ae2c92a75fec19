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

        // The names the wireless plug-in uses for a single arrow head.
        Forward = Unidirectional,
        ArrowStart = Unidirectional,
    }
}
