using System;
using System.Collections.Generic;
//using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.DataModel;
//using Honeywell.Firesecurity.NetworkStatistics;
//using WirelessPluginInterface;
//using WirelessPlugin;
using System.Windows.Controls;
using System.Windows;
using System.Collections;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData
{
    /// <summary>
    /// One device row with its two parents; each SLC is held as prefixed text, bare text and an
    /// integer for sorting.
    /// </summary>
    public class DevicesSummary
    {
        #region Properties

        public String DevicesSummary_PropertySLCNumberWithPrefix_OfDevice_OrNA { get; set; }
        /// <summary>
        /// Bare text uses 255 to mean no value, while the prefixed field shows NA instead.
        /// </summary>
        public String DevicesSummary_PropertySLCNumberWithoutPrefix_OfDevice_255MeansNA { get; set; }
        public int SortableSLC { get; set; }  // This is required to sort based on decimal(integer) representation and not string
        public String DevicesSummary_PropertySLCNumberWithPrefix_OfParent1_OrNA { get; set; }
        public String DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent1_255MeansNA { get; set; }
        /// <summary>
        /// Integer twins must follow the same device, parent1 and parent2 text, or sorting and
        /// display disagree.
        /// </summary>
        public int SortableParent1SLC { get; set; }  // This is required to sort based on decimal(integer) representation and not string
        /// <summary>
        /// RSSI shows NA when the link reading is not valid.
        /// </summary>
        public String DevicesSummary_PropertyRSSIWithParent1_NAIfNotValid { get; set; }
        public String DevicesSummary_PropertySLCNumberWithPrefix_OfParent2_OrNA { get; set; }
        public String DevicesSummary_PropertySLCNumberWithoutPrefix_OfParent2_255MeansNA { get; set; }
        public int SortableParent2SLC { get; set; }  // This is required to sort based on decimal(integer) representation and not string
        public String DevicesSummary_PropertyRSSIWithParent2_NAIfNotValid { get; set; }
        public String DevicesSummary_PropertyTooltip { get; set; }

        //added for networkstatistics tooltip
        public NetworkStatsValidationError DevicesSummary_PropertyValidationError { get; set; }


        #endregion Properties
    }

    /// <summary>
    /// Template-bound holder for device summary rows; Source raises no change notice.
    /// </summary>
    public class DevicesSummaryControl : Control
    {
        /// <summary>
        /// Source List bounded to the ItemsControl
        /// </summary>
        public IList<DevicesSummary> Source
        {
            get;
            set;  
        }
    
   }
}
