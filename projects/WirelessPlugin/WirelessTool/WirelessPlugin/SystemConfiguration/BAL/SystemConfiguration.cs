using System;
using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.BAL
{
    /// <summary>
    /// One wireless system (profile) of the jobsite: its network (mesh) ID, its profile ID and the
    /// devices the profile has been assigned to.
    /// </summary>
    [Serializable]
    public class SystemConfiguration
    {
        public string networkID = string.Empty;
        public int profileID;
        public List<string> serialNumberOfDevices = new List<string>();
        public List<WirelessNode> devicesProfileAssigned = new List<WirelessNode>();
    }
}
