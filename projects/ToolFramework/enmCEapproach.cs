namespace ToolFramework
{
    /// <summary>
    /// Simulation approach read from the configuration (Mode).
    /// </summary>
    public enum enmCEapproach
    {
        FRAMEWORK,
        PURETOOLLEVEL,
        DEALLOCATE,
        eDirect
    }
}
