namespace PlanningEditor.DrawLib.Globals
{
    /// <summary>
    /// Where a decorator sits on a connection. Middle is placed by the automatic decorator
    /// arrangement (SecondVertex is its name in the plug-ins); MiddlePrerendered stays at the
    /// line's middle point (MiddleDecorator in the plug-ins); Outer marks a decorator that the
    /// canvas keeps outside the shapes.
    /// </summary>
    public enum LineDecoratorPosition
    {
        Begin,
        Middle,
        MiddlePrerendered,
        End,
        Outer,
        SecondVertex = Middle,
        MiddleDecorator = MiddlePrerendered
    }
}
