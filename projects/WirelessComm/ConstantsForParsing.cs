/*
 * Holds character-valued command identifiers for snapshot status and snapshot response messages.
 */
namespace Honeywell.WirelessTool.WirelessComm
{
    public static class ConstantsForParsing
    {
        public const int SNAPSHOT_STATUS_COMMAND_ID = 'D';
        public const int SNAPSHOT_RESPONSE_COMMAND_ID = 'E';
    }
}
