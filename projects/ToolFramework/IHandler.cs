namespace ToolFramework
{
    /// <summary>
    /// UI should expose event handler to support event handling.!
    /// </summary>
    public interface IHandler
    {
        /// <summary>
        /// Every manager receives framework events through this single entry point.
        /// </summary>
        void EventHandler(object sender, EntityEventArgs args);
    }
}
