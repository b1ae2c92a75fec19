namespace Honeywell.WirelessTool.WirelessComm
{
    /// <summary>
    /// Messages the communication manager raises through CommErrorOccured. The pre-commissioning
    /// view compares E_NO_DEVICES_FOUND by its text, so that text must stay as it is.
    /// </summary>
    internal static class CommStrings
    {
        internal static string E_CANNOT_OPEN_PORT
        {
            get { return "Cannot open the port: no USB radio adapter answered on any serial port."; }
        }

        internal static string E_PHY_NOT_INIT
        {
            get { return "The physical layer is not initialized."; }
        }

        internal static string E_PHY_PROTOCOL_NOT_INIT
        {
            get { return "The physical layer or the protocol is not initialized."; }
        }

        internal static string E_NO_DEVICES_FOUND
        {
            get { return "No Devices Found."; }
        }

        internal static string E_FAILED_TO_SCAN
        {
            get { return "Failed to scan for devices."; }
        }
    }
}
