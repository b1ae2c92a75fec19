/*
 * Holds the property-name strings shared by the code that reads and writes entity properties, so
 * both sides use one spelling. Each value equals its constant's name; changing a value changes the
 * key that is looked up, while renaming only the constant does not.
 */
namespace ToolFramework
{
    /// <summary>
    /// Names of the entity properties the planning editor reads and writes.
    /// </summary>
    internal static class EntityPropertyKeyConstants
    {
        internal const string BackBrush = "BackBrush";
        internal const string BodyColor = "BodyColor";
        internal const string Category = "Category";
        internal const string Coordinates = "Coordinates";
        internal const string DXFFilePath = "DXFFilePath";
        internal const string DXFLayerInfo = "DXFLayerInfo";
        internal const string EntityImage = "EntityImage";
        internal const string Id = "Id";
        internal const string LayoutSize = "LayoutSize";
        internal const string PoleDirection = "PoleDirection";
        internal const string ProjectId = "ProjectId";
        internal const string ScaleFactor = "ScaleFactor";
    }
}
