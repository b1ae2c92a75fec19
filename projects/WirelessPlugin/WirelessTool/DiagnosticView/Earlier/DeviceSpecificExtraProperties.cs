namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Structure to store the device specific properties of a device.
    /// </summary>
    public struct DeviceSpecificExtraProperties
    {
        /// <summary>
        /// All three fields are text, as needed for display and for row updates.
        /// </summary>
        public string sSlotNumber;
        public string sSerialNumber;
        public string sState;
    }
}
