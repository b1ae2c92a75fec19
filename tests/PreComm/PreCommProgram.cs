using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView.GUI;
using Honeywell.WirelessTool.WirelessPlugin;
using ToolFramework;
using ToolFramework.Tests;

namespace Tests.PreComm
{
    /// <summary>
    /// Runs a job of the wireless plug-in from the program's start (the shared runner, Host.Run):
    /// the host starts as Program.Main does with Config.config (the wireless plug-in), on its main
    /// frame shown; the job, a static method of the test class, goes on from there (a jobsite is
    /// created on the plug-in's start screens, and so on) and returns its results as strings.
    /// </summary>
    public class PreCommProgram : HostRunner
    {
        private ScanForm m_objCommunicator;

        public static string[] Run(Func<PreCommProgram, string[]> fnJob)
        {
            return Host.Run(fnJob, "Config.config");
        }

        public override bool Start(string strConfig)
        {
            UserAtScreen.UntilEnd = new List<UserAtScreen>();
            // Mono's file dialog opens in the desktop folder and refuses every name while that folder is missing.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            // The plug-in reads its settings from Application.StartupPath\Config, in a test the runner's folder.
            string strIni = Path.Combine(Path.Combine(Application.StartupPath, "Config"), "WirelessConfig.ini");
            Directory.CreateDirectory(Path.GetDirectoryName(strIni));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/WirelessConfig.ini"), strIni, true);
            // So does the diagnostic view its event layouts.
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "EventManagment.xml"), Path.Combine(Application.StartupPath, "EventManagment.xml"), true);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/EventMap.xml"), Path.Combine(Path.GetDirectoryName(strIni), "EventMap.xml"), true);
            // The project template beside the program is made from the definitions of the plug-in that first needs it.
            File.Delete(Template);
            if (!base.Start(strConfig))
            {
                return false;
            }
            MainFrame.Show();
            return true;
        }

        protected override void End()
        {
            MainFrame.Dispose();
            EndScan(WirelessPlugin.objScanForm, m_objCommunicator);
            try { Directory.Delete(Folder, true); } catch { }
            File.Delete(Template);
            List<UserAtScreen> lstUsers = UserAtScreen.UntilEnd;
            UserAtScreen.UntilEnd = null;
            lstUsers.ForEach(u => u.Dispose());
        }

        private static string Template
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tool_MasterDB.mdb"); }
        }

        /// <summary>
        /// The communicator's scan, switched off or closed with the jobsite, ends its last round on
        /// the UI thread (its stopLiveEvents is invoked there): the message loop runs, as the
        /// program's does, until the scans of the communicators the job saw have ended (a minute
        /// at most).
        /// </summary>
        private static void EndScan(params ScanForm[] arrCommunicators)
        {
            System.ComponentModel.BackgroundWorker[] arrScans = arrCommunicators.Where(f => f != null)
                .Select(f => PreCommHost.Field<System.ComponentModel.BackgroundWorker>(f, "backgroundWorker1")).ToArray();
            ApplicationContext objLoop = new ApplicationContext();
            DateTime until = DateTime.Now.AddMinutes(1);
            Timer objCheck = new Timer { Interval = 100 };
            objCheck.Tick += delegate
            {
                if (arrScans.Any(w => w.IsBusy) && DateTime.Now < until) return;
                objCheck.Stop();
                objLoop.ExitThread();
            };
            objCheck.Start();
            Application.Run(objLoop);
        }

        /// <summary>
        /// Creates the jobsite on the plug-in's start screens (start, create, name, the file dialog).
        /// </summary>
        internal void CreateJobsite(UserAtScreen objUser, string strName)
        {
            Control objStart = WirelessPlugin.objBaseFormTillDatabaseOp;
            PreCommHost.Find<Button>(objStart, "buttonStart").PerformClick();
            PreCommHost.Find<Button>(objStart, "buttonCreate").PerformClick();
            PreCommHost.Find<TextBox>(objStart, "textBoxJobsiteName").Text = strName;
            string strPath = Path.Combine(Folder, strName + ".mdb");
            objUser.Answer("SaveFileDialog", ChooseFileOnceSettled(strPath, "Save"));
            PreCommHost.Find<Button>(objStart, "buttonCreateNow").PerformClick();
        }

        /// <summary>
        /// Chooses the given file in a file dialog with its button (Save, Open). Mono's file dialog
        /// misses a button pressed while it is still being laid out: pressed once it has settled.
        /// </summary>
        internal static Action<Form> ChooseFileOnceSettled(string strPath, string strButton)
        {
            return form =>
            {
                Timer objLater = new Timer { Interval = 1500 };
                objLater.Tick += delegate { objLater.Stop(); PreCommTests.ChooseFile(form, strPath, strButton); };
                objLater.Start();
            };
        }

        /// <summary>
        /// From the start screens to the pre-commissioning main screen: a jobsite (Site1) holding a
        /// stored profile; the communicator finds the stand-in's gateways and devices; the
        /// toolbar's pre-commissioning item (2101) switches the plug-in to the view, whose first
        /// screen first asks for a mode (the mistake of none), then, in advanced mode, opens the
        /// profile list and the node list of every device the user ticks in the plug-in's scan
        /// dialog (the communicator's). Adds to seen whether the mode was asked for and the serials
        /// the scan dialog offered.
        /// </summary>
        internal MainContainer OpenPreCommissioning(UserAtScreen objUser, List<string> seen)
        {
            CreateJobsite(objUser, "Site1");
            IProjectMgr objProjects = WirelessPlugin.m_objIProjectMgr;
            Entity objProfiles = objProjects.GetActiveProject().EntityCollection.GetEntity("PreCommView").EntityCollection.GetEntity("PreCommProfiles");
            Entity objStored = objProjects.CreateEntity(objProfiles, objProfiles.GetPropertyValue("ProjectId"), objProfiles.GetPropertyValue("Id"), 6, false);
            objStored.SetPropertyValue("Name", "Stored");
            objProjects.AddToParent(objStored, objProfiles);
            OpenCommunicator(objUser);
            ToolbarItem(2101).PerformClick();
            PrecommOptionsSelection objOptions = MainFrame.MdiChildren.OfType<PrecommOptionsSelection>().Single();
            PreCommHost.Find<Button>(objOptions, "btnNext").PerformClick();
            seen.Add(objUser.Messages.Any(m => m.Contains("select an installation mode")) && !MainFrame.MdiChildren.OfType<MainContainer>().Any() ? "asked for a mode" : "did not ask: " + string.Join("|", objUser.Messages));
            PreCommHost.Find<RadioButton>(objOptions, "rbAdvanceInstallation").Checked = true;
            // Under Mono a maximized MDI child puts menu items without text on the main menu,
            // where the main frame's window-menu lookup stops; the user restores the screen first.
            objOptions.WindowState = FormWindowState.Normal;
            string[] offered = null;
            objUser.Answer("NodeScan", form => offered = TickAll(form));
            PreCommHost.Find<Button>(objOptions, "btnNext").PerformClick();
            seen.Add(offered == null ? "no scan dialog" : "scan dialog: " + string.Join(",", offered));
            m_objCommunicator = WirelessPlugin.objScanForm ?? m_objCommunicator;
            return MainFrame.MdiChildren.OfType<MainContainer>().Single();
        }

        /// <summary>
        /// From the open jobsite's screen to the communicator (its Communicator button), which finds
        /// the adapter and lists the stand-in's six nodes.
        /// </summary>
        internal void OpenCommunicator(UserAtScreen objUser)
        {
            // A detection dialog still open after half a minute: the user gives up on it.
            objUser.Answer("USBDetection", form =>
            {
                Timer giveUp = new Timer { Interval = 30000 };
                giveUp.Tick += delegate { giveUp.Stop(); form.Close(); };
                giveUp.Start();
            });
            PreCommHost.Find<Button>(WirelessPlugin.objBaseFormTillDatabaseOp, "buttonContinue").PerformClick();
            m_objCommunicator = WirelessPlugin.objScanForm;
            // Under Mono the menus, toolbar and dialogs over the maximized communicator are not
            // reached in time; the user restores it.
            WirelessPlugin.objScanForm.WindowState = FormWindowState.Normal;
            PreCommHost.WaitFor(() => WirelessPlugin.objScanForm != null
                && WirelessPlugin.objScanForm.lstGUINodesGateways.Count + WirelessPlugin.objScanForm.lstGUINodesInRange.Count >= 6, 60000);
        }

        /// <summary>Ticks every device the plug-in's scan dialog offers and presses OK; returns their serials.</summary>
        internal static string[] TickAll(Form objScanDialog)
        {
            CheckedListBox objList = PreCommTests.AllControls(objScanDialog).OfType<CheckedListBox>().First();
            string[] offered = objList.Items.Cast<object>().Select(o => o.ToString().Split(' ')[0]).OrderBy(s => s).ToArray();
            for (int i = 0; i < objList.Items.Count; i++) objList.SetItemChecked(i, true);
            PreCommTests.AllControls(objScanDialog).OfType<Button>().First(b => b.Text == "OK").PerformClick();
            return offered;
        }

        /// <summary>The item of the main frame's toolbars with the given tool code.</summary>
        public ToolStripItem ToolbarItem(int nToolCode)
        {
            return PreCommTests.AllControls(MainFrame).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
                .FirstOrDefault(i => i is CustomToolbarItem && Convert.ToString(i.Tag) == nToolCode.ToString());
        }
    }
}
