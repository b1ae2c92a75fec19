namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate
{
    /// <summary>
    /// Structure storing Block start and end address
    /// </summary>
    internal struct BlockAddress
    {
        /// <summary>
        /// Start and End are unsigned, so subtracting End from Start wraps around rather than going
        /// negative.
        /// </summary>
        public uint Start;
        public uint End;
    }
}
