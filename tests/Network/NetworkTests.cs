using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.Comm;
using Tests.PreComm;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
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
        /// addresses little-endian at -22, -26, -30, -34, and 0 in the field after them (-38). Other
        /// lengths and addresses may be given.</summary>
        internal static string MakeFirmwareImage(string name, int iLength = 4096, uint uBlock1Start = 0x1000, uint uBlock1Last = 0x1000 + 1024, uint uBlock2Start = 2048)
        {
            byte[] image = new byte[iLength];
            for (int i = 0; i < image.Length; i++) image[i] = (byte)(i % 251);
            for (int i = 1024; i < 2048; i++) image[i] = 0xFF;
            Action<int, uint, int> put = (offset, value, size) => { for (int k = 0; k < size; k++) image[image.Length + offset + k] = (byte)(value >> (8 * k)); };
            put(-22, 2, 2);
            put(-26, uBlock1Start, 4);
            put(-30, uBlock1Last, 4);
            put(-34, uBlock2Start, 4);
            put(-38, 0, 4);
            string path = Path.Combine(Path.GetTempPath(), name);
            File.WriteAllBytes(path, image);
            return path;
        }

        private static WirelessNode Gateway()
        {
            return new WirelessNode { SerialNo = "100001", Type = NodeType.Gateway, State = NodeState.Normal, gateOnlyAttributes = new GatewayMeshAttribute(0) };
        }

        /// <summary>Commissioning started on a gateway of the stand-in; a serial it does not know is refused.</summary>
        [Fact]
        public void Commissioning_StartsOnAGateway_AndNotOnAnUnknownSerial()
        {
            DiagnosticsGlobal.bSendStartOrStopCommand = true;
            Assert.True(WirelessPlugin.objScanForm.FetchCommissioningThroughBackgroundScanThread(Gateway()));
            Assert.False(WirelessPlugin.objScanForm.FetchCommissioningThroughBackgroundScanThread(new WirelessNode { SerialNo = "999999", Type = NodeType.Gateway }));
        }

        /// <summary>Firmware update of one device through the adapter.</summary>
        [Fact]
        public void FirmwareUpdate_OfOneDevice_FromAFooterLayoutImage()
        {
            WirelessNode device = new WirelessNode { SerialNo = "200001", Type = NodeType.FNM225A, strSoftwareVersion = "3.0", strRFBootLoaderVersion = "3" };
            string strImage = MakeFirmwareImage("net-test.bin");
            WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress = true;
            Assert.Equal(0, WirelessPlugin.objScanForm.firmwareUpdate(device, strImage, false, new Version("3.1"), false));
            Assert.Equal(-1, WirelessPlugin.objScanForm.firmwareUpdate(new WirelessNode { SerialNo = "" }, strImage, false, new Version("3.1"), false));
        }

        private static WirelessPacket Request(MessageType type)
        {
            return new WirelessPacket { NodeType = NodeType.Gateway, Payload = new byte[0], MessageType = type, SerialNo = "100001" };
        }

        /// <summary>Calls a handler or filler of the screen that the tests see only through reflection.</summary>
        private static object Call(object obj, string strMethod, params object[] arrArguments)
        {
            return obj.GetType().GetMethod(strMethod, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(obj, arrArguments);
        }

        private static void Press(Form form, string strButton)
        {
            AllControls(form).OfType<Button>().First(b => b.Text.Replace("&", "") == strButton).PerformClick();
        }

        private static IEnumerable<Control> AllControls(Control parent)
        {
            foreach (Control c in parent.Controls)
            {
                yield return c;
                foreach (Control d in AllControls(c)) yield return d;
            }
        }

        /// <summary>
        /// A gateway's network statistics and its neighbours' signal table are retrieved
        /// behind the loading dialog (which closes when the request ends) and shown: the gateway's
        /// children in the statistics grid and one neighbour row a device. (The rest of the grid
        /// fill and the statistics export go through the WPF statistics view's data classes, which
        /// do not load under Mono.)
        /// </summary>
        [Fact]
        public void NetworkStatistics_RetrievedBehindTheLoadingDialog_AndShown()
        {
            new WirelessPlugin();
            NetworkTopologyDetailed objScreen = WirelessPlugin.objNetworkTopologyDetailed = new NetworkTopologyDetailed();
            WirelessNode gateway = Gateway();
            gateway.strSoftwareVersion = "2.0";
            objScreen.objWirelessNodeSelectedOnCommunicator = gateway;
            NetworkStatisticsData objStats = new NetworkStatisticsData();
            int iMinutes = 0;
            try
            {
                Assert.Equal(0, WirelessPlugin.objScanForm.RetrieveNetworkStatsticsBG(ref objStats, Request(MessageType.NeighbourDiscoveryStatsRequest), 1, ref iMinutes));
                Assert.Equal(0, WirelessPlugin.objScanForm.RetrieveNetworkStatsticsBG(ref objStats, Request(MessageType.TakeStats), 2, ref iMinutes));
                objScreen.nStatData = objStats;
                Call(objScreen, "fillNetworkStatisticsDataGridAttributes", objStats);
                Assert.Equal(0, Call(objScreen, "fillDevcieNeigbors", objStats));

                Assert.Equal(new[] { "1", "2", "3" }, objScreen.gridMeshAttributes.Rows.Cast<DataGridViewRow>()
                    .Where(r => Convert.ToString(r.Cells[0].Value).StartsWith("Gateway child")).Select(r => Convert.ToString(r.Cells[1].Value)));
                Assert.Equal(3, objScreen.gridNeighbors.Rows.Cast<DataGridViewRow>().Count(r => r.Cells[0].Value != null));
            }
            finally
            {
                // The screen goes, as the diagnostic tests leave it: with a selected gateway the
                // scan form would scan that gateway during the next commands.
                objScreen.Dispose();
                WirelessPlugin.objNetworkTopologyDetailed = null;
            }
        }

        /// <summary>
        /// The topology screen with no gateway selected: its history upload says so, and
        /// under a locale with a decimal comma the screen still takes its scaled width.
        /// </summary>
        [Fact]
        public void TopologyScreen_HistoryWithoutGateway_WidthUnderADecimalComma()
        {
            new WirelessPlugin();
            NetworkTopologyDetailed objScreen = WirelessPlugin.objNetworkTopologyDetailed = new NetworkTopologyDetailed();
            System.Globalization.CultureInfo objCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            List<string> lstMessages;
            try
            {
                using (UserAtScreen user = new UserAtScreen())
                {
                    Call(objScreen, "btnUploadHistory_Click", objScreen, EventArgs.Empty);
                    lstMessages = user.Messages;
                }

                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
                objScreen.SetSizes(false, true, false);

                Assert.Equal(new[] { "No. gateway selected for history." }, lstMessages);
                Assert.Equal((int)(730 * Screen.PrimaryScreen.Bounds.Width / 1024f), objScreen.Width);
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = objCulture;
                objScreen.Dispose();
                WirelessPlugin.objNetworkTopologyDetailed = null;
            }
        }

        /// <summary>
        /// The history backup before a mesh update reads the gateway's event log, one record
        /// a reply: the first keeps the gateway's time before its record (the mode change), then a
        /// Device Found for each of the three devices; a serial the stand-in does not know gives none.
        /// </summary>
        [Fact]
        public void HistoryBackup_ReadsTheGatewaysEventRecords_AndNoneFromAnUnknownSerial()
        {
            List<byte[]> lstEvents = new List<byte[]>();

            Assert.True(WirelessPlugin.objScanForm.MUHistoryBackup(Gateway(), ref lstEvents));
            Assert.Equal(new byte[] { 5, 3, 3, 3 }, lstEvents.Select((e, i) => e[i == 0 ? 8 : 0]));
            Assert.Equal(DateTime.Now.Year, lstEvents[0][5] | lstEvents[0][6] << 8);
            Assert.False(WirelessPlugin.objScanForm.MUHistoryBackup(new WirelessNode { SerialNo = "999999", Type = NodeType.Gateway }, ref lstEvents));
        }

        /// <summary>
        /// Weak-link and max-gateway trouble reporting enabled, mesh-to-mesh disabled,
        /// traffic on, the network collapsed and silenced on the selected gateway, each confirmed
        /// as a user would, once the gateway's password is given; silencing is refused until the gateway
        /// is in a state the code takes as normal. With no retrieved topology on the screen, the
        /// redraw after collapse and silence reports a display problem.
        /// </summary>
        [Fact]
        public void TroubleReportingAndNetworkCommands_ReachTheGateway()
        {
            new WirelessPlugin().InitializeDiagnosticsPlugin();
            // A scan form of its own: the commands switch its scanning off and on again, and a
            // scan switched on again crosses the firmware update of the class's scan form.
            ScanForm objScanForm = WirelessPlugin.objScanForm = new ScanForm(m_fixture.Comm);
            NetworkTopologyDetailed objScreen = WirelessPlugin.objNetworkTopologyDetailed = new NetworkTopologyDetailed();
            WirelessNode gateway = Gateway();
            objScreen.objWirelessNodeSelectedOnCommunicator = gateway;
            List<string> lstMessages;
            using (UserAtScreen user = new UserAtScreen())
            {
                // The gateway's password, asked once (the gateway is not locked by the tool).
                user.Answer("PasswordForm", f => { AllControls(f).OfType<TextBox>().First().Text = "4321"; AllControls(f).OfType<Button>().First().PerformClick(); });
                user.Answer("ReportWeakLinksEnable_Confirmation", f => Press(f, "Enable Now"));
                user.Answer("ReportMaxGatewayTroublesEnable_Confirmation", f => Press(f, "Enable Now"));
                user.Answer("MeshToMeshSyncEnable_Confirmation", f => Press(f, "Disable Now"));
                user.Answer("Collapsing_Confirmation_New", f => Press(f, "Yes"));
                user.Answer("Silencing_Confirmation_New", f => Press(f, "OK"));
                objScreen.SetWeakLinkTroubles(false);
                objScreen.SetMaxGatewayTroubles(false);
                objScreen.SetMeshToMeshTroubles(true);
                objScreen.TrafficNetwork(true);
                objScreen.CollapseNetwork();
                objScreen.SilenceNetwork();
                gateway.State = NodeState.SYNC_SEARCH;
                objScreen.SilenceNetwork();
                lstMessages = user.Messages;
            }
            objScreen.Dispose();
            WirelessPlugin.objNetworkTopologyDetailed = null;
            // Its scanning ends here: switchScanCommand(false) would wait for the worker, which sits in the USB detection
            // dialog (runUSBDetectionRoutine) once its port probe fails (the scan form's fresh comm manager and the
            // fixture's old one both read the port), and never sees the cancellation.
            typeof(ScanForm).GetField("readFlag", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(objScanForm, false);
            ((System.ComponentModel.BackgroundWorker)typeof(ScanForm).GetField("backgroundWorker1", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(objScanForm)).CancelAsync();
            WirelessPlugin.objScanForm = s_objScanForm;

            Assert.Equal(new[] { "Reporting weak link troubles has been successfully enabled.", "Reporting Max Gateway Trouble has been successfully enabled.",
                "Mesh to Mesh Sync troubles has been successfully disabled.", "Traffic enabled.", "Collapsing successful.", "Some display problem.",
                "Select normal gateway first.", "Silenced successfully.", "There was some display problem." }, lstMessages);
            Assert.True(gateway.gateOnlyAttributes.bIsTrafficOn);
        }
    }
}
