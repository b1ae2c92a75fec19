/*
 * Each test runs a job through Host.Run in a fresh application domain and checks the strings it
 * returns. Most jobs show the main frame, open a project through OpenNewProject, and then read a
 * docked view: the navigation tree, the device list, the output window, the trend display or the
 * library. OpenNewProject creates and saves the project with HostRunner.NewProject, reopens it
 * from its database, and raises OpenFileCompleted so that listeners fill their views.
 * TestGridEditor is the grid editor that the jobs find inside editor windows and multiple-editor
 * tabs; its Rows and AllSelected properties give the tests something to compare.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>
    /// The views the host test plug-in's TDL docks in the main frame at the start
    /// (HostTestPluginTDL.xml), filled when a project is made; an editor rule's editor opened
    /// from the navigation tree.
    /// </summary>
    public class ViewTests
    {
        [Fact]
        public void TheTdlsWindowsAreDockedAndTheTreeShowsTheOpenedProject()
        {
            string[] arrResult = Host.Run(DockedWindows);
            // The empty middle string is the tree before any project exists, since ShownTree
            // returns "" when the tree has no nodes. The last string is the tree NewProject
            // builds: two areas with one device each.
            Assert.Equal(new[] { "Plant View,Devices,Output,Trend,Library", "", "Plant(Area(Device1),Area1(Device2))" }, arrResult);
        }

        private static string[] DockedWindows(HostRunner objHost)
        {
            objHost.MainFrame.ShowMainFrame();
            objHost.MainFrame.Show();
            // Only contents whose Visible is true are listed, with their titles in the docking
            // manager's order.
            string strDocked = string.Join(",", objHost.MainFrame.GetDockingMgr().Contents.Cast<Honeywell.Aegis.Docking.Content>().Where(c => c.Visible).Select(c => c.Title).ToArray());
            string strBefore = objHost.ShownTree();
            OpenNewProject(objHost, "Plant");
            return new[] { strDocked, strBefore, objHost.ShownTree() };
        }

        /// <summary>
        /// The project made by HostRunner.NewProject, opened as the wireless plug-in opens a
        /// jobsite: ProjectMgr.OpenProject, then OpenFileCompleted raised.
        /// </summary>
        internal static Entity OpenNewProject(HostRunner objHost, string strName)
        {
            objHost.NewProject(strName);
            // NewProject leaves its project active and saved, so reopening it by its own database
            // name loads it back from the file.
            objHost.ProjectMgr.OpenProject(objHost.ProjectMgr.GetActiveDatabaseName());
            EntityEventArgs objArgs = new EntityEventArgs();
            objArgs.EventCode = 184;
            objArgs.EventName = "OpenFileCompleted";
            objArgs.EntityOnEvent = objHost.ProjectMgr.GetActiveProject();
            // Nothing is sent as the sender; the project travels in EntityOnEvent, which is also
            // what this method returns.
            objHost.Infrastructure.GetIToolEventMgr().RaiseEvent(null, objArgs);
            return objArgs.EntityOnEvent;
        }

        /// <summary>
        /// A double-click on a device in the navigation tree opens the editor of the device type's
        /// double-click rule for the tree's view (HostTest.rdl) in a window titled with the node's
        /// path; a second double-click brings that window back instead of opening another.
        /// </summary>
        [Fact]
        public void DoubleClickInTheTreeOpensTheRulesEditorInAWindow()
        {
            string[] arrResult = Host.Run(OpenEditor);
            // The window title, then the grid's single row, then "1": the second double-click
            // leaves exactly one MDI child.
            Assert.Equal(new[] { @"Plant\Area\Device1", "Device1", "1" }, arrResult);
        }

        private static string[] OpenEditor(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            OpenNewProject(objHost, "Plant");
            objHost.DoubleClick("Device1");
            Form[] arrWindows = objHost.MainFrame.MdiChildren;
            // The titles of all MDI children come first, followed by the Rows of each
            // TestGridEditor found directly inside them.
            string[] arrOpened = arrWindows.Select(w => w.Text).Concat(arrWindows.SelectMany(w => w.Controls.OfType<TestGridEditor>()).Select(g => g.Rows)).ToArray();
            objHost.DoubleClick("Device1");
            return arrOpened.Concat(new[] { objHost.MainFrame.MdiChildren.Length.ToString() }).ToArray();
        }

        [Fact]
        public void ListViewShowsTheProjectsDevices()
        {
            string[] arrResult = Host.Run(ListDevices);
            // Each row is the name twice, then the Value that NewProject gave the device: its
            // area's name plus " value".
            Assert.Equal(new[] { "Device1|Device1|Area value", "Device2|Device2|Area1 value" }, arrResult);
        }

        [Fact]
        public void OutputWindowSavesItsTextAsATextFile()
        {
            string[] arrResult = Host.Run(SaveOutput);
            // The file holds the two appended texts exactly as written, including the newline
            // between them.
            Assert.Equal(new[] { "True", "Scan started\nScan done" }, arrResult);
        }

        [Fact]
        public void TrendDisplayDrawsATrendItemInItsColour()
        {
            string[] arrResult = Host.Run(DrawTrend);
            Assert.Equal("True", arrResult[0]);
            // No red pixels are expected before the item is added, and some are expected after.
            Assert.Equal("0", arrResult[1]);
            Assert.NotEqual("0", arrResult[2]);
        }

        private static string[] DrawTrend(HostRunner objHost)
        {
            objHost.MainFrame.ShowMainFrame();
            objHost.MainFrame.Show();
            TrendDisplay objTrend = (TrendDisplay)objHost.MainFrame.GetIDocumentMgr().GetTrendDisplay("Trend");
            System.DateTime dtStart = new System.DateTime(2026, 1, 1, 8, 0, 0);
            // Five hourly times from 8:00 are formatted with the current culture and paired with
            // the five values.
            string[] arrTimes = Enumerable.Range(0, 5).Select(i => dtStart.AddHours(i).ToString()).ToArray();
            int nBefore = ColourPixels(objTrend, System.Drawing.Color.Red);
            bool bAdded = objTrend.AddTrendItem("RSSI", "Signal", arrTimes, new[] { "10", "40", "20", "80", "60" }, System.Drawing.Color.Red);
            return new[] { bAdded.ToString(), nBefore.ToString(), ColourPixels(objTrend, System.Drawing.Color.Red).ToString() };
        }

        /// <summary>The control's pixels of the colour, as it paints itself.</summary>
        private static int ColourPixels(Control objControl, System.Drawing.Color objColour)
        {
            // Pending messages are handled first, so the control's layout and painting are current
            // when it is drawn.
            Application.DoEvents();
            using (System.Drawing.Bitmap objBitmap = new System.Drawing.Bitmap(objControl.Width, objControl.Height))
            {
                // DrawToBitmap renders the control through its own painting, so the count reflects
                // what it draws.
                objControl.DrawToBitmap(objBitmap, new System.Drawing.Rectangle(0, 0, objBitmap.Width, objBitmap.Height));
                int nCount = 0;
                // Only exact ARGB matches count; a pixel blended with the background by smoothing
                // does not count.
                for (int x = 0; x < objBitmap.Width; x++)
                    for (int y = 0; y < objBitmap.Height; y++)
                        if (objBitmap.GetPixel(x, y).ToArgb() == objColour.ToArgb()) nCount++;
                return nCount;
            }
        }

        [Fact]
        public void LibraryShowsItsEntityTypesAndFindsOne()
        {
            string[] arrResult = Host.Run(SearchLibrary);
            // The group's caption and its items, then the items marked by the search for "Dev".
            Assert.Equal(new[] { "Plant: Area, Device", "Device" }, arrResult);
        }

        private static string[] SearchLibrary(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            Control objLibrary = (Control)objHost.MainFrame.GetIDocumentMgr().FindWindowByName("Library").Controls[0];
            // Single throws when the panel holds no ControlPanel or more than one, so a change in
            // the library's layout fails here.
            ControlPanel objGroup = objLibrary.Controls[0].Controls.OfType<ControlPanel>().Single();
            ListView objItems = objGroup.Controls.OfType<ListView>().Single();
            string strShown = objGroup.CaptionText + ": " + string.Join(", ", objItems.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
            // "Dev" typed in the search box and Return pressed: the item found is marked.
            ComboBox objSearch = objLibrary.Controls[1].Controls.OfType<ComboBox>().Single();
            objSearch.Text = "Dev";
            // OnKeyDown is protected, so it is invoked by reflection to raise KeyDown as a pressed
            // Return would.
            typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(objSearch, new object[] { new KeyEventArgs(Keys.Return) });
            // An item counts as found only when its back colour equals this exact colour.
            string strFound = string.Join(",", objItems.Items.Cast<ListViewItem>().Where(i => i.BackColor.ToArgb() == System.Drawing.Color.FromArgb(10, 100, 200).ToArgb()).Select(i => i.Text).ToArray());
            return new[] { strShown, strFound };
        }

        /// <summary>
        /// The project double-clicked in the navigation tree opens the multiple editor (its rule
        /// in HostTest.rdl): a tab for each device (a Grid editor rule names the device type),
        /// each tab's grid editor opened from the rule's DLL on its first visit.
        /// </summary>
        [Fact]
        public void MultipleEditorOpensAGridTabForEachDevice()
        {
            string[] arrResult = Host.Run(EditDevices);
            // Two tabs; the first tab's grid shows Device1 and the second shows "" because it has
            // not been visited; after the second tab is selected both grids exist, and the second
            // one got SelectAll.
            Assert.Equal(new[] { "2", "Device1", "", "Device1", "Device2", "Device2 selected" }, arrResult);
        }

        private static string[] EditDevices(HostRunner objHost)
        {
            objHost.MainFrame.Show();
            OpenNewProject(objHost, "Plant");
            objHost.DoubleClick("Plant");
            MultipleEditor objEditor = (MultipleEditor)objHost.MainFrame.GetIDocumentMgr().GetEditor("Plant");
            TabControl objTabs = objEditor.Controls.OfType<TabControl>().Single();
            // A tab without a TestGridEditor yet yields "" instead of null.
            System.Func<int, string> fnShown = i => objTabs.TabPages[i].Controls.OfType<TestGridEditor>().Select(g => g.Rows).FirstOrDefault() ?? "";
            string[] arrFirst = { objTabs.TabPages.Count.ToString(), fnShown(0), fnShown(1) };
            // Selecting the second tab is the visit that opens its grid editor.
            objTabs.SelectedIndex = 1;
            // The expected " selected" shows that the multiple editor's SelectAll reaches the grid
            // editor of the selected tab.
            objEditor.SelectAll();
            // Single throws if selecting the tab did not open a grid editor there.
            TestGridEditor objSecond = objTabs.TabPages[1].Controls.OfType<TestGridEditor>().Single();
            return arrFirst.Concat(new[] { fnShown(0), fnShown(1), objSecond.Rows + (objSecond.AllSelected ? " selected" : "") }).ToArray();
        }

        [Fact]
        public void MultipleEditorWithoutGridTabsIgnoresFind()
        {
            // A program with no children: no entity gets a Grid tab, so there is no tab control.
            Assert.Equal(new[] { "0", "" }, Host.Run(FindWithoutTabs));
        }

        private static string[] FindWithoutTabs(HostRunner objHost)
        {
            MultipleEditor objEditor = new MultipleEditor();
            // A bare Entity with no children and default EditorRules give the editor nothing to
            // build tabs from.
            objEditor.Connect(new Entity(), objHost.Infrastructure, new EditorRules());
            objEditor.Initialize();
            objEditor.Find("Device1");
            // "0" tab controls, and GetCurrentEvent returning "" shows that Find recorded no
            // event.
            return new[] { objEditor.Controls.OfType<TabControl>().Count().ToString(), objEditor.GetCurrentEvent() };
        }

        private static string[] SaveOutput(HostRunner objHost)
        {
            OutputControl objOutput = (OutputControl)objHost.MainFrame.GetIDocumentMgr().GetOutputControl("Output");
            objOutput.EditOutputWindow(enmOutputText.Append, "Scan started\n");
            objOutput.EditOutputWindow(enmOutputText.Append, "Scan done");
            // Its context menu's Save As File, the file named in the save dialog.
            string strFile = Path.Combine(objHost.Folder, "Output.txt");
            // The answer is queued before the click; the timer then types the file name into the
            // save dialog and presses its Save button.
            HostRunner.Answer(strFile);
            RichTextBox objText = objOutput.Controls.OfType<RichTextBox>().First();
            // The menu item is found by the resource manager's text for SAVEASFILE, so the lookup
            // follows the localized caption.
            objText.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == objHost.Infrastructure.GetResourceManager().GetString("SAVEASFILE")).PerformClick();
            // The text is read only when the file exists; otherwise null, so the failed assertion
            // still shows the first entry.
            return new[] { File.Exists(strFile).ToString(), File.Exists(strFile) ? File.ReadAllText(strFile) : null };
        }

        [Fact]
        public void LibraryListViewListsEachKnownTypeOnce()
        {
            // A library naming Device twice and a type the plug-in has not: one row, Device.
            Assert.Equal(new[] { "Device|Device" }, Host.Run(ListLibrary));
        }

        private static string[] ListLibrary(HostRunner objHost)
        {
            // The library beside the program, where the framework's resources read it by its path.
            string strLibrary = "ListLibraryTypes.xml";
            // The relative path resolves against the current directory, which HostRunner.Run sets
            // to the domain's base directory, beside the program.
            File.WriteAllText(strLibrary, "<Library><Tab><Entity EntityType=\"Device\" /><Entity EntityType=\"Device\" /><Entity EntityType=\"Pump\" /></Tab></Library>");
            try
            {
                ListViewControl objList = new ListViewControl();
                objList.Connect(objHost.Infrastructure, strLibrary, "Types", "Name", "");
                objList.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
                objList.Initialize();
                // One "Device|Device" row is expected: the duplicate Device entry and the unknown
                // Pump type give no rows.
                return objList.Controls.OfType<ListView>().Single().Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.Tag).ToArray();
            }
            finally
            {
                // The file is deleted in finally so it does not stay beside the program when the
                // job throws.
                File.Delete(strLibrary);
            }
        }

        private static string[] ListDevices(HostRunner objHost)
        {
            OpenNewProject(objHost, "Plant");
            return objHost.ListRows();
        }
    }

    /// <summary>A plug-in's grid editor (an editor DLL's IView) for the multiple editor's tabs: the entity's name in a grid.</summary>
    public class TestGridEditor : UserControl, IView, IGridEditor
    {
        /// <summary>
        /// Set by Connect and read by Initialize; calling Initialize first throws on the null
        /// entity.
        /// </summary>
        private Entity m_objEntity;
        private readonly DataGridView m_objGrid = new DataGridView { Dock = DockStyle.Fill };

        /// <summary>
        /// Rows the grid adds for new entries are skipped, and the first cell of each remaining row
        /// is cast to string.
        /// </summary>
        public string Rows { get { return string.Join(",", m_objGrid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells[0].Value).ToArray()); } }

        /// <summary>
        /// Only SelectAll sets it, and nothing clears it again.
        /// </summary>
        public bool AllSelected { get; private set; }

        public void Connect(Entity objEntity, IToolInfrastructure objIToolInfrastructure, EditorRules objRule) { m_objEntity = objEntity; }

        public bool Initialize()
        {
            m_objGrid.Columns.Add("Name", "Name");
            // A single Name column and a single row holding the entity's name are what Rows
            // returns.
            m_objGrid.Rows.Add(m_objEntity.Name);
            Controls.Add(m_objGrid);
            return true;
        }

        public void SelectAll() { AllSelected = true; }

        /// <summary>
        /// The remaining members do nothing and return fixed values, which is enough for the tests
        /// to host this editor.
        /// </summary>
        public bool Uninitialize() { return true; }
        public void Localize(System.Globalization.CultureInfo objCultureInfo, System.Resources.ResourceManager objRM) { }
        public void EventHandler(object sender, EntityEventArgs args) { }
        public EntityEventArgs GetContext() { return null; }
        public string GetCurrentEvent() { return null; }
        public void SelectEntity(Entity objEntity, enmSelectInfoType enmInfoType) { }
        public void Rename(Entity objEntity) { }
        public void Find(string strValue) { }
        public void Replace(string strOldValue, string strNewValue) { }
        public void RefreshView() { }
        /// <summary>
        /// Implemented explicitly, so calling Show on the control still means Control.Show.
        /// </summary>
        void IView.Show() { }
        public bool SetEntityBackColor(string strEntityGUID, string strBackColor) { return false; }
        public bool SetEntityForeColor(string strEntityGUID, string strForeColor) { return false; }
        public Entity GetParentEntity() { return null; }
        public void HandleContextMenuItem(object Sender, MenuDetails objMenuDetails) { }
        public void Locate(EntityCollection objEntityCollection, Entity objParentEntity) { }
        public System.Drawing.Bitmap GetBitMap() { return null; }
    }
}
