using System.Collections.Generic;

using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// Groups the nodes of one wireless network under its network ID and gateway address.
    /// </summary>
    public class WirelessNetwork
    {
        private string strNetworkID;
        private int nGatewayAddress;
        /// <summary>
        /// Starts as null until a list is assigned through Nodes.
        /// </summary>
        private List<WirelessNode> lstNodes;

        /// <summary>
        /// Wireless Network ID of the network.
        /// </summary>
        public string NetworkID
        {
            get
            {
                return this.strNetworkID;
            }
            set
            {
                this.strNetworkID = value;
            }
        }

        /// <summary>
        /// Gateway address of the network.
        /// </summary>
        public int GatewayAddress
        {
            get
            {
                return this.nGatewayAddress;
            }
            set
            {
                this.nGatewayAddress = value;
            }
        }

        /// <summary>
        /// List containing nodes of the network.
        /// </summary>
        public List<WirelessNode> Nodes
        {
            get
            {
                return this.lstNodes;
            }
            set
            {
                this.lstNodes = value;
            }
        }
    }
}
