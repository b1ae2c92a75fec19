/*
 * Defines the data classes of the over-the-mesh firmware update: a service pack with its firmware
 * images, the meshes in range, and each mesh's devices with their current and available RF and SLC
 * firmware, bootloader versions, file paths, upgrade or downgrade flags and status. MeshDetails
 * keeps its devices in an ObservableCollection, so a bound list follows additions and removals,
 * and keeps the raw analysis records next to them. The classes only store values and check
 * nothing.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate
{
    // The over-the-mesh update model: the fields the update control and the scan form read and
    // write.

    /// <summary>One device of a mesh in the over-the-mesh update list.</summary>
    public class DevicesAttributes
    {
        public string SerialNo { get; set; }
        public NodeType type { get; set; }
        public int meshSLCAddress { get; set; }
        public int SlotNum { get; set; }
        public string MeshID { get; set; }
        public FireBrand BrandType { get; set; }
        public FirmwareBinDeviceType DeviceType { get; set; }
        public string HardwareVersion { get; set; }
        public bool IsSelected { get; set; }
        public bool IsLocked { get; set; }
        public bool IsCompatible { get; set; }
        /// <summary>
        /// IsSelected, IsLocked, IsCompatible and IsFirmwareUpdateNotAllowed are independent flags;
        /// IneligibleTooltip carries the text for a device that cannot be updated.
        /// </summary>
        public bool IsFirmwareUpdateNotAllowed { get; set; }
        public string IneligibleTooltip { get; set; }
        public bool IsRFUpgrade { get; set; }
        public bool IsRFDowngrade { get; set; }
        public bool IsSLCUpgrade { get; set; }
        public bool IsSLCDowngrade { get; set; }
        public string RFFirmwareVersion { get; set; }
        public string RFFirmwareAvailableVersion { get; set; }
        public string RFFirmwareUpdateFilePath { get; set; }
        public FirmwareBinType RFFirmwareBinType { get; set; }
        public string RFBootloaderVersion { get; set; }
        public string RFBootloaderFirmwareAvailableVersion { get; set; }
        public string RFBootloaderFirmwareUpdateFilePath { get; set; }
        /// <summary>
        /// Besides the general RF bootloader image, a device has separate bootloader versions and
        /// paths for the 3-to-4 and 4-to-3 cases.
        /// </summary>
        public string RFBootloaderFor3To4FirmwareAvailableVersion { get; set; }
        public string RFBootloaderFor3To4FirmwareUpdateFilePath { get; set; }
        public string RFBootloaderFor4To3FirmwareAvailableVersion { get; set; }
        public string RFBootloaderFor4To3FirmwareUpdateFilePath { get; set; }
        public bool isSameRFBootloaderVersion { get; set; }
        public DeviceStatus RFStatus { get; set; }
        // The icons are kept as object, so that this class (and the scan form's lists of it) load
        // where WPF does not run; only reading or writing an icon touches WPF.
        private object objRFImageIconPath;
        /// <summary>
        /// The getter casts the stored object back, so an unset icon reads as null; the setter
        /// stores any ImageSource unchanged.
        /// </summary>
        public ImageSource RFImageIconPath { get { return (ImageSource)objRFImageIconPath; } set { objRFImageIconPath = value; } }
        public string SLCFirmwareVersion { get; set; }
        public string SLCFirmwareAvailableVersion { get; set; }
        public string SLCFirmwareUpdateFilePath { get; set; }
        public FirmwareBinType SLCFirmwareBinType { get; set; }
        public string SLCBootloaderVersion { get; set; }
        public string SLCBootloaderFirmwareAvailableVersion { get; set; }
        public string SLCBootloaderFirmwareUpdateFilePath { get; set; }
        public bool isSameSLCBootloaderVersion { get; set; }
        public DeviceStatus SLCStatus { get; set; }
        private object objSLCImageIconPath;
        public ImageSource SLCImageIconPath { get { return (ImageSource)objSLCImageIconPath; } set { objSLCImageIconPath = value; } }
    }

    /// <summary>One firmware image of a service pack (servicepack.config).</summary>
    public class FirmwareFile
    {
        public FirmwareBinDeviceType DeviceType { get; set; }
        public FirmwareBinType Type { get; set; }
        public string FileName { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// The three flags tell which kind of image this is; the supported lists hold the
        /// bootloader and hardware versions the image accepts, as strings.
        /// </summary>
        public bool IsBootloader { get; set; }
        public bool IsBootloaderFor3To4 { get; set; }
        public bool IsBootloaderFor4To3 { get; set; }
        public List<string> BootloaderVersionSupported { get; set; }
        public List<string> HardwareVersionSupported { get; set; }
    }

    /// <summary>An imported service pack: its name, version and firmware images.</summary>
    public class ServicePack
    {
        public string Name { get; set; }
        public string Version { get; set; }
        public IList<FirmwareFile> FirmwareFiles { get; set; }
    }

    /// <summary>One mesh (gateway) in range, with its devices and update state.</summary>
    public class MeshDetails
    {
        public string GatewaySerialNo { get; set; }
        public string GatewaySLC { get; set; }
        public string MeshID { get; set; }
        /// <summary>
        /// Count and progress are kept as text, ready for display.
        /// </summary>
        public string DevicesCount { get; set; }
        public bool SelectedGateway { get; set; }
        public bool IsRadioButtonEnabled { get; set; }
        public string PercentComplete { get; set; }
        private object objProgressUpdateGoingOn;
        /// <summary>
        /// Held as object too; when never set, the getter returns default(Visibility), which is
        /// Visible, and setting boxes the value.
        /// </summary>
        public System.Windows.Visibility ProgressUpdateGoingOn { get { return objProgressUpdateGoingOn == null ? default(System.Windows.Visibility) : (System.Windows.Visibility)objProgressUpdateGoingOn; } set { objProgressUpdateGoingOn = value; } }
        public MeshOverallStatus Status { get; set; }
        public ObservableCollection<DevicesAttributes> DevicesInRange { get; set; }
        /// <summary>
        /// The raw analysis records of the same devices whose display form is in DevicesInRange.
        /// </summary>
        public List<FirmwareBinaryAnalysisModelClass> FirmwareBinaryAnalysisCollection { get; set; }
    }
}
