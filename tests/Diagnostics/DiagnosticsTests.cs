using System;
using System.Collections.Generic;
using System.IO;
using Honeywell.PCTools.SiteSurvey.BAL;
using Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.WirelessInterfaces;
using Xunit;

namespace Tests.Diagnostics
{
    public class DiagnosticsTests
    {
        /// <summary>
        /// Job 7: the history events exported through Export (and the Excel stand-in) land in an
        /// XML spreadsheet file with each event's name and its device serial number.
        /// </summary>
        [Fact]
        public void ExportToExcel_WritesEventsIntoTheWorkbookFile()
        {
            string strFile = Path.Combine(Path.GetTempPath(), "diag-history-export.xls");
            File.Delete(strFile);
            EventEntities objEvent = new EventEntities();
            objEvent.EventName = "Device Lost";
            objEvent.TimeStamp = new DateTime(2026, 12, 13, 10, 0, 0);
            objEvent.Fields = new Dictionary<string, string>();
            objEvent.Fields.Add("Device Serial Number", "200002");

            int nResult = new Export().exportToExcel(strFile, new List<EventEntities> { objEvent });

            Assert.Equal(0, nResult);
            string strContent = File.ReadAllText(strFile);
            Assert.Contains("urn:schemas-microsoft-com:office:spreadsheet", strContent);
            Assert.Contains("Device Lost", strContent);
            Assert.Contains("History Events", strContent);
        }

        /// <summary>
        /// Job 8: a site-survey record is decoded into the device's SLC, serial, link pair and
        /// RSSI; a record whose link and RF scan bytes are 0 is not a survey record.
        /// </summary>
        [Fact]
        public void ParseSurveyData_DecodesARecord_AndSkipsARecordWithoutScans()
        {
            byte[] payload = new byte[16 + 36 + 36 + 1];
            payload[0] = 12;                                        // SLC address
            BitConverter.GetBytes(200002u).CopyTo(payload, 1);      // serial
            payload[5] = 1;                                         // link scan done
            payload[7] = 7;                                         // link pair address
            payload[8] = 66;                                        // RSSI
            BitConverter.GetBytes(200003u).CopyTo(payload, 9);      // link pair serial
            payload[15] = 1;                                        // RF scan done
            WirelessPacket packet = new WirelessPacket();
            packet.Payload = payload;
            bool bIsFirstDevice = false;

            Site_Survey_Manager record = new SiteSurveyManager().parseSurveyData(new List<WirelessPacket> { packet }, ref bIsFirstDevice);

            Assert.Equal("12", record.sLCAddress);
            Assert.Equal("200002", record.serialNumber);
            Assert.Equal("200003", record.serialNumberLinkPair);
            Assert.Equal("66", record.rSSIValue);

            payload[5] = 0;
            payload[15] = 0;
            Assert.Null(new SiteSurveyManager().parseSurveyData(new List<WirelessPacket> { packet }, ref bIsFirstDevice));
        }

        /// <summary>
        /// Job 3: a history record of an interference-mode entry is decoded by the event manager
        /// into its status, the number of devices and one SLC field per device.
        /// </summary>
        [Fact]
        public void ParseEvents_DecodesAnInterferenceModeEntry()
        {
            // 84, entry, 2 devices, the two-byte device-kind mask, the two SLC addresses, then
            // seconds, minutes, hours, day, month and the year (low byte, high byte).
            byte[] record = { 84, 1, 2, 0x80, 0x00, 21, 22, 5, 4, 3, 13, 12, 0xEA, 0x07 };

            List<EventEntities> lstEvents = new EventManager().ParseEvents(new List<byte[]> { record }, true);

            Assert.Single(lstEvents);
            Assert.Equal("Interference Mode", lstEvents[0].EventName);
            Assert.Equal("Entry", lstEvents[0].Fields["Status"]);
            Assert.Equal("2", lstEvents[0].Fields["Number of devices"]);
            Assert.EndsWith(":21", lstEvents[0].Fields["Device 1 SLC "]);
            Assert.EndsWith(":22", lstEvents[0].Fields["Device 2 SLC "]);
        }

        /// <summary>
        /// Plug-in life cycle: the wireless plug-in creates the diagnostic plug-in (its fields and
        /// forms load where WPF does not run) and hands it its view-request handler.
        /// </summary>
        [Fact]
        public void InitializeDiagnosticsPlugin_CreatesTheDiagnosticPlugin()
        {
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin objWirelessPlugin = new Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin();

            objWirelessPlugin.InitializeDiagnosticsPlugin();

            Assert.NotNull(Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin);
            Assert.NotNull(Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dlgICurrentViewPlugin_ViewRequest);
        }

        /// <summary>
        /// Job 3 (1422): the history window lists one grid row per event, with the event's name
        /// and its device serial number in their columns.
        /// </summary>
        [Fact]
        public void EventManagementDisplayForm_ListsOneRowPerEvent()
        {
            List<EventEntities> lstEvents = new List<EventEntities>();
            foreach (string strName in new[] { "Device Found", "Device Lost" })
            {
                EventEntities objEvent = new EventEntities();
                objEvent.EventName = strName;
                objEvent.TimeStamp = new DateTime(2026, 12, 13, 10, 0, 0);
                objEvent.Fields = new Dictionary<string, string>();
                objEvent.Fields.Add("Device Serial Number", "200002");
                lstEvents.Add(objEvent);
            }
            Honeywell.WirelessTool.DiagnosticView.Presentation.EventManagementDisplayForm frmHistory = new Honeywell.WirelessTool.DiagnosticView.Presentation.EventManagementDisplayForm();
            frmHistory.EventEntities = lstEvents;

            frmHistory.ReInitialize();
            frmHistory.Show();
            System.Windows.Forms.Application.DoEvents();

            System.Windows.Forms.DataGridView grid = Find<System.Windows.Forms.DataGridView>(frmHistory);
            Assert.Equal(2, grid.Rows.Count);
            Assert.Equal("Device Lost", grid.Rows[1].Cells[1].Value.ToString());
            frmHistory.Close();
        }

        /// <summary>
        /// Job 1 (1421): the connect dialog lists the gateway in the gateways group (and again among
        /// the devices) and the device; connecting the chosen gateway in normal mode ends it with OK.
        /// </summary>
        [Fact]
        public void ConnectNode_ListsTheNodes_AndConnectsTheChosenGateway()
        {
            // The dialog opens its images by paths relative to the program's folder.
            string strCurrentDirectory = Environment.CurrentDirectory;
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(DiagnosticPlugin).Assembly.Location);
            try
            {
                WirelessNode gateway = new WirelessNode { SerialNo = "100001", Type = NodeType.Gateway, State = NodeState.Normal };
                WirelessNode device = new WirelessNode { SerialNo = "200002", Type = NodeType.Detector, State = NodeState.Normal };
                Honeywell.WirelessTool.DiagnosticView.Presentation.ConnectNode frmConnect = new Honeywell.WirelessTool.DiagnosticView.Presentation.ConnectNode();
                frmConnect.m_objPlugin = new DiagnosticPlugin();
                frmConnect.Populate(new List<WirelessNode> { gateway, device });
                frmConnect.Show();
                System.Windows.Forms.ListView lstNodes = Find<System.Windows.Forms.ListView>(frmConnect);
                Assert.Equal(3, lstNodes.Items.Count);

                lstNodes.Items[0].Selected = true;
                DiagnosticsGlobal.objGatewayConnected = gateway;
                frmConnect.ConnectToANode();

                Assert.Equal(System.Windows.Forms.DialogResult.OK, frmConnect.DialogResult);
            }
            finally
            {
                Environment.CurrentDirectory = strCurrentDirectory;
            }
        }

        private static T Find<T>(System.Windows.Forms.Control parent) where T : System.Windows.Forms.Control
        {
            foreach (System.Windows.Forms.Control child in parent.Controls)
            {
                T found = child as T ?? Find<T>(child);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
