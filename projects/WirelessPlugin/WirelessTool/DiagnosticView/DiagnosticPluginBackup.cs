using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BusinessComponent;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.DataAccessLayer;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PresentationAccessLayer;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using PopupMessages = Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        /// <summary>
        /// Implements Retrieve_Topology_command and its related stuff
        /// </summary>
        /// <param name="node">The node selected in the Scanning screen in Diagnostic Plugin</param>
        /// <param name="showProgress">Determines whether a progress bar of some sort is to be displayed</param>
        /// <returns>true if success, false if failure</returns>
        public bool RetrieveNetworkTopology(WirelessNode node, bool showProgress = false)
        {
            try
            {
                // A null node is allowed only in hardcoded mode; otherwise the drawing is reset
                // and the call fails.
                if (node == null && boolDNPHardcoded == false)
                {
                    DrawEntitiesForNetworkTopologyCommand(false);
                    return false;
                }

                bool bIsPortACommunicationError = false;


                try
                {
                    // wait cursor, let the user see the form
                    ShowWaitCursor(true);
                    // This fixed one-second pause runs before any communication, on every call.
                    Thread.Sleep(1000);

                    if (m_objCommMgr == null)
                    {
                        m_objCommMgr = WirelessPlugin.WirelessPlugin.m_objICommManager;
                    }


                    // In hardcoded mode the port is never opened and no packet is sent; commResult
                    // stays eFail and the made-up response is used instead.
                    if (boolDNPHardcoded || m_objCommMgr.OpenPort() == EResult.eSucceed)
                    {
                        //Set the Nodes Pro 11-06-23(FOR DIAGNOSTICS - Special case)
                        DiagnosticParsing parseID = DiagnosticParsing.e_DiagNodeRelation;


                        WirelessPacket objWirelessPacketSend = new WirelessPacket(node);

                        //Since the node is not normally updated in network stat screen,
                        //Set the value directly 06-22-23(FOR DIAGNOSTICS - Special case)
                        objWirelessPacketSend.MessageType = MessageType.Diagnostics;

                        nodeGlobal = node;

                        List<WirelessPacket> lstWirelessResponse = new List<WirelessPacket>();

                        EResult commResult = EResult.eFail;




                        if (!boolDNPHardcoded)
                        {

                            // The arguments 1200, 800 and 3 are passed as given to SendPacket;
                            // lstWirelessResponse is replaced by the out value.
                            commResult = m_objCommMgr.SendPacket(objWirelessPacketSend, 1200, 800, 3, out lstWirelessResponse, parseID);

                        }

                        // now fill all those additional indexes that we need according to the mesh network type
                        GenerateNetworkTopologyResponsePayloadIndices(DiagnosticsGlobal.enumMeshNetworkType);

                        if (showProgress)
                        {
                            if (WirelessPlugin.WirelessPlugin.objScanForm.RetrieveTopologyCancelled == true)
                            {
                                // -20 marks a cancelled retrieval for the message display, kept
                                // apart from -1 (node answered with no data) and -2 (communication
                                // failure).
                                nPacketsRecieved_ForMessageDisplay = -20;
                                // On cancel, the mesh selection goes back to the earlier one,
                                // since no topology was loaded for the new one.
                                SelectedMeshID = PrevoiusSelectedMeshID;

                                return false;
                            }


                            // The progress form belongs to the scan form's UI thread, so it is
                            // updated through Invoke when this method runs on another thread.
                            Action actionDelegate =
                            delegate()
                            {

                                WirelessPlugin.WirelessPlugin.objScanForm.retrieveTopologyProgressForm.setString("Please wait while updating...");

                                WirelessPlugin.WirelessPlugin.objScanForm.retrieveTopologyProgressForm.EnableCancel(false);
                                WirelessPlugin.WirelessPlugin.objScanForm.retrieveTopologyProgressForm.DisableConfirmationScreen();
                            };

                            if (WirelessPlugin.WirelessPlugin.objScanForm.InvokeRequired)
                            {
                                WirelessPlugin.WirelessPlugin.objScanForm.Invoke(actionDelegate);
                            }
                            else
                                actionDelegate();
                        }

                        // Anthing here will be showed out after finished coz 100% completed, 
                        // update whatever on screen


                        // clear all entities on the Planning editor
                        ClearAllEntitiesOnPlanningEditor(false, true);


                        bool blnIsValidData = true;

                        // At least three packets are needed: index 0, the network statistics
                        // packet at index 1, and one or more device packets from index 2. With
                        // fewer, validation is skipped and the branch below treats the result as a
                        // failure unless the hardcoded mode is on.
                        if (commResult == EResult.eSucceed && lstWirelessResponse != null && lstWirelessResponse.Count > 2)
                        {
                            if (!WirelessPlugin.ToolGlobals.bIsVersion2)
                            {
                                // Copy all bytes, as the payload has an extra byte which pushes all the indexes down by one, 
                                // while the actual number of bytes in the payload remains the same
                                byte[] shiftedbyteArrPayload = new byte[14];
                                // For firmware before version 2, each device packet from index 2
                                // on is rebuilt as a 14-byte payload: the first 13 received bytes
                                // are copied to positions 0..12 and position 13 stays zero, so
                                // later fixed indices can be read without running off the end.
                                for (int i = 2; i < lstWirelessResponse.Count; i++)
                                {

                                    // The bound is Length - 1, so only 13 bytes are read from the
                                    // received payload; a received payload shorter than 13 bytes
                                    // throws here and ends in the outer catch as a communication
                                    // error.
                                    for (int j = 0; j < shiftedbyteArrPayload.Length - 1; j++)
                                    {
                                        shiftedbyteArrPayload[j] = lstWirelessResponse[i].Payload[j];
                                    }

                                    // The packet's payload is replaced rather than resized, so any
                                    // other reference to the old array still sees the original
                                    // bytes.
                                    lstWirelessResponse[i].Payload = new byte[14];

                                    for (int j = 0; j < shiftedbyteArrPayload.Length; j++)
                                    {
                                        lstWirelessResponse[i].Payload[j] = shiftedbyteArrPayload[j];
                                    }
                                }
                            }

                            blnIsValidData = ValidateTopologyData(lstWirelessResponse);
                        }
                        else
                        {
                            // No validation ran, so the result must stay true; the failure
                            // decision comes from commResult and the packet count in the next
                            // condition, not from this flag.
                            blnIsValidData = true;
                        }

                        // The hardcoded mode skips every communication check and goes on with a
                        // made-up response built just below.
                        if ((commResult == EResult.eSucceed && lstWirelessResponse != null &&
                            lstWirelessResponse.Count > 2 && blnIsValidData == true) || boolDNPHardcoded)
                        {
                            // Top level decision
                            nPacketsRecieved_ForMessageDisplay = 0;


                            if (boolDNPHardcoded)
                            {
                                // The list is rebuilt with three packets, so indices 0 to 2 exist
                                // for the code that reads index 1 and loops from index 2.
                                lstWirelessResponse = new List<WirelessPacket>();
                                lstWirelessResponse.Add(new WirelessPacket());
                                lstWirelessResponse.Add(new WirelessPacket());
                                lstWirelessResponse.Add(new WirelessPacket());

                                lstWirelessResponse[1].MessageType = MessageType.NetworkStatistics;
                                lstWirelessResponse[1].NodeState = NodeState.eRunMode;
                                lstWirelessResponse[1].NodeType = NodeType.eGateway;
                                lstWirelessResponse[1].SerialNo = "12345678";
                                lstWirelessResponse[1].Payload = new byte[3];
                                lstWirelessResponse[1].Payload[0] = 50;
                                lstWirelessResponse[1].Payload[1] = 0x22;
                                lstWirelessResponse[1].Payload[2] = 12;


                            }

                            string strExtraBytes = string.Empty;        // For combining the device serial number


                            if (!WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.boolDNPHardcoded)
                            {
                                //First packet that is received is the Network Stat packets
                                //Proper devices received the Network Stat. Get the network parameters
                                //and display it;
                                int nNumberOfNodes = int.Parse(lstWirelessResponse[1].Payload[0].ToString());  // payload[0] - device list length count

                                // If version is v3.0, then extra bytes have to be extracted
                                if (node != null)
                                {
                                    // The condition is true for a backup link node even when the
                                    // version string is empty; an empty version is then taken as
                                    // 0.0, so no extra bytes are extracted.
                                    if (!string.IsNullOrEmpty(node.strSoftwareVersion) || node.State == NodeState.eBackUpLink)
                                    {
                                        System.Version verNodeSoftware = string.IsNullOrEmpty(node.strSoftwareVersion) ? new System.Version() : new System.Version(node.strSoftwareVersion);
                                        // For version 3.0 and later, payload bytes 1 and 2 of the
                                        // statistics packet become the extra serial bytes,
                                        // formatted as two hex pairs with a space, for example
                                        // 0x22 and 0x0C give "22 0C".
                                        if (verNodeSoftware.CompareTo(new System.Version("3.0")) >= 0)
                                        {
                                            // Bytes are 7 and 8
                                            strExtraBytes = lstWirelessResponse[1].Payload[1].ToString("X2") + " " + lstWirelessResponse[1].Payload[2].ToString("X2");
                                        }

                                    }

                                }


                                // A count mismatch means packets were lost or extra packets
                                // arrived, so nothing is drawn from partial data.
                                if (lstWirelessResponse.Count != (2 + nNumberOfNodes))
                                {
                                    DisplayMessageToUser____MOVED(PopupMessages.GATEWAY_COMMUNICATION_ERROR, DisplayMessageType____MOVED.ERROR);
                                    return false;
                                }

                                // Device data checks
                                for (int i = 2; i < lstWirelessResponse.Count; i++)
                                {
                                    // Every device payload must reach the TROUBLE_STATUS index,
                                    // since the topology rows are read at fixed offsets up to that
                                    // point.
                                    if (lstWirelessResponse[i].Payload == null || lstWirelessResponse[i].Payload.Length < NetworkTopologyResponsePayloadIndices.TROUBLE_STATUS)
                                    {
                                        DisplayMessageToUser____MOVED(PopupMessages.GATEWAY_COMMUNICATION_ERROR, DisplayMessageType____MOVED.ERROR);
                                        return false;
                                    }
                                }
                            }
                            // Display Neighbour list length and Alternate Parent #
                            ExtractNetworkProperties(lstWirelessResponse[1].Payload);

                            // Need to put columns only if the topology datatable was null
                            if (dtNetworkTopology == null)
                            {
                                // The columns are defined only once; on later calls the same table
                                // is reused and only its rows are cleared.
                                DefineTopologyTable(out dtNetworkTopology);

                            }

                            dtNetworkTopology.Clear();

                            #region Tree View Population code
                            for (int i = 2; i < lstWirelessResponse.Count; i++)
                            {
                                // A packet that fails to parse is skipped on its own, so one bad
                                // device does not stop the rest of the topology from being added.
                                try
                                {
                                    if (lstWirelessResponse[i] != null && lstWirelessResponse[i].Payload != null)
                                    {
                                        // With a pre-allocated gateway only the first non-null
                                        // device packet is added, and the loop stops after it.
                                        if (bIsPreAllocatedGatewaySelected)
                                        {
                                            AddNetworkTopologyResult(lstWirelessResponse[i].Payload, strExtraBytes, string.Empty, string.Empty);
                                            break;
                                        }
                                        else
                                            this.AddNetworkTopologyResult(lstWirelessResponse[i].Payload, strExtraBytes, string.Empty, string.Empty);
                                    }

                                }
                                catch
                                {
                                }

                            }
                            // Generate Serial # column
                            UpdateSerialNumbers();

                            // Error Check for Slot Number 0 and its child nodes in Network table
                            if (VerifyGatewaySlotNumber() == false && !boolDNPHardcoded)
                            {
                                // This is a false alarm, but inconvinient if populating the Tree, since there will be no columns to display, thereby populating the tree
                                
                                m_bRetrieveTopologySuccess = false;
                                DisplayMessageToUser____MOVED(PopupMessages.NETWORK_TOPLGY_WRONG_DATA, DisplayMessageType____MOVED.ERROR);
                               
                                ToggleZoomButtons(false);

                                return false;
                            }
                            

                            m_bRetrieveTopologySuccess = true;

                            enumCurrentFeature = CurrentFeature.NETWORK_TOPOLOGY;

                            AddHeardOrphanDevicesToDatatable();

                            // Populate the datatable and draw connections
                            DrawEntitiesForNetworkTopologyCommand(true);

                            ToggleZoomButtons(true);

                            #endregion
                        }
                        else
                        {
                            #region Board cast condition

                            // A single packet back means the node answered but sent no topology,
                            // so the call still returns true while the success flag stays false.
                            if (commResult == EResult.eSucceed && lstWirelessResponse != null && lstWirelessResponse.Count == 1)
                            {
                                // Node available, but for some reason could not send back data, so don't put Unheard devices in the orange
                                nPacketsRecieved_ForMessageDisplay = -1;

                                m_bRetrieveTopologySuccess = false;
                                ToggleZoomButtons(false);

                                return true;
                            }
                            else
                            {
                                //set the paskages received to -2
                                nPacketsRecieved_ForMessageDisplay = -2;

                                m_bRetrieveTopologySuccess = false;
                                ToggleZoomButtons(false);

                                // Some sort of communication issue, no point in adding Heard Orphans
                                return false;
                            }

                            #endregion
                        }
                        // This line is only reached when the topology was drawn; every failure
                        // branch above returns first.
                        m_objWirelessPacket = null;
                    }
                    else
                    {
                        DisplayMessageToUser____MOVED(PopupMessages.PORT_ERROR, DisplayMessageType____MOVED.ERROR);
                        // This flag is set just before the return, so no exception can reach the
                        // catch after it; the catch still checks it before showing its own
                        // message.
                        bIsPortACommunicationError = true;
                        m_bRetrieveTopologySuccess = false;
                        ToggleZoomButtons(false);
                        return false;
                    }
                }
                catch
                {
                    if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
                    {
                        WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.LoadingFormDisplay(false);
                    }
                    // And display some message on the screen
                    if (bIsPortACommunicationError == false)
                    {
                        DisplayMessageToUser____MOVED(PopupMessages.SOME_COMMUNICATION_ERROR_RETRY, DisplayMessageType____MOVED.INFORMATION);
                    }
                    return false;
                }
                finally
                {
                    // Bring the form state to discovered state

                    if (!bIsPreAllocatedGatewaySelected && m_bRetrieveTopologySuccess == false)
                    {
                        // The finally block runs on every return path, including the early returns
                        // inside the try; any failure without a pre-allocated gateway resets the
                        // form to NOT_SCANNED.
                        m_CurrentFormState = CurrentState.NOT_SCANNED;
                    }
                }

                return true;
            }
            catch
            {
            }
            // The outer catch swallows anything thrown outside the inner try, for example from the
            // node null check, and returns false.
            return false;

        }

        /// <summary>
        /// Validate if the topology data is good, indication that we got good data is that SLOT #0 should appear somewhere in topology
        /// </summary>
        /// <param name="lstResponse">The list of all wireless packets received</param>
        /// <returns>true for validity</returns>
        private bool ValidateTopologyData(List<WirelessPacket> lstResponse)
        {
            try
            {
                // The slot list is shared with IsTopologyResponsePacketValid and must be emptied
                // first, or slots from a previous retrieval would look like duplicates.
                this.lstbyteSlotNumbers.Clear();
                // Index 0 and the statistics packet at index 1 are not device records and are
                // skipped; null packets or payloads are skipped without failing.
                for (int i = 2; i < lstResponse.Count; i++)
                {
                    if (lstResponse[i] != null && lstResponse[i].Payload != null)
                    {
                        if (IsTopologyResponsePacketValid(lstResponse[i].Payload) == false)
                            return false;
                    }
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Indicates that the Parents are legal, device type is legal
        /// </summary>
        /// <param name="bytearrPayload">The payload received in the topology packet</param>
        /// <returns>Validity of data</returns>
        private bool IsTopologyResponsePacketValid(byte[] bytearrPayload)
        {
            try
            {
                if (bytearrPayload == null)
                {
                    return false;
                }
                // Any device type byte not in this list rejects the whole response.
                switch (bytearrPayload[NetworkTopologyResponsePayloadIndices.DEVICE_TYPE])
                {
                    case 0x1:                    // handheld communicator
                    case 0x4c:                    // system manager processor?  
                    case 0x2:                    // Monitor Gateway
                    case 0x7:                    // modnet
                    case 0x46:                    // Auto
                    case 0x10:                    // Universal IO with HART
                    case 0x65:                    // UIO - v3.0 beta
                    case 0x3:                    // Fast Monitor
                    case 0x5:                    // Fast Monitor with HART
                    case 0x43:                    // fmh v3.0 beta
                    case 0x66:                    // FMH-IFA v3.0 beta
                    case 0x24:                    // RLY
                    case 0x42:                    //RLY - Relay Output v3.0 Beta
                    case 0x7b:                    // APP
                    case 0x48:                    // Temperature
                    case 0x47:                    // RTD
                    case 0x45:                    // Pulse
                    case 0xc8:                    // Unconfigured
                    case 0x14:                    // LNK Backup
                    case 0x67:                    // LOAD DEVICE
                    case 0x4:                     // 1F-DI-DRY (UIO18DryDevice)-  Alias : Frequency Input Device
                    case 0x6:                     // 1F-DI-WETDRY40 (SINGLE_CONTACT_40MA_DEVICE)- Alias :  SINGLE Contact
                    case 0x63:                    // 1F-DIWETON-DUALCONTACT40MA (DUAL_CONTACT_40MA_DEVICE)- Alias : DUAL CONTACT
                        break;
                    default:
                        return false;
                }

                // A slot number seen twice in one response makes the data invalid; the first time
                // a slot appears it is recorded for the later checks.
                if (lstbyteSlotNumbers.Contains(bytearrPayload[NetworkTopologyResponsePayloadIndices.SLOT_NUMBER]) == true)
                {
                    return false;
                }
                else
                {
                    lstbyteSlotNumbers.Add(bytearrPayload[NetworkTopologyResponsePayloadIndices.SLOT_NUMBER]);
                }

                // A device with all three parent slots at zero is rejected, so every listed device
                // needs at least one nonzero parent slot.
                if (bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT1_SLOT] == 0x00 &&
                    bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT2_SLOT] == 0x00 &&
                    bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT3_SLOT] == 0x00)
                {
                    return false;
                }

            }
            catch
            {
                // An index past the end of a short payload lands here and is treated as invalid
                // data rather than thrown.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Adds orphan devices reported by other devices
        /// </summary>
        private void AddHeardOrphanDevicesToDatatable()
        {
            // At this point the topology datatable is fully populated with all the data we have received from the packets
            // Some of the devices can be orphan devices, we know by looking at parent serial numbers 
            // So here we are adding them to the datatable still unknown as orphans

            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
            {
                // The list is rebuilt on every call, so orphan RSSI data from an earlier retrieval
                // is dropped.
                lstOrphanDeviceRSSIInformation = new List<OrphanDeviceRSSIInformation>();
                // Rows counts only filled values
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    // Get a row from the datatable, the 31st column, until HE_ added
                    if (dtNetworkTopology.Rows[i][30] != null && (dtNetworkTopology.Rows[i][30].ToString() != string.Empty))
                    {

                        // Column 30 holds a comma-separated list of triples; the first item of
                        // each triple is a heard serial number and the third is its RSSI.
                        string[] strSplit = dtNetworkTopology.Rows[i][30].ToString().Split(',');

                        // Serial numbers lose their leading zeros and get the common prefix before
                        // the empty items are removed, so they match the serial format in column
                        // 1.
                        for (int j = 0; j < (strSplit.Length / 3); j++)
                        {
                            strSplit[3 * j] = DiagnosticsGlobal.strSerialPrepend + strSplit[3 * j].TrimStart('0');
                        }

                        #region Remove empty serial number entries
                        List<string> lstTrimmedList = new List<string>();

                        for (int i1 = 0; i1 < strSplit.Length; i1++)
                        {
                            if (strSplit[i1] != null && !strSplit[i1].Equals(string.Empty))
                            {
                                lstTrimmedList.Add(strSplit[i1]);
                            }
                        }

                        // Now copy umber of serial number entries to the strSplit 
                        strSplit = new string[lstTrimmedList.Count];

                        for (int i1 = 0; i1 < lstTrimmedList.Count; i1++)
                        {
                            strSplit[i1] = lstTrimmedList[i1];
                        }
                        #endregion

                        // After empty items are removed, the list is used only if it still divides
                        // into whole triples; otherwise this row's heard list is ignored.
                        if (strSplit.Length != 0 && strSplit.Length % 3 == 0)
                        {
                            for (int j = 0; j < (strSplit.Length / 3); j++)
                            {
                                string strOrphanDeviceFound = strSplit[3 * j];

                                #region Check if Orphan found is already in the Topology datatable

                                bool bAlreadyInTopology = false;
                                for (int k = 0; k < dtNetworkTopology.Rows.Count; k++)
                                {
                                    // A heard device that already has a row is part of the mesh
                                    // and is not an orphan.
                                    if (dtNetworkTopology.Rows[k][1].ToString().Equals(strOrphanDeviceFound) == true)
                                    {
                                        // No need to put this into the table, as a heard, since we already 
                                        // have this entry
                                        bAlreadyInTopology = true;
                                        break;
                                    }
                                }
                                if (bAlreadyInTopology == true) continue;

                                #endregion

                                #region Check if our concoction of Orphan device & network serial number is already in the orphan RSSI info

                                bool bPairAlreadyListed = false;
                                for (int k = 0; k < lstOrphanDeviceRSSIInformation.Count; k++)
                                {
                                    // A pair is stored only once whichever side reported it, so A
                                    // hearing B and B hearing A give one entry.
                                    if (lstOrphanDeviceRSSIInformation[k].strNetworkDeviceSerialNumber.Equals(strSplit[3 * j]) &&
                                        lstOrphanDeviceRSSIInformation[k].strOrphanDeviceSerialNumber.Equals(dtNetworkTopology.Rows[i][1].ToString()))
                                    {
                                        // Already there, likewise since both are flipped, twice information is present

                                        bPairAlreadyListed = true;
                                        break;

                                    }
                                    else if (lstOrphanDeviceRSSIInformation[k].strOrphanDeviceSerialNumber.Equals(strSplit[3 * j]) &&
                                        lstOrphanDeviceRSSIInformation[k].strNetworkDeviceSerialNumber.Equals(dtNetworkTopology.Rows[i][1].ToString()))
                                    {
                                        // Already there, likewise since both are flipped, twice information is present

                                        bPairAlreadyListed = true;
                                        break;

                                    }


                                }

                                if (bPairAlreadyListed == true) continue;
                                #endregion


                                // Data if first time found
                                OrphanDeviceRSSIInformation objOrphanInformation;
                                objOrphanInformation.strOrphanDeviceSerialNumber = strSplit[3 * j];
                                objOrphanInformation.strNetworkDeviceSerialNumber = dtNetworkTopology.Rows[i][1].ToString();
                                // The RSSI is the third item of the triple; text that is not a
                                // number throws here, and that throw is not caught in this method.
                                objOrphanInformation.nRSSI = int.Parse(strSplit[3 * j + 2]);

                                // Add the above information into RSSI info, this is the only place where this is added to the RSSI info
                                lstOrphanDeviceRSSIInformation.Add(objOrphanInformation);


                            }

                        }

                    }


                }

                // Going through all additional devices found, see if they are already there in the topology, if not add a new row at the END, but dont count
                // it as slot 0, this can cause many grevious errors
                for (int i = 0; i < lstOrphanDeviceRSSIInformation.Count; i++)
                {
                    bool bIsOrphanDeviceEntryFoundInOverallTopology = false;
                    for (int j = 0; j < dtNetworkTopology.Rows.Count; j++)
                    {
                        if (dtNetworkTopology.Rows[j][1].ToString().Equals(lstOrphanDeviceRSSIInformation[i].strOrphanDeviceSerialNumber) == true)
                        {
                            bIsOrphanDeviceEntryFoundInOverallTopology = true;
                            break;
                        }
                    }

                    if (bIsOrphanDeviceEntryFoundInOverallTopology == false)
                    {
                        dtNetworkTopology.Rows.Add();
                        // Orphan rows get slot numbers from 200 up, outside the slots of real
                        // devices, so they are never taken for slot 0. byte.Parse throws once the
                        // value passes 255, which happens after 56 orphans, since the counter is
                        // not reset in this method.
                        int nSlotValueOutsideAllocationRange = 200 + nOrphanDevicesAlreadyFound;
                        nOrphanDevicesAlreadyFound++;
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] = byte.Parse(nSlotValueOutsideAllocationRange.ToString());
                        // Not the Hex representation
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] = lstOrphanDeviceRSSIInformation[i].strOrphanDeviceSerialNumber;
                    }

                }
            }
        }

        /// <summary>
        /// Adds Downloaded Nodes information to the orphan nodes list
        /// </summary>
        private void AddUnheardOrphanDevicesToDatatable()
        {
            // The list is reused and emptied rather than replaced, so anyone holding a reference
            // to it sees the new contents.
            if (lstOrphanDevicesCompletelyUnheard == null)
                lstOrphanDevicesCompletelyUnheard = new List<string>();
            else
                lstOrphanDevicesCompletelyUnheard.Clear();

            if (lstDownloadedNodes != null)
            {
                for (int i = 0; i < lstDownloadedNodes.Count; i++)
                {
                    // Only downloaded node lists for the current network ID are used.
                    if (lstDownloadedNodes[i].NetworkID.Equals(objCommonProperties.strNetworkID))
                    {
                        #region Insert into Grid View Dynamically

                        // The nodes list is split on both ';' and ':', so it is read as pairs with
                        // the serial number first; an odd trailing item is ignored.
                        string[] strArraySplit = lstDownloadedNodes[i].NodesList.Split(';', ':');


                        // This way only nodes with no heard parents are displayed
                        // That means only unheard devices in slot 51 and nodes below
                        for (int j = 0; j < (strArraySplit.Length / 2); j++)
                        {
                            // DOWNLOADED NODES information starts with 0
                            strArraySplit[2 * j] = strArraySplit[2 * j].TrimStart('0');
                            bool bAlreadyInTopology = false;
                            for (int k = 0; k < dtNetworkTopology.Rows.Count; k++)
                            {
                                // The comparison removes leading zeros on both sides, since the
                                // downloaded serial numbers are padded with zeros.
                                if (dtNetworkTopology.Rows[k][1].ToString().TrimStart('0').Equals(strArraySplit[2 * j]) == true)
                                {
                                    // No need to put this into the table, as unheard, since we already 
                                    // have this entry
                                    bAlreadyInTopology = true;
                                    break;
                                }

                            }

                            if (bAlreadyInTopology == false)
                            {
                                // The prefixed serial is checked against the list before adding,
                                // so a device named in several downloaded lists appears only once.
                                for (int n = 0; n < lstOrphanDevicesCompletelyUnheard.Count; n++)
                                {
                                    if (lstOrphanDevicesCompletelyUnheard[n].Equals(DiagnosticsGlobal.strSerialPrepend + strArraySplit[2 * j]) == true)
                                    {
                                        bAlreadyInTopology = true;
                                        break;
                                    }
                                }
                            }
                            if (bAlreadyInTopology == false)
                            {
                                lstOrphanDevicesCompletelyUnheard.Add(DiagnosticsGlobal.strSerialPrepend + strArraySplit[2 * j]);
                            }
                            #endregion

                        }


                    }
                }
            }
        }

        /// <summary>
        /// Scans the wireless and returns the node selected
        /// </summary>
        /// <param name="retArgs">The return parameter for the view request event</param>
        /// <returns>The node that is selected, needed epsecially for gateway</returns>
        private WirelessNode ScanNetworkAndGetSelectedNode(out ViewRequestEventArgs retArgs)
        {
            // initial node
            WirelessNode node = new WirelessNode();
            node.Type = NodeType.NONE;
            node.State = NodeState.NONE;

            // default message for event
            retArgs = new ViewRequestEventArgs(ViewType.NONE, ViewRequestType.NONE);
            retArgs.Result = EResult.eFail;

            // The question is asked only in hardcoded mode; answering Yes skips scanning and
            // returns a fixed gateway node with a success result.
            if (this.boolDNPHardcoded && MessageBox.Show("Would you like to skip scanning process and use hardcoded node directly?", "Use hardcoded?", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                node.iSLCAddress = 123;
                node.isSiteSurveyDevice = false;
                node.SerialNo = "12345678";
                node.State = NodeState.eRunMode;

                node.strDeviceLabel = "Hardcoded label";
                node.Type = NodeType.eGateway;

                retArgs.Result = EResult.eSucceed;
                return node;

            }

            try
            {
                ViewRequestEventArgs startScanArgs = new ViewRequestEventArgs(ViewType.WIRELESS_VIEWS,
                    ViewRequestType.START_SCANNING_REQUEST_EVENT);
                startScanArgs.Result = EResult.eFail;

                if (ViewRequest != null)
                {
                    // should return list of nodes
                    ViewRequest(this, startScanArgs);
                }
                else if (dlgICurrentViewPlugin_ViewRequest != null)
                {
                    dlgICurrentViewPlugin_ViewRequest(this, startScanArgs);
                }
                else
                {
                    // With no handler for the view request, the NONE node is returned and retArgs
                    // stays eFail.
                    return node;
                }

                retArgs.Result = startScanArgs.Result;

                if (startScanArgs.Result == EResult.eSucceed)
                {

                    List<WirelessNode> lstNodes = startScanArgs.Parameter as List<WirelessNode>;
                    connectNodeform = new ConnectNode();

                    connectNodeform.m_objCommMgr = this.m_objCommMgr;
                    connectNodeform.m_objPlugin = this;
                    connectNodeform.Populate(lstNodes);

                    // The flag is cleared before the dialog is shown, so a value left from an
                    // earlier scan cannot carry over; it is set to true only when the dialog is
                    // not confirmed.
                    DiagnosticsGlobal.bConnectFormClosed = false;

                    if (connectNodeform.ShowDialog() == DialogResult.OK)
                    {
                        // This is what it should happen if the connect button was pressed
                        DiagnosticsGlobal.bConnectFormClosed = false;
                        return this.AfterConnectingToANode_Moved();
                    }
                    else
                    {
                        DiagnosticsGlobal.bConnectFormClosed = true;
                    }
                }
            }
            catch
            {
            }
            // On cancel, an exception or a failed scan, the placeholder node with NONE type and
            // state is returned, and callers read that as no selection.
            return node;

        }

        /// <summary>
        /// Functionality to come after selecting a node in the mesh
        /// </summary>
        /// <returns>The Gateway Node onto the diagnostics screen</returns>
        public WirelessNode AfterConnectingToANode_Moved()
        {
            bEnteredPrecommView = false;

            WirelessNode node = DiagnosticsGlobal.objGatewayConnected;

            ViewRequestEventArgs authRequestArgs = null;

            // Authentication is asked for only when the comm manager reports the node as not yet
            // authenticated.
            bool isAuthenticated = m_objCommMgr.IsNodeAuthenticated(node);

            /*
            * Is node is authenticated, if it is not authenticated
            * try to authenticate it
            * if we failed to authenticate the node this will return false
            */
            if (isAuthenticated == false)
            {
                authRequestArgs = new ViewRequestEventArgs(ViewType.WIRELESS_VIEWS,
                    ViewRequestType.AUTHENTICATE_NODE_EVENT);
                authRequestArgs.Parameter = node;
                authRequestArgs.Result = EResult.eFail;

                if (ViewRequest != null)
                {
                    ViewRequest(this, authRequestArgs);
                }
                else if (dlgICurrentViewPlugin_ViewRequest != null)
                {
                    dlgICurrentViewPlugin_ViewRequest(this, authRequestArgs);
                }

                if (authRequestArgs.Result == EResult.eSucceed)
                {
                    isAuthenticated = true;
                }
                else
                {
                    if (authRequestArgs.Message != null && authRequestArgs.Message != string.Empty)
                    {
                        DisplayMessageToUser____MOVED(authRequestArgs.Message, DisplayMessageType____MOVED.ERROR);
                    }
                }
            }

            if (isAuthenticated == true)
            {
                // A node in comm mode is not returned; the user may switch to precommissioning,
                // and in both cases the node comes back with NONE type and state.
                if (node.State == NodeState.eCommMode)
                {
                    if (DisplayMessageToUser____MOVED(PopupMessages.SWITCH_TO_PRECOMMISSIONING_CONFIRM, DisplayMessageType____MOVED.CONFIRMATION) == DialogResult.Yes)
                    {
                        if (SwitchToPrecommView() == true)
                        {
                            bEnteredPrecommView = true;
                        }
                    }
                }
                else
                    return node;
            }

            // The shared gateway object itself is changed here, so its type and state stay NONE
            // for every other user of DiagnosticsGlobal.objGatewayConnected.
            node.Type = NodeType.NONE;
            node.State = NodeState.NONE;
            return node;
        }


        /// <summary>
        /// Shows up device diagnostics stuff of HART diagnostic/commands
        /// </summary>
        /// <param name="node">The device</param>
        private void DeviceDiagnostics(WirelessNode node)
        {
            MessageBox.Show("Device Diagnostics..");
        }

        /// <summary>
        /// Scans the network and gets the mesh topology
        /// </summary>
        private void StartScanningAndGetNetworkTopology()
        {
            ViewRequestEventArgs retArgs = null;
            WirelessNode selectedNode = ScanNetworkAndGetSelectedNode(out retArgs);

            // Any result except eFail goes on, including a NONE placeholder node; RetrieveTopology
            // then filters such nodes by type and state.
            if (retArgs != null && retArgs.Result != EResult.eFail)
            {
                // setup a form to retrieve topology with progress
                RetrieveTopology(selectedNode, false);
            }
        }

        /// <summary>
        /// The beginning of the entire thing to do with topology retrieval. It follows from here to retriving node
        /// </summary>
        /// <param name="nodeSelected">The selected node</param>
        /// <param name="bRetrieveNetworkStats">Determines to retrieve the network stats or not</param>
        private void RetrieveTopology(WirelessNode nodeSelected, bool bRetrieveNetworkStats)
        {
            if (nodeSelected == null)
            {
                return;
            }

            // Needed for failure hadling of the next node types
            if (bEnteredPrecommView == false && bConnectFormClosed == false)
            {
                // Based on the node type selected, we need to find out whether it is a non
                // comm mode device or commissioning mode device, the functionality in either case
                // would be slightly different
                if (bEnteredPrecommView == true || (nodeSelected.Type != NodeType.NONE && nodeSelected.State != NodeState.NONE))
                {
                    if (bIsPreAllocatedGatewaySelected == true)
                    {
                        EnableDisableButtons();
                        bIsModeChangedFormed = false;       // This variable will be made to its respective value in the Start Comm Form

                        // With a pre-allocated gateway the commissioning dialog opens only after
                        // the topology loads without error.
                        if (RetrieveNetworkTopology(nodeSelected) == false)
                        {
                            return;
                        }
                        RemovePropertyWindowContentForm();
                        Start_Commissioning objStartComm = new Start_Commissioning(this.m_objCommMgr, nodeSelected);
                       
                        ShowWaitCursor(true);
                        objStartComm.bEndCommRequest = false;
                        if (objStartComm.ShowDialog() == DialogResult.OK)
                        {
                            // When the end of commissioning was started from the dialog, it is
                            // closed only if it still exists; otherwise live events start and the
                            // form moves to the network topology state.
                            if (objStartComm.bIsEndInitiated == true)
                            {
                                if (!objStartComm.IsDisposed)
                                    objStartComm.Close();
                            }
                            else
                            {
                                objStartComm.Close();
                                // Compare checks for what transition we have here
                                bIsCommGatewaySelected = true;
                                EnableDisableButtons();
                                StartLiveEvents();
                                bLiveEventsStarted = true;

                                m_CurrentFormState = CurrentState.NETWORK_TOPOLOGY;
                            }

                        }

                    }

                    else
                    {
                        if (bIsCommGatewaySelected == true)
                        {
                            RetrieveNetworkTopology(nodeSelected);
                        }
                        else
                        {
                            // Outside commissioning, only a gateway has its topology read; other
                            // device types go to device diagnostics.
                            if (nodeSelected.Type == NodeType.eGateway || nodeSelected.Type == NodeType.Gateway)
                            {
                                RetrieveNetworkTopology(nodeSelected);
                            }
                            else
                            {
                                DeviceDiagnostics(nodeSelected);
                            }
                        }
                    }

                }
            }
        }

       public bool ValidatePropertyValue( object objEntity, object objParent,  string strPropName,  string strValue)
        {

            return true;
        }

       public void ExecuteTest()
       {
       }

        /// <summary>
        /// Localization
        /// </summary>
        public void Localize(System.Globalization.CultureInfo objCultureInfo, System.Resources.ResourceManager rm)
        {
            m_objCultureInfo = objCultureInfo;
            m_objRM = rm;

        }

    }
}
