/*
 * Pairs a normalised device serial number with its device label.
 */
namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// The DeviceLabels project entity supplies both strings.
    /// </summary>
    public struct DeviceLabelsMapping
    {
        public string SerialNumber;
        public string DeviceLabel;
    }
}
