/*
 * Text names of the entities the diagnostic view uses, from the wireless tool down to gateway
 * events, network statistics and downloaded node lists. The first six names and both statistics
 * names match member names of the entity type code enum. DownloadedNodesList and DownloadedNodes
 * match the two int codes 39 and 40.
 */
#region Import region


#endregion

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Entities used in diagnostic view.
    /// </summary>
    internal static class DiagnosticViewEntitiesNames
    {
        internal const string WIRELESS_TOOLS_ENTITY = "WirelessTool";
        internal const string DIAGNOSTIC_VIEW_ENTITY = "DiagnosticView";
        internal const string WIRELESS_GATEWAY_ENTITY = "WirelessGateway";
        internal const string WIRELESS_DEVICE_ENTITY = "WirelessDevice";
        internal const string GATEWAY_EVENTS_ENTITY = "GatewayEvents";

        internal const string DIAG_EVENT_ENTITY = "DiagEvent";
        internal const string NETWORK_TOPOLOGY_EVENT_ENTITY = "NetworkTopology";

        // For Network statistics
        internal const string NETWORK_STATISTICS = "NetworkStatistics";
        internal const string NETWORK_STATISTICS_RSSI = "NetworkStatisticsRSSI";

        internal const string DownloadedNodesList = "DownloadedNodesList";
        internal const string DeviceLabels = "DeviceLabels";
        internal const string DownloadedNodes = "DownloadedNodes";
    }
}
