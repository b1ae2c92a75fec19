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
    public class USBUpdateWinform : ToolDialogForm
    {
        private readonly bool bIsInBootloader;
        private Label labelMessage;

        public USBUpdateWinform(bool isInBootloader) : base("USB Adapter Update", 384, 96)
        {
            bIsInBootloader = isInBootloader;
            labelMessage = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(360, 40),
                Text = isInBootloader ? "The USB adapter is in boot loader mode. Load its firmware to continue."
                                      : "The USB adapter firmware is not compatible with this tool. Update the USB adapter firmware."
            };
            Controls.Add(labelMessage);
            AddButtons("Update...", "Cancel", new EventHandler(buttonUpdate_Click));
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
