using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL;
using Moq;
using ToolFramework;
using Xunit;

namespace Tests.Plugin
{
    /// <summary>
    /// The wireless plug-in's jobs through its own classes: the plug-in's jobsite and view code
    /// over the host's managers, and the communicator (ScanForm) over a communication manager
    /// whose replies the test sets (the radio link is replaced by the mock's answers).
    /// </summary>
    [Collection("WirelessPlugin")]
    public class WirelessPluginTests
    {
        // One communicator per test run, as the plug-in makes one (a second form in the same
        // process makes libgdiplus fail on the icon the form makes from its image list).
        internal static ScanForm s_objScanForm;

        private static Entity MakeEntity(string strType, string strId, params string[] arrPropertyNames)
        {
            Entity objEntity = new Entity();
            objEntity.FrameworkPropertyCollection.Add(new Property { Name = "EntityType", Value = strType });
            objEntity.FrameworkPropertyCollection.Add(new Property { Name = "Id", Value = strId });
            foreach (string strName in arrPropertyNames)
            {
                objEntity.FrameworkPropertyCollection.Add(new Property { Name = strName });
            }
            return objEntity;
        }

        /// <summary>The communicator over a communication manager that answers every request with the given replies.</summary>
        private static ScanForm MakeScanForm(EResult enumSendResult, List<WirelessPacket> lstReplies, out Mock<ICommManager> mockComm)
        {
            mockComm = new Mock<ICommManager>();
            mockComm.Setup(m => m.OpenPort()).Returns(EResult.SUCCESS);
            mockComm.Setup(m => m.SendPacket(It.IsAny<WirelessPacket>(), It.IsAny<int>(), It.IsAny<int>(), It.IsAny<int>(), out lstReplies, It.IsAny<DiagnosticParsing>()))
                .Returns(enumSendResult);
            return ScanFormOn(mockComm.Object);
        }

        /// <summary>The test run's communicator over the given communication manager, its node lists emptied.</summary>
        internal static ScanForm ScanFormOn(ICommManager objComm)
        {
            if (s_objScanForm == null)
            {
                s_objScanForm = new ScanForm(objComm);
            }
            s_objScanForm.SetCommManagerProperties(objComm);
            s_objScanForm.lstGUINodesGateways.Clear();
            s_objScanForm.lstGUINodesInRange.Clear();
            s_objScanForm.lstGUINodesOutOfRange.Clear();
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objScanForm = s_objScanForm;
            return s_objScanForm;
        }

        private static WirelessPacket Reply(params byte[] arrPayload)
        {
            return new WirelessPacket { Payload = arrPayload };
        }

        // Jobsite open reads the region code (project GroupId) and sets the channel count;
        // closing a jobsite that is not open is refused.
        [Fact]
        public void Jobsite_open_region_sets_channels_and_close_needs_an_open_jobsite()
        {
            Entity objProject = MakeEntity("Project", "1");
            objProject.FrameworkPropertyCollection.Add(new Property { Name = "GroupId", Value = "2" });
            Mock<IProjectMgr> mockProjects = new Mock<IProjectMgr>();
            mockProjects.Setup(m => m.GetActiveProject()).Returns(objProject);
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objIProjectMgr = mockProjects.Object;

            int iRegion = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.GetJobsiteRegionCode();
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.SetRegionMaxChannel(iRegion);

            Assert.Equal(2, iRegion);
            Assert.Equal(29, Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.IMAXChannels);

            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.ProjectStatus = ProjectStatus.Closed;
            Assert.False(Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.CloseProject());
            mockProjects.Verify(m => m.CloseProject(), Times.Never());
        }

        // A menu code the plug-in does not switch on itself goes to the current view.
        [Fact]
        public void View_menu_code_the_plugin_does_not_handle_goes_to_the_current_view()
        {
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin objPlugin = new Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin();
            Mock<IWirelessViewPlugin> mockView = new Mock<IWirelessViewPlugin>();
            objPlugin.m_objICurrentViewPlugin = mockView.Object;
            CustomMenuItem objItem = new CustomMenuItem("Other") { MenuCode = 4242 };

            objPlugin.MenuEventHandler(objItem, EventArgs.Empty);

            mockView.Verify(m => m.MenuEventHandler(objItem, EventArgs.Empty), Times.Once());
        }

        // The communicator groups the devices in range by the mesh they belong to.
        [Fact]
        public void Scan_groups_the_devices_in_range_by_mesh()
        {
            Mock<ICommManager> mockComm;
            ScanForm objScanForm = MakeScanForm(EResult.SUCCESS, new List<WirelessPacket>(), out mockComm);
            objScanForm.lstGUINodesInRange.Add(new WirelessNode { SerialNo = "200001", strMeshID = "11" });
            objScanForm.lstGUINodesInRange.Add(new WirelessNode { SerialNo = "200002", strMeshID = "12" });
            objScanForm.lstGUINodesInRange.Add(new WirelessNode { SerialNo = "200003", strMeshID = "11" });

            List<WirelessNode> lstMesh = objScanForm.GroupInRangeNodesByMeshID("11");

            Assert.Equal(new[] { "200001", "200003" }, lstMesh.Select(n => n.SerialNo).ToArray());
        }

        // The scan results saved in the jobsite (HFCommunicator/CommunicatorData) read back.
        [Fact]
        public void Scan_results_saved_in_the_jobsite_read_back()
        {
            Entity objProject = MakeEntity("Project", "1");
            Entity objCommunicator = MakeEntity("HFCommunicator", "2");
            Entity objOldData = MakeEntity("CommunicatorData", "3");
            objCommunicator.EntityCollection.Add(objOldData);
            objProject.EntityCollection.Add(objCommunicator);
            Mock<IProjectMgr> mockProjects = new Mock<IProjectMgr>();
            mockProjects.Setup(m => m.GetActiveProject()).Returns(objProject);
            mockProjects.Setup(m => m.CreateEntity(It.IsAny<string>(), It.IsAny<string>(), 53, true))
                .Returns(() => MakeEntity("CommunicatorData", "4", "CommunicatorBlob"));
            mockProjects.Setup(m => m.AddToParent(It.IsAny<Entity>(), It.IsAny<Entity>()))
                .Callback<Entity, Entity>((child, parent) => parent.EntityCollection.Add(child));
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objIProjectMgr = mockProjects.Object;
            Mock<ICommManager> mockComm;
            ScanForm objScanForm = MakeScanForm(EResult.SUCCESS, new List<WirelessPacket>(), out mockComm);
            objScanForm.lstGUINodesGateways.Add(new WirelessNode { SerialNo = "100001" });
            objScanForm.lstGUINodesInRange.Add(new WirelessNode { SerialNo = "200001" });

            Assert.Equal(0, objScanForm.insertScanDataData());
            ScanDataBlob objBlob = objScanForm.fetchScanData();

            Assert.NotNull(objBlob);
            Assert.Equal(3, objBlob.sScannedData.Count);
            Assert.Equal("100001", objBlob.sScannedData[0].Single().SerialNo);
            Assert.Equal("200001", objBlob.sScannedData[1].Single().SerialNo);
            mockProjects.Verify(m => m.SaveAllProject(), Times.Once());
        }

        // The site survey reads the device's survey memory with the scan-time request.
        [Fact]
        public void Site_survey_reads_the_survey_memory_of_the_device()
        {
            List<WirelessPacket> lstReplies = new List<WirelessPacket> { Reply(1, 2, 3) };
            Mock<ICommManager> mockComm;
            ScanForm objScanForm = MakeScanForm(EResult.SUCCESS, lstReplies, out mockComm);
            MethodInfo objFetch = typeof(ScanForm).GetMethod("fetchSite_SurveyData", BindingFlags.Instance | BindingFlags.NonPublic);

            object objResult = objFetch.Invoke(objScanForm, new object[] { new WirelessNode { SerialNo = "200001" } });

            Assert.Same(lstReplies, objResult);
            List<WirelessPacket> lstIgnored;
            mockComm.Verify(m => m.SendPacket(It.Is<WirelessPacket>(p => p.MessageType == MessageType.ScanTimeConfiguration && p.SerialNo == "200001"),
                It.IsAny<int>(), It.IsAny<int>(), It.IsAny<int>(), out lstIgnored, DiagnosticParsing.NV_MEMORY_READ), Times.Once());
        }

        // A profile sent to an erased device that answers 1 is recorded with the network ID;
        // a device that is not erased or commissioned is not sent the profile.
        [Fact]
        public void Profile_assignment_records_the_device_that_accepted_it()
        {
            Mock<ICommManager> mockComm;
            ScanForm objScanForm = MakeScanForm(EResult.SUCCESS, new List<WirelessPacket> { Reply(1) }, out mockComm);
            uctrlPreCommn.objSystemConfig.networkID = "77";
            uctrlPreCommn.objSystemConfig.profileID = 3;
            uctrlPreCommn.objSystemConfig.devicesProfileAssigned.Clear();
            WirelessNode objErased = new WirelessNode { SerialNo = "200001", State = NodeState.ERASED };
            WirelessNode objActive = new WirelessNode { SerialNo = "200002", State = NodeState.Active };
            MethodInfo objAssign = typeof(ScanForm).GetMethod("assignProfile_InformationToDevices", BindingFlags.Instance | BindingFlags.NonPublic);

            List<int> lstResults = (List<int>)objAssign.Invoke(objScanForm, new object[] { new List<WirelessNode> { objErased, objActive } });

            Assert.Equal(new[] { (int)EResult.SUCCESS, 0 }, lstResults.ToArray());
            Assert.Equal("77", uctrlPreCommn.objSystemConfig.devicesProfileAssigned.Single().strMeshID);
        }

        // The mesh update's download init for an image whose block 2 (from 0xA400) runs to
        // the end of the file, footer included, tells the gateway block 2's two segments.
        [Fact]
        public void Mesh_update_init_counts_block_2_to_the_end_of_the_image()
        {
            Mock<ICommManager> mockComm;
            ScanForm objScanForm = MakeScanForm(EResult.SUCCESS, new List<WirelessPacket> { Reply(1), Reply(1) }, out mockComm);
            string strImage = Tests.Network.NetworkTests.MakeFirmwareImage("plugin-fw-" + Guid.NewGuid().ToString("N") + ".bin", 0xA400 + 2 * 256, 0x5C00, 0x5C00 + 0x6600 - 1, 0x10000);
            try
            {
                Task<int> objInit = Task.Run(() => objScanForm.MUDownloadBinaryInitRequest(strImage, new WirelessNode { SerialNo = "300001", Type = NodeType.SAGE_1 }));

                Assert.True(objInit.Wait(20000), "the download init did not return");
                Assert.Equal(0, objInit.Result);
                List<WirelessPacket> lstIgnored;
                mockComm.Verify(m => m.SendPacket(It.Is<WirelessPacket>(p => p.MessageType == MessageType.MU_InitCommand && p.Payload[15] == 0 && p.Payload[16] == 2),
                    It.IsAny<int>(), It.IsAny<int>(), It.IsAny<int>(), out lstIgnored, It.IsAny<DiagnosticParsing>()), Times.Once());
            }
            finally
            {
                File.Delete(strImage);
            }
        }

        // A device's firmware download (footer layout) addresses each packet of a block 2
        // that starts at 0x10000 with its 4-byte address, most significant byte first.
        [Fact]
        public void Firmware_download_addresses_block_2_above_64K()
        {
            Mock<ICommManager> mockComm;
            List<WirelessPacket> lstReplies = new List<WirelessPacket> { Reply(1), Reply(1) };
            ScanForm objScanForm = MakeScanForm(EResult.SUCCESS, lstReplies, out mockComm);
            List<byte[]> lstSent = new List<byte[]>();
            mockComm.Setup(m => m.SendPacket(It.IsAny<WirelessPacket>(), It.IsAny<int>(), It.IsAny<int>(), It.IsAny<int>(), out lstReplies, It.IsAny<DiagnosticParsing>()))
                .Callback(new InvocationAction(i => lstSent.Add(((WirelessPacket)i.Arguments[0]).Payload)))
                .Returns(EResult.SUCCESS);
            string strImage = Tests.Network.NetworkTests.MakeFirmwareImage("plugin-fw-" + Guid.NewGuid().ToString("N") + ".bin", 0x10000 + 256, uBlock2Start: 0x10000);
            objScanForm.bIsFirmwareUpdateProgress = true;
            try
            {
                MethodInfo objDownload = typeof(ScanForm).GetMethod("downloadAppCode", BindingFlags.Instance | BindingFlags.NonPublic);
                WirelessNode objDevice = new WirelessNode { SerialNo = "200001", Type = NodeType.FNM225A, strSoftwareVersion = "3.0" };

                Assert.Equal(0, objDownload.Invoke(objScanForm, new object[] { objDevice, strImage, false, new Version("3.1"), false }));
                Assert.Equal(new[] { 0x10000, 0x10040, 0x10080, 0x100C0 }, lstSent.Skip(lstSent.Count - 4).Select(p => p[0] << 24 | p[1] << 16 | p[2] << 8 | p[3]).ToArray());
            }
            finally
            {
                objScanForm.bIsFirmwareUpdateProgress = false;
                File.Delete(strImage);
            }
        }

        // Statistics asked for while the adapter's port does not open are reported as not
        // received (-1 for the gateway's statistics, -10 for its neighbours), and nothing is sent.
        [Fact]
        public void Statistics_while_the_port_does_not_open_are_reported_as_not_received()
        {
            Mock<ICommManager> mockComm;
            ScanForm objScanForm = MakeScanForm(EResult.SUCCESS, new List<WirelessPacket>(), out mockComm);
            mockComm.Setup(m => m.OpenPort()).Returns(EResult.FailToOpenPort);
            NetworkStatisticsData objStats = new NetworkStatisticsData();
            int iMinutes = 0;
            WirelessPacket objRequest = new WirelessPacket { NodeType = NodeType.Gateway, Payload = new byte[0], MessageType = MessageType.NeighbourDiscoveryStatsRequest, SerialNo = "100001" };

            Assert.Equal(-1, objScanForm.RetrieveNetworkStatsticsBG(ref objStats, objRequest, 1, ref iMinutes));
            Assert.Equal(-10, objScanForm.RetrieveNetworkStatsticsBG(ref objStats, objRequest, 2, ref iMinutes));
            List<WirelessPacket> lstIgnored;
            mockComm.Verify(m => m.SendPacket(It.IsAny<WirelessPacket>(), It.IsAny<int>(), It.IsAny<int>(), It.IsAny<int>(), out lstIgnored, It.IsAny<DiagnosticParsing>()), Times.Never());
        }
    }
}
