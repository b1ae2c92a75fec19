namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Values shared by the firmware update steps.
    /// </summary>
    public static class CommonFunctions
    {
        /// <summary>
        /// Status codes a gateway reports for a mesh update step.
        /// </summary>
        public enum ErrorCodes
        {
            GW_ERR_SUCCESS = 0,
            GW_ERR_INFO_UPDATE_TIMEOUT = 1
        }
    }
}
