using System;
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
        private DataGridView gridGateways;
        private ToolOptionsHolder objToolOptions;

        public CreateMeshNetwork()
        {
            gridGateways = new DataGridView { Dock = DockStyle.Left, Width = 320, ReadOnly = true, AllowUserToAddRows = false, RowHeadersVisible = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
            gridGateways.Columns.Add("colSerialNumber", "Gateway");
            gridGateways.Columns.Add("colMeshID", "Mesh ID");
            gridGateways.Columns.Add("colDevices", "Devices");
            gridGateways.CellDoubleClick += new DataGridViewCellEventHandler(gridGateways_CellDoubleClick);
            panelPlanningEditor = new Panel { Dock = DockStyle.Fill };
            Controls.Add(panelPlanningEditor);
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
            gridGateways.Rows.Clear();
            if (WirelessPlugin.objScanForm == null)
            {
                return;
            }
            foreach (WirelessNode objGateway in WirelessPlugin.objScanForm.lstGUINodesGateways)
            {
                int iDevices = objGateway.gateOnlyAttributes == null ? 0 : objGateway.gateOnlyAttributes.iNumberOfDevices;
                gridGateways.Rows.Add(objGateway.SerialNo, objGateway.strMeshID, iDevices);
            }
        }

        /// <summary>
        /// A double-clicked gateway has its topology retrieved and shown.
        /// </summary>
        private void gridGateways_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || WirelessPlugin.objScanForm == null)
            {
                return;
            }
            WirelessNode objGateway = WirelessPlugin.objScanForm.giveWirelessNode(gridGateways[0, e.RowIndex].Value.ToString());
            if (objGateway != null)
            {
                objPALEventHandlers.FetchNetworkTopology(objGateway, true);
            }
        }
    }
}
