/*
 * Keeps a DataTable picture of a wireless mesh network up to date from live event packets that a
 * gateway sends. ProcessLiveEvents is the entry point. It drops packets until the plugin's
 * topology has been loaded and has rows. It then either handles a packet as it is, or splits a
 * merged packet (code 87) into fixed-size records and builds one single-event packet per condition
 * found. Each packet goes through ProcessEachLiveEvent, which pulls fresh references from the
 * static WirelessPlugin.objDiagnosticPlugin, lets UpdateTopologyDataTable apply link and slot
 * changes, and hands the changed rows (collected in m_lstUpdatedRow) to the plugin to redraw.
 * StopLiveEvents sends the gateway a request to stop listening.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer;
using ToolFramework;
using Honeywell.WirelessTool.WirelessPlugin;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// This class is used for maintaining the Live Events.
    /// </summary>
    public class LiveEventsManager : IDisposable
    {
        #region Private Enumerations

        /// <summary>
        /// Lists all the MCP code supported.
        /// </summary>
        private enum DetectorFaultCode : int
        { 
            /// <summary>
            /// Values run from 0 upward in steps of one. GetDetectorEnumString turns each value
            /// into a ControlStrings message and returns an empty string for any other code.
            /// </summary>
            Normal = 0,
            ExecutionFault,
            CommunicationFault,
            DetectorReportedFault,
            TroubleBitFault,
            BaseTroubleBitFault,
            QueryNewTroubleBitFault,
            CommunicationLossFault
        }

        /// <summary>
        /// Lists all the reasons for slot allocation fail
        /// </summary>
        private enum SlotAllocationFail : int
        {
            /// <summary>
            /// GetSlotAllocationEnumString matches codes 0 to 3 against these members. Any other
            /// reason code gives an empty string, not an exception.
            /// </summary>
            NoSlotAvailable = (int)0x00,
            NoParentAllocated = (int)0x01,
            OneParentOnlyAllocated = (int)0x02,
            CouldNotSendRequest = (int)0x03
        }
        #endregion

        #region Public Enumerations

        /// <summary>
        /// Lists the states a device can be in.
        /// </summary>
        public enum DeviceState : int
        {
            /// <summary>
            /// Each state has an explicit number, so an int cast to or from DeviceState gives the
            /// same value even if members are reordered.
            /// </summary>
            NoTamper = 0,
            NoChange = 1,
            Alarm = 2,
            SounderStrobePattern1 = 3,
            SounderStrobePattern2 = 4,
            SounderStrobePattern3 = 5,
            MCPFireReset = 6,
            DETFireReset = 7,
            DETBlinkLED = 8,
            MCPShortCKT = 9,
            MCPOpenCKT = 10,
            MCPFire = 11,
            Disabled = 12,
            Enabled = 13,
            Tamperered = 14,
            LowBattery = 15,
            ReFormMeshNetwork = 16
        }

        /// <summary>
        /// Lists all the live event codes sent by the gateway.
        /// </summary>
        public enum LiveEvents : int
        {
            /// <summary>
            /// These are the values of the first payload byte. IsLiveEvent accepts a byte only if
            /// it equals one of them. ProcessLiveEvents and UpdateTopologyDataTable instead use
            /// Enum.Parse on the byte's decimal text, and that call also succeeds for numbers that
            /// are not members. Such a value then falls through to the default branches.
            /// </summary>
            Unknown = 0,
            DeviceFound = 3,
            DeviceLost = 4,
            Modechange = 5,
            ParentLinkFailed = 6,
            SlotReAlignment = 13,
            SlotReAllocation = 19,
            PartialLinkRecovery = 25,
            SlotAllocationFail = 30,
            TroubleMessages = 80,
            SlotReallocationStatus = 82,
            RescueMode = 83,
            InterferenceMode = 84,
            LIVE_EVENTS_CLUBBED_EVENT_COMMAND = 85,
            WatchdogReset = 86,
            /// <summary>
            /// This is the only code that ProcessLiveEvents unpacks into sub-records. Every other
            /// code is passed straight to ProcessEachLiveEvent.
            /// </summary>
            NEW_MERGED_PACKET = 87,
            AVConfigValue = 88
        }
        #endregion

        #region Private Attributes

        /// <summary>
        /// DataTable containing the workings of Discovery feature
        /// </summary>
        private System.Data.DataTable dtNetworkTopology;

        /// <summary>
        /// DataTable containing the workings of{ Trouble live events }
        /// Discovery at the moment of trouble reflections and comparison
        /// with the newly came in packaet from live events
        /// </summary>
        private System.Data.DataTable dtNetworkTopology_BeforeSlotReallocation = new System.Data.DataTable();

        /// <summary>
        /// Set from the constructor or ReInitialize. StopLiveEvents sets it to null once the stop
        /// request has been sent.
        /// </summary>
        public List<WirelessPacket> m_lstWirelessPackets;

        /// <summary>
        /// Holds any changes to the state of the device other than tamper( alarm, delayed alarm etc).
        /// </summary>
        private List<DeviceSpecificExtraProperties> m_lstDeviceExtraProperties;

        /// <summary>
        /// Holds the instance of the WirelessNode object
        /// </summary>
        private WirelessNode nodeGlobal;

        /// <summary>
        /// Holds the instance of the ICommManager implemented object
        /// </summary>
        private ICommManager m_objCommMgr;

        /// <summary>
        /// Holds the instance of CommonProperties object
        /// </summary>
        private CommonProperties m_CommonProperties;

        public int iTestSet = 0;

        /// <summary>
        /// Stores the list of rows that get updated.
        /// </summary>
        private List<DataRow> m_lstUpdatedRow;

        /// <summary>
        /// Stores the reference of the Diagnostic Plugin.
        /// </summary>
        private DiagnosticPlugin m_diagPlugin;

        /// <summary>
        /// Holds the value of the network capacity.
        /// </summary>
        public int nNetworkCapacity = 50;

        #endregion

        #region Events

        /// <summary>
        /// The event is subscribed to, to update the network topology.
        /// </summary>
        public event LiveEventsPacketEventHandler LiveEventsReferenceDataUpdated;

        /// <summary>
        /// The event is subscribed to, to stop the live listening once the commissioning is over.
        /// </summary>
        public event LiveEventsPacketEndCommissioning LiveEventsEndCommissioning;

        #endregion

        #region SCOPS

        #region Private messages

        private const string strScanFailed = "Request for switching off the device scan has failed.";
        private const string strReInitUSB = "Please try again or reinitialize the USB adapter.";
        private const string strStepToReInit = "To reinitialize the USB adapter, please perform the following steps:";

        #endregion
        #endregion

        /// <summary>
        /// Constructor for the LiveEventsManager class.
        /// </summary>
        /// <param name="dtNetworkTopology"></param>
        /// <param name="lstWirelessPackets"></param>
        /// <param name="objCommMgr"></param>
        /// <param name="nodeGlobal"></param>
        /// <param name="objCommonProperties"></param>
        /// <param name="lstDeviceExtraProperties"></param>
        /// <param name="diagplugin"></param>
        public LiveEventsManager(DataTable dtNetworkTopology, List<WirelessPacket> lstWirelessPackets,
                                ICommManager objCommMgr, WirelessNode nodeGlobal,
                                CommonProperties objCommonProperties,
                                List<DeviceSpecificExtraProperties> lstDeviceExtraProperties,
                                DiagnosticPlugin diagplugin)
        {
            // The table reference is shared, not copied: row edits made by this class land in the
            // caller's table until ProcessEachLiveEvent swaps in the plugin's table.
            this.dtNetworkTopology = dtNetworkTopology;
            this.m_lstWirelessPackets = lstWirelessPackets;
            this.m_objCommMgr = objCommMgr;
            this.nodeGlobal = nodeGlobal;
            this.m_CommonProperties = objCommonProperties;
            this.m_lstDeviceExtraProperties = lstDeviceExtraProperties;
            // Replaces the field initializer of 50 with the configured capacity. SlotReAlignment
            // and SlotReAllocation count slots down from this number. Convert.ToInt32 throws if
            // the setting is not numeric.
            this.nNetworkCapacity = Convert.ToInt32(DiagnosticsGlobal.NETWORK_CAPACITY);
            this.m_diagPlugin = diagplugin;
        }

        /// <summary>
        /// Constructor for the LiveEvents class.
        /// </summary>
        /// <param name="commManager"></param>
        public LiveEventsManager(Honeywell.WirelessTool.WirelessInterfaces.ICommManager commManager)
        {
            // Only the comm manager is set here, and nNetworkCapacity keeps its default of 50. The
            // topology, node and property references stay null until ReInitialize runs or
            // ProcessEachLiveEvent copies them from the static plugin.
            m_objCommMgr = commManager;
        }

        /// <summary>
        /// Gives an existing instance the same state as the seven-argument constructor, so a
        /// manager made with only a comm manager can be filled in later without replacing the
        /// object.
        /// </summary>
        public void ReInitialize(DataTable dtNetworkTopology, List<WirelessPacket> lstWirelessPackets,
                                 ICommManager objCommMgr, WirelessNode nodeGlobal,
                                 CommonProperties objCommonProperties,
                                 List<DeviceSpecificExtraProperties> lstDeviceExtraProperties,
                                 DiagnosticPlugin diagplugin)
        {
            this.dtNetworkTopology = dtNetworkTopology;
            this.m_lstWirelessPackets = lstWirelessPackets;
            this.m_objCommMgr = objCommMgr;
            this.nodeGlobal = nodeGlobal;
            this.m_CommonProperties = objCommonProperties;
            this.m_lstDeviceExtraProperties = lstDeviceExtraProperties;
            nNetworkCapacity = Convert.ToInt32(DiagnosticsGlobal.NETWORK_CAPACITY);
            this.m_diagPlugin = diagplugin;
        }

        /// <summary>
        /// Gets the Slot allocation message from the code.
        /// </summary>
        /// <param name="iCode">contains the code for the slot allocation fail message.</param>
        /// <returns>Returns the corresponding message for the code</returns>
        private string GetSlotAllocationEnumString(int iCode)
        {
            // Maps a slot allocation failure reason to its display text. For example, 2 gives
            // ControlStrings.ONE_PARENT_ONLY_ALLOCATED.
            switch (iCode)
            {
                case (int)SlotAllocationFail.NoSlotAvailable: return ControlStrings.NO_SLOT_AVAILABLE;
                case (int)SlotAllocationFail.NoParentAllocated: return ControlStrings.NO_PARENT_AVAILABLE;
                case (int)SlotAllocationFail.OneParentOnlyAllocated: return ControlStrings.ONE_PARENT_ONLY_ALLOCATED;
                case (int)SlotAllocationFail.CouldNotSendRequest: return ControlStrings.COULD_NOT_SEND_REQUEST;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Gets the detector message
        /// </summary>
        /// <param name="iCode">Including the Detector Fault code which occured</param>
        /// <returns>Returns the corresponding message for the code</returns>
        private string GetDetectorEnumString(int iCode)
        {
            // Because the enum runs 0 to 7, a code of 8 or more, or a negative code, returns an
            // empty string.
            switch (iCode)
            { 
                case (int)DetectorFaultCode.Normal: return ControlStrings.NORMAL;
                case (int)DetectorFaultCode.ExecutionFault: return ControlStrings.EXECUTION_FAULT;
                case (int)DetectorFaultCode.CommunicationFault: return ControlStrings.COMMUNICATION_FAULT;
                case (int)DetectorFaultCode.DetectorReportedFault: return ControlStrings.DETECTOR_REPORTED_FAULT;
                case (int)DetectorFaultCode.TroubleBitFault: return ControlStrings.TROUBLE_BIT_FAULT;
                case (int)DetectorFaultCode.BaseTroubleBitFault: return ControlStrings.BASE_TROUBLE_BIT_FAULT;
                case (int)DetectorFaultCode.QueryNewTroubleBitFault: return ControlStrings.QUERY_NEW_TROUBLE_BIT_FAULT;
                case (int)DetectorFaultCode.CommunicationLossFault: return ControlStrings.COMMUNICATION_LOSS_FAULT;
                default: return string.Empty;
            }
        }

        /// <summary>
        /// Checks whether the byte passed is a valid live event.
        /// </summary>
        /// <param name="eventByte">Status event byte</param>
        /// <returns>Flag specifying whether the byte denotes a live event or not</returns>
        public bool IsLiveEvent(byte eventByte)
        {
            // The byte is widened to int, because Enum.IsDefined needs a value of the enum's
            // underlying type. For example, 87 returns true and 1 returns false.
            int iStatusByte = Convert.ToInt32(eventByte);
            return Enum.IsDefined(typeof(Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents), iStatusByte);
        }

        /// <summary>
        /// Function to stop the gateway from livening.
        /// </summary>
        /// <returns>Flag that specifies whether the gateway accepted the request or not.</returns>
        public EResult StopLiveEvents()
        {
            // bConnectionLost is never set to true in this method, so any exception on the send
            // path ends with the gateway communication error dialog. result starts as SUCCESS, so
            // a connection that does not open returns SUCCESS without sending anything.
            bool bConnectionLost = false; EResult result = EResult.SUCCESS;
            try
            {
                if (m_objCommMgr.openCon() == EResult.SUCCESS)
                { 
                    // The stop request is a PING packet with node type OTHER. SendPacket is told
                    // to parse the reply with STOP_LISTENING.
                    Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket objWirelessPacket = new Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket();
                    objWirelessPacket.MessageType = Honeywell.WirelessTool.WirelessInterfaces.MessageType.PING;
                    objWirelessPacket.NodeType = Honeywell.WirelessTool.WirelessInterfaces.NodeType.OTHER;
                    List<WirelessPacket> m_lstPackets = new List<WirelessPacket>();
                    // Auto-receive is switched off before the request and is not switched back on
                    // here, so later packets are not picked up automatically until some other code
                    // turns it on.
                    m_objCommMgr.IsAutoReceive = false;
                    // The reply packets go into the local m_lstPackets and are not read. Only the
                    // returned EResult decides the outcome. The three numbers are passed to
                    // SendPacket unchanged.
                    result = m_objCommMgr.SendPacket(objWirelessPacket, 120, 0x258, 10, out m_lstPackets, Honeywell.WirelessTool.WirelessInterfaces.DiagnosticParsing.STOP_LISTENING);
                    // A failed send is checked again only while the scan form has not already
                    // recorded that the USB adapter was removed. If the adapter still answers
                    // verifyIfUSBIsConnected, the failure becomes SUCCESS; otherwise it becomes
                    // FAIL. If removal was already recorded, the original failure code is
                    // returned.
                    if (result != EResult.SUCCESS && !Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objScanForm.bIfUSBRemoved)
                    {
                        if (!Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objScanForm.verifyIfUSBIsConnected())
                        {
                            result = EResult.FAIL;
                        }
                        else
                        {
                            result = EResult.SUCCESS;
                        } 
                    }

                    // Cleared whatever the outcome of the send, as long as the connection opened.
                    m_lstWirelessPackets = null;
                }
            }
            catch
            {
                if (!bConnectionLost)
                {
                    // The dialog is modal, so the caller waits until the user closes it before it
                    // gets the result.
                    DisplayMessageToUser(PopupMessages____MOVED.GATEWAY_COMMUNICATION_ERROR, DiagnosticPlugin.DisplayMessageType____MOVED.INFORMATION);
                }
            }
            // On an exception, result keeps its value from before the throw, which is SUCCESS if
            // the throw came before SendPacket returned.
            return result;
        }

      
        /// <summary>
        /// Comapares the diffferent events through the switch case.
        /// </summary>
        /// <param name="packet"></param>
        public void ProcessLiveEvents(WirelessPacket packet)
        {
            try
            {
                // Each guard returns silently. Packets that arrive before the topology has been
                // read, or while it is empty, are dropped rather than queued.
                if (!(Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.bTopologyRetrievedSuccessfully_SoHistoryProcessLiveEvents))
                {
                    return;
                }

                if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin == null)
                {
                    return;
                }

                if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology == null)
                {
                    return;
                }

                if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows == null)
                {
                    return;
                }

                if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count == 0)
                {
                    return;
                }
                // An empty payload makes Payload[0] throw. The outer catch swallows that, so the
                // packet is ignored. Single events go on with no SLC text and 1 as the trouble
                // byte.
                if ((LiveEventsManager.LiveEvents)Enum.Parse(typeof(LiveEventsManager.LiveEvents), packet.Payload[0].ToString()) != LiveEvents.NEW_MERGED_PACKET)
                {
                    ProcessEachLiveEvent(packet, string.Empty, 1, string.Empty, string.Empty);
                }
                else
                {
                    // Each record in a merged packet is 12 bytes long on version 2 and 9 bytes
                    // otherwise. Within a record, bytes 0 to 3 are the serial number, byte 4 is
                    // passed on as SLC text, byte 5 carries the loss flags, and bytes 7 and 8 are
                    // compared by TroubleEvent.
                    int scan_form_sub_string_length = 12;
                    if (!ToolGlobals.bIsVersion2)
                    {
                        scan_form_sub_string_length = 9;
                    }

                    // One record can meet several of the four conditions below. Each condition met
                    // builds its own packet into this variable and processes it, in the order
                    // loss, trouble, partial link loss, AV trouble.
                    WirelessPacket objSerialNoChangePacket = null;

                    // Payload[1] gives the record count, and record i starts at offset 2 + i ×
                    // length. For example, with 12-byte records, record 2 covers payload bytes 26
                    // to 37. If the payload is shorter than the count claims, the index throws:
                    // records already handled stay processed and the rest are skipped through the
                    // outer catch.
                    for (int i = 0; i < packet.Payload[1]; i++)//number of packet divisions
                    {
                        byte[] bytearrSubPacket = new byte[scan_form_sub_string_length];

                        for (int j = 0; j < scan_form_sub_string_length; j++)
                        {
                            bytearrSubPacket[j] = packet.Payload[2 + i * scan_form_sub_string_length + j];
                        }

                        //DEVICE LOSS EVENT
                        if (DeviceLossEvent(packet, bytearrSubPacket))
                        {
                            // Builds a 16-byte DeviceLost packet (code 4). Bytes 1 to 4 hold the
                            // record's serial number. Bytes 6 to 9 come from the merged packet's
                            // own payload, not from the record, and byte 5 stays 0.
                            objSerialNoChangePacket = new WirelessPacket();// 4
                            CopyHeader(packet, ref objSerialNoChangePacket);
                            objSerialNoChangePacket.Payload = new byte[16];
                            objSerialNoChangePacket.Payload[0] = 4;

                            for (int k = 0; k < 4; k++)
                            {
                                objSerialNoChangePacket.Payload[1 + k] = bytearrSubPacket[k];
                            }
                            objSerialNoChangePacket.Payload[6] = packet.Payload[6];
                            objSerialNoChangePacket.Payload[7] = packet.Payload[7];
                            objSerialNoChangePacket.Payload[8] = packet.Payload[8];
                            objSerialNoChangePacket.Payload[9] = packet.Payload[9];
                            // Record byte 4 goes in as the SLC text, and 1 as the trouble byte,
                            // the same default used for unmerged packets.
                            ProcessEachLiveEvent(objSerialNoChangePacket, bytearrSubPacket[4].ToString(), 1, string.Empty, string.Empty);
                        }

                        //TROUBLE EVENT
                        if (TroubleEvent(packet, bytearrSubPacket))
                        {
                            objSerialNoChangePacket = new WirelessPacket();
                            CopyHeader(packet, ref objSerialNoChangePacket);

                            //END OF COMMISSIONING cases:61,62 always are a separate packet and so sub packets never accommodate that, so no condition coded for that

                            if (!ToolGlobals.bIsVersion2)
                            {
                                // The trouble packet size follows the protocol version: 8 bytes
                                // without version 2, 12 bytes with it. Every index written below
                                // must fit the size chosen here.
                                objSerialNoChangePacket.Payload = new byte[8];
                            }
                            else //V2
                            {
                                objSerialNoChangePacket.Payload = new byte[12];
                            }

                            // Code 80 with 1 in byte 1, followed by the serial number in bytes 2
                            // to 5, so the packet has the same layout as a gateway trouble
                            // message.
                            objSerialNoChangePacket.Payload[0] = (byte)LiveEvents.TroubleMessages;
                            objSerialNoChangePacket.Payload[1] = 1;

                            if (ToolGlobals.bIsVersion2)
                            {
                                // Byte 9 exists only in the 12-byte version 2 packet, which is why
                                // this copy is guarded separately.
                                objSerialNoChangePacket.Payload[9] = bytearrSubPacket[9];
                            }

                            for (int k = 0; k < 4; k++)
                            {
                                objSerialNoChangePacket.Payload[2 + k] = bytearrSubPacket[k];
                            }

                            if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin != null)
                            {
                                byte[] serialBytes = new byte[4];
                                for (int SerialByteCounter = 0; SerialByteCounter < 4; SerialByteCounter++)
                                {
                                    serialBytes[SerialByteCounter] = bytearrSubPacket[SerialByteCounter];
                                }
                                // Byte 6 gets the device's slot, looked up from its serial number
                                // through the plugin. If the plugin is null the byte stays 0, and
                                // the topology sync below then matches no real slot.
                                objSerialNoChangePacket.Payload[6] = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.GetSlotNumberFromSerialNumber(serialBytes);
                            }
                            // Byte 7 is the record's trouble byte. The topology sync after
                            // ProcessEachLiveEvent reads the same record byte.
                            objSerialNoChangePacket.Payload[7] = bytearrSubPacket[7];

                            if (ToolGlobals.bIsVersion3Onwards)
                            {
                                // Copies record bytes 8, 10 and 11 to the same positions of the
                                // new packet.
                                objSerialNoChangePacket.Payload[8] = bytearrSubPacket[8];
                                objSerialNoChangePacket.Payload[10] = bytearrSubPacket[10];
                                objSerialNoChangePacket.Payload[11] = bytearrSubPacket[11];
                            }

                            string strDeviceSLCPrefixCharWithoutColonAndSpace = string.Empty;
                            if (bytearrSubPacket.Length > 7)
                            {
                                // A value of 128 or more (bit 7 set) gives "M:", anything lower
                                // gives "D:". For example, 0x85 (133) / 128 = 1 gives "M:", and
                                // 0x05 gives "D:". Records are at least 9 bytes long, so the
                                // length check always passes.
                                strDeviceSLCPrefixCharWithoutColonAndSpace = (bytearrSubPacket[7] / 128) == 1 ? "M:" : "D:";   //first byte[7], x 128 ==, if 2 conditions : 1 - for M: and 0 of D
                            }


                            // Record byte 8 is passed as nPreviousTroubleByte, so
                            // UpdateScreenBasedOnDeviceState gets both bytes that TroubleEvent
                            // compared.
                            ProcessEachLiveEvent(objSerialNoChangePacket, bytearrSubPacket[4].ToString(), bytearrSubPacket[8], strDeviceSLCPrefixCharWithoutColonAndSpace, string.Empty);

                            try
                            {
                                // After the event has been shown, the trouble bit stored in
                                // topology column 36 is brought in line with the record. Only the
                                // row whose slot equals the slot written into Payload[6] is
                                // touched.
                                if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null)
                                {
                                    for (int currentrow = 0; currentrow < Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count; currentrow++)
                                    {

                                        //indices: 0 = Slot, 1 = SerialNo, 3 = NodeType, 
                                        if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[currentrow][0] != null &&
                                            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[currentrow][0].ToString().Equals(string.Empty) == false &&
                                                    byte.Parse(Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[currentrow][0].ToString()) == objSerialNoChangePacket.Payload[6])
                                        {

                                            try
                                            {
                                                byte nLiveEventByte = bytearrSubPacket[7];
                                                // ConvertToEightBitsString gives the bits most
                                                // significant first, so index 2 is bit 5 (value 32).
                                                // For example, 0x20 gives "00100000", and index 2 is
                                                // '1', so the live trouble state is true.
                                                string strCleanedCopy_LiveEvent = ConvertToEightBitsString(Convert.ToString(nLiveEventByte, 2));
                                                bool bLiveEventTroubleState = (strCleanedCopy_LiveEvent[2].ToString().Equals("1")) ? true : false;

                                                byte nTopologyByte = 0;
                                                // An empty column 36 counts as 0, so a row with no
                                                // stored trouble byte can still receive the live
                                                // bit.
                                                if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[currentrow][36] != null && Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[currentrow][36].ToString().Equals(string.Empty) == false)
                                                {
                                                    nTopologyByte = byte.Parse(Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[currentrow][36].ToString());
                                                }

                                                // In the stored byte, index 6 is bit 1 (value 2).
                                                // The live event keeps its trouble flag in bit 5 and
                                                // the topology keeps it in bit 1, so the bit is
                                                // moved across rather than the byte copied.
                                                string strCleanedCopy_Topology = ConvertToEightBitsString(Convert.ToString(nTopologyByte, 2));

                                                if (((strCleanedCopy_Topology[6].ToString().Equals("1")) ? true : false) != (bLiveEventTroubleState))//discrepancy in trouble state
                                                {
                                                    System.Text.StringBuilder core = new System.Text.StringBuilder(strCleanedCopy_Topology);
                                                    // For example, live 0x20 with stored 0x00:
                                                    // "00000000" becomes "00000010", and column 36
                                                    // becomes 2. Other stored bits are kept.
                                                    core[6] = strCleanedCopy_LiveEvent[2];
                                                    strCleanedCopy_Topology = core.ToString();
                                                }

                                                // Written back even when the bits already agreed.
                                                // Convert.ToByte with base 2 turns the eight
                                                // characters back into a byte.
                                                Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[currentrow][36] = Convert.ToByte(strCleanedCopy_Topology, 2);

                                                // Only the first row with the matching slot is
                                                // synced. A parse error on that row also ends the
                                                // search, so later rows with the same slot are not
                                                // tried.
                                                break;
                                            }
                                            catch
                                            {
                                                break;
                                            }
                                        }
                                    }
                                }

                            }
                            catch
                            {
                            }
                        }

                        //PARTIAL LINK LOSS EVENT
                        if (PartialLinkLossEvent(packet, bytearrSubPacket))
                        {
                            string strDeviceSLCPrefixCharWithoutColonAndSpace = string.Empty;
                            string strEvented_Parent_SLCPrefixCharWithoutColonAndSpace = string.Empty;


                            objSerialNoChangePacket = new WirelessPacket();//code 6
                            CopyHeader(packet, ref objSerialNoChangePacket);
                            // Builds a 14-byte ParentLinkFailed packet (code 6) with the device
                            // serial in bytes 1 to 4. Bytes 5 to 13 are filled only when the
                            // plugin exists; otherwise they stay 0.
                            objSerialNoChangePacket.Payload = new byte[14];
                            objSerialNoChangePacket.Payload[0] = 6;  //code

                            for (int k = 0; k < 4; k++)
                            {
                                objSerialNoChangePacket.Payload[1 + k] = bytearrSubPacket[k];   //dev s/n
                            }


                            if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin != null)
                            {
                                byte[] serialBytes = new byte[4];
                                for (int SerialByteCounter = 0; SerialByteCounter < 4; SerialByteCounter++)
                                {
                                    serialBytes[SerialByteCounter] = bytearrSubPacket[SerialByteCounter];
                                }
                                // Byte 5 gets the child's slot, looked up from its serial number.
                                objSerialNoChangePacket.Payload[5] = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.GetSlotNumberFromSerialNumber(serialBytes);  //childslot from dev s/n  

                                // The remainder after dividing by 64 keeps the low six bits of
                                // record byte 5. The top two bits are the flags that
                                // DeviceLossEvent and PartialLinkLossEvent test. For example, 0x4B
                                // (75) gives parent SLC 11.
                                int nEvented_Parent_SLC = bytearrSubPacket[5] % 64;
                                // The device prefix comes from bit 7 of record byte 8 and is
                                // followed by record byte 6 in decimal. For example, byte 8 = 130
                                // and byte 6 = 12 give "M:12", and byte 8 = 10 gives "D:12".
                                strDeviceSLCPrefixCharWithoutColonAndSpace = bytearrSubPacket[8] / 128 == 1 ? "M:" + bytearrSubPacket[6].ToString() : "D:" + bytearrSubPacket[6].ToString();


                                // The parent prefix comes from bit 7 of record byte 7 and has no
                                // colon.
                                strEvented_Parent_SLCPrefixCharWithoutColonAndSpace = bytearrSubPacket[7] / 128 == 1 ? "M" : "D";


                                try
                                {
                                    // The parent's serial number is found from its SLC through the
                                    // plugin. It must parse as a decimal ulong; otherwise bytes 6
                                    // to 9 stay 0. Exceptions from the lookup are swallowed for
                                    // the same result.
                                    string strSerialNo = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.GetSerialNumberBySlotNumber(nEvented_Parent_SLC.ToString());

                                    ulong serialulong = 0;
                                    if (!(strSerialNo.Equals(string.Empty)) && ulong.TryParse(strSerialNo, out serialulong))
                                    {
                                        // The serial is written as upper-case hex and padded on
                                        // the left to eight digits, so the four two-digit pairs
                                        // below always exist.
                                        string strParentIDHEX = ulong.Parse(strSerialNo).ToString("X");
                                        while (strParentIDHEX.Length < 8)
                                        {
                                            strParentIDHEX = "0" + strParentIDHEX;
                                        }

                                        //convert Dev ID as above & replace
                                        for (int index = 0; index < 4; index++)
                                        {
                                            // The pairs are stored in reverse order, least
                                            // significant first. For example, 305419896 =
                                            // 0x12345678 gives Payload[9] = 0x12, [8] = 0x34, [7]
                                            // = 0x56, [6] = 0x78.
                                            objSerialNoChangePacket.Payload[9 - index] = byte.Parse(strParentIDHEX.Substring(index * 2, 2), System.Globalization.NumberStyles.HexNumber);  //parent slot from parent s/n

                                        }
                                    }
                                }
                                catch
                                {
                                }


                                // byte.Parse cannot overflow here, because a remainder after
                                // dividing by 64 is always between 0 and 63.
                                objSerialNoChangePacket.Payload[10] = byte.Parse(nEvented_Parent_SLC.ToString());  //eventing parentSLC
                                objSerialNoChangePacket.Payload[11] = bytearrSubPacket[6];   //event code
                                objSerialNoChangePacket.Payload[12] = bytearrSubPacket[4];  //child/dev type

                                // Byte 13 adds 1 when record byte 7 is 128 or more, plus 4 when
                                // record byte 8 is 128 or more, or 2 when it is not, so the value
                                // is 2, 3, 4 or 5. For example, byte 7 = 200 and byte 8 = 10 give
                                // 1 + 2 = 3.
                                int length = 0;
                                length = length + ((bytearrSubPacket[7] >= 128) ? 1 : 0);
                                length = length + ((bytearrSubPacket[8] >= 128) ? 4 : 2);


                                objSerialNoChangePacket.Payload[13] = byte.Parse(length.ToString());
                            }

                            // The parent prefix goes in as strParentSLCForPartialLinkFailedEvent
                            // and the device text ("M:12" style) as the last argument. The trouble
                            // byte is passed as the default 1.
                            ProcessEachLiveEvent(objSerialNoChangePacket, bytearrSubPacket[4].ToString(), 1, strEvented_Parent_SLCPrefixCharWithoutColonAndSpace, strDeviceSLCPrefixCharWithoutColonAndSpace);

                        }


                        //TROUBLE AV EVENT
                        if (bytearrSubPacket.Length > 9)
                        {
                            // Only records longer than 9 bytes can carry AV data, so this branch
                            // runs for 12-byte version 2 records only. Record byte 10 equal to 255
                            // skips it.
                            if (bytearrSubPacket[10] != 255)    //is trouble supported
                            {
                                // TroubleAVEvent compares the two halves of record byte 11, so a
                                // packet is built only when they differ.
                                if (TroubleAVEvent(bytearrSubPacket))
                                {
                                    objSerialNoChangePacket = new WirelessPacket();
                                    CopyHeader(packet, ref objSerialNoChangePacket);

                                    //END OF COMMISSIONING cases:61,62 always are a separate packet and so sub packets never accommodate that, so no condition coded for that

                                    if (!ToolGlobals.bIsVersion2)
                                    {
                                        // This branch is reached only with 12-byte records, which
                                        // occur only when bIsVersion2 is set. So the 12-byte
                                        // payload is the one created, and indices 7 to 11 below
                                        // all fit.
                                        objSerialNoChangePacket.Payload = new byte[8];
                                    }
                                    else //V2
                                    {
                                        objSerialNoChangePacket.Payload = new byte[12];
                                    }

                                    objSerialNoChangePacket.Payload[0] = (byte)LiveEvents.TroubleMessages;
                                    objSerialNoChangePacket.Payload[1] = 1;

                                    if (ToolGlobals.bIsVersion2)
                                    {
                                        objSerialNoChangePacket.Payload[9] = bytearrSubPacket[9];
                                    }

                                    for (int k = 0; k < 4; k++)
                                    {
                                        objSerialNoChangePacket.Payload[2 + k] = bytearrSubPacket[k];
                                    }

                                    if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin != null)
                                    {
                                        byte[] serialBytes = new byte[4];
                                        for (int SerialByteCounter = 0; SerialByteCounter < 4; SerialByteCounter++)
                                        {
                                            serialBytes[SerialByteCounter] = bytearrSubPacket[SerialByteCounter];
                                        }
                                        objSerialNoChangePacket.Payload[6] = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.GetSlotNumberFromSerialNumber(serialBytes);
                                    }
                                    // Unlike the plain trouble packet, bytes 7 to 11 are copied
                                    // with no version check, because this branch already requires
                                    // the longer record.
                                    objSerialNoChangePacket.Payload[7] = bytearrSubPacket[7];
                                    objSerialNoChangePacket.Payload[8] = bytearrSubPacket[8];
                                    objSerialNoChangePacket.Payload[9] = bytearrSubPacket[9];
                                    objSerialNoChangePacket.Payload[10] = bytearrSubPacket[10];
                                    objSerialNoChangePacket.Payload[11] = bytearrSubPacket[11];

                                    string strDeviceSLCPrefixCharWithoutColonAndSpace = string.Empty;
                                    if (bytearrSubPacket.Length > 7)
                                    {
                                        strDeviceSLCPrefixCharWithoutColonAndSpace = (bytearrSubPacket[7] / 128) == 1 ? "M:" : "D:";   //first byte[7], x 128 ==, if 2 conditions : 1 - for M: and 0 of D
                                    }


                                    // Uses the same arguments as the plain trouble event. Here,
                                    // though, the topology trouble bit in column 36 is not synced
                                    // afterwards.
                                    ProcessEachLiveEvent(objSerialNoChangePacket, bytearrSubPacket[4].ToString(), bytearrSubPacket[8], strDeviceSLCPrefixCharWithoutColonAndSpace, string.Empty);

                                }
                            }
                        }

                    }//for()   
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Searches through the received trouble bytes to check if a device loss event exists, if so
        /// the serial number is packetised and processed in ProcessEachLiveEvent( ).
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="bytearrSubPacket"></param>
        /// <returns>bool - yes resolved or no</returns>
        private bool DeviceLossEvent(WirelessPacket packet, byte[] bytearrSubPacket)
        {
            try
            {
                // Byte 5 of a record holds the loss flags.
                byte nTroubleByte = bytearrSubPacket[5];

                string res = ConvertToEightBitsString(Convert.ToString(nTroubleByte, 2));

                // Index 0 of the padded string is bit 7. For example, 0x80 gives "10000000", which
                // counts as a device loss. A record too short for byte 5 throws, and the method
                // returns false.
                if (res[0].ToString().Equals("1"))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Searches through the received trouble bytes to check if a partial link loss event exists, if so
        /// the serial number is packetised and processed in ProcessEachLiveEvent( ).
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="bytearrSubPacket"></param>
        /// <returns>bool - yes resolved or no</returns>
        private bool PartialLinkLossEvent(WirelessPacket packet, byte[] bytearrSubPacket)
        {
            try
            {
                byte nTroubleByte = bytearrSubPacket[5];

                string res = ConvertToEightBitsString(Convert.ToString(nTroubleByte, 2));

                // Index 1 is bit 6. For example, 0x40 gives "01000000", which counts as a partial
                // link loss. One byte can flag both conditions, and then both packets are built.
                if (res[1].ToString().Equals("1"))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }


        /// <summary>
        /// Copies the values in the source packet to the target packet.
        /// </summary>
        /// <param name="fromPacket"></param>
        /// <param name="toPacket"></param>
        private void CopyHeader(WirelessPacket fromPacket, ref WirelessPacket toPacket)
        {
            try
            {
                // Only these four header fields are copied. Payload stays untouched, and each
                // caller gives the new packet its own payload array afterwards.
                toPacket.SerialNo = fromPacket.SerialNo;
                toPacket.NodeType = fromPacket.NodeType;
                toPacket.NodeState = fromPacket.NodeState;
                toPacket.MessageType = fromPacket.MessageType;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Searches through the received trouble bytes to check if a device trouble state change event exists
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="bytearrSubPacket"></param>
        /// <returns>bool - yes resolved or no</returns>
        private bool TroubleEvent(WirelessPacket packet, byte[] bytearrSubPacket)
        {
            try
            {
                byte nByte = bytearrSubPacket[7];

                // Only the low six bits (remainder after dividing by 64) of bytes 7 and 8 are
                // compared. For example, 0x85 and 0x05 both give 5 and count as no change. 0x05
                // and 0x06 count as a trouble change. A record too short for byte 8 gives false.
                if ((nByte % 64) == ((bytearrSubPacket[8]) % 64))
                {
                    return false;
                }

                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Searches through the received trouble bytes to check if an AV battery status change event exists
        /// </summary>
        /// <param name="bytearrSubPacket"></param>
        /// <returns>bool - yes resolved or no</returns>
        private bool TroubleAVEvent(byte[] bytearrSubPacket)
        {
            try
            {
                // Record byte 11 is written as base-2 text by UtilitySupport.DecimalToBase and
                // padded on the left to eight characters, so both halves below are exactly four
                // bits long.
                string binStatus = UtilitySupport.DecimalToBase(Convert.ToInt32(bytearrSubPacket[11]), 2);
                string prefix = string.Empty;
                if (binStatus.Length < 8)
                {
                    prefix = string.Empty;
                    for (int iCtr = 0; iCtr < (8 - binStatus.Length); iCtr++)
                    {
                        prefix += "0";
                    }
                    binStatus = prefix + binStatus;
                }

                // The upper four bits are compared with the lower four. For example, 0x31 gives
                // "00110001": 3 against 1, so the result is true. 0x22 gives 2 against 2, so the
                // result is false.
                int batteryHealthStatus = UtilitySupport.BaseToDecimal(binStatus.Substring(0, 4), 2);
                int backupBatteryStatus = 0;
                backupBatteryStatus = UtilitySupport.BaseToDecimal(binStatus.Substring(4, 4), 2);
                if (batteryHealthStatus == backupBatteryStatus)
                {
                    return false;
                }

                return true;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Takes the String as input parameter and pads it with leading zeros to eight characters.
        /// </summary>
        /// <param name="strParam">The string to be converted </param>
        /// <returns></returns>
        private string ConvertToEightBitsString(string strParam)
        {
            try
            {
                // Pads on the left with zeros up to eight characters. For example, "101" becomes
                // "00000101". Longer strings come back unchanged. Convert.ToString(byte, 2) never
                // gives more than eight digits, so callers can always index positions 0 to 7. A
                // null input throws inside the try and comes back as null.
                if (strParam.Length < 8)
                {

                    int required = 8 - strParam.Length;

                    for (int nCounter = 0; nCounter < required; nCounter++)
                    {
                        strParam = "0" + strParam;
                    }
                }
            }
            catch
            {
            }

            return strParam;
        }

        /// <summary>
        /// Processes the live events the device receives like devicefound, devicelost, to update the corresponding properties 
        /// in the form.
        /// </summary>
        /// <param name="packet"></param>
        private void ProcessEachLiveEvent(WirelessPacket packet, string strSLCAddress, byte nPreviousTroubleByte, string strParentSLCForPartialLinkFailedEvent, string strDeviceSLCPrefixCharWithoutColonAndSpace)
        {
            // Set only by UpdateTopologyDataTable. It decides whether the BRIS/ARIA correction and
            // the decorator refresh run, and it is passed to the screen update.
            bool aboutTopology = false;
            try
            {
                // The global feature marker is set to live events and is not reset when this
                // method ends.
                DiagnosticsGlobal.enumFeatureUnderExecution = FeatureUnderExecution.LIVE_EVENTS;
                // A manager made with only a comm manager has no plugin reference, so the static
                // plugin is used instead. If neither exists, the event is dropped before any table
                // is touched.
                if (m_diagPlugin == null)
                {
                    m_diagPlugin = WirelessPlugin.WirelessPlugin.objDiagnosticPlugin;
                }

                if (m_diagPlugin == null)
                {
                    return;
                }


                m_diagPlugin.BackupSLCAddresses();      //This is necessary to not have weird effects on the Communication/Life Safety attributes
                // The table, node and extra-property references are taken from the plugin for each
                // event, so the helpers below edit the plugin's own table rather than a copy held
                // here. Null values in the plugin leave the previous references in place.
                if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null)
                {
                    this.dtNetworkTopology = WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology;
                }

                if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.nodeGlobal != null)
                {
                    this.nodeGlobal = WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.nodeGlobal;
                }

                // Unlike the other references, this one is copied even when the plugin's value is
                // null.
                this.m_CommonProperties = WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.objCommonProperties;
                if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.m_lstDeviceExtraProperties != null)
                {
                    this.m_lstDeviceExtraProperties = WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.m_lstDeviceExtraProperties;
                }

                // Makes the plugin point at the manager held by the scan form, which may be a
                // different instance from this one.
                if (WirelessPlugin.WirelessPlugin.objScanForm.udtLiveEventsManager != null)
                {
                    WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.m_objLiveEventsManager = WirelessPlugin.WirelessPlugin.objScanForm.udtLiveEventsManager;
                }

                // Cleared for each event. Every topology helper appends the rows it changes to
                // this list, and the list is then handed to UpdateScreenBasedOnDeviceState.
                // Helpers that call m_lstUpdatedRow.Add without a null check need this line to
                // have run first.
                this.m_lstUpdatedRow = new List<DataRow>();
                // The result is true only for events that change links or slots. Only then are
                // CorrectBRISARIAAlgorithm and ShowHideDecorators run.
                aboutTopology |= UpdateTopologyDataTable(packet.Payload);

                if (aboutTopology)
                {
                    try
                    {
                        // The correction runs after the table edits and before the screen update,
                        // so the screen shows the corrected links. Its exceptions are swallowed so
                        // that the screen still updates.
                        WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.CorrectBRISARIAAlgorithm();
                    }
                    catch
                    {
                    }
                }

                // Gets the packet, the rows changed by this event, the SLC text and prefixes from
                // ProcessLiveEvents, and whether the links changed.
                WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.UpdateScreenBasedOnDeviceState(packet, this.m_lstUpdatedRow, strSLCAddress, nPreviousTroubleByte, aboutTopology, strParentSLCForPartialLinkFailedEvent, strDeviceSLCPrefixCharWithoutColonAndSpace);
                // Read back after the plugin has handled the event, so this object keeps following
                // whichever table the plugin now holds.
                this.dtNetworkTopology = WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology;
            }
            catch (Exception)
            {
                // A failure anywhere above adds a line to the live events form: the
                // could-not-process text followed by the event code from payload byte 0.
                this.m_diagPlugin.UpdateLiveEventsForm(ControlStrings.COULD_NOT_PROCESS + packet.Payload[0].ToString(), "");
            }

            try
            {
                // Runs in its own try, after the main block, so a decorator failure is only logged
                // through HandleInfo. It never replaces the event result or stops the RSSI refresh
                // below.
                if (aboutTopology)
                {
                    WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.ShowHideDecorators();
                }
            }
            catch (Exception ex)
            {
                try
                {
                    WirelessPlugin.WirelessPlugin.m_objIExceptionMgr.HandleInfo("LiveEventsManager.cs", "ProcessEachLiveEvent", ex.ToString(), enmExceptionType.INFO, ex.StackTrace);
                }
                catch
                {
                }
            }


            try
            {
                //RSSI and RepeaterTriangle check boxes (only in Host Topology screen)
                if (WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 != WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK)
                {
                    WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.RSSIAndRepeaterTriangle_ShowHide(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.checkBoxRSSI.Checked, WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.checkBoxRepeater.Checked);
                }
            }
            catch (Exception ex)
            {
                try
                {
                    WirelessPlugin.WirelessPlugin.m_objIExceptionMgr.HandleInfo("LiveEventsManager.cs", "ProcessEachLiveEvent", ex.ToString(), enmExceptionType.INFO, ex.StackTrace);
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Goes through all the methods that make changes to the network topology based on the live event.
        /// </summary>
        /// <param name="bytEvent"></param>
        /// <returns></returns>
        private bool UpdateTopologyDataTable(byte[] bytEvent)
        {
            // Returns true for DeviceFound, DeviceLost, SlotReAlignment, SlotReAllocation and
            // PartialLinkRecovery. Returns false for Modechange, ParentLinkFailed, any other code,
            // an empty or null payload, or a payload that ParseEvents turns into no entity.
            bool bShowHideDecorators = false;
            if (bytEvent != null && bytEvent.Length > 0)
            {
                // Enum.Parse accepts any number, so an unknown code does not throw here and simply
                // reaches the default branch.
                LiveEvents eEvent = (LiveEvents)Enum.Parse(typeof(LiveEvents), bytEvent[0].ToString());

                List<byte[]> eventFieldList = new List<byte[]>();
                eventFieldList.Add(bytEvent);

                // ParseEvents gets a one-element list, and only its first entity is used. Fields
                // of that entity are read by position through GetField.
                EventManager evntMgr = new EventManager();
                List<EventEntities> lstEventEntities = evntMgr.ParseEvents(eventFieldList, false);
                if (lstEventEntities == null || lstEventEntities.Count < 1)
                {
                    return bShowHideDecorators;
                }
                EventEntities currentEvent = lstEventEntities[0];

                switch (eEvent)
                {
                    case LiveEvents.DeviceFound:
                        {
                            bShowHideDecorators = true;
                            byte[] serialNo = new byte[4];
                            // DeviceFound carries the serial number in payload bytes 1 to 4.
                            // AddDeviceToDataTable matches rows using the entity's serial field
                            // instead.
                            for (int i = 1; i <= 4; i++)
                            {
                                serialNo[i - 1] = bytEvent[i];
                            }
                            AddDeviceToDataTable(currentEvent, serialNo);
                        }
                        break;

                    case LiveEvents.DeviceLost:
                        {
                            bShowHideDecorators = true;
                            // Field 0 is the lost device's serial. RemoveLinks compares it with
                            // column 1 exactly, with no trimming of leading zeros.
                            RemoveLinks(GetField(currentEvent, 0));
                        }
                        break;

                    case LiveEvents.Modechange:
                        {
                            // Field 0 of a mode change is passed as the network state. All other
                            // properties are passed as null, so they stay unchanged.
                            UpdateCommonProperties(null, this.GetField(currentEvent, 0), null, null, null, null, null);
                        }
                        break;

                    case LiveEvents.ParentLinkFailed:
                        {
                            // Field 0 is the device serial and field 2 the serial of the parent
                            // whose link failed.
                            RemoveParentLink(GetField(currentEvent, 0), GetField(currentEvent, 2));
                        }
                        break;

                    case LiveEvents.SlotReAlignment:
                        {
                            bShowHideDecorators = true;
                            SlotReAlignment(currentEvent);
                        }
                        break;

                    case LiveEvents.SlotReAllocation:
                        {
                            bShowHideDecorators = true;
                            // Gets the raw payload as well as the parsed entity.
                            SlotReAllocation(currentEvent, bytEvent);
                        }
                        break;

                    case LiveEvents.PartialLinkRecovery:
                        {
                            bShowHideDecorators = true;
                            PartialLinkRecovery(currentEvent);
                        }
                        break;

                    default:
                        {
                        }
                        break;
                }
            }
            return bShowHideDecorators;
        }

        /// <summary>
        /// Updates the common properties to the properties received from live events.
        /// </summary>
        /// <param name="strLRTStatus"></param>
        /// <param name="strNetworkState"></param>
        /// <param name="strSuperFrameDuration"></param>
        /// <param name="strEndToEndLatency"></param>
        /// <param name="strNetworkCapacity"></param>
        /// <param name="strFrequencyChannels"></param>
        /// <param name="strNetworkID"></param>
        private void UpdateCommonProperties(string strLRTStatus, string strNetworkState, string strSuperFrameDuration, string strEndToEndLatency, string strNetworkCapacity, string strFrequencyChannels, string strNetworkID)
        {
            // A null argument means "leave unchanged", so a caller can update a single property by
            // passing null for all the others.
            if (strLRTStatus != null)
            {
                m_diagPlugin.objCommonProperties.strLRTStatus = strLRTStatus;
            }
            if (strNetworkState != null)
            {
                // The comparison is against the enum member names, not numbers, so the incoming
                // state must be the exact name text, for example "NORMAL_MODE_GATEWAY".
                if (strNetworkState == NetworkStatus.NORMAL_MODE_GATEWAY.ToString())
                {
                    m_diagPlugin.bIsNormalModeGateway = true;
                }
                else
                {
                    m_diagPlugin.bIsNormalModeGateway = false;
                }

                // The commissioning gateway flag is static on DiagnosticPlugin, so it is shared by
                // every plugin instance.
                if (strNetworkState == NetworkStatus.COMMISSIONING_GATEWAY.ToString())
                {
                    DiagnosticPlugin.bIsCommGatewaySelected = true;
                }
                else
                {
                    DiagnosticPlugin.bIsCommGatewaySelected = false;
                }
            }

            if (strNetworkState != null)
            {
                // Only these three states are stored. COMMISSIONING_GATEWAY sets the flag above
                // but leaves strNetworkState at its old value.
                if (strNetworkState == NetworkStatus.COMMISSIONING.ToString() ||
                    strNetworkState == NetworkStatus.NORMAL_MODE_GATEWAY.ToString() ||
                    strNetworkState == NetworkStatus.NORMAL_MODE.ToString())
                {
                    m_diagPlugin.objCommonProperties.strNetworkState = strNetworkState;
                }
            }
            if (strSuperFrameDuration != null)
            {
                m_diagPlugin.objCommonProperties.strSuperFrameDuration = strSuperFrameDuration;
            }
            if (strEndToEndLatency != null)
            {
                m_diagPlugin.objCommonProperties.strEndToEndLatency = strEndToEndLatency;
            }
            if (strNetworkCapacity != null)
            {
                m_diagPlugin.objCommonProperties.strNetworkCapacity = strNetworkCapacity;
            }
            if (strFrequencyChannels != null)
            {
                m_diagPlugin.objCommonProperties.strFrequencyChannels = strFrequencyChannels;
            }
            if (strNetworkID != null)
            {
                m_diagPlugin.objCommonProperties.strNetworkID = strNetworkID;
            }
        }

        /// <summary>
        /// Formats the serial number with trailing '0's.
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string FormatDisplaySerialNumber(string str)
        {
            // Keeps the formatting in one place, so serials written to column 1 here match the
            // format used by the plugin's own table.
            return DiagnosticPlugin.FormatSerialNumber(str);
        }

        /// <summary>
        /// Adds the new device found to the table.
        /// </summary>
        /// <param name="evntEntity"></param>
        /// <param name="bytSerialNumber"></param>
        private void AddDeviceToDataTable(EventEntities evntEntity, byte[] bytSerialNumber)
        {
            // A missing entity or serial leaves the table untouched.
            if (evntEntity == null || bytSerialNumber == null || bytSerialNumber.Length < 1)
            {

                return;
            }
            foreach (DataRow row in this.dtNetworkTopology.Rows)
            {
                if (row[1] != null)
                {
                    // The event's serial field is parsed as a decimal ulong and formatted before
                    // comparing, so it must be numeric. A non-numeric field throws out of this
                    // method, and ProcessEachLiveEvent's catch reports it.
                    if (row[1].ToString() == this.FormatDisplaySerialNumber(ulong.Parse(evntEntity.Fields[ControlStrings.DEVICE_SERIAL_NUMBER]).ToString()))
                    {
                        // A device that is already listed keeps its row. Only its slot, SLC
                        // address, type, parent SLC columns, build number and parent links are
                        // rewritten, and column 28 is reset to "0".
                        m_lstUpdatedRow.Add(row);

                        row[0] = evntEntity.Fields[ControlStrings.SLOT_NUMBER];
                        row[2] = evntEntity.Fields["SLC Address"];
                        row[28] = "0";
                        row[3] = byte.Parse(evntEntity.Fields["Device Type"]);

                        if (evntEntity.Fields.ContainsKey("Parent 1 SLC Address"))
                        {
                            row[7] = byte.Parse(evntEntity.Fields["Parent 1 SLC Address"]);
                        }

                        if (evntEntity.Fields.ContainsKey("Parent 2 SLC Address"))
                        {
                            row[11] = byte.Parse(evntEntity.Fields["Parent 2 SLC Address"]);
                        }
                        try
                        {
                            if (evntEntity.Fields.ContainsKey(ControlStrings.BUILD_NUMBER))
                            {
                                row[33] = long.Parse(evntEntity.Fields[ControlStrings.BUILD_NUMBER]);
                            }
                        }
                        catch
                        { 
                        }
                        // The serial is written again in the display format, so a row found by
                        // comparison keeps the same normalized text.
                        row[1] = this.FormatDisplaySerialNumber(ulong.Parse(evntEntity.Fields[ControlStrings.DEVICE_SERIAL_NUMBER]).ToString());
                        // Host rows never get parent links. Other rows record each parent present
                        // and register themselves in that parent's child columns.
                        if (int.Parse(row[3].ToString()) != (int)NodeType.HOST)
                        {
                            if (evntEntity.Fields.ContainsKey(ControlStrings.PARENT_SLOT_NUMBER_1))
                            {
                                row[5] = evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_1];
                                row[6] = evntEntity.Fields[ControlStrings.PARENT_RSSI_1];
                                row[4] = evntEntity.Fields[ControlStrings.PARENT_SERIAL_NUMBER_1];
                                AddChild(row, evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_1], evntEntity.Fields[ControlStrings.PARENT_RSSI_1]);
                            }

                            if (evntEntity.Fields.ContainsKey(ControlStrings.PARENT_SLOT_NUMBER_2))
                            {
                                row[9] = evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_2];
                                row[10] = evntEntity.Fields[ControlStrings.PARENT_RSSI_2];
                                row[8] = evntEntity.Fields[ControlStrings.PARENT_SERIAL_NUMBER_2];
                                AddChild(row, evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_2], evntEntity.Fields[ControlStrings.PARENT_RSSI_2]);

                            }
                        }
                        // Returns here so an already-known device never gets a second row.
                        return;
                    }
                }
            }

            if (dtNetworkTopology == null)
            {
                dtNetworkTopology = new DataTable();
                Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.DefineTopologyTable(out dtNetworkTopology);
            }

            // A blank row is added and then filled. If any field is missing or fails to parse, the
            // catch removes that last row, so no half-filled device stays in the table.
            dtNetworkTopology.Rows.Add();

            try
            {
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] = evntEntity.Fields[ControlStrings.SLOT_NUMBER];
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][2] = evntEntity.Fields["SLC Address"];
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][28] = "0";
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3] = byte.Parse(evntEntity.Fields["Device Type"]);

                if (evntEntity.Fields.ContainsKey("Parent 1 SLC Address"))
                {
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][7] = byte.Parse(evntEntity.Fields["Parent 1 SLC Address"]);
                }

                if (evntEntity.Fields.ContainsKey("Parent 2 SLC Address"))
                {
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][11] = byte.Parse(evntEntity.Fields["Parent 2 SLC Address"]);
                }

                try
                {
                    if (evntEntity.Fields.ContainsKey(ControlStrings.BUILD_NUMBER))
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][33] = long.Parse(evntEntity.Fields[ControlStrings.BUILD_NUMBER]);
                    }
                }
                catch
                {
                }
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] = this.FormatDisplaySerialNumber(ulong.Parse(evntEntity.Fields[ControlStrings.DEVICE_SERIAL_NUMBER]).ToString());
                // Only rows whose device type column equals 71 get the AV columns 38 to 40, and
                // only for fields the event actually has.
                if (int.Parse(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3].ToString()) == 71)
                {
                    if (evntEntity.Fields.ContainsKey("AVBaseConfig1"))
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][39] = Convert.ToInt32(evntEntity.Fields["AVBaseConfig1"]);
                    }

                    if (evntEntity.Fields.ContainsKey("AVBaseConfig2"))
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][40] = Convert.ToInt32(evntEntity.Fields["AVBaseConfig2"]);
                    }

                    if (evntEntity.Fields.ContainsKey("AV Battery/Alarm Status"))
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][38] = Convert.ToInt32(evntEntity.Fields["AV Battery/Alarm Status"]);
                    }
                }

                // As in the existing-row path, host rows skip the parent links. Only non-host new
                // rows are added to m_lstUpdatedRow.
                if (int.Parse(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3].ToString()) != (int)NodeType.HOST)
                {
                    if (evntEntity.Fields.ContainsKey(ControlStrings.PARENT_SLOT_NUMBER_1))
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][5] = evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_1];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][6] = evntEntity.Fields[ControlStrings.PARENT_RSSI_1];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][4] = evntEntity.Fields[ControlStrings.PARENT_SERIAL_NUMBER_1];
                        AddChild(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1], evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_1], evntEntity.Fields[ControlStrings.PARENT_RSSI_1]);
                    }

                    if (evntEntity.Fields.ContainsKey(ControlStrings.PARENT_SLOT_NUMBER_2))
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][9] = evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_2];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][10] = evntEntity.Fields[ControlStrings.PARENT_RSSI_2];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][8] = evntEntity.Fields[ControlStrings.PARENT_SERIAL_NUMBER_2];
                        AddChild(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1], evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_2], evntEntity.Fields[ControlStrings.PARENT_RSSI_2]);
                    }

                    // Creates the list when this runs outside ProcessEachLiveEvent, so the Add
                    // below cannot fail on null.
                    if (m_lstUpdatedRow == null)
                    {
                        m_lstUpdatedRow = new List<DataRow>();
                    }
                    m_lstUpdatedRow.Add(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1]);
                }

            }
            catch
            {
                dtNetworkTopology.Rows.RemoveAt(dtNetworkTopology.Rows.Count - 1);
            }
        }

        /// <summary>
        /// Adds the device as the child of the parent.
        /// </summary>
        /// <param name="objChild"></param>
        /// <param name="strParentSlot"></param>
        private void AddChild(DataRow objChild, string strParentSlot, string sRSSI)
        {
            if (objChild == null)
            {
                return;
            }

            //  check for the parent data row
            foreach (DataRow row in this.dtNetworkTopology.Rows)
            {
                // Slots are compared after stripping leading zeros, so "007" matches "7".
                if (row[0].ToString().TrimStart(new char[] { '0' }) == strParentSlot.TrimStart(new char[] { '0' }))
                {
                    //  paste the child device to the parent
                    if (row[15].ToString().Trim() == string.Empty)
                    {
                        row[15] = objChild[1].ToString();
                        row[19] = objChild[0].ToString();
                        row[23] = sRSSI;
                        return;
                    }
                    if (row[16].ToString().Trim() == string.Empty)
                    {
                        row[16] = objChild[1].ToString();
                        row[20] = objChild[0].ToString();
                        row[24] = sRSSI;
                        return;
                    }
                    if (row[17].ToString().Trim() == string.Empty)
                    {
                        row[17] = objChild[1].ToString();
                        row[21] = objChild[0].ToString();
                        row[25] = sRSSI;
                        return;
                    }
                    if (row[18].ToString().Trim() == string.Empty)
                    {
                        row[18] = objChild[1].ToString();
                        row[22] = objChild[0].ToString();
                        row[26] = sRSSI;
                        return;
                    }
                    // A parent with all four child columns full leaves the child unrecorded. The
                    // search also stops at the first row with that slot.
                    break;
                }
            }
        }

        /// <summary>
        /// Removes the child from the parent.
        /// </summary>
        /// <param name="objChild"></param>
        /// <param name="strParentSlot"></param>
        private void RemoveChild(DataRow objChild, string strParentSlot)
        {
            if (objChild == null)
            {
                return;
            }

            //  check for the parent data row
            foreach (DataRow row in this.dtNetworkTopology.Rows)
            {
                // Finds the parent by slot the same way as AddChild, then looks for the child's
                // serial in columns 15 to 18.
                if (row[0].ToString().TrimStart(new char[] { '0' }) == strParentSlot.TrimStart(new char[] { '0' }))
                {
                    //  remove the child device from the parent
                    if (row[15].ToString().Trim() == objChild[1].ToString().Trim())
                    {
                        // A freed child column gets an empty serial, slot 127 and RSSI 0. Only the
                        // first matching column is cleared.
                        row[15] = string.Empty;
                        row[19] = (int)127;
                        row[23] = 0;
                        return;
                    }
                    if (row[16].ToString().Trim() == objChild[1].ToString().Trim())
                    {
                        row[16] = string.Empty;
                        row[20] = (int)127;
                        row[24] = 0;
                        return;
                    }
                    if (row[17].ToString().Trim() == objChild[1].ToString().Trim())
                    {
                        row[17] = string.Empty;
                        row[21] = (int)127;
                        row[25] = 0;
                        return;
                    }
                    if (row[18].ToString().Trim() == objChild[1].ToString().Trim())
                    {
                        row[18] = string.Empty;
                        row[22] = (int)127;
                        row[26] = 0;
                        return;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Removes the parent link between the given serial numbers.
        /// </summary>
        /// <param name="sDeviceSerialNumber"></param>
        /// <param name="sParentSerialNumber"></param>
        private void RemoveParentLink(string sDeviceSerialNumber, string sParentSerialNumber)
        {
            foreach (DataRow row in this.dtNetworkTopology.Rows)
            {
                // Matches the device by serial with leading zeros and spaces ignored, then checks
                // parent 1 (column 4) before parent 2 (column 8).
                if (row[1] != null && row[1].ToString().TrimStart(new char[] { '0' }).Trim() == sDeviceSerialNumber.TrimStart(new char[] { '0' }).Trim())
                {
                    if (row[4] != null && row[4].ToString().TrimStart(new char[] { '0' }).Trim() == sParentSerialNumber.TrimStart(new char[] { '0' }).Trim())
                    {
                        // RemoveChild runs before column 5 is overwritten, because it finds the
                        // parent row through the old slot value.
                        RemoveChild(row, row[5].ToString());
                        row[5] = (int)127;
                        row[4] = string.Empty;
                        row[6] = 0;
                    }
                    else if (row[8] != null && row[8].ToString().TrimStart(new char[] { '0' }).Trim() == sParentSerialNumber.TrimStart(new char[] { '0' }).Trim())
                    {
                        RemoveChild(row, row[9].ToString());
                        row[9] = (int)127;
                        row[8] = string.Empty;
                        row[10] = 0;
                    }
                    // The row counts as updated even when neither parent matched. Only the first
                    // matching device row is handled.
                    m_lstUpdatedRow.Add(row);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes the list of links(parent and child) from the topologies
        /// </summary>
        /// <param name="sDeviceSerialNumber"></param>
        /// <param name="sChildSerialNumber"></param>
        private void RemoveChildLink(string sDeviceSerialNumber, string sChildSerialNumber)
        {
            DataRow parentRow = null;

            foreach (DataRow row in this.dtNetworkTopology.Rows)
            {
                // Finds the device row, then the child column holding sChildSerialNumber. The row
                // whose slot equals that child slot column is kept in parentRow.
                if (row[1] != null && row[1].ToString().TrimStart(new char[] { '0' }).Trim() == sDeviceSerialNumber.TrimStart(new char[] { '0' }).Trim())
                {
                    if (row[15] != null && row[15].ToString().TrimStart(new char[] { '0' }).Trim() == sChildSerialNumber.TrimStart(new char[] { '0' }).Trim())
                    {
                        foreach (DataRow row2 in dtNetworkTopology.Rows)
                        {
                            if (row2[0].ToString().TrimStart(new char[] { '0' }).Trim() == row[19].ToString().TrimStart(new char[] { '0' }).Trim())
                            {
                                parentRow = row2;
                                break;
                            }
                        }
                        // parentRow and this device's slot are passed to RemoveChild, which clears
                        // the matching child column on this device. The assignments after it then
                        // set that column empty, with slot 127 and RSSI 0. If no row had the child
                        // slot, parentRow is null and RemoveChild returns without doing anything.
                        RemoveChild(parentRow, row[0].ToString());
                        row[19] = (int)127;
                        row[15] = string.Empty;
                        row[23] = 0;
                    }
                    else if (row[16] != null && row[16].ToString().TrimStart(new char[] { '0' }).Trim() == sChildSerialNumber.TrimStart(new char[] { '0' }).Trim())
                    {
                        foreach (DataRow row2 in dtNetworkTopology.Rows)
                        {
                            if (row2[0].ToString().TrimStart(new char[] { '0' }).Trim() == row[20].ToString().TrimStart(new char[] { '0' }).Trim())
                            {
                                parentRow = row2;
                                break;
                            }
                        }
                        RemoveChild(parentRow, row[0].ToString());
                        row[20] = (int)127;
                        row[16] = string.Empty;
                        row[24] = 0;
                    }
                    else if (row[17] != null && row[17].ToString().TrimStart(new char[] { '0' }).Trim() == sChildSerialNumber.TrimStart(new char[] { '0' }).Trim())
                    {
                        foreach (DataRow row2 in dtNetworkTopology.Rows)
                        {
                            if (row2[0].ToString().TrimStart(new char[] { '0' }).Trim() == row[21].ToString().TrimStart(new char[] { '0' }).Trim())
                            {
                                parentRow = row2;
                                break;

                            }
                        }
                        RemoveChild(parentRow, row[0].ToString());
                        row[21] = (int)127;
                        row[17] = string.Empty;
                        row[25] = 0;
                    }
                    else if (row[18] != null && row[18].ToString().TrimStart(new char[] { '0' }).Trim() == sChildSerialNumber.TrimStart(new char[] { '0' }).Trim())
                    {
                        foreach (DataRow row2 in dtNetworkTopology.Rows)
                        {
                            if (row2[0].ToString().TrimStart(new char[] { '0' }).Trim() == row[22].ToString().TrimStart(new char[] { '0' }).Trim())
                            {
                                parentRow = row2;
                                break;
                            }
                        }
                        RemoveChild(parentRow, row[0].ToString());
                        row[22] = (int)127;
                        row[18] = string.Empty;
                        row[26] = 0;
                    }
                    m_lstUpdatedRow.Add(row);
                    return;
                }
            }
        }

        /// <summary>
        /// Removes the device with the given serial number from the network.
        /// </summary>
        /// <param name="sSerialNumber"></param>
        private void RemoveDevice(string sSerialNumber)
        {
            bool removed = false;
            foreach (DataRow row in this.dtNetworkTopology.Rows)
            {
                // Needs an exact match on column 1, including leading zeros, unlike the trimmed
                // comparisons elsewhere.
                if (row[1] != null && row[1].ToString() == sSerialNumber)
                {
                    m_lstUpdatedRow.Add(row);
                    removed = true;
                    break;
                }
            }
            if (removed)
            {
                // The slot is read from the row just added to m_lstUpdatedRow. byte.Parse throws
                // if that row has no numeric slot.
                DiagnosticPlugin.RemoveDevice(byte.Parse(m_lstUpdatedRow[m_lstUpdatedRow.Count - 1][0].ToString()), ref dtNetworkTopology);
            }
        }

        /// <summary>
        /// Removes the links to and from the device with the given serial number.
        /// </summary>
        /// <param name="serialNumber"></param>
        private void RemoveLinks(string serialNumber)
        {
            bool remove = false;
            foreach (DataRow row in this.dtNetworkTopology.Rows)
            {
                // Uses the same exact serial match as RemoveDevice, so a DeviceLost serial written
                // in another format matches nothing and the topology stays unchanged.
                if (row[1] != null && row[1].ToString() == serialNumber)
                {
                    m_lstUpdatedRow.Add(row);
                    remove = true;
                    break;
                }
            }
            if (remove)
            {
                // Removing the links themselves is left to DiagnosticPlugin.RemoveLinks, which
                // gets the slot and the table by reference.
                DiagnosticPlugin.RemoveLinks(byte.Parse(m_lstUpdatedRow[m_lstUpdatedRow.Count - 1][0].ToString()), ref dtNetworkTopology);
            }
        }

        /// <summary>
        /// Processes the device state change for the respective device.
        /// </summary>
        /// <param name="evntEntity"></param>
        /// <param name="bytEvent"></param>
        private void ProcessStateChange(EventEntities evntEntity, byte[] bytEvent)
        {
        }

        /// <summary>
        /// Updates the device state in the device extra properties
        /// </summary>
        /// <param name="evntEntity"></param>
        /// <param name="state"></param>
        private void UpdateDeviceStatus(EventEntities evntEntity, string state)
        {
            // A null entity leaves the extra property list unchanged.
            if (evntEntity == null)
            {
                return;
            }
            DeviceSpecificExtraProperties objDeviceExtraProperties = new DeviceSpecificExtraProperties();
            for (int i = 0; i < evntEntity.Fields.Count; i++)
            {
                //If count is 1, it means only serial  number will be there 
                //If we are checking a device's current state(not the one which is changing)
                //current state will have only serial number.
                if (i != 0 || evntEntity.Fields.Count == 1 || evntEntity.EventId == "12"
                    || evntEntity.EventId == "16" || evntEntity.EventId == "18"
                    || evntEntity.EventId == "26" || evntEntity.EventId == "30")
                {
                    string strSerialNumber = GetField(evntEntity, i);

                    foreach (DataRow row in this.dtNetworkTopology.Rows)
                    {
                        if (row[1] != null && row[1].ToString().TrimStart(new char[] { '0' }).Trim() == strSerialNumber.TrimStart(new char[] { '0' }).Trim())
                        {
                            // A new entry is added for each match, and earlier entries for the
                            // same device are not removed, so the list can hold several states per
                            // serial.
                            objDeviceExtraProperties = new DeviceSpecificExtraProperties();
                            objDeviceExtraProperties.sSerialNumber = row[1].ToString();
                            objDeviceExtraProperties.sSlotNumber = row[0].ToString();
                            objDeviceExtraProperties.sState = state;
                            m_lstDeviceExtraProperties.Add(objDeviceExtraProperties);
                            m_lstUpdatedRow.Add(row);
                            break;
                        }
                    }
                    // If the list is still empty after the search, an entry is added with only the
                    // serial and an empty slot. Once the list holds anything, unmatched serials
                    // are no longer added.
                    if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count < 1)
                    {
                        objDeviceExtraProperties = new DeviceSpecificExtraProperties();
                        objDeviceExtraProperties.sSerialNumber = strSerialNumber;
                        objDeviceExtraProperties.sSlotNumber = string.Empty;
                        objDeviceExtraProperties.sState = state;
                        m_lstDeviceExtraProperties.Add(objDeviceExtraProperties);
                    }
                }
            }
        }

        /// <summary>
        /// Reallignes the device to the slots.
        /// </summary>
        /// <param name="evntEntity"></param>
        private void SlotReAlignment(EventEntities evntEntity)
        {
            if (evntEntity == null)
            {
                return;
            }

            // Field 0 gives the number of devices to realign, and fields 1 to count give their
            // serials. index only counts the loop down to the capacity.
            int count = Convert.ToInt32(GetField(evntEntity, 0));
            int index = nNetworkCapacity - count;

            int iEachSerialNumberCounter = 1;
            while (index < nNetworkCapacity)
            {
                foreach (DataRow row in dtNetworkTopology.Rows)
                {
                    // The serial is compared after removing leading zeros and cutting at the first
                    // comma. For example, "000123,xyz" matches a row serial "123".
                    if (row[1] != null && row[1].ToString().TrimStart(new char[] { '0' }).Trim() == GetField(evntEntity, iEachSerialNumberCounter).TrimStart(new char[] { '0' }).Split(new char[] { ',' })[0])
                    {
                        // Device k gets slot capacity − k + 1. For example, with capacity 50 and
                        // count 3, the three serials get slots 50, 49 and 48. Neighbours are
                        // updated before row[0] is overwritten, because they are found through the
                        // old slot.
                        UpdateReferenceSlots(row, nNetworkCapacity - iEachSerialNumberCounter + 1); //Assign new slot numbers
                        row[0] = nNetworkCapacity - iEachSerialNumberCounter + 1;
                        m_lstUpdatedRow.Add(row);
                        break;
                    }
                }
                index++;
                iEachSerialNumberCounter++;
            }
        }

        /// <summary>
        /// Updates the parent's and the child's reference after a slot change has taken place
        /// </summary>
        /// <param name="row"></param>
        /// <param name="iNewSlotNumber"></param>
        private void UpdateReferenceSlots(DataRow row, int iNewSlotNumber)
        {
            if (row == null)
            {
                return;
            }

            foreach (DataRow currentRow in dtNetworkTopology.Rows)
            {
                // First pass: rows whose slot equals this row's parent slot 1 or 2 are its
                // parents, and their child-slot entry for this row is rewritten.
                if (currentRow[0].ToString().TrimStart(new char[] { '0' }).Trim() == row[5].ToString().TrimStart(new char[] { '0' }).Trim())
                {
                    UpdateChildSlot(currentRow, row, iNewSlotNumber);
                }
                else if (currentRow[0].ToString().TrimStart(new char[] { '0' }).Trim() == row[9].ToString().TrimStart(new char[] { '0' }).Trim())
                {
                    UpdateChildSlot(currentRow, row, iNewSlotNumber);
                }
            }

            // Second pass: rows whose slot equals one of this row's child slots are its children,
            // and their parent-slot entry is rewritten.
            foreach (DataRow currentRow in dtNetworkTopology.Rows)
            {
                if (currentRow[0].ToString().TrimStart(new char[] { '0' }).Trim() == row[19].ToString().TrimStart(new char[] { '0' }).Trim())
                {
                    UpdateParentSlot(currentRow, row, iNewSlotNumber);
                }
                else if (currentRow[0].ToString().TrimStart(new char[] { '0' }).Trim() == row[20].ToString().TrimStart(new char[] { '0' }).Trim())
                {
                    UpdateParentSlot(currentRow, row, iNewSlotNumber);
                }
                else if (currentRow[0].ToString().TrimStart(new char[] { '0' }).Trim() == row[21].ToString().TrimStart(new char[] { '0' }).Trim())
                {
                    UpdateParentSlot(currentRow, row, iNewSlotNumber);
                }
                else if (currentRow[0].ToString().TrimStart(new char[] { '0' }).Trim() == row[22].ToString().TrimStart(new char[] { '0' }).Trim())
                {
                    UpdateParentSlot(currentRow, row, iNewSlotNumber);
                }
            }
        }

        /// <summary>
        /// Updates the parents slot when the slot is changed.
        /// </summary>
        /// <param name="childDataRow"></param>
        /// <param name="parentDataRow"></param>
        /// <param name="iNewSlotNumber"></param>
        private void UpdateParentSlot(DataRow childDataRow, DataRow parentDataRow, int iNewSlotNumber)
        {
            if (childDataRow == null || parentDataRow == null)
            {
                return;
            }

            // childDataRow is a neighbour and parentDataRow is the row being re-slotted. Parent
            // slot 1 is checked before parent slot 2, and only the first match changes.
            if (childDataRow[5].ToString().TrimStart(new char[] { '0' }).Trim() == parentDataRow[0].ToString().TrimStart(new char[] { '0' }).Trim())
            {
                childDataRow[5] = iNewSlotNumber;
            }
            else if (childDataRow[9].ToString().TrimStart(new char[] { '0' }).Trim() == parentDataRow[0].ToString().TrimStart(new char[] { '0' }).Trim())
            {
                childDataRow[9] = iNewSlotNumber;
            }
        }

        /// <summary>
        /// Updates the child's slot when the slot changes.
        /// </summary>
        /// <param name="parentDataRow"></param>
        /// <param name="childDataRow"></param>
        /// <param name="iNewSlotNumber"></param>
        private void UpdateChildSlot(DataRow parentDataRow, DataRow childDataRow, int iNewSlotNumber)
        {
            if (parentDataRow == null || childDataRow == null)
            {
                return;
            }

            // parentDataRow is a neighbour and childDataRow is the row being re-slotted. The first
            // of child slots 19 to 22 that equals its old slot is rewritten.
            if (parentDataRow[19].ToString().TrimStart(new char[] { '0' }).Trim() == childDataRow[0].ToString().TrimStart(new char[] { '0' }).Trim())
            {
                parentDataRow[19] = iNewSlotNumber;
            }
            else if (parentDataRow[20].ToString().TrimStart(new char[] { '0' }).Trim() == childDataRow[0].ToString().TrimStart(new char[] { '0' }).Trim())
            {
                parentDataRow[20] = iNewSlotNumber;
            }
            else if (parentDataRow[21].ToString().TrimStart(new char[] { '0' }).Trim() == childDataRow[0].ToString().TrimStart(new char[] { '0' }).Trim())
            {
                parentDataRow[21] = iNewSlotNumber;
            }
            else if (parentDataRow[22].ToString().TrimStart(new char[] { '0' }).Trim() == childDataRow[0].ToString().TrimStart(new char[] { '0' }).Trim())
            {
                parentDataRow[22] = iNewSlotNumber;
            }
        }

        /// <summary>
        /// Finds the node type of the node when a network topology is reallocated during
        /// trouble events.
        /// </summary>
        /// <param name="strSerialNumber"></param>
        /// <returns></returns>
        private byte GetNodeTypeUsingNetworkTopology_BeforeSlotReallocation(string strSerialNumber)
        {
            try
            {
                if (dtNetworkTopology_BeforeSlotReallocation != null)
                {
                    // Searches the copy taken in SlotReAllocation with an exact serial match. A
                    // missing serial, an unparsable type or a missing table all give NodeType.HC.
                    for (int i = 0; i < dtNetworkTopology_BeforeSlotReallocation.Rows.Count; i++)
                    {
                        if (dtNetworkTopology_BeforeSlotReallocation.Rows[i][1].ToString().Equals(strSerialNumber))
                        {
                            return byte.Parse(dtNetworkTopology_BeforeSlotReallocation.Rows[i][3].ToString());
                        }
                    }
                }
            }
            catch
            {
            }
            return (int)NodeType.HC;
        }

        /// <summary>
        /// Gets the SLC Address from the serial number BEFORE slot reallocation
        /// </summary>
        /// <param name="strSerialNumber"></param>
        /// <returns></returns>
        private string GetSLCAddressBySerialNumberAsWasB4SlotReallocation(string strSerialNumber)
        {
            // Reads the SLC address, as text, from the copy taken before the last reallocation.
            // Returns an empty string if the serial is not there.
            if (dtNetworkTopology_BeforeSlotReallocation != null)
            {
                for (int i = 0; i < dtNetworkTopology_BeforeSlotReallocation.Rows.Count; i++)
                {
                    if (dtNetworkTopology_BeforeSlotReallocation.Rows[i][1] != null && dtNetworkTopology_BeforeSlotReallocation.Rows[i][1].ToString().Equals(strSerialNumber))
                    {
                        return dtNetworkTopology_BeforeSlotReallocation.Rows[i][2].ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Same search on the live table. The serial must match column 1 exactly. Returns an empty
        /// string when there is no match or no table.
        /// </summary>
        public string GetSLCAddressBySerialNumber(string strSerialNumber)
        {
            if (dtNetworkTopology != null)
            {
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    if (dtNetworkTopology.Rows[i][1] != null && dtNetworkTopology.Rows[i][1].ToString().Equals(strSerialNumber))
                    {
                        return dtNetworkTopology.Rows[i][2].ToString();
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the index of serial number from the row before the slot reallocation
        /// </summary>
        /// <param name="strSerialNumber_Param"></param>
        /// <returns></returns>
        private int GetIndexFromSerialNumberInBackupDT(string strSerialNumber_Param)
        {
            // A missing serial or an error returns 0, which is the same as a match in the first
            // row.
            try
            {
                if (dtNetworkTopology_BeforeSlotReallocation != null && dtNetworkTopology_BeforeSlotReallocation.Rows != null && dtNetworkTopology_BeforeSlotReallocation.Rows.Count > 0)
                {
                    for (int currentrow = 0; currentrow < dtNetworkTopology_BeforeSlotReallocation.Rows.Count; currentrow++)
                    {
                        if (dtNetworkTopology_BeforeSlotReallocation.Rows[currentrow][1].ToString().Equals(strSerialNumber_Param))
                        {
                            return currentrow;
                        }
                    }
                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Reallocates the slots for the devices in the network.
        /// </summary>
        /// <param name="evntEntity"></param>
        private void SlotReAllocation(EventEntities evntEntity, byte[] byteArr)
        {
            if (evntEntity == null)
            {
                return;
            }

            // Each device takes five fields: serial (with SLC text after a comma), parent slot 1,
            // RSSI 1, parent slot 2, RSSI 2. For example, a count of 2 gives size 10, so fields 1
            // to 5 and 6 to 10.
            int size = Convert.ToInt32(GetField(evntEntity, 0)) * 5;
            // backup current netwrok topology
            dtNetworkTopology_BeforeSlotReallocation = this.dtNetworkTopology.Copy();            


            // redefine network topology table
            this.m_diagPlugin.DefineScanTable();        //redefine both. so as to avoid updation problems with multiple change events.
            // The topology is rebuilt from scratch in a freshly defined table, and the scan table
            // is also defined again.
            this.m_diagPlugin.DefineTopologyTable(out dtNetworkTopology);
            dtNetworkTopology.Rows.Clear();

            // Slots are handed out downward from the capacity in field order. For example, with
            // capacity 50 the first device gets 50 and the second 49.
            int slot = nNetworkCapacity;
            int numOfDevices = 0;
            try
            {
                for (int i = 1; i <= size; i++)
                {
                    dtNetworkTopology.Rows.Add();
                    numOfDevices++;

                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] = slot--;                                       //slot
                    // The loop index is also advanced inside the body. i++ here moves past the
                    // serial, so the SLC lookup below reads field i − 1, and the last RSSI reads
                    // field i before the loop's own i++ moves on to the next serial.
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] = GetField(evntEntity, i++).Split(new char[] { ',' })[0];  //serial #
                    // Columns 36 and 35 are carried over from the backup by exact serial. A device
                    // not found there gets 0.
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][36] = GetTroubleStatusFromSerialNumberInBackupDT(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1].ToString());             //trouble status from BackupDT
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][35] = GetSoftwareRevisionFromSerialNumberInBackupDT(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1].ToString()); //software revision from BackupDT
                    int iRowNumber = GetIndexFromSerialNumberInBackupDT(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1].ToString());
                    if (iRowNumber < 0)
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][38] = dtNetworkTopology_BeforeSlotReallocation.Rows[iRowNumber][38];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][39] = dtNetworkTopology_BeforeSlotReallocation.Rows[iRowNumber][39];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][40] = dtNetworkTopology_BeforeSlotReallocation.Rows[iRowNumber][40];
                    }
                    
                    try
                    {
                        // The SLC address is the text after the first comma, without its first
                        // seven characters, parsed as a byte. If that part is missing, too short
                        // or not a byte, the backup table's SLC is used, and if that also fails
                        // the column stays unset.
                        string deviceSLCText_RawString = GetField(evntEntity, i - 1).Split(new char[] { ',' })[1];
                        deviceSLCText_RawString = deviceSLCText_RawString.Substring(7, deviceSLCText_RawString.Length - 7);
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][2] = byte.Parse(deviceSLCText_RawString);   //slc address
                    }
                    catch
                    {
                        try
                        {
                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][2] = GetSLCFromSerialNumberInBackupDT(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1].ToString());
                        }
                        catch
                        {
                        }
                    }
                    
                    
                    // Parent slot fields may have text after a comma. Only the part before it is
                    // kept, for example "12,x" gives "12".
                    string strData = GetField(evntEntity, i++);
                    if (!strData.Contains(","))
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][5] = strData;
                    }
                    else
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][5] = strData.Substring(0, strData.IndexOf(','));    //parentslot1
                    }

                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][6] = GetField(evntEntity, i++);   //parent 1 RSSI
                    string strData2 = GetField(evntEntity, i++);
                    if (!strData2.Contains(","))
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][9] = strData2;
                    }
                    else
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][9] = strData2.Substring(0, strData2.IndexOf(','));    //parentslot2
                    }
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][10] = GetField(evntEntity, i);    //parent 2 RSSI
                    // The type comes from the backup table, so a device new to the network becomes
                    // NodeType.HC.
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3] = GetNodeTypeUsingNetworkTopology_BeforeSlotReallocation(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1].ToString());
                }
            }
            catch (Exception)
            {
            }
            // update the corresponding live events structures
            try
            {

                // Every pair of rows is compared. A child whose parent slot 1 or 2 equals a row's
                // new slot gets that row's serial in column 4 or 8.
                foreach (DataRow row in dtNetworkTopology.Rows)
                {
                    foreach (DataRow currentRow in dtNetworkTopology.Rows)
                    {
                        //  refresh the parent serial numbers of the child

                        if (currentRow[5].ToString().TrimStart(new char[] { '0' }).Trim() == row[0].ToString().TrimStart(new char[] { '0' }).Trim())
                        {
                            currentRow[4] = row[1];
                        }
                        if (currentRow[9].ToString().TrimStart(new char[] { '0' }).Trim() == row[0].ToString().TrimStart(new char[] { '0' }).Trim())
                        {
                            currentRow[8] = row[1];
                        }
                    }
                }


                // Child columns are rebuilt from each row's parent slots. The new rows have empty
                // child slots, which UpdateChildForParentSlot treats as free.
                foreach (DataRow row in dtNetworkTopology.Rows)
                {
                    //refresh everyone's children column
                    UpdateChildAfterSlotChange(row);
                }

                // Every row of the rebuilt table counts as updated, so the screen redraws the
                // whole network.
                foreach (DataRow row in dtNetworkTopology.Rows)
                {
                    m_lstUpdatedRow.Add(row);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike the two lookups that follow, this one has no try. A slot value that does not
        /// parse throws to the caller, which swallows it. A serial that is not found gives 0.
        /// </summary>
        private byte GetSLCFromSerialNumberInBackupDT(string strSerialNumber_Param)
        {
            if (dtNetworkTopology_BeforeSlotReallocation != null && dtNetworkTopology_BeforeSlotReallocation.Rows != null && dtNetworkTopology_BeforeSlotReallocation.Rows.Count > 0)
            {
                for (int currentrow = 0; currentrow < dtNetworkTopology_BeforeSlotReallocation.Rows.Count; currentrow++)
                {
                    if (dtNetworkTopology_BeforeSlotReallocation.Rows[currentrow][1].ToString().Equals(strSerialNumber_Param))
                    {
                        return byte.Parse(dtNetworkTopology_BeforeSlotReallocation.Rows[currentrow][2].ToString());
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns column 36 of the backup row with that exact serial, or 0 when the serial is
        /// missing or the value does not parse.
        /// </summary>
        private byte GetTroubleStatusFromSerialNumberInBackupDT(string strSerialNumber_Param)
        {
            try
            {
                if (dtNetworkTopology_BeforeSlotReallocation != null && dtNetworkTopology_BeforeSlotReallocation.Rows != null && dtNetworkTopology_BeforeSlotReallocation.Rows.Count > 0)
                {
                    for (int currentrow = 0; currentrow < dtNetworkTopology_BeforeSlotReallocation.Rows.Count; currentrow++)
                    {
                        if (dtNetworkTopology_BeforeSlotReallocation.Rows[currentrow][1].ToString().Equals(strSerialNumber_Param))
                        {
                            return byte.Parse(dtNetworkTopology_BeforeSlotReallocation.Rows[currentrow][36].ToString());
                        }
                    }
                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Returns column 35 of the backup row with that exact serial, or 0 when the serial is
        /// missing or the value does not parse.
        /// </summary>
        private byte GetSoftwareRevisionFromSerialNumberInBackupDT(string strSerialNumber_Param)
        {
            try
            {
                if (dtNetworkTopology_BeforeSlotReallocation != null && dtNetworkTopology_BeforeSlotReallocation.Rows != null && dtNetworkTopology_BeforeSlotReallocation.Rows.Count > 0)
                {
                    for (int currentrow = 0; currentrow < dtNetworkTopology_BeforeSlotReallocation.Rows.Count; currentrow++)
                    {
                        if (dtNetworkTopology_BeforeSlotReallocation.Rows[currentrow][1].ToString().Equals(strSerialNumber_Param))
                        {
                            return byte.Parse(dtNetworkTopology_BeforeSlotReallocation.Rows[currentrow][35].ToString());
                        }
                    }
                }
            }
            catch
            {
            }
            return 0;
        }

        /// <summary>
        /// Refreshes the network topology because of a mesh network change.
        /// </summary>
        /// <param name="evntEntity"></param>
        private void RefreshMeshNetwork(EventEntities evntEntity)
        {
            try
            {
                if (evntEntity == null)
                {
                    return;
                }
                // Field 1 gives the device count. Device records start at field 3 and are four
                // fields each: serial, slot, parent slot 1, parent slot 2.
                int count = Convert.ToInt32(GetField(evntEntity, 1));
                int size = count * 4; // 0 to n count update       

                foreach (DataRow row in dtNetworkTopology.Rows)
                {
                    // Every row gets slot 127 except rows that already have both parent slots at
                    // 127 and type "1", which keep their slot.
                    if (!(row[5].ToString() == (127).ToString() && row[9].ToString() == (127).ToString() && row[3].ToString() == "1"))
                    {
                        row[0] = (127).ToString();
                    }
                    // All parent and child links are cleared (slot 127, empty serial, RSSI 0)
                    // before the event's links are applied, so links not in the event disappear.
                    row[5] = (127).ToString(); row[4] = string.Empty; row[6] = byte.Parse("0");
                    row[9] = (127).ToString(); row[8] = string.Empty; row[10] = byte.Parse("0");
                    row[19] = (127).ToString(); row[15] = string.Empty; row[23] = byte.Parse("0");
                    row[20] = (127).ToString(); row[16] = string.Empty; row[24] = byte.Parse("0");
                    row[21] = (127).ToString(); row[17] = string.Empty; row[25] = byte.Parse("0");
                    row[22] = (127).ToString(); row[18] = string.Empty; row[26] = byte.Parse("0");
                }

                int numofDevices = count;

                for (int i = 3; i <= size; i++)
                {
                    foreach (DataRow row in dtNetworkTopology.Rows)
                    {
                        // A serial that matches a row uses the next three fields. A serial that
                        // matches no row moves the index on by only one, so the next field is then
                        // tried as a serial.
                        if (row[1] != null && row[1].ToString() == GetField(evntEntity, i))
                        {
                            i++;
                            row[0] = GetField(evntEntity, i);     //slot
                            i++;
                            row[5] = GetField(evntEntity, i);     //parent slot 1 & refresh parent serial for that parent slot 
                            // Parent serials are looked up by slot while the table is still being
                            // rebuilt. A parent is found only if its record came earlier in the
                            // event or its slot was kept.
                            row[4] = GetSerialNumberBySlot(row[5].ToString());
                            i++;
                            row[9] = GetField(evntEntity, i);     //parent slot 2 & refresh parent serial for that parent slot                  
                            row[8] = GetSerialNumberBySlot(row[9].ToString());
                            numofDevices--;
                            break;
                        }
                    }
                }
                // Child columns are rebuilt from the new parent slots once all records have been
                // applied.
                foreach (DataRow row in dtNetworkTopology.Rows)
                {
                    //refresh everyone's children column
                    UpdateChildAfterSlotChange(row);
                }

                if (m_lstUpdatedRow == null)
                {
                    m_lstUpdatedRow = new List<DataRow>();
                }

                foreach (DataRow row in dtNetworkTopology.Rows)
                {
                    m_lstUpdatedRow.Add(row);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets the serial number for the given slot number refering to the network topology.
        /// </summary>
        /// <param name="strSlotNumber"></param>
        /// <returns></returns>
        private string GetSerialNumberBySlot(string strSlotNumber)
        {
            // Returns the serial of the first row whose slot matches with leading zeros ignored,
            // or an empty string when none does.
            foreach (DataRow row in dtNetworkTopology.Rows)
            {
                if (row[0].ToString().TrimStart(new char[] { '0' }).Trim() == strSlotNumber.TrimStart(new char[] { '0' }).Trim())
                {
                    return row[1].ToString();
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Updates the children of the parent when the slot of the parent is changed.
        /// </summary>
        /// <param name="currentRow"></param>
        private void UpdateChildAfterSlotChange(DataRow currentRow)
        {
            if (currentRow == null)
            {
                return;
            }

            // Registers the row as a child of each of its two parents. Slots are passed already
            // trimmed of leading zeros.
            UpdateChildForParentSlot(currentRow[5].ToString().TrimStart(new char[] { '0' }).Trim(), currentRow);
            UpdateChildForParentSlot(currentRow[9].ToString().TrimStart(new char[] { '0' }).Trim(), currentRow);
        }

        /// <summary>
        /// Updates the child for the given parent slot.
        /// </summary>
        /// <param name="parentSlotNumber"></param>
        /// <param name="currentRow"></param>
        private void UpdateChildForParentSlot(string parentSlotNumber, DataRow currentRow)
        {
            // Slot 127 marks "no parent", so those links are skipped.
            if (parentSlotNumber != (127).ToString())
            {
                foreach (DataRow row in this.dtNetworkTopology.Rows)
                {
                    if (row[0] != null && row[0].ToString().TrimStart(new char[] { '0' }).Trim() == parentSlotNumber.TrimStart(new char[] { '0' }).Trim())
                    {
                        //  paste the child device to the parent
                        if (row[19].ToString() == string.Empty || row[19].ToString() == (127).ToString())
                        {
                            row[19] = currentRow[0].ToString();
                            row[15] = currentRow[1].ToString();
                            row[23] = currentRow[6].ToString();
                            return;
                        }
                        if (row[20].ToString() == string.Empty || row[20].ToString() == (127).ToString())
                        {
                            row[20] = currentRow[0].ToString();
                            row[16] = currentRow[1].ToString();
                            row[24] = currentRow[6].ToString();
                            return;
                        }
                        if (row[21].ToString() == string.Empty || row[21].ToString() == (127).ToString())
                        {
                            row[21] = currentRow[0].ToString();
                            row[17] = currentRow[1].ToString();
                            row[25] = currentRow[6].ToString();
                            return;
                        }
                        if (row[22].ToString() == string.Empty || row[22].ToString() == (127).ToString())
                        {
                            row[22] = currentRow[0].ToString();
                            row[18] = currentRow[1].ToString();
                            row[26] = currentRow[6].ToString();
                            return;
                        }
                        break;
                    }
                }

            }
        }

        /// <summary>
        /// Partial link has been decommissioned. New link is found.
        /// </summary>
        /// <param name="evntEntity"></param>
        private void PartialLinkRecovery(EventEntities evntEntity)
        {
            if (evntEntity == null)
            {
                return;
            }

            // The device must match on both serial and slot. Field 1 is trimmed of leading zeros
            // before the comparison.
            string serialNumber = GetField(evntEntity, 0);
            string slotNumber = GetField(evntEntity, 1).TrimStart(new char[] { '0' });

            foreach (DataRow row in dtNetworkTopology.Rows)
            {
                if (row[1] != null && row[1].ToString().TrimStart(new char[] { '0' }).Trim() == serialNumber.TrimStart(new char[] { '0' }).Trim() &&
                    row[0] != null && row[0].ToString().TrimStart(new char[] { '0' }).Trim() == slotNumber.TrimStart(new char[] { '0' }).Trim())
                {
                    // The recovered link goes into parent 1 if that link is free (slot 127),
                    // otherwise into parent 2. Fields 3, 4 and 6 are the parent serial, slot and
                    // RSSI.
                    if (row[5].ToString() == (127).ToString())
                    {
                        row[4] = GetField(evntEntity, 3);
                        row[5] = GetField(evntEntity, 4);
                        row[6] = GetField(evntEntity, 6);
                        AddChild(row, GetField(evntEntity, 4), GetField(evntEntity, 6));
                    }
                    else if (row[9].ToString() == (127).ToString())
                    {
                        row[8] = GetField(evntEntity, 3);
                        row[9] = GetField(evntEntity, 4);
                        row[10] = GetField(evntEntity, 6);
                        AddChild(row, GetField(evntEntity, 4), GetField(evntEntity, 6));
                    }
                    // The row counts as updated even if both parent links were in use and nothing
                    // changed.
                    m_lstUpdatedRow.Add(row);
                    return;
                }
            }
        }

        /// <summary>
        /// Updates the battery level.
        /// </summary>
        /// <param name="evntEntity"></param>
        private void UpdateBatteryLevel(EventEntities evntEntity)
        {
            if (evntEntity == null)
            {
                return;
            }
            // Fields come in pairs after the count: serial, then level. For example, a count of 3
            // gives fields 1 to 6. A serial that matches no row moves on by one, so its level
            // field is next tried as a serial.
            int size = Convert.ToInt32(GetField(evntEntity, 0)) * 2;
            for (int i = 1; i <= size; i++)
            {
                foreach (DataRow row in dtNetworkTopology.Rows)
                {
                    if (row[1] != null && row[1].ToString().TrimStart(new char[] { '0' }).Trim() == GetField(evntEntity, i).TrimStart(new char[] { '0' }).Trim())
                    {
                        i++;
                        // Column 28 holds the level. AddDeviceToDataTable resets it to "0" when a
                        // device is found.
                        row[28] = GetField(evntEntity, i);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the serial number for the given device
        /// </summary>
        /// <param name="evntEntity"></param>
        private void UpdateDeviceSerialNumber(EventEntities evntEntity)
        {
            if (evntEntity == null)
            {
                return;
            }

            // Field 0 is the old serial and field 1 the new one. The device's own row is changed
            // first.
            string oldSerialNumber = GetField(evntEntity, 0);
            string newSerialNumber = GetField(evntEntity, 1);

            string parent1Serial = string.Empty;
            string parent2Serial = string.Empty;
            string child1Serial = string.Empty;
            string child2Serial = string.Empty;
            string child3Serial = string.Empty;
            string child4Serial = string.Empty;

            foreach (DataRow row in this.dtNetworkTopology.Rows)
            {
                if (row[1] != null && row[1].ToString().TrimStart(new char[] { '0' }).Trim() == oldSerialNumber.TrimStart(new char[] { '0' }).Trim())
                {
                    row[1] = newSerialNumber;
                    // The neighbour serials are saved while the row is found, so each parent's
                    // child list and each child's parent entry can be updated afterwards.
                    parent1Serial = row[4].ToString();
                    parent2Serial = row[8].ToString();
                    child1Serial = row[15].ToString();
                    child2Serial = row[16].ToString();
                    child3Serial = row[17].ToString();
                    child4Serial = row[18].ToString();
                    m_lstUpdatedRow.Add(row);
                    break;
                }
            }
            // If no row had the old serial, all neighbour strings stay empty and these calls do
            // nothing.
            UpdateChildSerialNumber(parent1Serial, oldSerialNumber, newSerialNumber);
            UpdateChildSerialNumber(parent2Serial, oldSerialNumber, newSerialNumber);

            UpdateParentSerialNumber(child1Serial, oldSerialNumber, newSerialNumber);
            UpdateParentSerialNumber(child2Serial, oldSerialNumber, newSerialNumber);
            UpdateParentSerialNumber(child3Serial, oldSerialNumber, newSerialNumber);
            UpdateParentSerialNumber(child4Serial, oldSerialNumber, newSerialNumber);
        }

        /// <summary>
        /// Updates the child serial number for the given parent.
        /// </summary>
        /// <param name="strParentSerialNumber"></param>
        /// <param name="strOldSerialNumber"></param>
        /// <param name="strNewSerialNumber"></param>
        private void UpdateChildSerialNumber(string strParentSerialNumber, string strOldSerialNumber, string strNewSerialNumber)
        {
            if (strParentSerialNumber != null && strParentSerialNumber != string.Empty)
            {
                foreach (DataRow row in this.dtNetworkTopology.Rows)
                {
                    // In the parent's row, only the first child column holding the old serial is
                    // replaced. The row is added to the updated list even if no column matched.
                    if (row[1] != null && row[1].ToString().TrimStart(new char[] { '0' }).Trim() == strParentSerialNumber.TrimStart(new char[] { '0' }).Trim())
                    {
                        if (row[15] != null && row[15].ToString() != string.Empty && row[15].ToString().TrimStart(new char[] { '0' }).Trim() == strOldSerialNumber.TrimStart(new char[] { '0' }).Trim())
                        {
                            row[15] = strNewSerialNumber;
                        }
                        else if (row[16] != null && row[16].ToString() != string.Empty && row[16].ToString().TrimStart(new char[] { '0' }).Trim() == strOldSerialNumber.TrimStart(new char[] { '0' }).Trim())
                        {
                            row[16] = strNewSerialNumber;
                        }
                        else if (row[17] != null && row[17].ToString() != string.Empty && row[17].ToString().TrimStart(new char[] { '0' }).Trim() == strOldSerialNumber.TrimStart(new char[] { '0' }).Trim())
                        {
                            row[17] = strNewSerialNumber;
                        }
                        else if (row[18] != null && row[18].ToString() != string.Empty && row[18].ToString().TrimStart(new char[] { '0' }).Trim() == strOldSerialNumber.TrimStart(new char[] { '0' }).Trim())
                        {
                            row[18] = strNewSerialNumber;
                        }
                        m_lstUpdatedRow.Add(row);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the parent serial number for the given child
        /// </summary>
        /// <param name="strChildSerialNumber"></param>
        /// <param name="strOldSerialNumber"></param>
        /// <param name="strNewSerialNumber"></param>
        private void UpdateParentSerialNumber(string strChildSerialNumber, string strOldSerialNumber, string strNewSerialNumber)
        {
            if (strChildSerialNumber != null && strChildSerialNumber != string.Empty)
            {
                foreach (DataRow row in this.dtNetworkTopology.Rows)
                {
                    // In the child's row, parent 1 (column 4) is checked before parent 2 (column
                    // 8), and only the first match is replaced.
                    if (row[1] != null && row[1].ToString().TrimStart(new char[] { '0' }).Trim() == strChildSerialNumber.TrimStart(new char[] { '0' }).Trim())
                    {
                        if (row[4] != null && row[4].ToString() != string.Empty && row[4].ToString().TrimStart(new char[] { '0' }).Trim() == strOldSerialNumber.TrimStart(new char[] { '0' }).Trim())
                        {
                            row[4] = strNewSerialNumber;
                        }
                        else if (row[8] != null && row[8].ToString() != string.Empty && row[8].ToString().TrimStart(new char[] { '0' }).Trim() == strOldSerialNumber.TrimStart(new char[] { '0' }).Trim())
                        {
                            row[8] = strNewSerialNumber;
                        }
                        m_lstUpdatedRow.Add(row);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Displays the corresponding dialog that's required for the operation.
        /// </summary>
        /// <param name="strMessageToBeDisplayed"></param>
        /// <param name="displayMessageType"></param>
        /// <returns></returns>
        private System.Windows.Forms.DialogResult DisplayMessageToUser(string strMessageToBeDisplayed,
                                                            DiagnosticPlugin.DisplayMessageType____MOVED displayMessageType)
        {
            System.Windows.Forms.DialogResult res = System.Windows.Forms.DialogResult.None;
            string caption = PopupMessages____MOVED.MESH_WIRELESS;
            if (displayMessageType == DiagnosticPlugin.DisplayMessageType____MOVED.WARNING)
            {
                // The owner is the plugin's current window, so the dialog stays in front of it.
                res = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (displayMessageType == DiagnosticPlugin.DisplayMessageType____MOVED.ERROR)
            {
                res = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (displayMessageType == DiagnosticPlugin.DisplayMessageType____MOVED.CONFIRMATION)
            {
                // Only CONFIRMATION offers Yes, No and Cancel. The caller gets which one was
                // pressed.
                res = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, caption, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            }
            else if (displayMessageType == DiagnosticPlugin.DisplayMessageType____MOVED.INFORMATION)
            {
                res = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // A type not handled above shows no dialog and returns DialogResult.None.
            return res;
        }

        /// <summary>
        /// Gets the value of a field in the event.
        /// </summary>
        /// <param name="evntEntity"></param>
        /// <param name="iCnt"></param>
        /// <returns></returns>
        public string GetField(EventEntities evntEntity, int iCnt)
        {
            if (evntEntity == null)
            {
                return string.Empty;
            }

            string strField = string.Empty;
            int iFieldCnt = 0;
            // Position follows the enumeration order of Fields.Keys. For example, with keys A =
            // "1" and B = "2", position 1 gives "2" and position 5 gives an empty string. Each
            // call walks from the first key, so reading fields one by one costs more as the index
            // grows.
            foreach (string key in evntEntity.Fields.Keys)
            {
                if (iFieldCnt == iCnt)
                {
                    strField = evntEntity.Fields[key];
                    break;
                }
                iFieldCnt++;
            }
            return strField;
        }

        /// <summary>
        /// Tests the live events.
        /// </summary>
        public void TestLiveEvents()
        {
        }

        /// <summary>
        /// Releases the resources which are being used by the object.
        /// </summary>
        public void Dispose()
        {
            // dtNetworkTopology usually refers to the plugin's own table after
            // ProcessEachLiveEvent, so this disposes the same object the plugin holds.
            if (dtNetworkTopology != null)
            {
                dtNetworkTopology.Dispose();
            }
            if (dtNetworkTopology_BeforeSlotReallocation != null)
            {
                dtNetworkTopology_BeforeSlotReallocation.Dispose();
            }
        }
    }
}
