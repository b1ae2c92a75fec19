/*
 * Supports the diagnostics view: string helpers for frequency-channel text and three-part merged
 * property values, menu-item enabling, the planning editor hosting the network topology, docked
 * Properties and Live Events windows, live-event handling, and connection-line colouring.
 * EnableDisableButtons reads entities from the active project along with plugin flags such as
 * m_bRetrieveTopologySuccess and m_bIsSnapshotSuccessful, then sets each diagnostic menu item's
 * Enabled or text. The form-adding methods first move themselves onto the thread that owns the
 * docking manager's OuterControl, and only then touch docking contents. Live-event packet lists
 * pass through a queue under lockObject before LiveEventsManager processes them and the topology
 * is redrawn. The colouring helpers change the BodyColor property of connection entities kept in
 * lstConnectionEntityRelationship.
 */
using System;
using System.Collections.Generic;
using ToolFramework;
using System.Windows.Forms;
using Honeywell.Aegis.Docking;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Drawing;
using Honeywell.WirelessTool.DiagnosticView.Managers;



namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region Begining of Helper Methods to Manage merged values From IPM

        /// <summary>
        /// Null comes back as null. Otherwise the method trims, then removes every space and every
        /// "MHz", so " 2405 MHz, 2410 MHz" becomes "2405,2410", the form
        /// ExpandFrequencyChannelsMergedString reads.
        /// </summary>
        private string GetFrequencyChannelsTrimmedString(string strFrequencyChannels)
        {
            if (strFrequencyChannels == null)
            {
                return null;
            }

            strFrequencyChannels = strFrequencyChannels.Trim();
            strFrequencyChannels = strFrequencyChannels.Replace(" ", string.Empty);
            strFrequencyChannels = strFrequencyChannels.Replace("MHz", string.Empty);
            return strFrequencyChannels;
        }

        /// <summary>
        /// Reverses the trimming by adding "MHz, " after each comma-separated value and then
        /// dropping the final ", ". For example "2405,2410" becomes "2405MHz, 2410MHz". An empty
        /// segment still gets the suffix, so "2405,,2410" gives "2405MHz, MHz, 2410MHz". Null,
        /// empty or any exception gives string.Empty.
        /// </summary>
        private string ExpandFrequencyChannelsMergedString(string strTrimmed)
        {
            try
            {

                if (strTrimmed == null || strTrimmed == string.Empty || strTrimmed.Length <= 0)
                {
                    return string.Empty;
                }
                else
                {
                    string strExpanded = string.Empty;
                    string[] strValues = strTrimmed.Split(new char[] { ',' });
                    for (int i = 0; i < strValues.Length; i++)
                    {
                        strExpanded += strValues[i] + "MHz, ";
                    }

                    // Split returns at least one element here, so strExpanded holds at least "MHz,
                    // " and only the trailing comma and space are cut off.
                    if (strExpanded.Length > 2)
                    {
                        strExpanded = strExpanded.Substring(0, strExpanded.Length - 2);
                    }

                    return strExpanded;
                }
            }
            catch { }

            return string.Empty;
        }

        /// <summary>
        /// Reads one part of a value built by MergeProperties. The split must give exactly three
        /// parts, in the order max hop count, battery life, network ID. If any part itself
        /// contained chPropertiesMergingDelimiter, the count would not be three and string.Empty
        /// comes back. Null, empty, an unlisted enum value or an exception also gives string.Empty.
        /// </summary>
        private string GetAMergedProperty(string strMergedString, MergedProperties enumMergedProperties)
        {
            try
            {
                if (strMergedString != null && !strMergedString.Equals(string.Empty))
                {
                    string[] arrStrings = strMergedString.Split(new char[] { chPropertiesMergingDelimiter });

                    if (arrStrings.Length == 3)
                    {
                        switch (enumMergedProperties)
                        {
                            case MergedProperties.MAX_HOP_COUNT:
                                {
                                    return arrStrings[0];
                                }
                            case MergedProperties.BATTERY_LIFE:
                                {
                                    return arrStrings[1];
                                }
                            case MergedProperties.NETWORK_ID:
                                {
                                    return arrStrings[2];
                                }
                        }
                    }
                }
            }
            catch
            { }

            return string.Empty;
        }

        /// <summary>
        /// Joins the three values in the order GetAMergedProperty expects. A null argument adds
        /// nothing but its delimiter, so the result still splits into three parts, with an empty
        /// one in its place.
        /// </summary>
        private string MergeProperties(string strMaxHopCount, string strBatteryLife, string strNetworkID)
        {
            return strMaxHopCount + chPropertiesMergingDelimiter + strBatteryLife + chPropertiesMergingDelimiter + strNetworkID;
        }

        #endregion End of Helper Methods to Manage merged values From IPM

        /// <summary>
        /// For each diagnostic menu item, sets Enabled (and, for the comm-mode toggle, its text and
        /// tooltip) from the active project's DiagnosticView entities and plugin state flags. Items
        /// whose command id matches no case keep their current state.
        /// </summary>
        public void EnableDisableButtons()
        {
            // Returns early only when the dictionary exists but is empty. A null dictionary still
            // runs the entity lookups and then skips the item loop.
            if (m_dctDiagMenuItems != null && m_dctDiagMenuItems.Count < 1)
                return;

            Entity entprojectRoot = m_objIProjectMgr.GetActiveProject();
            // Both lookups expect the active project to hold a DiagnosticView entity with a
            // GatewayEvents child.
            Entity entEvent = entprojectRoot.EntityCollection.GetEntity("DiagnosticView").EntityCollection.GetEntity("GatewayEvents");
            Entity entDiagView = entprojectRoot.EntityCollection.GetEntity("DiagnosticView");
            bool bEventsExistInActiveProject = false;
            Entity entEventsList;

            // Only the presence of a child named DiagEvent matters. The loop stops at the first
            // one.
            foreach (Entity enty in entEvent.EntityCollection)
            {
                entEventsList = enty;
                if (entEventsList.Name == "DiagEvent")
                {
                    bEventsExistInActiveProject = true;
                    break;
                }
            }

            // The flag is set from the form's actual visibility, since the docked window can be
            // closed. The PROPERTIES case below reads it.
            if (propForm != null && propForm.Visible)
            {
                m_bIsPropertyWindowContentFormShown = true;
            }
            else
            {
                m_bIsPropertyWindowContentFormShown = false;
            }

            bool bIsStatisticsAvalible = false;
            foreach (Entity ent in entDiagView.EntityCollection)
            {
                Entity entStatistics = ent;
                if (entStatistics.Name == "NetworkStatistics")
                {
                    // LoadEntity gets the DiagnosticView entity by ref. The serial number is then
                    // read from entStatistics, which was taken from the collection before the
                    // call.
                    m_objIProjectMgr.LoadEntity(ref entDiagView);
                    // Statistics count as available only when DeviceSerialNumber is neither null
                    // nor empty. This drives ADVANCED_STATS.
                    if (entStatistics.GetPropertyValue("DeviceSerialNumber") != null && entStatistics.GetPropertyValue("DeviceSerialNumber") != string.Empty)
                    {
                        bIsStatisticsAvalible = true;
                    }
                    break;
                }
            }


            bool bIsAnyPMonPlanOpened = false;
            bIsAnyPMonPlanOpened = m_objIProjectMgr.IsAnyPlanningToolOpened();

            if (m_dctDiagMenuItems != null)
            {
                bool bIsOnDCD = false;

                bIsOnDCD = false;
                foreach (int nKey in m_dctDiagMenuItems.Keys)
                {
                    // Entries that are not CustomMenuItem are skipped and keep their state.
                    CustomMenuItem objCustomToolStripItem = m_dctDiagMenuItems[nKey] as CustomMenuItem;

                    if (objCustomToolStripItem == null)
                    {
                        continue;
                    }

                    // With a Tag, the id comes from parsing it. int.TryParse sets the out value to
                    // 0 on failure, so a non-numeric Tag yields 0, not -1. With no Tag, MenuCode
                    // is used.
                    int nCommandID = -1;
                    if (objCustomToolStripItem.Tag != null)
                    {
                        int.TryParse(objCustomToolStripItem.Tag.ToString(), out nCommandID);
                    }
                    else
                    {
                        nCommandID = objCustomToolStripItem.MenuCode;
                    }
                    // Above statements taken to avoid effect of modified text on the button.
                    // For Comm mode toggle button, we cannot save modified text in the property - 
                    // We have to rely on the text and tooltip text

                    if (objCustomToolStripItem.Text == ControlStrings.START_COMM_MODE)
                    {
                        nCommandID = objCustomToolStripItem.MenuCode;
                    }

                    // Each case sets state from values computed above. An id with no case, such as
                    // 0 from a bad Tag, leaves the item untouched.
                    switch (nCommandID)
                    {
                        case (int)DiagnosticMenuCode.NETWORK_TOPOLOGY:
                            {
                                // bIsOnDCD is false in this method, so this item is set disabled
                                // here.
                                objCustomToolStripItem.Enabled = bIsOnDCD;
                                break;
                            }

                        case (int)DiagnosticMenuCode.REFRESH_EVENT:
                            {
                                // REFRESH_EVENT, and EVENT_COUNTER below, are always disabled by
                                // this method.
                                objCustomToolStripItem.Enabled = false;
                                break;
                            }

                        case (int)DiagnosticMenuCode.PROPERTIES:
                            {
                                // Disabled while the Properties window is shown. Otherwise it
                                // takes bIsOnDCD.
                                objCustomToolStripItem.Enabled = m_bIsPropertyWindowContentFormShown ? false : bIsOnDCD;
                                break;
                            }

                        case (int)DiagnosticMenuCode.EDIT_ALARM_CONFIG:
                            {
                                // EDIT_ALARM_CONFIG and TAKE_SNAPSHOT are both enabled exactly
                                // when topology retrieval succeeded.
                                objCustomToolStripItem.Enabled = m_bRetrieveTopologySuccess;
                                break;
                            }

                        case (int)DiagnosticMenuCode.EVENT_INFO_HIGHLIGHT:
                            {
                                // Disabled while the active MDI child's title is
                                // EVENT_INFORMATION. Otherwise it is enabled only if the project
                                // holds a DiagEvent entity.
                                if (((Form)m_objIMainFrame).ActiveMdiChild != null && ((Form)m_objIMainFrame).ActiveMdiChild.Text.Equals(ControlStrings.EVENT_INFORMATION))
                                {
                                    objCustomToolStripItem.Enabled = false;
                                }
                                else
                                {
                                    objCustomToolStripItem.Enabled = bEventsExistInActiveProject;
                                }
                                break;
                            }


                        case (int)DiagnosticMenuCode.EVENT_COUNTER:
                            {
                                objCustomToolStripItem.Enabled = false;
                                break;
                            }

                        case (int)DiagnosticMenuCode.EVENT_INFO:
                            {
                                // All three must hold: a snapshot succeeded, an MDI child is
                                // active, and that child's title equals NETWORK_SNAPSHOT. With a
                                // snapshot taken but a different window active, the item is
                                // disabled.
                                objCustomToolStripItem.Enabled = m_bIsSnapshotSuccessful && 
                                    ((Form)m_objIMainFrame).ActiveMdiChild != null &&
                                    ((Form)m_objIMainFrame).ActiveMdiChild.Text == NETWORK_SNAPSHOT;
                                break;
                            }
                        case (int)DiagnosticMenuCode.TAKE_SNAPSHOT:
                            {
                                objCustomToolStripItem.Enabled = m_bRetrieveTopologySuccess;
                                break;
                            }
                        case (int)DiagnosticMenuCode.ADVANCED_STATS:
                            {
                                objCustomToolStripItem.Enabled = bIsStatisticsAvalible;
                                break;
                            }
                        case (int)DiagnosticMenuCode.COMM_GATEWAY:
                            {
                                #region IMP/IRT

                                // This case never changes Enabled. It sets only the text, tooltip
                                // and bGateModeEndComm. With the gateway selected and topology
                                // retrieved, it shows END_COMM_MODE. With a normal-mode gateway or
                                // topology retrieved, it shows START_COMM_MODE. If neither branch
                                // matches, for example a selected gateway whose topology retrieval
                                // failed while bIsNormalModeGateway is false, text and flag stay
                                // as they were.
                                if (bIsCommGatewaySelected && m_bRetrieveTopologySuccess)
                                {
                                    objCustomToolStripItem.ToolTipText = objCustomToolStripItem.Text = ControlStrings.END_COMM_MODE;
                                    // Comm mode is ON as device was already in comm mode
                                    // Display 'End Comm Mode' button
                                    bGateModeEndComm = true;


                                }
                                else if (bIsNormalModeGateway || m_bRetrieveTopologySuccess)
                                {
                                    objCustomToolStripItem.ToolTipText = objCustomToolStripItem.Text = ControlStrings.START_COMM_MODE;
                                    // Commmode is OFF  as device was in normal mode
                                    // Display 'Start Comm Mode' button
                                    bGateModeEndComm = false;
                                }

                                #endregion
                                break;
                            }
                        case (int)DiagnosticMenuCode.CONFIG_GATEWAY:
                            {
                                // bForcefullyEnableAdvanceStatsButton overrides everything and
                                // enables CONFIG_GATEWAY. Otherwise it follows
                                // bIsNormalModeGateway.
                                if (bForcefullyEnableAdvanceStatsButton)
                                {
                                    objCustomToolStripItem.Enabled = true;
                                    break;
                                }
                                else
                                {
                                    objCustomToolStripItem.Enabled = bIsNormalModeGateway;
                                    break;
                                }
                            }
                    }
                }
            }
        }


        /// <summary>
        /// Both serial-number digit counts take the configured length. If parsing or the
        /// configuration access throws, both keep their earlier values.
        /// </summary>
        private void ReadConfiguration()
        {
            try
            {
                nSerialNumberDisplayDigits = int.Parse(m_objConfigMgr.ConfigurationDetails.iSerialNumberLength.ToString());
                nStatSerialNumberDisplayDigits = nSerialNumberDisplayDigits;                
            }
            catch
            {
            }
        }


        /// <summary>
        /// Opens the NetworkTopology entity in the planning editor, then takes whatever window is
        /// active right after InvokeEditor as the editor. That window is used as both
        /// IPlanMonEditor and RulerControl. The editor's toolbar is reduced to a few items, the
        /// canvas is set to white, and the hosting MDI form loses its ruler, control box and
        /// resizable border.
        /// </summary>
        private void InvokePlanningEditor()
        {
            entCurrentNetworkTopology = m_objRootEntity.EntityCollection.GetEntity("DiagnosticView").EntityCollection.GetEntity("NetworkTopology");
            m_objIProjectMgr.LoadEntity(ref entCurrentNetworkTopology);
          

            m_objIMainFrame.InvokeEditor(entCurrentNetworkTopology, null, "Double Click", "WirelessView", enmUIDisplayLevel.BASIC, "Diagnostics");
            m_objIPlanMonEditor = m_objIMainFrame.GetIDocumentMgr().GetActiveWindow() as IPlanMonEditor;

            // Control.Controls looked up by a string key returns null when no control has that
            // name, which is what the check below handles.
            ToolStrip toolStrip = (ToolStrip)(m_objIPlanMonEditor as RulerControl).Controls["m_objToolStrip"];
            m_objIPlanMonEditor.SetCanvasBackColor(Color.White);

            if (toolStrip != null)
            {
                for (int i = 0; i < toolStrip.Items.Count; i++)
                {
                    // Hides every item except the shape, search label, search box and canvas
                    // colour button, so only those remain usable in diagnostics.
                    if (!toolStrip.Items[i].Name.Equals("m_tsBtnShape") && !toolStrip.Items[i].Name.Equals("m_lblSearchMessage") && !toolStrip.Items[i].Name.Equals("m_tsTxtSearch") && !toolStrip.Items[i].Name.Equals(ControlStrings.CANVAS_COLOR))
                    {
                        toolStrip.Items[i].Visible = false;
                    }
                }

                // Find searches nested items too. The canvas colour button is added only when none
                // exists, so calling this method again does not add a second one.
                ToolStripItem[] itemCanvasBackground = toolStrip.Items.Find(ControlStrings.CANVAS_COLOR, true);
                
                if (itemCanvasBackground != null && itemCanvasBackground.Length < 1)
                {
                    ToolStripButton itemCanvasBackgroundbtn = new ToolStripButton();
                    itemCanvasBackgroundbtn.ToolTipText = ControlStrings.CANVAS_COLOR_TOOLTIP;
                    itemCanvasBackgroundbtn.Click += new EventHandler(itemCanvasBackgroundbtn_Click);
                    itemCanvasBackgroundbtn.Text = ControlStrings.CANVAS_COLOR;
                    itemCanvasBackgroundbtn.Name = ControlStrings.CANVAS_COLOR;
                    toolStrip.Items.Add(itemCanvasBackgroundbtn);
                }
            }

            // Removing the handler before adding it keeps exactly one MouseEnter subscription,
            // even when the same toolbar goes through this method more than once.
            toolStrip.MouseEnter -= new EventHandler(objToolStrip_MouseEnter);
            toolStrip.MouseEnter += new EventHandler(objToolStrip_MouseEnter);

            // Remove the Ruler and close button of the IPM MDI child
            RulerControl rulerControl = m_objIPlanMonEditor as RulerControl;
            Form frmParent = rulerControl.Parent as Form;
            frmParent.ControlBox = false;
            rulerControl.RulerVisible = false;
            // FixedSingle stops the MDI child from being resized by dragging its border.
            frmParent.FormBorderStyle = FormBorderStyle.FixedSingle;
        }

        /// <summary>
        /// When the pointer enters the editor toolbar, repaints the active MDI child and resets its
        /// cursor to the default arrow.
        /// </summary>
        private void objToolStrip_MouseEnter(object sender, EventArgs e)
        {
            if (((Form)m_objIMainFrame).ActiveMdiChild != null)
            {
                ((Form)m_objIMainFrame).ActiveMdiChild.Refresh();
                ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Does the same repaint and cursor reset for a hover event.
        /// </summary>
        private void objToolStrip_MouseHover(object sender, EventArgs e)
        {
            if (((Form)m_objIMainFrame).ActiveMdiChild != null)
            {
                ((Form)m_objIMainFrame).ActiveMdiChild.Refresh();
                ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Cancelling the dialog leaves the canvas colour unchanged.
        /// </summary>
        private void itemCanvasBackgroundbtn_Click(object sender, EventArgs e)
        {
            ColorDialog canvasBackgroundColor = new ColorDialog();

            if (canvasBackgroundColor.ShowDialog() == DialogResult.OK)
            {
                m_objIPlanMonEditor.SetCanvasBackColor(canvasBackgroundColor.Color);
            }
        }

        /// <summary>
        /// When called off the UI thread, re-invokes itself through Invoke on the thread that owns
        /// OuterControl and blocks until that call returns. The re-entered call sees InvokeRequired
        /// as false.
        /// </summary>
        private void ToggleZoomButtons(bool bEnable)
        {
            if (m_objDockingMgr.OuterControl.InvokeRequired)
            {
                ToggleZoomButtons_CallBack objToggleZoomButtonsCallBack = new ToggleZoomButtons_CallBack(ToggleZoomButtons);
                m_objDockingMgr.OuterControl.Invoke(objToggleZoomButtonsCallBack, new object[] { bEnable });
            }
        }

        private void m_objCommMgr_CommErrorOccured(object sender, CommErrorEventArgs e)
        {

        }

        private void m_objCommMgr_DataReceived(object sender, DataReceivedEventArgs e)
        {
            // Only the latest packet is kept. Each event overwrites the previous one.
            m_objWirelessPacket = e.Packet;
        }

        private void m_objCommMgr_LiveEventsDataReceived(object sender, LiveEventsDataReceivedEventArgs e)
        {

            lock (lockObject)
            {
                this.m_lstWirelessLiveEventsPackets = e.PacketList;
                // Each packet list is queued and dequeued inside the lock. Concurrent
                // callbacks therefore process lists in the order they entered the queue, though not
                // necessarily the list each callback added itself.
                m_QueueLiveEvents.Enqueue(m_lstWirelessLiveEventsPackets);
                // While m_objLiveEventsManager is null, each list stays queued. For example, two
                // lists queued that way remain, and the next callback with a manager queues a
                // third but processes the oldest one.
                if (m_objLiveEventsManager != null)
                {
                    m_lstWirelessLiveEventsPackets = (List<WirelessPacket>)m_QueueLiveEvents.Dequeue();
                    // The manager is given the dequeued list together with the shared topology
                    // table and device properties. Processing, and any redraw, run while
                    // lockObject is held.
                    m_objLiveEventsManager.ReInitialize(
                        this.dtNetworkTopology,
                        m_lstWirelessLiveEventsPackets,
                        m_objCommMgr,
                        nodeGlobal,
                        this.objCommonProperties,
                        m_lstDeviceExtraProperties,
                        this);
                    // The topology is redrawn only when ProcessLiveEvents reports true.
                    if (m_objLiveEventsManager.ProcessLiveEvents())
                    {
                        DrawEntitiesForNetworkTopologyCommand();
                    }
                }
            }
        }

        /// <summary>
        /// Docks propForm on the left unless a visible PropertiesForm is already among the docking
        /// contents, and sets m_bIsPropertyWindowContentFormShown when it does. Calls off the UI
        /// thread are moved onto it first. Any exception is swallowed.
        /// </summary>
        private void AddPropertiesForm()
        {
            try
            {
                if (m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    AddPropertiesForm_Callback objAddPropertiesFormCallback = new AddPropertiesForm_Callback(AddPropertiesForm);
                    m_objDockingMgr.OuterControl.Invoke(objAddPropertiesFormCallback);
                    return;
                }


                bool bIsPropertyFormExists = false;
                if (m_objDockingMgr != null && m_objDockingMgr.Contents != null)
                {
                    // Find a Properties form which is already open
                    foreach (Content objContent in m_objDockingMgr.Contents)
                    {
                        // GetType() compares exact types, so a subclass of PropertiesForm is not
                        // matched. A hidden form counts as absent, so a new Content wrapping the
                        // same propForm is added.
                        if (objContent.Control != null && objContent.Control.GetType() == typeof(PropertiesForm) &&
                            (objContent.Control as PropertiesForm).Visible)
                        {
                            bIsPropertyFormExists = true;
                            break;
                        }
                    }
                }

                if (!bIsPropertyFormExists)
                {
                    // propForm is created only once and then reused, while a new Content is made
                    // on each add.
                    if (propForm == null)
                        propForm = new PropertiesForm();

                    objPropertyWindowContent = new Content(m_objDockingMgr);
                    objPropertyWindowContent.Control = propForm;
                    objPropertyWindowContent.DisplaySize = new Size(250, 500);
                    objPropertyWindowContent.FullTitle = ControlStrings.NODE_DETAILS;
                    m_objDockingMgr.Contents.Add(objPropertyWindowContent);
                    m_objDockingMgr.AddContentWithState(objPropertyWindowContent,
                      Honeywell.Aegis.Docking.State.DockLeft);
                    propForm.ShowInTaskbar = false;
                    propForm.Show();
                    m_bIsPropertyWindowContentFormShown = true;
                }
            }
            catch { }
        }

        /// <summary>
        /// Docks liveEventsTrackerForm at the bottom, 400 by 100, unless a visible
        /// LiveEventsTrackForm is already docked. Unlike AddPropertiesForm, it does not create the
        /// form, and it sets no shown flag.
        /// </summary>
        private void AddLiveEventsTrackerForm()
        {
            try
            {
                if (m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    AddLiveEventsTrackerForm_Callback AddLiveEventsTrackerFormCallback = new AddLiveEventsTrackerForm_Callback(AddLiveEventsTrackerForm);
                    m_objDockingMgr.OuterControl.Invoke(AddLiveEventsTrackerFormCallback);
                    return;
                }

                bool bIsLiveEventsFormExists = false;
                if (m_objDockingMgr != null && m_objDockingMgr.Contents != null)
                {
                    // Find a Live events form which is already open
                    foreach (Content objContent in m_objDockingMgr.Contents)
                    {
                        if (objContent.Control != null && objContent.Control.GetType() == typeof(Honeywell.WirelessTool.DiagnosticView.GUI.LiveEventsTrackForm) &&
                            (objContent.Control as Honeywell.WirelessTool.DiagnosticView.GUI.LiveEventsTrackForm).Visible)
                        {
                            bIsLiveEventsFormExists = true;                            
                            break;
                        }
                    }
                }

                if (!bIsLiveEventsFormExists)
                {
                    // Add the form

                    objLiveEventsWindowContent = new Content(m_objDockingMgr);
                    objLiveEventsWindowContent.Control = liveEventsTrackerForm;
                    objLiveEventsWindowContent.DisplaySize = new Size(400, 100);
                    objLiveEventsWindowContent.FullTitle = ControlStrings.LIVE_EVENTS_FORM_NAME;
                    m_objDockingMgr.Contents.Add(objLiveEventsWindowContent);
                    m_objDockingMgr.AddContentWithState(objLiveEventsWindowContent,
                      Honeywell.Aegis.Docking.State.DockBottom);
                    liveEventsTrackerForm.ShowInTaskbar = false;
                    liveEventsTrackerForm.Show();
                }               
            }
            catch { }
        }

        /// <summary>
        /// Hides every docking content, not only these two windows, and clears the Control of both
        /// Content objects. The forms themselves stay in propForm and liveEventsTrackerForm.
        /// Exceptions are swallowed.
        /// </summary>
        private void RemovePropertyWindowContentForm()
        {
            try
            {
                if (m_objDockingMgr != null)
                {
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
                // Keeps EnableDisableButtons' view in step, so PROPERTIES can be enabled again.
                m_bIsPropertyWindowContentFormShown = false;
            }
            catch
            {
            }
            
        }

        #region Begining of Gray Feature Code
        /// <summary>
        /// Sets BodyColor to "Gray" on every stored connection, whatever its line type.
        /// </summary>
        private void GrayOutAllConnectionLines()
        {
            if (lstConnectionEntityRelationship != null)
            {
                for (int i = 0; i < lstConnectionEntityRelationship.Count; i++)
                {
                    lstConnectionEntityRelationship[i].entConnection.SetPropertyValue("BodyColor", "Gray");
                }
            }
        }

        /// <summary>
        /// Two formats are changed. Plain "x,y" digits, for example "120,45" with thickness 3, gets
        /// a solid style appended: "120,45|Style!N,N,Solid,3". A value ending in "Solid,&lt;one
        /// digit&gt;" has that digit replaced, so "...Solid,1" becomes "...Solid,3". Anything else,
        /// including dashed lines, comes back unchanged.
        /// </summary>
        private string GetThickerConnectionLineProperty(string str)
        {
            if (DoesPropertyContainOnlyTwoPlaneCoordinates(str))
            {
                str = str + "|Style!N,N," + enmConnectionStyle.Solid.ToString() + "," + (nConnectionLinesThickness).ToString();
            }
            else
            {
                // The check needs exactly one digit after the comma and "Solid" just before it. So
                // once a two-digit thickness such as 12 is written, the value no longer matches
                // and later calls leave it as it is.
                if (str != null && str.Length >= 8 && str[str.Length - 2].Equals(',') &&
                    (str[str.Length - 1] >= '0' && str[str.Length - 1] <= '9') && str.Substring(str.Length - 7, 5).Equals("Solid"))
                {
                    //Change the thickness of the line
                    str = str.Substring(0, str.Length - 2);
                    str = str + ",";
                    str = str + (nConnectionLinesThickness).ToString();
                }
            }
            return str;
        }

        /// <summary>
        /// True only for exactly two comma-separated parts made only of the digits 0 to 9. Empty
        /// parts pass because their loop never runs, so "," and "12," return true, while "-5,3" or
        /// "1.5,2" return false.
        /// </summary>
        private bool DoesPropertyContainOnlyTwoPlaneCoordinates(string str)
        {
            string[] strArr = str.Split(new char[] { ',' });

            if (strArr.Length == 2)
            {
                for (int i = 0; i < 2; i++)
                {
                    for (int j = 0; j < strArr[i].Length; j++)
                    {
                        if (strArr[i][j] < '0' || strArr[i][j] > '9')
                        {
                            return false;
                        }
                    }
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        private bool IsDashedLine(string strPropertyCoordinates)
        {
            // Case-sensitive substring test for the name of enmConnectionStyle.Dash anywhere in
            // the property text.
            if (strPropertyCoordinates.Contains(enmConnectionStyle.Dash.ToString()))
            {
                return true;
            }
            else
            {
                return false;
            }

        }

        /// <summary>
        /// Colours the line from the relation's RSSI. Relations with no connection entity are
        /// skipped.
        /// </summary>
        private void ApplyConnectionLineColor(ConnectionEntityRelationship rel)
        {
            if (rel.entConnection != null)
            {
                rel.entConnection.SetPropertyValue("BodyColor", GetConnectionLineColorString(rel.nRSSI));
            }
        }

        private void GrayOutConnectionLine(ConnectionEntityRelationship rel)
        {
            if (rel.entConnection != null)
            {
                rel.entConnection.SetPropertyValue("BodyColor", "Gray");
            }
        }

        /// <summary>
        /// Highlights one device's links. Parent and child relations get their RSSI-based colour,
        /// every other SOLID line is greyed, and lines of other types keep their colour.
        /// </summary>
        private void ChangeConnectionLinesColors(List<ConnectionEntityRelationship> lstParentRel, List<ConnectionEntityRelationship> lstChildrenRel)
        {
            if (lstParentRel != null)
            {
                for (int i = 0; i < lstParentRel.Count; i++)
                {
                    ApplyConnectionLineColor(lstParentRel[i]);
                }
            }
            if (lstChildrenRel != null)
            {
                for (int i = 0; i < lstChildrenRel.Count; i++)
                {
                    ApplyConnectionLineColor(lstChildrenRel[i]);
                }
            }

            //Gray out all other solid lines
            if (lstConnectionEntityRelationship != null)
            {
                // A connection is matched by comparing entConnection with ==, so a link present in
                // either list is never greyed.
                for (int i = 0; i < lstConnectionEntityRelationship.Count; i++)
                {
                    //Check for solid lines
                    if (lstConnectionEntityRelationship[i].enumConnectionLineType == ConnectionLineType.SOLID)
                    {
                        // A null lstParentRel or lstChildrenRel is treated as holding no
                        // relations.
                        if ((lstParentRel == null || !(lstParentRel.Exists(rel => rel.entConnection == lstConnectionEntityRelationship[i].entConnection))) &&
                            (lstChildrenRel == null || !(lstChildrenRel.Exists(rel => rel.entConnection == lstConnectionEntityRelationship[i].entConnection))))
                        {
                            GrayOutConnectionLine(lstConnectionEntityRelationship[i]);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// The project root is fetched only when still unset. DiagnosticsGlobal then fills
        /// lstDeviceLabelsMapping through the ref argument.
        /// </summary>
        private void GetDeviceLabelsMapping()
        {
            if (m_objprjrootentity == null)
            {
                m_objprjrootentity = m_objIProjectMgr.GetActiveProject();
            }
            DiagnosticsGlobal.GetDeviceLabelsMapping(m_objprjrootentity, ref lstDeviceLabelsMapping, m_objIProjectMgr);
        }

        /// <summary>
        /// Exact, case-sensitive match on serial number, taking the first mapping found. A null
        /// list or no match gives string.Empty.
        /// </summary>
        private string GetDeviceLabelForSerialNumber(string strSerialNumber)
        {
            if (lstDeviceLabelsMapping != null)
            {
                if (lstDeviceLabelsMapping.Exists(deviceLabel => deviceLabel.DeviceSerialNumber == strSerialNumber))
                {
                    return lstDeviceLabelsMapping.Find(deviceLabel => deviceLabel.DeviceSerialNumber == strSerialNumber).DeviceLabel;
                }
            }
            return string.Empty;
        }
        #endregion
    }
}
