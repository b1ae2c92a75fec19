/*
 * Asks for a password twice before a gateway is locked or unlocked. SetNodeAndDisplayForm resets
 * the results, words the texts for lock or unlock and blocks in ShowDialog; buttonLock_Click
 * checks the two entries and only then records the password, sets bConfirmedToLock and closes with
 * OK, after which the caller reads both fields.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL
{
    /// <summary>
    /// Asks the user to confirm locking a gateway and to set the password the gateway will be
    /// locked with (entered twice). After SetNodeAndDisplayForm, bConfirmedToLock tells whether
    /// the user confirmed, and strPasswordEntered holds the password.
    /// </summary>
    public class GatewayLock : ToolDialogForm
    {
        public WirelessNode objWirelessNode;
        public bool bConfirmedToLock;
        public string strPasswordEntered = string.Empty;

        private Label labelMessage;
        private TextBox textBoxPassword;
        private TextBox textBoxConfirm;
        private Label labelError;

        public GatewayLock() : base("Lock Gateway", 344, 164)
        {
            labelMessage = new Label { Location = new Point(12, 12), Size = new Size(320, 36) };
            Label labelPassword = new Label { Text = "New password:", Location = new Point(12, 54), Size = new Size(110, 20) };
            // Both boxes mask the input and accept at most 16 characters.
            textBoxPassword = new TextBox { Location = new Point(126, 52), Size = new Size(206, 20), UseSystemPasswordChar = true, MaxLength = 16 };
            Label labelConfirm = new Label { Text = "Confirm password:", Location = new Point(12, 80), Size = new Size(110, 20) };
            textBoxConfirm = new TextBox { Location = new Point(126, 78), Size = new Size(206, 20), UseSystemPasswordChar = true, MaxLength = 16 };
            labelError = new Label { Location = new Point(12, 104), Size = new Size(320, 20), ForeColor = Color.DarkRed };
            Controls.AddRange(new Control[] { labelMessage, labelPassword, textBoxPassword, labelConfirm, textBoxConfirm, labelError });
            // The Lock button is the AcceptButton, so Enter runs the same checks as a click.
            AcceptButton = AddButtons("Lock", "Cancel", new EventHandler(buttonLock_Click));
        }

        /// <summary>
        /// Shows the dialog for the gateway; bUnlock words it as an unlock.
        /// </summary>
        public void SetNodeAndDisplayForm(WirelessNode wNode, bool bUnlock)
        {
            objWirelessNode = wNode;
            // Results and entries are cleared on every call, so reusing the dialog never returns
            // an earlier password; wNode must not be null, as its SerialNo is read.
            bConfirmedToLock = false;
            strPasswordEntered = string.Empty;
            textBoxPassword.Text = textBoxConfirm.Text = labelError.Text = string.Empty;
            Text = bUnlock ? "Unlock Gateway" : "Lock Gateway";
            labelMessage.Text = (bUnlock ? "Unlock gateway " : "Lock gateway ") + wNode.SerialNo + " with this password:";
            // Modal: returns only after Lock succeeds or the dialog is cancelled or closed.
            ShowDialog();
        }

        private void buttonLock_Click(object sender, EventArgs e)
        {
            // An empty entry is checked first, then a mismatch; either shows its message and keeps
            // the dialog open with the results unchanged.
            if (textBoxPassword.Text.Length == 0)
            {
                labelError.Text = "Enter a password.";
                return;
            }
            // String.Equals compares ordinally, so case counts: "Abc" and "abc" do not match.
            if (!textBoxPassword.Text.Equals(textBoxConfirm.Text))
            {
                labelError.Text = "The passwords do not match.";
                return;
            }
            strPasswordEntered = textBoxPassword.Text;
            bConfirmedToLock = true;
            CloseConfirmed();
        }
    }
}
