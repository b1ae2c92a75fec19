namespace ToolFramework
{
    /// <summary>
    /// Where an editor displays a text.
    /// </summary>
    public enum enmDisplayLocation
    {

    }
}
