namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Nodes dwonlaoded for the new entity
    /// </summary>
    public struct DownloadedNodes
    {
        /// <summary>
        /// All nodes are held in one string, together with the ID of their network.
        /// </summary>
        public string NodesList;
        public string NetworkID;
    }
}
