/*
 * Lays out and labels the devices shown in the diagnostic topology view.
 * FillSlotWithXAndYCoordinates builds a table of 51 slot positions. GetXCoordinateByEntity and
 * GetYCoordinateByEntity look up an entity's position in a serial-number backup first and in that
 * slot table second. RemoveLinesSetDeviceCoordinatesAndDrawLines runs on the UI thread,
 * repositions devices from those lookups and redraws the connections. UpdateTopologyOrphanDevice
 * keeps orphans of the selected mesh in the topology and in its lists, and takes out orphans of
 * other meshes. Other helpers read dtNetworkTopology rows for label and prefix text, test trouble
 * bits and draw the centre decorator, while the shared fields lastRetrievedX/Y and the reset flags
 * link the coordinate getters to GetNextAvailableLocationInNextRow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
//using ALTASLib;
using Microsoft.VisualBasic;
using System.Diagnostics;
using System.Windows.Forms;
//using PlanningEditorInterfaces;
//using PlanningEditorAdaptor;
using ToolFramework;
using System.Windows.Input;
using System.Drawing;
using Microsoft.Win32;
using Honeywell.Aegis.Docking;
//using Honeywell.WirelessTool.WirelessPlugin.WirelessComm;
using Honeywell.WirelessTool.DiagnosticView.Common;
//using Honeywell.WirelessTool.WirelessPlugin.HIFUtilities;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;

namespace Honeywell.WirelessTool.DiagnosticView
{
    // Plugin site for wireless network 
    public partial class DiagnosticPlugin : Honeywell.WirelessTool.WirelessInterfaces.IWirelessViewPlugin
    {
        /// <summary>
        /// Brings the topology in line with orphanedDevices, which maps each orphan entity to a
        /// mesh ID string. Orphans of another mesh are taken out, and orphans of SelectedMeshID are
        /// added, coloured and decorated once.
        /// </summary>
        private void UpdateTopologyOrphanDevice(Entity entCurrentNetworkTopology)
        {
            try
            {
                foreach (KeyValuePair<Entity, string> orphanDetail in orphanedDevices)
                {
                    // Uses the mesh ID stored in the dictionary, not the entity's own MeshID
                    // property, to decide which branch an orphan goes to.
                    if (orphanDetail.Value != SelectedMeshID)
                    {
                        // An orphan of another mesh that is still in the view is removed through
                        // the scan form helper and dropped from both lists, so it stops being
                        // drawn or handled as a topology entity.
                        if (entCurrentNetworkTopology.EntityCollection.Contains(orphanDetail.Key))
                        {
                            WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(orphanDetail.Key);
                            lstNetworkTopologyEntities.Remove(orphanDetail.Key);
                            lstBRISARIAEntities.Remove(orphanDetail.Key);     
                        }
                        else
                        {
                            // If the orphan's own MeshID property does match the selected mesh,
                            // even though its dictionary value differs, it is still attached.
                            if(orphanDetail.Key.GetPropertyValue("MeshID") == SelectedMeshID)
                                AddOrphanToEntityCollection(orphanDetail.Key);
                        }
                    }
                    else
                    {
                        Entity exist = null;
                        // An orphan already in lstBRISARIAEntities is skipped, so repeated calls do not
                        // add or decorate it twice.
                        if (!lstBRISARIAEntities.Contains(orphanDetail.Key))
                        {
                            // An orphan already in the collection skips the serial-number search,
                            // so exist stays null and the orphan is still registered and decorated
                            // below.
                            if (!entCurrentNetworkTopology.EntityCollection.Contains(orphanDetail.Key))
                            {
                                // Any other entity with the same SerialNumber counts as the device
                                // already being shown; exist is then non-null, and this orphan is
                                // neither attached nor registered.
                                exist = entCurrentNetworkTopology.EntityCollection.ToList().Find(item => item.GetPropertyValue("SerialNumber") == orphanDetail.Key.GetPropertyValue("SerialNumber"));
                                if (exist == null)
                                {
                                    // The coordinates are read before the orphan is attached and
                                    // written back afterwards, so once attached it keeps the
                                    // position it had.
                                    string coordinates = orphanDetail.Key.GetPropertyValue("Coordinates");
                                    AddToParent_BasedOnScreenName(orphanDetail.Key, this.entCurrentNetworkTopology);
                                    WirelessPlugin.WirelessPlugin.objScanForm.SetProperty_ToAvoidCrossThreading(orphanDetail.Key, "Coordinates", coordinates);
                                }
                            }

                            if (exist == null)
                            {
                                // Adding to both lists here is what makes the Contains check above
                                // skip this orphan on later calls.
                                lstNetworkTopologyEntities.Add(orphanDetail.Key);
                                lstBRISARIAEntities.Add(orphanDetail.Key);

                                // Picks the circle or square image from the DeviceType property,
                                // turned into a node type, before the orphan decoration is applied
                                // on top.
                                GetImagePathForCirclesAndSquaresAndSetEntityAndDecorateCircleAndSquare(CommonMethods.GetNodeTypeValueFromString(orphanDetail.Key.GetPropertyValue("DeviceType")), orphanDetail.Key);

                                DecorateOrphanEntity(orphanDetail.Key, true, true, false);
                            }
                        }
                    }
                }

                // Fill Orphan Combobox with meshID
                if (null != WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed)
                {
                    // Refreshes the search combo box for the selected mesh once all orphans are
                    // handled, so its entries follow the updated topology.
                    WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.FillSearchCombobox(SelectedMeshID);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the pass where it happened; earlier orphans keep their
                // changes and the error is logged as handled.
                WirelessPlugin.WirelessPlugin.Log("Diagnostic_Presentation.cs", "UpdateTopologyOrphanDevice", ex, enmExceptionType.Handled, ex.StackTrace);
            }
        }

        /// <summary>
        /// Handling The Cross Threading problem
        /// </summary>
        /// <param name="resetPosition"> Boolean Flag To Indicate if we need to reset position</param>
        public void RemoveLinesSetDeviceCoordinatesAndDrawLines(bool resetPosition = false)
        {
            try
            {
                // When called from a thread other than the one that owns the docking manager's
                // outer control, the method queues itself on that thread with the same
                // resetPosition and does no work on the calling thread.
                if (m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    RemoveLinesSetDeviceCoordinatesAndDrawLines_Callback remDelegate = new RemoveLinesSetDeviceCoordinatesAndDrawLines_Callback(RemoveLinesSetDeviceCoordinatesAndDrawLines);
                    m_objDockingMgr.OuterControl.Invoke(remDelegate, resetPosition);
                }
                else
                {
                    // Old lines are removed first so that the redraw at the end does not stack new
                    // lines on top of stale ones.
                    RemoveAllLines();

                    // Makes sure the slot table exists before any coordinates are looked up from
                    // it.
                    FillSlotWithXAndYCoordinates();
                    string MeshIDForNode = string.Empty;
                    if (resetPosition)
                    {
                        // When RetrievedMeshID is blank, the mesh ID comes from the first entity
                        // whose SlotNumber is "50", the slot FillSlotWithXAndYCoordinates places
                        // first; if no entity has that slot, MeshIDForNode stays empty.
                        if (String.IsNullOrWhiteSpace(RetrievedMeshID))
                        {
                            foreach (Entity device in this.entCurrentNetworkTopology.EntityCollection)
                            {
                                string slotNumber = device.GetPropertyValue("SlotNumber");
                                if (!string.IsNullOrWhiteSpace(slotNumber) && slotNumber == "50")
                                {
                                    MeshIDForNode = device.GetPropertyValue("MeshID");
                                    break;
                                }
                            }
                        }
                        else
                        {
                            MeshIDForNode = RetrievedMeshID;
                        }
                    }

                    // Only devices and gateways whose SlotNumber is blank or passes
                    // IsValidSlotNumber are placed. When resetPosition is false this loop changes
                    // nothing, and only the lines are redrawn.
                    foreach (Entity objEnt in entCurrentNetworkTopology.EntityCollection)
                    {
                        if (objEnt.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode || objEnt.EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
                        {
                            string slotNumber = objEnt.GetPropertyValue("SlotNumber");
                            // A SlotNumber that is not numeric makes Int32.Parse throw, which ends
                            // the whole pass in the catch below before any lines are redrawn.
                            if (string.IsNullOrWhiteSpace(slotNumber) || IsValidSlotNumber(Int32.Parse(slotNumber)))
                            {
                                if (resetPosition)
                                {
                                    // Starts from the entity's slot-based or backed-up coordinates
                                    // and lets PlacementHelper move it to a free spot in the
                                    // chosen mesh; the string it returns is stored as the
                                    // Coordinates property.
                                    string position = PlacementHelper.GetNonOverlappingPosition(objEnt, MeshIDForNode, double.Parse(GetXCoordinateByEntity(objEnt)), double.Parse(GetYCoordinateByEntity(objEnt)));
                                    WirelessPlugin.WirelessPlugin.objScanForm.SetProperty_ToAvoidCrossThreading(objEnt, "Coordinates", position);
                                }
                            }
                        }
                    }

                    //To draw lines
                     DrawConnectionLinesForAllEntities();
                }
            }
            catch
            {

            }
        }

        #region Repurchasing Codes- Do not delete
       /// <summary>
       /// Get X Coordinate From Entity Object
       /// </summary>
       /// <param name="ent">Entity Object</param>
       /// <returns>Coordinates</returns>
        public string GetXCoordinateByEntity(Entity ent)
        {
            // The lookup order is the coordinates saved by
            // BackupAllCoordinatesOfEntitiesWithSerialInfo for this serial number, then the slot
            // table, then "200" if anything throws.
            try
            {
                // Checks whether a backup entry with the entity's serial number exists; if so its
                // saved X is returned and lastRetrievedX and resetXIncrement are left unchanged.
                if (lstCoordinatesOfEntitiesWithSerialInfo.Contains( lstCoordinatesOfEntitiesWithSerialInfo.Find(coord => coord.strSerialNumber.Equals(ent.GetPropertyValue("SerialNumber")))))
                
                {
                    CoordinatesOfEntitiesWithSerialInfo coordinatesOfEntitiesWithSerialInfo = lstCoordinatesOfEntitiesWithSerialInfo.Find(coord => coord.strSerialNumber.Equals(ent.GetPropertyValue("SerialNumber")));
                    return coordinatesOfEntitiesWithSerialInfo.nX.ToString();
                }

                // Builds the slot table on demand if nothing has filled it yet.
                if (lstSlotWithXAndYCoordinates == null || lstSlotWithXAndYCoordinates.Count == 0)
                {
                    FillSlotWithXAndYCoordinates();
                }
                // Entities with no SlotNumber are placed by their UniqueID, read as a slot number.
                // For example UniqueID "7" takes the X of slot 7.
                if (ent.GetPropertyValue("SlotNumber") == null || ent.GetPropertyValue("SlotNumber").Equals(string.Empty))
                {
                    lastRetrievedX = GetSlotWithXAndYCoordinates(Int32.Parse(ent.GetPropertyValue("UniqueID"))).nX;
                    // Records the X just used and flags the increment state for a restart, so
                    // next-row placement continues from this position.
                    resetXIncrement = true;
                    return lastRetrievedX.ToString();
                }
                else
                {
                    lastRetrievedX = GetSlotWithXAndYCoordinates(Int32.Parse(ent.GetPropertyValue("SlotNumber"))).nX;
                    resetXIncrement = true;
                    return lastRetrievedX.ToString();
                }
            }
            catch
            {
            }

            // Reached only when an exception was swallowed, such as a UniqueID or SlotNumber that
            // does not parse.
            return "200";
        }

        /// <summary>
        /// Get Y Coordinate From Entity Object
        /// </summary>
        /// <param name="ent">Entity Object</param>
        /// <returns>Coordinates</returns>
        public string GetYCoordinateByEntity(Entity ent)
        {
            // Mirror of GetXCoordinateByEntity for Y: backup first, then the slot table, then
            // "200" when an exception is swallowed.
            try
            {
                if (lstCoordinatesOfEntitiesWithSerialInfo.Contains(lstCoordinatesOfEntitiesWithSerialInfo.Find(coord => coord.strSerialNumber.Equals(ent.GetPropertyValue("SerialNumber")))))
                
                {
                    CoordinatesOfEntitiesWithSerialInfo coordinatesOfEntitiesWithSerialInfo = lstCoordinatesOfEntitiesWithSerialInfo.Find(coord => coord.strSerialNumber.Equals(ent.GetPropertyValue("SerialNumber")));
                    return coordinatesOfEntitiesWithSerialInfo.nY.ToString();
                }
                if (lstSlotWithXAndYCoordinates == null || lstSlotWithXAndYCoordinates.Count == 0)
                {
                    FillSlotWithXAndYCoordinates();
                }
                if (ent.GetPropertyValue("SlotNumber") == null || ent.GetPropertyValue("SlotNumber").Equals(string.Empty))
                {
                    // Sets lastRetrievedY and resetYIncrement; GetNextAvailableLocationInNextRow
                    // reads both, so calling this first makes the next row start one offset below
                    // this Y.
                    lastRetrievedY = GetSlotWithXAndYCoordinates(Int32.Parse(ent.GetPropertyValue("UniqueID"))).nY;
                    resetYIncrement = true;
                    return lastRetrievedY.ToString();
                }
                else
                {
                    lastRetrievedY = GetSlotWithXAndYCoordinates(Int32.Parse(ent.GetPropertyValue("SlotNumber"))).nY;
                    resetYIncrement = true;
                    return lastRetrievedY.ToString();
                }
            }
            catch
            {
            }

            return "200";
        }

        /// <summary>
        /// Get Slot With X and Y Coordinates
        /// </summary>
        /// <param name="nSlotNumber">Slot Number</param>
        /// <returns>SlotWithXAndYCoordinates</returns>
        public SlotWithXAndYCoordinates GetSlotWithXAndYCoordinates(int nSlotNumber)
        {
            // First throws when no slot matches, or fails when the table is null; either way the
            // catch leads to the default below.
            try
            {
                return lstSlotWithXAndYCoordinates.First(obj => obj.nSlot == nSlotNumber);
            }
            catch
            { }

            // Slots that are missing get the same 200,200 position that the coordinate getters use
            // as their own fallback.
            return new SlotWithXAndYCoordinates() { nX = 200, nY = 200 };
        }

        /// <summary>
        /// Resets The Orpan Placement Adjustment Values
        /// </summary>
        public void ResetOrphanPlacementAdjustmentValues()
        {
            // Puts the next-row placement state back to its start: no last position, a 50-unit
            // step on both axes, zero counters and no pending restart.
            lastRetrievedX = 0;
            lastRetrievedY = default(int);

            lastAdjustOffsetForOrphanX = 50;
            xAdjustedNumber = 0;

            lastAdjustOffsetForOrphanY = 50;
            yAdjustedNumber = 0;

            resetXIncrement = false;
            resetYIncrement = false;
        }

        // GetNextAvailableLocationInSameRow
        public string GetNextAvailableLocationInSameRow()
        {
            // Gives the same result on every call: 150 plus 100 gives "250,1000".
            double nX = 150;
            double nY = 1000;

            nX = nX + 100;

            return nX + "," + nY;
        }

        /// <summary>
        /// Get Next Available Location In Next Row
        /// </summary>
        /// <returns>next available location</returns>
        public string GetNextAvailableLocationInNextRow()
        {
            // resetYIncrement is set by GetYCoordinateByEntity, so the first call after a Y lookup
            // restarts the row counter.
            if (resetYIncrement == true)
            {
                yAdjustedNumber = 0;
            }

            yAdjustedNumber++;
            resetYIncrement = false;

            // Each call moves one offset further down. With the offset at 50 after a reset and a
            // last Y of 300, calls return "X,350" and then "X,400", where X is lastRetrievedX.
            lastRetrievedY = lastRetrievedY + lastAdjustOffsetForOrphanY;

            return lastRetrievedX + "," + lastRetrievedY;
        }

        /// <summary>
        /// Fills The SlotWithXAndYCoordinates List
        /// </summary>
        public void FillSlotWithXAndYCoordinates()
        {
            try
            {
                // Builds the slot position table: slot 50 first, then slots 49 down to 0 laid out
                // left to right in staggered rows.
                if (lstSlotWithXAndYCoordinates == null)
                {
                    lstSlotWithXAndYCoordinates = new List<SlotWithXAndYCoordinates>();
                }
                // The table is rebuilt only when it does not already hold exactly 51 entries (slot
                // 50 plus slots 49 to 0), so repeated calls keep the first layout.
                if (!(lstSlotWithXAndYCoordinates.Count == 51))
                {
                    lstSlotWithXAndYCoordinates.Clear();
                    // slotPositions is cleared along with the list so the two stay matched; both
                    // are keyed by the same slot numbers.
                    slotPositions.Clear();
                    // These two calls come before the walk so it starts from the values they set;
                    // the loop below changes nCommonX, nCommonY and the flip flags as it goes.
                    ResetnCommonVariables();
                    SetnMaximumLengthOfARow();
                    SlotWithXAndYCoordinates slot;
                    // Fill The Gateway
                    slot = new SlotWithXAndYCoordinates();
                    slot.nSlot = 50;
                    slot.nX = nCommonX;
                    // Slot 50 sits 20 units below the starting Y, apart from the device rows.
                    slot.nY = nCommonY + 20;
                    lstSlotWithXAndYCoordinates.Add(slot);            
                    slotPositions[slot.nSlot.ToString()] = slot;

                    // Runs from slot 49 down to 0, so lower slot numbers are placed further along
                    // the rows.
                    for (int i = 49; i >= 0; i--)
                    {
                        // If It the first Position

                        if (nCommonX == nInitialCommonX && nCommonY == 0)
                        {
                            nCommonX = nCommonX_Reset;
                            nCommonY = nCommonY + nVerticalGap;
                        }
                        else
                        {
                            nCommonX = nCommonX + nHorizontalGap;

                            // On alternate rows the extra horizontal offset is added, so each row
                            // is shifted against the row before it.
                            if (bFlip_Horizonatal)
                            {
                                nCommonX = nCommonX + nHorizontalOffset;
                            }

                            // Past the maximum row length the cursor wraps to the reset X on a new
                            // row and the horizontal shift is switched for that row.
                            if (nCommonX > nMaximumLengthOfARow)
                            {
                                nCommonX = nCommonX_Reset;
                                nCommonY = nCommonY + nVerticalGap;

                                // Flip nHorizontalOffset
                                bFlip_Horizonatal = !bFlip_Horizonatal;
                            }

                            // Y zig-zags around the row. For example, if bFlip_Vertical starts
                            // false, nVerticalOffset is 30 and nY_SecondLevelOffset is 0,
                            // successive slots move Y by +30, -40, +50, -30 from the running
                            // value.
                            if (bFlip_Vertical)
                            {
                                nCommonY = nCommonY - nVerticalOffset;
                                nCommonY = nCommonY - nY_SecondLevelOffset;
                            }
                            else
                            {
                                nCommonY = nCommonY + nVerticalOffset;
                                nCommonY = nCommonY + nY_SecondLevelOffset;
                            }

                            // Flip Vertical Gap
                            bFlip_Vertical = !bFlip_Vertical;
                            nY_SecondLevelOffset = nY_SecondLevelOffset + 10;
                            // The second-level offset grows by 10 per slot and goes back to 0 once
                            // it reaches the vertical offset, so the zig-zag amplitude cycles.
                            if (nY_SecondLevelOffset >= nVerticalOffset)
                            {
                                nY_SecondLevelOffset = 0;
                            }
                        }

                        slot = new SlotWithXAndYCoordinates();
                        slot.nSlot = i;
                        slot.nX = nCommonX;
                        slot.nY = nCommonY;
                        lstSlotWithXAndYCoordinates.Add(slot);
                        slotPositions[slot.nSlot.ToString()] = slot;
                    }
                }
            }
            catch 
            {

            }
        }

        /// <summary>
        /// Backups All Coordinates Of Entities With SerialInfo Into a List
        /// </summary>
        public void BackupAllCoordinatesOfEntitiesWithSerialInfo()
        {
            try
            {
                string strSerialNumber;
                // Rebuilds the backup from scratch, so devices that have left the topology also
                // lose their saved coordinates.
                lstCoordinatesOfEntitiesWithSerialInfo.Clear();
                foreach (Entity objEnt in entCurrentNetworkTopology.EntityCollection)
                {
                    if (objEnt.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode || objEnt.EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
                    {
                        strSerialNumber = objEnt.GetPropertyValue("SerialNumber");

                        // Only the first device or gateway with a given serial number is recorded;
                        // later duplicates keep that entry.
                        if (!lstCoordinatesOfEntitiesWithSerialInfo.Contains(lstCoordinatesOfEntitiesWithSerialInfo.Find(coorobj => coorobj.strSerialNumber.Equals(strSerialNumber))))
                        {
                            // Split the co-ordinates
                            try
                            {
                                // Coordinates are expected as "x,y". For example "120,340" gives
                                // nX 120 and nY 340; a value that fails to parse is skipped by the
                                // inner catch and the scan goes on.
                                string[] strCoords = objEnt.GetPropertyValue("Coordinates").Split(',');

                                CoordinatesOfEntitiesWithSerialInfo coords = new CoordinatesOfEntitiesWithSerialInfo();
                                coords.nX = decimal.Parse(strCoords[0]);
                                coords.nY = decimal.Parse(strCoords[1]);
                                coords.strSerialNumber = strSerialNumber;

                                lstCoordinatesOfEntitiesWithSerialInfo.Add(coords);
                            }
                            catch
                            {

                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Gets Whether The There Is Any Weak Link Or Class A Trouble
        /// </summary>
        /// <param name="nTroubleByte">Trouble List Byte</param>
        /// <param name="bWeakLinkTrouble">Weak Link</param>
        /// <param name="bClassATrouble">Class A Trouble</param>
        /// <returns>True or False</returns>
        private bool IsThereAnyWeakLinkOrClassATrouble_BasedOnTroubleByte(byte nTroubleByte, bool bWeakLinkTrouble, bool bClassATrouble)
        {
            try
            {
                // Convert.ToString(byte, 2) drops leading zeros, so the string is padded to 8
                // characters. Index 6 is then the bit of value 2 and index 7 the bit of value 1.
                string nTroubleBitString = Convert.ToString(nTroubleByte, 2);
                int nNoOfZeroesToBeAdded = 8 - nTroubleBitString.Length;

                for (int i = 0; i < nNoOfZeroesToBeAdded; i++)
                {
                    nTroubleBitString = "0" + nTroubleBitString;
                }

                bool bIsThereAnyTrouble = false;
                // Each flag decides whether its bit is tested. For example, with nTroubleByte 2
                // the padded string is "00000010", so a weak-link check returns true and a Class A
                // check alone returns false.
                if (bWeakLinkTrouble)
                {
                    if (nTroubleBitString[6].ToString().Equals("1"))
                    {
                        bIsThereAnyTrouble = true;
                    }
                }

                if (bClassATrouble)
                {
                    if (nTroubleBitString[7].ToString().Equals("1"))
                    {
                        bIsThereAnyTrouble = true;
                    }
                }

                return bIsThereAnyTrouble;
            }
            catch
            {
            }

            return false;
        }

        /// <summary>
        /// Decorates Entity Based On Screen Name
        /// This Function Decides While Decorating, Which Entity To Take, Based On Screen Name - Mapping
        /// For Devices We Need To Take The Mapped Device
        /// For Topolopgy We Need To Take The One From MeshToplogy Table
        /// </summary>
        /// <param name="device">Device</param>
        /// <param name="nIndexOfRowInDatatable">nIndexOfRowInDatatable</param>
        public void DecorateEntity_BasedOnScreenName(Entity device, int nIndexOfRowInDatatable)
        {
            // On the CREATE_MESH_NETWORK screen the first DecorateEntity flag is false; on every
            // other screen all three flags are true.
            if (WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK)
            {
                DecorateEntity(device, false, true, false, nIndexOfRowInDatatable);
            }
            else
            {
                DecorateEntity(device, true, true, true, nIndexOfRowInDatatable);
            }
        }

        #endregion
        /// <summary>
        /// Gets The Prefix Text Between D and M for Properties Window
        /// </summary>
        /// <param name="strSerialNumber">Serial Number of the Device</param>
        /// <returns>Prefix Text (D or M)</returns>
        public string GetPrefixForModuleOrDetectorForPropertiesWindow(string strSerialNumber)
        {
            try
            {
                // Reads the table of the shared plugin instance,
                // WirelessPlugin.objDiagnosticPlugin, not of this instance. Column 1 holds the
                // serial number and column 3 an integer code.
                if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null)
                {
                    for (int i = 0; i < WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count; i++)
                    {
                        // A row whose code does not parse is skipped by this inner catch and the
                        // search goes on to later rows.
                        try
                        {
                            // The first row whose serial number matches decides the result: codes
                            // in the list below give "M: " and any other code gives "D: ".
                            if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][1] != null)
                            {
                                if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][1].ToString().Equals(strSerialNumber))
                                {
                                    if (int.Parse(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) == 1 ||
                                        int.Parse(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) == 70 ||
                                        int.Parse(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) == 101 ||
                                        int.Parse(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) == 3 ||
                                        int.Parse(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) == 69 ||
                                        int.Parse(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) == 123 ||
                                        int.Parse(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) == 72 ||
                                        int.Parse(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) == 71 ||
                                        int.Parse(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) == 67)
                                    {
                                        return "M: ";
                                    }
                                    else
                                    {
                                        return "D: ";
                                    }
                                }
                            }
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

            // Returned when the table is null or no row matches the serial number.
            return string.Empty;
        }

        /// <summary>
        /// Gets The SLC Address By Serial Number
        /// </summary>
        /// <param name="strSerialNumber"></param>
        /// <returns>SLC Address</returns>
        public string GetSLCAddressBySerialNumber(string strSerialNumber)
        {
            try
            {
                // An empty serial number returns at once without scanning; a null one throws and
                // also ends with an empty result through the catch.
                if (strSerialNumber.Equals(string.Empty))
                {
                    return string.Empty;
                }

                // Uses this instance's dtNetworkTopology: column 1 holds the serial number and
                // column 2 the value returned for the first matching row.
                if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
                {
                    for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                    {
                        if (dtNetworkTopology.Rows[i][1] != null)
                        {
                            if (dtNetworkTopology.Rows[i][1].ToString().Equals(strSerialNumber))
                            {
                                return dtNetworkTopology.Rows[i][2].ToString();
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
        /// Gets The Central Decorator Text
        /// </summary>
        /// <param name="bShowCentralUpperText">Indicating where to show Central Upper Text</param>
        /// <param name="bShowCentralLowerText">Indicating where to show Central Lower Text</param>
        /// <returns>Text To Be Replaced</returns>
        public string GetCentralDecoratorText(Entity objEnt, bool bShowCentralUpperText, bool bShowCentralLowerText)
        {
            try
            {
                string strUpperText = string.Empty;
                string strLowerText = string.Empty;

                if (bShowCentralUpperText)
                {
                    // The upper line is the entity's SLCAddress property. Only when that is empty
                    // is the address looked up by slot in the topology table.
                    strUpperText = objEnt.GetPropertyValue("SLCAddress");

                    if (strUpperText.Equals(string.Empty))
                    {
                        try
                        {
                            // If it is a Topology
                            string nSlotNumber = objEnt.GetPropertyValue("SlotNumber");

                            // Compares column 0 with the entity's SlotNumber and does not stop at
                            // a match, so the last matching row sets the text.
                            for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                            {
                                if (dtNetworkTopology.Rows[i][0] != null)
                                {
                                    if (dtNetworkTopology.Rows[i][0].ToString().Equals(nSlotNumber))
                                    {
                                        strUpperText = dtNetworkTopology.Rows[i][2].ToString();
                                    }
                                }
                            }
                        }
                        catch
                        {

                        }
                    }
                }

                if (bShowCentralLowerText)
                {
                    // The lower line is the UniqueID, shown only when it parses to a slot number
                    // that IsValidSlotNumber accepts. A non-numeric UniqueID throws, and the whole
                    // method then returns an empty string.
                    strLowerText = objEnt.GetPropertyValue("UniqueID");
                    if (!string.IsNullOrWhiteSpace(strLowerText))
                    {
                        int slotNumber = Int32.Parse(strLowerText);
                        if (!IsValidSlotNumber(slotNumber))
                        {
                            bShowCentralLowerText = false;
                        }
                    }
                    else
                    {
                        bShowCentralLowerText = false;
                    }
                }

                // A newline is added only when both parts are shown. For example, upper "12" and
                // lower "7" give "12\n7", and lower alone gives "7".
                string strFinalText = ((bShowCentralUpperText) ? strUpperText : string.Empty) +
                                        ((bShowCentralUpperText && bShowCentralLowerText) ? "\n" : string.Empty) +
                                            ((bShowCentralLowerText) ? strLowerText : string.Empty);

                if (boolDNPHardcoded && strFinalText.Equals(string.Empty))
                {
                    // When boolDNPHardcoded is set, an empty label is replaced by a random number
                    // from 0 to 149.
                    strFinalText = new Random().Next(150).ToString();
                }

                return strFinalText;
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Draws The Decorators At The Center, For The Devices And Mesh Network Topology
        /// </summary>
        /// <param name="textTop">Upper Text</param>
        /// <param name="textBottom">Lower Text</param>
        /// <param name="width">width Of the Control</param>
        /// <param name="height">height Of the Control</param>
        /// <returns>Square/Rectangle</returns>
        public System.Windows.Media.Drawing DrawDecoratorsAtTheCentre(string textTop, string textBottom, double width, double height)
        {
            DrawingGroup dg = new DrawingGroup();
            double vLocation = 0;
            // "IGN" marks an empty text. It is drawn with a transparent brush, so it still takes
            // up layout space but cannot be seen.
            string strIGN = "IGN";

            if (textTop.Equals(string.Empty))
            {
                textTop = strIGN;
            }

            if (textBottom.Equals(string.Empty))
            {
                textBottom = strIGN;
            }

            // The font size is a quarter of the control width; for a width of 40 the text is 10
            // units high.
            FormattedText fTextTop = new FormattedText(
                                        textTop,
                                        new System.Globalization.CultureInfo("en-US"),
                                        System.Windows.FlowDirection.LeftToRight,
                                        new Typeface("Calibri"),
                                        width / 4, textTop.Equals(strIGN) ? System.Windows.Media.Brushes.Transparent : System.Windows.Media.Brushes.Black);

            FormattedText fTextBottom = new FormattedText(
                                      textBottom,
                                      new System.Globalization.CultureInfo("en-US"),
                                      System.Windows.FlowDirection.LeftToRight,
                                      new Typeface("Calibri"),
                                      width / 4, textBottom.Equals(strIGN) ? System.Windows.Media.Brushes.Transparent : System.Windows.Media.Brushes.White);

            int nBottomTextLength = textBottom.Length;

            // Short texts are padded further right: one character gets 4, two get 3 and longer
            // texts get 1.
            int nBottomXPadding = 1;
            if (nBottomTextLength == 1)
            {
                nBottomXPadding = 4;
            }
            else if (nBottomTextLength == 2)
            {
                nBottomXPadding = 3;
            }

            int nTopTextLength = textTop.Length;

            int nTopXPadding = 1;
            if (nTopTextLength == 1)
            {
                nTopXPadding = 4;
            }
            else if (nTopTextLength == 2)
            {
                nTopXPadding = 3;
            }

            using (DrawingContext dc = dg.Open())
            {
                dc.DrawText(fTextTop, new System.Windows.Point(nTopXPadding, vLocation - 1));

                // A real bottom text gets a black band at y = width/4 with white text on it. For a
                // width of 40 the band starts at (1,10) and measures 19.5 by 9.75.
                if (!textBottom.Equals(strIGN))
                {
                    dc.DrawRectangle(System.Windows.Media.Brushes.Black,
                                   new System.Windows.Media.Pen(System.Windows.Media.Brushes.Black, 0.1),
                                   new System.Windows.Rect(new System.Windows.Point(1, (width / 4)),
                                               new System.Windows.Size((width - 1) / 2, (width - 1) / 4)));

                    dc.DrawText(fTextBottom, new System.Windows.Point(nBottomXPadding, (width / 4) - 1));
                }
                else
                {
                    // With no bottom text, a transparent rectangle of the same band size keeps the
                    // drawing's bounds the same as a labelled one.
                    dc.DrawRectangle(System.Windows.Media.Brushes.Transparent,
                                   new System.Windows.Media.Pen(System.Windows.Media.Brushes.Transparent, 0.0001),
                                 new System.Windows.Rect(new System.Windows.Point(0, (width / 4)),
                                             new System.Windows.Size(width / 2, width / 4)));
                }
            }
            return dg;
        }
    }
}
