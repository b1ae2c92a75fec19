/*
 * Drives the firmware upgrade form's three grids: gateways (column names ending in "1"), display
 * drivers of type WDM (ending in "2") and all other devices (no suffix). Every row is tied to a
 * WirelessNode held in the node lists on the shared WirelessPlugin.objScanForm, and two flags on
 * each node, bIsCompatiable and bIsFirmwareSelected, decide whether the row takes part. Once a
 * firmware file name is set, fillListWhileRefresh calls CheckCompatibility to match each node's
 * hardware version against the allowed list for that file and sets the selection image.
 * setGUIDuringUpdate marks chosen rows as pending; updateGateways and updateDevices then write
 * progress and results into the rows. The clear-link handlers reset file names, images and flags,
 * and do nothing while bIsFirmwareUpdateProgress is true.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
//using Honeywell.WirelessTool.GatewayInterface;
//using Honeywell.WirelessTool.Wireless;
using Honeywell.WirelessTool.WirelessInterfaces;
namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// uctrlFirmwareUpgrade
    /// </summary>
    public partial class uctrlFirmwareUpgrade : Form
    {
        #region Internal methods

        /// <summary>
        /// This is used to set cell of the devices which are out of range
        /// </summary>
        private void setOutOfRangeinGrid()
        {
            // The empty catch swallows any exception, so cells already written before a failure
            // keep their new value.
            try
            {
                // The count is read once and the list is then read by index; this loop does not
                // re-check the count the way the clear methods do.
                int noOfnodes = WirelessPlugin.objScanForm.lstGUINodesOutOfRange.Count;
                for (int i = 0; i < noOfnodes; i++)
                {
                    WirelessNode wNode =
                            WirelessPlugin.objScanForm.lstGUINodesOutOfRange[i];
                    // Only NodeType.GATEWAY is looked up in gridGateways here. Every type other
                    // than GATEWAY and WDM, APM_GATEWAY included, goes to the last branch and is
                    // looked up in gridDevices.
                    if (wNode.Type == NodeType.GATEWAY)
                    {
                        // A row is marked only when its node is both compatible and selected. All
                        // other rows keep whatever progress text they already show.
                        if (wNode.bIsCompatiable)
                        {
                            if (wNode.bIsFirmwareSelected)
                            {
                                // getRowIndexGateway gives -1 when the node has no row, and the
                                // cell write is then skipped.
                                int rowIndex = getRowIndexGateway(wNode);

                                if (rowIndex != -1)
                                {
                                    gridGateways[strcolProgress + "1", rowIndex].Value = strNotInRange;
                                }
                            }
                        }

                    }
                    else if (wNode.Type == NodeType.WDM)
                    {
                        // The row lookup runs before the flag checks here, but the same three
                        // conditions must all hold before the cell is written.
                        int rowIndex = getRowIndexLCDUI(wNode);
                        if (rowIndex != -1 && wNode.bIsFirmwareSelected && wNode.bIsCompatiable)
                        {

                            gridLCDUI[strcolProgress + "2", rowIndex].Value = strNotInRange;

                        }

                    }
                    else
                    {
                        int rowIndex = getRowIndexDevice(wNode);
                        if (rowIndex != -1 && wNode.bIsFirmwareSelected && wNode.bIsCompatiable)
                        {

                            gridDevices[strcolProgress, rowIndex].Value = strNotInRange;

                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns true at the first gateway in lstGUINodesGateways that is both compatible and
        /// selected, and false for an empty list. Out-of-range gateways are not considered.
        /// </summary>
        private bool gatewaysSelectedForUpgrade()
        {
            foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesGateways)
            {
                if (wNode.bIsCompatiable && wNode.bIsFirmwareSelected)
                {

                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Puts strPending into the progress cell of every compatible, selected row before the
        /// update loops run. Gateways come from lstGUINodesGateways; display drivers and devices
        /// come from lstGUINodesInRange, so out-of-range nodes are not marked here.
        /// </summary>
        private void setGUIDuringUpdate()
        {
            try
            {
                // One row index serves all three loops and is set again before each use; -1 always
                // means the node has no row in that grid.
                int rowIndex = -1;
                foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesGateways)
                {
                    if (wNode.bIsCompatiable && wNode.bIsFirmwareSelected)
                    {
                        rowIndex = getRowIndexGateway(wNode);
                        if (rowIndex != -1)
                        {
                            gridGateways[strcolProgress + "1", rowIndex].Value = strPending;                        
                        }
                    }

                }

                // The first pass over the in-range list handles only WDM nodes in gridLCDUI. The
                // next loop walks the same list again for every other type.
                foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
                {
                    if (wNode.Type == NodeType.WDM)
                    {
                        rowIndex = getRowIndexLCDUI(wNode);
                        if (rowIndex != -1 && wNode.bIsFirmwareSelected && wNode.bIsCompatiable)
                        {

                            gridLCDUI[strcolProgress + "2", rowIndex].Value = strPending;
                        }

                    }
                }
                foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
                {

                    // Every in-range node that is not WDM is looked up in gridDevices, gateway
                    // types included; nodes without a device row are skipped through the -1 check.
                    if (!(wNode.Type == NodeType.WDM))
                    {
                        rowIndex = getRowIndexDevice(wNode);

                        if (rowIndex != -1 && wNode.bIsFirmwareSelected && wNode.bIsCompatiable)
                        {
                            gridDevices[strcolProgress, rowIndex].Value = strPending;
                        }
                    }
                }

            }
            catch
            {

            }
        }

        /// <summary>
        /// Walks lstGUINodesGateways and handles each compatible, selected gateway that has a row.
        /// It shows the progress text, then either writes an error code or records the new versions
        /// and clears the node's selection. Returns 0 after the loop, -111 when that code ends the
        /// pass early, and -1 if an exception is thrown; the finally block repaints the grid in
        /// every case.
        /// </summary>
        private int updateGateways()
        {
            try
            {
                int iRowIndex = 0;
                // ret is the result code tested in both file branches. A non-zero value sends the
                // node down the error path, and -111 in particular stops the whole pass.
                int ret = -1;
                foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesGateways)
                {

                    if (wNode.bIsCompatiable && wNode.bIsFirmwareSelected)
                    {
                        iRowIndex = getRowIndexGateway(wNode);
                        if (iRowIndex != -1)
                        {
                            // The progress cell gets stringProgessStatusGrid before the branch for
                            // the loaded file decides the final text.
                            gridGateways[strcolProgress + "1", iRowIndex].Value = stringProgessStatusGrid;
                            // Refresh repaints the grid at once, so the progress text shows while
                            // this method keeps running.
                            gridGateways.Refresh();

                            // When the SLC file name is set, this branch is taken even if an RF
                            // file name is also set. The RF branch below runs only when the SLC
                            // name is empty.
                            if (strFilenameForGatewaySLC != string.Empty)
                            {
                                lblInfo.Text = "Updating Gateway at SLC address " + wNode.iSLCAddress;
                                // The time estimate labels stay hidden while gateways are being
                                // updated one by one.
                                lblEstimation.Visible = false;
                                lblEstimateTime.Visible = false;
                                if (ret != 0)
                                {
                                    lblInfo.Text = "Error occurred while updating. Gateway " +
                                                    wNode.iSLCAddress + ".";

                                    // getErrorCode turns ret into the text shown in the progress
                                    // cell, so the row itself carries the failure.
                                    gridGateways[strcolProgress + "1", iRowIndex].Value = getErrorCode(ret);
                                   
                                    // -111 ends the pass and goes back to the caller, leaving
                                    // later gateways untouched. Any other non-zero code only marks
                                    // this row, and continue moves on to the next gateway.
                                    if (ret == -111)
                                    {
                                        return ret;
                                    }
                                    continue;

                                }
                                else
                                {
                                    lblInfo.Text = strDeviceSuccess;
                                    gridGateways[strcolProgress + "1", iRowIndex].Value = stringProgessStatusUpdated;
                                    // The hardware cell is filled from the node only when it still
                                    // reads "NA". The null check comes first because ToString on
                                    // an empty cell value would throw.
                                    if ((gridGateways["colHardware1", iRowIndex].Value != null)
                                            && (gridGateways["colHardware1", iRowIndex].Value.ToString().Equals("NA")))
                                    {
                                        gridGateways["colHardware1", iRowIndex].Value = wNode.strHardwareVersion;
                                    }
                                    // The app version cell holds two lines: the node's existing RF
                                    // version and the new SLC version. For example, RF "2.1" and
                                    // SLC "3.0" give "RF - 2.1", a line break, then "SLC - 3.0".
                                    gridGateways["colAppVersion1", iRowIndex].Value = "RF - " + wNode.strSoftwareVersion +
                                                                                        System.Environment.NewLine +
                                                                                        "SLC - " + strSoftwareVersionSLC;
                                    // Storing the new SLC version on the node lets the RF branch
                                    // show it later, since that branch reads
                                    // wNode.strSLCFirmwareVersion.
                                    wNode.strSLCFirmwareVersion = strSoftwareVersionSLC;
                                    gridGateways[strColSelection + "1", iRowIndex].Value = imageList5.Images[1];
                                    // Clearing the flag removes the node from later passes of this
                                    // loop, from setGUIDuringUpdate and from
                                    // gatewaysSelectedForUpgrade.
                                    wNode.bIsFirmwareSelected = false;

                                    // Pauses the calling thread for two seconds after each
                                    // successful gateway before moving to the next one.
                                    System.Threading.Thread.Sleep(2000);
                                }
                            }
                            else if (strFileNameForGatewayRF != string.Empty)
                            {
                                lblInfo.Text = "Updating Gateway at SLC address " + wNode.iSLCAddress;
                                lblEstimation.Visible = false;
                                lblEstimateTime.Visible = false;
                                if (ret != 0)
                                {
                                    lblInfo.Text = "Error occurred while updating. Gateway " +
                                                    wNode.iSLCAddress + ".";

                                    // In the RF branch the error path also sleeps two seconds
                                    // before the -111 check; the SLC error path does not sleep.
                                    gridGateways[strcolProgress + "1", iRowIndex].Value = getErrorCode(ret);
                                    System.Threading.Thread.Sleep(2000);
                                    if (ret == -111)
                                    {
                                        return ret;
                                    }

                                    continue;
                                }
                                else
                                {
                                    lblInfo.Text = strDeviceSuccess;
                                    gridGateways[strcolProgress + "1", iRowIndex].Value = stringProgessStatusUpdated;
                                    gridGateways[strColSelection + "1", iRowIndex].Value = imageList5.Images[1];
                                    if ((gridGateways["colHardware1", iRowIndex].Value != null)
                                            && (gridGateways["colHardware1", iRowIndex].Value.ToString().Equals("NA")))
                                    {
                                        gridGateways["colHardware1", iRowIndex].Value = wNode.strHardwareVersion;
                                    }
                                    // This is the mirror of the SLC case: the new RF version comes
                                    // from strSoftwareVersionGateway and the SLC line is kept from
                                    // the node.
                                    gridGateways["colAppVersion1", iRowIndex].Value = "RF - " + strSoftwareVersionGateway +
                                                                                        System.Environment.NewLine +
                                                                                        "SLC - " + wNode.strSLCFirmwareVersion;
                                    // The node's RF version is replaced so later rebuilds of the
                                    // cell show the new value.
                                    wNode.strSoftwareVersion = strSoftwareVersionGateway;
                                    wNode.bIsFirmwareSelected = false;
                               
                                    System.Threading.Thread.Sleep(2000);
                                }
                            }
                        }

                    }

                }
                // Rows that got an error code still lead to a return of 0, so errors show up only
                // in the grid cells.
                return 0;
            }
            catch
            {
                // Any exception returns -1. The finally block below still refreshes the grid.
                return -1;
            }
            finally
            {
                gridGateways.Refresh();
            }
        }
        /// <summary>
        /// Walks lstGUINodesInRange once. WDM nodes are updated in gridLCDUI from the RF or SBUS
        /// file, and every other type in gridDevices from the device firmware file. The error, -111
        /// and success handling matches updateGateways; the finally block repaints both grids.
        /// </summary>
        private int updateDevices()
        {
            try
            {
                int iRowIndex = 0;
                int iRowIndexdevice = 0;
                // ret is the result code shared by all branches; a non-zero value takes the error
                // path for that node.
                int ret = -1;

                foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
                {
                    if (wNode.Type == NodeType.WDM)
                    {
                        iRowIndex = getRowIndexLCDUI(wNode);
                        if (iRowIndex != -1)
                        {
                            // For display drivers the row is found first and the flags are checked
                            // afterwards. The device branch below checks the flags first.
                            if (wNode.bIsFirmwareSelected && wNode.bIsCompatiable)
                            {
                                gridLCDUI[strcolProgress + "2", iRowIndex].Value = stringProgessStatusGrid;

                                gridLCDUI.Refresh();

                                // Here the RF file is checked first, so when both display file
                                // names are set the RF branch runs. This is the opposite of the
                                // gateway order.
                                if (strFileNameForLCDRF != string.Empty)
                                {
                                    lblInfo.Text = "Updating Display Driver at SLC address " + wNode.iSLCAddress;
                                    lblEstimation.Visible = false;
                                    lblEstimateTime.Visible = false;
                                    if (ret != 0)
                                    {
                                        lblInfo.Text = "Error occurred while updating. Display Driver " +
                                                     wNode.iSLCAddress + ".";

                                        gridLCDUI[strcolProgress + "2", iRowIndex].Value = getErrorCode(ret);

                                        // As with gateways, -111 returns at once and skips all
                                        // remaining in-range nodes, devices included.
                                        if (ret == -111)
                                        {
                                            return ret;
                                        }
                                        continue;
                                    }
                                    else
                                    {
                                        lblInfo.Text = strDeviceSuccess;
                                        gridLCDUI[strcolProgress + "2", iRowIndex].Value = stringProgessStatusUpdated;
                                        if ((gridLCDUI["colHardware2", iRowIndex].Value != null)
                                                && (gridLCDUI["colHardware2", iRowIndex].Value.ToString().Equals("NA")))
                                        {
                                            gridLCDUI["colHardware2", iRowIndex].Value = wNode.strHardwareVersion;
                                        }
                                        // RF comes from strSoftwareVersionLCDUI and the second
                                        // line is labelled SBUS and taken from the node. For
                                        // example "RF - 1.4", a line break, then "SBUS - 2.0".
                                        gridLCDUI["colAppVersion2", iRowIndex].Value = "RF - " + strSoftwareVersionLCDUI +
                                                                                        System.Environment.NewLine +
                                                                                        "SBUS - " + wNode.strSLCFirmwareVersion;
                                        wNode.strSoftwareVersion = strSoftwareVersionLCDUI;
                                        gridLCDUI[strColSelection + "2", iRowIndex].Value = imageList5.Images[1];
                                        wNode.bIsFirmwareSelected = false;

                                        System.Threading.Thread.Sleep(2000);
                                    }
                                }
                                else if (strFileNameForLCDSLC != string.Empty)
                                {

                                    lblInfo.Text = "Updating Display Driver at SLC address " + wNode.iSLCAddress;
                                    lblEstimation.Visible = false;
                                    lblEstimateTime.Visible = false;
                                    if (ret != 0)
                                    {
                                        lblInfo.Text = "Error occurred while updating. Display Driver " +
                                                     wNode.iSLCAddress + ".";

                                        gridLCDUI[strcolProgress + "2", iRowIndex].Value = getErrorCode(ret);
                                        if (ret == -111)
                                        {
                                            return ret;
                                        }
                                        continue;
                                    }
                                    else
                                    {
                                        lblInfo.Text = strDeviceSuccess;
                                        gridLCDUI[strcolProgress + "2", iRowIndex].Value = stringProgessStatusUpdated;
                                        if ((gridLCDUI["colHardware2", iRowIndex].Value != null)
                                             && (gridLCDUI["colHardware2", iRowIndex].Value.ToString().Equals("NA")))
                                        {
                                            gridLCDUI["colHardware2", iRowIndex].Value = wNode.strHardwareVersion;
                                        }
                                        // In the SBUS branch the node's RF version is kept and
                                        // strSoftwareVersionSBUS becomes the second line.
                                        gridLCDUI["colAppVersion2", iRowIndex].Value = "RF - " + wNode.strSoftwareVersion +
                                                                                    System.Environment.NewLine +
                                                                                    "SBUS - " + strSoftwareVersionSBUS;
                                        // The new SBUS version is stored in the node's
                                        // strSLCFirmwareVersion field, the same field that
                                        // gateways use for SLC.
                                        wNode.strSLCFirmwareVersion = strSoftwareVersionSBUS;
                                        gridLCDUI[strColSelection + "2", iRowIndex].Value = imageList5.Images[1];
                                        wNode.bIsFirmwareSelected = false;

                                        System.Threading.Thread.Sleep(2000);
                                    }
                                }
                            }

                            iRowIndex++;
                        }
                    }
                    else
                    {
                        // Non-WDM nodes are filtered on their flags before the row lookup. A
                        // missing row (-1) skips the node through continue.
                        if (wNode.bIsFirmwareSelected && wNode.bIsCompatiable)
                        {
                            iRowIndexdevice = getRowIndexDevice(wNode);
                            if (iRowIndexdevice == -1)
                            {
                                continue;
                            }
                            gridDevices[strcolProgress, iRowIndexdevice].Value = stringProgessStatusGrid;
                            gridDevices.Refresh();
                            if (strFileNameForDeviceFirmware != string.Empty)
                            {

                                // fillGUINodeTypeName gives the type name used in the status
                                // label, for example "Updating " + name + strAtAddress + address.
                                string strNodeType = WirelessPlugin.objScanForm.fillGUINodeTypeName(wNode.Type);

                                lblInfo.Text = "Updating " + strNodeType + strAtAddress + wNode.iSLCAddress;
                                lblEstimation.Visible = false;
                                lblEstimateTime.Visible = false;
                                if (ret != 0)
                                {
                                    lblInfo.Text = "Error occurred while updating. Device " +
                                                 wNode.iSLCAddress + ".";

                                    gridDevices[strcolProgress, iRowIndexdevice].Value = getErrorCode(ret);

                                    if (ret == -111)
                                    {
                                        return ret;
                                    }
                                    continue;
                                }
                                else
                                {
                                    lblInfo.Text = strDeviceSuccess;
                                    gridDevices[strcolProgress, iRowIndexdevice].Value = stringProgessStatusUpdated;
                                    if ((gridDevices[strcolHardware, iRowIndexdevice].Value != null)
                                             && (gridDevices[strcolHardware, iRowIndexdevice].Value.ToString().Equals("NA")))
                                    {
                                        gridDevices[strcolHardware, iRowIndexdevice].Value = wNode.strHardwareVersion;
                                    }
                                    // The device app version cell holds a single version string,
                                    // unlike the two-line gateway and display cells.
                                    gridDevices[strcolAppVersion, iRowIndexdevice].Value = strSoftwareVersionDevices;
                                    wNode.strSoftwareVersion = strSoftwareVersionDevices;
                                    gridDevices[strColSelection, iRowIndexdevice].Value = imageList5.Images[1];
                                    wNode.bIsFirmwareSelected = false;

                                   
                                    System.Threading.Thread.Sleep(2000);
                                }
                            }
                        }
                        iRowIndexdevice++;
                    }
                }
               
                // Returns 0 once every in-range node has been visited, whether or not some rows
                // were marked with errors.
                return 0;
            }
            catch
            {
                return -1;
            }
            finally
            {
                // Both grids are refreshed because one pass can change rows in each of them.
                gridDevices.Refresh();
                gridLCDUI.Refresh();

            }

        }
        /// <summary>
        /// Resets both flags on every non-WDM node in the in-range and out-of-range lists, gateway
        /// types included. Those rows are then treated as not compatible until fillListWhileRefresh
        /// runs CheckCompatibility again.
        /// </summary>
        private void clearDevice()
        {
            try
            {
                foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
                {
                    if (!(wNode.Type == NodeType.WDM))
                    {
                        wNode.bIsCompatiable = false;
                        wNode.bIsFirmwareSelected = false;
                    }
                }

                // The count is taken once, but the check below reads Count on every pass and
                // breaks if the list has shrunk, so the index never runs past the end.
                int noOfNodes = WirelessPlugin.objScanForm.lstGUINodesOutOfRange.Count;
                for (int i = 0; i < noOfNodes; i++)
                {
                    if (i > (WirelessPlugin.objScanForm.lstGUINodesOutOfRange.Count - 1))
                        break;
                    WirelessNode wNode =WirelessPlugin.objScanForm.lstGUINodesOutOfRange[i];
                   
                    if (!(wNode.Type == NodeType.WDM))
                    {
                        wNode.bIsCompatiable = false;
                        wNode.bIsFirmwareSelected = false;
                    }
                }
            }
            catch
            {

            }
        }
        /// <summary>
        /// Same reset as clearDevice, but only for WDM nodes, in both the in-range and out-of-range
        /// lists.
        /// </summary>
        private void clearLCDUI()
        {
            try
            {
                foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
                {
                    if (wNode.Type == NodeType.WDM)
                    {
                        wNode.bIsCompatiable = false;
                        wNode.bIsFirmwareSelected = false;
                    }
                }

                int noOfNodes = WirelessPlugin.objScanForm.lstGUINodesOutOfRange.Count;
                for (int i = 0; i < noOfNodes; i++)
                {
                    if(i>(WirelessPlugin.objScanForm.lstGUINodesOutOfRange.Count-1))
                        break;
                    WirelessNode wNode = WirelessPlugin.objScanForm.lstGUINodesOutOfRange[i];

                    if (wNode.Type == NodeType.WDM)
                    {
                        wNode.bIsCompatiable = false;
                        wNode.bIsFirmwareSelected = false;


                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Clears only the selection flag of each gateway in lstGUINodesGateways; compatibility is
        /// kept.
        /// </summary>
        private void clearGatewaySelection()
        {
            foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesGateways)
            {
                wNode.bIsFirmwareSelected = false;
            }
        }


        /// <summary>
        /// Clears selection, but not compatibility, for non-WDM nodes in the in-range list only.
        /// </summary>
        private void clearDeviceSelection()
        {
            foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
            {
                if (!(wNode.Type == NodeType.WDM))
                {
                    wNode.bIsFirmwareSelected = false;
                }
            }
        }

        /// <summary>
        /// Clears selection, but not compatibility, for WDM nodes in the in-range list only.
        /// </summary>
        private void clearLCDSelection()
        {
            foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
            {
                if (wNode.Type == NodeType.WDM)
                {
                    wNode.bIsFirmwareSelected = false;
                }
            }
        }


        #endregion

        #region Links Events

        /// <summary>
        /// Does nothing while an update is running. Otherwise it drops the device firmware file and
        /// resets every device row to image 3, the same image used when no file is loaded.
        /// </summary>
        private void lnkDeviceClear_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress == true)
            {

                return;
            }
            lblFileName.Text = "";

            foreach (DataGridViewRow dgRow in gridDevices.Rows)
            {
                dgRow.Cells[strColSelection].Value = imageList5.Images[3];
            }
            // Flags are reset after the images, so the next fillListWhileRefresh must run
            // CheckCompatibility again for every device.
            clearDevice();
            strFileNameForDeviceFirmware = String.Empty;
            lnkDeviceClear.Visible = false;

            // isDeviceUpdatePossible is called after the file name is cleared so it sees the empty
            // name.
            isDeviceUpdatePossible();
            // With this list empty, CheckCompatibility returns false for every device until a new
            // allowed list is filled.
            strHardwareVersionDevices.Clear();
            chkSelectAllDevices.Visible = false;

        }

        /// <summary>
        /// Resets both flags on every entry in lstGUINodesGateways and on out-of-range nodes of
        /// type GATEWAY only. Out-of-range APM_GATEWAY nodes are left as they are.
        /// </summary>
        private void clearGateway()
        {
            try
            {
                foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesGateways)
                {
                    wNode.bIsFirmwareSelected = false;
                    wNode.bIsCompatiable = false;
                }

                int noOfNodes = WirelessPlugin.objScanForm.lstGUINodesOutOfRange.Count;
                for (int i = 0; i < noOfNodes; i++)
                {
                    if (i > (WirelessPlugin.objScanForm.lstGUINodesOutOfRange.Count-1))
                        break;

                    WirelessNode wNode = WirelessPlugin.objScanForm.lstGUINodesOutOfRange[i];
                    if (wNode.Type == NodeType.GATEWAY)
                    {
                        wNode.bIsCompatiable = false;
                        wNode.bIsFirmwareSelected = false;

                    }
                }
            }
            catch
            {

            }

        }

        //Clearing out RF firmware on the devices selected in the RF Firmware to be updated panel 
        private void lnkClearRFGateway_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Does nothing while an update is running, so the grid and the node flags stay
            // consistent with the update loops.
            if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress == true)
            {

                return;
            }
            lblGatewayFileName.Text = "";
            foreach (DataGridViewRow dgRow in gridGateways.Rows)
            {
                dgRow.Cells["colSelection1"].Value = imageList5.Images[3];
            }
            // Clearing the RF gateway file enables the SLC browse button again.
            btnBrowseSLCGateway.Enabled = true;
            clearGateway();
            strFileNameForGatewayRF = String.Empty;
            lnkClearRFGateway.Visible = false;
            isDeviceUpdatePossible();
            // Empties the allowed hardware list for gateway RF, so CheckCompatibility returns
            // false on that path until the list is filled again.
            strHardwareVersionGateway.Clear();
        }

        //Clearing out SLC firmware on the devices selected in the Gateway Firmware to be updated panel
        private void lnkSLCGateway_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Does nothing while an update is running. Unlike the RF handler, the file name label
            // is cleared after clearGateway has run.
            if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress == true)
            {

                return;
            }
            foreach (DataGridViewRow dgRow in gridGateways.Rows)
            {
                dgRow.Cells["colSelection1"].Value = imageList5.Images[3];
            }
            // Clearing the SLC gateway file enables the RF browse button again.
            btnBrowseRFGateway.Enabled = true;
            clearGateway();
            
            lblSLCFileName.Text = "";
            strFilenameForGatewaySLC = String.Empty;
            lnkSLCGateway.Visible = false;
            isDeviceUpdatePossible();
            // Empties the allowed hardware list used for gateway SLC checks.
            strHardwareVersionSLC.Clear();
        }

        /// <summary>
        /// Does nothing while an update is running. Otherwise it drops the display SBUS file,
        /// resets display rows to image 3 and clears the WDM flags.
        /// </summary>
        private void lnkLCDSLC_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress == true)
            {

                return;
            }
            lblLCDUISLCFle.Text = "";
            foreach (DataGridViewRow dgRow in gridLCDUI.Rows)
            {
                dgRow.Cells["colSelection2"].Value = imageList5.Images[3];
            }
            // Clearing the display SBUS file enables the display RF browse button again.
            btnLCDUIRFBrowse.Enabled = true;
            clearLCDUI();
            strFileNameForLCDSLC = String.Empty;
            lnkLCDSLC.Visible = false;

            isDeviceUpdatePossible();
            // Empties the allowed list for SBUS checks and hides the select-all box for displays.
            strHardwareVersionSBUS.Clear();
            chkSelectAllLCD.Visible = false;
        }

        /// <summary>
        /// Does nothing while an update is running. Otherwise it drops the display RF file and
        /// resets display rows and WDM flags the same way as the SBUS handler.
        /// </summary>
        private void lnkLCDUIRF_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress == true)
            {

                return;
            }

            lblLCDUIRFFile.Text = "";
            foreach (DataGridViewRow dgRow in gridLCDUI.Rows)
            {
                dgRow.Cells["colSelection2"].Value = imageList5.Images[3];
            }
            // Clearing the display RF file enables the display SBUS browse button again.
            btnLCDUISLCBrowse.Enabled = true;
            clearLCDUI();
            strFileNameForLCDRF = String.Empty;
            lnkLCDUIRF.Visible = false;

            isDeviceUpdatePossible();
            // Empties the allowed list for display RF checks.
            strHardwareVersionLCDUI.Clear();
            chkSelectAllLCD.Visible = false;
        }

        #endregion

        #region Methods used in the class

        /// <summary>
        /// This method is used to refresh the list.
        /// </summary>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // The early return sits inside try, so the finally block still runs and sets
            // bFlagDownloadComplete to true even when an update is in progress.
            try
            {
                if (WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress == true)
                {

                    return;
                }

                // fillDevicesDisplay(false) rebuilds the display; any exception it throws is
                // swallowed by the empty catch.
                fillDevicesDisplay(false);
            }
            catch
            {
            }
            finally
            {
                // On every exit from this handler, bFlagDownloadComplete ends up true.
                if (bFlagDownloadComplete == false)
                {
                    bFlagDownloadComplete = true;
                }
            }
        }

        /// <summary>
        /// corresponding to the node type, this function checks the confimarion for device,gateway, lcdui
        /// </summary>
        /// <param name="wNode"></param>
        /// <returns>bool, true if devie is compatible to upgrade</returns>
        private bool CheckCompatibility(WirelessNode wNode)
        {
            // The node type and the loaded file pick two things: a selector passed to
            // bIsSK_FH_Supported (1 devices, 2 gateway RF, 3 gateway SLC, 4 display RF, 5 display
            // SBUS) and the allowed hardware list. Returns true only when the node's hardware
            // version equals an entry in that list exactly, with case counting. For example, list
            // {"A1","B2"} with node "B2" gives true, and node "b2" gives false.
            try
            {
                string strNodeHardwareVersion = string.Empty;
                // The new empty list stays in use when a gateway or display has neither of its
                // files set, and the count check below then returns false.
                List<string> lstHardwareVersion = new List<string>();
                // APM_GATEWAY is handled as a gateway here, although the grid methods above look
                // up only GATEWAY in gridGateways.
                if (wNode.Type == NodeType.GATEWAY || wNode.Type == NodeType.APM_GATEWAY)
                {
                    strNodeHardwareVersion = wNode.strHardwareVersion;

                    // For gateways the RF file is checked first, so with both files set the RF
                    // selector and RF list are used.
                    if (strFileNameForGatewayRF != string.Empty)
                    {
                        if (!bIsSK_FH_Supported(wNode, true, 2))
                        {

                            return false;
                        }
                        lstHardwareVersion = strHardwareVersionGateway;
                    }
                    else if (strFilenameForGatewaySLC != string.Empty)
                    {
                        if (!bIsSK_FH_Supported(wNode, true, 3))
                        {
                            return false;
                        }

                        lstHardwareVersion = strHardwareVersionSLC;

                    }
                }
                else if (wNode.Type == NodeType.WDM)
                {
                    strNodeHardwareVersion = wNode.strHardwareVersion;

                    if (strFileNameForLCDRF != string.Empty)
                    {
                        if (!bIsSK_FH_Supported(wNode, true, 4))
                        {
                            return false;
                        }

                        lstHardwareVersion = strHardwareVersionLCDUI;
                    }
                    else if (strFileNameForLCDSLC != string.Empty)
                    {
                        if (!bIsSK_FH_Supported(wNode, true, 5))
                        {
                            return false;
                        }

                        lstHardwareVersion = strHardwareVersionSBUS;
                    }
                }
                else
                {
                    // For devices the support check runs before the hardware version is read, and
                    // it does not depend on whether a device file is loaded.
                    if (!bIsSK_FH_Supported(wNode, true, 1))
                    {
                        return false;
                    }
                    strNodeHardwareVersion = wNode.strHardwareVersion;
                    lstHardwareVersion = strHardwareVersionDevices;
                }
                // An empty allowed list or a node hardware version of "0" always makes the node
                // incompatible.
                if ((lstHardwareVersion.Count == 0) ||
                    (strNodeHardwareVersion.Equals("0")))
                {
                    return false;
                }
                else
                {
                    // Returns on the first match, so duplicate entries in the list make no
                    // difference.
                    foreach (string s in lstHardwareVersion)
                    {
                        if (strNodeHardwareVersion.Equals(s))
                        {
                            return true;
                        }
                    }
                    return false;    
                }

            }
            catch
            {
                // Any exception, such as a null hardware version reaching Equals, counts as
                // incompatible.
                return false;
            }
        }

        /// <summary>
        /// Sets the selection image of each row in the grids whose flag is true. Already compatible
        /// nodes get image 1 when a file is loaded and image 3 when none is. Other nodes get image
        /// 3 with no file, image 1 plus bIsCompatiable set to true when CheckCompatibility passes,
        /// and image 0 otherwise. This method only ever sets the flag to true; clearing it is left
        /// to the clear methods.
        /// </summary>
        private void fillListWhileRefresh(bool bDevcie, bool bLCDUI, bool bGateways)
        {
            try
            {
                // One row index is shared by all three sections; a value of -1 skips the node.
                int iRowIndex = 0;
                if (bDevcie)
                {
                    foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
                    {
                        if (!(wNode.Type == NodeType.WDM))
                        {
                            iRowIndex = getRowIndexDevice(wNode);
                            if (iRowIndex != -1)
                            {
                                if (wNode.bIsCompatiable)
                                {
                                    // A node already marked compatible is not checked again; only
                                    // the loaded file decides between image 1 and image 3.
                                    if (strFileNameForDeviceFirmware.Equals(string.Empty))
                                    {
                                        gridDevices[strColSelection, iRowIndex].Value = imageList5.Images[3];
                                    }
                                    else
                                    {
                                        gridDevices[strColSelection, iRowIndex].Value = imageList5.Images[1];
                                    }
                                }
                                else
                                {
                                    if (strFileNameForDeviceFirmware == string.Empty)
                                    {
                                        gridDevices[strColSelection, iRowIndex].Value = imageList5.Images[3];
                                    }
                                    else if (CheckCompatibility(wNode))
                                    {
                                        wNode.bIsCompatiable = true;
                                        gridDevices[strColSelection, iRowIndex].Value = imageList5.Images[1];
                                    }
                                    else
                                    {
                                        gridDevices[strColSelection, iRowIndex].Value = imageList5.Images[0];
                                    }
                                }


                            }
                        }
                    }


                }
                if (bLCDUI)
                {
                    foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesInRange)
                    {
                        if (wNode.Type == NodeType.WDM)
                        {
                            iRowIndex = getRowIndexLCDUI(wNode);
                            if (iRowIndex != -1)
                            {
                                if (wNode.bIsCompatiable)
                                {
                                    // For displays and gateways, either of their two file names
                                    // counts as a loaded file.
                                    if (strFileNameForLCDRF.Equals(string.Empty) &&
                                            strFileNameForLCDSLC.Equals(string.Empty))
                                    {
                                        gridLCDUI["colSelection2", iRowIndex].Value = imageList5.Images[3];
                                    }
                                    else
                                    {
                                        gridLCDUI["colSelection2", iRowIndex].Value = imageList5.Images[1];
                                    }
                                }
                                else
                                {

                                    if (strFileNameForLCDRF == string.Empty &&
                                            strFileNameForLCDSLC == string.Empty)
                                    {
                                        gridLCDUI["colSelection2", iRowIndex].Value = imageList5.Images[3];
                                    }
                                    else if (CheckCompatibility(wNode))
                                    {
                                        wNode.bIsCompatiable = true;
                                        gridLCDUI["colSelection2", iRowIndex].Value = imageList5.Images[1];
                                    }
                                    else
                                    {
                                        gridLCDUI["colSelection2", iRowIndex].Value = imageList5.Images[0];
                                    }


                                }
                            }
                        }
                    }

                }
                if (bGateways)
                {
                    // Gateways come only from lstGUINodesGateways, so out-of-range gateways are
                    // not touched here.
                    foreach (WirelessNode wNode in WirelessPlugin.objScanForm.lstGUINodesGateways)
                    {
                        iRowIndex = getRowIndexGateway(wNode);

                        if (iRowIndex != -1)
                        {
                            if (wNode.bIsCompatiable)
                            {

                                if (strFileNameForGatewayRF.Equals(string.Empty) &&
                                    strFilenameForGatewaySLC.Equals(string.Empty))
                                {
                                    gridGateways["colSelection1", iRowIndex].Value = imageList5.Images[3];
                                }
                                else
                                {
                                    gridGateways["colSelection1", iRowIndex].Value = imageList5.Images[1];
                                }

                            }
                            else
                            {
                                if (strFileNameForGatewayRF == string.Empty &&
                                    strFilenameForGatewaySLC == string.Empty)
                                {
                                    gridGateways["colSelection1", iRowIndex].Value = imageList5.Images[3];
                                }
                                else if (CheckCompatibility(wNode))
                                {
                                    wNode.bIsCompatiable = true;
                                    gridGateways["colSelection1", iRowIndex].Value = imageList5.Images[1];
                                }
                                else
                                {
                                   
                                    gridGateways["colSelection1", iRowIndex].Value = imageList5.Images[0];
                                }

                            }

                        }
                    }
                }
            }
            catch
            {

            }
        }

        /// <summary>
        /// Enables each grid's browse buttons only when that grid has rows. The two gateway
        /// buttons, and the two display buttons, are always switched together. For example, an
        /// empty gridLCDUI disables both display browse buttons, and any rows enable both again,
        /// even if a clear handler had just enabled only one of them.
        /// </summary>
        private void setBrowseButton()
        {
            if (gridDevices.Rows.Count > 0)
            {
                btnDetModFileBrowse.Enabled = true;
            }
            else
            {
                btnDetModFileBrowse.Enabled = false;
            }
            if (gridGateways.Rows.Count > 0)
            {
                btnBrowseSLCGateway.Enabled = true;
                btnBrowseRFGateway.Enabled = true;
            }
            else
            {
                btnBrowseSLCGateway.Enabled = false;
                btnBrowseRFGateway.Enabled = false;
            }
            if (gridLCDUI.Rows.Count > 0)
            {
                btnLCDUIRFBrowse.Enabled = true;
                btnLCDUISLCBrowse.Enabled = true;
            }
            else
            {
                btnLCDUIRFBrowse.Enabled = false;
                btnLCDUISLCBrowse.Enabled = false;
            }

        }
        #endregion
    }
}
