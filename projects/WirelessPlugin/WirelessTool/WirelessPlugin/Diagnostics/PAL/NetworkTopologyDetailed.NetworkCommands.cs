/*
 * Sends maintenance commands to the gateway node selected on the communicator and refits the
 * topology screen layout. Two dialog-driven methods toggle max-gateway and mesh-to-mesh trouble
 * reporting. Each one sends a one-byte MAINTENANCE packet through a private helper that pauses
 * scan events and judges success from the second reply packet. It then mirrors the new state into
 * the advanced-functions window and a per-serial tracker. Collapse and traffic changes send
 * two-byte MAINTENANCE_MODE packets through the scan form. They raise the scan form's
 * bIsScanIsOffByOpearation flag for the whole operation and clear it in finally. ReadjustScreen
 * drives the visibility, size and position passes, then refreshes the saved-topology button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Threading;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.WirelessComm;
//using PALEventlib;
//using Honeywell.WirelessTool.DiagnosticView.Helper_DIGs;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.Forms;
using Honeywell.WirelessTool.WirelessPlugin.Common;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    public partial class NetworkTopologyDetailed : ToolFramework.CustomWindow, INavigationManager
    {
        /// <summary>
        /// Shows the confirmation window modally, then acts on the choice it records. ENABLE_NOW or
        /// DISABLE_NOW sends the matching command to objWirelessNodeSelectedOnCommunicator. Any
        /// other value leaves the device and all state untouched. On success the user is told, the
        /// advanced-functions window is updated when it exists, and the tracker records the new
        /// state. On failure an error popup is shown. Exceptions anywhere in the method are
        /// discarded.
        /// </summary>
        public void SetMaxGatewayTroubles(bool bCurrentlyEnabled)
        {
            try
            {
                ReportMaxGatewayTroublesEnable_Confirmation win = new ReportMaxGatewayTroublesEnable_Confirmation(bCurrentlyEnabled);
                // ShowDialog blocks until the window closes, so the enum read below already holds
                // the user's final choice.
                win.ShowDialog();
                    
                if (win.enumReportMaxGateway_StatusChangedFromWindow == ReportMaxGateway_StatusChangedFromWindow.ENABLE_NOW)
                {
                    // The helper restores the cursor and scan events in its own finally before
                    // returning, so the message box below appears with the normal cursor.
                    if (sendMaxGatewayCommand(true, objWirelessNodeSelectedOnCommunicator))
                    {
                        MessageBox.Show("Reporting Max Gateway Trouble has been successfully enabled.", "SWIFT Tools",
                             MessageBoxButtons.OK, MessageBoxIcon.Information);

                       // objAdvancedFunctions can be null, for example when that window has not
                       // been created. The guard skips only the window update; the tracker below
                       // is still written.
                       if (WirelessPlugin.objAdvancedFunctions != null)
                        {
                        WirelessPlugin.objAdvancedFunctions.ChangeMaxGatewayTroubleStatus(true);
                        }
                        // The tracker entry is keyed by the serial number of the same node the
                        // command was sent to. Its second argument records the enabled state.
                        MaxGatewayEnableDisableStatusTracker_Add(objWirelessNodeSelectedOnCommunicator.SerialNo, true);
                    }
                    else
                    {
                        // A false result covers a rejected reply, too few replies and any
                        // exception inside the helper, because the helper returns false instead of
                        // throwing.
                        DiagnosticView.DiagnosticPlugin.DisplayMessageToUser____MOVED(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.MAX_GATEWAY_TROUBLE_REPORTING_ENABLE_FAILED,
                            DiagnosticView.DiagnosticPlugin.DisplayMessageType____MOVED.ERROR);
                    }
                }
                else if (win.enumReportMaxGateway_StatusChangedFromWindow == ReportMaxGateway_StatusChangedFromWindow.DISABLE_NOW)
                {
                    // Same exchange as the enable branch, with false selecting the disable payload
                    // byte in the helper.
                    if (sendMaxGatewayCommand(false, objWirelessNodeSelectedOnCommunicator))
                    {
                        MessageBox.Show("Reporting Max Gateway Trouble has been successfully disabled.", "SWIFT Tools",
                             MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (WirelessPlugin.objAdvancedFunctions != null)
                        {
                            WirelessPlugin.objAdvancedFunctions.ChangeMaxGatewayTroubleStatus(false);
                        }

                        // Records the disabled state so later checks against the tracker see the
                        // change made here.
                        MaxGatewayEnableDisableStatusTracker_Add(objWirelessNodeSelectedOnCommunicator.SerialNo, false);
                    }
                    else
                    {
                        DiagnosticView.DiagnosticPlugin.DisplayMessageToUser____MOVED(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.MAX_GATEWAY_TROUBLE_REPORTING_DISABLE_FAILED,
                            DiagnosticView.DiagnosticPlugin.DisplayMessageType____MOVED.ERROR);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Same dialog, send, notify and track sequence as SetMaxGatewayTroubles. Here it uses the
        /// mesh-to-mesh window, its own enum, ChangeMeshToMeshTroubleStatus and the mesh-to-mesh
        /// tracker.
        /// </summary>
        public void SetMeshToMeshTroubles(bool bCurrentlyEnabled)
        {
            try
            {
                MeshToMeshSyncEnable_Confirmation win = new MeshToMeshSyncEnable_Confirmation(bCurrentlyEnabled);
                win.ShowDialog();

                // Only ENABLE_NOW and DISABLE_NOW lead to a send; any other value recorded by the
                // window ends the method with no effect.
                if (win.enumReportMeshtoMesh_StatusChangedFromWindow == MeshToMeshSync_StatusChangedFromWindow.ENABLE_NOW)
                {
                    if (sendMeshToMeshCommand(true, objWirelessNodeSelectedOnCommunicator))
                    {
                        MessageBox.Show("Mesh to Mesh Sync troubles has been successfully enabled.", "SWIFT Tools",
                             MessageBoxButtons.OK, MessageBoxIcon.Information);

                        if (WirelessPlugin.objAdvancedFunctions != null)
                        {
                            WirelessPlugin.objAdvancedFunctions.ChangeMeshToMeshTroubleStatus(true);
                        }

                        // Mesh-to-mesh state goes into a tracker separate from the max-gateway
                        // one, keyed the same way by serial number.
                        MeshtoMeshEnableDisableStatusTracker_Add(objWirelessNodeSelectedOnCommunicator.SerialNo, true);
                    }
                    else
                    {
                        DiagnosticView.DiagnosticPlugin.DisplayMessageToUser____MOVED(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.MESH_TO_MESH_TROUBLE_REPORTING_ENABLE_FAILED,
                            DiagnosticView.DiagnosticPlugin.DisplayMessageType____MOVED.ERROR);
                    }
                }
                else if (win.enumReportMeshtoMesh_StatusChangedFromWindow == MeshToMeshSync_StatusChangedFromWindow.DISABLE_NOW)
                {
                    if (sendMeshToMeshCommand(false, objWirelessNodeSelectedOnCommunicator))
                    {
                        MessageBox.Show("Mesh to Mesh Sync troubles has been successfully disabled.", "SWIFT Tools",
                             MessageBoxButtons.OK, MessageBoxIcon.Information);
                        if (WirelessPlugin.objAdvancedFunctions != null)
                        {
                            WirelessPlugin.objAdvancedFunctions.ChangeMeshToMeshTroubleStatus(false);
                        }

                        MeshtoMeshEnableDisableStatusTracker_Add(objWirelessNodeSelectedOnCommunicator.SerialNo, false);
                    }
                    else
                    {
                        DiagnosticView.DiagnosticPlugin.DisplayMessageToUser____MOVED(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.MESH_TO_MESH_TROUBLE_REPORTING_DISABLE_FAILED,
                            DiagnosticView.DiagnosticPlugin.DisplayMessageType____MOVED.ERROR);
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Builds a one-byte MAINTENANCE packet for wNode, with 1 to enable and 2 to disable, and
        /// sends it with scan events paused. It returns true only when the send succeeds and the
        /// second reply packet's first payload byte is non-zero. Every other outcome, including
        /// exceptions, yields false.
        /// </summary>
        private bool sendWeakLinkCommand(bool bIsEnable, WirelessNode wNode)
        {
            try
            {
                WirelessPacket Packet = new WirelessPacket(wNode);
                Packet.MessageType = MessageType.MAINTENANCE;
                Packet.Payload = new Byte[1];
                if (bIsEnable)
                {
                    Packet.Payload[0] = Convert.ToByte(1);
                }
                else
                {
                    Packet.Payload[0] = Convert.ToByte(2);
                }
                // From here until finally, the wait cursor shows and scan events stay off. The
                // finally block turns both back on whether the method returns normally or through
                // the catch.
                this.Cursor = Cursors.WaitCursor;
                this.mHandler.switchScanEvent(false);
                List<WirelessPacket> packetList = new List<WirelessPacket>();
                // SendPacket fills packetList with the replies, parsed with the
                // MAINTENANCE_ENABLE_AND_DISABLE scheme. The numeric arguments are passed through
                // unchanged and each helper uses the same values.
                EResult eResult = m_objCommMgrLocal.SendPacket(Packet, 700, 80, 3, out packetList, DiagnosticParsing.MAINTENANCE_ENABLE_AND_DISABLE);
                // Count > 1 already implies Count > 0, so at least two replies are required. With
                // one reply the result is false even if the send succeeded.
                if (eResult == EResult.SUCCESS && packetList != null && packetList.Count > 0 && packetList.Count > 1)
                {
                    // Only the reply at index 1 is examined. For example, a first byte of 0 gives
                    // false and a first byte of 5 gives true. An empty payload there throws, and
                    // the catch turns that into false.
                    if (packetList[1].Payload[0] == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                // Callers cannot tell an exception apart from a rejected reply; both come back as
                // false.
                return false;
            }
            finally
            {
                this.mHandler.switchScanEvent(true);
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Same exchange as sendWeakLinkCommand, with payload byte 3 for enable and 4 for disable.
        /// It uses the same reply check: at least two replies, and the second one's first byte must
        /// be non-zero.
        /// </summary>
        private bool sendMaxGatewayCommand(bool bIsEnable, WirelessNode wNode)
        {
            try
            {
                WirelessPacket Packet = new WirelessPacket(wNode);
                Packet.MessageType = MessageType.MAINTENANCE;
                Packet.Payload = new Byte[1];
                if (bIsEnable)
                {
                    Packet.Payload[0] = Convert.ToByte(3);
                }
                else
                {
                    Packet.Payload[0] = Convert.ToByte(4);
                }
                this.Cursor = Cursors.WaitCursor;
                this.mHandler.switchScanEvent(false);
                List<WirelessPacket> packetList = new List<WirelessPacket>();
                EResult eResult = m_objCommMgrLocal.SendPacket(Packet, 700, 80, 3, out packetList, DiagnosticParsing.MAINTENANCE_ENABLE_AND_DISABLE);
                if (eResult == EResult.SUCCESS && packetList != null && packetList.Count > 0 && packetList.Count > 1)
                {
                    if (packetList[1].Payload[0] == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                this.mHandler.switchScanEvent(true);
                this.Cursor = Cursors.Default;
            }
        }
        /// <summary>
        /// Same exchange and reply check as the other send helpers, with payload byte 3 for enable
        /// and 4 for disable.
        /// </summary>
        private bool sendMeshToMeshCommand(bool bIsEnable, WirelessNode wNode)
        {
            try
            {
                WirelessPacket Packet = new WirelessPacket(wNode);
                Packet.MessageType = MessageType.MAINTENANCE;
                Packet.Payload = new Byte[1];
                if (bIsEnable)
                {
                    Packet.Payload[0] = Convert.ToByte(3);
                }
                else
                {
                    Packet.Payload[0] = Convert.ToByte(4);
                }
                this.Cursor = Cursors.WaitCursor;
                this.mHandler.switchScanEvent(false);
                List<WirelessPacket> packetList = new List<WirelessPacket>();
                EResult eResult = m_objCommMgrLocal.SendPacket(Packet, 700, 80, 3, out packetList, DiagnosticParsing.MAINTENANCE_ENABLE_AND_DISABLE);
                if (eResult == EResult.SUCCESS && packetList != null && packetList.Count > 0 && packetList.Count > 1)
                {
                    if (packetList[1].Payload[0] == 0)
                    {
                        return false;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch
            {
                return false;
            }
            finally
            {
                this.mHandler.switchScanEvent(true);
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Collapses the network through the selected node after the user confirms. It needs either
        /// a recent lock on that node's serial, still within the tracker's interval, or a
        /// successful password check. The packet sent is MAINTENANCE_MODE [2, 0]. After a
        /// successful send it asks the diagnostic plugin to silence or collapse, waits, and re-runs
        /// the mesh view. Whatever happens, finally re-enables the scan command, resets the cursor
        /// and clears the scan-off flag.
        /// </summary>
        public void CollapseNetwork()
        {
            try
            {
                // The flag is raised before the confirmation dialog and cleared only in finally,
                // so it also covers a cancelled dialog and a failed password check.
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = true;
                Collapsing_Confirmation_New objCollapsing_Confirmation_New = new Collapsing_Confirmation_New();
                objCollapsing_Confirmation_New.ShowDialog();
                if (objCollapsing_Confirmation_New.bConfirmed)
                {
                    // FindLast returns the most recent tracker entry for this serial, or null when
                    // the serial was never tracked.
                    LockingTracker lockingTracker =
            LockUnLockCommonTracker.Instance.lstLockingTracker.FindLast(lt => lt.strSerialNumber.Equals(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo));
                    // The scan form's copy of the node, looked up by serial, is what the interval
                    // check is given.
                    WirelessNode currentNode = WirelessPlugin.objScanForm.giveWirelessNode(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo);

                    // The null check comes first so enumLockStatus is never read from a missing
                    // entry. When a valid lock is within interval, the password prompt is skipped.
                    // Otherwise AllowAccess decides, and if it refuses, nothing is sent and only
                    // finally runs.
                    if (lockingTracker != null && lockingTracker.enumLockStatus != LockStatus.NOT_SET && LockUnLockCommonTracker.Instance.LockingTracker_WithinInterval(lockingTracker, currentNode))
                    {
                        WirelessPacket Packet = new WirelessPacket(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator);
                        Packet.MessageType = MessageType.MAINTENANCE_MODE;
                        Packet.Payload = new Byte[2];

                        // Payload is two bytes, 2 then 0, identical in both access branches.
                        Packet.Payload[0] = Convert.ToByte(2);
                        Packet.Payload[1] = Convert.ToByte(0);

                        this.Cursor = Cursors.WaitCursor;
                        // The cursor is reset before each message box and set back to waiting
                        // afterwards, because more blocking work follows the success message.
                        if (WirelessPlugin.objScanForm.Silence_Collapse_Traffic(Packet, 1))
                        {
                            this.Cursor = Cursors.Default;
                            MessageBox.Show(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.COLLAPSING_SUCCESSFUL, "SWIFT Tools",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.Cursor = Cursors.WaitCursor;
                            // A false result here shows the display-problem error and skips the
                            // wait and mesh refresh.
                            if (!WirelessPlugin.objDiagnosticPlugin.SilenceOrCollapseNetwork())
                            {
                                this.Cursor = Cursors.Default;
                                MessageBox.Show(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.SOME_DISPLAY_PROBLEM, "SWIFT Tools",
                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                // Blocks the calling thread for 10,000 ms (10 s) before the mesh
                                // view is rebuilt; the window is unresponsive during this pause.
                                Thread.Sleep(10000);

                                // RetrievedMeshID is saved first. SelectedMeshID is filled from it
                                // only if blank. RetrievedMeshID is then emptied just for the
                                // PerformViewMesh call and put back afterwards, so the stored
                                // value outlives the refresh.
                                string strMeshID = DiagnosticView.DiagnosticPlugin.RetrievedMeshID;

                                if (String.IsNullOrWhiteSpace(DiagnosticView.DiagnosticPlugin.SelectedMeshID))
                                {
                                    DiagnosticView.DiagnosticPlugin.SelectedMeshID = strMeshID;
                                }
                                DiagnosticView.DiagnosticPlugin.RetrievedMeshID = string.Empty;
                                PerformViewMesh(false);
                                DiagnosticView.DiagnosticPlugin.RetrievedMeshID = strMeshID;
                            }
                        }
                        else
                        {
                            this.Cursor = Cursors.Default;
                            MessageBox.Show(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.COLLAPSING_FAILED, "SWIFT Tools",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else if (ScanForm.objPasswordManagement.AllowAccess(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator))
                    {
                        WirelessPacket Packet = new WirelessPacket(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator);
                        Packet.MessageType = MessageType.MAINTENANCE_MODE;
                        Packet.Payload = new Byte[2];

                        Packet.Payload[0] = Convert.ToByte(2);
                        Packet.Payload[1] = Convert.ToByte(0);

                        this.Cursor = Cursors.WaitCursor;
                        if (WirelessPlugin.objScanForm.Silence_Collapse_Traffic(Packet, 1))
                        {
                            this.Cursor = Cursors.Default;
                            MessageBox.Show(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.COLLAPSING_SUCCESSFUL, "SWIFT Tools",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                            this.Cursor = Cursors.WaitCursor;
                            if (!WirelessPlugin.objDiagnosticPlugin.SilenceOrCollapseNetwork())
                            {
                                this.Cursor = Cursors.Default;
                                MessageBox.Show(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.SOME_DISPLAY_PROBLEM, "SWIFT Tools",
                                  MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            else
                            {
                                Thread.Sleep(10000);

                                string strMeshID = DiagnosticView.DiagnosticPlugin.RetrievedMeshID;

                                if (String.IsNullOrWhiteSpace(DiagnosticView.DiagnosticPlugin.SelectedMeshID))
                                {
                                    DiagnosticView.DiagnosticPlugin.SelectedMeshID = strMeshID;
                                }
                                DiagnosticView.DiagnosticPlugin.RetrievedMeshID = string.Empty;
                                PerformViewMesh(false);
                                DiagnosticView.DiagnosticPlugin.RetrievedMeshID = strMeshID;
                            }
                        }
                        else
                        {
                            this.Cursor = Cursors.Default;
                            MessageBox.Show(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.COLLAPSING_FAILED, "SWIFT Tools",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            catch
            {
                // Returning from the catch still runs the finally block below.
                return;
            }
            finally
            {
                // Kept in its own try so a failure re-enabling the scan command cannot stop the
                // cursor reset and flag clearing that follow.
                try
                {
                    WirelessPlugin.objScanForm.switchScanCommand(true);
                }
                catch
                {
                }
                this.Cursor = Cursors.Default;

                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = false;

            }
        }
        /// <summary>
        /// The button delegates to CollapseNetwork, which also serves callers outside this form.
        /// </summary>
        private void buttonCollapse_Click(object sender, EventArgs e)
        {
            CollapseNetwork();
        }

        /// <summary>
        /// Turns traffic on or off through the selected node with a MAINTENANCE_MODE packet: [3, 0]
        /// to enable, [4, 0] to disable. There is no confirmation dialog and no lock or password
        /// check. Only a successful send changes bIsTrafficOn and the advanced-functions window. A
        /// failed send shows an error and leaves both unchanged.
        /// </summary>
        public void TrafficNetwork(bool bEnableTraffic)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // The scan-off flag and wait cursor are set before the packet is built, and
                // finally clears both on every exit path.
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = true;
                WirelessPacket Packet = new WirelessPacket(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator);
                Packet.MessageType = MessageType.MAINTENANCE_MODE;
                Packet.Payload = new Byte[2];
                if (bEnableTraffic)
                {
                    Packet.Payload[0] = Convert.ToByte(3);
                }
                else
                {
                    Packet.Payload[0] = Convert.ToByte(4);
                }
                Packet.Payload[1] = Convert.ToByte(0);
                // The second argument 1 matches the value CollapseNetwork passes to the same
                // method.
                if (WirelessPlugin.objScanForm.Silence_Collapse_Traffic(Packet, 1))
                {
                    if (bEnableTraffic)
                    {
                        MessageBox.Show(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.TRAFFIC_ENABLED, "SWIFT Tools",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Writes bIsTrafficOn while holding a lock on gateOnlyAttributes, so other
                        // code that locks that object sees a consistent value.
                        lock (WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes)
                        {
                            WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes.bIsTrafficOn = true;
                        }
                        // The gateway attribute is updated even when objAdvancedFunctions is null;
                        // only the window refresh is skipped.
                        if (WirelessPlugin.objAdvancedFunctions != null)
                        {
                        WirelessPlugin.objAdvancedFunctions.ChangeTrafficStatus(true);
                        }
                    }
                    else
                    {
                        MessageBox.Show(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.TRAFFIC_DISABLED, "SWIFT Tools",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                        lock (WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes)
                        {
                            WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes.bIsTrafficOn = false;
                        }
                        if (WirelessPlugin.objAdvancedFunctions != null)
                        {
                            WirelessPlugin.objAdvancedFunctions.ChangeTrafficStatus(false);
                        }
                    }
                }
                else
                {
                    // On failure the message depends on the direction that was asked for. No
                    // stored traffic state is touched.
                    if (bEnableTraffic)
                    {
                        MessageBox.Show(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.TRAFFIC_NOT_ENABLED, "SWIFT Tools",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        MessageBox.Show(Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.TRAFFIC_NOT_DISABLED, "SWIFT Tools",
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                return;
            }
            catch
            {
                return;
            }
            finally
            {
                // Runs after both the normal return and the catch, so the cursor and flag are
                // always restored.
                this.Cursor = Cursors.Default;
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = false;
            }

        }

        public void buttonTraffic_Click(object sender, EventArgs e)
        {
        }

        void HandleShowHideButtonClick()
        {
        }

        private void buttonShowHideTabControl_Click(object sender, EventArgs e)
        {

        }

        private void buttonShowHideTabControl_Click_1(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Derives three layout flags from the current screen enum and the gateway connection
        /// state, then runs the passes chosen by the three booleans in the order visibility, sizes,
        /// positions. Passing nwStat as true skips the saved-topology button refresh.
        /// </summary>
        public void ReadjustScreen(bool bSetVisibility, bool bSetSizes, bool bSetPositions, bool nwStat=false)
        {
            // Full screen holds only for CREATE_MESH_NETWORK_FULL_SCREEN_TOPOLOGY.
            bool bFullScreen = WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK_FULL_SCREEN_TOPOLOGY;
            // True for every screen other than NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL,
            // including the full-screen one.
            bool bCameFromMeshConfigurationAndNotDirectlyFromThirdView = WirelessPlugin.enumScreenNameAlpha3 != WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL;
            // Initial text applies while no gateway is connected.
            bool bShowInitialText = !ToolGlobals.bConnectedToAtleastOneGateway;
             
            if (bSetVisibility)
            {
                SetVisibility(bCameFromMeshConfigurationAndNotDirectlyFromThirdView, bFullScreen, bShowInitialText);
            }
            if (bSetSizes)
            {
                SetSizes(bCameFromMeshConfigurationAndNotDirectlyFromThirdView, bFullScreen, bShowInitialText);
            }
            if (bSetPositions)
            {
                SetPositions(bCameFromMeshConfigurationAndNotDirectlyFromThirdView, bFullScreen, bShowInitialText);
            }
            if (!nwStat)
                ShowHidebuttonViewSavedTopology();
            
        }
        /// <summary>
        /// Shows the saved-topology button only while no topology has been retrieved in this view
        /// and the project holds at least one saved topology. Once a retrieval has happened, the
        /// button stays hidden whatever the project contains.
        /// </summary>
        void ShowHidebuttonViewSavedTopology()
        {
            try
            {
                if (bRetreivedTopologyAtleastOnce == false)
                {
                    if (WirelessPlugin.objDiagnosticPlugin.IsAnyTopologySavedInTheProject())
                    {
                        buttonViewSavedTopology.Visible = true;
                    }
                    else
                    {
                        buttonViewSavedTopology.Visible = false;
                    }
                }
                else
                {
                    buttonViewSavedTopology.Visible = false;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Sets panelMainHolder.Top and nudges its Height in steps of 98 or 60 px. The choice
        /// depends on the screen enum, the primary screen height against 768 and 800, the DPI flag
        /// and the first parameter. It then places the header controls relative to the panel's new
        /// Top. The Height changes are relative, so each call starts from the current height and
        /// the guards are re-checked against it.
        /// </summary>
        void SetPositions(bool bFullScreen, bool bCameFromMeshConfigurationAndNotDirectlyFromThirdView, bool bShowInitialText)
        {
            // Thresholds compared with the primary screen's bounds; heights above, equal to or
            // below 768 take different branches.
            int iHighestResolutionHeightPossible = 768;
            int iHighestResolutionWidthPossible = 1024;

            if (WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL)
            {
                    // Top is fixed first because the Bottom-based overlap tests below depend on
                    // it.
                    panelMainHolder.Top = panHelp.Bottom + 30;
                    if (Screen.PrimaryScreen.Bounds.Height > iHighestResolutionHeightPossible)
                    {
                        if (!bFullScreen)
                        {
                            // Resizing happens only when the panel overlaps the tab control. For
                            // example, on a screen taller than 800 without higher DPI, Bottom 700
                            // and TabCTRLTopology.Top 500 overlap by 200. That is under 250, so
                            // Height drops by 98.
                            if (panelMainHolder.Bottom > TabCTRLTopology.Top)
                            {
                                if (!bIsHigherDPI)
                                {
                                    if (Screen.PrimaryScreen.Bounds.Height > 800)
                                    {
                                        if (panelMainHolder.Bottom - TabCTRLTopology.Top < 250)
                                        {
                                            panelMainHolder.Height -= 98;
                                        }
                                        else if (panelMainHolder.Bottom > 1000 && panelMainHolder.Bottom - TabCTRLTopology.Top < 450)
                                        {
                                            panelMainHolder.Height -= 98;
                                        }
                                    }
                                    else if (panelMainHolder.Height > 640 && panelMainHolder.Bottom - TabCTRLTopology.Top < 250)
                                    {
                                        panelMainHolder.Height -= 98;
                                    }
                                }
                                else
                                {
                                    // With higher DPI the rule flips: an overlap above 200
                                    // triggers the 98 px reduction.
                                    if (panelMainHolder.Bottom - TabCTRLTopology.Top > 200)
                                    {
                                        panelMainHolder.Height -= 98;
                                    }
                                }
                            }


                            // This 60 px step applies after any overlap trim, so both can act in
                            // one call. For example, Height 600 and Top 150 give 450, under 680,
                            // so Height grows to 660.
                            if (bIsHigherDPI)
                            {
                                if (panelMainHolder.Height - panelMainHolder.Top < 680)
                                {
                                    panelMainHolder.Height += 60;
                                }
                                else
                                {
                                    panelMainHolder.Height -= 60;
                                }
                            }
                        }
                    }
                    else
                    {
                        // On screens 768 px tall or less, only an exactly 768 px high higher-DPI
                        // screen with a short panel, Height under 470, is enlarged.
                        if (bIsHigherDPI)
                        {
                            if (Screen.PrimaryScreen.Bounds.Height == iHighestResolutionHeightPossible)
                            {
                                if (panelMainHolder.Height - panelMainHolder.Top < 380 && panelMainHolder.Height < 470)
                                {
                                    panelMainHolder.Height += 60;
                                }
                            }
                        }
                    }
            }
            else
            {
                // Any screen other than the normal gateway-selection view places the panel at a
                // fixed Top of 50.
                panelMainHolder.Top = 50;
                if (bCameFromMeshConfigurationAndNotDirectlyFromThirdView)
                    {
                        if (Screen.PrimaryScreen.Bounds.Height == iHighestResolutionHeightPossible)
                        {
                            // Example: Height 400 and Top 50 give 350, under 380, so Height
                            // becomes 460; the next call sees 410 and stops growing.
                            if (panelMainHolder.Height - panelMainHolder.Top < 380)
                            {
                                panelMainHolder.Height += 60;
                            }
                        }
                        else if (Screen.PrimaryScreen.Bounds.Height > iHighestResolutionHeightPossible)
                        {
                            if (panelMainHolder.Height - panelMainHolder.Top < 680)
                            {
                                panelMainHolder.Height += 60;
                            }else
                            {
                                panelMainHolder.Height -= 60;
                            }
                        }
                }
                else
                {
                    // Example: Height 350 and Top 50 give 300, under 340, so Height becomes 448;
                    // the next call sees 398 and leaves it alone.
                    if (Screen.PrimaryScreen.Bounds.Height == iHighestResolutionHeightPossible)
                    {
                        if (panelMainHolder.Height - panelMainHolder.Top < 340)
                        {
                            panelMainHolder.Height += 98;
                        }
                    }
                    else if (Screen.PrimaryScreen.Bounds.Height > iHighestResolutionHeightPossible)
                    {
                        // Screens from 769 to 800 px tall only adjust panels shorter than 420. For
                        // example, Height 410 and Top 50 give 360, under 400, so Height becomes
                        // 508.
                        if (Screen.PrimaryScreen.Bounds.Height <= 800)
                        {
                            if (panelMainHolder.Height < 420)
                            {
                                if (panelMainHolder.Height - panelMainHolder.Top < 400)
                                {
                                    panelMainHolder.Height += 98;
                                }
                                else
                                {
                                   panelMainHolder.Height -= 98;
                                }
                            }
                        }
                        else 
                        {
                            // Screens taller than 800 px only adjust panels shorter than 650,
                            // growing by 98 when Height minus Top is under 640 and shrinking by 98
                            // otherwise.
                            if (panelMainHolder.Height < 650)
                            {
                                if (panelMainHolder.Height - panelMainHolder.Top < 640)
                                {
                                    panelMainHolder.Height += 98;
                                }
                                else
                                {
                                    panelMainHolder.Height -= 98;
                                }
                            }
                        }

                    }


                }
            }
            // The help label sits 5 px right of the combo box, and its width fills the gap up to 1
            // px before the detailed-view link.
            lblHelpMessageBox.Location = new Point(comboBoxGraphicalView.Location.X + comboBoxGraphicalView.Width + 5, comboBoxGraphicalView.Location.Y - 5);
            lblHelpMessageBox.AutoSize = false;
            lblHelpMessageBox.Width = linkLabelDetailedView.Location.X - lblHelpMessageBox.Location.X - 1;
            lblHelpMessageBox.Height = 46;

            // The header panel starts 10 px right of the combo box and spans the panel width not
            // taken by the combo box.
            nwStatHeaderPanel.Location = new Point(comboBoxGraphicalView.Location.X + comboBoxGraphicalView.Width +10, comboBoxGraphicalView.Location.Y - 10);
            nwStatHeaderPanel.AutoSize = false;
            nwStatHeaderPanel.Width = panelMainHolder.Width-comboBoxGraphicalView.Width-10;
            nwStatHeaderPanel.Height = 25;


            // Computed after the header panel is placed, so the retrieval-info label follows the
            // current layout.
            lblNWStatRetrievalInfo.Left = GetNWStatInfoLeftPosition();
            // The help text survives repositioning only while DeviceJoinsRefreshRequired is true.
            if (!DeviceJoinsRefreshRequired)
            {
                lblHelpMessageBox.Text = string.Empty;
            }

            if (bIsHigherDPI)
            {
                // Higher DPI uses an 8 pt Calibri font for the help label.
                lblHelpMessageBox.Font = new System.Drawing.Font("Calibri", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
                if (Screen.PrimaryScreen.Bounds.Height == iHighestResolutionHeightPossible)
                {
                    buttonViewMesh.Top = panelMainHolder.Top - 28;
                    buttonViewSavedTopology.Top = panelMainHolder.Top - 28;
                    comboBoxGraphicalView.Top = panelMainHolder.Top - 28;
                    linkLabelDetailedView.Top = panelMainHolder.Top - 25;
                    lblHelpMessageBox.Top = panelMainHolder.Top - 32;
                    nwStatHeaderPanel.Top = panelMainHolder.Top - 25;
                }

                // At exactly 1024 x 768 with higher DPI, the header controls get fixed X positions
                // and the method returns early. The help label and header panel are re-placed
                // because comboBoxGraphicalView.Top has just changed, so their Y now follows the
                // new combo position.
                if (Screen.PrimaryScreen.Bounds.Height == iHighestResolutionHeightPossible)
                {
                    if (Screen.PrimaryScreen.Bounds.Width == iHighestResolutionWidthPossible)
                    {
                        buttonViewMesh.Location = new Point(449, buttonViewMesh.Location.Y);
                        buttonViewSavedTopology.Location = new Point(565, buttonViewSavedTopology.Location.Y);
                        linkLabelDetailedView.Location = new Point(359, linkLabelDetailedView.Location.Y);
                        lblHelpMessageBox.Location = new Point(comboBoxGraphicalView.Location.X + comboBoxGraphicalView.Width + 5, comboBoxGraphicalView.Location.Y - 5);

                        nwStatHeaderPanel.Location = new Point(comboBoxGraphicalView.Location.X + comboBoxGraphicalView.Width + 10, comboBoxGraphicalView.Location.Y - 10);
                        return;
                    }
                }

                // Other higher-DPI sizes put the buttons and combo box 28 px above the panel, the
                // link and header panel 25 px above it, and the help label 32 px above it.
                buttonViewMesh.Top = panelMainHolder.Top - 28;
                buttonViewSavedTopology.Top = panelMainHolder.Top - 28;
                comboBoxGraphicalView.Top = panelMainHolder.Top - 28;
                linkLabelDetailedView.Top = panelMainHolder.Top - 25;
                lblHelpMessageBox.Top = panelMainHolder.Top - 32;
                nwStatHeaderPanel.Top = panelMainHolder.Top - 25;
            }
            else
            {
                // At normal DPI every header control sits 25 px above the panel, except the help
                // label at 32 px. This Top overrides the Y set by the Location assignment earlier.
                buttonViewMesh.Top = panelMainHolder.Top - 25;
                buttonViewSavedTopology.Top = panelMainHolder.Top - 25;
                comboBoxGraphicalView.Top = panelMainHolder.Top - 25;
                linkLabelDetailedView.Top = panelMainHolder.Top - 25;
                lblHelpMessageBox.Top = panelMainHolder.Top - 32;
                nwStatHeaderPanel.Top = panelMainHolder.Top - 25;
            }

        }

    }
}
