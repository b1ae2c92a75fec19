using System;
using System.Collections.Generic;
using System.Diagnostics;
using Honeywell.WirelessTool.WirelessInterfaces;
using static Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// Class to store the device statistics data 
    /// </summary>
    [Serializable]
    public class DeviceStatistics
    {
        /// <summary>
        /// Fixes the initial length of the neighbour RSSI and neighbour slot arrays, so both start
        /// with eight null entries and index i of one pairs with index i of the other.
        /// </summary>
        private const int I_RSSI_Neighbors = 8;
        /// <summary>
        /// Initial length of BatteryLevelIndication; a setter may replace the array with one of any
        /// length, so readers should use the array's own Length rather than this constant.
        /// </summary>
        private const int I_Battery_Numbers = 4;
        /// <summary>
        /// Initial length of BatteryLevelIndicationAV, kept separate from I_Battery_Numbers so
        /// either array can change size without the other.
        /// </summary>
        private const int I_Battery_Numbers_AV = 4;
        /// <summary>
        /// Initial length of the reserved statistics array; its entries are never filled by this
        /// class and start as null.
        /// </summary>
        private const int I_RESERVEDBYTES_DeviceStatistics = 2;

        /// <summary>
        /// Every scalar statistic is held as text and starts as the empty string, so a field the
        /// device never reported reads as "" rather than null or zero.
        /// </summary>
        private string MeshId = string.Empty;
        private string deviceSerialNumber = string.Empty;
        /// <summary>
        /// Array elements start as null, not "", unlike the scalar fields; code that formats these
        /// entries must handle null.
        /// </summary>
        private String[] RSSIFrom8Neighbors = new string[I_RSSI_Neighbors];
        private String[] SlotFor8Neighbors = new string[I_RSSI_Neighbors];
        private string DeviceSlotNumber = string.Empty;
        private string Parent1SlotNumber = string.Empty;
        private string Parent2SlotNumber = string.Empty;
        private string Child1SlotNumber = string.Empty;
        private string Child2SlotNumber = string.Empty;
        private string Child3SlotNumber = string.Empty;
        private string Child4SlotNumber = string.Empty;
        private string MinRSSIReceivedFromP1 = string.Empty;
        private string MinRSSIReceivedFromP2 = string.Empty;
        private string CurrentRSSIReceivedFromP1 = string.Empty;
        private string CurrentRSSIReceivedFromP2 = string.Empty;
        private string TimeSyncCorrectionFromP1 = string.Empty;
        private string TimeSyncCorrectionFromP2 = string.Empty;
        private string WorstCaseTimeSyncCorrectionFromP1 = string.Empty;
        private string WorstCaseTimeSyncCorrectionFromP2 = string.Empty;
        private string WatchDogReset = string.Empty;
        private string DeviceRejoinEvent = string.Empty;
        private string HealthPacketRetryWithRespectToP1 = string.Empty;
        private string HealthPacketRetryWithRespectToP2 = string.Empty;
        private string CompleteHealthPacketRetry = string.Empty;
        private string CommissioningModeCRCCount = string.Empty;
        private string NormalModeCRCCount = string.Empty;
        /// <summary>
        /// Holds four battery readings by default; the AV variant below is a separate array and
        /// setting one never changes the other.
        /// </summary>
        private string[] BatteryLevelIndication = new string[I_Battery_Numbers];
        private string OverallBatteryStatus = string.Empty;
        private string OverallBatteryVCC = string.Empty;
        private string LowBatteryCounter = string.Empty;
        private string PartialLinkRecoveryCount = string.Empty;
        private string SensorValueCount = string.Empty;
        private string PanelCommandCount = string.Empty;
        private string LastfailedState = string.Empty;
        private string FalseRSSIDetected = string.Empty;
        private string NoHealthTrafficCount = string.Empty;
        private string SlotTimeExceeded = string.Empty;
        private string PresentNoiseFloor = string.Empty;
        private string MinNoiseFloor = string.Empty;
        private string DataPacketsGenerated = string.Empty;
        private string DataPacketsRouted = string.Empty;
        private string MaxNoiseFloor = string.Empty;
        private string PHY_THRESOLD = string.Empty;
        private string WalkieTalkieDetectionCount = string.Empty;
        private string TamperTroubleCount = string.Empty;
        private string SlotTimeExitCount = string.Empty;
        private String[] AlphaReservedDeviceStatistics = new string[I_RESERVEDBYTES_DeviceStatistics];
        private string DeviceSLCAddress = string.Empty;
        /// <summary>
        /// Left at the default value of NodeType until deviceType is set.
        /// </summary>
        private NodeType DeviceType;
        private String[] BatteryLevelIndicationAV = new string[I_Battery_Numbers_AV];

        /// <summary>
        /// These three public fields bypass the property pattern used elsewhere and are never
        /// assigned here, so they stay at their type's default until a caller fills them.
        /// </summary>
        public AVBaseConfig1 AVBaseConfig1;

        public AVBaseConfig2 AVBaseConfig2;

        public AVBaseBatteryInfo AVBatteryInfo;

        /// <summary>
        /// The Axon V fields below start as the empty string like the other scalar statistics.
        /// </summary>
        private string CoulomnCounter = string.Empty;
        private string MinTemperature = string.Empty;
        private string CurTemperature = string.Empty;
        private string MaxTemperature = string.Empty;

        private string RFAppVerNum = string.Empty;
        private string RFAppBuildNum = string.Empty;
        private string HardwareVer = string.Empty;

        /// <summary>
        /// Store mesh ID
        /// </summary>
        public string meshId
        {
            set
            {
                this.MeshId = value;
            }
            get
            {
                return this.MeshId;
            }
        }

        /// <summary>
        /// Store device serial number
        /// </summary>
        public string DeviceSerialNumber
        {
            set
            {
                this.deviceSerialNumber = value;
            }
            get
            {
                return deviceSerialNumber;
            }
        }

        /// <summary>
        /// RSSI from the 8 neighbouring nodes
        /// </summary>
        public String[] rSSIFrom8Neighbors
        {
            set
            {
                // The setter stores the caller's array reference, not a copy, so later changes to
                // that array show through this object.
                this.RSSIFrom8Neighbors = value;
            }
            get
            {
                return RSSIFrom8Neighbors;
            }
        }

        /// <summary>
        /// Slot number of the 8 neighbouring nodes
        /// </summary>
        public String[] slotFor8Neighbors
        {
            set
            {
                // Stored by reference like rSSIFrom8Neighbors; keep both arrays the same length so
                // the index pairing holds.
                this.SlotFor8Neighbors = value;
            }
            get
            {
                return SlotFor8Neighbors;
            }
        }

        /// <summary>
        /// Slot number of the device
        /// </summary>
        public string deviceSlotNumber
        {
            set
            {
                this.DeviceSlotNumber = value;
            }
            get
            {
                return DeviceSlotNumber;
            }
        }

        /// <summary>
        /// Slot number of parent1
        /// </summary>
        public string parent1SlotNumber
        {
            set
            {
                this.Parent1SlotNumber = value;
            }
            get
            {
                return this.Parent1SlotNumber;
            }
        }

        /// <summary>
        /// Slot number of parent2
        /// </summary>
        public string parent2SlotNumber
        {
            set
            {
                this.Parent2SlotNumber = value;
            }
            get
            {
                return Parent2SlotNumber;
            }
        }

        /// <summary>
        /// Slot number of child1
        /// </summary>
        public string child1SlotNumber
        {
            set
            {
                this.Child1SlotNumber = value;
            }
            get
            {
                return Child1SlotNumber;
            }
        }

        /// <summary>
        /// Slot number of child2
        /// </summary>
        public string child2SlotNumber
        {
            set
            {
                this.Child2SlotNumber = value;
            }
            get
            {
                return Child2SlotNumber;
            }
        }

        /// <summary>
        /// Slot number of child3
        /// </summary>
        public string child3SlotNumber
        {
            set
            {
                this.Child3SlotNumber = value;
            }
            get
            {
                return Child3SlotNumber;
            }
        }

        /// <summary>
        /// Slot number of  child4
        /// </summary>
        public string child4SlotNumber
        {
            set
            {
                this.Child4SlotNumber = value;
            }
            get
            {
                return Child4SlotNumber;
            }
        }

        /// <summary>
        /// Minimum RSSI value received from first parent
        /// </summary>
        public string minRSSIReceivedFromP1
        {
            set
            {
                this.MinRSSIReceivedFromP1 = value;
            }
            get
            {
                return MinRSSIReceivedFromP1;
            }
        }

        /// <summary>
        /// Minimum RSSI value received from second parent
        /// </summary>
        public string minRSSIReceivedFromP2
        {
            set
            {
                this.MinRSSIReceivedFromP2 = value;
            }
            get
            {
                return MinRSSIReceivedFromP2;
            }
        }

        /// <summary>
        /// Latest RSSI value received from parent1
        /// </summary>
        public string currentRSSIReceivedFromP1
        {
            set
            {
                this.CurrentRSSIReceivedFromP1 = value;
            }
            get
            {
                return CurrentRSSIReceivedFromP1;
            }
        }

        /// <summary>
        /// Latest RSSI value received from perent2
        /// </summary>
        public string currentRSSIReceivedFromP2
        {
            set
            {
                this.CurrentRSSIReceivedFromP2 = value;
            }
            get
            {
                return CurrentRSSIReceivedFromP2;
            }
        }

        /// <summary>
        /// Time sync correction with respect to parent1
        /// </summary>
        public string timeSyncCorrectionFromP1
        {
            set
            {
                this.TimeSyncCorrectionFromP1 = value;
            }
            get
            {
                return TimeSyncCorrectionFromP1;
            }
        }

        /// <summary>
        /// Time sync correction with respect to parent2
        /// </summary>
        public string timeSyncCorrectionFromP2
        {
            set
            {
                this.TimeSyncCorrectionFromP2 = value;
            }
            get
            {
                return TimeSyncCorrectionFromP2;
            }
        }

        /// <summary>
        /// Worst case time sync correction with parent1
        /// </summary>
        public string worstCaseTimeSyncCorrectionFromP1
        {
            set
            {
                this.WorstCaseTimeSyncCorrectionFromP1 = value;
            }
            get
            {
                return WorstCaseTimeSyncCorrectionFromP1;
            }
        }

        /// <summary>
        /// Worst case time sync correction with parent2
        /// </summary>
        public string worstCaseTimeSyncCorrectionFromP2
        {
            set
            {
                this.WorstCaseTimeSyncCorrectionFromP2 = value;
            }
            get
            {
                return WorstCaseTimeSyncCorrectionFromP2;
            }
        }

        /// <summary>
        /// Watchdog reset count of the device
        /// </summary>
        public string watchDogReset
        {
            set
            {
                this.WatchDogReset = value;
            }
            get
            {
                return WatchDogReset;
            }
        }

        /// <summary>
        /// Number of times device has rejoined the network
        /// </summary>
        public string deviceRejoinEvent
        {
            set
            {
                this.DeviceRejoinEvent = value;
            }
            get
            {
                return DeviceRejoinEvent;
            }
        }

        /// <summary>
        /// Number of time the device had retried for heartbeat to parent1
        /// </summary>
        public string healthPacketRetryWithRespectToP1
        {
            set
            {
                this.HealthPacketRetryWithRespectToP1 = value;
            }
            get
            {
                return HealthPacketRetryWithRespectToP1;
            }
        }

        /// <summary>
        /// Number of time the device had retried for heartbeat to parent2
        /// </summary>
        public string healthPacketRetryWithRespectToP2
        {
            set
            {
                this.HealthPacketRetryWithRespectToP2 = value;
            }
            get
            {
                return HealthPacketRetryWithRespectToP2;
            }
        }

        /// <summary>
        /// Total number of heartbeat retries
        /// </summary>
        public string completeHealthPacketRetry
        {
            set
            {
                this.CompleteHealthPacketRetry = value;
            }
            get
            {
                return CompleteHealthPacketRetry;
            }
        }

        /// <summary>
        /// Number of commissioning mode CRC errors detected by device
        /// </summary>
        public string commissioningModeCRCCount
        {
            set
            {
                this.CommissioningModeCRCCount = value;
            }
            get
            {
                return CommissioningModeCRCCount;
            }
        }

        /// <summary>
        /// Number of normal mode CRC errors detected by device
        /// </summary>
        public string normalModeCRCCount
        {
            set
            {
                this.NormalModeCRCCount = value;
            }
            get
            {
                return NormalModeCRCCount;
            }
        }

        /// <summary>
        /// Battery level
        /// </summary>
        public String[] batteryLevelIndication
        {
            set
            {
                // Replaces the whole array by reference; nothing here checks that the new length
                // matches I_Battery_Numbers.
                this.BatteryLevelIndication = value;
            }
            get
            {
                return BatteryLevelIndication;
            }
        }

        /// <summary>
        /// Gets the Overall battery status
        /// </summary>
        public string overallBatteryStatus
        {
            set
            {
                this.OverallBatteryStatus = value;
            }
            get
            {
                return OverallBatteryStatus;
            }
        }

        /// <summary>
        /// Gets the Overall battery VCC
        /// </summary>
        public string overallBatteryVCC
        {
            set
            {
                this.OverallBatteryVCC = value;
            }
            get
            {
                return OverallBatteryVCC;
            }
        }

        /// <summary>
        /// Gets the low battery counter
        /// </summary>
        public string lowBatteryCounter
        {
            set
            {
                this.LowBatteryCounter = value;
            }
            get
            {
                return LowBatteryCounter;
            }
        }

        /// <summary>
        /// Number of time partial link recovery happened in the network
        /// </summary>
        public string partialLinkRecoveryCount
        {
            set
            {
                this.PartialLinkRecoveryCount = value;
            }
            get
            {
                return PartialLinkRecoveryCount;
            }
        }

        /// <summary>
        /// Sensor Value Count
        /// </summary>
        public string sensorValueCount
        {
            set
            {
                this.SensorValueCount = value;
            }
            get
            {
                return SensorValueCount;
            }
        }

        /// <summary>
        /// Panel command count
        /// </summary>
        public string panelCommandCount
        {
            set
            {
                this.PanelCommandCount = value;
            }
            get
            {
                return PanelCommandCount;
            }
        }

        /// <summary>
        /// Reason for last failed state in the device from parent node reference
        /// </summary>
        public string lastfailedState
        {
            set
            {
                this.LastfailedState = value;
            }
            get
            {
                return LastfailedState;
            }

        }

        /// <summary>
        /// False RSSI detection value of the device
        /// </summary>
        public string falseRSSIDetected
        {
            set
            {
                this.FalseRSSIDetected = value;
            }
            get
            {
                return FalseRSSIDetected;
            }
        }

        /// <summary>
        /// Gets the Number of times node was detected without a health packet transmission.
        /// </summary>
        public string noHealthTrafficCount
        {
            set
            {
                this.NoHealthTrafficCount = value;
            }
            get
            {
                return NoHealthTrafficCount;
            }
        }

        /// <summary>
        /// Slot time exceeded count
        /// </summary>
        public string slotTimeExceeded
        {
            set
            {
                this.SlotTimeExceeded = value;
            }
            get
            {
                return SlotTimeExceeded;
            }
        }

        /// <summary>
        /// Present Noise Floor
        /// </summary>
        public string presentNoiseFloor
        {
            set
            {
                this.PresentNoiseFloor = value;
            }
            get
            {
                return PresentNoiseFloor;
            }
        }

        /// <summary>
        /// Gets the minimum noise floor.
        /// </summary>
        public string minNoiseFloor
        {
            set
            {
                this.MinNoiseFloor = value;
            }
            get
            {
                return MinNoiseFloor;
            }
        }

        /// <summary>
        /// Number of data packets generated
        /// </summary>
        public string dataPacketsGenerated
        {
            set
            {
                this.DataPacketsGenerated = value;
            }
            get
            {
                return DataPacketsGenerated;
            }
        }

        /// <summary>
        /// Number of data packets routed
        /// </summary>
        public string dataPacketsRouted
        {
            set
            {
                this.DataPacketsRouted = value;
            }
            get
            {
                return DataPacketsRouted;
            }
        }

        /// <summary>
        /// Gets the maximum noise floor.
        /// </summary>
        public string maxNoiseFloor
        {
            set
            {
                this.MaxNoiseFloor = value;
            }
            get
            {
                return MaxNoiseFloor;
            }
        }

        /// <summary>
        /// Gets the PHY_THRESOLD value of the device
        /// </summary>
        public string pHY_THRESOLD
        {
            set
            {
                this.PHY_THRESOLD = value;
            }
            get
            {
                return PHY_THRESOLD;
            }
        }

        /// <summary>
        /// Gets the number of times a walkie talkie was detected
        /// </summary>
        public string walkieTalkieDetectionCount
        {
            set
            {
                this.WalkieTalkieDetectionCount = value;
            }
            get
            {
                return WalkieTalkieDetectionCount;
            }
        }

        /// <summary>
        /// Gets the Tamper trouble count
        /// </summary>
        public string tamperTroubleCount
        {
            set
            {
                this.TamperTroubleCount = value;
            }
            get
            {
                return TamperTroubleCount;
            }
        }

        /// <summary>
        /// Slot time exit count
        /// </summary>
        public string slotTimeExitCount
        {
            set
            {
                this.SlotTimeExitCount = value;
            }
            get
            {
                return SlotTimeExitCount;
            }
        }

        /// <summary>
        /// Alpha Reserved Device Statistics
        /// </summary>
        public String[] alphaReservedDeviceStatistics
        {
            set
            {
                // Stored by reference without a length check.
                this.AlphaReservedDeviceStatistics = value;
            }
            get
            {
                return AlphaReservedDeviceStatistics;
            }
        }

        /// <summary>
        /// Device address in SLC288
        /// </summary>
        public string deviceSLCAddress
        {
            set
            {
                this.DeviceSLCAddress = value;
            }
            get
            {
                return DeviceSLCAddress;
            }
        }

        /// <summary>
        /// Node type (ex : WIN, HRD60, BLACKBOX etc)
        /// </summary>
        public NodeType deviceType
        {
            set
            {
                this.DeviceType = value;
            }
            get
            {
                return DeviceType;
            }
        }

        /// <summary>
        /// Battery level
        /// </summary>
        public String[] batteryLevelIndicationAV
        {
            set
            {
                // Stored by reference without a length check against I_Battery_Numbers_AV.
                this.BatteryLevelIndicationAV = value;
            }
            get
            {
                return BatteryLevelIndicationAV;
            }
        }
        /// <summary>
        /// Coulumn Counter for Axon V
        /// </summary>
        public string coulomnCounter
        {
            set
            {
                this.CoulomnCounter = value;
            }
            get
            {
                return CoulomnCounter;
            }
        }

        /// <summary>
        /// MinTemperature for Axon V
        /// </summary>
        public string minTemperature
        {
            set
            {
                this.MinTemperature = value;
            }
            get
            {
                return MinTemperature;
            }
        }

        /// <summary>
        /// CurTemperature for Axon V
        /// </summary>
        public string curTemperature
        {
            set
            {
                this.CurTemperature = value;
            }
            get
            {
                return CurTemperature;
            }
        }

        /// <summary>
        /// MaxTemperature for Axon V
        /// </summary>
        public string maxTemperature
        {
            set
            {
                this.MaxTemperature = value;
            }
            get
            {
                return MaxTemperature;
            }
        }
         /// <summary>
        /// RFAppVerNum for Axon V
        /// </summary>
        public string rfAppVerNum
        {
            set
            {
                this.RFAppVerNum = value;
            }
            get
            {
                return RFAppVerNum;
            }
        }
         /// <summary>
        /// RFAppBuildNum for Axon V
        /// </summary>
        public string rfAppBuildNum
        {
            set
            {
                this.RFAppBuildNum = value;
            }
            get
            {
                return RFAppBuildNum;
            }
        }
         /// <summary>
        /// HardwareVer for Axon V
        /// </summary>
        public string hardwareVer
        {
            set
            {
                this.HardwareVer = value;
            }
            get
            {
                return HardwareVer;
            }
        }

      }
    /// <summary>
    /// Class to store RSSI information of a device.
    /// </summary>
    [Serializable]
    public class DeviceStatisticsRSSI
    {
        /// <summary>
        /// Fixes the initial length of the neighbour RSSI array to 50 entries, much larger than the
        /// eight kept per device in DeviceStatistics.
        /// </summary>
        private const int I_RSSI_NeighborsInDevice = 50;

        private string DeviceSLCAddress = string.Empty;
        private string deviceSerialNumber = string.Empty;
        /// <summary>
        /// Entries start as null; a device that reports fewer neighbours leaves the trailing
        /// entries null.
        /// </summary>
        private string[] RSSIFromNeighbors = new string[I_RSSI_NeighborsInDevice];
        private NodeType DeviceType;
        /// <summary>
        /// Device address in SLC288
        /// </summary>
        public string deviceSLCAddress
        {
            set
            {
                this.DeviceSLCAddress = value;
            }
            get
            {
                return DeviceSLCAddress;
            }
        }

        /// <summary>
        /// Node type (ex : WIN, HRD60, BLACKBOX etc)
        /// </summary>
        public NodeType deviceType
        {
            set
            {
                this.DeviceType = value;
            }
            get
            {
                return DeviceType;
            }
        }

        /// <summary>
        /// Device serial number.
        /// </summary>
        public string DeviceSerialNumber
        {
            set
            {
                this.deviceSerialNumber = value;
            }
            get
            {
                return deviceSerialNumber;
            }
        }

        /// <summary>
        /// RSSI of transmissions received from the neighbours	
        /// </summary>
        public string[] rSSIFromNeighbors
        {
            set
            {
                // Stores the caller's array by reference, and the new length can differ from
                // I_RSSI_NeighborsInDevice.
                this.RSSIFromNeighbors = value;
            }
            get
            {
                return RSSIFromNeighbors;
            }
        }

    }


    /// <summary>
    /// class to store the deatails of the device from information available in the received packet
    /// </summary>
    public class DeviceDiagnosticManager
    {
        /// <summary>
        /// Sets the length of both battery arrays below so they start the same size.
        /// </summary>
        private const int I_BATTERY_COUNT = 4;

        /// <summary>
        /// Serial Number of the device
        /// </summary>
        private string deviceSerialNumber = string.Empty;

        /// <summary>
        /// firmware version of the device
        /// </summary>
        private string deviceFirmware = string.Empty;

        /// <summary>
        /// Debug info of the device
        /// </summary>
        private string deviceDebugInfo = string.Empty;

        /// <summary>
        /// Battery condition of the device
        /// </summary>
        private string deviceBattreyCondition = string.Empty;

        /// <summary>
        /// Battery values
        /// </summary>
        private DeviceBatteryValues[] deviceBatteryValues = new DeviceBatteryValues[I_BATTERY_COUNT];

        /// <summary>
        /// Battery values
        /// </summary>
        private BatteryValues[] deviceBatteryValue = new BatteryValues[I_BATTERY_COUNT];

        /// <summary>
        /// Device type
        /// </summary>
        private NodeType m_nodetype;

        /// <summary>
        /// Tamper fault of the device
        /// </summary>
        private bool deviceTamperFault = false;

        /// <summary>
        /// CRC fault of the device
        /// </summary>
        private bool deviceCRCFault = false;

        /// <summary>
        /// Radio Fail fault of the device
        /// </summary>
        private bool deviceRadioFailFault = false;

        /// <summary>
        /// Head removal fault of the device
        /// </summary>
        private bool detectorHeadRemoval = false;

        /// <summary>
        /// ESS Detector fault of the device
        /// </summary>
        private bool detectorESSDetectorFault = false;

        /// <summary>
        /// ESS Trouble Bit fault of the device
        /// </summary>
        private bool eESSTroubleBitFault = false;

        /// <summary>
        /// ESS Trouble Base fault of the device
        /// </summary>
        private bool eESSTroubleBaseFault = false;

        /// <summary>
        /// ESS Query trouble bit fault of the device
        /// </summary>
        private bool eESSQueryNewTroubleBitFault = false;

        /// <summary>
        /// ESS communication loss fault of the device
        /// </summary>
        private bool eESSCommunicationLossFault = false;

        /// <summary>
        /// Checksum status of the device
        /// </summary>
        private int checkSumStatuts = int.MinValue;

        /// <summary>
        /// Active CRC fail count of the device
        /// </summary>
        private int activeCRCFailCount = int.MinValue;

        /// <summary>
        /// Retransmission count of the device
        /// </summary>
        private int retransmissionCount = int.MinValue;

        /// <summary>
        /// Battery life of the device
        /// </summary>
        private int batteryLife = int.MinValue;

        /// <summary>
        /// Network CRC fail count of the device
        /// </summary>
        private int networkCRCFailCount = int.MinValue;

        /// <summary>
        /// Slot allocation information of the device
        /// </summary>
        private SlotAllocationInfo slotAllocationInfo = new SlotAllocationInfo();

        /// <summary>
        /// Number of neighbours of the device
        /// </summary>
        private int numnberOfNeighbor = int.MinValue;

        /// <summary>
        /// RSSI values of the neighbours of the device
        /// </summary>
        private List<string> deviceNeighborRSSIMAP = new List<string>();

        /// <summary>
        /// Slot numbers of the neighbours of the device
        /// </summary>
        private List<string> deviceNeighborSlotNumber = new List<string>();

        /// <summary>
        /// Stores the battery condition
        /// </summary>
        public string DeviceBattreyCondition
        {
            set
            {
                deviceBattreyCondition = value;
            }
            get
            {
                return deviceBattreyCondition;
            }
        }

        /// <summary>
        /// Stores the device type
        /// </summary>
        public NodeType NodeType
        {
            set
            {
                m_nodetype = value;
            }
            get
            {
                return m_nodetype;
            }
        }

        /// <summary>
        /// Store device serial number
        /// </summary>
        public string DeviceSerialNumber
        {
            set
            {
                deviceSerialNumber = value;
            }
            get
            {
                return deviceSerialNumber;
            }
        }

        /// <summary>
        /// Stores the device firmware version
        /// </summary>
        public string DeviceFirmwareVersion
        {
            set
            {
                deviceFirmware = value;
            }
            get
            {
                return deviceFirmware;
            }
        }

        /// <summary>
        /// Stores the device debug info
        /// </summary>
        public string DeviceDebugInformation
        {
            set
            {
                deviceDebugInfo = value;
            }
            get
            {
                return deviceDebugInfo;
            }
        }

        /// <summary>
        /// Stores the battery values
        /// </summary>
        public DeviceBatteryValues[] DeviceBattery
        {
            set
            {
                // Replaces the array by reference, and the new length may differ from
                // I_BATTERY_COUNT.
                deviceBatteryValues = value;
            }
            get
            {
                return deviceBatteryValues;
            }
        }

        /// <summary>
        /// Stores the battery values
        /// </summary>
        public BatteryValues[] DeviceBatteryValues
        {
            set
            {
                deviceBatteryValue = value;
            }
            get
            {
                return deviceBatteryValue;
            }
        }

        /// <summary>
        /// Stores the tamper fault of the device
        /// </summary>
        public bool DeviceTamperFault
        {
            set
            {
                deviceTamperFault = value;
            }
            get
            {
                return deviceTamperFault;
            }
        }

        /// <summary>
        /// Stroes the CRC fault of the device
        /// </summary>
        public bool DeviceCRCFault
        {
            set
            {
                deviceCRCFault = value;
            }
            get
            {
                return deviceCRCFault;
            }
        }

        /// <summary>
        /// Stores the radio fail fault of the device
        /// </summary>
        public bool DeviceRadioFailFault
        {
            set
            {
                deviceRadioFailFault = value;
            }
            get
            {
                return deviceRadioFailFault;
            }
        }

        /// <summary>
        /// Stores the head removal fault of the device
        /// </summary>
        public bool DetectorHeadRemoval
        {
            set
            {
                detectorHeadRemoval = value;
            }
            get
            {
                return detectorHeadRemoval;
            }
        }

        /// <summary>
        /// Stores the ESS detector fault of the device
        /// </summary>
        public bool ESSDetectorFault
        {
            set
            {
                detectorESSDetectorFault = value;
            }
            get
            {
                return detectorESSDetectorFault;
            }
        }

        /// <summary>
        /// Stores the ESS trouble bit of the device
        /// </summary>
        public bool ESSTroubleBitFault
        {
            set
            {
                eESSTroubleBitFault = value;
            }
            get
            {
                return eESSTroubleBitFault;
            }
        }

        /// <summary>
        /// Stores the ESS trouble base of the device
        /// </summary>
        public bool ESSTroubleBaseFault
        {
            set
            {
                eESSTroubleBaseFault = value;
            }
            get
            {
                return eESSTroubleBaseFault;
            }
        }

        /// <summary>
        /// Stores the ESS query trouble bit of the device
        /// </summary>
        public bool ESSQueryTroubleBitFault
        {
            set
            {
                eESSQueryNewTroubleBitFault = value;
            }
            get
            {
                return eESSQueryNewTroubleBitFault;
            }
        }

        /// <summary>
        /// Stores the ESS communication loss fault of the device
        /// </summary>
        public bool ESSCommunicationLossFault
        {
            set
            {
                eESSCommunicationLossFault = value;
            }
            get
            {
                return eESSCommunicationLossFault;
            }
        }

        /// <summary>
        /// Stores the checksum status of the device
        /// </summary>
        public int CheckSumStatus
        {
            set
            {
                checkSumStatuts = value;
            }
            get
            {
                return checkSumStatuts;
            }
        }

        /// <summary>
        /// Stores the active CRC fail count of the device
        /// </summary>
        public int ActiveCRCFailCount
        {
            set
            {
                activeCRCFailCount = value;
            }
            get
            {
                return activeCRCFailCount;
            }
        }

        /// <summary>
        /// Stores the retransmission count of the device
        /// </summary>
        public int RetransmissionCount
        {
            set
            {
                retransmissionCount = value;
            }
            get
            {
                return retransmissionCount;
            }
        }

        /// <summary>
        /// Stores the battery life of the device
        /// </summary>
        public int BatteryLife
        {
            set
            {
                batteryLife = value;
            }
            get
            {
                return batteryLife;
            }
        }

        /// <summary>
        /// Stores the network CRC fail count of the device
        /// </summary>
        public int NetworkCRCFailCount
        {
            set
            {
                networkCRCFailCount = value;
            }
            get
            {
                return networkCRCFailCount;
            }
        }

        /// <summary>
        /// Stores the slot allocation information of the device
        /// </summary>
        public SlotAllocationInfo SlotAllocationInfo
        {
            set
            {
                // Accepts null, which replaces the default instance created at construction.
                slotAllocationInfo = value;
            }
            get
            {
                return slotAllocationInfo;
            }
        }

        /// <summary>
        /// Stores the number of neighbours of the device
        /// </summary>
        public int NumnberOfNeighbor
        {
            set
            {
                numnberOfNeighbor = value;
            }
            get
            {
                return numnberOfNeighbor;
            }
        }

        /// <summary>
        /// Stores the RSSI values of the neighbours of the device
        /// </summary>
        public List<string> DeviceNeighborRSSIMAP
        {
            set
            {
                // Stores the caller's list reference, so later changes by the caller show through
                // this object.
                deviceNeighborRSSIMAP = value;
            }
            get
            {
                return deviceNeighborRSSIMAP;
            }
        }

        /// <summary>
        /// Stores the slot numbers of the neighbours of the device
        /// </summary>
        public List<string> DeviceNeighborSlotNumber
        {
            set
            {
                deviceNeighborSlotNumber = value;
            }
            get
            {
                return deviceNeighborSlotNumber;
            }
        }

     }
}
