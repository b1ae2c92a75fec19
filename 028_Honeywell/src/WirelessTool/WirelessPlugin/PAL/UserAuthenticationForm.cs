using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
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
            WirelessPacket objPacket = new WirelessPacket();
            objPacket.MessageType = MessageType.WIRELESS_AUTHENTICATION_COMMAND;
            objPacket.NodeType = m_objWirelessNode.Type;
            objPacket.SerialNo = m_objWirelessNode.SerialNo;
            objPacket.Payload = Encoding.ASCII.GetBytes(textBoxPassword.Text);
            List<WirelessPacket> lstReplies;
            EResult result = m_objICommManager.SendPacket(objPacket, 600, 100, 0, out lstReplies, DiagnosticParsing.WIRELESS_NG_IO);
            if (lstReplies != null && lstReplies.Count != 0 && lstReplies[0].Payload != null && lstReplies[0].Payload.Length != 0 && lstReplies[0].Payload[0] == 1)
            {
                CloseConfirmed();
            }
            else
            {
                labelStatus.Text = result == EResult.SUCCESS ? "Incorrect password." : "No response from the device.";
            }
        }
    }
}
