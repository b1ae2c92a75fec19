using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.Comm;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Xunit;
using Xunit.Abstractions;

namespace Tests.Network
{
    public class NetworkTests : IClassFixture<RadioAdapterFixture>
    {
        private readonly RadioAdapterFixture m_fixture;
        private readonly ITestOutputHelper m_out;
        private static ScanForm s_objScanForm;

        public NetworkTests(RadioAdapterFixture fixture, ITestOutputHelper output)
        {
            m_fixture = fixture;
            m_out = output;
            WirelessPlugin.m_objICommManager = fixture.Comm;
            // A scan form of its own on the stand-in's comm manager (other test classes leave theirs in the static).
            if (WirelessPlugin.objScanForm == null || s_objScanForm != WirelessPlugin.objScanForm)
                WirelessPlugin.objScanForm = s_objScanForm = new ScanForm(fixture.Comm);
            // The first open after the stand-in starts may fail while it settles.
            for (int i = 0; i < 3 && fixture.Comm.OpenPort() != EResult.SUCCESS; i++) { }
        }

        /// <summary>A firmware image in the footer layout: block 1 from offset 0 (start address
        /// 0x1000, 1024 bytes), block 2 from offset 2048 to the end; the footer holds the block count and
        /// addresses little-endian at -22, -26, -30, -34.</summary>
        internal static string MakeFirmwareImage(string name)
        {
            byte[] image = new byte[4096];
            for (int i = 0; i < image.Length; i++) image[i] = (byte)(i % 251);
            for (int i = 1024; i < 2048; i++) image[i] = 0xFF;
            Action<int, uint, int> put = (offset, value, size) => { for (int k = 0; k < size; k++) image[image.Length + offset + k] = (byte)(value >> (8 * k)); };
            put(-22, 2, 2);
            put(-26, 0x1000, 4);
            put(-30, 0x1000 + 1024, 4);
            put(-34, 2048, 4);
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(path, image);
            return path;
        }

        private static WirelessNode Gateway()
        {
            return new WirelessNode { SerialNo = "100001", Type = NodeType.Gateway, State = NodeState.Normal, gateOnlyAttributes = new GatewayMeshAttribute(0) };
        }

        /// <summary>Job 1: commissioning started on a gateway of the stand-in; a serial it does not know is refused.</summary>
        [Fact]
        public void Commissioning_StartsOnAGateway_AndNotOnAnUnknownSerial()
        {
            DiagnosticsGlobal.bSendStartOrStopCommand = true;
            Assert.True(WirelessPlugin.objScanForm.FetchCommissioningThroughBackgroundScanThread(Gateway()));
            Assert.False(WirelessPlugin.objScanForm.FetchCommissioningThroughBackgroundScanThread(new WirelessNode { SerialNo = "999999", Type = NodeType.Gateway }));
        }

        /// <summary>Job 5: firmware update of one device through the adapter.</summary>
        [Fact]
        public void FirmwareUpdate_OfOneDevice_FromAFooterLayoutImage()
        {
            WirelessNode device = new WirelessNode { SerialNo = "200001", Type = NodeType.FNM225A, strSoftwareVersion = "3.0", strRFBootLoaderVersion = "3" };
            string strImage = MakeFirmwareImage("net-test.bin");
            WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress = true;
            Assert.Equal(0, WirelessPlugin.objScanForm.firmwareUpdate(device, strImage, false, new Version("3.1"), false));
            Assert.Equal(-1, WirelessPlugin.objScanForm.firmwareUpdate(new WirelessNode { SerialNo = "" }, strImage, false, new Version("3.1"), false));
        }
    }
}
