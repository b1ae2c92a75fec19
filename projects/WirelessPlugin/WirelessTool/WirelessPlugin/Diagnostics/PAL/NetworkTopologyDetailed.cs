/*
 * Builds part of a diagnostics window that shows a network topology and the properties of its
 * devices. The constructor runs the designer setup first, adds an "AV Base Properties" tab page
 * built in code, and gives the link labels one fixed colour. It then copies shared references from
 * the static WirelessPlugin class, starts the diagnostics data through GetData, and wires the back
 * button to this window as its navigation manager. UpdateAllChildrenProperties reads the shared
 * WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology table, keeps the rows it treats as
 * children, and fills up to twenty fixed address, RSSI and slot label rows.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.WirelessPlugin.PAL;
//using Honeywell.WirelessTool.WirelessPlugin.SymbolsList;
//using Honeywell.WirelessTool.WirelessPlugin.HotSpot.PAL;
//using Honeywell.WirelessTool.WirelessPlugin.Properties.BAL;
//using Honeywell.WirelessTool.WirelessPlugin.Properties.PAL;
//using Honeywell.WirelessTool.WirelessPlugin.SMSM.BAL;
//using Honeywell.WirelessTool.WirelessPlugin.SMSM.PAL;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.BAL;
//using Honeywell.WirelessTool.WirelessPlugin.DeviceList;
//using Honeywell.WirelessTool.WirelessPlugin.MeshConversion;
//using Honeywell.WirelessTool.DiagnosticView.Logger;
//using Honeywell.WirelessTool.WirelessPlugin.FileHandling.BAL;
//using Honeywell.WirelessTool.WirelessPlugin.BAL;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics;
using System.Data.SqlClient;
//using Honeywell.WirelessTool.WirelessPlugin.NetworkTopology;
//using Honeywell.WirelessTool.WirelessPlugin.MeshWarning;
//using Honeywell.WirelessTool.WirelessPlugin.AlarmEvent.PAL;
using Honeywell.WirelessTool.WirelessInterfaces;
//using WirelessPlugin;
using System.Resources;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    public partial class NetworkTopologyDetailed : CustomWindow, INavigationManager
    {
        #region Member Variables
        /// <summary>
        /// Configuration manager created for each window instance; the methods here do not call it.
        /// </summary>
        SystemConfigurationManager objManager = new SystemConfigurationManager();
        /// <summary>
        /// Source file name held as a plain string.
        /// </summary>
        string fileName = @"NetworkTopologyDetailed.cs";
        /// <summary>
        /// Public list of child rows found by the last UpdateAllChildrenProperties call. That
        /// method replaces it with a new list only when the topology table has rows; otherwise the
        /// previous contents stay.
        /// </summary>
        public List<ChildPropertiesInfo> lstChildPropertiesInfo = new List<ChildPropertiesInfo>();
        /// <summary>
        /// Empty table created with the window. The methods here do not fill it.
        /// </summary>
        private DataTable dtBackup = new DataTable();
        /// <summary>
        /// Three status lists for the weak link, maximum gateway and mesh-to-mesh settings. Each
        /// starts empty.
        /// </summary>
        private List<WeakLinksEnableDisableStatusTracker> lstWeakLinksEnableDisableStatusTracker = new List<WeakLinksEnableDisableStatusTracker>();
        private List<MaxGatewayEnableDisableStatusTracker> lstMaxGatewayEnableDisableStatusTracker = new List<MaxGatewayEnableDisableStatusTracker>();
        private List<MeshtoMeshEnableDisableStatusTracker> lstMeshtoMeshEnableDisableStatusTracker = new List<MeshtoMeshEnableDisableStatusTracker>();
        /// <summary>
        /// Serial numbers kept as strings. Both start empty, and only drawnWirelessNodeSerial is
        /// public.
        /// </summary>
        public string drawnWirelessNodeSerial = string.Empty;
        private string selectedWirelessNodeSerial = string.Empty;

        /// <summary>
        /// Public event handler object. The constructor also creates a second PALEventHandlers
        /// instance for mHandler, so the two fields never share one object.
        /// </summary>
        public PALEventHandlers objPALEventHandlers = new PALEventHandlers();
        /// <summary>
        /// Default prompt text for an SLC address input.
        /// </summary>
        private string strSLCAddressDefaultText = "Enter SLC Add";
        /// <summary>
        /// Pixel sizes used for layout: a width difference of 100, and public widths of 667, 357
        /// and 30 that other code can read.
        /// </summary>
        private int nPlanningEditorWidthDifference = 100;
        public int nWidthOfScreenWithoutCommunicator = 667;
        public int nWidthOfCommunicator = 357;
        public int nBufferWidth = 30;
        /// <summary>
        /// Loading status form created together with the window, before it is ever shown.
        /// </summary>
        private LoadingStatusDisplayForm objLoadingStatusDisplayForm = new LoadingStatusDisplayForm();
        /// <summary>
        /// Toggle captions: "-" when a tab control is shown and can be hidden, "+" when it can be
        /// shown again.
        /// </summary>
        private string strHideTabControlText = "-";
        private string strShowTabControlText = "+";
        /// <summary>
        /// Full screen state, which starts at NONE.
        /// </summary>
        private WirelessPlugin.ScreenNameAlpha3 fullScreen = WirelessPlugin.ScreenNameAlpha3.NONE;
        /// <summary>
        /// Search lookup keyed and valued by strings. It starts empty.
        /// </summary>
        Dictionary<string, string> dctSearch = new Dictionary<string, string>();
        /// <summary>
        /// Zooming help form created once per window; bHelpShown starts true.
        /// </summary>
        ZoomingHelpForm objZoomingHelpForm = new ZoomingHelpForm();
        bool bHelpShown = true;
        //NETWORK TAB HELP CONTROLS STRINGS

        string strExcellent = "Excellent links indicate the established connections between a child and" + System.Environment.NewLine + "a parent that are strong enough to communicate despite an interfering signal." + System.Environment.NewLine + "The threshold for an excellent link is -55dBm during mesh formation and -63dBm" +
            System.Environment.NewLine + "after installation to account for fade margin.";
        /// <summary>
        /// Help texts for the network tab. Each is split into lines with Environment.NewLine, so
        /// the breaks follow the platform newline.
        /// </summary>
        string strGood = "Good links indicate the established connections between a child and" + System.Environment.NewLine + "a parent that are strong enough to communicate despite an interfering signal." + System.Environment.NewLine + "The threshold for a good link is variable based on the measured noise floor." + System.Environment.NewLine + "The typical threshold will be around -80dBm.";
        string strRSSI = "Received Signal Strength Indication as measured in dBm." + System.Environment.NewLine + "This is an average of the signal strength for both directions.";
        string strSLOTNUmber = "Indicates the time slot assigned to the device by the gateway." + System.Environment.NewLine + "The slot is used for internal messaging and is variable during operation." + System.Environment.NewLine + "Higher slot numbers are typically assigned to the devices closest to the gateway.";
        string strChildToParentDisplay = "Adds a directional arrow head to the link to indicate child and parent." + System.Environment.NewLine + "Arrow points toward the parent device.";
        string strRepeater = "Indicates the suggested locations to place an additional device to be used" + System.Environment.NewLine + "as a repeater to improve mesh stability.  An additional device such as a monitor" + System.Environment.NewLine + "module should be placed in the middle of the two devices connected by the segment," +
            System.Environment.NewLine + "or a device should be moved to the area to improve the signal strength of the link.";
        //NETWORK TAB HELP CONTROLS STRINGS

        #region Export To Excel

        ToolTip toolTip1 = new ToolTip();

        /// <summary>
        /// Export messages: the success and title texts come from ControlStrings, and the three
        /// failure texts are fixed English strings for the history, network statistics and neighbor
        /// exports.
        /// </summary>
        string strSuccessfullySaved = ControlStrings.SUCCESSFULLY_SAVED;
        string strExportToExcel = ControlStrings.EXPORT_TO_EXCEL;
        string strExportToExcelFailed = "History export failed. Please ensure Microsoft Excel 2003 or later is installed.";
        string strExportToExcelNetworkStatsFailed = "Network Statistics export failed. Please ensure Microsoft Excel 2003 or later is installed.";
        string strExportToExcelNeighborFailed = "Neighbor export failed. Please ensure Microsoft Excel 2003 or later is installed.";
        #endregion

        /// <summary>
        /// Starts at -1, a value that no list index can take.
        /// </summary>
        int nPreviousIndex = -1;
        /// <summary>
        /// Holds network statistics data. It starts as an empty collection.
        /// </summary>
        NetworkStatisticsDataCollection udtStatsData = new NetworkStatisticsDataCollection();

        /// <summary>
        /// Message fragments for an unfinished gateway scan. First and Second each end where a
        /// number of minutes fits, and Second and Third begin with a space after it.
        /// </summary>
        string strStatsMessage_First = "Gateway is in the process of scanning for neighboring wireless networks and this process typically takes ";
        string strStatsMessage_Second = " minutes to complete (unless neighboring wireless networks are detected), please retry after ";
        string strStatsMessage_Third = " minutes.";
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public NetworkTopologyDetailed()
        {
            // Creates the designer controls. It must run first, because the lines below set
            // properties on nwStatfullScreenLink, linkLabelDetailedView, lnklblShowWindow and the
            // grids.
            InitializeComponent();

            // Builds the AV Base tab page and its labels in code, after the designer controls
            // exist.
            InitializeComponentForAVBasePropertiesTab();

            // The colour (51, 154, 213) is given to all four link states of each of the three link
            // labels, so a link looks the same when active, visited, normal or disabled.
            Color activeLinkcolor = Color.FromArgb(51, 154, 213);
            nwStatfullScreenLink.ActiveLinkColor = activeLinkcolor;
            nwStatfullScreenLink.VisitedLinkColor = activeLinkcolor;
            nwStatfullScreenLink.LinkColor = activeLinkcolor;
            nwStatfullScreenLink.DisabledLinkColor = activeLinkcolor;
            linkLabelDetailedView.ActiveLinkColor = activeLinkcolor;
            linkLabelDetailedView.VisitedLinkColor = activeLinkcolor;
            linkLabelDetailedView.LinkColor = activeLinkcolor;
            linkLabelDetailedView.DisabledLinkColor = activeLinkcolor;
            lnklblShowWindow.ActiveLinkColor = activeLinkcolor;
            lnklblShowWindow.VisitedLinkColor = activeLinkcolor;
            lnklblShowWindow.LinkColor = activeLinkcolor;
            lnklblShowWindow.DisabledLinkColor = activeLinkcolor;

            // A new handler instance, separate from the objPALEventHandlers field.
            mHandler = new PALEventHandlers();

            // Copies the infrastructure, root entity and communication manager references from the
            // static WirelessPlugin fields. The window uses the same objects as the plugin and
            // does not make its own.
            m_objIToolInfrastructure = WirelessPlugin.m_objIToolInfrastructure;
            m_objRootEntity = WirelessPlugin.m_objRootEntity;
            m_objCommMgrLocal = WirelessPlugin.m_objICommManager;

            // Starts the diagnostics plugin data before the grids are sized and the back button is
            // wired.
            GetData();

            // All three grids are checked for null; the device and mesh attribute grids then take
            // the neighbors grid height, so the three rows line up.
            if (gridDeviceAttributes != null && gridNeighbors != null && gridMeshAttributes != null)
            {
                gridDeviceAttributes.Height = gridNeighbors.Height;
                gridMeshAttributes.Height = gridNeighbors.Height;
            }
            // Passes bIsHigherDPI by ref, so the scan form writes the DPI result straight into
            // this window's field.
            WirelessPlugin.objScanForm.getDPIChanges(ref bIsHigherDPI);
            // The statistics header panel starts hidden.
            nwStatHeaderPanel.Hide();
            // The back button is initialized first and then given this window, which implements
            // INavigationManager, to navigate with.
            buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage.InitializeBackProperties();
            buttonBackToCreateMeshNetworkPageOrNetworkTopNormalPage.NavigationManager = this;
            // Captions are set in code after InitializeComponent, so they replace any designer
            // text.
            buttonViewMesh.Text = "View Mesh";
            buttonViewSavedTopology.Text = "View Saved Topology";
        }
        /// <summary>
        /// This method is to initialize components of the AV Base properties tab
        /// </summary>
        private void InitializeComponentForAVBasePropertiesTab()
        {
            // Creates the tab page and nine caption and value label pairs: candela, version,
            // audible type, modulation, volume, wire type, mounting, battery life and alarm time.
            this.tabPageAVBase = new System.Windows.Forms.TabPage();
            this.lblCandela = new System.Windows.Forms.Label();
            this.lblCandelaVal = new System.Windows.Forms.Label();
            this.lblVersion = new System.Windows.Forms.Label();
            this.lblVersionVal = new System.Windows.Forms.Label();
            this.lblAudibleType = new System.Windows.Forms.Label();
            this.lblAudibleTypeVal = new System.Windows.Forms.Label();
            this.lblModulation = new System.Windows.Forms.Label();
            this.lblModulationVal = new System.Windows.Forms.Label();
            this.lblVolume = new System.Windows.Forms.Label();
            this.lblVolumeVal = new System.Windows.Forms.Label();
            this.lblWireType = new System.Windows.Forms.Label();
            this.lblWireTypeVal = new System.Windows.Forms.Label();
            this.lblMounting = new System.Windows.Forms.Label();
            this.lblMountingVal = new System.Windows.Forms.Label();
            this.lblRemainingBatteryLife = new System.Windows.Forms.Label();
            this.lblRemainingBatteryLifeVal = new System.Windows.Forms.Label();
            this.lblAlarmStatus = new System.Windows.Forms.Label();
            this.lblAlarmStatusVal = new System.Windows.Forms.Label();

            // Layout is suspended while the children are added and placed, then resumed and
            // applied once at the end of the method.
            this.tabPageAVBase.SuspendLayout();

            //
            // tabPageAVBase
            //
            this.tabPageAVBase.AutoScroll = true;
            // Light background colour with RGB (246, 251, 255).
            this.tabPageAVBase.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(251)))), ((int)(((byte)(255)))));
            // Only the page's own labels are added here; this method places the page itself in no
            // tab control.
            this.tabPageAVBase.Controls.Add(this.lblCandela);
            this.tabPageAVBase.Controls.Add(this.lblCandelaVal);
            this.tabPageAVBase.Controls.Add(this.lblVersion);
            this.tabPageAVBase.Controls.Add(this.lblVersionVal);
            this.tabPageAVBase.Controls.Add(this.lblAudibleType);
            this.tabPageAVBase.Controls.Add(this.lblAudibleTypeVal);
            this.tabPageAVBase.Controls.Add(this.lblModulation);
            this.tabPageAVBase.Controls.Add(this.lblModulationVal);
            this.tabPageAVBase.Controls.Add(this.lblVolume);
            this.tabPageAVBase.Controls.Add(this.lblVolumeVal);
            this.tabPageAVBase.Controls.Add(this.lblWireType);
            this.tabPageAVBase.Controls.Add(this.lblWireTypeVal);
            this.tabPageAVBase.Controls.Add(this.lblMounting);
            this.tabPageAVBase.Controls.Add(this.lblMountingVal);
            this.tabPageAVBase.Controls.Add(this.lblRemainingBatteryLife);
            this.tabPageAVBase.Controls.Add(this.lblRemainingBatteryLifeVal);
            this.tabPageAVBase.Controls.Add(this.lblAlarmStatus);
            this.tabPageAVBase.Controls.Add(this.lblAlarmStatusVal);

            // With size 350 x 66 and AutoScroll on, the rows at y 67 and y 82 lie below the
            // visible height, so those last two rows are reached by scrolling.
            this.tabPageAVBase.Location = new System.Drawing.Point(4, 22);
            this.tabPageAVBase.Name = "tabPageAVBase";
            this.tabPageAVBase.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAVBase.Size = new System.Drawing.Size(350, 66);
            // Tab order 25 for the page; its labels use 51 to 68 in caption and value order.
            this.tabPageAVBase.TabIndex = 25;
            this.tabPageAVBase.Text = "AV Base Properties";
            // The page starts hidden.
            this.tabPageAVBase.Hide();
            // 
            // lblCandela
            //
            this.lblCandela.AutoSize = true;
            // Grid layout: captions at x 3 in the left column and x 175 in the right, rows 15
            // pixels apart at y 7, 22, 37 and 52.
            this.lblCandela.Location = new System.Drawing.Point(3, 7);
            this.lblCandela.Name = "lblCandela";
            this.lblCandela.Size = new System.Drawing.Size(52, 13);
            this.lblCandela.TabIndex = 51;
            this.lblCandela.Text = "Candela:";
            // 
            // lblCandelaVal
            // 
            this.lblCandelaVal.AutoSize = true;
            // Value labels set no Size and rely on AutoSize; left values sit at x 75 and right
            // values at x 235.
            this.lblCandelaVal.Location = new System.Drawing.Point(75, 7);
            this.lblCandelaVal.Name = "lblCandelaVal";
            this.lblCandelaVal.TabIndex = 52;
            // Each value starts as "-", the same placeholder that CorrectPropertyValue returns for
            // empty text.
            this.lblCandelaVal.Text = "-";
            // 
            // lblVersion
            // 
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new System.Drawing.Point(175, 7);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(48, 13);
            this.lblVersion.TabIndex = 53;
            this.lblVersion.Text = "Version:";
            // 
            // lblVersionVal
            //
            this.lblVersionVal.AutoSize = true;
            this.lblVersionVal.Location = new System.Drawing.Point(235, 7);
            this.lblVersionVal.Name = "lblVersionVal";
            this.lblVersionVal.TabIndex = 54;
            this.lblVersionVal.Text = "-"; 
            // 
            // lblAudibleType
            // 
            this.lblAudibleType.AutoSize = true;
            this.lblAudibleType.Location = new System.Drawing.Point(3, 22);
            this.lblAudibleType.Name = "lblAudibleType";
            this.lblAudibleType.Size = new System.Drawing.Size(75, 13);
            this.lblAudibleType.TabIndex = 55;
            this.lblAudibleType.Text = "Audible Type:";
            // 
            // lblAudibleTypeVal
            //
            this.lblAudibleTypeVal.AutoSize = true;
            this.lblAudibleTypeVal.Location = new System.Drawing.Point(75, 22);
            this.lblAudibleTypeVal.Name = "lblAudibleTypeVal";
            this.lblAudibleTypeVal.TabIndex = 56;
            this.lblAudibleTypeVal.Text = "-";
            // 
            // lblModulation
            // 
            this.lblModulation.AutoSize = true;
            this.lblModulation.Location = new System.Drawing.Point(175, 22);
            this.lblModulation.Name = "lblModulation";
            this.lblModulation.Size = new System.Drawing.Size(65, 13);
            this.lblModulation.TabIndex = 57;
            this.lblModulation.Text = "Modulation:";
            // 
            // lblModulationVal
            // 
            this.lblModulationVal.AutoSize = true;
            this.lblModulationVal.Location = new System.Drawing.Point(235, 22);
            this.lblModulationVal.Name = "lblModulationVal";
            this.lblModulationVal.TabIndex = 58;
            this.lblModulationVal.Text = "-";
            // 
            // lblVolume
            // 
            this.lblVolume.AutoSize = true;
            this.lblVolume.Location = new System.Drawing.Point(3, 37);
            this.lblVolume.Name = "lblVolume";
            this.lblVolume.Size = new System.Drawing.Size(48, 13);
            this.lblVolume.TabIndex = 59;
            this.lblVolume.Text = "Volume:";
            // 
            // lblVolumeVal
            //
            this.lblVolumeVal.AutoSize = true;
            this.lblVolumeVal.Location = new System.Drawing.Point(75, 37);
            this.lblVolumeVal.Name = "lblVolume";
            this.lblVolumeVal.TabIndex = 60;
            this.lblVolumeVal.Text = "-";            
            // 
            // lblWireType
            // 
            this.lblWireType.AutoSize = true;
            this.lblWireType.Location = new System.Drawing.Point(175, 37);
            this.lblWireType.Name = "lblWireType";
            this.lblWireType.Size = new System.Drawing.Size(62, 13);
            this.lblWireType.TabIndex = 61;
            this.lblWireType.Text = "Wire Type:";
            // 
            // lblWireTypeVal
            //
            this.lblWireTypeVal.AutoSize = true;
            this.lblWireTypeVal.Location = new System.Drawing.Point(235, 37);
            this.lblWireTypeVal.Name = "lblWireType";
            this.lblWireTypeVal.TabIndex = 62;
            this.lblWireTypeVal.Text = "-";
            // 
            // lblMounting
            // 
            this.lblMounting.AutoSize = true;
            this.lblMounting.Location = new System.Drawing.Point(3, 52);
            this.lblMounting.Name = "lblMounting";
            this.lblMounting.Size = new System.Drawing.Size(62, 13);
            this.lblMounting.TabIndex = 63;
            this.lblMounting.Text = "Mounting:";
            // 
            // lblMountingVal
            //
            this.lblMountingVal.AutoSize = true;
            this.lblMountingVal.Location = new System.Drawing.Point(75, 52);
            this.lblMountingVal.Name = "lblMountingVal";
            this.lblMountingVal.TabIndex = 64;
            this.lblMountingVal.Text = "-";
            // 
            // lblRemainingBatteryLife
            // 
            this.lblRemainingBatteryLife.AutoSize = true;
            // The battery life and alarm rows have one caption each, at y 67 and y 82, with values
            // at x 118 to leave room for the longer captions.
            this.lblRemainingBatteryLife.Location = new System.Drawing.Point(3, 67);
            this.lblRemainingBatteryLife.Name = "lblRemainingBatteryLife";
            this.lblRemainingBatteryLife.Size = new System.Drawing.Size(62, 13);
            this.lblRemainingBatteryLife.TabIndex = 65;
            this.lblRemainingBatteryLife.Text = "Remaining Battery Life:";
            // 
            //lblRemainingBatteryLifeVal
            //
            this.lblRemainingBatteryLifeVal.AutoSize = true;
            // Value for the battery life row, placed after the longer caption.
            this.lblRemainingBatteryLifeVal.Location = new System.Drawing.Point(118, 67);
            this.lblRemainingBatteryLifeVal.Name = "lblRemainingBatteryLifeVal";
            this.lblRemainingBatteryLifeVal.TabIndex = 66;
            this.lblRemainingBatteryLifeVal.Text = "-";
            // 
            // lblAlarmStatus
            // 
            this.lblAlarmStatus.AutoSize = true;
            this.lblAlarmStatus.Location = new System.Drawing.Point(3, 82);
            this.lblAlarmStatus.Name = "lblAlarmStatus";
            this.lblAlarmStatus.Size = new System.Drawing.Size(62, 13);
            this.lblAlarmStatus.TabIndex = 67;
            this.lblAlarmStatus.Text = "Alarm Time Remaining:";
            // 
            // lblAlarmStatusVal
            //
            this.lblAlarmStatusVal.AutoSize = true;
            // Value for the alarm time row, in line with the battery value at x 118.
            this.lblAlarmStatusVal.Location = new System.Drawing.Point(118, 82);
            this.lblAlarmStatusVal.Name = "lblAlarmStatusVal";
            this.lblAlarmStatusVal.TabIndex = 68;
            this.lblAlarmStatusVal.Text = "-";            

            // ResumeLayout(false) does not lay out at once; PerformLayout then lays out all the
            // children in one pass.
            this.tabPageAVBase.ResumeLayout(false);
            this.tabPageAVBase.PerformLayout();
        }
        /// <summary>
        /// To initialize the data required for netwrk tab
        /// </summary>
        private void GetData()
        {
            // All the diagnostics data setup happens in WirelessPlugin; this window only triggers
            // it.
            WirelessPlugin.dlgInitializeDiagnosticsPlugin();
        }
        #endregion

        /// <summary>
        /// Diagnostics tab button to navigate to create mesh formation tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Handler for the button that opens mesh formation. All the work is done by
            // NavigateToMeshFormation.
            NavigateToMeshFormation();
        }

        /// <summary>
        /// To enable/disable the scroll bar visibility
        /// </summary>
        /// <param name="bEnable"></param>
        private void ScrollbarsEnabling(bool bEnable)
        {
            // Sets the vertical scroll bar visibility of the Basic, Advanced, Parents and Children
            // tab pages to bEnable. Each page is null-checked on its own; an exception skips the
            // remaining pages and is swallowed, so the method never throws.
            try
            {
                if (tabPageBasic != null)
                {
                    tabPageBasic.VerticalScroll.Visible = bEnable;
                }

                if (tabPageAdvanced != null)
                {
                    tabPageAdvanced.VerticalScroll.Visible = bEnable;
                }

                if (tabPageParents != null)
                {
                    tabPageParents.VerticalScroll.Visible = bEnable;
                }

                if (tabPageChildren != null)
                {
                    tabPageChildren.VerticalScroll.Visible = bEnable;
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// To correct the value of the property by display '-' in the case the value is empty
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string CorrectPropertyValue(string str)
        {
            // Returns "-" for null or empty input and returns anything else unchanged. For
            // example, "" gives "-", and "  " stays "  " because whitespace is not empty.
            try
            {
                if (str == null || str.Equals(string.Empty))
                {
                    return "-";
                }
            }
            catch { }
            return str;
        }
        /// <summary>
        ///  To update the network peroperties for all the children available under the selected parent/gateway
        /// </summary>
        private void UpdateAllChildrenProperties()
        {
            // The child device type id 50 is compared as the string "50" with the cell text, so a
            // cell holding "050" does not match.
            byte DEVICE_TYPE_ID_CHILD = 50;
            try
            {
                // Runs only when the plugin, its topology table and at least one row exist.
                // Otherwise the method returns without touching the list or the labels.
                if (WirelessPlugin.objDiagnosticPlugin != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null &&
                   WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count > 0)
                {
                    // A fresh list for each refresh, so children from an earlier call are not
                    // mixed in.
                    lstChildPropertiesInfo = new List<ChildPropertiesInfo>();

                    // Walks every topology row in table order, so the children are listed in row
                    // order.
                    for (int i = 0; i < WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count; i++)
                    {
                        // Column 3 must have text whose integer value is neither 1 nor 70. A
                        // DBNull cell gives empty text and is skipped. Non-numeric text makes
                        // Int32.Parse throw, which ends the whole method in the outer catch before
                        // any label changes.
                        if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3] != null &&
                            !(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()).Equals(string.Empty) &&
                            Int32.Parse(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) != 1 &&
                            Int32.Parse(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) != 70)
                        {
                            // First match: column 5 holds "50". Its RSSI is read from column 6.
                            if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][5] != null &&
                                !(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][5].ToString()).Equals(string.Empty) &&
                                (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][5].ToString()).Equals(DEVICE_TYPE_ID_CHILD.ToString()))
                            {
                                ChildPropertiesInfo udtChildPropertiesInfo = new ChildPropertiesInfo();

                                // The address is the prefix that
                                // GetPrefixForModuleOrDetectorForPropertiesWindow returns for the
                                // column 1 text, followed by the column 2 text.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][2] != null)
                                    udtChildPropertiesInfo.strAddress = WirelessPlugin.objDiagnosticPlugin.GetPrefixForModuleOrDetectorForPropertiesWindow(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][1].ToString()) +
                                                                 WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][2].ToString();

                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][6] != null)
                                    udtChildPropertiesInfo.strRSSI = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][6].ToString();

                                // In both branches the slot text is read from column 0.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][5] != null)
                                    udtChildPropertiesInfo.strSlot = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][0].ToString();

                                lstChildPropertiesInfo.Add(udtChildPropertiesInfo);
                            }
                            else if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][9] != null &&
                                !(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][9].ToString()).Equals(string.Empty) &&
                                (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][9].ToString()).Equals(DEVICE_TYPE_ID_CHILD.ToString()))
                            {
                                ChildPropertiesInfo udtChildPropertiesInfo = new ChildPropertiesInfo();

                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][2] != null)
                                    udtChildPropertiesInfo.strAddress = WirelessPlugin.objDiagnosticPlugin.GetPrefixForModuleOrDetectorForPropertiesWindow(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][1].ToString()) +
                                                                 WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][2].ToString();

                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][10] != null)
                                    udtChildPropertiesInfo.strRSSI = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][10].ToString();

                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][9] != null)
                                    udtChildPropertiesInfo.strSlot = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][0].ToString();

                                lstChildPropertiesInfo.Add(udtChildPropertiesInfo);
                            }
                        }
                    }

                    // Copies list entries into the fixed label rows 1 to 20 in order, and stops at
                    // the first index past the end of the list. Example: with 3 children, rows 1
                    // to 3 are set and the method returns at the fourth check, so rows 4 to 20
                    // keep their earlier text.
                    int iChild = 0;

                    // With no children the method returns here, and every label keeps the text it
                    // had before.
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild1Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild1RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild1Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    // Each block below repeats the same step for the next label row, raising
                    // iChild by one per row.
                    iChild++;

                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild2Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild2RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild2Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild3Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild3RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild3Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild4Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild4RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild4Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild5Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild5RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild5Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild6Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild6RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild6Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild7Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild7RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild7Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild8Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild8RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild8Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild9Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild9RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild9Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild10Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild10RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild10Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild11Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild11RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild11Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild12Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild12RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild12Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild13Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild13RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild13Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild14Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild14RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild14Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild15Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild15RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild15Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild16Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild16RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild16Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild17Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild17RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild17Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild18Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild18RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild18Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild19Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild19RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild19Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }
                    else
                        return;
                    iChild++;
                    // Row 20 is the last label row. Entries past index 19 stay in
                    // lstChildPropertiesInfo but are not shown.
                    if (lstChildPropertiesInfo.Count > iChild)
                    {
                        labelChild20Address.Text = lstChildPropertiesInfo[iChild].strAddress;
                        labelChild20RSSI.Text = lstChildPropertiesInfo[iChild].strRSSI;
                        labelChild20Slot.Text = lstChildPropertiesInfo[iChild].strSlot;
                    }

                }
            }
            catch (Exception)
            {
            }
        }
    }
}
