/*
 * Defines a network sync row of name, value and tooltip strings plus a
 * NetworkStatsValidationError, and a WPF Control exposing a list of such rows through Source. No
 * logic runs here.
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
    public class NetworkSyncInformation
    {
        #region Properties

        public string NetworkSyncInformation_PropertyName { get; set; }
        public string NetworkSyncInformation_PropertyValue { get; set; }
        public string NetworkSyncInformation_PropertyTooltip { get; set; }
        
        //added for networkstatistics tooltip
        public NetworkStatsValidationError NetworkSyncInformation_PropertyValidationError { get; set; }
       
        #endregion Properties
    }

    /// <summary>
    /// This class sets no template or default style, so the control draws nothing unless a style
    /// targeting NetworkSyncInformationControl supplies a ControlTemplate.
    /// </summary>
    public class NetworkSyncInformationControl : Control
    {
        #region Data Properties
        /// <summary>
        /// Source List bounded to the ItemsControl
        /// </summary>
        public IList<NetworkSyncInformation> Source
        {
            get;
            set;
            
        }
        #endregion Data Properties
    }
}
