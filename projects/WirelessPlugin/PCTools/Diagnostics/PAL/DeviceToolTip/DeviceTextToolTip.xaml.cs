/*
 * Fills a WPF tooltip's text blocks from a DeviceTextTooltipData and sizes the tooltip to fit. The
 * constructor first fills the common rows. Each empty row is hidden by zeroing its height and
 * taking 16 off the tooltip height. It then picks a layout from the node's type and from a version
 * check against 3.0. That check uses the software version, or the RF boot loader version after a
 * download timeout. The layout helpers assign absolute heights, which replace the earlier
 * subtractions, and the AV base and M2M helpers resize the panel last. Any exception ends filling
 * quietly and keeps whatever was already set.
 */
using System;
using System.Windows;
using Honeywell.WirelessTool.WirelessInterfaces;
using static Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;

namespace Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip
{
    public partial class DeviceTextToolTip
    {
        /// <summary>
        /// A null data argument applies only the margin change and keeps the XAML defaults. The
        /// whole body sits inside a catch that discards every exception, so a version string that
        /// cannot be parsed stops filling partway with no error shown.
        /// </summary>
        public DeviceTextToolTip(DeviceTextTooltipData deviceTextTooltipData, bool adjustControlBorder = false)
        {
            try
            {
                // InitializeComponent has to run first because it creates every named text block
                // used below.
                InitializeComponent();
                if (adjustControlBorder)
                {
                    // A negative margin of 5 pushes the tooltip outward by 5 units on each side.
                    Margin = new Thickness(-5);
                }

                if (deviceTextTooltipData == null)
                {
                    return;
                }

                // Each optional row follows one pattern: a blank or whitespace value clears the
                // text, collapses the row to zero height and takes 16 off the tooltip height. For
                // example, if Height starts at 100 and both connection type and brand are blank,
                // it ends at 68 before any later absolute assignment.
                if (string.IsNullOrWhiteSpace(deviceTextTooltipData.ConnectionType))
                {
                    connectionType.Text = string.Empty;
                    connectionType.Height = 0;
                    Height = Height - 16;
                }
                else
                {
                    connectionType.Text = "Connection Type: " + deviceTextTooltipData.ConnectionType;
                }

                if (string.IsNullOrWhiteSpace(deviceTextTooltipData.Brand))
                {
                    brandProperty.Text = string.Empty;
                    brandProperty.Height = 0;
                    brandName.Text = string.Empty;
                    brandName.Height = 0;
                    Height = Height - 16;
                }
                else
                {
                    brandName.Text = deviceTextTooltipData.Brand;
                }

                // The RF application version "NA" is shown as is, and any other non-blank value
                // gets a V prefix, so "2.4" displays as "V2.4".
                if (string.IsNullOrWhiteSpace(deviceTextTooltipData.RFApplicationVersion))
                {
                    swVersioProperty.Text = string.Empty;
                    swVersioProperty.Height = 0;
                    swVersion.Text = string.Empty;
                    swVersion.Height = 0;
                    Height = Height - 16;
                }
                else if (!string.IsNullOrWhiteSpace(deviceTextTooltipData.RFApplicationVersion) &&
                    deviceTextTooltipData.RFApplicationVersion == "NA")
                {
                    swVersion.Text = "NA";
                }
                else
                {
                    swVersion.Text = string.Format("V{0}",
                        deviceTextTooltipData.RFApplicationVersion);
                }

                // Here the SLC firmware row appears only for SCT nodes whose SLC version is
                // neither empty nor "NA"; it gets the SBUS label and a V-prefixed value.
                if (deviceTextTooltipData.DeviceType == NodeType.SCT && !string.IsNullOrEmpty(deviceTextTooltipData.SLCApplicationVersion) &&
                    deviceTextTooltipData.SLCApplicationVersion != "NA")
                {
                    SLCFWVersionProperty.Visibility = Visibility.Visible;
                    SLCFWVersion.Visibility = Visibility.Visible;
                    SLCFWVersionProperty.Text = "SBUS FW Ver:";
                    SLCFWVersion.Text = string.Format("V{0}", deviceTextTooltipData.SLCApplicationVersion);
                }

                serialNo.Text = deviceTextTooltipData.Serial;
                // The SLC text is prefixed by device family, so a gateway with Slc "12" shows "M
                // 12" and a type outside the listed cases shows "D 12".
                slcNo.Text = GetDevicePrefix(deviceTextTooltipData.DeviceType) + deviceTextTooltipData.Slc;
                if (string.IsNullOrWhiteSpace(deviceTextTooltipData.BatteryStatus))
                {
                    batteryStatus.Text = string.Empty;
                    batteryStatus.Height = 0;
                    Height = Height - 16;
                }
                else
                {
                    batteryStatus.Text = "Battery Status: " + deviceTextTooltipData.BatteryStatus;
                } 

                // Without a hardware version, both hardware rows collapse and Height becomes an
                // absolute 75, replacing the 16-unit subtractions above; later layout helpers may
                // still replace it.
                if (deviceTextTooltipData.node != null && deviceTextTooltipData.node.strHardwareVersion != null)
                {
                    hwVersion.Text = string.Format("V{0}",
                        deviceTextTooltipData.node.strHardwareVersion);
                }
                else
                {
                    hwVersionProperty.Visibility = Visibility.Collapsed;
                    hwVersion.Visibility = Visibility.Collapsed;
                    Height = 75;
                }

                // Layout selection needs the live node; without one the tooltip keeps only the
                // common rows.
                if (deviceTextTooltipData.node != null)
                {
                    // The software version is parsed with System.Version, which needs at least a
                    // major and a minor part. "3.0" or "3.1.2" parse, while "3" or plain text
                    // throws and the catch ends filling.
                    if ((deviceTextTooltipData.node.State != NodeState.RDLDTimeOut) && !string.IsNullOrEmpty(deviceTextTooltipData.node.strSoftwareVersion) &&
                        deviceTextTooltipData.node.strSoftwareVersion != "NA")
                    {
                        var version = new Version(deviceTextTooltipData.node.strSoftwareVersion);
                        var minVersion = new Version("3.0");

                        // Versions at or above 3.0 get the layouts with boot loader rows: "3.0"
                        // compares equal and qualifies, "2.9" does not.
                        if (version.CompareTo(minVersion) >= 0)
                        {
                            // Button gateways and SCT nodes use the gateway layout, which adds SLC
                            // firmware and both boot loader rows. The RF version is written again
                            // with the V prefix, and the SLC firmware value comes from the node
                            // rather than from the data object.
                            if ((deviceTextTooltipData.node.Type == NodeType.R5ButtonGW) || (deviceTextTooltipData.node.Type == NodeType.R6ButtonGW) ||
                                (deviceTextTooltipData.node.Type == NodeType.SCT))
                            {
                                SetTooltipFor_3_0_GatewayAndDisplayDriver(deviceTextTooltipData);
                                swVersion.Text = string.Format("V{0}", deviceTextTooltipData.RFApplicationVersion);
                                SLCFWVersion.Text = string.Format("V{0}",
                                        deviceTextTooltipData.node.strSLCFirmwareVersion);
                                // SCT nodes relabel the SLC rows with SBUS wording after the
                                // layout helper has made them visible.
                                if (deviceTextTooltipData.node.Type == NodeType.SCT)
                                {
                                    SLCFWVersionProperty.Text = "SBUS FW Ver:"; 
                                    SLCBootVersionProperty.Text = "SBUS Boot Ver:";
                                }

                               // Only the button gateways get the extra M2M panel, which also
                               // resizes the tooltip to 200 by 560.
                               if ((deviceTextTooltipData.node.Type == NodeType.R5ButtonGW) || (deviceTextTooltipData.node.Type == NodeType.R6ButtonGW))
                                {
                                    M2MBeaconValues(deviceTextTooltipData);
                                }
                            }
                            else
                            {
                                SetTooltipFor_3_0_Devices(deviceTextTooltipData);
                                // AV bases also show the configuration panel, built from the
                                // node's two config blocks and its battery info.
                                if (deviceTextTooltipData.node.Type == NodeType.AVBase)
                                {
                                    SetTooltipForAVBase(deviceTextTooltipData.node.AVBaseCnfg1, deviceTextTooltipData.node.AVBaseCnfg2, 
                                        deviceTextTooltipData.node.AVBaseBattery);
                                }
                            }
                        }
                        else
                        {
                            // Below 3.0, gateways and SCT nodes only gain the SLC firmware row;
                            // other devices get the FW Ver label and a height of 120.
                            if ((deviceTextTooltipData.node.Type == NodeType.R5ButtonGW) || (deviceTextTooltipData.node.Type == NodeType.R6ButtonGW)
                                || (deviceTextTooltipData.node.Type == NodeType.SCT))
                            {
                                SetTooltipFor_2_0_GatewayAndDisplayDriver(deviceTextTooltipData);
                                if (deviceTextTooltipData.node.Type == NodeType.SCT)
                                {
                                    SLCFWVersionProperty.Text = "SBUS FW Ver:";
                                }
                                
                            }
                            else
                            {
                                SetTooltipFor_2_0_Devices(deviceTextTooltipData);
                            }
                        }
                    }
                    else if (deviceTextTooltipData.node.State == NodeState.RDLDTimeOut)
                    {
                        // After a download timeout the software version is not used. The RF boot
                        // loader version with ".0" appended is compared instead, so "3" becomes
                        // "3.0" and qualifies, and "3.1" becomes "3.1.0".
                        var version =
                            new Version(deviceTextTooltipData.node.strRFBootLoaderVersion + ".0");

                        var minVersion = new Version("3.0");

                        if (version.CompareTo(minVersion) >= 0)
                        {
                            if ((deviceTextTooltipData.node.Type == NodeType.R5ButtonGW) || (deviceTextTooltipData.node.Type == NodeType.R6ButtonGW)
                                || (deviceTextTooltipData.node.Type == NodeType.SCT))
                            {
                                SetTooltipFor_3_0_GatewayAndDisplayDriver(deviceTextTooltipData);
                                // With the download timed out, the SLC firmware value reads NA
                                // instead of the node's stored version.
                                SLCFWVersion.Text = "NA";
                                if (deviceTextTooltipData.node.Type == NodeType.SCT)
                                {
                                    SLCFWVersionProperty.Text = "SBUS FW Ver:";
                                    SLCBootVersionProperty.Text = "SBUS Boot Ver:";
                                }
                            }

                            // Button gateways get the M2M panel; all other types take the 3.0
                            // device layout, which sets Height to 130.
                            if ((deviceTextTooltipData.node.Type == NodeType.R5ButtonGW) || (deviceTextTooltipData.node.Type == NodeType.R6ButtonGW))
                            {
                                M2MBeaconValues(deviceTextTooltipData);
                            }
                            else
                            {
                            SetTooltipFor_3_0_Devices(deviceTextTooltipData);
                            }
                        }
                        else
                        {
                            if ((deviceTextTooltipData.node.Type == NodeType.R5ButtonGW) || (deviceTextTooltipData.node.Type == NodeType.R6ButtonGW)
                                || (deviceTextTooltipData.node.Type == NodeType.SCT))
                            {
                                SetTooltipFor_2_0_GatewayAndDisplayDriver(deviceTextTooltipData);
                            }
                            else
                            {
                                SetTooltipFor_2_0_Devices(deviceTextTooltipData);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Older devices only relabel the software version row and use a fixed height of 120; the
        /// data argument is not read.
        /// </summary>
        private void SetTooltipFor_2_0_Devices(DeviceTextTooltipData deviceTextTooltipData)
        {
            Height = 120;
            swVersioProperty.Text = "FW Ver:";
        }

        /// <summary>
        /// Reveals the RF boot loader row, built from the version plus build number, and fixes the
        /// height at 130. For example, "3.1" with build 7 gives "V3.1.7".
        /// </summary>
        private void SetTooltipFor_3_0_Devices(DeviceTextTooltipData deviceTextTooltipData)
        {
            Height = 130;
            RFBootVersionProperty.Visibility = Visibility.Visible;
            RFBootVersion.Visibility = Visibility.Visible;
            swVersioProperty.Text = "FW Ver:";
            RFBootVersionProperty.Text = "Boot Ver:";
            RFBootVersion.Text = string.Format("V{0}", deviceTextTooltipData.node.strRFBootLoaderVersion + "." + deviceTextTooltipData.node.RFBootloaderBuildNumber);
        }

        /// <summary>
        /// UtilitySupport.SetAVBaseValues must run first, because it fills the shared strAVBase
        /// strings that the next lines copy. The values shown therefore belong to the most recent
        /// call. With no config blocks at all, or with both marked unknown, only a status message
        /// and the outer panel show and the settings border collapses. Otherwise the full panel
        /// shows at 410 by 270.
        /// </summary>
        public void SetTooltipForAVBase(AVBaseConfig1 AVBaseCnfg1, AVBaseConfig2 AVBaseCnfg2, AVBaseBatteryInfo AVBaseBattery)
        {
            UtilitySupport.SetAVBaseValues(AVBaseCnfg1, AVBaseCnfg2, AVBaseBattery);
            AVBaseVersion.Text = UtilitySupport.strAVBaseVersion;
            AVBaseAudibleType.Text = UtilitySupport.strAVBaseAudibleType;
            AVBaseModulation.Text = UtilitySupport.strAVBaseModulation;
            AVBaseVolume.Text = UtilitySupport.strAVBaseVolume;
            AVBaseWireType.Text = UtilitySupport.strAVBaseWireType;
            AVBaseMounting.Text = UtilitySupport.strAVBaseMounting;
            AVBaseMagnetTest.Text = UtilitySupport.strAVBaseMagnetTest;
            AVBaseCandela.Text = UtilitySupport.strAVBaseCandela;
            AVBaseBatteryStatus.Text = UtilitySupport.strAVBaseBatteryStatus;
            AVBaseBatteryAlarmStatus.Text = UtilitySupport.strAVBaseBatteryAlarmStatus;
            // Both early returns set only the width and keep whatever height the caller's layout
            // chose.
            if (AVBaseCnfg1 == null && AVBaseCnfg2 == null)
            {
                this.Width = 410;
                txtAVBaseSettings.Text = "No AV Device on Base";
                outerPanel3_0AVSpecificDevices.Visibility = Visibility.Visible;
                borderAVBaseConfigSettings.Visibility = Visibility.Collapsed;
                return;
            }
            else if (AVBaseCnfg1 != null && AVBaseCnfg1.isConfigUnknown && AVBaseCnfg2 != null && AVBaseCnfg2.isConfigUnknown)
            {
                this.Width = 410;
                txtAVBaseSettings.Text = "AV Base Settings Unknown";
                outerPanel3_0AVSpecificDevices.Visibility = Visibility.Visible;
                borderAVBaseConfigSettings.Visibility = Visibility.Collapsed;
                return;
            }
            this.Width = 410;
            this.Height = 270;
            outerPanel3_0AVSpecificDevices.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Decides whether this is a button gateway from the data object's DeviceType, not
        /// node.Type; any other type returns before anything changes.
        /// </summary>
        public void M2MBeaconValues(DeviceTextTooltipData deviceTextTooltipData)
        {
            try
            {
                if ((deviceTextTooltipData.DeviceType != NodeType.R5ButtonGW) && (deviceTextTooltipData.DeviceType != NodeType.R6ButtonGW))
                {
                    return;
                }

                this.Height = 200;
                this.Width = 560;
                M2MSpecificData.Margin = new Thickness(5, 5, 5, 5);
                M2MSpecificData.Visibility = Visibility.Visible;
                // Lock time, the profile distribution and device count flags, and the wireless
                // enabled mode come straight from the node's gateway attributes. With no
                // attributes, only the lock time is set, to "0", and the other fields keep their
                // XAML text.
                if ((deviceTextTooltipData.node != null) && (deviceTextTooltipData.node.gateOnlyAttributes != null))
                {
                    LockTimeVal.Text = Convert.ToString(deviceTextTooltipData.node.gateOnlyAttributes.LockTimeRemaining);
                    if (deviceTextTooltipData.node.gateOnlyAttributes.isProfileDistribution)
                    {
                        profileDistributionVal.Text = "Yes";
                    }
                    else
                    {
                        profileDistributionVal.Text = "No";
                    }
                    if (deviceTextTooltipData.node.gateOnlyAttributes.isDeviceCountExceeded)
                    {
                        deviceCountExceededVal.Text = "Yes";
                    }
                    else
                    {
                        deviceCountExceededVal.Text = "No";
                    }
                    // GetEnumDescription turns the mode enum into its display text.
                    wirelessEnabledModeVal.Text = ToolGlobals.GetEnumDescription(deviceTextTooltipData.node.gateOnlyAttributes.WirlessEnabledMode);
                }
                else
                {
                    LockTimeVal.Text = Convert.ToString(0);
                }

                String m2mText = String.Empty;
                // The sync state is read only when the gateway reports at least one device.
                if ((deviceTextTooltipData.node.gateOnlyAttributes != null)
                        && (deviceTextTooltipData.node.gateOnlyAttributes.iNumberOfDevices > 0))
                {
                    m2mText = ToolGlobals.GetEnumDescription(deviceTextTooltipData.node.gateOnlyAttributes.M2MSyncState);
                }

                // The sync state description is split at commas: the first part fills the state
                // field and the second the time field, so "A,B" shows "A" and "B".
                if (!String.IsNullOrEmpty(m2mText) && (m2mText.Length >= 1))
                {
                    String[] arrStr = m2mText.Split(',');
                    m2mSyncStateVal.Text = arrStr[0];
                    m2mSyncStateTimeVal.Text = arrStr[1];
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows the SLC firmware row from the node's stored version with a V prefix and fixes the
        /// height at 125.
        /// </summary>
        private void SetTooltipFor_2_0_GatewayAndDisplayDriver(DeviceTextTooltipData deviceTextTooltipData)
        {
            SLCFWVersionProperty.Visibility = Visibility.Visible;
            SLCFWVersion.Visibility = Visibility.Visible;
            SLCFWVersion.Text = string.Format("V{0}",
                deviceTextTooltipData.node.strSLCFirmwareVersion);

            Height = 125;
        }

        /// <summary>
        /// Reveals the RF boot, SLC firmware and SLC boot rows at height 160. Both boot values are
        /// filled as version plus build number, so "2.0" with build 15 gives "V2.0.15". The SLC
        /// firmware value is left for the caller to set.
        /// </summary>
        private void SetTooltipFor_3_0_GatewayAndDisplayDriver(DeviceTextTooltipData deviceTextTooltipData)
        {
            Height = 160;
            RFBootVersionProperty.Visibility = Visibility.Visible;
            RFBootVersion.Visibility = Visibility.Visible;
            SLCFWVersionProperty.Visibility = Visibility.Visible;
            SLCFWVersion.Visibility = Visibility.Visible;
            SLCBootVersionProperty.Visibility = Visibility.Visible;
            SLCBootVersion.Visibility = Visibility.Visible;
            RFBootVersion.Text = string.Format("V{0}", deviceTextTooltipData.node.strRFBootLoaderVersion + "." + deviceTextTooltipData.node.RFBootloaderBuildNumber);
            SLCBootVersion.Text = string.Format("V{0}",
                deviceTextTooltipData.node.strSLCBootLoaderVersion + "." + deviceTextTooltipData.node.SLCBootloaderBuildNumber);
        }

        /// <summary>
        /// Returns "M " for the listed gateway, repeater, mirror, amplifier, AV base, SCT and
        /// converter types, an empty prefix for SVD, and "D " for every other type.
        /// </summary>
        private string GetDevicePrefix(NodeType node)
        {
            switch (node)
            {
                case NodeType.Gateway:
                case NodeType.SmartRepeater:
                case NodeType.SystemMirror:
                case NodeType.Smart_Amplifier:
                case NodeType.R5ButtonGW:
                case NodeType.AVBase:
                case NodeType.R6ButtonGW:
                case NodeType.SCT:
                case NodeType.SmartDiscConverter:
                    return "M ";

                case NodeType.SVD:
                    return string.Empty;

                default:
                    return "D ";
            }
        }
    }
}
