using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.Comm;
using Tests.PreComm;
using ToolFramework;
using Xunit;

namespace Tests.Plugin
{
    /// <summary>
    /// The wireless plug-in's communicator screens from the program's start (PreCommProgram: the
    /// jobsite made on the start screens, the communicator on the radio adapter stand-in's nodes),
    /// chosen on the menus and the toolbar as a user does.
    /// </summary>
    public class ViewsFromTheStartTests : IDisposable
    {
        // Each test has the stand-in's nodes as they ship: the tests change their passwords,
        // profiles and states.
        private readonly NodesFixture m_radio = new NodesFixture();

        public void Dispose()
        {
            m_radio.Dispose();
        }

        /// <summary>The stand-in with the node list it ships with (stubs/RadioAdapter/nodes.txt), whose device types the communicator names.</summary>
        public class NodesFixture : RadioAdapterFixture
        {
            public NodesFixture() : base(System.IO.File.ReadAllText(System.IO.Path.Combine(RepoRoot, "stubs/RadioAdapter/nodes.txt")))
            {
            }
        }

        /// <summary>
        /// The communicator takes the jobsite's region from the adapter's own scan record (the
        /// stand-in's node list: NA, 36 channels) and, opened by its button, shows its list wide
        /// enough for the list's columns; Screen > Site Survey (Communicator), Screen >
        /// Profile Assignment (Communicator), Screen > Diagnostics and the toolbar's site survey
        /// each load the communicator anew with that screen beside its list.
        /// </summary>
        [Fact]
        public void Screens_open_from_the_menus_and_toolbar()
        {
            string[] result = PreCommProgram.Run(OpenScreens);
            Assert.Equal(new[] { "region 1, 36 channels", "list shows its columns", "Site Survey (Communicator): uCtrlSiteSurvey", "Profile Assignment (Communicator): uctrlPreCommn",
                "Diagnostics: NetworkTopologyDetailed", "2103: uCtrlSiteSurvey" }, result);
        }

        private static string[] OpenScreens(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                program.CreateJobsite(user, "Site1");
                program.OpenCommunicator(user);
                List<string> seen = new List<string>();
                seen.Add("region " + WirelessPlugin.GetJobsiteRegionCode() + ", " + WirelessPlugin.IMAXChannels + " channels");
                DataGridView list = PreCommHost.Field<DataGridView>(WirelessPlugin.objScanForm, "gridCommunicator");
                int columns = list.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Sum(c => c.Width);
                seen.Add(list.Width >= columns ? "list shows its columns" : "list " + list.Width + " wide, its columns " + columns);
                foreach (string strItem in new[] { "Site Survey (Communicator)", "Profile Assignment (Communicator)", "Diagnostics" })
                {
                    MenuItem(program, strItem).PerformClick();
                    seen.Add(strItem + ": " + ScreenShown());
                }
                program.ToolbarItem(2103).PerformClick();
                seen.Add("2103: " + ScreenShown());
                return seen.ToArray();
            }
        }

        /// <summary>
        /// The communicator's commands from the start, on the profile assignment screen: two
        /// devices ticked in the list join the screen's selection and are reset from the list's
        /// menu; a ticked gateway's lock asks its password (a wrong one refused), sets a new one and
        /// locks it; it unlocks, locks again (its password known now) and, locked, is reset.
        /// </summary>
        [Fact]
        public void Resets_passwords_and_gateway_locks_from_the_communicators_menu()
        {
            string[] result = PreCommProgram.Run(Commands);
            Assert.Equal(new[] { "selected 200002,200004", "reset 200002 Successful, 200004 Successful",
                "Incorrect password.", "Gateway locked successfully.", "Gateway unlocked successfully.", "Gateway locked successfully.", "reset 100002 Successful" }, result);
        }

        private static string[] Commands(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                program.CreateJobsite(user, "Site1");
                program.OpenCommunicator(user);
                MenuItem(program, "Profile Assignment (Communicator)").PerformClick();
                ScreenShown();
                ScanForm objScanForm = WirelessPlugin.objScanForm;
                List<string> lstResets = new List<string>();
                objScanForm.mHandler.UpdateResetProgressEvent += (sender, e) => lstResets.Add(e.strSerialNo + " " + e.Result);
                List<string> seen = new List<string>();

                Tick("200002");
                Tick("200004");
                seen.Add("selected " + string.Join(",", PreCommTests.AllControls(objScanForm.uctrlPreComm).OfType<ListBox>().Single().Items.Cast<object>()));
                Command("Reset");
                PreCommHost.WaitFor(() => lstResets.Count == 2, 30000);
                seen.Add("reset " + string.Join(", ", lstResets));
                Tick("200002");
                Tick("200004");

                int nMessages = user.Messages.Count;
                Tick("100002");
                user.Answer("PasswordForm", Type("wrong-pass"));
                Command("Lock Gateway");
                user.Answer("PasswordForm", Type("8765"));
                user.Answer("GatewayLock", Type("Site#2"));
                Command("Lock Gateway");
                Command("Unlock Gateway");
                user.Answer("GatewayLock", Type("Site#3"));
                Command("Lock Gateway");
                lstResets.Clear();
                Command("Reset");
                PreCommHost.WaitFor(() => lstResets.Count == 1, 30000);
                seen.AddRange(user.Messages.Skip(nMessages));
                seen.Add("reset " + string.Join(", ", lstResets));
                return seen.ToArray();
            }
        }

        /// <summary>
        /// The communicator's scan is kept in the jobsite: the program closed with the communicator
        /// open, the jobsite opened again in a new start lists the scanned nodes as soon as the
        /// communicator opens, before any scan.
        /// </summary>
        [Fact]
        public void Scan_is_found_again_after_reopening_the_jobsite()
        {
            try
            {
                PreCommProgram.Run(ScanAndQuit);
                string[] result = PreCommProgram.Run(ReopenScan);
                Assert.Equal(new[] { "100001 100002 200001 200002 200003 200004" }, result);
            }
            finally
            {
                System.IO.File.Delete(SavedJobsite);
            }
        }

        private static readonly string SavedJobsite = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ViewsScan.mdb");

        private static string[] ScanAndQuit(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                program.CreateJobsite(user, "Site1");
                program.OpenCommunicator(user);
                program.MainFrame.Close();
                System.IO.File.Copy(System.IO.Path.Combine(program.Folder, "Site1.mdb"), SavedJobsite, true);
                return new string[0];
            }
        }

        private static string[] ReopenScan(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                Control objStart = WirelessPlugin.objBaseFormTillDatabaseOp;
                PreCommHost.Find<Button>(objStart, "buttonStart").PerformClick();
                user.Answer("SaveFileDialog", form =>
                {
                    PreCommTests.ChooseFile(form, SavedJobsite, "Open");
                });
                PreCommHost.Find<Button>(objStart, "buttonOpen").PerformClick();
                PreCommHost.Find<Button>(objStart, "buttonContinue").PerformClick();
                return new[] { string.Join(" ", WirelessPlugin.objScanForm.lstGUINodesOutOfRange.Select(n => n.SerialNo).Distinct().OrderBy(n => n)) };
            }
        }

        /// <summary>
        /// The topology screen's parts from the start (Screen > Diagnostics, a gateway ticked in
        /// the communicator): weak-link trouble reporting enabled from its Advanced options, and
        /// its history (retrieved from the gateway), statistics and neighbours chosen in its view list.
        /// </summary>
        [Fact]
        public void Topology_screen_parts_open_for_the_ticked_gateway()
        {
            string[] result = PreCommProgram.Run(TopologyParts);
            Assert.Equal(new[] { "selected 100001", "asked: Enable Now", "Reporting weak link troubles has been successfully enabled.", "History: History",
                "History takes time continue.", "history events listed", "neighbours: 3 rows" }, result);
        }

        private static string[] TopologyParts(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.NetworkTopologyDetailed objScreen = TopologyOfGateway(program, user, "100001");
                List<string> seen = new List<string>();
                seen.Add("selected " + (objScreen.objWirelessNodeSelectedOnCommunicator == null ? "none" : objScreen.objWirelessNodeSelectedOnCommunicator.SerialNo));

                int nMessages = user.Messages.Count;
                user.Answer("ReportWeakLinksEnable_Confirmation", form => { seen.Add("asked: " + PreCommTests.AllControls(form).OfType<Button>().First().Text); PreCommTests.AllControls(form).OfType<Button>().First().PerformClick(); });
                user.Answer("PasswordForm", Type("4321"));
                objScreen.buttonAdvancedFunctions.PerformClick();
                WirelessPlugin.objAdvancedFunctions.Items.Cast<ToolStripItem>().First(i => i.Text == "Report Weak Link Troubles").PerformClick();
                seen.AddRange(user.Messages.Skip(nMessages));

                foreach (string strView in new[] { "History" })
                {
                    objScreen.comboBoxGraphicalView.SelectedItem = strView;
                    seen.Add(strView + ": " + (objScreen.NetworkStats.Visible ? objScreen.NetworkStats.SelectedTab.Text : "hidden"));
                }
                objScreen.comboBoxGraphicalView.SelectedItem = "History";
                nMessages = user.Messages.Count;
                objScreen.btnUploadHistory.PerformClick();
                Func<int> fnEvents = () => PreCommTests.AllControls(objScreen.TabHistory).OfType<DataGridView>().Select(g => g.Rows.Count).FirstOrDefault();
                PreCommHost.WaitFor(() => fnEvents() > 0, 20000);
                seen.AddRange(user.Messages.Skip(nMessages));
                seen.Add(fnEvents() > 0 ? "history events listed" : "no history events");

                nMessages = user.Messages.Count;
                RetrieveNeighbors(user, objScreen, "4321");
                seen.AddRange(user.Messages.Skip(nMessages));
                seen.Add("neighbours: " + objScreen.gridNeighbors.Rows.Cast<DataGridViewRow>().Count(r => !r.IsNewRow) + " rows");
                return seen.ToArray();
            }
        }

        /// <summary>
        /// From the start to the topology screen (Screen > Diagnostics) with the gateway ticked in
        /// the communicator. The gateway is given its profile first: a factory fresh gateway has no
        /// network.
        /// </summary>
        internal static Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.NetworkTopologyDetailed TopologyOfGateway(PreCommProgram program, UserAtScreen user, string strGateway)
        {
            program.CreateJobsite(user, "Site1");
            program.OpenCommunicator(user);
            MenuItem(program, "Profile Assignment (Communicator)").PerformClick();
            ScreenShown();
            Tick(strGateway);
            PreCommTests.AllControls(WirelessPlugin.objScanForm.uctrlPreComm).OfType<Button>().First(b => b.Text == "Assign Profile").PerformClick();
            MenuItem(program, "Diagnostics").PerformClick();
            ScreenShown();
            Tick(strGateway);
            return WirelessPlugin.objNetworkTopologyDetailed;
        }

        /// <summary>
        /// The topology screen's Retrieve Neighbors, pressed on its Neighbors tab, clicked beside
        /// History (its saved statistics are shown through the WPF statistics control, which Mono
        /// lacks); the gateway's password is given when asked.
        /// </summary>
        internal static void RetrieveNeighbors(UserAtScreen user, Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.NetworkTopologyDetailed objScreen, string strPassword)
        {
            objScreen.comboBoxGraphicalView.SelectedItem = "History";
            try { objScreen.NetworkStats.SelectedTab = objScreen.NetworkStats.TabPages[2]; } catch (TypeLoadException) { }
            user.Answer("PasswordForm", Type(strPassword));
            objScreen.btnNeigborsUpload.PerformClick();
        }

        /// <summary>
        /// An unlocked gateway (firmware 3.0) reset from the communicator's menu: the user agrees
        /// to lock it, gives its password and a new one, holds the magnet to it when asked (the
        /// stand-in's installer does), and it is reset.
        /// </summary>
        [Fact]
        public void Unlocked_gateway_is_reset_with_the_magnet()
        {
            string[] result = PreCommProgram.Run(ResetUnlockedGateway);
            Assert.Equal(new[] { "The gateway will be locked before it is reset.", "reset 100001 Successful" }, result);
        }

        private static string[] ResetUnlockedGateway(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                program.CreateJobsite(user, "Site1");
                program.OpenCommunicator(user);
                MenuItem(program, "Profile Assignment (Communicator)").PerformClick();
                ScreenShown();
                List<string> lstResets = new List<string>();
                WirelessPlugin.objScanForm.mHandler.UpdateResetProgressEvent += (sender, e) => lstResets.Add(e.strSerialNo + " " + e.Result);
                Tick("100001");
                user.Answer("PasswordForm", Type("4321"));
                user.Answer("GatewayLock", Type("Site#1"));
                Command("Reset");
                PreCommHost.WaitFor(() => lstResets.Count == 1, 90000);
                List<string> seen = new List<string>(user.Messages);
                seen.Add("reset " + string.Join(", ", lstResets));
                return seen.ToArray();
            }
        }

        /// <summary>
        /// Profile assignment from the start: two factory fresh devices ticked in the communicator,
        /// Assign Profile sends them the profile, and the communicator then hears them holding it.
        /// </summary>
        [Fact]
        public void Profile_is_assigned_to_two_devices()
        {
            string[] result = PreCommProgram.Run(AssignProfile);
            Assert.Equal(new[] { "Profile assigned to 2 of 2 device(s).", "heard: PROFILEASSIGNEDTAMPER PROFILEASSIGNEDTAMPER" }, result);
        }

        private static string[] AssignProfile(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                program.CreateJobsite(user, "Site1");
                program.OpenCommunicator(user);
                MenuItem(program, "Profile Assignment (Communicator)").PerformClick();
                ScreenShown();
                Tick("200002");
                Tick("200004");
                Control objScreen = WirelessPlugin.objScanForm.uctrlPreComm;
                PreCommTests.AllControls(objScreen).OfType<Button>().First(b => b.Text == "Assign Profile").PerformClick();
                List<string> seen = new List<string>();
                seen.Add(PreCommTests.AllControls(objScreen).OfType<Label>().Last().Text);
                Func<string, NodeState> fnHeard = s => WirelessPlugin.objScanForm.lstGUINodesInRange.Where(n => n.SerialNo == s).Select(n => n.State).FirstOrDefault();
                PreCommHost.WaitFor(() => fnHeard("200002") == NodeState.PROFILEASSIGNEDTAMPER && fnHeard("200004") == NodeState.PROFILEASSIGNEDTAMPER, 30000);
                seen.Add("heard: " + string.Join(" ", new[] { "200002", "200004" }.Select(s => (int)fnHeard(s) == (int)NodeState.PROFILEASSIGNEDTAMPER ? "PROFILEASSIGNEDTAMPER" : ((int)fnHeard(s)).ToString())));
                seen.AddRange(user.Messages);
                return seen.ToArray();
            }
        }

        /// <summary>
        /// A site survey from the start: on the site survey screen a device in site survey mode
        /// (the stand-in's 200001 and 200003, surveyed together) ticked in the communicator is
        /// chosen, and its survey is retrieved and listed with its link pair.
        /// </summary>
        [Fact]
        public void Site_survey_is_run_for_a_ticked_device()
        {
            string[] result = PreCommProgram.Run(SiteSurvey);
            Assert.Equal(new[] { "Device 200003", "surveyed: 200003 with 200001" }, result);
        }

        private static string[] SiteSurvey(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                program.CreateJobsite(user, "Site1");
                program.OpenCommunicator(user);
                MenuItem(program, "Site Survey (Communicator)").PerformClick();
                ScreenShown();
                Tick("200003");
                Control objScreen = WirelessPlugin.objScanForm.uControl;
                List<string> seen = new List<string>();
                seen.Add(PreCommTests.AllControls(objScreen).OfType<Label>().First().Text);
                PreCommTests.AllControls(objScreen).OfType<Button>().First(b => b.Text == "Retrieve Site Survey").PerformClick();
                seen.AddRange(user.Messages);
                DataGridView objGrid = PreCommTests.AllControls(objScreen).OfType<DataGridView>().First();
                seen.Add("surveyed: " + string.Join(",", objGrid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value + " with " + r.Cells[2].Value)));
                return seen.ToArray();
            }
        }

        /// <summary>A command of the communicator's menu (the one its list opens).</summary>
        private static void Command(string strText)
        {
            PreCommHost.Field<DataGridView>(WirelessPlugin.objScanForm, "gridCommunicator").ContextMenuStrip.Items.Cast<ToolStripItem>().First(i => i.Text == strText).PerformClick();
        }

        /// <summary>Types the text into each box of a dialog and presses its first button.</summary>
        private static Action<Form> Type(string strText)
        {
            return form =>
            {
                foreach (TextBox objBox in PreCommTests.AllControls(form).OfType<TextBox>()) objBox.Text = strText;
                PreCommTests.AllControls(form).OfType<Button>().First().PerformClick();
            };
        }

        /// <summary>Ticks a node in the communicator's list: a click on its row's first cell.</summary>
        internal static void Tick(string strSerial)
        {
            DataGridView objGrid = PreCommHost.Field<DataGridView>(WirelessPlugin.objScanForm, "gridCommunicator");
            // The node's row among the gateways and devices in range (a node kept from the last
            // scan is listed out of range until the scan hears it).
            System.Reflection.MethodInfo objGatewayRows = typeof(ScanForm).GetMethod("getGatewayRows", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            Func<DataGridViewRow> fnRow = () => objGrid.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Convert.ToString(r.Cells["colSerialNumber"].Value) == strSerial
                && !WirelessPlugin.objScanForm.bIsScanIsOffByOpearation && (WirelessPlugin.objScanForm.lstGUINodesGateways.Any(n => n.SerialNo == strSerial)
                    ? r.Index <= (int)objGatewayRows.Invoke(WirelessPlugin.objScanForm, null)
                    : WirelessPlugin.objScanForm.lstGUINodesInRange.Any(n => n.SerialNo == strSerial) && r.Index <= (int)objGatewayRows.Invoke(WirelessPlugin.objScanForm, null) + WirelessPlugin.objScanForm.lstGUINodesInRange.Count + 1));
            PreCommHost.WaitFor(() => fnRow() != null, 60000);
            DataGridViewRow objRow = fnRow();
            typeof(DataGridView).GetMethod("OnCellClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(objGrid, new object[] { new DataGridViewCellEventArgs(0, objRow.Index) });
        }

        /// <summary>The item of the main menu with the given text.</summary>
        internal static ToolStripItem MenuItem(PreCommProgram program, string strText)
        {
            return program.MainFrame.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.Cast<ToolStripItem>()).First(i => i.Text == strText);
        }

        /// <summary>
        /// The screen the communicator shows beside its list, once it is loaded (the user restores
        /// the maximized communicator: under Mono, while it is maximized, the main frame's menu
        /// and toolbar items are not reached and the topology screen is not shown in it).
        /// </summary>
        internal static string ScreenShown()
        {
            ScanForm objScanForm = WirelessPlugin.objScanForm;
            objScanForm.WindowState = FormWindowState.Normal;
            PreCommHost.WaitFor(() => false, 1000);
            Control objScreen = PreCommTests.AllControls(objScanForm).FirstOrDefault(c => c.Visible && (c is Honeywell.WirelessTool.WirelessPlugin.PAL.uCtrlSiteSurvey
                || c is Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn || c is Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.NetworkTopologyDetailed));
            return objScreen == null ? "none" : objScreen.GetType().Name;
        }
    }
}
