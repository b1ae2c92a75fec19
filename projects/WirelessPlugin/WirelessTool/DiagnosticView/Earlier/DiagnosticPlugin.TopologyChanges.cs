// In this build only the members that DiagnosticView lacks are compiled from this file; the others repeat DiagnosticView members or cannot compile here (README), and stay out under #if DIAGNOSTICVIEW_EARLIER.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO.Ports;
using System.Resources;
using System.Threading;
using System.Timers;
using System.Windows.Forms;

//using Honeywell.UPM.Lib;
//using Honeywell.UPM.Lib.EventArguments;
//using Honeywell.UPM.Lib.Type;
//using Honeywell.UPMAdapter;
//using Honeywell.WirelessTool.DiagnosticView.GUI;
//using Honeywell.WirelessTool.DiagnosticView.HelperClasses;
//using Honeywell.WirelessTool.DiagnosticView.Managers;
//using Honeywell.WirelessTool.DiagnosticView.Properties;
//using Honeywell.WirelessTool.DiagnosticView.ReportGeneration;
using Honeywell.WirelessTool.WirelessInterfaces;

using ToolFramework;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : Honeywell.WirelessTool.WirelessInterfaces.IWirelessViewPlugin,
                                            ToolFramework.IPlugin, ToolFramework.IMgr,
                                            ToolFramework.ILocalizable, ToolFramework.IHandler,
                                            System.IDisposable
    {
        #region Global Functions

#if DIAGNOSTICVIEW_EARLIER
        private void HandleStopLiveEventsMessageFreeze_Delegated(bool bBeforeStop)
        {

            try
            {

                if (bBeforeStop)
                {
                    // All of this work is done only while an MDI child is active. Otherwise the
                    // call does nothing.
                    if (((Form)m_objIMainFrame).ActiveMdiChild != null)
                    {
                        ((Form)m_objIMainFrame).ActiveMdiChild.Refresh();
                        ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.WaitCursor;

                        if (frmLiveEventsMessage == null)
                        {
                            frmLiveEventsMessage = new LiveEventsStatusMessageForm();
                            // ShowDialog is modal, so this call does not return until the status
                            // form is closed by the later call with bBeforeStop set to false.
                            frmLiveEventsMessage.ShowDialog();

                        }
                        else
                        {
                            // A form that has already been disposed is not shown again. A new form
                            // is created only when the field is null.
                            if (!frmLiveEventsMessage.IsDisposed)
                            {
                                frmLiveEventsMessage.ShowDialog();
                            }
                        }
                    }
                }
                else
                {
                    if (((Form)m_objIMainFrame).ActiveMdiChild != null)
                    {
                        ((Form)m_objIMainFrame).ActiveMdiChild.Refresh();
                        ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.Default;
                        // The form is closed and the field is cleared, so the next stop creates a
                        // new form.
                        if (this.frmLiveEventsMessage != null)
                        {
                            this.frmLiveEventsMessage.Close();
                            frmLiveEventsMessage = null;
                        }
                    }
                }
            }
            catch (Exception)
            {
                // On any failure, the wait cursor is put back to the default cursor.
                if (((Form)m_objIMainFrame).ActiveMdiChild != null)
                {
                    ((Form)m_objIMainFrame).ActiveMdiChild.Refresh();
                    ((Form)m_objIMainFrame).ActiveMdiChild.Cursor = Cursors.Default;
                }
            }
        }

        private EResult StopLiveEvents()
        {
            // A new extra-properties list and a new manager are built on every call. The manager
            // gets the current table, packet list and node, so changes made after this point are
            // not seen by this manager.
            this.m_lstDeviceExtraProperties = new List<DeviceSpecificExtraProperties>();

            this.m_objLiveEventsManager = new LiveEventsManager(this.dtNetworkTopology,
                                                                this.m_lstWirelessLiveEventsPackets, m_objCommMgr,
                                                                nodeGlobal, objCommonProperties,
                                                                this.m_lstDeviceExtraProperties,
                                                                this
                                                                );
            // Unsubscribing before subscribing keeps exactly one handler on the event even if the
            // same manager is reused.
            this.m_objLiveEventsManager.LiveEventsReferenceDataUpdated -=
                new LiveEventsPacketEventHandler(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);
            this.m_objLiveEventsManager.LiveEventsReferenceDataUpdated +=
                new LiveEventsPacketEventHandler(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);

            return m_objLiveEventsManager.StopLiveEvents();
        }

        private void StartLiveEvents()
        {
            // A fresh manager is built here as well, so start and stop never share an instance.
            this.m_lstDeviceExtraProperties = new List<DeviceSpecificExtraProperties>();

            this.m_objLiveEventsManager = new LiveEventsManager(this.dtNetworkTopology,
                                                                this.m_lstWirelessLiveEventsPackets, m_objCommMgr,
                                                                nodeGlobal, objCommonProperties,
                                                                this.m_lstDeviceExtraProperties,
                                                                this
                                                                );
            this.m_objLiveEventsManager.LiveEventsReferenceDataUpdated -=
                new LiveEventsPacketEventHandler(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);
            this.m_objLiveEventsManager.LiveEventsReferenceDataUpdated +=
                new LiveEventsPacketEventHandler(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);

            // The end-of-commissioning event is handled only when a pre-allocated gateway is
            // selected.
            if (bIsPreAllocatedGatewaySelected)
            {
                this.m_objLiveEventsManager.LiveEventsEndCommissioning +=
                    new LiveEventsPacketEndCommissioning(m_objLiveEventsManager_LiveEventsEndCommissioning);
            }
            else
            {
                this.m_objLiveEventsManager.LiveEventsEndCommissioning -=
                    new LiveEventsPacketEndCommissioning(m_objLiveEventsManager_LiveEventsEndCommissioning);
            }

            m_objLiveEventsManager.StartLiveEvents();

            // The network status message is shown only after live events have started.
            DisplayNetworkStatusMessage();
        }

        /// <summary>
        /// The type column (3) is filled only when it is null or empty, and only for a row index
        /// below Rows.Count. A negative index throws. When the serial column (1) is null, the row
        /// is left untouched.
        /// </summary>
        public void GetDeviceTypeFromSerialNumber(ref System.Data.DataTable dt, int nRowIndex)
        {
            if (dt != null &&
                dt.Rows != null &&
                dt.Rows.Count > nRowIndex)
            {
                if (dt.Rows[nRowIndex][3] == null ||
                    dt.Rows[nRowIndex][3].ToString().Equals(string.Empty))
                {
                    if (dt.Rows[nRowIndex][1] == null)
                    {
                        return;
                    }

                    try
                    {
                        dt.Rows[nRowIndex][3] = GetDeviceTypeFromSerialNumber(dt.Rows[nRowIndex][1].ToString());
                    }
                    catch
                    {
                        // 255 is used as the unknown device type when the serial number cannot be
                        // converted.
                        dt.Rows[nRowIndex][3] = (byte)255;
                    }
                }
            }
        }

        private void BackupCurrentNetworkTopology()
        {
            // Copy clones both the schema and the rows, so later edits to the live table do not
            // change the backup.
            dtCurrentNetworkTopologyBackup = this.dtNetworkTopology.Copy();
        }

        private void RestoreCurrentNetworkTopology()
        {
            // The restore copies the backup again, so the backup stays unchanged and can be
            // restored more than once.
            this.dtNetworkTopology = dtCurrentNetworkTopologyBackup.Copy();
        }

        private void DrawBackedUpNetworkTopology()
        {
            // The table is restored before anything is cleared or drawn. enumCurrentFeature is set
            // before each call, so the clear runs under SNAPSHOTS and the draw runs under
            // NETWORK_TOPOLOGY.
            RestoreCurrentNetworkTopology();

            // Enter into second stage.
            enumCurrentFeature = CurrentFeature.SNAPSHOTS;
            ClearAllEntitiesOnPlanningEditor();

            enumCurrentFeature = CurrentFeature.NETWORK_TOPOLOGY;
            DrawEntitiesForNetworkTopologyCommand();

            RemovePropertyWindowContentForm();
        }

        private DataTable GetDatatableForTopologyPackets(List<byte[]> lstbytearrTopology)
        {
            // The table and the relations pool are both emptied first, so the result holds only
            // rows built from this list of packets and no rows from an earlier retrieval.
            dtNetworkTopology.Clear();
            this.lstRelationsPool.Clear();

            // To fill the network topology from received packets
            for (int i = 0; i < lstbytearrTopology.Count; i++)
            {
                // Null entries in the packet list are skipped, so a missing response leaves a gap
                // rather than stopping the rebuild.
                if (lstbytearrTopology[i] == null)
                {
                    continue;
                }

                // Each packet's topology record is taken from its tail, ending one byte before the
                // last byte. For example, with a 40-byte packet and a 20-byte record, j = 0 reads
                // index 19 and j = 19 reads index 38, so index 39 is never copied. A packet
                // shorter than the record length plus one throws IndexOutOfRangeException.
                byte[] arrbyteTopologyInfo = new byte[NetworkTopologyResponsePayloadIndices.NJD4_RSSI + 1];

                for (int j = 0; j < arrbyteTopologyInfo.Length; j++)
                {
                    arrbyteTopologyInfo[j] =
                        lstbytearrTopology[i][j + lstbytearrTopology[i].Length - arrbyteTopologyInfo.Length - 1];
                }

                if (AddNetworkTopologyResult(arrbyteTopologyInfo))
                {
                    continue;
                }
            }

            // Serial numbers are updated only after every packet has been added, so this step sees
            // the complete set of rows.
            UpdateSerialNumbers();

            return dtNetworkTopology;
        }

        private void EstablishConnection(byte nSlotNumber_Parent, byte nSlotNumber_Child)
        {
            // Nothing is linked unless the table has at least two rows, because a connection needs
            // a parent row and a child row.
            if (dtNetworkTopology != null &&
                dtNetworkTopology.Rows != null &&
                dtNetworkTopology.Rows.Count >= 2)
            {
                int iIndexOfParentRow = -1;
                int iIndexOfChildRow = -1;

                // For each slot number, only the first row that matches is used. The loop stops as
                // soon as both the parent and the child have been found.
                for (int iIndexOfMainLoop = 0; iIndexOfMainLoop < dtNetworkTopology.Rows.Count; iIndexOfMainLoop++)
                {
                    if (dtNetworkTopology.Rows[iIndexOfMainLoop][0] != null)
                    {
                        if (dtNetworkTopology.Rows[iIndexOfMainLoop][0].Equals(nSlotNumber_Parent))
                        {
                            if (iIndexOfParentRow == -1)
                            {
                                iIndexOfParentRow = iIndexOfMainLoop;
                            }
                        }

                        if (dtNetworkTopology.Rows[iIndexOfMainLoop][0].Equals(nSlotNumber_Child))
                        {
                            if (iIndexOfChildRow == -1)
                            {
                                iIndexOfChildRow = iIndexOfMainLoop;
                            }
                        }

                        if (iIndexOfParentRow != -1 && iIndexOfChildRow != -1)
                        {
                            break;
                        }
                    }
                }

                // If either slot has no row, the table is left unchanged.
                if (iIndexOfParentRow != -1 && iIndexOfChildRow != -1)
                {
                    // The parent columns are tried in the order 1, 2, 3, and only the first column
                    // whose value differs from the disconnect marker is written. Both the slot
                    // number and the display serial number are copied from the parent row.
                    if (dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT1_SLOTNO] != null &&
                        dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT1_SLOTNO].ToString() !=
                        GlobalConstants.DISCONNECT_SLOTNUMBER.ToString())
                    {
                        dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT1_SLOTNO] =
                            dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.SLOT_NUMBER];
                        dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT1_SERIALNO] =
                            dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.SERIALNO_DISPLAY];
                    }
                    else if (dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT2_SLOTNO] != null &&
                             dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT2_SLOTNO].ToString() !=
                             GlobalConstants.DISCONNECT_SLOTNUMBER.ToString())
                    {
                        dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT2_SLOTNO] =
                            dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.SLOT_NUMBER];
                        dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT2_SERIALNO] =
                            dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.SERIALNO_DISPLAY];
                    }
                    else if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA &&
                             dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT3_SLOTNO] !=
                             null &&
                             dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT3_SLOTNO].ToString() !=
                             GlobalConstants.DISCONNECT_SLOTNUMBER.ToString())
                    {
                        dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT3_SLOTNO] =
                            dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.SLOT_NUMBER];
                        dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.PARENT3_SERIALNO] =
                            dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.SERIALNO_DISPLAY];
                    }


                    // For child to parsne connection
                    if (dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD1_SLOTNO] != null &&
                        dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD1_SLOTNO].ToString() !=
                        GlobalConstants.DISCONNECT_SLOTNUMBER.ToString())
                    {
                        dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD1_SLOTNO] =
                            dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.SLOT_NUMBER];
                        dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD1_SERIALNO] =
                            dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.SERIALNO_DISPLAY];
                    }
                    else if (dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD2_SLOTNO] !=
                             null &&
                             dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD2_SLOTNO].ToString() !=
                             GlobalConstants.DISCONNECT_SLOTNUMBER.ToString())
                    {
                        dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD2_SLOTNO] =
                            dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.SLOT_NUMBER];
                        dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD2_SERIALNO] =
                            dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.SERIALNO_DISPLAY];
                    }
                    else if (dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD3_SLOTNO] !=
                             null &&
                             dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD3_SLOTNO].ToString() !=
                             GlobalConstants.DISCONNECT_SLOTNUMBER.ToString())
                    {
                        dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD3_SLOTNO] =
                            dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.SLOT_NUMBER];
                        dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD3_SERIALNO] =
                            dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.SERIALNO_DISPLAY];
                    }
                    else if (dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD4_SLOTNO] !=
                             null &&
                             dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD4_SLOTNO].ToString() !=
                             GlobalConstants.DISCONNECT_SLOTNUMBER.ToString())
                    {
                        dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD4_SLOTNO] =
                            dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.SLOT_NUMBER];
                        dtNetworkTopology.Rows[iIndexOfParentRow][NetworkTopologyTableIndices.CHILD4_SERIALNO] =
                            dtNetworkTopology.Rows[iIndexOfChildRow][NetworkTopologyTableIndices.SERIALNO_DISPLAY];
                    }
                }
            }
        }

        private void AddDevice(byte[] bytearrSerialNumber, byte nSlotNumber)
        {
            string strSerialNumberDisplay = Honeywell.WirelessTool.DiagnosticView.HelperClasses.CommonMethods
                                                .ConvertBytesArrayToInt(bytearrSerialNumber).ToString();
            // The serial number is formatted before any search, so comparisons against column 1
            // use the same display form that is stored in new rows.
            strSerialNumberDisplay = FormatDisplaySerialNumber(strSerialNumberDisplay);
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null &&
                strSerialNumberDisplay != null && !strSerialNumberDisplay.Equals(string.Empty))
            {
                bool bIsSerialNumberFound = false;
                //search using serialnumber

                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    if (dtNetworkTopology.Rows[i] != null && dtNetworkTopology.Rows[i][1] != null &&
                        dtNetworkTopology.Rows[i][1].ToString().Equals(strSerialNumberDisplay))
                    {
                        bIsSerialNumberFound = true;
                        break;
                    }
                }

                bool bIsSlotNumberFound = false;
                //search using slot number
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    if (dtNetworkTopology.Rows[i] != null && dtNetworkTopology.Rows[i][0] != null &&
                        dtNetworkTopology.Rows[i][0].ToString() == nSlotNumber.ToString())
                    {
                        bIsSlotNumberFound = true;
                        break;
                    }
                }

                // if byte location present only but serial no not found of that device. Then,no need to add
                if ((bIsSerialNumberFound && !bIsSlotNumberFound) || (!bIsSerialNumberFound && bIsSlotNumberFound))
                {
                    return;
                }

                if (bIsSlotNumberFound && bIsSerialNumberFound)
                {
                    return;
                }

                // Rows.Add() with no values appends a row filled with column defaults. The last
                // row is then filled in, which relies on the new row being at the end.
                dtNetworkTopology.Rows.Add();
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1]
                                 [NetworkTopologyTableIndices.SERIALNO_DISPLAY] =
                    strSerialNumberDisplay;
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][NetworkTopologyTableIndices.SLOT_NUMBER] =
                    nSlotNumber;
                // The device type falls back to 255 when the serial bytes cannot be mapped to a
                // type.
                dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][NetworkTopologyTableIndices.DEVICE_TYPE] =
                    GetDeviceTypeFromSerialBytes(bytearrSerialNumber);
            }
        }

        public byte GetDeviceTypeFromSerialBytes(byte[] bytearr)
        {
            try
            {
                if (bytearr != null)
                {
                    Int64 llSerialNumber = CommonMethods.ConvertBytesArrayToInt(bytearr);
                    // The serial number is first mapped to a broad-range node type, which is then
                    // narrowed to a node type and stored as a byte.
                    return (byte)CommonMethods.GetNodeTypeFromBroaderRangeTypes((NodeTypeBroaderRange)
                                                                                GetDeviceTypeFromSerialNumber(
                                                                                    llSerialNumber.ToString()));
                }
            }
            catch
            {
            }

            // Null input or any conversion failure gives 255, the same unknown-type value that
            // GetDeviceTypeFromSerialNumber uses above.
            return 255;
        }

        private void RealignSlots(byte[] bytearr)
        {
            if (bytearr != null)
            {
                if (bytearr.Length > 1)
                {
                    // Expected layout: two header bytes, with byte 1 holding the slot count,
                    // followed by 5 bytes per slot. For example, a count of 3 requires a total
                    // length of 2 + 5 × 3 = 17. Any other length is ignored.
                    byte totalslotsinpacket = bytearr[1];
                    if (bytearr.Length == 2 + 5 * totalslotsinpacket)
                    {
                        for (int i = 0; i < totalslotsinpacket; i++)
                        {
                            byte[] bytearrslot = new byte[5];
                            for (int j = 2 + i * 5; j < 2 + (i + 1) * 5; j++)
                            {
                                bytearrslot[j - (2 + i * 5)] = bytearr[j];
                            }
                        }
                    }
                }
            }
        }

        private void UpdateSerialNumberForASlot(int nSlotNumber, string strSerialNumber)
        {
        }

        private void BreakConnection(int nParentSlotNumber, int nChildSlotNumber)
        {
            if (dtNetworkTopology != null &&
                dtNetworkTopology.Rows != null)
            {
                //overwriting for child connections
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    // Only the first row whose slot matches the parent slot is edited. The break
                    // stops the search there. Each cleared link sets its slot to the disconnect
                    // marker, its RSSI to 0 and its serial number to empty.
                    if (dtNetworkTopology.Rows[i][0].ToString().Equals(nParentSlotNumber.ToString()))
                    {
                        if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD1_SLOTNO]
                                              .ToString().Equals(nChildSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD1_SLOTNO] =
                                GlobalConstants.DISCONNECT_SLOTNUMBER;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD1_RSSI] = 0;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD1_SERIALNO] = string.Empty;
                        }

                        if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD2_SLOTNO]
                                              .ToString().Equals(nChildSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD2_SLOTNO] =
                                GlobalConstants.DISCONNECT_SLOTNUMBER;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD2_RSSI] = 0;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD2_SERIALNO] = string.Empty;
                        }
                        if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD3_SLOTNO]
                                              .ToString().Equals(nChildSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD3_SLOTNO] =
                                GlobalConstants.DISCONNECT_SLOTNUMBER;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD3_RSSI] = 0;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD3_SERIALNO] = string.Empty;
                        }
                        if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD4_SLOTNO]
                                              .ToString().Equals(nChildSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD4_SLOTNO] =
                                GlobalConstants.DISCONNECT_SLOTNUMBER;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD4_RSSI] = 0;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD4_SERIALNO] = string.Empty;
                        }
                        break;
                    }
                }

                //overwriting for parent connections
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    // The reverse link is cleared in the child row, again in the first matching
                    // row only.
                    if (dtNetworkTopology.Rows[i][0].ToString().Equals(nChildSlotNumber.ToString()))
                    {
                        if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT1_SLOTNO]
                                              .ToString().Equals(nParentSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT1_SLOTNO] =
                                GlobalConstants.DISCONNECT_SLOTNUMBER;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT1_RSSI] = 0;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT1_SERIALNO] = string.Empty;
                        }

                        if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT2_SLOTNO]
                                              .ToString().Equals(nParentSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT2_SLOTNO] =
                                GlobalConstants.DISCONNECT_SLOTNUMBER;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT2_RSSI] = 0;
                            dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT2_SERIALNO] = string.Empty;
                        }
                        // The third parent slot is checked only on a CLASSA mesh, matching the
                        // rule used in EstablishConnection.
                        if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                        {
                            if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT3_SLOTNO]
                                                  .ToString().Equals(nParentSlotNumber.ToString()))
                            {
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT3_SLOTNO] =
                                    GlobalConstants.DISCONNECT_SLOTNUMBER;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT3_RSSI] = 0;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT3_SERIALNO] = string.Empty;
                            }
                        }
                        break;
                    }
                }
            }
        }
#endif

        internal byte GetSlotNumberFromSerialNumber(byte[] bytearrSerialNumber)
        {
            if (dtNetworkTopology != null &&
                dtNetworkTopology.Rows != null)
            {
                // The serial bytes are compared in their raw integer string form, without
                // FormatDisplaySerialNumber. A match therefore depends on how the display column
                // was written.
                string strSerialNumberDisplay = Honeywell.WirelessTool.DiagnosticView.Common.CommonMethods
                                                    .ConvertBytesArrayToInt____MOVED(bytearrSerialNumber).ToString();
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.SERIALNO_DISPLAY] != null &&
                        dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.SERIALNO_DISPLAY].ToString().Equals(
                            strSerialNumberDisplay))
                    {
                        // byte.Parse throws when the stored slot value is not an integer from 0 to
                        // 255.
                        return
                            byte.Parse(dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.SLOT_NUMBER].ToString());
                    }
                }
            }
            else
            {
                // The disconnect marker is returned both when there is no table and when no row
                // matches, so callers cannot tell these two cases apart.
                return (byte)GlobalConstants.DISCONNECT_SLOTNUMBER;
            }

            return (byte)GlobalConstants.DISCONNECT_SLOTNUMBER;
        }

#if DIAGNOSTICVIEW_EARLIER
        private void RemoveDevice(byte nSlotNumber)
        {
            if (dtNetworkTopology != null &&
                dtNetworkTopology.Rows != null)
            {
                // Only one row is removed per pass, because RemoveAt shifts the indices under the
                // for loop. Passes repeat until no row has the slot, so duplicate rows are all
                // removed.
                while (true)
                {
                    bool bFound = false;

                    for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                    {
                        if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.SLOT_NUMBER].ToString() ==
                            nSlotNumber.ToString())
                        {
                            dtNetworkTopology.Rows.RemoveAt(i);
                            bFound = true;
                            break;
                        }
                    }

                    // Once no row is left for the slot, every reference to it in the parent and
                    // child columns of the remaining rows is reset. The break then ends the outer
                    // loop.
                    if (!bFound)
                    {
                        for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                        {
                            if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT1_SLOTNO].ToString() ==
                                nSlotNumber.ToString())
                            {
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT1_SLOTNO] =
                                    GlobalConstants.DISCONNECT_SLOTNUMBER;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT1_SERIALNO] =
                                    string.Empty;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT1_RSSI] = 0;
                            }

                            if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT2_SLOTNO].ToString() ==
                                nSlotNumber.ToString())
                            {
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT2_SLOTNO] =
                                    GlobalConstants.DISCONNECT_SLOTNUMBER;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT2_SERIALNO] =
                                    string.Empty;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT2_RSSI] = 0;
                            }
                            if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA)
                            {
                                if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT3_SLOTNO].ToString() ==
                                    nSlotNumber.ToString())
                                {
                                    dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT3_SLOTNO] =
                                        GlobalConstants.DISCONNECT_SLOTNUMBER;
                                    dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT3_SERIALNO] =
                                        string.Empty;
                                    dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.PARENT3_RSSI] = 0;
                                }
                            }
                            if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD1_SLOTNO].ToString() ==
                                nSlotNumber.ToString())
                            {
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD1_SLOTNO] =
                                    GlobalConstants.DISCONNECT_SLOTNUMBER;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD1_SERIALNO] =
                                    string.Empty;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD1_RSSI] = 0;
                            }

                            if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD2_SLOTNO].ToString() ==
                                nSlotNumber.ToString())
                            {
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD2_SLOTNO] =
                                    GlobalConstants.DISCONNECT_SLOTNUMBER;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD2_SERIALNO] =
                                    string.Empty;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD2_RSSI] = 0;
                            }

                            if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD3_SLOTNO].ToString() ==
                                nSlotNumber.ToString())
                            {
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD3_SLOTNO] =
                                    GlobalConstants.DISCONNECT_SLOTNUMBER;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD3_SERIALNO] =
                                    string.Empty;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD3_RSSI] = 0;
                            }

                            if (dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD4_SLOTNO].ToString() ==
                                nSlotNumber.ToString())
                            {
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD4_SLOTNO] =
                                    GlobalConstants.DISCONNECT_SLOTNUMBER;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD4_SERIALNO] =
                                    string.Empty;
                                dtNetworkTopology.Rows[i][NetworkTopologyTableIndices.CHILD4_RSSI] = 0;
                            }
                        }

                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A saved event spans consecutive "DiagEvent" entries. A description ending in "&lt;" or
        /// "&lt;&gt;" starts an event. Each description containing ":" adds a field. A description
        /// ending in "&gt;" ends the event and adds it to the list, so "&lt;&gt;" both opens and
        /// closes a one-entry event.
        /// </summary>
        private List<EventEntities> GetSavedGatewayEvents()
        {
            List<EventEntities> lstevents = new List<EventEntities>();
            Entity objProject = m_objIProjectMgr.GetActiveProject();
            Entity objEvents = objProject.EntityCollection.GetEntity(DiagnosticsGlobal.DIAG_TOOL_ENTITY_NAME)//"DiagnosticView"
                .EntityCollection.GetEntity("GatewayEvents");

            m_objIProjectMgr.LoadEntity(ref objEvents);

            EventEntities objEventEntities = null;
            foreach (Entity item in objEvents.EntityCollection)
            {
                if (item.Name == DiagnosticsGlobal.EVENT_ENTITYNAME)//"DiagEvent"
                {

                    // A new start discards any event that was not yet closed. An event left open
                    // at the end of the collection is not returned.
                    if (item.GetPropertyValue(DiagnosticsGlobal.EVENT_PROPERTYNAME_FOR_LAUNCH_MESSAGE)//"Description"
                            .EndsWith("<>") ||
                        item.GetPropertyValue(DiagnosticsGlobal.EVENT_PROPERTYNAME_FOR_LAUNCH_MESSAGE)
                            .EndsWith("<"))
                    {
                        objEventEntities = new EventEntities();
                        objEventEntities.EventName = item.GetPropertyValue(DiagnosticsGlobal.EVENTCODE_PROPERTYNAME);//"Event Code"
                        objEventEntities.EventId = item.GetPropertyValue(DiagnosticsGlobal.EVENTNUMBER_PROPERTYNAME); //"EventNumber"
                        // Convert.ToDateTime throws when the stored text is not a valid date,
                        // which stops the whole load.
                        objEventEntities.TimeStamp =
                            Convert.ToDateTime(item.GetPropertyValue(DiagnosticsGlobal.DATETIME_PROPERTYNAME));//"DateTime"
                    }

                    // Description lines that come before any start line are ignored, because no
                    // event object exists yet.
                    if (objEventEntities != null)
                    {
                        if (
                            item.GetPropertyValue(
                                    DiagnosticsGlobal
                                        .EVENT_PROPERTYNAME_FOR_LAUNCH_MESSAGE)//"Description"
                                .Contains(":"))
                        {
                            string strDisplay =
                                item.GetPropertyValue(DiagnosticsGlobal
                                                          .EVENT_PROPERTYNAME_FOR_LAUNCH_MESSAGE);//"Description"
                            // Only the text before the first colon and the text between the first
                            // and second colons are used. Trailing "<" and ">" are trimmed from
                            // the value, so a start line such as "Key:Value<" yields "Value".
                            string[] strTempSplit =
                                strDisplay.Split(':');
                            objEventEntities.AddField(strTempSplit[0],
                                                      strTempSplit[1].TrimEnd('<', '>'));
                        }
                    }

                    if (
                        objEventEntities != null &&
                        item.GetPropertyValue(
                            DiagnosticsGlobal
                                .EVENT_PROPERTYNAME_FOR_LAUNCH_MESSAGE)//"Description"
                            .EndsWith(">"))
                    {
                        lstevents.Add(objEventEntities);
                        objEventEntities = null;
                    }
                }
            }

            return lstevents;
        }

        /// <summary>
        /// Each "NetworkStatistics" child of the diagnostic entity becomes one stats object. The
        /// four counters and the serial number are kept as the stored property strings.
        /// </summary>
        private List<NetworkStatsManager> GetSavedGatewayStats()
        {
            List<NetworkStatsManager> objlstNetworkStatsManager =
                new List<NetworkStatsManager>();

            Entity objDiagTool = m_objIProjectMgr.GetActiveProject();
            Entity objDiagToolEntity = m_objRootEntity.EntityCollection.GetEntity(DiagnosticsGlobal.DIAG_TOOL_ENTITY_NAME);//"DiagnosticView"
            m_objIProjectMgr.LoadEntityUptoLeaf(ref objDiagToolEntity);
            NetworkStatsManager objTempNetworkStatsManager = null;

            List<Entity> lstEntitiesWithNetworkStats = new List<Entity>();
            foreach (Entity itemDtv in objDiagToolEntity.EntityCollection)
            {
                if (itemDtv.Name != "NetworkStatistics")
                {
                    continue;
                }

                lstEntitiesWithNetworkStats.Add(itemDtv);
            }


            m_objIProjectMgr.LoadEntityUptoLeaf(ref objDiagToolEntity);

            foreach (Entity objDevice in lstEntitiesWithNetworkStats)
            {
                objTempNetworkStatsManager = new NetworkStatsManager();
                objTempNetworkStatsManager.deviceRetransmissionCount =
                    objDevice.GetPropertyValue("RetransmissionCount");
                objTempNetworkStatsManager.deviceDeviceRe_JoinEvents =
                    objDevice.GetPropertyValue("DeviceReJoinEvents");
                objTempNetworkStatsManager.deviceLinkFailureEvents =
                    objDevice.GetPropertyValue("LinkFailureEvents");
                objTempNetworkStatsManager.deviceMessageFailureRate =
                    objDevice.GetPropertyValue("MessageFailureRate");
                objTempNetworkStatsManager.DeviceSerialNumber = objDevice.GetPropertyValue("DeviceSerialNumber");

                // Each sub-entity adds one RSSI value. DeviceRSSI stays null when a device has no
                // sub-entities, and Convert.ToInt32 throws on a non-numeric value.
                foreach (Entity objRSSIEntity in objDevice.EntityCollection)
                {
                    if (objTempNetworkStatsManager.DeviceRSSI == null)
                        objTempNetworkStatsManager.DeviceRSSI = new List<int>();

                    objTempNetworkStatsManager.DeviceRSSI.Add(
                        Convert.ToInt32(objRSSIEntity.GetPropertyValue("DeviceRSSI")));
                }

                if (objlstNetworkStatsManager == null)
                    objlstNetworkStatsManager = new List<NetworkStatsManager>();

                objlstNetworkStatsManager.Add(objTempNetworkStatsManager);
            }
            return objlstNetworkStatsManager;
        }

        /// <summary>
        /// The request asks the host to leave the Diagnostics view for the Connectivity view.
        /// </summary>
        private bool SwitchToPrecommView()
        {
            try
            {
                ViewRequestEventArgs args = new ViewRequestEventArgs(ViewType.Diagnostics,
                                                                     ViewRequestType.Lost);
                args.Parameter = ViewType.Connectivity;
                if (br != null)
                {
                    // Result is preset to Failed, so only a handler that explicitly sets Success
                    // makes this return true.
                    args.Result = EResult.Failed;
                    br(this, args);
                    if (args.Result == EResult.Success)
                    {
                        return true;
                    }
                    else
                    {
                        DisplayMessageToUser(PopupMessages.UNABLE_TO_SWITCH_TO_DIFF_VIEW,
                                             DiagnosticPlugin.DisplayMessageType.ERROR);
                    }
                }
            }
            catch { }
            return false;
        }

        public void Invoke_ViewRequest(ViewRequestEventArgs args)
        {
            // ThreadComplete is called only after br has returned, so the form sees the result set
            // by the handler.
            br(this, args);
            Invoke_ThreadComplete(args);
        }

        /// <summary>
        /// Notifies the ConnectNodeForm about the completion of the thead created during scanning and retreiving network topology.
        /// </summary>
        /// <param name="args"></param>
        private void Invoke_ThreadComplete(ViewRequestEventArgs args)
        {
            // The call is marshalled onto the thread that owns connectNodeform before the form is
            // touched.
            if (this.connectNodeform.InvokeRequired)
            {
                NotificationThreadComplete d = new NotificationThreadComplete(Invoke_ThreadComplete);
                this.connectNodeform.Invoke(d, new object[] { args });
            }
            else
            {
                this.connectNodeform.ThreadComplete(args);
            }
        }

        private void StartScanningAndGetNetworkTopology()
        {
            ViewRequestEventArgs args = null;
            WirelessNode nodeSelected = this.ScanNetworkAndGetSelectedNode(out args);
            // Topology is retrieved only when a scan produced args and the result is not Failed.
            if (args != null && args.Result != EResult.Failed)
            {
                this.RetrieveTopology(nodeSelected, false);
            }
        }

        private void RetrieveTopology(WirelessNode nodeSelected, bool bRetrieveNetworkStats)
        {
            if (nodeSelected == null)
            {
                return;
            }

            bool bRetrieved = false;

            // Nothing is done once the pre-commissioning view has been entered or the connect form
            // has been closed.
            if (!this.bEnteredPrecommView)
            {
                if (!this.bConnectFormClosed)
                {
                    if (!this.bEnteredPrecommView)
                    {
                        // Unknown nodes and nodes that are down are skipped without any message.
                        if (nodeSelected.Type == NodeType.UNKNOWN || nodeSelected.State == NodeState.DOWN)
                        {
                            return;
                        }
                    }

                    // Pre-allocated gateway branch: retrieve the topology, then run commissioning,
                    // and start live events only if the dialog returns OK without an end request.
                    // bIsModeChangedFormed is reset first, which the end-of-commissioning handler
                    // checks.
                    if (bIsPreAllocatedGatewaySelected)
                    {
                        EnableDisableButtons();

                        bIsModeChangedFormed = false;

                        bool bRetVal = RetrieveNetworkTopology(nodeSelected);

                        if (bRetVal == false) return;

                        RefreshScreen();

                        RemovePropertyWindowContentForm();

                        //for commissioning
                       Start_Commissioning objCommDiag =
                            new Start_Commissioning(m_objCommMgr,
                                                                        nodeSelected);

                        ShowWaitCursor(true);

                        // when commissioning is forced, this flag need to be set to false in order not to go to
                        // communication mode
                        objCommDiag.bEndCommRequest = false;

                        if (objCommDiag.ShowDialog() == DialogResult.OK)
                        {
                            // When the dialog has already initiated the end of commissioning, live
                            // events are not started here.
                            if (objCommDiag.bIsEndInitiated == true)
                            {
                                if (!objCommDiag.IsDisposed)
                                    objCommDiag.Close();
                            }
                            else
                            {
                                objCommDiag.Close();
                                RefreshScreen();
                                bIsCommGatewaySelected = true;
                                EnableDisableButtons();

                                // The commissioning gateway flag is set before StartLiveEvents, so
                                // the buttons reflect the new mode.
                                StartLiveEvents();
                                this.bLiveEventsStarted = true;
                                this.m_CurrentFormState = CurrentState.NETWORK_TOPOLOGY;
                            }
                        }
                        
                    }
                    else if (bIsCommGatewaySelected)
                    {
                        bRetrieved = RetrieveNetworkTopology(nodeSelected);
                        if (bRetrieved)
                        {
                            if (bRetrieveNetworkStats)
                            {
                                RemovePropertyWindowContentForm();
                                RefreshScreen();

                                RetrieveNetworkStats();

                                RefreshScreen();
                            }

                            StartLiveEvents();
                            this.m_CurrentFormState = CurrentState.NETWORK_TOPOLOGY;
                            this.bLiveEventsStarted = true;
                            bIsCommGatewaySelected = true;
                            bIsPreAllocatedGatewaySelected = false;
                            bIsNormalModeGateway = false;
                        }
                    }
                    else
                    {
                        // Normal mode covers gateways only. Any other node type is routed to
                        // device diagnostics instead.
                        if (nodeSelected.Type == NodeType.GATEWAY)
                        {
                            bRetrieved = RetrieveNetworkTopology(nodeSelected);
                            if (bRetrieved)
                            {
                                if (bRetrieveNetworkStats)
                                {
                                    RemovePropertyWindowContentForm();
                                    RefreshScreen();

                                    RetrieveNetworkStats();
                                    RefreshScreen();
                                }

                                StartLiveEvents();
                                this.m_CurrentFormState = CurrentState.NETWORK_TOPOLOGY;
                                this.bLiveEventsStarted = true;
                                bIsNormalModeGateway = true;
                            }
                        }
                        else
                        {
                            DeviceDiagnostics(nodeSelected);
                        }
                    }
                }
            }
        }
#endif

        #endregion

        #region Events

#if DIAGNOSTICVIEW_EARLIER
        private void m_objLiveEventsManager_LiveEventsEndCommissioning(object sender, LiveEventsEndCommissioningEventArgs e)
        {
            try
            {
                // propForm is created lazily so that it can serve as the marshalling target. If it
                // is created here, it belongs to the calling thread.
                if (propForm == null) propForm = new PropertiesForm();

                // The handler re-invokes itself on the UI thread when it is raised from another
                // thread.
                if (propForm.InvokeRequired)
                {
                    LiveEventsForEndCommissioning objLiveEventsForEndCommissioning =
                        new LiveEventsForEndCommissioning(
                            this.m_objLiveEventsManager_LiveEventsEndCommissioning);
                    propForm.Invoke(objLiveEventsForEndCommissioning, new object[] { sender, e });
                }
                else
                {
                    // Retrieval is scheduled only for a pre-allocated gateway after the mode
                    // change, and only if the user does not cancel the stop prompt.
                    if (
                        bIsPreAllocatedGatewaySelected &&
                        bIsModeChangedFormed)
                    {
                        ClearNetworkStatusMessage();

                        enumCurrentFeature = CurrentFeature.NETWORK_TOPOLOGY;
                        bIsEventFromMenu = true;
                        if (ShowLiveEventsStopMessage() == DialogResult.Cancel)
                        {
                            return;
                        }

                        // Only one pending timer is allowed, so repeated events during the wait do
                        // not queue extra retrievals. The topology is read once, 10000 ms (10 s)
                        // later.
                        if (startRetrieveNetworkTopology == null)
                        {
                            startRetrieveNetworkTopology = new System.Timers.Timer(10000);
                            startRetrieveNetworkTopology.Elapsed += new ElapsedEventHandler(startRetrieveNetworkTopology_Elapsed);
                            startRetrieveNetworkTopology.Start();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void startRetrieveNetworkTopology_Elapsed(object sender, ElapsedEventArgs e)
        {
            // System.Timers.Timer raises Elapsed on a thread-pool thread. The timer is stopped,
            // disposed and set to null before retrieval, so a later end-of-commissioning event can
            // arm a new one.
            startRetrieveNetworkTopology.Stop();
            startRetrieveNetworkTopology.Enabled = false;
            startRetrieveNetworkTopology.Dispose();
            startRetrieveNetworkTopology = null;

            RetrieveNetworkTopology(nodeGlobal);
        }
#endif
        #endregion
    }
}
