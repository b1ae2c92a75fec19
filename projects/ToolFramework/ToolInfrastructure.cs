using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Linq;

namespace ToolFramework
{
    /// <summary>
    /// The tool's infrastructure: it creates the framework's managers, hands each of them to the
    /// others (every manager reaches the rest through it), and starts the tool: configuration,
    /// exception settings, splash, event and memory managers, then the plug-in manager, which
    /// loads the plug-in and brings up the plug-in container's managers, the main frame, the
    /// licence and audit-trail managers; then the user and help managers.
    /// </summary>
    public class ToolInfrastructure : IToolInfrastructure
    {
        /// <summary>Base name of the framework's resources (strings, TDL and other XML).</summary>
        public const string RESOURCE_BASE_NAME = "ToolFramework.Resources.ToolFramework";

        private readonly string m_strConfigFileName;
        private string[] m_strCommandLineArgs;
        private IMainFrame m_objIMainFrame;
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;
        private readonly IConfigMgr m_objIConfigMgr;
        private readonly IExceptionMgr m_objIExceptionMgr;
        private readonly IToolEventMgr m_objIToolEventMgr;
        private readonly IMemoryMgr m_objIMemoryMgr;
        private readonly IVersionMgr m_objIVersionMgr;
        private readonly IHelpMgr m_objIHelpMgr;
        private readonly IPluginMgr m_objIPluginMgr;
        private readonly IAuditTrailMgr m_objIAuditTrailMgr;
        private readonly ILicenseMgr m_objILicenseMgr;
        private readonly IUserMgr m_objIUserMgr;
        private readonly IDataAccessManager m_objIDataAccessManager;
        private readonly IMigrationMgr m_objIMigrationMgr;
        private readonly IPrintMgr m_objIPrintMgr;
        private readonly IReportMgr m_objIReportMgr;
        private Splash m_objSplash;
        private readonly List<string> m_lstMissingResxKeys = new List<string>();

        /// <param name="strConfigFileName">Name of the configuration file in the program's folder (Config.config).</param>
        public ToolInfrastructure(string strConfigFileName)
        {
            m_strConfigFileName = strConfigFileName;
            m_objRM = new ProgramResourceManager(RESOURCE_BASE_NAME, typeof(ToolInfrastructure).Assembly);
            m_objCultureInfo = CultureInfo.CurrentUICulture;
            m_objIConfigMgr = new ConfigMgr();
            m_objIExceptionMgr = new ExceptionMgr();
            m_objIToolEventMgr = new ToolEventMgr();
            m_objIMemoryMgr = new MemoryMgr();
            m_objIVersionMgr = new VersionMgr();
            m_objIHelpMgr = new HelpMgr();
            m_objIPluginMgr = new PluginMgr();
            m_objIAuditTrailMgr = new AuditTrailMgr();
            m_objILicenseMgr = new LicenseMgr();
            m_objIUserMgr = new UserMgr();
            m_objIDataAccessManager = new DataAccessManager();
            m_objIMigrationMgr = new MigrationMgr();
            m_objIPrintMgr = new PrintMgr();
            m_objIReportMgr = new ReportMgr();
        }

        public void Connect(string[] strCommandLineArgs, IMainFrame objIMainFrame)
        {
            m_strCommandLineArgs = strCommandLineArgs;
            m_objIMainFrame = objIMainFrame;
        }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        /// <summary>
        /// Starts the tool. Each manager is connected and localized before its Initialize; the
        /// configuration comes first since every other manager reads it. Returns false as soon as
        /// a step fails (the failing manager has told the user).
        /// </summary>
        public bool Initialize()
        {
            m_objIConfigMgr.Connect(m_strConfigFileName);
            m_objIConfigMgr.Localize(m_objCultureInfo, m_objRM);
            if (!m_objIConfigMgr.Initialize())
            {
                return false;
            }
            if (!string.IsNullOrEmpty(m_objIConfigMgr.GetCulturalInfo()))
            {
                m_objCultureInfo = new CultureInfo(m_objIConfigMgr.GetCulturalInfo());
            }

            m_objIExceptionMgr.Connect(m_objIConfigMgr);
            m_objIExceptionMgr.Localize(m_objCultureInfo, m_objRM);
            if (!m_objIExceptionMgr.Initialize())
            {
                return false;
            }

            m_objSplash = new Splash();
            m_objSplash.Connect(this);
            m_objSplash.Localize(m_objCultureInfo, m_objRM);
            if (m_objSplash.Initialize())
            {
                m_objSplash.Show();
                Application.DoEvents();
            }

            m_objIToolEventMgr.Connect(this);
            m_objIToolEventMgr.Localize(m_objCultureInfo, m_objRM);
            m_objIToolEventMgr.Initialize();

            m_objIMemoryMgr.Connect(this);
            m_objIMemoryMgr.Localize(m_objCultureInfo, m_objRM);
            m_objIMemoryMgr.Initialize();

            m_objIVersionMgr.Connect(this);
            m_objIVersionMgr.Localize(m_objCultureInfo, m_objRM);

            // The project database (read by the project manager the plug-in container starts).
            m_objIDataAccessManager.Connect(this, m_objIConfigMgr.GetProjectStorageType());
            m_objIDataAccessManager.Localize(m_objCultureInfo, m_objRM);
            m_objIDataAccessManager.Initialize();

            m_objIPluginMgr.Connect(this);
            m_objIPluginMgr.Localize(m_objCultureInfo, m_objRM);
            bool bRet = m_objIPluginMgr.Initialize();

            if (bRet)
            {
                m_objIMigrationMgr.Connect(this);
                m_objIMigrationMgr.Localize(m_objCultureInfo, m_objRM);
                m_objIMigrationMgr.Initialize();

                // File Print, Print Preview and Page Setup (events the main frame raises).
                m_objIPrintMgr.Connect(this);
                m_objIPrintMgr.Localize(m_objCultureInfo, m_objRM);
                m_objIPrintMgr.Initialize();

                m_objIReportMgr.Connect(this);
                m_objIReportMgr.Localize(m_objCultureInfo, m_objRM);
                m_objIReportMgr.Initialize();

                // The user manager asks the loaded plug-in whether it supports user management;
                // when it does, the user logs on first (a cancelled log-on ends the start).
                m_objIUserMgr.Connect(this);
                m_objIUserMgr.Localize(m_objCultureInfo, m_objRM);
                if (m_objIUserMgr.Initialize())
                {
                    bRet = m_objIUserMgr.LogOn(true);
                }

                m_objIHelpMgr.Connect(this);
                m_objIHelpMgr.Localize(m_objCultureInfo, m_objRM);
                m_objIHelpMgr.Initialize();
            }
            CloseSplash();
            return bRet;
        }

        public bool Uninitialize()
        {
            m_objIPluginMgr.Uninitialize();
            return true;
        }

        public void EventHandler(object sender, EntityEventArgs args)
        {
        }

        public IHelpMgr GetIHelpMgr() { return m_objIHelpMgr; }

        public CultureInfo GetCultureInfo() { return m_objCultureInfo; }

        public ResourceManager GetResourceManager() { return m_objRM; }

        public ILicenseMgr GetILicenseMgr() { return m_objILicenseMgr; }

        public IUserMgr GetIUserMgr() { return m_objIUserMgr; }

        public IVersionMgr GetIVersionMgr() { return m_objIVersionMgr; }

        public IMainFrame GetIMainFrame() { return m_objIMainFrame; }

        public IMemoryMgr GetIMemoryMgr() { return m_objIMemoryMgr; }

        public IConfigMgr GetIConfigMgr() { return m_objIConfigMgr; }

        public IExceptionMgr GetIExceptionMgr() { return m_objIExceptionMgr; }

        public IToolEventMgr GetIToolEventMgr() { return m_objIToolEventMgr; }

        public IMigrationMgr GetIMigrationMgr() { return m_objIMigrationMgr; }

        public IPrintMgr GetIPrintMgr() { return m_objIPrintMgr; }

        public IPluginMgr GetIPluginMgr() { return m_objIPluginMgr; }

        public IDataAccessManager GetIDAM() { return m_objIDataAccessManager; }

        public IReportMgr GetIReportMgr() { return m_objIReportMgr; }

        public IAuditTrailMgr GetIAuditTrailMgr() { return m_objIAuditTrailMgr; }

        public bool CloseSplash()
        {
            if (m_objSplash == null)
            {
                return false;
            }
            m_objSplash.FormClose();
            m_objSplash = null;
            return true;
        }

        public bool SendMsgToSplash(string strStatusMsg)
        {
            if (m_objSplash == null)
            {
                return false;
            }
            m_objSplash.StatusString(strStatusMsg);
            Application.DoEvents();
            return true;
        }

        public string GetToolName()
        {
            return m_objIConfigMgr.GetToolName();
        }

        /// <summary>A view's selection (with its Edit menu items) becomes the main frame's select context.</summary>
        public void SetContext(object sender, EntityEventArgs args)
        {
            m_objIMainFrame.SetContext(sender, args);
        }

        public string[] GetCommandlineArgs()
        {
            return m_strCommandLineArgs;
        }

        /// <summary>Marks every open project as saved.</summary>
        public void ResetAllDeltaChanges()
        {
            EntityCollection objProjects = m_objIPluginMgr.GetIPluginContainer().GetIProjectMgr().GetProjects();
            if (objProjects != null)
            {
                foreach (Entity objProject in objProjects)
                {
                    objProject.DeltaChanges = false;
                }
            }
        }

        /// <summary>
        /// Before an operation (its caption given) that closes the projects: when a project has
        /// unsaved changes the user chooses to save them (Yes), drop them (No: the memory
        /// manager's event context becomes SaveChangesNo) or stop (Cancel, false).
        /// </summary>
        public bool CheckProjectForSave(string p)
        {
            IProjectMgr objIProjectMgr = m_objIPluginMgr.GetIPluginContainer().GetIProjectMgr();
            EntityCollection objProjects = objIProjectMgr.GetProjects();
            bool bChanged = false;
            if (objProjects != null)
            {
                foreach (Entity objProject in objProjects)
                {
                    bChanged = bChanged || objProject.DeltaChanges;
                }
            }
            if (!bChanged)
            {
                return true;
            }
            DialogResult objResult = MessageBox.Show(m_objRM.GetString("SAVE_CHANGES"), p, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            if (objResult == DialogResult.Cancel)
            {
                return false;
            }
            if (objResult == DialogResult.Yes)
            {
                return objIProjectMgr.SaveAllProject();
            }
            EntityEventArgs objArgs = new EntityEventArgs();
            objArgs.EventCode = Convert.ToInt32(enumToolFrameWork.SaveChangesNo);
            objArgs.EventName = enumToolFrameWork.SaveChangesNo.ToString();
            m_objIMemoryMgr.SetEventContext(objArgs);
            return true;
        }

        /// <summary>Remembers a resource key a TDL asked for and the resources lack.</summary>
        public bool AddMissingResxKey(string strResxKey)
        {
            if (strResxKey == null || m_lstMissingResxKeys.Contains(strResxKey))
            {
                return false;
            }
            m_lstMissingResxKeys.Add(strResxKey);
            return true;
        }

        public List<string> GetMissingResxKeys()
        {
            return m_lstMissingResxKeys;
        }

        public void CloseProject(object sender, EntityEventArgs objArgs)
        {
            m_objIPluginMgr.GetIPluginContainer().GetIProjectMgr().CloseProject();
        }

        /// <summary>No project-extension recovery file is kept (nothing calls these three).</summary>
        public bool IsExtensionRecoveryXMLAvailable(string file) { return false; }

        public List<XElement> GetUnrecoveredExtensionFileList(string filename) { return new List<XElement>(); }

        public string CreateTemp_XMLEntries(string filepath, string strId, string ProjectName) { return null; }

        /// <summary>
        /// The framework reads its TDL, EDL, view, template and include XML as byte[] resources
        /// keyed by the path the configuration gives. The framework's own are embedded; a key the
        /// embedded resources lack is the file of that path under the program's folder (the
        /// plug-in ships its XML as files beside its DLL).
        /// </summary>
        private class ProgramResourceManager : ResourceManager
        {
            public ProgramResourceManager(string strBaseName, Assembly objAssembly)
                : base(strBaseName, objAssembly)
            {
            }

            public override object GetObject(string name, CultureInfo culture)
            {
                object objValue = base.GetObject(name, culture);
                if (objValue == null && name != null)
                {
                    string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name.Replace('\\', Path.DirectorySeparatorChar).TrimStart(Path.DirectorySeparatorChar));
                    if (File.Exists(strPath))
                    {
                        objValue = File.ReadAllBytes(strPath);
                    }
                }
                return objValue;
            }

            public override object GetObject(string name)
            {
                return GetObject(name, null);
            }
        }
    }
}
