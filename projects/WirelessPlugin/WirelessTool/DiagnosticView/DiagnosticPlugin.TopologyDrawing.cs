/*
 * Builds the planning-editor picture of a wireless mesh from the rows of dtNetworkTopology: each
 * row becomes an entity, found by serial number or newly created, that gets its name, addresses,
 * type, image, position, decoration and tooltip. DrawEntitiesForNetworkTopologyCommand moves
 * itself onto the docking manager's UI thread, prepares the shared table and decorator lists,
 * walks the rows, and then saves, redraws lines, rebuilds groups and updates the scan form. It
 * shares instance state with the rest of the partial class: the topology table, the current
 * topology entity, the two entity lists, the selected gateway node and several flags.
 * RemoveInvalidNetworkTopologyRows and ConvertToEightBitsString support that walk.
 * AddOrphanToEntityCollection adds an orphan entity to the same lists and decorations outside the
 * main loop.
 */
using System;
using System.Collections.Generic;
using ToolFramework;
using System.Resources;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
//using UI = Honeywell.WirelessTool.DiagnosticView.UI;
//using ALTASLib;
using wf = System.Windows.Forms;
using Common = Honeywell.WirelessTool.DiagnosticView.Common;
using System.Linq;
using Honeywell.WirelessTool.WirelessInterfaces;
//using Honeywell.WirelessTool.DiagnosticView.PropertiesForm;
using Honeywell.WirelessTool.WirelessComm;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using brushes = System.Windows.Media.Brushes;
using Point = System.Windows.Point;
using SD = System.Drawing;
using SW = System.Windows;
using ToolTips = Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin
    {
        /// <summary>
        /// Any exception not caught by an inner block reaches the empty outer catch, which silently
        /// stops work on all remaining rows; the finally block still re-enables the editor and adds
        /// the properties form. bRepositionDevicesAndRedrawLines is only passed on when
        /// marshalling; on the UI thread the body does not read it.
        /// </summary>
        public void DrawEntitiesForNetworkTopologyCommand(Boolean bRepositionDevicesAndRedrawLines)
        {
            int count;

            // When called from a worker thread, the method re-invokes itself synchronously on the
            // outer control's thread and returns. That return comes before the try, so only the
            // UI-thread call runs the finally block.
            if (m_objDockingMgr.OuterControl.InvokeRequired)
            {
                DrawEntitiesForNetworkTopologyCommand_CallBack d = new DrawEntitiesForNetworkTopologyCommand_CallBack(DrawEntitiesForNetworkTopologyCommand);
                m_objDockingMgr.OuterControl.Invoke(d, new object[] { bRepositionDevicesAndRedrawLines });
                return;
            }
            
            try
            {
            // The four decorator lists are emptied before any data is gathered, so decorations
            // from an earlier draw are not mixed with this one.
            deviceSlcSlotDecoratorDetails.Clear();
             deviceLabelDecoratorDetails.Clear();
                lstTextDecoratorSets.Clear();
                lstTextDecorator_ConnectionLines.Clear();
                // These preparation calls run before FillSlotWithXAndYCoordinates and the row
                // loop, which read the shared topology table they fill in or adjust.
                GetDeviceLabelsMapping();
                GetPrecommissionedDevicesData();
                AddUnheardOrphanDevicesToDatatable();
                ModifyForMeshFormationData();

                FillSlotWithXAndYCoordinates();

                // The editor stays disabled for the whole rebuild; the matching ENABLE call is in
                // the finally block, so it runs even when a row throws.
                EnableDisablePlanningEditor(EnableOrDisablePlanningEditor.DISABLE);

                // This flag stays false until after SaveEntities and DisplayNetworkStatusMessage
                // near the end of the method.
                bRetrievingNetworkToplogyCompleted = false;

                //initialize list of BRISARIA entities (which are connected to OPM)
                lstBRISARIAEntities = new List<Entity>();
                //// initialize network topology entities
                lstNetworkTopologyEntities = new List<Entity>();

                // Entities from an earlier draw are cleared before new ones are created or reused
                // below.
                ClearAllEntitiesOnPlanningEditor(false, true);

                // prjID and parentID are read once here. CreateEntity uses them for every new
                // device entity and for every group entity built in the grouping section.
                prjID = entCurrentNetworkTopology.GetPropertyValue("ProjectId");
                parentID = entCurrentNetworkTopology.GetPropertyValue("Id");

                // Orphan devices are placed before the row loop, which is why bGatewayAdded starts
                // false and is first set inside the loop.
                this.AddOrphanDevicesToDatabaseAndPlanningEditor();
                Entity pEnt = null;
                // this is used to ensure that gateway is placed after orphan devices
                Boolean bGatewayAdded = false;

                #region gateway reboot flag reset
                try
                {
                    bShowGatewayRebootMessage = true;
                }
                catch { }
                #endregion
                #region ADJUSTING SLC_ID
                // SLC addresses and fields are corrected in the table before the loop, which reads
                // column 2 as the SLC address.
                AdjustSLCAddresses();
                #endregion
                #region CORRECTING FIELDS
                CorrectSLCFields();
                #endregion
                #region Setting visibility of toolbars and others
                try
                {
                    // Toolbars are hidden on the CREATE_MESH_NETWORK screen and shown on every
                    // other screen; a failure here is ignored.
                    SetVisibilityOfToolbarsAndOthers(WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK ? false : true);
                }
                catch { }
                #endregion

                // retry becomes true when any row's device type is still unknown after lookup.
                // After the loop it decides whether the editor is cleared and a gateway-busy error
                // is shown.
                Boolean retry = false;


                //Loop through network topology table to create entities
                RemoveInvalidNetworkTopologyRows();

                // RemoveInvalidNetworkTopologyRows runs before this null check and handles a null
                // table itself through its own catch.
                if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
                {
                    SetnMaximumLengthOfARow();

                    for (count = 0; count < dtNetworkTopology.Rows.Count; count++)
                    {
                        // Rows whose column 0 (unique ID and slot number) is empty are skipped
                        // entirely and produce no entity.
                        if (dtNetworkTopology.Rows[count][0] != null && dtNetworkTopology.Rows[count][0].ToString() != string.Empty)
                        {
                            //SLCAddress can be null, just in case of a nongateway
                            if (dtNetworkTopology.Rows[count][2] == null)
                            {
                                // A null SLC address is stored as "0", which the Name rule below
                                // treats as having no SLC address.
                                dtNetworkTopology.Rows[count][2] = "0";
                            }

                            // An existing child of the current topology is reused when its
                            // SerialNumber matches column 1 exactly, using string equality.
                            pEnt = this.entCurrentNetworkTopology.EntityCollection.ToList().Find(item => item.GetPropertyValue("SerialNumber") == dtNetworkTopology.Rows[count][1].ToString());
                            Boolean bNewEntityCreated = true;
                            // bNewEntityCreated stays true when an existing entity was found and
                            // becomes false when CreateEntity makes a new one. Later steps that
                            // place a device or attach it to a parent run only when the value is
                            // false.
                            if (pEnt == null)
                            {
                                // New device entities are created with entity type code 10 under
                                // the current project and topology.
                                pEnt = m_objIProjectMgr.CreateEntity(prjID, parentID, 10, true);
                                bNewEntityCreated = false;
                                pEnt.SetPropertyValue("SerialNumber", dtNetworkTopology.Rows[count][1].ToString());
                            }
                            // Column 0 is written to both UniqueID and SlotNumber.
                            pEnt.SetPropertyValue("UniqueID", dtNetworkTopology.Rows[count][0].ToString());
                            if (dtNetworkTopology.Rows[count][0] != null && !(dtNetworkTopology.Rows[count][0].ToString().Equals(string.Empty)))
                            {
                                pEnt.SetPropertyValue("SlotNumber", dtNetworkTopology.Rows[count][0].ToString());
                            }
                            // When SelectedMeshID is set, it overrides the entity's stored MeshID
                            // and is the mesh used for the overlap checks below. Otherwise the
                            // entity's own MeshID is used.
                            if (!(string.IsNullOrWhiteSpace(SelectedMeshID)))
                            {
                                pEnt.SetPropertyValue("MeshID", SelectedMeshID);
                            }
                            string strSelectedMeshID = pEnt.GetPropertyValue("MeshID");
                            if (!(string.IsNullOrWhiteSpace(SelectedMeshID)))
                            {
                                strSelectedMeshID = SelectedMeshID;
                            }
                            // A missing device type is marked 0xFF so the serial-number lookup
                            // below can try to fill it in.
                            if (dtNetworkTopology.Rows[count][3] == null || dtNetworkTopology.Rows[count][3].ToString().Equals(string.Empty))
                            {
                                // to assign mannualy in meshformation window try to assign possible value. this code to replace null or empty value for device type
                                dtNetworkTopology.Rows[count][3] = (byte)0xFF;
                            }

                            // The (byte) cast unboxes column 3, so the cell must hold a boxed
                            // byte. Any other type throws InvalidCastException, which ends the
                            // whole draw through the outer catch.
                            if ((byte)dtNetworkTopology.Rows[count][3] == (byte)0xFF)
                            {
                                GetDeviceTypeFromSerialNumber(ref dtNetworkTopology, count);
                            }
                            // this is to avoid the contoller as 0x00 or 0xff or invalid string
                            if (dtNetworkTopology.Rows[count][3].ToString().Equals("0") || (byte)dtNetworkTopology.Rows[count][3] == (byte)0xFF)
                            {
                                retry = true;
                                continue;
                            }

                            // The name is the SLC address unless that is empty or "0", in which
                            // case the serial number is used. For example, SLC "12" with serial
                            // "A1" gives the name "12", while SLC "0" gives "A1".
                            pEnt.SetPropertyValue("Name", dtNetworkTopology.Rows[count][2] == null || dtNetworkTopology.Rows[count][2].ToString().Equals(string.Empty)
                                || dtNetworkTopology.Rows[count][2].ToString().Equals("0") ? dtNetworkTopology.Rows[count][1].ToString() : dtNetworkTopology.Rows[count][2].ToString());
                            pEnt.SetPropertyValue("SLCAddress", dtNetworkTopology.Rows[count][2].ToString());
                            pEnt.SetPropertyValue("IsOnVisibleRegion", "true");
                            pEnt.SetPropertyValue("BodyTextColor", "Blue");

                            // Column 36 holds the trouble byte. It is stored as text here and is
                            // also passed, as a byte, to the weak-link and Class A trouble check
                            // for the image decoration.
                            if (dtNetworkTopology.Rows[count][36] != null)
                            {
                                pEnt.SetPropertyValue("TROUBLE_STATUS", dtNetworkTopology.Rows[count][36].ToString());
                            }
                            else
                            {
                                pEnt.SetPropertyValue("TROUBLE_STATUS", string.Empty);
                            }

                            // NetworkID is set only when columns 28 and 38 through 42 are all
                            // non-null. It merges the maximum hop count, the battery column, the
                            // common network ID and those five columns.
                            if ((dtNetworkTopology.Rows[count][28] != null) && (dtNetworkTopology.Rows[count][38] != null) && (dtNetworkTopology.Rows[count][39] != null) && (dtNetworkTopology.Rows[count][39] != null) && (dtNetworkTopology.Rows[count][40] != null) && (dtNetworkTopology.Rows[count][41] != null) && (dtNetworkTopology.Rows[count][42] != null))
                            {
                                pEnt.SetPropertyValue("NetworkID", MergeProperties(GetMaxHopCount()
                                    , dtNetworkTopology.Rows[count][28].ToString()
                                    , objCommonProperties.strNetworkID
                                    , dtNetworkTopology.Rows[count][38].ToString()
                                    , dtNetworkTopology.Rows[count][39].ToString()
                                    , dtNetworkTopology.Rows[count][40].ToString()
                                    , dtNetworkTopology.Rows[count][41].ToString()
                                    , dtNetworkTopology.Rows[count][42].ToString()));
                            }
                            if (dtNetworkTopology.Rows[count][3] != null)
                            {
                                // Column 3 is turned back into an integer through its string form
                                // to get the device type name. For example, a byte 1 becomes "1"
                                // and then 1.
                                pEnt.SetPropertyValue("DeviceType", Common.CommonMethods.GetNodeTypeString(Int32.Parse(dtNetworkTopology.Rows[count][3].ToString())));
                            }
                            //Parent (should be after SLCAddress updation)
                            if (bNewEntityCreated == false)
                            {
                                // Only newly created entities are attached to the topology parent.
                                // This must come after SLCAddress is set.
                                AddToParent_BasedOnScreenName(pEnt, entCurrentNetworkTopology);
                            }
                            DeviceExistence deviceExistence = GetDeviceExistence(count);
                            deviceExistence = DeviceExistence.CIRCLES_AND_SQUARES_FOR_MESH_CONFIGURATION_PAGE;
                            if (deviceExistence == DeviceExistence.CIRCLES_AND_SQUARES_FOR_MESH_CONFIGURATION_PAGE)
                            {
                                if (
                                               (dtNetworkTopology.Rows[count][3] != null)
                                               && (!(dtNetworkTopology.Rows[count][3].ToString().Equals(string.Empty)))
                                               && (((byte)dtNetworkTopology.Rows[count][3]) == 0xFF)
                                           )
                                {
                                    GetImagePathForCirclesAndSquaresAndSetEntityAndDecorateCircleAndSquare(0xFF
                                                       , (dtNetworkTopology.Rows[count][36] != null && !(dtNetworkTopology.Rows[count][36].ToString().Equals(string.Empty)) && (IsThereAnyWeakLinkOrClassATrouble_BasedOnTroubleByte((byte)dtNetworkTopology.Rows[count][36], true, true))),
                                        pEnt);
                                }
                                else
                                {
                                    GetImagePathForCirclesAndSquaresAndSetEntityAndDecorateCircleAndSquare((byte)dtNetworkTopology.Rows[count][3]
                                        , (dtNetworkTopology.Rows[count][36] != null && !(dtNetworkTopology.Rows[count][36].ToString().Equals(string.Empty)) && (IsThereAnyWeakLinkOrClassATrouble_BasedOnTroubleByte((byte)dtNetworkTopology.Rows[count][36], true, true))),
                                        pEnt);
                                }
                            }
                            else if (deviceExistence == DeviceExistence.NORMAL)
                            {
                                if (
                                    (dtNetworkTopology.Rows[count][3] != null)
                                    && (!(dtNetworkTopology.Rows[count][3].ToString().Equals(string.Empty)))
                                    && (((byte)dtNetworkTopology.Rows[count][3]) == 0xFF)
                                )
                                {
                                    pEnt.SetPropertyValue("EntityImage", GetImagePath(0xFF));
                                }
                                else
                                {
                                    pEnt.SetPropertyValue("EntityImage", GetImagePath((byte)dtNetworkTopology.Rows[count][3]));
                                }

                            }
                            else if (deviceExistence == DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED)
                            {
                                pEnt.SetPropertyValue("EntityImage", GetImagePath((byte)dtNetworkTopology.Rows[count][3]));
                                // Each device in this case gets the next slot from 200 upward.
                                // With two already found, this device gets slot 202 and the
                                // counter becomes 3.
                                int iSlotNumberForOrphanDevice = 200 + nOrphanDevicesAlreadyFound;
                                nOrphanDevicesAlreadyFound += 1;
                                pEnt.SetPropertyValue("SlotNumber", iSlotNumberForOrphanDevice.ToString());
                            }
                            else if (deviceExistence == DeviceExistence.NOT_PRECOMMISSIONED_BUT_RETRIEVED)
                            {
                                pEnt.SetPropertyValue("EntityImage", GetImagePathForNotPrecommissionedButRetrievedDevices((byte)dtNetworkTopology.Rows[count][3]));
                                // The device is added to mesh formation under the common network
                                // ID, keyed as "serial:type", for example "A1:5".
                                AddNewDeviceToMeshFormation(objCommonProperties.strNetworkID, dtNetworkTopology.Rows[count][1].ToString() + ":" + dtNetworkTopology.Rows[count][3].ToString());
                            }

                            //Added to avoid gateway overlapping with orphan devices
                            if ((dtNetworkTopology.Rows[count][3] == null) || (dtNetworkTopology.Rows[count][3].ToString().Equals(string.Empty)))
                            {
                                if (bNewEntityCreated == false)
                                {
                                    // Double.Parse throws on coordinates that are not numeric;
                                    // that exception ends the whole draw through the outer catch.
                                    string strPositionAfterCheckOverlappingDeviceAndCorrectIt = WirelessPlugin.Diagnostics.PAL.PlacementHelper.GetNonOverlappingPosition(pEnt, strSelectedMeshID, Double.Parse(GetXCoordinateByEntity(pEnt)), Double.Parse(GetYCoordinateByEntity(pEnt)));
                                    WirelessPlugin.WirelessPlugin.objScanForm.SetProperty_ToAvoidCrossThreading(pEnt, "Coordinates", strPositionAfterCheckOverlappingDeviceAndCorrectIt);
                                }
                                bGatewayAdded = true;
                            }
                            else
                            {
                                // The first row of type 1 or 70, when no gateway has been marked
                                // yet, keeps its current coordinates instead of being moved to
                                // avoid overlap. Its continue also skips the image, decoration,
                                // tooltip, event subscription and both list adds below for that
                                // row.
                                if ((byte)dtNetworkTopology.Rows[count][3] == 1 || (byte)dtNetworkTopology.Rows[count][3] == 70)
                                {
                                    if (bGatewayAdded == false)
                                    {
                                        if (bNewEntityCreated == false)
                                        {
                                            WirelessPlugin.WirelessPlugin.objScanForm.SetProperty_ToAvoidCrossThreading(pEnt, "Coordinates", GetXCoordinateByEntity(pEnt) + "," + GetYCoordinateByEntity(pEnt));

                                        }
                                        bGatewayAdded = true;
                                        continue;
                                    }
                                }
                                // Every other newly created device, including later rows of type 1
                                // or 70, is moved to a position that does not overlap others in
                                // the same mesh.
                                if (bNewEntityCreated == false)
                                {
                                    string strPositionAfterCheckOverlappingDeviceAndCorrectIt = WirelessPlugin.Diagnostics.PAL.PlacementHelper.GetNonOverlappingPosition(pEnt, strSelectedMeshID, Double.Parse(GetXCoordinateByEntity(pEnt)), Double.Parse(GetYCoordinateByEntity(pEnt)));
                                    WirelessPlugin.WirelessPlugin.objScanForm.SetProperty_ToAvoidCrossThreading(pEnt, "Coordinates", strPositionAfterCheckOverlappingDeviceAndCorrectIt);
                                }
                            }

                            if ((byte)dtNetworkTopology.Rows[count][3] == (byte)0xFF)
                            {
                                pEnt.SetPropertyValue("EntityImage", GetImagePath(0xFF));
                                try
                                {
                                    GetImagePathForCirclesAndSquaresAndSetEntityAndDecorateCircleAndSquare(0xFF
                                        , (dtNetworkTopology.Rows[count][36] != null) && (!(dtNetworkTopology.Rows[count][36].ToString().Equals(string.Empty))) && (IsThereAnyWeakLinkOrClassATrouble_BasedOnTroubleByte((byte)dtNetworkTopology.Rows[count][36], true, true))
                                        , pEnt);
                                }
                                catch { }
                            }
                            else
                            {
                                // The second argument is true only when column 36 is non-empty and
                                // its trouble byte reports a weak link or a Class A trouble.
                                GetImagePathForCirclesAndSquaresAndSetEntityAndDecorateCircleAndSquare((byte)dtNetworkTopology.Rows[count][3],
                                    (dtNetworkTopology.Rows[count][36] != null) && (!(dtNetworkTopology.Rows[count][36].ToString().Equals(string.Empty))) && (IsThereAnyWeakLinkOrClassATrouble_BasedOnTroubleByte((byte)dtNetworkTopology.Rows[count][36], true, true))
                                    , pEnt);
                            }
                            
                            try
                            {
                                // The topology is reloaded down to its leaves after each device,
                                // so the decoration step works on a tree that includes this
                                // entity; load failures are ignored.
                                m_objIProjectMgr.LoadEntityUptoLeaf(ref entCurrentNetworkTopology);
                            }catch{}
                            DecorateEntity_BasedOnScreenName(pEnt, count);

                            #region tooltip for device
                            try
                            {
                                // The battery status comes from column 28 as text. Any failure
                                // from here to the tooltip call only drops this device's tooltip
                                // and is logged by the catch below.
                                BatteryStatus batteryValue = GetBatteryStatus(pEnt, dtNetworkTopology.Rows[count][28].ToString());
                                NodeType nodeType = (NodeType)(byte)dtNetworkTopology.Rows[count][3];

                                // Gateways, backbone routers, process controllers and MPIO devices
                                // get a text tooltip; every other type gets a battery tooltip.
                                if (nodeType == NodeType.Gateway || nodeType == NodeType.Backbone_Router || nodeType == NodeType.Process_Controller || nodeType == NodeType.MPIO)
                                {
                                    //for gateway
                                    ToolTips.DeviceTextToolTip pToolTip = null;
                                    if (nodeType == NodeType.Gateway || nodeType == NodeType.Backbone_Router)
                                    {                  
                                        // For a gateway or backbone router with an empty or "NA"
                                        // gateway version, pToolTip stays null and null is what
                                        // gets set as the tooltip.
                                        if(!(string.IsNullOrEmpty(SelectedGatewayNode.strSoftwareVersion))  && (SelectedGatewayNode.strSoftwareVersion != "NA"))
                                        {
                                            Version version = new Version(SelectedGatewayNode.strSoftwareVersion);
                                            // Version comparison is numeric per part: "2.5" is
                                            // below "3.0" and "3.0.1" is not. A one-part string
                                            // such as "3" makes the Version constructor throw.
                                            if (version.CompareTo(new Version("3.0")) >= 0)
                                            {
                                                // From version 3.0, the selected gateway node itself
                                                // is passed into the tooltip data; below that, null
                                                // is passed in its place.
                                                pToolTip = new ToolTips.DeviceTextToolTip(
                                                    new ToolTips.DeviceTextTooltipData("", "", dtNetworkTopology.Rows[count][1].ToString(), dtNetworkTopology.Rows[count][2].ToString(), "",
                                                    nodeType
                                                    , (nodeType == NodeType.Gateway || nodeType == NodeType.Backbone_Router) ? SelectedGatewayNode.strSoftwareVersion : string.Empty,
                                                    string.Empty, SelectedGatewayNode, ""),
                                                    true
                                                );
                                            }
                                            else
                                            {
                                                pToolTip = new ToolTips.DeviceTextToolTip(
                                                    new ToolTips.DeviceTextTooltipData("", "", dtNetworkTopology.Rows[count][1].ToString(), dtNetworkTopology.Rows[count][2].ToString(), "",
                                                    nodeType
                                                    , (nodeType == NodeType.Gateway || nodeType == NodeType.Backbone_Router) ? SelectedGatewayNode.strSoftwareVersion : string.Empty,
                                                    string.Empty, null, ""),
                                                    true
                                                );
                                            }
                                        }
                                    }

                                    // This parses the gateway version with no null check; "NA"
                                    // counts as 1.0, as for other devices. Any other invalid
                                    // version throws and drops only this device's tooltip,
                                    // through the catch below.
                                    if (nodeType == NodeType.Process_Controller || nodeType == NodeType.MPIO)
                                    {
                                        Version version = new Version(SelectedGatewayNode.strSoftwareVersion != "NA" ? SelectedGatewayNode.strSoftwareVersion : "1.0");
                                        if (version.CompareTo(new Version("3.0")) >= 0)
                                        {
                                            // Columns 44 and 45 supply the mesh ID and network ID
                                            // shown for these devices when the gateway is at
                                            // version 3.0 or later. Convert.ToString turns a null
                                            // cell into an empty string.
                                            String strmeshId = System.Convert.ToString(dtNetworkTopology.Rows[count][44]);
                                            String strnwkId = System.Convert.ToString(dtNetworkTopology.Rows[count][45]);

                                            pToolTip = new ToolTips.DeviceTextToolTip(
                                                new ToolTips.DeviceTextTooltipData("", "", dtNetworkTopology.Rows[count][1].ToString(), dtNetworkTopology.Rows[count][2].ToString(), "",
                                                nodeType, strmeshId, "", null, strnwkId),
                                                true
                                            );
                                        }
                                        else
                                        {
                                            pToolTip = new ToolTips.DeviceTextToolTip(
                                                new ToolTips.DeviceTextTooltipData("", "", dtNetworkTopology.Rows[count][1].ToString(), dtNetworkTopology.Rows[count][2].ToString(), "",
                                                nodeType
                                                , (nodeType == NodeType.Gateway || nodeType == NodeType.Backbone_Router) ? SelectedGatewayNode.strSoftwareVersion : string.Empty,
                                                string.Empty, null, ""),
                                                true
                                            );
                                        }
                                    }

                                    // A HANDLED log entry is written for every device that gets a
                                    // text tooltip, recording its SLC and serial number; the
                                    // exception object only labels the entry.
                                    WirelessPlugin.WirelessPlugin.Log("Diagnostic_Presentation.cs", "DrawEntitiesForNetworkTopologyCommand", new Exception("DrawEntitiesForNetworkTopologyCommand - DeviceTextToolTip"), enmExceptionType.HANDLED,
                                        "SLC: " + dtNetworkTopology.Rows[count][2].ToString() + ", Serial: " + dtNetworkTopology.Rows[count][1].ToString() + ", Battery Status: NOT APPLICABLE, Battery slot status: NOT APPLICABLE");

                                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetToolTip(pEnt, pToolTip);
                                }
                                else
                                {
                                    // The battery byte comes from column 28 when it has text,
                                    // otherwise from batteryStatusDetails by serial number,
                                    // otherwise it stays 0. A parse failure is logged and also
                                    // gives 0.
                                    int batteryByte = 0;
                                    try
                                    {
                                        if (!string.IsNullOrWhiteSpace(dtNetworkTopology.Rows[count][28].ToString()))
                                        {
                                            batteryByte = int.Parse(dtNetworkTopology.Rows[count][28].ToString());
                                        }
                                        else if (batteryStatusDetails.ContainsKey(pEnt.GetPropertyValue("SerialNumber")))
                                        {
                                            batteryByte = int.Parse(batteryStatusDetails[pEnt.GetPropertyValue("SerialNumber")]);
                                        }
                                    }
                                    catch (Exception iex)
                                    {
                                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Presentation.cs", "DrawEntitiesForNetworkTopologyCommand", iex, enmExceptionType.HANDLED, "Exception while updating tooltip for device in topology. (battery byte convertion failed) Trace:" + iex.StackTrace);
                                        batteryByte = 0;
                                    }
                                    // The byte is written in binary and padded to eight
                                    // characters, so index 0 is the 128 bit and index 3 is the 16
                                    // bit. For example, 176 gives "10110000", so fourthBit,
                                    // secondBit and firstBit are true and thirdBit is false.
                                    // Values above 255 give longer strings, and the indexes then
                                    // point at different bits.
                                    string convertedBinaryOfBatteryByte = ConvertToEightBitsString(Convert.ToString(batteryByte, 2));
                                    Boolean firstBit = convertedBinaryOfBatteryByte[3].Equals('1') ? true : false;
                                    Boolean secondBit = convertedBinaryOfBatteryByte[2].Equals('1') ? true : false;
                                    Boolean thirdBit = convertedBinaryOfBatteryByte[1].Equals('1') ? true : false;
                                    Boolean fourthBit = convertedBinaryOfBatteryByte[0].Equals('1') ? true : false;
                                    // The version shown defaults to "1.0". With a valid gateway
                                    // version of 3.0 or later it comes from column 44 of the row;
                                    // with an older one it is the gateway's own version.
                                    String strSoftwareVersion = "1.0";
                                    if ((SelectedGatewayNode != null) && (!(string.IsNullOrWhiteSpace(SelectedGatewayNode.strSoftwareVersion))) && (SelectedGatewayNode.strSoftwareVersion != "NA"))
                                    {
                                        Version version = new Version(SelectedGatewayNode.strSoftwareVersion);
                                        if (version.CompareTo(new Version("3.0")) >= 0)
                                        {
                                            strSoftwareVersion = dtNetworkTopology.Rows[count][44].ToString();
                                        }
                                        else
                                        {
                                            strSoftwareVersion = SelectedGatewayNode.strSoftwareVersion;
                                        }
                                    }

                                    ToolTips.DeviceToolTip pDeviceToolTip = null;
                                    if (nodeType == NodeType.Building_Maintenance_Access)
                                    {
                                        // This call fills AVBaseBatteryVal, AVBaseCnfg1 and
                                        // AVBaseCnfg2 for this row, so it must run before they are
                                        // passed to the tooltip.
                                        GetAVBaseSpecificInfoFromNetworkTopologyResponse(count);
                                        pDeviceToolTip = new ToolTips.DeviceToolTip(string.Empty, dtNetworkTopology.Rows[count][1].ToString(),
                                           dtNetworkTopology.Rows[count][2].ToString(), batteryValue, nodeType,
                                         firstBit, secondBit, thirdBit, fourthBit, strSoftwareVersion, AVBaseBatteryVal, AVBaseCnfg1, AVBaseCnfg2, null);
                                    }
                                    else
                                    {
                                        pDeviceToolTip = new ToolTips.DeviceToolTip(string.Empty, dtNetworkTopology.Rows[count][1].ToString(),
                                           dtNetworkTopology.Rows[count][2].ToString(), batteryValue, nodeType,
                                        firstBit, secondBit, thirdBit, fourthBit, strSoftwareVersion, null, null, null, null);
                                    }
                                    // A HANDLED log entry is written for every device that gets a
                                    // battery tooltip, recording battery status, slot bits and
                                    // version.
                                    WirelessPlugin.WirelessPlugin.Log("Diagnostic_Presentation.cs", "DrawEntitiesForNetworkTopologyCommand", new Exception("DrawEntitiesForNetworkTopologyCommand - DeviceToolTip"), enmExceptionType.HANDLED,
                                        "SLC: " + dtNetworkTopology.Rows[count][2].ToString() + ", Serial: " + dtNetworkTopology.Rows[count][1].ToString() + ", Battery Status: " + batteryValue.ToString() + ", Battery slot status: " + convertedBinaryOfBatteryByte + ", SW Version:" + strSoftwareVersion);

                                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetToolTip(pEnt, pDeviceToolTip);
                                }
                            }
                            catch (Exception exInTooltip)
                            {
                                // Only tooltip failures land here; the entity is still subscribed
                                // and added to both lists below.
                                WirelessPlugin.WirelessPlugin.Log("Diagnostic_Presentation.cs", "DrawEntitiesForNetworkTopologyCommand", exInTooltip, enmExceptionType.HANDLED, "Exception while updating tooltip for device in topology. Trace:" + exInTooltip.StackTrace);
                            }
                            #endregion
                            // Only rows that reach this point are subscribed and kept in
                            // lstNetworkTopologyEntities and lstBRISARIAEntities; skipped rows and
                            // the first gateway-type row are not.
                            SubscribePropertyValueChangedEvent(pEnt);

                            lstNetworkTopologyEntities.Add(pEnt);
                            lstBRISARIAEntities.Add(pEnt);
                        }
                    }
                }

                //this is to make fine any orphan devices connected after saving orphan devices completed.
                UpdateTopologyOrphanDevice(this.entCurrentNetworkTopology);

                try
                {
                    // A save failure is logged, and the display steps below still run.
                    SaveEntities();
                }
                catch (Exception savingExp)
                {
                    WirelessPlugin.WirelessPlugin.Log("Diagnostic_Presentation.cs", "DrawEntitiesForNetworkTopologyCommand", savingExp, enmExceptionType.HANDLED, savingExp.StackTrace);
                }

                // The completion flag is set only after the status message is shown.
                DisplayNetworkStatusMessage();
                bRetrievingNetworkToplogyCompleted = true;
                try
                {
                    // The topology is reloaded once more so the following view steps work on the
                    // saved tree.
                    m_objIProjectMgr.LoadEntityUptoLeaf(ref entCurrentNetworkTopology);
                }
                catch { }
                //Hide all windows
                HideAllWindows();

                // On the CREATE_MESH_NETWORK screen, only bottom decorators stay visible, toolbars
                // are hidden, and connection lines are shown through dlgHideShowConnectionLines.
                // Other screens show toolbars and let the detailed topology view decide decorator
                // visibility.
                if (WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK)
                {
                    WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Bottom(true);
                    WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Central(false, false);
                    WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Image(false);
                    SetVisibilityOfToolbarsAndOthers(false);
                    try
                    {
                        dlgHideShowConnectionLines(true, true, true, false, false);
                    }
                    catch { }
                }
                else
                {

                    SetVisibilityOfToolbarsAndOthers(true);

                    try
                    {
                        WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.Decorators_Bottom_ShowHide();
                        WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.Decorators_Central_ShowHide();
                    }
                    catch { }
                }

                // Lines are removed, device coordinates are set and lines are redrawn after all
                // entities exist and are saved, so every line endpoint is present.
                RemoveLinesSetDeviceCoordinatesAndDrawLines(false);

                #region GROUPING
                
                try
                {
                    // When grouping is provided, each stored group is rebuilt as a new entity
                    // copying type code, coordinates, size, group ID and name. Otherwise all
                    // groups are removed. Any failure in this section is ignored.
                    if (WirelessPlugin.ToolGlobals.bGroupingProvided)
                    {
                        if ((lstGrouping != null) && (lstGrouping.Count > 0))
                        {
                            foreach (GroupingInfo groupingInfo in lstGrouping)
                            {
                                // The entity type code stored on the grouping entity is converted
                                // with Convert.ToInt32 and also decides the type of the new
                                // entity.
                                Entity pGroupEnt = m_objIProjectMgr.CreateEntity(prjID, parentID, Convert.ToInt32(groupingInfo.objGroupingEntity.GetPropertyValue("EntityTypeCode")), true);
                                pGroupEnt.SetPropertyValue("Coordinates", groupingInfo.objGroupingEntity.GetPropertyValue("Coordinates"));
                                pGroupEnt.SetPropertyValue("Size", groupingInfo.objGroupingEntity.GetPropertyValue("Size"));
                                pGroupEnt.SetPropertyValue(Constants.GroupId,
                                    groupingInfo.objGroupingEntity.GetPropertyValue(Constants.GroupId));
                                pGroupEnt.SetPropertyValue("EntityTypeCode",
                                    groupingInfo.objGroupingEntity.GetPropertyValue("EntityTypeCode"));
                                pGroupEnt.SetPropertyValue(Constants.ENTITY_NAME,
                                    groupingInfo.objGroupingEntity.GetPropertyValue(Constants.ENTITY_NAME));

                                AddToParent_BasedOnScreenName(pGroupEnt, entCurrentNetworkTopology);
                                try
                                {
                                    m_objIProjectMgr.LoadEntityUptoLeaf(ref entCurrentNetworkTopology);
                                }
                                catch { }
                                // Drawing uses the stored grouping entity, not the copy that was
                                // just added to the topology.
                                DrawGrouping(groupingInfo.objGroupingEntity);
                            }
                        }
                    }
                    else
                    {
                        try
                        {
                           RemoveAllGroups();
                        }
                        catch
                        {

                        }
                    }
                }
               
                catch { }
                #endregion

                #region To set comm data
                if (WirelessPlugin.WirelessPlugin.objScanForm != null)
                {
                    // The scan form's communicator data is refilled from the topology only when
                    // the scan form exists.
                    WirelessPlugin.WirelessPlugin.objScanForm.fillCommunicatorDataWithTopology();
                }
                #endregion
                #region DisplayMessage
                try
                {
                    // An unidentifiable device clears the editor again, unless boolDNPHardcoded is
                    // set.
                    if (retry && !boolDNPHardcoded)
                    {
                        ClearAllEntitiesOnPlanningEditor(false, true);
                        try
                        {
                            if (!WirelessPlugin.ToolGlobals.bErr)
                            {
                                // bErr is set before the message is shown, so repeated draws do
                                // not show the gateway-busy error again while the flag stays true.
                                WirelessPlugin.ToolGlobals.bErr = true;
                                DisplayMessageToUser____MOVED(WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED.GATEWAY_BUSY_FOR_PINGING, DisplayMessageType____MOVED.ERROR);
                            }
                        }
                        catch { }
                    }
                }
                catch { }
                
                #endregion
                }
            catch
            {

            }
            finally
            {
                // Re-enabling the editor and adding the properties form run whether the body
                // finished or stopped early on an exception.
                EnableDisablePlanningEditor(EnableOrDisablePlanningEditor.ENABLE);
                AddPropertiesForm();
            }
        }

        /// <summary>
        /// Left-pads a binary string with zeros to eight characters. For example, "101" becomes
        /// "00000101". Strings of eight or more characters are returned unchanged, and a null input
        /// is returned as null because the exception is swallowed.
        /// </summary>
        string ConvertToEightBitsString(string strParam)
        {
            try
            {
                if (strParam.Length < 8)
                {
                    int numberOfZeroRequired = 8 - strParam.Length;
                    for (int count = 0; count < numberOfZeroRequired; count++)
                    {
                        strParam = "0" + strParam;
                    }
                }
            }
            catch { }
            return strParam;
        }

        /// <summary>
        /// Removes rows whose column 0 is "0" and whose column 34 is an empty string. Rows with
        /// other values, or with null in either cell, are kept.
        /// </summary>
        public void RemoveInvalidNetworkTopologyRows()
        {
            try
            {
                // Matching rows are collected first and removed afterwards, so the index loop is
                // not shifted by removals while it walks the rows.
                List<DataRow> deleteRows = new List<DataRow>();
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    if (dtNetworkTopology.Rows[i][0] != null && dtNetworkTopology.Rows[i][0].ToString().Equals("0")
                        && dtNetworkTopology.Rows[i][34] != null && dtNetworkTopology.Rows[i][34].ToString().Equals(string.Empty))
                    {
                        deleteRows.Add(dtNetworkTopology.Rows[i]);
                    }
                }
                foreach (var eachRow in deleteRows)
                {
                    dtNetworkTopology.Rows.Remove(eachRow);
                }
            }
            catch (Exception exp)
            {
                WirelessPlugin.WirelessPlugin.Log("Diagnostics_Presentation.cs", "RemoveInvalidNetworkTopologyRows", exp, enmExceptionType.HANDLED, exp.Message);
            }
        }

        /// <summary>
        /// Adds one orphan entity to the topology and to both entity lists, then gives it its
        /// circle-and-square image from its DeviceType name and its orphan decoration.
        /// </summary>
        public void AddOrphanToEntityCollection(Entity orphanEntity)
        {                             
            // The coordinates are read before AddToParent_BasedOnScreenName and written back after
            // it, so the entity keeps the position it had when it came in.
            var coord = orphanEntity.GetPropertyValue("Coordinates");
            AddToParent_BasedOnScreenName(orphanEntity, entCurrentNetworkTopology); 
            WirelessPlugin.WirelessPlugin.objScanForm.SetProperty_ToAvoidCrossThreading(orphanEntity, "Coordinates", coord);
            lstNetworkTopologyEntities.Add(orphanEntity);
            lstBRISARIAEntities.Add(orphanEntity);
            GetImagePathForCirclesAndSquaresAndSetEntityAndDecorateCircleAndSquare(Common.CommonMethods.GetNodeTypeValueFromString(orphanEntity.GetPropertyValue("DeviceType")), orphanEntity);
            DecorateOrphanEntity(orphanEntity, true, true, false);
            // The detailed view's search combobox is refilled for RetrievedMeshID only when that
            // view exists, so the new orphan can appear in it.
            if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
            {
                WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.FillSearchCombobox(RetrievedMeshID);
            }
        }
        
        /// <summary>
        /// Returns the mesh ID of the scan form's node with this serial number, or null when the
        /// scan form has no such node.
        /// </summary>
        private string GetMeshId(string serialNumber)
        {
            WirelessNode objWirelessNode = WirelessPlugin.WirelessPlugin.objScanForm.GetGUIWirelssNodeFromAllList(serialNumber);
            if(objWirelessNode == null)
            {
                return null;
            }
            return objWirelessNode.strMeshID;
        }
    }
}
