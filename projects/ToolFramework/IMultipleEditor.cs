namespace ToolFramework
{
    /// <summary>
    /// Marks the multiple editor view (a grid tab per child entity).
    /// </summary>
    public interface IMultipleEditor
    {
    }
}
