using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

using ToolFramework;

//using Honeywell.AFE.CoreFoundationObjects;
//using Infragistics.Win.UltraWinDock;
//using Infragistics.Win.UltraWinTabControl;
//using Honeywell.AFE.PortIntegrationEmulator;

using Honeywell.WirelessTool.WirelessInterfaces;
//using doSmart.dockSmart;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
//using Honeywell.WirelessTool.PlanningEditorAdapter;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : ToolFramework.IPlugin, Honeywell.WirelessTool.WirelessInterfaces.IWirelessViewPlugin
    {
        #region Event Handling

        #region Menu Handlers
        public void MenuEventHandler(Object objd, EventArgs e)
        {
            string strMethod = "MenuEventHandler";
            ToolFramework.CustomMenuItem itm = (ToolFramework.CustomMenuItem)objd;

            try
            {
                // The Tag wins over MenuCode whenever it is set. If the Tag text does not parse,
                // TryParse leaves the code at 0, which runs the ribbon button refresh below and
                // matches no case in the switch.
                int iMenuCode = -1;
                if(itm.Tag != null)
                    int.TryParse(itm.Tag.ToString(), out iMenuCode);
                else
                    iMenuCode= itm.MenuCode;
                // Enabling/Disabling buttons on Ribbon Bar
                if(iMenuCode==0)
                    EnableDisableButtons();

                switch (iMenuCode)
                {
                    case 1430:
                        try
                        {
                            // Version 2 handling covers firmware whose version text starts with
                            // "2." and anything at 3.0 or above. For example, "2.5" gives
                            // bIsVersion2 true and bIsVersion3Onwards false, "3.1" gives both
                            // true, and "1.4" gives both false.
                            if (nodeGlobal.strSoftwareVersion.StartsWith("2.") || new System.Version(nodeGlobal.strSoftwareVersion).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                            {
                                ToolGlobals.bIsVersion2 = true;
                            }
                            else
                            {
                                ToolGlobals.bIsVersion2 = false;
                            }
                            if (new System.Version(nodeGlobal.strSoftwareVersion).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                            {
                                ToolGlobals.bIsVersion3Onwards = true;
                            }
                            else
                            {
                                ToolGlobals.bIsVersion3Onwards = false;
                            }
                        }
                        catch
                        {
                            ToolGlobals.bIsVersion2 = true;
                        }

                        DiagnosticsGlobal.enumFeatureUnderExecution = FeatureUnderExecution.TOPOLOGY;

                        // ShowLiveEventsStopMessage always returns Yes, so this branch always
                        // runs. Callers still test for Cancel so that they keep working if the
                        // prompt ever returns it.
                        if (ShowLiveEventsStopMessage() != DialogResult.Cancel)
                        {
                            RemovePropertyWindowContentForm();
                            RetrieveTopology(DiagnosticsGlobal.objGatewayConnected,true);
                        }
                        break;
                    case 1420:
                        try
                        {
                            // Same version classification as the topology command: "2.x" or 3.0
                            // and above count as version 2, and only 3.0 and above count as
                            // version 3 onwards.
                            if (nodeGlobal.strSoftwareVersion.StartsWith("2.") || new System.Version(nodeGlobal.strSoftwareVersion).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                            {
                                ToolGlobals.bIsVersion2 = true;
                            }
                            else
                            {
                                ToolGlobals.bIsVersion2 = false;
                            }
                            if (new System.Version(nodeGlobal.strSoftwareVersion).CompareTo(ToolGlobals.verFirmwareVersion_3_0) >= 0)
                            {
                                ToolGlobals.bIsVersion3Onwards = true;
                            }
                            else
                            {
                                ToolGlobals.bIsVersion3Onwards = false;
                            }
                        }
                        catch
                        {
                            ToolGlobals.bIsVersion2 = true;
                        }

                        DiagnosticsGlobal.enumFeatureUnderExecution = FeatureUnderExecution.HISTORY;
                        ClearNetworkStatusMessage();
                        enumCurrentFeature = CurrentFeature.NONE;
                        bIsEventFromMenu = true;                        

                        if (ShowLiveEventsStopMessage() != DialogResult.Cancel)
                        {                            
                            RemovePropertyWindowContentForm();

                            Presentation.RetrieveHistoryEvent frmEventRetrieval = new Presentation.RetrieveHistoryEvent(m_objCommMgr);
                            frmEventRetrieval.nodeGlobal = nodeGlobal;
                            frmEventRetrieval.m_objEventEntitiesList = m_objEventEntitiesList;
                            frmEventRetrieval.m_objWirelessPacket = m_objWirelessPacket;
                            // Results are taken only when the user confirms with OK. On any other
                            // result the old event list and packet stay as they were, and
                            // bIsEventFromMenu stays true.
                            if (frmEventRetrieval.ShowDialog() == DialogResult.OK)
                            {
                                // The packet is dropped once the dialog has handed back its entity
                                // list, so the next retrieval dialog starts without a stale
                                // packet.
                                m_objWirelessPacket = null;
                                m_objEventEntitiesList = frmEventRetrieval.m_objEventEntitiesList;
                                Business.EventManager objEventManager = new Business.EventManager();
                                // As the topology screen reads the upload: the gateway's time (7
                                // bytes) and a spare byte lead the first record, 4 bytes follow the last.
                                objEventManager.gatewayDateTime = objEventManager.getGatewayTime(m_objEventEntitiesList[0].Take(7).ToArray());
                                m_objEventEntitiesList[0] = m_objEventEntitiesList[0].Skip(8).ToArray();
                                m_objEventEntitiesList[m_objEventEntitiesList.Count - 1] = m_objEventEntitiesList[m_objEventEntitiesList.Count - 1].Take(m_objEventEntitiesList[m_objEventEntitiesList.Count - 1].Length - 4).ToArray();
                                List<EventEntities> lstEvents = objEventManager.ParseEvents(m_objEventEntitiesList,true);
                                // The event display is a single MDI child that is created on first
                                // use. Later retrievals only swap its data and call ReInitialize,
                                // so no second window is opened.
                                if (m_frmEventManagementDisplay == null)
                                {
                                    m_frmEventManagementDisplay = new Honeywell.WirelessTool.DiagnosticView.Presentation.EventManagementDisplayForm();
                                    m_objIMainFrame.SetMainFrameMDIChild(m_frmEventManagementDisplay);
                                    m_frmEventManagementDisplay.EventEntities = lstEvents;
                                    m_frmEventManagementDisplay.WindowState = FormWindowState.Maximized;
                                    m_frmEventManagementDisplay.m_objIToolInfrastructure = m_objIToolInfrastructure;
                                    m_frmEventManagementDisplay.m_objRootEntity = m_objRootEntity;
                                    m_frmEventManagementDisplay.m_DiagPlugin = this;
                                    m_frmEventManagementDisplay.Initialize();
                                    m_frmEventManagementDisplay.ShowInTaskbar = false;
                                    m_frmEventManagementDisplay.Show();
                                }
                                else
                                {
                                    m_frmEventManagementDisplay.EventEntities = lstEvents;
                                    m_frmEventManagementDisplay.m_objIToolInfrastructure = m_objIToolInfrastructure;
                                    m_frmEventManagementDisplay.m_objRootEntity = m_objRootEntity;
                                    m_frmEventManagementDisplay.m_DiagPlugin = this;
                                    m_frmEventManagementDisplay.ReInitialize();
                                }
                                bIsEventFromMenu = false;
                                m_CurrentFormState = CurrentState.HISTORY_EVENTS;
                            }
                        }
                        break;
                    case 1421:
                        {
                            if (!StartNodeScan())
                                break;
                        }
                        break;
                    case 1423:
                        // The net effect is this: a commissioning gateway always shows
                        // commissioning mode, and every other case shows normal mode.
                        // bIsNormalModeGateway never changes the result.
                        if (bIsCommGatewaySelected && !bIsNormalModeGateway)
                            this.objCommonProperties.strNetworkState = ControlStrings.COMMISSIONING_MODE;
                        else if (!bIsCommGatewaySelected && bIsNormalModeGateway)
                            this.objCommonProperties.strNetworkState = ControlStrings.NORMAL_MODE;
                        else if (bIsCommGatewaySelected)
                            this.objCommonProperties.strNetworkState = ControlStrings.COMMISSIONING_MODE;
                        else
                            this.objCommonProperties.strNetworkState = ControlStrings.NORMAL_MODE;

                        AddPropertiesForm();
                        // AddPropertiesForm may leave propForm null. In that case only
                        // objCommonProperties carries the new state.
                        if (propForm != null)
                            propForm.UpdateNetworkState(objCommonProperties.strNetworkState);
                        break;

                    case 1422:
                        DiagnosticsGlobal.enumFeatureUnderExecution = FeatureUnderExecution.HISTORY_VIEWER;
                        ClearNetworkStatusMessage();
                        bIsEventFromMenu = true;

                        if (ShowLiveEventsStopMessage() != DialogResult.Cancel)
                        {
                            RemovePropertyWindowContentForm();
                            // This follows the same single-instance rule as the history retrieval
                            // command. The display is fed from saved gateway events instead of a
                            // fresh retrieval.
                            if (m_frmEventManagementDisplay == null)
                            {
                                m_frmEventManagementDisplay = new Honeywell.WirelessTool.DiagnosticView.Presentation.EventManagementDisplayForm();
                                m_objIMainFrame.SetMainFrameMDIChild(m_frmEventManagementDisplay);
                                m_frmEventManagementDisplay.EventEntities = GetSavedGatewayEvents();
                                m_frmEventManagementDisplay.WindowState = FormWindowState.Maximized;
                                m_frmEventManagementDisplay.m_DiagPlugin = this;
                                m_frmEventManagementDisplay.ShowInTaskbar = false;
                                m_frmEventManagementDisplay.Show();
                            }
                            else
                            {
                                m_frmEventManagementDisplay.EventEntities = GetSavedGatewayEvents();
                                m_frmEventManagementDisplay.m_DiagPlugin = this;
                                m_frmEventManagementDisplay.ReInitialize();
                            }
                            m_CurrentFormState = CurrentState.HISTORY_EVENTS;
                            bIsEventFromMenu = false;
                        }
                        break;
                    case 1424:
                        ClearNetworkStatusMessage();
                        bIsEventFromMenu = true;

                        if (ShowLiveEventsStopMessage() != DialogResult.Cancel)
                        {
                            // Snapshots are downloaded only while the Mesh Wireless view is the
                            // active MDI child, which is recognised by its window title. Otherwise
                            // the user is told to switch views and no state changes.
                            if (!((Form)m_objIMainFrame).ActiveMdiChild.Text.Contains(MESH_WIRELESS))
                            {
                                DisplayMessageToUser____MOVED(ControlStrings.SWITCH_TO_MESH_WIRELESS, DisplayMessageType____MOVED.INFORMATION);
                            }
                            else
                            {
                                enumCurrentFeature = CurrentFeature.SNAPSHOTS;
                                InitiateSnapshots();
                                m_CurrentFormState = CurrentState.SNAPSHOT;
                                bIsEventFromMenu = false;
                            }
                        }

                        break;
                    case 1425:
                        ClearNetworkStatusMessage();
                        bIsEventFromMenu = true;

                        if (ShowLiveEventsStopMessage() != DialogResult.Cancel)
                        {
                            enumCurrentFeature = CurrentFeature.SAVE_SNAPSHOT;
                            SaveSnapshots();                            
                            bIsEventFromMenu = false;
                        }
                        break;
                    case 1429:
                        // The item reads End Communication Mode once the gateway is in it (EnableDisableButtons).
                        if (bGateModeEndComm)
                            StopCommissioningHandle();
                        else
                            StartCommissioningHandle();
                        break;
                    case 1427:
                        {
                            if (MessageBox.Show(PopupMessages____MOVED.REMOVE_LOST_DEVICES, PopupMessages____MOVED.MESH_WIRELESS, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                            {
                                bool bDeleted = false;

                                if (lstRemovedEntities != null)
                                {
                                    // Each removal is attempted on its own. A failure on one
                                    // entity is ignored and does not stop the rest, and bDeleted
                                    // becomes true if at least one removal succeeds.
                                    foreach (Entity objEntity in lstRemovedEntities)
                                    {
                                        try
                                        {
                                            lstNetworkTopologyEntities.Remove(objEntity);
                                            WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(objEntity);
                                            bDeleted = true;
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    // The pending list is replaced after the sweep, so a device
                                    // that failed to remove is not retried on the next click.
                                    lstRemovedEntities = new List<Entity>();
                                }

                                if (bDeleted)
                                    DisplayMessageToUser____MOVED(PopupMessages____MOVED.LOST_DEVICES_REMOVED,DisplayMessageType____MOVED.INFORMATION);
                                else
                                    DisplayMessageToUser____MOVED(PopupMessages____MOVED.NO_DEVICES_REMOVED,DisplayMessageType____MOVED.INFORMATION);
                                // The lost-device flag is cleared whenever the user answers Yes,
                                // even if nothing was removed.
                                m_bIsDeviceLost = false;
                            }
                        }
                        break;
                }


            }
            catch (System.Exception ex)
            {
                // Any failure in a command is logged and reported as a generic error, so a faulty
                // menu action does not escape to the framework.
                this.m_objIExceptionMgr.HandleInfo(strFileName, strMethod, ex.Message, ToolFramework.enmExceptionType.Error, "");
                DisplayMessageToUser____MOVED(PopupMessages____MOVED.UNABLE_TO_PROCESS_REQUEST, DisplayMessageType____MOVED.ERROR);
            }
            finally
            {
                // The network status line is redrawn after every menu click, including failed ones
                // and menu codes that have no case here.
                DisplayNetworkStatusMessage();
            }
        }
        #endregion

        #region START &STOP COMM MODE Handlers
        /// <summary>
        /// Both the start and stop commissioning paths mark network topology as the current feature
        /// before any dialog is shown.
        /// </summary>
        private void CommissioningCommonHandle()
        {
            enumCurrentFeature = CurrentFeature.NETWORK_TOPOLOGY;
        }
        public void StartCommissioningHandle()
        {
            CommissioningCommonHandle();
            Presentation.Start_Commissioning frmStartCommMode = new Honeywell.WirelessTool.DiagnosticView.Presentation.Start_Commissioning(m_objCommMgr,nodeGlobal);
            frmStartCommMode.bEndCommRequest = false;
            if (frmStartCommMode.ShowDialog() == DialogResult.OK)
            {
                // If the dialog ended because an end request was already started, the form may
                // already be disposed, so it is closed only when it is still alive.
                if (frmStartCommMode.bIsEndInitiated)
                {
                    if (!frmStartCommMode.IsDisposed)
                        frmStartCommMode.Close();
                }
                else
                {
                    frmStartCommMode.Close();

                    // Buttons are refreshed after the commissioning flag is set, so the ribbon
                    // reflects commissioning mode before live events start.
                    bIsCommGatewaySelected = true;
                    EnableDisableButtons();

                    StartLiveEvents();
                    bLiveEventsStarted = true;
                    
                    m_CurrentFormState = CurrentState.NETWORK_TOPOLOGY;
                }
            }
            // The commissioning process call runs whatever the dialog returned, including Cancel,
            // and it runs after the form has been closed.
            frmStartCommMode.StartCommissioningProcess();
        }
        public void StopCommissioningHandle()
        {
            CommissioningCommonHandle();
            Honeywell.WirelessTool.DiagnosticView.Presentation.Start_Commissioning frmStartCommMode = null;
            if (MessageBox.Show(PopupMessages____MOVED.CHANGE_GATEWAY_TO_NORMAL_QN, PopupMessages____MOVED.MESH_WIRELESS, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                frmStartCommMode = new Honeywell.WirelessTool.DiagnosticView.Presentation.Start_Commissioning(m_objCommMgr,nodeGlobal);
                frmStartCommMode.bEndCommRequest = true;
                // A stop counts as done either on OK or once the end request has begun, even if
                // the dialog was dismissed another way.
                if ((frmStartCommMode.ShowDialog() == DialogResult.OK) || (frmStartCommMode.bIsEndInitiated))
                {
                    frmStartCommMode.Close();
                    // The topology is refreshed before live events restart, and the mode flags are
                    // switched to normal only after both steps.
                    RetrieveNetworkTopology(nodeGlobal, false);                  

                    StartLiveEvents();

                    m_CurrentFormState = CurrentState.NETWORK_TOPOLOGY;                   
                    bLiveEventsStarted = true;
                    bIsCommGatewaySelected = false;
                    bIsPreAllocatedGatewaySelected = false;
                    bIsNormalModeGateway = true;
                }
            }
            // The stop process runs only when the user answered Yes. Otherwise no form exists.
            if (frmStartCommMode != null)
            frmStartCommMode.StopCommissioningProcess();
        }
        #endregion END Handlers

        #region Live Events Start/Stop Commons

        private DialogResult ShowLiveEventsStopMessage()
        {
            return DialogResult.Yes;
        }

#if REPEATED_DECLARATION // declared in DiagnosticPlugin.NestedTypes.cs
        delegate void HandleStopLiveEventsMessageFreeze_Callback(bool bBeforeStop);
#endif
        /// <summary>
        /// The main function which freezes the ActiveMdiChild whenever stop live events started.
        /// </summary>
        /// <param name="bBeforeStop"></param>
        void HandleStopLiveEventsMessageFreeze(bool bBeforeStop)
        {
                // The freeze form and cursor must be handled on the thread that owns the docking
                // control. Invoke is synchronous, so the background caller waits until the UI work
                // returns.
                if (m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    HandleStopLiveEventsMessageFreeze_Callback mycallBack = new HandleStopLiveEventsMessageFreeze_Callback(HandleStopLiveEventsMessageFreeze);
                    m_objDockingMgr.OuterControl.Invoke(mycallBack, new object[] { bBeforeStop });
                }
                else
                {
                    HandleStopLiveEventsMessageFreeze_Delegated(bBeforeStop);
                }
            
        }

        //This function is added to freeze the UI when ever stop live events start and post completition it will stop the freeze.
        /// <summary>
        /// Function that embeds the rest of the function
        /// This is the delegated function that will process the actual task of this function.
        /// </summary>
        /// <param name="bBeforeStop"></param>
        void HandleStopLiveEventsMessageFreeze_Delegated(bool bBeforeStop)
        {

            try
            {
                if (bBeforeStop)
                {
                    // With no active MDI child, nothing is frozen and no status form is shown.
                    if (((Form)m_objIMainFrame).ActiveMdiChild != null)
                    {
                        ((Form)m_objIMainFrame).ActiveMdiChild.Refresh();
                        ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.WaitCursor;

                        if (frmLiveEventsMessage == null)
                        {
                            frmLiveEventsMessage = new LiveEventsStatusMessageForm();
                            // Shown without blocking: the stop runs after this call, and the
                            // bBeforeStop false path closes the form.
                            frmLiveEventsMessage.Show();
                        }
                        else if (!frmLiveEventsMessage.IsDisposed)
                            frmLiveEventsMessage.Show();
                    }
                }
                else
                {
                    if (((Form)m_objIMainFrame).ActiveMdiChild != null)
                    {
                        ((Form)m_objIMainFrame).ActiveMdiChild.Refresh();
                        ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.Default;

                        if (frmLiveEventsMessage != null)
                        {
                            // The reference is cleared after Close, so the next stop creates a new
                            // status form rather than reusing a closed one.
                            frmLiveEventsMessage.Close();
                            frmLiveEventsMessage = null;
                        }
                    }
                }
            }
            catch(Exception)
            {
                // Whatever fails, the cursor is put back to Default so the window is not left
                // showing a wait cursor.
                if (((Form)m_objIMainFrame).ActiveMdiChild != null)
                {
                    ((Form)m_objIMainFrame).ActiveMdiChild.Refresh();
                    ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.Default;

                }
            }
        }
        public EResult StopLiveEvents()
        {
            DiagnosticsGlobal.enumFeatureUnderExecution = FeatureUnderExecution.NONE;

            m_lstDeviceExtraProperties = new List<DeviceSpecificExtraProperties>();

            // Each stop builds a fresh manager over the current topology and packet lists. Device
            // extra properties are reset to an empty list first.
            m_objLiveEventsManager = new Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager(dtNetworkTopology,
                                                                                                        m_lstWirelessLiveEventsPackets,
                                                                                                        m_objCommMgr,
                                                                                                        nodeGlobal,
                                                                                                        this.objCommonProperties,
                                                                                                        m_lstDeviceExtraProperties,
                                                                                                        this);

            // Removing the handler before adding it keeps exactly one subscription on this manager
            // instance.
            m_objLiveEventsManager.LiveEventsReferenceDataUpdated -= new Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsPacketEventHandler(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);
            m_objLiveEventsManager.LiveEventsReferenceDataUpdated += new Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsPacketEventHandler(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);

            return m_objLiveEventsManager.StopLiveEvents();
        }

        public void StartLiveEvents()
        {
            // Starting live events replaces any previous manager and device extra property list.
            // Earlier managers are not stopped here.
            DiagnosticsGlobal.enumFeatureUnderExecution = FeatureUnderExecution.LIVE_EVENTS;

            m_lstDeviceExtraProperties = new List<DeviceSpecificExtraProperties>();

            m_objLiveEventsManager = new Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager(dtNetworkTopology,
                                                                                                        m_lstWirelessLiveEventsPackets,
                                                                                                        m_objCommMgr,
                                                                                                        nodeGlobal,
                                                                                                        this.objCommonProperties,
                                                                                                        m_lstDeviceExtraProperties,
                                                                                                        this);

            m_objLiveEventsManager.LiveEventsReferenceDataUpdated -= m_objLiveEventsManager_LiveEventsReferenceDataUpdated;
            m_objLiveEventsManager.LiveEventsReferenceDataUpdated += new Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsPacketEventHandler(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);
        }

        private bool SwitchToPrecommView()
        {
            try
            {
                // The result is preset to FAIL, so the switch counts as successful only if a
                // handler sets it to OK. With no subscribers the method returns false and shows no
                // message.
                ViewRequestEventArgs args1 = new ViewRequestEventArgs(ViewType.PLANNING, ViewRequestType.NEW);
                args1.Parameter = ViewType.PRECOMM;
                if (ViewRequest != null)
                {
                    args1.Result = EResult.FAIL;
                    ViewRequest(this, args1);

                    if (args1.Result != EResult.OK)
                        DisplayMessageToUser____MOVED(PopupMessages____MOVED.UNABLE_TO_SWITCH_TO_DIFF_VIEW, DisplayMessageType____MOVED.ERROR);
                    else
                        return true;
                }
            }
            catch
            {
            }

            return false;
        }

        #endregion

        #region View Request Notification

        public void Invoke_ViewRequest(ViewRequestEventArgs args)
        {
            // ViewRequest is raised without a null check, so at least one subscriber must be
            // attached before this is called.
            ViewRequest(this, args);
            Invoke_ThreadComplete(args);
        }

        private void Invoke_ThreadComplete(ViewRequestEventArgs args)
        {
            // connectNodeform must already exist. ThreadComplete is always run on that form's UI
            // thread.
            if (connectNodeform.InvokeRequired)
            {
                NotificationThreadComplete threadCompleteCallback = new NotificationThreadComplete(Invoke_ThreadComplete);
                connectNodeform.Invoke(threadCompleteCallback, new object[] { args });
            }
            else
            {
                connectNodeform.ThreadComplete(args);
            }
        }

        #endregion

        #region Used for Property Editor - Hence no implementation

        /// <summary>
        /// These members exist to satisfy the plugin interface and return fixed answers.
        /// </summary>
        public string ExecuteFnBlock(Entity FnBlockEntity, string[] strValues)
        {
            return Constants.EMPTY_STRING;
        }

        public ToolFramework.enmCEapproach GetApproach()
        {
            return ToolFramework.enmCEapproach.eDirect;
        }

        public bool IsEntityLevEvtsRqd()
        {
            return true;
        }

        public bool IsFrameworkEvtsRqd()
        {
            return true;
        }

        public bool IsSimulationNeeded()
        {
            return true;
        }

        public bool IsUserLevEvtsRqd()
        {
            return true;
        }

        public bool IsUserMgmtRqd()
        {
            return false;
        }

        #endregion

        public void Dispose()
        {
        }
        #endregion

        #region Menu Creation

        /// <summary>
        /// Each dictionary key equals the item's MenuCode, which MenuEventHandler dispatches on.
        /// Keys 9990 to 9992 hold separators. A duplicate key makes Add throw, and the exception is
        /// swallowed, so every item after it would be missing.
        /// </summary>
        private void CreateDiagnosticMenuItems()
        {
            try
            {
                ToolFramework.CustomMenuItem ntwrkItem = null;
                
                ntwrkItem = new ToolFramework.CustomMenuItem();
                ntwrkItem.Name = ntwrkItem.Text = ntwrkItem.ToolTipText = ControlStrings.FIND_WIRELESS_NODES;
                ntwrkItem.MenuCode = 1421;
                ntwrkItem.MenuType = ToolFramework.enmType.Mnuitem;
                ntwrkItem.Click += new EventHandler(this.MenuEventHandler);
                m_dctDiagMenuItems.Add(1421, ntwrkItem);

                ntwrkItem = new ToolFramework.CustomMenuItem();
                ntwrkItem.Name = ntwrkItem.Text = ntwrkItem.ToolTipText = ControlStrings.RETRIEVE_ADVANCED_STATISTICS;
                ntwrkItem.MenuCode = 1430;
                ntwrkItem.MenuType = ToolFramework.enmType.Mnuitem;
                ntwrkItem.Click += new EventHandler(this.MenuEventHandler);
                m_dctDiagMenuItems.Add(1430, ntwrkItem);

                ntwrkItem = new ToolFramework.CustomMenuItem();
                ntwrkItem.Name = ntwrkItem.Text = ntwrkItem.ToolTipText = ControlStrings.REMOVE_LOST_DEVICE;
                ntwrkItem.MenuCode = 1427;
                ntwrkItem.MenuType = ToolFramework.enmType.Mnuitem;
                ntwrkItem.Click += new EventHandler(this.MenuEventHandler);
                m_dctDiagMenuItems.Add(1427, ntwrkItem);

                ntwrkItem = new ToolFramework.CustomMenuItem();
                ntwrkItem.Name = ntwrkItem.Text = ntwrkItem.ToolTipText = ControlStrings.SHOW_PROPERTIES;
                ntwrkItem.MenuCode = 1423;
                ntwrkItem.MenuType = ToolFramework.enmType.Mnuitem;
                ntwrkItem.Click += new EventHandler(this.MenuEventHandler);
                m_dctDiagMenuItems.Add(1423, ntwrkItem);

                System.Windows.Forms.ToolStripSeparator objSeparator = new ToolStripSeparator();
                m_dctDiagMenuItems.Add(9990,objSeparator);

                ntwrkItem = new ToolFramework.CustomMenuItem();
                ntwrkItem.Name = ntwrkItem.Text = ntwrkItem.ToolTipText = ControlStrings.S_RETRIEVE_HISTORY_EVENT;
                ntwrkItem.MenuCode = 1420;
                ntwrkItem.MenuType = ToolFramework.enmType.Mnuitem;
                ntwrkItem.Click += new EventHandler(this.MenuEventHandler);
                m_dctDiagMenuItems.Add(1420, ntwrkItem);

                ntwrkItem = new ToolFramework.CustomMenuItem();
                ntwrkItem.Name = ntwrkItem.Text = ntwrkItem.ToolTipText = ControlStrings.S_SHOW_HISTORY;
                ntwrkItem.MenuCode = 1422;
                ntwrkItem.MenuType = ToolFramework.enmType.Mnuitem;
                ntwrkItem.Click += new EventHandler(this.MenuEventHandler);
                m_dctDiagMenuItems.Add(1422, ntwrkItem);

                objSeparator = new ToolStripSeparator();
                m_dctDiagMenuItems.Add(9991, objSeparator);

                ntwrkItem = new ToolFramework.CustomMenuItem();
                ntwrkItem.Name = ntwrkItem.Text = ntwrkItem.ToolTipText = ControlStrings.DOWNLOAD_NETWORK_SNAPSHOTS;
                ntwrkItem.MenuCode = 1424;
                // Snapshot download starts disabled and must be enabled elsewhere before it can be
                // clicked.
                ntwrkItem.Enabled = false;
                ntwrkItem.MenuType = ToolFramework.enmType.Mnuitem;
                ntwrkItem.Click += new EventHandler(this.MenuEventHandler);
                m_dctDiagMenuItems.Add(1424, ntwrkItem);

                ntwrkItem = new ToolFramework.CustomMenuItem();
                ntwrkItem.Name = ntwrkItem.Text = ntwrkItem.ToolTipText = ControlStrings.SAVE_NETWORK_SNAPSHOTS;
                ntwrkItem.MenuCode = 1425;
                ntwrkItem.MenuType = ToolFramework.enmType.Mnuitem;
                ntwrkItem.Click += new EventHandler(this.MenuEventHandler);
                m_dctDiagMenuItems.Add(1425, ntwrkItem);

                objSeparator = new ToolStripSeparator();
                m_dctDiagMenuItems.Add(9992, objSeparator);

                // Network statistics (1426, and 1428 for the saved ones) are not on this menu: the
                // topology screen retrieves, saves and shows them (its statistics tab).
                ntwrkItem = new ToolFramework.CustomMenuItem();
                ntwrkItem.Name = ntwrkItem.Text = ntwrkItem.ToolTipText = ControlStrings.START_COMM_MODE;
                ntwrkItem.MenuCode = 1429;
                ntwrkItem.MenuType = ToolFramework.enmType.Mnuitem;
                ntwrkItem.Click += new EventHandler(this.MenuEventHandler);
                m_dctDiagMenuItems.Add(1429, ntwrkItem);
            }
            catch
            {
 
            }
        }

        private void AddDiagnosticMenuItems()
        {
            try
            {
                // Items are attached under the menu named "Tools". If that menu is not found, no
                // diagnostic items are added and no error is raised.
                CustomMenuItem toolsMenuItem = m_objIMenuMgr.FindMenuItemByName("Tools");

                if (toolsMenuItem != null)
                {
                    foreach (int iMenuCode in m_dctDiagMenuItems.Keys)
                    {
                        toolsMenuItem.DropDownItems.Add(m_dctDiagMenuItems[iMenuCode]);
                    }
                }
            }
            catch
            {
 
            }
        }

        private void RemoveDiagnosticMenuItems()
        {
            try
            {
                CustomMenuItem toolsMenuItem = m_objIMenuMgr.FindMenuItemByName("Tools");

                if (toolsMenuItem != null)
                {
                    foreach (int iMenuCode in m_dctDiagMenuItems.Keys)
                    {
                        toolsMenuItem.DropDownItems.Remove(m_dctDiagMenuItems[iMenuCode]);
                    }
                }
            }
            catch
            {
            }
        }

        public bool CustomFrameworkMenuEditor(ref object objEntity, EditorRules objEditorRule)
        {
            return true;
        }

        public void CustomPropertyEditor(ref object refobj, ref object refProperty, string strb)
        {
        }
        #endregion
    }
}
