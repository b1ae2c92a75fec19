namespace ToolFramework
{
    using System.Collections;

    /// <summary>
    /// Configuration manager contract; every getter reads values from the configuration file
    /// supplied to Connect, so Connect is expected before any getter is used.
    /// </summary>
    public interface IConfigMgr : IMgr, ILocalizable, IHandler
    {
        /// <summary>
        /// Takes the path of the configuration file that the rest of this interface reads from.
        /// </summary>
        void Connect(string strConfigFilePath);

        /// <summary>
        /// Returns the EDL file paths as an untyped ArrayList, so callers must cast each element
        /// themselves.
        /// </summary>
        ArrayList GetEDLFilesPath();

        /// <summary>
        /// Entity naming level as an integer from configuration.
        /// </summary>
        int GetEntityNamingLevel();

        /// <summary>
        /// Starting index used when entity names are generated.
        /// </summary>
        int GetEntityNamingStartIndex();

        /// <summary>
        /// Gets the exception info.
        /// </summary>
        /// <returns></returns>
        ExceptionInfo GetExceptionInfo();

        /// <summary>
        /// Gets the mDI info.
        /// </summary>
        /// <returns></returns>
        MDIInfo GetMDIInfo();

        /// <summary>
        /// Gets the framework tdl file path.
        /// </summary>
        /// <returns></returns>
        string GetFrameworkTDLFilePath();

        /// <summary>
        /// Gets the help info.
        /// </summary>
        /// <returns></returns>
        HelpInfo GetHelpInfo();

        /// <summary>
        /// Gets the include files path.
        /// </summary>
        /// <returns>the include file path</returns>
        ArrayList GetIncludeFilesPath();

        /// <summary>
        /// Tells whether entity instance support is turned on for the tool.
        /// </summary>
        bool GetInstanceSupportRequired();

        /// <summary>
        /// Maximum number of undo and redo steps the tool keeps.
        /// </summary>
        int GetNoofUndoRedo();

        /// <summary>
        /// Sample element from the configuration file is shown beside the declaration.
        /// </summary>
        string GetPluginTDLFilePath(); // <PluginTDLFilePath>PlugIn/</PluginTDLFilePath>

        /// <summary>
        /// Parsed from a True or False element in the configuration file.
        /// </summary>
        bool GetPrintOptionRequired(); // <PrintOptionRequired>False</PrintOptionRequired>

        /// <summary>
        /// Parsed from a True or False element in the configuration file.
        /// </summary>
        bool GetPrintRootAlways(); // <PrintRootAlways>False</PrintRootAlways>

        /// <summary>
        /// RDL file entries as an untyped ArrayList.
        /// </summary>
        ArrayList GetRDLFileInfo();

        /// <summary>
        /// View file paths as an untyped ArrayList.
        /// </summary>
        ArrayList GetViewFilesPath();

        /// <summary>
        /// Type code of the root entity in the entity hierarchy.
        /// </summary>
        int GetRootEntityTypecode();

        /// <summary>
        /// Runtime path of the tool as configured.
        /// </summary>
        string GetRuntimePath();

        /// <summary>
        /// Splash screen details for start-up.
        /// </summary>
        SplashInfo GetSplashInfo();

        /// <summary>
        /// Tool name as configured.
        /// </summary>
        string GetToolName();

        // for localizing base runtime string
        // User management configuration
        // <UserValidationRequired>True</UserValidationRequired>
        // <UserLifeDays>30</UserLifeDays>
        // <UnsuccessfulAttempts>4</UnsuccessfulAttempts>
        // <LockAccount>1</LockAccount>
        // <ActiveUser>User01</ActiveUser>
        // <UserStorageLocation></UserStorageLocation>
        // <InactiveTime>minutes</InactiveTime>
        UserManagmentStrings GetUserMgmntStrings();

        /// <summary>
        /// Background image setting for the tool window.
        /// </summary>
        string GetToolBackGroundImage();

        /// <summary>
        /// Get Tool's application icon (icon image which will be shown at top left corner of an application)
        /// </summary>
        /// <returns>icon</returns>
        string GetToolIcon();

        /// <summary>
        /// Path of the template file.
        /// </summary>
        string GetTemplateFilePath();

        #region Accessors and mutators

        /// <summary>
        /// Name of the plug-in loaded by the tool.
        /// </summary>
        string GetPluginName();

        /// <summary>
        /// Version string as configured.
        /// </summary>
        string GetVersion();

        /// <summary>
        /// Culture name string used for localization.
        /// </summary>
        string GetCulturalInfo();

        string GetCopyRightInfo();

        /// <summary>
        /// Data shown in the About box.
        /// </summary>
        AboutBoxInfo GetAboutBoxInfo();

        /// <summary>
        /// Assembly details of the plug-in.
        /// </summary>
        AssemblyInfo GetPluginAssemblyInfo();

        /// <summary>
        /// Simulation approach selected in configuration.
        /// </summary>
        enmCEapproach GetSimulationApproach();

        /// <summary>
        /// Project storage type; IDataAccessManager.Connect takes a value of this type.
        /// </summary>
        enmProjectStorageType GetProjectStorageType();

        /// <summary>
        /// Gets the AT config values.
        /// </summary>
        /// <returns>AT config values</returns>
        AT_ConfigValues GetATConfigValues();

        /// <summary>
        /// Gets the BRISARIA version string.
        /// </summary>
        /// <returns>The BRISARIA version info</returns>
        BRISARIAVersionInfo GetCurrentBRISARIAVersion();

        /// <summary>
        /// Gets the project extension.
        /// </summary>
        /// <returns>The project extension</returns>
        string GetProjectExtension();
        #endregion
    }

    #region Structs
    /// <summary>
    /// Help file path together with the help index for each standard dialog; IHelpMgr returns these
    /// indexes one at a time.
    /// </summary>
    public struct HelpInfo
    {
        /// <summary>
        /// Help file that the index entries below point into.
        /// </summary>
        public string strHelpFilePath;

        /// <summary>
        /// Help index for the login dialog.
        /// </summary>
        public string strLoginHelpIndex;

        /// <summary>
        /// Help index for zoom.
        /// </summary>
        public string strZoomHelpIndex;

        /// <summary>
        /// Help index for find.
        /// </summary>
        public string strFindHelpIndex;

        /// <summary>
        /// Help index for open.
        /// </summary>
        public string strOpenHelpIndex;

        /// <summary>
        /// Help index for new.
        /// </summary>
        public string strNewHelpIndex;

        /// <summary>
        /// Help index for save.
        /// </summary>
        public string strSaveHelpIndex;
    }
    #endregion
}
