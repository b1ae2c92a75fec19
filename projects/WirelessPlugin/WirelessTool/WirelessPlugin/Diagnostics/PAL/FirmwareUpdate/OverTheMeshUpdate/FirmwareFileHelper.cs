using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.SignatureVerification;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate
{
    /// <summary>
    /// Where the firmware images and imported service packs are kept (beside the program, in
    /// Firmware\ and ServicePacks\), and the reading of the service packs found there. Each pack is
    /// a folder holding servicepack.config and its images; an image's signature is the file of the
    /// same name with ".sig" added.
    /// </summary>
    public static class FirmwareFileHelper
    {
        private static readonly string[] arrFirmwareFolders = { @"Gateway\SLC", @"Gateway\RF", @"DisplayDriver\SBUS", @"DisplayDriver\RF", @"Device\SP3T", @"Device\SP4T" };

        public static string GetFirmwareFilesBasePath()
        {
            string strPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "Firmware");
            foreach (string strFolder in arrFirmwareFolders)
            {
                Directory.CreateDirectory(Path.Combine(strPath, strFolder));
            }
            return strPath;
        }

        public static string GetServicePackBasePath()
        {
            string strPath = Path.Combine(System.Windows.Forms.Application.StartupPath, "ServicePacks");
            Directory.CreateDirectory(strPath);
            return strPath;
        }

        public static List<string> GetGatewaySLCVersions() { return GetVersions(@"Gateway\SLC"); }
        public static List<string> GetGatewayRFVersions() { return GetVersions(@"Gateway\RF"); }
        public static List<string> GetDisplayDriverSBUSVersions() { return GetVersions(@"DisplayDriver\SBUS"); }
        public static List<string> GetDisplayDriverRFVersions() { return GetVersions(@"DisplayDriver\RF"); }
        public static List<string> GetDeviceSP3TVersions() { return GetVersions(@"Device\SP3T"); }

        /// <summary>The image files of one firmware folder, by file name without extension.</summary>
        private static List<string> GetVersions(string strFolder)
        {
            string strPath = Path.Combine(GetFirmwareFilesBasePath(), strFolder);
            return Directory.GetFiles(strPath, "*.bin").Select(f => Path.GetFileNameWithoutExtension(f)).ToList();
        }

        public static void UnZip(string strZipFile, string strDestination)
        {
            if (Directory.Exists(strDestination))
            {
                Directory.Delete(strDestination, true);
            }
            ZipFile.ExtractToDirectory(strZipFile, strDestination);
        }

        /// <summary>
        /// The packs in the service pack folder whose servicepack.config reads (in the pack's
        /// folder, or one level deeper in a folder of the same name, as the import accepts). A
        /// pack's name is the full path of the folder holding its config, which the update control
        /// compares with the import's result and prefixes to the file names; its version is the
        /// config's /ServicePack/Version.
        /// </summary>
        public static IList<ServicePack> GetAvailableServicePacks()
        {
            List<ServicePack> lstPacks = new List<ServicePack>();
            foreach (string strPackFolder in Directory.GetDirectories(GetServicePackBasePath()))
            {
                string strFolder = strPackFolder;
                string strConfig = Path.Combine(strFolder, "servicepack.config");
                if (!File.Exists(strConfig))
                {
                    strFolder = Path.Combine(strPackFolder, Path.GetFileName(strPackFolder));
                    strConfig = Path.Combine(strFolder, "servicepack.config");
                }
                if (!File.Exists(strConfig))
                {
                    continue;
                }
                try
                {
                    XmlDocument doc = new XmlDocument();
                    doc.XmlResolver = null;
                    doc.Load(strConfig);
                    XmlNode nodeVersion = doc.SelectSingleNode("/ServicePack/Version");
                    ServicePack objPack = new ServicePack
                    {
                        Name = strFolder,
                        Version = nodeVersion == null ? "0.0" : nodeVersion.InnerText,
                        FirmwareFiles = new List<FirmwareFile>()
                    };
                    foreach (XmlNode nodeFirmware in doc.SelectNodes("/ServicePack/FirmwareDetails/Firmware"))
                    {
                        objPack.FirmwareFiles.Add(new FirmwareFile
                        {
                            DeviceType = (FirmwareBinDeviceType)Enum.Parse(typeof(FirmwareBinDeviceType), nodeFirmware.SelectSingleNode("DeviceType").InnerText, true),
                            Type = (FirmwareBinType)Enum.Parse(typeof(FirmwareBinType), nodeFirmware.SelectSingleNode("Type").InnerText, true),
                            FileName = nodeFirmware.SelectSingleNode("FileName").InnerText,
                            Version = nodeFirmware.SelectSingleNode("Version").InnerText,
                            IsBootloader = ReadFlag(nodeFirmware, "IsBootloader"),
                            IsBootloaderFor3To4 = ReadFlag(nodeFirmware, "IsBootloaderFor3To4"),
                            IsBootloaderFor4To3 = ReadFlag(nodeFirmware, "IsBootloaderFor4To3")
                        });
                    }
                    lstPacks.Add(objPack);
                }
                catch (Exception)
                {
                    // A pack whose configuration does not read is not offered.
                }
            }
            return lstPacks;
        }

        private static bool ReadFlag(XmlNode nodeFirmware, string strName)
        {
            bool bFlag = false;
            XmlNode nodeFlag = nodeFirmware.SelectSingleNode(strName);
            if (nodeFlag != null)
            {
                bool.TryParse(nodeFlag.InnerText, out bFlag);
            }
            return bFlag;
        }

        /// <summary>
        /// Keeps the packs whose every image has a signature that verifies.
        /// </summary>
        public static IList<ServicePack> VerifySignature(ref IList<ServicePack> lstPacks)
        {
            List<ServicePack> lstVerified = new List<ServicePack>();
            foreach (ServicePack objPack in lstPacks)
            {
                string strFolder = objPack.Name;
                bool bAllVerified = objPack.FirmwareFiles != null && objPack.FirmwareFiles.All(f =>
                {
                    string strBin = Path.Combine(strFolder, f.FileName);
                    return new VerifySignature(strBin, strBin + ".sig").Verify() == ExitCode.VerificationSuccess;
                });
                if (bAllVerified)
                {
                    lstVerified.Add(objPack);
                }
            }
            return lstVerified;
        }
    }
}
