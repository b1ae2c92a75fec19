using System;
using System.Collections.Generic;
using System.Linq;
using ToolFramework;

using Honeywell.WirelessTool.WirelessInterfaces;
using System.Windows.Controls;
using System.Windows;
using System.Drawing;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using System.Windows.Documents;
//using PlanningEditor.Connections;
using System.Windows.Media;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessPlugin;

//using Honeywell.WirelessTool.DiagnosticView.Presentation.DrawnObjects;
//using Honeywell.WirelessTool.WirelessPlugin.Repeater;
using System.Data;
//using Honeywell.WirelessTool.WirelessPlugin.MeshNetwork_Functions;
//using Honeywell.WirelessTool.WirelessPlugin.WirelessSharedClasses.DiagnosticClasses;
//using Honeywell.WirelessTool.WirelessPlugin.WirelessSharedClasses;
using Honeywell.Aegis.Docking;

using PlanningEditor.DrawLib.Globals;
namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region [MEMBER FUNCTIONS]

        #region [COMMON FUNCTIONS]

        #region ReDrawConnectionLinesForAllEntities
        private void ReDrawConnectionLinesForAllEntities()
        {
            List<Entity> lstConnectionEntities = new List<Entity>();
            if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
            {
                // The relationship list is rebuilt here only when the topology exists. If the
                // topology is null, the previous list stays and new lines are added to it.
                lstConnectionEntityRelationship = new List<ConnectionEntityRelationship>();
                foreach (Entity ent in entCurrentNetworkTopology.EntityCollection)
                {
                    if (ent.EntityTypeCode == nConnectionEntityTypeCode)
                    {
                        lstConnectionEntities.Add(ent);
                    }
                }
            }
            // Old connection entities are collected first and removed afterwards, so the
            // EntityCollection is not changed while it is being enumerated. A failed removal is
            // ignored so the redraw still goes on.
            foreach (Entity entConnection in lstConnectionEntities)
            {
                try
                {
                    WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(entConnection);
                }
                catch
                { }
            }           
            // Every row is redrawn from column pairs: a parent slot in 5, 9 or 13, with its RSSI
            // in 6, 10 or 14. Rows and parents are matched to entities by the SlotNumber property
            // compared as text, so "5" and "05" do not match.
            for (int iRowCounter = 0; iRowCounter < dtNetworkTopology.Rows.Count; iRowCounter++)
            {
                Entity entDevice = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue("SlotNumber") == dtNetworkTopology.Rows[iRowCounter][0].ToString(); });
                if (entDevice != null)
                {
                    // A parent slot of 127, 0 or blank means no parent, so no line is drawn.
                    // ClearRelationsFromDatatable writes 127 into these same columns.
                    if (dtNetworkTopology.Rows[iRowCounter][5] != null
                        && dtNetworkTopology.Rows[iRowCounter][5].ToString() != "127"
                        && dtNetworkTopology.Rows[iRowCounter][5].ToString() != string.Empty
                        && dtNetworkTopology.Rows[iRowCounter][5].ToString() != "0") //IF Switch Activation Alarm 1 Parent Index is 127 OR is Blank THEN Do Nothing(Draw No Connections) OTHERWISE Draw Connection With Switch Activation Alarm 1 Parent Index
                    {
                        Entity entParent1 = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue("SlotNumber") == dtNetworkTopology.Rows[iRowCounter][5].ToString(); });
                        if (entParent1 != null)
                        {
							//A parent link whose RSSI cell is empty is drawn as a healthy link
							if (dtNetworkTopology.Rows[iRowCounter][6].ToString() == string.Empty)
							{
								//with the healthy RSSI as its value and its text
                                DrawConnectionLine(entDevice, entParent1, byte.Parse(strHealthyRSSI), ConnectionLineType.SOLID, strHealthyRSSI);
							}
							else
								DrawConnectionLine(entDevice, entParent1, byte.Parse(dtNetworkTopology.Rows[iRowCounter][6].ToString()), ConnectionLineType.SOLID, dtNetworkTopology.Rows[iRowCounter][6].ToString());
                        }
                    }

                    if (dtNetworkTopology.Rows[iRowCounter][9] != null
                        && dtNetworkTopology.Rows[iRowCounter][9].ToString() != "127"
                       && dtNetworkTopology.Rows[iRowCounter][9].ToString() != string.Empty
                       && dtNetworkTopology.Rows[iRowCounter][9].ToString() != "0")  //IF Switch Activation Alarm 2 Parent Index is 127 OR is Blank THEN Do Nothing(Draw No Connections) OTHERWISE Draw Connection With Switch Activation Alarm 2 Parent Index
                    {
                        Entity entParent2 = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue("SlotNumber") == dtNetworkTopology.Rows[iRowCounter][9].ToString(); });
                        if (entParent2 != null)
                        {
							//A parent link whose RSSI cell is empty is drawn as a healthy link
							string strParentRSSI = dtNetworkTopology.Rows[iRowCounter][10].ToString();
							if (strParentRSSI == string.Empty)
							{
								//with the healthy RSSI as its value and its text
                                DrawConnectionLine(entDevice, entParent2, byte.Parse(strHealthyRSSI), ConnectionLineType.SOLID, strHealthyRSSI);
							}
							else
								DrawConnectionLine(entDevice, entParent2, byte.Parse(strParentRSSI), ConnectionLineType.SOLID, strParentRSSI);
                        }
                    }

                    // FOR ISA100 ONLY: also re-draw the line to the third parent (columns 13 and 14)
                    if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.ISA100)
                    {
                        if (dtNetworkTopology.Rows[iRowCounter][13] != null
                        && dtNetworkTopology.Rows[iRowCounter][13].ToString() != "127"
                        && dtNetworkTopology.Rows[iRowCounter][13].ToString() != string.Empty
                        && dtNetworkTopology.Rows[iRowCounter][13].ToString() != "0")
                        {
                            Entity entParent3 = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue("SlotNumber") == dtNetworkTopology.Rows[iRowCounter][13].ToString(); });
                            if (entParent3 != null)
                            {
                                string strParentRSSI = dtNetworkTopology.Rows[iRowCounter][14].ToString();
								
								//A parent link whose RSSI cell is empty is drawn as a healthy link
								if (strParentRSSI == string.Empty)
								{
									//with the healthy RSSI as its value and its text
                                    DrawConnectionLine(entDevice, entParent3, byte.Parse(strHealthyRSSI), ConnectionLineType.SOLID, strHealthyRSSI);
								}
								else
									DrawConnectionLine(entDevice, entParent3, byte.Parse(strParentRSSI), ConnectionLineType.SOLID, strParentRSSI);
                            }
                        }
                    }
                }
            }//END For Loop
        }//END ReDrawConnectionLinesForAllEntities
        #endregion ReDrawConnectionLinesForAllEntities

        #region DisplayNetworkStatusMessage (ClearNetworkStatusMessage Too)
        private void ClearNetworkStatusMessage()
        {
            DisplayStatusMessage(string.Empty, enmMessgeType.Information);
        }
        public void DisplayNetworkStatusMessage()
        {
            string strDisplayMessage = string.Empty;
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
            {
                strDisplayMessage = dtNetworkTopology.Rows.Count.ToString();
            }
            DisplayStatusMessage(ControlStrings.NUMBER_OF_DEVICES + ": " + strDisplayMessage, enmMessgeType.Information);
        }
        #endregion DisplayNetworkStatusMessage (ClearNetworkStatusMessage Too)

        #region DrawDottedLinesFromOrphanDevice
        /// <summary>
        /// Draws one dotted candidate line from an unconnected device to each network device listed
        /// for it in lstOrphanDeviceRSSIInformation. Each line is labelled with the parent's free
        /// child slots. lstParentChildEntities is reset and refilled with one entry per parent
        /// found.
        /// </summary>
        private void DrawDottedLinesFromOrphanDevice(string strOrphanDeviceSerialNumber)
        {
            if (lstOrphanDeviceRSSIInformation != null && lstOrphanDeviceRSSIInformation.Count > 0)
            {
                Entity entChild = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue("SerialNumber") == strOrphanDeviceSerialNumber; });
                if (entChild != null)
                {
                    Entity entParent = null;
                    lstParentChildEntities.Clear();
                    for (int iLoopCounter = 0; iLoopCounter < lstOrphanDeviceRSSIInformation.Count; iLoopCounter++)
                    {
                        if (strOrphanDeviceSerialNumber.Equals(lstOrphanDeviceRSSIInformation[iLoopCounter].strOrphanDeviceSerialNumber))
                        {
                            entParent = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue("SerialNumber") == lstOrphanDeviceRSSIInformation[iLoopCounter].strNetworkDeviceSerialNumber; });
                            if (entParent != null)
                            {
                                int nAvailableNumberOfSlots = -1;
                                try
                                {
                                    byte nSlotNumber;
									//The parent's slot number is read from its SlotNumber property
                                    nSlotNumber = byte.Parse(entParent.GetPropertyValue("SlotNumber"));
                                    // Free slots equal the maximum children per parent minus the
                                    // children already counted. For example, a maximum of 6 with 2
                                    // existing children leaves 4 free slots.
                                    nAvailableNumberOfSlots = DiagnosticsGlobal.MAX_NUMBER_OF_CHILDREN - GetNumberOfChildren(nSlotNumber);
                                    ParentChildEntities objParentChildEntities = new ParentChildEntities();
                                    objParentChildEntities.entChild = entChild;
                                    objParentChildEntities.entParent = entParent;
                                    objParentChildEntities.nAvailableNumberOfSlots = nAvailableNumberOfSlots;
                                    lstParentChildEntities.Add(objParentChildEntities);
                                }
                                catch
                                { }
                                // If the parent's SlotNumber cannot be parsed, the line is still
                                // drawn, labelled -1 slots, and no ParentChildEntities entry is
                                // added for it.
                                DrawConnectionLine(entChild, entParent, nRSSIForDottedLines, ConnectionLineType.DOTTED_DASHED, nAvailableNumberOfSlots + " " + ControlStrings.SLOTS);
                            }
                        }
                    }//END FOR LOOP
                }//END If entChild Is Found
            }//END If atleast one parent is specified for the orphan device
        }//END DrawDottedLinesFromOrphanDevice
        #endregion DrawDottedLinesFromOrphanDevice

        #region DrawFirstDottedLine
        /// <summary>
        /// Finds the connection joining the stored first child–parent pair in either direction and
        /// removes it. The Source and Destination anchor suffixes are stripped before comparing
        /// Ids. The topology is then reloaded so its EntityCollection reflects the removal.
        /// </summary>
        private void RemoveFirstDottedLineDrawn()
        {
            if (objParentChildEntitiesFirstDottedLineDrawn != null && 
                objParentChildEntitiesFirstDottedLineDrawn.entChild != null &&
                objParentChildEntitiesFirstDottedLineDrawn.entParent != null &&
                entCurrentNetworkTopology != null &&
                entCurrentNetworkTopology.EntityCollection != null)
            {
                Entity entConnection = null;
                foreach (Entity entity in entCurrentNetworkTopology.EntityCollection)
                {
                    if (entity.EntityTypeCode == nConnectionEntityTypeCode)
                    {
                        string strChild = entity.GetPropertyValue("Source");
                        if (strChild.Contains(".BottomLeft"))
                        {
                            strChild = strChild.Replace(".BottomLeft", string.Empty);
                        }
                        string strParent = entity.GetPropertyValue("Destination");
                        if (strParent.Contains(".TopRight"))
                        {
                            strParent = strParent.Replace(".TopRight", string.Empty);
                        }
                        if ((objParentChildEntitiesFirstDottedLineDrawn.entChild.GetPropertyValue("Id").Equals(strChild)
                            && objParentChildEntitiesFirstDottedLineDrawn.entParent.GetPropertyValue("Id").Equals(strParent))
                            ||
                            (objParentChildEntitiesFirstDottedLineDrawn.entParent.GetPropertyValue("Id").Equals(strChild)
                            && objParentChildEntitiesFirstDottedLineDrawn.entChild.GetPropertyValue("Id").Equals(strParent))
                            )
                        {
                            entConnection = entity;
                            // Only the first matching connection is removed. Any further line
                            // between the same pair stays.
                            break;
                        }
                    }
                }
                if (entConnection != null)
                {
                    WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(entConnection);
                    m_objIProjectMgr.LoadEntityUptoLeaf(ref entCurrentNetworkTopology);
                }
            }//END If All Required Objects Are Not NULL
        }//END RemoveFirstDottedLineDrawn
        #endregion DrawFirstDottedLine

        #region HideShowConnectionLines
        /// <summary>
        /// Marshals the call to the UI thread when needed. Each line's visibility is set from its
        /// ThickerLine flag: thick lines follow the Excellent filter, and thin lines show if either
        /// the Good or the Weak filter is on. RSSI labels and triangles are then updated only when
        /// at least one connection exists.
        /// </summary>
        public void HideShowConnectionLines(bool bShowExcellentLinks, bool bShowGoodLinks, bool bShowWeakLinks, bool bShowRSSI, bool bShowTriangle)
        {
            if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.m_objDockingMgr.OuterControl.InvokeRequired)
            {
                dlgtypeHideShowConnectionLines dlgGroupingCallback = new dlgtypeHideShowConnectionLines(HideShowConnectionLines);
                WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.m_objDockingMgr.OuterControl.Invoke(dlgGroupingCallback, new object[] { bShowExcellentLinks, bShowGoodLinks, bShowWeakLinks, bShowRSSI, bShowTriangle });
            }
            else
            {
                try
                {
                    bool bConnectionIsOnVisibleRegion = false;
                    if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.lstConnectionEntityRelationship != null
                        && WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.lstConnectionEntityRelationship.Count > 0)
                    {
                        for (int iCounter = 0; iCounter < WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.lstConnectionEntityRelationship.Count; iCounter++)
                        {
                            try
                            {
                                if (((bShowExcellentLinks && WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.lstConnectionEntityRelationship[iCounter].ThickerLine)
                                    || (bShowGoodLinks && (!WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.lstConnectionEntityRelationship[iCounter].ThickerLine))
                                    || (bShowWeakLinks && (!WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.lstConnectionEntityRelationship[iCounter].ThickerLine))))
                                {
                                    bConnectionIsOnVisibleRegion = true;
                                }
                                else
                                {
                                    bConnectionIsOnVisibleRegion = false;
                                }
                                //Attempt To Show/Hide Connection Lines By Calling corresponding Save function to save Visibility property, when plugin not opened
                                try
                                {
                                    // Setting the entity property is tried first. The canvas shape
                                    // is used only when that setting throws.
                                    WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.lstConnectionEntityRelationship[iCounter].Connection.SetPropertyValue("IsOnVisibleRegion", bConnectionIsOnVisibleRegion ? "true" : "false");
                                }
                                catch (Exception)//Attempt To Show/Hide Connection Lines By Save Property Functionality of Entity
                                {
                                    try
                                    {
                                        WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetShapeVisibility(entCurrentNetworkTopology.GetEntity(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.lstConnectionEntityRelationship[iCounter].Connection.GetPropertyValue("Id"), bConnectionIsOnVisibleRegion), true);
                                    }
                                    catch (Exception)
                                    { }
                                }
                            }
                            catch
                            { }
                        }//END For Loop
                        RSSIAndRepeaterTriangle_ShowHide(bShowRSSI, bShowTriangle);
                    }//END If Atleast One Connection Exists
                }
                catch
                { }
            }//END Else
        }//END HideShowConnectionLines
        #endregion HideShowConnectionLines

        #region SilenceOrCollapseNetwork 
        /// <summary>
        /// Deletes all devices, gateways and lines, empties the table, and redraws from the empty
        /// state. Returns false without changing anything if the topology, its collection or the
        /// table is missing, or if any step throws.
        /// </summary>
        public bool SilenceOrCollapseNetwork()
        {
            try
            {
                if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null && dtNetworkTopology != null)
                {
                    DeleteAllDeviceAndLineEntities();
                    ClearCompleteDatatable();
                    DrawEntitiesForNetworkTopologyCommand(true);
                    return true;
                }//END If Valid Entities Exist
            }
            catch
            { }
            return false;
        }
        #endregion SilenceOrCollapseNetwork

        #region ClearCompleteDatatable
        /// <summary>
        /// Removes every row but keeps the table's columns. A null table is ignored.
        /// </summary>
        public void ClearCompleteDatatable()
        {
            try
            {
                if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
                {
                    dtNetworkTopology.Rows.Clear();
                }
            }
            catch { }
        }//END ClearCompleteDatatable
        #endregion ClearCompleteDatatable

        #region ClearRelationsFromDatatable
        /// <summary>
        /// Resets all parent-slot and RSSI columns to 127, meaning no parent, and blanks the paired
        /// text columns. Device rows stay, so a redraw afterwards draws no solid lines.
        /// </summary>
        public void ClearRelationsFromDatatable()
        {
            try
            {
                for (int iRowCounter = 0; iRowCounter < dtNetworkTopology.Rows.Count; iRowCounter++)
                {
                    dtNetworkTopology.Rows[iRowCounter][5] = 127;
                    dtNetworkTopology.Rows[iRowCounter][4] = string.Empty;
                    dtNetworkTopology.Rows[iRowCounter][6] = 127;
                    dtNetworkTopology.Rows[iRowCounter][9] = 127;
                    dtNetworkTopology.Rows[iRowCounter][8] = string.Empty;
                    dtNetworkTopology.Rows[iRowCounter][10] = 127;
                    dtNetworkTopology.Rows[iRowCounter][13] = 127;
                    dtNetworkTopology.Rows[iRowCounter][14] = 127;
                    dtNetworkTopology.Rows[iRowCounter][19] = 127;
                    dtNetworkTopology.Rows[iRowCounter][15] = string.Empty;
                    dtNetworkTopology.Rows[iRowCounter][23] = 127;
                    dtNetworkTopology.Rows[iRowCounter][20] = 127;
                    dtNetworkTopology.Rows[iRowCounter][16] = string.Empty;
                    dtNetworkTopology.Rows[iRowCounter][24] = 127;
                    dtNetworkTopology.Rows[iRowCounter][21] = 127;
                    dtNetworkTopology.Rows[iRowCounter][17] = string.Empty;
                    dtNetworkTopology.Rows[iRowCounter][25] = 127;
                    dtNetworkTopology.Rows[iRowCounter][22] = 127;
                    dtNetworkTopology.Rows[iRowCounter][18] = string.Empty;
                    dtNetworkTopology.Rows[iRowCounter][26] = 127;
                }
            }
            catch { }
        }//END ClearRelationsFromDatatable
        #endregion ClearRelationsFromDatatable

        #region DeleteAllDeviceAndLineEntities
        /// <summary>
        /// Only connection, device and gateway entities are removed, and other canvas items stay.
        /// Targets are gathered first so the collection is not changed mid-loop.
        /// </summary>
        public void DeleteAllDeviceAndLineEntities()
        {
            try
            {
                if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
                {
                    List<Entity> lstTempEntitiesToBeDeleted = new List<Entity>();
                    foreach (Entity entTemp in entCurrentNetworkTopology.EntityCollection)
                    {
                        if (entTemp.EntityTypeCode == nConnectionEntityTypeCode || entTemp.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode
                            || entTemp.EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
                        {
                            lstTempEntitiesToBeDeleted.Add(entTemp);
                        }
                    }
                    foreach (Entity entTemp1 in lstTempEntitiesToBeDeleted)
                    {
                        try
                        {
                            WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(entTemp1);
                        }
                        catch
                        { }
                    }
                }
            }
            catch { }
        }
        #endregion DeleteAllDeviceAndLineEntities
        #endregion [COMMON FUNCTIONS]

        #region [DRAW CONNECTION LINE]
        private void DrawConnectionLine(Entity entChild, Entity entParent, byte nRSSI, ConnectionLineType enumConnectionLineType, string strTextOnConnectionLine)
        {
            try
            {
                Entity entConnection = CreateConnection(entChild, entParent);
                int nThickness = 0;
                // The band chosen here decides the line thickness below. Thickness 2 later becomes
                // the ThickerLine flag, which the Excellent filter in HideShowConnectionLines
                // uses. Thickness 1 falls under the Good and Weak filters.
                Range? enumRange = GetCaseRssiValue(nRSSI);
                // This stores its result in the shared bWeakLinkTrouble field, not a local, so the
                // flag keeps the value from the last line drawn.
                bWeakLinkTrouble = IsRepeaterRequired(entChild, entConnection);
                if (enumRange != null)
                {
                    switch (enumRange)
                    {
                        case Range.HIGH:
                            nThickness = 2;
                            break;
                        // A MIDDLE-band link is drawn thin (good) only when the child has
                        // weak-link trouble. Otherwise it is drawn thick like a HIGH link. For
                        // example, RSSI 60 with trouble gives thickness 1, and without trouble
                        // gives 2.
                        case Range.MIDDLE:
                            if (bWeakLinkTrouble)
                            {
                                nThickness = 1;
                            }
                            else
                            {
                                nThickness = 2;
                            }
                            break;
                        case Range.LOW:
                            nThickness = 1;
                            break;
                    }//END SWITCH
                    SetConnectionTypeProperty(entConnection, enumConnectionLineType, nThickness);
                    bool bIsVisible = true;
                    // Visibility follows the detailed-topology checkboxes only when that form
                    // exists. Otherwise the connection keeps the "true" set in CreateConnection.
                    if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
                    {
                        switch (nThickness)
                        {
                            case 1://GOOD
                                bIsVisible = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.checkBoxGood.Checked;
                                break;
                            case 2://EXCELLENT
                                bIsVisible = WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.checkBoxExcellent.Checked;
                                break;
                        }
                        entConnection.SetPropertyValue("IsOnVisibleRegion", bIsVisible.ToString());
                    }
                    //ADD THE CONNECTION OBJECT TO LIST
                    ConnectionEntityRelationship objConnectionEntityRelationship = new ConnectionEntityRelationship(entChild, entParent, entConnection, nRSSI, enumConnectionLineType, nThickness == 2, bWeakLinkTrouble);

                    //IF REPLACEMENT IS REQUIRED THEN THIS OPERATION IS DONE
                    objConnectionEntityRelationship = IfDuplicateReplace(entChild, entParent, enumConnectionLineType, entConnection, objConnectionEntityRelationship);
                    if (objConnectionEntityRelationship == null)
                        return;

                    AddToParent_BasedOnScreenName(entConnection, entCurrentNetworkTopology);
                    ApplyConnectionLineColor(objConnectionEntityRelationship);
					//Avoids showing RSSI & REPEATER Triangle on the Create mesh network screen
                    DecorateConnectionLine(nRSSI, entConnection, entParent, entChild, WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 != WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK, WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 != WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK, bWeakLinkTrouble, true, enumConnectionLineType, nThickness);
                    // The list entry is appended last. IfDuplicateReplace and
                    // HideShowConnectionLines rely on this list holding one entry per drawn line.
                    lstConnectionEntityRelationship.Add(objConnectionEntityRelationship);
                }//END IF
            }
            catch
            { }
        }//END DrawConnectionLine
        /// <summary>
        /// An existing line stored in the reverse direction (the parent as its source and the child
        /// as its destination) is removed first, from both the canvas and the list. Then, if any
        /// line still links the same two entities in either direction, the new connection entity
        /// is dropped and null is returned, so the caller does not draw or list it.
        /// </summary>
        private ConnectionEntityRelationship IfDuplicateReplace(Entity entChild, Entity entParent, ConnectionLineType enumConnectionLineType, Entity entConnection, ConnectionEntityRelationship objConnectionEntityRelationship)
        {
            ConnectionEntityRelationship objToBeDeleted = null;
            foreach (ConnectionEntityRelationship objTemp in lstConnectionEntityRelationship)
            {
                // Source is compared with the parent and destination with the child.
                // CreateConnection always writes the child as the source, so this only matches a
                // line drawn the opposite way round.
                if (objTemp.Connection.GetSourceId() == entParent.EntityID && objTemp.Connection.GetDestinationId() == entChild.EntityID)
                {
                    objToBeDeleted = objTemp;
                    break;
                }
            }
            //If Trying To Add Parent-Child Link(Upload) Again Which Already Exists
            if (objToBeDeleted != null)
            {
                WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(objToBeDeleted.Connection);
                lstConnectionEntityRelationship.Remove(objToBeDeleted);
            }
            //IF EITHER A PARENT-CHILD OR CHILD-PARENT LINK EXISTS
            if (lstConnectionEntityRelationship.Exists(delegate(ConnectionEntityRelationship entity) { return (entity.Child == entChild && entity.Parent == entParent) || (entity.Child == entParent && entity.Parent == entChild); }))
            {
                //Dotted Line IS NOT REPLACED BECAUSE IT IS A TRIANGLE(FOR CHILD COUNT)
                if (enumConnectionLineType == ConnectionLineType.DOTTED_DASHED)
                {
                    WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(entConnection);
                    return null;
                }
                else
                {
                        lstConnectionEntityRelationship.Remove(objConnectionEntityRelationship);
                        WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(entConnection);
                        return null;
                }
            }
            return objConnectionEntityRelationship;
        }//END IfDuplicateReplace

        /// <summary>
        /// Keeps the existing Size settings and overrides only the line style, the thickness and,
        /// when the child-to-parent box is unchecked, the arrow. Any line type other than SOLID is
        /// drawn dashed.
        /// </summary>
        private static void SetConnectionTypeProperty(Entity connection, ConnectionLineType enumConnectionLineType, int nThickness)
        {
            ConnectionArgs connArg = new ConnectionArgs();
            string strSize = connection.GetPropertyValue("Size");
            if (!string.IsNullOrWhiteSpace(strSize))
            {
                connArg = ConnectionHelper.GetConnectionArgs(strSize);
            }

            connArg.LineStyle = (enumConnectionLineType != ConnectionLineType.SOLID ? connArg.LineStyle = System.Windows.Media.DashStyles.Dash : connArg.LineStyle = System.Windows.Media.DashStyles.Solid);

            connArg.LineThickness = nThickness;
            if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
            {
                if (!(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.checkBoxChildToParent.Checked))
                {
                    connArg.ArrowStyle = ArrowStyles.None;
                }
            }
            connection.SetPropertyValue("Size", ConnectionHelper.GetConnectionPropertyString(connArg));
        }//END SetConnectionTypeProperty

        /// <summary>
        /// The tracker result decides first. PRESENT always means trouble. ABSENT still checks the
        /// device's TROUBLE_STATUS byte. UNAVAILABLE checks the table row first, then
        /// TROUBLE_STATUS. An unparsable status counts as no trouble.
        /// </summary>
        private bool IsRepeaterRequired(Entity entChild, Entity connection)
        {
            bool bWeakLinkTrouble = false;

            switch (DoesDeviceHaveWeakLinkTrouble_BasedOnTracker(entChild.GetPropertyValue("SerialNumber")))
            {
                case WeakLinkTrouble.PRESENT:
                    bWeakLinkTrouble = true;
                    break;
                case WeakLinkTrouble.ABSENT:
                    byte? nTrouble = null;
                    try
                    {
                        nTrouble = byte.Parse(entChild.GetPropertyValue("TROUBLE_STATUS"));
                    }
                    catch { }
                    if (nTrouble != null && nTrouble != null && IsThereAnyWeakLinkOrClassATrouble_BasedOnTroubleByte(nTrouble.Value, true, false))
                    {
                        bWeakLinkTrouble = true;
                    }
                    break;
                case WeakLinkTrouble.UNAVAILABLE:
                    if (DoesDeviceHaveWeakLink(entChild))
                    {
                        bWeakLinkTrouble = true;
                    }
                    else
                    {
                        byte? nTroubleByte = null;
                        try
                        {
                            nTroubleByte = byte.Parse(entChild.GetPropertyValue("TROUBLE_STATUS"));
                        }
                        catch { }
                        if (nTroubleByte != null && nTroubleByte != null && IsThereAnyWeakLinkOrClassATrouble_BasedOnTroubleByte(nTroubleByte.Value, true, false))
                        {
                            bWeakLinkTrouble = true;
                        }
                    }
                    break;
            }//END SWITCH
            return bWeakLinkTrouble;
        }//END IsRepeaterRequired
        /// <summary>
        /// The child is always the source, anchored at its bottom-left, and the parent the
        /// destination, anchored at its top-right. RemoveFirstDottedLineDrawn strips exactly these
        /// suffixes.
        /// </summary>
        private Entity CreateConnection(Entity entChild, Entity entParent)
        {
            Entity connection = m_objIProjectMgr.CreateEntity(prjID, parentID, nConnectionEntityTypeCode, true);

            connection.SetPropertyValue("Source", entChild.GetPropertyValue("Id") + ".BottomLeft");
            connection.SetPropertyValue("Destination", entParent.GetPropertyValue("Id") + ".TopRight");
            connection.SetPropertyValue("IsOnVisibleRegion", "true");
            connection.SetPropertyValue("Name", string.Empty);
            connection.SetPropertyValue("BodyTextColor", "Green");
            string strPoints = connection.GetPropertyValue("Coordinates");
            return connection;
        }//END CreateConnection
        /// <summary>
        /// Maps a raw RSSI byte to a strength band. A lower number means a stronger signal: 0–55 is
        /// HIGH, 56–63 is MIDDLE, and 64 and above is LOW. For example, 50 gives HIGH, 60 gives
        /// MIDDLE and 70 gives LOW. The three bands together cover every byte value.
        /// </summary>
        private Range? GetCaseRssiValue(byte nRSSI)
        {
            if (nRSSI <= 63 && nRSSI >= 56)
            {
                return Range.MIDDLE;
            }
            else if (nRSSI >= 64)
            {
                return Range.LOW;
            }
            else if (nRSSI <= 55)
            {
                return Range.HIGH;
            }
            return null;
        }//END GetCaseRssiValue
        /// <summary>
        /// Matches the table row by serial number in column 1 and reads its trouble byte from
        /// column 36. Only the first matching row is used. A blank or unparsable byte, or no
        /// matching row, returns false.
        /// </summary>
        private bool DoesDeviceHaveWeakLink(Entity ent)
        {
            try
            {
                string strSerialNumber = ent.GetPropertyValue("SerialNumber");
                foreach (DataRow dtRow in dtNetworkTopology.Rows)
                {
                    if (dtRow[1].ToString().Equals(strSerialNumber))
                    {
                        if (dtRow[36] != null
                            && dtRow[36].ToString().Equals(string.Empty) == false
                            && IsThereAnyWeakLinkOrClassATrouble_BasedOnTroubleByte(byte.Parse(dtRow[36].ToString()), true, false))
                        {
                            return true;
                        }
                        return false;
                    }//END if
                }//END For Each
            }
            catch
            { }
            return false;
        }//END DoesDeviceHaveWeakLink
        #endregion [DRAW CONNECTION LINE]

        #region [GROUPING]
        /// <summary>
        /// Does nothing unless grouping is enabled. Groups the canvas entities inside the group's
        /// Coordinates and Size rectangle, except those whose rule Category is "5", then saves.
        /// </summary>
        public void DrawGrouping(Entity objEntityGroup)
        {
            try
            {
                if (WirelessPlugin.ToolGlobals.bGroupingProvided == false)
                    return;
                if (m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    DrawGrouping_Callback GroupingCallback = new DrawGrouping_Callback(DrawGrouping);
                    m_objDockingMgr.OuterControl.Invoke(GroupingCallback, new object[] { objEntityGroup });
                }
                else
                {
                    if (objEntityGroup != null)
                    {
                        Entity objEntity = objEntityGroup;
                        List<Entity> ListEntity = new List<Entity>();

                        string strPoints = objEntity.GetPropertyValue("Coordinates");
                        int x, y;
                        try
                        {
                            string[] Location_GetXandY = new string[2];
                            // Fractional coordinates are truncated at the decimal point. For
                            // example, "120.7,45" gives x=120 and y=45. Bad text falls back to
                            // 0,0.
                            Location_GetXandY = strPoints.Split(',');
                            if (Location_GetXandY[0].Contains('.'))
                            {
                                x = Convert.ToInt32(Location_GetXandY[0].Substring(0, Location_GetXandY[0].IndexOf('.')));
                            }
                            else
                                x = Convert.ToInt32(Location_GetXandY[0]);
                            if (Location_GetXandY[1].Contains('.'))
                            {
                                y = Convert.ToInt32(Location_GetXandY[1].Substring(0, Location_GetXandY[1].IndexOf('.')));
                            }
                            else
                                y = Convert.ToInt32(Location_GetXandY[1]);
                        }
                        catch
                        {
                            x = y = 0;
                        }
                        string strSize = objEntity.GetPropertyValue("Size");
                        int width, height;
                        try
                        {
                            width = Convert.ToInt32(strSize.Split(',')[0]);
                            height = Convert.ToInt32(strSize.Split(',')[1]);
                        }
                        catch
                        {
                            width = height = 0;
                        }

                        System.Windows.Point strposition = new System.Windows.Point(x, y);
                        System.Windows.Size strsize = new System.Windows.Size(width, height);

                        Rect rectTemp = new Rect(strposition, strsize);

                        foreach (Entity objEnt in WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.GetEntitiesInRect(rectTemp, true))
                        {
                            //Exclude 'ChangePanelStatus' Type Entity In Grouping.
                            if (m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr().GetPropertyValue(objEnt.EntityTypeCode, "Category").Equals("5") == false)
                            {
                                ListEntity.Add(objEnt);
                            }
                        }
                        WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.GroupEntities(ListEntity);

                        SaveAllChanges();
                    }
                }
            }
            catch { }
        }//END DrawGrouping
        /// <summary>
        /// Ungroups each "Grouping" entity and then deletes that group entity itself. Its members
        /// stay on the canvas.
        /// </summary>
        public void UnGrouping(EntityCollection objUngroupEntityCollection)
        {
            try
            {
                List<Entity> ListEntity = new List<Entity>();
                if (m_objDockingMgr.OuterControl.InvokeRequired)
                {
                    UnGrouping_Callback UngroupingCallback = new UnGrouping_Callback(UnGrouping);
                    m_objDockingMgr.OuterControl.Invoke(UngroupingCallback, new object[] { objUngroupEntityCollection });
                }
                else
                {
                    //Added to get all child entities of EntityGroup.
                    if (objUngroupEntityCollection != null)
                    {
                        foreach (Entity objEntity in objUngroupEntityCollection)
                        {
                            if (objEntity.EntityType.Equals("Grouping"))
                            {
                                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.UngroupEntities(objEntity.GetPropertyValue(Constants.GroupId));
                                ListEntity.Add(objEntity);
                            }
                        }
                    }
                    if (ListEntity != null)
                    {
                        foreach (Entity objNetWorkEntity in ListEntity)
                        {
                            WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(objNetWorkEntity);
                        }
                    }
                }
            }
            catch { }
        }//END UnGrouping
        /// <summary>
        /// Ungroups each "Grouping" entity like UnGrouping, but leaves the group entities in place.
        /// Unlike UnGrouping, a null collection is not checked here.
        /// </summary>
        public void UnGroupingAll(EntityCollection objUngroupAllEntityCollection)
        {
            if (m_objDockingMgr.OuterControl.InvokeRequired)
            {
                UnGrouping_Callback UngroupingCallback = new UnGrouping_Callback(UnGroupingAll);
                m_objDockingMgr.OuterControl.Invoke(UngroupingCallback, new object[] { objUngroupAllEntityCollection });
            }
            else
            {
                foreach (Entity entTemp in objUngroupAllEntityCollection)
                {
                    if (entTemp.EntityType.Equals("Grouping"))
                    {
                        WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.UngroupEntities(entTemp.GetPropertyValue(Constants.GroupId));
                    }
                }
            }
        }//END UnGroupingAll
        #endregion [GROUPING]
        /// <summary>
        /// Rewrites only the arrow style in each line's Size settings, so thickness and dash style
        /// are kept.
        /// </summary>
        public void ChangeArrowSettingsOfConnectionLines(bool bShowArrows)
        {
            try
            {
                foreach (DiagnosticPlugin.ConnectionEntityRelationship objConnectionEntityRelationship in lstConnectionEntityRelationship)
                {
                    try
                    {
                        if (objConnectionEntityRelationship.Connection != null)
                        {
                            ConnectionArgs connArg = new ConnectionArgs();
                            string strSize = objConnectionEntityRelationship.Connection.GetPropertyValue("Size");
                            if (!string.IsNullOrWhiteSpace(strSize))
                            {
                                connArg = ConnectionHelper.GetConnectionArgs(strSize);
                            }

                            connArg.ArrowStyle = bShowArrows ? ArrowStyles.Forward : ArrowStyles.None;                            

                            objConnectionEntityRelationship.Connection.SetPropertyValue("Size", ConnectionHelper.GetConnectionPropertyString(connArg));
                        }
                    }
                    catch
                    { }
                }
            }
            catch
            { }
        }
        #endregion [MEMBER FUNCTIONS]

        #region [ADDITIONAL CLASS INVOLVED]
        /// <summary>
        /// One candidate parent for an unconnected device, with the number of child slots that
        /// parent still has free.
        /// </summary>
#if REPEATED_DECLARATION // ParentChildEntities is declared in DiagnosticPlugin.NestedTypes.cs
        public class ParentChildEntities
        {
            public ToolFramework.Entity entChild { get; set; }
            public ToolFramework.Entity entParent { get; set; }
            public int nAvailableNumberOfSlots { get; set; }
        }//END ParentChildEntities
#endif
        #endregion [ADDITIONAL CLASS INVOLVED]
    }//END CLASS DiagnosticPlugin
}//END NameSpace Honeywell.WirelessTool.DiagnosticView
