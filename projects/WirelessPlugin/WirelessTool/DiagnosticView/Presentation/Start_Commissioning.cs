using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    /// <summary>
    /// Dialog that puts the gateway into commissioning mode (bEndCommRequest false) or back to
    /// normal mode (bEndCommRequest true). OK sends the start or stop command to the gateway; the
    /// dialog closes with OK when the gateway accepts it, and bIsEndInitiated tells that the end of
    /// commissioning was done from here.
    /// </summary>
    public class Start_Commissioning : Form
    {
        private ICommManager m_objCommMgr;
        private WirelessNode m_objNode;
        private Label lblMessage;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>True: end commissioning; false: start it.</summary>
        public bool bEndCommRequest = false;

        /// <summary>Set when the stop command was accepted from this dialog.</summary>
        public bool bIsEndInitiated = false;

        public Start_Commissioning(ICommManager objCommMgr, WirelessNode objNode)
        {
            m_objCommMgr = objCommMgr;
            m_objNode = objNode;

            lblMessage = new Label();
            lblMessage.SetBounds(12, 12, 360, 40);
            btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.SetBounds(216, 60, 75, 24);
            btnOK.Click += new EventHandler(btnOK_Click);
            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(297, 60, 75, 24);
            btnCancel.DialogResult = DialogResult.Cancel;

            this.Controls.Add(lblMessage);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.AcceptButton = btnOK;
            this.CancelButton = btnCancel;
            this.Text = ControlStrings.COMMISSIONING_MODE;
            this.ClientSize = new Size(384, 96);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(Start_Commissioning_Shown);
        }

        private void Start_Commissioning_Shown(object sender, EventArgs e)
        {
            lblMessage.Text = ControlStrings.COMMISSIONING + ": " + (m_objNode != null ? m_objNode.SerialNo : string.Empty);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (SendCommissioningCommand(!bEndCommRequest))
            {
                bIsEndInitiated = bEndCommRequest;
                this.DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show(this, ControlStrings.COMMISSIONING_MODE, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sends the start (bStart) or stop commissioning command to the gateway, as the scan
        /// screen does, and tells whether the gateway answered.
        /// </summary>
        private bool SendCommissioningCommand(bool bStart)
        {
            if (m_objCommMgr == null || m_objNode == null)
            {
                return false;
            }
            try
            {
                if (m_objCommMgr.OpenPort() != EResult.SUCCESS)
                {
                    return false;
                }
                WirelessPacket packet = new WirelessPacket();
                packet.MessageType = bStart ? MessageType.MsgStartDeviceCommissioning : MessageType.MsgStopDeviceCommissioning;
                packet.SerialNo = m_objNode.SerialNo;
                packet.NodeType = m_objNode.Type;
                List<WirelessPacket> lstPackets = new List<WirelessPacket>();
                EResult enumResult = m_objCommMgr.SendPacket(packet, 600, 100, 3, out lstPackets,
                    bStart ? DiagnosticParsing.MsgStartParseDeviceCommissioning : DiagnosticParsing.MsgDeviceCommissioning);
                return enumResult == EResult.SUCCESS;
            }
            finally
            {
                m_objCommMgr.ClosePort();
            }
        }

        /// <summary>
        /// Called after the start dialog closes. The command went out from OK, so nothing is
        /// left to do here.
        /// </summary>
        public void StartCommissioningProcess()
        {
        }

        /// <summary>
        /// Called after the stop dialog closes. The command went out from OK, so nothing is left
        /// to do here.
        /// </summary>
        public void StopCommissioningProcess()
        {
        }
    }
}
