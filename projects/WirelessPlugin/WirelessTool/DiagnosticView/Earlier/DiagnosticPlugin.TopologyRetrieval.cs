// In this build only the members that DiagnosticView lacks are compiled from this file; the others repeat DiagnosticView members or cannot compile here (README), and stay out under #if DIAGNOSTICVIEW_EARLIER.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using System.Threading;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;
//using Honeywell.WirelessTool.DiagnosticView.Managers;
using System.Data;
//using Honeywell.WirelessTool.DiagnosticView.Exports;
//using Honeywell.WirelessTool.DiagnosticView.GUI;
//using Honeywell.WirelessTool.DiagnosticView.CMD;
using System.Xml.Schema;
using XmlSchemaException = System.Xml.Schema.XmlSchemaException;
using XmlSchemaValidationException = System.Xml.Schema.XmlSchemaValidationException;
using System.Web;
using System.Linq;
using Honeywell.Aegis.Docking;


using PopupMessages = Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED;
namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin, IPlugin, IMgr, ILocalizable, IHandler, IDisposable
    {
        /// <summary>
        /// This function will send command based on what use has
        /// requested
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        WirelessNode ScanNetworkAndGetSelectedNode(out ViewRequestEventArgs retArgs)
        {
            // This placeholder is returned when scanning, connecting or authenticating fails.
            // Callers can recognise it by HostLink type with Unknown state.
            WirelessNode node = new WirelessNode();
            node.Type = NodeType.HostLink;
            node.State = NodeState.Unknown;

            retArgs = new ViewRequestEventArgs(ViewType.RapidCommissioningView, ViewRequestType.RcForDiagView);
            retArgs.Result = EResult.Unknown;


            try
            {
                ViewRequestEventArgs vArgs = new ViewRequestEventArgs(ViewType.DiagnosticView, ViewRequestType.ScanNetworks);
                if (null != br)
                {
                    vArgs.Result = EResult.Unknown;
                    // br is invoked synchronously, and the handler writes its result and node list
                    // back into vArgs.
                    br(this, vArgs);

                    retArgs.Result = vArgs.Result;

                    if (vArgs.Result == EResult.Success)
                    {
                        List<WirelessNode> nodeList;
                        nodeList = vArgs.Parameter as List<WirelessNode>;


                        connectNodeform = new ConnectNode();
                        connectNodeform.m_objCommMgr = m_objCommMgr;
                        connectNodeform.m_objPlugin = this;
                        connectNodeform.Populate(nodeList);
                        // bConnectFormClosed tracks whether the dialog was dismissed without
                        // connecting.
                        bConnectFormClosed = false;
                        if (connectNodeform.ShowDialog() == DialogResult.OK)
                        {
                            return AfterConnectingToANode();

                        }
                        else
                        {
                            bConnectFormClosed = true;
                        }
                    }

                }


            }
            catch
            {
            }
            return node;

        }
#endif
        public WirelessNode AfterConnectingToANode()
        {
            bEnteredPrecommView = false;
            // The connect dialog is expected to have set the gateway before this runs.
            WirelessNode node = DiagnosticsGlobal.objGatewayConnected;

            ViewRequestEventArgs vArgs = null;
            bool bAuth = m_objCommMgr.IsNodeAuthenticated(node);
            
            if (!bAuth)
            {
                vArgs = new ViewRequestEventArgs(ViewType.DiagnosticView, ViewRequestType.AuthenticatePassword);
                vArgs.Parameter = node;

                // br is called without a null check here, unlike in ScanNetworkAndGetSelectedNode.
                br(this, vArgs);
                if (vArgs.Result == EResult.Success)
                {
                    bAuth = true;
                }
                else
                {
                    if (vArgs.Message != null && vArgs.Message != string.Empty)
                    {
                        DisplayMessageToUser(vArgs.Message, DisplayMessageType.ERROR);
                    }
                }
            }



            if (bAuth)
            {
                // A pre-commissioned gateway is never returned. Even after switching views the
                // placeholder state is written onto it.
                if (node.State == NodeState.PreCommissioned)
                {

                    if (DisplayMessageToUser(PopupMessages.SWITCH_TO_PRECOMMISSIONING_CONFIRM, DisplayMessageType.CONFIRMATION) == DialogResult.Yes)
                    {
                        if (this.SwitchToPrecommView())
                        {

                            bEnteredPrecommView = true;
                        }
                    }
                    else
                    {

                    }
                }
                else
                {
                    
                    return node;
                }
            }



            // These assignments modify the shared gateway object itself, not a copy.
            node.Type = NodeType.HostLink;
            node.State = NodeState.Unknown;
            return node;
        }

#if DIAGNOSTICVIEW_EARLIER
        private void DeviceDiagnostics(WirelessNode node)
        {
            System.Windows.Forms.MessageBox.Show("Device Diagnostics..");
        }
#endif
        


        #region CLEANUP_FUNCTIONS



        /// <summary>
        /// This function will clear all the entities
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        void ClearAllEntitiesOnPlanningEditor()
        {
            try
            {
                // The topology entity is read before clearing so entCurrentNetworkTopology refers
                // to the current drawing.
                ReadNetworkTopologyEntity();
                lstConnectionEntityRelationship.Clear();
                if (lstBRISARIAEntities != null)
                {
                    // to Remove cross talk entities
                    lstBRISARIAEntities.Clear();
                }
                // To remove network topology connection lines
                lstNetworkTopologyEntities.Clear();
                lstRelationsPool.Clear();

                if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null && entCurrentNetworkTopology.EntityCollection.Count > 0)
                {
                    // Entities are copied out first, because removing from a collection while
                    // enumerating it would throw.
                    EntityCollection entityCollCopy = new EntityCollection();
                    foreach (Entity entity in entCurrentNetworkTopology.EntityCollection)
                    {
                        entityCollCopy.Add(entity);
                    }

                    foreach (Entity entity in entityCollCopy)
                    {
                        // A failed removal is swallowed so the rest are still attempted.
                        try
                        {
                            entCurrentNetworkTopology.EntityCollection.Remove(entity);
                        }
                        catch
                        {

                        }
                    }
                }


                // This second identical pass removes anything still left after the first, for
                // example items added back by a remove handler.
                if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null && entCurrentNetworkTopology.EntityCollection.Count > 0)
                {
                    EntityCollection entityCollCopy = new EntityCollection();
                    foreach (Entity entity in entCurrentNetworkTopology.EntityCollection)
                    {
                        entityCollCopy.Add(entity);
                    }
                    foreach (Entity entity in entityCollCopy)
                    {
                        try
                        {
                            entCurrentNetworkTopology.EntityCollection.Remove(entity);
                        }
                        catch
                        {

                        }
                    }
                }

            }
            catch
            {
            }

        }
#endif
        #endregion CLEANUP_FUNCTIONS
#if DIAGNOSTICVIEW_EARLIER
        private void ShowWaitCursor(bool bWait)
        {
            // Cursor changes must run on the UI thread, so calls from other threads are marshalled
            // through Invoke.
            if (m_objDockingMgr.OuterControl.InvokeRequired)
            {
                ShowWaitCursor_CallBack showWaitCursor_CallBack = new ShowWaitCursor_CallBack(ShowWaitCursor);
                m_objDockingMgr.OuterControl.Invoke(showWaitCursor_CallBack, new object[] { bWait });

            }
            else
            {
                if (bWait)
                {
                    // Only a active MDI child whose title contains MESH_WIRELESS is changed.
                    // ActiveMdiChild being null would throw here.
                    if (((Form)m_objIMainFrame).ActiveMdiChild.Text.Contains(MESH_WIRELESS))
                    {
                        ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.WaitCursor;
                        DisplayNetworkStatusMessage();
                    }
                }
                else
                {
                    if (((Form)m_objIMainFrame).ActiveMdiChild.Text.Contains(MESH_WIRELESS))
                    {
                        ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.Default;
                        DisplayNetworkStatusMessage();
                    }
                }

            }

        }
        private bool RetrieveNetworkTopology(WirelessNode node)
        {

            bool bException = false;

            try
            {
                ShowWaitCursor(true);
               
                ClearAllEntitiesOnPlanningEditor();

                // The one-second pause comes after clearing and before the port is opened.
                Thread.Sleep(1000);

                if (m_objCommMgr.OpenPort() == EResult.Success)
                {
                    DiagnosticParsing enumNetraStudio = DiagnosticParsing.diagConfiguration;
                    WirelessPacket packet = new WirelessPacket(node);
                    packet.MessageType = MessageType.NetraStudioMsg;
                    nodeGlobal = node;
                    List<WirelessPacket> lstForReceivedPackets = new List<WirelessPacket>();

                    // The numbers 1200, 800 and 3 are passed through as the comm manager's send
                    // settings. The success test below needs more than two reply packets.
                    EResult eResult = m_objCommMgr.SendPacket(packet, 1200, 800, 3, ref lstForReceivedPackets, enumNetraStudio);


                    if (eResult == EResult.Success && lstForReceivedPackets != null && lstForReceivedPackets.Count > 2)
                    {

                        // Packet 1 carries the network properties. Topology rows start at packet
                        // 2, and packet 0 is not read here.
                        ExtractNetworkProperties(lstForReceivedPackets[1].Payload);


                        dtNetworkTopology.Clear();

                        for (int i = 2; i < lstForReceivedPackets.Count; i++)
                        {
                            // A bad packet is skipped so the remaining rows still load.
                            try
                            {
                                if (lstForReceivedPackets[i] != null && lstForReceivedPackets[i].Payload != null)
                                {
                                    // With a pre-allocated gateway, only the first non-null
                                    // topology payload is used and the loop stops.
                                    if (bIsPreAllocatedGatewaySelected)
                                    {
                                        AddNetworkTopologyResult(lstForReceivedPackets[i].Payload);
                                        break;
                                    }
                                    else
                                    {
                                        if (!AddNetworkTopologyResult(lstForReceivedPackets[i].Payload))
                                        {
                                        }
                                    }
                                }
                            }
                            catch
                            {
                            }
                        }

                        /* Merge serial numbers of devices related to gateway
                       and in dataTable we got RF address and balance of
                       devices */
                        UpdateSerialNumbers();


                        if (!VerifyGatewaySlotNumber())
                        {
                            m_bRetrieveTopologySuccess = false;
                            DisplayMessageToUser(PopupMessages.NETWORK_TOPLGY_WRONG_DATA, DisplayMessageType.ERROR);
                            ToggleZoomButtons(false);
                            return false;
                        }


                        m_bRetrieveTopologySuccess = true;
                        enumCurrentFeature = CurrentFeature.NETWORK_TOPOLOGY;
                        // Heard orphans are appended after verification, so their synthetic slots
                        // of 200 and up never reach VerifyGatewaySlotNumber.
                        AddHeardOrphanDevicesToDatatable();

                        DrawEntitiesForNetworkTopologyCommand();
                        ToggleZoomButtons(true);
                        
                    }
                    else
                    {

                        DisplayMessageToUser(PopupMessages.NETWORK_TOPLGY_RESULTS_FAILED, DisplayMessageType.ERROR);
                        bException = true;
                        m_bRetrieveTopologySuccess = false;
                        ToggleZoomButtons(false);
                        return false;
                    }


                    m_objWirelessPacket = null;

                }
                else
                {
                    DisplayMessageToUser(PopupMessages.PORT_ERROR, DisplayMessageType.ERROR);
                    bException = true;
                    m_bRetrieveTopologySuccess = false;
                    ToggleZoomButtons(false);
                    return false;

                }


            }
            catch
            {
                // bException is set on the handled failure paths, so the user never sees a second
                // generic error popup.
                if (!bException)
                {
                    DisplayMessageToUser(PopupMessages.NETWORK_TOPLGY_RESULTS_FAILED, DisplayMessageType.ERROR);
                }
                return false;
            }
            finally
            {
                // The port is closed on every path, including early returns and exceptions.
                m_objCommMgr.ClosePort();
                if (!bIsPreAllocatedGatewaySelected)
                {
                    if (m_bRetrieveTopologySuccess)
                    {
                    }
                    else
                    {
                        // A failed retrieval resets the form to NOT_SCANNED, but only when the
                        // gateway was not pre-allocated.
                        m_CurrentFormState = CurrentState.NOT_SCANNED;
                    }
                }
                else
                {
                }

            }

            return true;
        }

        private void AddHeardOrphanDevicesToDatatable()
        {
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
            {
                lstOrphanDeviceRSSIInformation = new List<OrphanDeviceRSSIInformation>();

                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    // Column 27 holds a comma-separated list read in triples: serial number, an
                    // unused middle field, then RSSI. Only the first field of each triple is
                    // normalised, with leading zeros trimmed and the serial prefix added, so it
                    // matches the serials in column 1.
                    if (dtNetworkTopology.Rows[i][27] != null && (!dtNetworkTopology.Rows[i][27].ToString().Equals(string.Empty)))
                    {
                        string strReportedDevices = dtNetworkTopology.Rows[i][27].ToString();
                        string[] arrAllHeardReportedDevices = strReportedDevices.Split(',');

                        // Integer division skips a trailing incomplete triple here. The later
                        // length % 3 check rejects the whole row if empty entries left it uneven.
                        for (int j = 0; j < arrAllHeardReportedDevices.Length / 3; j++)
                        {
                            arrAllHeardReportedDevices[3 * j] = DiagnosticsGlobal.strSerialPrepend + arrAllHeardReportedDevices[3 * j].TrimStart('0');
                        }
                        // Empty entries are dropped before the triple check. A blank field shifts
                        // every later triple out of alignment, so the row is then either rejected
                        // by the modulo test or read with the wrong fields.
                        List<string> lstNonEmptyEntries = new List<string>();
                        for (int j = 0; j < arrAllHeardReportedDevices.Length; j++)
                        {
                            if (arrAllHeardReportedDevices[j] != null && !arrAllHeardReportedDevices[j].Equals(string.Empty))
                            {
                                lstNonEmptyEntries.Add(arrAllHeardReportedDevices[j]);
                            }
                        }

                        arrAllHeardReportedDevices = new string[lstNonEmptyEntries.Count];
                        for (int r = 0; r < lstNonEmptyEntries.Count; r++)
                        {
                            arrAllHeardReportedDevices[r] = lstNonEmptyEntries[r];
                        }


                        // A row only adds orphans when its reported list splits cleanly into whole
                        // triples. Otherwise the row is skipped without notice.
                        if (arrAllHeardReportedDevices.Length > 0 && (arrAllHeardReportedDevices.Length % 3 == 0))
                        {
                            for (int j = 0; j < arrAllHeardReportedDevices.Length / 3; j++)
                            {
                                string strUnknownDeviceAddr = arrAllHeardReportedDevices[3 * j];
                                bool bExistInNetwork = false;
                                // A heard device counts as an orphan only when no row in the table
                                // has its serial in column 1.
                                for (int k = 0; k < dtNetworkTopology.Rows.Count; k++)
                                {
                                    if (dtNetworkTopology.Rows[k][1].ToString().Equals(strUnknownDeviceAddr))  
                                    {
                                        bExistInNetwork = true;
                                        break;
                                    }
                                }
                                if (!bExistInNetwork)
                                {
                                    bool bAlreadyExistInOrphanRSSIInfo = false;
                                    // An orphan and network device pair is recorded once,
                                    // whichever side reported it. A matches B and B matches A are
                                    // both treated as duplicates.
                                    for (int r = 0; r < lstOrphanDeviceRSSIInformation.Count; r++)
                                    {
                                        if ((lstOrphanDeviceRSSIInformation[r].strNetworkDeviceSerialNumber.Equals(arrAllHeardReportedDevices[3 * j]) && lstOrphanDeviceRSSIInformation[r].strOrphanDeviceSerialNumber.Equals(dtNetworkTopology.Rows[i][1].ToString()))
                                            ||
                                            (lstOrphanDeviceRSSIInformation[r].strOrphanDeviceSerialNumber.Equals(arrAllHeardReportedDevices[3 * j]) && lstOrphanDeviceRSSIInformation[r].strNetworkDeviceSerialNumber.Equals(dtNetworkTopology.Rows[i][1].ToString())))
                                        {
                                            bAlreadyExistInOrphanRSSIInfo = true;
                                            break;
                                        }
                                    }
                                    if (!bAlreadyExistInOrphanRSSIInfo)
                                    {
                                        OrphanDeviceRSSIInformation objOrphanDeviceRSSIInformation;
                                        objOrphanDeviceRSSIInformation.strOrphanDeviceSerialNumber = arrAllHeardReportedDevices[3 * j];
                                        objOrphanDeviceRSSIInformation.strNetworkDeviceSerialNumber = dtNetworkTopology.Rows[i][1].ToString();
                                        // int.Parse throws on a non-numeric RSSI field. That
                                        // exception is not caught here and ends the whole pass.
                                        objOrphanDeviceRSSIInformation.nRSSI = int.Parse(arrAllHeardReportedDevices[3 * j + 2]);
                                        lstOrphanDeviceRSSIInformation.Add(objOrphanDeviceRSSIInformation);
                                    }
                                }
                            }
                        }
                    }
                }

                // Each orphan serial gets at most one new row, even when several network devices
                // heard it.
                for (int r = 0; r < lstOrphanDeviceRSSIInformation.Count; r++)
                {
                    bool bAlreadyExistInDataTable = false;
                    for (int j = 0; j < dtNetworkTopology.Rows.Count; j++)
                    {
                        if (dtNetworkTopology.Rows[j][1].ToString().Equals(lstOrphanDeviceRSSIInformation[r].strOrphanDeviceSerialNumber))
                        {
                            bAlreadyExistInDataTable = true;
                            break;
                        }
                    }

                    if (!bAlreadyExistInDataTable)
                    {
                        dtNetworkTopology.Rows.Add();
                        // Orphan rows get synthetic slot numbers starting at 200. The counter is a
                        // field and is not reset here, so slots keep rising across calls.
                        // byte.Parse throws once the slot passes 255, which happens after 56
                        // orphans in total, for example 200 + 56 = 256.
                        int nSlotCreatedForOrphanDevices = 200 + nOrphanDevicesAlreadyFound;
                        nOrphanDevicesAlreadyFound++;
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] = byte.Parse(nSlotCreatedForOrphanDevices.ToString());
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] = lstOrphanDeviceRSSIInformation[r].strOrphanDeviceSerialNumber;
                    }
                }


            }
        }

        private void AddUnheardOrphanDevicesToDatatable()
        {
            if (lstOrphanDevicesCompletelyUnheard == null)
            {
                lstOrphanDevicesCompletelyUnheard = new List<string>();

            }
            else
            {
                lstOrphanDevicesCompletelyUnheard.Clear();
            }
            if (lstDownloadedNodes != null)
            {
                for (int i = 0; i < lstDownloadedNodes.Count; i++)
                {
                    // Only downloaded node lists for the currently connected network ID are
                    // compared.
                    if (lstDownloadedNodes[i].NetworkID.Equals(objCommonProperties.strNetworkID))
                    {
                        // NodesList is split on both ';' and ':' and read as pairs, with the
                        // serial at each even index. A trailing unpaired field is ignored.
                        string[] strNodesInfo = lstDownloadedNodes[i].NodesList.Split(';', ':');

                        for (int k = 0; k < strNodesInfo.Length / 2; k++)
                        {
                            strNodesInfo[2 * k] = strNodesInfo[2 * k].TrimStart('0');

                            bool bAlreadyExistInDataTable = false;
                            for (int j = 0; j < dtNetworkTopology.Rows.Count; j++)
                            {
                                // Both sides have leading zeros trimmed before comparing, so a
                                // padded and an unpadded serial match.
                                if (dtNetworkTopology.Rows[j][1].ToString().TrimStart('0').Equals(strNodesInfo[2 * k]))
                                {
                                    bAlreadyExistInDataTable = true;
                                    break;
                                }
                            }

                            if (!bAlreadyExistInDataTable)
                            {
                                for (int j = 0; j < lstOrphanDevicesCompletelyUnheard.Count; j++)
                                {
                                    // This duplicate check compares the bare serial against list
                                    // entries that were stored with the prefix added. It only
                                    // finds a match when the prefix is empty.
                                    if (lstOrphanDevicesCompletelyUnheard[j].Equals(strNodesInfo[2 * k]))
                                    {
                                        bAlreadyExistInDataTable = true;
                                        break;
                                    }
                                }
                            }

                            if (!bAlreadyExistInDataTable)
                            {
                                lstOrphanDevicesCompletelyUnheard.Add(DiagnosticsGlobal.strSerialPrepend + strNodesInfo[2 * k]);
                            }
                        }
                    }
                }
            }
        }




        /// <summary>
        /// This event is triggered when
        /// Diagnostic has its own packet
        /// and wants to share it with slot plugin
        /// </summary>
        void m_objLiveEventsManager_LiveEventsReferenceDataUpdated(object sender, LiveEventsPacketEventArgs e)
        {
            // The properties form is created lazily and used only to marshal this event onto the
            // UI thread.
            if (propForm == null)
                propForm = new PropertiesForm();

            if (propForm.InvokeRequired)
            {
                LiveEventsReferenceDataUpdatedDelagate liveEventsReferenceDataUpdatedDelagate = new LiveEventsReferenceDataUpdatedDelagate(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);
                propForm.Invoke(liveEventsReferenceDataUpdatedDelagate, new object[] { sender, e });


                // After the marshalled call completes, this thread stops so the update is not
                // applied twice.
                return;

            }


            m_lstDeviceExtraProperties = e.lstDeviceExtraProperties;
            List<DataRow> lstUpdatedRow = e.lstUpdatedRow;
            WirelessPacket objWirelessPacket = e.Packet;

            /* Check if Live Events Form is already 
       * created
       */
            AddLiveEventsTrackerForm();


            /* Update Screen based on New State
               of Device.
            */
            UpdateScreenBasedOnDeviceState(objWirelessPacket, lstUpdatedRow);
        }

        private void DrawConnectionLines(Entity newEntity, DataRow row)
        {
            if (newEntity != null)
            {
                // Column 1 holds the device serial, and columns 4 and 7 hold further linked
                // serials. Their RSSI values are in columns 6, 9 and 12. The third link exists
                // only on CLASSA networks.
                Entity entity1 = lstNetworkTopologyEntities.Find(ei =>
                    ei.SerialNumber.TrimStart('0').Equals(row[1].ToString().TrimStart('0')));

                if (null != entity1)
                {
                    // An empty RSSI falls back to strHealthyRSSI. byte.Parse throws when the RSSI
                    // cell is above 255, so no line is drawn for that link.
                    DrawConnectionLine(newEntity, entity1,
                        byte.Parse(row[6].ToString() == string.Empty ? strHealthyRSSI : row[6].ToString()),
                        ConnectionLineType.SOLID,
                        string.Empty);
                }

                Entity entity2 = lstNetworkTopologyEntities.Find(ej =>
                    ej.SerialNumber.TrimStart('0').Equals(row[4].ToString().TrimStart('0')));
                if (null != entity2)
                {
                    DrawConnectionLine(newEntity, entity2,
                      byte.Parse(row[9].ToString() == string.Empty ? strHealthyRSSI : row[9].ToString()),
                        ConnectionLineType.SOLID,
                        string.Empty);
                }

                if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                {
                    Entity entity3 = lstNetworkTopologyEntities.Find(ek =>
                        ek.SerialNumber.TrimStart('0').Equals(row[7].ToString().TrimStart('0')));
                    if (null != entity3)
                    {
                        DrawConnectionLine(newEntity, entity3,
                            byte.Parse(row[12].ToString() == string.Empty ? strHealthyRSSI : row[12].ToString()),
                            ConnectionLineType.SOLID,
                            string.Empty);
                    }
                }
            }
        }

        private void RemoveConnectionLines(Entity currentEntity, DataRow row)
        {
            if (currentEntity != null)
            {
                Entity entity1 = lstNetworkTopologyEntities.Find(el =>
                    el.SerialNumber.TrimStart('0').Equals(row[1].ToString().TrimStart('0')));

                if (null != entity1)
                {
                    // An empty RSSI falls back to strHealthyRSSI so removal can still find and
                    // drop the line.
                    string strParentRSSI1 = row[6].ToString();
                    RemoveConnectionLine(currentEntity, entity1,
                        byte.Parse(strParentRSSI1 == string.Empty ? strHealthyRSSI : strParentRSSI1),
                        true);
                }

                Entity entity2 = lstNetworkTopologyEntities.Find(em =>
                    em.SerialNumber.TrimStart('0').Equals(row[4].ToString().TrimStart('0')));
                if (null != entity2)
                {
                    string strParentRSSI2 = row[9].ToString();
                    RemoveConnectionLine(currentEntity, entity2,
                        byte.Parse(strParentRSSI2 == string.Empty ? strHealthyRSSI : strParentRSSI2),
                        true);
                }

                if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                {
                    Entity entity3 = lstNetworkTopologyEntities.Find(en =>
                        en.SerialNumber.TrimStart('0').Equals(row[7].ToString().TrimStart('0')));
                    if (null != entity3)
                    {
                        string strParentRSSI3 = row[12].ToString();
                        RemoveConnectionLine(currentEntity, entity3,
                            byte.Parse(strParentRSSI3 == string.Empty ? strHealthyRSSI : strParentRSSI3),
                            true);
                    }
                }
            }
        }

        /// <summary>
        /// This function will build the event message
        /// for the packet and show it in the
        /// live events form.
        /// </summary>
        /// <param name="packet"></param>
        /// <param name="lstDataRow"></param>
        void UpdateScreenBasedOnDeviceState(WirelessPacket packet, List<DataRow> lstDataRow)
        {
            
               string strEventMessage = GetEventMessage(packet.Payload, lstDataRow);
               // Blank or whitespace-only messages are not shown.
               if (strEventMessage != null && strEventMessage.Trim() != string.Empty)
               {
                   UpdateLiveEventsForm(strEventMessage);
               }
        }


        public void UpdateLiveEventsForm(string sText)
        {
            // liveEventsTrackerForm must already exist, since the caller creates it first through
            // AddLiveEventsTrackerForm.
            if (liveEventsTrackerForm.InvokeRequired)
            {
                UpdateLiveEventsForm_CallBack call = new UpdateLiveEventsForm_CallBack(UpdateLiveEventsForm);
                liveEventsTrackerForm.Invoke(call, new object[] { sText });
            }
            else
            {
                // The newest event is put at the top. The text grows with each event and is never
                // trimmed here.
                liveEventsTrackerForm.LiveEventsText = sText + Environment.NewLine + liveEventsTrackerForm.LiveEventsText;
            }
        }
#endif

    }
}
