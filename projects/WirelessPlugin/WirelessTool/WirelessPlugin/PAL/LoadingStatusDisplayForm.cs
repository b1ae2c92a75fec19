using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Small borderless "please wait" box shown over a screen while a command runs.
    /// </summary>
    public class LoadingStatusDisplayForm : Form
    {
        public Label labelPleaseWait;

        public LoadingStatusDisplayForm()
        {
            labelPleaseWait = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "Please wait...." };
            Controls.Add(labelPleaseWait);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Size = new Size(216, 56);
        }
    }
}
