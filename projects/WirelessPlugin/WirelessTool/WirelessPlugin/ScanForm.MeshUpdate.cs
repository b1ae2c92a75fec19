/*
 * Runs an over-the-mesh firmware update for one gateway from the scan window, and backs up that
 * gateway's event history first. MUPerformFirmwareUpdate works through a fixed order on the
 * calling thread: security check, history backup, start request, READY wait, device update, second
 * READY wait, binary init, then binary transfer. The history comes from MUHistoryBackup, is
 * exported to a spreadsheet, and is stored by SaveGatewayEventsToEntities. Progress is shown by
 * writing status values into the mesh list of the passed host. The shared flag
 * bIsMeshUpdateInProgress is checked between steps. IsBinaryAnalysisPacketValid depends on
 * ValidateBinaryAnalysis clearing the shared slot-number list first.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Windows.Threading;
using System.Threading;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;
//using Honeywell.WirelessTool.AssetManagement;
//using Honeywell.WirelessTool.FrequencyDiversity;
//using Honeywell.WirelessTool.FrequencyDiversity.WpfApplication;
//using ALTASLib;
//using PlanningEditorInterfaces;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.Bolt;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheAir;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.BAL;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Winform class.
    /// </summary>
    public partial class ScanForm : CustomWindow
    {
        #region Broadcast Commands

        /// <summary>
        /// Used to update device firmware over mesh.
        /// </summary>
        /// <param name="strFilename">BIN File Name.</param>
        /// <param name="wNode">Selected WirelessNode.</param>
        /// <returns>Error Code.</returns>
        /// Modified 13-07-2015: Securing Gateway
        public int MUPerformFirmwareUpdate(WirelessNode wNode, string strFilename, ref Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate.OverTheMeshUpdateWinformHost ObjHost, ref System.Windows.Forms.Button ObjCancelButton)
        {
            // Returns 0 in four cases: success, a cleared progress flag, an already completed
            // mesh, or an exception in the history step. It returns -1 for a refused check or a
            // failed step; the outer catch also turns any other exception into -1. Steps block the
            // calling thread with Thread.Sleep. That means fixed waits: 10 seconds after the start
            // request, up to 2 seconds of retries per retried request, and up to 50 seconds per
            // READY wait.
            try
            {
                //If the gateway selected is either "SAGE_1" or "SAGE_2", then a  check is added to verify whether gateway is having the corresponding version(s) of Firmware capable of supporting Gateway Security.
                if ((null != wNode) && (wNode.Type == NodeType.SAGE_1 || wNode.Type == NodeType.SAGE_2))
                {
                    // Only gateways with a known version string are checked. An empty value or
                    // ToolGlobals.strNA skips the security check, and the update goes ahead.
                    if ((!string.IsNullOrEmpty(wNode.strSoftwareVersion)) && wNode.strSoftwareVersion != ToolGlobals.strNA)
                    {
                        // new Version throws on a string that is not a dotted number, which
                        // reaches the outer catch and returns -1. Gateways below
                        // ToolGlobals.verFirmwareVersion_4_0 skip the key check.
                        Version verControllerFirmwareVersion = new Version(wNode.strSoftwareVersion);
                        if (verControllerFirmwareVersion.CompareTo(ToolGlobals.verFirmwareVersion_4_0) >= 0)
                        {
                            bool bProfileExists;
                            List<byte> AESKey = new List<byte>();
                            //Get AESKey if profile exists. If Profile Exists returns AESKey for active portion. Else none
                            string strAESKey = objSysConfigManager.GetAESKeyIfProfileExists(wNode.SerialNo, out bProfileExists);
                            if (strAESKey != string.Empty)
                            {
                                // The key string is read as hex pairs, two characters per byte, so
                                // "0A1B" gives 0x0A and 0x1B. An odd-length string makes Substring
                                // throw on its last pair, and the outer catch returns -1.
                                for (int iIndex = 0; iIndex < strAESKey.Length; iIndex += 2) // Loop through each byte
                                {
                                    AESKey.Add(Convert.ToByte(strAESKey.Substring(iIndex, 2), 16)); //Extract from Hex and add to list.
                                }
                            }
                            // Both failing branches show a message and return -1: one for a
                            // profile that gave no key bytes, the other for a gateway with no
                            // profile at all.
                            if (bProfileExists)
                            {
                                if (AESKey == null || AESKey.Count == 0)
                                {
                                    System.Windows.Forms.MessageBox.Show(strCreateProfileMessage, "SWIFT Tools", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                    return -1;
                                }
                            }
                            else //No profile exists
                            {
                                System.Windows.Forms.MessageBox.Show(strImportProfileMessage, "SWIFT Tools", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                                return -1;
                            }
                            
                        }
                    }
                }
                // The flag and the device fields are set before the serial check below, so they
                // hold these values even when that check returns -1.
                bIsMeshUpdateInProgress = true;
                //Reset the device 
                device = new Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate.DevicesAttributes();
                //Reset the devices list
                lstDevices = new List<Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate.DevicesAttributes>();
                //If Wireless node is null return with and error
                if (wNode == null || (wNode != null && wNode.SerialNo.Length == 0))
                {
                    return -1;
                }
                int iMUStatus = Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_INFO_UPDATE_TIMEOUT); //Default status as update timeout
                // The host is kept in the OvertheMeshWinhost field. UpdateFirmware receives that
                // field by reference, and all later status writes go through it.
                OvertheMeshWinhost = ObjHost; // Make the winforms host as accessible
                // Finds the mesh whose GatewaySerialNo equals the node's serial. When none
                // matches, FirstOrDefault gives null and IndexOf returns -1, so the status writes
                // guarded by iMeshIndex >= 0 are skipped.
                int iMeshIndex = OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.IndexOf(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.Where(x => x.GatewaySerialNo == wNode.SerialNo.ToString()).FirstOrDefault());
                // This check, and every later one on bIsMeshUpdateInProgress, returns 0 once the
                // flag has been cleared. Clearing it therefore ends the sequence at the next
                // checkpoint without reporting an error.
                if (!bIsMeshUpdateInProgress)
                    return 0;

                if (iMeshIndex >= 0)
                {
                    //update the status to starting
                    OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[iMeshIndex].Status = MeshOverallStatus.UPDATE_STARTING;
                }
                //Backup History
                try
                {
                    // MUHistoryBackup fills this list with one payload per history packet. The
                    // first payload still starts with the gateway time header, and the last ends
                    // with 4 bytes; both are cut off below.
                    List<byte[]> m_objEventEntitiesList = new List<byte[]>();
                    if (MUHistoryBackup(wNode, ref m_objEventEntitiesList))
                    {
                        // The first 7 bytes of the first payload give the gateway clock.
                        // getGatewayTime converts them into gatewayDateTime on the EventManager
                        // that later parses the events.
                        byte[] bGatewayTime = fillGatewayTimeForHistory(m_objEventEntitiesList[0]);
                        DiagnosticView.Business.EventManager m_objEventManager = new DiagnosticView.Business.EventManager();
                        m_objEventManager.gatewayDateTime = m_objEventManager.getGatewayTime(bGatewayTime);

                        // bGatewayTime is reused as a scratch buffer. The first payload loses its
                        // 8 leading bytes, so 20 bytes become 12, taken from source indices 8 to
                        // 19.
                        bGatewayTime = new byte[m_objEventEntitiesList[0].Length - 8];

                        int indexOfUID = 0;
                        for (int i = 8; i < m_objEventEntitiesList[0].Length; i++)
                        {
                            bGatewayTime[indexOfUID] = m_objEventEntitiesList[0][i];
                            indexOfUID++;

                        }

                        // Array lengths are fixed, so the trimmed copy replaces the list entry
                        // instead of the old array being shortened.
                        m_objEventEntitiesList[0] = new byte[bGatewayTime.Length];
                        bGatewayTime.CopyTo(m_objEventEntitiesList[0], 0);

                        // The last payload loses its final 4 bytes, so 30 bytes become 26. With a
                        // single payload both trims hit the same entry, removing 8 leading and 4
                        // trailing bytes.
                        bGatewayTime = new byte[m_objEventEntitiesList[m_objEventEntitiesList.Count - 1].Length - 4];
                        for (int i = 0; i < m_objEventEntitiesList[m_objEventEntitiesList.Count - 1].Length - 4; i++)
                        {
                            bGatewayTime[i] = m_objEventEntitiesList[m_objEventEntitiesList.Count - 1][i];
                        }
                        m_objEventEntitiesList[m_objEventEntitiesList.Count - 1] = new byte[bGatewayTime.Length];
                        bGatewayTime.CopyTo(m_objEventEntitiesList[m_objEventEntitiesList.Count - 1], 0);

                        // The EventManager that received gatewayDateTime is the same instance that
                        // parses the trimmed payloads.
                        List<DiagnosticView.EventEntities> lstEventEntities = m_objEventManager.ParseEvents(m_objEventEntitiesList, false);
                        DiagnosticView.Business.Export m_objExportEvents = new DiagnosticView.Business.Export();
                        // The spreadsheet goes to a HistoryBackup folder under the application
                        // base directory, created on first use. The file name carries the gateway
                        // SLC address and the local time to the second, so two backups of one
                        // gateway share a name only within the same second.
                        string strPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HistoryBackup");
                        if (!Directory.Exists(strPath))
                        {
                            Directory.CreateDirectory(strPath);
                        }

                        int retValue = m_objExportEvents.exportToExcel(strPath + @"\" + @"Honeywell.SWIFTTools_Event Information_GW_SLC_" + wNode.iSLCAddress.ToString() + "_" + DateTime.Now.ToString("yyyy_MM_dd_HH_mm_ss") + ".xls", lstEventEntities);

                        // Only a return of 0 stores the events in the project. A return of -1
                        // stops the update with -1, and any other value continues without saving.
                        if (retValue == 0) // file exported to excel , save into storage
                        {
                            SaveGatewayEventsToEntities(lstEventEntities);
                        }
                        else if(retValue == -1)
                        {
                            // event orotoital not exported
                            System.Windows.Forms.MessageBox.Show("Failed to Retrieve History");
                            return -1;
                        }
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show("Failed to Retrieve History");
                        return -1;
                    }
                }
                catch (System.Exception objEx)
                {
                    // An exception in the backup step shows its message and returns 0, not -1. The
                    // caller sees this the same way as a cleared progress flag.
                    System.Windows.Forms.MessageBox.Show(objEx.Message);                    
                    return 0; //pt1425- user cancel also== gets into this . so return 0
                }
                if (!bIsMeshUpdateInProgress)
                    return 0;
                //MU Start Request
                WirelessPlugin.Log("mufirmwareupgrade", "mufirmwareupgrade", new System.Exception(), enmExceptionType.Info, "MU start Request command");
                // The first start request is followed by a fixed 10-second wait. On failure it is
                // retried up to twice more, 1 second apart, stopping at the first GW_ERR_SUCCESS.
                iMUStatus = MUStartRequest(wNode);
                const int LoopInterval = 10000; //10seconds
                Thread.Sleep(LoopInterval);
                if (iMUStatus != Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_SUCCESS))
                {
                    for (int itry = 0; itry < 2; itry++)
                    {
                        Thread.Sleep(1000);
                        iMUStatus = MUStartRequest(wNode);
                        if (itry == 0 && iMUStatus == Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_SUCCESS))
                        {
                            break;
                        }
                        else
                        {
                            if (iMUStatus == Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_SUCCESS))
                            {
                                break;
                            }
                        }
                    }
                }
                // GW_ERR_INFO_UPDATE_TIMEOUT is accepted alongside success, so only other codes
                // stop the update here.
                if (!(iMUStatus == Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_INFO_UPDATE_TIMEOUT) || iMUStatus == Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_SUCCESS)))
                {
                    return -1;
                }
                
                if (!bIsMeshUpdateInProgress)
                    return 0;
                // From here the cancel button stays hidden through the reboot waits and the device
                // steps.
                ObjCancelButton.Visible = false;
                //Gateway reboot
                WirelessNode wNodeReboot = wNode;
                // scanOffON is called with true before the READY wait, and with false only after
                // the wait ends with the gateway READY.
                WirelessPlugin.objScanForm.scanOffON(true);
                if (wNodeReboot != null)
                {
                    // A node that is not READY is re-read by serial every 5 seconds, at most 10
                    // times (about 50 seconds). If the last read returns null, the READY check
                    // below is skipped and the sequence goes on.
                    if ((wNodeReboot.State != NodeState.READY))
                    {
                        int iWaitLoop = 0;
                        do
                        {
                            Thread.Sleep(5000);
                            wNodeReboot = giveGatewayNode(wNode.SerialNo);
                            iWaitLoop = iWaitLoop + 1;
                            if (wNodeReboot != null)
                            {
                                if (wNodeReboot.State == NodeState.READY)
                                {
                                    break;
                                }
                            }
                        } while (iWaitLoop < 10);
                    }
                }
                if (wNodeReboot != null)
                {
                    if (wNodeReboot.State != NodeState.READY)
                    {
                        return -1;
                    }
                }
                WirelessPlugin.objScanForm.scanOffON(false);

                if (!bIsMeshUpdateInProgress)
                    return 0;
                //Device firmware upgrade
                bool bDeviceInitiationSuccessFlag = false;
                ObjCancelButton.Visible = false;
                // The mesh index is looked up again after the wait, rather than reusing the value
                // found before the history step.
                iMeshIndex = OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.IndexOf(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.Where(x => x.GatewaySerialNo == wNode.SerialNo.ToString()).FirstOrDefault());
                if (iMeshIndex >= 0)
                {
                    // Within that mesh, the device whose SerialNo equals the gateway's own serial
                    // is the one updated, and it is the only entry placed in lstDevices.
                    int iDeviceIndex = OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[iMeshIndex].DevicesInRange.IndexOf(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[iMeshIndex].DevicesInRange.Where(x => x.SerialNo == wNode.SerialNo.ToString()).FirstOrDefault());
                    //Finding the device serialnumber based
                    if (iDeviceIndex >= 0)
                    {
                        // bIsFirmwareUpdateProgress is true only around the UpdateFirmware call.
                        // Its result lands in the iRetValue field, and the device field is then
                        // written back into the same slot of DevicesInRange.
                        WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress = true;
                        device = OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[iMeshIndex].DevicesInRange[iDeviceIndex];
                        lstDevices.Add(device);
                        bDeviceInitiationSuccessFlag = true;
                        //Pass on the device to the perform firmware update method
                        iRetValue = UpdateFirmware(ref lstDevices, ref OvertheMeshWinhost);
                        OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[iMeshIndex].DevicesInRange[iDeviceIndex] = device;
                        WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress = false;
                    }
                }
                if (!bIsMeshUpdateInProgress)
                    return 0;
                // The second reboot wait runs only when that device was found. A nonzero
                // UpdateFirmware result stops the sequence with -1 before the wait.
                if (bDeviceInitiationSuccessFlag)
                {
                    if (iRetValue != 0)
                    {
                        return -1;
                    }

                    //Gateway reboot
                    ObjCancelButton.Visible = false;
                    // Same polling as the first reboot wait: up to 10 reads, 5 seconds apart. It
                    // returns -1 if the gateway is still not READY, and a null last read skips
                    // that check.
                    WirelessNode wNodeRebooted = wNode;
                    WirelessPlugin.objScanForm.scanOffON(true);
                    if (wNodeRebooted != null)
                    {
                     if (wNodeRebooted.State != NodeState.READY)
                    {
                            int iWaitLoop = 0;
                    do
                    {
                                Thread.Sleep(5000);
                                wNodeRebooted = giveGatewayNode(wNode.SerialNo);
                                iWaitLoop = iWaitLoop + 1;
                                if (wNodeRebooted!=null)
                                if (wNodeRebooted.State == NodeState.READY)
                                {
                                    break;
                                }
                    }
                            while (iWaitLoop < 10);
                        }
                    }
                    if (wNodeRebooted!=null)
                {
                    if (wNodeRebooted.State != NodeState.READY)
                    {
                        return -1;
                    }
                }
                    WirelessPlugin.objScanForm.scanOffON(false);
                }
                if (!bIsMeshUpdateInProgress)
                    return 0;
                // When every device in the mesh reports a completed status accepted by this
                // condition, the update stops here and returns 0 without sending the binary. The
                // mesh is first marked UPDATE_COMPLETED, the session flags on objScanForm are
                // cleared, and the version combo box is re-enabled. All returns true for an empty
                // device list, so a mesh with no devices also ends here. A -1 iMeshIndex makes
                // this indexing throw, and the outer catch returns -1.
                if (OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[iMeshIndex].DevicesInRange.All(dev =>
                     ((dev.type != NodeType.SAGE_1 || dev.type != NodeType.SAGE_2 || dev.type != NodeType.Sensor_Gateway) &&
                     dev.RFStatus == DeviceStatus.UPDATE_COMPLETED) || ((dev.type != NodeType.SAGE_1 || dev.type != NodeType.SAGE_2) &&
                     (dev.RFStatus == DeviceStatus.UPDATE_COMPLETED || dev.RFStatus == DeviceStatus.OTA_COMPLETED)) || (dev.type == NodeType.Sensor_Gateway &&
                     dev.RFStatus == DeviceStatus.TRANSFER_COMPLETED)))
                    {
                        OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[iMeshIndex].Status = MeshOverallStatus.UPDATE_COMPLETED;
                        WirelessPlugin.objScanForm.bIsMeshUpdateInProgress = false;
                        WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress = false;
                        WirelessPlugin.objScanForm.bIsMUSessionValid = false;
                        OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.cmbBoxFirmwareVersion.IsEnabled = true;
                        return 0;
                    }
                    if (!bIsMeshUpdateInProgress)
                        return 0;
                    //MU download of binary init
                    WirelessPlugin.Log("mufirmwareupgrade", "mufirmwareupgrade", new System.Exception(), enmExceptionType.Info, "MU Init command");
                    // The binary init request uses the same two extra tries, 1 second apart, as
                    // the start request, but without the 10-second wait. It again accepts
                    // GW_ERR_INFO_UPDATE_TIMEOUT as well as success.
                    iMUStatus = MUDownloadBinaryInitRequest(strFilename, wNode);
                    if (iMUStatus != Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_SUCCESS))
                    {
                        for (int itry = 0; itry < 2; itry++)
                        {
                            Thread.Sleep(1000);
                            iMUStatus = MUDownloadBinaryInitRequest(strFilename, wNode);
                            if (itry == 0 && iMUStatus == Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_SUCCESS))
                            {
                                break;
                            }
                            else
                            {
                                if (iMUStatus == Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_SUCCESS))
                                {
                                    break;
                                }
                            }
                        }
                    }
                    if (!(iMUStatus == Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_INFO_UPDATE_TIMEOUT) || iMUStatus == Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_SUCCESS)))
                    {                      
                        return -1;
                    }
                if (!bIsMeshUpdateInProgress)
                    return 0;
                    //MU download of binary: called last for actual firmware upgrade process of a device
                    WirelessPlugin.Log("mufirmwareupgrade", "mufirmwareupgrade", new System.Exception(), enmExceptionType.Info, "MU Binary Transfer command");
                    if (iMeshIndex >= 0)
                    {
                        // The mesh is shown as TRANSFERING_BINARY. Application.DoEvents then
                        // processes pending window messages so the new status can be drawn before
                        // the transfer call blocks.
                        OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[iMeshIndex].Status = MeshOverallStatus.TRANSFERING_BINARY;
                    }
                    System.Windows.Forms.Application.DoEvents();	// give something back to the process to do
                    iMUStatus = MUSendBinaryToGateway(wNode, strFilename);
                    if (!(iMUStatus == Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_INFO_UPDATE_TIMEOUT) || iMUStatus == Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_SUCCESS)))
                    {
                        // Only a transfer result of exactly -1 marks the mesh as ERROR. Other
                        // failing codes return -1 and leave the status at TRANSFERING_BINARY.
                        if (iMeshIndex >= 0 && iMUStatus == -1)
                        {
                            OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[iMeshIndex].Status = MeshOverallStatus.ERROR;
                        }

                        return -1;
                    }
                    return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }
        private void SaveGatewayEventsToEntities(List<DiagnosticView.EventEntities> lstEventEntities)
        {
            // Replaces the active project's stored gateway events with the given list. A null list
            // returns before anything is touched, while an empty list clears the stored events and
            // adds none.
            if(lstEventEntities == null)
            {
                return ;
            }
            m_objRootEntity = WirelessPlugin.m_objIProjectMgr.GetActiveProject();
            //get the diagnostic entities
            Entity objDiagnosticViewsEntity = m_objRootEntity.EntityCollection.GetEntity("DiagnosticView");
            Entity objGatewayEventEntity = objDiagnosticViewsEntity.EntityCollection.GetEntity("GatewayEvents");

            // The m_objIProjectMgr field is refreshed from the plugin infrastructure before
            // LoadEntity and is used for every create and add below. The project root above is
            // read through WirelessPlugin.m_objIProjectMgr instead.
            m_objIProjectMgr = WirelessPlugin.m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
            m_objIProjectMgr.LoadEntity(ref objGatewayEventEntity);
            // ProjectId and Id of the loaded GatewayEvents entity become the owner ids for each
            // CreateEntity call below.
            string strProjectId = objGatewayEventEntity.GetPropertyValue("ProjectId");
            string strEntityId = objGatewayEventEntity.GetPropertyValue("Id");

            //Delete Previous Events from Storage
            objGatewayEventEntity.EntityCollection.Clear();

            //Enter Events to the Storage
            foreach (var objEventEntity in lstEventEntities)
            {
                // Each field of an event becomes its own row, repeating the event's number, code
                // and time. The Description holds "key:value", with '<' added on the first row and
                // '>' on the last. So fields A:1, B:2, C:3 give "A:1<", "B:2" and "C:3>", and a
                // single field gives "A:1<>".
                int index = -1;
                if (objEventEntity.Fields.Count > 0)
                {
                    foreach (var item in objEventEntity.Fields.Keys)
                    {
                        index++;
                        DiagnosticView.DiagnosticViewEntitiesTypeCodes enumDiagnosticViewEntitiesTypeCodes = DiagnosticView.DiagnosticViewEntitiesTypeCodes.DIAG_EVENT_ENTITY;
                        // Parsing the enum's own name and converting it yields the integer value
                        // of DIAG_EVENT_ENTITY. A null from CreateEntity skips that row.
                        Entity objEntity = m_objIProjectMgr.CreateEntity(strProjectId, strEntityId, Convert.ToInt32(Enum.Parse(typeof(DiagnosticView.DiagnosticViewEntitiesTypeCodes), enumDiagnosticViewEntitiesTypeCodes.ToString())), true);
                        if (objEntity != null)
                        {
                            objEntity.SetPropertyValue("EventNumber", objEventEntity.EventId);
                            objEntity.SetPropertyValue("Event Code", objEventEntity.EventName);
                            objEntity.SetPropertyValue("DateTime", objEventEntity.TimeStamp.ToString());
                            if (index == 0 && index == objEventEntity.Fields.Keys.Count - 1)
                                objEntity.SetPropertyValue("Description", item.ToString() + ":" + objEventEntity.Fields[item] + "<" + ">");
                            else if (index == 0)
                                objEntity.SetPropertyValue("Description", item.ToString() + ":" + objEventEntity.Fields[item] + "<");
                            else if (index == objEventEntity.Fields.Keys.Count - 1)
                                objEntity.SetPropertyValue("Description", item.ToString() + ":" + objEventEntity.Fields[item] + ">");
                            else
                                objEntity.SetPropertyValue("Description", item.ToString() + ":" + objEventEntity.Fields[item]);
                            m_objIProjectMgr.AddToParent(objEntity, objGatewayEventEntity);
                        }
                    }
                }
                else
                {
                    // An event with no fields still gets one row, whose Description is just "<>",
                    // so it keeps the same bracket markers.
                    DiagnosticView.DiagnosticViewEntitiesTypeCodes enumDiagnosticViewEntitiesTypeCodes = DiagnosticView.DiagnosticViewEntitiesTypeCodes.DIAG_EVENT_ENTITY;
                    Entity objEntity = m_objIProjectMgr.CreateEntity(strProjectId, strEntityId, Convert.ToInt32(Enum.Parse(typeof(DiagnosticView.DiagnosticViewEntitiesTypeCodes), enumDiagnosticViewEntitiesTypeCodes.ToString())), true);
                    if (objEntity != null)
                    {
                        objEntity.SetPropertyValue("EventNumber", objEventEntity.EventId);
                        objEntity.SetPropertyValue("Event Code", objEventEntity.EventName);
                        objEntity.SetPropertyValue("DateTime", objEventEntity.TimeStamp.ToString());                       
                        objEntity.SetPropertyValue("Description", "<" + ">");
                        m_objIProjectMgr.AddToParent(objEntity, objGatewayEventEntity);
                    }
                }
            }
        }

        private byte[] fillGatewayTimeForHistory(byte[] bHistorData)
        {
            // Copies the first 7 bytes of a history payload. A null or shorter payload throws
            // inside the try, and null is returned.
            try
            {
                byte[] bGatewayTime = new byte[7];

                // to calculate gateway time we take only first 7 bytes from history packets  
                // The time in Going to this functionality is given in Bytes
                // SS, MM, HH, DD, MnMn, MnMn, YY
                for (int element = 0; element < 7; element++)
                {
                    bGatewayTime[element] = bHistorData[element];
                }

                return bGatewayTime;
            }
            catch (Exception exp)
            {
                return null;
            }
        }

        public bool MUHistoryBackup(WirelessNode wNode, ref List<byte[]> m_objEventEntitiesList)
        {
            // Requests the gateway's event history and returns true with one payload per event
            // packet. The port must open, and more than two response packets are needed. Any
            // exception, a port that fails to open, or too few packets return false without
            // assigning m_objEventEntitiesList.
            try
            {

                // Both shared SLC mapping lists are cleared before the request, so entries from an
                // earlier history read are not carried into this one.
                WirelessPlugin.lstIndexToSerialNumSLCMapping.Clear();

                if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
                {
                    WirelessPacket ObjWirelessPacket = new WirelessPacket();
                    ObjWirelessPacket.MessageType = (MessageType)IsaComm.ComValueTypes.MESSAGE_TYPE.HISTORY_REQUEST;
                    DiagnosticParsing Diagnosticparse = DiagnosticParsing.BACKUP;
                    ObjWirelessPacket.NodeType = wNode.Type;
                    ObjWirelessPacket.SerialNo = wNode.SerialNo;
                    List<WirelessPacket> LstResponse = new List<WirelessPacket>();

                    DiagnosticView.Business.EventManager.indexToSlcAddressMapping.Clear();
                    List<WirelessPacket> LstResponsepackets = new List<WirelessPacket>();
                    System.Windows.Forms.Application.DoEvents();
                    //History is a large transaction and the retry is also saved.
                    EResult objEResult = m_objCommMgrLocal.SendPacket(ObjWirelessPacket, 600, 300, 10, out LstResponsepackets, Diagnosticparse);
                    System.Windows.Forms.Application.DoEvents();
                    if (objEResult != EResult.SUCCESS || (LstResponsepackets != null && LstResponsepackets.Count == 0))
                    {
                        LstResponsepackets = new List<WirelessPacket>();
                        System.Windows.Forms.Application.DoEvents();
                        objEResult = m_objCommMgrLocal.SendPacket(ObjWirelessPacket, 800, 300, 10, out LstResponsepackets, Diagnosticparse);
                        System.Windows.Forms.Application.DoEvents();
                    }

                    if (objEResult != EResult.SUCCESS || (LstResponsepackets != null && LstResponsepackets.Count == 0))
                    {
                        LstResponsepackets = new List<WirelessPacket>();
                        System.Windows.Forms.Application.DoEvents();
                        objEResult = m_objCommMgrLocal.SendPacket(ObjWirelessPacket, 1000, 300, 10, out LstResponsepackets, Diagnosticparse);
                        System.Windows.Forms.Application.DoEvents();
                    }
                    List<WirelessPacket> LstGatewayPackets = new List<WirelessPacket>();
                    if (objEResult == EResult.SUCCESS && LstResponsepackets != null && LstResponsepackets.Count > 2)
                    {

                        //Dont add the first packet.
                        for (int i = 1; i < LstResponsepackets.Count; i++)
                        {
                            // Packet 1 carries a 7-byte time and one more byte before its event
                            // data, so its marker is read at Payload[8]. When merged, it is
                            // rebuilt as the time, byte 7 set to 123, and the first split packet.
                            // The rest are inserted right after it and checked on the next passes.
                            if (i == 1)
                            {
                                int count = 8;

                                if ((Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents)Enum.Parse(typeof(Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents), LstResponsepackets[i].Payload[count].ToString()) == Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.NEW_MERGED_PACKET)
                                {
                                    byte[] bTime = new byte[7];
                                    WirelessPacket ObjWirelessPacket1 = new WirelessPacket();
                                    for (int index = 0; index < bTime.Length; index++)
                                    {
                                        bTime[index] = LstResponsepackets[i].Payload[index];
                                    }

                                    // For a 40-byte packet 1, the body is bytes 8 to 39 (32
                                    // bytes). The rebuilt packet is then 8 bytes plus the first
                                    // split packet's length.
                                    ObjWirelessPacket1.Payload = new byte[LstResponsepackets[i].Payload.Length - 8];


                                    //Create a new packet without time removing the time stamp for processing.
                                    int count1 = 0;
                                    for (int k = 8; k < LstResponsepackets[i].Payload.Length; k++)
                                    {
                                        ObjWirelessPacket1.Payload[count1] = LstResponsepackets[i].Payload[k];
                                        count1++;
                                    }
                                    LstGatewayPackets = HistoryRelatedCommonFunctions.GetIndividualPackets(ObjWirelessPacket1, i);

                                    if (LstGatewayPackets.Count > 0)
                                    {
                                        LstResponsepackets[i].Payload = new byte[LstGatewayPackets[0].Payload.Length + 8];
                                        for (int index = 0; index < bTime.Length; index++)
                                        {
                                            LstResponsepackets[i].Payload[index] = bTime[index];
                                        }
                                        LstResponsepackets[i].Payload[7] = 123;
                                        int index1 = 0;
                                        for (int index = 8; index < LstResponsepackets[i].Payload.Length; index++)
                                        {
                                            LstResponsepackets[i].Payload[index] = LstGatewayPackets[0].Payload[index1];
                                            index1++;
                                        }
                                        LstGatewayPackets.RemoveAt(0);
                                    }

                                    if (LstGatewayPackets.Count < 1)
                                    {
                                        continue;
                                    }

                                    else
                                    {
                                        LstResponsepackets.InsertRange(i + 1, LstGatewayPackets);
                                        continue;
                                    }
                                }
                            }

                            // Other packets hold the marker in Payload[0]. A merged packet is
                            // replaced by its split packets, and the loop then moves past the
                            // first of them. A merged packet that yields nothing is removed, and i
                            // steps back so the packet sliding into its place is checked.
                            if ((Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents)Enum.Parse(typeof(Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents), LstResponsepackets[i].Payload[0].ToString()) == Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.NEW_MERGED_PACKET)
                            {
                                LstGatewayPackets = HistoryRelatedCommonFunctions.GetIndividualPackets(LstResponsepackets[i], i);

                                if (LstGatewayPackets.Count > 0)
                                {
                                    LstResponsepackets.RemoveAt(i);
                                    LstResponsepackets.InsertRange(i, LstGatewayPackets);
                                }
                                else
                                {
                                    LstResponsepackets.RemoveAt(i);
                                    i--;
                                }
                            }
                        }

                        // Payloads are copied from index 1, so the first response packet is left
                        // out. Packet 1, still carrying its time header, becomes entry 0 for the
                        // caller.
                        m_objEventEntitiesList = new List<byte[]>();

                        for (int i = 1; i < LstResponsepackets.Count; i++)
                        {
                            m_objEventEntitiesList.Add(LstResponsepackets[i].Payload);
                        }
                        return true;
                    }


                    return false;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }
        /******************************************************************/
        ///	@short		Checks if link loss has occurred 
        /******************************************************************/
        private bool WasTherePartialLinkLoss(WirelessPacket packet, byte[] bytearrSubPacket)
        {
            // Reads bit 6 (mask 0x40) of sub-packet byte 5 by formatting it in binary and
            // left-padding to 8 characters, so bits[1] is the second-highest bit. For 0x45,
            // Convert gives "1000101", padding makes "01000101", and bits[1] is '1', so the result
            // is true. A null or short sub-packet throws inside the try and yields false.
            try
            {
                // check for link loss
                string bits = Convert.ToString(bytearrSubPacket[5], 2);
                int length = 8 - bits.Length;
                for (int index = 0; index < length; index++)
                {
                    bits = "0" + bits;
                }
                if (bits[1].ToString().Equals("1"))
                {
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Copy the wireless packet header information
        /// </summary>
        /// <param name="fromPacket">
        /// Packet to be copied from.
        /// </param>
        /// <param name="toPacket">
        /// Packet to be copied into.
        /// </param>
        private void CopyHeader(WirelessPacket fromPacket, ref WirelessPacket toPacket)
        {
            // Copies serial number, node type, node state and message type, but not the payload.
            // Exceptions are swallowed, so a null source leaves the target as it was.
            try
            {
                toPacket.SerialNo = fromPacket.SerialNo;
                toPacket.NodeType = fromPacket.NodeType;
                toPacket.NodeState = fromPacket.NodeState;
                toPacket.MessageType = fromPacket.MessageType;
            }
            catch 
            { 
            }
        }

        /// <summary>
        /// Used to get the status of the mesh update process.
        /// </summary>
        /// <param name="wNode">
        /// Gateway wirelessnode
        /// </param>
        /// <returns>
        /// </returns>
        public int MUStatusUpdateRequest(Honeywell.WirelessTool.WirelessInterfaces.WirelessNode wNode)
        {
            // Sends a DIAGNOSTICS_REQUEST parsed as FIRMWAREUPDATEINFO, and only the send result
            // decides the return. SUCCESS gives GW_ERR_SUCCESS, while any other result or an
            // exception, including a null node, gives -1.
            try
            {
                WirelessPacket packet = new WirelessPacket();
                packet.MessageType = (MessageType)IsaComm.ComValueTypes.MESSAGE_TYPE.DIAGNOSTICS_REQUEST;
                packet.SerialNo = wNode.SerialNo;
                packet.NodeType = wNode.Type;
                List<WirelessPacket> response = new List<WirelessPacket>();
                DiagnosticParsing diagFlag = DiagnosticParsing.FIRMWAREUPDATEINFO;
                if (m_objCommMgrLocal.SendPacket(packet, 800, 2000, 10, out response, diagFlag) == EResult.SUCCESS)
                {
                    return Convert.ToInt32(CommonFunctions.ErrorCodes.GW_ERR_SUCCESS);
                }
                else
                    return -1;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Used to validate the binary analysis.
        /// </summary>
        /// <param name="lstResponse">List of response bytes.</param>
        /// <returns></returns>
        private bool ValidateBinaryAnalysis(List<WirelessPacket> lstResponse)
        {
            try
            {
                // lstbyteSlotNumbers is emptied first because IsBinaryAnalysisPacketValid records
                // each slot there and rejects repeats, so duplicates are found within one response
                // list only. Checking starts at index 2. Null packets and null payloads are passed
                // over, and the first invalid packet or any exception returns false.
                lstbyteSlotNumbers.Clear();
                for (int iBinaryAnalysisResponse = 2; iBinaryAnalysisResponse < lstResponse.Count; iBinaryAnalysisResponse++)
                {
                    if (lstResponse[iBinaryAnalysisResponse] != null)
                    {
                        if (lstResponse[iBinaryAnalysisResponse].Payload != null)
                        {
                            if (!IsBinaryAnalysisPacketValid(lstResponse[iBinaryAnalysisResponse].Payload))
                            {
                                return false;
                            }
                        }
                    }  
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Used to validate the binary analysis packet.
        /// </summary>
        /// <param name="bytearrPayload">Packet Payload</param>
        /// <returns>Status: True - Valid Packet. False - Invalid Packet.</returns>
        private bool IsBinaryAnalysisPacketValid(byte[] bytearrPayload)
        {
            // A payload is valid only when three things hold: byte 6 is one of the listed node
            // types, byte 0 (the slot number) has not been seen since the last clear, and bytes 7,
            // 9 and PARENT3_SLOT are not all zero. For example, two payloads both with byte 0
            // equal to 5 make the second return false. A payload too short for these indices
            // throws and returns false.
            try
            {
                if (bytearrPayload == null)
                    return false;
                switch (bytearrPayload[6])
                {
                    case (byte)NodeType.SAGE_1:
                    case (byte)NodeType.SAGE_2:
                    case (byte)NodeType.SENSOR:
                    case (byte)NodeType.SENSOR_PARTIAL:
                    case (byte)NodeType.Sensor_Gateway:
                    case (byte)NodeType.UAP_PAGER:
                    case (byte)NodeType.UAP_IDC_PAGER:
                    case (byte)NodeType.UAP_NOTIFY_PAGER:
                    case (byte)NodeType.UAP_STROBE_LIGHT:
                    case (byte)NodeType.UAP_PHONE:
                    case (byte)NodeType.ISA100Gateway:
                    case (byte)NodeType.UAP_VALVE:
                    case (byte)NodeType.UAP_ORION:
                    case (byte)NodeType.UAP_ORION_VALVE:
                    case (byte)NodeType.UAP_UDC_VALVE:
                    case (byte)NodeType.UAP_ORION_PRIME_ALPHA:
                    case (byte)NodeType.UAP_AUDIBLE_ALARM:
                    case (byte)NodeType.UAP_VOICE:
                    case (byte)NodeType.HART:
                    case (byte)NodeType.UAP_SCAN_LINK:
                    case (byte)NodeType.UAP_BACLINK:
                    case (byte)NodeType.UAP_ORION_PRO_ALPHA:
                    case (byte)NodeType.UAP_SCAN_LINK_2:
                        {
                            //SlotNumber.Orion Pro Valid validation. Updated: 18-03-2016
                            if (lstbyteSlotNumbers.Contains(bytearrPayload[0]))
                            {
                                return false;
                            }
                            // The slot is recorded before the zero check, so a payload rejected
                            // for all-zero bytes still takes up its slot number.
                            lstbyteSlotNumbers.Add(bytearrPayload[0]);
                            // PersonalityAndRFState
                            if (bytearrPayload[7] == 0 &&
                                bytearrPayload[9] == 0 &&
                                bytearrPayload[DiagnosticView.NetworkTopologyResponsePayloadIndices.PARENT3_SLOT] == 0)
                            {
                                return false;
                            }
                            break;
                        }
                    default:
                        return false;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }
        #endregion




    }
}
