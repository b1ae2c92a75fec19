namespace ToolFramework
{
    /// <summary>
    /// How an editor blinks an entity or property.
    /// </summary>
    public enum enmBlinkType
    {

    }
}
