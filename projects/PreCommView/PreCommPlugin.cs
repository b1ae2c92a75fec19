using System;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Collections.Generic;

using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.PreCommView.GUI;


namespace Honeywell.WirelessTool.PreCommView
{
    /// <summary>
    /// Class to act as a Plug-in to implement all the members of IPlugin and IViewPlugin interfaces
    /// The ManagerListenerClass of Honeywell.WirelessTool.ToolManager uses the methods of these 
    /// interfaces to attach the plug-in dll to the ToolFramework.
    /// It will also interact with all the modules inside it's container like Managers, Views etc.
    /// </summary>
    public partial class PreCommPlugin : IWirelessViewPlugin
    {
        #region Variables

        private IProjectMgr                     m_objIProjectMgr            = null;

        //Reference to IExceptionMgr of ToolFramework
        private IExceptionMgr                   m_objIExceptionMgr          = null;
        private ICommManager                    m_objICommManager           = null;
        private IConfigManager                  m_objConfigManager          = null;
        private string                          strFileName                 = "PreCommPlugin";
        private IToolInfrastructure             m_objIToolInfrastructure    = null;
        private System.Globalization.CultureInfo  m_objCultureInfo            = null;
        private System.Resources.ResourceManager  m_objRM                     = null;
        private IStatusbarMgr                   m_objIStatusbarMgr          = null;
        private IMenuMgr                        m_objIMenuMgr               = null;
        private IToolbarMgr                     m_objIToolbarMgr            = null;
        private IMainFrame                      m_objIMainFrame             = null;
        /// <summary>
        /// Shared by all instances, with one flag per site-survey channel, index 0 to 35. The list
        /// starts empty because the constructor argument only reserves capacity, so indexing is
        /// valid only after getSiteSurveyDataFromDatabase has filled it. true means the survey gave
        /// a non-zero quality for that channel, or that no survey entity existed.
        /// </summary>
        public static List<bool> bChannelList = new List<bool>(36); // Site Survey channel 0-35

        /// <summary>
        /// Keyed by PreCommMenuItems value. The same item instances are added to the Tools menu
        /// and later removed from it, so entries must not be replaced between Initialize and
        /// Uninitialize.
        /// </summary>
        public Dictionary<Int32, ToolStripItem> m_dctPreComMenuItems = new Dictionary<int, ToolStripItem>();

        private Entity                          m_objRootEntity             = null;
        private Entity                          m_objViewRootEntity         = null;
        /// <summary>
        /// Set only when the RFEnergyDetail entity is found: true when it has at least one child
        /// record, false when it has none.
        /// </summary>
        public static bool                      bIsSiteSurveyPerformed      = false;

        /// <summary>
        /// Set by the constructor, so it refers to the most recently constructed plug-in.
        /// </summary>
        internal static PreCommPlugin           m_objPreCommPlugin          = null;
        
        private MainContainer                   m_frmMainContainer          = null;
        private PrecommOptionsSelection         m_frmPrecommOptionsSelection = null;

        /// <summary>
        /// Given to each options form so that form can open the MainContainer without holding the
        /// plug-in itself.
        /// </summary>
        public DelegateInitiateAndDisplayMainContainer m_dlgDelegateInitiateAndDisplayMainContainer;

        #endregion

        #region Properties

        /// <summary>
        /// Provides access to the current plug-in instance
        /// </summary>
        internal static PreCommPlugin PlugInInstance
        {
            get
            {
                return m_objPreCommPlugin;
            }
        }

        public IProjectMgr IPrjtManager
        {
            get
            {
                return m_objIProjectMgr;
            }
        }

        /// <summary>
        /// Provides access for ExceptionHandler
        /// </summary>
        public IExceptionMgr IExceptionMgr
        {
            get
            {
                return m_objIExceptionMgr;
            }
        }

        /// <summary>
        /// Provides access to the Communication manager object
        /// </summary>
        public Honeywell.WirelessTool.WirelessInterfaces.ICommManager CommManager
        {
            get
            {
                return m_objICommManager;
            }
        }

        /// <summary>
        /// Provides access to the Configuration manager object
        /// </summary>
        public Honeywell.WirelessTool.WirelessInterfaces.IConfigManager ConfigManager
        {
            get
            {
                return m_objConfigManager;
            }
        }

        public event Honeywell.WirelessTool.WirelessInterfaces.ViewRequestEventHandler ViewRequest;
        public event EventHandler ViewClosed;

        public Honeywell.WirelessTool.WirelessInterfaces.ViewType ViewType
        {
            get
            {
                return Honeywell.WirelessTool.WirelessInterfaces.ViewType.Wireless;
            }
        }

        /// <summary>
        /// Nothing is held to save, so the view never blocks closing and never reports modified
        /// data.
        /// </summary>
        public bool IsReadyToClose
        {
            get 
            {
                return true;
            }
        }

        public bool IsDataModified
        {
            get
            {
                return false;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
        public PreCommPlugin()
        {
            // Set static reference to this PreCommPlugin object
            m_objPreCommPlugin = this;

            // Built once here, so every options form created later receives the same delegate.
            m_dlgDelegateInitiateAndDisplayMainContainer = new DelegateInitiateAndDisplayMainContainer(InitiateAndDisplayMainContainer);
        }

        #endregion

        #region IViewPlugin Members
        public Honeywell.WirelessTool.WirelessInterfaces.EResult InitializeViewManagers(Honeywell.WirelessTool.WirelessInterfaces.ICommManager commmgr, Honeywell.WirelessTool.WirelessInterfaces.IConfigManager configmrg)
        {
            string strFunctionName = "InitializeViewManagers";
            // Requires Connect to have run first, because the exception manager, project manager,
            // main frame and root entity all come from there. The result reflects showing the
            // options form only: the site-survey return value is ignored and ReadConfiguration
            // swallows its own errors.
            Honeywell.WirelessTool.WirelessInterfaces.EResult m_EResult = Honeywell.WirelessTool.WirelessInterfaces.EResult.Success;
            try
            {
                // Stored before the calls below because ReadConfiguration reads from
                // m_objConfigManager.
                m_objConfigManager = configmrg;
                m_objICommManager = commmgr;
                m_EResult=ShowPrecommMainForm();
                getSiteSurveyDataFromDatabase();
                ReadConfiguration();
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(strFileName, strFunctionName, ex.Message, enmExceptionType.HANDLEDBYTOOL, "");
                m_EResult =  Honeywell.WirelessTool.WirelessInterfaces.EResult.Fail;
            }
            return m_EResult;
        }

        /// <summary>
        /// Reads the configuration XML file for any setting for this tool
        /// </summary>
        private void ReadConfiguration()
        {
            // Any failure, such as a missing configuration object, is swallowed and leaves
            // ToolGlobals.nSerialNumberDisplayDigits at its previous value.
            try
            {
                // The brand, panel type and mesh network type lookups of ToolGlobals read it.
                ToolGlobals.objRegionConfiguration = m_objConfigManager.ConfigurationDetails;
                //Set the serial number display length
                ToolGlobals.nSerialNumberDisplayDigits = m_objConfigManager.ConfigurationDetails.iSerialNumberLength;
            }
            catch
            {
            }
        }

        private Honeywell.WirelessTool.WirelessInterfaces.EResult ShowPrecommMainForm()
        {
            string strFunctionName = "ShowPrecommMainForm";
            Honeywell.WirelessTool.WirelessInterfaces.EResult m_eResult = Honeywell.WirelessTool.WirelessInterfaces.EResult.UnExpectedError;
            try
            {
                // Only one live options form exists at a time. A call while it is still open
                // neither recreates nor reshows it, yet still reports Success.
                if (m_frmPrecommOptionsSelection == null || m_frmPrecommOptionsSelection.IsDisposed)
                {
                    m_frmPrecommOptionsSelection = new PrecommOptionsSelection(m_objIProjectMgr, m_objIMainFrame);

                    //Pass the delegate that opens the MainContainer
                    m_frmPrecommOptionsSelection.m_dlgDelegateInitiateAndDisplayMainContainer = m_dlgDelegateInitiateAndDisplayMainContainer;

                    //This displays this form an MDI Child to IMainframe
                    m_objIMainFrame.SetMainFrameMDIChild(m_frmPrecommOptionsSelection);
                    
                    m_frmPrecommOptionsSelection.WindowState = FormWindowState.Maximized;
                    m_frmPrecommOptionsSelection.Show();
                }

                m_eResult = Honeywell.WirelessTool.WirelessInterfaces.EResult.Success;
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(strFileName, strFunctionName, ex.Message, enmExceptionType.HANDLEDBYTOOL, "");
                m_eResult = Honeywell.WirelessTool.WirelessInterfaces.EResult.Fail;
            }
            return m_eResult;
        }

        private void InitiateAndDisplayMainContainer()
        {
            // At most one live MainContainer exists; a second request while it is open does
            // nothing.
            if (m_frmMainContainer == null || m_frmMainContainer.IsDisposed)
            {
                m_frmMainContainer = new MainContainer();
                if (m_objRootEntity != null)
                {
                    String strTitle = m_frmMainContainer.Text;
                    // Prefixes the project name, so root "Site1" and title "Main" give
                    // "Site1\Main". Without an active project the title stays unchanged.
                    m_frmMainContainer.Text = m_objRootEntity.Name + @"\" + strTitle;
                }

                //This displays this form an MDI Child to IMainframe
                m_objIMainFrame.SetMainFrameMDIChild(m_frmMainContainer);

                //Get the Infrastructure reference from Precom and assign to MainContainer
                m_frmMainContainer.m_objIToolInfrastructure = m_objIToolInfrastructure;
                // Also published through ToolGlobals so code without a reference to the container
                // can reach the infrastructure.
                ToolGlobals.m_objIToolInfrastructure = m_objIToolInfrastructure;

                //Send the Root entity of the project to MainContainer
                m_frmMainContainer.m_objRootEntity = m_objRootEntity;

                //Maximize the form
                m_frmMainContainer.WindowState = FormWindowState.Maximized;

                //Show the Window
                m_frmMainContainer.Show();
            }
        }

        public Honeywell.WirelessTool.WirelessInterfaces.EResult UninitializeViewManagers()
        {
            // Only the MainContainer is closed here and the options form is not touched. If Close
            // or Dispose throws, the exception is swallowed and UnExpectedError is returned.
            Honeywell.WirelessTool.WirelessInterfaces.EResult m_EResult = Honeywell.WirelessTool.WirelessInterfaces.EResult.UnExpectedError;

            try
            {
                if (m_frmMainContainer != null && !m_frmMainContainer.IsDisposed)
                {
                    m_frmMainContainer.Close();
                    m_frmMainContainer.Dispose();
                }
                m_EResult = Honeywell.WirelessTool.WirelessInterfaces.EResult.Success;
            }
            catch
            {
            }
            return m_EResult;
        }

        public Honeywell.WirelessTool.WirelessInterfaces.EResult SaveAllChanges()
        {
            return Honeywell.WirelessTool.WirelessInterfaces.EResult.Success;
        }

        public Honeywell.WirelessTool.WirelessInterfaces.EResult ResetAllDataModifiedFlags()
        {
            return Honeywell.WirelessTool.WirelessInterfaces.EResult.Success;
        }

        public void AbortView()
        {
        }

        #endregion IViewPlugin Members
    }
}
