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
    }
}
