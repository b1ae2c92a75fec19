using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin;
using Tests.Comm;
using Xunit;

namespace Tests.Plugin
{
    /// <summary>
    /// Against the radio-adapter stand-in: the communicator's scan loop over the plug-in's
    /// own CommManager, as WirelessPlugin.Initialize makes it and ScanForm's load initializes it.
    /// </summary>
    [Collection("WirelessPlugin")]
    public class CommunicatorUSBTests
    {
        // Scan switched on: the adapter is detected and the stand-in's gateways and devices are
        // listed; the stand-in stopped: the communicator shows the adapter disconnected.
        [Fact]
        public void Scan_lists_the_adapters_nodes_and_shows_the_adapter_unplugged()
        {
            using (RadioAdapterFixture objAdapter = new RadioAdapterFixture())
            {
                CommManager objComm = new CommManager();
                objComm.Initialize(new ComCustomParam());
                Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objICommManager = objComm;
                // The diagnostics plug-in the connect event hands the manager to (the host connects it).
                Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin = new Honeywell.WirelessTool.DiagnosticView.DiagnosticPlugin();
                // A scan form of its own (its window made on this thread), with its scan loop.
                ScanForm objScanForm = Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objScanForm = new ScanForm(objComm);
                BackgroundWorker objWorker = (BackgroundWorker)typeof(ScanForm).GetField("backgroundWorker1", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(objScanForm);
                string strDialogs = "";
                System.Windows.Forms.Timer objDialogs = new System.Windows.Forms.Timer { Interval = 200 };
                objDialogs.Tick += delegate
                {
                    foreach (Form objForm in Application.OpenForms.Cast<Form>().Where(f => f is USBDetection || f is USBDisconnection).ToArray())
                    {
                        strDialogs += objForm.GetType().Name + " ";
                        objForm.Close();
                    }
                };
                objDialogs.Start();
                try
                {
                    objScanForm.switchEventScan(true);
                    DataGridView objGrid = (DataGridView)typeof(ScanForm).GetField("gridCommunicator", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objScanForm);
                    Func<string> fnListed = () => string.Join(" ", objGrid.Rows.Cast<DataGridViewRow>()
                        .Select(r => r.Cells["colSerialNumber"].Value as string).Where(v => v != null).OrderBy(v => v));
                    Pump(60, () => fnListed() == "100001 100002 197245 200001 200002 200004");
                    string strListed = fnListed();

                    RadioAdapterFixture.Stop((Process)typeof(RadioAdapterFixture).GetField("m_process", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objAdapter));
                    Pump(60, () => strDialogs.Contains("USBDisconnection") && !objWorker.IsBusy);

                    Assert.Equal("100001 100002 197245 200001 200002 200004", strListed);
                    Assert.Equal("USBDisconnection ", strDialogs);
                }
                finally
                {
                    objDialogs.Stop();
                    objScanForm.switchEventScan(false);
                    Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.m_objICommManager.DisposePhyLayer();
                    // The first manager's watch for the adapter's return ends with it.
                    objComm.Uninitialize();
                    objScanForm.Dispose();
                    Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objDiagnosticPlugin = null;
                }
            }
        }

        private static void Pump(int iSeconds, Func<bool> fnDone)
        {
            DateTime dtEnd = DateTime.Now.AddSeconds(iSeconds);
            while (!fnDone() && DateTime.Now < dtEnd)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
        }
    }
}
