using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using PopupMessages____MOVED = Honeywell.WirelessTool.WirelessPlugin.Diagnostics.zMoveFromHere.PresentationAccessLayer.PopupMessages____MOVED;

namespace Honeywell.WirelessTool.DiagnosticView.Presentation
{
    /// <summary>
    /// Dialog that uploads the history events (or, for snapshots, the gateway's snapshot log) from the
    /// connected gateway. When it is shown it sends the history request to nodeGlobal and keeps
    /// each reply's payload (one event record each, first byte the event code, last seven bytes
    /// its time; the first led by the gateway's time and a spare byte, the last followed by 4
    /// bytes) in m_objEventEntitiesList; it closes with OK when at least one event came back, and with Cancel
    /// on failure or when the user cancels.
    /// </summary>
    public class RetrieveHistoryEvent : Form
    {
        private ICommManager m_objCommMgr;
        private Label lblStatus;
        private ProgressBar prgRetrieve;
        private Button btnCancel;
        private bool bCancelled = false;

        /// <summary>The gateway the history is read from.</summary>
        public WirelessNode nodeGlobal;

        /// <summary>The event records read; the caller may pass the ones it already holds.</summary>
        public List<byte[]> m_objEventEntitiesList;

        /// <summary>The last packet of the upload, or null.</summary>
        public WirelessPacket m_objWirelessPacket;

        /// <summary>What the events are read for: the history view or the snapshots.</summary>
        public ReuseRetrieveHistoryCode m_enumReuseRetrieveHistoryCode = ReuseRetrieveHistoryCode.RETRIEVE_HISTORY;

        public RetrieveHistoryEvent(ICommManager objCommMgr)
        {
            m_objCommMgr = objCommMgr;

            lblStatus = new Label();
            lblStatus.SetBounds(12, 12, 360, 20);
            prgRetrieve = new ProgressBar();
            prgRetrieve.SetBounds(12, 40, 360, 18);
            prgRetrieve.Style = ProgressBarStyle.Marquee;
            btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.SetBounds(297, 68, 75, 24);
            btnCancel.Click += new EventHandler(btnCancel_Click);

            this.Controls.Add(lblStatus);
            this.Controls.Add(prgRetrieve);
            this.Controls.Add(btnCancel);
            this.Text = ControlStrings.MESH_WIRELESS;
            this.ClientSize = new Size(384, 104);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Shown += new EventHandler(RetrieveHistoryEvent_Shown);
        }

        private void RetrieveHistoryEvent_Shown(object sender, EventArgs e)
        {
            lblStatus.Text = (m_enumReuseRetrieveHistoryCode == ReuseRetrieveHistoryCode.SNAPSHOTS)
                ? ControlStrings.RETRIEVING_SNAPSHOTS_INFO : ControlStrings.RETRIEVING_HISTORY_EVENTS;
            Application.DoEvents();

            List<byte[]> lstEvents = RetrieveEvents();
            if (bCancelled)
            {
                return;
            }
            if (lstEvents == null || lstEvents.Count == 0)
            {
                MessageBox.Show(this, PopupMessages____MOVED.HISTORY_EVENTS_ERROR_MESSAGE, ControlStrings.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
                return;
            }
            m_objEventEntitiesList = lstEvents;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Sends the history request and returns the event records of the reply (the first reply
        /// packet is the upload header and holds no event), or null when the port does not open or
        /// the gateway does not answer.
        /// </summary>
        private List<byte[]> RetrieveEvents()
        {
            if (m_objCommMgr == null || nodeGlobal == null)
            {
                return null;
            }
            try
            {
                if (m_objCommMgr.OpenPort() != EResult.SUCCESS)
                {
                    return null;
                }
                WirelessPacket objRequest = new WirelessPacket();
                objRequest.MessageType = MessageType.HistoryEventRequest;
                objRequest.SerialNo = nodeGlobal.SerialNo;
                objRequest.NodeType = nodeGlobal.Type;

                // The snapshots are the same history request naming the network snapshots
                // (DiagnosticParsing's request code), read as the comm layer's snapshot log: a header
                // frame of one topology packet count per snapshot, then the events and the topology
                // packets ('B') of the snapshots.
                DiagnosticParsing enumParsing = DiagnosticParsing.HISTORY_DETAILS;
                if (m_enumReuseRetrieveHistoryCode == ReuseRetrieveHistoryCode.SNAPSHOTS)
                {
                    objRequest.Payload = new byte[] { (byte)DiagnosticParsing.NetworkSnapshots };
                    enumParsing = DiagnosticParsing.NETWORK_DIAGNOSTICS_LOG_PARSING;
                }

                List<WirelessPacket> lstResponse = new List<WirelessPacket>();
                EResult enumResult = m_objCommMgr.SendPacket(objRequest, 600, 300, 3, out lstResponse, enumParsing);
                Application.DoEvents();
                if (enumResult != EResult.SUCCESS || lstResponse == null || lstResponse.Count < 2)
                {
                    return null;
                }

                // As the history backup hands back the upload: one payload a reply; the first keeps
                // the gateway's time (7 bytes) and a spare byte before its record, the last its 4
                // trailing bytes (the caller reads the time and drops both). For the snapshots the
                // first is the header (its length byte, the snapshot count, then the counts).
                List<byte[]> lstEvents = new List<byte[]>();
                for (int i = 1; i < lstResponse.Count; i++)
                {
                    byte[] bytearrPayload = (lstResponse[i] == null) ? null : lstResponse[i].Payload;
                    if (bytearrPayload != null && bytearrPayload.Length > 0)
                    {
                        lstEvents.Add(bytearrPayload);
                    }
                }
                m_objWirelessPacket = lstResponse[lstResponse.Count - 1];
                return lstEvents;
            }
            finally
            {
                m_objCommMgr.ClosePort();
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            bCancelled = true;
            this.DialogResult = DialogResult.Cancel;
        }
    }
}
