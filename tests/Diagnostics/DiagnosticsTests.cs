using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Honeywell.PCTools.SiteSurvey.BAL;
using Honeywell.WirelessTool.WirelessPlugin.SiteSurvey.BAL;
using Honeywell.WirelessTool.DiagnosticView;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessInterfaces;
using Xunit;

namespace Tests.Diagnostics
{
    public class DiagnosticsTests
    {
        /// <summary>
        /// A site-survey record is decoded into the device's SLC, serial, link pair and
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
        /// A reply of two survey packets for one device keeps one value a channel, the
        /// second packet's, as it does for the other fields.
        /// </summary>
        [Fact]
        public void ParseSurveyData_TwoPackets_KeepOneValueAChannel()
        {
            int nChannels = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.IMAXChannels;
            List<WirelessPacket> lstPackets = new List<WirelessPacket>();
            for (int k = 1; k <= 2; k++)
            {
                byte[] payload = new byte[16 + nChannels + nChannels + 1];
                payload[0] = 12;
                payload[5] = 1;
                payload[15] = 1;
                payload[16] = (byte)(10 * k);                       // RF value of channel 1
                WirelessPacket packet = new WirelessPacket();
                packet.Payload = payload;
                lstPackets.Add(packet);
            }
            bool bIsFirstDevice = false;

            Site_Survey_Manager record = new SiteSurveyManager().parseSurveyData(lstPackets, ref bIsFirstDevice);

            Assert.Equal(nChannels, record.rFChannels.Count);
            Assert.Equal(nChannels, record.noiseRFChannels.Count);
            Assert.Equal("20", record.rFChannels[0]);
        }

        /// <summary>
        /// Only a channel where a surveyed device reads 0 is marked unusable; the channels
        /// after it stay usable.
        /// </summary>
        [Fact]
        public void GetChannelsForPrile_MarksOnlyTheChannelThatReadsZero()
        {
            int nChannels = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.IMAXChannels;
            Site_Survey_Manager device = new Site_Survey_Manager();
            device.rFChannels = new List<string>();
            for (int i = 0; i < nChannels; i++)
            {
                device.rFChannels.Add(i == 0 ? "0" : "70");
            }
            SiteSurveyBlob blob = new SiteSurveyBlob();
            blob.sBlobManager.Add(device);

            bool[] bUsable = new SiteSurveyManager().getChannelsForPrile(blob);

            Assert.False(bUsable[0]);
            Assert.True(bUsable[1]);
            Assert.True(bUsable[nChannels - 1]);
        }

        /// <summary>
        /// A history record of an interference-mode entry is decoded by the event manager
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
        /// A trouble messages event of two records (6 bytes each) whose first is a low battery:
        /// its radio battery status is the code in the event's trailing byte, not a byte of the
        /// second record.
        /// </summary>
        [Fact]
        public void ParseEvents_ReadsALowBatteryTroublesRadioBatteryFromTheTrailingByte()
        {
            // 80, 2 records (serial, slot, trouble code: 0x83 low battery active, 0x84 tamper),
            // the battery code 2 (more than 6 months), then the time.
            byte[] record = { 80, 2, 0x11, 0, 0, 0, 3, 0x83, 0x05, 0, 0, 0, 4, 0x84, 2, 5, 4, 3, 13, 12, 0xEA, 0x07 };
            // The event layouts are read from beside the program, in a test the runner's folder.
            File.Copy(Path.Combine(Path.GetDirectoryName(typeof(EventManager).Assembly.Location), "EventManagment.xml"), Path.Combine(Application.StartupPath, "EventManagment.xml"), true);

            List<EventEntities> lstEvents = new EventManager().ParseEvents(new List<byte[]> { record }, false);

            Assert.Single(lstEvents);
            Assert.Equal("Trouble Messages", lstEvents[0].EventName);
            Assert.Equal("More than 6 months", lstEvents[0].Fields["Radio Battery status"]);
        }

        /// <summary>
        /// The device attributes window (after a device's diagnostics are read): each neighbour's
        /// slot number stands beside its slot label and its RSSI beside its RSSI label.
        /// </summary>
        [Fact]
        public void DeviceDiagnosticDisplay_ShowsEachNeighboursSlotAndRSSIBesideTheirLabels()
        {
            DeviceDiagnosticManager manager = new DeviceDiagnosticManager();
            manager.NumnberOfNeighbor = 8;
            for (int i = 1; i <= 8; i++)
            {
                manager.DeviceNeighborSlotNumber.Add(i.ToString());
                manager.DeviceNeighborRSSIMAP.Add((60 + i).ToString());
            }

            using (DeviceDiagnosticDisplay display = new DeviceDiagnosticDisplay())
            {
                display.dManager = manager;
                display.Show();
                DataGridView grid = display.Controls.OfType<Panel>().SelectMany(p => p.Controls.OfType<DataGridView>()).Single();
                DataGridViewRow slotRow = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == Text("NEIGHBOR_SLOT") + " 2");
                DataGridViewRow rssiRow = grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == Text("NEIGHBOR_RSSI") + " 2");

                Assert.Equal("2", slotRow.Cells[1].Value.ToString());
                Assert.Equal("62", rssiRow.Cells[1].Value.ToString());
            }
        }

        /// <summary>
        /// A gateway's mesh-to-mesh statistics: each peer network's trouble flags are told in that
        /// peer's trouble message, and the own network's stays its own.
        /// </summary>
        [Fact]
        public void FillNetworkStatDataMesh2Mesh_KeepsEachNetworksTroubleApart()
        {
            // Timestamp (7), sync trouble, own network ID (4), type, hop level, slot, own trouble
            // (2, from byte 15), version, mesh ID, OEM ID, master and parent network IDs (4 each):
            // 28 bytes; then four peer networks of ID (4), version, mesh ID, OEM ID and trouble (2).
            // Of each trouble's two bytes, the second holds the flags read here.
            byte[] payload = new byte[200];
            payload[16] = 0x80;                                     // own: firmware compatibility
            payload[28 + 8] = 0x40;                                 // peer 1: max gateway
            WirelessPacket packet = new WirelessPacket();
            packet.Payload = payload;
            NetworkStatisticsData objStats = new NetworkStatisticsData();
            int nCounter = 0;

            Assert.Equal(0, new NetworkStatsManager().fillNetworkStatDataMesh2Mesh(packet, ref objStats, ref nCounter));

            Assert.Equal("Firmware version compatibility", objStats.troubleInfoOwnErrorMesg);
            Assert.Equal("Max gateway", objStats.troubleInfoOneErrorMesg);
            Assert.Equal("No Trouble", objStats.troubleInfoTwoErrorMesg);
            Assert.Equal("No Trouble", objStats.troubleInfoFourErrorMesg);
        }

        /// <summary>A text of the view's ControlStrings resource.</summary>
        private static string Text(string strName)
        {
            return (string)typeof(DeviceDiagnosticDisplay).Assembly.GetType("Honeywell.WirelessTool.DiagnosticView.Presentation.ControlStrings")
                .GetProperty(strName, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null);
        }
    }
}
