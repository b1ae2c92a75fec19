using System;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Shows the firmware version read from a node.
    /// </summary>
    public class FirmwareVersion : Form
    {
        public Version NodeFirmwareVersion;
        private readonly WirelessNode objNode;
        private Label labelVersion;

        public FirmwareVersion(WirelessNode wNode)
        {
            objNode = wNode;
            labelVersion = new Label { Location = new Point(16, 16), Size = new Size(300, 40) };
            Button buttonOK = new Button { Text = "OK", Location = new Point(240, 64), Size = new Size(75, 24), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { labelVersion, buttonOK });
            AcceptButton = buttonOK;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "Firmware Version";
            ClientSize = new Size(330, 100);
            Load += new EventHandler(FirmwareVersion_Load);
        }

        private void FirmwareVersion_Load(object sender, EventArgs e)
        {
            labelVersion.Text = "Device " + objNode.SerialNo + Environment.NewLine + "Firmware version: " + (NodeFirmwareVersion == null ? ToolGlobals.strNA : NodeFirmwareVersion.ToString());
        }
    }
}
