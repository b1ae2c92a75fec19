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
    /// Rules of the pre-commissioning view that the jobs' tests (PreCommFromTheStart*Tests) do not
    /// reach, from the program's start on the radio adapter stand-in's nodes; and the steps those
    /// tests share (a UserAtScreen answers the dialogs as a user would).
    /// </summary>
    public class PreCommTests : IClassFixture<RadioAdapterFixture>
    {
        public PreCommTests(RadioAdapterFixture radio)
        {
        }

        /// <summary>
        /// A profile's empty network ID is refused; Discard brings back the applied values; Save As keeps them under a new
        /// name; a click on the name column sorts the list; Find wireless Devices on the Tools
        /// menu forgets the last scan, so the list holds only the devices this scan found.
        /// </summary>
        [Fact]
        public void PanelAndMenuRules_FromTheStart()
        {
            string[] result = PreCommProgram.Run(Rules);
            Assert.Equal(new[] { "asked for a mode", "scan dialog: 100001,100002,197245,200001,200002,200004",
                "network ID refused", "applied", "discarded: 77", "saved as: 77", "sorted Ascending", "found: 200004" }, result);
        }

        private static string[] Rules(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                MainContainer main = program.OpenPreCommissioning(user, seen);
                ToolStripMenuItem tools = AllControls(program.MainFrame).OfType<MenuStrip>().SelectMany(s => s.Items.OfType<ToolStripMenuItem>()).First(i => i.Name == "Tools");

                ListView rows = ProfileRows(main);
                ProfileProperty property = Select<ProfileProperty>(main, rows, Row(rows, "Stored"));
                FillIn(property, user, "77");
                TextBox networkId = PreCommHost.Find<TextBox>(property, "txtNetworkID");
                networkId.Text = string.Empty;
                int before = user.Messages.Count;
                Click(property, "btnSave");
                seen.Add(user.Messages.Skip(before).Any(m => m.Contains("enter the network ID")) ? "network ID refused" : "not refused: " + string.Join("|", user.Messages.Skip(before)));
                networkId.Text = "77";
                before = user.Messages.Count;
                Click(property, "btnSave");
                seen.Add(user.Messages.Skip(before).Any(m => m.Contains("Changes applied")) ? "applied" : "not applied: " + string.Join("|", user.Messages.Skip(before)));

                Click(property, "btnEdit");
                networkId.Text = "99";
                Click(property, "btnDiscard");
                seen.Add("discarded: " + networkId.Text);
                Click(property, "btnEdit");
                user.Answer("TextInputForm", TypeText("Copy"));
                Click(property, "btnSaveAs");
                PreCommHost.WaitFor(() => Row(rows, "Copy") != null);
                seen.Add(Row(rows, "Copy") == null ? "not saved as" : "saved as: " + ((Entity)Row(rows, "Copy").Tag).GetPropertyValue("NetworkID"));

                typeof(ListView).GetMethod("OnColumnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(rows, new object[] { new ColumnClickEventArgs(0) });
                seen.Add("sorted " + rows.Sorting);

                user.Answer("NodeScan", form =>
                {
                    CheckedListBox list = AllControls(form).OfType<CheckedListBox>().First();
                    for (int i = 0; i < list.Items.Count; i++) list.SetItemChecked(i, list.Items[i].ToString().Split(' ')[0] == "200004");
                    AllControls(form).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                });
                tools.DropDownItems[ControlStringsText("FINDWIRELESSDEVICES")].PerformClick();
                seen.Add("found: " + string.Join(",", NodeRows(main).Items.Cast<ListViewItem>().Select(i => i.SubItems[2].Text.TrimStart('0'))));
                return seen.ToArray();
            }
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
            Press(b);
        }

        /// <summary>Presses a button as a mouse click does (PerformClick skips one that cannot take the focus).</summary>
        internal static void Press(Button button)
        {
            if (!button.Enabled)
                throw new InvalidOperationException(button.Text + " is disabled");
            typeof(Button).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(button, new object[] { EventArgs.Empty });
        }

        internal static Action<Form> TypeText(string text)
        {
            return form => { ((TextInputForm)form).TextValue = text; Click(form, "btnOK"); };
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

        internal static string ControlStringsText(string key)
        {
            return (string)typeof(PreCommPlugin).Assembly.GetType("Honeywell.WirelessTool.PreCommView.ControlStrings")
                .GetProperty(key, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        }

        /// <summary>Types the file name into Mono's file dialog and presses the given button (Save, Open).</summary>
        internal static void ChooseFile(Form form, string file, string button)
        {
            ComboBox name = form.Controls.Find("fileNameComboBox", true).OfType<ComboBox>().FirstOrDefault()
                ?? AllControls(form).OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            name.Text = file;
            Press(AllControls(form).OfType<Button>().First(b => b.Text.Replace("&", "") == button));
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
