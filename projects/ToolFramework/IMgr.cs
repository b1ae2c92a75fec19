namespace ToolFramework
{
    /// <summary>
    /// Interface for the managers (document manager, exception manager etc)
    /// </summary>
    /// Features: Managers can have all the features the UI will have, including Localization, Handlers + Its own functionality!
    public interface IMgr : ILocalizable, IHandler
    {
        /// <summary>
        /// Every manager is set up before use and released through Uninitialize.
        /// </summary>
        bool Initialize();

        /// <summary>
        /// Releases what Initialize set up.
        /// </summary>
        bool Uninitialize();
    }
}
