/*
 * Keeps the scan form's device lists in step with what the radio scan reports. Bootloader and
 * intrusion-sensor values are copied onto the list entry with the same serial number. Devices that
 * stop answering are moved from the in-range, gateway and not-supported lists into
 * lstGUINodesOutOfRange, and gateway children are built from gateOnlyAttributes so they show as
 * offline too. The scan is started and stopped through switchScanCommand, which drives
 * backgroundWorker1, records dTimeForScanOff for giveTimeSpanForScanOff and stops outOfRangeTimer.
 * Closing the form ends live events, saves survey and scan data and uninitializes the comm
 * manager, and fillDataGrid is called after list changes to redraw the grid.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.PAL;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.DiagnosticView;
using System.Timers;
using System.Threading;
using System.Resources;
using System.Linq;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : CustomWindow
    {
        #region Bootloader Firmware Version
        /// <summary>
        /// Find duplicates and update bootloader versions
        /// </summary>
        /// <param name="wNode"></param>
        private bool IsContainSameBootloaderVersions(WirelessNode wNode)
        {
            // Every path returns false, the catch included, so the result tells the caller
            // nothing; the work is the side effect of rewriting bootloader strings on matching
            // list entries. Any exception, such as a version string that Version cannot parse,
            // ends all remaining updates for this call.
            try
            {
                // Holds the result of isBrandedDevice, which decides whether the supported or the
                // not-supported list of the node's category is searched.
                bool bIsInGUINodeGateway = false;
                // The incoming values are read once from wNode, so every branch below compares
                // against and writes the same snapshot.
                String strSerial = wNode.SerialNo;
                String strSLCVersion = wNode.strSLCBootLoaderVersion;
                String strSLCBuildNo = wNode.SLCBootloaderBuildNumber;
                String strRFVersion = wNode.strRFBootLoaderVersion;
                String strRFBuildNo = wNode.RFBootloaderBuildNumber;


                // Gateways (GATEWAY and SLGATEWAY) are looked up in the gateway lists, while WXR
                // and every other type are looked up in the node lists. Gateways and WXR get both
                // SLC and RF strings updated; other types get only the RF string.
                if (wNode.Type == NodeType.SLGATEWAY || wNode.Type == NodeType.GATEWAY)
                {
                    bIsInGUINodeGateway = isBrandedDevice(wNode);
                    //Case if the node is of gate way type and that is of our Brand
                    if (bIsInGUINodeGateway)
                    {
                        foreach (WirelessNode wirelessNode in this.lstGUINodesGateways)
                        {
                            // Matching is by serial number only. A matching entry whose SLC string
                            // already equals the incoming value is passed over and the search
                            // continues; the loop stops only after a write.
                            if (wirelessNode.SerialNo.Equals(strSerial))
                            {
                                if (wirelessNode.strSLCBootLoaderVersion != strSLCVersion)
                                {
                                    // The build number is appended only when both strings are
                                    // non-empty and the version, padded with one more component,
                                    // is at least verFirmwareVersion_3_0. For example, if
                                    // strDotDelimiter is a dot and strZero is "0", version "3.1"
                                    // with build "25" is tested as Version("3.1.0") and, if that
                                    // passes the threshold, stored as "3.1.25"; otherwise "3.1" is
                                    // stored as it is.
                                    if (!string.IsNullOrEmpty(strSLCVersion) &&
                                    !string.IsNullOrEmpty(strSLCBuildNo) &&
                                    new Version(strSLCVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                                    {
                                        // Once the build is appended, the stored string no longer
                                        // equals the raw incoming version, so the next call with
                                        // the same data finds a difference and writes the same
                                        // value again.
                                        wirelessNode.strSLCBootLoaderVersion = strSLCVersion + ToolGlobals.strDotDelimiter + strSLCBuildNo;
                                    }
                                    else
                                    {
                                        wirelessNode.strSLCBootLoaderVersion = strSLCVersion;
                                    }
                                    // Stops at the first entry that was changed; later entries
                                    // with the same serial are left alone.
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Non-branded gateways are kept in lstGUIGatewaysNotSupported, and the
                        // same SLC rule is applied there.
                        foreach (WirelessNode wirelessNode in this.lstGUIGatewaysNotSupported)
                        {
                            if (wirelessNode.SerialNo.Equals(strSerial))
                            {
                                if (wirelessNode.strSLCBootLoaderVersion != strSLCVersion)
                                {
                                    if (!string.IsNullOrEmpty(strSLCVersion) &&
                                    !string.IsNullOrEmpty(strSLCBuildNo) &&
                                    new Version(strSLCVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                                    {
                                        wirelessNode.strSLCBootLoaderVersion = strSLCVersion + ToolGlobals.strDotDelimiter + strSLCBuildNo;
                                    }
                                    else
                                    {
                                        wirelessNode.strSLCBootLoaderVersion = strSLCVersion;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                   
                    // The RF pass searches the same list as the SLC pass, comparing and writing
                    // strRFBootLoaderVersion and using the RF build number instead.
                    if (bIsInGUINodeGateway)
                    {
                        //Update the RF values of the above device serial number.
                        foreach (WirelessNode wirelessNode in this.lstGUINodesGateways)
                        {
                            if (wirelessNode.SerialNo.Equals(strSerial))
                            {
                                if (wirelessNode.strRFBootLoaderVersion != strRFVersion)
                                {
                                    // RF follows the same rule: an empty RF version, an empty
                                    // build number, or a version below the threshold stores the
                                    // raw version. A version that already has four components
                                    // becomes five once padded, Version rejects it, and the
                                    // exception ends the method.
                                    if (!string.IsNullOrEmpty(strRFVersion) &&
                                    !string.IsNullOrEmpty(strRFBuildNo) &&
                                    new Version(strRFVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion + ToolGlobals.strDotDelimiter + strRFBuildNo;
                                    }
                                    else
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (WirelessNode wirelessNode in this.lstGUIGatewaysNotSupported)
                        {
                            if (wirelessNode.SerialNo.Equals(strSerial))
                            {
                                if (wirelessNode.strRFBootLoaderVersion != strRFVersion)
                                {
                                    if (!string.IsNullOrEmpty(strRFVersion) &&
                                    !string.IsNullOrEmpty(strRFBuildNo) &&
                                    new Version(strRFVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion + ToolGlobals.strDotDelimiter + strRFBuildNo;
                                    }
                                    else
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                else if (wNode.Type == NodeType.WXR)
                {
                    // WXR devices are searched in the node lists rather than the gateway lists,
                    // and both SLC and RF strings are updated.
                    bIsInGUINodeGateway = isBrandedDevice(wNode);
                    //Case if the node is of our Brand
                    if (bIsInGUINodeGateway)
                    {
                        // Same search-and-rewrite as for gateways, run against lstGUINodesInRange
                        // for branded devices.
                        foreach (WirelessNode wirelessNode in this.lstGUINodesInRange)
                        {
                            if (wirelessNode.SerialNo.Equals(strSerial))
                            {
                                if (wirelessNode.strSLCBootLoaderVersion != strSLCVersion)
                                {
                                    if (!string.IsNullOrEmpty(strSLCVersion) &&
                                    !string.IsNullOrEmpty(strSLCBuildNo) &&
                                    new Version(strSLCVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                                    {
                                        wirelessNode.strSLCBootLoaderVersion = strSLCVersion + ToolGlobals.strDotDelimiter + strSLCBuildNo;
                                    }
                                    else
                                    {
                                        wirelessNode.strSLCBootLoaderVersion = strSLCVersion;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Non-branded WXR devices are updated in lstGUINodesNotSupported.
                        foreach (WirelessNode wirelessNode in this.lstGUINodesNotSupported)
                        {
                            if (wirelessNode.SerialNo.Equals(strSerial))
                            {
                                if (wirelessNode.strSLCBootLoaderVersion != strSLCVersion)
                                {
                                    if (!string.IsNullOrEmpty(strSLCVersion) &&
                                    !string.IsNullOrEmpty(strSLCBuildNo) &&
                                    new Version(strSLCVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                                    {
                                        wirelessNode.strSLCBootLoaderVersion = strSLCVersion + ToolGlobals.strDotDelimiter + strSLCBuildNo;
                                    }
                                    else
                                    {
                                        wirelessNode.strSLCBootLoaderVersion = strSLCVersion;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                   
                    if (bIsInGUINodeGateway)
                    {
                        //Update the RF values of the above device serial number.
                        foreach (WirelessNode wirelessNode in this.lstGUINodesInRange)
                        {
                            if (wirelessNode.SerialNo.Equals(strSerial))
                            {
                                if (wirelessNode.strRFBootLoaderVersion != strRFVersion)
                                {
                                    if (!string.IsNullOrEmpty(strRFVersion) &&
                                    !string.IsNullOrEmpty(strRFBuildNo) &&
                                    new Version(strRFVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion + ToolGlobals.strDotDelimiter + strRFBuildNo;
                                    }
                                    else
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (WirelessNode wirelessNode in this.lstGUINodesNotSupported)
                        {
                            if (wirelessNode.SerialNo.Equals(strSerial))
                            {
                                if (wirelessNode.strRFBootLoaderVersion != strRFVersion)
                                {
                                    if (!string.IsNullOrEmpty(strRFVersion) &&
                                    !string.IsNullOrEmpty(strRFBuildNo) &&
                                    new Version(strRFVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion + ToolGlobals.strDotDelimiter + strRFBuildNo;
                                    }
                                    else
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Any other node type gets no SLC update here. Only the RF string is
                    // refreshed, in lstGUINodesInRange or lstGUINodesNotSupported depending on the
                    // brand check.
                    bIsInGUINodeGateway = isBrandedDevice(wNode);
                    //Case if the node is of our Brand
                    if (bIsInGUINodeGateway)
                    {
                        //Update the RF values of the above device serial number.
                        foreach (WirelessNode wirelessNode in this.lstGUINodesInRange)
                        {
                            if (wirelessNode.SerialNo.Equals(strSerial))
                            {
                                if (wirelessNode.strRFBootLoaderVersion != strRFVersion)
                                {
                                    if (!string.IsNullOrEmpty(strRFVersion) &&
                                    !string.IsNullOrEmpty(strRFBuildNo) &&
                                    new Version(strRFVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion + ToolGlobals.strDotDelimiter + strRFBuildNo;
                                    }
                                    else
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        foreach (WirelessNode wirelessNode in this.lstGUINodesNotSupported)
                        {
                            if (wirelessNode.SerialNo.Equals(strSerial))
                            {
                                if (wirelessNode.strRFBootLoaderVersion != strRFVersion)
                                {
                                    if (!string.IsNullOrEmpty(strRFVersion) &&
                                    !string.IsNullOrEmpty(strRFBuildNo) &&
                                    new Version(strRFVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion + ToolGlobals.strDotDelimiter + strRFBuildNo;
                                    }
                                    else
                                    {
                                        wirelessNode.strRFBootLoaderVersion = strRFVersion;
                                    }
                                    break;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
        #region Intrusion Sensor

        /// <summary>
        /// Copies the two AV base configuration blocks and the battery info onto the list entry
        /// with the same serial number, for intrusion sensors only; every other node type is
        /// ignored. The serial comes from strSerialNumber, while wNode supplies only the type and
        /// the brand check. Returns false on every path, including after an exception.
        /// </summary>
        private bool IsContainSameAVBaseSettings(string strSerialNumber, AVBaseAttributes.AVBaseConfig1 AVBaseCnfg1Local, AVBaseAttributes.AVBaseConfig2 AVBaseCnfg2Local, AVBaseAttributes.AVBaseBatteryInfo AVBaseBatteryLocal, WirelessNode wNode)
        {
            try
            {
                if (wNode.Type == NodeType.INTRUSION_SENSOR)
                {
                    bool bIsBranded = isBrandedDevice(wNode);
                    //Case if the node is of our Brand
                    if (bIsBranded)
                    {
                        foreach (WirelessNode wirelessNode in this.lstGUINodesInRange)
                        {
                            if (wirelessNode.SerialNo.Equals(strSerialNumber))
                            {
                                // The three values are replaced together when any one of them
                                // differs by the != operator of their types, so a change in the
                                // battery info alone still rewrites both config blocks. The loop
                                // stops only after such a write.
                                if (wirelessNode.AVBaseCnfg1 != AVBaseCnfg1Local ||
                                    wirelessNode.AVBaseCnfg2 != AVBaseCnfg2Local ||
                                    wirelessNode.AVBaseBattery != AVBaseBatteryLocal)
                                {
                                    wirelessNode.AVBaseCnfg1 = AVBaseCnfg1Local;
                                    wirelessNode.AVBaseCnfg2 = AVBaseCnfg2Local;
                                    wirelessNode.AVBaseBattery = AVBaseBatteryLocal;
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Non-branded intrusion sensors are updated in lstGUINodesNotSupported
                        // under the same rule.
                        foreach (WirelessNode wirelessNode in this.lstGUINodesNotSupported)
                        {
                            if (wirelessNode.SerialNo.Equals(strSerialNumber))
                            {
                                if (wirelessNode.AVBaseCnfg1 != AVBaseCnfg1Local ||
                                    wirelessNode.AVBaseCnfg2 != AVBaseCnfg2Local ||
                                    wirelessNode.AVBaseBattery != AVBaseBatteryLocal)
                                {
                                    wirelessNode.AVBaseCnfg1 = AVBaseCnfg1Local;
                                    wirelessNode.AVBaseCnfg2 = AVBaseCnfg2Local;
                                    wirelessNode.AVBaseBattery = AVBaseBatteryLocal;
                                    break;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion
        #region Live Events Start/Stop

        /// <summary>
        /// Shifts last-seen times forward by the time the scan was switched off, so that pause does
        /// not count as silence when devices are checked for being offline. Runs over
        /// ListSerialNumber and skips any device already in lstGUINodesOutOfRange.
        /// </summary>
        private void giveTimeSpanForScanOff()
        {
            //dont mix this with outOfRangeTimer.
            try
            {
                bool bIsFound = false;

                foreach (ListDevices device in this.ListSerialNumber)
                {
                    bIsFound = false;

                        // A linear search by serial; a device already listed as out of range keeps
                        // its timestamp unchanged.
                        foreach (WirelessNode wirelessNodes in this.lstGUINodesOutOfRange)
                        {
                            if (wirelessNodes.SerialNo.Equals(device.strSerialNumbers))
                            {
                                bIsFound = true;
                                break;
                            }
                        }
                        if (!bIsFound)
                        {
                            // A default DateTime means the scan has not been switched off through
                            // switchScanCommand, so there is no pause to add.
                            if (this.dTimeForScanOff != new DateTime())
                            {
                                // The paused interval is the scan-on time minus the scan-off time,
                                // and it is added to the last-seen time. For example, off at
                                // 10:00, on at 10:05 and last seen at 09:59 gives a new last-seen
                                // of 10:04, so checkBecaonAndRemoveDevice measures one minute of
                                // silence instead of six. If dTimeForScanOnn is earlier than
                                // dTimeForScanOff, the span is negative and the device looks
                                // older.
                                TimeSpan ts = this.dTimeForScanOnn - this.dTimeForScanOff;
                                device.dtScannedTime = device.dtScannedTime + ts;
                                //Most of the times the device will come up online in scanning, this code tries not to
                                //take in to consideration the device off line time if its online.
                                #region try part
                                try
                                {
                                    // A device whose serial is in either gateway list is reset to
                                    // the current time, overriding the shift above. The inner try
                                    // means a failure here skips only this device's reset, not the
                                    // rest of the loop.
                                    int iLength = this.lstGUINodesGateways.Count;
                                    for (int wIndex = 0; wIndex < iLength; wIndex++)
                                    {
                                        if (device.strSerialNumbers.Equals(lstGUINodesGateways[wIndex].SerialNo))
                                        {
                                            device.dtScannedTime = DateTime.Now;
                                        }
                                    }

                                    iLength = this.lstGUIGatewaysNotSupported.Count;
                                    for (int wIndex = 0; wIndex < iLength; wIndex++)
                                    {
                                        if (device.strSerialNumbers.Equals(lstGUIGatewaysNotSupported[wIndex].SerialNo))
                                        {
                                            device.dtScannedTime = DateTime.Now;
                                        }
                                    }
                                }
                                catch
                                { }
                                #endregion
                            }
                        }
                }
            }
            catch { }
        }

        /// <summary>
        /// Removes the inactive device from the UI and moves them out to out of range.
        /// </summary>
        /// <returns></returns>
        private int checkBecaonAndRemoveDevice()
        {
            // Returns 0 after a full pass, or -1 if anything throws; devices handled before the
            // exception keep their new state.
            try
            {
                String strSerial = string.Empty;
                bool bIsDeviceBrand = false;
                // Set only when a serial is newly added to ListRemovedSerialNumbers. The progress
                // report then fires once per pass, and not at all when every offline device was
                // already recorded.
                bool bShowOnceOnly = false;
                bool bIsDeviceReallyOffline = false;
                // The count is taken once before the loop, and null entries in the list are
                // skipped.
                for (int iRowIndex = ListSerialNumber.Count, i=0; i <iRowIndex ; i++)
                {
                    ListDevices mDevice = ListSerialNumber[i];
                    if (mDevice != null)
                    {
                        // The time since the device was last seen, as adjusted by
                        // giveTimeSpanForScanOff; ifDeviceOffline makes the actual decision from
                        // it.
                        TimeSpan tDiff = DateTime.Now - mDevice.dtScannedTime;
                        bIsDeviceReallyOffline = ifDeviceOffline(mDevice, tDiff);

                        // Only the online-to-offline change is handled here. bIsOnLine is cleared
                        // below, so later passes leave the device alone until something marks it
                        // online again.
                        if ((bIsDeviceReallyOffline && mDevice.bIsOnLine))
                        {
                            mDevice.bIsOnLine = false;
                            mDevice.iRSSIValue = -10;
                            // isNotBrandDevice returns true for serials found in either
                            // not-supported list, so this branch handles the tool's own brand.
                            // Their serial is recorded once, and updateList moves them to the
                            // out-of-range list.
                            if (!isNotBrandDevice(mDevice.strSerialNumbers))
                            {
                                if (!this.ListRemovedSerialNumbers.Contains(mDevice.strSerialNumbers))
                                {
                                    this.ListRemovedSerialNumbers.Add(mDevice.strSerialNumbers);
                                    bShowOnceOnly = true;
                                }
                                updateList(mDevice.strSerialNumbers, true);
                            }
                            else
                            {
                                // Devices from a not-supported list are dropped by updateList with
                                // false rather than moved out of range. The serial and the flag
                                // set here feed the extra removal below.
                                strSerial = mDevice.strSerialNumbers;
                                bIsDeviceBrand = true;
                                updateList(mDevice.strSerialNumbers, false);
                            }
                            #region Remove Gate Ways and Node which are not of our brand from display list
                            // Searches both not-supported lists again for strSerial and removes
                            // the first match in each.
                            if (bIsDeviceBrand)
                            {
                                //If the device is node or gateway
                                //Remove from the lists
                                for (int i1 = 0; i1 < this.lstGUIGatewaysNotSupported.Count; ++i1)
                                {
                                    if (strSerial.Equals(this.lstGUIGatewaysNotSupported[i1].SerialNo))
                                    {
                                        this.lstGUIGatewaysNotSupported.RemoveAt(i1);
                                        break;
                                    }
                                }

                                for (int i1 = 0; i1 < this.lstGUINodesNotSupported.Count; ++i1)
                                {
                                    if (strSerial.Equals(this.lstGUINodesNotSupported[i1].SerialNo))
                                    {
                                        this.lstGUINodesNotSupported.RemoveAt(i1);
                                        break;
                                    }
                                }
                            }
                            #endregion
                        }
                    }
                }
                // isDeviceWentOffline is set before ReportProgress(1), so whatever handles the
                // progress event already sees the flag.
                if (bShowOnceOnly)
                {
                    this.isDeviceWentOffline = true;
                    this.backgroundWorker1.ReportProgress(1);
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Tells whether a serial belongs to lstGUIGatewaysNotSupported or lstGUINodesNotSupported.
        /// Any exception, for example from a null serial, yields true, which sends
        /// checkBecaonAndRemoveDevice down the not-supported path.
        /// </summary>
        private bool isNotBrandDevice(string strSerialNumber)
        {
            #region If the device is not Brand device
            try
            {
                foreach (WirelessNode wirelessnode in this.lstGUIGatewaysNotSupported)
                {
                    if (strSerialNumber.Equals(wirelessnode.SerialNo))
                    {
                        return true;
                    }
                }
                foreach (WirelessNode wirelessnode in this.lstGUINodesNotSupported)
                {
                    if (strSerialNumber.Equals(wirelessnode.SerialNo))
                    {
                        return true;
                    }
                }
                return false;
            }

            catch
            {
                return true;
            }
            #endregion
        }
        /// <summary>
        /// Takes a device off the live lists. With bIsOfSameBrand false, it removes the first match
        /// from lstGUIGatewaysNotSupported, or failing that from lstGUINodesNotSupported, and adds
        /// nothing to the out-of-range list. With true, it removes the device from
        /// lstGUINodesGateways and lstGUINodesInRange and appends it to lstGUINodesOutOfRange.
        /// Returns 0, or -1 on an exception.
        /// </summary>
        private int updateList(string strSerialNumber, bool bIsOfSameBrand)
        {
            try
            {
                WirelessNode mNode = null;

                #region If the device is not Brand device
                if (!bIsOfSameBrand)
                {
                    for (int i = 0; i < this.lstGUIGatewaysNotSupported.Count; ++i)
                    {
                        if (strSerialNumber.Equals(this.lstGUIGatewaysNotSupported[i].SerialNo))
                        {
                            mNode = this.lstGUIGatewaysNotSupported[i];
                            this.lstGUIGatewaysNotSupported.RemoveAt(i);
                            return 0;
                        }
                    }

                    for (int i = 0; i < this.lstGUINodesNotSupported.Count; ++i)
                    {
                        if (strSerialNumber.Equals(this.lstGUINodesNotSupported[i].SerialNo))
                        {
                            mNode = this.lstGUINodesNotSupported[i];
                            this.lstGUINodesNotSupported.RemoveAt(i);
                            return 0;
                        }
                    }
                    return 0;
                }
                #endregion
                #region If the device is of our brand
                // A matching gateway first has its children added to lstGUINodesOutOfRange by
                // fillGatewayDevicesInOfflineList. This must come before RemoveAt, because the
                // children are built from the gateway's gateOnlyAttributes. Those children are
                // appended without a duplicate check.
                for (int i = 0; i < this.lstGUINodesGateways.Count; ++i)
                {
                    if (strSerialNumber.Equals(this.lstGUINodesGateways[i].SerialNo))
                    {
                        mNode = this.lstGUINodesGateways[i];
                        this.fillGatewayDevicesInOfflineList(mNode);
                        this.lstGUINodesGateways.RemoveAt(i);
                        break;
                    }
                }
                //Before removing add the child into the offline list
                //Try to find out the child devices to be removed.
                //while removing the parent device.

                for (int i = 0; i < this.lstGUINodesInRange.Count; ++i)
                {
                    // If the serial is also in lstGUINodesInRange, that entry replaces the gateway
                    // in mNode, so one object at most is moved out of range.
                    if (strSerialNumber.Equals(this.lstGUINodesInRange[i].SerialNo))
                    {
                        mNode = this.lstGUINodesInRange[i];
                        this.lstGUINodesInRange.RemoveAt(i);
                        break;
                    }
                }

                // The search stops early at a null entry, so only entries before it are compared
                // with the serial.
                bool bIsFound = false;
                for (int i = 0; i < this.lstGUINodesOutOfRange.Count; ++i)
                {
                    if (this.lstGUINodesOutOfRange[i] == null)
                    {
                        break;
                    }
                    if (strSerialNumber.Equals(this.lstGUINodesOutOfRange[i].SerialNo))
                    {
                        bIsFound = true;
                        break;
                    }
                }

                // A serial found in neither live list leaves mNode null, and nothing is added. A
                // moved node is deselected before it is appended.
                if (!bIsFound)
                {
                    if (mNode != null)
                    {
                        mNode.bIsSelected = false;
                    }
                    if (mNode != null)
                    {
                        this.lstGUINodesOutOfRange.Add(mNode);
                    }
                }
                return 0;
                #endregion
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion

        #region Closing Scan Form When user tries to close the Tool

        /// <summary>
        /// Runs the shutdown sequence unless the close comes from the MDI parent closing, in which
        /// case nothing here happens. Flags keep repeated close events from stopping the timer,
        /// refilling the grid or saving data twice. For any other close reason, the finally block
        /// clears IsLiveEventsActive and sets outOfRangeTimer to null, which is why
        /// switchScanCommand checks the timer for null.
        /// </summary>
        private void ScanForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason != CloseReason.MdiFormClosing)
            {
                try
                {
                    // bisClosingTheProject lets the timer stop and the grid refill happen once;
                    // later close attempts go straight to the live-events checks.
                    if (!bisClosingTheProject)
                    {
                        bisClosingTheProject = true;

                        this.outOfRangeTimer.Stop();
                        fillDataGrid();
                    }

                    // Live events are stopped only when the view is not Diagnostics or live events
                    // are still active, and the mesh-formation form is not closing.
                    // bScanStateFromLastView records whether live events were active when this
                    // form closed.
                    if (backgroundWorker1.WorkerSupportsCancellation)
                    {
                        readFlag = false;
                        if (ToolGlobals.enumViewSelected != ToolGlobals.ViewSelected.DIAGNOSTICS || SerialCommLayer.IsLiveEventsActive)
                        {
                            if (!DiagnosticsGlobal.bIsMeshFormationClose)
                            {
                                if (SerialCommLayer.IsLiveEventsActive)
                                {
                                    // Serial data is detached, then the thread waits three seconds
                                    // before stopLiveEvents is called. This runs on the UI thread,
                                    // so the form does not respond during the wait.
                                    m_objCommMgrLocal.DetachSerialData();
                                    Thread.Sleep(3000);
                                    this.stopLiveEvents();
                                    DiagnosticsGlobal.bScanStateFromLastView = true;
                                }
                                else
                                {
                                    DiagnosticsGlobal.bScanStateFromLastView = false;
                                }
                            }
                        }
                    }
                    // isClosedCalled guards the save. endGridEdit is called before fillDeviceList
                    // reads the devices, the survey is saved only when fillDeviceList returns 0,
                    // and insertScanDataData runs in either case.
                    if (!this.isClosedCalled)
                    {
                        if (this.uControl != null)
                        {
                            try
                            {
                                if (this.uControl.surveyRet != null)
                                {
                                    this.uControl.surveyRet.endGridEdit();
                                }
                            }
                            catch { }
                            if (this.uControl.fillDeviceList() == 0)
                            {
                                this.uControl.saveSiteSurveyData();
                            }
                        }
                        this.insertScanDataData();
                        this.isClosedCalled = true;
                    }
                    // The comm manager is uninitialized on every close that reaches this point
                    // without an exception, not only the first.
                    if (this.m_objCommMgrLocal != null)
                    {
                        this.m_objCommMgrLocal.Uninitialize();
                    }
                }
                catch
                {

                }
                finally
                {
                    SerialCommLayer.IsLiveEventsActive = false;
                    this.outOfRangeTimer = null;
                }
            }
        }
        #endregion

        #region Getting rid of Devices who are offline
        /// <summary>
        /// Moves every live device to the out-of-range list at once. Children of gateways are added
        /// first, while the gateways still hold their gateOnlyAttributes. Then every non-null
        /// gateway and in-range node is appended, and its serial is added to
        /// ListRemovedSerialNumbers without the Contains check used in checkBecaonAndRemoveDevice,
        /// so a serial can appear there twice. Exceptions are swallowed, which can leave the lists
        /// partly moved.
        /// </summary>
        public void fillDataInOutOFRange()
        {
            try
            {
                // The grid is redrawn before the move and again after it.
                this.fillDataGrid();
                this.fillGatewayChildsToOfflineDevices(this.lstGUINodesGateways);
                // Passing lstGUINodesOutOfRange itself works, because new children are gathered in
                // a separate list and appended only after the scan.
                this.fillGatewayChildsToOfflineDevices(this.lstGUINodesOutOfRange);

                foreach (WirelessNode wNode in this.lstGUINodesGateways)
                {
                    if (wNode != null)
                    {
                        this.lstGUINodesOutOfRange.Add(wNode);
                        this.ListRemovedSerialNumbers.Add(wNode.SerialNo);
                    }
                }
                foreach (WirelessNode wNode in this.lstGUINodesInRange)
                {
                    if (wNode != null)
                    {
                        this.lstGUINodesOutOfRange.Add(wNode);
                        this.ListRemovedSerialNumbers.Add(wNode.SerialNo);
                    }
                }

                // Clearing comes after the copies. All four live lists end up empty, and the
                // not-supported devices are dropped rather than kept as offline.
                this.lstGUINodesGateways.Clear();
                this.lstGUINodesInRange.Clear();
                this.lstGUIGatewaysNotSupported.Clear();
                this.lstGUINodesNotSupported.Clear();
                this.fillDataGrid();
            }
            catch (Exception)
            {
            }
        }
        
        /// <summary>
        /// Builds placeholder nodes for the mesh children of each GATEWAY entry (SLGATEWAY entries
        /// are not expanded). It appends to lstGUINodesOutOfRange the children not already there,
        /// and treats a child as present if an entry has its serial, or has its SLC address, mesh
        /// ID and FirePanelBrand together.
        /// </summary>
        private void fillGatewayChildsToOfflineDevices(List<WirelessNode> lstNodesToPickFrom)
        {
            try
            {
                List<WirelessNode> lstWirelessGateyOnlyChild = new List<WirelessNode>();
                List<WirelessNode> lstWirelessNodeInRange = new List<WirelessNode>();
                for (int i = 0; i < lstNodesToPickFrom.Count; i++)
                {
                    if (lstNodesToPickFrom[i].Type == NodeType.GATEWAY)
                    {
                        if (lstNodesToPickFrom[i].gateOnlyAttributes != null)
                        {
                            if (lstNodesToPickFrom[i].gateOnlyAttributes.iNumberOfDevices > 0)
                            {
                                // iNumberOfDevices drives the loop, so the address, serial, flag
                                // and type lists must each hold at least that many entries. A
                                // shorter list throws, the catch swallows it, and no child from
                                // any gateway is added, because AddRange is never reached.
                                for (int j = 0; j < lstNodesToPickFrom[i].gateOnlyAttributes.iNumberOfDevices; j++)
                                {
                                    WirelessNode subNode = new WirelessNode();
                                    subNode.bIsSelected = false;
                                    subNode.iSLCAddress = lstNodesToPickFrom[i].gateOnlyAttributes.lstMeshSLCAddress[j];
                                    // The raw serial is used as text when it was actually received
                                    // or the child's type is known; otherwise converSerialNumber
                                    // turns the stored number into the serial string.
                                    if (lstNodesToPickFrom[i].gateOnlyAttributes.lstbGotSerialNumber[j] ||
                                        lstNodesToPickFrom[i].gateOnlyAttributes.lstNodeTypes[j] != NodeType.UNKNOWN)
                                    {
                                        subNode.SerialNo = Convert.ToString(lstNodesToPickFrom[i].gateOnlyAttributes.lstSerialNumbers[j]);
                                    }
                                    else
                                    {
                                        uint temp = lstNodesToPickFrom[i].gateOnlyAttributes.lstSerialNumbers[j];
                                        subNode.SerialNo = this.converSerialNumber(temp.ToString());
                                    }

                                    // UNKNOWN types become GATEWAYONLYCHILD. Children take state,
                                    // mesh ID and panel brand from their gateway, and the second
                                    // duplicate test below relies on those values.
                                    if (lstNodesToPickFrom[i].gateOnlyAttributes.lstNodeTypes[j] == NodeType.UNKNOWN)
                                    {
                                        subNode.Type = NodeType.GATEWAYONLYCHILD;
                                    }
                                    else
                                    {
                                        subNode.Type = lstNodesToPickFrom[i].gateOnlyAttributes.lstNodeTypes[j];
                                    }
                                    subNode.State = lstNodesToPickFrom[i].State;
                                    subNode.strMeshID = lstNodesToPickFrom[i].strMeshID;
                                    subNode.FirePanelBrand = lstNodesToPickFrom[i].FirePanelBrand;
                                    lstWirelessGateyOnlyChild.Add(subNode);
                                }
                            }
                        }
                    }
                }
                foreach (WirelessNode wNode in lstWirelessGateyOnlyChild)
                {
                    bool bIsFound = false;
                    // Candidates are compared only with entries already in lstGUINodesOutOfRange,
                    // not with each other.
                    foreach (WirelessNode mWnode in this.lstGUINodesOutOfRange)
                    {
                        if (mWnode.SerialNo.Equals(wNode.SerialNo))
                        {
                            bIsFound = true;
                            break;
                        }
                    }
                    if (!bIsFound)
                    {
                        foreach (WirelessNode mWnode in this.lstGUINodesOutOfRange)
                        {
                            // A child with no matching serial still counts as present if an entry
                            // shares its SLC address, mesh ID and brand. A null mesh ID copied
                            // from the gateway makes this call throw, and the catch swallows it.
                            if(wNode.iSLCAddress.Equals(mWnode.iSLCAddress)
                                && wNode.strMeshID.Equals(mWnode.strMeshID)
                                && wNode.FirePanelBrand.Equals(mWnode.FirePanelBrand))
                            {
                                bIsFound = true;
                                break;
                            }
                        }

                    }
                    if (!bIsFound)
                    {
                        if (wNode != null)
                        {
                            lstWirelessNodeInRange.Add(wNode);
                        }
                    }
                }
                // Appending after both loops avoids changing lstGUINodesOutOfRange while foreach
                // enumerates it, which would throw InvalidOperationException.
                lstGUINodesOutOfRange.AddRange(lstWirelessNodeInRange);
            }
            catch (Exception)
            {
                //Eat the exception here.
            }
        }
        /// <summary>
        /// Appends one placeholder per mesh child of wNode straight to lstGUINodesOutOfRange. It
        /// uses the same serial, type and inheritance rules as fillGatewayChildsToOfflineDevices,
        /// but has no duplicate check and does not require the GATEWAY type. Returns 0, also when
        /// wNode has no gateOnlyAttributes or no children, and -1 on an exception, in which case
        /// children added before it stay in the list.
        /// </summary>
        public int fillGatewayDevicesInOfflineList(WirelessNode wNode)
        {
            try
            {
                if (wNode.gateOnlyAttributes != null)
                {
                    if (wNode.gateOnlyAttributes.iNumberOfDevices > 0)
                    {
                        for (int j = 0; j < wNode.gateOnlyAttributes.iNumberOfDevices; j++)
                        {
                            WirelessNode subNode = new WirelessNode();
                            subNode.bIsSelected = false;
                            subNode.iSLCAddress = wNode.gateOnlyAttributes.lstMeshSLCAddress[j];
                            if (wNode.gateOnlyAttributes.lstbGotSerialNumber[j] ||
                                wNode.gateOnlyAttributes.lstNodeTypes[j] != NodeType.UNKNOWN)
                            {
                                subNode.SerialNo = Convert.ToString(wNode.gateOnlyAttributes.lstSerialNumbers[j]);
                            }
                            else
                            {
                                uint temp = wNode.gateOnlyAttributes.lstSerialNumbers[j];
                                subNode.SerialNo = this.converSerialNumber(temp.ToString());
                            }

                            if (wNode.gateOnlyAttributes.lstNodeTypes[j] == NodeType.UNKNOWN)
                            {
                                subNode.Type = NodeType.GATEWAYONLYCHILD;
                            }
                            else
                            {
                                subNode.Type = wNode.gateOnlyAttributes.lstNodeTypes[j];
                            }
                            subNode.State = wNode.State;
                            subNode.strMeshID = wNode.strMeshID;
                            subNode.FirePanelBrand = wNode.FirePanelBrand;
                            this.lstGUINodesOutOfRange.Add(subNode);
                        }
                    }
                }
                return 0;
            }
            catch
            {
                return -1;
            }
        }
        #endregion

        #region BackGround Worker// Scan OnOff Chk Change

        private void chkScanOn_CheckedChanged(object sender, EventArgs e)
        {

        }
        #endregion
        #region theard calling use app functionality



        /// <summary>
        /// Updates the scan button and USB label for the connection state, and moves itself onto
        /// the UI thread with a blocking Invoke when called from another thread. Connected enables
        /// the button and shows a green label; disconnected disables it, shows a red label and sets
        /// image 1. A USB device in bootloader keeps the button disabled in either state.
        /// </summary>
        private void ChangeStatusOfScanCheckboxBasedOnUSBStatus(bool bConnected)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    ChangeStatusOfScanCheckboxBasedOnUSBStatus_Delegate d = new ChangeStatusOfScanCheckboxBasedOnUSBStatus_Delegate(ChangeStatusOfScanCheckboxBasedOnUSBStatus);
                    this.Invoke(d, new object[] { bConnected });
                }
                else
                {
                    
                    this.btnScanOn.Enabled = bConnected;

                    if (bConnected == false)
                    {
                        labelUSBConnectionStatus.Text = "USB Disconnected";
                        labelUSBConnectionStatus.ForeColor = Color.Red;
                        btnScanOn.Image = imageList4.Images[1];
                    }
                    else
                    {
                        labelUSBConnectionStatus.Text = "USB Connected";
                        labelUSBConnectionStatus.ForeColor = Color.Green;
                    }
                    
                    if (this.bIsUSBInBootLoader) 
                    {
                        this.btnScanOn.Enabled = false; 
                       

                    }
                }
            }
            catch { }
        }

        #region switch Scan on/off
        /// <summary>
        /// Turning the scan on always reaches switchScanCommand; turning it off does so only when
        /// readFlag is set. The non-short-circuit | evaluates both operands but gives the same
        /// result as ||.
        /// </summary>
        public void switchEventScan(bool bFlag)
        {
            if (this.readFlag | bFlag)
            {
                switchScanCommand(bFlag);
            }
        }


        /// <summary>
        /// Passes the flag to the site-survey button handler only in the SITE_SURVEY view and when
        /// a handler exists. A null uControl or surveyRet throws, the exception is swallowed, and
        /// the buttons are left unchanged.
        /// </summary>
        private void enableDisaableControls(bool bFlag)
        {
            try
            {
                if (ToolGlobals.enumViewSelected == ToolGlobals.ViewSelected.SITE_SURVEY)
                {
                    if (this.uControl.surveyRet.mHandler != null)
                    {
                        this.uControl.surveyRet.mHandler.changeSiteSurveyButtons(bFlag);
                    }
                }
            }
            catch (Exception)
            {
                //eat the exception
            }
        }
        /// <summary>
        /// Starts or stops the background scan on the UI thread. Starting does nothing while
        /// backgroundWorker1 is busy. Stopping cancels the worker, detaches serial data, stops live
        /// events, records the scan-off time and stops outOfRangeTimer.
        /// </summary>
        public void switchScanCommand(bool bFlag)
        {
            if (this.InvokeRequired)
            {
                callSwitchCommand d = new callSwitchCommand(switchScanCommand);
                this.Invoke(d, new object[] { bFlag });
                // The return makes the body run only on the UI thread, after Invoke completes.
                return;
            }
            if (bFlag)
            {
                if (!backgroundWorker1.IsBusy)
                {
                    this.readFlag = bFlag;
                    isRefreshFromCheck = true;
                    // During a firmware update the status label keeps its text, but it is
                    // repainted at once either way, so the label is current before the grid
                    // refresh and the worker start.
                    if (!this.bIsFirmwareUpdateProgress)//Avoid changing the list while updating the firmware
                    {
                        labelUSBConnectionStatus.Text = strScanProgress;
                    }

                    labelUSBConnectionStatus.Refresh();
                    this.fillDataGrid();
                    // The IsBusy check keeps RunWorkerAsync from being called on a running worker,
                    // which it would reject with InvalidOperationException.
                    backgroundWorker1.RunWorkerAsync();
                    
                }
            }
            else
            {
                // Stopping requires cancellation support; without it this branch does nothing and
                // readFlag stays as it was.
                if (backgroundWorker1.WorkerSupportsCancellation)
                {
                    readFlag = bFlag;
                    if (backgroundWorker1.IsBusy)
                    {
                        // Cancellation is requested before serial data is detached, with a
                        // one-second pause on each side. The loop then pumps messages with
                        // DoEvents while CancellationPending is true, so queued UI-thread work can
                        // run during the wait.
                        backgroundWorker1.CancelAsync();
                        Thread.Sleep(1000);
                        m_objCommMgrLocal.DetachSerialData();
                        Thread.Sleep(1000);
                        while (backgroundWorker1.CancellationPending)
                        {
                            Application.DoEvents();
                        }
                    }
                    // Site-survey buttons are switched off only when stopLiveEvents reports
                    // success.
                    if (stopLiveEvents())
                    {
                        enableDisaableControls(false);
                    }
                    // giveTimeSpanForScanOff subtracts this timestamp from the scan-on time to
                    // shift last-seen times.
                    this.dTimeForScanOff = DateTime.Now;
                    Thread.Sleep(1000);
                    this.fillDataGrid();
                    // The null check matters after the form has closed, because the closing
                    // handler sets outOfRangeTimer to null.
                    if (outOfRangeTimer != null)
                    {
                        outOfRangeTimer.Stop();
                    }
                }
            }
            // Runs after both branches, including a start that was skipped, so a removed USB
            // always ends with the disconnected display.
            if (this.bIfUSBRemoved)
            {
                ChangeStatusOfScanCheckboxBasedOnUSBStatus(false);
            }
        }
        #endregion
        #endregion


        #region BackGround Worker// Scan OnOff Chk Change



        /// <summary>
        /// Helps in removing the deivce form datagrid view and reflects the changes in DB too.
        /// </summary>
        /// <param name="iGridRowIndex" type="in">Refers the actual table index which needs to be cleared</param>
        /// <returns></returns>
        private int deleteOutOfRangeDeviceFromDatabase(int iGridRowIndex)
        {
            //This code removes from 
            //Unknown list
            //Orphan List.
            
            try
            {
                // A row whose serial cell shows strUnknown has no usable serial. The device is
                // found through its mesh ID and SLC address instead, by looking up the gateway
                // child at that address.
                if (gridCommunicator[strSerialNumberColumn, iGridRowIndex].Value.ToString().Equals(strUnknown))
                {
                    //SLC Address of the device
                    string strSLCAddress = gridCommunicator[strColSLC, iGridRowIndex].Value.ToString();

                    //Mesg Id of the device
                    string strMeshId = gridCommunicator[strColMeshID, iGridRowIndex].Value.ToString();

                    string strsLinkdedDeviceSerialNumber = string.Empty;

                    //Find the serial number
                    bool bIsFound = false;
                   

                    #region Checking if that unknown slc device is my network offline device
                    // Out-of-range GATEWAY entries are searched first. The SLC address is compared
                    // as text, so the cell must hold exactly the integer's decimal form, such as
                    // "12" and not "012".
                    foreach(WirelessNode wNode  in this.lstGUINodesOutOfRange)
                    {
                        if (bIsFound)
                        {
                            break;
                        }
                        if (wNode.strMeshID.Equals(strMeshId) && wNode.Type == NodeType.GATEWAY && wNode.gateOnlyAttributes !=null )
                        {
                            for (int iChild = 0; iChild < wNode.gateOnlyAttributes.iNumberOfDevices; iChild++)
                            {
                                int iSLCAddress = wNode.gateOnlyAttributes.lstMeshSLCAddress[iChild];
                                if (iSLCAddress.ToString().Equals(strSLCAddress))
                                {
                                    // The serial stored for that child goes through
                                    // converSerialNumber before it is matched against out-of-range
                                    // entries.
                                    strsLinkdedDeviceSerialNumber = wNode.gateOnlyAttributes.lstSerialNumbers[iChild].ToString();
                                    strsLinkdedDeviceSerialNumber = converSerialNumber(strsLinkdedDeviceSerialNumber);
                                    bIsFound = true;
                                    break;
                                }
                            }
                        }
                    }
                    #endregion
                    #region Find the GATEWAYONLY device.
                    // The live gateways are searched only when no offline gateway has the child,
                    // and here any node type with gateOnlyAttributes qualifies.
                    if (!bIsFound)
                    {
                        foreach (WirelessNode wNode in this.lstGUINodesGateways)
                        {
                            if (bIsFound)
                            {
                                break;
                            }

                            if (wNode.strMeshID.Equals(strMeshId) && wNode.gateOnlyAttributes != null)
                            {
                                for (int iChild = 0; iChild < wNode.gateOnlyAttributes.iNumberOfDevices; iChild++)
                                {
                                    int iSLCAddress = wNode.gateOnlyAttributes.lstMeshSLCAddress[iChild];
                                    if (iSLCAddress.ToString().Equals(strSLCAddress))
                                    {
                                        strsLinkdedDeviceSerialNumber = wNode.gateOnlyAttributes.lstSerialNumbers[iChild].ToString();
                                        strsLinkdedDeviceSerialNumber = converSerialNumber(strsLinkdedDeviceSerialNumber);
                                        bIsFound = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    #endregion

                    #region remove the orphan child from out of range list
                    // Removes the first out-of-range entry with the linked serial and redraws the
                    // grid.
                    for (int i = 0; i < this.lstGUINodesOutOfRange.Count; ++i)
                    {
                        if (this.lstGUINodesOutOfRange[i].SerialNo.Equals(strsLinkdedDeviceSerialNumber))
                        {
                            this.lstGUINodesOutOfRange.RemoveAt(i);
                            this.fillDataGrid();
                            break;
                        }
                    }
                    #endregion
                    // No gateway knew the child, so entries are removed by SLC address and mesh ID
                    // instead. Convert.ToInt32 throws on a non-numeric address cell, which gives
                    // -1.
                    if (strsLinkdedDeviceSerialNumber.Equals(string.Empty))
                    {
                        for (int iChild = 0; iChild < this.lstGUINodesOutOfRange.Count; iChild++)
                        {
                            int iSLCAddress = lstGUINodesOutOfRange[iChild].iSLCAddress;
                            if (iSLCAddress.Equals(Convert.ToInt32(strSLCAddress)) && lstGUINodesOutOfRange[iChild].strMeshID.Equals(strMeshId))
                            {
                                this.lstGUINodesOutOfRange.RemoveAt(iChild);
                                this.fillDataGrid();
                            }
                        }
                    }
                    
                    return 0;
                }

                // For an ordinary row, the serial text must parse as an unsigned 64-bit number. A
                // value of 0 is left alone, and a negative or non-numeric value throws and returns
                // -1.
                string strDeleteSerialNumber = gridCommunicator[strSerialNumberColumn, iGridRowIndex].Value.ToString();
                if (Convert.ToUInt64(strDeleteSerialNumber) <= 0)
                {
                    return 0;
                }

                //New requirement find out on that command so doing this condition here.
                for (int i = 0; i < this.lstGUINodesOutOfRange.Count; ++i)
                {
                    // Only the first out-of-range entry with this serial is removed, and
                    // DeleteOrphanDevice is then called for it.
                    if (this.lstGUINodesOutOfRange[i].SerialNo.Equals(strDeleteSerialNumber))
                    {
                        this.lstGUINodesOutOfRange.RemoveAt(i);
                        // A failure in DeleteOrphanDevice is recorded in strErrorLog and not
                        // raised, so the entry stays out of the list and the grid is still
                        // redrawn.
                        try
                        {
                            this.DeleteOrphanDevice(strDeleteSerialNumber);
                        }
                        catch (Exception e)
                        {
                            this.strErrorLog = e.Message;
                        }
                        fillDataGrid();
                        return 0;
                    }
                }
                // A serial that is not in the out-of-range list also returns 0; -1 comes only from
                // an exception, such as a null cell value.
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion
    }
}
