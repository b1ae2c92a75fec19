/*
 * Defines a count-statistics row made of name, value and tooltip strings plus a
 * NetworkStatsValidationError, and a WPF Control whose Source holds those rows for display.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
//using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.DataModel;
//using WirelessPluginInterface;
//using Honeywell.Firesecurity.NetworkStatistics;
using System.Collections;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData
{
    public class FunctionalStatisticsCount
    {
        #region Properties

        public string FunctionalStatisticsCount_PropertyName { get; set; }
        public string FunctionalStatisticsCount_PropertyValue { get; set; }
        public string FunctionalStatisticsCount_PropertyTooltip { get; set; }
 
        //added for networkstatistics tooltip
        public NetworkStatsValidationError FunctionalStatisticsCount_PropertyValidationError { get; set; }
  
        #endregion Properties
    }
    /// <summary>
    /// Source sends no change notification, so items added later appear only if the assigned list
    /// itself raises collection-changed events.
    /// </summary>
    public class FunctionalStatisticsCountControl : Control
    {
        /// <summary>
        /// Source List bounded to the ItemsControl
        /// </summary>
        public IList<FunctionalStatisticsCount> Source
        {
            get;
            set;
        }
    }
}
