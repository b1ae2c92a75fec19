/*
 * Runs the diagnostic window's view-mesh operation and keeps the window's controls in step with
 * its result. PerformViewMesh first checks that a gateway is selected. It then requires either a
 * recent lock entry or password access before calling HandleViewMeshClick, which checks the
 * gateway's type and state and hands off to RetrieveNetworkTopology. That fetch runs through
 * objPALEventHandlers with scan events switched off, and its outcome is read back from
 * nPacketsRecieved_ForMessageDisplay on the shared diagnostic plugin. After a fetch, the
 * advanced-functions popup gets its traffic and trouble-reporting states, and choices recorded in
 * the GUI take precedence over values read from the gateway. Smaller helpers reposition panels,
 * apply checkbox presets, show or close the loading form, and let the user enable or disable weak
 * link trouble reporting, which feeds the same status tracker.
 */
using Honeywell.WirelessTool.DiagnosticView;
//using Honeywell.WirelessTool.PlanningEditorInterfaces;
//using Honeywell.WirelessTool.toolframeworkinterface.Common;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using DataColumnCollection = System.Data.DataColumnCollection;
using DataTable = System.Data.DataTable;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// This class is the window that will have the visualization. i.e. stats options, upload from PE etc.
    /// </summary>
    public partial class NetworkTopologyDetailed : ToolFramework.CustomWindow, Honeywell.WirelessTool.WirelessInterfaces.INavigationManager
    {

        #region FUNCTIONS TO HANDLE VIEW MESH AND ZOOM

        /// <summary>
        /// Returns true only when HandleViewMeshClick reports a retrieved topology; every early
        /// exit, a refused access check and any exception all return false. The two access branches
        /// below run the same sequence, and only the condition that admits them differs.
        /// </summary>
        private bool PerformViewMesh(bool showProgress)
        {
            bool bTopologyRetrieved = false;
            try
            {
                // The wait cursor and any loading form are undone in the finally block, so they
                // are reset even on the early return below.
                this.Cursor = Cursors.WaitCursor;

                // The coordinates list is cleared before any check, so even a refused or failed
                // attempt leaves it empty.
                WirelessPlugin.objDiagnosticPlugin.lstCoordinatesOfEntitiesWithSerialInfo.Clear();

                // In DNP hardcoded mode no gateway selection is required; otherwise a null
                // selection stops here with a prompt.
                if (!WirelessPlugin.objDiagnosticPlugin.boolDNPHardcoded && (null == WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator))
                {
                    MessageBox.Show(PopupMessages____MOVED.SELECT_GATEWAY_THEN_CLICK_VIEW_MESH,
                        "SWIFT Tools", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return false;
                }

                // FindLast picks the most recent lock entry for the selected serial number, or
                // null when that serial has none.
                Common.LockingTracker objCurrentLockingTrackerEntry =  Common.LockUnLockCommonTracker.Instance.lstLockingTracker
                    .FindLast(lt => lt.strSerialNumber.Equals(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo));

                // The latest scanned copy of the node is handed to the interval check so the lock
                // entry is judged against current node data.
                WirelessNode objLatestRetrievedWirelessNode =  WirelessPlugin.objScanForm.giveWirelessNode(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo);

                // Skips the password prompt when in DNP mode or when a lock entry exists, its
                // status is set and it is still within its interval. Otherwise control falls to
                // the password branch, and if that also refuses, nothing is fetched and false is
                // returned.
                if (WirelessPlugin.objDiagnosticPlugin.boolDNPHardcoded ||
                    (null != objCurrentLockingTrackerEntry && objCurrentLockingTrackerEntry.enumLockStatus != Common.LockStatus.NOT_SET &&
                    Common.LockUnLockCommonTracker.Instance.LockingTracker_WithinInterval(objCurrentLockingTrackerEntry, objLatestRetrievedWirelessNode)))
                {
                    // The previous operation is saved so the catch block can roll
                    // enumLastOperation_Current back if retrieval throws.
                    enumLastOperation_Prev = enumLastOperation_Current;
                    enumLastOperation_Current = LastOperation.VIEW_MESH;

                    // When the caller shows its own progress the loading form is not opened here,
                    // which avoids two progress displays.
                    if (!showProgress)
                        LoadingFormDisplay(true);

                    // Pumps pending messages so the wait cursor and loading form paint before the
                    // blocking retrieval starts.
                    Application.DoEvents();

                    ToolGlobals.bConnectedToAtleastOneGateway = true;

                    // These flags default to false and take the gateway's own attribute values
                    // when a node is selected; they are used only when no GUI choice is recorded.
                    bool bEnableTrafficStatusInAdvancedPopup = false;
                    bool bEnableWeakLinkTroubleInAdvancedPopup = false;
                    bool bEnableMeshToMeshTroubleInAdvancedPopup = false;
                    if (null != WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator)
                    {
                        bEnableWeakLinkTroubleInAdvancedPopup = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes.bIsWeakLinkTroubleOn;
                        bEnableTrafficStatusInAdvancedPopup =  WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes.bIsTrafficOn;
                        bEnableMeshToMeshTroubleInAdvancedPopup = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes.bIsSyncTroubleReportingOn;
                    }

                    // Orphan placement adjustments are reset before each fetch so positions from
                    // an earlier topology do not carry over.
                    WirelessPlugin.objDiagnosticPlugin.ResetOrphanPlacementAdjustmentValues();
                    bTopologyRetrieved = HandleViewMeshClick(showProgress);
                    // This flag only ever turns true, so one success keeps it set for later calls.
                    // The live-event flag is OR-ed with it in the same way.
                    bRetreivedTopologyAtleastOnce |= bTopologyRetrieved;
                    WirelessPlugin.bTopologyRetrievedSuccessfully_SoHistoryProcessLiveEvents |= bRetreivedTopologyAtleastOnce; //if view mesh is successful then
                                                                                                                               // run a thread which processes all the live events even if diagc is pressed and not ackd

                    if (bRetreivedTopologyAtleastOnce && (null != WirelessPlugin.objDiagnosticPlugin))
                    {
                        // The toolbar stays shown after any earlier success, even when this
                        // attempt failed.
                        WirelessPlugin.objDiagnosticPlugin.ShowHideToolbar(true);
                    }
                    ShowHidebuttonViewSavedTopology();
                    // The advanced functions button follows this call's result, subject to the
                    // last-operation rule in ShowHideSilenceCollapseTrafficButtons.
                    ShowHideSilenceCollapseTrafficButtons(bTopologyRetrieved);

                    try
                    {
                        // In DNP mode traffic is forced on, the loading form is closed and zoom
                        // help is shown. The empty catch keeps a popup update failure from
                        // aborting the remaining steps.
                        if (WirelessPlugin.objDiagnosticPlugin.boolDNPHardcoded)
                        {
                            //No need to set weak link troubles property for DNP
                            WirelessPlugin.objAdvancedFunctions.ChangeTrafficStatus(true);
                            LoadingFormDisplay(false);
                            ShowZoomHelp();
                        }
                        else if (null != WirelessPlugin.objAdvancedFunctions)
                        {
                            WirelessPlugin.objAdvancedFunctions.ChangeTrafficStatus(bEnableTrafficStatusInAdvancedPopup);
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        //Need to set Weak Link Trouble Enable/Disable
                        if (WirelessPlugin.objDiagnosticPlugin.boolDNPHardcoded)
                        {
                            WirelessPlugin.objAdvancedFunctions.ChangeWeakLinkTroubleStatus(false);
                            WirelessPlugin.objAdvancedFunctions.ChangeMaxGatewayTroubleStatus(false);
                        }
                        else if (null != WirelessPlugin.objAdvancedFunctions)
                        {
                            // UNAVAILABLE means no enable or disable choice was recorded for this
                            // serial, so the gateway's flag is used. Example: the gateway reports
                            // weak links on but the user disabled them in the GUI, so the tracker
                            // says DISABLED and the popup shows false.
                            WeakLinksEnableDisableStatusTracker_Status enumWLStatusTracker = WeakLinksEnableDisableStatusTracker_GetStatus(objWirelessNodeSelectedOnCommunicator.SerialNo);
                            if (enumWLStatusTracker == WeakLinksEnableDisableStatusTracker_Status.UNAVAILABLE)
                                WirelessPlugin.objAdvancedFunctions.ChangeWeakLinkTroubleStatus(bEnableWeakLinkTroubleInAdvancedPopup);
                            else //Weak Links Enabled in GUI or Weak Links Disabled in GUI. Ignore the value read from the radio.
                                WirelessPlugin.objAdvancedFunctions.ChangeWeakLinkTroubleStatus(enumWLStatusTracker == WeakLinksEnableDisableStatusTracker_Status.ENABLED);
                            // Mesh-to-mesh trouble follows the same precedence: the tracker's
                            // recorded choice wins, and the gateway's sync-trouble flag is used
                            // only when the tracker is UNAVAILABLE.
                            MeshtoMeshEnableDisableStatusTracker_Status enummeshtomeshStatusTracker = MeshtoMeshEnableDisableStatusTracker_GetStatus(objWirelessNodeSelectedOnCommunicator.SerialNo);
                            if (enummeshtomeshStatusTracker == MeshtoMeshEnableDisableStatusTracker_Status.UNAVAILABLE)
                                WirelessPlugin.objAdvancedFunctions.ChangeMeshToMeshTroubleStatus(bEnableMeshToMeshTroubleInAdvancedPopup);
                            else
                                WirelessPlugin.objAdvancedFunctions.ChangeMeshToMeshTroubleStatus(enummeshtomeshStatusTracker == MeshtoMeshEnableDisableStatusTracker_Status.ENABLED);
                            // The max gateway tracker falls back to the same gateway flag read for
                            // mesh-to-mesh trouble when it has nothing recorded.
                            MaxGatewayEnableDisableStatusTracker_Status enumMaxGWStatusTracker = MaxGatewayEnableDisableStatusTracker_GetStatus(objWirelessNodeSelectedOnCommunicator.SerialNo);
                            if (enumMaxGWStatusTracker == MaxGatewayEnableDisableStatusTracker_Status.UNAVAILABLE)
                                WirelessPlugin.objAdvancedFunctions.ChangeMaxGatewayTroubleStatus(bEnableMeshToMeshTroubleInAdvancedPopup);
                            else
                                WirelessPlugin.objAdvancedFunctions.ChangeMaxGatewayTroubleStatus(enumMaxGWStatusTracker == MaxGatewayEnableDisableStatusTracker_Status.ENABLED);
                        }
                    }
                    catch
                    {

                    }

                    // A non-blank selected mesh ID takes precedence. Otherwise the retrieved ID is
                    // used and also stored as the selection; for example, a blank SelectedMeshID
                    // and a RetrievedMeshID of "5" leave both set to "5".
                    string meshID = DiagnosticPlugin.RetrievedMeshID;
                    if (!string.IsNullOrWhiteSpace(DiagnosticPlugin.SelectedMeshID))
                        meshID = DiagnosticPlugin.SelectedMeshID;
                    else
                        DiagnosticPlugin.SelectedMeshID = meshID;

                    // The search list is filled only after a successful fetch; the failure paths
                    // in RetrieveNetworkTopology clear it themselves.
                    if (bTopologyRetrieved)
                        FillSearchCombobox(meshID);

                    // Weak link and class A trackers are emptied after every attempt so their
                    // entries are rebuilt from the new topology.
                    if (WirelessPlugin.objDiagnosticPlugin.lstWeakLinksTracker != null) WirelessPlugin.objDiagnosticPlugin.lstWeakLinksTracker.Clear();
                    if (WirelessPlugin.objDiagnosticPlugin.lstClassATracker != null) WirelessPlugin.objDiagnosticPlugin.lstClassATracker.Clear();

                    // When the retrieval left the counter at -20, the editor properties, the
                    // checkbox reset and the group deletion are all skipped.
                    if (WirelessPlugin.objDiagnosticPlugin.nPacketsRecieved_ForMessageDisplay != -20)
                    {
                        WirelessPlugin.SetPlanningEditorPropertiesBasedOnScreenName();

                        if (bTopologyRetrieved)
                            UncheckDefaultBoxes();

                        // Existing groups are removed unless grouping has been provided globally.
                        if (!ToolGlobals.bGroupingProvided)
                        {
                            DeleteAllGroups();
                        }
                    }

                }
                else if (WirelessPlugin.objDiagnosticPlugin.boolDNPHardcoded || ScanForm.objPasswordManagement.AllowAccess(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator))
                {
                    // The previous operation is saved here too so the catch block can restore it.
                    enumLastOperation_Prev = enumLastOperation_Current;
                    enumLastOperation_Current = LastOperation.VIEW_MESH;

                    // As in the first branch, the loading form opens only when the caller is not
                    // showing progress itself.
                    if (!showProgress)
                        LoadingFormDisplay(true);

                    Application.DoEvents();

                    ToolGlobals.bConnectedToAtleastOneGateway = true;

                    bool bEnableTrafficStatusInAdvancedPopup = false;
                    bool bEnableWeakLinkTroubleInAdvancedPopup = false;
                    bool bEnableMeshToMeshTroubleInAdvancedPopup = false;
                    if (null != WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator)
                    {
                        bEnableWeakLinkTroubleInAdvancedPopup = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes.bIsWeakLinkTroubleOn;
                        bEnableTrafficStatusInAdvancedPopup = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes.bIsTrafficOn;
                        bEnableMeshToMeshTroubleInAdvancedPopup = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.gateOnlyAttributes.bIsSyncTroubleReportingOn;
                    }

                    WirelessPlugin.objDiagnosticPlugin.ResetOrphanPlacementAdjustmentValues();
                    // Same retrieval call and sticky success flags as the lock branch.
                    bTopologyRetrieved = HandleViewMeshClick(showProgress);
                    bRetreivedTopologyAtleastOnce |= bTopologyRetrieved;
                    WirelessPlugin.bTopologyRetrievedSuccessfully_SoHistoryProcessLiveEvents |= bRetreivedTopologyAtleastOnce; //if view mesh is successful then
                                                                                                                               // run a thread which processes all the live events even if diagc is pressed and not ackd

                    if (bRetreivedTopologyAtleastOnce && (null != WirelessPlugin.objDiagnosticPlugin))
                    {
                        WirelessPlugin.objDiagnosticPlugin.ShowHideToolbar(true);
                    }
                    ShowHidebuttonViewSavedTopology();
                    ShowHideSilenceCollapseTrafficButtons(bTopologyRetrieved);

                    try
                    {
                        // DNP handling and the empty catch behave as in the first branch.
                        if (WirelessPlugin.objDiagnosticPlugin.boolDNPHardcoded)
                        {
                            //No need to set weak link troubles property for DNP
                            WirelessPlugin.objAdvancedFunctions.ChangeTrafficStatus(true);
                            LoadingFormDisplay(false);
                            ShowZoomHelp();
                        }
                        else if (null != WirelessPlugin.objAdvancedFunctions)
                        {
                            WirelessPlugin.objAdvancedFunctions.ChangeTrafficStatus(bEnableTrafficStatusInAdvancedPopup);
                        }
                    }
                    catch
                    {

                    }

                    try
                    {
                        //Need to set Weak Link Trouble Enable/Disable
                        if (WirelessPlugin.objDiagnosticPlugin.boolDNPHardcoded)
                        {
                            WirelessPlugin.objAdvancedFunctions.ChangeWeakLinkTroubleStatus(false);
                            WirelessPlugin.objAdvancedFunctions.ChangeMaxGatewayTroubleStatus(false);
                        }
                        else if (null != WirelessPlugin.objAdvancedFunctions)
                        {
                            // The tracker-over-gateway precedence for weak link, mesh-to-mesh and
                            // max gateway states matches the first branch.
                            WeakLinksEnableDisableStatusTracker_Status enumWLStatusTracker = WeakLinksEnableDisableStatusTracker_GetStatus(objWirelessNodeSelectedOnCommunicator.SerialNo);
                            if (enumWLStatusTracker == WeakLinksEnableDisableStatusTracker_Status.UNAVAILABLE)
                                WirelessPlugin.objAdvancedFunctions.ChangeWeakLinkTroubleStatus(bEnableWeakLinkTroubleInAdvancedPopup);
                            else //Weak Links Enabled in GUI or Weak Links Disabled in GUI. Ignore the value read from the radio.
                                WirelessPlugin.objAdvancedFunctions.ChangeWeakLinkTroubleStatus(enumWLStatusTracker == WeakLinksEnableDisableStatusTracker_Status.ENABLED);
                            MeshtoMeshEnableDisableStatusTracker_Status enummeshtomeshStatusTracker = MeshtoMeshEnableDisableStatusTracker_GetStatus(objWirelessNodeSelectedOnCommunicator.SerialNo);
                            if (enummeshtomeshStatusTracker == MeshtoMeshEnableDisableStatusTracker_Status.UNAVAILABLE)
                                WirelessPlugin.objAdvancedFunctions.ChangeMeshToMeshTroubleStatus(bEnableMeshToMeshTroubleInAdvancedPopup);
                            else
                                WirelessPlugin.objAdvancedFunctions.ChangeMeshToMeshTroubleStatus(enummeshtomeshStatusTracker == MeshtoMeshEnableDisableStatusTracker_Status.ENABLED);
                            MaxGatewayEnableDisableStatusTracker_Status enumMaxGWStatusTracker = MaxGatewayEnableDisableStatusTracker_GetStatus(objWirelessNodeSelectedOnCommunicator.SerialNo);
                            if (enumMaxGWStatusTracker == MaxGatewayEnableDisableStatusTracker_Status.UNAVAILABLE)
                                WirelessPlugin.objAdvancedFunctions.ChangeMaxGatewayTroubleStatus(bEnableMeshToMeshTroubleInAdvancedPopup);
                            else
                                WirelessPlugin.objAdvancedFunctions.ChangeMaxGatewayTroubleStatus(enumMaxGWStatusTracker == MaxGatewayEnableDisableStatusTracker_Status.ENABLED);
                        }
                    }
                    catch
                    {

                    }

                    // Mesh ID selection and the search list fill match the first branch.
                    string meshID = DiagnosticPlugin.RetrievedMeshID;
                    if (!string.IsNullOrWhiteSpace(DiagnosticPlugin.SelectedMeshID))
                        meshID = DiagnosticPlugin.SelectedMeshID;
                    else
                        DiagnosticPlugin.SelectedMeshID = meshID;

                    if (bTopologyRetrieved)
                        FillSearchCombobox(meshID);

                    if (WirelessPlugin.objDiagnosticPlugin.lstWeakLinksTracker != null) WirelessPlugin.objDiagnosticPlugin.lstWeakLinksTracker.Clear();
                    if (WirelessPlugin.objDiagnosticPlugin.lstClassATracker != null) WirelessPlugin.objDiagnosticPlugin.lstClassATracker.Clear();

                    // The same counter check guards the editor and checkbox updates here.
                    if (WirelessPlugin.objDiagnosticPlugin.nPacketsRecieved_ForMessageDisplay != -20)
                    {
                        WirelessPlugin.SetPlanningEditorPropertiesBasedOnScreenName();

                        if (bTopologyRetrieved)
                            UncheckDefaultBoxes();

                        if (!ToolGlobals.bGroupingProvided)
                        {
                            DeleteAllGroups();
                        }
                    }

                }
            }
            catch (System.Exception)
            {
                // Any exception in either branch shows the database compatibility message,
                // restores the previous operation and disables the advanced functions button.
                MessageBox.Show(PopupMessages____MOVED.DATABASE_NOT_COMPATIBLE, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                enumLastOperation_Current = enumLastOperation_Prev;
                ShowHideSilenceCollapseTrafficButtons(false);
            }
            finally
            {
                // Runs on every exit, including the early return when no gateway is selected, so
                // the loading form is never left open by this method.
                LoadingFormDisplay(false);
                this.Cursor = Cursors.Default;
            }

            return bTopologyRetrieved;
        }

        /// <summary>
        /// Called after a successful fetch to turn off the slot number and repeater overlays;
        /// failures are swallowed.
        /// </summary>
        public void UncheckDefaultBoxes()
        {
            try
            {
                checkBoxSlotNumbers.Checked = false;
                checkBoxRepeater.Checked = false;
            }
            catch
            {

            }
        }


        /// <summary>
        /// Setting a non-null node also caches its serial number and restores the UI state saved
        /// for it. Setting null clears only the node and leaves selectedWirelessNodeSerial as it
        /// was.
        /// </summary>
        public Honeywell.WirelessTool.WirelessInterfaces.WirelessNode objWirelessNodeSelectedOnCommunicator
        {
            get
            {
                return wirelessNodeSelectedOnCommunicator;
            }
            set
            {
                wirelessNodeSelectedOnCommunicator = value;
                if (null != wirelessNodeSelectedOnCommunicator)
                {
                    selectedWirelessNodeSerial = wirelessNodeSelectedOnCommunicator.SerialNo;
                    RetrieveDiagnosticUIState();
                }
            }
        }


        /// <summary>
        /// Returns whether a topology was obtained. DNP mode always returns true, while gateway
        /// nodes defer to RetrieveNetworkTopology and any other node type gets an error prompt and
        /// false.
        /// </summary>
        public bool HandleViewMeshClick(bool showProgress)
        {
            if (WirelessPlugin.objDiagnosticPlugin.boolDNPHardcoded)
            {
                // DNP mode treats the network as Commissioned and retrieves with a null node,
                // without any gateway checks.
                enumNetworkStateOfRetrievedTopology = NodeState.Commissioned;

                ReadjustScreen(true, true, true);
                WirelessPlugin.dlgInitializeDiagnosticsPlugin();
                WirelessPlugin.objDiagnosticPlugin.RetrieveNetworkTopology(null, false);

                return true;
            }

            if (null != objWirelessNodeSelectedOnCommunicator)
            {
                // Only Gateway and DualPortGateway nodes go on; a null selection or any other type
                // falls through to the prompt at the end.
                if (objWirelessNodeSelectedOnCommunicator.Type == NodeType.Gateway ||
                    objWirelessNodeSelectedOnCommunicator.Type == NodeType.DualPortGateway)
                {
                    // Bootloader and NoProfile gateways are rejected before any fetch, each with
                    // its own error message.
                    if (objWirelessNodeSelectedOnCommunicator.State ==NodeState.Bootloader)
                    {
                        MessageBox.Show("The Gateway selected is in Bootloader State. There is no mesh topology.",
                           "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }
                    if (objWirelessNodeSelectedOnCommunicator.State == NodeState.NoProfile)
                    {
                        MessageBox.Show(PopupMessages____MOVED.GATEWAY_NO_PROFILE_CANT_RETRIEVE_TOPOLOGY,
                           "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return false;
                    }

                    enumNetworkStateOfRetrievedTopology = objWirelessNodeSelectedOnCommunicator.State;//To use later to decide on Pending Network Scan status

                    // The diagnostic plugin records the gateway before the fetch starts, so code
                    // that runs during the fetch can already read it.
                    WirelessPlugin.objDiagnosticPlugin.wnode_CommissioninedOrNetworkTopologyRetrieved = objWirelessNodeSelectedOnCommunicator;//set this early

                    bool bTopoValid = RetrieveNetworkTopology(objWirelessNodeSelectedOnCommunicator, showProgress : showProgress);

                    // The screen is readjusted unless the fetch left the counter at -20.
                    if (WirelessPlugin.objDiagnosticPlugin.nPacketsRecieved_ForMessageDisplay != -20)
                        ReadjustScreen(true, true, true);


                    return bTopoValid;
                }
            }

            MessageBox.Show(PopupMessages____MOVED.SELECT_GATEWAY_THEN_CLICK_VIEW_MESH, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return false;
        }

        /// <summary>
        /// Returns true for a successful gateway fetch or for the null-node path; the -20, -1 and
        /// -2 outcomes and any exception return false.
        /// </summary>
        private bool RetrieveNetworkTopology(WirelessNode objWirelessNode , bool showProgress = false)
        {
            bool bTopologyRetrieved = false;
             
             try
             {
                 if(objWirelessNode != null)
                 {                    
                    // Scan events are turned off for the duration of the fetch and turned back on
                    // at both normal exits below.
                    objPALEventHandlers.switchScanEvent(status: false);
                    
                    // The counter is primed with -3 so that any different value afterwards was
                    // written during this fetch.
                    WirelessPlugin.objDiagnosticPlugin.nPacketsRecieved_ForMessageDisplay = -3;//to track if answered only in this call
                    objPALEventHandlers.FetchNetworkTopology(objWirelessNode , showProgress);


                    // On -20 the loading form closes, the method waits two seconds, turns scan
                    // events back on and returns false without filling packet details.
                    if (WirelessPlugin.objDiagnosticPlugin.nPacketsRecieved_ForMessageDisplay == -20 )
                    {
                       LoadingFormDisplay(false);
                        Thread.Sleep(2000); // Wait for final message frame from gateway

                        objPALEventHandlers.switchScanEvent(status: true);
                        return false;
                    }
                    
                    // Packet details for scan and live events are filled only when the -20 case
                    // did not occur.
                    objPALEventHandlers.fillPacketDetailsForScanAndLiveEvents(fillWirelesspacket(objWirelessNode));

                    Thread.Sleep(2000); // Wait for final message frame from gateway

                    objPALEventHandlers.switchScanEvent(status: true);

                    // The -1 and -2 outcomes both clear the editor entities, the topology table
                    // and the search list, then show one busy message. ToolGlobals.bErr is set
                    // before showing it, so no further busy message appears while that flag stays
                    // true.
                    if (WirelessPlugin.objDiagnosticPlugin.nPacketsRecieved_ForMessageDisplay == -1)
                    {
                        LoadingFormDisplay(false);
                        WirelessPlugin.objDiagnosticPlugin.ClearAllEntitiesOnPlanningEditor();
                        WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Clear();
                        FillSearchCombobox(null);
                        try
                        {
                            if (!ToolGlobals.bErr)
                            {
                                ToolGlobals.bErr = true;
                                MessageBox.Show(PopupMessages____MOVED.GATEWAY_BUSY_FOR_TOPOLOGY_RESULTS,
                                    "SWIFT Tools", MessageBoxButtons.OK,
                                    MessageBoxIcon.Asterisk);
                            }
                        }
                        catch
                        { }

                        // The loading form is reopened after the busy message; the caller's
                        // finally block later closes it.
                        LoadingFormDisplay(true);

                    }
                    else if (WirelessPlugin.objDiagnosticPlugin.nPacketsRecieved_ForMessageDisplay == -2)
                    {
                        LoadingFormDisplay(false);
                        WirelessPlugin.objDiagnosticPlugin.ClearAllEntitiesOnPlanningEditor();
                        WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Clear();
                        FillSearchCombobox(null);
                        try
                        {
                            if (!ToolGlobals.bErr)
                            {
                                ToolGlobals.bErr = true;
                                MessageBox.Show(PopupMessages____MOVED.GATEWAY_BUSY_FOR_PINGING,
                                    "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                            }
                        }
                        catch
                        { }
                        LoadingFormDisplay(true);

                    }

                    else
                    {
                        // Any counter value other than -20, -1 or -2 counts as success. Zoom help
                        // is shown first if it is enabled.
                        if (ToolGlobals.bZoomingHelpShow)
                        {
                            LoadingFormDisplay(false);
                            ShowZoomHelp();
                        }

                        bTopologyRetrieved = true;
                    }

                    WirelessPlugin.SetPlanningEditorPropertiesBasedOnScreenName();
                }
                else
                {
                    // A null node brings the panels and tab control forward and resizes the main
                    // panel before fetching. Per the comment below, this fills the text boxes
                    // instead of the editor, and the path always reports success.
                    panelCheckboxes.BringToFront();
                    panelLegend.BringToFront();
                    panelPlanningEditor.BringToFront();
                    textBoxHidingText.Visible = false;

                    TabCTRLTopology.Visible = true;//true to use text boxes also
                    TabCTRLTopology.BringToFront();

                    SetLocationForPanelMainHolderTabControl(TabCTRLTopology.Visible);

                    objPALEventHandlers.FetchNetworkTopology(objWirelessNode);//when CE type gateway is specified fill the text boxes instead of planning editor
                    WirelessPlugin.SetPlanningEditorPropertiesBasedOnScreenName();
                    
                    bTopologyRetrieved = true;
                }
                
            }
            catch
            {
                bTopologyRetrieved = false;
            }
            return bTopologyRetrieved;

        }

        /// <summary>
        /// Changes the location of panelMainHolder depending on whether the window stats should be shown
        /// If window stats are shown, panelMainHolder lays on top of tabcontrol (visually)
        /// If hidden, they are changed in location, panelMainHolder is taken down to occupy the space earlier occupied by tabcontrol.
        /// </summary>
        private void SetLocationForPanelMainHolderTabControl(bool bTabCtrlTopology)
        {


            try
            {
                // On show, the panel shrinks only if it overlaps the tab control. With a tab
                // height of 200 and an overlap of 80 (under 110), height drops by 200 and gains
                // 34, a net 166; with an overlap of 110 or more it drops by the full 200.
                if (bTabCtrlTopology)
                {
                    if (panelMainHolder.Bottom > TabCTRLTopology.Top)
                    {
                        if (panelMainHolder.Bottom - TabCTRLTopology.Top < 110)
                        {
                            panelMainHolder.Height -= TabCTRLTopology.Height;
                            panelMainHolder.Height += 34;
                        }
                        else
                        {
                            panelMainHolder.Height -= TabCTRLTopology.Height;

                        }

                        // The link label moves up only when it sits below the tab control's top,
                        // and its text switches to the hide caption.
                        if (lnklblShowWindow.Top > TabCTRLTopology.Top)
                            lnklblShowWindow.Top -= TabCTRLTopology.Height;

                        lnklblShowWindow.Text = strHideWindow;
                    }
                }
                else
                {
                    // On hide, the panel grows only when its bottom is above the tab control, so
                    // calling this repeatedly does not grow it again and again.
                    if (panelMainHolder.Bottom < TabCTRLTopology.Top)
                    {
                        panelMainHolder.Height += TabCTRLTopology.Height;
                        lnklblShowWindow.Top += TabCTRLTopology.Height;
                        lnklblShowWindow.Text = strShowWindow;
                    }
                }
            }
            catch
            {

            }

        }

        /// <summary>
        /// Used to check the preffered checkboxes when new mesh topology is displayed on screen
        /// </summary>
        public void CheckAllRelevantCheckboxesForFullScreen()
        {
            // Sets a fixed preset of eight overlays to checked; the repeater and weak link boxes
            // are left as they are.
            try
            {
                checkBoxChildToParent.Checked = true;
                checkBoxDeviceType.Checked = true;
                checkBoxSLCAddresses.Checked = true;
                checkBoxSlotNumbers.Checked = true;
                checkBoxExcellent.Checked = true;
                checkBoxGood.Checked = true;
                checkBoxRSSI.Checked = true;
                checkBoxBattery.Checked = true;

            }
            catch
            {

            }
        }

        
        /// <summary>
        /// Matches the full-screen preset except that slot numbers and repeater are turned off.
        /// </summary>
        public void CheckboxesStatusAfterResetview()
        {
            try
            {

                checkBoxChildToParent.Checked = true;
                checkBoxDeviceType.Checked = true;
                checkBoxSLCAddresses.Checked = true;
                checkBoxSlotNumbers.Checked = false;
                checkBoxExcellent.Checked = true;
                checkBoxGood.Checked = true;
                checkBoxRSSI.Checked = true;
                checkBoxBattery.Checked = true;
                checkBoxRepeater.Checked = false;
            }
            catch
            {

            }
        }

        #endregion FUNCTIONS TO HANDLE VIEW MESH AND ZOOM

        /// <summary>
        /// Despite the name, only buttonAdvancedFunctions is changed. It is forced disabled
        /// whenever the last operation is SAVED_TOPOLOGY or NONE, whatever bShow says.
        /// </summary>
        public void ShowHideSilenceCollapseTrafficButtons(bool bShow)
        {
            try
            {
                if ((LastOperation.SAVED_TOPOLOGY == enumLastOperation_Current) || (LastOperation.NONE == enumLastOperation_Current) )
                    bShow = false;
                
                buttonAdvancedFunctions.Enabled = bShow;
            }
            catch
            {

            }
        }

        #region EVENT HANDLERS

        /// <summary>
        /// The excellent, good, weak and RSSI checkbox handlers all just recompute link line
        /// visibility.
        /// </summary>
        private void checkBoxExcellent_CheckedChanged_1(object sender, EventArgs e)
        {
            LinesVisibility();
        }

        private void checkBoxGood_CheckedChanged_1(object sender, EventArgs e)
        {
            LinesVisibility();
        }

        private void checkBoxWeak_CheckedChanged_1(object sender, EventArgs e)
        {
            LinesVisibility();
        }

        private void checkBoxRSSI_CheckedChanged_1(object sender, EventArgs e)
        {
            LinesVisibility();
        }

        private void panelPlanningEditor_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panelCheckboxes_Paint(object sender, PaintEventArgs e)
        {
        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {
        }

        private void buttonSearch_Click(object sender, EventArgs e)
        {
        }

        private void textBoxEnterSLCAddress_TextChanged_1(object sender, EventArgs e)
        {
        }

        private void textBoxEnterSLCAddress_Leave(object sender, EventArgs e)
        {
        }

        private void textBoxEnterSLCAddress_Enter(object sender, EventArgs e)
        {
        }

        private void label36_Click(object sender, EventArgs e)
        {
        }

        private void labelChild2Slot_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Anchoring all four sides makes the window resize with its container. Network stats are
        /// brought to the front, and the tooltip delay is set to zero so tips appear immediately.
        /// </summary>
        private void NetworkTopologyDetailed_Load(object sender, EventArgs e)
        {
            try
            {
                this.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                this.NetworkStats.BringToFront();

                setLargeFonts();

                //To implement tooltip.
                toolTip1.InitialDelay = 0;
            }
            catch
            {

            }
        }

        /// <summary>
        /// Switches the screen mode to full-screen topology before readjusting, then restores the
        /// saved UI state for the selected node.
        /// </summary>
        private void linkLabelDetailedView_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                WirelessPlugin.enumScreenNameAlpha3 = WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FULL_SCREEN;
                ReadjustScreen(true, true, true);
                RetrieveDiagnosticUIState();
            }
            catch
            {

            }
        }



        #endregion EVENT HANDLERS

        /// <summary>
        /// Reuses the loading form unless it is null or disposed; closing a modeless form disposes
        /// it, so a fresh one is created after a Close. Show(this) makes this window its owner.
        /// </summary>
        public void LoadingFormDisplay(bool bShow)
        {
            try
            {
                if (bShow)
                {
                    if (null == objLoadingStatusDisplayForm || objLoadingStatusDisplayForm.IsDisposed)
                    {
                        objLoadingStatusDisplayForm = new LoadingStatusDisplayForm();
                    }

                    // X is centred within the window's width only, while Y is centred and then
                    // offset by the window's top. Example: an 800x600 window at Y=100 with a
                    // 200x100 form gives x=300 and y=250+100=350.
                    int xValue = (base.Size.Width / 2) - (objLoadingStatusDisplayForm.Width / 2);
                    int yValue = (base.Size.Height / 2) - (objLoadingStatusDisplayForm.Height / 2);
                    yValue = yValue + base.Location.Y;

                    objLoadingStatusDisplayForm.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                    objLoadingStatusDisplayForm.Location = new System.Drawing.Point(xValue, yValue);
                    objLoadingStatusDisplayForm.Show(this);
                }
                else
                {
                    // Closing an already closed or never shown form is inside the swallowing
                    // catch.
                    if (null != objLoadingStatusDisplayForm)
                    {
                        objLoadingStatusDisplayForm.Close();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Shows a modal confirmation, then sends the enable or disable command to the selected
        /// gateway. Any other choice from the dialog does nothing.
        /// </summary>
        public void SetWeakLinkTroubles(bool bCurrentlyEnabled)
        {
            try
            {
                ReportWeakLinksEnable_Confirmation objUserConfirmation = new ReportWeakLinksEnable_Confirmation(bCurrentlyEnabled);

                objUserConfirmation.ShowDialog();

                if (ReportWeakLinks_StatusChangedFromWindow.ENABLE_NOW == objUserConfirmation.enumReportWeakLinks_StatusChangedFromWindow)
                {
                    
                    // On success the user is told, the popup is updated and the choice is recorded
                    // in the tracker, so later view-mesh calls prefer it over the gateway's value.
                    if (sendWeakLinkCommand(true , objWirelessNodeSelectedOnCommunicator))
                    {
                        MessageBox.Show("Reporting weak link troubles has been successfully enabled.",
                           "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        if (null != WirelessPlugin.objAdvancedFunctions)
                            WirelessPlugin.objAdvancedFunctions.ChangeWeakLinkTroubleStatus(true);
                        WeakLinksEnableDisableStatusTracker_Add(objWirelessNodeSelectedOnCommunicator.SerialNo , bEnable: true);
                    }
                    else
                    {
                        // A failed enable leaves the popup and the tracker unchanged and reports
                        // the error through the plugin's message display.
                        DiagnosticPlugin.DisplayMessageToUser____MOVED(PopupMessages____MOVED.WEAK_LINK_TROUBLE_REPORTING_ENABLE_FAILED,
                            DiagnosticPlugin.DisplayMessageType____MOVED.ERROR);
                    }
                }

                else if (ReportWeakLinks_StatusChangedFromWindow.DISABLE_NOW == objUserConfirmation.enumReportWeakLinks_StatusChangedFromWindow)
                {
                    
                    // The disable path mirrors enable: it updates the popup and tracker only after
                    // the command succeeds.
                    if (sendWeakLinkCommand(false , objWirelessNodeSelectedOnCommunicator))
                    {
                        MessageBox.Show("Reporting weak link troubles has been successfully disabled.",
                           "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        if (null != WirelessPlugin.objAdvancedFunctions)
                            WirelessPlugin.objAdvancedFunctions.ChangeWeakLinkTroubleStatus(false);

                        WeakLinksEnableDisableStatusTracker_Add(objWirelessNodeSelectedOnCommunicator.SerialNo , bEnable: false);
                    }
                    else
                    {
                        DiagnosticPlugin.DisplayMessageToUser____MOVED(PopupMessages____MOVED.WEAK_LINK_TROUBLE_REPORTING_DISABLE_FAILED,
                            DiagnosticPlugin.DisplayMessageType____MOVED.ERROR);
                    }
                }
            }
            catch
            {

            }
        }
    }
}
