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

        [Fact]
        public void OpenPreCommissioning_ShowsProfilesNodesAndProperties()
        {
            using (PreCommHost host = new PreCommHost(m_radio.Comm))
            using (UserAtScreen user = new UserAtScreen())
            {
                Entity stored = host.NewEntity("PreCommProfile", 6, "Stored");
                stored.SetPropertyValue("NetworkID", "12");
                host.Profiles.EntityCollection.Add(stored);
                host.ScanAnswer.Add(new WirelessNode { SerialNo = "200004", Type = NodeType.Sounder, State = NodeState.FactoryFresh });
                host.ScanAnswer.Add(new WirelessNode { SerialNo = "200002", Type = NodeType.Detector, State = NodeState.FactoryFresh });

                // The first screen: Next without a mode only asks for one.
                PrecommOptionsSelection options = host.MainFrame.MdiChildren.OfType<PrecommOptionsSelection>().Single();
                PreCommHost.Find<Button>(options, "btnNext").PerformClick();
                Assert.Contains(user.Messages, m => m.Contains("select an installation mode"));
                Assert.Empty(host.MainFrame.MdiChildren.OfType<MainContainer>());

                MainContainer main = OpenMainContainer(host, user, "rbAdvanceInstallation");
                ListView profiles = PreCommHost.Field<ListView>(PreCommHost.Field<ProfileListViewer>(main, "profileListViewer"), "lstProfiles");
                ListView nodes = PreCommHost.Field<ListView>(PreCommHost.Field<NodeListViewer>(main, "nodeListViewer"), "lstNodes");
                Assert.Equal(new[] { "Stored" }, profiles.Items.Cast<ListViewItem>().Select(i => i.Text.Trim()).ToArray());
                Assert.Equal(2, nodes.Items.Count);

                foreach (ListViewItem item in nodes.Items) item.Selected = false;
                nodes.Items[0].Selected = true;
                Panel panel = PreCommHost.Field<Panel>(main, "propertyPanel");
                Assert.True(PreCommHost.WaitFor(() => panel.Controls.Count == 1 && panel.Controls[0] is NodeProperty), string.Join("|", panel.Controls.Cast<Control>().Select(c => c.GetType().Name)) + " errors: " + string.Join("|", host.Errors) + " msgs: " + string.Join("|", user.Messages));
                Assert.Empty(host.Errors);
            }
        }
    }
}
