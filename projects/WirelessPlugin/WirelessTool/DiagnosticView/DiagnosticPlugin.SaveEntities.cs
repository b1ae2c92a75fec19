/*
 * Copies each row of the network topology table (dtNetworkTopology) onto the matching device
 * entity in lstBRISARIAEntities, writing slot, state, type, child and parent links, version
 * strings and a merged NetworkID string as entity properties. SaveEntities is the tolerant path:
 * it skips unusable rows, matches by serial number and repairs unreadable device-type cells.
 * SaveEntitiesForLiveEvents matches by UniqueID or serial number and throws on the first row with
 * no entity. EnsureSavedOnce drops entities with repeated slot numbers and repeated members of the
 * topology's EntityCollection. The mesh-formation helpers read the downloaded-node list filled by
 * GetPrecommissionedDevicesData and tag every topology row in column 34, appending rows for listed
 * devices the table lacks.
 */
using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;
using Honeywell.WirelessTool.DiagnosticView.Common;
//using Honeywell.WirelessTool.WirelessPackets;
//using Honeywell.WirelessTool.WirelessPackets.Enum;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessComm;

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// This class inherits IWirelessViewPlugin and encapsulates the diagnostics application.
    /// </summary>
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region Public Method

        /// <summary>
        /// This method saves the new element to the tree.
        /// </summary>
        public void SaveEntities()
        {
            // Nothing is written unless the topology entity, the project manager, a non-empty
            // entity list and a non-empty topology table all exist. If any is missing the call
            // returns without touching a single entity.
            if (entCurrentNetworkTopology != null &&
                        m_objIProjectMgr != null && lstBRISARIAEntities != null &&
                        lstBRISARIAEntities.Count > 0 && dtNetworkTopology != null && dtNetworkTopology.Rows.Count > 0)
            {
                // Each row describes one device. As used below, column 0 is the slot number,
                // column 1 the serial number, column 2 the SLC address and column 3 the device
                // type code.
                for (int j = 0; j < dtNetworkTopology.Rows.Count; j++)
                {
                    string strSlotNumber = dtNetworkTopology.Rows[j][0].ToString();
                    // Rows with an empty slot or slot "0" are skipped entirely, so the entity for
                    // such a device keeps whatever properties it had before.
                    if (strSlotNumber != string.Empty && !strSlotNumber.Equals("0"))
                    {
                        // Rows whose type cell reads "255" are skipped as well. A DBNull cell is
                        // not null here and its ToString is empty, so it passes this test and is
                        // handled by the try blocks below.
                        if (dtNetworkTopology.Rows[j][3] != null && !dtNetworkTopology.Rows[j][3].ToString().Equals("255"))
                        {
                            Entity entNode = null;
                            string strSerialNumber = dtNetworkTopology.Rows[j][1].ToString();
                            // The entity's stored serial is trimmed before comparing but the row's
                            // serial is not. The first matching entity wins, and a row with no
                            // matching entity is ignored without error.
                            entNode = lstBRISARIAEntities.Find(delegate (Entity ent) { return ent.GetPropertyValue("SerialNumber").Trim() == strSerialNumber; });
                            if (entNode != null)
                            {
                                // The slot number is written before any step below that can throw
                                // or be recovered from, so it is always updated for a matched
                                // entity.
                                entNode.SetPropertyValue("SlotNumber", dtNetworkTopology.Rows[j][0].ToString());

                                #region device state
                                // The (byte) cast only succeeds when the cell holds a boxed byte;
                                // an int, a string or DBNull raises InvalidCastException.
                                // int.Parse throws on empty or non-numeric text. Either failure
                                // lands in the catch, which repairs the cell.
                                try
                                {
                                    if ((byte)dtNetworkTopology.Rows[j][3] == 255)
                                    {
                                        // GetDeviceTypeFromSerialNumber receives the table by ref
                                        // together with the row index and may rewrite column 3,
                                        // which is why the cell is read again after the call
                                        // instead of being cached.
                                        GetDeviceTypeFromSerialNumber(ref dtNetworkTopology, j);
                                    }
                                    // Device type 1 takes its state text from the shared
                                    // objCommonProperties.strLRTStatus; every other type asks
                                    // GetDeviceState using the slot number text of the row.
                                    if (int.Parse(dtNetworkTopology.Rows[j][3].ToString()) == 1)
                                    {
                                        entNode.SetPropertyValue("DeviceState", objCommonProperties.strLRTStatus);
                                    }
                                    else
                                    {
                                        entNode.SetPropertyValue("DeviceState", GetDeviceState(dtNetworkTopology.Rows[j][0].ToString()));
                                    }
                                }
                                catch
                                {
                                    // The repair writes byte 255 into the table itself, so the
                                    // later casts of column 3 in this iteration succeed. Because
                                    // 255 is not 1, this branch always ends in GetDeviceState.
                                    dtNetworkTopology.Rows[j][3] = (byte)255;
                                    if (int.Parse(dtNetworkTopology.Rows[j][3].ToString()) == 1)
                                    {
                                        entNode.SetPropertyValue("DeviceState", objCommonProperties.strLRTStatus);
                                    }
                                    else
                                    {
                                        entNode.SetPropertyValue("DeviceState", GetDeviceState(dtNetworkTopology.Rows[j][0].ToString()));
                                    }
                                }
                                #endregion

                                #region device type
                                // When column 3 holds 255 at this point, for instance after the
                                // repair above, a second lookup by serial number is made before
                                // the type name is chosen.
                                if ((byte)dtNetworkTopology.Rows[j][3] == 255)
                                {
                                    GetDeviceTypeFromSerialNumber(ref dtNetworkTopology, j);
                                }
                                // A type still at 255 is named through GetNodeTypeString(255); any
                                // other value is parsed from the cell text, so a cell holding byte
                                // 3 leads to GetNodeTypeString(3).
                                if ((byte)dtNetworkTopology.Rows[j][3] == 255)
                                {
                                    entNode.SetPropertyValue("DeviceType", CommonMethods.GetNodeTypeString(255));
                                }
                                else
                                {
                                    entNode.SetPropertyValue("DeviceType", CommonMethods.GetNodeTypeString(int.Parse(dtNetworkTopology.Rows[j][3].ToString())));
                                }
                                #endregion

                                // NetworkState is network-wide: every entity in this pass gets the
                                // same objCommonProperties value.
                                entNode.SetPropertyValue("NetworkState", objCommonProperties.strNetworkState);

                                #region Children
                                // Four child links are spread over three column groups: addresses
                                // in 15–18, slots in 19–22 and RSSI in 23–26. A slot of "127"
                                // marks the link as empty and all three properties are cleared, so
                                // values from an earlier save do not linger. For example, column
                                // 20 equal to "127" clears ChildAddress2, ChildRSSI2 and
                                // ChildSlot2 even if column 16 holds an address.
                                if (!dtNetworkTopology.Rows[j][19].ToString().Equals(127.ToString()))
                                {
                                    entNode.SetPropertyValue("ChildAddress1", dtNetworkTopology.Rows[j][15].ToString());
                                    entNode.SetPropertyValue("ChildRSSI1", dtNetworkTopology.Rows[j][23].ToString());
                                    entNode.SetPropertyValue("ChildSlot1", dtNetworkTopology.Rows[j][19].ToString());
                                }
                                else
                                {
                                    entNode.SetPropertyValue("ChildAddress1", string.Empty);
                                    entNode.SetPropertyValue("ChildRSSI1", string.Empty);
                                    entNode.SetPropertyValue("ChildSlot1", string.Empty);
                                }

                                // Second child link: address from column 16, RSSI from 24, slot
                                // from 20, with the same "127" rule.
                                if (!dtNetworkTopology.Rows[j][20].ToString().Equals(127.ToString()))
                                {
                                    entNode.SetPropertyValue("ChildAddress2", dtNetworkTopology.Rows[j][16].ToString());
                                    entNode.SetPropertyValue("ChildRSSI2", dtNetworkTopology.Rows[j][24].ToString());
                                    entNode.SetPropertyValue("ChildSlot2", dtNetworkTopology.Rows[j][20].ToString());
                                }
                                else
                                {
                                    entNode.SetPropertyValue("ChildAddress2", string.Empty);
                                    entNode.SetPropertyValue("ChildRSSI2", string.Empty);
                                    entNode.SetPropertyValue("ChildSlot2", string.Empty);
                                }

                                // Third child link: address from column 17, RSSI from 25, slot
                                // from 21, with the same "127" rule.
                                if (!dtNetworkTopology.Rows[j][21].ToString().Equals(127.ToString()))
                                {
                                    entNode.SetPropertyValue("ChildAddress3", dtNetworkTopology.Rows[j][17].ToString());
                                    entNode.SetPropertyValue("ChildRSSI3", dtNetworkTopology.Rows[j][25].ToString());
                                    entNode.SetPropertyValue("ChildSlot3", dtNetworkTopology.Rows[j][21].ToString());
                                }
                                else
                                {
                                    entNode.SetPropertyValue("ChildAddress3", string.Empty);
                                    entNode.SetPropertyValue("ChildRSSI3", string.Empty);
                                    entNode.SetPropertyValue("ChildSlot3", string.Empty);
                                }

                                // Fourth child link: address from column 18, RSSI from 26, slot
                                // from 22, with the same "127" rule.
                                if (!dtNetworkTopology.Rows[j][22].ToString().Equals(127.ToString()))
                                {
                                    entNode.SetPropertyValue("ChildAddress4", dtNetworkTopology.Rows[j][18].ToString());
                                    entNode.SetPropertyValue("ChildRSSI4", dtNetworkTopology.Rows[j][26].ToString());
                                    entNode.SetPropertyValue("ChildSlot4", dtNetworkTopology.Rows[j][22].ToString());
                                }
                                else
                                {
                                    entNode.SetPropertyValue("ChildAddress4", string.Empty);
                                    entNode.SetPropertyValue("ChildRSSI4", string.Empty);
                                    entNode.SetPropertyValue("ChildSlot4", string.Empty);
                                }
                                #endregion

                                #region Parents
                                // Makes sure column 3 can be parsed as an int before the
                                // comparison below: it repeats the serial-based type lookup for
                                // 255 and, on any failure, stores byte 255 in the cell.
                                try
                                {
                                    if ((byte)dtNetworkTopology.Rows[j][3] == 255)
                                    {
                                        GetDeviceTypeFromSerialNumber(ref dtNetworkTopology, j);
                                    }
                                    // The parsed value is discarded; the call only forces
                                    // non-numeric text to throw into the catch so the cell gets
                                    // repaired.
                                    Int32.Parse(dtNetworkTopology.Rows[j][3].ToString());
                                }
                                catch
                                {
                                    dtNetworkTopology.Rows[j][3] = (byte)255;
                                }
                                // Parent links are written only for types other than 1; for type 1
                                // the parent properties keep their previous values. Parents use
                                // addresses in columns 4, 8 and 12, slots in 5, 9 and 13 and RSSI
                                // in 6, 10 and 14, with "127" in the slot column meaning no
                                // parent.
                                if (dtNetworkTopology.Rows[j][3] != null && int.Parse(dtNetworkTopology.Rows[j][3].ToString()) != 1)
                                {
                                    if (!dtNetworkTopology.Rows[j][5].ToString().Equals(127.ToString()))
                                    {
                                        entNode.SetPropertyValue("ParentAddress1", dtNetworkTopology.Rows[j][4].ToString());
                                        entNode.SetPropertyValue("ParentRSSI1", dtNetworkTopology.Rows[j][6].ToString());
                                        entNode.SetPropertyValue("ParentSlot1", dtNetworkTopology.Rows[j][5].ToString());
                                    }
                                    else
                                    {
                                        entNode.SetPropertyValue("ParentAddress1", string.Empty);
                                        entNode.SetPropertyValue("ParentRSSI1", string.Empty);
                                        entNode.SetPropertyValue("ParentSlot1", string.Empty);
                                    }

                                    if (!dtNetworkTopology.Rows[j][9].ToString().Equals(127.ToString()))
                                    {
                                        entNode.SetPropertyValue("ParentAddress2", dtNetworkTopology.Rows[j][8].ToString());
                                        entNode.SetPropertyValue("ParentRSSI2", dtNetworkTopology.Rows[j][10].ToString());
                                        entNode.SetPropertyValue("ParentSlot2", dtNetworkTopology.Rows[j][9].ToString());
                                    }
                                    else
                                    {
                                        entNode.SetPropertyValue("ParentAddress2", string.Empty);
                                        entNode.SetPropertyValue("ParentRSSI2", string.Empty);
                                        entNode.SetPropertyValue("ParentSlot2", string.Empty);
                                    }

                                    // The third parent is only handled when the global mesh type
                                    // is LINEARMESH; in any other mesh type ParentAddress3,
                                    // ParentRSSI3 and ParentSlot3 are left untouched.
                                    if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.LINEARMESH)
                                    {
                                        if (!dtNetworkTopology.Rows[j][13].ToString().Equals(127.ToString()))
                                        {
                                            entNode.SetPropertyValue("ParentAddress3", dtNetworkTopology.Rows[j][12].ToString());
                                            entNode.SetPropertyValue("ParentRSSI3", dtNetworkTopology.Rows[j][14].ToString());
                                            entNode.SetPropertyValue("ParentSlot3", dtNetworkTopology.Rows[j][13].ToString());
                                        }
                                        else
                                        {
                                            entNode.SetPropertyValue("ParentAddress3", string.Empty);
                                            entNode.SetPropertyValue("ParentRSSI3", string.Empty);
                                            entNode.SetPropertyValue("ParentSlot3", string.Empty);
                                        }
                                    }
                                }
                                #endregion

                                // The serial number is rewritten from column 1 as is, so a stored
                                // value with surrounding spaces is replaced by the row's exact
                                // text.
                                entNode.SetPropertyValue("SerialNumber", dtNetworkTopology.Rows[j][1].ToString());
                                // These values come from objCommonProperties and are the same for
                                // every entity written in this pass.
                                entNode.SetPropertyValue("SuperFrameDuration", objCommonProperties.strSuperFrameDuration);
                                entNode.SetPropertyValue("EndLatency", objCommonProperties.strEndToEndLatency);
                                entNode.SetPropertyValue("NetworkCapacity", objCommonProperties.strNetworkCapacity);
                                entNode.SetPropertyValue("DeviceCount", objCommonProperties.strDeviceCount);
                                entNode.SetPropertyValue("MeshNetworkType", objCommonProperties.strMeshNetworkType);
                                entNode.SetPropertyValue("SLCAddress", dtNetworkTopology.Rows[j][2].ToString());
                                entNode.SetPropertyValue("NumberOfNotJoinedDevices", dtNetworkTopology.Rows[j][29].ToString());
                                entNode.SetPropertyValue("NotJoinedDevicesCommaSeparatedInfo", dtNetworkTopology.Rows[j][30].ToString());
                                // DeviceCount was just set from the common properties; this second
                                // write to the same property takes column 31 of the row.
                                entNode.SetPropertyValue("DeviceCount", dtNetworkTopology.Rows[j][31].ToString());

                                #region build no
                                // BuildNumber is assembled as seven comma-separated fields: column
                                // 36, column 35, RF bootloader, SLC bootloader,
                                // strRotoLoopFirmwarePresent, strSLCLoopFirmwarePresent and
                                // strSIFnBuild. Empty fields keep their comma, so field positions
                                // stay fixed. Example: column 36 "5", column 35 empty, bootloaders
                                // "1" and "2", firmware "3" and "4", SIFn empty gives
                                // "5,,1,2,3,4,".
                                string strBuildNumber = string.Empty;
                                if (dtNetworkTopology.Rows[j][36] != null && !dtNetworkTopology.Rows[j][36].ToString().Equals(string.Empty))
                                {
                                    strBuildNumber = strBuildNumber + dtNetworkTopology.Rows[j][36].ToString();
                                }
                                strBuildNumber = strBuildNumber + ",";
                                if (dtNetworkTopology.Rows[j][35] != null && !dtNetworkTopology.Rows[j][35].ToString().Equals(string.Empty))
                                {
                                    strBuildNumber = strBuildNumber + dtNetworkTopology.Rows[j][35].ToString();
                                }

                                string strDeviceSerialNumber = dtNetworkTopology.Rows[j][1].ToString();
                                // Looks up the device by exact serial number in the scan form's
                                // static list of GUI nodes and gateways and copies four version
                                // strings into static DiagnosticsGlobal fields. Those fields are
                                // not cleared per row, so when no node matches, values left by an
                                // earlier device or an earlier call are used below. Any exception
                                // is swallowed and has the same effect.
                                try
                                {
                                    if (WirelessPlugin.WirelessPlugin.objScanForm.lstGUINodesGateways != null)
                                    {
                                        foreach (WirelessNode obj in WirelessPlugin.WirelessPlugin.objScanForm.lstGUINodesGateways)
                                        {
                                            if (strDeviceSerialNumber.Equals(obj.SerialNo))
                                            {
                                                DiagnosticsGlobal.strRFBootloaderVersion = obj.strRFBootLoaderVersion;
                                                DiagnosticsGlobal.strSLCBootloaderVersion = obj.strSLCBootLoaderVersion;
                                                DiagnosticsGlobal.strRFFirmwareVersion = obj.strSoftwareVersion;
                                                DiagnosticsGlobal.strSLCFirmwareVersion = obj.strSLCFirmwareVersion;
                                                break;
                                            }
                                        }
                                    }
                                }
                                catch
                                {
                                }

                                string strRotoLoopFirmwarePresent = string.Empty, strSLCLoopFirmwarePresent = string.Empty, strSIFnBuild = string.Empty;
                                // Columns 44, 45 and 43 supply loop firmware and SIFn build text
                                // when non-empty. The SIFn build has no fallback and stays empty
                                // when column 43 is empty.
                                if (dtNetworkTopology.Rows[j][44] != null && !dtNetworkTopology.Rows[j][44].ToString().Equals(string.Empty))
                                {
                                    strRotoLoopFirmwarePresent = dtNetworkTopology.Rows[j][44].ToString();
                                }
                                if (dtNetworkTopology.Rows[j][45] != null && !dtNetworkTopology.Rows[j][45].ToString().Equals(string.Empty))
                                {
                                    strSLCLoopFirmwarePresent = dtNetworkTopology.Rows[j][45].ToString();
                                }
                                if (dtNetworkTopology.Rows[j][43] != null && !dtNetworkTopology.Rows[j][43].ToString().Equals(string.Empty))
                                {
                                    strSIFnBuild = dtNetworkTopology.Rows[j][43].ToString();
                                }

                                // Empty loop firmware values fall back to the RF and SLC firmware
                                // versions taken from the scan list (or left over from an earlier
                                // device).
                                strRotoLoopFirmwarePresent = strRotoLoopFirmwarePresent == string.Empty ? DiagnosticsGlobal.strRFFirmwareVersion : strRotoLoopFirmwarePresent;
                                strSLCLoopFirmwarePresent = strSLCLoopFirmwarePresent == string.Empty ? DiagnosticsGlobal.strSLCFirmwareVersion : strSLCLoopFirmwarePresent;

                                strBuildNumber = strBuildNumber + "," + DiagnosticsGlobal.strRFBootloaderVersion;
                                strBuildNumber = strBuildNumber + "," + DiagnosticsGlobal.strSLCBootloaderVersion;
                                strBuildNumber = strBuildNumber + "," + strRotoLoopFirmwarePresent;
                                strBuildNumber = strBuildNumber + "," + strSLCLoopFirmwarePresent;
                                strBuildNumber = strBuildNumber + "," + strSIFnBuild;

                                entNode.SetPropertyValue("BuildNumber", strBuildNumber);
                                #endregion

                                // The frequency channel string is shared by all entities and is
                                // passed through GetFrequencyChannelsTrimmedString before being
                                // stored.
                                entNode.SetPropertyValue("FrequencyChannel", GetFrequencyChannelsTrimmedString(objCommonProperties.strFrequencyChannels));

                                // A value of -1 means the value was not read; it reaches
                                // MergeProperties as the text "-1" when its column is empty or
                                // parsing stops early. A null graphics radio revision becomes an
                                // empty string.
                                int battValue = -1, totalRotoLoopSlots = -1, availableRotoLoopSlots = -1, powerCycle = -1, numberOfnetworkRestarts = -1;
                                string graphicsRadioRevision = null;

                                #region Update NetworkID
                                try
                                {
                                    // When ToolGlobals.bIsVersion2 is false, the battery value is
                                    // derived from the entity itself by
                                    // GetBatteryValueFromDeviceTroubleStatus. Otherwise column 28
                                    // is used, falling back to batteryStatusDetails keyed by
                                    // serial number when the column is empty or not positive. For
                                    // example, column 28 "0" and a dictionary entry "85" give 85.
                                    if (!WirelessPlugin.ToolGlobals.bIsVersion2)
                                    {
                                        battValue = GetBatteryValueFromDeviceTroubleStatus(entNode);
                                    }
                                    else
                                    {
                                        if (dtNetworkTopology.Rows[j][28] != null && !dtNetworkTopology.Rows[j][28].ToString().Equals(string.Empty))
                                        {
                                            battValue = int.Parse(dtNetworkTopology.Rows[j][28].ToString());
                                        }
                                        if (battValue <= 0 && batteryStatusDetails.ContainsKey(strDeviceSerialNumber))
                                        {
                                            battValue = int.Parse(batteryStatusDetails[strDeviceSerialNumber]);
                                        }
                                    }
                                    // A negative battery value is clamped to 0, so the -1 default
                                    // only reaches the property if an exception is thrown before
                                    // this line.
                                    if (battValue < 0)
                                    {
                                        battValue = 0;
                                    }

                                    // Columns 38 to 42 are read in order under one shared try. A
                                    // parse failure in, say, column 39 leaves that value and every
                                    // later one at its default, while earlier ones keep their
                                    // parsed numbers; the exception is swallowed.
                                    if (dtNetworkTopology.Rows[j][38] != null && !dtNetworkTopology.Rows[j][38].ToString().Equals(string.Empty))
                                    {
                                        totalRotoLoopSlots = int.Parse(dtNetworkTopology.Rows[j][38].ToString());
                                    }
                                    if (dtNetworkTopology.Rows[j][39] != null && !dtNetworkTopology.Rows[j][39].ToString().Equals(string.Empty))
                                    {
                                        availableRotoLoopSlots = int.Parse(dtNetworkTopology.Rows[j][39].ToString());
                                    }
                                    if (dtNetworkTopology.Rows[j][40] != null && !dtNetworkTopology.Rows[j][40].ToString().Equals(string.Empty))
                                    {
                                        powerCycle = int.Parse(dtNetworkTopology.Rows[j][40].ToString());
                                    }
                                    if (dtNetworkTopology.Rows[j][41] != null && !dtNetworkTopology.Rows[j][41].ToString().Equals(string.Empty))
                                    {
                                        numberOfnetworkRestarts = int.Parse(dtNetworkTopology.Rows[j][41].ToString());
                                    }
                                    if (dtNetworkTopology.Rows[j][42] != null && !dtNetworkTopology.Rows[j][42].ToString().Equals(string.Empty))
                                    {
                                        graphicsRadioRevision = dtNetworkTopology.Rows[j][42].ToString();
                                    }

                                }
                                catch
                                {
                                }

                                // NetworkID holds a composite string built by MergeProperties
                                // from, in this order: max hop count, battery, network ID, total
                                // slots, available slots, power cycles, network restarts and
                                // graphics radio revision.
                                entNode.SetPropertyValue("NetworkID", MergeProperties(GetMaxHopCount(), battValue.ToString(), objCommonProperties.strNetworkID, totalRotoLoopSlots.ToString(), availableRotoLoopSlots.ToString(), powerCycle.ToString(), numberOfnetworkRestarts.ToString(), (graphicsRadioRevision ?? string.Empty).ToString()));
                                #endregion
                                #region UpdateMeshID
                                // MeshID is only written when a mesh is selected in the static
                                // SelectedMeshID; a blank selection leaves the entity's previous
                                // MeshID in place.
                                if (!string.IsNullOrWhiteSpace(DiagnosticPlugin.SelectedMeshID))
                                {
                                    entNode.SetPropertyValue("MeshID", DiagnosticPlugin.SelectedMeshID);
                                }
                                #endregion
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Live-events counterpart of SaveEntities. It skips no rows and does no type repair, so a
        /// malformed row throws and stops the loop, leaving the rows before it already written. It
        /// also differs in where MeshNetworkType, BuildNumber and NetworkID come from.
        /// </summary>
        private void SaveEntitiesForLiveEvents()
        {
            if (entCurrentNetworkTopology != null &&
                        m_objIProjectMgr != null && lstBRISARIAEntities != null &&
                        lstBRISARIAEntities.Count > 0 && dtNetworkTopology != null && dtNetworkTopology.Rows.Count > 0)
            {
                for (int j = 0; j < dtNetworkTopology.Rows.Count; j++)
                {
                    string strSlotNumber = dtNetworkTopology.Rows[j][0].ToString();
                    Entity entNode = null;

                    // int.Parse throws FormatException on an empty or non-numeric slot, where
                    // SaveEntities would simply skip the row. IsValidSlotNumber picks the lookup
                    // key: a valid slot is compared with the entity's trimmed UniqueID, otherwise
                    // the serial number is used.
                    if (IsValidSlotNumber(int.Parse(strSlotNumber)))
                    {
                        entNode = lstBRISARIAEntities.Find(delegate (Entity ent) { return ent.GetPropertyValue("UniqueID").Trim() == strSlotNumber; });
                    }
                    else
                    {
                        string strSerialNumber = dtNetworkTopology.Rows[j][1].ToString();
                        entNode = lstBRISARIAEntities.Find(delegate (Entity ent) { return ent.GetPropertyValue("SerialNumber").Trim() == strSerialNumber; });
                    }

                    // A row with no matching entity raises an exception carrying
                    // ControlStrings.DATA_ERROR, and no later rows are processed.
                    if (entNode == null)
                    {
                        throw new Exception(ControlStrings.DATA_ERROR);
                    }

                    entNode.SetPropertyValue("SlotNumber", dtNetworkTopology.Rows[j][0].ToString());
                    entNode.SetPropertyValue("SLCAddress", dtNetworkTopology.Rows[j][2].ToString());

                    entNode.SetPropertyValue("NumberOfNotJoinedDevices", dtNetworkTopology.Rows[j][29].ToString());
                    entNode.SetPropertyValue("NotJoinedDevicesCommaSeparatedInfo", dtNetworkTopology.Rows[j][30].ToString());
                    entNode.SetPropertyValue("DeviceCount", dtNetworkTopology.Rows[j][31].ToString());
                    // MeshNetworkType is taken per row from column 32 here, whereas SaveEntities
                    // uses the shared common property.
                    entNode.SetPropertyValue("MeshNetworkType", dtNetworkTopology.Rows[j][32].ToString());

                    // Column 3 is parsed directly with no repair, so a non-numeric or empty type
                    // cell throws at this point.
                    if (int.Parse(dtNetworkTopology.Rows[j][3].ToString()) == 1)
                    {
                        entNode.SetPropertyValue("DeviceState", objCommonProperties.strLRTStatus);
                    }
                    else
                    {
                        entNode.SetPropertyValue("DeviceState", GetDeviceState(dtNetworkTopology.Rows[j][0].ToString()));
                    }
                    entNode.SetPropertyValue("DeviceType", CommonMethods.GetNodeTypeString(int.Parse(dtNetworkTopology.Rows[j][3].ToString())));
                    entNode.SetPropertyValue("NetworkState", objCommonProperties.strNetworkState);

                    // Child links use the same column layout and the same "127" empty rule as in
                    // SaveEntities.
                    if (!dtNetworkTopology.Rows[j][19].ToString().Equals(127.ToString()))
                    {
                        entNode.SetPropertyValue("ChildAddress1", dtNetworkTopology.Rows[j][15].ToString());
                        entNode.SetPropertyValue("ChildRSSI1", dtNetworkTopology.Rows[j][23].ToString());
                        entNode.SetPropertyValue("ChildSlot1", dtNetworkTopology.Rows[j][19].ToString());
                    }
                    else
                    {
                        entNode.SetPropertyValue("ChildAddress1", string.Empty);
                        entNode.SetPropertyValue("ChildRSSI1", string.Empty);
                        entNode.SetPropertyValue("ChildSlot1", string.Empty);
                    }

                    if (!dtNetworkTopology.Rows[j][20].ToString().Equals(127.ToString()))
                    {
                        entNode.SetPropertyValue("ChildAddress2", dtNetworkTopology.Rows[j][16].ToString());
                        entNode.SetPropertyValue("ChildRSSI2", dtNetworkTopology.Rows[j][24].ToString());
                        entNode.SetPropertyValue("ChildSlot2", dtNetworkTopology.Rows[j][20].ToString());
                    }
                    else
                    {
                        entNode.SetPropertyValue("ChildAddress2", string.Empty);
                        entNode.SetPropertyValue("ChildRSSI2", string.Empty);
                        entNode.SetPropertyValue("ChildSlot2", string.Empty);
                    }

                    if (!dtNetworkTopology.Rows[j][21].ToString().Equals(127.ToString()))
                    {
                        entNode.SetPropertyValue("ChildAddress3", dtNetworkTopology.Rows[j][17].ToString());
                        entNode.SetPropertyValue("ChildRSSI3", dtNetworkTopology.Rows[j][25].ToString());
                        entNode.SetPropertyValue("ChildSlot3", dtNetworkTopology.Rows[j][21].ToString());
                    }
                    else
                    {
                        entNode.SetPropertyValue("ChildAddress3", string.Empty);
                        entNode.SetPropertyValue("ChildRSSI3", string.Empty);
                        entNode.SetPropertyValue("ChildSlot3", string.Empty);
                    }

                    if (!dtNetworkTopology.Rows[j][22].ToString().Equals(127.ToString()))
                    {
                        entNode.SetPropertyValue("ChildAddress4", dtNetworkTopology.Rows[j][18].ToString());
                        entNode.SetPropertyValue("ChildRSSI4", dtNetworkTopology.Rows[j][26].ToString());
                        entNode.SetPropertyValue("ChildSlot4", dtNetworkTopology.Rows[j][22].ToString());
                    }
                    else
                    {
                        entNode.SetPropertyValue("ChildAddress4", string.Empty);
                        entNode.SetPropertyValue("ChildRSSI4", string.Empty);
                        entNode.SetPropertyValue("ChildSlot4", string.Empty);
                    }

                    // Parent links follow the SaveEntities layout: only for types other than 1,
                    // and the third parent only in a linear mesh.
                    if (int.Parse(dtNetworkTopology.Rows[j][3].ToString()) != 1)
                    {
                        if (!dtNetworkTopology.Rows[j][5].ToString().Equals(127.ToString()))
                        {
                            entNode.SetPropertyValue("ParentAddress1", dtNetworkTopology.Rows[j][4].ToString());
                            entNode.SetPropertyValue("ParentRSSI1", dtNetworkTopology.Rows[j][6].ToString());
                            entNode.SetPropertyValue("ParentSlot1", dtNetworkTopology.Rows[j][5].ToString());
                        }
                        else
                        {
                            entNode.SetPropertyValue("ParentAddress1", string.Empty);
                            entNode.SetPropertyValue("ParentRSSI1", string.Empty);
                            entNode.SetPropertyValue("ParentSlot1", string.Empty);
                        }

                        if (!dtNetworkTopology.Rows[j][9].ToString().Equals(127.ToString()))
                        {
                            entNode.SetPropertyValue("ParentAddress2", dtNetworkTopology.Rows[j][8].ToString());
                            entNode.SetPropertyValue("ParentRSSI2", dtNetworkTopology.Rows[j][10].ToString());
                            entNode.SetPropertyValue("ParentSlot2", dtNetworkTopology.Rows[j][9].ToString());
                        }
                        else
                        {
                            entNode.SetPropertyValue("ParentAddress2", string.Empty);
                            entNode.SetPropertyValue("ParentRSSI2", string.Empty);
                            entNode.SetPropertyValue("ParentSlot2", string.Empty);
                        }

                        if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.LINEARMESH)
                        {
                            if (!dtNetworkTopology.Rows[j][13].ToString().Equals(127.ToString()))
                            {
                                entNode.SetPropertyValue("ParentAddress3", dtNetworkTopology.Rows[j][12].ToString());
                                entNode.SetPropertyValue("ParentRSSI3", dtNetworkTopology.Rows[j][14].ToString());
                                entNode.SetPropertyValue("ParentSlot3", dtNetworkTopology.Rows[j][13].ToString());
                            }
                            else
                            {
                                entNode.SetPropertyValue("ParentAddress3", string.Empty);
                                entNode.SetPropertyValue("ParentRSSI3", string.Empty);
                                entNode.SetPropertyValue("ParentSlot3", string.Empty);
                            }
                        }
                    }
                    // BuildNumber is copied whole from objCommonProperties.strBuildNumber rather
                    // than assembled per device.
                    entNode.SetPropertyValue("BuildNumber", objCommonProperties.strBuildNumber);
                    entNode.SetPropertyValue("SerialNumber", dtNetworkTopology.Rows[j][1].ToString());
                    entNode.SetPropertyValue("SuperFrameDuration", objCommonProperties.strSuperFrameDuration);
                    entNode.SetPropertyValue("EndLatency", objCommonProperties.strEndToEndLatency);
                    entNode.SetPropertyValue("NetworkCapacity", objCommonProperties.strNetworkCapacity);
                    entNode.SetPropertyValue("FrequencyChannel", GetFrequencyChannelsTrimmedString(objCommonProperties.strFrequencyChannels));

                    // The NetworkID inputs are the raw text of columns 28 and 38–42, so empty
                    // cells pass through as empty strings rather than the "-1" or clamped 0 used
                    // by SaveEntities.
                    entNode.SetPropertyValue("NetworkID", MergeProperties(GetMaxHopCount(), dtNetworkTopology.Rows[j][28].ToString(),
                                                                          objCommonProperties.strNetworkID, dtNetworkTopology.Rows[j][38].ToString(),
                                                                          dtNetworkTopology.Rows[j][39].ToString(), dtNetworkTopology.Rows[j][40].ToString(),
                                                                          dtNetworkTopology.Rows[j][41].ToString(), dtNetworkTopology.Rows[j][42].ToString()));
                }
            }
        }

        /// <summary>
        /// Removes entities with a repeated trimmed SlotNumber, keeping the first in list order,
        /// then rebuilds the topology entity's EntityCollection without repeated members. Example:
        /// slots "5", "5 " and "7" keep the first entity and the "7" entity.
        /// </summary>
        private void EnsureSavedOnce()
        {
            // Iteration runs over a copy so the field can be replaced afterwards without touching
            // the list being read.
            List<Entity> lstBRISARIAEntitiesCopy = new List<Entity>(lstBRISARIAEntities);
            List<Entity> finallist = new List<Entity>();


            foreach (Entity ent in lstBRISARIAEntitiesCopy)
            {
                // Each entity is checked against every entity already kept, so the cost grows with
                // the square of the count. All entities with an empty SlotNumber compare equal, so
                // only the first of them survives.
                if (!finallist.Exists(delegate (Entity entity) { return entity.GetPropertyValue("SlotNumber").Trim() == ent.GetPropertyValue("SlotNumber").Trim(); }))
                {
                    finallist.Add(ent);
                }
            }
            // The field now refers to a new list; any code still holding the old list reference
            // keeps seeing the duplicates.
            lstBRISARIAEntities = new List<Entity>(finallist);

            EntityCollection collection = new EntityCollection();
            collection = entCurrentNetworkTopology.EntityCollection;
            EntityCollection finalcollection = new EntityCollection();
            // Duplicates here are decided by whatever equality EntityCollection.Contains uses, and
            // the resulting collection replaces the original on entCurrentNetworkTopology.
            foreach (Entity ent in collection)
            {
                if (!finalcollection.Contains(ent))
                {
                    finalcollection.Add(ent);
                }
            }
            entCurrentNetworkTopology.EntityCollection = finalcollection;
        }

        /// <summary>
        /// This method is the callback for communication errors reported by the gateway.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objCommMgr_CommErrorOccured(object sender, CommErrorEventArgs e)
        {
        }

        /// <summary>
        /// This method is the callback for the data received from gateway.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objCommMgr_DataReceived(object sender, DataReceivedEventArgs e)
        {
            // Only the latest packet is kept: each event overwrites the previous one, and nothing
            // here signals that a new packet has arrived.
            this.m_objWirelessPacket = e.Packet;
        }

        /// <summary>
        /// This method is the callback for Live Events data received from the gateway.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objCommMgr_LiveEventsDataReceived(object sender, LiveEventsDataReceivedEventArgs e)
        {
        }

        /// <summary>
        /// Gets the labels mapping for network devices.
        /// </summary>
        private void GetDeviceLabelsMapping()
        {
            // The project root is fetched lazily and cached. If the project manager is not yet
            // set, Connect is called with the tool infrastructure first, and the next line relies
            // on Connect having set m_objIProjectMgr.
            if (m_objprjrootentity == null)
            {
                if (m_objIProjectMgr == null)
                {
                    Connect(m_objIToolInfrastructure);
                }
                m_objprjrootentity = m_objIProjectMgr.GetActiveProject();
            }

            // lstDeviceLabelsMapping is passed by ref so DiagnosticsGlobal can fill or replace it.
            DiagnosticsGlobal.GetDeviceLabelsMapping(m_objprjrootentity, ref lstDeviceLabelsMapping, m_objIProjectMgr);
        }

        /// <summary>
        /// Gets the device label of the given device from the available labels list.
        /// </summary>
        /// <param name="strSerialNumber"></param>
        /// <returns></returns>
        private string GetDeviceLabelForSerialNumber(string strSerialNumber)
        {
            if (lstDeviceLabelsMapping != null)
            {
                // Leading zeros are stripped on both sides, so "000123" matches "123". Exists and
                // Find scan the list twice with the same predicate, so the Find result is non-null
                // once Exists is true. With no list or no match the label is an empty string.
                if (lstDeviceLabelsMapping.Exists(delegate (DeviceLabelsMapping dlm)
                {
                    return dlm.SerialNumber.TrimStart(new char[] { '0' }) == strSerialNumber.TrimStart(new char[] { '0' });
                }) == true)
                {
                    return lstDeviceLabelsMapping.Find(delegate (DeviceLabelsMapping dlm)
                    {
                        return dlm.SerialNumber.TrimStart(new char[] { '0' }) == strSerialNumber.TrimStart(new char[] { '0' });
                    }).DeviceLabel;
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Gets the list of precommissioned devices for the current project.
        /// </summary>
        private void GetPrecommissionedDevicesData()
        {
            // Unlike GetDeviceLabelsMapping there is no Connect fallback, so m_objIProjectMgr must
            // already be set when the root is not yet cached.
            if (m_objprjrootentity == null)
            {
                m_objprjrootentity = m_objIProjectMgr.GetActiveProject();
            }
            // The empty list is replaced through the out parameter by whatever
            // GetDownloadedNodesList produces.
            lstDownloadedNodes = new List<DownloadedNodes>();
            DiagnosticsGlobal.GetDownloadedNodesList(m_objprjrootentity, out lstDownloadedNodes, m_objIProjectMgr);
        }

        /// <summary>
        /// Stores the serial number under the given network ID through DiagnosticsGlobal, using the
        /// ProjectId property of the project's "DiagnosticView" entity. Any exception, including a
        /// null cached project root, is reported only as false.
        /// </summary>
        private bool AddNewDeviceToMeshFormation(string strNetworkID, string strSerialNumber)
        {
            try
            {
                DiagnosticsGlobal.AddDownloadedNodesList(strNetworkID, strSerialNumber, m_objIProjectMgr, m_objprjrootentity, m_objprjrootentity.EntityCollection.GetEntity("DiagnosticView").GetPropertyValue("ProjectId"));
                return true;
            }
            catch { return false;}
        }
        
        /// <summary>
        /// Using the data from precommissioned devices list, network topology table is updated with inputs about
        /// "DeviceNotFound" and "OrphanFound"
        /// </summary>
        private void ModifyForMeshFormationData()
        {
            //Get Retrieved findings - both those in precommissioned list and not.

            if (lstDownloadedNodes != null && lstDownloadedNodes.Count > 0)
            {
                // Only downloaded entries for the current network ID are used. NodesList holds
                // "serial:type" pairs separated by ';'; for example "A1:3;B2:5;bad" yields calls
                // for A1 with 3 and B2 with 5, and "bad" is skipped because it does not split into
                // exactly two parts.
                foreach (DownloadedNodes downNodes in lstDownloadedNodes)
                {
                    if (downNodes.NetworkID.Equals(objCommonProperties.strNetworkID))
                    {
                        string[] strSNandDeviceTypes = downNodes.NodesList.Split(';');
                        if (strSNandDeviceTypes.Length > 0)
                        {
                            for (int nIndex = 0; nIndex < strSNandDeviceTypes.Length; nIndex++)
                            {
                                string[] strSNandDeviceType = strSNandDeviceTypes[nIndex].Split(':');
                                if (strSNandDeviceType != null && strSNandDeviceType.Length == 2)
                                {
                                    SetMeshFormationData(strSNandDeviceType[0], strSNandDeviceType[1]);//to set found or not found
                                }
                            }
                        }
                    }
                }
            }

            //to set the not in both 
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > 0)
            {
                // Runs after the downloaded-node pass, so rows already tagged as found in both or
                // as added keep their tag. Only rows whose column 34 is empty (including DBNull)
                // become NotPrecommissionedButFound. A tag set by an earlier call is never
                // re-evaluated here.
                for (int nIndex = 0; nIndex < dtNetworkTopology.Rows.Count; nIndex++)
                {
                    if (dtNetworkTopology.Rows[nIndex] != null)
                    {
                        if (dtNetworkTopology.Rows[nIndex][34] == null || dtNetworkTopology.Rows[nIndex][34].ToString().Equals(string.Empty))
                        {
                            dtNetworkTopology.Rows[nIndex][34] = DiagnosticsGlobal.strNotPrecommissionedButFound;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tags the first row with this exact serial as found in both lists, or appends a new row
        /// for a device that is in the downloaded list but not in the table.
        /// </summary>
        private void SetMeshFormationData(string strSerialNumber, string strDeviceType)
        {
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > 0)
            {
                bool nIsAlreadyFound = false;
                for (int nIndex = 0; nIndex < dtNetworkTopology.Rows.Count; nIndex++)
                {
                    // Serial numbers are compared as exact text, without trimming or leading-zero
                    // handling, and the search stops at the first match.
                    if (dtNetworkTopology.Rows[nIndex] != null && dtNetworkTopology.Rows[nIndex][1] != null
                        && dtNetworkTopology.Rows[nIndex][1].ToString().Equals(strSerialNumber))
                    {
                        dtNetworkTopology.Rows[nIndex][34] = DiagnosticsGlobal.strFoundInBoth;
                        nIsAlreadyFound = true;
                        break;
                    }
                }

                if (nIsAlreadyFound == false)//newly found device, add it to table
                {
                    // Rows.Add with no values appends a row whose other columns hold their
                    // defaults; only the tag, serial, type and slot columns are filled below.
                    dtNetworkTopology.Rows.Add();
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][34] = DiagnosticsGlobal.strNotRetrievedHenceAdded;
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] = strSerialNumber;

                    // The device type is stored as the text taken from the node list.
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3] = strDeviceType;
                    // Added rows get slot numbers from 200 upward using the
                    // nOrphanDevicesAlreadyFound field: the first becomes "200", the next "201".
                    // The counter is not reset in this method, so numbering continues across
                    // calls.
                    int nNumberOfOrphansAlreadyFound = 200 + nOrphanDevicesAlreadyFound;
                    nOrphanDevicesAlreadyFound++;
                    dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] = nNumberOfOrphansAlreadyFound.ToString();//set orphan slot nos
                }
            }
        }
        #endregion Public Method
    }
}
