namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// This class contains all the plugin constants
    /// </summary>
    internal static class PluginConstants
    {
        /// <summary>
        /// A const string can hold null, so STRING_NULL differs from STRING_EMPTY; compare with
        /// care since null and "" are not equal.
        /// </summary>
        internal const string STRING_NULL = null;
        internal const string STRING_EMPTY = "";

        /// <summary>
        /// The value is fixed at compile time and copied into each caller, so changing it needs
        /// every caller rebuilt.
        /// </summary>
        internal const int NUMBER_0 = 0;

        /// <summary>
        /// Limitation of the worksheet name, maximum size of the file name
        /// </summary>
        public const int FILENAMELIMIT = 30;

        /// <summary>
        /// path for wireless plugin configuration
        /// </summary>
        internal const string CONFIG_FILE_PATH = "\\Config\\WirelessConfig.ini";

        /// <summary>
        /// save as completion message displayed
        /// </summary>
        public const string SAVEAS_MESSAGE = "Save As operation completed successfully";
    }

    /// <summary>
    /// This enumeration defines the Project status  
    /// </summary>
    public enum ProjectStatus
    {        
       /// <summary>
       /// If no project is opened and plugin is loaded, then enum value will be None
       /// </summary>
        None,

        /// <summary>
        /// When a project gets opened, then ProjectStatus value will be "Opened"
        /// </summary>
        Opened,

        /// <summary>
        /// When a project gets closed, then the ProjectStatus value will be "Closed"
        /// </summary>
        Closed

    }

    /// <summary>
    /// Toolbar Item codes for wireless
    /// </summary>
    internal static class ToolBarItemCodes
    {
        /// <summary>
        /// The three codes are consecutive from 2101 and must stay unique so each toolbar item maps
        /// to one view.
        /// </summary>
        internal const int PreCommView = 2101;
        internal const int DiagnosticView = 2102;
        internal const int SiteSurveyView = 2103;
    }


}
