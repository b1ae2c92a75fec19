/*
 * Builds the gateway's advanced-options menu: four items whose clicks call the topology screen
 * through WirelessPlugin.objNetworkTopologyDetailed with the stored flags. The four Change methods
 * set each flag together with its item's check mark, so flag and tick always agree; they are the
 * way to report the gateway's known state into the menu.
 */
using System;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.AdvancedToolOptionsMenu
{
    /// <summary>
    /// The advanced options of the gateway selected on the topology screen (its Advanced button):
    /// traffic and the weak-link, max-gateway and mesh-to-mesh trouble reporting, each ticked while
    /// on; choosing one asks the topology screen to switch it.
    /// </summary>
    public class AdvancedFunctions : ContextMenuStrip
    {
        /// <summary>
        /// Current states shown by the menu; set through the Change methods so they match the check
        /// marks.
        /// </summary>
        public bool bTrafficOn;
        public bool bWeakLinkTroubleOn;
        public bool bMaxGatewayTroubleOn;
        public bool bMeshToMeshTroubleOn;

        private readonly ToolStripMenuItem itemTraffic;
        private readonly ToolStripMenuItem itemWeakLink;
        private readonly ToolStripMenuItem itemMaxGateway;
        private readonly ToolStripMenuItem itemMeshToMesh;

        public AdvancedFunctions()
        {
            // Traffic passes the negation of its flag, while the three trouble items pass their
            // current flag unchanged to the screen's setter.
            itemTraffic = new ToolStripMenuItem("Traffic", null, delegate { WirelessPlugin.objNetworkTopologyDetailed.TrafficNetwork(!bTrafficOn); });
            itemWeakLink = new ToolStripMenuItem("Report Weak Link Troubles", null, delegate { WirelessPlugin.objNetworkTopologyDetailed.SetWeakLinkTroubles(bWeakLinkTroubleOn); });
            itemMaxGateway = new ToolStripMenuItem("Report Max Gateway Troubles", null, delegate { WirelessPlugin.objNetworkTopologyDetailed.SetMaxGatewayTroubles(bMaxGatewayTroubleOn); });
            itemMeshToMesh = new ToolStripMenuItem("Report Mesh to Mesh Sync Troubles", null, delegate { WirelessPlugin.objNetworkTopologyDetailed.SetMeshToMeshTroubles(bMeshToMeshTroubleOn); });
            Items.AddRange(new ToolStripItem[] { itemTraffic, itemWeakLink, itemMaxGateway, itemMeshToMesh });
        }

        public void ChangeTrafficStatus(bool bEnabled)
        {
            // The chained assignment gives the check mark and the flag the same value in one step.
            bTrafficOn = itemTraffic.Checked = bEnabled;
        }

        public void ChangeWeakLinkTroubleStatus(bool bEnabled)
        {
            bWeakLinkTroubleOn = itemWeakLink.Checked = bEnabled;
        }

        public void ChangeMaxGatewayTroubleStatus(bool bEnabled)
        {
            bMaxGatewayTroubleOn = itemMaxGateway.Checked = bEnabled;
        }

        public void ChangeMeshToMeshTroubleStatus(bool bEnabled)
        {
            bMeshToMeshTroubleOn = itemMeshToMesh.Checked = bEnabled;
        }
    }
}
