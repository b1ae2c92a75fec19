// In this build only the members that DiagnosticView lacks are compiled from this file; the others repeat DiagnosticView members or cannot compile here (README), and stay out under #if DIAGNOSTICVIEW_EARLIER.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

using Honeywell.WirelessTool.WirelessInterfaces;

using ToolFramework;

using Honeywell.WirelessTool.DiagnosticView.Presentation;
namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        /// <summary>
        /// Method UpdatePropertiesFormAndRelationships
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private void UpdatePropertiesFormAndRelationships(bool bIsOrphan, string strParam)
        {
            // Fills the properties window for the chosen device and highlights its links. Orphans
            // are looked up by serial number. Other devices are looked up by the value in topology
            // column 0, which is compared with the entity's UniqueID. Any exception leaves the
            // window and the link colours as they were.
            try
            {
                if (this.propForm == null)
                    this.propForm = new PropertiesForm();
                if (bIsOrphan)
                {
                    this.dspPropOrphanDevice.strSerialNumber = strParam;
                    this.dspPropOrphanDevice.strSLCAddress = string.Empty;

                    this.propForm.UpdatePropertiesWindow(this.dspPropOrphanDevice, true);
                }
                else
                {

                    Entity entTemp = null;
                    for (int i = 0; i < this.dtNetworkTopology.Rows.Count; i++)
                    {
                        if (this.dtNetworkTopology.Rows[i][0].ToString().Equals(strParam))
                        {
                            DataRow row = this.dtNetworkTopology.Rows[i];
                            Entity ent = null;
                            // The topology row and the entity must both exist. If the entity is
                            // missing, the method returns before any display value is changed.
                            ent = this.lstNetworkTopologyEntities.Where(item => item.GetPropertyValue("UniqueID") == strParam).FirstOrDefault();

                            if (ent == null)
                            {
                                return;
                            };

                            this.dsplyPropertiesValues.strSlotNumber = row[0].ToString();
                            this.dsplyPropertiesValues.strBuildNumber = this.objCommonProperties.strBuildNumber;
                            this.dsplyPropertiesValues.strSLCAddress = row[2].ToString();
                            this.dsplyPropertiesValues.strMeshNetworkType = this.objCommonProperties.strMeshNetworkType;
                            this.dsplyPropertiesValues.strDeviceCount = row[28].ToString();
                            this.dsplyPropertiesValues.strBatteryLife = GetAMergedProperty(ent.GetPropertyValue("NetworkID"), MergedProperties.BATTERY_LIFE);

                            // A child or parent column counts as a link only when it is non-empty
                            // and not 127. Otherwise its address, RSSI and slot are cleared so
                            // that values from the previously shown device do not remain. Child
                            // slots are in columns 17 to 20, with addresses in 13 to 16 and RSSI
                            // in 21 to 24. Parent 1 uses columns 4, 5 and 6, parent 2 uses 7, 8
                            // and 9, and parent 3 uses 10, 11 and 12.
                            if (row[17] != null && row[17].ToString() != string.Empty && row[17].ToString() != 127.ToString())
                            {
                                this.dsplyPropertiesValues.strChild1Address = row[13].ToString();
                                this.dsplyPropertiesValues.strChild1RSSI = row[21].ToString();
                                this.dsplyPropertiesValues.strChild1Slot = row[17].ToString();
                            }
                            else
                            {
                                this.dsplyPropertiesValues.strChild1Address = string.Empty;
                                this.dsplyPropertiesValues.strChild1RSSI = string.Empty;
                                this.dsplyPropertiesValues.strChild1Slot = string.Empty;
                            }

                            if (row[18] != null && row[18].ToString() != string.Empty && row[18].ToString() != 127.ToString())
                            {
                                this.dsplyPropertiesValues.strChild2Address = row[14].ToString();
                                this.dsplyPropertiesValues.strChild2RSSI = row[22].ToString();
                                this.dsplyPropertiesValues.strChild2Slot = row[18].ToString();
                            }
                            else
                            {
                                this.dsplyPropertiesValues.strChild2Address = string.Empty;
                                this.dsplyPropertiesValues.strChild2RSSI = string.Empty;
                                this.dsplyPropertiesValues.strChild2Slot = string.Empty;
                            }

                            if (row[19] != null && row[19].ToString() != string.Empty && row[19].ToString() != 127.ToString())
                            {
                                this.dsplyPropertiesValues.strChild3Address = row[15].ToString();
                                this.dsplyPropertiesValues.strChild3RSSI = row[23].ToString();
                                this.dsplyPropertiesValues.strChild3Slot = row[19].ToString();
                            }
                            else
                            {
                                this.dsplyPropertiesValues.strChild3Address = string.Empty;
                                this.dsplyPropertiesValues.strChild3RSSI = string.Empty;
                                this.dsplyPropertiesValues.strChild3Slot = string.Empty;
                            }

                            if (row[20] != null && row[20].ToString() != string.Empty && row[20].ToString() != 127.ToString())
                            {
                                this.dsplyPropertiesValues.strChild4Address = row[16].ToString();
                                this.dsplyPropertiesValues.strChild4RSSI = row[24].ToString();
                                this.dsplyPropertiesValues.strChild4Slot = row[20].ToString();
                            }
                            else
                            {
                                this.dsplyPropertiesValues.strChild4Address = string.Empty;
                                this.dsplyPropertiesValues.strChild4RSSI = string.Empty;
                                this.dsplyPropertiesValues.strChild4Slot = string.Empty;
                            }

                            this.dsplyPropertiesValues.strDeviceType = this.GetNodeTypeString(Convert.ToInt32(row[3]));
                            this.dsplyPropertiesValues.strMaxHopCount = this.GetMaxHopCount();

                            if (row[5] != null && row[5].ToString() != string.Empty && row[5].ToString() != 127.ToString())
                            {
                                this.dsplyPropertiesValues.strParent1Address = row[4].ToString();
                                this.dsplyPropertiesValues.strParent1RSSI = row[6].ToString();
                                this.dsplyPropertiesValues.strParent1Slot = row[5].ToString();
                            }
                            else
                            {
                                this.dsplyPropertiesValues.strParent1Address = string.Empty;
                                this.dsplyPropertiesValues.strParent1RSSI = string.Empty;
                                this.dsplyPropertiesValues.strParent1Slot = string.Empty;
                            }

                            if (row[8] != null && row[8].ToString() != string.Empty && row[8].ToString() != 127.ToString())
                            {
                                this.dsplyPropertiesValues.strParent2Address = row[7].ToString();
                                this.dsplyPropertiesValues.strParent2RSSI = row[9].ToString();
                                this.dsplyPropertiesValues.strParent2Slot = row[8].ToString();
                            }
                            else
                            {
                                this.dsplyPropertiesValues.strParent2Address = string.Empty;
                                this.dsplyPropertiesValues.strParent2RSSI = string.Empty;
                                this.dsplyPropertiesValues.strParent2Slot = string.Empty;
                            }

                            // A third parent exists only on Class A meshes. On other meshes the
                            // parent 3 fields are neither set nor cleared, so they keep whatever
                            // was last written.
                            if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                            {
                                if (row[11] != null && row[11].ToString() != string.Empty && row[11].ToString() != 127.ToString())
                                {
                                    this.dsplyPropertiesValues.strParent3Address = row[10].ToString();
                                    this.dsplyPropertiesValues.strParent3RSSI = row[12].ToString();
                                    this.dsplyPropertiesValues.strParent3Slot = row[11].ToString();
                                }
                                else
                                {
                                    this.dsplyPropertiesValues.strParent3Address = string.Empty;
                                    this.dsplyPropertiesValues.strParent3RSSI = string.Empty;
                                    this.dsplyPropertiesValues.strParent3Slot = string.Empty;
                                }
                            }


                            this.dsplyPropertiesValues.strSerialNumber = row[1].ToString();
                            this.dsplyPropertiesValues.strDeviceLabel = this.GetDeviceLabelForSerialNumber(row[1].ToString());
                            this.dsplyPropertiesValues.strSLCAddress = row[2].ToString();

                            bool bIsDeviceTypeGateway = false;
                            // Gateway mode for the window is decided from the display string, which
                            // GetNodeTypeString gives as the LRT text for a gateway node; the
                            // ControlStrings.GATEWAY text is accepted as well.
                            if (this.dsplyPropertiesValues.strDeviceType == ControlStrings.GATEWAY || this.dsplyPropertiesValues.strDeviceType == ControlStrings.LRT)
                            {
                                bIsDeviceTypeGateway = true;
                            }

                            this.dsplyPropertiesValues.strDeviceState = ControlStrings.PRECOMMISSIONED_DEVICE_STATE;

                            CopyCommonProperties(ref this.dsplyPropertiesValues);

                            this.propForm.UpdatePropertiesWindow(this.dsplyPropertiesValues, bIsDeviceTypeGateway);


                            #region primary relationships

                            // A link is highlighted only if a relationship already exists whose
                            // primary entity is the linked slot's entity and whose secondary
                            // entity is this device. For children the reverse direction is used:
                            // this device is primary and the child is secondary.
                            List<ConnectionEntityRelationship> lstPrimaryRels = new List<ConnectionEntityRelationship>();

                            List<ConnectionEntityRelationship> lstSecondaryRels = new List<ConnectionEntityRelationship>();

                            // parent 1
                            if (this.dtNetworkTopology.Rows[i][5].ToString() != 127.ToString())
                            {
                                // Slots are matched as exact strings, so the topology cell text
                                // must equal the entity's SlotNumber property text.
                                entTemp = this.lstNetworkTopologyEntities.Find(item => item.GetPropertyValue("SlotNumber") == row[5].ToString());
                                if (entTemp != null)
                                {
                                    if (this.lstConnectionEntityRelationship.Exists(conRel => conRel.primaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID") && conRel.secondaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID")))
                                    {
                                        lstPrimaryRels.Add(this.lstConnectionEntityRelationship.Find(c => c.primaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID") && c.secondaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID")));
                                    }
                                }
                            }

                            // parent 2
                            if (this.dtNetworkTopology.Rows[i][8].ToString() != 127.ToString())
                            {
                                entTemp = this.lstNetworkTopologyEntities.Find(item => item.GetPropertyValue("SlotNumber") == row[8].ToString());
                                if (entTemp != null)
                                {
                                    if (this.lstConnectionEntityRelationship.Exists(conRel => conRel.primaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID") && conRel.secondaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID")))
                                    {
                                        lstPrimaryRels.Add(this.lstConnectionEntityRelationship.Find(c => c.primaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID") && c.secondaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID")));
                                    }
                                }
                            }

                            // parent 3
                            if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                            {
                                if (this.dtNetworkTopology.Rows[i][11].ToString() != 127.ToString())
                                {
                                    entTemp = this.lstNetworkTopologyEntities.Find(item => item.GetPropertyValue("SlotNumber") == row[11].ToString());
                                    if (entTemp != null)
                                    {
                                        if (this.lstConnectionEntityRelationship.Exists(conRel => conRel.primaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID") && conRel.secondaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID")))
                                        {
                                            lstPrimaryRels.Add(this.lstConnectionEntityRelationship.Find(c => c.primaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID") && c.secondaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID")));
                                        }

                                    }
                                }
                            }
                            #endregion

                            #region secondary relationships
                            // secondary child 1
                            if (this.dtNetworkTopology.Rows[i][17].ToString() != 127.ToString())
                            {
                                entTemp = this.lstNetworkTopologyEntities.Find(item => item.GetPropertyValue("SlotNumber") == row[17].ToString());
                                if (entTemp != null)
                                {
                                    if (this.lstConnectionEntityRelationship.Exists(conRel => conRel.primaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID") && conRel.secondaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID")))
                                    {
                                        lstSecondaryRels.Add(this.lstConnectionEntityRelationship.Find(c => c.primaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID") && c.secondaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID")));
                                    }
                                }
                            }

                            // secondary child 2
                            if (this.dtNetworkTopology.Rows[i][18].ToString() != 127.ToString())
                            {
                                entTemp = this.lstNetworkTopologyEntities.Find(item => item.GetPropertyValue("SlotNumber") == row[18].ToString());
                                if (entTemp != null)
                                {
                                    if (this.lstConnectionEntityRelationship.Exists(conRel => conRel.primaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID") && conRel.secondaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID")))
                                    {
                                        lstSecondaryRels.Add(this.lstConnectionEntityRelationship.Find(c => c.primaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID") && c.secondaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID")));
                                    }
                                }
                            }

                            // secondary child 3
                            if (this.dtNetworkTopology.Rows[i][19].ToString() != 127.ToString())
                            {
                                entTemp = this.lstNetworkTopologyEntities.Find(item => item.GetPropertyValue("SlotNumber") == row[19].ToString());
                                if (entTemp != null)
                                {
                                    if (this.lstConnectionEntityRelationship.Exists(conRel => conRel.primaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID") && conRel.secondaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID")))
                                    {
                                        lstSecondaryRels.Add(this.lstConnectionEntityRelationship.Find(c => c.primaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID") && c.secondaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID")));
                                    }
                                }
                            }

                            // secondary child 4
                            if (this.dtNetworkTopology.Rows[i][20].ToString() != 127.ToString())
                            {
                                entTemp = this.lstNetworkTopologyEntities.Find(item => item.GetPropertyValue("SlotNumber") == row[20].ToString());
                                if (entTemp != null)
                                {
                                    if (this.lstConnectionEntityRelationship.Exists(conRel => conRel.primaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID") && conRel.secondaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID")))
                                    {
                                        lstSecondaryRels.Add(this.lstConnectionEntityRelationship.Find(c => c.primaryEntity.GetPropertyValue("UniqueID") == ent.GetPropertyValue("UniqueID") && c.secondaryEntity.GetPropertyValue("UniqueID") == entTemp.GetPropertyValue("UniqueID")));
                                    }
                                }
                            }
                            #endregion

                            // The loop ends after the first matching row. Only one row per
                            // UniqueID is used even if there are duplicates.
                            this.ChangeConnectionLinesColors(lstPrimaryRels, lstSecondaryRels);

                            break;
                        }
                    }
                }

            }
            catch
            {
            }
        }

        /// <summary>
        /// Method UpdatePropertiesFormAndRelationships while receiving Live events
        /// </summary>
        /// <param name="strParam"></param>
        private void UpdatePropertiesFormAndRelationshipsForLiveEvents(string strParam)
        {
            // This is the live-event version of the lookup. It reads everything from the entity
            // properties rather than from the topology table, and it does not change link colours.
            try
            {
                foreach (Entity entTemp in this.lstNetworkTopologyEntities)
                {
                    // Leading zeros are trimmed on both sides, so "007" matches "7". A slot made
                    // only of zeros trims to an empty string and matches any other all-zero slot.
                    if (entTemp.GetPropertyValue("SlotNumber").TrimStart('0') == strParam.TrimStart('0'))
                    {

                        this.dsplyPropertiesValues.strSlotNumber = entTemp.GetPropertyValue("SlotNumber");
                        this.dsplyPropertiesValues.strBuildNumber = entTemp.GetPropertyValue("BuildNumber");
                        this.dsplyPropertiesValues.strSLCAddress = entTemp.GetPropertyValue("SLCAddress");
                        this.dsplyPropertiesValues.strMeshNetworkType = entTemp.GetPropertyValue("MeshNetworkType");
                        this.dsplyPropertiesValues.strDeviceCount = entTemp.GetPropertyValue("DeviceCount");

                        // Child slots here are checked for being empty and for 127, as the
                        // parent slots below are.
                        if (entTemp.GetPropertyValue("ChildSlot1") != string.Empty && entTemp.GetPropertyValue("ChildSlot1") != 127.ToString())
                        {
                            this.dsplyPropertiesValues.strChild1Address = entTemp.GetPropertyValue("ChildAddress1");
                            this.dsplyPropertiesValues.strChild1RSSI = entTemp.GetPropertyValue("ChildRSSI1");
                            this.dsplyPropertiesValues.strChild1Slot = entTemp.GetPropertyValue("ChildSlot1");
                        }
                        else
                        {
                            this.dsplyPropertiesValues.strChild1Address = string.Empty;
                            this.dsplyPropertiesValues.strChild1RSSI = string.Empty;
                            this.dsplyPropertiesValues.strChild1Slot = string.Empty;
                        }

                        if (entTemp.GetPropertyValue("ChildSlot2") != string.Empty && entTemp.GetPropertyValue("ChildSlot2") != 127.ToString())
                        {
                            this.dsplyPropertiesValues.strChild2Address = entTemp.GetPropertyValue("ChildAddress2");
                            this.dsplyPropertiesValues.strChild2RSSI = entTemp.GetPropertyValue("ChildRSSI2");
                            this.dsplyPropertiesValues.strChild2Slot = entTemp.GetPropertyValue("ChildSlot2");
                        }
                        else
                        {
                            this.dsplyPropertiesValues.strChild2Address = string.Empty;
                            this.dsplyPropertiesValues.strChild2RSSI = string.Empty;
                            this.dsplyPropertiesValues.strChild2Slot = string.Empty;
                        }

                        if (entTemp.GetPropertyValue("ChildSlot3") != string.Empty && entTemp.GetPropertyValue("ChildSlot3") != 127.ToString())
                        {
                            this.dsplyPropertiesValues.strChild3Address = entTemp.GetPropertyValue("ChildAddress3");
                            this.dsplyPropertiesValues.strChild3RSSI = entTemp.GetPropertyValue("ChildRSSI3");
                            this.dsplyPropertiesValues.strChild3Slot = entTemp.GetPropertyValue("ChildSlot3");
                        }
                        else
                        {
                            this.dsplyPropertiesValues.strChild3Address = string.Empty;
                            this.dsplyPropertiesValues.strChild3RSSI = string.Empty;
                            this.dsplyPropertiesValues.strChild3Slot = string.Empty;
                        }

                        if (entTemp.GetPropertyValue("ChildSlot4") != string.Empty && entTemp.GetPropertyValue("ChildSlot4") != 127.ToString())
                        {
                            this.dsplyPropertiesValues.strChild4Address = entTemp.GetPropertyValue("ChildAddress4");
                            this.dsplyPropertiesValues.strChild4RSSI = entTemp.GetPropertyValue("ChildRSSI4");
                            this.dsplyPropertiesValues.strChild4Slot = entTemp.GetPropertyValue("ChildSlot4");
                        }
                        else
                        {
                            this.dsplyPropertiesValues.strChild4Address = string.Empty;
                            this.dsplyPropertiesValues.strChild4RSSI = string.Empty;
                            this.dsplyPropertiesValues.strChild4Slot = string.Empty;
                        }
                        this.dsplyPropertiesValues.strDeviceType = entTemp.GetPropertyValue("DeviceType");
                        this.dsplyPropertiesValues.strMaxHopCount = GetMaxHopCount();
                        if (entTemp.GetPropertyValue("ParentSlot1") != string.Empty && entTemp.GetPropertyValue("ParentSlot1") != 127.ToString())
                        {
                            this.dsplyPropertiesValues.strParent1Address = entTemp.GetPropertyValue("ParentAddress1");
                            this.dsplyPropertiesValues.strParent1RSSI = entTemp.GetPropertyValue("ParentRSSI1");
                            this.dsplyPropertiesValues.strParent1Slot = entTemp.GetPropertyValue("ParentSlot1");
                        }
                        else
                        {
                            this.dsplyPropertiesValues.strParent1Address = string.Empty;
                            this.dsplyPropertiesValues.strParent1RSSI = string.Empty;
                            this.dsplyPropertiesValues.strParent1Slot = string.Empty;
                        }
                        if (entTemp.GetPropertyValue("ParentSlot2") != string.Empty && entTemp.GetPropertyValue("ParentSlot2") != 127.ToString())
                        {
                            this.dsplyPropertiesValues.strParent2Address = entTemp.GetPropertyValue("ParentAddress2");
                            this.dsplyPropertiesValues.strParent2RSSI = entTemp.GetPropertyValue("ParentRSSI2");
                            this.dsplyPropertiesValues.strParent2Slot = entTemp.GetPropertyValue("ParentSlot2");
                        }
                        else
                        {
                            this.dsplyPropertiesValues.strParent2Address = string.Empty;
                            this.dsplyPropertiesValues.strParent2RSSI = string.Empty;
                            this.dsplyPropertiesValues.strParent2Slot = string.Empty;
                        }

                        if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                        {
                            if (entTemp.GetPropertyValue("ParentSlot3") != string.Empty && entTemp.GetPropertyValue("ParentSlot3") != 127.ToString())
                            {
                                this.dsplyPropertiesValues.strParent3Address = entTemp.GetPropertyValue("ParentAddress3");
                                this.dsplyPropertiesValues.strParent3RSSI = entTemp.GetPropertyValue("ParentRSSI3");
                                this.dsplyPropertiesValues.strParent3Slot = entTemp.GetPropertyValue("ParentSlot3");
                            }
                            else
                            {
                                this.dsplyPropertiesValues.strParent3Address = string.Empty;
                                this.dsplyPropertiesValues.strParent3RSSI = string.Empty;
                                this.dsplyPropertiesValues.strParent3Slot = string.Empty;
                            }
                        }

                        this.dsplyPropertiesValues.strSerialNumber = entTemp.GetPropertyValue("SerialNumber");
                        this.dsplyPropertiesValues.strDeviceLabel = this.GetDeviceLabelForSerialNumber(entTemp.GetPropertyValue("SerialNumber"));
                        this.dsplyPropertiesValues.strSLCAddress = entTemp.GetPropertyValue("SLCAddress");

                        bool bIsDeviceTypeGateway = false;
                        int nNodeType = -1;
                        // Here the gateway is detected from the numeric device type equal to LRT.
                        // A non-numeric type leaves the flag false.
                        if (int.TryParse(entTemp.GetPropertyValue("DeviceType"), out nNodeType))
                        {
                            if (nNodeType == (int)NodeType.LRT)
                            {
                                bIsDeviceTypeGateway = true;
                            }
                        }


                        this.dsplyPropertiesValues.strDeviceState = ControlStrings.PRECOMMISSIONED_DEVICE_STATE;
                        CopyCommonProperties(ref this.dsplyPropertiesValues);

                        // This assumes propForm was already created by the non-live path. If it is
                        // still null, the exception is swallowed and nothing is shown.
                        this.propForm.UpdatePropertiesWindow(this.dsplyPropertiesValues, bIsDeviceTypeGateway);
                        break;
                    }
                }

            }
            catch { }
        }
#endif

        /// <summary>
        /// Casts the raw integer to NodeType and maps it to a display string. A value with no
        /// matching case gives the unknown string, not an empty one.
        /// </summary>
        private string GetNodeTypeString(int nNodeType)
        {
            try
            {
                return GetNodeTypeString((NodeType)nNodeType);
            }
            catch { }
            return string.Empty;
        }

        /// <summary>
        /// LRT is shown with the LRT string, while the reverse mapping below accepts the gateway
        /// string for LRT. Keep both in mind when changing either label.
        /// </summary>
        public string GetNodeTypeString(NodeType enumNodeType)
        {
            switch (enumNodeType)
            {
                case NodeType.DETECTOR:
                    return ControlStrings.DETECTOR;
                case NodeType.DORVEREX_DETECTOR:
                    return ControlStrings.DORVEREX_DETECTOR;
                case NodeType.LRT:
                    return ControlStrings.LRT;
                case NodeType.MCP:
                    return ControlStrings.MCP;
                case NodeType.OUTPUT:
                    return ControlStrings.OUTPUT;
                case NodeType.SOUNDER:
                    return ControlStrings.SOUNDER;
                case NodeType.SOUNDER_STROBE:
                    return ControlStrings.SOUNDER_STROBE;
                case NodeType.STROBE:
                    return ControlStrings.STROBE;
                case NodeType.USB_ADAPTER:
                    return ControlStrings.USB_ADAPTER;
                case NodeType.SITE_SURVEY:
                    return ControlStrings.SITE_SURVEY;
                case NodeType.LCD_UI:
                    return ControlStrings.LCD_UI;
                case NodeType.INVALID:
                    return ControlStrings.INVALID;
                case NodeType.ORPHAN_DEVICE:
                    return ControlStrings.ORPHAN_DEVICE;
                case NodeType.REPEATER:
                    return ControlStrings.REPEATER;
            }
            return ControlStrings.UNKNOWN;
        }
        /// <summary>
        /// This is the reverse of GetNodeTypeString, but it covers fewer names. Null, empty or
        /// unmatched text, including site survey, orphan and unknown, all map to INVALID.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private byte GetNodeTypeValueFromString(string strValue)
        {
            if (strValue != null && !strValue.Equals(string.Empty))
            {
                if (strValue.Equals(ControlStrings.DETECTOR))
                {
                    return ((byte)NodeType.DETECTOR);
                }
                else if (strValue.Equals(ControlStrings.DORVEREX_DETECTOR))
                {
                    return ((byte)NodeType.DORVEREX_DETECTOR);
                }
                else if (strValue.Equals(ControlStrings.GATEWAY))
                {
                    return ((byte)NodeType.LRT);
                }
                else if (strValue.Equals(ControlStrings.MCP))
                {
                    return ((byte)NodeType.MCP);
                }
                else if (strValue.Equals(ControlStrings.OUTPUT))
                {
                    return ((byte)NodeType.OUTPUT);
                }
                else if (strValue.Equals(ControlStrings.SOUNDER))
                {
                    return ((byte)NodeType.SOUNDER);
                }
                else if (strValue.Equals(ControlStrings.SOUNDER_STROBE))
                {
                    return ((byte)NodeType.SOUNDER_STROBE);
                }
                else if (strValue.Equals(ControlStrings.STROBE))
                {
                    return ((byte)NodeType.STROBE);
                }
                else if (strValue.Equals(ControlStrings.USB_ADAPTER))
                {
                    return ((byte)NodeType.USB_ADAPTER);
                }
                else if (strValue.Equals(ControlStrings.LCD_UI))
                {
                    return ((byte)NodeType.LCD_UI);
                }
                else if (strValue.Equals(ControlStrings.REPEATER))
                {
                    return ((byte)NodeType.REPEATER);
                }
            }

            return ((byte)NodeType.INVALID);
        }

        /// <summary>
        /// The slot number is not used. Every device reports the precommissioned state.
        /// </summary>
        private string GetDeviceState(string strSlotNumber)
        {
            return ControlStrings.PRECOMMISSIONED_DEVICE_STATE;
        }


        /// <summary>
        /// Counts the topology rows whose status column (31) marks the device as found, either
        /// found in both lists or found without being precommissioned. The count is returned as
        /// text. For example, three matching rows give "3". It returns "0" when the table is null
        /// or empty.
        /// </summary>
        private string GetMaxHopCount()
        {
            int nMaxHopCount = 0;

            try
            {
                if (this.dtNetworkTopology != null && this.dtNetworkTopology.Rows != null)
                {
                    for (int i = 0; i < this.dtNetworkTopology.Rows.Count; i++)
                    {
                        if (this.dtNetworkTopology.Rows[i][31] != null)
                        {
                            if (this.dtNetworkTopology.Rows[i][31].ToString().Equals(DiagnosticsGlobal.strFoundInBoth) || this.dtNetworkTopology.Rows[i][31].ToString().Equals(DiagnosticsGlobal.strNotPrecommissionedButFound))
                            {
                                nMaxHopCount += 1;
                            }
                        }
                    }
                }
            }
            catch { }

            return nMaxHopCount.ToString();
        }

        /// <summary>
        /// The value 255 gives an empty string. Any other value is shown as a number of months, for
        /// example 24 gives "24 " followed by the months label.
        /// </summary>
        private string GetBatteryLifeString(byte nValue)
        {
            if (nValue == 255)
            {
                return string.Empty;
            }
            else
            {
                return (nValue.ToString() + " " + ControlStrings.MONTHS);
            }
        }

        private string FormatDisplaySerialNumber(string str)
        {
            return FormatSerialNumber(str);
        }

        /// <summary>
        /// Copies the network-wide settings into the display values. It also resolves the network
        /// state from the two gateway flags. Whenever the commissioning gateway is selected, the
        /// result is commissioning mode; otherwise it is normal mode, whatever the normal-mode flag
        /// holds. The resolved state is written back into objCommonProperties as well, so later
        /// readers see the resolved value and not the one decoded from the packet.
        /// </summary>
        private void CopyCommonProperties(ref DisplayPropertiesValues dsplyPropertiesValues)
        {
            dsplyPropertiesValues.strEndToEndLatency = this.objCommonProperties.strEndToEndLatency;
            dsplyPropertiesValues.strFrequencyChannels = this.objCommonProperties.strFrequencyChannels;
            dsplyPropertiesValues.strNetworkCapacity = this.objCommonProperties.strNetworkCapacity;
            dsplyPropertiesValues.strNetworkID = this.objCommonProperties.strNetworkID;
            if (DiagnosticPlugin.bIsCommGatewaySelected == true && this.bIsNormalModeGateway == false)
            {
                this.objCommonProperties.strNetworkState = ControlStrings.COMMISSIONING_MODE;
            }
            else if (DiagnosticPlugin.bIsCommGatewaySelected == false && this.bIsNormalModeGateway == true)
            {
                this.objCommonProperties.strNetworkState = ControlStrings.NORMAL_MODE;
            }
            else
            {
                if (DiagnosticPlugin.bIsCommGatewaySelected == true)
                {
                    this.objCommonProperties.strNetworkState = ControlStrings.COMMISSIONING_MODE;
                }
                else
                {
                    this.objCommonProperties.strNetworkState = ControlStrings.NORMAL_MODE;
                }
            }
            dsplyPropertiesValues.strNetworkState = this.objCommonProperties.strNetworkState;
            dsplyPropertiesValues.strSuperFrameDuration = this.objCommonProperties.strSuperFrameDuration;
            // This likewise replaces any per-device mesh type set by the caller.
            dsplyPropertiesValues.strMeshNetworkType = this.objCommonProperties.strMeshNetworkType;
            // This overwrites the device count set earlier from topology column 28 or the entity's
            // DeviceCount property, so the shown count is always the network-wide value from the
            // status packet.
            dsplyPropertiesValues.strDeviceCount = this.objCommonProperties.strDeviceCount;
        }

        /// <summary>
        /// Rebuilds the shared network settings from a status packet payload. A fresh
        /// CommonProperties object is created first, so a null or short payload (fewer than 13
        /// bytes) leaves every setting at its default rather than keeping values from an earlier
        /// packet.
        /// </summary>
        private void ExtractNetworkProperties(byte[] bytearrStatusPacketPayload)
        {
            this.objCommonProperties = new CommonProperties();

            if (bytearrStatusPacketPayload != null && bytearrStatusPacketPayload.Length >= 13)
            {
                DiagnosticsGlobal.NETWORK_CAPACITY = bytearrStatusPacketPayload[3];
                // The mesh type must be set before the indices are generated on the next step,
                // because the topology response layout depends on it, and before any later code
                // checks for Class A to decide whether a third parent is shown.
                DiagnosticsGlobal.enumMeshNetworkType = GetMeshNetworkTypeFromNetworkTopologyStatusByteArray(bytearrStatusPacketPayload);
                this.objCommonProperties.strMeshNetworkType = GetMeshNetworkTypeDisplayString(DiagnosticsGlobal.enumMeshNetworkType);

                GenerateNetworkTopologyResponsePayloadIndices(DiagnosticsGlobal.enumMeshNetworkType);

                this.objCommonProperties.strDeviceCount = bytearrStatusPacketPayload[1].ToString();
                // Bytes 10 and 11 together form the build number. Bytes 8 and 9 form the network
                // ID, and bytes 5 and 6 form the superframe duration. Each pair goes through the
                // same helper.
                this.objCommonProperties.strBuildNumber = DiagnosticView.HelperClasses.CommonMethods.ConvertPartialBytesInToInt(bytearrStatusPacketPayload, 10, 11).ToString();
                this.objCommonProperties.strEndToEndLatency = GetEndToEndLatency(bytearrStatusPacketPayload);
                this.objCommonProperties.strFrequencyChannels = GetFrequencyChannelsDisplayString(bytearrStatusPacketPayload);
                this.objCommonProperties.strNetworkCapacity = bytearrStatusPacketPayload[3].ToString();
                this.objCommonProperties.strNetworkID = DiagnosticView.HelperClasses.CommonMethods.ConvertPartialBytesInToInt(bytearrStatusPacketPayload, 8, 9).ToString();
                this.objCommonProperties.strNetworkState = GetNetworkStateString(bytearrStatusPacketPayload[4]);
                // The gateway status mirrors the network state byte (index 4) as read here.
                // CopyCommonProperties may later overwrite the network state from the gateway
                // selection flags, but it does not touch this copy.
                this.objCommonProperties.strLRTStatus = this.objCommonProperties.strNetworkState;
                this.objCommonProperties.strSuperFrameDuration = GetSuperframeDurationString(DiagnosticView.HelperClasses.CommonMethods.ConvertPartialBytesInToInt(bytearrStatusPacketPayload, 5, 6));
            }
        }

        /// <summary>
        /// Byte 2 of the status payload selects the mesh type. Any value above 1 means Class B, and
        /// 0 or 1 means Class A. For example, 2 gives Class B and 1 gives Class A. NONE is returned
        /// only when the array is null or holds fewer than three bytes.
        /// </summary>
        private MeshNetworkType GetMeshNetworkTypeFromNetworkTopologyStatusByteArray(byte[] bytearr)
        {
            if (bytearr != null && bytearr.Length > 2)
            {
                if (bytearr[2] > 1)
                    return MeshNetworkType.CLASSB;
                else
                    return MeshNetworkType.CLASSA;
            }

            return MeshNetworkType.NONE;
        }
#endif
    }
}
