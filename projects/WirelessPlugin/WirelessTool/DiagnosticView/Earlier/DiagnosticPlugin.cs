// In this build only the members that DiagnosticView lacks are compiled from this file; the others repeat DiagnosticView members or cannot compile here (README), and stay out under #if DIAGNOSTICVIEW_EARLIER.
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;
//using ALTAS;
using Honeywell.Aegis.Docking;
//using Honeywell.WirelessTool.DiagnosticView.Converters;
using System.Timers;
using System.Data;
//using Honeywell.WirelessTool.DiagnosticView.GUI;
//using Honeywell.WirelessTool.DiagnosticView.Managers;
//using Honeywell.WirelessTool.Converters.BusinessObjects;
//using Honeywell.WirelessTool.Converters;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Drawing;
//using Honeywell.WirelessTool.DiagnosticView.Helpers;
using Excel = Microsoft.Office.Interop.Excel;
using System.Threading;
//using Honeywell.WirelessTool.DiagnosticView.Validators;
//using Honeywell.WirelessTool.DiagnosticView.Serializers;
using System.Security.Cryptography.X509Certificates;
//using Honeywell.WirelessTool.DiagnosticView.Providers;
//using Honeywell.WirelessTool.Converters.Network;
//using PlanMonEditor;

using PopupMessages = Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {

        #region enums

#if DIAGNOSTICVIEW_EARLIER
        public enum DisplayMessageType
        {
            ERROR,
            WARNING,
            CONFIRMATION,
            INFORMATION
        }

        public enum EntityRelationship
        {
            SELF, PARENT, CHILD
        }

        enum Parent
        {
            FIRST, SECOND
        }

        enum CurrentState
        {
            NONE,
            SCANLIST,
            EVENT,
            CONFIRM_DOWNLOAD,
            NETWORK_TOPOLOGY,
            NETWORK_TOPOLOGY_INFO,
            LIVE_EVENTS,
            START_MESH_WIRELESS_SERVICE
        };
#endif

        #endregion

        #region varibles

        public List<byte[]> m_objEventEntitiesList;

        private const int I_SERIALNUMBER_LENGTH = 4;

        internal WirelessNode nodeGlobal;

        ViewRequestEventHandler br;

        EventHandler bs;

        public static int nStatSerialNumberDisplayDigits;

        DisplayPropertiesValues dsplyPropertiesValues;

        public CommonProperties objCommonProperties;

        private ConnectNode connectNodeform;

        private System.Timers.Timer startRetrieveNetworkTopology;

        private List<Entity> lstRemovedEntities;

        private ToolFramework.IPlanMonEditor m_objIPlanMonEditor;
#if DIAGNOSTICVIEW_EARLIER

        private void DNPTestStaticMethods()
        {
            m_objprjrootentity = m_objIProjectMgr.GetActiveProject();
            DiagnosticsGlobal.GetDownloadedNodesList(m_objprjrootentity, m_objIProjectMgr);
        }

        /// <summary>
        /// MainWindowHandle is IntPtr.Zero when the process has no main window, and the message box
        /// then shows without an owner.
        /// </summary>
        public static IntPtr GetCurrentInstanceWindowHandle()
        {
            IntPtr hWnd = IntPtr.Zero;
            System.Diagnostics.Process me = System.Diagnostics.Process.GetCurrentProcess();
            if (me != null)
            {
                hWnd = me.MainWindowHandle;
            }
            return hWnd;
        }

        /// <summary>
        /// Reads the hex digit seventh from the right of the serial number, which is bits 24 to 27,
        /// and returns it as 0 to 15. Example: "83886080" is 0x5000000, giving 5. Returns 0 for
        /// fewer than seven hex digits or unparsable input.
        /// </summary>
        public static byte GetDeviceTypeFromSerialNumber(string strSerialNumberInDecimalFormat)
        {
            try
            {
                string strHexEquivalentString = ConvertDecimalStringToHex(strSerialNumberInDecimalFormat);
                // Convert.ToString(long, 16) emits lowercase digits and gives 16 two's-complement
                // digits for a negative value. Both cases are still handled by the switch.
                if (strHexEquivalentString != null && strHexEquivalentString.Length >= 7)
                {
                    char chDeciderChar = strHexEquivalentString[strHexEquivalentString.Length - 7];
                    if (chDeciderChar >= '0' && chDeciderChar <= '9')
                    {
                        return byte.Parse(chDeciderChar.ToString());
                    }
                    else
                    {
                        switch (chDeciderChar)
                        {
                            case 'A':
                            case 'a': return 10;
                            case 'B':
                            case 'b': return 11;
                            case 'C':
                            case 'c': return 12;
                            case 'D':
                            case 'd': return 13;
                            case 'E':
                            case 'e': return 14;
                            case 'F':
                            case 'f': return 15;
                        }
                    }
                }
            }
            catch { }
            return 0;
        }


        /// <summary>
        /// Returns null when the text is not a valid long, and callers check for null.
        /// </summary>
        private static string ConvertDecimalStringToHex(string strDecimal)
        {
            long lDecimal;

            string strHexEquivalentString;
            try
            {
                lDecimal = long.Parse(strDecimal);
                strHexEquivalentString = Convert.ToString(lDecimal, 16/*16 is for hex conversion*/);
                return strHexEquivalentString;
            }
            catch
            {
            }
            return null;
        }
#endif

        /// <summary>
        /// A DisplayMessageType value that matches no branch returns DialogResult.None without
        /// showing anything.
        /// </summary>
        public static DialogResult DisplayMessageToUser(string strMessageToBeDisplayed, DisplayMessageType displayMessageType)
        {
            DialogResult result = DialogResult.None;
            string messageHeader = PopupMessages.MESH_WIRELESS;
            if (displayMessageType == DisplayMessageType.WARNING)
            {
                result = MessageBox.Show(new WindowWrapper(GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, messageHeader, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            else if (displayMessageType == DisplayMessageType.ERROR)
            {
                result = MessageBox.Show(new WindowWrapper(GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, messageHeader, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else if (displayMessageType == DisplayMessageType.CONFIRMATION)
            {
                result = MessageBox.Show(new WindowWrapper(GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, messageHeader, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            }
            else if (displayMessageType == DisplayMessageType.INFORMATION)
            {
                result = MessageBox.Show(new WindowWrapper(GetCurrentInstanceWindowHandle()), strMessageToBeDisplayed, messageHeader, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            return result;
        }

        /// <summary>
        /// Comparison starts at index 3 and so assumes both paths begin with a three-character
        /// drive root such as "C:\". Paths on different drives are returned unchanged, and an empty
        /// or null argument returns "".
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private static string GetRelativePath(String strCurrentDirectory, String strFilePath)
        {
            string strRetVal = "";
            string strNullString = null;
            int iColonPosition = 3;
            char dirSep = '\\';
            string strBackSlash = "\\";
            int i1 = 0;
            int iPartialCurrentDirector = 0;
            int iCurrentDirectoryLength = 0;
            int iFilePathLength = 0;
            int i2 = 0;
            int iDirCount = 0;
            string s = strRetVal;
            if (strCurrentDirectory != strRetVal && strCurrentDirectory != strNullString)
            {
                if (strFilePath != strRetVal && strFilePath != strNullString)
                {
                    iCurrentDirectoryLength = strCurrentDirectory.Length;
                    iFilePathLength = strFilePath.Length;
                    if (strCurrentDirectory[0] == strFilePath[0])
                    {
                        i2 = iColonPosition;
                        while (i2 < iFilePathLength && i2 < iCurrentDirectoryLength && strCurrentDirectory[i2] == strFilePath[i2])
                            i2++;
                        // The file lies under the current directory. Example: current "C:\a\b" and
                        // file "C:\a\b\x.txt" give "x.txt".
                        if ((i2 == iCurrentDirectoryLength) && (strFilePath[i2] == dirSep || strFilePath[i2 - 1] == dirSep))
                        {
                            if (strFilePath[i2] == dirSep) i2++;
                            s = strFilePath.Substring(i2);
                        }
                        else
                        {
                            i1 = i2;
                            iDirCount = 1;

                            // Counts the remaining directory levels of the current directory, and
                            // one "..\" is emitted for each.
                            while (i2 < iCurrentDirectoryLength - 1)
                            {
                                i2++;
                                if (strCurrentDirectory[i2] == dirSep)
                                {
                                    i2++;
                                    if (i2 < iCurrentDirectoryLength && strCurrentDirectory[i2] != 0) iDirCount++;
                                }
                            }
                            // Moves back to the start of the path segment where the two paths
                            // first differ.
                            while (i1 > 0 && (strFilePath[i1 - 1] != dirSep))
                                --i1;
                            iPartialCurrentDirector = 0;
                            i2 = 0;
                            for (; i2 < iDirCount; i2++)
                            {
                                s += ".";
                                ++iPartialCurrentDirector;
                                s += ".";
                                ++iPartialCurrentDirector;
                                s += (strBackSlash);
                                ++iPartialCurrentDirector;
                            }
                            s += strFilePath.Substring(i1);
                        }
                    }
                    else s = strFilePath;
                }
            }
            return s;
        }

        /// <summary>
        /// Turns a decimal serial number into its device label. Input that is not a valid UInt32,
        /// or a failed calculation, returns the input string unchanged.
        /// </summary>
        public static string GetDisplaySerialNumber(string strSerialNumber)
        {
            try
            {
                UInt32 u32MACAddress = Convert.ToUInt32(strSerialNumber);
                UInt64 u64DeviceLabelOfDevice = 0;
                int iRet = calculateDeviceLabel(u32MACAddress, ref u64DeviceLabelOfDevice);
                if (iRet == 0)
                {
                    return (u64DeviceLabelOfDevice.ToString());
                }
            }
            catch
            {
            }
            return (strSerialNumber);
        }
        /// <summary>
        /// Builds a decimal device label from the 32-bit value. Returns 0 and sets the label on
        /// success. Returns -1 if any step fails, and the label may then be partly written.
        /// </summary>
        private static int calculateDeviceLabel(UInt32 u32MACAddress, ref UInt64 u64DeviceLabelNumber)
        {
            try
            {
                const int U32ARRSIZE = 4;
                string[] strHexArray;
                strHexArray = new string[U32ARRSIZE];
                int iRetVal = -1;
                u64DeviceLabelNumber = 0;

                UInt32 PREFIX_2BIT = 0;
                UInt32 PREFIX_7BIT = 0;
                UInt32 POSTFIX_7BIT = 0;

                //read the instance prefix bits
                PREFIX_2BIT = ((u32MACAddress & 0x40000000u) >> 30)
                            | ((u32MACAddress & 0x80000000u) >> 30);

                //read the 7bit prefix instance number
                PREFIX_7BIT = (byte)((u32MACAddress & 0x3F000000u) >> 24);

                // (x / 10) * 10 + x % 10 equals x, so this gives prefix * 100 + PREFIX_7BIT.
                // Example: bits 31 and 30 clear and PREFIX_7BIT 5 give 5.
                PREFIX_2BIT = (((PREFIX_2BIT) * 100 /*since this is two bit*/)) +
                        ((PREFIX_7BIT / 10) * 10) + (PREFIX_7BIT % 10);

                // The last decimal digit of PREFIX_7BIT is appended as the final digit of the
                // label.
                POSTFIX_7BIT = PREFIX_7BIT % 10;

                // The combined prefix fills the digits above 10^8. The low 24 bits added later are
                // at most 16777215, so they never carry into it.
                u64DeviceLabelNumber = ((UInt64)100000000 * PREFIX_2BIT);

                UInt32[] u8TempBuff = new UInt32[U32ARRSIZE];

                //convert the instance and bit num to 16 bit             
                iRetVal = DecToHex(u32MACAddress, ref u8TempBuff, ref strHexArray);

                if (iRetVal == -1) return iRetVal;
                // make last array element zero
                u8TempBuff[U32ARRSIZE - 1] = 0;
                UInt32 uiRetVal = 0;
                strHexArray[U32ARRSIZE - 1] = "0";
                //convert full byte to UINt32         
                iRetVal = uintArrayToUint32(ref u8TempBuff, ref uiRetVal, ref strHexArray);

                if (iRetVal == -1) return iRetVal;

                // Worked example: address 0x05000010 has a combined prefix of 5 and low 24 bits of
                // 16. That gives 5 * 10^8 + 16 = 500000016, and with postfix 5 the label is
                // 5000000165.
                u64DeviceLabelNumber = u64DeviceLabelNumber + uiRetVal;
                u64DeviceLabelNumber = (u64DeviceLabelNumber * 10) + POSTFIX_7BIT;

                return 0;

            }
            catch (Exception)
            { return -1; }
        }

        /* dec2hex 
         input : 
                    UInt32 u32MACAddress [32bit instance]
         output : 
                    UInt32[] u8TempBuf [ 4 byte values, least significant first]
                    string[] strHexArray [ hex text of those 4 bytes]
         return:
                    0 : successfull
                    -1 : error        
        */
        static int DecToHex(UInt32 u32MACAddress, ref UInt32[] u8TempBuf, ref string[] strHexArray)
        {
            try
            {
                UInt32 instDec = 0;
                string strBuff = (u32MACAddress).ToString();

                try
                { instDec = Convert.ToUInt32(strBuff); }
                catch (System.OverflowException)
                { return -1; }

                // convert full uint32 to 4 byte array and reverse it
                // e.g 0x abcdef01 --> 0x 01 ef cd ab 
                strBuff = String.Format("{0:x2}", instDec);
                string[] bufferArray = new string[4];
                // Format x2 only sets a minimum width, so values below 0x10000000 are padded here
                // to exactly eight digits before the fixed-offset Substring calls.
                if (strBuff.Length < 8)
                {
                    strBuff = (strBuff.PadLeft(8, '0')).ToString();
                }
                bufferArray[0] = strBuff.Substring(6, 2);
                bufferArray[1] = strBuff.Substring(4, 2);
                bufferArray[2] = strBuff.Substring(2, 2);
                bufferArray[3] = strBuff.Substring(0, 2);

                for (int i = 0; i < 4; i++)
                {
                    // Only one leading zero is stripped, so "00" becomes "0" and not an empty
                    // string.
                    if (bufferArray[i].Substring(0, 1) == "0")
                    {
                        bufferArray[i] = bufferArray[i].Remove(0, 1);
                    }
                }
                bufferArray.CopyTo(strHexArray, 0);
                for (int i = 0; i < 4; i++)
                {
                    bufferArray[i] = HexToDec(bufferArray[i]);
                }
                // fill return buffer
                u8TempBuf[0] = (Convert.ToUInt32(bufferArray[0]));
                u8TempBuf[1] = (Convert.ToUInt32(bufferArray[1]));
                u8TempBuf[2] = (Convert.ToUInt32(bufferArray[2]));
                u8TempBuf[3] = (Convert.ToUInt32(bufferArray[3]));
                return 0;
            }
            catch (Exception)
            { return -1; }

        }

        /// <summary>
        /// Parses hex text into a decimal string. Overflow yields an empty string. Other parse
        /// failures throw to the caller.
        /// </summary>
        private static string HexToDec(string strHex)
        {
            UInt32 uDec = 0;

            try
            { uDec = Convert.ToUInt32(strHex, 16); }
            catch (System.OverflowException)
            { return ""; }
            return (uDec.ToString());
        }

        /////////////////////// convert 4 byte type  to single uint32  ///////////////////////////////
        private static int uintArrayToUint32(ref UInt32[] uArray, ref UInt32 uRetVal, ref string[] strHexArray)
        {
            try
            {
                //utilise 8 bit from each uint32 type    
                StringBuilder strRetVal = new StringBuilder();
                for (int i = 3; i > -1; i--)
                {
                    // A one-digit byte such as "5" must become "05", or later bytes would shift
                    // into the wrong position.
                    if (strHexArray[i].ToString().Length == 1)
                    {
                        strHexArray[i] = strHexArray[i].Insert(0, "0");
                    }
                    strRetVal.Append(strHexArray[i].ToString());
                }

                string strHex = (strRetVal).ToString();
                string strBuff = HexToDec(strHex);

                uRetVal = (UInt32)((Convert.ToInt32(strBuff)));

                return 0;
            }
            catch (Exception)
            { return -1; }
        }

        /// <summary>
        /// Removes only the leading pad characters that FormatSerialNumber adds, so a left-padded
        /// serial number trims back to the original.
        /// </summary>
        public static string TrimSerialNumber(String strSerialNumber)
        {
            return (strSerialNumber.TrimStart(new char[] { chSerialNumberAppendChar }));
        }

        /// <summary>
        /// Cuts the text to the first nStatSerialNumberDisplayDigits characters, or left-pads it
        /// with chSerialNumberAppendChar up to that length. Example with 4: "123456" becomes
        /// "1234", and "12" gets two pad characters in front. A value of 0 or less returns the text
        /// unchanged, and null input returns null.
        /// </summary>
        public static string FormatSerialNumber(string str)
        {
            try
            {
                if (nStatSerialNumberDisplayDigits > 0 /*When NuimberOfDigitsDisplayed is 0, the SerialNumber should not be censored at all*/)
                {
                    if (str.Length >= nStatSerialNumberDisplayDigits)
                    {
                        return str.Substring(0, nStatSerialNumberDisplayDigits);
                    }
                    else
                    {
                        for (int i = str.Length; i < nStatSerialNumberDisplayDigits; ++i)
                        {
                            str = (chSerialNumberAppendChar.ToString()) + str;
                        }
                        return str;
                    }
                }
            }
            catch { }
            return str;
        }

        private void ChangeEntityColor(Entity ent, EntityRelationship rel)
        {
        }

        private void HardcodeDatatable()
        {
            // Rows are added only when the table holds exactly one row. The writes to Rows[1] and
            // Rows[2] below run regardless, so they need at least three rows.
            if (dtNetworkTopology.Rows.Count == 1)
            {
                int nNodesToAdd = 7;
                for (int nRow = 1; nRow <= nNodesToAdd; nRow++)
                {
                    dtNetworkTopology.Rows.Add(new object[0]);
                    // Builds slots 49 down to 43, with odd and even rows alternating status and
                    // signal values.
                    int nSlot = 50 - nRow;
                    DataRow row = dtNetworkTopology.Rows[nRow];
                    row[0] = nSlot;
                    row[2] = DiagnosticsGlobal.strSLCPrepend + nSlot.ToString();
                    row[1] = "0000000000" + nSlot.ToString();
                    row[31] = (nRow % 2 == 0) ? DiagnosticsGlobal.strFoundInBoth : DiagnosticsGlobal.strNotPrecommissionedButFound;
                    row[3] = 2;

                    // Parent slots of the hardcoded nodes
                    switch (nSlot)
                    {
                        case 49:
                        case 48:
                            row[5] = 50;
                            row[8] = 127;
                            break;
                        case 47:
                            row[5] = 49;
                            row[8] = 127;
                            break;
                        case 46:
                            row[5] = 48;
                            row[8] = 49;
                            break;
                        case 45:
                            row[5] = 48;
                            row[8] = 127;
                            break;
                        case 44:
                            row[5] = 45;
                            row[8] = 127;
                            break;
                        case 43:
                            row[5] = 44;
                            row[8] = 127;
                            break;
                    }

                    // Where a parent column holds 127, the next column is set to 127 as well.
                    // Otherwise it alternates between two test values.
                    if (int.Parse(row[5].ToString()) == 127)
                    {
                        row[6] = 127;
                    }
                    else
                    {
                        row[6] = (nRow % 2 == 0) ? 20 : 110;
                    }

                    if (int.Parse(row[8].ToString()) == 127)
                    {
                        row[9] = 127;
                    }
                    else
                    {
                        row[9] = (nRow % 2 == 0) ? 30 : 100;
                    }
                }
            }

            dtNetworkTopology.Rows[1][26] = 1;
            dtNetworkTopology.Rows[1][27] = "000000000011,2,10";
            dtNetworkTopology.Rows[2][26] = 2;
            dtNetworkTopology.Rows[2][27] = "000000000012,2,50,000000000013,2,110";
            AddHeardOrphanDevicesToDatatable();

            if (lstNetworkStatsPair == null)
            {
                lstNetworkStatsPair = new List<NetworkStatsPair>();
            }

            string[,] weakLinkPairs = new string[,]
            {
                { "000000000043", "000000000045" },
                { "000000000043", "000000000046" },
                { "000000000043", "000000000047" },
                { "000000000043", "000000000048" },
                { "000000000044", "000000000046" },
                { "000000000044", "000000000047" },
                { "000000000044", "000000000048" },
                { "000000000044", "000000000049" },
                { "000000000047", "000000000009" }
            };
            for (int nPair = 0; nPair < weakLinkPairs.GetLength(0); nPair++)
            {
                NetworkStatsPair statsPair = new NetworkStatsPair();
                // Every pair sits 20 below the weak-link threshold, so all of them count as weak
                // links.
                statsPair.nRSSI = DiagnosticsGlobal.WEAK_LINK_THRESHOLD_RSSI - 20;
                statsPair.strDeviceSerialNumber1 = weakLinkPairs[nPair, 0];
                statsPair.strDeviceSerialNumber2 = weakLinkPairs[nPair, 1];
                lstNetworkStatsPair.Add(statsPair);
            }

            DrawEntitiesForNetworkTopologyCommand();
        }

        private void GrayOutEntities(List<string> lstEntitiesNotToBeConsidered)
        {
        }

        private void LogErrorMessage(string str)
        {
        }

        /// <summary>
        /// Captures the screen whose bounds contain point (0,0). Returns null on failure. The
        /// caller owns the bitmap, and the Graphics object here is not disposed.
        /// </summary>
        private Bitmap CaptureSnapshot()
        {
            try
            {
                Rectangle screenBounds = Screen.GetBounds(new Point(0, 0));
                int nWidth = screenBounds.Width;
                int nHeight = screenBounds.Height;
                Bitmap bmpSnapshot = new Bitmap(nWidth, nHeight);
                Graphics gfx = Graphics.FromImage(bmpSnapshot);
                gfx.CopyFromScreen(0, 0, 0, 0, new Size(nWidth, nHeight));
                return bmpSnapshot;
            }
            catch
            {
                return null;
            }
        }

#endif
        /// <summary>
        /// Only slots 4 and 3 have test parents. Every other slot gets 127.
        /// </summary>
        private byte GetHardcodedParent(byte nSlotNumber, Parent enumParent)
        {
            if (nSlotNumber == 4)
            {
                if (enumParent == Parent.FIRST)
                {
                    return 5;
                }
                return 3;
            }
            if (nSlotNumber == 3)
            {
                if (enumParent == Parent.FIRST)
                {
                    return 5;
                }
                return 4;
            }
            return 127;
        }

        /// <summary>
        /// Builds topology payloads from slot nNumberOfHardcodedNodes + 1 down to 1. Byte.Parse
        /// throws if that top slot exceeds 255. Every field index used must be below NJD4_RSSI, the
        /// payload length.
        /// </summary>
        private void HardcodeBytes()
        {
            bool bFirstParent2Rssi = true;
            int nTopSlot = nNumberOfHardcodedNodes + 1;
            for (byte nSlot = byte.Parse(nTopSlot.ToString()); nSlot >= 1; nSlot--)
            {
                byte[] payload = new byte[NetworkTopologyResponsePayloadIndices.NJD4_RSSI];
                payload[NetworkTopologyResponsePayloadIndices.SLOT_NUMBER] = nSlot;
                payload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE0] = nSlot;
                payload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE1] = nSlot;
                payload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE2] = nSlot;
                payload[NetworkTopologyResponsePayloadIndices.SERIAL_NUMBER_BYTE3] = nSlot;

                // Only the top slot gets device type 1. Other slots cycle device types by slot
                // modulo 6.
                if (nSlot == nTopSlot)
                {
                    payload[NetworkTopologyResponsePayloadIndices.DEVICE_TYPE] = 1;
                }
                else
                {
                    byte nDeviceType = 0;
                    switch (nSlot % 6)
                    {
                        case 0: nDeviceType = 2; break;
                        case 1: nDeviceType = 3; break;
                        case 2: nDeviceType = 4; break;
                        case 3: nDeviceType = 2; break;
                        case 4: nDeviceType = 3; break;
                        case 5: nDeviceType = 101; break;
                    }
                    payload[NetworkTopologyResponsePayloadIndices.DEVICE_TYPE] = nDeviceType;
                }

                payload[NetworkTopologyResponsePayloadIndices.PARENT1_RSSI] = 20;
                // PARENT2_RSSI alternates 60 and 80 across consecutive slots.
                if (bFirstParent2Rssi)
                {
                    payload[NetworkTopologyResponsePayloadIndices.PARENT2_RSSI] = 60;
                    bFirstParent2Rssi = false;
                }
                else
                {
                    payload[NetworkTopologyResponsePayloadIndices.PARENT2_RSSI] = 80;
                    bFirstParent2Rssi = true;
                }

                // Slot 1 keeps both parent slots at 0 from the new array.
                if (nSlot != 1)
                {
                    payload[NetworkTopologyResponsePayloadIndices.PARENT1_SLOT] = GetHardcodedParent(nSlot, Parent.FIRST);
                    payload[NetworkTopologyResponsePayloadIndices.PARENT2_SLOT] = GetHardcodedParent(nSlot, Parent.SECOND);
                }
                AddNetworkTopologyResult(payload);
            }

            // Runs after all topology results are added and before the scan results are added.
            UpdateSerialNumbers();

            for (int nNode = 0; nNode < nNumberOfHardcodedNodes; nNode++)
            {
                byte nNodeByte = byte.Parse(nNode.ToString());
                byte nTypeByte = (nNode % 2 == 0) ? (byte)1 : (byte)2;
                byte[] scanResult = new byte[] { nNodeByte, nNodeByte, nNodeByte, nNodeByte, nTypeByte, nTypeByte };
                AddScanResult(scanResult);
            }
        }

        private void TestHardcodedCommand()
        {
            WirelessPacket packet = new WirelessPacket();
            packet.MessageType = MessageType.NETWORK_TOPOLOGY_REQUEST;
            packet.NodeType = NodeType.GATEWAY;
            packet.SerialNo = "";
            m_objCommMgr.SendPacket(packet);
        }
#if DIAGNOSTICVIEW_EARLIER

        private void DNPTestImage()
        {
            Image imgScreenshot = TakeScreenshot();
            Random rnd = new Random();
            int nSuffix = rnd.Next();
            imgScreenshot.Save("D:\\DNPLogs\\abcdefgh_" + nSuffix.ToString() + ".jpg", ImageFormat.Jpeg);
        }

        public void TestHardcodedPlanningEditor()
        {
            HardcodeBytes();
            DrawEntitiesForNetworkTopologyCommand();
            m_CurrentFormState = CurrentState.NETWORK_TOPOLOGY;
            m_bRetrieveTopologySuccess = true;
            t.Elapsed += new ElapsedEventHandler(t_Elapsed);
            t.Interval = 10000;
            t.Enabled = true;
            t.Start();
        }

        /// <summary>
        /// System.Timers raises this on a thread-pool thread. When the set is 7, the timer is
        /// stopped but set 7 still runs, and the counter then moves to 8.
        /// </summary>
        private void t_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (iLiveEventsTestSet == 7)
            {
                t.Enabled = false;
                t.Stop();
            }
            TestLiveEvents(iLiveEventsTestSet);
            if (iLiveEventsTestSet < 8)
            {
                iLiveEventsTestSet++;
            }
            else
            {
                iLiveEventsTestSet = 1;
            }
        }

        /// <summary>
        /// Each call builds a new manager. The handler is removed before it is added, so the
        /// subscription is never doubled on the manager.
        /// </summary>
        private void TestLiveEvents(int iTestSet)
        {
            m_lstDeviceExtraProperties = new List<DeviceSpecificExtraProperties>();
            m_objLiveEventsManager = new LiveEventsManager(dtNetworkTopology, m_lstWirelessLiveEventsPackets, m_objCommMgr, nodeGlobal, objCommonProperties, m_lstDeviceExtraProperties, this);
            m_objLiveEventsManager.LiveEventsReferenceDataUpdated -= new LiveEventsPacketEventHandler(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);
            m_objLiveEventsManager.LiveEventsReferenceDataUpdated += new LiveEventsPacketEventHandler(m_objLiveEventsManager_LiveEventsReferenceDataUpdated);
            m_objLiveEventsManager.iTestSet = iTestSet;
            m_objLiveEventsManager.TestLiveEvents();
        }
#endif

        #endregion

        #region Event Handlers

        #region IWirelessViewPlugin Members

#if DIAGNOSTICVIEW_EARLIER
        public event ViewRequestEventHandler ViewRequest
        {
            // Synchronized locks the instance, so add and remove cannot interleave and lose a
            // handler.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.br = (ViewRequestEventHandler)Delegate.Combine(this.br, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.br = (ViewRequestEventHandler)Delegate.Remove(this.br, value);
            }
        }

        public event EventHandler ViewClosed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this.bs = (EventHandler)Delegate.Combine(this.bs, value);
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this.bs = (EventHandler)Delegate.Remove(this.bs, value);
            }
        }

        public ViewType ViewType
        {
            get
            {
                return ViewType.DIAGNOSTIC_TOOLS;
            }
        }
#endif

        #endregion

        #endregion

        #region IView Members

        // -------------------------------------------------------------------------
#if DIAGNOSTICVIEW_EARLIER
        public bool IsReadyToClose
        {
            get
            {
                // This view is readonly, so let the main frame close it anytime
                return true;
            }
        }
#endif

        #endregion

        #region Unimplemented Members

#if DIAGNOSTICVIEW_EARLIER
        public bool IsDataModified
        {
            get
            {
                return true;
            }
        }
#endif

        #endregion
#if DIAGNOSTICVIEW_EARLIER
        public bool CanMainFrameBeClosed()
        {
            return true;
        }

        // -------------------------------------------------------------------------
        public bool UpdateEntityContextMenu
        (IView objIView, string strViewName, EntityCollection objSelectedEntities, ref ContextMenuStrip objICntxMenuStrip)
        {
            // context menu is not required, but instead may confuse the user
            if (objICntxMenuStrip != null && objICntxMenuStrip.Items != null)
            {
                objICntxMenuStrip.Items.Clear();
            }
            return true;
        }

        // -------------------------------------------------------------------------

        public Honeywell.WirelessTool.WirelessInterfaces.EResult InitializeViewManagers(ICommManager commmgr, IConfigManager configmgr)
        {
            m_objCommMgr = commmgr;
            m_objConfigMgr = configmgr;

            m_objCommMgr.DataReceived += new DataReceivedEventHandler(m_objCommMgr_DataReceived);
            m_objCommMgr.LiveEventsDataReceived += new LiveEventsDataReceivedEventHandler(m_objCommMgr_LiveEventsDataReceived);
            m_objCommMgr.CommErrorOccured += new CommErrorEventHandler(m_objCommMgr_CommErrorOccured);
            m_objDockingMgr = m_objIMainFrame.GetDockingMgr();

            ReadConfiguration();
           
            m_objEventMapMgr = new Honeywell.WirelessTool.DiagnosticView.Managers.EventMapManager();
            
            ReadNetworkTopologyEntity();
            ListAllDeviceEntities();
            ReadEntitiesValuesIntoDatatable();
            ReadEntityRelationships();
            InvokePlanningEditor();
            SelectFirstEntity();
            EnableDisableButtons();
            
            // When a new instance is created, take information from DataTable, and display it
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count > 0)
            {
                DisplayNetworkStatusMessage();
            }
            else
            {
                DisplayStatusMessage(Honeywell.WirelessTool.DiagnosticView.ControlStrings.READY,
                                     ToolFramework.enmMessgeType.Information);
            }
            DrawEntitiesForNetworkTopologyCommand();

            return EResult.Success;
        }

        /// <summary>
        /// Selects the first device or gateway in collection order. Any exception is ignored and
        /// leaves the selection unchanged.
        /// </summary>
        private void SelectFirstEntity()
        {
            try
            {
                // To draw selection box around the device entity
                if (entCurrentNetworkTopology != null)
                {
                    if (entCurrentNetworkTopology.EntityCollection != null)
                    {
                        foreach (Entity e in entCurrentNetworkTopology.EntityCollection)
                        {
                            if (e.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode
                                || e.EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
                            {
                                SelectEntity(e);
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
            }

        }

        private void SelectEntity(Entity objEntity)
        {
            m_objIProjectMgr.SetSelectedEntity(objEntity);
        }

        private void ReadEntityRelationships()
        {
            // Ids are collected first and removed afterwards, because removing from the collection
            // inside the foreach would break the enumeration.
            System.Collections.Generic.List<string> lstConnectionEntityIds = new System.Collections.Generic.List<string>();
            if (entCurrentNetworkTopology != null)
            {
                if (entCurrentNetworkTopology.EntityCollection != null)
                {
                    // Trim Connection Entities
                    lstConnectionEntityRelationship = new System.Collections.Generic.List<ConnectionEntityRelationship>();

                    foreach (Entity ent in entCurrentNetworkTopology.EntityCollection)
                    {
                        if (ent.EntityTypeCode == nConnectionEntityTypeCode)
                        {
                            lstConnectionEntityIds.Add(ent.GetPropertyValue("Id"));
                        }
                    }
                }
            }
            int nConEntCount = lstConnectionEntityIds.Count;
            for (int nConEntDel = 0; nConEntDel < nConEntCount; nConEntDel++)
            {
                try
                {
                    // A failed removal is ignored so that the remaining connection entities are
                    // still removed.
                    entCurrentNetworkTopology.EntityCollection.Remove(lstConnectionEntityIds[nConEntDel]);
                }
                catch
                {
                }
            }

            // The lines are drawn after the connection entities are removed, whether or not any
            // were found.
            DrawConnectionLinesForAllEntities();
        }
#endif
    }
}
