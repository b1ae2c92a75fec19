/*
 * Turns one raw live-event packet into a readable status line and keeps two parallel views of the
 * mesh in step: the dtNetworkTopology table of slot, serial, link and RSSI columns, and the
 * on-screen entities in lstNetworkTopologyEntities. The caller supplies the packet bytes and rows
 * it has already decoded for the event, while m_lstDeviceExtraProperties carries per-device serial
 * numbers and states for the alarm-style kinds. Each kind's case reads from these, edits one or
 * both views, then redraws lines or images and refreshes the properties view. The removed-entity
 * list and the topology-changed, device-lost and live-events-started flags are shared with the
 * rest of the plugin and change here.
 */
using System;
using System.Data;
using System.IO.Ports;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Serialization;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;
using System.Collections.Generic;
using ALTAS_Interchange;
using Honeywell.WirelessTool.DiagnosticView.Managers;
using Honeywell.WirelessTool.DiagnosticView.HostproductInfoService;
using Excel = Microsoft.Office.Interop.Excel;
using Honeywell.WirelessTool.DiagnosticView.TextPDF;



namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region Private methods

        /// <summary>
        /// Scan through the event data to get the corresponding field to display and status message.
        /// </summary>
        /// <param name="bytEvent"></param>
        /// <returns></returns>
        private string GetEventMessage(byte[] bytEvent, List<System.Data.DataRow> lstDataRow)
        {
            // Builds one display line for a single live event and, as side effects, updates the
            // topology table and the on-screen entities for the event's kind. The result is always
            // prefixed with the event's date and time when processing succeeds. Any exception
            // yields an error text instead of a throw.
            string strEventMessage = string.Empty;
            // Kept outside the try so the catch block can name the event kind in its error text.
            // If parsing fails, the text names Unknown.
            LiveEventsManager.LiveEvents eventId = LiveEventsManager.LiveEvents.Unknown;
            // Each case calls ParseEvents on this object again whenever it needs a field, rather
            // than keeping one parsed result, so a single case can parse the same bytes several
            // times. The object is also needed after the switch to read the timestamp.
            EventManager objEventManager;
            // Filled only by the three field-listing cases at the top of the switch; every other
            // case leaves it null.
            List<EventEntities> lstEvents = null;
            // A one-element list wrapping bytEvent itself, not a copy, passed to every ParseEvents
            // call in this method.
            List<byte[]> bytArrLst;
            // Loop index shared by the three field-listing cases; it has no meaning outside them.
            int iLooper = 0;
            // bySlotNumOld and bytSlotNum are used only by the SLC address change case: the slot
            // looked up from the serial number before the change, and the new address read
            // straight from byte 5.
            byte bySlotNumOld;
            byte bytSlotNum;
            // Used only by the state-change case, where it carries the current device across the
            // STATE fields that follow a Device field.
            string serialNumber;
            // These four hold fields 0 to 3 of a partial-link-recovery event; the parent itself is
            // then looked up by field 4, not by the two parent strings.
            string strDeviceSerialNumber;
            string strDeviceSlotNumber;
            string strParentSerialNumber;
            string strParentSlotNumber;
            // Used only by the serial-number-changed case.
            string strOldSerialNumber;
            // Nothing is rolled back when an exception escapes a case: entity and table edits made
            // before the failing line stay in place, and the redraw and refresh calls after the
            // switch are skipped for this event.
            try
            {
                // The first byte is the event kind. Enum.Parse is given the byte's decimal text,
                // so a value with no matching member still parses as a number and falls through
                // the switch without a case. An empty array throws here and is reported through
                // the catch block.
                eventId = (LiveEventsManager.LiveEvents)Enum.Parse(typeof(LiveEventsManager.LiveEvents),
                                                                       bytEvent[0].ToString());
                // A new EventManager is made for every event, so no parsed result is shared
                // between calls of this method.
                objEventManager = new EventManager();
                // ParseEvents takes a list, so the single event is wrapped in a one-element list.
                // Later cases read element [0] of the parsed result, which assumes at least one
                // event comes back.
                bytArrLst = new List<byte[]>();
                // Because the list holds the same array as bytEvent, the timestamp read after the
                // switch comes from exactly the bytes that were parsed.
                bytArrLst.Add(bytEvent);
                // Cases fall into three groups: some only format parsed fields, some rewrite
                // entities or the table from the caller's decoded rows, and some summarise
                // m_lstDeviceExtraProperties, with many doing a mix. A case that sets no text
                // leaves strEventMessage empty.
                switch (eventId)
                {
                    case LiveEventsManager.LiveEvents.SlotReallocationStatus:
                        {
                            // The next three cases list every parsed field as "name: value" lines.
                            // The trailing newline is removed in the finally block.
                            strEventMessage = "Slot Reallocation: ";
                            // A null result leaves only the prefix. For example, one parsed event
                            // with field A holding 5 yields "Slot Reallocation: A: 5" plus a
                            // newline, which the finally block trims to "Slot Reallocation: A: 5".
                            lstEvents = objEventManager.ParseEvents(bytArrLst);

                            if (lstEvents != null)
                            {
                                // Only one event is passed in, yet every parsed entry is walked,
                                // so if ParseEvents returns more than one, their fields are
                                // appended one after another with no separator between events.
                                for (iLooper = 0; iLooper < lstEvents.Count; iLooper++)
                                {
                                    // An entry with null Fields adds nothing and is skipped
                                    // without error.
                                    if (lstEvents[iLooper].Fields != null)
                                    {
                                        // Lines appear in whatever order Fields.Keys yields, and
                                        // each value is read again through the indexer by its key.
                                        foreach (string strField in lstEvents[iLooper].Fields.Keys)
                                        {
                                            // Every line, including the last, ends in
                                            // Environment.NewLine, which is "\r\n" on Windows and
                                            // is what the finally block's trim removes.
                                            strEventMessage = strEventMessage + strField + ": "
                                                              + lstEvents[iLooper].Fields[strField] + Environment.NewLine;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Same field listing as the slot-reallocation case; only the prefix differs.
                    case LiveEventsManager.LiveEvents.RescueMode:
                        {
                            strEventMessage = "Rescue Mode: ";
                            lstEvents = objEventManager.ParseEvents(bytArrLst);

                            if (lstEvents != null)
                            {
                                for (iLooper = 0; iLooper < lstEvents.Count; iLooper++)
                                {
                                    if (lstEvents[iLooper].Fields != null)
                                    {
                                        foreach (string strField in lstEvents[iLooper].Fields.Keys)
                                        {
                                            strEventMessage = strEventMessage + strField + ": "
                                                              + lstEvents[iLooper].Fields[strField] + Environment.NewLine;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    // Same field listing again, with the walkie-talkie prefix.
                    case LiveEventsManager.LiveEvents.WalkieTalkieMode:
                        {
                            strEventMessage = "Walkie Talkie Mode: ";
                            lstEvents = objEventManager.ParseEvents(bytArrLst);

                            if (lstEvents != null)
                            {
                                for (iLooper = 0; iLooper < lstEvents.Count; iLooper++)
                                {
                                    if (lstEvents[iLooper].Fields != null)
                                    {
                                        foreach (string strField in lstEvents[iLooper].Fields.Keys)
                                        {
                                            strEventMessage = strEventMessage + strField + ": "
                                                              + lstEvents[iLooper].Fields[strField] + Environment.NewLine;
                                        }
                                    }
                                }
                            }
                        }
                        break;
                    case LiveEventsManager.LiveEvents.SLCAddressChange:
                        {
                            // Bytes 1 to 4 of the event hold the device serial number. Byte 5
                            // holds the new SLC address, so the event must be at least 6 bytes
                            // long.
                            Byte[] bytSerial = new Byte[4];
                            // Byte order is kept as sent: bytEvent[1] becomes bytSerial[0] and
                            // bytEvent[4] becomes bytSerial[3]. An event shorter than six bytes
                            // throws an index error here or at byte 5, and the event is reported
                            // through the catch block.
                            for (int iCounter = 1; iCounter <= 4; iCounter++)
                                bytSerial[iCounter - 1] = bytEvent[iCounter];

                            // The old slot number is looked up from the serial number before the
                            // table is changed. It is both the key for UpdateSLCAddress and the
                            // slot that the properties view refreshes.
                            bySlotNumOld = GetSlotNumberFromSerialNumber(bytSerial);
                            // A single byte, so the new address lies in the range 0 to 255 and is
                            // shown in decimal.
                            bytSlotNum = bytEvent[5];

                            // The new address comes first and the old slot second. For example, a
                            // device moving from slot 7 to 12 gives SLC_ADDRESS_CHANGED_TO + "12 "
                            // + FOR_THE_DEVICE_WITH_SLOT_NUMBER + "7".
                            strEventMessage = ControlStrings.SLC_ADDRESS_CHANGED_TO + bytSlotNum.ToString() + " "
                                                + ControlStrings.FOR_THE_DEVICE_WITH_SLOT_NUMBER + bySlotNumOld.ToString();

                            // UpdateSLCAddress runs only when topology rows have already been
                            // loaded. The message and the properties refresh happen either way.
                            if (dtNetworkTopology != null && dtNetworkTopology.Rows.Count > 0)
                            {
                                // Arguments are the old slot, the serial bytes and the new slot,
                                // in that order. This runs before the properties refresh below, so
                                // when the table has rows the refresh sees the changed table.
                                UpdateSLCAddress(bySlotNumOld, bytSerial, bytSlotNum);
                            }

                            UpdatePropertiesFormAndRelationships(false, bySlotNumOld.ToString());
                        }
                        break;
                    case LiveEventsManager.LiveEvents.LRTRadiomicroStatus:
                        {
                            // Each row is a device's topology record. Column 0 is the slot, 1 the
                            // serial number, 4 to 9 the two parent links (address, slot, RSSI), 13
                            // to 16 the child addresses, 17 to 20 the child slots, and 21 to 24
                            // the child RSSI values.
                            strEventMessage = ControlStrings.RADIO_MICRO_STATUS;
                            // With no decoded rows, only the message is set: no entity changes, no
                            // redraw, no refresh and no topology prompt.
                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                // This case writes only to entities; dtNetworkTopology is not
                                // changed anywhere in it. A row whose serial number matches no
                                // entity is skipped without a message.
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    // Serial numbers are compared as exact strings here, unlike
                                    // the table lookups elsewhere that trim leading zeros. A
                                    // serial number that differs only in zero padding is therefore
                                    // not matched.
                                    Entity entiRadioMicro = lstNetworkTopologyEntities.Find(delegate(Entity ent)
                                                                                                 {return
                                                                                                     ent.GetPropertyValue(
                                                                                                         PropertyNames.SERIAL_NUMBER) ==
                                                                                                     row[1].ToString();
                                                                                                 });

                                    if (entiRadioMicro != null)
                                    {
                                        // The slot number is also stored as the unique id, so both
                                        // change together when a slot moves.
                                        entiRadioMicro.SetPropertyValue(PropertyNames.UNIQUE_ID, row[0].ToString());
                                        entiRadioMicro.SetPropertyValue(PropertyNames.SLOT_NUMBER, row[0].ToString());

                                        // A link is kept only when its slot column differs from
                                        // the NotAllocated code. Otherwise its address, RSSI and
                                        // slot are all cleared, so stale links from an earlier
                                        // status never stay on the entity.
                                        if (!row[5].ToString().Equals(((int)SlotStatus.NotAllocated).ToString()))
                                        {
                                            // The allocation test compares text: the slot column's
                                            // ToString against the NotAllocated value's integer
                                            // formatted in decimal. A slot held in a form that
                                            // formats differently, such as with leading zeros,
                                            // counts as allocated.
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_ADDRESS1, row[4].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_RSSI1, row[6].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_SLOT1, row[5].ToString());
                                        }
                                        else
                                        {
                                            // Cleared fields are set to empty strings, not null;
                                            // the partial-link-recovery case finds a free parent
                                            // or child slot by comparing with string.Empty.
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_ADDRESS1, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_RSSI1, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_SLOT1, string.Empty);
                                        }

                                        // The second parent follows the same pattern three columns
                                        // on: slot 8 decides, and address 7 and RSSI 9 are copied.
                                        if (!row[8].ToString().Equals(((int)SlotStatus.NotAllocated).ToString()))
                                        {
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_ADDRESS2, row[7].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_RSSI2, row[9].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_SLOT2, row[8].ToString());
                                        }
                                        else
                                        {
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_ADDRESS2, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_RSSI2, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.PARENT_SLOT2, string.Empty);
                                        }

                                        // Child slot columns 17 to 20 pair with address columns 13
                                        // to 16 and RSSI columns 21 to 24. For example, child 1
                                        // uses columns 13, 17 and 21.
                                        if (!row[17].ToString().Equals(((int)SlotStatus.NotAllocated).ToString()))
                                        {
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_ADDRESS1, row[13].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_RSSI1, row[21].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_SLOT1, row[17].ToString());
                                        }
                                        else
                                        {
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_ADDRESS1, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_RSSI1, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_SLOT1, string.Empty);
                                        }

                                        // Child 2 uses address 14, slot 18 and RSSI 22.
                                        if (!row[18].ToString().Equals(((int)SlotStatus.NotAllocated).ToString()))
                                        {
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_ADDRESS2, row[14].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_RSSI2, row[22].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_SLOT2, row[18].ToString());
                                        }
                                        else
                                        {
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_ADDRESS2, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_RSSI2, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_SLOT2, string.Empty);
                                        }

                                        // Child 3 uses address 15, slot 19 and RSSI 23.
                                        if (!row[19].ToString().Equals(((int)SlotStatus.NotAllocated).ToString()))
                                        {
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_ADDRESS3, row[15].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_RSSI3, row[23].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_SLOT3, row[19].ToString());
                                        }
                                        else
                                        {
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_ADDRESS3, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_RSSI3, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_SLOT3, string.Empty);
                                        }

                                        // Child 4 uses address 16, slot 20 and RSSI 24. Each child
                                        // is judged only by its own slot column, so an unallocated
                                        // child 2 leaves children 3 and 4 as the row gives them.
                                        if (!row[20].ToString().Equals(((int)SlotStatus.NotAllocated).ToString()))
                                        {
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_ADDRESS4, row[16].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_RSSI4, row[24].ToString());
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_SLOT4, row[20].ToString());
                                        }
                                        else
                                        {
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_ADDRESS4, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_RSSI4, string.Empty);
                                            entiRadioMicro.SetPropertyValue(PropertyNames.CHILD_SLOT4, string.Empty);
                                        }
                                    }
                                }

                                // Lines are redrawn once, after every row has been applied, so no
                                // line is drawn against a half-updated neighbour.
                                ReDrawConnectionLinesForAllEntities();

                                // The properties view is refreshed for the first row's slot only,
                                // even when several rows arrived.
                                UpdatePropertiesFormAndRelationshipsForLiveEvents(lstDataRow[0][0].ToString());

                                // The question is asked only when the topology-changed flag is
                                // set. Answering No leaves the flag set, so the question is asked
                                // again on the next radio-micro status event.
                                if (m_NetworkStatusTopologyChanged && MessageBox.Show(
                                    PopupMessages.NETWORK_STATUS_TOPOLOGY_CHANGED, PopupMessages.MESH_WIRELESS,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                                    DialogResult.Yes)
                                {
                                    // The flag is cleared as soon as the user answers Yes, before
                                    // the stop is tried, so a failed stop does not bring the
                                    // question back on the next status event.
                                    m_NetworkStatusTopologyChanged = false;
                                    
                                    // The freeze is set before StopLiveEvents and released after
                                    // the retrieval. The retrieval runs only if live events
                                    // stopped successfully, while the freeze is released in either
                                    // case.
                                    HandleStopLiveEventsMessageFreeze(true);
                                
                                    // Any result other than SUCCESS skips the retrieval without a
                                    // message here, and the freeze is still released below.
                                    if (StopLiveEvents() == EResult.SUCCESS)
                                    {
                                        // The started flag is cleared only after a successful
                                        // stop, so a failed stop leaves live events marked as
                                        // running.
                                        bLiveEventsStarted = false;
                                        // The retrieval is called from inside event processing,
                                        // before this event's own message is built and returned;
                                        // nodeGlobal is passed as it stands.
                                        RetrieveNetworkTopology(nodeGlobal);
                                    }

                                    HandleStopLiveEventsMessageFreeze(false);
                                }
                            }
                        }
                        break;
                    case LiveEventsManager.LiveEvents.DeviceFound:
                        {
                            // This inner try means a failure anywhere in join handling never
                            // reaches the outer catch, so DeviceFound does not produce the error
                            // text; only a failure in the redraw after this block can.
                            try
                            {
                                // Without decoded rows, nothing is added to the table or the tree,
                                // yet the message below is still built from the parsed event.
                                if (lstDataRow != null && lstDataRow.Count > 0)
                                {
                                    // The entity is built from the first row before the table
                                    // check, so the tree check below can compare it by serial
                                    // number.
                                    Entity entNewJoinedNode = CreateEntity(lstDataRow[0]);

                                    // Set when some table row already carries this device's serial
                                    // number in column 1; no parent column is looked at.
                                    bool bParentFound = false;
                                    foreach (System.Data.DataRow dRow in dtNetworkTopology.Rows)
                                    {
                                        // Serial numbers are compared with leading zeros trimmed,
                                        // so "0012" and "12" count as the same device. This avoids
                                        // adding a duplicate table row when the padding differs.
                                        if (dRow[1].ToString().TrimStart('0') == lstDataRow[0][1].ToString().TrimStart('0'))
                                        {
                                            bParentFound = true;
                                            break;

                                        }
                                    }

                                    // When the device has no row yet, one is appended and the
                                    // incoming row's columns are copied over one by one. Any
                                    // failure, such as a column the table lacks, is swallowed, and
                                    // the row may be left partly filled.
                                    if (!bParentFound)
                                    {
                                        try
                                        {
                                            // Rows.Add() with no values appends a row with every
                                            // column at its default. Each later write reaches it
                                            // as the last row through Rows.Count - 1, which stays
                                            // the new row because nothing else is added in
                                            // between.
                                            dtNetworkTopology.Rows.Add();
                                            // Columns are copied in groups: 2, 25 and 30 first,
                                            // then each child's address, RSSI and slot together
                                            // (13, 21, 17; 14, 22, 18; 15, 23, 19; 16, 24, 20),
                                            // then serial, column 3, column 32, and the two
                                            // parents.
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][2] =
                                                lstDataRow[0][2];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][25] =
                                                lstDataRow[0][25];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][30] =
                                                lstDataRow[0][30];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][13] =
                                                lstDataRow[0][13];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][21] =
                                                lstDataRow[0][21];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][17] =
                                                lstDataRow[0][17];

                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][14] =
                                                lstDataRow[0][14];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][22] =
                                                lstDataRow[0][22];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][18] =
                                                lstDataRow[0][18];

                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][15] =
                                                lstDataRow[0][15];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][23] =
                                                lstDataRow[0][23];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][19] =
                                                lstDataRow[0][19];

                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][16] =
                                                lstDataRow[0][16];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][24] =
                                                lstDataRow[0][24];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][20] =
                                                lstDataRow[0][20];

                                            // The serial number is written only after all child
                                            // columns. If a child copy throws, the row is left
                                            // without a serial number, so it will not match the
                                            // serial scan above, and a later join for the same
                                            // device appends another row.
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] =
                                                lstDataRow[0][1];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3] =
                                                lstDataRow[0][3];
                                            // Column 32 may be missing from one of the tables, so
                                            // its copy is guarded on its own. A failure here does
                                            // not stop the rest of the columns from being copied.
                                            try
                                            {
                                                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][32] =
                                                    lstDataRow[0][32];
                                            }
                                            catch
                                            {
                                            }
                                            // First parent: address 4, RSSI 6, slot 5; second
                                            // parent: address 7, RSSI 9, slot 8.
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][4] =
                                                lstDataRow[0][4];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][6] =
                                                lstDataRow[0][6];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][5] =
                                                lstDataRow[0][5];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][7] =
                                                lstDataRow[0][7];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][9] =
                                                lstDataRow[0][9];
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][8] =
                                                lstDataRow[0][8];

                                            // The slot in column 0 is written last. A failure in
                                            // any earlier copy therefore leaves the new row
                                            // without a slot.
                                            dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] =
                                                lstDataRow[0][0];
                                        }
                                        catch
                                        {
                                        }
                                    }

                                    // Starts false, so when entCurrentNetworkTopology or its
                                    // EntityCollection is null, the device is treated as not shown
                                    // and is added.
                                    bool isNodeAlreadyInTree = false;
                                    if (entCurrentNetworkTopology != null &&
                                        entCurrentNetworkTopology.EntityCollection != null)
                                    {
                                        // Presence is checked against the tree's EntityCollection,
                                        // not lstNetworkTopologyEntities, and this case does not
                                        // itself add the new entity to lstNetworkTopologyEntities.
                                        foreach (Entity entCurrentNode in entCurrentNetworkTopology.EntityCollection)
                                        {
                                            // Serial numbers are compared exactly here, without
                                            // the zero trimming used for the table, so a table row
                                            // and a tree node can disagree about padding, for
                                            // example "0012" against "12".
                                            if (entCurrentNode.GetPropertyValue(PropertyNames.SERIAL_NUMBER) ==
                                                entNewJoinedNode.GetPropertyValue(PropertyNames.SERIAL_NUMBER))
                                            {
                                                // An entity still in the tree but listed as removed
                                                // does not count as present, so a device that
                                                // rejoins after being lost is added again. If the
                                                // removed list is null, a match also does not count
                                                // as present.
                                                if (lstRemovedEntities != null && !lstRemovedEntities.Contains(entCurrentNode))
                                                    isNodeAlreadyInTree = true;

                                                // The loop stops at the first serial match even when
                                                // that entity is in the removed list, so a later
                                                // live entity with the same serial number is not
                                                // seen.
                                                break;
                                            }
                                        }
                                    }
                                    // Adding to the parent, drawing lines and refreshing
                                    // properties happen only for a device not already shown, so a
                                    // repeated join event does not duplicate the node.
                                    if (!isNodeAlreadyInTree)
                                    {
                                        m_objIProjectMgr.AddToParent(entNewJoinedNode,
                                                                     entCurrentNetworkTopology);
                                        // Lines come from the first row's link columns, and the
                                        // properties refresh uses that row's slot in column 0.
                                        DrawConnectionLines(entNewJoinedNode, lstDataRow[0]);
                                        UpdatePropertiesFormAndRelationshipsForLiveEvents(lstDataRow[0][0].ToString());
                                    }
                                }

                                // The message reads field 0 of the parsed event. Any failure in
                                // this block, including a missing topology table, is swallowed,
                                // and the message is left empty.
                                strEventMessage = "Device " +
                                                  m_objLiveEventsManager.GetField(
                                                      objEventManager.ParseEvents(bytArrLst)[0], 0) +
                                                  ControlStrings.DEVICE_JOINS;
                            }
                            catch (System.Exception) { }

                            // The entities are redrawn even if the join handling above failed.
                            DrawEntitiesForNetworkTopologyCommand();
                        }
                        break;
                    case LiveEventsManager.LiveEvents.DeviceLost:
                    case LiveEventsManager.LiveEvents.Disconnectdevice:
                        {
                            // Field 0 is the lost device's serial number. Both the lost and the
                            // disconnected events use the same handling.
                            string strSerialNumber = m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 0);
                            // Exact string match on the parsed serial number. The link and table
                            // cleanup below sit inside the null check, so a device with no entity
                            // leaves dtNetworkTopology untouched.
                            Entity currentEntity = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == strSerialNumber; });

                            if (currentEntity != null)
                            {
                                // The first search finds an entity that lists the device as one of
                                // its four children. The second finds an entity that lists the
                                // device as a parent. Each search returns only the first match.
                                Entity entityParent = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.CHILD_ADDRESS1) == strSerialNumber || ent.GetPropertyValue(PropertyNames.CHILD_ADDRESS2) == strSerialNumber || ent.GetPropertyValue(PropertyNames.CHILD_ADDRESS3) == strSerialNumber || ent.GetPropertyValue(PropertyNames.CHILD_ADDRESS4) == strSerialNumber; });
                                Entity entityParent2 = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.PARENT_ADDRESS1) == strSerialNumber || ent.GetPropertyValue(PropertyNames.PARENT_ADDRESS2) == strSerialNumber; });
                                // The line width comes from the device's first parent RSSI. An
                                // empty value falls back to strHealthyRSSI. byte.Parse throws for
                                // anything outside 0 to 255 or for non-numeric text, which ends
                                // the whole event in the catch block.
                                string strRSS = currentEntity.GetPropertyValue(PropertyNames.PARENT_RSSI1);

                                // Only one child slot of entityParent is cleared: the first of 1
                                // to 4 that holds the serial number.
                                if (entityParent != null)
                                {
                                    if (entityParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS1) == strSerialNumber)
                                    {
                                        // The line is removed before the child fields are cleared.
                                        // For example, with PARENT_RSSI1 holding "87" the line
                                        // call gets the byte 87.
                                        RemoveConnectionLine(currentEntity, entityParent,
                                                             byte.Parse(strRSS==string.Empty?strHealthyRSSI:strRSS), false);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS1, string.Empty);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_RSSI1, string.Empty);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_SLOT1, string.Empty);
                                    }
                                    else if (entityParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS2) ==
                                             strSerialNumber)
                                    {
                                        RemoveConnectionLine(currentEntity, entityParent,
                                                             byte.Parse(strRSS == string.Empty ? strHealthyRSSI : strRSS), false);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS2, string.Empty);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_RSSI2, string.Empty);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_SLOT2, string.Empty);
                                    }
                                    else if (entityParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS3) ==
                                             strSerialNumber)
                                    {
                                        RemoveConnectionLine(currentEntity, entityParent,
                                                             byte.Parse(strRSS == string.Empty ? strHealthyRSSI : strRSS), false);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS3, string.Empty);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_RSSI3, string.Empty);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_SLOT3, string.Empty);
                                    }
                                    else if (entityParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS4) ==
                                             strSerialNumber)
                                    {
                                        RemoveConnectionLine(currentEntity, entityParent,
                                                             byte.Parse(strRSS == string.Empty ? strHealthyRSSI : strRSS), false);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS4, string.Empty);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_RSSI4, string.Empty);
                                        entityParent.SetPropertyValue(PropertyNames.CHILD_SLOT4, string.Empty);
                                    }
                                }

                                if (entityParent2 != null)
                                {
                                        // The second lookup uses the device's second parent RSSI
                                        // for its line.
                                        strRSS = currentEntity.GetPropertyValue(PropertyNames.PARENT_RSSI2);

                                        // This checks the child slots of entityParent2, which was
                                        // found through its parent addresses. If it does not also
                                        // list the device as a child, nothing is removed.
                                        if (entityParent2.GetPropertyValue(PropertyNames.CHILD_ADDRESS1) ==
                                            strSerialNumber)
                                        {
                                            // Same one-slot rule for entityParent2, using the RSSI
                                            // just read from the device's PARENT_RSSI2.
                                            RemoveConnectionLine(currentEntity, entityParent2,
                                                                 byte.Parse(strRSS == string.Empty ? strHealthyRSSI : strRSS), false);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_ADDRESS1, string.Empty);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_RSSI1, string.Empty);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_SLOT1, string.Empty);
                                        }
                                        else if (entityParent2.GetPropertyValue(PropertyNames.CHILD_ADDRESS2) ==
                                                 strSerialNumber)
                                        {
                                            RemoveConnectionLine(currentEntity, entityParent2,
                                                                 byte.Parse(strRSS == string.Empty ? strHealthyRSSI : strRSS), false);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_ADDRESS2, string.Empty);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_RSSI2, string.Empty);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_SLOT2, string.Empty);
                                        }
                                        else if (entityParent2.GetPropertyValue(PropertyNames.CHILD_ADDRESS3) ==
                                                 strSerialNumber)
                                        {
                                            RemoveConnectionLine(currentEntity, entityParent2,
                                                                 byte.Parse(strRSS == string.Empty ? strHealthyRSSI : strRSS), false);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_ADDRESS3, string.Empty);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_RSSI3, string.Empty);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_SLOT3, string.Empty);
                                        }
                                        else if (entityParent2.GetPropertyValue(PropertyNames.CHILD_ADDRESS4) ==
                                                 strSerialNumber)
                                        {
                                            RemoveConnectionLine(currentEntity, entityParent2,
                                                                 byte.Parse(strRSS == string.Empty ? strHealthyRSSI : strRSS), false);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_ADDRESS4, string.Empty);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_RSSI4, string.Empty);
                                            entityParent2.SetPropertyValue(PropertyNames.CHILD_SLOT4, string.Empty);
                                        }                                  
                                }

                                // The device image is updated while the entity still exists,
                                // before it is removed from the list below.
                                SetDeviceImage(currentEntity, eventId, LiveEventsManager.DeviceState.NoChange);

                                // Stays null when no row's serial matches after trimming. In that
                                // case neither the reference cleanup nor the row removal runs, and
                                // the table keeps every link to the device.
                                System.Data.DataRow rowSelected = null;

                                // The device's own table row is found by serial number with
                                // leading zeros trimmed.
                                foreach (System.Data.DataRow row in dtNetworkTopology.Rows)
                                {
                                    // Both sides drop leading zeros, so a stored "0123" matches a
                                    // parsed "123".
                                    if (row[1].ToString().TrimStart('0') ==
                                        strSerialNumber.TrimStart('0'))
                                    {
                                        rowSelected = row;
                                        break;
                                    }
                                }

                                // Every reference to the lost device in other rows is cleared
                                // before its own row is removed. Each address is set empty, its
                                // RSSI to 0 and its slot to the NotAllocated code. For example, a
                                // row whose column 14 held the device gets 14 set empty, 22 set to
                                // 0 and 18 set to NotAllocated.
                                if (rowSelected != null)
                                {
                                    // Each of the six link positions in a row is tested on its
                                    // own, so a row that lists the device both as a parent and as
                                    // a child has both cleared.
                                    foreach (System.Data.DataRow row in dtNetworkTopology.Rows)
                                    {
                                        if (row[13].ToString().TrimStart('0') ==
                                                strSerialNumber.TrimStart('0'))
                                        {
                                            row[13] = string.Empty;
                                            // The RSSI cell gets the integer 0, while the address
                                            // and slot cells get strings.
                                            row[21] = 0;
                                            row[17] = ((int)SlotStatus.NotAllocated).ToString();
                                        }

                                        if (row[14].ToString().TrimStart('0') ==
                                                strSerialNumber.TrimStart('0'))
                                        {
                                            row[14] = string.Empty;
                                            row[22] = 0;
                                            row[18] = ((int)SlotStatus.NotAllocated).ToString();
                                        }

                                        if (row[15].ToString().TrimStart('0') ==
                                                strSerialNumber.TrimStart('0'))
                                        {
                                            row[15] = string.Empty;
                                            row[23] = 0;
                                            row[19] = ((int)SlotStatus.NotAllocated).ToString();
                                        }

                                        if (row[16].ToString().TrimStart('0') ==
                                                strSerialNumber.TrimStart('0'))
                                        {
                                            row[16] = string.Empty;
                                            row[24] = 0;
                                            row[20] = ((int)SlotStatus.NotAllocated).ToString();
                                        }

                                        // Parent links use address 4 with RSSI 6 and slot 5, and
                                        // address 7 with RSSI 9 and slot 8.
                                        if (row[4].ToString().TrimStart('0') ==
                                                strSerialNumber.TrimStart('0'))
                                        {
                                            row[4] = string.Empty;
                                            row[6] = 0;
                                            row[5] = ((int)SlotStatus.NotAllocated).ToString();
                                        }

                                        if (row[7].ToString().TrimStart('0') ==
                                                strSerialNumber.TrimStart('0'))
                                        {
                                            row[7] = string.Empty;
                                            row[9] = 0;
                                            row[8] = ((int)SlotStatus.NotAllocated).ToString();
                                        }
                                    }

                                    // The row is removed after the loop, because removing it
                                    // during the foreach over Rows would break the enumeration.
                                    dtNetworkTopology.Rows.Remove(rowSelected);
                                }
                            }

                            // This runs even when no entity matched, so a null entry can be added
                            // to the removed list.
                            lstNetworkTopologyEntities.Remove(currentEntity);

                            if (lstRemovedEntities == null)
                                lstRemovedEntities = new List<Entity>();

                            // Remembering removed entities lets a later DeviceFound for the same
                            // serial number re-add the node.
                            lstRemovedEntities.Add(currentEntity);

                            if (dtNetworkTopology != null && dtNetworkTopology.Rows.Count > 0)
                            {
                                // The properties view is refreshed for the first remaining row.
                                // With an empty table, no refresh is made.
                                UpdatePropertiesFormAndRelationshipsForLiveEvents(
                                    dtNetworkTopology.Rows[0][0].ToString());
                            }
                            // This flag records that a device has been lost since it was last
                            // cleared.
                            m_bIsDeviceLost = true;
                            // The event is parsed again for the text; field 0 here is the same
                            // serial number held in strSerialNumber.
                            strEventMessage = "Device " +
                                              m_objLiveEventsManager.GetField(
                                                  objEventManager.ParseEvents(bytArrLst)[0], 0) +
                                              ControlStrings.DEVICE_LOST;
                            break;
                        }
                    case LiveEventsManager.LiveEvents.Modechange:
                        {
                            // Field 0 holds the mode keyword. A keyword not listed below is shown
                            // as received.
                            string strMode = m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 0);

                            // Matching is exact and case-sensitive: "normal" in lower case would
                            // fall through and be shown as received, without the popup.
                            switch (strMode)
                            {
                                case "FACTORY_FRESH":
                                    strMode = ControlStrings.FACTORY_FRESH;
                                    break;
                                case "PRECOMMISSIONED":
                                    strMode = ControlStrings.PRECOMMISSIONED;
                                    break;
                                case "COMMISSIONING":
                                    strMode = ControlStrings.COMMISSIONING;
                                    break;
                                case "MESH_OPTIMIZATION":
                                    strMode = ControlStrings.MESH_OPTIMIZATION;
                                    break;
                                case "NORMAL":
                                    strMode = ControlStrings.NORMAL;
                                    // Only the Normal mode also shows a popup, because the
                                    // potential parents are stale until the topology is retrieved
                                    // again.
                                    DisplayMessageToUser("The network has switched to Normal state. Please retrieve Network Topology data to use updated potential parents.", DisplayMessageType.INFORMATION);
                                    break;
                                case "RESCUE":
                                    strMode = ControlStrings.RESCUE;
                                    break;
                                case "INVALID":
                                    strMode = ControlStrings.INVALID;
                                    break;
                                case "SYSTEM_IN_ALARM_MODE_CHANGE_NOT_PERMITTED":
                                    strMode = ControlStrings.SYSTEM_IN_ALARM_MODE_CHANGE_NOT_PERMITTED;
                                    break;
                                case "MODE_CHANGE_NOT_PERMITTED":
                                    strMode = ControlStrings.MODE_CHANGE_NOT_PERMITTED;
                                    break;
                            }

                            // A mode change names no device here, so the refresh uses the slot in
                            // the first table row; with an empty or null table no refresh runs.
                            if (dtNetworkTopology != null && dtNetworkTopology.Rows.Count > 0)
                            {
                                UpdatePropertiesFormAndRelationshipsForLiveEvents(
                                    dtNetworkTopology.Rows[0][0].ToString());
                            }
                            // For example, NORMAL gives MODE_CHANGE + ControlStrings.NORMAL, while
                            // an unlisted keyword X gives MODE_CHANGE + "X".
                            strEventMessage = ControlStrings.MODE_CHANGE + strMode;
                            break;
                        }
                    case LiveEventsManager.LiveEvents.ParentLinkFailed:
                        {
                            // All entity edits and the refresh sit inside this check; without
                            // decoded rows, only the message is built.
                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                // The parsed event is kept here and used in the first search and
                                // the first parent test; the other lookups call ParseEvents again.
                                EventEntities objEventEntity = objEventManager.ParseEvents(bytArrLst)[0];
                                // Both sides of this test compare CHILD_ADDRESS1 with field 0.
                                // Field 0 is the device that reported the failure, and the entity
                                // found is one that lists it as child 1.
                                Entity entity = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.CHILD_ADDRESS1) == m_objLiveEventsManager.GetField(objEventEntity, 0) || ent.GetPropertyValue(PropertyNames.CHILD_ADDRESS1) == m_objLiveEventsManager.GetField(objEventEntity, 0); });

                                if (entity != null)
                                {
                                    // This loop finds the same entity again in the list by serial
                                    // number, then handles it and stops.
                                    foreach (Entity ent in lstNetworkTopologyEntities)
                                    {
                                        if (ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == entity.GetPropertyValue(PropertyNames.SERIAL_NUMBER))
                                        {
                                            // The parent is the entity whose serial number equals
                                            // field 0. Field 1 is compared with this entity's
                                            // parent addresses below.
                                            Entity entityParent = lstNetworkTopologyEntities.Find(delegate(Entity ent1) { return ent1.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 0); });

                                            // A missing parent leaves this entity's links
                                            // unchanged. The continue moves to the next list
                                            // entity, which is handled only if it also has the
                                            // same serial number.
                                            if (entityParent == null)
                                                continue;

                                            // Field 1 is matched against the first parent address,
                                            // then the second, and only the first match is
                                            // cleared. For example, when only PARENT_ADDRESS2
                                            // equals field 1, just the second parent's address,
                                            // RSSI and slot are emptied.
                                            if (ent.GetPropertyValue(PropertyNames.PARENT_ADDRESS1) == m_objLiveEventsManager.GetField(objEventEntity, 1))
                                            {
                                                string strRSSI = entityParent.GetPropertyValue(PropertyNames.PARENT_RSSI1);
                                                // The RSSI is taken from the parent entity's own
                                                // parent RSSI, not from this link. An empty or null
                                                // value falls back to strHealthyRSSI.
                                                RemoveConnectionLine(entity, entityParent,
                                                                     byte.Parse(strRSSI == null || strRSSI == string.Empty
                                                                                    ? strHealthyRSSI
                                                                                    : strRSSI), false);
                                                ent.SetPropertyValue(PropertyNames.PARENT_ADDRESS1, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.PARENT_RSSI1, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.PARENT_SLOT1, string.Empty);
                                            }
                                            else if (ent.GetPropertyValue(PropertyNames.PARENT_ADDRESS2) == m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 1))
                                            {
                                                string strRSSI = entityParent.GetPropertyValue(PropertyNames.PARENT_RSSI2);
                                                RemoveConnectionLine(entity, entityParent,
                                                                     byte.Parse(strRSSI == null || strRSSI == string.Empty
                                                                                    ? strHealthyRSSI
                                                                                    : strRSSI), false);
                                                ent.SetPropertyValue(PropertyNames.PARENT_ADDRESS2, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.PARENT_RSSI2, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.PARENT_SLOT2, string.Empty);
                                            }

                                            // The parent's child slot that points back to the
                                            // entity is cleared as well, so both ends of the link
                                            // agree.
                                            if (entityParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS1) == entity.GetPropertyValue(PropertyNames.SERIAL_NUMBER))
                                            {
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS1, string.Empty);
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_RSSI1, string.Empty);
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_SLOT1, string.Empty);
                                            }
                                            else if (entityParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS2) == entity.GetPropertyValue(PropertyNames.SERIAL_NUMBER))
                                            {
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS2, string.Empty);
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_RSSI2, string.Empty);
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_SLOT2, string.Empty);
                                            }
                                            else if (entityParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS3) == entity.GetPropertyValue(PropertyNames.SERIAL_NUMBER))
                                            {
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS3, string.Empty);
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_RSSI3, string.Empty);
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_SLOT3, string.Empty);
                                            }
                                            else if (entityParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS4) == entity.GetPropertyValue(PropertyNames.SERIAL_NUMBER))
                                            {
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS4, string.Empty);
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_RSSI4, string.Empty);
                                                entityParent.SetPropertyValue(PropertyNames.CHILD_SLOT4, string.Empty);
                                            }

                                            // Only the first list entity with the matching serial
                                            // number is handled.
                                            break;
                                        }
                                    }
                                }
                                // The properties view is refreshed whether or not a matching
                                // entity was found.
                                UpdatePropertiesFormAndRelationshipsForLiveEvents(lstDataRow[0][0].ToString());
                            }

                            // String.Replace swaps every occurrence of @Device for field 0, and
                            // this text is built even when no rows arrived.
                            strEventMessage = ControlStrings.PARENT_LINK_LOST.Replace("@Device", m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 0));
                        }
                        break;
                    case LiveEventsManager.LiveEvents.ChildLinkFailed:
                        {
                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                // Fields are read by name here ("SerialNum", "ChildSerialNumber"),
                                // while other cases use index-based GetField. A missing key throws
                                // and is reported through the catch block.
                                Entity entity = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == objEventManager.ParseEvents(bytArrLst)[0].Fields["SerialNum"]; });

                                if (entity != null)
                                {
                                    string strRSSI = string.Empty;
                                    // Field 1, read by position, is what this entity's child
                                    // addresses are compared with, while the child entity is found
                                    // by the named ChildSerialNumber field. Both must name the
                                    // same device for the child slot and the line to be cleared.
                                    string strChildSerialNumber =
                                        m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 1);

                                    foreach (Entity ent in lstNetworkTopologyEntities)
                                    {
                                        if (ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) ==
                                                entity.GetPropertyValue(PropertyNames.SERIAL_NUMBER))
                                        {
                                            Entity entityChild =
                                                lstNetworkTopologyEntities.Find(
                                                    delegate(Entity ent1)
                                                        {
                                                            return
                                                                ent1.GetPropertyValue(PropertyNames.SERIAL_NUMBER) ==
                                                                objEventManager.ParseEvents(bytArrLst)[0].Fields[
                                                                    "ChildSerialNumber"];
                                                        });
                                            // Without the child entity there is no line to remove,
                                            // so this ends the search.
                                            if (entityChild == null)
                                            {
                                                break;
                                            }

                                            // The RSSI comes from whichever of the child's parent
                                            // slots equals this entity's slot, compared with
                                            // leading zeros trimmed. If neither matches, it stays
                                            // empty and strHealthyRSSI is used.
                                            if (entityChild.GetPropertyValue(PropertyNames.PARENT_SLOT1).TrimStart('0') ==
                                                ent.GetPropertyValue(PropertyNames.SLOT_NUMBER).TrimStart('0'))
                                            {
                                                // For example, a child PARENT_SLOT1 of "07" and this
                                                // entity's slot "7" both trim to "7", so the child's
                                                // first parent RSSI is used.
                                                strRSSI = entityChild.GetPropertyValue(PropertyNames.PARENT_RSSI1);
                                            }
                                            else if (entityChild.GetPropertyValue(PropertyNames.PARENT_SLOT2).TrimStart('0') ==
                                                ent.GetPropertyValue(PropertyNames.SLOT_NUMBER).TrimStart('0'))
                                            {
                                                strRSSI = entityChild.GetPropertyValue(PropertyNames.PARENT_RSSI2);
                                            }

                                            // Here the child fields are cleared before
                                            // RemoveConnectionLine, and the line call uses strRSSI
                                            // taken from the child, not the cleared CHILD_RSSI on
                                            // this entity.
                                            if (ent.GetPropertyValue(PropertyNames.CHILD_ADDRESS1) ==
                                                strChildSerialNumber)
                                            {
                                                ent.SetPropertyValue(PropertyNames.CHILD_ADDRESS1, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.CHILD_RSSI1, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.CHILD_SLOT1, string.Empty);
                                                RemoveConnectionLine((Entity) entityChild,
                                                                     entity,
                                                                     byte.Parse(strRSSI == string.Empty
                                                                                    ? strHealthyRSSI
                                                                                    : strRSSI),
                                                                     false);
                                            }
                                            else if (ent.GetPropertyValue(PropertyNames.CHILD_ADDRESS2) ==
                                                     strChildSerialNumber)
                                            {
                                                ent.SetPropertyValue(PropertyNames.CHILD_ADDRESS2, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.CHILD_RSSI2, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.CHILD_SLOT2, string.Empty);
                                                RemoveConnectionLine((Entity) entityChild,
                                                                     entity,
                                                                     byte.Parse(strRSSI == string.Empty
                                                                                    ? strHealthyRSSI
                                                                                    : strRSSI),
                                                                     false);
                                            }
                                            else if (ent.GetPropertyValue(PropertyNames.CHILD_ADDRESS3) ==
                                                     strChildSerialNumber)
                                            {
                                                ent.SetPropertyValue(PropertyNames.CHILD_ADDRESS3, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.CHILD_RSSI3, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.CHILD_SLOT3, string.Empty);
                                                RemoveConnectionLine(entityChild,
                                                                     entity,
                                                                     byte.Parse(strRSSI == string.Empty
                                                                                    ? strHealthyRSSI
                                                                                    : strRSSI),
                                                                     false);
                                            }
                                            else if (ent.GetPropertyValue(PropertyNames.CHILD_ADDRESS4) ==
                                                     strChildSerialNumber)
                                            {
                                                ent.SetPropertyValue(PropertyNames.CHILD_ADDRESS4, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.CHILD_RSSI4, string.Empty);
                                                ent.SetPropertyValue(PropertyNames.CHILD_SLOT4, string.Empty);
                                                RemoveConnectionLine((Entity) entityChild,
                                                                     entity,
                                                                     byte.Parse(strRSSI == string.Empty
                                                                                    ? strHealthyRSSI
                                                                                    : strRSSI),
                                                                     false);
                                            }

                                            // The child's parent reference back to this entity is
                                            // cleared too, so the link is removed from both ends.
                                            if (entityChild.GetPropertyValue(PropertyNames.PARENT_ADDRESS1) ==
                                                ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER))
                                            {
                                                entityChild.SetPropertyValue(PropertyNames.PARENT_ADDRESS1, string.Empty);
                                                entityChild.SetPropertyValue(PropertyNames.PARENT_RSSI1, string.Empty);
                                                entityChild.SetPropertyValue(PropertyNames.PARENT_SLOT1, string.Empty);
                                            }
                                            else if (entityChild.GetPropertyValue(PropertyNames.PARENT_ADDRESS2) ==
                                                     ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER))
                                            {
                                                entityChild.SetPropertyValue(PropertyNames.PARENT_ADDRESS2, string.Empty);
                                                entityChild.SetPropertyValue(PropertyNames.PARENT_RSSI2, string.Empty);
                                                entityChild.SetPropertyValue(PropertyNames.PARENT_SLOT2, string.Empty);
                                            }
                                            break;
                                        }
                                    }
                                }
                                // The refresh runs whether or not either entity was found, keyed
                                // by the first decoded row's slot.
                                UpdatePropertiesFormAndRelationshipsForLiveEvents(lstDataRow[0][0].ToString());
                            }

                            strEventMessage = ControlStrings.CHILD_LINK_LOST.Replace("@Device",
                                                                                     m_objLiveEventsManager.GetField(
                                                                                         objEventManager.ParseEvents(
                                                                                             bytArrLst)[0], 0));
                        }
                        break;
                    case LiveEventsManager.LiveEvents.StateChange:
                        {
    
                            // Fields come in order. A "Device..." field sets the serial number
                            // used by every "STATE..." field after it, so one event can carry
                            // several device states.
                            EventEntities objEventEntity = objEventManager.ParseEvents(bytArrLst)[0];
                            // Reset per event, so a STATE field that comes before any Device field
                            // is reported with an empty serial number.
                            serialNumber = string.Empty;
                            // Pairing depends on Fields.Keys returning fields in their received
                            // order; a different order would attach states to the wrong device.
                            foreach (string strField in objEventEntity.Fields.Keys)
                            {
                                if (strField.StartsWith("Device"))
                                {
                                    // For example, keys DeviceA, STATE1 and STATE2 give two lines,
                                    // each STATE_CHANGE_SERIAL_NUMBER followed by DeviceA's value,
                                    // " :" and that state's text.
                                    serialNumber = objEventEntity.Fields[strField];
                                }
                                else if (strField.StartsWith("STATE"))
                                {
                                    // A state counts as fire only when its text contains both fire
                                    // parts.
                                    bool bFireState =
                                        objEventEntity.Fields[strField].Contains(
                                            ControlStrings.LIVE_EVENT_STATE_FIRE_PART1) &&
                                        objEventEntity.Fields[strField].Contains(
                                            ControlStrings.LIVE_EVENT_STATE_FIRE_PART2);

                                    // Exact string match; a state for a device with no entity
                                    // still adds its line to the message.
                                    Entity entity = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == serialNumber; });
                                    if (entity != null)
                                    {
                                        if (bFireState)
                                        {
                                            // Fire is passed as the event kind so the image is
                                            // chosen for fire. Alarm sets the image and NoChange
                                            // clears it.
                                            SetDeviceImage(entity, LiveEventsManager.LiveEvents.Fire,
                                                                LiveEventsManager.DeviceState.Alarm);
                                        }
                                        else if (!bFireState)
                                        {
                                            SetDeviceImage(entity, LiveEventsManager.LiveEvents.Fire,
                                                                LiveEventsManager.DeviceState.NoChange);
                                        }
                                    }

                                    // One line is added per state field, in the order the fields
                                    // come.
                                    strEventMessage = strEventMessage + ControlStrings.STATE_CHANGE_SERIAL_NUMBER +
                                                      serialNumber + " :" + objEventEntity.Fields[strField] + "\r\n";
                                }
                            }

                        }
                        break;

                    case LiveEventsManager.LiveEvents.MCPShortCircuit:
                        {
                            // The message lists the serial numbers from
                            // m_lstDeviceExtraProperties, which is filled elsewhere for the
                            // current event. With no entries the message stays empty, while the
                            // device images below are still updated.
                            if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count > 0)
                            {
                                // For example, entries with serial numbers A and B give
                                // MCP_SHORT_CKT + "A,B" once the trailing comma is trimmed.
                                strEventMessage = ControlStrings.MCP_SHORT_CKT;

                                foreach (DeviceSpecificExtraProperties evt in
                                         m_lstDeviceExtraProperties)
                                {
                                    strEventMessage = strEventMessage + evt.sSerialNumber + ",";
                                }

                                strEventMessage = strEventMessage.TrimEnd(',');
                            }

                            // Images and refreshes follow the decoded rows, not the
                            // extra-properties list, so the two can name different devices. Each
                            // row's refresh is keyed by its slot in column 0.
                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    // The entity may be null here, and it is passed to
                                    // SetDeviceImage as it is.
                                    Entity entity = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == row[1].ToString(); });

                                    SetDeviceImage(entity, eventId, LiveEventsManager.DeviceState.MCPShortCKT);

                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());



                                }
                            }
                        }
                        break;

                    // Same shape as the short-circuit case; only the prefix and the MCPOpenCKT
                    // image state differ.
                    case LiveEventsManager.LiveEvents.MCPOpenCircuit:
                        {
                            if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count > 0)
                            {
                                strEventMessage = ControlStrings.MCP_OPEN_CKT;

                                foreach (DeviceSpecificExtraProperties evt in
                                         m_lstDeviceExtraProperties)
                                {
                                    strEventMessage = strEventMessage + evt.sSerialNumber + ",";
                                }

                                strEventMessage = strEventMessage.TrimEnd(',');
                            }

                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    Entity entity = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == row[1].ToString(); });

                                    SetDeviceImage(entity, eventId, LiveEventsManager.DeviceState.MCPOpenCKT);

                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());
                                }
                            }
                        }
                        break;

                    // Same shape again, with the reset prefix and the MCPFireReset image state.
                    case LiveEventsManager.LiveEvents.MCPResetduringFire:
                        {
                            if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count > 0)
                            {
                                strEventMessage = ControlStrings.MCP_RESET_CKT;

                                foreach (DeviceSpecificExtraProperties evt in
                                         m_lstDeviceExtraProperties)
                                {
                                    strEventMessage = strEventMessage + evt.sSerialNumber + ",";
                                }

                                strEventMessage = strEventMessage.TrimEnd(',');
                            }

                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    Entity entity = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == row[1].ToString(); });

                                    SetDeviceImage(entity, eventId, LiveEventsManager.DeviceState.MCPFireReset);

                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());
                                }
                            }
                        }
                        break;

                    // Here each entry adds serial:state, so entries A with S1 and B with S2 give
                    // DETECTOR_FAULT + "A:S1,B:S2"; the image call passes NoChange.
                    case LiveEventsManager.LiveEvents.DetectorFault:
                        {
                            if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count > 0)
                            {
                                strEventMessage = ControlStrings.DETECTOR_FAULT;

                                foreach (DeviceSpecificExtraProperties evt in
                                         m_lstDeviceExtraProperties)
                                {
                                    strEventMessage = strEventMessage + evt.sSerialNumber + ":" + evt.sState + ",";
                                }

                                strEventMessage = strEventMessage.TrimEnd(',');
                            }

                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    Entity entity = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == row[1].ToString(); });

                                    SetDeviceImage(entity, eventId, LiveEventsManager.DeviceState.NoChange);

                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());
                                }
                            }
                        }
                        break;
                    // Same shape as the short-circuit case, with the fire prefix and the Alarm
                    // image state.
                    case LiveEventsManager.LiveEvents.Fire:
                        {
                            if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count > 0)
                            {
                                strEventMessage = ControlStrings.DEVICE_FIRE;

                                foreach (DeviceSpecificExtraProperties evt in
                                         m_lstDeviceExtraProperties)
                                {
                                    strEventMessage = strEventMessage + evt.sSerialNumber + ",";
                                }

                                strEventMessage = strEventMessage.TrimEnd(',');
                            }

                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    Entity entity = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == row[1].ToString(); });

                                    SetDeviceImage(entity, eventId, LiveEventsManager.DeviceState.Alarm);

                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());
                                }
                            }
                        }
                        break;

                    case LiveEventsManager.LiveEvents.EnableDisabledevice:
                        {
                            // strEventMessage is still empty on entry here, so the loop builds
                            // only the pairs. For example, states Disabled for A and Enabled for B
                            // give "Device A:Disabled,B:Enabled".
                            if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count > 0)
                            {
                                foreach (DeviceSpecificExtraProperties evt in
                                    m_lstDeviceExtraProperties)
                                {
                                    // The serial:state pairs are built first and "Device " is
                                    // added in front of the whole list afterwards.
                                    strEventMessage = strEventMessage + evt.sSerialNumber + ":" + evt.sState + ",";
                                }

                                // The trailing comma from the loop is trimmed before the prefix is
                                // added in front.
                                strEventMessage = "Device " + strEventMessage.TrimEnd(',');
                            }

                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    Entity entity =
                                        lstNetworkTopologyEntities.Find(
                                            delegate(Entity ent)
                                                {return
                                                    ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) ==
                                                    row[1].ToString();
                                                });

                                    // Unlike the MCP and fire cases, a null entity is not passed
                                    // on; the refresh below still runs for its row.
                                    if (entity != null)
                                    {
                                        if (m_lstDeviceExtraProperties != null &&
                                            m_lstDeviceExtraProperties.Count > 0)
                                        {
                                            // Only the first entry's state decides the image, and
                                            // that image is applied to every row's device.
                                            if (m_lstDeviceExtraProperties[0].sState ==
                                                LiveEventsManager.DeviceState.Disabled.ToString())
                                            {
                                                SetDeviceImage(entity, eventId, LiveEventsManager.DeviceState.Disabled);
                                            }
                                            else
                                            {
                                                // Any state text other than the exact enum member
                                                // name Disabled, including "disabled" in lower case
                                                // or an empty state, lands here and shows the
                                                // Enabled image.
                                                SetDeviceImage(entity, eventId, LiveEventsManager.DeviceState.Enabled);
                                            }
                                        }
                                    }

                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());
                                }
                            }
                        }
                        break;

                    case LiveEventsManager.LiveEvents.Tamperfault:
                        {
                            if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count > 0)
                            {
                                // Each entry adds serial:state after the TAMPER_FAULT prefix, with
                                // entries separated by commas.
                                strEventMessage = ControlStrings.TAMPER_FAULT;

                                foreach (DeviceSpecificExtraProperties evt in
                                         m_lstDeviceExtraProperties)
                                {
                                    strEventMessage = strEventMessage + evt.sSerialNumber + ":" + evt.sState + ",";
                                }

                                strEventMessage = strEventMessage.TrimEnd(',');
                            }

                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    Entity entity =
                                        lstNetworkTopologyEntities.Find(
                                            delegate(Entity ent)
                                                {return
                                                    ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) ==
                                                    row[1].ToString();
                                                });

                                    // This indexes the extra-properties list without the null and
                                    // count check above. If the list is empty or null, it throws
                                    // and the whole event is reported as an error.
                                    if (m_lstDeviceExtraProperties[0].sState != ControlStrings.NO_TAMPER)
                                    {
                                        // Any state other than the NO_TAMPER text, an empty one
                                        // included, shows the tampered image. Only the first
                                        // entry's state is checked, and its result is applied to
                                        // every row.
                                        SetDeviceImage(entity, eventId, LiveEventsManager.DeviceState.Tamperered);
                                    }
                                    else
                                    {
                                        SetDeviceImage(entity, eventId, LiveEventsManager.DeviceState.NoTamper);
                                    }

                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());
                                }
                            }
                        }
                        break;

                    case LiveEventsManager.LiveEvents.BatteryStatus:
                        {
                            if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count > 0)
                            {
                                // The text is the prefix plus serial:state pairs, for example
                                // LOW_BATTERY + "A:S".
                                strEventMessage = ControlStrings.LOW_BATTERY;

                                foreach (DeviceSpecificExtraProperties evt in
                                         m_lstDeviceExtraProperties)
                                {
                                    strEventMessage = strEventMessage + evt.sSerialNumber + ":" + evt.sState + ",";
                                }

                                strEventMessage = strEventMessage.TrimEnd(',');
                            }

                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    Entity entity =
                                        lstNetworkTopologyEntities.Find(
                                            delegate(Entity ent)
                                                {return
                                                    ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) ==
                                                    row[1].ToString();
                                                });

                                    // Low battery is found by the text "LOW" anywhere in the built
                                    // message, which includes the prefix string. This is
                                    // case-insensitive through ToUpper.
                                    if (strEventMessage.ToUpper().Contains("LOW"))
                                    {
                                        // No branch resets the image when LOW is absent. With no
                                        // extra properties the message is empty at this point, so
                                        // no row gets the low-battery image.
                                        SetDeviceImage(entity, eventId, LiveEventsManager.DeviceState.LowBattery);
                                    }

                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());
                                }
                            }
                        }
                        break;
                    case LiveEventsManager.LiveEvents.SlotReAlignment:
                        {
                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    Entity entity =
                                        lstNetworkTopologyEntities.Find(
                                            delegate(Entity ent)
                                                {return
                                                    ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) ==
                                                    row[1].ToString();
                                                });

                                    if (entity != null)
                                    {
                                        // Property names here are given as literal strings rather
                                        // than PropertyNames constants. They must stay equal to
                                        // those constants' values.
                                        entity.SetPropertyValue("UniqueID", row[0].ToString());
                                        entity.SetPropertyValue("SlotNumber", row[0].ToString());
                                        // Only slot values are copied; addresses and RSSI on the
                                        // entity keep their old values. A NotAllocated code in a
                                        // slot column is stored as it is, whereas the radio-micro
                                        // status case clears such a link.
                                        entity.SetPropertyValue("ParentSlot1", row[5].ToString());
                                        entity.SetPropertyValue("ParentSlot2", row[8].ToString());
                                        entity.SetPropertyValue("ChildSlot1", row[17].ToString());
                                        entity.SetPropertyValue("ChildSlot2", row[18].ToString());
                                        entity.SetPropertyValue("ChildSlot3", row[19].ToString());
                                        entity.SetPropertyValue("ChildSlot4", row[20].ToString());
                                    }
                                }

                                // The screen is refreshed once, after every row has been applied.
                                RefreshScreen();

                                UpdatePropertiesFormAndRelationshipsForLiveEvents(lstDataRow[0][0].ToString());
                            }

                            // The message is set whatever rows arrived; with none, no entity
                            // changes, no screen refresh and no properties refresh happen.
                            strEventMessage = ControlStrings.SLOT_REALIGNMENT;
                        }
                        break;
                    case LiveEventsManager.LiveEvents.SlotReAllocation:
                        {
                            // Backup the SLC addresses before any changes.
                            BackupSLCAddresses();

                            // The backup above runs even when no rows arrive, while the rebuild,
                            // AdjustSLCAddresses and the redraw run only with rows.
                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                // Clone copies only the schema, so the topology table is rebuilt
                                // from the incoming rows alone and any row not in this event is
                                // dropped.
                                dtNetworkTopology = lstDataRow[0].Table.Clone();

                                // ImportRow copies each row into the cloned table, so
                                // dtNetworkTopology no longer shares row objects with the caller's
                                // table, and later edits here do not reach it.
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    dtNetworkTopology.ImportRow(row);
                                }

                                // Runs on the rebuilt table, after the backup taken from the table
                                // it replaced.
                                AdjustSLCAddresses();

                                // Entities are redrawn from the new table only after the addresses
                                // are adjusted.
                                DrawEntitiesForNetworkTopologyCommand();
                            }

                            strEventMessage = ControlStrings.SLOT_REALLOCATION;
                        }
                        break;

                    case LiveEventsManager.LiveEvents.PartialLinkRecovery:
                        {
                            // Fields are device serial number (0), device slot (1), parent serial
                            // number (2), parent slot (3) and field 4. Field 4 is used both to
                            // find the parent and as the RSSI.
                            strDeviceSerialNumber = m_objLiveEventsManager.GetField(
                                                  objEventManager.ParseEvents(bytArrLst)[0], 0);
                            strDeviceSlotNumber = m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 1);
                            strParentSerialNumber = m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 2);
                            strParentSlotNumber = m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 3);

                            // Exact serial match; with no entity, nothing is linked or drawn, but
                            // the rows below are still refreshed and the message is built.
                            Entity entiDevice = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == strDeviceSerialNumber; });

                            if (entiDevice != null)
                            {
                                foreach (Entity ent in lstNetworkTopologyEntities)
                                {
                                    if (ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) ==
                                                entiDevice.GetPropertyValue(PropertyNames.SERIAL_NUMBER))
                                    {
                                        Entity entiParent =
                                            lstNetworkTopologyEntities.Find(
                                                delegate(Entity ent1)
                                                    {
                                                        return
                                                            ent1.GetPropertyValue(PropertyNames.SERIAL_NUMBER) ==
                                                            m_objLiveEventsManager.GetField(
                                                                objEventManager.ParseEvents(bytArrLst)[0], 4);
                                                    });

                                        // Without a parent entity named by field 4, nothing is
                                        // linked for this entity and the loop moves on.
                                        if (entiParent == null)
                                        {
                                            continue;
                                        }
                                        // Leading zeros are trimmed from the stored RSSI. For
                                        // example, "045" is stored as "45".
                                        string strRSSI = m_objLiveEventsManager.GetField(
                                            objEventManager.ParseEvents(bytArrLst)[0], 4).TrimStart('0');

                                        // The first empty parent slot on the device is filled. If
                                        // both are taken, the parent is not recorded on the
                                        // device, though a child slot may still be filled below.
                                        if (ent.GetPropertyValue(PropertyNames.PARENT_ADDRESS1) == string.Empty)
                                        {
                                            // The test reads ent, but the writes go to entiDevice;
                                            // they are the same object, since both are the first
                                            // list entity with this serial number.
                                            entiDevice.SetPropertyValue(PropertyNames.PARENT_ADDRESS1, entiParent.GetPropertyValue(PropertyNames.SERIAL_NUMBER));
                                            entiDevice.SetPropertyValue(PropertyNames.PARENT_RSSI1, strRSSI);
                                            // Parent address and slot come from the parent entity
                                            // found by field 4, not from fields 2 and 3.
                                            entiDevice.SetPropertyValue(PropertyNames.PARENT_SLOT1, entiParent.GetPropertyValue(PropertyNames.SLOT_NUMBER));
                                        }
                                        else if (ent.GetPropertyValue(PropertyNames.PARENT_ADDRESS2) == string.Empty)
                                        {
                                            entiDevice.SetPropertyValue(PropertyNames.PARENT_ADDRESS2, entiParent.GetPropertyValue(PropertyNames.SERIAL_NUMBER));
                                            entiDevice.SetPropertyValue(PropertyNames.PARENT_RSSI2, strRSSI);
                                            entiDevice.SetPropertyValue(PropertyNames.PARENT_SLOT2, entiParent.GetPropertyValue(PropertyNames.SLOT_NUMBER));
                                        }

                                        // The first empty of the parent's four child slots is
                                        // filled. If all four are full, the link is not recorded
                                        // on the parent.
                                        if (entiParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS1) == string.Empty)
                                        {
                                            // The same trimmed RSSI text is stored on both ends of
                                            // the new link.
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS1, entiDevice.GetPropertyValue(PropertyNames.SERIAL_NUMBER));
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_RSSI1, strRSSI);
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_SLOT1, entiDevice.GetPropertyValue(PropertyNames.SLOT_NUMBER));
                                        }
                                        else if (entiParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS2) == string.Empty)
                                        {
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS2, entiDevice.GetPropertyValue(PropertyNames.SERIAL_NUMBER));
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_RSSI2, strRSSI);
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_SLOT2, entiDevice.GetPropertyValue(PropertyNames.SLOT_NUMBER));
                                        }
                                        else if (entiParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS3) == string.Empty)
                                        {
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS3, entiDevice.GetPropertyValue(PropertyNames.SERIAL_NUMBER));
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_RSSI3, strRSSI);
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_SLOT3, entiDevice.GetPropertyValue(PropertyNames.SLOT_NUMBER));
                                        }
                                        else if (entiParent.GetPropertyValue(PropertyNames.CHILD_ADDRESS4) == string.Empty)
                                        {
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_ADDRESS4, entiDevice.GetPropertyValue(PropertyNames.SERIAL_NUMBER));
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_RSSI4, strRSSI);
                                            entiParent.SetPropertyValue(PropertyNames.CHILD_SLOT4, entiDevice.GetPropertyValue(PropertyNames.SLOT_NUMBER));
                                        }

                                        // This reads lstDataRow[0] without the null check that
                                        // guards the block below.
                                        DrawConnectionLines(entiDevice, lstDataRow[0]);

                                        break;
                                    }
                                }
                            }

                            // One refresh per decoded row, each keyed by the row's slot in column
                            // 0.
                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());
                                }
                            }

                            // For example, a device with serial number A gives
                            // PARTIAL_LINK_RECOVERED + "A", with no separator added.
                            strEventMessage = ControlStrings.PARTIAL_LINK_RECOVERED +
                                              m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0],
                                                                              0);
                        }
                        break;

                    case LiveEventsManager.LiveEvents.BatteryLevel:
                        {
                           
                            // Only the battery life is copied to the entity; with no decoded rows,
                            // only the message is set.
                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    Entity entity =
                                        lstNetworkTopologyEntities.Find(
                                            delegate(Entity ent)
                                                {return
                                                    ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) ==
                                                    row[1].ToString();
                                                });

                                    if (entity != null)
                                    {
                                        // Column 25 of the topology row holds the battery life.
                                        entity.SetPropertyValue(PropertyNames.BATTERY_LIFE, row[25].ToString());
                                    }

                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());
                                }
                            }

                            strEventMessage = ControlStrings.BATTERY_LEVEL_UPDATED;
                        }
                        break;
                    case LiveEventsManager.LiveEvents.ReScanMeshNetwork:
                        {
                            if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count > 0)
                            {
                                // This prefix and list are built and then overwritten by the
                                // rescan message below, so only the rescan text is shown.
                                strEventMessage = ControlStrings.SLOT_ALLOCATION_FAIL;

                                foreach (DeviceSpecificExtraProperties evt in
                                         m_lstDeviceExtraProperties)
                                {
                                    strEventMessage = strEventMessage + evt.sSerialNumber + ":" + evt.sState + ",";
                                }

                                strEventMessage = strEventMessage.TrimEnd(',');
                            }

                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    // Rows only drive property refreshes here; no entity or image
                                    // changes.
                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());
                                }
                            }

                            strEventMessage = ControlStrings.RADIO_MICRO_RESCAN;
                        }
                        break;
                    case LiveEventsManager.LiveEvents.FrequencyHopping:
                        // Field 0 is appended right after the prefix, with no separator added
                        // here.
                        strEventMessage = ControlStrings.FREQUENCY_HOPPING_CHANNEL + m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 0);
                        break;
                    case LiveEventsManager.LiveEvents.InvalidMACAddress:
                        // No fields are read for this kind, so ParseEvents is not called.
                        strEventMessage = ControlStrings.INVALID_MAC_ADDRESS;
                        break;
                    case LiveEventsManager.LiveEvents.SlotAllocationFail:
                        {
                            // The text is the SLOT_ALLOCATION_FAIL prefix plus serial:state pairs.
                            // This case changes no entity and only refreshes each row's
                            // properties.
                            if (m_lstDeviceExtraProperties != null && m_lstDeviceExtraProperties.Count > 0)
                            {
                                strEventMessage = ControlStrings.SLOT_ALLOCATION_FAIL;

                                foreach (DeviceSpecificExtraProperties evt in
                                         m_lstDeviceExtraProperties)
                                {
                                    strEventMessage = strEventMessage + evt.sSerialNumber + ":" + evt.sState + ",";
                                }

                                strEventMessage = strEventMessage.TrimEnd(',');
                            }

                            if (lstDataRow != null && lstDataRow.Count > 0)
                            {
                                foreach (System.Data.DataRow row in lstDataRow)
                                {
                                    Entity entity =
                                        lstNetworkTopologyEntities.Find(
                                            delegate(Entity ent)
                                                {return
                                                    ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) ==
                                                    row[1].ToString();
                                                });

                                    if (entity != null)
                                    {
                                    }

                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(row[0].ToString());
                                }
                            }
                        }
                        break;
                    case LiveEventsManager.LiveEvents.CommsChannelTerminated:
                        // Every @Channel in the text is replaced with field 0.
                        strEventMessage =
                            ControlStrings.COMM_CHANNEL_TERMINATED.Replace("@Channel",
                                                                           m_objLiveEventsManager.GetField(
                                                                               objEventManager.ParseEvents(bytArrLst)[0],
                                                                               0));
                        break;
                    case LiveEventsManager.LiveEvents.CommsChannelRestored:
                        // The restored event uses the same channel-terminated text as the
                        // terminated event.
                        strEventMessage = strEventMessage =
                            ControlStrings.COMM_CHANNEL_TERMINATED.Replace("@Channel",
                                                                           m_objLiveEventsManager.GetField(
                                                                               objEventManager.ParseEvents(bytArrLst)[0],
                                                                               0));
                        break;
                    case LiveEventsManager.LiveEvents.TooManyTransmissionErrorsAtDevice:
                        // As in the duplicate-serial and too-many-devices cases below, field 0 is
                        // appended right after the prefix.
                        strEventMessage = ControlStrings.TOO_MANY_TRANSMISSION_ERRORS +
                                          m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 0);
                        break;
                    case LiveEventsManager.LiveEvents.DuplicateSerialNumber:
                        strEventMessage = ControlStrings.DUPLICATE_SERIAL_NUMBER +
                                          m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 0);
                        break;
                    case LiveEventsManager.LiveEvents.ConfigurationError:
                        // Every @Error in the text is replaced with field 0.
                        strEventMessage = ControlStrings.CONFIGURATION_ERROR.Replace("@Error",
                                                                                     m_objLiveEventsManager.GetField(
                                                                                         objEventManager.ParseEvents(bytArrLst)[0],
                                                                                         0));
                        break;
                    case LiveEventsManager.LiveEvents.TooManyDevicesFound:
                        strEventMessage = ControlStrings.TOO_MANY_DEVICES_FOUND +
                                          m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 0);
                        break;
                    case LiveEventsManager.LiveEvents.DeviceSerialNumberChanged:
                         {
                            // The old and new serial numbers are both read from field 0, so they
                            // are equal and the references below are rewritten to the same value.
                            strOldSerialNumber =
                                 m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 0);
                            string strNewSerialNumber =
                                 m_objLiveEventsManager.GetField(objEventManager.ParseEvents(bytArrLst)[0], 0);

                             // With no entity carrying the serial number, no parent or child
                             // references are touched either.
                             Entity entityToUpdate = lstNetworkTopologyEntities.Find(delegate(Entity ent) { return ent.GetPropertyValue(PropertyNames.SERIAL_NUMBER) == strOldSerialNumber; });

                             // With no matching entity, the message stays empty.
                             if (entityToUpdate != null)
                             {
                                 entityToUpdate.SetPropertyValue(PropertyNames.SERIAL_NUMBER, strNewSerialNumber);

                                 string strAdd1 = entityToUpdate.GetPropertyValue(PropertyNames.PARENT_ADDRESS1);
                                 string strAdd2 = entityToUpdate.GetPropertyValue(PropertyNames.PARENT_ADDRESS2);

                                 string strChildAdd1 = entityToUpdate.GetPropertyValue(PropertyNames.CHILD_ADDRESS1);
                                 string strChildAdd2 = entityToUpdate.GetPropertyValue(PropertyNames.CHILD_ADDRESS2);
                                 string strChildAdd3 = entityToUpdate.GetPropertyValue(PropertyNames.CHILD_ADDRESS3);
                                 string strChildAdd4 = entityToUpdate.GetPropertyValue(PropertyNames.CHILD_ADDRESS4);

                                 // References held by the device's parents and children are
                                 // updated so their link addresses follow the device's serial
                                 // number.
                                 UpdateParentReferences(strAdd1, strOldSerialNumber, strNewSerialNumber);
                                 UpdateParentReferences(strAdd2, strOldSerialNumber, strNewSerialNumber);
                                 
                                 UpdateChildReferences(strChildAdd1, strOldSerialNumber, strNewSerialNumber);
                                 UpdateChildReferences(strChildAdd2, strOldSerialNumber, strNewSerialNumber);
                                 UpdateChildReferences(strChildAdd3, strOldSerialNumber, strNewSerialNumber);
                                 UpdateChildReferences(strChildAdd4, strOldSerialNumber, strNewSerialNumber);

                                 // Each Replace swaps every occurrence of its token.
                                 strEventMessage = ControlStrings.DEVICE_SERIAL_NUMBER_CHANGED.Replace("@OldSerialNumber", strOldSerialNumber).Replace("@NewSerialNumber", strNewSerialNumber);
                             }

                             break;
                         }
                    case LiveEventsManager.LiveEvents.TroubleMessages:
                         // The trouble message text is prepared elsewhere and is only shown here.
                         strEventMessage = DiagnosticsGlobal.strTroubleMessageDisplayLiveEventMessage;
                         break;
                }

                // The table and the status line are refreshed after every event kind, including
                // ones with no case in the switch.
                RefreshDataTable();
                DisplayNetworkStatusMessage();
                // The timestamp comes from the event bytes, not the local clock.
                strEventMessage = objEventManager.GetDateTime(bytEvent) + ": " + strEventMessage;
            }
            catch (Exception eException)
            {
                // eventId formats as its enum member name, as a number when the first byte has no
                // member, and as Unknown when the failure came before the kind was read, such as
                // with an empty array. For example, a failure during a Fire event with message M
                // gives UNABLE_TO_PROCESS_EVENT + "\r\n Error in Fire :M".
                strEventMessage = PopupMessages.UNABLE_TO_PROCESS_EVENT + "\r\n Error in " + eventId + " :" + eException.Message;
            }
            finally
            {
                // Trailing newlines and commas left by the field lists are removed, including from
                // an error text.
                strEventMessage = strEventMessage.TrimEnd('\r', '\n').TrimEnd(',');
            }
            // A kind with no case, or one that set no text, returns just the event's timestamp
            // followed by ": ", since the trims in the finally block do not remove that trailing
            // space.
            return strEventMessage;
        }
        #endregion
    }
}
