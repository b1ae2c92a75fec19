/*
 * Gathers relative image file paths as string constants in one class. The paths are relative, so
 * the base they resolve against depends on whoever turns them into a Uri.
 */
using System;
//using Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.DataModel;
//using Honeywell.Firesecurity.NetworkStatistics;
//using WirelessPluginInterface;

namespace Honeywell.PCTools.Diagnostics.PAL.NetworkStatistics.NetworkStatData
{
    public class ImagePath
    {
        /// <summary>
        /// Const strings are copied into each assembly that uses them at compile time. After a path
        /// is edited here, callers in other assemblies must be rebuilt to pick it up.
        /// </summary>
        public const String IMG_DETECTOR_BASE = @"Images/GentImages/Detector_fire.png";
        public const String IMG_MODULE_BASE_AVBASE = @"Images/GentImages/MCP_fire_new.png";
        public const String IMG_MODULE_BASE = @"Images/GentImages/MCP_fire.png";
        public const String IMG_BATTERY_PRESENT = @"Images/GentImages/Detector_yellow.png";
        public const String IMG_BATTERY_MISSING = @"Images/GentImages/Detector_low_battery.png";
        public const String IMG_BATTERY_MISSING_WARNING = @"Images/GentImages/temper_fault.png";
        public const String IMG_BATTERY_PRESENT_NEW = @"Images/GentImages/Detector_yellow_new.png";
        public const String IMG_BATTERY_MISSING_NEW = @"Images/GentImages/Detector_low_battery_new.png";
        public const String IMG_BATTERY_MISSING_WARNING_NEW = @"Images/GentImages/temper_fault_new.png";
    }
}
