using System;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.USBUpdate
{
    /// <summary>
    /// Shown when the connected USB adapter's firmware does not suit the tool (or the adapter is
    /// in its boot loader): the user picks the adapter firmware file and the scan form loads it
    /// into the adapter.
    /// </summary>
    public class USBUpdateWinform : Form
    {
        private readonly bool bIsInBootloader;
        private Label labelMessage;

        public USBUpdateWinform(bool isInBootloader)
        {
            bIsInBootloader = isInBootloader;
            labelMessage = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(360, 40),
                Text = isInBootloader ? "The USB adapter is in boot loader mode. Load its firmware to continue."
                                      : "The USB adapter firmware is not compatible with this tool. Update the USB adapter firmware."
            };
            Button buttonUpdate = new Button { Text = "Update...", Location = new Point(216, 60), Size = new Size(75, 24) };
            Button buttonCancel = new Button { Text = "Cancel", Location = new Point(297, 60), Size = new Size(75, 24), DialogResult = DialogResult.Cancel };
            buttonUpdate.Click += new EventHandler(buttonUpdate_Click);
            Controls.AddRange(new Control[] { labelMessage, buttonUpdate, buttonCancel });
            CancelButton = buttonCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "USB Adapter Update";
            ClientSize = new Size(384, 96);
        }

        private void buttonUpdate_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog ofd = new OpenFileDialog { Filter = "Firmware files (*.bin)|*.bin", Title = "USB Adapter Firmware" })
            {
                if (ofd.ShowDialog(this) != DialogResult.OK || WirelessPlugin.objScanForm == null)
                {
                    return;
                }
                WirelessNode objAdapter = WirelessPlugin.objScanForm.wNodeAdapterGloabel;
                objAdapter.Type = NodeType.USB_ADAPTER;
                int iResult = WirelessPlugin.objScanForm.firmwareUpdate(objAdapter, ofd.FileName, false, null, bIsInBootloader);
                labelMessage.Text = iResult == 0 ? "The USB adapter firmware was updated." : "The USB adapter firmware update failed.";
            }
        }
    }
}
