/*
 * Holds one child's slot, RSSI and address, each a byte.
 */
namespace Honeywell.WirelessTool.DiagnosticView
{
    public struct ChildDetails
    {
        public byte nSlotNumber;
        public byte nRSSI;
        public byte nAddress;
    }
}
