namespace Honeywell.WirelessTool.PreCommView.GUI
{
    /// <summary>
    /// Column indexes of the device label grid of Set_Device_Labels, in the order the designer
    /// adds the columns: serial number, device type, then the label the user types.
    /// </summary>
    internal enum DeviceLablTable
    {
        SerialNumber = 0,
        DeviceType = 1,
        strDeviceLabel = 2
    }
}
