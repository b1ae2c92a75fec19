/*
 * Holds one device's topology record as plain strings: its serial number, three parent slots and
 * four child slots. Every slot starts as an empty string, and the properties only read or write
 * their field with no checks, so callers decide what an empty slot means.
 */
namespace Honeywell.WirelessTool.DiagnosticView.HelperClasses
{
    public class NetworkStatsParrentChilds
    {
        /// <summary>
        /// This is class having topology information.
        /// This is maintaining the first parrent, second parrent and  third parrent
        /// This is maintaining the first child, second child, third child, fourth child
        /// and device serial number
        /// </summary>
        public NetworkStatsParrentChilds()
        {
        }
        /// <summary>
        /// Backing fields differ from their properties only in the case of the first letter:
        /// capitalised names such as DeviceFirstParrent are fields behind lower-case properties
        /// such as deviceFirstParrent. The serial number follows the reverse pattern.
        /// </summary>
        string deviceSerialNumber = string.Empty;
        string DeviceFirstParrent = string.Empty;
        string DeviceSecondParrent = string.Empty;
        string DeviceThirdParrent = string.Empty;
        string DeviceFirstChild = string.Empty;
        string DeviceSecondChild = string.Empty;
        string DeviceThirdChild = string.Empty;
        string DeviceFourthChild = string.Empty;
        /// <summary>
        /// No validation is done, so assigning null replaces the empty-string default.
        /// </summary>
        public string DeviceSerialNumber
        {
            get
            {
                return deviceSerialNumber;
            }
            set
            {
                deviceSerialNumber = value;
            }
        }

        public string deviceFirstParrent
        {
            get
            {
                return DeviceFirstParrent;
            }
            set
            {
                DeviceFirstParrent = value;
            }

        }

        public string deviceSecondParrent
        {
            get
            {
                return DeviceSecondParrent;
            }
            set
            {
                DeviceSecondParrent = value;
            }
        }

        public string deviceThirdParrent
        {
            get
            {
                return DeviceThirdParrent;
            }
            set
            {
                DeviceThirdParrent = value;
            }
        }

        public string deviceFirstChild
        {
            get
            {
                return DeviceFirstChild;
            }
            set
            {
                DeviceFirstChild = value;
            }
        }

        public string deviceSecondChild
        {
            get
            {
                return DeviceSecondChild;
            }
            set
            {

                DeviceSecondChild = value;
            }
        }

        public string deviceThirdChild
        {
            get
            {
                return DeviceThirdChild;
            }
            set
            {
                DeviceThirdChild = value;
            }
        }

        public string deviceFourthChild
        {
            get
            {
                return DeviceFourthChild;
            }
            set
            {
                DeviceFourthChild = value;
            }
        }

    }
}
