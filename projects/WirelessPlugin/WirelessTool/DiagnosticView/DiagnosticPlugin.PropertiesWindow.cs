/*
 * Fills the diagnostic properties panel for the node the user selected and colours the connection
 * lines around it. An orphan device gets a reduced panel and returns early. An assigned device is
 * found by slot in dtNetworkTopology and by UniqueID in lstNetworkTopologyEntities. Its battery
 * value is picked from several sources and turned into text, its parent and child links are copied
 * from fixed columns, and the panel is updated. The shared property object is then normalised with
 * CorrectPropertyValue, and the links to parents and children are sorted into two lists for
 * ChangeConnectionLinesColors.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ToolFramework;
//using Honeywell.Wireless.NEST.DataModel;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using System.Runtime.CompilerServices;
using Honeywell.WirelessTool.DiagnosticView.Common;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region Internal Methods
        public int DeviceType { get; set; }
        #region UpdatePropertiesFormAndRelationships
        /// <summary>
        /// Updates the Properties Form with respect to the nodes and also adds the different connection relationships.
        /// </summary>
        /// <param name="bIsOrphan"><see cref="bool"/> parameter that tells whether the device is an orphan device.</param>
        /// <param name="strParam"><see cref="string"/> parameter that represented the Slot / Serial No of the Device.</param>
        /// <param name="entSelected"><see cref="Entity"/>a Entity parameter that represented Selected Entity Object of Device.</param>
        private void UpdatePropertiesFormAndRelationships(bool bIsOrphan, string strParam, Entity entSelected)
        {
            // Shared by every parent, child and gateway-child lookup below. Each anonymous
            // delegate captures this variable, not its value, so each Exists and Find pair must
            // run before entTemp is reassigned for the next column. Moving a Find after the next
            // assignment would make it look for the wrong node.
            Entity entTemp;

            // Any exception in the body is swallowed. The panel and the connection lines are then
            // left as far as the method got, with no message to the user.
            try
            {
                // Unassigned devices have no topology row. They get the reduced panel, with serial
                // number, state, and SLC address and type if an entity is given, and then return
                // before any relationship highlighting.
                if (bIsOrphan)
                {
                    dspPropOrphanDevice.strSerialNumber = strParam;
                    // For orphans, strParam is treated as the serial number: it fills
                    // strSerialNumber and also keys the state lookup. The slot-based topology
                    // table is never consulted on this path.
                    dspPropOrphanDevice.strDeviceState = GetOrphanDeviceState(strParam);
                    // dspPropOrphanDevice lives across selections, so every field is reset here.
                    // Without these resets, a call with a null entSelected would keep the SLC
                    // address and type of the previously shown orphan device.
                    dspPropOrphanDevice.strSLCAddress = string.Empty;
                    // Orphan devices never get a battery reading on this path. The placeholder is
                    // fixed regardless of any battery source used for assigned devices.
                    dspPropOrphanDevice.strBatteryNewString = "-";
                    dspPropOrphanDevice.strDeviceType = string.Empty;
                    if (entSelected != null)
                    {
                        dspPropOrphanDevice.strSLCAddress = entSelected.GetPropertyValue("SLCAddress");
                        dspPropOrphanDevice.strDeviceType = entSelected.GetPropertyValue("DeviceType");
                    }

                    if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
                    {
                        // Blanks the controls before the update so that values from a previously
                        // selected assigned device do not stay on the reduced panel.
                        WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.BlanKOutControls();
                        // The flag is passed as false, the value the assigned path uses for any
                        // non-gateway type, so an orphan is never shown with gateway treatment. If
                        // the detailed view does not exist, the object is still filled but nothing
                        // is displayed.
                        WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.UpdateProperties(dspPropOrphanDevice, false);
                    }

                    // Returning here skips ChangeConnectionLinesColors entirely. The connection
                    // lines therefore keep whatever colours the previous selection gave them.
                    return;
                }

                // Reset before the search. Every later use first reassigns it from a Find call,
                // which yields null when nothing matches.
                entTemp = null;

                // Finds the row whose column 0 equals strParam, and only the first match is used,
                // because of the break at the end. If no row matches, nothing is updated.
                for (int iLoopIndex = 0; iLoopIndex < dtNetworkTopology.Rows.Count; iLoopIndex++)
                {


                    // Column 0 is the slot, compared as text with strParam. For example, "5"
                    // matches only the exact string "5", not "05" or " 5". A DBNull in column 0
                    // converts to an empty string and matches only an empty strParam.
                    if (dtNetworkTopology.Rows[iLoopIndex][0].ToString().Equals(strParam))
                    {
                        DataRow drSelectedDevice = dtNetworkTopology.Rows[iLoopIndex];
                        // entParam is the entity found by strParam and drives the relationships
                        // and the battery-life lookup. The battery sources, node-type check and
                        // log lines use entSelected instead; the two are not compared here.
                        Entity entParam = null;

                        //To get that entity which is associated with the passed param

                        foreach (Entity entityNetworkTopology in lstNetworkTopologyEntities)
                        {
                            // The same strParam is matched against the slot column and against
                            // UniqueID, so the slot text doubles as the entity's UniqueID. The
                            // parent and child lookups below rely on the same convention.
                            if (entityNetworkTopology.GetPropertyValue("UniqueID") == strParam)
                            {
                                entParam = entityNetworkTopology;
                                break;
                            }
                        }

                        // Leaves the panel and the lines unchanged if no entity carries this
                        // UniqueID, even though a topology row exists.
                        if (entParam == null)
                            return;

                        //Battery Logic Start
                        int batteyValue = GetBatteryValueFromDeviceTroubleStatus(entSelected);
                        try
                        {
                            // Scans every topology row for the selected entity's SLC address and
                            // takes column 28 as the battery value. The last matching row wins. A
                            // row whose column 28 does not parse is skipped by the inner catch,
                            // and the value already found is kept.
                            for (int dtIndex = 0; dtIndex < dtNetworkTopology.Rows.Count; dtIndex++)
                            {
                                try
                                {
                                    // Column 2 holds the SLC address, as the properties copy below
                                    // shows. The comparison uses the address of entSelected, not
                                    // the row found for strParam, so rows for other slots with the
                                    // same address also count.
                                    if (dtNetworkTopology.Rows[dtIndex][2].ToString().Equals(entSelected.GetPropertyValue("SLCAddress")))
                                    {
                                        batteyValue = int.Parse(dtNetworkTopology.Rows[dtIndex][28].ToString());
                                    }
                                }
                                catch
                                {
                                }
                            }
                        }
                        catch
                        {
                        }
                        // The order sets the priority of the battery sources. A backup entry for
                        // this row's SLC address overrides the topology value, and a
                        // batteryStatusDetails entry keyed by serial number overrides both. A
                        // parse failure in either source leaves the earlier value in place.
                        try
                        {
                            foreach (string str in lstBatteryBackup)
                            {
                                string[] strArray = str.Split(',');
                                // Each backup entry is read as "address,value". An entry with no
                                // comma throws on strArray[1], and the catch then abandons the
                                // rest of the backup search.
                                if (strArray[0].Equals(dtNetworkTopology.Rows[iLoopIndex][2]))
                                {
                                    // The break makes the first matching backup entry win; a later
                                    // entry for the same address is never read. For example,
                                    // entries "12,3" and "12,7" for address 12 give 3.
                                    batteyValue = int.Parse(strArray[1]);
                                    break;
                                }
                            }
                            // Column 1 is the serial number and serves as the key. ContainsKey is
                            // checked first, so a missing key leaves the value alone, while a
                            // stored value that is not numeric throws, and the catch keeps the
                            // value from the backup list.
                            if (batteryStatusDetails.ContainsKey(dtNetworkTopology.Rows[iLoopIndex][1].ToString()))
                                batteyValue = int.Parse(batteryStatusDetails[dtNetworkTopology.Rows[iLoopIndex][1].ToString()]);
                        }
                        catch
                        { }
                        try
                        {
                            // This runs after all the sources above, so for these node types the
                            // battery is always shown as "-", whatever was read. If the type
                            // cannot be resolved, the catch also forces -1.
                            NodeType nodetype = (NodeType)GetNodeTypeValueFromString(entSelected.GetPropertyValue("DeviceType"));
                            //These node types show no battery value
                            switch (nodetype)
                            {
                                // The cast to NodeType accepts any integer. A number that names no
                                // member falls to the default branch and keeps the value chosen
                                // above.
                                case NodeType.Field_Device_1_:
                                case NodeType.Field_Device_2:
                                case NodeType.Access_Point:
                                case NodeType.Wireless_I_O:

                                    batteyValue = -1;
                                    // Logs at debug level. A fresh Exception with no message only
                                    // fills the exception parameter; the text carries the SLC
                                    // address and the forced value.
                                    Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs", "UpdatePropertiesFormAndRelationships", new Exception(), Common.CommonDefines.WIRELESS_DIAGNOSTIC_VIEW.TCTYPE.T_SYSTEM_DEBUG, "BatteryValue SLC:" + entSelected.GetPropertyValue("SLCAddress") + ", BatteryValue " + batteyValue.ToString());
                                    break;
                                // Every other node type keeps whichever source value won above, so
                                // only the four listed types are forced to the placeholder.
                                default:
                                    break;
                            }
                        }
                        catch (Exception exp)
                        {
                            batteyValue = -1;
                            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs", "UpdatePropertiesFormAndRelationships", new Exception(), Common.CommonDefines.WIRELESS_DIAGNOSTIC_VIEW.TCTYPE.T_SYSTEM_DEBUG, "BatteryValue SLC:" + entSelected.GetPropertyValue("SLCAddress") + ", BatteryValue " + batteyValue.ToString());
                            // A second entry logs the caught exception itself, after the line that
                            // records the forced value.
                            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs", "UpdatePropertiesFormAndRelationships", exp, Common.CommonDefines.WIRELESS_DIAGNOSTIC_VIEW.TCTYPE.T_SYSTEM_DEBUG, exp.ToString());
                        }

                        // Maps the raw value onto 0..15 before the switch. C# % keeps the sign, so
                        // -1 stays -1 and still reaches the "-" case, while 16 becomes 0 and 19
                        // becomes 3.
                        batteyValue = batteyValue % 16;

                        // Where a case assigns two strings, only the second one is shown. For
                        // example, 3 shows "2 Years" and 5 through 13 all show "More than 6
                        // months". Values 14 and 15 go to the default and show "-".
                        switch (batteyValue)
                        {
                            // Reached by the forced node types, by a type-lookup failure, or by
                            // any negative value whose remainder is -1. For example, -17 % 16 is
                            // -1. This case also writes a debug log entry.
                            case -1:
                                dsplyPropertiesValues.strBatteryNewString = "-";
                                Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs", "UpdatePropertiesFormAndRelationships", new Exception(), Common.CommonDefines.WIRELESS_DIAGNOSTIC_VIEW.TCTYPE.T_SYSTEM_DEBUG, "BatteryValue SLC:" + entSelected.GetPropertyValue("SLCAddress") + ",Switch BatteryValue " + batteyValue.ToString());
                                break;
                            // Besides a raw 0, multiples of 16 such as 16 or 32 arrive here after
                            // the remainder step and show "Low".
                            case 0:
                                dsplyPropertiesValues.strBatteryNewString = "Low";
                                break;
                            case 1:
                                dsplyPropertiesValues.strBatteryNewString = "Less than 6 months";
                                break;
                            case 2:
                                dsplyPropertiesValues.strBatteryNewString = "More than 6 months";
                                break;
                            case 3:
                                dsplyPropertiesValues.strBatteryNewString = "High";
                                dsplyPropertiesValues.strBatteryNewString = "2 Years";
                                break;
                            case 4:
                                dsplyPropertiesValues.strBatteryNewString = "0-4 months remaining";
                                dsplyPropertiesValues.strBatteryNewString = "Less than 6 months";
                                break;
                            case 5:
                                dsplyPropertiesValues.strBatteryNewString = "4-8 months remaining";
                                dsplyPropertiesValues.strBatteryNewString = "More than 6 months";
                                break;
                            case 6:
                                dsplyPropertiesValues.strBatteryNewString = "8-12 months remaining";
                                dsplyPropertiesValues.strBatteryNewString = "More than 6 months";
                                break;
                            case 7:
                                dsplyPropertiesValues.strBatteryNewString = "12-16 months remaining";
                                dsplyPropertiesValues.strBatteryNewString = "More than 6 months";
                                break;
                            case 8:
                                dsplyPropertiesValues.strBatteryNewString = "16-20 months remaining";
                                dsplyPropertiesValues.strBatteryNewString = "More than 6 months";
                                break;
                            case 9:
                                dsplyPropertiesValues.strBatteryNewString = "20-24 months remaining";
                                dsplyPropertiesValues.strBatteryNewString = "More than 6 months";
                                break;
                            case 10:
                                dsplyPropertiesValues.strBatteryNewString = "24-28 months remaining";
                                dsplyPropertiesValues.strBatteryNewString = "More than 6 months";
                                break;
                            case 11:
                                dsplyPropertiesValues.strBatteryNewString = "28-32 months remaining";
                                dsplyPropertiesValues.strBatteryNewString = "More than 6 months";
                                break;
                            case 12:
                                dsplyPropertiesValues.strBatteryNewString = "32-36 months remaining";
                                dsplyPropertiesValues.strBatteryNewString = "More than 6 months";
                                break;
                            case 13:
                                dsplyPropertiesValues.strBatteryNewString = "More than 36 months";
                                dsplyPropertiesValues.strBatteryNewString = "More than 6 months";
                                break;
                            // Catches 14, 15 and every negative remainder other than -1. For
                            // example, -5 % 16 stays -5 and lands here, logged with the "Switch
                            // Default" tag.
                            default:
                                dsplyPropertiesValues.strBatteryNewString = "-";
                                Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs", "UpdatePropertiesFormAndRelationships", new Exception(), Common.CommonDefines.WIRELESS_DIAGNOSTIC_VIEW.TCTYPE.T_SYSTEM_DEBUG, "BatteryValue SLC:" + entSelected.GetPropertyValue("SLCAddress") + ",Switch Default BatteryValue " + batteyValue.ToString());
                                break;
                        }
                        //Battery Logic End
                        dsplyPropertiesValues.strSlotNumber = drSelectedDevice[0].ToString();
                        if (drSelectedDevice[27] != null)
                        {
                            // DBNull.ToString() gives an empty string. The panel then receives a
                            // blank build number, and the stored object later gets "-".
                            dsplyPropertiesValues.strBuildNumber = drSelectedDevice[27].ToString();
                        }
                        
                        dsplyPropertiesValues.strSLCAddress = drSelectedDevice[2].ToString();
                        // The mesh network type comes from the shared common properties, not from
                        // the row, so every node shows the same value.
                        dsplyPropertiesValues.strMeshNetworkType = objCommonProperties.strMeshNetworkType; 
                        dsplyPropertiesValues.strDeviceCount = drSelectedDevice[31].ToString();
                        // Battery life is a merged property looked up by the matched entity's
                        // NetworkID, not by slot or serial number. This is separate from the
                        // battery text chosen by the switch.
                        dsplyPropertiesValues.strBatteryLife = GetAMergedProperty(entParam.GetPropertyValue("NetworkID"), MergedProperties.BATTERY_LIFE);

                        // A slot of 127, or an empty or null slot, means the link is not present,
                        // so all three fields for that link are cleared. The same test is used for
                        // every parent and child below. Slot columns are 19 to 22 for the
                        // children, 5, 9 and 13 for the parents, with address and RSSI in the
                        // neighbouring columns.
                        if (drSelectedDevice[19] != null && drSelectedDevice[19].ToString() != string.Empty && drSelectedDevice[19].ToString() != 127.ToString())
                        {
                            // Example: if column 19 holds "7", column 15 becomes the address,
                            // column 23 the RSSI and "7" the slot. If it holds "127" or is empty,
                            // all three are cleared.
                            dsplyPropertiesValues.strChild1Address = drSelectedDevice[15].ToString();
                            dsplyPropertiesValues.strChild1RSSI = drSelectedDevice[23].ToString();
                            dsplyPropertiesValues.strChild1Slot = drSelectedDevice[19].ToString();
                        }
                        else
                        {
                            dsplyPropertiesValues.strChild1Address = String.Empty;
                            dsplyPropertiesValues.strChild1RSSI = String.Empty;
                            dsplyPropertiesValues.strChild1Slot = String.Empty;
                        }
                        if (drSelectedDevice[20] != null && drSelectedDevice[20].ToString() != string.Empty && drSelectedDevice[20].ToString() != 127.ToString())
                        {
                            dsplyPropertiesValues.strChild2Address = drSelectedDevice[16].ToString();
                            dsplyPropertiesValues.strChild2RSSI = drSelectedDevice[24].ToString();
                            dsplyPropertiesValues.strChild2Slot = drSelectedDevice[20].ToString();
                        }
                        else
                        {
                            dsplyPropertiesValues.strChild2Address = String.Empty;
                            dsplyPropertiesValues.strChild2RSSI = String.Empty;
                            dsplyPropertiesValues.strChild2Slot = String.Empty;
                        }
                        if (drSelectedDevice[21] != null && drSelectedDevice[21].ToString() != string.Empty && drSelectedDevice[21].ToString() != 127.ToString())
                        {
                            dsplyPropertiesValues.strChild3Address = drSelectedDevice[17].ToString();
                            dsplyPropertiesValues.strChild3RSSI = drSelectedDevice[25].ToString();
                            dsplyPropertiesValues.strChild3Slot = drSelectedDevice[21].ToString();
                        }
                        else
                        {
                            dsplyPropertiesValues.strChild3Address = String.Empty;
                            dsplyPropertiesValues.strChild3RSSI = String.Empty;
                            dsplyPropertiesValues.strChild3Slot = String.Empty;
                        }
                        if (drSelectedDevice[22] != null && drSelectedDevice[22].ToString() != string.Empty && drSelectedDevice[22].ToString() != 127.ToString())
                        {
                            dsplyPropertiesValues.strChild4Address = drSelectedDevice[18].ToString();
                            dsplyPropertiesValues.strChild4RSSI = drSelectedDevice[26].ToString();
                            dsplyPropertiesValues.strChild4Slot = drSelectedDevice[22].ToString();
                        }
                        else
                        {
                            dsplyPropertiesValues.strChild4Address = String.Empty;
                            dsplyPropertiesValues.strChild4RSSI = String.Empty;
                            dsplyPropertiesValues.strChild4Slot = String.Empty;
                        }
                        // Column 3 must convert to an integer. A DBNull or non-numeric value
                        // throws, and the outer catch then abandons the update before the panel is
                        // refreshed or any line is recoloured. The text produced here also decides
                        // the gateway check below.
                        dsplyPropertiesValues.strDeviceType = CommonMethods.GetNodeTypeString(Convert.ToInt32(drSelectedDevice[3]));
                        dsplyPropertiesValues.strMaxHopCount = GetMaxHopCount();

                        // Example: if column 5 holds "3", the first parent gets its address from
                        // column 4, its RSSI from column 6 and slot "3".
                        if (drSelectedDevice[5] != null && drSelectedDevice[5].ToString() != string.Empty && drSelectedDevice[5].ToString() != 127.ToString())
                        {
                            dsplyPropertiesValues.strParent1Address = drSelectedDevice[4].ToString();
                            dsplyPropertiesValues.strParent1RSSI = drSelectedDevice[6].ToString();
                            dsplyPropertiesValues.strParent1Slot = drSelectedDevice[5].ToString();
                        }
                        else
                        {
                            dsplyPropertiesValues.strParent1Address = String.Empty;
                            dsplyPropertiesValues.strParent1RSSI = String.Empty;
                            dsplyPropertiesValues.strParent1Slot = String.Empty;
                        }
                        if (drSelectedDevice[9] != null && drSelectedDevice[9].ToString() != string.Empty && drSelectedDevice[9].ToString() != 127.ToString())
                        {
                            dsplyPropertiesValues.strParent2Address = drSelectedDevice[8].ToString();
                            dsplyPropertiesValues.strParent2RSSI = drSelectedDevice[10].ToString();
                            dsplyPropertiesValues.strParent2Slot = drSelectedDevice[9].ToString();
                        }
                        else
                        {
                            dsplyPropertiesValues.strParent2Address = String.Empty;
                            dsplyPropertiesValues.strParent2RSSI = String.Empty;
                            dsplyPropertiesValues.strParent2Slot = String.Empty;
                        }
                        // The third parent is used only for Geo meshes. Otherwise its fields keep
                        // whatever they held from the previous selection until
                        // CorrectPropertyValue runs.
                        if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.Geo)
                        {
                            if (drSelectedDevice[13] != null && drSelectedDevice[13].ToString() != string.Empty && drSelectedDevice[13].ToString() != 127.ToString())
                            {
                                dsplyPropertiesValues.strParent3Address = drSelectedDevice[12].ToString();
                                dsplyPropertiesValues.strParent3RSSI = drSelectedDevice[14].ToString();
                                dsplyPropertiesValues.strParent3Slot = drSelectedDevice[13].ToString();
                            }
                            else
                            {
                                dsplyPropertiesValues.strParent3Address = String.Empty;
                                dsplyPropertiesValues.strParent3RSSI = String.Empty;
                                dsplyPropertiesValues.strParent3Slot = String.Empty;
                            }
                        }
                        dsplyPropertiesValues.strSerialNumber = drSelectedDevice[1].ToString();
                        // The label is looked up by the serial number from column 1, not by slot.
                        // The SLC address on the next line repeats the value already copied from
                        // column 2.
                        dsplyPropertiesValues.strDeviceLabel = GetDeviceLabelForSerialNumber((drSelectedDevice[1].ToString()));
                        dsplyPropertiesValues.strSLCAddress = drSelectedDevice[2].ToString();
                        bool bIsGateWay = false;

                        // The gateway test compares the text GetNodeTypeString produced from
                        // column 3, so it matches only when that text equals
                        // ControlStrings.GATEWAY exactly.
                        if (dsplyPropertiesValues.strDeviceType == ControlStrings.GATEWAY)
                        {
                            bIsGateWay = true;
                        }

                        // Assigned devices are always shown with the precommissioned state here.
                        // The actual state is looked up only for orphan devices.
                        dsplyPropertiesValues.strDeviceState = ControlStrings.PRECOMMISSIONED_DEVICE_STATE;

                        // Passed by ref, so CopyCommonProperties may change fields of
                        // dsplyPropertiesValues or replace it. It runs after every row-specific
                        // field is set and before the panel update. Network-level fields
                        // normalised below, such as strNetworkID and strSuperFrameDuration, are
                        // not set anywhere else in this method.
                        CopyCommonProperties(ref dsplyPropertiesValues);

                        if (WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
                        {
                            // The panel is updated before the CorrectPropertyValue pass below. So
                            // empty fields reach this call as empty strings, and only the stored
                            // object gets the "-" placeholders afterwards.
                            WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.UpdateProperties(dsplyPropertiesValues, bIsGateWay);
                        }

                        // The normalisation touches every field of the shared object, including
                        // the third-parent fields on non-Geo meshes, where only empty values
                        // change.
                        dsplyPropertiesValues.strBatteryLife = CorrectPropertyValue(dsplyPropertiesValues.strBatteryLife);
                        dsplyPropertiesValues.strBuildNumber = CorrectPropertyValue(dsplyPropertiesValues.strBuildNumber);
                        dsplyPropertiesValues.strChild1Address = CorrectPropertyValue(dsplyPropertiesValues.strChild1Address);
                        dsplyPropertiesValues.strChild1RSSI = CorrectPropertyValue(dsplyPropertiesValues.strChild1RSSI);
                        dsplyPropertiesValues.strChild1Slot = CorrectPropertyValue(dsplyPropertiesValues.strChild1Slot);
                        dsplyPropertiesValues.strChild2Address = CorrectPropertyValue(dsplyPropertiesValues.strChild2Address);
                        dsplyPropertiesValues.strChild2RSSI = CorrectPropertyValue(dsplyPropertiesValues.strChild2RSSI);
                        dsplyPropertiesValues.strChild2Slot = CorrectPropertyValue(dsplyPropertiesValues.strChild2Slot);
                        dsplyPropertiesValues.strChild3Address = CorrectPropertyValue(dsplyPropertiesValues.strChild3Address);
                        dsplyPropertiesValues.strChild3RSSI = CorrectPropertyValue(dsplyPropertiesValues.strChild3RSSI);
                        dsplyPropertiesValues.strChild3Slot = CorrectPropertyValue(dsplyPropertiesValues.strChild3Slot);
                        dsplyPropertiesValues.strChild4Address = CorrectPropertyValue(dsplyPropertiesValues.strChild4Address);
                        dsplyPropertiesValues.strChild4RSSI = CorrectPropertyValue(dsplyPropertiesValues.strChild4RSSI);
                        dsplyPropertiesValues.strChild4Slot = CorrectPropertyValue(dsplyPropertiesValues.strChild4Slot);
                        dsplyPropertiesValues.strDeviceCount = CorrectPropertyValue(dsplyPropertiesValues.strDeviceCount);
                        dsplyPropertiesValues.strDeviceLabel = CorrectPropertyValue(dsplyPropertiesValues.strDeviceLabel);
                        dsplyPropertiesValues.strDeviceState = CorrectPropertyValue(dsplyPropertiesValues.strDeviceState);
                        dsplyPropertiesValues.strDeviceType = CorrectPropertyValue(dsplyPropertiesValues.strDeviceType);
                        dsplyPropertiesValues.strEndToEndLatency = CorrectPropertyValue(dsplyPropertiesValues.strEndToEndLatency);
                        dsplyPropertiesValues.strFrequencyChannels = CorrectPropertyValue(dsplyPropertiesValues.strFrequencyChannels);
                        dsplyPropertiesValues.strMaxHopCount = CorrectPropertyValue(dsplyPropertiesValues.strMaxHopCount);
                        dsplyPropertiesValues.strMeshNetworkType = CorrectPropertyValue(dsplyPropertiesValues.strMeshNetworkType);
                        dsplyPropertiesValues.strNetworkCapacity = CorrectPropertyValue(dsplyPropertiesValues.strNetworkCapacity);
                        dsplyPropertiesValues.strNetworkID = CorrectPropertyValue(dsplyPropertiesValues.strNetworkID);
                        dsplyPropertiesValues.strNetworkState = CorrectPropertyValue(dsplyPropertiesValues.strNetworkState);
                        dsplyPropertiesValues.strParent1Address = CorrectPropertyValue(dsplyPropertiesValues.strParent1Address);
                        dsplyPropertiesValues.strParent1RSSI = CorrectPropertyValue(dsplyPropertiesValues.strParent1RSSI);
                        dsplyPropertiesValues.strParent1Slot = CorrectPropertyValue(dsplyPropertiesValues.strParent1Slot);
                        dsplyPropertiesValues.strParent2Address = CorrectPropertyValue(dsplyPropertiesValues.strParent2Address);
                        dsplyPropertiesValues.strParent2RSSI = CorrectPropertyValue(dsplyPropertiesValues.strParent2RSSI);
                        dsplyPropertiesValues.strParent2Slot = CorrectPropertyValue(dsplyPropertiesValues.strParent2Slot);
                        dsplyPropertiesValues.strParent3Address = CorrectPropertyValue(dsplyPropertiesValues.strParent3Address);
                        dsplyPropertiesValues.strParent3RSSI = CorrectPropertyValue(dsplyPropertiesValues.strParent3RSSI);
                        dsplyPropertiesValues.strParent3Slot = CorrectPropertyValue(dsplyPropertiesValues.strParent3Slot);
                        dsplyPropertiesValues.strSerialNumber = CorrectPropertyValue(dsplyPropertiesValues.strSerialNumber);
                        dsplyPropertiesValues.strSLCAddress = CorrectPropertyValue(dsplyPropertiesValues.strSLCAddress);
                        dsplyPropertiesValues.strSlotNumber = CorrectPropertyValue(dsplyPropertiesValues.strSlotNumber);
                        dsplyPropertiesValues.strSuperFrameDuration = CorrectPropertyValue(dsplyPropertiesValues.strSuperFrameDuration);
                        // Every switch case writes non-empty text, so this call always returns the
                        // battery text unchanged.
                        dsplyPropertiesValues.strBatteryNewString = CorrectPropertyValue(dsplyPropertiesValues.strBatteryNewString);


                        //ADD priorities to Connection Entity Relationship
                        List<ConnectionEntityRelationship> connectionRelationshipNonPendingResolution = new List<ConnectionEntityRelationship>();
                        // Parent links go into the non-pending list. Child links, and a gateway's
                        // children, go into the pending list. The two lists are passed separately
                        // to ChangeConnectionLinesColors.
                        List<ConnectionEntityRelationship> connectionRelationshipPendingResolution = new List<ConnectionEntityRelationship>();

                        //Add the Best parent connection Relationships to the list first...
                        if (dtNetworkTopology.Rows[iLoopIndex][5].ToString() != 127.ToString())
                        {
                            // The parent slot from column 5 is used directly as a UniqueID. An
                            // empty slot is not excluded by the test above, so it matches only an
                            // entity whose UniqueID is empty.
                            entTemp = lstNetworkTopologyEntities.Find(delegate(Entity entity)
                            {
                                return entity.GetPropertyValue("UniqueID") == dtNetworkTopology.Rows[iLoopIndex][5].ToString();
                            });
                            if (entTemp != null)
                            {
                                // For a parent link, only a relationship in which the selected
                                // node is the child counts. Exists runs before Find with the same
                                // predicate, so a null is never added to the list.
                                if (lstConnectionEntityRelationship.Exists(delegate(ConnectionEntityRelationship rel)
                                {
                                    return rel.Child == entParam && rel.Parent == entTemp;
                                }))
                                {
                                    connectionRelationshipNonPendingResolution.Add(lstConnectionEntityRelationship.Find(delegate(ConnectionEntityRelationship rel)
                                    {
                                        return rel.Child == entParam && rel.Parent == entTemp;
                                    }));
                                }
                            }
                        }

                        if (dtNetworkTopology.Rows[iLoopIndex][9].ToString() != 127.ToString())
                        {
                            // Same parent lookup for the second parent, using column 9. It reuses
                            // entTemp, so the first parent's delegates have already finished.
                            entTemp = lstNetworkTopologyEntities.Find(delegate(Entity entity)
                            {
                                return entity.GetPropertyValue("UniqueID") == dtNetworkTopology.Rows[iLoopIndex][9].ToString();
                            });
                            if (entTemp != null)
                            {
                                if (lstConnectionEntityRelationship.Exists(delegate(ConnectionEntityRelationship rel)
                                {
                                    return rel.Child == entParam && rel.Parent == entTemp;
                                }))
                                {
                                    connectionRelationshipNonPendingResolution.Add(lstConnectionEntityRelationship.Find(delegate(ConnectionEntityRelationship rel)
                                    {
                                        return rel.Child == entParam && rel.Parent == entTemp;
                                    }));
                                }
                            }
                        }
                        if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.Geo)
                        {
                            // The third parent comes from column 13 and is considered only on Geo
                            // meshes, matching the panel fields filled above.
                            if (dtNetworkTopology.Rows[iLoopIndex][13].ToString() != 127.ToString())
                            {
                                entTemp = lstNetworkTopologyEntities.Find(delegate(Entity entity)
                                {
                                    return entity.GetPropertyValue("UniqueID") == dtNetworkTopology.Rows[iLoopIndex][13].ToString();
                                });
                                if (entTemp != null)
                                {
                                    if (lstConnectionEntityRelationship.Exists(delegate(ConnectionEntityRelationship rel)
                                    {
                                        return rel.Child == entParam && rel.Parent == entTemp;
                                    }))
                                    {
                                        connectionRelationshipNonPendingResolution.Add(lstConnectionEntityRelationship.Find(delegate(ConnectionEntityRelationship rel)
                                        {
                                            return rel.Child == entParam && rel.Parent == entTemp;
                                        }));
                                    }
                                }
                            }
                        }

                        // Checking for pending resolution...
                        if (dtNetworkTopology.Rows[iLoopIndex][19].ToString() != 127.ToString())
                        {
                            // For child columns the stored relationship may run either way, so
                            // both parent-to-child orders of the selected node and the child are
                            // accepted. Example: if column 19 holds "8", the relationship between
                            // the entity with UniqueID "8" and the selected node is added.
                            entTemp = lstNetworkTopologyEntities.Find(delegate(Entity entity)
                            {
                                return entity.GetPropertyValue("UniqueID") == dtNetworkTopology.Rows[iLoopIndex][19].ToString();
                            });
                            if (entTemp != null)
                            {
                                if (lstConnectionEntityRelationship.Exists(delegate(ConnectionEntityRelationship rel)
                                {
                                    return (rel.Parent == entParam && rel.Child == entTemp) || (rel.Child == entParam && rel.Parent == entTemp);

                                }))
                                {
                                    connectionRelationshipPendingResolution.Add(lstConnectionEntityRelationship.Find(delegate(ConnectionEntityRelationship rel)
                                    {
                                        return (rel.Parent == entParam && rel.Child == entTemp) || (rel.Child == entParam && rel.Parent == entTemp);
                                    }));
                                }
                            }
                        }

                        // Second child, column 20. The same either-direction match applies, and a
                        // missing entity or relationship adds nothing.
                        if (dtNetworkTopology.Rows[iLoopIndex][20].ToString() != 127.ToString())
                        {
                            entTemp = lstNetworkTopologyEntities.Find(delegate(Entity entity)
                            {
                                return entity.GetPropertyValue("UniqueID") == dtNetworkTopology.Rows[iLoopIndex][20].ToString();
                            });

                            if (entTemp != null)
                            {
                                if (lstConnectionEntityRelationship.Exists(delegate(ConnectionEntityRelationship rel)
                                {
                                    return (rel.Parent == entParam && rel.Child == entTemp) || (rel.Child == entParam && rel.Parent == entTemp);

                                }))
                                {
                                    connectionRelationshipPendingResolution.Add(lstConnectionEntityRelationship.Find(delegate(ConnectionEntityRelationship rel)
                                    {
                                        return (rel.Parent == entParam && rel.Child == entTemp) || (rel.Child == entParam && rel.Parent == entTemp);

                                    }));
                                }
                            }
                        }
                        // Third child, column 21, handled the same way.
                        if (dtNetworkTopology.Rows[iLoopIndex][21].ToString() != 127.ToString())
                        {
                            entTemp = lstNetworkTopologyEntities.Find(delegate(Entity entity)
                            {
                                return entity.GetPropertyValue("UniqueID") == dtNetworkTopology.Rows[iLoopIndex][21].ToString();
                            });

                            if (entTemp != null)
                            {
                                if (lstConnectionEntityRelationship.Exists(delegate(ConnectionEntityRelationship rel)
                                {
                                    return (rel.Parent == entParam && rel.Child == entTemp) || (rel.Child == entParam && rel.Parent == entTemp);

                                }))
                                {
                                    connectionRelationshipPendingResolution.Add(lstConnectionEntityRelationship.Find(delegate(ConnectionEntityRelationship rel)
                                    {
                                        return (rel.Parent == entParam && rel.Child == entTemp) || (rel.Child == entParam && rel.Parent == entTemp);

                                    }));
                                }
                            }
                        }
                        // Fourth child, column 22, handled the same way. After this, the pending
                        // list holds between zero and four relationships before any gateway
                        // children are added.
                        if (dtNetworkTopology.Rows[iLoopIndex][22].ToString() != 127.ToString())
                        {
                            entTemp = lstNetworkTopologyEntities.Find(delegate(Entity entity)
                            {
                                return entity.GetPropertyValue("UniqueID") == dtNetworkTopology.Rows[iLoopIndex][22].ToString();
                            });
                            if (entTemp != null)
                            {
                                if (lstConnectionEntityRelationship.Exists(delegate(ConnectionEntityRelationship rel)
                                {
                                    return (rel.Parent == entParam && rel.Child == entTemp) || (rel.Child == entParam && rel.Parent == entTemp);

                                }))
                                {
                                    connectionRelationshipPendingResolution.Add(lstConnectionEntityRelationship.Find(delegate(ConnectionEntityRelationship rel)
                                    {
                                        return (rel.Parent == entParam && rel.Child == entTemp) || (rel.Child == entParam && rel.Parent == entTemp);

                                    }));
                                }
                            }
                        }

                        // A gateway's children come from the detailed view's child list, not from
                        // the four child columns. A child that also appears in those columns is
                        // then added to the pending list a second time.
                        if (bIsGateWay && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null && WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.lstChildPropertiesInfo != null)
                        {
                            // Each child's strSlot is matched against UniqueID, the same
                            // slot-as-id convention as the columns. The list is read from the
                            // detailed view after UpdateProperties has run above.
                            for (int iLoop = 0; iLoop < WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.lstChildPropertiesInfo.Count; iLoop++)
                            {
                                entTemp = lstNetworkTopologyEntities.Find(delegate(Entity entity)
                                {
                                    return entity.GetPropertyValue("UniqueID") == WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.lstChildPropertiesInfo[iLoop].strSlot;
                                });
                                if (entTemp != null)
                                {
                                    if (lstConnectionEntityRelationship.Exists(delegate(ConnectionEntityRelationship rel)
                                    {
                                        return (rel.Parent == entParam && rel.Child == entTemp) || (rel.Child == entParam && rel.Parent == entTemp);

                                    }))
                                    {
                                        connectionRelationshipPendingResolution.Add(lstConnectionEntityRelationship.Find(delegate(ConnectionEntityRelationship rel)
                                        {
                                            return (rel.Parent == entParam && rel.Child == entTemp) || (rel.Child == entParam && rel.Parent == entTemp);

                                        }));
                                    }
                                }
                            }
                        }
                        // Called once with both lists, either of which may be empty. An orphan
                        // return or an exception above means this call never happens for that
                        // selection.
                        ChangeConnectionLinesColors(connectionRelationshipNonPendingResolution, connectionRelationshipPendingResolution);
                        // Stops after the first matching row so the lines are recoloured only once
                        // per selection.
                        break;
                    }
                }
            }
            catch
            {
            }
        }
        #endregion


        /// <summary>
        /// Replaces a missing or empty property value with "-".
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private string CorrectPropertyValue(string str)
        {
            try
            {
                // Null and empty both become "-". Whitespace-only strings are returned unchanged.
                if (str == null || str.Equals(string.Empty))
                {
                    return "-";
                }
            }
            catch
            {
            }
            // Any other value is returned as it is. For example, "0" stays "0", so a zero reading
            // is not replaced by the placeholder.
            return str;
        }

    #endregion
    }
}
