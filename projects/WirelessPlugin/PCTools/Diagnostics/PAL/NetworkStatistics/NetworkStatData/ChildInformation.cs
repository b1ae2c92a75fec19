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
    /// One child device row, with SLC, slot and signal shown as text.
    /// </summary>
    public class ChildInformation
    {
        #region Properties
        
        public String ChildInformation_PropertyName { get; set; }
        public String ChildInformation_PropertySLC { get; set; }
        /// <summary>
        /// Sort on this integer and not on the text, since "10" sorts before "9" as a string; it
        /// must be set in step with the SLC text.
        /// </summary>
        public int SortableSLC { get; set; }  // This is required to sort based on decimal(integer) representation and not string
        public String ChildInformation_PropertySlot { get; set; }
        public String ChildInformation_PropertySignal { get; set; }        
        public String ChildInformation_PropertyTooltip { get; set; }

        //added for networkstatistics tooltip
        public NetworkStatsValidationError ChildInformation_PropertyValidationError { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Template-bound holder for child rows; Source raises no change notice.
    /// </summary>
    public class ChildInformationControl : Control
    {
        #region Data Properties
        /// <summary>
        /// Source List bounded to the ItemsControl
        /// </summary>
        public IList<ChildInformation> Source
        {
            get;
            set;

        }
        #endregion Data Properties
    }
}
