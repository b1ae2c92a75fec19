/*
 * Turns one raw live event into the text line shown to the user, and updates the diagnostic view's
 * shared state to match it. Byte 0 picks a case. Most cases parse the bytes with
 * EventManager.ParseEvents and read numbered fields through m_objLiveEventsManager.GetField. They
 * then change the topology table, the drawn entities and their link properties, the orphan and
 * battery lists, the trackers or the mesh formation globals. After the switch, the table and the
 * status message are refreshed and the event's own timestamp is prefixed. Failures are caught, so
 * callers get partial or empty text rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.DiagnosticView.Common;
using Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip;


namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Plugin for monitoring wireless devices.
    /// </summary>
    public partial class DiagnosticPlugin : IWirelessViewPlugin, IPlugin, IMgr, ILocalizable, IHandler, IDisposable
    {
        #region GetEventMessage
        /// <summary>
        /// Call back message for live event
        /// </summary>
        /// <param name="bytEvent"></param>
        /// <param name="lstDataRow"></param>
        /// <param name="strSLCAddress"></param>
        /// <returns></returns>
        private string GetEventMessage(byte[] bytEvent , List<DataRow> lstDataRow , string strSLCAddress , byte nPreviousTroubleByte, string strParentSLCAddress_Param , string strDeviceSLCPrefixCharWithoutColonAndSpace , string gtwSerialNo = "")
        {
            // The feature flag is set before anything else, so the gateway reboot check further
            // down sees LIVE_EVENTS unless another thread changes the flag in between.
            DiagnosticsGlobal.enumFeatureUnderExecution = FeatureUnderExecution.LIVE_EVENTS;

            // These locals serve several cases. nIntTemp and strDateTimeTemp are used only by the
            // version 2 trouble message branch, where strDateTimeTemp ends up holding an
            // eight-digit binary string made from byte 10, not a date or time. nSerialNumber is
            // filled by the trouble message and AV config cases from event bytes starting at index
            // 2, and is then formatted into the serial text those cases show.
            int nIntTemp = 0;
            Int64 nSerialNumber = 0;
            // Starts empty, so an unknown event kind, a case that writes no text, or a failure
            // before any text is built all return an empty string. The variable is declared
            // outside the try, so text built before an exception is still seen by the finally
            // block and returned.
            string strEventMessage = string.Empty;
            string strDateTimeTemp = string.Empty;
            // Set from byte 0 inside the try. If the parse throws, the outer catch runs and this
            // value is not read again, so the Unknown default matters only as an initial value.
            LiveEventsManager.LiveEvents enumEvent = LiveEventsManager.LiveEvents.Unknown;
            try
            {
                // The first byte selects the event kind. A numeric string that matches no named
                // member still parses, so an unknown kind falls through every case and only the
                // refresh and timestamp steps run. An empty array throws here; the outer catch
                // swallows that, and the method returns an empty string.
                enumEvent = (LiveEventsManager.LiveEvents)Enum.Parse(typeof(LiveEventsManager.LiveEvents) , bytEvent[0].ToString());
                // A new EventManager is made for each event. The switch uses it to parse the
                // bytes, and the code after the switch uses it to read the event's timestamp.
                // Several cases call ParseEvents again instead of reusing an earlier result, and
                // each call is given the same one-element list.
                EventManager objEventManager = new EventManager();
                // The list wraps the caller's array without copying it. lstByteArray[0] and
                // bytEvent are the same array, so byte reads through either name see the same
                // values, for example byte 8 in Device Found or bytes 7 to 11 in the trouble
                // messages.
                List<byte[]> lstByteArray = new List<byte[]>();
                // Only the cases that flatten every parsed field, plus Partial Link Recovery and
                // Slot Allocation Failed, assign this. The other cases call ParseEvents inline and
                // index the result directly.
                List<EventEntities> lstEventEntity = null;
                lstByteArray.Add(bytEvent);


                // Each case builds strEventMessage and may change shared state. A byte 0 value
                // that parsed but has no case here skips the switch entirely. It still reaches the
                // refresh calls and the timestamp step below, and an empty message stays empty.
                switch(enumEvent)
                {
                    #region New Node Joined. == LIVE_EVENTS_CLUBBED_EVENT_COMMAND ==

                    // Handles the combined live event. The message starts with a fixed heading,
                    // and every parsed field is appended as name, colon, value and delimiter. Byte
                    // 1 of the raw event then decides whether a reboot, power fail recovery or max
                    // gateway mode line is added after the fields.
                    case LiveEventsManager.LiveEvents.LIVE_EVENTS_CLUBBED_EVENT_COMMAND:
                        #region LIVE EVENTS FOR CLUBBED DATA ALL EVERNTS

                        // The heading ends with a space, so the first field name follows it
                        // directly on the same line.
                        strEventMessage = "Live Event ";
                        // The parse result may be null, and any entity may have null Fields. Both
                        // are skipped, so the heading alone can still be returned. Fields are
                        // appended in the enumeration order of each entity's dictionary, one
                        // entity after another, so the text order follows the parser's output.
                        lstEventEntity = objEventManager.ParseEvents(lstByteArray , false);
                        if(lstEventEntity != null)
                        {
                            // Entities are processed in list order. Nothing separates one entity's
                            // fields from the next except the delimiter that ends each field.
                            for(int i = 0 ; i < lstEventEntity.Count ; i++)
                            {
                                if(lstEventEntity[i].Fields != null)
                                {
                                    foreach(string field in lstEventEntity[i].Fields.Keys)
                                    {
                                        // Each field adds name, colon, value and the delimiter.
                                        // For example, fields A=1 and B=2 give the heading, then
                                        // "A: 1", the delimiter, "B: 2" and the delimiter.
                                        strEventMessage += field + ": " + lstEventEntity[i].Fields[field] + ToolGlobals.strDelimiter;
                                    }
                                }
                            }
                        }


                        // Byte 1 is read without a length check. A one-byte event throws here, the
                        // outer catch swallows the exception, and the field text built so far is
                        // returned without a timestamp. Values other than the three tested leave
                        // only the field text.
                        if(bytEvent[1] == 0x03)
                        {
                            // Show the user Gateway / Mesh got Rebooted Message.
                            try
                            {
                                // A reset during a mesh update or command update that is not a
                                // firmware update is treated as part of that update. The flags are
                                // cleared and no reboot text is added.
                                if(WirelessPlugin.WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress == false
                                    && (WirelessPlugin.WirelessPlugin.objScanForm.bIsMeshUpdateInProgress == true || WirelessPlugin.WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress == true))
                                {
                                    //Update In Progress or Cancellation Is In Progress ->
                                    //So Ignore Mesh Reset Status Events. so that we will not show - Mesh / Gateway got reset.
                                    WirelessPlugin.WirelessPlugin.objScanForm.bIsMeshUpdateInProgress = false;
                                    // All three update flags are cleared together, the firmware
                                    // version list is enabled again, and the over-the-mesh control
                                    // is refreshed. Clearing bShowGatewayRebootMessage here means
                                    // a later reset event does not show the reboot line either,
                                    // until other code sets the flag again.
                                    WirelessPlugin.WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress = false;
                                    WirelessPlugin.WirelessPlugin.objScanForm.bIsMUSessionValid = false;
                                    WirelessPlugin.WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.cmbBoxFirmwareVersion.IsEnabled = true;
                                    // The refresh passes false for the firmware failure argument,
                                    // so the control is not redrawn in its
                                    // reboot-after-firmware-failure state.
                                    WirelessPlugin.WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.RefreshOverTheMeshUpdateUserControlUI(bIsGatewayRebootAfterFirmwareUpdateFailure: false);
                                    WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.bShowGatewayRebootMessage = false;
                                    // Application.DoEvents processes pending window messages, so
                                    // the enabled list and the refreshed control paint before this
                                    // method goes on. Other queued UI work can also run inside
                                    // this call, and that work may read or change the same flags.
                                    Application.DoEvents();
                                }
                                else if(!String.IsNullOrEmpty(gtwSerialNo)
                                    && WirelessPlugin.WirelessPlugin.objScanForm.OvertheMeshWinhost != null
                                    && WirelessPlugin.WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl != null
                                    && WirelessPlugin.WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange != null
                                    && WirelessPlugin.WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.Count > 0)
                                {
                                    //Tell the over the mesh update control that the Gateway or Mesh got rebooted.
                                    if(WirelessPlugin.WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.Any(mesh => mesh.GatewaySerialNo == gtwSerialNo && mesh.Status == MeshOverallStatus.Reset))
                                    {
                                        // Only a mesh in range with this gateway serial and a
                                        // Reset status triggers a refresh as a reboot after a
                                        // failed firmware update. This branch is an else-if, so
                                        // entering it skips the reboot-text branch even when no
                                        // mesh matches. In that case no reboot line is added and
                                        // bShowGatewayRebootMessage stays as it was.
                                        WirelessPlugin.WirelessPlugin.objScanForm.OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.RefreshOverTheMeshUpdateUserControlUI(bIsGatewayRebootAfterFirmwareUpdateFailure: true);
                                        WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.bShowGatewayRebootMessage = false;
                                        // Clearing the flag here keeps the last branch from adding
                                        // the reboot line on a later reset event. DoEvents lets
                                        // the refreshed control paint before the message is
                                        // returned.
                                        Application.DoEvents();
                                    }
                                }
                                else if(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.bShowGatewayRebootMessage)
                                {
                                    // The reboot text is shown once. The flag is cleared so that
                                    // later reset events do not repeat it.
                                    if(DiagnosticsGlobal.enumFeatureUnderExecution == FeatureUnderExecution.LIVE_EVENTS
                                        || DiagnosticsGlobal.enumFeatureUnderExecution == FeatureUnderExecution.NONE)
                                    {
                                        WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.bShowGatewayRebootMessage = false;
                                        // The reboot line is added after the field text, so it is
                                        // the last line of the combined message. When the flag is
                                        // already false, nothing is added and the message stays a
                                        // plain field list.
                                        strEventMessage = strEventMessage + ControlStrings.GATEWAY_REBOOTED + ToolGlobals.strDelimiter;
                                    }
                                }
                            }
                            catch
                            {

                            }
                        }
                        else if(bytEvent[1] == 0x05)
                        {
                            // Byte 1 equal to 0x05 appends a fixed, non-localized line after the
                            // field text. Unlike the reboot branch, it changes no flags and reads
                            // no other byte.
                            strEventMessage = strEventMessage + "Power Fail Recovery Mode " + ToolGlobals.strDelimiter;
                        }
                        else if(bytEvent[1] == 0x06)
                        {
                            // Byte 2 gives the max gateway trouble state: 0 is inactive, 1 is
                            // active, and any other value shows only the mode name.
                            if(bytEvent[2] == 0x00)
                            {
                                // Byte 2 is read only in this branch. A combined event with byte 1
                                // equal to 0x06 but only two bytes throws here, and the outer
                                // catch returns the field text without a timestamp.
                                strEventMessage = strEventMessage + "Max Gateway Mode: Trouble mode Inactive " + ToolGlobals.strDelimiter;
                            }
                            else if(bytEvent[2] == 0x01)
                            {
                                strEventMessage = strEventMessage + "Max Gateway Mode : Trouble mode active " + ToolGlobals.strDelimiter;
                            }
                            else
                            {
                                // Any other byte 2 value adds only the mode name, with no active
                                // or inactive state.
                                strEventMessage = strEventMessage + "Max Gateway Mode " + ToolGlobals.strDelimiter;
                            }
                        }
                        #endregion
                        break;
                    #endregion

                    #region WatchDog Reset

                    // Handles a watchdog reset. The heading ends with a literal newline rather
                    // than the delimiter. The finally block trims only trailing line breaks and
                    // commas, so this inner newline stays in the returned text.
                    case LiveEventsManager.LiveEvents.WatchdogReset:
                        strEventMessage = "Watchdog Reset:" + "\n";
                        lstEventEntity = objEventManager.ParseEvents(lstByteArray , false);
                        if(lstEventEntity != null)
                        {
                            for(int i = 0 ; i < lstEventEntity.Count ; i++)
                            {
                                if(lstEventEntity[i].Fields != null)
                                {
                                    foreach(string field in lstEventEntity[i].Fields.Keys)
                                    {
                                        // Fields use the same name, colon, value and delimiter
                                        // layout as the combined event. A null parse result or
                                        // null Fields leaves just the heading and its newline.
                                        strEventMessage += field + ": " + lstEventEntity[i].Fields[field] + ToolGlobals.strDelimiter;
                                    }
                                }
                            }
                        }
                        break;
                    #endregion

                    #region Slot Reallocation Status

                    // Handles a slot reallocation status report, shown as mesh restructuring
                    // status. After the values are appended, the text is searched for a fixed
                    // phrase that moves the mesh creation screen into its optimization state.
                    case LiveEventsManager.LiveEvents.SlotReallocationStatus:
                        strEventMessage = strEventMessage = "Mesh Restructuring Status: ";
                        lstEventEntity = objEventManager.ParseEvents(lstByteArray , false);
                        if(lstEventEntity != null)
                        {
                            for(int i = 0 ; i < lstEventEntity.Count ; i++)
                            {
                                if(lstEventEntity[i].Fields != null)
                                {
                                    foreach(string field in lstEventEntity[i].Fields.Keys)
                                    {
                                        // Unlike the other flattening cases, only the values are
                                        // appended here, without field names. The later search for
                                        // "Process Initiated" therefore sees only the fixed
                                        // heading and the values. For example, a single value
                                        // "Process Initiated" gives the heading, that value and
                                        // the delimiter, and the search matches.
                                        strEventMessage += lstEventEntity[i].Fields[field] + ToolGlobals.strDelimiter;
                                    }
                                }
                            }
                        }

                        try
                        {
                            // The optimization state is changed only when the parsed status text
                            // contains "Process Initiated" and the mesh creation screen exists.
                            if(strEventMessage.Contains("Process Initiated"))
                            {
                                if(WirelessPlugin.WirelessPlugin.objCreateMeshNetwork != null)
                                {
                                    // Previous is set to NORMAL and current to MESH_OPTIMIZATION
                                    // before ChangeStatus_MOStarted is called, so any read of
                                    // these globals during that call sees the new state. An
                                    // exception from the screen is swallowed by the empty catch,
                                    // and the status text is still returned.
                                    ToolGlobals.enumGatewayStateDuringMeshFormation_Previous = ToolGlobals.GatewayState.NORMAL;
                                    ToolGlobals.enumGatewayStateDuringMeshFormation_Current = ToolGlobals.GatewayState.MESH_OPTIMIZATION;
                                    WirelessPlugin.WirelessPlugin.objCreateMeshNetwork.ChangeStatus_MOStarted();
                                }
                            }
                        }
                        catch { }
                        break;
                    #endregion

                    #region Rescue Mode

                    // Handles a rescue mode report. The parsed fields are flattened as name,
                    // colon, value and delimiter under a fixed heading. No raw bytes are read and
                    // no shared state changes, so this case only produces text.
                    case LiveEventsManager.LiveEvents.RescueMode:
                        strEventMessage = "Rescue Mode: ";
                        lstEventEntity = objEventManager.ParseEvents(lstByteArray , false);
                        if(lstEventEntity != null)
                        {
                            for(int i = 0 ; i < lstEventEntity.Count ; i++)
                            {
                                if(lstEventEntity[i].Fields != null)
                                {
                                    foreach(string field in lstEventEntity[i].Fields.Keys)
                                    {
                                        strEventMessage += field + ": " + lstEventEntity[i].Fields[field] + ToolGlobals.strDelimiter;
                                    }
                                }
                            }
                        }
                        break;
                    #endregion

                    #region Interference Mode

                    // Handles an interference mode report with the same flattening as rescue mode,
                    // under its own heading. It reads no raw bytes and changes no shared state.
                    case LiveEventsManager.LiveEvents.InterferenceMode:
                        strEventMessage = "Interference Mode: ";
                        lstEventEntity = objEventManager.ParseEvents(lstByteArray , false);
                        if(lstEventEntity != null)
                        {
                            for(int i = 0 ; i < lstEventEntity.Count ; i++)
                            {
                                if(lstEventEntity[i].Fields != null)
                                {
                                    foreach(string field in lstEventEntity[i].Fields.Keys)
                                    {
                                        strEventMessage += field + ": " + lstEventEntity[i].Fields[field] + ToolGlobals.strDelimiter;
                                    }
                                }
                            }
                        }
                        break;
                    #endregion

                    #region Device Found

                    // Handles a device that joins the mesh. The event rows are copied into a table
                    // with the topology schema, and the chosen copy is added to the topology. A
                    // new entity is then drawn and decorated, battery values from the event are
                    // stored, and the tooltip is rebuilt on the UI thread. Finally the entity is
                    // placed without overlap, and its links and decorators are refreshed before
                    // the join message is built.
                    case LiveEventsManager.LiveEvents.DeviceFound:
                        try
                        {
                            // The Exception object here only carries the log entry at Info level.
                            // It is never thrown, so logging does not interrupt the handling.
                            WirelessPlugin.WirelessPlugin.Log("Dignostics_business.cs" , "GetEventMessage" , new Exception("Device Found Event") , enmExceptionType.Info , "DeviceFound Received");

                            // Device Found needs the event rows. With no rows, only the canvas
                            // resize runs before the message is built.
                            if(lstDataRow != null && lstDataRow.Count > 0)
                            {
                                // Minus one means no usable row has been found yet. The loop below
                                // stores the first usable position, and the check after it returns
                                // early if there is none.
                                int nIndexToUse = -1;
                                // The first row that is not null and has a non-empty item array is
                                // used. All later steps read this index in the copied list.
                                for(int indexDataRowsInList = 0 ; indexDataRowsInList < lstDataRow.Count ; indexDataRowsInList++)
                                {
                                    try
                                    {
                                        // ElementAt on a list reads the row at that index
                                        // directly, so each test reads the same row. An exception
                                        // while reading one row is swallowed by the inner catch,
                                        // and the search moves on to the next index instead of
                                        // ending the event.
                                        if(lstDataRow.ElementAt(indexDataRowsInList) == null || lstDataRow.ElementAt(indexDataRowsInList).ItemArray == null || lstDataRow.ElementAt(indexDataRowsInList).ItemArray.Length == 0)
                                            continue;

                                        // No Exception. So Index Found
                                        nIndexToUse = indexDataRowsInList;

                                        // The search stops at the first usable row. Later rows in
                                        // the list are still copied below but are not used for
                                        // this device.
                                        break;
                                    }
                                    catch { }
                                }


                                // If no usable row exists, the still-empty message is returned,
                                // and the refresh and timestamp steps are skipped.
                                if(nIndexToUse < 0) // No Index Found
                                {
                                    return strEventMessage;
                                }


                                //Just create a new Datatable based on the Schema of dtNetworkTopology and copy the Device Found DataRows into it.
                                DataTable dtBackup_DuplicateNetworTopology = dtNetworkTopology.Clone();
                                // The copy table has the topology table's columns, so each event
                                // row must fit that layout. Assigning an ItemArray with more
                                // values than the table has columns throws, and the Device Found
                                // catch then ends the event with no message.
                                dtBackup_DuplicateNetworTopology.Rows.Clear();

                                // Rows are copied in order, so position i in lstdrBackup is the
                                // copy of position i in lstDataRow. This is what lets nIndexToUse,
                                // found in the event list, index the copies for every later read
                                // and write.
                                List<DataRow> lstdrBackup = new List<DataRow>(); //This List holds the rows copied into the above backup table...
                                foreach(DataRow datarow in lstDataRow)
                                {
                                    //Add to backup datatable
                                    DataRow drBackupRow = dtBackup_DuplicateNetworTopology.Rows.Add();

                                    //Copy the row into the backup table and note down the copied row in the list.
                                    drBackupRow.ItemArray = datarow.ItemArray;

                                    lstdrBackup.Add(drBackupRow);
                                }

                                //For an AV Base, update the radio battery values from the event data.
                                if(Int32.Parse(lstdrBackup[nIndexToUse][3].ToString()) == (Int32)NodeType.AV_BASE)
                                {
                                    // For AV bases, event bytes 26 to 28 replace columns 38 to 40
                                    // of the copied row.
                                    lstdrBackup[nIndexToUse][38] = bytEvent[26];
                                    lstdrBackup[nIndexToUse][39] = bytEvent[27];
                                    lstdrBackup[nIndexToUse][40] = bytEvent[28];
                                }


                                // Logic to force the right SLC Values.
                                // Sometime the nwk.db gives wrong SLC address. we are skiping those nodes
                                try
                                {
                                    // Rows with column 0 above 50 or SLC above 160 are dropped
                                    // without any message. A parse failure is ignored, and
                                    // processing continues.
                                    if(Int32.Parse(lstdrBackup[nIndexToUse][0].ToString()) > 50 || Int32.Parse(lstdrBackup[nIndexToUse][2].ToString()) > 160)
                                    {
                                        // This early return also skips the orphan removal, the
                                        // topology row addition, entity creation and the refresh
                                        // calls after the switch, so the topology stays as it was
                                        // before the event. For example, a copied row with column
                                        // 0 equal to 51 ends here with an empty message.
                                        return string.Empty;
                                    }

                                }
                                catch
                                {

                                }

                                // Starts null. If DeleteOrphanDeviceDatarowAndEntity sets nothing
                                // through the ref parameter, the placement step below starts from
                                // the entity's current position instead of saved orphan
                                // coordinates. That method is given the original event rows, not
                                // the copies, along with the chosen index.
                                string newCoordinates = null;
                                // The orphan entry for this device is removed first. This may
                                // return the coordinates it had, which are reused below to place
                                // the new entity.
                                DeleteOrphanDeviceDatarowAndEntity(lstDataRow , nIndexToUse , ref newCoordinates);

                                // The row is added before the SLC overwrite, and the message at
                                // the end reads the SLC from the last row of the topology table,
                                // so this order matters.
                                AddRowToDataTable(lstdrBackup , nIndexToUse);

                                OverwriteSLCIfSerialNumberMatches(lstdrBackup , nIndexToUse);

                                // Column 1 of the copy holds the serial text. It is recorded here,
                                // before the entity is created, so it is kept even if a later step
                                // in this case throws.
                                lstNewFoundDevices.Add(lstdrBackup[nIndexToUse][1].ToString());

                                bool IsThreadCross = false;
                                // The copied row is passed with the current topology entity as the
                                // parent. IsThreadCross comes back through the ref parameter and
                                // decides below whether the entity still has to be added to its
                                // parent.
                                Entity _entity = CreateEntityForDeviceFoundAndAddToParent(lstdrBackup[nIndexToUse] , entCurrentNetworkTopology , true , ref IsThreadCross);
                                // This log is written after the SLC overwrite step, so it records
                                // column 2 as it stands then, together with the serial.
                                WirelessPlugin.WirelessPlugin.Log("Dignostics_business.cs" , "GetEventMessage" , new Exception("Device Found Event") , enmExceptionType.Info , "DeviceFound - SLC:" + lstdrBackup[nIndexToUse][2].ToString() + ", SerialNo:" + lstdrBackup[nIndexToUse][1].ToString());
                                // When the factory method reports a thread crossing, it has
                                // already added the entity. Otherwise the entity is added to its
                                // parent through the scan form.
                                if(!IsThreadCross)
                                {
                                    try
                                    {
                                        // The scan form adds the entity to the topology
                                        // collection. A failure is swallowed, and the later steps
                                        // still decorate, place and link the entity whether or not
                                        // it was added.
                                        WirelessPlugin.WirelessPlugin.objScanForm.AddToParent_ToAvoidCrossThreading(_entity , entCurrentNetworkTopology);
                                    }
                                    catch { }
                                }

                                // The matching orphan is only noted inside the loop and removed
                                // after it, because changing a collection while enumerating it
                                // makes the enumerator throw. Serial text is compared with string
                                // equality, so "00123" and "123" do not match here.
                                Entity entToRemove = null;
                                // The orphan list is searched by serial and the first match is
                                // removed, so a device that rejoins is no longer treated as lost.
                                foreach(KeyValuePair<Entity , string> dev in orphanedDevices)
                                {
                                    if(dev.Key.GetPropertyValue("SerialNumber") == lstdrBackup[nIndexToUse][1].ToString())
                                    {
                                        entToRemove = dev.Key;
                                        break;
                                    }
                                }
                                if(entToRemove != null)
                                {
                                    // The same entity object is removed from the orphan collection
                                    // and, when the removed-entity list exists, from that list
                                    // too. The list is null until a Device Lost event first
                                    // creates it.
                                    orphanedDevices.Remove(entToRemove);
                                    if(lstRemovedEntities != null)
                                        lstRemovedEntities.Remove(entToRemove);
                                }


                                // Column 3 must hold a boxed byte. Any other type throws here, and
                                // the Device Found catch ends the event with no message.
                                GetImagePathForCirclesAndSquaresAndSetEntityAndDecorateCircleAndSquare((byte)lstdrBackup[nIndexToUse][3] , false , _entity);


                                #region Update slc and serial no and battery status in list

                                try
                                {
                                    // For example, with backup entries "5,37" and "12,20", SLC "5"
                                    // and byte 25 equal to 40, the first entry is removed and
                                    // "5,40" is appended, giving "12,20" then "5,40". The loop
                                    // breaks right after RemoveAt, so it never steps over the
                                    // element that shifted into position i.
                                    for(int i = 0 ; i < lstBatteryBackup.Count ; i++)
                                    {
                                        // Each backup entry has the form "SLC,battery". At most
                                        // one entry per SLC is replaced, and the new one goes at
                                        // the end of the list.
                                        string[] arr = lstBatteryBackup.ElementAt(i).Split(',');
                                        if(arr == null || arr.Length == 0)
                                            continue;

                                        if(arr[0].Equals(lstdrBackup[nIndexToUse][2].ToString()))
                                        {
                                            lstBatteryBackup.RemoveAt(i);
                                            break;
                                        }
                                    }

                                    // The entry is appended even when no old entry matched, so the
                                    // first join for an SLC adds a new entry. Any exception in
                                    // this block is swallowed. If it comes from reading byte 25,
                                    // the old entry for this SLC has already been removed and no
                                    // new one is added.
                                    lstBatteryBackup.Add(lstdrBackup[nIndexToUse][2].ToString() + "," + bytEvent[25].ToString());

                                    // Byte 25 of the event is the battery value stored per serial,
                                    // in column 28 and in the merged battery property.
                                    batteryStatusDetails[lstdrBackup[nIndexToUse][1].ToString()] = bytEvent[25].ToString();
                                }
                                catch { }
                                #endregion



                                // Update the radio Battery Value in dtNetworkTopology.
                                try
                                {
                                    // The first topology row whose column 1 equals the entity's
                                    // serial gets byte 25 in column 28, stored as a byte. The
                                    // lookup uses the entity's SerialNumber property, so it finds
                                    // the row only when that property matches the table text
                                    // exactly. If no row matches, nothing is written.
                                    for(int i = 0 ; i < dtNetworkTopology.Rows.Count ; i++)
                                    {
                                        if(dtNetworkTopology.Rows[i][1].ToString().Equals(_entity.GetPropertyValue("SerialNumber")))
                                        {
                                            dtNetworkTopology.Rows[i][28] = bytEvent[25];
                                            break;
                                        }
                                    }
                                }
                                catch
                                {

                                }



                                DecorateEntity_BasedOnScreenName(_entity , -1);

                                #region Tooltip update

                                // The tooltip is built in an action that runs on the docking
                                // control's UI thread, or directly when already on that thread.
                                Action objUIUpdateAction = new Action(() =>
                                {
                                    // The action captures _entity, lstdrBackup and nIndexToUse, so
                                    // it reads the same copied row whether it runs directly or
                                    // through Invoke.
                                    try
                                    {
                                        // This reads column 28 of the copied row when the action
                                        // runs. For non-gateway types, that column is set to byte
                                        // 25 only after this read. Unless an earlier step changed
                                        // it, the battery status reflects the value the event row
                                        // carried, not byte 25.
                                        BatteryStatus enumBatteryStatus = GetBatteryStatus(_entity , lstdrBackup[nIndexToUse][28].ToString());

                                        // Column 3 is unboxed as a byte and cast to the node type.
                                        // The four gateway-like types get a text tooltip with only
                                        // the serial, the SLC and the type. Every other type,
                                        // including values with no named member, takes the default
                                        // branch with battery flags.
                                        switch((NodeType)(byte)lstdrBackup[nIndexToUse][3])
                                        {
                                            case NodeType.GATEWAY:
                                            case NodeType.MASTERBOARD:
                                            case NodeType.UAO_ISM_GATEWAY:
                                            case NodeType.UAO_GATEWAY:

                                                // Gateway-type tooltips carry only the serial, the
                                                // SLC and the node type. The other text slots are
                                                // empty and the remaining slot is null.
                                                DeviceTextToolTip new_legacy_DeviceToolTip = new DeviceTextToolTip(new DeviceTextTooltipData(string.Empty , string.Empty , lstdrBackup[nIndexToUse][1].ToString() , lstdrBackup[nIndexToUse][2].ToString() , string.Empty , (NodeType)(byte)lstdrBackup[nIndexToUse][3] , string.Empty , string.Empty , null , string.Empty)  , true);
                                                WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , new Exception("GetEventMessage - DeviceFound Event - DeviceTextToolTip") , enmExceptionType.Info , "SLC: " + lstdrBackup[nIndexToUse][2].ToString() + ", Serial: " + lstdrBackup[nIndexToUse][1].ToString() + ", Battery Status: " + enumBatteryStatus.ToString() + ", Battery slot status: NOT AVAILABLE");
                                                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetToolTip(_entity , new_legacy_DeviceToolTip);
                                                WirelessPlugin.WirelessPlugin.DoMouseRefresh();

                                                break;

                                            default:

                                                // The eight-digit string defaults to all zeros, so
                                                // the flag indexes below stay valid if the
                                                // conversion fails.
                                                string strForLogging = "00000000";
                                                try
                                                {
                                                    // Byte 25 is stored in column 28 of the copy and
                                                    // converted to a binary string for the four flags.
                                                    // If this fails, the string is reset to eight zeros,
                                                    // which makes all four flags false.
                                                    int nBatterySlotStatus = int.Parse(bytEvent[25].ToString());
                                                    lstdrBackup[nIndexToUse][28] = bytEvent[25];
                                                    strForLogging = ConvertToEightBitsString(Convert.ToString(nBatterySlotStatus , 2));
                                                }
                                                catch(Exception exConversion)
                                                {
                                                    WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , exConversion , enmExceptionType.Info , "Exception while updating DeviceFound Tooltip. (byte convertion failed) Trace:" + exConversion.StackTrace);
                                                    strForLogging = "00000000";
                                                }

                                                // String index 0 is the highest bit of byte 25 and
                                                // index 3 is bit 4. For example, 0x25 = "00100101"
                                                // sets only the flag read from index 2.
                                                bool blnIfMDFlag = strForLogging[3].Equals('1') ? true : false;
                                                bool blnIfNdFlag = strForLogging[2].Equals('1') ? true : false;
                                                bool blnIScdFlag = strForLogging[1].Equals('1') ? true : false;
                                                bool blnIfAvFlag = strForLogging[0].Equals('1') ? true : false;
                                                string strSoftwareVersionLogging = "1.0";
                                                // The software version shown defaults to "1.0"
                                                // unless the retrieved gateway node has one.
                                                if(RetrievedGatewayNode != null && !string.IsNullOrWhiteSpace(RetrievedGatewayNode.strSoftwareVersion))
                                                    strSoftwareVersionLogging = RetrievedGatewayNode.strSoftwareVersion;

                                                WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , new Exception("GetEventMessage - DeviceFound Event - DeviceToolTip") , enmExceptionType.Info , "SLC: " + lstdrBackup[nIndexToUse][2].ToString() + ", Serial: " + lstdrBackup[nIndexToUse][1].ToString() + ", Battery Status: " + enumBatteryStatus.ToString() + ", Battery slot status: " + strForLogging + ", SW Version: " + strSoftwareVersionLogging);

                                                DeviceToolTip new_withoutnewavbase_otherthanavbase_DeviceToolTip;
                                                // Only AV bases look up their topology row and pass
                                                // the AV battery and config fields. These are
                                                // instance fields, so if no row matches they keep
                                                // whatever values an earlier call left in them.
                                                if((NodeType)(byte)lstdrBackup[nIndexToUse][3] == NodeType.AV_BASE)
                                                {
                                                    // The topology row for this AV base is located so
                                                    // that its AV battery and config values are loaded
                                                    // before the tooltip reads them.
                                                    foreach(DataRow datarow in dtNetworkTopology.Rows)
                                                    {
                                                        if(datarow.ItemArray[1] == lstdrBackup[nIndexToUse].ItemArray[1])
                                                        {
                                                            int Index = dtNetworkTopology.Rows.IndexOf(datarow);
                                                            GetAVBaseSpecificInfoFromNetworkTopologyResponse(Index);
                                                            break;
                                                        }
                                                    }
                                                    new_withoutnewavbase_otherthanavbase_DeviceToolTip = new DeviceToolTip(
                                                        string.Empty
                                                        , lstdrBackup[nIndexToUse][1].ToString()
                                                        , lstdrBackup[nIndexToUse][2].ToString()
                                                        , enumBatteryStatus
                                                        , (NodeType)(byte)lstdrBackup[nIndexToUse][3]
                                                        , blnIfMDFlag
                                                        , blnIfNdFlag
                                                        , blnIScdFlag
                                                        , blnIfAvFlag
                                                        , strSoftwareVersionLogging
                                                        , AVBaseBatteryVal
                                                        , AVBaseCnfg1
                                                        , AVBaseCnfg2
                                                        , (string)null);
                                                }
                                                else
                                                {
                                                    // Other types pass typed nulls for the three AV
                                                    // slots and the last argument. The casts fix the
                                                    // parameter types, so the same constructor is used
                                                    // as in the AV base branch.
                                                    new_withoutnewavbase_otherthanavbase_DeviceToolTip = new DeviceToolTip(
                                                       string.Empty
                                                       , lstdrBackup[nIndexToUse][1].ToString()
                                                       , lstdrBackup[nIndexToUse][2].ToString()
                                                       , enumBatteryStatus
                                                       , (NodeType)(byte)lstdrBackup[nIndexToUse][3]
                                                       , blnIfMDFlag
                                                       , blnIfNdFlag
                                                       , blnIScdFlag
                                                       , blnIfAvFlag
                                                       , strSoftwareVersionLogging
                                                       , (WirelessInterfaces.AVBaseAttributes.AVBaseBatteryInfo)null
                                                       , (WirelessInterfaces.AVBaseAttributes.AVBaseConfig1)null
                                                       , (WirelessInterfaces.AVBaseAttributes.AVBaseConfig2)null
                                                       , (string)null);
                                                }

                                                // Both branches assign the same variable, so one
                                                // SetToolTip call covers every non-gateway type.
                                                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetToolTip(_entity , new_withoutnewavbase_otherthanavbase_DeviceToolTip);
                                                WirelessPlugin.WirelessPlugin.DoMouseRefresh();

                                                break;
                                        }


                                        // The battery byte is merged into the entity properties
                                        // only after the tooltip is set. An exception in the
                                        // switch skips this step.
                                        MergeBatteryProperty(_entity , bytEvent[25].ToString()); // For 'Supervisory' Functionality...
                                    }
                                    catch(Exception eon)
                                    {
                                        // Failures inside the action are logged here instead of
                                        // passing back through Invoke, so the rest of the Device
                                        // Found handling goes on.
                                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , eon , enmExceptionType.Info , "Exception while updating DeviceFound Tooltip. Trace:" + eon.StackTrace);
                                    }

                                });
                                // Control.Invoke runs the action on the control's thread and waits
                                // for it to finish. The tooltip and the battery merge are
                                // therefore complete before auto positioning starts, on either
                                // path.
                                if(m_objDockingMgr.OuterControl.InvokeRequired)
                                    m_objDockingMgr.OuterControl.Invoke(objUIUpdateAction);
                                else
                                    objUIUpdateAction();

                                #endregion

                                #region Auto Positioning - avoid overlapping entities

                                // Saved orphan coordinates are used as the starting point for
                                // placement. If parsing or placement fails, the raw saved
                                // coordinates are applied unchanged.
                                if(newCoordinates != null)
                                {
                                    // The catch sets this flag when parsing or placement fails, so
                                    // that the raw saved string is applied instead.
                                    bool blnIfCoordinatesAreNull = false;
                                    try
                                    {
                                        string[] arrOldCoordinates = newCoordinates.Split(',');
                                        // The saved string is expected as "x,y". For example,
                                        // "120.5,80" gives x 120.5 and y 80, parsed with the
                                        // current culture, and the helper returns a free position
                                        // for this mesh. A string with no comma throws on the
                                        // second index and takes the fallback.
                                        string strNonOverlappingCoordinates = PlacementHelper.GetNonOverlappingPosition(_entity , RetrievedMeshID , Double.Parse(arrOldCoordinates[0]) , Double.Parse(arrOldCoordinates[1]));
                                        WirelessPlugin.WirelessPlugin.objScanForm.SetProperty_ToAvoidCrossThreading(_entity , "Coordinates" , strNonOverlappingCoordinates);
                                        // The coordinate list is keyed by serial and is given the
                                        // same string that was set on the entity, so the two stay
                                        // in step.
                                        UpdateCoordinatesList(_entity.GetPropertyValue("SerialNumber") , strNonOverlappingCoordinates);
                                    }
                                    catch
                                    {
                                        blnIfCoordinatesAreNull = true;
                                    }

                                    if(blnIfCoordinatesAreNull == true)
                                    {
                                        // The fallback sets the unparsed string on the entity and
                                        // records it in the coordinate list, so the value is kept
                                        // as it arrived.
                                        WirelessPlugin.WirelessPlugin.objScanForm.SetProperty_ToAvoidCrossThreading(_entity , "Coordinates" , newCoordinates);
                                        UpdateCoordinatesList(_entity.GetPropertyValue("SerialNumber") , newCoordinates);
                                    }
                                }
                                else
                                {
                                    // With no saved coordinates, the entity's current position is
                                    // the starting point for a non-overlapping placement.
                                    string strNonOverlappingCoordinates = PlacementHelper.GetNonOverlappingPosition(_entity , RetrievedMeshID , Double.Parse(GetXCoordinateByEntity(_entity)) , Double.Parse(GetYCoordinateByEntity(_entity)));
                                    // This branch does not record the position in the coordinate
                                    // list. A parse or placement failure here is not caught
                                    // locally. It goes to the Device Found catch, which skips link
                                    // drawing, the property refresh, the decorators, the canvas
                                    // resize and the join message.
                                    WirelessPlugin.WirelessPlugin.objScanForm.SetProperty_ToAvoidCrossThreading(_entity , "Coordinates" , strNonOverlappingCoordinates);
                                }
                                #endregion

                                // Links are drawn only after the entity has its final coordinates.
                                DrawConnectionLines(_entity , lstdrBackup[nIndexToUse]);

                                try
                                {
                                    // Column 0 of the copied row is the key passed to the refresh,
                                    // the same column checked against 50 above. A failure is
                                    // swallowed, so the decorators are still restored.
                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(lstdrBackup[nIndexToUse][0].ToString());
                                }
                                catch { }


                                try
                                {
                                    // Bottom decorators are always shown again. Central and image
                                    // decorators depend on the current screen and are hidden only
                                    // on the create mesh screen.
                                    WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Bottom(true); // Show Everything after update...

                                    // Decorators are hidden while creating the mesh, as large networks take too long to update.
                                    if(WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK)
                                    {
                                        // Passing false twice hides the central decorators. The
                                        // image decorators follow the same choice in both
                                        // branches.
                                        WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Central(false , false);
                                        WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Image(false);
                                    }
                                    else
                                    {
                                        WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Central(true , true);
                                        WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Image(true);
                                    }

                                }
                                catch { }
                            }
                            try
                            {
                                // The canvas is resized to the rightmost and bottommost entity, so
                                // a newly placed device is reachable.
                                WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.Size = WirelessPlugin.WirelessPlugin.GetRightmostBottommostEntitysCoordinates();
                            }
                            catch { }

                            // The join message is built even when no event rows were given. It
                            // reads the last row of the topology table, so an empty table throws
                            // there. The catch then leaves the message empty, and only the refresh
                            // steps after the switch run.
                            string strNodeTypeWithoutColonAndSpace = string.Empty;
                            // Byte 8 holds the node type. The listed mesh types get the "M:"
                            // prefix and all other types get "D:". Events shorter than nine bytes
                            // get no prefix.
                            if(lstByteArray[0].Length >= 9)
                            {
                                // Byte 8 is parsed as a number and cast to the node type. A value
                                // with no named member still casts and takes the default branch,
                                // so it gets "D:". For example, a byte equal to the value of
                                // GATEWAY gives "M:".
                                NodeType enumNodeType = (NodeType)int.Parse(lstByteArray[0][8].ToString());
                                switch(enumNodeType)
                                {
                                    case NodeType.GATEWAY:
                                    case NodeType.MASTERBOARD:

                                    case NodeType.UAO_GATEWAY:
                                    case NodeType.UAO_ISM_GATEWAY:

                                    case NodeType.DETECTOR:

                                    case NodeType.WIRELESS_ROUTER:
                                    case NodeType.SENSOR:

                                    case NodeType.ACCESSPOINT:
                                    case NodeType.AV_BASE:

                                        strNodeTypeWithoutColonAndSpace = "M:";
                                        break;

                                    default:

                                        strNodeTypeWithoutColonAndSpace = "D:";
                                        break;
                                }
                            }


                            // The SLC shown is read from the last row of the topology table, which
                            // relies on the new row having been added there.
                            strEventMessage = "Device " + m_objLiveEventsManager.GetField(objEventManager.ParseEvents(lstByteArray , false)[0] , 0) + ", SLC Address " + strNodeTypeWithoutColonAndSpace + dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][2].ToString() + " " + ControlStrings.DEVICE_JOINS;
                        }
                        catch(Exception)
                        { }
                        break;
                    #endregion

                    #region Device Lost

                    // Handles a device that leaves the mesh. If the drawn entity is found, it is
                    // moved to slot 200, unlinked from its parents and children, hidden from
                    // battery display and kept as an orphan, and its connection entities are
                    // removed. Its table rows are removed whether or not the entity was found, and
                    // then the lost message is built.
                    case LiveEventsManager.LiveEvents.DeviceLost:
                        try
                        {
                            // Stays empty when no drawn entity has the serial. The table deletion
                            // still runs, and the message shows only the two-character prefix from
                            // field 1.
                            string strSLC_Address_For_Missing_Con_Deletion = string.Empty;


                            WirelessPlugin.WirelessPlugin.Log("Dignostics_business.cs" , "GetEventMessage" , new Exception("Device Lost Event") , enmExceptionType.Info , "DeviceLost Received");

                            // Field 0 of the event is the lost device's serial, matched exactly
                            // against the drawn entities. The data table rows are matched with
                            // leading zeros removed.
                            string sSerialNumber = m_objLiveEventsManager.GetField(objEventManager.ParseEvents(lstByteArray , false)[0] , 0);

                            // Find returns the first entity whose SerialNumber equals field 0
                            // exactly, or null. With null, all entity cleanup is skipped and only
                            // the data table deletion and the message follow.
                            Entity aentity = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == sSerialNumber);

                            if(aentity != null)
                            {
                                strSLC_Address_For_Missing_Con_Deletion = aentity.GetPropertyValue("SLCAddress");
                                WirelessPlugin.WirelessPlugin.Log("Dignostics_business.cs" , "GetEventMessage" , new Exception("Device Lost Event") , enmExceptionType.Info , "DeviceLost: SLC:" + strSLC_Address_For_Missing_Con_Deletion + ", SerialNo:" + sSerialNumber);

                                // The lost device is moved to slot 200, and its UniqueID is 200
                                // plus its old slot. For example, old slot 7 gives UniqueID "207".
                                // A slot that is not a number throws here and skips all cleanup
                                // for this entity.
                                int slotNumber = int.Parse(aentity.GetPropertyValue("SlotNumber"));
                                int slotNumberGreater200 = 200 + slotNumber;
                                aentity.SetPropertyValue("SlotNumber" , "200");
                                aentity.SetPropertyValue("UniqueID" , slotNumberGreater200.ToString());

                                try
                                {
                                    // Parents are looked up by the serials in ParentAddress1 and
                                    // ParentAddress2 before any of the lost device's properties
                                    // are cleared, because the clearing step empties these same
                                    // properties.
                                    Entity parentEntity1 = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == aentity.GetPropertyValue("ParentAddress1"));
                                    Entity parentEntity2 = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == aentity.GetPropertyValue("ParentAddress2"));

                                    // The RSSI used to find the line to a parent comes from the
                                    // lost device's own ParentRSSI values. A stored value that is
                                    // not a number from 0 to 255 makes byte.Parse throw, which
                                    // jumps to the cleanup catch and skips the rest of the
                                    // unlinking.
                                    string rssi = aentity.GetPropertyValue("ParentRSSI1");
                                    // The back reference to the lost device is removed from each
                                    // parent's child slots. Only the first matching slot on each
                                    // parent is cleared.
                                    if(parentEntity1 != null)
                                    {
                                        if(parentEntity1.GetPropertyValue("ChildAddress1") == sSerialNumber)
                                        {
                                            // When the stored RSSI is empty, the healthy RSSI
                                            // value is used, so byte.Parse does not fail on an
                                            // empty string.
                                            RemoveConnectionLine(aentity , parentEntity1 , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            parentEntity1.SetPropertyValue("ChildAddress1" , string.Empty);
                                            parentEntity1.SetPropertyValue("ChildRSSI1" , string.Empty);
                                            parentEntity1.SetPropertyValue("ChildSlot1" , string.Empty);
                                        }
                                        else if(parentEntity1.GetPropertyValue("ChildAddress2") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(aentity , parentEntity1 , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            parentEntity1.SetPropertyValue("ChildAddress2" , string.Empty);
                                            parentEntity1.SetPropertyValue("ChildRSSI2" , string.Empty);
                                            parentEntity1.SetPropertyValue("ChildSlot2" , string.Empty);
                                        }
                                        else if(parentEntity1.GetPropertyValue("ChildAddress3") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(aentity , parentEntity1 , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            parentEntity1.SetPropertyValue("ChildAddress3" , string.Empty);
                                            parentEntity1.SetPropertyValue("ChildRSSI3" , string.Empty);
                                            parentEntity1.SetPropertyValue("ChildSlot3" , string.Empty);
                                        }
                                        else if(parentEntity1.GetPropertyValue("ChildAddress4") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(aentity , parentEntity1 , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            parentEntity1.SetPropertyValue("ChildAddress4" , string.Empty);
                                            parentEntity1.SetPropertyValue("ChildRSSI4" , string.Empty);
                                            parentEntity1.SetPropertyValue("ChildSlot4" , string.Empty);
                                        }
                                    }
                                    if(parentEntity2 != null)
                                    {
                                        // ParentRSSI2 replaces the first parent's value before the
                                        // second parent's slots are checked, so each parent line
                                        // is removed with its own stored RSSI.
                                        rssi = aentity.GetPropertyValue("ParentRSSI2");
                                        if(parentEntity2.GetPropertyValue("ChildAddress1") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(aentity , parentEntity2 , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            parentEntity2.SetPropertyValue("ChildAddress1" , string.Empty);
                                            parentEntity2.SetPropertyValue("ChildRSSI1" , string.Empty);
                                            parentEntity2.SetPropertyValue("ChildSlot1" , string.Empty);
                                        }
                                        else if(parentEntity2.GetPropertyValue("ChildAddress2") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(aentity , parentEntity2 , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            parentEntity2.SetPropertyValue("ChildAddress2" , string.Empty);
                                            parentEntity2.SetPropertyValue("ChildRSSI2" , string.Empty);
                                            parentEntity2.SetPropertyValue("ChildSlot2" , string.Empty);
                                        }
                                        else if(parentEntity2.GetPropertyValue("ChildAddress3") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(aentity , parentEntity2 , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            parentEntity2.SetPropertyValue("ChildAddress3" , string.Empty);
                                            parentEntity2.SetPropertyValue("ChildRSSI3" , string.Empty);
                                            parentEntity2.SetPropertyValue("ChildSlot3" , string.Empty);
                                        }
                                        else if(parentEntity2.GetPropertyValue("ChildAddress4") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(aentity , parentEntity2 , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            parentEntity2.SetPropertyValue("ChildAddress4" , string.Empty);
                                            parentEntity2.SetPropertyValue("ChildRSSI4" , string.Empty);
                                            parentEntity2.SetPropertyValue("ChildSlot4" , string.Empty);
                                        }
                                    }

                                    // There is one lookup per child slot. A slot holding a serial
                                    // that no drawn entity has gives null and is skipped.
                                    Entity childEntity1 = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == aentity.GetPropertyValue("ChildAddress1"));
                                    Entity childEntity2 = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == aentity.GetPropertyValue("ChildAddress2"));
                                    Entity childEntity3 = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == aentity.GetPropertyValue("ChildAddress3"));
                                    Entity childEntity4 = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == aentity.GetPropertyValue("ChildAddress4"));

                                    // For children, the lost device is the second argument to
                                    // RemoveConnectionLine, the reverse of the parent checks
                                    // above. In both sets of checks the child comes first and the
                                    // parent second.
                                    rssi = aentity.GetPropertyValue("ChildRSSI1");
                                    // The child's parent slot that points at the lost device is
                                    // cleared, so the child does not keep a dangling parent.
                                    if(childEntity1 != null)
                                    {
                                        // Only the first of the child's two parent slots that
                                        // points to the lost serial is cleared, the same way as on
                                        // the parent side.
                                        if(childEntity1.GetPropertyValue("ParentAddress1") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(childEntity1 , aentity , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);

                                            childEntity1.SetPropertyValue("ParentAddress1" , string.Empty);
                                            childEntity1.SetPropertyValue("ParentRSSI1" , string.Empty);
                                            childEntity1.SetPropertyValue("ParentSlot1" , string.Empty);
                                        }
                                        else if(childEntity1.GetPropertyValue("ParentAddress2") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(childEntity1 , aentity , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            childEntity1.SetPropertyValue("ParentAddress2" , string.Empty);
                                            childEntity1.SetPropertyValue("ParentRSSI2" , string.Empty);
                                            childEntity1.SetPropertyValue("ParentSlot2" , string.Empty);
                                        }
                                    }

                                    if(childEntity2 != null)
                                    {
                                        if(childEntity2.GetPropertyValue("ParentAddress1") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(childEntity2 , aentity , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            childEntity2.SetPropertyValue("ParentAddress1" , string.Empty);
                                            childEntity2.SetPropertyValue("ParentRSSI1" , string.Empty);
                                            childEntity2.SetPropertyValue("ParentSlot1" , string.Empty);
                                        }
                                        else if(childEntity2.GetPropertyValue("ParentAddress2") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(childEntity2 , aentity , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            childEntity2.SetPropertyValue("ParentAddress2" , string.Empty);
                                            childEntity2.SetPropertyValue("ParentRSSI2" , string.Empty);
                                            childEntity2.SetPropertyValue("ParentSlot2" , string.Empty);
                                        }
                                    }

                                    rssi = aentity.GetPropertyValue("ChildRSSI3");
                                    if(childEntity3 != null)
                                    {
                                        if(childEntity3.GetPropertyValue("ParentAddress1") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(childEntity3 , aentity , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            childEntity3.SetPropertyValue("ParentAddress1" , string.Empty);
                                            childEntity3.SetPropertyValue("ParentRSSI1" , string.Empty);
                                            childEntity3.SetPropertyValue("ParentSlot1" , string.Empty);
                                        }
                                        else if(childEntity3.GetPropertyValue("ParentAddress2") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(childEntity3 , aentity , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            childEntity3.SetPropertyValue("ParentAddress2" , string.Empty);
                                            childEntity3.SetPropertyValue("ParentRSSI2" , string.Empty);
                                            childEntity3.SetPropertyValue("ParentSlot2" , string.Empty);
                                        }
                                    }

                                    rssi = aentity.GetPropertyValue("ChildRSSI4");
                                    if(childEntity4 != null)
                                    {
                                        if(childEntity4.GetPropertyValue("ParentAddress1") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(childEntity4 , aentity , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            childEntity4.SetPropertyValue("ParentAddress1" , string.Empty);
                                            childEntity4.SetPropertyValue("ParentRSSI1" , string.Empty);
                                            childEntity4.SetPropertyValue("ParentSlot1" , string.Empty);
                                        }
                                        else if(childEntity4.GetPropertyValue("ParentAddress2") == sSerialNumber)
                                        {
                                            RemoveConnectionLine(childEntity4 , aentity , byte.Parse(rssi == string.Empty ? strHealthyRSSI : rssi) , false);
                                            childEntity4.SetPropertyValue("ParentAddress2" , string.Empty);
                                            childEntity4.SetPropertyValue("ParentRSSI2" , string.Empty);
                                            childEntity4.SetPropertyValue("ParentSlot2" , string.Empty);
                                        }
                                    }


                                    // The lost device's own links are cleared only after the
                                    // neighbours have been updated, because the lookups above read
                                    // these same properties.
                                    aentity.SetPropertyValue("ChildAddress1" , string.Empty);
                                    aentity.SetPropertyValue("ChildRSSI1" , string.Empty);
                                    aentity.SetPropertyValue("ChildSlot1" , string.Empty);
                                    aentity.SetPropertyValue("ChildAddress2" , string.Empty);
                                    aentity.SetPropertyValue("ChildRSSI2" , string.Empty);
                                    aentity.SetPropertyValue("ChildSlot2" , string.Empty);
                                    aentity.SetPropertyValue("ChildAddress3" , string.Empty);
                                    aentity.SetPropertyValue("ChildRSSI3" , string.Empty);
                                    aentity.SetPropertyValue("ChildSlot3" , string.Empty);
                                    aentity.SetPropertyValue("ChildAddress4" , string.Empty);
                                    aentity.SetPropertyValue("ChildRSSI4" , string.Empty);
                                    aentity.SetPropertyValue("ChildSlot4" , string.Empty);

                                    aentity.SetPropertyValue("ParentAddress1" , string.Empty);
                                    aentity.SetPropertyValue("ParentRSSI1" , string.Empty);
                                    aentity.SetPropertyValue("ParentSlot1" , string.Empty);
                                    aentity.SetPropertyValue("ParentAddress2" , string.Empty);
                                    aentity.SetPropertyValue("ParentRSSI2" , string.Empty);
                                    aentity.SetPropertyValue("ParentSlot2" , string.Empty);
                                }
                                catch(Exception exDeviceLost)
                                {
                                    // The log includes the stack trace. Link properties changed
                                    // before the failure stay changed, and the entity is still
                                    // recorded as removed and orphaned below.
                                    WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , exDeviceLost , enmExceptionType.Info , "Something went wrong while processing DeviceLost - Cleanup All Connection & Connection related Properties:" + exDeviceLost.StackTrace);
                                }

                                // Remembered for Remove Lost Devices (1427).
                                if(lstRemovedEntities == null)
                                    lstRemovedEntities = new List<Entity>();
                                // The list is created on first use. Add does not check for
                                // duplicates, so a second loss event for the same serial adds the
                                // entity again.
                                lstRemovedEntities.Add(aentity);
                                // Set on every loss whose entity is found. This method only ever
                                // sets it, never clears it.
                                m_bIsDeviceLost = true;


                                #region Update battery status details if device lost
                                // The orphan entry, battery hiding, tooltip and connection removal
                                // share one try. A failure is logged and the later steps in this
                                // block are skipped, but the data table deletion still runs.
                                try
                                {
                                    // The scan form's node list is searched by serial text. The
                                    // result may be null, which selects the fallback mesh ID
                                    // below.
                                    WirelessNode nodeModelForSerialNumber = WirelessPlugin.WirelessPlugin.objScanForm.GetGUIWirelssNodeFromAllList(sSerialNumber);
                                    // The mesh ID comes from the scanned node if it has one, and
                                    // otherwise from the currently retrieved mesh. The device is
                                    // kept as an orphan under that mesh until a Device Found event
                                    // for the same serial removes it.
                                    string meshIdentifier = nodeModelForSerialNumber != null ? !string.IsNullOrWhiteSpace(nodeModelForSerialNumber.strMeshID) ? nodeModelForSerialNumber.strMeshID : RetrievedMeshID : RetrievedMeshID;
                                    // The collection is keyed by the entity, so assigning again
                                    // for the same entity replaces its mesh ID instead of adding a
                                    // second entry.
                                    orphanedDevices[aentity] = meshIdentifier;


                                    // Battery display is turned off for the lost device before its
                                    // tooltip is reduced to the text form.
                                    WirelessPlugin.WirelessPlugin.SetBatteryVisibility(aentity , false);

                                    #region update tooltip for device -Device Lost

                                    // Tooltip failures are logged and do not stop the connection
                                    // removal that follows.
                                    try
                                    {
                                        string newLegacyNodeType = aentity.GetPropertyValue("DeviceType");
                                        // The device type string is converted back to a node type
                                        // through the scan form. Battery and slot information are
                                        // left out, matching the IGNORED values in the log line.
                                        DeviceTextToolTip new_legacy_DeviceToolTip = new DeviceTextToolTip(new DeviceTextTooltipData(string.Empty , string.Empty , aentity.GetPropertyValue("SerialNumber") , aentity.GetPropertyValue("SLCAddress") , string.Empty , WirelessPlugin.WirelessPlugin.objScanForm.GetNodeTypeFromString(newLegacyNodeType) , string.Empty , string.Empty , null , string.Empty)  , true);
                                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , new Exception("GetEventMessage - DeviceLost Event - DeviceTextToolTip") , enmExceptionType.Info , "SLC: " + aentity.GetPropertyValue("SLCAddress") + ", Serial: " + aentity.GetPropertyValue("SerialNumber") + ", Battery Status: IGNORED, Battery slot status: IGNORED");
                                        WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetToolTip(aentity , new_legacy_DeviceToolTip);
                                        WirelessPlugin.WirelessPlugin.DoMouseRefresh();
                                    }
                                    catch(Exception eDeviceTooltipException)
                                    {
                                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , eDeviceTooltipException , enmExceptionType.Info , "Exception while updating DeviceLost Tooltip. Trace:" + eDeviceTooltipException.StackTrace);
                                    }
                                    #endregion

                                    // Remove the connection entities of the lost device.
                                    string strLostEntityID = aentity.GetPropertyValue("Id");
                                    // Matching connections are collected first and removed
                                    // afterwards, because changing a collection while enumerating
                                    // it makes the enumerator throw. The test is a substring match
                                    // on the Source and Destination text, so any connection whose
                                    // text contains the lost entity's ID is collected.
                                    List<Entity> lstConEntityTemp = new List<Entity>();
                                    foreach(Entity ent1 in entCurrentNetworkTopology.EntityCollection)
                                    {
                                        if(ent1.GetPropertyValue(Constants.ENTITY_TYPE) == "NetworkConnection")
                                        {
                                            if(ent1.GetPropertyValue("Source").Contains(strLostEntityID))
                                            {
                                                lstConEntityTemp.Add(ent1);
                                            }
                                            if(ent1.GetPropertyValue("Destination").Contains(strLostEntityID))
                                            {
                                                lstConEntityTemp.Add(ent1);
                                            }
                                        }
                                    }
                                    foreach(Entity ent1 in lstConEntityTemp)
                                    {
                                        if(entCurrentNetworkTopology.EntityCollection.Contains(ent1))
                                        {
                                            // Each collected connection is removed through the
                                            // scan form, and only while it is still in the
                                            // collection.
                                            WirelessPlugin.WirelessPlugin.objScanForm.RemoveEntity_ToAvoidCrossThreading(ent1);
                                        }
                                    }
                                }
                                catch(Exception exDeviceLost)
                                {
                                    WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , exDeviceLost , enmExceptionType.Info , "Something went wrong while trying to remove missed con entity DeviceLost - Remove DataRow:" + exDeviceLost.StackTrace);
                                }
                                #endregion
                            }

                            #region Deletion From DataTable

                            // Rows are collected first and removed in a second loop, because
                            // removing rows from a DataTable while enumerating its Rows throws.
                            // For example, a row serial "000123" and an event serial "123" both
                            // trim to "123" and match, so every row with that serial is marked and
                            // removed.
                            List<DataRow> lstdrBackup = new List<DataRow>();
                            foreach(DataRow dtRow in dtNetworkTopology.Rows)
                            {
                                if(dtRow[1].ToString().TrimStart(new char[] { '0' }) == sSerialNumber.TrimStart(new char[] { '0' }))
                                {
                                    // Column 0 is set to 200 before the row is removed, in the
                                    // same way as the entity's slot above.
                                    dtRow[0] = 200;
                                    lstdrBackup.Add(dtRow);
                                }
                            }

                            foreach(DataRow dr in lstdrBackup)
                            {
                                if(dr != null)
                                {
                                    try
                                    {
                                        // Each removal is tried on its own, so a row that fails is
                                        // logged and the other rows are still removed.
                                        dtNetworkTopology.Rows.Remove(dr);
                                    }
                                    catch(Exception exDeviceLost)
                                    {
                                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , exDeviceLost , enmExceptionType.Info , "Something went wrong while processing DeviceLost - Remove DataRow:" + exDeviceLost.StackTrace);
                                    }
                                }
                            }
                            #endregion

                            // The first two characters of field 1 are kept as the prefix and
                            // joined to the entity's SLC. For example, "M:12" with SLC "5" gives
                            // "M:5". If the entity was not found, the SLC part is empty.
                            strSLCAddress = m_objLiveEventsManager.GetField(objEventManager.ParseEvents(lstByteArray , false)[0] , 1);
                            strSLCAddress = (strSLCAddress.Length >= 2 ? strSLCAddress.Substring(0 , 2) : string.Empty) + strSLC_Address_For_Missing_Con_Deletion;

                            // The caller's strSLCAddress is overwritten above, so its value is not
                            // used in this case. The fallback is taken only when both the prefix
                            // and the entity's SLC are empty, so the message then shows nothing
                            // between "SLC Address" and the lost text.
                            strEventMessage = "Device " + sSerialNumber + ", SLC Address " + (strSLCAddress != string.Empty ? strSLCAddress : strSLC_Address_For_Missing_Con_Deletion) + " " + ControlStrings.DEVICE_LOST;
                        }
                        catch(Exception exDeviceLost)
                        {
                            // A failure anywhere in this case, including the parse of field 0, is
                            // logged here. The message stays as it was, and the refresh steps
                            // after the switch still run.
                            WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , exDeviceLost , enmExceptionType.Info , "Something went wrong while processing DeviceLost:" + exDeviceLost.StackTrace);
                        }
                        break;
                    #endregion

                    #region  Mode Change

                    // Handles a mode change report. Field 0 names the new mode. Known names are
                    // replaced with display text, and some also move the mesh formation globals or
                    // notify open screens. The properties form is refreshed before the mode text
                    // is appended to the mode change heading.
                    case LiveEventsManager.LiveEvents.Modechange:
                        // Field 0 of the event is the mode name. Names not listed below are shown
                        // as they are. "Mesh Formation" changes state but keeps its own text.
                        string strTempMode = m_objLiveEventsManager.GetField(objEventManager.ParseEvents(lstByteArray , false)[0] , 0);
                        // Matching is exact and case sensitive, which is why NORMAL and Normal
                        // need separate cases. A name outside the list passes into the message
                        // unchanged.
                        switch(strTempMode)
                        {
                            case "FACTORY_FRESH":
                                strTempMode = ControlStrings.FACTORY_FRESH;

                                // Factory fresh mode also asks the detailed topology screen, when
                                // it exists, to retrieve its diagnostic UI state.
                                if(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
                                {
                                    WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.RetrieveDiagnosticUIState();
                                }
                                break;

                            case "PRECOMMISSIONED":
                                strTempMode = ControlStrings.PRECOMMISSIONED;
                                break;

                            // The formation globals and ChangeStatus_MeshFormationStarted run only
                            // when the mesh creation screen exists. Otherwise this name changes
                            // nothing.
                            case "Mesh Formation":
                                if(WirelessPlugin.WirelessPlugin.objCreateMeshNetwork != null)
                                {
                                    ToolGlobals.enumGatewayStateDuringMeshFormation_Previous = ToolGlobals.GatewayState.NORMAL;
                                    ToolGlobals.enumGatewayStateDuringMeshFormation_Current = ToolGlobals.GatewayState.MESH_FORMATION;
                                    WirelessPlugin.WirelessPlugin.objCreateMeshNetwork.ChangeStatus_MeshFormationStarted();
                                }
                                break;

                            // Starts the same mesh formation state as "Mesh Formation", but also
                            // replaces the text with the localized commissioning string.
                            case "COMMISSIONING":
                                strTempMode = ControlStrings.COMMISSIONING;

                                if(WirelessPlugin.WirelessPlugin.objCreateMeshNetwork != null)
                                {
                                    ToolGlobals.enumGatewayStateDuringMeshFormation_Previous = ToolGlobals.GatewayState.NORMAL;
                                    ToolGlobals.enumGatewayStateDuringMeshFormation_Current = ToolGlobals.GatewayState.MESH_FORMATION;
                                    WirelessPlugin.WirelessPlugin.objCreateMeshNetwork.ChangeStatus_MeshFormationStarted();
                                }
                                break;

                            // Unlike the formation cases, the optimization globals are set even
                            // when no mesh creation screen exists, and no screen method is called.
                            case "MESH_OPTIMIZATION":
                                ToolGlobals.enumGatewayStateDuringMeshFormation_Previous = ToolGlobals.GatewayState.NORMAL;
                                ToolGlobals.enumGatewayStateDuringMeshFormation_Current = ToolGlobals.GatewayState.MESH_OPTIMIZATION;
                                strTempMode = ControlStrings.MESH_RESTRUCTURING;
                                break;
                            // Both spellings of normal mode reset the formation state to NORMAL
                            // and check whether newly found devices need a warning to the user.
                            case "NORMAL":
                                strTempMode = ControlStrings.NORMAL;
                                // Previous is set to MESH_OPTIMIZATION whatever the state actually
                                // was, and ifNewDeviceFoundWarnUser runs only after the globals
                                // say NORMAL.
                                ToolGlobals.enumGatewayStateDuringMeshFormation_Previous = ToolGlobals.GatewayState.MESH_OPTIMIZATION;
                                ToolGlobals.enumGatewayStateDuringMeshFormation_Current = ToolGlobals.GatewayState.NORMAL;
                                ifNewDeviceFoundWarnUser();
                                break;
                            case "Normal":
                                ToolGlobals.enumGatewayStateDuringMeshFormation_Previous = ToolGlobals.GatewayState.MESH_OPTIMIZATION;
                                ToolGlobals.enumGatewayStateDuringMeshFormation_Current = ToolGlobals.GatewayState.NORMAL;
                                strTempMode = ControlStrings.NORMAL;
                                ifNewDeviceFoundWarnUser();
                                break;
                            case "RESCUE":
                                strTempMode = ControlStrings.RESCUE;
                                break;

                            case "INVALID":
                                strTempMode = ControlStrings.INVALID;
                                break;
                            case "SYSTEM_IN_ALARM_MODE_CHANGE_NOT_PERMITTED":
                                strTempMode = ControlStrings.SYSTEM_IN_ALARM_MODE_CHANGE_NOT_PERMITTED;
                                break;

                            case "MODE_CHANGE_NOT_PERMITTED":
                                strTempMode = ControlStrings.MODE_CHANGE_NOT_PERMITTED;
                                break;
                            // The last four names use fixed English text instead of
                            // ControlStrings, so they are not localized.
                            case "SILENCE":
                                strTempMode = "Silence";
                                break;
                            case "COLLAPSE":
                                strTempMode = "Collapse";
                                break;
                            case "SERVICE_MODE":
                                strTempMode = "Service Mode";
                                break;
                            case "FACTORY_DEFAULT":
                                strTempMode = "Factory default";
                                break;

                        }

                        // Row 0 of the topology table is used to refresh the properties form after
                        // any mode change.
                        if(dtNetworkTopology != null && dtNetworkTopology.Rows.Count > 0)
                        {
                            // The refresh uses row 0, column 0 of the topology table, not a value
                            // from the event. It is skipped when the table is null or empty.
                            UpdatePropertiesFormAndRelationshipsForLiveEvents(dtNetworkTopology.Rows[0][0].ToString());
                        }


                        // The heading and the mode text are joined with no separator here, so any
                        // spacing must come from the MODE_CHANGE string.
                        strEventMessage = ControlStrings.MODE_CHANGE + strTempMode;

                        break;

                    #endregion

                    #region Parent Link Failed

                    // Handles a failed parent link. When event rows are given, the link between
                    // the devices named in fields 0 and 1 is removed from the drawing and from
                    // both entities' link properties. The message is built from field 2 and the
                    // caller's SLC values whether or not rows were given.
                    case LiveEventsManager.LiveEvents.ParentLinkFailed:

                        if(lstDataRow != null && lstDataRow.Count > 0)
                        {

                            // The event is parsed once here. An empty parse result throws on index
                            // 0 and is swallowed by the outer catch, so no message is returned.
                            EventEntities objEventEntity = objEventManager.ParseEvents(lstByteArray , false)[0];

                            // Field 0 of the event is used as the serial of the entity whose
                            // parent link is cleared, and field 1 as the serial of the other end
                            // of the link.
                            Entity parentEntity = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("SerialNumber") == m_objLiveEventsManager.GetField(objEventEntity , 0));

                            // With no entity for field 0, nothing is unlinked, but the properties
                            // refresh below still runs.
                            if(parentEntity != null)
                            {
                                // The loop finds the first entity with the same serial as
                                // parentEntity, normally that entity itself. Parent slots are
                                // cleared on that entity, while the line removal uses
                                // parentEntity.
                                foreach(Entity entity in lstNetworkTopologyEntities)
                                {
                                    if(entity.GetPropertyValue("SerialNumber") == parentEntity.GetPropertyValue("SerialNumber"))
                                    {
                                        Entity connectedEntity = lstNetworkTopologyEntities.Find(parent => parent.GetPropertyValue("SerialNumber") == m_objLiveEventsManager.GetField(objEventEntity , 1));

                                        // If field 1 names no drawn device, nothing is cleared for
                                        // this entity and the loop goes on with the remaining
                                        // entities.
                                        if(connectedEntity != null)
                                        {
                                            // Only the parent slot that holds the other device's
                                            // serial is cleared. Slot 1 is checked before slot 2.
                                            if(entity.GetPropertyValue("ParentAddress1") == m_objLiveEventsManager.GetField(objEventEntity , 1))
                                            {
                                                // The RSSI for the line comes from the other
                                                // device's ParentRSSI1 and falls back to the healthy
                                                // value when empty. For example, an empty string
                                                // gives strHealthyRSSI, and "045" parses to 45.
                                                string rssi = connectedEntity.GetPropertyValue("ParentRSSI1");
                                                RemoveConnectionLine(parentEntity , connectedEntity , byte.Parse(String.IsNullOrEmpty(rssi) || rssi == string.Empty ? strHealthyRSSI : rssi) , false);

                                                entity.SetPropertyValue("ParentAddress1" , string.Empty);
                                                entity.SetPropertyValue("ParentRSSI1" , string.Empty);
                                                entity.SetPropertyValue("ParentSlot1" , string.Empty);
                                            }
                                            else if(entity.GetPropertyValue("ParentAddress2") == m_objLiveEventsManager.GetField(objEventManager.ParseEvents(lstByteArray , false)[0] , 1))
                                            {
                                                string rssi = connectedEntity.GetPropertyValue("ParentRSSI2");
                                                RemoveConnectionLine(parentEntity , connectedEntity , byte.Parse(String.IsNullOrEmpty(rssi) || rssi == string.Empty ? strHealthyRSSI : rssi) , false);

                                                entity.SetPropertyValue("ParentAddress2" , string.Empty);
                                                entity.SetPropertyValue("ParentRSSI2" , string.Empty);
                                                entity.SetPropertyValue("ParentSlot2" , string.Empty);
                                            }


                                            // The first child slot on the other device that holds
                                            // this serial is cleared. The loop then ends, because
                                            // at most one entity matches the serial.
                                            if(connectedEntity.GetPropertyValue("ChildAddress1") == parentEntity.GetPropertyValue("SerialNumber"))
                                            {
                                                connectedEntity.SetPropertyValue("ChildAddress1" , string.Empty);
                                                connectedEntity.SetPropertyValue("ChildRSSI1" , string.Empty);
                                                connectedEntity.SetPropertyValue("ChildSlot1" , string.Empty);
                                                break;
                                            }
                                            else if(connectedEntity.GetPropertyValue("ChildAddress2") == parentEntity.GetPropertyValue("SerialNumber"))
                                            {
                                                connectedEntity.SetPropertyValue("ChildAddress2" , string.Empty);
                                                connectedEntity.SetPropertyValue("ChildRSSI2" , string.Empty);
                                                connectedEntity.SetPropertyValue("ChildSlot2" , string.Empty);
                                                break;
                                            }
                                            else if(connectedEntity.GetPropertyValue("ChildAddress3") == parentEntity.GetPropertyValue("SerialNumber"))
                                            {
                                                connectedEntity.SetPropertyValue("ChildAddress3" , string.Empty);
                                                connectedEntity.SetPropertyValue("ChildRSSI3" , string.Empty);
                                                connectedEntity.SetPropertyValue("ChildSlot3" , string.Empty);
                                                break;
                                            }
                                            else if(connectedEntity.GetPropertyValue("ChildAddress4") == parentEntity.GetPropertyValue("SerialNumber"))
                                            {
                                                connectedEntity.SetPropertyValue("ChildAddress4" , string.Empty);
                                                connectedEntity.SetPropertyValue("ChildRSSI4" , string.Empty);
                                                connectedEntity.SetPropertyValue("ChildSlot4" , string.Empty);
                                                break;
                                            }
                                            // If none of the four child slots holds the serial,
                                            // the loop still ends here, so at most one matching
                                            // entity is processed.
                                            break;
                                        }
                                    }
                                }
                            }

                            try
                            {
                                // Row 0 column 0 of the event rows is used as the key for
                                // refreshing the properties form. Failures are ignored so the
                                // message is still produced.
                                UpdatePropertiesFormAndRelationshipsForLiveEvents(lstDataRow[0][0].ToString());
                            }
                            catch { }

                        }
                        // The child serial comes from field 2 of the event. If it is a key in the
                        // SLC label mapping, the mapped label replaces it. A non-empty SLC passed
                        // by the caller overrides both.
                        string childSerialNumber = m_objLiveEventsManager.GetField(objEventManager.ParseEvents(lstByteArray , false)[0] , 2);


                        // The mapping is searched in enumeration order, and the first key equal to
                        // the child serial wins. A null mapping or no match keeps the raw field.
                        if(DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping != null)
                        {
                            foreach(KeyValuePair<string , string> keyvalue in DiagnosticsGlobal.dctSLCLabelsSerialNumbersMapping)
                            {
                                if(keyvalue.Key.Equals(childSerialNumber))
                                {
                                    childSerialNumber = keyvalue.Value.ToString();
                                    break;
                                }
                            }
                        }

                        // The caller's SLC takes priority over both the raw serial and the mapped
                        // label whenever it is not empty.
                        if(strSLCAddress != string.Empty)
                        {
                            childSerialNumber = strSLCAddress;
                        }

                        // The message uses the SLC prefix and parent SLC passed in by the caller,
                        // not values looked up from the topology.
                        strEventMessage = strParentLinkLost + strDeviceSLCPrefixCharWithoutColonAndSpace + ":" + childSerialNumber + " with parent SLC " + strParentSLCAddress_Param;
                        break;
                    #endregion

                    #region Slot Realignment

                    // Handles a slot realignment. For each event row, the entity with the same
                    // serial gets its slot properties from the row. The properties form is then
                    // refreshed once, using row 0, and the fixed realignment text is returned.
                    case LiveEventsManager.LiveEvents.SlotReAlignment:

                        if(lstDataRow != null && lstDataRow.Count > 0)
                        {
                            // Rows whose serial matches no drawn entity are skipped without error.
                            // Only slot properties change; link addresses and RSSI values keep
                            // their old text.
                            foreach(DataRow dataRow in lstDataRow)
                            {
                                // Serials are compared with leading zeros removed, so "000123" and
                                // "123" match.
                                Entity entity = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("SerialNumber").TrimStart(new char[] { '0' }) == dataRow[1].ToString().TrimStart(new char[] { '0' }));

                                if(entity != null)
                                {
                                    // UniqueID and SlotNumber both take column 0 of the row.
                                    // Columns 5 and 9 hold the parent slots, and columns 19 to 22
                                    // hold the child slots.
                                    entity.SetPropertyValue("UniqueID" , dataRow[0].ToString());
                                    entity.SetPropertyValue("SlotNumber" , dataRow[0].ToString());


                                    entity.SetPropertyValue("ParentSlot1" , dataRow[5].ToString());
                                    entity.SetPropertyValue("ParentSlot2" , dataRow[9].ToString());

                                    entity.SetPropertyValue("ChildSlot1" , dataRow[19].ToString());
                                    entity.SetPropertyValue("ChildSlot2" , dataRow[20].ToString());
                                    entity.SetPropertyValue("ChildSlot3" , dataRow[21].ToString());
                                    entity.SetPropertyValue("ChildSlot4" , dataRow[22].ToString());
                                }
                            }

                            // One refresh covers all rows and uses column 0 of the first row. An
                            // empty or null list skips it, but the message below is still set.
                            UpdatePropertiesFormAndRelationshipsForLiveEvents(lstDataRow[0][0].ToString());

                        }
                        strEventMessage = ControlStrings.SLOT_REALIGNMENT;
                        break;
                    #endregion

                    #region Slot Reallocation

                    case LiveEventsManager.LiveEvents.SlotReAllocation:
                        // The optimization-ended flag and the SLC backup are set before the table
                        // is replaced, so the backup holds the SLCs from before the reallocation.
                        bDidOptimizationEnd = true;

                        // The SLC backup is taken even when no rows are given, so it is refreshed
                        // on every reallocation event.
                        BackupSLCAddresses();

                        // With no rows, the topology table, the coordinates and the drawing are
                        // left as they were.
                        if(lstDataRow != null && lstDataRow.Count > 0)
                        {

                            // Clone copies only the schema. The topology table is then rebuilt
                            // from the event rows, so devices missing from the event are dropped
                            // from it.
                            dtNetworkTopology = lstDataRow[0].Table.Clone();
                            // ImportRow copies each row's values and state into the new table. The
                            // event rows stay in their own table, and the new topology holds only
                            // copies of them. Clone takes the schema of the event rows' table, so
                            // that schema replaces the old topology schema too.
                            foreach(DataRow dr in lstDataRow)
                            {
                                dtNetworkTopology.ImportRow(dr);
                            }

                            // Take the true SLC addresses from the new data, so that drawing is based on them.
                            AdjustSLCAddresses();


                            #region save backup of coordinates - save X and Y coordinates and restore them after redrawing
                            BackupAllCoordinatesOfEntitiesWithSerialInfo();
                            #endregion
                            SelectedMeshID = null;


                            // RetrievedMeshID is emptied during the redraw and restored
                            // afterwards. SelectedMeshID is taken from the first Gateway entity
                            // and cleared again after the redraw.
                            string temp = RetrievedMeshID;
                            RetrievedMeshID = string.Empty;
                            // Only the first entity whose DeviceType text is exactly "Gateway"
                            // supplies the mesh ID. With none, SelectedMeshID stays null for the
                            // redraw.
                            foreach(Entity entityCurrent in entCurrentNetworkTopology.EntityCollection)
                            {
                                if(entityCurrent.GetPropertyValue("DeviceType") == "Gateway")
                                {
                                    SelectedMeshID = entityCurrent.GetPropertyValue("MeshID");
                                    break;
                                }
                            }

                            // The redraw runs with RetrievedMeshID empty and SelectedMeshID set,
                            // and both are put back right after. If the redraw throws, the outer
                            // catch runs and RetrievedMeshID is left empty.
                            DrawEntitiesForNetworkTopologyCommand(true); // Hard refresh the screen and redraw all entities again.
                            SelectedMeshID = null;
                            RetrievedMeshID = temp;
                            // The redraw resets what is shown, so the RSSI and repeater overlays
                            // are applied again from the current checkbox states.
                            WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.RSSIAndRepeaterTriangle_ShowHide(WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.checkBoxRSSI.Checked , WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.checkBoxRepeater.Checked);

                        }
                        // The reallocation text is returned even when no rows were given. In that
                        // case only the flag and the SLC backup changed.
                        strEventMessage = ControlStrings.SLOT_REALLOCATION;
                        break;
                    #endregion

                    #region Partial Link Recovery

                    // Handles a restored link. The device gets the new parent in a free parent
                    // slot, the parent gets the device in a free child slot, and a solid line is
                    // drawn. The properties form is then refreshed if the selected device was
                    // updated.
                    case LiveEventsManager.LiveEvents.PartialLinkRecovery:

                        // An empty parse result throws on index 0, and the outer catch returns no
                        // message.
                        lstEventEntity = objEventManager.ParseEvents(lstByteArray , false);
                        #region Find the device and associate it's new parent

                        // Fields 0 to 5 are read in order into the six variables below. Field 6 is
                        // read later only as a fallback line RSSI.
                        string strDeviceSerialNumber = m_objLiveEventsManager.GetField(lstEventEntity[0] , 0);
                        string strDeviceSlotNumber = m_objLiveEventsManager.GetField(lstEventEntity[0] , 1);

                        string strRestoredParentLink = m_objLiveEventsManager.GetField(lstEventEntity[0] , 2);

                        string strParentSerialNumber = m_objLiveEventsManager.GetField(lstEventEntity[0] , 3);
                        string strParentSlotNumber = m_objLiveEventsManager.GetField(lstEventEntity[0] , 4);

                        // Field 5 is kept as parsed for the message text, while the stored RSSI
                        // below is a copy of the same field with leading zeros trimmed.
                        string strParentRSSI = m_objLiveEventsManager.GetField(lstEventEntity[0] , 5);

                        // The child must match by serial, and by slot with leading zeros removed.
                        // A slot change that has not yet arrived means the device is not found and
                        // no link is drawn.
                        Entity entityChild = lstNetworkTopologyEntities.Find(ent => ent.GetPropertyValue("SerialNumber") == strDeviceSerialNumber && ent.GetPropertyValue("SlotNumber").TrimStart(new char[] { '0' }) == strDeviceSlotNumber.TrimStart(new char[] { '0' }));

                        // When the child is not found, no link properties change and no line is
                        // drawn. The selected-entity refresh and the message below still run.
                        if(entityChild != null)
                        {
                            foreach(Entity entity in lstNetworkTopologyEntities)
                            {
                                // The loop finds the first entity with the child's serial,
                                // normally entityChild itself. Free parent slots are tested on
                                // that entity, while the values are written to entityChild.
                                if(entity.GetPropertyValue("SerialNumber") == entityChild.GetPropertyValue("SerialNumber"))
                                {
                                    // The new parent is matched by serial and slot, with leading
                                    // zeros and surrounding whitespace removed from both sides.
                                    Entity newParentEntity = lstNetworkTopologyEntities.Find(parent => parent.GetPropertyValue("SerialNumber").TrimStart(new char[] { '0' }).Trim() == strParentSerialNumber.TrimStart(new char[] { '0' }).Trim() && parent.GetPropertyValue("SlotNumber").TrimStart(new char[] { '0' }).Trim() == strParentSlotNumber.TrimStart(new char[] { '0' }).Trim());

                                    if(newParentEntity != null)
                                    {
                                        // The stored RSSI is field 5 of a fresh parse with leading
                                        // zeros removed. A value of "000" becomes empty.
                                        string strNewConnectionRSSI = m_objLiveEventsManager.GetField(objEventManager.ParseEvents(lstByteArray , false)[0] , 5).TrimStart(new char[] { '0' });

                                        // Update with new parent....
                                        if(entity.GetPropertyValue("ParentAddress1") == string.Empty)
                                        {
                                            // Parent slot 1 is used when empty, otherwise slot 2.
                                            // If both already hold addresses, the child keeps its
                                            // old parents, yet it is still added as a child of the
                                            // new parent below and the line is drawn.
                                            entityChild.SetPropertyValue("ParentAddress1" , newParentEntity.GetPropertyValue("SerialNumber"));
                                            entityChild.SetPropertyValue("ParentRSSI1" , strNewConnectionRSSI); // own
                                            entityChild.SetPropertyValue("ParentSlot1" , newParentEntity.GetPropertyValue("SlotNumber"));
                                        }
                                        else if(entity.GetPropertyValue("ParentAddress2") == string.Empty)
                                        {
                                            entityChild.SetPropertyValue("ParentAddress2" , newParentEntity.GetPropertyValue("SerialNumber"));
                                            entityChild.SetPropertyValue("ParentRSSI2" , strNewConnectionRSSI); // own
                                            entityChild.SetPropertyValue("ParentSlot2" , newParentEntity.GetPropertyValue("SlotNumber"));
                                        }

                                        // The child goes into the first empty child slot of the
                                        // new parent. If all four are filled, nothing is recorded
                                        // there.
                                        if(newParentEntity.GetPropertyValue("ChildAddress1") == string.Empty)
                                        {
                                            // For example, if ChildAddress1 is taken and
                                            // ChildAddress2 is empty, the child goes into slot 2
                                            // with the trimmed RSSI text and its own slot number.
                                            newParentEntity.SetPropertyValue("ChildAddress1" , entity.GetPropertyValue("SerialNumber"));
                                            newParentEntity.SetPropertyValue("ChildRSSI1" , strNewConnectionRSSI);
                                            newParentEntity.SetPropertyValue("ChildSlot1" , entity.GetPropertyValue("SlotNumber"));
                                        }
                                        else if(newParentEntity.GetPropertyValue("ChildAddress2") == string.Empty)
                                        {
                                            newParentEntity.SetPropertyValue("ChildAddress2" , entity.GetPropertyValue("SerialNumber"));
                                            newParentEntity.SetPropertyValue("ChildRSSI2" , strNewConnectionRSSI);
                                            newParentEntity.SetPropertyValue("ChildSlot2" , entity.GetPropertyValue("SlotNumber"));
                                        }
                                        else if(newParentEntity.GetPropertyValue("ChildAddress3") == string.Empty)
                                        {
                                            newParentEntity.SetPropertyValue("ChildAddress3" , entity.GetPropertyValue("SerialNumber"));
                                            newParentEntity.SetPropertyValue("ChildRSSI3" , strNewConnectionRSSI);
                                            newParentEntity.SetPropertyValue("ChildSlot3" , entity.GetPropertyValue("SlotNumber"));
                                        }
                                        else if(newParentEntity.GetPropertyValue("ChildAddress4") == string.Empty)
                                        {
                                            newParentEntity.SetPropertyValue("ChildAddress4" , entity.GetPropertyValue("SerialNumber"));
                                            newParentEntity.SetPropertyValue("ChildRSSI4" , strNewConnectionRSSI);
                                            newParentEntity.SetPropertyValue("ChildSlot4" , entity.GetPropertyValue("SlotNumber"));
                                        }

                                        // The line uses byte 14 unless it is zero. If field 6 does
                                        // not parse as a byte, or the event has no byte 14, the
                                        // exception is swallowed and the link properties set above
                                        // remain without a drawn line.
                                        try
                                        {
                                            // Byte 14 is used as the line RSSI. When it is zero,
                                            // the line uses field 6 of the parsed event instead.
                                            DrawConnectionLine(entityChild , newParentEntity , bytEvent[14] == 0 ? byte.Parse(m_objLiveEventsManager.GetField(lstEventEntity[0] , 6)) : bytEvent[14] , DiagnosticPlugin.ConnectionLineType.SOLID , string.Empty);
                                        }
                                        catch { }
                                        // The loop ends after the first matching entity whose new
                                        // parent was found. If no parent was found, the loop goes
                                        // on to any later entity with the same serial.
                                        break;
                                    }
                                }
                            }
                        }
                        #endregion


                        // Each event row whose serial matches the selected entity triggers a
                        // refresh keyed by that row's column 0. The form is updated only when an
                        // affected device is selected.
                        if(lstDataRow != null && lstDataRow.Count > 0)
                        {
                            #region Update dataRow in table

                            foreach(DataRow dataRow in lstDataRow)
                            {
                                // The properties form is refreshed only when the selected entity
                                // is one of the updated devices.
                                if(m_objSelectedEntity != null && dataRow[1] != null)
                                    if(m_objSelectedEntity.GetPropertyValue("SerialNumber").Equals(dataRow[1].ToString()))
                                    {
                                        UpdatePropertiesFormAndRelationshipsForLiveEvents(dataRow[0].ToString());
                                    }
                            }

                            #endregion
                        }

                        // The message text is built from the restored link field and the parent
                        // RSSI field as they were parsed. It does not depend on whether the
                        // entities were found.
                        strEventMessage = strPartialLinkRecovered + strRestoredParentLink + strPartialLinkRecovered_Parent + strParentRSSI;
                        break;

                    #endregion

                    #region Slot Allocation Failed

                    // Handles a failed slot allocation. Only the first parsed entity is used, and
                    // a null parse result leaves the message empty.
                    case LiveEventsManager.LiveEvents.SlotAllocationFail:
                        lstEventEntity = objEventManager.ParseEvents(lstByteArray , false);
                        if(lstEventEntity != null)
                        {
                            // Field 1 of the event is shown as the slot and field 2 as the reason.
                            // A parse that returns an empty list throws here and is swallowed by
                            // the outer catch.
                            strEventMessage = strSlotFailed + m_objLiveEventsManager.GetField(lstEventEntity[0] , 1) + "; Reason : " + m_objLiveEventsManager.GetField(lstEventEntity[0] , 2);
                        }
                        break;
                    #endregion

                    #region Trouble Messages

                    // Handles trouble flag changes for one device. The global version flag picks
                    // one of two byte layouts. Both compare the current flags in byte 7 with the
                    // caller's previous trouble byte and report only the flags the helper selects.
                    // Both also update battery decorators and the Class A and weak link trackers.
                    case LiveEventsManager.LiveEvents.TroubleMessages:

                        if(ToolGlobals.bIsVersion2)
                        {
                            // blnIsTroubleMessage records whether any flag text was added, and
                            // blnIsVersion2Bit6Active records whether a battery bit fired. The two
                            // battery blocks start separately and each gets the serial and SLC
                            // lines, so either can stand alone as the final message.
                            strEventMessage = "Trouble Messages:" + ToolGlobals.strDelimiter;
                            bool blnIsTroubleMessage = false;
                            bool blnIsVersion2Bit6Active = false;
                            string strVersion2Bit6Message = "Radio Battery status information: " + ToolGlobals.strDelimiter;

                            string strVersion2AVBaseBatteryMessage = "AV Battery status information: " + ToolGlobals.strDelimiter;
                            // Shorter events skip all decoding and return only the heading, with a
                            // timestamp.
                            if(lstByteArray.Count > 0 && lstByteArray[0].Length >= 9)
                            {

                                // By default, we will consider higher SLC address bytes as serial no.
                                nSerialNumber = CommonMethods.ConvertPartialBytesInToInt____MOVED(lstByteArray[0] , 2 , 5);
                                // The serial comes from event bytes starting at index 2 and is
                                // formatted by FormatSerialNumber. The same text is the key for
                                // the entity lookup and both trackers, so it must match the
                                // SerialNumber property exactly for the battery decorator to be
                                // updated.
                                string strSerialNumberOfTroubleDevice = FormatSerialNumber(nSerialNumber.ToString());
                                strEventMessage = strEventMessage + "Serial Number: " + strSerialNumberOfTroubleDevice + ToolGlobals.strDelimiter;


                                strVersion2Bit6Message = strVersion2Bit6Message + "Serial Number: " + strSerialNumberOfTroubleDevice + ToolGlobals.strDelimiter;
                                strVersion2AVBaseBatteryMessage = strVersion2AVBaseBatteryMessage + "Serial Number: " + strSerialNumberOfTroubleDevice + ToolGlobals.strDelimiter;

                                // Looked up once and reused by the battery decorator and the AV
                                // base checks. A null result skips both.
                                Entity foundEntity = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == strSerialNumberOfTroubleDevice);

                                // The SLC line appears only when the caller passed an SLC. The
                                // parent prefix parameter is written directly in front of it.
                                if(strSLCAddress != string.Empty)
                                {
                                    // The prefix parameter and the SLC are joined with no
                                    // separator. For example, a parameter "X" and SLC "12" give
                                    // "SLC Address: X12".
                                    strEventMessage = strEventMessage + "SLC Address: " + strParentSLCAddress_Param + strSLCAddress + ToolGlobals.strDelimiter;


                                    strVersion2Bit6Message = strVersion2Bit6Message + "SLC Address: " + strParentSLCAddress_Param + strSLCAddress + ToolGlobals.strDelimiter;
                                    strVersion2AVBaseBatteryMessage = strVersion2AVBaseBatteryMessage + "SLC Address: " + strParentSLCAddress_Param + strSLCAddress + ToolGlobals.strDelimiter;

                                }

                                #region convert trigger flags to binary
                                // The current trouble flags are in byte 7. They are padded to
                                // eight digits so that string index 7 is the lowest bit and index
                                // 0 the highest. For example, 0x05 gives "101", which becomes
                                // "00000101", so tamper (index 7) and bit index 5 are set.
                                string strTriggerFlagsBinaryFormat = Convert.ToString(lstByteArray[0][7] , 2);
                                // Convert.ToString of a byte in base 2 has no leading zeros, so
                                // the loop adds them one at a time until there are eight digits.
                                if(strTriggerFlagsBinaryFormat.Length < 8)
                                {
                                    int identifyingMaxPaddingIf = 8 - strTriggerFlagsBinaryFormat.Length;
                                    for(int i = 0 ; i < identifyingMaxPaddingIf ; i++)
                                    {
                                        strTriggerFlagsBinaryFormat = "0" + strTriggerFlagsBinaryFormat;
                                    }
                                }
                                // The previous trouble byte is padded the same way. Each flag is
                                // then compared at the same string index in both strings.
                                string strNTriggerFlagsBinaryFormat = Convert.ToString(nPreviousTroubleByte , 2);
                                if(strNTriggerFlagsBinaryFormat.Length < 8)
                                {
                                    int identifyingMaxPaddingIf = 8 - strNTriggerFlagsBinaryFormat.Length;
                                    for(int i = 0 ; i < identifyingMaxPaddingIf ; i++)
                                    {
                                        strNTriggerFlagsBinaryFormat = "0" + strNTriggerFlagsBinaryFormat;
                                    }
                                }
                                #endregion


                                // Tamper Active
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 7))
                                {
                                    // The state shown is the current bit. Whether the line appears
                                    // at all is decided by the helper, which compares the same
                                    // index in both strings.
                                    strEventMessage = strEventMessage + "Tamper: " + (strTriggerFlagsBinaryFormat[7].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                    blnIsTroubleMessage = true;
                                }

                                //Jamming Active
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 6))
                                {
                                    strEventMessage = strEventMessage + "Jamming: " + (strTriggerFlagsBinaryFormat[6].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                    blnIsTroubleMessage = true;
                                }

                                // In this layout, bit index 5 is the radio battery bit. It adds no
                                // line to the trouble text; it only marks the battery block for
                                // inclusion and decodes byte 9.
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 5))
                                {
                                    blnIsVersion2Bit6Active = true;

                                    // Only the low four bits of byte 9 carry the radio battery
                                    // code. For example, 0x25 gives 37 % 16 = 5, which shows "4-8
                                    // months remaining". Codes 14 and 15 add no text after the
                                    // label.
                                    int nBatteryStatus = lstByteArray[0][9] % 16;

                                    strVersion2Bit6Message += "Radio Battery status: ";
                                    switch(nBatteryStatus)
                                    {
                                        case 0:
                                            strVersion2Bit6Message += "Low";
                                            break;
                                        case 1:
                                            strVersion2Bit6Message += "Less than 6 months";
                                            break;
                                        case 2:
                                            strVersion2Bit6Message += "More than 6 months";
                                            break;
                                        case 3:
                                            strVersion2Bit6Message += "High";
                                            break;
                                        case 4:
                                            strVersion2Bit6Message += "0-4 months remaining";
                                            break;
                                        case 5:
                                            strVersion2Bit6Message += "4-8 months remaining";
                                            break;
                                        case 6:
                                            strVersion2Bit6Message += "8-12 months remaining";
                                            break;
                                        case 7:
                                            strVersion2Bit6Message += "12-16 months remaining";
                                            break;
                                        case 8:
                                            strVersion2Bit6Message += "16-20 months remaining";
                                            break;
                                        case 9:
                                            strVersion2Bit6Message += "20-24 months remaining";
                                            break;
                                        case 10:
                                            strVersion2Bit6Message += "24-28 months remaining";
                                            break;
                                        case 11:
                                            strVersion2Bit6Message += "28-32 months remaining";
                                            break;
                                        case 12:
                                            strVersion2Bit6Message += "32-36 months remaining";
                                            break;
                                        case 13:
                                            strVersion2Bit6Message += "More than 36 months";
                                            break;
                                    }

                                    // The delimiter is added even for codes 14 and 15, so the
                                    // battery block then ends with only the label and the
                                    // delimiter.
                                    strVersion2Bit6Message += ToolGlobals.strDelimiter;




                                    // Update Device Battery Status
                                    try
                                    {
                                        if(foundEntity != null)
                                        {
                                            // Both the decoded code and the whole byte 9 are
                                            // passed, so the decorator can use bits beyond the low
                                            // nibble.
                                            WirelessPlugin.WirelessPlugin.UpdateBatteryDecoratorAndTooltip(foundEntity , nBatteryStatus , lstByteArray[0][9]);
                                        }
                                    }
                                    catch(Exception m)
                                    {
                                        // A failure while updating the decorator is logged, and
                                        // the battery text already built is kept.
                                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , m , enmExceptionType.Info , "Problem while updating device battery status when TroubleMessage-LowBattery: (Serial: " + strSerialNumberOfTroubleDevice + ", SLC:) " + m.StackTrace);
                                    }
                                }

                                //Class A Active
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 4))
                                {
                                    strEventMessage = strEventMessage + "Class A: " + (strTriggerFlagsBinaryFormat[4].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                    blnIsTroubleMessage = true;


                                    // The tracker is updated only when the bit differs or the
                                    // helper says it should be considered anyway, so it follows
                                    // the same filtering as the message.
                                    SetClassATracker(strSerialNumberOfTroubleDevice , strTriggerFlagsBinaryFormat[4].ToString().Equals("1") ? true : false);


                                }

                                //Address Fault Active
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 3))
                                {
                                    // An SLC of "0" reports this bit as an address fault. Any
                                    // other SLC, including an empty one, reports it as a duplicate
                                    // address.
                                    if(!String.IsNullOrWhiteSpace(strSLCAddress) && strSLCAddress == "0")
                                    {
                                        strEventMessage = strEventMessage + "Address Fault: " + (strTriggerFlagsBinaryFormat[3].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                    }
                                    else
                                    {
                                        strEventMessage = strEventMessage + "Duplicate Address: " + (strTriggerFlagsBinaryFormat[3].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                    }
                                    // Either label marks the event as a trouble message, so the
                                    // header and serial lines are kept in the result.
                                    blnIsTroubleMessage = true;
                                }

                                //Weak Link Active
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 2))
                                {
                                    strEventMessage = strEventMessage + "Weak Link: " + (strTriggerFlagsBinaryFormat[2].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                    blnIsTroubleMessage = true;


                                    // The weak link tracker follows the same rule as Class A: it
                                    // is given the current state only when the helper selects bit
                                    // index 2.
                                    SetWeakLinkTracker(strSerialNumberOfTroubleDevice , strTriggerFlagsBinaryFormat[2].ToString().Equals("1") ? true : false);


                                }

                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 1))
                                {
                                    blnIsVersion2Bit6Active = true;

                                    // Byte 10 holds the AV base battery status. A zero value is
                                    // replaced by eight zeros, so the substrings below always have
                                    // enough characters.
                                    nIntTemp = Convert.ToInt32(lstByteArray[0][10]);
                                    // A byte 10 above zero is converted to binary and padded on
                                    // the left to eight digits. For example, 5 gives "101" and
                                    // then "00000101".
                                    if(nIntTemp > 0)
                                        strDateTimeTemp = UtilitySupport.DecimalToBase(nIntTemp , 2).PadLeft(8 , '0');
                                    else
                                        strDateTimeTemp = "00000000";

                                    // The AV battery text replaces the radio battery text built
                                    // above. If both bits fire, only the AV battery part is shown.
                                    strVersion2Bit6Message = strVersion2AVBaseBatteryMessage;

                                    // With eight digits, the last three select the battery status
                                    // and the first five select the alarm status. For example,
                                    // 0xAB = "10101011" gives alarm status 21 and battery status
                                    // 3. A non-zero byte below 128 is padded with leading zeros
                                    // to eight digits.
                                    WirelessInterfaces.AVBaseBatteryStatus AVBaseBatteryStatus = (WirelessInterfaces.AVBaseBatteryStatus)Convert.ToInt32(strDateTimeTemp.Substring(5 , 3) , 2);
                                    // Each decoded value is cast to its enum and shown through
                                    // GetEnumDescription, followed by the delimiter.
                                    strVersion2Bit6Message += "AV Battery Status: " + ToolGlobals.GetEnumDescription(AVBaseBatteryStatus);
                                    strVersion2Bit6Message += ToolGlobals.strDelimiter;
                                    WirelessInterfaces.AVBaseBatteryAlarmStatus AVBaseBatteryAlarmStatus = (WirelessInterfaces.AVBaseBatteryAlarmStatus)Convert.ToInt32(strDateTimeTemp.Substring(0 , 5) , 2);
                                    strVersion2Bit6Message += "Alarm Status: " + ToolGlobals.GetEnumDescription(AVBaseBatteryAlarmStatus);
                                    strVersion2Bit6Message += ToolGlobals.strDelimiter;
                                }

                                // When no entity was found, the node type is the enum's zero
                                // value. The next test also requires an entity, so that value is
                                // never used.
                                WirelessInterfaces.NodeType nDeviceType_TR = foundEntity != null ? WirelessPlugin.WirelessPlugin.objScanForm.GetNodeTypeFromString(foundEntity.GetPropertyValue("DeviceType")) : default(WirelessInterfaces.NodeType);
                                // Only AV bases with a known entity get the missing AV unit and
                                // missing configuration checks. Devices not found in the topology
                                // skip them.
                                if(foundEntity != null && nDeviceType_TR == WirelessInterfaces.NodeType.AV_BASE && lstByteArray[0][11] != 255) // Byte 11 equal to 255 means no AV configuration data.
                                {
                                    // Byte 11 is converted to a binary string and padded below, so
                                    // that the fixed indexes read the intended bits.
                                    string strAVConfigByteConvertedtoBinary = UtilitySupport.DecimalToBase(Convert.ToInt32(lstByteArray[0][11]) , 2);
                                    string strPaddingBuilder = String.Empty;
                                    // Pad to exactly eight binary digits so the fixed string
                                    // indexes line up with bit positions counted from the top.
                                    if(strAVConfigByteConvertedtoBinary.Length < 8)
                                    {
                                        strPaddingBuilder = String.Empty;
                                        for(int i = 0 ; i < (8 - strAVConfigByteConvertedtoBinary.Length) ; i++)
                                        {
                                            strPaddingBuilder = strPaddingBuilder + "0";
                                        }
                                        strAVConfigByteConvertedtoBinary = strPaddingBuilder + strAVConfigByteConvertedtoBinary;
                                    }

                                    // After padding, string index 7 is bit 0 (current missing AV
                                    // unit) and index 3 is bit 4 (previous state). A message is
                                    // only produced when the two differ. For example, 0x01 gives
                                    // "00000001", so current is 1, previous is 0, and the message
                                    // is "Missing AV Unit: Active".
                                    int nMissingAVBase = UtilitySupport.BaseToDecimal(strAVConfigByteConvertedtoBinary.Substring(7 , 1) , 2);
                                    int nOldMissingAVBase = UtilitySupport.BaseToDecimal(strAVConfigByteConvertedtoBinary.Substring(3 , 1) , 2);
                                    if(nMissingAVBase != nOldMissingAVBase)
                                    {
                                        if(nMissingAVBase == 1 || nOldMissingAVBase == 1)
                                        {
                                            strEventMessage = strEventMessage + "Missing AV Unit: " + (nMissingAVBase == 1 ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                            blnIsTroubleMessage = true;

                                            if(nMissingAVBase == 1)
                                            {
                                                // When the AV unit goes missing or comes back, both
                                                // config values are saved as "0", and the battery
                                                // value is byte 10 as a decimal string.
                                                SaveNewValuesForAVBase(strSerialNumberOfTroubleDevice , "0" , "0" , Convert.ToString(Convert.ToInt32(lstByteArray[0][10])));
                                            }
                                            else
                                            {
                                                SaveNewValuesForAVBase(strSerialNumberOfTroubleDevice , "0" , "0" , Convert.ToString(Convert.ToInt32(lstByteArray[0][10])));
                                            }
                                        }
                                    }

                                    // String index 6 is bit 1 (current missing configuration) and
                                    // index 2 is bit 5 (previous state). For example, 0x22 gives
                                    // "00100010", so both are 1 and no message is added.
                                    nMissingAVBase = UtilitySupport.BaseToDecimal(strAVConfigByteConvertedtoBinary.Substring(6 , 1) , 2);
                                    nOldMissingAVBase = UtilitySupport.BaseToDecimal(strAVConfigByteConvertedtoBinary.Substring(2 , 1) , 2);
                                    if(nMissingAVBase != nOldMissingAVBase)
                                    {
                                        if(nMissingAVBase == 1 || nOldMissingAVBase == 1)
                                        {
                                            strEventMessage = strEventMessage + "Missing AV Configuration: " + (nMissingAVBase == 1 ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                            blnIsTroubleMessage = true;
                                            if(nMissingAVBase == 1)
                                            {
                                                // The entity is looked up again here. The stored AV
                                                // battery value is read from its merged NetworkID
                                                // property before the config values are set to 255.
                                                foundEntity = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == strSerialNumberOfTroubleDevice);
                                                // The stored AV battery value is kept, while both
                                                // config values are saved as "255". The entity is
                                                // known to exist here, because this block needs
                                                // foundEntity, so the fresh lookup finds it again.
                                                string strPreviousAVConfig2 = GetAMergedProperty(foundEntity.GetPropertyValue("NetworkID") , MergedProperties.AVBASE_BATTERY);
                                                SaveNewValuesForAVBase(strSerialNumberOfTroubleDevice , "255" , "255" , strPreviousAVConfig2);
                                            }
                                        }
                                    }
                                }



                                // If no trouble flag produced text, only the battery block is
                                // returned, and the "Trouble Messages:" header is dropped.
                                // Otherwise the battery block is appended, but only when one of
                                // the battery bits fired.
                                strEventMessage = blnIsTroubleMessage == false ? strVersion2Bit6Message : strEventMessage + (blnIsVersion2Bit6Active ? strVersion2Bit6Message : string.Empty);
                            }

                        }
                        else
                        {
                            // Handles the legacy layout. Every qualifying flag, including the
                            // battery bits, adds a line directly to the trouble text, and the
                            // message always keeps its header. There is no separate battery block.
                            strEventMessage = "Trouble Messages:" + ToolGlobals.strDelimiter;
                            // The legacy format needs only eight bytes. All flag bytes are read
                            // from index 7 or lower.
                            if(lstByteArray.Count > 0 && lstByteArray[0].Length >= 8)
                            {

                                // By default, We consider Serial Number
                                nSerialNumber = CommonMethods.ConvertPartialBytesInToInt____MOVED(lstByteArray[0] , 2 , 5);
                                // The serial is built and formatted the same way as in the version
                                // 2 layout, so the lookups and trackers use the same key format.
                                string strSerialNumberOfTroubleDevice = FormatSerialNumber(nSerialNumber.ToString());
                                strEventMessage = strEventMessage + "Serial Number: " + strSerialNumberOfTroubleDevice + ToolGlobals.strDelimiter;

                                // As in the version 2 layout, the SLC line is added only when the
                                // caller passed an SLC, with the prefix parameter written directly
                                // in front of it.
                                if(strSLCAddress != string.Empty)
                                {
                                    strEventMessage = strEventMessage + "SLC Address: " + strParentSLCAddress_Param + strSLCAddress + ToolGlobals.strDelimiter;
                                }


                                // The padding matches the version 2 branch, so string index 7 is
                                // bit 0 and index 0 is bit 7.
                                string strTriggerFlagsBinaryFormat = Convert.ToString(lstByteArray[0][7] , 2);
                                if(strTriggerFlagsBinaryFormat.Length < 8)
                                {
                                    int identifyingMaxPaddingIf = 8 - strTriggerFlagsBinaryFormat.Length;
                                    for(int i = 0 ; i < identifyingMaxPaddingIf ; i++)
                                    {
                                        strTriggerFlagsBinaryFormat = "0" + strTriggerFlagsBinaryFormat;
                                    }
                                }
                                string strNTriggerFlagsBinaryFormat = Convert.ToString(nPreviousTroubleByte , 2);
                                if(strNTriggerFlagsBinaryFormat.Length < 8)
                                {
                                    int identifyingMaxPaddingIf = 8 - strNTriggerFlagsBinaryFormat.Length;
                                    for(int i = 0 ; i < identifyingMaxPaddingIf ; i++)
                                    {
                                        strNTriggerFlagsBinaryFormat = "0" + strNTriggerFlagsBinaryFormat;
                                    }
                                }

                                //always process tamper and jamming
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 7))
                                {
                                    strEventMessage = strEventMessage + "Tamper: " + (strTriggerFlagsBinaryFormat[7].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                }

                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 6))
                                {
                                    strEventMessage = strEventMessage + "Jamming: " + (strTriggerFlagsBinaryFormat[6].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                }
                                // RF Low Battery
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 5))
                                {
                                    // In this layout, bit index 5 becomes a trouble line, and the
                                    // entity is looked up only when that bit qualifies.
                                    strEventMessage = strEventMessage + "RF Low Battery: " + (strTriggerFlagsBinaryFormat[5].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;

                                    #region Update Device Battery Status

                                    try
                                    {
                                        Entity foundEntity = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == strSerialNumberOfTroubleDevice);

                                        if(foundEntity != null)
                                        {
                                            // The legacy format has no battery code, so the
                                            // decorator is always given zeros whether the flag
                                            // became active or cleared.
                                            WirelessPlugin.WirelessPlugin.UpdateBatteryDecoratorAndTooltip(foundEntity , 0 , 0);
                                        }
                                    }
                                    catch(Exception m)
                                    {
                                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , m , enmExceptionType.Info , "Problem while updating device battery status when TroubleMessage-LowBattery: (Serial: " + strSerialNumberOfTroubleDevice + ", SLC:) " + m.StackTrace);
                                    }
                                    #endregion


                                }

                                //Class A Active
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 4))
                                {
                                    strEventMessage = strEventMessage + "Class A: " + (strTriggerFlagsBinaryFormat[4].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;

                                    // The Class A tracker is given the same current state that the
                                    // line above reports.
                                    SetClassATracker(strSerialNumberOfTroubleDevice , strTriggerFlagsBinaryFormat[4].ToString().Equals("1") ? true : false);

                                }

                                //Address Fault Active
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 3))
                                {
                                    // The same SLC rule as in the version 2 layout decides between
                                    // address fault and duplicate address.
                                    if(!String.IsNullOrWhiteSpace(strSLCAddress) && strSLCAddress == "0")
                                    {
                                        strEventMessage = strEventMessage + "Address Fault: " + (strTriggerFlagsBinaryFormat[3].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                    }
                                    else
                                    {
                                        strEventMessage = strEventMessage + "Duplicate Address: " + (strTriggerFlagsBinaryFormat[3].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;
                                    }
                                }

                                //Weak Link Active
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 2))
                                {
                                    strEventMessage = strEventMessage + "Weak Link: " + (strTriggerFlagsBinaryFormat[2].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;

                                    SetWeakLinkTracker(strSerialNumberOfTroubleDevice , strTriggerFlagsBinaryFormat[2].ToString().Equals("1") ? true : false);

                                }

                                // AV Low Battery
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 1))
                                {
                                    // Bit index 1 is reported here as AV low battery, while the
                                    // version 2 layout uses it for the AV battery block.
                                    strEventMessage = strEventMessage + "AV Low Battery: " + (strTriggerFlagsBinaryFormat[1].ToString().Equals("1") ? "Active" : "Inactive") + ToolGlobals.strDelimiter;


                                    #region Update Device Battery Status based on It's AV BATTERY LOW STATUS
                                    try
                                    {
                                        Entity foundEntity = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == strSerialNumberOfTroubleDevice);

                                        if(foundEntity != null)
                                        {
                                            WirelessPlugin.WirelessPlugin.UpdateBatteryDecoratorAndTooltip(foundEntity , 0 , 0);
                                        }
                                    }
                                    catch(Exception m)
                                    {
                                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , m , enmExceptionType.Info , "Problem while updating device battery status when TroubleMessage-LowBattery: (Serial: " + strSerialNumberOfTroubleDevice + ", SLC:) " + m.StackTrace);
                                    }
                                    #endregion
                                }

                                //Sensor Battery Status Active
                                if(AreBitsDifferentOrShouldBeConsideredAnyways(strTriggerFlagsBinaryFormat , strNTriggerFlagsBinaryFormat , 1))
                                {
                                    // This block adds no text. When bit index 1 qualifies, it only
                                    // updates the battery decorator of the found entity with zero
                                    // values.
                                    try
                                    {
                                        Entity foundEntity = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == strSerialNumberOfTroubleDevice);

                                        if(foundEntity != null)
                                        {
                                            WirelessPlugin.WirelessPlugin.UpdateBatteryDecoratorAndTooltip(foundEntity , 0 , 0);
                                        }
                                    }
                                    catch(Exception m)
                                    {
                                        WirelessPlugin.WirelessPlugin.Log("Diagnostic_Business.cs" , "GetEventMessage" , m , enmExceptionType.Info , "Problem while updating device battery status when TroubleMessage-LowBattery: (Serial: " + strSerialNumberOfTroubleDevice + ", SLC:) " + m.StackTrace);
                                    }
                                }


                            }
                        }

                        break;

                    #endregion

                    // Handles AV base settings. The serial and SLC come from the event, and the
                    // settings come from UtilitySupport fields. For a known device, the merged
                    // NetworkID property is rebuilt with bytes 7 and 8 and the new values are
                    // saved.
                    case LiveEventsManager.LiveEvents.AVConfigValue:
                        #region AV Config Value

                        // The serial number is built from the event bytes starting at index 2, in
                        // the same way as the trouble message cases, so both messages show the
                        // same serial format.
                        nSerialNumber = CommonMethods.ConvertPartialBytesInToInt____MOVED(lstByteArray[0] , 2 , 5);
                        string strSerialNumberOfDevice = FormatSerialNumber(nSerialNumber.ToString());

                        string strSLC = "";
                        // A value of 255 in byte 10 leaves the SLC text empty. Otherwise the SLC
                        // is byte 6 shown as a decimal number.
                        if(lstByteArray[0][10] != 255)
                        {
                            strSLC = Convert.ToString(Convert.ToInt32(lstByteArray[0][6]));
                        }
                        // The settings block is built line by line with the delimiter after each
                        // line. No trouble flags are read in this case.
                        strEventMessage = "AV Base Settings:" + ToolGlobals.strDelimiter;
                        strEventMessage = strEventMessage + "SLC Address:" + strSLC + ToolGlobals.strDelimiter;
                        strEventMessage = strEventMessage + "Serial Number:" + strSerialNumberOfDevice + ToolGlobals.strDelimiter;
                        // These lines show values held in UtilitySupport fields, not values read
                        // from this event. They reflect whatever was decoded into those fields
                        // last.
                        strEventMessage = strEventMessage + "AV Config Version: " + UtilitySupport.strAVBaseVersion + ToolGlobals.strDelimiter;

                        strEventMessage = strEventMessage + "AV Config Audible Type: " + UtilitySupport.strAVBaseAudibleType + ToolGlobals.strDelimiter;



                        strEventMessage = strEventMessage + "AV Config Modulation: " + UtilitySupport.strAVBaseModulation + ToolGlobals.strDelimiter;
                        strEventMessage = strEventMessage + "AV Config Volume: " + UtilitySupport.strAVBaseVolume + ToolGlobals.strDelimiter;
                        strEventMessage = strEventMessage + "AV Config WireType: " + UtilitySupport.strAVBaseWireType + ToolGlobals.strDelimiter;
                        strEventMessage = strEventMessage + "AV Config Mounting: " + UtilitySupport.strAVBaseMounting + ToolGlobals.strDelimiter;
                        strEventMessage = strEventMessage + "AV Config Candela: " + UtilitySupport.strAVBaseCandela + ToolGlobals.strDelimiter;


                        #region For Supervisory
                        // DO NOT SWAP THE METHODS..
                        try
                        {
                            // The device is looked up by the formatted serial. If none matches,
                            // only the settings text is produced, and no merged property or saved
                            // values change.
                            Entity foundEntity = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == strSerialNumberOfDevice);


                            if(foundEntity != null)
                            {
                                // All six merged values are read from the current NetworkID before
                                // it is rewritten, so the rewrite keeps every slot except the two
                                // AV config slots.
                                string propMaxHop = GetAMergedProperty(foundEntity.GetPropertyValue("NetworkID") , MergedProperties.MAX_HOP_COUNT);
                                string propBatteryLife = GetAMergedProperty(foundEntity.GetPropertyValue("NetworkID") , MergedProperties.BATTERY_LIFE);
                                string propNetworkID = GetAMergedProperty(foundEntity.GetPropertyValue("NetworkID") , MergedProperties.NETWORK_ID);
                                string propHWRevision = GetAMergedProperty(foundEntity.GetPropertyValue("NetworkID") , MergedProperties.HW_REVISION);
                                string propMUSession = GetAMergedProperty(foundEntity.GetPropertyValue("NetworkID") , MergedProperties.MU_SESSION_ID);
                                string propAvBaseBattery = GetAMergedProperty(foundEntity.GetPropertyValue("NetworkID") , MergedProperties.AVBASE_BATTERY);
                                // The merged NetworkID property is rebuilt in a fixed order. Bytes
                                // 7 and 8 of the event replace the two AV config slots, and every
                                // other slot keeps its previous merged value. Changing this
                                // argument order changes how GetAMergedProperty reads the values
                                // back.
                                foundEntity.SetPropertyValue("NetworkID" , MergeProperties(
                                     propMaxHop
                                     , propBatteryLife
                                     , propNetworkID
                                     , propAvBaseBattery
                                     , Convert.ToString(Convert.ToInt32(lstByteArray[0][7]))
                                     , Convert.ToString(Convert.ToInt32(lstByteArray[0][8]))
                                     , propHWRevision
                                     , propMUSession));

                                // This must run after the merged property is written, as the
                                // existing comment above requires. It is passed the AV base
                                // battery value that was read before the rewrite.
                                SaveNewValuesForAVBase(strSerialNumberOfDevice , Convert.ToString(Convert.ToInt32(lstByteArray[0][7])) , Convert.ToString(Convert.ToInt32(lstByteArray[0][8])) , propAvBaseBattery);

                                try
                                {
                                    // This refresh is keyed by the entity's SlotNumber property
                                    // rather than a table column, and a failure is ignored.
                                    UpdatePropertiesFormAndRelationshipsForLiveEvents(foundEntity.GetPropertyValue("SlotNumber"));
                                }
                                catch { }

                            }
                        }
                        catch(Exception)
                        {
                            // Rethrowing hands the exception to the outer catch. The AV settings
                            // text already built is then returned without a timestamp, and the
                            // data table refresh and status message are skipped.
                            throw;
                        }
                        #endregion

                        #endregion
                        break;


                }

                // The data table refresh and status message run for every event kind, including
                // ones no case handles, as long as nothing above has thrown.
                RefreshDataTable();

                // The network status message is refreshed after the table, for every event that
                // reaches this point.
                DisplayNetworkStatusMessage();

                // The timestamp is taken from the raw event bytes, not from the local clock. It is
                // only prefixed when there is text to show, so events that produced no message
                // stay empty.
                if(strEventMessage != null && strEventMessage.Length > 0)
                    strEventMessage = objEventManager.GetDateTime(bytEvent).ToString() + ": " + strEventMessage;
            }
            catch(Exception)
            {
            }
            finally
            {

                // This runs even after an exception in the try block. A message built partway and
                // then interrupted is still returned, but without the timestamp prefix, which is
                // only added at the end of the try.
                if(strEventMessage != null && strEventMessage.Length > 0)
                {
                    // Strip trailing line breaks first, then trailing commas, so a message ending
                    // in a delimiter followed by a newline loses both. Null and empty messages are
                    // left as they are.
                    strEventMessage = strEventMessage.TrimEnd(new char[] { '\r', '\n' }).TrimEnd(new char[] { ',' });
                }
            }

            // Reached after the finally block. The early returns inside the Device Found case also
            // pass through that block before leaving.
            return strEventMessage;

        }
        #endregion
    }
}
