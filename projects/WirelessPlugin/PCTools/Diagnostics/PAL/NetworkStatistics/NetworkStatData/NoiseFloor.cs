/*
 * Defines a NoiseFloor row of name, value and tooltip strings with a NetworkStatsValidationError,
 * and a WPF Control whose Source holds those rows.
 */
using System.Collections.Generic;
//using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.DataModel;
//using Honeywell.Firesecurity.NetworkStatistics;
//using WirelessPlugin;
using System.Windows.Controls;
using System.Windows;
using System.Collections;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData
{
    public class NoiseFloor
    {

         #region Properties

        public string NoiseFloor_PropertyName { get; set; }
        /// <summary>
        /// The value is stored as a ready-to-show string, and nothing here converts or checks it.
        /// Any scaling or NA text named in the property must be applied by the code that sets it.
        /// </summary>
        public string NoiseFloor_PropertyValue_DividedBy2_WithNegativeNumber_OrNA { get; set; }
        public string NoiseFloor_PropertyTooltip { get; set; }

        //added for networkstatistics tooltip
        public NetworkStatsValidationError NoiseFloor_PropertyValidationError { get; set; }

        #endregion Properties
    }

    public class NoiseFloorControl : Control
    {
        /// <summary>
        /// Source List bounded to the ItemsControl
        /// </summary>
        public IList<NoiseFloor> Source
        {
            get;
            set;
        }
    }
}
