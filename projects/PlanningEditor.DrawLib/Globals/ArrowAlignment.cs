/*
 * Arrow placement choices; Default is 0, so an unset field holds Default.
 */
namespace PlanningEditor.DrawLib.Globals
{
    public enum ArrowAlignment
    {
        Default = 0,
        End,
        AllCorners,
        None
    }
}
