/*
 * A password dialog for one node. The node is fixed at construction, and the communication manager
 * is supplied afterwards through a public field. OK checks the typed password on the node and
 * either closes the dialog or keeps it open with a reason.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// Asks a view's user for a node's password and verifies it on the node; closes with OK when
    /// the node accepts it.
    /// </summary>
    public class UserAuthenticationForm : Diagnostics.PAL.ToolDialogForm
    {
        /// <summary>
        /// Not set by the constructor; it must be assigned before OK is pressed.
        /// </summary>
        public ICommManager m_objICommManager;
        public WirelessNode m_objWirelessNode;
        private TextBox textBoxPassword;
        private Label labelStatus;

        public UserAuthenticationForm(WirelessNode wNode) : base("User Authentication", 324, 124)
        {
            m_objWirelessNode = wNode;
            Label labelPrompt = new Label { Text = "Password of device " + wNode.SerialNo + ":", Location = new Point(12, 12), Size = new Size(300, 20) };
            textBoxPassword = new TextBox { Location = new Point(12, 36), Size = new Size(300, 20), UseSystemPasswordChar = true };
            labelStatus = new Label { Location = new Point(12, 62), Size = new Size(300, 20), ForeColor = Color.DarkRed };
            Controls.AddRange(new Control[] { labelPrompt, textBoxPassword, labelStatus });
            AcceptButton = AddButtons("OK", "Cancel", new EventHandler(buttonOK_Click));
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            EResult result = m_objICommManager.VerifyPassword(m_objWirelessNode, textBoxPassword.Text);
            if (result == EResult.OK)
            {
                CloseConfirmed();
            }
            else
            {
                // E_FAIL is read as a wrong password and every other non-OK result as no response;
                // the form stays open so the user can retry.
                labelStatus.Text = result == EResult.E_FAIL ? "Incorrect password." : "No response from the device.";
            }
        }
    }
}
