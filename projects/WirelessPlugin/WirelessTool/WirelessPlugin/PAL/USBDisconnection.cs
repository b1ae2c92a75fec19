using System;
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Tells the user that the USB adapter was removed during a firmware update; the scan form
    /// closes it when the adapter comes back.
    /// </summary>
    public class USBDisconnection : Form
    {
        public USBDisconnection()
        {
            Label labelMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter, Text = "USB adapter disconnected. Reconnect the USB adapter to continue." };
            Button buttonOK = new Button { Dock = DockStyle.Bottom, Text = "OK", DialogResult = DialogResult.OK };
            Controls.Add(labelMessage);
            Controls.Add(buttonOK);
            AcceptButton = buttonOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "SWIFT Tools";
            ClientSize = new Size(340, 90);
        }
    }
}
