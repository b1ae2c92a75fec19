/*
 * Pairs event command fields with a raw byte array; both start null.
 */
namespace Honeywell.WirelessTool.DiagnosticView
{
    public class EventCommandContent
    {
        public EventCommandXMLFields objEventCommandXMLFields;
        public byte[] bytearr;
        public EventCommandContent()
        {
        }        
    }
}
