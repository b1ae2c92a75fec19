using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate;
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

    public class MeshUpdateTests : IClassFixture<MeshAdapterFixture>, IDisposable
    {
        private readonly MeshAdapterFixture m_fixture;
        private ScanForm m_objScanForm;

        public MeshUpdateTests(MeshAdapterFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>The scan form of this mesh stops scanning and goes, before the stand-in does.</summary>
        public void Dispose()
        {
            if (m_objScanForm != null)
            {
                m_objScanForm.switchScanCommand(false);
                m_objScanForm.Dispose();
                if (WirelessPlugin.objScanForm == m_objScanForm)
                    WirelessPlugin.objScanForm = null;
            }
        }

        /// <summary>
        /// Job 6 (analysis): the update control's analysis asks the chosen mesh's gateway for its
        /// devices (with the diagnostic plug-in started, as the program starts it) and lists each
        /// device the update can reach, with its serial, slot, kind and first parent (the gateway).
        /// </summary>
        [Fact]
        public void MUAnalysis_ListsTheMeshDevicesWithTheirParent()
        {
            WirelessPlugin.m_objICommManager = m_fixture.Comm;
            new WirelessPlugin().InitializeDiagnosticsPlugin();
            ScanForm objScanForm = m_objScanForm = WirelessPlugin.objScanForm = new ScanForm(m_fixture.Comm);
            for (int i = 0; i < 3 && m_fixture.Comm.OpenPort() != EResult.SUCCESS; i++) { }
            List<FirmwareBinaryAnalysisModelClass> lstAnalysis;
            // As the update control does before the analysis: the scan form's scanning is switched off.
            objScanForm.scanOffON(false);

            int iResult = objScanForm.MUAnalysisCommand(new WirelessNode { SerialNo = "300001", Type = NodeType.SAGE_1, strSoftwareVersion = "4.0" }, out lstAnalysis, "4.1");

            Assert.Equal(1, iResult);
            Assert.Equal(new[] { "400001", "400002" }, lstAnalysis.Select(a => a.strSerialNumber));
            Assert.Equal(new[] { NodeType.SENSOR, NodeType.UAP_PAGER }, lstAnalysis.Select(a => a.DeviceType));
            Assert.Equal(new short[] { 1, 2 }, lstAnalysis.Select(a => a.strSlotNumber));
            Assert.All(lstAnalysis, a => Assert.Equal((short)50, a.strParent1Slot));
        }
    }
}
