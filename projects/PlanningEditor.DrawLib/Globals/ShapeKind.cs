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
        Text,

        /// <summary>
        /// The names the framework registers shape templates under and the toolbar reads them
        /// by: the freehand tool draws a polygon, and a LINE template is a connection.
        /// </summary>
        RECTANGLE = Rectangle,
        ELLIPSE = Ellipse,
        POLYGON = Polygon,
        FreeHand = Polygon,
        POLYLINE = Polyline,
        IMAGE = Image,
        TEXT = Text,
        LINE = Connection,
        ConnectionShape = Connection
    }
}
