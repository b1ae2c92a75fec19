/*
 * Collects a profile (network ID and profile ID) and a set of devices picked in the communicator.
 * It then either sends that profile to each picked device or resets each of them to factory
 * default. Picks arrive through ScanDataReceived on a PALEventHandlers shared by every instance,
 * and each pick toggles the device in or out of a private list that the list box mirrors. Both
 * commands switch the communicator's scan off, call the handler, switch the scan back on and
 * report how many devices succeeded. The profile values live in a static SystemConfiguration, so a
 * new panel starts with the last values assigned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.AdvancedToolOptionsMenu;
using Honeywell.WirelessTool.WirelessPlugin.PAL;

namespace Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL
{
    /// <summary>
    /// The profile-assignment panel beside the communicator: the profile (network ID and profile
    /// ID), the devices selected in the communicator, and the commands that send the profile to
    /// them or reset them to factory default. The commands go to the scan form through mHandler,
    /// with the communicator's scan switched off while they run.
    /// </summary>
    public class uctrlPreCommn : UserControl
    {
        /// <summary>
        /// Static, so every panel shares one handler; each instance subscribes to it in its
        /// constructor and unsubscribes when disposed.
        /// </summary>
        public static PALEventHandlers mHandler = new PALEventHandlers();
        /// <summary>
        /// Also static: buttonAssign_Click writes it, and every new panel's constructor reads it to
        /// fill the two input fields.
        /// </summary>
        public static BAL.SystemConfiguration objSystemConfig = new BAL.SystemConfiguration();

        public UserControl uctrlProfileAssign;
        private ToolOptionsHolder objToolOptions;
        /// <summary>
        /// The selection, kept in the order the devices were first clicked, with at most one entry
        /// per serial number.
        /// </summary>
        private readonly List<WirelessNode> lstSelectedNodes = new List<WirelessNode>();
        private TextBox textBoxNetworkID;
        private NumericUpDown numericProfileID;
        private ListBox listBoxSelected;
        private Button buttonAssign;
        private Button buttonReset;
        private Label labelResult;

        public uctrlPreCommn()
        {
            uctrlProfileAssign = new UserControl { Dock = DockStyle.Fill };
            Label labelTitle = new Label { Text = "Profile Assignment", Font = new Font(Font, FontStyle.Bold), Location = new Point(8, 8), Size = new Size(260, 20) };
            Label labelNetwork = new Label { Text = "Network ID:", Location = new Point(8, 36), Size = new Size(90, 20) };
            textBoxNetworkID = new TextBox { Location = new Point(100, 34), Size = new Size(120, 20), Text = objSystemConfig.networkID };
            Label labelProfile = new Label { Text = "Profile ID:", Location = new Point(8, 62), Size = new Size(90, 20) };
            // The initializer runs in written order, so Minimum and Maximum are set before Value.
            // NumericUpDown's default Maximum is 100, so a stored profile ID of 200 would throw if
            // Value came first. A stored value outside 0 to 255 still throws here.
            numericProfileID = new NumericUpDown { Location = new Point(100, 60), Size = new Size(120, 20), Minimum = 0, Maximum = 255, Value = objSystemConfig.profileID };
            Label labelSelected = new Label { Text = "Selected devices:", Location = new Point(8, 90), Size = new Size(200, 20) };
            listBoxSelected = new ListBox { Location = new Point(8, 112), Size = new Size(260, 120) };
            buttonAssign = new Button { Text = "Assign Profile", Location = new Point(8, 240), Size = new Size(126, 26) };
            buttonReset = new Button { Text = "Reset Device", Location = new Point(142, 240), Size = new Size(126, 26) };
            labelResult = new Label { Location = new Point(8, 274), Size = new Size(260, 60) };
            buttonAssign.Click += new EventHandler(buttonAssign_Click);
            buttonReset.Click += new EventHandler(buttonReset_Click);
            uctrlProfileAssign.Controls.AddRange(new Control[] { labelTitle, labelNetwork, textBoxNetworkID, labelProfile, numericProfileID, labelSelected, listBoxSelected, buttonAssign, buttonReset, labelResult });
            Controls.Add(uctrlProfileAssign);
            Width = 280;
            mHandler.ScanDataReceived += new PALEventHandlers.DataFetchedFromScan(mHandler_ScanDataReceived);
            // Because mHandler is static, it would keep calling a disposed panel without this.
            // Removing a newly created delegate works because delegates compare equal by target
            // and method.
            Disposed += delegate { mHandler.ScanDataReceived -= new PALEventHandlers.DataFetchedFromScan(mHandler_ScanDataReceived); };
        }

        public void fillExtraMenu(ToolOptionsHolder objHolder)
        {
            objToolOptions = objHolder;
        }

        /// <summary>
        /// A device clicked in the communicator joins the selection; clicked again, it leaves it.
        /// </summary>
        private void mHandler_ScanDataReceived(object sender, WirelessNode wNode)
        {
            // A null node is ignored, so clearing the selection in the communicator leaves this
            // panel's selection as it is.
            if (wNode == null)
            {
                return;
            }
            // Matching is by serial number, not by reference: clicking A, then B, then A again
            // leaves only B selected.
            WirelessNode objExisting = lstSelectedNodes.Find(n => n.SerialNo == wNode.SerialNo);
            if (objExisting != null)
            {
                lstSelectedNodes.Remove(objExisting);
            }
            else
            {
                lstSelectedNodes.Add(wNode);
            }
            // The list box is rebuilt in full after each change, so it always shows the list in
            // its order.
            listBoxSelected.Items.Clear();
            foreach (WirelessNode objNode in lstSelectedNodes)
            {
                listBoxSelected.Items.Add(objNode.SerialNo);
            }
        }

        private void buttonAssign_Click(object sender, EventArgs e)
        {
            if (lstSelectedNodes.Count == 0)
            {
                MessageBox.Show("Select the devices in the communicator first.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The trimmed values go into the shared configuration before anything is sent, so they
            // stay stored even if no device takes them.
            objSystemConfig.networkID = textBoxNetworkID.Text.Trim();
            objSystemConfig.profileID = (int)numericProfileID.Value;
            // The communicator's scan is off while the profile goes out, so no scan message is
            // taken for a device's reply.
            mHandler.switchScanEvent(false);
            // A copy of the selection is passed, so the handler cannot change the list whose count
            // the label shows below.
            List<int> lstResults = mHandler.assignProfileInformationToDevices(new List<WirelessNode>(lstSelectedNodes));
            mHandler.switchScanEvent(true);
            // Only results equal to SUCCESS count, and a null result list counts as none. With
            // three devices and results SUCCESS, a failure and SUCCESS, the label reads "Profile
            // assigned to 2 of 3 device(s)."
            int iDone = lstResults == null ? 0 : lstResults.FindAll(r => r == (int)EResult.SUCCESS).Count;
            labelResult.Text = "Profile assigned to " + iDone + " of " + lstSelectedNodes.Count + " device(s).";
        }

        private void buttonReset_Click(object sender, EventArgs e)
        {
            if (lstSelectedNodes.Count == 0)
            {
                MessageBox.Show("Select the devices in the communicator first.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            int iDone = 0;
            mHandler.switchScanEvent(false);
            // Devices are reset one at a time in selection order, all while scan is off.
            foreach (WirelessNode objNode in lstSelectedNodes)
            {
                List<WirelessPacket> lstReplies = mHandler.resetDeviceInformation(objNode);
                // Any non-null reply list counts as done, an empty one included; only null counts
                // as a failure.
                if (lstReplies != null)
                {
                    iDone++;
                }
            }
            mHandler.switchScanEvent(true);
            labelResult.Text = iDone + " of " + lstSelectedNodes.Count + " device(s) reset to factory default.";
        }
    }
}
