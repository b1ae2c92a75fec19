namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.SignatureVerification
{
    /// <summary>
    /// Converts DER format signature to RAW R || S format.
    /// </summary>
    public class ASN1DerSignature
    {
        /// <summary>
        /// Root dER tag.
        /// </summary>
        private ASN1Element root;

        /// <summary>
        /// Value of R.
        /// </summary>
        private byte[] pR;

        /// <summary>
        /// Value of S.
        /// </summary>
        private byte[] pS;

        /// <summary>
        /// Gets R.
        /// </summary>
        public byte[] R
        {
            get
            {
                return pR;
            }
        }

        /// <summary>
        /// Gets S.
        /// </summary>
        public byte[] S
        {
            get
            {
                return pS;
            }
        }

        /// <summary>
        /// Parse DER signature.
        /// </summary>
        /// <param name="data">Raw data.</param>
        public ASN1DerSignature(byte[] data)
        {
            // Only the outer element is read here; parse() checks it and then reads R and S from
            // its value.
            root = new ASN1Element(data, 0);
        }

        /// <summary>
        /// Parse DER Signature.
        /// </summary>
        /// <returns>Report if parsing is failed or succeed.</returns>
        public bool parse()
        {
            // 0x30 is the DER SEQUENCE tag; any other outer tag makes parsing fail.
            if (0x30 == root.Tag)
            {
                // Parse R.
                ASN1Element item = new ASN1Element(root.Value, 0);
                // R must be an INTEGER (tag 0x02), and its first byte must have the high bit
                // clear, because DER uses that bit to mark negative integers.
                if ((0x02 == item.Tag) &&
                    (0 == (item.Value[0] & 0x80)))
                {
                    pR = allignPadding(item.Value);
                }
                else
                {
                    // Tag for R value is not TAG_INTEGER
                    // or MSB is set.
                    return false;
                }

                // Parse S
                ASN1Element nextItem = new ASN1Element(root.Value, item.TotalLength);
                // S starts right after R, at R's total encoded length within the sequence value.
                if ((0x02 == nextItem.Tag) &&
                    (0 == (nextItem.Value[0] & 0x80)))
                {
                    pS = allignPadding(nextItem.Value);
                }
                else
                {
                    // Tag for S value is not TAG_INTEGER
                    // or MSB is set.
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Normalize array length to 32 bytes.
        /// </summary>
        /// <param name="data">Data to be padded.</param>
        /// <returns>Array whose length is 32 bytes.</returns>
        private byte[] allignPadding(byte[] data)
        {
            // Example: a 33-byte value starting with 00 becomes its last 32 bytes. A 31-byte value
            // is copied to offsets 1..31, with byte 0 left zero.
            byte[] array = new byte[32];
            System.Array.Clear(array, 0, array.Length);

            if (data[0] == 0 && data.Length > 32)
            {
                // Remove the leading 0 if the element
                // length is larger than 32 bytes.
                System.Array.Copy(
                    data,
                    data.Length - 32,
                    array,
                    0,
                    array.Length);
                return array;
            }

            if (data.Length < 32)
            {
                // Place leading 0 since the length of element is
                // smaller than 32 bytes.
                System.Array.Copy(
                    data,
                    0,
                    array,
                    array.Length - data.Length,
                    data.Length);
                return array;
            }

            // A value of exactly 32 bytes comes back as the same array. So does a longer value
            // without a leading zero.
            return data;
        }
    }
}
