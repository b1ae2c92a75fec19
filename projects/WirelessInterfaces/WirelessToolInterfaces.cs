using System;

namespace Honeywell.WirelessTool.WirelessInterfaces
{
    /// <summary>
    /// Delegate to pass wireless specific request from view.
    /// </summary>
    /// <param name="sender">Initiator of event.</param>
    /// <param name="e">Event args for the view manager request.</param>
    public delegate void ViewRequestEventHandler(object sender, ViewRequestEventArgs e);

    /// <summary>
    /// Interface for the wireless tools view
    /// </summary>
    public interface IWirelessViewPlugin : ToolFramework.IPlugin, ToolFramework.IMgr, ToolFramework.ILocalizable, ToolFramework.IHandler, IDisposable
    {
        #region Events

        /// <summary>
        /// Occures for the view request from the plugIn view.
        /// </summary>
        event ViewRequestEventHandler ViewRequest;

        /// <summary>
        /// Occures when view is closed.
        /// </summary>
        event EventHandler ViewClosed;
        
        #endregion Events

        #region Methods

        /// <summary>
        /// View type.
        /// </summary>
        ViewType ViewType { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is ready to close.
        /// </summary>
        /// <value><c>true</c> if this instance is ready to close; otherwise, <c>false</c>.</value>
        bool IsReadyToClose
        {
            // The host reads this before it closes the view.
            get;
        }

        /// <summary>
        /// Gets a value indicating whether this instance has modified data.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is data modified; otherwise, <c>false</c>.
        /// </value>
        bool IsDataModified
        {
            // Together with SaveAllChanges and ResetAllDataModifiedFlags, this lets the host save
            // or discard changes before a view is closed.
            get;
        }

        /// <summary>
        /// Initializes the view managers.
        /// </summary>
        /// <param name="commmgr">The comm MGR.</param>
        /// <param name="configmrg">The config MRG.</param>
        /// <returns></returns>
        EResult InitializeViewManagers(ICommManager commmgr, IConfigManager configmrg);

        /// <summary>
        /// Uninitializes the view managers.
        /// </summary>
        /// <returns></returns>
        EResult UninitializeViewManagers();
        
        /// <summary>
        /// Saves all changes.
        /// </summary>
        /// <returns></returns>
        EResult SaveAllChanges();

        /// <summary>
        /// Resets all data modified flags.
        /// </summary>
        /// <returns></returns>
        EResult ResetAllDataModifiedFlags();

        /// <summary>
        /// Aborts the view.
        /// </summary>
        void AbortView();

        #endregion Methods
    }
}
