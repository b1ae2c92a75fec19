#region Import region

using System;
using System.Collections.Generic;

#endregion

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// A strucutre for holding the snapshot package.
    /// </summary>
    public struct SnapshotsPackage
    {
        /// <summary>
        /// List to store the Packet Byte Array.
        /// </summary>
        public List<byte[]> lstbytarrEvents;

        /// <summary>
        /// List to store the Packet Byte Array.
        /// </summary>
        public List<byte[]> lstbytarrNetworkTopologies;

        /// <summary>
        /// The position where the Reallocation/Realginment is present in the events.
        /// </summary>
        public int nIndexOfRealignmentOrReallocation;
    }
}
