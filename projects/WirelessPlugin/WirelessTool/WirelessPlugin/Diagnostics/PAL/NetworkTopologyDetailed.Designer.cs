using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.AdvancedToolOptionsMenu;
using Honeywell.WirelessTool.WirelessPlugin.PAL;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Declaration part of the topology screen: its controls and the fields and constants its
    /// slices share, with the small helpers the slices call.
    /// </summary>
    public partial class NetworkTopologyDetailed
    {
        /// <summary>What the screen last showed: the mesh read from the gateway or the saved topology.</summary>
        public enum LastOperation
        {
            NONE,
            VIEW_MESH,
            SAVED_TOPOLOGY
        }

        private bool DeviceJoinsRefreshRequired;
        public System.Windows.Forms.TabControl NetworkStats;
        public System.Windows.Forms.TabControl TabCTRLTopology;
        public System.Windows.Forms.TabPage TabHistory;
        private bool bAddedLiveEventsStatusWindowsHeightToPanelMainHolder;
        private bool bISNewHistoryDataFetched;
        private bool bIsDataFetched;
        private bool bIsHigherDPI;
        private bool bIsStatsShown;
        private bool bRetreivedTopologyAtleastOnce;
        private bool bVisibilityOf_buttonViewMesh_BeforeSwitching;
        private bool bVisibilityOf_buttonViewSavedTopology_BeforeSwitching;
        private bool bVisibilityOf_linkLabelDetailedView_BeforeSwitching;
        public System.Windows.Forms.Button btnExport;
        public System.Windows.Forms.Button btnExportNeighbourData;
        public System.Windows.Forms.Button btnNeigborsUpload;
        public System.Windows.Forms.Button btnNetworkStats;
        public System.Windows.Forms.Button btnSaveStatistics;
        public System.Windows.Forms.Button btnSaveStatsData;
        public System.Windows.Forms.Button btnShowHelp;
        public System.Windows.Forms.Button buttonAdvancedFunctions;
        public NavigationButton buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage;
        public System.Windows.Forms.Button buttonHome;
        public System.Windows.Forms.Button buttonViewMesh;
        public System.Windows.Forms.Button buttonViewSavedTopology;
        public System.Windows.Forms.CheckBox checkBoxBattery;
        public System.Windows.Forms.CheckBox checkBoxChildToParent;
        public System.Windows.Forms.CheckBox checkBoxDeviceType;
        public System.Windows.Forms.CheckBox checkBoxExcellent;
        public System.Windows.Forms.CheckBox checkBoxGood;
        public System.Windows.Forms.CheckBox checkBoxRSSI;
        public System.Windows.Forms.CheckBox checkBoxRepeater;
        public System.Windows.Forms.CheckBox checkBoxSLCAddresses;
        public System.Windows.Forms.CheckBox checkBoxSlotNumbers;
        public System.Windows.Forms.ComboBox comboBoxGraphicalView;
        private bool copyLiveEventTabVisibility;
        public LastOperation enumLastOperation_Current = LastOperation.NONE;
        public LastOperation enumLastOperation_Prev = LastOperation.NONE;
        public NodeState enumNetworkStateOfRetrievedTopology;
        public Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData.GatewayData gatewayData = new Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData.GatewayData();
        public System.Windows.Forms.DataGridView gridDeviceAttributes;
        public System.Windows.Forms.DataGridView gridMeshAttributes;
        public System.Windows.Forms.DataGridView gridNeighbors;
        private const int iDATA_MESH = 23;
        public System.Windows.Forms.Label labelBatteryStatusValue;
        public System.Windows.Forms.Label labelChild10Address;
        public System.Windows.Forms.Label labelChild10RSSI;
        public System.Windows.Forms.Label labelChild10Slot;
        public System.Windows.Forms.Label labelChild11Address;
        public System.Windows.Forms.Label labelChild11RSSI;
        public System.Windows.Forms.Label labelChild11Slot;
        public System.Windows.Forms.Label labelChild12Address;
        public System.Windows.Forms.Label labelChild12RSSI;
        public System.Windows.Forms.Label labelChild12Slot;
        public System.Windows.Forms.Label labelChild13Address;
        public System.Windows.Forms.Label labelChild13RSSI;
        public System.Windows.Forms.Label labelChild13Slot;
        public System.Windows.Forms.Label labelChild14Address;
        public System.Windows.Forms.Label labelChild14RSSI;
        public System.Windows.Forms.Label labelChild14Slot;
        public System.Windows.Forms.Label labelChild15Address;
        public System.Windows.Forms.Label labelChild15RSSI;
        public System.Windows.Forms.Label labelChild15Slot;
        public System.Windows.Forms.Label labelChild16Address;
        public System.Windows.Forms.Label labelChild16RSSI;
        public System.Windows.Forms.Label labelChild16Slot;
        public System.Windows.Forms.Label labelChild17Address;
        public System.Windows.Forms.Label labelChild17RSSI;
        public System.Windows.Forms.Label labelChild17Slot;
        public System.Windows.Forms.Label labelChild18Address;
        public System.Windows.Forms.Label labelChild18RSSI;
        public System.Windows.Forms.Label labelChild18Slot;
        public System.Windows.Forms.Label labelChild19Address;
        public System.Windows.Forms.Label labelChild19RSSI;
        public System.Windows.Forms.Label labelChild19Slot;
        public System.Windows.Forms.Label labelChild1Address;
        public System.Windows.Forms.Label labelChild1RSSI;
        public System.Windows.Forms.Label labelChild1Slot;
        public System.Windows.Forms.Label labelChild20Address;
        public System.Windows.Forms.Label labelChild20RSSI;
        public System.Windows.Forms.Label labelChild20Slot;
        public System.Windows.Forms.Label labelChild2Address;
        public System.Windows.Forms.Label labelChild2RSSI;
        public System.Windows.Forms.Label labelChild2Slot;
        public System.Windows.Forms.Label labelChild3Address;
        public System.Windows.Forms.Label labelChild3RSSI;
        public System.Windows.Forms.Label labelChild3Slot;
        public System.Windows.Forms.Label labelChild4Address;
        public System.Windows.Forms.Label labelChild4RSSI;
        public System.Windows.Forms.Label labelChild4Slot;
        public System.Windows.Forms.Label labelChild5Address;
        public System.Windows.Forms.Label labelChild5RSSI;
        public System.Windows.Forms.Label labelChild5Slot;
        public System.Windows.Forms.Label labelChild6Address;
        public System.Windows.Forms.Label labelChild6RSSI;
        public System.Windows.Forms.Label labelChild6Slot;
        public System.Windows.Forms.Label labelChild7Address;
        public System.Windows.Forms.Label labelChild7RSSI;
        public System.Windows.Forms.Label labelChild7Slot;
        public System.Windows.Forms.Label labelChild8Address;
        public System.Windows.Forms.Label labelChild8RSSI;
        public System.Windows.Forms.Label labelChild8Slot;
        public System.Windows.Forms.Label labelChild9Address;
        public System.Windows.Forms.Label labelChild9RSSI;
        public System.Windows.Forms.Label labelChild9Slot;
        public System.Windows.Forms.Label labelClassAFault;
        public System.Windows.Forms.Label labelClassAFaultDescription;
        public System.Windows.Forms.Label labelDeviceState;
        public System.Windows.Forms.Label labelDeviceType;
        public System.Windows.Forms.Label labelNetworkState;
        public System.Windows.Forms.Label labelParent1Address;
        public System.Windows.Forms.Label labelParent1RSSI;
        public System.Windows.Forms.Label labelParent1Slot;
        public System.Windows.Forms.Label labelParent2Addr;
        public System.Windows.Forms.Label labelParent2RSSI;
        public System.Windows.Forms.Label labelParent2Slot;
        public System.Windows.Forms.Label labelSLCAddress;
        public System.Windows.Forms.Label labelSLCFrmVer;
        public System.Windows.Forms.Label labelSerialNumberValue;
        public System.Windows.Forms.Label labelSlotNumber;
        public System.Windows.Forms.Label labelValBootloaderVerForRF;
        public System.Windows.Forms.Label labelValueBootloaderVerForSLC;
        public System.Windows.Forms.Label labelValueRFFirmwareVersion;
        public System.Windows.Forms.Label labelValueSLCFirmwareRevision;
        public System.Windows.Forms.Label labelWeakLinkFault;
        public System.Windows.Forms.Label labelWeakLinkFaultDescription;
        public System.Windows.Forms.Label lblAlarmStatus;
        public System.Windows.Forms.Label lblAlarmStatusVal;
        public System.Windows.Forms.Label lblAudibleType;
        public System.Windows.Forms.Label lblAudibleTypeVal;
        public System.Windows.Forms.Label lblCandela;
        public System.Windows.Forms.Label lblCandelaVal;
        public System.Windows.Forms.Label lblHelpMessageBox;
        public System.Windows.Forms.Label lblModulation;
        public System.Windows.Forms.Label lblModulationVal;
        public System.Windows.Forms.Label lblMounting;
        public System.Windows.Forms.Label lblMountingVal;
        public System.Windows.Forms.Label lblNWStatRetrievalInfo;
        public System.Windows.Forms.Label lblRSSITime;
        public System.Windows.Forms.Label lblRemainingBatteryLife;
        public System.Windows.Forms.Label lblRemainingBatteryLifeVal;
        public System.Windows.Forms.Label lblStatsTime;
        public System.Windows.Forms.Label lblSteps;
        public System.Windows.Forms.Label lblVersion;
        public System.Windows.Forms.Label lblVersionVal;
        public System.Windows.Forms.Label lblVolume;
        public System.Windows.Forms.Label lblVolumeVal;
        public System.Windows.Forms.Label lblWireType;
        public System.Windows.Forms.Label lblWireTypeVal;
        public System.Windows.Forms.LinkLabel linkLabelDetailedView;
        public System.Windows.Forms.LinkLabel lnklblShowWindow;
        public System.Windows.Forms.ListBox lstLiveEvents;
        public PALEventHandlers mHandler = new PALEventHandlers();
        private Honeywell.WirelessTool.DiagnosticView.Presentation.EventManagementDisplayForm m_frmEventManagementDisplay;
        private ICommManager m_objCommMgrLocal;
        private List<byte[]> m_objEventEntitiesListHistory;
        private IToolInfrastructure m_objIToolInfrastructure;
        private Entity m_objRootEntity;
        private Honeywell.WirelessTool.DiagnosticView.Business.EventManager mgr;
        private int nNewIndex;
        public Honeywell.WirelessTool.DiagnosticView.Business.NetworkStatisticsData nStatData;
        private NetworkStatisticsHolder networkStatHolder;
        public System.Windows.Forms.Panel nwStatHeaderPanel;
        public System.Windows.Forms.LinkLabel nwStatfullScreenLink;
        public System.Windows.Forms.Panel panHelp;
        public System.Windows.Forms.Panel panQuickHelp;
        public System.Windows.Forms.Panel panSiteMain;
        public System.Windows.Forms.Panel panTopBannerFullScreen;
        public System.Windows.Forms.Panel panelCheckboxes;
        public System.Windows.Forms.Panel panelLegend;
        public System.Windows.Forms.Panel panelMainHolder;
        public System.Windows.Forms.Panel panelPlanningEditor;
        public Honeywell.WirelessTool.DiagnosticView.Presentation.RetrieveHistoryEvent retrieveHistoryEvent;
        private const string str127 = "127";
        private const string str255 = "255";
        private const string strAVBase = "AV Base";
        private const string strCircularHopFault = "Circular Hop Fault";
        private const string strDataNotSaved = "Statistics data could not be saved.";
        private const string strDataNotSavedNeighbors = "Neighbors data could not be saved.";
        private const string strDataSaved = "Statistics data saved successfully.";
        private const string strDataSavedNeighbors = "Neighbors data saved successfully.";
        private const string strError = "Error";
        private const string strFactoryDefaultGatewaySelected = "The selected gateway is in factory default state.";
        private const string strHideWindow = "Hide Window";
        private const string strLinearHop_255 = "255";
        private const string strMinusDbm = " -dBm";
        private const string strMultipleGWTime = "Gateway times differ.";
        private const string strNA = "NA";
        private const string strNeigborsFailed = "Neighbors data retrieval failed.";
        private const string strNeighbors_3 = "3";
        private const string strNoData = "No Data";
        private const string strNoGatewaySelected = "Select a gateway in the communicator to retrieve statistics.";
        private const string strNoGatewaySelectedNeighbors = "Select a gateway in the communicator to retrieve neighbors data.";
        private const string strNoStatsData = "No statistics data available.";
        private const string strParentMismatch = "Parent Mismatch";
        private const string strPatternClash = "Pattern Clash";
        private const string strRescueMode = "Rescue Mode";
        private const string strSeedClash = "Seed Clash";
        private const string strShowWindow = "Show Window";
        private const string strSyncStatus = "Sync Status";
        private const string strTimeDifference_3seconds = "3";
        private const string strVerificationPwd = "Enter the gateway password to continue:";
        public System.Windows.Forms.TabControl tabControlProp;
        public System.Windows.Forms.TabPage tabPageAVBase;
        public System.Windows.Forms.TabPage tabPageAdvanced;
        public System.Windows.Forms.TabPage tabPageBasic;
        public System.Windows.Forms.TabPage tabPageChildren;
        public System.Windows.Forms.TabPage tabPageParents;
        public System.Windows.Forms.TextBox textBoxHidingText;
        private Honeywell.WirelessTool.DiagnosticView.Business.NetworkStatsManager udtManager;
        private WirelessNode wirelessNodeSelectedOnCommunicator;
        private System.Windows.Forms.TabPage tabPageProperties;
        private System.Windows.Forms.TabPage tabPageStatistics;
        private System.Windows.Forms.TabPage tabPageNeighbors;
        private System.ComponentModel.IContainer components = null;
        private ToolOptionsHolder objToolOptions;
        /// <summary>The view choice and the topology commands, above the topology.</summary>
        private System.Windows.Forms.FlowLayoutPanel panelTopologyCommands;
        public System.Windows.Forms.Button buttonNormal;
        public System.Windows.Forms.Button buttonPan;
        public System.Windows.Forms.Button buttonResetView;
        public System.Windows.Forms.Button buttonUndo;
        public System.Windows.Forms.Button buttonSearch;
        public System.Windows.Forms.Button buttonScreenshot;
        public System.Windows.Forms.Button buttonSilence;
        public System.Windows.Forms.Button buttonCollapse;
        public System.Windows.Forms.Button buttonTraffic;
        public System.Windows.Forms.Button buttonShowHideTabControl;
        public System.Windows.Forms.ComboBox comboBoxAdvancedFunctions;
        public System.Windows.Forms.Button btnUploadHistory;

        /// <summary>Whether the RSSI values are shown on the links.</summary>
        public bool RSSIVisibilityStatus { get { return checkBoxRSSI.Checked; } }

        /// <summary>Whether the repeater suggestions are shown on the links.</summary>
        public bool RepeaterVisibilityStatus { get { return checkBoxRepeater.Checked; } }

        /// <summary>Marshals a live-event line onto the screen's thread.</summary>
        private delegate void deltypeAddLiveEventsDetails(string strDetails, string gtwSerialNo);

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnExportNeighbourData = new System.Windows.Forms.Button();
            this.btnNeigborsUpload = new System.Windows.Forms.Button();
            this.btnNetworkStats = new System.Windows.Forms.Button();
            this.btnSaveStatistics = new System.Windows.Forms.Button();
            this.btnSaveStatsData = new System.Windows.Forms.Button();
            this.btnShowHelp = new System.Windows.Forms.Button();
            this.buttonAdvancedFunctions = new System.Windows.Forms.Button();
            this.buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage = new NavigationButton();
            this.buttonHome = new System.Windows.Forms.Button();
            this.buttonViewMesh = new System.Windows.Forms.Button();
            this.buttonViewSavedTopology = new System.Windows.Forms.Button();
            this.checkBoxBattery = new System.Windows.Forms.CheckBox();
            this.checkBoxChildToParent = new System.Windows.Forms.CheckBox();
            this.checkBoxDeviceType = new System.Windows.Forms.CheckBox();
            this.checkBoxExcellent = new System.Windows.Forms.CheckBox();
            this.checkBoxGood = new System.Windows.Forms.CheckBox();
            this.checkBoxRSSI = new System.Windows.Forms.CheckBox();
            this.checkBoxRepeater = new System.Windows.Forms.CheckBox();
            this.checkBoxSLCAddresses = new System.Windows.Forms.CheckBox();
            this.checkBoxSlotNumbers = new System.Windows.Forms.CheckBox();
            this.gridDeviceAttributes = new System.Windows.Forms.DataGridView();
            this.gridMeshAttributes = new System.Windows.Forms.DataGridView();
            this.gridNeighbors = new System.Windows.Forms.DataGridView();
            this.labelBatteryStatusValue = new System.Windows.Forms.Label();
            this.labelChild10Address = new System.Windows.Forms.Label();
            this.labelChild10RSSI = new System.Windows.Forms.Label();
            this.labelChild10Slot = new System.Windows.Forms.Label();
            this.labelChild11Address = new System.Windows.Forms.Label();
            this.labelChild11RSSI = new System.Windows.Forms.Label();
            this.labelChild11Slot = new System.Windows.Forms.Label();
            this.labelChild12Address = new System.Windows.Forms.Label();
            this.labelChild12RSSI = new System.Windows.Forms.Label();
            this.labelChild12Slot = new System.Windows.Forms.Label();
            this.labelChild13Address = new System.Windows.Forms.Label();
            this.labelChild13RSSI = new System.Windows.Forms.Label();
            this.labelChild13Slot = new System.Windows.Forms.Label();
            this.labelChild14Address = new System.Windows.Forms.Label();
            this.labelChild14RSSI = new System.Windows.Forms.Label();
            this.labelChild14Slot = new System.Windows.Forms.Label();
            this.labelChild15Address = new System.Windows.Forms.Label();
            this.labelChild15RSSI = new System.Windows.Forms.Label();
            this.labelChild15Slot = new System.Windows.Forms.Label();
            this.labelChild16Address = new System.Windows.Forms.Label();
            this.labelChild16RSSI = new System.Windows.Forms.Label();
            this.labelChild16Slot = new System.Windows.Forms.Label();
            this.labelChild17Address = new System.Windows.Forms.Label();
            this.labelChild17RSSI = new System.Windows.Forms.Label();
            this.labelChild17Slot = new System.Windows.Forms.Label();
            this.labelChild18Address = new System.Windows.Forms.Label();
            this.labelChild18RSSI = new System.Windows.Forms.Label();
            this.labelChild18Slot = new System.Windows.Forms.Label();
            this.labelChild19Address = new System.Windows.Forms.Label();
            this.labelChild19RSSI = new System.Windows.Forms.Label();
            this.labelChild19Slot = new System.Windows.Forms.Label();
            this.labelChild1Address = new System.Windows.Forms.Label();
            this.labelChild1RSSI = new System.Windows.Forms.Label();
            this.labelChild1Slot = new System.Windows.Forms.Label();
            this.labelChild20Address = new System.Windows.Forms.Label();
            this.labelChild20RSSI = new System.Windows.Forms.Label();
            this.labelChild20Slot = new System.Windows.Forms.Label();
            this.labelChild2Address = new System.Windows.Forms.Label();
            this.labelChild2RSSI = new System.Windows.Forms.Label();
            this.labelChild2Slot = new System.Windows.Forms.Label();
            this.labelChild3Address = new System.Windows.Forms.Label();
            this.labelChild3RSSI = new System.Windows.Forms.Label();
            this.labelChild3Slot = new System.Windows.Forms.Label();
            this.labelChild4Address = new System.Windows.Forms.Label();
            this.labelChild4RSSI = new System.Windows.Forms.Label();
            this.labelChild4Slot = new System.Windows.Forms.Label();
            this.labelChild5Address = new System.Windows.Forms.Label();
            this.labelChild5RSSI = new System.Windows.Forms.Label();
            this.labelChild5Slot = new System.Windows.Forms.Label();
            this.labelChild6Address = new System.Windows.Forms.Label();
            this.labelChild6RSSI = new System.Windows.Forms.Label();
            this.labelChild6Slot = new System.Windows.Forms.Label();
            this.labelChild7Address = new System.Windows.Forms.Label();
            this.labelChild7RSSI = new System.Windows.Forms.Label();
            this.labelChild7Slot = new System.Windows.Forms.Label();
            this.labelChild8Address = new System.Windows.Forms.Label();
            this.labelChild8RSSI = new System.Windows.Forms.Label();
            this.labelChild8Slot = new System.Windows.Forms.Label();
            this.labelChild9Address = new System.Windows.Forms.Label();
            this.labelChild9RSSI = new System.Windows.Forms.Label();
            this.labelChild9Slot = new System.Windows.Forms.Label();
            this.labelClassAFault = new System.Windows.Forms.Label();
            this.labelClassAFaultDescription = new System.Windows.Forms.Label();
            this.labelDeviceState = new System.Windows.Forms.Label();
            this.labelDeviceType = new System.Windows.Forms.Label();
            this.labelNetworkState = new System.Windows.Forms.Label();
            this.labelParent1Address = new System.Windows.Forms.Label();
            this.labelParent1RSSI = new System.Windows.Forms.Label();
            this.labelParent1Slot = new System.Windows.Forms.Label();
            this.labelParent2Addr = new System.Windows.Forms.Label();
            this.labelParent2RSSI = new System.Windows.Forms.Label();
            this.labelParent2Slot = new System.Windows.Forms.Label();
            this.labelSLCAddress = new System.Windows.Forms.Label();
            this.labelSLCFrmVer = new System.Windows.Forms.Label();
            this.labelSerialNumberValue = new System.Windows.Forms.Label();
            this.labelSlotNumber = new System.Windows.Forms.Label();
            this.labelValBootloaderVerForRF = new System.Windows.Forms.Label();
            this.labelValueBootloaderVerForSLC = new System.Windows.Forms.Label();
            this.labelValueRFFirmwareVersion = new System.Windows.Forms.Label();
            this.labelValueSLCFirmwareRevision = new System.Windows.Forms.Label();
            this.labelWeakLinkFault = new System.Windows.Forms.Label();
            this.labelWeakLinkFaultDescription = new System.Windows.Forms.Label();
            this.lblHelpMessageBox = new System.Windows.Forms.Label();
            this.lblNWStatRetrievalInfo = new System.Windows.Forms.Label();
            this.lblRSSITime = new System.Windows.Forms.Label();
            this.lblStatsTime = new System.Windows.Forms.Label();
            this.lblSteps = new System.Windows.Forms.Label();
            this.linkLabelDetailedView = new System.Windows.Forms.LinkLabel();
            this.lnklblShowWindow = new System.Windows.Forms.LinkLabel();
            this.nwStatHeaderPanel = new System.Windows.Forms.Panel();
            this.nwStatfullScreenLink = new System.Windows.Forms.LinkLabel();
            this.panHelp = new System.Windows.Forms.Panel();
            this.panQuickHelp = new System.Windows.Forms.Panel();
            this.panSiteMain = new System.Windows.Forms.Panel();
            this.panTopBannerFullScreen = new System.Windows.Forms.Panel();
            this.panelCheckboxes = new System.Windows.Forms.Panel();
            this.panelLegend = new System.Windows.Forms.Panel();
            this.panelMainHolder = new System.Windows.Forms.Panel();
            this.panelPlanningEditor = new System.Windows.Forms.Panel();
            this.tabPageAdvanced = new System.Windows.Forms.TabPage();
            this.tabPageBasic = new System.Windows.Forms.TabPage();
            this.tabPageChildren = new System.Windows.Forms.TabPage();
            this.tabPageParents = new System.Windows.Forms.TabPage();
            this.NetworkStats = new System.Windows.Forms.TabControl();
            this.TabCTRLTopology = new System.Windows.Forms.TabControl();
            this.TabHistory = new System.Windows.Forms.TabPage();
            this.tabControlProp = new System.Windows.Forms.TabControl();
            this.comboBoxGraphicalView = new System.Windows.Forms.ComboBox();
            this.lstLiveEvents = new System.Windows.Forms.ListBox();
            this.textBoxHidingText = new System.Windows.Forms.TextBox();
            this.tabPageProperties = new System.Windows.Forms.TabPage();
            this.tabPageStatistics = new System.Windows.Forms.TabPage();
            this.tabPageNeighbors = new System.Windows.Forms.TabPage();
            this.networkStatHolder = new NetworkStatisticsHolder();
            this.panelTopologyCommands = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonNormal = new System.Windows.Forms.Button { Text = "Normal", AutoSize = true };
            this.buttonPan = new System.Windows.Forms.Button { Text = "Pan", AutoSize = true };
            this.buttonResetView = new System.Windows.Forms.Button { Text = "Reset View", AutoSize = true };
            this.buttonUndo = new System.Windows.Forms.Button { Text = "Undo", AutoSize = true };
            this.buttonSearch = new System.Windows.Forms.Button { Text = "Search", AutoSize = true };
            this.buttonScreenshot = new System.Windows.Forms.Button { Text = "Screenshot", AutoSize = true };
            this.buttonSilence = new System.Windows.Forms.Button { Text = "Silence", AutoSize = true };
            this.buttonCollapse = new System.Windows.Forms.Button { Text = "Collapse", AutoSize = true };
            this.buttonTraffic = new System.Windows.Forms.Button { Text = "Traffic", AutoSize = true };
            this.buttonShowHideTabControl = new System.Windows.Forms.Button { Text = strHideTabControlText, AutoSize = true };
            this.comboBoxAdvancedFunctions = new System.Windows.Forms.ComboBox { DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList };
            this.btnUploadHistory = new System.Windows.Forms.Button { Text = "Retrieve History", Dock = System.Windows.Forms.DockStyle.Bottom };
            this.SuspendLayout();
            this.btnExport.Name = "btnExport";
            this.btnExportNeighbourData.Name = "btnExportNeighbourData";
            this.btnNeigborsUpload.Name = "btnNeigborsUpload";
            this.btnNetworkStats.Name = "btnNetworkStats";
            this.btnSaveStatistics.Name = "btnSaveStatistics";
            this.btnSaveStatsData.Name = "btnSaveStatsData";
            this.btnShowHelp.Name = "btnShowHelp";
            this.buttonAdvancedFunctions.Name = "buttonAdvancedFunctions";
            this.buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage.Name = "buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage";
            this.buttonHome.Name = "buttonHome";
            this.buttonViewMesh.Name = "buttonViewMesh";
            this.buttonViewSavedTopology.Name = "buttonViewSavedTopology";
            this.checkBoxBattery.Name = "checkBoxBattery";
            this.checkBoxBattery.AutoSize = true;
            this.checkBoxBattery.Text = "Battery";
            this.checkBoxChildToParent.Name = "checkBoxChildToParent";
            this.checkBoxChildToParent.AutoSize = true;
            this.checkBoxChildToParent.Text = "Child To Parent";
            this.checkBoxDeviceType.Name = "checkBoxDeviceType";
            this.checkBoxDeviceType.AutoSize = true;
            this.checkBoxDeviceType.Text = "Device Type";
            this.checkBoxExcellent.Name = "checkBoxExcellent";
            this.checkBoxExcellent.AutoSize = true;
            this.checkBoxExcellent.Text = "Excellent";
            this.checkBoxGood.Name = "checkBoxGood";
            this.checkBoxGood.AutoSize = true;
            this.checkBoxGood.Text = "Good";
            this.checkBoxRSSI.Name = "checkBoxRSSI";
            this.checkBoxRSSI.AutoSize = true;
            this.checkBoxRSSI.Text = "RSSI";
            this.checkBoxRepeater.Name = "checkBoxRepeater";
            this.checkBoxRepeater.AutoSize = true;
            this.checkBoxRepeater.Text = "Repeater";
            this.checkBoxSLCAddresses.Name = "checkBoxSLCAddresses";
            this.checkBoxSLCAddresses.AutoSize = true;
            this.checkBoxSLCAddresses.Text = "SLC Addresses";
            this.checkBoxSlotNumbers.Name = "checkBoxSlotNumbers";
            this.checkBoxSlotNumbers.AutoSize = true;
            this.checkBoxSlotNumbers.Text = "Slot Numbers";
            this.gridDeviceAttributes.Name = "gridDeviceAttributes";
            this.gridDeviceAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridDeviceAttributes.RowHeadersVisible = false;
            this.gridDeviceAttributes.ColumnCount = 2;
            this.gridMeshAttributes.Name = "gridMeshAttributes";
            this.gridMeshAttributes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridMeshAttributes.RowHeadersVisible = false;
            this.gridMeshAttributes.ColumnCount = 2;
            this.gridNeighbors.Name = "gridNeighbors";
            this.gridNeighbors.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridNeighbors.RowHeadersVisible = false;
            this.gridNeighbors.ColumnCount = 2;
            this.labelBatteryStatusValue.Name = "labelBatteryStatusValue";
            this.labelBatteryStatusValue.AutoSize = true;
            this.labelChild10Address.Name = "labelChild10Address";
            this.labelChild10Address.AutoSize = true;
            this.labelChild10RSSI.Name = "labelChild10RSSI";
            this.labelChild10RSSI.AutoSize = true;
            this.labelChild10Slot.Name = "labelChild10Slot";
            this.labelChild10Slot.AutoSize = true;
            this.labelChild11Address.Name = "labelChild11Address";
            this.labelChild11Address.AutoSize = true;
            this.labelChild11RSSI.Name = "labelChild11RSSI";
            this.labelChild11RSSI.AutoSize = true;
            this.labelChild11Slot.Name = "labelChild11Slot";
            this.labelChild11Slot.AutoSize = true;
            this.labelChild12Address.Name = "labelChild12Address";
            this.labelChild12Address.AutoSize = true;
            this.labelChild12RSSI.Name = "labelChild12RSSI";
            this.labelChild12RSSI.AutoSize = true;
            this.labelChild12Slot.Name = "labelChild12Slot";
            this.labelChild12Slot.AutoSize = true;
            this.labelChild13Address.Name = "labelChild13Address";
            this.labelChild13Address.AutoSize = true;
            this.labelChild13RSSI.Name = "labelChild13RSSI";
            this.labelChild13RSSI.AutoSize = true;
            this.labelChild13Slot.Name = "labelChild13Slot";
            this.labelChild13Slot.AutoSize = true;
            this.labelChild14Address.Name = "labelChild14Address";
            this.labelChild14Address.AutoSize = true;
            this.labelChild14RSSI.Name = "labelChild14RSSI";
            this.labelChild14RSSI.AutoSize = true;
            this.labelChild14Slot.Name = "labelChild14Slot";
            this.labelChild14Slot.AutoSize = true;
            this.labelChild15Address.Name = "labelChild15Address";
            this.labelChild15Address.AutoSize = true;
            this.labelChild15RSSI.Name = "labelChild15RSSI";
            this.labelChild15RSSI.AutoSize = true;
            this.labelChild15Slot.Name = "labelChild15Slot";
            this.labelChild15Slot.AutoSize = true;
            this.labelChild16Address.Name = "labelChild16Address";
            this.labelChild16Address.AutoSize = true;
            this.labelChild16RSSI.Name = "labelChild16RSSI";
            this.labelChild16RSSI.AutoSize = true;
            this.labelChild16Slot.Name = "labelChild16Slot";
            this.labelChild16Slot.AutoSize = true;
            this.labelChild17Address.Name = "labelChild17Address";
            this.labelChild17Address.AutoSize = true;
            this.labelChild17RSSI.Name = "labelChild17RSSI";
            this.labelChild17RSSI.AutoSize = true;
            this.labelChild17Slot.Name = "labelChild17Slot";
            this.labelChild17Slot.AutoSize = true;
            this.labelChild18Address.Name = "labelChild18Address";
            this.labelChild18Address.AutoSize = true;
            this.labelChild18RSSI.Name = "labelChild18RSSI";
            this.labelChild18RSSI.AutoSize = true;
            this.labelChild18Slot.Name = "labelChild18Slot";
            this.labelChild18Slot.AutoSize = true;
            this.labelChild19Address.Name = "labelChild19Address";
            this.labelChild19Address.AutoSize = true;
            this.labelChild19RSSI.Name = "labelChild19RSSI";
            this.labelChild19RSSI.AutoSize = true;
            this.labelChild19Slot.Name = "labelChild19Slot";
            this.labelChild19Slot.AutoSize = true;
            this.labelChild1Address.Name = "labelChild1Address";
            this.labelChild1Address.AutoSize = true;
            this.labelChild1RSSI.Name = "labelChild1RSSI";
            this.labelChild1RSSI.AutoSize = true;
            this.labelChild1Slot.Name = "labelChild1Slot";
            this.labelChild1Slot.AutoSize = true;
            this.labelChild20Address.Name = "labelChild20Address";
            this.labelChild20Address.AutoSize = true;
            this.labelChild20RSSI.Name = "labelChild20RSSI";
            this.labelChild20RSSI.AutoSize = true;
            this.labelChild20Slot.Name = "labelChild20Slot";
            this.labelChild20Slot.AutoSize = true;
            this.labelChild2Address.Name = "labelChild2Address";
            this.labelChild2Address.AutoSize = true;
            this.labelChild2RSSI.Name = "labelChild2RSSI";
            this.labelChild2RSSI.AutoSize = true;
            this.labelChild2Slot.Name = "labelChild2Slot";
            this.labelChild2Slot.AutoSize = true;
            this.labelChild3Address.Name = "labelChild3Address";
            this.labelChild3Address.AutoSize = true;
            this.labelChild3RSSI.Name = "labelChild3RSSI";
            this.labelChild3RSSI.AutoSize = true;
            this.labelChild3Slot.Name = "labelChild3Slot";
            this.labelChild3Slot.AutoSize = true;
            this.labelChild4Address.Name = "labelChild4Address";
            this.labelChild4Address.AutoSize = true;
            this.labelChild4RSSI.Name = "labelChild4RSSI";
            this.labelChild4RSSI.AutoSize = true;
            this.labelChild4Slot.Name = "labelChild4Slot";
            this.labelChild4Slot.AutoSize = true;
            this.labelChild5Address.Name = "labelChild5Address";
            this.labelChild5Address.AutoSize = true;
            this.labelChild5RSSI.Name = "labelChild5RSSI";
            this.labelChild5RSSI.AutoSize = true;
            this.labelChild5Slot.Name = "labelChild5Slot";
            this.labelChild5Slot.AutoSize = true;
            this.labelChild6Address.Name = "labelChild6Address";
            this.labelChild6Address.AutoSize = true;
            this.labelChild6RSSI.Name = "labelChild6RSSI";
            this.labelChild6RSSI.AutoSize = true;
            this.labelChild6Slot.Name = "labelChild6Slot";
            this.labelChild6Slot.AutoSize = true;
            this.labelChild7Address.Name = "labelChild7Address";
            this.labelChild7Address.AutoSize = true;
            this.labelChild7RSSI.Name = "labelChild7RSSI";
            this.labelChild7RSSI.AutoSize = true;
            this.labelChild7Slot.Name = "labelChild7Slot";
            this.labelChild7Slot.AutoSize = true;
            this.labelChild8Address.Name = "labelChild8Address";
            this.labelChild8Address.AutoSize = true;
            this.labelChild8RSSI.Name = "labelChild8RSSI";
            this.labelChild8RSSI.AutoSize = true;
            this.labelChild8Slot.Name = "labelChild8Slot";
            this.labelChild8Slot.AutoSize = true;
            this.labelChild9Address.Name = "labelChild9Address";
            this.labelChild9Address.AutoSize = true;
            this.labelChild9RSSI.Name = "labelChild9RSSI";
            this.labelChild9RSSI.AutoSize = true;
            this.labelChild9Slot.Name = "labelChild9Slot";
            this.labelChild9Slot.AutoSize = true;
            this.labelClassAFault.Name = "labelClassAFault";
            this.labelClassAFault.AutoSize = true;
            this.labelClassAFaultDescription.Name = "labelClassAFaultDescription";
            this.labelClassAFaultDescription.AutoSize = true;
            this.labelDeviceState.Name = "labelDeviceState";
            this.labelDeviceState.AutoSize = true;
            this.labelDeviceType.Name = "labelDeviceType";
            this.labelDeviceType.AutoSize = true;
            this.labelNetworkState.Name = "labelNetworkState";
            this.labelNetworkState.AutoSize = true;
            this.labelParent1Address.Name = "labelParent1Address";
            this.labelParent1Address.AutoSize = true;
            this.labelParent1RSSI.Name = "labelParent1RSSI";
            this.labelParent1RSSI.AutoSize = true;
            this.labelParent1Slot.Name = "labelParent1Slot";
            this.labelParent1Slot.AutoSize = true;
            this.labelParent2Addr.Name = "labelParent2Addr";
            this.labelParent2Addr.AutoSize = true;
            this.labelParent2RSSI.Name = "labelParent2RSSI";
            this.labelParent2RSSI.AutoSize = true;
            this.labelParent2Slot.Name = "labelParent2Slot";
            this.labelParent2Slot.AutoSize = true;
            this.labelSLCAddress.Name = "labelSLCAddress";
            this.labelSLCAddress.AutoSize = true;
            this.labelSLCFrmVer.Name = "labelSLCFrmVer";
            this.labelSLCFrmVer.AutoSize = true;
            this.labelSerialNumberValue.Name = "labelSerialNumberValue";
            this.labelSerialNumberValue.AutoSize = true;
            this.labelSlotNumber.Name = "labelSlotNumber";
            this.labelSlotNumber.AutoSize = true;
            this.labelValBootloaderVerForRF.Name = "labelValBootloaderVerForRF";
            this.labelValBootloaderVerForRF.AutoSize = true;
            this.labelValueBootloaderVerForSLC.Name = "labelValueBootloaderVerForSLC";
            this.labelValueBootloaderVerForSLC.AutoSize = true;
            this.labelValueRFFirmwareVersion.Name = "labelValueRFFirmwareVersion";
            this.labelValueRFFirmwareVersion.AutoSize = true;
            this.labelValueSLCFirmwareRevision.Name = "labelValueSLCFirmwareRevision";
            this.labelValueSLCFirmwareRevision.AutoSize = true;
            this.labelWeakLinkFault.Name = "labelWeakLinkFault";
            this.labelWeakLinkFault.AutoSize = true;
            this.labelWeakLinkFaultDescription.Name = "labelWeakLinkFaultDescription";
            this.labelWeakLinkFaultDescription.AutoSize = true;
            this.lblHelpMessageBox.Name = "lblHelpMessageBox";
            this.lblHelpMessageBox.AutoSize = true;
            this.lblNWStatRetrievalInfo.Name = "lblNWStatRetrievalInfo";
            this.lblNWStatRetrievalInfo.AutoSize = true;
            this.lblRSSITime.Name = "lblRSSITime";
            this.lblRSSITime.AutoSize = true;
            this.lblStatsTime.Name = "lblStatsTime";
            this.lblStatsTime.AutoSize = true;
            this.lblSteps.Name = "lblSteps";
            this.lblSteps.AutoSize = true;
            this.linkLabelDetailedView.Name = "linkLabelDetailedView";
            this.linkLabelDetailedView.AutoSize = true;
            this.lnklblShowWindow.Name = "lnklblShowWindow";
            this.lnklblShowWindow.AutoSize = true;
            this.nwStatHeaderPanel.Name = "nwStatHeaderPanel";
            this.nwStatfullScreenLink.Name = "nwStatfullScreenLink";
            this.nwStatfullScreenLink.AutoSize = true;
            this.panHelp.Name = "panHelp";
            this.panQuickHelp.Name = "panQuickHelp";
            this.panSiteMain.Name = "panSiteMain";
            this.panTopBannerFullScreen.Name = "panTopBannerFullScreen";
            this.panelCheckboxes.Name = "panelCheckboxes";
            this.panelLegend.Name = "panelLegend";
            this.panelMainHolder.Name = "panelMainHolder";
            this.panelPlanningEditor.Name = "panelPlanningEditor";
            this.tabPageAdvanced.Name = "tabPageAdvanced";
            this.tabPageBasic.Name = "tabPageBasic";
            this.tabPageChildren.Name = "tabPageChildren";
            this.tabPageParents.Name = "tabPageParents";
            this.NetworkStats.Name = "NetworkStats";
            this.TabCTRLTopology.Name = "TabCTRLTopology";
            this.TabHistory.Name = "TabHistory";
            this.tabControlProp.Name = "tabControlProp";
            this.comboBoxGraphicalView.Name = "comboBoxGraphicalView";
            this.lstLiveEvents.Name = "lstLiveEvents";
            this.textBoxHidingText.Name = "textBoxHidingText";
            this.tabPageBasic.Text = "Basic";
            this.tabPageAdvanced.Text = "Advanced";
            this.tabPageParents.Text = "Parents";
            this.tabPageChildren.Text = "Children";
            this.tabPageProperties.Text = "Properties";
            this.TabHistory.Text = "History";
            this.tabPageStatistics.Text = "Statistics";
            this.tabPageNeighbors.Text = "Neighbors";
            this.tabControlProp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabCTRLTopology.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TabCTRLTopology.Height = 240;
            this.panelPlanningEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelMainHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panTopBannerFullScreen.Dock = System.Windows.Forms.DockStyle.Top;
            this.panTopBannerFullScreen.Height = 34;
            this.panelCheckboxes.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelCheckboxes.Height = 28;
            this.panelLegend.Dock = System.Windows.Forms.DockStyle.Right;
            this.panelLegend.Width = 120;
            this.NetworkStats.Dock = System.Windows.Forms.DockStyle.Fill;
            this.networkStatHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panHelp.Visible = false;
            this.panQuickHelp.Visible = false;
            this.panSiteMain.Visible = false;
            this.textBoxHidingText.Visible = false;
            this.lstLiveEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.comboBoxGraphicalView.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // The views comboBoxGraphicalView_SelectedIndexChanged shows: the topology, then the
            // NetworkStats tabs (history, statistics, neighbours).
            this.comboBoxGraphicalView.Items.AddRange(new object[] { "Topology", "History", "Statistics", "Neighbors" });
            this.comboBoxGraphicalView.SelectedIndex = 0;
            this.btnExport.Text = "Export";
            this.btnExport.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnSaveStatsData.Text = "Save";
            this.btnSaveStatistics.Text = "Save Statistics";
            this.btnNetworkStats.Text = "Retrieve Statistics";
            this.btnNeigborsUpload.Text = "Retrieve Neighbors";
            this.btnExportNeighbourData.Text = "Export Neighbors";
            this.buttonHome.Text = "Home";
            this.buttonAdvancedFunctions.Text = "Advanced";
            this.btnShowHelp.Text = "?";
            this.linkLabelDetailedView.Text = "Detailed View";
            this.nwStatfullScreenLink.Text = "Full Screen";
            this.lnklblShowWindow.Text = "Hide Window";
            this.btnExportNeighbourData.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnNeigborsUpload.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnNetworkStats.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnSaveStatistics.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnSaveStatsData.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.btnShowHelp.Location = new System.Drawing.Point(4, 4);
            this.buttonAdvancedFunctions.Location = new System.Drawing.Point(114, 4);
            this.buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage.Location = new System.Drawing.Point(224, 4);
            this.buttonHome.Location = new System.Drawing.Point(334, 4);
            this.buttonViewMesh.Location = new System.Drawing.Point(444, 4);
            this.buttonViewSavedTopology.Location = new System.Drawing.Point(554, 4);
            this.checkBoxBattery.Location = new System.Drawing.Point(4, 4);
            this.checkBoxChildToParent.Location = new System.Drawing.Point(114, 4);
            this.checkBoxDeviceType.Location = new System.Drawing.Point(224, 4);
            this.checkBoxExcellent.Location = new System.Drawing.Point(334, 4);
            this.checkBoxGood.Location = new System.Drawing.Point(444, 4);
            this.checkBoxRSSI.Location = new System.Drawing.Point(554, 4);
            this.checkBoxRepeater.Location = new System.Drawing.Point(664, 4);
            this.checkBoxSLCAddresses.Location = new System.Drawing.Point(774, 4);
            this.checkBoxSlotNumbers.Location = new System.Drawing.Point(884, 4);
            this.labelBatteryStatusValue.Location = new System.Drawing.Point(8, 8);
            this.labelBatteryStatusValue.Text = "-";
            this.labelChild10Address.Location = new System.Drawing.Point(8, 8);
            this.labelChild10Address.Text = "-";
            this.labelChild10RSSI.Location = new System.Drawing.Point(8, 30);
            this.labelChild10RSSI.Text = "-";
            this.labelChild10Slot.Location = new System.Drawing.Point(8, 52);
            this.labelChild10Slot.Text = "-";
            this.labelChild11Address.Location = new System.Drawing.Point(8, 74);
            this.labelChild11Address.Text = "-";
            this.labelChild11RSSI.Location = new System.Drawing.Point(8, 96);
            this.labelChild11RSSI.Text = "-";
            this.labelChild11Slot.Location = new System.Drawing.Point(8, 118);
            this.labelChild11Slot.Text = "-";
            this.labelChild12Address.Location = new System.Drawing.Point(8, 140);
            this.labelChild12Address.Text = "-";
            this.labelChild12RSSI.Location = new System.Drawing.Point(8, 162);
            this.labelChild12RSSI.Text = "-";
            this.labelChild12Slot.Location = new System.Drawing.Point(168, 8);
            this.labelChild12Slot.Text = "-";
            this.labelChild13Address.Location = new System.Drawing.Point(168, 30);
            this.labelChild13Address.Text = "-";
            this.labelChild13RSSI.Location = new System.Drawing.Point(168, 52);
            this.labelChild13RSSI.Text = "-";
            this.labelChild13Slot.Location = new System.Drawing.Point(168, 74);
            this.labelChild13Slot.Text = "-";
            this.labelChild14Address.Location = new System.Drawing.Point(168, 96);
            this.labelChild14Address.Text = "-";
            this.labelChild14RSSI.Location = new System.Drawing.Point(168, 118);
            this.labelChild14RSSI.Text = "-";
            this.labelChild14Slot.Location = new System.Drawing.Point(168, 140);
            this.labelChild14Slot.Text = "-";
            this.labelChild15Address.Location = new System.Drawing.Point(168, 162);
            this.labelChild15Address.Text = "-";
            this.labelChild15RSSI.Location = new System.Drawing.Point(328, 8);
            this.labelChild15RSSI.Text = "-";
            this.labelChild15Slot.Location = new System.Drawing.Point(328, 30);
            this.labelChild15Slot.Text = "-";
            this.labelChild16Address.Location = new System.Drawing.Point(328, 52);
            this.labelChild16Address.Text = "-";
            this.labelChild16RSSI.Location = new System.Drawing.Point(328, 74);
            this.labelChild16RSSI.Text = "-";
            this.labelChild16Slot.Location = new System.Drawing.Point(328, 96);
            this.labelChild16Slot.Text = "-";
            this.labelChild17Address.Location = new System.Drawing.Point(328, 118);
            this.labelChild17Address.Text = "-";
            this.labelChild17RSSI.Location = new System.Drawing.Point(328, 140);
            this.labelChild17RSSI.Text = "-";
            this.labelChild17Slot.Location = new System.Drawing.Point(328, 162);
            this.labelChild17Slot.Text = "-";
            this.labelChild18Address.Location = new System.Drawing.Point(488, 8);
            this.labelChild18Address.Text = "-";
            this.labelChild18RSSI.Location = new System.Drawing.Point(488, 30);
            this.labelChild18RSSI.Text = "-";
            this.labelChild18Slot.Location = new System.Drawing.Point(488, 52);
            this.labelChild18Slot.Text = "-";
            this.labelChild19Address.Location = new System.Drawing.Point(488, 74);
            this.labelChild19Address.Text = "-";
            this.labelChild19RSSI.Location = new System.Drawing.Point(488, 96);
            this.labelChild19RSSI.Text = "-";
            this.labelChild19Slot.Location = new System.Drawing.Point(488, 118);
            this.labelChild19Slot.Text = "-";
            this.labelChild1Address.Location = new System.Drawing.Point(488, 140);
            this.labelChild1Address.Text = "-";
            this.labelChild1RSSI.Location = new System.Drawing.Point(488, 162);
            this.labelChild1RSSI.Text = "-";
            this.labelChild1Slot.Location = new System.Drawing.Point(648, 8);
            this.labelChild1Slot.Text = "-";
            this.labelChild20Address.Location = new System.Drawing.Point(648, 30);
            this.labelChild20Address.Text = "-";
            this.labelChild20RSSI.Location = new System.Drawing.Point(648, 52);
            this.labelChild20RSSI.Text = "-";
            this.labelChild20Slot.Location = new System.Drawing.Point(648, 74);
            this.labelChild20Slot.Text = "-";
            this.labelChild2Address.Location = new System.Drawing.Point(648, 96);
            this.labelChild2Address.Text = "-";
            this.labelChild2RSSI.Location = new System.Drawing.Point(648, 118);
            this.labelChild2RSSI.Text = "-";
            this.labelChild2Slot.Location = new System.Drawing.Point(648, 140);
            this.labelChild2Slot.Text = "-";
            this.labelChild3Address.Location = new System.Drawing.Point(648, 162);
            this.labelChild3Address.Text = "-";
            this.labelChild3RSSI.Location = new System.Drawing.Point(808, 8);
            this.labelChild3RSSI.Text = "-";
            this.labelChild3Slot.Location = new System.Drawing.Point(808, 30);
            this.labelChild3Slot.Text = "-";
            this.labelChild4Address.Location = new System.Drawing.Point(808, 52);
            this.labelChild4Address.Text = "-";
            this.labelChild4RSSI.Location = new System.Drawing.Point(808, 74);
            this.labelChild4RSSI.Text = "-";
            this.labelChild4Slot.Location = new System.Drawing.Point(808, 96);
            this.labelChild4Slot.Text = "-";
            this.labelChild5Address.Location = new System.Drawing.Point(808, 118);
            this.labelChild5Address.Text = "-";
            this.labelChild5RSSI.Location = new System.Drawing.Point(808, 140);
            this.labelChild5RSSI.Text = "-";
            this.labelChild5Slot.Location = new System.Drawing.Point(808, 162);
            this.labelChild5Slot.Text = "-";
            this.labelChild6Address.Location = new System.Drawing.Point(968, 8);
            this.labelChild6Address.Text = "-";
            this.labelChild6RSSI.Location = new System.Drawing.Point(968, 30);
            this.labelChild6RSSI.Text = "-";
            this.labelChild6Slot.Location = new System.Drawing.Point(968, 52);
            this.labelChild6Slot.Text = "-";
            this.labelChild7Address.Location = new System.Drawing.Point(968, 74);
            this.labelChild7Address.Text = "-";
            this.labelChild7RSSI.Location = new System.Drawing.Point(968, 96);
            this.labelChild7RSSI.Text = "-";
            this.labelChild7Slot.Location = new System.Drawing.Point(968, 118);
            this.labelChild7Slot.Text = "-";
            this.labelChild8Address.Location = new System.Drawing.Point(968, 140);
            this.labelChild8Address.Text = "-";
            this.labelChild8RSSI.Location = new System.Drawing.Point(968, 162);
            this.labelChild8RSSI.Text = "-";
            this.labelChild8Slot.Location = new System.Drawing.Point(1128, 8);
            this.labelChild8Slot.Text = "-";
            this.labelChild9Address.Location = new System.Drawing.Point(1128, 30);
            this.labelChild9Address.Text = "-";
            this.labelChild9RSSI.Location = new System.Drawing.Point(1128, 52);
            this.labelChild9RSSI.Text = "-";
            this.labelChild9Slot.Location = new System.Drawing.Point(1128, 74);
            this.labelChild9Slot.Text = "-";
            this.labelClassAFault.Location = new System.Drawing.Point(8, 30);
            this.labelClassAFault.Text = "-";
            this.labelClassAFaultDescription.Location = new System.Drawing.Point(8, 52);
            this.labelClassAFaultDescription.Text = "-";
            this.labelDeviceState.Location = new System.Drawing.Point(8, 74);
            this.labelDeviceState.Text = "-";
            this.labelDeviceType.Location = new System.Drawing.Point(8, 96);
            this.labelDeviceType.Text = "-";
            this.labelNetworkState.Location = new System.Drawing.Point(8, 118);
            this.labelNetworkState.Text = "-";
            this.labelParent1Address.Location = new System.Drawing.Point(8, 8);
            this.labelParent1Address.Text = "-";
            this.labelParent1RSSI.Location = new System.Drawing.Point(8, 30);
            this.labelParent1RSSI.Text = "-";
            this.labelParent1Slot.Location = new System.Drawing.Point(8, 52);
            this.labelParent1Slot.Text = "-";
            this.labelParent2Addr.Location = new System.Drawing.Point(8, 74);
            this.labelParent2Addr.Text = "-";
            this.labelParent2RSSI.Location = new System.Drawing.Point(8, 96);
            this.labelParent2RSSI.Text = "-";
            this.labelParent2Slot.Location = new System.Drawing.Point(8, 118);
            this.labelParent2Slot.Text = "-";
            this.labelSLCAddress.Location = new System.Drawing.Point(8, 140);
            this.labelSLCAddress.Text = "-";
            this.labelSLCFrmVer.Location = new System.Drawing.Point(8, 162);
            this.labelSLCFrmVer.Text = "-";
            this.labelSerialNumberValue.Location = new System.Drawing.Point(168, 8);
            this.labelSerialNumberValue.Text = "-";
            this.labelSlotNumber.Location = new System.Drawing.Point(168, 30);
            this.labelSlotNumber.Text = "-";
            this.labelValBootloaderVerForRF.Location = new System.Drawing.Point(8, 8);
            this.labelValBootloaderVerForRF.Text = "-";
            this.labelValueBootloaderVerForSLC.Location = new System.Drawing.Point(8, 30);
            this.labelValueBootloaderVerForSLC.Text = "-";
            this.labelValueRFFirmwareVersion.Location = new System.Drawing.Point(8, 52);
            this.labelValueRFFirmwareVersion.Text = "-";
            this.labelValueSLCFirmwareRevision.Location = new System.Drawing.Point(8, 74);
            this.labelValueSLCFirmwareRevision.Text = "-";
            this.labelWeakLinkFault.Location = new System.Drawing.Point(168, 52);
            this.labelWeakLinkFault.Text = "-";
            this.labelWeakLinkFaultDescription.Location = new System.Drawing.Point(168, 74);
            this.labelWeakLinkFaultDescription.Text = "-";
            this.lblHelpMessageBox.Location = new System.Drawing.Point(664, 4);
            this.lblRSSITime.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatsTime.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblSteps.Location = new System.Drawing.Point(774, 4);
            this.linkLabelDetailedView.Location = new System.Drawing.Point(884, 4);
            this.lnklblShowWindow.Location = new System.Drawing.Point(994, 4);
            this.nwStatfullScreenLink.Location = new System.Drawing.Point(1104, 4);
            this.comboBoxGraphicalView.Location = new System.Drawing.Point(1214, 4);
            this.tabPageBasic.Controls.Add(this.labelBatteryStatusValue);
            this.tabPageBasic.Controls.Add(this.labelClassAFault);
            this.tabPageBasic.Controls.Add(this.labelClassAFaultDescription);
            this.tabPageBasic.Controls.Add(this.labelDeviceState);
            this.tabPageBasic.Controls.Add(this.labelDeviceType);
            this.tabPageBasic.Controls.Add(this.labelNetworkState);
            this.tabPageBasic.Controls.Add(this.labelSLCAddress);
            this.tabPageBasic.Controls.Add(this.labelSLCFrmVer);
            this.tabPageBasic.Controls.Add(this.labelSerialNumberValue);
            this.tabPageBasic.Controls.Add(this.labelSlotNumber);
            this.tabPageBasic.Controls.Add(this.labelWeakLinkFault);
            this.tabPageBasic.Controls.Add(this.labelWeakLinkFaultDescription);
            this.tabPageAdvanced.Controls.Add(this.labelValBootloaderVerForRF);
            this.tabPageAdvanced.Controls.Add(this.labelValueBootloaderVerForSLC);
            this.tabPageAdvanced.Controls.Add(this.labelValueRFFirmwareVersion);
            this.tabPageAdvanced.Controls.Add(this.labelValueSLCFirmwareRevision);
            this.tabPageParents.Controls.Add(this.labelParent1Address);
            this.tabPageParents.Controls.Add(this.labelParent1RSSI);
            this.tabPageParents.Controls.Add(this.labelParent1Slot);
            this.tabPageParents.Controls.Add(this.labelParent2Addr);
            this.tabPageParents.Controls.Add(this.labelParent2RSSI);
            this.tabPageParents.Controls.Add(this.labelParent2Slot);
            this.tabPageChildren.Controls.Add(this.labelChild10Address);
            this.tabPageChildren.Controls.Add(this.labelChild10RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild10Slot);
            this.tabPageChildren.Controls.Add(this.labelChild11Address);
            this.tabPageChildren.Controls.Add(this.labelChild11RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild11Slot);
            this.tabPageChildren.Controls.Add(this.labelChild12Address);
            this.tabPageChildren.Controls.Add(this.labelChild12RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild12Slot);
            this.tabPageChildren.Controls.Add(this.labelChild13Address);
            this.tabPageChildren.Controls.Add(this.labelChild13RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild13Slot);
            this.tabPageChildren.Controls.Add(this.labelChild14Address);
            this.tabPageChildren.Controls.Add(this.labelChild14RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild14Slot);
            this.tabPageChildren.Controls.Add(this.labelChild15Address);
            this.tabPageChildren.Controls.Add(this.labelChild15RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild15Slot);
            this.tabPageChildren.Controls.Add(this.labelChild16Address);
            this.tabPageChildren.Controls.Add(this.labelChild16RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild16Slot);
            this.tabPageChildren.Controls.Add(this.labelChild17Address);
            this.tabPageChildren.Controls.Add(this.labelChild17RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild17Slot);
            this.tabPageChildren.Controls.Add(this.labelChild18Address);
            this.tabPageChildren.Controls.Add(this.labelChild18RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild18Slot);
            this.tabPageChildren.Controls.Add(this.labelChild19Address);
            this.tabPageChildren.Controls.Add(this.labelChild19RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild19Slot);
            this.tabPageChildren.Controls.Add(this.labelChild1Address);
            this.tabPageChildren.Controls.Add(this.labelChild1RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild1Slot);
            this.tabPageChildren.Controls.Add(this.labelChild20Address);
            this.tabPageChildren.Controls.Add(this.labelChild20RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild20Slot);
            this.tabPageChildren.Controls.Add(this.labelChild2Address);
            this.tabPageChildren.Controls.Add(this.labelChild2RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild2Slot);
            this.tabPageChildren.Controls.Add(this.labelChild3Address);
            this.tabPageChildren.Controls.Add(this.labelChild3RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild3Slot);
            this.tabPageChildren.Controls.Add(this.labelChild4Address);
            this.tabPageChildren.Controls.Add(this.labelChild4RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild4Slot);
            this.tabPageChildren.Controls.Add(this.labelChild5Address);
            this.tabPageChildren.Controls.Add(this.labelChild5RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild5Slot);
            this.tabPageChildren.Controls.Add(this.labelChild6Address);
            this.tabPageChildren.Controls.Add(this.labelChild6RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild6Slot);
            this.tabPageChildren.Controls.Add(this.labelChild7Address);
            this.tabPageChildren.Controls.Add(this.labelChild7RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild7Slot);
            this.tabPageChildren.Controls.Add(this.labelChild8Address);
            this.tabPageChildren.Controls.Add(this.labelChild8RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild8Slot);
            this.tabPageChildren.Controls.Add(this.labelChild9Address);
            this.tabPageChildren.Controls.Add(this.labelChild9RSSI);
            this.tabPageChildren.Controls.Add(this.labelChild9Slot);
            this.tabControlProp.Controls.Add(this.tabPageAdvanced);
            this.tabControlProp.Controls.Add(this.tabPageBasic);
            this.tabControlProp.Controls.Add(this.tabPageChildren);
            this.tabControlProp.Controls.Add(this.tabPageParents);
            this.tabPageProperties.Controls.Add(this.tabControlProp);
            this.tabPageStatistics.Controls.Add(this.btnExport);
            this.TabHistory.Controls.Add(this.lstLiveEvents);
            this.tabPageStatistics.Controls.Add(this.btnNetworkStats);
            this.tabPageStatistics.Controls.Add(this.btnSaveStatistics);
            this.tabPageStatistics.Controls.Add(this.btnSaveStatsData);
            this.tabPageStatistics.Controls.Add(this.gridDeviceAttributes);
            this.tabPageStatistics.Controls.Add(this.gridMeshAttributes);
            this.tabPageStatistics.Controls.Add(this.lblStatsTime);
            this.tabPageNeighbors.Controls.Add(this.btnExportNeighbourData);
            this.tabPageNeighbors.Controls.Add(this.btnNeigborsUpload);
            this.tabPageNeighbors.Controls.Add(this.gridNeighbors);
            this.tabPageNeighbors.Controls.Add(this.lblRSSITime);
            this.TabCTRLTopology.Controls.Add(this.tabPageProperties);
            this.tabPageStatistics.Controls.Add(this.networkStatHolder);
            this.tabPageStatistics.Controls.Add(this.lblNWStatRetrievalInfo);
            this.tabPageStatistics.Controls.Add(this.nwStatHeaderPanel);
            this.NetworkStats.Controls.Add(this.TabHistory);
            this.NetworkStats.Controls.Add(this.tabPageStatistics);
            this.NetworkStats.Controls.Add(this.tabPageNeighbors);
            this.panelMainHolder.Controls.Add(this.panelPlanningEditor);
            this.panelMainHolder.Controls.Add(this.TabCTRLTopology);
            this.panTopBannerFullScreen.Controls.Add(this.btnShowHelp);
            this.panTopBannerFullScreen.Controls.Add(this.buttonAdvancedFunctions);
            this.panTopBannerFullScreen.Controls.Add(this.buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage);
            this.panTopBannerFullScreen.Controls.Add(this.buttonHome);
            this.panTopBannerFullScreen.Controls.Add(this.buttonViewMesh);
            this.panTopBannerFullScreen.Controls.Add(this.buttonViewSavedTopology);
            this.panTopBannerFullScreen.Controls.Add(this.lblHelpMessageBox);
            this.panTopBannerFullScreen.Controls.Add(this.lblSteps);
            this.panTopBannerFullScreen.Controls.Add(this.linkLabelDetailedView);
            this.panTopBannerFullScreen.Controls.Add(this.lnklblShowWindow);
            this.panTopBannerFullScreen.Controls.Add(this.nwStatfullScreenLink);
            this.panelTopologyCommands.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelTopologyCommands.AutoSize = true;
            this.panelTopologyCommands.Controls.AddRange(new System.Windows.Forms.Control[] { this.comboBoxGraphicalView, this.buttonNormal, this.buttonPan,
                this.buttonResetView, this.buttonUndo, this.buttonSearch, this.buttonScreenshot, this.buttonSilence, this.buttonCollapse, this.buttonTraffic,
                this.buttonShowHideTabControl, this.comboBoxAdvancedFunctions });
            this.TabHistory.Controls.Add(this.btnUploadHistory);
            this.panelCheckboxes.Controls.Add(this.checkBoxBattery);
            this.panelCheckboxes.Controls.Add(this.checkBoxChildToParent);
            this.panelCheckboxes.Controls.Add(this.checkBoxDeviceType);
            this.panelCheckboxes.Controls.Add(this.checkBoxExcellent);
            this.panelCheckboxes.Controls.Add(this.checkBoxGood);
            this.panelCheckboxes.Controls.Add(this.checkBoxRSSI);
            this.panelCheckboxes.Controls.Add(this.checkBoxRepeater);
            this.panelCheckboxes.Controls.Add(this.checkBoxSLCAddresses);
            this.panelCheckboxes.Controls.Add(this.checkBoxSlotNumbers);
            this.Controls.Add(this.panelMainHolder);
            this.Controls.Add(this.NetworkStats);
            this.Controls.Add(this.panelLegend);
            this.Controls.Add(this.panelCheckboxes);
            this.Controls.Add(this.panelTopologyCommands);
            this.Controls.Add(this.panTopBannerFullScreen);
            this.Controls.Add(this.panHelp);
            this.Controls.Add(this.panQuickHelp);
            this.Controls.Add(this.panSiteMain);
            this.Controls.Add(this.textBoxHidingText);
            this.btnNetworkStats.Click += new System.EventHandler(this.btnNetworkStats_Click);
            this.btnSaveStatsData.Click += new System.EventHandler(this.btnSaveStatsData_Click);
            this.btnSaveStatistics.Click += new System.EventHandler(this.btnSaveStatistics_Click);
            this.btnNeigborsUpload.Click += new System.EventHandler(this.btnNeigborsUpload_Click);
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            this.buttonViewSavedTopology.Click += new System.EventHandler(this.buttonViewSavedTopology_Click);
            this.checkBoxExcellent.CheckedChanged += new System.EventHandler(this.checkBoxExcellent_CheckedChanged_1);
            this.checkBoxGood.CheckedChanged += new System.EventHandler(this.checkBoxGood_CheckedChanged_1);
            this.checkBoxRSSI.CheckedChanged += new System.EventHandler(this.checkBoxRSSI_CheckedChanged_1);
            this.checkBoxDeviceType.CheckedChanged += new System.EventHandler(this.checkBoxDeviceType_CheckedChanged);
            this.checkBoxSlotNumbers.CheckedChanged += new System.EventHandler(this.checkBoxSlotNumbers_CheckedChanged);
            this.checkBoxSLCAddresses.CheckedChanged += new System.EventHandler(this.checkBoxSLCAddresses_CheckedChanged);
            this.checkBoxBattery.CheckedChanged += new System.EventHandler(this.checkBoxBattery_CheckedChanged);
            this.checkBoxChildToParent.CheckedChanged += new System.EventHandler(this.checkBoxChildToParent_CheckedChanged);
            this.linkLabelDetailedView.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelDetailedView_LinkClicked);
            this.nwStatfullScreenLink.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.nwStatfullScreenLink_LinkClicked);
            this.lnklblShowWindow.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnklblShowWindow_LinkClicked);
            this.NetworkStats.SelectedIndexChanged += new System.EventHandler(this.NetworkStats_SelectedIndexChanged);
            this.comboBoxGraphicalView.SelectedIndexChanged += new System.EventHandler(this.comboBoxGraphicalView_SelectedIndexChanged);
            this.comboBoxAdvancedFunctions.SelectedIndexChanged += new System.EventHandler(this.comboBoxAdvancedFunctions_SelectedIndexChanged);
            this.buttonNormal.Click += new System.EventHandler(this.buttonNormal_Click);
            this.buttonPan.Click += new System.EventHandler(this.buttonPan_Click);
            this.buttonResetView.Click += new System.EventHandler(this.buttonResetView_Click);
            this.buttonUndo.Click += new System.EventHandler(this.buttonUndo_Click);
            this.buttonSearch.Click += new System.EventHandler(this.buttonSearch_Click);
            this.buttonScreenshot.Click += new System.EventHandler(this.buttonScreenshot_Click);
            this.buttonSilence.Click += new System.EventHandler(this.buttonSilence_Click);
            this.buttonCollapse.Click += new System.EventHandler(this.buttonCollapse_Click);
            this.buttonTraffic.Click += new System.EventHandler(this.buttonTraffic_Click);
            this.buttonShowHideTabControl.Click += new System.EventHandler(this.buttonShowHideTabControl_Click);
            this.btnUploadHistory.Click += new System.EventHandler(this.btnUploadHistory_Click);
            this.TabCTRLTopology.Click += new System.EventHandler(this.TabCTRLTopology_Click);
            this.NetworkStats.Click += new System.EventHandler(this.tabControl1_Click);
            this.tabControlProp.Click += new System.EventHandler(this.tabControl2_Click);
            this.tabPageProperties.Click += new System.EventHandler(this.tabPage1_Click);
            // The gateway's advanced options: traffic and the trouble reporting.
            this.buttonAdvancedFunctions.Click += delegate { WirelessPlugin.objAdvancedFunctions.Show(this.buttonAdvancedFunctions, 0, this.buttonAdvancedFunctions.Height); };
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Name = "NetworkTopologyDetailed";
            this.Text = "Network Topology";
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>Stores the RSSI read for a child's link to its parent on that link.</summary>
        private void UpdateChildRssi(string strChildSerialNumber, string strParentSerialNumber, byte bRssiValue)
        {
            UpdateConnectionRssi(strChildSerialNumber, strParentSerialNumber, bRssiValue);
        }

        /// <summary>Stores the RSSI read for a device's link to one of its parents on that link.</summary>
        private void UpdateParentRssi(string strChildSerialNumber, string strParentSerialNumber, byte bRssiValue)
        {
            UpdateConnectionRssi(strChildSerialNumber, strParentSerialNumber, bRssiValue);
        }

        private void UpdateConnectionRssi(string strChildSerialNumber, string strParentSerialNumber, byte bRssiValue)
        {
            if (WirelessPlugin.objDiagnosticPlugin == null || WirelessPlugin.objDiagnosticPlugin.lstConnectionEntityRelationship == null)
            {
                return;
            }
            DiagnosticPlugin.ConnectionEntityRelationship objRelation = WirelessPlugin.objDiagnosticPlugin.lstConnectionEntityRelationship.Find(rel =>
                rel.Child != null && rel.Parent != null &&
                rel.Child.GetPropertyValue("SerialNumber") == strChildSerialNumber &&
                rel.Parent.GetPropertyValue("SerialNumber") == strParentSerialNumber);
            if (objRelation != null)
            {
                objRelation.RSSI = bRssiValue;
                WirelessPlugin.objDiagnosticPlugin.UpdateConnectionRssi(objRelation);
            }
        }

        /// <summary>Removes the device groups from the topology drawing.</summary>
        private void DeleteAllGroups()
        {
            if (WirelessPlugin.objDiagnosticPlugin != null && WirelessPlugin.objDiagnosticPlugin.entCurrentNetworkTopology != null)
            {
                WirelessPlugin.objDiagnosticPlugin.UnGrouping(WirelessPlugin.objDiagnosticPlugin.entCurrentNetworkTopology.EntityCollection);
            }
        }

        /// <summary>Exports the network statistics last retrieved or loaded (the Statistics tab's Export) to an Excel file the user names.</summary>
        private void ExportEvents()
        {
            if (nStatData == null || nStatData.lstDeviceStatistics == null || nStatData.lstDeviceStatistics.Count == 0)
            {
                MessageBox.Show(strNoData, strError, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            using (SaveFileDialog sfd = new SaveFileDialog { Filter = "Excel files (*.xls)|*.xls", DefaultExt = "xls", Title = "Export Network Statistics" })
            {
                if (sfd.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                if (new Honeywell.WirelessTool.DiagnosticView.Business.Export().exportToExcelNetworkStats(sfd.FileName, nStatData) == 0)
                {
                    MessageBox.Show(strSuccessfullySaved, strExportToExcel, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MessageBox.Show(strExportToExcelNetworkStatsFailed, strExportToExcel, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        /// <summary>After the adapter came back from sleep, the shown mesh is read again from its gateway.</summary>
        public void updateMapAfterSleepModeMethod()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(updateMapAfterSleepModeMethod));
                return;
            }
            if (objWirelessNodeSelectedOnCommunicator != null)
            {
                HandleViewMeshClick(false);
            }
        }


        public void fillExtraMenu(ToolOptionsHolder objHolder)
        {
            objToolOptions = objHolder;
        }

        /// <summary>Shows or hides the link kinds the check boxes name on the topology.</summary>
        private void LinesVisibility()
        {
            if (DiagnosticPlugin.dlgHideShowConnectionLines != null)
            {
                DiagnosticPlugin.dlgHideShowConnectionLines(checkBoxExcellent.Checked, checkBoxGood.Checked, checkBoxGood.Checked, checkBoxRSSI.Checked, checkBoxRepeater.Checked);
            }
        }

        /// <summary>Shows the zooming help once, while the tool is set to show it.</summary>
        private void ShowZoomHelp()
        {
            if (ToolGlobals.bZoomingHelpShow && bHelpShown)
            {
                bHelpShown = false;
                if (objZoomingHelpForm == null || objZoomingHelpForm.IsDisposed)
                {
                    objZoomingHelpForm = new ZoomingHelpForm();
                }
                objZoomingHelpForm.Show(this);
            }
        }

        /// <summary>Back to the mesh configuration screen.</summary>
        private void NavigateToMeshFormation()
        {
            Back();
        }

        /// <summary>The packet that asks the scan form for a node's details.</summary>
        private WirelessPacket fillWirelesspacket(WirelessNode wNode)
        {
            if (wNode == null)
            {
                return null;
            }
            return new WirelessPacket() { NodeType = NodeType.FSIO_HANDHELD, SerialNo = wNode.SerialNo, Payload = new byte[] { 1 } };
        }

        /// <summary>The fonts of the full-screen statistics view, one step larger.</summary>
        private void setLargeFonts()
        {
            Font objFont = new Font(Font.FontFamily, Font.Size + 1);
            NetworkStats.Font = objFont;
        }

        /// <summary>Adds the unit to each RSSI value shown for parents and children.</summary>
        private void FormatRSSIText()
        {
            foreach (Control objPage in new Control[] { tabPageParents, tabPageChildren })
            {
                foreach (Control objLabel in objPage.Controls)
                {
                    int iValue;
                    if (objLabel.Name.EndsWith("RSSI") && int.TryParse(objLabel.Text, out iValue))
                    {
                        objLabel.Text = objLabel.Text + strMinusDbm;
                    }
                }
            }
        }

        /// <summary>Fills the search list with the topology's devices: label to serial number.</summary>
        public void FillSearchCombobox(string strMeshID)
        {
            dctSearch.Clear();
            if (WirelessPlugin.objDiagnosticPlugin == null || WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology == null)
            {
                return;
            }
            foreach (System.Data.DataRow objRow in WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows)
            {
                string strSerial = objRow[1].ToString();
                if (!string.IsNullOrEmpty(strSerial) && !dctSearch.ContainsKey(strSerial))
                {
                    dctSearch.Add(strSerial, objRow[0].ToString());
                }
            }
        }

        /// <summary>The trouble-reporting states last set on the selected gateway, shown in the advanced options.</summary>
        public void RetrieveDiagnosticUIState()
        {
            if (WirelessPlugin.objAdvancedFunctions == null || wirelessNodeSelectedOnCommunicator == null)
            {
                return;
            }
            string strSerial = wirelessNodeSelectedOnCommunicator.SerialNo;
            WeakLinksEnableDisableStatusTracker_Status enumWeak = WeakLinksEnableDisableStatusTracker_GetStatus(strSerial);
            if (enumWeak != WeakLinksEnableDisableStatusTracker_Status.UNAVAILABLE)
                WirelessPlugin.objAdvancedFunctions.ChangeWeakLinkTroubleStatus(enumWeak == WeakLinksEnableDisableStatusTracker_Status.ENABLED);
            MaxGatewayEnableDisableStatusTracker_Status enumMax = MaxGatewayEnableDisableStatusTracker_GetStatus(strSerial);
            if (enumMax != MaxGatewayEnableDisableStatusTracker_Status.UNAVAILABLE)
                WirelessPlugin.objAdvancedFunctions.ChangeMaxGatewayTroubleStatus(enumMax == MaxGatewayEnableDisableStatusTracker_Status.ENABLED);
            MeshtoMeshEnableDisableStatusTracker_Status enumM2M = MeshtoMeshEnableDisableStatusTracker_GetStatus(strSerial);
            if (enumM2M != MeshtoMeshEnableDisableStatusTracker_Status.UNAVAILABLE)
                WirelessPlugin.objAdvancedFunctions.ChangeMeshToMeshTroubleStatus(enumM2M == MeshtoMeshEnableDisableStatusTracker_Status.ENABLED);
        }

        private void WeakLinksEnableDisableStatusTracker_Add(string strSerialNumber, bool bEnable)
        {
            lstWeakLinksEnableDisableStatusTracker.RemoveAll(t => t.strSerialNumber == strSerialNumber);
            lstWeakLinksEnableDisableStatusTracker.Add(new WeakLinksEnableDisableStatusTracker { strSerialNumber = strSerialNumber, bEnabled = bEnable });
        }

        private WeakLinksEnableDisableStatusTracker_Status WeakLinksEnableDisableStatusTracker_GetStatus(string strSerialNumber)
        {
            WeakLinksEnableDisableStatusTracker objTracker = lstWeakLinksEnableDisableStatusTracker.Find(t => t.strSerialNumber == strSerialNumber);
            return objTracker == null ? WeakLinksEnableDisableStatusTracker_Status.UNAVAILABLE :
                (objTracker.bEnabled ? WeakLinksEnableDisableStatusTracker_Status.ENABLED : WeakLinksEnableDisableStatusTracker_Status.DISABLED);
        }

        private void MaxGatewayEnableDisableStatusTracker_Add(string strSerialNumber, bool bEnable)
        {
            lstMaxGatewayEnableDisableStatusTracker.RemoveAll(t => t.strSerialNumber == strSerialNumber);
            lstMaxGatewayEnableDisableStatusTracker.Add(new MaxGatewayEnableDisableStatusTracker { strSerialNumber = strSerialNumber, bEnabled = bEnable });
        }

        private MaxGatewayEnableDisableStatusTracker_Status MaxGatewayEnableDisableStatusTracker_GetStatus(string strSerialNumber)
        {
            MaxGatewayEnableDisableStatusTracker objTracker = lstMaxGatewayEnableDisableStatusTracker.Find(t => t.strSerialNumber == strSerialNumber);
            return objTracker == null ? MaxGatewayEnableDisableStatusTracker_Status.UNAVAILABLE :
                (objTracker.bEnabled ? MaxGatewayEnableDisableStatusTracker_Status.ENABLED : MaxGatewayEnableDisableStatusTracker_Status.DISABLED);
        }

        private void MeshtoMeshEnableDisableStatusTracker_Add(string strSerialNumber, bool bEnable)
        {
            lstMeshtoMeshEnableDisableStatusTracker.RemoveAll(t => t.strSerialNumber == strSerialNumber);
            lstMeshtoMeshEnableDisableStatusTracker.Add(new MeshtoMeshEnableDisableStatusTracker { strSerialNumber = strSerialNumber, bEnabled = bEnable });
        }

        private MeshtoMeshEnableDisableStatusTracker_Status MeshtoMeshEnableDisableStatusTracker_GetStatus(string strSerialNumber)
        {
            MeshtoMeshEnableDisableStatusTracker objTracker = lstMeshtoMeshEnableDisableStatusTracker.Find(t => t.strSerialNumber == strSerialNumber);
            return objTracker == null ? MeshtoMeshEnableDisableStatusTracker_Status.UNAVAILABLE :
                (objTracker.bEnabled ? MeshtoMeshEnableDisableStatusTracker_Status.ENABLED : MeshtoMeshEnableDisableStatusTracker_Status.DISABLED);
        }
    }

    /// <summary>
    /// Button that takes its screen back through the screen's navigation.
    /// </summary>
    public class NavigationButton : Button
    {
        public INavigationManager NavigationManager { get; set; }

        public void InitializeBackProperties()
        {
            Text = "Back";
            Click += delegate
            {
                if (NavigationManager != null)
                {
                    NavigationManager.Back();
                }
            };
        }
    }

    /// <summary>
    /// WinForms panel holding the WPF network statistics control on the topology screen. The
    /// ElementHost and the WPF control are made on first use, so the screen's class loads where
    /// WPF is absent (Mono): no field of a WinForms class has a WPF type.
    /// </summary>
    public class NetworkStatisticsHolder : Panel
    {
        // Holds the NWStatsControl once made; typed object so that loading this class does not load WPF.
        private object m_objStatsControl;

        public Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NWStatsControl nwStatsControl1
        {
            get
            {
                if (m_objStatsControl == null)
                {
                    m_objStatsControl = CreateStatisticsHost();
                }
                return (Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NWStatsControl)m_objStatsControl;
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private object CreateStatisticsHost()
        {
            Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NWStatsControl objControl = new Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NWStatsControl();
            ElementHost objHost = new ElementHost();
            objHost.Dock = DockStyle.Fill;
            objHost.Child = objControl;
            Controls.Add(objHost);
            return objControl;
        }
    }
}
