namespace ToolFramework
{
    /// <summary>
    /// A connection line between two shapes and its framework entity.
    /// </summary>
    internal class ConnectionEntity : ShapeEntity
    {
        internal ConnectionEntity(string id)
            : base(id)
        {
        }

        internal override GraphicalEntityCode GetGraphicalEntityCode()
        {
            return GraphicalEntityCode.Connection;
        }
    }
}
