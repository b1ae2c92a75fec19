using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate;
using Tests.Comm;
using Xunit;

namespace Tests.Network
{
    /// <summary>
    /// The radio adapter stand-in with a mesh the over-the-mesh update works on: a gateway whose
    /// devices are of the kinds the update analyses (a sensor and a pager), started as
    /// RadioAdapterFixture starts its own.
    /// </summary>
    public sealed class MeshAdapterFixture : IDisposable
    {
        private readonly Process m_process;
        private readonly string m_nodeList;
        public readonly CommManager Comm;

        public MeshAdapterFixture()
        {
            PortLock.Acquire();
            int iPort = RadioAdapterFixture.FreePortNumber();
            Comm = new CommManager();
            Comm.Initialize(new ComCustomParam());
            m_nodeList = Path.Combine(Path.GetTempPath(), "net-mesh-nodes-" + Process.GetCurrentProcess().Id + ".txt");
            File.WriteAllText(m_nodeList, "SAGE_1 300001 5555\nSENSOR 400001 1111 300001\nUAP_PAGER 400002 2222 300001\n");
            m_process = RadioAdapterFixture.StartPseudoTerminal("\"" + Path.Combine(RadioAdapterFixture.RepoRoot, "stubs/RadioAdapter/start.sh") + "\" " + iPort + " \"" + m_nodeList + "\"",
                "/dev/ttyUSB" + iPort);
        }

        public void Dispose()
        {
            Comm.Uninitialize();
            RadioAdapterFixture.Stop(m_process);
            File.Delete(m_nodeList);
            PortLock.Release();
        }
    }

    public class MeshUpdateTests : IClassFixture<MeshAdapterFixture>
    {
        private readonly MeshAdapterFixture m_fixture;

        public MeshUpdateTests(MeshAdapterFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// A device image in the layout the mesh update sends: block 1 from offset 0 (the update's
        /// 102 segments of 256 bytes), 0xFF up to block 2 at 0xA400 (one segment, then an empty
        /// one), and the last segment the footer, whose little-endian values give the block count
        /// (-22), block 1's start and last address (-26, -30) and block 2's start address (-34).
        /// </summary>
        private static byte[] MeshImage()
        {
            byte[] image = Enumerable.Repeat((byte)0xFF, 0xA400 + 3 * 256).ToArray();
            for (int i = 0; i < 0x6600; i++) image[i] = (byte)(i % 251);
            for (int i = 0; i < 256; i++) image[0xA400 + i] = (byte)i;
            Action<int, uint, int> put = (offset, value, size) => { for (int k = 0; k < size; k++) image[image.Length + offset + k] = (byte)(value >> (8 * k)); };
            put(-22, 2, 2);
            put(-26, 0x5C00, 4);
            put(-30, 0x5C00 + 0x6600 - 1, 4);
            put(-34, 0x10000, 4);
            return image;
        }

        /// <summary>
        /// A service pack is imported from its zip (servicepack.config and the device
        /// image), the mesh of a gateway of the stand-in is analysed with the scanning switched off
        /// as the update control does (each device of the mesh with its kind, slot and first parent,
        /// the gateway), and the update's MU commands run on that gateway with the pack's device
        /// image: start, download init and the image transfer. A gateway the stand-in does not have
        /// refuses the download init.
        /// </summary>
        [Fact]
        public void OverTheMeshUpdate_ImportedPack_AnalysedMesh_ImageSentThroughTheMUCommands()
        {
            string dir = Path.Combine(Path.GetTempPath(), "net-mu-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string zip = Path.Combine(dir, "SPMesh" + Guid.NewGuid().ToString("N") + ".zip");
            using (ZipArchive archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                using (StreamWriter w = new StreamWriter(archive.CreateEntry("servicepack.config").Open()))
                {
                    w.Write("<ServicePack><Version>3.1.5</Version><FirmwareDetails>" +
                            "<Firmware><DeviceType>Device</DeviceType><FileName>dev.bin</FileName><Type>DeviceSP3T</Type><Version>3.1</Version></Firmware>" +
                            "</FirmwareDetails></ServicePack>");
                }
                using (Stream s = archive.CreateEntry("dev.bin").Open())
                {
                    byte[] image = MeshImage();
                    s.Write(image, 0, image.Length);
                }
            }
            string packFolder = Path.Combine(FirmwareFileHelper.GetServicePackBasePath(), Path.GetFileNameWithoutExtension(zip));
            WirelessPlugin.m_objICommManager = m_fixture.Comm;
            new WirelessPlugin().InitializeDiagnosticsPlugin();
            ScanForm objScanForm = WirelessPlugin.objScanForm = new ScanForm(m_fixture.Comm);
            try
            {
                FirmwareFileHelper.UnZip(zip, packFolder);
                ServicePack pack = FirmwareFileHelper.GetAvailableServicePacks().Single(p => p.Name == packFolder);
                // The device image as the update control names it: the pack's folder and its SP3T file.
                string strImage = pack.Name + @"\" + pack.FirmwareFiles.First(f => f.DeviceType == FirmwareBinDeviceType.Device && f.Type == FirmwareBinType.DeviceSP3T).FileName;
                WirelessNode gateway = new WirelessNode { SerialNo = "300001", Type = NodeType.SAGE_1, strSoftwareVersion = "3.0" };
                // The adapter connects: on the connect event the scan form goes on with a fresh comm
                // manager, and the old one lets the port go (the old one must not read the port too).
                for (int i = 0; i < 3 && m_fixture.Comm.OpenPort() != EResult.SUCCESS; i++) { }
                m_fixture.Comm.ClosePort();
                List<FirmwareBinaryAnalysisModelClass> lstAnalysis;

                objScanForm.scanOffON(false);
                Assert.Equal(1, objScanForm.MUAnalysisCommand(gateway, out lstAnalysis, "Version 3.1 (SP 5)"));
                Assert.Equal(new[] { "400001 SENSOR 1 50", "400002 UAP_PAGER 2 50" }, lstAnalysis.Select(a => a.strSerialNumber + " " + a.DeviceType + " " + a.strSlotNumber + " " + a.strParent1Slot));

                Assert.Equal(0, Call(objScanForm, "MUStartRequest", gateway));
                Assert.Equal(0, objScanForm.MUDownloadBinaryInitRequest(strImage, gateway));
                Assert.Equal(0, Call(objScanForm, "MUSendBinaryToGateway", gateway, strImage));
                Assert.NotEqual(0, objScanForm.MUDownloadBinaryInitRequest(strImage, new WirelessNode { SerialNo = "999999", Type = NodeType.SAGE_1 }));
            }
            finally
            {
                WirelessPlugin.m_objICommManager.DisposePhyLayer();
                objScanForm.Dispose();
                WirelessPlugin.objScanForm = null;
                if (Directory.Exists(packFolder)) Directory.Delete(packFolder, true);
                Directory.Delete(dir, true);
            }
        }

        private static object Call(object obj, string strMethod, params object[] arrArguments)
        {
            return obj.GetType().GetMethod(strMethod, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(obj, arrArguments);
        }
    }
}
