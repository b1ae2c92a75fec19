namespace ToolFramework
{
    /// <summary>
    /// A partition shape (rectangle, ellipse, free-hand polygon or text) and its framework entity.
    /// </summary>
    internal class PartitionEntity : ShapeEntity
    {
        internal PartitionType PartitionType;

        internal PartitionEntity(string id)
            : base(id)
        {
        }

        internal override GraphicalEntityCode GetGraphicalEntityCode()
        {
            return GraphicalEntityCode.Partition;
        }
    }
}
