/*
 * Shows the gateways the scan form currently holds in a read-only grid on the left, with a status
 * line at the bottom and an empty fill panel for the planning editor. The grid is rebuilt from
 * WirelessPlugin.objScanForm.lstGUINodesGateways, with lstDisplayedNode kept in the same row
 * order. A background refresh and the status setters marshal onto the UI thread. Double-clicking a
 * gateway asks objPALEventHandlers to fetch its network topology.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Honeywell.WirelessTool.DiagnosticView;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.AdvancedToolOptionsMenu;
using Honeywell.WirelessTool.WirelessPlugin.PAL;
using ToolFramework;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// The mesh configuration screen shown in the communicator: the gateways in range (left) and
    /// the planning editor (panelPlanningEditor). Its requests to the scan form go through
    /// objPALEventHandlers.
    /// </summary>
    public class CreateMeshNetwork : CustomWindow
    {
        public PALEventHandlers objPALEventHandlers = new PALEventHandlers();
        public Panel panelPlanningEditor;
        /// <summary>The gateways listed, in row order, and the row selected.</summary>
        public List<WirelessNode> lstDisplayedNode = new List<WirelessNode>();
        /// <summary>
        /// Kept in step with the grid's current row by the SelectionChanged handler; it starts at 0
        /// even before any row exists, and a null CurrentRow leaves it unchanged.
        /// </summary>
        public int nRowIndexSelected = 0;
        private DataGridView gridGateways;
        private Label labelStatus;
        private ToolOptionsHolder objToolOptions;

        public CreateMeshNetwork()
        {
            gridGateways = new DataGridView { Dock = DockStyle.Left, Width = 320, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            gridGateways.Columns.Add("colSerialNumber", "Gateway");
            gridGateways.Columns.Add("colMeshID", "Mesh ID");
            gridGateways.Columns.Add("colDevices", "Devices");
            gridGateways.CellDoubleClick += new DataGridViewCellEventHandler(gridGateways_CellDoubleClick);
            gridGateways.SelectionChanged += delegate { if (gridGateways.CurrentRow != null) nRowIndexSelected = gridGateways.CurrentRow.Index; };
            panelPlanningEditor = new Panel { Dock = DockStyle.Fill };
            labelStatus = new Label { Dock = DockStyle.Bottom, Height = 22 };
            // Docking follows the reverse of the add order, so the grid added last takes the full
            // left edge, the status label then spans the bottom of the remaining width, and the
            // editor panel fills what is left.
            Controls.Add(panelPlanningEditor);
            Controls.Add(labelStatus);
            Controls.Add(gridGateways);
            Text = "Mesh Configuration";
        }

        public void fillExtraMenu(ToolOptionsHolder objHolder)
        {
            objToolOptions = objHolder;
        }

        /// <summary>
        /// Lists the gateways the communicator has in range.
        /// </summary>
        public void PopulateDatagrid()
        {
            // Grid rows and lstDisplayedNode are cleared and filled together, so row i always
            // shows lstDisplayedNode[i]; with no scan form both stay empty.
            gridGateways.Rows.Clear();
            lstDisplayedNode.Clear();
            if (WirelessPlugin.objScanForm == null)
            {
                return;
            }
            foreach (WirelessNode objGateway in WirelessPlugin.objScanForm.lstGUINodesGateways)
            {
                lstDisplayedNode.Add(objGateway);
                // A gateway without gateOnlyAttributes shows 0 devices.
                int iDevices = objGateway.gateOnlyAttributes == null ? 0 : objGateway.gateOnlyAttributes.iNumberOfDevices;
                gridGateways.Rows.Add(objGateway.SerialNo, objGateway.strMeshID, iDevices);
            }
        }

        /// <summary>
        /// Writes a device found during mesh formation into a row of the topology table: its
        /// serial number, SLC address, type, firmware version and battery state.
        /// </summary>
        public void PopulateDeviceFieldsInDatatable(DataTable dtTopology, int iRowIndex, WirelessNode objNode)
        {
            // The row must already exist at iRowIndex, and cells are addressed by casting
            // DT_NwtColIndex values to int, so the table's column order must match that enum; all
            // five values are stored as strings.
            DataRow objRow = dtTopology.Rows[iRowIndex];
            objRow[(int)DT_NwtColIndex.NwtSerialNumber] = objNode.SerialNo;
            objRow[(int)DT_NwtColIndex.SLC_Station_ID] = objNode.iSLCAddress.ToString();
            objRow[(int)DT_NwtColIndex.NwtHwModelNum] = objNode.Type.ToString();
            objRow[(int)DT_NwtColIndex.NwtFwRevNum] = objNode.strSoftwareVersion;
            objRow[(int)DT_NwtColIndex.NodeBatteryStatus] = objNode.BatteyStatus.ToString();
        }

        /// <summary>The gateway list again, with the latest counts, while the mesh forms.</summary>
        public void UpdateMeshFormationDetailsDynamically()
        {
            // May be called from a worker thread while the mesh forms; Invoke reruns the method on
            // the UI thread and blocks the caller until it finishes, and SetStatus marshals the
            // same way.
            if (InvokeRequired)
            {
                Invoke(new Action(UpdateMeshFormationDetailsDynamically));
                return;
            }
            // The refill can change nRowIndexSelected through SelectionChanged, so the old index
            // is put back if it still names a row: index 3 survives a refill to 5 rows but not one
            // to 2. Only the field is restored, not the grid's highlight.
            int iSelected = nRowIndexSelected;
            PopulateDatagrid();
            if (iSelected < gridGateways.Rows.Count)
            {
                nRowIndexSelected = iSelected;
            }
        }

        public void ChangeStatus_MeshFormationStarted()
        {
            SetStatus("Mesh formation in progress...");
        }

        public void ChangeStatus_MOStarted()
        {
            SetStatus("Mesh optimization in progress...");
        }

        public void RestructuringDone()
        {
            SetStatus("Mesh restructuring done.");
        }

        private void SetStatus(string strStatus)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string>(SetStatus), strStatus);
                return;
            }
            labelStatus.Text = strStatus;
        }

        /// <summary>
        /// A double-clicked gateway has its topology retrieved and shown.
        /// </summary>
        private void gridGateways_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 for a header double-click.
            if (e.RowIndex < 0 || WirelessPlugin.objScanForm == null)
            {
                return;
            }
            // The gateway is looked up by the serial number text in column 0, not through
            // lstDisplayedNode; an unknown serial gives null and nothing happens.
            WirelessNode objGateway = WirelessPlugin.objScanForm.giveWirelessNode(gridGateways[0, e.RowIndex].Value.ToString());
            if (objGateway != null)
            {
                objPALEventHandlers.FetchNetworkTopology(objGateway, true);
            }
        }
    }
}
