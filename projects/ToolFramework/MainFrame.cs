/*
 * Main MDI window of the tool framework. It hosts four edge toolstrip panels and a docking
 * manager, and it owns the menu, toolbar, status bar and document managers. Callers run Localize
 * and Connect first, then Initialize, which loads the framework and plugin TDL documents from
 * resources and sets up each manager in turn, and finally ShowMainFrame. Menu and toolbar clicks
 * go through DefaultMenuHandler or DefaultToolbarHandler into DefaultHandler, which turns menu
 * codes into EntityEventArgs, stores them in the memory manager and raises them as tool events;
 * EventHandler, attached to every tool event, performs the frame-level actions. m_objNameCreator
 * tracks open MDI windows and m_arrLastMenu tracks Edit menu changes, while Busy and NotBusy drive
 * a spinner dialog on a second thread under m_objSpinLock.
 */
using System;
using System.IO;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Collections;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using System.Resources;
using System.Reflection;
using System.Threading;
using Honeywell.Aegis.Docking;
using System.Text.RegularExpressions;
using Honeywell.Aegis.Menus;
using Honeywell.Aegis.Common;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;

namespace ToolFramework
{
    /// <summary>
    /// Mainframe of the application inherited from windows form class.
    /// </summary>
	public class MainFrame : Form, IMainFrame, IMgr, ILocalizable, IHandler
    {
        #region Data Members

        /// <summary>
        /// Filepath of the framework TDL XML.
        /// </summary>
        string m_strFrameWorkTDLFilePath = Constants.EMPTY_STRING;

        /// <summary>
        /// Filepath of the plugin TDL XML.
        /// </summary>
        string m_strPluginTDLFilePath = Constants.EMPTY_STRING;
        
        /// <summary>
        /// Source file name passed as the first argument to most HandleInfo calls in this class, so
        /// logged errors name this file next to the reporting method.
        /// </summary>
        string m_strFileName = "MainFrame.cs";

        /// <summary>
        /// Interface instance to the infrastruture objects.
        /// </summary>
        IToolInfrastructure m_objIToolInfrastructure = null;

        /// <summary>
        /// Interface instance to the exception handling.
        /// </summary>
        IExceptionMgr m_objIExceptionMgr = null;

        /// <summary>
        /// Resourcemanager instance to handle application resources.
        /// </summary>
        private ResourceManager m_objRM = null;

        /// <summary>
        /// Instance of the CultureInfo.
        /// </summary>
        private CultureInfo m_objCultureInfo = null;
        
        /// <summary>
        /// Interface instance to the Menu Manager Objects.
        /// </summary>
        private IMenuMgr m_objIMenuMgr = null;
        
        /// <summary>
        /// Interface instance to the ToolBar Manager object.
        /// </summary>
        private IToolbarMgr m_objIToolbarMgr = null;

        /// <summary>
        /// Interface instance to the StatusBar Manager object.
        /// </summary>
        private IStatusbarMgr m_objIStatusbarMgr = null;

        /// <summary>
        /// Interface instance to the document manager object.
        /// </summary>
        private IDocumentMgr m_objIDocumentMgr = null;
        
        /// <summary>
        /// Aegis Docking manager which handles Docking window operations.
        /// </summary>
        private DockingManager m_objDockManager = null;

        /// <summary>
        /// Interface instance to the Config Manager object.
        /// </summary>
        private IConfigMgr m_objIConfigMgr = null;

        /// <summary>
        /// Interface instance to the Rule Objects.
        /// </summary>
        private IRuleMgr m_objIRulesMgr = null;

        /// <summary>
        /// Interface instance to the Memory Manager Objects.
        /// </summary>
        private IMemoryMgr m_objIMemoryMgr = null;

        /// <summary>
        /// Holds the XML document object for the Framework TDL XML.
        /// </summary>
        private XmlDocument m_objXmlFrameworkTDLDoc = null;
        
        /// <summary>
        /// Holds the XML document object for the Plugin TDL XML.
        /// </summary>
        private XmlDocument m_objXmlPluginTDLDoc = null;
		
		/// <summary>
		/// Toolstrippanel for placing toolbar at top of the form.
		/// </summary>
        private ToolStripPanel m_objtspTop = null;
		
		/// <summary>
		/// Toolstrippanel for placing toolbar at bottom of the form.
		/// </summary>
        private ToolStripPanel m_objtspBottom = null;
		
		/// <summary>
		/// Toolstrippanel for placing toolbar at left part of the form.
		/// </summary>
		private ToolStripPanel m_objtspLeft = null;
		
		/// <summary>
		/// Toolstrippanel for placing toolbar at right part of the form.
		/// </summary>
		private ToolStripPanel m_objtspRight = null;
        
        /// <summary>
        /// Stroes the last visited directory.
        /// </summary>
        private string m_strLastVisited = null;

        /// <summary>
        /// Interface instance to the UserManager object.
        /// </summary>
        private IUserMgr m_objIUserMgr = null;

        /// <summary>
        /// Interface instance to the EventManager object.
        /// </summary>
        private IToolEventMgr m_objIToolEventMgr = null;

        /// <summary>
        /// Interface instance to the Project Manager object.
        /// </summary>
        private IProjectMgr m_objIProjectMgr = null;
        
        /// <summary>
        /// Instances of auto logoff form to handle auto logoff information.
        /// </summary>
        private AutoLogOffForm m_AutoLoggOffForm = null;

        /// <summary>
        /// Spin instance whihc shows up the toolstatus.
        /// </summary>
        private Spin m_objSpin = null;

        /// <summary>
        /// Guards m_objSpin and the spinner flags shared by the UI and spinner threads.
        /// </summary>
        private readonly object m_objSpinLock = new object();

        /// <summary>
        /// True between Busy and NotBusy.
        /// </summary>
        private bool m_bSpinWanted = false;

        /// <summary>
        /// True once the spinner dialog is shown and may take UnMakeBusy.
        /// </summary>
        private bool m_bSpinShown = false;
        
        /// <summary>
        /// Used to manage the Edit menu.
        /// </summary>
        ArrayList  m_arrLastMenu = null;
        
        /// <summary>
        /// Stores About instance.
        /// </summary>
        private About m_objAbout = null;

        /// <summary>
        /// Set by DisableEdit and cleared by EnableEdit after it appends an item; while set, the
        /// next item EnableEdit appends to the Edit menu gets a separator in front of it, so
        /// context items added after a reset form their own group.
        /// </summary>
        private bool m_bSeperator = false;

        /// <summary>
        /// Registry of open MDI children keyed by their window text, including any bracketed number
        /// suffix. MakeWindowNameValid probes it for free names, SetMainFrameMDIChild adds to it
        /// and empties it in single-document mode, objWindow_Closed and RemoveFromTable remove from
        /// it, and its count decides whether the tile, cascade and close-windows items are enabled.
        /// </summary>
        public Hashtable m_objNameCreator = null;

        /// <summary>
        /// Designer components container.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion Data Members

        #region Properties

        /// <summary>
        /// Docking manager of the mainframe.
        /// </summary>
        public DockingManager DockManager
        {
            // Returns the manager created in the constructor unless the setter replaced it;
            // GetDockingMgr reads the same field.
            get
            {
                return m_objDockManager;
            }
            // Assigning a new manager does not move the DockingWndClose, ContextMenu and
            // DockingWndOpen subscriptions or the OuterControl setting made in the constructor;
            // those stay on the instance the constructor created.
            set
            {
                m_objDockManager = value;
            }
        }

        #endregion Properties

        #region Delegates

        /// <summary>
        /// Delegate for EnableMenus.
        /// </summary>
        /// <param name="MenuItem"></param>
        /// <param name="bEnable"></param>
        public delegate void EnableMenus(CustomMenuItem MenuItem, bool bEnable);

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor without any parameter.
        /// </summary>
        public MainFrame()
		{
			// Runs the designer setup first: it makes the form an MDI container, maximizes it and
			// hooks MainFrame_FormClosing, so the closing policy is in force from construction on.
			InitializeComponent();
			
            // The four managers are only created here. Initialize later connects, localizes and
            // initializes each one through its own helper, but the getters below return these same
            // instances even before that has happened.
            m_objIMenuMgr = new MenuMgr();
            m_objIToolbarMgr = new ToolbarMgr();
            m_objIStatusbarMgr = new StatusbarMgr();
            m_objIDocumentMgr = new DocumentMgr();

            // Binds the docking manager to this form with the IDE visual style; ShowMainFrame
            // later walks its Contents to decide which docking windows stay visible.
            m_objDockManager = new DockingManager(this, 
                VisualStyle.IDE); 
            // The edge panels are created here but docked and added to the form only in
            // Initialize, so strips joined to them before then are not yet on the form.
            m_objtspTop = new ToolStripPanel();
            m_objtspLeft = new ToolStripPanel();
            m_objtspRight = new ToolStripPanel();
            m_objtspBottom = new ToolStripPanel();
            // The top panel is handed to the docking manager as its OuterControl before Initialize
            // docks that panel to the top edge.
            m_objDockManager.OuterControl = m_objtspTop;
            // Empty documents that LoadFrameWorkTDLFile and LoadPluginTDLFile fill in place; until
            // they do, the Get...Node methods query empty documents and get null back.
            m_objXmlFrameworkTDLDoc = new System.Xml.XmlDocument();
            m_objXmlPluginTDLDoc = new System.Xml.XmlDocument();
            // Record of the Edit menu changes made by EnableEdit and SetContext, each entry a
            // one-character status prefix plus an item name; DisableEdit undoes and clears it.
            m_arrLastMenu = new ArrayList();
            m_objAbout = new About();
            // The auto log-off form exists from construction, so ShowAutoLogOffForm and
            // HideAutoLogOffForm work at any time, but it is connected, localized and initialized
            // only at the end of a successful Initialize.
            m_AutoLoggOffForm = new AutoLogOffForm();
            m_objNameCreator = new Hashtable();

            // Double buffering draws the form through an off-screen buffer, which reduces flicker
            // when the stretched background image set by LoadMainframeProperties is repainted.
            this.DoubleBuffered = true;

            // Open, close and context-menu notifications from the docking manager keep the check
            // marks in the View menu in line with which docking windows are open.
            m_objDockManager.DockingWndClose += new DockingManager.DockingWndCloseHandler(m_objDockManager_WndClose);
            m_objDockManager.ContextMenu += new DockingManager.ContextMenuHandler(m_objDockManager_ContextMenu);
            m_objDockManager.DockingWndOpen += new DockingManager.DockingWndOpenHandler(m_objDockManager_WndOpen);
        }

        /// <summary>
        /// Constructor with string parameter.
        /// </summary>
        /// <param name="args">Arguments of string instance type.</param>
        public MainFrame(String args)
        {
            // Performs the same setup, step for step, as the parameterless constructor; a change
            // to one constructor has to be made to the other as well.
            InitializeComponent();

            m_objIMenuMgr = new MenuMgr();
            m_objIToolbarMgr = new ToolbarMgr();
            m_objIStatusbarMgr = new StatusbarMgr();
            m_objIDocumentMgr = new DocumentMgr();

            m_objDockManager = new DockingManager(this,
                VisualStyle.IDE);
            m_objtspTop = new ToolStripPanel();
            m_objtspLeft = new ToolStripPanel();
            m_objtspRight = new ToolStripPanel();
            m_objtspBottom = new ToolStripPanel();
            m_objDockManager.OuterControl = m_objtspTop;
            m_objXmlFrameworkTDLDoc = new System.Xml.XmlDocument();
            m_objXmlPluginTDLDoc = new System.Xml.XmlDocument();
            m_arrLastMenu = new ArrayList();
            m_objAbout = new About();
            m_AutoLoggOffForm = new AutoLogOffForm();
            m_objNameCreator = new Hashtable();

            this.DoubleBuffered = true;

            m_objDockManager.DockingWndClose += new DockingManager.DockingWndCloseHandler(m_objDockManager_WndClose);
            m_objDockManager.ContextMenu += new DockingManager.ContextMenuHandler(m_objDockManager_ContextMenu);
            m_objDockManager.DockingWndOpen += new DockingManager.DockingWndOpenHandler(m_objDockManager_WndOpen);
        }

        #endregion


        #region IMgr Method Implementation

        /// <summary>
        /// Initializes everything in Mainframe
        /// </summary>
        /// <returns>
        /// Initialize Status(true-> if initializes Sucessfully
        /// false -> otherwise )
        /// </returns>
        public bool Initialize()
        {
            // Initialize depends on Localize and Connect having run: the TDL loaders read
            // resources through m_objRM, error reports go through m_objIExceptionMgr, and every
            // helper passes m_objIToolInfrastructure on to its manager.
            string strMethodName = "Inititalize";
            bool bRet = false;
            // Docks the four toolstrip panels to their edges. WinForms lays out docked controls by
            // their position in the Controls collection, so the order of the Add calls below
            // decides which panels claim the corners of the client area.
            m_objtspTop.Dock = DockStyle.Top;
            m_objtspBottom.Dock = DockStyle.Bottom;
            m_objtspLeft.Dock = DockStyle.Left;
            m_objtspRight.Dock = DockStyle.Right;
            this.Controls.Add(m_objtspRight);
            this.Controls.Add(m_objtspLeft);
            this.Controls.Add(m_objtspTop);
            this.Controls.Add(m_objtspBottom);

            // Sets the window icon only when the configured icon file exists;
            // LoadMainframeProperties sets it again from the same setting further down this
            // method.
            if (File.Exists(m_objIConfigMgr.GetToolIcon()))
            {
                Icon = new Icon(m_objIConfigMgr.GetToolIcon());
            }

            // Without a prior Connect none of the steps below runs, and false is returned without
            // any report to the exception manager.
            if (m_objIToolInfrastructure != null)
            {
                if (m_objIConfigMgr != null)
                {
                    // Despite their names these values are resource keys: both loaders pass them
                    // to m_objRM.GetObject and parse the byte array that comes back, not a file on
                    // disk.
                    m_strFrameWorkTDLFilePath = m_objIConfigMgr.GetFrameworkTDLFilePath();
                    m_strPluginTDLFilePath = m_objIConfigMgr.GetPluginTDLFilePath();
                    
                    if (m_strFrameWorkTDLFilePath != Constants.NULL_STRING && m_strFrameWorkTDLFilePath != Constants.EMPTY_STRING)
                    {
                        // The steps run strictly in this order: framework TDL, plugin TDL, frame
                        // properties, then the menu, toolbar, status bar and document managers.
                        // The first step that fails is reported with its own message and stops the
                        // chain, so every manager after it stays uninitialized and Initialize
                        // returns false.
                        if (LoadFrameWorkTDLFile())
                        {
                            if (m_strPluginTDLFilePath != Constants.NULL_STRING && m_strPluginTDLFilePath != Constants.EMPTY_STRING)
                            {
                                if (LoadPluginTDLFile())
                                {
                                    // LoadMainframeProperties returns nothing; a missing title or
                                    // background image is only logged, and the chain goes on to
                                    // the managers.
                                    LoadMainframeProperties();

                                    if (InitializeMenuMgr())
                                    {
                                        if (InitializeToolbarMgr())
                                        {
                                            if (InitializeStatusbarMgr())
                                            {
                                                if (InitializeDocumentMgr())
                                                {
                                                    // The About box's initialization result is ignored,
                                                    // so a failure there does not make Initialize return
                                                    // false.
                                                    InitializeAboutBox();
                                                    // Attach the events.
                                                    InitializeToolEvents();

                                                    // The auto log-off form follows the same connect,
                                                    // localize, initialize order as the managers and
                                                    // uses the culture and resource manager stored by
                                                    // Localize.
                                                    m_AutoLoggOffForm.Connect(m_objIToolInfrastructure);
                                                    m_AutoLoggOffForm.Localize(m_objCultureInfo, m_objRM);
                                                    m_AutoLoggOffForm.Initialize();

                                                    bRet = true;
                                                }
                                                else
                                                {
                                                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "DocumentMgr Intitalization Failed", enmExceptionType.Error, "Check DocumentMgr Initialization");
                                                }
                                            }
                                            else
                                            {
                                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "StatusBarMgr Intitalization Failed", enmExceptionType.Error, "Check StatusBarMgr Initialization");
                                            }
                                        }
                                        else
                                        {
                                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "ToolBarMgr Intitalization Failed", enmExceptionType.Error, "Check ToolBarMgr Initialization");
                                        }
                                    }
                                    else
                                    {
                                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "MenuMgr Intitalization Failed", enmExceptionType.Error, "Check MenuMgr Initialization");
                                    }
                                }
                                else
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Loading PluginTDL Failed", enmExceptionType.Error, "Check PluginTDL file");
                                }
                            }
                            else
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "PluginTDL file NotFound", enmExceptionType.Error, "Check PluginTDLFilePath in config file");
                            }
                        }
                        else
                        {
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "LoadFrameWorkTDLFile Failed", enmExceptionType.Error, "Check path of TDLFile");
                        }
                    }
                    else
                    {
                        // An empty or null framework path is reported with the same text as a
                        // failed load, so the log alone does not separate the two cases.
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "LoadFrameWorkTDLFile Failed", enmExceptionType.Error, "Check path of TDLFile");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "ConfigMgr is absent", enmExceptionType.Error, "Check ConfigMgr Initialization");
                }
            }

            return bRet;
        }

        /// <summary>
        /// Attaches tool level events
        /// </summary>
        private void InitializeToolEvents()
        {
            // Nothing is attached when Connect did not supply a tool event manager.
            if (m_objIToolEventMgr != null)
            {
                EventCollection objToolEventCollection = m_objIToolEventMgr.GetToolEventCollection();

                for (int nIndex = 0; nIndex < objToolEventCollection.Count; nIndex++)
                {
                    Event objEvent = objToolEventCollection[nIndex];

                    // Delegate.Combine appends EventHandler to each event's invocation list
                    // without checking for an existing entry, so running this a second time makes
                    // EventHandler run twice for every tool event. Handlers already in the list
                    // stay ahead of it.
                    objEvent.TFEvent = (TFEvent)Delegate.Combine(objEvent.TFEvent, new TFEvent(EventHandler));
                }
            }
        }

        /// <summary>
        /// Stub function for Unintialize.
        /// </summary>
        /// <returns>
        /// Returns true always.
        /// </returns>
        public bool Uninitialize()
        {
            // Only the MDI child registry is emptied; the managers, docking state and TDL
            // documents are left as they are, and the result is true in every case.
            bool bRet = false;
            ClearAll();
            bRet = true;
            return bRet;
        }

        /// <summary>
        /// Unit Test method.
        /// </summary>
        public void ExecuteTest()
        {
        }
        #endregion IMgr Method Implementation

        #region IHandler Method Implementation

        #region ILocalizable

        /// <summary>
        /// Performs localization.
        /// </summary>
        /// <param name="objCultureInfo">Current culture information.</param>
        /// <param name="objRM">Resource manager object.</param>
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // Both arguments must be non-null; if either is null, the stored culture and resource
            // manager keep their earlier values, which are null on a first call, and later steps
            // that read m_objRM depend on them.
            if (objCultureInfo != null && objRM != null)
            {
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;


                // Only the calling thread's culture changes; the spinner thread started by Busy
                // and any other thread keep their own culture settings.
                System.Threading.Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }

        #endregion ILocalizable

        #region IMainFrame Method Implementation
        
        /// <summary>
        /// Establishes the connect information from MainFrame to Infrastructure objects.
        /// </summary>
        /// <param name="objIToolInfrastructure">Aggregate interface to all Toolinfrastructure objects.</param>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            // Caches every infrastructure service the frame uses. The exception manager is taken
            // first, because almost every other method reports through it.
            m_objIToolInfrastructure = objIToolInfrastructure;
            m_objIExceptionMgr = objIToolInfrastructure.GetIExceptionMgr();
            m_objIConfigMgr = m_objIToolInfrastructure.GetIConfigMgr();
            // The rules and project managers are reached through the plugin container, so the
            // plugin manager must already hold a container when Connect runs; a null container
            // throws here.
            m_objIRulesMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
            
            m_objIUserMgr = m_objIToolInfrastructure.GetIUserMgr();
            m_objIToolEventMgr = m_objIToolInfrastructure.GetIToolEventMgr();
            m_objIMemoryMgr = m_objIToolInfrastructure.GetIMemoryMgr();
            m_objIProjectMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
        }
        
        /// <summary>
        /// Provides DocumentMgr instance.
        /// </summary>
        /// <returns>
        /// DocumentMgr interface.
        /// </returns>
        public IDocumentMgr GetIDocumentMgr()
        {
            // Returns the instance created in the constructor; it is connected and initialized
            // only once Initialize reaches InitializeDocumentMgr.
            return m_objIDocumentMgr;
        }

        /// <summary>
        /// Provides MenuMgr instance.
        /// </summary>
        /// <returns>
        /// MenuMgr interface.
        /// </returns>
        public IMenuMgr GetIMenuMgr()
        {
            return m_objIMenuMgr;
        }

        /// <summary>
        /// Provides ToolbarMgr instance.
        /// </summary>
        /// <returns>
        /// ToolbarMgr inteface.
        /// </returns>
        public IToolbarMgr GetIToolbarMgr()
        {
            return m_objIToolbarMgr;
        }

        /// <summary>
        /// Provides StatusbarMgr instance.
        /// </summary>
        /// <returns>
        /// StatusbarMgr interface.
        /// </returns>
        public IStatusbarMgr GetIStatusbarMgr()
        {
            return m_objIStatusbarMgr;
        }

        /// <summary>
        /// Provides DockingMgr instance.
        /// </summary>
        /// <returns>
        /// DockingMgr object.
        /// </returns>
        public DockingManager GetDockingMgr()
        {
            return m_objDockManager;
        }

        #region Menu

        /// <summary>
        /// Places the mainmenu control at any location specified.
        /// </summary>
        /// <param name="objMainMenuStrip">MenuStrip object which construct the Menu structure.</param>
        /// <param name="strMenuStripLocation">Location of the menustrip can be placed.</param>
        /// <returns>
        /// true - if the menustrip was placed sucessfully
        /// false - otherwise.
        /// </returns>
        public bool SetMainMenuStrip(MenuStrip objMainMenuStrip, string strMenuStripLocation)
        {
            // Every non-null strip is placed and true returned; locations other than right, bottom
            // and left, compared case-insensitively, fall back to the top panel. A null location
            // throws at ToLower, while SetMainToolStrip sends a null location to the top.
            bool bRet = false;

            if (objMainMenuStrip != null)
            {
                if ("right" == strMenuStripLocation.ToLower())
                {
                    // Join with row 0 puts the menu strip in the first row of the panel;
                    // RearrangeToolbars accepts only rows from 1 upward, so toolbars placed
                    // through it never take row 0.
                    m_objtspRight.Join(objMainMenuStrip, 0);
                    bRet = true;
                }
                else if ("bottom" == strMenuStripLocation.ToLower())
                {
                    m_objtspBottom.Join(objMainMenuStrip, 0);
                    bRet = true;
                }

                else if ("left" == strMenuStripLocation.ToLower())
                {
                    m_objtspLeft.Join(objMainMenuStrip, 0);
                    bRet = true;
                }
                else
                {
                    m_objtspTop.Join(objMainMenuStrip, 0);
                    bRet = true;
                }
                
                // A visible grip lets the user drag the menu strip to another row or panel.
                objMainMenuStrip.GripStyle = ToolStripGripStyle.Visible;
                // Registering the strip as the form's MainMenuStrip makes it the menu WinForms
                // merges MDI child menus into.
                MainMenuStrip = objMainMenuStrip;
            }

            return bRet;
        }

        #endregion Menu

        #region StatusBar

        /// <summary>
        /// Places the StatusBar at the bottom of the form.
        /// </summary>
        /// <param name="objMainStatusStrip">Status strip object.</param>
        /// <returns>
        /// true - if it placed the mainstatus bar on the form sucessfully
        /// false - if any error found while placing the form.
        /// </returns>
        public bool SetMainStatusStrip(StatusStrip objMainStatusStrip)
        {
            // The strip is added straight to the form rather than to an edge panel, so its own
            // Dock setting decides where it sits; true is returned in every case.
            bool bRet = true;
            this.Controls.Add(objMainStatusStrip);
            return bRet;
        }
        #endregion StatusBar
        
        #region ToolBar

        /// <summary>
        /// Places the mainframe toolbar at any location specified.
        /// </summary>
        /// <param name="objMainToolStrip"></param>
        /// <param name="strToolStripLocation">Location where this toolstrip needs to be placed.</param>
        /// <param name="intRow">Toolbar row in which toolstrip to be placed.</param>
        /// <returns>
        /// true - if toolbar is places sucessfully.
        /// false - otherwise
        /// </returns>
        public bool SetMainToolStrip(ToolStrip objMainToolStrip, string strToolStripLocation, int intRow)
        {
            // Chooses the edge panel from the location, case-insensitively, with the top panel for
            // a null or unknown value, and returns the result of RearrangeToolbars. Example:
            // location "Left" with row 2 joins the strip to row 2 of the left panel, while row 0
            // or a negative row returns false and places nothing.
            bool bRet = false;

            if (objMainToolStrip != null)
            {
                if (strToolStripLocation != null)
                {
                    string strtemp = strToolStripLocation.ToLower();
                    if ("right" == strtemp)
                    {
                        bRet = RearrangeToolbars(m_objtspRight, objMainToolStrip, intRow);
                    }
                    else if ("bottom" == strtemp)
                    {
                        bRet = RearrangeToolbars(m_objtspBottom, objMainToolStrip, intRow);
                    }
                    else if ("left" == strtemp)
                    {
                        bRet = RearrangeToolbars(m_objtspLeft, objMainToolStrip, intRow);
                    }
                    else
                    {
                        bRet = RearrangeToolbars(m_objtspTop, objMainToolStrip, intRow);
                    }
                }
                else
                {
                    bRet = RearrangeToolbars(m_objtspTop, objMainToolStrip, intRow);
                }
            }

            return bRet;
        }
        #endregion ToolBar

        #region Menu Handlers

        #region MDI

        /// <summary>
        /// Opens the Window as MDIChild.
        /// </summary>
        /// <param name="objWindow">Window which needs to open as MDI child.</param>
        /// <returns>
        /// true - if mdichild is added successfully
        /// false - if any errors.
        /// </returns>
        public bool SetMainFrameMDIChild(CustomWindow objWindow)
        {
            // Registers a new MDI child: parents it to this form, gives it a text unique among
            // registered windows, optionally replaces the open window in single-document mode,
            // records it in m_objNameCreator and lists it in the Window toolbar dropdown. With no
            // resource manager, or no WINDOW string, nothing happens and false is returned.
            string strMethod = "SetMainFrameMDIChild";
            bool bRet = false;

            if (objWindow != null && m_objRM != null &&
               !string.IsNullOrEmpty(m_objRM.GetString("WINDOW")))
            {
                // The window becomes an MDI child before the Window menu lookup, so it stays
                // parented to this form even when that lookup fails and false is returned.
                objWindow.MdiParent = this;
                // The Window menu is found by its localized name; without it the window is neither
                // renamed nor registered, though the toolbar step at the end still runs.
                CustomMenuItem objMenu = m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("WINDOW"));

                if (objMenu != null)
                {
                    // Hooks Closed so objWindow_Closed removes the registry entry when the window
                    // closes.
                    AssignEvents(objWindow);
                    // Example: if "Model" and its suffix-1 form are both registered, n is 2 and
                    // the suffix for 2 is appended, built from "[", the number and
                    // Constants.STRING_CLOSESQUAREBRACKET exactly as MakeWindowNameValid builds
                    // the keys it probes, so the resulting text is free.
                    int intWindowNum = 0;
                    intWindowNum = MakeWindowNameValid(objWindow.Text, intWindowNum);
                    System.Text.StringBuilder stbTempTextHolder = new System.Text.StringBuilder(objWindow.Text);

                    if (intWindowNum != 0)
                    {
                        stbTempTextHolder.Append("[");
                        stbTempTextHolder.Append(intWindowNum);
                        stbTempTextHolder.Append(Constants.STRING_CLOSESQUAREBRACKET);
                    }

                    objWindow.Text = stbTempTextHolder.ToString();
                    
                    // Single-document handling: when the MDI info says IsSDI and a window is
                    // already registered, the new window replaces it. Cancel in the confirmation
                    // prompt returns true at once, leaving the new window parented but
                    // unregistered; OK saves a FormEditor's content, empties the registry and
                    // closes the collected window before the new one is added.
                    try
                    {
                        if (!m_objIConfigMgr.GetMDIInfo().Equals(null))
                        {
                            bool bIsSDI = m_objIConfigMgr.GetMDIInfo().IsSDI;
                            
                             if (!bIsSDI.Equals(null))
                             {
                                if (m_objIConfigMgr.GetMDIInfo().IsSDI && m_objNameCreator.Count > 0)
                                {
                                    // objDialogResult starts as OK, so with confirmation switched
                                    // off, with CheckEditorForSave returning false, or with no
                                    // SAVE_THESE_CHANGES text, the replacement goes ahead without
                                    // a prompt.
                                    System.Windows.Forms.DialogResult objDialogResult = System.Windows.Forms.DialogResult.OK;

                                    bool bIsConfirmationNeeded = m_objIConfigMgr.GetMDIInfo().IsConfirmationNeeded;
                                    
                                    if (!bIsConfirmationNeeded.Equals(null) && m_objIConfigMgr.GetMDIInfo().IsConfirmationNeeded)
                                    {
                                        // Every path through the loop body ends in break, so only
                                        // the first window the Hashtable enumeration yields is
                                        // examined; Hashtable enumeration does not follow
                                        // insertion order.
                                        foreach (CustomWindow objOpenedWindow in m_objNameCreator.Values)
                                        {
                                            if (!m_objIDocumentMgr.CheckEditorForSave(objOpenedWindow.Controls[0]))
                                            {
                                                break;
                                            }

                                            string strDialogMsg = string.Empty;

                                            if (m_objRM != null)
                                            {
                                                strDialogMsg = m_objRM.GetString("SAVE_THESE_CHANGES");
                                            }

                                            if (string.IsNullOrEmpty(strDialogMsg))
                                            {
                                                break;
                                            }

                                            objDialogResult = MessageBox.Show(strDialogMsg, m_objIToolInfrastructure.GetToolName(), MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                                           
                                            break;                             
                                        }
                                    }

                                    if (objDialogResult.Equals(System.Windows.Forms.DialogResult.OK))
                                    {
                                        ArrayList objClosingWindows = new ArrayList();
	                              
                                        foreach (CustomWindow objOpenedWindow in m_objNameCreator.Values)
                                        {
                                            if (objOpenedWindow.Controls[0] is FormEditor)
                                            {
                                                // Only a window whose first control is a FormEditor
                                                // is saved, and SaveCustomWindow receives the OK
                                                // result.
                                                m_objIDocumentMgr.SaveCustomWindow(objOpenedWindow.Controls[0], objDialogResult);
                                            }

                                            objClosingWindows.Add(objOpenedWindow);
                                            break;
                                        }
                                            
                                        // The whole registry is emptied, not just the replaced
                                        // window's entry; when the window is closed afterwards,
                                        // objWindow_Closed finds no key to remove and
                                        // Hashtable.Remove ignores it.
                                        m_objNameCreator.Clear();

                                        foreach (CustomWindow objClosingWindow in objClosingWindows)
                                        {
                                            objClosingWindow.Close();
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        return true;
                                    }
                                }
                             }
                        }
                        // Hashtable.Add throws on a duplicate key. The suffix from
                        // MakeWindowNameValid keeps the text unique, and any exception here is
                        // caught below, logged, and leaves the result false.
                        m_objNameCreator.Add(objWindow.Text, objWindow);
                        bRet = true;
                    }
                    catch (Exception excp)
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, excp.Message, enmExceptionType.Error, excp.StackTrace);
                    }
                                      
                    // Tile, cascade and close-windows items are enabled once two or more windows
                    // are registered; objWindow_Closed disables them again below two, so the items
                    // follow the registry count.
                    if (m_objNameCreator.Count > 1 && m_objRM != null &&
                        !string.IsNullOrEmpty(m_objRM.GetString("TILE_VERTICALLY")) &&
                        !string.IsNullOrEmpty(m_objRM.GetString("TILE_HORIZONTALLY")) &&
                        !string.IsNullOrEmpty(m_objRM.GetString("CASCADE")) &&
                        !string.IsNullOrEmpty(m_objRM.GetString("CLOSE_WINDOWS")))
                    {
                        m_objIMenuMgr.EnableItem(m_objRM.GetString("TILE_VERTICALLY"));
                        m_objIMenuMgr.EnableItem(m_objRM.GetString("TILE_HORIZONTALLY"));
                        m_objIMenuMgr.EnableItem(m_objRM.GetString("CASCADE"));
                        m_objIMenuMgr.EnableItem(m_objRM.GetString("CLOSE_WINDOWS"));
                    }
                }

                // Runs whether or not the Window menu was found: if a toolbar item named by the
                // WINDOW string exists, the window's text is added to it as a dropdown entry.
                if (m_objRM != null && !string.IsNullOrEmpty(m_objRM.GetString("WINDOW")) &&
                    m_objIToolbarMgr.IsExist(m_objRM.GetString("WINDOW")))
	            {
                    // Add this window to the Window Toolbar dropdown
                    m_objIToolbarMgr.AddToolbarItem(m_objRM.GetString("WINDOW"), objWindow.Text, Constants.WINDOW_DROPDOWN_ITEM_IMAGE_NUMBER.ToString(), objWindow.Text, Constants.DEFAULT_TOOL_ITEM_TYPE, Constants.EMPTY_STRING, true, true, 4, new EventMap());
	            }
            }

            return bRet;
        }

        /// <summary>
        /// Assigns Events to be handle for MDI child.
        /// </summary>
        /// <param name="objWindow">MDI Child window for which event needs to be handled.</param>
        private void AssignEvents(CustomWindow objWindow)
        {
            // Only Closed is hooked; its handler removes the window from the registry and updates
            // the layout items.
            objWindow.Closed += new EventHandler(objWindow_Closed);
        }

        /// <summary>
        /// Revoke the Events which are performed on MDI child.
        /// </summary>
        /// <param name="sender">Source object which invoked the event.</param>
        /// <param name="e">EventArgs instance.</param>
        private void objWindow_Closed(object sender, EventArgs e)
        {
            // The entry is removed by the window's current Text, so it matches only when the text
            // has not changed since registration; otherwise the entry stays.
            if (sender != null && sender is CustomWindow)
            {
                CustomWindow objWindow = (CustomWindow)sender;
                m_objNameCreator.Remove(objWindow.Text);

                // Fewer than two registered windows disables the tile, cascade and close-windows
                // items, mirroring the two-or-more check in SetMainFrameMDIChild.
                if (m_objNameCreator.Count < 2 && m_objRM != null &&
                    !string.IsNullOrEmpty(m_objRM.GetString("TILE_VERTICALLY")) &&
                    !string.IsNullOrEmpty(m_objRM.GetString("TILE_HORIZONTALLY")) &&
                    !string.IsNullOrEmpty(m_objRM.GetString("CASCADE")) &&
                    !string.IsNullOrEmpty(m_objRM.GetString("CLOSE_WINDOWS")))
                {
                    m_objIMenuMgr.DisableItem(m_objRM.GetString("TILE_VERTICALLY"));
                    m_objIMenuMgr.DisableItem(m_objRM.GetString("TILE_HORIZONTALLY"));
                    m_objIMenuMgr.DisableItem(m_objRM.GetString("CASCADE"));
                    m_objIMenuMgr.DisableItem(m_objRM.GetString("CLOSE_WINDOWS"));
                }
            }
        }

        /// <summary>
        /// Event performed when MDIchild is activated.
        /// </summary>
        /// <param name="sender">Source object which invoked the event.</param>
        /// <param name="e">EventArgs instance.</param>
        private void objWindow_Activated(object sender, EventArgs e)
        {
        }
        /// <summary>
        ///  Removes the closed Window from the Window TreeView
        /// </summary>
        /// <param name="strWindowText">Name of that window that is closed.</param>
        public void RemoveFromTable(string strWindowText)
        {
            // Null-safe removal by window text for callers outside this class; Hashtable.Remove
            // ignores a missing key.
            if (m_objNameCreator != null && strWindowText != null)
            {
                m_objNameCreator.Remove(strWindowText);
            }
        }

        /// <summary>
        /// Makes the window name valid i.e., Window Name inserted must not exist on the Window
        /// </summary>
        /// <param name="strWindowName">Windpw Name which needs to be changed into valid name.</param>
        /// <param name="nWindowNum">Window number which needs to be appended after window name.</param>
        /// <returns></returns>
        private int MakeWindowNameValid(string strWindowName, int nWindowNum)
        {
            // Recursive search for the first free suffix. Called with 0, it returns 0 when the
            // plain name is not a key; otherwise it tries the name with suffix 1, 2 and so on and
            // returns the first number whose key is missing. Example: "Grid" and its suffix-1 form
            // taken, suffix-2 free: the call with 0 recurses to 1, which recurses to 2, which
            // returns 2. Recursion depth equals the number of taken names.
            int tempNum = 0;

            if (m_objNameCreator != null)
            {
                if (nWindowNum == 0)
                {
                    // The Hashtable indexer returns null for a missing key, and that null is what
                    // marks a name as free.
                    if (m_objNameCreator[strWindowName] != null)
                    {
                        tempNum = MakeWindowNameValid(strWindowName, ++nWindowNum);
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    System.Text.StringBuilder stbwindowName = new System.Text.StringBuilder(strWindowName);
                    stbwindowName.Append("[");
                    stbwindowName.Append(nWindowNum);
                    stbwindowName.Append(Constants.STRING_CLOSESQUAREBRACKET);

                    if (m_objNameCreator[stbwindowName.ToString()] != null)
                    {
                        tempNum = MakeWindowNameValid(strWindowName, ++nWindowNum);
                    }
                    else
                    {
                        return nWindowNum;
                    }
                }
            }
            return tempNum;
        }

        /// <summary>
        /// Fills the window as full client area.
        /// </summary>
        /// <param name="objWindow">Window which needs to be filled as full client area.</param>
        /// <returns>
        /// true - if full client area is filled successfully.
        /// false - otherwise.
        /// </returns>
        public bool FillActiveChildFormToClient(CustomWindow objWindow)
        {
            // Sizes the window to the client rectangle of the MdiClient, the control WinForms adds
            // to an MDI container to host its children; with no MdiClient among the controls the
            // bounds become Rectangle.Empty.
            bool bRet = false;

            if (objWindow != null)
            {
                Rectangle objRec = Rectangle.Empty;

                foreach (Control objControl in Controls)
                {
                    if (objControl is MdiClient)
                    {
                        objRec = objControl.ClientRectangle;
                    }
                }
                objWindow.Bounds = objRec;
            }

            return bRet;
        }

        #endregion MDI

        #region Default Handlers

        /// <summary>
        /// Delegates the Handler to Default Handler with menu item as a parameter.
        /// </summary>
        /// <param name="sender">Source object which invoked it.</param>
        /// <param name="e">EventArgs instance.</param>
        public void DefaultMenuHandler(Object sender, EventArgs e)
        {
            // Turns a clicked item into a MenuDetails whatever kind of menu item raised the click,
            // then calls DefaultHandler. Each sender type is read inside its own try block; a cast
            // or read failure is logged and _bSuccess stays false, so nothing is dispatched. A
            // null sender or an unmatched type is ignored the same way.
            int nMenuCode = -1;
            string _strMethodName = "DefaultMenuHandler";
            string strMenuName = Constants.EMPTY_STRING;
            bool _bSuccess = false;
            EventMap objMenuEvent = new EventMap();
            MenuDetails objMenuDetails = new MenuDetails();
            Image objImage = null;

            // Checked ahead of the ToolStripMenuItem branch, so a CustomMenuItem is read from its
            // own MenuCode, EventMap and Image rather than from a Tag; its name comes from
            // ToString.
            if (sender is CustomMenuItem)
            {
                try
                {
                    strMenuName = sender.ToString();
                    nMenuCode = ((CustomMenuItem)sender).MenuCode;
                    objMenuEvent = ((CustomMenuItem)sender).EventMap;
                    objImage = ((CustomMenuItem)sender).Image;
                    _bSuccess = true;
                }
                catch (Exception _obj2Ex)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, _strMethodName, _obj2Ex.Message, enmExceptionType.Error, _obj2Ex.StackTrace);
                }
            }
            else if (sender is MenuItem)
            {
                // Classic menu items must carry a MenuDetails in Tag; any other Tag content
                // throws, is logged, and stops the dispatch.
                try
                {
                    strMenuName = ((MenuDetails)((MenuItem)sender).Tag).MenuName;
                    nMenuCode = ((MenuDetails)((MenuItem)sender).Tag).MenuCode;
                    objMenuEvent = ((MenuDetails)((MenuItem)sender).Tag).MenuEventMap;
                    objImage = ((MenuDetails)((MenuItem)sender).Tag).MenuImage;
                    _bSuccess = true;
                }
                catch (Exception _obj2Ex)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, _strMethodName, _obj2Ex.Message, enmExceptionType.Error, _obj2Ex.StackTrace);
                }
            }
            else if (sender != null && sender.GetType().FullName == "System.Windows.Controls.MenuItem")
            {
                try
                {
                    // The WPF item is read in a method of its own: under Mono a method that names a
                    // WPF type cannot be compiled, and the WinForms menus would fail with it.
                    MenuDetails objWpfMenuDetails = GetWpfMenuItemDetails(sender);
                    strMenuName = objWpfMenuDetails.MenuName;
                    nMenuCode = objWpfMenuDetails.MenuCode;
                    objMenuEvent = objWpfMenuDetails.MenuEventMap;
                    objImage = objWpfMenuDetails.MenuImage;
                    _bSuccess = true;
                }
                catch (Exception _obj2Ex)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, _strMethodName, _obj2Ex.Message, enmExceptionType.Error, _obj2Ex.StackTrace);
                }
            }
            else if (sender is ToolStripMenuItem)
            {
                try
                {
                    strMenuName = ((MenuDetails)((ToolStripMenuItem)sender).Tag).MenuName;
                    nMenuCode = ((MenuDetails)((ToolStripMenuItem)sender).Tag).MenuCode;
                    objMenuEvent = ((MenuDetails)((ToolStripMenuItem)sender).Tag).MenuEventMap;
                    objImage = ((MenuDetails)((ToolStripMenuItem)sender).Tag).MenuImage;
                    _bSuccess = true;
                }
                catch (Exception _obj2Ex)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, _strMethodName, _obj2Ex.Message, enmExceptionType.Error, _obj2Ex.StackTrace);
                }
            }
            else if (sender is string)
            {
                // Any string sender, whatever it holds, is dispatched as Open with MENU_CODE_OPEN;
                // the text is not copied into MenuDetails, though DefaultHandler still receives
                // the string as sender.
                try
                {
                    strMenuName = "Open";
                    nMenuCode = Constants.MENU_CODE_OPEN;
                    _bSuccess = true;
                }
                catch (Exception ex)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, _strMethodName, ex, enmExceptionType.Error, ex.StackTrace);
                }
            }

            if (_bSuccess)
            {
                // Removes every Constants.MENU_SEPARATOR_KEY from the name; UpdateViewMenuItems
                // and ViewWindowToolItemClick strip item texts the same way before comparing, so
                // names built here match theirs.
                strMenuName = strMenuName.Replace(Constants.MENU_SEPARATOR_KEY, Constants.EMPTY_STRING);
                objMenuDetails.MenuName = strMenuName;
                objMenuDetails.MenuCode = nMenuCode;
                objMenuDetails.MenuEventMap = objMenuEvent;
                objMenuDetails.MenuImage = objImage;

                DefaultHandler(sender, objMenuDetails);
            }
        }
        
        /// <summary>
        /// MenuDetails carried in the Tag of a WPF menu item.
        /// </summary>
        private static MenuDetails GetWpfMenuItemDetails(object sender)
        {
            // A Tag of any other type makes this cast throw; the exception returns to the try
            // block in DefaultMenuHandler, which logs it.
            return (MenuDetails)((System.Windows.Controls.MenuItem)sender).Tag;
        }

        /// <summary>
        /// Delegates the Handler to Default Handler with toolbar item as a parameter
        /// </summary>
        /// <param name="sender">Source object which invoked it.</param>
        /// <param name="e">EventArgs instance.</param>
        public void DefaultToolbarHandler(Object sender, EventArgs e)
        {
            // Toolbar counterpart of DefaultMenuHandler: the code is parsed from the item's Tag
            // text. Unlike the menu path, the result is always dispatched, so a sender type
            // matched by no branch still reaches DefaultHandler with code -1, an empty EventMap
            // and no image.
            int nToolCode = -1;
            string strMethodName = "DefaultToolHandler";
            EventMap objToolEvent;
            objToolEvent = new EventMap();
            MenuDetails objMenuDetails = new MenuDetails();
            Image objImage = null;

            if (sender is CustomMenuItem)
            {
                try
                {
                    // A Tag that is not an integer string, or a null Tag, is logged as Critical
                    // and leaves the code at -1; EventMap and Image are still read below.
                    nToolCode = System.Convert.ToInt32(
                        ((CustomMenuItem)sender).Tag.ToString());
                }
                catch (Exception excp)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, excp.Message, enmExceptionType.Critical, excp.StackTrace);
                }
                objToolEvent = ((CustomMenuItem)sender).EventMap;
                objImage = ((CustomMenuItem)sender).Image;
            }
            else if (sender is CustomToolbarItem)
            {
                try
                {
                    nToolCode = System.Convert.ToInt32(
                        ((CustomToolbarItem)sender).Tag.ToString());
                }
                catch (Exception excp)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, excp.Message, enmExceptionType.Critical, excp.StackTrace);
                }
                objToolEvent = ((CustomToolbarItem)sender).EventMap;
                objImage = ((CustomToolbarItem)sender).Image;
            }
            else if (sender is ToolStripSplitButton)
            {
                try
                {
                    nToolCode = System.Convert.ToInt32(
                        ((ToolStripSplitButton)sender).Tag.ToString());
                }
                catch (Exception excp)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, excp.Message, enmExceptionType.Critical, excp.StackTrace);
                }
                // Split buttons have no EventMap, so the fresh EventMap created at the top is sent
                // with its default values.
                objImage = ((ToolStripSplitButton)sender).Image;
            }

            string strToolName = Constants.EMPTY_STRING;
            // The name is the item's ToString text with separator keys removed, as in
            // DefaultMenuHandler.
            strToolName = sender.ToString() ?? Constants.EMPTY_STRING;
            strToolName = strToolName.Replace(Constants.MENU_SEPARATOR_KEY, Constants.EMPTY_STRING);
            objMenuDetails.MenuName = strToolName;
            objMenuDetails.MenuCode = nToolCode;
            objMenuDetails.MenuEventMap = objToolEvent;
            objMenuDetails.MenuImage = objImage;

            DefaultHandler(sender, objMenuDetails);
        }
        
        /// <summary>
        /// Method that handles the UI operations for menu item.
        /// </summary>
        /// <param name="sender">Source object which invoked the event.</param>
        /// <param name="objMenuDetails">MenuDetails class instance containing information about the menu item.</param>
        public void DefaultHandler(object sender, MenuDetails objMenuDetails)
        {
            // Central menu dispatcher. Most cases follow one pattern: an optional Begin event lets
            // listeners set Cancel; then the wait cursor is shown, the active user is read if the
            // user manager is in use, the args are stored as the memory manager's event context,
            // the main event is raised and the arrow cursor returns. Dynamic-range codes go to the
            // active view; other unknown codes go to plugin events or the plugin's own menu
            // handler.
            string strMethod = "DefaultHandler";
            string strSelectedEntityUserID = null;
            IToolEventMgr objIToolEventMgr = m_objIToolInfrastructure.GetIToolEventMgr();
            EntityEventArgs objEntityEventArgs = new EntityEventArgs();
            IView objCurrentView = null;

            // Cases with a Begin event reuse the same EntityEventArgs for the main event unless
            // they swap in the selection context, so values set for the Begin step, such as
            // EntityOnEvent, travel into the main event.
            switch (objMenuDetails.MenuCode)
            {
                case Constants.MENU_CODE_NEW:
                {
                    objEntityEventArgs.EventName = "CreateNewFileBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_CREATENEWFILE_EVENT_CODE_BEGIN;
                    // The active project is attached so Begin listeners can judge the request; it
                    // stays on these args for the CreateNewFile event as well.
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    // A listener that sets Cancel ends the command here, before the cursor
                    // changes, so no CreateNewFile event is raised.
                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }
                    
                    Cursor = Cursors.WaitCursor;

                    // The user id stays null when there is no user manager or it reports that it
                    // is not in use.
                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }
                    
                    objEntityEventArgs.UserId = strSelectedEntityUserID;
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_NEW;
                    objEntityEventArgs.EventName = "CreateNewFile";

                    // The args are stored before raising, so handlers reading the memory manager's
                    // event context during RaiseEvent see these values.
                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;
                    break;
                }

                case Constants.MENU_CODE_OPEN:
                {
                    objEntityEventArgs.EventName = "OpenFileBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_OPENFILE_EVENT_CODE_BEGIN;
                    // Open repeats the New pattern: active project on the Begin args, cancel
                    // check, then the OpenFile event on the same args object.
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_OPEN;
                    objEntityEventArgs.EventName = "OpenFile";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);                
                    
                    Cursor = Cursors.Arrow;
                    break;
                }

                case Constants.MENU_CODE_CLOSE:
                {
                    objEntityEventArgs.EventName = "CloseFileBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_CLOSEFILE_EVENT_CODE_BEGIN;
                    // Close follows the same Begin, cancel and main-event sequence, so the
                    // CloseFile event still carries the active project.
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }


                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_CLOSE;
                    objEntityEventArgs.EventName = "CloseFile";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;
                    break;
                }

                case Constants.MENU_CODE_SAVE:
                {
                    objEntityEventArgs.EventName = "SaveFileBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_SAVEFILE_EVENT_CODE_BEGIN;
                    // Save follows the same sequence; the SaveFile event keeps the active project
                    // attached by the Begin step.
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }


                   Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_SAVE;
                    objEntityEventArgs.EventName = "SaveFile";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;
                    break;
                }

                case Constants.MENU_CODE_SAVEAS:
                {
                    objEntityEventArgs.EventName = "SaveAsFileBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_SAVEASFILE_EVENT_CODE_BEGIN;
                    // Save As follows the same sequence with its own Begin and main codes.
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }


                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_SAVEAS;
                    objEntityEventArgs.EventName = "SaveAsFile";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_PRINT:
                {
                    // Print, Print Preview and Page Setup raise no Begin event, so listeners
                    // cannot cancel them here.
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }
                    // When a selection context exists, that same object is used and its EventCode,
                    // EventName and UserId are overwritten, so the memory manager's select context
                    // afterwards carries the Print values; without a selection the fresh args are
                    // sent.
                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();
                    if (objSelectView != null)
                    {
                        objEntityEventArgs = objSelectView;
                    }
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_PRINT;
                    objEntityEventArgs.EventName = "Print";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;
                    break;
                }

                case Constants.MENU_CODE_PRINTPREVIEW:
                {
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    // Same shared-object rule as Print: the selection context itself is modified
                    // before raising.
                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();
                    if (objSelectView != null)
                    {
                        objEntityEventArgs = objSelectView;
                    }

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_PRINTPREVIEW;
                    objEntityEventArgs.EventName = "PrintPreview";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;
                    break;
                }
                    
                case Constants.MENU_CODE_PAGESETUP:
                {
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();
                    if (objSelectView != null)
                    {
                        objEntityEventArgs = objSelectView;
                    }
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_PAGESETUP;
                    objEntityEventArgs.EventName = "PageSetup";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;
                    break;
                }

                // Log On has no Begin step, so no listener can cancel it through the args.
                case Constants.MENU_CODE_LOGON:
                {				
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_LOGON;
                    objEntityEventArgs.EventName = "LogOn";

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_LOGOFF:
                {
                    // Log Off checks a Begin event carrying the active project before the LogOff
                    // event is raised on the same args.
                    objEntityEventArgs.EventName = "LogOffBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_LOGOFF_EVENT_CODE_BEGIN;
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_LOGOFF;
                    objEntityEventArgs.EventName = "LogOff";

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_UNDO:
                {
                    // Unlike most Begin events, UndoBegin is raised with this form as sender and
                    // carries no active project.
                    objEntityEventArgs.EventCode = Constants.PROJECT_UNDO_EVENT_CODE_BEGIN;
                    objEntityEventArgs.EventName = "UndoBegin";

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    // The Undo event itself uses the active view's own context, replacing the
                    // Begin args; with no active view, or a view that returns no context, the
                    // Begin event has gone out but no Undo event follows.
                    objCurrentView = m_objIDocumentMgr.GetActiveWindow();

                    if (objCurrentView != null)
                    {
                        objEntityEventArgs = objCurrentView.GetContext();

                        if (objEntityEventArgs != null)
                        {
                            objEntityEventArgs.EventCode = Constants.MENU_CODE_UNDO;
                            objEntityEventArgs.EventName = "Undo";
                            objEntityEventArgs.UserId = strSelectedEntityUserID;

                            m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                            objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                        }
                    }

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_REDO:
                {
                    // Redo mirrors Undo: a Begin event with this form as sender, then the active
                    // view's context as the Redo args.
                    objEntityEventArgs.EventCode = Constants.PROJECT_REDO_EVENT_CODE_BEGIN;
                    objEntityEventArgs.EventName = "RedoBegin";

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }
                    
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    objCurrentView = m_objIDocumentMgr.GetActiveWindow();

                    if (objCurrentView != null)
                    {
                        objEntityEventArgs = objCurrentView.GetContext();

                        if (objEntityEventArgs != null)
                        {
                            objEntityEventArgs.EventCode = Constants.MENU_CODE_REDO;
                            objEntityEventArgs.EventName = "Redo";
                            objEntityEventArgs.UserId = strSelectedEntityUserID;

                            m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                            objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                        }
                        
                    }

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_CUT:
                {
                    // Cut checks a Begin event with the active project, then raises Cut only when
                    // a selection context exists; that context object itself receives the Cut
                    // code, name and user id.
                    objEntityEventArgs.EventName = "CutBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_CUT_EVENT_CODE_BEGIN;
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }
                    
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();

                    if (objSelectView != null)
                    {
                        objEntityEventArgs = objSelectView;
                        objEntityEventArgs.EventCode = Constants.MENU_CODE_CUT;
                        objEntityEventArgs.EventName = "Cut";
                        objEntityEventArgs.UserId = strSelectedEntityUserID;
                        m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                        objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    }

                    Cursor = Cursors.Arrow;
                    break;
                }

                case Constants.MENU_CODE_COPY:
                {
                    // Copy follows the Cut pattern with its own codes.
                    objEntityEventArgs.EventName = "CopyBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_COPY_EVENT_CODE_BEGIN;
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();

                    if (objSelectView != null)
                    {
                        objEntityEventArgs = objSelectView;
                        objEntityEventArgs.EventCode = Constants.MENU_CODE_COPY;
                        objEntityEventArgs.EventName = "Copy";
                        objEntityEventArgs.UserId = strSelectedEntityUserID;
                        m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                        objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    }

                    Cursor = Cursors.Arrow;
                    break;
                }

                case Constants.MENU_CODE_PASTE:
                {
                    // Paste follows the Cut pattern with its own codes.
                    objEntityEventArgs.EventName = "PasteBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_PASTE_EVENT_CODE_BEGIN;
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }


                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();

                    if (objSelectView != null)
                    {
                        objEntityEventArgs = objSelectView;
                        objEntityEventArgs.EventCode = Constants.MENU_CODE_PASTE;
                        objEntityEventArgs.EventName = "Paste";
                        objEntityEventArgs.UserId = strSelectedEntityUserID;

                        m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                        objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    }

                    Cursor = Cursors.Arrow;
                    break;
                }
                case Constants.MENU_CODE_PASTESPECIAL:
                {
                    // Paste Special reuses the PasteBegin name and the Paste begin code, so a
                    // Begin listener cannot tell it from Paste; only the main event carries
                    // MENU_CODE_PASTESPECIAL.
                    objEntityEventArgs.EventName = "PasteBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_PASTE_EVENT_CODE_BEGIN;
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }
                    
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();

                    if (objSelectView != null)
                    {
                        objEntityEventArgs = objSelectView;
                        objEntityEventArgs.EventCode = Constants.MENU_CODE_PASTESPECIAL;
                        objEntityEventArgs.EventName = "PasteSpecial";
                        objEntityEventArgs.UserId = strSelectedEntityUserID;

                        m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                        objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    }

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_DELETE:
                {
                    // The selection is read before the Begin event so DeleteBegin carries the
                    // selected entities in EntitiesOnEvent, next to the active project, while
                    // listeners decide on Cancel.
                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();

                    objEntityEventArgs.EventName = "DeleteBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_DELETE_EVENT_CODE_BEGIN;
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();  
                    objEntityEventArgs.EntitiesOnEvent = (objSelectView != null) ? objSelectView.EntitiesOnEvent : null;

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    // With no selection the Begin event has run but no Delete event is raised.
                    if (objSelectView != null)
                    {
                        objEntityEventArgs = objSelectView;
                        objEntityEventArgs.EventCode = Constants.MENU_CODE_DELETE;
                        objEntityEventArgs.EventName = "Delete";
                        objEntityEventArgs.UserId = strSelectedEntityUserID;
                        m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                        objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    }

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_RENAME:
                {
                    // Rename has no Begin step and goes out only with a selection context, which
                    // is modified in place.
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();

                    if (objSelectView != null)
                    {
                        objEntityEventArgs = objSelectView;
                        objEntityEventArgs.EventCode = Constants.MENU_CODE_RENAME;
                        objEntityEventArgs.EventName = "Rename";
                        objEntityEventArgs.UserId = strSelectedEntityUserID;
                        m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                        objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    }

                    Cursor = Cursors.Arrow;

                    break;
                }
                
                case Constants.MENU_CODE_ADDCHILD:
                {
                    // Add Child checks a Begin event, then sends the selection context with an
                    // entity type taken from the menu text.
                    objEntityEventArgs.EventName = "AddChildBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_ADDCHILD_EVENT_CODE_BEGIN;
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();
                    
                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }
                    
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();

                    if (objSelectView != null)
                    {
                        objEntityEventArgs = objSelectView;
                        objEntityEventArgs.EventCode = Constants.MENU_CODE_ADDCHILD;
                        objEntityEventArgs.EventName = "AddChild";
                        objEntityEventArgs.UserId = strSelectedEntityUserID;
                        // EntityType is the menu name after the localized ADD word and one more
                        // character. Example: ADD "Add" and menu name "Add Valve" give
                        // Substring(4, 5), which is "Valve". A menu name shorter than the ADD word
                        // plus one character makes Substring throw, uncaught here.
                        objEntityEventArgs.EntityType = objMenuDetails.MenuName.Substring(m_objRM.GetString("ADD").Length + 1, objMenuDetails.MenuName.Length - (m_objRM.GetString("ADD").Length + 1));
                        m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                        objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    }

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_FIND:
                {
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    // Find and Replace send fresh args with no selection; EventHandler routes both
                    // codes to FindReplace, which inspects the active view itself.
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_FIND;
                    objEntityEventArgs.EventName = "Find";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_REPLACE:
                {
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_REPLACE;
                    objEntityEventArgs.EventName = "Replace";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_SELECTALL:
                {
                    Cursor = Cursors.WaitCursor;

                    // Select All sends neither a user id nor a selection; EventHandler calls
                    // SelectAll, which acts on the active view.
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_SELECTALL;
                    objEntityEventArgs.EventName = "SelectAll";

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;
                    
                    break;
                }
                
                case Constants.MENU_CODE_NAVIGATE:
                {
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();

                    if (objSelectView != null)
                    {
                        // Navigate goes out only with a selection; EventHandler hands it to
                        // Navigate, which opens an editor for the selected entity.
                        objEntityEventArgs = objSelectView;
                        objEntityEventArgs.EventCode = Constants.MENU_CODE_NAVIGATE;
                        objEntityEventArgs.EventName = "Navigate";
                        m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                        objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    }

                    Cursor = Cursors.Arrow;
                    break;
                }
                
                case Constants.MENU_CODE_PROPERTIES:
                {
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }
                    
                    // Properties go out only with a selection; EventHandler routes them to
                    // ShowProperties.
                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();

                    if (objSelectView != null)
                    {
                        objEntityEventArgs.UserId = strSelectedEntityUserID;
                        objEntityEventArgs = objSelectView;
                        objEntityEventArgs.EventCode = Constants.MENU_CODE_PROPERTIES;
                        objEntityEventArgs.EventName= "ShowProperties";
                        m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                        objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    }

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_CONFIGUREUSERSANDROLES:
                {
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    // Configure Users and Roles sends fresh args with only the code, name and user
                    // id filled in.
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_CONFIGUREUSERSANDROLES;
                    objEntityEventArgs.EventName = "ConfigureUsersAndRoles";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;
                
                    break;
                }

                case Constants.MENU_CODE_CHANGEPASSWORD:
                {
                    Cursor = Cursors.WaitCursor;

                    objCurrentView = m_objIDocumentMgr.GetActiveWindow();
                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    // Change Password sends fresh args with only the code, name and user id filled
                    // in.
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_CHANGEPASSWORD;
                    objEntityEventArgs.EventName = "ChangePassword";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;
                    break;
                }
                
                case Constants.MENU_CODE_LOCATE:
                {
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }
                    
                    EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();

                    if (objSelectView != null)
                    {
                        // Locate sends the selection context in place; EventHandler routes it to
                        // Locate, which asks every open view to find the entities.
                        objEntityEventArgs = objSelectView;
                        objEntityEventArgs.EventCode = Constants.MENU_CODE_LOCATE;
                        objEntityEventArgs.EventName = "Locate";
                        objEntityEventArgs.UserId = strSelectedEntityUserID;
                        m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                        objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    }

                    Cursor = Cursors.Arrow;
                    break;
                }
                
                case Constants.MENU_CODE_TILEVERTICALLY:
                {
                    Cursor = Cursors.WaitCursor;

                    // Tile and cascade codes only raise events here; EventHandler calls LayoutMdi
                    // through TileVertically, TileHorizontally and Cascade, each of which raises
                    // its own Completed event.
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_TILEVERTICALLY;
                    objEntityEventArgs.EventName = "TileVertically";
                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_TILEHORIZONTALLY:
                {
                    Cursor = Cursors.WaitCursor;

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_TILEHORIZONTALLY;
                    objEntityEventArgs.EventName = "TileHorizontally";
                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_CLOSEWINDOWS:
                {
                    objEntityEventArgs.EventName = "CloseWindowsBegin";
                    objEntityEventArgs.EventCode = Constants.PROJECT_CLOSEWINDOWS_EVENT_CODE_BEGIN;
                    // CloseWindowsBegin is raised with the original sender through the event
                    // manager fetched from the infrastructure, and the CloseWindows event reuses
                    // the same args.
                    m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(sender, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }

                    Cursor = Cursors.WaitCursor;

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_CLOSEWINDOWS;
                    objEntityEventArgs.EventName = "CloseWindows";
                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_CASCADE:
                {
                    Cursor = Cursors.WaitCursor;

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_CASCADE;
                    objEntityEventArgs.EventName = "Cascade";
                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_ABOUT:
                {
                    Cursor = Cursors.WaitCursor;

                    // About and Help are routed back by EventHandler to ShowAbout and ShowHelp.
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_ABOUT;
                    objEntityEventArgs.EventName = "ShowAboutInfo";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;
                    break;
                }

                case Constants.MENU_CODE_HELP:
                {
                    Cursor = Cursors.WaitCursor;

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_HELP;
                    objEntityEventArgs.EventName = "ShowHelp";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;

                    break;
                }

                case Constants.MENU_CODE_EXIT:
                {
                    Cursor = Cursors.WaitCursor;

                    // The frame does not close itself here; only the Exit event is raised.
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_EXIT;
                    objEntityEventArgs.EventName = "Exit";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;

                    break;
                }
                
                case Constants.MENU_CODE_DETAILSWINDOW:
                {
                    // Stores empty args as the event context, then treats the sender as a Window
                    // dropdown item; ViewWindowToolItemClick casts it to ToolStripDropDownItem,
                    // which throws for any other sender type.
                    m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                    ViewWindowToolItemClick(sender, new EventArgs());
                    break;
                }
                case Constants.MENU_CODE_REPORTS:
                {
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    // Reports and Generate Machine Information are raised without updating the
                    // event context, so the memory manager keeps whatever context was stored last.
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_REPORTS;
                    objEntityEventArgs.EventName = "Reports";
                    objEntityEventArgs.UserId = strSelectedEntityUserID;

                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;
                    break;
                }
                
                case Constants.MENU_CODE_GENERATEMACHINEINFORMATION:
                {
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }
                    
                    objEntityEventArgs.EventCode = Constants.MENU_CODE_GENERATEMACHINEINFORMATION;
                    objEntityEventArgs.EventName = "GenerateMachineInformation";

                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);

                    Cursor = Cursors.Arrow;
                    break;
                }
                
                case Constants.MENU_CODE_INSTALLLICENSE:
                {
                    objEntityEventArgs.EventName = "InstallLicenseBegin";
                    // The licence commands check a Begin event with the active project, then raise
                    // a different code, MENU_CODE_INSTALLLICENSE_MODEL, on the same args, so the
                    // active project stays attached.
                    objEntityEventArgs.EventCode = Constants.INSTALL_LICENSE_EVENT_CODE_BEGIN;
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();
                    
                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }
                    
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_INSTALLLICENSE_MODEL;
                    objEntityEventArgs.EventName = "InstallLicense";

                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;
                    break;
                }

                case Constants.MENU_CODE_TERMINATELICENSE:
                {
                    objEntityEventArgs.EventName = "TerminateLicenseBegin";
                    // Terminate Licence follows the install sequence and raises
                    // MENU_CODE_TERMINATELICENSE_MODEL on the same args.
                    objEntityEventArgs.EventCode = Constants.TERMINATE_LICENSE_EVENT_CODE_BEGIN;
                    objEntityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                    // Go back to calling event and then stop if there is an error.
                    m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                    if (objEntityEventArgs.Cancel)
                    {
                        return;
                    }
                    
                    Cursor = Cursors.WaitCursor;

                    if (m_objIUserMgr != null)
                    {
                        bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                        if (bUserMgrInUse)
                        {
                            strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                        }
                    }

                    objEntityEventArgs.EventCode = Constants.MENU_CODE_TERMINATELICENSE_MODEL;
                    objEntityEventArgs.EventName = "TerminateLicense";

                    objIToolEventMgr.RaiseEvent(this, objEntityEventArgs);
                    
                    Cursor = Cursors.Arrow;
                    break;
                }

                // This code is accepted and ignored, so it never reaches the plugin fallback in
                // the default branch.
                case 221:
                {
                    break;
                }

                default:
                {
                    // Codes inside the dynamic menu range go to the active view's
                    // HandleContextMenuItem together with the original sender; with no active view
                    // they are dropped.
                    if (objMenuDetails.MenuCode >= Constants.DYNAMIC_MENU_MIN_VALUE
                        && objMenuDetails.MenuCode <= Constants.DYNAMIC_MENU_MAX_VALUE)
                    {
                        IView objView = m_objIDocumentMgr.GetActiveWindow();

                        if (objView != null)
                        {
                            objView.HandleContextMenuItem(sender, objMenuDetails);
                        }
                    }
                    else
                    {
                        bool bHandled = false;
                        Cursor = Cursors.WaitCursor;

                        // Items whose EventMap asks for an event are first offered to plugin event
                        // handlers on the affected entity; the selection context is used only when
                        // a user manager exists.
                        if (objMenuDetails.MenuEventMap.RaiseEvent)
                        {
                            if (m_objIUserMgr != null)
                            {
                                bool bUserMgrInUse = m_objIUserMgr.IsInUse();

                                if (bUserMgrInUse)
                                {
                                    strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
                                }

                                EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();


                                if (objSelectView != null)
                                {
                                    objEntityEventArgs = objSelectView;
                                    objEntityEventArgs.UserId = strSelectedEntityUserID;
                                }
                            }

                            // The code comes from the EventMap; the name is resolved by the entity
                            // manager from the entity type code and the map's event name, and
                            // falls back to the raw map name if that lookup throws.
                            objEntityEventArgs.EventCode = objMenuDetails.MenuEventMap.EventCode;


                            try
                            {
                                objEntityEventArgs.EventName = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr().GetEventName(objMenuDetails.MenuEventMap.EntityTypeCode, objMenuDetails.MenuEventMap.EventName);
                            }
                            catch (Exception excp)
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Problem loading Event: " + excp.ToString(), enmExceptionType.Error, Constants.EMPTY_STRING);
                                objEntityEventArgs.EventName = objMenuDetails.MenuEventMap.EventName;
                            }

                            m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
                            // bHandled is true only when at least one plugin delegate ran without
                            // throwing.
                            bHandled = PluginEventHandlers(objEntityEventArgs);
                        }

                        // Fallback to the plugin's own menu handler. Toolbar items and split
                        // buttons are wrapped in a new CustomMenuItem carrying their Name and Tag,
                        // with Name as its text, so the plugin always receives a CustomMenuItem;
                        // other sender types get no call.
                        if (!bHandled)
                        {
                            IPlugin objIPlugin = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin();

                            if (sender is CustomMenuItem)
                            {
                                objIPlugin.MenuEventHandler(sender, new EventArgs()); 
                            }
                            else if (sender is CustomToolbarItem)
                            {   
                                CustomMenuItem objItem = new CustomMenuItem();
                                objItem.Name = ((CustomToolbarItem)sender).Name;
                                objItem.Tag = ((CustomToolbarItem)sender).Tag;
                                objItem.Text = ((CustomToolbarItem)sender).Name;
                                
                                objIPlugin.MenuEventHandler(objItem, new EventArgs()); 
                            }
                            else if (sender is ToolStripSplitButton)
                            {   
                                CustomMenuItem objItem = new CustomMenuItem();
                                objItem.Name = ((ToolStripSplitButton)sender).Name;
                                objItem.Tag = ((ToolStripSplitButton)sender).Tag;
                                objItem.Text = ((ToolStripSplitButton)sender).Name;
                                
                                objIPlugin.MenuEventHandler(objItem, new EventArgs()); 
                            }
                            
                        }

                        Cursor = Cursors.Arrow;
                    }

                    break;
                }
            }

		}
		
		/// <summary>
	    /// Called when a plugin event is raised.
	    /// </summary>
        public void RaisePluginEvent(Event objEvent)
	    {
	    	// Runs a plugin event from its Event object rather than a menu item: context building
	    	// matches the default branch of DefaultHandler, but the name is Event.Name as given,
	    	// the user id starts as an empty string, and the handled result is discarded.
	    	EntityEventArgs objEntityEventArgs = new EntityEventArgs();
	    	string strSelectedEntityUserID = Constants.EMPTY_STRING;
	    	
	    	if (objEvent != null)
	    	{	    		
		        if (m_objIUserMgr != null)
		        {
		            bool bUserMgrInUse = m_objIUserMgr.IsInUse();
		
		            if (bUserMgrInUse)
		            {
		                strSelectedEntityUserID = m_objIUserMgr.GetActiveUser();
		            }
		
		            // The selection context is consulted only when a user manager exists;
		            // otherwise the fresh args are sent.
		            EntityEventArgs objSelectView = m_objIMemoryMgr.GetSelectContext();
		
		            if (objSelectView != null)
		            {
		                objEntityEventArgs = objSelectView;
		                objEntityEventArgs.UserId = strSelectedEntityUserID;
		            }
		        }
		        
	    		objEntityEventArgs.EventCode = objEvent.EventCode;
	    		objEntityEventArgs.EventName = objEvent.Name;
	    		
		        m_objIMemoryMgr.SetEventContext(objEntityEventArgs);
		        PluginEventHandlers(objEntityEventArgs);
	    	}
	    }

		#region Global
		/// <summary>
		/// Event Handler for Undo.
		/// </summary>
		/// <param name="sender">Source object on which the event is going to be performed.</param>
		/// <param name="args">Event Arguments.</param>
        private void Undo(object sender, EntityEventArgs args)
        {
            // Reached through EventHandler for MENU_CODE_UNDO after DefaultHandler has raised the
            // Undo event. Passes the code and name to the active view as a context-menu command,
            // then raises UndoCompleted with the same user id, even when no view was active.
            if (args != null)
            {
                MenuDetails objMenuDetails;
                objMenuDetails = new MenuDetails();
                objMenuDetails.MenuCode = args.EventCode;
                objMenuDetails.MenuName = args.EventName;

                IView objView = m_objIDocumentMgr.GetActiveWindow();

                if (objView != null)
                {
                    objView.HandleContextMenuItem(sender, objMenuDetails);
                }

                EntityEventArgs objEventArgs = new EntityEventArgs();
                objEventArgs.EventCode = Constants.PROJECT_UNDO_EVENT_CODE_COMPLETED;
                objEventArgs.EventName = "UndoCompleted";
                objEventArgs.UserId = args.UserId;

                m_objIToolEventMgr.RaiseEvent(this, objEventArgs);
            }
        }

		/// <summary>
		/// Event Handler for Redo.
		/// </summary>
		/// <param name="sender">Source on which event is going to be performed.</param>
		/// <param name="args">Event Handler.</param>
        private void Redo(object sender, EntityEventArgs args)
        {
            // Same sequence as Undo, ending with RedoCompleted.
            if (args != null)
            {
                MenuDetails objMenuDetails;
                objMenuDetails = new MenuDetails();
                objMenuDetails.MenuCode = args.EventCode;
                objMenuDetails.MenuName = args.EventName;

                IView objView = m_objIDocumentMgr.GetActiveWindow();

                if (objView != null)
                {
                    objView.HandleContextMenuItem(sender, objMenuDetails);
                }

                EntityEventArgs objEventArgs = new EntityEventArgs();
                objEventArgs.EventCode = Constants.PROJECT_REDO_EVENT_CODE_COMPLETED;
                objEventArgs.EventName = "RedoCompleted";
                objEventArgs.UserId = args.UserId;
                m_objIToolEventMgr.RaiseEvent(this, objEventArgs);
            }
        }
		#endregion Global
		
		#region Plugin Events

        /// <summary>
        /// Routes the event to the appropriate event handlers.
        /// </summary>
        /// <param name="args">Event Arguments.</param>
        private bool PluginEventHandlers(EntityEventArgs args)
        {
            // Finds the plugin event for args.EventCode on the affected entity and invokes each
            // delegate of its invocation list separately, so one throwing handler is logged and
            // the rest still run. Returns true when any delegate completed. Example: three
            // delegates where the second throws: two run, one is logged, result true.
            bool bRet = false;
            string strMethodName = "PluginEventHandlers";

            if (args.MultipleSelection)
            {
                if (args.EntitiesOnEvent != null)
                {
                    int nCount = args.EntitiesOnEvent.Count;
                    Entity objEntityOnEvent = null;

                    // Every non-null selected entity is loaded through the project manager, but
                    // only the last non-null one decides which event collection is searched;
                    // LoadEntity receives a local variable, so the collection's own elements are
                    // not replaced.
                    for (int nIndex = 0; nIndex < nCount; nIndex++)
                    {
                        if (args.EntitiesOnEvent[nIndex] != null)
                        {
                            objEntityOnEvent = args.EntitiesOnEvent[nIndex];
                            m_objIProjectMgr.LoadEntity(ref objEntityOnEvent);
                        }
                    }

                    if (objEntityOnEvent != null)
                    {
                        Event objEvent = objEntityOnEvent.PluginEventCollection.GetEvent(args.EventCode);

                        if (objEvent != null && objEvent.TFEvent != null)
                        {
                            // Supporting multicast to delegates
                            Delegate[] parrDelegate = objEvent.TFEvent.GetInvocationList();

                            foreach (Delegate objDelegate in parrDelegate)
                            {
                                TFEvent objTFEvent = (TFEvent)objDelegate;

                                try
                                {
                                    objTFEvent(null, args);
                                    bRet = true;
                                }
                                catch (Exception excp)
                                {
                                    // Failures in the multi-selection path are logged through the
                                    // infrastructure's exception manager with the event name in
                                    // the message; the single-entity path uses the cached manager.
                                    m_objIToolInfrastructure.GetIExceptionMgr().HandleInfo(m_strFileName, strMethodName,
                                                                           "Exception found in Raise Event of" + args.EventName,
                                                                           enmExceptionType.Error, excp.Message +
                                                                           "\n Stack Trace:" + excp.StackTrace);
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                if (args.EntityOnEvent != null)
                {
                    // EntityOnEvent is passed by ref, so the entity returned by LoadEntity
                    // replaces the one held by args, and the handlers see the loaded entity.
                    m_objIProjectMgr.LoadEntity(ref args.EntityOnEvent);
                    Event objEvent = args.EntityOnEvent.PluginEventCollection.GetEvent(args.EventCode);

                    if (objEvent != null && objEvent.TFEvent != null)
                    {
                        // Supporting multicast to delegates
                        Delegate[] parrDelegate = objEvent.TFEvent.GetInvocationList();

                        foreach (Delegate objDelegate in parrDelegate)
                        {
                            TFEvent objTFEvent = (TFEvent)objDelegate;

                            try
                            {
                                objTFEvent(null, args);
                                bRet = true;
                            }
                            catch (Exception excp)
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, excp.Message, enmExceptionType.Error, excp.StackTrace);
                            }
                        }
                    }
                }
            }

            return bRet;
        }

		#endregion Plugin Events
		
		#region Others
		
		/// <summary>
		/// Selects all the text in the current window.
		/// </summary>
		/// <returns>
		/// true - if select all is performed on current window sucessfully.
		/// false - otherwise.
		/// </returns>
		public bool SelectAll()
		{
            // True only when an active view exists to receive SelectAll.
            bool bRet = false;
            IView objView = m_objIDocumentMgr.GetActiveWindow();
            if (objView != null)
            {
                objView.SelectAll();
                bRet = true;
            }

            return bRet;
		}

		/// <summary>
		/// Shows the properties of any entity.
		/// </summary>
		/// <param name="sender">Source object which invoked this method.</param>
		/// <param name="args">EntityEventArgs with current entity instance..</param>
		/// <returns>
		/// true - if properties is shown successfully,
		/// false - otherwise.
		/// </returns>
		public bool ShowProperties(object sender, EntityEventArgs args)
		{
            // Opens the property editor for one entity: a single selection, or a multi-selection
            // of exactly one. Other counts return false, and a multi-selection whose
            // EntitiesOnEvent is null throws at Count. The entity is loaded through the project
            // manager first, and the editor's result is returned.
            bool bRet = false;
            if (args != null)
            {
            	if (!args.MultipleSelection)
            	{
	                Entity objSelectedEntity = args.EntityOnEvent;
	
	                if (objSelectedEntity != null)
	                {
						m_objIProjectMgr.LoadEntity(ref objSelectedEntity);
	                    bRet = m_objIDocumentMgr.InvokePropertyEditor(objSelectedEntity);
	                }
            	}
            	else if (args.EntitiesOnEvent.Count == 1)
            	{
            		Entity objSelectedEntity = args.EntitiesOnEvent[0];
	
	                if (objSelectedEntity != null )
	                {
						m_objIProjectMgr.LoadEntity(ref objSelectedEntity);
						bRet = m_objIDocumentMgr.InvokePropertyEditor(objSelectedEntity);
	                }
            	}
            }

            return bRet;
		}

		/// <summary>
		/// Renames any entity.
		/// </summary>
		/// <param name="Sender">Object which invoked this method.</param>
		/// <param name="objSelectedView">EntityEventArgs.</param>
		/// <returns>
		/// true - if entity rename is performed successfully.
		/// false - if not any errors.
		/// </returns>
		bool Rename(object Sender, EntityEventArgs objSelectedView)
		{
            // Only selections that came from a named document window are renamed, through that
            // window's navigation control looked up by name; other sources return false.
            bool bRet = false;
            if (objSelectedView != null)
            {
                Entity objSelectedEntity = objSelectedView.EntityOnEvent;
                if (objSelectedEntity != null && objSelectedView != null)
                {
                    string strSrcWndName = objSelectedView.SourceWindowName;
                    if ((strSrcWndName != null) && (objSelectedView.SourceWindowType == enmWindowType.Document))
                    {
                        IView objNavigationCtrl = m_objIDocumentMgr.GetNavigationControl(strSrcWndName);
                        if (objNavigationCtrl != null)
                        {
                            objNavigationCtrl.Rename(objSelectedEntity);
                        }
                        bRet = true;
                    }
                }
            }

            return bRet;
		}

		/// <summary>
		/// Finds for a particular string.
		/// </summary>
		/// <param name="strValue">Key word to be searched.</param>
		/// <returns>
		/// Returns true always.
		///</returns>
		public bool Find(string strValue)
		{
		    return true;
		}

		/// <summary>
		/// Replaces the string value specified.
		/// </summary>
		/// <param name="strOldValue">Old word which needs to be replaced.</param>
		/// <param name="strNewValue">New word to be placed instead..</param>
		/// <returns>
		/// Returns true always.
		/// </returns>
		public bool Replace(string strOldValue, string strNewValue)
		{
		    return true;
		}

		/// <summary>
		/// Edit Find / Replace: an active graphical editor takes the event (its own find/replace
		/// panel); otherwise Find opens the search filter over the active project.
		/// </summary>
		private void FindReplace(object sender, EntityEventArgs args)
		{
			// Replace without a graphical editor does nothing, and so does Find when no project is
			// active.
			IView objView = m_objIDocumentMgr.GetActiveWindow();
			if (objView is IGraphicalEditor)
			{
				objView.EventHandler(sender, args);
			}
			else if (args.EventCode == Constants.MENU_CODE_FIND && m_objIProjectMgr.GetActiveProject() != null)
			{
				// The using block disposes the search dialog after its modal session; it is
				// connected and localized first and shown only when its Initialize returns true.
				using (SearchFilter objSearchFilter = new SearchFilter())
				{
					objSearchFilter.Connect(m_objIToolInfrastructure);
					objSearchFilter.Localize(m_objCultureInfo, m_objRM);
					if (objSearchFilter.Initialize())
					{
						objSearchFilter.ShowDialog(this);
					}
				}
			}
		}

		/// <summary>
		/// Locates the Entity in the Tree.
		/// Locate Operation is performed from the Navigational Control.
		/// </summary>
		/// <param name="sender">Object which invoked it.</param>
		/// <param name="objArgs">Current Entity instance with selected entityes as strings.</param>
		private void Locate(object sender, EntityEventArgs objArgs)
        {
            // Collects the target entities, one for a single selection or the whole selected
            // collection otherwise, and asks every open window whose first control is an IView to
            // locate them under args.Parent. Windows are visited in Hashtable order, and entries
            // that are not CustomWindow are skipped.
            if (objArgs != null)
            {
                EntityCollection objEntityCollection = new EntityCollection();
                Entity objParentEntity = objArgs.Parent;

                if (!objArgs.MultipleSelection)
                {
                    objEntityCollection.Add(objArgs.EntityOnEvent);
                }
                else
                {
                    objEntityCollection = objArgs.EntitiesOnEvent;
                }
                
                Hashtable objOpenedWindows = m_objIDocumentMgr.GetAllWindows();
                if (objOpenedWindows != null)
                {
                    IDictionaryEnumerator objIDicEnum = objOpenedWindows.GetEnumerator();
                    
                    if (objIDicEnum != null)
                    {
                        while (objIDicEnum.MoveNext())
                        {
                            if ((objIDicEnum.Value is CustomWindow) &&
                                ((CustomWindow)objIDicEnum.Value).Controls[0] is IView)
                            {
                                ((IView)((CustomWindow)objIDicEnum.Value).Controls[0]).Locate(objEntityCollection, objParentEntity);
                            }
                        }
                    }
                }
            }

		}

		/// <summary>
		/// Zooms in if it is a grid view.
		/// </summary>
		/// <returns>
		/// true - if it is able to zoom.
		/// false - otherwise.
		/// </returns>
		public bool Zoomin()
		{
            
            bool bRet = false;
			IView objView = m_objIDocumentMgr.GetActiveWindow();
			// Zooming applies only to graphical editors; the result says whether the active view
			// was one.
			if (objView != null && 
                objView is IGraphicalEditor)
			{
                ((IGraphicalEditor)objView).ZoomIn();
                bRet = true;
			}
		    return bRet;
		}

		/// <summary>
		/// Zoom out if embedded with IGraphicalEditor.
		/// </summary>
		/// <returns>
		/// true - if it is able to zoomout
		/// false - otherwise.
		/// </returns>
		public bool Zoomout()
		{
            bool bRet = false;
			IView objView = m_objIDocumentMgr.GetActiveWindow();
			if (objView != null && 
                objView is IGraphicalEditor)
			{
                ((IGraphicalEditor)objView).ZoomOut();
                bRet = true;
			}
		    return bRet;
		}

		/// <summary>
		/// Zoom function which supports only IGraphicalView.
		/// </summary>
		/// <param name="nZoomFactor"></param>
		/// <returns>
		/// true - if it is able to zoom
		/// false - otherwise.
		/// </returns>
		public bool Zoom(int nZoomFactor)
		{
            // The factor is passed through unchanged; EventHandler routes only the zoom-in and
            // zoom-out codes, so this method serves direct callers.
            bool bRet = false;
            IView objView = m_objIDocumentMgr.GetActiveWindow();
            if (objView != null && 
                objView is IGraphicalEditor)            	
			{
                ((IGraphicalEditor)objView).Zoom(nZoomFactor);
                bRet = true;
			}
		    return bRet;
		}

		/// <summary>
		/// Places all the Active Windows as TileVerticle.
		/// </summary>
		/// <returns>
		/// true - if it is able to Tile vertical all windows.
		/// false - otherwise
		/// </returns>
		public bool TileVertically()
		{
            // LayoutMdi arranges the MDI children inside the client area, and the Completed event
            // follows with this form as sender; the result is true in every case.
            bool bRet = true;
            EntityEventArgs args = new EntityEventArgs();
            IToolEventMgr objIToolEventMgr = m_objIToolInfrastructure.GetIToolEventMgr();
            LayoutMdi(MdiLayout.TileVertical);

            args.EventCode = Constants.PROJECT_TILEVERTICAL_EVENT_CODE_COMPLETED;
            args.EventName = "TileVerticallyCompleted";
            objIToolEventMgr.RaiseEvent(this, args);

            return bRet;
		}

		/// <summary>
		/// Places all the Active windows as TileHorizontal.
		/// </summary>
		/// <returns>
		/// true - if it is able to Tile horizontal all windows.
		/// false - otherwise
		/// </returns>
		public bool TileHorizontally()
		{
            bool bRet = true;
            EntityEventArgs args = new EntityEventArgs();
            IToolEventMgr objIToolEventMgr = m_objIToolInfrastructure.GetIToolEventMgr();
            LayoutMdi(MdiLayout.TileHorizontal);

            args.EventCode = Constants.PROJECT_TILEHORIZONTAL_EVENT_CODE_COMPLETED;
            args.EventName = "TileHorizontallyCompleted";
            objIToolEventMgr.RaiseEvent(this, args);

		    return bRet;
		}

		/// <summary>
		/// Places the MdiChild as cascade.
		/// </summary>
		/// <returns>
		/// true - if it is able to cascade windows.
		/// false - otherwise.
		/// </returns>
		public bool Cascade()
		{
            bool bRet = true;
            EntityEventArgs args = new EntityEventArgs();
            IToolEventMgr objIToolEventMgr = m_objIToolInfrastructure.GetIToolEventMgr();
            LayoutMdi(MdiLayout.Cascade);

            args.EventCode = Constants.PROJECT_CASCASDE_EVENT_CODE_COMPLETED;
            args.EventName = "CascadeCompleted";
            objIToolEventMgr.RaiseEvent(this, args);

		    return bRet;
		}

		/// <summary>
		/// Closes all the editor windows.
		/// </summary>
		/// <returns>
		/// Returns true always.
		/// </returns>
		public bool CloseEditorWindows()
		{
            return true;
		}

		/// <summary>
		/// Pop's Up the about window.
		/// </summary>
		/// <returns></returns>
		public bool ShowAbout()
		{
            // The About form was connected and initialized by InitializeAboutBox during
            // Initialize.
            m_objAbout.ShowAbout();
            return true;
		}

		/// <summary>
		/// Shows up the help.
		/// </summary>
		/// <returns></returns>
		public bool ShowHelp()
		{
            // Help display is delegated to the infrastructure's help manager; the result is always
            // true.
            m_objIToolInfrastructure.GetIHelpMgr().ShowHelp();
		    return true;
		}

        /// <summary>
        /// Gives the toolbars XML node for the different types of TDL's(Framework/Plugin).
        /// </summary>
        /// <param name="objenmTDLType">Enum instance indicates whether it is plugin or framework TDL.</param>
        /// <returns>
		/// Returns the toolbar XML node.
        /// </returns>
        public XmlNode GetToolbarsNode(enmType objenmTDLType)
        {
            // Unknown enum values fall back to the framework document. SelectSingleNode returns
            // null when the path is absent or the document was never loaded.
            switch (objenmTDLType)
            {
                case enmType.Framework:
                    return m_objXmlFrameworkTDLDoc.SelectSingleNode(Constants.XPATH_TOOLBARS);
                case enmType.Plugin:
                    return m_objXmlPluginTDLDoc.SelectSingleNode(Constants.XPATH_TOOLBARS);
                default:
                    return m_objXmlFrameworkTDLDoc.SelectSingleNode(Constants.XPATH_TOOLBARS);
            }
        }

        /// <summary>
        /// Gives the menus XML node for the different types of TDL's(Framework/Plugin).
        /// </summary>
        /// <param name="objenmTDLType">Enum instance indicates whether it is plugin or framework TDL.</param>
        /// <returns>
		/// Returns the menus XML node.
        /// </returns>
        public XmlNode GetMenusNode(enmType objenmTDLType)
        {
            // Same lookup as GetToolbarsNode with the menus path.
            switch (objenmTDLType)
            {
                case enmType.Framework:
                    return m_objXmlFrameworkTDLDoc.SelectSingleNode(Constants.XPATH_MENUS);
                case enmType.Plugin:
                    return m_objXmlPluginTDLDoc.SelectSingleNode(Constants.XPATH_MENUS);
                default:
                    return m_objXmlFrameworkTDLDoc.SelectSingleNode(Constants.XPATH_MENUS);
            }
        }

        /// <summary>
        /// Gives the windows XML node for the different types of TDL's(Framework/Plugin).
        /// </summary>
        /// <param name="objenmTDLType">Enum instance indicates whether it is plugin or framework TDL.</param>
        /// <returns>
		/// Returns the windows XML node.
        /// </returns>
        public XmlNode GetWindowsNode(enmType objenmTDLType)
        {
            // Same lookup as GetToolbarsNode with the windows path.
            switch (objenmTDLType)
            {
                case enmType.Framework:
                    return m_objXmlFrameworkTDLDoc.SelectSingleNode(Constants.XPATH_WINDOWS);
                case enmType.Plugin:
                    return m_objXmlPluginTDLDoc.SelectSingleNode(Constants.XPATH_WINDOWS);
                default:
                    return m_objXmlFrameworkTDLDoc.SelectSingleNode(Constants.XPATH_WINDOWS);
            }
        }

        /// <summary>
        /// Gives the statusbar XML node for the different types of TDL's(Framework/Plugin).
        /// </summary>
        /// <param name="objenmTDLType">Enum instance indicates whether it is plugin or framework TDL.</param>
        /// <returns>
		/// Returns the statusbar XML node.
        /// </returns>
        public XmlNode GetStatusbarNode(enmType objenmTDLType)
        {
            // Only the plugin branch checks how many status bar nodes exist. Example: two nodes
            // log the one-only error and the first is still returned; zero nodes log the same
            // error and null is returned.
            string strMethodName = "GetStatusbarNode";

            switch (objenmTDLType)
            {
                case enmType.Framework:
                    return m_objXmlFrameworkTDLDoc.SelectSingleNode(Constants.XPATH_STATUSBAR);
                case enmType.Plugin:
                    {
                        if (m_objXmlPluginTDLDoc.SelectNodes(Constants.XPATH_STATUSBAR) != null)
                        {
                            if (m_objXmlPluginTDLDoc.SelectNodes(Constants.XPATH_STATUSBAR).Count != 1)
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Only one Status bar is supported", enmExceptionType.Error, "Check TDL file");
                            }
                        }
                        else
                        {
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "No Status bar is Given", enmExceptionType.Error, "Check TDL file");
                        }
                        
                        return m_objXmlPluginTDLDoc.SelectSingleNode(Constants.XPATH_STATUSBAR);
                    }
                default:
                    return m_objXmlFrameworkTDLDoc.SelectSingleNode(Constants.XPATH_STATUSBAR);
            }
        }

		/// <summary>
		/// Invokes the editor for specific entity.
		/// </summary>
		/// <param name="objSelectedEntity">EntityObject current entity.</param>
		/// <param name="objSelectedProperty">Selected Property is only if the property is present.</param>
		/// <param name="strAction">Action to be performed.</param>
		/// <param name="strViewName">View name to which docking window to be placed.</param>
		/// <param name="enmEntityorProperty">Whether it is Entity editor or Property Editor.</param>
		/// <param name="strTreeNodeFullpath">Corresponding tree node fullpath.</param>
		/// <returns>
		/// true - if it invokes the editor sucessfully.
		/// false - otherwise.
		/// </returns>
		public bool InvokeEditor(Entity objSelectedEntity, Property objSelectedProperty, string strAction, string strViewName, enmUIDisplayLevel enmEntityorProperty, string strTreeNodeFullpath)
		{
            // Validates entity, action, view name and tree path in turn, reporting the first one
            // missing, then looks up the editor rule for the entity type, action and view. Custom
            // rules go to the plugin, all others to the document manager's InvokeView. False comes
            // back when a check fails or no rule is found.
            string strMethod = "InvokeEditor";
            bool bRet = false;
            EditorRules objEditorRule = new EditorRules(); //To get from the editor rules manager
            if (objSelectedEntity != null)
            {
                if (strAction != Constants.EMPTY_STRING && strAction != Constants.NULL_STRING)
                {
                    if (strViewName != Constants.EMPTY_STRING && strViewName != Constants.NULL_STRING)
                    {
                        if (strTreeNodeFullpath != Constants.EMPTY_STRING && strTreeNodeFullpath != Constants.NULL_STRING)
                        {
                            // A left-button mouse-down action is reduced to the plain mouse-down
                            // string, so rules written for mouse-down also match the left button.
                            if (strAction == Constants.STRING_MOUSE_DOWN + "left")
                            {
                                strAction = Constants.STRING_MOUSE_DOWN;
                            }

                            // objEditorRule is filled through ref, and its m_strEditor decides the
                            // route below.
                            bRet = m_objIRulesMgr.GetEditorRuleForEntity(objSelectedEntity.EntityTypeCode, strAction, strViewName, ref objEditorRule);
                        
                            if (bRet)
                            {
                                if (objEditorRule.m_strEditor == "Custom")
                                {
                                    IPlugin objIPlugin = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin();
                                    if (objIPlugin != null)
                                    {
                                        object objEntity = (object)objSelectedEntity;

                                        // Menu entities go to CustomFrameworkMenuEditor, whose
                                        // result is not captured, so bRet stays true from the rule
                                        // lookup; other entities return the plugin's
                                        // CustomEntityEditor result.
                                        if (objSelectedEntity.EntityTypeCode == Constants.ENTITYTYPECODE_MENUS_MENU)
                                        {
                                            objIPlugin.CustomFrameworkMenuEditor(ref objEntity, objEditorRule);
                                        }
                                        else
                                        {
											bRet = objIPlugin.CustomEntityEditor(ref objEntity, objEditorRule);
                                        }
                                    }
                                }
                                else
                                {
                                    // The wait cursor covers the time InvokeView takes to open the
                                    // view.
                                    Cursor = Cursors.WaitCursor;
                                    bRet = m_objIDocumentMgr.InvokeView(objSelectedEntity, objEditorRule, strTreeNodeFullpath);
                                    Cursor = Cursors.Arrow;
                                }
                            }
                        }
                        else
                        {
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid Title", enmExceptionType.Error, "Check if the Title is empty");
                        }
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid View Name", enmExceptionType.Error, "Check if the View name is empty");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid Entity Specified", enmExceptionType.Error, "Check if the Entity is empty");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid View Name", enmExceptionType.Error, "Check if the View name is empty");
            }

            return bRet;
		}
     
        /// <summary>
        /// Handles the Toolbar item i.e., List of windows dropdown items.
        /// </summary>
		/// <param name="sender">Item which invoked this event</param>
		/// <param name="e">EventArgs</param>
        public void ViewWindowToolItemClick(object sender, EventArgs e)
        {
            // Handles a Window dropdown entry, or an item passed on by DefaultHandler: checks the
            // item, finds the window by the item text with separator keys removed, and brings the
            // docking content stored under that window's Text to the front. A sender that is not a
            // ToolStripMenuItem throws at the casts.
            string strMethodName = "ViewWindowToolItemClick";
            ToolStripDropDownItem objDropDownItem = (ToolStripDropDownItem)sender;
            ((ToolStripMenuItem)(object)objDropDownItem).Checked = true;
            IDocumentMgr objIDocumentMgr = GetIDocumentMgr();
            if (objDropDownItem != null)
            {
                CustomWindow objSelectedWindow = objIDocumentMgr.FindWindowByName(objDropDownItem.Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING));
                if (objSelectedWindow != null)
                {
                    GetDockingMgr().Contents[objSelectedWindow.Text].BringToFront();
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Specified Window not exist", enmExceptionType.Error, "Check the window is available");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Specified Item not exist", enmExceptionType.Error, "Check the window is available");
            }
        }
        #endregion Others

        #endregion

        #endregion

        #endregion

        #endregion IHandler Method Implementation
        
        #region Private Methods
        
        #region MainFrame Initialization Methods
        /// <summary>
        /// Loads Framework TDLFile into XMLDocument object <see cref="System.Xml.XmlDocument"/>. 
        /// </summary>
        /// <returns>Returns true if loading the file was successful, else false</returns>
        private bool LoadFrameWorkTDLFile()
        {
            // Reads the framework TDL from resources: m_strFrameWorkTDLFilePath is the resource
            // key, GetObject must return a byte array, and the document is parsed from a
            // MemoryStream over it. A missing resource, a non-array object or malformed XML all
            // end in the catch, which logs a Critical entry and returns false. m_objRM must have
            // been set by Localize.
            bool bRet = false;
            string strMethodName = "LoadFrameWorkTDLFile";

            if (m_objXmlFrameworkTDLDoc != null)
            {
                try
                {
                    Stream objTDLStream = new MemoryStream((byte[])m_objRM.GetObject(m_strFrameWorkTDLFilePath));
                    m_objXmlFrameworkTDLDoc.Load(objTDLStream);
                    bRet = true;
                }
                catch (Exception excp)
                {
                    string strErrorMessage = Constants.FRAMEWORK_TDL_FILE + " " + m_objRM.GetString("CHECKSYNTAX");
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, strErrorMessage + excp.ToString(), enmExceptionType.Critical, m_objRM.GetString("CHECKSYNTAX"));
                }
            }

            return bRet;
        }


        /// <summary>
        /// Loads mainframe properties.
        /// </summary>
        private void LoadMainframeProperties()
        {
            // Applies title, stretched background image and icon from the configuration. Missing
            // values are logged and skipped, and an unreadable background file is caught and
            // logged, but an icon path that cannot be loaded throws out of this method and out of
            // Initialize.
            string strMethodName = "LoadMainframeProperties";
            string strTitle = m_objIConfigMgr.GetToolName();
            string strBackground = m_objIConfigMgr.GetToolBackGroundImage();
            string strIcon = m_objIConfigMgr.GetToolIcon();

            if (strBackground != Constants.NULL_STRING && strBackground != Constants.EMPTY_STRING)
            {
                try
                {
                    this.BackgroundImage = Image.FromFile(strBackground);
                    this.BackgroundImageLayout = ImageLayout.Stretch;
                }
                catch (Exception)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "File Not Found", enmExceptionType.Error, "Check if the path is Correct");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Tool Background Image Not Found", enmExceptionType.Error, "Check Config.config");
            }

            if (strTitle != Constants.NULL_STRING && strTitle != Constants.EMPTY_STRING)
            {
                Text = strTitle;
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Tool Name Not Found", enmExceptionType.Error, "Check Config.config");
            }

            if (strIcon != Constants.NULL_STRING && strIcon != Constants.EMPTY_STRING)
            {
                Icon = new Icon(strIcon);
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, "Tool icon Not Found", enmExceptionType.Error, "Check Config.config");
            }
        }
        
        /// <summary>
        /// Loads the plugin TDLFile.
        /// </summary>
        /// <returns>
        /// Returns true, if it loads successfully.
        /// false - if any errors.
        /// </returns>
        private bool LoadPluginTDLFile()
        {
            // Same loading scheme as LoadFrameWorkTDLFile for the plugin TDL, keyed by
            // m_strPluginTDLFilePath; errors are labelled with FRAMEWORK_TOOLMODEL_TDL_FILE.
            bool bRet = false;
            string strMethodName = "LoadPluginTDLFile";

            if (m_objXmlPluginTDLDoc != null)
            {
                try
                {
                    Stream objTDLStream = new MemoryStream((byte[])m_objRM.GetObject(m_strPluginTDLFilePath));
                    m_objXmlPluginTDLDoc.Load(objTDLStream);
                    bRet = true;
                }
                catch (Exception excp)
                {
                    string strErrorMessage = Constants.FRAMEWORK_TOOLMODEL_TDL_FILE + " " + m_objRM.GetString("CHECKSYNTAX");
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, strErrorMessage + excp.ToString(), enmExceptionType.Critical, m_objRM.GetString("CHECKSYNTAX"));
                }
            }

            return bRet;
        }
        
        /// <summary>
        /// Initializes <see cref="MenuMgr"/>.
        /// </summary>
        /// <returns>
        /// returns true if Initializes
        /// false if Initializes fails.
        /// </returns>
        private bool InitializeMenuMgr()
        {
            // Every manager is set up in the order Connect, Localize, Initialize. The enable-state
            // handler is attached after Initialize, whatever it returned, so changes raised during
            // initialization do not reach it.
            bool bRet = false;

            m_objIMenuMgr.Connect(m_objIToolInfrastructure);
            m_objIMenuMgr.Localize(m_objCultureInfo, m_objRM);
            bRet = m_objIMenuMgr.Initialize();
            m_objIMenuMgr.eventMenuEnabler += new PropertyValueChangedDelegate(m_objIMenuMgr_eventMenuEnabler);

            return bRet;
        }
		
		/// <summary>
		/// Event raised for MenuEnabler.
		/// </summary>
		/// <param name="MenuItem">MenuItem whihc tells enable or disable </param>
		/// <param name="bEnable">Whether it needs to enable or disable.</param>
        void m_objIMenuMgr_eventMenuEnabler(CustomMenuItem MenuItem, bool bEnable)
        {
            // When the menu manager raises this off the UI thread, BeginInvoke posts the call back
            // to the UI thread and returns before the item's Enabled state changes; on the UI
            // thread the item is updated directly.
            if (InvokeRequired == true)
            {
                EnableMenus objEnable = m_objIMenuMgr_eventMenuEnabler;
                
                object[] parrObj = new object[2];
                parrObj[0] = MenuItem;
                parrObj[1] = bEnable;
                
                BeginInvoke(objEnable, parrObj);
            }
            else
            {
                MenuItem.Enabled = bEnable;
            }
        }
        
        /// <summary>
        /// Initializes <see cref="ToolbarMgr"/>.
        /// </summary>
        /// <returns>
        /// returns true if Initializes
        /// false if Initializes fails.
        /// </returns>
        private bool InitializeToolbarMgr()
        {
            bool bRet = false;
            m_objIToolbarMgr.Connect(m_objIToolInfrastructure);
            m_objIToolbarMgr.Localize(m_objCultureInfo, m_objRM);
            bRet = m_objIToolbarMgr.Initialize();
            // The toolbars stay hidden until ShowMainFrame calls Show.
            m_objIToolbarMgr.Hide();
            return bRet;
        }

        /// <summary>
        /// Initializes <see cref="StatusbarMgr"/>.
        /// </summary>
        /// <returns>
        /// returns true if Initializes
        /// false if Initializes fails.
        /// </returns>
        private bool InitializeStatusbarMgr()
        {
            bool bRet = false;
            m_objIStatusbarMgr.Connect(m_objIToolInfrastructure);
            m_objIStatusbarMgr.Localize(m_objCultureInfo, m_objRM);
            bRet = m_objIStatusbarMgr.Initialize();
            // The status bar stays hidden until ShowMainFrame calls Show.
            m_objIStatusbarMgr.Hide();
            return bRet;
        }

        /// <summary>
        /// Initializes <see cref="DocumentMgr"/>.
        /// </summary>
        /// <returns>
        /// returns true if Initializes
        /// false if Initializes fails.
        /// </returns>
        private bool InitializeDocumentMgr()
        {
            bool bRet = false;
            string m_strMethod = "InitializeDocumentMgr";
            m_objIDocumentMgr.Connect(m_objIToolInfrastructure);
            m_objIDocumentMgr.Localize(m_objCultureInfo, m_objRM);
            
            try
            {
                bRet = m_objIDocumentMgr.Initialize();
            }
            catch (Exception excp)
            {
                // Unlike the other managers, an exception from the document manager's Initialize
                // is logged and rethrown, so it leaves Initialize as an exception rather than a
                // false result.
                m_objIExceptionMgr.HandleInfo(m_strFileName, m_strMethod, "Problem with DocumentMgr Intitalization: " + excp.Message, enmExceptionType.Error, "Check DocumentMgr Initialization");
                throw;
            }

            m_objIDocumentMgr.Hide();

            return bRet;
        }

        /// <summary>
        /// Initializes <see cref="About"/>.
        /// </summary>
        /// <returns>
        /// returns true if Initializes
        /// false if Initializes fails.
        /// </returns>
        private bool InitializeAboutBox()
        {
            bool bRet = false;
            m_objAbout.Connect(m_objIToolInfrastructure);
            m_objAbout.Localize(m_objCultureInfo, m_objRM);
            // Same connect, localize, initialize order as the managers; Initialize ignores the
            // result.
            bRet = m_objAbout.Initialize();
            return bRet;
        }
        #endregion MainFrame Initialization Methods
        
        #region File OpenDialog Event Handlers

        /// <summary>
        /// Triggered when opening a file.
        /// </summary>
        /// <param name="sender">Source object which invoked it.</param>
        /// <param name="e">CancelEventArgs instance.</param>
        private void dlgOpenFileDialogFileOk(object sender, CancelEventArgs e)
        {
            // FileOk handler of the open dialogs; setting e.Cancel keeps the dialog open. The
            // extension is the text after the last '.', so C:\Work\plant.xml gives xml, and
            // plant.xml is the name shown in messages. With XML project storage the extension must
            // equal the project manager's default extension, compared case-insensitively; a name
            // without any '.' is rejected with a message.
            OpenFileDialog objOpenFileDlg = (OpenFileDialog)sender;
            string strFilePath = Constants.EMPTY_STRING;

            if (objOpenFileDlg != null && objOpenFileDlg.FileName != null)
            {
                if (File.Exists(objOpenFileDlg.FileName))
                {
                    strFilePath = objOpenFileDlg.FileName;
                    int nLastIndex = strFilePath.LastIndexOf('.');
                    
                    //Prepare a file name
                    int dLastIndex = strFilePath.LastIndexOf('\\');
                    string strFileName = objOpenFileDlg.FileName.Substring((dLastIndex + 1), (objOpenFileDlg.FileName.Length - (dLastIndex + 1)));
                    
                    if (-1 != nLastIndex)
                    {
                        strFilePath = objOpenFileDlg.FileName.Substring((nLastIndex + 1), (objOpenFileDlg.FileName.Length - (nLastIndex + 1)));

                        if (strFilePath != null)
                        {
                            if (m_objIConfigMgr.GetProjectStorageType() != enmProjectStorageType.MSXML2_DOM_XML_ACCESS)
                            {
                                if (m_objIConfigMgr.GetProjectStorageType() == enmProjectStorageType.System_Data_OleDb_OleDbConnection)
                                {
                                    if (strFilePath.ToLower() != "mdb")
                                    {
                                        return;
                                    }
                                }
                                else if (m_objIConfigMgr.GetProjectStorageType() == enmProjectStorageType.System_Data_SqlClient_SqlConnection)
                                {
                                    if (strFilePath.ToLower() != "mdf")
                                    {
                                        return;
                                    }
                                }
                            }
                            else if (strFilePath.ToLower() != m_objIProjectMgr.GetDefaultExtension().ToLower())
                            {
                                MessageBox.Show(strFileName + " " + Constants.STRING_COLON + " " + m_objRM.GetString("FILE_FORMAT_NOTVALID"), m_objIToolInfrastructure.GetToolName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                e.Cancel = true;
                                return;
                            }
                        }
                        else
                        {
                            MessageBox.Show(strFileName + " " + Constants.STRING_COLON + " " + m_objRM.GetString("FILE_FORMAT_NOTVALID"), m_objIToolInfrastructure.GetToolName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            e.Cancel = true;
                            return;
                        }
                    }
                    else
                    {
                        MessageBox.Show(strFileName + " " + Constants.STRING_COLON + " " + m_objRM.GetString("FILE_FORMAT_NOTVALID"), m_objIToolInfrastructure.GetToolName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }
        
		/// <summary>
		/// Invokes help for open file dialog.
		/// </summary>
		/// <param name="sender">Source object which invoked it.</param>
		/// <param name="e">EventArgs instance.</param>
        private void dlgOpenFileDialogHelpRequest(object sender, EventArgs e)
        {
            // Shows the help topic from GetOpenHelpIndex, or the help file without a topic when
            // none is set. A missing help file is logged twice, once in English as an error and
            // once with the localized HELP_NOT_FOUND text as Critical; both entries pass the help
            // path as the file argument.
            string strMethodName = "dlgOpenFileDialogHelpRequest";
            IHelpMgr objIHelpMgr = m_objIToolInfrastructure.GetIHelpMgr();
            if (objIHelpMgr != null)
            {
                string strHelppath = objIHelpMgr.GetHelpfilePath();
                string strHelpIndex = objIHelpMgr.GetOpenHelpIndex();

                if (!string.IsNullOrEmpty(strHelppath) && File.Exists(strHelppath))
                {
                    if (!string.IsNullOrEmpty(strHelpIndex))
                    {
                        Help.ShowHelp(this, strHelppath, HelpNavigator.Topic, strHelpIndex);
                    }
                    else
                    {
                        Help.ShowHelp(this, strHelppath, HelpNavigator.Topic, null);
                    }

                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(strHelppath, strMethodName, "Help File not Found", enmExceptionType.Error, "Check Config File");
                    m_objIExceptionMgr.HandleInfo(strHelppath, strMethodName, m_objRM.GetString("HELP_NOT_FOUND"), enmExceptionType.Critical, "");
                }
            }
        }
		
		/// <summary>
		/// Checks for AlphaNumeric.
		/// </summary>
		/// <param name="str">String which needs to be checked.</param>
		/// <returns>
		/// true - if it Alpha-Numerical.
		/// false - otherwise.
		/// </returns>
        private bool CheckAlphaNumeric(string str)
        {
            // Checks only the bare file name: the part after the last directory separator, cut at
            // its last '.' and trimmed. Any character other than letters, digits, whitespace,
            // underscore, comma or period fails. Example: Plant_1.xml passes and Plant#1.xml
            // fails; a name with no '.' makes Substring throw.
            string strTemp = "";
            int dLastIndex = str.LastIndexOf(Path.DirectorySeparatorChar);
            string strFileName = str.Substring((dLastIndex + 1), (str.Length - (dLastIndex + 1)));

            strTemp = strFileName.Substring(0, strFileName.LastIndexOf(".")).Trim();

            Regex objRegex = new Regex(@"[^a-zA-Z0-9\s_,.]");
            return !(objRegex.IsMatch(strTemp)); 
        }
		
		/// <summary>
		/// Add's a new Project.
		/// </summary>
		/// <param name="sender">Source object which invoked it.</param>
		/// <param name="e">EventArgs.</param>

        private void objNewFileDialogFileOk(object sender, CancelEventArgs e)
        {
            // FileOk handler shared by the new-project and save-as dialogs. Checks run in order:
            // characters of the bare name, read-only target, extension, then the project name
            // against the root entity's naming rules. The first failure shows a message and sets
            // e.Cancel, so the dialog stays open.
            string strProjName = null;
            string strFileName = null;
            string strFilePath = null;
            SaveFileDialog objNewFileDlg = (SaveFileDialog)sender;
            bool bIsValidFile = true;

            if (!CheckAlphaNumeric(objNewFileDlg.FileName))
            {
                MessageBox.Show(m_objRM.GetString("FILENAME_FORMAT_NOTVALID"), m_objIToolInfrastructure.GetToolName(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                
                e.Cancel = true;

                return;
            }

            if (objNewFileDlg != null && objNewFileDlg.FileName != null)
            {

                strProjName = objNewFileDlg.FileName.Trim();
                int nLastIndex = strProjName.LastIndexOf('.');

                //Prepare a file name
                int dLastIndex = strProjName.LastIndexOf(Path.DirectorySeparatorChar);
                strFileName = objNewFileDlg.FileName.Substring((dLastIndex + 1), (objNewFileDlg.FileName.Length - (dLastIndex + 1)));
                strProjName = strFileName.Substring(0, strFileName.LastIndexOf(".")).Trim();

                if (File.Exists(objNewFileDlg.FileName))
                {
                    // An existing file with the ReadOnly attribute is refused, and the remaining
                    // checks are skipped.
                    FileAttributes fa = File.GetAttributes(objNewFileDlg.FileName);

                    if ((fa & FileAttributes.ReadOnly) !=0)
                    {
                        MessageBox.Show(m_objRM.GetString("READONLYFILESELECTANOTHERFILE"), m_objIToolInfrastructure.GetToolName());
                        e.Cancel = true;
                        bIsValidFile = false;
                    }
                    else
                    {
                        bIsValidFile = true;
                    }
                }

                if(bIsValidFile)
                { 
                    
                    if (-1 != nLastIndex)
                    {
                        strFilePath = objNewFileDlg.FileName.Substring((nLastIndex + 1), (objNewFileDlg.FileName.Length - (nLastIndex + 1)));
                        
                        if (strFilePath != null && Constants.EMPTY_STRING != strFilePath)
                        {
                            if (m_objIConfigMgr.GetProjectStorageType() != enmProjectStorageType.MSXML2_DOM_XML_ACCESS)
                            {
                                if (m_objIConfigMgr.GetProjectStorageType() == enmProjectStorageType.System_Data_OleDb_OleDbConnection)
                                {
                                    if (strFilePath.ToLower() != "mdb")
                                    {
                                    }
                                }
                                else if (m_objIConfigMgr.GetProjectStorageType() == enmProjectStorageType.System_Data_SqlClient_SqlConnection)
                                {
                                    if (strFilePath.ToLower() != "mdf")
                                    {
                                    }
                                }
                            }
                            else if (strFilePath.ToLower() != m_objIProjectMgr.GetDefaultExtension().ToLower())
                            {
                                MessageBox.Show(strFileName + " " + Constants.STRING_COLON + " " + m_objRM.GetString("FILE_FORMAT_NOTVALID"), m_objIToolInfrastructure.GetToolName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                                e.Cancel = true;
                                bIsValidFile = false;
                            }
                        }
                        else
                        {
                            MessageBox.Show(strFileName + " " + Constants.STRING_COLON + " " + m_objRM.GetString("FILE_FORMAT_NOTVALID"), m_objIToolInfrastructure.GetToolName(), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            e.Cancel = true;
                            bIsValidFile = false;
                        }
                    }
                    if(bIsValidFile)
                    {
                        // The project name is the bare file name without extension. Example:
                        // C:\Work\Plant 2.xml gives Plant 2, which then fails IsEntityNameValid if
                        // the rules forbid spaces.
                        strProjName = strFileName.Substring(0, strFileName.LastIndexOf(".")).Trim(); 
                        if (strProjName != Constants.EMPTY_STRING)
                        {
                            Entity objEntity = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr().GetEntityFromTypeCode(m_objIConfigMgr.GetRootEntityTypecode());
                            if (!IsEntityNameValid(m_objIConfigMgr.GetRootEntityTypecode(), strProjName))
                            {
                                MessageBox.Show(m_objRM.GetString("INVALID_NAME"), m_objIToolInfrastructure.GetToolName());
                                e.Cancel = true;
                            }
                        }
                        else
                        {
                            MessageBox.Show(m_objRM.GetString("INVALID_NAME"), m_objIToolInfrastructure.GetToolName());
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Validates the Entity name.
        /// </summary>
        /// <param name="nEntityTypeCode">Entity Type CODE of the specified entity.</param>
        /// <param name="strName">Name which has to be validated.</param>
        /// <returns>
        /// true - if the entity has valid name.
        /// false - if entity name is not valid.
        /// </returns>
        internal bool IsEntityNameValid(int nEntityTypeCode, string strName)
        {
            // Applies the entity naming rules, each only when its flag is set: maximum length, no
            // spaces, alphanumeric only. A null or empty name skips every check and counts as
            // valid. If the length rule is on but the Name attribute has no parsable maxlength,
            // the limit stays -1 and every non-empty name fails. Example: maxlength 20 with a
            // 25-character name gives false.
            bool bRet = true;

            if (strName != null && strName != Constants.EMPTY_STRING)
            {
                EntityNameValidationRules objEntityNameValidationRules = m_objIRulesMgr.GetEntityNameValidationRules();

                if (objEntityNameValidationRules.m_bAllowMaxLength)
                {
                    bRet = false;
                    int nMaxLength = -1;
                    string strMaxlength = m_objIRulesMgr.GetAttributeValue(nEntityTypeCode, "Name", Constants.ATTR_MAXLENGTH);

                    if ( (strMaxlength != null) && (strMaxlength != Constants.EMPTY_STRING) )
                    {
                        try
                        {
                            nMaxLength = System.Convert.ToInt32(strMaxlength);
                        }
                        catch (Exception)
                        {

                        }
                    }

                    if (strName.Length <= nMaxLength)
                    {
                        bRet = true;
                    }
                }

                if (bRet)
                {
                    if (!objEntityNameValidationRules.m_bAllowSpace)
                    {
                        bRet = false;

                        if ( -1 == strName.IndexOf(" ") )
                        {
                            bRet = true;
                        }
                    }
                    if (bRet && objEntityNameValidationRules.m_bAllowOnlyAlphaNumeric)
                    {
                        bRet = false;

                        if ( m_objIRulesMgr.IsAlphaNumeric(strName) )
                        {
                            bRet = true;
                        }
                    }
                }
            }
            
            return bRet;
        }
        #endregion File OpenDialog Event Handlers
        
        #region Busy Methods

        /// <summary>
        /// Indicates that tool is busy and 
        /// shows user as a wait symbol.
        /// </summary>
        public void Busy()
        {
            // Refresh repaints the form before the wait cursor appears and the spinner thread
            // starts. The spinner is used only when the splash configuration has a busy spin
            // colour.
            Refresh();
            
            Cursor = Cursors.WaitCursor;

            if (m_objIConfigMgr.GetSplashInfo().strBusySpinColor != null)
            {
                lock (m_objSpinLock)
                {
                    // The request is recorded under the lock before the thread starts, so
                    // StartBusy sees it however late it runs; a NotBusy that comes first clears
                    // it, and StartBusy then shows nothing.
                    m_bSpinWanted = true;
                }
                // Each call starts a new foreground thread, which keeps the process alive while
                // its dialog is open; StartBusy does nothing when a Spin already exists, so
                // overlapping Busy calls share one dialog.
                Thread objSpinner = new Thread(new ThreadStart(StartBusy));
                objSpinner.Start();
            }
        }

        /// <summary>
        /// Routine which starts the busy spinner.
        /// </summary>
        private void StartBusy()
        {
            // Runs on the spinner thread. A Spin is created only when none exists and the request
            // is still wanted, both checked under the lock; the dialog is then shown modally, so
            // this thread lives until it closes.
            if (m_objIConfigMgr.GetSplashInfo().strBusySpinColor != null)
            {
                Spin objSpin = null;
                lock (m_objSpinLock)
                {
                    if (m_objSpin == null && m_bSpinWanted)
                    {
                        m_objSpin = new Spin(m_objIConfigMgr);
                        objSpin = m_objSpin;
                    }
                }

                if (objSpin != null)
                {
                    objSpin.MakeBusy();
                    // The Shown handler is attached before ShowDialog, because ShowDialog blocks
                    // this thread until the dialog closes.
                    objSpin.Shown += new EventHandler(objSpin_Shown);
                    objSpin.ShowDialog();	// make sure this is the last thing
                    // After the dialog closes, both fields are cleared together, so the next Busy
                    // can create a fresh Spin and NotBusy cannot pick up the closed one.
                    lock (m_objSpinLock)
                    {
                        m_objSpin = null;
                        m_bSpinShown = false;
                    }
                }
            }
        }

        /// <summary>
        /// Closes the spinner at once if NotBusy ran before it was shown.
        /// </summary>
        private void objSpin_Shown(object sender, EventArgs e)
        {
            // Handshake with NotBusy. If NotBusy already ran, no other code will close the dialog,
            // so it is closed here; otherwise m_bSpinShown tells NotBusy that the dialog is up and
            // may be closed. Example: Busy, then NotBusy, then Shown: NotBusy found m_bSpinShown
            // false and took nothing, and Shown sees the request withdrawn and calls UnMakeBusy.
            bool bStop = false;
            lock (m_objSpinLock)
            {
                m_bSpinShown = m_bSpinWanted;
                bStop = !m_bSpinWanted;
            }

            if (bStop)
            {
                ((Spin)sender).UnMakeBusy(null, null);
            }
        }

        /// <summary>
        /// Stops the busy spinner.
        /// </summary>
        public void NotBusy()
        {
            // Withdraws the request and, only if the dialog is already shown, takes the Spin and
            // clears m_bSpinShown, so the dialog is closed exactly once; a dialog not yet shown is
            // closed by objSpin_Shown when it appears.
            Cursor = Cursors.Arrow;
            
            if (m_objIConfigMgr.GetSplashInfo().strBusySpinColor != null)
            {
                Thread.Sleep(30);

                Spin objSpin = null;
                lock (m_objSpinLock)
                {
                    m_bSpinWanted = false;
                    if (m_bSpinShown)
                    {
                        objSpin = m_objSpin;
                        m_bSpinShown = false;
                    }
                }

                if (objSpin != null)
                {
                    // The Spin belongs to the spinner thread, so from another thread UnMakeBusy is
                    // marshalled there with Invoke, which waits until it has run.
                    if (objSpin.InvokeRequired == true)
                    {
                        objSpin.Invoke(new EventHandler(objSpin.UnMakeBusy));
                    }
                    else
                    {
                        objSpin.UnMakeBusy(null, null);
                    }
                }
            }
        }

        #endregion Busy Methods


		#region Add/Save Project

		/// <summary>
		/// Helpdialog for new file dialog.
		/// </summary>
		/// <param name="sender">Object which invoked this method.</param>
		/// <param name="e">EventArgs.</param>
        private void objNewFileDialogHelpRequest(object sender, EventArgs e)
        {
            // Same help routine as the open dialog, using the topic from GetNewHelpIndex.
            string strMethodName = "objNewFileDialogHelpRequest";
            IHelpMgr objIHelpMgr = m_objIToolInfrastructure.GetIHelpMgr();
            if (objIHelpMgr != null)
            {
                string strHelppath = objIHelpMgr.GetHelpfilePath();
                string strHelpIndex = objIHelpMgr.GetNewHelpIndex();

                if (!string.IsNullOrEmpty(strHelppath) && File.Exists(strHelppath))
                {
                    if (!string.IsNullOrEmpty(strHelpIndex))
                    {
                        Help.ShowHelp(this, strHelppath, HelpNavigator.Topic, strHelpIndex);
                    }
                    else
                    {
                        Help.ShowHelp(this, strHelppath, HelpNavigator.Topic, null);
                    }

                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(strHelppath, strMethodName, "Help File not Found", enmExceptionType.Error, "Check Config File");
                    m_objIExceptionMgr.HandleInfo(strHelppath, strMethodName, m_objRM.GetString("HELP_NOT_FOUND"), enmExceptionType.Critical, "");
                }
            }
        }
        
		/// <summary>
		/// Helpdialog for save file dialog.
		/// </summary>
		/// <param name="sender">Object which invoked this method.</param>
		/// <param name="e">EventArgs.</param>
        private void objSaveFileDialogHelpRequest(object sender, EventArgs e)
        {
            // Same help routine as the open dialog, using the topic from GetSaveHelpIndex.
            string strMethodName = "objSaveFileDialogHelpRequest";
            IHelpMgr objIHelpMgr = m_objIToolInfrastructure.GetIHelpMgr();
            if (objIHelpMgr != null)
            {
                string strHelppath = objIHelpMgr.GetHelpfilePath();
                string strHelpIndex = objIHelpMgr.GetSaveHelpIndex();

                if (!string.IsNullOrEmpty(strHelppath) && File.Exists(strHelppath))
                {
                    if (!string.IsNullOrEmpty(strHelpIndex))
                    {
                        Help.ShowHelp(this, strHelppath, HelpNavigator.Topic, strHelpIndex);
                    }
                    else
                    {
                        Help.ShowHelp(this, strHelppath, HelpNavigator.Topic, null);
                    }

                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(strHelppath, strMethodName, "Help File not Found", enmExceptionType.Error, "Check Config File");
                    m_objIExceptionMgr.HandleInfo(strHelppath, strMethodName, m_objRM.GetString("HELP_NOT_FOUND"), enmExceptionType.Critical, "");
                }
            }
        }
		#endregion Add/Save Project

        #region Private helper methods

        /// <summary>
        /// Rearranges the toolbars as user defined location.
        /// </summary>
        /// <param name="objToolStripPanel"> ToolstripPanel.</param>
		/// <param name="objToolStrip">MAinframe toolstrip.</param>
		/// <param name="intRow">Row in which toolstrip is placed.</param>
		/// <returns>
		/// true - if it able to rearragne in the specified location.
		/// false - otherwise.
		/// </returns>
        private bool RearrangeToolbars(ToolStripPanel objToolStripPanel, ToolStrip objToolStrip, int intRow)
        {
             // Places a toolstrip in a given row, 1 or higher, of an edge panel. When that row
             // exists and holds strips, they are moved into a temporary holder control, the new
             // strip is joined to the row, and the held strips are joined back one by one. A row
             // beyond the existing rows, or an empty row, is joined directly; row 0 or below, or a
             // null argument, returns false.
             bool bRet = false;

            if (objToolStripPanel != null && objToolStrip != null && intRow > 0)
            {
                if (objToolStripPanel.Rows.Length > intRow)
                {
                    if (objToolStripPanel.Rows[intRow].Controls.Length > 0)
                    {
                        Control objHoldign = new Control();

                        for (int nIndex = objToolStripPanel.Rows[intRow].Controls.Length - 1; nIndex >= 0; nIndex--)
                        {
                            if (objToolStripPanel.Rows.Length > 0 && objToolStripPanel.Rows[intRow].Controls.Length > 0)
                            {
                                // Adding a control to the holder takes it out of the panel row,
                                // since a control has one parent; walking from the last index down
                                // keeps the remaining indices valid as the row shrinks.
                                objHoldign.Controls.Add(objToolStripPanel.Rows[intRow].Controls[nIndex]);
                            }
                        }

                        objToolStripPanel.Join(objToolStrip, intRow);

                        // Each Join moves the first held strip back into the panel and out of the
                        // holder, so the holder's count falls until it is empty.
                        while (objHoldign.Controls.Count > 0)
                        {
                            if (objHoldign.Controls[0] is ToolStrip)
                            {
                                objToolStripPanel.Join((ToolStrip)objHoldign.Controls[0], intRow);
                            }
                        }
                        bRet = true;
                    }
                    else
                    {
                        objToolStripPanel.Join(objToolStrip, intRow);
                        bRet = true;
                    }
                }
                else
                {
                    objToolStripPanel.Join(objToolStrip, intRow);
                    bRet = true;
                }
            }

            return bRet;
        }

        #endregion Private helper methods

        #region Private Methods
        /// <summary>
        /// Clears all the resources. 
        /// </summary>
        private void ClearAll()
        {
            // Called by Uninitialize; the window registry is the only state released.
            if (m_objNameCreator != null)
            {
                m_objNameCreator.Clear();
            }
        }

        /// <summary>
        /// Denotes the rights to the menu items.
        /// </summary>
        private void FileMenuDisable()
        {
            // Disables file and edit commands in both the menu and the toolbar, found by their
            // localized names; REPORTS is handled in the menu only. DisableEdit then undoes the
            // selection-specific Edit changes. EventHandler calls this for code 157, the code
            // MainframeClosing raises as CloseFileCompleted.
            m_objIMenuMgr.DisableItem(m_objRM.GetString("SAVE"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("SAVE"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("SAVEAS"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("SAVEAS"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("PRINT"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("PRINT"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("PRINTPREVIEW"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("PRINTPREVIEW"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("PAGESETUP"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("PAGESETUP"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("CLOSE"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("CLOSE"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("FIND"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("FIND"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("REPLACE"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("REPLACE"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("ZOOM"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("ZOOM"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("ZOOM_IN"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("ZOOM_IN"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("ZOOM_OUT"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("ZOOM_OUT"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("CUT"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("CUT"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("COPY"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("COPY"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("DELETE"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("DELETE"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("UNDO"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("UNDO"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("REDO"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("REDO"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("PASTE"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("PASTE"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("SELECTALL"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("SELECTALL"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("NAVIGATE"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("NAVIGATE"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("PROPERTIES"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("PROPERTIES"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("RENAME"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("RENAME"));
            m_objIMenuMgr.DisableItem(m_objRM.GetString("REPORTS"));
            DisableEdit();
        }

        /// <summary>
        /// Denotes the rights to the menu items.
        /// </summary>
        private void FileMenuEnable()
        {
            // Enables the commands usable with an open project. SAVE is kept disabled here;
            // DeltaValueChanged enables it once an entity reports pending changes. EventHandler
            // calls this for codes 165 and 184.
            m_objIMenuMgr.DisableItem(m_objRM.GetString("SAVE"));
            m_objIToolbarMgr.DisableItem(m_objRM.GetString("SAVE"));
            m_objIMenuMgr.EnableItem(m_objRM.GetString("SAVEAS"));
            m_objIToolbarMgr.EnableItem(m_objRM.GetString("SAVEAS"));
            m_objIMenuMgr.EnableItem(m_objRM.GetString("PRINT"));
            m_objIToolbarMgr.EnableItem(m_objRM.GetString("PRINT"));
            m_objIMenuMgr.EnableItem(m_objRM.GetString("PRINTPREVIEW"));
            m_objIToolbarMgr.EnableItem(m_objRM.GetString("PRINTPREVIEW"));
            m_objIMenuMgr.EnableItem(m_objRM.GetString("PAGESETUP"));
            m_objIToolbarMgr.EnableItem(m_objRM.GetString("PAGESETUP"));
            m_objIMenuMgr.EnableItem(m_objRM.GetString("CLOSE"));
            m_objIToolbarMgr.EnableItem(m_objRM.GetString("CLOSE"));
            m_objIMenuMgr.EnableItem(m_objRM.GetString("FIND"));
            m_objIToolbarMgr.EnableItem(m_objRM.GetString("FIND"));
            m_objIMenuMgr.EnableItem(m_objRM.GetString("REPLACE"));
            m_objIToolbarMgr.EnableItem(m_objRM.GetString("REPLACE"));
	    // The if governs only the next statement, the REPORTS item, which needs report templates;
	    // the SELECTALL lines after it run in every case.
	    if(m_objIToolInfrastructure.GetIReportMgr().HasReportTemplates)
            m_objIMenuMgr.EnableItem(m_objRM.GetString("REPORTS"));
            m_objIMenuMgr.EnableItem(m_objRM.GetString("SELECTALL"));
            m_objIToolbarMgr.EnableItem(m_objRM.GetString("SELECTALL"));
        }

        #endregion

		#region Mainframe events
		
		/// <summary>
		/// Event triggered while mainform is closing.
		/// </summary>
		/// <param name="sender">Source object which invoked it.</param>
		/// <param name="e">FormClosingEventArgs.</param>
        private void MainFrame_FormClosing(object sender, FormClosingEventArgs e)
        {
            //If Plugin says mainframe can be closed, only then do the following
            if (m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().CanMainFrameBeClosed())
            {
                // Reached only when the plugin agrees to close; otherwise the close is cancelled
                // outright with no save check.
                Cursor = Cursors.WaitCursor;

                // MdiChildren returns an array, so the enumerator walks the children as they were
                // before MainframeClosing runs.
                System.Collections.IEnumerator myEnum = MdiChildren.GetEnumerator();
                // MainframeClosing checks for unsaved work, calls Busy and, on success, raises the
                // close event and uninitializes the plugin container; NotBusy below ends that Busy
                // on both outcomes.
                bool bRetVal = MainframeClosing();

                if (bRetVal)
                {
                    // Each child is closed in turn; CustomWindow children fire objWindow_Closed,
                    // which removes them from the registry.
                    if (MdiChildren.GetLength(0) > 0)
                    {
                        while (myEnum.MoveNext())
                        {
                            if (((myEnum.Current is CustomWindow)) && ((CustomWindow)myEnum.Current) != null)
                            {
                                ((Form)((CustomWindow)myEnum.Current)).Close();
                            }
                            else if (((myEnum.Current is Form)) && ((Form)myEnum.Current) != null)
                            {
                                ((Form)myEnum.Current).Close();
                            }
                        }
                    }

                    if (m_objIToolInfrastructure != null)
                    {
                        // The status bar's information panel is reset to Ready before the form
                        // closes.
                        m_objIStatusbarMgr.SetInformationPanelInfo(enmMessgeType.Ready, null);
                    }
                }

                if (bRetVal)
                {
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }

                NotBusy();
                Cursor = Cursors.Arrow;
            }
            else
            {
                e.Cancel = true;
            }
        }
        #endregion Mainframe events

        #region Docking Window Methods

        /// <summary>
        /// Triggered when Docking Window is opened.
        /// </summary>
        /// <param name="strWndName">Window Name of the docking window.</param>
        private void m_objDockManager_WndOpen(string strWndName)
        {
            // Checks the matching View item, then passes the localized Show All and Hide All
            // labels to the docking manager; DockingWindowPopupMenu_Selected compares clicked
            // items against the same two strings.
            UpdateViewMenuItems(strWndName, true);

            if (m_objDockManager != null && m_objRM != null)
            {
                m_objDockManager.LocalizedContextMenuStrings(m_objRM.GetString("DOCKINGWINDOW_SHOWALL"), m_objRM.GetString("DOCKINGWINDOW_HIDEALL"));
            }
        }

        /// <summary>
        /// Triggered when Docking Window is closed.
        /// </summary>
        /// <param name="strWndName">Window Name of the docking window.</param>
        private void m_objDockManager_WndClose(string strWndName)
        {
            // Unchecks the matching View item.
            UpdateViewMenuItems(strWndName, false);
        }

        /// <summary>
        /// Update the View Menu.
        /// </summary>
        /// <param name="strWndName">Name of the Window.</param>
        /// <param name="blnIsWndOpen">Indiactes whether it is opened or closed.</param>
        private void UpdateViewMenuItems(string strWndName, bool blnIsWndOpen)
        {
            // Finds the View menu by its trimmed localized name and sets the check mark of the
            // first item whose text, with separator keys removed, equals the window name exactly
            // and case-sensitively; other items are left alone.
            string strToolName = string.Empty;
            CustomMenuItem objMenuItem = null;

            if (m_objIMenuMgr != null && m_objRM != null)
            {
                objMenuItem = m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("VIEW").Trim());
            }

            if (objMenuItem != null)
            {
                foreach (ToolStripItem objItem in objMenuItem.DropDownItems)
                {
                    if (objItem != null)
                    {
                        strToolName = (objItem.Text).Replace(Constants.MENU_SEPARATOR_KEY, Constants.EMPTY_STRING);

                        if (strToolName.Equals(strWndName))
                        {
                            ((ToolStripMenuItem)objItem).Checked = blnIsWndOpen;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Triggered when Docking Window Context menu is invoked.
        /// </summary>
        /// <param name="objPopupMenu">Context menu which is usually Popup Menu.</param>
        /// <param name="cargs">Event Arguments.</param>
        private void m_objDockManager_ContextMenu(PopupMenu objPopupMenu, System.ComponentModel.CancelEventArgs cargs)
        {
            // The handler is attached to the popup passed in for this opening, so each context
            // menu gets its own subscription.
            objPopupMenu.Selected += new CommandHandler(DockingWindowPopupMenu_Selected);            
        }

        /// <summary>
        /// Triggered when Docking Window Context menu item is clicked.
        /// </summary>
        /// <param name="objMenuItem">Menu Item which is currently clicked.</param>
        private void DockingWindowPopupMenu_Selected(MenuCommand objMenuItem)
        {
            // Show All and Hide All in the docking context menu check or uncheck every View item
            // at once. The clicked text is compared with the localized strings handed to the
            // docking manager in m_objDockManager_WndOpen.
            string strToolName = string.Empty;
            CustomMenuItem objMenu;
            objMenu = null;

            if (m_objIMenuMgr != null && m_objRM != null)
            {
                objMenu = m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("VIEW"));
            }

            if (objMenu != null && objMenuItem != null)
            {
                if (objMenuItem.Text.Equals(m_objRM.GetString("DOCKINGWINDOW_HIDEALL")))
                {
                    foreach (ToolStripDropDownItem objItem in objMenu.DropDownItems)
                    {
                        if (objItem != null)
                        {
                            ((ToolStripMenuItem)objItem).Checked = false;
                        }
                    }
                }
                else if (objMenuItem.Text.Equals(m_objRM.GetString("DOCKINGWINDOW_SHOWALL")))
                {
                    foreach (ToolStripDropDownItem objItem in objMenu.DropDownItems)
                    {
                        if (objItem != null)
                        {
                            ((ToolStripMenuItem)objItem).Checked = true;
                        }
                    }
                }
            }
        }
	
		#endregion Docking Window Methods

        #endregion
		
        /// <summary>
        /// Invokes SDI/MDI FormText dialog.
        /// </summary>
        /// <param name="strEditorName">Name of the dialog(SDI/MDI).</param>
        /// <param name="strOldValue">Old Value which needs to be modified.</param>
        /// <returns>
        /// Returns a dialog with new text.
        /// </returns>
        public string InvokeFormText(string strEditorName, string strOldValue)
        {
            // Returns the edited text only when both arguments are given and the user confirms
            // with OK; otherwise null.
            frmText objformText = new frmText();
            string strText = null;

            if (strEditorName != null && strOldValue != null)
            {
                objformText.m_Title.Text = strEditorName;
                objformText.Initialize(strOldValue);

                if (objformText.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    strText = objformText.ReturnValue;
                }
            }

            return strText;
        }

        /// <summary>
        /// Invokes SDI/MDI FormPicker dialog.
        /// </summary>
        /// <param name="strPropertyName">Property Name.</param>
        /// <param name="objListValueCollection">All the valid ListValue Collection.</param>
        /// <param name="objListValue">Current ListValue collection.</param>
        /// <returns>
        /// Returns a FormPicker dialog with modified ListValue.
        /// </returns>
        public ListValue InvokeFormPicker(string strPropertyName, ListValueCollection objListValueCollection, ListValue objListValue)
        {
            // Returns a new, empty ListValue rather than null when the arguments are missing or
            // the dialog is not confirmed.
            FormPicker objFormPicker = new FormPicker();
            ListValue objReturnListVal = new ListValue();

            if (strPropertyName != null && objListValueCollection != null)
            {
                objFormPicker.Initialize(objListValueCollection, objListValue);
                objFormPicker.m_Title.Text = strPropertyName;

                if (objFormPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    objReturnListVal = objFormPicker.ReturnValue;
                }
            }

            return objReturnListVal;
        }

        /// <summary>
        /// Set the Application title of the in Mainframe.
        /// </summary>
        /// <param name="strTitle">Title which needs to be placed on main form.</param>
        /// <returns>
        /// true - if it is able to change title successfully
        /// false -otherwise.
        /// </returns>
        public bool SetApplicationTitle(string strTitle)
        {
            // A null or empty title leaves the form text unchanged and returns false.
            bool bRetVal = false;

            if (strTitle != Constants.NULL_STRING && strTitle != Constants.EMPTY_STRING)
            {
                bRetVal = true;
                Text = strTitle;
            }

            return bRetVal;
        }

        /// <summary>
        /// Set's the Application background image of the mainform to image which is specifed by user for all resolutions.
        /// </summary>
        /// <param name="strBackgroundImage">Path of the background image to be set.</param>
        /// <returns>
        /// true - if it is able to set the new BackgroundImage sucessfully.
        /// false - otherwise.
        /// </returns>
        public bool SetApplicationBackgroundImage(string strBackgroundImage)
        {
            // Same loading as the background step of LoadMainframeProperties, but the outcome is
            // returned: false for an empty path or a file Image.FromFile cannot load.
            bool bRetVal = false;
            string strMethod = "SetApplicationBackgroundImage";
            string strBackground = strBackgroundImage;
            m_objIConfigMgr.GetToolIcon();

            if (strBackground != Constants.NULL_STRING && strBackground != Constants.EMPTY_STRING)
            {
                try
                {
                    this.BackgroundImage = Image.FromFile(strBackground);
                    this.BackgroundImageLayout = ImageLayout.Stretch;
                    bRetVal = true;
                }
                catch (Exception)
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "File Not Found", enmExceptionType.Error, "Check if the path is Correct");
                }

            }

            return bRetVal;
        }

        #region InvokeSave Methods

        /// <summary>
        /// Invokes save model dialog.
        /// </summary>
        /// <param name="lstProject">List of Projects.</param>
        /// <param name="strOperationDone">Gives which operation needs to be performed before this dialog is invoked.</param>
        /// <returns>
        /// List of projects to be closed.
        /// </returns>
        public ArrayList InvokeSaveAllDlg(ArrayList lstProject, string strOperationDone)
        {
            // Shows the save-all dialog only while the Save command is enabled. Result: null when
            // no dialog is needed or an argument is null; the selected projects on Yes; a list
            // holding only the marker string _USER_PRESSED_NO on No; an empty list for any other
            // result.
            ArrayList arrlstProjects = null;
            if (CheckToInvokeSaveAllDialog())
            {
                SaveDialog objDiag = new SaveDialog();
                objDiag.connect(m_objIConfigMgr);
                objDiag.Localize(m_objCultureInfo, m_objRM);
                // The dialog is connected, localized and initialized before the argument check, so
                // that setup runs even when no dialog is shown.
                objDiag.Initialize();

                if (lstProject != null && strOperationDone != null)
                {
                    arrlstProjects = new ArrayList();
                    objDiag.strOperationDone = strOperationDone;
                    objDiag.LoadListBox(lstProject);

                    DialogResult drResult = objDiag.ShowDialog();

                    if (drResult == DialogResult.Yes)
                    {
                        arrlstProjects = objDiag.GetSelectedItems();
                    }
                    else if (drResult == DialogResult.No)
                    {
                        arrlstProjects.Add("_USER_PRESSED_NO");
                    }

                    objDiag.Hide();
                }
            }

            return arrlstProjects;
        }

        /// <summary>
        /// Restores the context at time to tool termination.
        /// </summary>
        /// <param name="sender">Object which invoked it.</param>
        /// <param name="args">Optional Arguments.</param>
        public void SetContext(object sender, EntityEventArgs args)
        {
            // Applies a new selection context. With menu items supplied, earlier Edit changes are
            // undone by DisableEdit, each non-separator MenuDetails is enabled or appended, and
            // Navigate is enabled when a double-click editor rule exists. The args are then stored
            // as the select context in the memory manager and handed to the plugin; null args
            // reset the context and clear the Edit changes.
            if (args != null)
            {
                if ((args.MenuItems != null) && (args.MenuItems.Count>0) )
                {
                    ArrayList arrContextMenus = args.MenuItems;
                    DisableEdit();

                    int nIndex;
                    for (nIndex = 0; nIndex < arrContextMenus.Count; nIndex++)
                    {
                        // Separator entries are skipped, and an item preceded by a separator is
                        // passed true so EnableEdit puts a separator before it. Example: Cut,
                        // separator, Rename gives Cut with false and Rename with true. An item
                        // preceded by a non-MenuDetails entry is not processed.
                        if ((arrContextMenus[nIndex] is MenuDetails) && (((MenuDetails)arrContextMenus[nIndex]).MenuName != Constants.MENU_SEPARATOR_TEXT))
                        {
                            if (nIndex != 0)
                            {
                                if (arrContextMenus[nIndex - 1] is MenuDetails)
                                {
                                    if (((MenuDetails)arrContextMenus[nIndex - 1]).MenuName == Constants.MENU_SEPARATOR_TEXT)
                                    {
                                        EnableEdit((MenuDetails)arrContextMenus[nIndex], true);
                                    }
                                    else
                                    {
                                        EnableEdit((MenuDetails)arrContextMenus[nIndex], false);
                                    }
                                }
                            }
                            else
                            {
                                EnableEdit((MenuDetails)arrContextMenus[nIndex], false);
                            }
                        }
                    }

                    EditorRules objEditorRule = new EditorRules();
                    bool bRet = false;
                    
                    // Navigate needs a double-click editor rule in the source view, checked for
                    // the single entity or for a multi-selection of exactly one.
                    if (args.EntityOnEvent != null)
                    {
                        bRet = m_objIRulesMgr.GetEditorRuleForEntity(args.EntityOnEvent.EntityTypeCode, Constants.STRING_DOUBLE_CLICK, args.SourceViewName, ref objEditorRule);
                    }
                    else if (args.EntitiesOnEvent != null)
                    {
                        if (args.EntitiesOnEvent.Count == 1)
                        {
                            bRet = m_objIRulesMgr.GetEditorRuleForEntity(args.EntitiesOnEvent[0].EntityTypeCode, Constants.STRING_DOUBLE_CLICK, args.SourceViewName, ref objEditorRule);
                        }
                    }

                    if (bRet)
                    {
                        m_objIMenuMgr.EnableItem(m_objRM.GetString("NAVIGATE"));
                        m_objIToolbarMgr.EnableItem(m_objRM.GetString("NAVIGATE"));
                        // Recording NAVIGATE with the enable prefix lets DisableEdit disable it
                        // again at the next selection change.
                        m_arrLastMenu.Add(Constants.MENU_REMOVE_STATUS_ENABLE + m_objRM.GetString("NAVIGATE"));
                    }
                }
                else
                {
                    DisableEdit();
                }

                m_objIMemoryMgr.SetSelectContext(args);
                m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().SetSelectContext(args);
            }
            else
            {
                m_objIMemoryMgr.ResetSelectContext();
                DisableEdit();
            }
        }

        /// <summary>
        /// Enables a menu passed.
        /// </summary>
        /// <param name="objMenuDetails">Menu which needs to be Enabled.</param>
        /// <param name="bSeperator">Seperator.</param>
        private void EnableEdit(MenuDetails objMenuDetails, bool bSeperator)
        {
            // Both outcomes are recorded in m_arrLastMenu: an existing item is enabled in menu and
            // toolbar and recorded with the enable prefix; a new item is appended to the Edit menu
            // and recorded with the delete prefix. DisableEdit drops only the first character of
            // each record, so both prefix constants must be one character long.
            if (m_objIMenuMgr.IsExist(objMenuDetails.MenuName.Trim()))
            {
                m_objIMenuMgr.EnableItem(objMenuDetails.MenuName.Trim());
                m_objIToolbarMgr.EnableItem(objMenuDetails.MenuName.Trim());
                m_arrLastMenu.Add(Constants.MENU_REMOVE_STATUS_ENABLE + objMenuDetails.MenuName.Trim());
            }
            else
            {
                if (m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("EDIT")) != null)
                {
                    // A separator goes before the first item appended after DisableEdit, which
                    // sets m_bSeperator, or wherever SetContext found a separator in the source
                    // list.
                    if (bSeperator || m_bSeperator)
                    {
                        ToolStripSeparator objSeperator = new ToolStripSeparator();
                        ((ToolStripDropDownItem)m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("EDIT"))).DropDownItems.Add(objSeperator);
                    }
                    m_objIMenuMgr.AddMenuItem(m_objRM.GetString("EDIT"), objMenuDetails, Constants.EMPTY_STRING, true, ((ToolStripDropDownItem)m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("EDIT"))).DropDownItems.Count + 1);
                    m_arrLastMenu.Add(Constants.MENU_REMOVE_STATUS_DELETE + objMenuDetails.MenuName.Trim());
                    // Cleared so the following items join the same group without another
                    // separator.
                    m_bSeperator = false;
                }
            }
        }

        /// <summary>
        /// Disable all the items added above
        /// </summary>
        private void DisableEdit()
        {
            // Reverses every recorded change: records with the enable prefix are disabled in menu
            // and toolbar, all others are deleted from the menu. Separators left at the end of the
            // Edit menu are then removed, the record is cleared, and m_bSeperator is set so the
            // next appended item starts a new group.
            if (m_arrLastMenu != null)
            {
                for (int nIndex = 0; nIndex < m_arrLastMenu.Count; nIndex++)
                {
                    if (m_arrLastMenu[nIndex].ToString().StartsWith(Constants.EMPTY_STRING + Constants.MENU_REMOVE_STATUS_ENABLE))
                    {
                        string strName = m_arrLastMenu[nIndex].ToString().Substring(1);
                        m_objIMenuMgr.DisableItem(strName);
                        m_objIToolbarMgr.DisableItem(strName);
                    }
                    else
                    {
                        string strName = m_arrLastMenu[nIndex].ToString().Substring(1);
                        m_objIMenuMgr.DeleteItem(strName);
                    }
                }

                bool bFlag = false;
                // Repeats until the last Edit item is not a separator, so several trailing
                // separators are all removed.
                while (!bFlag)
                {
                    if (m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("EDIT")) != null)
                    {
                        if (((ToolStripDropDownItem)m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("EDIT"))).DropDownItems[((ToolStripDropDownItem)m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("EDIT"))).DropDownItems.Count - 1] is ToolStripSeparator)
                        {
                            ((ToolStripDropDownItem)m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("EDIT"))).DropDownItems.RemoveAt(((ToolStripDropDownItem)m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("EDIT"))).DropDownItems.Count - 1);
                        }
                        else
                        {
                            bFlag = true;
                        }
                    }
                    else
                    {
                        bFlag = true;
                    }
                }

                m_arrLastMenu.Clear();
            }
            m_bSeperator = true;
        }
        
        /// <summary>
        /// Condition which determines whether the savemodel dialog needs to be invoked or not.
        /// </summary>
        /// <returns>
        /// true - if save model dialog is to be invoked.
        /// false - otherwise.
        /// </returns>
        private bool CheckToInvokeSaveAllDialog()
        {
            // The Save item's Enabled state stands for unsaved changes here, since
            // DeltaValueChanged sets it from Entity.DeltaChanges.
            CustomMenuItem objMenu = null;
            string strMethodname = "CheckToInvokeSaveAllDialog";

            bool bRet = false;
            if (m_objIMenuMgr != null)
            {
                objMenu = m_objIMenuMgr.FindMenuItemByCode(Constants.MENU_CODE_SAVE);

                if (objMenu != null && objMenu.Enabled)
                    bRet = true;
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodname, "MenuMgr not available", enmExceptionType.Error, Constants.EMPTY_STRING);
            }
            return bRet;
        }

    	#endregion SaveDialo
    	
    	#region Report Methods
        
        /// <summary>
        /// Shows the given report types in a report viewer dialog.
        /// </summary>
        /// <param name="arrReportTypes">Report types to be shown.</param>
        /// <param name="objConnectionInfo">Connection information for the reports.</param>
    	public void ShowReportsInForm(Type[] arrReportTypes, ConnectionInfo objConnectionInfo)
    	{
    	    // Opens a modal report viewer for the given report types and returns after the user
    	    // closes it.
    	    ReportViewerForm objRVForm = new ReportViewerForm(arrReportTypes, objConnectionInfo, m_objIExceptionMgr, m_objRM);
    	    objRVForm.ShowDialog();
        }        	
        #endregion
        
        /// <summary>
        /// Shows the given report document in a report viewer dialog.
        /// </summary>
        /// <param name="CustomReportDocument">Report document to be shown.</param>
        /// <param name="objConnectionInfo">Connection information for the report.</param>
        public void ShowReportDocumentInForm(ReportDocument CustomReportDocument, ConnectionInfo objConnectionInfo)
        {
            // Same modal viewer, built from a prepared report document.
            ReportViewerForm objRVForm = new ReportViewerForm(CustomReportDocument, objConnectionInfo, m_objIExceptionMgr, m_objRM);
            objRVForm.ShowDialog();
        }

        /// <summary>
		/// Event Handler
		/// </summary>
		/// <param name="sender">Source object that raises the event</param>
		/// <param name="args">EntityEventArgs.</param>
        public void EventHandler(object sender, EntityEventArgs args)
        {
            // Handler that InitializeToolEvents attaches to every tool event. It acts on
            // frame-level codes, many raised by DefaultHandler, and ignores the rest; results of
            // the called methods are discarded.
            if (args != null)
            {
                switch (args.EventCode)
                {
                    case Constants.MENU_CODE_REDO:
                        Redo(sender, args);
                        break;
                    case Constants.MENU_CODE_UNDO:
                        Undo(sender, args);
                        break;
                    case Constants.MENU_CODE_RENAME:
                        Rename(sender, args);
                        break;
                    case Constants.MENU_CODE_PROPERTIES:
                        ShowProperties(sender, args);
                        break;
                    case Constants.MENU_CODE_NAVIGATE:
                        Navigate(sender, args);
                        break;
                    case Constants.MENU_CODE_SELECTALL:
                        SelectAll();
                        break;
                    case Constants.MENU_CODE_ABOUT:
                        ShowAbout();
                        break;
                    case Constants.MENU_CODE_TILEVERTICALLY:
                        TileVertically();
                        break;
                    case Constants.MENU_CODE_TILEHORIZONTALLY:
                        TileHorizontally();
                        break;
                    case Constants.MENU_CODE_CASCADE:
                        Cascade();
                        break;
                    case Constants.MENU_CODE_HELP:
                        ShowHelp();
                        break;
                    // Codes 165 and 184 enable the file commands and code 157 disables them; 157
                    // is also the code MainframeClosing raises under the name CloseFileCompleted.
                    case 165:
                        FileMenuEnable();
                        break;
                    case 184:
                        FileMenuEnable();
                        break;
                    case 157:
                        FileMenuDisable();
                        break;
                    case Constants.MENU_CODE_LOCATE:
                        Locate(sender, args);
                        break;
                    case Constants.MENU_CODE_FIND:
                    case Constants.MENU_CODE_REPLACE:
                        FindReplace(sender, args);
                        break;
                    case Constants.MENU_CODE_ZOOMIN:
                        Zoomin();
                        break;
                    case Constants.MENU_CODE_ZOOMOUT:
                        Zoomout();
                        break;
                    default:
                        break;
                }
            }
        }

        #region MainframeCloser

        /// <summary>
        /// Policy which needs to be followed while closing the mainframe.
        /// </summary>
        /// <returns>
        /// true - if mainframe can be closed.
        /// false - otherwise.
        /// </returns>
        public bool MainframeClosing()
        {
            // Closing policy: asks the infrastructure whether the project may close, using the
            // localized CLOSE label. Busy is called on both outcomes and not undone here, so every
            // caller must call NotBusy, as MainFrame_FormClosing does. On success it raises
            // CloseFileCompleted with code 157 and uninitializes the plugin container.
            IPluginContainer objIPluginContainer = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer();
            bool bRet = true; //By default true
            
            bRet = m_objIToolInfrastructure.CheckProjectForSave(m_objRM.GetString("CLOSE"));
            
            Busy();
            if (bRet)
            {
                EntityEventArgs objEntityEventArgs = new EntityEventArgs();
                objEntityEventArgs.EventName = "CloseFileCompleted";
                objEntityEventArgs.EventCode = 157;

                m_objIToolEventMgr.RaiseEvent(null, objEntityEventArgs);

                if (objIPluginContainer != null)
                {
                    objIPluginContainer.Uninitialize();
                } 
            }
            return bRet;
        }

        #endregion
        
        /// <summary>
		/// Navigates to specific document by specific entity.
		/// </summary>
		/// <param name="sender">Object which invoked it.</param>
		/// <param name="args">Current Entity instance.</param>
        public void Navigate(object sender, EntityEventArgs args)
        {
            // Opens an editor for the selected entity. For a single selection a single-click rule
            // in the source view picks the action, with double-click as the fallback; a
            // multi-selection of exactly one always uses double-click. args.Parameter becomes the
            // tree path, and InvokeEditor rejects an empty path, so nothing opens without a
            // parameter. Names longer than MAX_ENTITY_NAME_LENGTH only produce a message.
            if (args != null)
            {
                if (!args.MultipleSelection)
                {
                    Entity objSelectedEntity = args.EntityOnEvent; //Which Entity does this belong it
                    
                    if (objSelectedEntity == null || objSelectedEntity.Name.Length <= Constants.MAX_ENTITY_NAME_LENGTH)
                    {
                        string strParam = Constants.EMPTY_STRING;
                        if (args.Parameter != null)
                        {
                            strParam = args.Parameter.ToString();
                        }

                        if (objSelectedEntity != null)
                        {
							// Loaded through the project manager before the rule lookup, so the
							// editor receives the loaded entity.
							m_objIProjectMgr.LoadEntity(ref objSelectedEntity);

                            EditorRules objEditorRule = new EditorRules();
                            bool bRet = false;
                            bRet = m_objIRulesMgr.GetEditorRuleForEntity(objSelectedEntity.EntityTypeCode, "Single Click", args.SourceViewName, ref objEditorRule);

                            if (!bRet)
                            {
                                InvokeEditor(objSelectedEntity, null, "Double Click", args.SourceViewName, enmUIDisplayLevel.Entity, strParam);
                            }
                            else
                            {
                                InvokeEditor(objSelectedEntity, null, objEditorRule.m_strAction, args.SourceViewName, enmUIDisplayLevel.Entity, strParam);
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(m_objRM.GetString("NAME_MAX_STRING_LENGTH") + " " + Constants.MAX_ENTITY_NAME_LENGTH + " " + m_objRM.GetString("CHARACTERS"), m_objIToolInfrastructure.GetToolName());
                    }
                }
                else if (args.EntitiesOnEvent != null && args.EntitiesOnEvent.Count == 1)
                {
                    Entity objSelectedEntity = args.EntitiesOnEvent[0];

                    if (objSelectedEntity == null || objSelectedEntity.Name.Length <= Constants.MAX_ENTITY_NAME_LENGTH)
                    {
                        string strParam = Constants.EMPTY_STRING;
                        if (args.Parameter != null)
                        {
                            strParam = args.Parameter.ToString();
                        }

                        if (objSelectedEntity != null)
                        {
							m_objIProjectMgr.LoadEntity(ref objSelectedEntity);
                            InvokeEditor(objSelectedEntity, null, "Double Click", args.SourceViewName, enmUIDisplayLevel.Entity, strParam);
                        }
                    }
                    else
                    {
                        MessageBox.Show(m_objRM.GetString("NAME_MAX_STRING_LENGTH") + " " + Constants.MAX_ENTITY_NAME_LENGTH + " " + m_objRM.GetString("CHARACTERS"), m_objIToolInfrastructure.GetToolName());
                    }
                }
            }
        }
        #region DialogInvokers
        
        #region OpenDialog

        /// <summary>
        /// Invokes the default open file dialog.
        /// </summary>
        /// <param name="strDefaultExt">Default extensions of file to be open.</param>
        /// <param name="strFilter">Filter which user can specify for only some of the specified filters.</param>
        /// <param name="blnShowHelp">Indicates whether help to be attached or not.</param>
        /// <returns>
        /// Location of the file to be opened.
        /// </returns>
        public string InvokeOpenDlg(string strDefaultExt, string strFilter, bool blnShowHelp)
        {
            // Shows a single-file open dialog starting in the last visited folder, or the current
            // directory when none is stored; dlgOpenFileDialogFileOk validates the choice before
            // the dialog closes. Returns the chosen path, or null on cancel or a null argument.
            string strFile = null;

            if (strDefaultExt != null && strFilter != null)
            {
                OpenFileDialog dlgOpenFileDialog = new OpenFileDialog();
                dlgOpenFileDialog.FileName = Constants.NULL_STRING;     // Default file name
                dlgOpenFileDialog.ShowHelp = blnShowHelp;

                if (blnShowHelp)
                {
                    dlgOpenFileDialog.HelpRequest += new EventHandler(dlgOpenFileDialogHelpRequest);
                }

                dlgOpenFileDialog.DefaultExt = strDefaultExt;             // Default file extension
                dlgOpenFileDialog.Filter = strFilter;
                // RestoreDirectory puts the process current directory back after the dialog, so
                // the current-directory fallback for InitialDirectory stays the same between
                // calls.
                dlgOpenFileDialog.RestoreDirectory = true;
                dlgOpenFileDialog.CheckFileExists = true;
                dlgOpenFileDialog.CheckPathExists = true;
                dlgOpenFileDialog.DereferenceLinks = true;
                dlgOpenFileDialog.Multiselect = false;

                dlgOpenFileDialog.FileOk += new CancelEventHandler(dlgOpenFileDialogFileOk);
                dlgOpenFileDialog.ValidateNames = true;
                if (m_strLastVisited == Constants.EMPTY_STRING || m_strLastVisited == null)
                {
                    dlgOpenFileDialog.InitialDirectory = System.Environment.CurrentDirectory;
                }
                else
                {
                    dlgOpenFileDialog.InitialDirectory = m_strLastVisited;
                }

                DialogResult result = dlgOpenFileDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    strFile = dlgOpenFileDialog.FileName;
                    string strTempFile = strFile;
                    // Remembers the folder as the text before the last backslash. Example:
                    // C:\Work\plant.xml stores C:\Work. A path whose only backslash is at index 0
                    // leaves the stored folder unchanged.
                    int nLastIndex = strTempFile.LastIndexOf('\\');
                    if (nLastIndex > 0)
                    {
                        m_strLastVisited = strTempFile.Remove(nLastIndex, (strTempFile.Length - nLastIndex));
                    }
                }
            }

            return strFile;
        }
        
        /// <summary>
        /// Invokes the default open file dialog.
        /// </summary>
        /// <param name="strDefaultExt">Default extensions of file to be open.</param>
        /// <param name="strFilter">Filter which user can specify for only some of the specified filters.</param>
        /// <returns>
        /// Location of the file to be opened.
        /// </returns>
        public string InvokeOpenDlg(string strDefaultExt, string strFilter)
        {
            // Same as the overload above, with help always offered.
            string strFile = null;

            if (strDefaultExt != null && strFilter != null)
            {
                OpenFileDialog dlgOpenFileDialog = new OpenFileDialog();
                dlgOpenFileDialog.FileName = Constants.NULL_STRING;     // Default file name
                dlgOpenFileDialog.ShowHelp = true;
                dlgOpenFileDialog.HelpRequest += new EventHandler(dlgOpenFileDialogHelpRequest);
                dlgOpenFileDialog.DefaultExt = strDefaultExt;             // Default file extension
                dlgOpenFileDialog.Filter = strFilter;
                dlgOpenFileDialog.RestoreDirectory = true;
                dlgOpenFileDialog.CheckFileExists = true;
                dlgOpenFileDialog.CheckPathExists = true;
                dlgOpenFileDialog.DereferenceLinks = true;
                dlgOpenFileDialog.Multiselect = false;

                dlgOpenFileDialog.FileOk += new CancelEventHandler(dlgOpenFileDialogFileOk);
                dlgOpenFileDialog.ValidateNames = true;
                if (m_strLastVisited == Constants.EMPTY_STRING || m_strLastVisited == null)
                {
                    dlgOpenFileDialog.InitialDirectory = System.Environment.CurrentDirectory;
                }
                else
                {
                    dlgOpenFileDialog.InitialDirectory = m_strLastVisited;
                }

                DialogResult result = dlgOpenFileDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    strFile = dlgOpenFileDialog.FileName;
                    string strTempFile = strFile;
                    int nLastIndex = strTempFile.LastIndexOf('\\');
                    if (nLastIndex > 0)
                    {
                        m_strLastVisited = strTempFile.Remove(nLastIndex, (strTempFile.Length - nLastIndex));
                    }
                }
            }

            return strFile;
        }
        #endregion OpenDialog
        
        #region NewDialog

        /// <summary>
        /// Invokes save dialog as user can specify the filepath to be saved.
        /// </summary>
        /// <param name="strDefaultExt">Default extension of the file.</param>
        /// <param name="strFilter">Filter which is user specigic.</param>
        /// <param name="blnShowHelp">Indicates whether show help to be enabled.</param>
        /// <returns>
        /// Returns the filepath as per the user selection.
        /// </returns>
        public string InvokeNewDlg(string strDefaultExt, string strFilter, bool blnShowHelp)
        {
            // New-project dialog: titled with NEWPROJECT, overwrite prompt on, validated by
            // objNewFileDialogFileOk. Returns the chosen path or null and remembers its folder
            // like InvokeOpenDlg.
            string strFile = null;

            if (strDefaultExt != null && strFilter != null)
            {
                SaveFileDialog dlgSaveFileDialog = new SaveFileDialog();

                dlgSaveFileDialog.Title = m_objRM.GetString("NEWPROJECT");
                dlgSaveFileDialog.FileName = Constants.EMPTY_STRING;
                dlgSaveFileDialog.DefaultExt = strDefaultExt;				  // Default file extension
                dlgSaveFileDialog.Filter = strFilter;
                dlgSaveFileDialog.ShowHelp = blnShowHelp; 
                if (blnShowHelp)
                {
                    dlgSaveFileDialog.HelpRequest += new EventHandler(objNewFileDialogHelpRequest);
                }

                dlgSaveFileDialog.RestoreDirectory = true;
                dlgSaveFileDialog.DereferenceLinks = true;
                dlgSaveFileDialog.OverwritePrompt = true;
                dlgSaveFileDialog.ValidateNames = true;

                dlgSaveFileDialog.FileOk += new CancelEventHandler(objNewFileDialogFileOk);

                if (m_strLastVisited == Constants.EMPTY_STRING || m_strLastVisited == null)
                {
                    dlgSaveFileDialog.InitialDirectory = System.Environment.CurrentDirectory;
                }
                else
                {
                    dlgSaveFileDialog.InitialDirectory = m_strLastVisited;
                }

                DialogResult result = dlgSaveFileDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    strFile = dlgSaveFileDialog.FileName;
                    int dLastIndex = strFile.LastIndexOf('\\');
                    if (dLastIndex > 0)
                    {
                        m_strLastVisited = strFile.Remove(dLastIndex, (dlgSaveFileDialog.FileName.Length - dLastIndex));
                    }
                }
            }

            return strFile;
        }
        /// <summary>
        /// Invokes save dialog as user can specify the filepath to be saved.
        /// </summary>
        /// <param name="strDefaultExt">Default extension of the file.</param>
        /// <param name="strFilter">Filter which is user specigic.</param>
        /// <returns>
        /// Returns the filepath as per the user selection.
        /// </returns>
        public string InvokeNewDlg(string strDefaultExt, string strFilter)
        {
            // Same as the overload above, with help always offered.
            string strFile = null;

            if (strDefaultExt != null && strFilter != null)
            {
                SaveFileDialog dlgSaveFileDialog = new SaveFileDialog();

                dlgSaveFileDialog.Title = m_objRM.GetString("NEWPROJECT");
                dlgSaveFileDialog.FileName = Constants.EMPTY_STRING;
                dlgSaveFileDialog.DefaultExt = strDefaultExt;				  // Default file extension
                dlgSaveFileDialog.Filter = strFilter;
                dlgSaveFileDialog.ShowHelp = true;
                dlgSaveFileDialog.HelpRequest += new EventHandler(objNewFileDialogHelpRequest);
                dlgSaveFileDialog.RestoreDirectory = true;
                dlgSaveFileDialog.DereferenceLinks = true;
                dlgSaveFileDialog.OverwritePrompt = true;
                dlgSaveFileDialog.ValidateNames = true;

                dlgSaveFileDialog.FileOk += new CancelEventHandler(objNewFileDialogFileOk);

                if (m_strLastVisited == Constants.EMPTY_STRING || m_strLastVisited == null)
                {
                    dlgSaveFileDialog.InitialDirectory = System.Environment.CurrentDirectory;
                }
                else
                {
                    dlgSaveFileDialog.InitialDirectory = m_strLastVisited;
                }

                DialogResult result = dlgSaveFileDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    strFile = dlgSaveFileDialog.FileName;
                    int dLastIndex = strFile.LastIndexOf('\\');
                    if (dLastIndex > 0)
                    {
                        m_strLastVisited = strFile.Remove(dLastIndex, (dlgSaveFileDialog.FileName.Length - dLastIndex));
                    }
                }
            }

            return strFile;
        }
        #endregion NewDialog

        #region SaveDialog

        /// <summary>
        /// This function invokes the save dialog as Saveas.
        /// </summary>
        /// <param name="strDefaultExt">Default extension of the file.</param>
        /// <param name="strFilter">Applciable filter for this save.</param>
        /// <returns>
        /// Returns the filepath where the file has to be saved.
        /// </returns>
        public string InvokeSaveDlg(string strDefaultExt, string strFilter)
        {
            // Save-as dialog: the new-project validator with the SAVEPROJECT title and the save
            // help topic.
            string strFile = null;

            if (strDefaultExt != null && strFilter != null)
            {
                SaveFileDialog dlgSaveFileDialog = new SaveFileDialog();
                dlgSaveFileDialog.Title = m_objRM.GetString("SAVEPROJECT");
                dlgSaveFileDialog.FileName = Constants.EMPTY_STRING;
                dlgSaveFileDialog.DefaultExt = strDefaultExt;				  // Default file extension
                dlgSaveFileDialog.Filter = strFilter;
                dlgSaveFileDialog.ShowHelp = true;
                dlgSaveFileDialog.HelpRequest += new EventHandler(objSaveFileDialogHelpRequest);
                dlgSaveFileDialog.RestoreDirectory = true;
                dlgSaveFileDialog.DereferenceLinks = true;
                dlgSaveFileDialog.OverwritePrompt = true;
                dlgSaveFileDialog.ValidateNames = true;

                dlgSaveFileDialog.FileOk += new CancelEventHandler(objNewFileDialogFileOk);

                if (m_strLastVisited == Constants.EMPTY_STRING || m_strLastVisited == null)
                {
                    dlgSaveFileDialog.InitialDirectory = System.Environment.CurrentDirectory;
                }
                else
                {
                    dlgSaveFileDialog.InitialDirectory = m_strLastVisited;
                }

                DialogResult result = dlgSaveFileDialog.ShowDialog();

                if (result == DialogResult.OK)
                {
                    strFile = dlgSaveFileDialog.FileName;
                    int dLastIndex = strFile.LastIndexOf('\\');
                    if (dLastIndex > 0)
                    {
                        m_strLastVisited = strFile.Remove(dLastIndex, (strFile.Length - dLastIndex));
                    }
                }
            }

            return strFile;
        }

        #endregion SaveDialog
        #endregion Dialog Invokers
        
        /// <summary>
        /// Shows the Main form if all the Initalization is done.
        /// </summary>
        /// <returns>
        /// true - if it is able to Show MainFrame.
        /// false - otherwise.
        /// </returns>
        public bool ShowMainFrame()
        {
            //After Having All The Initialization
            bool bRet = false;
            // Final start-up step: closes the splash, shows the bars and decides which docking
            // windows stay visible. Each content's InfoXML without its extension gives a view
            // code; contents with a code are filtered by licence and by the logged-in user's
            // permissions, and refused ones are hidden at the end. Returns false when resource
            // keys are missing, though the frame is shown either way.
            ArrayList contentstoExcempt = new ArrayList();
            bool bisLicenseNeeded = false;
            bool bViewVisible = false;
            bRet = true;
            IEnumerator objPositionEnum = m_objDockManager.Contents.GetEnumerator();
            m_objIToolInfrastructure.CloseSplash();
            m_objIToolbarMgr.Show();
            m_objIMenuMgr.Show();
            m_objIStatusbarMgr.Show();
            string strMethodName = "ShowMainFrame";
            if (objPositionEnum != null)
            {
                while (objPositionEnum.MoveNext())
                {
                    if (objPositionEnum.Current is Content)
                    {
                        int nViewCode = 0;
                        IPluginContainer objIPluginContainer = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer();
                        
                        // Each content's Control must be a CustomWindow or the cast throws.
                        // Example: InfoXML Tree.xml gives Tree; an InfoXML without a '.' makes
                        // Substring throw.
                        string strViewXML = ((CustomWindow)((Content)objPositionEnum.Current).Control).InfoXML;
                        
                        if (!string.IsNullOrEmpty(strViewXML))
                        {
                            strViewXML = strViewXML.Substring(0, strViewXML.LastIndexOf('.'));
                        }
                        
                        nViewCode = objIPluginContainer.GetIViewMgr().GetViewCode(strViewXML);

                        if (nViewCode != 0)
                        {
                            // The licence is checked only when the plugin asks for one; views the
                            // licence does not cover are collected for hiding.
                            bisLicenseNeeded = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().IsLicenseNeeded();
                            if (bisLicenseNeeded)
                            {
                                if (m_objIToolInfrastructure.GetILicenseMgr().IsViewSupportedbyLicense(((Content)objPositionEnum.Current).Title))
                                {
                                    bViewVisible = true;
                                }
                                else
                                {
                                    contentstoExcempt.Add(((Content)objPositionEnum.Current).Title);
                                }
                            }
                            else
                            {
                                bViewVisible = true;
                            }
                            if (bViewVisible)
                            {
                                // Under user management a non-Admin user's per-view permission
                                // decides; otherwise a content is shown when it is marked Visible.
                                if (m_objIToolInfrastructure.GetIUserMgr().IsUserManagementSupported() && m_objIToolInfrastructure.GetIUserMgr().GetLoginUserRole() != "Admin")
                                {
                                    if (m_objIToolInfrastructure.GetIUserMgr().IsViewSupportedForLoggedInUser(((Content)objPositionEnum.Current).Title))
                                    {
                                        m_objDockManager.ShowContent((Content)objPositionEnum.Current);
                                        m_objIMenuMgr.ShowItem(((Content)objPositionEnum.Current).Title);
                                        m_objIMenuMgr.EnableItem(((Content)objPositionEnum.Current).Title);
                                        m_objIToolbarMgr.ShowItem(((Content)objPositionEnum.Current).Title);
                                        m_objIToolbarMgr.EnableItem(((Content)objPositionEnum.Current).Title);
                                    }
                                    else
                                    {
                                        contentstoExcempt.Add(((Content)objPositionEnum.Current).Title);
                                    }
                                }
                                else if (((Content)objPositionEnum.Current).Visible)
                                {
                                    m_objDockManager.ShowContent((Content)objPositionEnum.Current);
                                    m_objIMenuMgr.ShowItem(((Content)objPositionEnum.Current).Title);
                                    m_objIMenuMgr.EnableItem(((Content)objPositionEnum.Current).Title);
                                    m_objIToolbarMgr.ShowItem(((Content)objPositionEnum.Current).Title);
                                    m_objIToolbarMgr.EnableItem(((Content)objPositionEnum.Current).Title);
                                }
                            }
                        }
                        else
                        {
                            if (((Content)objPositionEnum.Current).Visible)
                            {
                                m_objDockManager.ShowContent((Content)objPositionEnum.Current);
                                m_objIMenuMgr.ShowItem(((Content)objPositionEnum.Current).Title);
                                m_objIMenuMgr.EnableItem(((Content)objPositionEnum.Current).Title);
                                m_objIToolbarMgr.ShowItem(((Content)objPositionEnum.Current).Title);
                                m_objIToolbarMgr.EnableItem(((Content)objPositionEnum.Current).Title);
                            }
                        }
                    }
                    // Both flags are reset so one content's outcome does not carry into the next.
                    bisLicenseNeeded = false;
                    bViewVisible = false;
                }
            }

            // ShowAllContents runs before the refused contents are hidden, so the hiding below
            // settles their final state.
            m_objDockManager.ShowAllContents();

            // Hides each refused content and its menu and toolbar entries, looked up by title.
            for (int nIndex = 0; nIndex < contentstoExcempt.Count; nIndex++)
            {
                m_objDockManager.HideContent(m_objDockManager.Contents[contentstoExcempt[nIndex].ToString()]);
                m_objIMenuMgr.HideItem(m_objDockManager.Contents[contentstoExcempt[nIndex].ToString()].Title);
                m_objIToolbarMgr.HideItem(m_objDockManager.Contents[contentstoExcempt[nIndex].ToString()].Title);
            }

            CustomMenuItem objViewMenu = m_objIMenuMgr.FindParentMenuByName(m_objRM.GetString("VIEW"));
            
            if (objViewMenu != null)
            {
                objViewMenu.Visible = true;
                objViewMenu.VisibleINUI = true;
            }

            ToolStripItem objViewToolbar = m_objIToolbarMgr.FindToolbarButton(m_objRM.GetString("VIEW"));
            
            if (objViewToolbar != null)
            {
                objViewToolbar.Visible = true;
            }

            // Missing resource keys are joined with a comma after each key and logged; the
            // follow-up message is English for en-US and localized otherwise, and the method
            // returns false.
            if (m_objIToolInfrastructure.GetMissingResxKeys().Count > 0)
            {
                string strmissingkeys = string.Empty;

                foreach (string missingkey in m_objIToolInfrastructure.GetMissingResxKeys())
                {
                    strmissingkeys = strmissingkeys + missingkey + ',';
                }

                m_objIExceptionMgr.HandleInfo(this.m_strFileName, strMethodName, "Missing Resource Keys: " + strmissingkeys, enmExceptionType.Error, "Check the resource. Recompile with culture");


                if (System.Threading.Thread.CurrentThread.CurrentCulture.CompareInfo.Name == CultureInfo.GetCultureInfo("en-US").Name)
                {
                    m_objIExceptionMgr.HandleInfo(this.m_strFileName, strMethodName, "Some of the Resource strings are missings.", enmExceptionType.Debug, "Check the resource. Recompile with culture");
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(this.m_strFileName, strMethodName, m_objRM.GetString("WARNING_RESX_MISSING"), enmExceptionType.Debug, m_objRM.GetString("RESX_MISSING_HELP"));
                }

                bRet = false;
            }

            return bRet;
        }

        /// <summary>
        /// For the Specified Entity whether anything has changed/needs to be commited to database or not.
        /// </summary>
        /// <param name="objEntity">Current Entity object.</param>
        public void DeltaValueChanged(Entity objEntity)
        {
            // Enables Save in menu and toolbar when the entity reports pending changes and
            // disables it otherwise; the toolbar button is found by a fixed constant name, the
            // menu item by the localized SAVE string. CheckToInvokeSaveAllDialog reads this state.
            if (objEntity.DeltaChanges)
            {
                m_objIMenuMgr.EnableItem(m_objRM.GetString("SAVE"));
                m_objIToolbarMgr.EnableItem(Constants.DEFAULT_TOOLBAR_BUTTON_SAVE);
            }
            else
            {
                m_objIMenuMgr.DisableItem(m_objRM.GetString("SAVE"));
                m_objIToolbarMgr.DisableItem(Constants.DEFAULT_TOOLBAR_BUTTON_SAVE);
            }
        }
        #region AutoLogOff Stuff
        /// <summary>
        /// Shows AutoLoggOff Form.
        /// </summary>
        public void ShowAutoLogOffForm()
        {
            if (m_AutoLoggOffForm != null)
            {
                m_AutoLoggOffForm.Show();
            }
        }

        /// <summary>
        /// Hides the Auto log off form.
        /// </summary>
        public void HideAutoLogOffForm()
        {
            if (m_AutoLoggOffForm != null)
            {
                m_AutoLoggOffForm.Hide();
            }
        }
        #endregion AutoLogOff Stuff

        /// <summary>
        /// Called when Exit Tool is clicked.
        /// </summary>
        public void ExitTool()
        {
            // Exits without the closing policy: MainFrame_FormClosing is detached first because
            // Application.Exit raises FormClosing on open forms, where the handler could cancel
            // the exit or ask about saving. The ERROR_MESSAGE entry is logged as Critical before
            // exiting.
            string strMethodName = "ExitTool";
            FormClosing -= new FormClosingEventHandler(MainFrame_FormClosing);
            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, m_objRM.GetString("ERROR_MESSAGE"), enmExceptionType.Critical, Constants.EMPTY_STRING);
            Application.Exit();
        }

        /// <summary>
        /// Closes the mainframe.
        /// </summary>
        public void ShutDown()
        {
            // Close goes through MainFrame_FormClosing, so the plugin may veto and unsaved work is
            // checked, unlike ExitTool.
            Close();
        }

        /// <summary>
        /// Invokes the print options from the mainframe.
        /// </summary>
        /// <param name="strTitle">Title to be placed in the form.</param>
        /// <param name="strSelectedOption">Current option which needs to be selected.</param>
        /// <returns>
        /// true - if it show up the print options.
        /// false - otherwise.
        /// </returns>
        public bool InvokePrintOptions(string strTitle, ref string strSelectedOption)
        {
            // On OK the chosen option is written to strSelectedOption; on any other result it
            // keeps the value passed in and false is returned.
            bool bRetVal = true;
            PrintOption objPrntOpt = new PrintOption(m_objIConfigMgr.GetToolIcon(), strTitle);
            objPrntOpt.Localize(m_objCultureInfo, m_objRM);
            objPrntOpt.Initialize();

            if (objPrntOpt.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                strSelectedOption = objPrntOpt.m_strStringOption;
            else
                bRetVal = false;

            return bRetVal;
        }
        /// <summary>
        /// Return the bitmat for the image.
        /// </summary>
        /// <param name="objEntity"> The current Entity.</param>
        /// <param name="strViewName">Name of the View.</param>
        /// <returns>
        /// Bitmap instance.
        /// </returns>
        public Bitmap GetBitMap(Entity objEntity, string strViewName)
        {
            // Builds a bitmap by loading the double-click editor for the entity in the given view:
            // the assembly at the rule's DLL path, the type named by m_strDllNameSpace, then
            // Connect, Localize and Initialize before GetBitMap. Null is returned when no rule
            // exists, the type is missing or not an IView, Initialize fails, or anything throws,
            // which is logged.
            string strMethodName = "GetBitMap";
            Bitmap objbitmap = null;
            EditorRules objEditorRules = new EditorRules(); //To get from the editor rules manager
            bool bRet = false;
            string strAction = Constants.STRING_DOUBLE_CLICK;
            if (objEntity != null)
            {
                if (strViewName != Constants.EMPTY_STRING && strViewName != Constants.NULL_STRING)
                {
                    //Make edit as double click by default
                    bRet = m_objIRulesMgr.GetEditorRuleForEntity(objEntity.EntityTypeCode, strAction, strViewName, ref objEditorRules);
                    if (bRet)
                    {
                        Assembly objAssembly;
                        objAssembly = null;
                        try
                        {
                            objAssembly = Assembly.LoadFrom(objEditorRules.m_strDllPath);
                            if (null != objAssembly)
                            {
                                object objNewInstanceFromEditor = new object();
                                // CreateInstance returns null when the type name is not found in
                                // the assembly, which fails the IView test below.
                                objNewInstanceFromEditor = objAssembly.CreateInstance(objEditorRules.m_strDllNameSpace );
                                if (objNewInstanceFromEditor is IView)
                                {
                                    IView objEditor = (IView)objNewInstanceFromEditor;
                                    objEditor.Connect(objEntity, m_objIToolInfrastructure, objEditorRules);
                                    objEditor.Localize(m_objCultureInfo, m_objRM);
                                    bRet = objEditor.Initialize();

                                    if (bRet)
                                    {
                                        objbitmap = objEditor.GetBitMap();
                                    }
                                }
                            }
                        }
                        catch (Exception excp)
                        {
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, excp.Message, enmExceptionType.Error, excp.StackTrace);
                        }
                    }
                }
            }
            return objbitmap;
        }

        #region Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer components container is disposed here before the base Form
            // cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // MainFrame
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 566);
            this.IsMdiContainer = true;
            this.MinimumSize = new System.Drawing.Size(500, 500);
            this.Name = "MainFrame";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "MainFrame";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainFrame_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
