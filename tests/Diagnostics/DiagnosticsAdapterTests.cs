using System.Windows.Forms;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessInterfaces;
using Tests.Comm;
using Xunit;

namespace Tests.Diagnostics
{
    /// <summary>
    /// Diagnostic jobs against the radio adapter stand-in (two gateways with their devices).
    /// </summary>
    public class DiagnosticsAdapterTests : IClassFixture<RadioAdapterFixture>
    {
        private readonly RadioAdapterFixture m_fixture;

        public DiagnosticsAdapterTests(RadioAdapterFixture fixture)
        {
            m_fixture = fixture;
        }

        /// <summary>
        /// Job 3 (1420): the history dialog reads the gateway's event log and hands it back with OK;
        /// the log ends with this very request.
        /// </summary>
        [Fact]
        public void RetrieveHistoryEvent_ReadsTheGatewaysEventLog()
        {
            RetrieveHistoryEvent frmRetrieve = new RetrieveHistoryEvent(m_fixture.Comm);
            frmRetrieve.nodeGlobal = new WirelessNode { SerialNo = "100001", Type = NodeType.Gateway };

            Assert.Equal(DialogResult.OK, frmRetrieve.ShowDialog());

            Assert.Single(frmRetrieve.m_objEventEntitiesList);
            byte[] record = frmRetrieve.m_objEventEntitiesList[0];
            Assert.Equal((byte)MessageType.HistoryEventRequest, record[record.Length - 2]);
        }
    }
}
