/*
 * Checks a file against a separate ECDSA signature using a public key held in ToolGlobals. Verify
 * reads the whole file into memory and loads the signature through ECDSASignature, which yields R
 * followed by S, and any failure in these steps becomes FailedToOpenOrReadFile. The key's length
 * and leading bytes are then checked, BouncyCastle verifies the message, and any exception from
 * that stage becomes UnknownError.
 */
using System;
using System.Security.Cryptography;
using System.Linq;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.SignatureVerification
{
    /// <summary>
    /// Verifies the signature of a given hart-PAL archive file.
    /// The signature verification uses ECDSA with P-256 curve.
    /// </summary>
    public class VerifySignature
    {
        private string binFilePath { get; set; }

        private string sigFilePath { get; set; }

        /// <summary>
        /// The paths are stored without checks, so a null or missing file only shows up in Verify
        /// as FailedToOpenOrReadFile.
        /// </summary>
        public VerifySignature(string binFilePath, string sigFilePath)
        {
            this.binFilePath = binFilePath;
            this.sigFilePath = sigFilePath;
        }

        /// <summary>
        /// Verifies the signature of a given file.
        /// </summary>
        /// <returns>Exit code based on Verification Value.</returns>
        public ExitCode Verify()
        {
            byte[] message;
            ECDSASignature signature;
            try
            {
                // Read the firmware file into the byte array
                using (System.IO.FileStream fs = new System.IO.FileStream(
                    binFilePath,
                    System.IO.FileMode.Open,
                    System.IO.FileAccess.Read))
                {
                    // Convert.ToInt32 throws for a file longer than int.MaxValue bytes, and the
                    // catch turns that into FailedToOpenOrReadFile.
                    int numBytesToRead = Convert.ToInt32(fs.Length);
                    message = new byte[numBytesToRead];
                    fs.Read(message, 0, numBytesToRead);
                }

                // ECDSASignature takes a 64-byte raw file or a DER file and throws if DER parsing
                // fails, so a malformed signature also ends in this catch.
                signature = new ECDSASignature(sigFilePath);
            }
            catch
            {
                return ExitCode.FailedToOpenOrReadFile;
            }

            try
            {
                // The key must be exactly 91 bytes; any other length is reported as UnknownError,
                // not as a verification failure.
                if (ToolGlobals.publicKeyForSignedFirmwareSignatureVerification.Length != 91)
                {
                    throw new InvalidOperationException();
                }

                byte[] nistP256Prefix = Convert.FromBase64String("MFkwEwYHKoZIzj0CAQYIKoZIzj0DAQcDQgAE");

                byte[] eccPublicBlobMagicBytes = new byte[] { 0x45, 0x43, 0x53, 0x31, 0x20, 0x00, 0x00, 0x00 };
                var nistP256 = nistP256Prefix.AsEnumerable();

                // The key's first bytes, as many as the decoded prefix holds, must equal the
                // prefix; a mismatch is also reported as UnknownError.
                if (!ToolGlobals.publicKeyForSignedFirmwareSignatureVerification.Take(nistP256.Count()).SequenceEqual(nistP256))
                {
                    throw new InvalidOperationException();
                }
                byte[] eccPublicBlob = new byte[eccPublicBlobMagicBytes.Length + 64];
                System.Buffer.BlockCopy(eccPublicBlobMagicBytes, 0, eccPublicBlob, 0, eccPublicBlobMagicBytes.Length);
                System.Buffer.BlockCopy(ToolGlobals.publicKeyForSignedFirmwareSignatureVerification, nistP256Prefix.Length, eccPublicBlob, eccPublicBlobMagicBytes.Length, 64);


                // The key (a P-256 SubjectPublicKeyInfo) is imported and the SHA-256 ECDSA check made
                // through BouncyCastle, which runs where CngKey.Import does not (Mono).
                Org.BouncyCastle.Crypto.ISigner ecdSa = Org.BouncyCastle.Security.SignerUtilities.GetSigner("SHA-256withPLAIN-ECDSA");
                // Passing false sets up the signer to verify, not to sign.
                ecdSa.Init(false, Org.BouncyCastle.Security.PublicKeyFactory.CreateKey(ToolGlobals.publicKeyForSignedFirmwareSignatureVerification));
                ecdSa.BlockUpdate(message, 0, message.Length);
                {
                    // The implicit conversion passes the 64-byte R || S array, the plain
                    // concatenated form this signer expects, and a well-formed signature that does
                    // not match returns VerificationFailed.
                    if (ecdSa.VerifySignature(signature))
                    {
                        return ExitCode.VerificationSuccess;
                    }
                    else
                    {
                        return ExitCode.VerificationFailed;
                    }
                }
            }
            catch
            {
                return ExitCode.UnknownError;
            }
        }
    }
}
