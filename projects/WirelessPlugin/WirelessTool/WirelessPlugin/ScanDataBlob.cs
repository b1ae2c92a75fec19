using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// The communicator's scan results as saved in the jobsite (HFCommunicator/CommunicatorData,
    /// property CommunicatorBlob): the gateway, in-range and out-of-range node lists, in that order.
    /// </summary>
    [Serializable]
    public class ScanDataBlob
    {
        public List<List<WirelessNode>> sScannedData = new List<List<WirelessNode>>();
    }
}
