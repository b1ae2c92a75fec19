/*
 * Event data holding one profile name, set only by the constructor and read back through
 * ChangedProfileName.
 */
using System;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    /// <summary>
    /// Summary description for ShowProfileNameArgs.
    /// </summary>
    public class ShowProfileNameArgs : EventArgs
    {
        public ShowProfileNameArgs(String newProfileName)
        {
            this.profileName = newProfileName;
        }

        public String ChangedProfileName
        {
            get { return profileName; }
        }
        /// <summary>
        /// The constructor always overwrites this default, even with null.
        /// </summary>
        private String profileName = String.Empty;

    }
}
