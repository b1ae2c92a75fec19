/*
 * Builds the grouped statistics panels for one wireless device from that device's entry in the
 * shared WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics list. Assigning
 * Properties calls UpdateStatGrouping. That method finds the entry by SlotNo, picks row layouts by
 * firmware version and DeviceType, and fills NetworkStatGroups with functional count, health,
 * noise floor, child, battery and AV base sections. Lookup helpers scan the same shared list by
 * slot number for child SLC addresses, node types and parent-child RSSI, while small converters
 * turn raw codes and millivolt strings into display text. SlotNo and DeviceType must be set before
 * Properties is assigned, because the rebuild reads them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Media.Imaging;
using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.WirelessPlugin;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Linq;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData
{
    /// <summary>
    /// Holds one device's identity strings and the statistics groups derived for it. The groups are
    /// a snapshot of the shared topology data, taken when Properties is assigned, and later changes
    /// to that data show up only after another assignment.
    /// </summary>
    public class DeviceData : IDeviceData
    {
        #region Public Properties

        /// <summary>
        /// The constructor sets every identity string except BatteryType to empty, so they start
        /// non-null. Of these, only SlotNo and DeviceType are read in this class.
        /// </summary>
        public string SerialNo { get; set; }
        public string MeshId { get; set; }
        public string SLCAddress { get; set; }
        /// <summary>
        /// Key used to find this device's entry in the shared list. It is compared with each
        /// entry's deviceSlotNumber through Equals as an exact match, with no numeric parsing.
        /// </summary>
        public string SlotNo { get; set; }
        /// <summary>
        /// Compared with the literals "AV Base", "Display Driver" and "LCD UI" during the rebuild.
        /// The result decides which battery and AV groups appear and whether the Coulomb Counter
        /// row is kept. The comparisons are exact and case-sensitive.
        /// </summary>
        public string DeviceType { get; set; }
        /// <summary>
        /// Not set by the constructor and not read in this class, so it stays null unless a caller
        /// assigns it.
        /// </summary>
        public string BatteryType { get; set; }
        public string DisplayName { get; set; }

        /// <summary>
        /// Starts as an empty list, so reading Properties before any assignment gives an empty list
        /// rather than null.
        /// </summary>
        private IList<StatAttribute> properties = new List<StatAttribute>();
        /// <summary>
        /// Assigning this property is what rebuilds NetworkStatGroups. The groups are built from
        /// the shared topology statistics for SlotNo, not from the items in the assigned list, and
        /// changing the list in place triggers no rebuild.
        /// </summary>
        public IList<StatAttribute> Properties
        {
            get
            {
                return properties;
            }
            set {
                properties = value;
                // Runs after the new list is stored. Exceptions raised inside the rebuild are
                // caught there, so the setter still completes.
                UpdateStatGrouping();
            }
        }
        /// <summary>
        /// Ordered sections shown for the device. It stays null until the first rebuild that finds
        /// the device. Each later successful rebuild replaces it with a new collection instead of
        /// clearing it, so holders of the old instance keep the old groups.
        /// </summary>
        public ObservableCollection<NetworkStatGroup> NetworkStatGroups { get; set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Leaves Properties as its empty list and NetworkStatGroups null. No rebuild runs until
        /// Properties is assigned.
        /// </summary>
        public DeviceData()
        {
            SerialNo = string.Empty;
            MeshId = string.Empty;
            DeviceType = string.Empty;
            SLCAddress = string.Empty;
            SlotNo = string.Empty;
            DisplayName = string.Empty;
        }

        /// <summary>
        /// Returns the deviceSLCAddress of the first entry whose slot number equals the given one.
        /// It returns "NA" when no entry matches or the scan throws, for example on a null topology
        /// or list. Callers test for the literal "NA" to decide whether to add a type prefix.
        /// </summary>
        private string GetNetworkStatsSLCBySlot(string strSlotNumber)
        {
            try
            {
                // Stops at the first matching slot, so a duplicate slot later in the list is never
                // reached.
                for (int i = 0; i < WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count; i++)
                {
                    if (WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].deviceSlotNumber.Equals(strSlotNumber))
                    {
                        return WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].deviceSLCAddress;
                    }
                }
            }
            catch { }
            return "NA";
        }

        /// <summary>
        /// Linear search that returns the position of the first entry with a matching slot, or -1.
        /// Unlike the other lookups it has no try block, so a null topology or list throws to the
        /// caller. UpdateStatGrouping calls it inside its outer try, which ends the rebuild.
        /// </summary>
        private int GetIndexOfDeviceInList(string strSlotNumber)
        {
            for (int i = 0; i < WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count; i++)
            {
                if (WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].deviceSlotNumber.Equals(strSlotNumber))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Finds the child's own entry and checks whether the given parent is that child's first or
        /// second parent, then returns the RSSI the child recorded from that parent. Example: the
        /// child's parent1SlotNumber is "7" and the parent passed is "7", so
        /// currentRSSIReceivedFromP1 is returned. An empty string means the child was not found,
        /// the parent matches neither parent slot, or the scan threw.
        /// </summary>
        private string GetRSSIBetweenParentAndChild(string strSlotNumberOfParent, string strSlotNumberOfChild)
        {
            try
            {
                for (int i = 0; i < WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count; i++)
                {
                    if (WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].deviceSlotNumber.Equals(strSlotNumberOfChild))
                    {
                        // Parent 1 is tested first, so if both parent slots hold the same value
                        // the P1 reading is returned.
                        if (WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].parent1SlotNumber.Equals(strSlotNumberOfParent))
                        {
                            return WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].currentRSSIReceivedFromP1;
                        }
                        else if (WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].parent2SlotNumber.Equals(strSlotNumberOfParent))
                        {
                            return WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].currentRSSIReceivedFromP2;
                        }
                    }
                }
            }
            catch { }
            // The not-found value here is the empty string, not "NA"; the child rows map it to
            // "NA" themselves.
            return string.Empty;
        }

        /// <summary>
        /// Maps a node type to a one-letter SLC prefix. The ten gateway and module types listed get
        /// "M"; every other value, including NodeType.NA, gets "D". GetSortableSLC relies on the
        /// same mapping to choose its 1000 or 2000 range.
        /// </summary>
        private string GetTypePrefix(NodeType enumNodeType)
        {
            try
            {
                if (enumNodeType == NodeType.WirelessGateway ||
                    enumNodeType == NodeType.ConfiguredWirelessGateway ||
                    enumNodeType == NodeType.ConfiguredOPCWirelessGateway ||
                    enumNodeType == NodeType.BATCH_ENH ||
                    enumNodeType == NodeType.BATCH_MODULE ||
                    enumNodeType == NodeType.WG_ARM||
                    enumNodeType == NodeType.WG_MIOP ||
                    enumNodeType == NodeType.WG_MIOG3_ARM ||
                    enumNodeType == NodeType.WG_MIOG3_MIOP ||
                    enumNodeType == NodeType.MIWS )
                    return "M";
                else
                    return "D";
            }
            catch
            { }

            return "D";
        }

        /// <summary>
        /// Looks up the node at a slot and returns its SLC prefix, reporting its node type through
        /// deviceType, so one scan serves both the displayed label and the sortable key. When the
        /// slot is not found or the scan throws, it reports NodeType.NA and an empty prefix.
        /// </summary>
        private string GetSLCPrefixOfNodeBySlotNumber(string strSlotNumber, out NodeType deviceType)
        {
            try
            {
                for (int i = 0; i < WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics.Count; i++)
                {
                    if (WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].deviceSlotNumber.Equals(strSlotNumber))
                    {
                        // The out parameter has to be assigned on every return path, so it is set
                        // before the prefix is computed and returned.
                        deviceType = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[i].deviceType;
                        return GetTypePrefix(deviceType);
                    }
                }
            }
            catch { }
            // With an empty prefix and NodeType.NA, the caller shows the SLC without a prefix.
            // GetSortableSLC then files it in the 1000 range if it is numeric, since NA maps to
            // "D".
            deviceType = NodeType.NA;
            return string.Empty;
        }

        /// <summary>
        /// Rebuilds NetworkStatGroups from this device's entry in the shared statistics list. It
        /// finds the entry by SlotNo, derives the firmware version, then builds each section inside
        /// its own try so a bad field nulls only that section. Groups are appended in a fixed
        /// order, with battery and AV groups chosen by DeviceType. The outer try catches everything
        /// else, such as a malformed version string, and leaves whatever groups were already added.
        /// </summary>
        private void UpdateStatGrouping()
        {
            try
            {
                int index = GetIndexOfDeviceInList(this.SlotNo);
                // Without a matching entry the previous NetworkStatGroups is left untouched, which
                // is null on a fresh instance.
                if (index == -1) return;

                // The new collection is created before anything below can fail, so a later
                // exception leaves a partial or empty collection rather than groups from an
                // earlier rebuild.
                NetworkStatGroups = new ObservableCollection<NetworkStatGroup>();

                // Stays null when no usable version string exists, and every version check below
                // then takes the pre-3.0 layouts.
                Version version = null;
                // The software version of the node selected on the communicator takes precedence.
                // The statistics data's own sofwareVersion is used only when the first is missing,
                // empty or "NA".
                if (WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null && !string.IsNullOrEmpty(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion) && WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion != "NA")
                {
                    // System.Version needs at least a major and a minor part. A value such as "3"
                    // or "3.a" throws here, and the outer catch ends the rebuild with an empty
                    // group collection.
                    version = new Version(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion);
                }
                else if (WirelessPlugin.objNetworkTopologyDetailed.nStatData != null && !string.IsNullOrEmpty(WirelessPlugin.objNetworkTopologyDetailed.nStatData.sofwareVersion) && WirelessPlugin.objNetworkTopologyDetailed.nStatData.sofwareVersion != "NA")
                {
                    version = new Version(WirelessPlugin.objNetworkTopologyDetailed.nStatData.sofwareVersion);
                }

                #region Health Information
                // Eight rows of time-sync and health-retry values. Each is shown as stored except
                // the last failed state, which GetLastFailedStateString turns into text. Any
                // exception leaves healthInformationData null, and the Health Info group is still
                // added with null content.
                HealthInformationControl healthInformationData = null;
                try
                {
                    IList<HealthInformation> source = new List<HealthInformation>()
                {
                    new HealthInformation(){ HealthInformation_PropertyName = "Latest Time Sync Correction - Parent 1", HealthInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].timeSyncCorrectionFromP1,HealthInformation_PropertyValidationError=NetworkStatsValidationError.NONE,HealthInformation_PropertyTooltip="" },
                    new HealthInformation(){ HealthInformation_PropertyName = "Latest Time Sync Correction - Parent 2", HealthInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].timeSyncCorrectionFromP2 ,HealthInformation_PropertyValidationError=NetworkStatsValidationError.NONE,HealthInformation_PropertyTooltip=""},
                    new HealthInformation(){ HealthInformation_PropertyName = "Maximum Time Sync Correction - Parent 1", HealthInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].worstCaseTimeSyncCorrectionFromP1 ,HealthInformation_PropertyValidationError=NetworkStatsValidationError.NONE,HealthInformation_PropertyTooltip=""},
                    new HealthInformation(){ HealthInformation_PropertyName = "Maximum Time Sync Correction - Parent 2", HealthInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].worstCaseTimeSyncCorrectionFromP2 ,HealthInformation_PropertyValidationError=NetworkStatsValidationError.NONE,HealthInformation_PropertyTooltip=""},
                    new HealthInformation(){ HealthInformation_PropertyName = "Complete Health Packet Retry Count", HealthInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].completeHealthPacketRetry ,HealthInformation_PropertyValidationError=NetworkStatsValidationError.NONE,HealthInformation_PropertyTooltip=""},
                    new HealthInformation(){ HealthInformation_PropertyName = "Health Packet Retry - Parent 1 Count", HealthInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].healthPacketRetryWithRespectToP1,HealthInformation_PropertyValidationError=NetworkStatsValidationError.NONE,HealthInformation_PropertyTooltip=""},
                    new HealthInformation(){ HealthInformation_PropertyName = "Health Packet Retry - Parent 2 Count", HealthInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].healthPacketRetryWithRespectToP2 ,HealthInformation_PropertyValidationError=NetworkStatsValidationError.NONE,HealthInformation_PropertyTooltip=""},
                    new HealthInformation(){ HealthInformation_PropertyName = "Last Failed State", HealthInformation_PropertyValue = GetLastFailedStateString(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].lastfailedState) ,HealthInformation_PropertyValidationError=NetworkStatsValidationError.NONE,HealthInformation_PropertyTooltip=""}
                };

                    healthInformationData = new HealthInformationControl()
                    {
                        Source = source
                    };
                }
                catch {}
                #endregion

                #region Functional Statistic Count
                // Functional counters: sixteen rows for firmware 3.0 or later, and the first ten
                // of those otherwise. A failure leaves functionalStatisticCount null, and its
                // group is still added.
                FunctionalStatisticsCountControl functionalStatisticCount = null;
                try
                {
                    // Version comparison is component by component, so "3.1" and "3.0.2" take this
                    // branch and "2.9" does not.
                    if (version != null && version >= new Version("3.0"))
                    {
                        // The False RSSI row shows "NA" when the raw value equals
                        // ToolGlobals.strFFHex. RF Version joins rfAppVerNum and rfAppBuildNum
                        // with a dot, so 2 and 15 give "2.15".
                        IList<FunctionalStatisticsCount> source = new List<FunctionalStatisticsCount>()
                        {
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Watch Dog Reset", FunctionalStatisticsCount_PropertyValue =WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].watchDogReset ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Device Rejoin", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].deviceRejoinEvent ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Partial Link Recovery", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].partialLinkRecoveryCount ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Interference Detection", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].walkieTalkieDetectionCount ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Tamper Trouble", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].tamperTroubleCount ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Orginated Data Packets", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].dataPacketsGenerated ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Routed Data Packets", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].dataPacketsRouted ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Non Time Sync Packets", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].noHealthTrafficCount ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "False RSSI Detection", FunctionalStatisticsCount_PropertyValue =WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].falseRSSIDetected.Equals(ToolGlobals.strFFHex)?"NA":WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].falseRSSIDetected ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Slot Time Exceeded", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].slotTimeExceeded ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Coulomb Counter", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].coulomnCounter ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Minimum Temperature", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].minTemperature ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Current Temperature", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].curTemperature ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Maximum Temperature", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].maxTemperature ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "RF Version", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].rfAppVerNum + "." + WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].rfAppBuildNum ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Hardware Version", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].hardwareVer ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""}
                        };

                        if (this.DeviceType != "AV Base")
                        {
                            // Coulomb Counter is kept only for "AV Base" devices. For all others
                            // the row is found by its label and removed, leaving fifteen rows.
                            source.Remove(source.Where(i => i.FunctionalStatisticsCount_PropertyName == "Coulomb Counter").FirstOrDefault());
                        }

                        functionalStatisticCount = new FunctionalStatisticsCountControl()
                        {
                            Source = source
                        };
                    }
                    else
                    {
                        // Layout used for firmware below 3.0 or an unknown version. It has the
                        // same first ten counters, with no temperatures, coulomb counter or
                        // version rows, and the False RSSI substitution still applies.
                        IList<FunctionalStatisticsCount> source = new List<FunctionalStatisticsCount>()
                        {
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Watch Dog Reset", FunctionalStatisticsCount_PropertyValue =WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].watchDogReset ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Device Rejoin", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].deviceRejoinEvent ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Partial Link Recovery", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].partialLinkRecoveryCount ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Interference Detection", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].walkieTalkieDetectionCount ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Tamper Trouble", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].tamperTroubleCount ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Orginated Data Packets", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].dataPacketsGenerated ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Routed Data Packets", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].dataPacketsRouted ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Non Time Sync Packets", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].noHealthTrafficCount ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "False RSSI Detection", FunctionalStatisticsCount_PropertyValue =WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].falseRSSIDetected.Equals(ToolGlobals.strFFHex)?"NA":WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].falseRSSIDetected ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""},
                            new FunctionalStatisticsCount(){ FunctionalStatisticsCount_PropertyName = "Slot Time Exceeded", FunctionalStatisticsCount_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].slotTimeExceeded ,FunctionalStatisticsCount_PropertyValidationError=NetworkStatsValidationError.NONE,FunctionalStatisticsCount_PropertyTooltip=""}
                        };

                        functionalStatisticCount = new FunctionalStatisticsCountControl()
                        {
                            Source = source
                        };
                    }
                }
                catch { }
                #endregion

                #region Battery Info
                // Only the RADIO battery rows are built here. Their control is created later,
                // outside this try, so a failure here still yields a Battery Info group whose
                // Source is null.
                BatteryInformationControl batteryInformationControl = null;
                IList<BatteryInformation> batterySource = null;
                try
                {
                    // From 3.0 the four batteryLevelIndication values are shown as stored with "
                    // V" appended, while older firmware values are treated as millivolts and
                    // scaled with VoltageConversion. In both layouts a value equal to "0" becomes
                    // "NA", and the fifth row scales overallBatteryVCC from millivolts.
                    if (version != null && version >= new Version("3.0"))
                    {
                        // Example for 3.0 or later: "3.1" shows "3.1 V" with an empty description
                        // and no icon. "0" shows "NA", and because the helpers parse it as 0 it
                        // also gets "Battery missing" and the temper_fault.png icon. Text that
                        // does not parse throws and leaves batterySource null.
                        batterySource = new List<BatteryInformation>()
                        {
                            new BatteryInformation(){ BatteryInformation_PropertyName = "RADIO Battery 1", BatteryInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0] + " V" ,BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0])},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "RADIO Battery 2", BatteryInformation_PropertyValue =  WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1] + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1])},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "RADIO Battery 3", BatteryInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2] + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2])},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "RADIO Battery 4", BatteryInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3] + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3])},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Loaded RADIO Battery Status", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].overallBatteryVCC).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].overallBatteryVCC) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = string.Empty,BatteryInformation_IconIndicator=null}
                        };
                    }
                    else
                    {
                        // Example for older firmware: "3012" scales to 3.012, rounds to 3.01 and
                        // shows "3.01 V". "0" scales to 0, formats as "0" and so shows "NA". The
                        // description and icon are computed from the scaled string, not the raw
                        // one.
                        batterySource = new List<BatteryInformation>()
                        {
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Battery 1", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0]).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0]) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0])),BatteryInformation_IconIndicator=GetBatteryIconIndicator(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0]))},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Battery 2", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1]).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1]) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1])),BatteryInformation_IconIndicator=GetBatteryIconIndicator(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1]))},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Battery 3", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2]).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2]) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2])),BatteryInformation_IconIndicator=GetBatteryIconIndicator(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2]))},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Battery 4", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3]).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3]) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3])),BatteryInformation_IconIndicator=GetBatteryIconIndicator(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3]))},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Loaded RADIO Battery Status", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].overallBatteryVCC).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].overallBatteryVCC) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = string.Empty,BatteryInformation_IconIndicator=null}
                        };
                    }
                }
                catch { }
                #endregion

                #region Noise Floor
                // Four noise floor and threshold rows, each formatted by
                // ToolGlobals.GetNoiseFloorStringValue from the raw field.
                NoiseFloorControl noiseFloorControl = null;
                try
                {
                    IList<NoiseFloor> source = new List<NoiseFloor>()
                    {
                        new NoiseFloor(){ NoiseFloor_PropertyName = "Present Noise Floor", NoiseFloor_PropertyValue_DividedBy2_WithNegativeNumber_OrNA = ToolGlobals.GetNoiseFloorStringValue( WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].presentNoiseFloor),NoiseFloor_PropertyValidationError=NetworkStatsValidationError.NONE,NoiseFloor_PropertyTooltip="" },
                        new NoiseFloor(){ NoiseFloor_PropertyName = "Minimum Noise Floor", NoiseFloor_PropertyValue_DividedBy2_WithNegativeNumber_OrNA = ToolGlobals.GetNoiseFloorStringValue( WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].minNoiseFloor),NoiseFloor_PropertyValidationError=NetworkStatsValidationError.NONE,NoiseFloor_PropertyTooltip=""},
                        new NoiseFloor(){ NoiseFloor_PropertyName = "Maximum Noise Floor", NoiseFloor_PropertyValue_DividedBy2_WithNegativeNumber_OrNA = ToolGlobals.GetNoiseFloorStringValue( WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].maxNoiseFloor) ,NoiseFloor_PropertyValidationError=NetworkStatsValidationError.NONE,NoiseFloor_PropertyTooltip=""},
                        new NoiseFloor(){ NoiseFloor_PropertyName = "RSSI Threshold", NoiseFloor_PropertyValue_DividedBy2_WithNegativeNumber_OrNA = ToolGlobals.GetNoiseFloorStringValue( WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].pHY_THRESOLD),NoiseFloor_PropertyValidationError=NetworkStatsValidationError.NONE,NoiseFloor_PropertyTooltip="" }
                    };

                    noiseFloorControl = new NoiseFloorControl()
                    {
                        Source = source
                    };
                }
                catch{}
                #endregion

                #region Child Info
                // Builds one row per child slot, CHILD 1 to CHILD 4 in that order. An exception in
                // any of them aborts the section and leaves the control null.
                ChildInformationControl childInformationControl = null;
                try
                {
                    IList<ChildInformation> source = new List<ChildInformation>();
                    // Receives the node type from the child 1 prefix lookup. Children 2 to 4 use
                    // their own locals, initialised to NodeType.NA.
                    NodeType slcNodeType;

                    #region Child 1 Info
                    ChildInformation child1 = new ChildInformation();
                    child1.ChildInformation_PropertyName = "CHILD 1";
                    child1.ChildInformation_PropertyTooltip = string.Empty;
                    child1.ChildInformation_PropertyValidationError = NetworkStatsValidationError.NONE;
                    // A child slot that ToolGlobals.IsAValidSlotNumber rejects is shown entirely
                    // as "NA". It gets sort key 9999, because "NA" fails integer parsing in
                    // GetSortableSLC.
                    if (!ToolGlobals.IsAValidSlotNumber(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child1SlotNumber))
                    {
                        child1.ChildInformation_PropertySLC = "NA";
                        child1.ChildInformation_PropertySlot = "NA";
                        child1.ChildInformation_PropertySignal = "NA";
                        child1.SortableSLC = GetSortableSLC("NA", NodeType.NA);
                    }
                    else
                    {
                        // The child's SLC comes from the child's own entry in the shared list,
                        // found by the child's slot number.
                        child1.ChildInformation_PropertySLC = GetNetworkStatsSLCBySlot(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child1SlotNumber);
                        child1.ChildInformation_PropertySlot = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child1SlotNumber;
                        if (!child1.ChildInformation_PropertySLC.Equals("NA"))
                        {
                            // The raw SLC is saved before prefixing, because GetSortableSLC needs
                            // a parseable number and "M12" would not parse.
                            string sortableSLC = child1.ChildInformation_PropertySLC;
                            // Example: a child with SLC "12" whose entry has a gateway type shows
                            // "M12" with sort key 2012. Any type outside the "M" list shows "D12"
                            // with sort key 1012.
                            child1.ChildInformation_PropertySLC = GetSLCPrefixOfNodeBySlotNumber(child1.ChildInformation_PropertySlot, out slcNodeType) + child1.ChildInformation_PropertySLC;
                            child1.SortableSLC = GetSortableSLC(sortableSLC, slcNodeType);
                        }
                        // This device is passed as the parent and the child's slot as the child,
                        // so the reading is the signal the child received from this device.
                        string rssiBetweenParentAndChild = GetRSSIBetweenParentAndChild(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].deviceSlotNumber, WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child1SlotNumber);
                        if (rssiBetweenParentAndChild.Equals(string.Empty))
                        {
                            child1.ChildInformation_PropertySignal = "NA";
                        }
                        else
                        {
                            // The stored RSSI is treated as a magnitude and negated for display,
                            // so "72" becomes "-72 dbm". Text that is not numeric throws, and the
                            // whole Child Info section becomes null.
                            double child1RSSIBetweenParentAndChild = -1 * double.Parse(rssiBetweenParentAndChild);
                            child1.ChildInformation_PropertySignal = child1RSSIBetweenParentAndChild.ToString() + " dbm";
                        }
                    }

                    source.Add(child1);
                    #endregion

                    #region Child 2 Info
                    // Children 2 to 4 repeat the child 1 steps, each reading its own child slot
                    // field from this device's entry.
                    ChildInformation child2 = new ChildInformation();
                    child2.ChildInformation_PropertyName = "CHILD 2";
                    child2.ChildInformation_PropertyTooltip = string.Empty;
                    child2.ChildInformation_PropertyValidationError = NetworkStatsValidationError.NONE;
                    if (!ToolGlobals.IsAValidSlotNumber(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child2SlotNumber))
                    {
                        child2.ChildInformation_PropertySLC = "NA";
                        child2.ChildInformation_PropertySlot = "NA";
                        child2.ChildInformation_PropertySignal = "NA";
                        child2.SortableSLC = GetSortableSLC("NA", NodeType.NA);
                    }
                    else
                    {
                        NodeType child2SLCNodeType = NodeType.NA;
                        child2.ChildInformation_PropertySLC = GetNetworkStatsSLCBySlot(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child2SlotNumber);
                        // Captured before prefixing. When the lookup returned "NA" this stays
                        // "NA", and the sort key computed below becomes 9999.
                        string child2SortableSLC = child2.ChildInformation_PropertySLC;
                        child2.ChildInformation_PropertySlot = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child2SlotNumber;
                        if (!child2.ChildInformation_PropertySLC.Equals("NA"))
                        {
                            child2.ChildInformation_PropertySLC = GetSLCPrefixOfNodeBySlotNumber(child2.ChildInformation_PropertySlot, out child2SLCNodeType) + child2.ChildInformation_PropertySLC;
                        }
                        // Computed whether or not the SLC was found, using the node type from the
                        // prefix lookup, or NodeType.NA when that lookup did not run.
                        child2.SortableSLC = GetSortableSLC(child2SortableSLC, child2SLCNodeType);

                        string rssiBetweenParentAndChild = GetRSSIBetweenParentAndChild(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].deviceSlotNumber, WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child2SlotNumber);
                        if (rssiBetweenParentAndChild.Equals(string.Empty))
                        {
                            child2.ChildInformation_PropertySignal = "NA";
                        }
                        else
                        {
                            double child2RSSIBetweenParentAndChild = -1 * double.Parse(rssiBetweenParentAndChild);
                            child2.ChildInformation_PropertySignal = child2RSSIBetweenParentAndChild.ToString() + " dbm";
                        }
                    }


                    source.Add(child2);
                    #endregion

                    #region Child 3 Info
                    // Same steps using child3SlotNumber; an unfound SLC still gets sort key 9999.
                    ChildInformation child3 = new ChildInformation();
                    child3.ChildInformation_PropertyName = "CHILD 3";
                    child3.ChildInformation_PropertyTooltip = string.Empty;
                    child3.ChildInformation_PropertyValidationError = NetworkStatsValidationError.NONE;
                    if (!ToolGlobals.IsAValidSlotNumber(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child3SlotNumber))
                    {
                        child3.ChildInformation_PropertySLC = "NA";
                        child3.ChildInformation_PropertySlot = "NA";
                        child3.ChildInformation_PropertySignal = "NA";
                        child3.SortableSLC = GetSortableSLC("NA", NodeType.NA);
                    }
                    else
                    {
                        child3.ChildInformation_PropertySLC = GetNetworkStatsSLCBySlot(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child3SlotNumber);
                        child3.ChildInformation_PropertySlot = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child3SlotNumber;
                        NodeType child3SLCNodeType = NodeType.NA;
                        string child3SortableSLC = child3.ChildInformation_PropertySLC;
                        if (!child3.ChildInformation_PropertySLC.Equals("NA"))
                        {
                            child3.ChildInformation_PropertySLC = GetSLCPrefixOfNodeBySlotNumber(child3.ChildInformation_PropertySlot, out child3SLCNodeType) + child3.ChildInformation_PropertySLC;
                        }
                        child3.SortableSLC = GetSortableSLC(child3SortableSLC, child3SLCNodeType);

                        string rssiBetweenParentAndChild = GetRSSIBetweenParentAndChild(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].deviceSlotNumber, WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child3SlotNumber);
                        if (rssiBetweenParentAndChild.Equals(string.Empty))
                        {
                            child3.ChildInformation_PropertySignal = "NA";
                        }
                        else
                        {
                            double child3RSSIBetweenParentAndChild = -1 * double.Parse(rssiBetweenParentAndChild);
                            child3.ChildInformation_PropertySignal = child3RSSIBetweenParentAndChild.ToString() + " dbm";
                        }
                    }


                    source.Add(child3);
                    #endregion

                    #region Child 4 Info
                    // Same steps using child4SlotNumber; an unfound SLC still gets sort key 9999.
                    ChildInformation child4 = new ChildInformation();
                    child4.ChildInformation_PropertyName = "CHILD 4";
                    child4.ChildInformation_PropertyTooltip = string.Empty;
                    child4.ChildInformation_PropertyValidationError = NetworkStatsValidationError.NONE;
                    if (!ToolGlobals.IsAValidSlotNumber(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child4SlotNumber))
                    {
                        child4.ChildInformation_PropertySLC = "NA";
                        child4.ChildInformation_PropertySlot = "NA";
                        child4.ChildInformation_PropertySignal = "NA";
                        child4.SortableSLC = GetSortableSLC("NA", NodeType.NA);
                    }
                    else
                    {
                        child4.ChildInformation_PropertySLC = GetNetworkStatsSLCBySlot(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child4SlotNumber);
                        child4.ChildInformation_PropertySlot = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child4SlotNumber;
                        NodeType child4SLCNodeType = NodeType.NA;
                        string child4SortableSLC = child4.ChildInformation_PropertySLC;
                        if (!child4.ChildInformation_PropertySLC.Equals("NA"))
                        {
                            child4.ChildInformation_PropertySLC = GetSLCPrefixOfNodeBySlotNumber(child4.ChildInformation_PropertySlot, out child4SLCNodeType) + child4.ChildInformation_PropertySLC;
                        }
                        child4.SortableSLC = GetSortableSLC(child4SortableSLC, child4SLCNodeType);

                        string rssiBetweenParentAndChild = GetRSSIBetweenParentAndChild(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].deviceSlotNumber, WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].child4SlotNumber);
                        if (rssiBetweenParentAndChild.Equals(string.Empty))
                        {
                            child4.ChildInformation_PropertySignal = "NA";
                        }
                        else
                        {
                            double child4RSSIBetweenParentAndChild = -1 * double.Parse(rssiBetweenParentAndChild);
                            child4.ChildInformation_PropertySignal = child4RSSIBetweenParentAndChild.ToString() + " dbm";
                        }
                    }


                    source.Add(child4);
                    #endregion

                    // All four child rows go into one control.
                    childInformationControl = new ChildInformationControl()
                    {
                        Source = source
                    };
                }
                catch{}
                #endregion

                // Groups are appended in this order: functional counts, health, noise floor and
                // child info, then any battery and AV base groups. A section that failed still
                // contributes a group, with null Content.
                NetworkStatGroups.Add(new NetworkStatGroup(){Header = "Functional Statistics Count",Content = functionalStatisticCount});
                NetworkStatGroups.Add(new NetworkStatGroup(){ Header = "Health Info",Content = healthInformationData});
                NetworkStatGroups.Add(new NetworkStatGroup(){ Header = "Noise Floor",Content = noiseFloorControl});
                NetworkStatGroups.Add(new NetworkStatGroup(){ Header = "Child Info",Content = childInformationControl});
                // The RADIO battery group is added for every device type except the two display
                // types and AV Base. AV Base gets its own Battery Info group further on, so a
                // device shows at most one group with that header.
                if (DeviceType != "Display Driver" && DeviceType != "LCD UI" && DeviceType != "AV Base")
                {
                    // The BatteryType given to the control is the literal "RADIO Battery", not
                    // this object's BatteryType property.
                    batteryInformationControl = new BatteryInformationControl()
                    {
                        Source = batterySource,
                        DeviceType = DeviceType,
                        BatteryType = "RADIO Battery"
                    };

                    NetworkStatGroups.Add(new NetworkStatGroup() { Header = "Battery Info", Content = batteryInformationControl });
                }

                #region AV Battery Info
                // AV Base battery rows are built for every device type but attached only when
                // DeviceType is "AV Base". Errors here are shown to the user in a message box
                // instead of being swallowed.
                BatteryInformationControl avBatteryInformationControl = null;
                IList<BatteryInformation> avBatterySource = null;
                try
                {
                    // From 3.0, four more rows come from batteryLevelIndicationAV, labelled AV
                    // Battery 5 to 8 and shown as stored. This layout reads four entries from each
                    // of the two indication arrays.
                    if (version != null && version >= new Version("3.0"))
                    {
                        avBatterySource = new List<BatteryInformation>()
                        {
                            new BatteryInformation(){ BatteryInformation_PropertyName = "RADIO Battery 1", BatteryInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0] + " V" ,BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0])},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "RADIO Battery 2", BatteryInformation_PropertyValue =  WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1] + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1])},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "RADIO Battery 3", BatteryInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2] + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2])},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "RADIO Battery 4", BatteryInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3] + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3])},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Loaded RADIO Battery Status", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].overallBatteryVCC).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].overallBatteryVCC) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = string.Empty,BatteryInformation_IconIndicator=null},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "AV Battery 5", BatteryInformation_PropertyValue = WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[0].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[0] + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[0]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[0])},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "AV Battery 6", BatteryInformation_PropertyValue =  WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[1].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[1] + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[1]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[1])},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "AV Battery 7", BatteryInformation_PropertyValue =  WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[2].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[2] + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[2]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[2])},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "AV Battery 8", BatteryInformation_PropertyValue =  WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[3].Equals("0") ? "NA" : WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[3] + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[3]),BatteryInformation_IconIndicator=GetBatteryIconIndicator(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndicationAV[3])}
                        };
                    }
                    else
                    {
                        // Older firmware gets only the four millivolt-scaled battery rows and the
                        // loaded status row, the same as the older RADIO layout.
                        avBatterySource = new List<BatteryInformation>()
                        {
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Battery 1", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0]).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0]) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0])),BatteryInformation_IconIndicator=GetBatteryIconIndicator(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[0]))},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Battery 2", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1]).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1]) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1])),BatteryInformation_IconIndicator=GetBatteryIconIndicator(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[1]))},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Battery 3", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2]).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2]) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2])),BatteryInformation_IconIndicator=GetBatteryIconIndicator(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[2]))},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Battery 4", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3]).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3]) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = GetDescription(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3])),BatteryInformation_IconIndicator=GetBatteryIconIndicator(VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].batteryLevelIndication[3]))},
                            new BatteryInformation(){ BatteryInformation_PropertyName = "Loaded RADIO Battery Status", BatteryInformation_PropertyValue = VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].overallBatteryVCC).Equals("0") ? "NA" : VoltageConversion(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].overallBatteryVCC) + " V",BatteryInformation_PropertyValidationError=NetworkStatsValidationError.NONE,BatteryInformation_PropertyTooltip=null,BatteryInformation_Description = string.Empty,BatteryInformation_IconIndicator=null}
                        };
                    }

                    // Uses the header "Battery Info", like the RADIO group, which is never added
                    // for AV Base.
                    if (DeviceType == "AV Base")
                    {
                        avBatteryInformationControl = new BatteryInformationControl()
                        {
                            Source = avBatterySource,
                            DeviceType = DeviceType,
                            BatteryType = "AV Battery"
                        };

                        NetworkStatGroups.Add(new NetworkStatGroup() { Header = "Battery Info", Content = avBatteryInformationControl });
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while building these rows, for any device type, shows its
                    // message in a modal box. The rebuild then carries on to the AV base settings.
                    MessageBox.Show(ex.Message);
                }
                #endregion

                #region AV Base Config 1 Settings
                // AV base configuration rows. Like the AV battery rows, they are built for every
                // device but added only for "AV Base", and errors show a message box.
                AVBaseConfig1Control avBaseConfig1Control = null;
                try
                {
                    // Passes this device's AVBaseConfig1, AVBaseConfig2 and AVBatteryInfo. The
                    // values read next are reached through the UtilitySupport type name, so they
                    // are shared by every DeviceData instance, and reading them straight after
                    // this call ties them to this device.
                    UtilitySupport.SetAVBaseValues(WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].AVBaseConfig1, WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].AVBaseConfig2, WirelessPlugin.objNetworkTopologyDetailed.nStatData.lstDeviceStatistics[index].AVBatteryInfo);

                    // Seven rows, each pairing a literal label with one of the UtilitySupport
                    // values.
                    IList<AVBaseConfig1> avBaseConfig1 = new List<AVBaseConfig1>
                    {
                        #region AV Base Signal Settings
                        new AVBaseConfig1(){ AVBaseConfig1_PropertyName = "Candela", AVBaseConfig1_PropertyValue = UtilitySupport.strAVBaseCandela},
                        new AVBaseConfig1(){ AVBaseConfig1_PropertyName = "Version", AVBaseConfig1_PropertyValue = UtilitySupport.strAVBaseVersion},
                        new AVBaseConfig1(){ AVBaseConfig1_PropertyName = "AudibleType", AVBaseConfig1_PropertyValue = UtilitySupport.strAVBaseAudibleType},
                        new AVBaseConfig1(){ AVBaseConfig1_PropertyName = "Modulation", AVBaseConfig1_PropertyValue = UtilitySupport.strAVBaseModulation},
                        new AVBaseConfig1(){ AVBaseConfig1_PropertyName = "Volume", AVBaseConfig1_PropertyValue = UtilitySupport.strAVBaseVolume},
                        new AVBaseConfig1(){ AVBaseConfig1_PropertyName = "WireType", AVBaseConfig1_PropertyValue = UtilitySupport.strAVBaseWireType},
                        new AVBaseConfig1(){ AVBaseConfig1_PropertyName = "Mounting", AVBaseConfig1_PropertyValue = UtilitySupport.strAVBaseMounting},
                        #endregion                
                    };

                    if (DeviceType == "AV Base")
                    {
                        avBaseConfig1Control = new AVBaseConfig1Control()
                        {
                            Source = avBaseConfig1
                        };

                        NetworkStatGroups.Add(new NetworkStatGroup() { Header = "AV Base Settings", Content = avBaseConfig1Control });
                    }
                }
                catch (Exception ex)
                {
                    // Shows the message text; the rebuild then returns normally with the groups
                    // added so far.
                    MessageBox.Show(ex.Message);
                }
                #endregion
            }
            catch {}
            
        }
        #endregion



        /// <summary>
        /// Turns a last-failed-state code into display text. Codes 51 to 64 name failure states and
        /// the even codes 0 to 32 name reset or interrupt causes. Any other value is returned as
        /// given, and "34" has its own case with the same result. Matching is on exact strings, so
        /// "051" falls to the default.
        /// </summary>
        private string GetLastFailedStateString(string strNumber)
        {
            switch (strNumber)
            {
                case "51":
                    return "Link Fail";
                case "52":
                    return "Tamper Fail";
                case "53":
                    return "Jamming Fail";
                case "54":
                    return "Battery Fail";
                case "55":
                    return "Profile Reset Fail";
                case "56":
                    return "Mesh Restructuring Fail";
                case "57":
                    return "Collapse Fail";
                case "58":
                    return "Silence Fail";
                case "59":
                    return "Parents Fail";
                case "60":
                    return "Security Fail";
                case "61":
                    return "Profile Fail";
                case "62":
                    return "Health Counter Fail";
                case "63":
                    return "Phase Failure";
                case "64":
                    return "Sanitary Check Failure";
                case "0":
                    return "No Interrupt Pending";
                case "2":
                    return "Brownout Reset";
                case "4":
                    return "Reset or Non Maskable Interrupt (Brownout Reset)";
                case "6":
                    return "Power Management Module Software Brownout Reset";
                case "8":
                    return "Wakeup from Low Power Mode (Brownout Reset)";
                case "10":
                    return "Security Violation (Brownout Reset)";
                case "12":
                    return "Low-side Supply Voltage Supervisor (Power on Reset)";
                case "14":
                    return "High-side Supply Voltage Supervisor (Power on Reset)";
                case "16":
                    return "Supply Voltage Monitor Low-side OVP";
                case "18":
                    return "Supply Voltage Monitor High-side OVP";
                case "20":
                    return "Power Management Module Software Power on Reset";
                case "22":
                    return "Watchdog Timeout";
                case "24":
                    return "Watchdog Timeout Password Violation";
                case "26":
                    return "Flash Password Violation";
                case "28":
                    return "Phase-Locked Loop Unlock";
                case "30":
                    return "PERF Peripheral or Configuration Area";
                case "32":
                    return "Power Management Module Password Violation";
                case "34":
                    return "34";
                default:
                    return strNumber;
            }
        }

        /// <summary>
        /// Produces an integer key for ordering child rows by SLC: 9999 for blank text, non-numeric
        /// text or 255, 2000 plus the SLC for "M" node types, and 1000 plus the SLC otherwise. In
        /// ascending order, "D" children come first, then "M" nodes, then unknown ones. Example:
        /// "45" with a gateway type gives 2045, and with NodeType.NA gives 1045.
        /// </summary>
        private int GetSortableSLC(string slc, NodeType nodeType)
        {
            if (string.IsNullOrWhiteSpace(slc))
                return 9999;

            int slcNumber;
            // Text such as "NA" or a prefixed "M12" fails here and sorts last.
            if (!int.TryParse(slc, out slcNumber))
                return 9999;

            // An SLC of 255 is placed with the unparseable values.
            if (slcNumber == 255)
                return 9999;

            // Reuses GetTypePrefix, so the "M" range always matches the prefix shown in the SLC
            // column.
            if (GetTypePrefix(nodeType) == "M")
                return 2000 + slcNumber;

            return 1000 + slcNumber;
        }

        /// <summary>
        /// Treats the input as millivolts: it divides by 1000 and rounds to two decimals, so "3456"
        /// becomes 3.456 and then "3.46". double.Parse throws on empty or non-numeric text, and the
        /// calling section's catch handles it.
        /// </summary>
        private string VoltageConversion(string mV)
        {
            return Math.Round((double.Parse(mV) / 1000), 2).ToString();
        }

        /// <summary>
        /// Overload that multiplies by the given factor instead of dividing, also rounding to two
        /// decimals; "1.6" with 2 gives "3.2".
        /// </summary>
        private string VoltageConversion(string mV, int index)
        {
            return Math.Round((double.Parse(mV) * index), 2).ToString();
        }

        /// <summary>
        /// Returns the temper_fault.png image for a parsed voltage of zero or below, and null
        /// otherwise, so that no icon is shown. The image path is built from the directory of the
        /// WPF application's resource assembly. Input that is not numeric throws to the calling
        /// section.
        /// </summary>
        private BitmapImage GetBatteryIconIndicator(string volt)
        {
            string appDir = Path.GetDirectoryName(System.Windows.Application.ResourceAssembly.Location);
            // Zero and negative readings both select the icon, including the "0" that the battery
            // rows show as "NA".
            if (Double.Parse(volt) <= (double)0.00)
            {
                return new BitmapImage(new Uri(Path.Combine(appDir, "Images/GentImages/temper_fault.png"), UriKind.Absolute));
            }

            return null;
        }

        /// <summary>
        /// Returns the description text for a battery row: "Battery missing" when the parsed value
        /// is zero or below, and empty otherwise. It uses the same test as the icon helper, so the
        /// description and the icon agree for the same input.
        /// </summary>
        private string GetDescription(string volt)
        {
            if (Double.Parse(volt) <= (double)0.00)
            {
                return "Battery missing";
            }

            return string.Empty;
        }
    }
}
