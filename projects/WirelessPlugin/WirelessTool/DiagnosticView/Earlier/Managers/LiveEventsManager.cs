/*
 * Keeps a network topology DataTable in step with live event packets from a wireless mesh panel.
 * StartLiveEvents and StopLiveEvents send the start and stop requests over the shared
 * ICommManager. ProcessLiveEvents walks the cached packet list, has EventManager parse each
 * packet, and hands it to UpdateTopologyDataTable, which picks a handler from the first payload
 * byte; the handlers edit rows of the shared table in place. For each packet, the rows touched and
 * any per-device states go out through LiveEventsReferenceDataUpdated. Rows are matched by serial
 * (column 1) or slot (column 0), mostly with leading zeros trimmed, and "127" is written wherever
 * a slot link is cleared.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Threading;
using Excel = Microsoft.Office.Interop.Excel;
using PlanMonEditor.PlanMon;
using System.Data.OleDb;
using Honeywell.FireFinder.ALTAS.DeviceManagement.Shared;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.FireFinder.ALTAS.DeviceManagement;
#pragma warning disable 1591
namespace Honeywell.WirelessTool.DiagnosticView.Managers
{
    public class LiveEventsManager
    {
        /// <summary>
        /// Topology grid that every handler edits in place. Columns as this class uses them: 0
        /// slot, 1 serial, 2 SLC address, 3 device type, 4/5/6 first parent serial, slot and RSSI,
        /// 7/8/9 second parent serial, slot and RSSI, 13 to 16 child serials, 17 to 20 the matching
        /// child slots, 21 to 24 the matching child RSSI, 25 battery level, 30 build number. Child
        /// entry k always uses columns 13+k, 17+k and 21+k together.
        /// </summary>
        DataTable dtNetworkTopology;
        /// <summary>
        /// Packets waiting for ProcessLiveEvents. TestLiveEvents fills it; StartLiveEvents and
        /// StopLiveEvents set it to null when they finish, so a later ProcessLiveEvents call does
        /// nothing until the list is filled again.
        /// </summary>
        List<WirelessPacket> m_lstWirelessPackets = null;
        ICommManager m_objCommMgr = null;
        /// <summary>
        /// Node handed to each WirelessPacket built for the start and stop requests.
        /// </summary>
        WirelessNode nodeGlobal;
        CommonProperties m_CommonProperties;
        /// <summary>
        /// Per-device state entries gathered by UpdateDeviceStatus. ProcessLiveEvents swaps in a
        /// new list before each packet, so the list sent with one event holds only that packet's
        /// entries.
        /// </summary>
        List<DeviceSpecificExtraProperties> m_lstDeviceExtraProperties;
        /// <summary>
        /// Highest slot number. SlotReAllocation numbers rows downward from it, and SlotReAlignment
        /// moves devices into the last slots ending at it. It is read from
        /// DiagnosticsGlobal.NETWORK_CAPACITY through Convert.ToInt32, which throws if that value
        /// isn't numeric.
        /// </summary>
        public int nNetworkCapacity;
        /// <summary>
        /// Copy of the table taken just before SlotReAllocation clears it.
        /// GetNodeTypeUsingNetworkTopology_BeforeSlotReallocation reads the old device types back
        /// from it.
        /// </summary>
        DataTable dtNetworkTopology_BeforeSlotReallocation = new DataTable();
        /// <summary>
        /// Rows changed by the packet being processed. ProcessLiveEvents resets it per packet and
        /// sends it with LiveEventsReferenceDataUpdated, so subscribers refresh only these rows. A
        /// row can appear more than once if several helpers touch it.
        /// </summary>
        List<System.Data.DataRow> m_lstUpdatedRow = null;
        /// <summary>
        /// Chooses which fixed packet TestLiveEvents queues; a value with no matching branch queues
        /// nothing.
        /// </summary>
        public int iTestSet;
        /// <summary>
        /// Raised once for every accepted packet, after the table has been updated, with the
        /// packet, the extra properties and the updated rows.
        /// </summary>
        public event LiveEventsPacketEventHandler LiveEventsReferenceDataUpdated;
        public event LiveEventsPacketEndCommissioning LiveEventsEndCommissioning;
        DiagnosticPlugin m_diagPlugin = null;

        #region LiveEvents Enums

        /// <summary>
        /// Codes 0 to 7. ExecutionFault is set to 1 and each later member counts up by one.
        /// GetDetectorEnumString turns them into display text.
        /// </summary>
        enum DetectorFaultCode
        {
            Normal = 0X00,
            ExecutionFault = 0X01,
            CommunicationFault,
            DetectorReportedFault,
            TroubleBitFault,
            BaseTroubleBitFault,
            QueryNewTroubleBitFault,
            CommunicationLossFault
        }

        /// <summary>
        /// Numbered from 0 up to ReFormMeshNetwork at 16. UpdateTopologyDataTable uses the names of
        /// Alarm and ReFormMeshNetwork, through ToString, as the status text for Fire and
        /// ReScanMeshNetwork events.
        /// </summary>
        public enum DeviceState
        {
            NoTamper = 0X00,
            NoChange,
            Alarm,
            SounderStrobePattern1,
            SounderStrobePattern2,
            SounderStrobePattern3,
            MCPFireReset,  // MCP Event: Fire Reset
            DETFireReset,  // Detector Event: Fire Reset
            DETBlinkLED,
            MCPShortCKT,
            MCPOpenCKT,
            MCPFire,
            Disabled,
            Enabled,
            Tamperered,
            LowBattery,
            ReFormMeshNetwork
        };

        /// <summary>
        /// Codes checked against the first payload byte. A member with no value takes the previous
        /// value plus one: DeviceFound through EnableDisabledevice run 3 to 0x10, SlotReAllocation
        /// is 0x13, BatteryStatus and BatteryLevel are 0x1A and 0x1B, and InvalidMACAddress through
        /// TooManyDevicesFound run 0x1D to 0x24. Codes in the gaps, such as 0x01, 0x11 or 0x15,
        /// fail IsLiveEvent.
        /// </summary>
        public enum LiveEvents
        {
            Unknown = 0X00,
            LRTRadiomicroStatus = 0X02,
            DeviceFound,       
            DeviceLost,    //B06687 - Start
            Modechange,
            ParentLinkFailed,
            ChildLinkFailed,
            StateChange,
            MCPShortCircuit,
            MCPOpenCircuit,
            MCPResetduringFire,
            DetectorFault,
            SlotReAlignment,
            Fire,
            FrequencyHopping,
            EnableDisabledevice,     //B06687 - End
            Tamperfault = 0x12,
            SlotReAllocation,
            Disconnectdevice = 0x14,
            PartialLinkRecovery = 0x19,
            BatteryStatus,
            BatteryLevel,    
            ReScanMeshNetwork = 0x1C,
            InvalidMACAddress,
            SlotAllocationFail,
            CommsChannelTerminated,
            CommsChannelRestored,
            TooManyTransmissionErrorsAtDevice,
            DuplicateSerialNumber,
            ConfigurationError,
            TooManyDevicesFound,
            DeviceSerialNumberChanged=0x25,
            SLCAddressChange = 0x38,
            TroubleMessages=0x50, //B:21399
            SlotReallocationStatus = 0x52,
            RescueMode = 0x53,
            WalkieTalkieMode = 0x54
        };

        /// <summary>
        /// Failure codes 0 to 3 for a slot allocation, turned into text by
        /// GetSlotAllocationEnumString.
        /// </summary>
        enum SlotAllocationFail
        {
            NoSlotAvailable = 0X00,
            NoParentAllocated,
            OneParentOnlyAllocated,
            CouldNotSendRequest
        }

        /// <summary>
        /// Turns a slot allocation failure code into display text from ControlStrings. A code
        /// outside 0 to 3 gives an empty string rather than an exception.
        /// </summary>
        private string GetSlotAllocationEnumString(int iCode)    //B:06382
        {
            switch (iCode)
            {
                case (int)SlotAllocationFail.NoSlotAvailable:
                    return ControlStrings.NO_SLOT_AVAILABLE;

                case (int)SlotAllocationFail.NoParentAllocated:
                    return ControlStrings.NO_PARENT_AVAILABLE;

                case (int)SlotAllocationFail.OneParentOnlyAllocated:
                    return ControlStrings.ONE_PARENT_ONLY_ALLOCATED;

                case (int)SlotAllocationFail.CouldNotSendRequest:
                    return ControlStrings.COULD_NOT_SEND_REQUEST;

                default:
                    return String.Empty;
            }
        }
        #endregion

        #region B:06216
        /// <summary>
        /// Turns a detector fault code from 0 to 7 into display text. Any other code gives an empty
        /// string.
        /// </summary>
        private string GetDetectorEnumString(int iCode)    //B:06382
        {
            switch (iCode)
            {
                case (int)DetectorFaultCode.Normal:
                    return ControlStrings.NORMAL;

                case (int)DetectorFaultCode.ExecutionFault:
                    return ControlStrings.EXECUTION_FAULT;

                case (int)DetectorFaultCode.CommunicationFault:
                    return ControlStrings.COMMUNICATION_FAULT;

                case (int)DetectorFaultCode.DetectorReportedFault:
                    return ControlStrings.DETECTOR_REPORTED_FAULT;

                case (int)DetectorFaultCode.TroubleBitFault:
                    return ControlStrings.TROUBLE_BIT_FAULT;

                case (int)DetectorFaultCode.BaseTroubleBitFault:
                    return ControlStrings.BASE_TROUBLE_BIT_FAULT;

                case (int)DetectorFaultCode.QueryNewTroubleBitFault:
                    return ControlStrings.QUERY_NEW_TROUBLE_BIT_FAULT;

                case (int)DetectorFaultCode.CommunicationLossFault:
                    return ControlStrings.COMMUNICATION_LOSS_FAULT;

                default:
                    return String.Empty;
            }
        }
        #endregion

        /// <summary>
        /// Keeps the table, packet list, comm manager, node, property objects and plugin it is
        /// given. The handlers write to these same objects, so changes show up in the caller's
        /// table without any copying back.
        /// </summary>
        public LiveEventsManager(DataTable dtNetworkTopology, List<WirelessPacket> lstWirelessPackets, 
            ICommManager objCommMgr, WirelessNode nodeGlobal, CommonProperties objCommonProperties, 
            List<DeviceSpecificExtraProperties> lstDeviceExtraProperties, DiagnosticPlugin diagplugin)
        {
            this.dtNetworkTopology = dtNetworkTopology;
            this.m_lstWirelessPackets = lstWirelessPackets;
            this.m_objCommMgr = objCommMgr;
            this.nodeGlobal = nodeGlobal;
            this.m_CommonProperties = objCommonProperties;
            this.m_lstDeviceExtraProperties = lstDeviceExtraProperties;
            nNetworkCapacity = Convert.ToInt32(DiagnosticsGlobal.NETWORK_CAPACITY);
            m_diagPlugin = diagplugin;
        }

        /// <summary>
        /// Repeats the constructor's assignments, so an existing instance and its event subscribers
        /// can be pointed at a new table, connection and plugin. The snapshot table, the
        /// updated-row list and iTestSet keep their current values.
        /// </summary>
        public void ReInitialize(DataTable dtNetworkTopology, List<WirelessPacket> lstWirelessPackets,
            ICommManager objCommMgr, WirelessNode nodeGlobal, CommonProperties objCommonProperties,
            List<DeviceSpecificExtraProperties> lstDeviceExtraProperties, DiagnosticPlugin diagplugin)
        {
            this.dtNetworkTopology = dtNetworkTopology;
            this.m_lstWirelessPackets = lstWirelessPackets;
            this.m_objCommMgr = objCommMgr;
            this.nodeGlobal = nodeGlobal;
            this.m_CommonProperties = objCommonProperties;
            this.m_lstDeviceExtraProperties = lstDeviceExtraProperties;
            nNetworkCapacity = Convert.ToInt32(DiagnosticsGlobal.NETWORK_CAPACITY);
            m_diagPlugin = diagplugin;
        }

        #region Live Events

        /// <summary>
        /// Example: byte 0x12 gives 18, which is Tamperfault, so the result is true; 0x11 falls in
        /// a gap and gives false. Byte 0 is defined as Unknown and passes, but it then reaches no
        /// handler in UpdateTopologyDataTable.
        /// </summary>
        public bool IsLiveEvent(byte eventByte)
        {
            int iCode = Convert.ToInt32(eventByte);
            return Enum.IsDefined(typeof(LiveEvents), iCode);
        }

        /// <summary>
        /// Returns straight away; the port is opened and the start request sent on a worker thread,
        /// and the outcome reaches the user only through the message boxes shown from that thread.
        /// </summary>
        public void StartLiveEvents()
        {
            bool bMessageDisplayed = false;
            try
            {
                // IsBackground means this thread won't keep the process running at exit. The catch
                // around it covers only creating and starting the thread, not the work inside the
                // lambda.
                new Thread(new ThreadStart(() =>
                {
                    // If the port can't be opened, nothing is sent and the user gets PORT_ERROR
                    // instead.
                    if (m_objCommMgr.OpenPort() == EResult.E_SUCCEED)
                    {
                        //Only to send the LiveEvents Packet to the main panel
                        WirelessPacket packet = new WirelessPacket(nodeGlobal);
                        packet.MessageType = MessageType.DIAGMESSAGETYPE_STARTLIVEEVENTS; // MessageType is Send Start Live Events
                        List<WirelessPacket> lstWirelessPackets = new List<WirelessPacket>();                        
                        EResult eResult = m_objCommMgr.SendPacket(packet);
                        if (eResult != EResult.E_SUCCEED)
                        {
                            DisplayMessageToUser(PopupMessages.UNABLE_TO_START_LIVE_EVENTS, DiagnosticPlugin.DisplayMessageType.ERROR);
                            bMessageDisplayed = true;
                        }
                        else
                        {
                            // Auto receive stays on after a successful start; StopLiveEvents
                            // clears it again.
                            m_objCommMgr.IsAutoReceive = true;
                            if (lstWirelessPackets != null && lstWirelessPackets.Count > 0)
                            {
                                if (m_lstWirelessPackets == null) m_lstWirelessPackets = new List<WirelessPacket>();
                                for (int i = (lstWirelessPackets.Count - 2); i > 0; i--)
                                {
                                    m_lstWirelessPackets.Add(lstWirelessPackets[i]);
                                }
                                ProcessLiveEvents();
                            }
                        }
                        // Runs after both a failed and a successful send, so after any start
                        // attempt that opened the port the instance holds no cached packets.
                        m_lstWirelessPackets = null; // Clear Cache
                    }
                    else
                    {
                        DisplayMessageToUser(PopupMessages.PORT_ERROR, DiagnosticPlugin.DisplayMessageType.ERROR);
                        bMessageDisplayed = true;
                    }
                })) { IsBackground = true }.Start();
            }
            catch
            {
                if (!bMessageDisplayed)
                {
                    DisplayMessageToUser(PopupMessages.START_LIVE_EVENTS_FAILED, DiagnosticPlugin.DisplayMessageType.ERROR);
                }
            }
        }

        /// <summary>
        /// Sends the stop request with auto receive switched off and always closes the port in the
        /// finally block. Returns E_FAIL when the send fails; otherwise it returns eResult as it
        /// stands, starting from E_SUCCEED.
        /// </summary>
        public EResult StopLiveEvents()
        {
            bool bMessageDisplayed = false;
            EResult eResult = EResult.E_SUCCEED;
            try
            {
                // Opens the connection through openCon here, unlike the OpenPort call in
                // StartLiveEvents. If this doesn't succeed, nothing is sent and no message is
                // shown, but the finally block still closes the port.
                if (m_objCommMgr.openCon() == EResult.E_SUCCEED)                    
                {
                    WirelessPacket packetTosend = new WirelessPacket(nodeGlobal);
                    packetTosend.MessageType = MessageType.DIAGMESSAGETYPE_STOPLIVEEVENTS; // MessageType is Send Stop Live Events
                    List<WirelessPacket> lstWirelessPackets = new List<WirelessPacket>();
                    // Auto receive is cleared before the stop request goes out, whatever the send
                    // then returns.
                    m_objCommMgr.IsAutoReceive = false;
                    eResult = m_objCommMgr.SendPacket(packetTosend, 1200, 800, 3, ref lstWirelessPackets, DiagnosticParsing.NETWORK_PACKET);
                    if (eResult != EResult.E_SUCCEED)
                    {
                        DisplayMessageToUser(PopupMessages.STOP_LIVE_EVENTS_FAILED, DiagnosticPlugin.DisplayMessageType.ERROR);
                        bMessageDisplayed = true;
                        // Any failing send result is reported to the caller as E_FAIL, whatever
                        // value SendPacket returned.
                        eResult = EResult.E_FAIL;
                    }
                    m_lstWirelessPackets = null; // Clear Cache
                }
            }
            catch
            {
                if (!bMessageDisplayed)
                {
                    DisplayMessageToUser(PopupMessages.NETWORK_TOPLGY_RESULTS_FAILED, DiagnosticPlugin.DisplayMessageType.ERROR);
                }
            }
            finally
            {
                // ClosePort runs on its own background thread and this thread waits at most 3000
                // ms for it. If closing takes longer, the method returns anyway and the close
                // carries on in the background.
                Thread thrd = new Thread(()=>{m_objCommMgr.ClosePort();});
                thrd.IsBackground = true;
                thrd.Start();
                thrd.Join(3000);
            }
            return eResult;
        }

        /// <summary>
        /// Processes every cached packet in list order and returns true when any of them changed
        /// parent or child links, as reported by UpdateTopologyDataTable. An empty or null list
        /// returns false and raises no event.
        /// </summary>
        public bool ProcessLiveEvents()
        {
            bool bRefreshNetworkTopology = false;
            if (m_lstWirelessPackets != null && m_lstWirelessPackets.Count > 0)
            {
                int count = 0;
                foreach (WirelessPacket packet in m_lstWirelessPackets)
                {
                    try
                    {
                        // Both lists are replaced rather than cleared, so the lists already handed
                        // to a handler with the previous packet keep their contents.
                        m_lstUpdatedRow = new List<DataRow>();
                        m_lstDeviceExtraProperties = new List<DeviceSpecificExtraProperties>();
                        // Packets with no payload, or whose first byte isn't a LiveEvents code,
                        // are skipped without touching the table or raising the event.
                        if (packet != null && packet.Payload != null && packet.Payload.Length > 0 && IsLiveEvent(packet.Payload[0]))
                        {
                            // The plugin backs up its SLC addresses before each accepted packet
                            // changes the table.
                            m_diagPlugin.BackupSLCAddresses();
                            // The |= keeps the flag true once any packet in the batch reported a
                            // link change. A later packet that changes nothing can't clear it.
                            bRefreshNetworkTopology |= UpdateTopologyDataTable(packet.Payload);
                            LiveEventsReferenceDataUpdated(this, new LiveEventsPacketEventArgs(packet, m_lstDeviceExtraProperties, m_lstUpdatedRow));
                            count++;
                        }
                    }
                    catch (Exception)
                    {
                        // A failure in one packet is reported on the live events form, with the
                        // event code appended to the message, and the loop carries on with the
                        // next packet.
                        m_diagPlugin.UpdateLiveEventsForm(ControlStrings.COULD_NOT_PROCESS + packet.Payload[0].ToString());
                    }
                }
            }
            return bRefreshNetworkTopology;
        }

        #region Live Events Functions

        /// <summary>
        /// Dispatches one payload to its handler and returns true only for events that change links
        /// or slots: DeviceFound, DeviceLost, ParentLinkFailed, ChildLinkFailed, SlotReAlignment,
        /// SlotReAllocation, PartialLinkRecovery and Disconnectdevice. Exceptions from the handlers
        /// reach ProcessLiveEvents.
        /// </summary>
        private bool UpdateTopologyDataTable(byte[] bytEvent)
        {
            bool result = false;
            if (bytEvent != null && bytEvent.Length > 0)
            {
                // The byte is turned into its decimal text, which Enum.Parse accepts as a numeric
                // value; IsLiveEvent has already checked that the code is defined.
                LiveEvents liveEvent = (LiveEvents)Enum.Parse(typeof(LiveEvents), bytEvent[0].ToString());
                List<byte[]> bytLstPacket = new List<byte[]>();
                bytLstPacket.Add(bytEvent);
                EventManager eventManager = new EventManager();
                // ParseEvents is given a one-item list, so only its first result is used. If there
                // is no result, false is returned and the table is left untouched.
                List<EventEntities> lstEvntEntities = eventManager.ParseEvents(bytLstPacket);
                if (lstEvntEntities == null || lstEvntEntities.Count < 1) return result;
                EventEntities evntEntity = lstEvntEntities[0];
                switch (liveEvent)
                {
                    case LiveEvents.LRTRadiomicroStatus:
                        // Field 0 goes in as the LRT status and field 1 as the network state;
                        // RefreshMeshNetwork then rebuilds every link from the same parsed entity.
                        UpdateCommonProperties(GetField(evntEntity, 0), GetField(evntEntity, 1), null, null, null, null, null);
                        RefreshMeshNetwork(evntEntity);
                        break;
                    case LiveEvents.DeviceFound:
                        result = true;
                        // Payload bytes 1 to 4 are copied as the serial. A payload shorter than
                        // five bytes throws here, and ProcessLiveEvents reports it.
                        // AddDeviceToDataTable only checks this array's length; the serial it
                        // stores comes from the parsed fields.
                        byte[] bytSerialNumber = new byte[4];
                        for (int i = 1; i <= 4; i++)
                        {
                            bytSerialNumber[i - 1] = bytEvent[i];
                        }
                        AddDeviceToDataTable(evntEntity, bytSerialNumber);
                        break;
                    case LiveEvents.DeviceLost:     //B06687 - Start
                        result = true;
                        // Field 0 is the serial. RemoveDevice reports the row as updated and
                        // leaves it in the table.
                        RemoveDevice(GetField(evntEntity, 0));
                        break;
                    case LiveEvents.Modechange:
                        // Enum.Parse accepts either a NetworkStatus name or its number, and
                        // ToString turns the result back into the name. Text matching neither
                        // throws, and ProcessLiveEvents reports the packet.
                        UpdateCommonProperties(null, ((NetworkStatus)Enum.Parse(typeof(NetworkStatus), GetField(evntEntity, 0))).ToString(), null, null, null, null, null);
                        break;
                    case LiveEvents.ParentLinkFailed:
                        result = true;
                        // Field 0 gives the device serial and field 2 the parent serial; field 1
                        // isn't read here.
                        RemoveParentLink(GetField(evntEntity, 0), GetField(evntEntity, 2));
                        break;
                    case LiveEvents.ChildLinkFailed:
                        result = true;
                        RemoveChildLink(GetField(evntEntity, 0), GetField(evntEntity, 1));
                        break;
                    case LiveEvents.StateChange:
                        ProcessStateChange(evntEntity, bytEvent);
                        break;
                    case LiveEvents.MCPShortCircuit:
                        UpdateDeviceStatus(evntEntity, ControlStrings.MCP_SHORT_CKT);
                        break;
                    case LiveEvents.MCPOpenCircuit:
                        UpdateDeviceStatus(evntEntity, ControlStrings.MCP_OPEN_CKT);
                        break;
                    case LiveEvents.MCPResetduringFire:
                        UpdateDeviceStatus(evntEntity, ControlStrings.MCP_RESET_CKT);
                        break;
                    case LiveEvents.DetectorFault:
                        try
                        {
                            // Field 1 becomes the status text. Errors inside the update are
                            // swallowed, so the packet still counts as processed and its event is
                            // still raised.
                            UpdateDeviceStatus(evntEntity, GetField(evntEntity, 1));
                        }
                        catch { }
                        break;
                    case LiveEvents.SlotReAlignment:
                        result = true;
                        SlotReAlignment(evntEntity);
                        break;
                    case LiveEvents.Fire:
                        // The status text is the literal "Alarm" taken from the enum name.
                        UpdateDeviceStatus(evntEntity, LiveEventsManager.DeviceState.Alarm.ToString());
                        break;
                    case LiveEvents.EnableDisabledevice:
                        // Field 1 becomes the status text, as for DetectorFault, Tamperfault and
                        // SlotAllocationFail.
                        UpdateDeviceStatus(evntEntity, GetField(evntEntity, 1));
                        break;
                    case LiveEvents.Tamperfault:
                        UpdateDeviceStatus(evntEntity, GetField(evntEntity, 1));
                        break;
                    case LiveEvents.SlotReAllocation:
                        result = true;
                        SlotReAllocation(evntEntity, bytEvent);
                        break;
                    case LiveEvents.PartialLinkRecovery:
                        result = true;
                        PartialLinkRecovery(evntEntity);
                        break;
                    case LiveEvents.BatteryStatus:
                        // Newlines in the status text become commas, so "Low\nOK" is stored as
                        // "Low,OK" in a single status string.
                        string strText = GetField(evntEntity, 1);
                        strText = strText.Replace('\n', ',');
                        UpdateDeviceStatus(evntEntity, strText);
                        break;
                    case LiveEvents.BatteryLevel:
                        UpdateBatteryLevel(evntEntity);
                        break;
                    case LiveEvents.ReScanMeshNetwork:
                        UpdateDeviceStatus(evntEntity, LiveEventsManager.DeviceState.ReFormMeshNetwork.ToString());
                        break;
                    case LiveEvents.Disconnectdevice:
                        result = true;
                        // Handled exactly like DeviceLost, using field 0 as the serial.
                        RemoveDevice(GetField(evntEntity, 0));
                        break;
                    case LiveEvents.SlotAllocationFail:
                        UpdateDeviceStatus(evntEntity, GetField(evntEntity, 1));    //B:06382
                        break;
                    case LiveEvents.DeviceSerialNumberChanged:
                        UpdateDeviceSerialNumber(evntEntity);
                        break;
                }
            }

            // Events with no case here, such as FrequencyHopping or TroubleMessages, leave the
            // table as it is and return false, although ProcessLiveEvents still raises the event
            // for them.
            return result;
        }
       
        /// <summary>
        /// Applies only the arguments that aren't null, so each caller passes null for whatever its
        /// event doesn't carry. All writes go to the plugin's objCommonProperties.
        /// </summary>
        private void UpdateCommonProperties(string strLRTStatus, string strNetworkState, string strSuperFrameDuration, string strEndToEndLatency, 
            string strNetworkCapacity, string strFrequencyChannels, string strNetworkID)
        {
            if (strLRTStatus != null)
            {              
                m_diagPlugin.objCommonProperties.strLRTStatus = strLRTStatus;
            }

            if (strNetworkState != null)
            {
                // Every state other than STABLE clears the normal-mode flag, and only BLINDMODE
                // sets the static comm-gateway flag; both flags are written on every call that
                // passes a state.
                if (strNetworkState == NetworkStatus.STABLE.ToString())
                {                   
                    m_diagPlugin.bIsNormalModeGateway = true;
                }
                else
                {                  
                    m_diagPlugin.bIsNormalModeGateway = false;
                }
               
                if (strNetworkState == NetworkStatus.BLINDMODE.ToString())
                {   //B07865
                    DiagnosticPlugin.bIsCommGatewaySelected = true;

                }
                else
                {
                    DiagnosticPlugin.bIsCommGatewaySelected = false;
                }
            }

            if (strNetworkState != null)
            {
                // Only SEARCHING, STABLE and JOININGNETWORK are stored. BLINDMODE and other states
                // change the flags above but keep the previously stored state.
                if (strNetworkState == NetworkStatus.SEARCHING.ToString() ||
                        strNetworkState == NetworkStatus.STABLE.ToString() ||
                                strNetworkState == NetworkStatus.JOININGNETWORK.ToString())
                {         
                    m_diagPlugin.objCommonProperties.strNetworkState = strNetworkState;
                }
            }
            if (strSuperFrameDuration != null)
            {              
                m_diagPlugin.objCommonProperties.strSuperFrameDuration  = strSuperFrameDuration;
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

        private string FormatDisplaySerialNumber(string str)
        {
            return DiagnosticPlugin.FormatSerialNumber(str);
        }

        /// <summary>
        /// Appends a row for a newly found device, links it under its parents, and drops any older
        /// row with the same serial. Device type 1 rows are added but neither linked nor reported
        /// as updated.
        /// </summary>
        private void AddDeviceToDataTable(EventEntities evntEntity, byte[] bytSerialNumber)
        {
            if (evntEntity == null || bytSerialNumber == null || bytSerialNumber.Length < 1) return;
            // The row is added empty and filled afterwards. The catch relies on it still being the
            // last row, so that a missing field key or a failed parse removes it again.
            dtNetworkTopology.Rows.Add();
            try
            {
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] = evntEntity.Fields[ControlStrings.SLOT_NUMBER];
                // The SLC address is stored with DiagnosticsGlobal.strSLCPrepend in front of the
                // field's value.
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][2] = DiagnosticsGlobal.strSLCPrepend + evntEntity.Fields["SLC Address"];
                // Battery level starts as "0" until a BatteryLevel event fills it.
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][25] = "0";
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3] = byte.Parse(evntEntity.Fields["Device Type"]);
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][30] = long.Parse(evntEntity.Fields[ControlStrings.BUILD_NUMBER]);
                // The serial goes through ulong.Parse before formatting, so "000123" is stored as
                // the formatted form of "123", and text that isn't a number throws and the row is
                // removed.
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] = FormatDisplaySerialNumber(ulong.Parse(evntEntity.Fields[ControlStrings.DEVICE_SERIAL_NUMBER]).ToString());

                DiagnosticPlugin diagplugin = new DiagnosticPlugin();
                // Any device type other than 1 takes its parent links from the event, as far as
                // the parent fields are present.
                if (int.Parse(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3].ToString()) != 1)
                {
                    if (evntEntity.Fields.ContainsKey(ControlStrings.PARENT_SLOT_NUMBER_1))
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][5] = evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_1];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][6] = evntEntity.Fields[ControlStrings.PARENT_RSSI_1];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][4] = evntEntity.Fields[ControlStrings.PARENT_SERIAL_NUMBER_1];
                        // Records this row as a child of the parent with that slot, using the
                        // parent's RSSI as the link quality.
                        AddChild(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1], evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_1], evntEntity.Fields[ControlStrings.PARENT_RSSI_1]);
                    }
                    if (evntEntity.Fields.ContainsKey(ControlStrings.PARENT_SLOT_NUMBER_2))
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][8] = evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_2];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][9] = evntEntity.Fields[ControlStrings.PARENT_RSSI_2];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][7] = evntEntity.Fields[ControlStrings.PARENT_SERIAL_NUMBER_2];
                        AddChild(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1], evntEntity.Fields[ControlStrings.PARENT_SLOT_NUMBER_2], evntEntity.Fields[ControlStrings.PARENT_RSSI_2]);
                    }
                    m_lstUpdatedRow.Add(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1]);
                }

                //Remove dupilcate rows
                string strSerialNumber = dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1].ToString();
                // Only the rows before the new one are scanned, and only the first one with the
                // same serial text is removed, so a device found again keeps its newest row. The
                // comparison is exact, without the leading-zero trim used elsewhere.
                for (int i = 0; i < dtNetworkTopology.Rows.Count - 1; i++)
                {
                    if (dtNetworkTopology.Rows[i][1].ToString().Equals(strSerialNumber))
                    {
                        dtNetworkTopology.Rows.RemoveAt(i);
                        break;
                    }
                }
            }
            catch
            {
                // Undoes the append from the start of the method whenever any step above throws.
                dtNetworkTopology.Rows.RemoveAt(dtNetworkTopology.Rows.Count - 1);
            }
        }

        /// <summary>
        /// Writes the child's serial, slot and the given RSSI into the first free child entry of
        /// the first row whose slot equals strParentSlot. Zeros are trimmed from the start, so
        /// "007" matches "7", and "0" trims to empty and matches an empty slot. When all four
        /// entries are taken, nothing is written.
        /// </summary>
        private void AddChild(DataRow objChild, string strParentSlot, string sRSSI)
        {
            if (objChild == null) return;
            foreach (DataRow objParent in dtNetworkTopology.Rows)
            {
                if (objParent[0].ToString().TrimStart('0') == strParentSlot.TrimStart('0'))
                {
                    if (objParent[13].ToString().Trim() == String.Empty)
                    {
                        objParent[13] = objChild[1].ToString();
                        objParent[17] = objChild[0].ToString();
                        objParent[21] = sRSSI;
                    }
                    else if (objParent[14].ToString().Trim() == String.Empty)
                    {
                        objParent[14] = objChild[1].ToString();
                        objParent[18] = objChild[0].ToString();
                        objParent[22] = sRSSI;
                    }
                    else if (objParent[15].ToString().Trim() == String.Empty)
                    {
                        objParent[15] = objChild[1].ToString();
                        objParent[19] = objChild[0].ToString();
                        objParent[23] = sRSSI;
                    }
                    else if (objParent[16].ToString().Trim() == String.Empty)
                    {
                        objParent[16] = objChild[1].ToString();
                        objParent[20] = objChild[0].ToString();
                        objParent[24] = sRSSI;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// In the parent row with slot strParentSlot, clears the first child entry whose serial
        /// equals the child row's serial, putting 127 in its slot and 0 in its RSSI. Only the first
        /// row with that slot is looked at.
        /// </summary>
        private void RemoveChild(DataRow objChild, string strParentSlot)
        {
            if (objChild == null) return;
            foreach (DataRow objParent in dtNetworkTopology.Rows)
            {
                if (objParent[0].ToString().TrimStart('0') == strParentSlot.TrimStart('0'))
                {
                    if (objParent[13].ToString().Trim() == objChild[1].ToString().Trim())
                    {
                        objParent[13] = string.Empty;
                        objParent[17] = 127;
                        objParent[21] = 0;
                    }
                    else if (objParent[14].ToString().Trim() == objChild[1].ToString().Trim())
                    {
                        objParent[14] = string.Empty;
                        objParent[18] = 127;
                        objParent[22] = 0;
                    }
                    else if (objParent[15].ToString().Trim() == objChild[1].ToString().Trim())
                    {
                        objParent[15] = string.Empty;
                        objParent[19] = 127;
                        objParent[23] = 0;
                    }
                    else if (objParent[16].ToString().Trim() == objChild[1].ToString().Trim())
                    {
                        objParent[16] = string.Empty;
                        objParent[20] = 127;
                        objParent[24] = 0;
                    }
                    break;
                }
            }
        }

        /// <summary>
        /// Finds the device by serial and removes the parent link whose serial matches, first
        /// parent before second. The device row is reported as updated even when neither parent
        /// matched.
        /// </summary>
        private void RemoveParentLink(string sDeviceSerialNumber, string sParentSerialNumber)
        {
            foreach (DataRow objDevice in dtNetworkTopology.Rows)
            {
                if (objDevice[1] != null && objDevice[1].ToString().TrimStart('0').Trim() == sDeviceSerialNumber.TrimStart('0').Trim())
                {
                    if (objDevice[4] != null && objDevice[4].ToString().TrimStart('0').Trim() == sParentSerialNumber.TrimStart('0').Trim())
                    {
                        // RemoveChild must run before column 5 is reset, because it finds the
                        // parent through the old slot value still in that column.
                        RemoveChild(objDevice, objDevice[5].ToString());
                        objDevice[5] = 127;
                        objDevice[4] = string.Empty;
                        objDevice[6] = 0;
                    }
                    else if (objDevice[7] != null && objDevice[7].ToString().TrimStart('0').Trim() == sParentSerialNumber.TrimStart('0').Trim())
                    {
                        RemoveChild(objDevice, objDevice[8].ToString());
                        objDevice[8] = 127;
                        objDevice[7] = string.Empty;
                        objDevice[9] = 0;
                    }
                    m_lstUpdatedRow.Add(objDevice);
                    break;
                }
            }
        }

        /// <summary>
        /// Finds the device by serial, looks for the child serial in its four child entries, and
        /// clears the first entry that matches. The child's own parent columns aren't changed here.
        /// </summary>
        private void RemoveChildLink(string sDeviceSerialNumber, string sChildSerialNumber)
        {
            DataRow dtRow = null;
            foreach (DataRow objDevice in dtNetworkTopology.Rows)
            {
                if (objDevice[1] != null && objDevice[1].ToString().TrimStart('0').Trim() == sDeviceSerialNumber.TrimStart('0').Trim())
                {
                    if (objDevice[13] != null && objDevice[13].ToString().TrimStart('0').Trim() == sChildSerialNumber.TrimStart('0').Trim())
                    {
                        // The child row is found through the slot stored in the matching child
                        // entry.
                        foreach (DataRow row in dtNetworkTopology.Rows)
                        {
                            if (row[0].ToString().TrimStart('0').Trim() == objDevice[17].ToString().TrimStart('0').Trim())
                            {
                                dtRow = row;
                                break;
                            }
                        }
                        // RemoveChild is handed this device's own slot, so it looks in the first
                        // row holding that slot and clears the entry for the child's serial there.
                        // If no row had the child's slot, dtRow is null and RemoveChild returns at
                        // once.
                        RemoveChild(dtRow, objDevice[0].ToString());
                        objDevice[17] = 127;
                        objDevice[13] = string.Empty;
                        objDevice[21] = 0;
                    }
                    else if (objDevice[14] != null && objDevice[14].ToString().TrimStart('0').Trim() == sChildSerialNumber.TrimStart('0').Trim())
                    {
                        foreach (DataRow row in dtNetworkTopology.Rows)
                        {
                            if (row[0].ToString().TrimStart('0').Trim() == objDevice[18].ToString().TrimStart('0').Trim())
                            {
                                dtRow = row;
                                break;
                            }
                        }
                        RemoveChild(dtRow, objDevice[0].ToString());
                        objDevice[18] = 127;
                        objDevice[14] = string.Empty;
                        objDevice[22] = 0;
                    }
                    else if (objDevice[15] != null && objDevice[15].ToString().TrimStart('0').Trim() == sChildSerialNumber.TrimStart('0').Trim())
                    {
                        foreach (DataRow row in dtNetworkTopology.Rows)
                        {
                            if (row[0].ToString().TrimStart('0').Trim() == objDevice[19].ToString().TrimStart('0').Trim())
                            {
                                dtRow = row;
                                break;
                            }
                        }
                        RemoveChild(dtRow, objDevice[0].ToString());
                        objDevice[19] = 127;
                        objDevice[15] = string.Empty;
                        objDevice[23] = 0;
                    }
                    else if (objDevice[16] != null && objDevice[16].ToString().TrimStart('0').Trim() == sChildSerialNumber.TrimStart('0').Trim())
                    {
                        foreach (DataRow row in dtNetworkTopology.Rows)
                        {
                            if (row[0].ToString().TrimStart('0').Trim() == objDevice[20].ToString().TrimStart('0').Trim())
                            {
                                dtRow = row;
                                break;
                            }
                        }
                        RemoveChild(dtRow, objDevice[0].ToString());
                        objDevice[20] = 127;
                        objDevice[16] = string.Empty;
                        objDevice[24] = 0;
                    }
                    m_lstUpdatedRow.Add(objDevice);
                    break;
                }
            }
        }

        /// <summary>
        /// Matches the serial by exact string comparison and adds the row to the updated list. The
        /// row stays in the table and no link columns change.
        /// </summary>
        private void RemoveDevice(string sSerialNumber)
        {
            foreach (DataRow objDevice in dtNetworkTopology.Rows)
            {
                if (objDevice[1] != null && objDevice[1].ToString() == sSerialNumber)
                {
                    m_lstUpdatedRow.Add(objDevice);
                    break;
                }
            }
        }

        private void ProcessStateChange(EventEntities evntEntity, byte[] bytEvent)
        {
        }

        /// <summary>
        /// For each serial field of the event, finds the device row and records an extra property
        /// with its serial, slot and the given state, adding the row to the updated list.
        /// </summary>
        private void UpdateDeviceStatus(EventEntities evntEntity, string state)
        {
            if (evntEntity == null) return;
            for (int i = 0; i < evntEntity.Fields.Count; i++)
            {
                // Field 0 is skipped when the event has more than one field, except for EventId
                // "12", "16", "18", "26" and "30"; read as decimal, these equal the LiveEvents
                // codes of DetectorFault, EnableDisabledevice, Tamperfault, BatteryStatus and
                // SlotAllocationFail. Example: with three fields and EventId "20", fields 1 and 2
                // are searched; with one field, field 0 is searched.
                if ((i == 0 && evntEntity.Fields.Count != 1) && evntEntity.EventId != "12" && evntEntity.EventId != "16" && evntEntity.EventId != "18" && evntEntity.EventId != "26" && evntEntity.EventId != "30")
                {
                    continue;
                }
                string strData = GetField(evntEntity, i);

                foreach (DataRow device in dtNetworkTopology.Rows)
                {
                    // Serials are compared with leading zeros and surrounding spaces removed, and
                    // only the first matching row is used.
                    if (device[1] != null && device[1].ToString().TrimStart('0').Trim() == strData.TrimStart('0').Trim())
                    {
                        DeviceSpecificExtraProperties objDeviceExtraProperty = new DeviceSpecificExtraProperties();
                        objDeviceExtraProperty.sSerialNumber = device[1].ToString();
                        objDeviceExtraProperty.sSlotNumber = device[0].ToString();
                        objDeviceExtraProperty.sState = state;
                        m_lstDeviceExtraProperties.Add(objDeviceExtraProperty);
                        m_lstUpdatedRow.Add(device);
                        break;
                    }
                }
                // When nothing at all has been recorded yet for this packet, an entry is still
                // added with the field's raw text as serial and an empty slot. Once the list holds
                // any entry, later fields that match no row add nothing.
                if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count < 1)
                {
                    DeviceSpecificExtraProperties objDeviceExtraProperty = new DeviceSpecificExtraProperties();
                    objDeviceExtraProperty.sSerialNumber = strData;
                    objDeviceExtraProperty.sSlotNumber = String.Empty;
                    objDeviceExtraProperty.sState = state;
                    m_lstDeviceExtraProperties.Add(objDeviceExtraProperty);
                }
            }
        }

        /// <summary>
        /// Field 0 gives the number n of devices to move and fields 1 to n their serials. The
        /// device in field j gets slot nNetworkCapacity - j + 1. Example: with a capacity of 32 and
        /// n = 3, the devices in fields 1, 2 and 3 get slots 32, 31 and 30.
        /// </summary>
        private void SlotReAlignment(EventEntities evntEntity)
        {
            if (evntEntity == null) return;
            int iSlotAligned = Convert.ToInt32(GetField(evntEntity, 0));
            for (int i = nNetworkCapacity - iSlotAligned, j = 1; i < nNetworkCapacity; i++, j++)
            {
                foreach (DataRow row in dtNetworkTopology.Rows)
                {
                    if (row[1] != null && row[1].ToString().TrimStart('0').Trim() == GetField(evntEntity, j).TrimStart('0').Trim())
                    {
                        // References are updated first because the helpers find the other rows
                        // through this row's old slot in column 0, which changes on the next line.
                        UpdateReferenceSlots(row, nNetworkCapacity - j + 1);

                        row[0] = nNetworkCapacity - j + 1;
                        m_lstUpdatedRow.Add(row);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Moves every reference to this row's slot over to iNewSlotNumber. Rows whose slot equals
        /// one of its parent slots get their child entry updated; rows whose slot equals one of its
        /// child slots get their parent slot updated.
        /// </summary>
        private void UpdateReferenceSlots(DataRow row, int iNewSlotNumber)
        {
            if (row == null) return;
            foreach (DataRow rowCurrent in dtNetworkTopology.Rows)
            {
                if (rowCurrent[0].ToString().TrimStart('0').Trim() == row[5].ToString().TrimStart('0').Trim())
                {
                    UpdateChildSlot(rowCurrent, row, iNewSlotNumber);
                }
                else if (rowCurrent[0].ToString().TrimStart('0').Trim() == row[8].ToString().TrimStart('0').Trim())
                {
                    UpdateChildSlot(rowCurrent, row, iNewSlotNumber);
                }
            }

            foreach (DataRow rowChild in dtNetworkTopology.Rows)
            {
                if (rowChild[0].ToString().TrimStart('0').Trim() == row[17].ToString().TrimStart('0').Trim())
                {
                    UpdateParentSlot(rowChild, row, iNewSlotNumber);
                }
                else if (rowChild[0].ToString().TrimStart('0').Trim() == row[18].ToString().TrimStart('0').Trim())
                {
                    UpdateParentSlot(rowChild, row, iNewSlotNumber);
                }
                else if (rowChild[0].ToString().TrimStart('0').Trim() == row[19].ToString().TrimStart('0').Trim())
                {
                    UpdateParentSlot(rowChild, row, iNewSlotNumber);
                }
                else if (rowChild[0].ToString().TrimStart('0').Trim() == row[20].ToString().TrimStart('0').Trim())
                {
                    UpdateParentSlot(rowChild, row, iNewSlotNumber);
                }
            }
        }

        /// <summary>
        /// In the child's row, replaces whichever parent slot, column 5 checked first and then 8,
        /// equals the moving row's current slot. The new number is stored as an int, not as text.
        /// </summary>
        private void UpdateParentSlot(DataRow childDataRow, DataRow parentDataRow, int iNewSlotNumber)
        {
            if (childDataRow == null || parentDataRow == null) return;
            if (childDataRow[5].ToString().TrimStart('0').Trim() == parentDataRow[0].ToString().TrimStart('0').Trim())
            {
                childDataRow[5] = iNewSlotNumber;
            }
            else if (childDataRow[8].ToString().TrimStart('0').Trim() == parentDataRow[0].ToString().TrimStart('0').Trim())
            {
                childDataRow[8] = iNewSlotNumber;
            }
        }

        /// <summary>
        /// In the parent's row, replaces the first of child slots 17 to 20 that equals the moving
        /// row's current slot; serial and RSSI columns are left alone.
        /// </summary>
        private void UpdateChildSlot(DataRow parentDataRow, DataRow childDataRow, int iNewSlotNumber)
        {
            if (parentDataRow == null || childDataRow == null) return;
            if (parentDataRow[17].ToString().TrimStart('0').Trim() == childDataRow[0].ToString().TrimStart('0').Trim())
            {
                parentDataRow[17] = iNewSlotNumber;
            }
            else if (parentDataRow[18].ToString().TrimStart('0').Trim() == childDataRow[0].ToString().TrimStart('0').Trim())
            {
                parentDataRow[18] = iNewSlotNumber;
            }
            else if (parentDataRow[19].ToString().TrimStart('0').Trim() == childDataRow[0].ToString().TrimStart('0').Trim())
            {
                parentDataRow[19] = iNewSlotNumber;
            }
            else if (parentDataRow[20].ToString().TrimStart('0').Trim() == childDataRow[0].ToString().TrimStart('0').Trim())
            {
                parentDataRow[20] = iNewSlotNumber;
            }
        }

        /// <summary>
        /// Returns column 3 of the first snapshot row whose serial matches exactly. When there is
        /// no match, or the stored value isn't a byte, the device node type is returned instead.
        /// </summary>
        private byte GetNodeTypeUsingNetworkTopology_BeforeSlotReallocation(string strSerialNumber)
        {
            try
            {
                if (dtNetworkTopology_BeforeSlotReallocation != null)
                {
                    for (int iCount = 0; iCount < dtNetworkTopology_BeforeSlotReallocation.Rows.Count; iCount++)
                    {
                        if (dtNetworkTopology_BeforeSlotReallocation.Rows[iCount][1].ToString().Equals(strSerialNumber))
                        {
                            return byte.Parse(dtNetworkTopology_BeforeSlotReallocation.Rows[iCount][3].ToString());
                        }
                    }
                }
            }
            catch { }
            return (byte)(NodeType.Device);
        }

        /// <summary>
        /// Replaces the whole table from the event. Field 0 is the number n of devices, and each
        /// device takes five fields: serial, first parent slot and RSSI, second parent slot and
        /// RSSI. Example: n = 2 reads fields 1 to 5 and then 6 to 10, since the body steps i four
        /// times and the loop once more.
        /// </summary>
        private void SlotReAllocation(EventEntities evntEntity, byte[] byteArr)
        {
            if (evntEntity == null) return;
            int iNoOfDevices = Convert.ToInt32(GetField(evntEntity, 0));
            int iCountOfDevices = (iNoOfDevices * 5);

            //clean the complete table before slot reallocation
            m_diagPlugin.DefineDatatables(); // B:06582
            // The copy is taken before the clear, so the device types of the old rows can still be
            // read while rebuilding.
            dtNetworkTopology_BeforeSlotReallocation = this.dtNetworkTopology.Copy();
            dtNetworkTopology.Rows.Clear();
            int iSlotNumber = nNetworkCapacity;
            #region addding all devices to empty table
            DiagnosticPlugin diagplugin = new DiagnosticPlugin();
            int iCount = 0;
            for (int i = 1; i <= iCountOfDevices; i++)
            {
                dtNetworkTopology.Rows.Add();
                iCount++; // to count number of rows added
                // Slots are handed out downwards in event order: the first device gets
                // nNetworkCapacity, the next one less, and so on.
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] = iSlotNumber--;    //Slot Number
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] = GetField(evntEntity, i++); //Serial Number
                //Parent 1
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][5] = GetField(evntEntity, i++);  //Parent Slot
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][6] = GetField(evntEntity, i++);  //Parent RSSI

                //Parent 2
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][8] = GetField(evntEntity, i++); //Parent Slot
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][9] = GetField(evntEntity, i); //Parent RSSI
                // Device type isn't carried by this event, so it is taken from the old row with
                // the same serial, or falls back to the device node type.
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3] = GetNodeTypeUsingNetworkTopology_BeforeSlotReallocation(dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1].ToString());
            }
            #endregion

            #region Adding Parent Serial Number to each row
            // For every row, any row whose first or second parent slot equals its slot gets its
            // serial as that parent's serial. This pass visits every pair of rows.
            foreach (DataRow currentRow in dtNetworkTopology.Rows)
            {
                foreach (DataRow parentRow in dtNetworkTopology.Rows)
                {
                    if (parentRow[5].ToString().TrimStart('0').Trim() == currentRow[0].ToString().TrimStart('0').Trim())
                    {
                        parentRow[4] = currentRow[1];
                    }
                    if (parentRow[8].ToString().TrimStart('0').Trim() == currentRow[0].ToString().TrimStart('0').Trim())
                    {
                        parentRow[7] = currentRow[1];
                    }
                }
            }
            #endregion

            #region Adding Child Serial Number and Setting Up Link Quality to each Row
            // Child entries are filled only after all rows and parent slots exist, so each parent
            // row can be found by its slot.
            foreach (DataRow currentRow in dtNetworkTopology.Rows)
            {
                UpdateChildAfterSlotChange(currentRow);
            }
            #endregion

            #region Adding Rows to Local Variabls to refresh the whole topolgy table
            // Every rebuilt row is reported, so subscribers refresh the whole table.
            foreach (DataRow currentRow in dtNetworkTopology.Rows)
            {
                m_lstUpdatedRow.Add(currentRow);
            }
            #endregion
        }

        /// <summary>
        /// Rebuilds slots and links from the event. Field 2 gives the number n of entries, and from
        /// field 3 each entry takes four fields: serial, own slot, first parent slot, second parent
        /// slot. Rows the event doesn't list keep slot "127" and no links.
        /// </summary>
        private void RefreshMeshNetwork(EventEntities evntEntity)
        {
            if (evntEntity == null) return;
            int iNoOfParents = Convert.ToInt32(GetField(evntEntity, 2));
            int iArrLocation = (iNoOfParents * 4);
            #region Clear all the Connection Info
            // Every link column is reset on every row: slots to "127", serials to empty and RSSI
            // to 0, so only links listed in the event survive. The own-slot reset comes first,
            // before the parent slots are cleared.
            foreach (DataRow currentRow in dtNetworkTopology.Rows)
            {
                // A row of device type 1 with both parent slots at "127" keeps its slot; every
                // other row's slot becomes "127".
                if (!(currentRow[5].ToString() == 127.ToString() && currentRow[8].ToString() == 127.ToString()
                    && currentRow[3].ToString() == "1"))// Gateway keeps its slot
                {
                    currentRow[0] = 127.ToString();
                }
                //Device Row correction R:006816
                currentRow[5] = 127.ToString();
                currentRow[4] = string.Empty;
                currentRow[6] = byte.Parse("0");

                currentRow[8] = 127.ToString();
                currentRow[7] = string.Empty;
                currentRow[9] = byte.Parse("0");

                currentRow[17] = 127.ToString();
                currentRow[13] = string.Empty;
                currentRow[21] = byte.Parse("0");

                currentRow[18] = 127.ToString();
                currentRow[14] = string.Empty;
                currentRow[22] = byte.Parse("0");

                currentRow[19] = 127.ToString();
                currentRow[15] = string.Empty;
                currentRow[23] = byte.Parse("0");

                currentRow[20] = 127.ToString();
                currentRow[16] = string.Empty;
                currentRow[24] = byte.Parse("0");
            }
            #endregion
            #region Populate the child and parents serial numbers
            int voltageLevel = iNoOfParents;
            // The loop bound is n * 4, enough for the last entry to start inside it. Example: n =
            // 2 gives a bound of 8; the first entry uses fields 3 to 6 and the second starts at 7
            // and uses 7 to 10. When no row matches field i, i moves on by one field only and the
            // next field is tried as a serial.
            for (int i = 3; i <= iArrLocation; i++)
            {
                foreach (DataRow currentRow in dtNetworkTopology.Rows)
                {
                    if (currentRow[1] != null && currentRow[1].ToString() == GetField(evntEntity, i))
                    {
                        i++;
                        currentRow[0] = (GetField(evntEntity, i));
                        i++;
                        currentRow[5] = (GetField(evntEntity, i));
                        // Parent serials are looked up by slot in the table as rebuilt so far. No
                        // RSSI is written here, so the zeroes set above remain.
                        currentRow[4] = GetSerialNumberBySlot(currentRow[5].ToString());
                        i++;
                        currentRow[8] = (GetField(evntEntity, i));
                        currentRow[7] = GetSerialNumberBySlot(currentRow[8].ToString());
                        voltageLevel--;
                        break;
                    }
                }
            }
            #endregion

            #region Populate the child serial numbers accroding to parents serial number
            foreach (DataRow currentRow in dtNetworkTopology.Rows)
            {
                // Child entries are built from the final parent slots, after every listed row has
                // its new slot.
                UpdateChildAfterSlotChange(currentRow);
            }
            #endregion

            #region Add Rows to Local Variabls to refresh the whole topolgy table
            foreach (DataRow currentRow in dtNetworkTopology.Rows)
            {
                m_lstUpdatedRow.Add(currentRow);
            }
            #endregion
        }

        /// <summary>
        /// Returns the serial of the first row whose slot matches after trimming leading zeros, or
        /// an empty string if none does.
        /// </summary>
        private string GetSerialNumberBySlot(string strSlotNumber)
        {
            foreach (DataRow currentRow in dtNetworkTopology.Rows)
            {
                if (currentRow[0].ToString().TrimStart('0').Trim() == strSlotNumber.TrimStart('0').Trim())
                {
                    return currentRow[1].ToString();
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Adds this row as a child of each of its two parents.
        /// </summary>
        private void UpdateChildAfterSlotChange(DataRow currentRow)
        {
            if (currentRow == null) return;
            UpdateChildForParentSlot(currentRow[5].ToString().TrimStart('0').Trim(), currentRow);
            UpdateChildForParentSlot(currentRow[8].ToString().TrimStart('0').Trim(), currentRow);
        }

        /// <summary>
        /// A parent slot of "127" is skipped. Otherwise the first row with that slot gets this
        /// row's slot, serial and first-parent RSSI in its first child entry whose slot is empty or
        /// "127"; when all four are taken, nothing changes.
        /// </summary>
        private void UpdateChildForParentSlot(string parentSlotNumber, DataRow currentRow)
        {
            if (parentSlotNumber != 127.ToString())
            {
                foreach (DataRow parentDataRow in dtNetworkTopology.Rows)
                {
                    if (parentDataRow[0] != null && parentDataRow[0].ToString().TrimStart('0').Trim() == parentSlotNumber.TrimStart('0').Trim())
                    {
                        if (parentDataRow[17].ToString() == String.Empty || parentDataRow[17].ToString() == 127.ToString())
                        {
                            parentDataRow[17] = currentRow[0].ToString();
                            parentDataRow[13] = currentRow[1].ToString();
                            parentDataRow[21] = currentRow[6].ToString();
                        }
                        else if (parentDataRow[18].ToString() == String.Empty || parentDataRow[18].ToString() == 127.ToString())
                        {
                            parentDataRow[18] = currentRow[0].ToString();
                            parentDataRow[14] = currentRow[1].ToString();
                            parentDataRow[22] = currentRow[6].ToString();
                        }
                        else if (parentDataRow[19].ToString() == String.Empty || parentDataRow[19].ToString() == 127.ToString())
                        {
                            parentDataRow[19] = currentRow[0].ToString();
                            parentDataRow[15] = currentRow[1].ToString();
                            parentDataRow[23] = currentRow[6].ToString();
                        }
                        else if (parentDataRow[20].ToString() == String.Empty || parentDataRow[20].ToString() == 127.ToString())
                        {
                            parentDataRow[20] = currentRow[0].ToString();
                            parentDataRow[16] = currentRow[1].ToString();
                            parentDataRow[24] = currentRow[6].ToString();
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Field 0 is compared with a row's serial and field 1 with its slot, and both must match.
        /// The first free parent, slot column at "127", is then filled with field 2 as serial,
        /// field 3 as slot and field 4 as RSSI, and the row is linked under that parent. With both
        /// parents taken, the row is still reported as updated.
        /// </summary>
        private void PartialLinkRecovery(EventEntities evntEntity)
        {
            if (evntEntity == null) return;
            string strOwnerNetworkID = GetField(evntEntity, 0);
            string strNetworkID = GetField(evntEntity, 1).TrimStart('0');

            foreach (DataRow dataRow in dtNetworkTopology.Rows)
            {
                if (dataRow[1] != null
                    && strOwnerNetworkID.TrimStart('0').Trim() == dataRow[1].ToString().TrimStart('0').Trim()
                     && dataRow[0] != null
                    && strNetworkID.TrimStart('0').Trim() == dataRow[0].ToString().TrimStart('0').Trim())
                {
                    if (dataRow[5].ToString() == 127.ToString())
                    {
                        dataRow[4] = GetField(evntEntity, 2);
                        dataRow[5] = GetField(evntEntity, 3);
                        dataRow[6] = GetField(evntEntity, 4);
                        AddChild(dataRow, GetField(evntEntity, 3), GetField(evntEntity, 4));
                    }
                    else if (dataRow[8].ToString() == 127.ToString())
                    {
                        dataRow[7] = GetField(evntEntity, 2);
                        dataRow[8] = GetField(evntEntity, 3);
                        dataRow[9] = GetField(evntEntity, 4);
                        AddChild(dataRow, GetField(evntEntity, 3), GetField(evntEntity, 4));
                    }
                    m_lstUpdatedRow.Add(dataRow);
                    break;
                }
            }
        }

        /// <summary>
        /// Field 0 gives the number n of devices, followed by n pairs of serial and level, stored
        /// in column 25. Example: n = 2 reads fields 1 and 2, then 3 and 4. An unmatched serial
        /// moves i on by one field only.
        /// </summary>
        private void UpdateBatteryLevel(EventEntities evntEntity)
        {
            if (evntEntity == null) return;
            int iNoOfParents = Convert.ToInt32(GetField(evntEntity, 0));
            int iArrLocation = (iNoOfParents * 2);
            for (int i = 1; i <= iArrLocation; i++)
            {
                foreach (DataRow currentRow in dtNetworkTopology.Rows)
                {
                    if (currentRow[1] != null && currentRow[1].ToString().TrimStart('0').Trim() == GetField(evntEntity, i).TrimStart('0').Trim())
                    {
                        i++;
                        currentRow[25] = (GetField(evntEntity, i));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Field 0 is the old serial and field 1 the new one. The first matching row gets the new
        /// serial, and its parent and child serials are kept so those rows can be updated next. If
        /// no row matches, all of them stay empty and the helper calls below return at once.
        /// </summary>
        private void UpdateDeviceSerialNumber(EventEntities evntEntity)
        {
            if (evntEntity == null) return;
            string strOldSerialNumber = GetField(evntEntity, 0);
            string strNewSerialNumber = GetField(evntEntity, 1);
            string strOldSerialNumberS1 = String.Empty;
            string strOldSerialNumberS2 = String.Empty;
            string strOldSerialNumberC1 = String.Empty;
            string strOldSerialNumberC2 = String.Empty;
            string strOldSerialNumberC3 = String.Empty;
            string strOldSerialNumberC4 = String.Empty;

            foreach (DataRow currentRow in dtNetworkTopology.Rows)
            {
                if (currentRow[1] != null && currentRow[1].ToString().TrimStart('0').Trim() == strOldSerialNumber.TrimStart('0').Trim())
                {
                    currentRow[1] = strNewSerialNumber;
                    strOldSerialNumberS1 = currentRow[4].ToString();
                    strOldSerialNumberS2 = currentRow[7].ToString();
                    strOldSerialNumberC1 = currentRow[13].ToString();
                    strOldSerialNumberC2 = currentRow[14].ToString();
                    strOldSerialNumberC3 = currentRow[15].ToString();
                    strOldSerialNumberC4 = currentRow[16].ToString();
                    m_lstUpdatedRow.Add(currentRow);
                    break;
                }
            }

            #region Update reference data rows
            // In the parents' rows the old serial is a child entry, and in the children's rows it
            // is a parent entry, so each side goes to the helper that edits those columns.
            UpdateChildSerialNumber(strOldSerialNumberS1, strOldSerialNumber, strNewSerialNumber);
            UpdateChildSerialNumber(strOldSerialNumberS2, strOldSerialNumber, strNewSerialNumber);
            UpdateParentSerialNumber(strOldSerialNumberC1, strOldSerialNumber, strNewSerialNumber);
            UpdateParentSerialNumber(strOldSerialNumberC2, strOldSerialNumber, strNewSerialNumber);
            UpdateParentSerialNumber(strOldSerialNumberC3, strOldSerialNumber, strNewSerialNumber);
            UpdateParentSerialNumber(strOldSerialNumberC4, strOldSerialNumber, strNewSerialNumber);
            #endregion
        }

        /// <summary>
        /// In the row with serial strParentSerialNumber, replaces the first child serial, columns
        /// 13 to 16, that equals the old serial. The row is reported as updated even when no column
        /// matched; an empty first argument does nothing.
        /// </summary>
        private void UpdateChildSerialNumber(string strParentSerialNumber, string strOldSerialNumber, string strNewSerialNumber)
        {
            if (strParentSerialNumber != null && strParentSerialNumber != string.Empty)
            {
                foreach (DataRow currentRow in dtNetworkTopology.Rows)
                {
                    if (currentRow[1] != null && currentRow[1].ToString().TrimStart('0').Trim() == strParentSerialNumber.TrimStart('0').Trim())
                    {
                        if (currentRow[13] != null && currentRow[13].ToString() != string.Empty && currentRow[13].ToString().TrimStart('0').Trim() == strOldSerialNumber.TrimStart('0').Trim())
                        {
                            currentRow[13] = strNewSerialNumber;
                        }
                        else if (currentRow[14] != null && currentRow[14].ToString() != string.Empty && currentRow[14].ToString().TrimStart('0').Trim() == strOldSerialNumber.TrimStart('0').Trim())
                        {
                            currentRow[14] = strNewSerialNumber;
                        }
                        else if (currentRow[15] != null && currentRow[15].ToString() != string.Empty && currentRow[15].ToString().TrimStart('0').Trim() == strOldSerialNumber.TrimStart('0').Trim())
                        {
                            currentRow[15] = strNewSerialNumber;
                        }
                        else if (currentRow[16] != null && currentRow[16].ToString() != string.Empty && currentRow[16].ToString().TrimStart('0').Trim() == strOldSerialNumber.TrimStart('0').Trim())
                        {
                            currentRow[16] = strNewSerialNumber;
                        }
                        m_lstUpdatedRow.Add(currentRow);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// In the row with serial strChildSerialNumber, replaces parent serial column 4 or else 7
        /// when it equals the old serial. The row is reported as updated even when neither matched.
        /// </summary>
        private void UpdateParentSerialNumber(string strChildSerialNumber, string strOldSerialNumber, string strNewSerialNumber)
        {
            if (strChildSerialNumber != null && strChildSerialNumber != string.Empty)
            {
                foreach (DataRow currentRow in dtNetworkTopology.Rows)
                {
                    if (currentRow[1] != null && currentRow[1].ToString().TrimStart('0').Trim() == strChildSerialNumber.TrimStart('0').Trim())
                    {
                        if (currentRow[4] != null && currentRow[4].ToString() != string.Empty && currentRow[4].ToString().TrimStart('0').Trim() == strOldSerialNumber.TrimStart('0').Trim())
                        {
                            currentRow[4] = strNewSerialNumber;
                        }
                        else if (currentRow[7] != null && currentRow[7].ToString() != string.Empty && currentRow[7].ToString().TrimStart('0').Trim() == strOldSerialNumber.TrimStart('0').Trim())
                        {
                            currentRow[7] = strNewSerialNumber;
                        }
                        m_lstUpdatedRow.Add(currentRow);
                        break;
                    }
                }
            }
        }
        #endregion Live Events Functions

        #region Misc Functions

        /// <summary>
        /// Shows a message box owned by the plugin's current window, titled with
        /// PopupMessages.MESH_WIRELESS. Buttons and icon follow the type; CONFIRMATION offers Yes,
        /// No and Cancel. Any other type shows nothing and returns DialogResult.None.
        /// </summary>
        private DialogResult DisplayMessageToUser(string strMessageToBeDisplayed, DiagnosticPlugin.DisplayMessageType displayMessageType)
        {
            DialogResult dlgResult = DialogResult.None;
            String strMessage = PopupMessages.MESH_WIRELESS;
            if (displayMessageType == DiagnosticPlugin.DisplayMessageType.WARNING)
            {
                dlgResult = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, strMessage, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (displayMessageType == DiagnosticPlugin.DisplayMessageType.ERROR)
            {
                dlgResult = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, strMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (displayMessageType == DiagnosticPlugin.DisplayMessageType.CONFIRMATION)
            {
                dlgResult = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, strMessage, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            }
            else if (displayMessageType == DiagnosticPlugin.DisplayMessageType.INFORMATION)
            {
                dlgResult = MessageBox.Show(new WindowWrapper(DiagnosticPlugin.GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, strMessage, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return dlgResult;
        }

        /// <summary>
        /// Returns the value at position iCnt in the order Fields.Keys enumerates. Example: with
        /// keys in the order A, B, C, iCnt = 1 returns B's value. A null entity or a position past
        /// the end gives an empty string, which is why the handlers can read optional fields
        /// without a count check.
        /// </summary>
        public string GetField(EventEntities evntEntity, int iCnt)
        {
            if (evntEntity == null) return String.Empty;
            string strDataReturned = string.Empty;
            int i = 0;
            foreach (string key in evntEntity.Fields.Keys)
            {
                if (i == iCnt)
                {
                    strDataReturned = evntEntity.Fields[key];
                    break;
                }
                i++;
            }
            return strDataReturned;
        }

        /// <summary>
        /// Fills the packet list with one fixed packet chosen by iTestSet and runs
        /// ProcessLiveEvents on a background thread, so the handlers and the event can be exercised
        /// without a panel. An iTestSet with no branch leaves the list empty.
        /// </summary>
        public void TestLiveEvents()
        {
            new Thread(new ThreadStart(() =>
            {
                m_lstWirelessPackets = new List<WirelessPacket>();

                if (iTestSet == 1)
                {
                    #region Set 1
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[] 
                    { 
                        0X04,
                        0X03,0X03,0X03,0X03,0X03,
                        12,11,10,10,10,10
                    }));
                    #endregion
                }

                else if (iTestSet == 2)
                {
                    #region Set 2
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[] 
                    { 
                        0X03,
                        0X03,0X03,0X03,0X03,0X03,0X03,
                        0X13,
                        0X02,0X02,0X02,0X02,0X02,0X02,
                        0X14,
                        0X04,0X04,0X04,0X04,0X04,0X04,
                        0X14,
                        12,11,10,10,10,10
                    }));
                    #endregion
                }

                else if (iTestSet == 3)
                {
                    #region Set3
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[] 
                    { 
                        0X06,
                        0X03,0X03,0X03,0X03,0X03,
                        0X02,0X02,0X02,0X02,0X02,
                        12,11,10,10,10,10
                    }));
                    #endregion
                }

                else if (iTestSet == 4)
                {
                    #region Set4
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[] 
                    { 
                        0x19,
                        0x03,0X03,0X03,0X03,0X03,0x03,
                        0X02,0X02,0X02,0X02,0X02,0X02,
                        0X14,
                        12,11,10,10,10,10
                    }));
                    #endregion
                }
                else if (iTestSet == 5)
                {
                    #region Set5
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[] 
                    { 
                        0X07,
                        0X02,0X02,0X02,0X02,0X02,
                        0X03,0X03,0X03,0X03,0X03,
                        12,11,10,10,10,10
                    }));
                    #endregion
                }

                else if (iTestSet == 6)
                {
                    #region Set6
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[] 
                    { 
                        0X0E,
                        0X03,
                        0X04,0X04,0X04,0X04,0X04,
                        0X03,0X03,0X03,0X03,0X03,
                        0X02,0X02,0X02,0X02,0X02,
                        12,11,10,10,10,10
                    }));
                    #endregion
                }

                else if (iTestSet == 7)
                {
                    #region Set 7
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[]{
                    0x02,0x02,0x02,0x03,0x03,0x03,
                    0x03,0x03,0x03,0x03,0x00,
                    0x00,0x02,0x02,0x02,0x02,0x02,
                    0x02,0x03,0x00,
                    0X01,0X01,0X01,0X01,0X01,
                    0X01,
                    0X02,0X03,
                    10,10,10,10,10,10}));
                    #endregion
                }

                else if (iTestSet == 8)
                {
                    #region Set 8
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[]{
                    19,
                    11,11,11,11,11,11,
                    0,0,
                    10,10,10,10,10,
                    11,
                    0,
                    9,9,9,9,9,
                    11,
                    0,
                    8,8,8,8,8,
                    9,
                    0,
                    7,7,7,7,7,
                    9,
                    0,
                    6,6,6,6,6,
                    7,
                    0,
                    5,5,5,5,5,
                    9,
                    0,
                    4,4,4,4,4,
                    6,
                    0,
                    3,3,3,3,3,
                    4,
                    0,
                    2,2,2,2,2,
                    6,
                    0,
                    1,1,1,1,1,
                    3,
                    0,
                    12,11,10,10,10,10}));
                    #endregion
                }

                else if (iTestSet == 10)
                {
                    #region Set 10
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[]{
                    0X08,
                    0x00,
                    0X00,
                    0X00,
                    0X00,
                    0X00,
                    10,10,10,10,10,10}));
                    
                    #endregion
                }
                else if (iTestSet == 9)
                {
                    #region Set 9
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[]{
                    0x0E,
                    0x01,
                    0x04,0x04,0x04,0x04,0x04,
                    12,11,10,10,10,10}));
                    #endregion
                }
                else if (iTestSet == 11)
                {
                    #region Set 11
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[]{
                    0x1E,
                    0x03,0x03,0x03,0x03,0x03,0x03,
                    10,10,10,10,10,10
                    }));
                    #endregion
                }
                else if (iTestSet == 12)
                {
                    #region Set 12
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[]{
                    0x09,
                    0x04,0x04,0x04,0x04,0x04,
                    12,11,10,10,10,10}));
                    #endregion
                }
                else if (iTestSet == 13)
                {
                    #region Set 13
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[]{
                    0x12,
                    0x04,0x04,0x04,0x04,0x04,0,
                    12,11,10,10,10,10}));
                    #endregion
                }
                else if (iTestSet == 14)
                {
                    #region Set 14
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[]{
                    0x10,
                    0x04,0x04,0x04,0x04,0x04,
                    0x02,
                    12,11,10,10,10,10}));
                    #endregion
                }
                else if (iTestSet == 15)
                {
                    #region B:21399
                    m_lstWirelessPackets.Add(new WirelessPacket(new byte[]{
                    0x10,
                    0x04,0x04,0x04,0x04,0x04,
                    0x01,
                    12,11,10,10,10,10}));
                    #endregion    
                }

                // Runs on the worker thread, so LiveEventsReferenceDataUpdated handlers are called
                // from that thread as well.
                ProcessLiveEvents();
            })) { IsBackground = true }.Start();
        }

        #endregion

        #endregion
    }

}
