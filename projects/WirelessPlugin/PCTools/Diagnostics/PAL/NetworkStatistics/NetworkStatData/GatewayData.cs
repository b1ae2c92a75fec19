/*
 * Turns the network statistics held in the plugin's shared
 * WirelessPlugin.objNetworkTopologyDetailed.nStatData into titled display groups for one gateway,
 * alongside a few identification strings. Assigning Properties is the only trigger. The setter
 * calls UpdateStatGrouping, which replaces NetworkStatGroups and then adds up to seven groups in a
 * fixed order: functional counts, network sync, mesh to mesh, noise floor, node info, device
 * battery and device summary. The data must already be in nStatData when Properties is assigned,
 * because nothing rebuilds the groups later. Slot lookups scan lstDeviceStatistics in a straight
 * line and treat slot "50" as the gateway itself. Mesh-to-mesh rows are kept in fields so
 * MeshToMeshValidation can annotate them once the list is complete.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Imaging;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using System.Collections.ObjectModel;
using WirelessPlugin = Honeywell.WirelessTool.WirelessPlugin;
#endregion

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData
{
    /// <summary>
    /// Holds the gateway's identity strings and the grouped statistics bound by the UI. The many
    /// MeshToMesh fields act only as handles between UpdateStatGrouping and MeshToMeshValidation.
    /// All statistic values are read from static plugin state, not from this object's own
    /// properties.
    /// </summary>
    public class GatewayData : IDeviceData
    {
        /// <summary>
        /// Starts as an empty list, so the getter returns a list until a caller assigns something
        /// else. The setter stores whatever it is given, including null, before rebuilding the
        /// groups.
        /// </summary>
        private IList<StatAttribute> properties = new List<StatAttribute>();
        /// <summary>
        /// Sizes the iOverlapInfo array in UpdateStatGrouping, so exactly four overlap network IDs
        /// (networkIdOne to networkIdFour) are converted and tested for zero.
        /// </summary>
        const int I_MESH2MESH_NUMOF_OVERLAP_NET = 4;
        const int I_MESH2MESH_NO_OVERLAP_NET = 0;
        /// <summary>
        /// I_MESH2MESH_SYNC_ENABLE and I_MESH2MESH_SYNC_DISABLE are compared with the numeric value
        /// of nStatData.mesh2MeshSyncTrouble to choose the "Mesh to Mesh Sync Trouble" text.
        /// </summary>
        const int I_MESH2MESH_SYNC_ENABLE = 3;
        const int I_MESH2MESH_SYNC_DISABLE = 4;
        /// <summary>
        /// Handles to mesh-to-mesh rows that are also stored in lstMeshToMeshInfo. A name without a
        /// suffix belongs to detail block 1, and "2" or "3" to detail blocks 2 and 3. "Own" marks
        /// the own-network device, "Dev2" marks device 2, and "Rssi" marks the RSSI row of pair 1.
        /// They are assigned only inside the matching networkIdOverlapN block and are passed to
        /// MeshToMeshValidation as arguments.
        /// </summary>
        private MeshToMesh objAddr;
        private MeshToMesh objAddrDev2;
        private MeshToMesh objAddrOwn;
        private MeshToMesh objAddrDev2Own;
        private MeshToMesh objAddr2;
        private MeshToMesh objAddrDev2_2;
        private MeshToMesh objAddrOwn2;
        private MeshToMesh objAddrDev2Own2;
        private MeshToMesh objAddrRssi;
        private MeshToMesh objAddrRssi2;
        private MeshToMesh objAddr3;
        private MeshToMesh objAddrDev2_3;
        private MeshToMesh objAddrOwn3;
        private MeshToMesh objAddrDev2Own3;
        private MeshToMesh objAddrRssi3;

        /// <summary>
        /// Sets every string property to empty, so bound views never see null text for them.
        /// CollectionTime keeps its default DateTime value. NetworkStatGroups stays null until
        /// Properties is assigned for the first time.
        /// </summary>
        public GatewayData()
        {
            //Initialize data
            SerialNo = string.Empty;
            MeshId = string.Empty;
            DeviceType = string.Empty;
            SLCAddress = string.Empty;
            SlotNo = string.Empty;
            DisplayName = string.Empty;
            SoftwareVersion = string.Empty;            
        }

        #region Properties
        //serial No
        public string SerialNo { get; set; }
        //mesh id
        public string MeshId { get; set; }
        //DeviceType
        public string DeviceType { get; set; }
        //SLCAddress
        public string SLCAddress { get; set; }
        //SlotNo
        public string SlotNo { get; set; }
        //display name
        public string DisplayName { get; set; }
        /// <summary>
        /// Not assigned anywhere in this class. Whatever value it has comes from outside code.
        /// </summary>
        public DateTime CollectionTime { get; set; }
        public string SoftwareVersion { get; set; }
        /// <summary>
        /// Used for storing topology stats
        /// </summary>
        public IList<StatAttribute> Properties
        {
            // Assigning Properties rebuilds NetworkStatGroups, which replaces the collection
            // instance instead of updating it.
            get { return properties; }
            set
            {
                properties = value;
                // Each assignment runs the full rebuild synchronously, even when the same list is
                // assigned again. The device summary loop calls slot lookups that each scan
                // lstDeviceStatistics, so the cost grows with the device count multiplied by
                // itself.
                UpdateStatGrouping();
            }

        }

        /// <summary>
        /// Null until Properties is first assigned. After that it is replaced on each rebuild and
        /// never cleared in place. The public setter lets outside code swap it too.
        /// </summary>
        public ObservableCollection<NetworkStatGroup> NetworkStatGroups { get; set; }

        // List of all devices in the mesh
        public IList<DeviceData> DevicesInMesh = new List<DeviceData>();

        #endregion

        /// <summary>
        /// Returns the SLC address for a slot, or "NA" when the slot is not found or the lookup
        /// throws. Slot "50" is answered from the gateway's own data: nStatData.slcAddress is used
        /// when it is set, otherwise the address of the node selected on the communicator.
        /// </summary>
        private string GetSLCBySlot(string strSlotNumber)
        {
            // Any exception is swallowed and the method returns "NA". Examples are a null
            // strSlotNumber, where Equals on null throws, a null topology object, or a null
            // communicator node in the fallback.
            try
            {
                // The gateway slot is checked before the device scan, so slot "50" is answered
                // from gateway data even if a device record also carries that slot number.
                if (strSlotNumber.Equals("50"))
                {
                    // Null and empty are both treated as "not set". Any other text, even
                    // whitespace, is returned as the address without change.
                    if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.slcAddress != null && !WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.slcAddress.Equals(string.Empty))
                    {
                        return WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.slcAddress;
                    }
                    // The communicator node's numeric iSLCAddress is turned into text. If no node
                    // is selected, the resulting exception is caught and the caller gets "NA".
                    return WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.iSLCAddress.ToString();
                }

                // Compares slots as exact strings, so "05" does not match "5". The first matching
                // record wins, and later duplicates of the same slot are ignored.
                for (int iCounter = 0; iCounter < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count; iCounter++)
                {
                    if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].deviceSlotNumber.Equals(strSlotNumber))
                    {
                        return WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].deviceSLCAddress;
                    }
                }
            }
            catch (Exception) { }

            // Callers depend on this exact text. The Node Info rows test Equals("NA"), and the
            // device summary tests Contains("NA") on the prefixed result.
            return "NA";
        }


        /// <summary>
        /// Returns the display prefix for the device in the given slot and sets deviceType through
        /// the out parameter. Slot "50" is always "M" with M_nodeRelayWL. A slot that is not found
        /// gives an empty prefix and C_nodeUnDefined, so callers always get a value for the out
        /// parameter.
        /// </summary>
        private string GetSLCPrefixOfNodeBySlotNumber(string strSlotNumber, out NodeType deviceType)
        {
            try
            {
                // The gateway slot returns "M" without touching the device list. This gives the
                // gateway's address the module prefix in node and summary rows.
                if (strSlotNumber.Equals("50"))
                {
                    deviceType = NodeType.M_nodeRelayWL;
                    return "M";
                }

                for (int iCounter = 0; iCounter < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count; iCounter++)
                {
                    if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].deviceSlotNumber.Equals(strSlotNumber))
                    {
                        deviceType = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].deviceType;
                        // Uses the same type-to-prefix mapping as the battery rows, so a device
                        // shows the same prefix in every group.
                        return GetTypePrefix(deviceType);
                    }
                }
            }
            catch (Exception) { }

            // Reached when no record matches and after a caught exception. C# requires the out
            // parameter to be set on this path, so undefined is assigned here. GetSortableSLC then
            // treats it as a non-module type.
            deviceType = NodeType.C_nodeUnDefined;
            return string.Empty;
        }

        /// <summary>
        /// Returns the RSSI of the first device that has this slot as parent 1 or parent 2,
        /// formatted as "-&lt;value&gt; dbm", or "NA". Parent 1 is checked before parent 2 for each
        /// device.
        /// </summary>
        private string GetNetworkStatsSignalStrengthOfDeviceWithParent_BySlot(string strSlotNumber)
        {
            // Exceptions, for example a null slot field on a record, are swallowed and the result
            // is "NA".
            try
            {
                // Goes through devices in list order and tests parent 1 before parent 2 on each
                // one. The first device that names this slot as either parent decides the result.
                for (int iCounter = 0; iCounter < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count; iCounter++)
                {
                    if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].parent1SlotNumber.Equals(strSlotNumber))
                    {
                        // The raw RSSI text gets a minus sign and a unit. For example, "45"
                        // becomes "-45 dbm". The value is not parsed, so non-numeric text passes
                        // through as it is.
                        return "-" + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].currentRSSIReceivedFromP1 + " dbm";
                    }
                    else if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].parent2SlotNumber.Equals(strSlotNumber))
                    {
                        return "-" + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].currentRSSIReceivedFromP2 + " dbm";
                    }
                }
            }
            catch (Exception) { }

            return "NA";
        }

        /// <summary>
        /// Returns the raw RSSI that the child records for the given parent, or an empty string
        /// when the child is not found or that parent is neither of its parents.
        /// </summary>
        private string GetRSSIBetweenParentAndChild(string strSlotNumberOfParent, string strSlotNumberOfChild)
        {
            // Looks up the child first, then checks which of its parents matches. An exception
            // from a null field is swallowed and the result is an empty string.
            try
            {
                for (int iCounter = 0; iCounter < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count; iCounter++)
                {
                    // A child record whose parents do not include the given parent does not end
                    // the search. The loop goes on, so a later record with the same slot can still
                    // answer.
                    if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].deviceSlotNumber.Equals(strSlotNumberOfChild))
                    {
                        if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].parent1SlotNumber.Equals(strSlotNumberOfParent))
                        {
                            // Returns the raw RSSI without a sign or unit. The Node Info rows pass
                            // it through ToolGlobals.GetSignalStrengthString for display.
                            return WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].currentRSSIReceivedFromP1;
                        }
                        else if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].parent2SlotNumber.Equals(strSlotNumberOfParent))
                        {
                            return WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCounter].currentRSSIReceivedFromP2;
                        }
                    }
                }
            }
            catch (Exception) { }

            // An empty string, not "NA", tells the caller that no link was found. The
            // signal-strength formatter receives that empty string as it is.
            return string.Empty;
        }

        /// <summary>
        /// Maps an OEM brand code to FireBrand. Two different numeric codes can name the same
        /// brand. Any code not listed, including 0, falls back to GENERAL.
        /// </summary>
        FireBrand getFireBrand(int iBrandVale)
        {
            // Callers pass Convert.ToInt16 of the stored text, so a null string arrives as 0 and
            // reaches the default. For example, 140 gives NOTIFIER, 7 gives CERBERUS_PYROTRONICS
            // and 999 gives GENERAL. Non-numeric text throws in the caller before this switch
            // runs.
            switch (iBrandVale)
            {
                case 1: return FireBrand.GENERAL;
                case 130: return FireBrand.GENERAL;
                case 2: return FireBrand.NOTIFIER;
                case 140: return FireBrand.NOTIFIER;
                case 3: return FireBrand.INTELLISYS;
                case 180: return FireBrand.INTELLISYS;
                case 4: return FireBrand.GAMEWELL;
                case 201: return FireBrand.GAMEWELL;
                case 5: return FireBrand.SILENT_KNIGHT;
                case 150: return FireBrand.SILENT_KNIGHT;
                case 6: return FireBrand.SENTROL;
                case 160: return FireBrand.SENTROL;
                case 7: return FireBrand.CERBERUS_PYROTRONICS;
                case 170: return FireBrand.CERBERUS_PYROTRONICS;
                case 200: return FireBrand.FE200;
                case 210: return FireBrand.ES210;
                case 203: return FireBrand.XANOLINK;
                case 204: return FireBrand.XANOSENSE;
                default: return FireBrand.GENERAL;
            }
        }



        /// <summary>
        /// Rebuilds NetworkStatGroups from scratch every time Properties is assigned. The
        /// statistics are read from the plugin's shared nStatData, not from the assigned list. Each
        /// group sits in its own try block, so a failure while building one group drops only that
        /// group. The groups that do build keep the order they are added in.
        /// </summary>
        private void UpdateStatGrouping()
        {
            // The fresh collection is created before any group is attempted. If every block fails,
            // the result is an empty collection, not null. Views bound to the previous instance
            // keep showing the old groups.
            NetworkStatGroups = new ObservableCollection<NetworkStatGroup>();

            #region Properties from the Gateway

            // The firmware version decides below whether the extra counters and the mesh-to-mesh
            // section appear. new Version throws on an empty or malformed string. That exception
            // is caught here and leaves sFirmwareVer null, which hides the version-gated content.
            Version sFirmwareVer = null;
            // When a node is selected on the communicator, its strSoftwareVersion decides the
            // gating. Otherwise nStatData.sofwareVersion does. System.Version needs at least two
            // parts, so "3.1" parses but "3" throws and leaves sFirmwareVer null.
            try
            {
            if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null)
                if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator == null)
                    sFirmwareVer = new Version(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sofwareVersion);
                else
                {
                    var x = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator;
                    sFirmwareVer = new Version(x.strSoftwareVersion);
                }
            else
            {
                sFirmwareVer = new Version(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sofwareVersion);
            }
            }
            catch (Exception)
            {
                sFirmwareVer = null;
            }
            // Everything from the 18 fixed counters to adding the group runs in one try block. An
            // exception while reading any counter drops the whole "Functional Statistics Count"
            // group, and the following groups are still attempted.
            try
            {
                // The values are copied as strings when the group is built and are not linked to
                // nStatData afterwards. The False RSSI row shows "NA" when the value equals
                // ToolGlobals.strFFHex. A null falseRSSIDetected throws on Equals, which drops the
                // group.
                IList<FunctionalStatisticsCount> lstStatsCount = new List<FunctionalStatisticsCount>
                        {
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Rescue Mode Entry" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.rescueModeEntryCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Extended Rescue Mode Entry" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.eRMEntryCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Partial Link Recovery" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.partialLinkRecoveryCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Mesh Restructuring Count" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.meshOptimizationCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Partial Link Recovery Fail" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.partialLinkRecoveryFailCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Slot allocation on device failure" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.slotAllocationFailCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Mesh Restructuring Fail" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.meshOptimizationFailCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Watch Dog Reset" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.watchDogResetCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Mesh Formation" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.commissioningModeCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Interference Entry" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.walkieTalkieEntryCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Interference Detection" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.walkieTalkieDetectionCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Panel Commands to Device" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.panelCommands,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Direct Memory Access Transfer Retry" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.dMATransferFailCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Jamming Detection" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.jammingCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "End to End Retry" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.retryCount,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Device Messages to Gateway" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.dataPacketsRecieved,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "False RSSI Detection" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.falseRSSIDetected.Equals(ToolGlobals.strFFHex)?"NA": WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.falseRSSIDetected,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                            new FunctionalStatisticsCount(){FunctionalStatisticsCount_PropertyName = "Slot Time Exceeded" ,FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.slotTimeExceeded,FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip = ""},
                        };

                // The Brazil region always gets the two power-fail counters, whatever the firmware
                // version. Other regions get them only on firmware 3.0 or later, which also adds
                // the RF, SLC and hardware version rows.
                if (WirelessPlugin.WirelessPlugin.GetActiveRegionCode() == (int)ToolGlobals.RegionCode.BRAZIL)
                {
                    // The region test comes first, so a Brazil gateway never gets the RF, SLC and
                    // Hardware Version rows, even on firmware 3.0 or later.
                    lstStatsCount.Add(new FunctionalStatisticsCount() { FunctionalStatisticsCount_PropertyName = "Power Fail Recovery", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.powerFailRecoveryCount, FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE, FunctionalStatisticsCount_PropertyTooltip = "" });
                    lstStatsCount.Add(new FunctionalStatisticsCount() { FunctionalStatisticsCount_PropertyName = "Power Fail Detection", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.powerFailDetectionCount, FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE, FunctionalStatisticsCount_PropertyTooltip = "" });
                }
                else if (sFirmwareVer != null && sFirmwareVer.CompareTo(new Version("3.0")) >= 0)
                {
                    lstStatsCount.Add(new FunctionalStatisticsCount() { FunctionalStatisticsCount_PropertyName = "Power Fail Recovery", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.powerFailRecoveryCount, FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE, FunctionalStatisticsCount_PropertyTooltip = "" });
                    lstStatsCount.Add(new FunctionalStatisticsCount() { FunctionalStatisticsCount_PropertyName = "Power Fail Detection", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.powerFailDetectionCount, FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE, FunctionalStatisticsCount_PropertyTooltip = "" });
                    // This row shows nStatData.sofwareVersion even when the gate above used the
                    // communicator node's strSoftwareVersion.
                    lstStatsCount.Add(new FunctionalStatisticsCount() { FunctionalStatisticsCount_PropertyName = "RF Version", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sofwareVersion, FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE, FunctionalStatisticsCount_PropertyTooltip = "" });
                    lstStatsCount.Add(new FunctionalStatisticsCount() { FunctionalStatisticsCount_PropertyName = "SLC Version", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.SLCVersion, FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE, FunctionalStatisticsCount_PropertyTooltip = "" });
                    lstStatsCount.Add(new FunctionalStatisticsCount() { FunctionalStatisticsCount_PropertyName = "Hardware Version", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.HWVersion, FunctionalStatisticsCount_PropertyValidationError = NetworkStatsValidationError.NONE, FunctionalStatisticsCount_PropertyTooltip = "" });
                }
                // Rows appear in the order they were added: the 18 fixed counters, then any region
                // or firmware extras.
                var attFunctionalCount = new FunctionalStatisticsCountControl { Source = lstStatsCount };
                NetworkStatGroups.Add(new NetworkStatGroup { Header = "Functional Statistics Count", Content = attFunctionalCount });
            }
            catch
            {

            }

            // Multiple gateway and FAB
            try
            {
                // Ten fixed rows are built from lstMGWSTATS[0], and neighbour rows follow. An
                // exception from any row, for example a null entry at index 0, drops the whole
                // "Network Sync Info" group.
                var lstNetworkInfo = new List<NetworkSyncInformation>();
                // Only the first entry of lstMGWSTATS describes this gateway. A null or empty list
                // leaves every row in this block blank instead of throwing.
                lstNetworkInfo.Add(new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "Multiple gateway Collection Time", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count > 0 ? WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].MGWstatsDateTime != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].MGWstatsDateTime.ToString() != string.Empty ? WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].MGWstatsDateTime.ToString() : string.Empty : string.Empty , NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" });

                // Unlike the collection time row, this one folds all four conditions into a single
                // && chain before the ternary. A null or empty masterNetworkID gives an empty
                // cell.
                lstNetworkInfo.Add(new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "Network ID", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count > 0 && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].masterNetworkID != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].masterNetworkID.ToString() != string.Empty ? WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].masterNetworkID.ToString() : string.Empty, NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" });

                // The synchronization status is copied without a null or empty check, so whatever
                // text entry 0 holds is shown.
                lstNetworkInfo.Add(new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "Synchronization Status", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count > 0 ? WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].synchronizationStatus : string.Empty, NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" });

                // The conditional operator nests to the right. When the list has entries, the
                // boolean picks "TRUE" or "FALSE". Otherwise the cell is empty. The same pattern
                // repeats for the fault rows below.
                lstNetworkInfo.Add(new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "Circular Hop Fault", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count > 0 ? WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].circularHopFault ? "TRUE" : "FALSE" : string.Empty, NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" });

                lstNetworkInfo.Add(new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "Linear Hop Fault", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count > 0 ? WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].linear_Hop_GREATER_255 ? "TRUE" : "FALSE" : string.Empty, NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" });

                lstNetworkInfo.Add(new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "Max Neighbours detected Fault", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count > 0 ? WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].neighbor_3 ? "TRUE" : "FALSE" : string.Empty, NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" });

                lstNetworkInfo.Add(new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "Parent Mismatch", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count > 0 ? WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].parentMismatch ? "TRUE" : "FALSE" : string.Empty, NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" });

                lstNetworkInfo.Add(new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "Pattern Clash", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count > 0 ? WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].patternClash ? "TRUE" : "FALSE" : string.Empty, NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" });

                lstNetworkInfo.Add(new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "Seed Clash", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count > 0 ? WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].seedClash ? "TRUE" : "FALSE" : string.Empty, NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" });

                lstNetworkInfo.Add(new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "Clock Drift Fault", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count > 0 ? WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[0].timeDiff_More_3s ? "TRUE" : "FALSE" : string.Empty, NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" });

                // lstNetworkInformation is the same list as lstNetworkInfo, so the neighbour rows
                // below are appended after the fixed rows.
                IList<NetworkSyncInformation> lstNetworkInformation = lstNetworkInfo;
                // Entries from index 1 onward are shown as detected neighbours, numbered from 1.
                // With three entries, "Detected Neighbor 1:" and "Detected Neighbor 2:" are added.
                // Each neighbour's sub-rows are indented with leading spaces.
                if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count > 1)
                {
                    // Each neighbour adds four rows: a header, Network ID, Local Fault and Global
                    // Fault. For example, a list of three entries gives 10 fixed rows plus 2 × 4 =
                    // 18 rows.
                    for (int i = 1; i < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS.Count; i++)
                    {
                        NetworkSyncInformation objNetworkSyncInformation1 = new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "Detected Neighbor " + i.ToString() + ":", NetworkSyncInformation_PropertyValue = string.Empty, NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" };
                        lstNetworkInformation.Add(objNetworkSyncInformation1);

                        // Unlike the entry 0 rows, neighbour values are read without null checks.
                        // A null neighbour entry throws and drops the whole group.
                        NetworkSyncInformation objNetworkSyncInformation2 = new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "    Network ID", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[i].masterNetworkID, NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" };
                        lstNetworkInformation.Add(objNetworkSyncInformation2);


                        NetworkSyncInformation objNetworkSyncInformation4 = new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "    Local Fault", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[i].localFault ? "TRUE" : "FALSE", NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" };
                        lstNetworkInformation.Add(objNetworkSyncInformation4);

                        NetworkSyncInformation objNetworkSyncInformation5 = new NetworkSyncInformation() { NetworkSyncInformation_PropertyName = "    Global Fault", NetworkSyncInformation_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstMGWSTATS[i].globalFault ? "TRUE" : "FALSE", NetworkSyncInformation_PropertyValidationError = NetworkStatsValidationError.NONE, NetworkSyncInformation_PropertyTooltip = "" };
                        lstNetworkInformation.Add(objNetworkSyncInformation5);
                    }
                }


                // The control receives the combined list, which is the same object as
                // lstNetworkInfo.
                var attNetworkSyncInfo = new NetworkSyncInformationControl { Source = lstNetworkInformation };
                NetworkStatGroups.Add(new NetworkStatGroup { Header = "Network Sync Info", Content = attNetworkSyncInfo });
            }
            catch (Exception) { }

            // M2M
            try
            {
                // The mesh-to-mesh section is built only for firmware 3.0 or later.
                if (sFirmwareVer != null && sFirmwareVer.CompareTo(new Version("3.0")) >= 0)
                {
                    // Convert.ToInt16 returns 0 for a null string, so a missing sync value gives 0
                    // and the row shows "Disabled".
                    string strMmsync = string.Empty;

                    // Convert.ToInt16 throws on a non-numeric or out-of-range string. That
                    // exception is caught by the outer catch, and the rest of this section is
                    // skipped.
                    int mm2mSync = Convert.ToInt16(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.mesh2MeshSyncTrouble);

                    // Only I_MESH2MESH_SYNC_ENABLE shows "Enabled". The disable code and every
                    // other value show "Disabled".
                    if (mm2mSync == I_MESH2MESH_SYNC_ENABLE)
                    { strMmsync = "Enabled"; }
                    else if (mm2mSync == I_MESH2MESH_SYNC_DISABLE)
                    { strMmsync = "Disabled";}
                    else
                    { strMmsync = "Disabled";}

                    // A numeric cast to an enum does not check the value. The switch below turns
                    // any value that is not a named member into MESH2MESH_NU.
                    Mesh2MeshNetworkType networkOwnType = (Mesh2MeshNetworkType)Convert.ToInt16(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOwnType);

                    try
                    {
                        switch (networkOwnType)
                        {
                            case Mesh2MeshNetworkType.MESH2MESH_OPTIMISED:
                                networkOwnType = Mesh2MeshNetworkType.MESH2MESH_OPTIMISED;
                                break;
                            case Mesh2MeshNetworkType.MESH2MESH_UNOPTIMISED:
                                networkOwnType = Mesh2MeshNetworkType.MESH2MESH_UNOPTIMISED;
                                break;
                            case Mesh2MeshNetworkType.MESH2MESH_SINGLE:
                                networkOwnType = Mesh2MeshNetworkType.MESH2MESH_SINGLE;
                                break;
                            case Mesh2MeshNetworkType.MESH2MESH_NU:
                                networkOwnType = Mesh2MeshNetworkType.MESH2MESH_NU;
                                break;
                            default:
                                networkOwnType = Mesh2MeshNetworkType.MESH2MESH_NU;
                                break;
                        }
                    }
                    catch
                    {
                        // Returning here ends UpdateStatGrouping entirely, so the noise floor,
                        // node, battery and summary groups would not be built.
                        return;
                    }

                    // As with the network type, an unknown reason code is folded into
                    // MESH2MESH_NET_NU. That value hides the "Last Mesh to Mesh Sync Lost Reason"
                    // row further down.
                    M2MLastSyncLostReason m2MLastSyncLostReason = (M2MLastSyncLostReason)Convert.ToInt16(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.mesh2MeshLastSyncLostReason);
                    switch (m2MLastSyncLostReason)
                    {
                        case M2MLastSyncLostReason.MESH2MESH_NET_SIGNAL:
                            m2MLastSyncLostReason = M2MLastSyncLostReason.MESH2MESH_NET_SIGNAL;
                            break;
                        case M2MLastSyncLostReason.MESH2MESH_NET_TIMING:
                            m2MLastSyncLostReason = M2MLastSyncLostReason.MESH2MESH_NET_TIMING;
                            break;
                        case M2MLastSyncLostReason.MESH2MESH_NET_MASTER_BCN_CHAIN:
                            m2MLastSyncLostReason = M2MLastSyncLostReason.MESH2MESH_NET_MASTER_BCN_CHAIN;
                            break;
                        case M2MLastSyncLostReason.MESH2MESH_NET_NU:
                            m2MLastSyncLostReason = M2MLastSyncLostReason.MESH2MESH_NET_NU;
                            break;
                        default:
                            m2MLastSyncLostReason = M2MLastSyncLostReason.MESH2MESH_NET_NU;
                            break;
                    }


                    // A network ID of 0 means that overlap slot is empty, and its block is
                    // skipped. Convert.ToInt64 throws on text that is not a number, which abandons
                    // the whole section.
                    Int64[] iOverlapInfo = new Int64[I_MESH2MESH_NUMOF_OVERLAP_NET] { 
                Convert.ToInt64(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdOne),
                Convert.ToInt64(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdTwo),
                Convert.ToInt64(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdThree),
                Convert.ToInt64(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdFour) 
            };


                    // The list order is the display order: collection time and sync trouble, the
                    // Own Network block, the four overlap network blocks, up to three detail
                    // blocks, and the diagnostic rows.
                    List<MeshToMesh> lstMeshToMeshInfo = new List<MeshToMesh>();

                    // Leading spaces in the property names give the indented layout.
                    // MeshToMeshValidation finds the firmware rows by the exact text "
                    // Firmware Version", so that padding must not change.
                    lstMeshToMeshInfo.Add(new MeshToMesh()
                    {
                        MeshToMesh_PropertyName = "Mesh to Mesh Sync Collection Time",
                        MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.MGW_M2MstatsDateTime.ToString() == string.Empty ? string.Empty : WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.MGW_M2MstatsDateTime.ToString()
                    }
                    );

                    // Shows the text chosen from mesh2MeshSyncTrouble above.
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "Mesh to Mesh Sync Trouble", MeshToMesh_PropertyValue = strMmsync });
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "Own Network", MeshToMesh_PropertyValue = "" });
                    // The own-network values are copied as strings without parsing, so the text
                    // passes through unchanged.
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Own Network ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOwnId });
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Network Type", MeshToMesh_PropertyValue = ToolGlobals.GetEnumDescription(networkOwnType) });
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Hop Level", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOwnHopLevel });
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh to Mesh Slot Number", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOwnMesh2MeshSlotNum });
                    // Trouble information goes into MeshToMesh_TroubleInfoErrorDescription, not
                    // into PropertyValue.
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "    Trouble Information", MeshToMesh_TroubleInfoErrorDescription = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.troubleInfoOwnErrorMesg });
                    // This row matches the label MeshToMeshValidation searches for, so the own
                    // network's firmware is version-checked along with the overlap networks.
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Firmware Version", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOwnFirmwareVer });
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOwnMeshId });
                    // The OEM code goes from text to Int16 to FireBrand to its description. For
                    // example, "140" shows the NOTIFIER description, and null or "0" shows
                    // GENERAL. Non-numeric or out-of-range text throws and abandons the section.
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     OEM ID", MeshToMesh_PropertyValue = ToolGlobals.GetEnumDescription(getFireBrand(Convert.ToInt16(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOwnOEMId))) });
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Master Network ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOwnMasterNetId });
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Parent Network ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOwnParentNetId });




                    // A header row with an empty value. The overlap blocks that follow may add
                    // nothing if all four IDs are zero.
                    lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "Overlapping Networks", MeshToMesh_PropertyValue = "" });

                    // The label number follows the index, not the count of networks shown. If only
                    // networkIdThree is non-zero, the display shows "Network 3:" alone. Each block
                    // shown adds six rows.
                    if (iOverlapInfo[0] != 0)
                    {
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "Network 1:", MeshToMesh_PropertyValue = "" });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Network ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdOne });
                        // Each overlap block's firmware row uses the exact padded label, so
                        // MeshToMeshValidation checks it.
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Firmware Version", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkFirmwareVerOne });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkMeshIdOne });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh Brand (OEM ID)", MeshToMesh_PropertyValue = ToolGlobals.GetEnumDescription(getFireBrand(Convert.ToInt16(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOEMIdOne))) });
                        // Like the own-network trouble row, the message goes into the trouble-info
                        // error field, and PropertyValue is left unset.
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Trouble Information", MeshToMesh_TroubleInfoErrorDescription = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.troubleInfoOneErrorMesg });
                    }
                    if (iOverlapInfo[1] != 0)
                    {
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "Network 2:", MeshToMesh_PropertyValue = "" });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Network ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdTwo });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Firmware Version", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkFirmwareVerTwo });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkMeshIdTwo });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh Brand (OEM ID)", MeshToMesh_PropertyValue = ToolGlobals.GetEnumDescription(getFireBrand(Convert.ToInt16(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOEMIdTwo))) });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Trouble Information", MeshToMesh_TroubleInfoErrorDescription = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.troubleInfoTwoErrorMesg });
                    }
                    if (iOverlapInfo[2] != 0)
                    {
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "Network 3:", MeshToMesh_PropertyValue = "" });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Network ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdThree });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Firmware Version", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkFirmwareVerThree });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkMeshIdThree });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh Brand (OEM ID)", MeshToMesh_PropertyValue = ToolGlobals.GetEnumDescription(getFireBrand(Convert.ToInt16(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOEMIdThree))) });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Trouble Information", MeshToMesh_TroubleInfoErrorDescription = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.troubleInfoThreeErrorMesg });
                    }
                    if (iOverlapInfo[3] != 0)
                    {
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "Network 4:", MeshToMesh_PropertyValue = "" });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Network ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdFour });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Firmware Version", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkFirmwareVerFour });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh ID", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkMeshIdFour });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh Brand (OEM ID)", MeshToMesh_PropertyValue = ToolGlobals.GetEnumDescription(getFireBrand(Convert.ToInt16(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkOEMIdFour))) });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Trouble Information", MeshToMesh_TroubleInfoErrorDescription = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.troubleInfoFourErrorMesg });
                    }
                    // long.Parse throws on null, empty or non-numeric text, and that ends the
                    // section through the outer catch.
                    if (long.Parse(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdOverlap1) != 0)
                    {
                        // The detail blocks are controlled by networkIdOverlap1 to
                        // networkIdOverlap3, separately from networkIdOne to networkIdFour above,
                        // and there are only three of them. Each block shown adds eight rows.
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "Details About Overlapping Network 1:", MeshToMesh_PropertyValue = "" });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Network ID for Network 1:", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdOverlap1 });
                        // Each address value is the device-type prefix field followed by the SLC
                        // address. MeshToMeshValidation compares these combined strings, and it
                        // treats prefix + "0" as "no address".
                        objAddr = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 1 from Network 1:", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_1 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev1_FrmNet_Overlap1 };
                        lstMeshToMeshInfo.Add(objAddr);
                        objAddrOwn = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 1 from Own Network", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_Own1 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev1_FrmOwn_Overlap1 };
                        lstMeshToMeshInfo.Add(objAddrOwn);
                        // These objects are kept in fields so that MeshToMeshValidation can set
                        // error text on the same rows that are already in the list.
                        objAddrRssi = new MeshToMesh() { MeshToMesh_PropertyName = "     RSSI Level of Overlapping Device Pair 1", MeshToMesh_RssiInfoErrorDescription = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.rssiOverlap1ErrorMesg };
                        // Only the RSSI row of pair 1 is kept in a field. The RSSI row of pair 2
                        // below is added anonymously and is not passed to validation.
                        lstMeshToMeshInfo.Add(objAddrRssi);
                        objAddrDev2 = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 2 from Network 1:", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_1 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev2_FrmNet_Overlap1 };
                        lstMeshToMeshInfo.Add(objAddrDev2);
                        objAddrDev2Own = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 2 from Own Network ", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_Own1 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev2_FrmOwn_Overlap1 };
                        lstMeshToMeshInfo.Add(objAddrDev2Own);
                        // The pair 2 RSSI message comes from rssiOverlap2ErrorMesg. Each detail
                        // block uses two consecutive RSSI messages: 1 and 2, 3 and 4, then 5 and
                        // 6.
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     RSSI Level of Overlapping Device Pair 2", MeshToMesh_RssiInfoErrorDescription = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.rssiOverlap2ErrorMesg });
                    }
                    // Evaluated whether or not block 1 was shown, so a bad networkIdOverlap2
                    // abandons the section even when block 1 was fine.
                    if (long.Parse(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdOverlap2) != 0)
                    {
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "Details About Overlapping Network 2:", MeshToMesh_PropertyValue = "" });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Network ID for Network 2:", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdOverlap2 });
                        // These fields belong to detail block 2 and pair up for validation as
                        // objAddr2 with objAddrDev2_2, and objAddrOwn2 with objAddrDev2Own2.
                        objAddr2 = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 1 from Network 2:", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_2 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev1_FrmNet_Overlap2 };
                        lstMeshToMeshInfo.Add(objAddr2);
                        objAddrOwn2 = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 1 from Own Network", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_Own2 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev1_FrmOwn_Overlap2 };
                        lstMeshToMeshInfo.Add(objAddrOwn2);
                        // Block 2's pair 1 RSSI row takes rssiOverlap3ErrorMesg, following the
                        // two-messages-per-block numbering.
                        objAddrRssi2 = new MeshToMesh() { MeshToMesh_PropertyName = "     RSSI Level of Overlapping Device Pair 1", MeshToMesh_RssiInfoErrorDescription = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.rssiOverlap3ErrorMesg };
                        lstMeshToMeshInfo.Add(objAddrRssi2);
                        objAddrDev2_2 = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 2 from Network 2:", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_2 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev2_FrmNet_Overlap2 };
                        lstMeshToMeshInfo.Add(objAddrDev2_2);
                        objAddrDev2Own2 = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 2 from Own Network ", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_Own2 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev2_FrmOwn_Overlap2 };
                        lstMeshToMeshInfo.Add(objAddrDev2Own2);
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     RSSI Level of Overlapping Device Pair 2", MeshToMesh_RssiInfoErrorDescription = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.rssiOverlap4ErrorMesg });
                    }
                    // The last detail block. No fourth block exists even though four overlap IDs
                    // are converted above.
                    if (long.Parse(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdOverlap3) != 0)
                    {
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "Details About Overlapping Network 3:", MeshToMesh_PropertyValue = "" });
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     Network ID for Network 3:", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.networkIdOverlap3 });
                        // These fields belong to detail block 3 and pair up for validation as
                        // objAddr3 with objAddrDev2_3, and objAddrOwn3 with objAddrDev2Own3.
                        objAddr3 = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 1 from Network 3:", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_3 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev1_FrmNet_Overlap3 };
                        lstMeshToMeshInfo.Add(objAddr3);
                        objAddrOwn3 = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 1 from Own Network", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_Own3 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev1_FrmOwn_Overlap3 };
                        lstMeshToMeshInfo.Add(objAddrOwn3);
                        objAddrRssi3 = new MeshToMesh() { MeshToMesh_PropertyName = "     RSSI Level of Overlapping Device Pair 1", MeshToMesh_RssiInfoErrorDescription = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.rssiOverlap5ErrorMesg };
                        lstMeshToMeshInfo.Add(objAddrRssi3);
                        objAddrDev2_3 = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 2 from Network 3:", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_3 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev2_FrmNet_Overlap3 };
                        lstMeshToMeshInfo.Add(objAddrDev2_3);
                        objAddrDev2Own3 = new MeshToMesh() { MeshToMesh_PropertyName = "     SLC Addr of Overlapping Device 2 from Own Network ", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_Own3 + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.sLCAddr_Dev2_FrmOwn_Overlap3 };
                        lstMeshToMeshInfo.Add(objAddrDev2Own3);
                        lstMeshToMeshInfo.Add(new MeshToMesh() { MeshToMesh_PropertyName = "     RSSI Level of Overlapping Device Pair 2", MeshToMesh_RssiInfoErrorDescription = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.rssiOverlap6ErrorMesg });
                    }


                    // objMeshToMeshInfo is reused for each diagnostic row. Each Add stores the
                    // current object before the variable is pointed at a new one, so the rows stay
                    // distinct.
                    var objMeshToMeshInfo = new MeshToMesh() { MeshToMesh_PropertyName = "Diagnostic Information :", MeshToMesh_PropertyValue = "" };
                    lstMeshToMeshInfo.Add(objMeshToMeshInfo);

                    // The lost count is shown as raw text whether or not a reason row follows.
                    objMeshToMeshInfo = new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh to Mesh Sync Lost Count", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.mesh2MeshSyncLostCnt };
                    lstMeshToMeshInfo.Add(objMeshToMeshInfo);

                    // After the earlier switch, any unknown reason code has become
                    // MESH2MESH_NET_NU, so only the three named reasons produce a row.
                    if (m2MLastSyncLostReason != M2MLastSyncLostReason.MESH2MESH_NET_NU)
                    {
                        objMeshToMeshInfo = new MeshToMesh() { MeshToMesh_PropertyName = "     Last Mesh to Mesh Sync Lost Reason", MeshToMesh_PropertyValue = ToolGlobals.GetEnumDescription(m2MLastSyncLostReason) };
                        lstMeshToMeshInfo.Add(objMeshToMeshInfo);
                    }


                    // The two counters are copied as text and appear after the reason row, or
                    // straight after the lost count when the reason is hidden.
                    objMeshToMeshInfo = new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh to Mesh Time Sync Message Packet Retry Count", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.mesh2MeshTimeSyncRetryCnt };
                    lstMeshToMeshInfo.Add(objMeshToMeshInfo);
                    objMeshToMeshInfo = new MeshToMesh() { MeshToMesh_PropertyName = "     Mesh to Mesh Time Sync Algo Sequence Run Counter", MeshToMesh_PropertyValue = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.mesh2MeshTimeSyncAlgoRunCnt };
                    lstMeshToMeshInfo.Add(objMeshToMeshInfo);



                    // Validation runs after the list is complete, because it scans every firmware
                    // row in the list. Fields that were never assigned are passed as null and are
                    // skipped.
                    MeshToMeshValidation(objAddr, objAddrDev2, objAddrOwn, objAddrDev2Own, objAddr2, objAddrDev2_2, objAddrOwn2, objAddrDev2Own2, objAddr3, objAddrDev2_3, objAddrOwn3, objAddrDev2Own3, objAddrRssi, objAddrRssi2, objAddrRssi3, lstMeshToMeshInfo);

                    // The group is added only after validation, so the rows it receives already
                    // carry any error text.
                    var attMeshToMeshInfo = new MeshToMeshControl();
                    attMeshToMeshInfo.Source = lstMeshToMeshInfo;
                    // Reached only when sFirmwareVer is 3.0 or later and no conversion threw. In
                    // every other case, no "Mesh to Mesh Info" group exists.
                    NetworkStatGroups.Add(new NetworkStatGroup { Header = "Mesh to Mesh Info", Content = attMeshToMeshInfo });
                }
            }
            catch (Exception) { }


            try
            {
                // Four rows, each passed through ToolGlobals.GetNoiseFloorStringValue, which
                // supplies the displayed text. This group does not depend on firmware version. An
                // exception in any row drops only the Noise Floor group.
                IList<NoiseFloor> lstNoiseFloor = new List<NoiseFloor> {
                            new NoiseFloor(){NoiseFloor_PropertyName = "Present Noise Floor" ,NoiseFloor_PropertyValue_DividedBy2_WithNegativeNumber_OrNA = WirelessPlugin.ToolGlobals.GetNoiseFloorStringValue(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.presentNoiseFloor) ,NoiseFloor_PropertyValidationError = NetworkStatsValidationError.NONE,NoiseFloor_PropertyTooltip = ""},
                            new NoiseFloor(){NoiseFloor_PropertyName = "Minimum Noise Floor" ,NoiseFloor_PropertyValue_DividedBy2_WithNegativeNumber_OrNA = WirelessPlugin.ToolGlobals.GetNoiseFloorStringValue(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.minNoiseFloor) ,NoiseFloor_PropertyValidationError = NetworkStatsValidationError.NONE,NoiseFloor_PropertyTooltip = ""},
                            new NoiseFloor(){NoiseFloor_PropertyName = "Maximum Noise Floor" ,NoiseFloor_PropertyValue_DividedBy2_WithNegativeNumber_OrNA = WirelessPlugin.ToolGlobals.GetNoiseFloorStringValue(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.maxNoiseFloor),NoiseFloor_PropertyValidationError = NetworkStatsValidationError.NONE,NoiseFloor_PropertyTooltip = ""},
                            new NoiseFloor(){NoiseFloor_PropertyName = "RSSI Threshold" ,NoiseFloor_PropertyValue_DividedBy2_WithNegativeNumber_OrNA = WirelessPlugin.ToolGlobals.GetNoiseFloorStringValue(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.pHY_THRESOLD) ,NoiseFloor_PropertyValidationError = NetworkStatsValidationError.NONE,NoiseFloor_PropertyTooltip = ""},
                        };


                var attNoiseFloor = new NoiseFloorControl { Source = lstNoiseFloor };
                NetworkStatGroups.Add(new NetworkStatGroup { Header = "Noise Floor", Content = attNoiseFloor });
            }
            catch
            {

            }

            #endregion

            #region Properties from childs

            try
            {
                // Builds one row per gateway child in lstGatewayChilds order, then the "Next
                // Available Slot" row. A null child list throws and drops the whole Node Info
                // group.
                var lstAddressChild = new List<NodeInformation>();


                // Gateway children are looked up with parent slot "50", which is the slot the
                // other helpers treat as the gateway itself.
                for (int iChilds = 0; iChilds < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstGatewayChilds.Count; iChilds++)
                {
                    // SlNo and the "Child N" label are 1-based: the child at index 0 becomes SlNo
                    // 1 and "Child 1".
                    NodeInformation objNodeInfo = new NodeInformation()
                    {
                        SlNo = iChilds + 1,
                        NodeInformation_PropertyNodeName = "Child " + (iChilds + 1).ToString(),
                        NodeInformation_PropertySlotNumber = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstGatewayChilds[iChilds],
                        NodeInformation_PropertySignalStrength = WirelessPlugin.ToolGlobals.GetSignalStrengthString(GetRSSIBetweenParentAndChild("50", WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstGatewayChilds[iChilds])),
                        NodeInformation_PropertyValidationError = NetworkStatsValidationError.NONE,
                        NodeInformation_PropertyTooltip = ""
                    };

                    // The bare address is looked up first. The prefix is added only after the "NA"
                    // test below, so an unknown slot shows plain "NA" and not a prefix followed by
                    // "NA".
                    objNodeInfo.NodeInformation_PropertySLCAddress = GetSLCBySlot(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstGatewayChilds[iChilds]);

                    // The prefix and the sort key are set only when the slot resolved to an
                    // address. Rows showing "NA" keep SortableSLC at its default value.
                    if (!objNodeInfo.NodeInformation_PropertySLCAddress.Equals("NA"))
                    {
                        NodeType NodeDataType;
                        // The unprefixed address is kept for the sort key. For example, a detector
                        // in slot "7" at address "12" displays "D12" and sorts as 1012.
                        string strSlcAddress = objNodeInfo.NodeInformation_PropertySLCAddress;

                        // GetSLCPrefixOfNodeBySlotNumber also returns the node type through the
                        // out parameter, and the next line uses that type to pick the module or
                        // detector offset.
                        objNodeInfo.NodeInformation_PropertySLCAddress = GetSLCPrefixOfNodeBySlotNumber(objNodeInfo.NodeInformation_PropertySlotNumber, out NodeDataType) + objNodeInfo.NodeInformation_PropertySLCAddress;
                        objNodeInfo.SortableSLC = GetSortableSLC(strSlcAddress, NodeDataType);

                    }


                    // int.Parse throws on a non-numeric slot. That exception is caught by the
                    // outer catch, which drops the whole Node Info group, not just this row.
                    objNodeInfo.SortableSlotNumber = int.Parse(objNodeInfo.NodeInformation_PropertySlotNumber);

                    // Rows are added in child order. Any re-sorting by SortableSlotNumber or
                    // SortableSLC is left to the control.
                    lstAddressChild.Add(objNodeInfo);

                }

                // The "Next Available Slot" row has its own try block. If it fails, only this row
                // is missing and the child rows are still shown.
                try
                {
                    // This row has no SlNo, unlike the child rows. Its slot comes from
                    // nStatData.nextAvailableSlot and is resolved the same way as a child's.
                    NodeInformation objSlot = new NodeInformation();
                    objSlot.NodeInformation_PropertyNodeName = "Next Available Slot";
                    objSlot.NodeInformation_PropertySlotNumber = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.nextAvailableSlot;
                    objSlot.NodeInformation_PropertySignalStrength =
                    WirelessPlugin.ToolGlobals.GetSignalStrengthString(GetRSSIBetweenParentAndChild("50", WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.nextAvailableSlot));
                    objSlot.NodeInformation_PropertyValidationError = NetworkStatsValidationError.NONE;
                    objSlot.NodeInformation_PropertyTooltip = "";
                    objSlot.NodeInformation_PropertySLCAddress = GetSLCBySlot(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.nextAvailableSlot);
                    // The same "NA" test as for child rows: the prefix and sort key are added only
                    // when the slot resolved to an address.
                    if (!objSlot.NodeInformation_PropertySLCAddress.Equals("NA"))
                    {
                        NodeType NodeDataType;
                        string strSlcAddress = objSlot.NodeInformation_PropertySLCAddress;
                        objSlot.NodeInformation_PropertySLCAddress = GetSLCPrefixOfNodeBySlotNumber(objSlot.NodeInformation_PropertySlotNumber, out NodeDataType) + objSlot.NodeInformation_PropertySLCAddress;
                        objSlot.SortableSLC = GetSortableSLC(strSlcAddress, NodeDataType);
                    }
                    objSlot.SortableSlotNumber = int.Parse(objSlot.NodeInformation_PropertySlotNumber);
                    lstAddressChild.Add(objSlot);
                }
                catch
                {

                }



                // The control receives the children and, if it built, the next-slot row after
                // them.
                var attNodeInfo = new NodeInformationControl { Source = lstAddressChild };
                NetworkStatGroups.Add(new NetworkStatGroup { Header = "Node Info", Content = attNodeInfo });
            }
            catch
            {

            }


            #endregion

            #region Battery details Of devices
            try
            {
                // One row per device in lstDeviceStatistics order, built in a single try block.
                // One bad record, such as an unparseable voltage, drops the entire "Devices
                // Battery" group, unlike the per-device handling in the summary.
                IList<DevicesBatteryStatus> lstBatteryValue = new List<DevicesBatteryStatus>();
                string strVoltageVCC = string.Empty;
                for (int iCountVccVoltage = 0; iCountVccVoltage < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count; iCountVccVoltage++)
                {

                    // overallBatteryVCC is divided by 1000 and rounded to two decimals. For
                    // example, "3012" becomes "3.01". A result of "0" is shown as "NA".
                    // double.Parse uses the current culture, and a bad value throws and drops the
                    // whole battery group.
                    strVoltageVCC = (Math.Round(double.Parse(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountVccVoltage].overallBatteryVCC) / 1000, 2)).ToString();
                    // A fresh list for each device holds the zero-based indices of absent
                    // batteries. AddBatteryMissingInfo later turns them into text.
                    List<int> missingBatteries = new List<int>();
                    // A batteryLevelIndication entry of "0" marks that battery as absent. Indices
                    // are zero-based here and are shown as 1-based later. Mains-powered types skip
                    // this check, so they never report missing batteries.
                    if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountVccVoltage].deviceType != NodeType.M_nodeRelayAC //mains powered. no battery ios
                        && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountVccVoltage].deviceType != NodeType.DOUBLE_SPLIT) //mains powered. no battery ios
                    {
                        // A null batteryLevelIndication throws on Length and drops the whole
                        // battery group.
                        for (int j = 0; j < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountVccVoltage].batteryLevelIndication.Length; j++)
                        {
                            if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountVccVoltage].batteryLevelIndication[j].Equals("0")) // "0"- absent battery
                                missingBatteries.Add(j);
                        }
                    }
                    // The label joins "Device - ", the type prefix and the SLC address. For
                    // example, a module at address 12 gives "Device - M12". SortableSLC uses the
                    // same type, so it gives 2012.
                    DevicesBatteryStatus objDevicesBatteryStatus = new DevicesBatteryStatus()
                    {
                        DevicesBatteryStatus_PropertyName = "Device - " + GetTypePrefix(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountVccVoltage].deviceType) + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountVccVoltage].deviceSLCAddress,
                        SortableSLC = GetSortableSLC(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountVccVoltage].deviceSLCAddress, WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountVccVoltage].deviceType),
                        DevicesBatteryStatus_PropertyValue = strVoltageVCC.Equals("0") ? "NA" : strVoltageVCC + " V",
                        DevicesBatteryStatus_MissingBatteriesNumbers = missingBatteries,
                        DevicesBatteryStatus_PropertyValidationError = NetworkStatsValidationError.NONE,
                        DevicesBatteryStatus_PropertyTooltip = ""
                    };

                    // Mains-powered types always show "NA", even when a voltage was reported.
                    if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountVccVoltage].deviceType == NodeType.M_nodeRelayAC || WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountVccVoltage].deviceType == NodeType.DOUBLE_SPLIT)
                    {
                        // mains powered, no battery info.
                        objDevicesBatteryStatus.DevicesBatteryStatus_PropertyValue = "NA";
                    }
                    // Runs after the voltage text is final. Mains types always have an empty
                    // missing list, so this call clears their description, tooltip and icon.
                    AddBatteryMissingInfo(objDevicesBatteryStatus);

                    lstBatteryValue.Add(objDevicesBatteryStatus);
                }

                var attDevicesBatteryStatus = new DevicesBatteryStatusControl { Source = lstBatteryValue };
                NetworkStatGroups.Add(new NetworkStatGroup { Header = "Devices Battery", Content = attDevicesBatteryStatus });
            }
            catch
            {

            }

            #endregion

            #region Device summary
            try
            {
                // Builds one summary row per device record. Unlike the battery group, each device
                // is wrapped separately, so one bad record only omits its own row.
                IList<DevicesSummary> lstDevicesSummary = new List<DevicesSummary>();
                for (int iCountDevices = 0; iCountDevices < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count; iCountDevices++)
                {
                    // Each device has its own try block, so a bad record skips only that device's
                    // summary row.
                    try
                    {
                        DevicesSummary objDevicesSummary = new DevicesSummary();

                        NodeType NodeDataType;
                        // The prefix comes from a lookup by the device's own slot, and the address
                        // comes straight from the record. If the slot lookup fails, the prefix is
                        // empty and the address is shown bare.
                        objDevicesSummary.DevicesSummary_PropertySLCNumberWithPrefix_OfDevice_OrNA = GetSLCPrefixOfNodeBySlotNumber(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].deviceSlotNumber, out NodeDataType) +
                        WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].deviceSLCAddress;

                        // The unprefixed address is kept separately for sorting and for views that
                        // need the bare number.
                        objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfDevice_255MeansNA = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].deviceSLCAddress;

                        // NodeDataType comes from the prefix lookup above. A failed lookup yields
                        // C_nodeUnDefined and therefore the 1000 offset.
                        objDevicesSummary.SortableSLC = GetSortableSLC(objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfDevice_255MeansNA, NodeDataType);
                                                
                        // A parent with an invalid slot number gets "NA" in every parent column,
                        // and its sort key is 9999.
                        if (ToolGlobals.IsAValidSlotNumber(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].parent1SlotNumber))
                        {
                            NodeType DeviceNode;
                            // Parent text is the prefix plus GetSLCBySlot. For example, parent
                            // slot "50" gives "M" plus the gateway's address. An unknown slot
                            // gives "" plus "NA", which the next check turns into "NA" for all
                            // three parent 1 fields.
                            objDevicesSummary.DevicesSummary_PropertySLCNumberWithPrefix_OfParent1_OrNA = GetSLCPrefixOfNodeBySlotNumber(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].parent1SlotNumber, out DeviceNode) + 
                            GetSLCBySlot(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].parent1SlotNumber);

                            // Any "NA" in the combined text, including the "NA" returned by
                            // GetSLCBySlot, turns the whole parent entry into "NA".
                            if (objDevicesSummary.DevicesSummary_PropertySLCNumberWithPrefix_OfParent1_OrNA.Contains("NA"))
                            {
                                objDevicesSummary.DevicesSummary_PropertySLCNumberWithPrefix_OfParent1_OrNA = "NA";
                                objDevicesSummary.DevicesSummary_PropertyRSSIWithParent1_NAIfNotValid = "NA";
                                objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent1_255MeansNA = "NA";
                            }
                            else
                            {
                                // A second lookup fetches the bare address for the unprefixed
                                // field. The parent RSSI comes from this device's own record with
                                // a minus sign and " dbm" added, for example "38" becomes "-38
                                // dbm".
                                objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent1_255MeansNA = GetSLCBySlot(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].parent1SlotNumber);
                                objDevicesSummary.DevicesSummary_PropertyRSSIWithParent1_NAIfNotValid = "-" + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].currentRSSIReceivedFromP1 + " dbm";
                            }

                            // When the parent fields were set to "NA", TryParse fails in
                            // GetSortableSLC and the sort key becomes 9999.
                            objDevicesSummary.SortableParent1SLC = GetSortableSLC(objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent1_255MeansNA, DeviceNode);
                        }
                        else
                        {
                            objDevicesSummary.DevicesSummary_PropertySLCNumberWithPrefix_OfParent1_OrNA = "NA";
                            objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent1_255MeansNA = "NA";
                            objDevicesSummary.DevicesSummary_PropertyRSSIWithParent1_NAIfNotValid = "NA";
                            // "NA" cannot be parsed as a number, so this always produces 9999,
                            // matching a parent that did resolve but had no usable address.
                            objDevicesSummary.SortableParent1SLC = GetSortableSLC(objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent1_255MeansNA, NodeType.C_nodeUnDefined);
                        }
                        // Parent 2 is handled exactly like parent 1, with its own out variable and
                        // currentRSSIReceivedFromP2.
                        if (ToolGlobals.IsAValidSlotNumber(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].parent2SlotNumber))
                        {
                            NodeType NodeDataTypeParent2;
                            objDevicesSummary.DevicesSummary_PropertySLCNumberWithPrefix_OfParent2_OrNA = GetSLCPrefixOfNodeBySlotNumber(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].parent2SlotNumber, out NodeDataTypeParent2) +
                            GetSLCBySlot(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].parent2SlotNumber);

                            if (objDevicesSummary.DevicesSummary_PropertySLCNumberWithPrefix_OfParent2_OrNA.Contains("NA"))
                            {
                                objDevicesSummary.DevicesSummary_PropertySLCNumberWithPrefix_OfParent2_OrNA = "NA";
                                objDevicesSummary.DevicesSummary_PropertyRSSIWithParent2_NAIfNotValid = "NA";
                                objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent2_255MeansNA = "NA";
                            }
                            else
                            {
                                objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent2_255MeansNA = GetSLCBySlot(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].parent2SlotNumber);
                                // Same formatting as parent 1: the raw P2 RSSI gets a minus sign
                                // and " dbm".
                                objDevicesSummary.DevicesSummary_PropertyRSSIWithParent2_NAIfNotValid = "-" + WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[iCountDevices].currentRSSIReceivedFromP2 + " dbm";
                            }

                            objDevicesSummary.SortableParent2SLC = GetSortableSLC(objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent2_255MeansNA, NodeDataTypeParent2);
                        }
                        else
                        {
                            objDevicesSummary.DevicesSummary_PropertySLCNumberWithPrefix_OfParent2_OrNA = "NA";
                            objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent2_255MeansNA = "NA";
                            objDevicesSummary.DevicesSummary_PropertyRSSIWithParent2_NAIfNotValid = "NA";
                            objDevicesSummary.SortableParent2SLC = GetSortableSLC(objDevicesSummary.DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent2_255MeansNA, NodeType.C_nodeUnDefined);
                        }
                        // Added only if every step above succeeded. A failure in the middle loses
                        // the whole row, including fields already filled.
                        lstDevicesSummary.Add(objDevicesSummary);
                    }
                    catch { }
                }

                // The list may be empty when every record failed or none exist. The group is still
                // added in that case.
                var attdevicesSummary = new DevicesSummaryControl { Source = lstDevicesSummary };
                NetworkStatGroups.Add(new NetworkStatGroup { Header = "Devices Summary", Content = attdevicesSummary });
            }
            catch
            {

            }
            #endregion
        }

        /// <summary>
        /// Adds error text to rows that are already in the list. Firmware rows below 3.0 are
        /// flagged and all other firmware rows are cleared. A firmware value that is empty or "0"
        /// is not checked. Each device pair is flagged when both SLC addresses are set and equal.
        /// Any exception, such as a malformed version string, stops the remaining checks silently.
        /// </summary>
        private void MeshToMeshValidation(MeshToMesh objAddr, MeshToMesh objAddrDev2, MeshToMesh objAddrOwn, MeshToMesh objAddrDev2Own, MeshToMesh objAddr2, MeshToMesh objAddrDev2_2, MeshToMesh objAddrOwn2, MeshToMesh objAddrDev2Own2, MeshToMesh objAddr3, MeshToMesh objAddrDev2_3, MeshToMesh objAddrOwn3, MeshToMesh objAddrDev2Own3, MeshToMesh objAddrRssi, MeshToMesh objAddrRssi2, MeshToMesh objAddrRssi3, IList<MeshToMesh> lstMeshToMeshInfo)
        {
            // The firmware checks run first. An exception there, such as "3" failing to parse as a
            // Version, skips every SLC pair check as well, because both share this one try block.
            try
            {
                #region Version validation for overlapping networks

                foreach (var item in lstMeshToMeshInfo)
                {
                    // The match is exact and includes the five leading spaces. A label with
                    // different padding is not checked, and any earlier error text on it stays as
                    // it was.
                    if (item.MeshToMesh_PropertyName == "     Firmware Version")
                    {
                        Version version = null;
                        // An empty value or "0" means no firmware was reported, so no version is
                        // built and the row's error is cleared.
                        if (!string.IsNullOrEmpty(item.MeshToMesh_PropertyValue) && item.MeshToMesh_PropertyValue != "0")
                        {
                            // Values such as "2.5" or "3.0.1" parse. A bare "3" or text with
                            // letters throws and ends all validation.
                            version = new Version(item.MeshToMesh_PropertyValue);
                        }

                        // For example, "2.9" is below "3.0" and gets the message, while "3.0" and
                        // "4.1" clear it. Empty and "0" leave version null and also clear it.
                        if (version != null && version.CompareTo(new Version("3.0")) < 0)
                        {
                            item.MeshToMesh_ErrorDescription = "Overlapping networks must be running 3.0 or higher for the Firmware version.";
                        }
                        else
                        {
                            item.MeshToMesh_ErrorDescription = null;
                        }
                    }
                }

                #endregion

                #region validate SLC addresses of overlap devices
                // A value equal to its prefix + "0" means no address was reported, and the pair is
                // then left unchecked. For example, with prefix "M", the values "M5" and "M5" are
                // flagged, while "M0" is not checked.
                if (objAddr != null && objAddrDev2 != null && (objAddr.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_1 + "0" && objAddrDev2.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_2 + "0"))
                {

                    // Ordinary string equality compares the prefixed values, so "M5" and "D5"
                    // count as different addresses.
                    if (objAddr.MeshToMesh_PropertyValue == objAddrDev2.MeshToMesh_PropertyValue)
                    {
                        objAddr.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Network 1 and the SLC Addr of Overlapping Device 2 from Network 2 have the same address.";
                        objAddrDev2.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Network 1 and the SLC Addr of Overlapping Device 2 from Network 2 have the same address.";
                    }
                    else
                    {
                        objAddr.MeshToMesh_ErrorDescription = null;
                        objAddrDev2.MeshToMesh_ErrorDescription = null;
                    }
                }
                // Checks the two own-network devices of detail block 1 against each other, with
                // the same flag or clear rule as the pair above.
                if (objAddrOwn != null && objAddrDev2Own != null && (objAddrOwn.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_Own1 + "0" && objAddrDev2Own.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_Own2 + "0"))
                {

                    if (objAddrOwn.MeshToMesh_PropertyValue == objAddrDev2Own.MeshToMesh_PropertyValue)
                    {
                        objAddrOwn.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Own Network is the same as SLC Addr of Overlapping device 2 from Own network";
                        objAddrDev2Own.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Own Network is the same as SLC Addr of Overlapping device 2 from Own network";
                    }
                    else
                    {
                        objAddrOwn.MeshToMesh_ErrorDescription = null;
                        objAddrDev2Own.MeshToMesh_ErrorDescription = null;
                    }
                }
                // Checks the two devices of detail block 2. This runs only when that block was
                // built and assigned both fields.
                if (objAddr2 != null && objAddrDev2_2 != null && (objAddr2.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_2 + "0" && objAddrDev2_2.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_2 + "0"))
                {

                    if (objAddr2.MeshToMesh_PropertyValue == objAddrDev2_2.MeshToMesh_PropertyValue)
                    {
                        objAddr2.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Network2 is the same as SLC Addr of Overlapping device 2 from network2";
                        objAddrDev2_2.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Network2 is the same as SLC Addr of Overlapping device 2 from network2";
                    }
                    else
                    {
                        objAddr2.MeshToMesh_ErrorDescription = null;
                        objAddrDev2_2.MeshToMesh_ErrorDescription = null;
                    }
                }
                // Checks the two own-network devices of detail block 2.
                if (objAddrOwn2 != null && objAddrDev2Own2 != null && (objAddrOwn2.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_Own2 + "0" && objAddrDev2Own2.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_Own2 + "0"))
                {

                    if (objAddrOwn2.MeshToMesh_PropertyValue == objAddrDev2Own2.MeshToMesh_PropertyValue)
                    {
                        objAddrOwn2.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Own Network2 is the same as SLC Addr of Overlapping device 2 from Own network2";
                        objAddrDev2Own2.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Own Network2 is the same as SLC Addr of Overlapping device 2 from Own network2";
                    }
                    else
                    {
                        objAddrOwn2.MeshToMesh_ErrorDescription = null;
                        objAddrDev2Own2.MeshToMesh_ErrorDescription = null;
                    }
                }
                // Checks the two devices of detail block 3.
                if (objAddr3 != null && objAddrDev2_3 != null && (objAddr3.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_3 + "0" && objAddrDev2_3.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_3 + "0"))
                {

                    if (objAddr3.MeshToMesh_PropertyValue == objAddrDev2_3.MeshToMesh_PropertyValue)
                    {
                        objAddr3.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Network2 is the same as SLC Addr of Overlapping device 2 from network2";
                        objAddrDev2_3.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Network2 is the same as SLC Addr of Overlapping device 2 from network2";
                    }
                    else
                    {
                        objAddr3.MeshToMesh_ErrorDescription = null;
                        objAddrDev2_3.MeshToMesh_ErrorDescription = null;
                    }
                }
                // Checks the two own-network devices of detail block 3. After this last pair, the
                // method returns with the rows updated in place.
                if (objAddrOwn3 != null && objAddrDev2Own3 != null && (objAddrOwn3.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_1_Own3 + "0" && objAddrDev2Own3.MeshToMesh_PropertyValue != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.nStatData.deviceTypeRSSI_2_Own3 + "0"))
                {

                    if (objAddrOwn3.MeshToMesh_PropertyValue == objAddrDev2Own3.MeshToMesh_PropertyValue)
                    {
                        objAddrOwn3.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Own Network2 is the same as SLC Addr of Overlapping device 2 from Own network2";
                        objAddrDev2Own3.MeshToMesh_ErrorDescription = "SLC Addr of Overlapping Device 1 from Own Network2 is the same as SLC Addr of Overlapping device 2 from Own network2";
                    }
                    else
                    {
                        objAddrOwn3.MeshToMesh_ErrorDescription = null;
                        objAddrDev2Own3.MeshToMesh_ErrorDescription = null;
                    }
                }
                #endregion



            }
            catch (Exception) { }

        }



        /// <summary>
        /// Builds a sort key so that rows order by device class first and then by SLC address.
        /// Blank, non-numeric or 255 addresses get 9999, which sorts them after every real address.
        /// Module types add 2000 and all other types add 1000. For example, module address 12 gives
        /// 2012, detector address 12 gives 1012, and "255" gives 9999.
        /// </summary>
        private int GetSortableSLC(string slc, NodeType nodeType)
        {
            // Blank text is handled before parsing, so null, "" and "   " all sort last as 9999.
            if (string.IsNullOrWhiteSpace(slc))
                return 9999;

            int slcInt;
            // int.TryParse with default settings accepts a sign and surrounding spaces. For
            // example, " 12 " parses as 12, and "NA" fails and sorts as 9999.
            bool isConversionSuccessful = int.TryParse(slc, out slcInt);
            if (!isConversionSuccessful)
                return 9999;

            // Tested before the type offset, so 255 gives 9999 and never 1255 or 2255.
            if (slcInt == 255)
                return 9999;

            // offset SLC address based on device type
            switch (nodeType)
            {
                // Modules
                case NodeType.M_nodeRelayAA:
                case NodeType.M_nodeRelayAC:
                case NodeType.DOUBLE_SPLIT:
                case NodeType.S_NODE_PSU:
                case NodeType.M_nodeEndDeviceCO:
                case NodeType.M_nodeEndDeviceSMD:
                case NodeType.M_nodeEndDeviceManualPull:
                case NodeType.M_nodeEndDevicePir:
                case NodeType.M_nodeRelayWL:
                    // The same nine types that GetTypePrefix labels "M". For example, a PIR module
                    // at address 40 gives 2040.
                    return 2000 + slcInt;

                default:
                    // All other types, including C_nodeUnDefined from a failed lookup, use the
                    // 1000 offset. For example, address 40 gives 1040.
                    return 1000 + slcInt;
            }
        }

        /// <summary>
        /// Sets the description, icon and tooltip for missing batteries, or clears all three when
        /// there are none. Numbers are shown 1-based, and the last number is joined with "&amp;"
        /// instead of ",". For example, indices {0,2,3} give "B1,B3&amp;B4" and slots "1,3&amp;4".
        /// </summary>
        private void AddBatteryMissingInfo(DevicesBatteryStatus objDevicesBatteryStatus)
        {
            // The caller always assigns a fresh list before this call, so Count is read from a
            // non-null list.
            if (objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count > 0)
            {
                if (objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count == 1)
                {
                    // A single battery uses the singular text. Two or more give, for example, "3
                    // Batteries missing".
                    objDevicesBatteryStatus.DevicesBatteryStatus_Description = "1 Battery missing";
                }
                else
                {
                    objDevicesBatteryStatus.DevicesBatteryStatus_Description = string.Format("{0} Batteries missing", objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count);
                }
                // The icon path is resolved next to the resource assembly's location. Building the
                // image throws if the file is absent, and that drops the whole battery group.
                Uri uri = new Uri(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ResourceAssembly.Location), @"Images/GentImages/temper_fault.png"), UriKind.Absolute);
                // A new BitmapImage is created for each device that has missing batteries, and no
                // image is shared between rows.
                objDevicesBatteryStatus.DevicesBatteryStatus_IconIndicator = new BitmapImage(uri);

                // batteryNumber and slot grow in parallel, one with a "B" before each number and
                // one without.
                string batteryNumber = ""; // starts from 1
                string slot = "";
                // Trace for indices {0,2,3}: k=0 gives "B1,", k=1 gives "B1,B3,", and at k=2 the
                // trailing comma becomes "&" before "B4," is added. The final trim then leaves
                // "B1,B3&B4". Two indices {1,4} give "B2&B5".
                for (int k = 0; k < objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count; k++)
                {
                    // Before the last item is added, the trailing comma is replaced with "&".
                    if (k != 0 && k == objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count - 1)
                    {
                        batteryNumber = batteryNumber.TrimEnd(new char[] { ',' });
                        batteryNumber += "&";

                        slot = slot.TrimEnd(new char[] { ',' });
                        slot += "&";
                    }
                    batteryNumber += "B" + (objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers[k] + 1).ToString() + ",";
                    slot += ((objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers[k] + 1)).ToString() + ",";
                }
                // Removes the comma left by the last item. A single index {0} ends as just "B1"
                // and "1".
                batteryNumber = batteryNumber.TrimEnd(new char[] { ',' });
                slot = slot.TrimEnd(new char[] { ',' });
                // The tooltip verb agrees with the count. For example, one battery gives "Battery
                // (B1) is missing in slot number 1".
                if (objDevicesBatteryStatus.DevicesBatteryStatus_MissingBatteriesNumbers.Count == 1)
                    objDevicesBatteryStatus.DevicesBatteryStatus_PropertyTooltip = string.Format("Battery ({0}) is missing in slot number {1}", batteryNumber, slot);
                else
                    objDevicesBatteryStatus.DevicesBatteryStatus_PropertyTooltip = string.Format("Battery ({0}) are missing in slot number {1}", batteryNumber, slot);
            }
            else
            {
                // All three are set to null so the row shows no description, tooltip or icon.
                objDevicesBatteryStatus.DevicesBatteryStatus_Description = null;
                objDevicesBatteryStatus.DevicesBatteryStatus_PropertyTooltip = null;
                objDevicesBatteryStatus.DevicesBatteryStatus_IconIndicator = null;
            }
        }

        /// <summary>
        /// Maps a node type to its display prefix: "M" for the module types listed here and "D" for
        /// everything else, including undefined types. Keep this in step with the module cases in
        /// GetSortableSLC.
        /// </summary>
        private string GetTypePrefix(NodeType enumNodeType)
        {
            try
            {
                switch (enumNodeType)
                {
                    case NodeType.M_nodeRelayAA:
                    case NodeType.M_nodeRelayWL:
                    case NodeType.M_nodeRelayAC:
                    case NodeType.DOUBLE_SPLIT:
                    case NodeType.M_nodeEndDevicePir:
                    case NodeType.S_NODE_PSU:
                    case NodeType.M_nodeEndDeviceManualPull:
                    case NodeType.M_nodeEndDeviceSMD:
                    case NodeType.M_nodeEndDeviceCO:
                        // Every module type listed here also gets the 2000 sort offset in
                        // GetSortableSLC.
                        return "M";
                    default:
                        // Detectors and any type not listed, including C_nodeUnDefined, get "D".
                        return "D";
                }
            }
            catch (Exception) { }
            // Reached only after an exception is caught, and gives the same "D" as the default
            // case.
            return "D";
        }

    }
}
