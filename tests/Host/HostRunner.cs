using System;
using System.Collections.Generic;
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
        /// Starts the program as Program.Main does (with the configuration given, from the program's
        /// folder as the README's start) and runs the job, a static method of the test class, in a
        /// fresh folder for its project files.
        /// </summary>
        public string[] Run(string strType, string strMethod, string strConfig)
        {
            Folder = Path.Combine(Path.GetTempPath(), "HostTest_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            string strCurrent = Environment.CurrentDirectory;
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            try
            {
                if (strConfig != null && !Start(strConfig))
                {
                    return new[] { "start failed" };
                }
                Func<HostRunner, string[]> fnJob = (Func<HostRunner, string[]>)Delegate.CreateDelegate(typeof(Func<HostRunner, string[]>), Type.GetType(strType).GetMethod(strMethod, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic));
                return fnJob(this);
            }
            finally
            {
                if (Infrastructure != null) ProjectMgr.CloseProject();
                if (MainFrame != null) MainFrame.Dispose();
                Environment.CurrentDirectory = strCurrent;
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
        /// Answers the dialogs the job opens next, in turn, as a user would: a file dialog gets the
        /// answer typed as its file name and its Open or Save button pressed, a message box the
        /// button the answer names pressed. The message boxes' texts, in order.
        /// </summary>
        public static Func<string[]> Answer(params string[] arrAnswers)
        {
            Queue<string> queAnswers = new Queue<string>(arrAnswers);
            List<string> lstMessages = new List<string>();
            Form objSeen = null;
            Timer objTimer = new Timer { Interval = 200 };
            objTimer.Tick += delegate
            {
                Form objDialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && (f.GetType().Name == "MessageBoxForm" || f.GetType().Name == "DialogForm"));
                // A dialog is answered on the tick after it is first seen (when its modal loop runs).
                if (objDialog == null || objDialog != objSeen)
                {
                    objSeen = objDialog;
                    return;
                }
                objSeen = null;
                string strAnswer = queAnswers.Dequeue();
                if (queAnswers.Count == 0) objTimer.Stop();
                Button[] arrButtons = objDialog.Controls.OfType<Button>().ToArray();
                Button objPressed;
                if (objDialog.GetType().Name == "MessageBoxForm")
                {
                    lstMessages.Add((string)objDialog.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(objDialog));
                    objPressed = arrButtons.First(b => b.Text.Replace("&", "") == strAnswer);
                }
                else
                {
                    objDialog.Controls.OfType<ComboBox>().First(c => c.Enabled && c.DropDownStyle == ComboBoxStyle.DropDown).Text = strAnswer;
                    objPressed = arrButtons.First(b => b.Text.Contains("Save") || b.Text.Contains("Open"));
                }
                // Pressed after the tick (a dialog the press opens is answered by later ticks).
                objDialog.BeginInvoke(new MethodInvoker(objPressed.PerformClick));
            };
            objTimer.Start();
            return () => lstMessages.ToArray();
        }

        /// <summary>
        /// The main frame's menu item of the code clicked; false when it is disabled (the click
        /// does nothing).
        /// </summary>
        public bool Click(int nMenuCode)
        {
            ToolStripMenuItem objItem = MainFrame.GetIMenuMgr().FindMenuItemByCode(nMenuCode);
            bool bEnabled = objItem != null && objItem.Enabled;
            if (objItem != null) objItem.PerformClick();
            Application.DoEvents();
            return bEnabled;
        }

        /// <summary>The docked navigation tree ("Plant View").</summary>
        public TreeView NavigationTree
        {
            get { return ((Control)MainFrame.GetIDocumentMgr().GetNavigationControl("Plant View")).Controls.OfType<TreeView>().Single(); }
        }

        /// <summary>The tree's node of the name, clicked (selected).</summary>
        public TreeNode Select(string strName)
        {
            NavigationTree.SelectedNode = Nodes(NavigationTree.Nodes).First(n => n.Text == strName);
            return NavigationTree.SelectedNode;
        }

        /// <summary>The tree's node of the name double-clicked.</summary>
        public void DoubleClick(string strName)
        {
            System.Reflection.MethodInfo objDoubleClick = typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
            objDoubleClick.Invoke(NavigationTree, new object[] { new TreeNodeMouseClickEventArgs(Select(strName), MouseButtons.Left, 2, 0, 0) });
            Application.DoEvents();
        }

        private static IEnumerable<TreeNode> Nodes(TreeNodeCollection objNodes)
        {
            return objNodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        /// <summary>"name(child,child(...))" of the tree's nodes; empty when it shows none.</summary>
        public string ShownTree()
        {
            return NavigationTree.Nodes.Count == 0 ? "" : NodeTree(NavigationTree.Nodes[0]);
        }

        private static string NodeTree(TreeNode objNode)
        {
            return objNode.Text + (objNode.Nodes.Count == 0 ? "" : "(" + string.Join(",", objNode.Nodes.Cast<TreeNode>().Select(NodeTree).ToArray()) + ")");
        }

        /// <summary>The docked device list's rows ("Devices"), each its cells joined by "|".</summary>
        public string[] ListRows()
        {
            ListView objView = ((Control)MainFrame.GetIDocumentMgr().GetListViewControl("Devices")).Controls.OfType<ListView>().Single();
            return objView.Items.Cast<ListViewItem>().Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text).ToArray())).ToArray();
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
