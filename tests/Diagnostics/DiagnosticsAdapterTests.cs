using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessInterfaces;
using Tests.Comm;
using Xunit;

namespace Tests.Diagnostics
{
    /// <summary>
    /// Diagnostic jobs against the radio adapter stand-in (two gateways with their devices).
    /// </summary>
    public class DiagnosticsAdapterTests : IClassFixture<RadioAdapterFixture>
    {
        private readonly RadioAdapterFixture m_fixture;

        public DiagnosticsAdapterTests(RadioAdapterFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// Job 3 (1420): the history dialog reads the gateway's event log; as the history backup
        /// and the topology screen take it (gateway time from the first record's lead, lead and
        /// trailing bytes dropped), the event manager decodes it into the gateway's mode change and
        /// one Device Found event for each of its three devices, with serial and slot number.
        /// </summary>
        [Fact]
        public void RetrieveHistoryEvent_ReadsTheGatewaysEvents_AndParseEventsDecodesThem()
        {
            RetrieveHistoryEvent frmRetrieve = new RetrieveHistoryEvent(m_fixture.Comm);
            frmRetrieve.nodeGlobal = new WirelessNode { SerialNo = "100001", Type = NodeType.Gateway };

            Assert.Equal(DialogResult.OK, frmRetrieve.ShowDialog());

            List<byte[]> lstRecords = frmRetrieve.m_objEventEntitiesList;
            Assert.Equal(4, lstRecords.Count);
            EventManager objEventManager = new EventManager();
            // The manager loads the event layouts from beside the program (Application.StartupPath,
            // here the test runner's folder): the layout file the program ships, from bin/.
            System.Xml.XmlDocument objLayouts = new System.Xml.XmlDocument();
            objLayouts.Load(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(EventManager).Assembly.Location), "EventManagment.xml"));
            typeof(EventManager).GetField("m_xmlDocument", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(objEventManager, objLayouts);
            objEventManager.gatewayDateTime = objEventManager.getGatewayTime(lstRecords[0].Take(7).ToArray());
            lstRecords[0] = lstRecords[0].Skip(8).ToArray();
            lstRecords[3] = lstRecords[3].Take(lstRecords[3].Length - 4).ToArray();

            List<EventEntities> lstEvents = objEventManager.ParseEvents(lstRecords, false);

            Assert.Equal(new[] { "Mode Change", "Device Found", "Device Found", "Device Found" }, lstEvents.Select(e => e.EventName));
            Assert.Equal(new[] { "200001", "200002", "197245" }, lstEvents.Skip(1).Select(e => e.Fields["Device Serial Number"].TrimStart('0')));
            Assert.Equal(new[] { "1", "2", "3" }, lstEvents.Skip(1).Select(e => e.Fields["Slot Number"]));
            Assert.InRange(lstEvents[0].TimeStamp, DateTime.Now.AddMinutes(-65), DateTime.Now.AddMinutes(-55));
            Assert.InRange(lstEvents[1].TimeStamp, DateTime.Now.AddMinutes(-35), DateTime.Now.AddMinutes(-25));
        }

        /// <summary>
        /// Job 2 (1430): the topology retrieval asks the gateway for its devices and decodes each
        /// device record into a row of the topology table: slot, serial, SLC address, type and the
        /// gateway (slot 50) as its first parent with its RSSI.
        /// </summary>
        [Fact]
        public void RetrieveNetworkTopology_DecodesTheGatewaysDeviceRecords()
        {
            ICommManager objCommManager = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objICommManager;
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objICommManager = m_fixture.Comm;
            new Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin().InitializeDiagnosticsPlugin();
            DiagnosticPlugin objPlugin = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin;
            // As 1430 sets it for a 2.x gateway.
            typeof(DiagnosticPlugin).Assembly.GetType("Honeywell.WirelessTool.WirelessPlugin.ToolGlobals").GetField("bIsVersion2").SetValue(null, true);

            // Under Mono the call ends (false) at the drawing on the canvas, which is WPF; the table is filled before it.
            objPlugin.RetrieveNetworkTopology(new WirelessNode { SerialNo = "100002", Type = NodeType.Gateway, State = NodeState.Normal });
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objICommManager = objCommManager;

            System.Data.DataRow row = Assert.Single(Internal<System.Data.DataTable>(objPlugin, "dtNetworkTopology").Rows.Cast<System.Data.DataRow>().Where(r => r[1].ToString() == "200004"));
            Assert.Equal("1", row[0].ToString());
            Assert.Equal("1", row[2].ToString());
            Assert.Equal(((int)NodeType.Sounder).ToString(), row[3].ToString());
            Assert.Equal("50", row[5].ToString());
            Assert.Equal("60", row[6].ToString());
        }

        /// <summary>
        /// Job 7: the statistics retrieval asks the gateway for its network statistics and decodes
        /// them (firmware before 3.0) into the gateway's next free slot, its child slots and one
        /// record a device with serial, slot and first parent.
        /// </summary>
        [Fact]
        public void RetrieveNetworkStats_DecodesTheGatewaysStatistics()
        {
            // The decoder takes the firmware version from the node selected on the topology screen,
            // which the wireless plug-in makes after its scan form.
            ICommManager objCommManager = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objICommManager;
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objICommManager = m_fixture.Comm;
            new Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin();
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objScanForm = new Honeywell.WirelessTool.WirelessPlugin.ScanForm(m_fixture.Comm);
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed = new Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.NetworkTopologyDetailed();
            WirelessNode gateway = new WirelessNode { SerialNo = "100001", Type = NodeType.Gateway, State = NodeState.Normal, strSoftwareVersion = "2.0" };
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator = gateway;
            NetworkStatisticsData objStats = new NetworkStatisticsData();

            int nResult = new NetworkStatsManager().RetrieveNetworkStats(m_fixture.Comm, gateway, ref objStats);
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.Dispose();
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed = null;
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objScanForm.Dispose();
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objScanForm = null;
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objICommManager = objCommManager;

            Assert.Equal(0, nResult);

            Assert.Equal("4", objStats.nextAvailableSlot);
            Assert.Equal(3, objStats.noOfChildforGateway);
            Assert.Equal(new[] { "1", "2", "3" }, objStats.lstGatewayChilds);
            Assert.Equal(new[] { "200001", "200002", "197245" }, objStats.lstDeviceStatistics.Select(d => d.DeviceSerialNumber.TrimStart('0')));
            Assert.Equal(new[] { "1", "2", "3" }, objStats.lstDeviceStatistics.Select(d => d.deviceSlotNumber));
            Assert.All(objStats.lstDeviceStatistics, d => Assert.Equal("50", d.parent1SlotNumber));
        }

        /// <summary>
        /// Neighbour statistics: the gateway's neighbour RSSI table, asked for as the topology
        /// screen asks (TakeStats, read as device statistics), is decoded into the neighbours' SLC
        /// addresses (the gateway first, slot 50) and, for each of its three devices, its serial
        /// and the RSSI heard from each neighbour (none from itself).
        /// </summary>
        [Fact]
        public void FillNetworkStatData2_DecodesTheGatewaysNeighbourTable()
        {
            WirelessPacket request = new WirelessPacket { NodeType = NodeType.Gateway, Payload = new byte[0], MessageType = MessageType.TakeStats, SerialNo = "100001" };
            List<WirelessPacket> lstReply;
            Assert.Equal(EResult.SUCCESS, m_fixture.Comm.OpenPort());
            Assert.Equal(EResult.SUCCESS, m_fixture.Comm.SendPacket(request, 2000, 300, 10, out lstReply, DiagnosticParsing.ALL_STATISTICS_DEVICE));
            NetworkStatisticsData objStats = new NetworkStatisticsData();

            Assert.Equal(0, new NetworkStatsManager().fillNetworkStatData2(lstReply[1], lstReply[1].Payload[0], objStats));

            Assert.Equal(new[] { "50", "1", "2", "3" }, objStats.SLCForNeighbors.Take(4));
            Assert.Equal(new[] { "200001", "200002", "197245" }, objStats.lstDeviceStatisticsRSSI.Select(d => d.DeviceSerialNumber));
            Assert.All(objStats.lstDeviceStatisticsRSSI, d => Assert.Equal("60", d.rSSIFromNeighbors[0]));
            Assert.Equal("0", objStats.lstDeviceStatisticsRSSI[1].rSSIFromNeighbors[2]);
        }

        /// <summary>The value of an internal field of the program's object (the tests see only its public members).</summary>
        private static T Internal<T>(object obj, string strField)
        {
            return (T)obj.GetType().GetField(strField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(obj);
        }
    }
}
