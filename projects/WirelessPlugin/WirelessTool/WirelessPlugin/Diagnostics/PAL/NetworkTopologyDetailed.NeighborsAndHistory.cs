/*
 * Fills and manages the neighbor (RSSI) and statistics/history parts of the detailed topology
 * window. The neighbor retrieve handler validates the selected gateway, checks its lock state or
 * asks for a password, and requests statistics through the scan form. fillDevcieNeigbors then
 * writes one grid row per device, using rSSIdisplayText and the two type-letter helpers to build
 * each row's text. Retrieved data is kept in the shared nStatData and as the only entry of
 * udtStatsData, which the two save handlers store through udtManager, while fetchStatsDisplay
 * reloads stored data through the same manager and redraws the grids and gateway panel. The
 * retrieve and history handlers set bIsScanIsOffByOpearation on the scan form while they run and
 * clear it in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Threading;
using System.IO.Ports;
using System.Timers;
using System.Windows.Forms;
using System.Resources;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.PAL;
using Honeywell.WirelessTool.WirelessPlugin.Common;
using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics;
//using Honeywell.PCTools.Diagnostics.PAL.Utilities;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    public partial class NetworkTopologyDetailed : CustomWindow, INavigationManager
    {
        #region Implementation of INavigationManager
        /// <summary>
        /// Set the grid height and row values to occupy the maximum space
        /// </summary>
        private void setGridRows()
        {
            // Sizing is best effort: any exception, including a division by zero when the first
            // row's height is zero, is swallowed and the grid is left as it is.
            try
            {
                // An empty grid has no row height to measure, so it is not padded.
                if (gridMeshAttributes.Rows.Count > 0)
                {
                    //We are trying to computer the per row height
                    int rowsHeight = gridMeshAttributes.Rows[0].Height;
                    //We are computing the possible max rows to the height
                    rowsHeight = gridMeshAttributes.Height / rowsHeight;
                    //We are adding the rest of rows, which will make the grid looks better in that it will occupy max space.
                    if (gridMeshAttributes.Rows.Count < rowsHeight)
                    {
                        // Example: rows 22 px high in a 440 px grid give 20 rows that fit; with 5
                        // data rows, 20 - (5 + 2) = 13 blank rows are added, for 18 in total. When
                        // the grid already holds 18 or 19 rows, the count passed is zero or
                        // negative, which DataGridViewRowCollection.Add(int) rejects with an
                        // exception, and the catch leaves the rows unchanged.
                        gridMeshAttributes.Rows.Add((rowsHeight - (gridMeshAttributes.Rows.Count + 2)));
                    }
                }
            }
            catch { }
        }
        #endregion Implementation of INavigationManager
        #region InnerClasses
        #region Neigbors 
        /// <summary>
        /// This function will return the displayed text, which will give the rssi and neighbors and their respective slc ids
        /// </summary>
        /// <param name="dRSSI">The class will have access to displayable text with  RSSI and Neighbors information</param>
        /// <param name="nStatData">This will have retrived statistics data, which has all the neighbor information</param>
        /// <param name="strSLCCaller">It will have the slc id of the device of which the RSSI and neighbors information is of.</param>
        /// <returns>It will return the DisplayString for the assgiend device.</returns>
        private string rSSIdisplayText(DeviceStatisticsRSSI dRSSI, NetworkStatisticsData nStatData, string strSLCCaller)
        {
            // Any exception, for example when nStatData.SLCForNeighbors has fewer entries than
            // dRSSI.rSSIFromNeighbors, makes the method return an empty string instead of partial
            // text.
            try
            {
                string strRSSI = string.Empty;
                string rSSIdisplayText = string.Empty;
                // Walking from the highest index down to 0 puts neighbors into the text in reverse
                // array order and makes index 0 the final entry that closes the string.
                for (int i = dRSSI.rSSIFromNeighbors.Length - 1; i > -1; i--)
                {
                    String strNeighborAddress = string.Empty;
                    String strNeighborRSSI = string.Empty;
                    // A neighbor slot equal to str255 is shown as strNA; any other value is used
                    // as the address text.
                    if (nStatData.SLCForNeighbors[i] == str255)
                    {
                        strNeighborAddress = strNA;
                    }
                    else
                    {
                        strNeighborAddress = nStatData.SLCForNeighbors[i];
                    }
                    // RSSI readings equal to str127 or str255 are both treated as unavailable.
                    if (dRSSI.rSSIFromNeighbors[i] == str127 || dRSSI.rSSIFromNeighbors[i] == str255)
                    {
                        strNeighborRSSI = strNA;
                    }
                    else
                    {
                        strNeighborRSSI = dRSSI.rSSIFromNeighbors[i];
                    }
                    // A slot whose address or RSSI is the text "0" adds nothing, not even the
                    // header.
                    if (!(strNeighborAddress == "0") && !(strNeighborRSSI == "0"))
                    {
                        // The header is added only when the highest-index slot passes the "0"
                        // filter, so text built from lower slots alone has no header.
                        if (i == (dRSSI.rSSIFromNeighbors.Length - 1))
                        {
                            strRSSI = "( SLC address -> SLC address : RSSI in -dBm ) : ";
                            rSSIdisplayText += strRSSI;
                        }
                        // Only known addresses get a type letter. getDeviceTypeForStats matches by
                        // SLC and slot index and yields "" when no device entry matches, which
                        // leaves the address without a prefix.
                        if (strNeighborAddress != strNA)
                        {
                            strNeighborAddress = getDeviceTypeForStats(nStatData, strNeighborAddress, i) + strNeighborAddress;
                        }
                        // Index 0 is the last entry written, so it gets no trailing separator.
                        if (i == 0)
                        {
                            // For the last slot, an entry is written when either the address or
                            // the RSSI is known, so an unknown address with a known reading still
                            // appears.
                            if (!(strNeighborAddress.Equals(strNA)) || !(strNeighborRSSI.Equals(strNA)))
                            {
                                // When the reading is unavailable, strMinusDbm is left off so
                                // strNA is not followed by a unit.
                                if (strNeighborRSSI.Equals(strNA))
                                {
                                    strRSSI = '(' + strSLCCaller + ' ' + "->" + ' ' + strNeighborAddress + ") : " + strNeighborRSSI;
                                }
                                else
                                {
                                    strRSSI = '(' + strSLCCaller + ' ' + "->" + ' ' + strNeighborAddress + ") : " + strNeighborRSSI + strMinusDbm;
                                }
                                rSSIdisplayText += strRSSI;
                                // If the text holds no ", ", LastIndexOf returns -1 and Remove
                                // throws; the empty catch keeps the text as built.
                                try
                                {
                                    int lastCharIndex = rSSIdisplayText.LastIndexOf(", ");
                                    rSSIdisplayText = rSSIdisplayText.Remove(lastCharIndex, 2);
                                }
                                catch { }
                            }
                        }
                        else
                        {
                            // For slots other than 0, the inner test requires a known address, so
                            // a reading with an unknown address is dropped here.
                            if (!(strNeighborAddress.Equals(strNA)) || !(strNeighborRSSI.Equals(strNA)))
                            {
                                if (!strNeighborAddress.Equals(strNA))
                                {
                                    if (strNeighborRSSI.Equals(strNA))
                                    {
                                        // Entries before the last end with a comma and two spaces
                                        // as the separator.
                                        strRSSI = '(' + strSLCCaller + ' ' + "->" + ' ' + strNeighborAddress + ") :  " + strNeighborRSSI + ",  ";
                                    }
                                    else
                                    {
                                        strRSSI = '(' + strSLCCaller + ' ' + "->" + ' ' + strNeighborAddress + ") :  " + strNeighborRSSI + strMinusDbm + ",  ";
                                    }
                                    rSSIdisplayText += strRSSI;
                                }
                            }
                        }
                    }
                }
                // A device with no qualifying neighbor gets strNoData instead of blank or
                // whitespace-only text.
                if (rSSIdisplayText.Trim().Length == 0)
                {
                    rSSIdisplayText = strNoData;
                }
                // Each call sets both scrollbars on gridNeighbors as a side effect, whichever
                // device it formats.
                gridNeighbors.ScrollBars = ScrollBars.Both;
                return rSSIdisplayText;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// This function will return the device type for a passed displayabletext object
        /// </summary>
        /// <param name="dRSSI">It will have the passed displayable object</param>
        /// <returns>This function will return M, D, U, or string.empty, which will signify Mobile, Device, Unknow, string.empty</returns>
        private string getDevcieTypeForStats(DeviceStatisticsRSSI dRSSI)
        {
            // Classification uses the node type only; the catch returns "" so a failure leaves the
            // SLC address without a prefix.
            try
            {
                // These five node types are shown with the letter "D".
                if (dRSSI.deviceType == NodeType.FDAP || dRSSI.deviceType == NodeType.OneWireless || dRSSI.deviceType == NodeType.MultiHopDevice || dRSSI.deviceType == NodeType.DirectConnectedDevice || dRSSI.deviceType == NodeType.Wallwing)
                {
                    return "D";
                }
                else if (dRSSI.deviceType == NodeType.MonitorPro || dRSSI.deviceType == NodeType.AlarmEnabledMonitorPr || dRSSI.deviceType == NodeType.SystemManager || dRSSI.deviceType == NodeType.MonitorProCompact || dRSSI.deviceType == NodeType.MonitorProCompactPlus || dRSSI.deviceType == NodeType.MAP_Rev4 || dRSSI.deviceType == NodeType.MAP_Rev3 || dRSSI.deviceType == NodeType.GMAP || dRSSI.deviceType == NodeType.MAP_RevS || dRSSI.deviceType == NodeType.Composer)
                {
                    // The ten node types in the else-if test above are shown as "M"; every other
                    // type falls through to "U".
                    return "M";
                }
                else
                {
                    return "U";
                }
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// This function is primarily for the latest neighbors functionality. This functions return the devicetype(whether the device is MAP or FDAP),
        /// by comparing the local device type with a list of stored device types.
        /// </summary>
        /// <param name="nStatData">This will have the latest device information obtained from the latest decoding of neighbors, this is a devicetype list</param>
        /// <param name="strSLC">It will have the SLC address for the device id, we are retreiveing devicetype for</param>
        /// <param name="iCnt">It will have the available offset for the device, so it will be easy to find the device in the list to compare device types</param>
        /// <returns>It will return the String signifying whether its a device(D), Map(M) or Unknown(U)</returns>
        private string getDeviceTypeForStats(NetworkStatisticsData nStatData, string strSLC, int iCnt)
        {
            // The catch returns "", the same value as no match, so the caller cannot tell the two
            // apart and writes the address without a letter.
            try
            {
                // iStart pairs each list entry with a slot index. It starts at 49 for the first
                // entry and drops by one per entry, so entry k matches only when iCnt is 49 - k.
                // Example: iCnt 47 can only match the third entry, and only if that entry's
                // deviceSLCAddress equals strSLC.
                int iStart = 49;
                foreach (DeviceStatisticsRSSI dRSSI in nStatData.lstDeviceStatisticsRSSI)
                {
                    // Both the address and the position must agree; an equal address at another
                    // position is skipped.
                    if (dRSSI.deviceSLCAddress.Equals(strSLC) && iCnt == iStart)
                    {
                        // Same grouping as getDevcieTypeForStats: the five device types give "D",
                        // the ten listed types give "M", and the rest give "U".
                        if (dRSSI.deviceType == NodeType.FDAP || dRSSI.deviceType == NodeType.OneWireless || dRSSI.deviceType == NodeType.MultiHopDevice || dRSSI.deviceType == NodeType.DirectConnectedDevice || dRSSI.deviceType == NodeType.Wallwing)
                        {
                            return "D";
                        }
                        else if (dRSSI.deviceType == NodeType.MonitorPro || dRSSI.deviceType == NodeType.AlarmEnabledMonitorPr || dRSSI.deviceType == NodeType.SystemManager || dRSSI.deviceType == NodeType.MonitorProCompact || dRSSI.deviceType == NodeType.MonitorProCompactPlus || dRSSI.deviceType == NodeType.GMAP || dRSSI.deviceType == NodeType.MAP_RevS || dRSSI.deviceType == NodeType.Composer || dRSSI.deviceType == NodeType.MAP_Rev3 || dRSSI.deviceType == NodeType.MAP_Rev4)
                        {
                            return "M";
                        }
                        else
                        {
                            return "U";
                        }
                    }
                    iStart--;
                }
                // Reached when no entry matches, including when the list is empty.
                return "";
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// This function will fill the NeigborsGrid with the passed nStatData
        /// </summary>
        /// <param name="nStatData">It will have the gateway neigbors data information</param>
        /// <returns>It will return 0, if everything gets fine, if -1 then the gateway doesnt have any neigbor information</returns>
        private int fillDevcieNeigbors(NetworkStatisticsData nStatData)
        {
            // Any exception during filling returns -1, the same code as missing data; rows already
            // written stay in the grid.
            try
            {
                // A null or empty device list leaves the grid and the export button untouched and
                // returns -1.
                if (nStatData.lstDeviceStatisticsRSSI != null)
                {
                    if (nStatData.lstDeviceStatisticsRSSI.Count > 0)
                    {
                        //We need to fill from the last column to the first in order, to preserve the rSSIText is in order
                        int iNeighborsColumn = 1;
                        int iDeviceColumn = 0;
                        int iRow = 0;
                        bool bIsNeigborsDataPresent = false;
                        // Rows are cleared and then added in one call, so the grid holds exactly
                        // one row per device entry, in list order.
                        gridNeighbors.Rows.Clear();
                        gridNeighbors.Rows.Add(nStatData.lstDeviceStatisticsRSSI.Count);
                        foreach (DeviceStatisticsRSSI deviceRSSI in nStatData.lstDeviceStatisticsRSSI)
                        {
                            bIsNeigborsDataPresent = true;
                            String strDeviceType = getDevcieTypeForStats(deviceRSSI);
                            // Column 0 shows the type letter joined to the device's SLC address.
                            // The same joined text is passed to rSSIdisplayText as the caller, so
                            // each neighbor entry for the row starts with it.
                            gridNeighbors[iDeviceColumn, iRow].Value = strDeviceType + deviceRSSI.deviceSLCAddress;
                            //to make it more human readable, we are setting grid style wrapmode to true
                            gridNeighbors[iNeighborsColumn, iRow].Value = rSSIdisplayText(deviceRSSI, nStatData, (strDeviceType + deviceRSSI.deviceSLCAddress));
                            gridNeighbors[iNeighborsColumn, iRow].Style.WrapMode = DataGridViewTriState.True;
                            iRow++;
                        }
                        // The export button is enabled once at least one row has been written.
                        if (bIsNeigborsDataPresent)
                        {
                            if (!btnExportNeighbourData.Enabled)
                            {
                                btnExportNeighbourData.Enabled = true;
                            }
                        }
                        else
                        {
                            btnExportNeighbourData.Enabled = false;
                        }
                        // 0 tells btnNeigborsUpload_Click that the grid was filled, which then
                        // enables saving; fetchStatsDisplay ignores the result.
                        return 0;
                    }//if (nStatData.lstDeviceStatisticsRSSI.Count > 0)
                }//if (nStatData.lstDeviceStatisticsRSSI != null)
                return -1;
            }
            catch (Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// This event occurs on "Reterive Neigbors" Button Presssed: Part of First Tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNeigborsUpload_Click(object sender, EventArgs e)
        {
            // The scan-off flag is set and the button disabled before any checks. The finally
            // block undoes both on every path, including the early returns after a message.
            try
            {
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = true;
                btnNeigborsUpload.Enabled = false;                                                                                
                if (objWirelessNodeSelectedOnCommunicator != null)
                {
                    // The node state is refreshed from the scan form before use, so a gateway that
                    // changed mode since it was selected is caught here.
                    objWirelessNodeSelectedOnCommunicator.State = WirelessPlugin.objScanForm.getCurrentNodeState(objWirelessNodeSelectedOnCommunicator.SerialNo);
                    if (objWirelessNodeSelectedOnCommunicator.State == NodeState.Factory_Default)
                    {
                        MessageBox.Show(strFactoryDefaultGatewaySelected, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                    else if (objWirelessNodeSelectedOnCommunicator.State != NodeState.Normal)
                    {
                        // Any state other than Normal and Factory_Default is rejected with
                        // strRescueMode.
                        MessageBox.Show(strRescueMode, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else
                {
                    MessageBox.Show(strNoGatewaySelectedNeighbors, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                // FindLast takes the newest lock record for the selected serial number. If that
                // record is set and LockingTracker_WithinInterval accepts it for the node, the
                // request runs without a password prompt. Otherwise the else branch asks for
                // access first, and both branches then send the same request.
                LockingTracker lt = LockUnLockCommonTracker.Instance.lstLockingTracker.FindLast(x => x.strSerialNumber.Equals(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo));
                WirelessNode objwn = WirelessPlugin.objScanForm.giveWirelessNode(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo);
                if (lt != null && lt.enumLockStatus != LockStatus.NOT_SET && LockUnLockCommonTracker.Instance.LockingTracker_WithinInterval(lt,objwn))
                {
                    this.Cursor = Cursors.WaitCursor;
                    // Scan events are switched off during the request; the finally block switches
                    // them back on only while a gateway is still selected.
                    this.mHandler.switchScanEvent(false);
                    this.Cursor = Cursors.WaitCursor;
                    // The manager and data holder are created on first use and reused across
                    // clicks, so nStatData is the same object that the save and export paths read.
                    if (udtManager == null)
                    {
                        udtManager = new NetworkStatsManager();
                    }
                    if (nStatData == null)
                    {
                        nStatData = new NetworkStatisticsData();
                    }
                    if (objWirelessNodeSelectedOnCommunicator.SerialNo.Equals(string.Empty))
                    {
                        MessageBox.Show(strNoGatewaySelectedNeighbors, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    // The request is a TakeStats packet for the selected gateway's serial number
                    // with an empty payload.
                    WirelessPacket pkt = new WirelessPacket();
                    pkt.NodeType = NodeType.Gateway;
                    pkt.Payload = new byte[0];
                    pkt.MessageType = MessageType.TakeStats;
                    pkt.SerialNo = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo;
                    // The handler pauses for one second on the UI thread before sending, and the
                    // window does not respond during that time.
                    Thread.Sleep(1000);
                    int iNumberOfMinutes = -1;
                    // nStatData is filled by reference, and the return code picks the outcome. 0
                    // fills the grid, -1 and -2 show strNoData, and -10 shows strNeigborsFailed.
                    // -20 and any other code show nothing.
                    int iRetVal = WirelessPlugin.objScanForm.RetrieveNetworkStatsticsBG(ref nStatData, pkt, 2, ref iNumberOfMinutes);
                    if (iRetVal == 0)
                    {
                        iRetVal = -1;
                        // fillDevcieNeigbors returns -1 when the retrieved data holds no device
                        // entries, which is reported as a neighbor failure rather than as no data.
                        iRetVal = fillDevcieNeigbors(nStatData);
                        if (iRetVal == -1)
                        {
                            MessageBox.Show(strNeigborsFailed, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            btnSaveStatistics.Enabled = true;
                            btnExportNeighbourData.Enabled = true;
                            lblRSSITime.Dock = DockStyle.Bottom;
                            // The time label goes through getDateTimeValidated, so a collection
                            // time ahead of the local clock is shown as "Unknown".
                            lblRSSITime.Text = "Neighbors data collection time : " + getDateTimeValidated(nStatData.statsDateTimeRSSI);
                            if (udtStatsData.lstStatsData.Count > 0)
                            {
                                // The save collection is emptied before adding, so it holds only
                                // the latest retrieval and btnSaveStatistics_Click stores just
                                // that.
                                udtStatsData.lstStatsData.RemoveRange(0, udtStatsData.lstStatsData.Count);
                            }
                            udtStatsData.lstStatsData.Add(nStatData);
                        }
                    }//if (iRetVal == 0)
                    else if (iRetVal == -1)
                    {
                        MessageBox.Show(strNoData, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if (iRetVal == -2)
                    {
                        MessageBox.Show(strNoData, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if (iRetVal == -10)
                    {
                        MessageBox.Show(strNeigborsFailed, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else if (iRetVal == -20)
                    {
                    }
                }
                else
                {
                    // Without a current lock record the password check gates the request; a
                    // refusal returns without any message from this handler.
                    if (!ScanForm.objPasswordManagement.AllowAccess(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator))
                    {
                        return;
                    }
                    this.Cursor = Cursors.WaitCursor;
                    this.mHandler.switchScanEvent(false);
                    this.Cursor = Cursors.WaitCursor;
                    if (udtManager == null)
                    {
                        udtManager = new NetworkStatsManager();
                    }
                    if (nStatData == null)
                    {
                        nStatData = new NetworkStatisticsData();
                    }
                    if (objWirelessNodeSelectedOnCommunicator.SerialNo.Equals(string.Empty))
                    {
                        MessageBox.Show(strNoGatewaySelectedNeighbors, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    WirelessPacket pkt = new WirelessPacket();
                    pkt.NodeType = NodeType.Gateway;
                    pkt.Payload = new byte[0];
                    pkt.MessageType = MessageType.TakeStats;
                    pkt.SerialNo = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo;
                    Thread.Sleep(1000);
                    int iNumberOfMinutes = -1;
                    // Same request and result handling as the locked branch above.
                    int iRetVal = WirelessPlugin.objScanForm.RetrieveNetworkStatsticsBG(ref nStatData, pkt, 2, ref iNumberOfMinutes);
                    if (iRetVal == 0)
                    {
                        iRetVal = -1;
                        iRetVal = fillDevcieNeigbors(nStatData);
                        if (iRetVal == -1)
                        {
                            MessageBox.Show(strNeigborsFailed, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        else
                        {
                            btnSaveStatistics.Enabled = true;
                            btnExportNeighbourData.Enabled = true;
                            lblRSSITime.Dock = DockStyle.Bottom;
                            lblRSSITime.Text = "Neighbors data collection time : " + getDateTimeValidated(nStatData.statsDateTimeRSSI);
                            if (udtStatsData.lstStatsData.Count > 0)
                            {
                                udtStatsData.lstStatsData.RemoveRange(0, udtStatsData.lstStatsData.Count);
                            }
                            udtStatsData.lstStatsData.Add(nStatData);
                        }
                    }//if (iRetVal == 0)
                    else if (iRetVal == -1)
                    {
                        MessageBox.Show(strNoData, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if (iRetVal == -2)
                    {
                        MessageBox.Show(strNoData, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    else if (iRetVal == -10)
                    {
                        MessageBox.Show(strNeigborsFailed, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    else
                    {
                    }
                }
            }
            catch (Exception ee)
            {
                // Exceptions end the handler without a message; the finally block still restores
                // the cursor, the flag and the button.
                return;
            }
            finally
            {
                // If the USB link was lost during the request, the time label and the selection
                // are cleared.
                if (WirelessPlugin.objScanForm.bIfUSBRemoved)
                {
                    lblRSSITime.Text = string.Empty;
                    objWirelessNodeSelectedOnCommunicator = null;
                }
                // Scan events resume only while a gateway remains selected.
                if (WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null)
                {
                    this.mHandler.switchScanEvent(true);
                }
                this.Cursor = Cursors.Default;
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = false;
                // Re-enabling the button here makes it usable again after any outcome.
                btnNeigborsUpload.Enabled = true;
            }
        }

        /// <summary>
        /// This event will be called on Rescue/Unlock Button press: Part of Third Tab
        /// 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnUploadHistory_Click(object sender, EventArgs e)
        {
            // The selection is checked for null before the lock record is looked up. Any exception
            // is caught and ends the handler silently.
            try
            {
                //History Code
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = true;
                // A null selection is rejected before the lock lookup, whose lambda reads the
                // selection's serial number.
                if (objWirelessNodeSelectedOnCommunicator == null)
                {
                    MessageBox.Show(PopupMessages____MOVED.NO_GATEWAY_SELECTED_FOR_HISTORY, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
                LockingTracker lt = LockUnLockCommonTracker.Instance.lstLockingTracker.FindLast(x => x.strSerialNumber.Equals(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo));
                WirelessNode objwn = WirelessPlugin.objScanForm.giveWirelessNode(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo);
                // The same lock test as in the neighbor handler decides whether the password
                // prompt is skipped.
                if (lt != null && lt.enumLockStatus != LockStatus.NOT_SET && LockUnLockCommonTracker.Instance.LockingTracker_WithinInterval(lt,objwn))
                {
                    if (objWirelessNodeSelectedOnCommunicator != null)
                    {
                        // Unlike the neighbor handler, this one rejects only Factory_Default and
                        // Rescue; any other state goes on to the confirmation.
                        objWirelessNodeSelectedOnCommunicator.State = WirelessPlugin.objScanForm.getCurrentNodeState(objWirelessNodeSelectedOnCommunicator.SerialNo);
                        if (objWirelessNodeSelectedOnCommunicator.State == NodeState.Factory_Default)
                        {
                            MessageBox.Show(strFactoryDefaultGatewaySelected, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        else if (objWirelessNodeSelectedOnCommunicator.State == NodeState.Rescue)
                        {
                            MessageBox.Show(strRescueMode, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        else if (DialogResult.OK == MessageBox.Show(PopupMessages____MOVED.HISTORY_TAKES_TIME_CONTINUE, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
                        {
                            // Retrieval starts only after the user confirms with OK; Cancel
                            // returns without further action.
                            RetrieveHistoryEvents();

                        }
                        else
                        {              
                            return;
                        }                       
                    }
                    else
                    {
                        MessageBox.Show(PopupMessages____MOVED.NO_GATEWAY_SELECTED_FOR_HISTORY, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return;
                    }
                }
                else
                {
                    // In the unlocked branch the password check comes first, and a refusal ends
                    // the handler without a message.
                    if (!ScanForm.objPasswordManagement.AllowAccess(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator))
                    {
                        return;
                    }
                    if (objWirelessNodeSelectedOnCommunicator != null)
                    {
                        objWirelessNodeSelectedOnCommunicator.State = WirelessPlugin.objScanForm.getCurrentNodeState(objWirelessNodeSelectedOnCommunicator.SerialNo);
                        if (objWirelessNodeSelectedOnCommunicator.State == NodeState.Factory_Default)
                        {
                            MessageBox.Show(strFactoryDefaultGatewaySelected, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        else if (objWirelessNodeSelectedOnCommunicator.State == NodeState.Rescue)
                        {
                            MessageBox.Show(strRescueMode, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        }
                        else if (DialogResult.OK == MessageBox.Show(PopupMessages____MOVED.HISTORY_TAKES_TIME_CONTINUE, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk))
                        {
                            RetrieveHistoryEvents();

                        }
                        else
                        {
                        }                       
                    }
                    else
                    {
                        MessageBox.Show(PopupMessages____MOVED.NO_GATEWAY_SELECTED_FOR_HISTORY, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }                            
            }
            catch (Exception ee)
            {
                return;
            }
            finally
            {
                // Only the scan-off flag is reset here; this handler does not change the cursor or
                // the scan events.
                WirelessPlugin.objScanForm.bIsScanIsOffByOpearation = false;
            }
        }
        #endregion Neigbors
        #region Statistics
        /// <summary>
        /// Save button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveStatsData_Click(object sender, EventArgs e)
        {
            try
            {
                // udtManager and udtStatsData come from an earlier retrieval or fetch. If the call
                // throws, the exception's message is shown as it is.
                int iRetVal = udtManager.insertStatsData(udtStatsData);

                // insertStatsData reports success with 0; any other value means a failed save.
                if (iRetVal == 0)
                {
                    MessageBox.Show(strDataSaved, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    btnSaveStatsData.Enabled = false;
                    // Disabling the button and clearing bIsDataFetched after a save stops this
                    // button from saving the same data again.
                    bIsDataFetched = false;

                }
                else
                {
                    MessageBox.Show(strDataNotSaved, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// This functio will fetch history from the local commix and fill the network statistics data
        /// </summary>
        private void fetchStatsDisplay()
        {
            // Any exception is swallowed, so a failed load leaves the window showing whatever it
            // held before.
            try
            {
                if (udtManager == null)
                {
                    udtManager = new NetworkStatsManager();
                }
                // Only the first stored entry is displayed; later entries in the collection are
                // ignored.
                NetworkStatisticsDataCollection objCollection = udtManager.fetchStatsData();
                if (objCollection != null)
                {
                    if (objCollection.lstStatsData.Count > 0)
                    {
                        btnExport.Enabled = true;
                        btnExportNeighbourData.Enabled = true;
                        // The loaded entry replaces the shared nStatData that the neighbor grid
                        // and later saves use.
                        nStatData = objCollection.lstStatsData[0];
                        fillNetworkStatisticsDataGridAttributes(nStatData);
                        if (gatewayData != null)
                        {
                            gatewayData.SlotNo = nStatData.slotNo;
                            gatewayData.SLCAddress = nStatData.slcAddress;
                            gatewayData.MeshId = nStatData.meshId;
                            gatewayData.DeviceType = nStatData.deviceType;
                            gatewayData.SerialNo = nStatData.serialNo;
                            gatewayData.DisplayName = nStatData.meshId;
                            gatewayData.SoftwareVersion = nStatData.sofwareVersion;
                            gatewayData.CollectionTime = nStatData.statsDateTime;
                            // An empty slot number selects the limited gateway view on the
                            // statistics control; otherwise the full gateway data is set.
                            if (gatewayData.SlotNo == string.Empty)
                            {
                                this.networkStatHolder.nwStatsControl1.LimitedGatewayData = gatewayData;
                            }
                            else
                            {
                                this.networkStatHolder.nwStatsControl1.GatewayData = gatewayData;
                            }
                        }

                        // The neighbor grid is refilled from the same entry; its -1 result for an
                        // entry without device data is ignored.
                        fillDevcieNeigbors(nStatData);
                        bIsDataFetched = true;
                        if (nStatData != null)
                        {
                            // A default DateTime means no timestamp was stored, so the label keeps
                            // its previous text.
                            if (nStatData.statsDateTimeRSSI != default(DateTime))
                            {
                                lblRSSITime.Text = "Neighbors data collection time : " + getDateTimeValidated(nStatData.statsDateTimeRSSI);
                            }
                            if (nStatData.statsDateTime != default(DateTime))
                            {
                                lblStatsTime.Text = "Network statistics collection time : " + getDateTimeValidated(nStatData.statsDateTime);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Returns "Unknown" for timestamps later than the local clock and for any failure;
        /// otherwise it returns the DateTime text in the current culture. Example: a gateway time
        /// one hour ahead of DateTime.Now yields "Unknown", while one an hour behind is printed as
        /// it is.
        /// </summary>
        private string getDateTimeValidated(DateTime dtFromGateway)
        {
            string strValidatedTime = "Unknown";
            try
            {
                if (dtFromGateway > DateTime.Now)
                {
                    return strValidatedTime;
                }
                else
                {
                    return dtFromGateway.ToString();
                }
            }
            catch
            {
                return strValidatedTime;
            }
        }

        /// <summary>
        /// This Function is for the Save Button clicked at 1st Tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnSaveStatistics_Click(object sender, EventArgs e)
        {
            // Saves the same udtStatsData collection as btnSaveStatsData_Click, but with the
            // neighbor messages and its own button.
            try
            {
                // udtStatsData holds only the last neighbor retrieval, because
                // btnNeigborsUpload_Click empties it before adding.
                int iRetVal = udtManager.insertStatsData(udtStatsData);

                if (iRetVal == 0)
                {
                    MessageBox.Show(strDataSavedNeighbors, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    btnSaveStatistics.Enabled = false;
                    bIsDataFetched = false;

                }
                else
                {
                    MessageBox.Show(strDataNotSavedNeighbors, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Export button is at 3rd tab
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnExport_Click(object sender, EventArgs e)
        {
            try
            {
                // Any exception from ExportEvents is replaced by the generic export error message.
                ExportEvents();
            }
            catch
            {
                MessageBox.Show(PopupMessages____MOVED.HISTORY_EVENTS_EXPORT_ERROR_MESSAGE, PopupMessages____MOVED.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        #endregion Statistics
        #endregion InnerClasses
    }
}
