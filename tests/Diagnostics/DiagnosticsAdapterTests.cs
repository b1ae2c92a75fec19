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
        /// Job 3 (1420): the history dialog reads the gateway's event log and hands it back with OK,
        /// one record per event: the gateway's mode change first, then a device-found record for
        /// each of its three devices.
        /// </summary>
        [Fact]
        public void RetrieveHistoryEvent_ReadsTheGatewaysEventRecords()
        {
            RetrieveHistoryEvent frmRetrieve = new RetrieveHistoryEvent(m_fixture.Comm);
            frmRetrieve.nodeGlobal = new WirelessNode { SerialNo = "100001", Type = NodeType.Gateway };

            Assert.Equal(DialogResult.OK, frmRetrieve.ShowDialog());

            Assert.Equal(4, frmRetrieve.m_objEventEntitiesList.Count);
            Assert.Equal(5, frmRetrieve.m_objEventEntitiesList[0][0]);
            Assert.All(frmRetrieve.m_objEventEntitiesList.GetRange(1, 3), record => Assert.Equal(3, record[0]));
        }
    }
}
