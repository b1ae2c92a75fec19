using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView;
using Honeywell.WirelessTool.PreCommView.GUI;
using Tests.Comm;
using Xunit;

namespace Tests.PreComm
{
    /// <summary>
    /// Pre-commissioning from the program's start, on the nodes the communicator finds on the
    /// radio adapter stand-in.
    /// </summary>
    public class PreCommFromTheStartTests : IClassFixture<RadioAdapterFixture>
    {
        public PreCommFromTheStartTests(RadioAdapterFixture radio)
        {
        }

        /// <summary>
        /// The view opens from the start (PreCommProgram.OpenPreCommissioning) with the jobsite's
        /// stored profile and the communicator's devices; a profile row and a node row each open
        /// their panel.
        /// </summary>
        [Fact]
        public void OpenPreCommissioning_FromTheStart_ListsTheCommunicatorsNodes()
        {
            string[] result = PreCommProgram.Run(OpenFromTheStart);
            Assert.Equal(new[] { "asked for a mode", "profiles: Stored", "scan dialog: 100001,100002,197245,200001,200002,200004",
                "nodes: 4", "panel: ProfileProperty", "node panel" }, result);
        }

        private static string[] OpenFromTheStart(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                MainContainer main = program.OpenPreCommissioning(user, seen);
                ListView profileRows = PreCommTests.ProfileRows(main);
                seen.Insert(1, "profiles: " + string.Join(",", profileRows.Items.Cast<ListViewItem>().Select(i => i.Text.Trim()).ToArray()));
                ListView nodes = PreCommTests.NodeRows(main);
                seen.Add("nodes: " + nodes.Items.Count);
                profileRows.Items[0].Selected = true;
                Panel panel = PreCommHost.Field<Panel>(main, "propertyPanel");
                PreCommHost.WaitFor(() => panel.Controls.Count == 1 && panel.Controls[0] is ProfileProperty, 5000);
                seen.Add("panel: " + string.Join(",", panel.Controls.Cast<Control>().Select(c => c.GetType().Name)));
                PreCommTests.Select<NodeProperty>(main, nodes, PreCommTests.NodeRow(nodes, "200002"));
                seen.Add("node panel");
                return seen.ToArray();
            }
        }
    }
}
