/*
 * Placement position and north angle for a pole marker; a new instance starts visible, leaving
 * position and angle at their defaults.
 */
namespace PlanningEditor.DrawLib.Globals
{
    public class PoleDirectionInfo
    {
        public PolePlacementPosition PlacementPosition
        {
            get;
            set;
        }

        public double NorthAngle
        {
            get;
            set;
        }
        
        public bool IsVisible { get; set; }

        public PoleDirectionInfo()
        {
            this.IsVisible = true;
        }
    }
}
