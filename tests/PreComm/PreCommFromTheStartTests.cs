using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView;
using Honeywell.WirelessTool.PreCommView.GUI;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.Comm;
using ToolFramework;
using Xunit;

namespace Tests.PreComm
{
    /// <summary>
    /// Pre-commissioning from the program's start, on the nodes the communicator finds on the
    /// radio adapter stand-in. A class of its own: its stand-in is opened only by the program's
    /// comm manager (PreCommTests' jobs keep theirs open).
    /// </summary>
    public class PreCommFromTheStartTests : IClassFixture<RadioAdapterFixture>
    {
        public PreCommFromTheStartTests(RadioAdapterFixture radio)
        {
        }

        /// <summary>
        /// A jobsite created on the plug-in's start screens holds a stored profile; the
        /// communicator finds the stand-in's gateways and devices; the toolbar's
        /// pre-commissioning item (2101) switches the plug-in to the view, whose first screen
        /// first asks for a mode (the mistake of none), then opens the profile list and the node
        /// list of the devices the user picks in the plug-in's scan dialog (the communicator's).
        /// </summary>
        [Fact]
        public void OpenPreCommissioning_FromTheStart_ListsTheCommunicatorsNodes()
        {
            string[] result = PreCommProgram.Run(OpenFromTheStart);
            Assert.Equal(new[] { "asked for a mode", "profiles: Stored", "scan dialog: 100001,100002,197245,200001,200002,200004",
                "nodes: 6", "panel: ProfileProperty" }, result);
        }

        private static string[] OpenFromTheStart(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                program.CreateJobsite(user, "Site1");
                IProjectMgr projects = WirelessPlugin.m_objIProjectMgr;
                Entity profiles = projects.GetActiveProject().EntityCollection.GetEntity("PreCommView").EntityCollection.GetEntity("PreCommProfiles");
                Entity stored = projects.CreateEntity(profiles, profiles.GetPropertyValue("ProjectId"), profiles.GetPropertyValue("Id"), 6, false);
                stored.SetPropertyValue("Name", "Stored");
                projects.AddToParent(stored, profiles);

                // No line of the first commit sets the communicator's brand list (the brands it
                // supports); while it is empty every node is listed as not supported and offered to
                // no view. The test gives it the brand the stand-in reports (its brand byte 6), as that setting would.
                typeof(WirelessPlugin).Assembly.GetType("Honeywell.WirelessTool.WirelessPlugin.ToolGlobals").GetField("strBrandInformation")
                    .SetValue(null, ((int)Honeywell.WirelessTool.WirelessInterfaces.FireBrand.FIREWARE).ToString());
                // A detection dialog still open after half a minute: the user gives up on it.
                user.Answer("USBDetection", form =>
                {
                    Timer giveUp = new Timer { Interval = 30000 };
                    giveUp.Tick += delegate { giveUp.Stop(); form.Close(); };
                    giveUp.Start();
                });
                PreCommHost.Find<Button>(WirelessPlugin.objBaseFormTillDatabaseOp, "buttonContinue").PerformClick();
                // Under Mono the maximized communicator, an MDI child docked to fill, and the MDI
                // client resize each other without end (DoEvents never returns); the user restores it.
                WirelessPlugin.objScanForm.WindowState = FormWindowState.Normal;
                PreCommHost.WaitFor(() => WirelessPlugin.objScanForm != null
                    && WirelessPlugin.objScanForm.lstGUINodesGateways.Count + WirelessPlugin.objScanForm.lstGUINodesInRange.Count >= 6, 60000);
                PreCommTests.Screenshot("communicator");

                program.Click(program.ToolbarItem(2101));
                PrecommOptionsSelection options = program.MainFrame.MdiChildren.OfType<PrecommOptionsSelection>().Single();
                PreCommHost.Find<Button>(options, "btnNext").PerformClick();
                seen.Add(user.Messages.Any(m => m.Contains("select an installation mode")) && !program.MainFrame.MdiChildren.OfType<MainContainer>().Any() ? "asked for a mode" : "did not ask: " + string.Join("|", user.Messages));
                PreCommHost.Find<RadioButton>(options, "rbAdvanceInstallation").Checked = true;
                // Under Mono a maximized MDI child puts menu items without text on the main menu,
                // where the main frame's window-menu lookup stops; the user restores the screen first.
                options.WindowState = FormWindowState.Normal;
                string[] offered = null;
                user.Answer("NodeScan", form =>
                {
                    CheckedListBox list = PreCommTests.AllControls(form).OfType<CheckedListBox>().First();
                    offered = list.Items.Cast<object>().Select(o => o.ToString().Split(' ')[0]).OrderBy(s => s).ToArray();
                    for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, true);
                    PreCommTests.AllControls(form).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                });
                PreCommHost.Find<Button>(options, "btnNext").PerformClick();
                MainContainer main = program.MainFrame.MdiChildren.OfType<MainContainer>().Single();
                ListView profileRows = PreCommTests.ProfileRows(main);
                seen.Add("profiles: " + string.Join(",", profileRows.Items.Cast<ListViewItem>().Select(i => i.Text.Trim()).ToArray()));
                seen.Add(offered == null ? "no scan dialog" : "scan dialog: " + string.Join(",", offered));
                ListView nodes = PreCommTests.NodeRows(main);
                seen.Add("nodes: " + nodes.Items.Count);
                profileRows.Items[0].Selected = true;
                Panel panel = PreCommHost.Field<Panel>(main, "propertyPanel");
                PreCommHost.WaitFor(() => panel.Controls.Count == 1 && panel.Controls[0] is ProfileProperty, 5000);
                seen.Add("panel: " + string.Join(",", panel.Controls.Cast<Control>().Select(c => c.GetType().Name)));
                PreCommTests.Screenshot("main-container");

                return seen.ToArray();
            }
        }
    }
}
