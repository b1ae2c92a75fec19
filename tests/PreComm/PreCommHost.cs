using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView;
using Honeywell.WirelessTool.WirelessInterfaces;
using Moq;
using ToolFramework;

namespace Tests.PreComm
{
    /// <summary>
    /// What the wireless plug-in and the framework hand the pre-commissioning view, for the tests:
    /// an MDI main frame with a Tools menu, an exception manager that records, a project with the
    /// PreCommView entities (PreCommWirelessNodes, PreCommProfiles) kept in memory, the region
    /// configuration, and the plug-in's answers to the view's requests (the scan returns
    /// ScanAnswer; authentication verifies the node's password through the comm manager). The
    /// view itself is created and called as the plug-in does: constructor, Connect, Localize,
    /// Initialize, InitializeViewManagers.
    /// </summary>
    internal sealed class PreCommHost : IDisposable
    {
        internal static readonly string[] NodeProperties =
        {
            "NodeState", "NodeType", "SerialNumber", "SLCAddress", "SecurityKey", "Region", "Country", "PanelType",
            "FirePanelBrand", "NodeCapacity", "FrequencyBand", "NetworkID", "ProfileSet", "MeshNetworkType", "TransmissionPower",
            "DayLightSavingsEnable", "DayLightSavingsStartWeek", "DayLightSavingsEndWeek", "DayLightSavingsStartMonth", "DayLightSavingsEndMonth",
            "DateTimeSettingsYear", "DateTimeSettingsMonth", "DateTimeSettingsDate", "DateTimeSettingsHour", "DateTimeSettingsMinutes", "DateTimeSettingsSeconds",
            "NodesList", "DeviceLabel", "DeviceType"
        };

        /// <summary>Entity type names of the codes the view creates (PreComEntityTypeCode, device labels).</summary>
        private static readonly Dictionary<int, string> TypeNames = new Dictionary<int, string>
        {
            { 6, "PreCommProfile" }, { 8, "PreCommNode" }, { 39, "DownloadedNodesList" }, { 40, "DownloadedNodes" }, { 41, "DeviceLabels" }, { 42, "DeviceLabel" }
        };

        internal readonly Form MainFrame = new Form { IsMdiContainer = true, Width = 1024, Height = 700, Text = "Wireless Tools" };
        /// <summary>
        /// The framework's Tools menu outlives the view, as in the program (ToolGlobals keeps the
        /// first menu manager it is given), so every host shares it.
        /// </summary>
        internal static readonly CustomMenuItem ToolsMenu = new CustomMenuItem { Text = "Tools", Name = "Tools" };
        internal readonly List<string> Errors = new List<string>();
        internal readonly Entity Project, View, Nodes, Profiles;
        internal readonly RegionConfiguration Region = new RegionConfiguration();
        internal List<WirelessNode> ScanAnswer = new List<WirelessNode>();
        internal string Password = string.Empty;
        internal readonly PreCommPlugin Plugin;
        internal readonly ICommManager Comm;
        private int m_nId;

        internal PreCommHost(ICommManager comm) : this(comm, 8)
        {
        }

        /// <summary>
        /// With 36 channels the project also holds a site survey (SiteSurveyView, RFEnergyDetails,
        /// RFEnergyDetail) with one record in which channels 1 and 3 have a non-zero quality.
        /// </summary>
        internal PreCommHost(ICommManager comm, int nChannels)
        {
            Comm = comm;
            // The view loads its images from the working directory, the program's folder.
            Environment.CurrentDirectory = System.IO.Path.GetDirectoryName(typeof(PreCommHost).Assembly.Location);
            Project = NewEntity("Project", 1, "Site1");
            View = NewEntity("PreCommView", 2, "PreCommView");
            Nodes = NewEntity("PreCommWirelessNodes", 7, "PreCommWirelessNodes");
            Profiles = NewEntity("PreCommProfiles", 5, "PreCommProfiles");
            Project.EntityCollection.Add(View);
            View.EntityCollection.Add(Nodes);
            View.EntityCollection.Add(Profiles);

            Region.sRegionInformation = "EU";
            Region.sDefaultCountry = "1";
            Region.lstCountries.Add(new RegionConfiguration.CountryType { CountryName = "Germany", CountryCode = 1 });
            Region.lstCountries.Add(new RegionConfiguration.CountryType { CountryName = "France", CountryCode = 2 });
            if (nChannels == 36)
            {
                Entity survey = NewEntity("SiteSurveyView", 3, "SiteSurveyView");
                Entity details = NewEntity("RFEnergyDetails", 4, "RFEnergyDetails");
                Entity detail = NewEntity("RFEnergyDetail", 9, "RFEnergyDetail");
                Entity record = NewEntity("RFEnergyRecord", 10, "Record");
                Project.EntityCollection.Add(survey);
                survey.EntityCollection.Add(details);
                details.EntityCollection.Add(detail);
                detail.EntityCollection.Add(record);
                for (int i = 1; i <= 36; i++)
                {
                    Entity reading = NewEntity("RFEnergyValue", 11, "Channel " + i);
                    reading.AddProperty(new Property { Name = "Value", Value = "-90" }, enmType.Framework);
                    reading.AddProperty(new Property { Name = "Quality", Value = (i == 1 || i == 3) ? "5" : "0" }, enmType.Framework);
                    record.EntityCollection.Add(reading);
                }
            }
            for (int i = 1; i <= nChannels; i++)
                Region.lstFrequencies.Add(new RegionConfiguration.Frequency { ChannelName = "Channel_" + i, FreqValue = (868 + i) + ".0", FreqHexValue = i });
            Region.lstFirePanelBrandConfig.Add(new FirePanelBrandConfig
            {
                kdvdvFirePanelBrand = new KeyDatabaseValueDisplayValue { nKey = 0, strDatabaseValue = "0", strDisplayValue = "Brand A", bIsDefault = true },
                lstPanelTypes = new List<KeyDatabaseValueDisplayValue>
                {
                    new KeyDatabaseValueDisplayValue { nKey = 1, strDatabaseValue = "1", strDisplayValue = "Panel 1", bIsDefault = true },
                    new KeyDatabaseValueDisplayValue { nKey = 2, strDatabaseValue = "2", strDisplayValue = "Panel 2" }
                }
            });
            Region.chNetworkTypeClassAOrB = 'A';
            Region.nNumberOfDevices = 32;

            var menuMgr = new Mock<IMenuMgr>();
            menuMgr.Setup(m => m.FindMenuItemByName("Tools")).Returns(ToolsMenu);
            var mainFrame = new Mock<IMainFrame>();
            mainFrame.Setup(m => m.GetIMenuMgr()).Returns(menuMgr.Object);
            mainFrame.Setup(m => m.GetIStatusbarMgr()).Returns(new Mock<IStatusbarMgr>().Object);
            mainFrame.Setup(m => m.GetIToolbarMgr()).Returns(new Mock<IToolbarMgr>().Object);
            mainFrame.Setup(m => m.SetMainFrameMDIChild(It.IsAny<CustomWindow>())).Callback<CustomWindow>(w => w.MdiParent = MainFrame);
            var exceptionMgr = new Mock<IExceptionMgr>();
            exceptionMgr.Setup(m => m.HandleInfo(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<string>(), It.IsAny<enmExceptionType>(), It.IsAny<string>()))
                .Callback<string, string, string, enmExceptionType, string>((f, m, msg, t, h) => { lock (Errors) Errors.Add(f + "." + m + ": " + msg); });
            var projectMgr = new Mock<IProjectMgr>();
            projectMgr.Setup(m => m.GetActiveProject()).Returns(Project);
            projectMgr.Setup(m => m.CreateEntity(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<int>(), It.IsAny<bool>()))
                .Returns<string, string, int, bool>((prj, parent, code, t) => NewEntity(TypeNames.ContainsKey(code) ? TypeNames[code] : "Type" + code, code, "Entity " + code));
            projectMgr.Setup(m => m.AddToParent(It.IsAny<Entity>(), It.IsAny<Entity>()))
                .Returns<Entity, Entity>((child, parent) => { if (!parent.EntityCollection.Contains(child)) parent.EntityCollection.Add(child); return true; });
            Entity any = null;
            projectMgr.Setup(m => m.LoadEntityUptoLeaf(ref any)).Returns(true);
            projectMgr.Setup(m => m.SaveAllProject()).Returns(true);
            var container = new Mock<IPluginContainer>();
            container.Setup(m => m.GetIProjectMgr()).Returns(projectMgr.Object);
            var pluginMgr = new Mock<IPluginMgr>();
            pluginMgr.Setup(m => m.GetIPluginContainer()).Returns(container.Object);
            var infrastructure = new Mock<IToolInfrastructure>();
            infrastructure.Setup(m => m.GetIPluginMgr()).Returns(pluginMgr.Object);
            infrastructure.Setup(m => m.GetIMainFrame()).Returns(mainFrame.Object);
            infrastructure.Setup(m => m.GetIExceptionMgr()).Returns(exceptionMgr.Object);
            infrastructure.Setup(m => m.GetToolName()).Returns("Wireless Tools");
            var configMgr = new Mock<IConfigManager>();
            configMgr.Setup(m => m.ConfigurationDetails).Returns(Region);

            MainFrame.Show();
            Plugin = new PreCommPlugin();
            Plugin.ViewRequest += Plugin_ViewRequest;
            Plugin.Connect(infrastructure.Object);
            Plugin.Localize(Thread.CurrentThread.CurrentUICulture, null);
            Plugin.Initialize();
            Plugin.InitializeViewManagers(comm, configMgr.Object);
        }

        /// <summary>
        /// The wireless plug-in's answers: the scan returns the found nodes, the profile view
        /// authenticates a node with the password it is given.
        /// </summary>
        private void Plugin_ViewRequest(object sender, ViewRequestEventArgs e)
        {
            if (e.ViewRequest == ViewRequestType.ScanNode)
            {
                e.Parameter = ScanAnswer.Count > 0 ? new List<WirelessNode>(ScanAnswer) : null;
                e.Result = EResult.OK;
            }
            else if (e.ViewRequest == ViewRequestType.ShowViewRequest && e.Parameter is WirelessNode)
            {
                e.Result = Comm.VerifyPassword((WirelessNode)e.Parameter, Password) == EResult.OK ? EResult.OK : EResult.RESULT_CANCEL;
            }
        }

        internal Entity NewEntity(string strType, int nCode, string strName)
        {
            Entity e = new Entity();
            foreach (string name in new[] { "Id", "Name", "EntityType", "EntityTypeCode", "ProjectId", "IsLoaded" }.Concat(NodeProperties))
            {
                Property p = new Property();
                p.Name = name;
                p.Value = string.Empty;
                e.AddProperty(p, enmType.Framework);
            }
            e.SetPropertyValue("Id", (++m_nId).ToString());
            e.SetPropertyValue("Name", strName);
            e.SetPropertyValue("EntityType", strType);
            e.SetPropertyValue("EntityTypeCode", nCode.ToString());
            e.SetPropertyValue("ProjectId", "1");
            e.SetPropertyValue("IsLoaded", "true");
            return e;
        }

        internal static T Field<T>(object obj, string name)
        {
            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null) return (T)f.GetValue(obj);
            }
            throw new MissingFieldException(obj.GetType().Name, name);
        }

        internal static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).First();
        }

        /// <summary>Pumps the message loop until the condition holds or the time is up.</summary>
        internal static bool WaitFor(Func<bool> condition, int milliseconds = 10000)
        {
            DateTime until = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition())
            {
                if (DateTime.Now > until) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public void Dispose()
        {
            try { Plugin.UninitializeViewManagers(); } catch { }
            try { Plugin.Uninitialize(); } catch { }
            MainFrame.Close();
            MainFrame.Dispose();
        }
    }
}
