using System;
using System.Collections.Generic;
using System.Linq;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Tests.Diagnostics;
using Tests.Plugin;
using Tests.PreComm;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// Saving, in the program as it starts (Config.config, the wireless plug-in, a jobsite
    /// made on its start screens, the communicator on the radio adapter stand-in's nodes): on the
    /// topology screen the gateway's statistics (its neighbours) are retrieved from the gateway
    /// ticked in the communicator and saved in the jobsite with the Save Statistics button; they
    /// are read back once the jobsite is closed and opened again.
    /// </summary>
    public class StatisticsSaveTests : IClassFixture<ViewsFromTheStartTests.NodesFixture>
    {
        public StatisticsSaveTests(ViewsFromTheStartTests.NodesFixture radio)
        {
        }

        [Fact]
        public void StatisticsSavedInTheJobsite_AreReadBackAfterItIsReopened()
        {
            string[] arrResult = PreCommProgram.Run(SaveCloseReopen);

            // The stand-in's gateway 100001 and its three devices (stubs/RadioAdapter/nodes.txt).
            Assert.Equal(new[] { "neighbours: 3 rows", "Neighbors data saved successfully.", "read back: 1, neighbours 200001 200002 200003" }, arrResult);
        }

        private static string[] SaveCloseReopen(PreCommProgram program)
        {
            using (UserAtScreen objUser = new UserAtScreen())
            {
                NetworkTopologyDetailed objScreen = ViewsFromTheStartTests.TopologyOfGateway(program, objUser, "100001");
                int nMessages = objUser.Messages.Count;
                ViewsFromTheStartTests.RetrieveNeighbors(objUser, objScreen, "4321");
                List<string> lstResult = new List<string>();
                lstResult.Add("neighbours: " + objScreen.gridNeighbors.Rows.Cast<System.Windows.Forms.DataGridViewRow>().Count(r => !r.IsNewRow) + " rows");
                // The save button is on the Statistics tab, whose saved statistics are shown
                // through the WPF statistics control, which Mono lacks.
                try { objScreen.NetworkStats.SelectedTab = objScreen.NetworkStats.TabPages[1]; } catch (TypeLoadException) { }
                objScreen.btnSaveStatistics.PerformClick();
                lstResult.AddRange(objUser.Messages.Skip(nMessages));

                DiagnosticsFromTheStartTests.ReopenJobsite(objUser);
                NetworkStatisticsDataCollection objSaved = new NetworkStatsManager().fetchStatsData();
                lstResult.Add(objSaved == null ? "nothing read" : "read back: " + objSaved.lstStatsData.Count + ", neighbours "
                    + string.Join(" ", objSaved.lstStatsData[0].lstDeviceStatisticsRSSI.Select(d => d.DeviceSerialNumber)));
                return lstResult.ToArray();
            }
        }
    }
}
