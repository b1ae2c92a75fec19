using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// The firmware upgrade window's controls and state: three grids (devices, gateways, display
    /// drivers), each with the firmware file chosen for it, the hardware versions that file
    /// supports and the version it carries; the row lookups by serial number, the error texts of
    /// the update results and the grid filling from the scan form's node lists.
    /// </summary>
    public partial class uctrlFirmwareUpgrade
    {
        // Column names: the device grid's columns carry no suffix, the gateway grid's "1" and the
        // display-driver grid's "2".
        private string strColSelection = "colSelection";
        private string strcolProgress = "colProgress";
        private string strcolHardware = "colHardware";
        private string strcolAppVersion = "colAppVersion";
        private const string strcolSerial = "colSerial";
        private const string strcolAddress = "colAddress";

        private string strPending = "Pending";
        private string strNotInRange = "Not in range";
        private string stringProgessStatusGrid = "Updating...";
        private string stringProgessStatusUpdated = "Updated";
        private string strDeviceSuccess = "Firmware updated successfully.";
        private string strAtAddress = " at SLC address ";

        // The firmware file chosen for each grid (empty: none) and what that file carries.
        private string strFileNameForDeviceFirmware = string.Empty;
        private string strFileNameForGatewayRF = string.Empty;
        private string strFilenameForGatewaySLC = string.Empty;
        private string strFileNameForLCDRF = string.Empty;
        private string strFileNameForLCDSLC = string.Empty;
        private string strSoftwareVersionDevices = string.Empty;
        private string strSoftwareVersionGateway = string.Empty;
        private string strSoftwareVersionSLC = string.Empty;
        private string strSoftwareVersionLCDUI = string.Empty;
        private string strSoftwareVersionSBUS = string.Empty;
        private List<string> strHardwareVersionDevices = new List<string>();
        private List<string> strHardwareVersionGateway = new List<string>();
        private List<string> strHardwareVersionSLC = new List<string>();
        private List<string> strHardwareVersionLCDUI = new List<string>();
        private List<string> strHardwareVersionSBUS = new List<string>();

        private bool bFlagDownloadComplete = true;

        private DataGridView gridDevices;
        private DataGridView gridGateways;
        private DataGridView gridLCDUI;
        private ImageList imageList5;
        private Label lblInfo;
        private Label lblEstimation;
        private Label lblEstimateTime;
        private Label lblFileName;
        private Label lblGatewayFileName;
        private Label lblSLCFileName;
        private Label lblLCDUIRFFile;
        private Label lblLCDUISLCFle;
        private Button btnDetModFileBrowse;
        private Button btnBrowseRFGateway;
        private Button btnBrowseSLCGateway;
        private Button btnLCDUIRFBrowse;
        private Button btnLCDUISLCBrowse;
        private Button btnRefresh;
        private LinkLabel lnkDeviceClear;
        private LinkLabel lnkClearRFGateway;
        private LinkLabel lnkSLCGateway;
        private LinkLabel lnkLCDUIRF;
        private LinkLabel lnkLCDSLC;
        private CheckBox chkSelectAllDevices;
        private CheckBox chkSelectAllLCD;

        public uctrlFirmwareUpgrade()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            imageList5 = new ImageList();
            // 0 not compatible, 1 compatible, 2 selected, 3 no file loaded: blank placeholders.
            for (int i = 0; i < 4; i++)
            {
                imageList5.Images.Add(new Bitmap(16, 16));
            }
            gridDevices = NewGrid(string.Empty, new Point(12, 40));
            gridGateways = NewGrid("1", new Point(12, 220));
            gridLCDUI = NewGrid("2", new Point(12, 400));
            lblFileName = new Label { Location = new Point(12, 12), Size = new Size(300, 20) };
            lblGatewayFileName = new Label { Location = new Point(12, 192), Size = new Size(200, 20) };
            lblSLCFileName = new Label { Location = new Point(320, 192), Size = new Size(200, 20) };
            lblLCDUIRFFile = new Label { Location = new Point(12, 372), Size = new Size(200, 20) };
            lblLCDUISLCFle = new Label { Location = new Point(320, 372), Size = new Size(200, 20) };
            btnDetModFileBrowse = new Button { Text = "Browse...", Location = new Point(540, 10), Enabled = false };
            btnBrowseRFGateway = new Button { Text = "RF...", Location = new Point(540, 190), Enabled = false };
            btnBrowseSLCGateway = new Button { Text = "SLC...", Location = new Point(620, 190), Enabled = false };
            btnLCDUIRFBrowse = new Button { Text = "RF...", Location = new Point(540, 370), Enabled = false };
            btnLCDUISLCBrowse = new Button { Text = "SBUS...", Location = new Point(620, 370), Enabled = false };
            btnRefresh = new Button { Text = "Refresh", Location = new Point(620, 10) };
            lnkDeviceClear = new LinkLabel { Text = "Clear", Location = new Point(320, 12), Visible = false };
            lnkClearRFGateway = new LinkLabel { Text = "Clear", Location = new Point(215, 192), Visible = false, AutoSize = true };
            lnkSLCGateway = new LinkLabel { Text = "Clear", Location = new Point(500, 192), Visible = false, AutoSize = true };
            lnkLCDUIRF = new LinkLabel { Text = "Clear", Location = new Point(215, 372), Visible = false, AutoSize = true };
            lnkLCDSLC = new LinkLabel { Text = "Clear", Location = new Point(500, 372), Visible = false, AutoSize = true };
            chkSelectAllDevices = new CheckBox { Text = "Select all", Location = new Point(420, 12), Visible = false };
            chkSelectAllLCD = new CheckBox { Text = "Select all", Location = new Point(420, 372), Visible = false };
            lblInfo = new Label { Location = new Point(12, 580), Size = new Size(500, 20) };
            lblEstimation = new Label { Text = "Estimated time:", Location = new Point(520, 580), AutoSize = true, Visible = false };
            lblEstimateTime = new Label { Location = new Point(620, 580), AutoSize = true, Visible = false };

            lnkDeviceClear.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkDeviceClear_LinkClicked);
            lnkClearRFGateway.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkClearRFGateway_LinkClicked);
            lnkSLCGateway.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkSLCGateway_LinkClicked);
            lnkLCDUIRF.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkLCDUIRF_LinkClicked);
            lnkLCDSLC.LinkClicked += new LinkLabelLinkClickedEventHandler(lnkLCDSLC_LinkClicked);
            btnRefresh.Click += new EventHandler(btnRefresh_Click);

            Controls.AddRange(new Control[] { gridDevices, gridGateways, gridLCDUI, lblFileName, lblGatewayFileName, lblSLCFileName,
                lblLCDUIRFFile, lblLCDUISLCFle, btnDetModFileBrowse, btnBrowseRFGateway, btnBrowseSLCGateway, btnLCDUIRFBrowse,
                btnLCDUISLCBrowse, btnRefresh, lnkDeviceClear, lnkClearRFGateway, lnkSLCGateway, lnkLCDUIRF, lnkLCDSLC,
                chkSelectAllDevices, chkSelectAllLCD, lblInfo, lblEstimation, lblEstimateTime });
            ClientSize = new Size(720, 610);
            Text = "Firmware Upgrade";
        }

        private DataGridView NewGrid(string strSuffix, Point location)
        {
            DataGridView grid = new DataGridView
            {
                Location = location,
                Size = new Size(690, 145),
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                ReadOnly = true,
                RowHeadersVisible = false
            };
            grid.Columns.Add(new DataGridViewImageColumn { Name = strColSelection + strSuffix, HeaderText = "", Width = 30 });
            grid.Columns.Add(strcolSerial + strSuffix, "Serial Number");
            grid.Columns.Add(strcolAddress + strSuffix, "SLC Address");
            grid.Columns.Add(strcolHardware + strSuffix, "Hardware");
            grid.Columns.Add(strcolAppVersion + strSuffix, "Application Version");
            grid.Columns.Add(strcolProgress + strSuffix, "Progress");
            return grid;
        }

        private static int getRowIndex(DataGridView grid, string strSerialColumn, WirelessNode wNode)
        {
            for (int iRowIndex = 0; iRowIndex < grid.Rows.Count; iRowIndex++)
            {
                object value = grid[strSerialColumn, iRowIndex].Value;
                if (value != null && value.ToString().Equals(wNode.SerialNo))
                {
                    return iRowIndex;
                }
            }
            return -1;
        }

        /// <summary>The device grid's row of the node, -1 when it has none.</summary>
        private int getRowIndexDevice(WirelessNode wNode) { return getRowIndex(gridDevices, strcolSerial, wNode); }

        private int getRowIndexGateway(WirelessNode wNode) { return getRowIndex(gridGateways, strcolSerial + "1", wNode); }

        private int getRowIndexLCDUI(WirelessNode wNode) { return getRowIndex(gridLCDUI, strcolSerial + "2", wNode); }

        /// <summary>The progress-cell text of an update result (-111: the run was stopped).</summary>
        private string getErrorCode(int iResult)
        {
            return iResult == -111 ? "Cancelled" : "Error (" + iResult + ")";
        }

        /// <summary>
        /// Whether the node can take the loaded file: its boot loader version (RF for device, gateway
        /// RF and display RF files, kinds 1, 2 and 4; SLC for gateway SLC and display SBUS files,
        /// kinds 3 and 5) must be known, as the shared-key step of the update picks its key by it.
        /// bShowInfo tells the user when it is not.
        /// </summary>
        private bool bIsSK_FH_Supported(WirelessNode wNode, bool bShowInfo, int iFileKind)
        {
            string strBootloader = (iFileKind == 3 || iFileKind == 5) ? wNode.strSLCBootLoaderVersion : wNode.strRFBootLoaderVersion;
            Version verBootloader;
            bool bSupported = !string.IsNullOrEmpty(strBootloader) && Version.TryParse(strBootloader + ToolGlobals.strDotDelimiter + ToolGlobals.strZero, out verBootloader);
            if (!bSupported && bShowInfo)
            {
                lblInfo.Text = "The boot loader version of " + wNode.SerialNo + " is not known.";
            }
            return bSupported;
        }

        /// <summary>Whether a file is loaded and a compatible node selected for it.</summary>
        private bool isDeviceUpdatePossible()
        {
            bool bFileLoaded = strFileNameForDeviceFirmware != string.Empty || strFileNameForGatewayRF != string.Empty
                || strFilenameForGatewaySLC != string.Empty || strFileNameForLCDRF != string.Empty || strFileNameForLCDSLC != string.Empty;
            bool bNodeSelected = gatewaysSelectedForUpgrade();
            foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
            {
                bNodeSelected |= wNode.bIsCompatiable && wNode.bIsFirmwareSelected;
            }
            return bFileLoaded && bNodeSelected;
        }

        /// <summary>
        /// Fills the three grids from the scan form's gateways and in-range nodes (display drivers
        /// in their own grid), marks the out-of-range ones and the compatibility with the loaded
        /// files. bKeepProgress keeps the progress texts of rows already shown.
        /// </summary>
        private void fillDevicesDisplay(bool bKeepProgress)
        {
            Dictionary<string, object> dicProgress = new Dictionary<string, object>();
            foreach (DataGridView grid in new[] { gridDevices, gridGateways, gridLCDUI })
            {
                string strSuffix = grid == gridDevices ? string.Empty : (grid == gridGateways ? "1" : "2");
                if (bKeepProgress)
                {
                    foreach (DataGridViewRow row in grid.Rows)
                    {
                        dicProgress[strSuffix + row.Cells[strcolSerial + strSuffix].Value] = row.Cells[strcolProgress + strSuffix].Value;
                    }
                }
                grid.Rows.Clear();
            }
            foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesGateways)
            {
                AddRow(gridGateways, "1", wNode, "RF - " + wNode.strSoftwareVersion + Environment.NewLine + "SLC - " + wNode.strSLCFirmwareVersion, dicProgress);
            }
            foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
            {
                if (wNode.Type == NodeType.WDM)
                {
                    AddRow(gridLCDUI, "2", wNode, "RF - " + wNode.strSoftwareVersion + Environment.NewLine + "SLC - " + wNode.strSLCFirmwareVersion, dicProgress);
                }
                else
                {
                    AddRow(gridDevices, string.Empty, wNode, wNode.strSoftwareVersion, dicProgress);
                }
            }
            fillListWhileRefresh(true, true, true);
            setOutOfRangeinGrid();
            setBrowseButton();
        }

        private void AddRow(DataGridView grid, string strSuffix, WirelessNode wNode, string strAppVersion, Dictionary<string, object> dicProgress)
        {
            object progress;
            dicProgress.TryGetValue(strSuffix + wNode.SerialNo, out progress);
            int iRow = grid.Rows.Add();
            grid[strColSelection + strSuffix, iRow].Value = imageList5.Images[3];
            grid[strcolSerial + strSuffix, iRow].Value = wNode.SerialNo;
            grid[strcolAddress + strSuffix, iRow].Value = wNode.iSLCAddress;
            grid[strcolHardware + strSuffix, iRow].Value = string.IsNullOrEmpty(wNode.strHardwareVersion) ? "NA" : wNode.strHardwareVersion;
            grid[strcolAppVersion + strSuffix, iRow].Value = strAppVersion;
            grid[strcolProgress + strSuffix, iRow].Value = progress;
        }
    }
}
