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
        /// 1424 and 1425 with the gateway 100001 connected (topology indices as 1430 leaves them):
        /// outside the Mesh Wireless view the user is told to switch; from the view the gateway's
        /// snapshot log is read from the stand-in and decoded without an error (a header of five
        /// snapshots holding 0, 0, 1, 2 and 3 topology packets), each snapshot a table of its devices
        /// under the gateway. The pictures are WPF: under Mono none is taken and 1425 asks to
        /// retrieve first; with one picture a snapshot it writes each as a JPEG file.
        /// </summary>
        [Fact]
        public void DownloadSnapshots_DecodesTheGatewaysSnapshots_SaveSnapshotsWritesThemAsJpeg()
        {
            string strFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "diag-snapshots-" + System.Diagnostics.Process.GetCurrentProcess().Id);
            System.IO.Directory.CreateDirectory(strFolder);
            Run(plugin =>
            {
                typeof(DiagnosticPlugin).GetField("nodeGlobal", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .SetValue(plugin, new WirelessNode { SerialNo = "100001", Type = NodeType.Gateway, State = NodeState.Normal, strSoftwareVersion = "2.0" });
                plugin.GenerateNetworkTopologyResponsePayloadIndices(DiagnosticsGlobal.enumMeshNetworkType);
                using (UserAtScreen user = new UserAtScreen())
                {
                    Form other = new Form { Text = "Pre-Commissioning", MdiParent = m_mainFrame };
                    other.Show();
                    MenuItem(1424).Enabled = true;
                    MenuItem(1424).PerformClick();
                    Application.DoEvents();
                    Assert.Equal(new[] { Text("SWITCH_TO_MESH_WIRELESS") }, user.Messages);

                    other.Text = Internal<string>(plugin, "MESH_WIRELESS");
                    MenuItem(1424).PerformClick();
                    Application.DoEvents();
                    Assert.Single(user.Messages);
                    List<byte[]> log = Internal<List<byte[]>>(plugin, "m_objEventEntitiesList");
                    Assert.Equal(new byte[] { 5, 0, 0, 1, 2, 3 }, log[0]);

                    // The tables 1424 draws, the last one the network with its three devices.
                    List<System.Data.DataTable> tables = (List<System.Data.DataTable>)typeof(DiagnosticPlugin)
                        .GetMethod("GetSnapshotsData", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(plugin, null);
                    Assert.Equal(new[] { 0, 0, 1, 2, 3 }, tables.Select(t => t.Rows.Count).ToArray());
                    Assert.Equal(new[] { "200001", "200002", "197245" }, tables[4].Rows.Cast<System.Data.DataRow>().Select(r => r[1].ToString().TrimStart('0')).ToArray());
                    Assert.All(tables[4].Rows.Cast<System.Data.DataRow>(), r => Assert.Equal("50", r[5].ToString()));

                    MenuItem(1425).PerformClick();
                    Application.DoEvents();
                    Assert.Contains("retrieve", user.Messages[1], StringComparison.OrdinalIgnoreCase);

                    // One picture a snapshot, as DisplayAndCaptureScreenshots leaves them.
                    typeof(DiagnosticPlugin).GetField("lstbmpsSnapshots", BindingFlags.Instance | BindingFlags.NonPublic)
                        .SetValue(plugin, tables.Select(t => new System.Drawing.Bitmap(40, 30)).ToList());
                    user.Answer("DialogForm", f =>
                    {
                        object dialog = f.GetType().GetField("owner", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                        dialog.GetType().GetField("selectedPath", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(dialog, strFolder);
                        ((Button)dialog.GetType().GetField("okButton", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dialog)).PerformClick();
                    });
                    MenuItem(1425).PerformClick();
                    Application.DoEvents();
                    Assert.Equal(3, user.Messages.Count);
                }
            });
            for (int i = 0; i < 5; i++)
            {
                byte[] bytes = System.IO.File.ReadAllBytes(System.IO.Path.Combine(strFolder, "Snapshot" + i + ".Jpeg"));
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, bytes.Take(2).ToArray());
            }
            System.IO.Directory.Delete(strFolder, true);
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
