/*
 * Builds and places hover tooltips for the communicator grid, switches scanning on and off, and
 * reconciles gateway device serial numbers with the topology. When the mouse enters the
 * second-to-last column, gridCommunicator_CellMouseEnter finds the row's node and calls
 * showHideToolTipInGrid, which stores a tooltip control in that row's Tag. ShowTooltip then places
 * that control beside the cell, and leaving the column calls HideTooltip. The tooltip methods
 * share graphicalTooltip and isToolTipVisibleOnGridCommunicator. fillCommunicatorDataWithTopology
 * fills lstSerialChecks, which fillDataForTopology and fillDataForGatewayAttributes later read.
 * The scan button flips scanning through changeStateForScan, and setScanState re-enters itself on
 * the UI thread before touching any controls.
 */
#define USER_ALARM_CLEAR_ENHANCEMENTS
#define SIGNAL_QUALITY_INFORMATION_PHASE_4
using System;
using System.Net.Sockets;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Honeywell.WirelessTool.WirelessInterfaces;
//using Honeywell.PCTools.Diagnostics.NodeAttributes;
using Honeywell.PCTools.Diagnostics;
//using Honeywell.WirelessTool.NodeAttributes;
//using Honeywell.WirelessTool.NetworkManager;
//using Honeywell.WirelessTool.AppLayer;
using ToolFramework;
using Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Canvas Form for Drawing the Topology 
    /// </summary>
    public partial class ScanForm : CustomWindow
    {
        //Added for Tooltip changes in Scanform Gridcommunicator BEG
        #region ToolTipColumnUsage

        private void showHideToolsTip(DataGridViewCellEventArgs e, bool bFlag, DataGridView dView, string strShow)
        {
            // Shows the text tooltip at the mouse cursor when bFlag is true, and gives control
            // back to the grid's built-in cell tooltips when it is false. Any exception is
            // swallowed, so the grid keeps whatever tooltip state it had.
            try
            {
                if (bFlag)
                {
                    // A row index at or past the row count has no row to describe, so nothing is
                    // shown and ShowCellToolTips is left unchanged.
                    if (e.RowIndex >= dView.Rows.Count)
                    {
                        return;
                    }
                    Point cursorPoint = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
                    // The cursor X is moved 150 pixels to the left. For example, a cursor at (600,
                    // 300) anchors the tooltip at (450, 300).
                    this.graphicalTooltip.Show(string.Format(strShow), dView, new Point(cursorPoint.X - 150, cursorPoint.Y));
                    // The built-in cell tooltip is turned off so it does not draw on top of the
                    // custom one.
                    dView.ShowCellToolTips = false;
                }
                else
                {
                    // With bFlag false, the grid's own cell tooltips are turned back on.
                    dView.ShowCellToolTips = true;
                }
            }
            catch
            {
            }
        }

        private void ShowTooltip(DataGridViewCellEventArgs e, DataGridView dView, string strShow, System.Windows.Controls.Control toolTipControl)
        {


            // Places the tooltip control built by showHideToolTipInGrid to the left of the hovered
            // cell and marks the tooltip as visible. It does nothing if graphicalTooltip is null,
            // and all exceptions are swallowed.
            try
            {
                if (this.graphicalTooltip == null)
                {
                    return;
                }

                // The previous tooltip is hidden first, so moving from one row to another never
                // leaves two tooltips on screen.
                this.graphicalTooltip.Hide(dView);

               (this.graphicalTooltip as Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip.GraphicalToolTip).SetToolTipContent(toolTipControl);

                // The control is handed to SetToolTipContent before any Show call. SetToolTip and
                // each Show below pass the same short text, "Hi".
                this.graphicalTooltip.SetToolTip(dView, "Hi");

                // A row index past the end of the rows has no cell to measure. In that case the
                // method returns after the content has been set but before anything is shown.
                if (e.RowIndex >= dView.Rows.Count)
                {
                    return;
                }
                // The cell's on-screen rectangle sets the anchor point. Every branch below puts
                // the tooltip's left edge at the cell's X minus the control's width, so it sits
                // left of the cell.
                Rectangle cellRectangle = dView.GetCellDisplayRectangle(e.ColumnIndex, e.RowIndex, false);
                // When the display rectangle has X equal to 0, HideTooltip runs, but the placement
                // steps below still run afterwards.
                if (cellRectangle.X == 0)
                {
                    HideTooltip();
                }
                // rect1 is the area the tooltip may fill. Its size comes from the grid's display
                // rectangle, with 50 extra pixels added to the height.
                Rectangle rect1 = new Rectangle(gridCommunicator.DisplayRectangle.X, gridCommunicator.DisplayRectangle.X, gridCommunicator.DisplayRectangle.Width, gridCommunicator.DisplayRectangle.Height + 50);

                // rect2 is where the tooltip would sit if its top lined up with the cell's top.
                // The WPF control reports Width and Height as doubles, so they are cast to int for
                // pixel math.
                Rectangle rect2 = new Rectangle(new Point(cellRectangle.X - (int)toolTipControl.Width, cellRectangle.Y),
                   new Size((int)toolTipControl.Width, (int)toolTipControl.Height));

                // The tooltip is placed in one of three ways. First choice: if rect2 fits inside
                // rect1, the tooltip top-aligns with the cell.
                if (rect1.Contains(rect2))
                {
                    
                    this.graphicalTooltip.Show("Hi", dView, new System.Drawing.Point((int)(cellRectangle.X - (int)toolTipControl.Width), (int)(cellRectangle.Y)));
                   
                }
                else if (cellRectangle.Y > (int)toolTipControl.Height)
                {
                    // Second choice: there is enough room above the cell, so the tooltip's bottom
                    // lines up with the cell's bottom. For example, cell Y 300, cell height 22 and
                    // tooltip height 200 give a top Y of 300 - 200 + 22 = 122.
                    this.graphicalTooltip.Show("Hi", dView, new System.Drawing.Point((int)(cellRectangle.X - (int)toolTipControl.Width), cellRectangle.Y - (int)toolTipControl.Height + cellRectangle.Height));
                    // DoEvents lets queued window messages, paint messages among them, run before
                    // the method goes on. Other handlers, such as further mouse events, can also
                    // run at this point.
                    Application.DoEvents();
                    
                }
                else
                {
                    // Last choice: the tooltip fits neither way, so its top is pinned at Y 60
                    // inside the grid.
                    this.graphicalTooltip.Show("Hi", dView, new System.Drawing.Point((int)(cellRectangle.X - (int)toolTipControl.Width), 60));
                    Application.DoEvents();
                    
                }
                // This flag is set only after a successful Show. HideTooltip clears it again.
                isToolTipVisibleOnGridCommunicator = true;

                // Built-in cell tooltips stay off while the custom one is showing.
                dView.ShowCellToolTips = false;
            }
            catch (Exception ex)
            {
            }
        }
        private void HideTooltip()
        {
            // Cell tooltips are turned off even when graphicalTooltip is null.
            gridCommunicator.ShowCellToolTips = false;
            if (graphicalTooltip != null)
            {
                // The tooltip is hidden for gridCommunicator and its content is set to null, so
                // the next ShowTooltip always starts from an empty tooltip.
                graphicalTooltip.Hide(this.gridCommunicator);
                (this.graphicalTooltip as Honeywell.PCTools.Diagnostics.PAL.DeviceToolTip.GraphicalToolTip).SetToolTipContent(null);

                isToolTipVisibleOnGridCommunicator = false;
            }
        }

        private void showHideToolTipInGrid(WirelessNode wNode, bool bFlag, int iRow, int iColumn, DataGridViewCellEventArgs e)
        {
            // Builds the tooltip control for one grid row and stores it in that row's Tag, where
            // ShowTooltip later reads it. Which branch runs depends on bFlag, whether wNode is
            // null, and whether the row's serial number is strUnknown. Each branch that assigns a
            // Tag returns at once. If no branch matches, or an exception is swallowed by the outer
            // catch, the row keeps whatever Tag it already had.
            try
            {
                string strMac = string.Empty;
                //Generic Text
                if (bFlag)
                {

                    if (wNode == null)
                    {
                        // With no node, the row's own serial, SLC and device-type cells are the
                        // only source. If any cell cannot be read, the values read so far stay,
                        // and the rest stay empty or IGNORE.
                        string strSerialNumberUI = string.Empty;
                        string strSLC = string.Empty;
                        string strDeviceTypeName = string.Empty;
                        NodeType eNodeType = NodeType.IGNORE;
                        try
                        {
                            strSerialNumberUI = gridCommunicator[strColSerialNumber, iRow].Value.ToString();
                            strSLC = gridCommunicator[strColSLC, iRow].Value.ToString();
                            strDeviceTypeName = gridCommunicator[strColDeviceType, iRow].Value.ToString();

                            eNodeType = GetNodeTypeFromString(strDeviceTypeName);
                        }
                        catch
                        {

                        }

                        // A row whose serial shows strUnknown gets a Mesh tooltip whose brand and
                        // serial fields are both strUnknown.
                        if (strSerialNumberUI.Equals(strUnknown))
                        {
                            strMac = "Connection Type : Mesh" + Environment.NewLine + "Serial Number : Unknown";
                            DeviceTextToolTip genericToolTip = new DeviceTextToolTip(new DeviceTextTooltipData("Mesh", strUnknown, strUnknown, strSLC, string.Empty, NodeType.IGNORE, string.Empty, string.Empty, wNode,string.Empty), false);
                            this.gridCommunicator.Rows[iRow].Tag = genericToolTip;
                            return;
                        }

                        bool bIsTooltipSetAlready = false;
                        string strBrand = string.Empty;
                        string strDeviceType = string.Empty;
                        // Searches each gateway's list of device serial numbers for the row's
                        // serial. A match and the fallback at the end produce the same tooltip
                        // data: Mesh, the serial, the SLC and the node type parsed from the grid.
                        foreach (var item in lstGUINodesGateways)
                        {
                            if (item.gateOnlyAttributes != null)
                            {
                                string strBrandTemp = item.FirePanelBrand.ToString();

                                if (item.gateOnlyAttributes != null && item.gateOnlyAttributes.lstSerialNumbers != null && item.gateOnlyAttributes.iNumberOfDevices > 0)
                                {
                                    for (int iLoop = 0; iLoop < item.gateOnlyAttributes.lstSerialNumbers.Count; iLoop++)
                                    {
                                        if (strSerialNumberUI.Equals((item.gateOnlyAttributes.lstSerialNumbers[iLoop]).ToString()))
                                        {
                                            strMac = "Connection Type : Mesh" + Environment.NewLine + "Serial Number : " + strSerialNumberUI;
                                            bIsTooltipSetAlready = true;
                                            strBrand = item.FirePanelBrand.ToString();
                                            DeviceTextToolTip deviceToolTip = new DeviceTextToolTip(new DeviceTextTooltipData("Mesh", string.Empty, strSerialNumberUI, strSLC, string.Empty, eNodeType, string.Empty, string.Empty, wNode,string.Empty), false);

                                            this.gridCommunicator.Rows[iRow].Tag = deviceToolTip;
                                            return;
                                        }


                                    }
                                }
                            }
                        }

                        if (!bIsTooltipSetAlready)
                        {
                            strMac = "Connection Type : Mesh" + Environment.NewLine + "Serial Number : " + strSerialNumberUI;
                            DeviceTextToolTip deviceToolTip = new DeviceTextToolTip(new DeviceTextTooltipData("Mesh", string.Empty, strSerialNumberUI, strSLC, string.Empty, eNodeType, string.Empty, string.Empty, wNode,string.Empty), false);
                            bIsTooltipSetAlready = true;
                            strBrand = string.Empty;
                            this.gridCommunicator.Rows[iRow].Tag = deviceToolTip;
                            return;
                        }
                    }
                    else
                    {

                        string strDeviceType = string.Empty;
                        // Only HONEYWELL_WDM nodes are labelled Mesh. Every other type is labelled
                        // Adapter.
                        if (wNode.Type == NodeType.HONEYWELL_WDM)
                        {
                            strDeviceType = "Mesh";
                        }
                        else
                        {
                            strDeviceType = "Adapter";
                        }

                        //Out of range Tooltip
                        foreach (WirelessNode item in lstGUINodesOutOfRange)
                        {
                            // Out-of-range nodes are matched by serial number. This check comes
                            // before the in-range case, and their tooltips have an empty
                            // connection-type field.
                            if (item.SerialNo.Equals(wNode.SerialNo))
                            {
                                strMac = "Brand : "
                                            + wNode.FirePanelBrand.ToString()
                                            + Environment.NewLine
                                            + "Serial Number : "
                                            + wNode.SerialNo;

                                // WDM and smart siren nodes get a tooltip without battery status.
                                // All other out-of-range types get one that includes the text from
                                // giveBatteryStatus.
                                if (wNode.Type == NodeType.HONEYWELL_WDM || wNode.Type == NodeType.SMART_SIREN)
                                {
                                    DeviceTextToolTip deviceToolTip = new DeviceTextToolTip(new DeviceTextTooltipData(string.Empty, wNode.FirePanelBrand.ToString(), wNode.SerialNo, wNode.iSLCAddress.ToString(), string.Empty, wNode.Type, wNode.strSoftwareVersion, string.Empty, wNode,string.Empty), false);
                                    this.gridCommunicator.Rows[iRow].Tag = deviceToolTip;
                                }
                                else
                                {
                                    //With Battery Status
                                    strMac = strMac + Environment.NewLine + "Battery Status : " + giveBatteryStatus(wNode.BatteyStatus);
                                    // For a SECURITY_UI node with an AV base battery, the node's
                                    // own AVBaseBattery is set to AC and AC_POWERED before the
                                    // tooltip is built. The change stays on the node afterwards.
                                    if (wNode.Type == NodeType.SECURITY_UI && wNode.AVBaseBattery != null)
                                    {
                                        wNode.AVBaseBattery.BatteryStatus = AVBaseBatteryStatus.AC;
                                        wNode.AVBaseBattery.AlarmStatus = AVBaseBatteryAlarmStatus.AC_POWERED;
                                    }
                                    DeviceTextToolTip descriptionToolTip = new DeviceTextToolTip(new DeviceTextTooltipData(string.Empty, wNode.FirePanelBrand.ToString(), wNode.SerialNo, wNode.iSLCAddress.ToString(), giveBatteryStatus(wNode.BatteyStatus), wNode.Type, wNode.strSoftwareVersion, string.Empty, wNode,string.Empty), false);
                                    this.gridCommunicator.Rows[iRow].Tag = descriptionToolTip;
                                }
                                return;

                            }
                        }

                        {
                            // This block handles an in-range node, meaning one not found in
                            // lstGUINodesOutOfRange.
                            strMac = "Connection Type : "+strDeviceType+""
                            + Environment.NewLine
                            + "Brand : "
                            + wNode.FirePanelBrand.ToString()
                            + Environment.NewLine
                            + "Serial Number : "
                            + wNode.SerialNo;


                            // Smoke detectors, WDMs and smart sirens get a text tooltip. Every
                            // other type gets the graphical DeviceToolTip built from the whole
                            // node.
                            if (wNode.Type == NodeType.SMOKE_DETECTOR || wNode.Type == NodeType.HONEYWELL_WDM || wNode.Type == NodeType.SMART_SIREN)
                            {
                                DeviceTextToolTip deviceToolTip = new DeviceTextToolTip(new DeviceTextTooltipData(strDeviceType, wNode.FirePanelBrand.ToString(), wNode.SerialNo, wNode.iSLCAddress.ToString(), string.Empty, wNode.Type, wNode.strSoftwareVersion, string.Empty, wNode,string.Empty), false);
                                this.gridCommunicator.Rows[iRow].Tag = deviceToolTip;
                            }
                            else
                            {
                                strMac = strMac + Environment.NewLine + "Battery Status : " + giveBatteryStatus(wNode.BatteyStatus);
                                DeviceToolTip deviceToolTip = new DeviceToolTip(wNode);
                                this.gridCommunicator.Rows[iRow].Tag = deviceToolTip;
                                // DoEvents here lets pending messages, including other grid mouse
                                // events, run before control goes back to the caller.
                                Application.DoEvents();
                            }
                        }
                    }
                }
                else
                {
                    //Tooltip for device that is not supported

                    string strSerialNumberUI = gridCommunicator[strColSerialNumber, iRow].Value.ToString();

                    // With bFlag false and a known serial, the unsupported gateways are checked
                    // first, then the unsupported nodes, and last the unsupported gateways' mesh
                    // members matched by SLC and mesh ID.
                    if (!strSerialNumberUI.Equals(strUnknown))
                    {
                        //gateways not supported
                        foreach (WirelessNode item in lstGUIGatewaysNotSupported)
                        {
                            // A match here gives a Mesh tooltip that uses the unsupported
                            // gateway's brand, serial, SLC and type.
                            if (item.SerialNo.Equals(strSerialNumberUI))
                            {
                                strMac = "Connection Type : Mesh" + Environment.NewLine
                                + "Brand : "
                                + item.FirePanelBrand.ToString()
                                + Environment.NewLine
                                + "Serial Number : " + item.SerialNo;

                                DeviceTextToolTip deviceToolTip = new DeviceTextToolTip(new DeviceTextTooltipData("Mesh", item.FirePanelBrand.ToString(), item.SerialNo, item.iSLCAddress.ToString(), string.Empty, item.Type, string.Empty, string.Empty, item,string.Empty), false);
                                this.gridCommunicator.Rows[iRow].Tag = deviceToolTip;
                                return;
                            }
                        }


                        //node Not Supported
                        foreach (WirelessNode item in lstGUINodesNotSupported)
                        {
                            // A matching unsupported node gets the "Adpater" label. The brand,
                            // serial and SLC come from the list item, while the battery status,
                            // type and node object passed in come from wNode.
                            if (item.SerialNo.Equals(strSerialNumberUI))
                            {
                                strMac = "Connection Type : Adpater" + Environment.NewLine
                                + "Brand : "
                                + item.FirePanelBrand.ToString()
                                + Environment.NewLine
                                + "Serial Number : " + item.SerialNo;

                                strMac = strMac + Environment.NewLine + "Battery Status : " + giveBatteryStatus(item.BatteyStatus);
                                DeviceTextToolTip deviceToolTip = new DeviceTextToolTip(new DeviceTextTooltipData("Adpater", item.FirePanelBrand.ToString(), item.SerialNo, item.iSLCAddress.ToString(), giveBatteryStatus(wNode.BatteyStatus), wNode.Type, string.Empty, string.Empty, wNode,string.Empty), false);
                                this.gridCommunicator.Rows[iRow].Tag = deviceToolTip;
                                return;
                            }
                        }



                        {
                            // The SLC and mesh ID cells of the row are read here. A member counts
                            // as found when both the SLC at some index and the gateway's mesh ID
                            // are equal to them.
                            string strSLC = gridCommunicator[strColSLC, iRow].Value.ToString();
                            string strmeshID = gridCommunicator[strColMeshID, iRow].Value.ToString();
                            foreach (WirelessNode item in lstGUIGatewaysNotSupported)
                            {
                                if (item.gateOnlyAttributes != null && item.gateOnlyAttributes.lstSerialNumbers != null && item.gateOnlyAttributes.iNumberOfDevices > 0)
                                {
                                    // The loop is bounded by iNumberOfDevices, but it indexes
                                    // lstMeshSLCAddress. An index past the end of that list
                                    // throws, and the outer catch absorbs it.
                                    for (int iLoop = 0; iLoop < item.gateOnlyAttributes.iNumberOfDevices; iLoop++)
                                    {
                                        if (strSLC.Equals((item.gateOnlyAttributes.lstMeshSLCAddress[iLoop]).ToString()) && strmeshID.Equals(item.strMeshID))
                                        {
                                            strMac = "Connection Type : Mesh" + Environment.NewLine
                                            + "Brand :" + item.FirePanelBrand.ToString()
                                            + Environment.NewLine
                                            + "Serial Number : " + strSerialNumberUI;

                                            DeviceTextToolTip deviceToolTip = new DeviceTextToolTip(new DeviceTextTooltipData("Mesh", item.FirePanelBrand.ToString(), item.SerialNo, item.iSLCAddress.ToString(), string.Empty, item.Type, string.Empty, string.Empty, item,string.Empty), false);
                                            this.gridCommunicator.Rows[iRow].Tag = deviceToolTip;
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With bFlag false and an unknown serial, the row is matched to an
                        // unsupported gateway only by SLC and mesh ID.
                        string strSLC = gridCommunicator[strColSLC, iRow].Value.ToString();
                        string strMeshID = gridCommunicator[strColMeshID, iRow].Value.ToString();

                        // A null cell string means there is nothing to match, so no Tag is
                        // assigned.
                        if (strMeshID == null || strSLC == null)
                        {
                            return;
                        }
                        foreach (WirelessNode item in lstGUIGatewaysNotSupported)
                        {
                            if (item.gateOnlyAttributes != null && item.gateOnlyAttributes.lstSerialNumbers != null && item.gateOnlyAttributes.iNumberOfDevices > 0)
                            {
                                for (int iLoop = 0; iLoop < item.gateOnlyAttributes.iNumberOfDevices; iLoop++)
                                {

                                    if (strSLC.Equals((item.gateOnlyAttributes.lstMeshSLCAddress[iLoop]).ToString()) && strMeshID.Equals(item.strMeshID))
                                    {
                                        strMac = "Connection Type : Mesh" + Environment.NewLine
                                        + "Brand :" + item.FirePanelBrand.ToString()
                                        + Environment.NewLine
                                        + "Serial Number : Unknown";

                                        // The tooltip takes the gateway's brand, SLC and type, but
                                        // its serial field is strUnknown, because the row itself
                                        // has no serial.
                                        DeviceTextToolTip deviceToolTip = new DeviceTextToolTip(new DeviceTextTooltipData("Mesh", item.FirePanelBrand.ToString(), strUnknown, item.iSLCAddress.ToString(), string.Empty, item.Type, string.Empty, string.Empty, item,string.Empty), false);
                                        this.gridCommunicator.Rows[iRow].Tag = deviceToolTip;
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        private void gridCommunicator_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Only leaving the second-to-last column hides the tooltip, which is the same
                // column that CellMouseEnter reacts to.
                if (e.ColumnIndex == this.gridCommunicator.Columns.Count - 2)
                {
                    HideTooltip();
                }

            }
            catch (Exception ex)
            {

            }
        }

        private void gridCommunicator_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // Header rows report a RowIndex of -1 and get no tooltip.
                if (e.RowIndex <= -1)
                {
                    return;
                }

                string strSerialNumber = string.Empty;
                try
                {
                    // An empty serial cell, or a cell that throws when read, ends the handler
                    // before any tooltip work starts.
                    if (gridCommunicator[strColSerialNumber, e.RowIndex].Value == null)
                    {
                        return;
                    }
                    strSerialNumber = gridCommunicator[strColSerialNumber, e.RowIndex].Value.ToString();
                }
                catch
                {
                    return;
                }


                if (strSerialNumber == null)
                {
                    return;
                }


                // Tooltips are only built and shown for the second-to-last column. Any other
                // column leaves the current tooltip state as it is.
                if (e.ColumnIndex == this.gridCommunicator.Columns.Count - 2)
                {
                    WirelessNode wNode = giveWirelessNode(gridCommunicator[strColSerialNumber, e.RowIndex].Value.ToString());
                    string strSerialNumberUI = gridCommunicator[strColSerialNumber, e.RowIndex].Value.ToString();

                    bool bOutOfRange = false;

                    // When giveWirelessNode returns null, the out-of-range, unsupported-gateway
                    // and unsupported-node lists are searched in that order. The first serial
                    // match builds and shows the tooltip for that list item and returns.
                    if (wNode == null)
                    {
                        //out of range
                        foreach (WirelessNode item in lstGUINodesOutOfRange)
                        {
                            if (item.SerialNo.Equals(strSerialNumberUI))
                            {
                                showHideToolTipInGrid(item, true, e.RowIndex, e.ColumnIndex, e);
                                ShowTooltip(e, gridCommunicator, "", gridCommunicator.Rows[e.RowIndex].Tag as System.Windows.Controls.Control);
                                bOutOfRange = true;
                                return;
                            }
                        }

                        //gateway not supported
                        foreach (WirelessNode item in lstGUIGatewaysNotSupported)
                        {
                            if (item.SerialNo.Equals(strSerialNumberUI))
                            {
                                showHideToolTipInGrid(item, true, e.RowIndex, e.ColumnIndex, e);
                                ShowTooltip(e, gridCommunicator, "", gridCommunicator.Rows[e.RowIndex].Tag as System.Windows.Controls.Control);
                                bOutOfRange = true;
                                return;
                            }
                        }


                        //Node not supported
                        foreach (WirelessNode item in lstGUINodesNotSupported)
                        {
                            if (item.SerialNo.Equals(strSerialNumberUI))
                            {
                                showHideToolTipInGrid(item, true, e.RowIndex, e.ColumnIndex, e);
                                ShowTooltip(e, gridCommunicator, "", gridCommunicator.Rows[e.RowIndex].Tag as System.Windows.Controls.Control);
                                bOutOfRange = true;
                                return;
                            }
                        }
                    }

                    if (!bOutOfRange)
                    {

                        // For an unknown serial with a node selected on the communicator, bFlag is
                        // true only if that node's brand is in lstDeviceBrandsApplicable. For
                        // example, a selected node whose FirePanelBrand is missing from the list
                        // sends the row down the not-supported branch of showHideToolTipInGrid.
                        if (strSerialNumberUI.Equals(strUnknown))
                        {
                            // If there is no topology object or no selected node, the
                            // unknown-serial row gets the generic tooltip with bFlag true.
                            if (WirelessPlugin.objNetworkTopologyDetailed != null && WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null)
                            {
                                       //Only if the brand is applicable
                                       if (isBrandedDevice(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator))
                                       {
                                           showHideToolTipInGrid(wNode, true, e.RowIndex, e.ColumnIndex, e);
                                       }
                                       else
                                       {
                                           showHideToolTipInGrid(wNode, false, e.RowIndex, e.ColumnIndex, e);
                                       }
                            }
                            else
                            {
                                showHideToolTipInGrid(wNode, true, e.RowIndex, e.ColumnIndex, e);
                            }



                        }
                        else
                        {
                            showHideToolTipInGrid(wNode, true, e.RowIndex, e.ColumnIndex, e);
                        }
                    }
                    else
                    {
                        showHideToolTipInGrid(wNode, true, e.RowIndex, e.ColumnIndex, e);
                    }
                    // The tooltip shown is whatever control the row's Tag now holds. A Tag that is
                    // not a WPF Control is passed as null.
                    ShowTooltip(e, gridCommunicator, "", gridCommunicator.Rows[e.RowIndex].Tag as System.Windows.Controls.Control);
                }
            }
            catch (Exception ex)
            {

            }
        }

        private string giveBatteryStatus(BatteryStatus bStatus)
        {
            // Turns the battery enum into display text. UNKNOWN returns the form's strUnknown
            // text, and any value with no case of its own shows as "NA".
            switch (bStatus)
            {
                case BatteryStatus.FRESH_BATTERY:
                    return "Fresh battery";
                case BatteryStatus.LESS_THAN_6_MONTHS:
                    return "Less than 6 months";
                case BatteryStatus.LOW:
                    return "Low";
                case BatteryStatus.MORE_THAN_6_MONTHS:
                    return "More than 6 months";
                case BatteryStatus.NA:
                    return "NA";
                case BatteryStatus.UNKNOWN:
                    return strUnknown;
                default:
                    return "NA";
            }
        }



        #endregion
        //Added for Tooltip changes in Scanform Gridcommunicator END

        #region ScanFunctionality

        #region SerialAndTopologyCheck

        public int fillCommunicatorDataWithTopology()
        {
            try
            {
                // Walks every gateway that has mesh attributes, refreshes each device entry
                // through GetDataFromSerialNumber, and records it in lstSerialChecks keyed by
                // serial. It then fills the grid. It returns 0 on success or when the topology
                // object is null, and -1 when a lookup fails or an exception is thrown.
                foreach (WirelessNode wNodeGateway in lstGUINodesGateways)
                {
                    if (wNodeGateway.gateOnlyAttributes != null)
                    {

                        // This check runs only once a gateway with attributes is reached, and it
                        // returns 0 without calling fillDataGrid.
                        if (WirelessPlugin.objNetworkTopologyDetailed == null)
                        {
                            return 0;
                        }
                        // A gateway is processed when no node is selected, when the selected node
                        // is not a NETWORK_MANAGER, or when the gateway itself is the selected
                        // network manager. When a network manager is selected, all other gateways
                        // are skipped.
                        if (WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator == null || WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.Type != NodeType.NETWORK_MANAGER || wNodeGateway.SerialNo.Equals(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo))
                        {


                            if (wNodeGateway.gateOnlyAttributes.iNumberOfDevices > 0)
                            {
                                for (int iLoop = 0; iLoop < wNodeGateway.gateOnlyAttributes.iNumberOfDevices; iLoop++)
                                {
                                    // iSerialNumber is read before the attributes are passed by
                                    // ref to GetDataFromSerialNumber, so it keeps the value from
                                    // before that call. It is the key used to find and replace the
                                    // entry.
                                    uint iSerialNumber = wNodeGateway.gateOnlyAttributes.lstSerialNumbers[iLoop];

                                    // A single failed lookup stops the whole walk with -1. Entries
                                    // added earlier stay in lstSerialChecks, and fillDataGrid is
                                    // not called.
                                    if (!WirelessPlugin.objDiagnosticPlugin.GetDataFromSerialNumber(wNodeGateway.gateOnlyAttributes.lstSerialNumbers[iLoop], ref wNodeGateway.gateOnlyAttributes, iLoop))
                                    {
                                        return -1;
                                    }

                                    int iIndex = 0;
                                    // An existing entry for the serial is removed and a new one is
                                    // appended. The list therefore keeps one entry per serial, and
                                    // each refreshed entry moves to the end.
                                    if (bIsPresentAlready(iSerialNumber, ref iIndex))
                                    {
                                        lstSerialChecks.RemoveAt(iIndex);
                                        lstSerialChecks.Add(new serialNumberCheck(iSerialNumber, wNodeGateway.gateOnlyAttributes.lstNodeTypes[iLoop], wNodeGateway.gateOnlyAttributes.lstSerialNumbers[iLoop], wNodeGateway.strMeshID));

                                    }
                                    else
                                    {
                                        lstSerialChecks.Add(new serialNumberCheck(iSerialNumber, wNodeGateway.gateOnlyAttributes.lstNodeTypes[iLoop], wNodeGateway.gateOnlyAttributes.lstSerialNumbers[iLoop], wNodeGateway.strMeshID));

                                    }

                                }
                            }
                        }
                    }


                }

                // The grid is filled only after every selected gateway's devices have been
                // recorded.
                fillDataGrid();

                return 0;
            }
            catch (Exception )
            {

                return -1;
            }
            finally
            {
              
                // The finally block marks the topology as fetched on every exit, including the
                // early 0, the -1 returns and swallowed exceptions.
                this.bFlagIsTopologyFetched = true;
            }
        }

        bool bIsPresentAlready(uint uSerialNumber, ref int iNdex)
        {
            // Finds the first entry whose serialNumber equals the argument and leaves its position
            // in iNdex. For example, a match at the third entry gives 2. On a miss iNdex ends
            // equal to the list count, which is not a valid index.
            iNdex = 0;
            foreach (serialNumberCheck theSerialNumberCheck in lstSerialChecks)
            {
                if (uSerialNumber.Equals(theSerialNumberCheck.serialNumber))
                {

                    return true;

                }
                iNdex++;
            }
            return false;

        }

        serialNumberCheck fillDataForTopology(uint uSerialNumber, string strID)
        {
            foreach (serialNumberCheck theSerialNumberCheck in lstSerialChecks)
            {
                // An entry matches only when both its serialNumber and its mesh ID are equal to
                // the arguments. Entries with a null mesh ID never match, and the first match is
                // returned, or null when none matches.
                if (uSerialNumber.Equals(theSerialNumberCheck.serialNumber) && theSerialNumberCheck.strMeshID != null && theSerialNumberCheck.strMeshID.Equals(strID))
                {
                    return theSerialNumberCheck;
                }

            }
            return null;
        }

        void fillDataForGatewayAttributes(ref GatewayMeshAttribute gateOnlyAttributes, int index, string strMeshID)
        {

            try
            {
                // The entry at index is looked up by its current serial and the gateway's mesh ID.
                // On a match, its serial and node type are replaced with the stored
                // serialNumber4Bytes and DeviceType. Without a match, or on an exception, the
                // entry is left as it was.
                serialNumberCheck theSerialNumberCheck = fillDataForTopology(gateOnlyAttributes.lstSerialNumbers[index], strMeshID);
                if (theSerialNumberCheck != null)
                {

                    gateOnlyAttributes.lstSerialNumbers[index] = theSerialNumberCheck.serialNumber4Bytes;
                    gateOnlyAttributes.lstNodeTypes[index] = theSerialNumberCheck.DeviceType;
                    return;
                }
            }
            catch { }


        }

        void fillDataForGatewayAttributesOfflineDevices(ref GatewayMeshAttribute wNodeAttributes, int index, string strID)
        {
            try
            {
                // Offline entries are only searched when isExits accepts the serial at index.
                if (isExits(wNodeAttributes.lstSerialNumbers[index]))
                {
                    foreach (serialNumberCheck theSerialNumberCheck in lstSerialOfflineChecks)
                    {


                        // An offline entry matches if either its 4-byte serial or its serialNumber
                        // equals the attribute's serial, and its mesh ID equals strID. The first
                        // match overwrites the serial and node type and ends the loop.
                        if (theSerialNumberCheck.serialNumber4Bytes.Equals(wNodeAttributes.lstSerialNumbers[index])
                            && theSerialNumberCheck.strMeshID != null
                            && theSerialNumberCheck.strMeshID.Equals(strID))
                        {
                            wNodeAttributes.lstSerialNumbers[index] = theSerialNumberCheck.serialNumber4Bytes;
                            wNodeAttributes.lstNodeTypes[index] = theSerialNumberCheck.DeviceType;
                            break;
                        }
                        else if (theSerialNumberCheck.serialNumber.Equals(wNodeAttributes.lstSerialNumbers[index])
                            && theSerialNumberCheck.strMeshID != null
                            && theSerialNumberCheck.strMeshID.Equals(strID))
                        {
                            wNodeAttributes.lstSerialNumbers[index] = theSerialNumberCheck.serialNumber4Bytes;
                            wNodeAttributes.lstNodeTypes[index] = theSerialNumberCheck.DeviceType;
                            break;
                        }

                    }
                }
                return;
            }
            catch { }


        }



        #endregion

        private void gridCommunicator_Scroll(object sender, ScrollEventArgs e)
        {
        }

        private void ScanForm_FormClosed(object sender, FormClosedEventArgs e)
        {




        }
        private void readFileAndSetDeviceBrands()
        {
            try
            {
                // Despite the method's name, the brands come from ToolGlobals.strBrandInformation,
                // a comma-separated list of integer FireBrand values. For example, "1,3" produces
                // two brands with the values 1 and 3.
                string[] strBrands = ToolGlobals.strBrandInformation.Split(',') ;

                // Clearing first means every call rebuilds the list instead of adding to it.
                lstDeviceBrandsApplicable.Clear();

                for (int iLoop = 0; iLoop < strBrands.Length; iLoop++)
                {

                    // An entry that is not a number throws. The catch keeps the brands parsed
                    // before it and drops that entry and all later ones.
                    lstDeviceBrandsApplicable.Add((FireBrand)(Convert.ToInt32(strBrands[iLoop])));
                }

                return;
            }
            catch
            {

            }
        }

        bool isBrandedDevice(WirelessNode wNode)
        {
            // Returns true only if the node's FirePanelBrand equals a brand in
            // lstDeviceBrandsApplicable. An empty list makes every node unbranded.
            foreach (FireBrand temp in lstDeviceBrandsApplicable)
            {
                if (temp.Equals(wNode.FirePanelBrand))
                {
                    return true;
                }
            }
            return false;
        }

        private void setScanState(bool isScanOnRequest)
        {
            // Called from another thread, the method re-invokes itself on the UI thread and waits
            // there. All control changes below therefore run on the UI thread only.
            if (InvokeRequired)
            {
                callScanFromAuto obj = new callScanFromAuto(setScanState);
                Invoke(obj, new object[] { isScanOnRequest });

            }
            else
            {
                try
                {
                    // The grid and the form both get the wait cursor, and nothing in this method
                    // sets it back.
                    this.gridCommunicator.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    if (isScanOnRequest)
                    {
                        // After USB was used in diagnostics, the flag is cleared and the
                        // USB-removal scan packet is built. Otherwise the normal scan packet is
                        // built with a null argument. Either way the packet is ready before
                        // switchScanCommand runs.
                        if(bIsUSBInDiagnostics)
                        {
                            bIsUSBInDiagnostics=false;
                            fillScanPacketForUSBRemoval();
                        }
                        else
                        {
                            fillPacketForScan(null);
                        }
                        // Turning the scan on also re-initialises the diagnostics plugin, enables
                        // the scan checkbox, shows image 0 and records that a scan was requested.
                        switchScanCommand(isScanOnRequest);
                        WirelessPlugin.dlgInitializeDiagnosticsPlugin();
                        this.ChangeStatusOfScanCheckboxBasedOnUSBStatus(true);
                        this.btnScanOn.Image = this.imageList4.Images[0];
                        bStateRequestForScan = true;
                        if (!bIsFirmwareUpdateProgress && !bUSBNotConnected)
                        {
                            // The progress text is shown only when no firmware update is running
                            // and the USB is connected, so those two messages are not overwritten.
                            labelUSBConnectionStatus.Text = strScanProgress;
                        }
                        

                    }
                    else
                    {
                        if (!bUSBNotConnected)
                        {
                            labelUSBConnectionStatus.Text = strScanSwitchingOff;
                        }
                        // Refresh repaints the label at once, so the switching-off text is visible
                        // while switchScanCommand(false) runs.
                        labelUSBConnectionStatus.Refresh();
                        switchScanCommand(false);
                        bSelectAllDevice = false;
                        bSelectAllGateways = false;
                        // Turning the scan off clears both select-all flags and calls
                        // fillDataInOutOFRange before the state flag and the image (index 1) are
                        // updated.
                        fillDataInOutOFRange();
                        bStateRequestForScan = false;
                        this.btnScanOn.Image = this.imageList4.Images[1];
                        if (!bUSBNotConnected)
                        {
                            this.ChangeStatusOfScanCheckboxBasedOnUSBStatus(true);
                        }
                        

                    }



                }
                catch (Exception exScanForm)
                {
                }
            }

        }

        //added for node unselect for show/Hide
        private void setNodeUnselect(string strSerialNumber)
        {

            try
            {
                // Every matching entry in the gateways list and the unsupported gateways list is
                // deselected, not just the first one found.
                foreach (WirelessNode item in lstGUINodesGateways)
                {
                    if (item.SerialNo.Equals(strSerialNumber))
                    {
                        item.bIsSelected = false;
                    }
                }

                foreach (WirelessNode item in lstGUIGatewaysNotSupported)
                {
                    if (item.SerialNo.Equals(strSerialNumber))
                    {
                        item.bIsSelected = false;
                    }
                }

            }
            catch
            { }
        }
        #endregion
        private void btnScanOn_Click(object sender, EventArgs e)
        {
            try
            {
                // While the scan has been turned off by an ongoing operation, clicks on the scan
                // button are ignored.
                if (bIsScanIsOffByOpearation)
                {
                    return;
                }

                // The button toggles: when no scan has been requested, it turns scanning on.
                if (!bStateRequestForScan)
                {
                    changeStateForScan(true);
                }
                else
                {
                    if (WirelessPlugin.objNetworkTopologyDetailed != null)
                    {
                        String strSerial = String.Empty;

                        // The selected node's serial is read before scanning stops and before the
                        // reference is cleared below. Without that order, setNodeUnselect would
                        // have no serial to match.
                        if (WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null)
                        {
                            strSerial = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo;

                        }
                        if (strSerial != String.Empty)
                        {
                            setNodeUnselect(strSerial);
                        }
                    }
                    // The selection reference is cleared only after scanning has been switched
                    // off, so no communicator node stays selected once the scan is off.
                    changeStateForScan(false);
                    if (WirelessPlugin.objNetworkTopologyDetailed != null)
                    {
                        if (WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null)
                        {
                            WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator = null;
                        }
                    }
                }
            }
            catch
            { }
        }
    }
}
