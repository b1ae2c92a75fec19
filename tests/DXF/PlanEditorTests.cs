/*
 * Tests the GDI+ plan editor without a window: each test builds a fresh floor entity tree and a
 * chain of Moq mocks in place of the framework, then opens RulerControl on a copy of a DXF
 * background as the framework would. The editor's private handlers (paint, mouse, key, delete) and
 * private ArrayLists are reached by reflection, so a test can drive input and then read both the
 * editor's lists and the floor's entities. The project mock's AddToParent really adds to the
 * parent's collection, so the floor shows what the editor created or removed. The export tests run
 * the internal DXFExport on the open editor's lists and parse the written file back with
 * DXFParser, once per culture.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DXFImport;
using Moq;
using ToolFramework;
using Xunit;

namespace Tests.DXF
{
    /// <summary>
    /// The older GDI+ plan editor: RulerControl and EditorControl opened on a plan entity
    /// with a DXF background, and DXFExport writing the plan into the DXF.
    /// </summary>
    public class PlanEditorTests
    {
        /// <summary>
        /// Entity type codes that the mocked rule manager answers by; each is given its own
        /// Category string in Infrastructure.
        /// </summary>
        private const int DEVICE = 10, ZONE = 20, LINK = 30;

        /// <summary>
        /// Builds an entity whose Id and Name are both id, with EntityTypeCode from code, then adds
        /// nameValues two at a time as name and value, so the array must have an even length.
        /// </summary>
        private static Entity Ent(string id, int code, params string[] nameValues)
        {
            Entity entity = new Entity();
            entity.AddProperty(new Property { Name = "Id", Value = id }, enmType.Framework);
            entity.AddProperty(new Property { Name = "Name", Value = id }, enmType.Framework);
            entity.AddProperty(new Property { Name = "EntityTypeCode", Value = code.ToString() }, enmType.Framework);
            for (int i = 0; i < nameValues.Length; i += 2)
                entity.AddProperty(new Property { Name = nameValues[i], Value = nameValues[i + 1] }, enmType.Framework);
            return entity;
        }

        /// <summary>
        /// Mocks are nested as the editor reaches them: infrastructure, then plugin manager, then
        /// plugin container, then the rule, project and entity managers; calls with no setup get
        /// Moq's loose defaults.
        /// </summary>
        private static IToolInfrastructure Infrastructure()
        {
            Mock<IRuleMgr> rules = new Mock<IRuleMgr>();
            rules.Setup(r => r.GetPropertyValue(DEVICE, "Category")).Returns("3");
            rules.Setup(r => r.GetPropertyValue(ZONE, "Category")).Returns("4");
            rules.Setup(r => r.GetPropertyValue(LINK, "Category")).Returns("5");
            // Only DEVICE is given a Symbol; the zone and link codes have none set up.
            rules.Setup(r => r.GetPropertyValue(DEVICE, "Symbol")).Returns("30,30|RECTANGLE:30,30|LINE:0,0!30,30");
            // The editor asks for the Partition code when drawing a zone, so new zones are created
            // with code 20.
            rules.Setup(r => r.GetEntityNameCode("Partition")).Returns(ZONE.ToString());
            // the project creates a new zone entity and puts it under its parent
            Mock<IProjectMgr> project = new Mock<IProjectMgr>();
            // Every created entity gets Id "New" plus its code, e.g. "New20" for a zone, which is
            // how the zone test finds it; coordinates and size start at 0,0 until the editor
            // writes them.
            project.Setup(p => p.CreateEntity(It.IsAny<string>(), It.IsAny<string>(), It.IsAny<int>(), It.IsAny<bool>()))
                .Returns<string, string, int, bool>((projectId, parentId, code, template) =>
                    Ent("New" + code, code, "Coordinates", "0,0", "Size", "0,0", "ShapeCategory", "Rectangle", "BodyColor", "#808080"));
            // Adds the child to the parent's own collection and reports success when Add returns
            // an index of 0 or more, so entities the editor creates show up on the floor.
            project.Setup(p => p.AddToParent(It.IsAny<Entity>(), It.IsAny<Entity>()))
                .Returns<Entity, Entity>((child, parent) => parent.EntityCollection.Add(child) >= 0);
            Mock<IPluginContainer> container = new Mock<IPluginContainer>();
            container.Setup(c => c.GetIRulesMgr()).Returns(rules.Object);
            container.Setup(c => c.GetIProjectMgr()).Returns(project.Object);
            container.Setup(c => c.GetIEntityMgr()).Returns(new Mock<IEntityMgr>().Object);
            Mock<IPluginMgr> plugins = new Mock<IPluginMgr>();
            plugins.Setup(p => p.GetIPluginContainer()).Returns(container.Object);
            Mock<IToolInfrastructure> infrastructure = new Mock<IToolInfrastructure>();
            infrastructure.Setup(i => i.GetIPluginMgr()).Returns(plugins.Object);
            infrastructure.Setup(i => i.GetIExceptionMgr()).Returns(new Mock<IExceptionMgr>().Object);
            infrastructure.Setup(i => i.GetIToolEventMgr()).Returns(new Mock<IToolEventMgr>().Object);
            return infrastructure.Object;
        }

        /// <summary>
        /// A floor with two zones, two devices and a connection between the devices.
        /// </summary>
        private static Entity Floor()
        {
            Entity floor = Ent("Floor1", 1);
            floor.EntityCollection.Add(Ent("ZoneA", ZONE, "Coordinates", "100,80", "Size", "400,250", "ShapeCategory", "Rectangle"));
            floor.EntityCollection.Add(Ent("ZoneB", ZONE, "Coordinates", "700,300", "Size", "300,300", "ShapeCategory", "Circle"));
            floor.EntityCollection.Add(Ent("Dev1", DEVICE, "Coordinates", "200,150", "Size", "30,30", "EntityType", "Detector"));
            floor.EntityCollection.Add(Ent("Dev2", DEVICE, "Coordinates", "800,420", "Size", "30,30", "EntityType", "Detector"));
            // The link's first point 230,165 is Dev1's right centre (200+30, 150+15) and its
            // second point 800,435 is Dev2's left centre (800, 420+15), matching the Source and
            // Destination anchors.
            floor.EntityCollection.Add(Ent("Link1", LINK, "Source", "Dev1.RightCenter", "Destination", "Dev2.LeftCenter", "Coordinates", "230,165,0:800,435,1|ArrowPoints!0,1,End|ArrowWidth!5"));
            return floor;
        }

        /// <summary>
        /// Connect must come before LoadBackground and Initialize; a false return from either of
        /// those fails the test at once.
        /// </summary>
        private static RulerControl OpenEditor(IToolInfrastructure infrastructure, Entity floor, string background)
        {
            // as the framework opens an editor: Connect with the rule, then Initialize
            RulerControl ruler = new RulerControl();
            IPlanMonEditor view = ruler;
            view.Connect(floor, infrastructure, new EditorRules { m_strSourceView = "PlanView" });
            Assert.True(ruler.LoadBackground(background));
            Assert.True(view.Initialize());
            return ruler;
        }

        private static ArrayList List(EditorControl editor, string field)
        {
            // Reads a private ArrayList of the editor by field name; if the field is not found,
            // GetField returns null and the GetValue call throws.
            return (ArrayList)typeof(EditorControl).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(editor);
        }

        /// <summary>
        /// Sets the zoom, then calls the private Paint handler on a 1600x900 bitmap cleared to the
        /// editor's BackColor, so any pixel unlike BackColor was drawn by the editor or its
        /// background; the caller disposes the bitmap.
        /// </summary>
        private static Bitmap Paint(EditorControl editor, float zoom)
        {
            editor.Fzoomlevel = zoom;
            Bitmap bitmap = new Bitmap(1600, 900);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(editor.BackColor);
                typeof(EditorControl).GetMethod("EditorControl_Paint", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(editor, new object[] { editor, new PaintEventArgs(g, new Rectangle(0, 0, 1600, 900)) });
            }
            return bitmap;
        }

        [Fact]
        public void EditorOpensPlanWithZonesDevicesConnectionOnDxfBackgroundAndZooms()
        {
            using (RulerControl ruler = OpenEditor(Infrastructure(), Floor(), DXFImportTests.DataFile("plan.dxf")))
            {
            EditorControl editor = ruler.m_objEditorCtrl;

            // The two zones go to the partition list, the two devices to the shape list and the
            // link to the connection list; the DXF background supplies the WALLS and DEVICES paths
            // in that order.
            Assert.Equal(2, List(editor, "m_arlstPartition").Count);
            Assert.Equal(2, List(editor, "m_arlstShape").Count);
            Assert.Equal(1, List(editor, "m_arlstConnection").Count);
            Assert.Equal(new[] { "WALLS", "DEVICES" }, ruler._graphicsPathList.Select(p => p.layerName).ToArray());

            Color background = editor.BackColor;
            using (Bitmap full = Paint(editor, 1f))
            using (Bitmap half = Paint(editor, 0.5f))
            {
                // inside ZoneA (100,80 400x250), away from its caption and the DXF lines
                Assert.NotEqual(background.ToArgb(), full.GetPixel(450, 300).ToArgb());
                // at zoom 0.5 the same zone covers (225,150), and (450,300) is outside it
                Assert.NotEqual(background.ToArgb(), half.GetPixel(225, 150).ToArgb());
                // At zoom 0.5 ZoneA spans 50 to 250 by 40 to 165, so (450,300) shows background
                // there while at zoom 1 it lies inside 100 to 500 by 80 to 330.
                Assert.NotEqual(full.GetPixel(450, 300).ToArgb(), half.GetPixel(450, 300).ToArgb());
            }
            }
        }

        [Fact]
        public void DeletingADeviceRemovesItsConnectionAndEntities()
        {
            Entity floor = Floor();
            RulerControl ruler = OpenEditor(Infrastructure(), floor, DXFImportTests.DataFile("plan.dxf"));
            EditorControl editor = ruler.m_objEditorCtrl;

            // The selection is cleared first so that the delete acts on Dev1 alone.
            editor.DeselectAll();
            editor.SelectEntity(floor.EntityCollection.GetEntity("Dev1", false), enmSelectInfoType.Selected);
            typeof(EditorControl).GetMethod("deleteToolStripMenuItem_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(editor, new object[] { null, EventArgs.Empty });

            // Deleting Dev1 leaves only Dev2's shape, drops Link1 because it ends at Dev1, removes
            // both entities from the floor and takes Dev1 out of the z-order list.
            Assert.Equal(1, List(editor, "m_arlstShape").Count);
            Assert.Empty(List(editor, "m_arlstConnection"));
            Assert.Null(floor.EntityCollection.GetEntity("Dev1", false));
            Assert.Null(floor.EntityCollection.GetEntity("Link1", false));
            Assert.DoesNotContain(List(editor, "m_arlstZIndexLayers").Cast<object>(), o => o is Shape && ((Shape)o).m_objEntity.Name == "Dev1");
            ruler.Dispose();
        }

        [Fact]
        public void DrawingAZoneInZoneModeAddsItsEntityToTheFloor()
        {
            Entity floor = Floor();
            RulerControl ruler = OpenEditor(Infrastructure(), floor, DXFImportTests.DataFile("plan.dxf"));
            EditorControl editor = ruler.m_objEditorCtrl;

            editor.CurrentMode = EditorControl.enmMode.SectionMode;
            // A press at 560,120 and a release at 620,160 span 60 by 40, which is the Coordinates
            // and Size asserted below.
            Mouse(editor, "EditorControl_MouseDown", 560, 120);
            Mouse(editor, "EditorControl_MouseMove", 620, 160);
            Mouse(editor, "EditorControl_MouseUp", 620, 160);

            Assert.Equal(3, List(editor, "m_arlstPartition").Count);
            // The new zone's Id comes from the CreateEntity mock: "New" plus ZONE gives "New20".
            Entity zone = floor.EntityCollection.GetEntity("New" + ZONE, false);
            Assert.NotNull(zone);
            Assert.Equal("560,120", zone.GetPropertyValue("Coordinates"));
            Assert.Equal("60,40", zone.GetPropertyValue("Size"));
            ruler.Dispose();
        }

        [Fact]
        public void AddingADeviceWithStoredCoordinatesPlacesItThere()
        {
            Entity floor = Floor();
            RulerControl ruler = OpenEditor(Infrastructure(), floor, DXFImportTests.DataFile("plan.dxf"));
            EditorControl editor = ruler.m_objEditorCtrl;

            editor.AddShapeToEditor(Ent("Dev3", DEVICE, "Coordinates", "40,15", "Size", "0,0", "EntityType", "Detector"));

            // Index 2 expects Dev3 to follow Floor's Dev1 and Dev2 in the shape list.
            Shape shape = (Shape)List(editor, "m_arlstShape")[2];
            // The stored 40,15 is kept as the location, the 0,0 size becomes 20 by 20, and that
            // size is written back to the entity.
            Assert.Equal(new RectangleF(40, 15, 20, 20), shape.m_objRectangleF);
            Assert.Equal("20,20", floor.EntityCollection.GetEntity("Dev3", false).GetPropertyValue("Size"));
            ruler.Dispose();
        }

        /// <summary>
        /// Calls a private mouse handler as a single left-button click at x,y in editor
        /// coordinates, with no wheel delta.
        /// </summary>
        private static void Mouse(EditorControl editor, string handler, int x, int y)
        {
            typeof(EditorControl).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(editor, new object[] { editor, new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
        }

        [Fact]
        public void MovingTwoZonesTogetherKeepsTheNewPlaceOfEachZonesDevices()
        {
            Entity floor = Floor();
            RulerControl ruler = OpenEditor(Infrastructure(), floor, DXFImportTests.DataFile("plan.dxf"));
            EditorControl editor = ruler.m_objEditorCtrl;

            editor.DeselectAll();
            // With Ctrl held, a press on each zone adds it and the device inside it to the
            // selection; a drag on the second zone then moves both.
            typeof(EditorControl).GetMethod("EditorControl_KeyDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(editor, new object[] { editor, new KeyEventArgs(Keys.ControlKey | Keys.Control) });
            editor.CurrentMode = EditorControl.enmMode.SectionMode;
            // With Ctrl down, a press and release at 400,300, which lies inside ZoneA (100 to 500
            // by 80 to 330), adds ZoneA to the selection.
            Mouse(editor, "EditorControl_MouseDown", 400, 300);
            Mouse(editor, "EditorControl_MouseUp", 400, 300);
            editor.CurrentMode = EditorControl.enmMode.SectionMode;
            // 850,450 lies inside ZoneB (700 to 1000 by 300 to 600); the drag to 830,430 moves the
            // selection by -20,-20.
            Mouse(editor, "EditorControl_MouseDown", 850, 450);
            Mouse(editor, "EditorControl_MouseMove", 830, 430);
            Mouse(editor, "EditorControl_MouseUp", 830, 430);

            // Each position moves by -20,-20: ZoneA 100,80 to 80,60, ZoneB 700,300 to 680,280,
            // Dev1 200,150 to 180,130 and Dev2 800,420 to 780,400.
            Assert.Equal("80,60", floor.EntityCollection.GetEntity("ZoneA", false).GetPropertyValue("Coordinates"));
            Assert.Equal("680,280", floor.EntityCollection.GetEntity("ZoneB", false).GetPropertyValue("Coordinates"));
            Assert.Equal("180,130", floor.EntityCollection.GetEntity("Dev1", false).GetPropertyValue("Coordinates"));
            Assert.Equal("780,400", floor.EntityCollection.GetEntity("Dev2", false).GetPropertyValue("Coordinates"));
            // the start places kept for the next move are the new places of both zones' devices
            ArrayList arlstGroups = List(editor, "m_arlstOldRectOfDevices");
            // One group per moved zone, each holding the rectangles of the devices inside that
            // zone.
            Assert.Equal(2, arlstGroups.Count);
            Assert.Equal(new PointF(180, 130), ((RectangleF)((ArrayList)arlstGroups[0])[0]).Location);
            Assert.Equal(new PointF(780, 400), ((RectangleF)((ArrayList)arlstGroups[1])[0]).Location);
            ruler.Dispose();
        }

        [Fact]
        public void ExportWritesThePlanIntoTheDxfThatReadsBack()
        {
            string file = Export(Thread.CurrentThread.CurrentCulture);

            DXFParser parser = new DXFParser();
            int rc;
            using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read))
                rc = parser.Parser(fs);
            // A return code of 1 is what the test treats as a successful parse.
            Assert.Equal(1, rc);
            // the drawing's own entities stay, and the zones, devices and connection are added on
            // layers of their own
            Assert.Contains(parser.listElementNodes, e => e.strElemName == "TEXT" && e.Data.Text.strText == "ROOM 1");
            // The exported zones, devices and connection are expected on their own BRISARIA_
            // layers: two partitions, two device INSERTs and one connection.
            Assert.Equal(2, parser.listElementNodes.Count(e => e.strLayerName == "BRISARIA_Partition"));
            Assert.Equal(2, parser.listElementNodes.Count(e => e.strLayerName == "BRISARIA_Device" && e.strElemName == "INSERT"));
            Assert.Equal(1, parser.listElementNodes.Count(e => e.strLayerName == "BRISARIA_Connection"));
        }

        /// <summary>Exports the plan with the thread's culture set to culture; returns the exported file's path.</summary>
        private static string Export(CultureInfo culture)
        {
            // Each call uses its own temporary folder with a copy of the background, so two
            // exports never write over each other's output.
            string dir = DXFImportTests.TempDir();
            string background = Path.Combine(dir, "plan.dxf");
            File.Copy(DXFImportTests.DataFile("plan.dxf"), background);
            IToolInfrastructure infrastructure = Infrastructure();
            Entity floor = Floor();
            RulerControl ruler = OpenEditor(infrastructure, floor, background);
            EditorControl editor = ruler.m_objEditorCtrl;
            // DXFExport is looked up by name in the editor's assembly and created through its
            // non-public constructor, which the true argument allows.
            Type exportType = typeof(EditorControl).Assembly.GetType("ToolFramework.DXFExport");
            object export = Activator.CreateInstance(exportType, true);
            exportType.GetMethod("Connect").Invoke(export, new object[] { floor, infrastructure, "PlanView" });
            // The culture is changed only around Initialize and ReadAndExportDXF and is restored
            // in finally, so a failed export does not leave the thread in the test culture.
            CultureInfo previous = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = culture;
            try
            {
                Assert.True((bool)exportType.GetMethod("Initialize").Invoke(export, new object[] { background,
                    List(editor, "m_arlstShape"), List(editor, "m_arlstPartition"), List(editor, "m_arlstConnection"), editor }));
                Assert.True((bool)exportType.GetMethod("ReadAndExportDXF").Invoke(export, null));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = previous;
            }
            ruler.Dispose();
            // The export writes next to the background copy, under its name with _FirePlan added.
            return Path.Combine(dir, "plan_FirePlan.dxf");
        }

        /// <summary>
        /// Two exports into separate folders are compared as text; de-DE writes a decimal comma, so
        /// any number written with the thread's culture would make the files differ.
        /// </summary>
        [Fact]
        public void ExportUnderADecimalCommaCultureWritesTheSameDxf()
        {
            // a user whose locale writes 1,5 for one and a half gets the same file
            Assert.Equal(File.ReadAllText(Export(CultureInfo.InvariantCulture)), File.ReadAllText(Export(new CultureInfo("de-DE"))));
        }
    }
}
