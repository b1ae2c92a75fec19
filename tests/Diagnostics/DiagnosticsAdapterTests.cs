using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.DiagnosticView.Business;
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
