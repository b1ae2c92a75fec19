using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Column positions of the network topology table (DefineTopologyTable), under the names the
    /// live-event copy methods (AddRowToDataTable, RefreshDataTable, SaveNewValuesForAVBase) use.
    /// The names without a column of their own in this table stand for the remaining columns, so
    /// that those copies carry them as well.
    /// </summary>
    public enum DT_NwtColIndex
    {
        NwtNodeDlvry_Serial_No = DiagnosticPlugin.NetworkTopologyTableColumns.SLOT_NUMBER,
        NwtSerialNumber = DiagnosticPlugin.NetworkTopologyTableColumns.DEVICE_SERIAL_NUMBER,
        SLC_Station_ID = DiagnosticPlugin.NetworkTopologyTableColumns.SLC_ADDRESS,
        NwtHwModelNum = DiagnosticPlugin.NetworkTopologyTableColumns.DEVICE_TYPE,
        ATTRIBUTE291_PARENT1_V3 = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT1_ADDRESS,
        ATTRIBUTE103_ParentV4_1 = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT1_SLOT,
        RSSI = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT1_RSSI,
        NwtConnectionType = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT1_SLC_ADDRESS,
        ATTRIBUTE292_PARENT2_V3 = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT2_ADDRESS,
        ATTRIBUTE104_ParentV4_2 = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT2_SLOT,
        NwtPlantID = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT2_RSSI,
        NwtConnectedDeviceHpFN = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT2_SLC_ADDRESS,
        NwtMacAddress = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT3_ADDRESS,
        NwtNodeDlvry_Manufacturing_Code = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT3_SLOT,
        NwtNodeDlvry_Location_ID = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT3_RSSI,
        ATTRIBUTE107_ChildParent1 = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD1_ADDRESS,
        ATTRIBUTE108_ChildParent2 = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD2_ADDRESS,
        ATTRIBUTE109_ChildParent3 = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD3_ADDRESS,
        ATTRIBUTE110_ChildParent4 = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD4_ADDRESS,
        ATTRIBUTE134_CkdPrntParent1 = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD1_SLOT,
        ATTRIBUTE135_CkdPrntParent2 = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD2_SLOT,
        ATTRIBUTE136_CkdPrntParent3 = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD3_SLOT,
        ATTRIBUTE137_CkdPrntParent4 = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD4_SLOT,
        FWRevision = DiagnosticPlugin.NetworkTopologyTableColumns.FIRMWARE_REVISION,
        NodeBatteryStatus = DiagnosticPlugin.NetworkTopologyTableColumns.BATTERY_LIFE,
        NwtFwRevNum = DiagnosticPlugin.NetworkTopologyTableColumns.SOFTWARE_REVISION,
        SlcPassThruBytes = DiagnosticPlugin.NetworkTopologyTableColumns.TROUBLE_STATUS,
        NwtConnectedDeviceTag = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD5_ONWARDS_CSV,
        AVBaseBatteryInfo = DiagnosticPlugin.NetworkTopologyTableColumns.AVBASE_BATTERY,
        AVBaseConfig1 = DiagnosticPlugin.NetworkTopologyTableColumns.AVBASE_CONFIG1,
        AVBaseConfig2 = DiagnosticPlugin.NetworkTopologyTableColumns.AVBASE_CONFIG2,
        NwtHwRevNum = DiagnosticPlugin.NetworkTopologyTableColumns.HW_REVISION
    }

    /// <summary>
    /// Topology table columns read by the parent/child counters: the slot columns of a device's
    /// parents and children (127 in them means no link, see MaxRSSIRange.INVALID).
    /// </summary>
    public enum ListColoums
    {
        SLOT = DiagnosticPlugin.NetworkTopologyTableColumns.SLOT_NUMBER,
        SLC_ADDRESS = DiagnosticPlugin.NetworkTopologyTableColumns.SLC_ADDRESS,
        PRIMARY_PARENT_NICK_NAME = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT1_SLOT,
        SECONDARY_PARENT_NICK_NAME = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT2_SLOT,
        TERTIARY_PARENT_NICK_NAME = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT3_SLOT,
        CHILD_1_NICK_NAME = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD1_SLOT,
        CHILD_2_NICK_NAME = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD2_SLOT,
        CHILD_3_NICK_NAME = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD3_SLOT,
        CHILD_4_NICK_NAME = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD4_SLOT
    }

    /// <summary>
    /// The value a parent or child slot column holds when there is no link there.
    /// </summary>
    public enum MaxRSSIRange
    {
        INVALID = 127
    }

    /// <summary>
    /// Topology table column that records whether a device was precommissioned, retrieved or both
    /// (DiagnosticsGlobal.strFoundInBoth, strNotPrecommissionedButFound, ...).
    /// </summary>
    public enum NetworkTopologyColumnNumbers
    {
        NOT_IN_NETWORK_TOPOLOGY = DiagnosticPlugin.NetworkTopologyTableColumns.PRECOMMISSIONED
    }

    /// <summary>
    /// Radio battery codes (low nibble of the battery byte), in the order the properties panel
    /// shows them (DiagnosticPlugin.PropertiesWindow.cs): -1 is "-", 0 "Low", 1 "Less than 6 months", ...
    /// </summary>
    public enum BatteryLifeMessages
    {
        NONE = -1,
        LOW = 0,
        LESSTHAN_6_MONTHS,
        MORE_THAN_6_MONTHS,
        TWO_YEARS,
        LESS_THAN_4,
        MORE_THAN_4___LESS_THAN_8,
        MORE_THAN_8___LESS_THAN_12,
        MORE_THAN_12___LESS_THAN_16,
        MORE_THAN_16___LESS_THAN_20,
        MORE_THAN_20___LESS_THAN_24,
        MORE_THAN_24___LESS_THAN_28,
        MORE_THAN_28___LESS_THAN_32,
        MORE_THAN_32___LESS_THAN_36,
        MORE_THAN_36
    }

    /// <summary>
    /// Node types the canvas decorators leave without a battery icon. Only AVBASE is a value
    /// GetNodeTypeValueFromString gives; the others are numbers it never gives.
    /// </summary>
    public enum NodeTypeEnum : byte
    {
        AVBASE = (byte)NodeType.AVBase,
        AVSTARTER = 0xF1,
        WDM = 0xF2,
        CONTROLLER = 0xF3,
        UI = 0xF4
    }

    /// <summary>
    /// Topology table columns under the names the earlier copy's entity-reading methods
    /// (ReadEntitiesValuesIntoDatatable and the methods it calls) use.
    /// </summary>
    public enum enDiagnosticColumn
    {
        SlotNumber = DiagnosticPlugin.NetworkTopologyTableColumns.SLOT_NUMBER,
        FieldDeviceSerialNumber = DiagnosticPlugin.NetworkTopologyTableColumns.DEVICE_SERIAL_NUMBER,
        SLCAddress = DiagnosticPlugin.NetworkTopologyTableColumns.SLC_ADDRESS,
        NodeType = DiagnosticPlugin.NetworkTopologyTableColumns.DEVICE_TYPE,
        Parent1SerialNumber = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT1_ADDRESS,
        Parent1SlotNumber = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT1_SLOT,
        Parent1RSSIValue = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT1_RSSI,
        Parent2SerialNumber = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT2_ADDRESS,
        Parent2SlotNumber = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT2_SLOT,
        Parent2RSSIValue = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT2_RSSI,
        Parent3SerialNumber = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT3_ADDRESS,
        Parent3SlotNumber = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT3_SLOT,
        Parent3RSSIValue = DiagnosticPlugin.NetworkTopologyTableColumns.PARENT3_RSSI,
        Child1SerialNumber = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD1_ADDRESS,
        Child2SerialNumber = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD2_ADDRESS,
        Child3SerialNumber = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD3_ADDRESS,
        Child4SerialNumber = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD4_ADDRESS,
        Child1SlotNumber = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD1_SLOT,
        Child2SlotNumber = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD2_SLOT,
        Child3SlotNumber = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD3_SLOT,
        Child4SlotNumber = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD4_SLOT,
        Child1RSSIValue = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD1_RSSI,
        Child2RSSIValue = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD2_RSSI,
        Child3RSSIValue = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD3_RSSI,
        Child4RSSIValue = DiagnosticPlugin.NetworkTopologyTableColumns.CHILD4_RSSI,
        BatteryLife = DiagnosticPlugin.NetworkTopologyTableColumns.BATTERY_LIFE,
        NumberOfNotJoinedDevices = DiagnosticPlugin.NetworkTopologyTableColumns.NUMBER_OF_NOT_JOINED_DEVICES,
        NotJoinedDevicesCommaSeparatedInfo = DiagnosticPlugin.NetworkTopologyTableColumns.NOT_JOINED_DEVICES_COMMA_SEPARATED_INFO,
        DeviceCount = DiagnosticPlugin.NetworkTopologyTableColumns.DEVICE_COUNT,
        MeshNetworkType = DiagnosticPlugin.NetworkTopologyTableColumns.MESH_NETWORK_TYPE,
        BuildNumber = DiagnosticPlugin.NetworkTopologyTableColumns.BUILD_NUMBER
    }

    /// <summary>
    /// Topology table columns the earlier copy's slot lookup reads by name (GetSlotNumberFromSerialNumber).
    /// </summary>
    public static class NetworkTopologyTableIndices
    {
        public const int SLOT_NUMBER = (int)DiagnosticPlugin.NetworkTopologyTableColumns.SLOT_NUMBER;
        public const int SERIALNO_DISPLAY = (int)DiagnosticPlugin.NetworkTopologyTableColumns.DEVICE_SERIAL_NUMBER;
    }

    /// <summary>
    /// The slot number that stands for "no slot": the value the parent and child slot columns
    /// hold where there is no link (MaxRSSIRange.INVALID).
    /// </summary>
    public static class GlobalConstants
    {
        public const int DISCONNECT_SLOTNUMBER = (int)MaxRSSIRange.INVALID;
    }
}
