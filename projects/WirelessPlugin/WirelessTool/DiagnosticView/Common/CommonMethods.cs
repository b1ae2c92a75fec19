/*
 * Turns wireless node data into display text for the diagnostic view and back again: node states
 * and node types become labels, mostly from ControlStrings; frequency codes become MHz text; and
 * raw event or value byte arrays become serial numbers, event checks and unsigned integers. Every
 * method is static and stateless and depends only on its arguments, so callers can use them in any
 * order. GetNodeTypeString and GetNodeTypeValueFromString are rough inverses, but several types
 * share or lack a label, so a round trip does not always return the starting type. The byte
 * helpers read values with BitConverter, so multi-byte results follow the machine's byte order.
 */
using System;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.DiagnosticView.Common
{
    /// <summary>
    /// CommonMethods class contains some common methods used by presentation layer
    /// </summary>
    public static class CommonMethods
    {
        /// <summary>
        /// Method to get the display node satates
        /// </summary>
        /// <param name="wnode"> node whose state is to be fetched</param>
        /// <returns>nodestate</returns>
        public static string GetNodeStateString(WirelessNode wnode)
        {
            // wnode must not be null, because its State is read right away; most states map to a
            // fixed label, and two states also look at the node's Type.
            switch(wnode.State)
            {
                case NodeState.FACTORY_FRESH:
                    return ControlStrings.FACTORY_FRESH;
                case NodeState.PRE_ALLOCATION:
                    return ControlStrings.PRE_ALLOCATION;
                case NodeState.Unknown:
                    return ControlStrings.UNKNOWN; 
                case NodeState.COMMISSIONING:
                    return ControlStrings.COMMISSIONING;
                case NodeState.MESH_RESTRUCTURING:
                    return ControlStrings.MESH_RESTRUCTURING;
                case NodeState.NORMAL:
                    return ControlStrings.NORMAL;
                case NodeState.RESCUE:
                    return ControlStrings.RESCUE;
                case NodeState.BOOTLOADER:
                    return "Bootloader";
                // One state value has two meanings: LRTWS and Gateway nodes show it as a mesh
                // update state, and every other type shows it as profile assigned or tamper.
                case NodeState.PROFILE_ASSIGNED_OR_TAMPER:
                    if (wnode.Type == NodeType.LRTWS ||
                        wnode.Type == NodeType.Gateway)
                    {
                        return "Mesh Update Ready";
                    }
                    else
                    {
                        return "Profile Assigned Tamper";
                    }
                // The same type split as above: LRTWS and Gateway read this state as a mesh update
                // in progress, and other nodes read it as a rejected slot.
                case NodeState.REJECTED:
                    if (wnode.Type == NodeType.LRTWS ||
                        wnode.Type == NodeType.Gateway)
                    {
                        return "Mesh Update In Progress";
                    }
                    else
                    {
                        return "Slot Rejected";
                    }
                case NodeState.SITE_SURVEY_PENDING:
                    return "Site Survey Pending";
                case NodeState.ActiveScan:
                    return "Active Scan";
                case NodeState.DISTRIBUTOR:
                    return "Distributor";
                // States with no case of their own show their enum name; a numeric value outside
                // the enum's defined names prints as its number.
                default:
                    return wnode.State.ToString();
            }
        }

        /// <summary>
        /// Display or hide the Screen lib
        /// </summary>
        /// <param name="bEnable"> true - show the Screenlib</param>
        public static void EnableDisableScreenSelection(bool bEnable, ToolFramework.IMenuMgr m_objIMenuMgr)
        {
            // The menu item must exist under the exact name "Screen" and must be a ToolStripItem;
            // a null result would make the next line throw, and any other type would make this
            // cast throw.
            System.Windows.Forms.ToolStripItem objItem = (System.Windows.Forms.ToolStripItem)m_objIMenuMgr.FindMenuItemByName("Screen");

            objItem.Visible = bEnable;
        }

        /// <summary>
        /// Returns the Serial number from Byte Array
        /// </summary>
        /// <param name="bytearr">Serial number</param>
        /// <returns>Serial number of a node</returns>
        public static long GetSerialNumber(byte[] bytearr)
        {
            // Reads the first eight bytes in machine byte order, so the array must hold at least
            // eight bytes; a shorter array makes BitConverter throw instead of returning a partial
            // number.
            return BitConverter.ToInt64(bytearr, 0);
        }

        /// <summary>
        /// Whether this event is slot realloctaion event
        /// </summary>
        /// <param name="bytearr">Event byte array</param>
        /// <returns>True if event is slot realloctaion</returns>
        public static bool IsASlotReallocationEvent(byte[] bytearr)
        {
            // Only the first byte of the event is checked; a null or empty array returns false
            // rather than throwing.
            if (null != bytearr &&
                bytearr.Length > 0 &&
                bytearr[0] == 19)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Whether this event is a "slot realignment event"
        /// </summary>
        /// <param name="bytearr">Event byte array</param>
        /// <returns>True if this is a slot realignment event</returns>
        public static bool IsASlotRealignmentEvent(byte[] bytearr)
        {
            // Uses the same first-byte test as the reallocation check, but against 13 instead of
            // 19, so one array can never pass both checks.
            if (null != bytearr &&
                bytearr.Length > 0 &&
                bytearr[0] == 13)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Frequency mapped string from int
        /// </summary>
        /// <param name="nValue">value</param>
        /// <returns>Output</returns>
        public static string GetFrequencyMappedString(int nValue)
        {
            #region switch

            // An exact-match lookup from an integer code to its display frequency, for example
            // 15000000 gives "915 MHz"; the case order has no effect, and there is no rounding or
            // range matching, so a code that is off by one gets no label.
            switch (nValue)
            {
                case 14787379:
                    return "902.03 MHz";
                case 14793114:
                    return "902.37 MHz";
                case 14798848:
                    return "902.72 MHz";
                case 14804582:
                    return "903.07 MHz";
                case 14810317:
                    return "903.42 MHz";
                case 14816051:
                    return "903.77 MHz";
                case 14821786:
                    return "904.12 MHz";
                case 14827520:
                    return "904.47 MHz";
                case 14860288:
                    return "906.47 MHz";
                case 14893056:
                    return "908.47 MHz";
                case 14925824:
                    return "910.47 MHz";
                case 14958592:
                    return "912.47 MHz";
                case 14991360:
                    return "914.47 MHz";
                case 15024128:
                    return "916.47 MHz";
                case 15056896:
                    return "918.47 MHz";
                case 15089664:
                    return "920.46 MHz";
                case 15122432:
                    return "922.46 MHz";
                case 15155200:
                    return "924.46 MHz";
                case 15160934:
                    return "924.81 MHz";
                case 15166669:
                    return "925.16 MHz";
                case 15172403:
                    return "925.51 MHz";
                case 15178138:
                    return "925.86 MHz";
                case 15183872:
                    return "926.21 MHz";
                case 15189606:
                    return "926.56 MHz";
                case 15195341:
                    return "926.91 MHz";
                case 14836065:
                    return "905 MHz";
                case 14868852:
                    return "907 MHz";
                case 14901639:
                    return "909 MHz";
                case 14934426:
                    return "911 MHz";
                case 14967213:
                    return "913 MHz";
                case 15000000:
                    return "915 MHz";
                case 15032786:
                    return "917 MHz";
                case 15065573:
                    return "919 MHz";
                case 15098360:
                    return "921 MHz";
                case 15131147:
                    return "923 MHz";
                // Unknown codes give an empty string rather than an error, so callers get a blank
                // cell for a frequency they cannot map.
                default:
                    return string.Empty;

            }
            #endregion
        }


        /// <summary>
        /// Returns the Unit Type String
        /// </summary>
        /// <param name="nNodeType">Node Type value</param>
        /// <returns>Unit Type value</returns>
        public static string GetNodeTypeString(int nNodeType)
        {
            // Any integer can be cast to NodeType, so a value with no defined member reaches the
            // default branch of the enum overload and returns ControlStrings.UNKNOWN.
            try
            {
                return GetNodeTypeString((NodeType)nNodeType);
            }
            catch { }
            return string.Empty;
        }
        /// <summary>
        /// Returns the Unit Type String
        /// </summary>
        /// <param name="enumNodeType">Node Type as NodeType</param>
        /// <returns>Unit Type value</returns>
        public static string GetNodeTypeString(NodeType enumNodeType)
        {
            // LCD and LCD_TYPE share the LCD_UI label, while SoundDevice and FireFlashFSDevice
            // return an empty string, so those types show a blank label instead of the unknown
            // text.
            switch (enumNodeType)
            {

                case NodeType.Detector:
                    return ControlStrings.DETECTOR;
                case NodeType.IoDetector:
                    return ControlStrings.DORVEREX_DETECTOR;
                case NodeType.LRTWS:
                    return ControlStrings.LRT;
                case NodeType.Invalid:
                    return ControlStrings.INVALID;
                case NodeType.LCD:
                    return ControlStrings.LCD_UI;
                case NodeType.LCD_TYPE:
                    return ControlStrings.LCD_UI;
                case NodeType.OrphanNode:
                    return ControlStrings.ORPHAN_DEVICE;
                case NodeType.RMU:
                    return ControlStrings.MCP;
                case NodeType.RelayMonitor:
                    return ControlStrings.OUTPUT;
                case NodeType.Repeater:
                    return ControlStrings.REPEATER;
                case NodeType.SounderMonitor:
                    return ControlStrings.SOUNDER;
                case NodeType.Relay:
                    return ControlStrings.Relay;
                case NodeType.SounderStrobe:
                    return ControlStrings.SOUNDER_STROBE;
                case NodeType.Strobe:
                    return ControlStrings.STROBE;
                case NodeType.SiteSurvey:
                    return ControlStrings.SITE_SURVEY;
                case NodeType.USBAdapter:
                    return ControlStrings.USB_ADAPTER;
                case NodeType.AcclimateDetector:
                    return ControlStrings.Acclimate;
                case NodeType.Gateway:
                    return ControlStrings.GATEWAY;
                case NodeType.Heat:
                    return ControlStrings.Heat;
                case NodeType.Monitor:
                    return ControlStrings.Monitor;
                case NodeType.SoundDevice:
                    return string.Empty;
                case NodeType.Photo:
                    return ControlStrings.Photo;
                case NodeType.PhotoHeat:
                    return ControlStrings.Photo_Heat;
                case NodeType.Pull:
                    return ControlStrings.Pull;
                case NodeType.SYNC_MODULE:
                    return ControlStrings.SYNC_MODULE;
                case NodeType.AVBase:
                    return ControlStrings.AV_BASE;
                case NodeType.FireFlashFSDevice:
                    return string.Empty;
                default:
                    return ControlStrings.UNKNOWN;
            }
        }

        /// <summary>
        /// Returns the Unit Type value from its string
        /// </summary>
        /// <param name="strValue">string contains Unit type value</param>
        /// <returns>Unit Type value</returns>
        public static byte GetNodeTypeValueFromString(string strValue)
        {
            // A null or empty string skips every comparison and returns Invalid.
            if (null != strValue && !strValue.Equals(string.Empty))
            {


                // The comparisons are exact and case-sensitive, and they run from top to bottom;
                // the first label that matches decides the type.
                if (strValue.Equals(ControlStrings.DETECTOR))
                    return (byte)NodeType.Detector;
                if (strValue.Equals(ControlStrings.DORVEREX_DETECTOR))
                    return (byte)NodeType.IoDetector;
                if (strValue.Equals(ControlStrings.GATEWAY))
                    return (byte)NodeType.Gateway;
                if (strValue.Equals(ControlStrings.OUTPUT))
                    return (byte)NodeType.RelayMonitor;
                if (strValue.Equals(ControlStrings.SOUNDER))
                    return (byte)NodeType.SounderMonitor;
                if (strValue.Equals(ControlStrings.Relay))
                    return (byte)NodeType.Relay;
                if (strValue.Equals(ControlStrings.SOUNDER_STROBE))
                    return (byte)NodeType.SounderStrobe;
                if (strValue.Equals(ControlStrings.STROBE))
                    return (byte)NodeType.Strobe;
                if (strValue.Equals(ControlStrings.USB_ADAPTER))
                    return (byte)NodeType.USBAdapter;
                // Because LCD_UI maps back only to LCD_TYPE, a node of type LCD that is turned to
                // text and back comes back as LCD_TYPE.
                if (strValue.Equals(ControlStrings.LCD_UI))
                    return (byte)NodeType.LCD_TYPE;
                if (strValue.Equals(ControlStrings.REPEATER))
                    return (byte)NodeType.Repeater;
                if (strValue.Equals(ControlStrings.Acclimate))
                    return (byte)NodeType.AcclimateDetector;
                if (strValue.Equals(ControlStrings.Photo))
                    return (byte)NodeType.Photo;
                if (strValue.Equals(ControlStrings.Photo_Heat))
                    return (byte)NodeType.PhotoHeat;
                if (strValue.Equals(ControlStrings.Heat))
                    return (byte)NodeType.Heat;
                if (strValue.Equals(ControlStrings.Monitor))
                    return (byte)NodeType.Monitor;
                if (strValue.Equals(ControlStrings.Pull))
                    return (byte)NodeType.Pull;
                if (strValue.Equals(ControlStrings.SYNC_MODULE))
                    return (byte)NodeType.SYNC_MODULE;
                if (strValue.Equals(ControlStrings.AV_BASE))
                    return (byte)NodeType.AVBase;
            }
            // Labels with no check above also land here, including LRT, MCP, orphan device, site
            // survey, invalid and unknown, so those types cannot be recovered from their text.
            return (byte)NodeType.Invalid;
        }

        /// <summary>
        /// Returns node type from the broader range nodetypes
        /// </summary>
        /// <param name="enumNodeTypeBroaderRange">Node type in the broader range</param>
        /// <returns>Node type</returns>
        public static NodeType GetNodeTypeFromBroaderRangeTypes(NodeTypeBroaderRange enumNodeTypeBroaderRange)
        {
            // The value is cast to byte before it becomes NodeType, so in an unchecked context
            // only its low eight bits remain; for example, 0x105 becomes NodeType value 5.
            return (NodeType)((byte)enumNodeTypeBroaderRange);
        }

        #region MOVED_METHODS
        /// <summary>
        /// Converts bytes array to an unsigned integer
        /// </summary>
        /// <param name="bytearrParam">Bytes array</param>
        /// <returns>Succesfully converted integer value</returns>
        public static uint ConvertBytesArrayToInt____MOVED(byte[] bytearrParam)
        {
            if (null == bytearrParam)
            {
                // A null array gives 0, so a caller cannot tell a missing array from a real zero
                // value.
                return 0;
            }

            // The input bytes go into the low positions of a zeroed four-byte buffer, so shorter
            // arrays are zero-padded; for example, {0x01, 0x02} reads as 0x0201, which is 513, on
            // a little-endian machine.
            byte[] temp = new byte[4];
            for (int i = 0; i < bytearrParam.Length; i++)
            {
                temp[i] = bytearrParam[i];
            }

            return BitConverter.ToUInt32(temp, 0);
        }

        /// <summary>
        /// Converts a range of bytes in an array into an unsigned integer
        /// </summary>
        /// <param name="bytearr">Bytes array to be converted to Integer</param>
        /// <param name="nStartIndex">Start index of the byte array</param>
        /// <param name="nEndIndex">End index of byte array</param>
        /// <returns>Integer</returns>
        public static uint ConvertPartialBytesInToInt____MOVED(byte[] bytearr, int nStartIndex, int nEndIndex)
        {
            try
            {
                // Both indexes are inclusive, and the range must lie inside the array with the
                // start not after the end; a null array or a range that breaks these rules returns
                // 0.
                if (null != bytearr && (nStartIndex <= nEndIndex && 
                                       bytearr.Length>nEndIndex))
                {
                    // The inclusive range gives a length of end minus start plus one; for example,
                    // start 2 and end 3 copy two bytes, which the helper then zero-pads to four.
                    byte[] tempBytes = new byte[(nEndIndex - nStartIndex) + 1];

                    for (int i = 0; i < tempBytes.Length; i++)
                    {
                        tempBytes[i] = bytearr[(i + nStartIndex)];
                    }
                    return ConvertBytesArrayToInt____MOVED(tempBytes);
                }
            }
            catch { }
            // Any exception raised while copying or converting is caught and also gives 0.
            return 0;
        }
        #endregion

    }
}
