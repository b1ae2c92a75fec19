/*
 * Manages the PC's serial link to wireless radios through two collaborators: a ProtocolManager
 * that encodes and decodes WirelessPacket objects, and a SerialCommLayer that moves the raw
 * frames. Initialize builds both and must run first; OpenPort then finds the adapter by opening
 * ports and sending SCAN_NODES until one answers, and ClosePort ends the link. The shared
 * m_enmCommState field gates the exchanges: SendPacket, ReceiveData and StartNodeScan act only in
 * Idle, and switch it to Transmission, Listening or Scanning while they run. Replies arrive either
 * frame by frame through ReceiveData, or as one raw buffer from readResponseFromCommPort, which
 * parseOnePacketData cuts into brace-delimited frames checked by an XOR checksum. Live-event bytes
 * buffered by the layer are parsed in PhyLayer_DataReceived, and a one-second timer watches
 * whether the adapter's port is still listed, raising a connectivity event when that changes.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.IO.Ports;
using System.IO;
using System.Runtime.CompilerServices;

namespace Honeywell.WirelessTool.WirelessComm
{
    /// <summary>
    /// Managers communication of PC with Security and Digital Monitor Radios
    /// </summary>
    public class CommManager : ICommManager
    {
        #region Variables

        /// <summary>
        /// <see cref="ConnectionType"/>
        /// </summary>
        private ConnectionType m_enmConnectionType = ConnectionType.SerialPort;

        /// <summary>
        /// Reference to protocol interface implementation
        /// </summary>
        private IProtocol m_objIProtocol = null;

        /// <summary>
        /// Reference to physical layer interface implementation
        /// </summary>
        private IPhyLayer m_objIPhyLayer = null;

        /// <summary>
        /// <see cref="WirelessNode"/>
        /// </summary>
        private List<WirelessNode> m_lstLiveMonitorNodeSerialNos = new List<WirelessNode>();

        /// <summary>
        /// <see cref="WirelessNode"/>
        /// </summary>
        private List<WirelessNode> m_lstAuthenticatedNodes = new List<WirelessNode>();

        private bool m_isInfiniteDelay = false;

        /// <summary>
        /// Backing field of IsAutoReceive. It is public, and a direct write skips the setter, so
        /// SerialCommLayer.IsLiveEventsActive keeps its old value.
        /// </summary>
        public bool m_isAutoReceive = false;

        /// <summary>
        /// <see cref="ComCustomParam"/>
        /// </summary>
        private ComCustomParam m_objComCustomParam = null;

        /// <summary>
        /// Thread collecting the replies of a node scan
        /// </summary>
        private Thread m_thdScanListener = null;

        /// <summary>
        /// <see cref="percentageCompleted"/>
        /// </summary>
        int percentageCompleted = 0;
        /// <summary>
        /// Milliseconds slept before each reply read in the two-argument VerifyPassword. With RETRY
        /// at 54, that loop sleeps at most 54 × 700 = 37,800 ms before giving up.
        /// </summary>
        private const int TIMEDELAY = 700;
        /// <summary>
        /// Attempt cap shared by the VerifyPassword reply loop and the receive loop of
        /// SendPacket(packet, receivedelay). Each attempt is one ReceiveData call, which itself may
        /// read several frames.
        /// </summary>
        private const int RETRY = 54;
        /// <summary>
        /// Backing delegate fields of the four events below. Their add and remove accessors swap
        /// them with Interlocked.CompareExchange, and the Raise methods invoke them synchronously,
        /// after a null check, on whichever thread raised the event.
        /// </summary>
        private CommErrorEventHandler m_hdrCommErrorEventHandler;
        private DataReceivedEventHandler m_hdrDataReceivedEventHandler;
        private LiveEventsDataReceivedEventHandler m_hdrLiveEventsDataReceivedEventHandler;
        private NodeStatusEventHandler m_hdrNodeStatusEventHandler;
        /// <summary>
        /// Port name kept from OpenPort. Null or empty makes OpenPort try every port the system
        /// lists. OpenPort clears it when the remembered port fails its probe, and sets it to each
        /// port it manages to open while searching.
        /// </summary>
        private string m_strPort;
        private byte[] liveEventsFrame;
        /// <summary>
        /// 
        /// </summary>
        public bool IsAutoReceive
        {
            get
            {
                return m_isAutoReceive;
            }
            set
            {
                // The setter mirrors the value into the static SerialCommLayer.IsLiveEventsActive,
                // which PhyLayer_DataReceived checks before parsing buffered live-event bytes.
                // Being static, that flag is shared by every user of SerialCommLayer.
                m_isAutoReceive = value;
                SerialCommLayer.IsLiveEventsActive = value;
            }
        }
        /// <summary>
        /// Specifies the retry limit
        /// </summary>
        private int m_iRetryLimit = 3;

        /// <summary>
        /// Specifies the current state of communication
        /// </summary>
        private CommState m_enmCommState = CommState.Unintialized;

        #endregion Variables

        /// <summary>
        /// Indicates the percentage completed
		/// Used by Download to indicate the progress
        /// </summary>
        /// <returns>Percentage completed</returns>
        public int PercentComplete
        {
            get
            {
                return percentageCompleted;
            }
        }

        /// <summary>
        /// Gets the port name.
        /// </summary>
        public string PortName
        {
            get
            {
                // Falls back to an empty string when there is no physical layer (before Initialize
                // or after DisposePhyLayer) or the layer has no name, so callers never receive
                // null.
                if (m_objIPhyLayer != null && m_objIPhyLayer.PortName != null)
                    return m_objIPhyLayer.PortName;
                else
                    return string.Empty;
            }
        }

        #region Events

        /// <summary>
        /// Event raised when communication error occured
        /// </summary>
        public event CommErrorEventHandler CommErrorOccured
        {
            add
            {
                // Lock-free subscribe: take a snapshot, build the combined delegate from it, and
                // store it only if the field still holds the snapshot. CompareExchange returns the
                // field's actual value; if another thread changed it meanwhile, the loop retries
                // with that newer value, so no concurrent subscription is lost.
                CommErrorEventHandler d = m_hdrCommErrorEventHandler;
                CommErrorEventHandler comparand;
                do
                {
                    comparand = d;
                    CommErrorEventHandler updated = (CommErrorEventHandler)Delegate.Combine(comparand, value);
                    d = Interlocked.CompareExchange(ref m_hdrCommErrorEventHandler, updated, comparand);
                }
                while ((object)d != (object)comparand);
            }
            remove
            {
                // Unsubscribe uses the same compare-and-retry loop with Delegate.Remove. Removing
                // a handler that was never added leaves the field unchanged, and the loop ends on
                // its first pass.
                CommErrorEventHandler d = m_hdrCommErrorEventHandler;
                CommErrorEventHandler comparand;
                do
                {
                    comparand = d;
                    CommErrorEventHandler updated = (CommErrorEventHandler)Delegate.Remove(comparand, value);
                    d = Interlocked.CompareExchange(ref m_hdrCommErrorEventHandler, updated, comparand);
                }
                while ((object)d != (object)comparand);
            }
        }

        /// <summary>
        /// Event raised when packet is received
        /// </summary>
        public event DataReceivedEventHandler DataReceived
        {
            add
            {
                // Same compare-and-retry subscription as CommErrorOccured. Handlers added here
                // receive packets from ReceiveData() and from the scan listener thread.
                DataReceivedEventHandler d = m_hdrDataReceivedEventHandler;
                DataReceivedEventHandler comparand;
                do
                {
                    comparand = d;
                    DataReceivedEventHandler updated = (DataReceivedEventHandler)Delegate.Combine(comparand, value);
                    d = Interlocked.CompareExchange(ref m_hdrDataReceivedEventHandler, updated, comparand);
                }
                while ((object)d != (object)comparand);
            }
            remove
            {
                DataReceivedEventHandler d = m_hdrDataReceivedEventHandler;
                DataReceivedEventHandler comparand;
                do
                {
                    comparand = d;
                    DataReceivedEventHandler updated = (DataReceivedEventHandler)Delegate.Remove(comparand, value);
                    d = Interlocked.CompareExchange(ref m_hdrDataReceivedEventHandler, updated, comparand);
                }
                while ((object)d != (object)comparand);
            }
        }

        /// <summary>
        /// Event raised when packet is received
        /// </summary>
        public event LiveEventsDataReceivedEventHandler LiveEventsDataReceived
        {
            add
            {
                // Same compare-and-retry pattern. These handlers receive the packet lists parsed
                // from live-event bytes in PhyLayer_DataReceived, on the thread that raised the
                // physical layer's DataReceived.
                LiveEventsDataReceivedEventHandler d = m_hdrLiveEventsDataReceivedEventHandler;
                LiveEventsDataReceivedEventHandler comparand;
                do
                {
                    comparand = d;
                    LiveEventsDataReceivedEventHandler updated = (LiveEventsDataReceivedEventHandler)Delegate.Combine(comparand, value);
                    d = Interlocked.CompareExchange(ref m_hdrLiveEventsDataReceivedEventHandler, updated, comparand);
                }
                while ((object)d != (object)comparand);
            }
            remove
            {
                LiveEventsDataReceivedEventHandler d = m_hdrLiveEventsDataReceivedEventHandler;
                LiveEventsDataReceivedEventHandler comparand;
                do
                {
                    comparand = d;
                    LiveEventsDataReceivedEventHandler updated = (LiveEventsDataReceivedEventHandler)Delegate.Remove(comparand, value);
                    d = Interlocked.CompareExchange(ref m_hdrLiveEventsDataReceivedEventHandler, updated, comparand);
                }
                while ((object)d != (object)comparand);
            }
        }

        /// <summary>
        /// Event raised when status of node is changed
        /// </summary>
        public event NodeStatusEventHandler NodeStatus
        {
            add
            {
                // Same compare-and-retry pattern as the other events.
                NodeStatusEventHandler d = m_hdrNodeStatusEventHandler;
                NodeStatusEventHandler comparand;
                do
                {
                    comparand = d;
                    NodeStatusEventHandler updated = (NodeStatusEventHandler)Delegate.Combine(comparand, value);
                    d = Interlocked.CompareExchange(ref m_hdrNodeStatusEventHandler, updated, comparand);
                }
                while ((object)d != (object)comparand);
            }
            remove
            {
                NodeStatusEventHandler d = m_hdrNodeStatusEventHandler;
                NodeStatusEventHandler comparand;
                do
                {
                    comparand = d;
                    NodeStatusEventHandler updated = (NodeStatusEventHandler)Delegate.Remove(comparand, value);
                    d = Interlocked.CompareExchange(ref m_hdrNodeStatusEventHandler, updated, comparand);
                }
                while ((object)d != (object)comparand);
            }
        }

        #endregion Events
        /// <summary>
        /// Sets the state of communication to idle
        /// </summary>
        public void SetCommStateToIdle()
        {
            // Forces Idle without checking the current state. Because SendPacket, ReceiveData and
            // StartNodeScan act only in Idle, this re-enables them even while the scan listener
            // thread is still sleeping in the Scanning state.
            m_enmCommState = CommState.Idle;
        }

        /// <summary>
        /// Indicates the state of communication
        /// </summary>
        /// <returns>State of the communcation</returns>
        public CommState CommState
        {
            get
            {
                return m_enmCommState;
            }
        }

        /// <summary>
        /// Initializes Protocol and Physical layers
        /// </summary>
        /// <param name="parameter">Object of ComCustomParam</param>
        /// <returns>EResult</returns>
        public EResult Initialize(ComCustomParam parameter)
        {
            // Stays E_UNKNOWN for a null parameter: nothing is created, and the state is left as
            // it was.
            EResult enmResult = EResult.E_UNKNOWN;

            try
            {
                m_objComCustomParam = parameter;

                if (m_objComCustomParam != null)
                {
                    // A protocol object is created for any non-null parameter, even when the
                    // connection type is then rejected; in that case no physical layer is created.
                    m_objIProtocol = new ProtocolManager();

                    switch (m_objComCustomParam.ConnectionType)
                    {
                        case ConnectionType.Logging:
                            enmResult = EResult.E_CONNECTION_NOT_SUPPORTED;

                            break;


                        case ConnectionType.SerialPort:
                            // Only the serial case builds a physical layer. The layer's own
                            // Initialize receives the same parameter and decides the result.
                            m_objIPhyLayer = new SerialCommLayer();
                            enmResult = m_objIPhyLayer.Initialize(m_objComCustomParam);

                            if (enmResult == EResult.OK)
                            {
                                // The manager subscribes only after the layer initialized;
                                // PhyLayer_DataReceived is what turns the layer's buffered
                                // live-event bytes into LiveEventsDataReceived. The state becomes
                                // Initialized, not Idle: OpenPort or openCon moves it to Idle once
                                // a port is open.
                                m_objIPhyLayer.DataReceived += new DataReceivedEventHandler(PhyLayer_DataReceived);
                                m_enmCommState = CommState.Initialized;
                            }

                            break;


                        case ConnectionType.Network:
                            enmResult = EResult.E_CONNECTION_NOT_SUPPORTED;
                            break;

                        default:
                            enmResult = EResult.E_CONNECTION_NOT_SUPPORTED;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, whether from the layer or from the switch, is reported both as
                // E_EXCEPTION and through CommErrorOccured; the parameter stays stored.
                enmResult = EResult.E_EXCEPTION;
                RaiseErrorOccuredEvent(ex);
            }
            return enmResult;
        }

        /// <summary>
        /// UnInitializes Protocol and Physical layers
        /// </summary>
        /// <returns>EResult</returns>
        public EResult Uninitialize()
        {
            EResult enmResult = EResult.E_UNKNOWN;

            try
            {
                // Disposes the layer but keeps the reference and the DataReceived subscription.
                // DisposePhyLayer is the variant that also unsubscribes and drops the layer.
                if (m_objIPhyLayer != null)
                {
                    m_objIPhyLayer.Dispose();
                }
                // The adapter watch ends with the manager.
                if (m_tmrUSBAdapterWatch != null)
                    m_tmrUSBAdapterWatch.Dispose();
                m_tmrUSBAdapterWatch = null;
                // OK even when nothing was initialized; the state field is not changed here.
                enmResult = EResult.OK;
            }
            catch (Exception ex)
            {
                enmResult = EResult.E_EXCEPTION;
                RaiseErrorOccuredEvent(ex);
            }
            return enmResult;
        }

        /// <summary>
        /// <see cref="ICommManager.OpenPort"/>
        /// </summary>
        /// <returns>EResult</returns>
        public EResult OpenPort()
        {
            EResult enmResult = EResult.E_UNKNOWN;

            try
            {
                if (m_objIPhyLayer != null)
                {
                    // Tests the field m_enmConnectionType, which starts as SerialPort and is not
                    // set from the Initialize parameter. Any other value leaves the result at
                    // E_UNKNOWN and raises no event.
                    if (m_enmConnectionType == ConnectionType.SerialPort)
                    {
                        bool bPortFound = false;

                        //## When the port is not been stored.
                        while (true)
                        {
                            // The loop runs at most two passes. A remembered port is tried first;
                            // if it fails to open or to answer, m_strPort is cleared and continue
                            // leads to a pass over every listed port. After that pass, the final
                            // break ends the loop whatever the outcome.
                            if (m_strPort == null || m_strPort == string.Empty)
                            {
                                // Tries the listed ports in the order GetPortNames returns them.
                                // The first one that answers the probe wins and breaks out of the
                                // for loop.
                                string[] astrPortNames = SerialPort.GetPortNames();

                                for (int i = 0; i < astrPortNames.Length; i++)
                                {
                                    string strPortName = astrPortNames[i];

                                    m_objIPhyLayer.PortName = strPortName;

                                    // OpenConnection uses the PortName just assigned. A port that
                                    // cannot be opened clears m_strPort, and the search moves to
                                    // the next name.
                                    enmResult = m_objIPhyLayer.OpenConnection();
                                    if (enmResult == EResult.OK)
                                    {
                                        //## Mange the port.
                                        m_strPort = strPortName;

                                        // SendPacket and ReceiveData act only in Idle, so the
                                        // state is raised before the probe and dropped back to
                                        // Initialized if the probe fails.
                                        m_enmCommState = CommState.Idle;

                                        WirelessPacket packet = new WirelessPacket();

                                        // SendPacket sends SCAN_NODES without waiting for an ACK,
                                        // so the probe's only reply is the scan answer read below.
                                        packet.MessageType = MessageType.SCAN_NODES;
                                        packet.NodeType = NodeType.REPEATER;

                                        enmResult = SendPacket(packet);

                                        if (enmResult == EResult.OK)
                                        {
                                            // One second for the adapter to answer, then up to
                                            // three frame reads by ReceiveData(out). The
                                            // remembered-port branch waits three seconds instead.
                                            Thread.Sleep(1000);
                                            enmResult = ReceiveData(out packet);
                                            if (enmResult == EResult.OK && packet != null)
                                            {
                                                // Any other decoded message type counts as no
                                                // answer, the same as a failed read.
                                                if (packet.MessageType == MessageType.SCAN_NODES_REPLY)
                                                {
                                                    bPortFound = true;
                                                    break;
                                                }
                                            }
                                        }
                                        // m_strPort keeps the name of an opened port whose probe
                                        // got no answer; only a later port that fails to open
                                        // clears it. A name left there is what the next call tries
                                        // first.
                                        if (!bPortFound)
                                        {
                                            m_enmCommState = CommState.Initialized;
                                        }
                                    }
                                    else
                                    {
                                        m_strPort = string.Empty;
                                    }
                                }
                            }
                            else
                            {
                                // Remembered port: reopen it and repeat the probe with a
                                // three-second wait.
                                m_objIPhyLayer.PortName = m_strPort;

                                enmResult = m_objIPhyLayer.OpenConnection();

                                if (enmResult == EResult.OK)
                                {
                                    m_enmCommState = CommState.Idle;

                                    WirelessPacket packet = new WirelessPacket();

                                    packet.MessageType = MessageType.SCAN_NODES;
                                    packet.NodeType = NodeType.REPEATER;

                                    enmResult = SendPacket(packet);

                                    if (enmResult == EResult.OK)
                                    {
                                        Thread.Sleep(3000);
                                        enmResult = ReceiveData(out packet);
                                        // A failed read clears the port and restarts the loop,
                                        // which then searches every listed port.
                                        if (enmResult == EResult.OK && packet != null)
                                        {
                                            if (packet.MessageType == MessageType.SCAN_NODES_REPLY)
                                            {
                                                bPortFound = true;
                                            }
                                        }
                                        else
                                        {
                                            m_strPort = string.Empty;
                                            continue;
                                        }
                                    }
                                    // Reached when the send failed or the reply was not
                                    // SCAN_NODES_REPLY. The port is forgotten, and the full search
                                    // follows.
                                    if (!bPortFound)
                                    {
                                        m_enmCommState = CommState.Initialized;
                                        m_strPort = string.Empty;

                                        continue;
                                    }
                                }
                                else
                                {
                                    m_strPort = string.Empty;
                                    continue;
                                }
                            }
                            break;
                        }

                        // A found port raises the connectivity event with its name. The event
                        // fires only when the adapter was not already marked connected, and it
                        // also starts the once-a-second port watch.
                        if (bPortFound)
                        {
                            //## port is found and open.
                            enmResult = EResult.OK;

                            m_enmCommState = CommState.Idle;
                            RaiseUSBAdapterConnectivityEvent(true, m_strPort);
                        }
                        else
                        {
                            // E_FAIL even if some port opened, because only a probe answer counts.
                            // The error event carries E_CANNOT_OPEN_PORT.
                            enmResult = EResult.E_FAIL;
                            m_enmCommState = CommState.Initialized;

                            RaiseErrorOccuredEvent(CommStrings.E_CANNOT_OPEN_PORT);
                        }

                    }
                }
                else
                {
                    // Without a physical layer (Initialize not run, failed, or DisposePhyLayer
                    // called), the state falls back to Unintialized and the result stays
                    // E_UNKNOWN.
                    m_enmCommState = CommState.Unintialized;
                    RaiseErrorOccuredEvent(CommStrings.E_PHY_NOT_INIT);
                }
            }
            catch (Exception ex)
            {
                enmResult = EResult.E_EXCEPTION;
                // An exception during probing closes whatever the layer has open and drops the
                // state to Initialized, so a later OpenPort starts from a closed port.
                if (m_objIPhyLayer != null)
                {
                    m_objIPhyLayer.CloseConnection();
                    m_enmCommState = CommState.Initialized;
                }
                RaiseErrorOccuredEvent(ex);
            }
            return enmResult;
        }

        /// <summary>
        /// <see cref="ICommManager.ClosePort"/>
        /// </summary>
        /// <returns>EResult</returns>
        public EResult ClosePort()
        {
            // Returns the layer's CloseConnection result. Only a successful close moves the state
            // to Initialized; a failed close leaves the previous state. Without a layer, the error
            // event is raised and E_UNKNOWN returned.
            EResult enmResult = EResult.E_UNKNOWN;

            try
            {
                if (m_objIPhyLayer != null)
                {
                    enmResult = m_objIPhyLayer.CloseConnection();

                    if (enmResult == EResult.OK)
                    {
                        m_enmCommState = CommState.Initialized;
                        // The adapter's live events end with the port (a command sent before
                        // it ended them too): the next scan asks for them again.
                        SerialCommLayer.IsLiveEventsActive = false;
                    }
                }
                else
                {
                    RaiseErrorOccuredEvent(CommStrings.E_PHY_NOT_INIT);
                }
            }
            catch (Exception ex)
            {
                enmResult = EResult.E_EXCEPTION;
                RaiseErrorOccuredEvent(ex);
            }
            return enmResult;
        }

        /// <summary>
        /// Gets the version of the protocol.
        /// </summary>
        /// <param name="node">Object of the WirelessNode</param>
        /// <returns>Protocol version</returns>
        public Version GetVersion(WirelessNode node)
        {
            Version dtVersion = null;

            try
            {

            }
            catch (Exception ex)
            {
                dtVersion = null;
                RaiseErrorOccuredEvent(ex);
            }
            return dtVersion;
        }

        /// <summary>
        /// Authenticates through the raw read path instead of ReceiveData. It opens the port with
        /// openCon (no probe), sends the encoded AUTHENTICATE_NODE frame straight to the physical
        /// layer (no Idle check, no ACK wait), and lets readResponseFromCommPort collect the reply
        /// into byteResponse. The node counts as logged in only when byte 13 of that raw response
        /// is 1. Unlike the two-argument overload, this one is not synchronized.
        /// </summary>
        public EResult VerifyPassword(WirelessNode node, string password, int iReadTimer, int iTimeout, int iRetryCount)
        {
            // Stays E_UNKNOWN for a null password (the exception is caught), a failed open, a
            // missing reply and a wrong password. A failed send returns the layer's own result
            // instead.
            EResult enmResult = EResult.E_UNKNOWN;

            try
            {
                //## To verify the port and send the passwork for authentication.
                m_objIPhyLayer.DetachSerialDataReceivedEventHandler();
                // Each char is narrowed to one byte by the cast, keeping its low eight bits, so
                // 'A' becomes 65. The overload below converts the same way.
                byte[] bytPassword = new byte[password.Length];
                for (int i = 0; i < password.Length; i++)
                {
                    bytPassword[i] = (byte)password[i];
                }

                WirelessPacket packet = new WirelessPacket(node, bytPassword);

                // openCon sets Idle and opens the layer's port directly, without the SCAN_NODES
                // probe that OpenPort uses.
                if (openCon() == EResult.OK)
                {
                    packet.MessageType = MessageType.AUTHENTICATE_NODE;

                    byte[] bSendBuffer = m_objIProtocol.Encode(packet);
                    enmResult = m_objIPhyLayer.SendFrame(bSendBuffer);

                    if (enmResult == EResult.OK)
                    {
                        // Reset so that a sent frame with no valid reply returns E_UNKNOWN rather
                        // than the send's OK.
                        enmResult = EResult.E_UNKNOWN;
                        m_enmCommState = CommState.Idle;

                        //## Wait till response come or we timeout
                        bool bPassed = m_objIPhyLayer.readResponseFromCommPort(bSendBuffer, iReadTimer, iTimeout, iRetryCount);

                        if (bPassed)
                        {
                            // Waits two more seconds before byteResponse is examined. Index 13
                            // must exist, so the response has to be at least 14 bytes long.
                            Thread.Sleep(2000);
                            if (m_objIPhyLayer != null && m_objIPhyLayer.byteResponse != null && m_objIPhyLayer.byteResponse.Length > 13 && m_objIPhyLayer.byteResponse[13] == 1)
                            {
                                //## Login Successfull.
                                enmResult = EResult.OK;
                                // The node is appended on every successful login, so repeated
                                // logins leave duplicates in the list; IsNodeAuthenticated needs
                                // only one match.
                                m_lstAuthenticatedNodes.Add(node);
                                return enmResult;
                            }
                            else
                            {
                                //## Wrong Password Supplied.
                                return enmResult;
                            }
                        }
                    }
                }
                return enmResult;
            }
            catch (Exception)
            {
                return enmResult;
            }
            finally
            {
                // The finally runs after each return above, so the port is closed and the serial
                // DataReceived handler reattached on every exit from the method.
                ClosePort();
                m_objIPhyLayer.AttachSerialDataReceivedEventHandler();
            }
        }

        /// <summary>
        /// OverLoading the Verify Password Methid
        /// </summary>
        /// <param name="node"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        // One exchange at a time (the manager's lock), here and in SendProfile, RetrieveProfile and
        // ResetDevice: the communicator's scan takes the manager's lock to open the port and to send,
        // so it does not reopen the port or probe the adapter while the node's reply is awaited.
        [MethodImpl(MethodImplOptions.Synchronized)]
        public EResult VerifyPassword(WirelessNode node, string password)
        {
            // Default result when the password is null: the port is opened and closed again, but
            // nothing is sent.
            EResult enmResult = EResult.E_UNKNOWN;

            try
            {
                //## To verify the port and send the passwork for authentication.
                if (OpenPort() == EResult.OK)
                {
                    if (password != null)
                    {
                        byte[] bytPassword = new byte[password.Length];

                        for (int i = 0; i < password.Length; i++)
                        {
                            bytPassword[i] = (byte)password[i];
                        }

                        WirelessPacket packet = new WirelessPacket(node, bytPassword);

                        packet.MessageType = MessageType.AUTHENTICATE_NODE;

                        // SendPacket waits two seconds and needs an ACK from CheckAck before the
                        // reply loop starts. A NAK gives E_NODE_REJECTED and skips the loop.
                        enmResult = SendPacket(packet);

                        if (enmResult == EResult.OK)
                        {
                            //## Wait till response come or we timeout

                            int iIterator = 0;

                            // Each pass sleeps 700 ms and calls ReceiveData(out), which itself
                            // tries up to three frame reads. The loop stops at the first
                            // AUTHENTICATE_NODE_REPLY or after 54 passes.
                            while (iIterator < RETRY)
                            {
                                Thread.Sleep(TIMEDELAY);
                                enmResult = ReceiveData(out packet);
                                // Other packets on the port (a scan's replies) are read past.
                                if (enmResult == EResult.OK && packet.MessageType == MessageType.AUTHENTICATE_NODE_REPLY)
                                {
                                    break;
                                }
                                else
                                {
                                    iIterator++;
                                }
                            }

                            // A reply other than AUTHENTICATE_NODE_REPLY, or one with an empty
                            // payload, counts as a failed login.
                            if (enmResult == EResult.OK && (packet.MessageType != MessageType.AUTHENTICATE_NODE_REPLY || packet.Payload == null || packet.Payload.Length == 0))
                            {
                                enmResult = EResult.E_FAIL;
                            }
                            // A node counts as authenticated only when the first payload byte is
                            // 1; any other value gives E_FAIL.
                            if (enmResult == EResult.OK && packet.MessageType == MessageType.AUTHENTICATE_NODE_REPLY)
                            {
                                if (packet.Payload != null && packet.Payload.Length > 0)
                                {
                                    byte bPacket = packet.Payload[0];

                                    if (bPacket == 1)
                                    {
                                        enmResult = EResult.OK;
                                        // Appended without a duplicate check, as in the other
                                        // overload.
                                        m_lstAuthenticatedNodes.Add(node);
                                    }
                                    else
                                    {
                                        enmResult = EResult.E_FAIL;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    RaiseErrorOccuredEvent(CommStrings.E_CANNOT_OPEN_PORT);
                }
                // Idle is restored on every normal path, including a failed OpenPort, before the
                // port is closed below.
                m_enmCommState = CommState.Idle;
            }
            catch (Exception ex)
            {
                m_enmCommState = CommState.Idle;
                enmResult = EResult.E_EXCEPTION;
                RaiseErrorOccuredEvent(ex);
            }
            // ClosePort is called on both the normal and the exception path. A successful close
            // leaves the state Initialized, overriding the Idle set above.
            ClosePort();
            return enmResult;
        }

        /// <summary>
        /// Changes the firmware password.
        /// </summary>
        /// <param name="node">Object of Wireless node</param>
        /// <param name="oldpassword">current firmware password</param>
        /// <param name="newpassword">new firmware password</param>
        /// <returns>EResult</returns>
        public EResult ChangePassword(WirelessNode node, string oldpassword, string newpassword)
        {
            EResult enmResult = EResult.E_UNKNOWN;

            if (m_enmCommState == CommState.Idle)
            {
                try
                {
                    m_enmCommState = CommState.Busy;

                    enmResult = EResult.E_NOT_IMPLEMENTED;

                    m_enmCommState = CommState.Idle;
                }
                catch (Exception ex)
                {
                    m_enmCommState = CommState.Idle;
                    enmResult = EResult.E_EXCEPTION;
                    RaiseErrorOccuredEvent(ex);
                }
            }
            return enmResult;
        }

        /// <summary>
        /// Starts the live status of the node.
        /// This will enable the wireless node to send the status periodically.
        /// </summary>
        /// <param name="node">Object of WirelessNode</param>
        /// <returns>EResult</returns>
        public EResult NodeLiveStatus(bool start, WirelessNode node)
        {
            EResult enmResult = EResult.E_UNKNOWN;

            if (m_enmCommState == CommState.Idle)
            {
                try
                {
                    m_enmCommState = CommState.Busy;

                    enmResult = EResult.E_NOT_IMPLEMENTED;

                    m_enmCommState = CommState.Idle;
                }
                catch (Exception ex)
                {
                    m_enmCommState = CommState.Idle;
                    enmResult = EResult.E_EXCEPTION;
                    RaiseErrorOccuredEvent(ex);
                }
            }
            return enmResult;
        }

        #region Communicate to Radios and Displays

        /// <summary>
        /// Sends the packet to the device and get true if sendframe is okay 
        /// </summary>
        /// <param name="packet">Packet to send</param>
        /// <returns>EResult</returns>
        public EResult SendPacket(WirelessPacket packet)
        {
            // Outside Idle, the packet is not sent and E_UNKNOWN is returned with no event, so a
            // call during a scan, a receive or a transmission is refused without notice.
            EResult enmResult = EResult.E_UNKNOWN;
            byte[] bytSendBuffer;

            if (m_enmCommState == CommState.Idle)
            {
                try
                {
                    if (m_objIProtocol != null && m_objIPhyLayer != null)
                    {
                        // Transmission marks the port busy only while encoding and writing. Idle
                        // is restored before the ACK wait because CheckAck reads through
                        // ReceiveData, which does nothing outside Idle.
                        m_enmCommState = CommState.Transmission;
                        bytSendBuffer = m_objIProtocol.Encode(packet);
                        liveEventsFrame = bytSendBuffer;
                        enmResult = m_objIPhyLayer.SendFrame(bytSendBuffer);

                        m_enmCommState = CommState.Idle;
                        // SCAN_NODES is sent without an ACK check, since OpenPort reads the scan
                        // reply itself. Every other type waits 5 s for OPTIMIZE_NODE or 2 s
                        // otherwise, then requires an ACK.
                        if (enmResult == EResult.OK && packet.MessageType != MessageType.SCAN_NODES)
                        {
                            if (packet.MessageType == MessageType.OPTIMIZE_NODE)
                            {
                                Thread.Sleep(5000);
                            }
                            else
                            {
                                Thread.Sleep(2000);
                            }
                            enmResult = CheckAck();
                        }
                        // Only a fully acknowledged send changes the live-events flag.
                        // NODE_LIVE_STATUS and NODE_LIVE_EVENTS switch live parsing on; any other
                        // message type switches it off, so an ordinary command ends live-event
                        // delivery.
                        if (enmResult == EResult.OK)
                        {
                            if (packet.MessageType == MessageType.NODE_LIVE_STATUS || packet.MessageType == MessageType.NODE_LIVE_EVENTS)
                            {
                                SerialCommLayer.IsLiveEventsActive = true;
                            }
                            else
                            {
                                SerialCommLayer.IsLiveEventsActive = false;
                            }
                        }

                        // On failure, the physical layer's error text, when non-empty, is
                        // forwarded through CommErrorOccured. A NAK or missing ACK with no layer
                        // message raises nothing.
                        if (enmResult != EResult.OK)
                        {
                            if (m_objIPhyLayer.ErrorMessage != null && m_objIPhyLayer.ErrorMessage != string.Empty)
                            {
                                RaiseErrorOccuredEvent(m_objIPhyLayer.ErrorMessage);
                            }
                        }
                    }
                    else
                    {
                        RaiseErrorOccuredEvent(CommStrings.E_PHY_PROTOCOL_NOT_INIT);
                    }
                }
                catch (Exception ex)
                {
                    enmResult = EResult.E_EXCEPTION;
                    RaiseErrorOccuredEvent(ex);
                }
                finally
                {
                    //## reattaches the serial transmission
                    if (packet.MessageType == MessageType.NODE_LIVE_EVENTS)
                    {
                        // Runs for NODE_LIVE_EVENTS whatever the send result, so the physical
                        // layer's serial DataReceived handler is attached again even after a
                        // failed send or an exception.
                        if (m_objIPhyLayer != null) m_objIPhyLayer.AttachSerialDataReceivedEventHandler();
                    }
                }
            }

            return enmResult;
        }

        /// <summary>
        /// Sends the packet to the device and get true if sendframe is okay 
        /// </summary>
        /// <param name="packet">Packet to send</param>
        /// <returns>EResult</returns>
        public EResult SendPacket(WirelessPacket packet, int receivedelay)
        {
            // Same Idle gate as the one-argument SendPacket, but the ACK wait is one second for
            // every type, and only NODE_LIVE_STATUS turns live parsing on.
            EResult enmResult = EResult.E_UNKNOWN;
            byte[] bytSendBuffer;

            if (m_enmCommState == CommState.Idle)
            {
                try
                {
                    if (m_objIProtocol != null && m_objIPhyLayer != null)
                    {
                        m_enmCommState = CommState.Transmission;
                        bytSendBuffer = m_objIProtocol.Encode(packet);

                        enmResult = m_objIPhyLayer.SendFrame(bytSendBuffer);

                        m_enmCommState = CommState.Idle;
                        if (enmResult == EResult.OK && packet.MessageType != MessageType.SCAN_NODES)
                        {
                            Thread.Sleep(1000);
                            enmResult = CheckAck();
                        }
                        if (enmResult == EResult.OK)
                        {
                            if (packet.MessageType == MessageType.NODE_LIVE_STATUS)
                            {
                                SerialCommLayer.IsLiveEventsActive = true;
                            }
                            else
                            {
                                SerialCommLayer.IsLiveEventsActive = false;
                            }
                        }
                        //## alloting time to node for sending the response

                        if (enmResult == EResult.OK)
                        {
                            // After the ACK, polls for the node's answer: each pass sleeps
                            // receivedelay ms and calls ReceiveData(), which raises DataReceived
                            // for the decoded packet. With receivedelay 500, the passes sleep at
                            // most 54 × 500 = 27,000 ms. The first OK ends the loop, and the
                            // result is that of the last read.
                            int iIterator = 0;

                            while (iIterator < RETRY)
                            {
                                Thread.Sleep(receivedelay);
                                enmResult = ReceiveData();
                                if (enmResult == EResult.OK)
                                {
                                    break;
                                }
                                else
                                {
                                    iIterator++;
                                }
                            }

                        }
                        else
                        {
                            if (m_objIPhyLayer.ErrorMessage != null && m_objIPhyLayer.ErrorMessage != string.Empty)
                            {
                                RaiseErrorOccuredEvent(m_objIPhyLayer.ErrorMessage);
                            }
                        }
                    }
                    else
                    {
                        RaiseErrorOccuredEvent(CommStrings.E_PHY_PROTOCOL_NOT_INIT);
                    }
                }

                catch (Exception ex)
                {
                    enmResult = EResult.E_EXCEPTION;
                    RaiseErrorOccuredEvent(ex);
                }
            }

            return enmResult;
        }

        /// <summary>
        /// Sends the packet to the device
        /// </summary>
        /// <param name="packet">Packet to send</param>
        /// <returns>EResult</returns>
        public EResult SendPacket(WirelessPacket packet, int iReadTimer, int iTimeout, int iRetryCount, out List<WirelessPacket> lstpackets, DiagnosticParsing dRequest)
        {
            // The serial DataReceived handler is detached before anything is sent and reattached
            // in the finally on every path, including a call refused because the state was not
            // Idle.
            EResult enmResult = EResult.E_UNKNOWN;
            lstpackets = null;
            if (m_objIPhyLayer != null)
                m_objIPhyLayer.DetachSerialDataReceivedEventHandler();

            try
            {
                bool bIspacketReceived = false;
                // Outside Idle, nothing is sent, the result stays E_UNKNOWN and lstpackets stays
                // null.
                if (m_enmCommState == CommState.Idle)
                {
                    try
                    {
                        if (m_objIProtocol != null && m_objIPhyLayer != null)
                        {
                            m_enmCommState = CommState.Transmission;
                            byte[] bSendBuffer = m_objIProtocol.Encode(packet);
                            // The frame goes straight to the layer with no ACK wait, and the
                            // live-events flag follows the send result alone.
                            enmResult = m_objIPhyLayer.SendFrame(bSendBuffer);
                            if (enmResult == EResult.OK)
                            {
                                //## for setting serilalog to 1
                                if (packet.MessageType == MessageType.NODE_LIVE_STATUS)
                                {
                                    SerialCommLayer.IsLiveEventsActive = true;
                                }
                                else
                                {
                                    SerialCommLayer.IsLiveEventsActive = false;
                                }
                            }

                            // Idle is restored before waiting, so other Idle-gated calls are not
                            // blocked during a read whose length is set by iReadTimer, iTimeout
                            // and iRetryCount.
                            m_enmCommState = CommState.Idle;
                            bIspacketReceived = m_objIPhyLayer.readResponseFromCommPort(bSendBuffer, iReadTimer, iTimeout, iRetryCount);

                            if (bIspacketReceived)
                            {
                                // Busy-waits without sleeping while byteResponse exists but is
                                // still empty; a null array ends the wait at once.
                                do
                                {
                                } while (m_objIPhyLayer.byteResponse != null && m_objIPhyLayer.byteResponse.Length < 1);

                                // dRequest picks how the collected bytes are cut into frames and
                                // decoded. OK is set only when at least one packet comes back.
                                lstpackets = parseOnePacketData(m_objIPhyLayer.byteResponse, dRequest);

                                if (lstpackets != null && lstpackets.Count > 0)
                                    enmResult = EResult.OK;
                            }
                            else
                            {
                                // No reply within the layer's limits gives E_FAIL, and lstpackets
                                // stays null.
                                enmResult = EResult.E_FAIL;
                            }
                        }
                        else
                        {
                            RaiseErrorOccuredEvent(CommStrings.E_PHY_PROTOCOL_NOT_INIT);
                        }
                    }

                    catch (Exception exception)
                    {
                        enmResult = EResult.E_EXCEPTION;
                        RaiseErrorOccuredEvent(exception);
                    }
                }
            }
            catch (Exception _exception)
            {
                enmResult = EResult.E_EXCEPTION;
                RaiseErrorOccuredEvent(_exception);
            }
            finally
            {
                if (m_objIPhyLayer != null) m_objIPhyLayer.AttachSerialDataReceivedEventHandler();
            }

            return enmResult;
        }

        /// <summary>
        /// The parse modes the wireless plug-in asks for that this layer reads like one of its own:
        /// each is framed, checked and decoded as the mode beside it (parseOnePacketData and
        /// checkCRC both switch on that mode).
        /// </summary>
        private static readonly Dictionary<DiagnosticParsing, DiagnosticParsing> s_dictParsedAs = new Dictionary<DiagnosticParsing, DiagnosticParsing>
        {
            { DiagnosticParsing.e_DiagNodeRelation, DiagnosticParsing.DIAGNOSTICS },
            { DiagnosticParsing.MUNetworkTopology, DiagnosticParsing.DIAGNOSTICS },
            { DiagnosticParsing.BACKUP, DiagnosticParsing.HISTORY_DETAILS },
            { DiagnosticParsing.ALL_STATISTICS, DiagnosticParsing.NETWORK_DIAGNOSTICS },
            { DiagnosticParsing.ALL_STATISTICS_DEVICE, DiagnosticParsing.NETWORK_DIAGNOSTICS },
            { DiagnosticParsing.WRITE_DEVICE_CONFIG, DiagnosticParsing.PRINTDIAGNOSTICS },
            { DiagnosticParsing.NETWORK_FORM_DEVICE_REQUEST, DiagnosticParsing.PRINTDIAGNOSTICS },
            // ACK, then frames of message type, node type, serial (4), length and payload.
            { DiagnosticParsing.None, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.STOP_LISTENING, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.WIRELESS_NG_IO, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.MAINTENANCE_ENABLE_AND_DISABLE, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.MsgDeviceCommissioning, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.MsgStartParseDeviceCommissioning, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.MsgLiveEventParse, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.MsgGetAttachedDevices, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.NV_MEMORY_READ, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.FIRMWAREUPDATEINFO, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.ParseNetworkTopologyMetadata, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.PARSING_ERASE_CODE, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.PARSING_SELECTION_MESSAGE, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.PARSING_FIRMWARE_DOWNLOAD, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.BinaryCommand, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.MU_InitICommand, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.MU_StartRequest, DiagnosticParsing.PRINT_SERIAL_NO },
            { DiagnosticParsing.MUFirmwareTransfer, DiagnosticParsing.PRINT_SERIAL_NO },
        };

        /// <summary>
        /// Parse one packet data in case of multiple pquestions
        /// </summary>
        /// <param name="byteResponse">Byte[] response</param>
        /// <param name="dRequest">Enum specifying the type of packet</param>
        /// <returns>List<WirelessPacket></returns>
        private List<WirelessPacket> parseOnePacketData(byte[] byteResponse, DiagnosticParsing dRequest)
        {
            // Every call returns a new list. A frame that cannot be parsed is dropped rather than
            // ending the parse, and only an exception outside the frame loop yields null.
            List<WirelessPacket> lstwirelesspackets = new List<WirelessPacket>();
            // Aliases are resolved first, so checkCRC and the per-frame switch below see only the
            // target modes. A mode missing from the table is used as given.
            if (s_dictParsedAs.ContainsKey(dRequest))
                dRequest = s_dictParsedAs[dRequest];

            try
            {
                int iResult = -1;

                // The whole-response CRC is skipped for these five modes: DIAGNOSTICS checks each
                // frame instead, and the other four are not checked at all. For the remaining
                // modes, the outcome depends on checkCRC's range for that mode, and any non-zero
                // result returns an empty list before any framing.
                if (dRequest != DiagnosticParsing.DIAGNOSTICS
                    && dRequest != DiagnosticParsing.PRINTDIAGNOSTICS
                    && dRequest != DiagnosticParsing.LIVE_EVENTS_LOG_PARSING
                    && dRequest != DiagnosticParsing.NODE_STATUS
                    && dRequest != DiagnosticParsing.PRINT_NETWORK_DIAGNOSTICS
                    )
                {
                    iResult = checkCRC(byteResponse, 1, dRequest);

                    if (iResult != 0)
                    {
                        return lstwirelesspackets;
                    }
                }

                // A null response ends here with an empty list; in most checked modes, checkCRC
                // has already rejected it.
                if (byteResponse == null)
                {
                    return lstwirelesspackets;
                }

                bool bAppendToPayload = false;
                // iStartIndex marks the opening '{' of the frame being read, and iEndIndex points
                // one past its closing '}' once that is found.
                int iStartIndex = 0;
                int iEndIndex = -1;
                int iLength = 0;

                #region Parsing the response of the packets

                // Scans the whole response once, cutting it into frames delimited by '{' and '}'.
                // iLength counts bytes since the opening '{' of the current frame, so it includes
                // both delimiters; a frame of n payload bytes has iLength n + 2 when its end is
                // detected.
                for (int i = iEndIndex + 1; i < byteResponse.Length; i++)
                {
                    // Example: for the response bytes '{', 0x41, 0x42, '}', x, y (length 6),
                    // iLength is 1 at the '{', 3 after the two data bytes and 4 at the '}', which
                    // closes the frame because exactly two bytes follow. The frame's content is
                    // the 4 − 2 = 2 bytes at indices 1 and 2.
                    iLength++;

                    // A '{' opens a frame only at index 0, right after a '}', or after a '}'
                    // followed by two bytes of value 235. Any other '{' is treated as ordinary
                    // content and counted in iLength.
                    if (byteResponse[i] == (byte)'{')
                    {
                        //## Start of frame
                        try
                        {
                            //## for 1st frame
                            if (i == 0)
                            {
                                iStartIndex = i;
                                iLength = 1;
                                bAppendToPayload = false;
                            }
                            //## for other pkt 
                            else if (i > 0 && byteResponse[i - 1] == (byte)'}')
                            {
                                iStartIndex = i;
                                iLength = 1;
                                bAppendToPayload = false;
                            }
                            else if (i > 4 && byteResponse[i - 1] == 235 && byteResponse[i - 2] == 235 && byteResponse[i - 3] == (byte)'}')
                            {
                                iStartIndex = i;
                                bAppendToPayload = true;
                                iLength = 1;
                            }
                        }
                        catch (Exception)
                        {
                            iStartIndex = i;
                        }
                    }

                    // A '}' closes the frame only when the next frame starts immediately or three
                    // bytes later, when exactly two bytes follow it at the end, or when exactly
                    // four follow and the last two are 0xed. A '}' that is the very last byte
                    // closes nothing.
                    if (
                        (byteResponse[i] == (byte)'}' &&
                        byteResponse.Length > i + 1 &&
                        (byteResponse[i + 1] == (byte)'{' ||
                        (byteResponse.Length > i + 3 && byteResponse[i + 3] == (byte)'{')))
                        ||
                        (byteResponse[i] == (byte)'}' &&
                        byteResponse.Length == i + 3)
                        ||
                        //############# for '}0000}'
                        (byteResponse[i] == (byte)'}' &&
                        byteResponse.Length == i + 5 && byteResponse[i + 3] == 0xed && byteResponse[i + 4] == 0xed
                        )
                        )
                    {
                        //## End of frame
                        try
                        {
                            // Lengths 0 to 2 mean an empty frame such as '{}' or a stray delimiter
                            // and produce no packet. iLength restarts at the next accepted '{', so
                            // their bytes do not count toward the next frame.
                            switch (iLength)
                            {
                                //## In case of '}0000}' frame from Local
                                case 1:
                                case 0:
                                case 2:
                                    break;
                                default:
                                    //## Converts the bytes between two delimiters ('{' and  '}')
                                    byte[] bTempForparsing = new byte[iLength - 2];

                                    // With iStartIndex 0 and iLength 4, iEndIndex is 4, and the
                                    // copy takes indices 1 and 2, everything strictly between the
                                    // delimiters. Changing iEndIndex does not move the outer loop,
                                    // whose start was fixed when it began.
                                    iEndIndex = iStartIndex + iLength;

                                    iLength = 0;
                                    int iIndex = 0;
                                    int iStartMsg;

                                    for (iStartMsg = iStartIndex + 1; iStartMsg < iEndIndex - 1; iStartMsg++)
                                    {
                                        bTempForparsing[iIndex] = byteResponse[iStartMsg];
                                        iIndex++;
                                    }

                                    WirelessPacket m_objPacket = null;
                                    bool bCheckForCrc = false;

                                    switch (dRequest)
                                    {
                                        // The whole frame goes to the protocol decoder and is kept
                                        // only if its own checksum passes below: the XOR of all
                                        // bytes but the last must equal the last.
                                        case DiagnosticParsing.DIAGNOSTICS:

                                            bCheckForCrc = true;

                                            m_objPacket = m_objIProtocol.Decode(bTempForparsing);
                                            break;
                                        case DiagnosticParsing.HISTORY_DETAILS:

                                            // Frame position decides the layout: the first frame
                                            // is the FORMAT header decoded by DecodeDiagnostic,
                                            // and every later one is black-box data.
                                            HistoryData m_enumHistory = setEnumForHistoryParsing(lstwirelesspackets);

                                            m_objPacket = new WirelessPacket();

                                            if (m_enumHistory == HistoryData.BLACK_BOX_DATA)
                                            {
                                                byte[] bArray = new byte[1];
                                                int iSerial = 0;

                                                // Second frame (one packet already parsed): serial
                                                // from bytes 2 to 5, payload from byte 8 on. Frames
                                                // after that are copied whole with node type
                                                // BLACK_BOX and SerialNo "0", since iSerial is never
                                                // set for them.
                                                if (lstwirelesspackets.Count == 1)
                                                {
                                                    bArray = createHistoryEventsDataBytes(bTempForparsing, 1);
                                                    byte[] bSerial = createHistoryEventsDataBytes(bTempForparsing, 0);

                                                    // Null means the frame is shorter than six bytes,
                                                    // and continue skips it. A frame of six or seven
                                                    // bytes makes the payload helper return null
                                                    // instead, and the resulting exception is swallowed
                                                    // by the catch around the frame.
                                                    if (bSerial == null)
                                                        continue;

                                                    // BitConverter reads the four bytes in the machine's
                                                    // byte order; on a little-endian PC, the bytes 0x01,
                                                    // 0x00, 0x00, 0x00 give serial "1".
                                                    iSerial = BitConverter.ToInt32(bSerial, 0);

                                                    m_objPacket.Payload = new byte[bArray.Length];
                                                    bArray.CopyTo(m_objPacket.Payload, 0);

                                                    m_objPacket.NodeType = NodeType.BLACK_BOX;
                                                    m_objPacket.MessageType = MessageType.BLACK_BOX_EVENTS_REPLY;

                                                    m_objPacket.SerialNo = iSerial.ToString();
                                                }
                                                else
                                                {
                                                    m_objPacket.Payload = new byte[bTempForparsing.Length];
                                                    bTempForparsing.CopyTo(m_objPacket.Payload, 0);

                                                    m_objPacket.NodeType = NodeType.BLACK_BOX;
                                                    m_objPacket.MessageType = MessageType.BLACK_BOX_EVENTS_REPLY;

                                                    m_objPacket.SerialNo = iSerial.ToString();
                                                }
                                            }
                                            else
                                            {
                                                m_objPacket = m_objIProtocol.DecodeDiagnostic(bTempForparsing, m_enumHistory);
                                            }

                                            break;
                                        case DiagnosticParsing.NETWORK_DIAGNOSTICS:

                                            // As with history data, the first frame is the FORMAT
                                            // header, and FORMAT is what DecodeDiagnostic receives
                                            // for it.
                                            HistoryData m_enumNetworkStats = HistoryData.FORMAT;
                                            m_objPacket = new WirelessPacket();

                                            if (lstwirelesspackets.Count > 0)
                                            {
                                                byte[] bArray = new byte[1];
                                                int iSerial = 0;

                                                // Second frame: a leading '[' marks a one-byte setup
                                                // packet with no serial or type. Otherwise the
                                                // serial comes from bytes 2 to 5 and the payload
                                                // from byte 7 on, one byte earlier than for history
                                                // data.
                                                if (lstwirelesspackets.Count == 1)
                                                {
                                                    //## Setup packet
                                                    if (bTempForparsing != null && bTempForparsing.Length > 0 && bTempForparsing[0] == (byte)'[')
                                                    {
                                                        m_objPacket.Payload = new byte[1];
                                                        m_objPacket.Payload[0] = bTempForparsing[0];
                                                    }
                                                    else
                                                    {
                                                        bArray = createNetworkStatsEventsDataBytes(bTempForparsing, 1);
                                                        byte[] bSerial = createNetworkStatsEventsDataBytes(bTempForparsing, 0);

                                                        if (bSerial == null)
                                                            continue;

                                                        iSerial = BitConverter.ToInt32(bSerial, 0);

                                                        m_objPacket.Payload = new byte[bArray.Length];
                                                        bArray.CopyTo(m_objPacket.Payload, 0);

                                                        m_objPacket.NodeType = NodeType.BLACK_BOX;
                                                        m_objPacket.MessageType = MessageType.NETWORK_STATS_EVENTS_REPLY;

                                                        m_objPacket.SerialNo = iSerial.ToString();
                                                    }
                                                }
                                                else
                                                {
                                                    // Third and later frames are copied whole with
                                                    // SerialNo "0".
                                                    m_objPacket.Payload = new byte[bTempForparsing.Length];
                                                    bTempForparsing.CopyTo(m_objPacket.Payload, 0);

                                                    m_objPacket.NodeType = NodeType.BLACK_BOX;
                                                    m_objPacket.MessageType = MessageType.NETWORK_STATS_EVENTS_REPLY;

                                                    m_objPacket.SerialNo = iSerial.ToString();
                                                }
                                            }
                                            else
                                            {
                                                m_objPacket = m_objIProtocol.DecodeDiagnostic(bTempForparsing, m_enumNetworkStats);
                                            }
                                            break;
                                        case DiagnosticParsing.NETWORK_DIAGNOSTICS_LOG_PARSING:

                                            // Position again decides the layout: the first frame
                                            // is FORMAT, the second black-box data, the third and
                                            // later REMOTE_HOP_TABLE.
                                            NetworkSnapshotsPacketType m_enumSnapshotPacketType = GetSnapshotPacketType(lstwirelesspackets, bTempForparsing);
                                            m_objPacket = new WirelessPacket();

                                            if (m_enumSnapshotPacketType == NetworkSnapshotsPacketType.FORMAT)
                                            {
                                                m_objPacket = m_objIProtocol.DecodeDiagnostic(bTempForparsing, HistoryData.FORMAT);
                                            }
                                            else if (m_enumSnapshotPacketType == NetworkSnapshotsPacketType.BLACK_BOX_DATA)
                                            {
                                                // The frame must be longer than 12 bytes and exactly
                                                // 8 + byte 6 long. With byte 6 = 5, the frame has 13
                                                // bytes and the payload is the 6 bytes at indices 6
                                                // to 11, length byte included. Any other size
                                                // throws, and the catch around the frame drops it.
                                                if (bTempForparsing.Length > 12)
                                                {

                                                    // Node type comes from byte 1, and the message type
                                                    // is left UNDEFINED.
                                                    m_objPacket.NodeType = (NodeType)Convert.ToInt16(bTempForparsing[1]);
                                                    m_objPacket.MessageType = MessageType.UNDEFINED;

                                                    byte[] bSerial = createHistoryEventsDataBytes(bTempForparsing, 0);

                                                    if (bSerial == null)
                                                    {
                                                        throw new Exception("Invalid packet type");
                                                    }

                                                    int iSerialNo = 0;
                                                    iSerialNo = BitConverter.ToInt32(bSerial, 0);
                                                    m_objPacket.SerialNo = iSerialNo.ToString();

                                                    m_objPacket.Payload = new byte[bTempForparsing[6] + 1];
                                                    if (bTempForparsing.Length == 8 + bTempForparsing[6])
                                                    {
                                                        for (int iPos = 0; iPos < m_objPacket.Payload.Length; iPos++)
                                                        {
                                                            m_objPacket.Payload[iPos] = bTempForparsing[iPos + 6];
                                                        }
                                                    }
                                                    else
                                                    {
                                                        throw new Exception("Invalid packet");
                                                    }
                                                }
                                                else
                                                {
                                                    throw new Exception("Invalid packet");
                                                }
                                            }
                                            else if (m_enumSnapshotPacketType == NetworkSnapshotsPacketType.REMOTE_HOP_TABLE)
                                            {
                                                byte[] bArray = new byte[1];
                                                int iSerial = 0;
                                                //## for parsing the hop table received from remote nodes
                                                if (lstwirelesspackets.Count == 2)
                                                {
                                                    // The third frame is the hop table: header as above,
                                                    // payload from byte 7, or from byte 8 when byte 7 is
                                                    // 123. A 20-byte frame with that marker yields 20 −
                                                    // 7 − 1 = 12 payload bytes. Fourth and later frames
                                                    // carry the name list, copied whole.
                                                    m_objPacket.MessageType = MessageType.UNDEFINED;

                                                    m_objPacket.NodeType = (NodeType)Convert.ToInt16(bTempForparsing[1]);

                                                    byte[] bSerial = createHistoryEventsDataBytes(bTempForparsing, 0);

                                                    // A frame shorter than six bytes has no serial and
                                                    // is skipped.
                                                    if (bSerial == null)
                                                        continue;

                                                    iSerial = BitConverter.ToInt32(bSerial, 0);

                                                    m_objPacket.SerialNo = iSerial.ToString();

                                                    int i_Iterator = 0;

                                                    if (bTempForparsing[7] == 123)
                                                    {
                                                        //## for methods of hop
                                                        m_objPacket.Payload = new byte[bTempForparsing.Length - 7 - 1];
                                                        i_Iterator = 8;
                                                    }
                                                    else
                                                    {
                                                        m_objPacket.Payload = new byte[bTempForparsing.Length - 7];
                                                        i_Iterator = 7;
                                                    }

                                                    for (int iPos = i_Iterator; iPos < (bTempForparsing.Length); iPos++)
                                                    {
                                                        m_objPacket.Payload[iPos - i_Iterator] = bTempForparsing[iPos];
                                                    }
                                                }
                                                //## for parsing the name list of remote node
                                                else
                                                {
                                                    m_objPacket.Payload = new byte[bTempForparsing.Length];
                                                    bTempForparsing.CopyTo(m_objPacket.Payload, 0);

                                                    m_objPacket.NodeType = NodeType.BLACK_BOX;
                                                    m_objPacket.MessageType = MessageType.UNDEFINED;

                                                    m_objPacket.SerialNo = iSerial.ToString();
                                                }
                                            }
                                            break;
                                        // BLACK_BOX builds no packet: m_objPacket stays null, and
                                        // that null is still added to the list, one entry per
                                        // frame.
                                        case DiagnosticParsing.BLACK_BOX:
                                            break;
                                        case DiagnosticParsing.LIVE_EVENTS_LOG_PARSING:

                                            if (bTempForparsing != null)
                                            {
                                                // A first byte of 0x04 marks a live-event log frame,
                                                // which is kept whole. Three-byte frames are
                                                // skipped. Anything else is read as a returned
                                                // transmit packet, with serial from bytes 2 to 5 and
                                                // payload from byte 8.
                                                if (bTempForparsing[0] == 0x04)
                                                {
                                                    m_objPacket = new WirelessPacket();

                                                    m_objPacket.Payload = new byte[bTempForparsing.Length];
                                                    bTempForparsing.CopyTo(m_objPacket.Payload, 0);

                                                    m_objPacket.NodeType = NodeType.BLACK_BOX;
                                                    m_objPacket.MessageType = MessageType.LIVE_EVENT_LOG;
                                                }
                                                else if (bTempForparsing.Length == 3)
                                                {
                                                    // continue skips the frame and resumes the byte scan
                                                    // after its '}'.
                                                    continue;
                                                }
                                                else
                                                {
                                                    //## for transmit pkt to other nodes i.e. 0x4E(78)
                                                    m_objPacket = new WirelessPacket();

                                                    byte[] bByteFortimeStamp = createHistoryEventsDataBytes(bTempForparsing, 3);
                                                    byte[] bSerial = createHistoryEventsDataBytes(bTempForparsing, 4);

                                                    if (bSerial == null)
                                                        continue;

                                                    int iSerial = BitConverter.ToInt32(bSerial, 0);

                                                    m_objPacket.Payload = new byte[bByteFortimeStamp.Length];
                                                    bByteFortimeStamp.CopyTo(m_objPacket.Payload, 0);

                                                    m_objPacket.NodeType = NodeType.BLACK_BOX;
                                                    m_objPacket.MessageType = MessageType.TRANSMIT_PACKET_RETURN;

                                                    m_objPacket.SerialNo = iSerial.ToString();
                                                }
                                            }
                                            else
                                            {
                                                break;
                                            }

                                            break;
                                        case DiagnosticParsing.PRINT_HISTORY:
                                            m_objPacket = new WirelessPacket();
                                            // The first frame is kept whole as PRINT_HISTORY. Each
                                            // later frame carries the message type (byte 0), node
                                            // type (byte 1), serial (bytes 2 to 5) and payload
                                            // length (byte 6).
                                            if (lstwirelesspackets.Count == 0)
                                            {
                                                m_objPacket.Payload = new byte[bTempForparsing.Length];
                                                bTempForparsing.CopyTo(m_objPacket.Payload, 0);

                                                m_objPacket.MessageType = MessageType.PRINT_HISTORY;
                                            }
                                            else
                                            {
                                                int iPos = 0;

                                                m_objPacket.MessageType = (MessageType)Convert.ToInt32(bTempForparsing[iPos++]);
                                                m_objPacket.NodeType = (NodeType)Convert.ToInt32(bTempForparsing[iPos++]);

                                                byte[] bSerial = new byte[4];
                                                int iSerialNo = 0;
                                                iSerialNo = 0;

                                                for (int kp = 0; kp < bSerial.Length; kp++)
                                                {
                                                    bSerial[kp] = bTempForparsing[iPos++];
                                                }

                                                iSerialNo = BitConverter.ToInt32(bSerial, 0);

                                                m_objPacket.SerialNo = iSerialNo.ToString();

                                                int iPayloadLength = Convert.ToInt32(bTempForparsing[iPos++]);

                                                // iPayloadLength becomes the end offset: with the length
                                                // byte read at index 6, iPos is 7, so length 3 takes
                                                // bytes 7 to 9.
                                                iPayloadLength += iPos;

                                                m_objPacket.Payload = new byte[iPayloadLength - iPos];

                                                for (int ip = 0; iPos < iPayloadLength; iPos++, ip++)
                                                {
                                                    m_objPacket.Payload[ip] = bTempForparsing[iPos];
                                                }
                                            }
                                            break;
                                        case DiagnosticParsing.PRINT_SERIAL_NO://77
                                            m_objPacket = new WirelessPacket();
                                            // Same header layout as PRINT_HISTORY, but the payload
                                            // array is sized from the length byte directly. Byte 6
                                            // = 4 copies bytes 7 to 10, so such a frame needs at
                                            // least 11 bytes, or the copy throws and the frame is
                                            // dropped.
                                            if (lstwirelesspackets.Count == 0)
                                            {
                                                m_objPacket.Payload = new byte[bTempForparsing.Length];
                                                bTempForparsing.CopyTo(m_objPacket.Payload, 0);

                                                m_objPacket.MessageType = MessageType.PRINT_DEVICE_SERIAL_NO;
                                            }
                                            else
                                            {
                                                int iPos = 0;

                                                m_objPacket.MessageType = (MessageType)Convert.ToInt32(bTempForparsing[iPos++]);
                                                m_objPacket.NodeType = (NodeType)Convert.ToInt32(bTempForparsing[iPos++]);

                                                byte[] bSerial = new byte[4];
                                                int iSerialNo = 0;
                                                iSerialNo = 0;

                                                for (int kp = 0; kp < bSerial.Length; kp++)
                                                {
                                                    bSerial[kp] = bTempForparsing[iPos++];
                                                }

                                                iSerialNo = BitConverter.ToInt32(bSerial, 0);

                                                m_objPacket.SerialNo = iSerialNo.ToString();

                                                int iPayloadLength = Convert.ToInt32(bTempForparsing[iPos++]);

                                                m_objPacket.Payload = new byte[iPayloadLength];

                                                for (int ip = 0; ip < m_objPacket.Payload.Length; iPos++, ip++)
                                                {
                                                    m_objPacket.Payload[ip] = bTempForparsing[iPos];
                                                }
                                            }
                                            break;
                                        // The frame is kept whole as payload; message type, node
                                        // type and serial stay at their defaults.
                                        case DiagnosticParsing.PRINTDIAGNOSTICS:
                                        case DiagnosticParsing.PRINT_NETWORK_DIAGNOSTICS:
                                            m_objPacket = new WirelessPacket();

                                            m_objPacket.Payload = new byte[bTempForparsing.Length];
                                            bTempForparsing.CopyTo(m_objPacket.Payload, 0);
                                            break;
                                        case DiagnosticParsing.NODE_STATUS:
                                            {
                                                int iPos = 0;

                                                m_objPacket = new WirelessPacket();
                                                m_objPacket.MessageType = (MessageType)Convert.ToInt32(bTempForparsing[iPos++]);

                                                // Only ACK and NODE_STATUS_REPLY frames are kept;
                                                // other types are skipped by continuing the byte
                                                // scan.
                                                if (m_objPacket.MessageType != MessageType.ACK && m_objPacket.MessageType != MessageType.NODE_STATUS_REPLY)
                                                    continue;

                                                m_objPacket.NodeType = (NodeType)Convert.ToInt32(bTempForparsing[iPos++]);

                                                byte[] bSerial = new byte[4];

                                                for (int kp = 0; kp < bSerial.Length; kp++)
                                                {
                                                    bSerial[kp] = bTempForparsing[iPos++];
                                                }

                                                int iSerialNo = BitConverter.ToInt32(bSerial, 0);
                                                m_objPacket.SerialNo = iSerialNo.ToString();

                                                // Byte 6, the length byte, is skipped, and the
                                                // payload is every remaining byte: a 10-byte frame
                                                // gives 3 payload bytes, indices 7 to 9.
                                                iPos++;

                                                m_objPacket.Payload = new byte[bTempForparsing.Length - iPos];

                                                for (int ip = 0; ip < m_objPacket.Payload.Length; ip++)
                                                {
                                                    m_objPacket.Payload[ip] = bTempForparsing[iPos++];
                                                }
                                            }
                                            break;
                                        case DiagnosticParsing.TRANSMIT_PACKET_RETURN:
                                            {
                                                int iPos = 0;

                                                m_objPacket = new WirelessPacket();
                                                m_objPacket.MessageType = (MessageType)Convert.ToInt32(bTempForparsing[iPos++]);

                                                // Only ACK frames are kept; the layout after that
                                                // matches NODE_STATUS.
                                                if (m_objPacket.MessageType != MessageType.ACK)
                                                    continue;

                                                m_objPacket.NodeType = (NodeType)Convert.ToInt32(bTempForparsing[iPos++]);

                                                byte[] bSerial = new byte[4];

                                                for (int kp = 0; kp < bSerial.Length; kp++)
                                                {
                                                    bSerial[kp] = bTempForparsing[iPos++];
                                                }

                                                int iSerialNo = BitConverter.ToInt32(bSerial, 0);
                                                m_objPacket.SerialNo = iSerialNo.ToString();

                                                iPos++;

                                                m_objPacket.Payload = new byte[bTempForparsing.Length - iPos];

                                                for (int ip = 0; ip < m_objPacket.Payload.Length; ip++)
                                                {
                                                    m_objPacket.Payload[ip] = bTempForparsing[iPos++];
                                                }
                                            }
                                            break;
                                        case DiagnosticParsing.DNP:
                                            break;
                                    }

                                    // Only DIAGNOSTICS frames are checked here. A failing frame is
                                    // not added; the break leaves the switch on iLength, so the
                                    // scan continues with the next byte.
                                    if (bCheckForCrc)
                                    {
                                        iResult = checkCRC(bTempForparsing, 1, dRequest);
                                        if (iResult == 0)
                                        {
                                            lstwirelesspackets.Add(m_objPacket);
                                        }
                                        else
                                        {
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        lstwirelesspackets.Add(m_objPacket);
                                    }

                                    break;
                            }// end of switch
                        }
                        catch (Exception)
                        {
                        }
                    }
                }

                #endregion
            }
            catch (Exception)
            {
                // Null comes only from an exception outside the frame loop; PhyLayer_DataReceived
                // and the six-argument SendPacket test for it.
                return null;
            }
            return lstwirelesspackets;
        }

        ///<summary>
        /// does a crc for the data which is passed as arg
        ///</summary>
        /// <param name="data">data byte array to be check for crc</param>
        /// <param name="crclength">no of bytes in crc</param>
        /// <param name="request">the diagnostic type need to be specified</param>
        private int checkCRC(byte[] data, int crclength, DiagnosticParsing request)
        {
            // iTimeCheck allows one recomputation after a mismatch, so a check fails only if it
            // mismatches twice. The modes that sleep 4 s therefore spend 8 s on a failing
            // response.
            int iTimeCheck = 0;
            byte[] bCRC = null;
            while (true)
            {
                bCRC = null;
                try
                {
                    // BLACK_BOX passes without any check, even for a null array.
                    if (request == DiagnosticParsing.BLACK_BOX)
                        return 0;

                    int iStart = 0;
                    bool bIsLogging = false;
                    int iEnd = 0;

                    // The switch sets the XOR range [iStart, iEnd), and the expected checksum byte
                    // is the one at iEnd. Modes without a case keep both at 0 and fail the
                    // empty-range test below.
                    switch (request)
                    {
                        case DiagnosticParsing.DIAGNOSTICS:

                            iStart = 0;
                            // DIAGNOSTICS covers every byte except the last, which holds the
                            // checksum.
                            iEnd = data.Length - 1;
                            break;
                        case DiagnosticParsing.HISTORY_DETAILS:

                            // Bytes 0 to 5 are excluded, and the checksum sits four bytes from the
                            // end, with three bytes after it.
                            iStart = 6;
                            iEnd = data.Length - 4;
                            // Four seconds of sleep on each pass, including the retry.
                            Thread.Sleep(4000);

                            break;
                        case DiagnosticParsing.BLACK_BOX:
                            break;
                        case DiagnosticParsing.PRINT_HISTORY:
                            iStart = 6;
                            iEnd = data.Length - 4;
                            break;
                        case DiagnosticParsing.NETWORK_DIAGNOSTICS_LOG_PARSING:

                            // Keeps only the bytes after the first 0x7b that is followed by 0x45
                            // and is not among the last two bytes; the 0x45 is kept, the 0x7b
                            // dropped. If no such pair occurs, the filtered array is empty and the
                            // length test below lets it pass with 0.
                            iStart = 0;
                            List<byte> lst = new List<byte>();
                            for (int i = 0; i < data.Length; i++)
                            {
                                if (!bIsLogging && Convert.ToInt32(data[i]) == 0x7b)
                                {
                                    if ((i + 1) < (data.Length - 1) && Convert.ToInt32(data[i + 1]) == 0x45)
                                        bIsLogging = true;
                                    continue;
                                }

                                if (bIsLogging)
                                    lst.Add(data[i]);
                            }

                            data = new byte[lst.Count];
                            data = lst.ToArray();

                            iEnd = data.Length - 4;
                            Thread.Sleep(4000);

                            break;
                        case DiagnosticParsing.NETWORK_DIAGNOSTICS:

                            iStart = 6;
                            iEnd = data.Length - 4;
                            Thread.Sleep(4000);

                            break;
                        case DiagnosticParsing.PRINT_SERIAL_NO:
                            iStart = 6;
                            iEnd = data.Length - 4;
                            break;
                        case DiagnosticParsing.TRANSMIT_PACKET_RETURN:
                            iStart = 6;
                            iEnd = data.Length - 4;
                            break;
                    }

                    // Arrays of crclength + 1 bytes or fewer (two bytes for crclength 1) are not
                    // checked and return 0; crclength is used only in this length test.
                    if (data != null && (data.Length - crclength) > 1)
                    {
                        byte crc = 0; //initial crc value

                        // An empty or inverted range fails with -1. For example, a 10-byte
                        // PRINT_SERIAL_NO response gives iStart 6 and iEnd 6.
                        if (iEnd > iStart)
                            bCRC = new byte[(iEnd - iStart)];
                        else
                            return -1;

                        int k = 0;
                        for (; iStart < iEnd; iStart++)
                        {
                            // Example: the bytes 0x10, 0x22 and 0x03 XOR to 0x31, so the byte at
                            // iEnd must be 0x31.
                            crc ^= data[iStart];  //calculated crc value
                            bCRC[k] = data[iStart];
                            k++;
                        }

                        // After the loop, iStart equals iEnd, so this reads the checksum byte just
                        // past the range.
                        if (data[iStart] != crc)
                        {
                            if (iTimeCheck == 0)
                            {
                                iTimeCheck++;
                                continue;
                            }

                            return -1;
                        }
                    }
                }
                catch
                {
                    // Any exception, including a null array or an index past the end, fails the
                    // check.
                    return -1;
                }

                return 0;
            }
        }

        private void LogToFile(string str)
        {
            TextWriter sw = new StreamWriter("D:\\BytesLog.txt", true);

            sw.WriteLine(str);
            sw.Close();
        }

        private void DNPLog(string str)
        {
            TextWriter sw = new StreamWriter("D:\\DNPLogs\\Snapshots.txt", true);

            sw.WriteLine(str);
            sw.Close();

        }

        private string GetStringFromBytesArray(byte[] bytearr)
        {
            if (bytearr != null)
            {
                string str = string.Empty;

                for (int k = 0; k < bytearr.Length; k++)
                {
                    str = str + bytearr[k] + "\n";
                }

                return str;
            }
            return string.Empty;
        }

        /// <summary>
        /// for setting enumeration for network snapshots log parsing
        /// </summary>
        /// <param name="lst"></param>
        /// <returns></returns>
        private NetworkSnapshotsPacketType GetSnapshotPacketType(List<WirelessPacket> lst, byte[] bTempForparsing)
        {
            // Chooses the snapshot layout by how many packets were already parsed: none gives
            // FORMAT, one gives BLACK_BOX_DATA, two or more give REMOTE_HOP_TABLE. A null list or
            // an empty frame gives NONE.
            NetworkSnapshotsPacketType m_enumHistory = NetworkSnapshotsPacketType.NONE;

            if (lst != null && bTempForparsing != null && bTempForparsing.Length > 0)
            {
                if (lst.Count == 0)
                {
                    m_enumHistory = NetworkSnapshotsPacketType.FORMAT;
                }
                else
                    if (lst.Count == 1)
                    {
                        m_enumHistory = NetworkSnapshotsPacketType.BLACK_BOX_DATA;
                    }
                    else
                    {
                        m_enumHistory = NetworkSnapshotsPacketType.REMOTE_HOP_TABLE;
                    }
            }
            return m_enumHistory;
        }

        /// <summary>
        /// for setting enumeration for black_box data and snapshots log parsing
        /// </summary>
        /// <param name="lst"></param>
        /// <returns></returns>
        private HistoryData setEnumForHistoryParsing(List<WirelessPacket> lst)
        {
            // The first frame is FORMAT and every later one BLACK_BOX_DATA; a null list throws.
            HistoryData m_enumHistory = HistoryData.FORMAT;
            if (lst.Count == 0)
            {
                m_enumHistory = HistoryData.FORMAT;
            }
            else
            {
                m_enumHistory = HistoryData.BLACK_BOX_DATA;
            }

            return m_enumHistory;
        }

        /// <summary>
        /// for setting enumeration for snapshots live log parsing
        /// </summary>
        /// <param name="lst"></param>
        /// <returns></returns>
        private LiveEventsData setEnumForLiveEventsParsing(List<WirelessPacket> lst)
        {
            LiveEventsData m_enumLiveEvents = LiveEventsData.EVENTS;

            if (lst.Count == 0)
            {
                m_enumLiveEvents = LiveEventsData.EVENTS;
            }
            else
            {
                m_enumLiveEvents = LiveEventsData.SNAPSHOTS;
            }

            return m_enumLiveEvents;
        }

        /// <summary>
        /// create bytes array with history black_box data
        /// </summary>
        /// <param name="bArray">byte array to be parsed</param>
        /// <param name="iConvertor">for setting different from 55 forst element</param>
        /// <returns></returns>
        private byte[] createHistoryEventsDataBytes(byte[] bArray, int iConvertor)
        {
            // Selectors 0 and 4 both return bytes 2 to 5 (the serial); selectors 1, 2 and 3 all
            // return bytes 8 to the end, so a 12-byte frame yields 4 bytes. Any other selector, or
            // a frame too short for the request, returns null.
            try
            {
                if (iConvertor == 0)
                {
                    int j = 2;
                    byte[] bSerialNo = new byte[4];

                    for (int i = 0; i < 4; i++)
                    {
                        bSerialNo[i] = bArray[j];
                        j++;
                    }
                    return bSerialNo;
                }
                else if (iConvertor == 1)
                {
                    byte[] bEventData = new byte[bArray.Length - 8];
                    for (int i = 8, k = 0; i < bArray.Length; )
                    {
                        bEventData[k] = bArray[i];
                        i++; k++;
                    }
                    return bEventData;
                }
                else if (iConvertor == 2)
                {
                    byte[] bEventData = new byte[bArray.Length - 8];
                    for (int i = 8, k = 0; i < bArray.Length; )
                    {
                        bEventData[k] = bArray[i];
                        i++; k++;
                    }
                    return bEventData;
                }
                else if (iConvertor == 3)
                {
                    byte[] bTimeStamp;
                    bTimeStamp = new byte[bArray.Length - 8];
                    for (int i = 8, j = 0; i < bArray.Length; )
                    {
                        bTimeStamp[j] = bArray[i];
                        i++; j++;
                    }
                    return bTimeStamp;
                }
                else if (iConvertor == 4)
                {
                    int j = 2;
                    byte[] bSerialNo = new byte[4];

                    for (int i = 0; i < 4; i++)
                    {
                        bSerialNo[i] = bArray[j];
                        j++;
                    }
                    return bSerialNo;
                }
                return null;
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// create bytes array with Network stats snapshots data
        /// </summary>
        /// <param name="bArray">byte array to be parsed</param>
        /// <param name="iConvertor">for setting different from 0x55 forst element</param>
        /// <returns></returns>
        private byte[] createNetworkStatsEventsDataBytes(byte[] bArray, int iConvertor)
        {
            // Selector 0 returns bytes 2 to 5, and selector 1 returns bytes 7 to the end, one byte
            // more than the history helper. Other selectors and short frames give null.
            try
            {

                if (iConvertor == 0)
                {
                    int j = 2;
                    byte[] bSerialNo = new byte[4];

                    for (int i = 0; i < 4; i++)
                    {
                        bSerialNo[i] = bArray[j];
                        j++;
                    }
                    return bSerialNo;
                }
                else if (iConvertor == 1)
                {
                    byte[] bEventData = new byte[bArray.Length - 7];
                    for (int i = 7, k = 0; i < bArray.Length; )
                    {
                        bEventData[k] = bArray[i];
                        i++; k++;
                    }
                    return bEventData;
                }

                return null;
            }
            catch (Exception exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Receives the data through serial port
        /// </summary>
        /// <returns>EResult</returns>
        public EResult ReceiveData()
        {
            // Returns E_NODATA without reading when the state is not Idle. Listening blocks other
            // Idle-gated calls while the reads run.
            EResult enmResult = EResult.E_NODATA;

            try
            {
                int retry = 0;
                int invalidResponse = 0;
                int timeout = 0;

                if (m_enmCommState == CommState.Idle)
                {
                    m_enmCommState = CommState.Listening;

                    // With m_iRetryLimit at 3 and the test <=, up to four failed reads are made.
                    // Empty frames, non-timeout exceptions, undecodable or UNKNOWN packets and
                    // timeouts all draw on the same budget.
                    while ((retry + invalidResponse + timeout) <= m_iRetryLimit)
                    {
                        try
                        {
                            byte[] bPacket;
                            enmResult = m_objIPhyLayer.ReceiveFrame(out bPacket);

                            if (bPacket == null || bPacket.Length == 0)
                            {
                                invalidResponse++;
                                continue;
                            }

                            WirelessPacket packet = m_objIProtocol.Decode(bPacket);

                            if (packet == null || packet.MessageType == MessageType.UNKNOWN)
                            {
                                retry++;
                                continue;
                            }

                            // Only this overload raises DataReceived, and it does so on the
                            // caller's thread before returning OK.
                            RaiseDataReceivedEvent(packet);
                            enmResult = EResult.OK;

                            break;
                        }
                        catch (TimeoutException)
                        {
                            timeout++;
                        }
                        catch (Exception)
                        {
                            invalidResponse++;
                        }

                    }
                    m_enmCommState = CommState.Idle;
                }
            }
            catch (Exception ex)
            {
                m_enmCommState = CommState.Idle;
                enmResult = EResult.E_EXCEPTION;
                RaiseErrorOccuredEvent(ex);
            }
            return enmResult;
        }

        /// <summary>
        /// Receives the data through serial port
        /// </summary>
        /// <returns>EResult</returns>
        public EResult ReceiveData(out WirelessPacket packet)
        {
            EResult enmResult = EResult.E_NODATA;
            packet = null;
            try
            {
                int retry = 0;
                int invalidResponse = 0;
                int timeout = 0;

                if (m_enmCommState == CommState.Idle)
                {
                    m_enmCommState = CommState.Listening;

                    // Strict < here: at most three failed reads before giving up, one fewer than
                    // ReceiveData().
                    while ((retry + invalidResponse + timeout) < m_iRetryLimit)
                    {
                        try
                        {
                            byte[] bPacket;
                            enmResult = m_objIPhyLayer.ReceiveFrame(out bPacket);

                            if (bPacket == null || bPacket.Length == 0)
                            {
                                invalidResponse++;
                                continue;
                            }

                            // packet keeps the last decoded value even when it was UNKNOWN and the
                            // loop goes on, so callers must check the result first.
                            packet = m_objIProtocol.Decode(bPacket);

                            if (packet == null || packet.MessageType == MessageType.UNKNOWN || packet == null)
                            {
                                retry++;
                                continue;
                            }
                            // Returns the packet without raising DataReceived; CheckAck, OpenPort
                            // and the scan listener interpret it themselves.
                            enmResult = EResult.OK;
                            break;
                        }
                        catch (TimeoutException)
                        {
                            timeout++;
                        }
                        catch (Exception)
                        {
                            invalidResponse++;
                        }

                    }
                    m_enmCommState = CommState.Idle;
                }
            }
            catch (Exception ex)
            {
                m_enmCommState = CommState.Idle;
                enmResult = EResult.E_EXCEPTION;
                RaiseErrorOccuredEvent(ex);
            }
            return enmResult;
        }

        /// <summary>
        /// Sends the scan nodes command and starts a thread for collecting the replies of the nodes
        /// </summary>
        /// <returns>EResult</returns>
        public EResult StartNodeScan()
        {
            // Outside Idle, nothing is sent and E_UNKNOWN is returned.
            EResult enmResult = EResult.E_UNKNOWN;

            if (m_enmCommState == CommState.Idle)
            {
                try
                {
                    WirelessPacket packet = new WirelessPacket();

                    // The scan request goes out as UNDEFINED, not SCAN_NODES, so SendPacket
                    // applies its two-second wait and requires an ACK before the listener starts.
                    packet.MessageType = MessageType.UNDEFINED;
                    packet.NodeType = NodeType.REPEATER;

                    enmResult = SendPacket(packet);

                    if (enmResult == EResult.OK)
                    {
                        m_thdScanListener = new Thread(new ThreadStart(ScanListnerMethod));
                        // Cultures are copied from the caller so that culture-dependent formatting
                        // on the listener thread matches it.
                        m_thdScanListener.CurrentCulture = Thread.CurrentThread.CurrentCulture;
                        m_thdScanListener.CurrentUICulture = Thread.CurrentThread.CurrentUICulture;

                        // As a background thread, the listener does not keep the process alive.
                        m_thdScanListener.IsBackground = true;
                        m_thdScanListener.Start();
                    }
                }
                catch (Exception ex)
                {
                    m_enmCommState = CommState.Idle;
                    enmResult = EResult.E_EXCEPTION;
                    RaiseErrorOccuredEvent(ex);
                }
            }
            return enmResult;
        }

        /// <summary>
        /// Listener to get the node replies
        /// </summary>
        public void ScanListnerMethod()
        {
            try
            {
                // The state stays Scanning for the 32-second sleep; during that time SendPacket,
                // ReceiveData and StartNodeScan refuse to act because the state is not Idle.
                m_enmCommState = CommState.Scanning;

                Thread.Sleep(32000);

                m_enmCommState = CommState.Idle;

                WirelessPacket packet = null;

                // A single ReceiveData(out) call, up to three frame reads, collects the scan
                // result after the wait.
                EResult enmResult = ReceiveData(out packet);

                m_enmCommState = CommState.Idle;
                // An OK reply with an empty payload raises "no devices" and is then still passed
                // on as data. A null payload is treated like an empty one.
                if (enmResult == EResult.OK && (packet.Payload == null || packet.Payload.Length == 0))
                {
                    RaiseErrorOccuredEvent(CommStrings.E_NO_DEVICES_FOUND);
                }
                if (enmResult == EResult.OK && packet != null)
                {
                    RaiseDataReceivedEvent(packet);
                }
                else
                {
                    RaiseErrorOccuredEvent(CommStrings.E_FAILED_TO_SCAN);
                }
            }

            finally
            {
                // Idle is restored even if raising an event throws.
                m_enmCommState = CommState.Idle;
            }

        }

        /// <summary>
        /// Checks authentication of a node
        /// </summary>
        /// <param name="node">Wireless node object</param>
        /// <returns>Boolean</returns>
        public bool IsNodeAuthenticated(WirelessNode node)
        {
            bool bIsAuthenticated = false;

            try
            {
                // Matching relies on WirelessNode.Equals. A null node throws inside the loop, and
                // the catch returns false.
                foreach (WirelessNode objNode in m_lstAuthenticatedNodes)
                {
                    if (node.Equals(objNode))
                    {
                        bIsAuthenticated = true;
                        break;
                    }
                }
            }
            catch
            {
            }
            return bIsAuthenticated;
        }

        #endregion

        #region Raise Events

        /// <summary>
        /// Raises error occured event
        /// </summary>
        /// <param name="ex">Exception</param>
        private void RaiseErrorOccuredEvent(Exception ex)
        {
            // Handlers run synchronously on the thread that hit the error: the caller's thread,
            // the scan listener's or a timer thread.
            if (m_hdrCommErrorEventHandler != null)
            {
                m_hdrCommErrorEventHandler(this, new CommErrorEventArgs(this, ex));
            }
        }

        /// <summary>
        /// Raises error occured event
        /// </summary>
        /// <param name="message">Message</param>
        private void RaiseErrorOccuredEvent(string message)
        {
            if (m_hdrCommErrorEventHandler != null)
            {
                m_hdrCommErrorEventHandler(this, new CommErrorEventArgs(this, message));
            }
        }

        /// <summary>
        /// Raises data received event
        /// </summary>
        /// <param name="packet">Wireless Packet</param>
        private void RaiseDataReceivedEvent(WirelessPacket packet)
        {
            if (m_hdrDataReceivedEventHandler != null)
            {
                m_hdrDataReceivedEventHandler(this, new DataReceivedEventArgs(packet));
            }
        }

        /// <summary>
        /// Raises data received event
        /// LIVE EVENTS METHOD
        /// </summary>
        /// <param name="packetList">Wireless Packets</param>
        private void RaiseLiveEventsDataReceivedEvent(List<WirelessPacket> packetList)
        {
            if (m_hdrLiveEventsDataReceivedEventHandler != null)
            {
                m_hdrLiveEventsDataReceivedEventHandler(this, new LiveEventsDataReceivedEventArgs(packetList));
            }
        }

        /// <summary>
        /// Raises Node status changed event
        /// </summary>
        /// <param name="node">Wireless node object</param>
        /// <param name="status">Object of NodeStatus</param>
        private void RaiseNodeStatusChangeEvent(WirelessNode node, NodeStatus status)
        {
            if (m_hdrNodeStatusEventHandler != null)
            {
                bool bMonitorContains = LiveMonitorListContains(node);
                NodeStatusEventArgs args = new NodeStatusEventArgs(node, status, bMonitorContains);
                m_hdrNodeStatusEventHandler(this, args);

                if (bMonitorContains && args.IsStopLiveMonitor)
                {
                    NodeLiveStatus(false, node);
                }
            }
        }

        /// <summary>
        /// Checks whether wirelessnode is in live monitor nodeserial no's collection or not
        /// </summary>
        /// <param name="wirelessnode">WirelessNode object</param>
        /// <returns>Boolean</returns>
        private bool LiveMonitorListContains(WirelessNode wirelessnode)
        {
            bool blnFlag = false;

            foreach (WirelessNode monitoredNode in m_lstLiveMonitorNodeSerialNos)
            {
                if (wirelessnode.Equals(monitoredNode))
                {
                    blnFlag = true;
                    break;
                }
            }

            return blnFlag;
        }

        #endregion Raise Events

        /// <summary>
        /// Checks the Ack response from remote node
        /// </summary>
        /// <returns>EResult</returns>
        private EResult CheckAck()
        {
            // ACK maps to OK, NAK to E_NODE_REJECTED, any other decoded type to
            // E_CONNECTION_NOT_SUPPORTED, and no reply at all to E_NODE_REJECTED.
            EResult enmResult = EResult.E_UNKNOWN;
            try
            {
                WirelessPacket packet = null;
                // Needs the Idle state that the callers restore beforehand; otherwise ReceiveData
                // returns E_NODATA and the send is reported as rejected.
                enmResult = ReceiveData(out packet);

                if (enmResult == EResult.OK && packet != null) //## From Other node
                {
                    if (packet.MessageType == MessageType.ACK)
                    {
                        enmResult = EResult.OK;
                    }
                    else if (packet.MessageType == MessageType.NAK)
                    {
                        enmResult = EResult.E_NODE_REJECTED;
                    }
                    else
                    {
                        enmResult = EResult.E_CONNECTION_NOT_SUPPORTED;
                    }
                }
                else
                {
                    enmResult = EResult.E_NODE_REJECTED;
                }
            }
            catch
            {
            }
            return enmResult;
        }

        /// <summary>
        /// Handler for the physical layer's DataReceived. When live events are active, it takes the
        /// bytes gathered in the static SerialCommLayer.lstLiveEventsByt, parses them as
        /// LIVE_EVENTS_LOG_PARSING and raises LiveEventsDataReceived with the resulting packets.
        /// The event argument is not read.
        /// </summary>
        void PhyLayer_DataReceived(object sender, DataReceivedEventArgs e)
        {
            try
            {
                if (SerialCommLayer.IsLiveEventsActive)
                {
                    if (SerialCommLayer.lstLiveEventsByt != null)
                    {
                        if (SerialCommLayer.lstLiveEventsByt.Count > 0)
                        {
                            DiagnosticParsing dRequest = DiagnosticParsing.LIVE_EVENTS_LOG_PARSING;

                            // The buffer is copied and the static field set to null before
                            // parsing, so bytes gathered afterwards belong to the next batch.
                            byte[] bData = new byte[SerialCommLayer.lstLiveEventsByt.Count];
                            SerialCommLayer.lstLiveEventsByt.ToArray().CopyTo(bData, 0);

                            SerialCommLayer.lstLiveEventsByt = null;

                            // LIVE_EVENTS_LOG_PARSING skips the whole-response checksum, so frames
                            // are cut out and classified directly.
                            List<WirelessPacket> lstwirelesspackets = parseOnePacketData(bData, dRequest);

                            if (lstwirelesspackets != null)
                            {
                                // Null or empty results raise nothing.
                                if (lstwirelesspackets.Count > 0)
                                    RaiseLiveEventsDataReceivedEvent(lstwirelesspackets);
                            }
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                // A parsing failure forces Idle whatever the current state, then reports the
                // exception.
                m_enmCommState = CommState.Idle;

                RaiseErrorOccuredEvent(exception);
            }
        }

        /// <summary>
        /// Sets Idle unconditionally and opens the layer's port directly. Unlike OpenPort, there is
        /// no port search, no SCAN_NODES probe and no connectivity event.
        /// </summary>
        public EResult openCon()
        {
            m_enmCommState = CommState.Idle;

            return m_objIPhyLayer.openPort();
        }

        #region History Reports

        /// <summary>
        /// Sends the reports to the device and get true if sendframe is okay 
        /// </summary>
        /// <param name="packet">Packet to send</param>
        /// <returns>EResult</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public EResult SendProfile(WirelessPacket packet, int iReadTimer, int iTimeout, int iRetryCount)
        {
            // The exchange opens the port through OpenPort's probe, sends the encoded packet
            // straight to the layer, waits on readResponseFromCommPort and judges the raw bytes.
            // The finally closes the port whatever happened.
            EResult enmResult = EResult.E_UNKNOWN;
            bool bIsEventLogList = false;

            try
            {
                if (OpenPort() == EResult.OK)
                {
                    m_objIPhyLayer.DetachSerialDataReceivedEventHandler();

                    // Set right after detaching, so the finally reattaches only what this call
                    // detached.
                    bIsEventLogList = true;

                    byte[] bSendBuffer = m_objIProtocol.Encode(packet);

                    enmResult = m_objIPhyLayer.SendFrame(bSendBuffer);

                    if (enmResult == EResult.OK)
                    {
                        m_enmCommState = CommState.Idle;

                        bool bIsPacketReceived = m_objIPhyLayer.readResponseFromCommPort(bSendBuffer, iReadTimer, iTimeout, iRetryCount);

                        if (bIsPacketReceived)
                        {
                            // Waits two more seconds before byteResponse is read; at least seven
                            // bytes are needed for index 6.
                            Thread.Sleep(2000);
                            if (m_objIPhyLayer != null && m_objIPhyLayer.byteResponse != null && m_objIPhyLayer.byteResponse.Length > 6)
                            {
                                // CONFIGURATION_REPLY is accepted at byte 6 or at byte 2, so
                                // either position in the raw response counts.
                                MessageType m_MessageType = (MessageType)m_objIPhyLayer.byteResponse[6];
                                MessageType m_MessageType2 = (MessageType)m_objIPhyLayer.byteResponse[2];

                                //## Supports only new firmwares
                                if (m_MessageType == MessageType.CONFIGURATION_REPLY || m_MessageType2 == MessageType.CONFIGURATION_REPLY)
                                {
                                    enmResult = EResult.OK;
                                }
                                else
                                {
                                    enmResult = EResult.E_FAIL;
                                }

                            }
                            else
                            {
                                enmResult = EResult.E_NODATA;
                            }
                        }
                        else
                        {
                            enmResult = EResult.E_NODATA;
                        }
                    }
                    else
                    {
                        // A failed SendFrame is reported as E_NODE_REJECTED, not as a port error.
                        enmResult = EResult.E_NODE_REJECTED;
                    }
                }
                else
                {
                    enmResult = EResult.E_CANNOT_OPEN_PORT;
                }
            }
            catch (Exception ex)
            {
                // Exceptions become E_FAIL with no error event.
                enmResult = EResult.E_FAIL;
            }
            finally
            {
                ClosePort();

                if (bIsEventLogList)
                {
                    m_objIPhyLayer.AttachSerialDataReceivedEventHandler();
                }
            }
            return enmResult;
        }

        /// <summary>
        /// bFlag is not used; the call signals the layer's exit flag and throws if DisposePhyLayer
        /// has dropped the layer. UserCancelled is the null-checked way to do the same.
        /// </summary>
        public void setExitFlagPhLayer(bool bFlag)
        {
            m_objIPhyLayer.setExitFlag();
        }

        /// <summary>
        /// Sends the reports to the device and get true if sendframe is okay 
        /// </summary>
        /// <param name="packet">Packet to send</param>
        /// <returns>EResult</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public EResult RetrieveProfile(WirelessPacket packet, int iReadTimer, int iTimeout, int iRetryCount, out WirelessPacket m_objPacket)
        {
            // Same open, send and wait sequence as SendProfile. On success, the reply is cut out
            // of the raw response and decoded into m_objPacket, which stays null on every failure.
            EResult enmResult = EResult.E_UNKNOWN;
            bool bIsProfileRetrive = false;
            m_objPacket = null;

            try
            {
                if (OpenPort() == EResult.OK)
                {
                    m_objIPhyLayer.DetachSerialDataReceivedEventHandler();
                    bIsProfileRetrive = true;

                    byte[] bSendBuffer = m_objIProtocol.Encode(packet);

                    enmResult = m_objIPhyLayer.SendFrame(bSendBuffer);

                    if (enmResult == EResult.OK)
                    {
                        m_enmCommState = CommState.Idle;

                        bool bIsPacketReceived = m_objIPhyLayer.readResponseFromCommPort(bSendBuffer, iReadTimer, iTimeout, iRetryCount);

                        if (bIsPacketReceived)
                        {
                            Thread.Sleep(2000);
                            if (m_objIPhyLayer != null && m_objIPhyLayer.byteResponse != null && m_objIPhyLayer.byteResponse.Length > 6)
                            {
                                MessageType m_MessageType = (MessageType)m_objIPhyLayer.byteResponse[6];

                                // Only RETRIEVE_CONFIGURATION_REPLY at byte 6 is accepted.
                                if (m_MessageType == MessageType.RETRIEVE_CONFIGURATION_REPLY)
                                {
                                    //## removing the r/2 and r/3 escape sequence characters along with starting and end delimeters.
                                    int iValidResponseLength = m_objIPhyLayer.byteResponse.Length - 7;

                                    // A 30-byte response gives 23 bytes, indices 5 to 27: five
                                    // leading and two trailing bytes are dropped before
                                    // RemovePacketDelimeters.
                                    byte[] bValidResponse = new byte[iValidResponseLength];

                                    int iIterator = 0;

                                    for (int iStartDelimeter = 5, iEndDelimeter = iValidResponseLength + 5; iStartDelimeter < iEndDelimeter; )
                                    {
                                        bValidResponse[iIterator++] = m_objIPhyLayer.byteResponse[iStartDelimeter++];
                                    }
                                    bValidResponse = m_objIPhyLayer.RemovePacketDelimeters(bValidResponse);

                                    // A null decode is E_FAIL; otherwise the result is OK.
                                    m_objPacket = m_objIProtocol.Decode(bValidResponse);
                                    if (m_objPacket == null)
                                        enmResult = EResult.E_FAIL;
                                    else
                                        enmResult = EResult.OK;
                                }
                                else
                                {
                                    enmResult = EResult.E_FAIL;
                                }
                            }
                            else
                            {
                                enmResult = EResult.E_NODATA;
                            }
                        }
                        else
                        {
                            enmResult = EResult.E_NODATA;
                        }
                    }
                    else
                    {
                        enmResult = EResult.E_NODE_REJECTED;
                    }
                }
                else
                {
                    enmResult = EResult.E_CANNOT_OPEN_PORT;
                }
            }
            catch (Exception ex)
            {
                enmResult = EResult.E_FAIL;
            }
            finally
            {
                ClosePort();

                if (bIsProfileRetrive)
                {
                    m_objIPhyLayer.AttachSerialDataReceivedEventHandler();
                }
            }
            return enmResult;
        }

        /// <summary>
        /// Sends the reports to the device and get true if sendframe is okay 
        /// </summary>
        /// <param name="packet">Packet to send</param>
        /// <returns>EResult</returns>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public EResult ResetDevice(WirelessPacket packet, int iReadTimer, int iTimeout, int iRetryCount)
        {
            // Same sequence as SendProfile; success needs DEVICE_RESET_REPLY at byte 6 of the raw
            // response.
            EResult enmResult = EResult.E_UNKNOWN;
            bool bIsProfileRetrive = false;

            try
            {
                if (OpenPort() == EResult.OK)
                {
                    m_objIPhyLayer.DetachSerialDataReceivedEventHandler();
                    bIsProfileRetrive = true;

                    byte[] bSendBuffer = m_objIProtocol.Encode(packet);

                    enmResult = m_objIPhyLayer.SendFrame(bSendBuffer);

                    if (enmResult == EResult.OK)
                    {
                        m_enmCommState = CommState.Idle;

                        bool bIsPacketReceived = m_objIPhyLayer.readResponseFromCommPort(bSendBuffer, iReadTimer, iTimeout, iRetryCount);

                        if (bIsPacketReceived)
                        {
                            Thread.Sleep(2000);
                            if (m_objIPhyLayer != null && m_objIPhyLayer.byteResponse != null && m_objIPhyLayer.byteResponse.Length > 6)
                            {
                                MessageType m_MessageType = (MessageType)m_objIPhyLayer.byteResponse[6];

                                if (m_MessageType == MessageType.DEVICE_RESET_REPLY)
                                {
                                    enmResult = EResult.OK;
                                }
                                else
                                {
                                    enmResult = EResult.E_FAIL;
                                }
                            }
                            else
                            {
                                enmResult = EResult.E_NODATA;
                            }
                        }
                        else
                        {
                            enmResult = EResult.E_NODATA;
                        }
                    }
                    else
                    {
                        enmResult = EResult.E_NODE_REJECTED;
                    }
                }
                else
                {
                    enmResult = EResult.E_CANNOT_OPEN_PORT;
                }
            }
            catch (Exception ex)
            {
                enmResult = EResult.E_FAIL;
            }
            finally
            {
                ClosePort();

                if (bIsProfileRetrive)
                {
                    m_objIPhyLayer.AttachSerialDataReceivedEventHandler();
                }
            }
            return enmResult;
        }
        #endregion History Reports

        public void DetachSerialData()
        {
            // Detaches with no matching reattach here. The exchanges above reattach in their
            // finally blocks, and SendPacket does so for NODE_LIVE_EVENTS.
            if (m_objIPhyLayer != null)
                m_objIPhyLayer.DetachSerialDataReceivedEventHandler();
        }
            #region USB adapter

        /// <summary>
        /// Backing delegate of the connectivity event. Unlike the other events, its accessors use
        /// plain += and -=.
        /// </summary>
        private USBAdapterConnectivityDataReceivedEventHandler m_hdrUSBAdapterConnectivityEventHandler;

        /// <summary>
        /// Whether an OpenPort found the adapter and its port is still listed; the connectivity event
        /// is raised when this changes.
        /// </summary>
        private bool m_bUSBAdapterConnected = false;

        /// <summary>
        /// Looks every second whether the adapter's port is listed: while connected, raises the
        /// disconnect when it is gone (the adapter was unplugged); after that, raises the connect
        /// when it is listed again (the adapter plugged back in).
        /// </summary>
        private Timer m_tmrUSBAdapterWatch;

        /// <summary>
        /// Event raised when the adapter is found after being absent, or is no longer found.
        /// </summary>
        public event USBAdapterConnectivityDataReceivedEventHandler EventUSBAdapterConnectivityDataReceivedEventHandler
        {
            add { m_hdrUSBAdapterConnectivityEventHandler += value; }
            remove { m_hdrUSBAdapterConnectivityEventHandler -= value; }
        }

        /// <summary>
        /// Set by the views to stop a long read; it ends the physical layer's wait.
        /// </summary>
        public bool UserCancelled
        {
            get { return m_bUserCancelled; }
            set
            {
                // Setting true also signals the layer's exit flag so its current wait ends.
                // Setting false only clears this field and does not touch the layer.
                m_bUserCancelled = value;
                if (value && m_objIPhyLayer != null)
                    m_objIPhyLayer.setExitFlag();
            }
        }
        private bool m_bUserCancelled = false;

        /// <summary>
        /// Flags kept for the views; the manager itself does not interpret them.
        /// </summary>
        public int HYBERMODE_CHANGED { get; set; }

        public int iFlagOnceParse { get; set; }

        /// <summary>
        /// Whether the system lists the port.
        /// </summary>
        public bool isComPortExits(string strPortName)
        {
            // Exact, case-sensitive match against the names the system lists at this moment.
            return Array.IndexOf(SerialPort.GetPortNames(), strPortName) >= 0;
        }

        /// <summary>
        /// This adapter protocol has no command reporting adapter flags, so none are read.
        /// </summary>
        public List<int> readUSBFlags()
        {
            return null;
        }

        /// <summary>
        /// The adapter of this protocol has no power modes; it always runs in mode 0.
        /// </summary>
        public int getPowerMode()
        {
            return 0;
        }

        /// <summary>
        /// Closes and drops the physical layer; 0 when done, -1 on failure.
        /// </summary>
        public int DisposePhyLayer()
        {
            try
            {
                if (m_objIPhyLayer != null)
                {
                    // The handler is removed through a new delegate instance, which works because
                    // delegates compare equal by target and method.
                    m_objIPhyLayer.DataReceived -= new DataReceivedEventHandler(PhyLayer_DataReceived);
                    m_objIPhyLayer.Dispose();
                    // After this the manager has no layer: OpenPort and ClosePort report
                    // E_PHY_NOT_INIT, and Initialize must run again.
                    m_objIPhyLayer = null;
                }
                // The connected flag is cleared without raising the event, so the next successful
                // OpenPort raises a connect again.
                m_bUSBAdapterConnected = false;
                if (m_tmrUSBAdapterWatch != null)
                    m_tmrUSBAdapterWatch.Dispose();
                m_tmrUSBAdapterWatch = null;
                m_enmCommState = CommState.Unintialized;
                return 0;
            }
            catch (Exception ex)
            {
                RaiseErrorOccuredEvent(ex);
                return -1;
            }
        }

        /// <summary>
        /// Raises the connectivity event only when m_bUSBAdapterConnected changes; repeating the
        /// current state does nothing. strMessage is the port name on a connect and
        /// E_CANNOT_OPEN_PORT when the timer finds the port gone.
        /// </summary>
        private void RaiseUSBAdapterConnectivityEvent(bool bConnected, string strMessage)
        {
            if (bConnected == m_bUSBAdapterConnected)
                return;
            m_bUSBAdapterConnected = bConnected;
            // The watched port name is taken before the handlers run, so the watch restarted below
            // follows the same port.
            string strPort = m_strPort;
            // On a connect, the watch starts before the handlers are called; a timer that already
            // exists is kept.
            if (bConnected)
                WatchUSBAdapter(strPort);
            if (m_hdrUSBAdapterConnectivityEventHandler != null)
            {
                USBAdapterConnectivityDataReceivedEventArgs args = new USBAdapterConnectivityDataReceivedEventArgs();
                args.USBConnectionStatus = bConnected;
                args.USBStatusMessage = strMessage;
                m_hdrUSBAdapterConnectivityEventHandler(this, args);
            }
            // Unplugged: the handlers drop the layer and its watch; a new one waits for the port's return.
            if (!bConnected)
                WatchUSBAdapter(strPort);
        }

        /// <summary>
        /// Creates the timer only if none exists, so a running watch keeps the port name it was
        /// created with.
        /// </summary>
        private void WatchUSBAdapter(string strPort)
        {
            if (m_tmrUSBAdapterWatch == null)
            {
                m_tmrUSBAdapterWatch = new Timer(delegate
                {
                    try
                    {
                        // Runs on a thread-pool thread one second after creation and then every
                        // second. A listed port while marked disconnected raises a connect with
                        // the port name; a missing port while connected raises a disconnect. A
                        // connect only updates the flag and notifies; the port is not reopened
                        // here.
                        if (isComPortExits(strPort) != m_bUSBAdapterConnected)
                            RaiseUSBAdapterConnectivityEvent(!m_bUSBAdapterConnected, m_bUSBAdapterConnected ? CommStrings.E_CANNOT_OPEN_PORT : strPort);
                    }
                    catch (Exception ex)
                    {
                        // Errors, including those thrown by connectivity handlers, go to
                        // CommErrorOccured instead of escaping the timer thread.
                        RaiseErrorOccuredEvent(ex);
                    }
                }, null, 1000, 1000);
            }
        }

        #endregion USB adapter
    }
}
