/*
 * Two enums: channel list kinds numbered from one, and create/edit modes.
 */
namespace Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL
{
    internal enum TypeOfChannelList
    {
        /// <summary>
        /// Zero matches no member here.
        /// </summary>
        SITESURVEY = 1,
        DEFAULT = 2,
        CUSTOM = 3,
    }

    public enum Mode
    {
        Create,
        Edit
    }
}
