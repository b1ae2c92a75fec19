/*
 * Paints the communicator grid's merged banner rows and handles the device scan around it. Row
 * pre-paint draws the gateway header at row 0, the in-range and out-of-range headers and
 * per-gateway mesh rows with MergeCells, using the layout held in udtRowMergeHelper. Other members
 * stop live events, queue incoming live-event packet lists under lockObject, and save or load the
 * scan lists as a ScanDataBlob in the active project's HFCommunicator entity. Gateway lock/unlock
 * and silence commands are sent through m_objCommMgrLocal with scanning paused. Network statistics
 * are read on a BackgroundWorker while a modal RetrieveForm blocks the caller, and results come
 * back through shared fields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Forms;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
//using Honeywell.WirelessTool.Generic;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : CustomWindow
    {
        #region Private Methods
        /// <summary>
        /// Sets the cell image from the node: null gets image 2, GW_700 gets image 5, any other
        /// type gets image 1. It then passes the node to the device-select handler of the current
        /// view. Any exception is swallowed, so the cell image may already be set when forwarding
        /// fails.
        /// </summary>
        private void handlePassDeviceForSelectAll(WirelessNode wNode, int iRowIndex, int iColumnIndex)
        {
            try
            {
                // A null node only gets the image; no select event is raised for it.
                if (wNode == null)
                    gridCommunicator[iColumnIndex, iRowIndex].Value = imageList2.Images[2];

                if (wNode != null)
                {
                    if (wNode.Type == NodeType.GW_700)
                        gridCommunicator[iColumnIndex, iRowIndex].Value = imageList2.Images[5];
                    else
                        gridCommunicator[iColumnIndex, iRowIndex].Value = imageList2.Images[1];

                    // Only site survey and create network forward the node; in any other view only
                    // the cell image changes.
                    switch (ToolGlobals.enumViewSelected)
                    {
                        case ToolGlobals.ViewSelected.SITE_SURVEY:

                            // Gateway types are never forwarded in site survey. A node with
                            // address "NA" is skipped only when it also has no scan result; with
                            // bScanResultPresent true it is still forwarded.
                            if (wNode.Type == NodeType.GATEWAY ||
                                wNode.Type == NodeType.GB_GATEWAY ||
                                wNode.Type == NodeType.GW_700 ||
                                (wNode.strSiteSurveyAddress.Equals("NA") && wNode.bScanResultPresent == false))
                                break;

                            uControl.surveyRet.mHandler.generateDeviceSelectEvent(this, wNode);
                            break;
                        case ToolGlobals.ViewSelected.CREATE_NETWORK:
                            SystemConfiguration.PAL.uctrlPreCommn.mHandler.generateDeviceSelectEvent(this, wNode);
                            break;
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Off the UI thread this marshals itself with Invoke and always returns false, discarding
        /// the UI-thread result. On the UI thread it stops live events and resets scan state.
        /// </summary>
        private bool stopLiveEvents()
        {
            if (this.InvokeRequired)
            {
                // Invoke is synchronous, so the UI-thread pass has fully run before this branch
                // returns false.
                callStopLiveEvents d = new callStopLiveEvents(stopLiveEvents);

                if (!this.IsDisposed)
                {
                    try
                    {
                        if (this != null)
                            Invoke(d);
                    }
                    catch (ObjectDisposedException)
                    {
                        return false;
                    }
                }
                return false;
            }
            else
            {
                // Starts as a failure, so when live events are inactive or USB was removed the
                // method returns false and the scan counters are left alone.
                EResult retVal = EResult.LIVE_EVENTS_STOP_FAILED;

                if (SerialCommLayer.IsLiveEventsActive && !bIfUSBRemoved)
                    retVal = udtLiveEventsManager.StopLiveEvents();

                // This reset runs whatever the stop result: with USB disconnected and no scan
                // requested, the scan button image and scan state go back to off.
                if (bStateRequestForScan == false && bUSBNotConnected == true)
                {

                    btnScanOn.Image = imageList4.Images[1];
                    setScanState(false);
                }

                // Only a successful stop clears iNumberOfScans and sets bIsScanStoped.
                if (retVal == EResult.SUCCESS)
                {
                    iNumberOfScans = 0;
                    bIsScanStoped = true;
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Only enqueues the packet list; nothing is parsed here. The lock keeps the queue
        /// consistent for any reader that takes lockObject too.
        /// </summary>
        private void m_objCommMgr_LiveEventsDataReceived(object sender, LiveEventsDataReceivedEventArgs e)
        {
            try
            {
                lock (lockObject)
                {
                    m_QueueLiveEvents.Enqueue(e.PacketList);
                }
            }
            catch 
            {
            }
        }

        /// <summary>
        /// Paints directly on the grid surface a gray banner spanning columns ColID1 to ColID2 of
        /// one row, with a white label. It adds a Show/Hide toggle text when the row's group has
        /// nodes, and a select image when asked. The summed width is stored in iRectWidthMergeCells
        /// on every exit, including failures.
        /// </summary>
        private void MergeCells(int ColID1, int ColID2, int RowId1, string strValue, bool bIsSelectAll, bool bIsSelection)
        {
            int iRectWith = 0;

            try
            {
                Graphics g = this.gridCommunicator.CreateGraphics();
                Pen myPen = new Pen(this.gridCommunicator.GridColor);
                Rectangle rect1 = this.gridCommunicator.GetCellDisplayRectangle(ColID1, RowId1, true);

                // GetCellDisplayRectangle returns an empty rectangle for cells not on screen, so
                // only visible columns add width. Example: visible widths 100, 80 and 60 give
                // iRectWith 240.
                for (int i = ColID1; i <= ColID2; i++)
                {
                    iRectWith += this.gridCommunicator.GetCellDisplayRectangle(i, RowId1, false).Width;
                }

                int cellHeight = this.gridCommunicator.GetCellDisplayRectangle(ColID1, RowId1, true).Height;

                // Height comes from the first column's cell, clipped to the visible area because
                // cutOverflow is true.
                Rectangle rect = new Rectangle(rect1.X, rect1.Y, iRectWith, cellHeight);
                g.FillRectangle(new SolidBrush(Color.Gray), rect);

                g.DrawRectangle(myPen, rect);
                string groupType = string.Empty;

                // Row 0 is always the gateway header; any other row is matched against the online
                // and offline header rows.
                if (RowId1 != 0)
                {
                    // With a large font or a screen at most 1024 wide, the label sits 20 px from
                    // the left; otherwise it sits at a quarter of the banner width, e.g. 60 px for
                    // a 240 px banner. Vertically it always sits a quarter of the height down.
                    if (isLargeFont || Screen.PrimaryScreen.Bounds.Width <= 1024)
                        g.DrawString(strValue, gridCommunicator.DefaultCellStyle.Font, new SolidBrush(Color.White), rect.X + 20, rect.Y + rect.Height / 4);
                    else
                        g.DrawString(strValue, gridCommunicator.DefaultCellStyle.Font, new SolidBrush(Color.White), rect.X + rect.Width / 4, rect.Y + rect.Height / 4);

                    // The header rows are looked up on each paint, so a row that is neither header
                    // gets only the label.
                    int iRowDataOnline = getMergedRow(true);
                    int iRowDataOffline = getMergedRow(false);
                    bool isGroupSelected = false;
                    if (RowId1 == iRowDataOnline)
                    {
                        // The online group counts in-range plus not-supported nodes; the offline
                        // group below counts only out-of-range nodes.
                        if (lstGUINodesInRange.Count + lstGUINodesNotSupported.Count > 0)
                        {
                            isGroupSelected = true;
                            // strHide is drawn while the group is displayed and strShow while it
                            // is collapsed.
                            if (bIsOnlineDeviceDisplayed)
                                groupType = strHide;
                            else
                                groupType = strShow;
                        }
                    }
                    else if (RowId1 == iRowDataOffline)
                    {
                        if (lstGUINodesOutOfRange.Count > 0)
                        {
                            isGroupSelected = true;
                            if (bIsOutOfRangeDisplayed)
                                groupType = strHide;
                            else
                                groupType = strShow;
                        }
                    }

                    if (isGroupSelected)
                    {
                        // The toggle is drawn 2 px inside the second-to-last column's cell.
                        // Variable y holds the cell's X and x holds its Y, and Point takes them in
                        // that order, giving (X+2, Y+2).
                        Rectangle rect2 = this.gridCommunicator.GetCellDisplayRectangle(gridCommunicator.Columns.Count - 2, RowId1, true);
                        int y = rect2.Location.X + 2;
                        int x = rect2.Location.Y + 2;
                        Point p = new Point(y, x);

                        g.DrawString(groupType, gridCommunicator.DefaultCellStyle.Font, new SolidBrush(Color.White), p);
                    }
                }
                else
                {
                    if (isLargeFont || Screen.PrimaryScreen.Bounds.Width <= 1024)
                        g.DrawString(strValue, gridCommunicator.DefaultCellStyle.Font, new SolidBrush(Color.White), rect.X + 20, rect.Y + rect.Height / 4);
                    else
                        g.DrawString(strValue, gridCommunicator.DefaultCellStyle.Font, new SolidBrush(Color.White), rect.X + rect.Width / 4, rect.Y + rect.Height / 4);

                    // The gateway toggle appears when supported or unsupported gateways exist, and
                    // follows bIsGatewayRowsDisplayed.
                    if (lstGUINodesGateways.Count + lstGUIGatewaysNotSupported.Count > 0)
                    {
                        Rectangle rect2 = this.gridCommunicator.GetCellDisplayRectangle(gridCommunicator.Columns.Count - 2, RowId1, true);
                        int y = rect2.Location.X + 2;
                        int x = rect2.Location.Y + 2;
                        Point p = new Point(y, x);

                        if (bIsGatewayRowsDisplayed)
                            groupType = strHide;
                        else
                            groupType = strShow;

                        g.DrawString(groupType, gridCommunicator.DefaultCellStyle.Font, new SolidBrush(Color.White), p);
                    }
                }
                // The select image is never drawn on row 0 or in the diagnostics view.
                // bIsSelection picks image 1, otherwise image 0.
                if (bIsSelectAll && ToolGlobals.enumViewSelected != ToolGlobals.ViewSelected.DIAGNOSTICS && RowId1 != 0)
                {
                    if (bIsSelection)
                        g.DrawImage(imageList2.Images[1], rect.X + 2, rect.Y + 4);
                    else
                        g.DrawImage(imageList2.Images[0], rect.X + 2, rect.Y + 4);
                }

                return;
            }
            catch (Exception)
            {
                return;
            }
            finally
            {
                // Runs even when drawing throws, so the stored width is whatever was summed before
                // the failure.
                iRectWidthMergeCells = iRectWith;
            }
        }

        /// <summary>
        /// For header and mesh rows it replaces the grid's own painting with a MergeCells banner
        /// and sets e.Handled. Ordinary rows fall through and are painted normally. Every exception
        /// is swallowed so painting never throws.
        /// </summary>
        private void gridCommunicator_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0)
                    return;

                int iRowDataOnlineDevice = 0;

                // Example: two gateway entries give "2 wireless gateways in Range" with a select
                // image; zero gives strNoGatewayInRange with no image.
                if (e.RowIndex == 0)
                {
                    if (udtRowMergeHelper.gateWayCount.Count == 0)
                    {
                        MergeCells(0, gridCommunicator.ColumnCount - 1, e.RowIndex, strNoGatewayInRange, false, false);
                    }
                    else if (udtRowMergeHelper.gateWayCount.Count == 1)
                    {
                        MergeCells(0, gridCommunicator.ColumnCount - 1, e.RowIndex, udtRowMergeHelper.gateWayCount.Count.ToString() + " wireless gateway in Range", true, bSelectAllGateways);
                    }
                    else
                    {
                        MergeCells(0, gridCommunicator.ColumnCount - 1, e.RowIndex, udtRowMergeHelper.gateWayCount.Count.ToString() + " wireless gateways in Range", true, bSelectAllGateways);
                    }

                    // Handled stops the grid from painting row 0's cells over the banner.
                    e.Handled = true;
                }

                // The online and offline checks are separate ifs, so a row matching more than one
                // header is painted by each matching branch in turn.
                iRowDataOnlineDevice = udtRowMergeHelper.iRowDataOnlineDevice;

                if (e.RowIndex == iRowDataOnlineDevice)
                {
                    // Guards a header index past the end: with 5 rows, index 5 gives 6 > 5, so
                    // painting stops there.
                    if (e.RowIndex + 1 > gridCommunicator.Rows.Count)
                    {
                        e.Handled = true;
                        return;
                    }

                    if (udtRowMergeHelper.iOnlineDevice == 0)
                    {
                        MergeCells(0, gridCommunicator.ColumnCount - 1, iRowDataOnlineDevice, strNoDeviceInRange, false, false);
                    }
                    else if (udtRowMergeHelper.iOnlineDevice == 1)
                    {
                        // The online header's select image follows bSelectAllDevice.
                        MergeCells(0, gridCommunicator.ColumnCount - 1, iRowDataOnlineDevice, udtRowMergeHelper.iOnlineDevice.ToString() + " device in range of USB", true, bSelectAllDevice);
                    }
                    else
                    {
                        MergeCells(0, gridCommunicator.ColumnCount - 1, iRowDataOnlineDevice, udtRowMergeHelper.iOnlineDevice.ToString() + " devices in range of USB", true, bSelectAllDevice);
                    }
                    e.Handled = true;
                }

                iRowDataOnlineDevice = udtRowMergeHelper.iRowDataOfflineDevice;

                if (e.RowIndex == iRowDataOnlineDevice)
                {
                    if (e.RowIndex + 1 > gridCommunicator.Rows.Count)
                    {
                        e.Handled = true;
                        return;
                    }

                    if (udtRowMergeHelper.iOfflineDevice == 0)
                    {
                        MergeCells(0, gridCommunicator.ColumnCount - 1, iRowDataOnlineDevice, strNoDeviceOutOfRange, false, false);
                    }
                    else if (udtRowMergeHelper.iOfflineDevice == 1)
                    {
                        // The out-of-range header always passes false for select-all, so it never
                        // gets a select image, whatever the device count.
                        MergeCells(0, gridCommunicator.ColumnCount - 1, iRowDataOnlineDevice, udtRowMergeHelper.iOfflineDevice.ToString() + " device out of range of USB", false, false);
                    }
                    else
                    {
                        MergeCells(0, gridCommunicator.ColumnCount - 1, iRowDataOnlineDevice, udtRowMergeHelper.iOfflineDevice.ToString() + " devices out of range of USB", false, false);
                    }
                    e.Handled = true;
                }

                bool isRowMerge = false;
                int gatewaySelected = 0;
                if (udtRowMergeHelper.gateWayCount != null)
                {
                    // If several entries match, the last one wins. Entries with iRowDataGateway 0
                    // are skipped so they cannot take over the gateway header row.
                    for (int index = 0; index < udtRowMergeHelper.gateWayCount.Count; index++)
                    {
                        if (e.RowIndex == udtRowMergeHelper.gateWayCount[index].iRowDataGateway && udtRowMergeHelper.gateWayCount[index].iRowDataGateway != 0)
                        {
                            isRowMerge = true;
                            gatewaySelected = index;
                        }
                    }
                }

                if (isRowMerge)
                {
                    if (e.RowIndex == 0)
                        return;

                    // The gateway that owns a mesh row is read from the serial-number cell one row
                    // above; an empty cell leaves the row painted normally.
                    if (gridCommunicator[strColSerialNumber, e.RowIndex - 1].Value == null)
                        return;

                    WirelessNode wNode = giveWirelessNode(gridCommunicator[strColSerialNumber, e.RowIndex - 1].Value.ToString());
                    // A known node with no gateOnlyAttributes is not treated as a gateway, so its
                    // row stays ordinary.
                    if (wNode != null && wNode.gateOnlyAttributes == null)
                        return;

                    // When the serial is unknown to giveWirelessNode, the unsupported-gateway list
                    // is searched by exact serial match.
                    if (wNode == null)
                    {
                        string inputStr = gridCommunicator[strColSerialNumber, e.RowIndex - 1].Value.ToString();
                        foreach (WirelessNode WNodeCollection in this.lstGUIGatewaysNotSupported)
                        {
                            if (WNodeCollection.SerialNo.Equals(inputStr))
                            {
                                wNode = WNodeCollection;
                                break;
                            }
                        }
                    }
                    if (wNode != null)
                    {
                        // The banner is drawn only when the node above is the gateway recorded in
                        // this entry and it has children. Example: 3 children give "3" +
                        // strGatewayDevicesInMesh + the node's SLC address.
                        if(wNode.SerialNo.Equals( udtRowMergeHelper.gateWayCount[gatewaySelected].strSerialNumber) && udtRowMergeHelper.gateWayCount[gatewaySelected].iNumberOfChilds > 0)
                        {
                            string deviceName = "";

                            if (udtRowMergeHelper.gateWayCount[gatewaySelected].iNumberOfChilds == 1)
                            {
                                deviceName = udtRowMergeHelper.gateWayCount[gatewaySelected].iNumberOfChilds.ToString() + strGatewayDeviceInMesh + wNode.iSLCAddress.ToString();
                            }
                            else
                            {
                                deviceName = udtRowMergeHelper.gateWayCount[gatewaySelected].iNumberOfChilds.ToString() + strGatewayDevicesInMesh + wNode.iSLCAddress.ToString();
                            }
                            MergeCellsGateways(0, gridCommunicator.ColumnCount - 1, e.RowIndex, deviceName);
                            e.Handled = true;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Any painted row with an empty serial-number cell makes lblLoading visible; nothing here
        /// hides it again.
        /// </summary>
        private void gridCommunicator_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            try
            {
                if (e.RowIndex < 0)
                    return;

                if (gridCommunicator[strColSerialNumber, e.RowIndex].Value == null)
                {
                    lblLoading.Visible = true;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the port and sends a ScanTimeConfiguration packet addressed by the node's serial
        /// number and type, parsed as an NV memory read. Returns the reply list, or null when the
        /// port does not open or the send is not SUCCESS.
        /// </summary>
        private List<WirelessPacket> fetchSite_SurveyData(WirelessNode wNode)
        {
            if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
            {
                WirelessPacket objPkt = new WirelessPacket();
                objPkt.MessageType = MessageType.ScanTimeConfiguration;
                objPkt.SerialNo = wNode.SerialNo;
                objPkt.NodeType = wNode.Type;
                List<WirelessPacket> wirelessPacketCollection = new List<WirelessPacket>();

                DiagnosticParsing parsingType = DiagnosticParsing.NV_MEMORY_READ;

                if (m_objCommMgrLocal.SendPacket(objPkt, 600, 100, 3, out wirelessPacketCollection, parsingType) != EResult.SUCCESS)
                    return null;

                return wirelessPacketCollection;
            }
            return null;
        }

        /// <summary>
        /// Replaces the stored scan data in the active project with the current gateway, in-range
        /// and out-of-range lists, then saves the whole project. Returns 0, or -1 on any exception,
        /// including a missing HFCommunicator or CommunicatorData entity.
        /// </summary>
        public int insertScanDataData()
        {
            try
            {
                ScanDataBlob objScanDataBlobe = new ScanDataBlob();

                // Gateway children are filled into the gateway and out-of-range lists before those
                // lists go into the blob.
                fillGatewayChildsToOfflineDevices(this.lstGUINodesGateways);

                fillGatewayChildsToOfflineDevices(this.lstGUINodesOutOfRange);

                // Fixed index order in sScannedData: 0 gateways, 1 in range, 2 out of range.
                objScanDataBlobe.sScannedData.Add(this.lstGUINodesGateways);
                objScanDataBlobe.sScannedData.Add(this.lstGUINodesInRange);
                objScanDataBlobe.sScannedData.Add(this.lstGUINodesOutOfRange);

                Entity projEntity = WirelessPlugin.m_objIProjectMgr.GetActiveProject();
                // Both entities are looked up before the clear below, so the parent Id is read
                // from the CommunicatorData entity found at this point.
                Entity CommunicatorData = projEntity.EntityCollection.GetEntity("HFCommunicator").EntityCollection.GetEntity("CommunicatorData");
                Entity HFCommunicatorEntity = projEntity.EntityCollection.GetEntity("HFCommunicator");

                clearEntityData(HFCommunicatorEntity, "CommunicatorData");

                string parEntityID = CommunicatorData.GetPropertyValue("Id");
                string rootEntityID = projEntity.GetPropertyValue("Id");

                Entity newEntity = WirelessPlugin.m_objIProjectMgr.CreateEntity(rootEntityID, parEntityID, 53, true);
                WirelessPlugin.m_objIProjectMgr.AddToParent(newEntity, HFCommunicatorEntity);
                newEntity.SetPropertyValueAsObject<ScanDataBlob>("CommunicatorBlob", objScanDataBlobe);

                // Nothing is written to disk until this save; an exception earlier leaves the
                // saved project as it was.
                WirelessPlugin.m_objIProjectMgr.SaveAllProject();

                return 0;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// Returns the blob stored under HFCommunicator. It returns null when HFCommunicator is
        /// missing, has no CommunicatorData children, or any call throws.
        /// </summary>
        public ScanDataBlob fetchScanData()
        {
            try
            {
                ScanDataBlob objScanDataBlobData = null;
                Entity rootEntity = WirelessPlugin.m_objIProjectMgr.GetActiveProject();
                EntityCollection newEntityColl = new EntityCollection();
                Entity HFCommunicatorEntity = rootEntity.EntityCollection.GetEntity("HFCommunicator");

                if (HFCommunicatorEntity == null) 
                  return null;

                HFCommunicatorEntity.EntityCollection.GetCollectionOfType("CommunicatorData", ref newEntityColl);

                // With several CommunicatorData children each overwrites the last, so the last one
                // in collection order is returned.
                foreach (Entity childEntity in newEntityColl)
                {
                    objScanDataBlobData = childEntity.GetPropertyValueAsObject<ScanDataBlob>("CommunicatorBlob");
                }
                return objScanDataBlobData;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Copies the matching children into a separate collection first, then removes each from
        /// the live collection, so removing does not disturb the list being walked. A failure is
        /// stored in strErrorLog instead of thrown, and removals already made stay made.
        /// </summary>
        public void clearEntityData(Entity scanDataEntity1, string strEntityDefination)
        {
            try
            {
                EntityCollection tempEntityCollection = new EntityCollection();
                scanDataEntity1.EntityCollection.GetCollectionOfType(strEntityDefination, ref tempEntityCollection);
                int iColLength = tempEntityCollection.Count;
                for (int i = 0; i < iColLength; i++)
                {
                    scanDataEntity1.EntityCollection.Remove(tempEntityCollection[i]);
                }
            }
            catch (Exception ex)
            {
                strErrorLog = ex.Message;
            }
        }
        /// <summary>
        /// Having a handler stops the grid from showing its default error dialog for bad cell
        /// values, and Cancel is set for every data error.
        /// </summary>
        private void gridCommunicator_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Builds a wrapped, justified WPF TextBlock holding message1, a newline and message2, and
        /// places it with the given offsets and size in popUpGridMouseHover. It does not open the
        /// popup; the caller sets IsOpen.
        /// </summary>
        private void createAndSetThePopup(string strMessage1, string strMessage2, double PopUpX, double PopUpY, double PopUpHieght, double PopUpWidth)
        {
            try
            {
                TextBlock textBlock = new TextBlock();
                textBlock.TextAlignment = System.Windows.TextAlignment.Justify;
                textBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
                textBlock.Text += strMessage1;
                textBlock.Text += Environment.NewLine;
                textBlock.Text += strMessage2;

                // The styling below still applies after this assignment because the popup holds
                // the same TextBlock object.
                this.popUpGridMouseHover.Child = textBlock;
                this.popUpGridMouseHover.HorizontalOffset = PopUpX;
                this.popUpGridMouseHover.Width = PopUpWidth;
                this.popUpGridMouseHover.Height = PopUpHieght;
                this.popUpGridMouseHover.VerticalOffset = PopUpY;

                /*Assigning back color, font color and size for pop-up message.*/

                textBlock.Background = System.Windows.Media.Brushes.CadetBlue;
                textBlock.Foreground = System.Windows.Media.Brushes.White;
                textBlock.FontSize = 14;
                textBlock.Margin = new System.Windows.Thickness(2);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Marshals to the UI thread. When bIsPopUpNeeded is set it opens a 180 by 80 USB
        /// reconnection popup near the form's centre; e.g. an 800 by 600 form gives offsets 360 and
        /// 210. Otherwise it closes the popup.
        /// </summary>
        private void checkPopUpAndDisplayDiagnostic()
        {
            if (this.InvokeRequired)
            {
                callPopup d = new callPopup(checkPopUpAndDisplayDiagnostic);
                Invoke(d);
                return;
            }
            if (bIsPopUpNeeded)
            {
                createAndSetThePopup(strUSBReConnection, string.Empty, this.Width / 2 - 40, this.Height / 2 - 90, 80, 180);
                popUpGridMouseHover.IsOpen = true;
            }
            else
            {
                popUpGridMouseHover.IsOpen = false;
            }
        }

        /// <summary>
        /// Returns true only when the serial exactly matches a node in lstGUINodesOutOfRange; no
        /// other list is searched.
        /// </summary>
        private bool IsDeviceInrange(string strSerialNumber)
        {
            foreach (WirelessNode item in this.lstGUINodesOutOfRange)
            {
                if (item.SerialNo.Equals(strSerialNumber))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// With null, the existing ScanAndLiveEventspacket is changed in place to GW_700, a single
        /// zero payload byte and serial "0000", so that field must already hold a packet. Otherwise
        /// the field is made to refer to the caller's packet object.
        /// </summary>
        private void fillPacketForScan(WirelessPacket wPaket)
        {
            if (wPaket == null)
            {
                ScanAndLiveEventspacket.NodeType = NodeType.GW_700;
                ScanAndLiveEventspacket.Payload = new byte[1];
                ScanAndLiveEventspacket.Payload[0] = 0;
                ScanAndLiveEventspacket.SerialNo = "0000";
            }
            else
            {
                ScanAndLiveEventspacket = wPaket;
            }
        }

        private void changeSiteSurveyGUI(bool bFlag)
        {
        }

        /// <summary>
        /// Pauses the event scan and sends the lock or unlock packet. Byte 7 of the second reply
        /// decides the result: 1 or 2 return 0, and 255 shows an already-locked or already-unlocked
        /// message and returns -2. Any other byte, fewer than two replies, a short payload, a
        /// failed send or an exception returns -1.
        /// </summary>
        public int lockUnlockGatewayCode(WirelessPacket wPacket, bool bOperationLocked)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                switchEventScan(false);

                DiagnosticParsing parsingType = DiagnosticParsing.WRITE_DEVICE_CONFIG;
                List<WirelessPacket> wirelessPacketCollection = new List<WirelessPacket>();
                // 700, 80 and 1 are passed to SendPacket as given, with write-device-config
                // parsing.
                if (m_objCommMgrLocal.SendPacket(wPacket, 700, 80, 1, out wirelessPacketCollection, parsingType) == EResult.SUCCESS)
                {
                    if (wirelessPacketCollection != null && wirelessPacketCollection.Count > 0)
                    {
                        if (wirelessPacketCollection.Count > 1)
                        {
                            // Checking Length > 7 ensures index 7 exists before it is read.
                            if (wirelessPacketCollection[1].Payload.Length > 7)
                            {
                                if ((wirelessPacketCollection[1].Payload[7] == 1) || (wirelessPacketCollection[1].Payload[7] == 2))//Success Code
                                {
                                    return 0; //Success
                                }
                                else if (wirelessPacketCollection[1].Payload[7] == 255)//Failed: Already Locked Or Unlocked
                                {
                                    if (bOperationLocked)
                                        System.Windows.Forms.MessageBox.Show("Gateway is already locked.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    else
                                        System.Windows.Forms.MessageBox.Show("Gateway is already unlocked.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    return -2;//Already Locked Or Unlocked
                                }
                            }
                        }
                    }
                }
                else//Failed request
                {
                    return -1;
                }
            }
            catch (Exception)
            {
                return -1;
            }
            finally
            {
                // Runs on every path, including return 0 and -2, so scanning and the cursor are
                // always restored.
                switchEventScan(true);
                this.Cursor = Cursors.Default;
            }
            return -1;//Failure
        }

        /// <summary>
        /// Returns true only when the send succeeds, at least two replies arrive, the first reply's
        /// first payload byte is 1 and the second reply's byte 7 is 0x01. Any other case or
        /// exception returns false.
        /// </summary>
        public bool Silence_Collapse_Traffic(WirelessPacket wPacket, int iCommandType)
        {
            try
            {
                switchScanCommand(false);
                DiagnosticParsing parsingType = DiagnosticParsing.NETWORK_FORM_DEVICE_REQUEST;
                List<WirelessPacket> wirelessPacketCollection = new List<WirelessPacket> ();
                if (m_objCommMgrLocal.SendPacket(wPacket, 700, 30, 1, out wirelessPacketCollection, parsingType) == EResult.SUCCESS)
                {
                    // Count > 1 is needed because both the first and the second reply are read
                    // below.
                    if (wirelessPacketCollection != null && wirelessPacketCollection.Count > 1)
                    {
                        if (wirelessPacketCollection[0].Payload[0] == 1)
                        {
                            if (wirelessPacketCollection[1] != null && wirelessPacketCollection[1].Payload != null && wirelessPacketCollection[1].Payload.Length > 7)
                            {
                                if (wirelessPacketCollection[1].Payload[7] == 0x01) // Success
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // The scan command is switched back on for every outcome, including exceptions.
                switchScanCommand(true);
            }
        }

        /// <summary>
        /// Starts a new worker with the request, then blocks in the modal loading dialog until it
        /// closes; the worker's completion handler calls CloseLoadingScreen. Results come back
        /// through the nStasLocal, nNumberOfMinutes, iStatsReturnVal and retrieveCancelled fields.
        /// </summary>
        public int RetrieveNetworkStatsticsBG(ref NetworkStatisticsData nStatData, WirelessPacket wPacket,int iStatsRequest, ref int nNumberOfMinutes_Param)
        {
            try
            {
                // A new worker replaces bgWrkStatsData on each call, so the cancel callbacks
                // always act on the current run.
                bgWrkStatsData = new BackgroundWorker();
                bgWrkStatsData.DoWork += new DoWorkEventHandler(bgWrkStatsData_DoWork);
                bgWrkStatsData.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWrkStatsData_RunWorkerCompleted);
                bgWrkStatsData.WorkerReportsProgress = true;
                bgWrkStatsData.WorkerSupportsCancellation = true;

                object[] oParams = new object[3];
                oParams[0] = nStatData;
                oParams[1] = wPacket;
                oParams[2] = iStatsRequest;

                // Seeding the fields first means a caller gets its own values back when the worker
                // leaves them untouched. nNumberOfMinutes, for example, changes only in one status
                // case.
                nStasLocal = nStatData;
                nNumberOfMinutes = nNumberOfMinutes_Param;
                bgWrkStatsData.RunWorkerAsync(oParams);
                // Request 1 shows the statistics dialog and request 2 the neighbors dialog;
                // ShowDialog does not return until that dialog closes.
                ShowLoadingScreenForStats(iStatsRequest);

                nStatData = nStasLocal; // assigned to calling method.
                nNumberOfMinutes_Param = nNumberOfMinutes;
                // The cancel flag set by the worker is consumed here and reset, so the next call
                // starts clear.
                if (retrieveCancelled)
                {
                    retrieveCancelled = false;
                    return cancellationOnStatsRetrieval;
                }
                return iStatsReturnVal;

            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Creates the RetrieveForm for request 1 or 2 with its wait text, cancel-confirm text and
        /// matching cancel callback, then shows it modally on the calling thread.
        /// </summary>
        private void ShowLoadingScreenForStats(int count)
        {
            if (count == 1)
            {
                loadingForm = new Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.RetrieveForm(OnStatRetrievalCancel);
                loadingForm.setString("Please wait while retrieving network statistics data…");
                loadingForm.SetCancelConfirmationString("Do you want to cancel network statistics data retrieval operation?");
            }
            else if (count == 2)
            {
                loadingForm = new Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.RetrieveForm(OnNeighborRetrievalCancel);
                loadingForm.setString("Please wait while retrieving neighbors data…");
                loadingForm.SetCancelConfirmationString("Do you want to cancel neighbor data retrieval operation?");
            }
            loadingForm.ShowDialog();
        }


        /// <summary>
        /// CancelAsync only raises CancellationPending, which DoWork reads after the retrieval
        /// returns; UserCancelled is set on the comm manager as well.
        /// </summary>
        private void OnNeighborRetrievalCancel()
        {
            #region New logic
            bgWrkStatsData.CancelAsync();
            m_objCommMgrLocal.UserCancelled = true;
            #endregion
        }

        /// <summary>
        /// Same two steps as the neighbors cancel; only the dialog that wires it up differs.
        /// </summary>
        private void OnStatRetrievalCancel()
        {
            #region New logic
            bgWrkStatsData.CancelAsync();
            m_objCommMgrLocal.UserCancelled = true;
            #endregion
        }

        /// <summary>
        /// Unpacks the argument array in the order RetrieveNetworkStatsticsBG built it. The return
        /// value is ignored because RetrieveNetworkStatstics writes iStatsReturnVal itself.
        /// Exceptions are swallowed, so completion still fires and the dialog still closes.
        /// </summary>
        private void bgWrkStatsData_DoWork(object sender, DoWorkEventArgs evtArgs)
        {
            try
            {
                object[] oParam = evtArgs.Argument as object[];
                NetworkStatisticsData nStatData = (NetworkStatisticsData)oParam[0];
                WirelessPacket wPacket = (WirelessPacket)oParam[1];
                int i = (int)oParam[2];
                RetrieveNetworkStatstics(ref nStatData, wPacket, i);
                if (nStatData != null)
                    nStasLocal = nStatData; 
                // Cancellation is sampled only after the retrieval has finished, so a cancel
                // during SendPacket is still reported.
                retrieveCancelled = bgWrkStatsData.CancellationPending;
             
            }
            catch { }
        }

        /// <summary>
        /// BackgroundWorker raises this on the synchronization context that started it, so the
        /// dialog is closed from that context.
        /// </summary>
        private void bgWrkStatsData_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CloseLoadingScreen();
        }

        /// <summary>
        /// Codes: 0 means success; -1 means a request 1 failure, a fill failure or an exception; -2
        /// means the first payload byte is 0; -3 means request 1 got a two-byte payload; -10 means
        /// a request 2 port, send or reply-count failure. Every exit writes the same value to
        /// iStatsReturnVal. Request values other than 1 and 2 skip both branches and return 0.
        /// </summary>
        private int RetrieveNetworkStatstics(ref NetworkStatisticsData nStatData, WirelessPacket wPacket, int iStatsRequest)
        {
            int iReturnVal = -1;
            try
            {
                // Reset first so a stale result from an earlier run cannot be read.
                iStatsReturnVal = -1;
                // Waits one second before the port is opened.
                Thread.Sleep(1000);
                List<WirelessPacket> wirelessPacketCollection = new List<WirelessPacket>();
                if (iStatsRequest == 1)
                {
                    DiagnosticParsing enumParsingType = DiagnosticParsing.ALL_STATISTICS;

                    if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
                    {

                        if (m_objCommMgrLocal.SendPacket(wPacket, 2000, 300, 10, out wirelessPacketCollection, enumParsingType) == EResult.SUCCESS)
                        {
                            if (wirelessPacketCollection != null && wirelessPacketCollection.Count > 1)
                            {
                                // A two-byte payload in request 1 is handled as a status reply
                                // rather than as statistics, and always ends as -2 or -3.
                                if (wirelessPacketCollection[1].Payload != null && wirelessPacketCollection[1].Payload.Length == 2)
                                {
                                    if (wirelessPacketCollection[1].Payload[0] == 0)
                                    {
                                        iStatsReturnVal = -2;
                                        return -2; // tried to read outside valid stats so star counter
                                    }

                                    // Pads the byte to eight binary digits, so index 7 is bit 0
                                    // and index 6 is bit 1. Example: 13 becomes "00001101"; bit 0
                                    // is 1 and bit 1 is 0, so nNumberOfMinutes = 13 / 4 = 3 by
                                    // integer division.
                                    string strBitInformation = System.Convert.ToString(wirelessPacketCollection[1].Payload[0], 2);

                                    int difference = 8 - strBitInformation.Length;
                                    for (int i = 0; i < difference; i++)
                                        strBitInformation = "0" + strBitInformation;

                                    if (strBitInformation[7].Equals('1'))
                                    {
                                        if (strBitInformation[6].Equals('0'))
                                            nNumberOfMinutes = wirelessPacketCollection[1].Payload[0] / 4;

                                    }
                                    iStatsReturnVal = -3;
                                    return -3; // Exception in device response so display start counter
                                }

                                // The first payload byte, taken as its numeric value, is passed as
                                // the response length to the fill method.
                                int responsePayLoadLength = System.Convert.ToInt32(wirelessPacketCollection[1].Payload[0].ToString());
                                NetworkStatsManager objNwStaMgr = new NetworkStatsManager();
                                iReturnVal = objNwStaMgr.fillNetworkStatData(wirelessPacketCollection[1], responsePayLoadLength, nStatData);

                                // Only -1 from the fill counts as failure; any other value falls
                                // through to the final 0.
                                if (iReturnVal == -1)
                                {
                                    iStatsReturnVal = -1;
                                    return iReturnVal;
                                }
                            }
                            else// data was not received hence return -1
                            {
                                iStatsReturnVal = -1;
                                return -1;
                            }
                        }
                        else // data was not received hence return -1
                        {
                            iStatsReturnVal = -1;
                            return -1;
                        }
                    }
                    else
                    {
                        iStatsReturnVal = -1;
                        return -1;
                    }

                }
                else if (iStatsRequest == 2)
                {
                    DiagnosticParsing enumParsingType = DiagnosticParsing.ALL_STATISTICS_DEVICE;

                    if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
                    {
                        if (m_objCommMgrLocal.SendPacket(wPacket, 2000, 300, 10, out wirelessPacketCollection, enumParsingType) == EResult.SUCCESS)
                        {
                            if (wirelessPacketCollection != null && wirelessPacketCollection.Count > 1)
                            {
                                // Request 2 has no two-byte special case; any reply whose first
                                // payload byte is 0 gives -2.
                                if (wirelessPacketCollection[1].Payload != null && wirelessPacketCollection[1].Payload[0] == 0)
                                {
                                    iStatsReturnVal = -2;
                                    return -2; // tried to read outside valid stats so star counter
                                }
                                int responsePayLoadLength = System.Convert.ToInt32(wirelessPacketCollection[1].Payload[0].ToString());
                                NetworkStatsManager objNwStaMgr = new NetworkStatsManager();
                                iReturnVal = objNwStaMgr.fillNetworkStatData2(wirelessPacketCollection[1], responsePayLoadLength, nStatData);

                                if (iReturnVal == -1)
                                {
                                    iStatsReturnVal = -1;
                                    return iReturnVal;
                                }
                            }
                            else// data was not received hence return -10
                            {
                                iStatsReturnVal = -10;
                                return -10;
                            }
                        }
                        else // data was not received hence return -10
                        {
                            iStatsReturnVal = -10;
                            return -10;
                        }

                    }
                    else
                    {
                        iStatsReturnVal = -10;
                        return -10;
                    }

                }
            }
            catch
            {
                iStatsReturnVal = -1;
                return -1;
            }
            // Reached on a successful fill or when the request type matched neither branch.
            iStatsReturnVal = 0;
            return 0;
        }

        private void lblCreateMeshNW_Click(object sender, EventArgs e)
        {

        }
        #endregion

    }
}
