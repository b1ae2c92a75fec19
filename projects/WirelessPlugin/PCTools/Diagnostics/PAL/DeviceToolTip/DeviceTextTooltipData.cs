/*
 * Carries the values a device tooltip shows, fixed through the constructor, plus the live node,
 * whose setter stays public. For button gateways that report devices and run software version 3.0
 * or later, it also copies the gateway's lock time, flags, wireless mode and sync state. Otherwise
 * those stay at their type defaults.
 */
using System;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip
{
    public class DeviceTextTooltipData
    {
        public string ConnectionType { get; private set; }
        public string Brand { get; private set; }
        public string Serial { get; private set; }
        public string Slc { get; private set; }
        public string BatteryStatus { get; private set; }
        public NodeType DeviceType { get; private set; }
        public string RFApplicationVersion { get; private set; }
        public string SLCApplicationVersion { get; private set; }
        public WirelessNode node { get; set; }
        public string LockTime { get; private set; }
        public Boolean isProfileDistribution { get; private set; }
        public Boolean isDeviceCountExceeded { get; private set; }
        public GatewayWirlessEnabledMode WirlessEnabledMode
        { get; private set; }
        public Boolean bIsSyncTroubleReportingOn
        { get; private set; }
        public M2MSyncStateMode M2MSyncState
        { get; private set; }

        /// <summary>
        /// Optional arguments default to empty strings and a null node, which the tooltip treats as
        /// hidden rows and no version-based layout. Exceptions are swallowed. A software version
        /// that System.Version cannot parse, such as "3", leaves the gateway fields at defaults,
        /// while the plain fields above are already set.
        /// </summary>
        public DeviceTextTooltipData(string connectionType, string brand,
            string serial, string slc, string batteryStatus, NodeType node,
            string softwareVersion = "", string softwareBuildVersion = "", WirelessNode wnode = null, string slcVersion = "")
        {
            try
            {
                ConnectionType = connectionType;
                Brand = brand;
                Serial = serial;
                Slc = slc;
                BatteryStatus = batteryStatus;
                DeviceType = node;
                RFApplicationVersion = softwareVersion;
                this.node = wnode;
                SLCApplicationVersion = slcVersion;
                if (wnode != null)
                {
                    if ((wnode.Type == NodeType.R5ButtonGW) || (wnode.Type == NodeType.R6ButtonGW))
                    {
                        // The gateway copy needs attributes, at least one device and a real
                        // version; an empty or "NA" version skips it.
                        if ((wnode.gateOnlyAttributes != null) && (wnode.gateOnlyAttributes.iNumberOfDevices > 0)
                            && !string.IsNullOrEmpty(wnode.strSoftwareVersion) && wnode.strSoftwareVersion != "NA")
                        {
                            var version = new Version(wnode.strSoftwareVersion);
                            var minVersion = new Version("3.0");
                            if (version.CompareTo(minVersion) >= 0)
                            {
                                // LockTime is stored as text. The tooltip control reads these
                                // gateway values from node directly, not from these properties.
                                LockTime = Convert.ToString(wnode.gateOnlyAttributes.LockTimeRemaining);
                                isProfileDistribution = wnode.gateOnlyAttributes.isProfileDistribution;
                                isDeviceCountExceeded = wnode.gateOnlyAttributes.isDeviceCountExceeded;
                                WirlessEnabledMode = wnode.gateOnlyAttributes.WirlessEnabledMode;
                                bIsSyncTroubleReportingOn = wnode.gateOnlyAttributes.bIsSyncTroubleReportingOn;
                                M2MSyncState = wnode.gateOnlyAttributes.M2MSyncState;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        } 
    }
}
