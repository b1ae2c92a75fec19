namespace ToolFramework
{
    /// <summary>
    /// State of an event: whether it may be raised.
    /// </summary>
    public enum enmEventState
    {
        Enabled,
        Disabled,
        ALLOW
    }
}
