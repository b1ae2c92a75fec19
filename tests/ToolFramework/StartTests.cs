/*
 * Starts the framework host with a configuration naming a do-nothing plug-in and checks that
 * MainFrame's main menu matches the framework TDL read from the resources. StartRunner.Run does
 * the work inside Host.Run and returns its findings as strings, which the first test compares by
 * index. The other two tests use a ToolEventMgr and a CLogManager directly, with no host.
 * StartTestPlugin satisfies IPlugin with empty bodies and fixed return values, so only the
 * framework's own code shapes the start.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using Xunit;

namespace ToolFramework.Tests
{
    /// <summary>
    /// The program's start: the infrastructure as Program.Main uses it, with a configuration
    /// (StartTest.config, beside the program) that names a plug-in which does nothing, so that the
    /// start runs through ConfigMgr, the plug-in load, the plug-in container's managers and
    /// MainFrame.Initialize.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void MainFrameHoldsTheFrameworkTdlMenus()
        {
            // The framework finds its files through the application base directory, as the
            // program does beside ToolFramework.exe; the start runs in a domain based there.
            string[] arrResult = Host.Run(StartRunner.Run, null);
            // Index 0 is bStarted.ToString(), so "True" means objRunner.Start returned true.
            Assert.Equal("True", arrResult[0]);
            // Index 1 joins the TDL's top-level menu texts with "|"; it is empty only when the TDL
            // yields no menu text or only empty ones.
            Assert.NotEqual("", arrResult[1]);
            // Index 3 holds MainFrame's top-level texts without '&', so the frame must carry
            // exactly the TDL's menus, in the same order; the next line checks the items the same
            // way.
            Assert.Equal(arrResult[1], arrResult[3]);
            Assert.Equal(arrResult[2], arrResult[4]);
            // A click on a built item goes to MainFrame.DefaultMenuHandler, which raises its event.
            Assert.Equal("Cascade", arrResult[5]);
        }

        [Fact]
        public void AHandlerUnsubscribedAsItWasSubscribedHearsTheEventNoMore()
        {
            // As the planning editor's adapter does: subscribed and unsubscribed by its method's name.
            ToolEventMgr objEvents = new ToolEventMgr();
            // The two calls build separate delegates from the same method, equal only by target
            // and method, so the unsubscribe has to match by equality, not by reference.
            objEvents.SubscribeEvent("Cascade", Heard);
            objEvents.UnsubscribeEvent("Cascade", Heard);
            objEvents.RaiseEvent(null, new EntityEventArgs { EventName = "Cascade" });
            // Zero means RaiseEvent reached no handler after the unsubscribe.
            Assert.Equal(0, m_iHeard);
        }

        /// <summary>
        /// xUnit creates a new StartTests for each test, so this count starts at 0 in every test.
        /// </summary>
        private int m_iHeard;

        private void Heard(object sender, EntityEventArgs args) { m_iHeard++; }

        [Fact]
        public void TheLogWritesErrorsAndWarningsAtTheDebugLevel()
        {
            // A log of its own, in a folder of the test's, at the level it starts with (DEBUG).
            global::LogManager.CLogManager objLog = (global::LogManager.CLogManager)Activator.CreateInstance(typeof(global::LogManager.CLogManager), true);
            // A GUID-named folder keeps each run's HMLog.txt apart from earlier runs.
            string strDir = Path.Combine(Path.GetTempPath(), "LogTest" + Guid.NewGuid().ToString("N"));
            // Sets the private path field through reflection so that the log writes into the test
            // folder.
            typeof(global::LogManager.CLogManager).GetField("m_szFilePathName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(objLog, strDir);

            string strText;
            try
            {
                // LogMsg returns true on success; each level must be written while the log is at
                // its starting DEBUG level.
                Assert.True(objLog.LogMsg("an error", global::LogManager.eILOG_LEVEL.ERROR));
                Assert.True(objLog.LogMsg("a warning", global::LogManager.eILOG_LEVEL.WARNING));
                Assert.True(objLog.LogMsg("a debug line", global::LogManager.eILOG_LEVEL.DEBUG));
                // FileShare.ReadWrite lets the file be read while the still-open log keeps its own
                // handle on it.
                using (StreamReader objReader = new StreamReader(new FileStream(strDir + "\\HMLog.txt", FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                    strText = objReader.ReadToEnd();
            }
            finally
            {
                // Closing in finally releases the log even when an assertion above throws.
                objLog.Close();
            }
            Assert.Contains("an error", strText);
            Assert.Contains("a warning", strText);
            Assert.Contains("a debug line", strText);
        }
    }

    /// <summary>
    /// Runs the start as Program.Main does, with StartTest.config, and returns: whether the start
    /// succeeded; the texts of the menus and of their items that the framework TDL defines (from the
    /// framework's resources); the texts of the menus and items MainFrame holds; the event raised
    /// by a click on Window > Cascade.
    /// </summary>
    public static class StartRunner
    {
        public static string[] Run(HostRunner objRunner)
        {
            // The run goes on even when Start returns false; the menu checks below then guard
            // against a missing main menu.
            bool bStarted = objRunner.Start("StartTest.config");
            MainFrame objMainFrame = objRunner.MainFrame;
            ToolInfrastructure objToolInfrastructure = objRunner.Infrastructure;

            ResourceManager objRM = objToolInfrastructure.GetResourceManager();
            XmlDocument objTDL = new XmlDocument();
            // The TDL is stored as a byte-array resource under the name that the config manager
            // returns as its file path, so it is parsed from memory.
            objTDL.Load(new MemoryStream((byte[])objRM.GetObject(objToolInfrastructure.GetIConfigMgr().GetFrameworkTDLFilePath())));
            // A MenuText with a Localize attribute holds a resource key, and GetString turns it
            // into the shown text; without the attribute the inner text is used as it is.
            string[] arrTDLMenus = objTDL.SelectNodes("//Menus/Menu/MenuText").Cast<XmlNode>().Select(n => n.Attributes["Localize"] != null ? objRM.GetString(n.InnerText) : n.InnerText).ToArray();
            // Only MenuText nodes of items directly under a Menu are taken, so nested submenu
            // items are not part of the comparison.
            string[] arrTDLItems = objTDL.SelectNodes("//Menus/Menu/MenuItem/MenuText").Cast<XmlNode>().Select(n => n.Attributes["Localize"] != null ? objRM.GetString(n.InnerText) : n.InnerText).ToArray();

            // The defaults keep the result well formed with no main menu: indexes 3 and 4 become
            // "" and index 5 stays null.
            string[] arrMenus = new string[0];
            string[] arrItems = new string[0];
            string strRaised = null;
            if (objMainFrame.MainMenuStrip != null)
            {
                arrMenus = objMainFrame.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text.Replace("&", "")).ToArray();
                // Only the CustomMenuItem entries one level down are kept, so separators and other
                // drop-down item types drop out of the comparison.
                arrItems = objMainFrame.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<CustomMenuItem>()).Select(i => i.Text.Replace("&", "")).ToArray();

                // The handler is subscribed before the click so that it can capture the raised
                // event's name into strRaised for index 5.
                objToolInfrastructure.GetIToolEventMgr().SubscribeEvent("Cascade", delegate(object sender, EntityEventArgs args) { strRaised = args.EventName; });
                // The item is found by the localized "CASCADE" resource text; if none matches,
                // nothing is clicked and index 5 stays null.
                CustomMenuItem objCascade = objMainFrame.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<CustomMenuItem>())
                    .FirstOrDefault(i => i.Text.Replace("&", "") == objRM.GetString("CASCADE"));
                if (objCascade != null)
                {
                    objCascade.PerformClick();
                }
            }
            // The order is fixed: started flag, TDL menus, TDL items, frame menus, frame items,
            // raised event; the test reads the array by these positions.
            return new[] { bStarted.ToString(), string.Join("|", arrTDLMenus), string.Join("|", arrTDLItems), string.Join("|", arrMenus), string.Join("|", arrItems), strRaised };
        }

    }

    /// <summary>A plug-in that does nothing; the start test's configuration names it.</summary>
    public class StartTestPlugin : IPlugin
    {
            /// <summary>
            /// Every member is empty or returns a constant: predicates answer false, while
            /// HandleLicense, Initialize, Uninitialize and CanMainFrameBeClosed answer true.
            /// </summary>
            public void Connect(IToolInfrastructure objIToolInfrastructure) {  }
            public void MenuEventHandler(object Sender, System.EventArgs Args) {  }
            public void WriteData(string strPropertyPath, string strPropertyName, string strPropertyValue) {  }
            public void MonitorValues(string strPropertyPath, string strPropertyName, string strAccessType) {  }
            public void RemoveWatchEntry(string strPropertyPath, string strPropertyName, string strAccessType) {  }
            public void EditorActivateHandler(string strEventName, string strWindowName, object Entity) {  }
            public void GetLicenseInfo(ref string strVendorName, ref string strApplicationName, ref string strVersionName) {  }
            public bool ValidatePropertyValue(object objEntity, object objParant, string strPropName, string strValue) { return false; }
            public void EntityCreated(object obj) {  }
            public bool LayoutControlEventsHandler(string Eventname, string WindowName, string CtrlType, string CtrlName, object EntityInvolved) { return false; }
            public bool IsUserManagementSupported() { return false; }
            public bool IsLicenseNeeded() { return false; }
            public bool IsAutoLogOffNeeded() { return false; }
            public bool HandleLicense() { return true; }
            public string CustomPropertyEditor(CustomEditorInput[] value) { return null; }
            public bool CustomEntityEditor(ref object objEntity, EditorRules objEditorRule) { return false; }
            public bool CustomFrameworkMenuEditor(ref object objEntity, EditorRules objEditorRule) { return false; }
            public bool CustomSearchSupporter(string[] strEntityList, string[] strPropertyList, string[] strAttributeList) { return false; }
            public bool CanEntityDrop(Entity objSource, Entity objDestination) { return false; }
            public bool IsFrameworkEvtsRqd() { return false; }
            public bool IsEntityLevEvtsRqd() { return false; }
            public bool IsUserLevEvtsRqd() { return false; }
            public bool IsUserMgmtRqd() { return false; }
            public bool IsSimulationNeeded() { return false; }
            public bool IsAutoDBMigrationNeeded() { return false; }
            public enmCEapproach GetApproach() { return default(enmCEapproach); }
            public string ExecuteFnBlock(Entity FnBlockEntity, string[] strValues) { return null; }
            public DatabaseCredentials GetDatabaseCredentials() { return default(DatabaseCredentials); }
            public bool IsProjectExtensionRecoveryRequired() { return false; }
            public bool CustomEntityEditor(object tabsheet, ref object objEntity, EditorRules objEditorRule) { return false; }
            public void SetSelectContext(EntityEventArgs args) {  }
            /// <summary>
            /// Returning true lets the frame close whenever the host ends the run.
            /// </summary>
            public bool CanMainFrameBeClosed() { return true; }
            public bool UpdateEntityContextMenu(IView objIView, string strViewName, EntityCollection objSelectedEntities, ref System.Windows.Forms.ContextMenuStrip objICntxMenuStrip) { return false; }
            public PlanningEditorSettings InitializePlanningEditorDefaults(string sourceView, Entity editorEntity) { return default(PlanningEditorSettings); }
            public void InitializePlanningEditorEvents(IPlanMonEditorX planMonEditor, string sourceView, Entity editorEntity) {  }
            public bool Initialize() { return true; }
            public bool Uninitialize() { return true; }
            public void Localize(CultureInfo objCultureInfo, ResourceManager objRM) {  }
            public void EventHandler(object sender, EntityEventArgs args) {  }
    }
}
