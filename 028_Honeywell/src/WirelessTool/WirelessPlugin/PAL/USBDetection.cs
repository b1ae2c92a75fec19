using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Shown while no USB adapter is connected; the scan form closes it when the adapter arrives.
    /// </summary>
    public class USBDetection : Form
    {
        private Label labelMessage;

        public USBDetection()
        {
            labelMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Controls.Add(labelMessage);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "SWIFT Tools";
            ClientSize = new Size(320, 70);
        }

        public void setString(string strMessage)
        {
            labelMessage.Text = strMessage;
        }

        public void closeDialog()
        {
            Close();
        }
    }
}
