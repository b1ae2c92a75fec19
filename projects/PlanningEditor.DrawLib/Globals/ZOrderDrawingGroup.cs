namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// The groups the canvas stacks its shapes in (ArrangeZOrder draws them in the order of the
    /// canvas's ZOrderList). The framework's settings name the same five groups by what they show:
    /// Image (attached drawings), Partition (view objects), EntityControlFixtureInstance (entity
    /// images), Connection, SearchFlyout (WPF controls on the canvas).
    /// </summary>
    public enum ZOrderDrawingGroup
    {
        AttachedShapes,
        ViewObjectShapes,
        ImageShapes,
        ConnectionShapes,
        ConnectionDecorator,
        Image = AttachedShapes,
        Partition = ViewObjectShapes,
        EntityControlFixtureInstance = ImageShapes,
        Connection = ConnectionShapes,
        SearchFlyout = ConnectionDecorator
    }
}
