/*
 * A small dialog that shows a node's serial number and the firmware version a caller has put in
 * NodeFirmwareVersion, with the text built when the form loads.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Shows the firmware version read from a node.
    /// </summary>
    public class FirmwareVersion : Diagnostics.PAL.ToolDialogForm
    {
        /// <summary>
        /// Must be assigned before the form is shown, because the label text is built once in the
        /// Load handler; if it is still null the label shows ToolGlobals.strNA.
        /// </summary>
        public Version NodeFirmwareVersion;
        private readonly WirelessNode objNode;
        private Label labelVersion;

        public FirmwareVersion(WirelessNode wNode) : base("Firmware Version", 330, 100)
        {
            objNode = wNode;
            labelVersion = new Label { Location = new Point(16, 16), Size = new Size(300, 40) };
            Button buttonOK = new Button { Text = "OK", Location = new Point(240, 64), Size = new Size(75, 24), DialogResult = DialogResult.OK };
            Controls.AddRange(new Control[] { labelVersion, buttonOK });
            AcceptButton = buttonOK;
            Load += new EventHandler(FirmwareVersion_Load);
        }

        private void FirmwareVersion_Load(object sender, EventArgs e)
        {
            labelVersion.Text = "Device " + objNode.SerialNo + Environment.NewLine + "Firmware version: " + (NodeFirmwareVersion == null ? ToolGlobals.strNA : NodeFirmwareVersion.ToString());
        }
    }
}
