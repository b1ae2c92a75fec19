/*
 * Checks how CommManager cuts a serial reply into frames and which replies it rejects, by feeding
 * it hand-made byte sequences. A fixture shared by the test class uses socat to link a free
 * /dev/ttyUSB<n> to a second pseudo-terminal and listens on that second end on a background
 * thread. Whenever a full request has arrived, it answers a scan request with a valid scan reply
 * and any other request with whatever NextReply holds at that moment. Each test sets NextReply,
 * opens the port, sends one request and checks the packets or the result. The port is closed in a
 * finally, so every test starts with it closed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;
using System.Linq;
using System.Threading;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.WirelessInterfaces;
using Xunit;

namespace Tests.Comm
{
    /// <summary>
    /// A pseudo-terminal pair: CommManager finds one end as a free /dev/ttyUSB<n>, the test answers on the
    /// other end with the bytes it sets, so replies with wrong check bytes or types can be sent.
    /// The adapter probe is answered with a valid scan reply.
    /// </summary>
    public sealed class CraftedDeviceFixture : IDisposable
    {
        /// <summary>
        /// The process ID in the path keeps test runs in parallel processes from sharing one device
        /// end.
        /// </summary>
        private static readonly string DeviceEnd = "/tmp/comm-tests-device-" + Process.GetCurrentProcess().Id;
        private readonly Process m_process;
        private readonly SerialPort m_device;
        private readonly Thread m_responder;
        private volatile bool m_run = true;
        /// <summary>
        /// Volatile because the test thread writes it and the responder thread reads it; while it
        /// is null, requests other than a scan get no answer.
        /// </summary>
        public volatile byte[] NextReply;
        public readonly CommManager Comm;

        public CraftedDeviceFixture()
        {
            // The lock is held from here until Dispose, so no other fixture can take a ttyUSB port
            // while this one owns it.
            PortLock.Acquire();
            m_process = RadioAdapterFixture.StartPseudoTerminal("-c \"exec socat PTY,link=/dev/ttyUSB" + RadioAdapterFixture.FreePortNumber() + ",raw,echo=0 PTY,link=" + DeviceEnd + ",raw,echo=0\"", DeviceEnd);
            m_device = new SerialPort(DeviceEnd, 115200);
            // The timeout makes ReadByte return at least every 200 ms, so the loop sees m_run turn
            // false; a timeout only retries the read.
            m_device.ReadTimeout = 200;
            m_device.Open();
            // The responder is running before Comm exists, so every request Comm sends, from
            // Initialize on, already gets an answer.
            m_responder = new Thread(Respond) { IsBackground = true };
            m_responder.Start();
            Comm = new CommManager();
            Comm.Initialize(new ComCustomParam());
        }

        /// <summary>Wraps frames as the adapter does: '{' frame '}' back to back, then 0xED 0xED.</summary>
        public static byte[] Message(params byte[][] frames)
        {
            // For example, frames {1, 2} and {3} give '{' 1 2 '}' '{' 3 '}' 0xED 0xED, and no
            // frames give just 0xED 0xED.
            List<byte> m = new List<byte>();
            foreach (byte[] f in frames)
            {
                m.Add((byte)'{');
                m.AddRange(f);
                m.Add((byte)'}');
            }
            m.Add(0xED);
            m.Add(0xED);
            return m.ToArray();
        }

        /// <summary>The frame with its XOR check byte appended.</summary>
        public static byte[] Checked(params byte[] frame)
        {
            // The check byte is the XOR of every frame byte: 0x01, 0x02 becomes 0x01, 0x02, 0x03,
            // and an empty frame gets 0x00.
            byte x = 0;
            foreach (byte b in frame) x ^= b;
            return frame.Concat(new[] { x }).ToArray();
        }

        private void Respond()
        {
            List<byte> pending = new List<byte>();
            while (m_run)
            {
                try
                {
                    pending.Add((byte)m_device.ReadByte());
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch
                {
                    break;
                }
                int n = pending.Count;
                // A request counts as complete once at least four bytes are pending and the last
                // three are '}' 0xED 0xED; until then reading goes on.
                if (n < 4 || pending[n - 1] != 0xED || pending[n - 2] != 0xED || pending[n - 3] != (byte)'}')
                    continue;
                // The type is the byte after the first '{'; if no '{' arrived, IndexOf gives -1
                // and the first pending byte is taken.
                byte type = pending[pending.IndexOf((byte)'{') + 1];
                // Cleared before replying, so each request is matched on its own bytes only.
                pending.Clear();
                // NextReply is read at reply time, so a test must set it before it sends.
                byte[] reply = type == (byte)MessageType.SCAN_NODES
                    ? Message(Checked((byte)MessageType.SCAN_NODES_REPLY, 0))
                    : NextReply;
                if (reply != null)
                    m_device.Write(reply, 0, reply.Length);
            }
        }

        public void Dispose()
        {
            // Shutdown runs in reverse order: CommManager releases the port first, the responder
            // stops within about one read timeout (Join waits up to two seconds), and then the
            // device end, socat and the lock are released.
            Comm.Uninitialize();
            m_run = false;
            m_responder.Join(2000);
            m_device.Close();
            RadioAdapterFixture.Stop(m_process);
            PortLock.Release();
        }
    }

    /// <summary>
    /// Framing, check bytes and the error paths the communication jobs rest on.
    /// </summary>
    public class CommFramingTests : IClassFixture<CraftedDeviceFixture>
    {
        /// <summary>
        /// ACK with payload 0, followed by ACK XOR 0, which is ACK again.
        /// </summary>
        private static readonly byte[] Ack = CraftedDeviceFixture.Checked((byte)MessageType.ACK, 0);
        /// <summary>
        /// Four bytes in the machine's byte order; NodeFrame places them right after the node type.
        /// </summary>
        private static readonly byte[] Serial200002 = BitConverter.GetBytes(200002u);
        private readonly CraftedDeviceFixture m_device;

        public CommFramingTests(CraftedDeviceFixture device)
        {
            m_device = device;
        }

        private static WirelessPacket Packet(MessageType type)
        {
            WirelessPacket packet = new WirelessPacket(new WirelessNode { SerialNo = "200002", Type = NodeType.Detector }, null);
            packet.MessageType = type;
            return packet;
        }

        private static byte[] NodeFrame(MessageType type, params byte[] payload)
        {
            // Layout: type, Detector, the four serial bytes, payload length, payload, check byte;
            // a three-byte payload gives an eleven-byte frame.
            return CraftedDeviceFixture.Checked(new[] { (byte)type, (byte)NodeType.Detector }.Concat(Serial200002)
                .Concat(new[] { (byte)payload.Length }).Concat(payload).ToArray());
        }

        [Fact]
        public void DiagnosticReply_WithWrongCheckByte_GivesNoPackets()
        {
            List<WirelessPacket> packets;
            byte[] record = NodeFrame(MessageType.HistoryEventReply, 1, 0x3D, 0x3D);
            Assert.Equal(EResult.OK, m_device.Comm.OpenPort());
            try
            {
                m_device.NextReply = CraftedDeviceFixture.Message(Ack, record);
                m_device.Comm.SendPacket(Packet(MessageType.HistoryEventRequest), 300, 20, 0, out packets, DiagnosticParsing.HISTORY_DETAILS);
                // Two packets: the adapter's ACK and the device's record.
                Assert.Equal(2, packets.Count);

                // Flipping only the lowest bit of the record's check byte makes the whole reply
                // give no packets, the valid ACK included.
                record[record.Length - 1] ^= 0x01;
                m_device.NextReply = CraftedDeviceFixture.Message(Ack, record);
                m_device.Comm.SendPacket(Packet(MessageType.HistoryEventRequest), 300, 20, 0, out packets, DiagnosticParsing.HISTORY_DETAILS);
                Assert.Empty(packets);
            }
            finally
            {
                m_device.Comm.ClosePort();
            }
        }

        [Fact]
        public void Frames_AfterAnEbEbSeparator_AreCutAtTheirBraces()
        {
            byte[] record = NodeFrame(MessageType.NETWORK_OPERATION_REQUEST, 1);
            byte[] message = CraftedDeviceFixture.Message(Ack, record);
            // "}{" between the frames becomes "}\xEB\xEB{".
            m_device.NextReply = message.Take(Ack.Length + 2).Concat(new byte[] { 0xEB, 0xEB }).Concat(message.Skip(Ack.Length + 2)).ToArray();
            // Index 0 is the ACK; the record's Payload must equal the whole frame, check byte
            // included.
            Assert.Equal(record, NetworkOperationReply()[1].Payload);
        }

        [Fact]
        public void Frames_AfterAnEmptyFrame_AreCutAtTheirBraces()
        {
            byte[] record = NodeFrame(MessageType.NETWORK_OPERATION_REQUEST, 1);
            // The empty "{}" between the frames gives no packet, so the record is still packet 1.
            m_device.NextReply = CraftedDeviceFixture.Message(Ack, new byte[0], record);
            Assert.Equal(record, NetworkOperationReply()[1].Payload);
        }

        /// <summary>Sends a network operation request and returns the packets of the device's next reply.</summary>
        private List<WirelessPacket> NetworkOperationReply()
        {
            List<WirelessPacket> packets;
            Assert.Equal(EResult.OK, m_device.Comm.OpenPort());
            try
            {
                m_device.Comm.SendPacket(Packet(MessageType.NETWORK_OPERATION_REQUEST), 300, 20, 0, out packets, DiagnosticParsing.NETWORK_FORM_DEVICE_REQUEST);
            }
            finally
            {
                // Closed here as well, so each caller leaves the port closed.
                m_device.Comm.ClosePort();
            }
            return packets;
        }

        [Fact]
        public void Command_AckWithWrongCheckByteOrNak_IsRejected()
        {
            Assert.Equal(EResult.OK, m_device.Comm.OpenPort());
            try
            {
                // An ACK frame whose check byte is 0x11 instead of ACK XOR 0.
                m_device.NextReply = CraftedDeviceFixture.Message(new byte[] { (byte)MessageType.ACK, 0, 0x11 });
                Assert.Equal(EResult.E_NODE_REJECTED, m_device.Comm.SendPacket(Packet(MessageType.HistoryEventRequest)));

                // A NAK with a correct check byte is rejected with the same result as the broken
                // ACK.
                m_device.NextReply = CraftedDeviceFixture.Message(CraftedDeviceFixture.Checked((byte)MessageType.NAK, 0));
                Assert.Equal(EResult.E_NODE_REJECTED, m_device.Comm.SendPacket(Packet(MessageType.HistoryEventRequest)));
            }
            finally
            {
                m_device.Comm.ClosePort();
            }
        }

        [Fact]
        public void RetrieveProfile_ReplyOfAnotherType_Fails()
        {
            WirelessPacket retrieved;
            // A well-formed reply of the wrong type: the ACK is valid, but the record is a
            // DEVICE_RESET_REPLY.
            m_device.NextReply = CraftedDeviceFixture.Message(Ack, NodeFrame(MessageType.DEVICE_RESET_REPLY, 1));
            // The test requires both the failed result and a null retrieved packet.
            Assert.Equal(EResult.E_FAIL, m_device.Comm.RetrieveProfile(Packet(MessageType.RETRIEVE_PROFILE), 300, 20, 0, out retrieved));
            Assert.Null(retrieved);
        }
    }
}
