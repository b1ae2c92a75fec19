/*
 * Text keys for the properties of diagnostic events, downloaded node lists and device labels. Only
 * the event code key contains a space. The label's serial number key reads SerialNumber, the same
 * text as SERIAL_NUMBER in the device property names.
 */
#region Import region

using System;

#endregion

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Properties for Network topo, Diag and Satus entities.
    /// </summary>
    internal static class DiagnosticViewPropertiesNames
    {
        internal const string DIAG_ENT_EVENT_NUMBER = "EventNumber";
        internal const string DIAG_ENT_EVENT_CODE = "Event Code";
        internal const string DIAG_ENT_DATE_TIME = "DateTime";
        internal const string DIAG_ENT_DESCRIPTION = "Description";
        internal const string NodesList = "NodesList";
        internal const string NetworkID = "NetworkID";
        internal const string Id = "Id";
        internal const string DeviceLabel = "DeviceLabel";
        internal const string SerialNumberOfDeviceLabel = "SerialNumber";
        internal const string UNIQUE_ID = "UniqueID";
    }
}
