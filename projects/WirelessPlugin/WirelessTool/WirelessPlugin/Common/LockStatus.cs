using System;

namespace Honeywell.WirelessTool.WirelessPlugin.Common
{
    /// <summary>
    /// Enumeration LockStatus contains states of Lock status
    /// </summary>
    public enum LockStatus
    {
        /// <summary>
        /// Enum value of LOCKED
        /// </summary>
        LOCKED = 0,
        /// <summary>
        /// Enum value of UNLOCKED
        /// </summary>
        UNLOCKED,
        /// <summary>
        /// Enum value of Not Set
        /// </summary>
        NOT_SET,
    }
}
