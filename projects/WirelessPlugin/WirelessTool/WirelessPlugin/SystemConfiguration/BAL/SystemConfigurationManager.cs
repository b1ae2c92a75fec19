using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL;

namespace Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.BAL
{
    /// <summary>
    /// Builds the profile sent to a device and keeps which devices hold the current profile
    /// (uctrlPreCommn.objSystemConfig), with the AES key each one was given.
    /// </summary>
    public class SystemConfigurationManager
    {
        /// <summary>
        /// Profile payload: profile ID (1 byte), network ID (2 bytes, high first), the node's
        /// 16-byte AES key (made when the node has none), then the password in ASCII.
        /// </summary>
        public byte[] PayloadForProfileDownload(WirelessNode wNode, string strPassword)
        {
            SystemConfiguration objConfig = uctrlPreCommn.objSystemConfig;
            List<byte> lstPayload = new List<byte>();
            lstPayload.Add((byte)objConfig.profileID);
            int iNetworkID;
            int.TryParse(objConfig.networkID, out iNetworkID);
            lstPayload.Add((byte)((iNetworkID >> 8) & 0xFF));
            lstPayload.Add((byte)(iNetworkID & 0xFF));
            if (string.IsNullOrEmpty(wNode.AESKey16Byte))
            {
                wNode.AESKey16Byte = GenerateHex(16);
            }
            for (int i = 0; i < wNode.AESKey16Byte.Length; i += 2)
            {
                lstPayload.Add(Convert.ToByte(wNode.AESKey16Byte.Substring(i, 2), 16));
            }
            lstPayload.AddRange(Encoding.ASCII.GetBytes(strPassword ?? string.Empty));
            return lstPayload.ToArray();
        }

        /// <summary>
        /// Records that the node now holds the profile: its mesh ID becomes the profile's network
        /// ID and the profile ID is kept on the configuration.
        /// </summary>
        public void UpdateProfileInformation(int iProfileID, WirelessNode wNode)
        {
            uctrlPreCommn.objSystemConfig.profileID = iProfileID;
            wNode.strMeshID = uctrlPreCommn.objSystemConfig.networkID;
        }

        /// <summary>
        /// Random bytes as uppercase hex text, two characters per byte.
        /// </summary>
        public string GenerateHex(int iNumberOfBytes)
        {
            byte[] arrBytes = new byte[iNumberOfBytes];
            using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(arrBytes);
            }
            StringBuilder sb = new StringBuilder(iNumberOfBytes * 2);
            foreach (byte b in arrBytes)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }

        /// <summary>
        /// The AES key given with the profile to the device of this serial number; empty, with
        /// bProfileExists false, when the device has not received the profile.
        /// </summary>
        public string GetAESKeyIfProfileExists(string strSerialNumber, out bool bProfileExists)
        {
            bProfileExists = false;
            SystemConfiguration objConfig = uctrlPreCommn.objSystemConfig;
            if (objConfig != null && objConfig.devicesProfileAssigned != null)
            {
                WirelessNode objNode = objConfig.devicesProfileAssigned.Find(n => n.SerialNo == strSerialNumber);
                if (objNode != null)
                {
                    bProfileExists = true;
                    return objNode.AESKey16Byte ?? string.Empty;
                }
            }
            return string.Empty;
        }
    }
}
