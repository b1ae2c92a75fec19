using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;

namespace ToolFramework.Tests
{
    /// <summary>
    /// Runs a host job in an application domain based in the program's folder (where the
    /// framework finds its configuration, definitions and template), after the program's start
    /// with HostTest.config; each job returns its results as strings.
    /// </summary>
    public static class Host
    {
        /// <param name="strConfig">The configuration; with none the job starts the program itself
        /// (HostRunner.Start), so that it can first answer the dialogs of the start.</param>
        /// <param name="bUnload">False leaves the domain to the end of the process, for a job whose
        /// forms Mono cannot finalize (the users-and-roles screens: their MDI child forms are owned
        /// forms too, and Mono's Form finalizer then fails).</param>
        public static string[] Run(Func<HostRunner, string[]> fnJob, string strConfig = "HostTest.config", bool bUnload = true)
        {
            AppDomainSetup objSetup = new AppDomainSetup();
            objSetup.ApplicationBase = Path.GetDirectoryName(typeof(Host).Assembly.Location);
            AppDomain objDomain = AppDomain.CreateDomain("Host", null, objSetup);
            try
            {
                HostRunner objRunner = (HostRunner)objDomain.CreateInstanceAndUnwrap(typeof(HostRunner).Assembly.FullName, typeof(HostRunner).FullName);
                return objRunner.Run(fnJob.Method.DeclaringType.FullName, fnJob.Method.Name, strConfig);
            }
            finally
            {
                if (bUnload)
                {
                    AppDomain.Unload(objDomain);
                }
            }
        }
    }

    public class HostRunner : MarshalByRefObject
    {
        public MainFrame MainFrame;
        public ToolInfrastructure Infrastructure;
        public string Folder;

        public IProjectMgr ProjectMgr { get { return Infrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr(); } }

        /// <summary>
        /// Starts the program as Program.Main does (with the configuration given) and runs the
        /// job, a static method of the test class, in a fresh folder for its project files.
        /// </summary>
        public string[] Run(string strType, string strMethod, string strConfig)
        {
            Folder = Path.Combine(Path.GetTempPath(), "HostTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            if (strConfig != null && !Start(strConfig))
            {
                return new[] { "start failed" };
            }
            try
            {
                Func<HostRunner, string[]> fnJob = (Func<HostRunner, string[]>)Delegate.CreateDelegate(typeof(Func<HostRunner, string[]>), Type.GetType(strType).GetMethod(strMethod, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic));
                return fnJob(this);
            }
            finally
            {
                ProjectMgr.CloseProject();
                MainFrame.Dispose();
            }
        }

        /// <summary>The program's start as Program.Main runs it, with the given configuration.</summary>
        public bool Start(string strConfig)
        {
            MainFrame = new MainFrame();
            Infrastructure = new ToolInfrastructure(strConfig);
            Infrastructure.Connect(new string[0], MainFrame);
            return Infrastructure.Initialize();
        }

        /// <summary>
        /// A new project with two areas, each with a device, saved.
        /// </summary>
        public Entity NewProject(string strName)
        {
            string strPath = Path.Combine(Folder, strName + ".wtp");
            ProjectMgr.CreateNewProject(strPath);
            Entity objProject = ProjectMgr.GetActiveProject();
            for (int i = objProject.EntityCollection.Count; i < 2; i++)
            {
                ProjectMgr.AddToParent(ProjectMgr.CreateEntity(objProject, objProject.GetPropertyValue("ProjectId"), objProject.GetPropertyValue("Id"), 2, false), objProject);
            }
            foreach (Entity objArea in objProject.EntityCollection)
            {
                Entity objDevice = ProjectMgr.CreateEntity(objArea, objProject.GetPropertyValue("ProjectId"), objArea.GetPropertyValue("Id"), 3, false);
                objDevice.SetPropertyValue("Value", objArea.Name + " value");
                ProjectMgr.AddToParent(objDevice, objArea);
            }
            ProjectMgr.SaveAllProject();
            return objProject;
        }

        /// <summary>
        /// "name(child,child(...))" of the entity tree, names in order.
        /// </summary>
        public static string Tree(Entity objEntity)
        {
            return objEntity.Name + (objEntity.EntityCollection.Count == 0 ? "" : "(" + string.Join(",", objEntity.EntityCollection.Cast<Entity>().Select(Tree).ToArray()) + ")");
        }

        /// <summary>
        /// Closes the next message box the job opens, keeping its text.
        /// </summary>
        public static Func<string> CloseNextMessageBox()
        {
            string strText = null;
            Timer objTimer = new Timer { Interval = 100 };
            objTimer.Tick += delegate
            {
                foreach (Form objForm in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (objForm.GetType().Name.Contains("MessageBox"))
                    {
                        strText = string.Join(" ", objForm.Controls.Cast<Control>().Select(c => c.Text).ToArray()) + " " + objForm.Text;
                        objForm.Close();
                        objTimer.Stop();
                    }
                }
            };
            objTimer.Start();
            return () => strText;
        }
    }

    /// <summary>A plug-in for the host jobs: its project files are SQLite, migrated without asking.</summary>
    public class HostTestPlugin : StartTestPlugin, IPlugin
    {
        DatabaseCredentials IPlugin.GetDatabaseCredentials()
        {
            DatabaseCredentials objCredentials = new DatabaseCredentials();
            objCredentials.Password = "host";
            objCredentials.strConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=;Jet OLEDB:Database Password=host;";
            return objCredentials;
        }

        bool IPlugin.IsAutoDBMigrationNeeded() { return true; }

        bool IPlugin.IsFrameworkEvtsRqd() { return true; }

        bool IPlugin.IsEntityLevEvtsRqd() { return true; }
    }
}
