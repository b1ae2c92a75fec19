/*
 * Arguments for a closed free-form shape, whose outline is stored as a path string in DrawingData.
 * The constructor seeds a default outline and then applies the shared ShapeArgs defaults.
 */
using System.Windows;

namespace PlanningEditor.DrawLib.Globals
{
    public class ClosedFreeFormShapeArgs : ShapeArgs
    {
        public string DrawingData
        {
            get;
            set;
        }

        public override ShapeKind ShapeKind
        {
            get { return ShapeKind.ClosedFreeFormShape; }
        }

        public ClosedFreeFormShapeArgs(string shapeID)
            : base(shapeID)
        {
            this.DrawingData = "L 150,250 150,200 190,210 C 190,235 180,250";
            this.InitializeDefaults();
        }
    }
}
