/*
 * Names a device and flags whether it can make voice calls and automated voice calls.
 */
namespace ToolFramework
{
    public class TAPIDeviceInfo
    {
        public string DeviceName;
        public bool CanMakeVoiceCall;
        public bool CanMakeAutomatedVoiceCall;

        public TAPIDeviceInfo()
        {
        }
    }
}
