using System;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.SignatureVerification
{
    /// <summary>
    /// One DER element read at an offset of a byte array: its tag, its value bytes and the
    /// element's whole length (tag, length bytes and value).
    /// </summary>
    public class ASN1Element
    {
        public byte Tag;
        public byte[] Value;
        public int TotalLength;

        public ASN1Element(byte[] data, int offset)
        {
            Tag = data[offset];
            int iLength = data[offset + 1];
            int iHeader = 2;
            if ((iLength & 0x80) != 0)
            {
                int iCount = iLength & 0x7F;
                iLength = 0;
                for (int i = 0; i < iCount; i++)
                {
                    iLength = (iLength << 8) | data[offset + 2 + i];
                }
                iHeader += iCount;
            }
            Value = new byte[iLength];
            Array.Copy(data, offset + iHeader, Value, 0, iLength);
            TotalLength = iHeader + iLength;
        }
    }
}
