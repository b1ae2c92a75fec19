/*
 * A two-step stage marker: Started is 0, and so the default, and Completed is 1.
 */
namespace PlanningEditor.DrawLib.Globals
{
    public enum EventSequence
    {
        Started = 0,
        Completed = 1
    }
}
