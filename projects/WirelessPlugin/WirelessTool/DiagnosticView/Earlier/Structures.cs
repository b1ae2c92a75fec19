#region Imports


#endregion

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Structure to store the display properties of a device.
    /// </summary>
    public struct DisplayPropertiesValues
    {
        /// <summary>
        /// Every field holds display text rather than a raw value, so the text can go straight into
        /// the properties grid.
        /// </summary>
        public string strSlotNumber;
        public string strMaxHopCount;
        public string strDeviceState;
        public string strDeviceType;
        public string strNetworkState;
        public string strBatteryLife;
        public string strBatteryNewString;
        public string strMeshNetworkType;
        public string strDeviceCount;
        public string strDeviceLabel;
        public string strSerialNumber;
        public string strSLCAddress;

        //Common to the network
        public string strSuperFrameDuration;
        public string strEndToEndLatency;
        public string strNetworkCapacity;
        public string strFrequencyChannels;
        public string strBuildNumber;
        public string strNetworkID;

        //First Parent Info
        public string strParent1Address;
        public string strParent1Slot;
        public string strParent1RSSI;

        //Second Parent Info
        public string strParent2Address;
        public string strParent2Slot;
        public string strParent2RSSI;

        //Third Parent Info
        public string strParent3Address;
        public string strParent3Slot;
        public string strParent3RSSI;

        //First Child Info
        public string strChild1Address;
        public string strChild1Slot;
        public string strChild1RSSI;

        //Second Child Info
        public string strChild2Address;
        public string strChild2Slot;
        public string strChild2RSSI;

        //Third Child Info
        public string strChild3Address;
        public string strChild3Slot;
        public string strChild3RSSI;

        //Fourth Child Info
        public string strChild4Address;
        public string strChild4Slot;
        public string strChild4RSSI;
    }

    /// <summary>
    /// Structure to store the properties that are common in a mesh network.
    /// </summary>
    public struct CommonProperties
    {
        /// <summary>
        /// The network-wide subset of DisplayPropertiesValues, plus the LRT status.
        /// </summary>
        public string strLRTStatus;
        public string strNetworkState;
        public string strSuperFrameDuration;
        public string strEndToEndLatency;
        public string strNetworkCapacity;
        public string strFrequencyChannels;
        public string strNetworkID;
        public string strDeviceCount;
        public string strMeshNetworkType;
        public string strBuildNumber;
    }

    /// <summary>
    /// Shows which operation the history retrieval is being done for.
    /// </summary>
    public enum ReuseRetrieveHistoryCode
    {
        NONE,
        SNAPSHOTS,
        RETRIEVE_HISTORY,
    }

    /// <summary>
    /// Structure for network mesh type
    /// </summary>
    public enum MeshNetworkType { CLASSA, CLASSB, NONE, MESH2MESH_NU, MESH2MESH_UNOPTIMISED, MESH2MESH_SINGLE, MESH2MESH_OPTIMISED, DISCOVERY, ZIGBEE250, Geo, Dynamic, HART, ExternallyManaged, LINEARMESH, S_SERIES, FibreOptic, V3, ISA100 };

    /// <summary>
    /// Basic information regarding the potential parents..
    /// </summary>
    public struct PotentialParents
    {
        /// <summary>
        /// Held as a byte, while the slot constants in ViewConstants are declared as int.
        /// </summary>
        public byte nParentSlotNumber;
        public int nAvailableNumberOfChildrenSlots;
    }

    /// <summary>
    /// Values start at 1, so a default value of 0 matches no named member.
    /// </summary>
    public enum TroubleMessages
    {
        TAMPER_TROUBLE = 1,
        JAMMING_TROUBLE = 2,
        LOW_BATTERY_TROUBLE = 3,
        FIRE_DEACTIVATION = 4,
        // The troubles DiagnosticView's event parser also names, numbered on from the ones above.
        AV_BATTERY_TROUBLE = 5,
        CLASS_A_FAULT = 6,
        DUPLICATE_ADDRESS = 7,
        WEAK_LINKS = 8
    }
}
