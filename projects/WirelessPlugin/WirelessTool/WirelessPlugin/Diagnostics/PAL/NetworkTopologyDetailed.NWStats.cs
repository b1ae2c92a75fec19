using System;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// The statistics buttons of this screen as the WPF statistics view (NWStatsControl) drives
    /// them: its Retrieve, Save and Export buttons follow and click this screen's statistics,
    /// save and export buttons; its Reset empties the statistics held for saving.
    /// </summary>
    public partial class NetworkTopologyDetailed
    {
        public void SubscribeRetrieveStatEnableChangeEvent(Action<object, EventArgs> actEnableChanged)
        {
            btnNetworkStats.EnabledChanged += new EventHandler(actEnableChanged);
        }

        public void SubscribeSaveStatEnableChangeEvent(Action<object, EventArgs> actEnableChanged)
        {
            btnSaveStatsData.EnabledChanged += new EventHandler(actEnableChanged);
        }

        public void SubscribeResetStatEnableChangeEvent(Action<object, EventArgs> actEnableChanged)
        {
            btnSaveStatsData.EnabledChanged += new EventHandler(actEnableChanged);
        }

        public void SubscribeExportStatEnableChangeEvent(Action<object, EventArgs> actEnableChanged)
        {
            btnExport.EnabledChanged += new EventHandler(actEnableChanged);
        }

        public void RetrieveStatPerformClick()
        {
            btnNetworkStats.PerformClick();
        }

        public void SaveStatPerformClick()
        {
            btnSaveStatsData.PerformClick();
        }

        public void ResetStatPerformClick()
        {
            udtStatsData.lstStatsData.Clear();
            btnSaveStatsData.Enabled = false;
        }

        public void ExportStatPerformClick()
        {
            btnExport.PerformClick();
        }
    }
}
