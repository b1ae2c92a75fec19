using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ToolFramework;

namespace Tests.PreComm
{
    /// <summary>
    /// Runs a pre-commissioning job from the program's start: in an application domain based in
    /// the program's folder the host starts as Program.Main does (Config.config, the wireless
    /// plug-in), a jobsite is created on the plug-in's start screens, and the job, a static
    /// method of the test class, goes on from there; it returns its results as strings.
    /// </summary>
    public class PreCommProgram : MarshalByRefObject
    {
        public MainFrame MainFrame;
        public string Folder;

        public static string[] Run(Func<PreCommProgram, string[]> fnJob)
        {
            AppDomainSetup objSetup = new AppDomainSetup();
            objSetup.ApplicationBase = Path.GetDirectoryName(typeof(PreCommProgram).Assembly.Location);
            AppDomain objDomain = AppDomain.CreateDomain("PreComm", null, objSetup);
            try
            {
                PreCommProgram objRunner = (PreCommProgram)objDomain.CreateInstanceAndUnwrap(typeof(PreCommProgram).Assembly.FullName, typeof(PreCommProgram).FullName);
                return objRunner.Run(fnJob.Method.DeclaringType.FullName, fnJob.Method.Name);
            }
            finally
            {
                AppDomain.Unload(objDomain);
            }
        }

        public string[] Run(string strType, string strMethod)
        {
            Folder = Path.Combine(Path.GetTempPath(), "PreComm_" + Guid.NewGuid().ToString("N"));
            // Mono's file dialog opens in the desktop folder and refuses every name while that folder is missing.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
            Directory.CreateDirectory(Folder);
            // The plug-in reads its settings from Application.StartupPath\Config, in a test the runner's folder.
            string strIni = Path.Combine(Path.Combine(Application.StartupPath, "Config"), "WirelessConfig.ini");
            if (!File.Exists(strIni))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(strIni));
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config/WirelessConfig.ini"), strIni);
            }
            // The project template beside the program is made from the definitions of the plug-in that first needs it.
            string strTemplate = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Tool_MasterDB.mdb");
            File.Delete(strTemplate);
            MainFrame = new MainFrame();
            ToolInfrastructure objInfrastructure = new ToolInfrastructure("Config.config");
            objInfrastructure.Connect(new string[0], MainFrame);
            if (!objInfrastructure.Initialize())
            {
                return new[] { "start failed" };
            }
            MainFrame.Show();
            try
            {
                Func<PreCommProgram, string[]> fnJob = (Func<PreCommProgram, string[]>)Delegate.CreateDelegate(typeof(Func<PreCommProgram, string[]>),
                    Type.GetType(strType).GetMethod(strMethod, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic));
                return fnJob(this);
            }
            finally
            {
                MainFrame.Dispose();
                try { Directory.Delete(Folder, true); } catch { }
                File.Delete(strTemplate);
            }
        }

        /// <summary>
        /// Creates the jobsite on the plug-in's start screens (start, create, name, the file dialog).
        /// </summary>
        internal void CreateJobsite(UserAtScreen objUser, string strName)
        {
            Control objStart = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objBaseFormTillDatabaseOp;
            PreCommHost.Find<Button>(objStart, "buttonStart").PerformClick();
            PreCommHost.Find<Button>(objStart, "buttonCreate").PerformClick();
            PreCommHost.Find<TextBox>(objStart, "textBoxJobsiteName").Text = strName;
            string strPath = Path.Combine(Folder, strName + ".mdb");
            // Mono's file dialog misses a Save pressed while it is still being laid out: pressed once it has settled.
            objUser.Answer("SaveFileDialog", form =>
            {
                Timer objLater = new Timer { Interval = 1500 };
                objLater.Tick += delegate { objLater.Stop(); PreCommTests.SaveAs(form, strPath); };
                objLater.Start();
            });
            PreCommHost.Find<Button>(objStart, "buttonCreateNow").PerformClick();
        }

        /// <summary>
        /// Clicks a toolbar item as its Click handler, MainFrame.DefaultToolbarHandler, does: the
        /// item's code (Tag), name and event map go to MainFrame.DefaultHandler. (Under Mono the
        /// handler itself stops at sender.ToString(), which is null for an item without text.)
        /// </summary>
        public void Click(ToolStripItem objItem)
        {
            MenuDetails objDetails = new MenuDetails();
            objDetails.MenuCode = Convert.ToInt32(objItem.Tag.ToString());
            objDetails.MenuName = objItem.Name;
            objDetails.MenuEventMap = ((CustomToolbarItem)objItem).EventMap;
            objDetails.MenuImage = objItem.Image;
            MainFrame.DefaultHandler(objItem, objDetails);
        }

        /// <summary>The item of the main frame's toolbars with the given tool code.</summary>
        public ToolStripItem ToolbarItem(int nToolCode)
        {
            return PreCommTests.AllControls(MainFrame).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>())
                .FirstOrDefault(i => i is CustomToolbarItem && Convert.ToString(i.Tag) == nToolCode.ToString());
        }
    }
}
