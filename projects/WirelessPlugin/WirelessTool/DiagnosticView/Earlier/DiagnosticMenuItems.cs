/*
 * Eleven menu command IDs for the diagnostic view, numbered one after another from 1420 to 1430. A
 * new command at 1431 keeps the set unique and in order.
 */
#region Import region


#endregion

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Constants for the tool strip 
    /// </summary>
    internal static class DiagnosticMenuItems
    {
        internal const int RetrieveHistory = 1420;
        internal const int StartNodeScan = 1421;
        internal const int HistoryEventViewer = 1422;
        internal const int ShowProperties = 1423;
        internal const int Snapshots = 1424;
        internal const int SaveSnapshots = 1425;
        internal const int NetworkStat = 1426;
        internal const int RemoveLostDevice = 1427;
        internal const int NetworkStatViewer = 1428;
        internal const int StartCommissioning = 1429;
        internal const int RetrieveTopology = 1430;
    }
}
