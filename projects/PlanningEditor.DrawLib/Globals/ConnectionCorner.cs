namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// Where a connection meets a shape. Left to Center are the connection handles 1 to 5 of a
    /// rectangle shape, in that order; OptimalSizedCorner pulls the arrow back to the shape's edge.
    /// </summary>
    public enum ConnectionCorner
    {
        None = 0,
        Left = 1,
        Top = 2,
        Right = 3,
        Bottom = 4,
        Center = 5,
        OptimalSizedCorner = 6,
        NoConnection = 7
    }
}
