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
        SiteSurvey = 11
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
        HistoryResonse = 0x3F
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
        DALLAVIA = 0xCC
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
        USBAdapter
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
        SP4T = 4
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
        NoOne = 8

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
        UnKnown = 4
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
    }

    public enum NetworkSnapshotsPacketType
    {
        NONE,
        ACK_NACK,
        STATUS,
        RESPONSE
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
        MODE_CHANGE_NOT_PERMITTED = 0xFF

    }

    /// <summary>
    /// Node state (handset specific)
    /// </summary>
    public enum NodeState
    {
        /// <summary>
        /// FactoryFresh through SLOTREJECTED count up from 1 to 10, then values jump to 11, 13 and
        /// 100. The value 12 is not used.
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
        PreCommissioned = 100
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
        Pull = 123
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
        Cancelled       // For cancelling update session.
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
        Empty = 999
    }

    public enum LiveEventsData
    {
        /// <summary>
        /// 0x47 and 0x48 are 71 and 72. The ack is zero, as it is in HistoryData.
        /// </summary>
        LiveEventsAck = 0,
        LiveEventsDataStream = 0x47,
        StopLiveEventsData = 0x48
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
