/*
 * Defines a health row of name, value and tooltip strings with a NetworkStatsValidationError, and
 * a WPF Control that lists such rows through Source.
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
    public class HealthInformation
    {
         #region Properties

        public string HealthInformation_PropertyName { get; set; }
        public string HealthInformation_PropertyValue { get; set; }
        public string HealthInformation_PropertyTooltip { get; set; }

        //added for networkstatistics tooltip
        public NetworkStatsValidationError HealthInformation_PropertyValidationError { get; set; }
        #endregion Properties
    }

    public class HealthInformationControl : Control
    {
        #region Data Properties
        /// <summary>
        /// Source is a plain CLR property, so it cannot take a {Binding} in XAML. It has to be
        /// assigned directly.
        /// </summary>
        public IList<HealthInformation> Source
        {
            get;
            set;
        }
        #endregion Data Properties
    }
}
