namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate
{
    /// <summary>
    /// Result codes of a device's over-the-mesh update step.
    /// </summary>
    public enum LoadCommStatus
    {
        AssemblyUpdateSuccess = 0,
        AssemblyUpdateFailure = 1,
        CancelledByUser = 2,
        InitializeSLCNodeFailure = 3,
        SameBootloaderVersionError = 4,
        SetRFPasswordFailure = 5
    }
}
