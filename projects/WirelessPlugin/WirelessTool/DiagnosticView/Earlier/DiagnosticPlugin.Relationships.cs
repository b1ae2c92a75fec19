// In this build only the members that DiagnosticView lacks are compiled from this file; the others repeat DiagnosticView members or cannot compile here (README), and stay out under #if DIAGNOSTICVIEW_EARLIER.
using System;
using System.Data;
using System.Resources;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using Microsoft.Win32;

using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;


namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Diagnostic plugin
    /// </summary>
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region "Private Fields Functions"
        /// <summary>
        /// Refreshes the data in dtNetworkTopology - inactive devices removed
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private void RefreshDataTable()
        {
            // The copy loop below moves values by column index, so this column order is the
            // contract between the two tables. Index 0 is the slot, 1 the serial number, 3 the
            // device type, 4–12 the three parent triples, 13–16 the child serials, 17–20 the child
            // slots, 21–24 the child RSSIs and 25 the battery life. Inserting or reordering a
            // column here shifts every index below.
            DataTable dtTemp = new DataTable();
            dtTemp.Columns.Add("SlotNumber", typeof(System.Byte));
            dtTemp.Columns.Add("DeviceSerialNumber", typeof(System.String));
            dtTemp.Columns.Add("SLCAddress", typeof(System.String));
            dtTemp.Columns.Add("DeviceType", typeof(System.Byte));
            dtTemp.Columns.Add("Parent1SerialNumber", typeof(System.String));
            dtTemp.Columns.Add("Parent1Slot", typeof(System.Byte));
            dtTemp.Columns.Add("Parent1RSSI", typeof(System.Byte));
            dtTemp.Columns.Add("Parent2SerialNumber", typeof(System.String));
            dtTemp.Columns.Add("Parent2Slot", typeof(System.Byte));
            dtTemp.Columns.Add("Parent2RSSI", typeof(System.Byte));
            dtTemp.Columns.Add("Parent3SerialNumber", typeof(System.String));
            dtTemp.Columns.Add("Parent3Slot", typeof(System.Byte));
            dtTemp.Columns.Add("Parent3RSSI", typeof(System.Byte));
            dtTemp.Columns.Add("Child1SerialNumber", typeof(System.String));
            dtTemp.Columns.Add("Child2SerialNumber", typeof(System.String));
            dtTemp.Columns.Add("Child3SerialNumber", typeof(System.String));
            dtTemp.Columns.Add("Child4SerialNumber", typeof(System.String));
            dtTemp.Columns.Add("Child1Slot", typeof(System.Byte));
            dtTemp.Columns.Add("Child2Slot", typeof(System.Byte));
            dtTemp.Columns.Add("Child3Slot", typeof(System.Byte));
            dtTemp.Columns.Add("Child4Slot", typeof(System.Byte));
            dtTemp.Columns.Add("Child1RSSI", typeof(System.Byte));
            dtTemp.Columns.Add("Child2RSSI", typeof(System.Byte));
            dtTemp.Columns.Add("Child3RSSI", typeof(System.Byte));
            dtTemp.Columns.Add("Child4RSSI", typeof(System.Byte));
            dtTemp.Columns.Add("BatteryLife", typeof(System.String));
            dtTemp.Columns.Add("NumberOfNotJoinedDevices", typeof(System.String));
            dtTemp.Columns.Add("NotJoinedDevicesCommaSeparatedInfo", typeof(System.String));
            dtTemp.Columns.Add("DeviceCount", typeof(System.String));
            dtTemp.Columns.Add("MeshNetworkType", typeof(System.String));
            dtTemp.Columns.Add("BuildNumber", typeof(System.String));
            dtTemp.Columns.Add("Precommissioned", typeof(System.String));
            List<string> lstDeviceSerialNumbers = new List<string>();
            string strDeviceSerialNumber;

            // Collects each distinct serial number once, in order of first appearance, so the
            // rebuilt table has exactly one row per device.
            foreach (DataRow row in dtNetworkTopology.Rows)
            {
                strDeviceSerialNumber = row[1].ToString();
                if (!lstDeviceSerialNumbers.Contains(strDeviceSerialNumber))
                    lstDeviceSerialNumbers.Add(strDeviceSerialNumber);
            }

            foreach (string strSerialNumber in lstDeviceSerialNumbers)
            {
                foreach (DataRow row in dtNetworkTopology.Rows)
                {
                    // The break below means only the first row for a serial is copied, and any
                    // later duplicate rows for it are dropped.
                    if (row[1].ToString() == strSerialNumber)    //	The device at the current index exists
                    {
                        // Only the columns assigned below are carried over. Every other column in
                        // the new row stays DBNull, which later checks read as an empty string.
                        dtTemp.Rows.Add();
                        dtTemp.Rows[dtTemp.Rows.Count - 1][30] = row[30];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][25] = row[25];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][13] = row[13];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][21] = row[21];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][17] = row[17];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][14] = row[14];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][22] = row[22];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][18] = row[18];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][15] = row[15];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][23] = row[23];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][19] = row[19];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][16] = row[16];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][24] = row[24];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][20] = row[20];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][1] = row[1];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][3] = row[3];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][4] = row[4];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][6] = row[6];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][5] = row[5];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][7] = row[7];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][9] = row[9];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][8] = row[8];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][10] = row[10];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][11] = row[11];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][12] = row[12];

                        dtTemp.Rows[dtTemp.Rows.Count - 1][0] = row[0];

                        break;
                    }
                }
            }

            // The old table is replaced rather than edited in place. Callers must re-read
            // dtNetworkTopology and must not hold on to rows from before this call.
            dtNetworkTopology.Rows.Clear();
            dtNetworkTopology = dtTemp;

            List<Entity> lstUnselectedDevices = new List<Entity>();
            foreach (Entity entTemp in lstNetworkTopologyEntities)
            {
                string strSlotNumber;

                strSlotNumber = entTemp.GetPropertyValue("SlotNumber").Trim();
                // Slot 127 marks a device with no slot. Leading zeros are trimmed so that "0127"
                // and "127" both match, and such entities are always dropped from the view.
                if (strSlotNumber.TrimStart(new char[] { '0' }) == "127")
                {
                    lstUnselectedDevices.Add(entTemp);
                    continue;
                }

                // An entity is dropped only when the last row has been checked without a serial
                // match, ignoring leading zeros. If the table is empty this loop never runs, so no
                // entity with a real slot is dropped.
                for (int iCnt = 0; iCnt < dtNetworkTopology.Rows.Count; iCnt++)
                {
                    if (entTemp.GetPropertyValue("SerialNumber").Trim().TrimStart(new char[] { '0' }) ==
                        dtNetworkTopology.Rows[iCnt][1].ToString().TrimStart(new char[] { '0' }).Trim())
                        break;
                    else if (iCnt == dtNetworkTopology.Rows.Count - 1)
                    {
                        lstUnselectedDevices.Add(entTemp);
                    }
                }
            }

            // Removal happens after the scan so that lstNetworkTopologyEntities is not changed
            // while it is being enumerated.
            foreach (Entity entToUnselect in lstUnselectedDevices)
            {
                lstNetworkTopologyEntities.Remove(entToUnselect);
                entCurrentNetworkTopology.EntityCollection.Remove(entToUnselect);
            }

            List<Entity> lstConnectionEntitiesToRemove = new List<Entity>();
            List<Entity> lstConnectionEntitiesPresent = new List<Entity>();

            // Connection entities have type code 10. The first entity seen for each UniqueID is
            // kept, and later ones with the same UniqueID are treated as duplicates.
            for (int iCnt = 0; iCnt < entCurrentNetworkTopology.EntityCollection.Count; iCnt++)
            {
                if (entCurrentNetworkTopology.EntityCollection[iCnt].EntityTypeCode == 10)
                {
                    if (!lstConnectionEntitiesPresent.Exists(e => e.GetPropertyValue("UniqueID") ==
                        entCurrentNetworkTopology.EntityCollection[iCnt].GetPropertyValue("UniqueID")))
                    {
                        lstConnectionEntitiesPresent.Add(entCurrentNetworkTopology.EntityCollection[iCnt]);
                    }
                    else if (lstRemovedEntities != null && !lstRemovedEntities.Exists(e => e.GetPropertyValue("UniqueID") ==
                        entCurrentNetworkTopology.EntityCollection[iCnt].GetPropertyValue("UniqueID")))
                    {
                        lstConnectionEntitiesToRemove.Add(entCurrentNetworkTopology.EntityCollection[iCnt]);
                    }
                }
            }

            // Duplicates are removed in a second pass because removing inside the indexed scan
            // would shift the positions still to be visited.
            foreach (Entity entToRemove in lstConnectionEntitiesToRemove)
            {
                entCurrentNetworkTopology.EntityCollection.Remove(entToRemove);
            }
            
        }

        /// <summary>
        /// Gets the state change and inactive device slots from a byte list
        /// </summary>
        /// <param name="lstByt">List of bytes to be converted into bits</param>
        /// <param name="nNumberOfDevices">Number of devices (slot numbers up to which bits have to be obtained)</param>
        /// <param name="lstInactiveSlots">Returns the inactive slots.</param>
        /// <returns>State change device slots list</returns>
        private List<int> GetStateChangeDeviceSlots(List<byte> lstByt, int nNumberOfDevices, out List<int> lstInactiveSlots)
        {
            // Every bit becomes a 1-based slot number, counted from the least significant bit of
            // the last byte. Set bits go to the returned list and clear bits go to
            // lstInactiveSlots, so together the two lists cover every bit. Example: bytes {0x01,
            // 0x80} give "0000000110000000" (16 bits). Slots 8 and 9 are set, and slots 1–7 and
            // 10–16 are inactive.
            List<int> lstSlots = new List<int>();
            lstInactiveSlots = new List<int>();

            string strBinaryRepresentationOfBytes = string.Empty;

            foreach (byte bytTemp in lstByt)
            {
                if (bytTemp >= Math.Pow(2, 9))
                {
                    throw new Exception(PopupMessages.EVENTS_DATA_ERROR);
                }
                // PadLeft keeps each byte at exactly 8 characters, so bit positions stay aligned
                // to slot numbers across bytes.
                strBinaryRepresentationOfBytes += Convert.ToString(bytTemp, 2).PadLeft(8, '0');
            }

            for (int iCnt = strBinaryRepresentationOfBytes.Length - 1; iCnt >= 0; iCnt--)
            {
                if (strBinaryRepresentationOfBytes[iCnt] == '1')
                {
                    // The position is counted from the right end, so the character at index i maps
                    // to slot (length − i).
                    lstSlots.Add(strBinaryRepresentationOfBytes.Length - iCnt);
                }
                else
                {
                    lstInactiveSlots.Add(strBinaryRepresentationOfBytes.Length - iCnt);
                }
            }
            return lstSlots;
        }

        /// <summary>
        /// Update parent references
        /// </summary>
        /// <param name="strAddress">Address</param>
        /// <param name="strOldSerialNumber">Old serial number</param>
        /// <param name="strNewSerialNumber">New serial number</param>
        private void UpdateParentReferences(string strAddress, string strOldSerialNumber, string strNewSerialNumber)
        {
            Entity entTemp;

            // An empty address is a no-op. Otherwise the parent is looked up by formatted SLC
            // address among field devices only.
            if (strAddress != string.Empty)
            {
                entTemp = lstNetworkTopologyEntities.Find(e => FormatSLCAddress(strAddress) == 
                    FormatSLCAddress(e.GetPropertyValue(ControlStrings.SLC_ADDRESS)) && 
                    e.GetPropertyValue(ControlStrings.DEVICE_TYPE) == ControlStrings.FIELD_DEVICE);
                if (entTemp != null)
                {
                    // Only the first child field holding the old serial is rewritten, so a parent
                    // listing the same child twice keeps the second entry.
                    if (entTemp.GetPropertyValue("ChildAddress1") == strOldSerialNumber)
                    {
                        entTemp.SetPropertyValue("ChildAddress1", strNewSerialNumber);
                    }
                    else if (entTemp.GetPropertyValue("ChildAddress2") == strOldSerialNumber)
                    {
                        entTemp.SetPropertyValue("ChildAddress2", strNewSerialNumber);
                    }
                    else if (entTemp.GetPropertyValue("ChildAddress3") == strOldSerialNumber)
                    {
                        entTemp.SetPropertyValue("ChildAddress3", strNewSerialNumber);
                    }
                    else if (entTemp.GetPropertyValue("ChildAddress4") == strOldSerialNumber)
                    {
                        entTemp.SetPropertyValue("ChildAddress4", strNewSerialNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Update child references
        /// </summary>
        /// <param name="strAddress">Address</param>
        /// <param name="strOldSerialNumber">Old serial number</param>
        /// <param name="strNewSerialNumber">New serial number</param>
        private void UpdateChildReferences(string strAddress, string strOldSerialNumber, string strNewSerialNumber)
        {
            Entity entTemp;

            if (strAddress != string.Empty)
            {
                entTemp = lstNetworkTopologyEntities.Find(e => FormatSLCAddress(strAddress) == 
                    FormatSLCAddress(e.GetPropertyValue(ControlStrings.SLC_ADDRESS)) && 
                    e.GetPropertyValue(ControlStrings.DEVICE_TYPE) == ControlStrings.FIELD_DEVICE);
                if (entTemp != null)
                {
                    // Only the first matching parent field is rewritten. The third parent field is
                    // considered only on a Class A mesh, mirroring GetNumberOfParents.
                    if (entTemp.GetPropertyValue("ParentAddress1") == strOldSerialNumber)
                    {
                        entTemp.SetPropertyValue("ParentAddress1", strNewSerialNumber);
                    }
                    else if (entTemp.GetPropertyValue("ParentAddress2") == strOldSerialNumber)
                    {
                        entTemp.SetPropertyValue("ParentAddress2", strNewSerialNumber);
                    }
                    else if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA &&
                        entTemp.GetPropertyValue("ParentAddress3") == strOldSerialNumber)
                    {
                        entTemp.SetPropertyValue("ParentAddress3", strNewSerialNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Checks if a device is an orphan device (slot 200 and more)
        /// </summary>
        /// <param name="strSerialNumber">Serial number</param>
        /// <returns>True if the device is a orphan device</returns>
        private bool IsAnOrphanDevice(string strSerialNumber)    
        {
            // A null or empty serial, or a serial not found in the table, is not an orphan. The
            // serial is compared exactly, without trimming.
            if (strSerialNumber != null && !strSerialNumber.Equals(string.Empty))
            {
                for (int iCnt = 0; iCnt < dtNetworkTopology.Rows.Count; iCnt++)
                {
                    if (dtNetworkTopology.Rows[iCnt][1].ToString().Equals(strSerialNumber))
                    {
                        // A row with a missing or empty slot counts as an orphan, as does any slot
                        // of 200 or more.
                        if (dtNetworkTopology.Rows[iCnt][0] == null ||
                            dtNetworkTopology.Rows[iCnt][0].ToString().Equals(string.Empty) ||
                            int.Parse(dtNetworkTopology.Rows[iCnt][0].ToString()) >= 200)
                        {
                            return true;
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Refreshes the coordinate properties of all connection lines so that they are drawn as thicker lines.
        /// </summary>
        private void RefreshAllCoordinatesPropertiesOfConnectionLines()
        {
            if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
            {
                foreach (Entity entTemp in entCurrentNetworkTopology.EntityCollection)
                {
                    if (entTemp.EntityTypeCode == nConnectionEntityTypeCode)
                    {
                        entTemp.SetPropertyValue("Coordinates", 
                            GetThickerConnectionLineProperty(entTemp.GetPropertyValue("Coordinates")));
                    }
                }
            }
        }

        /// <summary>
        /// Removes all the dotted lines that are drawn
        /// </summary>
        private void RemoveAllDottedLines()
        {
            if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
            {
                List<Entity> lstEntToRemove = new List<Entity>();
                int nCount;
                foreach (Entity entTemp in entCurrentNetworkTopology.EntityCollection)
                {
                    if (entTemp.EntityTypeCode == nConnectionEntityTypeCode && IsDashedLine(entTemp.GetPropertyValue("Coordinates")))
                    {
                        lstEntToRemove.Add(entTemp);
                    }
                }
                foreach (Entity entTemp in lstEntToRemove)
                {
                    // Individual removal failures are ignored so that the remaining dotted lines
                    // are still removed.
                    try
                    {
                        entCurrentNetworkTopology.EntityCollection.Remove(entTemp);
                    }
                    catch { }
                }
                if (lstConnectionEntityRelationship != null)
                {
                    // Decrementing after RemoveAt makes the loop re-check the element that shifted
                    // into the removed position, so adjacent dotted entries are not skipped.
                    for (nCount = 0; nCount < lstConnectionEntityRelationship.Count; nCount++)
                    {
                        if (lstConnectionEntityRelationship[nCount].enumConnectionLineType == ConnectionLineType.DOTTED_DASHED)
                        {
                            lstConnectionEntityRelationship.RemoveAt(nCount--);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the situation when an unchanged device is right clicked
        /// </summary>
        /// <param name="args">Entity Event Arguments</param>
        private void OnRightClickingADevice(EntityEventArgs args)
        {
            if (!bIsNetworkStatsDataValid)
            {
                DisplayMessageToUser("Network statistics data is not present or is invalid. Please retrieve Advanced Statistics.", DisplayMessageType.ERROR);
                // The forcing flag is set only for the duration of the EnableDisableButtons call,
                // then cleared, so the Advanced Statistics button is enabled for this prompt
                // without changing later button state.
                bRightClickInfoNotPresentMessageDisplayed = true;
                bForcefullyEnableAdvanceStatsButton = true;
                EnableDisableButtons();
                bForcefullyEnableAdvanceStatsButton = false;
            }
            else
            {
                // Potential parents are looked for only when the device fails its class
                // guidelines. The message appears only when no dotted line could be drawn either.
                if (!ConsiderClassSpecificGuidelinesForSelectedDevice(args))
                {
                    if (!ConsiderPotentialParents(args))
                    {
                        DisplayMessageToUser("The device does not meet the class guidelines.", DisplayMessageType.INFORMATION);
                    }
                }
            }
        }
#endif

        /// <summary>
        /// Gets the list of potential parents of the selected device
        /// </summary>
        /// <param name="nSlotNumberOfSelectedDevice">Slot number</param>
        /// <returns>List of Potential Parents</returns>
        private List<PotentialParents> GetPotentialParentsInfo(byte nSlotNumberOfSelectedDevice)
        {
            List<PotentialParents> lstPotentialParentsInfo = new List<PotentialParents>();

            try
            {
                // Slot 127 and an empty table yield an empty list. Any exception, including a
                // selected slot with no row (index −1), yields null, which
                // ConsiderPotentialParents treats as no candidates.
                if (nSlotNumberOfSelectedDevice >= 0 &&
                    nSlotNumberOfSelectedDevice != 127 && dtNetworkTopology != null &&
                    dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > 0)
                {
                    RelationBetweenRows enumRelation;
                    int nNumberOfChildren;

                    int nCount;
                    int nIndex = GetRowIndexBySlotNumber(nSlotNumberOfSelectedDevice);
                    // Gateway rows never get candidates. Only a selected field device proceeds.
                    if ((byte)dtNetworkTopology.Rows[nIndex][3] !=
                        (byte)NodeType.GATEWAYDEVICE)   //Only field device selection should be allowed
                    {
                        for (nCount = 0; nCount < dtNetworkTopology.Rows.Count; nCount++)
                        {
                            // A candidate is skipped if it is the device itself, has slot 127 or
                            // has an empty slot.
                            if (!dtNetworkTopology.Rows[nCount][0].ToString().Equals(nSlotNumberOfSelectedDevice.ToString()) &&
                                !dtNetworkTopology.Rows[nCount][0].ToString().Equals("127") &&
                                !dtNetworkTopology.Rows[nCount][0].ToString().Equals(string.Empty))
                            {
                                enumRelation = GetRelationBetweenRows(nIndex, nCount);
                                // Only devices that are not already parent or child of the
                                // selected device qualify, and only when their link to it is below
                                // the weak-link RSSI threshold.
                                if (enumRelation == RelationBetweenRows.NONE)
                                {
                                    if (IsAConsiderableWeakLink(
                                        dtNetworkTopology.Rows[nIndex][1].ToString(),
                                        dtNetworkTopology.Rows[nCount][1].ToString()))
                                    {
                                        // nCount is an int, so this calls the row-index overload,
                                        // not the slot-number overload. A result of −1 (error) or
                                        // a full child list excludes the candidate.
                                        nNumberOfChildren = GetNumberOfChildren(nCount);
                                        if (nNumberOfChildren >= 0 && nNumberOfChildren < DiagnosticsGlobal.MAX_NUMBER_OF_CHILDREN)
                                        {
                                            PotentialParents objPotentialParents = new PotentialParents();
                                            // Free child slots are MAX_NUMBER_OF_CHILDREN minus
                                            // the current children. For example, with a maximum of
                                            // 4 and 1 child, 3 slots are shown.
                                            objPotentialParents.nAvailableNumberOfChildrenSlots = DiagnosticsGlobal.MAX_NUMBER_OF_CHILDREN - nNumberOfChildren;
                                            // byte.Parse throws for slots above 255, which sends
                                            // the whole call to the catch and returns null.
                                            objPotentialParents.nParentSlotNumber = byte.Parse(dtNetworkTopology.Rows[nCount][0].ToString());
                                            lstPotentialParentsInfo.Add(objPotentialParents);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                lstPotentialParentsInfo = null;
            }
            return lstPotentialParentsInfo;
        }

        /// <summary>
        /// Checks if the link between two devices is weaker than the weak link threshold
        /// </summary>
        /// <param name="strSerial1">Serial number to check in the Signal stength list</param>
        /// <param name="strSerial2">Serial number to check in the Signal stength list</param>
        /// <returns>boolean</returns>
#if DIAGNOSTICVIEW_EARLIER
        private bool IsAConsiderableWeakLink(string strSerial1, string strSerial2)
        {
            if (lstNetworkStatsPair != null)
            {
                for (int nCnt = 0; nCnt < lstNetworkStatsPair.Count; nCnt++)
                {
                    // A pair matches in either order. Serials from the statistics are normalised
                    // with FormatSerialNumber, while the table serials are compared as given.
                    if ((FormatSerialNumber(lstNetworkStatsPair[nCnt].strDeviceSerialNumber1).Equals(strSerial1) &&
                            FormatSerialNumber(lstNetworkStatsPair[nCnt].strDeviceSerialNumber2).Equals(strSerial2)) ||
                        (FormatSerialNumber(lstNetworkStatsPair[nCnt].strDeviceSerialNumber2).Equals(strSerial1) &&
                            FormatSerialNumber(lstNetworkStatsPair[nCnt].strDeviceSerialNumber1).Equals(strSerial2)))
                    {
                        // The first matching pair decides the result. When no pair matches, or
                        // statistics are absent, the link is not considered weak.
                        if (lstNetworkStatsPair[nCnt].nRSSI < DiagnosticsGlobal.WEAK_LINK_THRESHOLD_RSSI)
                            return true;

                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the number of children of the device that has parent specified by nSlotNumber
        /// </summary>
        /// <param name="nSlotNumber">Slot Number</param>
        /// <returns>Number of children</returns>
        private int GetNumberOfChildren(byte nSlotNumber)
        {
            // byte.Parse throws on a row whose slot is empty. The first row with the slot wins,
            // and an unknown slot counts as 0 children.
            for (int nCnt = 0; nCnt < dtNetworkTopology.Rows.Count; nCnt++)
            {
                if (byte.Parse(dtNetworkTopology.Rows[nCnt][0].ToString()) == nSlotNumber)
                {
                    // nCnt is an int, so this resolves to the row-index overload rather than
                    // recursing.
                    return GetNumberOfChildren(nCnt);
                }
            }
            return 0;
        }

        /// <summary>
        /// Gets the number of children from a row index
        /// </summary>
        /// <param name="nRowIndex">Row index</param>
        /// <returns>Number of children or -1 in case of error</returns>
        private int GetNumberOfChildren(int nRowIndex)
        {
            int nNumberOfChildren = 0;

            try
            {
                if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > nRowIndex)
                {
                    // Columns 17–20 are the child slots. A value of 127 or an empty value means
                    // the child position is unused.
                    if (dtNetworkTopology.Rows[nRowIndex][17] != null &&
                        !dtNetworkTopology.Rows[nRowIndex][17].ToString().Equals("127")
                        && !dtNetworkTopology.Rows[nRowIndex][17].ToString().Equals(string.Empty))
                    {
                        nNumberOfChildren++;
                    }
                    if (dtNetworkTopology.Rows[nRowIndex][18] != null &&
                        !dtNetworkTopology.Rows[nRowIndex][18].ToString().Equals("127") &&
                        !dtNetworkTopology.Rows[nRowIndex][18].ToString().Equals(string.Empty))
                    {
                        nNumberOfChildren++;
                    }
                    if (dtNetworkTopology.Rows[nRowIndex][19] != null &&
                        !dtNetworkTopology.Rows[nRowIndex][19].ToString().Equals("127") &&
                        !dtNetworkTopology.Rows[nRowIndex][19].ToString().Equals(string.Empty))
                    {
                        nNumberOfChildren++;
                    }
                    if (dtNetworkTopology.Rows[nRowIndex][20] != null &&
                        !dtNetworkTopology.Rows[nRowIndex][20].ToString().Equals("127") &&
                        !dtNetworkTopology.Rows[nRowIndex][20].ToString().Equals(string.Empty))
                    {
                        nNumberOfChildren++;
                    }
                }
            }
            catch
            {
                // −1 signals an error, and callers must treat it as "unknown", not as a count.
                nNumberOfChildren = -1;
            }
            return nNumberOfChildren;
        }

        /// <summary>
        /// Gets the number of parents of a particular device.
        /// </summary>
        /// <param name="nSlotNumber">Slot Number</param>
        /// <returns>Number of parents or -1 in case of error</returns>
        private int GetNumberOfParents(int nSlotNumber)
        {
            int nRowIndex = GetRowIndexBySlotNumber(nSlotNumber.ToString());
            int nNumberOfParents = 0;

            try
            {
                // An unknown slot gives index −1, which passes this check and then throws on the
                // row access, so the result is −1.
                if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > nRowIndex)
                {
                    // Columns 5 and 8 are the first two parent slots. Column 11, the third parent,
                    // counts only on a Class A mesh.
                    if (dtNetworkTopology.Rows[nRowIndex][5] != null &&
                        !dtNetworkTopology.Rows[nRowIndex][5].ToString().Equals("127") &&
                        !dtNetworkTopology.Rows[nRowIndex][5].ToString().Equals(string.Empty))
                    {
                        nNumberOfParents++;
                    }
                    if (dtNetworkTopology.Rows[nRowIndex][8] != null &&
                        !dtNetworkTopology.Rows[nRowIndex][8].ToString().Equals("127") &&
                        !dtNetworkTopology.Rows[nRowIndex][8].ToString().Equals(string.Empty))
                    {
                        nNumberOfParents++;
                    }
                    if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                    {
                        if (dtNetworkTopology.Rows[nRowIndex][11] != null &&
                            !dtNetworkTopology.Rows[nRowIndex][11].ToString().Equals("127") &&
                            !dtNetworkTopology.Rows[nRowIndex][11].ToString().Equals(string.Empty))
                        {
                            nNumberOfParents++;
                        }
                    }
                }
            }
            catch
            {
                nNumberOfParents = -1;
            }
            return nNumberOfParents;
        }

        /// <summary>
        /// Gets the row index that has slot number equal to nSlotNumber
        /// </summary>
        /// <param name="nSlotNumber">Slot Number</param>
        /// <returns>-1 if no row has the slot number</returns>
        private int GetRowIndexBySlotNumber(byte nSlotNumber)
        {
            for (int nCnt = 0; nCnt < dtNetworkTopology.Rows.Count; nCnt++)
            {
                // This compares the decimal text of the slot, so a cell stored with leading zeros
                // does not match.
                if (dtNetworkTopology.Rows[nCnt][0] != null &&
                    dtNetworkTopology.Rows[nCnt][0].ToString().Equals(nSlotNumber.ToString()))
                {
                    return nCnt;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the relation between two rows - **device 1 is first child of device 2**, **device 1 is first parent of device 2** or none
        /// </summary>
        /// <param name="nRowIndex1">Row index of the first device</param>
        /// <param name="nRowIndex2">Row index of the second device</param>
        /// <returns>Relation between the two devices</returns>
        private RelationBetweenRows GetRelationBetweenRows(int nRowIndex1, int nRowIndex2)
        {
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
            {
                // byte.Parse throws when the second row's slot is empty or above 255, and the
                // exception propagates to the caller.
                byte nSlotNumberOfSecondRow = byte.Parse(dtNetworkTopology.Rows[nRowIndex2][0].ToString());
                // Parent slots (5, 8, and 11 for Class A) are checked before child slots (17–20).
                // If a slot appears in both, the result is FIRST_CHILD_OF_SECOND.
                if (dtNetworkTopology.Rows[nRowIndex1][5].ToString().Equals(nSlotNumberOfSecondRow.ToString()))
                {
                    return RelationBetweenRows.FIRST_CHILD_OF_SECOND;
                }
                else if (dtNetworkTopology.Rows[nRowIndex1][8].ToString().Equals(nSlotNumberOfSecondRow.ToString()))
                {
                    return RelationBetweenRows.FIRST_CHILD_OF_SECOND;
                }
                else if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA &&
                    dtNetworkTopology.Rows[nRowIndex1][11].ToString().Equals(nSlotNumberOfSecondRow.ToString()))
                {
                    return RelationBetweenRows.FIRST_CHILD_OF_SECOND;
                }
                else if (dtNetworkTopology.Rows[nRowIndex1][17].ToString().Equals(nSlotNumberOfSecondRow.ToString()))
                {
                    return RelationBetweenRows.FIRST_PARENT_OF_SECOND;
                }
                else if (dtNetworkTopology.Rows[nRowIndex1][18].ToString().Equals(nSlotNumberOfSecondRow.ToString()))
                {
                    return RelationBetweenRows.FIRST_PARENT_OF_SECOND;
                }
                else if (dtNetworkTopology.Rows[nRowIndex1][19].ToString().Equals(nSlotNumberOfSecondRow.ToString()))
                {
                    return RelationBetweenRows.FIRST_PARENT_OF_SECOND;
                }
                else if (dtNetworkTopology.Rows[nRowIndex1][20].ToString().Equals(nSlotNumberOfSecondRow.ToString()))
                {
                    return RelationBetweenRows.FIRST_PARENT_OF_SECOND;
                }
            }
            return RelationBetweenRows.NONE;
        }

        /// <summary>
        /// Checks if the selected device meets class guidelines.
        /// </summary>
        /// <param name="args">EntityEventArguments</param>
        /// <returns>True if the device meets the requirements</returns>
        private bool CheckIfDeviceMeetsClassGuidelines(EntityEventArgs args)
        {
            // Gateways always meet the guidelines.
            if (args.EntitiesOnEvent[0].GetPropertyValue("DeviceType").ToString().Equals(GetNodeTypeString(NodeType.GATEWAYDEVICE)))
            {
                return true;
            }
            try
            {
                int nNumberOfParents = GetNumberOfParents(int.Parse(args.EntitiesOnEvent[0].GetPropertyValue("SlotNumber")));
                // The mesh type is resolved lazily from the common properties the first time it is
                // needed. If it matches neither class it stays NONE.
                if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.NONE)  //	Mesh Network Type hasn't been retrieved
                {
                    if (objCommonProperties.strMeshNetworkType.Equals(ControlStrings.CLASS_A))
                    {
                        DiagnosticsGlobal.enumMeshNetworkType = MeshNetworkType.CLASSA;
                    }
                    else if (objCommonProperties.strMeshNetworkType.Equals(ControlStrings.CLASS_B))
                    {
                        DiagnosticsGlobal.enumMeshNetworkType = MeshNetworkType.CLASSB;
                    }
                }
                // Class A needs at least 3 parents and Class B at least 2. An error count of −1
                // therefore fails, while NONE always passes.
                if ((DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA && nNumberOfParents < 3) ||
                    (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSB && nNumberOfParents < 2))
                {
                    return false;
                }
                return true;
            }
            catch
            {
                // Any failure, such as an unparsable slot, is treated as meeting the guidelines,
                // so no warning image is shown.
                return true;
            }
        }

        /// <summary>
        /// Draws dotted lines to the potential parents of a device, showing the available number of child slots
        /// </summary>
        /// <param name="args">Entity Event Args</param>
        /// <returns>True if at least one potential parent line was drawn</returns>
        private bool ConsiderPotentialParents(EntityEventArgs args)
        {
            bool bRetVal = false;
            List<PotentialParents> lstPotentialParents = GetPotentialParentsInfo(byte.Parse(args.EntitiesOnEvent[0].GetPropertyValue("SlotNumber")));

            if (lstPotentialParents != null && lstPotentialParents.Count > 0)
            {
                // The previous candidate list is discarded, so it only ever describes the current
                // selection.
                lstParentChildEntities.Clear();
                Entity entParent, entChild;

                for (int iCnt = 0; iCnt < lstPotentialParents.Count; iCnt++)
                {
                    entParent = lstNetworkTopologyEntities.Find(e => e.GetPropertyValue("SlotNumber") == lstPotentialParents[iCnt].nParentSlotNumber.ToString());
                    entChild = lstNetworkTopologyEntities.Find(e => e.GetPropertyValue("SlotNumber") == args.EntitiesOnEvent[0].GetPropertyValue("SlotNumber"));
                    if (entParent != null && entChild != null)
                    {
                        bRetVal = true;
                        // Each candidate gets one dotted line labelled with its free child slots.
                        // bRetVal becomes true as soon as one line is drawn.
                        DrawConnectionLine(entChild, entParent, nRSSIForDottedLines, ConnectionLineType.DOTTED_DASHED,
                            lstPotentialParents[iCnt].nAvailableNumberOfChildrenSlots.ToString() + " " + ControlStrings.SLOTS);
                        ParentChildEntities pcEnt = new ParentChildEntities();
                        pcEnt.entChild = entChild;
                        pcEnt.entParent = entParent;
                        pcEnt.nAvailableNumberOfSlots = lstPotentialParents[iCnt].nAvailableNumberOfChildrenSlots;
                        lstParentChildEntities.Add(pcEnt);
                    }
                }

                ParentChildEntities pcEntRepeater = null;
                // The candidate with the most free slots is chosen, and ties keep the earliest one
                // because the comparison is strict.
                for (int iCnt = 0; iCnt < lstParentChildEntities.Count; iCnt++)
                {
                    if ((pcEntRepeater == null) || (pcEntRepeater.nAvailableNumberOfSlots < lstParentChildEntities[iCnt].nAvailableNumberOfSlots))
                    {
                        pcEntRepeater = lstParentChildEntities[iCnt];
                    }
                }

                if (!(pcEntRepeater.nAvailableNumberOfSlots == -1))
                {
                    DrawRepeater(pcEntRepeater.entChild, pcEntRepeater.entParent);
                }
            }
            return bRetVal;
        }

        /// <summary>
        /// Called when the event "SetSelectContext" takes place. This is triggered when the user clicks on a device or outside.
        /// </summary>
        /// <param name="args">Entity Event Arguments</param>
        public void SetSelectContext(EntityEventArgs args)
        {
            OnClickingADeviceOrOutside(args);
        }

        /// <summary>
        /// Called when the event "SelectedContextChanged" takes place. This is triggered when the user clicks on a device or outside.
        /// </summary>
        /// <param name="args">Entity Event Arguments</param>
        public void SelectedContextChanged(EntityEventArgs args)
        {
            OnClickingADeviceOrOutside(args);
        }
        /// <summary>
        /// Resets the icon of all devices to normal from the current state.
        /// </summary>
        private void ResetAllImages()
        {
            if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
            {
                // The current image type is set to NORMAL before the lookups, so every device gets
                // its normal icon. Failures for individual entities are ignored.
                enumImageTypeOfCurrentDevice = ImageType.NORMAL;
                foreach (Entity entTemp in entCurrentNetworkTopology.EntityCollection)
                {
                    if (entTemp.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode ||
                        entTemp.EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
                    {
                        try
                        {
                            entTemp.SetPropertyValue("EntityImage", GetImagePath(GetNodeTypeValueFromString(entTemp.GetPropertyValue("DeviceType"))));
                        }
                        catch { }
                    }
                }
            }
        }
        /// <summary>
        /// Handles the actions when the user clicks inside the network topology.
        /// 
        /// Checks if the mouse button clicked was right click. 
        /// If so, then properties of specific devices and connection lines has to be updated.
        /// If not, then the properties of all devices and connection lines has to be updated.
        /// </summary>
        /// <param name="args">Entity Event Arguments</param>
        private void OnClickingADeviceOrOutside(EntityEventArgs args)
        {
            try
            {
                // Clicking on empty space clears the repeater and dotted lines even before
                // topology retrieval has completed.
                if (args == null || args.EntitiesOnEvent == null || args.EntitiesOnEvent.Count <= 0)
                {
                    ClearRepeater();
                    RemoveFirstDottedLineDrawn(); //To remove dotted lines on right click if user moves outside radio network view
                }
                if (bRetrievingNetworkToplogyCompleted)
                {
                    if ((args != null) && ((args.EntitiesOnEvent == null) || (args.EntitiesOnEvent.Count == 0) || (args.EntitiesOnEvent[0] == null)))
                    {
                        m_objSelectedEntity = null;
                        RemoveAllDottedLines();
                        GrayOutAllConnectionLines();
                    }
                    else if (args != null && args.EntitiesOnEvent != null &&
                        args.EntitiesOnEvent.Count > 0 &&
                        args.EntitiesOnEvent[0] != null)
                    {
                        // The mouse button is recorded before the images are reset, so later
                        // handlers can tell a right click from a left click.
                        enumMouseButtonsClicked = Control.MouseButtons;
                        ResetAllImages();

                        m_objSelectedEntity = args.EntitiesOnEvent[0];

                        string strSerialNumber = args.EntitiesOnEvent[0].GetPropertyValue("SerialNumber");
                        if (strSerialNumber != null && strSerialNumber != string.Empty)
                        {
                            // Orphan devices take the dotted-line path whichever mouse button was
                            // used, so the right-click guideline check never runs for them.
                            if (IsAnOrphanDevice(strSerialNumber))
                            {
                                ClearRepeater();
                                DrawDottedLinesFromOrphanDevice(strSerialNumber);
                                UpdatePropertiesFormAndRelationships(true, strSerialNumber);
                            }
                            else
                            {
                                ClearRepeater();
                                bool bRightClick = (Control.MouseButtons == MouseButtons.Right);
                                if (bRightClick)
                                {
                                    OnRightClickingADevice(args);
                                }
                                else
                                {
                                    // A left click on a non-orphan device identifies it by
                                    // UniqueID, whereas the orphan path passes the serial number.
                                    UpdatePropertiesFormAndRelationships(false, m_objSelectedEntity.GetPropertyValue("UniqueID"));
                                }
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Considers the class-specific guidelines for the selected device. If there is a color difference between the image of the device
        /// when it is clicked and the image of the device normally, it is considered as a change. That is, if the image of the device changes
        /// the requirements are not met. Therefore the device image is changed to indicate whether the class guidelines are met or not.
        /// </summary>
        /// <param name="args">Entity Event Arguments</param>
        private bool ConsiderClassSpecificGuidelinesForSelectedDevice(EntityEventArgs args)
        {
            // Returns false and shows the warning image when the guidelines are not met. Otherwise
            // the normal image is restored.
            if (!CheckIfDeviceMeetsClassGuidelines(args))
            {
                ChangeImage(args, ImageType.CLASS_GUIDELINES_NOT_MET);
                return false;
            }
            else
            {
                ChangeImage(args, ImageType.NORMAL);
                return true;
            }
        }

        /// <summary>
        /// Changes the image of a device entity.
        /// </summary>
        /// <param name="args">Entity Event Args of the device</param>
        /// <param name="enumImageType">Image type of the device</param>
        private void ChangeImage(EntityEventArgs args, ImageType enumImageType)
        {
            try
            {
                {
                    // The image type is set just for the GetImagePath call. It is reset right
                    // after and again in finally, so a failed lookup never leaves a non-normal
                    // type in place for later icon lookups.
                    enumImageTypeOfCurrentDevice = enumImageType;

                    args.EntitiesOnEvent[0].SetPropertyValue("EntityImage", GetImagePath(GetNodeTypeValueFromString(args.EntitiesOnEvent[0].GetPropertyValue("DeviceType"))));

                    enumImageTypeOfCurrentDevice = ImageType.NORMAL;
                }
            }
            catch { }
            finally
            {
                enumImageTypeOfCurrentDevice = ImageType.NORMAL;
            }
        }
#endif
        #endregion
    }
}
