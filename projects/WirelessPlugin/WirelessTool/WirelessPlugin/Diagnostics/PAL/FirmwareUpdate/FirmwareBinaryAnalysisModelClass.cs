/*
 * Holds one device's record from the mesh-update analysis reply as plain public fields with no
 * logic: identity and versions, weak-link and class A flags, battery states and locations, the AV
 * base settings, and the slot, address, RSSI, type and battery state of up to two parents.
 */
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate
{
    /// <summary>
    /// One device's record of the mesh-update analysis reply, as the scan form parses it.
    /// </summary>
    public class FirmwareBinaryAnalysisModelClass
    {
        public string strSerialNumber;
        public short strSlotNumber;
        public string strSLCAddress;
        public NodeType DeviceType;
        public string strSoftwareVersion;
        public string SLCFirmwareVersion;
        public string HardwareVersion;
        public string BootloaderVersion;
        public bool IsClassAActive;
        public bool IsWeakLink;
        public BatteryStatus RFBatteyStatus;
        public BatteryLocations RFBatteryLocations;
        public BatteryStatus AVBatteyStatus;
        public BatteryLocations AVBaseBatteryLocations;
        public AVBaseAttributes.AVBaseConfig1 AVBaseConfig1;
        public AVBaseAttributes.AVBaseConfig2 AVBaseConfig2;
        public AVBaseAttributes.AVBaseBatteryInfo AVBaseBatteryVal;
        /// <summary>
        /// The Parent1 and Parent2 groups carry the same fields, one group per parent.
        /// </summary>
        public short strParent1Slot;
        public string strParent1Address;
        public string strParent1RSSI;
        public NodeType Parent1DeviceType;
        public BatteryStatus Parent1RFBatteyStatus;
        public short strParent2Slot;
        public string strParent2Address;
        public string strParent2RSSI;
        public NodeType Parent2DeviceType;
        public BatteryStatus Parent2RFBatteyStatus;
    }
}
