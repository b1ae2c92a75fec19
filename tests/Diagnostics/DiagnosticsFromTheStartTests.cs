using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.Comm;
using Tests.PreComm;
using ToolFramework;
using Xunit;

namespace Tests.Diagnostics
{
    /// <summary>
    /// The diagnostic view's jobs from the program's start (PreCommProgram: Config.config, the
    /// wireless plug-in, a jobsite made on its start screens) on the radio adapter stand-in's two
    /// gateways and their devices: the communicator lists them, Screen > Diagnostics starts the
    /// view, and its Tools items do the jobs, each dialog answered as a user would.
    /// </summary>
    public class DiagnosticsFromTheStartTests : IClassFixture<RadioAdapterFixture>
    {
        public DiagnosticsFromTheStartTests(RadioAdapterFixture radio)
        {
        }

        /// <summary>
        /// Tools > Find Wireless Nodes: the plug-in's scan dialog offers the communicator's nodes,
        /// the connect dialog lists the gateways in its gateways group (and again among the nodes),
        /// the gateway's password is asked, and its topology fills the view's table: its three
        /// devices under the gateway (slot 50); the history, snapshots and communication-mode
        /// items are then enabled. View > System Diagnostics opens the same connect dialog.
        /// </summary>
        [Fact]
        public void FindAndConnectAGateway_RetrievesItsTopology()
        {
            string[] result = PreCommProgram.Run(FindAndConnect);
            Assert.Equal(new[] { "enabled 1421 1423", "scan: 100001,100002,197245,200001,200002,200004",
                "connect: 100001 gateway,100001,100002 gateway,100002,200001,200002,197245,200004", "password asked",
                "topology 200001/1/50 200002/2/50 197245/3/50", "enabled 1421 1423 1420 1424 1429",
                // Under Mono the drawing on the canvas (WPF) fails after the table is filled.
                "Some communication error retry." }, result);
        }

        private static string[] FindAndConnect(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                OpenDiagnostics(program, user);
                seen.Add("enabled " + Enabled(program));
                Connect(program, user, "100001", seen);
                seen.Add("topology " + string.Join(" ", Topology(program).Rows.Cast<System.Data.DataRow>()
                    .Select(r => r[1].ToString().TrimStart('0') + "/" + r[0] + "/" + r[5]).ToArray()));
                seen.Add("enabled " + Enabled(program));

                seen.AddRange(user.Messages);
                return seen.ToArray();
            }
        }

        /// <summary>
        /// Tools > Retrieving History Events with the gateway connected: the gateway's events come
        /// in the events window; its Export writes them into a spreadsheet (the Excel stand-in's
        /// file), its Save keeps them in the jobsite; after the jobsite is closed and opened again,
        /// Tools > Show History lists them again.
        /// </summary>
        [Fact]
        public void History_RetrievedExportedSavedAndShownAfterReopening()
        {
            string[] result = PreCommProgram.Run(History);
            Assert.Equal(new[] { "events: Mode Change, Device Found 200001, Device Found 200002, Device Found 197245",
                "spreadsheet: Mode Change,Device Found,200001,200002,197245", "<file> Successfully saved", "History events save message.",
                "reopened: 1421 1423 1422", "saved events: Mode Change, Device Found 200001, Device Found 200002, Device Found 197245" }, result);
        }

        private static string[] History(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                OpenDiagnostics(program, user);
                Connect(program, user, "100001", new List<string>());
                int nBefore = user.Messages.Count;
                Tool(program, 1420).PerformClick();
                Form events = EventsWindow(program);
                seen.Add("events: " + Events(events));

                string strFile = Path.Combine(program.Folder, "events.xls");
                user.Answer("SaveFileDialog", PreCommProgram.ChooseFileOnceSettled(strFile, "Save"));
                PreCommTests.Click(events, "btnExport");
                PreCommHost.WaitFor(() => File.Exists(strFile), 10000);
                seen.Add("spreadsheet: " + (File.Exists(strFile) ? string.Join(",", new[] { "Mode Change", "Device Found", "200001", "200002", "197245" }.Where(File.ReadAllText(strFile).Contains).ToArray()) : "none"));
                PreCommTests.Click(events, "btnSave");
                seen.AddRange(user.Messages.Skip(nBefore).Select(m => m.Replace(strFile, "<file>")));
                PreCommTests.Click(events, "btnClose");

                // The user closes the jobsite, opens it again and goes back to the view.
                ReopenJobsite(user);
                program.OpenCommunicator(user);
                MenuItem(program, 1302).PerformClick();
                WirelessPlugin.objScanForm.WindowState = FormWindowState.Normal;
                seen.Add("reopened: " + Enabled(program));
                Tool(program, 1422).PerformClick();
                seen.Add("saved events: " + Events(EventsWindow(program)));
                return seen.ToArray();
            }
        }

        /// <summary>
        /// The user closes the jobsite on its screen and opens it again (its Open, the file dialog).
        /// </summary>
        internal static void ReopenJobsite(UserAtScreen user)
        {
            string strJobsite = WirelessPlugin.m_objIProjectMgr.GetActiveDatabaseName();
            PreCommTests.Click(WirelessPlugin.objBaseFormTillDatabaseOp, "buttonClose");
            user.Answer("SaveFileDialog", PreCommProgram.ChooseFileOnceSettled(strJobsite, "Open"));
            PreCommTests.Click(WirelessPlugin.objBaseFormTillDatabaseOp, "buttonOpen");
        }

        /// <summary>The events window the view opens (it maximizes it: the user restores it, see OpenDiagnostics).</summary>
        internal static Form EventsWindow(PreCommProgram program)
        {
            Form events = program.MainFrame.MdiChildren.First(f => f.GetType().Name == "EventManagementDisplayForm");
            events.WindowState = FormWindowState.Normal;
            return events;
        }

        /// <summary>
        /// Tools > Download Network Snapshots with the gateway connected, in the Mesh Wireless view
        /// (the communicator the view titles so): the gateway's snapshot log is read (five
        /// snapshots holding 0, 0, 1, 2 and 3 topology packets).
        /// </summary>
        [Fact]
        public void Snapshots_Downloaded()
        {
            string[] result = PreCommProgram.Run(Snapshots);
            Assert.Equal(new[] { "active: Mesh Wireless", "snapshot log: 5 0 0 1 2 3" }, result);
        }

        private static string[] Snapshots(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                OpenDiagnostics(program, user);
                Connect(program, user, "100001", new List<string>());
                int nBefore = user.Messages.Count;
                seen.Add("active: " + program.MainFrame.ActiveMdiChild.Text);
                Tool(program, 1424).PerformClick();
                List<byte[]> log = PreCommHost.Field<List<byte[]>>(View(), "m_objEventEntitiesList");
                seen.Add("snapshot log: " + (log == null || log.Count == 0 ? "none" : string.Join(" ", log[0].Select(b => b.ToString()).ToArray())));
                seen.AddRange(user.Messages.Skip(nBefore));
                return seen.ToArray();
            }
        }

        /// <summary>
        /// Live events: Tools > Start Communication Mode puts the connected gateway in communication
        /// mode (the user confirms the commissioning dialog) and starts the view's live events;
        /// leaving the view (Screen > Site Survey) stops them.
        /// </summary>
        [Fact]
        public void LiveEvents_StartedAndStopped()
        {
            string[] result = PreCommProgram.Run(LiveEvents);
            Assert.Equal(new[] { "dialog: Commissioning Mode", "live events: LIVE_EVENTS, the item reads End Communication Mode Entered", "live events: NONE" }, result);
        }

        private static string[] LiveEvents(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                OpenDiagnostics(program, user);
                Connect(program, user, "100001", new List<string>());
                int nBefore = user.Messages.Count;
                user.Answer("Start_Commissioning", form =>
                {
                    seen.Add("dialog: " + form.Text);
                    PreCommTests.Press(PreCommTests.AllControls(form).OfType<Button>().First(b => b.Text == "OK"));
                });
                Tool(program, 1429).PerformClick();
                seen.Add("live events: " + Honeywell.WirelessTool.DiagnosticView.DiagnosticsGlobal.enumFeatureUnderExecution + ", the item reads " + Tools(program).First(i => i.MenuCode == 1429).Text);
                MenuItem(program, 1303).PerformClick();
                WirelessPlugin.objScanForm.WindowState = FormWindowState.Normal;
                PreCommHost.WaitFor(() => false, 1000);
                seen.Add("live events: " + Honeywell.WirelessTool.DiagnosticView.DiagnosticsGlobal.enumFeatureUnderExecution);
                seen.AddRange(user.Messages.Skip(nBefore));
                return seen.ToArray();
            }
        }

        /// <summary>The events window's rows as its grid shows them: each event's name and the serial of its device.</summary>
        internal static string Events(Form events)
        {
            DataGridView grid = PreCommTests.AllControls(events).OfType<DataGridView>().First(g => g.Visible);
            return string.Join(", ", grid.Rows.Cast<DataGridViewRow>().Select(r => (Convert.ToString(r.Cells[1].Value) + " " +
                System.Text.RegularExpressions.Regex.Match(string.Join(" ", r.Cells.Cast<DataGridViewCell>().Skip(3).Select(c => Convert.ToString(c.Value)).ToArray()), @"Serial Number:? 0*(\d+)").Groups[1].Value).Trim()).ToArray());
        }

        /// <summary>
        /// From the start screens to the diagnostic view: a jobsite, the communicator listing the
        /// stand-in's six nodes, then Screen > Diagnostics (1302).
        /// </summary>
        internal static void OpenDiagnostics(PreCommProgram program, UserAtScreen user)
        {
            program.CreateJobsite(user, "Site1");
            program.OpenCommunicator(user);
            MenuItem(program, 1302).PerformClick();
            // The communicator loads anew with the topology screen, maximized: under Mono it and
            // the MDI client resize each other without end; the user restores it.
            WirelessPlugin.objScanForm.WindowState = FormWindowState.Normal;
            PreCommHost.WaitFor(() => WirelessPlugin.objScanForm.lstGUINodesGateways.Count + WirelessPlugin.objScanForm.lstGUINodesInRange.Count >= 6, 60000);
        }

        /// <summary>
        /// Tools > Find Wireless Nodes (1421): the plug-in's scan dialog (the user ticks every
        /// node), the connect dialog (the user picks the gateway in the gateways group and
        /// connects) and the gateway's password (the stand-in's).
        /// </summary>
        internal static void Connect(PreCommProgram program, UserAtScreen user, string strGateway, List<string> seen)
        {
            user.Answer("NodeScan", form => seen.Add("scan: " + string.Join(",", PreCommProgram.TickAll(form))));
            user.Answer("ConnectNode", form =>
            {
                ListView nodes = PreCommTests.AllControls(form).OfType<ListView>().Single();
                seen.Add("connect: " + string.Join(",", nodes.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text.TrimStart('0') + (i.Group == nodes.Groups[0] ? " gateway" : "")).ToArray()));
                nodes.Items.Cast<ListViewItem>().First(i => i.Group == nodes.Groups[0] && i.SubItems[1].Text.TrimStart('0') == strGateway).Selected = true;
                PreCommTests.Click(form, "btnConnect");
            });
            user.Answer("UserAuthenticationForm", form =>
            {
                seen.Add("password asked");
                PreCommTests.AllControls(form).OfType<TextBox>().Single().Text = "4321";
                Button ok = PreCommTests.AllControls(form).OfType<Button>().First(b => b.Text == "OK");
                PreCommTests.Press(ok);
                // A user presses OK again when the gateway gave no answer in time, and gives up after that.
                for (int i = 0; i < 2 && PreCommTests.AllControls(form).OfType<Label>().Last().Text.StartsWith("No response"); i++)
                    PreCommTests.Press(ok);
                if (form.Visible)
                {
                    seen.Add("password status: " + PreCommTests.AllControls(form).OfType<Label>().Last().Text);
                    PreCommTests.Press(PreCommTests.AllControls(form).OfType<Button>().First(b => b.Text == "Cancel"));
                }
            });
            Tool(program, 1421).PerformClick();
        }

        /// <summary>The view's topology table (the tests read the program's state, they set none).</summary>
        internal static System.Data.DataTable Topology(PreCommProgram program)
        {
            return PreCommHost.Field<System.Data.DataTable>(View(), "dtNetworkTopology");
        }

        /// <summary>The wireless plug-in's current view.</summary>
        internal static object View()
        {
            return ((WirelessPlugin)WirelessPlugin.m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin()).m_objICurrentViewPlugin;
        }

        /// <summary>The main menu's item with the given code.</summary>
        internal static CustomMenuItem MenuItem(PreCommProgram program, int nMenuCode)
        {
            return program.MainFrame.GetIMenuMgr().FindMenuItemByCode(nMenuCode);
        }

        /// <summary>The Tools menu's items as the user sees them on opening it (the view sets them as it opens).</summary>
        internal static CustomMenuItem[] Tools(PreCommProgram program)
        {
            CustomMenuItem tools = program.MainFrame.GetIMenuMgr().FindMenuItemByName("Tools");
            tools.ShowDropDown();
            Application.DoEvents();
            CustomMenuItem[] items = tools.DropDownItems.OfType<CustomMenuItem>().ToArray();
            tools.HideDropDown();
            return items;
        }

        /// <summary>The codes of the Tools items a user can press.</summary>
        internal static string Enabled(PreCommProgram program)
        {
            return string.Join(" ", Tools(program).Where(i => i.Enabled).Select(i => i.MenuCode.ToString()).ToArray());
        }

        /// <summary>A Tools item, pressed as the user does: only while it is enabled.</summary>
        internal static CustomMenuItem Tool(PreCommProgram program, int nMenuCode)
        {
            CustomMenuItem item = Tools(program).First(i => i.MenuCode == nMenuCode);
            if (!item.Enabled)
                throw new InvalidOperationException(item.Text + " is disabled");
            return item;
        }
    }
}
