
/*
 * Declares three enumerations; GraphicalEntityCode and PartitionType give each member an explicit
 * non-zero number.
 */
namespace ToolFramework
{
    internal enum EditorBackgroundMode { Image, VectorCAD, ImageCAD, NotSet };
    public enum GraphicalEntityCode { ImageShape = 3, Partition = 4, Connection = 5 };
    public enum PartitionType { Rectangle = 1, Ellipse = 2, FreeHandDrawing = 3, Text = 4 }
}
