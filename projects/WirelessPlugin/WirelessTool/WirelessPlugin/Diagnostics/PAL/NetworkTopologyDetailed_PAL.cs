/*
 * Switches the detailed diagnostics window between its topology view and its history, statistics
 * and third tab views. It also loads saved gateway history events from the active project, pulls
 * fresh history events from the selected node after an access check, asks for a node password, and
 * appends live event text with gateway-reboot handling. The combo box and tab handlers share
 * lazily created objects (retrieveHistoryEvent, mgr, m_frmEventManagementDisplay) with
 * RetrieveHistoryEvents. bISNewHistoryDataFetched tells fillEventsInDisplay whether its events
 * came from the device or from the project. nNewIndex and nPreviousIndex record the last handled
 * combo selection. Saved visibility flags restore the topology toolbar buttons on return to view
 * 0, and copyLiveEventTabVisibility remembers whether the statistics view hid the live events
 * window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
//using ALTAS;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Common;
using System.Linq;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.WirelessComm;
using ToolFramework;
using System.Threading;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    public partial class NetworkTopologyDetailed : CustomWindow, INavigationManager
    {
        public EventHandler lblCreateMeshNW_Click { get; set; }

        #region Genaric Methods

        /// <summary>
        /// Hands the infrastructure and root entity to the event display form, then prepares it
        /// from the events already assigned to it. It then embeds the form as a borderless, docked
        /// child of TabHistory. Returns 0 on success and -1 if any step throws, so a failure leaves
        /// the tab without the display rather than raising an error.
        /// </summary>
        private int fillEventsInDisplay(DiagnosticView.Presentation.EventManagementDisplayForm m_frmEventManagementDisplay)
        {
            try
            {
                m_frmEventManagementDisplay.m_objIToolInfrastructure = m_objIToolInfrastructure;
                m_frmEventManagementDisplay.m_objRootEntity = m_objRootEntity;
                m_frmEventManagementDisplay.Initialize();
                // bISNewHistoryDataFetched is true only after RetrieveHistoryEvents accepted
                // device data, so ReInitialize handles freshly fetched events. Every tab or combo
                // visit to the history view resets the flag, which routes saved project events
                // through Initialize.
                if (bISNewHistoryDataFetched == false)
                {
                    m_frmEventManagementDisplay.Initialize();
                }
                else
                    //code for new fetch and display
                    m_frmEventManagementDisplay.ReInitialize();
                m_frmEventManagementDisplay.ShowInTaskbar = false;
                m_frmEventManagementDisplay.Dock = DockStyle.Fill;
                // Must be false before the Add below, because WinForms rejects adding a top-level
                // form to another control's Controls collection.
                m_frmEventManagementDisplay.TopLevel = false;
                m_frmEventManagementDisplay.FormBorderStyle = FormBorderStyle.None;
                TabHistory.Controls.Add(m_frmEventManagementDisplay);
                // The form may already have been closed and disposed; calling Show on a disposed
                // form would throw, so it is only shown while still alive.
                if(m_frmEventManagementDisplay.IsDisposed == false)
                {
                    m_frmEventManagementDisplay.Show();
                }
                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Index 0 is the topology and planning view. Index 1 shows history on tab 0, index 2 shows
        /// statistics on tab 1 with its header panel, and index 3 shows tab 2. nNewIndex holds the
        /// last index handled here, so reselecting the same entry returns before any layout
        /// changes.
        /// </summary>
        void comboBoxGraphicalView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (nNewIndex == comboBoxGraphicalView.SelectedIndex)
            {
                return;
            }
            // Resets the layout pieces that differ between views to a neutral state; each case
            // below then shows, hides and orders only what its view needs.
            panelMainHolder.BorderStyle = BorderStyle.None;
            nwStatHeaderPanel.Hide();
            nwStatHeaderPanel.SendToBack();
            panQuickHelp.Visible = true;
            lnklblShowWindow.Show();

            // Set when view 2 hid the live events window. Clicking the link again on any change
            // away from that view restores the window. For example: view 2 with the window open
            // hides it and sets the flag, and a later switch to view 0 reopens it and clears the
            // flag.
            if (copyLiveEventTabVisibility)
            {
                lnklblShowWindow_LinkClicked(null, null);
                copyLiveEventTabVisibility= false;
            }

            nPreviousIndex = nNewIndex;
            nNewIndex = comboBoxGraphicalView.SelectedIndex;

            // Only a move into or out of view 0 saves or restores the three topology buttons;
            // moves among views 1, 2 and 3 skip this. Example: 0→2 saves the current visibility
            // and hides them, 2→3 leaves them hidden, and 3→0 puts back the values saved at 0→2.
            if ((nPreviousIndex == 0 && nNewIndex != 0) || (nPreviousIndex != 0 && nNewIndex == 0))
            {
                if (comboBoxGraphicalView.SelectedIndex != 0)
                {
                    bVisibilityOf_buttonViewMesh_BeforeSwitching = buttonViewMesh.Visible;
                    bVisibilityOf_linkLabelDetailedView_BeforeSwitching = linkLabelDetailedView.Visible;
                    bVisibilityOf_buttonViewSavedTopology_BeforeSwitching = buttonViewSavedTopology.Visible;

                    buttonViewMesh.Visible = false;
                    linkLabelDetailedView.Visible = false;
                    buttonViewSavedTopology.Visible = false;
                }
                else
                {
                    buttonViewMesh.Visible = bVisibilityOf_buttonViewMesh_BeforeSwitching;
                    linkLabelDetailedView.Visible = bVisibilityOf_linkLabelDetailedView_BeforeSwitching;
                    buttonViewSavedTopology.Visible = bVisibilityOf_buttonViewSavedTopology_BeforeSwitching;
                    panelMainHolder.BorderStyle = BorderStyle.FixedSingle;
                }

                // Runs only on these crossings to or from view 0, after the button visibility has
                // been saved or restored.
                RetrieveDiagnosticUIState();
            }   
            switch (comboBoxGraphicalView.SelectedIndex)
            {
                    
                case 0:
                    {
                        panelCheckboxes.SendToBack();
                        NetworkStats.SendToBack();

                        panelCheckboxes.Hide();
                        NetworkStats.Hide();

                        panelPlanningEditor.Show();
                        panelPlanningEditor.BringToFront();

                        WirelessPlugin.objDiagnosticPlugin.SetVisibilityOfToolbarsAndOthers(true);//For View ==> Topology to work

                        panelMainHolder.BorderStyle = BorderStyle.FixedSingle;

                        // Until a topology has been retrieved once, only the holder panel with its
                        // covering text box is shown and the overlays stay hidden. Afterwards the
                        // checkboxes, legend and planning editor are stacked above the holder,
                        // with the show-window link kept on top.
                        if (bRetreivedTopologyAtleastOnce == false)
                        {
                            panelMainHolder.Visible = true;
                            textBoxHidingText.Visible = true;
                            panelMainHolder.Show();
                            panelMainHolder.BringToFront();

                            panelCheckboxes.Hide();
                            panelLegend.Hide();
                            panelPlanningEditor.Hide();

                            panelCheckboxes.SendToBack();
                            panelLegend.SendToBack();
                            panelPlanningEditor.SendToBack();
                        }
                        else
                        {
                            panelMainHolder.Visible = true;
                            textBoxHidingText.Visible = false;
                            panelMainHolder.Show();
                            panelMainHolder.BringToFront();

                            panelCheckboxes.Show();
                            panelLegend.Show();
                            panelPlanningEditor.Show();

                            panelCheckboxes.BringToFront();
                            panelLegend.BringToFront();
                            panelPlanningEditor.BringToFront();

                            lnklblShowWindow.BringToFront();
                        }

                        lnklblShowWindow.Visible = true;
                        lnklblShowWindow.BringToFront();

                        break;
                    }


                case 1:
                    {
                        // The global feature marker is switched to HISTORY while the saved events
                        // load. The finally block puts the previous value back, including when the
                        // catch returns early.
                        FeatureUnderExecution featureBackUp = DiagnosticsGlobal.enumFeatureUnderExecution;
                        try
                        {
                            DiagnosticsGlobal.enumFeatureUnderExecution = FeatureUnderExecution.HISTORY;

                            panelCheckboxes.Hide();
                            panelLegend.Hide();

                            panelCheckboxes.SendToBack();

                            NetworkStats.Show();
                            NetworkStats.BringToFront();
                            NetworkStats.TabPages[0].Show();
                            NetworkStats.TabPages[0].Focus();
                            NetworkStats.TabPages[0].Show();
                            NetworkStats.SelectedTab = NetworkStats.TabPages[0];

                            // Created once and reused; RetrieveHistoryEvents checks and fills the
                            // same three fields, so whichever path runs first creates them.
                            if (retrieveHistoryEvent == null)
                            {
                                retrieveHistoryEvent = new DiagnosticView.Presentation.RetrieveHistoryEvent(m_objCommMgrLocal);
                            }
                            if (mgr == null)
                            {
                                mgr = new DiagnosticView.Business.EventManager();
                            }
                            if (m_frmEventManagementDisplay == null)
                            {
                                m_frmEventManagementDisplay = new DiagnosticView.Presentation.EventManagementDisplayForm();
                            }
                            // Marks the events about to be shown as project data, so
                            // fillEventsInDisplay takes its Initialize path.
                            bISNewHistoryDataFetched = false;
                            #region Fetching data from XML file
                            // Both branches replace EventEntities with the events saved in the
                            // project. Each visit to this view therefore shows the saved events,
                            // even if device events were displayed before.
                            if (m_frmEventManagementDisplay.EventEntities == null)
                            {
                                m_frmEventManagementDisplay.EventEntities = GetSavedGatewayEvents();
                                if (m_frmEventManagementDisplay.EventEntities.Count >= 0)
                                {
                                    fillEventsInDisplay(m_frmEventManagementDisplay);
                                }
                            }
                            else
                                if (m_frmEventManagementDisplay.EventEntities.Count >= 0)
                            {
                                m_frmEventManagementDisplay.EventEntities = GetSavedGatewayEvents();
                                if (m_frmEventManagementDisplay.EventEntities.Count >= 0)
                                {
                                    fillEventsInDisplay(m_frmEventManagementDisplay);
                                }
                            }
                            #endregion
                        }
                        catch (Exception)
                        {
                            // Any failure while loading or embedding leaves the view partly laid
                            // out and skips the break; the finally block still restores the
                            // feature marker.
                            return;
                        }
                        finally
                        {
                            DiagnosticsGlobal.enumFeatureUnderExecution = featureBackUp;
                        }
                        break;
                    }

                case 2:
                    {
                        // Only view 2 uses the statistics header panel; the reset at the top of
                        // this handler hid it for every other view.
                        nwStatHeaderPanel.Show();

                        panelCheckboxes.Hide();
                        panelLegend.Hide();

                        panelCheckboxes.SendToBack();

                        // Statistics are fetched only while bIsDataFetched is false. The save
                        // button is disabled right after that first fetch, and later visits reuse
                        // the data already on the tab.
                        if (!bIsDataFetched)
                        {
                            fetchStatsDisplay();
                            btnSaveStatsData.Enabled = false;
                        }

                        NetworkStats.Show();
                        NetworkStats.BringToFront();
                        NetworkStats.TabPages[1].Show();
                        NetworkStats.TabPages[1].Focus();
                        NetworkStats.TabPages[1].Show();
                         NetworkStats.SelectedTab = NetworkStats.TabPages[1];

                        // On high-DPI displays the full-screen link is hidden in this view.
                        if (bIsHigherDPI == true)
                        {
                            nwStatfullScreenLink.Visible = false;
                        }
                        nwStatHeaderPanel.BringToFront();

                        // The link reads strHideWindow while the live events window is open.
                        // Clicking it here closes the window to make room, and the flag lets the
                        // top of this handler reopen it when the user leaves the view.
                        if (lnklblShowWindow.Text == strHideWindow)
                        {
                            lnklblShowWindow_LinkClicked(null, null);
                            copyLiveEventTabVisibility = true;
                        }
                        else
                        {
                            copyLiveEventTabVisibility = false;
                        }
                            
                        lnklblShowWindow.Visible = true;
                        lnklblShowWindow.BringToFront();


                        break;
                    }

                case 3:
                    {
                        // Same lazy statistics fetch as view 2, but without the header panel, the
                        // save button or the live events handling.
                        if (!bIsDataFetched)
                        {
                            fetchStatsDisplay();
                        }

                        NetworkStats.Show();
                        NetworkStats.BringToFront();
                        NetworkStats.TabPages[2].Show();
                        NetworkStats.TabPages[2].Focus();
                        NetworkStats.TabPages[2].Show();
                        NetworkStats.SelectedTab = NetworkStats.TabPages[2];
                        break;
                    }
            }
        }

        /// <summary>
        /// Method to check whether access to the node selected on the communicator may continue, considering live events, recent locking attempts and password verification
        /// </summary>
        /// <returns>"true" if access may continue</returns>
        private bool CanContinueConsideringOnlineStatusAndPasswordCheck()
        {
            // Any exception in the lookups or checks below falls through to the final return, so a
            // failure denies access.
            try
            {
                //For BC switch, when live events are not active, then don't call password screen
                if (SerialCommLayer.IsLiveEventsActive == false)
                {
                    return true;
                }

                // FindLast picks the most recent locking record for the selected node's serial
                // number. The scanned node is passed along so the tracker can judge whether that
                // record is still recent enough.
                var objLastLockingAttempt = LockUnLockCommonTracker.Instance.lstLockingTracker.FindLast(lt => lt.strSerialNumber.Equals(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo));
                var objScannedNode = WirelessPlugin.objScanForm.giveWirelessNode(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo);

                //For BC switch, when last successful pairing is inside the given threshold, then don't call password screen

                if ((objLastLockingAttempt != null) && ((objLastLockingAttempt.enumLockStatus != LockStatus.NOT_SET) && (LockUnLockCommonTracker.Instance.LockingTracker_WithinInterval(objLastLockingAttempt, objScannedNode) == true)))
                {
                    return true;
                }

                return ScanForm.objPasswordManagement.AllowAccess(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator);
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Handles direct clicks on the statistics tabs with the same steps as combo views 1, 2 and
        /// 3. Tab 1 here does not show the header panel, touch the save button or hide the live
        /// events window. An index of -1, meaning no tab is selected, is ignored.
        /// </summary>
        private void NetworkStats_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (NetworkStats.SelectedIndex >= 0)
            {
                switch (NetworkStats.SelectedIndex)
                {

                    case 0:
                        {

                            // Same save-and-restore of the global feature marker as the history
                            // case in the combo handler, so the restore also happens on the early
                            // return from the catch.
                            FeatureUnderExecution featureBackUp = DiagnosticsGlobal.enumFeatureUnderExecution;
                            try
                            {
                                DiagnosticsGlobal.enumFeatureUnderExecution = FeatureUnderExecution.HISTORY;

                                panelCheckboxes.Hide();
                                panelLegend.Hide();

                                panelCheckboxes.SendToBack();

                                NetworkStats.Show();
                                NetworkStats.BringToFront();
                                NetworkStats.TabPages[0].Show();
                                NetworkStats.TabPages[0].Focus();
                                NetworkStats.TabPages[0].Show();
                                NetworkStats.SelectedTab = NetworkStats.TabPages[0];

                                if (retrieveHistoryEvent == null)
                                {
                                    retrieveHistoryEvent = new DiagnosticView.Presentation.RetrieveHistoryEvent(m_objCommMgrLocal);
                                }
                                if (mgr == null)
                                {
                                    mgr = new DiagnosticView.Business.EventManager();
                                }
                                if (m_frmEventManagementDisplay == null)
                                {
                                    m_frmEventManagementDisplay = new DiagnosticView.Presentation.EventManagementDisplayForm();
                                }
                                bISNewHistoryDataFetched = false;
                                #region Fetching data from XML file
                                if (m_frmEventManagementDisplay.EventEntities == null)
                                {
                                    m_frmEventManagementDisplay.EventEntities = GetSavedGatewayEvents();
                                    if (m_frmEventManagementDisplay.EventEntities.Count >= 0)
                                    {
                                        fillEventsInDisplay(m_frmEventManagementDisplay);
                                    }
                                }
                                else
                                    if (m_frmEventManagementDisplay.EventEntities.Count >= 0)
                                {
                                    m_frmEventManagementDisplay.EventEntities = GetSavedGatewayEvents();
                                    if (m_frmEventManagementDisplay.EventEntities.Count >= 0)
                                    {
                                        fillEventsInDisplay(m_frmEventManagementDisplay);
                                    }
                                }
                                #endregion
                            }
                            catch (Exception)
                            {
                                return;
                            }
                            finally
                            {
                                DiagnosticsGlobal.enumFeatureUnderExecution = featureBackUp;
                            }
                            break;
                        }

                    case 1:
                        {
                            panelCheckboxes.Hide();
                            panelLegend.Hide();

                            panelCheckboxes.SendToBack();

                            if (!bIsDataFetched)
                            {
                                fetchStatsDisplay();
                            }

                            NetworkStats.Show();
                            NetworkStats.BringToFront();
                            NetworkStats.TabPages[1].Show();
                            NetworkStats.TabPages[1].Focus();
                            NetworkStats.TabPages[1].Show();
                            NetworkStats.SelectedTab = NetworkStats.TabPages[1];
                            break;
                        }

                    case 2:
                        {
                            if (!bIsDataFetched)
                            {
                                fetchStatsDisplay();
                            }

                            NetworkStats.Show();
                            NetworkStats.BringToFront();
                            NetworkStats.TabPages[2].Show();
                            NetworkStats.TabPages[2].Focus();
                            NetworkStats.TabPages[2].Show();
                            NetworkStats.SelectedTab = NetworkStats.TabPages[2];
                            break;
                        }
                }

            }
        }
        #endregion
        /// <summary>
        /// Rebuilds history events from the project's DiagnosticView/GatewayEvents entity, which is
        /// loaded first. Consecutive DiagEvent rows make up one event. A Description ending in
        /// "&lt;" or "&lt;&gt;" starts a new event with its code, number and time. Each row
        /// containing ":" adds a field, and a row ending in "&gt;" closes the event and adds it to
        /// the list. Rows before any start row are skipped because entEvent is still null. A
        /// DateTime text that Convert.ToDateTime cannot parse throws out of this method.
        /// </summary>
        private List<EventEntities> GetSavedGatewayEvents()
        {
            List<EventEntities> colEvents = new List<EventEntities>();
            IProjectMgr objIProjectMgr = WirelessPlugin.m_objIProjectMgr;
            Entity objGatewayEventsEntity = objIProjectMgr.GetActiveProject().EntityCollection.GetEntity("DiagnosticView").EntityCollection.GetEntity("GatewayEvents");
            objIProjectMgr.LoadEntity(ref objGatewayEventsEntity);
            EventEntities entEvent = null;
            foreach (Entity objEventRow in objGatewayEventsEntity.EntityCollection)
            {
                if (objEventRow.Name == "DiagEvent")
                {
                    // A row ending in "<>" both starts and ends an event, so single-row events go
                    // through all three checks below in one pass.
                    if (objEventRow.GetPropertyValue("Description").EndsWith("<>") || objEventRow.GetPropertyValue("Description").EndsWith("<"))
                    {
                        entEvent = new EventEntities();
                        entEvent.EventName = objEventRow.GetPropertyValue("Event Code");
                        entEvent.EventId = objEventRow.GetPropertyValue("EventNumber");
                        entEvent.TimeStamp = Convert.ToDateTime(objEventRow.GetPropertyValue("DateTime"));
                    }
                    // The field name is the text before the first colon. Example: "Node:12<"
                    // splits into ["Node","12<"] and adds Node = "12" once TrimEnd strips the
                    // marker.
                    if (entEvent != null && objEventRow.GetPropertyValue("Description").Contains(":"))
                    {
                        string[] strDescArray = 
                        objEventRow.GetPropertyValue("Description").Split(':');

                        // More than one colon means the value itself contains colons, so the
                        // remaining pieces are joined back together. Example: "Time:10:30>" splits
                        // into three pieces, giving payload "10:30>:". Trimming the trailing colon
                        // leaves "10:30>", and TrimEnd then stores Time = "10:30".
                        if (strDescArray.Length > 2)
                        {
                            string strPayload = string.Empty;

                            for (int i = 1; i <= strDescArray.Length - 1; i++)
                            {
                                strPayload += strDescArray[i] + ":";
                            }

                            if (strPayload[strPayload.Length - 1].Equals(':'))
                            {
                                strPayload = strPayload.TrimEnd(':');
                            }

                            entEvent.AddField(strDescArray[0], strPayload.TrimEnd('<', '>'));
                        }
                        else
                        {
                            entEvent.AddField(strDescArray[0], strDescArray[1].TrimEnd('<', '>'));
                        }
                    }
                    // The closing marker hands the finished event to the result and clears
                    // entEvent. Rows that come after it, without a new start marker, add no
                    // fields.
                    if (entEvent != null && objEventRow.GetPropertyValue("Description").EndsWith(">"))
                    {
                        colEvents.Add(entEvent);
                        entEvent = null;
                    }
                }
            }
            return colEvents;
        }
        /// <summary>
        /// Returns a copy of the first 7 bytes of a history buffer, which RetrieveHistoryEvents
        /// passes to getGatewayTime. A null buffer or one shorter than 7 bytes throws inside the
        /// try and yields null.
        /// </summary>
        private byte[] fillGatewayTimeForHistory(byte[] bHistorData)
        {
            try
            {
                byte[] bTime = new byte[7];
                for (int i = 0; i < 7; i++)
                {
                    bTime[i] = bHistorData[i];
                }
                return bTime;
            }
            catch (Exception)
            {
                return null;
            }
        }
        /// <summary>
        /// Uses the same access rule as CanContinueConsideringOnlineStatusAndPasswordCheck, without
        /// its live-events shortcut. Once access is granted, it pauses scanning, waits 4 s, and
        /// shows the retrieval dialog modally. When the dialog returns OK, it reshapes the received
        /// buffers, parses them into events and shows them on the history tab. The finally block
        /// runs even when access is denied, so that path also waits 4 s before scanning resumes.
        /// </summary>
        public void RetrieveHistoryEvents()
        {
            try
            {
                var objLastLockingAttempt = LockUnLockCommonTracker.Instance.lstLockingTracker.FindLast(lt => lt.strSerialNumber.Equals(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo));
                var objScannedNode = WirelessPlugin.objScanForm.giveWirelessNode(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo);

                if (((objLastLockingAttempt != null) && (objLastLockingAttempt.enumLockStatus != LockStatus.NOT_SET) && (LockUnLockCommonTracker.Instance.LockingTracker_WithinInterval(objLastLockingAttempt, objScannedNode) == true))
                    || ScanForm.objPasswordManagement.AllowAccess(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator))
                {
                    this.Cursor = Cursors.WaitCursor;
                    mHandler.switchScanEvent(false);
                    Thread.Sleep(4000);
                    if (retrieveHistoryEvent == null)
                    {
                        retrieveHistoryEvent = new DiagnosticView.Presentation.RetrieveHistoryEvent(m_objCommMgrLocal);
                    }
                    if (mgr == null)
                    {
                        mgr = new DiagnosticView.Business.EventManager();
                    }
                    if (m_frmEventManagementDisplay == null)
                    {
                        m_frmEventManagementDisplay = new DiagnosticView.Presentation.EventManagementDisplayForm();
                    }
                    if (retrieveHistoryEvent != null && objWirelessNodeSelectedOnCommunicator != null)
                    {
                        retrieveHistoryEvent.nodeGlobal = objWirelessNodeSelectedOnCommunicator;
                    }

                    retrieveHistoryEvent.ShowInTaskbar = false;
                    if (retrieveHistoryEvent.ShowDialog() == DialogResult.OK)
                    {
                        // Marks the events as freshly fetched so fillEventsInDisplay takes its
                        // ReInitialize path.
                        bISNewHistoryDataFetched = true;
                        m_objEventEntitiesListHistory = retrieveHistoryEvent.m_objEventEntitiesList;
                        // Bytes 0 to 6 of the first buffer carry the gateway time, which sets
                        // mgr.gatewayDateTime before the events are parsed.
                        byte[] bTime = fillGatewayTimeForHistory(m_objEventEntitiesListHistory[0]);
                        mgr.gatewayDateTime = mgr.getGatewayTime(bTime);
                        // The first buffer is replaced by its bytes from index 8 onward, so bytes
                        // 0 to 7 never reach ParseEvents. Example: a 20-byte first buffer becomes
                        // the 12 bytes at indexes 8 to 19. A buffer shorter than 8 bytes gives a
                        // negative array size, which throws and is logged.
                        bTime = new byte[m_objEventEntitiesListHistory[0].Length - 8];
                        for (int i = 0, j = 8; j < m_objEventEntitiesListHistory[0].Length;)
                        {
                            bTime[i] = m_objEventEntitiesListHistory[0][j];
                            j++; i++;
                        }
                        m_objEventEntitiesListHistory[0] = new byte[bTime.Length];
                        bTime.CopyTo(m_objEventEntitiesListHistory[0], 0);

                        // The last buffer loses its final 4 bytes; for example, 30 bytes become
                        // 26. If the list holds only one buffer, both trims apply to it: the first
                        // 8 bytes go above and the last 4 bytes go here.
                        bTime = new byte[m_objEventEntitiesListHistory[m_objEventEntitiesListHistory.Count - 1].Length - 4];

                        for (int i = 0; i < (m_objEventEntitiesListHistory[m_objEventEntitiesListHistory.Count - 1].Length - 4); i++)
                        {
                            bTime[i] = m_objEventEntitiesListHistory[m_objEventEntitiesListHistory.Count - 1][i];
                        }

                        m_objEventEntitiesListHistory[m_objEventEntitiesListHistory.Count - 1] = new byte[bTime.Length];
                        bTime.CopyTo(m_objEventEntitiesListHistory[m_objEventEntitiesListHistory.Count - 1], 0);
                        List<EventEntities> objEventEntities = mgr.ParseEvents(m_objEventEntitiesListHistory, true);
                        if (m_frmEventManagementDisplay != null)
                        {
                            m_frmEventManagementDisplay.EventEntities = objEventEntities;
                            fillEventsInDisplay(m_frmEventManagementDisplay);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than shown. The finally block still resumes scanning
                // and resets the cursor.
                WirelessPlugin.Log("NetworkTopologyDetailed_LiveEventsAndStats.cs", 
                    "RetrieveHistoryEvents", ex, enmExceptionType.General, ex.ToString());
            }
            finally
            {
                Thread.Sleep(4000);
                this.Cursor = Cursors.Default;
                mHandler.switchScanEvent(true);
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = false;
            }
        }
        /// <summary>
        /// Shows the password dialog modally and checks the entered text against the selected node.
        /// It maps SUCCESS to AUTHENTICATED, E_TIMEOUT to COMMUNICATION_ERROR and any other result
        /// to WRONG, and a cancelled dialog gives CANCELED. NONE comes back when objScanForm is
        /// null or anything throws. The cursor is reset in every case.
        /// </summary>
        private PasswordAuthenticationResult AuthenticatePassword()
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;

                if (WirelessPlugin.objScanForm != null)
                {
                    PasswordForm objDialog = new PasswordForm();
                    // lableText is static, so it is set before ShowDialog for the dialog to
                    // display this prompt.
                    PasswordForm.lableText = strVerificationPwd;
                    objDialog.ShowDialog();

                    // The cancel state is read from a static flag on ScanForm after the dialog
                    // closes, not from the dialog's own result.
                    if (ScanForm.bIsPasswordCancelled == false)
                    {
                        EResult enumResult = WirelessPlugin.objScanForm.passwordVerification(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator, PasswordForm.strFactoryPWText);
                        if (enumResult == EResult.SUCCESS)
                        {
                            return PasswordAuthenticationResult.AUTHENTICATED;
                        }
                        else if (enumResult == EResult.E_TIMEOUT)
                        {
                            return PasswordAuthenticationResult.COMMUNICATION_ERROR;
                        }
                        else
                        {
                            return PasswordAuthenticationResult.WRONG;
                        }
                    }
                    else
                    {
                        return PasswordAuthenticationResult.CANCELED;
                    }
                }

            }
            catch
            {
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
            return PasswordAuthenticationResult.NONE;
        }
        /// <summary>
        /// Can be called from any thread. On a worker thread it re-enters itself through Invoke and
        /// waits until the UI thread has finished.
        /// </summary>
        public void AddLiveEventsDetails(string strDetails, string gtwSerialNo = "")
        {
            if (this.InvokeRequired)
            {
                deltypeAddLiveEventsDetails d = new deltypeAddLiveEventsDetails(AddLiveEventsDetails);
                // The marshalled call passes both strDetails and gtwSerialNo to the UI thread.
                this.Invoke(d, new object[] { strDetails, gtwSerialNo });
            }
            else
            {
                #region Variables
                // Each non-empty line of the incoming text is one record, and each record is split
                // on ToolGlobals.strDelimiter into separate list entries.
                var strRecords = strDetails.Split('\n');
                #endregion
                for (int nIndex = 0; nIndex < strRecords.Length; nIndex++)
                {
                    if (strRecords[nIndex] != null && strRecords[nIndex].Length > 0)
                    {
                        var strFields = strRecords[nIndex].Split(ToolGlobals.strDelimiter);
                        // Fields are inserted at index 0 from last to first, so each record
                        // appears above older entries in its own order. Example: fields A, B, C
                        // are inserted as C, then B, then A, and the list then reads A, B, C at
                        // the top.
                        for (int nFieldIndex = strFields.Length - 1;nFieldIndex >= 0;nFieldIndex--)
                        {
                            lstLiveEvents.Items.Insert(0, strFields[nFieldIndex]);
                        }                       
                        lstLiveEvents.SetSelected(0, true);
                        // Reboot notices are acted on only outside the create-mesh-network screens
                        // and only for records containing the gateway-rebooted text.
                        if ((WirelessPlugin.enumScreenNameAlpha3 != WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK && WirelessPlugin.enumScreenNameAlpha3 != WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK_FULL_SCREEN_TOPOLOGY) && (strRecords[nIndex].Contains(DiagnosticView.Presentation.ControlStrings.GATEWAY_REBOOTED)))
                        {
                            if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress == false)
                            {
                                // If no firmware update is running but a mesh update or its
                                // commands are, the reboot ends that session. The flags and
                                // session validity are cleared, the firmware version combo is
                                // enabled again, and the update UI is refreshed. Returning here
                                // skips any remaining records in strDetails.
                                if(WirelessPlugin.objScanForm.bIsMeshUpdateInProgress || WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress)
                                {
                                    WirelessPlugin.objScanForm.bIsMeshUpdateInProgress = false;
                                    WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress = false;
                                    WirelessPlugin.objScanForm.bIsMUSessionValid = false;
                                    WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.cmbBoxFirmwareVersion.IsEnabled = true;
                                    WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.RefreshOverTheMeshUpdateUserControlUI(false, true);
                                    // Processes pending window messages so the refreshed update UI
                                    // repaints before the method returns.
                                    Application.DoEvents();
                                    return;
                                }
                            }
                            // Given a gateway serial and a non-empty list of meshes in range, a
                            // reboot of a gateway whose mesh reached UpdateSucceeded refreshes the
                            // update UI and turns off the reboot message. If none of them matches,
                            // nothing is shown for this record.
                            if (!String.IsNullOrEmpty(gtwSerialNo) && WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl != null && WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange != null && WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.Count > 0)
                            {
                                if (WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.Any(mesh => mesh.GatewaySerialNo == gtwSerialNo && mesh.Status == MeshOverallStatus.UpdateSucceeded))
                                {
                                    WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.RefreshOverTheMeshUpdateUserControlUI(true, false);
                                    WirelessPlugin.objDiagnosticPlugin.bShowGatewayRebootMessage = false;
                                    Application.DoEvents();                                    
                                }
                            }
                            else if (WirelessPlugin.objDiagnosticPlugin.bShowGatewayRebootMessage)
                            {
                                MessageBox.Show(DiagnosticView.Presentation.ControlStrings.GATEWAY_REBOOTED, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            
                        } 
                    }
                }
            }
        }

        /// <summary>
        /// Result of AuthenticatePassword: NONE when no dialog could be shown or an exception
        /// occurred, CANCELED when the user dismissed the dialog, and the other three values from
        /// the node's password verification.
        /// </summary>
        public enum PasswordAuthenticationResult { NONE, AUTHENTICATED, COMMUNICATION_ERROR, WRONG, CANCELED };

    }
}
