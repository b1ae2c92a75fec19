using System.Security.Cryptography;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// AES-128 encryption of command payloads, in 16-byte blocks (ECB, zero padding). Without a
    /// key the shared default key of firmware 4.0 and above is used.
    /// </summary>
    public static class BytesEncryptionDecryption
    {
        public static byte[] EncryptBytes(byte[] arrData)
        {
            return EncryptBytes(arrData, ToolGlobals.sharedDefaultKeyForFirmwareVersion_4_0_AndAbove);
        }

        public static byte[] EncryptBytes(byte[] arrData, byte[] arrKey)
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = arrKey;
                aes.Mode = CipherMode.ECB;
                aes.Padding = PaddingMode.Zeros;
                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    return encryptor.TransformFinalBlock(arrData, 0, arrData.Length);
                }
            }
        }
    }
}
