using System.Collections.Generic;
using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics
{
    /// <summary>
    /// What NWStatsControl reads of a gateway (GatewayData) or a device (DeviceData) in the
    /// statistics tree: its identity and its statistics attributes.
    /// </summary>
    public interface IDeviceData
    {
        string SerialNo { get; set; }
        string SlotNo { get; set; }
        string SLCAddress { get; set; }
        string DeviceType { get; set; }
        IList<StatAttribute> Properties { get; set; }
    }

    /// <summary>
    /// Which statistics the tab control shows: the gateway's or a device's. NWStatsControl keeps it
    /// in the tab control's Tag.
    /// </summary>
    public enum NetworkStatType
    {
        Gateway,
        Device
    }

    /// <summary>
    /// Validation result of one network statistics value, shown with it in the statistics views.
    /// The rows are built with NONE.
    /// </summary>
    public enum NetworkStatsValidationError
    {
        NONE = 0
    }
}
