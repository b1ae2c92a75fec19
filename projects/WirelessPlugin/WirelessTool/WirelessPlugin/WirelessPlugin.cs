/*
 * Hosts the wireless tool inside a plugin framework. It answers the host's plugin, manager and
 * handler calls, forwards many of them to whichever view plugin is current, and owns the project
 * lifecycle (create, open, close) and the jobsite region code. Static fields share one planning
 * editor adaptor, its hosting user control, the diagnostic plugin and the forms that embed them
 * (the create-mesh form, the topology form and the scan form, called the communicator), so static
 * helpers can reach them from other forms. Connect stores the framework managers the other methods
 * use and shows the start form, whose create and open delegates lead to
 * InitializeScanFormAfterDatabaseOpForm. Menu codes and view requests go through SwitchToolView,
 * which closes the current view and builds the next; diagnostic screens place the editor into the
 * right form and restyle entity images and decorators on the UI thread.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Resources;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Security.Permissions;
using System.Diagnostics;
using System.Reflection;

using Honeywell.WirelessTool.DiagnosticView;

using ToolFramework;

using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.DiagnosticView.Presentation;

using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using System.Net.NetworkInformation;
using Honeywell.WirelessTool.WirelessPlugin.PAL;

//using PlanningEditor.DrawLib.DataStatusArgs;
using Honeywell.WirelessTool.DiagnosticView.Common;
using CommonPAL = Honeywell.PCTools.Diagnostics.PAL.CommonPAL;
using Honeywell.WirelessTool.WirelessPlugin.Common;
using System.Security.Cryptography;
using System.Xml;
using System.Windows;
using PlanningEditor.DrawLib.Globals;
using System.Windows.Media;
using System.Security.Principal;
using System.Windows.Media.Imaging;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.AdvancedToolOptionsMenu;
using Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip;
using static Honeywell.WirelessTool.WirelessInterfaces.AVBaseAttributes;
using System.Data;


namespace Honeywell.WirelessTool.WirelessPlugin
{
	/// <summary>
	/// Implements the host's plugin, manager, localization and handler interfaces in one class.
	/// Many instance methods forward to m_objICurrentViewPlugin when one is set, while the static
	/// members hold the shared editor, forms and project state used across the tool.
	/// </summary>
	[Serializable]
	public class WirelessPlugin : IPlugin, IMgr, ILocalizable, IHandler, IDisposable
	{
		#region Attributes

        /// <summary>
        /// The planning editor that the static helpers draw on.
        /// NewInitializationOfEditorsAndControls and InitializePlanningEditorUserControl_Common
        /// point it at objPlanningEditorAdaptor_Common, and InitializeEntities clears it, so
        /// helpers that dereference it throw before either has run; several of them swallow that
        /// exception.
        /// </summary>
        public static IPlanMonEditorX planMonEditor_WirelessPlugin;

        /// <summary>
        /// Borderless, non-top-level form that hosts the adaptor. It is moved between the
        /// create-mesh and topology panels; a WinForms control has one parent, so adding it to one
        /// panel takes it out of the other.
        /// </summary>
        public static PlanningEditorUserControl objPlanningEditorUserControl_Common = null;
        /// <summary>
        /// Create-mesh screen, created on demand by
        /// InitializeCreateMeshNetworkAndPlanningEditorUserControl;
        /// NewInitializationOfEditorsAndControls expects it to exist already when
        /// enumScreenNameAlpha3 is CREATE_MESH_NETWORK.
        /// </summary>
        public static CreateMeshNetwork objCreateMeshNetwork = null;
        /// <summary>
        /// Built once by InitializePlanningEditorAdaptor (reset to null if its setup throws), but
        /// rebuilt on every call of NewInitializationOfEditorsAndControls.
        /// </summary>
        public static PlanningEditorAdaptor objPlanningEditorAdaptor_Common = null;
        /// <summary>
        /// Editing rules the host passes to CustomEntityEditor, kept here for the adaptor's
        /// Connect; null until the host has made that call.
        /// </summary>
        public static EditorRules objEditorRule = null;
        /// <summary>
        /// Culture and resources stored by Localize and handed to the adaptor and to each new view
        /// plugin; they are null if Localize has not run first.
        /// </summary>
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;
        public IStatusbarMgr m_objIStatusbarMgr;
        public IToolbarMgr m_objIToolbarMgr;
        /// <summary>
        /// The active view. While it is null each forwarding method uses its own default: true for
        /// drops, layout events and validation, false for searches and custom editors.
        /// InitializeNewView sets it, and ICurrentViewPlugin_ViewClosed and UninitializeCurrentView
        /// clear it.
        /// </summary>
        public IWirelessViewPlugin m_objICurrentViewPlugin;
        /// <summary>
        /// Created in Initialize and loaded from the INI file there; handed to the diagnostic
        /// plugin and to each view's managers.
        /// </summary>
        public IConfigManager m_objIConfigManager;

        /// <summary>
        /// Tab host form, built once by InitializeMultipleTabsForm and reused afterwards.
        /// </summary>
        private MultipleTabs objMultipleTabs;
        /// <summary>
        /// Created anew by each migration start and hidden at migration end; the end handler relies
        /// on a start having run before it.
        /// </summary>
        private WaitDialog waitDialog;
        /// <summary>
        /// Toolbar items taken from the second tool strip by DisplayToolbar and moved onto the
        /// first.
        /// </summary>
        private ToolStripItem itemPreAllocation;
        private ToolStripItem itemDiagnostic;
        private ToolStripItem itemSiteSurvey;
        
		/// <summary>
		/// File name reported to the exception manager by the catch blocks of the instance methods.
		/// </summary>
		private string m_strfilename = "AWFSPlugin.cs";
		public static bool bTopologyRetrievedSuccessfully_SoHistoryProcessLiveEvents = false;
		/// <summary>
		/// Makes InitializeDiagnosticScreens a one-time setup; it stays false after a failed
		/// attempt, so the next call tries again.
		/// </summary>
		public static bool boolDiagnosticScreensInitialized = false;
		/// <summary>
		/// Static entry point for other forms, set in the constructor to that instance's
		/// InitializeDiagnosticScreens; if more than one instance is built, the last one wins.
		/// </summary>
		public static dlgtypeInitializeDiagnosticScreens dlgInitializeDiagnosticScreens = null;
		/// <summary>
		/// Topology screen; InitializeDiagnosticsDetailedAndPlanningEditorUserControl builds it
		/// once, but NavigateToNetworkTopologyDetailedPage replaces it with a new form on every
		/// call.
		/// </summary>
		public static NetworkTopologyDetailed objNetworkTopologyDetailed = null;
		/// <summary>
		/// True once the shared editor user control exists;
		/// InitializePlanningEditorUserControl_Common does nothing while it is set.
		/// </summary>
		public static bool boolPlanningEditorUserControlInitialized_Common = false;
		/// <summary>
		/// When false, CanMainFrameBeClosed still closes the communicator and saves, but skips the
		/// exit question.
		/// </summary>
		public static bool ExitConfirmationNeeded = true;

        /// <summary>
        /// Framework managers captured by Connect (the comm manager by Initialize). They are static
        /// so the static project and screen helpers can use them, which means those helpers only
        /// work after Connect has run.
        /// </summary>
        public static IToolInfrastructure m_objIToolInfrastructure = null;
        public static IExceptionMgr m_objIExceptionMgr = null;
        public static IMigrationMgr migrationMgr = null;
        public static IProjectMgr m_objIProjectMgr = null;
        public static IMenuMgr m_objIMenuMgr = null;
        public static IMainFrame m_objIMainFrame = null;
        public static ICommManager m_objICommManager = null;

        public static bool bIsUSBWasNotCompatibale = false;

        public static BaseFormTillDatabaseOp objBaseFormTillDatabaseOp = null;
        public static Dictionary<int, KeyValuePair<string, string>> lstIndexToSerialNumSLCMapping = new Dictionary<int, KeyValuePair<string, string>>();
        public static string strMessage = "Unable to find SWIFT Tools Help file, Please reinstall the application for launching the Help file.";
        public static string strFileName = System.Windows.Forms.Application.StartupPath + "\\Help\\SWIFT_Tools.chm";
        /// <summary>
        /// Set by LoadAScreen when the user picks stored topology results and cleared before an
        /// online retrieval; while set, DisplayNetworkTopologyResultsInADatagrid does not start
        /// live events.
        /// </summary>
        public static bool bOfflineForLiveEvents = false;

		#region Enumerations
        public enum JobOperation
        {
            Create,
            Open,
            Edit,
            Close
        }

        public enum NetworkTopologyEditorOnWhichScreen
        {
            MESH_CONFIGURATION,
            NETWORK_TOPOLOGY_DETAILED,
            NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FROM_SCAN_FORM,
            NONE
        }

        /// <summary>
        /// Region codes kept as text in the jobsite's GroupId property; SetRegionMaxChannel maps 1
        /// to 36 channels and 2 to 29, and GetJobsiteRegionCode reads a blank GroupId as 1.
        /// </summary>
        public const int I_NA_REGION_CODE = 1;
        public const int I_AUS_REGION_CODE = 2;        

        /// <summary>
        /// This enum holds the visible screens
        /// </summary>
        public enum ScreenName
        {
            WELCOME,
            SITE_SURVEY,
            PROFILE_ASSIGNMENT,
            MESH_CONFIGURATION,
            SYSTEM_DIAGNOSTICS,
            DEVICE_UPDATE,
            /// <summary>
            /// LoadAScreen runs the scan, connect and retrieve flow for this entry before showing
            /// the tabular grid; InitializeNewView selects it for the NETWORKSTAT view.
            /// </summary>
            TABULAR_TOPOLOGY_FOR_ALPHA2
        }

        /// <summary>
        /// Values of enumScreenNameAlpha3; the layout helpers test for CREATE_MESH_NETWORK to pick
        /// the create-mesh layout and use the topology layout for every other value.
        /// </summary>
        public enum ScreenNameAlpha3
        {
            PROFILE_ASSIGNMENT,
            CREATE_MESH_NETWORK,
            CREATE_MESH_NETWORK_FULL_SCREEN_TOPOLOGY,
            NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL,
            NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FULL_SCREEN,
            NETWORKSTAT_FULLSCREEN,
            NONE
        }

        private bool bIsAlpha2 = true;
		#endregion Enumerations
		#endregion Attributes
		#region Properties

        /// <summary>
        /// Only read by the methods here; its starting value NONE sends them down the topology
        /// branch.
        /// </summary>
        public static ScreenNameAlpha3 enumScreenNameAlpha3 = ScreenNameAlpha3.NONE;

        private static Entity rootEntity = null;
        /// <summary>
        /// Zoom thresholds for ZoomSlider_ValueChanged: the slider is held at 38 or above, and
        /// crossing 50 in either direction shows or hides arrowheads and connection labels.
        /// </summary>
        private int nZoomPercentageArr = 50;
        private int nZoomPercentageMin = 38;
        /// <summary>
        /// Channel count for the open jobsite's region, rewritten by SetRegionMaxChannel each time
        /// a project opens; 36 until then.
        /// </summary>
        public static int IMAXChannels = 36;
        public const int IMAXNAChannels = 36;
        public const int IMAXAUSChannels = 29;
        public const string HARDWARE_VERSION = "Hardware Version";
        public const string BOOTLOADER_VERSION = "Bootloader Version";

        /// <summary>
        /// Root entity of the open project, taken from open and create events (codes 165 and 184)
        /// in EventHandler and handed to the tabs and tabular topology forms; UpdateSiteLocation
        /// searches its children.
        /// </summary>
        public static Entity m_objRootEntity
		{
            get { return rootEntity; }
            set { rootEntity = value; }
		}
		#endregion Properties

		#region Methods
        /// <summary>
        /// Binds the static delegates to this instance and resets the static ProjectStatus, so
        /// constructing another instance also resets an open project's status.
        /// </summary>
        public WirelessPlugin()
		{
            dlgInitializeDiagnosticsPlugin = new dlgtypeInitializeDiagnosticsPlugin(InitializeDiagnosticsPlugin);
            dlgInitializeDiagnosticScreens = new dlgtypeInitializeDiagnosticScreens(InitializeDiagnosticScreens);
			ProjectStatus = ProjectStatus.None;
		}

        /// <summary>
        /// Shared diagnostic plugin, created lazily by InitializeDiagnosticsPlugin and cleared by
        /// InitializeEntities. It is a separate object from m_objICurrentViewPlugin, except where
        /// SetSelectContext or LoadAScreen copy one into the other.
        /// </summary>
        public static DiagnosticPlugin objDiagnosticPlugin = null;
        public static AdvancedFunctions objAdvancedFunctions = new AdvancedFunctions();
        public static dlgtypeInitializeDiagnosticsPlugin dlgInitializeDiagnosticsPlugin = null;

        /// <summary>
        /// Delegate types for cross-thread calls: the static helpers re-invoke themselves through
        /// these on the docking manager's outer control when called off its thread.
        /// </summary>
        public delegate bool dlgtypeInitializeDiagnosticScreens();
        public delegate void dlgtypeInitializeDiagnosticsPlugin();
        private delegate void delChangeImages();
        private delegate void deltypeShowOrHideDecorators_Bottom(bool bShow);
        private delegate void deltypeShowOrHideDecorators_Central(bool bShowCentralUpper, bool bShowCentralLower);
        private delegate void deltypeShowOrHideDecorators_Image(bool bShow);

        /// <summary>
        /// Shows a new wait dialog for the duration of a project migration and sets
        /// HideBRISARIAMigrationAlert on the event args before the migration goes on.
        /// </summary>
        private void migrationMgr_ProjectMigrationStart(object arg1, ProjectMigrationStartEventArgs arg2)
        {
            waitDialog = new WaitDialog();
            waitDialog.Show();            

            arg2.HideBRISARIAMigrationAlert = true;
        }

        /// <summary>
        /// Hides the dialog opened by ProjectMigrationStart; when the event arrives on another
        /// thread, BeginInvoke posts the hide to the dialog's thread without waiting for it.
        /// </summary>
        private void migrationMgr_ProjectMigrationEnd(object arg1, ProjectMigrationEndEventArgs arg2)
        {
            Action delAction = new Action(() =>
            {
                waitDialog.Hide();
            });
            if (waitDialog.InvokeRequired)
            {
                waitDialog.BeginInvoke(delAction);
            }
            else
            {
                delAction();
            }
        }

        private void worker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            waitDialog.Show();
        }

        /// <summary>
        /// Writes in config file the specified settings with the new values
        /// </summary>
        /// <param name="strKey">Key</param>
        /// <param name="value">Configuration value</param>
        /// <returns>0 on success, -1 on exception</returns>
        public static int writeConfigSettings(string strKey, string value)
        {
            try
            {
                var configFile = Assembly.GetEntryAssembly().Location + ".config";
                var doc = new XmlDocument();
                doc.Load(configFile);
                var appSettingsNode = doc.SelectSingleNode("//appSettings");

                // A config without appSettings goes to the catch and returns -1, leaving the file
                // unchanged.
                if (appSettingsNode == null)
                {
                    throw new InvalidOperationException();
                }
                XmlElement childNode = null;
                // The //add path matches <add> elements anywhere in the document, not only under
                // appSettings, so a same-key <add> in another section would be the one updated.
                foreach (XmlNode addNode in appSettingsNode.SelectNodes("//add"))
                {
                    XmlElement addElement = addNode as XmlElement;
                    if (addElement != null && addElement.GetAttribute("key") == strKey)
                    {
                        childNode = addElement;
                        break;
                    }
                }

                if (childNode != null)
                {
                    childNode.SetAttribute("value", value);
                }
                else
                {
                    childNode = doc.CreateElement("add");
                    childNode.SetAttribute("key", strKey);
                    childNode.SetAttribute("value", value);
                    appSettingsNode.AppendChild(childNode);
                }
                // Save writes back to the same path; a locked or read-only file also ends in -1.
                doc.Save(configFile);
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Initialize PE event handlers, especially the event for auto-connection failure
        /// </summary>
        /// <param name="planMonEditor"></param>
        /// <param name="sourceView"></param>
        /// <param name="editorEntity"></param>
        public void InitializePlanningEditorEvents(IPlanMonEditorX planMonEditor, string sourceView, Entity editorEntity)
        {
            planMonEditor.Canvas.EntityDrawing.AutoConnectionFailedToFindPath += new Action<AutoConnectPathFailEventArgs>(GraphicalEntity_AutoConnectionFailedToFindPath);
        }

        /// <summary>
        /// Raised on failure to find an autoconnection path between blocks/nodes
        /// </summary>
        /// <param name="e">Autoconnection failure args</param>
        public void GraphicalEntity_AutoConnectionFailedToFindPath(AutoConnectPathFailEventArgs e)
        {
        }

        /// <summary>
        /// Validates a Drag&Drop operation.
        /// </summary>
        /// <param name="objSourceEntity">Dragged entity.</param>
        /// <param name="objDestinationEntity">Entity over which the source entity is dragged.</param>
        /// <returns>True if drop is possible</returns>
        public bool CanEntityDrop(Entity objSourceEntity, Entity objDestinationEntity)
        {
            if ((m_objICurrentViewPlugin == null) ||
                m_objICurrentViewPlugin.CanEntityDrop(objSourceEntity, objDestinationEntity))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This function decides whether the custom search functionality is supported or not.
        /// </summary>
        /// <param name="Entities">Input&OutPut: List of entities to be searched</param>
        /// <param name="Properties">Input&OutPut: List of properties names</param>
        /// <param name="Attributes">Input&OutPut: List of properties attributes</param>
        /// <returns>True if supported and custom search has been performed</returns>
        public bool CustomSearchSupporter(string[] strEntityList, string[] strPropertyList, string[] strAttributeList)
        {
            if ((m_objICurrentViewPlugin != null) && m_objICurrentViewPlugin.CustomSearchSupporter(strEntityList, strPropertyList, strAttributeList))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// This function decides whether the Custom Entity Editor (probably used for some properties 
        /// that have a custom editor) is supported or not. The editing Rules have also been supplied.
        /// </summary>
        /// <param name="objEntity">Input: The entity to be edited</param>
        /// <param name="objEditorRuleParam">Input: The editing rules of the IDE</param>
        public bool CustomEntityEditor(ref object objEntity, EditorRules objEditorRuleParam)
        {
            objEditorRule = objEditorRuleParam;
            NewInitializationOfEditorsAndControls();
            return true;
        }

        /// <summary>
        /// Replaces the editor's whole tooltip configuration with fixed values, varying only
        /// IsEnable; does nothing before planMonEditor_WirelessPlugin is set.
        /// </summary>
        public void EnablePlanningEditorTooltip(bool enable)
        {
            if (planMonEditor_WirelessPlugin != null)
            {
                ToolTipConfig config = new ToolTipConfig
                {
                    BackBrush = Brushes.Gray,
                    ForeBrush = Brushes.Black,
                    IsEnable = enable,
                    MaxWidth = 200,
                    ShowDelay = 1000,
                    ShowDuration = 60000,
                    Text = "Welcome"
                };

                // Set tooltip settings
                planMonEditor_WirelessPlugin.SetToolTipConfig(config);
            }
        }

        /// <summary>
        /// Builds a new adaptor on each call and wires it in a fixed order: the diagnostic plugin
        /// must exist and have read the topology entity before Connect, because Connect receives
        /// entCurrentNetworkTopology. Localize and Initialize follow, then the adaptor is wrapped
        /// in the shared user control and placed in the create-mesh or topology panel.
        /// </summary>
        private void NewInitializationOfEditorsAndControls()
        {
            objPlanningEditorAdaptor_Common = new PlanningEditorAdaptor();
            InitializeDiagnosticsPlugin();
            objDiagnosticPlugin.ReadNetworkTopologyEntity();
            objPlanningEditorAdaptor_Common.Connect(objDiagnosticPlugin.entCurrentNetworkTopology, m_objIToolInfrastructure, objEditorRule);

            objPlanningEditorAdaptor_Common.Localize(m_objCultureInfo, m_objRM);
            objPlanningEditorAdaptor_Common.Dock = DockStyle.Fill;
            objPlanningEditorAdaptor_Common.Initialize();

            objPlanningEditorUserControl_Common = new PlanningEditorUserControl();
            objPlanningEditorUserControl_Common.ControlBox = false;
            objPlanningEditorUserControl_Common.TopLevel = false;
            objPlanningEditorUserControl_Common.FormBorderStyle = FormBorderStyle.None;
            objPlanningEditorUserControl_Common.Dock = DockStyle.Fill;
            objPlanningEditorUserControl_Common.Show();
            objPlanningEditorUserControl_Common.Controls.Add(objPlanningEditorAdaptor_Common);

            // The target form must already exist, objCreateMeshNetwork for CREATE_MESH_NETWORK and
            // objNetworkTopologyDetailed for any other value; otherwise a NullReferenceException
            // leaves the setup half done.
            if (enumScreenNameAlpha3 == ScreenNameAlpha3.CREATE_MESH_NETWORK)
            {
                objCreateMeshNetwork.panelPlanningEditor.Controls.Add(objPlanningEditorUserControl_Common);
            }
            else
            {
                objNetworkTopologyDetailed.panelPlanningEditor.Controls.Add(objPlanningEditorUserControl_Common);
            }                

            // From here on the static helpers draw on this new adaptor.
            planMonEditor_WirelessPlugin = objPlanningEditorAdaptor_Common;

            // Set default tooltip configuration
            ToolTipConfig config = new ToolTipConfig
            {
                BackBrush = Brushes.Gray,
                ForeBrush = Brushes.Black,
                IsEnable = true,
                MaxWidth = 200,
                ShowDelay = 1000,
                ShowDuration = 60000,
                Text = "Welcome"
            };
            // Set tooltip settings
            planMonEditor_WirelessPlugin.SetToolTipConfig(config);

            // Bind slider for BirdEye zoom
            planMonEditor_WirelessPlugin.BirdsEyeView.ZoomSlider.ValueChanged += ZoomSlider_ValueChanged;

            // Bind the canvas context menu
            planMonEditor_WirelessPlugin.Canvas.ContextMenuUpdated += Canvas_ContextMenuUpdated;

            // Rulers, toolbar, bird's eye view, pole direction and info bar start hidden;
            // SetPlanningEditorPropertiesBasedOnScreenName later shows the bird's eye view again
            // on topology screens.
            planMonEditor_WirelessPlugin.Ruler.IsVisible = false;
            planMonEditor_WirelessPlugin.ToolBar.IsVisible = false;
            planMonEditor_WirelessPlugin.BirdsEyeView.IsVisible = false;
            planMonEditor_WirelessPlugin.PoleDirection.IsVisible = false;
            planMonEditor_WirelessPlugin.InfoBar.IsVisible = false;

            // The create-mesh form becomes a borderless child with its grid filled before Show,
            // goes into the communicator's panel, and turns entity tooltips off; the normal
            // gateway-selection screen goes through ShowNetworkTopologyInCommunicator with
            // tooltips on. Other screen values add no form to the panel.
            if (enumScreenNameAlpha3 == ScreenNameAlpha3.CREATE_MESH_NETWORK)
            {
                objCreateMeshNetwork.ControlBox = false;
                objCreateMeshNetwork.TopLevel = false;

                objCreateMeshNetwork.FormBorderStyle = FormBorderStyle.None;
                objCreateMeshNetwork.PopulateDatagrid();
                objCreateMeshNetwork.Show();

                objScanForm.panelChildForAnyCustomWindow.Controls.Add(objCreateMeshNetwork);

                objScanForm.WindowState = FormWindowState.Maximized;

                //if this is create network, not need tooltip in entity
                EnablePlanningEditorTooltip(false);
            }
            else if (enumScreenNameAlpha3 == ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL)
            {
                ShowNetworkTopologyInCommunicator();

                //if this is system diag, show tooltip in entity
                EnablePlanningEditorTooltip(true);
            }

            // The communicator is attached to the main frame as a floating child for every screen
            // value; only the create-mesh screen is also activated as a docked window.
            m_objIToolInfrastructure.GetIMainFrame().GetIDocumentMgr().AddChildToMainFrame(objScanForm, enmFormStyle.Floating);
            if (enumScreenNameAlpha3 == ScreenNameAlpha3.CREATE_MESH_NETWORK)
            {
                m_objIToolInfrastructure.GetIMainFrame().GetIDocumentMgr().CustomDockWindow_Activated(objCreateMeshNetwork, null);
            }

            // Set last, so InitializePlanningEditorUserControl_Common will not replace this user
            // control afterwards; an exception earlier leaves it false.
            boolPlanningEditorUserControlInitialized_Common = true;
        }

        /// <summary>
        /// Shows the topology screen in the communicator's panel, the communicator maximized.
        /// </summary>
        private static void ShowNetworkTopologyInCommunicator()
        {
            // objNetworkTopologyDetailed must already exist; it is docked to fill the
            // communicator's custom-window panel.
            objNetworkTopologyDetailed.ControlBox = false;
            objNetworkTopologyDetailed.TopLevel = false;
            objNetworkTopologyDetailed.FormBorderStyle = FormBorderStyle.None;
            objNetworkTopologyDetailed.Dock = DockStyle.Fill;
            objNetworkTopologyDetailed.Show();

            objScanForm.panelChildForAnyCustomWindow.Controls.Add(objNetworkTopologyDetailed);

            objScanForm.WindowState = FormWindowState.Maximized;
        }

        /// <summary>
        /// Event handler for generating context menu for shape
        /// </summary>
        /// <param name="args">ContextMenuUpdatedEventArgs</param>
        /// <returns>IEnumerable<MenuItem></returns>
        private IEnumerable<System.Windows.Controls.MenuItem> Canvas_ContextMenuUpdated(ContextMenuUpdatedEventArgs args)
        {
            args.Cancel = false;
            return new List<System.Windows.Controls.MenuItem>();
        }

		/// <summary>
		/// One-time setup: ensures the diagnostic plugin, builds the create-mesh or topology
		/// screen, puts it in the communicator, maximizes the communicator and attaches it to the
		/// main frame. Returns true only on the call that completes it; later calls and failed ones
		/// return false, and a failure leaves the flag clear so it can be retried.
		/// </summary>
		public bool InitializeDiagnosticScreens()
		{
		    try
		    {
		        if (!boolDiagnosticScreensInitialized)
		        {
		            InitializeDiagnosticsPlugin();

		            // The create-mesh path is taken when either the globally selected view is
		            // CREATE_NETWORK or the screen value is CREATE_MESH_NETWORK.
		            if (ToolGlobals.enumViewSelected == ToolGlobals.ViewSelected.CREATE_NETWORK ||
		                enumScreenNameAlpha3 == ScreenNameAlpha3.CREATE_MESH_NETWORK)
		            {
		                InitializeCreateMeshNetworkAndPlanningEditorUserControl();
		                objScanForm.panelChildForAnyCustomWindow.Controls.Add(objCreateMeshNetwork);
		            }
		            else
		            {
		                InitializeDiagnosticsDetailedAndPlanningEditorUserControl();
		                objScanForm.panelChildForAnyCustomWindow.Controls.Add(objNetworkTopologyDetailed);
		            }

		            objScanForm.WindowState = FormWindowState.Maximized;

		            m_objIToolInfrastructure.GetIMainFrame().GetIDocumentMgr().AddChildToMainFrame(objScanForm,
		                enmFormStyle.Floating);

		            m_objIToolInfrastructure.GetIMainFrame().GetIDocumentMgr().CustomDockWindow_Activated(
		                objCreateMeshNetwork, null);

		            boolDiagnosticScreensInitialized = true;
		            return true;
		        }
		    }
		    catch (Exception)
		    {
		    }
		    return false;
		}

		/// <summary>
		/// The adaptor must exist before the user control, because the user control setup adds the
		/// adaptor to itself and points planMonEditor_WirelessPlugin at it. The topology form is
		/// built once with the editor in its panel, then shown, and the create-mesh form is hidden.
		/// </summary>
		public void InitializeDiagnosticsDetailedAndPlanningEditorUserControl()
		{
			InitializePlanningEditorAdaptor();
			InitializePlanningEditorUserControl_Common();
			if (objNetworkTopologyDetailed == null)
			{
                objNetworkTopologyDetailed = new NetworkTopologyDetailed();
				objNetworkTopologyDetailed.panelPlanningEditor.Controls.Add(objPlanningEditorUserControl_Common);

				objNetworkTopologyDetailed.ControlBox = false;
				objNetworkTopologyDetailed.TopLevel = false;
				objNetworkTopologyDetailed.Dock = DockStyle.Fill;
				objNetworkTopologyDetailed.FormBorderStyle = FormBorderStyle.None;
			}

			objPlanningEditorUserControl_Common.Show();
			// A failing first Show is tried once more; a second failure is ignored.
			try
			{
				objNetworkTopologyDetailed.Show();
			}
			catch
			{
				try
				{
					objNetworkTopologyDetailed.Show();
				}
				catch
				{
				}
			}
			if (objCreateMeshNetwork != null)
			{
				objCreateMeshNetwork.Hide();
			}
		}

		/// <summary>
		/// Builds the create-mesh form once and docks it left in the communicator's table layout,
		/// with the scan panel filling the rest. The grid is populated before Show; if either
		/// throws, Show alone is retried. Every exception is swallowed, so a failure can leave the
		/// screen partly set up.
		/// </summary>
		private void InitializeCreateMeshNetworkAndPlanningEditorUserControl()
		{
			try
			{
				if (objCreateMeshNetwork == null)
				{
                    objCreateMeshNetwork = new CreateMeshNetwork();
				}
				// The Contains check keeps repeated calls from re-adding; adding here detaches the
				// user control from the topology form's panel.
				if (!objCreateMeshNetwork.panelPlanningEditor.Controls.Contains(objPlanningEditorUserControl_Common))
				{
					objCreateMeshNetwork.panelPlanningEditor.Controls.Add(objPlanningEditorUserControl_Common);
				}

				objCreateMeshNetwork.ControlBox = false;
				objCreateMeshNetwork.TopLevel = false;
				objCreateMeshNetwork.Dock = DockStyle.Left;
				objCreateMeshNetwork.FormBorderStyle = FormBorderStyle.None;

				// Setting Parent places the form straight into tableLayoutPanel1; PerformAutoScale
				// then rescales the communicator for the new layout.
				objCreateMeshNetwork.Parent = objScanForm.tableLayoutPanel1;
				objScanForm.panScan.Dock = DockStyle.Fill;
				objCreateMeshNetwork.BringToFront();
				objScanForm.PerformAutoScale();

				objPlanningEditorUserControl_Common.Show();
				try
				{
					objCreateMeshNetwork.PopulateDatagrid();
					objCreateMeshNetwork.Show();
				}
				catch
				{
					try
					{
						objCreateMeshNetwork.Show();
					}
					catch
					{
					}
				}
				if (objNetworkTopologyDetailed != null)
				{
					objNetworkTopologyDetailed.Hide();
				}
			}
			catch
			{

			}
		}

		/// <summary>
		/// Always builds a new topology form, fills its extra menu from a fresh ToolOptionsHolder,
		/// shows it maximized in the communicator, hides the create-mesh form, turns all five
		/// connection-line flags on and readjusts the screen. The shared adaptor must exist if the
		/// editor user control has not been built yet.
		/// </summary>
		public static void NavigateToNetworkTopologyDetailedPage()
		{
            objNetworkTopologyDetailed = new NetworkTopologyDetailed();

			InitializePlanningEditorUserControl_Common();
			objNetworkTopologyDetailed.ControlBox = false;
			objNetworkTopologyDetailed.TopLevel = false;
			objNetworkTopologyDetailed.Dock = DockStyle.Fill;
			objNetworkTopologyDetailed.FormBorderStyle = FormBorderStyle.None;
			objScanForm.panelChildForAnyCustomWindow.Controls.Add(objNetworkTopologyDetailed);

			objScanForm.WindowState = FormWindowState.Maximized;

			ToolOptionsHolder objToolOptionsHolder = new ToolOptionsHolder();
			objNetworkTopologyDetailed.fillExtraMenu(objToolOptionsHolder);

			objNetworkTopologyDetailed.Show();
			objPlanningEditorUserControl_Common.Show();
			if (objCreateMeshNetwork != null)
			{
				objCreateMeshNetwork.Hide();
			}

			// dlgHideShowConnectionLines is a static delegate on DiagnosticPlugin and must be
			// assigned before this call, since invoking a null delegate throws.
			DiagnosticPlugin.dlgHideShowConnectionLines(true, true, true, true, true);
			objNetworkTopologyDetailed.ReadjustScreen(true, true, true, false);
		}
        
		/// <summary>
		/// Creates the shared editor user control once per flag. The adaptor must already exist,
		/// because planMonEditor_WirelessPlugin is set to it and its ToolBar is used at once; a
		/// null adaptor throws here before the flag is set.
		/// </summary>
		private static void InitializePlanningEditorUserControl_Common()
		{
			if (!boolPlanningEditorUserControlInitialized_Common)
			{
                objPlanningEditorUserControl_Common = new PlanningEditorUserControl();
				objPlanningEditorUserControl_Common.ControlBox = false;
				objPlanningEditorUserControl_Common.TopLevel = false;
				objPlanningEditorUserControl_Common.FormBorderStyle = FormBorderStyle.None;
				objPlanningEditorUserControl_Common.Dock = DockStyle.Fill;
				objPlanningEditorUserControl_Common.Show();
				objPlanningEditorUserControl_Common.Controls.Add(objPlanningEditorAdaptor_Common);

                planMonEditor_WirelessPlugin = objPlanningEditorAdaptor_Common;
                planMonEditor_WirelessPlugin.ToolBar.IsVisible = false;
                planMonEditor_WirelessPlugin.InfoBar.IsVisible = false;
                planMonEditor_WirelessPlugin.Ruler.IsVisible = false;
                planMonEditor_WirelessPlugin.Canvas.BackBrush = Brushes.White;
                planMonEditor_WirelessPlugin.PoleDirection.IsVisible = false;
                planMonEditor_WirelessPlugin.BirdsEyeView.IsVisible = false;

				boolPlanningEditorUserControlInitialized_Common = true;
			}
		}

        /// <summary>
        /// Resets scroll and zoom for the current screen, then sizes the canvas to enclose every
        /// slot. The background and size steps swallow their errors, but
        /// FitEditorAsPerEntities_NoScaling is not wrapped, so its exceptions, such as a null form,
        /// reach the caller.
        /// </summary>
        public static void FitEditorAsPerEntities()
        {
            try
            {
                planMonEditor_WirelessPlugin.Canvas.BackBrush = Brushes.White;
            }
            catch { }            
            FitEditorAsPerEntities_NoScaling();
            try
            {
                planMonEditor_WirelessPlugin.Canvas.Size = GetRightmostBottommostEntitysCoordinates();
            }
            catch { }
        }

        /// <summary>
        /// Scrolls the screen's editor panel back to its top-left corner and sets the bird's eye
        /// zoom to 75 on the create-mesh screen and 100 on any other; the matching form must exist.
        /// </summary>
        public static void FitEditorAsPerEntities_NoScaling()
        {
            planMonEditor_WirelessPlugin.Canvas.BackBrush = Brushes.White;

            if (enumScreenNameAlpha3 == ScreenNameAlpha3.CREATE_MESH_NETWORK)
            {
                objCreateMeshNetwork.panelPlanningEditor.AutoScroll = true;
                objCreateMeshNetwork.panelPlanningEditor.VerticalScroll.Value = 0;
                objCreateMeshNetwork.panelPlanningEditor.HorizontalScroll.Value = 0;

                planMonEditor_WirelessPlugin.BirdsEyeView.ZoomPercentage = 75;
            }
            else
            {
                objNetworkTopologyDetailed.panelPlanningEditor.AutoScroll = true;
                objNetworkTopologyDetailed.panelPlanningEditor.VerticalScroll.Value = 0;
                objNetworkTopologyDetailed.panelPlanningEditor.HorizontalScroll.Value = 0;

                planMonEditor_WirelessPlugin.BirdsEyeView.ZoomPercentage = 100;
            }
        }

        /// <summary>
        /// Canvas size as the largest slot X and Y, with a floor of 1300 by 1200, plus a margin of
        /// 200 on each axis. Example: slots at (1500, 400) and (900, 950) give 1500 and 1200, so
        /// 1700 by 1400; with no slots the result is 1500 by 1400.
        /// </summary>
        public static System.Windows.Size GetRightmostBottommostEntitysCoordinates()
        {
            System.Windows.Size objRightmostBottommostEntity = new System.Windows.Size(1300, 1200);

            try
            {
                if (
                    objDiagnosticPlugin != null &&
                    objDiagnosticPlugin.lstSlotWithXAndYCoordinates != null &&
                    objDiagnosticPlugin.lstSlotWithXAndYCoordinates.Count > 0
                   )
                {
                    for (int nIndex = 0; nIndex < objDiagnosticPlugin.lstSlotWithXAndYCoordinates.Count; nIndex++)
                    {
                        if (objRightmostBottommostEntity.Width < objDiagnosticPlugin.lstSlotWithXAndYCoordinates[nIndex].nX)
                        {
                            objRightmostBottommostEntity.Width = objDiagnosticPlugin.lstSlotWithXAndYCoordinates[nIndex].nX;
                        }
                        if (objRightmostBottommostEntity.Height < objDiagnosticPlugin.lstSlotWithXAndYCoordinates[nIndex].nY)
                        {
                            objRightmostBottommostEntity.Height = objDiagnosticPlugin.lstSlotWithXAndYCoordinates[nIndex].nY;
                        }
                    }
                }

                objRightmostBottommostEntity.Width = objRightmostBottommostEntity.Width + 200;
                objRightmostBottommostEntity.Height = objRightmostBottommostEntity.Height + 200;

                return objRightmostBottommostEntity;
            }
            catch { objRightmostBottommostEntity = new System.Windows.Size(1300, 1200); }
            
            // Reached only when the first block throws, which has reset the size to 1300 by 1200;
            // this path reads each entity's "Coordinates" property instead of the slot list.
            try
            {
                if (objDiagnosticPlugin.m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    var d = new GetRightmostBottommostEntitysCoordinates_Callback(GetRightmostBottommostEntitysCoordinates);
                    objDiagnosticPlugin.m_objDockingMgr.OuterControl.Invoke(d, new object[] { });
                }
                else
                {
                    if (objDiagnosticPlugin.entCurrentNetworkTopology != null)
                    {
                        string strCoordinates = String.Empty;
                        foreach (Entity objNTDevice in objDiagnosticPlugin.entCurrentNetworkTopology.EntityCollection)
                        {
                            // Coordinates are read as "x,y": for "1450.7,320.2" the X exceeds
                            // 1300, so Width becomes 1450, the text before the dot, while Y stays
                            // under 1200. A value that fails to parse skips that entity.
                            strCoordinates = objNTDevice.GetPropertyValue("Coordinates");
                            if (!strCoordinates.Equals(String.Empty) && strCoordinates.Contains(","))
                            {
                                string[] strCoordinatesSplit = strCoordinates.Split(',');
                                try
                                {
                                    if (float.Parse(strCoordinatesSplit[0]) > float.Parse(objRightmostBottommostEntity.Width.ToString()))
                                    {
                                        string[] strCoordinatesInSplit = strCoordinatesSplit[0].Split('.');
                                        objRightmostBottommostEntity.Width = int.Parse(strCoordinatesInSplit[0]);
                                    }
                                    if (float.Parse(strCoordinatesSplit[1]) > float.Parse(objRightmostBottommostEntity.Height.ToString()))
                                    {
                                        string[] strCoordinatesInSplit = strCoordinatesSplit[1].Split('.');
                                        objRightmostBottommostEntity.Height = int.Parse(strCoordinatesInSplit[0]);
                                    }
                                }
                                catch { }
                            }
                        }
                    }
                    // Same 200 margin as the main path; any exception in this block gives 1390 by
                    // 1310.
                    objRightmostBottommostEntity.Height = objRightmostBottommostEntity.Height + 200;
                    objRightmostBottommostEntity.Width = objRightmostBottommostEntity.Width + 200;
                }
            }
            catch { objRightmostBottommostEntity = new System.Windows.Size(1390, 1310); }

            return objRightmostBottommostEntity;
        }

        private delegate System.Windows.Size GetRightmostBottommostEntitysCoordinates_Callback();

        /// <summary>
        /// Restyles the editor for enumScreenNameAlpha3: labels are always shown; the create-mesh
        /// screen hides the bird's eye view, central and battery decorators, toolbars and RSSI,
        /// while topology screens show them and bring the communicator forward only for the normal
        /// gateway-selection screen. It then fits the canvas, sets the topology form's buttons and
        /// check boxes, and swaps images. objDiagnosticPlugin must exist.
        /// </summary>
        public static void SetPlanningEditorPropertiesBasedOnScreenName()
        {
            ShowOrHideDecorators_Bottom(true);
            if (enumScreenNameAlpha3 == ScreenNameAlpha3.CREATE_MESH_NETWORK)
            {                
                planMonEditor_WirelessPlugin.BirdsEyeView.IsVisible = false;
                planMonEditor_WirelessPlugin.BirdsEyeView.ToggleVisibilityButton.Visibility = System.Windows.Visibility.Hidden;

                ShowHideCommunicatorWindow(true);
                ShowOrHideDecorators_Central(false, false);
                ShowOrHideDecorators_Image(false);
                objDiagnosticPlugin.SetVisibilityOfToolbarsAndOthers(false);
                objDiagnosticPlugin.RSSIAndRepeaterTriangle_ShowHide(false, false);
            }
            else
            {
                planMonEditor_WirelessPlugin.BirdsEyeView.IsVisible = true;
                planMonEditor_WirelessPlugin.BirdsEyeView.ToggleVisibilityButton.Visibility = System.Windows.Visibility.Visible;

                if (
                    enumScreenNameAlpha3 == ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL
                   )
                {
                    ShowHideCommunicatorWindow(true);
                }
                else
                {
                    ShowHideCommunicatorWindow(false);
                }

                ShowOrHideDecorators_Central(true, true);
                ShowOrHideDecorators_Image(true);
                
                objDiagnosticPlugin.RSSIAndRepeaterTriangle_ShowHide(true, false);
                objDiagnosticPlugin.SetVisibilityOfToolbarsAndOthers(true);
                
            }
            
            FitEditorAsPerEntities();
            
            // The silence, collapse and traffic buttons show only on the two gateway-selection
            // screens; the full-screen check boxes are set for any screen other than
            // CREATE_MESH_NETWORK and NONE.
            if (objNetworkTopologyDetailed != null)
            {                
                //collapse / silence / traffic check boxes
                if (
                    enumScreenNameAlpha3 == ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FULL_SCREEN ||
                    enumScreenNameAlpha3 == ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL
                   )
                {
                    objNetworkTopologyDetailed.ShowHideSilenceCollapseTrafficButtons(true);
                }
                else
                {
                    objNetworkTopologyDetailed.ShowHideSilenceCollapseTrafficButtons(false);
                }

                if (
                    enumScreenNameAlpha3 != ScreenNameAlpha3.CREATE_MESH_NETWORK &&
                    enumScreenNameAlpha3 != ScreenNameAlpha3.NONE
                   )
                {
                    objNetworkTopologyDetailed.CheckAllRelevantCheckboxesForFullScreen();
                }
            }

            ChangeImages();

            // Runs last, so the bird's eye toggle button ends up hidden on every screen, including
            // the topology screens where it was made visible above.
            try
            {
                planMonEditor_WirelessPlugin.BirdsEyeView.ToggleVisibilityButton.Visibility = System.Windows.Visibility.Hidden;
            }
            catch { }
        }

		/// <summary>
		/// Switches each device and gateway entity's EntityImage path between the small and
		/// smallest variants: smallest on the create-mesh screen, small elsewhere. It re-invokes
		/// itself on the docking manager's thread when needed; with objDiagnosticPlugin null the
		/// first line throws and the catch makes the call do nothing.
		/// </summary>
		public static void ChangeImages()
		{
	        try
	        {
                if (objDiagnosticPlugin.m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    delChangeImages d = new delChangeImages(ChangeImages);
                    objDiagnosticPlugin.m_objDockingMgr.OuterControl.Invoke(d, new object[] { });
                }
                else
                {
			        if (objDiagnosticPlugin != null && objDiagnosticPlugin.entCurrentNetworkTopology != null)
			        {
                        foreach (Entity objShape in objDiagnosticPlugin.entCurrentNetworkTopology.EntityCollection)
				        {
                            if (objShape.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode ||
						        objShape.EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
						    {
                                if (enumScreenNameAlpha3 == ScreenNameAlpha3.CREATE_MESH_NETWORK)
                                {
                                    objShape.SetPropertyValue("EntityImage", (objShape.GetPropertyValue("EntityImage").Replace(DiagnosticPlugin.strSmall, DiagnosticPlugin.strSmallest)));
                                    // The second Replace turns any "Smallestest" left in the path
                                    // into DiagnosticPlugin.strSmallest.
                                    objShape.SetPropertyValue("EntityImage", (objShape.GetPropertyValue("EntityImage").Replace("Smallestest", DiagnosticPlugin.strSmallest)));
                                }
                                else
                                {
                                    objShape.SetPropertyValue("EntityImage", (objShape.GetPropertyValue("EntityImage").Replace(DiagnosticPlugin.strSmallest, DiagnosticPlugin.strSmall)));
                                    objShape.SetPropertyValue("EntityImage", (objShape.GetPropertyValue("EntityImage").Replace("Smallestest", DiagnosticPlugin.strSmallest)));
                                }
							    
						    }
					    }
			        }
                }
            }
	        catch{}
		}

        /// <summary>
        /// Show or hide central decorator
        /// </summary>
        /// <param name="bShowCentralUpper"></param>
        /// <param name="bShowCentralLower"></param>
        public static void ShowOrHideDecorators_Central(bool bShowCentralUpper, bool bShowCentralLower)
        {
            // For each device slot decorator, draws the upper and lower central texts into a new
            // drawing brush (an empty string for a side that is off), makes the decorator visible,
            // re-attaches it at the centre and hides the entity caption; the caption stays hidden
            // even when both texts are off.
            try
            {
                if (objDiagnosticPlugin.m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    deltypeShowOrHideDecorators_Central d = new deltypeShowOrHideDecorators_Central(ShowOrHideDecorators_Central);
                    objDiagnosticPlugin.m_objDockingMgr.OuterControl.Invoke(d, new object[] { bShowCentralUpper, bShowCentralLower });
                }
                else
                {
                    if (objDiagnosticPlugin != null && objDiagnosticPlugin.deviceSlcSlotDecoratorDetails != null && objDiagnosticPlugin.deviceSlcSlotDecoratorDetails.Count > 0)
                    {
                        foreach (DiagnosticPlugin.EntityDecoratorInfo info in objDiagnosticPlugin.deviceSlcSlotDecoratorDetails)
                        {
                            DrawingBrush objDrawingBrush = new DrawingBrush();
                            objDrawingBrush.Drawing = objDiagnosticPlugin.DrawDecoratorsAtTheCentre
                                (
                                    bShowCentralUpper == true ? objDiagnosticPlugin.GetCentralDecoratorText(info.objEnt, bShowCentralUpper, false) : string.Empty,
                                    bShowCentralLower == true ? objDiagnosticPlugin.GetCentralDecoratorText(info.objEnt, false, bShowCentralLower) : string.Empty,
                                    21,
                                    21
                                );
                            objDrawingBrush.AlignmentX = AlignmentX.Center;
                            objDrawingBrush.AlignmentY = AlignmentY.Center;
                            ((DrawDecorator)info.objDecorator).DrawingBrush = objDrawingBrush;

                            // A failed visibility change does not stop the decorator being
                            // re-attached.
                            try
                            {
                                planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetDecoratorVisibility(info.objEnt, true);
                            }
                            catch { }

                            planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(info.objEnt, DecoratePosition.CenterCenter, info.objDecorator); 
                            planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetCaptionVisibility(info.objEnt, false);
                        }
                    }
                }
            }
            catch { }
        }

        public static void ShowOrHideDecorators_Bottom(bool bShow)
        {
            // Sets each device label decorator's visibility and re-attaches it at the bottom
            // centre; every screen restyle calls this with true first.
            try
            {
                if (objDiagnosticPlugin.m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    deltypeShowOrHideDecorators_Bottom d = new deltypeShowOrHideDecorators_Bottom(ShowOrHideDecorators_Bottom);
                    objDiagnosticPlugin.m_objDockingMgr.OuterControl.Invoke(d, new object[] { bShow });
                }
                else
                {
                    if (objDiagnosticPlugin != null && objDiagnosticPlugin.deviceLabelDecoratorDetails != null && objDiagnosticPlugin.deviceLabelDecoratorDetails.Count > 0)
                    {
                        foreach (DiagnosticPlugin.EntityDecoratorInfo info in objDiagnosticPlugin.deviceLabelDecoratorDetails)
                        {
                            info.objDecorator.IsVisible = bShow;
                            planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(info.objEnt, DecoratePosition.CenterBottom, info.objDecorator);                            
                        }
                    }
                }
            }
            catch { }            
        }

        public static void ShowOrHideDecorators_Image(bool bShow)
        {
            // Battery decorators sit at the left bottom, or at the right bottom when the entry is
            // AV-tagged; each is shown or hidden and re-attached.
            try
            {
                if (objDiagnosticPlugin.m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    deltypeShowOrHideDecorators_Image d = new deltypeShowOrHideDecorators_Image(ShowOrHideDecorators_Image);
                    objDiagnosticPlugin.m_objDockingMgr.OuterControl.Invoke(d, new object[] { bShow });
                }
                else
                {
                    if (objDiagnosticPlugin != null && objDiagnosticPlugin.deviceBatteryDecoratorDetails != null && objDiagnosticPlugin.deviceBatteryDecoratorDetails.Count > 0)
                    {
                        foreach (DiagnosticPlugin.EntityDecoratorInfo info in objDiagnosticPlugin.deviceBatteryDecoratorDetails)
                        {
                            info.objDecorator.IsVisible = bShow;
                            
                            if (!info.IsAvTagged)
                            {
                                planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(info.objEnt, DecoratePosition.LeftBottom, info.objDecorator);
                            }
                            else
                            {
                                planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(info.objEnt, DecoratePosition.RightBottom, info.objDecorator);
                            }
                        }
                    }
                }
            }
            catch { }                     
        }
        
        /// <summary>
        /// Set visibility of battery decorator
        /// </summary>
        /// <param name="entity">Target entity</param>
        /// <param name="bShow">Visible or not</param>
        public static void SetBatteryVisibility(Entity entity, bool bShow)
        {
            // Same as ShowOrHideDecorators_Image, but only for entries whose entity SerialNumber
            // equals the given entity's (string equality by value). Unlike the helpers above, a
            // null objDiagnosticPlugin throws to the caller at the InvokeRequired check outside
            // the try.
            Action delAction = new Action(() =>
            {
                try
                {
                    if (objDiagnosticPlugin != null && objDiagnosticPlugin.deviceBatteryDecoratorDetails != null && objDiagnosticPlugin.deviceBatteryDecoratorDetails.Count > 0)
                    {
                        foreach (DiagnosticPlugin.EntityDecoratorInfo info in objDiagnosticPlugin.deviceBatteryDecoratorDetails)
                        {
                            if (entity.GetPropertyValue("SerialNumber") == info.objEnt.GetPropertyValue("SerialNumber"))
                            {
                                info.objDecorator.IsVisible = bShow;
                                
                                if (info.IsAvTagged)
                                {
                                    planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(info.objEnt, DecoratePosition.RightBottom, info.objDecorator);
                                }
                                else
                                {
                                    planMonEditor_WirelessPlugin.Canvas.EntityDrawing.Decorate(info.objEnt, DecoratePosition.LeftBottom, info.objDecorator);
                                }
                            }
                        }
                    }
                }
                catch { }
            });
            if (objDiagnosticPlugin.m_objDockingMgr.OuterControl.InvokeRequired)
            {
                objDiagnosticPlugin.m_objDockingMgr.OuterControl.Invoke(delAction);
            }
            else
            {
                delAction();
            }
        }

        public static void DoMouseRefresh()
        {
            // Moves the cursor one pixel up and left and back again, so the pointer ends where it
            // started but mouse-move input is produced; UpdateBatteryDecoratorAndTooltip calls it
            // right after setting a tooltip.
            Cursor.Position = new System.Drawing.Point(Cursor.Position.X - 1, Cursor.Position.Y - 1);
            Cursor.Position = new System.Drawing.Point(Cursor.Position.X + 1, Cursor.Position.Y + 1);
        }

        ///this function shall be used from other forms and classes
        public static void UpdateBatteryDecoratorAndTooltip(Entity entity, int nBatteryByte, byte actualBatteryLife)
        {
            // For the entity whose SerialNumber matches a battery decorator entry, this records
            // the battery nibble and raw status, picks a battery image from the low four bits of
            // nBatteryByte, swaps in a new image decorator, and rebuilds the tooltip from the bits
            // of actualBatteryLife. Everything runs on the docking manager's thread; the
            // InvokeRequired check outside the lambda throws if objDiagnosticPlugin is null.
            int nBatteryByteParam = nBatteryByte, actualBatteryLifeParam = actualBatteryLife;
            BatteryStatus batteryStatus = BatteryStatus.Low;
            Action delAction = new Action(() =>
            {
                try
                {
                    List<DiagnosticPlugin.EntityDecoratorInfo> lstToRemove = new List<DiagnosticPlugin.EntityDecoratorInfo>();
                    Entity entTarget = null;
                    Decorator decoratorTarget = null;

                    if (objDiagnosticPlugin != null && objDiagnosticPlugin.deviceBatteryDecoratorDetails != null && objDiagnosticPlugin.deviceBatteryDecoratorDetails.Count > 0)
                    {
                        foreach (DiagnosticPlugin.EntityDecoratorInfo info in objDiagnosticPlugin.deviceBatteryDecoratorDetails)
                        {
                            if (entity.GetPropertyValue("SerialNumber") == info.objEnt.GetPropertyValue("SerialNumber"))
                            {
                                // Only the low four bits are kept: 35 (0x23) % 16 = 3. A second
                                // matching entry repeats this on the same value and leaves it
                                // unchanged.
                                nBatteryByteParam = nBatteryByteParam % 16;

                                //determine image to show
                                string strImageLocation;
                                try
                                {
                                    // lstBatteryBackup keeps one "SLCAddress,nibble" string per
                                    // address: the first entry for this address is removed and the
                                    // new one appended, so "12,3" replaces "12,5".
                                    for (int nIndex = 0; nIndex < objDiagnosticPlugin.lstBatteryBackup.Count; nIndex++)
                                    {
                                        string[] strBatt = objDiagnosticPlugin.lstBatteryBackup[nIndex].Split(',');
                                        if (strBatt.Length == 2 && entity.GetPropertyValue("SLCAddress").Equals(strBatt[0]))
                                        {
                                            objDiagnosticPlugin.lstBatteryBackup.RemoveAt(nIndex);
                                            break;
                                        }
                                    }
                                    objDiagnosticPlugin.lstBatteryBackup.Add(entity.GetPropertyValue("SLCAddress") + "," + nBatteryByteParam.ToString());

                                    // batteryStatusDetails stores the raw actualBatteryLife as
                                    // text, keyed by serial number.
                                    objDiagnosticPlugin.batteryStatusDetails[entity.GetPropertyValue("SerialNumber")] = actualBatteryLifeParam.ToString();
                                }
                                catch { }
                                                                
                                // Nibble to image: 1 and 4 are LifeLow, 2 and 5 to 13 LifeMedium,
                                // 3 LifeHigh, and 0, 14 and 15 fall to Low; batteryStatus also
                                // goes into the tooltip below.
                                switch (nBatteryByteParam)
                                {
                                    case 1:
                                    case 4:
                                        strImageLocation = System.Windows.Forms.Application.StartupPath + @"\Images\NAImages\Battery_L6Months.png";
                                        batteryStatus = BatteryStatus.LifeLow;
                                        break;
                                    case 2:
                                    case 5:
                                    case 6:
                                    case 7:
                                    case 8:
                                    case 9:
                                    case 10:
                                    case 11:
                                    case 12:
                                    case 13:
                                        strImageLocation = System.Windows.Forms.Application.StartupPath + @"\Images\NAImages\Battery_M6Months.png";
                                        batteryStatus = BatteryStatus.LifeMedium;
                                        break;
                                    case 3:
                                        strImageLocation = System.Windows.Forms.Application.StartupPath + @"\Images\NAImages\Battery_Fresh.png";
                                        batteryStatus = BatteryStatus.LifeHigh;
                                        break;
                                    case 0:
                                    default:
                                        strImageLocation = System.Windows.Forms.Application.StartupPath + @"\Images\NAImages\Battery_Low.png";
                                        batteryStatus = BatteryStatus.Low;
                                        break;
                                }
                                //Battery status property
                                try
                                {
                                    objDiagnosticPlugin.MergeBatteryProperty(entity, actualBatteryLifeParam.ToString());
                                }
                                catch { }
                                //now create the image object
                                Uri uri = new Uri(strImageLocation, UriKind.RelativeOrAbsolute);
                                ImageDrawing imageDrawing = new ImageDrawing { ImageSource = new BitmapImage(uri) };
                                ImageDecorator objImageDecorator = new ImageDecorator
                                {
                                    AllowScale = true,
                                    Image = imageDrawing,
                                    OffsetX = -3,
                                    OffsetY = 0
                                };
                                // Only the last matching entry's entity and new decorator are kept
                                // for the swap done after the tooltip step.
                                entTarget = info.objEnt;
                                decoratorTarget = objImageDecorator;
                                // Only the battery entry is replaced; an AV starter's AV entry stays.
                                if (!info.IsAvTagged)
                                    lstToRemove.Add(info);
                            }
                        }

                        //tooltip update
                        try
                        {
                            // actualBatteryLife as an 8-character binary string, most significant
                            // bit first, so index 0 is bit 7. Example: 160 gives "10100000", so
                            // charger plugged in (index 0) and battery plugged in (index 2) are
                            // true, backup battery and dedicated parent false.
                            string batterySlotBinString = ConvertToEightBitsString(Convert.ToString(actualBatteryLifeParam, 2));
                            bool bIsDedicatedParent = batterySlotBinString[3] == '1';
                            bool bIsBatteryPluggedIn = batterySlotBinString[2] == '1';
                            bool bIsUsingBackupBattery = batterySlotBinString[1] == '1';
                            bool bIsChargerPluggedIn = batterySlotBinString[0] == '1';
                            // The tooltip shows "1.0" as gateway software version when no gateway
                            // node has been retrieved or its version is blank.
                            string strGatewaySWVersion = "1.0";
                            if (DiagnosticPlugin.RetrievedGatewayNode != null && !String.IsNullOrWhiteSpace(DiagnosticPlugin.RetrievedGatewayNode.strSoftwareVersion))
                            {
                                strGatewaySWVersion = DiagnosticPlugin.RetrievedGatewayNode.strSoftwareVersion;
                            }
                            NodeType enumNodeType = objScanForm.GetNodeTypeFromString(entity.GetPropertyValue("DeviceType"));

                            DeviceToolTip objDeviceToolTip = null;
                            // For AV mounting bases, the row holding this serial number in column
                            // 1 of dtNetworkTopology is passed to
                            // GetAVBaseSpecificInfoFromNetworkTopologyResponse before
                            // AVBaseBatteryVal, AVBaseCnfg1 and AVBaseCnfg2 are read into the
                            // tooltip.
                            if (enumNodeType == NodeType.AssetViewMountingBase)
                            {
                                foreach (System.Data.DataRow dr in objDiagnosticPlugin.dtNetworkTopology.Rows)
                                {
                                    if (dr.ItemArray[1].ToString() == entity.GetPropertyValue("SerialNumber"))
                                    {
                                        int nRowIndex = objDiagnosticPlugin.dtNetworkTopology.Rows.IndexOf(dr);
                                        objDiagnosticPlugin.GetAVBaseSpecificInfoFromNetworkTopologyResponse(nRowIndex);
                                        break;
                                    }
                                }
                                
                                objDeviceToolTip = new DeviceToolTip(string.Empty, entity.GetPropertyValue("SerialNumber"), entity.GetPropertyValue("SLCAddress"),
                                    batteryStatus, enumNodeType, bIsDedicatedParent, bIsBatteryPluggedIn, bIsUsingBackupBattery, bIsChargerPluggedIn,
                                    strGatewaySWVersion, objDiagnosticPlugin.AVBaseBatteryVal, objDiagnosticPlugin.AVBaseCnfg1, objDiagnosticPlugin.AVBaseCnfg2, null);
                            }
                            else
                            {
                                objDeviceToolTip = new DeviceToolTip(string.Empty, entity.GetPropertyValue("SerialNumber"), entity.GetPropertyValue("SLCAddress"),
                                    batteryStatus, enumNodeType, bIsDedicatedParent, bIsBatteryPluggedIn, bIsUsingBackupBattery, bIsChargerPluggedIn,
                                    strGatewaySWVersion, null, null, null, null);
                            } 
  
                            // Every update is written to the exception log with the
                            // UNEXPECTEDEXCEPTION type and a summary of address, serial, status,
                            // slot bits and version.
                            Log("WirelessPluginBusinessMethods.cs", "UpdateBatteryDecoratorAndTooltip", new Exception("UpdateBatteryDecoratorAndTooltip"), enmExceptionType.UNEXPECTEDEXCEPTION,
                                "SLC: " + entity.GetPropertyValue("SLCAddress") + ", Serial: " + entity.GetPropertyValue("SerialNumber") + ", Battery Status: " + batteryStatus.ToString() + ", Battery slot status: " + batterySlotBinString + ", SW Version: " + strGatewaySWVersion);
                                
                            planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetToolTip(entity, objDeviceToolTip);

                            DoMouseRefresh();
                        }
                        catch(Exception exc)
                        {
                            Log("WirelessPluginBusinessMethods.cs", "UpdateBatteryDecoratorAndTooltip", exc, enmExceptionType.UNEXPECTEDEXCEPTION,
                                exc.StackTrace);
                        }

                        //now remove from old list and create an entry in new list
                        foreach (DiagnosticPlugin.EntityDecoratorInfo info in lstToRemove)
                        {
                            // Matching non-AV battery entries leave the list; if any entry
                            // matched, one new entry holding the new image decorator is appended,
                            // with IsAvTagged at its default value.
                            objDiagnosticPlugin.deviceBatteryDecoratorDetails.Remove(info);
                        }
                        if (entTarget != null)
                        {
                            DiagnosticPlugin.EntityDecoratorInfo objEntityDecoratorInfo = new DiagnosticPlugin.EntityDecoratorInfo();
                            objEntityDecoratorInfo.objEnt = entTarget;
                            objEntityDecoratorInfo.objDecorator = decoratorTarget;
                            objDiagnosticPlugin.deviceBatteryDecoratorDetails.Add(objEntityDecoratorInfo);

                            // The redraw goes through the topology form; if that form is null the
                            // exception is swallowed after the list has already changed.
                            objNetworkTopologyDetailed.Decorators_Image_ShowHide();
                        }
                    }
                }
                catch { }
            });
            if (objDiagnosticPlugin.m_objDockingMgr.OuterControl.InvokeRequired)
            {
                objDiagnosticPlugin.m_objDockingMgr.OuterControl.Invoke(delAction);
            }
            else
            {
                delAction();
            }
        }

        /// <summary>
        /// Left-pads a binary string with zeros to eight characters, so "101" becomes "00000101";
        /// longer strings come back as they are, and null falls into the catch and comes back null.
        /// </summary>
        public static string ConvertToEightBitsString(string strParam)
        {
            try
            {
                if (strParam.Length < 8)
                {
                    int n = 8 - strParam.Length;
                    for (int nCtr = 0; nCtr < n; nCtr++)
                    {
                        strParam = "0" + strParam;
                    }
                }
            }
            catch { }
            return strParam;
        }

        /// <summary>
        /// Holds the zoom at 38 or above and toggles arrowheads and connection labels only when the
        /// slider crosses 50. Examples: 45 to 60 shows them, 60 to 45 hides them, 55 to 70 or 40 to
        /// 45 do nothing; a move starting exactly at 50 counts as a crossing, so 50 to 48 hides.
        /// </summary>
        public void ZoomSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (e.NewValue <= nZoomPercentageMin)
            {
                planMonEditor_WirelessPlugin.BirdsEyeView.ZoomPercentage = nZoomPercentageMin;
            }
            else
            {
                if (
                    (e.OldValue < nZoomPercentageArr && e.NewValue < nZoomPercentageArr) ||
                    (e.OldValue > nZoomPercentageArr && e.NewValue > nZoomPercentageArr)
                   )
                {//no operation
                }
                else
                {
                    if (e.NewValue > e.OldValue)
                    {//increase visibility of arrows and labels
                        SetVisibilityOfAllArrowHeads(true);
                        SetVisibilityOfTextOnAllConnectionLines(true);
                    }
                    else
                    {//decrease visibility of arrows and labels
                        SetVisibilityOfAllArrowHeads(false);
                        SetVisibilityOfTextOnAllConnectionLines(false);
                    }
                }
            }
        }

        /// <summary>
        /// Shows or hides the decorators on every connection known to the diagnostic plugin; unlike
        /// SetVisibilityOfAllArrowHeads it has no catch.
        /// </summary>
        private void SetVisibilityOfTextOnAllConnectionLines(bool bShow)
        {
            if (objDiagnosticPlugin != null && objDiagnosticPlugin.lstConnectionEntityRelationship != null && objDiagnosticPlugin.lstConnectionEntityRelationship.Count > 0)
            {
                foreach (DiagnosticPlugin.ConnectionEntityRelationship objCER in objDiagnosticPlugin.lstConnectionEntityRelationship)
                {
                    if (objCER.Connection != null)
                    {
                        planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetDecoratorVisibility(objCER.Connection, bShow);
                    }
                }
            }
        }

        /// <summary>
        /// Each connection's arrowhead lives inside its "Size" property string: the string is
        /// parsed into ConnectionArgs (defaults when empty), ArrowStyle is set to ArrowStart or
        /// None, and the whole object is serialized back into the property.
        /// </summary>
        public static void SetVisibilityOfAllArrowHeads(bool bShow)
        {
            try
            {
                if (objDiagnosticPlugin != null && objDiagnosticPlugin.lstConnectionEntityRelationship != null && objDiagnosticPlugin.lstConnectionEntityRelationship.Count > 0)
                {
                    foreach (DiagnosticPlugin.ConnectionEntityRelationship objCER in objDiagnosticPlugin.lstConnectionEntityRelationship)
                    {
                        if (objCER.Connection != null)
                        {
                            ConnectionArgs properties = new ConnectionArgs();

                            string strProperty = objCER.Connection.GetPropertyValue("Size");
                            if (!string.IsNullOrWhiteSpace(strProperty))
                            {
                                properties = ConnectionHelper.GetConnectionArgs(strProperty);
                            }

                            properties.ArrowStyle = bShow == true ? ArrowStyles.ArrowStart : ArrowStyles.None;

                            objCER.Connection.SetPropertyValue("Size", ConnectionHelper.GetConnectionPropertyString(properties));
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// The communicator pane is the control in column 1, row 0 of tableLayoutPanel1; showing
        /// brings it to the front, while hiding only sends it to the back. An empty cell or a null
        /// communicator is swallowed.
        /// </summary>
        public static void ShowHideCommunicatorWindow(bool bShow)
        {
            try
            {
                if (bShow)
                {
                    objScanForm.tableLayoutPanel1.GetControlFromPosition(1, 0).Show();
                    objScanForm.tableLayoutPanel1.GetControlFromPosition(1, 0).BringToFront();
                }
                else
                {
                    objScanForm.tableLayoutPanel1.GetControlFromPosition(1, 0).SendToBack();
                }
            }
            catch { }
        }
        
        public static void PlanningEditorAdaptor_Connect(ScreenNameAlpha3 enumScreenNameAlpha3)
        {
        }

		/// <summary>
		/// This function initializes the PlanningEditorAdaptor if it has not been created yet
		/// </summary>
		public void InitializePlanningEditorAdaptor()
		{
			if (objPlanningEditorAdaptor_Common == null)
			{
                objPlanningEditorAdaptor_Common = new PlanningEditorAdaptor();
                objPlanningEditorAdaptor_Common.Connect(objDiagnosticPlugin.entCurrentNetworkTopology, m_objIToolInfrastructure, objEditorRule);
				
                try
                {
                    objPlanningEditorAdaptor_Common.Localize(m_objCultureInfo, m_objRM);
                    objPlanningEditorAdaptor_Common.Dock = DockStyle.Fill;
                    objPlanningEditorAdaptor_Common.Initialize();
                }
                catch
                {
                    objPlanningEditorAdaptor_Common = null;
                }
			}
			
		}

		/// <summary>
		/// This function invokes the custom entity editor
		/// </summary>
		/// <param name="tabsheet">Input: The tabsheet in which the entity editor has to be created</param>
		/// <param name="objEntity">Input: The entity to be edited</param>
		/// <param name="objEditorRule">Input: The editing rules of the IDE</param>
		/// <returns>True, if able to generate the editor successfully</returns>
		public bool CustomEntityEditor(object tabsheet, ref object objEntity, EditorRules objEditorRule)
		{
			if ((m_objICurrentViewPlugin != null) && m_objICurrentViewPlugin.CustomEntityEditor(tabsheet, ref objEntity, objEditorRule))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Forwards the editor activation to the current view.
		/// </summary>
		/// <param name="strWindowName">name of the window in which the activate is called</param>
		/// <param name="objEntity">activated Entity</param>
		public void EditorActivateHandler(string strEventName, string strWindowName, object Entity)
		{
			if (m_objICurrentViewPlugin != null)
			{
				m_objICurrentViewPlugin.EditorActivateHandler(strEventName, strWindowName, Entity);
			}
		}

		/// <summary>
		/// To Intimate the View.
		/// </summary>
		/// <param name="objb">New Entity</param>
		public void EntityCreated(object objb)
		{
			if (m_objICurrentViewPlugin != null)
			{
				m_objICurrentViewPlugin.EntityCreated(objb);
			}
		}

		/// <summary>
		/// Same default as CanEntityDrop: with no current view the event counts as handled.
		/// </summary>
		public bool LayoutControlEventsHandler(string Eventname, string WindowName, string CtrlType, string CtrlName, object EntityInvolved)
		{
			if ((m_objICurrentViewPlugin == null) || (m_objICurrentViewPlugin.LayoutControlEventsHandler(
				Eventname, WindowName, CtrlType, CtrlName, EntityInvolved)))
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// This function will be called from the Host application when a watch request is to be initiated.
		/// </summary>
		/// <param name="strPropertyPath">Path of the property</param>
		/// <param name="strPropertyName">Name of the Property</param>
		/// <param name="strAccessType">Access Type</param>
		public void MonitorValues(string strPropertyPath, string strPropertyName, string strAccessType)
		{
			if (m_objICurrentViewPlugin != null)
			{
				m_objICurrentViewPlugin.MonitorValues(strPropertyPath, strPropertyName, strAccessType);
			}
		}
		/// <summary>
		/// This function will be called from the Host application when a remove watch is requested.
		/// </summary>
		/// <param name="strPropertyPath">Path of the property</param>
		/// <param name="strPropertyName">Name of the Property</param>
		/// <param name="strAccessType">Access Type</param>
		public void RemoveWatchEntry(string strPropertyPath, string strPropertyName, string strAccessType)
		{
			if (m_objICurrentViewPlugin != null)
			{
				m_objICurrentViewPlugin.RemoveWatchEntry(strPropertyPath, strPropertyName, strAccessType);
			}
		}

		/// <summary>
		/// Every value is valid while no view is current.
		/// </summary>
		public bool ValidatePropertyValue(object objEntity, object objParent, string strPropName, string strValue)
		{
			bool bValid = true;
			if (m_objICurrentViewPlugin != null)
			{
				bValid = m_objICurrentViewPlugin.ValidatePropertyValue(objEntity, objParent, strPropName, strValue);
			}
			return bValid;
		}

		public string ExecuteFnBlock(Entity FnBlockEntity, string[] strValues)
		{
			if (m_objICurrentViewPlugin != null)
			{
				return m_objICurrentViewPlugin.ExecuteFnBlock(FnBlockEntity, strValues);
			}
			return ToolFramework.Constants.EMPTY_STRING;
		}

		/// <summary>
		/// FRAMEWORK is the approach reported when no view is current.
		/// </summary>
		public enmCEapproach GetApproach()
		{
			if (m_objICurrentViewPlugin != null)
			{
				return m_objICurrentViewPlugin.GetApproach();
			}
			return enmCEapproach.FRAMEWORK;
		}

		public void GetLicenseInfo(ref string strVendorName, ref string strApplicationName, ref string strVersionName)
		{
		}

		/// <summary>
		/// Fixed answers to the host's capability queries: no user management, auto log-off,
		/// licensing, or entity, framework and user level events; HandleLicense reports success and
		/// simulation is reported as needed.
		/// </summary>
		public bool IsUserManagementSupported()
		{
			return false;
		}

		public bool IsAutoLogOffNeeded()
		{
			return false;
		}

		public bool IsLicenseNeeded()
		{
			return false;
		}

		public bool HandleLicense()
		{
			return true;
		}

		public bool IsEntityLevEvtsRqd()
		{
			return false;
		}

		public bool IsFrameworkEvtsRqd()
		{
			return false;
		}

		public bool IsSimulationNeeded()
		{
			return true;
		}

		public bool IsUserLevEvtsRqd()
		{
			return false;
		}

		public bool IsUserMgmtRqd()
		{
			return false;
		}

		/// <summary>
		/// The project is saved and its delta changes reset only when the save reports success; the
		/// exit question comes last. Any exception answers true, so the frame closes without
		/// asking.
		/// </summary>
		public bool CanMainFrameBeClosed()
		{
			try
			{
				// The communicator's closing puts its scan into the jobsite saved here (its
				// closing with the main frame's saves nothing).
				if (ProjectStatus == ProjectStatus.Opened)
				{
					closeBackScanScreen();
				}
				if (ProjectStatus == ProjectStatus.Opened && m_objIProjectMgr.SaveAllProject())
				{
					m_objIToolInfrastructure.ResetAllDeltaChanges();
				}
				if (!ExitConfirmationNeeded)
				{
					return true;
				}
				if (System.Windows.Forms.MessageBox.Show("Do you want to exit?", "SWIFT Tools", MessageBoxButtons.YesNo,
					MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
				{
					return false;
				}
			}
			catch
			{
				return true;
			}
			return true;
		}

		/// <summary>
		/// Leaves the context menu untouched and reports success.
		/// </summary>
		public bool UpdateEntityContextMenu(IView objIView, string strViewName, EntityCollection objSelectedEntities, ref ContextMenuStrip objICntxMenuStrip)
		{
			return true;
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// This function will be called from the Host application whenever we need to update the Alias Node Properties.
		/// This function will be called by a Entity which is Slave and is being mapped to the current view.
		/// </summary>
		/// <param name="strPropertyPath">This variable is not being used in this function</param>
		/// <param name="strPropertyName">Name of the Property</param>
		/// <param name="strPropertyValue">Value of the Property</param>
		public void WriteData(string strPropertyPath, string strPropertyName, string strPropertyValue)
		{
			if (m_objICurrentViewPlugin != null)
			{
				m_objICurrentViewPlugin.WriteData(strPropertyPath, strPropertyName, strPropertyValue);
			}
		}

		/// <summary>
		/// This function gives the Entity for a given Id from the Project
		/// </summary>
		/// <param name="strEntityId">Id of the Entity</param>
		/// <returns>The Entity with the given strEntityId</returns>
		public Entity GetEntityFromProject(string strEntityId)
		{
			Entity objEntity = null;
			if (strEntityId != null && strEntityId != "")
			{
				ToolFramework.IProjectMgr objIProjectMgrLocal = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();

				if (objIProjectMgrLocal != null)
				{
					EntityCollection objAllProjects = objIProjectMgrLocal.GetProjects();
					if (objAllProjects != null)
					{
						for (int nIndex = 0; nIndex < objAllProjects.Count; nIndex++)
						{
							objEntity = objAllProjects[nIndex].GetEntity(strEntityId, true);
							if (objEntity != null)
							{
								break;
							}
						}
					}
				}
			}
			return objEntity;
		}

		/// <summary>
		/// Shows the communicator with the screen of the selected view: the one open closes (its
		/// scan and site survey saved in the jobsite) and a new one loads that screen.
		/// </summary>
		private static void ReloadCommunicator(ToolGlobals.ViewSelected enumView)
		{
			// The selected view is set before the old communicator closes and the new one is
			// built, because InitializeScanFormAfterDatabaseOpForm reads it to decide whether the
			// custom-window panel is shown.
			ToolGlobals.enumViewSelected = enumView;
			closeBackScanScreen();
			InitializeScanFormAfterDatabaseOpForm();
			// The communicator's load has the planning editor's custom editor place the topology
			// screen with its editor; where the editor (WPF) cannot be made, it is placed here.
			if (enumView == ToolGlobals.ViewSelected.DIAGNOSTICS)
			{
				ShowNetworkTopologyInCommunicator();
			}
		}

		public static void closeBackScanScreen()
		{
			// Closes and forgets the communicator, then shows the start form; if Close throws, as
			// on a null field, the field keeps its value and the start form is still shown.
			// InitializeScanFormAfterDatabaseOpForm builds a new communicator only when the field
			// is null.
			try
			{
				objScanForm.Close();
				objScanForm = null;
			}
			catch
			{

			}
			if (objBaseFormTillDatabaseOp != null)
			{
				objBaseFormTillDatabaseOp.Show();
			}
		}

        /// <summary>
        /// Check if firmware version is 2.1 it should show 2.01
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static double GetLeadingZeroMinorVersion(double version)
        {
            // Only a value equal to the double 2.1 is changed; 2.2 or 2.11 come back unchanged.
            return version == 2.1 ? 2.01 : version;
        }

        /// <summary>
        /// Check if firmware version is 2.1 it should show 2.01
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string GetLeadingZeroMinorVersion(string version)
        {
            // Text form of the same mapping: only the exact text "2.1" becomes "2.01"; "2.10" or "
            // 2.1" are returned as given.
            return Convert.ToString(version == "2.1" ? "2.01" : version);
        }

		#region AES Decryption

		/// <summary>
		/// Decrypt the file and retrieve contents
		/// </summary>
		public static string DecryptFile(string sOutputFilename)
		{
			// Reads the whole file, decrypts it with 128-bit AES in the library's default cipher
			// mode with PKCS7 padding through a CryptoStream, and returns the text. A
			// CryptographicException, such as bad padding, is shown in a message box and gives
			// null; any other failure, such as a missing file, gives null silently.
			try
			{
				//Decrypt the file and retrieve text
				FileStream fsInput = new System.IO.FileStream(sOutputFilename,
					FileMode.Open, FileAccess.Read);
				//read source
				byte[] btBuffer = new byte[fsInput.Length];
				fsInput.Read(btBuffer, 0, btBuffer.Length);
				fsInput.Close();
				//Set up Rijndael with Key

				using (Aes myRijndael = Aes.Create())
				{
					myRijndael.Padding = PaddingMode.PKCS7;
					myRijndael.KeySize = 128;
					myRijndael.Key = new byte[16];
					myRijndael.IV = new byte[16];

					ICryptoTransform decryptor = myRijndael.CreateDecryptor(myRijndael.Key, myRijndael.IV);

					//init streams

					using (MemoryStream msDecrypt = new MemoryStream(btBuffer))
					{
						using (CryptoStream csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read))
						{
							using (StreamReader srDecrypt = new StreamReader(csDecrypt))
							{
								return srDecrypt.ReadToEnd();
							}
						}
					}
				}

			}
			catch (CryptographicException e)
			{
				System.Windows.Forms.MessageBox.Show(e.ToString());
				return null;
			}
			catch (Exception)
			{
				return null;
			}
		}

        // AES decryption of the configuration file
        public string getValueOfKey()
        {
            // Decrypts the file at path, parses it as XML and returns the inner text of the last
            // "Region" element, an empty string when there is none, or null when decryption or
            // parsing fails; a null text makes LoadXml throw. GetDatabaseCredentials uses the
            // result as the database password.
            try
            {
                string text = DecryptFile(path);
                XmlDocument doct = new XmlDocument();
                doct.LoadXml(text);
                XmlNodeList listt = doct.GetElementsByTagName(REGION);

                text = String.Empty;
                foreach (XmlNode node in listt)
                {
                    text = node.InnerText;
                }
                return text;
            }
            catch (Exception)
            {
                return null;
            }
        } 
		#endregion

		#region Tabular Topology

		private DataTable DNPGetHardcodedDatatable()
		{
			// Builds a fixed five-row, two-column table with cells such as "row2 - col1".
			DataTable dtHardcoded = new DataTable();
			dtHardcoded.Columns.Add("col1");
			dtHardcoded.Columns.Add("col2");
			for (int nRow = 0; nRow < 5; nRow++)
			{
				dtHardcoded.Rows.Add();
				dtHardcoded.Rows[nRow][0] = "row" + nRow.ToString() + " - col0";
				dtHardcoded.Rows[nRow][1] = "row" + nRow.ToString() + " - col1";
			}
			return dtHardcoded;
		}

		private void DNPHardcodeTopologyDatatable()
		{
			// Fills dtNetworkTopology with a fixed ten-device topology when boolDNPHardcoded is
			// set: if empty, row 0 becomes slot 50 with type 1; rows 1 to 9 get slot n, serial
			// "0000001" followed by n, and type 2. Parents: rows 1 to 3 hang off slot 50, row 4
			// off slots 2 and 3, rows 5 to 9 off slot 3. Rows are indexed by nRow after Add, which
			// lines up only when exactly one row exists before the loop.
			DataTable dtTopology = objDiagnosticPlugin.dtNetworkTopology;
			if (dtTopology.Rows.Count == 0)
			{
				dtTopology.Rows.Add();
				dtTopology.Rows[0][0] = 50;
				dtTopology.Rows[0][1] = "0000001";
				dtTopology.Rows[0][2] = "50";
				dtTopology.Rows[0][3] = 1;
				dtTopology.Rows[0][34] = "NotPrecommissioned";
			}
			for (int nDevice = 2; nDevice <= 10; nDevice++)
			{
				int nRow = nDevice - 1;
				dtTopology.Rows.Add();
				dtTopology.Rows[nRow][0] = (byte)nRow;
				dtTopology.Rows[nRow][1] = "0000001" + nRow.ToString();
				dtTopology.Rows[nRow][2] = "99" + nRow.ToString();
				dtTopology.Rows[nRow][3] = 2;

				byte nParent1Slot = 0;
				byte nParent2Slot = 0;
				if (nRow <= 3)
				{
					nParent1Slot = 50;
				}
				else if (nRow == 4)
				{
					nParent1Slot = 2;
					nParent2Slot = 3;
				}
				else
				{
					nParent1Slot = 3;
				}

				if (nParent1Slot != 0)
				{
					dtTopology.Rows[nRow][5] = nParent1Slot;
					// Column 6 is derived from the first parent's slot: 50 * 20 % 100 = 0, 2 * 20
					// % 100 = 40, 3 * 20 % 100 = 60; column 10 also uses the first parent's slot,
					// 2 * 30 % 100 = 60 for row 4.
					dtTopology.Rows[nRow][6] = nParent1Slot * 20 % 100;
				}
				if (nParent2Slot != 0)
				{
					dtTopology.Rows[nRow][9] = nParent2Slot;
					dtTopology.Rows[nRow][10] = nParent1Slot * 30 % 100;
				}
				dtTopology.Rows[nRow][34] = "NotPrecommissioned";
			}
		}

		private void InitializeMultipleTabsForm()
		{
			// Uninitializes the tab form's current plugin, builds the form once as a maximized MDI
			// child of the main frame, then refreshes its infrastructure and root entity and shows
			// it.
			if (objMultipleTabs != null && objMultipleTabs.m_CurrentPlugin != null)
			{
				objMultipleTabs.m_CurrentPlugin.Uninitialize();
			}
			if (objMultipleTabs == null)
			{
				objMultipleTabs = new MultipleTabs();
				m_objIMainFrame.SetMainFrameMDIChild(objMultipleTabs);
				objMultipleTabs.WindowState = FormWindowState.Maximized;
			}
			objMultipleTabs.m_objIToolInfrastructure = m_objIToolInfrastructure;
			objMultipleTabs.m_objRootEntity = m_objRootEntity;
			objMultipleTabs.ShowInTaskbar = false;
			objMultipleTabs.Show();
		}

		private void displayNetworkStatisticsinDatagridView()
		{
		}

		public void DisplayNetworkTopologyResultsInADatagrid(bool bRetrieve)
		{
			try
			{
				// Pipeline: optionally retrieves a fresh topology from the selected node, defines
				// the display table, patches in hardcoded rows and SLC labels, stamps the build
				// number into column 33, copies the rows, drops and cleans rows and columns,
				// renames columns for display and shows the tabular form modally. The tabular form
				// is created once and reused; every exception is swallowed.
				objDiagnosticPlugin.m_objCommMgr = m_objICommManager;
				objDiagnosticPlugin.m_objConfigMgr = m_objIConfigManager;
				if (objDiagnosticPlugin.frmTabularTopology == null)
				{
					objDiagnosticPlugin.frmTabularTopology = new TabularTopology(objDiagnosticPlugin.m_objCommMgr);
				}
				if (bRetrieve)
				{
					objDiagnosticPlugin.RetrieveNetworkTopology(DiagnosticsGlobal.nodeSelected, false);
				}

				DataTable dtDisplay;
				// dtDisplay must have at least the source table's columns, in the same order,
				// because the copy below goes by column index.
				objDiagnosticPlugin.DefineTopologyTable(out dtDisplay);
				if (objDiagnosticPlugin.boolDNPHardcoded)
				{
					DNPHardcodeTopologyDatatable();
				}
				AdjustSLCAddresses(ref objDiagnosticPlugin.dtNetworkTopology);

				if (objDiagnosticPlugin != null && objDiagnosticPlugin.dtNetworkTopology != null && objDiagnosticPlugin.dtNetworkTopology.Rows != null)
				{
					for (int nRow = 0; nRow < objDiagnosticPlugin.dtNetworkTopology.Rows.Count; nRow++)
					{
						objDiagnosticPlugin.dtNetworkTopology.Rows[nRow][33] = objDiagnosticPlugin.objCommonProperties.strBuildNumber;
					}
				}

				// Column 3 is switched to string while dtDisplay is still empty, since
				// DataColumn.DataType cannot change once the column holds data;
				// ReplaceWithUserDefinedStrings later writes node-type names into it.
				ChangeDataTypesForDisplay(dtDisplay);
				for (int nRow = 0; nRow < objDiagnosticPlugin.dtNetworkTopology.Rows.Count; nRow++)
				{
					dtDisplay.Rows.Add();
					for (int nCol = 0; nCol < objDiagnosticPlugin.dtNetworkTopology.Columns.Count; nCol++)
					{
						dtDisplay.Rows[nRow][nCol] = objDiagnosticPlugin.dtNetworkTopology.Rows[nRow][nCol];
					}
				}

				// Rows whose first column has three or more characters and starts with "2" are
				// removed from the display only: "200" goes, "25" and "50" stay.
				List<DataRow> lstRowsToRemove = new List<DataRow>();
				foreach (DataRow dr in dtDisplay.Rows)
				{
					if (dr[0] != null && dr[0].ToString().Length > 2 && dr[0].ToString().StartsWith("2"))
					{
						lstRowsToRemove.Add(dr);
					}
				}
				for (int nIndex = 0; nIndex < lstRowsToRemove.Count; nIndex++)
				{
					dtDisplay.Rows.Remove(lstRowsToRemove[nIndex]);
				}

				try
				{
					foreach (DataRow dr in dtDisplay.Rows)
					{
						// The text "000000000255" in columns 4 and 8 is shown as an empty cell.
						if (dr[4] != null && dr[4].ToString().Equals("000000000255"))
						{
							dr[4] = string.Empty;
						}
						if (dr[8] != null && dr[8].ToString().Equals("000000000255"))
						{
							dr[8] = string.Empty;
						}
					}
				}
				catch { }

				// A display table without columns is reported to the user as a failed topology
				// retrieval.
				if (dtDisplay != null && dtDisplay.Columns != null && dtDisplay.Columns.Count > 0)
				{
					ReplaceWithUserDefinedStrings(dtDisplay);
					RemoveColumn(dtDisplay, "NotJoinedDevicesCommaSeparatedInfo");
					RemoveColumn(dtDisplay, "NumberOfNotJoinedDevices");
					RemoveColumn(dtDisplay, "DeviceCount");
					RemoveColumn(dtDisplay, "Precommissioned");
					RemoveColumn(dtDisplay, "BatteryLife");
					RemoveColumn(dtDisplay, "MeshNetworkType");
					RemoveColumn(dtDisplay, "Parent3SerialNumber");
					RemoveColumn(dtDisplay, "Parent3Slot");
					RemoveColumn(dtDisplay, "Parent3RSSI");
					dtDisplay.Columns["CHILD5_ONWARDS_CSV"].Caption = "Details Of Other Children";
					for (int nCol = 0; nCol < dtDisplay.Columns.Count; nCol++)
					{
						// Column names become spaced captions through SplitText;
						// CHILD5_ONWARDS_CSV had its caption set just above, so its renamed column
						// uses that caption.
						dtDisplay.Columns[nCol].ColumnName = SplitText(dtDisplay.Columns[nCol].Caption);
					}

					objDiagnosticPlugin.frmTabularTopology.m_objIToolInfrastructure = m_objIToolInfrastructure;
					objDiagnosticPlugin.frmTabularTopology.m_objRootEntity = m_objRootEntity;
					objDiagnosticPlugin.frmTabularTopology.m_objIProjectMgrLocal = m_objIProjectMgr;
					objDiagnosticPlugin.frmTabularTopology.StartPosition = FormStartPosition.CenterScreen;
					if (objDiagnosticPlugin.frmTabularTopology.objDiagnosticPlugin == null)
					{
						objDiagnosticPlugin.frmTabularTopology.objDiagnosticPlugin = objDiagnosticPlugin;
					}
					objDiagnosticPlugin.frmTabularTopology.SetAndConfigureTopologyDatabaseAndUI(dtDisplay);
					objDiagnosticPlugin.frmTabularTopology.delHandleStopLiveEvents = new deltypeHandleStopLiveEvents(HandleStopLiveEvents);
					if (objDiagnosticPlugin.dlgICurrentViewPlugin_ViewRequest == null)
					{
						objDiagnosticPlugin.dlgICurrentViewPlugin_ViewRequest = new DiagnosticPlugin.dlgTypeICurrentViewPlugin_ViewRequest(ICurrentViewPlugin_ViewRequest);
					}
					// Live events start only when they are not already running, the user did not
					// pick stored results, and hardcoded mode is off.
					if (!SerialCommLayer.IsLiveEventsActive && !bOfflineForLiveEvents && !objDiagnosticPlugin.boolDNPHardcoded)
					{
						objDiagnosticPlugin.StartLiveEvents();
					}
					// ShowDialog blocks here until the tabular form closes; HandleStopLiveEvents
					// was attached above so the form can stop the events.
					if (!objDiagnosticPlugin.frmTabularTopology.Modal)
					{
						objDiagnosticPlugin.frmTabularTopology.ShowDialog();
					}
				}
				else
				{
					CommonPAL.DisplayMessageToUser(PopupMessages.TOPOLOGY_RETRIEVAL_FAILED, CommonPAL.DisplayMessageType.ERROR);
				}
			}
			catch { }
		}

		public void AdjustSLCAddresses(ref DataTable dt)
		{
			// Fills an empty SLC column (2) from
			// DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping, keyed by the row's serial number
			// in column 1; rows that already have a value, or whose serial is unmapped or maps to
			// blank text, are left alone.
			if (DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping != null && DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping.Count > 0)
			{
				for (int nRow = 0; nRow < dt.Rows.Count; nRow++)
				{
					if (dt.Rows[nRow][2] == null || dt.Rows[nRow][2].ToString().Equals(string.Empty))
					{
						string strSLCLabel = string.Empty;
						try
						{
							if (DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping.ContainsKey(dt.Rows[nRow][1].ToString()))
							{
								strSLCLabel = DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping[dt.Rows[nRow][1].ToString()];
							}
						}
						catch { }
						if (strSLCLabel != null && !strSLCLabel.Trim().Equals(string.Empty))
						{
							dt.Rows[nRow][2] = strSLCLabel;
						}
					}
				}
			}
		}

		private void HandleStopLiveEvents()
		{
			objDiagnosticPlugin.StopLiveEvents();
		}

		private void ChangeDataTypesForDisplay(DataTable dt)
		{
			if (dt != null && dt.Rows != null)
			{
				dt.Columns[3].DataType = typeof(string);
			}
		}

		private void ReplaceWithUserDefinedStrings(DataTable dt)
		{
			// Turns raw values into display text row by row: a non-negative numeric node type in
			// column 3 becomes its name, 127 in the listed parent and child columns becomes
			// DBNull, the child CSV in column 37 becomes a multi-line list, column 32 gets the
			// mesh network type text, and "1 Months" in column 28 becomes "1 Month".
			if (dt != null && dt.Rows != null)
			{
				// Columns are listed by index, so this runs before RemoveColumn shifts any
				// indices.
				int[] nColumnsWithInvalidValue = { 6, 5, 10, 9, 14, 13, 23, 19, 24, 20, 25, 21, 26, 22 };
				for (int nRow = 0; nRow < dt.Rows.Count; nRow++)
				{
					if (dt.Rows[nRow][3] != null)
					{
						string strNodeType = dt.Rows[nRow][3].ToString();
						if (strNodeType != null)
						{
							int nNodeType = -1;
							if (int.TryParse(strNodeType, out nNodeType) && nNodeType >= 0)
							{
								dt.Rows[nRow][3] = CommonMethods.GetNodeTypeString(nNodeType);
							}
						}
					}

					foreach (int nCol in nColumnsWithInvalidValue)
					{
						if (dt.Rows[nRow][nCol] != null && dt.Rows[nRow][nCol].ToString().Equals("127"))
						{
							dt.Rows[nRow][nCol] = DBNull.Value;
						}
					}

					if (dt.Rows[nRow][37] != null && !dt.Rows[nRow][37].ToString().Equals(string.Empty))
					{
						// Children in the CSV are numbered from 5 for display: the first becomes
						// "Child No.: 5", followed by its slot and RSSI, with a blank line between
						// children.
						List<ChildDetails> lstChildDetails = DiagnosticsGlobal.GetAllChildDetailsFromCSV(dt.Rows[nRow][37].ToString());
						string strChildDetails = string.Empty;
						for (int nChild = 0; nChild < lstChildDetails.Count; nChild++)
						{
							int nChildNumber = nChild + 5;
							strChildDetails = strChildDetails + "Child No.: " + nChildNumber.ToString() + " \n";
							strChildDetails = strChildDetails + "Slot: " + lstChildDetails[nChild].nSlotNumber.ToString() + " \n";
							strChildDetails = strChildDetails + "RSSI: " + lstChildDetails[nChild].nRSSI.ToString() + " \n\n";
						}
						dt.Rows[nRow][37] = strChildDetails;
					}

					// Every row gets the same mesh network type text from the global setting,
					// whatever column 32 held.
					dt.Rows[nRow][32] = objDiagnosticPlugin.GetMeshNetworkTypeDisplayString(DiagnosticsGlobal.enumMeshNetworkType);
					if (dt.Rows[nRow][28] != null && dt.Rows[nRow][28].ToString().Equals("1 Months"))
					{
						dt.Rows[nRow][28] = "1 Month";
					}
				}
			}
		}

		private void RemoveColumn(DataTable dt, string strColName)
		{
			// Absent columns are skipped, so removing a name twice is harmless.
			if (dt != null && dt.Columns != null && dt.Columns.Contains(strColName))
			{
				dt.Columns.Remove(strColName);
			}
		}

		private string SplitText(string str)
		{
			// Turns a camel-case caption into spaced words: a space goes before each capital after
			// a non-capital, before each digit run, and before a capital after a capital whenever
			// another character follows it; characters outside a-z, A-Z and 0-9 after the first
			// are dropped. Example: "Parent1RSSI" gives "Parent 1 R S SI", which the replacement
			// below makes "Parent 1 RSSI"; "SLCAddress" gives "S L C Address", then "SLC Address".
			string strResult = string.Empty;
			for (int nIndex = 0; nIndex < str.Length; nIndex++)
			{
				char ch = str[nIndex];
				if (nIndex == 0)
				{
					strResult = str[0].ToString();
				}
				else if (ch >= 'a' && ch <= 'z')
				{
					strResult += ch.ToString();
				}
				else if (ch >= 'A' && ch <= 'Z')
				{
					char chPrevious = str[nIndex - 1];
					if (chPrevious >= 'A' && chPrevious <= 'Z')
					{
						if (str.Length > nIndex + 1)
						{
							char chNext = str[nIndex + 1];
							if (chNext < 'A' || chNext > 'Z' || chNext < '0' || chNext > '9')
							{
								strResult += " ";
								strResult += ch.ToString();
								continue;
							}
						}
						strResult += ch.ToString();
					}
					else
					{
						strResult += " ";
						strResult += ch.ToString();
					}
				}
				else if (ch >= '0' && ch <= '9')
				{
					char chPrevious = str[nIndex - 1];
					if (chPrevious >= '0' && chPrevious <= '9')
					{
						strResult += ch.ToString();
					}
					else
					{
						strResult += " ";
						strResult += ch.ToString();
					}
				}
			}
			strResult = strResult.Replace("R S SI", "RSSI");
			strResult = strResult.Replace("S L C", "SLC");
			return strResult;
		}

		public void InitializeDiagnosticsPlugin()
		{
			// Creates and connects the shared diagnostic plugin once, and gives it this instance's
			// view-request handler when it has none, so requests it raises reach
			// ICurrentViewPlugin_ViewRequest.
			if (objDiagnosticPlugin == null)
			{
				objDiagnosticPlugin = new DiagnosticPlugin();
				objDiagnosticPlugin.Connect(m_objIToolInfrastructure);
			}
			if (objDiagnosticPlugin.dlgICurrentViewPlugin_ViewRequest == null)
			{
				objDiagnosticPlugin.dlgICurrentViewPlugin_ViewRequest = new DiagnosticPlugin.dlgTypeICurrentViewPlugin_ViewRequest(ICurrentViewPlugin_ViewRequest);
			}
		}

		private WirelessNode ScanAndGetSelectedNode()
		{
			// Two dialogs in a row: a node scan, then a connect dialog filled with the scanned
			// nodes. bConnectFormClosed is false while connecting and becomes true when the
			// connect dialog is not confirmed; cancelling either dialog returns null, which
			// LoadAScreen's retry loop checks.
			NodeScan objNodeScan = new NodeScan(m_objICommManager);
			if (objNodeScan.ShowDialog() == DialogResult.OK)
			{
				List<WirelessNode> lstNodes = objNodeScan.NodeList;
				ConnectNode objConnectNode = new ConnectNode { m_objCommMgr = m_objICommManager };
				InitializeDiagnosticsPlugin();
				objConnectNode.m_objPlugin = objDiagnosticPlugin;
				objConnectNode.Populate(lstNodes);
				DiagnosticsGlobal.bConnectFormClosed = false;
				if (objConnectNode.ShowDialog() == DialogResult.OK)
				{
					return AfterConnectingToANode();
				}
				DiagnosticsGlobal.bConnectFormClosed = true;
			}
			return null;
		}

		private void LoadAScreen(ScreenName enumScreenName)
		{
			// Site survey, profile assignment and mesh configuration rebuild the communicator with
			// the matching view, system diagnostics starts a node scan on the shared plugin, and
			// device update does nothing.
			switch (enumScreenName)
			{
				case ScreenName.TABULAR_TOPOLOGY_FOR_ALPHA2:
					{
						DialogResult enumResult = DialogResult.None;
						// If a view is current but the shared plugin is not, the view becomes the
						// shared plugin; the cast throws when the view is not a DiagnosticPlugin.
						if (m_objICurrentViewPlugin != null && objDiagnosticPlugin == null)
						{
							objDiagnosticPlugin = (DiagnosticPlugin)m_objICurrentViewPlugin;
						}
						if (objDiagnosticPlugin.boolDNPHardcoded &&
							System.Windows.Forms.MessageBox.Show("Hardcoded packets shall be executed. Continue?", "Confirmation", MessageBoxButtons.YesNo) == DialogResult.No)
						{
							return;
						}
						// The Yes/No/Cancel question is asked only when a topology table with rows
						// exists; with no rows enumResult stays None and the flow goes straight to
						// connecting.
						if (objDiagnosticPlugin != null && objDiagnosticPlugin.dtNetworkTopology != null &&
							objDiagnosticPlugin.dtNetworkTopology.Rows != null && objDiagnosticPlugin.dtNetworkTopology.Rows.Count > 0)
						{
							enumResult = CommonPAL.DisplayMessageToUser("Would you like to view the last retrieved/saved Network Topology results?\n\nClick 'Yes' to view the last saved Network Topology results.\nClick 'No' to scan for wireless nodes, select a wireless node, retrieve Network Topology and then view the results.\nClick 'Cancel' to cancel this operation.", CommonPAL.DisplayMessageType.CONFIRMATION);
						}
						if (objDiagnosticPlugin.boolDNPHardcoded)
						{
							DisplayNetworkTopologyResultsInADatagrid(false);
							return;
						}
						// Yes shows the stored table offline; Cancel, or any answer other than No
						// and None, stops; No and None go on to a fresh retrieval.
						if (enumResult == DialogResult.Yes)
						{
							bOfflineForLiveEvents = true;
							DisplayNetworkTopologyResultsInADatagrid(false);
							return;
						}
						if (enumResult != DialogResult.No && enumResult != DialogResult.None)
						{
							return;
						}

						bOfflineForLiveEvents = false;
						// With a node from an earlier connection, the user can reuse it (Yes),
						// rescan (No) or stop (Cancel).
						if (DiagnosticsGlobal.nodeSelected == null)
						{
							DiagnosticsGlobal.nodeSelected = ScanAndGetSelectedNode();
						}
						else
						{
							DialogResult enumConnectResult = CommonPAL.DisplayMessageToUser(PopupMessages.CONNECT_TO_PREVIOUSLY_CONNECTED_NODE_SKIPPING_SCANNING, CommonPAL.DisplayMessageType.CONFIRMATION);
							if (enumConnectResult == DialogResult.Cancel)
							{
								return;
							}
							if (enumConnectResult == DialogResult.No)
							{
								DiagnosticsGlobal.nodeSelected = ScanAndGetSelectedNode();
							}
						}
						if (DiagnosticsGlobal.nodeSelected != null)
						{
							DisplayNetworkTopologyResultsInADatagrid(true);
							return;
						}

						// Retry loop: asks until the user declines, a node is found (its topology
						// is then displayed), or the connect dialog was closed without confirming,
						// which ScanAndGetSelectedNode marks through bConnectFormClosed.
						bool bRetryScanning = true;
						while (bRetryScanning && DiagnosticsGlobal.nodeSelected == null && !DiagnosticsGlobal.bConnectFormClosed)
						{
							DialogResult enumRetryResult = CommonPAL.DisplayMessageToUser("Would you like to retry scanning?", CommonPAL.DisplayMessageType.CONFIRMATION);
							if (enumRetryResult == DialogResult.No || enumRetryResult == DialogResult.Cancel)
							{
								bRetryScanning = false;
							}
							else
							{
								DiagnosticsGlobal.nodeSelected = ScanAndGetSelectedNode();
								if (DiagnosticsGlobal.nodeSelected != null)
								{
									DisplayNetworkTopologyResultsInADatagrid(true);
								}
							}
						}
						break;
					}
				case ScreenName.SITE_SURVEY:
					ReloadCommunicator(ToolGlobals.ViewSelected.SITE_SURVEY);
					break;
				case ScreenName.PROFILE_ASSIGNMENT:
					ReloadCommunicator(ToolGlobals.ViewSelected.CREATE_NETWORK);
					break;
				case ScreenName.MESH_CONFIGURATION:
					ReloadCommunicator(ToolGlobals.ViewSelected.TEMPORARY_DIRECT_MESH_CONFIGURATION);
					break;
				case ScreenName.SYSTEM_DIAGNOSTICS:
					InitializeDiagnosticsPlugin();
					objDiagnosticPlugin.m_objCommMgr = m_objICommManager;
					objDiagnosticPlugin.m_objConfigMgr = m_objIConfigManager;
					objDiagnosticPlugin.StartNodeScan();
					break;
				case ScreenName.DEVICE_UPDATE:
					break;
			}
		}

		public WirelessNode AfterConnectingToANode()
		{
			// Returns the connected gateway node after asking the comm manager whether it is
			// authenticated. A node that is not pre-commissioned is offered a switch to the
			// pre-commissioning view and is returned with its type and state set to Unknown.
			WirelessNode objNode = DiagnosticsGlobal.objGatewayConnected;
			m_objICommManager.IsNodeAuthenticated(objNode);

			if (objNode.State != NodeState.NotPrecommissioned)
			{
				return objNode;
			}
			if (CommonPAL.DisplayMessageToUser(PopupMessages.SWITCH_TO_PRECOMMISSIONING_CONFIRM, CommonPAL.DisplayMessageType.CONFIRMATION) == DialogResult.Yes)
			{
				SwitchToPrecommView();
			}
			objNode.Type = NodeType.Unknown;
			objNode.State = NodeState.Unknown;
			return objNode;
		}

		private bool SwitchToPrecommView()
		{
			try
			{
				// Sends a SWITCHVIEW request to this plugin's own handler with PRECOMMISSION as
				// target; Result starts at RESULT_CANCEL, so anything but an explicit RESULT_OK
				// counts as a failed switch.
				ViewRequestEventArgs objArgs = new ViewRequestEventArgs(ViewType.DIAGNOSTIC_ALPHA3, ViewRequestType.SWITCHVIEW);
				objArgs.Parameter = ViewType.PRECOMMISSION;
				objArgs.Result = EResult.RESULT_CANCEL;
				ICurrentViewPlugin_ViewRequest(this, objArgs);
				if (objArgs.Result != EResult.RESULT_OK)
				{
					CommonPAL.DisplayMessageToUser(PopupMessages.UNABLE_TO_SWITCH_TO_DIFF_VIEW, CommonPAL.DisplayMessageType.ERROR);
				}
				else
				{
					return true;
				}
			}
			catch { }
			return false;
		}

		public PlanningEditorSettings InitializePlanningEditorDefaults(string sourceView, Entity editorEntity)
		{
			// Fixed editor settings whatever view or entity is passed: closable partitions,
			// scalable images, and connections with a device boundary of 20, 6 between parallel
			// lines and no captions.
			return new PlanningEditorSettings
			{
				PartitionSettings = new ToolFramework.PartitionSettings { AllowClose = true },
				ImageSettings = new ToolFramework.ImageSettings { AllowScale = true },
				ConnectionSettings = new ToolFramework.ConnectionSettings { DeviceBoundary = 20, OffsetBetweenLines = 6, AllowCaption = false }
			};
		}

		#endregion Tabular Topology
		#endregion Methods

		#region Implementation of IPlugin
		public DatabaseCredentials GetDatabaseCredentials()
		{
			// Builds a Jet OLEDB connection string whose password is the value getValueOfKey
			// decrypts; the data source stays empty.
			DatabaseCredentials credentials = new DatabaseCredentials();
			credentials.Username = "";
            credentials.Password = getValueOfKey();
			credentials.Provider = "Microsoft.Jet.OLEDB.4.0";
			credentials.Database = "Database";
			credentials.DataSource = "";
			credentials.strConnectionString = "Provider=" + credentials.Provider + ";Data Source="
				+ credentials.DataSource + ";Jet OLEDB:Database Password=" + credentials.Password;

			return credentials;
		}

        /// <summary>
        /// This function is called once immediately on loading a plugin.
        /// </summary>
        /// <param name="objIToolInfrastructure">Reference to the IToolInfrastructure interface.</param>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
		{
			// The manager fields used across the class are captured here from the infrastructure.
			// Connect also subscribes the migration wait dialog, hides the menu, the toolbars and
			// the bar container (EnablingMenu shows them when a jobsite opens), and shows the
			// start form.
			m_objIToolInfrastructure = objIToolInfrastructure;

			m_objIProjectMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();

			m_objIStatusbarMgr = m_objIToolInfrastructure.GetIMainFrame().GetIStatusbarMgr();
			m_objIMenuMgr = m_objIToolInfrastructure.GetIMainFrame().GetIMenuMgr();
			m_objIToolbarMgr = m_objIToolInfrastructure.GetIMainFrame().GetIToolbarMgr();

			m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
			m_objIMainFrame = objIToolInfrastructure.GetIMainFrame();

			migrationMgr = m_objIToolInfrastructure.GetIMigrationMgr();
			migrationMgr.ProjectMigrationStart += new Action<object, ProjectMigrationStartEventArgs>(migrationMgr_ProjectMigrationStart);
			migrationMgr.ProjectMigrationEnd += new Action<object, ProjectMigrationEndEventArgs>(migrationMgr_ProjectMigrationEnd);
            
			m_objIToolbarMgr.Hide();
			m_objIMenuMgr.Hide();

			m_objIMenuMgr.FindMenuItemByName("File").GetCurrentParent().Parent.Visible = false;

			InitializeBaseFormTillDatabaseOpForm();
        }

		/// <summary>
		/// This function sets the initial screen
		/// </summary>
        private void InitializeBaseFormTillDatabaseOpForm()
		{
			// The start form is built once with the create, open and communicator delegates, so
			// its actions lead to CreateProject, OpenProject and
			// InitializeScanFormAfterDatabaseOpForm; each call attaches it as a topmost floating
			// child of the main frame.
			if (objBaseFormTillDatabaseOp == null)
			{
                objBaseFormTillDatabaseOp = new BaseFormTillDatabaseOp(dlgCreateProjectDelegate, dlgOpenProjectDelegate, dlgInitializeScanFormAfterDatabaseOpForm);
			}

			objBaseFormTillDatabaseOp.FormBorderStyle = FormBorderStyle.None;
			objBaseFormTillDatabaseOp.WindowType = enmWindowType.TOPMOST;
			m_objIMainFrame.GetIDocumentMgr().AddChildToMainFrame(objBaseFormTillDatabaseOp, enmFormStyle.Floating);
			objBaseFormTillDatabaseOp.Dock = DockStyle.Fill;
		}

        public delegate void deltypeInitializeScanFormAfterDatabaseOpForm();
		/// <summary>
		/// The communicator form. closeBackScanScreen closes and nulls it and
		/// InitializeScanFormAfterDatabaseOpForm builds a new one when it is null; the editor
		/// screens go into its panelChildForAnyCustomWindow.
		/// </summary>
		public static ScanForm objScanForm = null;
        public static deltypeInitializeScanFormAfterDatabaseOpForm dlgInitializeScanFormAfterDatabaseOpForm = new deltypeInitializeScanFormAfterDatabaseOpForm(InitializeScanFormAfterDatabaseOpForm);

		/// <summary>
		/// This function initializes the screens after successful completion of database initialization form.
		/// </summary>
        public static void InitializeScanFormAfterDatabaseOpForm()
		{
			// Builds the communicator if needed, attaches it to the main frame maximized and
			// topmost, hides the start form and brings the communicator forward. The custom-window
			// panel is visible only for the mesh configuration and diagnostics views, where the
			// editor screens are placed.
			if (objScanForm == null)
			{
				objScanForm = new ScanForm(m_objICommManager);
			}

			objScanForm.WindowState = FormWindowState.Maximized;
			objScanForm.State = CustomWindowState.Inactive;
			objScanForm.WindowType = enmWindowType.TOPMOST;
            if (!objScanForm.IsDisposed)
			{
				m_objIMainFrame.GetIDocumentMgr().AddChildToMainFrame(objScanForm, enmFormStyle.Floating);
			}
			else
			{
				objScanForm.Show();
			}
			objBaseFormTillDatabaseOp.Hide();
			objScanForm.BringToFront();

			if (ToolGlobals.enumViewSelected == ToolGlobals.ViewSelected.TEMPORARY_DIRECT_MESH_CONFIGURATION ||
				ToolGlobals.enumViewSelected == ToolGlobals.ViewSelected.DIAGNOSTICS)
			{
				objScanForm.panelChildForAnyCustomWindow.Show();
			}
			else
			{
				objScanForm.panelChildForAnyCustomWindow.Hide();
			}
		}

		/// <summary>
		/// This function sets the entities to null
		/// </summary>
		private static void InitializeEntities()
		{
            // Drops the root entity, the shared editor objects and the diagnostic plugin on
            // project close, so the next project builds them again.
            m_objRootEntity = null;
            objPlanningEditorAdaptor_Common = null;
            objPlanningEditorUserControl_Common = null;
            planMonEditor_WirelessPlugin = null;

            objDiagnosticPlugin = null;
		}

        public delegate bool CreateProjectDelegate(string strName, string strLocation, Action<JobsiteEventArgs> OnJobsiteOK);

        /// <summary>
        /// Delegates handed to the start form; they point at the static CreateProject and
        /// OpenProject.
        /// </summary>
        private CreateProjectDelegate dlgCreateProjectDelegate = new CreateProjectDelegate(CreateProject);
        private OpenProjectDelegate dlgOpenProjectDelegate = new OpenProjectDelegate(OpenProject);

        #region Project Creation/Opening/Closing

        public static bool CreateProject(string strName, string strLocation, Action<JobsiteEventArgs> OnJobsiteOK)
		{
			// Asks for an .mdb path, runs OnJobsiteOK, creates the project and raises
			// "OpenFileCompleted" (code 184) as OpenProject does, so EventHandler takes the root
			// entity and enables the menus. It then stores the site location, file name and a
			// region code of -1, saves, and flags the jobsite as created but not opened. A
			// cancelled dialog or any exception returns false.
			try
			{				
				SaveFileDialog sfdFile = new System.Windows.Forms.SaveFileDialog();
                sfdFile.DefaultExt = "mdb";
                sfdFile.Filter = "Microsoft Access | *.mdb";
				sfdFile.Title = "Create Project";
				sfdFile.FileName = strName;

				if (sfdFile.ShowDialog() == DialogResult.OK)
				{
					JobsiteEventArgs jobsiteEventArgs = new JobsiteEventArgs();
					if (OnJobsiteOK != null)
						OnJobsiteOK(jobsiteEventArgs);
										
					m_objIProjectMgr.CreateNewProject(sfdFile.FileName);

					EntityEventArgs eentityEventArgs = new EntityEventArgs();
					eentityEventArgs.EventCode = 184;
					eentityEventArgs.EventName = "OpenFileCompleted";
					eentityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();
					eentityEventArgs.UserId = "";
					eentityEventArgs.SourceWindowType = enmWindowType.BOTTOM;
					m_objIToolInfrastructure.GetIMemoryMgr().SetEventContext(eentityEventArgs);
					m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(null, eentityEventArgs);

					ProjectStatus = ProjectStatus.Opened;

					SetSiteLocationInProjectProperties(strLocation);

					ToolGlobals.strFileName = GetFileNameFromLocation(sfdFile.FileName);
					ToolGlobals.strLocation = strLocation;
					// -1 is stored in GroupId; on reopening, GetJobsiteRegionCode parses it back
					// to -1 and SetRegionMaxChannel falls to its default of 36 channels.
					SetJobsiteRegionCode(-1);
					m_objIProjectMgr.SaveAllProject();

					ToolGlobals.bProjectCreatedAndNotOpened = true;
					return true;
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

        /// <summary>
        /// None at construction, Opened after a create or open, Closed after a close or a failed
        /// open; CanMainFrameBeClosed and CloseProject act only when it is Opened.
        /// </summary>
        public static ProjectStatus ProjectStatus
        {
            get;
            set;
        }

		public static bool CloseProject()
		{
			// Saves and closes, raises "CloseFileCompleted" (code 157) so EventHandler closes the
			// view and disables menus, then clears the jobsite name, location, shared objects and
			// region. An exception returns false and leaves ProjectStatus as Opened.
			if (ProjectStatus != ProjectStatus.Opened)
				return false;
			try
			{
				// The communicator's closing puts its scan into the jobsite saved here.
				closeBackScanScreen();
				m_objIProjectMgr.SaveAllProject();
				m_objIProjectMgr.CloseProject();

				EntityEventArgs eentityEventArgs = new EntityEventArgs();
				eentityEventArgs.EventCode = 157;
				eentityEventArgs.EventName = "CloseFileCompleted";
				eentityEventArgs.UserId = "";
				eentityEventArgs.SourceWindowType = enmWindowType.BOTTOM;
				m_objIToolInfrastructure.GetIMemoryMgr().SetEventContext(eentityEventArgs);
				m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(null, eentityEventArgs);

				ToolGlobals.strFileName = String.Empty;
				ToolGlobals.strLocation = String.Empty;
				ProjectStatus = ProjectStatus.Closed;

				InitializeEntities();
				ToolGlobals.OPENED_REGION_CODE = -1;

				return true;
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Sets the site location to newly selected project entity
		/// </summary>
		/// <param name="strLocation">site location</param>
		private static void SetSiteLocationInProjectProperties(string strLocation)
		{
			// Loads the active project fully, then adds a child entity of type 46 holding
			// SiteLocation; ReadSiteLocationInProjectProperties and UpdateSiteLocation look for
			// that type-46 child.
			ToolFramework.IProjectMgr objIProjectMgrLocal = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
			Entity objProjectEntity = objIProjectMgrLocal.GetActiveProject();
			objIProjectMgrLocal.LoadEntityUptoLeaf(ref objProjectEntity);
			string projectId = objProjectEntity.GetPropertyValue("ProjectId");
			string projectGroupId = objProjectEntity.GetPropertyValue("Id");

			Entity objEntityNewProject = m_objIProjectMgr.CreateEntity(
				projectId, projectGroupId, 46, true);

			objEntityNewProject.SetPropertyValue("SiteLocation", strLocation);

			objIProjectMgrLocal.AddToParent(objEntityNewProject, objProjectEntity);
		}

		public static int GetJobsiteRegionCode()
		{
			// Region code from the active project's GroupId: -1 with no manager or project, 1 when
			// GroupId is blank, otherwise its parsed value; non-numeric text throws.
			if (m_objIProjectMgr == null)
				return -1;

			if (m_objIProjectMgr.GetActiveProject() == null)
				return -1;

			string strGroupId = m_objIProjectMgr.GetActiveProject().GetPropertyValue("GroupId");

			if (String.IsNullOrWhiteSpace(strGroupId))
				return 1;
			else
				return Int32.Parse(strGroupId);
		}

		public static bool SetJobsiteRegionCode(int regionCode)
		{
			// Writes the code as text into GroupId without saving, so callers save afterwards, as
			// CreateProject does.
			if (m_objIProjectMgr == null)
				return false;

			if (m_objIProjectMgr.GetActiveProject() == null)
				return false;

			m_objIProjectMgr.GetActiveProject().SetPropertyValue("GroupId", regionCode.ToString());

			return true;
		}

        public static void SetRegionMaxChannel(int regionCode)
        {
            // Any code other than 2, including -1 for a jobsite without a region, selects the
            // 36-channel count.
            switch (regionCode)
            {
                case I_NA_REGION_CODE:
                    IMAXChannels = IMAXNAChannels;
                    break;
                case I_AUS_REGION_CODE:
                    IMAXChannels = IMAXAUSChannels;
                    break;
                default:
                    IMAXChannels = IMAXNAChannels;
                    break;
            }
        }

        /// <summary>
        /// Get the active region, wherever available. 
        /// PROBLEM OF data binding is handled with the availability from ScanForm.
        /// On NSF screen it should never come to ADP otherwise it will return region incorrectly.
        /// </summary>
        /// <returns></returns>
        public static int GetActiveRegionCode()
        {
            // The communicator's own region code wins unless the communicator is gone or its code
            // is -1; then the code read when the jobsite was opened is used.
            if (objScanForm == null || objScanForm.I_REGION_CODE == -1)
                return ToolGlobals.OPENED_REGION_CODE;
            else
                return objScanForm.I_REGION_CODE;
        }

		/// <summary>
		/// Gets the file name from its absolute location
		/// </summary>
		/// <param name="strLocation">Absolute location</param>
		/// <returns>File Name</returns>
		public static string GetFileNameFromLocation(string strLocation)
		{
			// Returns the text after the last directory separator: "C:\Jobs\Site.mdb" gives
			// "Site.mdb" where the separator is '\'. A null path ends in the catch and gives an
			// empty string.
			try
			{
				string[] strSplitFileName = strLocation.Split('\\');
				string[] strFileNameWithExtension = new System.String[strSplitFileName.Length];
				strFileNameWithExtension = strLocation.Split(Path.DirectorySeparatorChar);
				return strFileNameWithExtension[strFileNameWithExtension.Length - 1];
			}
			catch { }
			return String.Empty;
		}

        public delegate bool OpenProjectDelegate(Action closeGracefullyOnOK = null);
		/// <summary>
		/// Opens the project
		/// </summary>
		/// <returns></returns>
        public static bool OpenProject(Action closeGracefullyOnOK = null)
		{
			// closeGracefullyOnOK runs after the file is chosen and before the project manager
			// opens it. Success raises code 184, marks the project opened, reads file name and
			// site location, and loads the region code and channel count. A failed open marks it
			// closed and returns the start form to its create-or-open screen; cancelling the
			// dialog changes nothing.
			try
			{
				string strSiteLocation = String.Empty;
				OpenFileDialog ofdFile = new System.Windows.Forms.OpenFileDialog();

                ofdFile.DefaultExt = "mdb";
                ofdFile.Filter = "Microsoft Access | *.mdb";
				ofdFile.Title = "Open Jobsite";
				if (ofdFile.ShowDialog() == DialogResult.OK)
				{
                    if (closeGracefullyOnOK != null)
                        closeGracefullyOnOK();

					if (m_objIProjectMgr.OpenProject(ofdFile.FileName))
					{
						EntityEventArgs entityEventArgs = new EntityEventArgs();
						entityEventArgs.EventCode = 184;
						entityEventArgs.EventName = "OpenFileCompleted";
						entityEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();
						entityEventArgs.UserId = "";
						entityEventArgs.SourceWindowType = enmWindowType.BOTTOM;
						m_objIToolInfrastructure.GetIMemoryMgr().SetEventContext(entityEventArgs);
						m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(null, entityEventArgs);

						ProjectStatus = ProjectStatus.Opened;

						ToolGlobals.strFileName = GetFileNameFromLocation(ofdFile.FileName);
						ReadSiteLocationInProjectProperties();

						ToolGlobals.bProjectCreatedAndNotOpened = false;
						ToolGlobals.bLoadedSavedTopologyAndDisplayed = false;

						ToolGlobals.OPENED_REGION_CODE = GetJobsiteRegionCode();
                        
                        SetRegionMaxChannel(ToolGlobals.OPENED_REGION_CODE);
						return true;
					}
					else
					{
						ProjectStatus = ProjectStatus.Closed;

						ToolGlobals.bProjectCreatedAndNotOpened = true;						

						ChangeInitialScreen(InitialScreenType.CREATE_OR_OPEN_JOBSITE);
						ToolGlobals.strFileName = String.Empty;

						ToolGlobals.bProjectCreatedAndNotOpened = false;
						ToolGlobals.bLoadedSavedTopologyAndDisplayed = false;
					}
				}
			}
			catch (Exception)
			{
			}
			return false;
		}

		public static bool EditProject(string jobsiteName, string jobsiteDesc)
		{
			// Renames only the in-memory jobsite name, writes the location into the root entity's
			// type-46 child and saves; it returns true even when no such child exists.
			ToolGlobals.strFileName = jobsiteName;

			//save location
			UpdateSiteLocation(jobsiteDesc);
			m_objIProjectMgr.SaveAllProject();

			return true;
		}

		private static bool UpdateSiteLocation(string siteLocation)
		{
			// The first type-46 child of the root entity gets the new location, which is read back
			// into ToolGlobals.strLocation; false when there is no root entity or no such child.
			if ((m_objRootEntity != null) && (m_objRootEntity.EntityCollection != null))
			{
				foreach (Entity objIEntity in m_objRootEntity.EntityCollection)
				{
					if (objIEntity.EntityTypeCode == 46)
					{
                        objIEntity.SetPropertyValue("SiteLocation", siteLocation);
                        ToolGlobals.strLocation = objIEntity.GetPropertyValue("SiteLocation");
						return true;
					}
				}
			}

			return false;
		}


		#endregion

		/// <summary>
		/// Reads the site location from project entity
		/// </summary>
		private static void ReadSiteLocationInProjectProperties()
		{
			// Takes the first type-46 child whose SiteLocation is not empty; a failing full load
			// is ignored and the search runs on the entity as it is.
			ToolFramework.IProjectMgr objIProjectMgrLocal = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
			Entity objProjectEntity = objIProjectMgrLocal.GetActiveProject();
			try
			{
				objIProjectMgrLocal.LoadEntityUptoLeaf(ref objProjectEntity);
			}
			catch { }
			if (objProjectEntity != null && objProjectEntity.EntityCollection != null)
			{
				foreach (Entity oneChild in objProjectEntity.EntityCollection)
				{
					if (oneChild.EntityTypeCode == 46 && (!oneChild.GetPropertyValue("SiteLocation").Equals(String.Empty)))
					{
						ToolGlobals.strLocation = oneChild.GetPropertyValue("SiteLocation");
						break;
					}
				}
			}
		}

        /// <summary>
        /// delegate to change dynamicInitialScreen in MainFrame.
        /// </summary>
        /// <param name="enumInitialScreenType">initial screen type</param>
        public static void ChangeInitialScreen(InitialScreenType enumInitialScreenType)
        {
            // Needs the start form that Connect builds; before that the null field throws.
            objBaseFormTillDatabaseOp.ChangeScreen(enumInitialScreenType);
        }

        /// <summary>
        /// Basic resolution fix. In the WinForm where there is a single UserControl, the sizing is not playing much role. 
        /// This is because that UserControl has no width and expands to whatever width is there.
        /// On the other hand, the tableLayout needs to have fix height and width which was adjustable at the minimum
        /// resolution size earlier. Now this function needs to be called whenever the users minimizes/maximizes a window.
        /// This is handled for non Diagnostics module in respective EventHandler functions when window state changes.
        /// </summary>
        /// <param name="objForm">Input: pass null for custom window.</param>
        /// <param name="objUserControl">Input: pass null for forms.</param>
        /// <param name="objPanel">if form needs to be resized, keep custom window and user control as null</param>
        /// <param name="objCustomWindow">if custom window needs to be resized, keep form, user control and panel as null</param>
        public static void FixResolution(System.Windows.Forms.Form objForm, System.Windows.Forms.UserControl objUserControl, System.Windows.Forms.Panel objPanel, CustomWindow objCustomWindow, bool bWithCommunicator)
        {
            // Scales each direct child of one container by the ratio of the primary screen size to
            // the minimum-resolution reference size; the container is the form if given, else the
            // user control, else the custom window, else the panel. Example: with a reference
            // width of 1280 and a 1920-pixel screen, fX is 1.5; since Scale works on current
            // sizes, repeated calls compound.
            float fX = (float.Parse(Screen.PrimaryScreen.Bounds.Width.ToString())) / (bWithCommunicator ? (float)ToolGlobals.nWidthOfScreenAtMinimumResolutionWithCommunicator : (float)ToolGlobals.nWidthOfScreenAtMinimumResolutionWithoutCommunicator);
            float fY = (float.Parse(Screen.PrimaryScreen.Bounds.Height.ToString())) / (float)ToolGlobals.nHeightOfScreenAtMinimumResolution;

            System.Drawing.SizeF objSizeF = new System.Drawing.SizeF(fX, fY);
            foreach (System.Windows.Forms.Control objControl in
                objForm == null ? (objUserControl == null ? (objCustomWindow == null ? objPanel.Controls : objCustomWindow.Controls) : objUserControl.Controls) :
                objForm.Controls
                )
            {
                objControl.Scale(objSizeF);
            }
        }

        /// <summary>
        /// Invoke mainframe navigation from within Wireless tool.
        /// </summary>
        public static void NavigateThroughMainFrame()
        {
            // Raises a "Navigate" event (code 182) for the network topology entity, which must be
            // the first child of the active project's second child. It goes to the create-mesh
            // form on that screen or to the topology form on the three topology screens; other
            // screen values navigate nowhere.
            var objEvent = new EntityEventArgs();
            Entity NetworkTopologyEntity = m_objIProjectMgr.GetActiveProject().EntityCollection[1].EntityCollection[0];

            objEvent.EntityOnEvent = NetworkTopologyEntity;
            objEvent.EventCode = 182;
            objEvent.EventName = "Navigate";
            objEvent.SourceViewName = "WirelessView";
            objEvent.Result = true;
            objEvent.Parameter = m_objIProjectMgr.GetActiveProject().Name;

            if (enumScreenNameAlpha3 == ScreenNameAlpha3.CREATE_MESH_NETWORK)
            {
                m_objIMainFrame.Navigate(objCreateMeshNetwork, objEvent);
            }
            else if (
                enumScreenNameAlpha3 == ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL ||
                enumScreenNameAlpha3 == ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FULL_SCREEN ||
                enumScreenNameAlpha3 == ScreenNameAlpha3.CREATE_MESH_NETWORK_FULL_SCREEN_TOPOLOGY
                )
            {
                m_objIMainFrame.Navigate(objNetworkTopologyDetailed, objEvent);
            }
        }

		public bool Initialize()
		{
			// Shows a splash message, hides the menus except System Diagnostics and loads the INI
			// configuration; only a failed configuration load returns false. The comm manager is
			// created only after that load succeeds, and any exception is logged while still
			// returning true.
			string methodName = "Initialize";
			try
			{
				m_objIToolInfrastructure.SendMsgToSplash(PluginStrings.S_INITIALIZING_APP);
				m_objIConfigManager = new ConfigManager();

				m_objIMenuMgr.FindMenuItemByName("Window").Visible = false;
				m_objIMenuMgr.FindMenuItemByName("Edit").Visible = false;
				m_objIMenuMgr.FindMenuItemByName("Tools").Visible = false;
				m_objIMenuMgr.FindMenuItemByName("Welcome Screen").Visible = false;
				m_objIMenuMgr.FindMenuItemByName("Site Survey").Visible = false;
				m_objIMenuMgr.FindMenuItemByName("Profile Assignment").Visible = false;
				m_objIMenuMgr.FindMenuItemByName("Mesh Configuration").Visible = false;
				m_objIMenuMgr.FindMenuItemByName("Device Update").Visible = false;
				m_objIMenuMgr.FindMenuItemByName("System Diagnostics").Visible = true;
				CommonMethods.EnableDisableScreenSelection(false, m_objIMenuMgr);

				string strConfigFile = System.Windows.Forms.Application.StartupPath + "\\Config\\WirelessConfig.ini";
				if (!m_objIConfigManager.Initialize(strConfigFile))
				{
					return false;
				}
				m_objICommManager = new CommManager();
				DisplayToolbar();
				DisplayAllMenuItems();
			}
			catch (Exception exc)
			{
				m_objIExceptionMgr.HandleInfo(m_strfilename, methodName, exc.Message,
					enmExceptionType.UNEXPECTEDEXCEPTION, "");
			}
			return true;
		}

		public bool Uninitialize()
		{
			// True when no view is current; otherwise the view's own answer.
			bool bUninitialized = true;
			if (m_objICurrentViewPlugin != null)
			{
				bUninitialized = m_objICurrentViewPlugin.Uninitialize();
			}
			return bUninitialized;
		}

		public void MenuEventHandler(object objd, EventArgs e)
		{
			// Menu items carry their code in Tag, parsed as text, or in MenuCode; an unparsable
			// Tag gives 0, which matches no case and goes to the current view. Codes 1301 to 1311
			// other than 1304, plus the toolbar codes, switch views; 1304 opens help and 1001
			// shows the About box.
			string methodName = "MenuEventHandler";
			try
			{
				CustomMenuItem objMenuItem = (CustomMenuItem)objd;
				if (objMenuItem != null)
				{
					int nMenuCode = -1;
					if (objMenuItem.Tag != null)
					{
						int.TryParse(objMenuItem.Tag.ToString(), out nMenuCode);
					}
					else
					{
						nMenuCode = objMenuItem.MenuCode;
					}

					switch (nMenuCode)
					{
						case 1305:
							SwitchToolView(ViewType.WELCOME);
							break;
						case 1309:
							SwitchToolView(ViewType.DIAGNOSTIC);
							break;
						case 1306:
							SwitchToolView(ViewType.SITESURVEY);
							break;
						case 1307:
							SwitchToolView(ViewType.PROFILEASSIGNMENT);
							break;
						case 1308:
							SwitchToolView(ViewType.MESHCONFIGURATION);
							break;
						case 1310:
							SwitchToolView(ViewType.DEVICEUPDATE);
							break;
						case 1311:
							SwitchToolView(ViewType.NETWORKSTAT);
							break;
						case 1302:
						case ToolBarItemCodes.DiagnosticView:
							SwitchToolView(ViewType.DIAGNOSTIC_ALPHA3);
							break;
						case 1301:
						case ToolBarItemCodes.PreCommView:
							SwitchToolView(ViewType.PRECOMMISSION);
							break;
						case 1303:
						case ToolBarItemCodes.SiteSurveyView:
							SwitchToolView(ViewType.SITESURVEY_ALPHA3);
							break;
						case 1304:
							try
							{
								string strHelpFilePath = m_objIToolInfrastructure.GetIConfigMgr().GetHelpInfo().strHelpFilePath;
								bool bHelpAlreadyOpen = false;
								// Open help windows are found by the process name "hh" and their
								// window title; a match gets a message instead of a second copy.
								Process[] arrHelpProcesses = Process.GetProcessesByName("hh");
								if (arrHelpProcesses.Length != 0)
								{
									foreach (Process objProcess in arrHelpProcesses)
									{
										if (objProcess.MainWindowTitle.Equals("Wireless Tool Help"))
										{
											bHelpAlreadyOpen = true;
											System.Windows.Forms.MessageBox.Show("Help file already open.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
											break;
										}
									}
								}
								if (!bHelpAlreadyOpen)
								{
									Process.Start(System.Windows.Forms.Application.StartupPath + "\\" + strHelpFilePath);
								}
							}
							catch { }
							break;
						case 1001:
							About objAbout = new About();
							objAbout.ShowDialog();
							break;
						default:
							if (m_objICurrentViewPlugin != null)
							{
								m_objICurrentViewPlugin.MenuEventHandler(objd, e);
							}
							break;
					}
				}
			}
			catch (Exception exc)
			{
				m_objIExceptionMgr.HandleInfo(m_strfilename, methodName, exc.Message,
					enmExceptionType.UNEXPECTEDEXCEPTION, "");
			}
		}

		private void SetTitle(string strTitle)
		{
			// The main frame is cast to a WinForms Form to set its caption; an empty title shows
			// the no-project placeholder.
			System.Windows.Forms.Form objMainForm = (System.Windows.Forms.Form)m_objIMainFrame;
			if (strTitle.Equals(string.Empty))
			{
				strTitle = "<No Project Opened>";
			}
			objMainForm.Text = "SWIFT Tools - " + strTitle;
		}

		public void EventHandler(object obj, EntityEventArgs objEvent)
		{
			// Routes framework events: 145 and 197 are ignored; 165 and 184 store the root entity,
			// pass the event to the view, enable menus and set the title; 157 passes it on, closes
			// the view asking to save, disables menus and clears the title and the start form's
			// project properties; 198 shows a completion message; all others go to the view.
			// CreateProject and OpenProject raise 184 and CloseProject raises 157.
			string methodName = "EventHandler";
			try
			{
				if (objEvent != null)
				{
					switch (objEvent.EventCode)
					{
						case 145:
						case 197:
							break;
						case 165:
						case 184:
							m_objRootEntity = objEvent.EntityOnEvent;
							if (m_objICurrentViewPlugin != null)
							{
								m_objICurrentViewPlugin.EventHandler(obj, objEvent);
							}
							EnablingMenu(true, true);
							SetTitle(m_objIProjectMgr.GetActiveProject().Name);
							break;
						case 157:
							if (m_objICurrentViewPlugin != null)
							{
								m_objICurrentViewPlugin.EventHandler(obj, objEvent);
								UninitializeCurrentView(false);
							}
							EnablingMenu(false, true);
							SetTitle(string.Empty);
							if (objBaseFormTillDatabaseOp != null && objBaseFormTillDatabaseOp.userctrlViewsSelection != null)
							{
								objBaseFormTillDatabaseOp.userctrlViewsSelection.ClearProjectProperties();
							}
							break;
						case 198:
							if (m_objICurrentViewPlugin != null)
							{
								m_objICurrentViewPlugin.EventHandler(obj, objEvent);
							}
							SetTitle(m_objIProjectMgr.GetActiveProject().Name);
							System.Windows.Forms.MessageBox.Show("Save As operation completed successfully", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
							break;
						default:
							if (m_objICurrentViewPlugin != null)
							{
								m_objICurrentViewPlugin.EventHandler(obj, objEvent);
							}
							break;
					}
				}
			}
			catch (Exception exc)
			{
				m_objIExceptionMgr.HandleInfo(m_strfilename, methodName, exc.Message,
					enmExceptionType.UNEXPECTEDEXCEPTION, "");
			}
		}

		private void DeleteImages()
		{
			// Deletes every file in the diagnostics image folder, skipping files that cannot be
			// deleted; a missing folder makes GetFiles throw to the caller.
			string[] arrFiles = Directory.GetFiles(DiagnosticsViewImagesLocation.strLocationOfFiles);
			for (int nIndex = 0; nIndex < arrFiles.Length; nIndex++)
			{
				try
				{
					File.Delete(arrFiles[nIndex]);
				}
				catch { }
			}
		}

		public void Localize(CultureInfo objCultureInfo, ResourceManager rm)
		{
			// Only stores the culture and resources; the adaptor and the views get them when they
			// are built.
			m_objCultureInfo = objCultureInfo;
			m_objRM = rm;
		}

		#region Common Methods

		/// <summary>
		/// This function calls the custom PropertyEditor
		/// </summary>
		/// <param name="objTCustom">Input: strPropertyName & strSourcePropertyValue need to be initialized while calling this function</param>
		/// <returns>As per the CECustomProperty enum</returns>
		public string CustomPropertyEditor(CustomEditorInput[] objTCustom)
		{
			// Without a view, the first input's source value comes back unchanged; an empty array
			// then throws.
			if (m_objICurrentViewPlugin != null)
			{
				return m_objICurrentViewPlugin.CustomPropertyEditor(objTCustom);
			}
			return objTCustom[0].SourcePropertyValue;
		}

		public void SetSelectContext(EntityEventArgs args)
		{
			// Adopts the shared diagnostic plugin as the current view when none is set, so later
			// forwarding calls go to it as well.
			try
			{
                if (m_objICurrentViewPlugin == null)
                {
                    m_objICurrentViewPlugin = objDiagnosticPlugin;
                }
				if (m_objICurrentViewPlugin != null)
				{
					m_objICurrentViewPlugin.SetSelectContext(args);
				}
			}
			catch
			{
			}
		}

		public void SelectedContextChanged(EntityEventArgs args)
		{
			// Forwards to the view's SetSelectContext, but unlike SetSelectContext it does not
			// adopt the shared plugin when no view is set.
			if (m_objICurrentViewPlugin != null)
			{
				m_objICurrentViewPlugin.SetSelectContext(args);
			}
		}

		#endregion Common Methods

		#region View Methods


		private void DisplayAllMenuItems()
		{
		}

		/// <summary>
		/// This function will enable/disable the requested functionality of the platform
		/// </summary>
		/// <param name="bProject">True for Enabling/False for Disabling</param>
		private void EnablingMenu(bool bProject, bool bLicence)
		{
			// View menu codes 1305 to 1310 and the three view toolbar items are enabled or
			// disabled together with showing or hiding the bars.
			int[] nMenuCodes = { 1305, 1306, 1307, 1308, 1309, 1310 };
			int[] nToolCodes = { ToolBarItemCodes.DiagnosticView, ToolBarItemCodes.PreCommView, ToolBarItemCodes.SiteSurveyView };

			try
			{
				// The menu bar and toolbars Connect hides show while a jobsite is open.
				System.Windows.Forms.Control objBars = m_objIMenuMgr.FindMenuItemByName("File").GetCurrentParent().Parent;
				objBars.Visible = bProject;
				if (bProject)
				{
					m_objIMenuMgr.EnableMenuItems(nMenuCodes);
					m_objIToolbarMgr.EnableToolbarItems(nToolCodes);
					CommonMethods.EnableDisableScreenSelection(true, m_objIMenuMgr);
					m_objIMenuMgr.Show();
					m_objIToolbarMgr.Show();
					// Mono sizes the tool-strip panel to its first row (the menu) alone: it takes
					// the height of all its rows.
					int nHeight = 0;
					foreach (ToolStripPanelRow objRow in ((ToolStripPanel)objBars).Rows)
					{
						nHeight += objRow.Bounds.Height;
					}
					objBars.AutoSize = false;
					objBars.Height = nHeight;
				}
				else
				{
					m_objIMenuMgr.DisableMenuItems(nMenuCodes);
					m_objIToolbarMgr.DisableToolbarItems(nToolCodes);
					m_objIMenuMgr.Hide();
					m_objIToolbarMgr.Hide();
				}
			}
			catch { }
		}

		private void EnableDisabeViewMenuToolItems(ViewType type, bool enable)
		{
			// Each of these views has a menu code and a toolbar item (1302 diagnostics, 1301
			// pre-commissioning, 1303 site survey) that are disabled while the view is current and
			// re-enabled when it closes; other view types change nothing.
			try
			{
				switch (type)
				{
					case ViewType.DIAGNOSTIC_ALPHA3:
						{
							if (enable)
							{
								m_objIMenuMgr.EnableItem(1302);
								m_objIToolbarMgr.EnableItem(ToolBarItemCodes.DiagnosticView);
							}
							else
							{
								m_objIMenuMgr.DisableItem(1302);
								m_objIToolbarMgr.DisableItem(ToolBarItemCodes.DiagnosticView);
							}
						}
						break;
					case ViewType.PRECOMMISSION:
						{
							if (enable)
							{
								m_objIMenuMgr.EnableItem(1301);
								m_objIToolbarMgr.EnableItem(ToolBarItemCodes.PreCommView);
							}
							else
							{
								m_objIMenuMgr.DisableItem(1301);
								m_objIToolbarMgr.DisableItem(ToolBarItemCodes.PreCommView);
							}
						}
						break;
					case ViewType.SITESURVEY_ALPHA3:
						{
							if (enable)
							{
								m_objIMenuMgr.EnableItem(1303);
								m_objIToolbarMgr.EnableItem(ToolBarItemCodes.SiteSurveyView);
							}
							else
							{
								m_objIMenuMgr.DisableItem(1303);
								m_objIToolbarMgr.DisableItem(ToolBarItemCodes.SiteSurveyView);
							}
						}
						break;
				}

			}
			catch
			{ }
		}
		private void SwitchToolView(ViewType type)
		{
			// Selecting the view that is already current does nothing. Otherwise the current view
			// is closed after asking to save, and if it refuses (not ready, or the save failed)
			// the switch is abandoned; an exception from the check itself leaves switchView true,
			// so the switch goes ahead.
			string methodName = "SwitchToolView";

			try
			{
				bool switchView = true;

				try
				{
					if (m_objICurrentViewPlugin != null)
					{
						if (m_objICurrentViewPlugin.ViewType == type)
						{
							switchView = false;
						}
						else
						{
							//Parameter false - Ask if changes remain to be saved and close the view
							//Parameter true - Close the view by force.
							switchView = UninitializeCurrentView(false);
						}
					}
				}
				catch
				{ }

				if (switchView)
				{
					InitializeNewView(type);
				}
			}
			catch (Exception exc)
			{
				m_objIExceptionMgr.HandleInfo(m_strfilename, methodName, exc.Message,
					enmExceptionType.UNEXPECTEDEXCEPTION, "");
			}
		}

		private bool InitializeNewView(ViewType type)
		{
			// Two passes over the view type: the first builds and wires the view plugin (events,
			// Connect, Localize, Initialize and view managers, then disables its own menu item),
			// the second loads the matching screen. SITESURVEY_ALPHA3 creates no plugin here, so
			// only a view that is still current gets wired; NONE just closes the current view.
			bool switched = false;
			string methodName = "InitializeNewView";
			try
			{
				switch (type)
				{
					case ViewType.DEVICEUPDATE:
					case ViewType.DIAGNOSTIC:
					case ViewType.NETWORKSTAT:
						{
                            m_objICurrentViewPlugin = new DiagnosticPlugin();
                            m_objICurrentViewPlugin.Connect(m_objIToolInfrastructure);
							break;
						}
					case ViewType.DIAGNOSTIC_ALPHA3:
						// The diagnostics view needs the communicator with its topology screen in
						// place before its plugin is created.
						m_objIMenuMgr.FindMenuItemByName("Tools").Visible = true;
						// The topology screen in the communicator, whose planning editor the view draws on.
						ReloadCommunicator(ToolGlobals.ViewSelected.DIAGNOSTICS);
						m_objICurrentViewPlugin = new DiagnosticPlugin();
						break;
					case ViewType.PRECOMMISSION:
					case ViewType.SITESURVEY_ALPHA3:
						m_objIMenuMgr.FindMenuItemByName("Tools").Visible = true;
						if (type == ViewType.PRECOMMISSION)
							m_objICurrentViewPlugin = new Honeywell.WirelessTool.PreCommView.PreCommPlugin();
						break;
					case ViewType.NONE:
						UninitializeCurrentView(false);
						break;
				}
				{
					if (m_objICurrentViewPlugin != null)
					{
						m_objICurrentViewPlugin.ViewClosed += new System.EventHandler(
							ICurrentViewPlugin_ViewClosed);
						m_objICurrentViewPlugin.ViewRequest += new ViewRequestEventHandler(
							ICurrentViewPlugin_ViewRequest);

						m_objICurrentViewPlugin.Connect(m_objIToolInfrastructure);
						m_objICurrentViewPlugin.Localize(m_objCultureInfo, m_objRM);
						if (m_objICurrentViewPlugin.Initialize())
						{
							m_objICurrentViewPlugin.InitializeViewManagers(m_objICommManager,
								m_objIConfigManager);
						}
						// For the statistics view, the main frame's open editor windows are
						// closed.
						if (type == ViewType.NETWORKSTAT)
						{
							m_objIMainFrame.CloseEditorWindows();  
						}

						EnableDisabeViewMenuToolItems(m_objICurrentViewPlugin.ViewType, false);

					}

					// switched becomes true once this block is done, even when no plugin was
					// created; only an exception makes it false.
					switched = true;
				}
				switch (type)
				{
					case ViewType.DEVICEUPDATE:
						LoadAScreen(ScreenName.DEVICE_UPDATE);
						break;
					case ViewType.SITESURVEY:
					case ViewType.SITESURVEY_ALPHA3:
						LoadAScreen(ScreenName.SITE_SURVEY);
						break;
					case ViewType.MESHCONFIGURATION:
						LoadAScreen(ScreenName.MESH_CONFIGURATION);
						break;
					case ViewType.PROFILEASSIGNMENT:
						LoadAScreen(ScreenName.PROFILE_ASSIGNMENT);
						break;
					case ViewType.DIAGNOSTIC:
						LoadAScreen(ScreenName.SYSTEM_DIAGNOSTICS);
						break;
					case ViewType.WELCOME:
						LoadAScreen(ScreenName.WELCOME);
						break;
					case ViewType.NETWORKSTAT:
						LoadAScreen(ScreenName.TABULAR_TOPOLOGY_FOR_ALPHA2);
						break;
				}
			}
			catch (Exception exc)
			{
				m_objIExceptionMgr.HandleInfo(m_strfilename, methodName, exc.Message,
					enmExceptionType.UNEXPECTEDEXCEPTION, "");
				switched = false;
			}
			return switched;
		}

		private bool UninitializeCurrentView(bool isForceClose)
		{
			// A view that is ready to close is saved first if modified and torn down only when the
			// save returns RESULT_OK; a view that is not ready stays open unless isForceClose
			// aborts it. On success its menu and toolbar items are re-enabled and the field
			// cleared; the Window and Tools menus are hidden either way.
			bool uninitialized = true;
			string methodName = "UninitializeCurrentView";
			try
			{
				if (m_objICurrentViewPlugin != null)
				{
					m_objIMenuMgr.FindMenuItemByName("Window").Visible = false;
					m_objIMenuMgr.FindMenuItemByName("Tools").Visible = false;
					if (m_objICurrentViewPlugin.IsReadyToClose)
					{
						if (m_objICurrentViewPlugin.IsDataModified)
						{
							uninitialized = (m_objICurrentViewPlugin.SaveAllChanges() == EResult.RESULT_OK);
						}

						if (uninitialized)
						{
							m_objICurrentViewPlugin.UninitializeViewManagers();
							m_objICurrentViewPlugin.Uninitialize();
							uninitialized = true;
						}
					}
					else
					{
						uninitialized = false;
						if (isForceClose)
						{
							m_objICurrentViewPlugin.AbortView();
							uninitialized = true;
						}
					}
					if (uninitialized)
					{
						EnableDisabeViewMenuToolItems(m_objICurrentViewPlugin.ViewType, true);
						m_objICurrentViewPlugin = null;
					}

				}
			}
			catch (Exception exc)
			{
				m_objIExceptionMgr.HandleInfo(m_strfilename, methodName, exc.Message, enmExceptionType.UNEXPECTEDEXCEPTION, "");
				uninitialized = false;
			}
			return uninitialized;
		}

		/// <summary>
		/// This function handles all the Requests from the Child Plugins including those written by us.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e">Input & Output: </param>
		/// <returns></returns>
		public void ICurrentViewPlugin_ViewRequest(object sender, ViewRequestEventArgs e)
		{
			try
			{
				// Requests are answered through e: authentication shows the user authentication
				// dialog for a WirelessNode, firmware version shows the node's version, close
				// requests close the view when the type matches, scans return the node list in
				// e.Parameter, and SWITCHVIEW switches views. Any exception comes back as
				// UNEXPECTED_EXCEPTION with the exception in Parameter.
				ViewRequestType request = e.ViewRequest;
				switch (request)
				{
					case ViewRequestType.ShowViewRequest:
					case ViewRequestType.AUTHENTICATION:
					case ViewRequestType.AUTHENTICATE_NODE_EVENT:
						if (e.Parameter is WirelessNode)
						{
							UserAuthenticationForm userAuth = new UserAuthenticationForm((WirelessNode)e.Parameter);
							userAuth.m_objICommManager = m_objICommManager;
							userAuth.m_objWirelessNode = (WirelessNode)e.Parameter;

							// A view asks from its worker thread (a pre-commissioning send); the dialog is
							// shown on the main window's thread, like the windows it stands over.
							Control objMainWindow = m_objIMainFrame as Control;
							DialogResult result;
							if (objMainWindow != null && objMainWindow.InvokeRequired)
								result = (DialogResult)objMainWindow.Invoke(new Func<DialogResult>(userAuth.ShowDialog));
							else
								result = userAuth.ShowDialog();
							if (result == DialogResult.OK)
							{
								e.Result = EResult.RESULT_OK;
							}
							else
							{
								e.Result = EResult.RESULT_CANCEL;
							}
						}
						else
						{
							e.Result = EResult.INVALID_INPUT_PARAMETER;
							e.Message = "Invalid Parameters.";
						}
						break;
					case ViewRequestType.FIRMWAREVERSION:
						if (e.Parameter is WirelessNode)
						{
							Version nodeVersion = m_objICommManager.GetVersion((WirelessNode)
								e.Parameter);
							if (nodeVersion != null)
							{
								FirmwareVersion objFirmwareVersion = new FirmwareVersion((WirelessNode)e.Parameter);
								objFirmwareVersion.NodeFirmwareVersion = nodeVersion;
								objFirmwareVersion.ShowDialog();
							}
							else
							{
								// A node with no version leaves e.Result as it was and only sets
								// the message.
								e.Message = "Firmware Version information is Not Available";
							}
						}
						else
						{
							e.Result = EResult.INVALID_INPUT_PARAMETER;
							e.Message = "Invalid Parameters.";
						}
						break;
					case ViewRequestType.CLOSEREQUEST:
						{
							if ((m_objICurrentViewPlugin != null) && e.ViewType == m_objICurrentViewPlugin.ViewType)
							{
								//Parameter false - Ask if changes remain to be saved and close the view
								//Parameter true - Close the view by force.                            
								if (UninitializeCurrentView(false))
								{
									e.Result = EResult.RESULT_OK;
								}
								else
								{
									e.Result = EResult.ACTION_UNSUCCESSFUL;
								}
							}
						}
						break;
					case ViewRequestType.ScanNode:
					case ViewRequestType.SCAN:
					case ViewRequestType.START_SCANNING_REQUEST_EVENT:
						{
							NodeScan objNodeScan = new NodeScan(m_objICommManager);
							if (objNodeScan.ShowDialog() == DialogResult.OK)
							{
								e.Parameter = objNodeScan.NodeList;
								e.Result = EResult.RESULT_OK;
							}
							else
							{
								e.Result = EResult.RESULT_CANCEL;
							}
						}
						break;
					case ViewRequestType.SWITCHVIEW:
						{
							// e.Parameter must hold a ViewType; the result is RESULT_OK whether or
							// not the old view agreed to close.
							ViewType type = (ViewType)e.Parameter;
							SwitchToolView(type);
							e.Result = EResult.RESULT_OK;
							break;
						}
				}
				// The pre-commissioning view asks for a scan and for authentication in its own terms
				// and reads EResult.OK.
				if ((request == ViewRequestType.ScanNode || request == ViewRequestType.ShowViewRequest) && e.Result == EResult.RESULT_OK)
					e.Result = EResult.OK;
			}
			catch (Exception exc)
			{
				e.Result = EResult.UNEXPECTED_EXCEPTION;
				e.Message = exc.Message;
				e.Parameter = exc;
			}
		}

		/// <summary>
		/// Event handler for ViewClosed event raised by the respective views.
		/// </summary>
		/// <param name="sender">The object raising the event.</param>
		/// <param name="e">EventArgs.</param>
		private void ICurrentViewPlugin_ViewClosed(object sender, EventArgs e)
		{
			// Disposes the closing view and re-enables its menu and toolbar items; the current
			// view is cleared in every case, even when the sender is another plugin or disposal
			// throws.
			try
			{
				if (sender == m_objICurrentViewPlugin)
				{
					m_objICurrentViewPlugin.Dispose();
					EnableDisabeViewMenuToolItems(m_objICurrentViewPlugin.ViewType, true);
				}
				else if (sender is IWirelessViewPlugin)
				{
					IWirelessViewPlugin plugin = sender as IWirelessViewPlugin;
					plugin.Dispose();
					EnableDisabeViewMenuToolItems(plugin.ViewType, true);
				}

			}
			catch { }
			m_objICurrentViewPlugin = null;
		}


		/// <summary>
		/// This function adds some of the tools in a toolbar
		/// </summary>
		private void DisplayToolbar()
		{
			// With at least two tool strips, the first three items of the second strip move onto
			// the first in the order site survey, pre-allocation, diagnostic; the View menu's
			// first three entries are then reordered to site survey, welcome, diagnostic. A
			// missing item throws and is swallowed, leaving a partial layout.
			try
			{
				System.Collections.ArrayList arrToolBar = m_objIToolbarMgr.GetMainFrameToolStipList();

				if (arrToolBar.Count > 1)
				{
					itemPreAllocation = ((System.Windows.Forms.ToolStrip)arrToolBar[1]).Items[0];
					itemPreAllocation.ImageScaling = ToolStripItemImageScaling.None;
					itemDiagnostic = ((System.Windows.Forms.ToolStrip)arrToolBar[1]).Items[1];
					itemDiagnostic.ImageScaling = ToolStripItemImageScaling.None;
					itemSiteSurvey = ((System.Windows.Forms.ToolStrip)arrToolBar[1]).Items[2];
					itemSiteSurvey.ImageScaling = ToolStripItemImageScaling.None;
					((System.Windows.Forms.ToolStrip)arrToolBar[0]).Items.Add(itemSiteSurvey);
					((System.Windows.Forms.ToolStrip)arrToolBar[0]).Items.Add(itemPreAllocation);
					((System.Windows.Forms.ToolStrip)arrToolBar[0]).Items.Add(itemDiagnostic);
					Hashtable ht = m_objIMenuMgr.GetMenusWithProperty("Enable", true);
					if (ht["View"] != null)
					{
						ToolStripItem welcomeM = ((System.Windows.Forms.ToolStripDropDownItem)ht["View"]).DropDownItems[0];
						ToolStripItem diagnosticM = ((System.Windows.Forms.ToolStripDropDownItem)ht["View"]).DropDownItems[1];
						ToolStripItem siteSurveyM = ((System.Windows.Forms.ToolStripDropDownItem)ht["View"]).DropDownItems[2];
						System.Windows.Forms.ToolStrip ts = welcomeM.Owner;
						// Clearing the strip also removes any View entries after the first three,
						// since only those three are added back.
						ts.Items.Clear();
						ts.Items.Add(siteSurveyM);
						ts.Items.Add(welcomeM);
						ts.Items.Add(diagnosticM);
					}
				}
			}
			catch (Exception)
			{ }
		}
		#endregion View Methods

        public bool CustomFrameworkMenuEditor(ref object objEntity, EditorRules objEditorRule)
        {
            return true;
        }

		/// <summary>
		/// Forwards to the exception manager once Connect has set it; calls made earlier are
		/// dropped.
		/// </summary>
		public static void Log(string fileName, string methodName, Exception exc,
		   enmExceptionType type, string help)
		{
			if (m_objIExceptionMgr != null)
				m_objIExceptionMgr.HandleInfo(fileName, methodName, exc, type, help);
		}

        public bool IsAutoDBMigrationNeeded()
        {
            return true;
        }

        public bool IsProjectExtensionRecoveryRequired()
        {
            return false;
        }
		#endregion Implementation of IPlugin

        // Encrypted configuration file holding the database key
        private string path = System.Windows.Forms.Application.StartupPath + "\\Config\\WirelessConfig.ini";
        /// <summary>
        /// Element name whose last occurrence's text getValueOfKey returns from the decrypted file.
        /// </summary>
        private const string REGION = "Region";
    }
}
