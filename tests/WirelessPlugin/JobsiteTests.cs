using System;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.PreComm;
using ToolFramework;
using Xunit;

namespace Tests.Plugin
{
    /// <summary>
    /// From the program's start (Config.config, the wireless plug-in and the host's project
    /// manager): a jobsite created on the start screens, its location edited and saved, closed and opened again.
    /// </summary>
    public class JobsiteTests
    {
        [Fact]
        public void JobsiteCreatedOnTheStartScreensReopensWithItsLocation()
        {
            string[] arrResult = Run(CreateEditCloseOpen);
            Assert.Equal(new[] { "Opened", "Plant A", "Closed", "Opened", "Hall B" }, arrResult);
        }

        // Once a jobsite is open, the plug-in's views are on the menus and the toolbar its
        // Initialize leaves shown (the View menu rebuilt from its first three items, the Screen
        // menu shown), the bar holding them shows (the toolbar's row within it), and the Screen
        // menu's Pre-Commissioning item switches to that view; the bar hides with the jobsite closed.
        [Fact]
        public void Views_are_on_the_menus_and_toolbar_and_the_screen_menu_switches_the_view()
        {
            string[] arrResult = Run(SwitchViewFromTheScreenMenu);
            Assert.Equal(new[] { "Site1.mdb", "shown 1001 1301 1302 1303 1304 1307 1309 1311", "hidden 1305 1306", "toolbar 2101 2102 2103", "bar shown: menu True, toolbar True",
                "PreCommPlugin", "bar shown: menu False, toolbar False" }, arrResult);
        }

        private static string[] SwitchViewFromTheScreenMenu(PreCommProgram program)
        {
            string strFolder = program.Folder;
            BaseFormTillDatabaseOp objStart = CreateJobsite(strFolder);
            MainFrame objMainFrame = (MainFrame)Application.OpenForms.Cast<Form>().First(f => f is MainFrame);
            // The plug-in's menu items by whether they and their menu are shown (Connect hides the
            // bar that holds the menus and toolbars; the items keep their own state).
            var arrItems = objMainFrame.MainMenuStrip.Items.OfType<CustomMenuItem>()
                .SelectMany(m => m.DropDownItems.OfType<CustomMenuItem>().Select(i => new { Item = i, Shown = m.Available && i.Available }))
                .Where(i => i.Item.MenuCode > 1000 && i.Item.MenuCode < 2000).OrderBy(i => i.Item.MenuCode).ToArray();
            string[] arrTools = objMainFrame.GetIToolbarMgr().GetMainFrameToolStipList().Cast<ToolStrip>().SelectMany(t => t.Items.Cast<ToolStripItem>())
                .Where(i => i.Available && i.Enabled && i.Tag != null && i.Tag.ToString().StartsWith("210")).Select(i => i.Tag.ToString()).Distinct().OrderBy(t => t).ToArray();
            // Whether the menu bar and the toolbar holding 2101 show on the window, the toolbar's row inside the bar.
            ToolStrip objViews = objMainFrame.GetIToolbarMgr().GetMainFrameToolStipList().Cast<ToolStrip>().First(t => t.Items.Cast<ToolStripItem>().Any(i => Convert.ToString(i.Tag) == "2101"));
            Func<string> fnBar = () => "bar shown: menu " + objMainFrame.MainMenuStrip.Visible + ", toolbar " + (objViews.Visible && objViews.Bottom <= objViews.Parent.Height);
            string strOpen = fnBar();
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin objPlugin = (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin)Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin();
            arrItems.First(i => i.Shown && i.Item.MenuCode == 1301).Item.PerformClick();
            object objView = objPlugin.m_objICurrentViewPlugin;
            string strName = Find<TextBox>(objStart, c => c.Name == "textBoxName").Text;
            Click(objStart, "buttonClose");
            return new[] { strName,
                "shown " + string.Join(" ", arrItems.Where(i => i.Shown).Select(i => i.Item.MenuCode.ToString()).ToArray()),
                "hidden " + string.Join(" ", arrItems.Where(i => !i.Shown).Select(i => i.Item.MenuCode.ToString()).ToArray()),
                "toolbar " + string.Join(" ", arrTools), strOpen,
                objView == null ? "no view" : objView.GetType().Name, fnBar() };
        }

        // The new jobsite holds the branches the views look up by name (the jobsite template, kept
        // in its file and read again when it is opened), and toolbar 2102 starts the diagnostic
        // view on its DiagnosticView/NetworkTopology, for which the rules give the planning editor.
        [Fact]
        public void New_jobsite_holds_the_views_branches_and_the_diagnostic_view_starts_on_its_topology()
        {
            string[] arrResult = Run(ReopenAndStartTheDiagnosticView);
            Assert.Equal(new[] { "Opened", "DeviceLabels DiagnosticView DownloadedNodesList HFCommunicator HFSiteSurveyView NetworkStatisticsView PreCommView ProjectProperties1 SiteSurveyView",
                "DiagnosticView: GatewayEvents NetworkTopology", "PreCommView: PreCommProfiles PreCommWirelessNodes",
                "DiagnosticPlugin", "NetworkTopology 57", "Custom PlanningEditor.dll ToolFramework.PlanningEditorAdaptor" }, arrResult);
        }

        private static string[] ReopenAndStartTheDiagnosticView(PreCommProgram program)
        {
            string strFolder = program.Folder;
            BaseFormTillDatabaseOp objStart = CreateJobsite(strFolder);
            Click(objStart, "buttonClose");
            AnswerNextFileDialog(Path.Combine(strFolder, "Site1.mdb"));
            Click(objStart, "buttonOpen");
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin objPlugin = (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin)Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin();
            IPluginContainer objContainer = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer();
            Entity objProject = objContainer.GetIProjectMgr().GetActiveProject();
            Func<Entity, string> fnChildren = e => string.Join(" ", e.EntityCollection.Cast<Entity>().Select(c => c.Name).OrderBy(n => n).ToArray());
            string[] arrBranches = { Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.ProjectStatus.ToString(), fnChildren(objProject),
                "DiagnosticView: " + fnChildren(objProject.EntityCollection.GetEntity("DiagnosticView")), "PreCommView: " + fnChildren(objProject.EntityCollection.GetEntity("PreCommView")) };
            program.ToolbarItem(2102).PerformClick();
            object objView = objPlugin.m_objICurrentViewPlugin;
            Entity objTopology = objView == null ? null : (Entity)objView.GetType().GetField("entCurrentNetworkTopology", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(objView);
            EditorRules objRule = null;
            bool bRule = objTopology != null && objContainer.GetIRulesMgr().GetEditorRuleForEntity(objTopology.EntityTypeCode, "Double Click", "WirelessView", ref objRule);
            return arrBranches.Concat(new[] { objView == null ? "no view" : objView.GetType().Name,
                objTopology == null ? "no topology" : objTopology.Name + " " + objTopology.EntityTypeCode,
                bRule ? objRule.m_strEditor + " " + objRule.m_strDllPath + " " + objRule.m_strDllNameSpace : "no rule" }).ToArray();
        }

        // The planning editor on that topology (WPF, not run here) keeps an imported DXF background in the entity only
        // where the rules give EntityImage the DataType ImageType (FrameworkEventManger.SaveDXFFileInFramework): the
        // picture's bytes, LayoutSize and DXFFilePath, which Save Changes and a reopen give back to its load. It registers
        // the topology's child types of each category whose IsOnVisibleRegion is true (PlanningEditorAdaptor), named by
        // their ET resource key, with their Image32 icon.
        [Fact]
        public void Topology_keeps_the_editors_background_through_save_and_reopen_and_gives_its_shape_types()
        {
            string[] arrResult = Run(SaveTheEditorsBackgroundAndReopen);
            Assert.Equal(new[] { "ImageType", "Opened", "FF-D8-FF-D9", "800,600", "plan.dxf", "3: WirelessDevice=Wireless Device+icon WirelessGateway=Wireless Gateway+icon", "4: Grouping=Grouping+icon", "5: Connection=Connection" }, arrResult);
        }

        private static string[] SaveTheEditorsBackgroundAndReopen(PreCommProgram program)
        {
            string strFolder = program.Folder;
            BaseFormTillDatabaseOp objStart = CreateJobsite(strFolder);
            IPluginContainer objContainer = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer();
            Func<Entity> fnTopology = () => objContainer.GetIProjectMgr().GetActiveProject().EntityCollection.GetEntity("DiagnosticView").EntityCollection.GetEntity("NetworkTopology");
            string strDataType = objContainer.GetIRulesMgr().GetAttributeValue(fnTopology().EntityTypeCode, "EntityImage", Constants.ATTR_DATATYPE);
            if (strDataType == "ImageType")
            {
                fnTopology().SetPropertyValueAsObject<byte[]>("EntityImage", new byte[] { 0xFF, 0xD8, 0xFF, 0xD9 });
                fnTopology().SetPropertyValue("LayoutSize", "800,600");
                fnTopology().SetPropertyValue("DXFFilePath", "plan.dxf");
            }
            Click(objStart, "buttonSave");
            Click(objStart, "buttonClose");
            AnswerNextFileDialog(Path.Combine(strFolder, "Site1.mdb"));
            Click(objStart, "buttonOpen");
            byte[] arrImage = fnTopology().GetPropertyValueAsObject<byte[]>("EntityImage");
            IRuleMgr objRules = objContainer.GetIRulesMgr();
            IEntityMgr objEntityMgr = objContainer.GetIEntityMgr();
            // Each type's display name from its ET resource key in the resources the plug-in hands the editor, and
            // whether its Image32 (the caption icon of the image and partition types) names a file beside the program.
            ResourceManager objRM = (ResourceManager)typeof(Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin).GetField("m_objRM", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .GetValue(objContainer.GetIPlugin());
            Func<Entity, string> fnShapeType = e => e.EntityType + "=" + objRM.GetString(objEntityMgr.GetEntityResxKey(e.EntityTypeCode.ToString()))
                + (File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (e.GetPropertyValue("Image32") ?? "?").Replace('\\', Path.DirectorySeparatorChar))) ? "+icon" : "");
            string[] arrShapeTypes = objEntityMgr.GetChildCollection(fnTopology().EntityTypeCode.ToString()).Cast<Entity>()
                .Where(e => e.GetPropertyValue("IsOnVisibleRegion") != null && Convert.ToBoolean(e.GetPropertyValue("IsOnVisibleRegion")))
                .GroupBy(e => objRules.GetPropertyValue(e.EntityTypeCode, "Category")).OrderBy(g => g.Key)
                .Select(g => g.Key + ": " + string.Join(" ", g.OrderBy(e => e.EntityType).Select(fnShapeType).ToArray())).ToArray();
            return new[] { strDataType, Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.ProjectStatus.ToString(),
                arrImage == null ? "no image" : BitConverter.ToString(arrImage), fnTopology().GetPropertyValue("LayoutSize"), fnTopology().GetPropertyValue("DXFFilePath") }
                .Concat(arrShapeTypes).ToArray();
        }

        /// <summary>Start Using, Create Jobsite: Site1 at Plant A, saved as Site1.mdb in the folder.</summary>
        private static BaseFormTillDatabaseOp CreateJobsite(string strFolder)
        {
            BaseFormTillDatabaseOp objStart = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objBaseFormTillDatabaseOp;
            Click(objStart, "buttonStart");
            Click(objStart, "buttonCreate");
            Find<TextBox>(objStart, c => c.Name == "textBoxJobsiteName").Text = "Site1";
            Find<TextBox>(objStart, c => c.Name == "textBoxJobsiteLocation").Text = "Plant A";
            AnswerNextFileDialog(Path.Combine(strFolder, "Site1.mdb"));
            Click(objStart, "buttonCreateNow");
            return objStart;
        }

        private static string[] CreateEditCloseOpen(PreCommProgram program)
        {
            string strFolder = program.Folder;
            string strPath = Path.Combine(strFolder, "Site1.mdb");
            BaseFormTillDatabaseOp objStart = CreateJobsite(strFolder);
            string strCreated = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.ProjectStatus.ToString();
            string strLocation = Find<TextBox>(objStart, c => c.Name == "textBoxLocation").Text;
            // The jobsite screen: location edited and saved (the file as Save Changes leaves it is
            // copied and opened after the jobsite is closed).
            Find<TextBox>(objStart, c => c.Name == "textBoxLocation").Text = "Hall B";
            Click(objStart, "buttonSave");
            string strSaved = Path.Combine(strFolder, "Saved.mdb");
            File.Copy(strPath, strSaved);
            Click(objStart, "buttonClose");
            string strClosed = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.ProjectStatus.ToString();
            AnswerNextFileDialog(strSaved);
            Click(objStart, "buttonOpen");
            return new[] { strCreated, strLocation, strClosed, Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.ProjectStatus.ToString(), Find<TextBox>(objStart, c => c.Name == "textBoxLocation").Text };
        }

        // An older jobsite (its release set back in the file) opened from the start screen is
        // migrated: the old file opens with the plug-in's jobsite password, a backup and a log are
        // written, and the jobsite opens with its location.
        [Fact]
        public void Older_jobsite_opens_after_migration_with_backup_and_log()
        {
            string[] arrResult = Run(OpenOlderJobsite);
            Assert.Equal("Opened", arrResult[0]);
            Assert.Equal("Plant A", arrResult[1]);
            Assert.Matches(@"^Site1_\[\d\d-\d\d-\d{4}-\d\d-\d\d-\d\d\]\.mdb$", arrResult[2]);
            Assert.Contains("Migration Process Completed", arrResult[3]);
        }

        private static string[] OpenOlderJobsite(PreCommProgram program)
        {
            string strFolder = program.Folder;
            string strPath = Path.Combine(strFolder, "Site1.mdb");
            BaseFormTillDatabaseOp objStart = CreateJobsite(strFolder);
            Click(objStart, "buttonClose");
            using (System.Data.Common.DbConnection objConnection = (System.Data.Common.DbConnection)Activator.CreateInstance(Type.GetType("Mono.Data.Sqlite.SqliteConnection, Mono.Data.Sqlite"), "Data Source=" + strPath))
            {
                objConnection.Open();
                System.Data.Common.DbCommand objCommand = objConnection.CreateCommand();
                objCommand.CommandText = "UPDATE [BRISARIAVersionInfo] SET [BRISARIAReleaseVersion] = '0.9.0.0'";
                objCommand.ExecuteNonQuery();
            }
            DateTime dtStart = DateTime.Now.AddSeconds(-1);
            AnswerNextFileDialog(strPath);
            Click(objStart, "buttonOpen");
            string strLog = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "Migration_*.log").Where(f => File.GetLastWriteTime(f) >= dtStart).Select(File.ReadAllText).FirstOrDefault();
            return new[] { Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.ProjectStatus.ToString(), Find<TextBox>(objStart, c => c.Name == "textBoxLocation").Text,
                Directory.GetFiles(strFolder).Select(Path.GetFileName).FirstOrDefault(f => f != "Site1.mdb"), strLog };
        }

        private static void Click(Control objForm, string strName)
        {
            Find<Button>(objForm, c => c.Name == strName).PerformClick();
        }

        private static T Find<T>(Control objParent, Func<T, bool> fnMatch) where T : Control
        {
            foreach (Control objControl in objParent.Controls)
            {
                T objFound = objControl as T;
                if (objFound != null && fnMatch(objFound))
                {
                    return objFound;
                }
                objFound = Find(objControl, fnMatch);
                if (objFound != null)
                {
                    return objFound;
                }
            }
            return null;
        }

        /// <summary>
        /// Types the path into the next file dialog that opens and presses its Save/Open button.
        /// </summary>
        private static void AnswerNextFileDialog(string strPath)
        {
            Timer objTimer = new Timer { Interval = 100 };
            objTimer.Tick += delegate
            {
                foreach (Form objForm in Application.OpenForms.Cast<Form>().ToArray())
                {
                    ComboBox objName = Find<ComboBox>(objForm, c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown);
                    Button objOk = Find<Button>(objForm, c => c.Text == "Save" || c.Text == "Open" || c.Text == "&Save" || c.Text == "&Open");
                    if (objName != null && objOk != null)
                    {
                        objTimer.Stop();
                        objName.Text = strPath;
                        objOk.PerformClick();
                        return;
                    }
                }
            };
            objTimer.Start();
        }

        private static string[] Run(Func<PreCommProgram, string[]> fnJob)
        {
            return PreCommProgram.Run(fnJob);
        }
    }
}
