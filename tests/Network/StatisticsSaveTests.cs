using System.Collections.Generic;
using System.Linq;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Tests.Comm;
using Tests.Plugin;
using Tests.PreComm;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// Job 2 (saving), from the program's start: a gateway's neighbours retrieved on the topology
    /// screen (Screen > Diagnostics, the gateway ticked in the communicator, its Retrieve Neighbors
    /// button, the gateway's password given) are saved in the jobsite with its save button and
    /// read back once the jobsite is closed and opened again. (The screen's Statistics and
    /// Neighbors views hold the WPF statistics control, which does not load under Mono: the
    /// buttons are pressed without the view chosen, and the saved statistics are read by the
    /// manager those views read them with.)
    /// </summary>
    public class StatisticsSaveTests : IClassFixture<RadioAdapterFixture>
    {
        public StatisticsSaveTests(RadioAdapterFixture radio)
        {
        }

        [Fact]
        public void StatisticsSavedInTheJobsite_AreReadBackAfterItIsReopened()
        {
            string[] arrResult = PreCommProgram.Run(SaveCloseReopen);
            Assert.Equal(new[] { "retrieved 100001, 3 neighbours", "Neighbors data saved successfully.", "read back 100001, 3 neighbours" }, arrResult);
        }

        private static string[] SaveCloseReopen(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                program.CreateJobsite(user, "Site1");
                program.OpenCommunicator(user);
                NetworkTopologyDetailed objScreen = OpenTopology(program);
                int nMessages = user.Messages.Count;
                user.Answer("PasswordForm", form =>
                {
                    PreCommTests.AllControls(form).OfType<System.Windows.Forms.TextBox>().First().Text = "4321";
                    PreCommTests.AllControls(form).OfType<System.Windows.Forms.Button>().First().PerformClick();
                });
                PreCommTests.Click(objScreen, "btnNeigborsUpload");
                seen.Add("retrieved " + Shown(objScreen.nStatData));
                PreCommTests.Click(objScreen, "btnSaveStatistics");
                // The messages of the retrieve (none when it succeeds) and of the save.
                seen.AddRange(user.Messages.Skip(nMessages));

                // The user closes the jobsite on its screen (Close saves it) and opens its file again.
                System.Windows.Forms.Control objStart = WirelessPlugin.objBaseFormTillDatabaseOp;
                PreCommTests.Click(objStart, "buttonClose");
                user.Answer("SaveFileDialog", form =>
                {
                    PreCommTests.AllControls(form).OfType<System.Windows.Forms.ComboBox>().First(c => c.DropDownStyle == System.Windows.Forms.ComboBoxStyle.DropDown).Text = System.IO.Path.Combine(program.Folder, "Site1.mdb");
                    System.Windows.Forms.Button objOpen = PreCommTests.AllControls(form).OfType<System.Windows.Forms.Button>().First(b => b.Text.Replace("&", "") == "Open");
                    typeof(System.Windows.Forms.Button).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(objOpen, new object[] { System.EventArgs.Empty });
                });
                PreCommTests.Click(objStart, "buttonOpen");
                NetworkStatisticsDataCollection objSaved = new NetworkStatsManager().fetchStatsData();
                seen.Add("read back " + (objSaved == null || objSaved.lstStatsData.Count == 0 ? "nothing" : Shown(objSaved.lstStatsData[0])));
                return seen.ToArray();
            }
        }

        /// <summary>The topology screen (Screen > Diagnostics) of the ticked gateway.</summary>
        private static NetworkTopologyDetailed OpenTopology(PreCommProgram program)
        {
            ViewsFromTheStartTests.MenuItem(program, "Diagnostics").PerformClick();
            ViewsFromTheStartTests.ScreenShown();
            ViewsFromTheStartTests.Tick("100001");
            return WirelessPlugin.objNetworkTopologyDetailed;
        }

        /// <summary>The gateway and the neighbour count of the statistics.</summary>
        private static string Shown(NetworkStatisticsData objStats)
        {
            return objStats == null ? "nothing" : objStats.serialNo + ", " + (objStats.lstDeviceStatisticsRSSI == null ? 0 : objStats.lstDeviceStatisticsRSSI.Count) + " neighbours";
        }
    }
}
