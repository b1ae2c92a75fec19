using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView.GUI;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.Comm;
using Xunit;

namespace Tests.PreComm
{
    /// <summary>
    /// The pre-commissioning view from the program's start: a profile sent to one of the
    /// communicator's nodes and then to the factory fresh ones, through the comm manager the
    /// plug-in hands the view, to the radio adapter stand-in.
    /// </summary>
    public class PreCommFromTheStartSendTests : IClassFixture<RadioAdapterFixture>
    {
        public PreCommFromTheStartSendTests(RadioAdapterFixture radio)
        {
        }

        /// <summary>
        /// The Detector's panel, filled in and applied as "Site profile", sends it: the row reads
        /// precommissioned. The profile panel then sends the profile to the factory fresh devices (the Detector no longer
        /// among them); the FNM225A asks for its password through the plug-in's authentication dialog.
        /// </summary>
        [Fact]
        public void SendProfile_FromTheStart_ToOneNodeAndToSeveral()
        {
            string[] result = PreCommProgram.Run(SendFromTheStart);
            Assert.True(new[] { "asked for a mode", "scan dialog: 100001,100002,197245,200001,200002,200004",
                "sent: Profile successfully sent to the device.", "row: " + PreCommTests.ControlStringsText("PRECOMMISSION"),
                "offered: 200001,197245,200004", "password asked for 200001",
                "200001=Success", "197245=Success", "200004=Success", "completed" }.SequenceEqual(result), string.Join("\n", result));
        }

        private static string[] SendFromTheStart(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                MainContainer main = program.OpenPreCommissioning(user, seen);
                ListView nodes = PreCommTests.NodeRows(main);

                // One node: the Detector's panel, filled in, applied under a new profile name, sent.
                NodeProperty node = PreCommTests.Select<NodeProperty>(main, nodes, PreCommTests.NodeRow(nodes, "200002"));
                PreCommTests.FillIn(node, user, "12");
                user.Answer("TextInputForm", PreCommTests.TypeText("Site profile"));
                PreCommTests.Click(node, "btnApply");
                PreCommTests.Click(node, "btnSend");
                seen.Add("sent: " + user.Messages.LastOrDefault());
                seen.Add("row: " + PreCommTests.NodeRow(nodes, "200002").SubItems[3].Text);

                // Several: the profile panel (the user picks a power and saves) sends to every
                // factory fresh device, ticked all; the FNM225A asks for its password.
                ListView profiles = PreCommTests.ProfileRows(main);
                ProfileProperty profile = PreCommTests.Select<ProfileProperty>(main, profiles, PreCommTests.Row(profiles, "Site profile"));
                PreCommTests.Click(profile, "btnEdit");
                PreCommHost.Find<ComboBox>(profile, "cbxTxPower").SelectedIndex = 0;
                PreCommTests.Click(profile, "btnSave");
                user.Answer("UserAuthenticationForm", form =>
                {
                    seen.Add("password asked for " + PreCommTests.AllControls(form).OfType<Label>().First().Text.Split(' ').Last().TrimEnd(':'));
                    PreCommTests.AllControls(form).OfType<TextBox>().First().Text = "1111";
                    Button ok = PreCommTests.AllControls(form).OfType<Button>().First(b => b.Text == "OK");
                    ok.PerformClick();
                    if (form.Visible)
                    {
                        seen.Add("password status: " + PreCommTests.AllControls(form).OfType<Label>().Last().Text);
                        form.Close();
                    }
                });
                user.Answer("PrecommissionDevice", form =>
                {
                    ListView devices = PreCommHost.Find<ListView>(form, "lstviewFactoryDefaultDevices");
                    seen.Add("offered: " + string.Join(",", devices.Items.Cast<ListViewItem>().Select(i => i.Text.TrimStart('0'))));
                    PreCommHost.Find<CheckBox>(form, "chkbxSelectAll").Checked = true;
                    PreCommTests.Click(form, "btnSendProfile");
                    Timer wait = new Timer { Interval = 200 };
                    wait.Tick += (s, e) =>
                    {
                        if (!PreCommHost.Find<Button>(form, "btnClose").Enabled) return;
                        wait.Stop();
                        seen.AddRange(devices.Items.Cast<ListViewItem>().Select(i => i.Text.TrimStart('0') + "=" + i.SubItems[2].Text));
                        PreCommTests.Click(form, "btnClose");
                    };
                    wait.Start();
                });
                PreCommTests.Click(profile, "btnSendToDevices");
                seen.Add(user.Messages.Any(m => m.Contains("Profile sending completed")) ? "completed" : "messages: " + string.Join(" || ", user.Messages));
                return seen.ToArray();
            }
        }
    }
}
