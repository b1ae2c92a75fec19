namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// Result codes of the statistics retrieval besides 0 and -1: a reply without the full
    /// statistics is reported as -2, which the statistics screen shows as "no data".
    /// </summary>
    public enum Error
    {
        DIAGNOSTIC_DATA_NOT_FULL = -2
    }
}
