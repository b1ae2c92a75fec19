/*
 * Decodes an over-the-mesh firmware update status payload received for one gateway and shows it in
 * the update view. MUParseStatusBytes first moves itself onto the UI thread. It then reads an
 * overall status byte, a two-byte checksum, three 56-bit device maps (present, updated, failed)
 * and up to four slot numbers of devices in progress. The results are packed into a
 * GatewayMeshUpgradeDetailsClass and applied to the matching MeshesInRange entry: overall status,
 * device count, percent complete, and a status and icon for each slot. When the mesh reports
 * completion, a summary box is shown once. State is shared with the rest of the form through flags
 * such as bIsMeshUpdateInProgress, IsMeshSummaryPopUpAlreadyShown and
 * IsMeshUpgradeParseInProgress, and the method returns false whenever a step throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;
//using wdc = Honeywell.WirelessTool.WirelessDataCommunication;

//using Honeywell.WirelessTool.WirelessDataCommunication;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Security.Permissions;
using Honeywell.WirelessTool.WirelessPlugin;
using ToolFramework;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate;



namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : CustomWindow
    {
        /// <summary>
        /// Returns true only when parsing, the view update and the summary step all finish on the
        /// UI thread. iStartCounter is the index just before the status byte. With iStartCounter 0,
        /// the status is byte 1 and the checksum is bytes 2-3. The present, updated and failed maps
        /// are bytes 4-10, 11-17 and 18-24, byte 25 is skipped, and slot numbers start at byte 26.
        /// So the payload needs at least 27 bytes, or the parse throws and false is returned.
        /// </summary>
        public bool MUParseStatusBytes(byte[] bytearrPayload, string serialNo, int iStartCounter)
        {
            try
            {
                if (InvokeRequired)
                {

                    // Off the UI thread, the same method is run again synchronously on the form's
                    // thread through a delegate with the same arguments, because the work below
                    // touches controls.
                    MUParseStatusBytesCallBack d = new MUParseStatusBytesCallBack(MUParseStatusBytes);

                    Invoke(d, new object[] { bytearrPayload, serialNo, iStartCounter });
                }
                else
                {
                    // Fresh maps for each call, from slot index to a flag. The first three get
                    // keys 0 to 55 from the bitmaps; CurrentDevices holds only the slot numbers
                    // read from the tail, each with true.
                    Dictionary<int, Boolean> deviceCount = new Dictionary<int, bool>();
                    Dictionary<int, Boolean> UpdatedDevices = new Dictionary<int, bool>();
                    Dictionary<int, Boolean> FailedDevices = new Dictionary<int, bool>();
                    Dictionary<int, Boolean> CurrentDevices = new Dictionary<int, bool>();

                    // This Byte response field would give overall the status of the update process inside a mesh form.
                    MeshOverallStatus overallMeshUpgradeStatus = MeshOverallStatus.READY;

                    #region Parse the Payload for Mesh Gateway upgrade status

                    try
                    {
                        string strMacId = serialNo;

                        // Steps past the byte at the given start index, so the status byte is read
                        // from the next position.
                        iStartCounter += 1;

                        // Only a value that matches a MeshOverallStatus member is taken. Otherwise
                        // the else branch still skips the byte, so the checksum is read from the
                        // same offset either way.
                        if (Enum.IsDefined(typeof(MeshOverallStatus), Convert.ToInt32(bytearrPayload[iStartCounter])))
                        {
                            // Parsing the byte's decimal text yields its numeric value, which is
                            // cast to the enum; the post-increment moves to the first checksum
                            // byte.
                            overallMeshUpgradeStatus = (MeshOverallStatus)short.Parse(bytearrPayload[iStartCounter++].ToString());

                            if (overallMeshUpgradeStatus == MeshOverallStatus.busy)
                            {
                                // A busy gateway clears the update-commands flag on the form held
                                // by WirelessPlugin.objScanForm, while the mesh progress and
                                // session flags are left as they are.
                                WirelessPlugin.objScanForm.bIsUpdateCommandsInProgress = false;
                            }
                            else if (overallMeshUpgradeStatus == MeshOverallStatus.handledByTool ||
                                    overallMeshUpgradeStatus == MeshOverallStatus.interrupted ||
                                    overallMeshUpgradeStatus == MeshOverallStatus.systemError ||
                                    overallMeshUpgradeStatus == MeshOverallStatus.updateFailed)
                            {
                                // On these four outcomes both the progress and session flags are
                                // cleared, and the firmware version choice in the hosted control
                                // is enabled again.
                                WirelessPlugin.objScanForm.bIsMeshUpdateInProgress = false;
                                WirelessPlugin.objScanForm.bIsMUSessionValid = false;
                                OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.cmbBoxFirmwareVersion.IsEnabled = true;
                            }
                        }
                        else
                        {
                            iStartCounter += 1;
                            overallMeshUpgradeStatus = MeshOverallStatus.READY;
                        }

                        // The two bytes after the status are turned into hex text. Bytes 0x1A and
                        // 0x2B give "1A-2B" from BitConverter, then "1A 2B" after the dash
                        // replacement, stored in the form's Checksum member.
                        byte[] bytearrCheckSum = new byte[2];
                        for (int index = 0; index < 2; index++)
                        {
                            bytearrCheckSum[index] = bytearrPayload[iStartCounter++];
                        }
                        Checksum = BitConverter.ToString(bytearrCheckSum);
                        Checksum = Checksum.Replace("-", " ");

                        // Bitmap parsing uses its own index, so iStartCounter is not moved from
                        // here on.
                        int mapIndexStart = iStartCounter;
                        int mapIndex = 0;
                        for (int i = mapIndexStart; i < mapIndexStart + 7; i++)
                        {
                            // Each byte becomes a bit string read from character 7 down to 0, so
                            // the last character gets the lowest key and byte k of the map fills
                            // keys 8k to 8k+7. For a string "00000101", keys 0 and 2 of that byte
                            // are true. The string must hold at least eight characters, or
                            // indexing throws and the parse returns false.
                            string str = WirelessPlugin.ConvertToEightBitsString(Convert.ToString(bytearrPayload[i], 2));

                            for (int j = 7; j >= 0; j--)
                            {
                                deviceCount.Add(mapIndex++, str[j] == '1');
                            }
                        }

                        // Second seven-byte map, same layout, filling the updated flags.
                        mapIndexStart = mapIndexStart + 7;
                        mapIndex = 0;
                        for (int i = mapIndexStart; i < mapIndexStart + 7; i++)
                        {
                            String str2 = WirelessPlugin.ConvertToEightBitsString(Convert.ToString(bytearrPayload[i], 2));
                            for (int j = 7; j >= 0; j--)
                            {
                                UpdatedDevices.Add(mapIndex++, str2[j] == '1');
                            }
                        }

                        // Third seven-byte map, same layout, filling the failed flags.
                        mapIndexStart = mapIndexStart + 7;
                        mapIndex = 0;
                        for (int i = mapIndexStart; i < mapIndexStart + 7; i++)
                        {
                            string str3 = WirelessPlugin.ConvertToEightBitsString(Convert.ToString(bytearrPayload[i], 2));
                            for (int j = 7; j >= 0; j--)
                            {
                                FailedDevices.Add(mapIndex++, str3[j] == '1');
                            }
                        }

                        mapIndexStart = mapIndexStart + 7;
                        // One byte after the failed map is passed over before the slot list.
                        mapIndexStart = mapIndexStart + 1;

                        // Up to four slot numbers of devices in progress are read. A value of 255
                        // is not recorded, and a slot already present is not added twice, so a
                        // repeated number cannot make Add throw.
                        for (int i = 0; i < 4; i++)
                        {
                            if (short.Parse(bytearrPayload[mapIndexStart].ToString()) != 255)
                            {
                                if (!CurrentDevices.Keys.Contains(short.Parse(bytearrPayload[mapIndexStart].ToString())))
                                {
                                    CurrentDevices.Add(short.Parse(bytearrPayload[mapIndexStart++].ToString()), true);      
                                }

                            }
                        }
                    }
                    catch (Exception)
                    {
                        // A read past the end of the payload, or any other parse error, ends the
                        // call with false before the view is touched.
                        return false;
                    }

                    #endregion

                    #region Fill the grid with values to the corresponding devices in the mesh

                    // deviceCountToUpdate stays 0 unless the gateway is found and reports present
                    // devices; the summary below uses it as well.
                    int deviceCountToUpdate = 0;
                    int selectedIndex = -1;
                    try
                    {
                        // Collects the parsed maps and status in one object; the view updates
                        // below read their counts from it.
                        GatewayMeshUpgradeDetailsClass objMeshUpgradeDetails = new GatewayMeshUpgradeDetailsClass();
                        objMeshUpgradeDetails.OverallStatus = overallMeshUpgradeStatus;
                        objMeshUpgradeDetails.GatewaySerialNo = serialNo;
                        objMeshUpgradeDetails.MUCurrentSTATUS = CurrentDevices;
                        objMeshUpgradeDetails.MUFailedSTATUS = FailedDevices;
                        objMeshUpgradeDetails.MUUpdatedSTATUS = UpdatedDevices;
                        objMeshUpgradeDetails.MUDeviceCount = deviceCount;

                        if (OvertheMeshWinhost != null)
                        {
                            // Finds the mesh entry whose gateway serial matches. With no match,
                            // FirstOrDefault gives null and IndexOf returns -1, which skips the
                            // update block.
                            selectedIndex = OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.IndexOf(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.Where(i => i.GatewaySerialNo == serialNo).FirstOrDefault());
                        }


                        if (objMeshUpgradeDetails != null && selectedIndex > -1)
                        {
                            OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].Status = objMeshUpgradeDetails.OverallStatus;
                            // DevicesCount is the number of set bits in the present map, shown as
                            // text.
                            OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesCount = Convert.ToString(objMeshUpgradeDetails.MUDeviceCount.Count(i => i.Value));
                            OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].SelectedGateway = true;

                            if (objMeshUpgradeDetails.MUDeviceCount.Count(i => i.Value) > 0)
                            {
                                OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].ProgressUpdateGoingOn = System.Windows.Visibility.Visible;
                                // Counts the listed devices of type Node; this count is removed
                                // from both sides of the progress ratio.
                                deviceCountToUpdate = OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange.Count(i => i.DeviceType == FirmwareBinDeviceType.Node);

                                if (deviceCountToUpdate > 0)
                                {
                                    // Integer percentage of finished devices, excluding nodes.
                                    // With 10 present, 5 updated, 3 failed and 2 nodes:
                                    // (5+3-2)*100/(10-2) = 600/8 = 75, shown as "75%". If the node
                                    // count equals the present count, the divisor is zero and the
                                    // catch below returns false.
                                    OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].PercentComplete = ((objMeshUpgradeDetails.MUUpdatedSTATUS.Count(i => i.Value) + objMeshUpgradeDetails.MUFailedSTATUS.Count(i => i.Value) - deviceCountToUpdate) * 100 / (objMeshUpgradeDetails.MUDeviceCount.Count(i => i.Value) - deviceCountToUpdate)).ToString() + "%";
                                }
                                else
                                {
                                    // Without nodes, all present devices count. With 4 present, 1
                                    // updated and 1 failed: 2*100/4 gives "50%".
                                    OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].PercentComplete = (((objMeshUpgradeDetails.MUUpdatedSTATUS.Count(i => i.Value) + objMeshUpgradeDetails.MUFailedSTATUS.Count(i => i.Value)) * 100) / objMeshUpgradeDetails.MUDeviceCount.Count(i => i.Value)).ToString() + "%";
                                }                            
                            }

                            int selectedDeviceIndex = -1;

                            // Slots 1 to 50 are visited; keys 0 and 51 to 55 of the maps are
                            // parsed but not shown here.
                            for (int islotindex = 1; islotindex <= 50; islotindex++)
                            {
                                if (objMeshUpgradeDetails.MUDeviceCount[islotindex])
                                {
                                    // Locates the listed device with this slot number; a present
                                    // bit with no matching device is skipped.
                                    selectedDeviceIndex = OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange.IndexOf(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange.Where(ind => ind.SlotNum == islotindex).FirstOrDefault());
                                    if (selectedDeviceIndex >= 0)
                                    {
                                        // Nodes are marked failed for both RF and SLC with the
                                        // error icon, whatever their updated and failed bits say.
                                        if (OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].DeviceType == FirmwareBinDeviceType.Node)
                                        {
                                            // Updates mesh update failure
                                            OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFStatus = DeviceStatus.linkDeviceFailed;
                                            OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFImageIconPath = new System.Windows.Media.Imaging.BitmapImage(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.uriErrorStatusIcon);
                                            OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].SLCStatus = DeviceStatus.linkDeviceFailed;
                                            OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].SLCImageIconPath = new System.Windows.Media.Imaging.BitmapImage(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.uriErrorStatusIcon);
                                        }
                                        else
                                        {
                                            // Later assignments override earlier ones, so the
                                            // order of precedence is: in the current list, then
                                            // failed, then updated, then swVersion as the default.
                                            // A slot that is both updated and failed ends as
                                            // configRead.
                                            OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFStatus = DeviceStatus.swVersion;
                                            OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFStatus = objMeshUpgradeDetails.MUUpdatedSTATUS[islotindex] ? DeviceStatus.RFUpdateSuccess : OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFStatus;
                                            OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFStatus = objMeshUpgradeDetails.MUFailedSTATUS[islotindex] ? DeviceStatus.configRead : OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFStatus;

                                            if (objMeshUpgradeDetails.MUCurrentSTATUS.Keys.Contains(islotindex))
                                            {                                            
                                                OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFStatus = objMeshUpgradeDetails.MUCurrentSTATUS[islotindex] ? DeviceStatus.linkDevice : OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFStatus;
                                            }

                                            // The final RF status picks the icon. RFUpdateSuccess
                                            // gets the ready icon, configRead or linkDeviceFailed
                                            // the error icon, linkDevice the progress animation,
                                            // and swVersion none. The last two cases leave the
                                            // icon unchanged.
                                            switch (OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFStatus)
                                            {
                                                case DeviceStatus.RFUpdateSuccess:
                                                    OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFImageIconPath = new System.Windows.Media.Imaging.BitmapImage(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.uriReadyStatusIcon);
                                                    break;
                                                case DeviceStatus.configRead:
                                                    OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFImageIconPath = new System.Windows.Media.Imaging.BitmapImage(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.uriErrorStatusIcon);
                                                    break;
                                                case DeviceStatus.linkDevice:
                                                    OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFImageIconPath = new System.Windows.Media.Imaging.BitmapImage(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.uriProgressGIFIcon);
                                                    break;
                                                case DeviceStatus.swVersion:
                                                    OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFImageIconPath = null;
                                                    break;
                                                case DeviceStatus.linkDeviceFailed:
                                                    OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].DevicesInRange[selectedDeviceIndex].RFImageIconPath = new System.Windows.Media.Imaging.BitmapImage(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.uriErrorStatusIcon);
                                                    break;
                                                case DeviceStatus.updateFailed:
                                                    break;
                                                case DeviceStatus.updateDone:
                                                    break;
                                            }
                                            // Pumps pending window messages after each device so
                                            // the list repaints during the loop. This can also run
                                            // other queued handlers before the next slot.
                                            System.Windows.Forms.Application.DoEvents();
                                        }
                                    }
                                }
                            }                 
                        }
                    }
                    catch (Exception)
                    {
                        // A failure while updating the view returns false and skips both the
                        // summary and the IsMeshUpgradeParseInProgress reset.
                        return false;
                    }       
                    #endregion

                    #region Summary Popup
                    // Looked up again without a null check on the host. An unmatched serial gives
                    // -1, the indexer then throws, and the outer catch returns false.
                    selectedIndex = OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.IndexOf(OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange.Where(i => i.GatewaySerialNo == serialNo).FirstOrDefault());

                    if (OvertheMeshWinhost.overTheMeshUpdateUserControl.OverTheMeshUpdateCtrl.MeshesInRange[selectedIndex].Status == MeshOverallStatus.completed && !IsMeshSummaryPopUpAlreadyShown)
                    {
                        // The flag is set before the modal box opens, so a status arriving while
                        // it is shown, or any later call, does not open a second summary; this
                        // method never clears it.
                        IsMeshSummaryPopUpAlreadyShown = true;
                        // The failed count in the summary subtracts nodes: 3 failed bits and 2
                        // nodes show 1 failed and 2 not updated. deviceCountToUpdate is 0 when the
                        // progress block did not run.
                        System.Windows.Forms.MessageBox.Show(" Mesh Update Summary" +
                                "\n\n Overall Status: Completed" +
                                "\n Total devices in mesh: " + deviceCount.Count(x => x.Value) +
                                "\n Devices successfully updated:" + UpdatedDevices.Count(x => x.Value) +
                                "\n Devices failed to update: " + (FailedDevices.Count(x => x.Value) - deviceCountToUpdate) +
                                "\n Devices not updated: " + deviceCountToUpdate +
                                "\n\nCheck Individual device update status and update the failed devices individually.", 
                                "SWIFT Tools",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);

                    }
                    #endregion

                    // Cleared only on this successful path; the early false returns leave the flag
                    // as it was.
                    IsMeshUpgradeParseInProgress = false;
                    System.Windows.Forms.Application.DoEvents();                
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }

            // Reached after the marshalled call. Its return value is not read, so a caller on
            // another thread gets false even when the UI-thread run succeeded.
            return false;

        }
    }
}
