using System;
using System.Collections.Generic;

namespace Honeywell.WirelessTool.DiagnosticView.Business
{
    /// <summary>
    /// The network statistics kept in the project (entity property "NetworkStatisticsBlob",
    /// NetworkStatsManager.insertStatsData / fetchStatsData): the retrieved statistics records.
    /// </summary>
    [Serializable]
    public class NetworkStatisticsDataCollection
    {
        public List<NetworkStatisticsData> lstStatsData = new List<NetworkStatisticsData>();
    }
}
