using System;
using System.Windows.Forms;

using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessInterfaces.CommMgrConfig;

namespace Honeywell.WirelessTool.DiagnosticView.HelperClasses
{
    /// <summary>
    /// This is the common method class
    /// </summary>
    public static class CommonMethods
    {
        /// <summary>
        /// Gets SerialNumber
        /// </summary>
        /// <returns></returns>
        public static Int64 GetSerialNumber(Byte[] bytearr)
        {
            // Reads the first 8 bytes as one Int64. A null array or one shorter than 8 bytes
            // throws.
            return System.BitConverter.ToInt64(bytearr, 0);
        }

        /// <summary>
        /// Checks if the response was a reallocation response or not
        /// </summary>
        /// <returns></returns>
        public static bool IsASlotReallocationEvent(Byte[] bytearr)
        {
            // A null or empty array is never treated as a slot event. Only the first byte is
            // compared.
            if (bytearr != null && bytearr.Length > 0 && bytearr[0] == (byte)SystemResponseCode.SlotReallocated)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Checks if the response was a realignment response or not
        /// </summary>
        /// <returns></returns>
        public static bool IsASlotRealignmentEvent(Byte[] bytearr)
        {
            if (bytearr != null && bytearr.Length > 0 && bytearr[0] == (byte)SystemResponseCode.SlotRealignment)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// function to convert NodeTypeBroaderRange to NodeType
        /// </summary>
        /// <param name="enumNodeTypeBroaderRange"></param>
        public static NodeType GetNodeTypeFromBroaderRangeTypes(NodeTypeBroaderRange enumNodeTypeBroaderRange)
        {
            // The broader-range value is narrowed to a byte, so only its low 8 bits carry into
            // NodeType.
            Byte bynodeType = (Byte)enumNodeTypeBroaderRange;
            return (NodeType)bynodeType;
        }

        /// <summary>
        /// This function is used to convert a byte array to int
        /// </summary>
        /// <param name="bytearrParam"></param>
        /// <returns></returns>
        public static uint ConvertBytesArrayToInt(byte[] bytearrParam)
        {
            if (bytearrParam == null)
            {
                return 0;
            }

            // Inputs shorter than 4 bytes are zero-padded up to a full uint, so a 4-byte buffer is
            // the most this can hold.
            byte[] bytearr = new byte[4];
            for (int i = 0; i < bytearrParam.Length; i++)
            {
                bytearr[i] = bytearrParam[i];
            }
            // Bytes are read little-endian on little-endian hosts: {0x34, 0x12} becomes 0x1234 =
            // 4660, and missing high bytes stay zero.
            return System.BitConverter.ToUInt32(bytearr, 0);
        }

        /// <summary>
        /// Converts part of the byte array to int from start index to endinex number
        /// </summary>
        /// <param name="bytearr"></param>
        /// <param name="nStartIndex"></param>
        /// <param name="nEndIndex"></param>
        /// <returns></returns>
        public static uint ConvertPartialBytesInToInt(byte[] bytearr, int nStartIndex, int nEndIndex)
        {
            uint nData = 0;
            try
            {
                if (bytearr != null)
                {
                    // Both ends are inclusive: start 2, end 3 takes two bytes. If the range is
                    // reversed or runs past the array, the result stays 0.
                    if (nStartIndex <= nEndIndex && bytearr.Length > nEndIndex)
                    {
                        byte[] bytearrNeededBytes = new byte[nEndIndex - nStartIndex + 1];
                        for (int i = 0; i < bytearrNeededBytes.Length; i++)
                        {
                            bytearrNeededBytes[i] = bytearr[i + nStartIndex];
                        }
                        nData = ConvertBytesArrayToInt(bytearrNeededBytes);
                    }
                }
            }
            catch
            {
            }
            return nData;
        }
    }
}
