namespace Honeywell.WirelessTool.PreCommView
{
    /// <summary>
    /// Defines EntityTypeCode for the objects, those are stored 
    /// in the Entity manager of the framework.
    /// </summary>
    internal static class PreComEntityTypeCode
    {
        /// <summary>
        /// EntiyTypeCode for WirelessTool Entity
        /// </summary>
        internal const int WirelessToolCode = 1;

        /// <summary>
        /// EntiyTypeCode for PreCommView Entity
        /// </summary>
        internal const int PreCommViewCode = 2;

        /// <summary>
        /// EntiyTypeCode for PreCommProfiles Entity
        /// </summary>
        internal const int PreCommProfilesCode = 5;

        /// <summary>
        /// EntiyTypeCode for PreCommProfile Entity
        /// </summary>
        internal const int PreCommProfileCode = 6;

        /// <summary>
        /// EntiyTypeCode for PreCommWirelessNodes Entity
        /// </summary>
        internal const int PreCommWirelessNodesCode = 7;

        /// <summary>
        /// EntiyTypeCode for PreCommNode Entity
        /// </summary>
        internal const int PreCommNodeCode = 8;

        /// <summary>
        /// EntiyTypeCode for DownloadedNodesList Entity
        /// </summary>
        internal const int DownloadedNodesList = 39;

        /// <summary>
        /// EntityTypeCode for the DownloadedNodes Entity. The codes in this class are not
        /// contiguous (1, 2, then 5 to 8, then 39 and 40), so a new code cannot be taken as the
        /// next number after a neighbour. Each code must stay distinct from the others.
        /// </summary>
        internal const int DownloadedNodes = 40;
    }

    /// <summary>
    /// Defines the constants to which will be bind with the property controls in the UI.
    /// </summary>
    internal static class PreComPropertyConstants
    {
        /// <summary>
        /// Defines Property Name of MeshNetworkType attribute in PreCommProfile Entity.
        /// This will be the Constant Name, string assigned to a variable in the constants file.
        /// This variable can be used in the source code, when needed to access the value of a property.
        /// This string can be changed as required regularly without disturbing the other dependent source code.
        /// </summary>
        internal const string MeshNetworkType = "MeshNetworkType";

        /// <summary>
        /// Defines Property Name of NetworkID attribute in PreCommProfile Entity.
        /// This will be the Constant Name, string assigned to a variable in the constants file.
        /// This variable can be used in the source code, when needed to access the value of a property.
        /// This string can be changed as required regularly without disturbing the other dependent source code.
        /// </summary>
        internal const string NetworkID = "NetworkID";

        /// <summary>
        /// Defines Property Name of Region attribute in PreCommProfile Entity.
        /// This will be the Constant Name, string assigned to a variable in the constants file.
        /// This variable can be used in the source code, when needed to access the value of a property.
        /// This string can be changed as required regularly without disturbing the other dependent source code.
        /// </summary>
        internal const string Region = "Region";

        /// <summary>
        /// Defines Property Name of Country attribute in PreCommProfile Entity.
        /// This will be the Constant Name, string assigned to a variable in the constants file.
        /// This variable can be used in the source code, when needed to access the value of a property.
        /// This string can be changed as required regularly without disturbing the other dependent source code.
        /// </summary>
        internal const string Country = "Country";

        /// <summary>
        /// Defines Property Name of PanelType attribute in PreCommProfile Entity.
        /// This will be the Constant Name, string assigned to a variable in the constants file.
        /// This variable can be used in the source code, when needed to access the value of a property.
        /// This string can be changed as required regularly without disturbing the other dependent source code.
        /// </summary>
        internal const string PanelType = "PanelType";

        /// <summary>
        /// Defines Property Name of SecurityKey attribute in PreCommProfile Entity.
        /// This will be the Constant Name, string assigned to a variable in the constants file.
        /// This variable can be used in the source code, when needed to access the value of a property.
        /// This string can be changed as required regularly without disturbing the other dependent source code.
        /// </summary>
        internal const string SecurityKey = "SecurityKey";

        /// <summary>
        /// Defines Property Name of FrequencyBand attribute in PreCommProfile entity.
        /// This will be the Constant Name, string assigned to a variable in the constants file.
        /// This variable can be used in the source code, when needed to access the value of a property.
        /// This string can be changed as required regularly without disturbing the other dependent source code.
        /// </summary>
        internal const string FrequencyBand = "FrequencyBand";

        /// <summary>
        /// Defines Property Name of NodeType attribute in PreCommNode Entity.
        /// This will be the Constant Name, string assigned to a variable in the constants file.
        /// This variable can be used in the source code, when needed to access the value of a property.
        /// This string can be changed as required regularly without disturbing the other dependent source code.
        /// </summary>
        internal const string NodeType = "NodeType";

        /// <summary>
        /// Defines Property Name of NodeState attribute in PreCommNode Entity.
        /// This will be the Constant Name, string assigned to a variable in the constants file.
        /// This variable can be used in the source code, when needed to access the value of a property.
        /// This string can be changed as required regularly without disturbing the other dependent source code.
        /// </summary>
        internal const string NodeState = "NodeState";

        /// <summary>
        /// Defines Property Name of SerialNumber attribute in PreCommNode Entity.
        /// This will be the Constant Name, string assigned to a variable in the constants file.
        /// This variable can be used in the source code, when needed to access the value of a property.
        /// This string can be changed as required regularly without disturbing the other dependent source code.
        /// </summary>
        internal const string SerialNumber = "SerialNumber";

        /// <summary>
        /// Defines Property Name of ProfileSet attribute in PreCommNode Entity.
        /// This will be the Constant Name, string assigned to a variable in the constants file.
        /// This variable can be used in the source code, when needed to access the value of a property.
        /// This string can be changed as required regularly without disturbing the other dependent source code.
        /// </summary>
        internal const string ProfileSet = "ProfileSet";

        /// <summary>
        /// Property name of the DayLightSavings attribute. The string value is the name that is
        /// looked up, not the constant's name, so editing the text changes which property is read.
        /// </summary>
        internal const string DayLightSavings = "DayLightSavings";

        /// <summary>
        /// Property name of the DayLightSavingsEnable attribute. It is separate from
        /// DayLightSavings and is read by its own name.
        /// </summary>
        internal const string DayLightSavingsEnable = "DayLightSavingsEnable";

        /// <summary>
        /// Property name for the start week of daylight savings. Start and end are separate
        /// properties, each read by its own string.
        /// </summary>
        internal const string DayLightSavingsStartWeek = "DayLightSavingsStartWeek";

        /// <summary>
        /// Property name for the end week of daylight savings, the counterpart of
        /// DayLightSavingsStartWeek.
        /// </summary>
        internal const string DayLightSavingsEndWeek = "DayLightSavingsEndWeek";

        /// <summary>
        /// Property name for the start month of daylight savings. It is separate from the start
        /// week.
        /// </summary>
        internal const string DayLightSavingsStartMonth = "DayLightSavingsStartMonth";

        /// <summary>
        /// Property name for the end month of daylight savings, the counterpart of
        /// DayLightSavingsStartMonth.
        /// </summary>
        internal const string DayLightSavingsEndMonth = "DayLightSavingsEndMonth";

        /// <summary>
        /// Property name of the FirePanelBrand attribute.
        /// </summary>
        internal const string FirePanelBrand = "FirePanelBrand";

        /// <summary>
        /// Date and time are held as six separate properties, from Year through Seconds, rather
        /// than as one value. Each is looked up by its own string.
        /// </summary>
        internal const string DateTimeSettingsYear = "DateTimeSettingsYear";

        /// <summary>
        /// Property name for the month part of the date and time settings.
        /// </summary>
        internal const string DateTimeSettingsMonth = "DateTimeSettingsMonth";

        /// <summary>
        /// Property name for the day of the month in the date and time settings.
        /// </summary>
        internal const string DateTimeSettingsDate = "DateTimeSettingsDate";

        /// <summary>
        /// Property name for the hour part of the date and time settings.
        /// </summary>
        internal const string DateTimeSettingsHour = "DateTimeSettingsHour";

        /// <summary>
        /// Property name for the minutes part of the date and time settings.
        /// </summary>
        internal const string DateTimeSettingsMinutes = "DateTimeSettingsMinutes";

        /// <summary>
        /// Property name for the seconds part of the date and time settings.
        /// </summary>
        internal const string DateTimeSettingsSeconds = "DateTimeSettingsSeconds";

        /// <summary>
        /// The constant's name is upper case, but its value is "NodeCapacity". The lookup uses the
        /// value, so the property must be named NodeCapacity.
        /// </summary>
        internal const string NODECAPACITY = "NodeCapacity";

        /// <summary>
        /// Code refers to this as TxPower, but the property name is "TransmissionPower". Data keyed
        /// by "TxPower" will not match it.
        /// </summary>
        internal const string TxPower = "TransmissionPower";
    }

    /// <summary>
    /// Defines the constants for the EntityView hierarchy.
    /// </summary>
    internal static class PreComViewConstants
    {
        /// <summary>
        /// Defines the constant for PreCommView EntityView.
        /// </summary>
        internal const string PreCommView = "PreCommView";

        /// <summary>
        /// Defines the constant for PreCommProfiles EntityView.
        /// </summary>
        internal const string PreCommProfiles = "PreCommProfiles";

        /// <summary>
        /// Defines the constant for PreCommProfile EntityView.
        /// </summary>
        internal const string PreCommProfile = "PreCommProfile";

        /// <summary>
        /// Defines the constant for PreCommWirelessNodes EntityView.
        /// </summary>
        internal const string PreCommWirelessNodes = "PreCommWirelessNodes";

        /// <summary>
        /// Defines the constant for PreCommNode EntityView.
        /// </summary>
        internal const string PreCommNode = "PreCommNode";

        /// <summary>
        /// Defines the constant for NodesList Annotation
        /// </summary>
        internal const string NodesList = "NodesList";

        /// <summary>
        /// Defines the constant for NetworkID Annotation
        /// </summary>
        internal const string NetworkID = "NetworkID";
       
        /// <summary>
        /// Defines the constant for DownloadedNodesList EntityView.
        /// </summary>
        internal const string DownloadedNodesList = "DownloadedNodesList";

        /// <summary>
        /// Defines the constant for DownloadedNodes EntityView.
        /// </summary>
        internal const string DownloadedNodes = "DownloadedNodes";

        /// <summary>
        /// Defines the Id for Annotation created on DownloadedNodes EntityView 
        /// </summary>
        internal const string Id = "Id";
    }

    /// <summary>
    /// Menu item ids added by WirelessTool and handled by other tools.
    /// </summary>
    internal static class PreCommMenuItems
    {
        /// <summary>
        /// Menu item Id added by WirelessTool and handled by PreCommView
        /// with the data Fire Panel to foot print path.
        /// </summary>
        internal const int FindDevice = 1440;

        /// <summary>
        /// Menu item Id added by WirelessTool and handled by PreCommView
        /// to export the selcted profile from the context menu.
        /// </summary>
        internal const int ExportProfile = 1441;

        /// <summary>
        /// Menu item id added by WirelessTool when right click on selected nodes
        /// </summary>
        internal const int SetDeviceLabels = 1442;
    }

    /// <summary>
    /// Defines the constants to be set for the DataGrid columns and viewConstants.
    /// </summary>
    internal static class ViewConstants
    {
        /// <summary>
        /// A const string may hold null. Comparing with it tests for null only, and it is not equal
        /// to STRING_EMPTY.
        /// </summary>
        internal const string STRING_NULL = null;

        /// <summary>
        /// Zero-length string, distinct from STRING_NULL. A check meant to cover both cases must
        /// test each one or use string.IsNullOrEmpty.
        /// </summary>
        internal const string STRING_EMPTY = "";

        /// <summary>
        /// Integer zero, used as a named value for counts and indexes set in the views.
        /// </summary>
        internal const int NUMBER_0 = 0;

        /// <summary>
        /// Maximum serial number size, 12.
        /// </summary>
        internal const int MAXSERIALNUMSIZE = 12;
    }
}
