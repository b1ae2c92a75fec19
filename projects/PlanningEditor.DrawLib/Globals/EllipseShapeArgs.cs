namespace PlanningEditor.DrawLib.Globals
{
    public class EllipseShapeArgs : RectShapeArgs
    {
        public EllipseShapeArgs(string shapeID)
            : base(shapeID)
        {
        }

        public override ShapeKind ShapeKind
        {
            get { return ShapeKind.Ellipse; }
        }
    }
}
