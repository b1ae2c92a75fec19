/*
 * Enum types shared across the interfaces. One group covers device configuration and battery
 * values, many with DescriptionAttribute display text; the rest are protocol codes, device
 * statuses, connection kinds, communication states and results. A member without an explicit
 * number takes the previous value plus one, starting from 0, so inserting or reordering members
 * shifts every later implicit value. Several enums give one value more than one name, and several
 * hold look-alike names with distinct values, so compare by value and check the declaration before
 * treating two names as equal.
 */
using System;

using System.ComponentModel;

namespace Honeywell.WirelessTool.WirelessInterfaces
{
    #region Enums Declaration

    #region Config1

    /// <summary>
    /// Member names spell each value's three binary digits, so _101 is 5 and _110 is 6, and Unknown
    /// takes the remaining pattern, 7. Although Unknown is declared first, it is not the default:
    /// an unset field holds _000.
    /// </summary>
    public enum AVBaseConfigVersion
    {
        [DescriptionAttribute("Unknown")]
        Unknown = 7,
        [DescriptionAttribute("0")]
        _000 = 0,
        [DescriptionAttribute("1")]
        _001 = 1,
        [DescriptionAttribute("2")]
        _010 = 2,
        [DescriptionAttribute("3")]
        _011 = 3,
        [DescriptionAttribute("4")]
        _100 = 4,
        [DescriptionAttribute("5")]
        _101 = 5,
        [DescriptionAttribute("6")]
        _110 = 6

    }
    /// <summary>
    /// Chime and Horn carry no DescriptionAttribute, unlike the other two members. Values run from
    /// Chime (0) to LF_Sounder (3).
    /// </summary>
    public enum AVBaseConfigAudibleType
    {
        Chime,
        Horn,
        [DescriptionAttribute("Strobe Only")]
        StrobeOnly,
        [DescriptionAttribute("LF Sounder")]
        LF_Sounder

    }

    #region Modulation

    /// <summary>
    /// Each High/Low pair shares one description: EM_T3_High (1) and EM_T3_Low (2) both read "TEMP
    /// 3", so the text alone cannot identify the member. The 16 members, numbered 0 to 15, are
    /// declared in the same order as AVBaseConfigVolumeHorn, so equal numbers name the same setting
    /// in both enums.
    /// </summary>
    public enum AVBaseConfigModulationHorn
    {
        [DescriptionAttribute("Not Audible")]
        No_Audible,
        [DescriptionAttribute("TEMP 3")]
        EM_T3_High,
        [DescriptionAttribute("TEMP 3")]
        EM_T3_Low,

        [DescriptionAttribute("CONT")]
        EM_Cont_High,
        [DescriptionAttribute("CONT")]
        EM_Cont_Low,

        [DescriptionAttribute("TEMP 3 3K")]
        _3_1_T3_High,
        [DescriptionAttribute("TEMP 3 3K")]
        _3_1_T3_Low,

        [DescriptionAttribute("CONT 3K")]
        _3_1_Cont_High,
        [DescriptionAttribute("CONT 3K")]
        _3_1_Cont_Low,


        [DescriptionAttribute("CODED")]
        EM_CODED_High,

        /// <summary>
        /// LF_T4_Low (10) is declared apart from its partner LF_T4_High (15). Moving it would
        /// renumber every LF member after it.
        /// </summary>
        [DescriptionAttribute("LF TEMP 4")]
        LF_T4_Low,

        [DescriptionAttribute("LF TEMP 3")]
        LF_T3_High,
        [DescriptionAttribute("LF TEMP 3")]
        LF_T3_Low,

        [DescriptionAttribute("LF CONT")]
        LF_Cont_High,
        [DescriptionAttribute("LF CONT")]
        LF_Cont_Low,

        [DescriptionAttribute("LF TEMP 4")]
        LF_T4_High
    }

    /// <summary>
    /// Follows the horn pattern: paired members share a description, and the order matches
    /// AVBaseConfigVolumeChime member for member, from 0 through 15.
    /// </summary>
    public enum AVBaseConfigModulationChime
    {
        [DescriptionAttribute("Not Audible")]
        No_Audible,

        [DescriptionAttribute("1/SEC")]
        _1sec_High,
        [DescriptionAttribute("1/SEC")]
        _1sec_Low,

        [DescriptionAttribute("4/SEC")]
        _4sec_High,
        [DescriptionAttribute("4/SEC")]
        _4sec_Low,

        [DescriptionAttribute("TEMP 3")]
        T3_High,
        [DescriptionAttribute("TEMP 3")]
        T3_Low,


        [DescriptionAttribute("WHOOP")]
        Whoop_High,
        [DescriptionAttribute("WHOOP")]
        Whoop_Low,

        [DescriptionAttribute("CODED")]
        CODED_High,

        [DescriptionAttribute("LF TEMP 4")]
        LF_T4_Low,

        [DescriptionAttribute("LF TEMP 3")]
        LF_T3_High,
        [DescriptionAttribute("LF TEMP 3")]
        LF_T3_Low,

        [DescriptionAttribute("LF CONT")]
        LF_Cont_High,
        [DescriptionAttribute("LF CONT")]
        LF_Cont_Low,

        [DescriptionAttribute("LF TEMP 4")]
        LF_T4_High

    }

    #endregion

    #region Volume

    /// <summary>
    /// Supplies the "High" or "Low" text that the modulation descriptions leave out. Because the
    /// order matches, a modulation value converted through its number lands on the same-named
    /// member here; EM_Cont_Low is 4 in both enums.
    /// </summary>
    public enum AVBaseConfigVolumeHorn
    {
        [DescriptionAttribute("Not Audible")]
        No_Audible,

        [DescriptionAttribute("High")]
        EM_T3_High,
        [DescriptionAttribute("Low")]
        EM_T3_Low,

        [DescriptionAttribute("High")]
        EM_Cont_High,
        [DescriptionAttribute("Low")]
        EM_Cont_Low,


        [DescriptionAttribute("High")]
        _3_1_T3_High,
        [DescriptionAttribute("Low")]
        _3_1_T3_Low,
        
        [DescriptionAttribute("High")]
        _3_1_Cont_High,
        [DescriptionAttribute("Low")]
        _3_1_Cont_Low,


        [DescriptionAttribute("High")]
        EM_CODED_High,

        [DescriptionAttribute("Low")]
        LF_T4_Low,

        [DescriptionAttribute("High")]
        LF_T3_High,
        [DescriptionAttribute("Low")]
        LF_T3_Low,

        [DescriptionAttribute("High")]
        LF_Cont_High,
        [DescriptionAttribute("Low")]
        LF_Cont_Low,

        [DescriptionAttribute("High")]
        LF_T4_High

    }

    
    /// <summary>
    /// Pairs with AVBaseConfigModulationChime in the same way. For example, Whoop_Low is 8 in both,
    /// and here it reads "Low".
    /// </summary>
    public enum AVBaseConfigVolumeChime
    {
        [DescriptionAttribute("Not Audible")]
        No_Audible,

        [DescriptionAttribute("High")]
        _1sec_High,
        [DescriptionAttribute("Low")]
        _1sec_Low,

        [DescriptionAttribute("High")]
        _4sec_High,
        [DescriptionAttribute("Low")]
        _4sec_Low,

        [DescriptionAttribute("High")]
        T3_High,
        [DescriptionAttribute("Low")]
        T3_Low,


        [DescriptionAttribute("High")]
        Whoop_High,
        [DescriptionAttribute("Low")]
        Whoop_Low,

        [DescriptionAttribute("High")]
        CODED_High,

        [DescriptionAttribute("Low")]
        LF_T4_Low,

        [DescriptionAttribute("High")]
        LF_T3_High,
        [DescriptionAttribute("Low")]
        LF_T3_Low,

        [DescriptionAttribute("High")]
        LF_Cont_High,
        [DescriptionAttribute("Low")]
        LF_Cont_Low,

        [DescriptionAttribute("High")]
        LF_T4_High

    }

    #endregion

    #endregion

    #region Config2

    /// <summary>
    /// _4_Wire is 0, so it is the default for an unset WireType.
    /// </summary>
    public enum AVBaseConfigWireType
    {
        [DescriptionAttribute("4 Wire")]
        _4_Wire,
        [DescriptionAttribute("2 Wire")]
        _2_Wire
    }
    /// <summary>
    /// Unknown is 0, so an unset Mounting reads Unknown.
    /// </summary>
    public enum AVBaseConfigMounting
    {
        Unknown,
        Wall,
        Ceiling
    }
    /// <summary>
    /// NotTested is 0 and the default; it is the only member with a description.
    /// </summary>
    public enum AVBaseConfigMagnetTest
    {
        [DescriptionAttribute("Not Tested")]
        NotTested,
        Tested
    }
    /// <summary>
    /// Wall and ceiling share their first five members with equal values, 0 to 4, but differ after
    /// that. Value 5 is "110 CD" on the wall and "115 CD" on the ceiling, so a number from one enum
    /// must not be read as the other.
    /// </summary>
    public enum AVBaseConfigCandelaWall
    {
        [DescriptionAttribute("No Strobe")]
        NoStrobe,
        [DescriptionAttribute("15 CD")]
        _15CD,
        [DescriptionAttribute("30 CD")]
        _30CD,
        [DescriptionAttribute("75 CD")]
        _75CD,
        [DescriptionAttribute("95 CD")]
        _95CD,
        [DescriptionAttribute("110 CD")]
        _110CD,
        [DescriptionAttribute("135 CD")]
        _135CD,
        [DescriptionAttribute("185 CD")]
        _185CD
    }
    public enum AVBaseConfigCandelaCeiling
    {
        [DescriptionAttribute("No Strobe")]
        NoStrobe,
        [DescriptionAttribute("15 CD")]
        _15CD,
        [DescriptionAttribute("30 CD")]
        _30CD,
        [DescriptionAttribute("75 CD")]
        _75CD,
        [DescriptionAttribute("95 CD")]
        _95CD,
        [DescriptionAttribute("115 CD")]
        _115CD,
        [DescriptionAttribute("150 CD")]
        _150CD,
        [DescriptionAttribute("177 CD")]
        _177CD
    }

    #endregion

    #region BatteryInfo

    /// <summary>
    /// Values run without gaps from 0 to 18: the seven described members take 0 to 6, Unknown is 7,
    /// NA is 8, and the explicit block starts at 9. The zero default is LowBattery_NoAVBatteries,
    /// not Unknown.
    /// </summary>
    public enum AVBaseBatteryStatus
    {
        [DescriptionAttribute("Low Battery (No AV Batteries)")]
        LowBattery_NoAVBatteries,
        [DescriptionAttribute("Low Battery (Missing one or more AV Batteries)")]
        LowBattery_MissingOneOrMoreAVBatteries,
        [DescriptionAttribute("Low Battery (Dead Batteries)")]
        LowBattery_DeadBatteries,    
        [DescriptionAttribute("Low Battery")]
        LowBattery,
        [DescriptionAttribute("Fair Batteries")]
        FAIRBatteries,
        [DescriptionAttribute("Good Batteries")]
        GOODBatteries,
        [DescriptionAttribute("Fresh Batteries")]
        FRESHBatteries,

        Unknown,
        NA,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        NO_BATTERY = 9,
        USABLE = 10,
        OK = 11,
        FAULT = 12,
        AC = 13,
        Faulty = 14,
        Low = 15,
        Medium = 16,
        NearEndOfLife = 17,
        Bad = 18
    }

    /// <summary>
    /// Steps go by quarter hours up to 6 hours and by half hours from 6 to 8. Values are
    /// contiguous: _1_HourAlarmTimeRemaining is 5 and _MoreThan8HoursOfAlarmTime is 30, then
    /// Unknown is 31, NA is 32 and AC_POWERED is 33. The zero default is CannotBeProvided.
    /// </summary>
    public enum AVBaseBatteryAlarmStatus
    {
        [DescriptionAttribute("Cannot be provided")]
        CannotBeProvided,

        [DescriptionAttribute("0 Minutes Remaining")]
        _0_MinutesRemaining,
        [DescriptionAttribute("15 Minutes Alarm Time Remaining")]
        _15_MinutesAlarmTimeRemaining,
        [DescriptionAttribute("30 Minutes Alarm Time Remaining")]
        _30_MinutesAlarmTimeRemaining,
        [DescriptionAttribute("45 Minutes Alarm Time Remaining")]
        _45_MinutesAlarmTimeRemaining,
        [DescriptionAttribute("1 Hour Alarm Time Remaining")]
        _1_HourAlarmTimeRemaining,
        [DescriptionAttribute("1.25 Hours Alarm Time Remaining")]
        _1_25_HoursAlarmTimeRemaining,
        [DescriptionAttribute("1.5 Hours Alarm Time Remaining")]
        _1_5_HoursAlarmTimeRemaining,
        [DescriptionAttribute("1.75 Hours Alarm Time Remaining")]
        _1_75_HoursAlarmTimeRemaining,
        [DescriptionAttribute("2 Hours Alarm Time Remaining")]
        _2_HoursAlarmTimeRemaining,
        [DescriptionAttribute("2.25 Hours Alarm Time Remaining")]
        _2_25_HoursAlarmTimeRemaining,
        [DescriptionAttribute("2.5 Hours Alarm Time Remaining")]
        _2_5_HoursAlarmTimeRemaining,
        [DescriptionAttribute("2.75 Hours Alarm Time Remaining")]
        _2_75_HoursAlarmTimeRemaining,
        [DescriptionAttribute("3 Hours Alarm Time Remaining")]
        _3_HoursAlarmTimeRemaining,
        [DescriptionAttribute("3.25 Hours Alarm Time Remaining")]
        _3_25_HoursAlarmTimeRemaining,
        [DescriptionAttribute("3.5 Hours Alarm Time Remaining")]
        _3_5_HoursAlarmTimeRemaining,
        [DescriptionAttribute("3.75 Hours Alarm Time Remaining")]
        _3_75_HoursAlarmTimeRemaining,
        [DescriptionAttribute("4 Hours Alarm Time Remaining")]
        _4_HoursAlarmTimeRemaining,
        [DescriptionAttribute("4.25 Hours Alarm Time Remaining")]
        _4_25_HoursAlarmTimeRemaining,
        [DescriptionAttribute("4.5 Hours Alarm Time Remaining")]
        _4_5_HoursAlarmTimeRemaining,
        [DescriptionAttribute("4.75 Hours Alarm Time Remaining")]
        _4_75_HoursAlarmTimeRemaining,
        [DescriptionAttribute("5 Hours Alarm Time Remaining")]
        _5_HoursAlarmTimeRemaining,
        [DescriptionAttribute("5.25 Hours Alarm Time Remaining")]
        _5_25_HoursAlarmTimeRemaining,
        [DescriptionAttribute("5.5 Hours Alarm Time Remaining")]
        _5_5_HoursAlarmTimeRemaining,
        [DescriptionAttribute("5.75 Hours Alarm Time Remaining")]
        _5_75_HoursAlarmTimeRemaining,
        [DescriptionAttribute("6 Hours Alarm Time Remaining")]
        _6_HoursAlarmTimeRemaining,
        [DescriptionAttribute("6.5 Hours Alarm Time Remaining")]
        _6_5_HoursAlarmTimeRemaining,
        [DescriptionAttribute("7 Hours Alarm Time Remaining")]
        _7_HoursAlarmTimeRemaining,
        [DescriptionAttribute("7.5 Hours Alarm Time Remaining")]
        _7_5_HoursAlarmTimeRemaining,
        [DescriptionAttribute("8 Hours Alarm Time Remaining")]
        _8_HoursAlarmTimeRemaining,
        [DescriptionAttribute("More than 8 Hours Of Alarm Time Remaining")]
        _MoreThan8HoursOfAlarmTime,

        Unknown,
        NA,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        AC_POWERED = 33
    }

    #endregion

    #endregion

    #region Enums
    /// <summary>
    /// default(DiagnosticParsing) is Ping (0x00), because None is 0xBC.
    /// </summary>
    public enum DiagnosticParsing
    {
        // request parsing
        Ping = 0x00,
        Networktopology = 0x01,
        HistoryEvents = 0x02,
        NetworkStats = 0x03,
        NetworkSnapshots = 0x04,
        LiveEvents = 0x05,
        DeviceDiagnostic = 0x06,        
        /// <summary>
        /// Codes are not contiguous. After 0x06 the list jumps to a block from 0x48 to 0x63, then
        /// to 0x83 and up, so a new member needs a value no other member takes.
        /// </summary>
        StartCommisioning = 0x4D,
        EndCommisioning = 0x4F,
        Silencing_Collapsing = 0x48,
        LockUnlockGateway = 0x4A,
        ScanBecons = 0x4B,
        SiteSurvey = 0x4C,
        SystemConfiguration = 0x4E,
        NetworkStats2 = 0x50,
        BootLoaderMode = 0x51,

        AppErase = 0x5B,
        AppDownload = 0x5D,
        LaunchAppRequest = 0x5F,
        SelectionRequest = 0x61,
        WeakLinkCommandParse = 0x62,

        NetwrokStatsReset = 0x63,

        /// <summary>
        /// Each MU request has an odd code and its response the next even one: 0x83 and 0x84, and
        /// so on up to 0x95 and 0x96.
        /// </summary>
        MU_DOWNLOAD_BINARY_ANALYSIS_REQUEST = 0x83,
        MU_DOWNLOAD_BINARY_ANALYSIS_RESPONSE = 0x84,
        MU_START_REQUEST = 0x85,
        MU_START_RESPONSE = 0x86,
        MU_DOWNLOAD_BINARY_INIT_REQUEST = 0x87,
        MU_DOWNLOAD_BINARY_INIT_RESPONSE = 0x88,
        MU_DOWNLOAD_BINARY_REQUEST = 0x89,
        MU_DOWNLOAD_BINARY_RESPONSE = 0x8A,
        MU_CANCEL_REQUEST = 0x8B,
        MU_CANCEL_RESPONSE = 0x8C,
        MU_STATUS_UPDATE_REQUEST = 0x95,
        MU_STATUS_UPDATE_RESPONSE = 0x96,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        DIAGNOSTICS = 0x97,
        PRINTDIAGNOSTICS = 0x98,
        LIVE_EVENTS_LOG_PARSING = 0x99,
        NODE_STATUS = 0x9A,
        PRINT_NETWORK_DIAGNOSTICS = 0x9B,
        HISTORY_DETAILS = 0x9C,
        NETWORK_DIAGNOSTICS = 0x9D,
        NETWORK_DIAGNOSTICS_LOG_PARSING = 0x9E,
        BLACK_BOX = 0x9F,
        PRINT_HISTORY = 0xA0,
        PRINT_SERIAL_NO = 0xA1,
        TRANSMIT_PACKET_RETURN = 0xA2,
        DNP = 0xA3,
        SuccessLocal = 0xA4,
        diagConfiguration = 0xA5,
        GET_DEVICE_DIAGNOSTIC_INFORMATION = 0xA6,
        NETWORK_PACKET = 0xA7,
        e_DiagNodeRelation = 0xA8,
        STOP_LISTENING = 0xA9,
        /// <summary>
        /// LOGMESSAGE is an alias of NETWORK_DIAGNOSTICS: both are 0x9D and compare equal, and
        /// ToString on that value may return either name. As a result, 0xAA has no member.
        /// </summary>
        LOGMESSAGE = NETWORK_DIAGNOSTICS,
        NV_MEMORY_READ = 0xAB,
        WRITE_DEVICE_CONFIG = 0xAC,
        NETWORK_FORM_DEVICE_REQUEST = 0xAD,
        ALL_STATISTICS = 0xAE,
        ALL_STATISTICS_DEVICE = 0xAF,
        ParseNetworkTopologyMetadata = 0xB0,
        PARSING_ERASE_CODE = 0xB1,
        PARSING_SELECTION_MESSAGE = 0xB2,
        PARSING_FIRMWARE_DOWNLOAD = 0xB3,
        BinaryCommand = 0xB4,
        MU_InitICommand = 0xB5,
        MU_StartRequest = 0xB6,
        MUFirmwareTransfer = 0xB7,
        MUNetworkTopology = 0xB8,
        BACKUP = 0xB9,
        FIRMWAREUPDATEINFO = 0xBA,
        WIRELESS_NG_IO = 0xBB,
        None = 0xBC,
        MsgDeviceCommissioning = 0xBD,
        MsgStartParseDeviceCommissioning = 0xBE,
        MsgLiveEventParse = 0xBF,
        MsgGetAttachedDevices = 0xC0,
        MAINTENANCE_ENABLE_AND_DISABLE = 0xC1

    };

    /// <summary>
    /// Near-duplicate names are distinct values: Cancelled (1) and CANCELED (33), LowBattery (10)
    /// and Low_Battery (42), Failed (6) and FAILURE (35). A comparison against one does not match
    /// the other.
    /// </summary>
    public enum DeviceStatus
    {
        BootloaderVersionMismatch = 0,
        Cancelled = 1,
        CommunicationLost = 2,
        Corrupted = 3,
        DeviceNotSupported = 4,
        Done = 5,
        Failed = 6,
        FileNotPresent = 7,
        HardwareVersionMismatch = 8,
        InProgress = 9,
        LowBattery = 10,
        PasswordRequired = 11,
        Pending = 12,
        ProvidingFireProtection = 13,
        Ready = 14,
        UnKnown = 15,
        ClassA = 16,
        UptoDate=17,
        Ineligible = 18,
        Aborted = 19,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        UPDATE_COMPLETED = 20,
        OTA_COMPLETED = 21,
        TRANSFER_COMPLETED = 22,
        linkDeviceFailed = 23,
        swVersion = 24,
        RFUpdateSuccess = 25,
        configRead = 26,
        linkDevice = 27,
        updateFailed = 28,
        updateDone = 29,
        UPLOADING = 30,
        WAITING = 31,
        SUCCESS = 32,
        CANCELED = 33,
        RF_SET_PASSWORD_FAILED = 34,
        FAILURE = 35,
        Same_Bootloader = 36,
        ERROR = 37,
        NotAvailable = 38,
        Blank = 39,
        NotSupported = 40,
        Incompatible = 41,
        Low_Battery = 42,
        Inuse = 43
    }

    public enum DeviceDiagnosticData
    {
        DeviceDiagnosticAck = 0x00,
        DeviceDaignosticData = 0x01

    }

    /// <summary>
    /// USB is 2 and Logging is 4, so 3 has no member.
    /// </summary>
    public enum ConnectionType
    {
        SerialPort,
        ParallelPort,
        USB,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        Logging = 4,
        Network = 5
    }

    /// <summary>
    /// Unknown (0) is the default. Unintialized (7) is a separate value.
    /// </summary>
    public enum CommState
    {
        Unknown = 0x00,
        Sending = 0x01,
        Receiving = 0x02,
        Listening = 0x03,
        Validating = 0x04,
        Initialized = 0x05,
        Idle = 0x06,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        Unintialized = 7,
        Busy = 8,
        Transmission = 9,
        Scanning = 10
    };

    /// <summary>
    /// Cancel is 0 and therefore the default. Because several names share Success (1) or Fail (2),
    /// EResult.OK == EResult.Success is true, and ToString on 1 may print any of its names. Numbers
    /// such as 15 and 17, where an alias sits in the list, have no member. Cancel-like names are
    /// separate values: UserCancelled is 9, CANCELLED 49 and RESULT_CANCEL 51.
    /// </summary>
    public enum EResult
    {
        Cancel,
        Success,
        Fail,
        SendFail,
        ReceiveFail,
        Exception,
        InvalidParameter,
        AcknowledgeFail,
        PasswordFail,
        UserCancelled,
        UnSupported,
        FailToOpenPort,
        USBINBootLoader,
        // Named by the parts that use this enum: the spellings of success and of failure are one value each;
        // the other numbers are chosen to be unique here.
        E_UNKNOWN = 13,
        E_CONNECTION_NOT_SUPPORTED = 14,
        OK = Success,
        E_EXCEPTION = 16,
        E_FAIL = Fail,
        E_NOT_IMPLEMENTED = 18,
        E_NODATA = 19,
        E_NODE_REJECTED = 20,
        E_CANNOT_OPEN_PORT = 21,
        UnExpectedError = 22,
        NONE = 23,
        NOT_SUITABLE_NODE = 24,
        CANNOT_RESET_NODE = 25,
        PASS = Success,
        SUCCESS = Success,
        Failed = Fail,
        Unknown = 29,
        Successful = Success,
        eSucceed = Success,
        E_SUCCEED = Success,
        FAIL = Fail,
        eFail = Fail,
        LIVE_EVENTS_STOP_FAILED = 35,
        E_SUCCESS = Success,
        UNEXPECTED_ERROR = 37,
        TIMEOUT = 38,
        Communication_Failure = 39,
        FAILED = Fail,
        ERRED_API = 41,
        SYSTEM_EXCEPTION = 42,
        RESET_FAILED = 43,
        E_INVALID_ARG = 44,
        E_HONEYWELL_USBCOMM_DEVICE_NOT_CONNECTED = 45,
        USB_IN_BOOTLOADER_MODE = 46,
        USB_GETOSCFG_FAIL = 47,
        NORESPONSE = 48,
        CANCELLED = 49,
        PORT_HANDSHAKE_ERROR = 50,
        RESULT_CANCEL = 51,
        RESULT_OK = Success,
        INVALID_INPUT_PARAMETER = 53,
        ACTION_UNSUCCESSFUL = 54,
        UNEXPECTED_EXCEPTION = 55,
        E_TIMEOUT = 56
    }


    /// <summary>
    /// Implicit values run from 0 to 15, LOWBATTERY to UNKNOWN, and the explicit block starts at
    /// 16. Case matters: UNKNOWN (15) and Unknown (24), LOW (16) and Low (26), and FRESHBATTERY (3)
    /// and FRESH_BATTERY (20) are all different values.
    /// </summary>
    public enum BatteryStatus
    {
        [DescriptionAttribute("Low Battery")]
        LOWBATTERY,
        [DescriptionAttribute("Less than 6 months")]
        LESSTHANSIXMONTHS,
        [DescriptionAttribute("More than 6 months")]
        MORETHANSIXMONTHS,
        [DescriptionAttribute("Fresh Battery")]
        FRESHBATTERY,
        /// <summary>
        /// ZERO_TO_FOUR through THIRTYSIX_MORE take 4 to 13 in steps of one. Only the first four
        /// members and UNKNOWN carry descriptions.
        /// </summary>
        ZERO_TO_FOUR,
        FOUR_TO_EIGHT,
        EIGHT_TO_TWELVE,
        TEWLVE_TO_SIXTEEN,
        SIXTEEN_TO_TWENTY,
        TWENTY_TO_TWENTYFOUR,
        TWENTYFOUR_TO_TWENTYEIGHT,
        TWENTYEIGHT_TO_THIRTYTWO,
        THIRTYTWO_TO_THIRTYSIX,
        THIRTYSIX_MORE,
        NA,
        [DescriptionAttribute("Unknown")]
        UNKNOWN,
        // Named by the parts that use this enum; numbers chosen to be unique here.
        LOW = 16,
        MEDIUM = 17,
        HIGH = 18,
        FAULT = 19,
        FRESH_BATTERY = 20,
        LESS_THAN_6_MONTHS = 21,
        MORE_THAN_6_MONTHS = 22,
        NotSupported = 23,
        Unknown = 24,
        BOOTLOADER = 25,
        Low = 26,
        LifeLow = 27,
        LifeMedium = 28,
        LifeHigh = 29,
        ZeroPercentage = 30
    }
    #endregion

}
