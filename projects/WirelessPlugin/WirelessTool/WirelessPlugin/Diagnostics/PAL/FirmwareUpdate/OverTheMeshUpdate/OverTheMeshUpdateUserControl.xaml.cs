/*
 * Drives a WPF panel that turns the scan form's gateway list and the topology table into
 * MeshDetails rows, lets the user pick a service pack and a mesh, and gives each device RF and SLC
 * firmware statuses. A refresh rebuilds MeshesInRange; selecting a mesh locks its gateway and runs
 * the analysis command; CheckForFirmwareUpdates picks files, compares versions and checks
 * compatibility per device. The chosen pack and the current device's firmware files sit in shared
 * fields read by each later step. Scan-form flags block input during an update, and a chosen zip
 * is extracted, checked and copied in as a new pack.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.IO;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Application = System.Windows.Forms.Application;
using Honeywell.WirelessTool.WirelessPlugin.Common;
using Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip;
using System.Xml;
using Microsoft.Win32;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate
{
    /// <summary>
    /// Interaction logic for OverTheMeshUpdateUserControl.xaml
    /// </summary>
    public partial class OverTheMeshUpdateUserControl : UserControl, IDisposable
    {
        #region "Variable Declarations"

        /// <summary>
        /// Status icon paths relative to the application folder. Each refresh combines them with
        /// that folder into the public uri fields, which later steps turn into BitmapImage objects
        /// for the RF and SLC status columns.
        /// </summary>
        public string ProgressGIF = "Images/NAImages/YellowImages_Photo.png";
        public string ErrorStatus = "Images/NAImages/YellowImages_Photo_big.png";
        public string ReadyStatus = "Images/NAImages/YellowImages_Photo_Heat_big.png";
        public string CancelStatus = "Images/NAImages/YellowImages_Photo_Heat.png";

        /// <summary>
        /// Toolbar and row icon paths, resolved at each refresh into the private uri fields. Each
        /// Image's Loaded handler below builds its bitmap from the matching URI.
        /// </summary>
        private const string DOWNARROWICON = "Images/NAImages/YellowImages_Pull.png";
        private const string RIGHTARROWICON = "Images/NAImages/YellowImages_Pull_big.png";
        private const string REFRESHICON = "Images/NAImages/YellowImages_Relay_big.png";
        private const string DEVICEINFOICON = "Images/NAImages/YellowImages_Pull_small.png";
        private const string UPGRADEICON = "Images/NAImages/YellowImages_Gateway_big.png";
        private const string DOWNGRADEICON = "Images/NAImages/YellowImages_Gateway_Small.png";

        /// <summary>
        /// Key and label of the extra combo entry. SelectionChanged compares the SelectedValue text
        /// with this string to start an import instead of choosing a pack.
        /// </summary>
        private const string CHOOSEFILE = "Choose File";

        /// <summary>
        /// Hardware version text compared exactly against DevicesAttributes.HardwareVersion in
        /// AssignDeviceType. The "1.0" value also sets the lower bound for IsDeviceTypeSupported
        /// and for the hardware check in SelectedMeshMUAnalysis.
        /// </summary>
        private const string devHwVersion04 = "0.4";
        private const string devHwVersion10 = "1.0";
        private const string devHwVersion11 = "1.1";

        /// <summary>
        /// Title used by the message boxes in this control, except the in-progress notice in
        /// radbtnSelectMesh_Checked, which passes its title as a literal.
        /// </summary>
        private string strToolsName = "SWIFT Tools";
        /// <summary>
        /// Index of the chosen pack in the combo box, -1 while none is chosen.
        /// radbtnSelectMesh_Checked refuses mesh selection at -1, and a cancelled import writes
        /// this value back to the combo box to restore the previous choice.
        /// </summary>
        public int firmwareVersionFileSelectedIndex = -1;
        /// <summary>
        /// Shown when no pack is chosen, when an import fails or is rejected, and when a zip cannot
        /// be read as a pack.
        /// </summary>
        string invalidSPErrMessage = "Please select a valid service pack file";
        string gatewayOutOfRangeErrMessage = "Verify the gateway is in range and try again.";
        string strDisplayDriverTooltip = "This device is not eligible for over the mesh update";
        string strMeshUpateInProgress = "A mesh update is in progress. Please try after sometime.";

        /// <summary>
        /// Application folder, set at the start of each refresh and used to resolve the icon paths.
        /// </summary>
        string path = null;
        private Uri uriDownArrowIcon;
        private Uri uriRightArrowIcon;
        private Uri uriRefreshIcon;
        private Uri uriDeviceInfoIcon;
        private Uri uriUpgradeIcon;
        private Uri uriDowngradeIcon;

        /// <summary>
        /// Absolute status icon URIs, rebuilt on every refresh from the application folder and the
        /// relative paths above.
        /// </summary>
        public Uri uriProgressGIFIcon;
        public Uri uriErrorStatusIcon;        
        public Uri uriReadyStatusIcon;
        public Uri uriCancelStatusIcon;

        /// <summary>
        /// Rows bound to lstVwGatewaysInRange, one per gateway serial. Each refresh replaces the
        /// whole collection, so a MeshDetails reference or index taken before a refresh points into
        /// the discarded collection afterwards.
        /// </summary>
        public ObservableCollection<MeshDetails> MeshesInRange { get; set; }

        /// <summary>
        /// Grid rows clicked so far; grdGatewaysInRange_MouseDown clears their Tag values, and each
        /// refresh starts a new empty list. isGridTagNullOrEmpty records whether the last click
        /// left a tag set.
        /// </summary>
        private List<Grid> lstGrid = null;
        private List<RadioButton> lstRadBtn = null;
        private bool isGridTagNullOrEmpty = false;
        private string gridTag = null;

        /// <summary>
        /// Static, so the value is shared by every instance of this control. The mesh selected last
        /// is stored here by the radio button and list handlers.
        /// </summary>
        public static object lstVwGatewaysInRangeSelectedItem { get; set; }
        /// <summary>
        /// Selected combo key, which is the pack Name. SelectServicePack matches packs on it, and
        /// GetSelectedFirmwareFile uses its text as the folder part of
        /// selectedFirmwareItemFileName.
        /// </summary>
        public static object firmwareVersionFileSelectedItem { get; set; }
        public string selectedFirmwareItemFileName { get; set; }

        /// <summary>
        /// Maps each listed pack Name to its display label, plus the Choose File entry, and is
        /// rebuilt from disk whenever the combo box load handler runs. Add throws on a repeated
        /// Name, and inside the reading loop that stops the listing of later packs.
        /// </summary>
        Dictionary<object, object> dictFirmwareVersionsFiles = null;

        /// <summary>
        /// Pack picked by SelectServicePack, or null when no listed pack has the selected Name.
        /// CheckForFirmwareUpdates re-checks Pending devices only while this is set, except while
        /// an update is running.
        /// </summary>
        ServicePack servicePack = null;
        /// <summary>
        /// Firmware files for the device being checked. AssignFirmwareUpdateFiles overwrites them
        /// for each device in turn, and CompareFirmwareVersions and CheckDevicesCompatibility read
        /// them straight after, so they describe only the most recently processed device.
        /// </summary>
        public FirmwareFile rfFirmwareFile = null;
        public FirmwareFile slcFirmwareFile = null;
        public FirmwareFile rfBootloaderFirmwareFile = null;
        public FirmwareFile rfBootloaderFor3To4FirmwareFile = null;
        public FirmwareFile rfBootloaderFor4To3FirmwareFile = null;
        public FirmwareFile slcBootloaderFirmwareFile = null;

        /// <summary>
        /// Packs available for matching: the signature-checked list after the combo box loads, or
        /// an unfiltered list right after an import until the next load.
        /// </summary>
        internal IList<ServicePack> servicePacks = null;
        /// <summary>
        /// Result of the last LockGateway call made while analysing a mesh.
        /// </summary>
        bool isGatewayLockSuccess = false;
        private const string strLockGatewayErrormessage = "Lock command failed. Verify the gateway is in range and try again.";
        private const string strLockGatewaymessage = "Selected gateway successfully locked.";
        private const string strUnLockGatewaymessage = "Selected gateway successfully unlocked.";
        private const string strUnLockGatewayErrormessage = "Unlock command failed. Verify the gateway is in range and try again.";
        private const string strGatewayLockNotifyMmessage = "You must create a password to access the Gateway through the SWIFT tool";
        /// <summary>
        /// Session ID read from row 0 of the topology table during refresh. A mesh is treated as
        /// this tool's own update only when the gateway reports the same value.
        /// </summary>
        public string MUSessionID;

        private const string strGatewayRebootAfterFirmwareUpdateSuccess = "The selected gateway has been rebooted. Please refresh the screen.";
        private const string strGatewayRebootAfterFirmwareUpdateFailure = "The selected gateway has been rebooted. Please retry the mesh update process.";

        public bool bCancelAllowed { get; set; }
        public WirelessNode node { get; set; }
        public GatewayLock objLockGateway = null;
        public bool bMeshInProgress = false;
        public ServicePack MUUpdatingServicePack = null;
        /// <summary>
        /// Once this is true, radbtnSelectMesh_Checked reverts every later check without showing
        /// the message again.
        /// </summary>
        public bool IsMeshUpdateInProgressPopUpAlreadyShown = false;
        /// <summary>
        /// Chooses the loading text in LoadingFormDisplay. It is false while the gateway is being
        /// locked, which gives the short text, and true just before the analysis command, which
        /// gives the analysing text.
        /// </summary>
        bool MeshUpgradeMessageVisible = false;
        /// <summary>
        /// Display label of the pack our own running update is applying, copied from the topology
        /// table. The refresh writes it only when it finds a valid session and never clears it. A
        /// non-empty value makes the combo box load preselect and disable the pack list.
        /// </summary>
        public string sMU_Updating_Version = "";
        /// <summary>
        /// Most recent loading form; LoadingFormDisplay(false) closes this instance only.
        /// </summary>
        private LoadingStatusDisplayForm objLoadingStatusDisplayForm;
        #endregion "Variable Declarations"

        #region User Control specific events

        /// <summary>
        /// Constructor
        /// </summary>
        public OverTheMeshUpdateUserControl()
        {
            // Controls exist only after InitializeComponent, and the refresh reads
            // lstVwGatewaysInRange, so the handler is attached after it.
            InitializeComponent();
            // The refresh runs on every Loaded event for this control, without the reboot flags,
            // so no reboot message appears from this path.
            this.Loaded += (s, e) => { RefreshOverTheMeshUpdateUserControlUI(); };
        }

        /// <summary>
        /// To refresh OverTheMeshUpdateUserControl UI
        /// </summary>
        public void RefreshOverTheMeshUpdateUserControlUI(bool bIsGatewayRebootAfterFirmwareUpdateSuccess = false, bool bIsGatewayRebootAfterFirmwareUpdateFailure = false)
        {
            // Any exception ends the rebuild at that point and is swallowed by the empty catch.
            try
            {
                // When both reboot flags are set, only the success message is shown.
                if (bIsGatewayRebootAfterFirmwareUpdateSuccess)
                {
                    MessageBox.Show(strGatewayRebootAfterFirmwareUpdateSuccess, strToolsName, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                }
                else if (bIsGatewayRebootAfterFirmwareUpdateFailure)
                {
                    MessageBox.Show(strGatewayRebootAfterFirmwareUpdateFailure, strToolsName, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                }
                // Icons are looked up beside the WPF resource assembly, not in the current working
                // directory.
                path = Path.GetDirectoryName(System.Windows.Application.ResourceAssembly.Location);

                // Each path becomes an absolute file URI, so the icons load from files on disk
                // rather than from packed resources.
                uriDownArrowIcon = new Uri(Path.Combine(path, DOWNARROWICON), UriKind.Absolute);
                uriRightArrowIcon = new Uri(Path.Combine(path, RIGHTARROWICON), UriKind.Absolute);
                uriRefreshIcon = new Uri(Path.Combine(path, REFRESHICON), UriKind.Absolute);
                uriDeviceInfoIcon = new Uri(Path.Combine(path, DEVICEINFOICON), UriKind.Absolute);
                uriUpgradeIcon = new Uri(Path.Combine(path, UPGRADEICON), UriKind.Absolute);
                uriDowngradeIcon = new Uri(Path.Combine(path, DOWNGRADEICON), UriKind.Absolute);

                uriProgressGIFIcon = new Uri(Path.Combine(path, ProgressGIF), UriKind.Absolute);
                uriCancelStatusIcon = new Uri(Path.Combine(path, CancelStatus), UriKind.Absolute);
                uriErrorStatusIcon = new Uri(Path.Combine(path, ErrorStatus), UriKind.Absolute);
                uriReadyStatusIcon = new Uri(Path.Combine(path, ReadyStatus), UriKind.Absolute);

                // Row and radio lists restart empty, so rows remembered from the previous build
                // are no longer cleared on click.
                lstGrid = new List<Grid>();
                lstRadBtn = new List<RadioButton>();

                string strSoftVersion = null;

                // A new collection drops every status, analysis result and selection flag held on
                // the old MeshDetails objects. The selection survives only through
                // WirelessNode.isDeviceSelected, which RetainDeviceSelection reads after this
                // method.
                MeshesInRange = new ObservableCollection<MeshDetails>();
                MeshDetails meshDetails = new MeshDetails();

                // Both flags are lowered before the loop and raised again only when a Meshed
                // gateway is found, so they describe this rebuild and not an earlier one.
                WirelessPlugin.objScanForm.bIsMeshUpdateInProgress = false;
                WirelessPlugin.objScanForm.bIsMUSessionValid = false;
                WirelessPlugin.objScanForm.scanOffON(false);
                int iNumberOfGateways = WirelessPlugin.objScanForm.lstGUINodesGateways.Count;
                // The topology entity is read first, then the device entities are listed, then
                // their values are loaded into a table. dtNetworkTopology is read later by the
                // Meshed branch and by IsSerialNumberMatching.
                if (WirelessPlugin.objDiagnosticPlugin != null)
                {
                    WirelessPlugin.objDiagnosticPlugin.ReadNetworkTopologyEntity();
                    WirelessPlugin.objDiagnosticPlugin.ListAllDeviceEntities();
                    WirelessPlugin.objDiagnosticPlugin.ReadEntitiesValuesIntoDatatable();
                }
                // The count is read on each pass, so the loop follows the live gateway list.
                for (int iGatewayIndex = 0; iGatewayIndex < WirelessPlugin.objScanForm.lstGUINodesGateways.Count; iGatewayIndex++)
                {
                    List<DevicesAttributes> objDevices = new List<DevicesAttributes>();
                    WirelessNode wirelessNode = WirelessPlugin.objScanForm.lstGUINodesGateways[iGatewayIndex];
                    // Meshed gateways are accepted even with no device count. The trailing "||
                    // wirelessNode.State" term dereferences wirelessNode outside the null check,
                    // so a null entry throws and ends the whole refresh through the empty catch.
                    if ((wirelessNode != null && wirelessNode.gateOnlyAttributes != null && wirelessNode.gateOnlyAttributes.iNumberOfDevices > 0 && wirelessNode.State != NodeState.GatewayBootMode && wirelessNode.State != NodeState.OrphanGateway) || wirelessNode.State == NodeState.Meshed)
                    {
                        #region "Is Mesh Object Present ?"

                        // Looks up an existing mesh entry for this gateway's serial number.
                        // IndexOf on a null FirstOrDefault result returns -1, which sends control
                        // to the add-new-mesh branch.
                        int iMeshindex = MeshesInRange.IndexOf(MeshesInRange.Where(x => x.GatewaySerialNo == wirelessNode.SerialNo.ToString()).FirstOrDefault());

                        // MeshesInRange starts empty and each new mesh is keyed by its gateway
                        // serial, so this update branch is reached only when an earlier entry in
                        // the gateway list has the same serial.
                        if (iMeshindex >= 0)
                        {
                            // Mesh ID and gateway SLC address are overwritten by the later gateway
                            // that has the same serial.
                            MeshesInRange[iMeshindex].MeshID = wirelessNode.strMeshID;
                            MeshesInRange[iMeshindex].GatewaySLC = wirelessNode.iSLCAddress.ToString();
                            // Version parsing throws on "NA" or empty strings. Here the throw
                            // lands in the outer empty catch, leaving the meshes after this one
                            // unbuilt, though scanning is still turned back on in finally.
                            Version appVersion = new Version(wirelessNode.strSoftwareVersion);

                            // Gateway firmware at or above the global threshold is eligible.
                            // InProgressState shows ForcedHeartbeat and any other state shows
                            // ReadyForAnalysis; lower versions are Ineligible.
                            if (appVersion.CompareTo(ToolGlobals.GatewayVersionForOverTheMeshUpdate) >= 0)
                            {
                                if (wirelessNode.State == NodeState.InProgressState)
                                {
                                    MeshesInRange[iMeshindex].Status = MeshOverallStatus.ForcedHeartbeat;
                                }
                                else
                                {
                                    MeshesInRange[iMeshindex].Status = MeshOverallStatus.ReadyForAnalysis;
                                }
                            }
                            else
                            {
                                MeshesInRange[iMeshindex].Status = MeshOverallStatus.Ineligible;
                            }

                            MeshesInRange[iMeshindex].DevicesCount = (wirelessNode.gateOnlyAttributes.iNumberOfDevices).ToString();
                            //Adding Gateway as a device in the same mesh as it belongs to
                            MeshesInRange[iMeshindex].GatewaySerialNo = wirelessNode.SerialNo;

                            #region "Is Device Already Added for respective Mesh? If yes, update / else add"

                            // Finds the gateway's own row in the mesh by serial; the index is -1
                            // when the row is absent.
                            int iDevIndex = MeshesInRange[iMeshindex].DevicesInRange.IndexOf(MeshesInRange[iMeshindex].DevicesInRange.Where(dev => dev.SerialNo == wirelessNode.SerialNo.ToString()).FirstOrDefault());
                            // When IndexOf returns -1 the device is new and is appended. Any other
                            // index means the same serial is already listed, so its fields are
                            // overwritten in place and no duplicate row is created.
                            switch (iDevIndex)
                            {
                                default:
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].meshSLCAddress = wirelessNode.iSLCAddress;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].SerialNo = wirelessNode.SerialNo;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].type = wirelessNode.Type;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].RFFirmwareVersion = wirelessNode.strSoftwareVersion;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].SLCFirmwareVersion = wirelessNode.strSLCFirmwareVersion;
                                    // A missing mesh ID is shown as NA on the device row.
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].MeshID = wirelessNode.strMeshID == null ? "NA" : wirelessNode.strMeshID;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].RFStatus = DeviceStatus.NotAvailable;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].SLCStatus = DeviceStatus.NotAvailable;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].HardwareVersion = wirelessNode.strHardwareVersion;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].IsSelected = wirelessNode.isDeviceSelected;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].BrandType = wirelessNode.FirePanelBrand;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].RFBootloaderVersion = wirelessNode.strRFBootLoaderVersion;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].SLCBootloaderVersion = wirelessNode.strSLCBootLoaderVersion;
                                    // IsLocked reads false when the gateway attributes are
                                    // missing.
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].IsLocked = wirelessNode.gateOnlyAttributes != null && wirelessNode.gateOnlyAttributes.bIsLocked;
                                   
                                    // Statuses drop back to NotAvailable and icons are cleared, so
                                    // results from before the refresh do not show until a new
                                    // analysis sets them.
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].RFImageIconPath = null;
                                    MeshesInRange[iMeshindex].DevicesInRange[iDevIndex].SLCImageIconPath = null;
                                    break;

                                case -1:
                                    // The gateway is added as a device of its own mesh, with the
                                    // same fields as the update branch above.
                                    MeshesInRange[iMeshindex].DevicesInRange.Add(new DevicesAttributes()
                                    {
                                        meshSLCAddress = wirelessNode.iSLCAddress,
                                        SerialNo = wirelessNode.SerialNo,
                                        BrandType = wirelessNode.FirePanelBrand,
                                        type = wirelessNode.Type,
                                        RFFirmwareVersion = wirelessNode.strSoftwareVersion,
                                        SLCFirmwareVersion = wirelessNode.strSLCFirmwareVersion,
                                        MeshID = wirelessNode.strMeshID == null ? "NA" : wirelessNode.strMeshID,
                                        HardwareVersion = wirelessNode.strHardwareVersion,
                                        IsSelected = wirelessNode.isDeviceSelected,
                                        RFBootloaderVersion = wirelessNode.strRFBootLoaderVersion,
                                        SLCBootloaderVersion = wirelessNode.strSLCBootLoaderVersion,
                                        IsLocked = wirelessNode.gateOnlyAttributes != null && wirelessNode.gateOnlyAttributes.bIsLocked,

                                    RFStatus = DeviceStatus.NotAvailable,
                                        RFImageIconPath = null,
                                        SLCStatus = DeviceStatus.NotAvailable,
                                        SLCImageIconPath = null
                                    });
                                    break;
                            }

                            #endregion "Is Device Already Added for respective Mesh? If yes, update / else add"
                        }

                        #endregion "Is Mesh Object Present ?"
                        else
                        {
                            #region "Is Mesh Object Present ?"

                            //Adding Mesh
                            meshDetails = new MeshDetails();
                            // A null mesh ID is stored unchanged on the mesh, unlike the device
                            // rows, which show NA.
                            meshDetails.MeshID = wirelessNode.strMeshID;
                            meshDetails.GatewaySLC = wirelessNode.iSLCAddress.ToString();
                            // Only real version text is parsed. Empty text or NA falls through to
                            // the boot mode check, and when the gateway is not in boot mode
                            // either, Status is not assigned here.
                            if (!String.IsNullOrEmpty(wirelessNode.strSoftwareVersion) && wirelessNode.strSoftwareVersion != "NA")
                            {
                                Version appVersion = new Version(wirelessNode.strSoftwareVersion);

                                // A Meshed gateway shows Selected rather than ReadyForAnalysis.
                                if (appVersion.CompareTo(ToolGlobals.GatewayVersionForOverTheMeshUpdate) >= 0)
                                {
                                    if (wirelessNode.State == NodeState.InProgressState)
                                    {
                                        meshDetails.Status = MeshOverallStatus.ForcedHeartbeat;
                                    }
                                    else if (wirelessNode.State == NodeState.Meshed)
                                    {
                                        meshDetails.Status = MeshOverallStatus.Selected;
                                    }
                                    else
                                    {
                                        meshDetails.Status = MeshOverallStatus.ReadyForAnalysis;
                                    }
                                }
                                else
                                {
                                    meshDetails.Status = MeshOverallStatus.Ineligible;
                                }
                            }
                            else if (wirelessNode.State == NodeState.GatewayBootMode)
                            {
                                // The bootloader version is stored as a single number, so ".0" is
                                // appended to make it parseable by Version. For example "3"
                                // becomes "3.0", which compares equal to a 3.0 threshold.
                                Version appVersion = new Version(wirelessNode.strRFBootLoaderVersion + ".0");

                                if (appVersion.CompareTo(ToolGlobals.GatewayVersionForOverTheMeshUpdate) >= 0)
                                {
                                    meshDetails.Status = MeshOverallStatus.ForcedHeartbeat;
                                }
                                else
                                {
                                    meshDetails.Status = MeshOverallStatus.ReadyForAnalysis;
                                }
                            }
                            // GatewaySerialNo is the key every later lookup uses to tie this mesh
                            // back to its scan-list gateway.
                            meshDetails.GatewaySerialNo = wirelessNode.SerialNo;
                            meshDetails.DevicesInRange = new ObservableCollection<DevicesAttributes>();

                            // Meshed gateways take their device rows from the topology table, and
                            // other gateways with devices take them from the gateway's own lists.
                            // A gateway that fits neither case keeps an empty device list.
                            if (wirelessNode.State == NodeState.Meshed)
                            {
                                // A gateway in the Meshed state means a mesh update is already
                                // running. Raising this flag makes the click, key and selection
                                // handlers ignore input until the next refresh clears it.
                                WirelessPlugin.objScanForm.bIsMeshUpdateInProgress = true;

                                #region "Fetch Mesh Details from Network topoogy"
                                // Without a loaded topology table, the mesh is added with no
                                // devices and the session is left invalid.
                                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null)
                                {
                                    if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count > 0)
                                    {
                                        // Row 0 of the topology table is taken as the gateway row.
                                        // Column 42 is read as its session ID and column 43 as the
                                        // service pack version being applied.
                                        MUSessionID = Convert.ToString(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[0][42]);
                                        wirelessNode = WirelessPlugin.objScanForm.lstGUINodesGateways[iGatewayIndex];
                                        // The mesh is only treated as our own session when the
                                        // gateway reports the same non-empty session ID as the
                                        // topology table. Otherwise the update belongs to another
                                        // tool instance.
                                        if (!String.IsNullOrEmpty(wirelessNode.MUSessionID) && MUSessionID == wirelessNode.MUSessionID)
                                        {
                                            // DevicesCount, set just below, counts every row
                                            // except row 0, while the loop adds all rows including
                                            // row 0. A table of 5 rows therefore gives 5 device
                                            // rows and a count of 4.
                                            WirelessPlugin.objScanForm.bIsMUSessionValid = true;

                                            //Add Mesh in the Range
                                            meshDetails.DevicesCount = Convert.ToString(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count - 1);
                                            sMU_Updating_Version = Convert.ToString(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[0][43]);


                                            //Adding Devices in Mesh Range
                                            for (int iMUIndex = 0; iMUIndex < WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count; iMUIndex++)
                                            {
                                                meshDetails.DevicesInRange.Add(new DevicesAttributes()
                                                {
                                                    meshSLCAddress = Convert.ToInt32(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[iMUIndex][2].ToString()),
                                                    SerialNo = Convert.ToString(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[iMUIndex][1]),
                                                    type = (NodeType)Enum.Parse(typeof(NodeType), WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[iMUIndex][3].ToString()),
                                                    RFFirmwareVersion = Convert.ToString(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[iMUIndex][44]),
                                                    SLCFirmwareVersion = Convert.ToString(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[iMUIndex][45]),
                                                    HardwareVersion = UtilitySupport.getVersionInString(Convert.ToInt32(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[iMUIndex][41]), false),
                                                    SlotNum = Convert.ToInt32(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[iMUIndex][0]),
                                                    MeshID = meshDetails.MeshID,
                                                    IsSelected = wirelessNode.isDeviceSelected,
                                                    RFStatus = DeviceStatus.NotAvailable,
                                                    SLCStatus = DeviceStatus.NotAvailable,
                                                });
                                            }
                                        }
                                        //Covers the scenario where mesh update in progress on another system(other than the system appname associated with) and we are scanning from the system on active mesh update useris taking place
                                        else
                                        {
                                            // The device list stays empty and DevicesCount is not
                                            // set, so this mesh shows no devices.
                                            WirelessPlugin.objScanForm.bIsMUSessionValid = false;
                                            //to ensure we do not select the gateway which is undergoing mesh update
                                            wirelessNode.isDeviceSelected = false;
                                            // RetainDeviceSelection skips meshes whose scan-list
                                            // gateway is unselected, so this gateway is not
                                            // restored after a rebuild.
                                            meshDetails.SelectedGateway = false;
                                        }

                                    }
                                }
                                #endregion "Fetch Mesh Details from Network topoogy"
                            }
                            else if (wirelessNode.gateOnlyAttributes != null && wirelessNode.gateOnlyAttributes.iNumberOfDevices > 0)
                            {
                                // The gateway comes first as its own device row, then one row
                                // follows per device it reports.
                                meshDetails.DevicesInRange.Add(new DevicesAttributes()
                                {
                                    meshSLCAddress = wirelessNode.iSLCAddress,
                                    SerialNo = wirelessNode.SerialNo,
                                    BrandType = wirelessNode.FirePanelBrand,
                                    type = wirelessNode.Type,
                                    RFFirmwareVersion = wirelessNode.strSoftwareVersion,
                                    SLCFirmwareVersion = wirelessNode.strSLCFirmwareVersion,
                                    MeshID = wirelessNode.strMeshID == null ? "NA" : wirelessNode.strMeshID,
                                    HardwareVersion = wirelessNode.strHardwareVersion,
                                    IsSelected = wirelessNode.isDeviceSelected,
                                    RFBootloaderVersion = wirelessNode.strRFBootLoaderVersion,
                                    SLCBootloaderVersion = wirelessNode.strSLCBootLoaderVersion,
                                    IsLocked = wirelessNode.gateOnlyAttributes != null && wirelessNode.gateOnlyAttributes.bIsLocked,

                                    RFStatus = DeviceStatus.NotAvailable,
                                    RFImageIconPath = null,
                                    SLCStatus = DeviceStatus.NotAvailable,
                                    SLCImageIconPath = null
                                });

                                // lstSerialNumbers, lstNodeTypes and lstMeshSLCAddress are indexed
                                // in parallel up to iNumberOfDevices. Each list must hold at least
                                // that many entries or the refresh aborts.
                                for (int devCount = 0; devCount < wirelessNode.gateOnlyAttributes.iNumberOfDevices; devCount++)
                                {
                                    // Defaults used when the serial is not found in the topology
                                    // table.
                                    NodeType ndType = NodeType.NONE;
                                    strSoftVersion = "";
                                    // The topology lookup supplies a fallback type and software
                                    // version. A non-zero node type reported by the gateway takes
                                    // precedence over the looked-up type.
                                    bool isAvailable = IsSerialNumberMatching(wirelessNode.gateOnlyAttributes.lstSerialNumbers[devCount], ref ndType, ref strSoftVersion);
                                    if (wirelessNode.gateOnlyAttributes.lstNodeTypes[devCount] != 0)
                                    {
                                        ndType = wirelessNode.gateOnlyAttributes.lstNodeTypes[devCount];
                                    }

                                    // Hardware version, bootloader versions and selection are
                                    // copied from the gateway, not read per device, and IsLocked
                                    // is not set for these rows.
                                    meshDetails.DevicesInRange.Add(new DevicesAttributes()
                                    {
                                        meshSLCAddress = wirelessNode.gateOnlyAttributes.lstMeshSLCAddress[devCount],
                                        SerialNo = Convert.ToString(wirelessNode.gateOnlyAttributes.lstSerialNumbers[devCount]),
                                        type = ndType,
                                        BrandType = wirelessNode.FirePanelBrand,
                                        RFFirmwareVersion = string.IsNullOrEmpty(strSoftVersion) ? string.Empty : strSoftVersion,

                                        MeshID = wirelessNode.strMeshID == null ? "NA" : wirelessNode.strMeshID,
                                        RFStatus = DeviceStatus.NotAvailable,
                                        SLCStatus = DeviceStatus.NotAvailable,
                                        HardwareVersion = wirelessNode.strHardwareVersion,
                                        IsSelected = wirelessNode.isDeviceSelected,
                                        RFBootloaderVersion = wirelessNode.strRFBootLoaderVersion,
                                        SLCBootloaderVersion = wirelessNode.strSLCBootLoaderVersion,

                                        RFImageIconPath = null,
                                        SLCImageIconPath = null
                                    });
                                }                                
                                // The count is the gateway's reported devices, not the number of
                                // rows. With 3 reported devices the mesh has 4 rows, the gateway
                                // included, and shows 3.
                                meshDetails.DevicesCount = (wirelessNode.gateOnlyAttributes.iNumberOfDevices).ToString();
                            }                             
                            // Every mesh is added whichever branch filled it, so a mesh with an
                            // empty device list still appears.
                            MeshesInRange.Add(meshDetails);

                            //Added this to cover the scenario where If gateway which is not in range and part of existing Mesh
                            if (wirelessNode.State == NodeState.Meshed && WirelessPlugin.objScanForm.bIsMUSessionValid)
                            {

                                #region "Select the Mesh Which was In Progress with the co-relating Gateway"

                                // Every other gateway is unselected and only the one with this
                                // serial stays selected, which makes it the mesh
                                // RetainDeviceSelection returns after the rebuild.
                                for (int index = 0; index < WirelessPlugin.objScanForm.lstGUINodesGateways.Count; index++)
                                {
                                    if (wirelessNode.SerialNo != WirelessPlugin.objScanForm.lstGUINodesGateways[index].SerialNo)
                                    {
                                        WirelessPlugin.objScanForm.lstGUINodesGateways[index].isDeviceSelected = false;
                                    }
                                    else
                                    {
                                        // Both the scan-list gateway and this mesh are marked
                                        // selected.
                                        WirelessPlugin.objScanForm.lstGUINodesGateways[index].isDeviceSelected = true;
                                        meshDetails.SelectedGateway = true;
                                    }
                                }

                                #endregion "Select the Mesh Which was In Progress with the co-relating Gateway"

                            }

                            #endregion "Is Mesh Object Present ?"

                        }
                    }
                    // The source is reassigned on every gateway iteration. Because it is the same
                    // collection instance, the list binds even if the loop body skipped some
                    // gateways.
                    lstVwGatewaysInRange.ItemsSource = MeshesInRange;
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Scanning is paused at the start of the rebuild and always resumed here, even
                // when the rebuild threw partway.
                WirelessPlugin.objScanForm.scanOffON(true);
            }
        }

        /// <summary>
        /// Returns true on the first topology row whose column 1 text equals the serial number.
        /// Ndtype is taken from column 3 and softver from column 35. Any parse error returns false
        /// and leaves the refs partly set.
        /// </summary>
        private bool IsSerialNumberMatching(uint iSerialNumber, ref NodeType Ndtype, ref string softver)
        {
            // Scans the rows in order and stops at the first match. The serial is compared as
            // decimal text, so 1234 matches a cell holding 1234 but not 01234.
            try
            {
                if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows != null)
                {
                    for (int iIndex = 0; iIndex < WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count; iIndex++)
                    {
                        // A DBNull cell passes this check, but its empty text never equals the
                        // decimal text of a serial.
                        if (WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[iIndex][1] != null)
                        {
                            if (iSerialNumber.ToString().Equals(WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[iIndex][1].ToString()))
                            {
                                // The type cell must hold a NodeType member name or number;
                                // anything else throws into the catch with Ndtype unchanged.
                                Ndtype = (NodeType)Enum.Parse(typeof(NodeType), WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[iIndex][3].ToString());
                                softver = WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[iIndex][35].ToString();
                                return true;
                            }
                        }
                    }
                }
                // No row matched, or the table is not loaded; both refs keep the values passed in.
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Rebuilds the service pack list from disk. It runs when the combo box loads, after each
        /// refresh button run and after an import. It may itself run the full refresh and analysis
        /// chain for a mesh under update.
        /// </summary>
        private void cmbBoxFirmwareVersion_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The version queries run before the service pack folder is read; their return
                // values are not kept here.
                FirmwareFileHelper.GetGatewaySLCVersions();
                FirmwareFileHelper.GetGatewayRFVersions();
                FirmwareFileHelper.GetDisplayDriverSBUSVersions();
                FirmwareFileHelper.GetDisplayDriverRFVersions();
                FirmwareFileHelper.GetDeviceSP3TVersions();


                // A fresh dictionary and an empty list are made each time. If pack reading fails,
                // the combo box still receives the Choose File entry.
                dictFirmwareVersionsFiles = new Dictionary<object, object>();
                servicePacks = new List<ServicePack>();


                #region " Read Service Pack Folder and Check for Valid Service Pack "

                {
                    try
                    {
                        // The list returned by VerifySignature replaces the field, and
                        // SelectServicePack searches only that list.
                        servicePacks = FirmwareFileHelper.GetAvailableServicePacks();

                        //Verify the SP file 
                        servicePacks = FirmwareFileHelper.VerifySignature(ref servicePacks);
                        // Only packs at or above the over-the-mesh gateway threshold are listed. A
                        // pack with an unparseable version throws and skips every later pack,
                        // because the catch wraps the whole loop.
                        foreach (ServicePack serPack in servicePacks)
                        {
                            //Filter the Service Pack Folder by SP of version 3 Only
                            Version servicePackVersion = new Version(serPack.Version);
                            if (servicePackVersion.CompareTo(ToolGlobals.GatewayVersionForOverTheMeshUpdate) >= 0)
                            {
                                // The display text is built from the pack version's fields. For
                                // example, pack version "3.1.5" shows as "Version 3.1 (SP 5)".
                                dictFirmwareVersionsFiles.Add(serPack.Name, string.Format("Version {0}.{1} (SP {2})", servicePackVersion.Major, servicePackVersion.Minor, servicePackVersion.Build));
                            }
                        }
                    }
                    catch
                    {}
                }
                #endregion

                // "Choose File" is always the last entry. The import path depends on this, since
                // it selects Items.Count - 1 after a new pack is added.
                dictFirmwareVersionsFiles.Add(CHOOSEFILE, CHOOSEFILE);

                // Items are KeyValuePair entries, so SelectedValue yields the pack Name and the
                // combo box shows the label.
                cmbBoxFirmwareVersion.ItemsSource = dictFirmwareVersionsFiles;
                cmbBoxFirmwareVersion.SelectedValuePath = "Key";
                cmbBoxFirmwareVersion.DisplayMemberPath = "Value";

                #region "Select the SP file Based on the Mesh Undergoing Mesh Update"

                // sMU_Updating_Version is filled only when the refresh found our own in-progress
                // session. In that case the matching pack is preselected and the combo box is
                // locked so the running update cannot switch packs.
                if (dictFirmwareVersionsFiles != null && !string.IsNullOrEmpty(sMU_Updating_Version))
                {
                    // The position counts dictionary values in enumeration order, which is the
                    // same sequence the bound combo box lists.
                    int iIndex = -1;
                    foreach (object val in dictFirmwareVersionsFiles.Values)
                    {
                        iIndex++;
                        // This matches against the display text ("Version x.y (SP z)"), not the
                        // key. Column 43 must therefore hold text in that same format.
                        if (val.ToString() == sMU_Updating_Version)
                        {
                            cmbBoxFirmwareVersion.SelectedIndex = iIndex;
                            // Confirms the index took before running the refresh chain.
                            if (cmbBoxFirmwareVersion.SelectedIndex == iIndex)
                            {
                                // This runs the same sequence as the refresh button: rebuild,
                                // restore the selected mesh, analyse, pick the pack, classify
                                // devices and then compare versions. The order matters because
                                // each step reads state written by the previous one.
                                RefreshOverTheMeshUpdateUserControlUI();
                                MeshDetails objMeshDetails = RetainDeviceSelection();
                                // A null GatewaySerialNo also passes this test; only an empty one
                                // is rejected.
                                if (objMeshDetails != null && objMeshDetails.GatewaySerialNo != string.Empty)
                                {
                                    SelectedMeshMUAnalysis(objMeshDetails);
                                    SelectServicePack();
                                    AssignDeviceType();
                                    CheckForFirmwareUpdates();
                                    // RetainDeviceSelection ran after the rebuild, so the mesh
                                    // belongs to the current collection and IndexOf finds it.
                                    MeshesInRange[MeshesInRange.IndexOf(objMeshDetails)].SelectedGateway = true;
                                }
                                // Local time in the current culture's format, with a trailing
                                // space.
                                txtRefreshTimeStamp.Text = DateTime.Now.ToString() + " ";
                                this.Cursor = System.Windows.Input.Cursors.Arrow;

                            }
                            // The combo box is disabled once a matching label is found, whether or
                            // not the index took.
                            cmbBoxFirmwareVersion.IsEnabled = false;
                            break;
                        }
                    }
                }

                #endregion "Select the SP file Based on the Mesh Undergoing Mesh Update"
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Toggles the clicked row's Tag between "" and "SomeValue". When the previous click left a
        /// tag set, all remembered rows are first cleared, so at most one row keeps a non-empty
        /// tag.
        /// </summary>
        private void grdGatewaysInRange_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicks do nothing while a mesh update or update commands are running.
            if (WirelessPlugin.objScanForm.bIsMeshUpdateInProgress || WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress)
            {
                return;
            }
            Grid grdSender = sender as Grid;
            if (grdSender != null)
            {
                // The template sets Tag to "", so ToString is safe for rows from this template.
                gridTag = grdSender.Tag.ToString();
                if (!lstGrid.Contains(grdSender))
                {
                    lstGrid.Add(grdSender);
                }
                // Worked example: clicking row A turns its empty tag into SomeValue and sets the
                // flag. Clicking row B then clears all rows, gives B back its own empty tag and
                // turns it into SomeValue, so A is now empty. Clicking B again clears all rows and
                // restores B to SomeValue, and the toggle then makes it empty with the flag false.
                if (isGridTagNullOrEmpty)
                {
                    foreach (var grid in lstGrid)
                    {
                        grid.Tag = "";
                    }
                    grdSender.Tag = gridTag;
                }

                if (string.IsNullOrEmpty(grdSender.Tag.ToString()))
                {
                    grdSender.Tag = "SomeValue";
                    isGridTagNullOrEmpty = true;
                }
                else
                {
                    grdSender.Tag = "";
                    isGridTagNullOrEmpty = false;
                }
            }
        }

        private void imgRightArrowIcon_Loaded(object sender, RoutedEventArgs e)
        {
            Image imgRightArrowIcon = sender as Image;
            if (imgRightArrowIcon != null)
            {
                // Uses the URI resolved by the last refresh; the other icon handlers below follow
                // the same pattern.
                imgRightArrowIcon.Source = new BitmapImage(uriRightArrowIcon);
            }
        }

        private void imgDownArrowIcon_Loaded(object sender, RoutedEventArgs e)
        {
            Image imgDownArrowIcon = sender as Image;
            if (imgDownArrowIcon != null)
            {
                imgDownArrowIcon.Source = new BitmapImage(uriDownArrowIcon);
            }
        }

        private void imgDeviceInfoIcon_Loaded(object sender, RoutedEventArgs e)
        {
            Image imgDeviceInfoIcon = sender as Image;
            if (imgDeviceInfoIcon != null)
            {
                imgDeviceInfoIcon.Source = new BitmapImage(uriDeviceInfoIcon);
            }
        }

        private void imgRefreshIcon_Loaded(object sender, RoutedEventArgs e)
        {
            Image imgRefreshIcon = sender as Image;
            if (imgRefreshIcon != null)
            {
                imgRefreshIcon.Source = new BitmapImage(uriRefreshIcon);
            }

            // The placeholder text is shown until the first refresh writes a timestamp.
            txtRefreshTimeStamp.Text = "  Last Refresh Time  ";
        }

        /// <summary>
        /// Runs when the pack choice changes. Choose File starts an import. Any other entry records
        /// the key and index, picks the pack and its device RF file, then rebuilds and analyses the
        /// selected mesh.
        /// </summary>
        private void cmbBoxFirmwareVersion_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            ComboBox cmbBoxFirmwareVer = sender as ComboBox;
            if (cmbBoxFirmwareVer != null)
            {
                // At -1 there is no value to test, so the import check is skipped and -1 is stored
                // as the chosen index below.
                if (cmbBoxFirmwareVersion.SelectedIndex != -1)
                {
                    // Picking "Choose File" starts an import instead of selecting a pack. The
                    // return skips the refresh; the import either reselects the previous index or
                    // loads the new pack itself.
                    if (cmbBoxFirmwareVersion.SelectedValue.ToString() == CHOOSEFILE)
                    {
                        try
                        {
                            // The finally block restores the arrow cursor, even on the return
                            // after an import.
                            this.Cursor = System.Windows.Input.Cursors.Wait;
                            // The import either reselects the previous entry or lists and selects
                            // the new pack, so nothing further happens in this handler.
                            LoadFirmwareVersionFiles();
                            return;
                        }
                        catch
                        {
                        }
                        finally
                        {
                            this.Cursor = System.Windows.Input.Cursors.Arrow;
                        }
                    }
                }

                // The selected key is the pack Name, which SelectServicePack matches with
                // object.Equals. Index -1 is kept as-is and marks that no pack has been chosen.
                firmwareVersionFileSelectedItem = cmbBoxFirmwareVer.SelectedValue;
                firmwareVersionFileSelectedIndex = cmbBoxFirmwareVer.SelectedIndex;
                // Must run before GetSelectedFirmwareFile, which reads the pack it picks.
                SelectServicePack();
                if (servicePack != null  && servicePack.Version != null)
                {
                    Version servicePackVersion = new Version(servicePack.Version);
                }

                GetSelectedFirmwareFile();
                // A non-Button sender passes the in-progress guard in btnRefresh_Click, so a pack
                // change always forces a full rebuild and re-analysis.
                btnRefresh_Click(sender, new RoutedEventArgs());
                // The arrow cursor is restored after the rebuild, which may have set a wait
                // cursor.
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        /// <summary>
        /// To assign device type to couple of NodeTypes in the mesh (As part of new upgrade procedure as per new mesh firmware bin type)
        /// </summary>
        public void AssignDeviceType()
        {
            // Classifies every device row in each scanned gateway's mesh into a firmware device
            // type and the RF and SLC bin types used to pick files. Gateway types are tested
            // first, then device types, then display drivers, so a type in more than one list
            // takes the first match. A type in none of them keeps its previous values.
            try
            {
                // The count is captured once; the inner check stops early if the gateway list
                // shrinks during the loop.
                for (int i = WirelessPlugin.objScanForm.lstGUINodesGateways.Count, iGatewayIndex = 0; iGatewayIndex < i; iGatewayIndex++)
                {
                    if (iGatewayIndex > (WirelessPlugin.objScanForm.lstGUINodesGateways.Count - 1))
                    {
                        break;
                    }

                    WirelessNode wirelessNode = WirelessPlugin.objScanForm.lstGUINodesGateways[iGatewayIndex];
                    // Meshes whose gateway is no longer in the scan list are not visited.
                    int iMeshindex = MeshesInRange.IndexOf(MeshesInRange.Where(x => x.GatewaySerialNo == wirelessNode.SerialNo.ToString()).FirstOrDefault());
                    if (iMeshindex >= 0)
                    {
                        foreach (var device in MeshesInRange[iMeshindex].DevicesInRange)
                        {
                            
                            // Gateway rows take the gateway RF and SLC bin types.
                            if (ToolGlobals.lstGateways.Contains(device.type))  //add all gateway NodeTypes
                            {
                                device.DeviceType = FirmwareBinDeviceType.Gateway;
                                device.RFFirmwareBinType = FirmwareBinType.GatewayRF;
                                device.SLCFirmwareBinType = FirmwareBinType.GatewaySLC;
                            }
                            else if (ToolGlobals.lstDevices.Contains(device.type))  //add all Device NodeTypes
                            {
                                device.DeviceType = FirmwareBinDeviceType.Device;
                                // Hardware "1.0" and "1.1" take SP3T RF images and "0.4" takes
                                // SP4T. Any other hardware version keeps whatever RF bin type the
                                // device already had, and SLCFirmwareBinType is never set for
                                // devices.
                                if (device.HardwareVersion == devHwVersion10 || device.HardwareVersion == devHwVersion11)
                                {
                                    device.RFFirmwareBinType = FirmwareBinType.DeviceSP3T;
                                }
                                else if (device.HardwareVersion == devHwVersion04)
                                {
                                    device.RFFirmwareBinType = FirmwareBinType.DeviceSP4T;
                                }
                            }
                            else if (ToolGlobals.lstDisplayDrivers.Contains(device.type))   //add all DisplayDriver NodeTypes
                            {
                                device.DeviceType = FirmwareBinDeviceType.DisplayDriver;
                                // Display drivers share the gateway RF bin type but use their own
                                // SBUS SLC image.
                                device.RFFirmwareBinType = FirmwareBinType.GatewayRF;
                                device.SLCFirmwareBinType = FirmwareBinType.DisplayDriverSBUS;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// To selectively enable version specific updation for gateway/device based on new device type and bin type filters
        /// </summary>
        public void CheckForFirmwareUpdates()
        {
            // For each scanned gateway's mesh, recomputes the device statuses and then the mesh's
            // overall status. It depends on AssignDeviceType having set the bin types and on
            // servicePack holding the chosen pack.
            try
            {
                for (int i = WirelessPlugin.objScanForm.lstGUINodesGateways.Count, iGatewayIndex = 0; iGatewayIndex < i; iGatewayIndex++)
                {
                    if (iGatewayIndex > (WirelessPlugin.objScanForm.lstGUINodesGateways.Count - 1))
                    {
                        break;
                    }

                    WirelessNode wirelessNode = WirelessPlugin.objScanForm.lstGUINodesGateways[iGatewayIndex];
                    // Meshes are found by gateway serial, so a mesh whose gateway left the scan
                    // list keeps its old statuses.
                    int iMeshindex = MeshesInRange.IndexOf(MeshesInRange.Where(x => x.GatewaySerialNo == wirelessNode.SerialNo.ToString()).FirstOrDefault());
                    if (iMeshindex >= 0)
                    {
                        foreach (var device in MeshesInRange[iMeshindex].DevicesInRange)
                        {
                            // Only devices marked Pending by the analysis are re-checked, unless
                            // an update is running, in which case every device is re-checked. The
                            // order is files, then versions, then compatibility; each step reads
                            // statuses written by the one before.
                            if ((device.type != NodeType.UNKNOWN && servicePack != null && device.RFStatus == DeviceStatus.Pending) || WirelessPlugin.objScanForm.bIsMeshUpdateInProgress)
                            {
                                // Statuses and icons are reset so the three steps below start from
                                // NotAvailable.
                                device.RFStatus = DeviceStatus.NotAvailable;
                                device.RFImageIconPath = null;
                                device.SLCStatus = DeviceStatus.NotAvailable;
                                device.SLCImageIconPath = null;

                                // These three calls must keep this order. The file step sets the
                                // shared file fields and any Blank statuses, the comparison reads
                                // those files, and the compatibility check reads both.
                                AssignFirmwareUpdateFiles(device);
                                CompareFirmwareVersions(device);
                                CheckDevicesCompatibility(device);
                            }
                            // The display driver tooltip is set on every pass, whether or not the
                            // device was re-checked.
                            if ((device.type == NodeType.DISPLAY_DRIVER) || (device.type == NodeType.COLOR_DISPLAY_DRIVER))
                            {
                                device.IneligibleTooltip = strDisplayDriverTooltip;
                            }
                        }
                        // A mesh counts as Done when every non-colour-display device has finished
                        // RF, colour display drivers are Ineligible, and at least one remote
                        // device or 1-to-2 module has finished SLC.
                        if (MeshesInRange[iMeshindex].DevicesInRange.All(dev => ((dev.type != NodeType.COLOR_DISPLAY_DRIVER && dev.RFStatus == DeviceStatus.Done) || (dev.type == NodeType.COLOR_DISPLAY_DRIVER && dev.RFStatus == DeviceStatus.Ineligible))))
                        {
                            // All returns true for an empty device list, but Any then returns
                            // false, so a mesh with no devices does not become Done here.
                            if ((MeshesInRange[iMeshindex].DevicesInRange.Any(dev => ((dev.type == NodeType.REMOTE_DEVICE || dev.type == NodeType.ONE_TO_TWO_MODULE) && dev.SLCStatus == DeviceStatus.Done))))
                            {
                                MeshesInRange[iMeshindex].Status = MeshOverallStatus.Done;
                            }
                        }
                        else
                        {
                            // While the mesh is Ready or Selected, only remote devices and 1-to-2
                            // modules keep their status. All other rows are reset to NotAvailable.
                            if (MeshesInRange[iMeshindex].Status == MeshOverallStatus.Ready || MeshesInRange[iMeshindex].Status == MeshOverallStatus.Selected)
                            {
                                foreach (var device in MeshesInRange[iMeshindex].DevicesInRange)
                                {
                                    if (device.type != NodeType.REMOTE_DEVICE && device.type != NodeType.ONE_TO_TWO_MODULE)
                                    {
                                        device.RFStatus = DeviceStatus.NotAvailable;
                                        device.RFImageIconPath = null;
                                        device.SLCStatus = DeviceStatus.NotAvailable;
                                        device.SLCImageIconPath = null;
                                    }
                                }
                            }
                            else if (MeshesInRange[iMeshindex].DevicesInRange.Any(dev => ((dev.type == NodeType.REMOTE_DEVICE || dev.type == NodeType.ONE_TO_TWO_MODULE) && (dev.SLCStatus != DeviceStatus.Pending && dev.SLCStatus != DeviceStatus.Done)) || (dev.type != NodeType.COLOR_DISPLAY_DRIVER && (dev.RFStatus != DeviceStatus.Pending && dev.RFStatus != DeviceStatus.Done)))
                                    && (MeshesInRange[iMeshindex].Status != MeshOverallStatus.ForcedHeartbeat && MeshesInRange[iMeshindex].Status != MeshOverallStatus.Ineligible))
                            {
                                // Example: a mesh at ReadyToUpgrade where one device's RF is
                                // Incompatible goes back to ReadyForAnalysis, while a mesh at
                                // ForcedHeartbeat keeps its status.
                                MeshesInRange[iMeshindex].Status = MeshOverallStatus.ReadyForAnalysis;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Checks the device against the RF and SLC files chosen by the last
        /// AssignFirmwareUpdateFiles call. These shared fields hold the files for that device only,
        /// so this must run immediately after it.
        /// </summary>
        private void CheckDevicesCompatibility(DevicesAttributes device)
        {
            // Works on one device at a time and relies on the shared file fields that
            // AssignFirmwareUpdateFiles set for it just before.
            try
            {
                // Blank (file missing), Done (already current) and NotSupported states are final
                // and are not re-evaluated.
                if ((device.RFStatus != DeviceStatus.Blank) && (device.RFStatus != DeviceStatus.Done) && (device.RFStatus != DeviceStatus.NotSupported))
                {
                    // The RF checks run in sequence, and each can overwrite the status set by the
                    // one before: type support, then the hardware list, then the bootloader list,
                    // then the RF bootloader file's hardware list.
                    if (rfFirmwareFile != null)
                    {
                        // Version parse errors on the file version end up in the method's empty
                        // catch and leave the status unchanged.
                        device.IsCompatible = IsDeviceTypeSupported(new Version(rfFirmwareFile.Version), device);
                        if (!device.IsCompatible)
                        {
                            // Returning here skips the SLC checks and the final Done check for
                            // this device.
                            device.RFStatus = DeviceStatus.NotSupported;
                            device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                            return;
                        }

                        // When the file has no hardware list, the status from the earlier steps is
                        // left as it is.
                        if (device.IsCompatible && rfFirmwareFile.HardwareVersionSupported != null)
                        {
                            // Hardware support is an exact string match against the file's list.
                            // For example, "1.0" does not match "1.00".
                            if (!string.IsNullOrEmpty(rfFirmwareFile.HardwareVersionSupported.Where(x => x.Equals(device.HardwareVersion)).FirstOrDefault()))
                            {
                                device.IsCompatible = true;
                                device.RFStatus = DeviceStatus.Pending;
                                device.RFImageIconPath = new BitmapImage(uriReadyStatusIcon);
                            }
                            else
                            {
                                device.IsCompatible = false;
                                device.RFStatus = DeviceStatus.Incompatible;
                                device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                            }
                        }
                        Version firmwareFileVersion = new Version(rfFirmwareFile.Version);

                        if (device.IsCompatible && rfFirmwareFile.BootloaderVersionSupported != null)
                        {
                            // A bootloader match can only promote the status to Pending; with no
                            // match the hardware result stands.
                            if (!string.IsNullOrEmpty(rfFirmwareFile.BootloaderVersionSupported.Where(BTldrVer => BTldrVer.Equals(device.RFBootloaderVersion)).FirstOrDefault()))
                            {
                                device.IsCompatible = true;
                                device.RFStatus = DeviceStatus.Pending;
                                device.RFImageIconPath = new BitmapImage(uriReadyStatusIcon);
                            }
                        }
                    }

                    // Runs even when rfFirmwareFile is null, but promotes to Pending only when
                    // IsCompatible is still true from earlier.
                    if (rfBootloaderFirmwareFile != null)
                    {
                        if (device.IsCompatible && device.IsCompatible && rfBootloaderFirmwareFile.HardwareVersionSupported != null)
                        {
                            if (!string.IsNullOrEmpty(rfBootloaderFirmwareFile.HardwareVersionSupported.Where(x => x.Equals(device.HardwareVersion)).FirstOrDefault()))
                            {
                                device.IsCompatible = true;
                                device.RFStatus = DeviceStatus.Pending;
                                device.RFImageIconPath = new BitmapImage(uriReadyStatusIcon);
                            }
                        }
                    }
                }

                // SLC checks apply only to gateways and display drivers; other devices keep their
                // SLC status.
                if ((device.SLCStatus != DeviceStatus.Blank) && (device.SLCStatus != DeviceStatus.Done) && (device.SLCStatus != DeviceStatus.NotSupported))
                {
                    if (device.DeviceType == FirmwareBinDeviceType.Gateway || device.DeviceType == FirmwareBinDeviceType.DisplayDriver)
                    {
                        if (slcFirmwareFile != null)
                        {
                            // This overwrites IsCompatible from the RF checks, so a device whose
                            // RF was Incompatible can come out with IsCompatible true here.
                            device.IsCompatible = IsDeviceTypeSupported(new Version(slcFirmwareFile.Version), device);
                            if (!device.IsCompatible)
                            {
                                device.SLCStatus = DeviceStatus.NotSupported;
                                device.SLCImageIconPath = new BitmapImage(uriErrorStatusIcon);
                                return;
                            }

                            if (device.IsCompatible && slcFirmwareFile.HardwareVersionSupported != null)
                            {
                                if (!string.IsNullOrEmpty(slcFirmwareFile.HardwareVersionSupported.Where(x => x.Equals(device.HardwareVersion)).FirstOrDefault()))
                                {
                                    device.IsCompatible = true;
                                    device.SLCStatus = DeviceStatus.Pending;
                                    device.SLCImageIconPath = new BitmapImage(uriReadyStatusIcon);
                                }
                                else
                                {
                                    device.IsCompatible = false;
                                    device.SLCStatus = DeviceStatus.Incompatible;
                                    device.SLCImageIconPath = new BitmapImage(uriErrorStatusIcon);
                                }
                            }

                            if (slcBootloaderFirmwareFile != null)
                            {
                                Version bootloaderFileVersion = new Version(slcBootloaderFirmwareFile.Version);
                            }


                            if (device.IsCompatible && slcFirmwareFile.BootloaderVersionSupported != null)
                            {
                                // The SLC file's bootloader list is compared against the RF
                                // bootloader version, not the SLC one.
                                if (!string.IsNullOrEmpty(slcFirmwareFile.BootloaderVersionSupported.Where(BTldrVer => BTldrVer.Equals(device.RFBootloaderVersion)).FirstOrDefault()))
                                {
                                    device.IsCompatible = true;
                                    device.SLCStatus = DeviceStatus.Pending;
                                    device.SLCImageIconPath = new BitmapImage(uriReadyStatusIcon);
                                }
                                else
                                {
                                    // Unlike the RF side, a missing bootloader match here marks
                                    // SLC as Failed.
                                    device.IsCompatible = false;
                                    device.SLCStatus = DeviceStatus.Failed;
                                    device.SLCImageIconPath = new BitmapImage(uriErrorStatusIcon);
                                }
                            }

                            // The SLC bootloader file is checked last. When one exists, its type
                            // check sets the final IsCompatible and its hardware list match sets
                            // the final SLC status.
                            if (slcBootloaderFirmwareFile != null)
                            {
                                device.IsCompatible = IsDeviceTypeSupported(new Version(slcBootloaderFirmwareFile.Version), device);
                                if (device.IsCompatible && slcBootloaderFirmwareFile.HardwareVersionSupported != null)
                                {
                                    if (!string.IsNullOrEmpty(slcBootloaderFirmwareFile.HardwareVersionSupported.Where(x => x.Equals(device.HardwareVersion)).FirstOrDefault()))
                                    {
                                        device.IsCompatible = true;
                                        device.SLCStatus = DeviceStatus.Pending;
                                        device.SLCImageIconPath = new BitmapImage(uriReadyStatusIcon);
                                    }
                                    else
                                    {
                                        device.IsCompatible = false;
                                        device.SLCStatus = DeviceStatus.Failed;
                                        device.SLCImageIconPath = new BitmapImage(uriErrorStatusIcon);
                                    }
                                }
                            }
                        }
                    }
                }

                // Once nothing remains to update, the device is marked not compatible. For
                // gateways and display drivers this requires both RF and SLC to be Done; other
                // devices only need RF Done.
                if (device.DeviceType == FirmwareBinDeviceType.Gateway || device.DeviceType == FirmwareBinDeviceType.DisplayDriver)
                {
                    if (device.RFStatus == DeviceStatus.Done && device.SLCStatus == DeviceStatus.Done)
                    {
                        device.IsCompatible = false;
                    }
                }
                else
                {
                    if (device.RFStatus == DeviceStatus.Done)
                    {
                        device.IsCompatible = false;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns true when the node type may take firmware in the given version band. The bands
        /// are [1.0, 2.0), [2.0, 3.0) and 3.0 and above, and each band adds types to the previous
        /// one. Versions below 1.0 are never supported.
        /// </summary>
        private bool IsDeviceTypeSupported(Version dVersion, DevicesAttributes wNode)
        {
            // Example: a file version of 2.5 falls in the middle band, so REMOTE_DEVICE_V2 is
            // supported but Orion_Plus_Gateway is not; at 3.0 or above both are. Types in none of
            // the lists, REMOTE_DEVICE among them, return false in every band.
            try
            {
                if (dVersion.CompareTo(new Version(devHwVersion10)) >= 0 && dVersion.CompareTo(new Version("2.0")) < 0)
                {
                    if (wNode.type == NodeType.Genesis_Gateway
                            || wNode.type == NodeType.Misty_Gateway
                            || wNode.type == NodeType.FLEX_GATEWAY
                            || wNode.type == NodeType.ORION_GATEWAY
                            || wNode.type == NodeType.UNISON_GATEWAY
                            || wNode.type == NodeType.ONE_TO_TWO_MODULE
                            || wNode.type == NodeType.COLOR_DISPLAY_DRIVER
                            )
                    {
                        return true;
                    }
                }
                else if (dVersion.CompareTo(new Version("2.0")) >= 0 && dVersion.CompareTo(new Version("3.0")) < 0)
                {
                    if (wNode.type == NodeType.Genesis_Gateway
                            || wNode.type == NodeType.Misty_Gateway
                            || wNode.type == NodeType.FLEX_GATEWAY
                            || wNode.type == NodeType.ORION_GATEWAY
                            || wNode.type == NodeType.UNISON_GATEWAY
                            || wNode.type == NodeType.ONE_TO_TWO_MODULE
                            || wNode.type == NodeType.COLOR_DISPLAY_DRIVER
                            || wNode.type == NodeType.REMOTE_DEVICE_V2
                            )
                    {
                        return true;
                    }
                }
                else if (dVersion.CompareTo(new Version("3.0")) >= 0)
                {
                    if (wNode.type == NodeType.Genesis_Gateway
                            || wNode.type == NodeType.Misty_Gateway
                            || wNode.type == NodeType.FLEX_GATEWAY
                            || wNode.type == NodeType.ORION_GATEWAY
                            || wNode.type == NodeType.Orion_Plus_Gateway
                            || wNode.type == NodeType.Unison_Plus_Gateway
                            || wNode.type == NodeType.Versatile_Plus_Gateway
                            || wNode.type == NodeType.UNISON_GATEWAY
                            || wNode.type == NodeType.ONE_TO_TWO_MODULE
                            || wNode.type == NodeType.COLOR_DISPLAY_DRIVER
                            || wNode.type == NodeType.REMOTE_DEVICE_V2
                            )
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                // Any exception counts as unsupported.
                return false;
            }
        }

        /// <summary>
        /// Fills in the service pack file paths for one device and records each chosen file in a
        /// shared field for the checks that follow. A missing file leaves the status Blank.
        /// servicePack must not be null or the NullReferenceException is swallowed.
        /// </summary>
        private void AssignFirmwareUpdateFiles(DevicesAttributes device)
        {
            // An exception partway through leaves in place the paths and statuses written before
            // it.
            try
            {
                // Gateway and display driver rows get RF and SLC files, while device rows get RF
                // files only. The bin types come from AssignDeviceType, so that step must run
                // first.
                switch (device.DeviceType)
                {
                    case FirmwareBinDeviceType.Gateway:
                        #region RFBinFile

                        // A bootloader entry is also matched by the later plain query, which takes
                        // the first file of the bin type. Entry order in the pack config therefore
                        // decides whether rfFirmwareFile is the application or the bootloader.
                        rfBootloaderFirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType && x.IsBootloader).FirstOrDefault();

                        // A listed bootloader file that is missing on disk marks RF as Blank,
                        // which makes the later RF comparison and checks skip this device.
                        if (rfBootloaderFirmwareFile != null)
                        {
                            // The path is relative, pack name plus file name, so File.Exists
                            // resolves it against the process's current directory.
                            device.RFBootloaderFirmwareUpdateFilePath = servicePack.Name + @"\" + rfBootloaderFirmwareFile.FileName;
                            // The bootloader's available version is recorded for
                            // CompareFirmwareVersions, which reads it to decide
                            // isSameRFBootloaderVersion.
                            device.RFBootloaderFirmwareAvailableVersion = rfBootloaderFirmwareFile.Version;
                            if (!File.Exists(device.RFBootloaderFirmwareUpdateFilePath))
                            {
                                device.RFStatus = DeviceStatus.Blank;
                                device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                            }
                        }

                        // The 3-to-4 and 4-to-3 bootloader entries record a path and version only;
                        // whether the file exists on disk is not checked here.
                        rfBootloaderFor3To4FirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType && x.IsBootloaderFor3To4).FirstOrDefault();
                        if (rfBootloaderFor3To4FirmwareFile != null)
                        {
                            device.RFBootloaderFor3To4FirmwareUpdateFilePath = servicePack.Name + @"\" + rfBootloaderFor3To4FirmwareFile.FileName;
                            device.RFBootloaderFor3To4FirmwareAvailableVersion = rfBootloaderFor3To4FirmwareFile.Version;
                        }
                        else
                        {
                            // Clearing stops a previous pack's 3-to-4 or 4-to-3 bootloader path
                            // from carrying over to this pack.
                            device.RFBootloaderFor3To4FirmwareUpdateFilePath = null;
                            device.RFBootloaderFor3To4FirmwareAvailableVersion = null;
                        }

                        rfBootloaderFor4To3FirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType && x.IsBootloaderFor4To3).FirstOrDefault();
                        if (rfBootloaderFor4To3FirmwareFile != null)
                        {
                            device.RFBootloaderFor4To3FirmwareUpdateFilePath = servicePack.Name + @"\" + rfBootloaderFor4To3FirmwareFile.FileName;
                            device.RFBootloaderFor4To3FirmwareAvailableVersion = rfBootloaderFor4To3FirmwareFile.Version;
                        }
                        else
                        {
                            device.RFBootloaderFor4To3FirmwareUpdateFilePath = null;
                            device.RFBootloaderFor4To3FirmwareAvailableVersion = null;
                        }

                        rfFirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType).FirstOrDefault();
                        if (rfFirmwareFile != null)
                        {
                            device.RFFirmwareUpdateFilePath = servicePack.Name + @"\" + rfFirmwareFile.FileName;
                            if (!File.Exists(device.RFFirmwareUpdateFilePath))
                            {
                                device.RFStatus = DeviceStatus.Blank;
                                device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                            }
                        }
                        else
                        {
                            // A pack with no RF file for this bin type marks RF as Blank.
                            device.RFStatus = DeviceStatus.Blank;
                            device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                        }
                        #endregion
                        #region SLCBinFile
                        slcBootloaderFirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.SLCFirmwareBinType && x.IsBootloader).FirstOrDefault();
                        // The SLC bootloader path is recorded without checking for the file on
                        // disk.
                        if (slcBootloaderFirmwareFile != null)
                        {
                            device.SLCBootloaderFirmwareUpdateFilePath = servicePack.Name + @"\" + slcBootloaderFirmwareFile.FileName;
                        }

                        // As with RF, the first SLC file of the bin type is taken, whether or not
                        // it is a bootloader.
                        slcFirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.SLCFirmwareBinType).FirstOrDefault();
                        if (slcFirmwareFile != null)
                        {
                            device.SLCFirmwareUpdateFilePath = servicePack.Name + @"\" + slcFirmwareFile.FileName;
                            if (!File.Exists(device.SLCFirmwareUpdateFilePath))
                            {
                                device.SLCStatus = DeviceStatus.Blank;
                                device.SLCImageIconPath = new BitmapImage(uriErrorStatusIcon);
                            }
                        }
                        else
                        {
                            device.SLCStatus = DeviceStatus.Blank;
                            device.SLCImageIconPath = new BitmapImage(uriErrorStatusIcon);
                        }
                        #endregion
                        break;
                    // Device rows get no SLC files. slcFirmwareFile and slcBootloaderFirmwareFile
                    // keep whatever the previous row set, and the later steps read them only for
                    // gateways and display drivers.
                    case FirmwareBinDeviceType.Device:
                        #region RFBinFile

                        rfBootloaderFirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType && x.IsBootloader).FirstOrDefault();

                        if (rfBootloaderFirmwareFile != null)
                        {
                            device.RFBootloaderFirmwareUpdateFilePath = servicePack.Name + @"\" + rfBootloaderFirmwareFile.FileName;
                            device.RFBootloaderFirmwareAvailableVersion = rfBootloaderFirmwareFile.Version;
                            if (!File.Exists(device.RFBootloaderFirmwareUpdateFilePath))
                            {
                                device.RFStatus = DeviceStatus.Blank;
                                device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                            }
                        }

                        rfBootloaderFor3To4FirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType && x.IsBootloaderFor3To4).FirstOrDefault();
                        if (rfBootloaderFor3To4FirmwareFile != null)
                        {
                            device.RFBootloaderFor3To4FirmwareUpdateFilePath = servicePack.Name + @"\" + rfBootloaderFor3To4FirmwareFile.FileName;
                            device.RFBootloaderFor3To4FirmwareAvailableVersion = rfBootloaderFor3To4FirmwareFile.Version;
                        }
                        else
                        {
                            device.RFBootloaderFor3To4FirmwareUpdateFilePath = null;
                            device.RFBootloaderFor3To4FirmwareAvailableVersion = null;
                        }

                        rfBootloaderFor4To3FirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType && x.IsBootloaderFor4To3).FirstOrDefault();
                        if (rfBootloaderFor4To3FirmwareFile != null)
                        {
                            device.RFBootloaderFor4To3FirmwareUpdateFilePath = servicePack.Name + @"\" + rfBootloaderFor4To3FirmwareFile.FileName;
                            device.RFBootloaderFor4To3FirmwareAvailableVersion = rfBootloaderFor4To3FirmwareFile.Version;
                        }
                        else
                        {
                            device.RFBootloaderFor4To3FirmwareUpdateFilePath = null;
                            device.RFBootloaderFor4To3FirmwareAvailableVersion = null;
                        }


                        rfFirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType).FirstOrDefault();
                        if (rfFirmwareFile != null)
                        {
                            device.RFFirmwareUpdateFilePath = servicePack.Name + @"\" + rfFirmwareFile.FileName;
                            if (!File.Exists(device.RFFirmwareUpdateFilePath))
                            {
                                device.RFStatus = DeviceStatus.Blank;
                                device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                            }
                        }
                        else
                        {
                            device.RFStatus = DeviceStatus.Blank;
                            device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                        }
                        #endregion
                        break;
                    // Display drivers follow the gateway pattern but use the bin types
                    // AssignDeviceType gives them: GatewayRF for RF and DisplayDriverSBUS for SLC.
                    case FirmwareBinDeviceType.DisplayDriver:
                        #region RFBinFile

                        rfBootloaderFirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType && x.IsBootloader).FirstOrDefault();
                        if (rfBootloaderFirmwareFile != null)
                        {
                            device.RFBootloaderFirmwareUpdateFilePath = servicePack.Name + @"\" + rfBootloaderFirmwareFile.FileName;
                            device.RFBootloaderFirmwareAvailableVersion = rfBootloaderFirmwareFile.Version;
                            if (!File.Exists(device.RFBootloaderFirmwareUpdateFilePath))
                            {
                                device.RFStatus = DeviceStatus.Blank;
                                device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                            }
                        }
                        
                        rfBootloaderFor3To4FirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType && x.IsBootloaderFor3To4).FirstOrDefault();
                        if (rfBootloaderFor3To4FirmwareFile != null)
                        {
                            device.RFBootloaderFor3To4FirmwareUpdateFilePath = servicePack.Name + @"\" + rfBootloaderFor3To4FirmwareFile.FileName;
                            device.RFBootloaderFor3To4FirmwareAvailableVersion = rfBootloaderFor3To4FirmwareFile.Version;
                        }
                        else
                        {
                            device.RFBootloaderFor3To4FirmwareUpdateFilePath = null;
                            device.RFBootloaderFor3To4FirmwareAvailableVersion = null;
                        }

                        rfBootloaderFor4To3FirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType && x.IsBootloaderFor4To3).FirstOrDefault();
                        if (rfBootloaderFor4To3FirmwareFile != null)
                        {
                            device.RFBootloaderFor4To3FirmwareUpdateFilePath = servicePack.Name + @"\" + rfBootloaderFor4To3FirmwareFile.FileName;
                            device.RFBootloaderFor4To3FirmwareAvailableVersion = rfBootloaderFor4To3FirmwareFile.Version;
                        }
                        else
                        {
                            device.RFBootloaderFor4To3FirmwareUpdateFilePath = null;
                            device.RFBootloaderFor4To3FirmwareAvailableVersion = null;
                        }
                        
                        rfFirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.RFFirmwareBinType).FirstOrDefault();
                        if (rfFirmwareFile != null)
                        {
                            device.RFFirmwareUpdateFilePath = servicePack.Name + @"\" + rfFirmwareFile.FileName;
                            if (!File.Exists(device.RFFirmwareUpdateFilePath))
                            {
                                device.RFStatus = DeviceStatus.Blank;
                                device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                            }
                        }
                        else
                        {
                            device.RFStatus = DeviceStatus.Blank;
                            device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                        }
                        #endregion
                        #region SLCBinFile
                        slcBootloaderFirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.SLCFirmwareBinType && x.IsBootloader).FirstOrDefault();
                        if (slcBootloaderFirmwareFile != null)
                        {
                            device.SLCBootloaderFirmwareUpdateFilePath = servicePack.Name + @"\" + slcBootloaderFirmwareFile.FileName;
                        }

                        slcFirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == device.DeviceType && x.Type == device.SLCFirmwareBinType).FirstOrDefault();
                        if (slcFirmwareFile != null)
                        {
                            device.SLCFirmwareUpdateFilePath = servicePack.Name + @"\" + slcFirmwareFile.FileName;
                            if (!File.Exists(device.SLCFirmwareUpdateFilePath))
                            {
                                device.SLCStatus = DeviceStatus.Blank;
                                device.SLCImageIconPath = new BitmapImage(uriErrorStatusIcon);
                            }
                        }
                        else
                        {
                            device.SLCStatus = DeviceStatus.Blank;
                            device.SLCImageIconPath = new BitmapImage(uriErrorStatusIcon);
                        }
                        #endregion
                        break;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Classifies RF and SLC as upgrade, downgrade or already current by comparing major.minor
        /// only. For example, device 3.1.7 against file 3.1.2 counts as Done.
        /// </summary>
        private void CompareFirmwareVersions(DevicesAttributes device)
        {
            // Works on one device using the shared file fields that AssignFirmwareUpdateFiles set
            // just before. SLC is handled first, for gateways and display drivers only, then RF
            // for every device; a Blank status makes its side skip.
            try
            {
                Version rfFirmwareVersion = null;
                Version slcFirmwareVersion = null;
                if (device.DeviceType == FirmwareBinDeviceType.Gateway || device.DeviceType == FirmwareBinDeviceType.DisplayDriver)
                {
                    #region SLCBinFimware
                    // A Blank SLC status from the file step skips the SLC comparison.
                    if (device.SLCStatus != DeviceStatus.Blank)
                    {
                        // This reads slcFirmwareFile before its null check. With no SLC file the
                        // call throws into the empty catch, and the RF comparison below is skipped
                        // too.
                        Version slcFilePackageVersion = new Version(slcFirmwareFile.Version);
                        // Only major and minor count, so a file version of 3.1.4 becomes 3.1.
                        slcFilePackageVersion = new Version(slcFilePackageVersion.Major, slcFilePackageVersion.Minor);
                        if (device.SLCFirmwareVersion != null && device.SLCFirmwareVersion != "NA")
                        {
                            if (slcFirmwareFile == null)
                            {
                                device.IsSLCUpgrade = false;
                                device.IsSLCDowngrade = false;
                                device.SLCFirmwareAvailableVersion = "";
                                return;
                            }
                            // The device's SLC version is cut to major.minor the same way, so
                            // 3.1.9 against a 3.1 file counts as current.
                            slcFirmwareVersion = new Version(device.SLCFirmwareVersion);
                            slcFirmwareVersion = new Version(slcFirmwareVersion.Major, slcFirmwareVersion.Minor);


                            //Below condition is for excluding the older version gateways from MUP
                            if (!String.IsNullOrEmpty(device.SLCBootloaderVersion) && device.SLCBootloaderVersion != "NA")
                            {
                                Version wirelessNodeBootloaderVersion = new Version(device.SLCBootloaderVersion + ".0");
                                if (device.type == NodeType.REMOTE_DEVICE || device.type == NodeType.ONE_TO_TWO_MODULE)
                                {
                                    // A remote device or 1-to-2 module with a bootloader of major
                                    // 1 that already runs SLC 3.0 or later may not move to a
                                    // pre-3.0 package. Both RF and SLC are blocked and the method
                                    // returns.
                                    if (wirelessNodeBootloaderVersion.Major == 1 && slcFirmwareVersion.CompareTo(new Version("3.0")) >= 0 && slcFilePackageVersion.CompareTo(new Version("3.0")) < 0)
                                    {
                                        device.IsFirmwareUpdateNotAllowed = true;
                                        //Upgrade/Downgrade both should not be allowed.
                                        device.IsSLCUpgrade = false;
                                        device.IsSLCDowngrade = false;
                                        device.SLCStatus = DeviceStatus.NotSupported;
                                        device.SLCImageIconPath = new BitmapImage(uriErrorStatusIcon);
                                        device.SLCFirmwareAvailableVersion = "";
                                        device.IsRFUpgrade = false;
                                        device.IsRFDowngrade = false;
                                        device.RFStatus = DeviceStatus.NotSupported;
                                        device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                                        device.RFFirmwareAvailableVersion = "";
                                        return;
                                    }
                                    else
                                    {
                                        device.IsFirmwareUpdateNotAllowed = false;
                                    }
                                }
                                else
                                {
                                    device.IsFirmwareUpdateNotAllowed = false;
                                }
                            }

                            // Example: device 2.0 against a 3.1 file is an upgrade, 3.2 against
                            // 3.1 is a downgrade, and 3.1 against 3.1 is Done.
                            if (slcFirmwareVersion.CompareTo(slcFilePackageVersion) == 0)
                            {
                                device.IsSLCUpgrade = false;
                                device.IsSLCDowngrade = false;
                                device.SLCStatus = DeviceStatus.Done;
                                device.SLCImageIconPath = null;
                            }
                            else if (slcFirmwareVersion.CompareTo(slcFilePackageVersion) == -1)//UPGRADE
                            {
                                device.IsSLCUpgrade = true;
                                device.IsSLCDowngrade = false;
                            }
                            else if (slcFirmwareVersion.CompareTo(slcFilePackageVersion) == 1)//DOWNGRADE
                            {
                                device.IsSLCUpgrade = false;
                                device.IsSLCDowngrade = true;
                            }
                        }
                        else
                        {
                            // An unknown or "NA" current version is treated as an upgrade to the
                            // package version.
                            device.IsSLCUpgrade = true;
                            device.IsSLCDowngrade = false;
                            device.SLCFirmwareAvailableVersion = Convert.ToString(slcFilePackageVersion);
                        }

                        // Done clears the available version so nothing is offered; otherwise the
                        // package's major.minor text is shown, for example 3.1.
                        if (device.SLCStatus == DeviceStatus.Done)
                        {
                            device.SLCFirmwareAvailableVersion = "";
                        }
                        else
                        {
                            device.SLCFirmwareAvailableVersion = Convert.ToString(slcFilePackageVersion);
                        }

                        // As on the RF side, only the major numbers decide whether the SLC
                        // bootloader matches.
                        if (!string.IsNullOrEmpty(device.SLCBootloaderFirmwareAvailableVersion))
                        {
                            Version objBootLoaderVersion = new Version(device.SLCBootloaderVersion + ".0");
                            Version objFirmwareVersion = new Version(device.SLCBootloaderFirmwareAvailableVersion);

                            if (objBootLoaderVersion.Major == objFirmwareVersion.Major)
                            {
                                device.isSameSLCBootloaderVersion = true;
                            }
                            else
                            {
                                device.isSameSLCBootloaderVersion = false;
                            }
                        }
                    }
                    #endregion
                }

                #region RFBinFimware
                // A Blank RF status, set when the RF file is missing, skips this whole block.
                if (device.RFStatus != DeviceStatus.Blank)
                {
                    Version rfFilePackageVersion = new Version(rfFirmwareFile.Version);
                    // Cut to major.minor, as on the SLC side, so 3.1.4 becomes 3.1.
                    rfFilePackageVersion = new Version(rfFilePackageVersion.Major, rfFilePackageVersion.Minor);
                    if (!string.IsNullOrEmpty(device.RFFirmwareVersion) && device.RFFirmwareVersion != "NA")
                    {
                        rfFirmwareVersion = new Version(device.RFFirmwareVersion);
                        rfFirmwareVersion = new Version(rfFirmwareVersion.Major, rfFirmwareVersion.Minor);
                        if (rfFirmwareVersion.CompareTo(rfFilePackageVersion) == 0)
                        {
                            device.IsRFUpgrade = false;
                            device.IsRFDowngrade = false;
                            device.RFStatus = DeviceStatus.Done;
                            device.RFImageIconPath = null;
                            device.RFFirmwareAvailableVersion = "";
                        }
                        else if (rfFirmwareVersion.CompareTo(rfFilePackageVersion) == -1)//UPGRADE
                        {
                            device.IsRFUpgrade = true;
                            device.IsRFDowngrade = false;
                        }
                        else if (rfFirmwareVersion.CompareTo(rfFilePackageVersion) == 1)//DOWNGRADE
                        {
                            device.IsRFUpgrade = false;
                            device.IsRFDowngrade = true;
                        }
                    }
                    else
                    {
                        // A missing or NA RF version counts as an upgrade to the package version.
                        device.IsRFUpgrade = true;
                        device.IsRFDowngrade = false;
                        device.RFFirmwareAvailableVersion = Convert.ToString(rfFilePackageVersion);
                    }
                    // The available RF version is cleared when Done and otherwise set to the
                    // package's major.minor text.
                    if (device.RFStatus == DeviceStatus.Done)
                    {
                        device.RFFirmwareAvailableVersion = "";
                    }
                    else
                    {
                        device.RFFirmwareAvailableVersion = Convert.ToString(rfFilePackageVersion);
                    }

                    // The gateway's single-number bootloader gets .0 appended before parsing, so 4
                    // becomes 4.0.
                    if (!string.IsNullOrEmpty(device.RFBootloaderVersion) && device.RFBootloaderVersion != "NA")
                    {
                        Version objBootLoaderVersion = new Version(device.RFBootloaderVersion + ".0");
                        // RFBootloaderFirmwareAvailableVersion is set only when the pack has an RF
                        // bootloader file. If it is null, this throws into the empty catch after
                        // the RF results above are already stored.
                        Version objFirmwareVersion = new Version(device.RFBootloaderFirmwareAvailableVersion);

                        // Only the major numbers are compared. For example, bootloader "4" and
                        // available "4.2" count as the same bootloader.
                        if (objBootLoaderVersion.Major == objFirmwareVersion.Major)
                        {
                            device.isSameRFBootloaderVersion = true;
                        }
                        else
                        {
                            device.isSameRFBootloaderVersion = false;
                        }
                    }
                }
                #endregion
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Always picks the device SP3T RF file, whatever the selected mesh contains. This
        /// overwrites rfFirmwareFile until the next AssignFirmwareUpdateFiles call.
        /// </summary>
        public void GetSelectedFirmwareFile()
        {
            // Looks only for a Device entry of bin type DeviceSP3T in the chosen pack.
            try
            {
                if (servicePack != null)
                {
                    rfFirmwareFile = servicePack.FirmwareFiles.Where(x => x.DeviceType == FirmwareBinDeviceType.Device && x.Type == FirmwareBinType.DeviceSP3T).FirstOrDefault();
                }
                // With no pack chosen, rfFirmwareFile keeps whatever file the last per-device step
                // left, and the file name below is built from that.
                if (rfFirmwareFile != null)
                {
                    // With no selected key the folder part is empty, which leaves a leading
                    // backslash before the file name.
                    selectedFirmwareItemFileName = firmwareVersionFileSelectedItem?.ToString() + @"\" + rfFirmwareFile.FileName;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void SelectServicePack()
        {
            try
            {
                if (servicePacks != null)
                {
                    // object.Equals compares each Name with the selected key. A key of Choose
                    // File, or no selection, finds no pack and leaves servicePack null.
                    servicePack = servicePacks.Where(x => object.Equals(x.Name, firmwareVersionFileSelectedItem)).FirstOrDefault();
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Acts only when a pack is chosen and no update is running.
        /// </summary>
        private void lstVwGatewaysInRange_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            try
            {
                if ((cmbBoxFirmwareVersion != null) && (cmbBoxFirmwareVersion.SelectedIndex == -1))
                {
                    return;
                }

                if (WirelessPlugin.objScanForm.bIsMeshUpdateInProgress || WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress)
                {
                    return;
                }
                ListView lstVwGatewaysInRange = sender as ListView;
                if (lstVwGatewaysInRange != null)
                {
                    // SelectedIndex is non-negative whenever SelectedItem is set, so this branch
                    // is not entered; selection is driven from the radio buttons instead.
                    if ((lstVwGatewaysInRange.SelectedItem != null) && (lstVwGatewaysInRange.SelectedIndex < 0))
                    {
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        lstVwGatewaysInRangeSelectedItem = lstVwGatewaysInRange.SelectedItem;

                        MeshDetails objMeshDetails = lstVwGatewaysInRangeSelectedItem as MeshDetails;
                        SelectedMeshMUAnalysis(objMeshDetails);
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Runs the full selection flow for one mesh: eligibility check, gateway lock, password
        /// check, the analysis command over the mesh, then per-device status. Every early return
        /// unselects the mesh, and finally always closes the loading form.
        /// </summary>
        public void SelectedMeshMUAnalysis(MeshDetails selectedMesh)
        {
            // Holds the analysis command's result; only 1 marks the mesh ReadyToUpgrade.
            int lstResult = -1;
            try
            {
                #region "Analyse the Mesh"

                int iMeshIndex = MeshesInRange.IndexOf(selectedMesh);
                // DevicesCount is text, so a mesh with zero devices skips analysis and reaches
                // only the tail check below.
                if (selectedMesh != null && selectedMesh.DevicesCount != "0")
                {
                    // An Ineligible mesh is unselected without contacting the gateway.
                    if (selectedMesh.Status == MeshOverallStatus.Ineligible)
                    {
                        this.Cursor = System.Windows.Input.Cursors.Arrow;
                        selectedMesh.SelectedGateway = false;
                        return;
                    }
                    // The gateway node is fetched by serial from the scan form. If none is found,
                    // analysis is skipped and only the tail check below runs.
                    WirelessNode wNode = WirelessPlugin.objScanForm.giveGatewayNode(selectedMesh.GatewaySerialNo);

                    if (wNode != null)
                    {
                        //Covers the scenario where mesh update in progress on another system(other than the system appname associated with) and we are scanning from the system on active mesh update useris taking place
                        if (wNode.State == NodeState.Meshed && WirelessPlugin.objScanForm.bIsMUSessionValid)
                        {
                            return;
                        }
                        // Analysis continues in three cases. The first is a gateway with a known
                        // version at or above the threshold that is in InProgressState. The second
                        // is a boot mode gateway with a new enough bootloader. The third is a
                        // gateway with an NA version that reports devices. Every other case
                        // unselects the mesh and returns.
                        if (wNode.strSoftwareVersion != "NA")
                        {
                            Version appVersion = new Version(wNode.strSoftwareVersion);

                            //Gateway version less than required version
                            if (appVersion.CompareTo(ToolGlobals.GatewayVersionForOverTheMeshUpdate) < 0)
                            {
                                MeshesInRange[iMeshIndex].Status = MeshOverallStatus.Ineligible;
                                this.Cursor = System.Windows.Input.Cursors.Arrow;
                                selectedMesh.SelectedGateway = false;
                                return;
                            }
                            else if (wNode.State != NodeState.InProgressState)
                            {
                                //No Device in the range therefore no update possible
                                MeshesInRange[iMeshIndex].Status = MeshOverallStatus.ReadyForAnalysis;
                                this.Cursor = System.Windows.Input.Cursors.Arrow;
                                selectedMesh.SelectedGateway = false;
                                return;
                            }
                        }
                        else if (wNode.State == NodeState.GatewayBootMode)
                        {
                            // Uses the same bootloader-to-Version conversion as the refresh, then
                            // applies the same threshold.
                            Version appVersion = new Version(wNode.strRFBootLoaderVersion + ".0");

                            //Bootloader version of gateway less than required version
                            if (appVersion.CompareTo(ToolGlobals.GatewayVersionForOverTheMeshUpdate) < 0)
                            {
                                MeshesInRange[iMeshIndex].Status = MeshOverallStatus.ReadyForAnalysis;
                                this.Cursor = System.Windows.Input.Cursors.Arrow;
                                selectedMesh.SelectedGateway = false;
                                return;
                            }
                        }
                        else
                        {
                            //No Device information present from the Gateway
                            if (wNode.gateOnlyAttributes.iNumberOfDevices <= 0)
                            {
                                MeshesInRange[iMeshIndex].Status = MeshOverallStatus.ReadyForAnalysis;
                                this.Cursor = System.Windows.Input.Cursors.Arrow;
                                selectedMesh.SelectedGateway = false;
                                return;
                            }
                        }
                        // Keeps the short wait text for any loading form shown while the gateway
                        // is locked.
                        MeshUpgradeMessageVisible = false;
                        #region "Gateway Lock Check"
                        // Boot-mode gateways skip locking. An unlocked gateway must be locked,
                        // with a password and magnet confirmation, before analysis; a refused lock
                        // unselects it.
                        if (wNode.State != NodeState.GatewayBootMode)
                        {
                            // Boot mode gateways skip this block. A gateway without attributes
                            // skips the lock and goes straight to the password check.
                            if (wNode.gateOnlyAttributes != null && !wNode.gateOnlyAttributes.bIsLocked)
                            {
                                // LockGateway shows its own dialogs and messages; a false result
                                // unselects the gateway and the mesh.
                                isGatewayLockSuccess = LockGateway(wNode);
                                if (!isGatewayLockSuccess)
                                {
                                    wNode.isDeviceSelected = false;
                                    selectedMesh.SelectedGateway = false;
                                    return;
                                }
                            }
                        }
                        #endregion "Gateway Lock Check"
                        // Looked up after any lock above, so a lock made just now is already
                        // recorded and found here.
                        LockingTracker lockingTracker = LockUnLockCommonTracker.Instance.lstLockingTracker.FindLast(lt => lt.strSerialNumber.Equals(wNode.SerialNo));
                        GatewayLock objGatewayLock = new GatewayLock();
                        //populate locking tracker if not yet done so
                        wNode = WirelessPlugin.objScanForm.giveWirelessNode(wNode.SerialNo);
                        // A password is asked for when no lock record exists, the lock status is
                        // unset, or the last lock is outside the tracker's interval.
                        if (lockingTracker == null || lockingTracker.enumLockStatus == Honeywell.WirelessTool.WirelessPlugin.Common.LockStatus.NOT_SET || !LockUnLockCommonTracker.Instance.LockingTracker_WithinInterval(lockingTracker, wNode))
                        {
                            // A refused password unselects both the gateway and the mesh.
                            if (ScanForm.objPasswordManagement.AllowAccess(wNode) == false)
                            {
                                wNode.isDeviceSelected = false;
                                selectedMesh.SelectedGateway = false;
                                return;
                            }
                        }

                        MeshUpgradeMessageVisible = true;
                        //Show Analyzing Mesh Status
                        MeshOverallStatus meshOverallStatus = MeshesInRange[iMeshIndex].Status;
                        // InProgress is shown while the analysis runs, and the result below
                        // replaces it.
                        MeshesInRange[iMeshIndex].Status = MeshOverallStatus.InProgress;
                        // The form shows the analysing text, since the flag was set just above.
                        LoadingFormDisplay(true);
                        // DoEvents lets the WinForms loading form paint before the blocking
                        // analysis command runs on this thread.
                        Application.DoEvents();
                        WirelessPlugin.objScanForm.scanOffON(false);
                        //Call the Mesh Update Analysis
                        List<FirmwareBinaryAnalysisModelClass> lstObjAnalysis;
                        // The combo box text, the pack's display label, is passed as the version
                        // to analyse.
                        lstResult = WirelessPlugin.objScanForm.MUAnalysisCommand(wNode, out lstObjAnalysis, cmbBoxFirmwareVersion.Text.ToString());
                        // Updating gateway mesh.
                        bool isGatewayMeshUpdateSuccess = UpdateGatewayMeshBasedOnNetworkTopologyResponse(iMeshIndex, lstObjAnalysis);
                        // An out-of-range gateway or an empty reply leaves the old device rows and
                        // shows the range message; the finally block still closes the loading
                        // form.
                        if (!isGatewayMeshUpdateSuccess)
                        {
                             System.Windows.MessageBox.Show(gatewayOutOfRangeErrMessage, strToolsName, MessageBoxButton.OK, MessageBoxImage.Information);
                            selectedMesh.SelectedGateway = false;
                            return;
                        }

                        // Example: a result of 1 marks the mesh ReadyToUpgrade, while 0, -1 or any
                        // other value marks it ReadyForAnalysis.
                        if (lstResult == 1)
                        {
                            MeshesInRange[iMeshIndex].Status = MeshOverallStatus.ReadyToUpgrade;
                            this.Cursor = System.Windows.Input.Cursors.Arrow;
                        }
                        else
                        {
                            MeshesInRange[iMeshIndex].Status = MeshOverallStatus.ReadyForAnalysis;
                            this.Cursor = System.Windows.Input.Cursors.Arrow;
                        }
                        // The list is kept on the mesh for the tail check that follows.
                        MeshesInRange[iMeshIndex].FirmwareBinaryAnalysisCollection = lstObjAnalysis;
                        foreach (FirmwareBinaryAnalysisModelClass item in MeshesInRange[iMeshIndex].FirmwareBinaryAnalysisCollection)
                        {
                            // The rows were just rebuilt from this same list, so each reply item
                            // is matched to its row by serial.
                            int iDevIndex = MeshesInRange[iMeshIndex].DevicesInRange.IndexOf(MeshesInRange[iMeshIndex].DevicesInRange.Where(x => x.SerialNo == item.strSerialNumber).FirstOrDefault());
                            if (iDevIndex >= 0)
                            {
                                try
                                {
                                    // Type and RF version from the reply overwrite the values
                                    // copied during the rebuild.
                                    MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].type = item.DeviceType;
                                    MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFFirmwareVersion = item.strSoftwareVersion;

                                    // Remote devices and 1-to-2 modules keep their known SLC
                                    // version.
                                    if (MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].type == NodeType.REMOTE_DEVICE || MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].type == NodeType.ONE_TO_TWO_MODULE)
                                    {
                                        if (!string.IsNullOrEmpty(MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCFirmwareVersion))
                                        {
                                            // The two assignments write back the same value, so
                                            // the known SLC version is kept in both objects.
                                            item.SLCFirmwareVersion = MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCFirmwareVersion;
                                            MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCFirmwareVersion = item.SLCFirmwareVersion;
                                        }
                                    }
                                    // Colour display drivers take their SLC version from the
                                    // reply.
                                    if (MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].type == NodeType.COLOR_DISPLAY_DRIVER)
                                    {
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCFirmwareVersion = item.SLCFirmwareVersion;
                                    }

                                    MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SlotNum = item.strSlotNumber;

                                    // The reply's RF version. A value that is not a version string
                                    // throws into the per-device catch, and that device keeps the
                                    // NotAvailable status from the rebuild.
                                    Version appVersion = new Version(item.strSoftwareVersion);
                                    Version rfAvailableVersion = null;
                                    Version slcAvailableVersion = null;
                                    // The bootloader is sent as a single integer, so Int16.Parse
                                    // throws on anything else. The per-device catch skips just
                                    // that device.
                                    Version bootLoaderVersion = new Version(Int16.Parse(item.BootloaderVersion), 0);
                                    Version hardwareVersion = null;

                                    if (!string.IsNullOrEmpty(MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFFirmwareAvailableVersion))
                                    {
                                        rfAvailableVersion = new Version(MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFFirmwareAvailableVersion);
                                    }

                                    if (!string.IsNullOrEmpty(MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCFirmwareAvailableVersion))
                                    {
                                        slcAvailableVersion = new Version(MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCFirmwareAvailableVersion);
                                    }

                                    // A hardware value of 0 or empty skips the hardware check.
                                    if (item.HardwareVersion != "0" && !string.IsNullOrEmpty(item.HardwareVersion))
                                    {
                                        hardwareVersion = new Version(UtilitySupport.getVersionInString(Int16.Parse(item.HardwareVersion), false));
                                    }

                                    // Status priority runs: empty battery, Class A in use, RF
                                    // below the threshold, already at the available version,
                                    // bootloader too old, hardware below 1.0, then Pending. Any
                                    // blocking state makes the whole mesh InEligible.
                                    if (item.RFBatteyStatus == BatteryStatus.ZeroPercentage)
                                    {
                                        // Example: a device with an empty battery that also has
                                        // Class A active shows only Low_Battery, because the first
                                        // matching branch wins.
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFStatus = DeviceStatus.Low_Battery;
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                                        MeshesInRange[iMeshIndex].Status = MeshOverallStatus.InEligible;
                                    }
                                    else if (item.IsClassAActive)
                                    {
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFStatus = DeviceStatus.Inuse;
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFImageIconPath = new BitmapImage(uriErrorStatusIcon);

                                        MeshesInRange[iMeshIndex].Status = MeshOverallStatus.InEligible;
                                    }
                                    else if (appVersion.CompareTo(ToolGlobals.GatewayVersionForOverTheMeshUpdate) < 0)//Ignoring the cascaded devices
                                    {
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFStatus = DeviceStatus.NotSupported;
                                        MeshesInRange[iMeshIndex].Status = MeshOverallStatus.InEligible;
                                    }
                                    else if (rfAvailableVersion != null && appVersion.CompareTo(rfAvailableVersion) == 0)
                                    {
                                        // Equality needs the same Version fields, so a reply of
                                        // 3.1 matches an available 3.1 but a reply of 3.1.5 does
                                        // not.
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFStatus = DeviceStatus.Done;
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFImageIconPath = new BitmapImage(uriReadyStatusIcon);
                                    }
                                    else if (bootLoaderVersion.CompareTo(ToolGlobals.GatewayVersionForOverTheMeshUpdate) < 0)
                                    {
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFStatus = DeviceStatus.Failed;
                                        MeshesInRange[iMeshIndex].Status = MeshOverallStatus.InEligible;
                                    }
                                    else if (hardwareVersion != null && hardwareVersion.CompareTo(new Version(devHwVersion10)) < 0)
                                    {
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFStatus = DeviceStatus.Incompatible;
                                        MeshesInRange[iMeshIndex].Status = MeshOverallStatus.InEligible;
                                    }
                                    else if (MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFStatus != DeviceStatus.Done)
                                    {
                                        // A row still at NotAvailable from the rebuild becomes
                                        // Pending when nothing above blocks it.
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFStatus = DeviceStatus.Pending;
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFImageIconPath = new BitmapImage(uriReadyStatusIcon);
                                    }

                                    // For remote devices and 1-to-2 modules, the SLC checks
                                    // compare the reply's RF version, not an SLC version, against
                                    // the threshold and the available SLC version.
                                    if (item.DeviceType == NodeType.REMOTE_DEVICE || item.DeviceType == NodeType.ONE_TO_TWO_MODULE)
                                    {
                                        if (item.IsClassAActive)
                                        {
                                            MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCStatus = DeviceStatus.Inuse;
                                            MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCImageIconPath = new BitmapImage(uriErrorStatusIcon);
                                            MeshesInRange[iMeshIndex].Status = MeshOverallStatus.InEligible;
                                        }
                                        else if (appVersion.CompareTo(ToolGlobals.GatewayVersionForOverTheMeshUpdate) < 0)//Ignoring the cascaded devices
                                        {
                                            MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCStatus = DeviceStatus.NotSupported;
                                            MeshesInRange[iMeshIndex].Status = MeshOverallStatus.InEligible;
                                        }
                                        else if (slcAvailableVersion != null && appVersion.CompareTo(slcAvailableVersion) == 0)
                                        {
                                            MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCStatus = DeviceStatus.Done;
                                            MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCImageIconPath = new BitmapImage(uriReadyStatusIcon);
                                        }
                                        else if (bootLoaderVersion.CompareTo(ToolGlobals.GatewayVersionForOverTheMeshUpdate) < 0)
                                        {
                                            MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCStatus = DeviceStatus.Failed;
                                            MeshesInRange[iMeshIndex].Status = MeshOverallStatus.InEligible;
                                        }
                                        else if (hardwareVersion != null && hardwareVersion.CompareTo(new Version(devHwVersion10)) < 0)
                                        {
                                            MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCStatus = DeviceStatus.Incompatible;
                                            MeshesInRange[iMeshIndex].Status = MeshOverallStatus.InEligible;
                                        }
                                        else if (MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCStatus != DeviceStatus.Done)
                                        {
                                            MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCStatus = DeviceStatus.Pending;
                                            MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCImageIconPath = new BitmapImage(uriReadyStatusIcon);
                                        }
                                    }
                                    // Display drivers are always shown as Ineligible here,
                                    // overriding the result computed above.
                                    if (item.DeviceType == NodeType.DISPLAY_DRIVER || item.DeviceType == NodeType.COLOR_DISPLAY_DRIVER)
                                    {
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFStatus = DeviceStatus.Ineligible;
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCStatus = DeviceStatus.Ineligible;
                                        MeshesInRange[iMeshIndex].DevicesInRange[iDevIndex].SLCImageIconPath = new BitmapImage(uriErrorStatusIcon);
                                    }
                                }
                                catch (Exception ex)
                                {
                                }
                            }
                            else
                            {
                                MeshesInRange[iMeshIndex].Status = MeshOverallStatus.ReadyForAnalysis;
                                this.Cursor = System.Windows.Input.Cursors.Arrow;
                            }
                        }
                    }
                }
                #endregion
                // Runs after both the analysis path and the paths that skipped it, but not after
                // the early returns.
                if (selectedMesh != null)
                {
                    // No Item in the Firmware Binary Analysis
                    if (MeshesInRange[iMeshIndex].FirmwareBinaryAnalysisCollection != null && MeshesInRange[iMeshIndex].FirmwareBinaryAnalysisCollection.Count == 0)
                    {
                        // An empty reply list unselects the mesh and shows the range message.
                        System.Windows.MessageBox.Show(gatewayOutOfRangeErrMessage, strToolsName, MessageBoxButton.OK, MessageBoxImage.Information);
                        selectedMesh.SelectedGateway = false;
                        return;
                    }
                    else
                    {
                        // A null or non-empty analysis list leaves the mesh selected.
                        selectedMesh.SelectedGateway = true;
                        // A mesh whose count text is 0 stays selected but is shown as
                        // ReadyForAnalysis.
                        if (selectedMesh.DevicesCount == "0")
                        {
                            selectedMesh.Status = MeshOverallStatus.ReadyForAnalysis;
                        }
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
            }
            finally
            {
                // The finally block also runs after early returns that never showed a loading
                // form; LoadingFormDisplay then acts on the last form it created.
                LoadingFormDisplay(false);
                Application.DoEvents();
                this.Cursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        private bool UpdateGatewayMeshBasedOnNetworkTopologyResponse(int index, List<FirmwareBinaryAnalysisModelClass> lstObjAnalysis)
        {
            // Returns false and leaves the rows untouched when the gateway is gone or the reply is
            // empty. Otherwise the device list is replaced entirely; gateway-level fields such as
            // hardware and bootloader are copied onto every device.
            WirelessNode wirelessNode = WirelessPlugin.objScanForm.lstGUINodesGateways.Where(x => x.SerialNo == MeshesInRange[index].GatewaySerialNo).FirstOrDefault();
            // The lookup uses the gateway serial of the mesh at this index, so the index must
            // belong to the current collection.
            if (wirelessNode != null && lstObjAnalysis != null && lstObjAnalysis.Count > 0)
            {
                // Clearing comes first. If an SLC address below is not a number, Convert.ToInt32
                // throws out of this method with the list only partly rebuilt.
                MeshesInRange[index].DevicesInRange.Clear();
                foreach (FirmwareBinaryAnalysisModelClass objAnalysis in lstObjAnalysis)
                {
                    // Only remote devices and 1-to-2 modules take the gateway's SLC version; other
                    // rows get null.
                    MeshesInRange[index].DevicesInRange.Add(new DevicesAttributes()
                    {
                        meshSLCAddress = Convert.ToInt32(objAnalysis.strSLCAddress),
                        SerialNo = objAnalysis.strSerialNumber,
                        type = objAnalysis.DeviceType,
                        RFFirmwareVersion = objAnalysis.strSoftwareVersion,
                        SlotNum = objAnalysis.strSlotNumber,
                        RFStatus = DeviceStatus.NotAvailable,
                        RFImageIconPath = null,
                        SLCStatus = DeviceStatus.NotAvailable,
                        SLCImageIconPath = null,
                        MeshID = wirelessNode.strMeshID == null ? "NA" : wirelessNode.strMeshID,
                        BrandType = wirelessNode.FirePanelBrand,
                        IsSelected = wirelessNode.isDeviceSelected,
                        HardwareVersion = wirelessNode.strHardwareVersion,
                        RFBootloaderVersion = wirelessNode.strRFBootLoaderVersion,
                        SLCBootloaderVersion = wirelessNode.strSLCBootLoaderVersion,
                        SLCFirmwareVersion = (objAnalysis.DeviceType == NodeType.REMOTE_DEVICE || objAnalysis.DeviceType == NodeType.ONE_TO_TWO_MODULE) ? wirelessNode.strSLCFirmwareVersion : null,

                    });
                }
                // True once every reply item has a row.
                return true;
            }
            return false;
        }


        /// <summary>
        /// Each show creates a new form, and each hide closes the most recent one. A show with no
        /// matching hide leaves a form open; repeated hides on the disposed form are caught.
        /// </summary>
        public void LoadingFormDisplay(bool bShow)
        {
            try
            {
                if (bShow)
                {
                    // A new form is created for every show, and MeshUpgradeMessageVisible picks
                    // its size and text.
                    objLoadingStatusDisplayForm = new LoadingStatusDisplayForm();
                    if (MeshUpgradeMessageVisible)
                    {
                        // The wider form fits the longer analysing message.
                        objLoadingStatusDisplayForm.Size = new System.Drawing.Size(400, 56);
                        objLoadingStatusDisplayForm.labelPleaseWait.Text = "Analyzing Upgrade Feasibility....";
                    }
                    else
                    {
                        objLoadingStatusDisplayForm.Size = new System.Drawing.Size(216, 56);
                        objLoadingStatusDisplayForm.labelPleaseWait.Text = "Please wait....";
                    }
                    objLoadingStatusDisplayForm.Show();
                    objLoadingStatusDisplayForm.BringToFront();
                    objLoadingStatusDisplayForm.ShowInTaskbar = false;
                }
                else if (objLoadingStatusDisplayForm != null)
                {
                    objLoadingStatusDisplayForm.Close();
                    objLoadingStatusDisplayForm.Dispose();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Only the first gateway with a matching serial is updated.
        /// </summary>
        private void SetGetwayAttributesForGatewayOperation(bool bIsLockStatus, WirelessNode wirelessNode)
        {
            try
            {
                // Matches by serial in the live gateway list. A gateway without attributes throws
                // into the catch, and the lock flag is not written.
                for (int index = 0; index < WirelessPlugin.objScanForm.lstGUINodesGateways.Count; index++)
                {
                    if (wirelessNode.SerialNo == WirelessPlugin.objScanForm.lstGUINodesGateways[index].SerialNo)
                    {
                        WirelessPlugin.objScanForm.lstGUINodesGateways[index].gateOnlyAttributes.bIsLocked = bIsLockStatus;
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lock or unlock the Gateway
        /// </summary>
        /// <returns></returns>
        private int LockUnlockGateway(WirelessNode wNode, bool bLockNow)
        {
            try
            {
                // The lock or unlock command is a one-byte payload holding the LockMethod value.
                WirelessPacket objWPacket = new WirelessPacket(wNode);
                objWPacket.MessageType = MessageType.LockUnlock;
                objWPacket.Payload = new byte[1];

                if (bLockNow)
                {
                    objWPacket.Payload[0] = Convert.ToByte(LockMethod.CONFIRMED_COMMAND);
                }                
                else
                {
                    objWPacket.Payload[0] = Convert.ToByte(LockMethod.UNLOCKED);
                }

                // A result of 0 means success and -1 means failure, and each gets its own message;
                // any other result is returned without a message.
                int responseResult = WirelessPlugin.objScanForm.lockUnlockGatewayCode(objWPacket, bLockNow);

                if (responseResult == 0)
                {
                    if (bLockNow)
                    {
                        // Set the selected Gateway as isLocked true
                        SetGetwayAttributesForGatewayOperation(true, wNode);
                        System.Windows.Forms.MessageBox.Show(strLockGatewaymessage, strToolsName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else
                    {                        
                        // Set the selected Gateway as isLocked false
                        SetGetwayAttributesForGatewayOperation(false, wNode);
                        System.Windows.Forms.MessageBox.Show(strUnLockGatewaymessage, strToolsName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);

                    }
                }
                else if(responseResult == -1)
                {
                    if (bLockNow)
                    {
                        System.Windows.Forms.MessageBox.Show(strLockGatewayErrormessage, strToolsName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(strUnLockGatewayErrormessage, strToolsName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                    }
                }

                return responseResult;
            }
            catch
            { 
            }

            // An exception returns -1, the failure code, but without the failure message.
            return -1;
        }

        /// <summary>
        /// Returns true only when the user confirmed, the password was set, and either the pre-3.0
        /// lock command or the 3.0+ magnet confirmation succeeded. The loading form is closed on
        /// every path by finally.
        /// </summary>
        private bool LockGateway(WirelessNode wNode)
        {
            // The locking order is: the confirm and password dialog, then a password change, then
            // the lock itself. Below version 3.0 the lock is a command; from 3.0 up it is a magnet
            // confirmation. A lock is recorded in LockUnLockCommonTracker only on success.
            try
            {
                // One GatewayLock object is created once and reused for every later lock request.
                if(objLockGateway == null)
                {
                    objLockGateway = new GatewayLock();
                }

                // bConfirmedToLock, strPasswordEntered and objWirelessNode are read from this
                // object after the call.
                objLockGateway.SetNodeAndDisplayForm(wNode, false);

                // Declining the dialog returns false at once, with no message from this method.
                if (objLockGateway.bConfirmedToLock)
                {
                    LoadingFormDisplay(true);
                    Application.DoEvents();

                    // The password is changed before the lock is attempted. A failed change closes
                    // the loading form and shows the lock error.
                    if (WirelessPlugin.objScanForm.changePassword(wNode, objLockGateway.strPasswordEntered))
                    {
                        // A gateway version such as NA that cannot be parsed throws into the catch
                        // and returns false.
                        Version appVersion = new Version(wNode.strSoftwareVersion);

                        // Locking From 2_x to 3_x Intermittent flow
                        if ((appVersion.CompareTo(new Version("3.0")) < 0) && (LockUnlockGateway(wNode, true) == 0))
                        {
                            // Example: a 2.6 gateway whose lock command returns 0 is recorded as
                            // locked here, without any magnet step.
                            LockUnLockCommonTracker.Instance.AddToLockingTracker(wNode.SerialNo, true);
                            LoadingFormDisplay(false);
                            Application.DoEvents();
                            return true;
                        }
                        else if ((appVersion.CompareTo(new Version("3.0")) < 0))
                        {
                            // A pre-3.0 gateway whose lock command did not return 0 stops here; a
                            // result of -1 has already shown its failure message.
                            return false;
                        }

                        //Magnet
                        WirelessPlugin.objScanForm.scanOffON(true);

                        // From 3.0 up, the lock waits for magnet confirmation in a modal timer
                        // dialog, and the timer is also published on the scan form.
                        MagnetActivationTimer magnetActivationTimer = new MagnetActivationTimer(objLockGateway.objWirelessNode, MagnetLockStatus.CONFIRMED);
                        WirelessPlugin.objScanForm.fMagnetTimer = magnetActivationTimer;

                        WirelessPlugin.objScanForm.scanOffON(true);
                        // Only an OK result with the magnet check passed counts as locked. Any
                        // other dialog result returns false without a message.
                        if (magnetActivationTimer.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                        {
                            if (magnetActivationTimer.bMagnetPassed)
                            {
                                LockUnLockCommonTracker.Instance.AddToLockingTracker(wNode.SerialNo, true);
                                LoadingFormDisplay(false);
                                Application.DoEvents();
                                return true;
                            }
                            else
                            {
                                // Show as magnet not completed(failed due to timer expiry case mostely) Message 
                                System.Windows.MessageBox.Show("Magnet not Verified. Verify the gateway is in range and try again.", strToolsName, MessageBoxButton.OK, MessageBoxImage.Information);
                                return false;
                            }
                        }                        
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        LoadingFormDisplay(false);
                        Application.DoEvents();
                        System.Windows.Forms.MessageBox.Show(strLockGatewayErrormessage, strToolsName, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Information);
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            { return false; }
            finally
            {
                // Paths that already closed the form close it again here; LoadingFormDisplay
                // catches any error from that second close.
                LoadingFormDisplay(false);
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Returns the extracted pack folder on success, "cancelled" when the dialog is dismissed,
        /// and null on any failure. Callers depend on these three distinct results.
        /// </summary>
        private string ImportServicePack()
        {
            //Choose File
            try
            {
                string fileName = null;
                // This is the WPF dialog from Microsoft.Win32, whose ShowDialog returns a nullable
                // bool.
                OpenFileDialog openFileDialog = new OpenFileDialog();
                openFileDialog.Filter = "Service Pack Zip file (*.zip)|*.zip";
                // The dialog starts in the user's documents folder.
                openFileDialog.InitialDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                bool? result = openFileDialog.ShowDialog();
                if (result == true)
                {
                    fileName = openFileDialog.FileName;

                    var sourceFile = fileName;

                    if (!string.IsNullOrWhiteSpace(sourceFile) && File.Exists(sourceFile))
                    {
                        // The extension test repeats the dialog filter, because a typed file name
                        // is not bound by it.
                        var fileExtension = Path.GetExtension(sourceFile).ToLower();

                        if (fileExtension == ".zip")
                        {
                            #region Copy file to service pack directory
                            // The pack folder is named after the zip: Pack1.zip goes to a Pack1
                            // folder under the service pack base path.
                            String fileDestinationPath = Path.Combine(FirmwareFileHelper.GetServicePackBasePath(), Path.GetFileNameWithoutExtension(sourceFile));

                            try
                            {
                                // Any extraction error shows the invalid pack message and returns
                                // null.
                                FirmwareFileHelper.UnZip(fileName, fileDestinationPath);
                            }
                            catch
                            {
                                System.Windows.MessageBox.Show(invalidSPErrMessage, strToolsName, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                                return null;
                            }

                            String serviceConfigFilePath = Path.Combine(fileDestinationPath, "servicepack.config");

                            // Zips that wrap their contents in a folder named after the zip are
                            // also accepted, by looking one level deeper for servicepack.config.
                            if (!File.Exists(serviceConfigFilePath))
                            {
                                // Example: a Pack1.zip holding a Pack1 folder gives
                                // Pack1\Pack1\servicepack.config.
                                fileDestinationPath = Path.Combine(fileDestinationPath, Path.GetFileNameWithoutExtension(sourceFile));
                                serviceConfigFilePath = Path.Combine(fileDestinationPath, "servicepack.config");
                                if (!File.Exists(serviceConfigFilePath))
                                {
                                    // No message is shown here; LoadFirmwareVersionFiles shows the
                                    // invalid pack message for a null result.
                                    return null;
                                }
                            }

                            try
                            {
                                XmlDocument servicePackDoc = new XmlDocument();
                                // With the resolver cleared, the loader does not fetch external
                                // DTDs or entities named in the config.
                                servicePackDoc.XmlResolver = null;
                                servicePackDoc.Load(serviceConfigFilePath);
                                // Each Firmware element under ServicePack/FirmwareDetails becomes
                                // one FirmwareFile.
                                XmlNodeList servicePackNodes = servicePackDoc.DocumentElement.SelectNodes("/ServicePack/FirmwareDetails/Firmware");

                                IList<FirmwareFile> firmwareFiles = new List<FirmwareFile>();

                                foreach (XmlNode firmwareNode in servicePackNodes)
                                {
                                    // A missing flag element, or text that is not true or false,
                                    // leaves the flag false.
                                    bool isBootLoader = false;
                                    if (firmwareNode.SelectSingleNode("IsBootloader") != null)
                                    {
                                        Boolean.TryParse(firmwareNode.SelectSingleNode("IsBootloader").InnerText, out isBootLoader);
                                    }

                                    bool isBootLoaderFor3To4 = false;
                                    if (firmwareNode.SelectSingleNode("IsBootloaderFor3To4") != null)
                                    {
                                        Boolean.TryParse(firmwareNode.SelectSingleNode("IsBootloaderFor3To4").InnerText, out isBootLoaderFor3To4);
                                    }

                                    bool isBootLoaderFor4To3 = false;
                                    if (firmwareNode.SelectSingleNode("IsBootloaderFor4To3") != null)
                                    {
                                        Boolean.TryParse(firmwareNode.SelectSingleNode("IsBootloaderFor4To3").InnerText, out isBootLoaderFor4To3);
                                    }

                                    // DeviceType and Type are parsed case-insensitively. A missing
                                    // DeviceType, FileName, Type or Version element throws, and
                                    // the catch shows the invalid pack message.
                                    FirmwareFile firmwareFile = new FirmwareFile
                                    {
                                        DeviceType = (FirmwareBinDeviceType)Enum.Parse(typeof(FirmwareBinDeviceType), firmwareNode.SelectSingleNode("DeviceType").InnerText, true),
                                        FileName = firmwareNode.SelectSingleNode("FileName").InnerText,
                                        Type = (FirmwareBinType)Enum.Parse(typeof(FirmwareBinType), firmwareNode.SelectSingleNode("Type").InnerText, true),
                                        Version = firmwareNode.SelectSingleNode("Version").InnerText,
                                        IsBootloader = isBootLoader,
                                        IsBootloaderFor3To4 = isBootLoaderFor3To4,
                                        IsBootloaderFor4To3 = isBootLoaderFor4To3
                                    };
                                    // Every listed file name must stay inside the extracted
                                    // folder. One bad entry rejects the whole pack before any file
                                    // is copied.
                                    if (!IsRelativePathInsideFolder(fileDestinationPath, firmwareFile.FileName))
                                    {
                                        throw new InvalidDataException("Invalid firmware file name in service pack configuration.");
                                    }
                                    firmwareFiles.Add(firmwareFile);
                                }
                                // Copying starts only after every entry has passed the path check
                                // above.
                                foreach (FirmwareFile firmwareFile in firmwareFiles)
                                {
                                    String fileToBeMoved = Path.Combine(fileDestinationPath, firmwareFile.FileName);

                                    // Files go to one folder per device type and bin type. Entries
                                    // with any other combination are listed but not copied.
                                    switch (firmwareFile.DeviceType)
                                    {
                                        case FirmwareBinDeviceType.Gateway:
                                            if (firmwareFile.Type == FirmwareBinType.GatewaySLC)
                                            {
                                                // Copies overwrite existing files of the same name
                                                // in the shared firmware folders.
                                                File.Copy(fileToBeMoved, Path.Combine(FirmwareFileHelper.GetFirmwareFilesBasePath(), @"Gateway\SLC\" + firmwareFile.FileName), true);
                                            }
                                            else if (firmwareFile.Type == FirmwareBinType.GatewayRF)
                                            {
                                                File.Copy(fileToBeMoved, Path.Combine(FirmwareFileHelper.GetFirmwareFilesBasePath(), @"Gateway\RF\" + firmwareFile.FileName), true);
                                            }
                                            break;

                                        case FirmwareBinDeviceType.DisplayDriver:
                                            if (firmwareFile.Type == FirmwareBinType.DisplayDriverSBUS)
                                            {
                                                // Path.Combine keeps the trailing separator, so
                                                // appending the name gives the same path as
                                                // combining it.
                                                File.Copy(fileToBeMoved, Path.Combine(FirmwareFileHelper.GetFirmwareFilesBasePath(), @"DisplayDriver\SBUS\") + firmwareFile.FileName, true);
                                            }
                                            else if (firmwareFile.Type == FirmwareBinType.GatewayRF)
                                            {
                                                File.Copy(fileToBeMoved, Path.Combine(FirmwareFileHelper.GetFirmwareFilesBasePath(), @"DisplayDriver\RF\") + firmwareFile.FileName, true);
                                            }
                                            break;

                                        case FirmwareBinDeviceType.Device:
                                            if (firmwareFile.Type == FirmwareBinType.DeviceSP3T)
                                            {
                                                File.Copy(fileToBeMoved, Path.Combine(FirmwareFileHelper.GetFirmwareFilesBasePath(), @"Device\SP3T\") + firmwareFile.FileName, true);
                                            }
                                            else if (firmwareFile.Type == FirmwareBinType.DeviceSP4T)
                                            {
                                                File.Copy(fileToBeMoved, Path.Combine(FirmwareFileHelper.GetFirmwareFilesBasePath(), @"Device\SP4T\") + firmwareFile.FileName, true);
                                            }
                                            break;
                                        default:
                                            break;
                                    }
                                }
                                // A config with no firmware entries counts as invalid and returns
                                // null.
                                if (firmwareFiles.Count > 0)
                                {
                                    // LoadFirmwareVersionFiles looks up the pack whose Name equals
                                    // this returned value.
                                    return fileDestinationPath;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Any parse, path or copy failure shows the invalid pack message
                                // and falls through to return null. Files copied before the
                                // failure stay where they are.
                                System.Windows.MessageBox.Show(invalidSPErrMessage, strToolsName, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                            }
                            #endregion
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(invalidSPErrMessage, strToolsName, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                        }
                    }
                }
                else
                {
                    // Any dialog result other than true, null included, counts as cancelled.
                    return "cancelled";
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show("Something went wrong. " + invalidSPErrMessage, strToolsName, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
            }
            return null;
        }

        /// <summary>
        /// Rejects rooted names and any that resolve outside the folder. For example, "..\x.bin"
        /// fails. The trailing separator keeps a sibling such as "SP10" from matching the folder
        /// "SP1".
        /// </summary>
        private static bool IsRelativePathInsideFolder(string folder, string relativePath)
        {
            // Null, empty and rooted names are refused before any path is built.
            if (string.IsNullOrEmpty(relativePath) || Path.IsPathRooted(relativePath))
            {
                return false;
            }
            // An empty folder stands for the current directory.
            string fullFolder = Path.GetFullPath(string.IsNullOrEmpty(folder) ? "." : folder)
                .TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // Path.Combine would discard the folder for a rooted name; the check above rules that
            // out first.
            string fullPath = Path.GetFullPath(Path.Combine(fullFolder, relativePath));
            // Example: the folder Pack1 with the name bins\a.bin resolves to Pack1\bins\a.bin
            // under the same parent, which starts with the folder plus its separator and passes.
            // The comparison ignores case.
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Handles the Choose File entry. It imports a zip, then either restores the old choice on
        /// cancel or lists and selects the new pack. A null result from the import shows the
        /// invalid pack message.
        /// </summary>
        private void LoadFirmwareVersionFiles()
        {
            try
            {
                // The result is a folder path, the text cancelled, or null.
                string returnValue = ImportServicePack();

                // The text cancelled is non-empty, so it enters this branch and is handled below.
                if (!string.IsNullOrWhiteSpace(returnValue))
                {
                    // This local list shadows the field and is only used to find the imported
                    // pack. The field keeps an unfiltered copy.
                    var servicePacks = FirmwareFileHelper.GetAvailableServicePacks();
                    //Keeping a copy of servicepacks
                    this.servicePacks = FirmwareFileHelper.GetAvailableServicePacks();

                    // SP files filtered on 3_0_0 and above
                    Version version = new Version("3.0.0");
                    // Example: with packs 2.5.0, 3.0.0 and 3.1.2, only the 2.5.0 pack is removed,
                    // since 3.0.0 compares greater than it.
                    for (int i = servicePacks.Count - 1; i >= 0; i--)
                    {
                        Version servicePackVersion = new Version(servicePacks[i].Version);
                        // Walking the list backward lets packs below 3.0.0 be removed without
                        // skipping the entry that follows each removal.
                        if (version.CompareTo(servicePackVersion) > 0)
                        {
                            servicePacks.RemoveAt(i);
                        }
                    }

                    ServicePack objServicePack = new ServicePack();

                    try
                    {
                        //Mesh Image file selected Cancel, Select the previously selected SP file
                        if (returnValue == "cancelled")
                        {
                            // Device statuses are reset before the old index is restored.
                            ClearcmbBoxFirmwareVersionSelection();
                            // Restores the previous selection after a cancel. Index -1 clears the
                            // selection.
                            cmbBoxFirmwareVersion.SelectedIndex = firmwareVersionFileSelectedIndex;
                        }
                        else
                        {
                            // First throws when no remaining pack has this Name, for example when
                            // the imported pack is below 3.0.0; the surrounding catch then leaves
                            // the combo box as it was.
                            objServicePack = servicePacks.First(item => item.Name == returnValue);

                            try
                            {
                                Version servicePackVersion = new Version(objServicePack.Version);
                                // The indexer adds the entry, or overwrites the label of a pack
                                // with the same Name.
                                dictFirmwareVersionsFiles[objServicePack.Name] = string.Format("Version {0}.{1} (SP {2})", servicePackVersion.Major, servicePackVersion.Minor, servicePackVersion.Build);

                                // A Dictionary sends no change notifications, so ItemsSource is
                                // cleared and set again to make the combo box re-read it.
                                cmbBoxFirmwareVersion.ItemsSource = null;
                                cmbBoxFirmwareVersion.ItemsSource = dictFirmwareVersionsFiles;

                                cmbBoxFirmwareVersion.SelectedValuePath = "Key";
                                cmbBoxFirmwareVersion.DisplayMemberPath = "Value";

                                // "Choose File" is the last entry, so this index selects it and
                                // raises SelectionChanged for it again.
                                cmbBoxFirmwareVersion.SelectedIndex = cmbBoxFirmwareVersion.Items.Count - 1;
                                // The load handler rebuilds the list from disk, so the imported
                                // pack is listed only if it passes the signature check there.
                                cmbBoxFirmwareVersion_Loaded(cmbBoxFirmwareVersion, new RoutedEventArgs());
                            }
                            catch
                            {
                            }
                        }
                    }
                    catch (Exception e)
                    {
                    }
                }
                else
                {
                    System.Windows.MessageBox.Show(invalidSPErrMessage, strToolsName, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// To clear cmbBoxFirmwareVersion and preset devicatttr on reselection of sp
        /// </summary>
        internal void ClearcmbBoxFirmwareVersionSelection()
        {
            try
            {
                // Resets the per-device results of every mesh whose gateway is still in the scan
                // list.
                for (int i = WirelessPlugin.objScanForm.lstGUINodesGateways.Count, iGatewayIndex = 0; iGatewayIndex < i; iGatewayIndex++)
                {
                    if (iGatewayIndex > (WirelessPlugin.objScanForm.lstGUINodesGateways.Count - 1))
                    {
                        break;
                    }

                    WirelessNode wirelessNode = WirelessPlugin.objScanForm.lstGUINodesGateways[iGatewayIndex];
                    int iMeshindex = MeshesInRange.IndexOf(MeshesInRange.Where(x => x.GatewaySerialNo == wirelessNode.SerialNo.ToString()).FirstOrDefault());
                    if (iMeshindex >= 0)
                    {
                        foreach (var device in MeshesInRange[iMeshindex].DevicesInRange)
                        {
                            // These flags and versions are cleared for every row, low battery rows
                            // included.
                            device.IsRFUpgrade = false;
                            device.IsRFDowngrade = false;
                            device.RFFirmwareAvailableVersion = "";
                            device.SLCFirmwareAvailableVersion = "";
                            device.IsCompatible = false;
                            // A Low_Battery RF status survives the reset, so the mesh's
                            // empty-battery devices stay flagged across pack changes.
                            if (device.RFStatus != DeviceStatus.Low_Battery)
                            {
                                device.RFStatus = DeviceStatus.NotAvailable;
                                device.RFImageIconPath = null;
                                device.IsRFUpgrade = false;
                                device.IsRFDowngrade = false;
                                device.SLCStatus = DeviceStatus.NotAvailable;
                                device.SLCImageIconPath = null;
                                device.IsSLCUpgrade = false;
                                device.IsSLCDowngrade = false;
                            }
                            else
                            {
                                // Low battery rows keep their status and error icon; only their
                                // SLC side is reset.
                                device.RFStatus = DeviceStatus.Low_Battery;
                                device.RFImageIconPath = new BitmapImage(uriErrorStatusIcon);
                                device.SLCStatus = DeviceStatus.NotAvailable;
                                device.SLCImageIconPath = null;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Rebuilds the list, restores the selected mesh and analyses it, then reloads the pack
        /// list, picks the pack, classifies the devices and recomputes their statuses, in that
        /// order.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The in-progress guard applies only to real button clicks. Internal calls pass
                // other senders and always refresh.
                if (sender is System.Windows.Controls.Button)
                {
                    if (WirelessPlugin.objScanForm.bIsMeshUpdateInProgress || WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress)
                    {
                        return;
                    }
                }                
                // No reboot message is shown from this path.
                RefreshOverTheMeshUpdateUserControlUI(false);
                MeshDetails objMeshDetails = RetainDeviceSelection();
                if (objMeshDetails != null && objMeshDetails.GatewaySerialNo != string.Empty)
                {
                    SelectedMeshMUAnalysis(objMeshDetails);
                    // The pack list is reloaded after the analysis, so servicePacks is fresh when
                    // SelectServicePack runs next. When a matching in-progress label is found,
                    // this reload also runs the whole refresh chain once more.
                    cmbBoxFirmwareVersion_Loaded(cmbBoxFirmwareVersion, new RoutedEventArgs());
                    SelectServicePack();
                    AssignDeviceType();
                    CheckForFirmwareUpdates();
                    MeshesInRange[MeshesInRange.IndexOf(objMeshDetails)].SelectedGateway = true;
                }
                // The timestamp is written even when no mesh was selected.
                txtRefreshTimeStamp.Text = DateTime.Now.ToString() + " ";
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns the first mesh whose gateway is marked selected in the scan list, or null. This
        /// is how the selection is restored after a rebuild.
        /// </summary>
        private MeshDetails RetainDeviceSelection()
        {
            try
            {
                // The first mesh in list order wins, and meshes whose gateway has left the scan
                // list are skipped.
                foreach (var device in MeshesInRange)
                {
                    WirelessNode gatewayNode = WirelessPlugin.objScanForm.lstGUINodesGateways.Where(x => x.SerialNo == device.GatewaySerialNo).FirstOrDefault();
                    if (gatewayNode != null && gatewayNode.isDeviceSelected == true)
                    {
                        return device;
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Selecting a mesh runs the analysis, picks the device RF file, classifies the devices and
        /// recomputes their statuses, then mirrors the result back into the radio button.
        /// </summary>
        private void radbtnSelectMesh_Checked(object sender, RoutedEventArgs e)
        {
            RadioButton radBtn = sender as RadioButton;
            if (radBtn != null)
            {
                // While an update is running, selecting is refused. The message is shown once;
                // after that every later check is silently reverted.
                if ((((WirelessPlugin.objScanForm.bIsMeshUpdateInProgress || WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress) && !WirelessPlugin.objScanForm.bIsMUSessionValid && !IsMeshUpdateInProgressPopUpAlreadyShown))
                    || (WirelessPlugin.objScanForm.bIsMeshUpdateInProgress && !IsMeshUpdateInProgressPopUpAlreadyShown))
                {
                    // Example: with update commands running, a valid session and no mesh update
                    // flag, both conditions fail, so the selection goes ahead.
                    System.Windows.MessageBox.Show(strMeshUpateInProgress, "SWIFT Tools", MessageBoxButton.OK, MessageBoxImage.Information);

                    // The check is undone before the flag is set, so the message appears only on
                    // this first refusal.
                    radBtn.IsChecked = false;
                    IsMeshUpdateInProgressPopUpAlreadyShown = true;
                    return;
                }
                if (IsMeshUpdateInProgressPopUpAlreadyShown)
                {
                    radBtn.IsChecked = false;
                    return;
                }

                // A pack must be chosen first (index -1 means none), because analysis and
                // comparison need its files.
                if (firmwareVersionFileSelectedIndex != -1)
                {
                    // The button's Tag holds the gateway serial that keys both the mesh list and
                    // the scan list.
                    if (MeshesInRange.Where(x => x.GatewaySerialNo == radBtn.Tag.ToString()).FirstOrDefault() != null)
                    {

                        int iMeshIndex = MeshesInRange.IndexOf(MeshesInRange.Where(x => x.GatewaySerialNo == radBtn.Tag.ToString()).FirstOrDefault());

                        if (WirelessPlugin.objScanForm.lstGUINodesGateways.Where(x => x.SerialNo == radBtn.Tag.ToString()).FirstOrDefault() != null)
                        {
                            int index = WirelessPlugin.objScanForm.lstGUINodesGateways.IndexOf(WirelessPlugin.objScanForm.lstGUINodesGateways.Where(x => x.SerialNo == radBtn.Tag.ToString()).FirstOrDefault());
                            // The scan-list selection mirrors the radio state, which
                            // RetainDeviceSelection reads after the next rebuild.
                            WirelessPlugin.objScanForm.lstGUINodesGateways[index].isDeviceSelected = (radBtn.IsChecked == true);
                        }
                        MeshesInRange[iMeshIndex].SelectedGateway = (radBtn.IsChecked == true);
                        this.Cursor = Cursors.Wait;
                        lstVwGatewaysInRangeSelectedItem = MeshesInRange[iMeshIndex];


                        // servicePack is not re-picked here; it stays as the last SelectionChanged
                        // or refresh left it.
                        SelectedMeshMUAnalysis(MeshesInRange[iMeshIndex]);
                        GetSelectedFirmwareFile();
                        AssignDeviceType();
                        CheckForFirmwareUpdates();
                        // The radio state follows the analysis result, so a failed lock or
                        // analysis leaves it unchecked.
                        radBtn.IsChecked = MeshesInRange[iMeshIndex].SelectedGateway;
                        this.Cursor = Cursors.Arrow;
                    }
                }
                else
                {
                    // Without a chosen pack, the check is undone and the invalid pack message is
                    // shown.
                    radBtn.IsChecked = false;
                    System.Windows.MessageBox.Show(invalidSPErrMessage, strToolsName, System.Windows.MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
        }

        /// <summary>
        /// Mirrors an unchecked radio button into the scan list and the mesh row; no analysis runs.
        /// </summary>
        private void radbtnSelectMesh_Unchecked(object sender, RoutedEventArgs e)
        {
            RadioButton radBtn = sender as RadioButton;
            if (radBtn != null)
            {
                if (WirelessPlugin.objScanForm.lstGUINodesGateways.Where(x => x.SerialNo == radBtn.Tag.ToString()).FirstOrDefault() != null)
                {
                    int index = WirelessPlugin.objScanForm.lstGUINodesGateways.IndexOf(WirelessPlugin.objScanForm.lstGUINodesGateways.Where(x => x.SerialNo == radBtn.Tag.ToString()).FirstOrDefault());
                    WirelessPlugin.objScanForm.lstGUINodesGateways[index].isDeviceSelected = (radBtn.IsChecked == true);
                }

                if (MeshesInRange.Where(x => x.GatewaySerialNo == radBtn.Tag.ToString()).FirstOrDefault() != null)
                {
                    int iMeshIndex = MeshesInRange.IndexOf(MeshesInRange.Where(x => x.GatewaySerialNo == radBtn.Tag.ToString()).FirstOrDefault());
                    MeshesInRange[iMeshIndex].SelectedGateway = (radBtn.IsChecked == true);
                }
            }
        }

        private void imgUpgradeIcon_Loaded(object sender, RoutedEventArgs e)
        {
            Image imgUpgradeIcon = sender as Image;
            if (imgUpgradeIcon != null)
            {
                imgUpgradeIcon.Source = new BitmapImage(uriUpgradeIcon);
            }
        }

        private void imgDowngradeIcon_Loaded(object sender, RoutedEventArgs e)
        {
            Image imgDowngradeIcon = sender as Image;
            if (imgDowngradeIcon != null)
            {
                imgDowngradeIcon.Source = new BitmapImage(uriDowngradeIcon);
            }
        }

        private void lstVwMeshDevicesInRange_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
        }

        /// <summary>
        /// Builds the tooltip on hover. A gateway serial gets the full gateway tooltip, and a
        /// device serial gets a shorter one without brand or version.
        /// </summary>
        private void imgDeviceInfoIcon_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image imgDeviceInfoIcon = sender as Image;
            WirelessNode wirelessNode = null;
            DevicesAttributes deviceAttribute = null;
            if (imgDeviceInfoIcon != null)
            {
                // The gateway list is checked first. A serial found there gets a full gateway
                // tooltip, otherwise the device row found in any mesh is used.
                wirelessNode = WirelessPlugin.objScanForm.lstGUINodesGateways.Where(iSlNo => iSlNo.SerialNo == imgDeviceInfoIcon.Tag.ToString()).FirstOrDefault();
                if (wirelessNode != null)
                {
                    imgDeviceInfoIcon.ToolTip = new Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip.DeviceTextToolTip
                        (new DeviceTextTooltipData("Mesh", wirelessNode.FirePanelBrand.ToString(), wirelessNode.SerialNo, wirelessNode.iSLCAddress.ToString(), string.Empty, wirelessNode.Type, wirelessNode.strSoftwareVersion, "", wirelessNode, ""), false);
                }
                else
                {
                    deviceAttribute = null;
                    // Meshes are searched in order, and the first one holding the serial is used.
                    for (int ind = 0; ind < MeshesInRange.Count; ind++)
                    {
                        deviceAttribute = MeshesInRange[ind].DevicesInRange.Where(dev => dev.SerialNo == imgDeviceInfoIcon.Tag.ToString()).FirstOrDefault();
                        wirelessNode = WirelessPlugin.objScanForm.lstGUINodesGateways.Where(iSlNo => iSlNo.SerialNo == MeshesInRange[ind].GatewaySerialNo).FirstOrDefault();
                        if (deviceAttribute != null)
                        {
                            break;
                        }
                    }

                    if (deviceAttribute != null)
                    {
                        imgDeviceInfoIcon.ToolTip = new Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip.DeviceTextToolTip
                            (new DeviceTextTooltipData("Mesh", string.Empty, deviceAttribute.SerialNo, deviceAttribute.meshSLCAddress.ToString(), string.Empty, deviceAttribute.type, "", "", null, ""), false);
                    }
                }
            }
        }

        private void imgDeviceInfoIcon_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image imgDeviceInfoIcon = sender as Image;
            if (imgDeviceInfoIcon != null)
            {
                // The tooltip is cleared on leave so the next hover builds a fresh one.
                imgDeviceInfoIcon.ToolTip = null;
            }
        }

        private void lstVwGatewaysInRange_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (WirelessPlugin.objScanForm.bIsMeshUpdateInProgress || WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress)
            {
                return;
            }
        }

        #endregion "User Control specific events"

        #region "Inherited Methods"

        public void Dispose()
        {
        }

        #endregion "Inherited Methods"

       
        private void lstVwGatewaysInRange_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // While an update is running, key presses pass through untouched, arrows included.
            if (WirelessPlugin.objScanForm.bIsMeshUpdateInProgress || WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress)
            {
                return;
            }

            // Down and Right are swallowed so keyboard navigation cannot move the selection.
            if ((e.Key == System.Windows.Input.Key.Down) || (e.Key == System.Windows.Input.Key.Right))           
            {
                e.Handled = true;
            }
        }  
    }
}
