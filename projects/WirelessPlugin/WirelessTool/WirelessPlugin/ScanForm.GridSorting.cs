/*
 * Keeps the scan window's communicator grid and the diagnostic plugin's orphan-device records in
 * step with the scanned wireless nodes. Clicking a sortable column header sorts the five display
 * lists. Each gateway's parallel per-device lists are reordered the same way, and the glyph on the
 * clicked column is toggled before the grid is repainted. Clicking a cell selects or deselects
 * nodes and range extenders and drives select-all for the devices in range. A cell click can also
 * delete an out-of-range device or forward the chosen node to the survey, network-creation or
 * diagnostics view. Any exception in these handlers is caught and swallowed, so a failure ends the
 * operation silently.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : ToolFramework.CustomWindow
    {
        /// <summary>
        /// Adds or updates orphan entities from the nodes in range that match the retrieved mesh
        /// ID. A node already among the orphans only has its SLC address refreshed. A node that is
        /// neither an orphan nor in the current topology is created, positioned and registered as a
        /// new orphan.
        /// </summary>
        private void UpdateOrphanDevice(WirelessNode node)
        {
            try
            {
                // Without a retrieved mesh ID there is nothing to group the nodes by, so the whole
                // update is skipped.
                if (!string.IsNullOrWhiteSpace(Honeywell.WirelessTool.DiagnosticView.DiagnosticPlugin.RetrievedMeshID))
                {
                    foreach (var subNode in GroupInRangeNodesByMeshID(DiagnosticView.DiagnosticPlugin.RetrievedMeshID))
                    {

                        bool isFound = false;
                        //Need to update orphan device
                        foreach (var item in DiagnosticView.DiagnosticPlugin.orphanedDevices)
                        {
                            // Orphans are matched to scanned nodes only by the text of their
                            // SerialNumber property.
                            if (item.Key.GetPropertyValue("SerialNumber") == subNode.SerialNo)
                            {
                                isFound = true;
                              
                                int iSLCAddress = -1;
                                // When the stored SLC address does not parse as an integer, the
                                // orphan is left unchanged. The device is still counted as found,
                                // so it is not created a second time.
                                if (Int32.TryParse(item.Key.GetPropertyValue("SLCAddress"), out iSLCAddress))
                                {
                                    if (iSLCAddress != subNode.iSLCAddress)
                                    {
                                        WirelessPlugin.objDiagnosticPlugin.UpdateDeviceSLCAddress(item.Key, subNode.iSLCAddress.ToString());
                                    }
                                }
                            }
                        }

                        if (!isFound)
                        {
                            // The topology check stops a device that is already drawn in the
                            // network topology from being added again as an orphan.
                            if (WirelessPlugin.objDiagnosticPlugin.entCurrentNetworkTopology.EntityCollection.ToList().Find(item => { return item.GetPropertyValue("SerialNumber") == subNode.SerialNo; }) == null)
                            {
                                var ent = WirelessPlugin.objDiagnosticPlugin.CreateEntity(subNode);
                                if (ent != null)
                                {
                                    // Every orphan created here receives the same fixed UniqueID
                                    // value of 200.
                                    ent.SetPropertyValue("UniqueID", 200.ToString());

                                    // The position comes from the placement helper for this mesh,
                                    // with -1 passed for both of the trailing arguments.
                                    string nonOverlappingPosition = Diagnostics.PAL.PlacementHelper.GetNonOverlappingPosition(ent, DiagnosticView.DiagnosticPlugin.RetrievedMeshID, -1, -1);
                                    ent.SetPropertyValue("Coordinates", nonOverlappingPosition);

                                    // The orphan is recorded against the mesh ID before it is
                                    // added to the entity collection. If either call throws, the
                                    // empty catch ends the rest of the loop.
                                    DiagnosticView.DiagnosticPlugin.orphanedDevices.Add(ent, DiagnosticView.DiagnosticPlugin.RetrievedMeshID);
                                    WirelessPlugin.objDiagnosticPlugin.AddOrphanToEntityCollection(ent);
                                }
                            }
                        }

                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Removes the first orphan whose SerialNumber matches from the orphan map and from both
        /// entity lists of the diagnostic plugin. It then refreshes the topology search box and
        /// removes the entity from the display.
        /// </summary>
        private void DeleteOrphanDevice(string serialNumber)
        {
            try
            {
                Entity foundEntity = null;                
                foreach (var item in DiagnosticView.DiagnosticPlugin.orphanedDevices)
                {                     
                    if (item.Key.GetPropertyValue("SerialNumber") == serialNumber)
                    {
                        foundEntity = item.Key;
                        break;
                    }
                }

                // Removal waits until the loop has ended, so the orphan collection is never
                // changed while it is being enumerated. If no orphan matches, nothing is touched.
                if (foundEntity != null)
                {
                    DiagnosticView.DiagnosticPlugin.orphanedDevices.Remove(foundEntity);
                    WirelessPlugin.objDiagnosticPlugin.lstBRISARIAEntities.Remove(foundEntity);
                    WirelessPlugin.objDiagnosticPlugin.lstNetworkTopologyEntities.Remove(foundEntity);
                    // The search combobox is refilled only when the detailed topology view exists,
                    // and it is refilled for the current mesh ID.
                    if(WirelessPlugin.objNetworkTopologyDetailed != null)
                            WirelessPlugin.objNetworkTopologyDetailed.FillSearchCombobox(DiagnosticView.DiagnosticPlugin.RetrievedMeshID);
 
                    RemoveEntity_ToAvoidCrossThreading(foundEntity);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Turns a decimal serial-number string into another decimal string by rearranging its
        /// bytes. The string goes from decimal to hex and then to a byte array, of which only the
        /// first four bytes are used.
        /// </summary>
        private string converSerialNumber(string strToBeConvert)
        {
            try
            {
                byte[] arr = Diagnostics.BAL.UtilitySupport.GetBytesFromHexString(Diagnostics.BAL.UtilitySupport.DecToHex(strToBeConvert));
                byte[] b = new byte[4];
                int j = 3;
                for (int i = 0; i < 4; i++)
                {
                    b[i] = arr[j];
                    j--;
                }
                // With arr = {0x00,0x12,0x34,0x56}, b first becomes {0x56,0x34,0x12,0x00}. After
                // these two lines it is {0x56,0x34,0x00,0x12}. On a little-endian machine that
                // reads as 0x12003456, which is 302003286. The first byte of arr is always
                // dropped.
                b[3] = b[2];
                b[2] = 0;
                return BitConverter.ToUInt32(b, 0).ToString();
            }
            catch
            {
                // A conversion failure, such as an array shorter than four bytes, yields an empty
                // string rather than an exception.
                return "";
            }
        }

        /// <summary>
        /// Sorts every display list by the given column. When painting, it flips the column's glyph
        /// and redraws the grid. Without painting, it only re-applies the order the glyph already
        /// shows. In both cases, an Ascending glyph means the lists end up reversed from their
        /// natural Sort order.
        /// </summary>
        private void sortDevicesInDisplay(int iColumnIndex, bool isPaintRequired)
        {
            try
            {
                // sortGrid reads the glyph before the flip below, so the per-gateway device lists
                // are reversed using the old direction.
                sortGrid(iColumnIndex, isPaintRequired);
                communicatorSorted = true;
                if (isPaintRequired)
                {
                    SortOrder sortOrder = gridCommunicator.Columns[iColumnIndex].HeaderCell.SortGlyphDirection;
                    // First click on a column: the glyph goes from None to Descending, and the
                    // natural order is shown. Second click: Descending becomes Ascending, and
                    // every list is reversed. That matches the reversal sortDeviceInMesh already
                    // applied, because it saw Descending with painting on.
                    if (sortOrder == SortOrder.Ascending || sortOrder == SortOrder.None)
                    {
                        gridCommunicator.Columns[iColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Descending;                        
                    }
                    else if (sortOrder == SortOrder.Descending)
                    {
                        gridCommunicator.Columns[iColumnIndex].HeaderCell.SortGlyphDirection = SortOrder.Ascending;
                        lstGUINodesGateways.Reverse();
                        lstGUIGatewaysNotSupported.Reverse();
                        lstGUINodesInRange.Reverse();
                        lstGUINodesNotSupported.Reverse();
                        lstGUINodesOutOfRange.Reverse();                        
                    }
                }
                if (isPaintRequired)
                {
                    // The flag is set only for the duration of fillDataGrid and is cleared in
                    // finally, even when the sort throws.
                    bIsCalledFromSort = true;
                    fillDataGrid();
                }
                else 
                {
                    // This re-applies the reversal to the freshly sorted lists so that they keep
                    // matching an Ascending glyph that is already on screen.
                    if (gridCommunicator.Columns[iColumnIndex].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                    {
                        lstGUINodesGateways.Reverse();
                        lstGUIGatewaysNotSupported.Reverse();
                        lstGUINodesInRange.Reverse();
                        lstGUINodesNotSupported.Reverse();
                        lstGUINodesOutOfRange.Reverse();                        
                    }
                }
                // Only one column can show a sort glyph at a time, so every other column is reset
                // to None.
                for (int i = 0; i < gridCommunicator.Columns.Count; i++)
                {
                    if (i != iColumnIndex)
                    {
                        if (gridCommunicator.Columns[i].HeaderCell.SortGlyphDirection == SortOrder.Descending ||
                            gridCommunicator.Columns[i].HeaderCell.SortGlyphDirection == SortOrder.Ascending)
                        {
                            gridCommunicator.Columns[i].HeaderCell.SortGlyphDirection = SortOrder.None;
                        }
                    }
                }
            }
            catch
            {
            }
            finally
            {
                bIsCalledFromSort = false;
            }
        }

        /// <summary>
        /// Sorting starts only from header clicks, where RowIndex is -1. Columns 0 and 1 never
        /// sort.
        /// </summary>
        private void gridCommunicator_ColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            try
            {
                if (e.RowIndex == -1 && e.ColumnIndex > 1)
                {
                    sortDevicesInDisplay(e.ColumnIndex, true);
                    // The column is remembered after the sort so that later code can re-sort by
                    // it.
                    iIndexofColumnforSort = e.ColumnIndex;
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Reorders a gateway's per-device lists by SLC address or by device type, and applies the
        /// same permutation to every list so that each index still describes one device. Every
        /// other column leaves the lists untouched.
        /// </summary>
        private void sortDeviceInMesh(GridElements gElement, SortOrder sOrder, WirelessNode wNode, bool bIsPaintRequired)
        {
            try
            {
                if (wNode.gateOnlyAttributes != null && wNode.gateOnlyAttributes.iNumberOfDevices > 0)
                {
                    if (gElement == GridElements.LOGONGATEWAY)
                    {
                        // Each address is paired with its original index. Each parallel list is
                        // then rebuilt by reading those indexes in sorted order. OrderBy is
                        // stable, so devices with equal addresses keep their relative order.
                        var data = wNode.gateOnlyAttributes.lstMeshSLCAddress.Select((i,index) => new {i,index}).OrderBy(item=>item.i).ToArray();                        
                        // The gateway's reply fills no active states, so that list is reordered only
                        // when it holds one entry per device.
                        if (wNode.gateOnlyAttributes.lstActiveState.Count == data.Length)
                            wNode.gateOnlyAttributes.lstActiveState = data.Select(item => wNode.gateOnlyAttributes.lstActiveState[item.index]).ToList();
                        // These lists are indexed by the positions taken from lstMeshSLCAddress,
                        // so they must hold at least as many entries.
                        wNode.gateOnlyAttributes.lstbGotSerialNumber = data.Select(item => wNode.gateOnlyAttributes.lstbGotSerialNumber[item.index]).ToList();
                        wNode.gateOnlyAttributes.lstNodeTypes = data.Select(item => wNode.gateOnlyAttributes.lstNodeTypes[item.index]).ToList();
                        wNode.gateOnlyAttributes.lstSerialNumbers = data.Select(item => wNode.gateOnlyAttributes.lstSerialNumbers[item.index]).ToList();
                        wNode.gateOnlyAttributes.lstMeshSLCAddress = data.Select(item => wNode.gateOnlyAttributes.lstMeshSLCAddress[item.index]).ToList();

                        // The lists are reversed when the glyph will read Ascending: either it was
                        // Descending before a painted click, or it already reads Ascending on an
                        // unpainted re-sort.
                        if ((sOrder == SortOrder.Descending && bIsPaintRequired) || (sOrder == SortOrder.Ascending && !bIsPaintRequired))
                        {
                            wNode.gateOnlyAttributes.lstActiveState.Reverse();
                            wNode.gateOnlyAttributes.lstbGotSerialNumber.Reverse();
                            wNode.gateOnlyAttributes.lstNodeTypes.Reverse();                            
                            wNode.gateOnlyAttributes.lstSerialNumbers.Reverse();
                            wNode.gateOnlyAttributes.lstMeshSLCAddress.Reverse();
                        }
                    }
                    else if (gElement == GridElements.DEVICETYPE)
                    {
                        // For the sort, Unknown entries are temporarily replaced with the value
                        // 106.
                        for (int i = 0; i < wNode.gateOnlyAttributes.lstNodeTypes.Count; i++)
                        {
                            if (wNode.gateOnlyAttributes.lstNodeTypes[i] == NodeType.Unknown)
                            {
                                wNode.gateOnlyAttributes.lstNodeTypes[i] = (NodeType)106;
                            }
                        }
                        
                        // Device types are ordered by the text of their enum value rather than by
                        // its number.
                        var data = wNode.gateOnlyAttributes.lstNodeTypes.Select((i, index) => new { i, index }).OrderBy(item => item.i.ToString()).ToArray();
                        if (wNode.gateOnlyAttributes.lstActiveState.Count == data.Length)
                            wNode.gateOnlyAttributes.lstActiveState = data.Select(item => wNode.gateOnlyAttributes.lstActiveState[item.index]).ToList();
                        wNode.gateOnlyAttributes.lstbGotSerialNumber = data.Select(item => wNode.gateOnlyAttributes.lstbGotSerialNumber[item.index]).ToList();
                        wNode.gateOnlyAttributes.lstNodeTypes = data.Select(item => wNode.gateOnlyAttributes.lstNodeTypes[item.index]).ToList();
                        wNode.gateOnlyAttributes.lstSerialNumbers = data.Select(item => wNode.gateOnlyAttributes.lstSerialNumbers[item.index]).ToList();
                        wNode.gateOnlyAttributes.lstMeshSLCAddress = data.Select(item => wNode.gateOnlyAttributes.lstMeshSLCAddress[item.index]).ToList();
                        
                        if ((sOrder == SortOrder.Descending && bIsPaintRequired) || (sOrder == SortOrder.Ascending && !bIsPaintRequired))
                        {
                            wNode.gateOnlyAttributes.lstActiveState.Reverse();
                            wNode.gateOnlyAttributes.lstbGotSerialNumber.Reverse();
                            wNode.gateOnlyAttributes.lstNodeTypes.Reverse();                            
                            wNode.gateOnlyAttributes.lstSerialNumbers.Reverse();
                            wNode.gateOnlyAttributes.lstMeshSLCAddress.Reverse();
                        }
                        // Every entry equal to 106 is set back to Unknown, whichever value it held
                        // before the sort.
                        for (int i = 0; i < wNode.gateOnlyAttributes.lstNodeTypes.Count; i++)
                        {
                            if (wNode.gateOnlyAttributes.lstNodeTypes[i] == (NodeType)106)
                            {
                                wNode.gateOnlyAttributes.lstNodeTypes[i] = NodeType.Unknown;
                            }
                        }
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Sorts the five display lists with List.Sort. For each gateway with devices in the two
        /// gateway lists, it also calls sortDeviceInMesh. The other three lists are only sorted.
        /// </summary>
        private void sortGrid(int ColumnSort, bool bIsPaintRequired)
        {
            try
            {
                GridElements gElement = getGridElement(ColumnSort);
                // The shared static element is set before any Sort call below runs.
                WirelessNode.gElement = gElement;
                // The glyph is read before sortDevicesInDisplay flips it, so it still holds the
                // previous direction.
                SortOrder sOrder = gridCommunicator.Columns[ColumnSort].HeaderCell.SortGlyphDirection;

                lstGUINodesGateways.Sort();
                int cnt = lstGUINodesGateways.Count;
                for (int i = 0; i < cnt; i++)
                {
                    // The loop bound is taken once, and the index is checked again, so the loop
                    // stops early if the list shrinks.
                    if (i > lstGUINodesGateways.Count - 1)
                    {
                        break;
                    }
                    WirelessNode gate = lstGUINodesGateways[i];
                    if (gate != null && gate.gateOnlyAttributes != null && gate.gateOnlyAttributes.iNumberOfDevices > 0)
                    {
                        sortDeviceInMesh(gElement, sOrder, gate, bIsPaintRequired);

                    }
                }
                lstGUIGatewaysNotSupported.Sort();
                cnt = lstGUIGatewaysNotSupported.Count;
                for (int i = 0; i < cnt; i++)
                {
                    if (i > lstGUIGatewaysNotSupported.Count - 1) 
                    {                        
                        break;
                    }
                    WirelessNode gate = lstGUIGatewaysNotSupported[i];
                    if (gate != null && gate.gateOnlyAttributes != null && gate.gateOnlyAttributes.iNumberOfDevices > 0)
                    {
                        sortDeviceInMesh(gElement, sOrder, gate, bIsPaintRequired);
                    }
                }
                // Nodes that are not gateways carry no per-device lists, so these lists are sorted
                // only at the top level.
                lstGUINodesInRange.Sort();
                lstGUINodesNotSupported.Sort();
                lstGUINodesOutOfRange.Sort();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Maps grid columns 2 to 7 to their sort elements. Every other index, including 0 and 1,
        /// gives DEFAULT.
        /// </summary>
        private GridElements getGridElement(int ColumnIndex)
        {
            GridElements gElement = GridElements.DEFAULT;
            switch (ColumnIndex)
            {
                case 2:
                    gElement = GridElements.LOGONGATEWAY;
                    return gElement;
                case 3:
                    gElement = GridElements.DEVICETYPE;
                    return gElement;
                case 4:
                    gElement = GridElements.DEVICENAME;
                    return gElement;
                case 5:
                    gElement = GridElements.FREQUENCY;
                    return gElement;
                case 6:
                    gElement = GridElements.POWERSTATUS;
                    return gElement;
                case 7:
                    gElement = GridElements.SIGNALSTRENGTH;
                    return gElement;
                default:
                    gElement = GridElements.DEFAULT;
                    return gElement;
            }

        }
        /// <summary>
        /// Handles every body-cell click on the communicator grid. It covers the label toggle, the
        /// selection icons in column 0, select-all, deleting out-of-range devices, and passing the
        /// selected node to the active view.
        /// </summary>
        private void gridCommunicator_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (e.RowIndex <= -1)
                {
                    return;
                }
                // No clicks are handled while the scan is switched off by an operation.
                if (bIsScanIsOffByOpearation == true)
                {
                    return;
                }
                // The clicked row's serial number is recorded before any column-specific handling.
                if (e.RowIndex >= 0 && gridCommunicator[strColSerialNumber, e.RowIndex].Value != null)
                {
                    strSerialNumberRowSelected = gridCommunicator[strColSerialNumber, e.RowIndex].Value.ToString();
                }
                // The second-to-last column toggles the labels for the row and repaints the whole
                // grid.
                if (e.ColumnIndex == gridCommunicator.Columns.Count - 2)
                {
                    handelShowHidelables(e.RowIndex);
                    fillDataGrid();
                    return;
                }                
                if (e.ColumnIndex == 0)
                {
                    try
                    {
                        if (gridCommunicator[strColDeviceType, e.RowIndex].Value != null && gridCommunicator[strColDeviceType, e.RowIndex].Value.ToString().Equals(strInvalid))
                        {
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        strErrorLog = ex.Message;
                    }
                }
                if (e.ColumnIndex == 0)
                {
                    bool bIsAGateway = true;
                    // Rows past the gateway rows, the in-range devices and two more rows are taken
                    // to be out-of-range devices. Clicking them deletes the device instead of
                    // selecting it.
                    if (e.RowIndex > lstGUINodesInRange.Count + getGatewayRows() + 2)
                    {
                        deleteOutOfRangeDeviceFromDatabase(e.RowIndex);
                        return;
                    }
                    WirelessNode wNode = null;
                    // Row 0 and the row right after the gateways have no node. That second row is
                    // the select-all row for devices.
                    if (e.RowIndex != 0 && e.RowIndex != getGatewayRows() + 1)
                    {
                        if (gridCommunicator[strSerialNumberColumn, e.RowIndex].Value == null)
                        {
                            return;
                        }
                        wNode = this.giveWirelessNode(gridCommunicator[strSerialNumberColumn, e.RowIndex].Value.ToString());
                        if (wNode == null)
                        {
                            // A serial number that giveWirelessNode cannot resolve is looked up in
                            // the unsupported gateways. A node found there is marked
                            // not-a-gateway, so the view dispatch below is skipped.
                            bool isInList = false;
                            bIsAGateway = false;
                            foreach (WirelessNode item in lstGUIGatewaysNotSupported)
                            {
                                if (item.SerialNo.Equals(gridCommunicator[strSerialNumberColumn, e.RowIndex].Value.ToString()))
                                {
                                    isInList = true;
                                    wNode = item;
                                    break;
                                }
                            }
                            if (!isInList)
                            {
                                return;
                            }
                        }
                        // In the diagnostics view, only range extenders can be selected or
                        // deselected.
                        if (ToolGlobals.enumViewSelected != ToolGlobals.ViewSelected.DIAGNOSTICS ||
                           (wNode.Type == NodeType.WiFiRangeExtender))
                        {                            
                            // On the scan screen, an unselected device that is neither Working nor
                            // ScanUpdate cannot be selected. Gateways and range extenders are
                            // exempt.
                            if (WirelessPlugin.enumScreenNameAlpha3 == ScreenNames.SCN_SCAN && wNode.State != NodeState.Working && wNode.State != NodeState.ScanUpdate &&
                                wNode.Type != NodeType.Gateway && wNode.Type != NodeType.WiFiRangeExtender && !wNode.bIsSelected) 
                            {                                
                                return;

                            }
                            if (!wNode.bIsSelected)
                            {
                                // At most one range extender stays selected. Every gateway row in
                                // both lists gets the unselected icon, and the rows of any
                                // selected gateway are hidden before the clicked one is selected.
                                if (wNode.Type == NodeType.WiFiRangeExtender)
                                {
                                    if (WirelessPlugin.objNetworkTopologyDetailed != null && ToolGlobals.enumViewSelected == ToolGlobals.ViewSelected.DIAGNOSTICS)
                                    {
                                        if (bIsAGateway)
                                        {
                                            WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator = wNode;
                                        }
                                        else
                                        {
                                             WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator = null; 
                                        }
                                    }
                                    for (int i = 0; i < this.lstGUINodesGateways.Count; i++)
                                    {
                                        int iRowNumber = getGatewayRowNumber(lstGUINodesGateways[i].SerialNo);
                                        if (iRowNumber <= gridCommunicator.Rows.Count - 1)
                                        {
                                            gridCommunicator[e.ColumnIndex, iRowNumber].Value = imageList2.Images[6];
                                            if (lstGUINodesGateways[i].bIsSelected)
                                            {
                                                setRowVisibleForGateway(lstGUINodesGateways[i], false); ;
                                            }
                                            lstGUINodesGateways[i].bIsSelected = false;
                                        }
                                    }
                                    for (int i = 0; i < this.lstGUIGatewaysNotSupported.Count; i++)
                                    {
                                        int iRowNumber = getGatewayRowNumber(lstGUIGatewaysNotSupported[i].SerialNo);
                                        if (iRowNumber <= gridCommunicator.Rows.Count - 1)
                                        {
                                            gridCommunicator[e.ColumnIndex, iRowNumber].Value = imageList2.Images[6];
                                            if (lstGUIGatewaysNotSupported[i].bIsSelected)
                                            {
                                                setRowVisibleForGateway(lstGUIGatewaysNotSupported[i], false);
                                            }
                                            lstGUIGatewaysNotSupported[i].bIsSelected = false;
                                        }
                                    }
                                }
                                // Range extenders show icon 5 and have their rows expanded. Other
                                // nodes show icon 1.
                                wNode.bIsSelected = true;
                                if (wNode.Type == NodeType.WiFiRangeExtender)
                                {
                                    gridCommunicator[e.ColumnIndex, e.RowIndex].Value = imageList2.Images[5];
                                    setRowVisibleForGateway(wNode, true);
                                }
                                else
                                {
                                    gridCommunicator[e.ColumnIndex, e.RowIndex].Value = imageList2.Images[1];
                                }
                            }
                            else
                            {
                                // When deselecting in diagnostics, the topology view's selected
                                // communicator node is cleared.
                                if (ToolGlobals.enumViewSelected == ToolGlobals.ViewSelected.DIAGNOSTICS && WirelessPlugin.objNetworkTopologyDetailed != null)
                                {
                                    WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator = null; 
                                }
                                if (wNode.Type == NodeType.WiFiRangeExtender)
                                {
                                    gridCommunicator[e.ColumnIndex, e.RowIndex].Value = imageList2.Images[6];
                                    setRowVisibleForGateway(wNode, false);
                                }
                                else
                                {
                                    gridCommunicator[e.ColumnIndex, e.RowIndex].Value = imageList2.Images[0];
                                }
                                wNode.bIsSelected = false;
                                string sGUIString = string.Empty;
                                int iMergedRow = 0;
                                if (wNode.Type != NodeType.WiFiRangeExtender || wNode.Type != NodeType.Gateway) 
                                {
                                    // After a deselection, the merged summary row is rewritten
                                    // with the device count and the select-all flag is cleared.
                                    iMergedRow = getMergedRow(true);
                                    sGUIString = fillStringForMergeCells(false);
                                    bSelectAllDevice = false;
                                    MergeCells(0, gridCommunicator.ColumnCount - 1, iMergedRow, sGUIString, true, false);
                                }

                            }

                        }
                    }
                    // Clicking the select-all row toggles the selection for all in-range devices.
                    // The rows start one below this row, and the summary row is then rewritten.
                    // This does nothing in diagnostics.
                    if (e.RowIndex == getGatewayRows() + 1)
                    {
                        if (ToolGlobals.enumViewSelected != ToolGlobals.ViewSelected.DIAGNOSTICS)
                        {
                            string sGUIString = string.Empty;

                            bSelectAllDevice = !bSelectAllDevice;
                            handleSelectAll(e.RowIndex + 1, e.ColumnIndex, true, bSelectAllDevice);
                            sGUIString = fillStringForMergeCells(false);
                            MergeCells(0, gridCommunicator.ColumnCount - 1, e.RowIndex, sGUIString, true, this.bSelectAllDevice);
                        }
                    }
                    else if (wNode != null & bIsAGateway)
                    {
                        // The selected node is forwarded only when it was resolved as a
                        // gateway-list node. Each view handles it differently.
                        switch (ToolGlobals.enumViewSelected)
                        {
                            case ToolGlobals.ViewSelected.SITE_SURVEY:
                                // Site survey ignores gateways, range extenders and Normal nodes.
                                // It also ignores a node whose survey address is "NA" and which
                                // has no scan result.
                                if (wNode.Type == NodeType.Gateway || wNode.Type == NodeType.WiFiRangeExtender || wNode.Type == NodeType.Normal 
                                    || (wNode.strSiteSurveyAddress.Equals("NA") && !wNode.bScanResultPresent))
                                {
                                    break; 
                                }

                                uControl.surveyRet.mHandler.generateDeviceSelectEvent(this, wNode);
                                this.bIsPopUpNeeded = false;
                                break;

                            case ToolGlobals.ViewSelected.CREATE_NETWORK:

                                Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.mHandler.generateDeviceSelectEvent(this, wNode);
                                break;

                            case ToolGlobals.ViewSelected.DIAGNOSTICS:
                                // Diagnostics only mirrors the range extender's current selection
                                // state into the detailed topology view.
                                if (WirelessPlugin.objNetworkTopologyDetailed != null && wNode.Type == NodeType.WiFiRangeExtender)
                                {
                                    if (bIsAGateway)
                                    {
                                        if (wNode.bIsSelected)
                                        {
                                            WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator = wNode;
                                        }
                                        else
                                        {
                                            WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator = null;
                                        }
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Builds the merged-row summary, counting gateways or devices in range from both the
        /// supported and unsupported lists. An exception gives an empty string.
        /// </summary>
        private string fillStringForMergeCells(bool bIsGateway)
        {
            string sGuiStr = string.Empty;
            try
            {                
                if (bIsGateway)
                {
                    // The plural wording is used only above one, so a total of 0 gives "0 wireless
                    // gateway in Range".
                    if (this.lstGUINodesGateways.Count + this.lstGUIGatewaysNotSupported.Count > 1)
                    {
                        sGuiStr = (this.lstGUINodesGateways.Count + this.lstGUIGatewaysNotSupported.Count).ToString() + " wireless gateways in Range";
                    }
                    else
                    {
                        sGuiStr = (this.lstGUINodesGateways.Count + this.lstGUIGatewaysNotSupported.Count).ToString() + " wireless gateway in Range";
                    }
                }
                else
                {
                    if (this.lstGUINodesInRange.Count + this.lstGUINodesNotSupported.Count > 1)
                    {
                        sGuiStr = (this.lstGUINodesInRange.Count + this.lstGUINodesNotSupported.Count).ToString() + " devices in range of USB";
                    }
                    else
                    {
                        sGuiStr = (this.lstGUINodesInRange.Count + this.lstGUINodesNotSupported.Count).ToString() + " device in range of USB";
                    }
                }

                return sGuiStr;
            }
            catch
            {
                sGuiStr = string.Empty;
                return sGuiStr;
            }
        }

        /// <summary>
        /// Selects or deselects the in-range devices, starting at the given grid row. It assumes
        /// the grid rows follow the order of lstGUINodesInRange. When bIsDevices is false, it does
        /// nothing.
        /// </summary>
        private void handleSelectAll(int iRowIndex, int iColumnIndex, bool bIsDevices, bool bIsSelection)
        {
            try
            {
                if (bIsDevices)
                {
                    if (bIsSelection)
                    {
                        foreach (WirelessNode item in this.lstGUINodesInRange)
                        {
                            // Away from the scan screen, every device is selected. On it, only
                            // Working and ScanUpdate devices are selected.
                            if (WirelessPlugin.enumScreenNameAlpha3 != ScreenNames.SCN_SCAN || 
                                item.State == NodeState.Working || item.State == NodeState.ScanUpdate)
                            {
                                item.bIsSelected = true;
                                handlePassDeviceForSelectAll(item, iRowIndex, iColumnIndex);
                            }
                            // The row advances even for a skipped device, so each later device
                            // still lines up with its own row.
                            iRowIndex++;
                        }
                    }
                    else
                    {
                        // Deselection clears every device and sets icon 0 directly in its row.
                        foreach (WirelessNode item in this.lstGUINodesInRange)
                        {
                            item.bIsSelected = false;
                            
                            gridCommunicator[iColumnIndex, iRowIndex].Value = imageList2.Images[0];
                            iRowIndex++;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Returns the first grid row whose serial-number cell matches exactly, or -1 when no row
        /// matches or the lookup throws.
        /// </summary>
        private int getGatewayRowNumber(string SerialNumber)
        {
            try
            {
                for (int i = 0; i < gridCommunicator.Rows.Count; i++)
                {
                    if (gridCommunicator[strColSerialNumber, i].Value != null && gridCommunicator[strColSerialNumber, i].Value.ToString().Equals(SerialNumber))
                    {
                        return i;
                    }
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }
    }
}
