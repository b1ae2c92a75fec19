using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView;
using Honeywell.WirelessTool.PreCommView.GUI;
using Honeywell.WirelessTool.WirelessInterfaces;
using Tests.Comm;
using ToolFramework;
using Xunit;

namespace Tests.PreComm
{
    /// <summary>
    /// The pre-commissioning view's jobs, run as the wireless plug-in creates the view, against
    /// the radio adapter stand-in; a UserAtScreen answers the dialogs as a user would.
    /// </summary>
    public class PreCommTests : IClassFixture<RadioAdapterFixture>
    {
        private readonly RadioAdapterFixture m_radio;

        public PreCommTests(RadioAdapterFixture radio)
        {
            m_radio = radio;
        }

        private static MainContainer OpenMainContainer(PreCommHost host, UserAtScreen user, string mode)
        {
            PrecommOptionsSelection options = host.MainFrame.MdiChildren.OfType<PrecommOptionsSelection>().Single();
            PreCommHost.Find<RadioButton>(options, mode).Checked = true;
            PreCommHost.Find<Button>(options, "btnNext").PerformClick();
            return host.MainFrame.MdiChildren.OfType<MainContainer>().Single();
        }


        internal static ListView NodeRows(MainContainer main)
        {
            return PreCommHost.Field<ListView>(PreCommHost.Field<NodeListViewer>(main, "nodeListViewer"), "lstNodes");
        }

        internal static ListView ProfileRows(MainContainer main)
        {
            return PreCommHost.Field<ListView>(PreCommHost.Field<ProfileListViewer>(main, "profileListViewer"), "lstProfiles");
        }

        internal static ListViewItem Row(ListView list, string text)
        {
            return list.Items.Cast<ListViewItem>().FirstOrDefault(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Any(si => si.Text.Trim().TrimStart('0') == text));
        }

        internal static ListViewItem NodeRow(ListView list, string serial)
        {
            ListViewItem row = Row(list, serial);
            Assert.True(row != null, serial + " not in " + string.Join("|", list.Items.Cast<ListViewItem>().Select(i => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text)))));
            return row;
        }

        /// <summary>Selects a row as a click does: the row alone becomes the selection.</summary>
        internal static T Select<T>(MainContainer main, ListView list, ListViewItem row) where T : Control
        {
            foreach (ListViewItem item in list.Items) item.Selected = false;
            row.Selected = true;
            Panel panel = PreCommHost.Field<Panel>(main, "propertyPanel");
            Assert.True(PreCommHost.WaitFor(() => panel.Controls.Count == 1 && panel.Controls[0] is T));
            return (T)panel.Controls[0];
        }

        internal static void Click(Control parent, string button)
        {
            Button b = PreCommHost.Find<Button>(parent, button);
            Assert.True(b.Enabled, button + " is disabled");
            // As a mouse click does; PerformClick skips a button that cannot take the focus.
            typeof(Button).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(b, new object[] { EventArgs.Empty });
        }

        internal static Action<Form> TypeText(string text)
        {
            return form => { ((TextInputForm)form).TextValue = text; Click(form, "btnOK"); };
        }

        private static WirelessNode Node(string serial, NodeType type, NodeState state)
        {
            return new WirelessNode { SerialNo = serial, Type = type, State = state };
        }

        /// <summary>
        /// What a user fills in for a profile on a node or profile panel in edit mode: network ID,
        /// country, brand and panel type, mesh type, no daylight saving, a generated key, power
        /// where the panel has it, and the frequencies (the dialog's OK keeps the surveyed ones).
        /// </summary>
        internal static void FillIn(Control panel, UserAtScreen user, string networkId)
        {
            Click(panel, "btnEdit");
            PreCommHost.Find<TextBox>(panel, "txtNetworkID").Text = networkId;
            // The profile panel keeps its country list hidden and empty.
            foreach (string combo in new[] { "cmbCountry", "comboBoxFirePanelBrand", "cmbPanelType", "comboBoxMeshNetworkType" })
            {
                ComboBox box = PreCommHost.Find<ComboBox>(panel, combo);
                if (box.Items.Count > 0) box.SelectedIndex = 0;
            }
            PreCommHost.Find<RadioButton>(panel, "radioButtonDLDisable").Checked = true;
            Control[] power = panel.Controls.Find("cbxTxPower", true);
            if (power.Length > 0) ((ComboBox)power[0]).SelectedIndex = 0;
            Click(panel, "btnAutoGenerate");
            user.Answer("AdvancedProfile", form => Click(form, "btnOK"));
            Click(panel, "btnConfigure");
        }

        /// <summary>With PRECOMM_SHOTS set to a folder, saves the screen there (import, under Xvfb).</summary>
        internal static void Screenshot(string name)
        {
            string folder = Environment.GetEnvironmentVariable("PRECOMM_SHOTS");
            if (folder == null) return;
            PreCommHost.WaitFor(() => false, 1000);
            System.Diagnostics.ProcessStartInfo psi = new System.Diagnostics.ProcessStartInfo("import", "-window root " + Path.Combine(folder, name + ".png"));
            psi.UseShellExecute = false;
            using (System.Diagnostics.Process p = System.Diagnostics.Process.Start(psi)) p.WaitForExit(20000);
        }

        [Fact]
        public void FindWirelessDevices_ButtonMenuAndTimer_ColourRowsAgainstLastScan()
        {
            using (PreCommHost host = new PreCommHost(m_radio.Comm))
            using (UserAtScreen user = new UserAtScreen())
            {
                host.ScanAnswer.Add(Node("200002", NodeType.Detector, NodeState.FactoryFresh));
                host.ScanAnswer.Add(Node("200004", NodeType.Sounder, NodeState.FactoryFresh));
                MainContainer main = OpenMainContainer(host, user, "rbAdvanceInstallation");
                ListView rows = NodeRows(main);
                Assert.Equal(2, rows.Items.Count);

                // The button: the Sounder has gone, an MCP has come; the user agrees to clear.
                host.ScanAnswer.RemoveAt(1);
                host.ScanAnswer.Add(Node("197245", NodeType.MCP, NodeState.FactoryFresh));
                ToolStrip strip = PreCommHost.Field<ToolStrip>(PreCommHost.Field<NodeListViewer>(main, "nodeListViewer"), "toolStripNode");
                strip.Items["btnFindNode"].PerformClick();
                Assert.Contains(user.Messages, m => m.Contains("clear the scanned devices"));
                Assert.True(3 == rows.Items.Count, string.Join("|", rows.Items.Cast<ListViewItem>().Select(i => string.Join(",", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(x => x.Text)) + ":" + i.BackColor.Name)));
                Assert.Equal(System.Drawing.Color.LightGreen, NodeRow(rows, "200002").BackColor);
                Assert.Equal(System.Drawing.Color.LightGreen, NodeRow(rows, "197245").BackColor);
                Assert.Equal(System.Drawing.Color.Red, NodeRow(rows, "200004").BackColor);

                // The Tools menu item forgets the last scan, so the cleared list holds only what
                // this scan found.
                host.ScanAnswer.Clear();
                host.ScanAnswer.Add(Node("200004", NodeType.Sounder, NodeState.FactoryFresh));
                PreCommHost.ToolsMenu.DropDownItems[ControlStringsText("FINDWIRELESSDEVICES")].PerformClick();
                Assert.Equal(1, rows.Items.Count);
                Assert.Equal(System.Drawing.Color.LightGreen, NodeRow(rows, "200004").BackColor);

                // The timer scans by itself (three minutes in the program, shortened here): the
                // Detector is back, the Sounder has gone.
                host.ScanAnswer.Clear();
                host.ScanAnswer.Add(Node("200002", NodeType.Detector, NodeState.FactoryFresh));
                try
                {
                    NodeListViewer.timerSCan.Interval = 500;
                    Assert.True(PreCommHost.WaitFor(() => Row(rows, "200002") != null && Row(rows, "200002").BackColor == System.Drawing.Color.LightGreen, 15000));
                    Assert.Equal(System.Drawing.Color.Red, NodeRow(rows, "200004").BackColor);
                }
                finally
                {
                    NodeListViewer.timerSCan.Stop();
                    NodeListViewer.timerSCan.Interval = 180000;
                }
            }
        }

        internal static string ControlStringsText(string key)
        {
            return (string)typeof(PreCommPlugin).Assembly.GetType("Honeywell.WirelessTool.PreCommView.ControlStrings")
                .GetProperty(key, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        }

        [Fact]
        public void Profiles_AddRenameDeleteSortEditApplySaveAsDiscardAutoKey()
        {
            using (PreCommHost host = new PreCommHost(m_radio.Comm))
            using (UserAtScreen user = new UserAtScreen())
            {
                MainContainer main = OpenMainContainer(host, user, "rbAdvanceInstallation");
                ProfileListViewer viewer = PreCommHost.Field<ProfileListViewer>(main, "profileListViewer");
                ListView rows = ProfileRows(main);
                ToolStrip strip = PreCommHost.Field<ToolStrip>(viewer, "toolStripProfile");

                user.Answer("TextInputForm", TypeText("Alpha"));
                strip.Items["btnAddProfile"].PerformClick();
                user.Answer("TextInputForm", TypeText("Beta"));
                strip.Items["btnAddProfile"].PerformClick();
                Assert.Equal(new[] { "Alpha", "Beta" }, rows.Items.Cast<ListViewItem>().Select(i => i.Text.Trim()).ToArray());
                Assert.Equal(2, host.Profiles.EntityCollection.Count);

                // Sort by name: a click on the column hands ProfileListSorter the column and flips
                // the order (Mono's ListView does not re-sort the rows already shown).
                typeof(ListView).GetMethod("OnColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(rows, new object[] { new ColumnClickEventArgs(0) });
                Assert.Equal(SortOrder.Ascending, rows.Sorting);

                // Rename Beta to Gamma.
                Select<ProfileProperty>(main, rows, Row(rows, "Beta"));
                user.Answer("TextInputForm", TypeText("Gamma"));
                ((ToolStripMenuItem)PreCommHost.Field<ContextMenuStrip>(viewer, "contextProfile").Items["mnuRenameProfile"]).PerformClick();
                Assert.NotNull(Row(rows, "Gamma"));
                Assert.Equal("Gamma", ((Entity)Row(rows, "Gamma").Tag).Name);

                // Edit and apply: a network ID; first the mistake of an empty one.
                ProfileProperty property = Select<ProfileProperty>(main, rows, Row(rows, "Gamma"));
                Click(property, "btnEdit");
                TextBox networkId = PreCommHost.Find<TextBox>(property, "txtNetworkID");
                // A new profile in advanced mode starts blank: the user picks power, mesh type,
                // daylight saving and a key.
                PreCommHost.Find<ComboBox>(property, "cbxTxPower").SelectedIndex = 0;
                PreCommHost.Find<ComboBox>(property, "comboBoxMeshNetworkType").SelectedIndex = 0;
                PreCommHost.Find<RadioButton>(property, "radioButtonDLDisable").Checked = true;
                Click(property, "btnAutoGenerate");
                networkId.Text = string.Empty;
                Click(property, "btnSave");
                Assert.Contains(user.Messages, m => m.Contains("enter the network ID"));
                networkId.Text = "77";
                Click(property, "btnSave");
                Assert.Contains(user.Messages, m => m.Contains("Changes applied"));
                Assert.Equal("77", ((Entity)Row(rows, "Gamma").Tag).GetPropertyValue("NetworkID"));

                // Discard brings back the applied values; auto key makes a new 16-digit key.
                Click(property, "btnEdit");
                networkId.Text = "99";
                Click(property, "btnDiscard");
                Assert.Equal("77", networkId.Text);
                Click(property, "btnEdit");
                MaskedTextBox key = PreCommHost.Find<MaskedTextBox>(property, "txtSecurityKey");
                string oldKey = key.Text;
                Click(property, "btnAutoGenerate");
                Assert.NotEqual(oldKey, key.Text);
                Assert.Matches("^[0-9A-F]{16}$", key.Text.Replace(" ", "").Replace("-", ""));

                // Save as a new profile.
                user.Answer("TextInputForm", TypeText("Delta"));
                Click(property, "btnSaveAs");
                Assert.True(PreCommHost.WaitFor(() => Row(rows, "Delta") != null));
                Assert.Equal("77", ((Entity)Row(rows, "Delta").Tag).GetPropertyValue("NetworkID"));

                // Delete Alpha.
                Select<ProfileProperty>(main, rows, Row(rows, "Alpha"));
                strip.Items["btnRemove"].PerformClick();
                Assert.Null(Row(rows, "Alpha"));
                Assert.DoesNotContain(host.Profiles.EntityCollection.Cast<Entity>(), p => p.Name == "Alpha");
            }
        }

        [Fact]
        public void FrequencySettings_AdvancedProfileTicksTheSurveyedChannels()
        {
            using (PreCommHost host = new PreCommHost(m_radio.Comm, 36))
            using (UserAtScreen user = new UserAtScreen())
            {
                MainContainer main = OpenMainContainer(host, user, "rbAdvanceInstallation");
                ListView rows = ProfileRows(main);
                user.Answer("TextInputForm", TypeText("Freq"));
                PreCommHost.Field<ToolStrip>(PreCommHost.Field<ProfileListViewer>(main, "profileListViewer"), "toolStripProfile").Items["btnAddProfile"].PerformClick();
                ProfileProperty property = Select<ProfileProperty>(main, rows, Row(rows, "Freq"));
                Click(property, "btnEdit");

                // The site survey found channels 1 and 3 usable: the dialog ticks them, and OK keeps them.
                string[] ticked = null;
                user.Answer("AdvancedProfile", form =>
                {
                    ticked = PreCommHost.Find<ListView>(form, "listFrequency").CheckedItems.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                    Click(form, "btnOK");
                });
                Click(property, "btnConfigure");
                Assert.Equal(new[] { "Channel Channel_1", "Channel Channel_3" }, ticked);
                List<RegionConfiguration.Frequency> chosen = PreCommHost.Field<List<RegionConfiguration.Frequency>>(property, "m_objCurrentFreqSettings");
                Assert.Equal(new[] { "Channel_1", "Channel_3" }, chosen.Select(f => f.ChannelName).ToArray());
            }
        }

        [Fact]
        public void SendProfile_ToOneNodeAndToSeveral()
        {
            using (PreCommHost host = new PreCommHost(m_radio.Comm, 36))
            using (UserAtScreen user = new UserAtScreen())
            {
                host.ScanAnswer.Add(Node("200002", NodeType.Detector, NodeState.FactoryFresh));
                host.ScanAnswer.Add(Node("200004", NodeType.Sounder, NodeState.FactoryFresh));
                host.ScanAnswer.Add(Node("197245", NodeType.MCP, NodeState.FactoryFresh));
                MainContainer main = OpenMainContainer(host, user, "rbAdvanceInstallation");
                ListView nodes = NodeRows(main);

                // One node: fill in its profile and apply it, which adds it to the profile list
                // under the name the user gives; then send it.
                NodeProperty node = Select<NodeProperty>(main, nodes, NodeRow(nodes, "200002"));
                FillIn(node, user, "12");
                user.Answer("TextInputForm", TypeText("Site profile"));
                Click(node, "btnApply");
                Click(node, "btnSend");
                Assert.Contains(user.Messages, m => m.Contains("successfully sent to the device"));
                Assert.Equal(ControlStringsText("PRECOMMISSION"), NodeRow(nodes, "200002").SubItems[3].Text);
                ListView profiles = ProfileRows(main);
                Assert.NotNull(Row(profiles, "Site profile"));

                // Several nodes: the profile goes to the factory fresh devices that are ticked.
                ProfileProperty profile = Select<ProfileProperty>(main, profiles, Row(profiles, "Site profile"));
                FillIn(profile, user, "12");
                Click(profile, "btnSave");
                string[] statuses = null;
                user.Answer("PrecommissionDevice", form =>
                {
                    PreCommHost.Find<CheckBox>(form, "chkbxSelectAll").Checked = true;
                    Click(form, "btnSendProfile");
                    Timer wait = new Timer { Interval = 200 };
                    wait.Tick += (s, e) =>
                    {
                        if (!PreCommHost.Find<Button>(form, "btnClose").Enabled) return;
                        wait.Stop();
                        statuses = PreCommHost.Find<ListView>(form, "lstviewFactoryDefaultDevices").Items.Cast<ListViewItem>().Select(i => i.Text.TrimStart('0') + "=" + i.SubItems[2].Text).ToArray();
                        Click(form, "btnClose");
                    };
                    wait.Start();
                });
                Click(profile, "btnSendToDevices");
                Assert.Equal(new[] { "200004=Success", "197245=Success" }, statuses);
                Assert.Contains(user.Messages, m => m.Contains("Profile sending completed") && m.Contains(": 2") && m.Contains(": 0"));
            }
        }

        [Fact]
        public void RetrieveResetAuthenticate_AgainstTheStandIn()
        {
            using (PreCommHost host = new PreCommHost(m_radio.Comm))
            using (UserAtScreen user = new UserAtScreen())
            {
                host.ScanAnswer.Add(Node("200001", NodeType.FNM225A, NodeState.FN_PRECOMMISSIONED));
                host.ScanAnswer.Add(Node("200002", NodeType.Detector, NodeState.FN_PRECOMMISSIONED));
                MainContainer main = OpenMainContainer(host, user, "rbAdvanceInstallation");
                ListView nodes = NodeRows(main);

                // Reset the Detector: it becomes new, with the defaults, and asks for a profile.
                NodeProperty node = Select<NodeProperty>(main, nodes, NodeRow(nodes, "200002"));
                Click(node, "btnReset");
                Assert.Contains(user.Messages, m => m.Contains("has been reset"));
                Entity detector = (Entity)NodeRow(nodes, "200002").Tag;
                Assert.Equal(((int)NodeState.NEW).ToString(), detector.GetPropertyValue("NodeState"));
                Assert.Equal(ControlStringsText("FACTORYFRESH"), NodeRow(nodes, "200002").SubItems[3].Text);

                // The FNM225A must be authenticated: a wrong password refuses the retrieve.
                node = Select<NodeProperty>(main, nodes, NodeRow(nodes, "200001"));
                host.Password = "0000";
                Click(node, "btnRetrieve");
                Assert.Contains(user.Messages, m => m.Contains("could not be retrieved"));
                Assert.False(m_radio.Comm.IsNodeAuthenticated(host.ScanAnswer[0]));

                // With its password the node is authenticated and its profile retrieved; the user
                // adds it to the list.
                host.Password = "1111";
                user.Answer("TextInputForm", TypeText("Retrieved"));
                Click(node, "btnRetrieve");
                Assert.Contains(user.Messages, m => m.Contains("successfully retrieved"));
                Assert.True(m_radio.Comm.IsNodeAuthenticated(host.ScanAnswer[0]));
                Assert.NotNull(Row(ProfileRows(main), "Retrieved"));
            }
        }

        [Fact]
        public void DeviceLabelsAndExportProfile()
        {
            using (PreCommHost host = new PreCommHost(m_radio.Comm, 36))
            using (UserAtScreen user = new UserAtScreen())
            {
                host.ScanAnswer.Add(Node("200002", NodeType.Detector, NodeState.FactoryFresh));
                host.ScanAnswer.Add(Node("200004", NodeType.Sounder, NodeState.FactoryFresh));
                MainContainer main = OpenMainContainer(host, user, "rbAdvanceInstallation");

                // Labels: the grid lists the scanned devices; a label is typed for the first.
                user.Answer("Set_Device_Labels", form =>
                {
                    DataGridView grid = PreCommHost.Find<DataGridView>(form, "gridDevicelabels");
                    grid[2, 0].Value = "Hall-1";
                    Click(form, "btnSave");
                    Click(form, "btnClose");
                });
                PreCommHost.ToolsMenu.DropDownItems[ControlStringsText("SET_DEVICE_LABEL")].PerformClick();
                Assert.Contains(user.Messages, m => m.Contains("successfully saved for device labels"));
                Entity label = host.Project.EntityCollection.GetEntity("DeviceLabels").EntityCollection.Cast<Entity>().Single();
                Assert.Equal("Hall-1", label.GetPropertyValue("DeviceLabel"));
                Assert.Equal("200002", label.GetPropertyValue("SerialNumber"));

                // Export: without a selected profile only a message; then a profile to a CSV file.
                ToolStripItem export = PreCommHost.ToolsMenu.DropDownItems[ControlStringsText("EXPORTPROFILE")];
                export.PerformClick();
                Assert.Contains(user.Messages, m => m.Contains("No profile is selected"));
                ListView profiles = ProfileRows(main);
                user.Answer("TextInputForm", TypeText("Export me"));
                PreCommHost.Field<ToolStrip>(PreCommHost.Field<ProfileListViewer>(main, "profileListViewer"), "toolStripProfile").Items["btnAddProfile"].PerformClick();
                ProfileProperty profile = Select<ProfileProperty>(main, profiles, Row(profiles, "Export me"));
                FillIn(profile, user, "34");
                Click(profile, "btnSave");
                string file = Path.Combine(Path.GetTempPath(), "precomm-export.csv");
                File.Delete(file);
                user.Answer("SaveFileDialog", form => SaveAs(form, file));
                export.PerformClick();
                string[] lines = File.ReadAllLines(file);
                Assert.Equal(2, lines.Length);
                Assert.StartsWith("Region,NetworkID,Country,SecurityKey,PanelType,FrequencyBand", lines[0]);
                Assert.Equal(19, lines[0].Split(',').Length);
                Assert.Equal("34", lines[1].Split(',')[1]);
            }
        }

        /// <summary>Types the file name into Mono's file dialog and presses its Save button.</summary>
        internal static void SaveAs(Form form, string file)
        {
            ComboBox name = form.Controls.Find("fileNameComboBox", true).OfType<ComboBox>().FirstOrDefault()
                ?? AllControls(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = file;
            Button save = AllControls(form).OfType<Button>().First(b => b.Text.Replace("&", "") == "Save");
            typeof(Button).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(save, new object[] { EventArgs.Empty });
        }

        internal static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in AllControls(c)) yield return d;
            }
        }
    }
}
