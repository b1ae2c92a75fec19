using System.Collections.Generic;

//using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.DataModel;

//using Honeywell.Firesecurity.NetworkStatistics;
//using WirelessPluginInterface;
//using WirelessPlugin;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows;
using System.Collections;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData
{
    /// <summary>
    /// One device battery row, with an icon and the list of missing battery numbers.
    /// </summary>
    public class DevicesBatteryStatus
    {
        #region Properties

        public string DevicesBatteryStatus_PropertyName { get; set; }
        /// <summary>
        /// Integer twin of the SLC, sorted numerically so 10 comes after 9.
        /// </summary>
        public int SortableSLC { get; set; }  // This is required to sort based on decimal(integer) representation and not string
        public string DevicesBatteryStatus_PropertyValue { get; set; }
        public string DevicesBatteryStatus_PropertyTooltip { get; set; }
        /// <summary>
        /// Integers naming which batteries are missing; may be null or empty when none are missing.
        /// </summary>
        public List<int> DevicesBatteryStatus_MissingBatteriesNumbers { get; set; }
        //added for networkstatistics tooltip
        public NetworkStatsValidationError DevicesBatteryStatus_PropertyValidationError { get; set; }
        public string DevicesBatteryStatus_Description { get; set; }
        public BitmapImage DevicesBatteryStatus_IconIndicator { get; set; }
        

        #endregion Properties
    }

    /// <summary>
    /// Template-bound holder for device battery rows.
    /// </summary>
    public class DevicesBatteryStatusControl : Control
    {
        #region Data Properties
        /// <summary>
        /// Source List bounded to the ItemsControl
        /// </summary>
        public IList<DevicesBatteryStatus> Source
        {
            get;
            set;

        }
        #endregion Data Properties
    }
}
