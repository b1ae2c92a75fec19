namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate
{
    /// <summary>
    /// The one-byte lock request sent to a gateway: 1 unlocks, 2 locks (the values the scan
    /// form's lock command sends).
    /// </summary>
    public enum LockMethod
    {
        UNLOCKED = 1,
        CONFIRMED_COMMAND = 2
    }
}
