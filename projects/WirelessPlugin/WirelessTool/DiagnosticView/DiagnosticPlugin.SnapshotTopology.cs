/*
 * Keeps a per-device topology table in step with gateway data and turns it into planning editor
 * entities. Each row of dtNetworkTopology holds one device in the column layout that
 * DefineTopologyTable builds: slot, serial, type, up to three parent links and four child links,
 * each link being a slot, a serial and an RSSI cell. Packets are cut into device records and
 * handed to AddNetworkTopologyResult. Links are then set, broken or dropped by slot number, and
 * the drawing method reads the finished table to place, image and save one entity per row.
 * Network-wide values pass through objCommonProperties into display values, and scan results go to
 * the separate dtScan table.
 */
namespace Honeywell.WirelessTool.DiagnosticView
{
    using System;
    using System.Collections.Generic;
    using System.IO.Ports;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows;
    using System.Windows.Interop;
    using System.Windows.Controls;
    using System.Data;
    using Honeywell.WirelessTool.WirelessInterfaces;

    using ToolFramework;
    //using ToolFramework.TCAException;
    //using ToolFramework.Util;
    //using ToolFramework.LogManager;
    using DiagnosticView.Presentation;
    //using DiagnosticView.ReportGenerator;
    //using DiagnosticView.Presentation.FilterProjects;
    //using DiagnosticView.Presentation.NetworkTopology.ReportView;
    //using DiagnosticView.View.ConfigurationAlarmSummary;
    //using DiagnosticView.View.OptimizationView;
    //using DiagnosticView.View;
    //using DiagnosticView.View.CommonServices;
    //using DiagnosticView.View.Configuration;
    //using DiagnosticView.Presentation.ChartManagerView.ChartOptions;
    //using DiagnosticView.Presentation.ChartManagerView;
    using System.Windows.Threading;

    //using Honeywell.WirelessTool.Retriever;
    //using Honeywell.Ozone.Common;
    using Honeywell.WirelessTool.WirelessPlugin;
    using Honeywell.WirelessTool.DiagnosticView.Common;
    //using Honeywell.WirelessTool.DiagnosticView.Presentation.AlarmManagerView;
    using System.Runtime.CompilerServices;

    using System.Windows.Markup;
    using System.Diagnostics.Contracts;
    //using TI.Math.Simulators.TwoBody;
    //using TI.Math;

    using System.Diagnostics.Eventing;
    using System.Diagnostics.Eventing.Reader;
    using System.Reflection.Emit;
    using System.Security.Cryptography;

    //using ToolFramework.Project;
    //using Honeywell.Planning.Lib.BusinessObjects;
    //using InterfaceWithPEProvider;
    //using Honeywell.WirelessTool.DiagnosticView.Common.CommandService;

    using Microsoft.Win32;
    //using Honeywell.Planning.Lib.BusinessObjects.Editor;
    //using Honeywell.Planning.Forms;


    /// <summary>
    /// Class that implements the diagnostics view plugin for the wireless tool
    /// </summary>
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region SPECIAL COMMAND

        /// <summary>
        /// Rebuilds the editor contents from dtNetworkTopology: one entity per row, placed on a
        /// grid, given an image by its precommissioning state, then saved and linked. The editor
        /// stays disabled for the whole run and is re-enabled in the finally block, even when an
        /// exception is swallowed.
        /// </summary>
        public void DrawEntitiesForNetworkTopologyCommand_SnapshotsSingleThreaded()
        {
            try
            {
                EnableDisablePlanningEditor(EnableOrDisablePlanningEditor.DISABLE);

                if (enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY && bAddPropertiesForm == true)
                {
                    AddPropertiesForm();
                }

                // Both lists are replaced, so nothing from an earlier draw survives, and both
                // receive the same entity objects in the loop below.
                lstBRISARIAEntities = new List<Entity>();

                lstNetworkTopologyEntities = new List<Entity>();

                ClearAllEntitiesOnPlanningEditor(false, true);

                // Every entity created in the loop is made under this project and parent, taken
                // from the current topology entity.
                prjID = entCurrentNetworkTopology.GetPropertyValue("ProjectId");
                parentID = entCurrentNetworkTopology.GetPropertyValue("Id");

                Entity entNetworkTopology = null;
                bool bFirstEntityEncontered = false;

                int nVerticalSpacing;
                int nHorizontalSpacing;

                // The network topology feature uses a 100-unit grid. Any other feature uses 200,
                // which gives fewer devices per line.
                if (enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY)
                {
                    nVerticalSpacing = 100;
                    nHorizontalSpacing = 100;
                }
                else
                {
                    nVerticalSpacing =200;
                    nHorizontalSpacing = 200;
                }

                int nXCoordinate;

                if (enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY)
                {
                    nXCoordinate = 100;
                }
                else
                {
                    nXCoordinate = 250;
                }

                int nYCoordinate = 0;

                int nXCord_gw = 0;

                int nYCoordinate_init = 0;
                // The first grid line starts at Y 200 (twice the X value of 100) for network
                // topology, and at Y 250 otherwise.
                if (enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY)
                {
                    nYCoordinate_init = (2 * nXCoordinate);
                }
                else
                {
                    nYCoordinate_init = nXCoordinate;
                }

                nYCoordinate = nYCoordinate_init;

                // Layout trace for network topology with spacing 100: grid rows get X 100, 200, up
                // to 600 at Y 200. The seventh grid row would reach 700, which is over 600, so it
                // wraps to X 100, Y 300. With spacing 200 the X values are 200, 400 and 600, and
                // the wrap moves Y from 250 to 450. The pinned first device does not advance the
                // grid.
                for (int k = 0; k < dtNetworkTopology.Rows.Count; k++)
                {
                    entNetworkTopology = m_objIProjectMgr.CreateEntity(prjID, parentID, 10, true);

                    if (dtNetworkTopology.Rows[k][0] != null && !dtNetworkTopology.Rows[k][0].ToString().Equals(string.Empty))
                    {
                        entNetworkTopology.SetPropertyValue("UniqueID", dtNetworkTopology.Rows[k][0].ToString());
                        entNetworkTopology.SetPropertyValue("ToolTip", dtNetworkTopology.Rows[k][0].ToString());
                    }

                    // The ToString of a DBNull cell is empty, so the empty check is what keeps the
                    // byte cast from running on a missing type. Only the first type-1 row is
                    // pinned to the fixed top position; any later type-1 row goes onto the grid.
                    if (dtNetworkTopology.Rows[k][3] != null && !dtNetworkTopology.Rows[k][3].ToString().Equals(string.Empty)
                        && (byte)dtNetworkTopology.Rows[k][3] == 1 && !bFirstEntityEncontered)
                    {
                        if (enumCurrentFeature == CurrentFeature.NETWORK_TOPOLOGY)
                        {
                            entNetworkTopology.SetPropertyValue("Coordinates", "300,50");
                        }
                        else
                        {
                            entNetworkTopology.SetPropertyValue("Coordinates", "250,50");
                        }

                        bFirstEntityEncontered = true;
                    }
                    else
                    {
                        nXCord_gw = nXCord_gw + nHorizontalSpacing;

                        if (nXCord_gw > 600)
                        {
                            nXCord_gw = nHorizontalSpacing;
                            nYCoordinate = nYCoordinate + nVerticalSpacing;
                        }

                        entNetworkTopology.SetPropertyValue("Coordinates", nXCord_gw.ToString() + "," + nYCoordinate.ToString());
                    }

                    // Rows whose type is 255 pass through the DataTable overload of
                    // GetDeviceTypeFromSerialNumber before their image is chosen.
                    if (dtNetworkTopology.Rows[k][3] != null && !dtNetworkTopology.Rows[k][3].ToString().Equals(string.Empty) && (byte)dtNetworkTopology.Rows[k][3] == 255)
                    {
                        GetDeviceTypeFromSerialNumber(ref dtNetworkTopology, k);
                    }

                    // The existence state picks the image getter. A state other than the three
                    // handled below leaves EntityImage unset.
                    DiagnosticPlugin.DeviceExistence enumDeviceExistence = GetDeviceExistence(k);

                    if (enumDeviceExistence == DiagnosticPlugin.DeviceExistence.PRECOMMISSIONED)
                    {
                        if (dtNetworkTopology.Rows[k][3] != null && !dtNetworkTopology.Rows[k][3].ToString().Equals(string.Empty) && (byte)dtNetworkTopology.Rows[k][3] == 255)
                        {
                            entNetworkTopology.SetPropertyValue("EntityImage", GetImagePath((byte)255));
                        }
                        else
                        {
                            // This cast reads the type cell directly. If the cell is empty it
                            // throws, and the catch ends the whole draw before SaveEntities runs.
                            entNetworkTopology.SetPropertyValue("EntityImage", GetImagePath((byte)dtNetworkTopology.Rows[k][3]));
                        }
                    }
                    else if (enumDeviceExistence == DiagnosticPlugin.DeviceExistence.PRECOMMISSIONED_BUT_NOT_RETRIEVED)
                    {
                        entNetworkTopology.SetPropertyValue("EntityImage", GetImagePathForNotPrecommissionedButRetrievedDevices((byte)dtNetworkTopology.Rows[k][3]));
                    }
                    else if (enumDeviceExistence == DiagnosticPlugin.DeviceExistence.NOT_PRECOMMISSIONED_BUT_RETRIEVED)
                    {
                        entNetworkTopology.SetPropertyValue("EntityImage", GetImagePathForNotPrecommissionedButRetrievedDevices((byte)dtNetworkTopology.Rows[k][3]));

                        // The mesh key joins serial and type with a colon, so a row whose type
                        // cell is 4 gives a key ending in ":4".
                        AddNewDeviceToMeshFormation(objCommonProperties.strNetworkID, dtNetworkTopology.Rows[k][1].ToString() + ":" + dtNetworkTopology.Rows[k][3].ToString());
                    }

                    lstNetworkTopologyEntities.Add(entNetworkTopology);
                    entNetworkTopology.SetPropertyValue("IsOnVisibleRegion", "true");

                    entNetworkTopology.SetPropertyValue("BodyTextColor", "Blue");
                    lstBRISARIAEntities.Add(entNetworkTopology);
                }
                
                // Entities are saved only after every row is built. Connection lines are drawn
                // after the save, and the topology entity is then reloaded by ref, which may
                // replace the object the field refers to.
                SaveEntities();

                DisplayNetworkStatusMessage();

                DrawConnectionLinesForAllEntities();

                m_objIProjectMgr.LoadEntityUptoLeaf(ref entCurrentNetworkTopology);
                return;
            }

            catch
            {
                // Any exception in the build ends the draw quietly with no further steps. The
                // finally block still re-enables the editor.
                return;
            }
            finally
            {
                EnableDisablePlanningEditor(EnableOrDisablePlanningEditor.ENABLE);
            }
        }

        #endregion

        #region ConfigureGatewayDevice


        /// <summary>
        /// Copies the shared network values into the display values. It also rewrites
        /// objCommonProperties.strNetworkState on the way, so the shared object changes too, not
        /// only the copy.
        /// </summary>
        private void CopyCommonProperties(ref DisplayPropertiesValues dsplyPropertiesValues)
        {
            dsplyPropertiesValues.strEndToEndLatency = objCommonProperties.strEndToEndLatency;
            dsplyPropertiesValues.strFrequencyChannels = objCommonProperties.strFrequencyChannels;
            dsplyPropertiesValues.strNetworkCapacity = objCommonProperties.strNetworkCapacity;
            dsplyPropertiesValues.strNetworkID = objCommonProperties.strNetworkID;

            if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed != null)
            {
                // The state comes from the retrieved topology when one exists. A state not listed
                // keeps whatever strNetworkState already held.
                switch (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.enumNetworkStateOfRetrievedTopology)
                {
                    case NodeState.COMMISSIONING_MODE: objCommonProperties.strNetworkState = ControlStrings.COMMISSIONING_MODE; break;
                    case NodeState.FACTORY_FRESH: objCommonProperties.strNetworkState = "Factory Fresh"; break;
                    case NodeState.MESH_RESTRUCTURING: objCommonProperties.strNetworkState = "Mesh Restructuring"; break;
                    case NodeState.NORMAL_MODE: objCommonProperties.strNetworkState = ControlStrings.NORMAL_MODE; break;
                    case NodeState.PROFILE_ASSIGNED: objCommonProperties.strNetworkState = "Profile Assigned"; break;
                    case NodeState.RESCUE: objCommonProperties.strNetworkState = "Rescue"; break;
                    default: break;
                }
            }

            if (boolDNPHardcoded == true)
            {
                objCommonProperties.strNetworkState = "Will come fine with real data";
            }
            // The state is read back only after the switch, so the display gets the value the
            // switch may just have written.
            dsplyPropertiesValues.strNetworkState = objCommonProperties.strNetworkState;

            dsplyPropertiesValues.strSuperFrameDuration = objCommonProperties.strSuperFrameDuration;
            dsplyPropertiesValues.strMeshNetworkType = objCommonProperties.strMeshNetworkType;
            dsplyPropertiesValues.strDeviceCount = objCommonProperties.strDeviceCount;

        }

        /// <summary>
        /// Starts from a fresh CommonProperties each call, so values set by earlier calls are gone.
        /// Only a one-byte payload is read: payload {12} sets the device count to "12", capacity to
        /// 50 and the mesh type to Class B. A null payload or any other length leaves the new
        /// object at its defaults and the globals unchanged.
        /// </summary>
        public void ExtractNetworkProperties(byte[] bytearrStatusPacketPayload)
        {

            objCommonProperties = new CommonProperties();

            if (bytearrStatusPacketPayload != null && bytearrStatusPacketPayload.Length == 1)
            {
                DiagnosticsGlobal.NETWORK_CAPACITY = 50;

                DiagnosticsGlobal.enumMeshNetworkType = MeshNetworkType.CLASSB;

                objCommonProperties.strDeviceCount = bytearrStatusPacketPayload[0].ToString();
            }
        }

        public static string GetEndToEndLatency(byte[] bytearrStatusPacketPayload)
        {
            return string.Empty;
        }

        private MeshNetworkType GetMeshNetworkTypeFromNetworkTopologyStatusByteArray(byte[] bytearr)
        {
            return MeshNetworkType.NONE;
        }

        /// <summary>
        /// Class A and Class B get their own strings. NONE and any other value fall through to
        /// ControlStrings.NONE.
        /// </summary>
        public string GetMeshNetworkTypeDisplayString(MeshNetworkType enumMeshNetworkType)
        {
            if (enumMeshNetworkType == MeshNetworkType.CLASSA)
            {
                return ControlStrings.CLASS_A;
            }
            else if (enumMeshNetworkType == MeshNetworkType.CLASSB)
            {
                return ControlStrings.CLASS_B;
            }
            else
            {
                return ControlStrings.NONE;
            }
        }

        private string GetSuperframeDurationString(float nValue)
        {
            return "3.4 Seconds";
        }

        private string GetFrequencyChannelsDisplayString(byte[] bytearrStatusPacketPayload)
        {
            return string.Empty;
        }

        /// <summary>
        /// Fills dctFrequencyMapping once, on first use, from the configured DefaultFrequencies
        /// text. The text is split on '|' into entries and each entry on ';'. An entry "7;2440;z"
        /// maps key 7 to "2440 MHz", and its third part is not used. Entries without exactly three
        /// parts are skipped.
        /// </summary>
        private string GetFrequencyStringAsPerConfigXMLMap(byte nFrequencySerialNumber)
        {
            try
            {
                // If parsing throws partway, for example on a non-byte key or a duplicate key, the
                // entries added so far stay. A non-empty dictionary is never refilled.
                if (dctFrequencyMapping.Count == 0)
                {
                    string[] astrPairs = m_objConfigMgr.ConfigurationDetails.DefaultFrequencies.Split('|');
                    foreach (string strPair in astrPairs)
                    {
                        if (strPair != null)
                        {
                            string[] astrTriplet = strPair.Split(';');

                            if (astrTriplet.Length == 3)
                            {
                                dctFrequencyMapping.Add(byte.Parse(astrTriplet[0]), astrTriplet[1] + " MHz");
                            }
                        }
                    }
                }

                // An unknown key, like any exception, ends in the empty string below.
                if (dctFrequencyMapping.ContainsKey(nFrequencySerialNumber))
                {
                    return dctFrequencyMapping[nFrequencySerialNumber];
                }
            }
            catch
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Fills the type cell (column 3) from the serial in column 1, but only when that cell is
        /// empty. A lookup that throws writes 255 instead. A null table or an index past the last
        /// row does nothing.
        /// </summary>
        public void GetDeviceTypeFromSerialNumber(ref System.Data.DataTable dt, int nRowIndex)
        {
            if (dt != null && dt.Rows != null && dt.Rows.Count > nRowIndex)
            {
                if (dt.Rows[nRowIndex][3] == null || dt.Rows[nRowIndex][3].ToString().Equals(string.Empty))
                {
                    if (dt.Rows[nRowIndex][1] != null)
                    {
                        try
                        {
                            dt.Rows[nRowIndex][3] = GetDeviceTypeFromSerialNumber(dt.Rows[nRowIndex][1].ToString());
                        }
                        catch
                        {
                            dt.Rows[nRowIndex][3] = (byte)255;
                        }
                    }
                }
            }
        }

        private void BackupCurrentNetworkTopology()
        {
            // DataTable.Copy duplicates both schema and rows. Later edits to dtNetworkTopology
            // therefore do not reach the backup.
            dtCurrentNetworkTopologyBackup = dtNetworkTopology.Copy();
        }


        private void RestoreCurrentNetworkTopology()
        {
            // Restoring copies again rather than sharing the backup, so the same backup can be
            // restored more than once.
            dtNetworkTopology = dtCurrentNetworkTopologyBackup.Copy();
        }

        /// <summary>
        /// Rebuilds the topology from a list of packets. Rows and pending relations are cleared,
        /// but the schema is kept. Null packets are skipped. The returned table is the
        /// dtNetworkTopology field itself, not a copy.
        /// </summary>
        System.Data.DataTable GetDatatableForTopologyPackets(List<byte[]> lstbytearrTopology)
        {
            dtNetworkTopology.Clear();
            lstRelationsPool.Clear();

            for (int k = 0; k < lstbytearrTopology.Count; k++)
            {
                if (lstbytearrTopology[k] != null)
                {
                    // The record size is MUCurrSLCVersion + 1 bytes, so the record covers payload
                    // indices 0 through MUCurrSLCVersion.
                    byte[] bytearrCommissionedDevice = new byte[NetworkTopologyResponsePayloadIndices.MUCurrSLCVersion + 1];

                    for (int k1 = 0; k1 < bytearrCommissionedDevice.Length; k1++)
                    {
                        // Copies the last MUCurrSLCVersion + 1 bytes (a device record) before the final byte of each
                        // packet, so the final byte is never used. Example: with a 20-byte window
                        // and a 30-byte packet, source indices run 9 to 28. A packet shorter than
                        // the window plus one throws IndexOutOfRangeException.
                        bytearrCommissionedDevice[k1] = lstbytearrTopology[k][k1 + (lstbytearrTopology[k].Length - bytearrCommissionedDevice.Length - 1)];
                    }


                    // Each record goes to AddNetworkTopologyResult with three empty strings.
                    // Serial numbers are updated once, after all packets have been added.
                    AddNetworkTopologyResult(bytearrCommissionedDevice, "", "", "");

                }
            }

            UpdateSerialNumbers();
            return dtNetworkTopology;
        }

        /// <summary>
        /// Links two devices by slot number and needs at least two rows. Only the first row for
        /// each slot is used. The cells are compared with Equals against a byte, which matches
        /// because column 0 holds bytes.
        /// </summary>
        private void EstablishConnection(byte nSlotNumber_Parent, byte nSlotNumber_Child)
        {
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count >= 2)
            {

                int nParentRowIndex = -1, nChildRowIndex = -1;

                for (int k = 0; k < dtNetworkTopology.Rows.Count; k++)
                {
                    if (dtNetworkTopology.Rows[k][0] != null)
                    {
                        if (dtNetworkTopology.Rows[k][0].Equals(nSlotNumber_Parent) && nParentRowIndex == -1)
                        {
                            nParentRowIndex = k;
                        }

                        if (dtNetworkTopology.Rows[k][0].Equals(nSlotNumber_Child) && nChildRowIndex == -1)
                        {
                            nChildRowIndex = k;
                        }

                        if (nParentRowIndex != -1 && nChildRowIndex != -1)
                        {
                            break;
                        }
                    }
                }

                if (nParentRowIndex != -1 && nChildRowIndex != -1)
                {
                    // The child takes the parent's slot and serial in the first parent pair whose
                    // slot text is not "127". An empty DBNull cell reads as "", so a new row fills
                    // Parent1 (columns 5 and 4) first. Parent3 (columns 13 and 12) is tried only
                    // on a Class A mesh.
                    if (dtNetworkTopology.Rows[nChildRowIndex][5] != null && dtNetworkTopology.Rows[nChildRowIndex][5].ToString() != 127.ToString())
                    {
                        dtNetworkTopology.Rows[nChildRowIndex][5] = dtNetworkTopology.Rows[nParentRowIndex][0];
                        dtNetworkTopology.Rows[nChildRowIndex][4] = dtNetworkTopology.Rows[nParentRowIndex][1];
                    }
                    else if (dtNetworkTopology.Rows[nChildRowIndex][9] != null && dtNetworkTopology.Rows[nChildRowIndex][9].ToString() != 127.ToString())
                    {
                        dtNetworkTopology.Rows[nChildRowIndex][9] = dtNetworkTopology.Rows[nParentRowIndex][0];
                        dtNetworkTopology.Rows[nChildRowIndex][8] = dtNetworkTopology.Rows[nParentRowIndex][1];
                    }
                    else if ((byte)DiagnosticsGlobal.enumMeshNetworkType == (byte)MeshNetworkType.CLASSA && dtNetworkTopology.Rows[nChildRowIndex][13] != null && dtNetworkTopology.Rows[nChildRowIndex][13].ToString() != 127.ToString())
                    {
                        dtNetworkTopology.Rows[nChildRowIndex][13] = dtNetworkTopology.Rows[nParentRowIndex][0];
                        dtNetworkTopology.Rows[nChildRowIndex][12] = dtNetworkTopology.Rows[nParentRowIndex][1];
                    }

                    // On the parent's side, the child slots 19 to 22 pair with the child serials
                    // 15 to 18 and are tried in order with the same "127" test. RSSI cells are not
                    // touched here.
                    if (dtNetworkTopology.Rows[nParentRowIndex][19] != null && dtNetworkTopology.Rows[nParentRowIndex][19].ToString() != 127.ToString())
                    {
                        dtNetworkTopology.Rows[nParentRowIndex][19] = dtNetworkTopology.Rows[nChildRowIndex][0];
                        dtNetworkTopology.Rows[nParentRowIndex][15] = dtNetworkTopology.Rows[nChildRowIndex][1];
                    }
                    else if (dtNetworkTopology.Rows[nParentRowIndex][20] != null && dtNetworkTopology.Rows[nParentRowIndex][20].ToString() != 127.ToString())
                    {
                        dtNetworkTopology.Rows[nParentRowIndex][20] = dtNetworkTopology.Rows[nChildRowIndex][0];
                        dtNetworkTopology.Rows[nParentRowIndex][16] = dtNetworkTopology.Rows[nChildRowIndex][1];
                    }
                    else if (dtNetworkTopology.Rows[nParentRowIndex][21] != null && dtNetworkTopology.Rows[nParentRowIndex][21].ToString() != 127.ToString())
                    {
                        dtNetworkTopology.Rows[nParentRowIndex][21] = dtNetworkTopology.Rows[nChildRowIndex][0];
                        dtNetworkTopology.Rows[nParentRowIndex][17] = dtNetworkTopology.Rows[nChildRowIndex][1];
                    }
                    else if (dtNetworkTopology.Rows[nParentRowIndex][22] != null && dtNetworkTopology.Rows[nParentRowIndex][22].ToString() != 127.ToString())
                    {
                        dtNetworkTopology.Rows[nParentRowIndex][22] = dtNetworkTopology.Rows[nChildRowIndex][0];
                        dtNetworkTopology.Rows[nParentRowIndex][18] = dtNetworkTopology.Rows[nChildRowIndex][1];
                    }
                }
            }
        }

        /// <summary>
        /// Turns the serial bytes into a formatted serial, then looks for that serial in column 1
        /// and for the slot in column 0. Only when neither is found is a row added, holding slot,
        /// serial and the type derived from the same bytes. All other cells stay DBNull.
        /// </summary>
        private void AddDevice(byte[] bytearrSerialNumber, byte nSlotNumber)
        {
            string strDeviceSerial = FormatDisplaySerialNumber(CommonMethods.ConvertBytesArrayToInt____MOVED(bytearrSerialNumber).ToString());

            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && strDeviceSerial != null && !strDeviceSerial.Equals(string.Empty))
            {
                bool bFoundSerialNumber = false;
                for (int k = 0; k < dtNetworkTopology.Rows.Count; k++)
                {
                    if (dtNetworkTopology.Rows[k] != null && dtNetworkTopology.Rows[k][1] != null && dtNetworkTopology.Rows[k][1].ToString().Equals(strDeviceSerial))
                    {
                        bFoundSerialNumber = true;
                        break;
                    }
                }

                bool bFoundSlotNumber = false;
                for (int k = 0; k < dtNetworkTopology.Rows.Count; k++)
                {
                    if (dtNetworkTopology.Rows[k] != null && dtNetworkTopology.Rows[k][0] != null && dtNetworkTopology.Rows[k][0].ToString() == nSlotNumber.ToString())
                    {
                        bFoundSlotNumber = true;
                        break;
                    }
                }

                if (bFoundSerialNumber == false || bFoundSlotNumber == true)
                {
                    if (bFoundSerialNumber == false && bFoundSlotNumber == false)
                    {
                        dtNetworkTopology.Rows.Add();
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][1] = strDeviceSerial;
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][0] = nSlotNumber;
                        dtNetworkTopology.Rows[dtNetworkTopology.Rows.Count - 1][3] = (byte)GetDeviceTypeFromSerialBytes(bytearrSerialNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Serial bytes become a number, the number's text gives a broad node type, and
        /// GetNodeTypeFromBroaderRangeTypes narrows that type. A null array or any exception gives
        /// 255.
        /// </summary>
        public byte GetDeviceTypeFromSerialBytes(byte[] bytearr)
        {
            try
            {
                if (bytearr != null)
                {
                    long n_Sn = CommonMethods.ConvertBytesArrayToInt____MOVED(bytearr);
                    return (byte)(CommonMethods.GetNodeTypeFromBroaderRangeTypes((NodeTypeBroaderRange)GetDeviceTypeFromSerialNumber(n_Sn.ToString())));
                }
            }
            catch
            {
            }

            return (byte)255;
        }

        private void RealignSlots(byte[] bytearr)
        {
            if (bytearr != null)
            {
                if (bytearr.Length > 1)
                {
                    byte number_of_slots_to_be_realigned = bytearr[1]; //the 2nd byte can have the number of slots to be realigned

                    // Example: a count byte of 3 requires exactly 2 + 5 × 3 = 17 bytes. Any other
                    // length leaves the method without reading records.
                    if (bytearr.Length == 2 + 5 * number_of_slots_to_be_realigned) //the total byte size should be:
                                                                                   //2 bytes + 5 bytes corresponding to each slot to be realigned
                    {
                        for (int k = 0; k < number_of_slots_to_be_realigned; k++)
                        {
                            byte[] bytearrNode = new byte[5];

                            // For record k the source bytes run from 2 + 5k to 6 + 5k, so record 1
                            // reads bytes 7 to 11.
                            for (int l = 2 + k * 5; l < 2 + (k + 1) * 5; l++)
                            {
                                bytearrNode[l - (2 + k * 5)] = bytearr[l];
                            }
                        }
                    }
                }
            }
        }

        private void UpdateSerialNumberForASlot(int nSlotNumber, string strSerialNumber)
        {
        }

        /// <summary>
        /// Removes one parent-child link from both ends. Cells are compared as text, so an int slot
        /// 5 matches a byte cell 5. A cleared link gets slot 127, RSSI 0 and an empty serial. Only
        /// the first row for each slot is changed.
        /// </summary>
        private void BreakConnection(int nParentSlotNumber, int nChildSlotNumber)
        {
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null)
            {
                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    // On the parent's row, every child slot (19 to 22) equal to the child is
                    // cleared, together with its RSSI (23 to 26) and serial (15 to 18).
                    if (dtNetworkTopology.Rows[i][0].ToString().Equals(nParentSlotNumber.ToString()))
                    {
                        if (dtNetworkTopology.Rows[i][19].ToString().Equals(nChildSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][19] = (byte)127;
                            dtNetworkTopology.Rows[i][23] = (byte)0;
                            dtNetworkTopology.Rows[i][15] = string.Empty;
                        }

                        if (dtNetworkTopology.Rows[i][20].ToString().Equals(nChildSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][20] = (byte)127;
                            dtNetworkTopology.Rows[i][24] = (byte)0;
                            dtNetworkTopology.Rows[i][16] = string.Empty;
                        }

                        if (dtNetworkTopology.Rows[i][21].ToString().Equals(nChildSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][21] = (byte)127;
                            dtNetworkTopology.Rows[i][25] = (byte)0;
                            dtNetworkTopology.Rows[i][17] = string.Empty;
                        }

                        if (dtNetworkTopology.Rows[i][22].ToString().Equals(nChildSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][22] = (byte)127;
                            dtNetworkTopology.Rows[i][26] = (byte)0;
                            dtNetworkTopology.Rows[i][18] = string.Empty;
                        }
                        break;
                    }
                }

                for (int i = 0; i < dtNetworkTopology.Rows.Count; i++)
                {
                    // On the child's row, the parent links are cleared: slot 5, RSSI 6, serial 4,
                    // then slot 9, RSSI 10, serial 8, and slot 13, RSSI 14, serial 12 only on a
                    // Class A mesh.
                    if (dtNetworkTopology.Rows[i][0].ToString().Equals(nChildSlotNumber.ToString()))
                    {
                        if (dtNetworkTopology.Rows[i][5].ToString().Equals(nParentSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][5] = (byte)127;
                            dtNetworkTopology.Rows[i][6] = (byte)0;
                            dtNetworkTopology.Rows[i][4] = string.Empty;
                        }

                        if (dtNetworkTopology.Rows[i][9].ToString().Equals(nParentSlotNumber.ToString()))
                        {
                            dtNetworkTopology.Rows[i][9] = (byte)127;
                            dtNetworkTopology.Rows[i][10] = (byte)0;
                            dtNetworkTopology.Rows[i][8] = string.Empty;
                        }

                        if ((byte)DiagnosticsGlobal.enumMeshNetworkType == (byte)MeshNetworkType.CLASSA)
                        {
                            if (dtNetworkTopology.Rows[i][13].ToString().Equals(nParentSlotNumber.ToString()))
                            {
                                dtNetworkTopology.Rows[i][13] = (byte)127;
                                dtNetworkTopology.Rows[i][14] = (byte)0;
                                dtNetworkTopology.Rows[i][12] = string.Empty;
                            }
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Removes the first row for the slot, then clears, in every remaining row, any parent or
        /// child link pointing at that slot. Clearing runs even when no row was found. The method
        /// is static but reads the global mesh type to decide on the Parent3 columns.
        /// </summary>
        public static void RemoveDevice(byte nSlotNumber, ref System.Data.DataTable dt)
        {
            if (dt != null && dt.Rows != null)
            {
                int i_RowNumber = 0;
                for (; i_RowNumber < dt.Rows.Count; i_RowNumber++)
                {
                    if (dt.Rows[i_RowNumber][0].ToString() == nSlotNumber.ToString())
                    {
                        break;
                    }
                }

                // make sure you check for the end of the not found condition
                if (i_RowNumber < dt.Rows.Count)
                    dt.Rows.RemoveAt(i_RowNumber);


                // Example: removing slot 7 turns any Parent1Slot of 7 into 127, empties
                // Parent1SerialNumber and sets Parent1RSSI to 0. The same happens for every other
                // link column that matches.
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    if (dt.Rows[j][5].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][5] = (byte)127;
                        dt.Rows[j][4] = string.Empty;
                        dt.Rows[j][6] = (byte)0;
                    }

                    if (dt.Rows[j][9].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][9] = (byte)127;
                        dt.Rows[j][8] = string.Empty;
                        dt.Rows[j][10] = (byte)0;
                    }

                    if ((byte)DiagnosticsGlobal.enumMeshNetworkType == (byte)MeshNetworkType.CLASSA)
                    {
                        if (dt.Rows[j][13].ToString() == nSlotNumber.ToString())
                        {
                            dt.Rows[j][13] = (byte)127;
                            dt.Rows[j][12] = string.Empty;
                            dt.Rows[j][14] = (byte)0;
                        }
                    }

                    if (dt.Rows[j][19].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][19] = (byte)127;
                        dt.Rows[j][15] = string.Empty;
                        dt.Rows[j][23] = (byte)0;
                    }

                    if (dt.Rows[j][20].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][20] = (byte)127;
                        dt.Rows[j][16] = string.Empty;
                        dt.Rows[j][24] = (byte)0;
                    }

                    if (dt.Rows[j][21].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][21] = (byte)127;
                        dt.Rows[j][17] = string.Empty;
                        dt.Rows[j][25] = (byte)0;
                    }

                    if (dt.Rows[j][22].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][22] = (byte)127;
                        dt.Rows[j][18] = string.Empty;
                        dt.Rows[j][26] = (byte)0;
                    }
                }
            }
        }

        /// <summary>
        /// Clears every link that points at the slot, with the same rules as RemoveDevice, but
        /// keeps the device's own row. That row's links to other slots stay unless they point at
        /// itself.
        /// </summary>
        public static void RemoveLinks(byte nSlotNumber, ref System.Data.DataTable dt)
        {
            if (dt != null && dt.Rows != null)
            {
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    if (dt.Rows[j][5].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][5] = (byte)127;
                        dt.Rows[j][4] = string.Empty;
                        dt.Rows[j][6] = (byte)0;
                    }

                    if (dt.Rows[j][9].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][9] = (byte)127;
                        dt.Rows[j][8] = string.Empty;
                        dt.Rows[j][10] = (byte)0;
                    }

                    if ((byte)DiagnosticsGlobal.enumMeshNetworkType == (byte)MeshNetworkType.CLASSA)
                    {
                        if (dt.Rows[j][13].ToString() == nSlotNumber.ToString())
                        {
                            dt.Rows[j][13] = (byte)127;
                            dt.Rows[j][12] = string.Empty;
                            dt.Rows[j][14] = (byte)0;
                        }
                    }

                    if (dt.Rows[j][19].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][19] = (byte)127;
                        dt.Rows[j][15] = string.Empty;
                        dt.Rows[j][23] = (byte)0;
                    }

                    if (dt.Rows[j][20].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][20] = (byte)127;
                        dt.Rows[j][16] = string.Empty;
                        dt.Rows[j][24] = (byte)0;
                    }

                    if (dt.Rows[j][21].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][21] = (byte)127;
                        dt.Rows[j][17] = string.Empty;
                        dt.Rows[j][25] = (byte)0;
                    }

                    if (dt.Rows[j][22].ToString() == nSlotNumber.ToString())
                    {
                        dt.Rows[j][22] = (byte)127;
                        dt.Rows[j][18] = string.Empty;
                        dt.Rows[j][26] = (byte)0;
                    }
                }
            }
        }



        /**
         * Abstract the savedevents from gateway and convert it to a list 
         * which can be sent over to save all 
         **/
        private List<EventEntities> GetSavedGatewayEvents()
        {
            // Gathers events that are spread over consecutive DiagEvent entities. A description
            // ending in "<" or "<>" starts a new event and drops any event still open. A part with
            // ':' adds a field, and one ending in ">" closes the event and saves it. Example: the
            // single description "Code:5<>" starts an event, adds field Code = "5" and closes it.
            List<EventEntities> savedGwEvents = new List<EventEntities>();
            Entity gwEvents = m_objIProjectMgr.GetActiveProject().EntityCollection.GetEntity("DiagnosticView").EntityCollection.GetEntity("GatewayEvents");
            m_objIProjectMgr.LoadEntity(ref gwEvents);
            EventEntities eventEntityInDataBase = null;
            foreach (Entity event1 in gwEvents.EntityCollection)
            {
                if (event1.Name == "DiagEvent")
                {
                    // Create new event
                    if (event1.GetPropertyValue("Description").EndsWith("<>") || event1.GetPropertyValue("Description").EndsWith("<"))
                    {
                        eventEntityInDataBase = new EventEntities();
                        eventEntityInDataBase.EventName = event1.GetPropertyValue("Event Code");
                        eventEntityInDataBase.EventId = event1.GetPropertyValue("EventNumber");
                        eventEntityInDataBase.TimeStamp = Convert.ToDateTime(event1.GetPropertyValue("DateTime"));
                    }

                    // Add collected Field
                    if (eventEntityInDataBase != null && event1.GetPropertyValue("Description").Contains(":"))
                    {
                        string[] keyValues = event1.GetPropertyValue("Description").Split(':');
                        // Only the text between the first and second ':' becomes the value, so
                        // "a:b:c" stores "b" under "a". A timestamp that does not parse throws out
                        // of the method, because nothing here catches it.
                        eventEntityInDataBase.AddField(keyValues[0], keyValues[1].TrimEnd('<', '>'));
                    }

                    // End Event collection
                    if (eventEntityInDataBase != null && event1.GetPropertyValue("Description").EndsWith(">"))
                    {
                        savedGwEvents.Add(eventEntityInDataBase);
                        eventEntityInDataBase = null;
                    }
                }
            }

            return savedGwEvents;
        }

        #endregion

        #region PluginInherited

        /// <summary>
        /// The plugin reports that licensing is handled, that any entity may be dropped anywhere,
        /// and that it needs no user management, auto log-off or license. GetLicenseInfo leaves its
        /// ref arguments unchanged.
        /// </summary>
        public bool HandleLicense()
        {
            return true;
        }

        public void GetLicenseInfo(ref string strVendorName, ref string strApplicationName, ref string strVersionName)
        {
        }

        public bool CanEntityDrop(Entity objSourceEntity, Entity objDestinationEntity)
        {
            return true;
        }

        public bool IsUserManagementSupported()
        {
            return false;
        }

        public bool IsAutoLogOffNeeded()
        {
            return false;
        }

        public bool IsLicenseNeeded()
        {
            return false;
        }

        #endregion
        #region General

        /// <summary>
        /// Every index-based access in this partial class assumes this column order: 0 slot, 1
        /// serial, 3 type. Parents use 4, 5 and 6 (serial, slot, RSSI), then 8, 9 and 10, then 12,
        /// 13 and 14, since Parent3 has no SLC address column. Children use serials 15 to 18, slots
        /// 19 to 22 and RSSI 23 to 26. Inserting or moving a column shifts all of these. Each call
        /// creates a new table and hands it out through the out parameter.
        /// </summary>
        public void DefineTopologyTable(out System.Data.DataTable dt)
        {

            dt = new System.Data.DataTable();

            dt.Columns.Add("SlotNumber", typeof(byte));
            dt.Columns.Add("DeviceSerialNumber", typeof(string));
            dt.Columns.Add("SLCAddress", typeof(string));
            dt.Columns.Add("DeviceType", typeof(byte));
            dt.Columns.Add("Parent1SerialNumber", typeof(string));
            dt.Columns.Add("Parent1Slot", typeof(byte));
            dt.Columns.Add("Parent1RSSI", typeof(byte));
            dt.Columns.Add("Parent1SLCAddress", typeof(byte));
            dt.Columns.Add("Parent2SerialNumber", typeof(string));
            dt.Columns.Add("Parent2Slot", typeof(byte));
            dt.Columns.Add("Parent2RSSI", typeof(byte));
            dt.Columns.Add("Parent2SLCAddress", typeof(byte));
            dt.Columns.Add("Parent3SerialNumber", typeof(string));
            dt.Columns.Add("Parent3Slot", typeof(byte));
            dt.Columns.Add("Parent3RSSI", typeof(byte));
            dt.Columns.Add("Child1SerialNumber", typeof(string));
            dt.Columns.Add("Child2SerialNumber", typeof(string));
            dt.Columns.Add("Child3SerialNumber", typeof(string));
            dt.Columns.Add("Child4SerialNumber", typeof(string));
            dt.Columns.Add("Child1Slot", typeof(byte));
            dt.Columns.Add("Child2Slot", typeof(byte));
            dt.Columns.Add("Child3Slot", typeof(byte));
            dt.Columns.Add("Child4Slot", typeof(byte));
            dt.Columns.Add("Child1RSSI", typeof(byte));
            dt.Columns.Add("Child2RSSI", typeof(byte));
            dt.Columns.Add("Child3RSSI", typeof(byte));
            dt.Columns.Add("Child4RSSI", typeof(byte));
            dt.Columns.Add("FirmwareRevision", typeof(string));
            dt.Columns.Add("BatteryLife", typeof(string));
            dt.Columns.Add("NumberOfNotJoinedDevices", typeof(string));
            dt.Columns.Add("NotJoinedDevicesCommaSeparatedInfo", typeof(string));
            dt.Columns.Add("DeviceCount", typeof(string));
            dt.Columns.Add("MeshNetworkType", typeof(string));
            dt.Columns.Add("BuildNumber", typeof(string));
            dt.Columns.Add("Precommissioned", typeof(string));
            dt.Columns.Add("SoftwareRevision", typeof(byte));
            dt.Columns.Add("TroubleStatus", typeof(byte));
            dt.Columns.Add("CHILD5_ONWARDS_CSV", typeof(string));
            dt.Columns.Add("AVBASE_BATTERY", typeof(string));
            dt.Columns.Add("AVBASE_CONFIG1", typeof(string));
            dt.Columns.Add("AVBASE_CONFIG2", typeof(string));
            dt.Columns.Add("HW_REVISION", typeof(byte));
            dt.Columns.Add("MU_SESSION_ID", typeof(string));
            dt.Columns.Add("MU_Updating_Version", typeof(string));
            dt.Columns.Add("MU_CURR_RF_Version", typeof(string));
            dt.Columns.Add("MU_CURR_SLC_Version", typeof(string));
        }

        /// <summary>
        /// Retries every pending parent-child relation through UpdateChildren. The ones it reports
        /// as solved are removed only after the loop, because removing inside the indexed loop
        /// would shift the list and skip the next entry. Unsolved relations stay in the pool for a
        /// later call.
        /// </summary>
        private void UpdateChildrenUsingPoolData()
        {
            if (dtNetworkTopology != null)
            {
                List<ParentChildRelationship> lstSolvedRelations = new List<ParentChildRelationship>();

                for (int k = 0; k < lstRelationsPool.Count; k++)
                {
                    ParentChildRelationship rel = lstRelationsPool[k];

                    if (UpdateChildren(rel.nParentSlot, rel.nChildSlot, rel.nRSSI, false))
                    {
                        lstSolvedRelations.Add(rel);
                    }

                }

                foreach (ParentChildRelationship solvedRel in lstSolvedRelations)
                {
                    lstRelationsPool.Remove(solvedRel);
                }
            }
        }

        #endregion
        #region For Scan R53 based features
        /* FOR SCAN */
        private void AddScanResult(byte[] bytearrPayload)
        {
            // The payload must be a whole number of 6-byte records. Only the first byte of each
            // record is stored. Type and Status alternate from record to record.
            if (bytearrPayload != null && bytearrPayload.Length % 6 == 0)
            {
                for (int k = 0; k < bytearrPayload.Length; k = k + 6)
                {
                    dtScan.Rows.Add();
                    dtScan.Rows[dtScan.Rows.Count - 1][0]= bytearrPayload[k];
                    // Record index k / 6 decides the values: record 0 gets Type 1 and Status 100,
                    // record 1 gets Type 2 and Status 1, and record 2 gets Type 1 and Status 100
                    // again. The stored first byte goes into the string column as its decimal
                    // text.
                    dtScan.Rows[dtScan.Rows.Count - 1][1] = (byte)((k / 6) % 2 == 0 ? 1 : 2);
                    dtScan.Rows[dtScan.Rows.Count - 1][2] = (byte)((k / 6) % 2 == 0 ? 100 : 1);
                }
            }
        }

        /// <summary>
        /// Replaces dtScan, so earlier scan rows are dropped. This must run before AddScanResult,
        /// which writes columns 0 to 2 in this order.
        /// </summary>
        public void DefineScanTable()
        {
            dtScan = new System.Data.DataTable();

            dtScan.Columns.Add("SerialNumber", typeof(string));
            dtScan.Columns.Add("Type", typeof(byte));
            dtScan.Columns.Add("Status", typeof(byte));
        }

#endregion
    }
}
