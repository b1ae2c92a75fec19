namespace PlanningEditor.DrawLib.Globals
{
    public enum ShapeKind
    {
        /// <summary>
        /// None is zero, so an unset kind reads as no shape.
        /// </summary>
        None,
        Rectangle,
        Ellipse,
        Polygon,
        Polyline,
        Line,
        Image,
        Selection,
        Connection,
        ClosedFreeFormShape,
        Text
    }
}
