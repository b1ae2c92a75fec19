/*
 * Holds one snapshot of wireless network diagnostics as plain settable properties, with no logic
 * beyond default values. Nearly every statistic, identifier and version is kept as text, so
 * callers decide the formatting, and an empty string marks a value that was never filled in. The
 * main class groups its data into device counters, gateway child information, lists of MGWSTATS,
 * DeviceStatistics and DeviceStatisticsRSSI entries, raw byte buffers, and a mesh-to-mesh block.
 * That block covers an "Own" network, four numbered network slots and three overlap groups.
 * MGWSTATS holds one master network id, a sync status, a timestamp and a set of boolean fault
 * flags, and its instances are collected in the main class's lstMGWSTATS list.
 */
using System;
using System.Collections.Generic;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// Most backing fields here use PascalCase and their public properties camelCase, but
    /// SLCVersion and HWVersion swap this. To trace a value, search by the property name, because
    /// the field name differs by case or, in a few places, by spelling. Formatters that honour
    /// [Serializable] store the private fields by name rather than the properties. Renaming or
    /// retyping a field therefore changes the stored shape even when the property stays the same.
    /// </summary>
    [Serializable]
    public class NetworkStatisticsData
    {
        /// <summary>
        /// Empty string is the unfilled state for this and the other text fields that start empty.
        /// The setters do no validation, so a caller can also store null. Code that calls string
        /// methods on these values should allow for either case.
        /// </summary>
        private String MeshId = String.Empty;
        public String meshId
        {
            get { return MeshId; }
            set { MeshId = value; }
        }

        private String SerialNo = String.Empty;
        public String serialNo
        {
            get { return SerialNo; }
            set { SerialNo = value; }
        }

        /// <summary>
        /// Unlike the counters, the three version fields start as "0" rather than empty. An
        /// instance whose versions were never assigned still reads as "0" instead of a blank.
        /// </summary>
        private String SoftwareVersion = "0";
        /// <summary>
        /// The public name is spelled sofwareVersion while its field is SoftwareVersion, so callers
        /// must use the property spelling exactly.
        /// </summary>
        public String sofwareVersion
        {
            get { return SoftwareVersion; }
            set { SoftwareVersion = value; }
        }

        /// <summary>
        /// Here the field is camelCase and the property PascalCase, the opposite of most members in
        /// this class.
        /// </summary>
        private String sLCVersion = "0";
        public String SLCVersion
        {
            get { return sLCVersion; }
            set { sLCVersion = value; }
        }

        private String hWVersion = "0";
        public String HWVersion
        {
            get { return hWVersion; }
            set { hWVersion = value; }
        }

        /// <summary>
        /// The SLC address and slot number are strings, so a value such as "012" keeps its leading
        /// zero. Compare them as text, or parse both sides first. Comparing "9" with "10" as text
        /// puts "10" first.
        /// </summary>
        private String SLCAddress = String.Empty;
        public String slcAddress
        {
            get { return SLCAddress; }
            set { SLCAddress = value; }
        }

        private String SlotNo = String.Empty;
        public String slotNo
        {
            get { return SlotNo; }
            set { SlotNo = value; }
        }

        /// <summary>
        /// Defaults to the text "Gateway", so a freshly constructed instance describes a gateway
        /// until deviceType is overwritten. Code building statistics for any other device kind has
        /// to set it explicitly.
        /// </summary>
        private String DeviceType = "Gateway";
        public String deviceType
        {
            get { return DeviceType; }
            set { DeviceType = value; }
        }

        private String MeshOptimizationLevel = String.Empty;
        public String meshOptimizationLevel
        {
            get { return MeshOptimizationLevel; }
            set { MeshOptimizationLevel = value; }
        }



        /// <summary>
        /// The counters from here on are stored as strings, not numbers, so they keep whatever
        /// format the filler produced. An empty value should be read as absent rather than zero.
        /// int.Parse on "" throws FormatException, while int.TryParse returns false and leaves 0.
        /// </summary>
        private String PowerFailRecoveryCount = String.Empty;
        public String powerFailRecoveryCount
        {
            get { return PowerFailRecoveryCount; }
            set { PowerFailRecoveryCount = value; }
        }


        private String PowerFailDetectionCount = String.Empty;
        public String powerFailDetectionCount
        {
            get { return PowerFailDetectionCount; }
            set { PowerFailDetectionCount = value; }
        }


        private String SlotRealignmentCounter = String.Empty;
        public String slotRealignmentCounter
        {
            get { return SlotRealignmentCounter; }
            set { SlotRealignmentCounter = value; }
        }


        private String PanelCommands = String.Empty;
        public String panelCommands
        {
            get { return PanelCommands; }
            set { PanelCommands = value; }
        }

        private String DMATransferFailCount = String.Empty;
        public String dMATransferFailCount
        {
            get { return DMATransferFailCount; }
            set { DMATransferFailCount = value; }
        }

        private String NextAvailableSlot = String.Empty;
        public String nextAvailableSlot
        {
            get { return NextAvailableSlot; }
            set { NextAvailableSlot = value; }
        }

        private String RescueModeEntryCount = String.Empty;
        public String rescueModeEntryCount
        {
            get { return RescueModeEntryCount; }
            set { RescueModeEntryCount = value; }
        }

        /// <summary>
        /// The field name repeats "Entry" while the property is eRMEntryCount, so search by the
        /// property when tracing uses.
        /// </summary>
        private String ERMEntryEntryCount = String.Empty;
        public String eRMEntryCount
        {
            get { return ERMEntryEntryCount; }
            set { ERMEntryEntryCount = value; }
        }

        private String SlotAllocationFailCount = String.Empty;
        public String slotAllocationFailCount
        {
            get { return SlotAllocationFailCount; }
            set { SlotAllocationFailCount = value; }
        }

        private String PartialLinkRecoveryFailCount = String.Empty;
        public String partialLinkRecoveryFailCount
        {
            get { return PartialLinkRecoveryFailCount; }
            set { PartialLinkRecoveryFailCount = value; }
        }

        private String PartialLinkRecoveryCount = String.Empty;
        public String partialLinkRecoveryCount
        {
            get { return PartialLinkRecoveryCount; }
            set { PartialLinkRecoveryCount = value; }
        }

        private String WalkieTalkieEntryCount = String.Empty;
        public String walkieTalkieEntryCount
        {
            get { return WalkieTalkieEntryCount; }
            set { WalkieTalkieEntryCount = value; }
        }

        private String WalkieTalkieDetectionCount = String.Empty;
        public String walkieTalkieDetectionCount
        {
            get { return WalkieTalkieDetectionCount; }
            set { WalkieTalkieDetectionCount = value; }
        }

        private String SlotTimeExceeded = String.Empty;
        public String slotTimeExceeded
        {
            get { return SlotTimeExceeded; }
            set { SlotTimeExceeded = value; }
        }


        private String JammingCount = String.Empty;
        public String jammingCount
        {
            get { return JammingCount; }
            set { JammingCount = value; }
        }

        /// <summary>
        /// Deriving a rate from retryCount and dataPacketsRecieved needs both parsed first. For
        /// example, "5" over "100" gives 0.05 only after conversion. If either is still empty, the
        /// parse fails rather than yielding zero.
        /// </summary>
        private String RetryCount = String.Empty;
        public String retryCount
        {
            get { return RetryCount; }
            set { RetryCount = value; }
        }

        private String DataPacketsRecieved = String.Empty;
        public String dataPacketsRecieved
        {
            get { return DataPacketsRecieved; }
            set { DataPacketsRecieved = value; }
        }


        private String FalseRSSIDetected = String.Empty;
        public String falseRSSIDetected
        {
            get { return FalseRSSIDetected; }
            set { FalseRSSIDetected = value; }
        }

        private String MeshOptimizationFailCount = String.Empty;
        public String meshOptimizationFailCount
        {
            get { return MeshOptimizationFailCount; }
            set { MeshOptimizationFailCount = value; }
        }

        private String MeshOptimizationCount = String.Empty;
        public String meshOptimizationCount
        {
            get { return MeshOptimizationCount; }
            set { MeshOptimizationCount = value; }
        }


        private String WatchDogResetCount = String.Empty;
        public String watchDogResetCount
        {
            get { return WatchDogResetCount; }
            set { WatchDogResetCount = value; }
        }


        /// <summary>
        /// The present, minimum and maximum noise floor values are three independent strings.
        /// Nothing here keeps the minimum at or below the present value or the maximum at or above
        /// it, so any ordering check belongs to whoever fills them.
        /// </summary>
        private String PresentNoiseFloor = String.Empty;
        public String presentNoiseFloor
        {
            get { return PresentNoiseFloor; }
            set { PresentNoiseFloor = value; }
        }

        private String MinNoiseFloor = String.Empty;
        public String minNoiseFloor
        {
            get { return MinNoiseFloor; }
            set { MinNoiseFloor = value; }
        }


        private String MaxNoiseFloor = String.Empty;
        public String maxNoiseFloor
        {
            get { return MaxNoiseFloor; }
            set { MaxNoiseFloor = value; }
        }


        /// <summary>
        /// The field and property differ only in the case of the first letter. The spelling
        /// THRESOLD is part of the public name and must be kept by callers.
        /// </summary>
        private String PHY_THRESOLD = String.Empty;
        public String pHY_THRESOLD
        {
            get { return PHY_THRESOLD; }
            set { PHY_THRESOLD = value; }
        }

        private String CommissioningModeCount = String.Empty;
        public String commissioningModeCount
        {
            get { return CommissioningModeCount; }
            set { CommissioningModeCount = value; }
        }

        /// <summary>
        /// This class never sets it, so until a caller assigns it the value is default(DateTime),
        /// which equals DateTime.MinValue. A comparison against DateTime.MinValue tells whether a
        /// statistics time was recorded.
        /// </summary>
        private DateTime StatsDateTime;
        public DateTime statsDateTime
        {
            get { return StatsDateTime; }
            set { StatsDateTime = value; }
        }


        #region FOR GATEWAY  adn APs

        /// <summary>
        /// Starts at Int32.MinValue (-2147483648) instead of 0, so a child count that was never
        /// assigned differs from a report of zero children. A test such as count &gt; 0 treats the
        /// unset value as no children. Code that prints it or adds to it will see the large
        /// negative number instead.
        /// </summary>
        private int NoOfChildforGateway = Int32.MinValue;
        public int noOfChildforGateway
        {
            get { return NoOfChildforGateway; }
            set { NoOfChildforGateway = value; }
        }

        /// <summary>
        /// Created empty with the instance, so the getter yields null only if a caller assigns
        /// null. Nothing ties its Count to noOfChildforGateway, so the two can disagree, for
        /// example a count of 3 beside an empty list.
        /// </summary>
        private List<string> LstGatewayChilds = new List<string>();
        public List<string> lstGatewayChilds
        {
            get { return LstGatewayChilds; }
            set { LstGatewayChilds = value; }
        }


        /// <summary>
        /// Sized with the literal 4, which equals I_RESERVEDBYTES. Its four slots start as null
        /// rather than empty strings, unlike the text fields above. The setter accepts an array of
        /// any length, so code reading indexes 0 to 3 depends on what was last assigned.
        /// </summary>
        private String[] AlphaReserved = new string[4];
        public String[] alphaReserved
        {
            get { return AlphaReserved; }
            set { AlphaReserved = value; }
        }

        #endregion 



        #region FILLED TO VIEW
        //List of Individual COMMANDS per device
        private List<MGWSTATS> LstMGWSTATS = new List<MGWSTATS>();
        /// <summary>
        /// The getter hands out the live list, so callers add or remove MGWSTATS entries directly
        /// on this instance. Assigning through the setter swaps in a different list object. After
        /// that, references taken earlier no longer see the instance's changes.
        /// </summary>
        public List<MGWSTATS> lstMGWSTATS
        {
            get { return LstMGWSTATS; }
            set { LstMGWSTATS = value; }
        }

        //List of Individual DEVICE STATISTICS
        private List<DeviceStatistics> LstDeviceStatistics = new List<DeviceStatistics>();
        /// <summary>
        /// Like the list above, it starts empty rather than null and is shared by reference.
        /// Nothing keys the entries, so if one device's statistics are added twice, both copies
        /// stay.
        /// </summary>
        public List<DeviceStatistics> lstDeviceStatistics
        {
            get { return LstDeviceStatistics; }
            set { LstDeviceStatistics = value; }
        }

        /// <summary>
        /// Kept apart from lstDeviceStatistics and stamped by its own statsDateTimeRSSI, so RSSI
        /// data and the other device statistics can be assigned at different times. Nothing here
        /// keeps the two lists the same length or in the same order.
        /// </summary>
        private List<DeviceStatisticsRSSI> LstDeviceStatisticsRSSI = new List<DeviceStatisticsRSSI>();
        public List<DeviceStatisticsRSSI> lstDeviceStatisticsRSSI
        {
            get { return LstDeviceStatisticsRSSI; }
            set { LstDeviceStatisticsRSSI = value; }
        }

        /// <summary>
        /// The property SLCForNeighbors reads and writes the field SLCForAllNeighbors. The list
        /// starts empty and is returned by reference.
        /// </summary>
        private List<string> SLCForAllNeighbors = new List<string>();
        public List<string> SLCForNeighbors
        {
            get { return SLCForAllNeighbors; }
            set { SLCForAllNeighbors = value; }
        }

        /// <summary>
        /// A timestamp separate from statsDateTime, left at DateTime.MinValue until set. Recording
        /// when RSSI data was taken therefore does not overwrite the general statistics time.
        /// </summary>
        private DateTime StatsDateTimeRSSI;
        public DateTime statsDateTimeRSSI
        {
            get { return StatsDateTimeRSSI; }
            set { StatsDateTimeRSSI = value; }
        }


        #region Multiple Gatway
        /// <summary>
        /// Preallocated to 512 * 3 = 1536 zero bytes, the same value as I_MULTIPLE_GATEWAY_BYTES,
        /// but the size is written as a literal. Changing one leaves the other unchanged. The
        /// getter returns the live array, so writes through it land in this instance, and the
        /// setter accepts an array of any length, or null.
        /// </summary>
        private byte[] byteArrayMultipleGateway = new byte[512 * 3];
        public byte[] bArrayMultipleGateway
        {
            get
            {
                return byteArrayMultipleGateway;
            }
            set
            {
                byteArrayMultipleGateway = value;
            }
        }
        /// <summary>
        /// A third timestamp, separate from statsDateTime and statsDateTimeRSSI. Its property name
        /// differs from the field only in the case of the "s" in "stats".
        /// </summary>
        private DateTime MGW_M2MStatsDateTime;
        public DateTime MGW_M2MstatsDateTime
        {
            get { return MGW_M2MStatsDateTime; }
            set { MGW_M2MStatsDateTime = value; }
        }
        #endregion

        #region Mesh To Mesh information

        /// <summary>
        /// The text values in this region all start empty. The "Own" group has hop level,
        /// mesh-to-mesh slot, master id and parent id fields that the numbered slots One to Four do
        /// not carry.
        /// </summary>
        private String Mesh2MeshSyncTrouble = String.Empty;
        public string mesh2MeshSyncTrouble
        {
            get { return Mesh2MeshSyncTrouble; }
            set { Mesh2MeshSyncTrouble = value; }
        }

        private String NetworkOwnId = String.Empty;
        public string networkOwnId
        {
            get { return NetworkOwnId; }
            set { NetworkOwnId = value; }
        }

        private String NetworkOwnType = String.Empty;
        public string networkOwnType
        {
            get { return NetworkOwnType; }
            set { NetworkOwnType = value; }
        }

        private String NetworkOwnHopLevel = String.Empty;
        public string networkOwnHopLevel
        {
            get { return NetworkOwnHopLevel; }
            set { NetworkOwnHopLevel = value; }
        }


        private String NetworkOwnMesh2MeshSlotNum = String.Empty;
        public string networkOwnMesh2MeshSlotNum
        {
            get { return NetworkOwnMesh2MeshSlotNum; }
            set { NetworkOwnMesh2MeshSlotNum = value; }
        }

        private String NetworkOwnTroubleInfo = String.Empty;
        public string networkOwnTroubleInfo
        {
            get { return NetworkOwnTroubleInfo; }
            set { NetworkOwnTroubleInfo = value; }
        }


        private String NetworkOwnFirmwareVer = String.Empty;
        public string networkOwnFirmwareVer
        {
            get { return NetworkOwnFirmwareVer; }
            set { NetworkOwnFirmwareVer = value; }
        }

        private String NetworkOwnMeshId = String.Empty;
        public string networkOwnMeshId
        {
            get { return NetworkOwnMeshId; }
            set { NetworkOwnMeshId = value; }
        }

        private String NetworkOwnOEMId = String.Empty;
        public string networkOwnOEMId
        {
            get { return NetworkOwnOEMId; }
            set { NetworkOwnOEMId = value; }
        }


        private String NetworkOwnMasterNetId = String.Empty;
        public string networkOwnMasterNetId
        {
            get { return NetworkOwnMasterNetId; }
            set { NetworkOwnMasterNetId = value; }
        }


        private String NetworkOwnParentNetId = String.Empty;
        public string networkOwnParentNetId
        {
            get { return NetworkOwnParentNetId; }
            set { NetworkOwnParentNetId = value; }
        }


        /// <summary>
        /// Slots One to Four repeat the same five values (id, firmware version, mesh id, OEM id and
        /// trouble info) as separately named properties rather than an array. There is no index to
        /// loop over, so adding a fifth slot means five more field and property pairs.
        /// </summary>
        private String NetworkIdOne = String.Empty;
        public string networkIdOne
        {
            get { return NetworkIdOne; }
            set { NetworkIdOne = value; }
        }

        private String NetworkFirmwareVerOne = String.Empty;
        public string networkFirmwareVerOne
        {
            get { return NetworkFirmwareVerOne; }
            set { NetworkFirmwareVerOne = value; }
        }

        private String NetworkMeshIdOne = String.Empty;
        public string networkMeshIdOne
        {
            get { return NetworkMeshIdOne; }
            set { NetworkMeshIdOne = value; }
        }

        private String NetworkOEMIdOne = String.Empty;
        public string networkOEMIdOne
        {
            get { return NetworkOEMIdOne; }
            set { NetworkOEMIdOne = value; }
        }

        private String NetworkTroubleInfoOne = String.Empty;
        public string networkTroubleInfoOne
        {
            get { return NetworkTroubleInfoOne; }
            set { NetworkTroubleInfoOne = value; }
        }

        private String NetworkIdTwo = String.Empty;
        public string networkIdTwo
        {
            get { return NetworkIdTwo; }
            set { NetworkIdTwo = value; }
        }

        private String NetworkFirmwareVerTwo = String.Empty;
        public string networkFirmwareVerTwo
        {
            get { return NetworkFirmwareVerTwo; }
            set { NetworkFirmwareVerTwo = value; }
        }

        private String NetworkMeshIdTwo = String.Empty;
        public string networkMeshIdTwo
        {
            get { return NetworkMeshIdTwo; }
            set { NetworkMeshIdTwo = value; }
        }

        private String NetworkOEMIdTwo = String.Empty;
        public string networkOEMIdTwo
        {
            get { return NetworkOEMIdTwo; }
            set { NetworkOEMIdTwo = value; }
        }

        private String NetworkTroubleInfoTwo = String.Empty;
        public string networkTroubleInfoTwo
        {
            get { return NetworkTroubleInfoTwo; }
            set { NetworkTroubleInfoTwo = value; }
        }

        private String NetworkIdThree = String.Empty;
        public string networkIdThree
        {
            get { return NetworkIdThree; }
            set { NetworkIdThree = value; }
        }

        private String NetworkFirmwareVerThree = String.Empty;
        public string networkFirmwareVerThree
        {
            get { return NetworkFirmwareVerThree; }
            set { NetworkFirmwareVerThree = value; }
        }

        private String NetworkMeshIdThree = String.Empty;
        public string networkMeshIdThree
        {
            get { return NetworkMeshIdThree; }
            set { NetworkMeshIdThree = value; }
        }

        private String NetworkOEMIdThree = String.Empty;
        public string networkOEMIdThree
        {
            get { return NetworkOEMIdThree; }
            set { NetworkOEMIdThree = value; }
        }

        private String NetworkTroubleInfoThree = String.Empty;
        public string networkTroubleInfoThree
        {
            get { return NetworkTroubleInfoThree; }
            set { NetworkTroubleInfoThree = value; }
        }

        private String NetworkIdFour = String.Empty;
        public string networkIdFour
        {
            get { return NetworkIdFour; }
            set { NetworkIdFour = value; }
        }

        private String NetworkFirmwareVerFour = String.Empty;
        public string networkFirmwareVerFour
        {
            get { return NetworkFirmwareVerFour; }
            set { NetworkFirmwareVerFour = value; }
        }

        private String NetworkMeshIdFour = String.Empty;
        public string networkMeshIdFour
        {
            get { return NetworkMeshIdFour; }
            set { NetworkMeshIdFour = value; }
        }

        private String NetworkOEMIdFour = String.Empty;
        public string networkOEMIdFour
        {
            get { return NetworkOEMIdFour; }
            set { NetworkOEMIdFour = value; }
        }

        private String NetworkTroubleInfoFour = String.Empty;
        public string networkTroubleInfoFour
        {
            get { return NetworkTroubleInfoFour; }
            set { NetworkTroubleInfoFour = value; }
        }

        /// <summary>
        /// Overlap groups 1 to 3 share one layout: a network id, then for Dev1 and Dev2 an SLC
        /// address "FrmNet", an SLC address "FrmOwn" and an RSSI value. Each part is a separate
        /// string, so clearing networkIdOverlap1 alone leaves that group's device entries as they
        /// were.
        /// </summary>
        private String NetworkIdOverlap1 = String.Empty;
        public string networkIdOverlap1
        {
            get { return NetworkIdOverlap1; }
            set { NetworkIdOverlap1 = value; }
        }


        /// <summary>
        /// The "FrmNet" and "FrmOwn" addresses for the same device are held apart, so both can be
        /// read back even when they differ.
        /// </summary>
        private String SLCAddr_Dev1_FrmNet_Overlap1 = String.Empty;
        public string sLCAddr_Dev1_FrmNet_Overlap1
        {
            get { return SLCAddr_Dev1_FrmNet_Overlap1; }
            set { SLCAddr_Dev1_FrmNet_Overlap1 = value; }
        }

        private String SLCAddr_Dev1_FrmOwn_Overlap1 = String.Empty;
        public string sLCAddr_Dev1_FrmOwn_Overlap1
        {
            get { return SLCAddr_Dev1_FrmOwn_Overlap1; }
            set { SLCAddr_Dev1_FrmOwn_Overlap1 = value; }
        }

        private String Net_RSSI_Dev1_Overlap1 = String.Empty;
        public string net_RSSI_Dev1_Overlap1
        {
            get { return Net_RSSI_Dev1_Overlap1; }
            set { Net_RSSI_Dev1_Overlap1 = value; }
        }

        private String SLCAddr_Dev2_FrmNet_Overlap1 = String.Empty;
        public string sLCAddr_Dev2_FrmNet_Overlap1
        {
            get { return SLCAddr_Dev2_FrmNet_Overlap1; }
            set { SLCAddr_Dev2_FrmNet_Overlap1 = value; }
        }

        private String SLCAddr_Dev2_FrmOwn_Overlap1 = String.Empty;
        public string sLCAddr_Dev2_FrmOwn_Overlap1
        {
            get { return SLCAddr_Dev2_FrmOwn_Overlap1; }
            set { SLCAddr_Dev2_FrmOwn_Overlap1 = value; }
        }

        private String Net_RSSI_Dev2_Overlap1 = String.Empty;
        public string net_RSSI_Dev2_Overlap1
        {
            get { return Net_RSSI_Dev2_Overlap1; }
            set { Net_RSSI_Dev2_Overlap1 = value; }
        }

        private String NetworkIdOverlap2 = String.Empty;
        public string networkIdOverlap2
        {
            get { return NetworkIdOverlap2; }
            set { NetworkIdOverlap2 = value; }
        }


        private String SLCAddr_Dev1_FrmNet_Overlap2 = String.Empty;
        public string sLCAddr_Dev1_FrmNet_Overlap2
        {
            get { return SLCAddr_Dev1_FrmNet_Overlap2; }
            set { SLCAddr_Dev1_FrmNet_Overlap2 = value; }
        }

        private String SLCAddr_Dev1_FrmOwn_Overlap2 = String.Empty;
        public string sLCAddr_Dev1_FrmOwn_Overlap2
        {
            get { return SLCAddr_Dev1_FrmOwn_Overlap2; }
            set { SLCAddr_Dev1_FrmOwn_Overlap2 = value; }
        }

        private String Net_RSSI_Dev1_Overlap2 = String.Empty;
        public string net_RSSI_Dev1_Overlap2
        {
            get { return Net_RSSI_Dev1_Overlap2; }
            set { Net_RSSI_Dev1_Overlap2 = value; }
        }

        private String SLCAddr_Dev2_FrmNet_Overlap2 = String.Empty;
        public string sLCAddr_Dev2_FrmNet_Overlap2
        {
            get { return SLCAddr_Dev2_FrmNet_Overlap2; }
            set { SLCAddr_Dev2_FrmNet_Overlap2 = value; }
        }

        private String SLCAddr_Dev2_FrmOwn_Overlap2 = String.Empty;
        public string sLCAddr_Dev2_FrmOwn_Overlap2
        {
            get { return SLCAddr_Dev2_FrmOwn_Overlap2; }
            set { SLCAddr_Dev2_FrmOwn_Overlap2 = value; }
        }

        private String Net_RSSI_Dev2_Overlap2 = String.Empty;
        public string net_RSSI_Dev2_Overlap2
        {
            get { return Net_RSSI_Dev2_Overlap2; }
            set { Net_RSSI_Dev2_Overlap2 = value; }
        }

        private String NetworkIdOverlap3 = String.Empty;
        public string networkIdOverlap3
        {
            get { return NetworkIdOverlap3; }
            set { NetworkIdOverlap3 = value; }
        }


        private String SLCAddr_Dev1_FrmNet_Overlap3 = String.Empty;
        public string sLCAddr_Dev1_FrmNet_Overlap3
        {
            get { return SLCAddr_Dev1_FrmNet_Overlap3; }
            set { SLCAddr_Dev1_FrmNet_Overlap3 = value; }
        }

        private String SLCAddr_Dev1_FrmOwn_Overlap3 = String.Empty;
        public string sLCAddr_Dev1_FrmOwn_Overlap3
        {
            get { return SLCAddr_Dev1_FrmOwn_Overlap3; }
            set { SLCAddr_Dev1_FrmOwn_Overlap3 = value; }
        }

        private String Net_RSSI_Dev1_Overlap3 = String.Empty;
        public string net_RSSI_Dev1_Overlap3
        {
            get { return Net_RSSI_Dev1_Overlap3; }
            set { Net_RSSI_Dev1_Overlap3 = value; }
        }

        private String SLCAddr_Dev2_FrmNet_Overlap3 = String.Empty;
        public string sLCAddr_Dev2_FrmNet_Overlap3
        {
            get { return SLCAddr_Dev2_FrmNet_Overlap3; }
            set { SLCAddr_Dev2_FrmNet_Overlap3 = value; }
        }

        private String SLCAddr_Dev2_FrmOwn_Overlap3 = String.Empty;
        public string sLCAddr_Dev2_FrmOwn_Overlap3
        {
            get { return SLCAddr_Dev2_FrmOwn_Overlap3; }
            set { SLCAddr_Dev2_FrmOwn_Overlap3 = value; }
        }

        private String Net_RSSI_Dev2_Overlap3 = String.Empty;
        public string net_RSSI_Dev2_Overlap3
        {
            get { return Net_RSSI_Dev2_Overlap3; }
            set { Net_RSSI_Dev2_Overlap3 = value; }
        }

        /// <summary>
        /// These sync values end the mesh-to-mesh text fields. Like the counters above, they are
        /// strings and carry no relation to one another that the class enforces.
        /// </summary>
        private String Mesh2MeshSyncLostCnt = String.Empty;
        public string mesh2MeshSyncLostCnt
        {
            get { return Mesh2MeshSyncLostCnt; }
            set { Mesh2MeshSyncLostCnt = value; }
        }

        private String Mesh2MeshLastSyncLostReason = String.Empty;
        public string mesh2MeshLastSyncLostReason
        {
            get { return Mesh2MeshLastSyncLostReason; }
            set { Mesh2MeshLastSyncLostReason = value; }
        }

        private String Mesh2MeshTimeSyncRetryCnt = String.Empty;
        public string mesh2MeshTimeSyncRetryCnt
        {
            get { return Mesh2MeshTimeSyncRetryCnt; }
            set { Mesh2MeshTimeSyncRetryCnt = value; }
        }

        private String Mesh2MeshTimeSyncAlgoRunCnt = String.Empty;
        public string mesh2MeshTimeSyncAlgoRunCnt
        {
            get { return Mesh2MeshTimeSyncAlgoRunCnt; }
            set { Mesh2MeshTimeSyncAlgoRunCnt = value; }
        }

        /// <summary>
        /// Preallocated to 20 zero bytes, written as a literal that equals
        /// I_MESH2MESH_RESERVED_BYTES. As with the multiple-gateway buffer, the getter exposes the
        /// live array and the setter takes any length.
        /// </summary>
        private byte[] byteArrayMesh2MeshReserved = new byte[20];
        public byte[] bArrayMesh2MeshReserved
        {
            get
            {
                return byteArrayMesh2MeshReserved;
            }
            set
            {
                byteArrayMesh2MeshReserved = value;
            }
        }


        #endregion

        #region

        /////////////////////////////////////////////////////////// OWN mesg
        private String TroubleInfoOwnErrorMesg = String.Empty;
        /// <summary>
        /// These error-message strings sit beside the raw trouble-info and RSSI values but are
        /// stored independently. Nothing in the class derives a message from networkTroubleInfoOne
        /// or the overlap RSSI fields. A caller that changes a raw value has to update the matching
        /// message itself if the two are to agree.
        /// </summary>
        public string troubleInfoOwnErrorMesg
        {
            get { return TroubleInfoOwnErrorMesg; }
            set { TroubleInfoOwnErrorMesg = value; }
        }

        private String TroubleInfoOneErrorMesg = String.Empty;
        public string troubleInfoOneErrorMesg
        {
            get { return TroubleInfoOneErrorMesg; }
            set { TroubleInfoOneErrorMesg = value; }
        }

        private String TroubleInfoTwoErrorMesg = String.Empty;
        public string troubleInfoTwoErrorMesg
        {
            get { return TroubleInfoTwoErrorMesg; }
            set { TroubleInfoTwoErrorMesg = value; }
        }

        private String TroubleInfoThreeErrorMesg = String.Empty;
        public string troubleInfoThreeErrorMesg
        {
            get { return TroubleInfoThreeErrorMesg; }
            set { TroubleInfoThreeErrorMesg = value; }
        }

        private String TroubleInfoFourErrorMesg = String.Empty;
        public string troubleInfoFourErrorMesg
        {
            get { return TroubleInfoFourErrorMesg; }
            set { TroubleInfoFourErrorMesg = value; }
        }

        /// <summary>
        /// Message slots 1 to 6 are independent strings, and the class links no message number to
        /// any raw value.
        /// </summary>
        private String RssiOverlap1ErrorMesg = String.Empty;
        public string rssiOverlap1ErrorMesg
        {
            get { return RssiOverlap1ErrorMesg; }
            set { RssiOverlap1ErrorMesg = value; }
        }

        /// <summary>
        /// Named in a DeviceTypeRSSI_a_b and DeviceTypeRSSI_a_Ownb pattern, where a is 1 or 2 and b
        /// runs from 1 to 3. This is the same two-by-three shape as the Dev1/Dev2 and Overlap1 to
        /// Overlap3 fields, but the class itself does not connect them.
        /// </summary>
        private String DeviceTypeRSSI_1_1 = String.Empty;
        public string deviceTypeRSSI_1_1
        {
            get { return DeviceTypeRSSI_1_1; }
            set { DeviceTypeRSSI_1_1 = value; }
        }

        private String DeviceTypeRSSI_1_Own1 = String.Empty;
        public string deviceTypeRSSI_1_Own1
        {
            get { return DeviceTypeRSSI_1_Own1; }
            set { DeviceTypeRSSI_1_Own1 = value; }
        }

        private String DeviceTypeRSSI_2_1 = String.Empty;
        public string deviceTypeRSSI_2_1
        {
            get { return DeviceTypeRSSI_2_1; }
            set { DeviceTypeRSSI_2_1 = value; }
        }

        private String DeviceTypeRSSI_2_Own1 = String.Empty;
        public string deviceTypeRSSI_2_Own1
        {
            get { return DeviceTypeRSSI_2_Own1; }
            set { DeviceTypeRSSI_2_Own1 = value; }
        }

        private String DeviceTypeRSSI_1_2 = String.Empty;
        public string deviceTypeRSSI_1_2
        {
            get { return DeviceTypeRSSI_1_2; }
            set { DeviceTypeRSSI_1_2 = value; }
        }

        private String DeviceTypeRSSI_1_Own2 = String.Empty;
        public string deviceTypeRSSI_1_Own2
        {
            get { return DeviceTypeRSSI_1_Own2; }
            set { DeviceTypeRSSI_1_Own2 = value; }
        }

        private String DeviceTypeRSSI_2_2 = String.Empty;
        public string deviceTypeRSSI_2_2
        {
            get { return DeviceTypeRSSI_2_2; }
            set { DeviceTypeRSSI_2_2 = value; }
        }

        private String DeviceTypeRSSI_2_Own2 = String.Empty;
        public string deviceTypeRSSI_2_Own2
        {
            get { return DeviceTypeRSSI_2_Own2; }
            set { DeviceTypeRSSI_2_Own2 = value; }
        }

        private String DeviceTypeRSSI_1_3 = String.Empty;
        public string deviceTypeRSSI_1_3
        {
            get { return DeviceTypeRSSI_1_3; }
            set { DeviceTypeRSSI_1_3 = value; }
        }

        private String DeviceTypeRSSI_1_Own3 = String.Empty;
        public string deviceTypeRSSI_1_Own3
        {
            get { return DeviceTypeRSSI_1_Own3; }
            set { DeviceTypeRSSI_1_Own3 = value; }
        }

        private String DeviceTypeRSSI_2_3 = String.Empty;
        public string deviceTypeRSSI_2_3
        {
            get { return DeviceTypeRSSI_2_3; }
            set { DeviceTypeRSSI_2_3 = value; }
        }

        private String DeviceTypeRSSI_2_Own3 = String.Empty;
        public string deviceTypeRSSI_2_Own3
        {
            get { return DeviceTypeRSSI_2_Own3; }
            set { DeviceTypeRSSI_2_Own3 = value; }
        }

        private String RssiOverlap2ErrorMesg = String.Empty;
        public string rssiOverlap2ErrorMesg
        {
            get { return RssiOverlap2ErrorMesg; }
            set { RssiOverlap2ErrorMesg = value; }
        }

        private String RssiOverlap3ErrorMesg = String.Empty;
        public string rssiOverlap3ErrorMesg
        {
            get { return RssiOverlap3ErrorMesg; }
            set { RssiOverlap3ErrorMesg = value; }
        }

        private String RssiOverlap4ErrorMesg = String.Empty;
        public string rssiOverlap4ErrorMesg
        {
            get { return RssiOverlap4ErrorMesg; }
            set { RssiOverlap4ErrorMesg = value; }
        }

        private String RssiOverlap5ErrorMesg = String.Empty;
        public string rssiOverlap5ErrorMesg
        {
            get { return RssiOverlap5ErrorMesg; }
            set { RssiOverlap5ErrorMesg = value; }
        }

        private String RssiOverlap6ErrorMesg = String.Empty;
        public string rssiOverlap6ErrorMesg
        {
            get { return RssiOverlap6ErrorMesg; }
            set { RssiOverlap6ErrorMesg = value; }
        }
        #endregion

        #endregion FILLED TO VIEW




        #region FIELD EXPOSED FROM DECODING 
        /// <summary>
        /// The array initializers above repeat these values as literals (4, 512 * 3 = 1536 and 20).
        /// Editing a constant leaves the allocated sizes unchanged, and resizing an array leaves
        /// the constant as it was.
        /// </summary>
        private const int I_RESERVEDBYTES = 4;
        private const int I_MULTIPLE_GATEWAY_BYTES = 512 * 3;
        private const int I_MESH2MESH_RESERVED_BYTES = 20;
        #endregion FIELD EXPOSED FROM DECODING

    }

    /// <summary>
    /// Records one master network's synchronization details and a set of fault flags. An instance
    /// reaches a NetworkStatisticsData only by being added to its lstMGWSTATS list. Every flag
    /// starts false, so a default-constructed entry reports no faults until a caller sets them.
    /// </summary>
    [Serializable]
    public class MGWSTATS
    {
        /// <summary>
        /// The property masterNetworkID reads and writes the field NetworkID. To find every use,
        /// search for the property name rather than the field.
        /// </summary>
        private String NetworkID = string.Empty;
        public String masterNetworkID
        {
            get { return NetworkID; }
            set { NetworkID = value; }
        }

        /// <summary>
        /// The synchronization status is free text rather than an enum, so comparisons against it
        /// depend on the exact spelling and case that the filler chose.
        /// </summary>
        private String SynchronizationStatus = string.Empty;
        public String synchronizationStatus
        {
            get { return SynchronizationStatus; }
            set { SynchronizationStatus = value; }
        }

        /// <summary>
        /// Left at DateTime.MinValue until set and independent of the parent object's timestamps,
        /// so each entry can carry its own time.
        /// </summary>
        private DateTime MGWStatsDateTime;
        public DateTime MGWstatsDateTime
        {
            get { return MGWStatsDateTime; }
            set { MGWStatsDateTime = value; }
        }

        private bool CircularHopFault = false;
        public bool circularHopFault
        {
            get { return CircularHopFault; }
            set { CircularHopFault = value; }
        }

        /// <summary>
        /// The flags are independent booleans, and no summary flag is derived from the others.
        /// </summary>
        private bool Linear_Hop_GREATER_255 = false;
        public bool linear_Hop_GREATER_255
        {
            get { return Linear_Hop_GREATER_255; }
            set { Linear_Hop_GREATER_255 = value; }
        }

        private bool Neighbor_3 = false;
        public bool neighbor_3
        {
            get { return Neighbor_3; }
            set { Neighbor_3 = value; }
        }

        private bool ParentMismatch = false;
        public bool parentMismatch
        {
            get { return ParentMismatch; }
            set { ParentMismatch = value; }
        }

        private bool PatternClash = false;
        public bool patternClash
        {
            get { return PatternClash; }
            set { PatternClash = value; }
        }

        private bool SeedClash = false;
        public bool seedClash
        {
            get { return SeedClash; }
            set { SeedClash = value; }
        }

        private bool TimeDiff_More_3s = false;
        public bool timeDiff_More_3s
        {
            get { return TimeDiff_More_3s; }
            set { TimeDiff_More_3s = value; }
        }

        private bool LocalFault = false;
        public bool localFault
        {
            get { return LocalFault; }
            set { LocalFault = value; }
        }

        /// <summary>
        /// Nothing prevents localFault and globalFault from both being true, or from both being
        /// false while other flags are set. Code that reports a single fault level has to decide
        /// precedence itself.
        /// </summary>
        private bool GlobalFault = false;
        public bool globalFault
        {
            get { return GlobalFault; }
            set { GlobalFault = value; }
        }

    }

}
