/*
 * Keeps the scan form's device lists and communicator grid in step with what gateways and field
 * devices report, and reacts to the USB adapter arriving or being cancelled.
 * addGatewayChildsToList stores a snapshot of each gateway's children in lstGatewayChildList, and
 * addToOfflineList later compares those snapshots with the gateway's current report, adding each
 * vanished child to lstGUINodesOutOfRange, so a snapshot must exist before that comparison can
 * find anything. A five-second timer calls checkForOutOfRangeData and polls the communication
 * manager for a HyberNet mode change. ifDeviceOffline, changeSignalStrength and
 * changeSignalStrengthMethod grade a device's signal from its reading count and a time span and
 * write the matching image into the grid, while the lookup methods search the in-range,
 * out-of-range and gateway lists in fixed orders. Work that touches forms is re-sent to the UI
 * thread with a synchronous Invoke, while prompts run on their own threads guarded by flags.
 */
namespace Honeywell.WirelessTool.WirelessPlugin
{
    using System;
    using System.Windows.Forms;
    using ToolFramework;
    using Honeywell.WirelessTool.WirelessInterfaces;
    using Honeywell.WirelessTool.WirelessComm;
    using System.Collections.Generic;
    //using Honeywell.WirelessTool.Core;
    using System.Xml.Serialization;
    using System.Resources;
    using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;

    public partial class ScanForm : CustomWindow
    {
        /// <summary>
        /// Records the children a gateway reports, for the out of range handling
        /// </summary>
        private void addGatewayChildsToList(WirelessNode wNode)
        {
            // Any exception is swallowed, for example when lstNodeTypes, lstSerialNumbers or
            // lstMeshSLCAddress hold fewer than iNumberOfDevices entries; because the snapshot is
            // only appended at the end, a failed call adds nothing to lstGatewayChildList.
            try
            {
                // A null attribute block or a device count of zero records nothing, so a gateway
                // reporting no children leaves no baseline for addToOfflineList to compare against
                // later.
                if (wNode.gateOnlyAttributes != null && wNode.gateOnlyAttributes.iNumberOfDevices > 0)
                {
                    // The snapshot is keyed by the gateway's mesh ID and serial; addToOfflineList
                    // finds it again by comparing strGatewaySerialNumber with the gateway's
                    // SerialNo.
                    GatewayChildsList glistObj = new GatewayChildsList(wNode.strMeshID, wNode.SerialNo);
                    glistObj.lstFBrand = new List<FireBrand>();
                    glistObj.lstnType = new List<NodeType>();
                    glistObj.lstSLCAddress = new List<int>();
                    glistObj.lststrSerialNumber = new List<uint>();
                    // The four lists are filled in step so that index i in each refers to the same
                    // child, and addToOfflineList reads them by that shared index. Each child is
                    // given the gateway's own fire panel brand.
                    for (int i = 0; i < wNode.gateOnlyAttributes.iNumberOfDevices; i++)
                    {
                        glistObj.lstFBrand.Add(wNode.FirePanelBrand);
                        glistObj.lstnType.Add(wNode.gateOnlyAttributes.lstNodeTypes[i]);

                        glistObj.lststrSerialNumber.Add(wNode.gateOnlyAttributes.lstSerialNumbers[i]);

                        glistObj.lstSLCAddress.Add(wNode.gateOnlyAttributes.lstMeshSLCAddress[i]);     
                    }
                    // Each call appends a new snapshot without looking for one with the same
                    // gateway serial, so repeated calls for one gateway leave several entries,
                    // each compared separately in addToOfflineList.
                    lstGatewayChildList.Add(glistObj);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function addes the devices which were gone backup to new offline category.
        /// </summary>
        private void addToOfflineList()
        {
            // Any exception ends the whole pass, so handleListWithMesh and
            // handleOfflineDeviceInList are skipped as well.
            try
            {
                // Each current gateway is paired with every stored snapshot bearing its serial,
                // then each recorded child is looked for among the children the gateway reports
                // now; a child not found becomes a new out-of-range node.
                foreach (WirelessNode wNode in lstGUINodesGateways)
                {
                    foreach(GatewayChildsList glChildsListObj in lstGatewayChildList)
                    {
                        if (wNode.SerialNo.Equals(glChildsListObj.strGatewaySerialNumber))
                        {
                            if (wNode.gateOnlyAttributes != null)
                            {
                                for (int i = 0; i < glChildsListObj.lststrSerialNumber.Count; i++)
                                {
                                    bool bIsFound = false;
                                    // An exact match of the recorded serial with a reported one
                                    // ends the search at once; the rest of the loop body tries
                                    // looser matches built from rearranged bytes.
                                    for (int j = 0; j < wNode.gateOnlyAttributes.iNumberOfDevices; j++)
                                    {
                                        uint eui64uint, eui64uintNodes;
                                        eui64uint = glChildsListObj.lststrSerialNumber[i];
                                        if (eui64uint.Equals(wNode.gateOnlyAttributes.lstSerialNumbers[j]))
                                        {
                                            bIsFound = true;
                                            break;
                                        }
                                        
                                        // BitConverter uses the machine's byte order. On a
                                        // little-endian machine 0x11223344 gives bytes 44 33 22
                                        // 11; after byte 3 is moved into byte 2 and byte 3 is
                                        // cleared they read 44 33 11 00, that is 0x00113344, so
                                        // the byte at bits 16 to 23 is dropped and the top byte
                                        // moves down.
                                        byte[] dataArr = System.BitConverter.GetBytes(glChildsListObj.lststrSerialNumber[i]);
                                        byte[] uint32Bytes = new byte[4];

                                        // 1 is shifted to 2, it is timed by 256 all other values moving one bit to next memory
                                        for (int t = 0; t < 4; t++)
                                        {
                                            uint32Bytes[t] = dataArr[t];
                                        }
                                        uint32Bytes[2] = uint32Bytes[3];
                                        uint32Bytes[3] = 0x00;

                                        // 1 is getting copied to three place after decimal.
                                        eui64uint = System.BitConverter.ToUInt32(uint32Bytes, 0);
                                        // The serial the gateway reports now goes through the same
                                        // reduction, so both sides can be compared in reduced
                                        // form.
                                        eui64uintNodes = wNode.gateOnlyAttributes.lstSerialNumbers[j];
                                        dataArr = System.BitConverter.GetBytes(eui64uintNodes);
                                        uint32Bytes = new byte[4];
                                        for (int t = 0; t < 4; t++)
                                        {
                                            uint32Bytes[t] = dataArr[t];
                                        }
                                        uint32Bytes[2] = uint32Bytes[3];
                                        uint32Bytes[3] = 0x00;
                                        eui64uintNodes = System.BitConverter.ToUInt32(uint32Bytes, 0);
                                        // Three more tests follow: reduced recorded serial against
                                        // its own full value, which holds when its two top bytes
                                        // are zero (a value below 0x10000 on a little-endian
                                        // machine), so such a serial counts as found as soon as
                                        // the gateway reports any child; reduced against reduced;
                                        // and reduced reported against full recorded.
                                        if (eui64uint.Equals(glChildsListObj.lststrSerialNumber[i]))
                                        {
                                            bIsFound = true;
                                            break;
                                        }
                                        else if (eui64uintNodes.Equals(eui64uint))
                                        {
                                            bIsFound = true;
                                            break;
                                        }
                                        else if (eui64uintNodes.Equals(glChildsListObj.lststrSerialNumber[i]))
                                        {
                                            bIsFound = true;
                                            break;
                                        }
                                        
                                    }
                                    // A child counts as missing only when no test matched any
                                    // reported serial; a gateway now reporting zero children makes
                                    // every recorded child missing.
                                    if (!bIsFound)
                                    {
                                        // Enter all the details in to the list. 
                                        WirelessNode wn = new WirelessNode();
                                        // The node takes the recorded serial as a decimal string,
                                        // so lookups that compare SerialNo strings, such as
                                        // getCurrentNodeState, must use that same form.
                                        wn.SerialNo = glChildsListObj.lststrSerialNumber[i].ToString();
                                        wn.iSLCAddress = glChildsListObj.lstSLCAddress[i];
                                        // When the gateway is IN_RANGE the new node keeps the
                                        // state WirelessNode gives it on construction; otherwise
                                        // it takes the gateway's state.
                                        if (wNode.State != NodeState.IN_RANGE)
                                        {
                                            wn.State = wNode.State;
                                        }
                                        wn.strMeshID = glChildsListObj.strMeshID;
                                        wn.Type = glChildsListObj.lstnType[i];
                                        // A child recorded with type UNKNOWN is listed as
                                        // SID600_40_AC instead.
                                        if (wn.Type == NodeType.UNKNOWN)
                                        {
                                            wn.Type = NodeType.SID600_40_AC;
                                        }
                                        // Nothing checks whether a node with this serial is
                                        // already in lstGUINodesOutOfRange before adding it.
                                        lstGUINodesOutOfRange.Add(wn);
                                    }
                                }
                            }
                        }
                    }
                }
                // The out-of-range list is passed by reference, so handleListWithMesh may replace
                // the list object itself; both follow-up calls run once, after every gateway has
                // been processed.
                handleListWithMesh(ref lstGUINodesOutOfRange);
                handleOfflineDeviceInList();
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function sets timer values.
        /// </summary>
        private void setTimerValues()
        {
            try
            {
                // The interval is in milliseconds, so the handler fires every five seconds once
                // enabled.
                outOfRangeTimer.Interval = 5000.0;
                outOfRangeTimer.Enabled = true;
                // Each call adds another subscription to Elapsed, so calling this method twice
                // makes outOfRangeTimer_Elapsed run twice per tick.
                outOfRangeTimer.Elapsed += new System.Timers.ElapsedEventHandler(outOfRangeTimer_Elapsed);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Timer which handle the nodes which are about to go down
        /// Checks in 5 seconds of intervals.
        /// </summary>
        private void outOfRangeTimer_Elapsed(object sender, EventArgs e)
        {
            // Exceptions from either step are swallowed, so one failing tick does not stop later
            // ticks.
            try
            {
                // TO HandleHyberNet Gateway events
                checkForOutOfRangeData();
                // HYBERMODE_CHANGED acts as a polled signal: 100 is reset to 0 before the handler
                // runs, so the handler runs once each time the value is set to 100 rather than on
                // every tick.
                if (m_objCommMgrLocal != null)
                    if (m_objCommMgrLocal.HYBERMODE_CHANGED == 100)
                    {
                        m_objCommMgrLocal.HYBERMODE_CHANGED = 0;
                        handleHyberNetModeHandleer();
                    }

            }
            catch
            {
            }

        }

        /// <summary>
        /// This function helps others to give device type in site survey
        /// </summary>
        public string getDeviceTypeSiteSurvey(string strSerial)
        {
            // In-range nodes are searched before out-of-range ones and the first node with a
            // matching serial decides the answer; every result carries a trailing space.
            try
            {
                for (int i = 0; i < lstGUINodesInRange.Count; i++)
                {
                    if (lstGUINodesInRange[i].SerialNo.Equals(strSerial))
                    {
                        NodeType nType = lstGUINodesInRange[i].Type;
                        // Types in this first group give "D ", the mesh-family types below give "M
                        // ", and any other type of a found node gives "U ".
                        if (nType == NodeType.SID600_10_AC || nType == NodeType.SID_TIMS || nType == NodeType.SID800_10 || nType == NodeType.MAX || nType == NodeType.M4_10_AC)
                        {
                            return "D ";
                        }
                        else
                            if (nType == NodeType.SID_MESHED_NW_DEVICE_IN_HW_GATEWAY || nType == NodeType.SID_M4PIR || nType == NodeType.SID_TIMEDOMAIN ||
                                nType == NodeType.M4_40_AC || nType == NodeType.SID800_40 || nType == NodeType.SID_MESH_SOUNDER ||
                                nType == NodeType.SID_MESH_RELAY || nType == NodeType.SID_MESH_INPUT || nType == NodeType.SID_MESH_OUTPUT || nType == NodeType.SID_MESH_REPEATER)
                            {
                                return "M ";
                            }
                        return "U ";
                    }
                }
                // Suppose no devcie is found.
                // Check in offline devices also
                for (int i = 0; i < lstGUINodesOutOfRange.Count; i++)
                {
                    if (lstGUINodesOutOfRange[i].SerialNo.Equals(strSerial))
                    {
                        NodeType nType = lstGUINodesOutOfRange[i].Type;
                        if (nType == NodeType.SID600_10_AC || nType == NodeType.SID_TIMS || nType == NodeType.SID800_10 || nType == NodeType.MAX || nType == NodeType.M4_10_AC)
                        {
                            return "D ";
                        }
                        else
                            if (nType == NodeType.SID_MESHED_NW_DEVICE_IN_HW_GATEWAY || nType == NodeType.SID_M4PIR || nType == NodeType.SID_TIMEDOMAIN ||
                                nType == NodeType.M4_40_AC || nType == NodeType.SID800_40 || nType == NodeType.SID_MESH_SOUNDER ||
                                nType == NodeType.SID_MESH_RELAY || nType == NodeType.SID_MESH_INPUT || nType == NodeType.SID_MESH_OUTPUT || nType == NodeType.SID_MESH_REPEATER)
                            {
                                return "M ";
                            }
                        return "U ";
                    }
                }


                // A serial found in neither list, and any exception, also give "U ", so a caller
                // cannot tell an unknown serial from an unclassified type.
                return "U ";
            }
            catch
            {
                return "U ";
            }
        }
        /// <summary>
        /// This function returns the byte status of the wireless node.
        /// </summary>
        public NodeState getCurrentNodeState(string strSerialNumber)
        {
            // Only gateways and out-of-range mesh gateways are searched; a serial present only in
            // lstGUINodesInRange gives UNKNOWN, as does any exception.
            try
            {
                foreach (WirelessNode wNode in lstGUINodesGateways)
                {
                    if (wNode.SerialNo.Equals(strSerialNumber))
                    {
                        return wNode.State;
                    }
                }


                int i = lstGUINodesOutOfRange.Count;
                for (int j = 0; j < i; j++)
                {
                    WirelessNode wNode = lstGUINodesOutOfRange[j];
                    // Out-of-range entries of any other type are skipped even when their serial
                    // matches.
                    if (wNode.Type == NodeType.SID_MESHED_NW_DEVICE_IN_HW_GATEWAY)
                    {
                        if (wNode.SerialNo.Equals(strSerialNumber))
                        {
                            return wNode.State;
                        }
                    }
                }
                return NodeState.UNKNOWN;
            }
            catch
            {
                return NodeState.UNKNOWN;
            }
        }

        /// <summary>
        /// This function removes node from list
        /// </summary>
        public bool RemoveNode(string strSerialNumber)
        {
            // In-range nodes are tried before gateways, and only one node is removed per call even
            // if the serial appears in both lists; false means no match or an exception.
            try
            {
                foreach (WirelessNode wn in lstGUINodesInRange)
                {
                    if (wn.SerialNo.Equals(strSerialNumber))
                    {
                        // Removing inside the foreach does not trip the enumerator because the
                        // method returns right away, before the loop asks for another element.
                        lstGUINodesInRange.Remove(wn);
                        return true;
                    }
                }

                foreach (WirelessNode wn in lstGUINodesGateways)
                {
                    if (wn.SerialNo.Equals(strSerialNumber))
                    {
                        lstGUINodesGateways.Remove(wn);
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


        /// <summary>
        /// This event checks the condition for Communicator grid
        /// </summary>
        private void gridCommunicator_CellToolTipTextChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            try
            {
                // Only the time of the change is kept; the tooltip text itself is not stored.
                dtToolsTipShown = System.DateTime.Now;
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function returns if tool tip is visible.
        /// </summary>
        private bool isToolTipVisible()
        {
            return isToolTipVisibleOnGridCommunicator;
        }

        /// <summary>
        /// This function will highlight the last row which was selected
        /// </summary>
        private void selectLastSelectedRow()
        {
            try
            {
                // An empty remembered serial means there is no row to restore, so the grid
                // selection is left as it is.
                if (strSerialNumberRowSelected == string.Empty) return;
                int iRows = gridCommunicator.Rows.Count;
                for (int i = 0; i < iRows; i++)
                {
                    // Rows with an empty serial cell are skipped, and only the first row carrying
                    // the remembered serial is selected.
                    if (gridCommunicator[strColSerialNumber, i].Value != null)
                        if (strSerialNumberRowSelected.Equals(gridCommunicator[strColSerialNumber, i].Value.ToString()))
                        {
                            gridCommunicator.Rows[i].Selected = true;
                            return;
                        }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function helps to merge rows
        /// </summary>
        private int fillDataForMergeRows()
        {
            // Returns 0 after rebuilding udtRowMergeHelper, or -1 if anything throws, in which
            // case the helper may hold only partly filled data.
            try
            {
                // A fresh helper is built on every call, so gateway entries from an earlier call
                // never carry over.
                udtRowMergeHelper = new RowDataDisplayHeader();
                udtRowMergeHelper.iRowDataOnlineDevice = getMergedRow(true);
                udtRowMergeHelper.iRowDataOfflineDevice = getMergedRow(false);
                // Devices in lstGUINodesNotSupported are counted as online together with the
                // in-range list.
                udtRowMergeHelper.iOnlineDevice = lstGUINodesInRange.Count + lstGUINodesNotSupported.Count;
                udtRowMergeHelper.iOfflineDevice = lstGUINodesOutOfRange.Count;
                for (int i = 0; i < gridCommunicator.Rows.Count; i++)
                {
                    // A gateway information row belongs to the gateway in the row just above it,
                    // so the serial is read from row i - 1; an information row at row 0 has no row
                    // above and is skipped.
                    if (bIsGatewayInfoRow(i))
                    {
                        if (i != 0)
                            if (gridCommunicator[strColSerialNumber, i - 1].Value != null)
                            {
                                WirelessNode wNode = giveGatewayNode(gridCommunicator[strColSerialNumber, i - 1].Value.ToString());
                                if (wNode != null && (wNode.Type == NodeType.SID_MESHED_NW_DEVICE_IN_HW_GATEWAY))
                                {
                                    if (wNode != null && wNode.gateOnlyAttributes != null)
                                    {
                                        RowForGatewayData gateWayObj = new RowForGatewayData();
                                        gateWayObj.strSerialNumber = wNode.SerialNo;
                                        gateWayObj.iRowDataGateway = i; // row in which gateway lies
                                        gateWayObj.iNumberOfChilds = wNode.gateOnlyAttributes.iNumberOfDevices;
                                        bool bIsInserted = false;
                                        // Entries are matched by serial and the first one added
                                        // for a gateway is kept; later rows for the same gateway
                                        // do not replace it.
                                        for (int j = 0; j < udtRowMergeHelper.gateWayCount.Count; j++)
                                        {
                                            if (udtRowMergeHelper.gateWayCount[j].strSerialNumber.Equals(wNode.SerialNo))
                                            {
                                                bIsInserted = true;
                                            }
                                        }
                                        if (!bIsInserted)
                                        {
                                            udtRowMergeHelper.gateWayCount.Add(gateWayObj);
                                        }
                                    }
                                }
                            }
                    }
                    else
                    {
                        // A plain row whose serial resolves to a mesh gateway also yields an
                        // entry; with children its data row is the next row, i + 1, and with none
                        // it is 0.
                        if (gridCommunicator[strColSerialNumber, i].Value != null)
                        {
                            WirelessNode wNode = giveGatewayNode(gridCommunicator[strColSerialNumber, i].Value.ToString());
                            if (wNode != null && wNode.Type == NodeType.SID_MESHED_NW_DEVICE_IN_HW_GATEWAY)
                            {
                                RowForGatewayData gateWayObj = new RowForGatewayData();
                                gateWayObj.strSerialNumber = wNode.SerialNo;
                                // When gateOnlyAttributes is null the entry is still added, and
                                // iRowDataGateway and iNumberOfChilds keep whatever
                                // RowForGatewayData sets by default.
                                if (wNode.gateOnlyAttributes != null)
                                {
                                    if (wNode.gateOnlyAttributes.iNumberOfDevices == 0)
                                    {
                                        gateWayObj.iRowDataGateway = 0;
                                    }
                                    else
                                    {
                                        gateWayObj.iRowDataGateway = i + 1;
                                    }
                                    gateWayObj.iNumberOfChilds = wNode.gateOnlyAttributes.iNumberOfDevices;
                                }
                                // For example, a gateway in row 4 with three children gets an
                                // entry with data row 5 here; when information row 5 is reached
                                // next, its entry is dropped because that serial is already
                                // present.
                                bool bIsInserted = false;
                                for (int j = 0; j < udtRowMergeHelper.gateWayCount.Count; j++)
                                {
                                    if (udtRowMergeHelper.gateWayCount[j].strSerialNumber.Equals(wNode.SerialNo))
                                    {
                                        bIsInserted = true;
                                    }
                                }
                                if (!bIsInserted)
                                {
                                    udtRowMergeHelper.gateWayCount.Add(gateWayObj);
                                }
                            }
                        }
                    }
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// This function returns gateway object from lstGateways.
        /// </summary>
        public WirelessNode giveGatewayNode(string serialNumber)
        {
            // Supported gateways are searched before unsupported ones; there is no try, so an
            // exception, such as a null SerialNo, reaches the caller.
            foreach (WirelessNode gNode in lstGUINodesGateways)
            {
                if (gNode.SerialNo.Equals(serialNumber))
                {
                    return gNode;
                }
            }
            foreach (WirelessNode gNode in lstGUIGatewaysNotSupported)
            {
                if (gNode.SerialNo.Equals(serialNumber))
                {
                    return gNode;
                }
            }
            return null;
        }
        /// <summary>
        /// This function takes the gatewat node from all the lists.
        /// </summary>
        public WirelessNode GetGatewayNodeFromAllCategories(string serialNumber)
        {
            // Same order as giveGatewayNode with lstGUINodesOutOfRange tried last; any
            // out-of-range node with the serial is returned, whatever its type.
            foreach (WirelessNode gNode in lstGUINodesGateways)
            {
                if (gNode.SerialNo.Equals(serialNumber))
                {
                    return gNode;
                }
            }
            foreach (WirelessNode gNode in lstGUIGatewaysNotSupported)
            {
                if (gNode.SerialNo.Equals(serialNumber))
                {
                    return gNode;
                }
            }
            foreach (WirelessNode gNode in lstGUINodesOutOfRange)
            {
                if (gNode.SerialNo.Equals(serialNumber))
                {
                    return gNode;
                }
            }
            return null;
        }
        /// <summary>
        /// This function helps to give the node
        /// which is offline as well as online
        /// </summary>
        public WirelessNode GetGUIWirelssNodeFromAllList(string serialNumber)
        {
            // The gateway lists are not searched, so a gateway serial gives null unless that
            // gateway also sits in one of these two lists.
            foreach (WirelessNode receivedWnode in lstGUINodesInRange)
            {
                if (receivedWnode.SerialNo.Equals(serialNumber))
                {
                    return receivedWnode;
                }
            }
            foreach (WirelessNode receivedWnode in lstGUINodesOutOfRange)
            {
                if (receivedWnode.SerialNo.Equals(serialNumber))
                {
                    return receivedWnode;
                }
            }
            return null;
        }

        /// <summary>
        /// This function will group the nodes by mesh id
        /// </summary>
        public List<WirelessNode> GroupInRangeNodesByMeshID(string meshId)
        {
            // The list is created before the try, so an exception returns whatever was gathered up
            // to that point instead of throwing.
            List<WirelessNode> udtFieldDevice = new List<WirelessNode>();
            try
            {
            foreach (WirelessNode wNode in lstGUINodesInRange)
            {
                // Nodes with a null mesh ID are skipped rather than compared.
                if (wNode.strMeshID != null && wNode.strMeshID.Equals(meshId))
                {
                    udtFieldDevice.Add(wNode);
                }
            }
            foreach (WirelessNode wNode in lstGUINodesOutOfRange)
            {
                if (wNode.strMeshID != null && wNode.strMeshID.Equals(meshId))
                {
                    // Out-of-range nodes are included only in the OUT_OF_RANGE or REGULUAR state,
                    // while in-range nodes are taken whatever their state.
                    if (wNode.State==NodeState.OUT_OF_RANGE || wNode.State==NodeState.REGULUAR)
                    {
                        udtFieldDevice.Add(wNode);
                    }
                }
            }
            }
            catch
            {
            }
            return udtFieldDevice;
        }

        /// <summary>
        /// This function returns if USB needs to be enabled or disabled.
        /// </summary>
        public bool B_USB_Detected      // the Property
        {
            get { return bUSBArrived; }   // get method
            // Storing false only records the value; every reaction below happens when true is set.
            set
            {

                bUSBArrived = value;

                if (bUSBArrived)
                {
                    //Close Dialog or Control (GUI) ..... 
                    if (udtFormUSBDetection != null)
                    {
                        // runUSBDetectionClose uses a synchronous Invoke, so the dialog is closed
                        // before the reference is cleared on the next line.
                        runUSBDetectionClose();
                        udtFormUSBDetection = null;
                    }

                    // The block runs only while iNumberOfScans is -2; the increment to -1 keeps a
                    // second arrival from repeating it until the counter is set back to -2.
                    if (iNumberOfScans == -2)
                    {
                        iNumberOfScans++;
                        if(ToolGlobals.enumViewSelected == ToolGlobals.ViewSelected.DIAGNOSTICS)
                        {
                            if (WirelessPlugin.objNetworkTopologyDetailed != null)
                            {
                                // In the diagnostics view the history retrieval object is rebuilt
                                // around the current communication manager, and the diagnostic
                                // plugin is given that same manager.
                                WirelessPlugin.objNetworkTopologyDetailed.retrieveHistoryEvent = new DiagnosticView.Presentation.RetrieveHistoryEvent(m_objCommMgrLocal);
                                WirelessPlugin.objDiagnosticPlugin.m_objCommMgr = m_objCommMgrLocal;
                            }
                          
                        }
                        else if(ToolGlobals.enumViewSelected == ToolGlobals.ViewSelected.CREATE_NETWORK && m_objCommMgrLocal != null)
                        {
                                // In the create-network view only the manager is handed over, and
                                // only when it is not null.
                                WirelessPlugin.objDiagnosticPlugin.m_objCommMgr = m_objCommMgrLocal;
                        }
                        // Scanning restarts when bISScanStoppedIn is false or
                        // bIsImCompatiableScannOff is true; the latter is cleared so it causes
                        // this restart only once.
                        if (!bISScanStoppedIn||bIsImCompatiableScannOff)
                        {
                            bIsImCompatiableScannOff = false;
                            setScanState(true);
                        }
                        // Clears the flag that isDiagnosticWithLiveEvents sets when a topology is
                        // loaded.
                        bIsUSBInDiagnostics = false;
                    }
                }
            }
        }

        /// <summary>
        /// This function returns if detection is cancelled.
        /// </summary>
        public bool B_USB_DetectionCancelled      // the Property
        {
            get { return bFlagCancelledDetection; }   // get method
            set
            {
                bFlagCancelledDetection = value;
                // Setting true calls ChangeStatusOfScanCheckboxBasedOnUSBStatus with false and
                // stops the out-of-range timer; setting false only stores the value and does not
                // start the timer again.
                if (bFlagCancelledDetection)
                {
                    ChangeStatusOfScanCheckboxBasedOnUSBStatus(false);
                    if (outOfRangeTimer != null)
                    {
                        outOfRangeTimer.Stop();
                    }
                }
            }
        }

        /// <summary>
        /// This function shows USB detection window.
        /// </summary>
        private void runUSBDetectionRoutine()
        {
            try
            {
                // Calls from other threads are re-sent to the UI thread with a synchronous Invoke,
                // so the calling thread waits until the modal dialog below is closed.
                if (InvokeRequired)
                {
                    runUSBRotineDelegate uDelegate = new runUSBRotineDelegate(runUSBDetectionRoutine);
                    Invoke(uDelegate);
                    return;
                }

                // No dialog is shown while a USB firmware request is in progress.
                if (bIsUSBFirmwareRequestInProgress) return;
                // The reference is kept in udtFormUSBDetection so that setting B_USB_Detected to
                // true can close this dialog.
                udtFormUSBDetection = new USBDetection();
                udtFormUSBDetection.setString(strUSBDetection);
                udtFormUSBDetection.ShowDialog(this);

            }
            catch
            {
            }
        }

        /// <summary>
        /// This function helps to close the USB detection window.
        /// </summary>
        private void runUSBDetectionClose()
        {
            try
            {
                // Re-sent to the UI thread the same way as runUSBDetectionRoutine.
                if (InvokeRequired)
                {
                    runUSBFormCloseDelegate uDelegate = new runUSBFormCloseDelegate(runUSBDetectionClose);
                    Invoke(uDelegate);
                    return;
                }
                // If udtFormUSBDetection is null the resulting exception is swallowed and nothing
                // is closed.
                udtFormUSBDetection.closeDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function sets flags when no usb is connected
        /// </summary>
        private void setNoUSBFlags()
        {
            // Marks the adapter as absent and not in boot loader, then makes the same checkbox
            // call with false that a cancelled detection makes.
            bUSBNotConnected = true;
            bIsUSBInBootLoader = false;
            ChangeStatusOfScanCheckboxBasedOnUSBStatus(false);
        }

        /// <summary>
        /// This function just gives
        /// the OS version of the Machine being connected.
        /// </summary>
        private int getOSVersion()
        {
            try
            {
                Version newVersion = System.Environment.OSVersion.Version;
                // Returns 0 only for OS version 6.2, and -1 for any other version or on error.
                if (newVersion.Major == 6 && newVersion.Minor == 2)
                {
                    return 0;
                }
                return -1;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// This function will display a message box.
        /// This is to be used only in Diagnostics.
        /// </summary>
        public void ShowDiagnosticsMessageBox()
        {
            try
            {

                // Every condition must hold: diagnostics view, a topology table with rows, a
                // non-empty retrieved mesh ID, and no prompt already pending.
                if (ToolGlobals.enumViewSelected == ToolGlobals.ViewSelected.DIAGNOSTICS
                    && WirelessPlugin.objDiagnosticPlugin != null
                    && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null
                    && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count > 0
                    && DiagnosticView.DiagnosticPlugin.RetrievedMeshID != null &&
                    DiagnosticView.DiagnosticPlugin.RetrievedMeshID != string.Empty
                    && !bIsMessageShownDiagnostics)
                 
                {
                    // The flag is set before the thread starts, so a second call made while the
                    // prompt is open shows nothing; OnWorkComplete clears it.
                    bIsMessageShownDiagnostics = true;
                    // The message box runs on its own thread without an owner window, so this
                    // method returns at once and the caller is not held up by the prompt.
                    System.Threading.Thread bwThread = new System.Threading.Thread(delegate()
                    {
                        if (MessageBox.Show(strUSBReConnection, "SWIFT Tools", MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            bIsMessageBoxYesRequest = true;
                        }
                        else
                        {
                            bIsMessageBoxYesRequest = false;
                        }
                        // OnWorkComplete then runs on this same worker thread, not on the UI
                        // thread.
                        OnWorkComplete();
                    }
                    );
                    bwThread.Start();
                }
            }
            catch
            {
            }
        }


        /// <summary>
        /// This function runs on thread
        /// to invoke the main thread.
        /// </summary>
        private void OnWorkComplete()
        {
            try
            {
                // Clearing the guard first allows a new prompt as soon as this one is answered,
                // even while the wait below is still running.
                bIsMessageShownDiagnostics = false;
                if (bIsMessageBoxYesRequest)
                {
                    if (WirelessPlugin.objNetworkTopologyDetailed != null)
                    {
                        // The five-second wait blocks only the prompt's worker thread before the
                        // map update is requested.
                        System.Threading.Thread.Sleep(5000);
                        WirelessPlugin.objNetworkTopologyDetailed.updateMapAfterSleepModeMethod();
                    }
                    bIsMessageBoxYesRequest = false;
                }
            }
            catch (Exception e)
            {
                // The exception is not rethrown; only its message is kept in strErrorLog, which
                // later failures in this file overwrite.
                strErrorLog = e.Message;
            }
        }

        /// <summary>
        /// This function will close the popup on the thread
        /// </summary>
        private void OnWorkCompleteForDisconnection()
        {
            try
            {
                // Lets the disconnection message be shown again once the previous one has been
                // dealt with.
                bMessageDisplayed = false;
            }
            catch (Exception e)
            {
                strErrorLog = e.Message;
            }

        }


        /// <summary>
        /// This function will display a message box for disconnecting and connecting of USB
        /// </summary>
        private void showUSBDisconnectionMessage(bool bFlag)
        {
            try
            {
                // With true the message runs on a new thread and bMessageDisplayed is cleared
                // afterwards; with false ShowUSBMessage runs on the calling thread and the flag is
                // left as it is.
                if (bFlag == true)
                {
                    System.Threading.Thread bwThread = new System.Threading.Thread(delegate()
                    {
                        ShowUSBMessage(bFlag);
                        OnWorkCompleteForDisconnection();
                    }
                    );
                    bwThread.Start();
                }
                else
                {
                    ShowUSBMessage(bFlag);
                }
            }
            catch (Exception e)
            {
                strErrorLog = e.Message;
            }
        }

        /// <summary>
        /// This function to be used by others to know if Diagnostics
        /// Is using.
        /// </summary>
        private bool isDiagnosticWithLiveEvents()
        {
            try
            {
                // Returns true whenever the diagnostics view is selected, loaded topology or not;
                // only a loaded topology also sets bIsUSBInDiagnostics, which setting
                // B_USB_Detected to true clears.
                if (ToolGlobals.enumViewSelected == ToolGlobals.ViewSelected.DIAGNOSTICS )
                {
                    if (WirelessPlugin.objDiagnosticPlugin != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null && WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count > 0)
                    {
                        bIsUSBInDiagnostics = true;
                    }
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// This function send scan to stop network topology
        /// Just to avoid IM command in Diagnostics.
        /// </summary>
        private void fillScanPacketForUSBRemoval()
        {
            try
            {
                WirelessPacket wPacket = new WirelessPacket();
                bool bNode = false;
                // A packet is sent only when the detailed topology view has a selected node with a
                // serial and the gateway serial of the last retrieved topology is known; otherwise
                // the method does nothing.
                if (WirelessPlugin.objNetworkTopologyDetailed != null && WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null && WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo != string.Empty && strGatewaySerialNumberOfLastRetrievedTopology != string.Empty)
                {
                    // The packet is addressed to the gateway of the last retrieved topology, not
                    // to the selected node.
                    wPacket.SerialNo = strGatewaySerialNumberOfLastRetrievedTopology;
                    bNode = true;
                }
                if (bNode)
                {
                    wPacket.NodeType = NodeType.SID_MESHED_NW_DEVICE_IN_HW_GATEWAY;
                    // The payload is the single byte 0x01, and the finished packet goes to
                    // fillPacketForScan.
                    wPacket.Payload = new byte[1];
                    wPacket.Payload[0] = 0x01;
                    fillPacketForScan(wPacket);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This function since serial communication is running on another thread.
        /// This is a delegate to invoke the main thread. so as to avoid thread clash.
        /// </summary>
        private void handleHyberNetModeHandleer()
        {
            try
            {
                // Invoked synchronously, so the timer thread that calls this waits for the whole
                // sequence to finish.
                if (InvokeRequired)
                {
                    handleHyberNetMode udtScan = new handleHyberNetMode(handleHyberNetModeHandleer);
                    Invoke(udtScan);
                    return;
                }
                // Scanning is switched off first and switched back on only after live events have
                // stopped.
                switchScanCommand(false);
                bUSBRmovedInDiagnostics = true;
                // DoEvents keeps the form processing messages while waiting, so other UI handlers
                // can run inside this loop; the method does not return while IsLiveEventsActive
                // stays true.
                while (SerialCommLayer.IsLiveEventsActive)
                {
                    System.Windows.Forms.Application.DoEvents();
                }
                switchScanCommand(true);

            }
            catch(Exception e)
            {
                strErrorLog = e.Message;
            }

        }
        /// <summary>
        /// This function just returns the average RSSI value.
        /// based on the serial number. Since we have 10 counts for each device.
        /// In order to set perfect RSSI value we need to find the average.        
        /// using NormalizedRSSI value
        /// </summary>
        private int giveAverageValue(int iCurrentRSSI, string strSerialNumber)
        {
            try
            {
                bool bis = false;
                int iValue = -1;
                // Only the first ListSerialNumber entry with this serial is used.
                for (int i = 0; i < ListSerialNumber.Count; i++)
                {
                    if (ListSerialNumber[i].strSerialNumbers.Equals(strSerialNumber))
                    {
                        bis = true;
                        // A stored -10 makes this reading count as the first one: above 75 it
                        // keeps -10 and returns -100, otherwise the reading is stored and returned
                        // as is.
                        if (ListSerialNumber[i].iRSSIValue == -10)
                        {
                            if (iCurrentRSSI > 75)
                            {
                                ListSerialNumber[i].iRSSIValue = -10;
                                return -100;
                            }
                            else
                            {
                                ListSerialNumber[i].iRSSIValue = iCurrentRSSI;
                                return iCurrentRSSI;
                            }
                        }
                        else
                        {
                            // The average=current+pre/2.
                            iValue = (iCurrentRSSI + ListSerialNumber[i].iRSSIValue) / 2;
                            // Integer division truncates: stored 60 and current 71 give 65, which
                            // is stored and returned. No 75 limit applies here, so stored 70 and
                            // current 90 give 80.
                            ListSerialNumber[i].iRSSIValue = iValue;
                        }
                        break;
                    }
                }
                // A serial with no entry is not added to ListSerialNumber, so every call for it
                // returns the raw reading, or -100 when above 75.
                if (!bis)
                {
                    // This serial number is not in there.
                    // In my case that is the first value. 
                    iValue = iCurrentRSSI;
                    if (iValue > 75)
                    {
                        return -100;
                    }
                }
                return iValue;
            }
            catch (Exception e)
            {
                // -1 marks an error and differs from the -100 no-signal result.
                strErrorLog = e.Message;
                return -1;
            }
        }

        /// <summary>
        /// This function will create an image based on the RSSI value.
        /// and send back an image ID.
        /// It is used to check the device is branded device 
        /// </summary>
        private int pickImageID(int iRSSIValue, bool bISBranded)
        {
            try
            {
                // At or below 60 gives the top grade, up to 70 the middle and up to 80 the lowest,
                // with -100 above that. Branded devices get IDs 3, 2, 1 and others 6, 5, 4, the
                // same numbers changeSignalStrength uses as imageList5 indexes. For example 65 on
                // an unbranded device gives 5.
                if (bISBranded)
                {
                    if (iRSSIValue <= 60)
                    {
                        return 3;
                    }
                    else if (iRSSIValue <= 70)
                    {
                        return 2;
                    }
                    else if (iRSSIValue <= 80)
                    {
                        return 1;
                    }
                    return -100;         // not in range with any value
                }
                else
                {
                    if (iRSSIValue <= 60)
                    {
                        return 6;
                    }
                    else if (iRSSIValue <= 70)
                    {
                        return 5;
                    }
                    else if (iRSSIValue <= 80)
                    {
                        return 4;
                    }
                    return -100;         // not in range with any value
                }
            }
            catch (Exception iNum)
            {
                strErrorLog = iNum.Message;
                return -1;
            }
        }

        /// <summary>
        /// This function checcks if the device is off line.
        /// Since we will send scan command at intervals of 60 seconds.
        /// We will take chance to send couple of packets. So as
        /// to check if we are not able to get the packet from the device 
        /// on 3 occasions it is declared offline.
        /// </summary>
        private bool ifDeviceOffline(ListDevices lDevice, TimeSpan tSpan)
        {
            try
            {
                // Offline when iRSSiCountAbove80 is 0 after 78 seconds, 2 after 70, or 3 after 55;
                // any other count never makes a device offline here.
                if (lDevice.iRSSiCountAbove80 == 0 && tSpan.TotalSeconds > 78)
                {
                    return true;
                }
                if (lDevice.iRSSiCountAbove80 == 2 && tSpan.TotalSeconds > 70)
                {
                    return true;
                }
                else if (lDevice.iRSSiCountAbove80 == 3 && tSpan.TotalSeconds > 55)
                {
                    return true;
                }
                // A device not yet offline but marked online may still have its bar lowered. With
                // count 0: 60 seconds gives the middle image, 74 the lowest, and 79 makes it
                // offline without calling changeSignalStrength.
                if (lDevice.bIsOnLine == true)
                {
                    changeSignalStrength(lDevice, tSpan);
                }
                return false;
            }
            catch (Exception e)
            {
                strErrorLog = e.Message;
                return false;
            }

        }

        /// <summary>
        /// This function will actually do the task of making
        /// signal strength 0.
        /// </summary>
        private void changeSignalStrength(ListDevices lDevice, TimeSpan tSpan)
        {
            try
            {
                int iImage = -1;
                bool bIsBranded=false;
                int iRange=0;
                // With count 2, spans from 55 to 70 seconds show the lowest bar. The 70-second
                // test for count 0 below must come before its 55-second test, or a 75-second span
                // would get the middle image instead of the lowest.
                if (lDevice.iRSSiCountAbove80 == 2 && tSpan.TotalSeconds > 55)
                {
                     bIsBranded = bIsDeviceBranded(lDevice.fBrand);
                    if (bIsBranded)
                    {
                        iImage = 1;
                    }
                    else
                    {
                        iImage = 4;
                    }
                    iRange = 0;
                }
                else if (lDevice.iRSSiCountAbove80 == 0 && tSpan.TotalSeconds > 70)
                {
                    bIsBranded = bIsDeviceBranded(lDevice.fBrand);
                    if (bIsBranded)
                    {
                        iImage = 1;
                    }
                    else
                    {
                        iImage = 4;
                    }
                    iRange = 0;
                }
                else if (lDevice.iRSSiCountAbove80 == 0 && tSpan.TotalSeconds > 55)
                {
                    bIsBranded = bIsDeviceBranded(lDevice.fBrand);
                    if (bIsBranded)
                    {
                        iImage = 2;
                    }
                    else
                    {
                        iImage = 5;
                    }
                    //change rSSI
                    iRange = 1;
                }
                // iImage stays -1 when no case applies, and then the grid is not touched; iRange
                // is 0 with the lowest image and 1 with the middle one, and is passed on to
                // changeRSSI.
                if (iImage != -1)
                {
                    // Change in corresponding row
                    int iRow = -1;
                    // Only the first grid row whose serial cell equals the device serial is
                    // updated; if none matches, nothing changes.
                    for (int i = 0; i < gridCommunicator.Rows.Count; i++)
                    {
                        if (gridCommunicator[strColSerialNumber, i].Value != null)
                        {
                            if (gridCommunicator[strColSerialNumber, i].Value.ToString().Equals(lDevice.strSerialNumbers))
                            {
                                iRow = i;
                                break;
                            }
                        }
                    }
                    if (iRow != -1)
                    {
                        changeSignalStrengthMethod(iRow, iImage,bIsBranded,lDevice.strSerialNumbers,iRange);
                    }

                }
            }
            catch (Exception iNum)
            {
                strErrorLog = iNum.Message;
            }
        }

        /// <summary>
        /// This function will set the image ID.
        /// </summary>
        private void changeSignalStrengthMethod(int iRow, int iImage,bool bIsBranded,string strSerialNumber,int iRange)
        {
            // Calls from other threads are re-sent to the UI thread; the argument array must
            // follow the delegate's parameter order: iRow, iImage, bIsBranded, strSerialNumber,
            // iRange.
            if (InvokeRequired)
            {
                changeSignalStrength_Delegate udt_changeSignalStrength = new changeSignalStrength_Delegate(changeSignalStrengthMethod);
                Invoke(udt_changeSignalStrength, new object[] { iRow, iImage, bIsBranded, strSerialNumber, iRange });
                return;
            }
            try
            {
                // A row whose image ID cell is empty is left alone, and changeRSSI is then not
                // called either.
                if (gridCommunicator[strColImageID, iRow].Value != null)
                {
                    // The image shown is imageList5 entry iImage, and the same number goes into
                    // the ID column, so the two stay in step.
                    gridCommunicator[strColImageName, iRow].Value = imageList5.Images[iImage];
                    gridCommunicator[strColImageID, iRow].Value = iImage;
                    changeRSSI(bIsBranded, strSerialNumber,iRange);
                }
            }
            catch (Exception o)
            {
                strErrorLog = o.Message;
            }
        }

        /// <summary>
        /// This function returns if the device is branded.
        /// </summary>
        private bool bIsDeviceBranded(FireBrand fBrand)
        {
            try
            {
                // Each applicable brand is compared through Equals; an empty brand list makes
                // every device unbranded.
                foreach (FireBrand lBrand in lstDeviceBrandsApplicable)
                {
                    if (fBrand.Equals(lBrand))
                    {
                        return true;
                    }
                }
                return false;
            }
            catch (Exception o)
            {
                strErrorLog = o.Message;
                return false;
            }
        }
    }
}
