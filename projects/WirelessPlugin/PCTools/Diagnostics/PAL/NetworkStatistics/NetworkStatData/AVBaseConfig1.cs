/*
 * Holds AVBaseConfig1 rows as name and value string pairs, and a WPF Control whose Source property
 * carries a list of those rows.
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
    public class AVBaseConfig1
    {
        #region Properties

        public string AVBaseConfig1_PropertyName { get; set; }
        public string AVBaseConfig1_PropertyValue { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Source is a plain auto-property, not a dependency property, so it raises no change notice:
    /// bindings that already read it will not see a newly assigned list.
    /// </summary>
    public class AVBaseConfig1Control : Control
    {
        /// <summary>
        /// Source List bounded to the ItemsControl
        /// </summary>
        public IList<AVBaseConfig1> Source
        {
            get;
            set;
        } 
    }  
}
