/*
 * Decodes one gateway's scan reply from a byte array into a WirelessNode, reading fields in
 * sequence through a running byte counter. fillScanDataforGateway first reads a status byte whose
 * low nibble sets the node state. A mesh-updated node sets the shared IsMeshUpgradeParseInProgress
 * flag and is handed to MUParseStatusBytes; other nodes continue through the version bytes and
 * then either a full mesh block or, for nodes ready to run a profile, a short tail.
 * getSoftwareRelease picks R300, R302 or R303 from the software version byte at the fixed
 * I_SW_VERSION_POSITION and the RF boot-loader nibble, and that release decides which bytes exist
 * and how status bits are read. Bytes are split into bits by padding their base-2 text to eight
 * characters, so string index 0 is the most significant bit and index 7 the least.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Common;
//using Honeywell.WirelessTool.WirelessPlugin.DataAccess;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using PlanningEditor;
namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// This Form gives user the options to run the various R3.0 Plugin features.
    /// </summary>
    public partial class ScanForm : CustomWindow
    {
        #region Processing Methods
        /// <summary>
        /// This function will fill the Device object using the scan data.
        /// </summary>
        /// <param name="bArrayData">Byte array containing data received.</param>
        /// <param name="DeviceObject">Device object to be filled.</param>
        /// <param name="iStartCounter">Start counter to read initial contents. This Method
        /// will return the counter form where more data is to be read
        /// from the Byte array.</param>
        /// <returns>int</returns>
        private int fillScanDataforGateway(byte[] bArrayData, ref WirelessNode DeviceObject, int iStartCounter)
        {
            // Each gateway reply holds fixed-size tables of 49 slots: SLC addresses, then serial
            // numbers. Unused slots still have to be skipped so the fields after them stay
            // aligned.
            const int iNumberOfRecords = 49;
            // Length of each of the two seven-byte blocks read after the serial number table. It
            // also sizes the scratch array used to read them.
            int iCloningIndicatorPosition = 7;
            int iTempData = 0;
            String strBase2;
            String strValue;
            // Scratch buffer reused for the four sync word bytes and for building each three-byte
            // serial number with a zero top byte.
            byte[] bserialNumberSort = new byte[4];
            // Holds the Release value cast to int. Later branches compare it with <, >= and ==, so
            // they depend on the enum's numeric order R300 < R302 < R303.
            int iswversion;
            try
            {

                /* Clustering status request */
                iTempData = Convert.ToInt32(bArrayData[iStartCounter++]);

                // The status byte carries two nibbles: the low one is the node state and the high
                // one the RF boot-loader version.
                strBase2 = UtilitySupport.DecimalToBase(iTempData, 2);

                strValue = string.Empty;
                bserialNumberSort = new byte[4];
                // Padding to eight characters lets fixed Substring indexes address bits. For 53,
                // the text "110101" becomes "00110101", giving state nibble "0101" = 5 and RF
                // boot-loader nibble "0011" = 3.
                if (strBase2.Length < 8)
                {
                    // strBase2 is not changed inside the loop, so its length stays fixed and
                    // exactly 8 minus that length zeros are appended.
                    for (int i = 0; i < 8 - strBase2.Length; i++)
                    {
                        strValue += "0";
                    }
                    strBase2 = strValue + strBase2;
                }
                /*Take second 4 bits...*/
                strValue = strBase2.Substring(4);
                /*Convert the Bits To a Decimal.*/
                iTempData = UtilitySupport.BaseToDecimal(strValue, 2);
                /*Set the state of this Device.*/
                DeviceObject.State = (NodeState)iTempData;

                /* mesh update status reply */
                /* check if the MU SLC status bit is set in the received reply
                 * MU 1.8 change for SLC PROFILE UPDATE
                 */
                if (DeviceObject.State == NodeState.MeshUpdated)
                {
                    /* fire attribute - SLC address */
                    DeviceObject.iSLCAddress = Convert.ToInt32(bArrayData[iStartCounter++]);

                    /* Mesh ID - equal to SLC address */
                    DeviceObject.strMeshID = Convert.ToInt32(bArrayData[iStartCounter++]).ToString();

                    // A zero mesh ID is shown as "NA" rather than as a number.
                    if (DeviceObject.strMeshID.Equals("0"))
                        DeviceObject.strMeshID = "NA";

                    /* Fire Panel Brand */
                    iTempData = Convert.ToInt32(bArrayData[iStartCounter++]);
                    // In the mesh-updated reply the whole byte goes to getFireBrand, unlike the
                    // R300 layout below, where only the low nibble does.
                    DeviceObject.FirePanelBrand = getFireBrand(iTempData);

                    /* Update the Scanned Gateway Mesh Upgrade related
                     * status information.
                     */

                    if (IsMeshUpgradeParseInProgress == false)
                    {
                        // Marks the shared form flag once a mesh-updated gateway is seen; this
                        // method only sets it and never clears it.
                        IsMeshUpgradeParseInProgress = true;
                    }

                    // The counter passed here points just past the fire panel brand byte, so
                    // MUParseStatusBytes starts on the mesh upgrade status bytes. It is passed by
                    // value, so the counter here is not advanced by that call.
                    MUParseStatusBytes(bArrayData, DeviceObject.SerialNo, iStartCounter);
                    // Checksum is read after the call, so the session ID is whatever value
                    // Checksum holds once MUParseStatusBytes returns.
                    DeviceObject.MUSessionID = Checksum;
                    // Mesh-updated replies end here; none of the version, mesh table or status
                    // fields below are parsed for them.
                    return 0;
                }

                /*Take first 4 bits........*/
                strValue = strBase2.Substring(0, 4);
                /*Convert the Bits To a Decimal..*/
                iTempData = UtilitySupport.BaseToDecimal(strValue, 2);
                /*Set the RF Boot-loader Version */
                DeviceObject.strRFBootLoaderVersion = iTempData.ToString();
                /* Slc Address of this Device.*/
                DeviceObject.iSLCAddress = Convert.ToInt32(bArrayData[iStartCounter++]);

                // The release comes from the byte at the fixed I_SW_VERSION_POSITION, not from the
                // running counter, together with the RF boot-loader nibble just decoded. For
                // example, software version "0" with boot-loader "2" gives R302.
                iswversion = getSoftwareRelease(bArrayData[I_SW_VERSION_POSITION], DeviceObject.strRFBootLoaderVersion);
                // getSoftwareRelease returns only R300, R302 or R303, so one of these two branches
                // always runs and exactly one fire attribute byte is consumed.
                if (iswversion == (int)Release.R300)
                {
                    /* Fire attribute */
                    iTempData = Convert.ToInt32(bArrayData[iStartCounter++]);
                    // In the R300 layout the low nibble of this byte is the fire panel brand and
                    // the high nibble the SLC boot-loader version. For example, 0x21 ("00100001")
                    // gives brand code 1 and boot-loader "2".
                    strBase2 = UtilitySupport.DecimalToBase(iTempData, 2);
                    if (strBase2.Length < 8)
                    {

                        strValue = string.Empty;
                        for (int i = 0; i < 8 - strBase2.Length; i++)
                        {
                            strValue += "0";
                        }
                        strBase2 = strValue + strBase2;
                    }
                    /*Take second 4 bits...*/
                    strValue = strBase2.Substring(4);
                    /*Convert the Bits To a Decimal.*/
                    iTempData = UtilitySupport.BaseToDecimal(strValue, 2);
                    /*Set the Fire Panel Brand*/
                    DeviceObject.FirePanelBrand = getFireBrand(iTempData);

                    /*Take first 4 bits........*/
                    strValue = strBase2.Substring(0, 4);
                    /*Convert the Bits To a Decimal..*/
                    iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                    // A zero SLC boot-loader nibble means no version and is shown as "NA".
                    DeviceObject.strSLCBootLoaderVersion = iTempData.ToString();

                    if (DeviceObject.strSLCBootLoaderVersion == "0")
                        DeviceObject.strSLCBootLoaderVersion = "NA";
                }
                else if (iswversion >= (int)Release.R302)
                {
                    /* Fire attribute */
                    iTempData = Convert.ToInt32(bArrayData[iStartCounter++]);
                    // From R302 on, only the high nibble of this byte is used, as the SLC
                    // boot-loader version. The fire panel brand moves to a separate byte read
                    // later, in either the mesh block or the short tail.
                    strBase2 = UtilitySupport.DecimalToBase(iTempData, 2);
                    if (strBase2.Length < 8)
                    {

                        strValue = string.Empty;
                        for (int i = 0; i < 8 - strBase2.Length; i++)
                        {
                            strValue += "0";
                        }
                        strBase2 = strValue + strBase2;
                    }

                    /*Take first 4 bits........*/
                    strValue = strBase2.Substring(0, 4);
                    iTempData = UtilitySupport.BaseToDecimal(strValue, 2);
                    DeviceObject.strSLCBootLoaderVersion = iTempData.ToString();
                    if (DeviceObject.strSLCBootLoaderVersion == "0")
                        DeviceObject.strSLCBootLoaderVersion = "NA";
                }

                /*Take last 8 bits......*/
                DeviceObject.strHardwareVersion = UtilitySupport.getVersionInString(Convert.ToInt32(bArrayData[iStartCounter++]), false);
                // Hardware, software and SLC firmware versions each take one byte converted by
                // getVersionInString; a result of "0" is shown as "NA".
                if (DeviceObject.strHardwareVersion.Equals("0"))
                    DeviceObject.strHardwareVersion = "NA";

                /*Take last 8 bits......*/
                DeviceObject.strSoftwareVersion = UtilitySupport.getVersionInString(Convert.ToInt32(bArrayData[iStartCounter++]), false);
                if (DeviceObject.strSoftwareVersion.Equals("0"))
                    DeviceObject.strSoftwareVersion = "NA";

                /*Set attribute IsSelected to false.*/
                DeviceObject.bIsSelected = false;

                /*Set The SLC Firmware Version.*/
                DeviceObject.strSLCFirmwareVersion = UtilitySupport.getVersionInString(Convert.ToInt32(bArrayData[iStartCounter++]), false);
                if (DeviceObject.strSLCFirmwareVersion.Equals("0"))
                    DeviceObject.strSLCFirmwareVersion = "NA";

                /* Mesh ID*/
                if (DeviceObject.State != NodeState.ReadyToRunProfile)
                {
                    // Nodes ready to run a profile skip to the short tail in the else branch. All
                    // other nodes carry the mesh ID, the sync word and the 49-slot mesh tables
                    // read here.
                    DeviceObject.strMeshID = Convert.ToInt32(bArrayData[iStartCounter++]).ToString();
                    if (DeviceObject.strMeshID.Equals("0"))
                        DeviceObject.strMeshID = "NA";

                    /* Sync Word */
                    for (int i = 0; i < 4; i++)
                    {
                        // The four sync word bytes are combined by BitConverter, so their order
                        // follows the host byte order. On a little-endian host the first byte is
                        // least significant, and bytes 01 00 00 00 give "1".
                        bserialNumberSort[i] = bArrayData[iStartCounter++];
                    }
                    int iNumber = 0;
                    iNumber = BitConverter.ToInt32(bserialNumberSort, 0);
                    DeviceObject.SyncWord = iNumber.ToString();

                    /* Read Fire attribute for Cloning Process since the scan
                     * packet differs for cloning process. Device is not
                     * added to the Device Collection later it is replaced
                     * with the cloned device. Its the only operational
                     * node which will come for scanning.
                     */

                    if (iswversion >= (int)Release.R302)
                    {
                        /* Fire Panel Brand */
                        iTempData = Convert.ToInt32(bArrayData[iStartCounter++]);
                        // From R302 on, the fire panel brand sits right after the sync word.
                        DeviceObject.FirePanelBrand = getFireBrand(iTempData);
                    }

                    /*Take number of devices that this Device takes part in discovering.*/
                    int iNumberOfDevices = Convert.ToInt32(bArrayData[iStartCounter++]);
                    // The device count sizes the gateway attribute object and decides how many
                    // table slots are read rather than skipped.
                    DeviceObject.gateOnlyAttributes = new GatewayMeshAttribute(iNumberOfDevices);

                    DeviceObject.gateOnlyAttributes.iNumberOfDevices = iNumberOfDevices;

                    // The local count is read back from the attribute object, so every loop below
                    // uses the value stored there.
                    iNumberOfDevices = DeviceObject.gateOnlyAttributes.iNumberOfDevices;

                    /*Populate the lstMeshSLCAddress (49 records, 1 byte each)*/
                    DeviceObject.gateOnlyAttributes.lstMeshSLCAddress.Clear();
                    // Reads one SLC address byte per device. With 5 devices this reads 5 bytes,
                    // and the next loop skips the remaining 44 of the 49 slots.
                    for (int i = 0; i < iNumberOfDevices; i++)
                    {
                        /*L1*/
                        DeviceObject.gateOnlyAttributes.lstMeshSLCAddress.Add(Convert.ToInt32(bArrayData[iStartCounter++]));
                    }

                    // This loop only advances the counter; with 49 or more devices it does
                    // nothing.
                    for (int i = iNumberOfDevices; i < iNumberOfRecords; i++)
                        iStartCounter++;

                    /*L2*/
                    for (int i = 0; i < iNumberOfDevices; i++)
                    {
                        // Adds one "serial number received" flag per device, each starting false,
                        // indexed like the SLC address list.
                        DeviceObject.gateOnlyAttributes.lstbGotSerialNumber.Add(false);
                    }

                    /*L3*/
                    for (int i = 0; i < iNumberOfDevices; i++)
                    {
                        // Adds one NodeType.None placeholder per device, aligned by index with the
                        // SLC address list.
                        DeviceObject.gateOnlyAttributes.lstNodeTypes.Add(NodeType.None);
                    }

                    /*L4*/
                    /*3 bytes contain serial number (Ended Mesh Update)*/
                    DeviceObject.gateOnlyAttributes.lstSerialNumbers.Clear();
                    // A fresh four-byte buffer: for each device only the first three bytes are
                    // filled and the top byte is forced to zero.
                    bserialNumberSort = new byte[4];
                    for (int i = 0; i < iNumberOfDevices; i++)
                    {
                        for (int j = 0; j < 3; j++)
                        {
                            // With bytes 01 02 03 the buffer becomes 01 02 03 00. On a
                            // little-endian host BitConverter reads this as 0x030201 = 197121, so
                            // the first byte received is the least significant.
                            bserialNumberSort[j] = bArrayData[iStartCounter++];
                        }
                        /* 4th pos. has to be '0'.. */
                        bserialNumberSort[3] = 0;

                        /* Read Serial number in reverse order... */
                        uint uiNumber = BitConverter.ToUInt32(bserialNumberSort, 0);
                        DeviceObject.gateOnlyAttributes.lstSerialNumbers.Add(uiNumber);
                    }

                    /* Skip 3 bytes of serial number for remaining Shelved "empty" entries
                     * until it hits 49 records */
                    for (int i = iNumberOfDevices; i < iNumberOfRecords; i++)
                    {
                        /* Still need to count the serial number packets that don't exist */
                        iStartCounter++;
                        // Each unused slot is three bytes wide. With 5 devices, 44 slots times 3 =
                        // 132 bytes are skipped.
                        iStartCounter++;
                        iStartCounter++;
                    }

                    /*7 bytes of unknown value data (Total mesh clusters-0 for mesh update)*/
                    bserialNumberSort = new byte[iCloningIndicatorPosition];
                    // These two seven-byte blocks are read only to move the counter on by 14. The
                    // arrays are not used again in this method.
                    for (int i = 0; i < iCloningIndicatorPosition; i++)
                    {
                        bserialNumberSort[i] = bArrayData[iStartCounter++];
                    }
                    /*7 bytes of unknown value data*/
                    bserialNumberSort = new byte[iCloningIndicatorPosition];
                    for (int i = 0; i < iCloningIndicatorPosition; i++)
                    {
                        bserialNumberSort[i] = bArrayData[iStartCounter++];
                    }

                    /* String builder for number equivalent byte */
                    iTempData = Convert.ToInt32(bArrayData[iStartCounter++]);
                    // This status byte is split into flag bits, and their meaning depends on the
                    // release.
                    strBase2 = UtilitySupport.DecimalToBase(iTempData, 2);
                    if (strBase2.Length < 8)
                    {
                        strValue = string.Empty;
                        for (int i = 0; i < 8 - strBase2.Length; i++)
                        {
                            strValue += "0";
                        }
                        strBase2 = strValue + strBase2;
                    }

                    // Releases before R303 (R300 and R302) use the older flag layout: bit 0
                    // wireless mode, bit 1 lock, bit 2 weak link trouble and bit 3 traffic. For
                    // R302 only, bit 5 is the tools lock.
                    if (iswversion < (int)Release.R303)
                    {
                        /*Take last 1 bits........*/
                        strValue = strBase2.Substring(7);
                        /*Convert the Bits To a Decimal..*/
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                        /*Set the Wireless Mode.*/
                        if (0 == iTempData)
                            DeviceObject.gateOnlyAttributes.WirlessEnabledMode = GatewayWirlessEnabledMode.WLESS_MODE_OFF;
                        else
                            DeviceObject.gateOnlyAttributes.WirlessEnabledMode = GatewayWirlessEnabledMode.WLESS_MODE_BROADCAST;

                        /*Take 6th bits........*/
                        strValue = strBase2.Substring(6, 1);
                        /*Convert the Bits To a Decimal..*/
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                        /*Set the Lock Status.*/
                        if (0 == iTempData)
                            DeviceObject.gateOnlyAttributes.bIsLocked = false;
                        else
                            DeviceObject.gateOnlyAttributes.bIsLocked = true;

                        /*Take 5th bits........*/
                        strValue = strBase2.Substring(5, 1);
                        /*Convert the Bits To a Decimal..*/
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                        /*Set the Weak Link Trouble.*/
                        if (0 == iTempData)
                            DeviceObject.gateOnlyAttributes.bIsWeakLinkTroubleOn = false;
                        else
                            DeviceObject.gateOnlyAttributes.bIsWeakLinkTroubleOn = true;

                        /*Take 4th bits........*/
                        strValue = strBase2.Substring(4, 1);
                        /*Convert the Bits To a Decimal..*/
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                        /*Set the Traffic.*/
                        if (0 == iTempData)
                            DeviceObject.gateOnlyAttributes.bIsTrafficOn = false;
                        else
                            DeviceObject.gateOnlyAttributes.bIsTrafficOn = true;

                        /* For 2.8 and phase plugin software add new flag */
                        if (iswversion >= (int)Release.R302)
                        {
                            /*Take second bit........*/
                            strValue = strBase2.Substring(2, 1);
                            /*Convert the Bits To a Decimal..*/
                            iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                            /*Set the Tools Lock Status.*/
                            if (0 == iTempData)
                                DeviceObject.bIsToolsLocked = false;
                            else
                                DeviceObject.bIsToolsLocked = true;
                        }
                    }
                    else if (iswversion == (int)Release.R303)
                    {
                        /* Take first 2 bits */
                        strValue = strBase2.Substring(6, 2);
                        // Bits 1 and 0 (string indexes 6 and 7) form a two-bit magnet lock status;
                        // the values 0 to 3 are cast straight to MagnetLockStatus.
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                        DeviceObject.gateOnlyAttributes.MagnetLockStatus = (MagnetLockStatus)iTempData;
                        // Every listed state except NotAuthenticated counts as locked, including
                        // the in-progress locking and unlocking states. A value matching no case
                        // leaves bIsLocked unchanged.
                        switch (DeviceObject.gateOnlyAttributes.MagnetLockStatus)
                        {
                            /* Authenticated - Secured */
                            case MagnetLockStatus.Authenticated:
                                DeviceObject.gateOnlyAttributes.bIsLocked = true;
                                break;
                            /* Unsecured */
                            case MagnetLockStatus.NotAuthenticated:
                                DeviceObject.gateOnlyAttributes.bIsLocked = false;
                                break;
                            /* Code Authenticating - Locking */
                            case MagnetLockStatus.CodeLocking:
                                DeviceObject.gateOnlyAttributes.bIsLocked = true;
                                break;
                            /* Magnet Authenticating - UnLocking */
                            case MagnetLockStatus.MagnetUnLocking:
                                DeviceObject.gateOnlyAttributes.bIsLocked = true;
                                break;
                            default:
                                break;
                        }

                        /*Take 5th bits........*/
                        strValue = strBase2.Substring(5, 1);
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                        // Bit 2 is weak link trouble and bit 3 is traffic, the same positions as
                        // in the older layout.
                        if (0 == iTempData)
                            DeviceObject.gateOnlyAttributes.bIsWeakLinkTroubleOn = false;
                        else
                            DeviceObject.gateOnlyAttributes.bIsWeakLinkTroubleOn = true;

                        /*Take 4th bits........*/
                        strValue = strBase2.Substring(4, 1);
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                        /*Set the Traffic.*/
                        if (0 == iTempData)
                            DeviceObject.gateOnlyAttributes.bIsTrafficOn = false;
                        else
                            DeviceObject.gateOnlyAttributes.bIsTrafficOn = true;

                        /*Take second bit........*/
                        strValue = strBase2.Substring(2, 1);
                        // Bit 5 is the tools lock here too; inside this branch the release is
                        // already R303, so no extra check is needed.
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                        /*Set the Tools Lock Status.*/
                        if (0 == iTempData)
                            DeviceObject.bIsToolsLocked = false;
                        else
                            DeviceObject.bIsToolsLocked = true;

                        /*Take 7th bits........*/
                        strValue = strBase2.Substring(1, 1);
                        // Bit 6 (index 1) is the max gateway trouble flag and bit 7 (index 0) is
                        // interference; both exist only in the R303 layout.
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                        /*Set the Max Gateway trouble*/
                        if (0 == iTempData)
                            DeviceObject.gateOnlyAttributes.isMaxGatewayTrouble = false;
                        else
                            DeviceObject.gateOnlyAttributes.isMaxGatewayTrouble = true;


                        /*Take 8th bits........*/
                        strValue = strBase2.Substring(0, 1);
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);
                        /*Set the Interference*/
                        if (0 == iTempData)
                            DeviceObject.gateOnlyAttributes.isInterference = false;
                        else
                            DeviceObject.gateOnlyAttributes.isInterference = true;


                        /* Name Profile Next Byte*/
                        iTempData = Convert.ToInt32(bArrayData[iStartCounter++]);
                        // A second R303 status byte holds these flags: bit 0 profile distribution,
                        // bit 1 device count exceeded, bits 3-2 wireless mode, bit 4 sync trouble
                        // reporting and bits 7-5 M2M sync state. For example, 0xA5 ("10100101")
                        // gives distribution on, count not exceeded, clustering, sync reporting
                        // off and state 5, OFF_LOST_SYNC.
                        strBase2 = UtilitySupport.DecimalToBase(iTempData, 2);
                        if (strBase2.Length < 8)
                        {
                            strValue = string.Empty;
                            for (int i = 0; i < 8 - strBase2.Length; i++)
                            {
                                strValue += "0";
                            }
                            strBase2 = strValue + strBase2;
                        }

                        /*Take first bit........*/
                        strValue = strBase2.Substring(7, 1);
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                        /*Set the Distribution Profile Status.*/
                        if (0 == iTempData)
                            DeviceObject.gateOnlyAttributes.isProfileDistribution = false;
                        else
                            DeviceObject.gateOnlyAttributes.isProfileDistribution = true;

                        /*Take sixth bit........*/
                        strValue = strBase2.Substring(6, 1);
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);

                        /*Set the Device count*/
                        if (0 == iTempData)
                            DeviceObject.gateOnlyAttributes.isDeviceCountExceeded = false;
                        else
                            DeviceObject.gateOnlyAttributes.isDeviceCountExceeded = true;

                        /*Take fourth and fifth bits........*/
                        strValue = strBase2.Substring(4, 2);
                        // Two bits give 0 to 3. Value 3 has no mode of its own and falls to the
                        // default, off.
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);
                        /*Set the Wireless Mode.*/
                        switch (iTempData)
                        {
                            case 0:
                                DeviceObject.gateOnlyAttributes.WirlessEnabledMode = GatewayWirlessEnabledMode.WLESS_MODE_OFF;
                                break;
                            case 1:
                                DeviceObject.gateOnlyAttributes.WirlessEnabledMode = GatewayWirlessEnabledMode.WLESS_MODE_CLUSTERING;
                                break;
                            case 2:
                                DeviceObject.gateOnlyAttributes.WirlessEnabledMode = GatewayWirlessEnabledMode.WLESS_MODE_BROADCAST;
                                break;
                            default:
                                DeviceObject.gateOnlyAttributes.WirlessEnabledMode = GatewayWirlessEnabledMode.WLESS_MODE_OFF;
                                break;
                        }
                        /*Take third bit........*/
                        strValue = strBase2.Substring(3, 1);
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);
                        /*Set the Synchronisation Trouble*/
                        if (0 == iTempData)
                            DeviceObject.gateOnlyAttributes.bIsSyncTroubleReportingOn = false;
                        else
                            DeviceObject.gateOnlyAttributes.bIsSyncTroubleReportingOn = true;

                        /*Take last three bits........*/
                        strValue = strBase2.Substring(0, 3);
                        // Three bits give 0 to 7, and every value has a case, so the default is
                        // not reached for this input.
                        iTempData = UtilitySupport.BaseToDecimal(strValue, 2);
                        switch (iTempData)
                        {
                            case 0:
                                DeviceObject.gateOnlyAttributes.M2MSyncState = M2MSyncStateMode.OFF_NONE;
                                break;
                            case 1:
                                DeviceObject.gateOnlyAttributes.M2MSyncState = M2MSyncStateMode.ON_SEARCHING;
                                break;
                            case 2:
                                DeviceObject.gateOnlyAttributes.M2MSyncState = M2MSyncStateMode.ON_SCHEDULE_EXCHANGE;
                                break;
                            case 3:
                                DeviceObject.gateOnlyAttributes.M2MSyncState = M2MSyncStateMode.ON_SOFTWARE_EXCHANGE;
                                break;
                            case 4:
                                DeviceObject.gateOnlyAttributes.M2MSyncState = M2MSyncStateMode.ON_SYNCED;
                                break;
                            case 5:
                                DeviceObject.gateOnlyAttributes.M2MSyncState = M2MSyncStateMode.OFF_LOST_SYNC;
                                break;
                            case 6:
                                DeviceObject.gateOnlyAttributes.M2MSyncState = M2MSyncStateMode.OFF_LEFT_NETWORK;
                                break;
                            case 7:
                                DeviceObject.gateOnlyAttributes.M2MSyncState = M2MSyncStateMode.OFF_FIELD_LOCK_OUT;
                                break;
                            default:
                                DeviceObject.gateOnlyAttributes.M2MSyncState = M2MSyncStateMode.OFF_NONE;
                                break;
                        }

                        /* Get Gateway Serial Number */
                        string strGatewaySerialNumber = DeviceObject.SerialNo;

                        /* Next byte has the remaining lock time in minutes */
                        DeviceObject.gateOnlyAttributes.LockTimeRemaining = Convert.ToString(bArrayData[iStartCounter++]) + " minute(s)";
                        // The minutes text is replaced for most lock states. It is kept only when
                        // a tracker entry exists for this gateway and the state is neither
                        // authenticated nor not-authenticated nor CodeLocking.
                        if (DeviceObject.gateOnlyAttributes.MagnetLockStatus == MagnetLockStatus.NotAuthenticated)
                        {
                            DeviceObject.gateOnlyAttributes.LockTimeRemaining = "Unlocked";
                        }
                        else if (DeviceObject.gateOnlyAttributes.MagnetLockStatus == MagnetLockStatus.Authenticated)
                        {
                            DeviceObject.gateOnlyAttributes.LockTimeRemaining = "UnAuthenticated";
                        }
                        else
                        {
                            // Finds the most recent entry with this gateway's serial number in the
                            // shared singleton tracker list; FindLast returns null when none
                            // matches.
                            LockingTracker lt = LockUnLockCommonTracker.Instance.lstLockingTracker.FindLast((LockingTracker t) => t.strSerialNumber.Equals(strGatewaySerialNumber));
                            if (lt != null)
                            {
                                if (DeviceObject.gateOnlyAttributes.MagnetLockStatus == MagnetLockStatus.CodeLocking)
                                {
                                    // A gateway in code locking that has a tracker entry shows
                                    // progress text instead of the minutes count.
                                    DeviceObject.gateOnlyAttributes.LockTimeRemaining = "Authenticating..";
                                }
                            }
                            else
                            {
                                // Without a tracker entry, a gateway in any other lock state is
                                // shown as "UnAuthenticated".
                                DeviceObject.gateOnlyAttributes.LockTimeRemaining = "UnAuthenticated";
                            }
                        }

                        /* Contour 3.1 */
                        if (bArrayData.Length > iStartCounter + 1)
                        {
                            /* Get the RF , SLC and associated bootloader build numbers */
                            DeviceObject.RFApplicationBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                            // The RF application build number is read just above. This byte and
                            // the next two are the SLC application, RF boot-loader and SLC
                            // boot-loader build numbers, each kept as decimal text.
                            DeviceObject.SLCApplicationBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                            DeviceObject.RFBootloaderBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                            DeviceObject.SLCBootloaderBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                        }
                    }
                }
                else
                {
                    // Replies from nodes ready to run a profile carry no mesh tables. From R302 on
                    // they end with the fire panel brand, and R303 adds two boot-loader build
                    // numbers when more than one byte remains.
                    if (iswversion >= (int)Release.R302)
                    {
                        /* Fire Panel Brand */
                        iTempData = Convert.ToInt32(bArrayData[iStartCounter++]);
                        DeviceObject.FirePanelBrand = getFireBrand(iTempData);
                        if (iswversion == (int)Release.R303 && bArrayData.Length > iStartCounter + 1)
                        {
                            DeviceObject.RFBootloaderBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                            DeviceObject.SLCBootloaderBuildNumber = Convert.ToString(Convert.ToInt32(bArrayData[iStartCounter++]));
                        }
                    }
                    // These nodes have no mesh ID in the reply, so the mesh ID is set to "NA" for
                    // them.
                    DeviceObject.strMeshID = "NA";
                }
                // Success returns 0; the advanced counter is not passed back to the caller.
                return 0;
            }
            catch (Exception e)
            {
                // Any failure, such as reading past the end of a short array, returns -1. The node
                // may already be partly filled by then.
                return -1;
            }
        }
        /// <summary>
        /// Maps a version byte plus boot-loader text to a Release value. For region code 2, a
        /// software version of "0" or one of at least 1.3 gives R302, and anything else R300.
        /// Elsewhere, a software version of "0" defers to the boot-loader: "NA" or 1 to below 2
        /// gives R300, 2 to below 3 gives R302, and 3 or more gives R303. Otherwise, and for any
        /// non-zero software version, the same ranges apply to the software version, so "2.5" gives
        /// R302. Values below 1 end as R300, and a parse failure records its message in strErrorLog
        /// and also returns R300.
        /// </summary>
        private int getSoftwareRelease(byte byteSoftware, string strBootloader)
        {
            try
            {
                Double strVersion = 0;
                // The byte is turned into version text first, and the exact string "0" marks a
                // version that was not reported.
                string softwareVersion = UtilitySupport.getVersionInString(Convert.ToInt32(byteSoftware), false);

                if (I_REGION_CODE == 2) //Indiavrsion
                {
                    if (softwareVersion.Equals("0"))
                    {
                        return (int)Release.R302;
                    }
                    else
                    {
                        strVersion = Convert.ToDouble(softwareVersion);
                        // For example, "1.3" or "2.0" give R302 here, while "1.2" falls through to
                        // the final R300.
                        if (strVersion >= 1.3)
                        {
                            return (int)Release.R302;
                        }
                    }
                }
                else //note: not all regions have I_REGION_CODE set!!
                {
                    if (softwareVersion.Equals("0"))
                    {
                        if (strBootloader.Equals("NA"))
                        {
                            return (int)Release.R300;
                        }
                        else
                        {
                            // The caller in this file passes the RF boot-loader nibble as text, so
                            // values from 0 to 15 arrive here.
                            strVersion = Convert.ToDouble(strBootloader);
                            if (strVersion >= 1 && strVersion < 2)
                            {
                                return (int)Release.R300;
                            }
                            else if (strVersion >= 2 && strVersion < 3)
                            {
                                return (int)Release.R302;
                            }
                            else if (strVersion >= 3)
                            {
                                return (int)Release.R303;
                            }
                        }
                    }
                    // Reached for non-zero versions and also for a "0" version whose boot-loader
                    // is below 1. In that second case the text parses as 0, matches no range and
                    // ends in R300.
                    strVersion = Convert.ToDouble(softwareVersion);
                    if (strVersion >= 1 && strVersion < 2)
                    {
                        return (int)Release.R300;
                    }
                    else if (strVersion >= 2 && strVersion < 3)
                    {
                        return (int)Release.R302;
                    }
                    else if (strVersion >= 3)
                    {
                        return (int)Release.R303;
                    }
                }
                // Covers every version below 1 and every region-2 version below 1.3.
                return (int)Release.R300;
            }
            catch (Exception ee)
            {
                strErrorLog = ee.Message;
                return (int)Release.R300;
            }
        }
        #endregion Processing Methods
    }
}
