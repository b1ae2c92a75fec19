/*
 * Turns a short byte sequence into an unsigned 32-bit number. ConvertPartialBytesInToInt cuts an
 * inclusive index range out of a larger array and passes it to ConvertBytesArrayToInt, which
 * zero-pads it to four bytes and decodes it; invalid input gives 0.
 */
using System;
using System.Linq;

namespace Honeywell.PCTools.Diagnostics.Common
{
    public static class DiagnosticsSharedMethods
    {
        public static uint ConvertBytesArrayToInt(byte[] bytearrParam)
        {
            if (bytearrParam == null)
                return 0;

            // Missing high bytes stay zero, so on a little-endian machine {0x01, 0x02} reads as
            // 0x0201 = 513.
            byte[] bytearrConvert = new byte[4];

            //Copy the bytes from the front.
            for (int iCnt = 0; iCnt < bytearrParam.Length; iCnt++)
            {
                bytearrConvert[iCnt] = bytearrParam[iCnt];
            }

            return BitConverter.ToUInt32(bytearrConvert, 0);

        }

		public static uint ConvertPartialBytesInToInt(byte[] bytearr, int nStartIndex, int nEndIndex)
        {
            try
            {
                if (bytearr != null && nStartIndex <= nEndIndex && bytearr.Length > nEndIndex)
                {
                    // Both indices are inclusive, so start 2 and end 4 copy three bytes; a slice
                    // longer than four bytes or a negative start throws, and the catch returns 0.
                    byte[] bArr = new byte[nEndIndex - nStartIndex + 1];
                    for (int i = 0; i < bArr.Length; i++)
                    {
                        bArr[i] = bytearr[i + nStartIndex];
                    }
                    return DiagnosticsSharedMethods.ConvertBytesArrayToInt(bArr);
                }
                return 0;
            }
            catch
            {
                return 0;
            }
        }
    }
}
