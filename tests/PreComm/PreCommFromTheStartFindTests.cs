using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView.GUI;
using Tests.Comm;
using Xunit;

namespace Tests.PreComm
{
    /// <summary>
    /// Finding wireless devices from the program's start: the node list's Find button and its
    /// timer ask the wireless plug-in to scan, the plug-in's scan dialog offers the communicator's
    /// devices, and the rows are coloured against the last scan.
    /// </summary>
    public class PreCommFromTheStartFindTests : IClassFixture<RadioAdapterFixture>
    {
        public PreCommFromTheStartFindTests(RadioAdapterFixture radio)
        {
        }

        /// <summary>
        /// After the opening scan (all six ticked) the user finds again through the button and
        /// leaves the NDO 200004 unticked: its row turns red, the others green. The timer's scan
        /// (shortened to one step) comes through the plug-in's dialog too; there the ADO 200002 is left out.
        /// </summary>
        [Fact]
        public void FindWirelessDevices_FromTheStart_ButtonAndTimerColourRowsAgainstLastScan()
        {
            string[] result = PreCommProgram.Run(FindFromTheStart);
            Assert.Equal(new[] { "asked for a mode", "scan dialog: 100001,100002,197245,200001,200002,200004",
                "button: 197245=LightGreen,200001=LightGreen,200002=LightGreen,200004=Red",
                "timer: scan dialog, 197245=LightGreen,200001=LightGreen,200002=Red,200004=Red" }, result);
        }

        private static string[] FindFromTheStart(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                MainContainer main = program.OpenPreCommissioning(user, seen);
                ListView rows = PreCommTests.NodeRows(main);

                user.Answer("NodeScan", form => TickAllBut(form, "200004"));
                PreCommHost.Field<ToolStrip>(PreCommHost.Field<NodeListViewer>(main, "nodeListViewer"), "toolStripNode").Items["btnFindNode"].PerformClick();
                seen.Add("button: " + Colours(rows));

                bool asked = false;
                // The timer's next scan goes back to three minutes, so it scans once here.
                user.Answer("NodeScan", form => { NodeListViewer.timerSCan.Interval = 180000; asked = true; TickAllBut(form, "200004", "200002"); });
                try
                {
                    NodeListViewer.timerSCan.Interval = 500;
                    PreCommHost.WaitFor(() => PreCommTests.NodeRow(rows, "200002").BackColor == System.Drawing.Color.Red, 30000);
                }
                finally
                {
                    NodeListViewer.timerSCan.Stop();
                    NodeListViewer.timerSCan.Interval = 180000;
                }
                seen.Add("timer: " + (asked ? "scan dialog, " : "no scan dialog, ") + Colours(rows));
                return seen.ToArray();
            }
        }

        /// <summary>Ticks the scan dialog's devices but the given serials and presses OK.</summary>
        private static void TickAllBut(Form scanDialog, params string[] left)
        {
            CheckedListBox list = PreCommTests.AllControls(scanDialog).OfType<CheckedListBox>().First();
            for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, !left.Contains(list.Items[i].ToString().Split(' ')[0]));
            PreCommTests.AllControls(scanDialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
        }

        private static string Colours(ListView rows)
        {
            return string.Join(",", rows.Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text.TrimStart('0') + "=" + i.BackColor.Name).OrderBy(s => s));
        }
    }
}
