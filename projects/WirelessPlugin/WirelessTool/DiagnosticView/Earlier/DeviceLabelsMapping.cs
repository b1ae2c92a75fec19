namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Mapping between device labels and serial number.
    /// </summary>
    public struct DeviceLabelsMapping
    {
        /// <summary>
        /// Both fields are text; the serial number is used as the key for finding a device's label.
        /// </summary>
        public string SerialNumber;
        public string DeviceLabel;
    }
}
