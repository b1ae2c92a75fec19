using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// "Please wait" window shown while the host migrates a jobsite to the current format.
    /// </summary>
    public class WaitDialog : Form
    {
        public WaitDialog()
        {
            Label labelMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "Please wait while the jobsite is migrated..." };
            Controls.Add(labelMessage);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            TopMost = true;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "SWIFT Tools";
            ClientSize = new Size(320, 70);
        }
    }
}
