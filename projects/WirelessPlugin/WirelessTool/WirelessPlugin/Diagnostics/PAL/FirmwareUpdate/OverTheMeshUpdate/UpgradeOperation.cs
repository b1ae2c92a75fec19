using System;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate
{
    /// <summary>
    /// Type of Upgarde
    /// </summary>
    public enum UpgradeOperation
    {
        /// <summary>
        /// Individual Upgrade
        /// </summary>
        Individual = 1,

        /// <summary>
        /// Over The Mesh Upgrade
        /// </summary>
        OvertheMesh
    }
}
