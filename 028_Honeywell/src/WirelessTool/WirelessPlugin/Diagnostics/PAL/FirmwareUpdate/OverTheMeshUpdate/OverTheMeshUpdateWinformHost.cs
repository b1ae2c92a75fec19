using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate
{
    /// <summary>
    /// WinForms window of the WPF over-the-mesh update control (declaration part; issue 10). The
    /// control sits in an ElementHost child, so this class and the scan form that keeps it load
    /// without WPF.
    /// </summary>
    public class OverTheMeshUpdateWinformHost : Form
    {
        public OverTheMeshUpdateUserControl overTheMeshUpdateUserControl;

        public OverTheMeshUpdateWinformHost()
        {
            overTheMeshUpdateUserControl = new OverTheMeshUpdateUserControl();
            ElementHost host = new ElementHost { Dock = DockStyle.Fill, Child = overTheMeshUpdateUserControl };
            Controls.Add(host);
            Text = "Over The Mesh Update";
        }
    }
}
