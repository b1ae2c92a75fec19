/*
 * Describes battery rows as strings plus a BitmapImage icon and a NetworkStatsValidationError, and
 * three WPF controls that each hold a list of such rows with a DeviceType and BatteryType string.
 * One row class carries both a plain and an AVBase-prefixed set of fields, so a caller may fill
 * only one set and leave the other null. The three control classes have identical members but are
 * distinct types, so a style keyed on one type does not apply to the others. No logic runs here;
 * every value is set by the caller.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Controls;
//using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.DataModel;
//using WirelessPluginInterface;
//using WirelessPlugin;
//using Honeywell.Firesecurity.NetworkStatistics;
using System.Collections;
namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData
{
    public class BatteryInformation
    {
        #region Properties

        public String BatteryInformation_PropertyName { get; set; }
        public String BatteryInformation_PropertyValue { get; set; }
        public String BatteryInformation_PropertyTooltip { get; set; }
        public String BatteryInformation_Description { get; set; }
        /// <summary>
        /// BitmapImage is a DispatcherObject, so an unfrozen instance can be used only on the
        /// thread that created it. A row holding one should be built on the UI thread or given a
        /// frozen image.
        /// </summary>
        public BitmapImage BatteryInformation_IconIndicator { get; set; }

        //added for networkstatistics tooltip
        public NetworkStatsValidationError BatteryInformation_PropertyValidationError { get; set; }        


        /// <summary>
        /// These fields mirror the group above under the AVBase prefix on the same object, so a
        /// template must bind to the group that the caller actually filled.
        /// </summary>
        public String AVBaseBatteryInformation_PropertyName { get; set; }
        public String AVBaseBatteryInformation_PropertyValue { get; set; }
        public String AVBaseBatteryInformation_PropertyTooltip { get; set; }
        public String AVBaseBatteryInformation_Description { get; set; }
        public BitmapImage AVBaseBatteryInformation_IconIndicator { get; set; }

        //added for networkstatistics tooltip
        public NetworkStatsValidationError AVBaseBatteryInformation_PropertyValidationError { get; set; }        
        
        

        #endregion Properties
    }

    public class BatteryInformationControl : Control
    {
        #region Properties

        public String DeviceType
        {
            get;
            set;
        }

        /// <summary>
        /// Source List bounded to the ItemsControl
        /// </summary>
        public IList<BatteryInformation> Source
        {
            get;
            set;
        }

        public String BatteryType
        {
            get;
            set;
        }


        #endregion
    }

    public class AvBatteryInformationControl : Control
    {
        #region Properties

        public String DeviceType
        {
            get;
            set;
        }

        /// <summary>
        /// Source List bounded to the ItemsControl
        /// </summary>
        public IList<BatteryInformation> Source
        {
            get;
            set;
        }

        public String BatteryType
        {
            get;
            set;
        }


        #endregion
    }

    public class AVBaseBatteryInfoControl : Control
    {
        #region Properties

        public String DeviceType
        {
            get;
            set;
        }

        /// <summary>
        /// Source List bounded to the ItemsControl
        /// </summary>
        public IList<BatteryInformation> Source
        {
            get;
            set;
        }

        public String BatteryType
        {
            get;
            set;
        }


        #endregion
    }
}
