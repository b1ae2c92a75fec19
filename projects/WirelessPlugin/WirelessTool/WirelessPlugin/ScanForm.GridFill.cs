/*
 * Rebuilds and refreshes the device grid from the form's gateway, in-range, not-supported and
 * out-of-range node lists, and writes the label rows that head each section. fillDataGrid runs on
 * the UI thread, clears the grid and adds rows in a fixed order: gateway header, gateway rows,
 * online-device header, in-range and not-supported device rows, offline header, then out-of-range
 * rows. At its end it calls fillCount, which saves the counts it just drew in dCount. needRePaint
 * later compares the current lists and grid cells against that saved state to decide whether
 * another full rebuild is needed. mergeCells and mergeCellsAfterShowHide compute the header row
 * positions from the same list counts, so they depend on the row order fillDataGrid uses.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using System.Linq;
using System.Windows.Controls;
using System.IO.Ports;

using ToolFramework;
using HoneywellTool = Honeywell.WirelessTool;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : ToolFramework.CustomWindow
    {
        /// <summary>
        /// Adds one grid row for an in-range or not-supported device at index iRowCounter, then
        /// advances the counter. The incoming iColumnCounter is ignored because it is overwritten
        /// with 2. If any step throws, the catch returns without advancing iRowCounter. The row
        /// stays partly filled, and the next call adds a new row but writes again at the same
        /// index.
        /// </summary>
        private void addDeviceRowinGrid(Honeywell.WirelessTool.WirelessInterfaces.WirelessNode sDevice, int iColumnCounter, ref int iRowCounter)
        {

            try
            {
                // Data columns start at index 2 and are filled left to right by post-increment: 2
                // SLC, 3 type, 4 status, 5 serial, 6 the "Adapter" text, 7 mesh ID. Reordering
                // grid columns would shift these values.
                iColumnCounter = 2;

                // The cells below are addressed by iRowCounter, not by the index that Add returns,
                // so the caller must keep iRowCounter equal to the index of this newly added row.
                gridCommunicator.Rows.Add(1);

                // Computed once and used twice: for the selection image and for the branded or
                // default signal image further down.
                bool isBranded = isBrandedDevice(sDevice);                

                // In the diagnostics view every device gets selection image 4, whatever its
                // branding or selection state.
                if (ToolGlobals.enumViewSelected == ToolGlobals.ViewSelected.DIAGNOSTICS)
                {

                    gridCommunicator[strColSelection, iRowCounter].Value = imageList2.Images[4];
                }
                else
                {
                    // An unbranded device also gets image 4, the same image the diagnostics view
                    // uses.
                    if (isBranded == false)
                    {
                        // Not branded device then do not show 'Tick' Box.
                        gridCommunicator[strColSelection, iRowCounter].Value = imageList2.Images[4];
                    }
                    else
                    {
                        // Both arms of this test end in the same choice: image 1 when
                        // sDevice.bIsSelected is true, image 0 otherwise. bSelectAllDevice does
                        // not change the outcome here.
                        if (bSelectAllDevice == true)
                        {
                            if (sDevice.bIsSelected == true)
                            {
                                gridCommunicator[strColSelection, iRowCounter].Value = imageList2.Images[1];
                            }
                            else
                            {
                                gridCommunicator[strColSelection, iRowCounter].Value = imageList2.Images[0];
                            }
                        }
                        else if (sDevice.bIsSelected == true)
                        {
                            gridCommunicator[strColSelection, iRowCounter].Value = imageList2.Images[1];
                        }
                        else
                        {
                            gridCommunicator[strColSelection, iRowCounter].Value = imageList2.Images[0];
                        }
                    }
                }
                // SLC addresses 0 to 159 are shown as numbers; anything above shows strInvalid.
                // For example, 159 shows "159" and 160 shows strInvalid. A negative value is not
                // caught here and is printed as is.
                if (sDevice.iSLCAddress > 159)
                {
                    // Invalid SLC address.
                    gridCommunicator[iColumnCounter++, iRowCounter].Value = strInvalid;
                }
                else
                {
                    gridCommunicator[iColumnCounter++, iRowCounter].Value = sDevice.iSLCAddress.ToString();
                }

                // Gateway and remote-access types both map to strGatewayDisplay, and any type not
                // listed in fillGUINodeTypeName maps to strInvalid.
                gridCommunicator[iColumnCounter++, iRowCounter].Value = fillGUINodeTypeName(sDevice.Type);

                gridCommunicator[iColumnCounter++, iRowCounter].Value = fillGUINodeStatusName(sDevice);

                gridCommunicator[iColumnCounter++, iRowCounter].Value = sDevice.SerialNo.ToString();
                
                // Online rows carry the literal "Adapter" in column 6, while out-of-range rows in
                // fillDataGrid leave that column as an empty string.
                gridCommunicator[iColumnCounter++, iRowCounter].Value = "Adapter";

                // Written as is; a null mesh ID leaves the cell null. needRePaint returns false
                // early when it finds a null mesh cell on an in-range row.
                gridCommunicator[iColumnCounter++, iRowCounter].Value = sDevice.strMeshID;

                // pickImageID receives the branding flag, so branded and unbranded devices with
                // the same RSSI can map to different images in imageList5.
                if (isBranded == true)
                {
                    int sImageID = pickImageID(sDevice.iDeviceLevelRSSI, true);
                    // -100 is pickImageID's result when it yields no image; the row then gets a
                    // fixed default image instead of an RSSI-based one.
                    if (sImageID != -100)
                    {
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageName].Value = imageList5.Images[sImageID];
                        // The chosen index is also stored as text in the image-ID column.
                        // needRePaint compares this text with a fresh pickImageID result to detect
                        // a signal change, so both must use the same number.
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageID].Value = sImageID.ToString();
                    }
                    else
                    {
                        // Default AW image. When RSSI not available.
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageName].Value = imageList5.Images[1];
                        // The fallback index is written as "1" so that it matches the image
                        // actually placed in the row above.
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageID].Value = "1";
                    }

                }
                else
                {
                    int sImageID = pickImageID(sDevice.iDeviceLevelRSSI, false);
                    if (sImageID != -100)
                    {
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageName].Value = imageList5.Images[sImageID];
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageID].Value = sImageID.ToString();
                    }
                    else
                    {
                        // Default image.
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageName].Value = imageList5.Images[4];
                        // Unbranded default is image 4. Keep this text and the image index in
                        // step, as in the branded branch.
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageID].Value = "4";
                    }
                } 

                // Chooses the more-info icon: INFO_SELECTED when info is available, image 8 when
                // it is not.
                if (sDevice.BatteyStatus == HoneywellTool.WirelessInterfaces.BatteryStatus.NotSupported)
                {
                    // With battery status NotSupported, only handsets keep the info icon; every
                    // other type gets image 8.
                    if (sDevice.Type == HoneywellTool.WirelessInterfaces.NodeType.Handset)
                    {
                        gridCommunicator[strColMoreInfo, iRowCounter].Value = imageList2.Images[(int)charactarImages.INFO_SELECTED];
                    }
                    else
                    {
                        gridCommunicator[strColMoreInfo, iRowCounter].Value = imageList2.Images[8];
                    }

                }
                else
                {
                    // Tracks whether an earlier check already set image 8, so later checks and the
                    // final INFO_SELECTED write do not overwrite it.
                    bool bIsInfoDisabled = false;
                    if (sDevice.AVBaseBattery != null)
                    {
                        // Any of these five AV-base battery states disables info. Any other state,
                        // or a null AVBaseBattery, leaves the decision to the checks below.
                        if ((sDevice.AVBaseBattery.BatteryStatus == HoneywellTool.WirelessInterfaces.AVBaseBatteryStatus.Faulty) ||
                            (sDevice.AVBaseBattery.BatteryStatus == HoneywellTool.WirelessInterfaces.AVBaseBatteryStatus.Low) ||
                            (sDevice.AVBaseBattery.BatteryStatus == HoneywellTool.WirelessInterfaces.AVBaseBatteryStatus.Medium) ||
                            (sDevice.AVBaseBattery.BatteryStatus == HoneywellTool.WirelessInterfaces.AVBaseBatteryStatus.NearEndOfLife) ||
                            (sDevice.AVBaseBattery.BatteryStatus == HoneywellTool.WirelessInterfaces.AVBaseBatteryStatus.Bad)
                            )
                        {
                            gridCommunicator[strColMoreInfo, iRowCounter].Value = imageList2.Images[8];
                            bIsInfoDisabled = true;
                        }
                    }

                    // The M2M sync check applies only when ToolGlobals.bIsVersion3Onwards is true
                    // and the battery check has not already disabled info.
                    if (bIsInfoDisabled == false && ToolGlobals.bIsVersion3Onwards == true)
                    {
                        if (sDevice.Type == HoneywellTool.WirelessInterfaces.NodeType.Gateway || sDevice.Type == HoneywellTool.WirelessInterfaces.NodeType.RemoteAccess)
                        {
                            // gateOnlyAttributes is read here without a null check. If it is null,
                            // the exception goes to the catch below and the row is left
                            // unfinished.
                            if (sDevice.gateOnlyAttributes.M2MSyncState == HoneywellTool.WirelessInterfaces.M2MSyncStateMode.InProgress)
                            {
                                gridCommunicator[strColMoreInfo, iRowCounter].Value = imageList2.Images[8];
                                bIsInfoDisabled = true;
                            }
                        }
                    }
                    // Reached only when neither the battery nor the sync check set image 8.
                    if (bIsInfoDisabled == false)
                    {
                        gridCommunicator[strColMoreInfo, iRowCounter].Value = imageList2.Images[(int)charactarImages.INFO_SELECTED];
                    }
                }
                // Advanced only on success, so the caller's next row lands one index lower.
                iRowCounter++;
            }
            catch (Exception)
            {
                // Errors are swallowed. The caller cannot tell that this row failed, and
                // iRowCounter is not advanced.
                return;
            }
        }        


        /// <summary>
        /// Saves the counts that the grid was just built from into a new dCount, which needRePaint
        /// compares against later. The online count is in-range plus not-supported devices, and the
        /// offline count is out-of-range devices. There is one gatewayCounts entry per gateway,
        /// supported gateways first, then not-supported ones. Any exception is swallowed and leaves
        /// dCount partly filled.
        /// </summary>
        private void fillCount()
        {
            try
            {
                dCount = new deviceCount();
                // Example: 3 in-range and 1 not-supported device give iOnlineDeviceCount 4. This
                // must use the same sum as the online check in needRePaint.
                dCount.iOnlineDeviceCount = lstGUINodesInRange.Count() + lstGUINodesNotSupported.Count();
                dCount.iOfflineDeviceCount = lstGUINodesOutOfRange.Count();
                // The sum only sets the initial capacity. The list starts empty and the loops
                // below add the entries.
                dCount.gateWayCount = new List<gatewayCounts>(lstGUINodesGateways.Count() +
                                                                    lstGUIGatewaysNotSupported.Count());
                // iCounter is shared by both loops below, so the second loop's entries continue
                // after the first loop's last index.
                int iCounter = 0;
                dCount.gateWayCount.Clear();
                foreach (var row in lstGUINodesGateways)
                {
                    // The entry is added first so that gateWayCount[iCounter] refers to it. Both
                    // branches below increment iCounter, which keeps it equal to the list's count
                    // after each pass.
                    dCount.gateWayCount.Add(new gatewayCounts());
                    dCount.gateWayCount[iCounter].strSerialNumber = row.SerialNo;
                    if (row.gateOnlyAttributes != null)
                    {
                        // A gateway with no gateOnlyAttributes is saved with 0 children. For
                        // example, gateways with 3 and 0 children plus one not-supported gateway
                        // with no attributes produce entries 3, 0 and 0.
                        dCount.gateWayCount[iCounter++].iNumberOfChilds = row.gateOnlyAttributes.iNumberOfDevices;
                    }
                    else
                    {
                        dCount.gateWayCount[iCounter++].iNumberOfChilds = 0;
                    }
                }

                // Not-supported gateways are appended after the supported ones. needRePaint
                // compares the combined total and matches entries by serial number.
                foreach (var row in lstGUIGatewaysNotSupported)
                {
                    dCount.gateWayCount.Add(new gatewayCounts());
                    dCount.gateWayCount[iCounter].strSerialNumber = row.SerialNo;
                    if (row.gateOnlyAttributes != null)
                    {
                        dCount.gateWayCount[iCounter++].iNumberOfChilds = row.gateOnlyAttributes.iNumberOfDevices;
                    }
                    else
                    {
                        dCount.gateWayCount[iCounter++].iNumberOfChilds = 0;
                    }
                }                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns true when the grid no longer matches the lists and a full rebuild is needed. It
        /// compares the node lists against the dCount snapshot from the last fillCount, then
        /// compares each row's SLC, status, mesh ID and image ID against the grid. Cells whose text
        /// changed are updated in place. With no dCount yet, only the battery flag can produce
        /// true.
        /// </summary>
        private bool needRePaint()
        {
            /* This function to do redundant data grid filling.
             * 1. To be avoided only when user interaction is happening.
             * 2. To be avoided when device went offline. (for scanner demo).
             */  
            
            try
            {
                // Gathers results from the per-row checks. Count and child-count differences
                // return true at once instead.
                bool isRePaint = false;
                // Before the first fillCount, dCount is null and every comparison below is
                // skipped.
                if (dCount != null)
                {
                    // isDeviceWentOffline forces a rebuild. The finally block clears it on every
                    // call, so it triggers at most one rebuild.
                    if (isDeviceWentOffline == true)
                    {
                        return true;
                    }

                    // Each count check mirrors the sums saved in fillCount. Changing one side
                    // without the other would cause constant or missed rebuilds.
                    if (dCount.iOfflineDeviceCount != lstGUINodesOutOfRange.Count() )
                    {
                        return true;
                    }
                    if (dCount.iOnlineDeviceCount != ( lstGUINodesInRange.Count() + lstGUINodesNotSupported.Count() ) )
                    {
                        return true;
                    }
                    // The gateway-count check is skipped when gateWayCount is null. The loops
                    // below then read dCount.gateWayCount.Count and throw, and the catch returns
                    // true.
                    if ( dCount.gateWayCount != null )
                    {
                        if (dCount.gateWayCount.Count != (lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count))
                        {
                            return true;
                        }
                    }
                    // Each live gateway is matched to its saved entry by serial number, and a
                    // different child count returns true. A gateway with no saved match or with
                    // null gateOnlyAttributes is not compared.
                    for (int iCounter = 0; iCounter < lstGUINodesGateways.Count; iCounter++)
                    {
                        // Repeats the loop bound before indexing; if the list is shorter than
                        // iCounter, the loop stops instead of throwing.
                        if (iCounter > lstGUINodesGateways.Count - 1)
                        {
                            break;
                        }
                        var row = lstGUINodesGateways[iCounter];
                        if ((row == null))
                        {
                            continue;
                        }
                        for (int iGateCounter = 0; iGateCounter < dCount.gateWayCount.Count; iGateCounter++)
                        {
                            if (iGateCounter > dCount.gateWayCount.Count - 1)
                            {
                                break;
                            }
                            var gateRow = dCount.gateWayCount[iGateCounter];
                            // Equality is by serial number only. A gateway whose serial was not
                            // saved simply finds no match here.
                            if (row.SerialNo.Equals(gateRow.strSerialNumber))
                            {
                                if (row.gateOnlyAttributes != null)
                                {
                                    if (row.gateOnlyAttributes.iNumberOfDevices != gateRow.iNumberOfChilds)
                                    {
                                        return true;
                                    }
                                }                                
                            }
                        }
                    }
                    // Same child-count comparison for not-supported gateways, against the same
                    // combined gateWayCount list.
                    for (int iCounter = 0; iCounter < lstGUIGatewaysNotSupported.Count; iCounter++)
                    {
                        if (iCounter > lstGUIGatewaysNotSupported.Count - 1)
                        {
                            break;
                        }
                        var row = lstGUIGatewaysNotSupported[iCounter];
                        if ((row == null))
                        {
                            continue;
                        }
                        for (int iGateCounter = 0; iGateCounter < dCount.gateWayCount.Count; iGateCounter++)
                        {
                            if (iGateCounter > dCount.gateWayCount.Count - 1)
                            {
                                break;
                            }
                            var gateRow = dCount.gateWayCount[iGateCounter];
                            if (row.SerialNo.Equals(gateRow.strSerialNumber))
                            {
                                if (row.gateOnlyAttributes != null)
                                {
                                    if (row.gateOnlyAttributes.iNumberOfDevices != gateRow.iNumberOfChilds)
                                    {
                                        return true;
                                    }
                                }
                            }
                        }
                    }

                    // Shared across the four loops below and reassigned for each row before use.
                    string imageIDInGrid = string.Empty;
                    int pickedImageID = -1;
                    // Check for online device's SLC, Device Status, RSSI.   
                    for (int iCounter = 0; iCounter < lstGUINodesInRange.Count; iCounter++)
                    {
                        if (iCounter > lstGUINodesInRange.Count - 1)
                        {
                            break;
                        }
                        var row = lstGUINodesInRange[iCounter];
                        if ((row == null))
                        {
                            continue;
                        }

                        // getRowIndex finds the device's current grid row; -1 means it has no row,
                        // and the device is skipped.
                        int rowIndexOfDevice = getRowIndex(row);
                        if (rowIndexOfDevice != -1)
                        {
                            // Value.ToString() throws if the SLC or status cell is null, and the
                            // catch then returns true.
                            string strSLCNumber = gridCommunicator[strColSLC, rowIndexOfDevice].Value.ToString();
                            string strDeviceStatus = gridCommunicator[strColDeviceStatus, rowIndexOfDevice].Value.ToString();
                            string strGUINodeStatus = fillGUINodeStatusName(row);
                            // A null mesh-ID cell makes the method return false at once, skipping
                            // all remaining rows. The finally block still clears the flags,
                            // including a pending battery-change flag.
                            if (gridCommunicator[strColMeshID, rowIndexOfDevice].Value == null)
                            {
                                return false;
                            }
                            string strGuiMeshID = gridCommunicator[strColMeshID, rowIndexOfDevice].Value.ToString();
                            // The image comparison runs only when an image ID is stored in the
                            // row, and it is skipped when pickImageID returns -100.
                            if (gridCommunicator[strColImageID, rowIndexOfDevice].Value != null)
                            {
                                imageIDInGrid = gridCommunicator[strColImageID, rowIndexOfDevice].Value.ToString();
                                // In-range rows are checked with the branded flag set to true,
                                // while not-supported rows below pass false.
                                pickedImageID = pickImageID(row.iDeviceLevelRSSI, true);
                                if (pickedImageID != -100)
                                {
                                    if (pickedImageID.ToString() != imageIDInGrid)
                                    {
                                        isRePaint = true;
                                    }
                                }
                            }
                            // A changed SLC is written into the cell in place. A rebuild is
                            // requested only when the grid is not sorted by column index 1, so
                            // with that sort the new text appears without reordering rows.
                            if (row.iSLCAddress.ToString().Equals(strSLCNumber) == false)
                            {
                                gridCommunicator[strColSLC, rowIndexOfDevice].Value = row.iSLCAddress.ToString();
                                if (iIndexofColumnforSort != 1)
                                {
                                    isRePaint = true;
                                }
                            }
                            if (strDeviceStatus.Equals(strGUINodeStatus) == false)
                            {
                                gridCommunicator[strColDeviceStatus, rowIndexOfDevice].Value = strGUINodeStatus;
                                if (iIndexofColumnforSort != 1)
                                {
                                    isRePaint = true;
                                }

                            }
                            // The mesh-ID comparison is skipped when the device's strMeshID is
                            // null, so a null never replaces existing text.
                            if (row.strMeshID != null)
                            {
                                if (row.strMeshID.Equals(strGuiMeshID) == false)
                                {
                                    gridCommunicator[strColMeshID, rowIndexOfDevice].Value = row.strMeshID;
                                    if (iIndexofColumnforSort != 1)
                                    {
                                        isRePaint = true;
                                    }
                                }
                            }
                        }
                    }
                    // Check for not supported device's SLC, Device Status, RSSI.
                    for (int iCounter = 0; iCounter < lstGUINodesNotSupported.Count; iCounter++)
                    {
                        if (iCounter > lstGUINodesNotSupported.Count - 1)
                        {
                            break;
                        }
                        var row = lstGUINodesNotSupported[iCounter];
                        if ((row == null))
                        {
                            continue;
                        }

                        int rowIndexDevice = getRowIndex(row);
                        if (rowIndexDevice != -1)
                        {
                            string strSLCNumber = gridCommunicator[strColSLC, rowIndexDevice].Value.ToString();
                            string strDeviceStatus = gridCommunicator[strColDeviceStatus, rowIndexDevice].Value.ToString();
                            string strGUINodeStatus = fillGUINodeStatusName(row);
                            string strGuiMeshID = gridCommunicator[strColMeshID, rowIndexDevice].Value.ToString();
                            if (gridCommunicator[strColImageID, rowIndexDevice].Value != null)
                            {
                                imageIDInGrid = gridCommunicator[strColImageID, rowIndexDevice].Value.ToString();
                                // Not-supported devices are checked with the branded flag false.
                                pickedImageID = pickImageID(row.iDeviceLevelRSSI, false);
                                if (pickedImageID != -100)
                                {
                                    if (pickedImageID.ToString() != imageIDInGrid)
                                    {
                                        isRePaint = true;
                                    }
                                }
                            }
                            if (row.iSLCAddress.ToString().Equals(strSLCNumber) == false)
                            {
                                gridCommunicator[strColSLC, rowIndexDevice].Value = row.iSLCAddress.ToString();
                                if (iIndexofColumnforSort != 1)
                                {
                                    isRePaint = true;
                                }

                            }
                            if (strDeviceStatus.Equals(strGUINodeStatus) == false)
                            {
                                gridCommunicator[strColDeviceStatus, rowIndexDevice].Value = strGUINodeStatus;
                                if (iIndexofColumnforSort != 1)
                                {
                                    isRePaint = true;
                                }

                            }
                            // strMeshID.Equals throws when strMeshID is null, and the catch then
                            // forces a rebuild.
                            if (row.strMeshID.Equals(strGuiMeshID) == false)
                            {
                                gridCommunicator[strColMeshID, rowIndexDevice].Value = row.strMeshID;
                                if (iIndexofColumnforSort != 1)
                                {
                                    isRePaint = true;
                                }
                            }
                        }
                    }

                    // Check for Gateway's SLC, Device Status, RSSI.   
                    for (int iCounter = 0; iCounter < lstGUINodesGateways.Count; iCounter++)
                    {
                        if (iCounter > lstGUINodesGateways.Count - 1)
                        {
                            break;
                        }
                        var row = lstGUINodesGateways[iCounter];
                        if ((row == null))
                        {
                            continue;
                        }

                        int rowIndexOfDevice = getRowIndex(row);
                        if (rowIndexOfDevice != -1)
                        {
                            string strSLCNumber = gridCommunicator[strColSLC, rowIndexOfDevice].Value.ToString();
                            string strDeviceStatus = gridCommunicator[strColDeviceStatus, rowIndexOfDevice].Value.ToString();
                            string strGUINodeStatus = fillGUINodeStatusName(row);
                            if (gridCommunicator[strColImageID, rowIndexOfDevice].Value != null)
                            {
                                imageIDInGrid = gridCommunicator[strColImageID, rowIndexOfDevice].Value.ToString();
                                pickedImageID = pickImageID(row.iDeviceLevelRSSI, true);
                                if (pickedImageID != -100)
                                {
                                    if (pickedImageID.ToString() != imageIDInGrid)
                                    {
                                        isRePaint = true;
                                    }
                                }
                            }

                            // For gateways, a changed SLC or status always requests a rebuild,
                            // whatever column the grid is sorted by.
                            if (row.iSLCAddress.ToString().Equals(strSLCNumber) == false)
                            {
                                gridCommunicator[strColSLC, rowIndexOfDevice].Value = row.iSLCAddress.ToString();
                                isRePaint = true;
                            }
                            if (strDeviceStatus.Equals(strGUINodeStatus) == false)
                            {
                                gridCommunicator[strColDeviceStatus, rowIndexOfDevice].Value = strGUINodeStatus;
                                isRePaint = true;

                            }
                        }
                    }

                    // Check for not supported teway's SLC, Device Status, RSSI.
                    for (int iCounter = 0; iCounter < lstGUIGatewaysNotSupported.Count; iCounter++)
                    {
                        if (iCounter > lstGUIGatewaysNotSupported.Count - 1)
                        {
                            break;
                        }
                        var row = lstGUIGatewaysNotSupported[iCounter];
                        if ((row == null))
                        {
                            continue;
                        }

                        int rowIndexOfDevice = getRowIndex(row);
                        if (rowIndexOfDevice != -1)
                        {
                            string strSLCNumber = gridCommunicator[strColSLC, rowIndexOfDevice].Value.ToString();
                            string strDeviceStatus = gridCommunicator[strColDeviceStatus, rowIndexOfDevice].Value.ToString();
                            string strGUINodeStatus = fillGUINodeStatusName(row);
                            if (gridCommunicator[strColImageID, rowIndexOfDevice].Value != null)
                            {
                                imageIDInGrid = gridCommunicator[strColImageID, rowIndexOfDevice].Value.ToString();
                                // Not-supported gateways are checked with the branded flag false.
                                pickedImageID = pickImageID(row.iDeviceLevelRSSI, false);
                                if (pickedImageID != -100)
                                {
                                    if (pickedImageID.ToString() != imageIDInGrid)
                                    {
                                        isRePaint = true;
                                    }
                                }
                            }

                            if (row.iSLCAddress.ToString().Equals(strSLCNumber) == false)
                            {
                                gridCommunicator[strColSLC, rowIndexOfDevice].Value = row.iSLCAddress.ToString();
                                isRePaint = true;
                            }
                            if (strDeviceStatus.Equals(strGUINodeStatus) == false)
                            {
                                gridCommunicator[strColDeviceStatus, rowIndexOfDevice].Value = strGUINodeStatus;
                                isRePaint = true;

                            }
                        }
                    }

                }
                // Per-row differences found in the loops above take precedence over the battery
                // flag.
                if (isRePaint == true)
                {
                    return true;
                }
                else
                {
                    // A battery status change alone also forces one rebuild. The flag is cleared
                    // here and again in the finally block.
                    if (bIsBatteryStatusChanged == true)
                    {
                        bIsBatteryStatusChanged = false;
                        return true;
                    }
                }
                return false;
            }            
            catch
            {                
                // Any exception, such as a null cell or a missing column, is treated as requiring
                // a rebuild.
                return true;
            }
            finally
            {
                // These flags are cleared on every return path, including the early returns above,
                // so each flag affects at most one call.
                isDeviceWentOffline = false;
                bIsBatteryStatusChanged = false;
                bIsUSBPacketinScan = false;
            }
        }

        /// <summary>
        /// Clears and rebuilds the whole grid from the node lists, keeping the scroll position when
        /// it can. Row layout: row 0 is the gateway header, then gateway rows, an online header,
        /// in-range and not-supported devices, an offline header, then out-of-range devices. It
        /// finishes by saving counts with fillCount, restoring selection and filling the merged
        /// header rows. Off the UI thread it re-invokes itself synchronously.
        /// </summary>
        private void fillDataGrid()
        {
            // This increments the class field; the loops below declare their own local iCounter.
            // An off-thread call increments the field twice, once here and once in the invoked
            // call.
            iCounter++;
            int iPreviousFirstDisplayedRowIndex = -1;
            // Control.Invoke blocks until the UI-thread call of this method has finished. The
            // off-thread call does nothing more.
            if (InvokeRequired)
            {
                callFillDataGridCallBack d = new callFillDataGridCallBack(fillDataGrid);
                Invoke(d, new object[] { });
            }
            else
            {
                try
                {
                    // Saved before the rows are cleared so the view can return to the same place
                    // after the rebuild.
                    iPreviousFirstDisplayedRowIndex = gridCommunicator.FirstDisplayedScrollingRowIndex;
                    lblLoading.Visible = false;
                    // Scrollbars stay hidden while rows are rebuilt. If an exception is thrown
                    // before the Vertical reset further down, they stay hidden.
                    gridCommunicator.ScrollBars = ScrollBars.None;
                    // These list-handling calls run before the grid is cleared, so the rows below
                    // are built from the lists as these calls leave them.
                    handleOfflineDeviceInList();
                    handleOfflineDevice();
                    addToOfflineList();
                    // lstGatewayChildList is cleared along with the rows, before the gateway rows
                    // are added again.
                    lstGatewayChildList.Clear();
                    gridCommunicator.Rows.Clear();
                    int iColumnCounter = -1;
                    int iCurrentRowIndexpoint = -1;
                    // iRowCounter is a field advanced by the row-adding helpers through ref. It
                    // must start at 0 here so that it tracks the new row indexes.
                    iRowCounter = 0;

                    // After Rows.Clear this normally holds, and the block creates row 0 as the
                    // gateway section header.
                    if (gridCommunicator.Rows.Count == 0)
                    {
                        if (gridCommunicator.Columns.Count > 0)
                        {
                            // The header row is added only when columns exist, yet iRowCounter
                            // still advances.
                            gridCommunicator.Rows.Add(1);
                        }
                        iRowCounter++;
                        // When the survey result has not yet filled the grid, bIsPopUpNeeded is
                        // set to true; it is never reset here.
                        if (uControl != null && uControl.surveyRet != null)
                        {
                            if (uControl.surveyRet.bIsDataFilledInGrid == false)
                            {
                                if (bIsPopUpNeeded == false)
                                {
                                    bIsPopUpNeeded = true; // For pop up to come.                                    
                                }
                            }
                        }
                    }
                    // The loops capture the list size first and also check the live Count, so a
                    // list that shrinks during filling stops the loop rather than throwing.
                    int iTemp = lstGUINodesGateways.Count;
                    // Sorts the lists before rows are added, unless this fill comes from the sort
                    // itself, which would sort twice.
                    if (iIndexofColumnforSort != -1 && !bIsCalledFromSort)
                    {
                        sortDevicesInDisplay(iIndexofColumnforSort, false);
                    }
                    #region "For Online Gateway Devices".

                    for (int iCounter = 0; iCounter < iTemp; iCounter++)
                    {
                        if (iCounter > lstGUINodesGateways.Count - 1)
                        {
                            break;
                        }
                        var sDevice = lstGUINodesGateways[iCounter];
                        if ((sDevice == null))
                        {
                            continue;
                        }
                        // addGatewayRowinGrid advances iRowCounter through ref. The -1 value
                        // passed here is not a row or column index.
                        addGatewayRowinGrid(sDevice, iCurrentRowIndexpoint, ref iRowCounter);
                    }

                    iTemp = lstGUIGatewaysNotSupported.Count;
                    for (int iCounter = 0; iCounter < iTemp; iCounter++)
                    {
                        if (iCounter > lstGUIGatewaysNotSupported.Count - 1)
                        {
                            break;
                        }
                        var sDevice = lstGUIGatewaysNotSupported[iCounter];
                        if ((sDevice == null))
                        {
                            continue;
                        }
                        addGatewayRowinGrid(sDevice, iCurrentRowIndexpoint, ref iRowCounter);
                    }
                    #endregion
                    #region "For Online Devices".
                    // Blank row for the online-device header that mergeCells labels at
                    // getGatewayRows() + 1. For example, if getGatewayRows() returns 2, this is
                    // row 3.
                    gridCommunicator.Rows.Add(1);
                    iRowCounter++;
                    iTemp = lstGUINodesInRange.Count;
                    for (int iCounter = 0; iCounter < iTemp; iCounter++)
                    {
                        if (iCounter > lstGUINodesInRange.Count - 1)
                        {
                            break;
                        }
                        var sDevice = lstGUINodesInRange[iCounter];
                        if ((sDevice == null))
                        {
                            continue;
                        }
                        // Not-supported devices follow in-range ones with the same row builder.
                        // needRePaint and mergeCells sum these two lists as the online section.
                        addDeviceRowinGrid(sDevice, iCurrentRowIndexpoint, ref iRowCounter);
                    }

                    iTemp = lstGUINodesNotSupported.Count;
                    for (int iCounter = 0; iCounter < iTemp; iCounter++)
                    {
                        if (iCounter > lstGUINodesNotSupported.Count - 1)
                        {
                            break;
                        }
                        var sDevice = lstGUINodesNotSupported[iCounter];
                        if ((sDevice == null))
                        {
                            continue;
                        }
                        addDeviceRowinGrid(sDevice, iCurrentRowIndexpoint, ref iRowCounter);
                    }

                    #endregion
                    #region "For Offline Devices".
                    // Offline header row. With getGatewayRows() at 2, 3 in-range and 1
                    // not-supported device, device rows are 4 to 7 and this header is row 8,
                    // matching getGatewayRows() + 2 + 3 + 1 in mergeCells.
                    gridCommunicator.Rows.Add(1);
                    iRowCounter++;
                    iTemp = lstGUINodesOutOfRange.Count;
                    for (int iCounter = 0; iCounter < iTemp; iCounter++)
                    {
                        if (iCounter > lstGUINodesOutOfRange.Count - 1)
                        {
                            break;
                        }
                        var sDevice = lstGUINodesOutOfRange[iCounter];
                        if ((sDevice == null))
                        {
                            continue;
                        }
                        // Reused as a column index from here on, starting at 2, in the same column
                        // order as addDeviceRowinGrid.
                        iCurrentRowIndexpoint = 2;
                        gridCommunicator.Rows.Add(1);
                        // Offline rows use imageList6's first image in the selection column
                        // instead of imageList2's selection images.
                        gridCommunicator[strColSelection, iRowCounter].Value = imageList6.Images[0];
                        // Same 159 limit as online rows: 160 and above show strInvalid.
                        if (sDevice.iSLCAddress > 159)
                        {
                            // Invalid SLC address.
                            gridCommunicator[iCurrentRowIndexpoint++, iRowCounter].Value = strInvalid;
                        }
                        else
                        {
                            gridCommunicator[iCurrentRowIndexpoint++, iRowCounter].Value = sDevice.iSLCAddress.ToString();
                        }

                        gridCommunicator[iCurrentRowIndexpoint++, iRowCounter].Value = fillGUINodeTypeName(sDevice.Type);

                        gridCommunicator[iCurrentRowIndexpoint++, iRowCounter].Value = fillGUINodeStatusName(sDevice);
                        if (sDevice.Type == HoneywellTool.WirelessInterfaces.NodeType.Unknown)
                        {
                            // An Unknown-type device shows strUnknown instead of its serial
                            // number.
                            gridCommunicator[iCurrentRowIndexpoint++, iRowCounter].Value = strUnknown; //Serial unknown
                        }
                        else
                        {
                            gridCommunicator[iCurrentRowIndexpoint++, iRowCounter].Value = sDevice.SerialNo.ToString();

                        }

                        // The column that online rows fill with "Adapter" is left as an empty
                        // string for offline rows.
                        gridCommunicator[iCurrentRowIndexpoint++, iRowCounter].Value = "";

                        gridCommunicator[iCurrentRowIndexpoint++, iRowCounter].Value = sDevice.strMeshID;
                        // Every offline row gets image 7, with no RSSI check and no value written
                        // to the image-ID column.
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageName].Value = imageList5.Images[7];
                        // This changes the device object itself, not only the grid, so later
                        // readers of this node see battery status Unknown.
                        sDevice.BatteyStatus = HoneywellTool.WirelessInterfaces.BatteryStatus.Unknown;

                        // Offline rows always show INFO_SELECTED, without the battery or sync
                        // checks that online rows use.
                        gridCommunicator[strColMoreInfo, iRowCounter].Value = imageList2.Images[(int)charactarImages.INFO_SELECTED];

                        iRowCounter++;
                    }
                    #endregion

                    // During a refresh from a check the wait cursor is left as is. The finally
                    // block resets isRefreshFromCheck for the next fill.
                    if (!isRefreshFromCheck)
                    {
                        if (gridCommunicator.Cursor == Cursors.WaitCursor)
                        {
                            gridCommunicator.Cursor = Cursors.Default;
                        }
                        if (this.Cursor == Cursors.WaitCursor)
                        {
                            this.Cursor = Cursors.Default;
                        }
                    }

                    // The node selected on the communicator view, if it is no longer in range but
                    // still has a row, gets selection image 5.
                    if ( (WirelessPlugin.objNetworkTopologyDetailed != null ) && ( WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null) )
                    {
                        if (IsDeviceInrange(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo) == false)
                        {
                            int communicatorRowIndex = getRowIndex(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator);
                            if (communicatorRowIndex != -1)
                            {
                                gridCommunicator[strColSelection, communicatorRowIndex].Value = imageList2.Images[5];
                            }
                        }
                    }
                    // showHideRows runs after all rows are added and before the scroll position is
                    // restored, so the restore below can see which rows are visible.
                    showHideRows(1, true);

                    gridCommunicator.ScrollBars = ScrollBars.Vertical;
                    // The restore is skipped unless the saved index is still within the rebuilt
                    // grid and that row is visible; otherwise the grid keeps its default position.
                    if (iPreviousFirstDisplayedRowIndex != -1 && iPreviousFirstDisplayedRowIndex < gridCommunicator.Rows.Count && gridCommunicator.Rows[iPreviousFirstDisplayedRowIndex].Visible == true)
                    {
                        gridCommunicator.FirstDisplayedScrollingRowIndex = iPreviousFirstDisplayedRowIndex;
                    }
                    // The snapshot is taken after the grid is drawn, so the next needRePaint
                    // compares against exactly what is shown.
                    fillCount();
                    selectLastSelectedRow();
                    // When fillDataForMergeRows returns -1, the loading label is shown again; it
                    // was hidden at the start of the fill.
                    if (fillDataForMergeRows() == -1)
                    {
                        lblLoading.Visible = true;
                    }
                   
                }
                catch (Exception)
                {
                    // Failures are swallowed and the grid may be left partly built. The finally
                    // block still resets isRefreshFromCheck.
                    return;
                }
                finally
                {
                    isRefreshFromCheck = false;
                }
            }
        }

        /// <summary>
        /// Passes a serial number and colour flag to the background worker's progress handler with
        /// progress value 2. Off the UI thread, it re-invokes itself synchronously.
        /// </summary>
        private void changeColorForDevice(string strSerialNumber, bool bFlagColoe)
        {
            if (InvokeRequired)
            {
                callFillDataGridColorCallBack d = new callFillDataGridColorCallBack(changeColorForDevice);
                Invoke(d, new object[] { strSerialNumber, bFlagColoe });
            }
            else
            {
                try
                {
                    // The handler reads these shared fields instead of arguments, so a second call
                    // before the handler runs replaces the first call's values.
                    bIsFlagColorGlobal = bFlagColoe;
                    strSerialNumberColumnGlobal = strSerialNumber;
                    // BackgroundWorker.ReportProgress raises ProgressChanged through the worker's
                    // synchronization context. Value 2 lets the handler tell this request apart
                    // from other progress reports.
                    backgroundWorker1.ReportProgress(2);
                }
                catch (Exception)
                {
                    // An exception here, for example from ReportProgress on a worker that does not
                    // report progress, is ignored.
                    return;
                }
            }
        }
        
        /// <summary>
        /// Writes the merged label rows in four passes: gateway header at row 0, online-device
        /// header, offline header, then one child-summary row under each gateway that has children.
        /// Labels use singular text for a count of 1 and plural otherwise. Row positions come from
        /// list counts and getGatewayRows, so they must match the layout fillDataGrid builds.
        /// </summary>
        private void mergeCells()
        {
            try
            {
                bool bLabelStatus = false;
                // The passes run in order 0 to 3 and each handles one kind of label row. Pass 3
                // runs after the section headers so that gateway summary rows are merged last.
                for ( int iCounter = 0; iCounter < 4; iCounter++ )
                {
                    int iRowPoint = 0;
                    // Reset each pass. When true, it is passed to MergeCells; the gateway and
                    // device headers set it only when their section has at least one entry.
                    bLabelStatus = false;
                    string strLabelContent = string.Empty;
                    if (iCounter == 0)
                    {
                        iRowPoint = 0;
                        // Example: one supported and one not-supported gateway give "2 wireless
                        // gateways in Range"; with none, the label is strNoGatewayInRange.
                        if ((lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count) == 0)
                        {
                            strLabelContent = strNoGatewayInRange;
                        }
                        else if ( (lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count) == 1)
                        {
                            strLabelContent = (lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count).ToString() + " wireless gateway in Range";
                            bLabelStatus = true;
                        }
                        else
                        {
                            strLabelContent = (lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count).ToString() + " wireless gateways in Range";
                            bLabelStatus = true;
                        }
                        // The header spans column 0 to the last column. bSelectAllGateways is
                        // passed as MergeCells' final argument for this header.
                        MergeCells(0, gridCommunicator.ColumnCount - 1, iRowPoint, strLabelContent, bLabelStatus, bSelectAllGateways);
                    }
                    else if(iCounter == 1)
                    {
                        // The online header sits just below the gateway section, at
                        // getGatewayRows() + 1, where fillDataGrid added its blank row.
                        iRowPoint = getGatewayRows() + 1;
                        if ((lstGUINodesInRange.Count + lstGUINodesNotSupported.Count) == 0)
                        {
                            strLabelContent = strNoDeviceInRange;
                        }
                        else if ((lstGUINodesInRange.Count + lstGUINodesNotSupported.Count) == 1)
                        {
                            strLabelContent = (lstGUINodesInRange.Count + lstGUINodesNotSupported.Count).ToString() + " device in range of USB";
                            bLabelStatus = true;
                        }
                        else
                        {
                            strLabelContent = (lstGUINodesInRange.Count + lstGUINodesNotSupported.Count).ToString() + " devices in range of USB";
                            bLabelStatus = true;
                        }
                        MergeCells(0, gridCommunicator.ColumnCount - 1, iRowPoint, strLabelContent, bLabelStatus, bSelectAllDevice);
                    }
                    else if (iCounter == 2)
                    {
                        // Offline header index: 2 + 2 + 3 + 1 = 8 for 2 gateway rows, 3 in-range
                        // and 1 not-supported device.
                        iRowPoint = getGatewayRows() + 2 + lstGUINodesInRange.Count + lstGUINodesNotSupported.Count;
                        if (lstGUINodesOutOfRange.Count == 0)
                        {
                            strLabelContent = strNoDeviceOutOfRange;
                        }
                        else if (lstGUINodesOutOfRange.Count == 1)
                        {
                            strLabelContent = lstGUINodesOutOfRange.Count.ToString() + " device out of range of USB";
                        }
                        else
                        {
                            strLabelContent = lstGUINodesOutOfRange.Count.ToString() + " devices out of range of USB";
                        }
                        // The offline header always passes false for both flags, so it never gets
                        // the label status or selection state that the online headers get.
                        MergeCells(0, gridCommunicator.ColumnCount - 1, iRowPoint, strLabelContent, false, false);
                    }
                    else if (iCounter == 3)
                    {
                        #region Online.
                        // Gateways with null gateOnlyAttributes are skipped, as are gateways that
                        // report zero child devices.
                        foreach (var row in lstGUINodesGateways)
                        {
                            if ((row == null) || (row.gateOnlyAttributes == null))
                            {
                                continue;
                            }
                            iRowPoint = getRowIndex(row);
                            if (row.gateOnlyAttributes.iNumberOfDevices > 0)
                            {
                                string strMessage = "";
                                // The summary goes in the row right after the gateway's own row,
                                // as found by getRowIndex.
                                iRowPoint += 1;
                                if (row.gateOnlyAttributes.iNumberOfDevices == 1)
                                {
                                    // Example: a gateway with 3 children at SLC 5 gets "3" +
                                    // strGatewayDevicesInMesh + "5"; with exactly 1 child, the
                                    // singular strGatewayDeviceInMesh is used.
                                    strMessage = row.gateOnlyAttributes.iNumberOfDevices.ToString() +
                                                          strGatewayDeviceInMesh + row.iSLCAddress.ToString();
                                }
                                else
                                {
                                    strMessage = row.gateOnlyAttributes.iNumberOfDevices.ToString() +
                                                          strGatewayDevicesInMesh + row.iSLCAddress.ToString();
                                }
                                MergeCellsGateways(0, gridCommunicator.ColumnCount - 1, iRowPoint, strMessage);
                            }
                        }

                        // Not-supported gateways get summary rows the same way as supported ones.
                        foreach (var row in lstGUIGatewaysNotSupported)
                        {
                            if ((row == null) || (row.gateOnlyAttributes == null))
                            {
                                continue;
                            }
                            iRowPoint = getRowIndex(row);
                            if (row.gateOnlyAttributes.iNumberOfDevices > 0)
                            {
                                string strMessage = "";
                                iRowPoint += 1;
                                if (row.gateOnlyAttributes.iNumberOfDevices == 1)
                                {
                                    strMessage = row.gateOnlyAttributes.iNumberOfDevices.ToString() +
                                                          strGatewayDeviceInMesh + row.iSLCAddress.ToString();
                                }
                                else
                                {
                                    strMessage = row.gateOnlyAttributes.iNumberOfDevices.ToString() +
                                                          strGatewayDevicesInMesh + row.iSLCAddress.ToString();
                                }
                                MergeCellsGateways(0, gridCommunicator.ColumnCount - 1, iRowPoint, strMessage);
                            }
                        }
                       #endregion

                    }                    
                }
                // Control.Update repaints the invalidated parts of the grid at once rather than
                // waiting for the next paint message.
                gridCommunicator.Update();
            }
            catch (Exception)
            {
                // An exception stops all remaining passes without reporting it.
                return;
            }
        }        

        /// <summary>
        /// Rewrites one section header chosen by iRule after rows are shown or hidden: 0 for
        /// gateways, 1 for online devices, 2 for offline devices. Any other value writes nothing,
        /// and exceptions are swallowed. Row positions and text follow the same rules as the
        /// matching pass in mergeCells, so the two must change together.
        /// </summary>
        private void mergeCellsAfterShowHide(int iRule)
        {
            try
            {
                bool bLabelStatus = false;
                int iRowPoint = 0;
                bLabelStatus = false;
                string strLabelContent = string.Empty;
                if (iRule == 0)
                {
                    iRowPoint = 0;
                    if ((lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count) == 0)
                    {
                        strLabelContent = strNoGatewayInRange;
                    }
                    else if ((lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count) == 1)
                    {
                        strLabelContent = (lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count).ToString() + " wireless gateway in Range";
                        bLabelStatus = true;
                    }
                    else
                    {
                        strLabelContent = (lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count).ToString() + " wireless gateways in Range";
                        bLabelStatus = true;
                    }
                    MergeCells(0, gridCommunicator.ColumnCount - 1, iRowPoint, strLabelContent, bLabelStatus, bSelectAllGateways);
                }
                else if (iRule == 1)
                {
                    // Same position as mergeCells pass 1: the row after the gateway section.
                    iRowPoint = getGatewayRows() + 1;
                    if ((lstGUINodesInRange.Count + lstGUINodesNotSupported.Count) == 0)
                    {
                        strLabelContent = strNoDeviceInRange;
                    }
                    else if ((lstGUINodesInRange.Count + lstGUINodesNotSupported.Count) == 1)
                    {
                        strLabelContent = (lstGUINodesInRange.Count + lstGUINodesNotSupported.Count).ToString() + " device in range of USB";
                        bLabelStatus = true;
                    }
                    else
                    {
                        strLabelContent = (lstGUINodesInRange.Count + lstGUINodesNotSupported.Count).ToString() + " devices in range of USB";
                        bLabelStatus = true;
                    }
                    MergeCells(0, gridCommunicator.ColumnCount - 1, iRowPoint, strLabelContent, bLabelStatus, bSelectAllDevice);
                }
                else if (iRule == 2)
                {
                    // Same formula as mergeCells pass 2, so it relies on the same row order as
                    // fillDataGrid.
                    iRowPoint = getGatewayRows() + 2 + lstGUINodesInRange.Count + lstGUINodesNotSupported.Count;
                    if (lstGUINodesOutOfRange.Count == 0)
                    {
                        strLabelContent = strNoDeviceOutOfRange;
                    }
                    else if (lstGUINodesOutOfRange.Count == 1)
                    {
                        strLabelContent = lstGUINodesOutOfRange.Count.ToString() + " device out of range of USB";
                    }
                    else
                    {
                        strLabelContent = lstGUINodesOutOfRange.Count.ToString() + " devices out of range of USB";
                    }
                    MergeCells(0, gridCommunicator.ColumnCount - 1, iRowPoint, strLabelContent, false, false);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps a node type to the text shown in the grid's type column. Gateway and RemoteAccess
        /// share one label, as do LCD_UI and Handset. Unknown maps to strUnknown, and any type not
        /// listed maps to strInvalid.
        /// </summary>
        public string fillGUINodeTypeName(HoneywellTool.WirelessInterfaces.NodeType nType)
        {
            if (nType == HoneywellTool.WirelessInterfaces.NodeType.Gateway ||
                    nType == HoneywellTool.WirelessInterfaces.NodeType.RemoteAccess)
            {
                return strGatewayDisplay;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.LCD_UI ||
                nType == HoneywellTool.WirelessInterfaces.NodeType.Handset)
            {
                return strLCD_UI;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.ADO)
            {
                return strDetector;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.KeyPad_DTMB)
            {
                return strPullStation;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.SyncModule)
            {
                return strSyncModule;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.AVBase)
            {
                return strAVBase;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.MonitorModule)
            {
                return strMonitorModule;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.NDO)
            {
                return strPhotoDetecor;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.Heat_Plus)
            {
                return strPhotoHeatDetecor;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.AcclimateDetector)
            {
                return strAcclimateDetector;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.Repeater)
            {
                return strRelayModule;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.HeatDetector_10A)
            {
                return strHeatDetector;
            }
            else if (nType == HoneywellTool.WirelessInterfaces.NodeType.Unknown)
            {
                return strUnknown;
            }
            else
            {
                // Reached for any NodeType value not matched above, so new node types show
                // strInvalid until a branch is added.
                return strInvalid;
            }

        }
    }
}
