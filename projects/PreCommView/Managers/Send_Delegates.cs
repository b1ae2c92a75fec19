namespace Honeywell.WirelessTool.PreCommView.Managers
{
    /// <summary>
    /// SendProfileCompletedEventHandler
    /// </summary>
    /// <param name="sender">SendProfileCompleted</param>
    /// <param name="eventargs">SendProfileCompletedEventHandler eventargs</param>
    internal delegate void SendProfilecompletedEventHandler(object sender, SendProfileCompletedEventArgs eventargs);

    /// <summary>
    /// The delegate for the NodeCollectionChangeEvent notifications.
    /// Use for each AddNode and RemoveNode.
    /// </summary>
    /// <param name="sender">NodeCollectionChange Event</param>
    /// <param name="e">NodeCollectionChangeEventArgs</param>
    internal delegate void NodeCollectionChangeEventHandler(object sender, NodeCollectionChangeEventArgs e);
}
