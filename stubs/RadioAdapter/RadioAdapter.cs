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
        public bool Locked;
        /// <summary>The installer holds the magnet to the gateway (after a password change, until its next request).</summary>
        public bool Magnet;
        /// <summary>Trouble-reporting settings (MAINTENANCE): the last code sent per setting pair.</summary>
        public Dictionary<int, byte> Maintenance = new Dictionary<int, byte>();
        /// <summary>Firmware image bytes received since the last erase.</summary>
        public int FirmwareBytes;
    }

    class Program
    {
        const byte FrameStart = (byte)'{', FrameEnd = (byte)'}', MessageEnd = 0xED;
        const byte LiveEventRecord = 0x04;
        const byte SnapshotResponse = (byte)'E';

        static readonly List<Node> Nodes = new List<Node>();
        /// <summary>The adapter itself (its record in the background scan) and its region: 1 NA, 2 AUS.</summary>
        static readonly Node Adapter = new Node { Type = NodeType.USB_Adapter, Serial = 1 };
        static byte AdapterRegion = 1;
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
                // The adapter's own line: USB_Adapter, its serial and its region.
                if (n.Type == NodeType.USB_Adapter)
                {
                    Adapter.Serial = n.Serial;
                    AdapterRegion = byte.Parse(f[2]);
                    continue;
                }
                n.Password = f.Length > 2 ? f[2] : string.Empty;
                n.Parent = f.Length > 3 ? uint.Parse(f[3]) : 0;
                // A device the installer has put into site survey mode: SITESURVEYPENDING.
                if (f.Length > 4) n.State = (NodeState)Enum.Parse(typeof(NodeState), f[4]);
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
            Send(ack ? AdapterFrame(MessageType.ACK, new byte[0]) : null, true, frames);
        }

        /// <summary>
        /// Writes the first frame (ACK or NAK, or none) and the frames. With wholeCheck, the last
        /// frame's check byte covers everything from offset 6 (as Write describes); without it,
        /// every frame keeps its own check byte (replies read frame by frame).
        /// </summary>
        static void Send(byte[] first, bool wholeCheck, params byte[][] frames)
        {
            bool ack = first != null && wholeCheck;
            List<byte[]> all = new List<byte[]>();
            if (first != null) all.Add(first);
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
                // Adapter frames are for the adapter itself.
                Write(true);
                return;
            }

            Node node = Nodes.FirstOrDefault(n => n.Serial == serial);
            if (node == null && (frame[1] == (byte)NodeType.USB_ADAPTER || type == MessageType.PING))
                node = new Node { Type = (NodeType)frame[1], Serial = serial };   // the adapter itself
            if (node == null && type == MessageType.NODE_LIVE_EVENTS)
            {
                // The communicator's live events with background scan go to the adapter itself.
                Write(true);
                int generation = LiveGeneration;
                Thread t = new Thread(() => BackgroundScan(generation));
                t.IsBackground = true;
                t.Start();
                return;
            }
            if (node == null)
            {
                Console.Error.WriteLine("RadioAdapter: no node {0}, NAK", serial);
                Nak();
                return;
            }
            node.Requests++;
            node.Events.Add((byte)type);
            node.Magnet = false;

            if (type == MessageType.AUTHENTICATE_NODE)
            {
                bool ok = new string(payload.Select(b => (char)b).ToArray()) == node.Password;
                if (!ok) node.Naks++;
                Write(true, NodeFrame((byte)MessageType.AUTHENTICATE_NODE_REPLY, node, new byte[] { (byte)(ok ? 1 : 0) }));
            }
            else if (type == MessageType.SEND_PROFILE)
            {
                node.Profile = payload;
                node.State = NodeState.FN_PRECOMMISSIONED;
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
            else if (type == MessageType.HistoryEventRequest && payload.Length == 1 && payload[0] == (byte)DiagnosticParsing.NetworkSnapshots)
            {
                Write(true, Snapshots(GatewayOf(node)));
            }
            else if (type == MessageType.HistoryEventRequest)
            {
                Write(true, History(node));
            }
            else if (type == MessageType.Diagnostics || type == MessageType.MUNetworkTopology)
            {
                Send(AdapterFrame(MessageType.ACK, new byte[0]), false, Topology(node));
            }
            else if (type == MessageType.NetworkStatsRequest || type == MessageType.NeighbourDiscoveryStatsRequest)
            {
                Write(true, NodeFrame((byte)MessageType.NetworkStatsReply, GatewayOf(node), Statistics(GatewayOf(node))));
            }
            else if (type == MessageType.TakeStats)
            {
                Write(true, NodeFrame((byte)MessageType.NetworkStats2Response, GatewayOf(node), Neighbours(GatewayOf(node))));
            }
            else if (Commands.ContainsKey(type))
            {
                byte[] reply = Command(node, type, payload);
                Send(AdapterFrame(reply == null ? MessageType.NAK : MessageType.ACK, new byte[0]), true,
                    NodeFrame(Commands[type], node, reply ?? new byte[] { 0 }));
            }
            else
            {
                Write(true);
            }
        }

        /// <summary>
        /// Commands answered with ACK and one reply frame (the reply type beside each), whose
        /// payload Command computes; a NAK leads the reply when the node refuses.
        /// </summary>
        static readonly Dictionary<MessageType, byte> Commands = new Dictionary<MessageType, byte>
        {
            { MessageType.MsgGWDeviceReset, (byte)MessageType.ResetNodeAck },
            { MessageType.FACTORY_RESET_COMMAND, (byte)MessageType.ResetNodeAck },
            { MessageType.MsgGWDeviceResetPwd, (byte)MessageType.PasswordResetResonse },
            { MessageType.MsgChangePassword, (byte)MessageType.ChangePasswordResponse },
            { MessageType.WIRELESS_AUTHENTICATION_COMMAND, (byte)MessageType.VarifyPasswordReply },
            { MessageType.PROFILE_INFORMATION_DOWNLOAD, (byte)MessageType.SendConfigDataAck },
            { MessageType.WIRELESS_LOCK_UNLOCK_GATEWAY_COMMAND, (byte)MessageType.LockGatewayResponse },
            { MessageType.LockUnlock, (byte)MessageType.LockGatewayResponse },
            { MessageType.MAINTENANCE, (byte)MessageType.WeakLinkCommandReply },
            { MessageType.MAINTENANCE_MODE, (byte)MessageType.SilenceCollapsingResponse },
            { MessageType.NETWORK_OPERATION_REQUEST, (byte)MessageType.SilenceCollapsingResponse },
            { MessageType.MsgStartDeviceCommissioning, (byte)MessageType.StartCommisioningProcessAck },
            { MessageType.MsgStopDeviceCommissioning, (byte)MessageType.EndCommisioningProcessAck },
            { MessageType.MsgUploadEventData, (byte)MessageType.HistoryEventReply },
            { MessageType.MsgGetAttacheddevices1, (byte)MessageType.NetworkTopologyReply },
            { MessageType.ScanTimeConfiguration, (byte)MessageType.SiteSurveyResponse },
            { MessageType.PING, (byte)MessageType.PingAdapterReply },
            { MessageType.PUT_IN_BOOTLOADER_MODE, (byte)MessageType.BootLoaderReply },
            { MessageType.REQUEST_BOOTLOADER, (byte)MessageType.BootLoaderReply },
            { MessageType.MESSAGE_ERASE_CODE, (byte)MessageType.AppEraseResponse },
            { MessageType.MESSAGE_ERASE_CODE_MU, (byte)MessageType.AppEraseResponse },
            { MessageType.MESSAGE_SELECTION_MESSAGE, (byte)MessageType.SelectionResponse },
            { MessageType.MESSAGE_FIRMWARE_DOWNLOAD, (byte)MessageType.AppDownloadResponse },
            { MessageType.MESSAGE_FIRMWARE_DOWNLOAD_USB, (byte)MessageType.AppDownloadResponse },
            { MessageType.BinaryCommand, (byte)MessageType.MU_DOWNLOAD_BINARY_ANALYSIS_RESPONSE },
            { MessageType.BinaryCommand_Gateway, (byte)MessageType.MU_DOWNLOAD_BINARY_ANALYSIS_RESPONSE },
            { MessageType.MU_InitCommand, (byte)MessageType.MU_DOWNLOAD_BINARY_INIT_RESPONSE },
            { MessageType.MU_StartRequestCommand, (byte)MessageType.MU_START_RESPONSE },
            { MessageType.MUFirmwareTransfer, (byte)MessageType.MU_DOWNLOAD_BINARY_RESPONSE },
        };

        /// <summary>The reply payload of a command (its first byte the result), or null to refuse it.</summary>
        static byte[] Command(Node node, MessageType type, byte[] payload)
        {
            string text = new string(payload.Select(b => (char)b).ToArray());
            switch (type)
            {
                case MessageType.MsgGWDeviceReset:
                case MessageType.FACTORY_RESET_COMMAND:
                    node.Profile = null;
                    node.State = NodeState.FactoryFresh;
                    break;
                case MessageType.MsgGWDeviceResetPwd:
                    node.Password = string.Empty;
                    break;
                case MessageType.MsgChangePassword:
                    // On firmware 3.0 the tool then asks the installer for the magnet (to lock
                    // the gateway for its reset): the installer holds it to the gateway.
                    node.Password = text;
                    node.Magnet = true;
                    break;
                case MessageType.WIRELESS_AUTHENTICATION_COMMAND:
                    // The tool puts a space before a password shorter than the minimum length.
                    if (text.TrimStart(' ') != node.Password) { node.Naks++; return null; }
                    break;
                case MessageType.PROFILE_INFORMATION_DOWNLOAD:
                    // A node given a profile holds it (profile assigned); a gateway holding one
                    // forms its mesh with the devices that hold one and runs (NORMAL) with them.
                    node.Profile = payload;
                    node.State = NodeState.PROFILEASSIGNEDTAMPER;
                    Node gateway = GatewayOf(node);
                    if (gateway.Profile != null)
                        foreach (Node n in Nodes.Where(n => GatewayOf(n) == gateway && n.State == NodeState.PROFILEASSIGNEDTAMPER))
                            n.State = NodeState.NORMAL;
                    break;
                case MessageType.WIRELESS_LOCK_UNLOCK_GATEWAY_COMMAND:
                case MessageType.LockUnlock:
                    // 2 locks, 1 unlocks; 255 when the gateway already is so.
                    bool lockNow = payload.Length > 0 && payload[0] == 2;
                    if (node.Locked == lockNow) return new byte[] { 255 };
                    node.Locked = lockNow;
                    return new byte[] { payload[0] };
                case MessageType.MAINTENANCE:
                    // Codes 1/2 (enable/disable) and 3/4 are pairs: the node keeps the last of each.
                    if (payload.Length == 0 || payload[0] == 0) return null;
                    node.Maintenance[(payload[0] - 1) / 2] = payload[0];
                    return new byte[] { payload[0] };
                case MessageType.MESSAGE_ERASE_CODE:
                case MessageType.MESSAGE_ERASE_CODE_MU:
                    node.FirmwareBytes = 0;
                    break;
                case MessageType.MESSAGE_FIRMWARE_DOWNLOAD:
                case MessageType.MESSAGE_FIRMWARE_DOWNLOAD_USB:
                case MessageType.MUFirmwareTransfer:
                    if (payload.Length == 0) return new byte[] { 0 };
                    node.FirmwareBytes += payload.Length;
                    break;
                case MessageType.ScanTimeConfiguration:
                    return SiteSurvey(node);
                case MessageType.MsgGetAttacheddevices1:
                    return new byte[] { 1, (byte)Nodes.Count(n => n.Parent == GatewayOf(node).Serial) };
            }
            return new byte[] { 1 };
        }

        /// <summary>
        /// The device a device in site survey mode ran its survey with: the one in that mode before
        /// it under its gateway; the first ran it with the adapter (null).
        /// </summary>
        static Node SurveyPair(Node node)
        {
            List<Node> devices = Nodes.Where(n => n.Parent != 0 && n.Parent == node.Parent && Surveying(n)).ToList();
            int i = devices.IndexOf(node);
            return i > 0 ? devices[i - 1] : null;
        }

        /// <summary>A device in site survey mode (pending or scanning) holds a survey.</summary>
        static bool Surveying(Node node)
        {
            return node.State == NodeState.SITESURVEYPENDING || node.State == NodeState.ACTIVESCAN;
        }

        /// <summary>
        /// A device's site survey as SiteSurveyManager.parseSurveyData reads it: SLC address,
        /// serial (4), link scan done, SLC address during the survey, link pair address (255 for
        /// the adapter), RSSI, link pair serial (4), two spare bytes, RF scan done, then for each
        /// channel of the region its RF value, for each its noise value, and the noise floor.
        /// </summary>
        static byte[] SiteSurvey(Node node)
        {
            Node pair = SurveyPair(node);
            int channels = AdapterRegion == 2 ? 29 : 36;
            List<byte> p = new List<byte> { Slot(node) };
            p.AddRange(BitConverter.GetBytes(node.Serial));
            p.AddRange(new byte[] { 1, Slot(node), pair == null ? (byte)255 : Slot(pair), (byte)(60 + Slot(node)) });
            p.AddRange(BitConverter.GetBytes(pair == null ? Adapter.Serial : pair.Serial));
            p.AddRange(new byte[] { 0, 0, 1 });
            for (int c = 0; c < channels; c++) p.Add((byte)(70 + (node.Serial + (uint)c) % 20));
            for (int c = 0; c < channels; c++) p.Add((byte)(90 + (node.Serial + (uint)c) % 10));
            p.Add(95);
            return p.ToArray();
        }

        /// <summary>
        /// A node's history as the history backup reads it: a node frame whose payload is the
        /// record count, the node's time (7), one spare byte and the first record (no check byte
        /// of its own); then one frame per further record, the last frame with 4 trailing bytes
        /// (its last the check byte). A record
        /// is its event code, its fields and its time (7): Mode Change (5: state), Trouble Messages
        /// (80: refused requests) and Device Found (3: serial, slot, SLC address, type, parent
        /// serial, parent slot and RSSI) for each device of a gateway.
        /// </summary>
        static byte[][] History(Node node)
        {
            DateTime now = DateTime.Now;
            List<byte[]> records = new List<byte[]>();
            records.Add(new byte[] { 5, (byte)node.State }.Concat(Time(now.AddMinutes(-60))).ToArray());
            if (node.Naks > 0)
                records.Add(new byte[] { 80, (byte)Math.Min(node.Naks, 255) }.Concat(Time(now.AddMinutes(-1))).ToArray());
            foreach (Node c in Nodes.Where(n => n.Parent == node.Serial && node.Parent == 0))
                records.Add(new byte[] { 3 }.Concat(BitConverter.GetBytes(c.Serial)).Concat(new[] { Slot(c), Slot(c), (byte)c.Type })
                    .Concat(BitConverter.GetBytes(node.Serial)).Concat(new byte[] { Slot(node), 60 }).Concat(Time(now.AddMinutes(-30))).ToArray());
            List<byte[]> frames = new List<byte[]>();
            // The reader takes the first frame from its time on to its end as the first record, so
            // it has no check byte of its own (the message's check covers it).
            byte[] first = NodeFrame((byte)MessageType.HistoryEventReply, node,
                new[] { (byte)records.Count }.Concat(Time(now)).Concat(new byte[] { 0 }).Concat(records[0]).ToArray());
            frames.Add(first.Take(first.Length - 1).Concat(new byte[records.Count == 1 ? 4 : 0]).ToArray());
            for (int i = 1; i < records.Count; i++)
                frames.Add(i == records.Count - 1 ? records[i].Concat(new byte[4]).ToArray() : records[i]);
            return frames.ToArray();
        }

        /// <summary>Snapshots a gateway keeps: the network as it stood at its last changes, oldest first.</summary>
        const int SnapshotSlots = 5;

        /// <summary>
        /// A gateway's snapshot log, as the snapshot log reader takes it: the gateway's 'E' frame
        /// with one topology packet count per snapshot; then per snapshot the event that made it
        /// (Mode Change before any device joined, else Device Found of the device that joined, as in
        /// the history) and one 'B' frame per device of the network then, its device record (the
        /// topology record without the third parent) before the check byte. The network grew by one
        /// device a change, so snapshot k holds the first devices up to k (none in the older slots).
        /// </summary>
        static byte[][] Snapshots(Node gateway)
        {
            List<byte[]> records = Topology(gateway).Skip(1).Select(f => f.Skip(7).Take(f[6]).ToArray()).ToList();
            List<Node> children = Nodes.Where(n => n.Parent == gateway.Serial).ToList();
            DateTime now = DateTime.Now;
            byte[] counts = new byte[SnapshotSlots];
            List<byte[]> frames = new List<byte[]>();
            for (int s = 0; s < SnapshotSlots; s++)
            {
                int devices = Math.Max(0, children.Count - (SnapshotSlots - 1 - s));
                counts[s] = (byte)devices;
                Node c = devices == 0 ? null : children[devices - 1];
                byte[] evt = c == null
                    ? new byte[] { 5, (byte)gateway.State }
                    : new byte[] { 3 }.Concat(BitConverter.GetBytes(c.Serial)).Concat(new[] { Slot(c), Slot(c), (byte)c.Type })
                        .Concat(BitConverter.GetBytes(gateway.Serial)).Concat(new byte[] { Slot(gateway), 60 }).ToArray();
                frames.Add(NodeFrame((byte)MessageType.HistoryEventReply, gateway, evt.Concat(Time(now.AddMinutes(s - SnapshotSlots))).ToArray()));
                for (int d = 0; d < devices; d++)
                    frames.Add(NodeFrame((byte)'B', children[d], records[d].Take(14).Concat(records[d].Skip(16)).ToArray()));
            }
            frames.Insert(0, NodeFrame(SnapshotResponse, gateway, counts));
            return frames.ToArray();
        }

        static Node GatewayOf(Node node)
        {
            return node.Parent != 0 ? Nodes.First(n => n.Serial == node.Parent) : node;
        }

        /// <summary>Slot of a device under its gateway (1, 2, ...); the gateway's own slot is 50.</summary>
        static byte Slot(Node node)
        {
            if (node.Parent == 0) return 50;
            return (byte)(Nodes.Where(n => n.Parent == node.Parent).ToList().IndexOf(node) + 1);
        }

        /// <summary>
        /// Topology (Diagnostics, MU network topology): the status frame (device count, two more
        /// bytes), then one record per device of the gateway, at the offsets the topology reader
        /// takes: slot, serial (4), SLC address, type, parent 1 slot and RSSI, parent 2 slot and
        /// RSSI, software revision, trouble status, battery, parent 3 slot and RSSI, AV-base battery
        /// and configuration (3), hardware revision, MU session, MU versions (3).
        /// </summary>
        static byte[][] Topology(Node node)
        {
            Node gateway = GatewayOf(node);
            List<Node> children = Nodes.Where(n => n.Parent == gateway.Serial).ToList();
            List<byte[]> frames = new List<byte[]>();
            frames.Add(NodeFrame((byte)MessageType.NetworkStatistics, gateway, new byte[] { (byte)children.Count, 0, 0 }));
            foreach (Node c in children)
            {
                List<byte> r = new List<byte> { Slot(c) };
                r.AddRange(BitConverter.GetBytes(c.Serial));
                r.Add(Slot(c));                                   // SLC address
                r.Add(TopologyType(c));
                r.AddRange(new byte[] { Slot(gateway), 60, 0, 0 });  // parent 1 (the gateway), parent 2 none
                r.Add(1);                                         // software revision
                r.Add((byte)(c.Naks > 0 ? 1 : 0));                // trouble status
                r.Add(3);                                         // battery
                r.AddRange(new byte[10]);
                frames.Add(NodeFrame((byte)MessageType.Diagnostics, c, r.ToArray()));
            }
            return frames.ToArray();
        }

        /// <summary>
        /// A device's type as its topology record carries it: one of the device types the topology
        /// reader accepts (WirelessInterfaces' own NodeType values: Detector, MCP, PhotoDetector, Pull, Sounder ...).
        /// A device of the communicator's scan types reads as the communicator labels it (ADO a
        /// detector, KeyPad_DTMB a pull station, NDO a photo detector); the FNM225A, which it does not
        /// label, as unconfigured (200).
        /// </summary>
        static byte TopologyType(Node node)
        {
            switch (node.Type)
            {
                case NodeType.ADO: return (byte)NodeType.Detector;
                case NodeType.KeyPad_DTMB: return (byte)NodeType.Pull;
                case NodeType.NDO: return (byte)NodeType.PhotoDetector;
                case NodeType.FNM225A: return 200;
                default: return (byte)node.Type;
            }
        }

        /// <summary>Seven time bytes as the statistics readers take them: second, minute, hour, day, month, year (low byte first).</summary>
        static byte[] Time(DateTime t)
        {
            return new byte[] { (byte)t.Second, (byte)t.Minute, (byte)t.Hour, (byte)t.Day, (byte)t.Month, (byte)(t.Year & 0xFF), (byte)(t.Year >> 8) };
        }

        /// <summary>
        /// Network statistics of a gateway in the layout fillNetworkStatData reads (firmware before
        /// 3.0): device count, gateway time, stats time, fourteen 2-byte counters, slot time
        /// exceeded, DMA fail, jamming and retry counts (2 each), data packets received (4), next
        /// slot, noise floor (present, min, max), PHY threshold, child count and child slots, the
        /// 1536-byte multi-gateway block, then 55 bytes per device.
        /// </summary>
        static byte[] Statistics(Node gateway)
        {
            List<Node> children = Nodes.Where(n => n.Parent == gateway.Serial).ToList();
            DateTime now = DateTime.Now;
            List<byte> p = new List<byte> { (byte)children.Count };
            p.AddRange(Time(now));
            p.AddRange(Time(now));
            ushort[] counters = new ushort[14];
            counters[7] = (ushort)gateway.Naks;                   // watchdog resets
            counters[13] = (ushort)gateway.Requests;              // panel commands
            foreach (ushort c in counters) p.AddRange(BitConverter.GetBytes(c));
            p.Add(0);                                             // slot time exceeded
            p.AddRange(new byte[6]);                              // DMA fail, jamming, retry
            p.AddRange(BitConverter.GetBytes((uint)children.Sum(c => c.Requests)));
            p.Add((byte)(children.Count + 1));                    // next available slot
            p.AddRange(new byte[] { 90, 85, 100, 80 });           // noise floor, PHY threshold
            p.Add((byte)children.Count);
            foreach (Node c in children) p.Add(Slot(c));
            p.AddRange(new byte[1536]);
            foreach (Node c in children)
            {
                List<byte> r = new List<byte>();
                r.AddRange(BitConverter.GetBytes(c.Serial));
                r.Add(Slot(c)); r.Add((byte)c.Type); r.Add(Slot(c));
                r.Add(Slot(gateway)); r.Add(0);                   // parents
                r.AddRange(new byte[] { 60, 0, 60, 0 });          // RSSI min and current from P1, P2
                r.AddRange(new byte[15]);                         // time sync ... complete health retry
                r.AddRange(new byte[4]);                          // health retries P1, P2
                r.AddRange(new byte[8]);                          // battery levels
                r.AddRange(BitConverter.GetBytes((ushort)30));    // overall battery VCC
                r.AddRange(BitConverter.GetBytes((ushort)c.Requests));   // data packets generated
                r.AddRange(new byte[6]);                          // routed, no health traffic, false RSSI
                r.AddRange(new byte[5]);                          // slot time exceeded, children 1-4
                r.Add(0);                                         // record end
                p.AddRange(r);
            }
            return p.ToArray();
        }

        /// <summary>
        /// Neighbour RSSI table in the layout fillNetworkStatData2 reads: device count, two times,
        /// the 50 neighbour SLC addresses, then per device serial (4), SLC address, type and the
        /// RSSI from each of the 50 neighbours.
        /// </summary>
        static byte[] Neighbours(Node gateway)
        {
            List<Node> children = Nodes.Where(n => n.Parent == gateway.Serial).ToList();
            List<Node> all = new List<Node> { gateway };
            all.AddRange(children);
            List<byte> p = new List<byte> { (byte)children.Count };
            p.AddRange(Time(DateTime.Now));
            p.AddRange(Time(DateTime.Now));
            for (int i = 0; i < 50; i++) p.Add(i < all.Count ? Slot(all[i]) : (byte)0);
            foreach (Node c in children)
            {
                p.AddRange(BitConverter.GetBytes(c.Serial));
                p.Add(Slot(c)); p.Add((byte)c.Type);
                for (int i = 0; i < 50; i++) p.Add(i < all.Count && all[i] != c ? (byte)60 : (byte)0);
            }
            return p.ToArray();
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

        /// <summary>
        /// The adapter's background scan: every two seconds, until the next request, one message
        /// with a node frame for each node heard, laid out from the frame's byte 8 on as
        /// ScanForm.fillDevcieScanData reads it: EP_NEW_DEVICE_DETAILS (1), a spare byte, RSSI,
        /// serial (4), type (a gateway as USBService), RF boot loader (high nibble) and state, SLC
        /// address, then for a device: scan flags (1: a site survey held), hardware and software
        /// version (3.0), site survey address (its survey pair's SLC address; 255: the adapter or
        /// none), mesh ID (its gateway's place in the list, 0 out of a mesh), sync word
        /// (the gateway's serial), brand, battery, release 3's build numbers, link test, device
        /// state, three type bytes and scan progress; for a gateway (fillScanDataforGateway): SLC
        /// boot loader, hardware, software and SLC version, mesh ID, sync word, brand, the devices
        /// of its mesh (count, 49 SLC addresses, 49 serials of 3 bytes: the low two and the top
        /// byte), 14 spare bytes, status, profile and lock time bytes and four build numbers. The
        /// adapter's own record comes first.
        /// </summary>
        static void BackgroundScan(int generation)
        {
            Thread.Sleep(3000);
            while (generation == LiveGeneration)
            {
                List<byte[]> frames = new List<byte[]>();
                // The adapter's own record (fillDevcieScanData's USB_Adapter branch): RF boot loader,
                // flash version 4.1 (the tool's), a spare byte, hardware and firmware version, build
                // numbers 1 and 1, region.
                List<byte> a = new List<byte> { 0, 1, 0, 50 };
                a.AddRange(BitConverter.GetBytes(Adapter.Serial));
                a.AddRange(new byte[] { (byte)NodeType.USB_Adapter, 3, (4 << 3) | 1, 0, 1, (4 << 3) | 1, 1, 1, AdapterRegion });
                frames.Add(NodeFrame((byte)MessageType.LiveEventsDataResonse, Adapter, a.ToArray()));
                foreach (Node n in Nodes)
                {
                    byte state = (byte)n.State < 16 ? (byte)n.State : (byte)NodeState.NORMAL;
                    // Devices join their gateway's mesh once running (NORMAL); until then mesh ID 0.
                    byte mesh = (byte)(n.Parent == 0 || n.State == NodeState.NORMAL ? Nodes.IndexOf(GatewayOf(n)) + 1 : 0);
                    List<byte> r = new List<byte> { 0, 1, 0, (byte)(40 + Slot(n) % 10) };
                    r.AddRange(BitConverter.GetBytes(n.Serial));
                    if (n.Parent == 0)
                    {
                        List<Node> children = Nodes.Where(c => c.Parent == n.Serial && c.State == NodeState.NORMAL).ToList();
                        r.AddRange(new byte[] { (byte)NodeType.USBService, (byte)(0x30 | state), Slot(n), 0x10, 0x08, 0x18, 0x08, mesh });
                        r.AddRange(BitConverter.GetBytes(n.Serial));
                        r.AddRange(new byte[] { 6, (byte)children.Count });
                        r.AddRange(Enumerable.Range(0, 49).Select(i => i < children.Count ? Slot(children[i]) : (byte)0));
                        for (int i = 0; i < 49; i++)
                        {
                            byte[] b = BitConverter.GetBytes(i < children.Count ? children[i].Serial : 0);
                            r.AddRange(new byte[] { b[0], b[1], b[3] });
                        }
                        // Status (from release 3.0 its two low bits the magnet lock status: 0
                        // unlocked, 1 locked, 2 magnet verified), profile and lock time bytes.
                        r.AddRange(new byte[14]);
                        r.AddRange(new byte[] { (byte)(n.Magnet ? 2 : n.Locked ? 1 : 0), 0, 0 });
                        r.AddRange(new byte[] { 1, 1, 1, 1 });
                    }
                    else
                    {
                        Node pair = SurveyPair(n);
                        r.AddRange(new byte[] { (byte)n.Type, (byte)(0x30 | state), Slot(n), (byte)(Surveying(n) ? 1 : 0), 0x08, 0x18, pair == null ? (byte)255 : Slot(pair), mesh });
                        r.AddRange(BitConverter.GetBytes(GatewayOf(n).Serial));
                        r.AddRange(new byte[] { 6, 0x03, 1, 1, 0, state, 0, 0, 0, 100 });
                    }
                    frames.Add(NodeFrame((byte)MessageType.LiveEventsDataResonse, n, r.ToArray()));
                }
                // Checked under the output lock: once a request has come in, no scan message follows its reply.
                lock (OutLock)
                {
                    if (generation == LiveGeneration)
                        Send(null, false, frames.ToArray());
                }
                Thread.Sleep(2000);
            }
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
