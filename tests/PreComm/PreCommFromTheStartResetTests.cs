using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView.GUI;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.Comm;
using ToolFramework;
using Xunit;

namespace Tests.PreComm
{
    /// <summary>
    /// Reset of a pre-commissioned device, and the channels chosen on a node panel, from the
    /// program's start (PreCommProgram.OpenPreCommissioning) on the radio adapter stand-in's nodes.
    /// </summary>
    public class PreCommFromTheStartResetTests : IClassFixture<RadioAdapterFixture>
    {
        public PreCommFromTheStartResetTests(RadioAdapterFixture radio)
        {
        }

        /// <summary>
        /// The Detector is sent a profile and, right after, reset by its panel (its Reset enabled by
        /// the send): switched on again, the communicator hears it factory fresh.
        /// </summary>
        [Fact]
        public void ResetAfterSend_FromTheStart()
        {
            string[] result = PreCommProgram.Run(ResetFromTheStart);
            Assert.Equal(new[] { "asked for a mode", "scan dialog: 100001,100002,197245,200001,200002,200004",
                "sent", "reset", "communicator: factory fresh" }, result);
        }

        private static string[] ResetFromTheStart(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                MainContainer main = program.OpenPreCommissioning(user, seen);
                // Each command of the view ends the adapter's background scan, which the
                // communicator does not always take up again: the user switches its scan off for
                // the view's commands and on again to hear the devices.
                PreCommTests.Click(WirelessPlugin.objScanForm, "btnScanOn");
                ListView nodes = PreCommTests.NodeRows(main);
                NodeProperty node = PreCommTests.Select<NodeProperty>(main, nodes, PreCommTests.NodeRow(nodes, "200002"));
                PreCommTests.FillIn(node, user, "12");
                user.Answer("TextInputForm", PreCommTests.TypeText("Site profile"));
                PreCommTests.Click(node, "btnApply");
                PreCommTests.Click(node, "btnSend");
                seen.Add(user.Messages.Any(m => m.Contains("successfully sent")) ? "sent" : "not sent: " + string.Join("|", user.Messages));

                PreCommTests.Click(node, "btnReset");
                seen.Add(user.Messages.Any(m => m.Contains("has been reset")) ? "reset" : "not reset: " + string.Join("|", user.Messages));
                PreCommTests.Click(WirelessPlugin.objScanForm, "btnScanOn");
                PreCommHost.WaitFor(() => HeardState("200002") == NodeState.FactoryFresh, 60000);
                seen.Add("communicator: " + (HeardState("200002") == NodeState.FactoryFresh ? "factory fresh" : "state " + (int)HeardState("200002")));
                return seen.ToArray();
            }
        }

        /// <summary>
        /// The FNM225A's panel: the frequency dialog leaves out its ten channels, the profile is
        /// applied and sent; retrieved, the device gives back exactly the channels chosen. The
        /// profile the panel made loads with daylight saving off ticked, so its first Save passes.
        /// </summary>
        [Fact]
        public void ChannelsChosenOnTheNodePanel_FromTheStart_ReadBack()
        {
            string[] result = PreCommProgram.Run(ChannelsFromTheStart);
            Assert.Equal(new[] { "asked for a mode", "scan dialog: 100001,100002,197245,200001,200002,200004",
                "chosen: 1,2,3,5,6,8,9,11,12,14,15,17,18,19,20,22,23,24,26,27,29,30,32,33,35,36", "sent",
                "read back: 1,2,3,5,6,8,9,11,12,14,15,17,18,19,20,22,23,24,26,27,29,30,32,33,35,36",
                "profile: daylight saving off, saved" }, result);
        }

        private static string[] ChannelsFromTheStart(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                MainContainer main = program.OpenPreCommissioning(user, seen);
                // Each command of the view ends the communicator's live events, and its scan then
                // probes the adapter while the view waits: the user switches it off first.
                PreCommTests.Click(WirelessPlugin.objScanForm, "btnScanOn");
                ListView nodes = PreCommTests.NodeRows(main);
                NodeProperty node = PreCommTests.Select<NodeProperty>(main, nodes, PreCommTests.NodeRow(nodes, "200001"));
                PreCommTests.FillIn(node, user, "12");
                user.Answer("TextInputForm", PreCommTests.TypeText("Site profile"));
                PreCommTests.Click(node, "btnApply");
                Entity device = (Entity)PreCommTests.NodeRow(nodes, "200001").Tag;
                seen.Add("chosen: " + Channels(device));

                user.Answer("UserAuthenticationForm", PreCommFromTheStartRetrieveTests.Password("1111"));
                PreCommTests.Click(node, "btnSend");
                seen.Add(user.Messages.Any(m => m.Contains("successfully sent")) ? "sent" : "not sent: " + string.Join("|", user.Messages));
                // The settings read back are offered as a new profile; the user names it.
                user.Answer("TextInputForm", PreCommTests.TypeText("Retrieved"));
                user.Answer("UserAuthenticationForm", PreCommFromTheStartRetrieveTests.Password("1111"));
                PreCommTests.Click(node, "btnRetrieve");
                seen.Add(user.Messages.Any(m => m.Contains("successfully retrieved")) ? "read back: " + Channels(device) : "not retrieved: " + string.Join("|", user.Messages));

                ListView profiles = PreCommTests.ProfileRows(main);
                ProfileProperty profile = PreCommTests.Select<ProfileProperty>(main, profiles, PreCommTests.Row(profiles, "Site profile"));
                string ticked = PreCommHost.Find<RadioButton>(profile, "radioButtonDLDisable").Checked ? "off" : PreCommHost.Find<RadioButton>(profile, "radioButtonDLEnable").Checked ? "on" : "none";
                int before = user.Messages.Count;
                PreCommTests.Click(profile, "btnEdit");
                PreCommHost.Find<ComboBox>(profile, "cbxTxPower").SelectedIndex = 0;
                PreCommTests.Click(profile, "btnSave");
                seen.Add("profile: daylight saving " + ticked + ", " + (user.Messages.Skip(before).Any(m => m.Contains("Changes applied")) ? "saved" : "refused: " + string.Join("|", user.Messages.Skip(before))));
                return seen.ToArray();
            }
        }

        /// <summary>The state the communicator last heard for a device.</summary>
        private static NodeState? HeardState(string serial)
        {
            // The communicator's scan fills the list on its worker thread.
            try
            {
                WirelessNode heard = WirelessPlugin.objScanForm.lstGUINodesInRange.ToList().FirstOrDefault(n => n.SerialNo == serial);
                return heard == null ? (NodeState?)null : heard.State;
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>The channel names of a node's frequency band, in order.</summary>
        private static string Channels(Entity node)
        {
            return string.Join(",", RegionConfiguration.Frequency.GetFrequencyList(node.GetPropertyValue("FrequencyBand")).Select(f => f.ChannelName));
        }
    }
}
