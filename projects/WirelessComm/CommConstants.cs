namespace Honeywell.WirelessTool.WirelessComm
{
    /// <summary>
    /// Constants required for comm processing
    /// </summary>
    public static class CommConstants
    {
        /// <summary>
        /// Default time out
        /// </summary>
        public const int DefaultTimeout = 250;
    }
}
