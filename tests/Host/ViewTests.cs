using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>Job 4: the list view shows the entities of a type of the open project.</summary>
    public class ViewTests
    {
        [Fact]
        public void ListViewShowsTheProjectsDevices()
        {
            string[] arrResult = Host.Run(ListDevices);
            Assert.Equal(new[] { "True", "Device1|Device1|Area value", "Device2|Device2|Area1 value" }, arrResult);
        }

        [Fact]
        public void OutputWindowSavesItsTextAsATextFile()
        {
            string[] arrResult = Host.Run(SaveOutput);
            Assert.Equal(new[] { "True", "Scan started\nScan done" }, arrResult);
        }

        [Fact]
        public void TrendDisplayDrawsATrendItemInItsColour()
        {
            string[] arrResult = Host.Run(DrawTrend);
            Assert.Equal("True", arrResult[0]);
            Assert.Equal("0", arrResult[1]);
            Assert.NotEqual("0", arrResult[2]);
        }

        private static string[] DrawTrend(HostRunner objHost)
        {
            Form objForm = new Form { ClientSize = new System.Drawing.Size(600, 400) };
            TrendDisplay objTrend = new TrendDisplay(objForm);
            objTrend.Connect(objHost.Infrastructure, "AllowShowLabels,AllowShowCanvasGrid");
            objTrend.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
            objTrend.Initialize();
            objForm.Show();
            System.DateTime dtStart = new System.DateTime(2026, 1, 1, 8, 0, 0);
            string[] arrTimes = Enumerable.Range(0, 5).Select(i => dtStart.AddHours(i).ToString()).ToArray();
            int nBefore = ColourPixels(objTrend, System.Drawing.Color.Red);
            bool bAdded = objTrend.AddTrendItem("RSSI", "Signal", arrTimes, new[] { "10", "40", "20", "80", "60" }, System.Drawing.Color.Red);
            return new[] { bAdded.ToString(), nBefore.ToString(), ColourPixels(objTrend, System.Drawing.Color.Red).ToString() };
        }

        /// <summary>The control's pixels of the colour, as it paints itself.</summary>
        private static int ColourPixels(Control objControl, System.Drawing.Color objColour)
        {
            Application.DoEvents();
            using (System.Drawing.Bitmap objBitmap = new System.Drawing.Bitmap(objControl.Width, objControl.Height))
            {
                objControl.DrawToBitmap(objBitmap, new System.Drawing.Rectangle(0, 0, objBitmap.Width, objBitmap.Height));
                int nCount = 0;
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
            Assert.Equal(new[] { "Plant: Area, Device", "Device" }, arrResult);
        }

        private static string[] SearchLibrary(HostRunner objHost)
        {
            // From the program's folder, as the README's start (the search button's Find.ico).
            string strCurrent = System.Environment.CurrentDirectory;
            System.Environment.CurrentDirectory = System.AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                Form objForm = new Form();
                LibraryControl objLibrary = new LibraryControl();
                objLibrary.Connect(objHost.Infrastructure, "HostTestLibrary.xml", "AllowSearch");
                objLibrary.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
                objLibrary.Initialize();
                objForm.Controls.Add(objLibrary);
                objForm.Show();
                ControlPanel objGroup = objLibrary.Controls[0].Controls.OfType<ControlPanel>().Single();
                ListView objItems = objGroup.Controls.OfType<ListView>().Single();
                string strShown = objGroup.CaptionText + ": " + string.Join(", ", objItems.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray());
                // "Dev" typed in the search box and Return pressed: the item found is marked.
                ComboBox objSearch = objLibrary.Controls[1].Controls.OfType<ComboBox>().Single();
                objSearch.Text = "Dev";
                typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(objSearch, new object[] { new KeyEventArgs(Keys.Return) });
                string strFound = string.Join(",", objItems.Items.Cast<ListViewItem>().Where(i => i.BackColor.ToArgb() == System.Drawing.Color.FromArgb(10, 100, 200).ToArgb()).Select(i => i.Text).ToArray());
                objForm.Close();
                return new[] { strShown, strFound };
            }
            finally
            {
                System.Environment.CurrentDirectory = strCurrent;
            }
        }

        /// <summary>
        /// The multiple editor on the project: a tab for each device (a Grid editor rule names the
        /// device type), each tab's grid editor opened from the rule's DLL on its first visit.
        /// Needs the rule lookup of RuleMgr (GetEditorRuleForEntity, rules branch).
        /// </summary>
        [Fact]
        public void MultipleEditorOpensAGridTabForEachDevice()
        {
            string[] arrResult = Host.Run(EditDevices);
            Assert.Equal(new[] { "2", "Device1", "", "Device1", "Device2", "Device2 selected" }, arrResult);
        }

        private static string[] EditDevices(HostRunner objHost)
        {
            Entity objProject = objHost.NewProject("Plant");
            IRuleMgr objRules = objHost.Infrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
            EditorRules objGridRule = new EditorRules();
            objGridRule.m_intEntityTypeCode = 3;
            objGridRule.m_strAction = Constants.STRING_DOUBLE_CLICK;
            objGridRule.m_strSourceView = "Plant View";
            objGridRule.m_strEditor = "Grid";
            objGridRule.m_strDllPath = typeof(TestGridEditor).Assembly.Location;
            objGridRule.m_strDllNameSpace = typeof(TestGridEditor).FullName;
            objRules.GetEditorRules().Add(objGridRule);
            Form objForm = new Form();
            MultipleEditor objEditor = new MultipleEditor();
            objEditor.Connect(objProject, objHost.Infrastructure, objGridRule);
            objEditor.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
            objEditor.Initialize();
            objForm.Controls.Add(objEditor);
            objForm.Show();
            TabControl objTabs = objEditor.Controls.OfType<TabControl>().Single();
            System.Func<int, string> fnShown = i => objTabs.TabPages[i].Controls.OfType<TestGridEditor>().Select(g => g.Rows).FirstOrDefault() ?? "";
            string[] arrFirst = { objTabs.TabPages.Count.ToString(), fnShown(0), fnShown(1) };
            objTabs.SelectedIndex = 1;
            objEditor.SelectAll();
            TestGridEditor objSecond = objTabs.TabPages[1].Controls.OfType<TestGridEditor>().Single();
            string[] arrResult = arrFirst.Concat(new[] { fnShown(0), fnShown(1), objSecond.Rows + (objSecond.AllSelected ? " selected" : "") }).ToArray();
            objForm.Close();
            return arrResult;
        }

        private static string[] SaveOutput(HostRunner objHost)
        {
            OutputControl objOutput = new OutputControl();
            objOutput.Connect(objHost.Infrastructure);
            objOutput.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
            objOutput.Initialize();
            objOutput.EditOutputWindow(enmOutputText.Append, "Scan started\n");
            objOutput.EditOutputWindow(enmOutputText.Append, "Scan done");
            // Its context menu's Save As File, the file named in the save dialog.
            string strFile = Path.Combine(objHost.Folder, "Output.txt");
            Timer objTimer = new Timer { Interval = 200 };
            Form objSeen = null;
            objTimer.Tick += delegate
            {
                // The dialog is filled in on the tick after it is first seen (when its modal loop runs).
                Form objDialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.Controls.Cast<Control>().Any(c => c is Button && c.Text.Contains("Save")));
                if (objDialog != null && objDialog != objSeen)
                {
                    objSeen = objDialog;
                }
                else if (objDialog != null)
                {
                    objTimer.Stop();
                    objDialog.Controls.OfType<ComboBox>().First(c => c.Enabled && c.DropDownStyle == ComboBoxStyle.DropDown).Text = strFile;
                    objDialog.Controls.OfType<Button>().First(b => b.Text.Contains("Save")).PerformClick();
                }
            };
            objTimer.Start();
            RichTextBox objText = objOutput.Controls.OfType<RichTextBox>().First();
            objText.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == objHost.Infrastructure.GetResourceManager().GetString("SAVEASFILE")).PerformClick();
            return new[] { File.Exists(strFile).ToString(), File.Exists(strFile) ? File.ReadAllText(strFile) : null };
        }

        private static string[] ListDevices(HostRunner objHost)
        {
            objHost.NewProject("Plant");
            ListViewControl objList = new ListViewControl();
            objList.Connect(objHost.Infrastructure, string.Empty, "List", "Name,Value", "3");
            objList.Localize(objHost.Infrastructure.GetCultureInfo(), objHost.Infrastructure.GetResourceManager());
            bool bLoaded = objList.Initialize();
            ListView objView = objList.Controls.OfType<ListView>().First();
            return new[] { bLoaded.ToString() }.Concat(objView.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()))).ToArray();
        }
    }

    /// <summary>A plug-in's grid editor (an editor DLL's IView) for the multiple editor's tabs: the entity's name in a grid.</summary>
    public class TestGridEditor : UserControl, IView, IGridEditor
    {
        private Entity m_objEntity;
        private readonly DataGridView m_objGrid = new DataGridView { Dock = DockStyle.Fill };

        public string Rows { get { return string.Join(",", m_objGrid.Rows.Cast<DataGridViewRow>().Where(r => !r.IsNewRow).Select(r => (string)r.Cells[0].Value).ToArray()); } }

        public bool AllSelected { get; private set; }

        public void Connect(Entity objEntity, IToolInfrastructure objIToolInfrastructure, EditorRules objRule) { m_objEntity = objEntity; }

        public bool Initialize()
        {
            m_objGrid.Columns.Add("Name", "Name");
            m_objGrid.Rows.Add(m_objEntity.Name);
            Controls.Add(m_objGrid);
            return true;
        }

        public void SelectAll() { AllSelected = true; }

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
        void IView.Show() { }
        public bool SetEntityBackColor(string strEntityGUID, string strBackColor) { return false; }
        public bool SetEntityForeColor(string strEntityGUID, string strForeColor) { return false; }
        public Entity GetParentEntity() { return null; }
        public void HandleContextMenuItem(object Sender, MenuDetails objMenuDetails) { }
        public void Locate(EntityCollection objEntityCollection, Entity objParentEntity) { }
        public System.Drawing.Bitmap GetBitMap() { return null; }
    }
}
