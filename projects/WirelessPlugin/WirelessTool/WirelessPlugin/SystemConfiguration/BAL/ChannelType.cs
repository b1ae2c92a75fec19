using System;

namespace Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.BAL
{
    /// <summary>
    /// Enumeration type defines the type of ChannelType Window
    /// </summary>
    public enum ChannelType
    {
        /// <summary>
        /// Channel Type value SiteSurvey
        /// </summary>
        SiteSurvey,
        /// <summary>
        /// Channel Type value Default
        /// </summary>
        Default,
        /// <summary>
        /// Channel Type value Custom
        /// </summary>
        Custom
    }
}
