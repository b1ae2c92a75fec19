namespace ToolFramework
{
    using System;
    using System.Linq;

    /// <summary>
    /// Interface defining methods for audit trail management.
    /// It supports the logging of framework level events and plugin level events.
    /// </summary>
    /// <seealso cref="ToolFramework.IHandler" />
    /// <seealso cref="ToolFramework.ILocalizable" />
    /// <seealso cref="ToolFramework.IMgr" />
    public interface IAuditTrailMgr : IMgr, ILocalizable, IHandler
    {
        /// <summary>
        /// To connect with tool infrastructure
        /// </summary>
        /// <param name="objIToolInfrastructure">The Tool Infrastructure object to refer to.</param>
        void Connect(IToolInfrastructure objIToolInfrastructure);

        /// <summary>
        /// Logs the user defined events.
        /// </summary>
        /// <param name="strEventName">Name of the description of the event to log</param>
        /// <param name="strEntityID">The uiid of the entity related to the event</param>
        /// <param name="strEntityType">The name of the Entity type related to the event</param>
        /// <param name="dt">The date and time description to log the event at.</param>
        /// <returns>
        /// True if event is handled successfully, else false
        /// </returns>
        bool logUserDefinedEvents(
            string strEventName,
            string strEntityID,
            string strEntityType,
            DateTime dt);

        /// <summary>
        /// Logs the entity level framework events.
        /// For eg.
        /// [ChildObject: Pump is deleted from parent object : W300-T0301-DB14-DB15-PU01.]
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="args">The event args object.</param>
        void LogEntityLevFrmwkEvents(object sender, EntityEventArgs args);

        /// <summary>
        /// Logs the framework events.
        /// For eg.
        /// New Ex/Import Project operation completed..
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="args">The event args object.</param>
        void LogFrameworkEvts(object sender, EntityEventArgs args);

        /// <summary>
        /// Logs the property value changes.
        /// For eg.
        /// [General: InstanceName changed to W300-T0301-DB14-DB15-PU01..]
        /// </summary>
        /// <param name="sender">The sender object of the event.</param>
        /// <param name="args">The event args object.</param>
        void LogPropValueChanges(object sender, EntityEventArgs args);

        /// <summary>
        /// Logs the entity level plugin events.
        /// For eg.
        /// [Simulation: Scaled Time:1.0 Hr/Sec..]
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="args">The event args object.</param>
        void LogEntityLevPluginEvts(object sender, EntityEventArgs args);
    }
}
