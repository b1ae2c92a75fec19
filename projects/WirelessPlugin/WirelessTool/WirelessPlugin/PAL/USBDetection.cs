/*
 * A modal wait dialog whose two-second WinForms timer keeps asking the scan form to check for the
 * adapter while the dialog is visible. How it closes decides whether the scan form's cancel flag
 * is set.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Shown while no USB adapter is connected; it looks for the adapter every two seconds
    /// (ScanForm.verifyIfUSBIsConnected), and the scan form closes it when the adapter arrives.
    /// Cancel gives up the detection.
    /// </summary>
    public class USBDetection : Form
    {
        private Label labelMessage;
        private Timer timerDetection = new Timer { Interval = 2000 };

        public USBDetection()
        {
            labelMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Button buttonCancel = new Button { Dock = DockStyle.Bottom, Text = "Cancel", DialogResult = DialogResult.Cancel };
            Controls.Add(labelMessage);
            Controls.Add(buttonCancel);
            CancelButton = buttonCancel;
            timerDetection.Tick += new System.EventHandler(timerDetection_Tick);
            Shown += delegate { timerDetection.Start(); };
            // The Cancel button, Escape, or closing the window of a modal showing all give
            // DialogResult.Cancel here; the timer is stopped first so no tick runs after the form
            // closes.
            FormClosed += delegate
            {
                timerDetection.Stop();
                if (DialogResult == DialogResult.Cancel && WirelessPlugin.objScanForm != null)
                {
                    WirelessPlugin.objScanForm.B_USB_DetectionCancelled = true;
                }
            };
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Text = "SWIFT Tools";
            ClientSize = new Size(320, 94);
        }

        private void timerDetection_Tick(object sender, System.EventArgs e)
        {
            // The timer is stopped during the check so ticks cannot queue up behind a slow check,
            // and it restarts only if the form is still visible, since the check itself may close
            // it.
            timerDetection.Stop();
            if (WirelessPlugin.objScanForm != null)
            {
                WirelessPlugin.objScanForm.verifyIfUSBIsConnected();
            }
            if (Visible)
            {
                timerDetection.Start();
            }
        }

        public void setString(string strMessage)
        {
            labelMessage.Text = strMessage;
        }

        /// <summary>
        /// Setting OK before closing keeps the FormClosed handler from marking detection as
        /// cancelled.
        /// </summary>
        public void closeDialog()
        {
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
