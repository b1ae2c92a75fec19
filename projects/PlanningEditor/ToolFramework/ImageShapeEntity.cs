namespace ToolFramework
{
    /// <summary>
    /// An image shape (a device picture on the plan) and its framework entity.
    /// </summary>
    internal class ImageShapeEntity : ShapeEntity
    {
        internal ImageShapeEntity(string id)
            : base(id)
        {
        }

        internal override GraphicalEntityCode GetGraphicalEntityCode()
        {
            return GraphicalEntityCode.ImageShape;
        }
    }
}
