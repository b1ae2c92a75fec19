using System;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Enumeration InitialScreenType stores the Intital Screen Type
    /// </summary>
    public enum InitialScreenType
    {
        /// <summary>
        /// Enum value of START_USING
        /// </summary>
        START_USING = 0,
        /// <summary>
        /// Enum value of CREATE_OR_OPEN_JOBSITE
        /// </summary>
        CREATE_OR_OPEN_JOBSITE,
        /// <summary>
        /// Enum value of CREATE_JOBSITE
        /// </summary>
        CREATE_JOBSITE,
        /// <summary>
        /// Enum value of VIEW_SELECTION_FOREGROUND
        /// </summary>
        VIEW_SELECTION_FOREGROUND,
    }
}
