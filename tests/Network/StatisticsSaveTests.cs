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
    /// screen (Screen > Diagnostics, the gateway ticked in the communicator, Neighbors in the view
    /// list, its Retrieve button) are saved in the jobsite with the save button, and once the
    /// jobsite is closed and opened again the screen's Neighbors view shows them.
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
                NetworkTopologyDetailed objScreen = OpenNeighbors(program, user);
                user.Answer("PasswordForm", form =>
                {
                    PreCommTests.AllControls(form).OfType<System.Windows.Forms.TextBox>().First().Text = "4321";
                    PreCommTests.AllControls(form).OfType<System.Windows.Forms.Button>().First().PerformClick();
                });
                PreCommTests.Click(objScreen, "btnNeigborsUpload");
                seen.Add("retrieved " + Shown(objScreen));
                int nMessages = user.Messages.Count;
                PreCommTests.Click(objScreen, "btnSaveStatistics");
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
                program.OpenCommunicator(user);
                seen.Add("read back " + Shown(OpenNeighbors(program, user)));
                return seen.ToArray();
            }
        }

        /// <summary>The topology screen (Screen > Diagnostics) of the ticked gateway, on its Neighbors view.</summary>
        private static NetworkTopologyDetailed OpenNeighbors(PreCommProgram program, UserAtScreen user)
        {
            ViewsFromTheStartTests.MenuItem(program, "Diagnostics").PerformClick();
            ViewsFromTheStartTests.ScreenShown();
            NetworkTopologyDetailed objScreen = WirelessPlugin.objNetworkTopologyDetailed;
            ViewsFromTheStartTests.Tick("100001");
            objScreen.comboBoxGraphicalView.SelectedItem = "Neighbors";
            return objScreen;
        }

        /// <summary>The gateway and the neighbour count of the statistics the screen shows.</summary>
        private static string Shown(NetworkTopologyDetailed objScreen)
        {
            NetworkStatisticsData objStats = objScreen.nStatData;
            return objStats == null ? "nothing" : objStats.serialNo + ", " + (objStats.lstDeviceStatisticsRSSI == null ? 0 : objStats.lstDeviceStatisticsRSSI.Count) + " neighbours";
        }
    }
}
