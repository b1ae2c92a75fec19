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
    }
}
