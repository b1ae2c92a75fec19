#region NameSapce declarations
using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;
#endregion

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// Class to capture Device Battery Values
    /// </summary>
    public class DeviceBatteryValues
    {
        /// <summary>
        /// Boolea to indicate Battery Low condition
        /// </summary>
        private bool deviceBatteryLowIndication = false;
        /// <summary>
        /// Boolean to indicate Battery Removal condition
        /// </summary>
        private bool deviceBatteryRemovalIndication = false;
        ///<summary>
        /// Device Battery Low Indication
        ///</summary>
        public bool DeviceBatteryLowIndication
        {
            get { return deviceBatteryLowIndication; }
            set { deviceBatteryLowIndication = value; }
        }
        /// <summary>
        /// Device Battery Removal Indication
        /// </summary>
        public bool DeviceBatteryRemovalIndication
        {
            get { return deviceBatteryRemovalIndication; }
            set { deviceBatteryRemovalIndication = value; }
        }
    }
    /// <summary>
    /// Slot Allocation Status
    /// </summary>
    public class SlotAllocationStatus
    {
        private bool deviceSlotPresent = false;
        private bool oneParrentPresent = false;
        private bool noParrentPresent = false;
        private bool noRequestSend = false;
        public bool DeviceSlotAllocated
        {
            // Backed by deviceSlotPresent; this flag is separate from
            // SlotAllocationInfo.DeviceSlotAllocated.
            get { return deviceSlotPresent; }
            set { deviceSlotPresent = value; }
        }
        public bool OneParrentPresent
        {
            get { return oneParrentPresent; }
            set { oneParrentPresent = value; }
        }
        public bool NoParrentPresent
        {
            get { return noParrentPresent; }
            set { noParrentPresent = value; }
        }
        public bool NoRequestSend
        {
            get { return noRequestSend; }
            set { noRequestSend = value; }
        }
    }


    public class SlotAllocationInfo
    {
        private bool deviceSlotAllocated = false;
        private bool deviceTimeSyncAckStatus = false;
        private bool deviceRSSIGatherStatus = false;
        private bool deviceSlotAllocationRequestStatus = false;


        /// <summary>
        /// Each instance creates its own status object, so the property is non-null unless a caller
        /// sets it to null.
        /// </summary>
        SlotAllocationStatus slotAllocationStatus = new SlotAllocationStatus();
        public bool DeviceSlotAllocated
        {
            get { return deviceSlotAllocated; }
            set { deviceSlotAllocated = value; }
        }
        public bool DeviceTimeSyncAckStatus
        {
            get { return deviceTimeSyncAckStatus; }
            set { deviceTimeSyncAckStatus = value; }
        }
        public bool DeviceRSSIGatherStatus
        {
            get { return deviceRSSIGatherStatus; }
            set { deviceRSSIGatherStatus = value; }
        }
        public bool DeviceSlotAllocationRequestStatus
        {
            get { return deviceSlotAllocationRequestStatus; }
            set { deviceSlotAllocationRequestStatus = value; }
        }
        public SlotAllocationStatus SlotAllocationStatus
        {
            get { return slotAllocationStatus; }
            set { slotAllocationStatus = value; }
        }
    }

    public class BatteryValues
    {
        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string deviceBattreyValue = string.Empty;
        public string DeviceBattreyValue
        {
            get { return deviceBattreyValue; }
            set { deviceBattreyValue = value; }
        }
    }
    /// <summary>
    /// Device Diagnostic Manager Class
    /// Defines the attribues to be displayed as part of Device Diagnosis provided
    /// by user.
    /// </summary>
#if DIAGNOSTICVIEW_EARLIER // DiagnosticView's Business/DeviceDiagnosticManager.cs holds this class; the value classes above stand only here and are built
    public class DeviceDiagnosticManager
    {
        #region Object declarations
        /// number of BAtteries
        private const int I_BATTERY_COUNT = 4;

        /// <summary>
        /// The setter accepts null. The display form replaces null with an empty string when it
        /// loads.
        /// </summary>
        private string deviceBattreyCondition = string.Empty;
        /// <summary>
        /// Device Serial Number for the Device being diagnosed
        /// </summary>
        private string deviceSerialNumber = string.Empty;
        /// <summary>
        /// Device Firmware of the device being diagnosed
        /// </summary>
        private string deviceFirmware = string.Empty;

        private string deviceDebugInfo = string.Empty;
        private Honeywell.WirelessTool.WirelessInterfaces.NodeType m_nodetype;
        /// <summary>
        /// Both arrays have 4 slots whose elements start null, so each element has to be created
        /// before its properties are used.
        /// </summary>
        private DeviceBatteryValues[] deviceBatteryValues = new DeviceBatteryValues[I_BATTERY_COUNT];
        private BatteryValues[] deviceBatteryValue = new BatteryValues[I_BATTERY_COUNT];
        private bool deviceTamperFault = false;
        private bool deviceCRCFault = false;
        private bool deviceRadioFailFault = false;
        private bool detectorHeadRemoval = false;
        private bool detectorESSDetectorFault = false;
        private bool eESSTroubleBitFault = false;
        private bool eESSTroubleBaseFault = false;
        private bool eESSQueryNewTroubleBitFault = false;
        private bool eESSCommunicationLossFault = false;
        /// <summary>
        /// Every counter here starts at int.MinValue. A counter that is never set shows as
        /// -2147483648 when the form calls ToString on it.
        /// </summary>
        private int checkSumStatuts = int.MinValue;

        private int activeCRCFailCount = int.MinValue;
        private int retransmissionCount = int.MinValue;
        private int batteryLife = int.MinValue;
        private int networkCRCFailCount = int.MinValue;

        private SlotAllocationInfo slotAllocationInfo = new SlotAllocationInfo();

        /// <summary>
        /// Shown as a number in the grid. The form always reads 8 neighbour entries, whatever this
        /// holds.
        /// </summary>
        private int numnberOfNeighbor = int.MinValue;

        /// <summary>
        /// Read in step with deviceNeighborSlotNumber: index i in each list is the same neighbour.
        /// The form reads indexes 0 to 7 of both, so each list needs at least 8 entries. Entries
        /// equal to ControlStrings.INVALID_ID get their rows hidden.
        /// </summary>
        private List<string> deviceNeighborRSSIMAP = new List<string>();

        private List<string> deviceNeighborSlotNumber = new List<string>();
        #endregion

        #region Properties
        /// <summary>
        /// Device Battery Condition
        /// </summary>
        public string DeviceBattreyCondition
        {
            get { return this.deviceBattreyCondition; }
            set { this.deviceBattreyCondition = value; }
        }
        /// <summary>
        /// Network Node type of the Device Being diagnosed
        /// </summary>
        public Honeywell.WirelessTool.WirelessInterfaces.NodeType NodeType
        {
            get { return m_nodetype; }
            set { m_nodetype = value; }
        }        
        /// <summary>
        /// Serial Number of the Device Being diagnosed
        /// </summary>
        public string DeviceSerialNumber
        {
            get { return this.deviceSerialNumber; }
            set { this.deviceSerialNumber = value; }
        }       
        /// <summary>
        /// Device firmware of the Device Being Diagnosed
        /// </summary>
        public string DeviceFirmwareVersion
        {
            // Backed by deviceFirmware. Must not be null when the form loads, because it is read
            // with ToString.
            get { return this.deviceFirmware; }
            set { this.deviceFirmware = value; }
        }

        /// <summary>
        /// Device Debug Info
        /// </summary>
        public string DeviceDebugInformation
        {
            get { return this.deviceDebugInfo; }
            set { this.deviceDebugInfo = value; }
        }
        
        /// <summary>
        /// Device Battery diagnostic information
        /// </summary>
        public DeviceBatteryValues[] DeviceBattery
        {
            // Returns the low and removal flags (DeviceBatteryValues[]). The setter does not check
            // the length, so code indexing 0 to 3 relies on callers keeping 4 entries.
            get { return this.deviceBatteryValues; }
            set { this.deviceBatteryValues = value; }
        }
        /// <summary>
        /// Device Battery Values
        /// </summary>
        public BatteryValues[] DeviceBatteryValues
        {
            // Despite the name, this returns the text values (BatteryValues[]), not the flag class
            // DeviceBatteryValues.
            get { return this.deviceBatteryValue; }
            set { this.deviceBatteryValue = value; }
        }

        /// <summary>
        /// Device Tamper Fault indication
        /// </summary>
        public bool DeviceTamperFault
        {
            get { return this.deviceTamperFault; }
            set { this.deviceTamperFault = value; }
        }

        /// <summary>
        /// Device CRC Fault indication
        /// </summary>
        public bool DeviceCRCFault
        {
            get { return this.deviceCRCFault; }
            set { this.deviceCRCFault = value; }
        }
        /// <summary>
        /// Device Radio Fail Fault indication
        /// </summary>
        public bool DeviceRadioFailFault
        {
            get { return this.deviceRadioFailFault; }
            set { this.deviceRadioFailFault = value; }
        }

        /// <summary>
        /// Detector Head Removal Indication
        /// </summary>
        public bool DetectorHeadRemoval
        {
            get { return this.detectorHeadRemoval; }
            set { this.detectorHeadRemoval = value; }
        }
        public bool ESSDetectorFault
        {
            get { return this.detectorESSDetectorFault; }
            set { this.detectorESSDetectorFault = value; }
        }
        public bool ESSTroubleBitFault
        {
            get { return this.eESSTroubleBitFault; }
            set { this.eESSTroubleBitFault = value; }
        }
        public bool ESSTroubleBaseFault
        {
            get { return this.eESSTroubleBaseFault; }
            set { this.eESSTroubleBaseFault = value; }
        }
        public bool ESSQueryTroubleBitFault
        {
            get { return this.eESSQueryNewTroubleBitFault; }
            set { this.eESSQueryNewTroubleBitFault = value; }
        }
        public bool ESSCommunicationLossFault
        {
            get { return this.eESSCommunicationLossFault; }
            set { this.eESSCommunicationLossFault = value; }
        }
                
        /// <summary>
        /// CRC byte for Database check sum Failure
        /// </summary>
        public int CheckSumStatus
        {
            // Stored as an int and starts at int.MinValue. The form shows it with ToString.
            get { return this.checkSumStatuts; }
            set { this.checkSumStatuts = value; }
        }
       
        /// <summary>
        /// Client to Device message CRC failure count
        /// </summary>
        public int ActiveCRCFailCount
        {
            get { return this.activeCRCFailCount; }
            set { this.activeCRCFailCount = value; }
        }
        /// <summary>
        /// Count where Device transmission failed
        /// </summary>
        public int RetransmissionCount
        {
            get { return this.retransmissionCount; }
            set { this.retransmissionCount = value; }
        }
        /// <summary>
        /// Device Battery Life
        /// </summary>
        public int BatteryLife
        {
            get { return this.batteryLife; }
            set { this.batteryLife = value; }
        }
        /// <summary>
        /// CRC Network failure count
        /// </summary>
        public int NetworkCRCFailCount
        {
            get { return this.networkCRCFailCount; }
            set { this.networkCRCFailCount = value; }
        }
        /// <summary>
        /// SlotAllocationInfo
        /// </summary>
        public SlotAllocationInfo SlotAllocationInfo
        {
            get { return this.slotAllocationInfo; }
            set { this.slotAllocationInfo = value; }
        }

        /// <summary>
        /// Spelling kept as is; the form reads this property by this name.
        /// </summary>
        public int NumnberOfNeighbor
        {
            get { return this.numnberOfNeighbor; }
            set { this.numnberOfNeighbor = value; }
        }
        public List<string> DeviceNeighborRSSIMAP
        {
            get { return this.deviceNeighborRSSIMAP; }
            set { this.deviceNeighborRSSIMAP = value; }
        }

        public List<string> DeviceNeighborSlotNumber
        {
            get { return this.deviceNeighborSlotNumber; }
            set { this.deviceNeighborSlotNumber = value; }
        }
        #endregion
    }
#endif
}
