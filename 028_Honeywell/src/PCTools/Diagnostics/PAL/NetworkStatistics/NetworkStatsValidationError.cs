namespace Honeywell.Firesecurity.NetworkStatistics
{
    /// <summary>
    /// Validation result of one network statistics value, shown with it in the statistics views.
    /// The rows are built with NONE.
    /// </summary>
    public enum NetworkStatsValidationError
    {
        NONE = 0
    }
}
