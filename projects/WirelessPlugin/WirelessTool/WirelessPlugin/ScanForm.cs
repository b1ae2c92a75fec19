/*
 * Runs over-the-mesh firmware updates for the RF and SLC parts of a single wireless device, and
 * shows the result as a status value and icon on the device's row. UpdateRF and UpdateSLC each
 * expect the device's status to be UPLOADING. Each can first load a bootloader image, then polls
 * the mesh until the node is connected again, and then loads the application image. Every outcome,
 * including a thrown exception, goes through UpdateRFStatus or UpdateSLCStatus, which turn the
 * numeric return code into a DeviceStatus and icon. All four methods do nothing unless the scan
 * form's firmware-update-in-progress flag is set, and they share parsed version fields stored on
 * the form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using ToolFramework;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Threading;
using System.Threading;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : ToolFramework.CustomWindow
    {
        #region CheckStatus
        /// <summary>
        /// method to update RF firmware of he devices
        /// </summary>
        private void UpdateRF(ref WirelessNode wnode, ref DevicesAttributes device, ref OverTheMeshUpdateWinformHost winHost, ref int iRetValue)
        {
            // Set to true only after a bootloader image has been sent. It makes the code below
            // wait for the node to reconnect before the application image is loaded.
            bool checknodestate = false;            
            // Clearing this flag on the shared scan form stops a pending RF update before it
            // starts; UpdateRFStatus checks the same flag again.
            if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress)
            {
                // The available versions are parsed only when both strings are present. Otherwise
                // the form's version fields keep whatever values an earlier call left in them.
                if ((device.RFBootloaderFirmwareAvailableVersion != null) && (device.RFFirmwareAvailableVersion != null))
                {
                    verBootRFAvailableFirmwareVersion = new Version(device.RFBootloaderFirmwareAvailableVersion);
                    verDeviceRFAvailableFirmwareVersion = new Version(device.RFFirmwareAvailableVersion);
                }

                try
                {
                    // Only a device in the UPLOADING state is processed, so calling this again for
                    // a device that is already WAITING or finished does nothing.
                    if (device.RFStatus == DeviceStatus.UPLOADING)
                                             {
                        // The status and icon change to WAITING with a progress animation before
                        // any long device traffic begins. A failure further down replaces them
                        // through UpdateRFStatus.
                        device.RFStatus = DeviceStatus.WAITING;
                        device.RFImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriProgressGIFIcon);
                        // The RF bootloader stage runs only for the region matched by this code.
                        // In any other region the method goes straight to the application update.
                        if (WirelessPlugin.GetActiveRegionCode() == ToolGlobals.I_NA_REGION_CODE)
                        {
                            // The node is looked up again by serial number rather than using the
                            // one passed in, because the mesh list can change between scans. The
                            // new reference is written back to the caller through ref.
                            wnode = this.getWirelessNode(device.SerialNo);
                            if (wnode == null)
                            {
                                // A fresh Exception object is passed only so the logger has
                                // something to record. The useful information is in the message
                                // text.
                                WirelessPlugin.Log("BackgroundScan", "UpdateRF", new Exception(), enmExceptionType.INFO, "RFBootloaderUpdate-SLC:null");
                                iRetValue = (int)LoadCommStatus.InitializeSLCNodeFailure;
                                UpdateRFStatus(ref device, ref winHost, ref iRetValue);
                                return;
                            }
                            // Written as "!= true" so that a null value on this bool? property
                            // also leads to a bootloader check.
                            if (device.isSameRFBootloaderVersion != true)
                            {
                                // A connected node that reports an empty RF bootloader version
                                // string gets the bootloader image with no version comparison. No
                                // version string is available to compare against.
                                if ((wnode.State == NodeState.Connected) && (wnode.strRFBootLoaderVersion == ""))
                                {
                                    WirelessPlugin.Log("BackgroundScan", "UpdateRF", new Exception(), enmExceptionType.INFO, "RFBootloaderUpdate-SLC:" + wnode.iSLCAddress.ToString());
                                    // In this file the third argument is false for RF and true for
                                    // SLC. The fifth argument is true for bootloader images and
                                    // false for application images. Any nonzero return code ends
                                    // the method here.
                                    iRetValue = WirelessPlugin.objScanForm.firmwareUpdate(wnode, device.RFBootloaderFirmwareUpdateFilePath, false, new Version(device.RFBootloaderFirmwareAvailableVersion), true);
                                    checknodestate = true;
                                    if (iRetValue != 0)
                                    {
                                        UpdateRFStatus(ref device, ref winHost, ref iRetValue);
                                        return;
                                    }
                                }
                                else
                                {

                                    // The device bootloader version is built from a two-part
                                    // version plus the node's build number. For example, "3.2"
                                    // with build "15" becomes 3.2.15, and with no build number it
                                    // becomes 3.2.0.
                                    if (!string.IsNullOrEmpty(wnode.RFBootloaderBuildNumber))
                                    {
                                        verDeviceRFBootFirmwareVersion = new Version(device.RFBootloaderVersion + "." + wnode.RFBootloaderBuildNumber);
                                    }
                                    else
                                    {
                                        verDeviceRFBootFirmwareVersion = new Version(device.RFBootloaderVersion + ".0");
                                    }

                                    // The bootloader is changed in two cases: the available
                                    // bootloader is newer and the available RF application is 3.0
                                    // or later, or the available bootloader is older and the
                                    // installed one is 3.0 or later. For example, available 3.5.0
                                    // against installed 3.2.15 with a 4.0 application meets the
                                    // first case, and available 3.1.0 against installed 4.0.7
                                    // meets the second.
                                    if (((verBootRFAvailableFirmwareVersion.CompareTo(verDeviceRFBootFirmwareVersion) > 0) && (verDeviceRFAvailableFirmwareVersion.CompareTo(new Version("3.0")) >= 0)) || ((verBootRFAvailableFirmwareVersion.CompareTo((verDeviceRFBootFirmwareVersion)) < 0) && (verDeviceRFBootFirmwareVersion.CompareTo(new Version("3.0")) >= 0)))
                                    {
                                        ////Scenario 1: Upgrading to 4.x from 3.x (host device has v3.x RF firmware)
                                        if (((verDeviceRFAvailableFirmwareVersion.Major.CompareTo(ToolGlobals.verFirmwareVersion_4_0.Major)) == 0) && (verDeviceRFBootFirmwareVersion.Major == 3))
                                        {
                                            // The 3-to-4 bridge bootloader is sent only if its
                                            // path is set, at least one loaded RF file declares a
                                            // supported bootloader version, and the installed
                                            // bootloader is not already the available one.
                                            if ((device.RFBootloaderFor3To4FirmwareUpdateFilePath != null) &&
                                                        ((winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfFirmwareFile != null && winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfFirmwareFile.BootloaderVersionSupported != null) ||
                                                        (winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfBootloaderFor3To4FirmwareFile != null && winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfBootloaderFor3To4FirmwareFile.BootloaderVersionSupported != null))
                                                        && (verDeviceRFBootFirmwareVersion.CompareTo(verBootRFAvailableFirmwareVersion) != 0))
                                            {
                                                WirelessPlugin.Log("BackgroundScan", "UpdateRF", new Exception(), enmExceptionType.INFO, "RFBootloaderFor3To4Update-SLC:" + wnode.iSLCAddress.ToString());
                                                // The 3-to-4 image is sent with its own available
                                                // version, not with the general bootloader version
                                                // parsed above.
                                                iRetValue = WirelessPlugin.objScanForm.firmwareUpdate(wnode, device.RFBootloaderFor3To4FirmwareUpdateFilePath, false, new Version(device.RFBootloaderFor3To4FirmwareAvailableVersion), true);
                                                checknodestate = true;
                                                if (iRetValue != 0)
                                                {
                                                    UpdateRFStatus(ref device, ref winHost, ref iRetValue);
                                                    return;
                                                }
                                            }

                                        }
                                        ////Scenario 2: Downgrading to 3.x from 4.x (host device has v4.x RF firmware)
                                        else if (((verDeviceRFAvailableFirmwareVersion.Major.CompareTo(ToolGlobals.verFirmwareVersion_3_0.Major)) == 0) && (verDeviceRFBootFirmwareVersion.Major == 4))
                                        {
                                            // This mirrors the 3-to-4 case for a move from a 4.x
                                            // bootloader down to a 3.x application. It uses the
                                            // 4-to-3 file path and file object instead.
                                            if ((device.RFBootloaderFor4To3FirmwareUpdateFilePath != null) &&
                                                        ((winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfFirmwareFile != null && winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfFirmwareFile.BootloaderVersionSupported != null) ||
                                                        (winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfBootloaderFor4To3FirmwareFile != null && winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfBootloaderFor4To3FirmwareFile.BootloaderVersionSupported != null))
                                                        && (verDeviceRFBootFirmwareVersion.CompareTo(verBootRFAvailableFirmwareVersion) != 0))
                                            {
                                                WirelessPlugin.Log("BackgroundScan", "UpdateRF", new Exception(), enmExceptionType.INFO, "RFBootloaderFor4To3Update-SLC:" + wnode.iSLCAddress.ToString());
                                                iRetValue = WirelessPlugin.objScanForm.firmwareUpdate(wnode, device.RFBootloaderFor4To3FirmwareUpdateFilePath, false, new Version(device.RFBootloaderFor4To3FirmwareAvailableVersion), true);
                                                checknodestate = true;
                                                if (iRetValue != 0)
                                                {
                                                    UpdateRFStatus(ref device, ref winHost, ref iRetValue);
                                                    return;
                                                }
                                            }
                                        }
                                        else if (device.RFBootloaderFirmwareUpdateFilePath != null)
                                        {
                                            // This is the general bootloader path, used when the
                                            // move is not between the 3.x and 4.x families. It
                                            // also needs one of the loaded files to declare a
                                            // supported bootloader version.
                                            if ((winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfFirmwareFile != null && winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfFirmwareFile.BootloaderVersionSupported != null) ||
                                                            (winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfBootloaderFirmwareFile != null && winHost.overTheMeshUpdateUserControl.IndividualCtrl.rfBootloaderFirmwareFile.BootloaderVersionSupported != null)
                                               )
                                            {
                                                // Sending the same version that is installed is
                                                // skipped. In that case checknodestate stays false
                                                // and no reconnect wait happens.
                                                if (verDeviceRFBootFirmwareVersion.CompareTo(verBootRFAvailableFirmwareVersion) != 0)
                                                {
                                                    WirelessPlugin.Log("BackgroundScan", "UpdateRF", new Exception(), enmExceptionType.INFO, "RFBootloaderUpdate-SLC:" + wnode.iSLCAddress.ToString());
                                                    iRetValue = WirelessPlugin.objScanForm.firmwareUpdate(wnode, device.RFBootloaderFirmwareUpdateFilePath, false, new Version(device.RFBootloaderFirmwareAvailableVersion), true);
                                                    checknodestate = true;
                                                    if (iRetValue != 0)
                                                    {
                                                        UpdateRFStatus(ref device, ref winHost, ref iRetValue);
                                                        return;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                // After a bootloader image is loaded, the node drops off the mesh.
                                // The application update can only start once the node shows up as
                                // connected again.
                                if (checknodestate)
                                {
                                    int i = 0;
                                    do
                                    {
                                        // Each pass turns scanning on, waits 10 seconds, turns
                                        // scanning off and looks the node up again. Ten passes
                                        // therefore wait at least 100 seconds before giving up.
                                        WirelessPlugin.objScanForm.scanOffON(true);
                                        System.Threading.Thread.Sleep(10000);
                                        WirelessPlugin.objScanForm.scanOffON(false);
                                        wnode = this.getWirelessNode(device.SerialNo);
                                        i++;
                                        if (wnode != null)
                                        {
                                            if (wnode == null || wnode.State == NodeState.Connected)
                                                //It should break if it is connected.
                                                break;
                                        }
                                    } while (i < 10);
                                    // A node that is missing or still not connected after the loop
                                    // is reported as a communication error, so the application
                                    // image is never sent to it.
                                    if (wnode == null || wnode.State != NodeState.Connected || i == 10)
                                    {
                                        WirelessPlugin.Log("BackgroundScan", "UpdateRF", new Exception(), enmExceptionType.INFO, "RFBootloaderUpdate-waitingforstatechangetobootloader");
                                        iRetValue = ToolGlobals.COMM_ERROR;
                                        UpdateRFStatus(ref device, ref winHost, ref iRetValue);
                                        return;
                                    }
                                }
                            }
                        }
                        // The node is looked up again because a bootloader load and the reconnect
                        // wait may have replaced the entry that was read earlier.
                        wnode = this.getWirelessNode(device.SerialNo);
                        if (wnode == null)
                        {
                            WirelessPlugin.Log("BackgroundScan", "UpdateRF", new Exception(), enmExceptionType.INFO, "RFApplicationUpdate-SLC:null");
                            iRetValue = (int)LoadCommStatus.InitializeSLCNodeFailure;
                            UpdateRFStatus(ref device, ref winHost, ref iRetValue);
                            return;
                        }
                        // A connected node always gets the RF application image, even when its
                        // reported version already matches the available one.
                        if (wnode.State == NodeState.Connected)
                        {
                            WirelessPlugin.Log("BackgroundScan", "UpdateRF", new Exception(), enmExceptionType.INFO, "RFApplicationUpdate-SLC:" + wnode.iSLCAddress.ToString());
                            iRetValue = WirelessPlugin.objScanForm.firmwareUpdate(wnode, device.RFFirmwareUpdateFilePath, false, new Version(device.RFFirmwareAvailableVersion), false);
                            UpdateRFStatus(ref device, ref winHost, ref iRetValue);
                        }
                        else
                        {
                            // A node that is not connected is updated only when its installed RF
                            // version differs from the available one. Both strings must parse as a
                            // Version, or the catch below reports a communication error.
                            verDeviceRFFirmwareVersion = new Version(device.RFFirmwareVersion);
                            verDeviceRFAvailableFirmwareVersion = new Version(device.RFFirmwareAvailableVersion);
                            if (verDeviceRFFirmwareVersion.CompareTo(verDeviceRFAvailableFirmwareVersion) != 0)
                            {
                                WirelessPlugin.Log("BackgroundScan", "UpdateRF", new Exception(), enmExceptionType.INFO, "RFApplicationUpdate-SLC:" + wnode.iSLCAddress.ToString());
                                iRetValue = WirelessPlugin.objScanForm.firmwareUpdate(wnode, device.RFFirmwareUpdateFilePath, false, new Version(device.RFFirmwareAvailableVersion), false);
                                UpdateRFStatus(ref device, ref winHost, ref iRetValue);
                            }
                        }

                    }
                }
                catch (System.Exception)
                {
                    // Any exception, including a version string that does not parse, is logged and
                    // shown as a communication error instead of being passed to the caller.
                    WirelessPlugin.Log("BackgroundScan", "UpdateRF", new Exception(), enmExceptionType.INFO, "ExceptionInRFUpdate");
                    iRetValue = ToolGlobals.COMM_ERROR;
                    UpdateRFStatus(ref device, ref winHost, ref iRetValue);
                }
            }
        }

        /// <summary>
        /// method to update the status message depending on the firmware update status
        /// </summary>
        private void UpdateRFStatus(ref DevicesAttributes device, ref OverTheMeshUpdateWinformHost winHost, ref int iRetValue)
        {
            // If the update-in-progress flag was cleared in the meantime, the device keeps the
            // status it already had, usually WAITING.
            if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress)
            {
                // Each code sets both the RF status and its icon together, so the two always match
                // for a handled result.
                switch (iRetValue)
                {
                    case (int)LoadCommStatus.AssemblyUpdateSuccess:
                        device.RFStatus = DeviceStatus.SUCCESS;
                        device.RFImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriReadyStatusIcon);
                        // The success path pauses the calling thread for 2 seconds before
                        // returning, which delays the next step of the caller.
                        System.Threading.Thread.Sleep(2000);
                        break;
                    case (int)LoadCommStatus.CancelledByUser:
                        device.RFStatus = DeviceStatus.CANCELED;
                        device.RFImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriCancelStatusIcon);
                        break;
                    case (int)LoadCommStatus.SetRFPasswordFailure:
                        device.RFStatus = DeviceStatus.RF_SET_PASSWORD_FAILED;
                        device.RFImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriErrorStatusIcon);
                        break;
                    // A node that could not be found and a failed load both show as FAILURE, so
                    // the two cannot be told apart in the status.
                    case (int)LoadCommStatus.InitializeSLCNodeFailure:
                    case (int)LoadCommStatus.AssemblyUpdateFailure:
                        device.RFStatus = DeviceStatus.FAILURE;
                        device.RFImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriErrorStatusIcon);
                        break;
                    case (int)LoadCommStatus.SameBootloaderVersionError:
                        device.RFStatus = DeviceStatus.Same_Bootloader;
                        device.RFImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriErrorStatusIcon);
                        break;
                    // COMM_ERROR and any code that is not listed both end as ERROR with the error
                    // icon.
                    case ToolGlobals.COMM_ERROR:
                        device.RFStatus = DeviceStatus.ERROR;
                        device.RFImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriErrorStatusIcon);
                        break;
                    default:
                        device.RFStatus = DeviceStatus.ERROR;
                        device.RFImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriErrorStatusIcon);
                        break;
                }
            }
        }

        /// <summary>
        /// method to update SLC firmware of the devices
        /// </summary>
        private void UpdateSLC(ref WirelessNode wnode, ref DevicesAttributes device, ref OverTheMeshUpdateWinformHost winHost, ref int iRetValue)
        {
            // Same gate as in UpdateRF. With the flag cleared, the SLC status and iRetValue are
            // left as they were.
            if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress)
            {
                try
                {
                    bool checknodestate = false;
                    // As with RF, only a device in the UPLOADING state is processed. It is set to
                    // WAITING right away.
                    if (device.SLCStatus == DeviceStatus.UPLOADING)
                    {
                        device.SLCStatus = DeviceStatus.WAITING;
                        device.SLCImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriProgressGIFIcon);
                        // The available SLC application version is parsed before the node lookup.
                        // An unparseable string goes straight to the catch and ends as a
                        // communication error.
                        verDeviceSLCAvailableFirmwareVersion = new Version(device.SLCFirmwareAvailableVersion);
                        // Unlike the RF path, the SLC path has no region check, so the bootloader
                        // stage can run in every region.
                        wnode = this.getWirelessNode(device.SerialNo);
                        if (wnode == null)
                        {
                            WirelessPlugin.Log("BackgroundScan", "UpdateSLC", new Exception(), enmExceptionType.INFO, "SLCBootloaderUpdate-SLC:null");
                            iRetValue = (int)LoadCommStatus.InitializeSLCNodeFailure;
                            UpdateSLCStatus(ref device, ref winHost, ref iRetValue);
                            return;
                        }
                        // The bootloader stage is skipped completely when no available SLC
                        // bootloader version is given, or when the device is marked as already
                        // having the same bootloader.
                        if (!string.IsNullOrEmpty(device.SLCBootloaderFirmwareAvailableVersion) && device.isSameSLCBootloaderVersion != true)
                        {
                            verBootSLCAvailableFirmwareVersion = new Version(device.SLCBootloaderFirmwareAvailableVersion);
                            // This uses the same connected-and-empty check on
                            // strRFBootLoaderVersion as the RF path. When it matches, the SLC
                            // bootloader is sent without comparing versions.
                            if ((wnode.State == NodeState.Connected) && (wnode.strRFBootLoaderVersion == ""))
                            {
                                WirelessPlugin.Log("BackgroundScan", "UpdateSLC", new Exception(), enmExceptionType.INFO, "SLCBootloaderUpdate-SLC:" + wnode.iSLCAddress.ToString());
                                iRetValue = WirelessPlugin.objScanForm.firmwareUpdate(wnode, device.SLCBootloaderFirmwareUpdateFilePath, true, new Version(device.SLCBootloaderFirmwareAvailableVersion), true);
                                checknodestate = true;
                                if (iRetValue != 0)
                                {
                                    UpdateSLCStatus(ref device, ref winHost, ref iRetValue);
                                    return;
                                }
                            }
                            else
                            {

                                // For example, an SLC bootloader "2.1" with build "7" becomes
                                // 2.1.7, and with no build number it becomes 2.1.0.
                                if (!string.IsNullOrEmpty(wnode.SLCBootloaderBuildNumber))
                                {
                                    verDeviceSLCBootFirmwareVersion = new Version(device.SLCBootloaderVersion + "." + wnode.SLCBootloaderBuildNumber);
                                }
                                else
                                {
                                    verDeviceSLCBootFirmwareVersion = new Version(device.SLCBootloaderVersion + ".0");
                                }

                                // The upgrade-or-downgrade test is the same as for RF, applied to
                                // the SLC versions. The SLC path has no separate 3-to-4 or 4-to-3
                                // bridge images.
                                if (((verBootSLCAvailableFirmwareVersion.CompareTo(verDeviceSLCBootFirmwareVersion) > 0) && (verDeviceSLCAvailableFirmwareVersion.CompareTo(new Version("3.0")) >= 0)) || ((verBootSLCAvailableFirmwareVersion.CompareTo((verDeviceSLCBootFirmwareVersion)) < 0) && (verDeviceSLCBootFirmwareVersion.CompareTo(new Version("3.0")) >= 0)))
                                { 
                                   if (device.SLCBootloaderFirmwareUpdateFilePath != null)
                                    {
                                        // The SLC bootloader is sent only if either loaded SLC
                                        // file declares a supported bootloader version and the
                                        // installed version differs from the available one.
                                        if ((winHost.overTheMeshUpdateUserControl.IndividualCtrl.slcFirmwareFile.BootloaderVersionSupported != null) ||
                                            (winHost.overTheMeshUpdateUserControl.IndividualCtrl.slcBootloaderFirmwareFile.BootloaderVersionSupported != null)
                                           )
                                        {
                                            if (verDeviceSLCBootFirmwareVersion.CompareTo(verBootSLCAvailableFirmwareVersion) != 0)
                                            {
                                                WirelessPlugin.Log("BackgroundScan", "UpdateSLC", new Exception(), enmExceptionType.INFO, "SLCBootloaderUpdate-SLC:" + wnode.iSLCAddress.ToString());
                                                iRetValue = WirelessPlugin.objScanForm.firmwareUpdate(wnode, device.SLCBootloaderFirmwareUpdateFilePath, true, new Version(device.SLCBootloaderFirmwareAvailableVersion), true);
                                                checknodestate = true;
                                                if (iRetValue != 0)
                                                {
                                                    UpdateSLCStatus(ref device, ref winHost, ref iRetValue);
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                                                   }                            
                            }

                            // The loop waits for the reconnect only when a bootloader image was
                            // actually loaded during this call.
                            if (checknodestate)
                            {

                                int i = 0;
                                // Each pass scans for 10 seconds and looks the node up again. The
                                // loop repeats while the node is present but not connected, for at
                                // most 10 passes.
                                do
                                {
                                    WirelessPlugin.objScanForm.scanOffON(true);
                                    System.Threading.Thread.Sleep(10000);
                                    WirelessPlugin.objScanForm.scanOffON(false);
                                    wnode = this.getWirelessNode(device.SerialNo);
                                    i++;
                                }
                                while (((wnode != null) && (wnode.State != NodeState.Connected) && (i < 10)));
                                // A node that is still not connected is treated as an error only
                                // once all 10 passes are used up. If the node drops out of the
                                // list earlier, the method continues and the lookup below decides
                                // what happens.
                                if (wnode == null || ((wnode != null) && (wnode.State != NodeState.Connected)))
                                {
                                    if (i >= 10)
                                    {
                                        WirelessPlugin.Log("BackgroundScan", "UpdateSLC", new Exception(), enmExceptionType.INFO, "SLCBootloaderUpdate-waitingforstatechangetobootloader");
                                        iRetValue = ToolGlobals.COMM_ERROR;
                                        UpdateSLCStatus(ref device, ref winHost, ref iRetValue);
                                        return;
                                    }
                                }

                            }
                        }

                        // The lookup is repeated. A node that went missing during the reconnect
                        // wait ends here as InitializeSLCNodeFailure.
                        wnode = this.getWirelessNode(device.SerialNo);
                        if (wnode == null)
                        {
                            WirelessPlugin.Log("BackgroundScan", "UpdateSLC", new Exception(), enmExceptionType.INFO, "SLCAppliactionUpdate-SLC:null");
                            iRetValue = (int)LoadCommStatus.InitializeSLCNodeFailure;
                            UpdateSLCStatus(ref device, ref winHost, ref iRetValue);
                            return;
                        }
                        // The string "NA" is checked before any parsing because it is not a valid
                        // Version. A device that reports "NA", or a connected node, gets the SLC
                        // application with no version comparison.
                        if (wnode.State == NodeState.Connected || (device.SLCFirmwareVersion == "NA"))
                        {
                            WirelessPlugin.Log("BackgroundScan", "UpdateSLC", new Exception(), enmExceptionType.INFO, "SLCAppliactionUpdate-SLC:" + wnode.iSLCAddress.ToString());
                            iRetValue = WirelessPlugin.objScanForm.firmwareUpdate(wnode, device.SLCFirmwareUpdateFilePath, true, new Version(device.SLCFirmwareAvailableVersion), false);
                            UpdateSLCStatus(ref device, ref winHost, ref iRetValue);
                        }
                        else
                        {
                            // For a node that is not connected, the application image is sent only
                            // when the installed and available SLC versions differ. When they
                            // match, neither the status nor iRetValue changes.
                            verDeviceSLCFirmwareVersion = new Version(device.SLCFirmwareVersion);
                            if (verDeviceSLCFirmwareVersion.CompareTo(verDeviceSLCAvailableFirmwareVersion) != 0)
                            {
                                WirelessPlugin.Log("BackgroundScan", "UpdateSLC", new Exception(), enmExceptionType.INFO, "SLCAppliactionUpdate-SLC:" + wnode.iSLCAddress.ToString());
                                iRetValue = WirelessPlugin.objScanForm.firmwareUpdate(wnode, device.SLCFirmwareUpdateFilePath, true, new Version(device.SLCFirmwareAvailableVersion), false);
                                UpdateSLCStatus(ref device, ref winHost, ref iRetValue);
                            }
                        }
                    }
                }
                catch (System.Exception)
                {
                    // Any exception is shown as a communication error on the SLC status. The RF
                    // status of the device is not touched.
                    WirelessPlugin.Log("BackgroundScan", "UpdateSLC", new Exception(), enmExceptionType.INFO, "ExceptionInSLCUpdate");
                    iRetValue = ToolGlobals.COMM_ERROR;
                    UpdateSLCStatus(ref device, ref winHost, ref iRetValue);
                }
            }
        }

        /// <summary>
        /// method to update the status message depending on the firmware update status
        /// </summary>
        private void UpdateSLCStatus(ref DevicesAttributes device, ref OverTheMeshUpdateWinformHost winHost, ref int iRetValue)
        {
            // SLCUpdateDone is cleared on every call, even when the in-progress flag is off. It
            // becomes true again only on the success path below.
            this.SLCUpdateDone = false;
            if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress)
            {
                switch (iRetValue)
                {
                    case (int)LoadCommStatus.AssemblyUpdateFailure:
                    case (int)LoadCommStatus.InitializeSLCNodeFailure:
                        device.SLCStatus = DeviceStatus.FAILURE;
                        device.SLCImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriErrorStatusIcon);
                        break;
                    case ToolGlobals.COMM_ERROR:
                        device.SLCStatus = DeviceStatus.ERROR;
                        device.SLCImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriErrorStatusIcon);
                        break;
                    // Success sets the icon, sets SLCUpdateDone and then blocks the thread for 2
                    // seconds before returning to the caller.
                    case (int)LoadCommStatus.AssemblyUpdateSuccess:
                        device.SLCStatus = DeviceStatus.SUCCESS;
                        device.SLCImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriReadyStatusIcon);
                        SLCUpdateDone = true;
                        System.Threading.Thread.Sleep(2000);
                        break;
                    // A SameBootloaderVersionError shows the Same_Bootloader status with the error
                    // icon. Some gateway devices also get an explanatory tooltip.
                    case (int)LoadCommStatus.SameBootloaderVersionError:
                        device.SLCStatus = DeviceStatus.Same_Bootloader;
                        device.SLCImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriErrorStatusIcon);
                        // The bootloader version is extended with ".0" only to read its major
                        // number. For example, "1.4" becomes 1.4.0, which has major 1.
                        Version verDevIIneligibleGatewaySLCBootVersion = new Version(device.SLCBootloaderVersion + ".0");
                        Version verSLCTestLinkFirmwareVersionNew = new Version(device.SLCFirmwareAvailableVersion);

                        // The ineligible-gateway tooltip is set only for a gateway or USB
                        // interface whose bootloader major is 1, whose SLC firmware is reported as
                        // "NA", and whose available SLC firmware is below 3.0.
                        if (((device.type == NodeType.Gateway) || (device.type == NodeType.USBInterface)) &&
                            (verDevIIneligibleGatewaySLCBootVersion.Major == 1) &&
                                        (!string.IsNullOrEmpty(device.SLCFirmwareVersion)) &&
                                        (device.SLCFirmwareVersion == "NA") &&
                                        (verSLCTestLinkFirmwareVersionNew.CompareTo(new Version("3.0")) < 0))
                        {
                            // The tooltip is only assigned here. The status and icon set above
                            // stay the same.
                            device.IneligibleTooltip = this.strGatewayIneligibleForFirmwareUpdate;
                        }

                        break;
                    case (int)LoadCommStatus.CancelledByUser:
                        device.SLCStatus = DeviceStatus.CANCELED;
                        device.SLCImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriCancelStatusIcon);
                        break;
                    default:
                        device.SLCStatus = DeviceStatus.ERROR;
                        device.SLCImageIconPath = new BitmapImage(winHost.overTheMeshUpdateUserControl.IndividualCtrl.uriErrorStatusIcon);
                        break;
                }
            }
        }
    }
    #endregion CheckStatus
}
