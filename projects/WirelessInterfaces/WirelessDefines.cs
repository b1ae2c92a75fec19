using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Honeywell.WirelessTool.WirelessInterfaces
{
    /// <summary>
    /// Specifying various type of information to be displayed in main view(s).
    /// </summary>
    public enum ViewType
    {
        /// <summary>
        /// Explicit values are fixed so a stored or compared view number keeps its meaning. Entries
        /// after None (PreComm, Diagnostic, SiteSurvey) add further views beside the earlier ones
        /// rather than replacing them.
        /// </summary>
        WELCOME = 0,
        SITE_SURVEY = 1,
        PROFILE_ASSIGNMENT = 2,
        MESH_CONFIGURATION = 3,
        SYSTEM_DIAGNOSTICS = 4,
        DEVICE_UDPATE = 5,
        TABULAR_TOPOLOGY_FOR_ALPHA2 = 6,
        BACKGROUND_SCAN = 7,
        None = 8,
        PreComm = 9,
		Diagnostic = 10,
        SiteSurvey = 11,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        Wireless = 12,
        PROFILE_VIEW = 13,
        Diagnostics = 14,
        Connectivity = 15,
        RapidCommissioningView = 16,
        DiagnosticView = 17,
        DIAGNOSTIC_TOOLS = 18,
        PLANNING = 19,
        PRECOMM = 20,
        NONE = 21,
        WIRELESS_VIEWS = 22,
        DIAGNOSTIC_ALPHA3 = 23,
        PRECOMMISSION = 24,
        DIAGNOSTIC = 25,
        SITESURVEY = 26,
        PROFILEASSIGNMENT = 27,
        MESHCONFIGURATION = 28,
        DEVICEUPDATE = 29,
        NETWORKSTAT = 30,
        SITESURVEY_ALPHA3 = 31
    }

    /// <summary>
    /// View request type.
    /// </summary>
    public enum ViewRequestType
    {
        /// <summary>
        /// None is zero, so a default ViewRequestType value means no request.
        /// </summary>
        None = 0,
        ChangeView = 1,
        CloseView = 2,
        ValidateNodePassword = 3,
        CreateNewCommManager = 4,
        CreateNewConfigManager = 5,
        UserAuthentication = 6,
        FirmwareVersion = 7,
        OpenNodeScanWindow = 8,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        ShowViewRequest = 9,
        ScanNode = 10,
        Lost = 11,
        RcForDiagView = 12,
        ScanNetworks = 13,
        AuthenticatePassword = 14,
        NEW = 15,
        NONE = 16,
        START_SCANNING_REQUEST_EVENT = 17,
        AUTHENTICATE_NODE_EVENT = 18,
        SWITCHVIEW = 19,
        AUTHENTICATION = 20,
        FIRMWAREVERSION = 21,
        CLOSEREQUEST = 22,
        SCAN = 23
    }

    /// <summary>
    /// HistoryAck is zero while status and response use 0x3E and 0x3F, so the members are not a
    /// running sequence and must keep these exact values.
    /// </summary>
    public enum HistoryData
    {
        //DONT DISTURB ENUMERATOR SEQUENCE
        HistoryAck = 0,
        HistoryStatus = 0x3E,
        HistoryResonse = 0x3F,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        BLACK_BOX_DATA = 0x40,
        FORMAT = 0x41,
        HeartBeartMessagePool = 0x42,
        SnapshotStatus = 0x43,
        snapshotdata = 0x44
    }

    /// <summary>
    /// To specify the brand of the tool 
    /// </summary>

    public enum FireBrand
    {
        /// <summary>
        /// Unkown is zero, so a default FireBrand value reads as unknown. The value 8 is not used
        /// here, and there is a jump from 0xA to 0xCB.
        /// </summary>
        NOTIFIER = 1,
        ZENVEFEN = 2,
        GW_ELVATRO = 3,
        IXDAREN = 4,
        JALBERIO = 5,
        HONEYWELL = 6,
        BRARANIX = 7,
        Unkown = 0,
        CYVOVO = 9,
        /// <summary>
        /// The Description text gives the name with a space, which the member name cannot hold.
        /// </summary>
        [Description("SYSTEM SENSOR")]
        SYSTEM_SENSOR = 0xA,

        /// <summary>
        /// EVLAREN and DALLAVIA have the same values as in ToolsBrand, so these two can be cast
        /// between the enums without a change in value.
        /// </summary>
        EVLAREN = 0xCB,
        DALLAVIA = 0xCC,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        GENERAL = 205,
        INTELLISYS = 206,
        GAMEWELL = 207,
        SILENT_KNIGHT = 208,
        SENTROL = 209,
        CERBERUS_PYROTRONICS = 210,
        FE200 = 211,
        ES210 = 212,
        XANOLINK = 213,
        XANOSENSE = 214,
        UNKNOWN = 215,
        FIRELITE = 216,
        KNIGHT = 217,
        JCI = 218,
        HON = 219,
        ADT = 220,
        FARENHYT = 221,
        FIKE = 222,
        TRIGA = 223,
        SIMPLEX = 224,
        SECURIFIRE = 225,
        GAMEWELLFCI = 226,
        FIRERAY = 227,
        FIREWARE = 228,
        EST3 = 229,
        EESCO = 230,
        EST3X = 231,
        XLS3 = 232
    }
    /// <summary>
    /// To specify the brand of the tool 
    /// </summary>
    public enum FireBrandNEW
    {
        /// <summary>
        /// The numbers here differ from FireBrand for the same names, so converting between the two
        /// enums must go by name and never by a plain cast.
        /// </summary>
        Unkown = 0,
        NOTIFIER = 0x82,
        ZENVEFEN = 0x8C, 
        GW_ELVATRO = 0xB4,
        IXDAREN = 0xC9, 
        JALBERIO = 0x96, 
        HONEYWELL = 0xA0,
        BRARANIX = 0xAA,
        CYVOVO = 0xC8,
    }
    /// <summary>
    ///  Used for selction of the first all two combo boxes in Fire panel selction screen(which can edit default data which is loaded from an xml)
    ///  (Can't use KeyDatabaseValueDisplayValue structure as used because it has the bool field which is no use for teh 'firePanelBrandConfig' deafult list)
    /// </summary>
    public struct FirePanelBrandConfig
    {
        /// <summary>
        /// One brand entry together with the list of panel types that belong to it.
        /// </summary>
        public KeyDatabaseValueDisplayValue kdvdvFirePanelBrand;
        public List<KeyDatabaseValueDisplayValue> lstPanelTypes;
    }

    /// <summary>
    /// Key, database value and display value of a selectable item.
    /// </summary>
    public struct KeyDatabaseValueDisplayValue
    {
        /// <summary>
        /// One item with a numeric key, a value for storage and a text for display. bIsDefault
        /// marks the item selected first.
        /// </summary>
        public int nKey;
        public string strDatabaseValue;
        public string strDisplayValue;
        public bool bIsDefault;
    }

    /// <summary>
    /// Specifies the device type of a binary
    /// </summary>
    public enum FirmwareBinDeviceType
    {
        /// <summary>
        /// No explicit values are given, so members are numbered from 0 in the order written.
        /// Reordering them changes any stored number.
        /// </summary>
        Gateway,
        Device,
        DisplayDriver,
        USBAdapter,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        Node = 4
    }

    /// <summary>
    /// Specifies the type of a binary
    /// </summary>
    public enum FirmwareBinType
    {
        RF = 0,
        SLC = 1,
        SBUS = 2,
        SP3T = 3,
        SP4T = 4,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        GatewayRF = 5,
        GatewaySLC = 6,
        DeviceSP3T = 7,
        DeviceSP4T = 8,
        DisplayDriverSBUS = 9
    }

    // modified according to gateway configuration values
    /// <summary>
    /// Gateway Wireless Enabled Model
    /// </summary>
    public enum GatewayWirlessEnabledMode
    {
        /// <summary>
        /// The Description texts carry the wording shown for each mode. The values 0 to 2 follow
        /// the gateway configuration values.
        /// </summary>
        [Description("Non Wireless Enabled Mode")]
        LegacyMode = 0,
        [Description("WEP for SWIFT 2.0 panels")]
        SWITFT_2 = 1,
        [Description("WEP for SWIFT 3.0 panels")]
        SWITFT_3 = 2,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        WLESS_MODE_OFF = 3,
        WLESS_MODE_BROADCAST = 4,
        WLESS_MODE_CLUSTERING = 5
    }

    /// <summary>
    /// Grid view common element list.
    /// </summary>
    public enum GridElements
    {
        /// <summary>
        /// The numbering starts at 2, so these values do not match zero-based positions unless
        /// columns 0 and 1 are held by something else.
        /// </summary>
        SLCAddress = 2,
        /// <summary>
        /// The type of device.
        /// </summary>
        DeviceType = 3,
        /// <summary>
        /// Indicate various stages a network is In
        /// </summary>
        DeviceState = 4,
        SerialNumber = 5,
        /// <summary>
        /// Connection in Modem or Repeater
        /// </summary>
        ConnectionType = 6,
        /// <summary>
        /// The mesh id.
        /// </summary>
        MeshID = 7,
        NoOne = 8,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        LOGONGATEWAY = 9,
        DEVICETYPE = 10,
        DEFAULT = 11,
        DEVICENAME = 12,
        FREQUENCY = 13,
        POWERSTATUS = 14,
        SIGNALSTRENGTH = 15

    }

    /// <summary>
    /// Each Description holds a label, then a comma, then an expected duration, for example "30
    /// minutes" or "Unknown". Any code that splits this text depends on that comma.
    /// </summary>
    public enum M2MSyncStateMode
    {
        [Description("Mesh to Mesh sync not initiated, Unknown")]
        M2M_STATE_UNKNOWN,
        [Description("Gateway is in the process of Mesh Restructuring, 30 minutes")]
        MESH_OPTIMIZATION_PENDING,
        [Description("Multiple gateways Scanning is in Progress, 25 minutes")]
        MGW_SCAN_PENDING,
        [Description("Mesh to Mesh Scanning is in Progress, 16 minutes")]
        M2M_SYNC_SCAN_PENDING,
        [Description("Mesh to Mesh Synchronization is in progress, 8 minutes ")]
        M2M_SYNC_ALGO_RUN,
        [Description("Mesh to Mesh Synchronization Completed - Master, 0 minutes")]
        M2M_MASTER,
        [Description("Mesh to Mesh Synchronization Completed - Slave, 0 minutes")]
        M2M_SLAVE,
        /// <summary>
        /// This Description contains a comma inside the label, so splitting on the first comma
        /// would cut the label short.
        /// </summary>
        [Description("Trouble in Gateways Synchronization – Check Network Statistics for More information, Unknown")]
        M2M_SYNC_TROUBLE,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        InProgress = 8,
        OFF_NONE = 9,
        ON_SEARCHING = 10,
        ON_SCHEDULE_EXCHANGE = 11,
        ON_SOFTWARE_EXCHANGE = 12,
        ON_SYNCED = 13,
        OFF_LOST_SYNC = 14,
        OFF_LEFT_NETWORK = 15,
        OFF_FIELD_LOCK_OUT = 16,
        Mesh_ReStructuring = 17,
        Scanning_ForNeighbouringWirelessN_w = 18,
        Master_SlaveRole_Scanning = 19,
        Scanning_BackOff = 20
    }

    public enum M2MLastSyncLostReason
    {
        [Description("Invalid")]
        INVALID,
        [Description("Mesh to Mesh link lost")]
        M2M_LINKLOST,
        [Description("Mode change of the own network")]
        M2M_MESHFORM,
        [Description("Mesh to Mesh bridge device drop")]
        M2M_BRIDGE_DEV_DROP,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        MESH2MESH_NET_SIGNAL = 4,
        MESH2MESH_NET_TIMING = 5,
        MESH2MESH_NET_MASTER_BCN_CHAIN = 6,
        MESH2MESH_NET_NU = 7
    }

    /// <summary>
    /// Magnet lock status
    /// </summary>
    public enum MagnetLockStatus
    {
        /// <summary>
        /// LOCKED is 1 and UNLOCKED is 0, so a default value reads as unlocked, not as UnKnown.
        /// </summary>
        LOCKED = 1,
        UNLOCKED = 0,
        MagnetVerified = 2,
        PasswordVerified = 3,
        UnKnown = 4,
        // Named by the parts that use this enum. The names the code compares with a gateway's
        // magnet lock status (two bits of its scan record) stand for those values; CONFIRMED is
        // numbered to be unique here.
        MAGNET_ACTIVATION_TO_RESET = MagnetVerified,
        Authenticated = LOCKED,
        NotAuthenticated = UNLOCKED,
        CodeLocking = PasswordVerified,
        MagnetUnLocking = MagnetVerified,
        CONFIRMED = 10
    }

    /// <summary>
    /// Mesh to mesh network type
    /// </summary>
    public enum Mesh2MeshNetworkType
    {
        [Description("Invalid")]
        INVALID,
        [Description("Master")]
        MASTER,
        [Description("Parent")]
        PARENT,
        [Description("Slave")]
        SLAVE,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        MESH2MESH_OPTIMISED = 4,
        MESH2MESH_UNOPTIMISED = 5,
        MESH2MESH_SINGLE = 6,
        MESH2MESH_NU = 7
    }

    public enum NetworkSnapshotsPacketType
    {
        NONE,
        ACK_NACK,
        STATUS,
        RESPONSE,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        FORMAT = 4,
        BLACK_BOX_DATA = 5,
        REMOTE_HOP_TABLE = 6
    }

    /// <summary>
    /// Network status
    /// </summary>
    public enum NetworkStatus
    {
        [Description("Invalid")]
        INVALID,
        /// <summary>
        /// The members without explicit values count up from INVALID = 0, so FACTORY_FRESH is 1 and
        /// INVALID_NEW is 11. Inserting a member would shift every value after it.
        /// </summary>
        [Description("Factory Fresh")]
        FACTORY_FRESH,//1
        [Description("Pre Commisioning")]
        PRECOMM,
        [Description("Commisioning")]
        COMMISSIONING,
        [Description("Mesh Optimization")]
        MESH_OPTIMIZATION,
        [Description("Normal")]
        NORMAL,
        [Description("Rescue")]
        RESCUE,
        [Description("Silence")]
        SILENCE,
        [Description("Collapse")]
        COLLAPSE,
        [Description("Service Mode")]
        SERVICE_MODE,
        [Description("Factory Default")]
        FACTORY_DEFAULT,
        [Description("Invalid New")]
        INVALID_NEW,
        /// <summary>
        /// 0xFE and 0xFF sit well above the regular states. They mark refusals of a mode change,
        /// not states of the network.
        /// </summary>
        [Description("In Alarm")]
        SYSTEM_IN_ALARM_MODE_CHANGE_NOT_PERMITTED = 0xFE,
        [Description("Change Not Permitted")]
        MODE_CHANGE_NOT_PERMITTED = 0xFF,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        STABLE = 256,
        BLINDMODE = 257,
        SEARCHING = 258,
        JOININGNETWORK = 259,
        NORMAL_MODE_GATEWAY = 260,
        COMMISSIONING_GATEWAY = 261,
        NORMAL_MODE = 262

    }

    /// <summary>
    /// Node state (handset specific)
    /// </summary>
    public enum NodeState
    {
        /// <summary>
        /// FactoryFresh through SLOTREJECTED count up from 1 to 10, then values jump to 11, 13 and
        /// 100. A scanned node's state is the low 4 bits of its scan record (0 to 15), so the
        /// states the pre-commissioning view acts on (FN_PRECOMMISSIONED, FN_COMMISSIONED,
        /// FN_OPERATIONAL) take the free values 12, 14 and 15.
        /// </summary>
        Unknown = 0,
        FactoryFresh,
        COMMISSIONING,
        MESH_OPTIMIZATION,
        RESCUE,
        NORMAL,
        ACTIVESCAN,
        BOATLOADER,
        DISTRIBUTOR,
        PROFILEASSIGNEDTAMPER,
        SLOTREJECTED,
        SITESURVEYPENDING = 11,
		MU_APP_MODE_TOOL = 13,
        PreCommissioned = 100,
        // Named by the parts that use this enum. A name the code compares with a state read from
        // a device (scan record, live events, properties) stands for that state under its number
        // (its labels and where the code sets it tell which); the others are numbered to be
        // unique here.
        Invalid = 101,
        Indelible = 102,
        Factory = FactoryFresh,
        Commissioning = COMMISSIONING,
        Optimization = MESH_OPTIMIZATION,
        Normal = NORMAL,
        Rescue = RESCUE,
        NotSet = 108,
        PreConfigurableState = FN_PRECOMMISSIONED,
        FN_PRECOMMISSIONED = 12,
        FN_COMMISSIONED = 14,
        FN_OPERATIONAL = 15,
        FN_FACTORYFRESH = FactoryFresh,
        NEW = 114,
        TESTED = 115,
        DOWN = 116,
        PreAllocated = 117,
        DeviceRescue = RESCUE,
        RDLDTimeOut = 119,
        COMMISSIONING_MODE = COMMISSIONING,
        FACTORY_FRESH = FactoryFresh,
        MESH_RESTRUCTURING = MESH_OPTIMIZATION,
        NORMAL_MODE = NORMAL,
        PROFILE_ASSIGNED = PROFILEASSIGNEDTAMPER,
        eRunMode = 125,
        eBackUpLink = 126,
        NONE = 127,
        eCommMode = 128,
        PRE_ALLOCATION = 129,
        BOOTLOADER = BOATLOADER,
        PROFILE_ASSIGNED_OR_TAMPER = PROFILEASSIGNEDTAMPER,
        REJECTED = SLOTREJECTED,
        SITE_SURVEY_PENDING = SITESURVEYPENDING,
        ActiveScan = ACTIVESCAN,
        Working = SITESURVEYPENDING,
        ScanUpdate = ACTIVESCAN,
        LiveInBootLoaderMode = BOATLOADER,
        READY = 138,
        IN_RANGE = 139,
        UNKNOWN = Unknown,
        OUT_OF_RANGE = 141,
        REGULUAR = 142,
        COMMISSIONED = FN_COMMISSIONED,
        ERASED = FactoryFresh,
        Mesh_Link_Test = 145,
        FACTORY_MODE = FactoryFresh,
        SCAN_MODE = COMMISSIONING,
        OPTIMIZATION = MESH_OPTIMIZATION,
        TAMPER_MODE = PROFILEASSIGNEDTAMPER,
        RESCUE_MODE = RESCUE,
        REJECT_MODE = SLOTREJECTED,
        SITE_SURVEY = SITESURVEYPENDING,
        ACTIVE_SCAN = ACTIVESCAN,
        MeshUpdated = 154,
        ReadyToRunProfile = 155,
        Connected = 156,
        Active = 157,
        SemiActive = 158,
        Inactive = 159,
        Listening = 160,
        NotPrecommissioned = 161,
        CommissioningMode = COMMISSIONING,
        FactoryDefault = FactoryFresh,
        MeshRestructuring = MESH_OPTIMIZATION,
        NormalMode = NORMAL,
        ProfileAssigned = PROFILEASSIGNEDTAMPER,
        Commissioned = 167,
        Bootloader = BOATLOADER,
        NoProfile = 169,
        SYNC_SEARCH = 170,
        PERSISTENCE = 171,
        Factory_Default = FactoryFresh,
        GatewayBootMode = 173,
        OrphanGateway = 174,
        Meshed = 175,
        InProgressState = 176
    }

    /// <summary>
    /// Node status
    /// </summary>
    public enum NodeStatus
    {
        Unknown = 0,
        NodeAdded = 1,
        NodeLost = 2,
        NodeRejoin = 3,
        BatteryLow = 4
    }

    /// <summary>
    /// Node types/Hardware type
    /// </summary>
    public enum NodeType
    {
        
        /// <summary>
        /// The implicit members count up from the last explicit value, so MonitorModule is 0x43
        /// (67). Output through Unknown follow DisplayDriver as 0x66 to 0x6A.
        /// </summary>
        InvalidDevice = 0,
        Gateway,
        Detector,
        LCD_UI_Prev,
        SounderStrobe,
        MCP,
        Strobe,
        DorverexDetector,
        HeatDetector = 0x10,
        SiteSurvey = 0x14,
        PhotoDetector = 0x24,
        PhotoHeatDetector = 0x42,
        /// <summary>
        /// MonitorModule is 67, just below the explicitly numbered RelayModule (69), GatewayN (70),
        /// AVBase (71) and SyncModule (72).
        /// </summary>
        MonitorModule,
        SyncModule = 72,
        AVBase = 71,
        RelayModule = 69,
        GatewayN = 70,
        AcclimateDetector = 76,
        USBAdapter = 0x63,
        DisplayDriver = 0x65,
        /// <summary>
        /// Output is 0x66 because it follows DisplayDriver (0x65). Adding a member before it would
        /// renumber Output, Sounder, Orphan, NewDeviceRetrievedButNotPrecommissioned and Unknown.
        /// </summary>
        Output,
        Sounder,
        Orphan,
        NewDeviceRetrievedButNotPrecommissioned,
        Unknown,
        Repeater = 200,
        Pull = 123,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        REPEATER = 0x08,
        BLACK_BOX = 0x09,
        InvalidNodeType = 0x0A,
        Valve = 0x0B,
        PCAdapter = 0x0C,
        EVOH = 0x0D,
        DORVEREX = 0x0E,
        PHYSICAL_GATEWAY = 0x0F,
        WIRELESSOUTPUT = 0x11,
        WIRELESSSOUNDER = 0x12,
        SOUNDERSTROBE = 0x13,
        STROBE = 0x15,
        USB_ADAPTER = 0x16,
        SITESURVEY = 0x17,
        LCD_UI = 0x18,
        Null = 0x19,
        LoopRangeTester = 0x199,
        MultiDetector = 0x19A,
        Unit = 0x19B,
        SounderBeacon = 0x19C,
        PulseSounder = 0x19D,
        LCDUI = 0x1F,
        HFNode = 0x21,
        Sniffer = 0x22,
        LinkTest = 0x23,
        NAC = 0x25,
        Meter = 0x26,
        DisplayUnit = 0x27,
        FNM225A = 0x28,
        GATEWAYDEVICE = 0x29,
        LRT = 0x2A,
        DETECTOR = 0x2B,
        CALL_POINT = 0x2C,
        SB9 = 0x2D,
        SOUNDER = 0x2E,
        SPECIAL = 0x2F,
        ORPHAN = 0x30,
        NEW = 0x31,
        UNKNOWN = 0x32,
        RepeaterDevice = 0x33,
        NA = 0x34,
        DORVEREX_DETECTOR = 0x35,
        OUTPUT = 0x36,
        SOUNDER_STROBE = 0x37,
        INVALID = 0x38,
        Monitor = 0x39,
        Relay = 0x3A,
        Photo = 0x3B,
        SENSOR = 0x3C,
        SYNC_MODULE = 0x3D,
        IoDetector = 0x3E,
        Invalid = 0x3F,
        LCD_TYPE = 0x40,
        RelayMonitor = 0x41,
        SounderMonitor = 0x44,
        Heat = 0x49,
        PhotoHeat = 0x4A,
        SAGE_1 = 0x4B,
        SAGE_2 = 0x4D,
        Sensor_Gateway = 0x4E,
        SENSOR_PARTIAL = 0x4F,
        UAP_PAGER = 0x50,
        UAP_IDC_PAGER = 0x51,
        UAP_NOTIFY_PAGER = 0x52,
        UAP_STROBE_LIGHT = 0x53,
        UAP_PHONE = 0x54,
        ISA100Gateway = 0x55,
        UAP_VALVE = 0x56,
        UAP_ORION = 0x57,
        UAP_ORION_VALVE = 0x58,
        UAP_UDC_VALVE = 0x59,
        UAP_ORION_PRIME_ALPHA = 0x5A,
        UAP_AUDIBLE_ALARM = 0x5B,
        UAP_VOICE = 0x5C,
        HART = 0x5D,
        UAP_SCAN_LINK = 0x5E,
        UAP_BACLINK = 0x5F,
        UAP_ORION_PRO_ALPHA = 0x60,
        UAP_SCAN_LINK_2 = 0x61,
        SITE_SURVEY = 0x62,
        ORPHAN_DEVICE = 0x64,
        GATEWAY = 0x6B,
        HostLink = 0x6C,
        OpticalDetector = 0x6D,
        WaterFlow = 0x6E,
        ManualCallPoint = 0x6F,
        Siren = 0x70,
        IDC8 = 0x71,
        OpticalHeatDetector = 0x72,
        Unknown_Python = 0x196,
        NonUniqueDeviceSearch = 0x197,
        PeerToPeerSlot = 0x198,
        CLIP = 0x76,
        DCT_C = 0x77,
        CSD = 0x78,
        CPD = 0x79,
        SS = 0x7A,
        Device = 0x7C,
        SCT = 0x7E,
        R5ButtonGW = 0x7F,
        R6ButtonGW = 0x80,
        SmartRepeater = 0x81,
        SystemMirror = 0x82,
        Smart_Amplifier = 0x83,
        SmartDiscConverter = 0x84,
        SVD = 0x85,
        WirelessGateway = 0x86,
        ConfiguredWirelessGateway = 0x87,
        ConfiguredOPCWirelessGateway = 0x88,
        BATCH_ENH = 0x89,
        BATCH_MODULE = 0x8A,
        WG_ARM = 0x8B,
        WG_MIOP = 0x8C,
        WG_MIOG3_ARM = 0x8D,
        WG_MIOG3_MIOP = 0x8E,
        MIWS = 0x8F,
        M_nodeRelayWL = 0x90,
        C_nodeUnDefined = 0x91,
        M_nodeRelayAC = 0x92,
        DOUBLE_SPLIT = 0x93,
        M_nodeRelayAA = 0x94,
        S_NODE_PSU = 0x95,
        M_nodeEndDeviceCO = 0x96,
        M_nodeEndDeviceSMD = 0x97,
        M_nodeEndDeviceManualPull = 0x98,
        M_nodeEndDevicePir = 0x99,
        Backbone_Router = 0x9A,
        Process_Controller = 0x9B,
        MPIO = 0x9C,
        Building_Maintenance_Access = 0x9D,
        Field_Device_1_ = 0x9E,
        Field_Device_2 = 0x9F,
        Access_Point = 0xA0,
        Wireless_I_O = 0xA1,
        ADU2 = 0xA2,
        ADU = 0xA3,
        SmokeDetector = 0xA4,
        Charles2 = 0xA5,
        IOU = 0xA6,
        Horn = 0xA7,
        HornStrobe = 0xA8,
        seaGateway = 0xA9,
        RDiag = 0xAA,
        Diag = 0xAB,
        SYC = 0xAC,
        AVB = 0xAD,
        SIRENTWO = 0xAE,
        Acclimate = 0xAF,
        Photoheat = 0xB0,
        BatteryPowered = 0xB1,
        Other = 0xB2,
        REP = 0xB3,
        ADAPTER = 0xB4,
        AV_BASE = 0xB5,
        MASTERBOARD = 0xB6,
        UAO_ISM_GATEWAY = 0xB7,
        UAO_GATEWAY = 0xB8,
        WIRELESS_ROUTER = 0xB9,
        ACCESSPOINT = 0xBA,
        eGateway = 0xBB,
        NONE = 0xBC,
        Smoke_Detector = 0xBD,
        SmokeModel64 = 0xBE,
        SpeakerStrobe = 0xBF,
        SpeakerStrobeModel64 = 0xC0,
        AVShell = 0xC1,
        HEAT_DETECTOR = 0xC2,
        PHOTO_DETECTOR = 0xC3,
        PHOTO_HEAT_DETECTOR = 0xC4,
        ACCLIMATE_DETECTOR = 0xC5,
        MONITOR_MODULE = 0xC6,
        RELAY_MODULE = 0xC7,
        PULLSTATION = 0xC9,
        ISOLATE_BY_RELAY = 0xCA,
        ISOLATE_BY_NEIGHBORS = 0xCB,
        PAGING_MODULE = 0xCC,
        BURGLARALARM = 0xCD,
        LTE_SLCINTERFACE = 0xCE,
        UNINITIALIZED = 0xCF,
        OTHER = 0xD0,
        HOST = 0xD1,
        HC = 0xD2,
        LRTWS = 0xD3,
        LCD = 0xD4,
        OrphanNode = 0xD5,
        RMU = 0xD6,
        SoundDevice = 0xD7,
        FireFlashFSDevice = 0xD8,
        // The gateway as the communicator lists it (its single-select rows): the scan record's
        // gateway type, USBService.
        WiFiRangeExtender = USBService,
        Normal = 0xDA,
        GW_700 = 0xDB,
        GB_GATEWAY = 0xDC,
        FSIO_HANDHELD = 0xDD,
        FSIO_HANDHELD_IS = 0xDE,
        TYPE_MU = 0xDF,
        TYPE_CTA = 0xE0,
        TYPE_MIU = 0xE1,
        WirelessDeviceTerminal = 0xE2,
        Host_WirelessDeviceTerminal = 0xE3,
        SLC300 = 0xE4,
        AirTrack = 0xE5,
        IGNORE = 0xE6,
        HONEYWELL_WDM = 0xE7,
        SMART_SIREN = 0xE8,
        SECURITY_UI = 0xE9,
        SMOKE_DETECTOR = 0xEA,
        NETWORK_MANAGER = 0xEC,
        SID600_40_AC = 0xEE,
        SID600_10_AC = 0xEF,
        SID_TIMS = 0xF0,
        SID800_10 = 0xF1,
        MAX = 0xF2,
        M4_10_AC = 0xF3,
        SID_MESHED_NW_DEVICE_IN_HW_GATEWAY = 0xF4,
        SID_M4PIR = 0xF5,
        SID_TIMEDOMAIN = 0xF6,
        M4_40_AC = 0xF7,
        SID800_40 = 0xF8,
        SID_MESH_SOUNDER = 0xF9,
        SID_MESH_RELAY = 0xFA,
        SID_MESH_INPUT = 0xFB,
        SID_MESH_OUTPUT = 0xFC,
        SID_MESH_REPEATER = 0xFD,
        // The gateway the communicator resets and assigns profiles to: the scan record's gateway
        // type, USBService.
        GATEWAY_WITH_RANGE_EXTENDER = USBService,
        GATEWAY_WITH_GUI = 0xFF,
        LongRange = 0x100,
        LongRangePA = 0x101,
        // The types the communicator labels (ScanForm.fillGUINodeTypeName) and reads from a scan
        // record's type byte take byte values.
        Handset = 0x1A,
        RemoteAccess = 0xEB,
        ADO = 0x73,
        KeyPad_DTMB = 0x74,
        NDO = 0x75,
        Heat_Plus = 0x1D,
        HeatDetector_10A = 0x1E,
        BASIC_ROUTER = 0x109,
        DISPLAY_DRIVER_MOUNT = 0x10A,
        HONEYWELL_DETECTOR = 0x10B,
        PULL_MODULE = 0x10C,
        NORMAL_MESH_DEVICE = 0x10D,
        WIRELESS_GATEWAY = 0x10E,
        None = 0x10F,
        // A gateway as the adapter's background scan reports it (the scan record's type byte): the
        // gateway the views and the communicator's grouping compare with.
        USBService = Gateway,
        FHMM = 0x1B,
        USB_Adapter = 0x1C,
        SLGATEWAY = 0x113,
        WXR = 0x114,
        INTRUSION_SENSOR = 0x115,
        GATEWAYONLYCHILD = 0x116,
        USBInterface = 0x117,
        BROADBAND_GATEWAY = 0x118,
        W8212 = 0x119,
        WGDW10001 = 0x11A,
        RGM10001 = 0x11B,
        W8251 = 0x11C,
        W8205 = 0x11D,
        W8206 = 0x11E,
        W8220 = 0x11F,
        WSGA10004 = 0x120,
        W8225 = 0x121,
        W8214 = 0x122,
        RDT10001 = 0x123,
        W8200 = 0x124,
        W8250 = 0x125,
        W8240 = 0x126,
        W8203 = 0x127,
        W8251A = 0x128,
        W8252 = 0x129,
        W8253 = 0x12A,
        W8232 = 0x12B,
        JCI_WID_XD = 0x12C,
        AssetViewMountingBase = 0x12D,
        DualPortGateway = 0x12E,
        ACCESSPOINT_S2 = 0x12F,
        INFRASTRUCTURE_ACCESSPOINT_S2_G1 = 0x130,
        INFRASTRUCTURE_ACCESSPOINT_S2_G2 = 0x131,
        INFRASTRUCTURE_ACCESSPOINT_S3_G1 = 0x132,
        INFRASTRUCTURE_ACCESSPOINT_S3_G2 = 0x133,
        INFRASTRUCTURE_ACCESSPOINT_S4 = 0x134,
        INTRINSICALLYSAFE_ACCESSPOINT_S2 = 0x135,
        INTRINSICALLYSAFE_ACCESSPOINT_S3 = 0x136,
        SYSTEMMANAGER = 0x137,
        SYSTEMMANAGER_S2 = 0x138,
        FDAP = 0x139,
        OneWireless = 0x13A,
        MultiHopDevice = 0x13B,
        DirectConnectedDevice = 0x13C,
        Wallwing = 0x13D,
        MonitorPro = 0x13E,
        AlarmEnabledMonitorPr = 0x13F,
        SystemManager = 0x140,
        MonitorProCompact = 0x141,
        MonitorProCompactPlus = 0x142,
        MAP_Rev4 = 0x143,
        MAP_Rev3 = 0x144,
        GMAP = 0x145,
        MAP_RevS = 0x146,
        Composer = 0x147,
        WDM = 0x148,
        APM_GATEWAY = 0x149,
        DISPLAY_DRIVER = 0x14A,
        COLOR_DISPLAY_DRIVER = 0x14B,
        REMOTE_DEVICE = 0x14C,
        ONE_TO_TWO_MODULE = 0x14D,
        Genesis_Gateway = 0x14E,
        Misty_Gateway = 0x14F,
        FLEX_GATEWAY = 0x150,
        ORION_GATEWAY = 0x151,
        UNISON_GATEWAY = 0x152,
        REMOTE_DEVICE_V2 = 0x153,
        Orion_Plus_Gateway = 0x154,
        Unison_Plus_Gateway = 0x155,
        Versatile_Plus_Gateway = 0x156,
        // Named by the diagnostic view's node list (the earlier copy's ConnectNode); numbers chosen to be unique here.
        VisualDevice = 400,
        SmokeDevice = 401,
        SiteServicePoint = 402,
        IntelligentSounder = 403,
        IP = 404,
        HandHeld = 405
    }

    public enum NodeTypeBroaderRange
    {
        /// <summary>
        /// Each value is set explicitly. DEV_RESERVE_3 has the same value, 3, as DEV_RESERVE_2, so
        /// the two cannot be told apart, and 5 has no name.
        /// </summary>
        DEV_CALL_POINT = 0,
        DEV_OTG_DETECTOR = 1,
        DEV_RESERVE_1 = 2,
        DEV_RESERVE_2 = 3,
        DEV_FIXED_HEAT_DETECTOR = 4,
        DEV_RESERVE_3 = 3,
        DEV_RISE_HEAT_DETECTOR = 6,
        DEV_OPTICAL_SMOKE_DETECTOR = 7,
        DEV_SOUNDER = 8,
        DEV_STROBE = 9,
        DEV_SOUNDER_STROBE = 10,
        DEV_INTERFACE = 11,
        DEV_REPEATER = 12,
        DEV_RESERVE_4 = 13,
        DEV_GATEWAY = 14,
        DEV_O2T_DETECTOR = 15,
        DEV_INVALID = 16

    }

    
    /// <summary>
    /// Mesh overall status
    /// </summary>
    public enum MeshOverallStatus
    {
        /// <summary>
        /// Members are numbered from 0 in the order written. Cancelled is last, so appending new
        /// members keeps the existing values.
        /// </summary>
        Unknown,
        Updating,
        Completed,
        Failed,
        PartialSuccess,
        MeshNotReady,
        MeshReady,
        ToBeAnalysed,
        DevicesNotReady,
        WaitingForResponse,
        VersionNotCompatible,
        RetrievingHistory,
        GatewaySLCUpdate,
        GatewayRFUpdate,
        BinaryTransfer,
        CommunicationLost,
        UptoDate,
        Cancelled,       // For cancelling update session.
        // Named by the parts that use this enum; numbers chosen to be unique here.
        Reset = 18,
        UPDATE_STARTING = 19,
        UPDATE_COMPLETED = 20,
        TRANSFERING_BINARY = 21,
        ERROR = 22,
        READY = 23,
        busy = 24,
        handledByTool = 25,
        interrupted = 26,
        systemError = 27,
        updateFailed = 28,
        completed = 29,
        UpdateSucceeded = 30,
        ForcedHeartbeat = 31,
        ReadyForAnalysis = 32,
        Ineligible = 33,
        Selected = 34,
        Done = 35,
        Ready = 36,
        InProgress = 37,
        ReadyToUpgrade = 38,
        InEligible = 39
    }

    //Ref: WIRELESS_HOST_COMMUNICATION_PROTOCOL
    public enum MessageType
    {
        /// <summary>
        /// Values follow the trailing comments. Gaps are left where explicit values restart (19,
        /// 41, 61, 91, 106, 131, 149). SetUSBAdaptorKey is 15, and 16 to 18 are not named.
        /// </summary>
        Error,
        Ack,
        Nack,
        StartBackgroundScanOnly,
        BackGroundScanResponse,
        StopLiveEventsDataStreamWithBackgroundScan,
        StopLiveEvents,
        StopBackGroundScan,
        AdapterCommandResponse,
        AdapterErase,                   //9
        AdapterEraseResponse,            //10
        AdapterDownload,                //11
        AdapterDownloadResponse,         //12        
        AdapterLaunchRequest,            //13
        AdapterLaunchResponse,           //14
        SetUSBAdaptorKey,
        /// <summary>
        /// Explicit restart. The members that follow count up from 19, which is what the trailing
        /// comments show.
        /// </summary>
        PingAdapter = 19,               //19
        PingAdapterReply,                //20
        VarifyPasswordRequest ,          //21
        VarifyPasswordReply,             //22
        PasswordResetRequest,            //23
        PasswordResetResonse,            //24
        ChangePasswordRequest,           //25
        ChangePasswordResponse,          //26
        SilenceCollapsingRequest,        //27
        SilenceCollapsingResponse,       //28
        LockGatewayRequest,              //29
        LockGatewayResponse,             //30
        WeakLinkCommand,                 //31
        WeakLinkCommandReply,            //32     
        /// <summary>
        /// The numbers 33 to 40 are not named. From here the values count up from 41.
        /// </summary>
        SendConfigData = 41,
        SendConfigDataAck,              //42
        RetrieveConfigDataRequest,      //43
        RetrieveConfigDataReply,        //44        
        ResetNodeRequest,               //45
        ResetNodeAck,                   //46
        BootLoaderIn,                   //47
        BootLoaderReply,                //48
        AdapterBootJump,                //49
        AdapterBootResponse,            //50
        /// <summary>
        /// A request and its reply sit next to each other, so the reply value is usually the
        /// request value plus one.
        /// </summary>
        HistoryEventRequest = 61 ,      //61
        HistoryEventReply,               //62
        NetworkTopologyRequest,          //63
        NetworkTopologyStatus,           //64
        NetworkTopologyReply,            //65
        NetworkStatsRequest,             //66
        NetworkStatsReply,               //67
        StartCommisioningProcess,        //68
        StartCommisioningProcessAck,     //69
        EndCommisioningProcess,          //70
        EndCommisioningProcessAck,       //71        
        StartLiveEvents,                //72
        StartLiveEventsWithBackgroundScan,  //73
        LiveEventsDataResonse,       //Ack ,Nack 74
        NetworkStats2,                   //75
        NetworkStats2Response,           //76
        NetworkStatsReset,               //77
        NetworkStatsResetReply,          //78

        /// <summary>
        /// 79 to 90 are not named. The application update messages start at 91.
        /// </summary>
        AppEraseDownload = 91,         //91
        AppEraseResponse,               //92   
        AppDownloadRequest,             //93
        AppDownloadResponse,            //94        
        LaunchAppRequest,               //95
        LaunchAppResponse,              //Adapter Ack,Nack & Error //96
        SelectionRequest,               //97
        SelectionResponse,              //98

        /// <summary>
        /// DeviceDiagnostic is not given a value, so it becomes 110.
        /// </summary>
        SiteSurveyRequest = 106,        //106
        SiteSurveyResponse,             //107
        StopLiveEventsData,             //108
        DeviceDiagnosticResponse,               //Ack ,Nack//109
        DeviceDiagnostic,
        /// <summary>
        /// These messages use consecutive values from 131 to 140, pairing each request with the
        /// response that follows it.
        /// </summary>
        MU_DOWNLOAD_BINARY_ANALYSIS_REQUEST = 131,
        MU_DOWNLOAD_BINARY_ANALYSIS_RESPONSE,
        MU_START_REQUEST,
        MU_START_RESPONSE,
        MU_DOWNLOAD_BINARY_INIT_REQUEST,
        MU_DOWNLOAD_BINARY_INIT_RESPONSE,
        MU_DOWNLOAD_BINARY_REQUEST,
        MU_DOWNLOAD_BINARY_RESPONSE,
        MU_CANCEL_REQUEST,
        MU_CANCEL_RESPONSE,

        /// <summary>
        /// These two values are given explicitly, not counted on from MU_CANCEL_RESPONSE, which is
        /// 140.
        /// </summary>
        MU_STATUS_UPDATE_REQUEST = 149,
        MU_STATUS_UPDATE_RESPONSE = 150,

        /// <summary>
        /// A value chosen far above the protocol codes to mean no message.
        /// </summary>
        Empty = 999,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        ACK = Ack,
        NAK = Nack,
        SCAN_NODES_REPLY = 0x12,
        SCAN_NODES = 0x21,
        AUTHENTICATE_NODE = 0x22,
        AUTHENTICATE_NODE_REPLY = 0x23,
        OPTIMIZE_NODE = 0x24,
        NODE_LIVE_STATUS = 0x25,
        NODE_LIVE_EVENTS = StartLiveEventsWithBackgroundScan,
        BLACK_BOX_EVENTS_REPLY = 0x27,
        NETWORK_STATS_EVENTS_REPLY = 0x28,
        UNDEFINED = 0x33,
        LIVE_EVENT_LOG = 0x34,
        TRANSMIT_PACKET_RETURN = 0x35,
        PRINT_HISTORY = 0x36,
        PRINT_DEVICE_SERIAL_NO = 0x37,
        NODE_STATUS_REPLY = 0x38,
        UNKNOWN = 0x39,
        CONFIGURATION_REPLY = 0x3A,
        RETRIEVE_CONFIGURATION_REPLY = 0x3B,
        DEVICE_RESET_REPLY = 0x3C,
        SEND_PROFILE = 0x4F,
        RETRIEVE_PROFILE = 0x50,
        RESET = 0x51,
        NetworkStatisticsRequest = 0x52,
        NetraStudioMsg = 0x53,
        NETWORK_TOPOLOGY_REQUEST = 0x54,
        GET_DIAGNOSTIC_QUERY = 0x55,
        ECOMMISIONING = 0x56,
        ECOMM_END = 0x57,
        DIAGMESSAGETYPE_STARTLIVEEVENTS = 0x58,
        DIAGMESSAGETYPE_STOPLIVEEVENTS = 0x59,
        Diagnostics = 0x5A,
        NetworkStatistics = 0x63,
        PING = 0x64,
        ScanTimeConfiguration = 0x65,
        PUT_IN_BOOTLOADER_MODE = 0x66,
        REQUEST_BOOTLOADER = 0x67,
        SHARED_KEY_REQUEST = 0x68,
        MESSAGE_ERASE_CODE_MU = 0x69,
        MESSAGE_ERASE_CODE = 0x6F,
        MESSAGE_SELECTION_MESSAGE = 0x70,
        MESSAGE_FIRMWARE_DOWNLOAD_USB = 0x71,
        MESSAGE_FIRMWARE_DOWNLOAD = 0x72,
        BinaryCommand_Gateway = 0x73,
        BinaryCommand = 0x74,
        MU_InitCommand = 0x75,
        MU_StartRequestCommand = 0x76,
        MUFirmwareTransfer = 0x77,
        MUNetworkTopology = 0x78,
        WIRELESS_LOCK_UNLOCK_GATEWAY_COMMAND = 0x79,
        PROFILE_INFORMATION_DOWNLOAD = 0x7A,
        WIRELESS_AUTHENTICATION_COMMAND = 0x7C,
        FACTORY_RESET_COMMAND = 0x7E,
        MsgGWDeviceReset = 0x7F,
        MsgGWDeviceResetPwd = 0x80,
        MsgChangePassword = 0x81,
        MsgDiscoveryProfileUploaded = 0x82,
        MsgStartDeviceCommissioning = 0x8D,
        MsgStopDeviceCommissioning = 0x8E,
        MsgUploadEventData = 0x8F,
        MsgGetAttacheddevices1 = 0x90,
        MAINTENANCE = 0x91,
        MAINTENANCE_MODE = 0x92,
        NETWORK_OPERATION_REQUEST = 0x93,
        NeighbourDiscoveryStatsRequest = 0x94,
        TakeStats = 0x97,
        LockUnlock = 0x98
    }

    public enum LiveEventsData
    {
        /// <summary>
        /// 0x47 and 0x48 are 71 and 72. The ack is zero, as it is in HistoryData.
        /// </summary>
        LiveEventsAck = 0,
        LiveEventsDataStream = 0x47,
        StopLiveEventsData = 0x48,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        EVENTS = 0x49,
        SNAPSHOTS = 0x4A,
        HeartBeartMessagePool = 0x4B,
        LiveStatus = 0x4C,
        liveEventsData = 0x4D
    }   

    public enum ToolsBrand
    { // If you change the value update the following file.
    // WirelessInterfaces/WirelessDefines.cs
        NOTIFIER = 1,
        ZENVEFEN = 2,
        GW_ELVATRO = 3,
        IXDAREN = 4,
        JALBERIO = 5,
        HONEYWELL = 6,
        BRARANIX = 7,

        /// <summary>
        /// Engineering
        /// </summary>
        ENGINEERING = 8, 
        CYVOVO = 9,
        NOTIFIER_ZENVEFEN = 10,
        GW_ELVATRO_ZENVEFEN = 11,
        IXDAREN_ZENVEFEN = 12,
        JALBERIO_ZENVEFEN = 13,
        HONEYWELL_ZENVEFEN = 14,
        BRARANIX_ZENVEFEN = 15,

        EVLAREN = 0xCB,
        DALLAVIA = 0xCC,
    }
}
