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
    /// One node row; slot and SLC are each held twice, as text to show and as an integer to sort
    /// on.
    /// </summary>
    public class NodeInformation
    {
         #region Properties
        
        public String NodeInformation_PropertyNodeName { get; set; }
        /// <summary>
        /// Serial position of the row, kept apart from the slot and SLC.
        /// </summary>
        public int SlNo { get; set; }
        public String NodeInformation_PropertySlotNumber { get; set; }
        /// <summary>
        /// Integer twin of the slot text; both must be set together or sorting and display
        /// disagree.
        /// </summary>
        public int SortableSlotNumber { get; set; }  // This is required to sort based on decimal(integer) representation and not string
        public String NodeInformation_PropertySLCAddress { get; set; }
        public int SortableSLC { get; set; }  // This is required to sort based on decimal(integer) representation and not string
        public String NodeInformation_PropertySignalStrength { get; set; }        
        public String NodeInformation_PropertyTooltip { get; set; }
        
        //added for networkstatistics tooltip
        public NetworkStatsValidationError NodeInformation_PropertyValidationError { get; set; }
        
        #endregion Properties
    }

    /// <summary>
    /// Template-bound holder for node rows; Source raises no change notice.
    /// </summary>
    public class NodeInformationControl : Control
    {
        #region Data Properties
        /// <summary>
        /// Source List bounded to the ItemsControl
        /// </summary>
        public IList<NodeInformation> Source
        {
            get;
            set;
        }
        #endregion Data Properties
        
    }
}
