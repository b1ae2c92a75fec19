namespace ToolFramework
{
    /// <summary>
    /// Severity of a migration log line.
    /// </summary>
    public enum enmLogType
    {
        INFORMATION,
        DEBUG,
        WARNING,
        ERROR
    }
}
