/*
 * Fills the two statistics grids on the network statistics tab from one NetworkStatisticsData
 * snapshot: mesh-wide counters go into gridMeshAttributes, and a block of rows for each device
 * goes into gridDeviceAttributes. Both grids use column 0 for the label and column 1 for the
 * value. As each grid is filled, its labelled rows are copied into a new gatewayData object: mesh
 * rows become its Properties, and each device block becomes a DeviceData entry in DevicesInMesh.
 * The method returns 0 on success or when there is nothing to show, and -1 on null input or any
 * exception. Only the success path sets bIsStatsShown and enables btnSaveStatsData.
 */
using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections.Generic;
using ToolFramework;
using System.Xml.Serialization;
using System.Security.Permissions;
using System.Drawing;
//using Honeywell.WirelessTool.DiagnosticView.BindingList;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
//using Honeywell.WirelessTool.DiagnosticView.Properties;
using Honeywell.WirelessTool.WirelessInterfaces;
//using DiagnosticCommunication;
//using Honeywell.WirelessTool.WirelessToolTip;
//using System.Windows.Forms.DataVisualization.Charting;
//using Honeywell.WirelessTool.DiagnosticView.Visualization;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
//using Honeywell.WirelessTool.Component.Utilities;
//using Honeywell.WirelessTool.Component.CustomControls;
using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData;
using Honeywell.WirelessTool.WirelessPlugin;
//using AxMSFlexGridLib;
using Microsoft.Win32;

using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics;
using NetworkStatData = Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData;
//using Honeywell.PCTools.Diagnostics.PAL.NetworkHealthInfo;
//using Honeywell.PCTools.Diagnostics.PAL.DeviceSettings;
//using Honeywell.PCTools.Diagnostics.PAL.Metrics;


namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    public partial class NetworkTopologyDetailed : CustomWindow, INavigationManager
    {
        /// <summary>
        /// Method to fill Networtk statistics Datagrid
        /// </summary>
        /// <param name="nStatData">Network Statistics Data Object</param>
        /// <returns>Integer code to indicate success or error in filling Networtk statistics Datagrid</returns>
        private int fillNetworkStatisticsDataGridAttributes(NetworkStatisticsData nStatData)
        {
            // The outer try covers the whole fill, so any exception returns -1. Either grid may be
            // left partly filled, gatewayData may be partly built, and the shown/save flags stay
            // unchanged.
            try
            {
                #region network statistics tab

                #region last stats date time null

                // All three conditions must hold: the data exists, its device list exists, and the
                // list is empty. An empty list with a real timestamp still falls through, so the
                // grids are cleared and rebuilt with mesh rows and no device blocks.
                if (nStatData != null && nStatData.lstDeviceStatistics != null && nStatData.lstDeviceStatistics.Count == 0)
                {
                    // DateTime.MinValue in statsDateTime marks a snapshot with no statistics time.
                    // Only then does the method give up early, and in that case it leaves both
                    // grids with their previous contents.
                    if (nStatData.statsDateTime == DateTime.MinValue)
                    {
                        // Export is disabled here, but this method never re-enables it. Returning
                        // 0 makes this case count as success to the caller, not as an error.
                        btnExport.Enabled = false;
                        return 0;
                    }
                }

                #endregion last stats date time null

                #region initial data collection
                // The new-row placeholder is turned off first, so every row in either grid is one
                // the code added itself. The later attribute loops read every row and rely on
                // this.
                gridDeviceAttributes.AllowUserToAddRows = false;
                gridMeshAttributes.AllowUserToAddRows = false;

                // The null check comes after the early-return block, which already handles null
                // safely through its first condition. Null input leaves both grids untouched and
                // reports -1.
                if (nStatData == null)
                    return -1;

                // Both grids are cleared before filling, so repeated calls do not stack rows from
                // older snapshots.
                gridMeshAttributes.Rows.Clear();
                gridDeviceAttributes.Rows.Clear();
                // A fresh GatewayData replaces the previous one on every call. A call that fails
                // part-way therefore leaves this new, partly built object in gatewayData, not the
                // old one.
                gatewayData = new Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData.GatewayData();
                #endregion initial data collection

                #region fill mesh statistics grid

                // Rows are allocated up front for the fixed counters, the gateway children and
                // five extra rows for the region or version rows. For example, with iDATA_MESH at
                // 23 and 3 gateway children, 31 rows are added. Rows left empty are skipped by the
                // export loop because their label is null.
                gridMeshAttributes.Rows.Add(iDATA_MESH + nStatData.lstGatewayChilds.Count + 2 + 3);
                // iMeshRow is the cursor for the next mesh row to write. Each label/value pair
                // writes both cells at the same index and increments only on the second write.
                int iMeshRow = 0;


                

                #region Network Statistics Data Binding

                // In this fixed block the value is written first and the label second, with the ++
                // on the label write. The first 23 rows always appear in this order, whatever
                // region or version applies.
                gridMeshAttributes[1, iMeshRow].Value = nStatData.rescueModeEntryCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.RESCUE_MODE_ENTRY_CNT;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.eRMEntryCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.ERM_ENTRY_COUNT;


                gridMeshAttributes[1, iMeshRow].Value = nStatData.partialLinkRecoveryCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.PARTIAL_LINK_RECOVERY_CNT;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.meshOptimizationCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.MESH_RESTRUCTURING_COUNT;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.partialLinkRecoveryFailCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.PARTIAL_LINK_RECOVERY_FAIL_CNT;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.slotAllocationFailCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.SLOT_ALLOCATION_FAIL;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.meshOptimizationFailCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.MESH_OPT_FAIL_CNT;

                // When the watchdog count equals str255, the grid shows strNA instead of the raw
                // figure. The same substitution is applied below to the noise floor and PHY
                // threshold readings.
                if (nStatData.watchDogResetCount.Equals(str255))
                {
                    
                        gridMeshAttributes[1, iMeshRow].Value = strNA;
                }
                else
                    gridMeshAttributes[1, iMeshRow].Value = nStatData.watchDogResetCount;
                // The label is written after either branch, so the row is labelled whether the
                // value or strNA was stored.
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.WATCH_DOG_RESET_CNT;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.commissioningModeCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.COMMISSIONING_MODE_COUNT;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.walkieTalkieEntryCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.WALKIE_TALKIE_ENTRY_CNT;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.walkieTalkieDetectionCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.WALKIE_TALKIE_DET_CNT;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.panelCommands;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.PANEL_CMNDS;

                // Unlike its neighbours, this field is compared with a literal string, not with
                // the str255 field. A match again shows strNA.
                if (nStatData.falseRSSIDetected.Equals("65535"))
                {
                    
                        gridMeshAttributes[1, iMeshRow].Value = strNA;
                }
                else
                    gridMeshAttributes[1, iMeshRow].Value = nStatData.falseRSSIDetected;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.FALSE_RSSI_DET;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.slotTimeExceeded;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.SLOT_TIME_EXCEED;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.dMATransferFailCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.DMA_TRANS_FAIL;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.jammingCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.JAMMING_CNT;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.retryCount;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.RETRY_CNT;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.dataPacketsRecieved;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.DATA_PACKETS_RECIEVED;

                gridMeshAttributes[1, iMeshRow].Value = nStatData.nextAvailableSlot;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.NEXT_AVAIL_SLOT;

                // The present, minimum and maximum noise floor and the PHY threshold each get the
                // same str255-to-strNA substitution, one row apiece.
                if (nStatData.presentNoiseFloor.Equals(str255))
                {
                        gridMeshAttributes[1, iMeshRow].Value = strNA;
                }
                else
                   gridMeshAttributes[1, iMeshRow].Value = nStatData.presentNoiseFloor;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.PRESENT_NOISE_FLOOR;

                if (nStatData.minNoiseFloor.Equals(str255))
                {
                        gridMeshAttributes[1, iMeshRow].Value = strNA;
                }
                else
                   gridMeshAttributes[1, iMeshRow].Value = nStatData.minNoiseFloor;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.MIN_NOISE_FLOOR;

                if (nStatData.maxNoiseFloor.Equals(str255))
                {
                        gridMeshAttributes[1, iMeshRow].Value = strNA;
                }
                else
                   gridMeshAttributes[1, iMeshRow].Value = nStatData.maxNoiseFloor;
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.MX_NOISE_FLOOR;

                if (nStatData.pHY_THRESOLD.Equals(str255))
                {
                        gridMeshAttributes[1, iMeshRow].Value = strNA;
                }
                else
                {
                    gridMeshAttributes[1, iMeshRow].Value = nStatData.pHY_THRESOLD;
                }
                gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.PHY_THRESHOLD;

                #region Cross Channel Form Mesh details Fileds

                // The region code chooses which extra rows follow the 23 fixed counters. Region 2
                // always adds exactly two power-fail rows. Any other region adds four rows or
                // none, depending on the firmware version check below.
                if (WirelessPlugin.GetActiveRegionCode() == 2)
                {
                    // Here the label is written before the value, so the ++ moves to the value
                    // write. Either order keeps both cells on the same row as long as only the
                    // last write of the pair increments.
                    gridMeshAttributes[0, iMeshRow].Value = "Power Fail Recovery";
                    gridMeshAttributes[1, iMeshRow++].Value = nStatData.powerFailRecoveryCount;

                    gridMeshAttributes[0, iMeshRow].Value = "Power Fail Detection";
                    gridMeshAttributes[1, iMeshRow++].Value = nStatData.powerFailDetectionCount;
                }
                #endregion Cross Channel Form Mesh details Fileds
                else
                {

                    // The version is read from the node currently selected on the communicator
                    // when one is held by the plugin's shared NetworkTopologyDetailed instance.
                    // Otherwise it comes from the snapshot's own sofwareVersion.
                    WirelessNode cWirelessNode = WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator;
                    // System.Version compares component by component. For example, "3.0" and
                    // "3.0.1" compare at or above "3.0" and add the rows, while "2.9" does not. A
                    // string that Version cannot parse throws, which ends in the outer catch and
                    // returns -1.
                    if ((cWirelessNode != null ? new Version(cWirelessNode.strSoftwareVersion) : new Version(nStatData.sofwareVersion)).CompareTo(new Version("3.0")) >= 0)
                    {

                        // Four rows are added on this path: power fail recovery, the snapshot's RF
                        // software version, the SLC version and the hardware version. With no
                        // gateway children, this path plus the 23 counters uses 27 rows.
                        gridMeshAttributes[0, iMeshRow].Value = "Power Fail Recovery";
                        gridMeshAttributes[1, iMeshRow++].Value = nStatData.powerFailRecoveryCount;

                        gridMeshAttributes[0, iMeshRow].Value = "RF Version";
                        gridMeshAttributes[1, iMeshRow++].Value = nStatData.sofwareVersion;

                        gridMeshAttributes[0, iMeshRow].Value = "SLC Version";
                        gridMeshAttributes[1, iMeshRow++].Value = nStatData.SLCVersion;

                        gridMeshAttributes[0, iMeshRow].Value = "Hardware Version";
                        gridMeshAttributes[1, iMeshRow++].Value = nStatData.HWVersion;
                    }
                }
                #region Gateway Childs

                // Each gateway child gets one row, numbered from 1 in its label. For example,
                // three children produce rows labelled with the GATEWAY_CHILD text followed by 1,
                // 2 and 3.
                for (int gw = 0; gw < nStatData.lstGatewayChilds.Count; gw++)
                {
                    gridMeshAttributes[1, iMeshRow].Value = nStatData.lstGatewayChilds[gw];
                    gridMeshAttributes[0, iMeshRow++].Value = ControlStrings.GATEWAY_CHILD + " " + (gw + 1);
                }
                #endregion

                // The multiple-gateway rows sit in their own try with an empty catch. A failure
                // here keeps every mesh row written so far and lets the method go on to the export
                // loop and the device grid.
                try
                {
                    // These rows were not counted in the up-front allocation, so each pair starts
                    // with Rows.Add(1). This lets the grid grow even when iMeshRow has already
                    // passed the preallocated rows.
                    if (nStatData.lstMGWSTATS != null && nStatData.lstMGWSTATS.Count > 0)
                    {
                        // Entry 0 of lstMGWSTATS supplies ten rows: its timestamp, its network ID
                        // as gateway 1, and eight status or fault values. The fault values are
                        // converted with ToString before they are stored.
                        gridMeshAttributes.Rows.Add(1);
                        gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[0].MGWstatsDateTime;
                        gridMeshAttributes[0, iMeshRow++].Value = strMultipleGWTime;
                        gridMeshAttributes.Rows.Add(1);
                        gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[0].masterNetworkID;
                        gridMeshAttributes[0, iMeshRow++].Value = "Network ID Gateway 1";
                        gridMeshAttributes.Rows.Add(1);
                        gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[0].synchronizationStatus;
                        gridMeshAttributes[0, iMeshRow++].Value = strSyncStatus;
                        gridMeshAttributes.Rows.Add(1);
                        // The remaining flags from entry 0 are stored as text, so the export loop
                        // below can call ToString on them without special handling.
                        gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[0].circularHopFault.ToString();
                        gridMeshAttributes[0, iMeshRow++].Value = strCircularHopFault;
                        gridMeshAttributes.Rows.Add(1);
                        gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[0].linear_Hop_GREATER_255.ToString();
                        gridMeshAttributes[0, iMeshRow++].Value = strLinearHop_255;
                        gridMeshAttributes.Rows.Add(1);
                        gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[0].neighbor_3.ToString();
                        gridMeshAttributes[0, iMeshRow++].Value = strNeighbors_3;
                        gridMeshAttributes.Rows.Add(1);
                        gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[0].parentMismatch.ToString();
                        gridMeshAttributes[0, iMeshRow++].Value = strParentMismatch;
                        gridMeshAttributes.Rows.Add(1);
                        gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[0].patternClash.ToString();
                        gridMeshAttributes[0, iMeshRow++].Value = strPatternClash;
                        gridMeshAttributes.Rows.Add(1);
                        gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[0].seedClash.ToString();
                        gridMeshAttributes[0, iMeshRow++].Value = strSeedClash;
                        gridMeshAttributes.Rows.Add(1);
                        gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[0].timeDiff_More_3s.ToString();
                        gridMeshAttributes[0, iMeshRow++].Value = strTimeDifference_3seconds;

                    }

                    // This Count read is outside the null guard above. A null lstMGWSTATS throws
                    // here, and the surrounding empty catch absorbs it. A list with one entry
                    // skips this block.
                    if (nStatData.lstMGWSTATS.Count > 1)
                    {
                        // Each entry after the first adds three rows: network ID, local fault and
                        // global fault. They are numbered by list position starting at 1, so three
                        // entries add 10 + 2 × 3 = 16 rows in all.
                        for (int count = 1; count < nStatData.lstMGWSTATS.Count; count++)
                        {
                            gridMeshAttributes.Rows.Add(1);
                            gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[count].masterNetworkID.ToString();
                            gridMeshAttributes[0, iMeshRow++].Value = "Network ID Neighbors " + count.ToString();
                            gridMeshAttributes.Rows.Add(1);
                            gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[count].localFault.ToString();
                            gridMeshAttributes[0, iMeshRow++].Value = "Local Fault Neighbors " + count.ToString();
                            gridMeshAttributes.Rows.Add(1);
                            gridMeshAttributes[1, iMeshRow].Value = nStatData.lstMGWSTATS[count].globalFault.ToString();
                            gridMeshAttributes[0, iMeshRow++].Value = "Global Fault Neighbors " + count.ToString();

                        }
                    }
                }
                catch
                {
                }

                #endregion Network Statistics Data Binding

                // The mesh grid is converted row by row into StatAttribute objects typed "string".
                // These become the gateway-level properties of gatewayData.
                List<NetworkStatData.StatAttribute> lstMeshAttr = new List<NetworkStatData.StatAttribute>();
                foreach (DataGridViewRow item in gridMeshAttributes.Rows)
                {
                    // Preallocated rows that were never written have no label and are skipped. A
                    // labelled row must also have a non-null value, because ToString is called on
                    // column 1 without a check, and a null would send the method to the outer
                    // catch.
                    if (item.Cells[0].Value != null)
                    {
                        lstMeshAttr.Add (new NetworkStatData.StatAttribute(item.Cells[0].Value.ToString(),
                                                        item.Cells[1].Value.ToString(),"string"));
                    }

                }
                // gatewayData gets its mesh properties only after the whole mesh grid, including
                // the multiple-gateway rows, has been written.
                gatewayData.Properties = lstMeshAttr;


                #endregion fill mesh statistics grid

                #region fill device statistics grid

                int noOfDevices = nStatData.lstDeviceStatistics.Count;

                // iDeviceRow is the device-grid write cursor. It keeps increasing across all
                // devices, so each device's block follows straight after the previous one.
                int iDeviceRow = 0;
                // indexOfSnItem starts at -1 and is incremented at the top of each pass. It
                // therefore always equals the position of dvST in lstDeviceStatistics, and the
                // element read through it is dvST itself.
                int indexOfSnItem = -1;
                // This first row keeps the grid one row ahead of iDeviceRow. Every later write is
                // preceded by Rows.Add(1), so there is always exactly one blank trailing row.
                gridDeviceAttributes.Rows.Add(1);

                // colorCodeHighlights collects the grid indexes of the four RSSI rows of each
                // device, taken as iDeviceRow - 1 right after the cursor moves past the row.
                List<int> colorCodeHighlights = new List<int>();

                // One DeviceData is built for each device statistics entry. Each holds its
                // identity fields, a display name and a copy of its grid block as properties.
                List<DeviceData> joinedDevices = new List<DeviceData>();
                // endIndex marks the first grid row of the current device's block. The per-device
                // attribute scan starts there, so it does not pick up rows from earlier devices.
                Int32 endIndex = 0;
                foreach (DeviceStatistics dvST in nStatData.lstDeviceStatistics)
                {
                    //For Inter Device Reference
                    DeviceData dev = new DeviceData();
                    // The mesh ID comes from the node selected on the communicator when one
                    // exists. Otherwise it comes from the snapshot, so every device in this call
                    // gets the same mesh ID.
                    if (objWirelessNodeSelectedOnCommunicator != null)
                    {
                        dev.MeshId = objWirelessNodeSelectedOnCommunicator.strMeshID;
                    }
                    else
                    {
                        dev.MeshId = nStatData.meshId;
                    }

                    // The chosen mesh ID is also written back into the device statistics object,
                    // so the input snapshot is changed by this method.
                    dvST.meshId = dev.MeshId;

                    // A new row is added before each write so the grid stays one row ahead. This
                    // pattern repeats for every field below.
                    indexOfSnItem++;
                    gridDeviceAttributes.Rows.Add(1);

                    // The serial number row opens each device block. Its index is 41 × n for the
                    // nth device counted from 0, because every device writes 41 rows.
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].DeviceSerialNumber;
                    dev.SerialNo = nStatData.lstDeviceStatistics[indexOfSnItem].DeviceSerialNumber;

                    // The green background marks the start of each device block in the grid.
                    gridDeviceAttributes.Rows[iDeviceRow].DefaultCellStyle.BackColor = Color.Green;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.DEVICE_SERIAL_NUMBER; 

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value =
                            nStatData.lstDeviceStatistics[indexOfSnItem].deviceSlotNumber;
                    dev.SlotNo = nStatData.lstDeviceStatistics[indexOfSnItem].deviceSlotNumber;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.SLOT_NUMBER; 

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].deviceSLCAddress;
                    dev.SLCAddress = nStatData.lstDeviceStatistics[indexOfSnItem].deviceSLCAddress;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.SLC_ADDRESS;

                    gridDeviceAttributes.Rows.Add(1);
                    // fillGUINodeTypeName turns the node type into its display name. The same name
                    // is stored on the DeviceData and used in DisplayName below.
                    gridDeviceAttributes[1, iDeviceRow].Value =
                        WirelessPlugin.objScanForm.fillGUINodeTypeName(nStatData.lstDeviceStatistics[indexOfSnItem].deviceType);
                    dev.DeviceType = WirelessPlugin.objScanForm.fillGUINodeTypeName(nStatData.lstDeviceStatistics[indexOfSnItem].deviceType);

                    string type = string.Empty;
                    // All access point variants listed here get the prefix "M" and every other
                    // node type gets "D", followed by the SLC address.
                    switch (nStatData.lstDeviceStatistics[indexOfSnItem].deviceType)
                    {
                        case NodeType.ACCESSPOINT:
                        case NodeType.ACCESSPOINT_S2:
                        case NodeType.INFRASTRUCTURE_ACCESSPOINT_S2_G1:
                        case NodeType.INFRASTRUCTURE_ACCESSPOINT_S2_G2:
                        case NodeType.INFRASTRUCTURE_ACCESSPOINT_S3_G1:
                        case NodeType.INFRASTRUCTURE_ACCESSPOINT_S3_G2:
                        case NodeType.INFRASTRUCTURE_ACCESSPOINT_S4:
                        case NodeType.INTRINSICALLYSAFE_ACCESSPOINT_S2:
                        case NodeType.INTRINSICALLYSAFE_ACCESSPOINT_S3:
                            type = "M" + dev.SLCAddress;
                            break;
                        default:
                            type = "D" + dev.SLCAddress;
                            break;
                    }
                    // For example, an access point at SLC address 12 becomes "M12 (name)", and a
                    // non-access-point device at address 5 becomes "D5 (name)", where name is the
                    // type's display name.
                    dev.DisplayName = type + " (" + dev.DeviceType + ")";


                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.DEVICE_TYPE;
                    
                    gridDeviceAttributes.Rows.Add(1);
                    // Parent and child slot numbers and the RSSI readings are compared with str127
                    // instead of str255. A match shows strNA.
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].parent1SlotNumber.Equals(str127))
                    {
                        
                            gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].parent1SlotNumber;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.PARENT + " 1 " + ControlStrings.SLOT_NO;

                    gridDeviceAttributes.Rows.Add(1);
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].parent2SlotNumber.Equals(str127))
                    {
                        
                            gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].parent2SlotNumber;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.PARENT + " 2 " + ControlStrings.SLOT_NO;

                    gridDeviceAttributes.Rows.Add(1);
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].minRSSIReceivedFromP1.Equals(str127))
                    {
                        
                            gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].minRSSIReceivedFromP1;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.MIN_RSSI_FRM_P + " " + ControlStrings.PARENT + " 1";
                    // The ++ on the label write has already moved the cursor on, so iDeviceRow - 1
                    // is the row just written.
                    colorCodeHighlights.Add(iDeviceRow - 1);

                    gridDeviceAttributes.Rows.Add(1);
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].minRSSIReceivedFromP2.Equals(str127))
                    {
                        
                            gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].minRSSIReceivedFromP2;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.MIN_RSSI_FRM_P + " " + ControlStrings.PARENT + " 2";
                    colorCodeHighlights.Add(iDeviceRow - 1);

                    gridDeviceAttributes.Rows.Add(1);
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].currentRSSIReceivedFromP1.Equals(str127))
                    {
                        
                            gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].currentRSSIReceivedFromP1;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.CURRENT_RSSI_FRM + " " + ControlStrings.PARENT + " 1";
                    colorCodeHighlights.Add(iDeviceRow - 1);

                    gridDeviceAttributes.Rows.Add(1);
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].currentRSSIReceivedFromP2.Equals(str127))
                    {
                        
                            gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].currentRSSIReceivedFromP2;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.CURRENT_RSSI_FRM + " " + ControlStrings.PARENT + " 2";
                    colorCodeHighlights.Add(iDeviceRow - 1);

                    // The time sync, watchdog, rejoin, link recovery and last-fail values are
                    // stored as given, with no strNA substitution.
                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].timeSyncCorrectionFromP1;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.TIME_SYNC_CRC_FRM + " " + ControlStrings.PARENT + " 1";

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].timeSyncCorrectionFromP2;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.TIME_SYNC_CRC_FRM + " " + ControlStrings.PARENT + " 2";

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].worstCaseTimeSyncCorrectionFromP1;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.WORST_CASE_TIME_SYNC_CRRC_FRM + " " + ControlStrings.PARENT + " 1";

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].worstCaseTimeSyncCorrectionFromP2;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.WORST_CASE_TIME_SYNC_CRRC_FRM + " " + ControlStrings.PARENT + " 2";

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].watchDogReset;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.WATCH_DOG_RESET;

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].deviceRejoinEvent;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.DEVICE_REJOIN_COUNT;

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].partialLinkRecoveryCount;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.PARTIAL_LINK_RECOVERY_CNT;

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].lastfailedState;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.LAST_FAIL_STATE;

                    gridDeviceAttributes.Rows.Add(1);
                    // The device noise floor and PHY threshold readings use the same str255 test
                    // as the mesh-level ones.
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].presentNoiseFloor.Equals(str255))
                    {
                        gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].presentNoiseFloor;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.PRESENT_NOISE_FLOOR;

                    gridDeviceAttributes.Rows.Add(1);
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].minNoiseFloor.Equals(str255))
                    {
                        gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].minNoiseFloor;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.MIN_NOISE_FLOOR;

                    gridDeviceAttributes.Rows.Add(1);
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].maxNoiseFloor.Equals(str255))
                    {
                        gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].maxNoiseFloor;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.MX_NOISE_FLOOR;

                    gridDeviceAttributes.Rows.Add(1);
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].pHY_THRESOLD.Equals(str255))
                    {
                        gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].pHY_THRESOLD;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.PHY_THRESHOLD;

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].walkieTalkieDetectionCount;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.WALKIE_TALKIE_DET_CNT;

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].tamperTroubleCount;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.TAMPER_TRBLE_CNT;

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].completeHealthPacketRetry;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.COMPLETE_HEALTH_PACKET_RETRY;

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].healthPacketRetryWithRespectToP1;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.HEALTH_PACKET_RETRY_WITH_RESPECT + " " + ControlStrings.PARENT + " 1";

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].healthPacketRetryWithRespectToP2;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.HEALTH_PACKET_RETRY_WITH_RESPECT + " " + ControlStrings.PARENT + " 2";

                    // Four battery rows are always written for each device, numbered 1 to 4, so
                    // the block length does not depend on device type.
                    for (int battery_index = 0; battery_index < 4; battery_index++)
                    {
                        // System manager node types get strNA for every battery row, without
                        // reading batteryLevelIndication.
                        if (nStatData.lstDeviceStatistics[indexOfSnItem].deviceType == NodeType.SYSTEMMANAGER ||
                            nStatData.lstDeviceStatistics[indexOfSnItem].deviceType == NodeType.SYSTEMMANAGER_S2)
                        {
                            gridDeviceAttributes.Rows.Add(1);
                            gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                            gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.BATTERY_LVL_INDIC_BATTERY + " " + (battery_index + 1);
                        }
                        else
                        {
                            gridDeviceAttributes.Rows.Add(1);
                            // For all other types, batteryLevelIndication must hold at least four
                            // entries. A shorter array throws and ends in the outer catch with -1.
                            gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].batteryLevelIndication[battery_index];
                            gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.BATTERY_LVL_INDIC_BATTERY + " " + (battery_index + 1);
                        }
                    }
                    gridDeviceAttributes.Rows.Add(1);
                    // The overall VCC row follows the same rule: strNA for system manager types
                    // and the stored value for all others.
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].deviceType == NodeType.SYSTEMMANAGER || nStatData.lstDeviceStatistics[indexOfSnItem].deviceType == NodeType.SYSTEMMANAGER_S2)
                    {
                        gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                    {
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].overallBatteryVCC;
                    }
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.OVERALL_BATTERY + " VCC";

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].dataPacketsGenerated;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.DATA_PACKETS_GENERATED;

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].dataPacketsRouted;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.DATA_PACKETS_ROUTED;

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].noHealthTrafficCount;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.NON_HEALTH_TRAFFIC_COUNT;

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].falseRSSIDetected;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.FALSE_RSSI_DET;

                    gridDeviceAttributes.Rows.Add(1);
                    gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].slotTimeExceeded;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.SLOT_TIME_EXCEED;

                    gridDeviceAttributes.Rows.Add(1);
                    // Child slots 1 to 4 close each device block and use the str127 test. Child 4
                    // is the 41st and last row of the block.
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].child1SlotNumber.Equals(str127))
                    {
                        
                            gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].child1SlotNumber;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.CHILD + " 1 " + ControlStrings.SLOT_NO;

                    gridDeviceAttributes.Rows.Add(1);
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].child2SlotNumber.Equals(str127))
                    {
                        
                            gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].child2SlotNumber;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.CHILD + " 2 " + ControlStrings.SLOT_NO;

                    gridDeviceAttributes.Rows.Add(1);
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].child3SlotNumber.Equals(str127))
                    {
                        
                            gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].child3SlotNumber;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.CHILD + " 3 " + ControlStrings.SLOT_NO;

                    gridDeviceAttributes.Rows.Add(1);
                    if (nStatData.lstDeviceStatistics[indexOfSnItem].child4SlotNumber.Equals(str127))
                    {
                        
                            gridDeviceAttributes[1, iDeviceRow].Value = strNA;
                    }
                    else
                        gridDeviceAttributes[1, iDeviceRow].Value = nStatData.lstDeviceStatistics[indexOfSnItem].child4SlotNumber;
                    gridDeviceAttributes[0, iDeviceRow++].Value = ControlStrings.CHILD + " 4 " + ControlStrings.SLOT_NO;

                    // The device's properties are collected from the grid itself, so labels and
                    // values match exactly what is displayed, including strNA substitutions.
                    List<NetworkStatData.StatAttribute> lstDevAttr = new List<NetworkStatData.StatAttribute>();
                    // The scan runs from endIndex to the end of the grid and takes in the current
                    // block plus the blank trailing row.
                    for (int cnt = endIndex; cnt < gridDeviceAttributes.Rows.Count; cnt++)
                    {
                        // The blank trailing row has no label and is skipped here, so it never
                        // becomes a property.
                        if (gridDeviceAttributes[0, cnt].Value != null)
                         {
                            lstDevAttr.Add (new NetworkStatData.StatAttribute(gridDeviceAttributes[0, cnt].Value.ToString(),
                                                gridDeviceAttributes[1, cnt].Value.ToString(),"string"));
                        }
                    }
                    // After n devices, Rows.Count is 41n + 1, so endIndex becomes 41n. That is the
                    // index of the trailing blank row, where the next device's serial number will
                    // be written.
                    endIndex = gridDeviceAttributes.Rows.Count - 1;
                    // Each DeviceData gets its own new list, so devices do not share property
                    // collections.
                    dev.Properties = lstDevAttr;
                    joinedDevices.Add(dev);


                }

                // The device list is attached only after every device has been processed. A
                // failure part-way leaves DevicesInMesh on gatewayData without the devices built
                // so far.
                gatewayData.DevicesInMesh = joinedDevices;

                #endregion fill device statistics grid

                // These flags change only when both grids and gatewayData have been filled without
                // an exception.
                bIsStatsShown = true;
                btnSaveStatsData.Enabled = true;
                #endregion network statistics tab

                // 0 means success, the same code the empty-snapshot early return uses.
                return 0;
            }
            catch (Exception)
            {
                // Any unhandled exception in the mesh counters, the version parsing, the export
                // loops or the device rows ends here as -1.
                return -1;
            }
        }
    }
}
