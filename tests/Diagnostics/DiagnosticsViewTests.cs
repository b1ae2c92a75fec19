using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.WirelessInterfaces;
using Moq;
using Tests.Comm;
using Tests.PreComm;
using ToolFramework;
using Xunit;
using WirelessPluginClass = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin;

namespace Tests.Diagnostics
{
    /// <summary>
    /// The diagnostic view's Tools-menu jobs, from DiagnosticPlugin as the wireless plug-in creates
    /// it (InitializeDiagnosticsPlugin: constructor and Connect) and starts it as a view
    /// (Initialize, InitializeViewManagers), against the radio adapter stand-in. The host is an
    /// MDI main frame with a Tools menu and a project with the DiagnosticView entities.
    /// </summary>
    public class DiagnosticsViewTests : IClassFixture<RadioAdapterFixture>
    {
        private readonly RadioAdapterFixture m_fixture;
        private static readonly CustomMenuItem ToolsMenu = new CustomMenuItem { Text = "Tools", Name = "Tools" };
        private Form m_mainFrame;
        private Entity m_project, m_topology;
        private int m_nId;
        private readonly List<Entity> m_saved = new List<Entity>();

        public DiagnosticsViewTests(RadioAdapterFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// Creates the plug-in as the wireless plug-in does and starts it as the view switch does;
        /// the planning editor (WPF) does not open under Mono, the rest of the start runs.
        /// </summary>
        private DiagnosticPlugin Start()
        {
            Environment.CurrentDirectory = System.IO.Path.GetDirectoryName(typeof(DiagnosticPlugin).Assembly.Location);
            m_project = NewEntity("Project", 1, "Site1");
            Entity view = NewEntity("DiagnosticView", 2, "DiagnosticView");
            m_topology = NewEntity("NetworkTopology", 3, "NetworkTopology");
            m_project.EntityCollection.Add(view);
            view.EntityCollection.Add(m_topology);
            foreach (Entity saved in m_saved)
                m_topology.EntityCollection.Add(saved);
            view.EntityCollection.Add(NewEntity("GatewayEvents", 4, "GatewayEvents"));

            var frame = new Mock<Form> { CallBase = true };
            var mainFrame = frame.As<IMainFrame>();
            var menuMgr = new Mock<IMenuMgr>();
            menuMgr.Setup(m => m.FindMenuItemByName("Tools")).Returns(ToolsMenu);
            mainFrame.Setup(m => m.GetIMenuMgr()).Returns(menuMgr.Object);
            mainFrame.Setup(m => m.GetIStatusbarMgr()).Returns(new Mock<IStatusbarMgr>().Object);
            mainFrame.Setup(m => m.GetIToolbarMgr()).Returns(new Mock<IToolbarMgr>().Object);
            mainFrame.Setup(m => m.SetMainFrameMDIChild(It.IsAny<CustomWindow>())).Callback<CustomWindow>(w => w.MdiParent = m_mainFrame);
            var projectMgr = new Mock<IProjectMgr>();
            projectMgr.Setup(m => m.GetActiveProject()).Returns(m_project);
            var container = new Mock<IPluginContainer>();
            container.Setup(m => m.GetIProjectMgr()).Returns(projectMgr.Object);
            var pluginMgr = new Mock<IPluginMgr>();
            pluginMgr.Setup(m => m.GetIPluginContainer()).Returns(container.Object);
            var infrastructure = new Mock<IToolInfrastructure>();
            infrastructure.Setup(m => m.GetIPluginMgr()).Returns(pluginMgr.Object);
            infrastructure.Setup(m => m.GetIMainFrame()).Returns(mainFrame.Object);
            infrastructure.Setup(m => m.GetIExceptionMgr()).Returns(new Mock<IExceptionMgr>().Object);
            m_mainFrame = frame.Object;
            m_mainFrame.IsMdiContainer = true;
            m_mainFrame.Show();

            WirelessPluginClass.m_objIToolInfrastructure = infrastructure.Object;
            WirelessPluginClass.m_objICommManager = m_fixture.Comm;
            WirelessPluginClass.objDiagnosticPlugin = null;
            new WirelessPluginClass().InitializeDiagnosticsPlugin();
            DiagnosticPlugin plugin = WirelessPluginClass.objDiagnosticPlugin;
            Assert.True(plugin.Initialize());
            try
            {
                plugin.InitializeViewManagers(m_fixture.Comm, new Mock<IConfigManager>().Object);
            }
            catch (Exception)
            {
                // InvokePlanningEditor: the canvas is WPF.
            }
            return plugin;
        }

        /// <summary>Runs a job on the started view, then closes the view as the view switch does.</summary>
        private void Run(Action<DiagnosticPlugin> job)
        {
            DiagnosticPlugin plugin = Start();
            try
            {
                job(plugin);
            }
            finally
            {
                plugin.Uninitialize();
                WirelessPluginClass.objDiagnosticPlugin = null;
                m_mainFrame.Close();
            }
        }

        private static ToolStripItem MenuItem(int nMenuCode)
        {
            return ToolsMenu.DropDownItems.OfType<CustomMenuItem>().Single(i => i.MenuCode == nMenuCode);
        }

        /// <summary>
        /// Tools menu: the view adds its items (find nodes, topology, lost devices, properties,
        /// history, snapshots, communication mode) when it starts, and takes them away when it closes.
        /// </summary>
        [Fact]
        public void Initialize_AddsTheDiagnosticItemsToTheToolsMenu_AndUninitializeRemovesThem()
        {
            Run(plugin =>
            {
                int[] codes = ToolsMenu.DropDownItems.OfType<CustomMenuItem>().Select(i => i.MenuCode).ToArray();
                Assert.Equal(new[] { 1421, 1430, 1427, 1423, 1420, 1422, 1424, 1425, 1429 }, codes);
                Assert.Equal(3, ToolsMenu.DropDownItems.OfType<ToolStripSeparator>().Count());
            });

            Assert.Equal(0, ToolsMenu.DropDownItems.Count);
        }

        /// <summary>
        /// 1423: the properties show the network in normal mode, or in commissioning mode once a
        /// commissioning gateway is selected.
        /// </summary>
        [Fact]
        public void ShowProperties_ShowsTheNetworkState()
        {
            Run(plugin =>
            {
                MenuItem(1423).PerformClick();
                Assert.Equal(Text("NORMAL_MODE"), plugin.objCommonProperties.strNetworkState);

                DiagnosticPlugin.bIsCommGatewaySelected = true;
                try
                {
                    MenuItem(1423).PerformClick();
                }
                finally
                {
                    DiagnosticPlugin.bIsCommGatewaySelected = false;
                }
                Assert.Equal(Text("COMMISSIONING_MODE"), plugin.objCommonProperties.strNetworkState);
            });
        }

        /// <summary>
        /// 1427: with no device lost since the topology was read, the item is disabled (the Tools
        /// menu's refresh, EnableDisableButtons); after a device was lost, it is enabled and the
        /// user's Yes takes the device off the topology and says so.
        /// </summary>
        [Fact]
        public void RemoveLostDevices_RemovesTheLostDevice_OrSaysNoneWasLost()
        {
            Run(plugin =>
            {
                WirelessPluginClass.objScanForm = new Honeywell.WirelessTool.WirelessPlugin.ScanForm(m_fixture.Comm);
                using (UserAtScreen user = new UserAtScreen())
                {
                    plugin.EnableDisableButtons();
                    Assert.False(MenuItem(1427).Enabled);

                    Entity lost = NewEntity("Device", DiagnosticsGlobal.nDeviceEntityTypeCode, "Device 200002");
                    m_topology.EntityCollection.Add(lost);
                    Internal<List<Entity>>(plugin, "lstNetworkTopologyEntities").Add(lost);
                    // As a Device Lost live event leaves it.
                    typeof(DiagnosticPlugin).GetField("lstRemovedEntities", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(plugin, new List<Entity> { lost });
                    typeof(DiagnosticPlugin).GetField("m_bIsDeviceLost", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(plugin, true);
                    plugin.EnableDisableButtons();
                    MenuItem(1427).PerformClick();
                    Application.DoEvents();

                    Assert.Equal(2, user.Messages.Count);
                    Assert.DoesNotContain(lost, Internal<List<Entity>>(plugin, "lstNetworkTopologyEntities"));
                }
                WirelessPluginClass.objScanForm.Dispose();
                WirelessPluginClass.objScanForm = null;
            });
        }

        /// <summary>
        /// Device click on the topology saved in the project (a gateway and its device): the
        /// device's properties are its slot and serial, with the gateway (slot 50) as its parent;
        /// the gateway's are its child; a click outside any device clears the selection.
        /// </summary>
        [Fact]
        public void ClickingADevice_ShowsItsParentsChildrenAndProperties_ClickingOutsideClearsTheSelection()
        {
            Entity gateway = SavedNode(DiagnosticsGlobal.nGatewayEntityTypeCode, "Gateway", "100001", "50");
            gateway.SetPropertyValue("ChildSlot1", "1");
            gateway.SetPropertyValue("ChildRSSI1", "60");
            gateway.SetPropertyValue("ChildAddress1", "200001");
            Entity device = SavedNode(DiagnosticsGlobal.nDeviceEntityTypeCode, "Detector", "200001", "1");
            device.SetPropertyValue("ParentSlot1", "50");
            device.SetPropertyValue("ParentRSSI1", "60");
            device.SetPropertyValue("ParentAddress1", "100001");
            Run(plugin =>
            {
                plugin.SelectedContextChanged(new EntityEventArgs { EntitiesOnEvent = Collection(device) });

                object values = Internal<object>(plugin, "dsplyPropertiesValues");
                Assert.Equal("1", Field(values, "strSlotNumber"));
                Assert.Equal("200001", Field(values, "strSerialNumber").TrimStart('0'));
                Assert.Equal("50", Field(values, "strParent1Slot"));
                Assert.Equal("60", Field(values, "strParent1RSSI"));
                Assert.Same(device, Internal<Entity>(plugin, "m_objSelectedEntity"));

                plugin.SelectedContextChanged(new EntityEventArgs { EntitiesOnEvent = Collection(gateway) });
                values = Internal<object>(plugin, "dsplyPropertiesValues");
                Assert.Equal("1", Field(values, "strChild1Slot"));
                Assert.Equal("200001", Field(values, "strChild1Address").TrimStart('0'));

                plugin.SelectedContextChanged(new EntityEventArgs { EntitiesOnEvent = new EntityCollection() });
                Assert.Null(Internal<Entity>(plugin, "m_objSelectedEntity"));
            });
        }

        /// <summary>
        /// A jobsite opened while the view is the current one (the wireless plug-in passes on the
        /// host's OpenFileCompleted): the jobsite's name and Id are told as information, not as an
        /// error.
        /// </summary>
        [Fact]
        public void OpeningAJobsite_TellsItsNameAsInformation()
        {
            Run(plugin =>
            {
                string strBox = null;
                using (Timer timer = new Timer { Interval = 100 })
                {
                    timer.Tick += (sender, e) =>
                    {
                        Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm" && f.Visible);
                        if (box == null) return;
                        timer.Stop();
                        strBox = box.GetType().GetField("alert_type", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box) + " " + box.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(box);
                        Button ok = box.Controls.OfType<Button>().First();
                        box.BeginInvoke(new MethodInvoker(ok.PerformClick));
                    };
                    timer.Start();
                    plugin.EventHandler(null, new EntityEventArgs { EventCode = 184, EventName = "OpenFileCompleted", EntityOnEvent = m_project });
                }

                Assert.Equal("Information Site1-1", strBox);
            });
        }

        private static readonly string[] SavedProperties =
        {
            "UniqueID", "SerialNumber", "SlotNumber", "SLCAddress", "DeviceType", "NetworkID", "MeshNetworkType", "DeviceCount", "BuildNumber",
            "NumberOfNotJoinedDevices", "NotJoinedDevicesCommaSeparatedInfo",
            "ChildSlot1", "ChildRSSI1", "ChildAddress1", "ChildSlot2", "ChildRSSI2", "ChildAddress2", "ChildSlot3", "ChildRSSI3", "ChildAddress3", "ChildSlot4", "ChildRSSI4", "ChildAddress4",
            "ParentSlot1", "ParentRSSI1", "ParentAddress1", "ParentSlot2", "ParentRSSI2", "ParentAddress2", "ParentSlot3", "ParentRSSI3", "ParentAddress3"
        };

        /// <summary>A gateway or device of the topology as the view saves it under NetworkTopology.</summary>
        private Entity SavedNode(int nTypeCode, string strDeviceType, string strSerial, string strSlot)
        {
            Entity e = NewEntity("WirelessDevice", nTypeCode, strDeviceType + " " + strSerial);
            foreach (string name in SavedProperties)
                e.AddProperty(new Property { Name = name, Value = string.Empty }, enmType.Framework);
            e.SetPropertyValue("UniqueID", strSlot);
            e.SetPropertyValue("SlotNumber", strSlot);
            e.SetPropertyValue("SLCAddress", strSlot);
            e.SetPropertyValue("SerialNumber", strSerial);
            e.SetPropertyValue("DeviceType", strDeviceType);
            m_saved.Add(e);
            return e;
        }

        private static EntityCollection Collection(Entity entity)
        {
            EntityCollection collection = new EntityCollection();
            collection.Add(entity);
            return collection;
        }

        /// <summary>A text of the view's ControlStrings resource.</summary>
        private static string Text(string strName)
        {
            Type controlStrings = typeof(DiagnosticPlugin).Assembly.GetType("Honeywell.WirelessTool.DiagnosticView.Presentation.ControlStrings");
            return (string)controlStrings.GetProperty(strName, BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        }

        private static string Field(object obj, string strField)
        {
            return (string)obj.GetType().GetField(strField).GetValue(obj);
        }

        /// <summary>The value of an internal field of the program's object.</summary>
        private static T Internal<T>(object obj, string strField)
        {
            return (T)obj.GetType().GetField(strField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
        }

        private Entity NewEntity(string strType, int nCode, string strName)
        {
            Entity e = new Entity();
            foreach (string name in new[] { "Id", "Name", "EntityType", "EntityTypeCode", "ProjectId", "IsLoaded" })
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
    }
}
