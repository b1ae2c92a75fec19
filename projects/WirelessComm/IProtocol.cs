using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessComm
{
    /// <summary>
    /// Protocol interface
    /// </summary>
    internal interface IProtocol
    {
        /// <summary>
        /// Decode data into packet
        /// </summary>
        /// <param name="data">Data</param>
        /// <returns>WirelessPacket</returns>
        WirelessPacket Decode(byte[] data);

        /// <summary>
        /// Decode History into packet
        /// </summary>
        /// <param name="data">History</param>
        /// <param name="hData">HistoryData </param>
        /// <returns>WirelessPacket</returns>
        WirelessPacket DecodeDiagnostic(byte[] data, HistoryData hData);

        /// <summary>
        /// Decode History into packet
        /// </summary>
        /// <param name="data">History</param>
        /// <param name="hData">HistoryData </param>
        /// <returns>WirelessPacket</returns>
        WirelessPacket DecodeDiagnostic(byte[] data, LiveEventsData hData);

        /// <summary>
        /// Encode WirelessPacket into data
        /// </summary>
        /// <param name="data">WirelessPacket</param>
        /// <returns>Data</returns>
        byte[] Encode(WirelessPacket packet);
    }

   
}
