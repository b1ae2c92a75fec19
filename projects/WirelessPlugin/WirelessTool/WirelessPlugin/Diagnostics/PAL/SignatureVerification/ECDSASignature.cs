namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.SignatureVerification
{
    /// <summary>
    /// This class represents a ECDSA signature.
    /// It supports both DER format and RAW format.
    /// </summary>
    internal class ECDSASignature
    {
        /// <summary>
        /// Signature in R || S format.
        /// </summary>
        private byte[] signature;

        /// <summary>
        /// Converts the R and S from a signature file into byte array.
        /// </summary>
        /// <param name="fileName">Name of signature file.</param>
        public ECDSASignature(string fileName)
        {
            // Always 64 bytes, with R in the first 32 and S in the last 32.
            signature = new byte[64];

            byte[] data = System.IO.File.ReadAllBytes(fileName);

            // Any file of exactly 64 bytes is taken as raw, whatever its content. Every other
            // length is parsed as DER.
            if (data.Length == 64)
            {
                // RAW signature.
                // CNG library expects the MSB stored leftmost.
                // The raw signature stores R and S in reverse byte order.
                // So, change back to the format expected by CNG before verification.
                for (int i = 0; i < 32; i++)
                {
                    // Each 32-byte half is reversed: data[0] lands at signature[31] and data[32]
                    // lands at signature[63].
                    signature[i] = data[32 - i - 1];
                    signature[32 + i] = data[64 - i - 1];
                }
                return;
            }

            // Parse as DER signature
            ASN1DerSignature asn1DerSignature = new ASN1DerSignature(data);
            if (false == asn1DerSignature.parse())
            {
                throw new System.Exception("Signature is not in expected ASN.1 DER format.");
            }

            // Exactly 32 bytes are copied from each of R and S.
            System.Array.Copy(
                asn1DerSignature.R,
                0,
                signature,
                0,
                32);
            System.Array.Copy(
                asn1DerSignature.S,
                0,
                signature,
                32,
                32);
        }

        /// <summary>
        /// Cast ECDSASignature to byte array.
        /// </summary>
        /// <param name="s">Object whose type is ECDSASignature.</param>
        /// <returns>Signature object.</returns>
        public static implicit operator byte[](ECDSASignature s)
        {
            // Returns the internal array itself, so a caller that changes it changes this
            // signature.
            return s.signature;
        }
    }
}
