/*
 * Ties the diagnostic view plugin to the tool framework and drives the network topology shown in
 * the planning editor. Connect caches the framework services and the active project's root entity.
 * Initialize then builds the menus and tables. InvokePlanningEditor uses those cached services to
 * load the NetworkTopology entity, open it in the editor, hook its property change events and
 * restyle the toolbar and canvas, and StartNodeScan opens that editor when needed before scanning.
 * The connection-line methods rewrite each line's "Size" property string so its color follows the
 * RSSI held in the shared relationship list, and they gray live lines that are no longer reported.
 * Toolbar calls from other threads are marshalled to the docking manager's outer control, and
 * several methods discard exceptions in empty catch blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ToolFramework;
using System.Windows;
using System.Linq;
using System.Windows.Controls;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessInterfaces;
//using ControlLibrary;
using Honeywell.WirelessTool.WirelessComm;
using WirelessManager = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin;
using Honeywell.Aegis.Docking;
using System.Windows.Media;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Media.Effects;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region PLUGIN
        /// <summary>
        /// Sets visibility of planning editor specific toolbar and hides ALTAS Toolbars
        /// </summary>
        /// <param name="bVisible"></param>
        public void SetVisibilityOfToolbarsAndOthers(bool bVisible)
        {
            // Any exception in the lookup, marshalling or styling ends the method silently through
            // the final catch. This includes a toolbar item that is not a WPF Control.
            try
            {
                // Off the UI thread, the method re-invokes itself synchronously on the outer
                // control's thread with the same flag, so the styling branch runs on that thread.
                if (WirelessManager.objDiagnosticPlugin.m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    deltypeSetVisibilityOfToolbarsAndOthers Callback = new deltypeSetVisibilityOfToolbarsAndOthers(SetVisibilityOfToolbarsAndOthers);
                    WirelessManager.objDiagnosticPlugin.m_objDockingMgr.OuterControl.Invoke(Callback, new Object[] { bVisible });
                }
                else
                {
                    // This is the planning editor's default toolbar; if it or its item collection
                    // is missing, there is nothing to style.
                    System.Windows.Controls.ToolBar toolbarApplication = WirelessManager.planMonEditor_WirelessPlugin.ToolBar.DefaultToolBar;

                    if (toolbarApplication == null || toolbarApplication.Items == null)
                        return;

                    // Setting IsTabStop has its own guard, so a failure there does not skip hiding
                    // the items.
                    try
                    {
                        toolbarApplication.IsTabStop = false;
                    }
                    catch { }

                    // Every item is collapsed whatever bVisible is; the flag is only passed on to
                    // ShowHideToolbar, which decides the plugin's own toolbar.
                    for (int nToolstripCounter = 0; nToolstripCounter < toolbarApplication.Items.Count; nToolstripCounter++)
                    {
                        (toolbarApplication.Items[nToolstripCounter] as System.Windows.Controls.Control).Visibility = Visibility.Collapsed;
                    }

                    if (WirelessManager.objDiagnosticPlugin != null)
                    {
                        WirelessManager.objDiagnosticPlugin.ShowHideToolbar(bVisible);
                    }
                    // Border, background and foreground are all painted white, matching the white
                    // canvas that InvokePlanningEditor sets.
                    toolbarApplication.BorderBrush = System.Windows.Media.Brushes.White;
                    toolbarApplication.Background = System.Windows.Media.Brushes.White;
                    toolbarApplication.Foreground = System.Windows.Media.Brushes.White;
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Deploys required entity on planning editor.
        /// </summary>
        public void InvokePlanningEditor()
        {
            // The topology entity is looked up once, as the "NetworkTopology" child of the root
            // entity's "DiagnosticView" child, and reused on later calls. m_objRootEntity comes
            // from Connect.
            if (entCurrentNetworkTopology == null)
            {
                entCurrentNetworkTopology = m_objRootEntity.EntityCollection.GetEntity ("DiagnosticView")
                                             .EntityCollection.GetEntity("NetworkTopology");
            }
            
            // The entity is loaded by reference, so the project manager can hand back a different
            // entity object. The field then holds that object for the editor call and for
            // ResetAllDataModifiedFlags.
            m_objIProjectMgr.LoadEntity(ref entCurrentNetworkTopology);

            m_objIMainFrame.InvokeEditor(entCurrentNetworkTopology, null, "Double Click", 
                                          "WirelessView", enmUIDisplayLevel.Default, "Diagnostics");

            // The toolbar is read after the editor is invoked, so it is the toolbar of the editor
            // just opened.
            System.Windows.Controls.ToolBar toolBar = WirelessManager.planMonEditor_WirelessPlugin.ToolBar.DefaultToolBar;

            // Subscription happens after the editor opens; the handler object is reused and
            // removed before being added, so a repeated call leaves one subscription per event.
            SubscribePropertyValueChangedEvent(entCurrentNetworkTopology);           

            WirelessManager.planMonEditor_WirelessPlugin.Canvas.BackBrush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 0, 0));

            if (toolBar != null && toolBar.Items != null)
            {
                // Only items whose Name contains "btnRect" stay visible and every other item is
                // collapsed. For example, a button named "btnRectangle" shows and one named
                // "btnZoomIn" hides.
                for (int nToolCounter = 0; nToolCounter < toolBar.Items.Count; nToolCounter++)
                {
                    System.Windows.Controls.Control objToolStripItem = toolBar.Items[nToolCounter] as System.Windows.Controls.Control;
                    if (objToolStripItem.Name.Contains("btnRect"))
                    {
                        objToolStripItem.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        objToolStripItem.Visibility = Visibility.Collapsed;
                    }
                }
            }

            // The two gateway-selection topology screens, normal and full screen, hide the plugin
            // toolbar; every other screen shows it.
            if (WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_NORMAL
                ||
                WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.NETWORK_TOPOLOGY_ON_GATEWAY_SELECTION_FULL_SCREEN
                )
            {
                if (WirelessManager.objDiagnosticPlugin != null)
                    WirelessManager.objDiagnosticPlugin.ShowHideToolbar(false);
            }
            else
            {
                if (WirelessManager.objDiagnosticPlugin != null)
                    WirelessManager.objDiagnosticPlugin.ShowHideToolbar(true);
            }
            
            // The plan info bar and the ruler are hidden. The canvas gets a white brush, a fully
            // transparent back color (alpha 0) and a white non-editable pad, which replaces the
            // black brush set earlier.
            WirelessManager.planMonEditor_WirelessPlugin.InfoBar.PlanInfoBar.Visibility = Visibility.Hidden;

            WirelessManager.planMonEditor_WirelessPlugin.Ruler.IsVisible = false;
            WirelessManager.planMonEditor_WirelessPlugin.Canvas.BackBrush = System.Windows.Media.Brushes.White;
            WirelessManager.planMonEditor_WirelessPlugin.Canvas.BackColor = System.Windows.Media.Color.FromArgb(0, 0, 0, 0);
            WirelessManager.planMonEditor_WirelessPlugin.NonEditablePadBackBrush = System.Windows.Media.Brushes.White;
        }
        /// <summary>
        /// Subscribes to PropertyValueChangedEvent for the Editor.
        /// </summary>
        /// <param name="planningEditorEntity"></param>
        public void SubscribePropertyValueChangedEvent(Entity planningEditorEntity)
        {
            // The handler is created once and kept, because removing a delegate with -= works only
            // when it is the same instance that was added.
            if (PlugInPropertyValueChangedHandler == null)
            {
                PlugInPropertyValueChangedHandler = new TFEvent(PlugInPropertyValueChanged);
            }

            // With a null entity, only the handler creation above takes effect.
            if (planningEditorEntity == null)
            {
                return;
            }

            // Only direct children are visited; events on deeper descendants are not hooked.
            if (planningEditorEntity.EntityCollection.Count > 0)
            {
                foreach (Entity childNode in planningEditorEntity.EntityCollection)
                {
                    // Events are matched by the exact name "PropertyValueChanged"; a child without
                    // such an event is skipped.
                    var frameworkEvents = from frameworkEvent in childNode.FrameworkEventCollection
                                          where frameworkEvent.Name == "PropertyValueChanged"
                                          select frameworkEvent;

                    if (frameworkEvents.Count() > 0)
                    {
                        // Single throws if an entity carries more than one event with that name,
                        // and nothing here catches it.
                        Event frameworkEvent = frameworkEvents.Single();
                        // Removing before adding keeps at most one subscription of this handler
                        // per event, however often the method runs.
                        frameworkEvent.TFEvent -= PlugInPropertyValueChangedHandler;
                        frameworkEvent.TFEvent += PlugInPropertyValueChangedHandler;
                    }
                }
            }

            // The editor entity itself is hooked the same way, so changes on it and on its direct
            // children both reach PlugInPropertyValueChanged.
            var parentNodeFrameworkEvents = from frameworkEvent in planningEditorEntity.FrameworkEventCollection
                                            where frameworkEvent.Name == "PropertyValueChanged"
                                            select frameworkEvent;

            if (parentNodeFrameworkEvents.Count() > 0)
            {
                Event frameworkEvent = parentNodeFrameworkEvents.Single();
                frameworkEvent.TFEvent -= PlugInPropertyValueChangedHandler;
                frameworkEvent.TFEvent += PlugInPropertyValueChangedHandler;
            }
        }

        #region EVENT_METHODS
        /// <summary>
        /// Gets called when Mouse enter occurs on the child nodes.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void objToolStrip_MouseEnter(object sender, EventArgs e)
        {
            /* Refreshes the status of ObjectCursor(ie; to reset it to Normal).
             * Once we enter ToolStrip,ObjectCursor should take the same shape as that of MainFrame.
             */
            if (((Form)m_objIMainFrame).ActiveMdiChild != null)
            {
                ((Form)m_objIMainFrame).ActiveMdiChild.Refresh();

                ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Gets called when Mouse Hover occurs on the child nodes.
        /// </summary>
        /// <param name="sender">Sender.</param>
        /// <param name="e">Event Arguments.</param>
        private void objToolStrip_MouseHover(object sender, EventArgs e)
        {
            /* Refreshes the status of ObjectCursor(ie; to reset it to Normal).
             * Once we enter ToolStrip,ObjectCursor should take the same shape as that of MainFrame.
             */
            if (((Form)m_objIMainFrame).ActiveMdiChild != null)
            {
                ((Form)m_objIMainFrame).ActiveMdiChild.Refresh();

                ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Gets called when user clicks on Background toolbar button.
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event Arguments.</param>
        private void itemCanvasBackgroundbtn_Click(object sender, EventArgs e)
        {
        }
        #endregion EVENT_METHODS

        #endregion PLUGIN

        #region FORM_METHODS
        /// <summary>
        /// It is the delegate used when calls are made from other threads or child threads.
        /// </summary>
        /// <param name="bEnable"></param>
        private void ToggleZoomButtons(bool bEnable)
        {
            // When a docking manager with an outer control exists and the call comes from another
            // thread, the call is repeated synchronously on that control's thread with the same
            // flag.
            if (m_objDockingMgr != null && m_objDockingMgr.OuterControl != null && m_objDockingMgr.OuterControl.InvokeRequired)
            {
                ToggleZoomButtons_CallBack Callback = new ToggleZoomButtons_CallBack(ToggleZoomButtons);
                m_objDockingMgr.OuterControl.Invoke(Callback, new Object[] { bEnable });
            }
        }
        #endregion FORM_METHODS

        #region PROPERTY_METHODS
        /// <summary>
        /// Hide all windows
        /// </summary>
        private void HideAllWindows()
        {
            // The docking manager is fetched from the main frame on first use, so this method can
            // run before anything else sets it. Connect calls it right after caching the main
            // frame.
            if (m_objDockingMgr == null)
                m_objDockingMgr = m_objIMainFrame.GetDockingMgr();
            if (m_objDockingMgr != null && m_objDockingMgr.Contents != null)
            {
                // Each docked content's control is made invisible; the contents stay registered
                // with the docking manager.
                foreach (Content componentWindow in m_objDockingMgr.Contents)
                {
                    if (componentWindow.Control != null)
                    {
                        componentWindow.Control.Visible = false;
                    }
                }

            }
        }

        /// <summary>
        /// Adds properties form.
        /// </summary>
        private void AddPropertiesForm()
        {
        }
        /// <summary>
        /// Adds live events tracker form on toppology window.
        /// </summary>
        private void AddLiveEventsTrackerFormOnTopologyWindow()
        {

        }
        /// <summary>
        /// Adds live events tracker form.
        /// </summary>
        private void AddLiveEventsTrackerForm()
        {
           
        }

        /// <summary>
        /// Removes property window contents.
        /// </summary>
        private void RemovePropertyWindowContentForm()
        {
            // Docking manager failures are discarded, so uninitialization still returns normally.
            try
            {
                if (m_objDockingMgr != null)
                {
                    // Every docked content is hidden first; then the controls are detached from
                    // the live-events and property contents.
                    m_objDockingMgr.HideAllContents();
                }

                if (objLiveEventsWindowContent != null)
                {
                    objLiveEventsWindowContent.Control = null;
                }

                if (objPropertyWindowContent != null)
                {
                    objPropertyWindowContent.Control = null;
                }

                // The flag is reached only if the earlier steps did not throw. After that, the
                // property form counts as not shown.
                m_bIsPropertyWindowContentFormShown = false;
            }
            catch { }
        }
        #endregion
        /// <summary>
        /// Resets all the connection lines to green.
        /// </summary>
        public void GrayOutAllConnectionLines()
        {
            // For each relationship, the existing "Size" string is parsed so its other settings
            // survive, and only the color is set to green. Without a Size string, a default
            // ConnectionArgs is written.
            if (lstConnectionEntityRelationship != null)
            {
                for (int nConnectionLineIndex = 0; nConnectionLineIndex < lstConnectionEntityRelationship.Count; nConnectionLineIndex++)
                {
                    ConnectionArgs connectionArgs = new ConnectionArgs();
                    var connectionSize = lstConnectionEntityRelationship[nConnectionLineIndex].Connection.GetPropertyValue("Size");
                    if (!string.IsNullOrWhiteSpace(connectionSize))
                    {
                        connectionArgs = ConnectionHelper.GetConnectionArgs(connectionSize);
                    }
                    connectionArgs.Color = Colors.Green;
                    lstConnectionEntityRelationship[nConnectionLineIndex].Connection.SetPropertyValue("Size", ConnectionHelper.GetConnectionPropertyString(connectionArgs));
                }
            }
        }
        /// <summary>
        /// Convert the string to appropriate color enumeration
        /// </summary>
        /// <param name="strColor">color in string format</param>
        /// <returns>color enumeration</returns>
        public System.Windows.Media.Color GetColorsBasedOnString(string strColor)
        {
            // Matching is exact and case sensitive, and null or unknown text falls to the default.
            // For example, "Gray" gives Gray, but "gray" gives LightGray.
            switch (strColor)
            {
                case "Green":
                    return Colors.Green;
                case "Gray":
                    return Colors.Gray;
                case "Light Gray":
                    return Colors.LightGray;
                default:
                    return Colors.LightGray;
            }
        }
        /// <summary>
        /// Applies the connection line color based on RSSI value.
        /// </summary>
        /// <param name="rel">ConnectionEntityRelationship object.</param>
        public void ApplyConnectionLineColor(ConnectionEntityRelationship rel)
        {
            // A relationship without a Connection is left untouched.
            if (rel.Connection != null)
            {
                var connection = rel.Connection;
                ConnectionArgs connectionArgs = new ConnectionArgs();
                var connectionSize = connection.GetPropertyValue("Size");
                // An empty or whitespace Size keeps the default ConnectionArgs, so only the RSSI
                // color is carried into the written string.
                if (!string.IsNullOrWhiteSpace(connectionSize))
                {
                    connectionArgs = ConnectionHelper.GetConnectionArgs(connectionSize);
                }
                // GetConnectionLineColorString turns the RSSI into color text, which the WPF
                // ColorConverter parses as a named or hex color. Text it cannot parse throws out
                // of this method.
                connectionArgs.Color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(GetConnectionLineColorString(rel.RSSI));
                connection.SetPropertyValue("Size", ConnectionHelper.GetConnectionPropertyString(connectionArgs));
            }
        }
        /// <summary>
        /// This method makes the connection line gray.
        /// </summary>
        /// <param name="rel">ConnectionEntityRelationship object.</param>
        private void GrayOutConnectionLine(ConnectionEntityRelationship rel)
        {
            if (rel.Connection != null)
            {
                ConnectionArgs connectionArgs = new ConnectionArgs();
                var connectionSize = rel.Connection.GetPropertyValue("Size");
                if (!string.IsNullOrWhiteSpace(connectionSize))
                {
                    connectionArgs = ConnectionHelper.GetConnectionArgs(connectionSize);
                }
                // This follows the same parse-and-rewrite as ApplyConnectionLineColor, but the
                // color is always LightGray, whatever the RSSI.
                connectionArgs.Color = System.Windows.Media.Colors.LightGray;
                rel.Connection.SetPropertyValue("Size", ConnectionHelper.GetConnectionPropertyString(connectionArgs));
            }
        }
        /// <summary>
        /// This method changes the color of Connection lines based on the new values of RSSI.
        /// </summary>
        /// <param name="lstParentRel">List of ConnectionEntityRelationship object for the parent.</param>
        /// <param name="lstChildrenRel">List of ConnectionEntityRelationship object for the children.</param>
        private void ChangeConnectionLinesColors(List<ConnectionEntityRelationship> lstParentRel, List<ConnectionEntityRelationship> lstChildrenRel)
        {
            // Both lists are required; if either is null, no line is recolored, not even those in
            // the other list.
            if (lstParentRel == null || lstChildrenRel == null)
                return;

            // Every reported relationship, on both the parent and the child side, is first colored
            // from its own RSSI.
            for (int indx = 0; indx < lstParentRel.Count; indx++)
            {
                ApplyConnectionLineColor(lstParentRel[indx]);
            }

            for (int indx = 0; indx < lstChildrenRel.Count; indx++)
            {
                ApplyConnectionLineColor(lstChildrenRel[indx]);
            }

            // Each live line in the shared list is then checked against the reports. A line whose
            // Parent and Child match an entry in either list is recolored, and any other live line
            // goes LightGray. For example, with live lines A-B and A-C and only A-B reported, A-B
            // keeps an RSSI color and A-C is grayed. Lines of other types are not changed.
            if (lstConnectionEntityRelationship != null)
            {
                for (int indx = 0; indx < lstConnectionEntityRelationship.Count; indx++)
                {
                    if (lstConnectionEntityRelationship[indx].ConnectionLineType == ConnectionLineType.LIVE_CONNECTION)
                    {
                        // A match needs both Parent and Child to compare equal with ==; matching
                        // only one of them is not enough.
                        bool bPresentInParent = lstParentRel.Exists((rel) =>
                        {
                            return lstConnectionEntityRelationship[indx].Child == rel.Child && lstConnectionEntityRelationship[indx].Parent == rel.Parent;
                        });

                        if (!bPresentInParent)
                        {
                            bPresentInParent = lstChildrenRel.Exists((rel) =>
                            {
                                return lstConnectionEntityRelationship[indx].Child == rel.Child && lstConnectionEntityRelationship[indx].Parent == rel.Parent;
                            });
                        }

                        if (!bPresentInParent)
                        {
                            GrayOutConnectionLine(lstConnectionEntityRelationship[indx]);
                        }
                        else
                        {
                            // Here the color comes from the RSSI on the shared-list entry, not on
                            // the matching reported entry.
                            ConnectionArgs connectionArgs = new ConnectionArgs();
                            var connectionSize = lstConnectionEntityRelationship[indx].Connection.GetPropertyValue("Size");
                            if (!string.IsNullOrWhiteSpace(connectionSize))
                            {
                                connectionArgs = ConnectionHelper.GetConnectionArgs(connectionSize);
                            }
                            connectionArgs.Color = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(GetConnectionLineColorString(lstConnectionEntityRelationship[indx].RSSI));
                            lstConnectionEntityRelationship[indx].Connection.SetPropertyValue("Size", ConnectionHelper.GetConnectionPropertyString(connectionArgs));
                        }
                    }
                }
            }
        }
        #region IMPLEMENTED_METHODS
        /// <summary>
        /// Uninitialize
        /// </summary>
        /// <returns>Enum result</returns>
        public EResult UninitializeViewManagers()
        {
            if (bLiveEventsStarted)
            {
                //To make the list of vertices blocked, so that it does not refresh.
                HandleStopLiveEventsMessageFreeze(true);
                //Stop live event reception.
                StopLiveEvents();
                //To unblock from the list of vertices.
                HandleStopLiveEventsMessageFreeze(false);

            }
            //Refresh the properties window.
            RemovePropertyWindowContentForm();
            // Success is returned on every path that does not throw, and
            // RemovePropertyWindowContentForm discards its own errors.
            return EResult.Success;
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <returns>Enum result</returns>
        public EResult SaveAllChanges()
        {
            // Nothing is written here; the method reports Success unconditionally.
            return EResult.Success;
        }

        /// <summary>
        /// Reset Changes
        /// </summary>
        /// <returns>Enum result</returns>
        public EResult ResetAllDataModifiedFlags()
        {
            // This expects entCurrentNetworkTopology to be set, as InvokePlanningEditor does.
            // Clearing DeltaChanges marks the topology as unmodified.
            entCurrentNetworkTopology.DeltaChanges = false;
            return EResult.Success;
        }

        /// <summary>
        /// Abort
        /// </summary>
        public void AbortView()
        {

        }

        #endregion IMPLEMENTED_METHODS

        #region IWIRELESSVIEWPLUGIN_METHODS

        /// <summary>
        /// Intializes the objects needed to Device Identification.
        /// </summary>
        public bool Initialize()
        {
            // The menu items are built and then added, followed by the topology and scan table
            // definitions.
            CreateDiagnosticMenuItems();
            AddDiagnosticMenuItems();
            //Define the Scan table and NetworkTopology tables in Diagnostics View.
            DefineTopologyTable(out dtNetworkTopology);
            // Tables are defined before the handler is created, and the window title is set only
            // when an MDI child is active: the Mesh Wireless view's title, which the snapshots
            // (1424) look for.
            DefineScanTable();            
            
            if (((Form)m_objIMainFrame).ActiveMdiChild != null)
            {
                ((Form)m_objIMainFrame).ActiveMdiChild.Text = MESH_WIRELESS;
            }
            // A fresh handler instance replaces any earlier one;
            // SubscribePropertyValueChangedEvent creates one itself only if none exists yet.
            PlugInPropertyValueChangedHandler = new TFEvent(PlugInPropertyValueChanged);
            return true;
        }

        /// <summary>
        /// Displays the specified status message.
        /// </summary>
        /// <param name="strMessage">String to be displayed in the InformationPanel.</param>
        /// <param name="msgType">Type of the message.</param>
        private void DisplayStatusMessage(string strMessage, enmMessgeType msgType)
        {
        }

        /// <summary>
        /// Displays the specified status message.
        /// </summary>
        /// <param name="strMessage">String to be displayed in the InformationPanel.</param>
        /// <param name="msgType">Type of the message.</param>
        public void DisplayStatusMessage_Invoke(string strMessage, enmMessgeType msgType)
        {
            try
            {
                // The status bar manager is looked up through the tool infrastructure when Connect
                // has not cached it.
                if (m_objIStatusbarMgr == null)
                {
                    m_objIStatusbarMgr = m_objIToolInfrastructure.GetIMainFrame().GetIStatusbarMgr();
                }

                // Any failure, including a missing infrastructure, is discarded, so showing a
                // status message does not throw to the caller.
                m_objIStatusbarMgr.SetInformationPanelInfo(msgType, strMessage);
            }
            catch { }
        }

        /// <summary>
        /// Connects this instance.
        /// </summary>
        /// <param name="objIToolInfrastructure">tool infrastructure.</param>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            // A non-null argument is kept as a backup, and a later call with null reuses it, which
            // restores the earlier services. With no argument and no backup, the method returns
            // and leaves every field unchanged.
            if (objIToolInfrastructure != null)
            {
                m_objIToolInfrastructure_Backup = objIToolInfrastructure;
            }
            else if (objIToolInfrastructure == null && m_objIToolInfrastructure_Backup != null)
            {
                objIToolInfrastructure = m_objIToolInfrastructure_Backup;
            }

            if (objIToolInfrastructure == null)
                return;

            m_objIToolInfrastructure = objIToolInfrastructure;

            // The main frame is fetched first because the status bar, menu and toolbar managers
            // below are read from it.
            m_objIMainFrame = objIToolInfrastructure.GetIMainFrame();

            // The project manager comes through the plugin container and must be set before
            // GetActiveProject is called below.
            m_objIProjectMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();

            m_objIStatusbarMgr = m_objIMainFrame.GetIStatusbarMgr();

            m_objIMenuMgr = m_objIMainFrame.GetIMenuMgr();

            m_objIToolbarMgr = m_objIMainFrame.GetIToolbarMgr();

            //Registers the instance of Exception Manager to get TFExceptions
            m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
           
            // InvokePlanningEditor searches this active project's root entity for the
            // NetworkTopology entity.
            m_objRootEntity = m_objIProjectMgr.GetActiveProject();
            // This runs last because it may fetch the docking manager from the m_objIMainFrame set
            // above.
            HideAllWindows();
        }

        /// <summary>
        /// Starts a node scan from the menu. It returns false without scanning when the user
        /// cancels the prompt about stopping live events, and true after
        /// StartScanningAndGetNetworkTopology returns.
        /// </summary>
        public bool StartNodeScan()
        {
            // The SCAN feature flag and the cleared network message are set before the prompt, so
            // they remain even when the user cancels.
            DiagnosticsGlobal.enumFeatureUnderExecution = FeatureUnderExecution.SCAN;

            ClearNetworkStatusMessage();
            
            // Marks calls made during the prompt and the scan as coming from the menu; the flag is
            // reset to false after the scan.
            bIsEventFromMenu = true;

            if (ShowLiveEventsStopMessage() == System.Windows.Forms.DialogResult.Cancel)
                return false;

            // The form state is reset to NOT_SCANNED before any editor is opened or the scan
            // begins.
            m_CurrentFormState = CurrentState.NOT_SCANNED;

            // The planning editor is opened when the active MDI child is not a CustomWindow,
            // including when there is no active child, so the topology is in the editor before
            // scanning.
            if ((((Form)m_objIMainFrame).ActiveMdiChild as CustomWindow) == null)
            {
                InvokePlanningEditor();
            }

            StartScanningAndGetNetworkTopology();

            bIsEventFromMenu = false;
            // The start and stop communication menu items are enabled together only when a
            // pre-allocated gateway was selected; otherwise both are disabled.
            if (bIsPreAllocatedGatewaySelected)
            {
                bIsStartCommMenuEnable = true;
                bIsStopCommMenuEnable = true;
            }
            else
            {
                bIsStartCommMenuEnable = false;
                bIsStopCommMenuEnable = false;
            }
            return true;
        }

        #endregion IWIRELESSVIEWPLUGIN_METHODS
    }
}
