/*
 * Fixed numbers and text for device data in the diagnostic view: a device type, slot and RSSI
 * markers, byte counts, and the command IDs of event and topology packets. All of them are const
 * and internal to the assembly.
 */
#region Imports


#endregion

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Constants related to the Wireless Interfaces.
    /// </summary>
    internal static class ViewConstants
    {
        internal const string GeneratedImagesNamePrefix = "GeneratedImage";
        internal const byte RepeaterDeviceType = 200;
        internal const int INVALID_RSSI_FOR_NOT_JOINED_DEVICES = 127;
        internal const int NUMBER_OF_SERIAL_NUMBER_BYTES = 4;
        internal const string STRING_NULL = null;
        internal const string STRING_EMPTY = "";
        internal const int NUMBER_0 = 0;
        internal const int NUMBER_OF_SCAN_BYTES_PER_NODE = 6;
        /// <summary>
        /// The invalid slot number and the not-joined RSSI both use 127, and the repeater type and
        /// orphan slot both use 200, so a value alone can't show which constant it came from.
        /// </summary>
        internal const int INVALID_SLOT_NUMBER = 127;
        internal const int ORPHAN_DEVICES_SLOT_NUMBER = 200;
        internal const byte INVALID_DEVICE_TYPE = 255;
        internal const byte DEFAULT_RSSI_FOR_SNAPSHOTS = 1;

        internal const int NETWORK_TOPOLOGY_RESPONSE_COMMAND_ID = 66;
        internal const int DEVICE_FOUND_COMMAND_ID = 3;
        /// <summary>
        /// Both device-lost IDs are 255, so they can't be two case labels in one switch, because C#
        /// rejects duplicate case values.
        /// </summary>
        internal const int DEVICE_LOST_COMMAND_ID = 255;
        internal const int MODE_CHANGE_COMMAND_ID = 5;
        internal const int PARENT_LINK_FAILED_COMMAND_ID = 6;
        internal const int CHILD_LINK_FAILED_COMMAND_ID = 7;
        internal const int SLOT_REALIGNMENT_COMMAND_ID = 13;
        internal const int SLOT_REALLOCATION_COMMAND_ID = 19;
        internal const int PARTIAL_LINK_RECOVERY_COMMAND_ID = 25;
        internal const int DEVICE_LOST_WITH_SLOT_INFO_COMMAND_ID = 255;
        internal const int BATTERY_STATUS_EVENT_COMMAND_ID = 26;
        internal const int STATE_CHANGE_REPORTING_EVENT_COMMAND_ID = 8;
        internal const int TROUBLE_MESSAGES_EVENT_COMMAND_ID = 80;
    }
}
