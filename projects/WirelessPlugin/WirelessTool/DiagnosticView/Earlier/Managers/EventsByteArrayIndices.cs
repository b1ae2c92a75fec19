#region Imports


#endregion

namespace Honeywell.WirelessTool.DiagnosticView.Managers
{
    /// <summary>
    /// Defines the indices that identify the bytes of the wireless event packet.
    /// </summary>
    public enum EventsByteArrayIndices
    {
        /// <summary>
        /// Byte 0 of an event packet holds the command ID that is compared with the ViewConstants
        /// command IDs.
        /// </summary>
        COMMAND_ID = 0
    }
}
