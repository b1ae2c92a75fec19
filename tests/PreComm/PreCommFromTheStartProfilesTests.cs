using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView;
using Honeywell.WirelessTool.PreCommView.GUI;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.Comm;
using ToolFramework;
using Xunit;

namespace Tests.PreComm
{
    /// <summary>
    /// Profiles and their frequency settings from the program's start: the profiles live in the
    /// jobsite (the plug-in's project, saved and reopened through the framework's project
    /// manager), the channels come from the plug-in's own region configuration.
    /// </summary>
    public class PreCommFromTheStartProfilesTests : IClassFixture<RadioAdapterFixture>
    {
        public PreCommFromTheStartProfilesTests(RadioAdapterFixture radio)
        {
        }

        /// <summary>
        /// Add, edit and apply, rename and delete reach the jobsite: after the plug-in closes the
        /// jobsite (it saves it) and the project manager opens the file again, its profiles are
        /// the ones the user left, with the values applied.
        /// </summary>
        [Fact]
        public void Profiles_FromTheStart_AreStoredInTheJobsite()
        {
            string[] result = PreCommProgram.Run(ProfilesJob);
            Assert.Equal(new[] { "asked for a mode", "profiles: Stored", "scan dialog: 100001,100002,197245,200001,200002,200004",
                "applied", "jobsite: Alpha,Gamma", "Alpha: network 42, key as shown" }, result);
        }

        private static string[] ProfilesJob(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                MainContainer main = program.OpenPreCommissioning(user, seen);
                ListView rows = PreCommTests.ProfileRows(main);
                seen.Insert(1, "profiles: " + string.Join(",", rows.Items.Cast<ListViewItem>().Select(i => i.Text.Trim()).ToArray()));
                ProfileListViewer viewer = PreCommHost.Field<ProfileListViewer>(main, "profileListViewer");
                ToolStrip strip = PreCommHost.Field<ToolStrip>(viewer, "toolStripProfile");
                user.Answer("TextInputForm", PreCommTests.TypeText("Alpha"));
                strip.Items["btnAddProfile"].PerformClick();
                user.Answer("TextInputForm", PreCommTests.TypeText("Beta"));
                strip.Items["btnAddProfile"].PerformClick();

                ProfileProperty property = PreCommTests.Select<ProfileProperty>(main, rows, PreCommTests.Row(rows, "Alpha"));
                PreCommTests.FillIn(property, user, "42");
                string key = PreCommHost.Find<MaskedTextBox>(property, "txtSecurityKey").Text;
                PreCommTests.Click(property, "btnSave");
                seen.Add(user.Messages.Any(m => m.Contains("Changes applied")) ? "applied" : "not applied: " + string.Join("|", user.Messages));

                PreCommTests.Select<ProfileProperty>(main, rows, PreCommTests.Row(rows, "Beta"));
                user.Answer("TextInputForm", PreCommTests.TypeText("Gamma"));
                ((ToolStripMenuItem)PreCommHost.Field<ContextMenuStrip>(viewer, "contextProfile").Items["mnuRenameProfile"]).PerformClick();
                PreCommTests.Select<ProfileProperty>(main, rows, PreCommTests.Row(rows, "Stored"));
                strip.Items["btnRemove"].PerformClick();

                Entity[] stored = ReopenedProfiles();
                seen.Add("jobsite: " + string.Join(",", stored.Select(p => p.Name).OrderBy(n => n).ToArray()));
                Entity alpha = stored.First(p => p.Name == "Alpha");
                seen.Add("Alpha: network " + alpha.GetPropertyValue("NetworkID") + (alpha.GetPropertyValue("SecurityKey") == key ? ", key as shown" : ", key " + alpha.GetPropertyValue("SecurityKey") + " shown " + key));
                return seen.ToArray();
            }
        }

        /// <summary>
        /// The frequency settings of a profile panel in edit mode (AdvancedProfile, from
        /// btnConfigure) offer the channels of the plug-in's own region configuration (its
        /// ConfigManager, read from Config/WirelessConfig.ini: 36 channels); a new jobsite holds
        /// no site survey, so the default set is ticked (every channel but rows 4, 7, 10, ...: 26); OK keeps the ticked ones on the panel, and applied, they are the
        /// profile's band in the jobsite.
        /// </summary>
        [Fact]
        public void FrequencySettings_FromTheStart_ChannelsOfTheProgramsConfigurationKeptAndStored()
        {
            string[] result = PreCommProgram.Run(FrequencyJob);
            Assert.Equal(new[] { "asked for a mode", "scan dialog: 100001,100002,197245,200001,200002,200004",
                "site survey flags: 0", "configuration: the plug-in's", "offered: the region's 36 channels", "ticked: 26 of 36",
                "panel: the ticked", "applied", "jobsite: the ticked" }, result);
        }

        private static string[] FrequencyJob(PreCommProgram program)
        {
            using (UserAtScreen user = new UserAtScreen())
            {
                List<string> seen = new List<string>();
                MainContainer main = program.OpenPreCommissioning(user, seen);
                // The configuration manager the plug-in handed the view (PreCommPlugin.PlugInInstance is internal).
                PreCommPlugin view = (PreCommPlugin)typeof(PreCommPlugin).GetProperty("PlugInInstance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
                IConfigManager config = view.ConfigManager;
                seen.Add("site survey flags: " + PreCommPlugin.bChannelList.Count);
                seen.Add("configuration: " + (config.GetType() == typeof(WirelessPlugin).Assembly.GetType("Honeywell.WirelessTool.WirelessPlugin.ConfigManager") ? "the plug-in's" : config.GetType().FullName));
                ListView rows = PreCommTests.ProfileRows(main);
                user.Answer("TextInputForm", PreCommTests.TypeText("Freq"));
                PreCommHost.Field<ToolStrip>(PreCommHost.Field<ProfileListViewer>(main, "profileListViewer"), "toolStripProfile").Items["btnAddProfile"].PerformClick();
                ProfileProperty property = PreCommTests.Select<ProfileProperty>(main, rows, PreCommTests.Row(rows, "Freq"));
                List<RegionConfiguration.Frequency> region = config.ConfigurationDetails.lstFrequencies;
                RegionConfiguration.Frequency[] offered = null, ticked = null;
                user.Answer("AdvancedProfile", form =>
                {
                    ListView channels = PreCommHost.Find<ListView>(form, "listFrequency");
                    offered = channels.Items.Cast<ListViewItem>().Select(i => (RegionConfiguration.Frequency)i.Tag).ToArray();
                    ticked = channels.CheckedItems.Cast<ListViewItem>().Select(i => (RegionConfiguration.Frequency)i.Tag).ToArray();
                    PreCommTests.Click(form, "btnOK");
                    // OK refused (nothing ticked): the user closes the dialog.
                    if (form.Visible) PreCommTests.Click(form, "buttonClose");
                });
                // FillIn opens the dialog from the panel in edit mode; the answer above takes it
                // (the OK FillIn queues stays unused).
                PreCommTests.FillIn(property, user, "7");
                seen.Add(offered != null && offered.SequenceEqual(region) ? "offered: the region's " + region.Count + " channels" : "offered: " + (offered == null ? "no dialog" : offered.Length + " channels"));
                seen.Add("ticked: " + (ticked == null ? 0 : ticked.Length) + " of " + (offered == null ? 0 : offered.Length));
                List<RegionConfiguration.Frequency> kept = PreCommHost.Field<List<RegionConfiguration.Frequency>>(property, "m_objCurrentFreqSettings");
                seen.Add(kept != null && ticked != null && kept.SequenceEqual(ticked) ? "panel: the ticked" : "panel: " + (kept == null ? "none" : RegionConfiguration.Frequency.ToString(kept)));

                PreCommTests.Click(property, "btnSave");
                seen.Add(user.Messages.Any(m => m.Contains("Changes applied")) ? "applied" : "not applied: " + string.Join("|", user.Messages));
                string band = ReopenedProfiles().First(p => p.Name == "Freq").GetPropertyValue("FrequencyBand");
                seen.Add(ticked != null && band == RegionConfiguration.Frequency.ToString(ticked.ToList()) ? "jobsite: the ticked" : "jobsite: " + band);
                return seen.ToArray();
            }
        }

        /// <summary>
        /// The user closes the jobsite (the plug-in saves it) and the project manager opens its
        /// file again: the profiles stored there.
        /// </summary>
        private static Entity[] ReopenedProfiles()
        {
            IProjectMgr projects = WirelessPlugin.m_objIProjectMgr;
            string file = projects.ProjectFilePath;
            WirelessPlugin.CloseProject();
            projects.OpenProject(file);
            return projects.GetActiveProject().EntityCollection.GetEntity("PreCommView").EntityCollection.GetEntity("PreCommProfiles")
                .EntityCollection.Cast<Entity>().ToArray();
        }
    }
}
