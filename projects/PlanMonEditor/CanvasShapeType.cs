namespace ToolFramework
{
    /// <summary>
    /// Kind of object drawn on the plan editor: a device, a zone or a connection between devices.
    /// </summary>
    public enum CanvasShapeType
    {
        Shape,
        Partition,
        Connection
    }
}
