namespace Honeywell.WirelessTool.WirelessComm
{
    /// <summary>
    /// This class will have the constants required for
    /// working with PC Adapter / ACTAssist.
    /// </summary>
    public static class AdapterConstants
    {
        /// <summary>
        /// ZeroLength
        /// </summary>
        public const int ZeroLength = 0;

        /// <summary>
        /// HeaderLength
        /// </summary>
        public const int HeaderLength = 2;

        /// <summary>
        /// TrailerLength
        /// </summary>
        public const int TrailerLength = 0;

        /// <summary>
        /// CRCLength
        /// </summary>
        public const int CRCLength = 1;

        /// <summary>
        /// Delimeter Length
        /// </summary>
        public const int DelimeterLength = 2;

        /// <summary>
        /// ScanDeley
        /// </summary>
        public const int ScanDeley    = 32000;

        /// <summary>
        /// Adapter messages start = 0x01
        /// </summary>
        public const byte AdapterMessagesStart = 0x01;

        /// <summary>
        /// Adapter messages end = 0x14
        /// </summary>
        public const byte AdapterMessagesEnd   = 0x14;
    }
}
