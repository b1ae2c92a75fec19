/*
 * Holds the setup half of the scan form: field declarations, the constructor, the load handler and
 * the helpers that size the scan panel. The constructor connects the communication manager's
 * live-event and USB-adapter events to this form. On load it initializes that manager, reads
 * device brands and puts stored scan data into the grid. It then builds the controls for the
 * chosen view and subscribes their PAL events to this form's methods. A finally block then sizes
 * the panel, restores the scan state and starts the timers, even if the load failed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Security.Cryptography;

using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.PAL;
using System.Drawing.Drawing2D;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.BAL;
using ToolFramework;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.AdvancedToolOptionsMenu;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip;
using Point = System.Drawing.Point;


namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : CustomWindow
    {
        #region Members
        /// <summary>
        /// Column names, kept as strings, that are used to address grid columns by name rather than
        /// by index.
        /// </summary>
        string strColSLC = "colSLC";
        string strColDeviceType = "colDeviceType";
        string strColDeviceStatus = "colDeviceStatus";
        string strColSerialNumber = "colSerialNumber";
        string strColConType = "colConnType";
        /// <summary>
        /// Row indexes for the gateway, in-range and out-of-range display sections; they start at
        /// -1, which no grid row can have.
        /// </summary>
        int iRowGatewayDisaplay = -1;
        int iRowInRangeDisplay = -1;
        int iRowOutOfRangeDisplay = -1;

        
        int ISTARTFIRMWARE = 0x5BD0;
        int IStARTSECONDBLOCK = 0xFFD0;
        int ISTARTUSBFIRSTBLOCK = 0x43D0;
        int ISTARTUSBSECONDBLOCK = 0xFFD0;
        uint ISERIALMAP = 0xFFFFFF;
        private object lockObject = new object();
        private Queue<object> m_QueueLiveEvents = new Queue<object>();
        private Queue<object> m_QueueLiveEventsNew = new Queue<object>();
        public bool bIsProfileAssignmentView = true;

        int MUISTARTFIRMWARE = 0x5C00; //for 23552
        int MUIENDFIRMWARE = 0x6600; //26112
        int MUISTARTSECONDBLOCK = 0xA400; //41984
        int MUISTARTSECONDBLOCKFORSEND = 0x10000; //65536
        int MUISTARTFOOTERBLOCKFORSEND = 0x45A00; //285184
        int MUISTARTFOOTERBLOCK = 0x3FE00; //261632
        int MUIAddressOFFSET = 0x5C00; //23552
        string strGatewayIneligibleForFirmwareUpdate = "This device is not eligible for firmware update.\n\nCheck the manual for allowed firmware update operations.";
        
        /// <summary>
        /// Working lists of scanned devices, serial numbers seen in a single scan, and serial
        /// numbers that were removed.
        /// </summary>
        List<ListDevices> ListSerialNumber = new List<ListDevices>();
        List<string> ListoneTimeScannedList = new List<string>();
        List<string> ListRemovedSerialNumbers = new List<string>();
       
        /// <summary>
        /// Starts empty, so it matches no gateway serial number until a topology has been
        /// retrieved.
        /// </summary>
        public string strGatewaySerialNumberOfLastRetrievedTopology = string.Empty;

        /// <summary>
        /// One shared options holder that each view's fillExtraMenu receives during load, so every
        /// view adds to the same menu object.
        /// </summary>
        public ToolOptionsHolder extraMenuGlobal = new ToolOptionsHolder();
        #endregion


        #region Event Handlers

        private WirelessPacket ScanAndLiveEventspacket = new WirelessPacket();
        /// <summary>
        /// Start at "no scans yet" and "first scan pending"; the scan logic that reads these works
        /// from these starting values.
        /// </summary>
        private int iNumberOfScans = -1;
        private bool bisFirstScan = true;
        private string strSerialNumberColumnGlobal = string.Empty;
        
        #endregion

        #region public var
        private List<WirelessPacket> lstNodes = new List<WirelessPacket>();
        /// <summary>
        /// Nodes as shown in the grid, split by section: gateways, in range, out of range, and
        /// unsupported devices and gateways. fillScanDataFromDatabase adds stored nodes to the
        /// out-of-range list.
        /// </summary>
        public List<WirelessNode> lstGUINodesGateways = new List<WirelessNode>();
        public List<WirelessNode> lstGUINodesInRange = new List<WirelessNode>();
        public List<WirelessNode> lstGUINodesOutOfRange = new List<WirelessNode>();
        public List<WirelessNode> lstGUINodesNotSupported = new List<WirelessNode>();
        public List<WirelessNode> lstGUIGatewaysNotSupported = new List<WirelessNode>();
        private List<WirelessPacket> lstLiveEvents = new List<WirelessPacket>();
        private deviceCount dCount = new deviceCount();
        private object lockObject1 = new object();
        public WirelessNode wNodeAdapterGloabel = new WirelessNode();
        /// <summary>
        /// Defaults to the 4.1 firmware version held in ToolGlobals; the adapter build-number
        /// strings below start empty until an adapter reports its numbers.
        /// </summary>
        public Version ToolsVersion = ToolGlobals.verFirmwareVersion_4_1;
        public string supportedUSBBuildNumber = ToolGlobals.supportedUSBBuildNumber;
        public string strUSBBuildNumber = string.Empty;
        public string strUSBBLBuildNumber = string.Empty;
        public string strUsbBootLoaderBuildNumber = string.Empty;
        public string strUsbApplicationBuildBumber = string.Empty;
        private string strToolsVersionFromUSB = string.Empty;
        /// <summary>
        /// Fragments of the adapter compatibility message; the surrounding spaces and commas are
        /// part of each piece, so changing one affects how the pieces read when joined.
        /// </summary>
        private string strCompatibility1 = "USB adapter version ";
        private string strCompatibility2 = " connected is not compatible with";
        private string strCompatibility3 = " SWIFT Tools version ";
        private string strCompatibility4 = ", please upgrade USB adapter.";
        private string strCompatibility5 = ", please upgrade SWIFT Tools.";
        private string strCompatibility6 = " is not compatible with ";
        private string strMessageToBeDisplayed = string.Empty;
        private string strOffBit = "0";
        /// <summary>
        /// -1 means no region code has been set.
        /// </summary>
        public int I_REGION_CODE = -1;
        private int iIndexofColumnforSort = -1;
        #endregion
        #region private var
        /// <summary>
        /// Starts at -2, which differs from both any real row index and the -1 used by the other
        /// row fields.
        /// </summary>
        int ISelectedDeviceRoWIndex = -2;
        private string strSerialNumberRowSelected = string.Empty;
        private List<WirelessPacket> lstScanDataResultsFromEvents = new List<WirelessPacket>();
        /// <summary>
        /// The three flags below start true, so the gateway, online and out-of-range sections are
        /// all shown by default.
        /// </summary>
        private int iRectWidthMergeCells = -1;
        private bool bIsGatewayRowsDisplayed = true;
        private bool bIsOnlineDeviceDisplayed = true;
        private bool bIsOutOfRangeDisplayed = true;
        /// <summary>
        /// Creates the WPF popup on first access and stores it in objPopUpGridMouseHover; every
        /// later access returns that same instance.
        /// </summary>
        private System.Windows.Controls.Primitives.Popup popUpGridMouseHover { get { return (System.Windows.Controls.Primitives.Popup)(objPopUpGridMouseHover ?? (objPopUpGridMouseHover = new System.Windows.Controls.Primitives.Popup())); } }
        private int iStatsReturnVal = -1;
        private int nNumberOfMinutes = -1;
        private string strFirmwareFileName = string.Empty;
        private int iReturnValueForUpdate = -1;
        /// <summary>
        /// Packet counts for the device and USB adapter firmware images, in hexadecimal like the
        /// block start addresses above.
        /// </summary>
        private int IPacketFirst = 0x28b;
        private int ISecondPacket = 0x11eb;
        private int IPacketFirstUSB = 0x26B;
        private int IPacketSecondUSB = 0x6C0;
        private List<byte> lstbyteSlotNumbers = new List<byte>();        
        public List<Diagnostics.PAL.FirmwareUpdate.FirmwareBinaryAnalysisModelClass> FirmwareBinaryAnalysisCollection = new List<Diagnostics.PAL.FirmwareUpdate.FirmwareBinaryAnalysisModelClass>();
        
        private List<serialNumberCheck> lstSerialChecks = new List<serialNumberCheck>();
        
        private List<serialNumberCheck> lstSerialOfflineChecks = new List<serialNumberCheck>();
        private List<FireBrand> lstDeviceBrandsApplicable = new List<FireBrand>();
        #endregion
        #region Declarations
        private ToolTip toolTip1 = new ToolTip();

        private ToolTip graphicalTooltip = new GraphicalToolTip();
        private List<GatewayChildsList> lstGatewayChildList = new List<GatewayChildsList>();
        /// <summary>
        /// A System.Timers.Timer, so its Elapsed handler runs on a thread-pool thread and not on
        /// the UI thread.
        /// </summary>
        private System.Timers.Timer outOfRangeTimer = new System.Timers.Timer();
        #endregion
        #region RowMergeData
        private RowDataDisplayHeader udtRowMergeHelper = new RowDataDisplayHeader();
        #endregion
        #region Logger
        private string strErrorLog = string.Empty;
        #endregion
        #region PAListener
        public PALEventHandlers mHandler = new PALEventHandlers();
        #endregion

        #region Modules
        SystemConfigurationManager objSysConfigManager = new SystemConfigurationManager();
        /// <summary>
        /// Created with a null argument when the form is constructed; the loading form and the
        /// status display form exist for the whole life of this form.
        /// </summary>
        RetrieveForm loadingForm = new RetrieveForm(null);
        LoadingStatusDisplayForm objLoadingStatusDisplayForm = new LoadingStatusDisplayForm();
        /// <summary>
        /// Starts as E_INVALID_ARG, so it does not read as a passed password check until a real
        /// verification result is stored.
        /// </summary>
        EResult bResPwdVerification = EResult.E_INVALID_ARG;
        #endregion

        #region Functions

        #region
               
        internal List<WirelessPacket> lstBackProcess = new List<WirelessPacket>();
        #endregion

        #region CTOR
        /// <summary>
        /// Event wiring runs before the icon is set, so a null communication manager fails at the
        /// first subscription. The icon comes from the second image in imageList1. A password
        /// manager is created only when none is set yet, and an existing one is kept.
        /// </summary>
        public ScanForm(ICommManager m_objCommMgr)
        {
            InitializeComponent();
            SetCommManagerProperties(m_objCommMgr);
            this.Icon = ImageToIcon(imageList1.Images[1]);
            if (objPasswordManagement == null)
            {
                objPasswordManagement = new PasswordManagement();
            }
        }
        #endregion

        #region SetCommManagerProperties
        /// <summary>
        /// Stores the manager and adds the live-event and USB-connectivity handlers. Nothing is
        /// unsubscribed here, so each call adds one more subscription to each event.
        /// </summary>
        public void SetCommManagerProperties(ICommManager m_objCommMgr)
        {
            m_objCommMgrLocal = m_objCommMgr; // Communication Manager Object

            m_objCommMgrLocal.LiveEventsDataReceived += new LiveEventsDataReceivedEventHandler(m_objCommMgr_LiveEventsDataReceived);

            m_objCommMgrLocal.EventUSBAdapterConnectivityDataReceivedEventHandler += new USBAdapterConnectivityDataReceivedEventHandler(m_objCommMgrLocal_EventUSBAdapterConnectivityDataReceivedEventHandler);
        }
        #endregion

        #region ImageToIcon
        /// <summary>
        /// The image must be a Bitmap, or the cast throws InvalidCastException. GetHicon creates a
        /// native icon handle, and Icon.FromHandle wraps that handle.
        /// </summary>
        private Icon ImageToIcon(Image image)
        {
            return Icon.FromHandle(((Bitmap)image).GetHicon());
        }
        #endregion

        #region Setting up Width for DPI Resolutions
        /// <summary>
        /// Takes every non-null node from each inner list of the stored blob and appends it to
        /// lstGUINodesOutOfRange. The list is not cleared first. When the blob, its data or all of
        /// its nodes are null, nothing is added and the grid is not refilled.
        /// </summary>
        private void fillScanDataFromDatabase()
        {
            bool bFlag = false;


            ScanDataBlob tmpTopoBlob = fetchScanData();

            if (tmpTopoBlob != null)
            {
                if (tmpTopoBlob.sScannedData != null)
                {
                    foreach (List<WirelessNode> tmpWNodes in tmpTopoBlob.sScannedData)
                    {
                        foreach (WirelessNode tmpNode in tmpWNodes)
                        {

                            if (tmpNode != null)
                            {
                                lstGUINodesOutOfRange.Add(tmpNode);//for time being not having scanned states in database.
                                bFlag = true;
                            }

                        }
                    }
                }
            }

            // fillDataGrid runs only when at least one node was added.
            if (bFlag)
            {
                fillDataGrid();
            }

        }
        #region window
        /// <summary>
        /// The topology view's width is scaled from a 1024-pixel base to the screen width and then
        /// reduced by the DPI percentage. The scan panel gets whatever width is left. It needs
        /// objNetworkTopologyDetailed to exist, and the DIAGNOSTICS load case creates it before
        /// calling here. Unlike the other two helpers, this one does not write the new width back
        /// to the view.
        /// </summary>
        private void setWidthForResolutionDiagnostic()
        {
            int iWidth = 0;
            bool bFlag = false;
            float frCaptionHeight = getDPIChanges(ref bFlag);
            // Integer math that multiplies before dividing. Example: a 400-pixel view on a
            // 1280-pixel screen gives 400 * 1280 / 1024 = 500.
            iWidth = WirelessPlugin.objNetworkTopologyDetailed.Width * Screen.PrimaryScreen.Bounds.Width / 1024;
            // At 120 DPI the percentage is 25, so 500 loses 125 and becomes 375. The panel then
            // gets 1280 - 375 = 905.
            iWidth -= (int)((frCaptionHeight / 100) * iWidth);
            panScan.Width = Screen.PrimaryScreen.Bounds.Width - iWidth; // Keep the Width of the Panel for Scanning
        }



        /// <summary>
        /// Reads the vertical DPI of this form's graphics. Above 100 DPI it returns the percentage
        /// increase over 96, sets isLargeFont and sets bFlag. Otherwise it returns 0 and clears
        /// isLargeFont, so a value between 97 and 100 counts as normal size.
        /// </summary>
        public float getDPIChanges(ref bool bFlag)
        {
            float CaptionHeight = CreateGraphics().DpiY;
            float frPercentageCh = 0;
            if (CaptionHeight > 100f)
            {
                // Examples: 120 DPI gives (24 / 96) * 100 = 25, and 144 DPI gives 50.
                frPercentageCh = ((CaptionHeight - 96) / 96) * 100;
                isLargeFont = true;
                bFlag = true;
            }
            else
            {
                isLargeFont = false;
            }
            return frPercentageCh;
        }
        #endregion

        #region site survey
        /// <summary>
        /// Applies the same width formula as the diagnostic version to the site-survey control, but
        /// also writes the width back to the control and to its surveyRet child. The panel then
        /// takes the rest of the screen width.
        /// </summary>
        private void setWidthForResolutionSiteSurvey()
        {
            int iWidth = 0;
            bool bFlag = false;
            float frCaptionHeight = getDPIChanges(ref bFlag);
            iWidth = uControl.Width * Screen.PrimaryScreen.Bounds.Width / 1024;
            iWidth -= (int)((frCaptionHeight / 100) * iWidth);
            uControl.Width = iWidth;
            uControl.surveyRet.Width = iWidth;
            panScan.Width = Screen.PrimaryScreen.Bounds.Width - iWidth; // Keep the Width of the Panel for Scanning
        }

        #endregion

        #region createMeshNetwork
        /// <summary>
        /// Same calculation for the pre-commissioning control and its profile-assignment child. Any
        /// exception is swallowed, so if it fails the widths stay as they were.
        /// </summary>
        private void setWidthForResolutionCreateMeshNetwork()
        {
            try
            {
                int iWidth = 0;
                bool bFlag = false;
                float frCaptionHeight = getDPIChanges(ref bFlag);
                iWidth = uctrlPreComm.Width * Screen.PrimaryScreen.Bounds.Width / 1024;
                iWidth -= (int)((frCaptionHeight / 100) * iWidth);
                uctrlPreComm.Width = iWidth;
                uctrlPreComm.uctrlProfileAssign.Width = iWidth;
                panScan.Width = Screen.PrimaryScreen.Bounds.Width - iWidth; // Keep the Width of the Panel for Scanning
            }
            catch (Exception)
            {
            }

        }
        #endregion
        #endregion

        #region Formload
        /// <summary>
        /// The whole load runs inside try/catch and throws nothing. Whatever step fails, the
        /// finally block still sizes the panel, restores the scan state and sets the timers.
        /// </summary>
        private void ScanForm_Load(object sender, EventArgs e)
        {
            #region Try
            try
            {
                ComCustomParam cusParam = new ComCustomParam();

                // When initialization does not report E_SUCCESS, the event wiring is run again on
                // the same manager.
                if (EResult.E_SUCCESS != m_objCommMgrLocal.Initialize(cusParam))
                {
                    SetCommManagerProperties(m_objCommMgrLocal);
                }
                readFileAndSetDeviceBrands();
                // Brands are read before stored scan data is loaded, so any grid filling here
                // already has the brand list.
                fillScanDataFromDatabase();
                bisClosingTheProject = false;// Set the Flag saying that not closing the project
                tableLayoutPanel1.Size = new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height);

                // Views not listed in the switch skip view setup and go straight to the finally
                // block.
                switch (ToolGlobals.enumViewSelected)
                {
                        #region      SITE_SURVEY
                    case ToolGlobals.ViewSelected.SITE_SURVEY:
                        {
                            // The site-survey control is docked right while the scan panel fills
                            // the rest. Its width is scaled only after all its handlers are
                            // attached.
                            uControl = new uCtrlSiteSurvey();
                            uControl.Parent = tableLayoutPanel1;
                            uControl.Show();
                            this.panScan.Dock = System.Windows.Forms.DockStyle.Fill;
                            uControl.Dock = System.Windows.Forms.DockStyle.Right;
                            uControl.BringToFront();
                            uControl.fillExtraMenu(extraMenuGlobal);
                            uControl.surveyRet.mHandler.scanSwitchEvent += new PALEventHandlers.switchScan(switchEventScan);
                            uControl.surveyRet.mHandler.fetchSiteSurveyData += new PALEventHandlers.fetchSiteSurvey(fetchSite_SurveyData);
                            uControl.surveyRet.mHandler.IsDeviceInRangeOfUSB += new PALEventHandlers.IsDeviceInRange(IsDeviceInrange);
                            uControl.surveyRet.mHandler.fillPacketDetails += new PALEventHandlers.FillNodeDetails(fillPacketForScan);
                            uControl.surveyRet.mHandler.changeSiteSurveyGUI += new PALEventHandlers.changeButtonStateSiteSurvey(changeSiteSurveyGUI);
                            uControl.surveyRet.mHandler.fillNodeDetailsInGrids += new PALEventHandlers.FillNodeDetailsInGrid(mHandler_fillNodeDetailsInGrids);
                            uControl.surveyRet.mHandler.evtCancelCommand += new PALEventHandlers.CancelCommandHandler(mHandler_evtCancelCommand);
                            setWidthForResolutionSiteSurvey();
                            break;
                        }
                        #endregion
                        #region CREATE_NETWORK
                    case ToolGlobals.ViewSelected.CREATE_NETWORK:
                        {
                           
                          // Set again at the end of this case, so after the setup calls in between
                          // the value is PROFILE_ASSIGNMENT.
                          WirelessPlugin.enumScreenNameAlpha3 = WirelessPlugin.ScreenNameAlpha3.PROFILE_ASSIGNMENT;
                          
                            uctrlPreComm = new uctrlPreCommn();
                            uctrlPreComm.Parent = tableLayoutPanel1;
                            uctrlPreComm.Dock = System.Windows.Forms.DockStyle.Right;
                            uctrlPreComm.Show();
                            this.panScan.Dock = System.Windows.Forms.DockStyle.Fill;
                            uctrlPreComm.BringToFront();
                            // These handlers attach to mHandler on the uctrlPreCommn type, not on
                            // the uctrlPreComm instance. They are detached when this form is
                            // disposed, so they do not add up across loads.
                            this.Disposed += detachPreCommnHandlers;
                            uctrlPreCommn.mHandler.scanSwitchEvent += new PALEventHandlers.switchScan(switchEventScan);
                            uctrlPreCommn.mHandler.assignProfileInformation += new PALEventHandlers.assignProfile(assignProfile_InformationToDevices);
                            uctrlPreCommn.mHandler.evtAssignProfileInformationToDevice += new PALEventHandlers.assignProfileToDevice(assignProfile_InformationToDevice);
                            uctrlPreCommn.mHandler.resetDevices += new PALEventHandlers.resetDevice(resetDevice_Information);

                            uctrlPreCommn.mHandler.fillPacketDetails += new PALEventHandlers.FillNodeDetails(fillPacketForScan);
                            uctrlPreCommn.mHandler.IsDeviceInRangeOfUSB += new PALEventHandlers.IsDeviceInRange(IsDeviceInrange);
                            uctrlPreCommn.mHandler.evtCancelCommand += new PALEventHandlers.CancelCommandHandler(mHandler_evtCancelCommand);
                            //CreateMeshNetwork
                            WirelessPlugin.objCreateMeshNetwork = new CreateMeshNetwork();
                            WirelessPlugin.objCreateMeshNetwork.fillExtraMenu(extraMenuGlobal);
                            WirelessPlugin.objCreateMeshNetwork.objPALEventHandlers.scanSwitchEvent += new PALEventHandlers.switchScan(switchEventScan);
                            WirelessPlugin.objCreateMeshNetwork.objPALEventHandlers.dlgFetchNetworkTopology += new PALEventHandlers.dlgtypeFetchNetworkTopology(FetchNetworkTopologyThroughEventHandler);
                            WirelessPlugin.objCreateMeshNetwork.objPALEventHandlers.dlgCommissioningThroughBackgroundScanThread += new PALEventHandlers.dlgtypeCommissioningThroughBackgroundScanThread(FetchCommissioningThroughBackgroundScanThread);
                            WirelessPlugin.objCreateMeshNetwork.objPALEventHandlers.dlgLiveEventThroughBackgroundScanThread += new PALEventHandlers.dlgtypeLiveEventThroughBackgroundScanThread(FetchLiveEventThroughBackgroundScanThread);
                            WirelessPlugin.objCreateMeshNetwork.objPALEventHandlers.fillPacketDetails += new PALEventHandlers.FillNodeDetails(fillPacketForScan);
                            WirelessPlugin.objCreateMeshNetwork.objPALEventHandlers.IsDeviceInRangeOfUSB += new PALEventHandlers.IsDeviceInRange(IsDeviceInrange);

                            uctrlPreComm.fillExtraMenu(extraMenuGlobal);
                            // Auto-scaling runs before the width is set, so the DPI-based width is
                            // applied to the control after scaling.
                            PerformAutoScale();
                            setWidthForResolutionCreateMeshNetwork();
                           WirelessPlugin.enumScreenNameAlpha3 = WirelessPlugin.ScreenNameAlpha3.PROFILE_ASSIGNMENT;
                            break;
                        }
                        #endregion                       
                        #region Diagnostics
                    case ToolGlobals.ViewSelected.DIAGNOSTICS:
                        {
                            WirelessPlugin.enumScreenNameAlpha3 = WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL;
                            // A new topology view is created on every load. Handlers go on both
                            // its mHandler and its objPALEventHandlers, and scan switching, packet
                            // filling and range checks are wired on both.
                            WirelessPlugin.objNetworkTopologyDetailed = new NetworkTopologyDetailed();


                            WirelessPlugin.objNetworkTopologyDetailed.mHandler.scanSwitchEvent += new PALEventHandlers.switchScan(switchEventScan);
                            WirelessPlugin.objNetworkTopologyDetailed.mHandler.fillPacketDetails += new PALEventHandlers.FillNodeDetails(fillPacketForScan);
                            WirelessPlugin.objNetworkTopologyDetailed.mHandler.IsDeviceInRangeOfUSB += new PALEventHandlers.IsDeviceInRange(IsDeviceInrange);
                            WirelessPlugin.objNetworkTopologyDetailed.mHandler.RetrieveNetworkStatsForGateway += new PALEventHandlers.RetrieveNetworkStatsHandler(RetrieveNetworkStatstics);
                            WirelessPlugin.objNetworkTopologyDetailed.objPALEventHandlers.fillPacketDetails += new PALEventHandlers.FillNodeDetails(fillPacketForScan);
                            WirelessPlugin.objNetworkTopologyDetailed.objPALEventHandlers.IsDeviceInRangeOfUSB += new PALEventHandlers.IsDeviceInRange(IsDeviceInrange);
                            WirelessPlugin.objNetworkTopologyDetailed.objPALEventHandlers.scanSwitchEvent += new PALEventHandlers.switchScan(switchEventScan);
                            WirelessPlugin.objNetworkTopologyDetailed.objPALEventHandlers.dlgFetchNetworkTopology += new PALEventHandlers.dlgtypeFetchNetworkTopology(FetchNetworkTopologyThroughEventHandler);
                            WirelessPlugin.objNetworkTopologyDetailed.fillExtraMenu(extraMenuGlobal);

                            // Navigation and auto-scaling come before loading the saved topology.
                            // Width is set last, at the end of this case.
                            WirelessPlugin.NavigateThroughMainFrame();
                            PerformAutoScale();
                            // The saved topology is read only for a project that is not in the
                            // created-but-not-opened state, and only while it has not been
                            // displayed yet.
                            if (!(ToolGlobals.bProjectCreatedAndNotOpened))
                            {
                                if (!ToolGlobals.bLoadedSavedTopologyAndDisplayed)
                                {
                                    if (WirelessPlugin.objDiagnosticPlugin != null)
                                    {
                                        // Order matters: the topology entity is read first, then
                                        // all device entities are listed, then their values are
                                        // read into the datatable. After that the hidden-text box
                                        // is replaced by the editor, main, checkbox and legend
                                        // panels.
                                        WirelessPlugin.objDiagnosticPlugin.ReadNetworkTopologyEntity();
                                        //For building the gateway child hierarchy list for filtering
                                        WirelessPlugin.objDiagnosticPlugin.ListAllDeviceEntities();
                                        WirelessPlugin.objDiagnosticPlugin.ReadEntitiesValuesIntoDatatable();
                                        if(WirelessPlugin.objNetworkTopologyDetailed!=null)
                                        {
                                            WirelessPlugin.objNetworkTopologyDetailed.textBoxHidingText.Visible = false;
                                            WirelessPlugin.objNetworkTopologyDetailed.panelPlanningEditor.Visible = true;
                                            WirelessPlugin.objNetworkTopologyDetailed.panelMainHolder.Visible = true;
                                            WirelessPlugin.objNetworkTopologyDetailed.panelCheckboxes.Visible = true;
                                            WirelessPlugin.objNetworkTopologyDetailed.panelLegend.Visible = true;
                                        }
                                    }
                                    //This is for making sure that again diagnostic plugin is navigated this is just for 
                                    //Template change to start the application with saved topology
                                    ToolGlobals.bLoadedSavedTopologyAndDisplayed = true;
                                }
                            }

                            setWidthForResolutionDiagnostic();
                            break;
                        }
                        #endregion


                    #region  TemporaryDirectMeshConfiguration
                    case ToolGlobals.ViewSelected.TEMPORARY_DIRECT_MESH_CONFIGURATION:
                        {
                            // This view only sets the screen name, navigates and auto-scales; it
                            // creates no control and does not resize the scan panel.
                            WirelessPlugin.enumScreenNameAlpha3 = WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK;
                            WirelessPlugin.NavigateThroughMainFrame();
                            PerformAutoScale();
                            break;
                        }
                        #endregion

                   
                }

            }
            catch(Exception)
            {
            }
            #endregion
            #region Finally

            finally
            {
                //Expand the grid 
                this.panScan.MaximumSize = new Size(this.panScan.Width, this.panScan.Height);
                this.gridCommunicator.Width = this.panScan.ClientSize.Width - 20;
                
                // A scan that was running in the previous view is restored through setScanState.
                // Otherwise scanning is marked off and the button shows the second image of
                // imageList4.
                if (Honeywell.WirelessTool.DiagnosticView.DiagnosticsGlobal.bScanStateFromLastView)
                {
                    bStateRequestForScan = Honeywell.WirelessTool.DiagnosticView.DiagnosticsGlobal.bScanStateFromLastView;
                    setScanState(bStateRequestForScan);
                }
                else
                {
                    bStateRequestForScan = false;
                    btnScanOn.Image = this.imageList4.Images[1];
                }
                this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
                // On screens at least 768 pixels tall, the panel is docked to the top and made 50
                // pixels shorter than the screen. This goes through the shared
                // WirelessPlugin.objScanForm rather than this, and is skipped when that is null.
                if (Screen.PrimaryScreen.Bounds.Height >= 768 )
                {
                    if (WirelessPlugin.objScanForm != null)
                    {
                        WirelessPlugin.objScanForm.panScan.Dock = DockStyle.Top;
                        WirelessPlugin.objScanForm.panScan.Height = Screen.PrimaryScreen.Bounds.Height - 50;
                    }
                }
                // Timers are set last, after the panel and scan state are in place.
                setTimerValues();
            }
            #endregion



        }
        #endregion

        /// <summary>
        /// Passes CancelOperation's return value to the PAL cancel-command delegate unchanged.
        /// </summary>
        private int mHandler_evtCancelCommand()
        {
            return CancelOperation();
        }

        /// <summary>
        /// Removes the same handlers the CREATE_NETWORK case adds. Removal works with new delegate
        /// instances because delegates compare equal when they have the same target and method.
        /// </summary>
        private void detachPreCommnHandlers(object sender, EventArgs e)
        {
            uctrlPreCommn.mHandler.scanSwitchEvent -= new PALEventHandlers.switchScan(switchEventScan);
            uctrlPreCommn.mHandler.assignProfileInformation -= new PALEventHandlers.assignProfile(assignProfile_InformationToDevices);
            uctrlPreCommn.mHandler.evtAssignProfileInformationToDevice -= new PALEventHandlers.assignProfileToDevice(assignProfile_InformationToDevice);
            uctrlPreCommn.mHandler.resetDevices -= new PALEventHandlers.resetDevice(resetDevice_Information);
            uctrlPreCommn.mHandler.fillPacketDetails -= new PALEventHandlers.FillNodeDetails(fillPacketForScan);
            uctrlPreCommn.mHandler.IsDeviceInRangeOfUSB -= new PALEventHandlers.IsDeviceInRange(IsDeviceInrange);
            uctrlPreCommn.mHandler.evtCancelCommand -= new PALEventHandlers.CancelCommandHandler(mHandler_evtCancelCommand);
        }
        /// <summary>
        /// Property used for over the mesh update which reflects inprogress status.
        /// </summary>
      
        public bool bIsMeshUpdateInProgress
        {
            // Returns the stored flag; reading it has no side effects.
            get
            {
                return isMeshUpdateInProgress;
            }
            set
            {
                // The flag is stored before the radio buttons change. While an update is in
                // progress, the radio button of every mesh in range is disabled, and clearing the
                // flag enables them again. This needs the over-the-mesh host chain to exist; an
                // empty mesh list leaves nothing to change.
                isMeshUpdateInProgress = value;
                if (isMeshUpdateInProgress)
                {
                    foreach (Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate.MeshDetails item in OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange)
                    {
                        item.IsRadioButtonEnabled = false;
                    }
                }
                else
                {
                    foreach (Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate.MeshDetails item in OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange)
                    {
                        item.IsRadioButtonEnabled = true;
                    }
                }
            }
        }
       

    }
    #endregion
}
