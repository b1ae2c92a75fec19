using System.Linq;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : ToolFramework.CustomWindow
    {
        private const int I_LIVE_EVENTS_REQUEST_MESSAGE_TYPE = 73;
        private const int I_LIVE_EVENTS_MESSAGE_TYPE = 74;

        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                System.ComponentModel.BackgroundWorker _Worker = sender as System.ComponentModel.BackgroundWorker;
                while (readFlag) //true loop
                {
                    if (_Worker.CancellationPending)
                    {
                        e.Cancel = true;
                        break; //to stop the new thread
                    }
                    if (bIsUSBFirmwareUpdate)
                    {
                        continue;
                    }
                    if (!Honeywell.WirelessTool.WirelessComm.SerialCommLayer.IsLiveEventsActive)
                    {
                        if (bisFirstScan)
                        {
                            bIsScanIsOffByOpearation = true;
                        }
                        // Under the manager's lock, which a view's exchange holds while it awaits the
                        // node's reply (CommManager.VerifyPassword).
                        Honeywell.WirelessTool.WirelessInterfaces.EResult result;
                        lock (m_objCommMgrLocal)
                            result = m_objCommMgrLocal.OpenPort();
                        if (bisFirstScan)
                        {
                            bIsScanIsOffByOpearation = false;
                            bisFirstScan = false;
                        }
                        if (result == Honeywell.WirelessTool.WirelessInterfaces.EResult.E_SUCCESS)
                        {
                            ScanAndLiveEventspacket.MessageType = (Honeywell.WirelessTool.WirelessInterfaces.MessageType)I_LIVE_EVENTS_REQUEST_MESSAGE_TYPE;
                            Honeywell.WirelessTool.WirelessInterfaces.EResult sendResult;
                            lock (m_objCommMgrLocal)
                                sendResult = m_objCommMgrLocal.SendPacket(ScanAndLiveEventspacket);
                            if (sendResult == Honeywell.WirelessTool.WirelessInterfaces.EResult.E_SUCCESS)
                            {
                                dTimeForScanOnn = System.DateTime.Now;
                                giveTimeSpanForScanOff();
                                if (outOfRangeTimer != null)
                                {
                                    outOfRangeTimer.Start();
                                }
                                enableDisaableControls(true);
                                bUSBNotConnected = false;
                            }
                            bIsUSBKeptInBootloader = false;
                            bIsUSBInBootLoader = false;
                        }
                        else if (result == Honeywell.WirelessTool.WirelessInterfaces.EResult.E_HONEYWELL_USBCOMM_DEVICE_NOT_CONNECTED)
                        {
                            if (!verifyIfUSBIsConnected())
                            {
                                if (iNumberOfScans != -1)
                                {
                                    break;
                                }
                                runUSBDetectionRoutine();
                                if (bUSBArrived)
                                {
                                    this.bUSBArrived = false;
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else if (result == Honeywell.WirelessTool.WirelessInterfaces.EResult.USB_IN_BOOTLOADER_MODE)
                        {
                            bUSBNotConnected = true;
                            bIsUSBInBootLoader = true;
                            ChangeStatusOfScanCheckboxBasedOnUSBStatus(true);
                            if (wNodeAdapterGloabel != null)
                            {
                                System.Collections.Generic.List<int> lstUSBFlags = m_objCommMgrLocal.readUSBFlags();
                                if (lstUSBFlags != null && (lstUSBFlags.Count == 3 || lstUSBFlags.Count == 5))
                                {
                                    wNodeAdapterGloabel.strSoftwareVersion = lstUSBFlags[0].ToString();
                                    wNodeAdapterGloabel.strHardwareVersion = lstUSBFlags[1].ToString();
                                    wNodeAdapterGloabel.strRFBootLoaderVersion = lstUSBFlags[2].ToString();
                                }
                                if (lstUSBFlags != null && lstUSBFlags.Count == 5)
                                {
                                    strUsbBootLoaderBuildNumber = lstUSBFlags[3].ToString();
                                    strUsbApplicationBuildBumber = lstUSBFlags[4].ToString();
                                }
                            }
                            _Worker.ReportProgress((int)ScanReports.UpdateUSBFirmware);
                            break;
                        }
                        else if (result == Honeywell.WirelessTool.WirelessInterfaces.EResult.USB_GETOSCFG_FAIL)
                        {
                            if (iNumberOfScans == -1 && getOSVersion() == 0)
                            {
                                System.Threading.Thread.Sleep(4000);
                            }
                            if (!verifyIfUSBIsConnected())
                            {
                                if (iNumberOfScans != -1)
                                {
                                    break;
                                }
                                runUSBDetectionRoutine();
                                if (bUSBArrived)
                                {
                                    this.bUSBArrived = false;
                                    continue;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        else
                        {

                            if (iNumberOfScans != -1)
                            {
                                break;
                            }
                            runUSBDetectionRoutine();
                            if (bUSBArrived)
                            {
                                this.bUSBArrived = false;
                                continue;
                            }
                            else
                            {
                                break;
                            }

                        }
                    }

                    if (Honeywell.WirelessTool.WirelessComm.SerialCommLayer.IsLiveEventsActive && !bIsInProcess)
                    {
                        if (bIfUSBRemoved)
                        {
                            readFlag = false;
                            Honeywell.WirelessTool.WirelessComm.SerialCommLayer.IsLiveEventsActive = false;
                            break;
                        }
                        if (udtLiveEventsManager == null)
                        {
                            udtLiveEventsManager = new Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager(m_objCommMgrLocal);
                        }
                        m_objCommMgrLocal.IsAutoReceive = true;
                        if (udtLiveEventsManager != null)
                        {
                            lock (m_QueueLiveEvents)
                            {
                                if (m_QueueLiveEvents.Count > 0)
                                {
                                    if (udtLiveEventsManager.m_lstWirelessPackets == null)
                                    {
                                        udtLiveEventsManager.m_lstWirelessPackets = new System.Collections.Generic.List<Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket>();
                                    }
                                    object[] arrAvailablePackets = new object[1];
                                    if (m_QueueLiveEvents.Count > 1)
                                    {
                                        arrAvailablePackets = new object[m_QueueLiveEvents.Count];
                                        arrAvailablePackets = m_QueueLiveEvents.ToArray();
                                    }


                                    for (int iCount = 0; iCount < arrAvailablePackets.Length; iCount++)
                                    {
                                        udtLiveEventsManager.m_lstWirelessPackets.AddRange((System.Collections.Generic.List<Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket>)m_QueueLiveEvents.Dequeue());
                                    }
                                }
                            }
                        }
                        if (udtLiveEventsManager.m_lstWirelessPackets != null && udtLiveEventsManager.m_lstWirelessPackets.Count > 0)
                        {
                            bIsInProcess = true;
                            ListoneTimeScannedList = new System.Collections.Generic.List<string>();
                            int returnStatus = ParseScannedData(udtLiveEventsManager.m_lstWirelessPackets);

                            if (iNumberOfScans > 0)
                            {
                                ChangeStatusOfScanCheckboxBasedOnUSBStatus(true);
                            }
                            if (iPowerModeValue != 0 || bUSBRmovedInDiagnostics)
                            {
                                iPowerModeValue = 0;
                                bUSBRmovedInDiagnostics = false;
                                ShowDiagnosticsMessageBox();
                            }

                            if (iNumberOfScans > int.MaxValue - 5)
                            {
                                iNumberOfScans = 1;
                            }
                            iNumberOfScans++;
                            if (returnStatus == 0 && !bIsInProcess)
                            {
                                if (udtLiveEventsManager.m_lstWirelessPackets != null)
                                {
                                    udtLiveEventsManager.m_lstWirelessPackets.Clear();
                                }
                            }
                        }
                        if (iNumberOfScans >= 1 && m_QueueLiveEventsNew.Count > 0 && !bIsInLiveEventParsing)
                        {
                            iNumberOfScans = 0;
                            _Worker.ReportProgress(3);//live events configuration
                        }
                    }
                }
                return;
            }
            catch (System.Exception)
            {
                if (bisFirstScan)
                {
                    bIsScanIsOffByOpearation = false;
                    bisFirstScan = false;
                }
                return;
            }
            finally
            {
                if (!bIfUSBRemoved)
                {
                    stopLiveEvents();
                }
            }
        }

        private bool isValidLiveEvent(Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket wPacket)
        {
            try
            {
                Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents liveevent =
                    ((Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents)
                    System.Enum.Parse(typeof(Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents),
                        wPacket.Payload[0].ToString()));
                switch (liveevent)
                {
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.DeviceFound:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.LIVE_EVENTS_CLUBBED_EVENT_COMMAND:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.Modechange:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.NEW_MERGED_PACKET:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.ParentLinkFailed:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.PartialLinkRecovery:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.RescueMode:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.SlotAllocationFail:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.SlotReAlignment:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.SlotReAllocation:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.SlotReallocationStatus:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.TroubleMessages:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.InterferenceMode:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.WatchdogReset:
                        {
                            return true;
                        }
                    case Honeywell.WirelessTool.DiagnosticView.Business.LiveEventsManager.LiveEvents.AVConfigValue:
                        {
                            return true;
                        }
                    default:
                        {
                            return false;
                        }
                }
            }
            catch
            {
                return false;
            }

        }

        private void setCordinates()
        {
            try
            {
                if (InvokeRequired)
                {
                    callSetCordinates d = new callSetCordinates(setCordinates);
                    Invoke(d);
                }
                else
                {
                    if (WirelessPlugin.objNetworkTopologyDetailed != null)
                    {
                        WirelessPlugin.objNetworkTopologyDetailed.HandleViewMeshClick(false);
                        WirelessPlugin.objNetworkTopologyDetailed.AddLiveEventsDetails(System.DateTime.Now.ToString() + ": Slot-Reallocation event occurred.", "");
                    }
                    Refresh();
                }
            }
            catch
            {
            }
        }




        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {
                if (e.ProgressPercentage == (int)ScanReports.LiveEventsDone) //FOR STRING UPDATION ON THE GUI
                {
                    if (needRePaint())
                    {
                        if (isToolTipVisible())
                        {
                            return;
                        }
                        System.TimeSpan timeDiff = System.DateTime.Now - dtLastRefresh;
                        if ((timeDiff.TotalSeconds > 2) || (dtLastRefresh.Equals(new System.DateTime())))
                        {
                            fillDataGrid();
                            mergeCells();
                            dtLastRefresh = System.DateTime.Now;
                        }
                        dtToolsTipShown = new System.DateTime();
                    }
                    if (IsWaitingForMagnet)
                    {
                        if (fMagnetTimer.CheckForActivation((System.DateTime.Now.Subtract(fMagnetTimer.MagnetWaitTime)).Seconds.ToString()))
                        {
                            fMagnetTimer.Close();
                        }
                    }

                }
                else if (e.ProgressPercentage == 2) //FOR USER REQUEST IMAGE UPDATION
                {
                    int iRowCount = -1;
                    foreach (System.Windows.Forms.DataGridViewRow var in gridCommunicator.Rows)
                    {
                        iRowCount++;
                        if ((var.Cells[strSerialNumberColumn].Value != null) && (var.Cells[strSerialNumberColumn].Value.Equals(strSerialNumberColumnGlobal)))
                        {
                            if (bIsFlagColorGlobal)
                            {
                                gridCommunicator.Rows[iRowCount].Cells[strColImageName].Value = imageList5.Images[(int)imageIDs.FLAG_REQUEST];
                                gridCommunicator[strColSelection, iRowCount].Value = imageList2.Images[(int)uncheckedBoxImage.NOT_GREY_UNCHECKED_IMAGE];
                            }
                            else
                            {
                                gridCommunicator.Rows[iRowCount].Cells[strColImageName].Value = imageList1.Images[(int)imageIDs.IN_RANGE_COMM_SELECTION];
                                gridCommunicator[strColSelection, iRowCount].Value = imageList2.Images[(int)checkedBoxImage.SEMI_CHECKED_IMAGE];
                            }
                            break; //break from the For loop
                        }
                    }
                }
                else if (e.ProgressPercentage == 3) //FOR LIVEEVENTS CONFIGURATION
                {
                    if (!bIsInLiveEventParsing)
                    {
                        object[] arrAvailablePackets = m_QueueLiveEventsNew.ToArray();

                        for (int iCount = 0; iCount < arrAvailablePackets.Length; iCount++)
                        {
                            lstNodes.Add((Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket)m_QueueLiveEventsNew.Dequeue());
                        }
                        if (lstNodes.Count > 0)
                        {
                            sortLiveEventList(ref lstNodes);
                        }
                    }
                    else
                    {
                        return;
                    }
                    Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket[] wPackets = new Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket[lstNodes.Count];
                    lstNodes.CopyTo(wPackets, 0);
                    for (int iCounter = 0; iCounter < wPackets.Length; iCounter++)
                    {
                        bIsInLiveEventParsing = true;
                        if (isValidLiveEvent(wPackets[iCounter]))
                        {
                            udtLiveEventsManager.ProcessLiveEvents(wPackets[iCounter]);
                        }
                    }
                    lstNodes.Clear();
                    bIsInLiveEventParsing = false;
                }
                else if (e.ProgressPercentage == (int)ScanReports.UpdateUSBFirmware) // FOR USB Firmware Update
                {
                    B_NOT_COMPATIABLE = true;
                    B_NOT_COMPATIABLE = false;
                    UpdateUSB(bIsUSBInBootLoader);
                }
            }
            catch (System.Exception)
            {
                bIsInLiveEventParsing = false;
            }
        }
        private void UpdateUSB(bool isInBootloader = false)
        {
            Diagnostics.PAL.USBUpdate.USBUpdateWinform objUSBUpdateWinform =
                new Diagnostics.PAL.USBUpdate.USBUpdateWinform(isInBootloader);
            objUSBUpdateWinform.ShowDialog();
        }

        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (!e.Cancelled && e.Error == null)
            {
                this.Cursor = System.Windows.Forms.Cursors.Default;
                return;
            }
        }

        private int ParseScannedData(System.Collections.Generic.List<Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket> lstNodes)
        {
            try
            {
                if (readFlag)
                {
                    bIsInProcess = true;
                    if (ProcessLiveEventsScan(lstNodes) == false)
                    {
                        return -1;
                    }
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            catch (System.Exception Ex)
            {
#if DEBUG
                System.Diagnostics.Debug.WriteLine("ScanForm.cs ()", "Exception Occurred in ParseScannedData()  " + Ex.Message + Ex.StackTrace);
#endif
                return -1;

            }
            finally
            {
                bIsInProcess = false;
            }
        }

        public System.Collections.Generic.IEnumerable<Honeywell.WirelessTool.WirelessInterfaces.WirelessNode> GetGatewaysForOverTheMeshUpdate()
        {
            return lstGUINodesGateways.Where(item => item.strSoftwareVersion.StartsWith("3."));
        }

        private void sortLiveEventList(ref System.Collections.Generic.List<Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket> lstNodes)
        {
            try
            {
                System.Collections.Generic.List<Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket> lstTemp =
                    new System.Collections.Generic.List<Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket>();
                System.Collections.Generic.List<Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket> lstToBottom = new System.Collections.Generic.List<Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket>();
                int iCount = 0;
                foreach (Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket wPacket in lstNodes)
                {
                    if (isValidLiveEvent(wPacket))
                    {
                        if (wPacket.Payload != null && wPacket.Payload.Length > 3)
                        {
                            if ((wPacket.Payload[wPacket.Payload.Length - 2].ToString() == "235"
                                    && wPacket.Payload[wPacket.Payload.Length - 3].ToString() == "235")
                                || (wPacket.Payload[wPacket.Payload.Length - 1].ToString() == "235"
                                    && wPacket.Payload[wPacket.Payload.Length - 2].ToString() == "235"))
                            {
                                lstTemp.Add(wPacket);
                                if (lstToBottom.Count > 0)
                                {
                                    lstToBottom.Reverse();
                                }
                                foreach (Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket tempPacket in lstToBottom)
                                {
                                    lstTemp.Add(tempPacket);
                                }
                                lstToBottom.Clear();
                            }
                            else
                            {
                                lstToBottom.Add(wPacket);
                            }
                        }
                        iCount++;
                    }

                }
                if (lstTemp.Count == 0)
                {
                    lstToBottom.Reverse();
                    lstTemp = lstToBottom;
                }
                else
                {
                    if (lstToBottom.Count > 0)
                    {
                        lstToBottom.Reverse();
                    }
                    foreach (Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket tempPacket in lstToBottom)
                    {
                        lstTemp.Add(tempPacket);
                    }
                }
                lstNodes = lstTemp;
            }
            catch
            {
            }
        }


        public bool ProcessLiveEventsScan(System.Collections.Generic.List<Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket> lstPackets)
        {
            bool _blStatus = false;
            if (lstPackets != null && lstPackets.Count > 0)
            {
                foreach (Honeywell.WirelessTool.WirelessInterfaces.WirelessPacket ReceivedPkt in lstPackets)
                {
                    try
                    {
                        if (ReceivedPkt != null && ReceivedPkt.Payload != null && ReceivedPkt.Payload.Length != 0 &&
                            ReceivedPkt.MessageType == (Honeywell.WirelessTool.WirelessInterfaces.MessageType)I_LIVE_EVENTS_MESSAGE_TYPE)
                        {
                            m_QueueLiveEventsNew.Enqueue(ReceivedPkt);
                        }
                        else if (ReceivedPkt != null && ReceivedPkt.Payload != null && System.Convert.ToInt32(ReceivedPkt.Payload[0]) == (int)EndDeviceMessageTypes.EP_NEW_DEVICE_DETAILS)
                        {
                            _blStatus = true;

                            Honeywell.WirelessTool.WirelessInterfaces.WirelessNode tmpNode = new Honeywell.WirelessTool.WirelessInterfaces.WirelessNode();
                            System.Int32 iReturn = fillDevcieScanData(ReceivedPkt.Payload, ref tmpNode); //filling the device scan data from wirelesspacket

                            if (iReturn == -100) //data processed completely
                            {
                                return true;
                            }

                        }
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }
            if (_blStatus)
            {
                if (B_NOT_COMPATIABLE)
                {
                    return false;
                }
                backgroundWorker1.ReportProgress((int)ScanReports.LiveEventsDone);//Call For GUI Updation i.e. Progress report to main GUI thread
                bIsStateChanged = false;
                setListCounts();
                _blStatus = false;
            }
            return true;
        }
        private void setListCounts()
        {
            iRowGatewayDisaplay = lstGUINodesGateways.Count;
            iRowInRangeDisplay = lstGUINodesInRange.Count;
            iRowOutOfRangeDisplay = lstGUINodesOutOfRange.Count;
        }


        private bool ispaintRequired()
        {
            if ((iRowGatewayDisaplay == lstGUINodesGateways.Count) && (iRowInRangeDisplay == lstGUINodesInRange.Count) && (iRowOutOfRangeDisplay == lstGUINodesOutOfRange.Count))
            {
                if (bIsStateChanged == true)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        public Honeywell.WirelessTool.WirelessInterfaces.WirelessNode giveWirelessNode(string serialNumber)
        {
            foreach (Honeywell.WirelessTool.WirelessInterfaces.WirelessNode wNode in lstGUINodesInRange)
            {
                if (wNode.SerialNo.Equals(serialNumber))
                {
                    return wNode;
                }
            }
            foreach (Honeywell.WirelessTool.WirelessInterfaces.WirelessNode wNode in lstGUINodesGateways)
            {
                if (wNode.SerialNo.Equals(serialNumber))
                {
                    return wNode;
                }
            }
            return null;
        }

        private void addGatewayRowinGrid(Honeywell.WirelessTool.WirelessInterfaces.WirelessNode sDevice, int iColumnCounter, ref int iRowCounter)
        {
            try
            {
                iColumnCounter = 2;//Start showing of values in 2nd column after Gateway Row entry is added to the grid;
                gridCommunicator.Rows.Add(1);
                bool isBrandedDeviceBool = isBrandedDevice(sDevice);
                if (bSelectAllGateways)
                {
                    if (sDevice.bIsSelected)
                    {
                        gridCommunicator[strColSelection, iRowCounter].Value = imageList2.Images[(int)checkedBoxImage.CHECKED_IMAGE_WITH_BORDER];
                    }
                    else
                    {
                        gridCommunicator[strColSelection, iRowCounter].Value = imageList2.Images[(int)uncheckedBoxImage.UNCHECK_IMAGE_WITH_BORDER];
                    }

                }
                else if (sDevice.bIsSelected)
                {
                    gridCommunicator[strColSelection, iRowCounter].Value = imageList2.Images[(int)checkedBoxImage.CHECKED_IMAGE_WITH_BORDER];
                }
                else
                {
                    gridCommunicator[strColSelection, iRowCounter].Value = imageList2.Images[(int)uncheckedBoxImage.UNCHECK_IMAGE_WITH_BORDER];
                }
                if (sDevice.iSLCAddress > 159)
                {
                    gridCommunicator[iColumnCounter++, iRowCounter].Value = strInvalid;
                }
                else
                {
                    gridCommunicator[iColumnCounter++, iRowCounter].Value = sDevice.iSLCAddress.ToString();
                }

                gridCommunicator[iColumnCounter++, iRowCounter].Value = fillGUINodeTypeName(sDevice.Type);
                if ((sDevice.Type == Honeywell.WirelessTool.WirelessInterfaces.NodeType.LongRange) || (sDevice.Type == Honeywell.WirelessTool.WirelessInterfaces.NodeType.LongRangePA))
                {
                    if (sDevice.State.Equals(Honeywell.WirelessTool.WirelessInterfaces.NodeState.Mesh_Link_Test))
                    {
                        gridCommunicator[iColumnCounter++, iRowCounter].Value = strMeshFormation;
                    }
                    else
                    {
                        gridCommunicator[iColumnCounter++, iRowCounter].Value = fillGUINodeStatusName(sDevice);
                    }
                }
                else
                {
                    gridCommunicator[iColumnCounter++, iRowCounter].Value = fillGUINodeStatusName(sDevice);
                }

                gridCommunicator[iColumnCounter++, iRowCounter].Value = sDevice.SerialNo.ToString();
                gridCommunicator[iColumnCounter++, iRowCounter].Value = "Adapter";
                gridCommunicator[iColumnCounter++, iRowCounter].Value = sDevice.strMeshID;
                if (isBrandedDeviceBool)
                {
                    int iImageID = pickImageID(sDevice.iDeviceLevelRSSI, true); //handling the branded gateway
                    if (iImageID != -100)
                    {
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageName].Value = imageList5.Images[iImageID];
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageID].Value = iImageID.ToString();
                    }
                    else
                    {
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageName].Value = imageList5.Images[(int)imageIDs.VERY_WEAK_BROWN_LINK_FOR_BRANDED_DEVICE_IN_RANGE];
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageID].Value = ((int)imageIDs.VERY_WEAK_BROWN_LINK_FOR_BRANDED_DEVICE_IN_RANGE).ToString();
                    }
                }
                else
                {
                    int iImageID = pickImageID(sDevice.iDeviceLevelRSSI, false);
                    if (iImageID != -100)
                    {
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageName].Value = imageList5.Images[iImageID];
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageID].Value = iImageID.ToString();
                    }
                    else
                    {
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageName].Value = imageList5.Images[(int)imageIDs.VERY_WEAK_RED_LINK_IN_RANGE];
                        gridCommunicator.Rows[iRowCounter].Cells[strColImageID].Value = ((int)imageIDs.VERY_WEAK_RED_LINK_IN_RANGE).ToString();
                    }
                }
                gridCommunicator[strColMoreInfo, iRowCounter].Value = imageList2.Images[(int)charactarImages.INFO_SELECTED];
                iRowCounter++;
                if ((sDevice.gateOnlyAttributes != null) && (sDevice.gateOnlyAttributes.iNumberOfDevices > 0))
                {
                    gridCommunicator.Rows.Add(1);
                    iRowCounter++;
                    for (int iSlotCounter = 0; iSlotCounter < sDevice.gateOnlyAttributes.iNumberOfDevices; iSlotCounter++)
                    {
                        if (iSlotCounter != sDevice.gateOnlyAttributes.lstMeshSLCAddress.Count)
                        {
                            if (sDevice.gateOnlyAttributes.lstMeshSLCAddress[iSlotCounter].ToString() == "255")
                            {
                                continue;
                            }
                            gridCommunicator.Rows.Add(1);
                            gridCommunicator.Rows[iRowCounter].DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(246, 251, 255);
                            gridCommunicator[strColSelection, iRowCounter].Value = imageList2.Images[(int)checkedBoxImage.UNCHECKED_CELL_IMAGE];
                            if (isBrandedDeviceBool)
                            {
                                gridCommunicator[strColImageName, iRowCounter].Value = imageList1.Images[(int)imageIDs.IN_RANGE_COMM_SELECTION];
                            }
                            else
                            {
                                gridCommunicator[strColImageName, iRowCounter].Value = imageList1.Images[(int)imageIDs.NOT_BRANDED_CHILD_DEVICE];
                            }
                            if (sDevice.gateOnlyAttributes.lstMeshSLCAddress[iSlotCounter].ToString() == "255")
                            {
                                gridCommunicator[strColSLC, iRowCounter].Value = "NA";
                            }
                            else
                            {
                                gridCommunicator[strColSLC, iRowCounter].Value = sDevice.gateOnlyAttributes.lstMeshSLCAddress[iSlotCounter].ToString();
                            }
                            gridCommunicator[strColDeviceStatus, iRowCounter].Value = fillGUINodeStatusName(sDevice);
                            if (bFlagIsTopologyFetched)
                            {
                                fillDataForGatewayAttributes(ref sDevice.gateOnlyAttributes, iSlotCounter, sDevice.strMeshID);
                            }
                            if (bIfOfflineDevicesInMesh)
                            {
                                fillDataForGatewayAttributesOfflineDevices(ref sDevice.gateOnlyAttributes, iSlotCounter, sDevice.strMeshID);
                            }
                            if ((sDevice.gateOnlyAttributes.lstNodeTypes[iSlotCounter].Equals(Honeywell.WirelessTool.WirelessInterfaces.NodeType.Unknown)))
                            {
                                gridCommunicator[strColDeviceType, iRowCounter].Value = strUnknown;
                            }
                            else
                            {
                                gridCommunicator[strColDeviceType, iRowCounter].Value = fillGUINodeTypeName(sDevice.gateOnlyAttributes.lstNodeTypes[iSlotCounter]);
                            }
                            if (sDevice.gateOnlyAttributes.lstNodeTypes[iSlotCounter] == Honeywell.WirelessTool.WirelessInterfaces.NodeType.Unknown)
                            {
                                gridCommunicator[strColSerialNumber, iRowCounter].Value = strUnknown;
                            }
                            else
                            {
                                gridCommunicator[strColSerialNumber, iRowCounter].Value = sDevice.gateOnlyAttributes.lstSerialNumbers[iSlotCounter].ToString();
                            }
                            gridCommunicator[strColConType, iRowCounter].Value = "Mesh";
                            gridCommunicator[strColMeshID, iRowCounter].Value = sDevice.strMeshID;
                            gridCommunicator[strColMoreInfo, iRowCounter].Value = imageList2.Images[(int)charactarImages.INFO_SELECTED];
                            if (sDevice.bIsSelected)
                            {
                                gridCommunicator.Rows[iRowCounter].Visible = true;
                            }
                            else
                            {
                                gridCommunicator.Rows[iRowCounter].Visible = false;
                            }

                            iRowCounter++;
                        }
                    }
                    if (isBrandedDeviceBool)
                    {
                        addGatewayChildsToList(sDevice);
                    }
                }

            }
            catch (System.Exception)
            {
            }
        }
    }
}
