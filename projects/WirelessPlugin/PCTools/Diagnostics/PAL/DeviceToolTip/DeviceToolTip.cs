using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using AVBaseConfig1 = Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes.AVBaseConfig1;
using AVBaseConfig2 = Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes.AVBaseConfig2;
using AVBaseBatteryInfo = Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes.AVBaseBatteryInfo;

namespace Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip
{
    /// <summary>
    /// Device card shown as the tooltip of a device on the canvas and in the communicator grid:
    /// the DeviceTextToolTip panel filled from a node, or from the topology values of a device,
    /// with the AV base settings when the device carries them.
    /// </summary>
    public class DeviceToolTip : DeviceTextToolTip
    {
        /// <summary>
        /// Card of a node as the communicator scan found it.
        /// </summary>
        public DeviceToolTip(WirelessNode wNode)
            : base(new DeviceTextTooltipData(string.Empty, wNode.FirePanelBrand.ToString(), wNode.SerialNo, wNode.iSLCAddress.ToString(),
                ToolGlobals.GetEnumDescription(wNode.BatteyStatus), wNode.Type, wNode.strSoftwareVersion, string.Empty, wNode, wNode.strSLCFirmwareVersion), true)
        {
            if (wNode.AVBaseCnfg1 != null || wNode.AVBaseCnfg2 != null || wNode.AVBaseBattery != null)
            {
                SetTooltipForAVBase(wNode.AVBaseCnfg1, wNode.AVBaseCnfg2, wNode.AVBaseBattery);
            }
        }

        /// <summary>
        /// Card of a device from the topology: serial, SLC, battery status, type and versions.
        /// The four flags are the device's state bits as the caller decoded them; the AV base
        /// values are shown when given.
        /// </summary>
        public DeviceToolTip(string strConnectionType, string strSerialNumber, string strSLCAddress, BatteryStatus enumBatteryStatus, NodeType enumNodeType,
            bool bFlag1, bool bFlag2, bool bFlag3, bool bFlag4, string strSoftwareVersion,
            AVBaseBatteryInfo objAVBaseBattery, AVBaseConfig1 objAVBaseConfig1, AVBaseConfig2 objAVBaseConfig2, string strSLCVersion)
            : base(new DeviceTextTooltipData(strConnectionType, string.Empty, strSerialNumber, strSLCAddress,
                ToolGlobals.GetEnumDescription(enumBatteryStatus), enumNodeType, strSoftwareVersion, string.Empty, null, strSLCVersion), true)
        {
            if (objAVBaseConfig1 != null || objAVBaseConfig2 != null || objAVBaseBattery != null)
            {
                SetTooltipForAVBase(objAVBaseConfig1, objAVBaseConfig2, objAVBaseBattery);
            }
        }
    }
}
