/*
 * Numeric codes for entities that are also named as text. The values skip numbers, so casting an
 * integer such as 2 yields an unnamed enum value.
 */
#region Import region

using System;

#endregion

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Enum to store entity type codes.
    /// </summary>
    internal enum DiagnosticViewEntitiesTypeCodes
    {
        WIRELESS_TOOLS_ENTITY = 1,
        DIAGNOSTIC_VIEW_ENTITY = 3,
        WIRELESS_GATEWAY_ENTITY = 9,
        WIRELESS_DEVICE_ENTITY = 10,
        GATEWAY_EVENTS_ENTITY = 11,
        DIAG_EVENT_ENTITY = 12,
        NETWORK_STATISTICS = 26,
        NETWORK_STATISTICS_RSSI = 27,
    }
}
