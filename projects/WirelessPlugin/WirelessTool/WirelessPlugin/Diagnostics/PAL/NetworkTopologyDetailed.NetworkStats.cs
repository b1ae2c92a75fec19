/*
 * Handles the click that fetches network statistics from the gateway selected on the communicator
 * and shows them in the statistics grid and header. The handler refreshes the node state and
 * rejects a missing, factory-default or non-Normal gateway. It then lets the request through
 * either on a recent lock record or on the password check, and sends one neighbour discovery stats
 * request. It branches on the return code to fill the grid or show a wait message, and the finally
 * block restores the scan flag, scan events, cursor and button whatever happened.
 * giveNumberOfDeviceAndTimeCalculations supplies the wait text for the "not gathered yet" case and
 * the fallback busy case.
 */
using System;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    public partial class NetworkTopologyDetailed : ToolFramework.CustomWindow, INavigationManager
    {
        private void btnNetworkStats_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag stays true for the whole operation and is set back to false in the
                // finally block, so every early return and every exception still clears it.
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = true; 
                // The button is disabled to block a second click while the request runs, and the
                // finally block enables it again.
                btnNetworkStats.Enabled = false;
                if (objWirelessNodeSelectedOnCommunicator != null)
                {
                    // The state is read again from the scan form before the checks, so a state
                    // cached on the node object is not trusted.
                    objWirelessNodeSelectedOnCommunicator.State = WirelessPlugin.objScanForm.getCurrentNodeState(objWirelessNodeSelectedOnCommunicator.SerialNo);

                    // Factory default is tested first so it gets its own message, because the next
                    // check would also reject it as a non-Normal state.
                    if (objWirelessNodeSelectedOnCommunicator.State == NodeState.FactoryDefault)
                    {
                        MessageBox.Show(strFactoryDefaultGatewaySelected, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }

                    //RescueMode 
                    if (objWirelessNodeSelectedOnCommunicator.State != NodeState.Normal)
                    {
                        MessageBox.Show(strRescueMode, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else
                {
                    // With no gateway selected nothing is sent, and the finally block still resets
                    // the flag, cursor and button.
                    MessageBox.Show(strNoGatewaySelected, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                    //Locking
                #region
                Common.LockingTracker currentTracker = Common.LockUnLockCommonTracker.Instance.lstLockingTracker.FindLast((lt) => lt.strSerialNumber.Equals( WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo));

                // The node looked up by serial number goes with the tracker into
                // LockingTracker_WithinInterval. FindLast picks the newest tracker for that serial
                // when the list holds duplicates.
                WirelessNode currentNode = WirelessPlugin.objScanForm.giveWirelessNode(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo);//get the wireless node for last saved serialnumber id
                
                
                // A tracker that exists, has a status other than NOT_SET and is still within its
                // interval lets the request through without a password prompt. Otherwise the else
                // branch asks ScanForm.objPasswordManagement.AllowAccess.
                if ((currentTracker != null) && (currentTracker.enumLockStatus != Common.LockStatus.NOT_SET) &&(Common.LockUnLockCommonTracker.Instance.LockingTracker_WithinInterval(currentTracker, currentNode))) //searches the tracker in list
                #endregion
                {
                    // handle events
                    this.Cursor = Cursors.WaitCursor;
                    // Scan events are switched off during the request, and the finally block
                    // switches them on again only while a gateway is still selected.
                    mHandler.switchScanEvent(false);
                    this.Cursor = Cursors.WaitCursor;
                    // Both objects are created lazily and kept across clicks. nStatData is passed
                    // by ref, so the retrieval call may replace the instance held in the field.
                    if (udtManager == null)
                    {
                        udtManager = new NetworkStatsManager();
                    }
                    if (nStatData == null)
                    {
                        nStatData = new NetworkStatisticsData();
                    }
                    if (this.objWirelessNodeSelectedOnCommunicator.SerialNo.Equals(string.Empty))
                    {
                        MessageBox.Show(strNoGatewaySelected, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }

                    // The request has an empty payload and is addressed by the selected gateway's
                    // serial number. The third argument to the retrieval call is passed as 1 in
                    // both branches.
                    WirelessPacket pkt = new WirelessPacket();
                    pkt.NodeType = NodeType.Gateway;
                    pkt.Payload = new Byte[0];
                    pkt.MessageType = MessageType.NeighbourDiscoveryStatsRequest;
                    pkt.SerialNo = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo;

                    // The value starts at 0 and is only meaningful after a -3 result, where -1
                    // means no message is shown.
                    int iNumberOfMinutes = 0;
                    // Return codes: 0 means data was received, -1 means error, -2 means statistics
                    // are not gathered yet, and -3 means the gateway is busy. The detail for -3
                    // comes back in iNumberOfMinutes.
                    int iRetVal = WirelessPlugin.objScanForm.RetrieveNetworkStatsticsBG(ref nStatData, pkt, 1, ref iNumberOfMinutes);

                    if (iRetVal == 0)
                    {
                        iRetVal = -1;
                        // The fill result replaces the retrieval code, so the later -1 check
                        // reports a grid-fill error even though retrieval itself succeeded.
                        iRetVal = fillNetworkStatisticsDataGridAttributes(nStatData);

                        //Added gateway data information for report + Grid population
                        this.gatewayData.DeviceType = "Gateway"; 
                        // The gateway details are copied from the selected node, with a fixed
                        // device type and a fixed slot number string.
                        this.gatewayData.SlotNo = "50";
                        this.gatewayData.SerialNo = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo;
                        this.gatewayData.MeshId = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strMeshID;
                        this.gatewayData.SLCAddress = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.iSLCAddress.ToString();
                        this.gatewayData.SoftwareVersion = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion; 
                        ////GatewayData is added in the report header
                        nStatData.deviceType = this.gatewayData.DeviceType;
                        // These values are copied into nStatData so they go with the statistics
                        // object that is stored in udtStatsData below.
                        nStatData.slotNo = this.gatewayData.SlotNo;
                        nStatData.serialNo = this.gatewayData.SerialNo;
                        nStatData.meshId = this.gatewayData.MeshId;
                        nStatData.slcAddress = this.gatewayData.SLCAddress;
                        nStatData.sofwareVersion = this.gatewayData.SoftwareVersion;

                        // The display name reuses the SLC address string, so an SLC address of 5
                        // shows as "5".
                        this.gatewayData.DisplayName = this.gatewayData.SLCAddress;
                        this.gatewayData.CollectionTime = nStatData.statsDateTime;

                        // The populated gateway data is passed to the statistics control before
                        // the grid rows are set.
                        networkStatHolder.nwStatsControl1.GatewayData = this.gatewayData;

                        // Grid rows are set whether or not the fill succeeded.
                        setGridRows();

                        if (iRetVal == -1)
                        {
                            MessageBox.Show(strError, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            // Save and export are enabled only when the fill succeeded, and the
                            // label shows the collection time from the returned data.
                            btnSaveStatsData.Enabled = true;
                            btnExport.Enabled = true;
                            lblStatsTime.Visible = true;
                            lblStatsTime.Dock = DockStyle.Bottom;
                            lblStatsTime.Text = "Network statistics collection time : " + getDateTimeValidated(nStatData.statsDateTime);

                            //we need only one `statistics at a time
                            // so we have to remove all the previously fetched statistics
                            // and then add the new ones
                            if (udtStatsData.lstStatsData.Count > 0)
                            {
                                // remove all old statistics
                                udtStatsData.lstStatsData.RemoveRange(0, udtStatsData.lstStatsData.Count);
                            }
                            // add new statistics
                            udtStatsData.lstStatsData.Add(nStatData);
                        }
                    }
                    else if (iRetVal == -1)
                    {
                        MessageBox.Show(strError, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (iRetVal == -2)
                    {
                        // For -2 the gateway has no statistics yet, so the message gives an
                        // estimated wait based on the device count.
                        MessageBox.Show(giveNumberOfDeviceAndTimeCalculations(), ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if (iRetVal == -3)
                    {
                        // An iNumberOfMinutes of -1 means no message is shown for a busy gateway.
                        if (iNumberOfMinutes != -1)
                        {
                            // For -3 the message depends on the gateway's sync state, and each
                            // known state has its own fixed wait time. Any other state falls back
                            // to the device-count wait message.
                            switch (objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes.M2MSyncState)
                            {
                                case M2MSyncStateMode.Mesh_ReStructuring:
                                    MessageBox.Show("Gateway is in the process of Mesh restructuring and this process typically takes 30 minutes, please retrieve after 30 minutes.", ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    break;
                                case M2MSyncStateMode.Scanning_ForNeighbouringWirelessN_w:
                                    MessageBox.Show("Gateway is in the process of scanning for neighboring wireless networks and this process typically takes 25 minutes to complete, please retry after 25 minutes", ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    break;
                                case M2MSyncStateMode.Master_SlaveRole_Scanning:
                                    MessageBox.Show("Gateway is in the process of Master & slave  scanning for network time sync, this process typically takes 16 minutes, please retry after 16 minutes", ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    break;
                                case M2MSyncStateMode.Scanning_BackOff:
                                    MessageBox.Show("Gateway is in the process of back off during scanning after finding other n/w with greater mesh ID, this process typically takes 8 minutes, please retry after 8 minutes.", ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    break; 
                                default:
                                    MessageBox.Show(giveNumberOfDeviceAndTimeCalculations(), ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    break;
                            }
                        }
                    }

                }
                else
                {
                    ////Added for password Management
                   
                    if (ScanForm.objPasswordManagement.AllowAccess(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator))
                    {

                        // handle events
                        this.Cursor = Cursors.WaitCursor;
                        // This branch runs only when AllowAccess returns true, and it repeats the
                        // steps of the branch above. When access is refused nothing is sent, and
                        // only the finally block runs.
                        mHandler.switchScanEvent(false);
                        this.Cursor = Cursors.WaitCursor;
                        if (udtManager == null)
                        {
                            udtManager = new NetworkStatsManager();
                        }
                        if (nStatData == null)
                        {
                            nStatData = new NetworkStatisticsData();
                        }
                        if (this.objWirelessNodeSelectedOnCommunicator.SerialNo.Equals(string.Empty))
                        {
                            MessageBox.Show(strNoGatewaySelected, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                        WirelessPacket pkt = new WirelessPacket();
                        pkt.NodeType = NodeType.Gateway;
                        pkt.Payload = new Byte[0];
                        pkt.MessageType = MessageType.NeighbourDiscoveryStatsRequest;
                        pkt.SerialNo = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo;

                        int iNumberOfMinutes = 0;
                        int iRetVal = WirelessPlugin.objScanForm.RetrieveNetworkStatsticsBG(ref nStatData, pkt, 1, ref iNumberOfMinutes);

                        if (iRetVal == 0)
                        {
                            iRetVal = -1;
                            iRetVal = fillNetworkStatisticsDataGridAttributes(nStatData);


                            //Added gateway data information for report + Grid population
                            if (this.gatewayData != null)
                            {
                                // Unlike the branch above, gatewayData is checked for null here
                                // before the gateway details are filled in.
                                this.gatewayData.DeviceType = "Gateway";
                                this.gatewayData.SlotNo = "50";
                                this.gatewayData.SerialNo = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo;
                                this.gatewayData.MeshId = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strMeshID;
                                this.gatewayData.SLCAddress = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.iSLCAddress.ToString();
                                this.gatewayData.SoftwareVersion = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion;
                                
                                ////GatewayData is added in the report header
                                nStatData.deviceType = this.gatewayData.DeviceType;
                                nStatData.slotNo = this.gatewayData.SlotNo;
                                nStatData.serialNo = this.gatewayData.SerialNo;
                                nStatData.meshId = this.gatewayData.MeshId;
                                nStatData.slcAddress = this.gatewayData.SLCAddress;
                                nStatData.sofwareVersion = this.gatewayData.SoftwareVersion;

                                this.gatewayData.DisplayName = this.gatewayData.SLCAddress;
                                this.gatewayData.CollectionTime = nStatData.statsDateTime;

                                networkStatHolder.nwStatsControl1.GatewayData = this.gatewayData;
                            }
                            else
                            {
                                // When gatewayData is null the error is shown, but execution goes
                                // on to setGridRows and to the fill-result check below.
                                MessageBox.Show(strError, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }

                            setGridRows();

                            if (iRetVal == -1)
                            {
                                MessageBox.Show(strError, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                            else
                            {
                                btnSaveStatsData.Enabled = true;
                                btnExport.Enabled = true;
                                lblStatsTime.Visible = true;
                                lblStatsTime.Dock = DockStyle.Bottom;
                                lblStatsTime.Text = "Network statistics collection time : " + getDateTimeValidated(nStatData.statsDateTime);

                                //we need only one `statistics at a time
                                // so we have to remove all the previously fetched statistics
                                // and then add the new ones
                                if (udtStatsData.lstStatsData.Count > 0)
                                {
                                    // remove all old statistics
                                    udtStatsData.lstStatsData.RemoveRange(0, udtStatsData.lstStatsData.Count);
                                }
                                // add new statistics
                                udtStatsData.lstStatsData.Add(nStatData);
                            }
                        }
                        else if (iRetVal == -1)
                        {
                            MessageBox.Show(strError, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else if (iRetVal == -2)
                        {
                            MessageBox.Show(giveNumberOfDeviceAndTimeCalculations(), ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }

                        else if (iRetVal == -3)
                        {
                            // In this path the busy message builds the number of minutes into the text
                            // instead of using the sync state.
                            if (iNumberOfMinutes != -1)
                            {
                                // The minutes value is placed into the text twice. With
                                // iNumberOfMinutes = 8 the text is strStatsMessage_First + "8" +
                                // strStatsMessage_Second + "8" + strStatsMessage_Third.
                                MessageBox.Show(strStatsMessage_First + iNumberOfMinutes.ToString() + strStatsMessage_Second + iNumberOfMinutes.ToString() + strStatsMessage_Third, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Every exception is swallowed here without a message, and the finally block still
                // runs after this return, so the UI state is restored.
                return;
            }
            finally
            {
                // When the USB device was removed, the collection time label and this form's
                // selection are cleared.
                if (WirelessPlugin.objScanForm.bIfUSBRemoved)
                {
                    lblStatsTime.Text = string.Empty;
                    this.objWirelessNodeSelectedOnCommunicator = null; 
                }

                // Scan events are switched on again only if a gateway is still selected. The check
                // reads the selection through WirelessPlugin.objNetworkTopologyDetailed rather
                // than through this.
                if (WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null)
                    mHandler.switchScanEvent(true);
                this.Cursor = Cursors.Default;
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = false; 
                btnNetworkStats.Enabled = true;
            }           
        }

        /// <summary>
        /// Function to give the number of wireless device in the network and the time required for the gateway to gather statistics 
        /// </summary>
        /// <returns></returns>
        private string giveNumberOfDeviceAndTimeCalculations()
        {
            // Any exception, such as no selected node when the device count is read, falls to the
            // catch, which returns strNoStatsData alone.
            try
            {
                // Builds the "not ready yet" message from the gateway's device count. Wait per
                // band: 0 devices = 1 minute, 1-10 = 2, 11-20 = 3, 21-30 = 4, 31-50 = 5. Example:
                // 25 devices gives "4 minutes.".
                int iNumberOfDevices = 0;
                string minutes_unit = string.Empty;
                // This starting text is kept only when the count falls outside every band below,
                // for example 51 or more devices. It has no trailing period, unlike the text set
                // for 0 devices.
                minutes_unit = "1 minute";

                // A gateway without gateOnlyAttributes is treated as having 0 devices, so the
                // result uses the 1 minute text.
                if (WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes != null)
                {
                    iNumberOfDevices = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes.iNumberOfDevices;    
                }
                else
                {
                    iNumberOfDevices = 0;    
                }
                if(iNumberOfDevices > 0 && iNumberOfDevices < 11)
                {
                    minutes_unit = "2 minutes.";
                }
                else if (iNumberOfDevices >= 11 && iNumberOfDevices < 21)
                {
                    minutes_unit = "3 minutes.";
                }
                else if (iNumberOfDevices >= 21 && iNumberOfDevices < 31)
                {
                    minutes_unit = "4 minutes.";
                }
                else if (iNumberOfDevices >= 31 && iNumberOfDevices < 41)
                {
                    // The bands 31-40 and 41-50 both give the same 5 minute text.
                    minutes_unit = "5 minutes.";
                }
                else if (iNumberOfDevices >= 41 && iNumberOfDevices < 51)
                {
                    minutes_unit = "5 minutes.";
                }
                else if (iNumberOfDevices == 0)
                {
                    minutes_unit = "1 minute.";
                }

                // The same wait text appears twice in the result. For example, 12 devices gives
                // strNoStatsData + "3 minutes. Please retry statistics retrieval after 3 minutes."
                minutes_unit = strNoStatsData + minutes_unit + " Please retry statistics retrieval after " + minutes_unit;

                return minutes_unit; 
            }
            catch
            {
                return strNoStatsData;
            }
        }
    }
}
