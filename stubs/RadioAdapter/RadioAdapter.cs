// Stand-in for the USB radio adapter and the wireless gateways and devices behind it (a device that
// is not here). It talks the adapter protocol as CommManager, ProtocolManager and SerialCommLayer
// frame it, on stdin/stdout; start.sh links it to a pseudo-terminal /dev/ttyUSB<n> with socat.
// The nodes come from a node list file; every reply is computed from the request and from what
// the stand-in keeps per node (profiles received, state, password, event log, counters).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace RadioAdapter
{
    /// <summary>One gateway or device of the node list.</summary>
    class Node
    {
        public NodeType Type;
        public uint Serial;
        public string Password;
        public uint Parent;
        public NodeState State = NodeState.FactoryFresh;
        public byte[] Profile;
        public int Requests;
        public int Naks;
        public List<byte> Events = new List<byte>();
    }

    class Program
    {
        const byte FrameStart = (byte)'{', FrameEnd = (byte)'}', MessageEnd = 0xED;
        const byte LiveEventRecord = 0x04;
        const byte SnapshotResponse = (byte)'E';

        static readonly List<Node> Nodes = new List<Node>();
        static readonly object OutLock = new object();
        static Stream Output;
        static int LiveGeneration;

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: RadioAdapter.exe <node list file>");
                return 2;
            }
            foreach (string raw in File.ReadAllLines(args[0]))
            {
                string line = raw.Split('#')[0].Trim();
                if (line.Length == 0) continue;
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                Node n = new Node();
                n.Type = (NodeType)Enum.Parse(typeof(NodeType), f[0]);
                n.Serial = uint.Parse(f[1]);
                n.Password = f.Length > 2 ? f[2] : string.Empty;
                n.Parent = f.Length > 3 ? uint.Parse(f[3]) : 0;
                Nodes.Add(n);
            }
            Console.Error.WriteLine("RadioAdapter: {0} nodes from {1}", Nodes.Count, args[0]);

            Stream input = Console.OpenStandardInput();
            Output = Console.OpenStandardOutput();
            List<byte> pending = new List<byte>();
            byte[] buf = new byte[4096];
            int read;
            while ((read = input.Read(buf, 0, buf.Length)) > 0)
            {
                for (int i = 0; i < read; i++) pending.Add(buf[i]);
                // The host ends each request with '}' 0xED 0xED.
                int end;
                while ((end = FindMessageEnd(pending)) >= 0)
                {
                    int start = pending.IndexOf(FrameStart);
                    if (start >= 0 && start < end)
                    {
                        byte[] frame = pending.GetRange(start + 1, end - start - 1).ToArray();
                        try { Handle(frame); }
                        catch (Exception ex) { Console.Error.WriteLine("RadioAdapter: " + ex.Message); }
                    }
                    pending.RemoveRange(0, end + 3);
                }
            }
            return 0;
        }

        static int FindMessageEnd(List<byte> b)
        {
            for (int i = 0; i + 2 < b.Count; i++)
                if (b[i] == FrameEnd && b[i + 1] == MessageEnd && b[i + 2] == MessageEnd) return i;
            return -1;
        }

        static byte Xor(IEnumerable<byte> data)
        {
            byte x = 0;
            foreach (byte b in data) x ^= b;
            return x;
        }

        static byte[] AdapterFrame(MessageType type, byte[] payload)
        {
            List<byte> f = new List<byte> { (byte)type, (byte)payload.Length };
            f.AddRange(payload);
            f.Add(Xor(f));
            return f.ToArray();
        }

        static byte[] NodeFrame(byte type, Node node, byte[] payload)
        {
            List<byte> f = new List<byte> { type, (byte)node.Type };
            f.AddRange(BitConverter.GetBytes(node.Serial));
            f.Add((byte)payload.Length);
            f.AddRange(payload);
            f.Add(Xor(f));
            return f.ToArray();
        }

        /// <summary>
        /// Writes one message: an optional ACK frame, then the frames, each wrapped as '{' frame '}'
        /// and written back to back, then the message end. After an ACK, the last frame's check
        /// byte covers everything from offset 6 (the first byte after the ACK and the next '{').
        /// </summary>
        static void Write(bool ack, params byte[][] frames)
        {
            List<byte[]> all = new List<byte[]>();
            if (ack) all.Add(AdapterFrame(MessageType.ACK, new byte[0]));
            all.AddRange(frames);
            List<byte> m = new List<byte>();
            foreach (byte[] f in all)
            {
                m.Add(FrameStart);
                m.AddRange(f);
                m.Add(FrameEnd);
            }
            if (ack && frames.Length > 0)
                m[m.Count - 2] = Xor(m.Skip(6).Take(m.Count - 8));
            m.Add(MessageEnd); m.Add(MessageEnd);
            lock (OutLock)
            {
                Output.Write(m.ToArray(), 0, m.Count);
                Output.Flush();
            }
        }

        static void Nak()
        {
            Write(false, AdapterFrame(MessageType.NAK, new byte[0]));
        }

        static void Handle(byte[] frame)
        {
            Interlocked.Increment(ref LiveGeneration);   // any request ends a live event stream
            if (frame.Length < 3 || Xor(frame.Take(frame.Length - 1)) != frame[frame.Length - 1])
            {
                Console.Error.WriteLine("RadioAdapter: bad check byte, NAK");
                Nak();
                return;
            }
            MessageType type = (MessageType)frame[0];
            byte[] payload;
            uint serial = 0;
            if (frame[0] <= 0x14)
                payload = frame.Skip(2).Take(frame[1]).ToArray();
            else
            {
                serial = BitConverter.ToUInt32(frame, 2);
                payload = frame.Skip(7).Take(frame[6]).ToArray();
            }
            Console.Error.WriteLine("RadioAdapter: {0} to {1}, {2} payload bytes", type, serial, payload.Length);

            if (type == MessageType.SCAN_NODES)
            {
                // The probe: the adapter answers with the list at once, no ACK.
                Write(false, AdapterFrame(MessageType.SCAN_NODES_REPLY, ScanList()));
                return;
            }
            if (type == MessageType.UNDEFINED)
            {
                // Node scan: ACK, then the list of the nodes that answered.
                Write(true);
                Write(false, AdapterFrame(MessageType.SCAN_NODES_REPLY, ScanList()));
                return;
            }

            if (frame[0] <= 0x14)
            {
                // Adapter frames are for the adapter itself: a ping is answered with the node count.
                if (type == MessageType.PingAdapter)
                    Write(true, AdapterFrame(MessageType.PingAdapterReply, new byte[] { (byte)Nodes.Count }));
                else
                    Write(true);
                return;
            }

            Node node = Nodes.FirstOrDefault(n => n.Serial == serial);
            if (node == null)
            {
                Console.Error.WriteLine("RadioAdapter: no node {0}, NAK", serial);
                Nak();
                return;
            }
            node.Requests++;
            node.Events.Add((byte)type);

            if (type == MessageType.AUTHENTICATE_NODE)
            {
                bool ok = new string(payload.Select(b => (char)b).ToArray()) == node.Password;
                if (!ok) node.Naks++;
                Write(true, NodeFrame((byte)MessageType.AUTHENTICATE_NODE_REPLY, node, new byte[] { (byte)(ok ? 1 : 0) }));
            }
            else if (type == MessageType.SEND_PROFILE)
            {
                node.Profile = payload;
                node.State = NodeState.PreCommissioned;
                Write(true, NodeFrame((byte)MessageType.CONFIGURATION_REPLY, node, new byte[] { 1 }));
            }
            else if (type == MessageType.RETRIEVE_PROFILE)
            {
                Write(true, NodeFrame((byte)MessageType.RETRIEVE_CONFIGURATION_REPLY, node, node.Profile ?? DefaultProfile(node)));
            }
            else if (type == MessageType.RESET)
            {
                node.Profile = null;
                node.State = NodeState.FactoryFresh;
                Write(true, NodeFrame((byte)MessageType.DEVICE_RESET_REPLY, node, new byte[] { 1 }));
            }
            else if (type == MessageType.NODE_LIVE_EVENTS || type == MessageType.NODE_LIVE_STATUS)
            {
                Write(true);
                int generation = LiveGeneration;
                Thread t = new Thread(() => LiveEvents(generation));
                t.IsBackground = true;
                t.Start();
            }
            else if (type == MessageType.HistoryEventRequest)
            {
                // The node's event log after its state byte: one byte per request it received.
                byte[] record = new byte[] { (byte)node.State }.Concat(node.Events).ToArray();
                Write(true, NodeFrame((byte)MessageType.HistoryEventReply, node, record));
            }
            else if (type == MessageType.NetworkStatsRequest)
            {
                // Statistics of every node: serial (4), requests, NAKs, state.
                List<byte> stats = new List<byte>();
                foreach (Node n in Nodes)
                {
                    stats.AddRange(BitConverter.GetBytes(n.Serial));
                    stats.Add((byte)Math.Min(n.Requests, 255));
                    stats.Add((byte)Math.Min(n.Naks, 255));
                    stats.Add((byte)n.State);
                }
                Write(true, NodeFrame((byte)MessageType.NetworkStatsReply, node, stats.ToArray()));
            }
            else if (type == MessageType.NetworkTopologyRequest)
            {
                // Snapshot: the gateway's own record ('E' frame), then one hop-table frame per child.
                Node gateway = node.Parent != 0 ? Nodes.First(n => n.Serial == node.Parent) : node;
                List<Node> children = Nodes.Where(n => n.Parent == gateway.Serial).ToList();
                byte[] own = new byte[] { (byte)gateway.State, (byte)children.Count, 0, 0, 0 };
                List<byte[]> frames = new List<byte[]>();
                frames.Add(NodeFrame(SnapshotResponse, gateway, own));
                frames.Add(HopTable(gateway, children));
                Write(true, frames.ToArray());
            }
            else
            {
                Write(true);
            }
        }

        /// <summary>Type, serial (4) and state of every node.</summary>
        static byte[] ScanList()
        {
            List<byte> list = new List<byte>();
            foreach (Node n in Nodes)
            {
                list.Add((byte)n.Type);
                list.AddRange(BitConverter.GetBytes(n.Serial));
                list.Add((byte)n.State);
            }
            return list.ToArray();
        }

        /// <summary>A node's profile before one is sent: 13 zero bytes, or 33 for FNM225A with no channels.</summary>
        static byte[] DefaultProfile(Node node)
        {
            return new byte[node.Type == NodeType.FNM225A ? 33 : 13];
        }

        /// <summary>Hop table of a gateway: nodeType, serial, a skipped byte, then serial (4) and hop count per child.</summary>
        static byte[] HopTable(Node gateway, List<Node> children)
        {
            List<byte> f = new List<byte> { (byte)MessageType.NetworkTopologyReply, (byte)gateway.Type };
            f.AddRange(BitConverter.GetBytes(gateway.Serial));
            f.Add((byte)children.Count);
            foreach (Node c in children)
            {
                f.AddRange(BitConverter.GetBytes(c.Serial));
                f.Add(1);
            }
            f.Add(0);
            return f.ToArray();
        }

        /// <summary>
        /// Sends one live-event record per second, cycling over the devices, until the next
        /// request or ten records. The first one comes after the host has read the ACK.
        /// </summary>
        static void LiveEvents(int generation)
        {
            Thread.Sleep(3000);
            List<Node> devices = Nodes.Where(n => n.Parent != 0).ToList();
            if (devices.Count == 0) devices = Nodes;
            for (int i = 0; i < 10 && generation == LiveGeneration; i++)
            {
                Node n = devices[i % devices.Count];
                List<byte> f = new List<byte> { LiveEventRecord, (byte)n.Type };
                f.AddRange(BitConverter.GetBytes(n.Serial));
                f.Add(2);
                f.Add((byte)i);
                f.Add((byte)n.State);
                f.Add(Xor(f));
                lock (OutLock)
                {
                    if (generation != LiveGeneration) break;
                    List<byte> m = new List<byte> { FrameStart };
                    m.AddRange(f);
                    m.Add(FrameEnd); m.Add(MessageEnd); m.Add(MessageEnd);
                    Output.Write(m.ToArray(), 0, m.Count);
                    Output.Flush();
                }
                Thread.Sleep(1000);
            }
        }
    }
}
