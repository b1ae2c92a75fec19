/*
 * Keeps the diagnostic topology diagram in step with a DataTable of network-topology rows.
 * Incoming response payloads are decoded into rows, and connection-line entities are created,
 * removed and styled between device entities found by slot or serial number.
 * GenerateNetworkTopologyResponsePayloadIndices must run first, since AddNetworkTopologyResult and
 * the not-joined-device helpers read payload bytes through the indices it assigns.
 * ReDrawConnectionLinesForAllEntities rebuilds the solid lines from the table, while the
 * orphan-device path draws dashed candidate links and moves one shared repeater entity to the
 * middle of the best link. A parent slot of 127, 0 or empty means no link, and
 * RemoveConnectionLine writes 127 so a dropped link stays gone on the next redraw.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.HelperClasses;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region Methods
        #region UPDATE AND RE-DRAW CONNECTION LINES FOR ALL ENTITIES

        /// <summary>
        /// Deletes every connection entity from the current topology and redraws one solid line
        /// from each table row's device to each of its listed parents: two parents, or three on a
        /// Class A mesh. Devices are matched by comparing the entity's SlotNumber text with the
        /// table's slot cells. A row whose device entity is not found draws nothing, and so does a
        /// parent slot that names no entity.
        /// </summary>
        void ReDrawConnectionLinesForAllEntities()
        {
            // Lines are gathered here first and deleted in the loop below, because the collection
            // must not change while the foreach is enumerating it.
            List<Entity> lstEntitiesToBeRemoved = new List<Entity>();
            if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
            {
                // The relationship list is rebuilt from scratch so that it only describes lines
                // drawn by this pass; DrawConnectionLine adds to it.
                lstConnectionEntityRelationship = new List<ConnectionEntityRelationship>();
                foreach (Entity ent in entCurrentNetworkTopology.EntityCollection)
                {
                    // Only entities with the connection type code are collected; device entities
                    // stay in the collection.
                    if (ent.EntityTypeCode == nConnectionEntityTypeCode)
                    {
                        lstEntitiesToBeRemoved.Add(ent);
                    }
                }
            }

            foreach (Entity ent in lstEntitiesToBeRemoved)
            {
                try
                {
                    // An exception from a single removal is ignored, so the remaining lines are
                    // still removed.
                    entCurrentNetworkTopology.EntityCollection.Remove(ent);
                }
                catch { }
            }

            // Column 0 holds the device's slot number. The parent slot/RSSI pairs are in columns
            // 5/6, 8/9 and 11/12, as written by AddNetworkTopologyResult.
            for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
            {
                Entity entChild = lstNetworkTopologyEntities.Find(
                delegate(Entity ent)
                {
                    return ent.GetPropertyValue("SlotNumber").Equals(dtNetworkTopology.Rows[i][0].ToString());
                });

                if (entChild != null)
                {
                    // A parent slot of 127, 0 or empty means there is no parent in this position.
                    // DBNull.ToString() yields an empty string, so an unset cell is also skipped.
                    if (dtNetworkTopology.Rows[i][5] != null &&
                       dtNetworkTopology.Rows[i][5].ToString() != "127" &&
                       dtNetworkTopology.Rows[i][5].ToString() != string.Empty &&
                       dtNetworkTopology.Rows[i][5].ToString() != "0")
                    {
                        Entity entParentSlot1 = lstNetworkTopologyEntities.Find(
                        delegate(Entity ent)
                        {
                            return ent.GetPropertyValue("SlotNumber").Equals(dtNetworkTopology.Rows[i][5].ToString());
                        });

                        if (entParentSlot1 != null)
                        {
                            // An empty RSSI falls back to strHealthyRSSI. Either string must parse
                            // as a byte (0 to 255) before it can be passed to DrawConnectionLine.
                            string strRSSIOfChild = dtNetworkTopology.Rows[i][6].ToString();
                            if (strRSSIOfChild == string.Empty)
                            {
                                DrawConnectionLine(entChild, entParentSlot1, byte.Parse(strHealthyRSSI), ConnectionLineType.SOLID, string.Empty);
                            }
                            else
                            {
                                DrawConnectionLine(entChild, entParentSlot1, byte.Parse(strRSSIOfChild), ConnectionLineType.SOLID, string.Empty);
                            }
                        }
                    }

                    if (dtNetworkTopology.Rows[i][8] != null &&
                        dtNetworkTopology.Rows[i][8].ToString() != "127" &&
                        dtNetworkTopology.Rows[i][8].ToString() != string.Empty &&
                        dtNetworkTopology.Rows[i][8].ToString() != "0")
                    {
                        Entity entParentSlot2 = lstNetworkTopologyEntities.Find(
                        delegate(Entity ent)
                        {
                            return ent.GetPropertyValue("SlotNumber").Equals(dtNetworkTopology.Rows[i][8].ToString());
                        });

                        if (entParentSlot2 != null)
                        {
                            string strRSSIOfChild = dtNetworkTopology.Rows[i][9].ToString();
                            if (strRSSIOfChild == string.Empty)
                            {
                                DrawConnectionLine(entChild, entParentSlot2, byte.Parse(strHealthyRSSI), ConnectionLineType.SOLID, string.Empty);
                            }
                            else
                            {
                                DrawConnectionLine(entChild, entParentSlot2, byte.Parse(strRSSIOfChild), ConnectionLineType.SOLID, string.Empty);
                            }
                        }
                    }

                    // The third parent pair is read only on a Class A mesh, which matches the
                    // extra PARENT3 indices generated for that mesh type.
                    if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                    {
                        if (dtNetworkTopology.Rows[i][11] != null &&
                        dtNetworkTopology.Rows[i][11].ToString() != "127" &&
                        dtNetworkTopology.Rows[i][11].ToString() != string.Empty &&
                        dtNetworkTopology.Rows[i][11].ToString() != "0")
                        {
                            Entity entParentSlot3 = lstNetworkTopologyEntities.Find(
                            delegate(Entity ent)
                            {
                                return ent.GetPropertyValue("SlotNumber").Equals(dtNetworkTopology.Rows[i][11].ToString());
                            });

                            if (entParentSlot3 != null)
                            {
                                string strRSSIOfChild = dtNetworkTopology.Rows[i][12].ToString();
                                if (strRSSIOfChild == string.Empty)
                                {
                                    DrawConnectionLine(entChild, entParentSlot3, byte.Parse(strHealthyRSSI), ConnectionLineType.SOLID, string.Empty);
                                }
                                else
                                {
                                    DrawConnectionLine(entChild, entParentSlot3, byte.Parse(strRSSIOfChild), ConnectionLineType.SOLID, string.Empty);
                                }
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region CLEAR NETWORK STATUS MESSAGE
        /// <summary>
        /// Clears the status area by showing an empty Status-type message.
        /// </summary>
        void ClearNetworkStatusMessage()
        {
            DisplayStatusMessage(string.Empty, enmMessgeType.Status);
        }
        #endregion

        #region DISPLAY NETWORK STATUS MESSAGE
        /// <summary>
        /// Shows the NUMBER_OF_DEVICES label, then ": ", then the number of table rows. With no
        /// table, the count part is empty.
        /// </summary>
        public void DisplayNetworkStatusMessage()
        {
            string strNumberOfDevices = string.Empty;
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
            {
                strNumberOfDevices = dtNetworkTopology.Rows.Count.ToString();
            }
            DisplayStatusMessage(ControlStrings.NUMBER_OF_DEVICES + ": " + strNumberOfDevices, enmMessgeType.Status);
        }
        #endregion

        #region DRAW DOTTED LINES FROM THE ORPHAN DEVICE

        /// <summary>
        /// Draws a dashed line from the orphan device to each device that reported hearing it, and
        /// labels each line with that candidate's free child slots. The repeater is then placed at
        /// the midpoint of the link to the candidate with the most free slots. Nothing happens if
        /// there is no RSSI information or if no entity has the given SerialNumber.
        /// </summary>
        void DrawDottedLinesFromOrphanDevice(string strOrphanDeviceSerialNumber)
        {
            if (lstOrphanDeviceRSSIInformation != null && lstOrphanDeviceRSSIInformation.Count > 0)
            {
                Entity entOrphanDevice = lstNetworkTopologyEntities.Find(
                delegate(Entity ent)
                {
                    return ent.GetPropertyValue("SerialNumber").Equals(strOrphanDeviceSerialNumber);
                });

                if (entOrphanDevice != null)
                {
                    Entity entPotentialParent = null;
                    // lstParentChildEntities is shared state that is reused on every call, so it
                    // is cleared before the candidates for this orphan are gathered.
                    lstParentChildEntities.Clear();
                    for (int i = 0; i < lstOrphanDeviceRSSIInformation.Count; i++)
                    {
                        // Only records for this orphan are used. The record's communicating-child
                        // serial names the device that heard the orphan, and that device becomes a
                        // candidate parent.
                        if (strOrphanDeviceSerialNumber.Equals(lstOrphanDeviceRSSIInformation[i].strOrphanDeviceSerialNumber))
                        {
                            entPotentialParent = lstNetworkTopologyEntities.Find(
                            delegate(Entity ent)
                            {
                                return ent.GetPropertyValue("SerialNumber").Equals(lstOrphanDeviceRSSIInformation[i].strCommunicatingChildSerialNumber);
                            });

                            if (entPotentialParent != null)
                            {
                                // This stays -1 if the candidate's SlotNumber does not parse as a
                                // byte. Such a candidate is left out of the candidate list, but it
                                // still gets a dashed line labelled "-1" followed by the SLOTS
                                // text.
                                int nPotentialParentNumberOfSlots = -1;
                                try
                                {
                                    byte nSlotNumber = byte.Parse(entPotentialParent.GetPropertyValue("SlotNumber"));
                                    // Free slots are MAX_NUMBER_OF_CHILDREN minus the number of
                                    // children that GetNumberOfChildren counts for the candidate's
                                    // slot.
                                    nPotentialParentNumberOfSlots = DiagnosticsGlobal.MAX_NUMBER_OF_CHILDREN - GetNumberOfChildren(nSlotNumber);
                                    ParentChildEntities objParentChildEntities = new ParentChildEntities();
                                    objParentChildEntities.entChild = entOrphanDevice;
                                    objParentChildEntities.entParent = entPotentialParent;
                                    objParentChildEntities.nAvailableNumberOfSlots = nPotentialParentNumberOfSlots;
                                    lstParentChildEntities.Add(objParentChildEntities);
                                }
                                catch { }
                                // Each line drawn here uses nRSSIForDottedLines, which
                                // GetConnectionLineColorString maps to Gray. It also uses
                                // DOTTED_DASHED, which DrawConnectionLine turns into a Dash style.
                                DrawConnectionLine(entOrphanDevice, entPotentialParent, nRSSIForDottedLines,
                                    ConnectionLineType.DOTTED_DASHED, nPotentialParentNumberOfSlots + " " + ControlStrings.SLOTS);
                            }
                        }
                    }

                    // Picks the candidate with the most free slots. The strict less-than keeps the
                    // earliest candidate on a tie. Example: candidates with 1, 3 and 3 free slots
                    // select the second one.
                    ParentChildEntities objParentChildEntitiesStrongestLink = null;
                    for (int i = 0; i < lstParentChildEntities.Count; i++)
                    {
                        if (objParentChildEntitiesStrongestLink == null ||
                            objParentChildEntitiesStrongestLink.nAvailableNumberOfSlots < lstParentChildEntities[i].nAvailableNumberOfSlots)
                        {
                            objParentChildEntitiesStrongestLink = lstParentChildEntities[i];
                        }
                    }

                    // Only the single chosen candidate gets the repeater. DrawRepeater places it
                    // midway between the orphan and that parent.
                    if (objParentChildEntitiesStrongestLink != null &&
                        objParentChildEntitiesStrongestLink.nAvailableNumberOfSlots != -1)//so that the repeater wont be drawn on top of a device
                    {
                        DrawRepeater(objParentChildEntitiesStrongestLink.entChild, objParentChildEntitiesStrongestLink.entParent);
                    }
                }
            }
        }

        #endregion

        #region REMOVE FIRST DOTTED LINE DRAWN ON THE NETWORK TOPOLOGY

        /// <summary>
        /// Finds the connection entity joining the pair recorded by the first DrawRepeater call,
        /// matching in either direction, and deletes it. The topology is then reloaded through
        /// LoadEntityUptoLeaf. The recorded pair itself is not cleared here.
        /// </summary>
        void RemoveFirstDottedLineDrawn()
        {
            if (objParentChildEntitiesFirstDottedLineDrawn != null &&
                objParentChildEntitiesFirstDottedLineDrawn.entChild != null &&
                objParentChildEntitiesFirstDottedLineDrawn.entParent != null)
            {
                if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
                {
                    // Stays null when no line joins the recorded pair; in that case nothing is
                    // removed and nothing is reloaded.
                    Entity entConnectionLineToRemove = null;
                    foreach (Entity ent in entCurrentNetworkTopology.EntityCollection)
                    {
                        if (ent.EntityTypeCode == nConnectionEntityTypeCode)
                        {
                            // DrawConnectionLine appends ".BottomLeft" to the source Id and
                            // ".TopRight" to the destination Id, so these anchors are stripped
                            // before comparing with entity Ids. Replace removes every occurrence
                            // of the text, not only a trailing one.
                            string strConnectionLineSourceEntID = ent.GetPropertyValue("Source");
                            if (strConnectionLineSourceEntID.Contains(".BottomLeft"))
                            {
                                strConnectionLineSourceEntID = strConnectionLineSourceEntID.Replace(".BottomLeft", string.Empty);
                            }

                            string strConnectionLineDstinationEntID = ent.GetPropertyValue("Destination");
                            if (strConnectionLineDstinationEntID.Contains(".TopRight"))
                            {
                                strConnectionLineDstinationEntID = strConnectionLineDstinationEntID.Replace(".TopRight", string.Empty);
                            }

                            // The && pairs bind tighter than ||, so this matches child-to-parent
                            // or parent-to-child. The first match ends the search, so at most one
                            // line is removed.
                            if ((objParentChildEntitiesFirstDottedLineDrawn.entChild.GetPropertyValue("Id").Equals(strConnectionLineSourceEntID) &&
                                objParentChildEntitiesFirstDottedLineDrawn.entParent.GetPropertyValue("Id").Equals(strConnectionLineDstinationEntID) ||
                            (objParentChildEntitiesFirstDottedLineDrawn.entParent.GetPropertyValue("Id").Equals(strConnectionLineSourceEntID) &&
                            objParentChildEntitiesFirstDottedLineDrawn.entChild.GetPropertyValue("Id").Equals(strConnectionLineDstinationEntID))))
                            {
                                entConnectionLineToRemove = ent;
                                break;
                            }
                        }
                    }

                    if (entConnectionLineToRemove != null)
                    {
                        entCurrentNetworkTopology.EntityCollection.Remove(entConnectionLineToRemove);
                        m_objIProjectMgr.LoadEntityUptoLeaf(ref entCurrentNetworkTopology);
                    }
                }
            }
        }

        #endregion

        #region DRAW CONNECTION LINE

        /// <summary>
        /// Creates one connection entity from the child's bottom-left anchor to the parent's
        /// top-right anchor. It records the entity in lstConnectionEntityRelationship together with
        /// its RSSI and line type, then adds it under the current topology entity. The label text
        /// becomes the entity's Name. The RSSI is stored but is not used for styling here.
        /// </summary>
        void DrawConnectionLine(Entity entChild, Entity entParent, byte nRSSI, ConnectionLineType enumConnectionLineType, string strTextOnConnectionLine)
        {
            // prjID and parentID are shared fields, so every line is created in the same project
            // and parent context as the repeater.
            Entity objIConnectionEntity = m_objIProjectMgr.CreateEntity(prjID, parentID, nConnectionEntityTypeCode, true);
            objIConnectionEntity.SetPropertyValue("Source", entChild.GetPropertyValue("Id") + ".BottomLeft");
            objIConnectionEntity.SetPropertyValue("Destination", entParent.GetPropertyValue("Id") + ".TopRight");
            objIConnectionEntity.SetPropertyValue("IsOnVisibleRegion", "true");
            objIConnectionEntity.SetPropertyValue("Name", strTextOnConnectionLine);
            objIConnectionEntity.SetPropertyValue("BodyTextColor", "Blue");
            // A style suffix is appended to the new entity's default Coordinates unless "Style!"
            // is already found past position 0; the line thickness is then added. Example: default
            // text C becomes "C|Style!N,N,Solid,T", where T is nConnectionLinesThickness.
            string strcoordinates = objIConnectionEntity.GetPropertyValue("Coordinates");
            if (!(strcoordinates.IndexOf("Style!") > 0))
            {
                strcoordinates = strcoordinates + "|Style!N,N," + enmConnectionStyle.Solid.ToString();
            }
            objIConnectionEntity.SetPropertyValue("Coordinates", strcoordinates + "," + nConnectionLinesThickness.ToString());

            // ConnectionEntityRelationship is used without new and filled field by field, so it is
            // a value type and the list stores copies of it.
            ConnectionEntityRelationship objConnectionEntityRelationship;
            objConnectionEntityRelationship.entChild = entChild;
            objConnectionEntityRelationship.entParent = entParent;
            objConnectionEntityRelationship.entConnection = objIConnectionEntity;
            objConnectionEntityRelationship.nRSSI = nRSSI;
            objConnectionEntityRelationship.enumConnectionLineType = enumConnectionLineType;
            if (lstConnectionEntityRelationship.Exists(delegate(ConnectionEntityRelationship objConnectionEntityRelationshipTemp)
            {
                return (objConnectionEntityRelationshipTemp.entChild.GetPropertyValue("SerialNumber").Equals(entChild.GetPropertyValue("SerialNumber")) &&
                objConnectionEntityRelationshipTemp.entParent.GetPropertyValue("SerialNumber").Equals(entParent.GetPropertyValue("SerialNumber")));
            }))
            {
                lstConnectionEntityRelationship.Remove(objConnectionEntityRelationship);
                entCurrentNetworkTopology.EntityCollection.Remove(objIConnectionEntity);
            }
            lstConnectionEntityRelationship.Add(objConnectionEntityRelationship);

            // For dashed lines, the "Solid" text written above is replaced by "Dash" everywhere in
            // the coordinates. If no "Style!" marker is found past position 0, a Dash style is
            // appended instead. Example: "C|Style!N,N,Solid,T" becomes "C|Style!N,N,Dash,T".
            if (enumConnectionLineType == ConnectionLineType.DOTTED_DASHED)
            {
                string strCoordinatesForDashLines = objIConnectionEntity.GetPropertyValue("Coordinates");
                if (strCoordinatesForDashLines.IndexOf("Style!") > 0)
                {
                    strCoordinatesForDashLines = strCoordinatesForDashLines.Replace(enmConnectionStyle.Solid.ToString(), enmConnectionStyle.Dash.ToString());
                }
                else
                {
                    strCoordinatesForDashLines = strCoordinatesForDashLines + "|Style!N,N," + enmConnectionStyle.Dash.ToString();
                }
                objIConnectionEntity.SetPropertyValue("Coordinates", strCoordinatesForDashLines);
            }
            // The entity is attached to the topology only after all its properties, including the
            // final style, have been set.
            m_objIProjectMgr.AddToParent(objIConnectionEntity, entCurrentNetworkTopology);
        }

        #endregion

        #region DRAW REPEATER

        /// <summary>
        /// Places the single repeater entity at the integer midpoint of the two entities' "x,y"
        /// coordinates. It is created on first use and only moved after that. If either coordinate
        /// string is empty or does not have exactly two comma-separated parts, the repeater stays
        /// where it is. Any parse error is swallowed.
        /// </summary>
        void DrawRepeater(Entity ent1, Entity ent2)
        {
            try
            {
                // Only the first pair ever passed in is recorded, and RemoveFirstDottedLineDrawn
                // uses it to find the line to delete. The pair is recorded before the coordinates
                // are checked, so it is kept even when no repeater is placed.
                if (objParentChildEntitiesFirstDottedLineDrawn == null)
                {
                    objParentChildEntitiesFirstDottedLineDrawn = new ParentChildEntities();
                    objParentChildEntitiesFirstDottedLineDrawn.entChild = ent1;
                    objParentChildEntitiesFirstDottedLineDrawn.entParent = ent2;
                }

                string strEnt1Coordinates = ent1.GetPropertyValue("Coordinates");
                string strEnt2Coordinates = ent2.GetPropertyValue("Coordinates");

                if (!strEnt1Coordinates.Equals(string.Empty) && !strEnt2Coordinates.Equals(string.Empty))
                {
                    string[] CoordinatesArrayEnt1 = strEnt1Coordinates.Split(',');
                    if (CoordinatesArrayEnt1.Length == 2)
                    {
                        string[] CoordinatesArrayEnt2 = strEnt2Coordinates.Split(',');
                        if (CoordinatesArrayEnt2.Length == 2)
                        {
                            int[] nIntArray = new int[4];
                            nIntArray[0] = int.Parse(CoordinatesArrayEnt1[0]);
                            nIntArray[1] = int.Parse(CoordinatesArrayEnt1[1]);
                            nIntArray[2] = int.Parse(CoordinatesArrayEnt2[0]);
                            nIntArray[3] = int.Parse(CoordinatesArrayEnt2[1]);
                            // Integer division truncates. Example: (100,40) and (300,81) give
                            // (200,60), because 121 / 2 is 60.
                            int nX = (nIntArray[0] + nIntArray[2]) / 2;
                            int nY = (nIntArray[1] + nIntArray[3]) / 2;

                            // entRepeater is shared across calls, so only one repeater entity is
                            // ever created and added to the topology. Its type code and display
                            // properties are set only here.
                            if (entRepeater == null)
                            {
                                entRepeater = m_objIProjectMgr.CreateEntity(prjID, parentID, 10, true);
                                entRepeater.SetPropertyValue("Name", ControlStrings.REPEATER);
                                entRepeater.SetPropertyValue("ToolTip", "Place Repeater here");
                                entRepeater.SetPropertyValue("EntityImage", GetImagePath((byte)NodeType.RepeaterDevice));
                                entRepeater.SetPropertyValue("IsOnVisibleRegion", "true");
                                entRepeater.SetPropertyValue("BodyTextColor", "Blue");
                                entRepeater.SetPropertyValue("DeviceType", GetNodeTypeString(NodeType.RepeaterDevice));
                                m_objIProjectMgr.AddToParent(entRepeater, entCurrentNetworkTopology);
                            }
                            entRepeater.SetPropertyValue("Coordinates", nX.ToString() + "," + nY.ToString());
                        }
                    }
                }
            }
            catch { }
        }

        #endregion

        #region CLEAR REPEATER

        /// <summary>
        /// Moves the repeater to fixed coordinates instead of removing it. entRepeater therefore
        /// stays valid, and the next DrawRepeater call moves it back into place.
        /// </summary>
        void ClearRepeater()
        {
            if (entRepeater != null)
            {
                entRepeater.SetPropertyValue("Coordinates", "5000,3000");
            }
        }

        #endregion

        #region REMOVE CONNECTION LINE

        /// <summary>
        /// Deletes the drawn line for a child/parent pair matched by SerialNumber and drops its
        /// relationship record. When bRemoveChild is false, it also writes 127 into the matching
        /// parent-slot cell of the child's table row. ReDrawConnectionLinesForAllEntities treats
        /// 127 as no parent, so the link stays gone after a redraw.
        /// </summary>
        void RemoveConnectionLine(Entity entChild, Entity entParent, byte nRSSI, bool bRemoveChild)
        {
            // List.Find returns the default value when nothing matches. For this value type the
            // default has a null entConnection, so an unknown pair leaves everything unchanged.
            ConnectionEntityRelationship objConnectionEntityRelationship = lstConnectionEntityRelationship.Find(
            delegate(ConnectionEntityRelationship objConnectionEntityRelationshipTemp)
            {
                return (objConnectionEntityRelationshipTemp.entChild.GetPropertyValue("SerialNumber").Equals(entChild.GetPropertyValue("SerialNumber")) &&
                objConnectionEntityRelationshipTemp.entParent.GetPropertyValue("SerialNumber").Equals(entParent.GetPropertyValue("SerialNumber")));
            });

            if (objConnectionEntityRelationship.entConnection != null)
            {
                List<Entity> lstEntitiesToBeRemoved = new List<Entity>();
                Entity entRemoveDottedLineOfChild = null;
                bool bDottedLineToBeRemoved = false;
                // Entities are matched by reference against the recorded ones. The line is
                // collected first and removed after the enumeration ends.
                foreach (Entity ent in entCurrentNetworkTopology.EntityCollection)
                {
                    if (ent == objConnectionEntityRelationship.entConnection)
                    {
                        lstEntitiesToBeRemoved.Add(ent);
                    }
                    if (ent == objConnectionEntityRelationship.entChild)
                    {
                        if (bRemoveChild == true)
                        {
                            bDottedLineToBeRemoved = true;
                            entRemoveDottedLineOfChild = ent;
                        }
                    }
                }

                foreach (Entity ent in lstEntitiesToBeRemoved)
                {
                    try
                    {
                        entCurrentNetworkTopology.EntityCollection.Remove(ent);
                    }
                    catch { }
                }

                if (bDottedLineToBeRemoved == false && bRemoveChild == false)
                {
                    // The child's row is found by its slot number in column 0. Columns 4, 7 and 10
                    // are compared with the parent's SerialNumber to choose which parent slot (5,
                    // 8 or 11) to set to 127. Example: a match in column 7 sets column 8. Only the
                    // first matching row is changed.
                    foreach (DataRow dtRow in dtNetworkTopology.Rows)
                    {
                        if (dtRow[0].ToString().Equals(
                        objConnectionEntityRelationship.entChild.GetPropertyValue("SlotNumber")))
                        {
                            if (dtRow[4].ToString().Equals(entParent.GetPropertyValue("SerialNumber")))
                            {
                                dtRow[5] = 127;
                            }
                            else if (dtRow[7].ToString().Equals(entParent.GetPropertyValue("SerialNumber")))
                            {
                                dtRow[8] = 127;
                            }
                            else if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA &&
                                dtRow[10].ToString().Equals(entParent.GetPropertyValue("SerialNumber")))
                            {
                                dtRow[11] = 127;
                            }
                            break;
                        }
                    }
                }
                // The record found above is removed. Because it is a copy of a value-type element,
                // List.Remove locates it by value equality.
                lstConnectionEntityRelationship.Remove(objConnectionEntityRelationship);
            }
        }

        #endregion

        #region GET CONNECTION LINE COLOR STRING

        /// <summary>
        /// Maps an RSSI value to a line colour name. The dotted-line value is checked first and
        /// always gives Gray. Otherwise, below 70 is Green, 70 to 88 is Orange, and 89 or more is
        /// Red. Example: 69 gives Green, 70 gives Orange, 89 gives Red.
        /// </summary>
        string GetConnectionLineColorString(int nRSSI)
        {
            if (nRSSI == nRSSIForDottedLines)
            {
                return "Gray";
            }
            else if (nRSSI < 70)
            {
                return "Green";
            }
            else if (nRSSI < 89)
            {
                return "Orange";
            }
            else
            {
                return "Red";
            }
        }

        #endregion

        #region GENERATE THE NETWORK TOPOLOGY RESPONSE PAYLOAD INDICES

        /// <summary>
        /// Assigns consecutive payload byte positions from 0, in field order. Without Class A: slot
        /// 0, serial 1–4, SLC 5, device type 6, parent 1 slot/RSSI 7/8, parent 2 slot/RSSI 9/10,
        /// battery 11, not-joined serials 12–27, types 28–31 and RSSIs 32–35, for a 36-byte
        /// payload. Class A puts parent 3 at 11/12 and shifts the rest by two, ending at 37 (38
        /// bytes). This must run before any payload is decoded.
        /// </summary>
        void GenerateNetworkTopologyResponsePayloadIndices(MeshNetworkType enumMeshNetworkType)
        {
            int nCTR = -1;
            NetworkTopologyResponsePayloadIndices.SLOT_NUMBER = ++nCTR;
            NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE0 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE1 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE2 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE3 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.SLC_ADDRESS = ++nCTR;
            NetworkTopologyResponsePayloadIndices.DEVICE_TYPE = ++nCTR;
            NetworkTopologyResponsePayloadIndices.PARENT1_SLOT = ++nCTR;
            NetworkTopologyResponsePayloadIndices.PARENT1_RSSI = ++nCTR;
            NetworkTopologyResponsePayloadIndices.PARENT2_SLOT = ++nCTR;
            NetworkTopologyResponsePayloadIndices.PARENT2_RSSI = ++nCTR;

            // The PARENT3 indices are assigned here only for Class A. Code that reads them guards
            // the read with the global mesh-type check.
            if (enumMeshNetworkType == MeshNetworkType.CLASSA)
            {
                NetworkTopologyResponsePayloadIndices.PARENT3_SLOT = ++nCTR;
                NetworkTopologyResponsePayloadIndices.PARENT3_RSSI = ++nCTR;
            }

            NetworkTopologyResponsePayloadIndices.DEVICE_BATTERY_STATUS = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD1_SERIAL_BYTE0 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD1_SERIAL_BYTE1 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD1_SERIAL_BYTE2 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD1_SERIAL_BYTE3 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD2_SERIAL_BYTE0 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD2_SERIAL_BYTE1 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD2_SERIAL_BYTE2 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD2_SERIAL_BYTE3 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD3_SERIAL_BYTE0 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD3_SERIAL_BYTE1 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD3_SERIAL_BYTE2 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD3_SERIAL_BYTE3 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD4_SERIAL_BYTE0 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD4_SERIAL_BYTE1 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD4_SERIAL_BYTE2 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD4_SERIAL_BYTE3 = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD1_DEVICE_TYPE = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD2_DEVICE_TYPE = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD3_DEVICE_TYPE = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD4_DEVICE_TYPE = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD1_RSSI = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD2_RSSI = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD3_RSSI = ++nCTR;
            NetworkTopologyResponsePayloadIndices.NJD4_RSSI = ++nCTR;
        }

        #endregion

        #region ADD NETWORK TOPOLOGY RESULT

        /// <summary>
        /// Decodes one topology response payload into a new table row and returns true. A null
        /// payload returns false. Any exception, such as an index beyond a short payload, shows the
        /// wrong-data popup and returns false. The indices must have been generated for the same
        /// mesh type as DiagnosticsGlobal.enumMeshNetworkType, because that global decides whether
        /// parent 3 is read.
        /// </summary>
        bool AddNetworkTopologyResult(byte[] bytearrPayload)
        {
            try
            {
                if (bytearrPayload != null)
                {
                    // The cells below are all written to the last row, which is the row just
                    // added.
                    dtNetworkTopology.Rows.Add();

                    //populate all the available data
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] =
                        bytearrPayload[NetworkTopologyResponsePayloadIndices.SLOT_NUMBER];
                    // The four serial bytes are combined by ConvertBytesArrayToInt and formatted
                    // for display into column 1. Column 2 gets the SLC address prefixed with
                    // strSLCPrepend, and column 3 gets the raw device type.
                    byte[] SerialByte = new byte[4];
                    SerialByte[0] = bytearrPayload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE0];
                    SerialByte[1] = bytearrPayload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE1];
                    SerialByte[2] = bytearrPayload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE2];
                    SerialByte[3] = bytearrPayload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE3];
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] =
                        FormatDisplaySerialNumber(CommonMethods.ConvertBytesArrayToInt(SerialByte).ToString());
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][2] =
                        DiagnosticsGlobal.strSLCPrepend + bytearrPayload[NetworkTopologyResponsePayloadIndices.SLC_ADDRESS];
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3] =
                        bytearrPayload[NetworkTopologyResponsePayloadIndices.DEVICE_TYPE];


                    // Parent slots and RSSIs go into columns 5/6, 8/9 and 11/12, the same cells
                    // that ReDrawConnectionLinesForAllEntities and RemoveConnectionLine read.
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][5] =
                        bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT1_SLOT];
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][6] =
                        bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT1_RSSI];


                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][8] =
                        bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT2_SLOT];
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][9] =
                        bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT2_RSSI];

                    if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                    {
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][11] =
                            bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT3_SLOT];
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][12] =
                            bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT3_RSSI];
                    }

                    //now for the tricky part of re-populating the children for parents that were
                    //already listed in the table at the time where the parents were the children
                    //in earlier rows.
                    //this problem is due to the fact that there is no guarantee that the parents
                    //of a device that was a child earlier, are already listed when that child was 
                    //listed earlier.
                    UpdateChildren(bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT1_SLOT],
                        bytearrPayload[NetworkTopologyResponsePayloadIndices.SLOT_NUMBER], bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT1_RSSI],
                        true);
                    UpdateChildren(bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT2_SLOT],
                        bytearrPayload[NetworkTopologyResponsePayloadIndices.SLOT_NUMBER], bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT2_RSSI],
                        true);
                    if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                    {
                        UpdateChildren(bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT3_SLOT],
                            bytearrPayload[NetworkTopologyResponsePayloadIndices.SLOT_NUMBER], bytearrPayload[NetworkTopologyResponsePayloadIndices.PARENT3_RSSI],
                            true);
                    }


                    //since there could be RSSI received from the packet
                    //while the line goes as child into parent's pool
                    //but the dataarray was not populated due to the child
                    //previously populating the parent1 or 2 or 3 slot only.
                    //due to this scenario, the pool will be used to re-populate
                    //the datatable where ever the line was a child.
                    UpdateChildrenUsingPoolData();

                    // Column 25 gets the battery text, column 26 the count of not-joined devices,
                    // and column 27 their packed serial/type/RSSI text. The count is 0 to 4, so
                    // byte.Parse of its text always fits.
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][25] =
                        GetBatteryLifeString(bytearrPayload[NetworkTopologyResponsePayloadIndices.DEVICE_BATTERY_STATUS]);
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][26] =
                        byte.Parse(GetNumberOfNotJoinedDevices(bytearrPayload).ToString());
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][27] =
                        GetNotJoinedDevicesCommaSeparatedInfo(bytearrPayload);

                    return true;
                }
            }
            catch (Exception)
            {
                DisplayMessageToUser(PopupMessages.NETWORK_TOPLGY_WRONG_DATA, DisplayMessageType.ERROR);
            }
            return false;
        }

        /// <summary>
        /// Counts the not-joined device entries that come before the first one whose RSSI byte is
        /// 127; entries after that are ignored. Example: RSSIs 40, 55, 127, 60 give 2, and no 127
        /// at all gives 4.
        /// </summary>
        int GetNumberOfNotJoinedDevices(byte[] bytearr)
        {
            if (bytearr[NetworkTopologyResponsePayloadIndices.NJD1_RSSI] == 127)
            {
                return 0;
            }
            else if (bytearr[NetworkTopologyResponsePayloadIndices.NJD2_RSSI] == 127)
            {
                return 1;
            }
            else if (bytearr[NetworkTopologyResponsePayloadIndices.NJD3_RSSI] == 127)
            {
                return 2;
            }
            else if (bytearr[NetworkTopologyResponsePayloadIndices.NJD4_RSSI] == 127)
            {
                return 3;
            }
            else
            {
                return 4;
            }
        }

        /// <summary>
        /// Maps a zero-based not-joined entry number (0 to 3) to the payload index of its first
        /// serial byte. Any other number gives -1.
        /// </summary>
        int GetSerialNumberStartIndexOfNotJoinedDevice(int nNotJoinedDeviceIndex)
        {
            if (nNotJoinedDeviceIndex == 0)
            {
                return NetworkTopologyResponsePayloadIndices.NJD1_SERIAL_BYTE0;
            }
            else if (nNotJoinedDeviceIndex == 1)
            {
                return NetworkTopologyResponsePayloadIndices.NJD2_SERIAL_BYTE0;
            }
            else if (nNotJoinedDeviceIndex == 2)
            {
                return NetworkTopologyResponsePayloadIndices.NJD3_SERIAL_BYTE0;
            }
            else if (nNotJoinedDeviceIndex == 3)
            {
                return NetworkTopologyResponsePayloadIndices.NJD4_SERIAL_BYTE0;
            }
            else
                return -1;
        }

        /// <summary>
        /// Maps a zero-based not-joined entry number (0 to 3) to the payload index of its RSSI
        /// byte. Any other number gives -1.
        /// </summary>
        int GetRSSIIndexOfNotJoinedDevice(int nNotJoinedDeviceIndex)
        {
            if (nNotJoinedDeviceIndex == 0)
            {
                return NetworkTopologyResponsePayloadIndices.NJD1_RSSI;
            }
            else if (nNotJoinedDeviceIndex == 1)
            {
                return NetworkTopologyResponsePayloadIndices.NJD2_RSSI;
            }
            else if (nNotJoinedDeviceIndex == 2)
            {
                return NetworkTopologyResponsePayloadIndices.NJD3_RSSI;
            }
            else if (nNotJoinedDeviceIndex == 3)
            {
                return NetworkTopologyResponsePayloadIndices.NJD4_RSSI;
            }
            else
                return -1;
        }

        /// <summary>
        /// Maps a zero-based not-joined entry number (0 to 3) to the payload index of its
        /// device-type byte. Any other number gives -1.
        /// </summary>
        int GetDeviceTypeIIndexOfNotJoinedDevice(int nNotJoinedDeviceIndex)
        {
            if (nNotJoinedDeviceIndex == 0)
            {
                return NetworkTopologyResponsePayloadIndices.NJD1_DEVICE_TYPE;
            }
            else if (nNotJoinedDeviceIndex == 1)
            {
                return NetworkTopologyResponsePayloadIndices.NJD2_DEVICE_TYPE;
            }
            else if (nNotJoinedDeviceIndex == 2)
            {
                return NetworkTopologyResponsePayloadIndices.NJD3_DEVICE_TYPE;
            }
            else if (nNotJoinedDeviceIndex == 3)
            {
                return NetworkTopologyResponsePayloadIndices.NJD4_DEVICE_TYPE;
            }
            else
                return -1;
        }

        /// <summary>
        /// Builds "serial,type,rssi," for each counted not-joined device, including a trailing
        /// comma. Example: two devices give "S1,T1,R1,S2,T2,R2,".
        /// </summary>
        string GetNotJoinedDevicesCommaSeparatedInfo(byte[] bytearr)
        {
            string strNotJoinedDevicesCommaSeparatedInfo = string.Empty;
            try
            {
                // Only a payload whose length is exactly NJD4_RSSI + 1 is read: 36 bytes, or 38 on
                // Class A. Any other length leaves the result empty.
                if (bytearr != null && bytearr.Length == (NetworkTopologyResponsePayloadIndices.NJD4_RSSI + 1))
                {
                    // The count from GetNumberOfNotJoinedDevices is at most 4, so each index
                    // lookup below stays within entries 0 to 3 and never returns -1.
                    int nNotJoinedDevicesCount = GetNumberOfNotJoinedDevices(bytearr);
                    for (int i = 0; i < nNotJoinedDevicesCount; i++)
                    {
                        int nPossibleStartOfDevice = GetSerialNumberStartIndexOfNotJoinedDevice(i);
                        byte[] serialByte = new byte[4];
                        // The four serial bytes are copied from consecutive positions, starting at
                        // the entry's first serial byte.
                        for (int j = 0; j < 4; j++)
                        {
                            serialByte[j] = bytearr[j + nPossibleStartOfDevice];
                        }
                        string strPossibleSerialNumberOfDevice = FormatDisplaySerialNumber(CommonMethods.ConvertBytesArrayToInt(serialByte).ToString());

                        int nPossibleDeviceType = bytearr[GetDeviceTypeIIndexOfNotJoinedDevice(i)];
                        int nPossibleDeviceRSSI = bytearr[GetRSSIIndexOfNotJoinedDevice(i)];

                        strNotJoinedDevicesCommaSeparatedInfo += strPossibleSerialNumberOfDevice + "," +
                            nPossibleDeviceType + "," + nPossibleDeviceRSSI + ",";
                    }
                }
            }
            catch
            {
                // Any exception discards the partly built text, so the caller gets either the full
                // list or an empty string.
                strNotJoinedDevicesCommaSeparatedInfo = string.Empty;
            }
            return strNotJoinedDevicesCommaSeparatedInfo;
        }

        /// <summary>
        /// Returns the formatted serial number in column 1 of the first row whose slot cell in
        /// column 0 has the given text. It returns an empty string when there is no table or no row
        /// matches.
        /// </summary>
        string GetSerialNumberBySlotNumber(string strSlotNumber)
        {
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
            {
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    if (dtNetworkTopology.Rows[i][0] != null &&
                        dtNetworkTopology.Rows[i][0].ToString().Equals(strSlotNumber))
                    {
                        return dtNetworkTopology.Rows[i][1].ToString();
                    }
                }
            }
            return string.Empty;
        }
        #endregion
        #endregion
    }
}
