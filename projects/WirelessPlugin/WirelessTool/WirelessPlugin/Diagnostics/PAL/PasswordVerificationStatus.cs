using System;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Enumeration PasswordVerificationStatus stores the states of the password verification
    /// </summary>
    public enum PasswordVerificationStatus
    {
        /// <summary>
        /// Enum value of VERIFIED
        /// </summary>
        VERIFIED = 0,
        /// <summary>
        /// Enum value of NOT_VERIFIED
        /// </summary>
        NOT_VERIFIED,
        /// <summary>
        /// Enum value of CANCELLED
        /// </summary>
        CANCELLED,
        /// <summary>
        /// Enum value of FORGOT
        /// </summary>
        FORGOT,
        /// <summary>
        /// Enum value of GATEWAY_NOT_PROPER
        /// </summary>
        GATEWAY_NOT_PROPER,
        /// <summary>
        /// Enum value of NONE
        /// </summary>
        NONE
    }
}
