/*
 * Reacts to device-state packets for the wireless diagnostic view and keeps the planning-editor
 * canvas and the live-events display in step with the mesh network. Each packet goes through
 * UpdateScreenBasedOnDeviceState, which builds live-event text with GetEventMessage and hands it
 * to UpdateLiveEventsForm. The selected communicator node's software version decides whether the
 * gateway serial number goes along with it. Canvas clean-up keeps orphaned wireless devices whose
 * mesh ID can be found, records them in the static orphanedDevices dictionary, and removes every
 * other entity. An end-of-commissioning event, marshalled onto a form's thread, starts a one-shot
 * ten-second timer whose handler reloads the network topology, and the NetworkTopologyTableColumns
 * ordinals serve as DataTable column indices for row lookups.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

//using Honeywell.WirelessTool.DiagnosticView.ZZJunkSnapshots;
using Honeywell.WirelessTool.DiagnosticView.Business;
using static Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager;
//using Honeywell.WirelessTool.DiagnosticView.Business.NetworkDiagnosticsManager;
//using Honeywell.WirelessTool.DiagnosticView.Business.SnapshotManager;
//using Honeywell.WirelessTool.WSNCommunication.ErrorResponses;
//using Honeywell.WirelessTool.WSNCommunication.MessageFormats;
//using Honeywell.WirelessTool.WSNCommunication.PayloadFormats;
//using Honeywell.WirelessTool.WSNCommunication.MessageFormats.Formats;
//using Honeywell.WirelessTool.WSNCommunication.MessageFormats.Payloads;
//using Honeywell.WirelessTool.WSNCommunication.MessageFormats.Payloads.Responses;
//using Honeywell.WirelessTool.WSNCommunication.MessageIdentifiers;
//using Honeywell.WirelessTool.WirelessInterfaces.GUI;
//using Honeywell.WirelessTool.WSNCommunication.Utilities;

using System.Text;
//using WirelessTool.WSNCommunication;
using ToolFramework;
//using Honeywell.WirelessTool.DiagnosticView.LocalizedResources;
using Honeywell.WirelessTool.WirelessInterfaces;
using PlanningEditor.DrawLib.Globals;

using System.Text.RegularExpressions;
//using Honeywell.WirelessTool.DiagnosticView.zzzPendingCleanup.Business;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer;
//using Honeywell.WirelessTool.WirelessPlugin.WirelessPacketization.zWMoveFromHere1.ares;
//using Honeywell.WirelessTool.WSNCommunication;
//using WirelessTool.ComponentConfiguration;
#pragma warning disable 1591

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : Honeywell.WirelessTool.WirelessInterfaces.IWirelessViewPlugin
    {
        #region Event Handlers

        /// <summary>
        /// Handles one device-state packet in a fixed order. It refreshes mesh-formation details on
        /// either create-mesh screen, refills the topology search box if the topology changed,
        /// builds and forwards live-event text, reports the end of restructuring and finally
        /// realigns SLC addresses. The event text must be built before bDidOptimizationEnd is
        /// tested.
        /// </summary>
        public void UpdateScreenBasedOnDeviceState(WirelessPacket packet, List<DataRow> lstDataRow, string strSLCAddress, byte nPreviousTroubleByte, bool bNetworkTopologyChanged, string strParentSLCAddress, string strDeviceSLCPrefixCharWithoutColonAndSpace)
        {
            //In screen Create mesh network, update the mesh details to show latest bytes received
            if (WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK || WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK_FULL_SCREEN_TOPOLOGY)
            {
                WirelessPlugin.WirelessPlugin.objCreateMeshNetwork.UpdateMeshFormationDetailsDynamically();
            }

            // Failures while refilling the search combobox are swallowed, so event text is still
            // produced for this packet.
            try
            {
                if (bNetworkTopologyChanged && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
                {
                    WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.FillSearchCombobox(RetrievedMeshID);
                }
            }
            catch
            {}

            // Cleared before the event text is built and tested only afterwards, so a value left
            // over from an earlier packet can't trigger RestructuringDone.
            bDidOptimizationEnd = false;

            string strLiveEvents = null;
            Version objSoftwareRevision = null;
            // The gateway serial number is passed on only when the communicator's selected node
            // reports a software version that is neither empty nor "NA" and is at least 3.0. Every
            // other case, including a missing detailed topology view, uses an empty serial.
            if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null 
                && !string.IsNullOrEmpty(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion)
                && !WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion.Equals("NA"))
            {
                objSoftwareRevision = new Version(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.strSoftwareVersion);
                // Version compares component by component: "2.9" gives a negative result and an
                // empty serial, while "3.0" or "3.1.4" gives zero or more and passes
                // packet.SerialNo.
                if (objSoftwareRevision.CompareTo(new Version("3.0")) >= 0)
                {
                    strLiveEvents = GetEventMessage(packet.Payload, lstDataRow, strSLCAddress, nPreviousTroubleByte, strParentSLCAddress, strDeviceSLCPrefixCharWithoutColonAndSpace, packet.SerialNo);
                }
                else
                {
                    strLiveEvents = GetEventMessage(packet.Payload, lstDataRow, strSLCAddress, nPreviousTroubleByte, strParentSLCAddress, strDeviceSLCPrefixCharWithoutColonAndSpace, "");
                }
            }
            else 
            {
                //To support older SWIFT preVer3.0 to work with SAGE gateway with preVer3.0 fw.
                strLiveEvents = GetEventMessage(packet.Payload, lstDataRow, strSLCAddress, nPreviousTroubleByte, strParentSLCAddress, strDeviceSLCPrefixCharWithoutColonAndSpace, "");

            }

            // Null, empty or whitespace-only text is not sent to the live-events view.
            if (strLiveEvents != null && !strLiveEvents.Trim().Equals(string.Empty))
            {
                // Repeats the same version test, so the serial number reaches the view only when
                // it was also given to GetEventMessage.
                if(objSoftwareRevision != null && objSoftwareRevision.CompareTo(new Version("3.0")) >= 0)
                {
                    UpdateLiveEventsForm(strLiveEvents, packet.SerialNo);
                }
                else
                {
                    UpdateLiveEventsForm(strLiveEvents);
                }
            }

            // Only the plain create-mesh screen is told; the full-screen topology variant is
            // refreshed at the top but gets no RestructuringDone call.
            if (bDidOptimizationEnd && WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK)
            {
                WirelessPlugin.WirelessPlugin.objCreateMeshNetwork.RestructuringDone();
            }

            // Runs for every packet, whether or not any event text was produced.
            AdjustSLCAddresses();
        }

        /// <summary>UpdateLiveEventsForm
        /// </summary>
        public void UpdateLiveEventsForm(string sText, string gtwSerialNo = "")
        {
            // Without the detailed topology view the text is dropped silently; the empty default
            // serial is the form used for firmware older than 3.0.
            if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
            {
                WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.AddLiveEventsDetails(sText,gtwSerialNo);
            }
        }

        /// <summary>
        /// Swaps a lost device's canvas image for a yellow variant chosen by node type:
        /// SmokeDetector and Charles2 share one image, IOU has its own, and Horn and HornStrobe
        /// share a third. ADU, ADU2 and all other types keep their current image.
        /// </summary>
        private void SetDeviceImage(Entity objEntity, LiveEvents liveEvent, DeviceState deviceState)
        {
            if (null == objEntity)
                return;

            // Created on first use, so later code can add to the list without a null check.
            if (m_lstDevicesOnFire == null)
            {
                m_lstDevicesOnFire = new List<string>();
            }

            var node = (NodeType)(GetNodeTypeValueFromString(objEntity.GetPropertyValue("DeviceType")));

            var serial = objEntity.GetPropertyValue("SerialNumber");

            // Other live events leave the image unchanged.
            if (liveEvent == LiveEvents.DeviceLost)
            {
                if (objEntity.GetPropertyValue("DeviceType") != null)
                {
                    switch (node)
                    {
                        // ADU and ADU2 fall through to an empty case, so their image is left as it
                        // is.
                        case NodeType.ADU2:
                        case NodeType.ADU:
                            {
                                break;
                            }
                        case NodeType.SmokeDetector:
                        case NodeType.Charles2: //Multisensor
                            {
                                objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\Detector_yellow.png");
                                break;
                            }
                        case NodeType.IOU:
                            {
                                objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\MCP_yellow.png");
                                break;
                            }
                        case NodeType.Horn:
                        case NodeType.HornStrobe:
                            {
                                objEntity.SetPropertyValue("EntityImage", @"Images\NAImages\sounder_yellow.png");
                                break;
                            }
                    }
                }
            }
        }

        /// <summary>
        /// Empties the in-memory relationship and entity caches, then removes entities under the
        /// current network topology from the canvas. With includeOrphan false, an orphaned wireless
        /// device that is not a gateway and has a serial number stays on the canvas if a mesh ID
        /// can be found for it, and is recorded in orphanedDevices. With includeOrphan true every
        /// entity is removed. Any exception quietly ends the method, skipping the save.
        /// </summary>
        public void ClearAllEntitiesOnPlanningEditor(bool includeOrphan = false, bool saveChanges = true)
        {
            try
            {
                ReadNetworkTopologyEntity();
                lstConnectionEntityRelationship.Clear();
                if (lstBRISARIAEntities != null)
                {
                    lstBRISARIAEntities.Clear();
                }
                lstNetworkTopologyEntities.Clear();

                lstRelationsPool.Clear();

                // Only direct children of the current network topology entity are handled; when it
                // is null or has no children nothing is removed, though the caches above are
                // already cleared.
                Entity entRoot = entCurrentNetworkTopology;
                if (null != entRoot)
                {
                    if (null != entRoot.EntityCollection && entRoot.EntityCollection.Count > 0)
                    {
                        // Entities are collected first and removed after the loop, so the
                        // collection being enumerated is not changed during the foreach.
                        EntityCollection objEntitiesToRemove = new EntityCollection();
                        foreach (Entity entity in entRoot.EntityCollection)
                        {
                            if (!string.IsNullOrWhiteSpace(entity.GetPropertyValue("SerialNumber"))   
                                && !includeOrphan  && entity.GetPropertyValue("EntityType") == "WirelessDevice" && entity.GetPropertyValue("DeviceType") != "Gateway" && IsOrphanEntity(entity))
                            {
                                var wirelssNode = WirelessPlugin.WirelessPlugin.objScanForm.GetGUIWirelssNodeFromAllList(entity.GetPropertyValue("SerialNumber"));

                                var tempMeshID = "NA";

                                // The scan form's node list wins whenever it knows the serial,
                                // even if its mesh ID is blank, which leaves "NA" and gets the
                                // entity removed. SelectedMeshID is used only when the node isn't
                                // found at all.
                                if (wirelssNode != null)
                                {
                                    if (!string.IsNullOrWhiteSpace(wirelssNode.strMeshID))
                                        tempMeshID = wirelssNode.strMeshID;
                                }
                                else if (!string.IsNullOrWhiteSpace(SelectedMeshID))
                                {
                                    tempMeshID = SelectedMeshID;
                                }

                                //MeshID searching is failing sometimes. So if we can get the Mesh ID then we will save to the dictionary, 
                                //else we will remove the entity from canvas. (There is no point of adding it to Orphan list again and again)
                                if (tempMeshID != "NA")
                                {
                                    // An entity already in the dictionary keeps its first recorded
                                    // mesh ID; later passes don't overwrite it.
                                    if (!orphanedDevices.ContainsKey(entity))
                                    {
                                        orphanedDevices[entity] = tempMeshID;
                                    }
                                    // Skips the removal below, so a recorded orphan stays on the
                                    // canvas.
                                    continue;
                                }
                            }

                            objEntitiesToRemove.Add(entity);
                        }

                        foreach (Entity entity in objEntitiesToRemove)
                        {
                            // Each removal is guarded separately, so one failing entity doesn't
                            // stop the rest from being removed.
                            try
                            {
                                WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(entity);
                            }
                            catch
                            { }
                        }
                    }
                }

                // With saveChanges false the canvas changes are left unsaved for the caller to
                // save.
                if (saveChanges)
                    m_objIProjectMgr.SaveAllProject();
            }
            catch
            { }
        }

        /// <summary>
        /// Decides orphan status for a wireless, non-gateway entity. It is orphaned when its
        /// SlotNumber parses to a value outside 0–127, or when all four child and both parent
        /// address properties are blank. A slot that doesn't parse decides nothing by itself, so
        /// the address test alone settles it.
        /// </summary>
        bool IsOrphanEntity(Entity entity)
        {
            if (entity.GetPropertyValue(ToolFramework.Constants.ENTITY_TYPE) != "WirelessDevice")
                return false;

            //gateway shouldn't be considered
            if (entity.GetPropertyValue("DeviceType") == "Gateway")
                return false;

            int slot;
            // TryParse's result is reused as the flag: true here only means a number was read, and
            // the range test below turns it into the actual verdict.
            var bIsOrphan = int.TryParse(entity.GetPropertyValue("SlotNumber"), out slot);
            
            if (bIsOrphan)
            {
                //if slot is invalid then its orpahned regardless of anything. whether or not parent/child is available
                bIsOrphan = true;
                // For example "200" or "-1" leaves the device orphaned, while "12" clears the flag
                // and leaves the decision to the address test.
                if (slot >= 0 && slot <= 127)
                {
                    bIsOrphan = false;
                }
            }

            // A device with a valid slot is still orphaned if it has no recorded parent or child;
            // slot 5 with all six address properties blank returns true.
            return bIsOrphan || (string.IsNullOrWhiteSpace(entity.GetPropertyValue("ChildAddress1"))
        && string.IsNullOrWhiteSpace(entity.GetPropertyValue("ChildAddress2"))
        && string.IsNullOrWhiteSpace(entity.GetPropertyValue("ChildAddress3"))
        && string.IsNullOrWhiteSpace(entity.GetPropertyValue("ChildAddress4"))
        && string.IsNullOrWhiteSpace(entity.GetPropertyValue("ParentAddress1"))
        && string.IsNullOrWhiteSpace(entity.GetPropertyValue("ParentAddress2")));
        }

        private void ShowWaitCursor(bool bWait)
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        /// <summary>
        /// Handles the end of commissioning. When a pre-allocated gateway is selected and its mode
        /// change has formed the network, it clears the status message, switches to the topology
        /// feature and asks the user to stop live events. It then schedules a topology reload ten
        /// seconds later.
        /// </summary>
        private void m_objLiveEventsManager_LiveEventsEndCommissioning(object sender, LiveEventsEndCommissioningEventArgs e)
        {
            try
            {
                // The properties form is created if missing so it can serve as the control whose
                // thread the rest of the handler runs on.
                if (propForm == null)
                {
                    propForm = new Honeywell.WirelessTool.DiagnosticView.PropertiesForm();
                }

                // When called from another thread, the handler re-enters itself through
                // Control.Invoke with the same sender and arguments, blocking until the form's
                // thread has run it.
                if (propForm.InvokeRequired)
                {
                    LiveEventsForEndCommissioning liveEventsEndCommissioning = new LiveEventsForEndCommissioning(m_objLiveEventsManager_LiveEventsEndCommissioning);
                    propForm.Invoke(liveEventsEndCommissioning, new object[] { sender, e });
                }
                else
                {
                    //network topolgoy will be acquired
                    if ((bIsPreAllocatedGatewaySelected == true) && (bIsModeChangedFormed == true))
                    {
                        ClearNetworkStatusMessage();
                        enumCurrentFeature = CurrentFeature.NETWORK_TOPOLOGY;


                        bIsEventFromMenu = true;
                        // Choosing Cancel leaves the feature switched to network topology but
                        // schedules no reload.
                        if (ShowLiveEventsStopMessage() == DialogResult.Cancel)
                        {
                            return;
                        }


                        // A timer already waiting is not replaced, so repeated events within the
                        // ten seconds produce a single reload.
                        if (startRetrieveNetworkTopology == null)
                        {
                            //10 seconds is minimum time based on preliminary testing

                            startRetrieveNetworkTopology = new System.Timers.Timer(1000 * 10);
                            startRetrieveNetworkTopology.Elapsed += new ElapsedEventHandler(startRetrieveNetworkTopology_Elapsed);
                            startRetrieveNetworkTopology.Start();
                        }
                    }
                }
            }
            catch (Exception )
            {
            }
        }

        /// <summary>
        /// Event handler to reload network topology 10 seconds after precommissioned gateway has been set to normal or communication mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void startRetrieveNetworkTopology_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer repeats by default, so it is stopped and disposed on its first
            // tick. The field is reset to null, which lets the next end-of-commissioning event
            // create a fresh timer.
            startRetrieveNetworkTopology.Stop();
            startRetrieveNetworkTopology.Enabled = false;
            startRetrieveNetworkTopology.Dispose();
            startRetrieveNetworkTopology = null;

            // This runs on the timer's thread-pool thread rather than the UI thread, querying
            // nodeGlobal.
            this.RetrieveNetworkTopology(nodeGlobal, false);

        }

        /// <summary>
        /// Custom search supporter is not being used.
        /// </summary>
        /// <param name="strEntityList"></param>
        /// <param name="strPropertyList"></param>
        /// <param name="strAttributeList"></param>
        /// <returns></returns>
        public bool CustomSearchSupporter(string[] strEntityList, string[] strPropertyList, string[] strAttributeList)
        {
            return false;
        }
        #endregion

        #region Network Topology
        /// <summary>
        /// Change the color of the entity based on its relationship
        /// </summary>
        /// <param name="ent"></param>
        /// <param name="rel"></param>
        private void ChangeEntityColor(Entity ent, EntityRelationship rel)
        {
            if ((rel.Equals(EntityRelationship.SELF)) || (rel.Equals(EntityRelationship.PARENT)))
            {
                return;
            }
        }

        /// <summary>
        /// Gray out entities that should not be considered
        /// </summary>
        /// <param name="lstEntitiesNotToBeConsidered">List of entities to gray out</param>
        private void GrayOutEntities(List<string> lstEntitiesNotToBeConsidered)
        {
            for (int i = 0; i < lstNetworkTopologyEntities.Count; i++)
            {
                if (lstEntitiesNotToBeConsidered.Exists(
                    delegate(string str)
                        {
                            return str == lstNetworkTopologyEntities[i].GetPropertyValue("UniqueID");
                        }))
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Capture current screen
        /// </summary>
        /// <returns>bitmap of current screen</returns>
        private System.Drawing.Bitmap CaptureSnapshot()
        {
            try
            {
                // Screen.GetBounds with point (0,0) gives the bounds of the screen containing that
                // point, and the bitmap takes that size, e.g. 1920×1080 on such a display.
                int nWidth = Screen.GetBounds(new System.Drawing.Point(0, 0)).Width;
                int nHeight = Screen.GetBounds(new System.Drawing.Point(0, 0)).Height;

                return new System.Drawing.Bitmap(nWidth, nHeight);
            }
            catch
            {
                // Callers get null when the bitmap can't be created and must check for it.
                return null;
            }
        }

        private void DNPTestImage()
        {
        }

        /// <summary>
        /// Makes a snapshot table the current topology data and redraws the canvas from it on the
        /// calling thread. Returns false for a null table or if drawing throws, and true otherwise.
        /// </summary>
        private bool DisplaySnapshot(DataTable dtSnapshot, SnapshotSequence enumSnapshotSequence)
        {
            bool bRetValue = true;

            try
            {
                if (null != dtSnapshot)
                {
                    dtNetworkTopology = new DataTable();

                    // The snapshot table itself becomes dtNetworkTopology, so later lookups such
                    // as GetDataFromSerialNumber read the snapshot until another table replaces
                    // it.
                    dtNetworkTopology = dtSnapshot;

                    // OTHER switches to the snapshots feature; any other value, i.e. LAST, shows
                    // the table as the network topology.
                    if (enumSnapshotSequence.Equals(SnapshotSequence.OTHER))
                    {
                        enumCurrentFeature = CurrentFeature.SNAPSHOTS;
                    }
                    else//SnapshotSequence.LAST
                    {
                        enumCurrentFeature = CurrentFeature.NETWORK_TOPOLOGY;
                    }

                    //To avoid adding Propeties UserControl on somewhere in screen. 
                    bAddPropertiesForm = false;
                    DrawEntitiesForNetworkTopologyCommand_SnapshotsSingleThreaded();
                    bAddPropertiesForm = true;

                }
                else
                {
                    bRetValue = false;
                }
            }
            catch
            {
                bRetValue = false;
                // The flag is restored here too, so a failed draw doesn't leave bAddPropertiesForm
                // false for later drawing.
                bAddPropertiesForm = true;
            }

            return bRetValue;
        }

        /// <summary>
        /// Asks for a file name and exports the planning-editor canvas to it as JPEG, reporting the
        /// outcome in a message box. A cancelled dialog does nothing, and exceptions are swallowed.
        /// </summary>
        public void TakeScreenshot()
        {
            try
            {
                // Without the planning editor there is no canvas to export, so an error message is
                // shown and no file dialog opens.
                if (WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin == null)
                {
                    MessageBox.Show(PopupMessages____MOVED.SCREENSHOT_ERROR_RESTART,
                        @"SWIFT Tools",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Error);
                    return;
                }
                objSaveFileDialog_Screenshots.CheckPathExists = true;
                objSaveFileDialog_Screenshots.Filter = @"JPEG | *.jpeg";
                objSaveFileDialog_Screenshots.OverwritePrompt = true;
                objSaveFileDialog_Screenshots.Title = @"Please select location and name for the screenshot file:";
                DialogResult result = objSaveFileDialog_Screenshots.ShowDialog();

                // Only OK or Yes proceed; Cancel and any other result do nothing.
                if (result == DialogResult.OK || result == DialogResult.Yes)
                {
                    Uri uriScreenShotPath = new Uri(objSaveFileDialog_Screenshots.FileName); 
                    if (WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.ExportAsJpeg(uriScreenShotPath) == true)
                    {
                        // Uri escapes spaces in the path, so "%20" is turned back into spaces for
                        // display; a file chosen as C:\My Shots\a.jpeg shows as C:/My
                        // Shots/a.jpeg.
                        MessageBox.Show(PopupMessages____MOVED.SCREENSHOT_SAVED_AT + ":" + "\n" + uriScreenShotPath.AbsolutePath.Replace("%20", " "),
                            @"SWIFT Tools",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(PopupMessages____MOVED.PROBLEM_WITH_SAVING_SCREENSHOTS + ":" + "\n" + uriScreenShotPath.AbsolutePath,
                           @"SWIFT Tools",
                           MessageBoxButtons.OK,
                           MessageBoxIcon.Error);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Finds the row of dtNetworkTopology whose serial number, reduced to three bytes, equals
        /// iSerialNumber and whose SLC address matches entry iDevice of wMeshAttributes. It then
        /// writes that device's node type and full serial number into the iDevice entries and marks
        /// the serial as found. Returns false if any step throws, e.g. iDevice out of range or a
        /// cell of an unexpected type.
        /// </summary>
        public bool GetDataFromSerialNumber(uint iSerialNumber, ref GatewayMeshAttribute wMeshAttributes, int iDevice)
        {
            try
            {
                if (dtNetworkTopology != null)
                {
                    if (dtNetworkTopology.Rows != null)
                    {
                        for (int i = 0; i < dtNetworkTopology.Rows.Count; ++i)
                        {
                            if (dtNetworkTopology.Rows[i][(int)NetworkTopologyTableColumns.DEVICE_SERIAL_NUMBER] != null)
                            {
                                uint IserialNumber = Convert.ToUInt32(dtNetworkTopology.Rows[i][(int)NetworkTopologyTableColumns.DEVICE_SERIAL_NUMBER].ToString());
                                // BitConverter uses the platform's byte order, which is
                                // little-endian on typical Windows machines.
                                byte[] bytes = BitConverter.GetBytes(IserialNumber);
                                byte[] SerialNo = new byte[4];
                                for (int j = 0; j < 4; j++)
                                {
                                    SerialNo[j] = bytes[j];
                                }
                                // The third byte is replaced by the fourth and the top byte
                                // cleared. On a little-endian machine, serial 0x12345678 (bytes 78
                                // 56 34 12) becomes 78 56 12 00, i.e. 0x00125678, and that is the
                                // value compared with iSerialNumber.
                                SerialNo[2] = SerialNo[3];
                                SerialNo[3] = 0;
                                uint tempSerial = System.BitConverter.ToUInt32(SerialNo, 0);

                                if (iSerialNumber.Equals(tempSerial))
                                {
                                    // A serial match alone isn't enough; the row's SLC address
                                    // text must also equal the address already held for iDevice.
                                    if (wMeshAttributes.lstMeshSLCAddress[iDevice].ToString().Equals(dtNetworkTopology.Rows[i][(int)NetworkTopologyTableColumns.SLC_ADDRESS].ToString()))
                                    {
                                        // The cell is unboxed directly to byte, so the column must
                                        // hold byte values; any other type throws and the method
                                        // returns false.
                                        byte UINodeType = (byte)dtNetworkTopology.Rows[i][(int)NetworkTopologyTableColumns.DEVICE_TYPE];

                                        wMeshAttributes.lstNodeTypes[iDevice] = (NodeType)UINodeType;
                                        // The untruncated serial from the table is stored, not the
                                        // three-byte form used for matching.
                                        wMeshAttributes.lstSerialNumbers[iDevice] = IserialNumber;
                                        wMeshAttributes.lstbGotSerialNumber[iDevice] = true;

                                        return true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        public enum DisplayMessageType____MOVED
        {
            ERROR,
            WARNING,
            CONFIRMATION,
            INFORMATION
        };

        public static bool m_bIsSnapshotSuccessful = false;

        /// <summary>
        /// Shows a modal message box owned by the current instance's window, titled with
        /// MESH_WIRELESS. Confirmations get Yes/No buttons and a question icon; the other three
        /// types get OK and their matching icon.
        /// </summary>
        public static DialogResult DisplayMessageToUser____MOVED(string strMessageToBeDisplayed, DisplayMessageType____MOVED displayMessageType)
        {
            DialogResult Dresult = DialogResult.None;
            string strTitleText = PopupMessages____MOVED.MESH_WIRELESS;
            if (displayMessageType == DisplayMessageType____MOVED.WARNING)
            {
                Dresult = MessageBox.Show(new WindowWrapper(GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, strTitleText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (displayMessageType == DisplayMessageType____MOVED.ERROR)
            {
                Dresult = MessageBox.Show(new WindowWrapper(GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, strTitleText, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (displayMessageType == DisplayMessageType____MOVED.CONFIRMATION)
            {
                Dresult = MessageBox.Show(new WindowWrapper(GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, strTitleText, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else if (displayMessageType == DisplayMessageType____MOVED.INFORMATION)
            {
                Dresult = MessageBox.Show(new WindowWrapper(GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, strTitleText, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // A value outside the four types shows nothing and returns DialogResult.None.
            return Dresult;
        }
        #endregion

        #region Shared state

        /// <summary>
        /// Maps each orphaned canvas entity to the mesh ID found for it in
        /// ClearAllEntitiesOnPlanningEditor. Because it is static, it is shared by every plugin
        /// instance.
        /// </summary>
        public static Dictionary<Entity, string> orphanedDevices = new Dictionary<Entity, string>();
        /// <summary>
        /// This flag and bIsModeChangedFormed must both be true for the end-of-commissioning
        /// handler to reload the topology.
        /// </summary>
        public static bool bIsPreAllocatedGatewaySelected = false;
        public static bool bIsCommGatewaySelected = false;
        public static bool bIsModeChangedFormed = false;
        public static string strSmallest = "Smallest";
        public static string strSmall = "Small";
        public static string strBig = "Big";
        public static char chSerialNumberAppendChar = '0';
        public static dlgtypeHideShowConnectionLines dlgHideShowConnectionLines = null;

        #endregion

        #region Nested types

        /// <summary>
        /// Links a child entity, its parent and the connection entity drawn between them. The three
        /// entities are fixed at construction, while RSSI and the line's drawing options can be
        /// changed later.
        /// </summary>
        public class ConnectionEntityRelationship
        {
            public Entity Child { get; private set; }

            public Entity Parent { get; private set; }

            public Entity Connection { get; private set; }

            public byte RSSI { get; set; }

            public ConnectionLineType ConnectionLineType { get; set; }

            public bool ThickerLine { get; set; }

            public bool RepeaterNeeded { get; set; }

            public ConnectionEntityRelationship(Entity child, Entity parent, Entity connection, byte rssi, ConnectionLineType connectionLineType, bool thickerLine, bool repeaterNeeded)
            {
                Child = child;
                this.Parent = parent;
                Connection = connection;
                RSSI = rssi;
                this.ConnectionLineType = connectionLineType;
                ThickerLine = thickerLine;
                RepeaterNeeded = repeaterNeeded;
            }
        }

        private class ParentChildEntities
        {
            public Entity entChild;
            public Entity entParent;
            public int nAvailableNumberOfSlots = -1;
        }

        private class TextDecoratorSets
        {
            public DrawDecorator objDrawDecorator;
            public Entity connection;
            public Entity parent;
            public Entity child;
            public int nRSSI;
            public bool repeaterNeeded;
            public int thickness;
        }

        private delegate void AddLiveEventsTrackerForm_Callback();

        private delegate void AddPropertiesForm_Callback();

        public struct ClassATracker
        {
            public string strSerialNumber;
            public bool bHasClassATrouble;
        }

        /// <summary>
        /// Each alias has the same underlying value as the member it names, so comparisons across
        /// names match, but a switch can't list an alias and its original as separate cases.
        /// </summary>
        public enum ClassATroubleStatus
        {
            TROUBLE_PRESENT,
            TROUBLE_ABSENT,
            INFORMATION_NOT_AVAILABLE,
            // Other names the plug-in uses for the first two.
            PRESENT = TROUBLE_PRESENT,
            CLASS_A_TROUBLE = TROUBLE_PRESENT,
            NO_CLASS_A_TROUBLE = TROUBLE_ABSENT
        }

        public enum ConnectionLineType
        {
            SOLID,
            DOTTED_DASHED,
            NONE,
            // Compared with, but not given to any line.
            LIVE_CONNECTION,
            // The dotted line drawn to a potential parent that does not meet the class guidelines.
            GUIDELINES_NOT_MET
        }

        public enum ConnectionLineTytpe
        {
            EXCELLENT,
            GOOD,
            WEAK,
            NONE
        }

        public struct CoordinatesOfEntitiesWithSerialInfo
        {
            public string strSerialNumber;
            public decimal nX;
            public decimal nY;
        }

        private enum CurrentFeature
        {
            SNAPSHOTS,
            NETWORK_TOPOLOGY,
            SAVE_SNAPSHOT,
            NONE
        }

        private enum CurrentState
        {
            NOT_SCANNED,
            NETWORK_TOPOLOGY,
            HISTORY_EVENTS,
            LIVE_EVENTS,
            DEVICE_DIAGNOSTICS,
            FAULT_CODES,
            SNAPSHOT,
            NETWORK_STAT
        }

        private delegate void DecorateConnectionLine_CallBack(int nRSSI, Entity connection, Entity parent, Entity child, bool bShowRSSI, bool bShowTriangleDecorator, bool repeatedNeeded, bool bAddToList, ConnectionLineType enumConnectionLineType, int thickness);

        private delegate void DecorateEntity_CallBack(Entity device, bool bMiddle, bool bBottom, bool bImage, int nIndexOfRowInDatatable);

        private delegate void DecorateOrphanEntity_CallBack(Entity device, bool bMiddle, bool bBottom, bool bImage);

        private enum DeviceExistence
        {
            PRECOMMISSIONED_AND_RETRIEVED,
            PRECOMMISSIONED_BUT_NOT_RETRIEVED,
            NOT_PRECOMMISSIONED_BUT_RETRIEVED,
            CIRCLES_AND_SQUARES_FOR_MESH_CONFIGURATION_PAGE,
            NONE,
            // Compared with, but not set by GetDeviceExistence.
            PRECOMMISSIONED,
            NORMAL
        }

        private delegate void DisplayStatusMessage_CallBack(string strMessage, enmMessgeType msgType);

        private delegate void DrawEntitiesForNetworkTopologyCommand_CallBack(bool bRepositionDevicesAndRedrawLines);

        private delegate void DrawGrouping_Callback(Entity objEntityGroup);

        private enum EnableOrDisablePlanningEditor
        {
            ENABLE,
            DISABLE
        }

        public struct EntityDecoratorInfo
        {
            public Decorator objDecorator;
            public Entity objEnt;
            public bool IsAvTagged;
        }

        private enum EntityRelationship
        {
            SELF,
            PARENT,
            CHILD
        }

        public struct GroupingInfo
        {
            public Entity objGroupingEntity;
        }

        private delegate void HandleStopLiveEventsMessageFreeze_Callback(bool bBeforeStop);

        private enum ImageType
        {
            NORMAL,
            CLASS_GUIDELINES_NOT_MET,
            NONE
        }

        /// <summary>
        /// Matches the end-of-commissioning handler's signature, so the handler can be passed to
        /// Control.Invoke.
        /// </summary>
        private delegate void LiveEventsForEndCommissioning(object sender, LiveEventsEndCommissioningEventArgs e);

        private delegate void LiveEventsReferenceDataUpdatedDelagate(object sender, LiveEventsPacketEventArgs e);

        public enum MergedProperties
        {
            MAX_HOP_COUNT,
            BATTERY_LIFE,
            NETWORK_ID,
            AVBASE_BATTERY,
            AVBASE_CONFIG1,
            AVBASE_CONFIG2,
            HW_REVISION,
            MU_SESSION_ID,
            UPDATING_RFVersion,
            MU_CURR_RF_Version,
            MU_CURR_SLC_Version
        }

        public struct NetworkStatsPair
        {
            public string strDeviceSerialNumber1;
            public string strDeviceSerialNumber2;
            public int nRSSI;
        }

        /// <summary>
        /// Values run from 0 to 3, with LAST one past the second checksum byte.
        /// </summary>
        public enum NetworkTopologyStatusPayloadIndices
        {
            DEVICE_COUNT,
            NW_TOPOLOGY_CHECKSUM_BYTE1,
            NW_TOPOLOGY_CHECKSUM_BYTE2,
            LAST
        }

        /// <summary>
        /// Member order fixes the values, which are used as DataTable column indices:
        /// DEVICE_SERIAL_NUMBER is column 1, SLC_ADDRESS 2 and DEVICE_TYPE 3. Inserting or
        /// reordering members shifts every later column. PARENT3 has no SLC address column, and
        /// LAST (46) is one past the final column.
        /// </summary>
        public enum NetworkTopologyTableColumns
        {
            SLOT_NUMBER,
            DEVICE_SERIAL_NUMBER,
            SLC_ADDRESS,
            DEVICE_TYPE,
            PARENT1_ADDRESS,
            PARENT1_SLOT,
            PARENT1_RSSI,
            PARENT1_SLC_ADDRESS,
            PARENT2_ADDRESS,
            PARENT2_SLOT,
            PARENT2_RSSI,
            PARENT2_SLC_ADDRESS,
            PARENT3_ADDRESS,
            PARENT3_SLOT,
            PARENT3_RSSI,
            CHILD1_ADDRESS,
            CHILD2_ADDRESS,
            CHILD3_ADDRESS,
            CHILD4_ADDRESS,
            CHILD1_SLOT,
            CHILD2_SLOT,
            CHILD3_SLOT,
            CHILD4_SLOT,
            CHILD1_RSSI,
            CHILD2_RSSI,
            CHILD3_RSSI,
            CHILD4_RSSI,
            FIRMWARE_REVISION,
            BATTERY_LIFE,
            NUMBER_OF_NOT_JOINED_DEVICES,
            NOT_JOINED_DEVICES_COMMA_SEPARATED_INFO,
            DEVICE_COUNT,
            MESH_NETWORK_TYPE,
            BUILD_NUMBER,
            PRECOMMISSIONED,
            SOFTWARE_REVISION,
            TROUBLE_STATUS,
            CHILD5_ONWARDS_CSV,
            AVBASE_BATTERY,
            AVBASE_CONFIG1,
            AVBASE_CONFIG2,
            HW_REVISION,
            MU_SESSION_ID,
            MU_Updating_Version,
            MU_CURR_RF_Version,
            MU_CURR_SLC_Version,
            LAST
        }

        private delegate void NotificationThreadComplete(ViewRequestEventArgs args);

        private struct OrphanDeviceRSSIInformation
        {
            public string strOrphanDeviceSerialNumber;
            public string strNetworkDeviceSerialNumber;
            public int nRSSI;
        }

        private enum Parent
        {
            FIRST,
            SECOND
        }

        /// <summary>
        /// Slots fit in a byte; IsOrphanEntity accepts only 0–127 as valid slots.
        /// </summary>
        private struct ParentChildRelationship
        {
            public byte nParentSlot;
            public byte nChildSlot;
            public byte nRSSI;
        }

        private enum ParentLinkLossDevice
        {
            PARENT,
            CHILD,
            NA
        }

        private enum Range
        {
            HIGH,
            LOW,
            MIDDLE
        }

        private enum RelationBetweenRows
        {
            FIRST_PARENT_OF_SECOND,
            FIRST_CHILD_OF_SECOND,
            NONE
        }

        /// <summary>
        /// The default for resetPosition applies only when the delegate is called directly;
        /// Control.Invoke with an argument array must supply the value.
        /// </summary>
        private delegate void RemoveLinesSetDeviceCoordinatesAndDrawLines_Callback(bool resetPosition = false);

        private enum ScanTableColumns
        {
            SERIAL_NUMBER,
            DEVICE_TYPE,
            DEVICE_STATUS,
            LAST
        }

        private delegate void ShowWaitCursor_CallBack(bool bWait);

        public struct SlotWithXAndYCoordinates
        {
            public int nSlot;
            public int nX;
            public int nY;
        }

        private enum SnapshotEventType
        {
            DEVICE_FOUND,
            DEVICE_LOST,
            MODE_CHANGE,
            PARENT_LINK_FAILED,
            CHILD_LINK_FAILED,
            SLOT_REALIGNMENT,
            SLOT_REALLOCATION,
            PARTIAL_LINK_RECOVERY,
            ONLY_SERIAL_NUMBER_BYTES,
            NONE
        }

        private enum SnapshotSequence
        {
            LAST,
            OTHER
        }

        private delegate void ToggleZoomButtons_CallBack(bool bEnable);

        private delegate void UnGroupingAll_Callback(EntityCollection objUngroupAllEntityCollection);

        private delegate void UnGrouping_Callback(EntityCollection objUngroupEntityCollection);

        private delegate void UpdateLiveEventsForm_CallBack(string sText);

        public enum VersionsType
        {
            RF_BOOTLOADER,
            SLC_BOOTLOADER,
            RF_FIRMWARE,
            SLC_FIRMWARE
        }

        /// <summary>
        /// As with ClassATroubleStatus, TRUE and FALSE share values with PRESENT and ABSENT, so
        /// UNAVAILABLE is the only value neither alias can match.
        /// </summary>
        public enum WeakLinkTrouble
        {
            PRESENT,
            ABSENT,
            UNAVAILABLE,
            // Other names the code uses for the first two.
            TRUE = PRESENT,
            FALSE = ABSENT
        }

        public struct WeakLinksTracker
        {
            public string strSerialNumber;
            public bool bHasWeakLinkTrouble;
        }

        private delegate void deltypeSetVisibilityOfToolbarsAndOthers(bool bVisible);

        #endregion
    }
}
