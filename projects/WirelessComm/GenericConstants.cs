namespace Honeywell.WirelessTool.WirelessComm
{
    /// <summary>
    /// Constants required for working with FREDAN nodes
    /// </summary>
    public static class GenericConstants
    {
        /// <summary>
        /// Zero Length
        /// </summary>
        public const int ZeroLength = 0;

        /// <summary>
        /// Header length     = opcode(1) + nodetype(1) + serial no(4) + hop(1)
        /// 
        /// </summary>
        public const int HeaderLength = 7;

        /// <summary>
        /// Trailer length
        /// </summary>
        public const int TrailerLength = 0;

        /// <summary>
        /// CRC length
        /// </summary>
        public const int CRCLength = 1;
    }
}
