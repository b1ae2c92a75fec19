namespace ToolFramework
{
    /// <summary>
    /// Serial port an RS-232 driver uses.
    /// </summary>
    public enum PortName
    {
    }
}
