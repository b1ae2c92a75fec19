/*
 * Decodes the raw bytes a scan reports for one wireless device into the fields of a WirelessNode,
 * and maps node types, states and brand codes to and from display values. fillScanDataforDevices
 * walks the buffer from a start index, splits packed bytes into nibbles and single bits through
 * padded binary strings, and chooses the layout from the file version that getSoftwareRelease
 * derives from a fixed buffer position and the freshly decoded RF bootloader version. Along the
 * way it calls getFireBrand for brand codes and DeleteOrphanDevice or UpdateOrphanDevice depending
 * on the mesh ID. ifDevicePresntInGatewayList checks a decoded node against the device slots held
 * by gateways in lstGUINodesGateways or lstGUIGatewaysNotSupported.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Threading;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.Messages;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.Messages.GCP;
//using Honeywell.WirelessTool.WirelessPlugin.BAL;
using System.Data;
using ToolFramework;
namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : CustomWindow
    {
        #region User Defined Functions
        /// <summary>
        /// Turns a device-type label back into a NodeType; each type accepts both its named
        /// constant label and, for most types, a short literal label.
        /// </summary>
        public NodeType GetNodeTypeFromString(string nType)
        {
            // A null or unmatched label falls to the default and yields NORMAL_MESH_DEVICE, so
            // callers never get an exception for an unknown string.
            switch (nType)
            {
                case strGatewayDisplay: return NodeType.BASIC_ROUTER;
                case strLCD_UI: return NodeType.DISPLAY_DRIVER_MOUNT;
                case strDetector: return NodeType.HONEYWELL_DETECTOR;
                case strMonitorModule: return NodeType.PULL_MODULE;
                // The monitor-module constant and the literal "Pull" both map to PULL_MODULE,
                // while the literal "Monitor" below maps to MONITOR_MODULE.
                case "Pull": return NodeType.PULL_MODULE;
                case strSyncModule: return NodeType.SYNC_MODULE;
                case strAVBase: return NodeType.AV_BASE;
                case "Monitor": return NodeType.MONITOR_MODULE;
                case strPhotoDetecor: return NodeType.PHOTO_DETECTOR;
                case "Photo": return NodeType.PHOTO_DETECTOR;
                case strPhotoHeatDetecor: return NodeType.PHOTO_HEAT_DETECTOR;
                case "Photo Heat": return NodeType.PHOTO_HEAT_DETECTOR;
                case strAcclimateDetector: return NodeType.ACCLIMATE_DETECTOR;
                case "Acclimate": return NodeType.ACCLIMATE_DETECTOR;
                case strRelayModule: return NodeType.RELAY_MODULE;
                case "Relay": return NodeType.RELAY_MODULE;
                case strHeatDetector: return NodeType.HEAT_DETECTOR;
                case "Heat": return NodeType.HEAT_DETECTOR;               
                default: return NodeType.NORMAL_MESH_DEVICE;
            }
          
        }
        /// <summary>
        /// Picks the status text shown for a node from its State, using the Type only for the
        /// tamper and reject states.
        /// </summary>
        public string fillGUINodeStatusName(WirelessNode wnode)
        {
            if (wnode.State == NodeState.FACTORY_MODE)
            {
                return strFactoryFresh;
            }
            else if (wnode.State == NodeState.SCAN_MODE)
            {
                return strMeshFormation;
            }
            else if (wnode.State == NodeState.NORMAL_MODE)
            {
                return strNormal;
            }
            else if (wnode.State == NodeState.BOOTLOADER)
            {
                return "Bootloader";
            }
            else if (wnode.State == NodeState.OPTIMIZATION)
            {
                return strMeshOptimization; 
            }
            else if (wnode.State == NodeState.TAMPER_MODE)
            {
                // For routers and gateways the tamper state is shown as mesh-update-ready; every
                // other type shows it as tamper.
                if (wnode.Type == NodeType.BASIC_ROUTER || wnode.Type == NodeType.WIRELESS_GATEWAY)
                {
                    return strMeshUpdateReady;
                }
                else
                {
                    return strTamper;
                }
            }
            else if (wnode.State == NodeState.RESCUE_MODE)
            {
                return strRescueMode;
            }
            else if (wnode.State == NodeState.REJECT_MODE)
            {
                // The reject state is shown the same way: update-in-progress for routers and
                // gateways, slot-rejected for all other types.
                if (wnode.Type == NodeType.BASIC_ROUTER || wnode.Type == NodeType.WIRELESS_GATEWAY)
                {
                    return strMeshUpdateInProgress;
                }
                else
                {
                    return strSlotRejected;
                }
            }
            else if (wnode.State == NodeState.SITE_SURVEY)
            {
                return "Site Survey Pending";
            }
            else if (wnode.State == NodeState.ACTIVE_SCAN)
            {
                return strActiveScan;
            }
            else if (wnode.State == NodeState.DISTRIBUTOR)
            {
                return strDistributor;
            }
            else if (wnode.State == NodeState.UNKNOWN)
            {
                return strUnknown;
            }
            // Any state not listed above gets an empty label.
            return "";
        }
        /// <summary>
        /// Only SCAN_MODE has a label here; every other state returns an empty string.
        /// </summary>
        private String getNodeState(NodeState nState)
        {
            if (nState == NodeState.SCAN_MODE)
            {
                return strMeshFormation;
            }
            return "";
        }
        /// <summary>
        /// Decodes one device record from bArrayData starting at iStartCounter and writes the
        /// results into DeviceObject. Returns 0 on success and -1 when a non-LCD device in
        /// bootloader state is decoded under file version 2 or later, or when any exception occurs,
        /// such as reading past the end of a short buffer. Fields set before an exception keep
        /// their new values. iStartCounter is passed by value, so the caller does not see how far
        /// the read advanced.
        /// </summary>
        private int fillScanDataforDevices(byte[] bArrayData, ref WirelessNode DeviceObject, int iStartCounter, bool bIsLCDUI)
        {
            int iVerion = 0;
            string strConvertedBase = "";
            string strConvertedBaseTemp = "";
            // Scratch buffer for the four sync-word bytes.
            Byte[] arrBytes = new byte[4];
            try
            {
                // First byte: the low four binary digits carry the node state and the high four
                // the RF bootloader version.
                iVerion = Convert.ToInt32(bArrayData[iStartCounter++]);
                strConvertedBase = UtilitySupport.DecimalToBase(iVerion, 2);
                strConvertedBaseTemp = string.Empty;
                // The padding loop adds leading zeros so the string is always eight characters,
                // which keeps the fixed Substring offsets below valid for small byte values.
                if (strConvertedBase.Length < 8)
                {
                    int iPrependCount = 8 - strConvertedBase.Length;
                    for (int iLoop = 0; iLoop < iPrependCount; iLoop++)
                    {
                        strConvertedBaseTemp = strConvertedBaseTemp + "0";
                    }
                    strConvertedBase = strConvertedBaseTemp + strConvertedBase;
                }
                // After padding, Substring(4) is the last four characters; for example "00110101"
                // gives "0101" = 5, which is cast to NodeState, and Substring(0, 4) gives "0011" =
                // 3 as the bootloader version.
                strConvertedBaseTemp = strConvertedBase.Substring(4);
                iVerion = UtilitySupport.BaseToDecimal(strConvertedBaseTemp, 2);
                DeviceObject.State = (NodeState)iVerion;
                strConvertedBaseTemp = strConvertedBase.Substring(0, 4);
                iVerion = UtilitySupport.BaseToDecimal(strConvertedBaseTemp, 2);
                DeviceObject.strRFBootLoaderVersion = iVerion.ToString();
                // Second byte is the SLC address, taken as its plain decimal value 0 to 255.
                DeviceObject.iSLCAddress = Convert.ToInt32(bArrayData[iStartCounter++]);

                // The file version comes from the byte at I_SW_VERSION_POSITION, an absolute index
                // that does not depend on iStartCounter, together with the RF bootloader version
                // decoded just above, so that field must be set before this call.
                int fileVersion = getSoftwareRelease(bArrayData[I_SW_VERSION_POSITION], DeviceObject.strRFBootLoaderVersion);
                iVerion = Convert.ToInt32(bArrayData[iStartCounter++]);
                strConvertedBase = UtilitySupport.DecimalToBase(iVerion, 2);
                // In file version 1 the third byte packs the fire brand in its low nibble plus
                // flags whose meaning depends on bIsLCDUI; no later brand byte is read in this
                // version.
                if (fileVersion == 1)
                {
                    if (strConvertedBase.Length < 8)
                    {
                        strConvertedBaseTemp = string.Empty;
                        int iPrependCount = 8 - strConvertedBase.Length;
                        for (int iLoop = 0; iLoop < iPrependCount; iLoop++)
                        {
                            strConvertedBaseTemp = strConvertedBaseTemp + "0";
                        }
                        strConvertedBase = strConvertedBaseTemp + strConvertedBase;
                    }
                    strConvertedBaseTemp = strConvertedBase.Substring(4);
                    iVerion = UtilitySupport.BaseToDecimal(strConvertedBaseTemp, 2);
                    DeviceObject.FirePanelBrand = getFireBrand(iVerion);
                    // For non-LCD devices the high nibble of this byte holds the scan-result flag
                    // and the battery status.
                    if (!bIsLCDUI)
                    {

                        // The fourth character of the padded string is the scan-result flag: "0"
                        // means no scan result is present, "1" means one is.
                        strConvertedBaseTemp = strConvertedBase.Substring(3, 1);
                        iVerion = UtilitySupport.BaseToDecimal(strConvertedBaseTemp, 2);
                        if (iVerion.Equals(0))
                        {
                            DeviceObject.bScanResultPresent = false;
                        }
                        else
                        {
                            DeviceObject.bScanResultPresent = true;
                        }
                        // A device in bootloader state reports no real battery value, so the
                        // status is forced to BOOTLOADER instead of being decoded.
                        if (DeviceObject.State != NodeState.BOOTLOADER)
                        {
                            // Characters 1 and 2 form a two-bit value from 0 to 3 that is cast to
                            // BatteryStatus; for example "01" gives 1.
                            strConvertedBaseTemp = strConvertedBase.Substring(1, 2);
                            iVerion = UtilitySupport.BaseToDecimal(strConvertedBaseTemp, 2);
                            DeviceObject.BatteyStatus = (BatteryStatus)iVerion;
                        }
                        else
                        {
                            DeviceObject.BatteyStatus = BatteryStatus.BOOTLOADER;
                        }
                    }
                    else
                    {
                        // For LCD UI devices the high nibble holds the SLC bootloader version
                        // instead, and 0 is shown as "NA".
                        strConvertedBaseTemp = strConvertedBase.Substring(0, 4);
                        iVerion = UtilitySupport.BaseToDecimal(strConvertedBaseTemp, 2);
                        DeviceObject.strSLCBootLoaderVersion = iVerion.ToString();
                        if (DeviceObject.strSLCBootLoaderVersion == "0")
                        {
                            DeviceObject.strSLCBootLoaderVersion = "NA";
                        }
                    }
                }
                else if (fileVersion >= 2)
                {
                    if (strConvertedBase.Length < 8)
                    {
                        strConvertedBaseTemp = string.Empty;
                        int iPrependCount = 8 - strConvertedBase.Length;
                        for (int iLoop = 0; iLoop < iPrependCount; iLoop++)
                        {
                            strConvertedBaseTemp = strConvertedBaseTemp + "0";
                        }
                        strConvertedBase = strConvertedBaseTemp + strConvertedBase;
                    }
                    // From file version 2 the third byte only carries the scan-result flag in its
                    // last character for non-LCD devices, or the SLC bootloader version in its
                    // high nibble for LCD UI devices; brand and battery move to later bytes.
                    if (!bIsLCDUI)
                    {
                        strConvertedBaseTemp = strConvertedBase.Substring( 7, 1);
                        iVerion = UtilitySupport.BaseToDecimal(strConvertedBaseTemp, 2);

                        if (iVerion.Equals(0))
                        {
                            DeviceObject.bScanResultPresent = false;
                        }
                        else
                        {
                            DeviceObject.bScanResultPresent = true;
                        }
                    }
                    else
                    {
                        strConvertedBaseTemp = strConvertedBase.Substring(0, 4);
                        iVerion = UtilitySupport.BaseToDecimal(strConvertedBaseTemp, 2);
                        DeviceObject.strSLCBootLoaderVersion = iVerion.ToString();
                        if (DeviceObject.strSLCBootLoaderVersion == "0")
                        {
                            DeviceObject.strSLCBootLoaderVersion = "NA";
                        }
                    }
                }
                // The next two bytes are hardware and software versions, each formatted by
                // getVersionInString; a result of "0" is shown as "NA".
                DeviceObject.strHardwareVersion = UtilitySupport.getVersionInString(Convert.ToInt32(bArrayData[iStartCounter++]), false);
                if(DeviceObject.strHardwareVersion.Equals("0"))
                {
                    DeviceObject.strHardwareVersion = "NA";
                }

                DeviceObject.strSoftwareVersion = UtilitySupport.getVersionInString(Convert.ToInt32(bArrayData[iStartCounter++]), false);
                if(DeviceObject.strSoftwareVersion.Equals("0"))
                {
                    DeviceObject.strSoftwareVersion = "NA";
                }

                DeviceObject.bIsSelected = false;
                if (!bIsLCDUI)
                {
                    // Non-LCD devices send a site survey address here, and 255 is shown as "NA";
                    // LCD UI devices send their SLC firmware version in the same byte.
                    DeviceObject.strSiteSurveyAddress = (iVerion = Convert.ToInt32(bArrayData[iStartCounter++])).ToString();
                    if (DeviceObject.strSiteSurveyAddress.Equals("255"))
                    {
                        DeviceObject.strSiteSurveyAddress = "NA";
                    }
                }
                else
                {
                    DeviceObject.strSLCFirmwareVersion = UtilitySupport.getVersionInString(Convert.ToInt32(bArrayData[iStartCounter++]), false);

                    if (DeviceObject.strSLCFirmwareVersion.Equals("0"))
                    {
                        DeviceObject.strSLCFirmwareVersion = "NA";
                    }
                }
                // Only devices out of bootloader state carry the mesh ID, sync word and the
                // trailing fields.
                if (DeviceObject.State != NodeState.BOOTLOADER)
                {
                    DeviceObject.strMeshID = (iVerion = Convert.ToInt32(bArrayData[iStartCounter++])).ToString();
                    string strTempSerialNo = DeviceObject.SerialNo;
                    // A mesh ID of 0 means the device belongs to no mesh: it is shown as "NA" and
                    // removed from the orphan list by serial number; any other ID updates its
                    // orphan entry.
                    if (DeviceObject.strMeshID.Equals("0"))
                    {
                        DeviceObject.strMeshID = "NA";
                        DeleteOrphanDevice(strTempSerialNo);
                    }
                    else
                    {
                        UpdateOrphanDevice(DeviceObject);
                    }
                    Int32 iSyncValue = 0;
                    // The sync word is the next four bytes, read without a bounds check, so a
                    // short buffer ends here in the catch.
                    for (int i = 0; i < 4; i++)
                        arrBytes[i] = bArrayData[iStartCounter++];
                    iSyncValue = 0;
                    // BitConverter uses the machine byte order, which is little-endian on usual
                    // Windows hardware, so the bytes 01 00 00 00 give a sync word of 1.
                    iSyncValue = BitConverter.ToInt32(arrBytes, 0);
                    DeviceObject.SyncWord = iSyncValue.ToString();
                    if (fileVersion >= 2)
                    {
                        if (!bIsLCDUI)
                        {
                            // From file version 2 a full byte carries the fire brand code, which
                            // replaces the nibble-based brand used in version 1.
                            DeviceObject.FirePanelBrand = getFireBrand(Convert.ToInt32(bArrayData[iStartCounter++]));
                            // The following byte packs the battery status in its low nibble and
                            // four battery-location flags in its high nibble.
                            strConvertedBase = UtilitySupport.DecimalToBase(Convert.ToInt32(bArrayData[iStartCounter++]), 2);
                            if (strConvertedBase.Length < 8)
                            {
                                strConvertedBaseTemp = string.Empty;
                                int iPrependCount = 8 - strConvertedBase.Length;
                                for (int iLoop = 0; iLoop < iPrependCount; iLoop++)
                                {
                                    strConvertedBaseTemp = strConvertedBaseTemp + "0";
                                }
                                strConvertedBase = strConvertedBaseTemp + strConvertedBase;
                            }
                            strConvertedBaseTemp = strConvertedBase.Substring(4);
                            iVerion = UtilitySupport.BaseToDecimal(strConvertedBaseTemp, 2);
                            DeviceObject.BatteyStatus = (BatteryStatus)iVerion;
                            // A new BatteryLocations object replaces any earlier one. The first
                            // four characters map in reverse to locations 4, 3, 2 and 1, and a
                            // character equal to strOffBit clears that location while any other
                            // value sets it.
                            DeviceObject.bLocations = new BatteryLocations();
                            strConvertedBaseTemp = strConvertedBase.Substring(0, 1);
                            if (strConvertedBaseTemp.Equals(strOffBit))
                            {
                                DeviceObject.bLocations.boolLocation4 = false;
                            }
                            else
                            {
                                DeviceObject.bLocations.boolLocation4 = true;
                            }
                            strConvertedBaseTemp = strConvertedBase.Substring(1, 1);
                            if (strConvertedBaseTemp.Equals(strOffBit))
                            {
                                DeviceObject.bLocations.boolLocation3 = false;
                            }
                            else
                            {
                                DeviceObject.bLocations.boolLocation3 = true;
                            }
                            strConvertedBaseTemp = strConvertedBase.Substring(2, 1);
                            if (strConvertedBaseTemp.Equals(strOffBit))
                            {
                                DeviceObject.bLocations.boolLocation2 = false;
                            }
                            else
                            {
                                DeviceObject.bLocations.boolLocation2 = true;
                            }
                            strConvertedBaseTemp = strConvertedBase.Substring(3, 1);
                            if (strConvertedBaseTemp.Equals(strOffBit))
                            {
                                DeviceObject.bLocations.boolLocation1 = false;
                            }
                            else
                            {
                                DeviceObject.bLocations.boolLocation1 = true;
                            }

                            // The extended version-3 fields are read only if the buffer reaches at
                            // least two bytes past the current index.
                            if (bArrayData.Length > iStartCounter + 1 && fileVersion == 3)
                            {
                                DeviceObject.RFApplicationBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                                DeviceObject.RFBootloaderBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                                DeviceObject.LinkTestResult = Convert.ToInt32(bArrayData[iStartCounter++]);
                                DeviceObject.DeviceState = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                                // After four single-byte fields, a three-byte block follows whose
                                // meaning depends on the node type; every branch consumes exactly
                                // three bytes, so the scan-progress byte is always found at the
                                // same offset.
                                if (DeviceObject.Type == Honeywell.WirelessTool.WirelessInterfaces.NodeType.AV_BASE)
                                {
                                    // AV bases pass the three bytes as decimal strings to
                                    // ParseAVBaseData, which fills the two config fields and the
                                    // battery field by reference.
                                    UtilitySupport.ParseAVBaseData(Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++])), Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++])), Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++])), ref DeviceObject.AVBaseCnfg1, ref DeviceObject.AVBaseCnfg2, ref DeviceObject.AVBaseBattery);
                                }
                                else if (DeviceObject.Type == Honeywell.WirelessTool.WirelessInterfaces.NodeType.SYNC_MODULE)
                                {
                                    // Sync modules use only the first byte of the block. After
                                    // ParseSyncModuleData adjusts it, a result of "0" is shown as
                                    // external power available and any other value as not
                                    // available.
                                    string sync = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                                    UtilitySupport.ParseSyncModuleData(ref sync);
                                    DeviceObject.SyncExternalPowerStatus = sync == "0" ? "Available" : "Not Available";
                                    // Skip the two unused bytes of the three-byte block.
                                    iStartCounter += 2;
                                }
                                else
                                {
                                    // Other node types ignore the whole three-byte block.
                                    iStartCounter += 3;
                                }
                                DeviceObject.RFScanProgress = Convert.ToInt32(bArrayData[iStartCounter++]);
                               
                            }
                        }
                        else
                        {
                            // LCD UI devices send only the brand byte, followed in version 3 by
                            // four build numbers: RF application, SLC application, RF bootloader
                            // and SLC bootloader.
                            DeviceObject.FirePanelBrand = getFireBrand(Convert.ToInt32(bArrayData[iStartCounter++]));
                            if (fileVersion == 3 && bArrayData.Length > iStartCounter + 1)
                            {                                
                                DeviceObject.RFApplicationBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                                DeviceObject.SLCApplicationBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                                DeviceObject.RFBootloaderBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                                DeviceObject.SLCBootloaderBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                            }
                        }
                    }
                }
                else
                {
                    // This branch is reached only when the node is in bootloader state, where mesh
                    // ID and sync word are absent.
                    if (fileVersion >= 2)
                    {
                        DeviceObject.FirePanelBrand = getFireBrand(Convert.ToInt32(bArrayData[iStartCounter++]));
                        // Because State is already BOOTLOADER here, this test really checks for a
                        // non-LCD device, and the else branch runs only for LCD UI devices.
                        if (!bIsLCDUI && DeviceObject.State == NodeState.BOOTLOADER)
                        {
                            DeviceObject.BatteyStatus = BatteryStatus.BOOTLOADER;
                            if (fileVersion == 3 && bArrayData.Length > iStartCounter + 1)
                            {                               
                                DeviceObject.RFBootloaderBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));                               
                            }
                            // A non-LCD device in bootloader mode ends decoding here with -1,
                            // leaving SyncWord and strMeshID as they were before the call.
                            return -1; //Device Status:BOOTLOADER
                        }
                        else
                        {
                            // LCD UI devices in bootloader mode report both bootloader build
                            // numbers in version 3.
                            if (fileVersion == 3 && bArrayData.Length > iStartCounter + 1)
                            {
                               
                                DeviceObject.RFBootloaderBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                                DeviceObject.SLCBootloaderBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                            }
                        }
                    }
                    // Reached for LCD UI devices in bootloader state and for any bootloader device
                    // below file version 2; both get "NA" for sync word and mesh ID.
                    DeviceObject.SyncWord = "NA";

                    DeviceObject.strMeshID = "NA";
                }
                // Success: all fields this layout provides have been decoded.
                return 0;
            }
            catch
            {
                // Any failure, including an index past the buffer end or a bad cast, is reported
                // as -1 with no detail.
                return -1;
            }
        }
        /// <summary>
        /// Returns true if wNode already fills a device slot of some gateway: branded gateways are
        /// searched when bIsBranded is true, unsupported gateways otherwise. Any exception, such as
        /// a SerialNo that does not parse as an unsigned 32-bit number, makes the result false.
        /// </summary>
        private bool ifDevicePresntInGatewayList(WirelessNode wNode,bool bIsBranded)
        {
            try
            {
                if (bIsBranded)
                {
                    // Gateways without attributes or with zero devices are skipped; each slot
                    // index up to iNumberOfDevices is used in the parallel per-slot lists.
                    foreach (WirelessNode wNodeInList in lstGUINodesGateways)
                    {
                        if (wNodeInList.gateOnlyAttributes != null && wNodeInList.gateOnlyAttributes.iNumberOfDevices > 0)
                        {
                            for (int iLoop = 0; iLoop < wNodeInList.gateOnlyAttributes.iNumberOfDevices; iLoop++)
                            {
                                // If the gateway has not yet received a serial number for this
                                // slot, the node is matched by SLC address and mesh ID, then
                                // checked against a derived compatibility value.
                                if (!wNodeInList.gateOnlyAttributes.lstbGotSerialNumber[iLoop])
                                {
                                    if (wNode.iSLCAddress.Equals(wNodeInList.gateOnlyAttributes.lstMeshSLCAddress[iLoop]) && wNode.strMeshID != null && wNode.strMeshID.Equals(wNodeInList.strMeshID))
                                    {                                       
                                        // The compatibility value keeps bytes 0, 1 and 3 of the
                                        // serial and drops byte 2. For example, serial 0x12345678
                                        // gives bytes 78 56 34 12, which become 78 56 12 00 =
                                        // 0x00125678 = 1201784.
                                        byte[] MSB = BitConverter.GetBytes(Convert.ToUInt32(wNode.SerialNo));
                                        byte[] LSB = new byte[4];
                                        for (int iLooper = 0; iLooper < 4; iLooper++)
                                        {
                                            LSB[iLooper] = MSB[iLooper];
                                        }
                                        LSB[2] = LSB[3];
                                        LSB[3] = 0;
                                        uint iMSFCompatibilityValue = BitConverter.ToUInt32(LSB, 0);
                                        if (wNodeInList.gateOnlyAttributes.lstSerialNumbers[iLoop].ToString().Equals(iMSFCompatibilityValue.ToString()))
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            // A slot whose stored serial reads as strUnknown also
                                            // counts as a match once address and mesh ID agree.
                                            if (wNodeInList.gateOnlyAttributes.lstSerialNumbers[iLoop].ToString().Equals(strUnknown))
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // When the slot has a real serial number, the node matches
                                    // only if its SerialNo string equals that serial's string
                                    // form.
                                    if (wNode.SerialNo.Equals(wNodeInList.gateOnlyAttributes.lstSerialNumbers[iLoop].ToString()))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                   // Same matching as the branded branch, but over gateways that are not
                   // supported; a null strMeshID on the node throws here and the catch returns
                   // false.
                   foreach (WirelessNode wNodeInList in lstGUIGatewaysNotSupported)
                    {
                        if (wNodeInList.gateOnlyAttributes != null && wNodeInList.gateOnlyAttributes.iNumberOfDevices > 0)
                        {
                            for (int iLoop = 0; iLoop < wNodeInList.gateOnlyAttributes.iNumberOfDevices; iLoop++)
                            {
                                if (!wNodeInList.gateOnlyAttributes.lstbGotSerialNumber[iLoop])
                                {
                                    if (wNode.iSLCAddress.Equals(wNodeInList.gateOnlyAttributes.lstMeshSLCAddress[iLoop]) && wNode.strMeshID.Equals(wNodeInList.strMeshID))
                                    {                                       
                                        byte[] MSB = BitConverter.GetBytes(Convert.ToUInt32(wNode.SerialNo));
                                        byte[] LSB = new byte[4];
                                        for (int iLooper = 0; iLooper < 4; iLooper++)
                                        {
                                            LSB[iLooper] = MSB[iLooper];
                                        }
                                        LSB[2] = LSB[3];
                                        LSB[3] = 0;
                                        uint iMSFCompatibilityValue = BitConverter.ToUInt32(LSB, 0);
                                        if (wNodeInList.gateOnlyAttributes.lstSerialNumbers[iLoop].ToString().Equals(iMSFCompatibilityValue.ToString()))
                                        {
                                            return true;
                                        }
                                        else
                                        {
                                            if (wNodeInList.gateOnlyAttributes.lstSerialNumbers[iLoop].ToString().Equals(strUnknown))
                                            {
                                                return true;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (wNode.SerialNo.Equals(wNodeInList.gateOnlyAttributes.lstSerialNumbers[iLoop].ToString()))
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
                // No slot in any gateway of the chosen list matched.
                return false;
            }
            catch { return false; }
        }
        #region Fire brand version
        /// <summary>
        /// Return Fire Brand Value based on code value received from device
        /// </summary>
        /// <param name="iBrandVale"></param>
        /// <returns></returns>
        public FireBrand getFireBrand(int iBrandVale)
        {
            // Most brands accept two codes, a small one from 0x01 to 0x07 and a larger one; for
            // example both 0x03 and 0xB4 give NOTIFIER.
            switch (iBrandVale)
            {
                case 0x01:
                    return FireBrand.SIMPLEX;
                case 0x82:
                    return FireBrand.SIMPLEX;
                case 0x02:
                    return FireBrand.SECURIFIRE;
                case 0x8C:
                    return FireBrand.SECURIFIRE;
                case 0x03:
                    return FireBrand.NOTIFIER;
                case 0xB4:
                    return FireBrand.NOTIFIER;
                case 0x04:
                    return FireBrand.GAMEWELLFCI;
                case 0xc9:
                    return FireBrand.GAMEWELLFCI;
                case 0x05:
                    return FireBrand.FIRERAY;
                case 0x96:
                    return FireBrand.FIRERAY;
                case 0x06:
                    return FireBrand.FIREWARE;
                case 0xA0:
                    return FireBrand.FIREWARE;
                case 0x07:
                    return FireBrand.FIRELITE;
                case 0xAA:
                    return FireBrand.FIRELITE;
                case 0xC8:
                    return FireBrand.EST3;
                case 0xD2:
                    return FireBrand.EESCO;
                case 0xCB:
                    return FireBrand.EST3X;
                case 0xcc:
                    return FireBrand.XLS3;
                // Any unlisted code, including 0, falls back to SIMPLEX, so a caller cannot tell
                // an unknown code from a real SIMPLEX code.
                default:
                    return FireBrand.SIMPLEX;
            }
        }
        #endregion
        #endregion
	}
}
