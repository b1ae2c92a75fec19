/*
 * One network's ID and the ';'-joined serial numbers downloaded to it.
 */
namespace Honeywell.WirelessTool.DiagnosticView
{
    public struct DownloadedNodes
    {
        public string NetworkID;
        public string NodesList;
    }
}
