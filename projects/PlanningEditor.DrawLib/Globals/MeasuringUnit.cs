/*
 * Five length units with no explicit values, so Inch is 0, rising to Yard at 4.
 */
namespace PlanningEditor.DrawLib.Globals
{
    public enum MeasuringUnit
    {
        Inch,
        Cm,
        Meter,
        Feet,
        Yard
    }
}
