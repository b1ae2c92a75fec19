/*
 * Converts between InstallationMode values and their member-name strings. ADVANCED,
 * BASIC_CONTINUATION and BASIC_NEW map both ways, so each survives a round trip. Any other value
 * gives an empty string, and any other text gives NONE.
 */
using System;
#region NameSpace

using Honeywell.WirelessTool.PreCommView.GUI;

#region Default using Namespace
using ToolFramework;
#endregion

#endregion
namespace Honeywell.WirelessTool.PreCommView
{
    /// <summary>
    /// public functions for Commissioning
    /// </summary>
    public static class PrecommmPublicMethods
    {
        #region Public methods
        /// <summary>
        /// returns the string for the installation mode
        /// </summary>
        /// <param name="enumInstallationMode"></param>
        /// <returns></returns>
        public static string GetInstallationModeConstString(InstallationMode enumInstallationMode)
        {
            // NONE and every other unlisted value fall to the default and give an empty string.
            switch (enumInstallationMode)
            {
                case InstallationMode.ADVANCED:
                    return InstallationMode.ADVANCED.ToString();

                case InstallationMode.BASIC_CONTINUATION:
                    return InstallationMode.BASIC_CONTINUATION.ToString();

                case InstallationMode.BASIC_NEW:
                    return InstallationMode.BASIC_NEW.ToString();

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// returns the installation mode for the given string
        /// </summary>
        /// <param name="strInstallationMode"></param>
        /// <returns></returns>
        public static InstallationMode GetInstallationModeEnumFromString(string strInstallationMode)
        {
            // Equals is ordinal and case-sensitive, so "advanced" yields NONE; a null argument
            // throws because Equals is called on it.
            if (strInstallationMode.Equals(InstallationMode.ADVANCED.ToString()))
                return InstallationMode.ADVANCED;

            else if (strInstallationMode.Equals(InstallationMode.BASIC_CONTINUATION.ToString()))
                return InstallationMode.BASIC_CONTINUATION;

            else if (strInstallationMode.Equals(InstallationMode.BASIC_NEW.ToString()))
                return InstallationMode.BASIC_NEW;

            else
                return InstallationMode.NONE;
        }
        #endregion
    }//eof class
}//eof namespace
