using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Common;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Honeywell.WirelessTool.WirelessPlugin.PAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// The communicator's declaration part: its controls, image lists, background workers, the
    /// fields and constants the other slices share, and the enums that index the image lists.
    /// </summary>
    public partial class ScanForm : CustomWindow
    {
        #region Constants
        public const int I_SW_VERSION_POSITION = 12;
        public const int I_OEM_POSITION = 19;
        private const int MUPACKETSIZE = 64;
        private const int MUSEGMENTSIZE = 256;
        private const int OFFSETFORFILESTREAM = 0;

        private const string strGatewayDisplay = "Gateway";
        private const string strLCD_UI = "LCD UI";
        private const string strDetector = "Detector";
        private const string strMonitorModule = "Monitor Module";
        private const string strSyncModule = "Sync Module";
        private const string strAVBase = "AV Base";
        private const string strPhotoDetecor = "Photo Detector";
        private const string strPhotoHeatDetecor = "Photo Heat Detector";
        private const string strAcclimateDetector = "Acclimate Detector";
        private const string strRelayModule = "Relay Module";
        private const string strHeatDetector = "Heat Detector";
        private const string strPullStation = "Pull Station";

        private const string strFactoryFresh = "Factory Fresh";
        private const string strMeshFormation = "Mesh Formation";
        private const string strNormal = "Normal";
        private const string strMeshOptimization = "Mesh Optimization";
        private const string strMeshUpdateReady = "Mesh Update Ready";
        private const string strTamper = "Tamper";
        private const string strRescueMode = "Rescue Mode";
        private const string strMeshUpdateInProgress = "Mesh Update In Progress";
        private const string strSlotRejected = "Slot Rejected";
        private const string strActiveScan = "Active Scan";
        private const string strDistributor = "Distributor";
        private const string strInvalid = "Invalid";
        private const string strUnknown = "Unknown";
        private const string strShow = "Show";
        private const string strHide = "Hide";

        private const string strNoGatewayInRange = "No wireless gateway in range";
        private const string strNoDeviceInRange = "No device in range of USB";
        private const string strNoDeviceOutOfRange = "No device out of range of USB";
        private const string strGatewayDeviceInMesh = " device in mesh of gateway ";
        private const string strGatewayDevicesInMesh = " devices in mesh of gateway ";
        private const string strScanProgress = "Scanning...";
        private const string strScanSwitchingOff = "Scan switching off...";
        private const string strUSBDetection = "Detecting USB adapter...";
        private const string strUSBReConnection = "USB adapter is disconnected. Reconnect the USB adapter to continue.";
        private const string strSerialPortCommunicationError = "Communication with the USB adapter failed.";
        private const string strReset = "Reset failed. Verify the device is in range and try again.";
        private const string strCreateProfileMessage = "Create a profile before assigning it to devices.";
        private const string strImportProfileMessage = "Import profile failed.";
        private const string strGwNormalState = "The gateway is in normal state with SLC address ";
        private const string strGatewayLockNotifyMmessage = "The gateway will be locked before it is reset.";
        private const string strLockGatewaymessage = "Gateway locked successfully.";
        private const string strUnLockGatewaymessage = "Gateway unlocked successfully.";
        private const string strLockGatewayErrormessage = "Unable to lock the gateway. Verify the gateway is in range and try again.";
        private const string strUnLockGatewayErrormessage = "Unable to unlock the gateway. Verify the gateway is in range and try again.";

        private const string strColSelection = "colSelection";
        private const string strColImageName = "colImageName";
        private const string strColImageID = "colImageID";
        private const string strColMeshID = "colMeshID";
        private const string strColMoreInfo = "colMoreInfo";
        private const string strSerialNumberColumn = "colSerialNumber";
        #endregion

        #region Image indices
        private enum imageIDs
        {
            FLAG_REQUEST = 0,
            VERY_WEAK_BROWN_LINK_FOR_BRANDED_DEVICE_IN_RANGE = 1,
            VERY_WEAK_RED_LINK_IN_RANGE = 4,
            IN_RANGE_COMM_SELECTION = 2,
            NOT_BRANDED_CHILD_DEVICE = 3
        }

        private enum checkedBoxImage
        {
            CHECKED_IMAGE_WITH_BORDER = 0,
            SEMI_CHECKED_IMAGE = 1,
            UNCHECKED_CELL_IMAGE = 2
        }

        private enum uncheckedBoxImage
        {
            UNCHECK_IMAGE_WITH_BORDER = 3,
            NOT_GREY_UNCHECKED_IMAGE = 4
        }

        private enum charactarImages
        {
            INFO_SELECTED = 7
        }

        private enum ScanReports
        {
            LiveEventsDone = 1,
            UpdateUSBFirmware = 4
        }

        private enum Release
        {
            R300 = 1,
            R302 = 2,
            R303 = 3
        }

        /// <summary>Result of a statistics retrieval the user cancelled.</summary>
        private const int cancellationOnStatsRetrieval = -4;

        /// <summary>First payload byte of a scan record that describes a newly found device.</summary>
        private enum EndDeviceMessageTypes
        {
            EP_NEW_DEVICE_DETAILS = 1
        }

        /// <summary>The request types of the history and mesh-update status reads.</summary>
        private static class IsaComm
        {
            public static class ComValueTypes
            {
                public enum MESSAGE_TYPE
                {
                    HISTORY_REQUEST = (int)MessageType.HistoryEventRequest,
                    DIAGNOSTICS_REQUEST = (int)MessageType.MU_STATUS_UPDATE_REQUEST
                }
            }
        }

        private static class ScreenNames
        {
            public const WirelessPlugin.ScreenNameAlpha3 SCN_SCAN = WirelessPlugin.ScreenNameAlpha3.NONE;
        }
        #endregion

        #region Modules and shared state
        public static PasswordManagement objPasswordManagement = null;
        private ICommManager m_objCommMgrLocal;
        public uCtrlSiteSurvey uControl;
        public uctrlPreCommn uctrlPreComm;
        private GatewayLock objLockGateway;
        public MagnetActivationTimer fMagnetTimer;
        private USBDetection udtFormUSBDetection;
        private USBDisconnection objUSBDisconnection;
        private RetrieveForm importProgressForm;
        public Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager udtLiveEventsManager;
        private Honeywell.WirelessTool.DiagnosticView.Business.NetworkStatisticsData nStasLocal;
        private Entity m_objRootEntity;
        private IProjectMgr m_objIProjectMgr;
        private WirelessNode wNodeFirmwareUpdate;
        private Version newFirmwareVersionForUpdate;
        private bool bIsSLCFileForFirmwareUpdate;
        private bool bIsBootloader;
        private Dictionary<string, int> MUFileInfoHash = new Dictionary<string, int>();
        private int MUILASTADDRFIRSTBLOCK;
        private int MUILASTADDRSECONDBLOCK;
        private string Checksum = string.Empty;

        private Version verDeviceRFBootFirmwareVersion;
        private Version verBootRFAvailableFirmwareVersion;
        private Version verDeviceRFAvailableFirmwareVersion;
        private Version verDeviceRFFirmwareVersion;
        private Version verDeviceSLCBootFirmwareVersion;
        private Version verBootSLCAvailableFirmwareVersion;
        private Version verDeviceSLCAvailableFirmwareVersion;
        private Version verDeviceSLCFirmwareVersion;

        private DateTime dtFirstPacket;
        private DateTime dtSecondpacket;
        private TimeSpan tSpanForPackets;
        private double dtTotalMinutes;
        private DateTime dtLastRefresh;
        private DateTime dtToolsTipShown;
        private DateTime dTimeForScanOnn;
        private int iCounter;
        private int iRowCounter;
        private int iConnectCounter;
        private int iDisconnectCount;
        private int iPowerModeValue;

        public bool bIsFirmwareUpdateProgress;
        public bool bIsMUSessionValid;
        public bool bIsUpdateCommandsInProgress;
        public RetrieveForm retrieveTopologyProgressForm;
        public OverTheMeshUpdateWinformHost OvertheMeshWinhost;
        private DevicesAttributes device;
        private List<DevicesAttributes> lstDevices;
        private int iRetValue;
        private DateTime dTimeForScanOff;
        private bool isClosedCalled;
        public bool bIsScanStoped;
        public bool bisClosingTheProject;
        public bool isMeshUpdateInProgress;
        public bool IsMeshUpgradeParseInProgress;
        public bool IsMeshSummaryPopUpAlreadyShown;
        public bool IsWaitingForMagnet;
        public bool SLCUpdateDone;
        private bool B_NOT_COMPATIABLE;
        private bool readFlag = true;
        private bool bFlagCancelledDetection;
        private bool bFlagIsTopologyFetched;
        private bool bISScanStoppedIn;
        private bool bIfOfflineDevicesInMesh;
        public bool bIfUSBRemoved;
        private bool bIsBatteryStatusChanged;
        private bool bIsCalledFromSort;
        private bool bIsFlagColorGlobal;
        private bool bIsImCompatiableScannOff;
        private bool bIsInLiveEventParsing;
        private bool bIsInProcess;
        private bool bIsMessageBoxYesRequest;
        private bool bIsMessageShownDiagnostics;
        private bool bIsPopUpNeeded = true;
        public bool bIsScanIsOffByOpearation;
        private bool bIsStateChanged;
        private bool bIsUSBFirmwareRequestInProgress;
        private bool bIsUSBFirmwareUpdate;
        private bool bIsUSBInBootLoader;
        private bool bIsUSBInDiagnostics;
        private bool bIsUSBKeptInBootloader;
        private bool bIsUSBPacketinScan;
        private bool bSelectAllDevice;
        private bool bSelectAllGateways;
        private bool bStateRequestForScan;
        private bool bUSBArrived;
        // Starts false: the scan loop sets it when the adapter is not found. Starting true makes
        // the first scan switch-off loop (stopLiveEvents -> setScanState(false) -> switchScanCommand(false)).
        private bool bUSBNotConnected;
        private bool bUSBRmovedInDiagnostics;
        private bool communicatorSorted;
        private bool importCancelled;
        private bool isDeviceWentOffline;
        private bool isLargeFont;
        private bool isRefreshFromCheck;
        private bool isToolTipVisibleOnGridCommunicator;
        private bool isUSBMajorMinorVersionsSameAsTools;
        private bool retrieveCancelled;
        #endregion

        /// <summary>
        /// The grid's hover pop-up (WPF), made on first use and kept as an object so that the
        /// form loads where WPF does not run.
        /// </summary>
        private object objPopUpGridMouseHover;

        #region Controls
        private IContainer components = null;
        public TableLayoutPanel tableLayoutPanel1;
        public Panel panScan;
        public Panel panelChildForAnyCustomWindow;
        private DataGridView gridCommunicator;
        private Button btnScanOn;
        private Label labelUSBConnectionStatus;
        private Label lblLoading;
        private ImageList imageList1;
        private ImageList imageList2;
        private ImageList imageList4;
        private ImageList imageList5;
        private ImageList imageList6;
        private BackgroundWorker backgroundWorker1;
        private BackgroundWorker backgroundWorker2;
        private BackgroundWorker backgroundWorker3;
        private BackgroundWorker bgWrkResetDevice;
        private BackgroundWorker bgWrkGWReset;
        private BackgroundWorker bgWrkStatsData;
        private BackgroundWorker bgRetrieveTopologyWorker;
        #endregion

        /// <summary>
        /// Finds a node by serial number in the gateways and in-range devices first, then in the
        /// out-of-range devices; null when none matches.
        /// </summary>
        public WirelessNode getWirelessNode(string serialNumber)
        {
            WirelessNode wNode = giveWirelessNode(serialNumber);
            if (wNode == null)
            {
                wNode = lstGUINodesOutOfRange.Find(n => n.SerialNo.Equals(serialNumber));
            }
            return wNode;
        }

        /// <summary>
        /// Resets the ticked nodes to factory default: a ticked gateway (first in the list) through
        /// the gateway reset, which locks it with a new password first; devices together.
        /// </summary>
        private void menuReset_Click(object sender, EventArgs e)
        {
            Dictionary<WirelessNode, bool> dctNodes = new Dictionary<WirelessNode, bool>();
            foreach (WirelessNode wNode in lstGUINodesGateways.FindAll(n => n.bIsSelected).Concat(lstGUINodesInRange.FindAll(n => n.bIsSelected)))
            {
                dctNodes.Add(wNode, true);
            }
            if (dctNodes.Count == 0)
            {
                MessageBox.Show("Tick the nodes to reset in the communicator first.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            resetDevice(ref dctNodes);
        }

        /// <summary>
        /// Locks the ticked gateway, once its password is verified, with the new password the user
        /// sets (the password is changed first).
        /// </summary>
        private void menuLockGateway_Click(object sender, EventArgs e)
        {
            WirelessNode wNode = getTickedGatewayWithAccess();
            if (wNode == null)
            {
                return;
            }
            if (objLockGateway == null)
            {
                objLockGateway = new GatewayLock();
            }
            objLockGateway.SetNodeAndDisplayForm(wNode, false);
            if (!objLockGateway.bConfirmedToLock)
            {
                return;
            }
            if (!changePassword(wNode, objLockGateway.strPasswordEntered))
            {
                MessageBox.Show(strLockGatewayErrormessage, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else if (LockUnlockGateway(wNode, true) == 0)
            {
                LockUnLockCommonTracker.Instance.AddToLockingTracker(wNode.SerialNo, true);
            }
        }

        /// <summary>Unlocks the ticked gateway once its password is verified.</summary>
        private void menuUnlockGateway_Click(object sender, EventArgs e)
        {
            WirelessNode wNode = getTickedGatewayWithAccess();
            if (wNode != null)
            {
                LockUnlockGateway(wNode, false);
            }
        }

        /// <summary>The gateway ticked in the list, once the user is let in to it (its password); else null.</summary>
        private WirelessNode getTickedGatewayWithAccess()
        {
            WirelessNode wNode = lstGUINodesGateways.Find(n => n.bIsSelected);
            if (wNode == null)
            {
                MessageBox.Show("Tick a gateway in the communicator first.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return null;
            }
            return objPasswordManagement.AllowAccess(wNode) ? wNode : null;
        }

        /// <summary>
        /// Runs the over-the-mesh update of each device in turn: its RF image, then its SLC image
        /// when the RF step gave no error. Each device's status is written back into the list.
        /// The result is the last error, or 0.
        /// </summary>
        private int UpdateFirmware(ref List<DevicesAttributes> lstUpdateDevices, ref OverTheMeshUpdateWinformHost winHost)
        {
            int iResult = 0;
            for (int i = 0; i < lstUpdateDevices.Count; i++)
            {
                DevicesAttributes objDevice = lstUpdateDevices[i];
                WirelessNode objNode = getWirelessNode(objDevice.SerialNo);
                int iStep = 0;
                UpdateRF(ref objNode, ref objDevice, ref winHost, ref iStep);
                if (iStep == 0)
                {
                    UpdateSLC(ref objNode, ref objDevice, ref winHost, ref iStep);
                }
                lstUpdateDevices[i] = objDevice;
                device = objDevice;
                if (iStep != 0)
                {
                    iResult = iStep;
                }
            }
            return iResult;
        }

        /// <summary>
        /// Writes the signal band shown for a device back into its node: range 0 is the weakest
        /// band, 1 the middle one.
        /// </summary>
        private void changeRSSI(bool bIsBranded, string strSerialNumber, int iRange)
        {
            WirelessNode wNode = giveWirelessNode(strSerialNumber);
            if (wNode != null)
            {
                wNode.iDeviceLevelRSSI = iRange == 0 ? 80 : 70;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private static ImageList BlankImageList(IContainer container, int iCount)
        {
            ImageList imageList = new ImageList(container);
            imageList.ImageSize = new Size(16, 16);
            imageList.ColorDepth = ColorDepth.Depth32Bit;
            for (int i = 0; i < iCount; i++)
            {
                imageList.Images.Add(new Bitmap(16, 16));
            }
            return imageList;
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.panScan = new Panel();
            this.panelChildForAnyCustomWindow = new Panel();
            this.gridCommunicator = new DataGridView();
            this.btnScanOn = new Button();
            this.labelUSBConnectionStatus = new Label();
            this.lblLoading = new Label();
            // Blank placeholders: the indices used by the slices must exist in each list.
            this.imageList1 = BlankImageList(this.components, 4);
            this.imageList2 = BlankImageList(this.components, 8);
            this.imageList4 = BlankImageList(this.components, 2);
            this.imageList5 = BlankImageList(this.components, 7);
            this.imageList6 = BlankImageList(this.components, 1);
            this.backgroundWorker1 = new BackgroundWorker();
            this.backgroundWorker2 = new BackgroundWorker();
            this.backgroundWorker3 = new BackgroundWorker();
            ((ISupportInitialize)(this.gridCommunicator)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.panScan.SuspendLayout();
            this.SuspendLayout();

            // Column 1 holds the communicator (ShowHideCommunicatorWindow); a screen the load adds
            // (site survey, profile assignment) takes the free cell beside it.
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.tableLayoutPanel1.Dock = DockStyle.Fill;
            this.tableLayoutPanel1.Controls.Add(this.panScan, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";

            this.panScan.Dock = DockStyle.Left;
            this.panScan.Width = 680;
            this.panScan.Name = "panScan";
            this.panScan.Controls.Add(this.gridCommunicator);
            this.panScan.Controls.Add(this.lblLoading);
            this.panScan.Controls.Add(this.labelUSBConnectionStatus);
            this.panScan.Controls.Add(this.btnScanOn);

            this.btnScanOn.Dock = DockStyle.Top;
            this.btnScanOn.Height = 28;
            this.btnScanOn.Name = "btnScanOn";
            this.btnScanOn.Text = "Scan";
            this.btnScanOn.TextImageRelation = TextImageRelation.ImageBeforeText;
            this.btnScanOn.Click += new EventHandler(this.btnScanOn_Click);
            this.btnScanOn.Click += new EventHandler(this.chkScanOn_Click);

            this.labelUSBConnectionStatus.Dock = DockStyle.Top;
            this.labelUSBConnectionStatus.Height = 22;
            this.labelUSBConnectionStatus.Name = "labelUSBConnectionStatus";

            this.lblLoading.Dock = DockStyle.Top;
            this.lblLoading.Height = 20;
            this.lblLoading.Name = "lblLoading";
            this.lblLoading.Text = "Loading...";
            this.lblLoading.Visible = false;

            this.gridCommunicator.Dock = DockStyle.Fill;
            this.gridCommunicator.Name = "gridCommunicator";
            this.gridCommunicator.AllowUserToAddRows = false;
            this.gridCommunicator.AllowUserToDeleteRows = false;
            this.gridCommunicator.AllowUserToResizeRows = false;
            this.gridCommunicator.ReadOnly = true;
            this.gridCommunicator.RowHeadersVisible = false;
            this.gridCommunicator.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.gridCommunicator.Columns.Add(new DataGridViewImageColumn { Name = strColSelection, HeaderText = "", Width = 24 });
            this.gridCommunicator.Columns.Add(new DataGridViewImageColumn { Name = strColImageName, HeaderText = "Signal", Width = 48 });
            this.gridCommunicator.Columns.Add(new DataGridViewTextBoxColumn { Name = strColSLC, HeaderText = "SLC", Width = 50 });
            this.gridCommunicator.Columns.Add(new DataGridViewTextBoxColumn { Name = strColDeviceType, HeaderText = "Device Type", Width = 110 });
            this.gridCommunicator.Columns.Add(new DataGridViewTextBoxColumn { Name = strColDeviceStatus, HeaderText = "Status", Width = 100 });
            this.gridCommunicator.Columns.Add(new DataGridViewTextBoxColumn { Name = strColSerialNumber, HeaderText = "Serial Number", Width = 100 });
            this.gridCommunicator.Columns.Add(new DataGridViewTextBoxColumn { Name = strColConType, HeaderText = "Connection", Width = 80 });
            this.gridCommunicator.Columns.Add(new DataGridViewTextBoxColumn { Name = strColMeshID, HeaderText = "Mesh ID", Width = 80 });
            this.gridCommunicator.Columns.Add(new DataGridViewImageColumn { Name = strColMoreInfo, HeaderText = "", Width = 24 });
            this.gridCommunicator.Columns.Add(new DataGridViewTextBoxColumn { Name = strColImageID, HeaderText = "", Visible = false });
            this.gridCommunicator.CellClick += new DataGridViewCellEventHandler(this.gridCommunicator_CellClick);
            this.gridCommunicator.CellMouseEnter += new DataGridViewCellEventHandler(this.gridCommunicator_CellMouseEnter);
            this.gridCommunicator.CellMouseLeave += new DataGridViewCellEventHandler(this.gridCommunicator_CellMouseLeave);
            this.gridCommunicator.CellToolTipTextChanged += new DataGridViewCellEventHandler(this.gridCommunicator_CellToolTipTextChanged);
            this.gridCommunicator.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.gridCommunicator_ColumnHeaderMouseClick);
            this.gridCommunicator.DataError += new DataGridViewDataErrorEventHandler(this.gridCommunicator_DataError);
            this.gridCommunicator.RowPostPaint += new DataGridViewRowPostPaintEventHandler(this.gridCommunicator_RowPostPaint);
            this.gridCommunicator.RowPrePaint += new DataGridViewRowPrePaintEventHandler(this.gridCommunicator_RowPrePaint);
            this.gridCommunicator.Scroll += new ScrollEventHandler(this.gridCommunicator_Scroll);
            this.gridCommunicator.MouseDown += new MouseEventHandler(this.GridCommunicator_MouseDown);
            this.gridCommunicator.MouseMove += new MouseEventHandler(this.GridCommunicator_MouseMove);
            // The command menu opens on the list; its commands act on the nodes ticked there.
            this.gridCommunicator.ContextMenuStrip = this.extraMenuGlobal;
            this.extraMenuGlobal.Items.Add("Reset", null, new EventHandler(this.menuReset_Click));
            this.extraMenuGlobal.Items.Add("Lock Gateway", null, new EventHandler(this.menuLockGateway_Click));
            this.extraMenuGlobal.Items.Add("Unlock Gateway", null, new EventHandler(this.menuUnlockGateway_Click));

            // The topology screen's place, left of the communicator (shown for that screen only,
            // after the load: hidden, it leaves the list its width when the load caps it).
            this.panelChildForAnyCustomWindow.Dock = DockStyle.Left;
            this.panelChildForAnyCustomWindow.Width = 667;
            this.panelChildForAnyCustomWindow.Name = "panelChildForAnyCustomWindow";
            this.panelChildForAnyCustomWindow.Visible = false;

            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker2.WorkerReportsProgress = true;
            this.backgroundWorker2.WorkerSupportsCancellation = true;
            this.backgroundWorker2.DoWork += new DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker2_ProgressChanged);
            this.backgroundWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            this.backgroundWorker3.WorkerReportsProgress = true;
            this.backgroundWorker3.WorkerSupportsCancellation = true;
            this.backgroundWorker3.DoWork += new DoWorkEventHandler(this.backgroundWorker3_DoWork);
            this.backgroundWorker3.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker3_ProgressChanged);
            this.backgroundWorker3.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker3_RunWorkerCompleted);

            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1000, 600);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panelChildForAnyCustomWindow);
            this.Name = "ScanForm";
            this.Text = "Communicator";
            this.Load += new EventHandler(this.ScanForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.ScanForm_FormClosing);
            this.FormClosed += new FormClosedEventHandler(this.ScanForm_FormClosed);
            ((ISupportInitialize)(this.gridCommunicator)).EndInit();
            this.panScan.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
