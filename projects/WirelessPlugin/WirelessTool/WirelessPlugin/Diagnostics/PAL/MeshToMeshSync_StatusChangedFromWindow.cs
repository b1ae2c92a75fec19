namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Enumeration MeshToMeshSync_StatusChangedFromWindow stores the status of the mesh to mesh sync window.
    /// </summary>
    public enum MeshToMeshSync_StatusChangedFromWindow
    {
        /// <summary>
        /// ENABLE_NOW when user clicks on "Enable Now" button
        /// </summary>
        ENABLE_NOW,
        /// <summary>
        /// DISABLE_NOW when user clicks on "Disable Now" button
        /// </summary>
        DISABLE_NOW,
        /// <summary>
        /// CANCELED when user cancels the operation
        /// </summary>
        CANCELED,
    }
}
