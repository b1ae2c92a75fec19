/*
 * A modal picker. On load it copies the scan form's gateways and then its in-range nodes into
 * lstFound and lists each one by serial number and type. OK copies the checked entries into
 * NodeList and closes with DialogResult.OK, while Cancel closes without touching NodeList.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Lets a view pick nodes from those the communicator has found; OK leaves the checked ones
    /// in NodeList.
    /// </summary>
    public class NodeScan : Form
    {
        public List<WirelessNode> NodeList = new List<WirelessNode>();
        private readonly ICommManager m_objCommMgr;
        private CheckedListBox listNodes;
        /// <summary>
        /// Kept in the same order as listNodes.Items, which lets a checked index pick the node
        /// directly.
        /// </summary>
        private readonly List<WirelessNode> lstFound = new List<WirelessNode>();

        public NodeScan(ICommManager objCommMgr)
        {
            m_objCommMgr = objCommMgr;
            listNodes = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            Panel panelButtons = new Panel { Dock = DockStyle.Bottom, Height = 34 };
            Button buttonOK = new Button { Text = "OK", Location = new Point(150, 5), Size = new Size(75, 24) };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(231, 5), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            buttonOK.Click += new EventHandler(buttonOK_Click);
            panelButtons.Controls.AddRange(new Control[] { buttonOK, buttonCancel });
            Controls.Add(listNodes);
            Controls.Add(panelButtons);
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            Text = "Node Scan";
            ClientSize = new Size(316, 260);
            Load += new EventHandler(NodeScan_Load);
        }

        private void NodeScan_Load(object sender, EventArgs e)
        {
            // With no scan form the list is simply empty.
            if (WirelessPlugin.objScanForm != null)
            {
                lstFound.AddRange(WirelessPlugin.objScanForm.lstGUINodesGateways);
                lstFound.AddRange(WirelessPlugin.objScanForm.lstGUINodesInRange);
            }
            foreach (WirelessNode objNode in lstFound)
            {
                listNodes.Items.Add(objNode.SerialNo + " (" + objNode.Type + ")");
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Cleared first so that OK rebuilds NodeList from the current checks instead of
            // appending to an earlier result.
            NodeList.Clear();
            // Example: with two gateways and three in-range nodes, checking items 1 and 3 returns
            // the second gateway and the second in-range node.
            foreach (int iIndex in listNodes.CheckedIndices)
            {
                NodeList.Add(lstFound[iIndex]);
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
