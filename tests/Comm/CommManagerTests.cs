/*
 * Drives CommManager and SerialCommLayer through the serial jobs of a USB radio adapter that
 * RadioAdapterFixture serves on /dev/ttyUSB plus the fixture's port number: probing and opening
 * the port, node frames, the node scan, profiles, passwords, live events and the parse modes.
 * Within a test class every test uses the fixture's one CommManager, so a port left open or an
 * event handler left attached would carry into the next test. For that reason each test that opens
 * the port or subscribes closes and unsubscribes in a finally block. Event-driven tests wait on a
 * ManualResetEvent with a timeout before they read what the handler stored. The no-adapter test
 * builds its own CommManager and runs it between PortLock.Acquire and PortLock.Release.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.WirelessInterfaces;
using Xunit;

namespace Tests.Comm
{
    /// <summary>
    /// The communication jobs, each through CommManager against the radio adapter stand-in.
    /// </summary>
    public class CommManagerTests : IClassFixture<RadioAdapterFixture>
    {
        /// <summary>
        /// Taken from the fixture rather than created per test, so its port state and subscribers
        /// persist from one test to the next.
        /// </summary>
        private readonly CommManager m_comm;
        private readonly int m_portNumber;
        private readonly RadioAdapterFixture m_fixture;

        public CommManagerTests(RadioAdapterFixture fixture)
        {
            m_fixture = fixture;
            m_comm = fixture.Comm;
            m_portNumber = fixture.PortNumber;
        }

        /// <summary>
        /// Only serial and type are set; the serials used here are the ones the scan test expects
        /// the adapter to list.
        /// </summary>
        private static WirelessNode Node(string serial, NodeType type)
        {
            return new WirelessNode { SerialNo = serial, Type = type };
        }

        /// <summary>
        /// The payload defaults to null for commands that carry no data, such as retrieve and
        /// reset; the message type is set after construction.
        /// </summary>
        private static WirelessPacket Packet(WirelessNode node, MessageType type, byte[] payload = null)
        {
            WirelessPacket packet = new WirelessPacket(node, payload);
            packet.MessageType = type;
            return packet;
        }

        [Fact]
        public void OpenPort_FindsTheAdapterByProbing_AndClosesIt()
        {
            // OpenPort returns OK only once a probe is answered, and PortName then holds the port
            // that answered, for example /dev/ttyUSB3 when the fixture's port number is 3.
            Assert.Equal(EResult.OK, m_comm.OpenPort());
            Assert.Equal("/dev/ttyUSB" + m_portNumber, m_comm.PortName);
            // Closing returns the manager to Initialized, so a later OpenPort needs no new
            // Initialize.
            Assert.Equal(EResult.OK, m_comm.ClosePort());
            Assert.Equal(CommState.Initialized, m_comm.CommState);
        }

        /// <summary>
        /// A probe left unanswered while the adapter's port is still listed (its reply lost) fails
        /// OpenPort and is not reported as the adapter unplugged.
        /// </summary>
        [Fact]
        public void OpenPort_ProbeUnanswered_IsNoUnplug()
        {
            List<bool> reported = new List<bool>();
            // Records every connectivity status raised; a false entry would mean the adapter was
            // reported as unplugged.
            USBAdapterConnectivityDataReceivedEventHandler handler = (s, e) => reported.Add(e.USBConnectionStatus);
            m_comm.EventUSBAdapterConnectivityDataReceivedEventHandler += handler;
            try
            {
                // The first open proves the port is listed; the fixture then stops answering, so
                // the next probe goes unanswered and OpenPort must return E_FAIL.
                Assert.Equal(EResult.OK, m_comm.OpenPort());
                m_fixture.Answering(false);
                Assert.Equal(EResult.E_FAIL, m_comm.OpenPort());
                // Answering is restored before the final open, which shows the manager recovers
                // from the failed probe.
                m_fixture.Answering(true);
                Assert.DoesNotContain(false, reported);
                Assert.Equal(EResult.OK, m_comm.OpenPort());
            }
            finally
            {
                // Restored here as well so that a failed assertion cannot leave the class-wide
                // fixture silent for later tests.
                m_fixture.Answering(true);
                m_comm.EventUSBAdapterConnectivityDataReceivedEventHandler -= handler;
                m_comm.ClosePort();
            }
        }

        /// <summary>
        /// The communicator's scan and a view's command open and close the one port from threads of
        /// their own: the physical layer takes them in turn (a close joining a reader thread that
        /// another open had made and not yet started crashed Mono).
        /// </summary>
        [Fact]
        public void Port_OpenedAndClosedFromTwoThreadsAtOnce()
        {
            // Built directly with a fixed port name, so CommManager's probing is bypassed and only
            // the layer's locking is exercised.
            SerialCommLayer layer = new SerialCommLayer { PortName = "/dev/ttyUSB" + m_portNumber };
            ThreadStart fnOpenAndClose = () =>
            {
                // Each thread opens 300 times and closes only on even i, 150 times, so it both
                // opens a port that is already open and closes while the other thread opens.
                for (int i = 0; i < 300; i++)
                {
                    layer.OpenConnection();
                    if (i % 2 == 0) layer.CloseConnection();
                }
            };
            Thread[] threads = { new Thread(fnOpenAndClose), new Thread(fnOpenAndClose) };
            foreach (Thread thread in threads) thread.Start();
            foreach (Thread thread in threads) thread.Join();
            // After both joins the port may still be open from an odd iteration; the final close
            // must still return OK.
            Assert.Equal(EResult.OK, layer.CloseConnection());
        }

        [Fact]
        public void SendPacket_NodeFrame_ReplyIsDecoded()
        {
            Assert.Equal(EResult.OK, m_comm.OpenPort());
            WirelessPacket reply;

            // The MCP's serial puts a '}' inside both frames.
            Assert.Equal(EResult.OK, m_comm.SendPacket(Packet(Node("197245", NodeType.MCP), MessageType.MsgStartDeviceCommissioning)));
            // ReceiveData reads the reply synchronously, and the decoded reply echoes the
            // request's node type and serial alongside the acknowledgement type.
            Assert.Equal(EResult.OK, m_comm.ReceiveData(out reply));
            Assert.Equal(MessageType.StartCommisioningProcessAck, reply.MessageType);
            Assert.Equal(NodeType.MCP, reply.NodeType);
            Assert.Equal("197245", reply.SerialNo);
            m_comm.ClosePort();
        }

        [Fact]
        public void StartNodeScan_RaisesTheListOfNodes()
        {
            WirelessPacket result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // Other packet types are ignored. The result is written on the receiving thread and
            // read only after WaitOne, so the read follows the Set.
            DataReceivedEventHandler handler = (s, e) => { if (e.Packet.MessageType == MessageType.SCAN_NODES_REPLY) { result = e.Packet; done.Set(); } };
            m_comm.DataReceived += handler;
            try
            {
                Assert.Equal(EResult.OK, m_comm.OpenPort());
                Assert.Equal(EResult.OK, m_comm.StartNodeScan());
                // WaitOne returns false on timeout, which fails the assertion instead of hanging
                // the run.
                Assert.True(done.WaitOne(45000));
            }
            finally
            {
                m_comm.DataReceived -= handler;
                m_comm.ClosePort();
            }
            // Six bytes a node: type, serial (4), state.
            List<uint> serials = Enumerable.Range(0, result.Payload.Length / 6).Select(i => BitConverter.ToUInt32(result.Payload, i * 6 + 1)).ToList();
            Assert.Equal(new uint[] { 100001, 200001, 200002, 197245, 100002, 200004 }, serials);
            // Byte 6 is the type byte of the second node, the one whose serial is 200001.
            Assert.Equal((byte)NodeType.FNM225A, result.Payload[6]);
        }

        [Fact]
        public void Profile_SentRetrievedAndResetOnTheDevice()
        {
            WirelessNode node = Node("200001", NodeType.FNM225A);
            // Bytes 0 to 58 count up, and byte 32 is then overwritten with 26.
            byte[] profile = Enumerable.Range(0, 59).Select(i => (byte)i).ToArray();
            profile[32] = 26;
            WirelessPacket retrieved;

            Assert.Equal(EResult.OK, m_comm.SendProfile(Packet(node, MessageType.SEND_PROFILE, profile), 300, 150, 0));
            Assert.Equal(EResult.OK, m_comm.RetrieveProfile(Packet(node, MessageType.RETRIEVE_PROFILE), 300, 150, 0, out retrieved));
            // The retrieved payload must match the sent profile byte for byte, under a reply type
            // other than the request's.
            Assert.Equal(profile, retrieved.Payload);
            Assert.Equal(MessageType.RETRIEVE_CONFIGURATION_REPLY, retrieved.MessageType);

            Assert.Equal(EResult.OK, m_comm.ResetDevice(Packet(node, MessageType.RESET), 300, 150, 0));
            Assert.Equal(EResult.OK, m_comm.RetrieveProfile(Packet(node, MessageType.RETRIEVE_PROFILE), 300, 150, 0, out retrieved));
            // After the reset the retrieved payload is 33 zero bytes, shorter than the 59 bytes
            // that were sent.
            Assert.Equal(new byte[33], retrieved.Payload);
        }

        [Fact]
        public void VerifyPassword_RightPassword_AuthenticatesTheNode()
        {
            WirelessNode node = Node("200002", NodeType.Detector);
            Assert.Equal(EResult.OK, m_comm.VerifyPassword(node, "2222"));
            // A successful VerifyPassword leaves the node marked as authenticated in the manager.
            Assert.True(m_comm.IsNodeAuthenticated(node));

            // The overload that reads the reply's flag from the raw response (offset 13).
            WirelessNode node2 = Node("200004", NodeType.Sounder);
            Assert.Equal(EResult.OK, m_comm.VerifyPassword(node2, "4444", 300, 100, 0));
        }

        [Fact]
        public void VerifyPassword_WrongPassword_Fails()
        {
            WirelessNode node = Node("100002", NodeType.Gateway);
            Assert.Equal(EResult.E_FAIL, m_comm.VerifyPassword(node, "0000"));
            // A rejected password returns E_FAIL and leaves the node unauthenticated.
            Assert.False(m_comm.IsNodeAuthenticated(node));
        }

        [Fact]
        public void LiveEvents_AreHandedOnThroughLiveEventsDataReceived()
        {
            List<WirelessPacket> events = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // Keeps the whole packet list of one event batch and signals on the first batch.
            LiveEventsDataReceivedEventHandler handler = (s, e) => { events = e.PacketList; done.Set(); };
            m_comm.LiveEventsDataReceived += handler;
            try
            {
                Assert.Equal(EResult.OK, m_comm.OpenPort());
                Assert.Equal(EResult.OK, m_comm.SendPacket(Packet(Node("100001", NodeType.Gateway), MessageType.NODE_LIVE_EVENTS)));
                // The flag is static on SerialCommLayer, so it reflects live-event state for every
                // layer rather than for this manager only.
                Assert.True(SerialCommLayer.IsLiveEventsActive);
                Assert.True(done.WaitOne(10000));
            }
            finally
            {
                m_comm.LiveEventsDataReceived -= handler;
                // Any other command ends the stream and live events (the diagnostic view sends a ping).
                WirelessPacket ping = new WirelessPacket();
                ping.MessageType = MessageType.PING;
                ping.NodeType = NodeType.OTHER;
                m_comm.SendPacket(ping);
                m_comm.ClosePort();
            }
            // Read after the finally block, so the stream has already been ended by the ping; the
            // first event carries 0x04 in byte 0 and serial 200001 in bytes 2 to 5.
            WirelessPacket first = events[0];
            Assert.Equal(MessageType.LIVE_EVENT_LOG, first.MessageType);
            Assert.Equal(0x04, first.Payload[0]);
            Assert.Equal(200001u, BitConverter.ToUInt32(first.Payload, 2));
            // The ping sent in the finally block must have cleared the static flag.
            Assert.False(SerialCommLayer.IsLiveEventsActive);
        }
    }

    /// <summary>
    /// The parse modes of the diagnostic view and the wireless plug-in, on the stand-in's replies.
    /// </summary>
    public class CommParseModeTests : IClassFixture<RadioAdapterFixture>
    {
        /// <summary>
        /// This class receives its own fixture instance, so its port is probed independently of
        /// CommManagerTests.
        /// </summary>
        private readonly CommManager m_comm;

        public CommParseModeTests(RadioAdapterFixture fixture)
        {
            m_comm = fixture.Comm;
        }

        /// <summary>
        /// Opens the port, sends with the given parse mode and closes, returning the packets that
        /// the mode split the reply into; SendPacket's result is not asserted, so a failure shows
        /// up as a short or missing list.
        /// </summary>
        private List<WirelessPacket> Send(string serial, NodeType nodeType, MessageType type, DiagnosticParsing mode, params byte[] payload)
        {
            List<WirelessPacket> packets;
            WirelessPacket packet = new WirelessPacket(new WirelessNode { SerialNo = serial, Type = nodeType }, payload);
            packet.MessageType = type;
            Assert.Equal(EResult.OK, m_comm.OpenPort());
            try
            {
                m_comm.SendPacket(packet, 600, 100, 0, out packets, mode);
            }
            finally
            {
                m_comm.ClosePort();
            }
            return packets;
        }

        [Fact]
        public void Command_FirstFrameAckOrNak_ReplyDecoded()
        {
            // The plug-in reads the first frame's first byte: 1 (ACK) succeeds, 2 (NAK) fails.
            Assert.Equal(1, Send("200004", NodeType.Sounder, MessageType.WIRELESS_AUTHENTICATION_COMMAND, DiagnosticParsing.WIRELESS_NG_IO, (byte)'4', (byte)'4', (byte)'4', (byte)'4')[0].Payload[0]);
            // A one-byte '0' password yields NAK (2) in the first frame's first byte.
            Assert.Equal(2, Send("200004", NodeType.Sounder, MessageType.WIRELESS_AUTHENTICATION_COMMAND, DiagnosticParsing.WIRELESS_NG_IO, (byte)'0')[0].Payload[0]);
            // Firmware commands read the second packet's result byte.
            Assert.Equal(1, Send("200002", NodeType.Detector, MessageType.MESSAGE_ERASE_CODE, DiagnosticParsing.PARSING_ERASE_CODE)[1].Payload[0]);
        }
    }

    /// <summary>
    /// With no adapter on any port, the probe fails and says so.
    /// </summary>
    public class CommManagerNoAdapterTests
    {
        [Fact]
        public void OpenPort_NoAdapterOnAnyPort_FailsAndReportsIt()
        {
            // Held for the whole test and released in finally even when an assertion throws.
            PortLock.Acquire();
            try
            {
                // A fresh manager with default ComCustomParam is used, not the fixture's manager.
                CommManager comm = new CommManager();
                comm.Initialize(new ComCustomParam());
                List<string> errors = new List<string>();
                // Collects every error message, so the assertion below needs this exact text among
                // them.
                comm.CommErrorOccured += (s, e) => errors.Add(e.Message);

                Assert.Equal(EResult.E_FAIL, comm.OpenPort());
                Assert.Contains("Cannot open the port: no USB radio adapter answered on any serial port.", errors);
                comm.Uninitialize();
            }
            finally
            {
                PortLock.Release();
            }
        }
    }
}
