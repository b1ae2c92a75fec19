/*
 * Pairs a measuring unit with display text, defaulting to Inch with the enum name as text, which
 * ToString returns.
 */
namespace PlanningEditor.DrawLib.Globals
{
    public class UnitInfo
    {
        public MeasuringUnit Unit { get; set; }

        public string Display { get; set; }

        public UnitInfo()
        {
            Unit = MeasuringUnit.Inch;
            Display = Unit.ToString();
        }

        public override string ToString()
        {
            return Display;
        }
    }
}
