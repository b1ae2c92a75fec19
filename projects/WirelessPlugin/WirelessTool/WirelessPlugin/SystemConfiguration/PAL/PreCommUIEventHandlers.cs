namespace Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL
{
    public class PreCommUIEventHandlers
    {

        //Scan event
        public delegate void UpdateUIProfileInfo(BAL.SystemConfiguration objSysConfig);

        public event UpdateUIProfileInfo updatedNameMeshID;

        /// <summary>
        /// The event is raised only when it has subscribers. With none, the call does nothing.
        /// </summary>
        public void generateDeviceSelectEvent(BAL.SystemConfiguration objSysConfig)
        {
            if (updatedNameMeshID != null)
            {
                updatedNameMeshID(objSysConfig);
            }
        }

        //Switch scan event
        public delegate void switchScan_Import(bool bFlag);
        public event switchScan_Import scanSwitchEvent;

        /// <summary>
        /// Switch the view depending on the complenetion of
        /// a scan or an import.
        /// </summary>
        public void switchScanEvent(bool bFlag)
        {
            if (scanSwitchEvent != null)
            {
                scanSwitchEvent(bFlag);
            }
        }
    }
}
