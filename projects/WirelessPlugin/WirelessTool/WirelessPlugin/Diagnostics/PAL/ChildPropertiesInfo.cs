namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// One child of the selected device as listed in the properties panel.
    /// </summary>
    public class ChildPropertiesInfo
    {
        public string strAddress = string.Empty;
        public string strRSSI = string.Empty;
        public string strSlot = string.Empty;
    }
}
