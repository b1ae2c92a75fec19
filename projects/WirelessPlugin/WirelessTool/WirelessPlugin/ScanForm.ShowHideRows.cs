/*
 * Turns firmware binary analysis payloads into records, fills in each record's parent details from
 * the same collection, and manages the collapsible sections of the communicator grid: gateways
 * with their mesh children, online devices, and out-of-range devices. No row markers are stored;
 * every section boundary is recomputed from the gateway, in-range, not-supported and out-of-range
 * list counts. Row 0 heads the gateway section, getMergedRow gives the devices and out-of-range
 * header rows, and the item rows follow each header. A header click runs a show/hide helper that
 * reads the section's display flag before handelShowHidelables flips it. A separate path removes
 * scanned nodes that match a gateway's mesh entry by full or shortened serial number, and records
 * the replaced entries for offline checks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.Constants;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.DisplayConstants;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.Constants.FirmwareUpdate; 
namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : ToolFramework.CustomWindow
    {
        /// <summary>
        /// Copies the address, RF battery status and device type of the records in parent slots 1
        /// and 2 into the child record. Call it after the parent records have been added to
        /// FirmwareBinaryAnalysisCollection. A parent slot with no matching record leaves that
        /// parent's fields as they were.
        /// </summary>
        public void UpdateParentDeviceInformation(FirmwareBinaryAnalysisModelClass childDeviceInfo)
        {
            // The slot match is exact, so a child whose parent slot holds a value that no record
            // carries finds nothing here.
            var e = FirmwareBinaryAnalysisCollection.Where(item => item.strSlotNumber == childDeviceInfo.strParent1Slot);
            if ((e != null && e.ToList<FirmwareBinaryAnalysisModelClass>().Count > 0))
            {
                // The query is run again for each ToList call, and only element 0 is read, so if
                // two records share a slot number, the first one in collection order wins.
                childDeviceInfo.strParent1Address = e.ToList<FirmwareBinaryAnalysisModelClass>()[0].strSLCAddress;
                childDeviceInfo.Parent1RFBatteyStatus = e.ToList<FirmwareBinaryAnalysisModelClass>()[0].RFBatteyStatus;
                childDeviceInfo.Parent1DeviceType = e.ToList<FirmwareBinaryAnalysisModelClass>()[0].DeviceType;
            }

            // The same lookup for the second parent. It reuses e, and it does not depend on
            // whether parent 1 matched.
            e = FirmwareBinaryAnalysisCollection.Where(item => item.strSlotNumber == childDeviceInfo.strParent2Slot);
            if ((e != null && e.ToList<FirmwareBinaryAnalysisModelClass>().Count > 0))
            {
                childDeviceInfo.strParent2Address = e.ToList<FirmwareBinaryAnalysisModelClass>()[0].strSLCAddress;
                childDeviceInfo.Parent2RFBatteyStatus = e.ToList<FirmwareBinaryAnalysisModelClass>()[0].RFBatteyStatus;
                childDeviceInfo.Parent2DeviceType = e.ToList<FirmwareBinaryAnalysisModelClass>()[0].DeviceType;
            }
        }

        /// <summary>
        /// Decodes one fixed-layout payload into a FirmwareBinaryAnalysisModelClass and appends it
        /// to FirmwareBinaryAnalysisCollection. Bytes 0 to 13 are required. Bytes 14 to 17 are read
        /// only when the payload is long enough and the device type calls for them. The result is
        /// true on every path, so callers cannot tell whether a record was added.
        /// </summary>
        public bool AddFirmwareBinaryAnalysisResult(byte[] bytearrPayload)
        {

            // A payload shorter than 14 bytes throws an index exception part way through the
            // parse. The empty catch swallows it, and since Add is the last step, no partly filled
            // record reaches the collection.
            try
            {


                // A null payload adds nothing and still returns true.
                if (bytearrPayload != null)
                {
                    FirmwareBinaryAnalysisModelClass firmwareBinaryAnalysisObject = new FirmwareBinaryAnalysisModelClass();
                    // Byte 0 is the slot number that UpdateParentDeviceInformation later matches
                    // against the parent slot fields.
                    firmwareBinaryAnalysisObject.strSlotNumber = Convert.ToInt16(bytearrPayload[0]);

                    // Bytes 1 to 4 are copied out so that BitConverter can read them as one 32-bit
                    // value starting at index 0.
                    byte[] bytearrSerialNumberBuffer = new byte[4];
                    bytearrSerialNumberBuffer[0] = bytearrPayload[1];
                    bytearrSerialNumberBuffer[1] = bytearrPayload[2];
                    bytearrSerialNumberBuffer[2] = bytearrPayload[3];
                    bytearrSerialNumberBuffer[3] = bytearrPayload[4];
                    // BitConverter uses the machine's byte order. On a little-endian machine,
                    // payload bytes 78 56 34 12 give 0x12345678, stored as its decimal text
                    // 305419896.
                    firmwareBinaryAnalysisObject.strSerialNumber = Convert.ToString(BitConverter.ToUInt32(bytearrSerialNumberBuffer, 0));

                    // Bytes 5 to 10, in order: SLC address, device type cast to NodeType, parent 1
                    // slot, parent 1 RSSI, parent 2 slot and parent 2 RSSI. All are stored as raw
                    // byte values, with no scaling.
                    firmwareBinaryAnalysisObject.strSLCAddress = Convert.ToString(bytearrPayload[5]);
                    firmwareBinaryAnalysisObject.DeviceType = (NodeType)bytearrPayload[6];

                    firmwareBinaryAnalysisObject.strParent1Slot = Convert.ToInt16(bytearrPayload[7]);

                    firmwareBinaryAnalysisObject.strParent1RSSI = Convert.ToString(bytearrPayload[8]);


                    firmwareBinaryAnalysisObject.strParent2Slot = Convert.ToInt16(bytearrPayload[9]);

                    firmwareBinaryAnalysisObject.strParent2RSSI = Convert.ToString(bytearrPayload[10]);

                    // Byte 11 is the software version, formatted by
                    // UtilitySupport.getVersionInString.
                    firmwareBinaryAnalysisObject.strSoftwareVersion = UtilitySupport.getVersionInString(Convert.ToInt32(bytearrPayload[11]), false);

                    // Byte 12 is a flag byte. It is turned into a base-2 string and padded on the
                    // left with zeros to eight characters, so a fixed character position stands
                    // for a fixed bit.
                    int temp1 = Convert.ToInt32(bytearrPayload[12]);
                    string strBitToBase2 = UtilitySupport.DecimalToBase(temp1, 2);
                    string strBit0 = string.Empty;
                    if (strBitToBase2.Length < 8)
                    {
                        strBit0 = string.Empty;
                        int iDifferenceLength = 8 - strBitToBase2.Length;
                        for (int iI = 0; iI < iDifferenceLength; iI++)
                        {
                            strBit0 = strBit0 + "0";
                        }
                        strBitToBase2 = strBit0 + strBitToBase2;
                    }
                    // Character 7, the last one, is the lowest bit and sets IsClassAActive.
                    // Character 6, the next bit up, sets IsWeakLink. Any character other than "0"
                    // counts as set.
                    firmwareBinaryAnalysisObject.IsClassAActive = (strBitToBase2.Substring(7, 1).Equals("0") ? false : true);
                    firmwareBinaryAnalysisObject.IsWeakLink = (strBitToBase2.Substring(6, 1).Equals("0") ? false : true);
                    // The first four characters, the high nibble, give the bootloader version. For
                    // a flag string of 01010011, Class A and weak link are both true and the
                    // bootloader version is 0101, or 5.
                    temp1 = UtilitySupport.BaseToDecimal(strBitToBase2.Substring(0, 4), 2);
                    firmwareBinaryAnalysisObject.BootloaderVersion = Convert.ToString(temp1);

                    // Byte 13 is padded to eight binary characters in the same way. Its low nibble
                    // is the RF battery status, and its high nibble holds the four battery
                    // location flags.
                    temp1 = Convert.ToInt32(bytearrPayload[13]);
                    strBitToBase2 = UtilitySupport.DecimalToBase(temp1, 2);
                    strBit0 = string.Empty;
                    if (strBitToBase2.Length < 8)
                    {
                        strBit0 = string.Empty;
                        int iDifferenceLength = 8 - strBitToBase2.Length;
                        for (int iI = 0; iI < iDifferenceLength; iI++)
                        {
                            strBit0 = strBit0 + "0";
                        }
                        strBitToBase2 = strBit0 + strBitToBase2;
                    }
                    temp1 = UtilitySupport.BaseToDecimal(strBitToBase2.Substring(4), 2);
                    // Substring(4) is the low nibble. It is cast straight to BatteryStatus, so
                    // values 0 to 15 are possible whether or not the enum defines them.
                    firmwareBinaryAnalysisObject.RFBatteyStatus = (BatteryStatus)temp1;

                    // The locations run in reverse of character order: character 0, the top bit,
                    // is location 4, and character 3 is location 1. For 1001xxxx, locations 4 and
                    // 1 are set.
                    firmwareBinaryAnalysisObject.RFBatteryLocations = new BatteryLocations();
                    firmwareBinaryAnalysisObject.RFBatteryLocations.boolLocation4 = (strBitToBase2.Substring(0, 1).Equals("0") ? false : true);
                    firmwareBinaryAnalysisObject.RFBatteryLocations.boolLocation3 = (strBitToBase2.Substring(1, 1).Equals("0") ? false : true);
                    firmwareBinaryAnalysisObject.RFBatteryLocations.boolLocation2 = (strBitToBase2.Substring(2, 1).Equals("0") ? false : true);
                    firmwareBinaryAnalysisObject.RFBatteryLocations.boolLocation1 = (strBitToBase2.Substring(3, 1).Equals("0") ? false : true);

                    // The optional tail is read only when the payload has at least 16 bytes. A 14-
                    // or 15-byte payload keeps just the fields above.
                    if (bytearrPayload.Length > 15)
                    {
                        // For an AVBase device, byte 14 holds the AV base battery status and
                        // locations in the same nibble layout as byte 13. The value 255 skips that
                        // decoding, and the AV base config parse below as well.
                        if (firmwareBinaryAnalysisObject.DeviceType == NodeType.AVBase)
                        {
                            temp1 = Convert.ToInt32(bytearrPayload[14]);
                            if (temp1 != 255)
                            {
                                strBitToBase2 = UtilitySupport.DecimalToBase(temp1, 2);
                                strBit0 = string.Empty;
                                if (strBitToBase2.Length < 8)
                                {
                                    strBit0 = string.Empty;
                                    int iDifferenceLength = 8 - strBitToBase2.Length;
                                    for (int iI = 0; iI < iDifferenceLength; iI++)
                                    {
                                        strBit0 = strBit0 + "0";
                                    }
                                    strBitToBase2 = strBit0 + strBitToBase2;
                                }
                                temp1 = UtilitySupport.BaseToDecimal(strBitToBase2.Substring(4), 2);
                                firmwareBinaryAnalysisObject.AVBatteyStatus = (BatteryStatus)temp1;

                                firmwareBinaryAnalysisObject.AVBaseBatteryLocations = new BatteryLocations();
                                firmwareBinaryAnalysisObject.AVBaseBatteryLocations.boolLocation4 = (strBitToBase2.Substring(0, 1).Equals("0") ? false : true);
                                firmwareBinaryAnalysisObject.AVBaseBatteryLocations.boolLocation3 = (strBitToBase2.Substring(1, 1).Equals("0") ? false : true);
                                firmwareBinaryAnalysisObject.AVBaseBatteryLocations.boolLocation2 = (strBitToBase2.Substring(2, 1).Equals("0") ? false : true);
                                firmwareBinaryAnalysisObject.AVBaseBatteryLocations.boolLocation1 = (strBitToBase2.Substring(3, 1).Equals("0") ? false : true);


                                // This needs at least 17 bytes. Byte 14 is read again here, now as
                                // a decimal string for the stability battery voltage, next to
                                // bytes 15 and 16, which hold the WAN and LAN signal quality.
                                if (bytearrPayload.Length > 16)
                                {
                                string strStabilityBatteryVoltage = Convert.ToString(Convert.ToInt32(bytearrPayload[14]));
                                string strWANSignalQualityDBM = Convert.ToString(Convert.ToInt32(bytearrPayload[15]));
                                string strLANSignalQualityDBM = Convert.ToString(Convert.ToInt32(bytearrPayload[16]));

                                // ParseAVBaseData receives the three decimal strings and writes
                                // its results through ref into AVBaseConfig1, AVBaseConfig2 and
                                // AVBaseBatteryVal on the new record.
                                UtilitySupport.ParseAVBaseData(strWANSignalQualityDBM, strLANSignalQualityDBM, strStabilityBatteryVoltage, ref firmwareBinaryAnalysisObject.AVBaseConfig1, ref firmwareBinaryAnalysisObject.AVBaseConfig2, ref firmwareBinaryAnalysisObject.AVBaseBatteryVal);
                                }
                            }
                        }
                        else if (firmwareBinaryAnalysisObject.DeviceType == NodeType.SLC300)
                        {
                            // For an SLC300 device, byte 15 is taken as the SLC firmware version.
                            // Byte 14 is not read for this type.
                            firmwareBinaryAnalysisObject.SLCFirmwareVersion = UtilitySupport.getVersionInString(Convert.ToInt32(bytearrPayload[15]), false);
                        }
                        // Byte 17, when present, is the hardware version. It is read for any
                        // device type once the payload has more than 17 bytes.
                        if (bytearrPayload.Length > 17)
                            firmwareBinaryAnalysisObject.HardwareVersion = Convert.ToString(bytearrPayload[17]);
                    }
                    // A record goes into the collection only after every field above has been
                    // parsed without an exception.
                    FirmwareBinaryAnalysisCollection.Add(firmwareBinaryAnalysisObject);
                }
            }
            catch (Exception)
            {
            }
            // Reached both after a successful add and after a swallowed exception.
            return true;
        }
        /// <summary>
        /// Handles a click on a section header row. Row 0 toggles the gateway section,
        /// getMergedRow(true) the devices section and getMergedRow(false) the out-of-range section.
        /// Any other row does nothing. Exceptions are swallowed, so a failure can leave a display
        /// flag unflipped.
        /// </summary>
        private void handelShowHidelables(int iRowID)
        {
            try
            {
                int iMergedRowDevice = 0;
                int iMergedRowOutOfRange = 0;

                // The header positions are recomputed on every click, so they follow the current
                // list counts. For row 0 the computation is skipped because the gateway header is
                // fixed.
                if (iRowID != 0)
                {
                    iMergedRowDevice = getMergedRow(true);
                    iMergedRowOutOfRange = getMergedRow(false);
                }

                if (iRowID == 0)
                {
                    // The show/hide helper must run before its flag is flipped. With bFromRequest
                    // true it reads the old flag and sets the rows to the opposite state;
                    // showHideMeshRows also reads the unflipped flag. The number passed to
                    // mergeCellsAfterShowHide picks the section: 0 gateways, 1 devices, 2
                    // out-of-range.
                    showHideGateway(true);
                    bIsGatewayRowsDisplayed = !bIsGatewayRowsDisplayed;
                    mergeCellsAfterShowHide(0);
                }
                else if (iRowID == iMergedRowDevice)
                {
                    showHideDevices(true);
                    bIsOnlineDeviceDisplayed = !bIsOnlineDeviceDisplayed;
                    mergeCellsAfterShowHide(1);
                }
                else if (iRowID == iMergedRowOutOfRange)
                {
                    showHideOutOfRange(true);
                    bIsOutOfRangeDisplayed = !bIsOutOfRangeDisplayed;
                    mergeCellsAfterShowHide(2);
                }
            }
            catch (Exception)
            {
                /* do nothing*/
            }
        }

        /// <summary>
        /// This function is responsible for showing or Hiding gateway rows
        /// </summary>
        /// <param name="bFromRequest">bFromRequest tells that you have request from user or internally mutliple calls</param>
        private void showHideGateway(bool bFromRequest)
        {
            try
            {
                // With bFromRequest true the rows are set to the opposite of
                // bIsGatewayRowsDisplayed, which toggles them. With false the stored state is
                // applied again: shown when the flag is true, hidden when it is false.
                if (bIsGatewayRowsDisplayed == false)
                {
                    // Gateway section rows run from 1 to getGatewayRows() inclusive, just below
                    // the header at row 0. Indexes past the end of the grid are skipped.
                    for (int i = 1; i < getGatewayRows() + 1; i++)
                    {
                        if (i < gridCommunicator.Rows.Count)
                        {
                            if (bFromRequest == true)
                            {
                                gridCommunicator.Rows[i].Visible = true;
                            }
                            else
                            {
                                gridCommunicator.Rows[i].Visible = false;
                            }
                        }
                    }
                }
                else
                {
                    for (int i = 1; i < getGatewayRows() + 1; i++)
                    {
                        if (i < gridCommunicator.Rows.Count)
                        {
                            if (bFromRequest == true)
                            {
                                gridCommunicator.Rows[i].Visible = false;
                            }
                            else
                            {
                                gridCommunicator.Rows[i].Visible = true;
                            }
                        }
                    }
                }

                // Child mesh rows are then limited to selected gateways. showHideMeshRows gets the
                // same bFromRequest, so it reads the flag the same way.
                if (bFromRequest == true)
                {
                    showHideMeshRows(true);
                }
                else
                {
                    showHideMeshRows(false);
                }
            }
            catch (Exception)
            {
                /* do nothing*/
            }
        }

        /// <summary>
        /// This function is responsible for showing or hiding Devices
        /// </summary>
        /// <param name="bFromRequest">bFromRequest tells that you have request from user or internally multiple calls</param>
        private void showHideDevices(bool bFromRequest)
        {
            // Uses the same toggle-or-restore rule as showHideGateway, keyed on
            // bIsOnlineDeviceDisplayed. There is no try block here, so any exception reaches the
            // caller.
            if (bIsOnlineDeviceDisplayed == false)
            {
                // Device rows start two rows after the gateway section, one row for the gateway
                // section itself and one for the devices header. There are as many rows as
                // in-range plus not-supported nodes. With 6 gateway rows, 4 in-range and 1
                // not-supported nodes, rows 8 to 12 are affected.
                for (int i = 2 + getGatewayRows(); i < 2 + getGatewayRows() + lstGUINodesInRange.Count + lstGUINodesNotSupported.Count; i++)
                {
                    if (i < gridCommunicator.Rows.Count)
                    {
                        if (bFromRequest == true)
                        {
                            gridCommunicator.Rows[i].Visible = true;
                        }
                        else
                        {
                            gridCommunicator.Rows[i].Visible = false;
                        }
                    }
                }
            }
            else
            {
                for (int i = 2 + getGatewayRows(); i < 2 + getGatewayRows() + lstGUINodesInRange.Count + lstGUINodesNotSupported.Count; i++)
                {
                    if (i < gridCommunicator.Rows.Count)
                    {
                        if (bFromRequest == true)
                        {
                            gridCommunicator.Rows[i].Visible = false;
                        }
                        else
                        {
                            gridCommunicator.Rows[i].Visible = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This function is responsible for show or hide Ouf-Of-Range devices
        /// </summary>
        /// <param name="bFromRequest">bFromRequest tells if you have request from user or internally multiple calls</param>
        private void showHideOutOfRange(bool bFromRequest)
        {
            // Keyed on bIsOutOfRangeDisplayed. Out-of-range rows start three rows after the
            // gateway section, which leaves room for the devices header and the out-of-range
            // header, and there is one row per out-of-range node. With 6 gateway rows and 5 device
            // rows, they start at row 14.
            if (bIsOutOfRangeDisplayed == false)
            {
                for (int iCount = 3 + getGatewayRows() + lstGUINodesInRange.Count + lstGUINodesNotSupported.Count; iCount < 3 + getGatewayRows() + lstGUINodesInRange.Count + lstGUINodesNotSupported.Count + lstGUINodesOutOfRange.Count; iCount++)
                {
                    if (iCount < gridCommunicator.Rows.Count)
                    {
                        if (bFromRequest == true)
                        {
                            gridCommunicator.Rows[iCount].Visible = true;
                        }
                        else
                        {
                            gridCommunicator.Rows[iCount].Visible = false;
                        }
                    }
                    else
                    {
                        // Rows are in ascending order, so once an index passes the grid's end no
                        // later one can exist, and the method stops instead of continuing the
                        // loop.
                        return;
                    }
                }
            }
            else
            {
                for (int iCount = 3 + getGatewayRows() + lstGUINodesInRange.Count + lstGUINodesNotSupported.Count; iCount < 3 + getGatewayRows() + lstGUINodesInRange.Count + lstGUINodesNotSupported.Count + lstGUINodesOutOfRange.Count; iCount++)
                {
                    if (iCount < gridCommunicator.Rows.Count)
                    {
                        if (bFromRequest == true)
                        {
                            gridCommunicator.Rows[iCount].Visible = false;
                        }
                        else
                        {
                            gridCommunicator.Rows[iCount].Visible = true;
                        }
                    }
                    else
                        return;
                }
            }
        }

        /// <summary>
        /// This function is responsible for showing and hiding the rows according to the user request
        /// </summary>
        /// <param name="iSpecific"> 0 - for all 1 - for Gateway quick view 2 - for all Nodes 3 - for out of range </param>
        /// <param name="bIsForAll">  if false it will show only the specific one else it will show all</param>
        private void showHideRows(int iSpecific, bool bIsForAll)
        {
            try
            {
                // With bIsForAll set, every section is redrawn from its stored flag instead of
                // being toggled, because false is passed as bFromRequest. This is for redisplaying
                // the grid after rows have been rebuilt.
                if (bIsForAll)
                {
                    showHideGateway(false);
                    showHideDevices(false);
                    showHideOutOfRange(false);
                }
            }
            catch (Exception)
            {
                /* Don't do anything*/
            }
        }

        /// <summary>
        /// This function is retring the count of the gateway rows
        /// </summary>
        /// <returns>integer value returning count of gateway rows</returns>
        private int getGatewayRows()
        {
            // Counts the rows between the gateway header and the devices header: one per gateway
            // in either list, plus, for each gateway with at least one child, an info row and one
            // row per child. Two gateways with 3 and 0 children give 3 + 1 + 2 = 6.
            int iCountChild = 0;
            int iCountGateway = 0;
            foreach (WirelessNode wNode in lstGUINodesGateways)
            {
                if (wNode.gateOnlyAttributes != null)
                {
                    if (wNode.gateOnlyAttributes.iNumberOfDevices > 0)
                    {
                        iCountGateway++;
                        iCountChild += wNode.gateOnlyAttributes.iNumberOfDevices;
                    }
                }
            }
            foreach (WirelessNode wNode in lstGUIGatewaysNotSupported)
            {
                if (wNode.gateOnlyAttributes != null)
                {
                    if (wNode.gateOnlyAttributes.iNumberOfDevices > 0)
                    {
                        iCountGateway++;
                        iCountChild += wNode.gateOnlyAttributes.iNumberOfDevices;
                    }
                }
            }

            // The +1 here and the -1 on the return cancel out, so the result is children plus info
            // rows plus gateway rows.
            iCountChild = iCountChild + iCountGateway + lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count + 1;
            return iCountChild - 1; //for removing the header row
        }
        /// <summary>
        /// This function is responsible for retriving the row association
        /// </summary>
        /// <param name="iRowID">rowID of the row in the grid</param>
        /// <returns>0 - Not row to show/hide 1 - for Gateways, 2 - for devive with Out of Range 3 - for Out of Range</returns>
        private int getRowAssociation(int iRowID)
        {
            // Maps a grid row to its section header code using the same header positions as
            // handelShowHidelables: 1 for row 0, 2 for the devices header, 3 for the out-of-range
            // header, and 0 for any other row.
            try
            {
                if (iRowID == 0)
                {
                    return 1;//Gateway Row region
                }
                else if (iRowID == getMergedRow(true))
                    return 2;//Devices Row region 
                else if (iRowID == getMergedRow(false))
                    return 3;//Out Of Range Row Region
                else
                    return 0;//no action to do
            }
            catch
            {
                // -1 tells callers that the lookup threw, as distinct from 0, which means not a
                // header row.
                return -1;//for failure of this function
            }
        }
        /// <summary>
        /// get the merge row for each item devices/out-of-range
        /// </summary>
        /// <param name="bIsDevices">bIsDevices tells whether it is devices or outofrange</param>
        /// <returns>returns the integer value, which is rowID in the table</returns>
        private int getMergedRow(bool bIsDevices)
        {
            // Computes the header row for the devices section (bIsDevices true) or for the
            // out-of-range section (bIsDevices false) from the same counts as getGatewayRows. As
            // long as no gateway reports a negative device count, the devices header is
            // getGatewayRows() + 1.
            int iCountChild = 0;
            int iMergedRow = 0;
            int iCountGateway = 0;
            foreach (WirelessNode wNode in lstGUINodesGateways)
            {
                if (wNode.gateOnlyAttributes != null)
                {
                    if (wNode.gateOnlyAttributes.iNumberOfDevices > 0)
                    {
                        iCountGateway++;
                    }
                    // Children are added for every gateway that has attributes, while only
                    // gateways with more than zero devices count toward an info row. A count of 0
                    // adds nothing, so the total matches getGatewayRows.
                    iCountChild += wNode.gateOnlyAttributes.iNumberOfDevices;
                }
            }
            foreach (WirelessNode wNode in lstGUIGatewaysNotSupported)
            {
                if (wNode.gateOnlyAttributes != null)
                {
                    if (wNode.gateOnlyAttributes.iNumberOfDevices > 0)
                    {
                        iCountGateway++;
                    }
                    iCountChild += wNode.gateOnlyAttributes.iNumberOfDevices;
                }
            }

            if (bIsDevices == true)
            {
                // With 1 info row, 3 children and 2 gateways, the devices header is row 1 + 3 + 2
                // + 1 = 7.
                iMergedRow = iCountGateway + iCountChild + lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count + 1;//for devices header
            }
            else
            {
                // The out-of-range header sits after the devices header and all device rows. With
                // the numbers above plus 4 in-range and 1 not-supported nodes, it is row 1 + 3 + 2
                // + 4 + 1 + 2 = 13.
                iMergedRow = iCountGateway + iCountChild + lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count + lstGUINodesInRange.Count + lstGUINodesNotSupported.Count + 2;//for outofrange header
            }
            return iMergedRow;
        }

        /// <summary>
        /// This function is responsible for mergining the cells
        /// </summary>
        /// <param name="ColID1">firstColumn</param>
        /// <param name="ColID2">Last Column</param>
        /// <param name="RowId1">RowID in the grid</param>
        /// <param name="strValue">String value to display</param>
        private void MergeCellsGateways(int ColID1, int ColID2, int RowId1, string strValue)
        {
            // Paints one silver block over columns ColID1 to ColID2 of row RowId1, outlined in the
            // grid colour, with strValue in black on top. It draws straight onto a Graphics from
            // CreateGraphics, so the block lasts only until the grid next repaints that area and
            // must be drawn again after that.
            int Width = 0;
            try
            {
                // Get the graphics object
                Graphics g = gridCommunicator.CreateGraphics();
                // Create the pen that will outline the merged cell

                Pen p = new Pen(gridCommunicator.GridColor);
                // Determine the bounds of the cell (cell X and Y coordinates
                // relative to the grid, and width and height)
                Rectangle rect = gridCommunicator.GetCellDisplayRectangle(ColID1, RowId1, true);


                // The merged width is the sum of the displayed widths of each column in the range.
                // The left edge and the height come from the first column's rectangle.
                for (int iCount = ColID1; iCount <= ColID2; iCount++)
                {
                    Width += gridCommunicator.GetCellDisplayRectangle(iCount, RowId1, false).Width;
                }
                int Height = gridCommunicator.GetCellDisplayRectangle(ColID1, RowId1, true).Height;
                Rectangle newBounds = new Rectangle(rect.X, rect.Y, Width, Height);

                // Fill the cell background and customize the pen color
                g.FillRectangle(new SolidBrush(System.Drawing.Color.Silver), newBounds);
                g.DrawRectangle(p, newBounds);

                // Draw the cell content
                if (Screen.PrimaryScreen.Bounds.Width < 1366 || isLargeFont == true)
                {
                    // On a primary screen narrower than 1366 pixels, or with large fonts,
                    // strGatewayDisplay is shortened to G/W and the text starts a tenth of the way
                    // across instead of a quarter, so it fits the narrower block.
                    if (strValue.Contains(strGatewayDisplay))
                    {
                        strValue = strValue.Replace(strGatewayDisplay, "G/W");
                    }
                    g.DrawString(strValue, gridCommunicator.DefaultCellStyle.Font, new SolidBrush(System.Drawing.Color.Black), (newBounds.X + (newBounds.Width / 10)), (newBounds.Y + (newBounds.Height / 4)));
                }
                else
                {
                    g.DrawString(strValue, gridCommunicator.DefaultCellStyle.Font, new SolidBrush(System.Drawing.Color.Black), (newBounds.X + (newBounds.Width / 4)), (newBounds.Y + (newBounds.Height / 4)));
                }
            }
            catch (Exception)
            {
                /* do nothing*/
            }
        }

        /// <summary>
        /// get the instance of the rowIndex from the grid for each node item
        /// </summary>
        /// <param name="wNode">node from which index to be retrived</param>
        /// <returns>instance of the rowIndex from grid</returns>
        private int getRowIndex(WirelessNode wNode)
        {
            // Finds a node's grid row by scanning the rows in order and comparing the
            // serial-number cell's text with wNode.SerialNo. It returns the first match, or -1
            // when there is no match or the lookup throws.
            try
            {
                int iRowIndex = 0;
                foreach (DataGridViewRow gridRow in gridCommunicator.Rows)
                {
                    // Rows whose serial cell is null, such as headers, are skipped. iRowIndex is
                    // counted by hand alongside the foreach, so it always equals the row's
                    // position.
                    if ((gridCommunicator[strSerialNumberColumn, iRowIndex].Value != null) && gridCommunicator[strSerialNumberColumn, iRowIndex].Value.ToString().Equals(wNode.SerialNo))
                    {
                        return iRowIndex;
                    }
                    iRowIndex++;
                }
                return -1;
            }
            catch (Exception)
            {
                return -1; ;
            }
        }

        /// <summary>
        /// get whether the iRowIndex is the row which will have the merged textblock
        /// </summary>
        /// <param name="iRowIndex">the row index which need to be checked</param>
        /// <returns>returns the true if the iRowIndex is gateway row and if not returns false</returns>
        private bool bIsGatewayInfoRow(int iRowIndex)
        {
            // True when iRowIndex is the row just below a gateway that has children, which is the
            // info row filled by merged text. Supported gateways are checked first, and the
            // not-supported list is scanned only if none of them matched.
            int iGatewayRowIndex = -1;
            List<int> merge_row = new List<int>();
            foreach (WirelessNode wNode in lstGUINodesGateways)
            {
                iGatewayRowIndex = getRowIndex(wNode);
                if (wNode.gateOnlyAttributes != null)
                {
                    if (wNode.gateOnlyAttributes.iNumberOfDevices > 0)
                    {
                        // The info row is taken to be the gateway's row plus one, following the
                        // same layout that showHideMeshRows uses to skip it.
                        merge_row.Add(iGatewayRowIndex + 1);
                    }
                }
            }
            if (merge_row.Contains(iRowIndex))
                return true;
            foreach (WirelessNode wNode in lstGUIGatewaysNotSupported)
            {
                iGatewayRowIndex = getRowIndex(wNode);
                if (wNode.gateOnlyAttributes != null)
                {
                    if (wNode.gateOnlyAttributes.iNumberOfDevices > 0)
                    {
                        merge_row.Add(iGatewayRowIndex + 1);
                    }
                }
            }
            if (merge_row.Contains(iRowIndex))
                return true;
            return false;
        }

        /// <summary>
        /// Function for show or hide Mesh Rows
        /// </summary>
        /// <param name="bFlag">Tells whether to show or hide</param>
        private void showHideMeshRows(bool bFlag)
        {
            // Shows the child mesh rows of each gateway in both lists only when that gateway is
            // selected and the gateway section is, or is about to be, shown. Otherwise it hides
            // them. bFlag carries the bFromRequest meaning from showHideGateway.
            int iGateRowIndex = -1;
            int iChildCount = -1;

            foreach (WirelessNode wNode in lstGUINodesGateways)
            {
                iGateRowIndex = getRowIndex(wNode);
                if (iGateRowIndex != -1)
                {
                    if (iGateRowIndex < gridCommunicator.Rows.Count)
                    {
                        if (wNode.gateOnlyAttributes != null)
                        {
                            iChildCount = wNode.gateOnlyAttributes.iNumberOfDevices;
                            int iGridInc = -1;
                            // iGridInc is the offset from a gateway's row to its first child: 2
                            // skips the info row. With no children, every loop below is empty, so
                            // the value 1 has no effect on any rows.
                            if (iChildCount > 0)
                            {
                                iGridInc = 2;
                            }
                            else
                            {
                                iGridInc = 1;
                            }

                            // In the toggle case the flag still holds the old state, so false here
                            // means the section is about to be shown. Child rows open only for
                            // selected gateways. The loops index Rows with no bound check, so
                            // iNumberOfDevices must match the rows actually in the grid.
                            if (bFlag == true)
                            {
                                if (wNode.bIsSelected == true && bIsGatewayRowsDisplayed == false)
                                {
                                    for (int iMeshCount = iGateRowIndex + iGridInc; iMeshCount < (iGateRowIndex + iChildCount + iGridInc); iMeshCount++)
                                    {
                                        gridCommunicator.Rows[iMeshCount].Visible = true;
                                    }
                                }
                                else
                                {
                                    // The hide branch always starts at row +2. This only matters
                                    // when there are children, and then it is the same as
                                    // iGridInc.
                                    for (int iMeshCount = iGateRowIndex + 2; iMeshCount < (iGateRowIndex + iChildCount + 2); iMeshCount++)
                                    {
                                        gridCommunicator.Rows[iMeshCount].Visible = false;
                                    }
                                }
                            }
                            else
                            {
                                // In the restore case the flag holds the current state, so
                                // children show only while the section is displayed and the
                                // gateway is selected.
                                if (wNode.bIsSelected == true && bIsGatewayRowsDisplayed == true)
                                {
                                    for (int iMeshCount = iGateRowIndex + iGridInc; iMeshCount < (iGateRowIndex + iChildCount + iGridInc); iMeshCount++)
                                    {
                                        gridCommunicator.Rows[iMeshCount].Visible = true;
                                    }
                                }
                                else
                                {
                                    for (int iMeshCount = iGateRowIndex + 2; iMeshCount < (iGateRowIndex + iChildCount + 2); iMeshCount++)
                                    {
                                        gridCommunicator.Rows[iMeshCount].Visible = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // The same rules are applied to gateways in the not-supported list, since their rows
            // are part of the same gateway section.
            foreach (WirelessNode wNode in lstGUIGatewaysNotSupported)
            {
                iGateRowIndex = getRowIndex(wNode);
                if (iGateRowIndex != -1)
                {
                    if (iGateRowIndex < gridCommunicator.Rows.Count)
                    {
                        if (wNode.gateOnlyAttributes != null)
                        {
                            iChildCount = wNode.gateOnlyAttributes.iNumberOfDevices;

                            int iGridInc = -1;
                            if (iChildCount > 0)
                            {
                                iGridInc = 2;
                            }
                            else
                            {
                                iGridInc = 1;
                            }

                            if (bFlag == true)
                            {
                                if (wNode.bIsSelected == true && bIsGatewayRowsDisplayed == false)
                                {
                                    for (int iMeshCount = iGateRowIndex + iGridInc; iMeshCount < (iGateRowIndex + iChildCount + iGridInc); iMeshCount++)
                                    {
                                        gridCommunicator.Rows[iMeshCount].Visible = true;
                                    }
                                }
                                else
                                {
                                    for (int iMeshCount = iGateRowIndex + 2; iMeshCount < (iGateRowIndex + iChildCount + 2); iMeshCount++)
                                    {
                                        gridCommunicator.Rows[iMeshCount].Visible = false;
                                    }
                                }
                            }
                            else
                            {
                                if (wNode.bIsSelected == true && bIsGatewayRowsDisplayed == true)
                                {
                                    for (int iMeshCount = iGateRowIndex + iGridInc; iMeshCount < (iGateRowIndex + iChildCount + iGridInc); iMeshCount++)
                                    {
                                        gridCommunicator.Rows[iMeshCount].Visible = true;
                                    }
                                }
                                else
                                {
                                    for (int iMeshCount = iGateRowIndex + 2; iMeshCount < (iGateRowIndex + iChildCount + 2); iMeshCount++)
                                    {
                                        gridCommunicator.Rows[iMeshCount].Visible = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Function to set rows visible for each gateway
        /// </summary>
        /// <param name="wNode">WirelessNode for which rows to be enabled</param>
        /// <param name="bIsVisible">bIsVisible flag to enable or disable rows</param>
        private void setRowVisibleForGateway(WirelessNode wNode, bool bIsVisible)
        {
            // Shows or hides the child rows of one gateway, no matter whether it is selected or
            // which section flags are set. Rows past the grid's end are skipped, and any exception
            // is swallowed.
            try
            {
                int iGateRowIndex = getRowIndex(wNode);
                int iChildCount = -1;
                if (iGateRowIndex > -1 && iGateRowIndex < gridCommunicator.Rows.Count)
                {
                    // There is no null check on gateOnlyAttributes here. A gateway without
                    // attributes throws, and the catch below turns that into no change.
                    iChildCount = wNode.gateOnlyAttributes.iNumberOfDevices;

                    int iInc = -1;
                    if (iChildCount > 0)
                    {
                        iInc = 2;
                    }
                    else
                    {
                        iInc = 1;
                    }

                    // Children start after the gateway row and its info row. A gateway at row 3
                    // with 2 children affects rows 5 and 6.
                    for (int iMeshCount = iGateRowIndex + iInc; iMeshCount < (iGateRowIndex + iInc + iChildCount); iMeshCount++)
                    {
                        if (iMeshCount < gridCommunicator.Rows.Count)
                        {
                            if (bIsVisible == true)
                            {
                                gridCommunicator.Rows[iMeshCount].Visible = true;
                            }
                            else
                            {
                                gridCommunicator.Rows[iMeshCount].Visible = false;
                            }
                        }
                    }
                }
            }
            catch
            { /* don't do anything*/ }
        }

        /// <summary>
        /// This function is responsible for getting offline device when detected and adding them to the respective list
        /// </summary>
        /// <returns>returns integer for ok (0) or for failure(-1)</returns>
        private int handleOfflineDevice()
        {
            // Reconciles the out-of-range list with gateway meshes first, then the in-range list.
            // If a pass returns -1, that list is processed a second time and its result is
            // returned, so in-range is not reached after an out-of-range failure.
            try
            {
                //first process the out of range list 
                if (handleListWithMesh(ref lstGUINodesOutOfRange) == -1)
                    return handleListWithMesh(ref lstGUINodesOutOfRange);
                //now process the in range list 
                if (handleListWithMesh(ref lstGUINodesInRange) == -1)
                    return handleListWithMesh(ref lstGUINodesInRange);
                // 0 when both lists were processed without a reported failure.
                return 0;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// This function is responsible for handling any offline devices detected in iniatially scanned devices
        /// </summary>
        private void handleOfflineDeviceInList()
        {
            try
            {
                // Removes from lstGUINodesOutOfRange every node that matches a node in
                // lstGUINodesInRange, either by exact serial or by a shortened form of the
                // in-range serial. Matching serials are collected first and removed after the
                // loops end, because removing from a list while a foreach walks it throws.
                List<uint> lstSerNo = new List<uint>();
                //check for out of range list items
                foreach (WirelessNode wNodeOut in lstGUINodesOutOfRange)
                {
                    //check with all in range list items
                    foreach (WirelessNode wNodeIn in lstGUINodesInRange)
                    {
                        // The serials are compared as strings, so an exact text match counts at
                        // once and the inner loop stops for this out-of-range node.
                        if (wNodeOut.SerialNo.Equals(wNodeIn.SerialNo))//if already exists in range list
                        {
                            lstSerNo.Add(Convert.ToUInt32(wNodeOut.SerialNo));
                            break;
                        }
                        // On a little-endian machine, in-range serial 0x12345678 gives bytes 78 56
                        // 34 12. Zeroing byte 2 gives 0x12005678, and an out-of-range node whose
                        // serial text equals that value's decimal text counts as the same device.
                        byte[] bytearrSerialNumberTemp = BitConverter.GetBytes(Convert.ToUInt32(wNodeIn.SerialNo));
                        byte[] bytearrSerialNumber = new byte[4];
                        for (int iSnoInc = 0; iSnoInc < 4; iSnoInc++)
                        {
                            bytearrSerialNumber[iSnoInc] = bytearrSerialNumberTemp[iSnoInc];
                        }
                        bytearrSerialNumber[2] = 0;
                        if (Convert.ToString(BitConverter.ToUInt32(bytearrSerialNumber, 0)).Equals(wNodeOut.SerialNo))//if already exists in range list
                        {
                            lstSerNo.Add(Convert.ToUInt32(wNodeOut.SerialNo));//if already exists in range list
                            break;                            
                        }
                        // The third form is tried only when the SLC addresses match and the
                        // out-of-range node's mesh ID is either equal to the in-range one or NA. A
                        // null mesh ID skips this check.
                        if (wNodeOut.iSLCAddress.Equals(wNodeIn.iSLCAddress) && wNodeOut.strMeshID != null)
                        {
                            if (wNodeOut.strMeshID.Equals(wNodeIn.strMeshID) || wNodeOut.strMeshID.Equals("NA"))
                            {
                                // Byte 3 moves down into byte 2 and byte 3 is cleared, which drops
                                // the original third byte: 0x12345678 becomes 0x00125678.
                                bytearrSerialNumber[2] = bytearrSerialNumber[3];
                                bytearrSerialNumber[3] = 0;
                                if (Convert.ToString(BitConverter.ToUInt32(bytearrSerialNumber, 0)).Equals(wNodeOut.SerialNo))//if already exists in range list
                                {
                                    lstSerNo.Add(Convert.ToUInt32(wNodeOut.SerialNo));//if already exists in range list
                                    break;                                   
                                }
                            }
                        }
                    }
                }
                //now remove from out of range list
                foreach (UInt32 serNo in lstSerNo)
                {
                    // A serial that matched several in-range nodes is added only once per
                    // out-of-range node, because each match breaks the inner loop. RemoveAll then
                    // drops every out-of-range node carrying that serial.
                    lstGUINodesOutOfRange.RemoveAll(
                                                        delegate(WirelessNode WirelessNode)
                                                        {
                                                            return (Convert.ToUInt32(WirelessNode.SerialNo).Equals(serNo));
                                                        }
                                                    );
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This function is responsibile for handling the list which contain out of range or out of range devices
        /// </summary>
        /// <param name="lstListNodes">lstListNodes which list need to be handled and subsequently have data with have updated informatipn</param>
        /// <returns>integer value pointing to OK (0) or Failure (-1)</returns>
        private int handleListWithMesh(ref List<WirelessNode> lstListNodes)
        {
            // For each node in the given list, searches every supported gateway's mesh for an
            // entry equal to the node's full serial, or to its shortened serial at the same SLC
            // address. A matched node is removed from the list. Unless it is AirTrack, the
            // gateway's mesh entry is overwritten with the full serial and the old entry is queued
            // in lstSerialOfflineChecks. The list is passed by ref and changed in place.
            try
            {
                List<uint> lstSerialNumbers2Remove = new List<uint>();
                foreach (WirelessNode wNodeList in lstListNodes)
                {
                    //if the gateway list is zero then return 0 as their is nothing to add
                    if (lstGUINodesGateways.Count == 0)
                    {
                        // With no gateways nothing can match, and the method returns before any
                        // node is examined.
                        return 0;
                    }
                    if (wNodeList == null)
                    {
                        // A null node ends the method at once. Serials already collected are then
                        // never removed, because the removal loop below is skipped.
                        return 0;
                    }
                    // The shortened serial drops byte 2 on a little-endian machine: 0x12345678
                    // gives 0x00125678, the same form handleOfflineDeviceInList builds in its
                    // third check.
                    UInt32 u32SerialNumber = Convert.ToUInt32(wNodeList.SerialNo);
                    byte[] bytearrSerialNumbers = BitConverter.GetBytes(u32SerialNumber);                    
                    byte[] bytearrSerialNumbers2 = new byte[4];
                    for (int iSerialInc = 0; iSerialInc < 4; iSerialInc++)
                    {
                        bytearrSerialNumbers2[iSerialInc] = bytearrSerialNumbers[iSerialInc];
                    }
                    bytearrSerialNumbers2[2] = bytearrSerialNumbers2[3];
                    bytearrSerialNumbers2[3] = 0;
                    UInt32 u32SerialNumbertemp = BitConverter.ToUInt32(bytearrSerialNumbers2, 0);

                    //iterate through the gateway list to find if it is child any one of the gateway
                    foreach (WirelessNode wNode in lstGUINodesGateways)
                    {
                        if (wNode.gateOnlyAttributes != null)
                        {
                            if (wNode.gateOnlyAttributes.iNumberOfDevices > 0)
                            {
                                //check in the mesh list of this gateway
                                for (int iMeshCount = 0; iMeshCount < wNode.gateOnlyAttributes.iNumberOfDevices; iMeshCount++)
                                {
                                    // The mesh lists are read at indexes 0 to iNumberOfDevices -
                                    // 1, so lstSerialNumbers and lstMeshSLCAddress must hold at
                                    // least that many entries. A shortened match also needs the
                                    // SLC address to agree, while a full-serial match does not.
                                    if ((wNode.gateOnlyAttributes.lstSerialNumbers[iMeshCount].Equals(u32SerialNumbertemp) && wNodeList.iSLCAddress.Equals(wNode.gateOnlyAttributes.lstMeshSLCAddress[iMeshCount])) || wNode.gateOnlyAttributes.lstSerialNumbers[iMeshCount].Equals(u32SerialNumber))
                                    {
                                        if (wNodeList.strMeshID != null)
                                        {
                                            // The node must either share the gateway's mesh ID, or
                                            // have mesh ID NA and the same FirePanelBrand. A node
                                            // whose mesh ID is null is never matched.
                                            if (wNode.strMeshID.Equals(wNodeList.strMeshID) || (wNodeList.strMeshID.Equals("NA") && (wNode.FirePanelBrand == wNodeList.FirePanelBrand)))
                                            {
                                                lstSerialNumbers2Remove.Add(u32SerialNumber);
                                                // AirTrack nodes are still removed from the list,
                                                // but the gateway's mesh entry is left unchanged and
                                                // nothing is queued for offline checking.
                                                if (wNodeList.Type == NodeType.AirTrack)
                                                {
                                                    break;
                                                }
                                                // The checker is built from the mesh entry before it
                                                // is overwritten, so the old value stays available
                                                // for offline tracking once the entry holds the full
                                                // serial.
                                                serialNumberCheck tempSerialChecker = new serialNumberCheck(wNode.gateOnlyAttributes.lstSerialNumbers[iMeshCount], wNodeList.Type, Convert.ToUInt32(wNodeList.SerialNo), wNode.strMeshID);
                                                wNode.gateOnlyAttributes.lstSerialNumbers[iMeshCount] = Convert.ToUInt32(wNodeList.SerialNo);
                                                wNode.gateOnlyAttributes.lstbGotSerialNumber[iMeshCount] = true;
                                                wNode.gateOnlyAttributes.lstNodeTypes[iMeshCount] = wNodeList.Type;
                                                // Duplicates are filtered through isExits, which
                                                // compares both serial forms.
                                                // bIfOfflineDevicesInMesh is set only when a new
                                                // checker is actually queued.
                                                if (!isExits(tempSerialChecker.serialNumber))
                                                {
                                                    lstSerialOfflineChecks.Add(tempSerialChecker);                                                    
                                                    bIfOfflineDevicesInMesh = true;
                                                }
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                //now remove all the found instances from the list that is being iterated to remove unnecessary nodes from devices but not from gateway
                foreach (UInt32 serNo in lstSerialNumbers2Remove)
                {
                    // Removal happens after the foreach ends, because changing lstListNodes while
                    // it is being enumerated would throw. Every node carrying a collected serial
                    // is removed, including duplicates.
                    lstListNodes.RemoveAll(
                                                        delegate(WirelessNode WirelessNode)
                                                        {
                                                            return (Convert.ToUInt32(WirelessNode.SerialNo).Equals(serNo));
                                                        }
                                                    );
                }

                return 0;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// check if it is already un bulid list for online devices having offline devices and which are not found as online devuces
        /// </summary>
        /// <param name="serial">serial serial number to check</param>
        /// <returns>true if found or false</returns>
        private bool isExits(UInt32 serial)
        {
            // True if any queued checker's serialNumber4Bytes or serialNumber equals serial, so a
            // node queued under either its 4-byte or its shortened serial is not queued a second
            // time.
            try
            {
                //check with both 3 byte serial number and 4 byte one as 
                //offline nodes can be on both which we should avoid
                foreach (serialNumberCheck sSerialNumberCheck in lstSerialOfflineChecks)
                {
                    // The scan stops at the first match. An exception during the scan gives false,
                    // which lets the caller queue the entry.
                    if (sSerialNumberCheck.serialNumber4Bytes.Equals(serial))
                    {
                        return true;
                    }
                    if (sSerialNumberCheck.serialNumber.Equals(serial))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

    }
}
