/*
 * Builds a sequence of network-topology tables from retrieved history events, draws each one on
 * the planning editor and captures a bitmap of the editor after every drawing. GetSnapshotsData
 * shows the history dialog and turns the returned events into snapshot packages through
 * objNetworkSnapshotsManager. It then builds one DataTable per package, each starting from the
 * table before it. DisplayAndCaptureScreenshots takes such a list and, for each table, runs
 * DisplaySnapshot, the single-threaded drawing routine and TakeScreenshot. The byte-level helpers
 * read an event's type code and serial-number bytes and apply one event to the topology. The
 * instance fields dtNetworkTopology, enumCurrentFeature and bAddPropertiesForm carry state between
 * these steps.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Xml.XPath;
using ALTASLib;
using PUCHelper;
using PlanMonEditor;
using ToolFramework;

using System.Resources;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.HelperClasses;
using Interop.Excel;
using Honeywell.WirelessTool.DiagnosticView.Exceptions;

using Honeywell.WirelessTool.DiagnosticView.Managers;
using Honeywell.WirelessTool.DiagnosticView.GUI;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        /// <summary>
        /// Static, so these values are shared by every DiagnosticPlugin instance rather than held
        /// per plugin; the flags start false.
        /// </summary>
        public static char chSerialNumberAppendChar = '0';
        public static bool m_bIsSnapshotSuccessful = false;
        public static bool bIsPreAllocatedGatewaySelected = false;
        public static bool bIsCommGatewaySelected = false;

        #region Snapshots
        /// <summary>
        /// Returns one bitmap per non-null table, in list order. It returns null for a null list or
        /// for any exception, and an empty list for an empty input.
        /// </summary>
        public List<Bitmap> DisplayAndCaptureScreenshots(List<DataTable> lstdtSnapshots)
        {
            // The result is also kept in the lstbmpsSnapshots field, so a later call replaces the
            // previous set of bitmaps.
            lstbmpsSnapshots = new List<Bitmap>();
            try
            {
                if(null != lstdtSnapshots)
                {
                    for(int indexSnapshot = 0; indexSnapshot < lstdtSnapshots.Count; indexSnapshot++)
                    {
                        if(null != lstdtSnapshots[indexSnapshot])
                        {
                            // Only the final table is shown as LAST. With three tables, indices 0
                            // and 1 are drawn as OTHER (snapshot layout) and index 2 as LAST
                            // (network-topology layout), which leaves the editor on the normal
                            // topology view.
                            DisplaySnapshot(lstdtSnapshots[indexSnapshot], (indexSnapshot != (lstdtSnapshots.Count -1) ? SnapshotSequence.OTHER : SnapshotSequence.LAST));
                                                    
                            // The capture must come after DisplaySnapshot so that it shows the
                            // table just drawn; the editor image is copied into a new Bitmap.
                            System.Drawing.Bitmap bmpScreenshot = new System.Drawing.Bitmap(TakeScreenshot());
                            if(null != bmpScreenshot)
                                lstbmpsSnapshots.Add(bmpScreenshot);
                            else
                                return null;
                        }
                    }
                }
                else
                    lstbmpsSnapshots = null;
            }
            catch(Exception)
            {
                // Any failure drops every bitmap gathered so far, so callers cannot tell a partial
                // capture from a null input.
                lstbmpsSnapshots = null;
            }

            return lstbmpsSnapshots;
        }
        /// <summary>
        /// Makes dtSnapshot the current topology and redraws the editor from it; returns false for
        /// a null table or an exception.
        /// </summary>
        private bool DisplaySnapshot(DataTable dtSnapshot, SnapshotSequence enumSnapshotSequence)
        {
            bool bRval = true;
            try
            {
                if(null != dtSnapshot)
                {
                    dtNetworkTopology = new DataTable();
                    // The drawing routine reads dtNetworkTopology, not its argument, so the
                    // snapshot must be placed in this field first.
                    dtNetworkTopology = dtSnapshot;
                    if(enumSnapshotSequence == SnapshotSequence.OTHER)
                        enumCurrentFeature = CurrentFeature.SNAPSHOTS;
                    else
                        enumCurrentFeature = CurrentFeature.NETWORK_TOPOLOGY;
                    
                    // Turned off during the redraw so the drawing routine skips AddPropertiesForm
                    // even in NETWORK_TOPOLOGY mode, then turned back on for normal use.
                    bAddPropertiesForm = false;
                    DrawEntitiesForNetworkTopologyCommand_SnapshotsSingleThreaded();
                    bAddPropertiesForm = true;
                    
                }
                else
                    bRval = false;
            }
            catch(Exception)
            {
                bRval = false;
                // Restored here as well, so a failed redraw does not leave the properties form
                // disabled for later topology displays.
                bAddPropertiesForm = true;
            }

            return bRval;
        }
        /// <summary>
        /// Wherever an event with type byte 7 (CHILD_LINK_FAILED) is followed two places later by
        /// one with byte 255 (DEVICE_LOST), the two swap places. For type bytes [7, 6, 255, 3],
        /// indices 0 and 2 swap to give [255, 6, 7, 3]. Every event array needs at least one byte,
        /// because byte 0 is read without a length check.
        /// </summary>
        private void ReorderSnapshotsPackage(ref SnapshotsPackage objSnapshotsPackage)
        {
            if (null != objSnapshotsPackage.lstbytarrEvents && objSnapshotsPackage.lstbytarrEvents.Count > 0)
            {
                for (short shIndexEvent = 0; shIndexEvent < objSnapshotsPackage.lstbytarrEvents.Count; shIndexEvent++)
                {
                    if (7 == objSnapshotsPackage.lstbytarrEvents[shIndexEvent][0])
                    {
                        if (objSnapshotsPackage.lstbytarrEvents.Count > shIndexEvent + 2 && 255 == objSnapshotsPackage.lstbytarrEvents[shIndexEvent + 2][0])
                        {
                            SwapEventsInsideSnapshotPackage(ref objSnapshotsPackage, shIndexEvent, shIndexEvent + 2);
                            // Together with the loop increment this moves three places ahead, so
                            // the event just moved to index 2 is not examined again.
                            shIndexEvent += 2;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Exchanges the two event arrays in place. It does nothing when the list is null or too
        /// short to hold nIndex2, and relies on nIndex1 being below nIndex2 for that bounds check
        /// to cover both indices.
        /// </summary>
        private void SwapEventsInsideSnapshotPackage(ref SnapshotsPackage objSnapshotsPackage, int nIndex1, int nIndex2)
        {
            if (null != objSnapshotsPackage.lstbytarrEvents && objSnapshotsPackage.lstbytarrEvents.Count > nIndex2)
            {
                byte[] byarrTemp = objSnapshotsPackage.lstbytarrEvents[nIndex1];
                objSnapshotsPackage.lstbytarrEvents[nIndex1] = objSnapshotsPackage.lstbytarrEvents[nIndex2];
                objSnapshotsPackage.lstbytarrEvents[nIndex2] = byarrTemp;
            }
        }
        /// <summary>
        /// Returns an image of the planning editor control, or null when no editor is found or any
        /// step throws, including a failed cast of the active window.
        /// </summary>
        private Image TakeScreenshot()
        {
            try
            {
                // The editor is looked up once from the active document window and then cached in
                // m_objIPlanMonEditor for later captures.
                if (null == m_objIPlanMonEditor)
                    m_objIPlanMonEditor = (ToolFramework.IPlanMonEditor)m_objIMainFrame.GetIDocumentMgr().GetActiveWindow();

                if (null != m_objIPlanMonEditor)
                {
                    ToolFramework.Utility objUtility = new ToolFramework.Utility();
                    return objUtility.GetImage(((ToolFramework.RulerControl)m_objIPlanMonEditor).m_objEditorCtrl);
                }

            }
            catch (Exception)
            {
            }


            return null;
        }
        /// <summary>
        /// Returns null if the dialog is cancelled, if fewer than two events come back, or if no
        /// packages are produced; otherwise it returns one table per package.
        /// </summary>
        private List<DataTable> GetSnapshotsData()
        {
            List<DataTable> lstdtSnapshots = null;
            CurrentState currentState = m_CurrentFormState;
            // The form is in HISTORY_EVENTS state only while the retrieval dialog runs, and the
            // saved state is put back before returning.
            m_CurrentFormState = CurrentState.HISTORY_EVENTS;
            GUI.RetrieveHistoryEvent objRetrieveHistoryEvent = new GUI.RetrieveHistoryEvent(m_objCommMgr);
            objRetrieveHistoryEvent.m_enumReuseRetrieveHistoryCode = ReuseRetrieveHistoryCode.SNAPSHOTS;
            objRetrieveHistoryEvent.nodeGlobal = nodeGlobal;

            if (DialogResult.OK == objRetrieveHistoryEvent.ShowDialog())
            {
                m_objWirelessPacket = null;
                m_objEventEntitiesList = objRetrieveHistoryEvent.m_objEventEntitiesList;
                // A single event is not enough to build snapshots; at least two are required.
                if (null != m_objEventEntitiesList && m_objEventEntitiesList.Count > 1)
                {
                    List<SnapshotsPackage> lstSnapshotsPackagesGeneratedFromRawEvents = objNetworkSnapshotsManager.GetSnapshotsPackages(m_objEventEntitiesList);
                    if (null != lstSnapshotsPackagesGeneratedFromRawEvents && lstSnapshotsPackagesGeneratedFromRawEvents.Count > 0)
                    {
                        lstdtSnapshots = new List<DataTable>();
                        // The current topology is backed up first, because building each snapshot
                        // table overwrites the dtNetworkTopology field.
                        BackupCurrentNetworkTopology();
                        // The tables are chained. Package 0 starts from the live
                        // dtNetworkTopology, package 1 from table 0, package 2 from table 1, and
                        // so on, so each snapshot builds on the state before it.
                        for (int indexSnapshotPackage = 0; indexSnapshotPackage < lstSnapshotsPackagesGeneratedFromRawEvents.Count; indexSnapshotPackage++)
                            lstdtSnapshots.Add(GetDatatableForSnapshotPackage(lstSnapshotsPackagesGeneratedFromRawEvents[indexSnapshotPackage], (0 == indexSnapshotPackage ? dtNetworkTopology : lstdtSnapshots[indexSnapshotPackage - 1])));
                    }
                }
            }
            m_CurrentFormState = currentState;
            return lstdtSnapshots;
        }
        /// <summary>
        /// dtNetworkTopology holds a copy of dtPreviousTopology while
        /// GetDatatableForTopologyPackets runs. The table that call returns then replaces the field
        /// and is returned. A null dtPreviousTopology throws at Copy.
        /// </summary>
        private DataTable GetDatatableForSnapshotPackage(SnapshotsPackage objSnapshotsPackage, DataTable dtPreviousTopology)
        {
            dtNetworkTopology = new DataTable();
            dtNetworkTopology = dtPreviousTopology.Copy();
            dtNetworkTopology = GetDatatableForTopologyPackets(objSnapshotsPackage.lstbytarrNetworkTopologies);
            return dtNetworkTopology;
        }
        /// <summary>
        /// Applies one event to the topology and returns the dtNetworkTopology field. Events that
        /// are empty, or paired with a previous table that has no rows or columns, leave it
        /// unchanged. Each case applies the opposite change to its event's name: a found device is
        /// removed, a lost device is added back, a failed link is reconnected and a recovered link
        /// is broken.
        /// </summary>
        private DataTable GetDatatableForEvent(byte[] bytearrEvent, DataTable dtImmediatePreviousTopology)
        {
            if (null != bytearrEvent && bytearrEvent.Length > 0 && null != dtImmediatePreviousTopology && null != dtImmediatePreviousTopology.Rows 
                && dtImmediatePreviousTopology.Rows.Count > 0 && null != dtImmediatePreviousTopology.Columns && dtImmediatePreviousTopology.Columns.Count > 0)
            {
                byte[] byarrSerialNumber = null;
                SnapshotEventType enumSnapshotEventType = GetSnapshotEventType(bytearrEvent);
                switch (enumSnapshotEventType)
                {
                    case SnapshotEventType.DEVICE_FOUND:
                        {
                            // A slot of 127 from the serial-number lookup makes this case, and
                            // each case below, skip the topology change.
                            byarrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.DEVICE_FOUND, ParentLinkLossDevice.NA);
                            byte nDeviceLostSlot = GetSlotNumberFromSerialNumber(byarrSerialNumber);
                            if (127 != nDeviceLostSlot)
                                RemoveDevice(nDeviceLostSlot);
                        }
                        break;
                    case SnapshotEventType.DEVICE_LOST:
                        {
                            byarrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.DEVICE_LOST, ParentLinkLossDevice.NA);
                            // Unlike the other cases, the slot comes straight from byte 6, so a
                            // DEVICE_LOST event needs at least seven bytes: type, five serial
                            // bytes, then slot.
                            byte nDeviceLostSlot = bytearrEvent[6];
                            if (127 != nDeviceLostSlot)
                                AddDevice(byarrSerialNumber, nDeviceLostSlot);
                        }
                        break;
                    case SnapshotEventType.MODE_CHANGE:
                        {
                        }
                        break;
                    case SnapshotEventType.PARENT_LINK_FAILED:
                        {
                            // PARENT_LINK_FAILED has the child serial at byte 1 and the parent at
                            // byte 6; CHILD_LINK_FAILED reverses the two. The connection is made
                            // only when both slots resolve.
                            byarrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.PARENT_LINK_FAILED, ParentLinkLossDevice.CHILD);
                            byte nChildSlot = GetSlotNumberFromSerialNumber(byarrSerialNumber);
                            byarrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.PARENT_LINK_FAILED, ParentLinkLossDevice.PARENT);
                            byte nParentSlot = GetSlotNumberFromSerialNumber(byarrSerialNumber);
                            if (127 != nChildSlot && 127 != nParentSlot)
                                EstablishConnection(nParentSlot, nChildSlot);
                        }
                        break;
                    case SnapshotEventType.CHILD_LINK_FAILED:
                        {
                            byarrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.CHILD_LINK_FAILED, ParentLinkLossDevice.CHILD);
                            byte nChildSlot = GetSlotNumberFromSerialNumber(byarrSerialNumber);
                            byarrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.CHILD_LINK_FAILED, ParentLinkLossDevice.PARENT);
                            byte nParentSlot = GetSlotNumberFromSerialNumber(byarrSerialNumber);
                            if (127 != nChildSlot && 127 != nParentSlot)
                                EstablishConnection(nParentSlot, nChildSlot);
                        }
                        break;
                    case SnapshotEventType.SLOT_REALIGNMENT:
                        {
                            // Realignment and reallocation events must be filtered out before this
                            // method is called; reaching either case throws.
                            throw new Exception("This can't come here because slot realignment is handled specially..");
                        }
                    case SnapshotEventType.SLOT_REALLOCATION:
                        {
                            throw new Exception("This can't come here because slot reallocation is handled specially..");
                        }
                    case SnapshotEventType.PARTIAL_LINK_RECOVERY:
                        {
                            // Here the parent serial starts at byte 7 rather than 6, so the event
                            // needs at least twelve bytes for both serials to be read.
                            byarrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.PARTIAL_LINK_RECOVERY, ParentLinkLossDevice.CHILD);
                            byte nChildSlot = GetSlotNumberFromSerialNumber(byarrSerialNumber);
                            byarrSerialNumber = GetSerialNumberBytes(bytearrEvent, SnapshotEventType.PARTIAL_LINK_RECOVERY, ParentLinkLossDevice.PARENT);
                            byte nParentSlot = GetSlotNumberFromSerialNumber(byarrSerialNumber);
                            if (127 != nChildSlot && 127 != nParentSlot)
                                BreakConnection(nParentSlot, nChildSlot);
                        }
                        break;
                    case SnapshotEventType.NONE:
                        throw new Exception("Invalid event type..");
                }
            }

            return dtNetworkTopology;
        }
        /// <summary>
        /// Copies the five serial-number bytes for the chosen event type and side. Found, lost,
        /// ONLY_SERIAL_NUMBER_BYTES and the first-listed device of the link events start at bytes 1
        /// or 0, and the other side of a link event starts at byte 6 or 7. It returns null for a
        /// null array.
        /// </summary>
        private byte[] GetSerialNumberBytes(byte[] bytearr, SnapshotEventType enumSnapshotEventType, ParentLinkLossDevice enumParentLinkLossDevice)
        {
            if(null != bytearr)
            {
                int nStartIndex = -1;
                if (SnapshotEventType.DEVICE_LOST == enumSnapshotEventType)
                    nStartIndex = 1;
                else if (SnapshotEventType.DEVICE_FOUND == enumSnapshotEventType)
                    nStartIndex = 1;
                else if (SnapshotEventType.PARENT_LINK_FAILED == enumSnapshotEventType)
                {
                    if (ParentLinkLossDevice.CHILD == enumParentLinkLossDevice)
                        nStartIndex = 1;
                    else if (ParentLinkLossDevice.PARENT == enumParentLinkLossDevice)
                        nStartIndex = 6;
                } 
                else if (SnapshotEventType.CHILD_LINK_FAILED == enumSnapshotEventType)
                {
                    if (ParentLinkLossDevice.CHILD == enumParentLinkLossDevice)
                        nStartIndex = 6;
                    else if (ParentLinkLossDevice.PARENT == enumParentLinkLossDevice)
                        nStartIndex = 1;
                }
                else if(SnapshotEventType.PARTIAL_LINK_RECOVERY == enumSnapshotEventType)
                {
                    if (ParentLinkLossDevice.CHILD == enumParentLinkLossDevice)
                        nStartIndex = 1;
                    else if (ParentLinkLossDevice.PARENT == enumParentLinkLossDevice)
                        nStartIndex = 7;
                }
                else if (SnapshotEventType.ONLY_SERIAL_NUMBER_BYTES == enumSnapshotEventType)
                    nStartIndex = 0;
                
                // The array must reach the last serial byte. A PARTIAL_LINK_RECOVERY parent starts
                // at 7, so it needs Length >= 12 and copies bytes 7 to 11; a shorter array returns
                // null.
                if(bytearr.Length >= (nStartIndex + 5))
                {
                    byte[] bytearrSerialNumber = new byte[5];
                    for(int indexWhole = 0; indexWhole < 5; indexWhole++)
                        bytearrSerialNumber[indexWhole] = bytearr[indexWhole + nStartIndex];

                    return bytearrSerialNumber;
                }
            }
            return null;
        }
        /// <summary>
        /// Byte 0 holds the event type code. A null or empty array, or any code not listed, gives
        /// NONE, which GetDatatableForEvent rejects.
        /// </summary>
        private SnapshotEventType GetSnapshotEventType(byte[] bytearrEvent)
        {
            int indexType = 0;
            if (null != bytearrEvent && bytearrEvent.Length > indexType)
            {
                if (bytearrEvent[indexType] == 0x03)
                    return SnapshotEventType.DEVICE_FOUND;                
                else if (bytearrEvent[indexType] == 0xFF)
                    return SnapshotEventType.DEVICE_LOST;
                else if (bytearrEvent[indexType] == 0x05)
                    return SnapshotEventType.MODE_CHANGE;
                else if (bytearrEvent[indexType] == 0x06)
                    return SnapshotEventType.PARENT_LINK_FAILED;
                else if (bytearrEvent[indexType] == 0x07)
                    return SnapshotEventType.CHILD_LINK_FAILED;
                else if(bytearrEvent[indexType] == 0x0D)
                    return SnapshotEventType.SLOT_REALIGNMENT;
                else if (bytearrEvent[indexType] == 0x13)
                    return SnapshotEventType.SLOT_REALLOCATION;
                else if(bytearrEvent[indexType] == 0x19)
                    return SnapshotEventType.PARTIAL_LINK_RECOVERY;
            }
            return SnapshotEventType.NONE;
        }
        /// <summary>
        /// Rebuilds every editor entity from dtNetworkTopology on the calling thread. Any exception
        /// inside the inner block ends drawing silently and leaves the entities created so far, and
        /// the finally block always re-enables the editor.
        /// </summary>
        private void DrawEntitiesForNetworkTopologyCommand_SnapshotsSingleThreaded()
        {
            try
            {
                RefreshScreen();
                EnableDisablePlanningEditor(EnableOrDisablePlanningEditor.DISABLE);
                if (CurrentFeature.NETWORK_TOPOLOGY == enumCurrentFeature && bAddPropertiesForm)
                {
                    AddPropertiesForm();
                }
                lstBRISARIAEntities = new List<Entity>();
                lstNetworkTopologyEntities = new List<Entity>();
                ClearAllEntitiesOnPlanningEditor();

                try
                {
                    prjID = entCurrentNetworkTopology.GetPropertyValue("ProjectId");
                    parentID = entCurrentNetworkTopology.GetPropertyValue("Id");

                    Entity ent = null;
                    bool bGWAdded = false;
                    // The snapshot layout spaces devices twice as far apart (200 against 100) so a
                    // captured image stays readable.
                    int nHorizontalUnit = (CurrentFeature.NETWORK_TOPOLOGY == enumCurrentFeature ? 100 : 200);
                    int nVerticalUnit = (CurrentFeature.NETWORK_TOPOLOGY == enumCurrentFeature ? 100 : 200);
                    int nOffset = ((CurrentFeature.NETWORK_TOPOLOGY == enumCurrentFeature ? 2 : 1) * (CurrentFeature.NETWORK_TOPOLOGY == enumCurrentFeature ? 100 : 250)); //200 or 250

                    // Non-gateway rows fill a grid up to x = 600. In topology mode they start at y
                    // = 400, giving 100,400 then 200,400 up to 600,400, then 100,500. In snapshot
                    // mode they start at y = 250, giving 200,250, 400,250, 600,250, then 200,450.
                    for (int indexRow = 0, nHorizontal = 0, nVertical = (CurrentFeature.NETWORK_TOPOLOGY == enumCurrentFeature ? (nOffset * 2) : nOffset); indexRow < dtNetworkTopology.Rows.Count; indexRow++)
                    {
                        ent = m_objIProjectMgr.CreateEntity(prjID, parentID, (int)WTProjectItem.PlanEntity, true);

                        if (null != dtNetworkTopology.Rows[indexRow][SERIAL_NUMBER_COLUMN] && !dtNetworkTopology.Rows[indexRow][SERIAL_NUMBER_COLUMN].ToString().Equals(string.Empty))
                        {
                            ent.SetPropertyValue("UniqueID", dtNetworkTopology.Rows[indexRow][SERIAL_NUMBER_COLUMN].ToString());
                            ent.SetPropertyValue("ToolTip", dtNetworkTopology.Rows[indexRow][SERIAL_NUMBER_COLUMN].ToString());
                        }
                        // Only the first row in the GATE_WAY_SLOT slot gets the fixed top
                        // position; any later row with that slot is placed on the grid. The slot
                        // cell must hold a byte, or the cast throws and ends drawing.
                        if (null != dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN] && !dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN].ToString().Equals(string.Empty) && GATE_WAY_SLOT == (byte)dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN] && !bGWAdded)
                        {
                            if(enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY)
                                ent.SetPropertyValue("Coordinates", "300,50"); //To create an allowance for six device types for level 1 devices on X axis from 0 to 600
                            else
                                ent.SetPropertyValue("Coordinates", "250,50"); //To create an allowance for five device types for level 1 devices on X axis from 0 to 500
                            // The fixed gateway position is chosen per mode, with its x value
                            // centred on the width its own comments allow for level 1 devices.
                            bGWAdded = true;
                        }
                        else
                        {
                            { nHorizontal += nHorizontalUnit; if (nHorizontal > 600) { nHorizontal = nHorizontalUnit; nVertical += nVerticalUnit; } ent.SetPropertyValue("Coordinates", nHorizontal.ToString() + "," + nVertical.ToString()); }
                        }

                        // Rows in the GATE_WAY_SLOT_255 slot are passed to
                        // GetDeviceTypeFromSerialNumber before their existence is checked and
                        // their image is chosen.
                        if(null != dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN] && !dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN].ToString().Equals(string.Empty) && GATE_WAY_SLOT_255 == (byte)dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN])
                            GetDeviceTypeFromSerialNumber(ref dtNetworkTopology, indexRow);
                        

                        // The image depends on whether the device was precommissioned, retrieved
                        // or both. The two partial cases share one image helper, and any other
                        // existence value leaves the entity without an image.
                        DeviceExistence enumDeviceExistence = GetDeviceExistence(indexRow);
                        if (DeviceExistence.PRECOMMISSIONED_AND_RETRIEVED == enumDeviceExistence)
                        {
                            if (null != dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN] && !dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN].ToString().Equals(string.Empty) && GATE_WAY_SLOT_255 == (byte)dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN])
                                ent.SetPropertyValue("EntityImage", GetImagePath(GATE_WAY_SLOT_255));
                            else
                                ent.SetPropertyValue("EntityImage", GetImagePath((byte)dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN]));
                        }
                        else if (DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED == enumDeviceExistence)
                            ent.SetPropertyValue("EntityImage", GetImagePathForNotPrecommissionedButRetrievedDevices((byte)dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN]));
                        else if (DeviceExistence.NOT_PRECOMMISSIONED_BUT_RETRIEVED == enumDeviceExistence)
                        {
                            ent.SetPropertyValue("EntityImage", GetImagePathForNotPrecommissionedButRetrievedDevices((byte)dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN]));
                            // A device retrieved but not precommissioned is also recorded under
                            // the current network ID as "tag:slot", for example a tag of TT1 in
                            // slot 5 gives "TT1:5".
                            AddNewDeviceDetailsToPrecommDatabase(objCommonProperties.strNetworkID, dtNetworkTopology.Rows[indexRow][DEVICE_TAG_COLUMN].ToString() + ":" + dtNetworkTopology.Rows[indexRow][SLOT_NUMBER_COLUMN].ToString());
                        }
                        
                        
                        lstNetworkTopologyEntities.Add(ent);
                        ent.SetPropertyValue("IsOnVisibleRegion", "true");
                        ent.SetPropertyValue("BodyTextColor", "Blue");
                        lstBRISARIAEntities.Add(ent);
                    }
                    // Entity properties are saved and the status message shown before the
                    // connection lines are drawn, and the topology entity is reloaded only after
                    // every entity exists.
                    SaveNonSavedInfoIntoEntities();
                    
                    DisplayNetworkStatusMessage();

                    DrawConnectionLinesForAllEntities();
                    m_objIProjectMgr.LoadEntityUptoLeaf(ref entCurrentNetworkTopology);
                }
                catch { }
            }
            finally
            {
                // Runs even when drawing fails, so the editor disabled at the start is always
                // switched back on.
                EnableDisablePlanningEditor(EnableOrDisablePlanningEditor.ENABLE);
            }
        }
        #endregion

        /// <summary>
        /// Holds a child entity, its parent entity and a slot count that starts at -1 until
        /// assigned.
        /// </summary>
        private class ParentChildEntities
        {
            public Entity entChild = null;
            public Entity entParent = null;
            public int nAvailableNumberOfSlots = -1;
        }

        /// <summary>
        /// Static like the fields at the top of the class, so one value is shared by every plugin
        /// instance.
        /// </summary>
        public static bool bIsModeChangedFormed = false;
    }
}
