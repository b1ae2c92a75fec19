using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.DiagnosticView;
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

        /// <summary>
        /// Job 2 (1430): the topology retrieval asks the gateway for its devices and decodes each
        /// device record into a row of the topology table: slot, serial, SLC address, type and the
        /// gateway (slot 50) as its first parent with its RSSI.
        /// </summary>
        [Fact]
        public void RetrieveNetworkTopology_DecodesTheGatewaysDeviceRecords()
        {
            ICommManager objCommManager = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objICommManager;
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objICommManager = m_fixture.Comm;
            new Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin().InitializeDiagnosticsPlugin();
            DiagnosticPlugin objPlugin = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin;
            // As 1430 sets it for a 2.x gateway.
            typeof(DiagnosticPlugin).Assembly.GetType("Honeywell.WirelessTool.WirelessPlugin.ToolGlobals").GetField("bIsVersion2").SetValue(null, true);

            // Under Mono the call ends (false) at the drawing on the canvas, which is WPF; the table is filled before it.
            objPlugin.RetrieveNetworkTopology(new WirelessNode { SerialNo = "100002", Type = NodeType.Gateway, State = NodeState.Normal });
            Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objICommManager = objCommManager;

            System.Data.DataRow row = Assert.Single(Internal<System.Data.DataTable>(objPlugin, "dtNetworkTopology").Rows.Cast<System.Data.DataRow>().Where(r => r[1].ToString() == "200004"));
            Assert.Equal("1", row[0].ToString());
            Assert.Equal("1", row[2].ToString());
            Assert.Equal(((int)NodeType.Sounder).ToString(), row[3].ToString());
            Assert.Equal("50", row[5].ToString());
            Assert.Equal("60", row[6].ToString());
        }

        /// <summary>The value of an internal field of the program's object (the tests see only its public members).</summary>
        private static T Internal<T>(object obj, string strField)
        {
            return (T)obj.GetType().GetField(strField, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(obj);
        }
    }
}
