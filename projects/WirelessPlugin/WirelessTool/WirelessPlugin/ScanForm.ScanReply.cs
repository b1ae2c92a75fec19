/*
 * Parses scan replies from wireless nodes into WirelessNode objects and keeps the form's scan
 * lists in step with them. fillDevcieScanData reads the RSSI, serial number and node type from the
 * reply bytes and passes the type-specific fields to the gateway or device fillers. For a
 * USB_Adapter reply it compares the adapter's firmware version with ToolsVersion and raises a
 * compatibility message through backgroundWorker1. Each other node is recorded in ListSerialNumber
 * and placed in one of four GUI lists chosen by brand and type. Nodes already listed are refreshed
 * through IsContainSameState and IsContainSameSLC, and setLastScannedTime stamps their entry;
 * checkForOutOfRangeData calls checkBecaonAndRemoveDevice and then starts a fresh per-window
 * scanned list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.UI_Common;
using ToolFramework;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate;
//using Honeywell.WirelessTool.WirelessInterfaces.UI_Common;



namespace Honeywell.WirelessTool.WirelessPlugin
{
	public partial class ScanForm : CustomWindow
	{
        /// <summary>
        /// Fills DeviceObject from one reply and files it into the scan lists. Return codes: -100
        /// when the project is closing; 0 for a USB adapter reply, when RSSI averaging rejects the
        /// reading, or when the serial is seen for the first time; -2 after an already known device
        /// has been refreshed; -1 on any exception, including reading past the end of bArrayData.
        /// </summary>
        private int fillDevcieScanData(byte[] bArrayData, ref WirelessNode DeviceObject)
        {
            try
            {
                // Checked first, so nothing is parsed or added to the lists while the project is
                // closing.
                if (bisClosingTheProject)
                {
                    return -100;
                }

                // Parsing starts at offset 2; the first two bytes of the reply are not read here.
                int i = 2;
                // The RSSI byte is present only when iFlagOnceParse is not 2. With the flag at 3,
                // the RSSI is at index 2, the serial at 3..6 and the type at 7. With the flag at
                // 2, the serial is at 2..5 and the type at 6. Any value other than 2 or 3 is
                // normalised to 3 here.
                if (m_objCommMgrLocal.iFlagOnceParse != 2)
                {
                    if (m_objCommMgrLocal.iFlagOnceParse != 3)
                        m_objCommMgrLocal.iFlagOnceParse = 3;
                    DeviceObject.iDeviceLevelRSSI = Convert.ToInt32(bArrayData[i++]);
                }
                // The serial number arrives as four raw bytes and is copied into its own array so
                // BitConverter can decode it from offset 0.
                UInt32 iSerialNo = 0;
                byte[] bsr = new byte[4];
                
                for (int k = 0; k < 4; k++)
                {
                    bsr[k] = bArrayData[i++];
                }

                // BitConverter uses the machine's byte order. On a little-endian PC, the bytes 01
                // 00 00 00 give serial 1 and 00 01 00 00 give 256. The decimal text of this number
                // becomes the key for every list lookup below.
                iSerialNo = BitConverter.ToUInt32(bsr, 0);

                DeviceObject.SerialNo = iSerialNo.ToString();
                // The type byte is cast straight to NodeType, and the branch below is chosen from
                // the result.
                DeviceObject.Type = (NodeType)bArrayData[i++];

                // Fill Gateway specific data
                if (DeviceObject.Type == NodeType.USBService)
                {
                    // Gateway and device fillers carry on from offset i, which now points just
                    // past the type byte.
                    fillScanDataforGateway(bArrayData, ref DeviceObject ,i);
                }
                else if (DeviceObject.Type == NodeType.FHMM) // Fill Device specific data
                {
                    // FHMM nodes go through the device filler with the last argument set to true.
                    // Other non-adapter types use the same filler with false further below.
                    fillScanDataforDevices(bArrayData, ref DeviceObject,i,true);
                }
                else if (DeviceObject.Type == NodeType.USB_Adapter)
                {
                    // -1 means no compatibility message is shown. 0, 1 and 2 select one of the
                    // messages in the switch below.
                    int iConfigurationMessages = -1;

                    // Adapter details go into the shared wNodeAdapterGloabel rather than into
                    // DeviceObject. This branch returns before the node lists are touched.
                    wNodeAdapterGloabel.Type = NodeType.USB_Adapter ;
                    wNodeAdapterGloabel.SerialNo = iSerialNo.ToString();
                  
                    wNodeAdapterGloabel.strRFBootLoaderVersion = bArrayData[i++].ToString();


                    // The adapter version is read only once: after strToolsVersionFromUSB has been
                    // set, later adapter replies skip the read and show no message.
                    if (strToolsVersionFromUSB == string.Empty)
                    {
                        int iFlashVersion = Convert.ToInt32(bArrayData[i++]);
                        // A flash version byte of 0xFF is recorded as version "1.0" and selects
                        // message 0.
                        if (iFlashVersion == 0xFF)
                        {
                            iConfigurationMessages = 0; // Upgrade the USB

                            strToolsVersionFromUSB = "1.0";
                        }
                        else
                        {
                            // Converts the raw byte to a version string that System.Version can
                            // parse. Comparing it with ToolsVersion gives 1 when the adapter is
                            // newer, 2 when it is older, and marks the major and minor versions as
                            // equal otherwise. For example, "2.1" against tools version 2.0 gives
                            // 1.
                            strToolsVersionFromUSB = UtilitySupport.getVersionInString(iFlashVersion, false);

                            Version usbVersion = new Version(strToolsVersionFromUSB);

                            if (usbVersion.CompareTo(ToolsVersion) > 0)
                            {
                                    iConfigurationMessages = 1;
                            }
                            else if (usbVersion.CompareTo(ToolsVersion) < 0)
                            {
                                    iConfigurationMessages = 2;
                            }
                            else if (usbVersion.CompareTo(ToolsVersion) == 0)
                            {
                                isUSBMajorMinorVersionsSameAsTools = true;
                            }
                        }
                    }
                    else
                    {
                        iConfigurationMessages = -1;
                    }
                    

                    // Advances past one byte of the reply that this method does not read.
                    i++;

                    // Hardware and software versions are stored only when the shared adapter node
                    // has none yet, so the first adapter reply fixes them.
                    if (wNodeAdapterGloabel.strHardwareVersion == null || wNodeAdapterGloabel.strHardwareVersion == string.Empty)
                    {
                        wNodeAdapterGloabel.strHardwareVersion = bArrayData[i++].ToString();
                    }
                            
                    // The firmware byte is always consumed, even when strSoftwareVersion is
                    // already set, so the offsets after it stay the same.
                    int iFirmwareVersion = Convert.ToInt32(bArrayData[i++]);
                    if(wNodeAdapterGloabel.strSoftwareVersion == null || wNodeAdapterGloabel.strSoftwareVersion == string.Empty)
                    {
                        wNodeAdapterGloabel.strSoftwareVersion = iFirmwareVersion.ToString();
                    }

                    // The second argument of getVersionInString is true here but false for the
                    // flash version above. This string is used only inside the message text.
                    string strUSBFirmwareVersion = UtilitySupport.getVersionInString(iFirmwareVersion, true);
                    
                    // The build numbers are cached the same way as the versions: each one is read
                    // only while its field is still empty.
                    if (strUSBBuildNumber.Equals(string.Empty))
                    {
                        strUSBBuildNumber = bArrayData[i++].ToString();
                    }
                    if (strUSBBLBuildNumber.Equals(string.Empty))
                    {
                        strUSBBLBuildNumber = bArrayData[i++].ToString();
                    }

                    // A major and minor version that match the tools still count as older (message
                    // 2) when the adapter build number differs from supportedUSBBuildNumber. The
                    // flag is cleared so that this downgrade happens only once.
                    if (isUSBMajorMinorVersionsSameAsTools && !supportedUSBBuildNumber.Equals(strUSBBuildNumber))
                    {
                        iConfigurationMessages = 2;
                        isUSBMajorMinorVersionsSameAsTools = false;
                    }
                    // The region byte is read only while I_REGION_CODE is still -1. It is then
                    // passed on to the plugin's channel limit, ToolGlobals and the jobsite region,
                    // in that order.
                    if (I_REGION_CODE == -1)
                    {
                        I_REGION_CODE = Convert.ToInt32(bArrayData[i++]);
                        WirelessPlugin.SetRegionMaxChannel(this.I_REGION_CODE);
                        ToolGlobals.OPENED_REGION_CODE = this.I_REGION_CODE;
                        WirelessPlugin.SetJobsiteRegionCode(this.I_REGION_CODE);
                    }
                    
                            

                   
                    // Records that an adapter reply was part of this scan.
                    bIsUSBPacketinScan = true;

                    // Each case assigns strMessageToBeDisplayed before calling ReportProgress(10),
                    // so the message is already set when the progress event fires. Cases 0 and 2
                    // build the same text, and case 1 swaps the roles of the tool version and the
                    // adapter version. With -1, nothing is reported.
                    switch (iConfigurationMessages)
                    {
                        case 0:
                            strMessageToBeDisplayed = strCompatibility1 + strUSBFirmwareVersion + strCompatibility2 + strCompatibility3 + Convert.ToString(ToolsVersion) + strCompatibility4;
                            backgroundWorker1.ReportProgress(10);
                        break;

                        case 1:
                            strMessageToBeDisplayed = strCompatibility3.TrimStart() + Convert.ToString(ToolsVersion) + strCompatibility6 + strCompatibility1 + strToolsVersionFromUSB + strCompatibility5;
                            backgroundWorker1.ReportProgress(10);
                            break;
                        case 2:
                            strMessageToBeDisplayed = strCompatibility1 + strUSBFirmwareVersion + strCompatibility2 + strCompatibility3 + Convert.ToString(ToolsVersion) + strCompatibility4;
                            backgroundWorker1.ReportProgress(10);
                        break; 
                    }

                    // Sets iFlagOnceParse to 3, so later replies are parsed with the RSSI byte at
                    // index 2.
                    if (m_objCommMgrLocal.iFlagOnceParse != 3)
                        m_objCommMgrLocal.iFlagOnceParse = 3;

                    // The adapter is never added to ListSerialNumber or to any GUI list.
                    return 0;

                }
                else
                {
                    // When iFlagOnceParse is still 2 and a reply of another type arrives, it is
                    // treated as coming from an old adapter. It raises the message with version
                    // "1.0", switches the flag to 3, and does not fill device fields from this
                    // reply.
                    if (m_objCommMgrLocal.iFlagOnceParse == 2)
                    {
                        m_objCommMgrLocal.iFlagOnceParse = 3;
                        strMessageToBeDisplayed = strCompatibility1 + "1.0" + strCompatibility2 + strCompatibility3 + Convert.ToString(ToolsVersion) + strCompatibility4;
                        backgroundWorker1.ReportProgress(10);
                    }
                    else
                    {
                        // Every other node type is filled as a device, with the last argument set
                        // to false.
                        fillScanDataforDevices(bArrayData, ref DeviceObject, i,false); 
                    }
                }
                    


                // RSSI readings are smoothed per serial number by giveAverageValue. A result of -1
                // or -100 ends processing with 0, before any list is changed, although
                // DeviceObject has already been filled.
                int iRSSIVal = giveAverageValue(DeviceObject.iDeviceLevelRSSI, DeviceObject.SerialNo);
                if (iRSSIVal == -1 || iRSSIVal == -100)
                    return 0;
                else
                {
                    DeviceObject.iDeviceLevelRSSI = iRSSIVal;
                }
                // ListoneTimeScannedList holds each serial seen since checkForOutOfRangeData last
                // reset it, and never holds the same serial twice.
                if (ListoneTimeScannedList.Contains(DeviceObject.SerialNo) == false)
                {
                    ListoneTimeScannedList.Add(DeviceObject.SerialNo);
                }
                // First sighting of this serial. A ListDevices entry is created with the current
                // time and RSSI, and the node is filed by brand: a Gateway or USBService goes to a
                // gateway list, and any other node goes to a node list unless
                // ifDevicePresntInGatewayList reports it.
                if (IsContainSerialNumber(DeviceObject.SerialNo) == false)
                {
                    ListDevices deviceLocal = new ListDevices(DeviceObject.SerialNo, 0, DateTime.Now, DeviceObject.State,
                                                                DeviceObject.iDeviceLevelRSSI, DeviceObject.FirePanelBrand, true);
                    ListSerialNumber.Add(deviceLocal);
                    
                    if (isBrandedDevice(DeviceObject))
                    {
                        if (DeviceObject.Type == NodeType.Gateway || DeviceObject.Type == NodeType.USBService)
                        {
                            lstGUINodesGateways.Add(DeviceObject);
                        }
                        else if (DeviceObject.Type != NodeType.Gateway && ifDevicePresntInGatewayList(DeviceObject, true) == false)
                        {
                            lstGUINodesInRange.Add(DeviceObject);
                        }
                        // A branded node that reappears is removed from the out-of-range list.
                        // Only the first entry with a matching serial is removed.
                        for(int i1 = 0; i1 <  lstGUINodesOutOfRange.Count; i1 ++)
                        {
                            if( DeviceObject.SerialNo.Equals(lstGUINodesOutOfRange[i1].SerialNo) )
                            {
                                lstGUINodesOutOfRange.RemoveAt(i1);
                                break;
                            }
                        }
                    }
                    else
                    {
                        if (DeviceObject.Type == NodeType.Gateway || DeviceObject.Type == NodeType.USBService)
                        {
                            lstGUIGatewaysNotSupported.Add(DeviceObject);
                        }
                        else if (DeviceObject.Type != NodeType.Gateway && ifDevicePresntInGatewayList(DeviceObject, false) == false)
                        {
                            lstGUINodesNotSupported.Add(DeviceObject);
                        }
                    }
                    // Returns 0 without running the state sync and the last-scanned-time update
                    // below. The new ListDevices entry already carries DateTime.Now.
                    return 0;
                }
                else
                {
                    // A known serial listed as removed is added back to the GUI lists and taken
                    // off the removed list, whether or not the node is branded.
                    if (ListRemovedSerialNumbers.Contains(DeviceObject.SerialNo))
                    {
                        if (isBrandedDevice(DeviceObject))
                        {
                            ListRemovedSerialNumbers.Remove(DeviceObject.SerialNo);
                            if (DeviceObject.Type == NodeType.Gateway || DeviceObject.Type == NodeType.USBService)
                            {
                                lstGUINodesGateways.Add(DeviceObject);
                            }
                            else if (DeviceObject.Type != NodeType.Gateway && ifDevicePresntInGatewayList(DeviceObject, true) == false)
                            {
                                lstGUINodesInRange.Add(DeviceObject);
                            }
                            for (int i1 = 0; i1 < lstGUINodesOutOfRange.Count; i1++)
                            {
                                if (DeviceObject.SerialNo.Equals(lstGUINodesOutOfRange[i1].SerialNo))
                                {
                                    // Keeps the compatibility and firmware-selection flags from
                                    // the out-of-range copy, so the choices a user made survive
                                    // when the device comes back into range.
                                    DeviceObject.bIsCompatiable = lstGUINodesOutOfRange[i1].bIsCompatiable;
                                    DeviceObject.bIsFirmwareSelected = lstGUINodesOutOfRange[i1].bIsFirmwareSelected;
                                    lstGUINodesOutOfRange.RemoveAt(i1);
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // The unbranded re-add passes true to ifDevicePresntInGatewayList,
                            // while the unbranded first sighting above passes false.
                            ListRemovedSerialNumbers.Remove(DeviceObject.SerialNo);
                            if (DeviceObject.Type == NodeType.Gateway || DeviceObject.Type == NodeType.USBService)
                            {
                                lstGUIGatewaysNotSupported.Add(DeviceObject);
                            }
                            else if (DeviceObject.Type != NodeType.Gateway && ifDevicePresntInGatewayList(DeviceObject, true) == false)
                            {
                                lstGUINodesNotSupported.Add(DeviceObject);
                            }
                        }
                    }
                    else 
                    {
                        // Known serial that is neither new nor removed. The node is added only if
                        // no entry in its target list has the same serial, so repeated replies do
                        // not create duplicates.
                        bool bFound = false;
                        if (isBrandedDevice(DeviceObject))
                        {
                            // In this branch only USBService goes to a gateway list. Every other
                            // type, including Gateway, is checked against the in-range or
                            // not-supported node list.
                            if (DeviceObject.Type == NodeType.USBService)
                            {
                                foreach (WirelessNode wNode in lstGUINodesGateways)
                                {
                                    if (DeviceObject.SerialNo.Equals(wNode.SerialNo))
                                    {
                                        bFound = true;
                                        break;
                                    }
                                }
                                if (bFound == false)
                                {
                                    lstGUINodesGateways.Add(DeviceObject);
                                }
                            }
                            else if (DeviceObject.Type != NodeType.USBService)
                            {
                                foreach (WirelessNode wNode in lstGUINodesInRange)
                                {
                                    if (DeviceObject.SerialNo.Equals(wNode.SerialNo))
                                    {
                                        bFound = true;
                                        break;
                                    }
                                }
                                // A non-gateway node is added only when it is missing from the
                                // list and ifDevicePresntInGatewayList reports false.
                                if (bFound == false && ifDevicePresntInGatewayList(DeviceObject, true) == false)
                                {
                                    lstGUINodesInRange.Add(DeviceObject);
                                }
                            }
                        }
                        else
                        {
                            // Unbranded nodes follow the same duplicate check, using the
                            // not-supported lists.
                            if (DeviceObject.Type == NodeType.USBService)
                            {
                                foreach (WirelessNode wNode in lstGUIGatewaysNotSupported)
                                {
                                    if (DeviceObject.SerialNo.Equals(wNode.SerialNo))
                                    {
                                        bFound = true;
                                        break;
                                    }
                                }
                                if (bFound == false)
                                {
                                    lstGUIGatewaysNotSupported.Add(DeviceObject);
                                }
                            }
                            else if (DeviceObject.Type != NodeType.USBService)
                            {
                                foreach (WirelessNode wNode in lstGUINodesNotSupported)
                                {
                                    if (DeviceObject.SerialNo.Equals(wNode.SerialNo))
                                    {
                                        bFound = true;
                                        break;
                                    }
                                }
                                if (bFound == false && ifDevicePresntInGatewayList(DeviceObject, false) == false)
                                {
                                    lstGUINodesNotSupported.Add(DeviceObject);
                                }
                            }
                        }
                    }
                }


                // These four calls copy the fresh reply data onto the node instance already stored
                // in the GUI lists. DeviceObject may be a different object from the stored one, so
                // without them the displayed state would not change. This point is reached only
                // for serials that were already known.
                IsContainSameState(DeviceObject.SerialNo, DeviceObject);
                IsContainSameSLC(DeviceObject.SerialNo, DeviceObject.iSLCAddress, DeviceObject);
                IsContainSameBootloaderVersions(DeviceObject);
                IsContainSameAVBaseSettings(DeviceObject.SerialNo, DeviceObject.AVBaseCnfg1, DeviceObject.AVBaseCnfg2, DeviceObject.AVBaseBattery, DeviceObject);

                // Stamps the ListDevices entry as online, with the smoothed RSSI from above.
                setLastScannedTime(DeviceObject.SerialNo, DeviceObject.iDeviceLevelRSSI);
                // -2 tells the caller that an existing device was refreshed rather than newly
                // added.
                return -2;
            }

            catch (Exception)
            {
                // Any exception, including an index past the end of a short reply, becomes -1; the
                // lists keep whatever changes were made before it.
                return -1;
            }

        }
        /// <summary>
        /// Updates every ListSerialNumber entry with this serial: marks it online, sets the scan
        /// time to now, and buckets the RSSI into iRSSiCountAbove80. An RSSI of 60 or less gives 0,
        /// 61 to 70 gives 2, and 71 to 80 gives 3. Above 80, the count is left unchanged. For
        /// example, an RSSI of 65 sets the count to 2. Exceptions are swallowed.
        /// </summary>
        private void setLastScannedTime(string strSerialNumber, int iRSSI)
        {
            try
            {
                for (int i = 0; i < ListSerialNumber.Count; i++)
                {
                    if (ListSerialNumber[i].strSerialNumbers.Equals(strSerialNumber))
                    {
                        ListSerialNumber[i].bIsOnLine = true;
                       
                        ListSerialNumber[i].dtScannedTime = DateTime.Now;
                        if (iRSSI <= 60)
                            ListSerialNumber[i].iRSSiCountAbove80 = 0;
                        else if (iRSSI <= 70)
                            ListSerialNumber[i].iRSSiCountAbove80 = 2;
                        else if (iRSSI <= 80)
                            ListSerialNumber[i].iRSSiCountAbove80 = 3;
                    }
                }
            }
            catch
            {
 
            }
        }


        /// <summary>
        /// Calls checkBecaonAndRemoveDevice, then replaces ListoneTimeScannedList with a new empty
        /// list, so the next window starts with no serials recorded. Returns 0, or -1 if either
        /// step throws.
        /// </summary>
        private int checkForOutOfRangeData()
        {
            try
            {
                checkBecaonAndRemoveDevice();

                ListoneTimeScannedList = new List<string>();

                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Linear search of ListSerialNumber using an ordinal, case-sensitive string comparison.
        /// Returns false when nothing matches or when an exception is thrown.
        /// </summary>
        private bool IsContainSerialNumber(string strSerialNumber)
        {
            try
            {
                foreach (ListDevices lstDevice in ListSerialNumber)
                {
                    if (lstDevice.strSerialNumbers.Equals(strSerialNumber) == true)
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Copies state and related fields from a freshly parsed node onto its stored copy in the
        /// list chosen by type and brand. The return value is true only when bisClosingTheProject
        /// is seen during a gateway-list loop; every other path returns false. Callers learn about
        /// changes through bIsStateChanged and bIsBatteryStatusChanged instead.
        /// </summary>
        private bool IsContainSameState(string strSerialNumber, WirelessNode device)
        {
            try
            {
                // Gateway and USBService nodes are matched against the gateway lists, and all
                // other types against the in-range or not-supported node lists. The same split is
                // used when the nodes are first filed.
                if (device.Type == NodeType.Gateway || device.Type == NodeType.USBService)
                {
                    if (isBrandedDevice(device))
                    {
                        foreach (WirelessNode WNode in lstGUINodesGateways)
                        {
                            if (bisClosingTheProject)
                            {
                                return true;
                            }
                            // When the state differs, the method updates State, sets
                            // bIsStateChanged, copies the gateway attributes, mesh ID and RSSI,
                            // and stops at this match. When the state is the same, the next branch
                            // also copies the firmware and software versions and keeps scanning
                            // the list.
                            if (WNode.SerialNo.Equals(strSerialNumber) && WNode.State != device.State)
                            {
                                WNode.State = device.State;
                                bIsStateChanged = true;
                                // Gateway attributes are copied only when the fresh node has them,
                                // so a reply without them leaves the stored attributes untouched.
                                if (device.gateOnlyAttributes != null)
                                {
                                    WNode.gateOnlyAttributes = device.gateOnlyAttributes;
                                    WNode.gateOnlyAttributes.bIsLocked = device.gateOnlyAttributes.bIsLocked;
                                    WNode.gateOnlyAttributes.bIsTrafficOn = device.gateOnlyAttributes.bIsTrafficOn;
                                    WNode.gateOnlyAttributes.bIsWeakLinkTroubleOn = device.gateOnlyAttributes.bIsWeakLinkTroubleOn;
                                    WNode.gateOnlyAttributes.isProfileDistribution = device.gateOnlyAttributes.isProfileDistribution;
                                    WNode.gateOnlyAttributes.isDeviceCountExceeded = device.gateOnlyAttributes.isDeviceCountExceeded;
                                    WNode.gateOnlyAttributes.WirlessEnabledMode = device.gateOnlyAttributes.WirlessEnabledMode;
                                    WNode.gateOnlyAttributes.M2MSyncState = device.gateOnlyAttributes.M2MSyncState;
                                }
                                WNode.strMeshID = device.strMeshID;
                                WNode.iDeviceLevelRSSI = device.iDeviceLevelRSSI;
                                break;

                            }
                            else if (WNode.SerialNo.Equals(strSerialNumber))
                            {
                                if (device.gateOnlyAttributes != null)
                                {
                                    WNode.gateOnlyAttributes = device.gateOnlyAttributes;
                                    WNode.gateOnlyAttributes.bIsLocked = device.gateOnlyAttributes.bIsLocked;
                                    WNode.gateOnlyAttributes.bIsTrafficOn = device.gateOnlyAttributes.bIsTrafficOn;
                                    WNode.gateOnlyAttributes.bIsWeakLinkTroubleOn = device.gateOnlyAttributes.bIsWeakLinkTroubleOn;
                                    WNode.gateOnlyAttributes.isProfileDistribution = device.gateOnlyAttributes.isProfileDistribution;
                                    WNode.gateOnlyAttributes.isDeviceCountExceeded = device.gateOnlyAttributes.isDeviceCountExceeded;
                                    WNode.gateOnlyAttributes.WirlessEnabledMode = device.gateOnlyAttributes.WirlessEnabledMode;
                                    WNode.gateOnlyAttributes.M2MSyncState = device.gateOnlyAttributes.M2MSyncState;
                                }
                                WNode.strMeshID = device.strMeshID;
                                // Version strings are refreshed only in this same-state branch; a
                                // reply that changes the state does not update them.
                                WNode.strSLCFirmwareVersion = device.strSLCFirmwareVersion;
                                WNode.strSoftwareVersion = device.strSoftwareVersion;
                                WNode.iDeviceLevelRSSI = device.iDeviceLevelRSSI;
                            }
                        }
                    }
                    else
                    {
                        foreach (WirelessNode WNode in lstGUIGatewaysNotSupported)
                        {
                            if (bisClosingTheProject)
                            {
                                return true;
                            }
                            if (WNode.SerialNo.Equals(strSerialNumber) && WNode.State != device.State)
                            {
                                WNode.State = device.State;
                                bIsStateChanged = true;
                                if (device.gateOnlyAttributes != null)
                                {
                                    WNode.gateOnlyAttributes = device.gateOnlyAttributes;
                                    WNode.gateOnlyAttributes.bIsLocked = device.gateOnlyAttributes.bIsLocked;
                                    WNode.gateOnlyAttributes.bIsTrafficOn = device.gateOnlyAttributes.bIsTrafficOn;
                                    WNode.gateOnlyAttributes.bIsWeakLinkTroubleOn = device.gateOnlyAttributes.bIsWeakLinkTroubleOn;
                                    WNode.gateOnlyAttributes.isProfileDistribution = device.gateOnlyAttributes.isProfileDistribution;
                                    WNode.gateOnlyAttributes.isDeviceCountExceeded = device.gateOnlyAttributes.isDeviceCountExceeded;
                                    WNode.gateOnlyAttributes.WirlessEnabledMode = device.gateOnlyAttributes.WirlessEnabledMode;
                                    WNode.gateOnlyAttributes.M2MSyncState = device.gateOnlyAttributes.M2MSyncState;
                                }
                                WNode.strMeshID = device.strMeshID;
                                WNode.iDeviceLevelRSSI = device.iDeviceLevelRSSI;
                                break;
                            }
                            else if (WNode.SerialNo.Equals(strSerialNumber))
                            {
                                if (device.gateOnlyAttributes != null)
                                {
                                    WNode.gateOnlyAttributes = device.gateOnlyAttributes;
                                    WNode.gateOnlyAttributes.bIsLocked = device.gateOnlyAttributes.bIsLocked;
                                    WNode.gateOnlyAttributes.bIsTrafficOn = device.gateOnlyAttributes.bIsTrafficOn;
                                    WNode.gateOnlyAttributes.bIsWeakLinkTroubleOn = device.gateOnlyAttributes.bIsWeakLinkTroubleOn;
                                    WNode.gateOnlyAttributes.isProfileDistribution = device.gateOnlyAttributes.isProfileDistribution;
                                    WNode.gateOnlyAttributes.isDeviceCountExceeded = device.gateOnlyAttributes.isDeviceCountExceeded;
                                    WNode.gateOnlyAttributes.WirlessEnabledMode = device.gateOnlyAttributes.WirlessEnabledMode;
                                    WNode.gateOnlyAttributes.M2MSyncState = device.gateOnlyAttributes.M2MSyncState;
                                }
                                WNode.strMeshID = device.strMeshID;
                                WNode.strSLCFirmwareVersion = device.strSLCFirmwareVersion;
                                WNode.strSoftwareVersion = device.strSoftwareVersion;
                                WNode.iDeviceLevelRSSI = device.iDeviceLevelRSSI;
                            }
                        }
                    }
                }
                else
                {
                    // Nodes that are not gateways also track battery status:
                    // bIsBatteryStatusChanged is set only when the value actually differs, before
                    // the new value is copied.
                    if (isBrandedDevice(device))
                    {
                        foreach (WirelessNode WNode in lstGUINodesInRange)
                        {
                            if (WNode.SerialNo.Equals(strSerialNumber) && WNode.State != device.State)
                            {
                                WNode.State = device.State;
                                bIsStateChanged = true;

                                if (WNode.BatteyStatus != device.BatteyStatus)
                                {
                                    bIsBatteryStatusChanged = true;
                                }
                                WNode.BatteyStatus = device.BatteyStatus;
                                WNode.strMeshID = device.strMeshID;
                                WNode.iDeviceLevelRSSI = device.iDeviceLevelRSSI;
                                // Location flags are copied one by one, and only when both the
                                // stored node and the fresh node have a bLocations object.
                                if (WNode.bLocations != null && device.bLocations != null)
                                {
                                    WNode.bLocations.boolLocation1 = device.bLocations.boolLocation1;
                                    WNode.bLocations.boolLocation2 = device.bLocations.boolLocation2;
                                    WNode.bLocations.boolLocation3 = device.bLocations.boolLocation3;
                                    WNode.bLocations.boolLocation4 = device.bLocations.boolLocation4;
                                }
                                break;
                            }
                            else if (WNode.SerialNo.Equals(strSerialNumber))
                            {
                                WNode.strMeshID = device.strMeshID;
                                // A null SLC firmware version in the reply keeps the stored value.
                                // The software version is overwritten even when it is null.
                                if (device.strSLCFirmwareVersion != null)
                                {
                                    WNode.strSLCFirmwareVersion = device.strSLCFirmwareVersion;
                                }
                                WNode.strSoftwareVersion = device.strSoftwareVersion;
                                WNode.bScanResultPresent = device.bScanResultPresent;
                                WNode.strSiteSurveyAddress = device.strSiteSurveyAddress;
                                if (WNode.BatteyStatus != device.BatteyStatus)
                                {
                                    bIsBatteryStatusChanged = true;
                                }
                                WNode.BatteyStatus = device.BatteyStatus;
                                WNode.iDeviceLevelRSSI = device.iDeviceLevelRSSI;
                                if (WNode.bLocations != null && device.bLocations != null)
                                {
                                    WNode.bLocations.boolLocation1 = device.bLocations.boolLocation1;
                                    WNode.bLocations.boolLocation2 = device.bLocations.boolLocation2;
                                    WNode.bLocations.boolLocation3 = device.bLocations.boolLocation3;
                                    WNode.bLocations.boolLocation4 = device.bLocations.boolLocation4;
                                }
                            }
                        }
                    }
                    else
                    {
                        // The not-supported node list is updated the same way as the in-range
                        // list.
                        foreach (WirelessNode WNode in lstGUINodesNotSupported)
                        {
                            if (WNode.SerialNo.Equals(strSerialNumber) && WNode.State != device.State)
                            {
                                WNode.State = device.State;
                                bIsStateChanged = true;

                                if (WNode.BatteyStatus != device.BatteyStatus)
                                {
                                    bIsBatteryStatusChanged = true;
                                }
                                WNode.BatteyStatus = device.BatteyStatus;
                                if (WNode.bLocations != null && device.bLocations != null)
                                {
                                    WNode.bLocations.boolLocation1 = device.bLocations.boolLocation1;
                                    WNode.bLocations.boolLocation2 = device.bLocations.boolLocation2;
                                    WNode.bLocations.boolLocation3 = device.bLocations.boolLocation3;
                                    WNode.bLocations.boolLocation4 = device.bLocations.boolLocation4;
                                }
                                WNode.strMeshID = device.strMeshID;
                                WNode.iDeviceLevelRSSI = device.iDeviceLevelRSSI;
                                break;
                            }
                            else if (WNode.SerialNo.Equals(strSerialNumber))
                            {
                                WNode.strMeshID = device.strMeshID;
                                if (device.strSLCFirmwareVersion != null)
                                {
                                    WNode.strSLCFirmwareVersion = device.strSLCFirmwareVersion;
                                }
                                WNode.strSoftwareVersion = device.strSoftwareVersion;
                                WNode.bScanResultPresent = device.bScanResultPresent;
                                WNode.strSiteSurveyAddress = device.strSiteSurveyAddress;
                                if (WNode.BatteyStatus != device.BatteyStatus)
                                {
                                    bIsBatteryStatusChanged = true;
                                }
                                WNode.BatteyStatus = device.BatteyStatus;
                                if (WNode.bLocations != null && device.bLocations != null)
                                {
                                    WNode.bLocations.boolLocation1 = device.bLocations.boolLocation1;
                                    WNode.bLocations.boolLocation2 = device.bLocations.boolLocation2;
                                    WNode.bLocations.boolLocation3 = device.bLocations.boolLocation3;
                                    WNode.bLocations.boolLocation4 = device.bLocations.boolLocation4;
                                }
                                WNode.iDeviceLevelRSSI = device.iDeviceLevelRSSI;
                            }
                        }
                    }
                }

                // Reached after the list has been searched, whether or not a match was found.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets iSLCAddress on the first stored node in the matching list that has this serial and
        /// a different address, then stops searching. The list is chosen by the same type and brand
        /// rules as IsContainSameState. Every path returns false.
        /// </summary>
        private bool IsContainSameSLC(string strSerialNumber,int iSLCaddressLocal, WirelessNode wNode)
        {
            try
            {
                if (wNode.Type == NodeType.USBService || wNode.Type == NodeType.Gateway)
                {
                    if (isBrandedDevice(wNode))
                    {
                        foreach (WirelessNode WNode in lstGUINodesGateways)
                        {
                            if (WNode.SerialNo.Equals(strSerialNumber) && WNode.iSLCAddress != iSLCaddressLocal)
                            {
                                WNode.iSLCAddress = iSLCaddressLocal;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (WirelessNode WNode in lstGUIGatewaysNotSupported)
                        {
                            if (WNode.SerialNo.Equals(strSerialNumber) && WNode.iSLCAddress != iSLCaddressLocal)
                            {
                                WNode.iSLCAddress = iSLCaddressLocal;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    if (isBrandedDevice(wNode))
                    {
                        foreach (WirelessNode WNode in lstGUINodesInRange)
                        {
                            if (WNode.SerialNo.Equals(strSerialNumber) && WNode.iSLCAddress != iSLCaddressLocal)
                            {
                                WNode.iSLCAddress = iSLCaddressLocal;
                                break;
                            }
                        }
                    }
                    else
                    {
                        foreach (WirelessNode WNode in lstGUINodesNotSupported)
                        {
                            if (WNode.SerialNo.Equals(strSerialNumber) && WNode.iSLCAddress != iSLCaddressLocal)
                            {
                                WNode.iSLCAddress = iSLCaddressLocal;
                                break;
                            }
                        }
                    }
                }
                // False on both the normal and the exception path, so the return value does not
                // tell callers whether an address changed.
                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
