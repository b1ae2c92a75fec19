namespace ToolFramework
{
    /// <summary>
    /// Marks a grid view inside the multiple editor; the editor passes find, context and
    /// selection calls on only to such views.
    /// </summary>
    public interface IGridEditor
    {
    }
}
