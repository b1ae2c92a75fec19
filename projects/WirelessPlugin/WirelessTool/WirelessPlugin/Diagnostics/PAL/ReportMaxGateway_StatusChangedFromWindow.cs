namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Enumeration ReportMaxGateway_StatusChangedFromWindow stores the states of ReportMaxGateway Window.
    /// </summary>
    public enum ReportMaxGateway_StatusChangedFromWindow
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
