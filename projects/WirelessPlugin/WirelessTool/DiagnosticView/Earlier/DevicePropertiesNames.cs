/*
 * Gives fixed text keys for one device's properties: its identity and state, up to three parent
 * links and four child links, and values shared by the network. Each link has an address key, a
 * slot key and an RSSI key that differ only in the number at the end. The class is internal and
 * static with only const members, so each value is written into the code that reads it.
 */
#region Import region


#endregion

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Device Properties names.
    /// </summary>
    internal static class DevicePropertiesNames
    {
        /// <summary>
        /// DEVICE_SERIAL_NUMBER and SERIAL_NUMBER are different keys, DeviceSerialNumber and
        /// SerialNumber, so using one in place of the other names a different property.
        /// </summary>
        internal const string DEVICE_SERIAL_NUMBER = "DeviceSerialNumber";
        internal const string SLOT_NUMBER = "SlotNumber";
        internal const string DEVICE_STATE = "DeviceState";
        internal const string DEVICE_TYPE = "DeviceType";
        internal const string NETWORK_STATE = "NetworkState";

        // Parent 1
        internal const string PARENT_ADDRESS_1 = "ParentAddress1";
        internal const string PARENT_SLOT_1 = "ParentSlot1";
        internal const string PARENT_RSSI_1 = "ParentRSSI1";

        // Parent 2
        internal const string PARENT_ADDRESS_2 = "ParentAddress2";
        internal const string PARENT_SLOT_2 = "ParentSlot2";
        internal const string PARENT_RSSI_2 = "ParentRSSI2";

        // Parent 3
        internal const string PARENT_ADDRESS_3 = "ParentAddress3";
        internal const string PARENT_SLOT_3 = "ParentSlot3";
        internal const string PARENT_RSSI_3 = "ParentRSSI3";

        // Child 1
        internal const string CHILD_ADDRESS_1 = "ChildAddress1";
        /// <summary>
        /// Children run to four numbered groups while parents stop at three, so a fifth child would
        /// need a new set of three keys.
        /// </summary>
        internal const string CHILD_SLOT_1 = "ChildSlot1";
        internal const string CHILD_RSSI_1 = "ChildRSSI1";

        // Child 2
        internal const string CHILD_ADDRESS_2 = "ChildAddress2";
        internal const string CHILD_SLOT_2 = "ChildSlot2";
        internal const string CHILD_RSSI_2 = "ChildRSSI2";

        // Child 3
        internal const string CHILD_ADDRESS_3 = "ChildAddress3";
        internal const string CHILD_SLOT_3 = "ChildSlot3";
        internal const string CHILD_RSSI_3 = "ChildRSSI3";

        // Child 4
        internal const string CHILD_ADDRESS_4 = "ChildAddress4";
        internal const string CHILD_SLOT_4 = "ChildSlot4";
        internal const string CHILD_RSSI_4 = "ChildRSSI4";

        // Common to all device
        internal const string SERIAL_NUMBER = "SerialNumber";
        internal const string SUPER_FRAME_DURATION = "SuperFrameDuration";
        internal const string END_LATENCY = "EndLatency";
        internal const string NETWORK_CAPACITY = "NetworkCapacity";
        internal const string FREQUENCY_CHANNEL = "FrequencyChannel";
        internal const string BUILD_NUMBER = "BuildNumber";
        internal const string NETWORK_ID = "NetworkID";
        internal const string DEVICE_COUNT = "DeviceCount";
        internal const string MESH_NETWORK_TYPE = "MeshNetworkType";
        internal const string SLC_ADDRESS = "SLCAddress";
        internal const string NUMBER_OF_NOT_JOINED_DEVICES = "NumberOfNotJoinedDevices";
        /// <summary>
        /// This holds only a key name; the class does nothing to shape the value stored under it.
        /// </summary>
        internal const string NOT_JOINED_DEVICES_COMMA_SEPARATED_INFO = "NotJoinedDevicesCommaSeparatedInfo";
    }
}
