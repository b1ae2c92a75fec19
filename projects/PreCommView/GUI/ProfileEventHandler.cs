namespace Honeywell.WirelessTool.PreCommView.GUI
{
    /// <summary>
    ///    Denotes the ProfileSelectionEvent object.
    /// </summary>
    public delegate void ProfileEventHandler(object sender, ProfileEventArgs e);

    /// <summary>
    ///     The delegate for ShowProfile Name for SideButton default button Click Behaviourfor each.
    /// </summary>
    public delegate void ShowProfileNameHandler(object sender, ShowProfileNameArgs e);
}

namespace Honeywell.WirelessTool.PreCommView
{
    /// <summary>
    /// Parameterless void delegate. It passes no data, so any method taking no arguments and
    /// returning nothing can be assigned to it.
    /// </summary>
    public delegate void DelegateInitiateAndDisplayMainContainer();

    /// <summary>
    /// Installation mode
    /// </summary>
    public enum InstallationMode
    {
        /// <summary>
        /// Basic Installation, Add Panel->Protocol->CountryCode
        /// </summary>
        BASIC_NEW = 0,
        /// <summary>
        /// Basic Installtion, CheckIn
        /// </summary>
        BASIC_CONTINUATION = 1,
        /// <summary>
        /// ADVANCED
        /// </summary>
        ADVANCED = 2,
        /// <summary>
        /// None
        /// </summary>
        NONE = 3
    }

    /// <summary>
    /// Defines from where the PARENT Navigate view is called
    /// </summary>
    public enum NavigatedFromWhichConfigButtonClick
    {
        /// <summary>
        /// The values are set explicitly, so integer casts stay the same if members are reordered.
        /// Navigation here started from the node page.
        /// </summary>
        NODE_PAGE = 0,

        /// <summary>
        /// Navigation started from the profile page.
        /// </summary>
        PROFILE_PAGE = 1,

        /// <summary>
        /// Neither page. This is 2, unlike InstallationMode.NONE, which is 3.
        /// </summary>
        NONE = 2
    }
}
