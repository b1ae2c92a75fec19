using System;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Waits for the user to hold a magnet to the gateway (firmware 3.0 and later), counting the
    /// seconds left. The scan form calls CheckForActivation after each scan pass with the
    /// seconds waited; the wait ends when the scanned gateway reports the awaited magnet state
    /// (bMagnetPassed true, result OK) or when the time runs out (bMagnetPassed false).
    /// </summary>
    public class MagnetActivationTimer : ToolDialogForm
    {
        public const int I_WAIT_SECONDS = 60;

        public DateTime MagnetWaitTime = DateTime.Now;
        public bool bMagnetPassed = false;

        private readonly WirelessNode objNode;
        private readonly MagnetLockStatus enumAwaitedStatus;
        private Label labelMessage;

        public MagnetActivationTimer(WirelessNode wNode, MagnetLockStatus enumStatus) : base("Magnet Activation", 340, 100)
        {
            objNode = wNode;
            enumAwaitedStatus = enumStatus;
            labelMessage = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };
            Button buttonCancel = new Button { Dock = DockStyle.Bottom, Text = "Cancel", DialogResult = DialogResult.Cancel };
            Controls.Add(labelMessage);
            Controls.Add(buttonCancel);
            CancelButton = buttonCancel;
            Shown += new EventHandler(MagnetActivationTimer_Shown);
            FormClosed += new FormClosedEventHandler(MagnetActivationTimer_FormClosed);
        }

        private void MagnetActivationTimer_Shown(object sender, EventArgs e)
        {
            MagnetWaitTime = DateTime.Now;
            ShowRemaining(0);
            if (WirelessPlugin.objScanForm != null)
            {
                WirelessPlugin.objScanForm.IsWaitingForMagnet = true;
            }
        }

        private void MagnetActivationTimer_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (WirelessPlugin.objScanForm != null)
            {
                WirelessPlugin.objScanForm.IsWaitingForMagnet = false;
            }
        }

        /// <summary>
        /// True when the wait is over; the dialog's result is then set, and the caller closes it.
        /// </summary>
        public bool CheckForActivation(string strSecondsWaited)
        {
            int iSeconds;
            int.TryParse(strSecondsWaited, out iSeconds);
            WirelessNode objScanned = WirelessPlugin.objScanForm == null ? null : WirelessPlugin.objScanForm.giveWirelessNode(objNode.SerialNo);
            if (objScanned != null && objScanned.gateOnlyAttributes != null && objScanned.gateOnlyAttributes.MagnetLockStatus == enumAwaitedStatus)
            {
                bMagnetPassed = true;
                DialogResult = DialogResult.OK;
                return true;
            }
            if (DateTime.Now.Subtract(MagnetWaitTime).TotalSeconds >= I_WAIT_SECONDS)
            {
                bMagnetPassed = false;
                DialogResult = DialogResult.OK;
                return true;
            }
            ShowRemaining(iSeconds);
            return false;
        }

        private void ShowRemaining(int iSecondsWaited)
        {
            labelMessage.Text = "Hold the magnet to gateway " + objNode.SerialNo + "." + Environment.NewLine +
                "Time left: " + Math.Max(0, I_WAIT_SECONDS - (int)DateTime.Now.Subtract(MagnetWaitTime).TotalSeconds) + " s";
        }
    }
}
