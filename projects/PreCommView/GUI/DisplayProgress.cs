/*
 * Runs one long device call on a worker thread behind a modal progress dialog and brings its
 * result back to the UI thread. The Shown handler picks the texts from Function and starts the
 * thread; the thread calls the node manager and passes the returned object to
 * OperationCompleted_Invoke, which moves itself onto the UI thread. Two flags link these steps:
 * m_bIsBusy lets FormClosing tell a running call from a finished one, and the node manager's
 * bIsClosedRequested tells completion whether to report the result or drop it. NodeManager and
 * CurrentNode are used on every run, so both must be set before the dialog is shown.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ToolFramework;
using Honeywell.WirelessTool.PreCommView.Managers;
using Honeywell.WirelessTool.WirelessInterfaces;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    /// <summary>
    /// Modal dialog that runs one device operation for the node shown in NodeProperty: reset,
    /// retrieve or send, chosen by Function (NodeProperty.Reset, Retrieve or Send). The call to
    /// the node manager runs on a worker thread while the dialog shows a running bar; the
    /// result is then applied to the panels on the UI thread, reported, and the dialog closes.
    /// A user close while the call runs asks the node manager to stop waiting for the device.
    /// </summary>
    public class DisplayProgress : Form
    {
        #region Private Members

        /// <summary>
        /// Zero until set. The Shown handler reads it once to pick the texts and the worker reads
        /// it again to pick the call, so changing it during a run would split the two.
        /// </summary>
        private int m_nFunction = 0;
        private NodeProperty m_objNodeProperty = null;
        private NodeManager m_objNodeManager = null;
        private MainContainer m_objMainContainer = null;
        private Entity m_objCurrentNode = null;
        private bool m_bIsBusy = false;

        private Label lblMessage;
        private ProgressBar progressBar;

        #endregion

        #region SetGetProperty

        /// <summary>
        /// Operation to run: NodeProperty.Reset, NodeProperty.Retrieve or NodeProperty.Send
        /// </summary>
        public int Function
        {
            get { return m_nFunction; }
            set { m_nFunction = value; }
        }

        public NodeProperty NodeProperty
        {
            get { return m_objNodeProperty; }
            set { m_objNodeProperty = value; }
        }

        public NodeManager NodeManager
        {
            get { return m_objNodeManager; }
            set { m_objNodeManager = value; }
        }

        public MainContainer MainContainer
        {
            get { return m_objMainContainer; }
            set { m_objMainContainer = value; }
        }

        /// <summary>
        /// Node entity the operation works on
        /// </summary>
        public Entity CurrentNode
        {
            get { return m_objCurrentNode; }
            set { m_objCurrentNode = value; }
        }

        #endregion

        #region Constructor

        public DisplayProgress()
        {
            InitializeComponent();
        }

        #endregion

        #region Events

        private void DisplayProgress_Shown(object sender, EventArgs e)
        {
            switch (m_nFunction)
            {
                case NodeProperty.Reset:
                    this.Text = ControlStrings.RESETGATEWAYORDEVICE;
                    lblMessage.Text = ControlStrings.RESETDEVICE;
                    break;
                case NodeProperty.Retrieve:
                    this.Text = ControlStrings.RETRIEVE_PROFILE_INFORMATION;
                    lblMessage.Text = ControlStrings.RETRIEVINGPROFILEFROMDEVICE;
                    break;
                case NodeProperty.Send:
                    this.Text = ControlStrings.SENDINGPROFILETOGATEWAYORDEVICE;
                    lblMessage.Text = ControlStrings.SENDINGPROFILETODEVICE;
                    break;
                // Any Function other than the three constants closes the dialog before a thread
                // starts; m_bIsBusy is still false, so FormClosing lets that close through.
                default:
                    this.Close();
                    return;
            }

            // Set before the thread starts, so a close pressed at once is already held back.
            m_bIsBusy = true;
            // Cleared for each run, so a close request left over from an earlier run does not drop
            // this result.
            m_objNodeManager.bIsClosedRequested = false;

            Thread thread = new Thread(
                delegate()
                {
                    object objResult = null;
                    switch (m_nFunction)
                    {
                        case NodeProperty.Reset:
                            objResult = m_objNodeManager.ResetNode(m_objCurrentNode);
                            break;
                        case NodeProperty.Retrieve:
                            objResult = m_objNodeManager.RetreiveNodeProfile(m_objCurrentNode);
                            break;
                        case NodeProperty.Send:
                            objResult = m_objNodeManager.SendNodeProfile(m_objCurrentNode);
                            break;
                    }
                    // Runs on the worker; the method it calls switches to the UI thread itself.
                    OperationCompleted_Invoke(objResult);
                });

            // The worker takes on the UI thread's cultures, so text and numbers formatted during
            // the call match the dialog's language.
            thread.CurrentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
            thread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            // A background thread does not keep the process alive if the application exits while
            // the device call is still blocked.
            thread.IsBackground = true;
            thread.Start();
        }

        private void DisplayProgress_FormClosing(object sender, FormClosingEventArgs e)
        {
            // While the device call runs, a user close only asks the node manager to stop
            // waiting; the dialog closes once the call has returned.
            if (m_bIsBusy && e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the dialog open; it closes later from
                // OperationCompleted_Invoke.
                e.Cancel = true;
                m_objNodeManager.bIsClosedRequested = true;
                try
                {
                    // An exception from setExitFlag is swallowed, so bIsClosedRequested stays set
                    // and the result is still dropped.
                    m_objNodeManager.setExitFlag(true);
                }
                catch
                {
                }
            }
        }

        #endregion

        #region OperationCompleted Invoke

        private delegate void OperationCompletedCallBack(object objResult);

        private void OperationCompleted_Invoke(object objResult)
        {
            if (this.InvokeRequired)
            {
                OperationCompletedCallBack callBack = new OperationCompletedCallBack(OperationCompleted_Invoke);
                // Invoke blocks the worker until the pass on the UI thread, including any message
                // boxes, has finished.
                this.Invoke(callBack, objResult);
                return;
            }

            // Cleared before the Close at the end, because a Close from code arrives in
            // FormClosing as UserClosing and would otherwise be cancelled.
            m_bIsBusy = false;
            string strSerialNumber = ToolGlobals.FormatSerialNumber(m_objCurrentNode.GetPropertyValue("SerialNumber"));

            // A close asked for during the call drops the result without reporting it.
            if (!m_objNodeManager.bIsClosedRequested)
            {
                switch (m_nFunction)
                {
                    case NodeProperty.Reset:
                        // ResetNode has already told the user to send a profile after a reset.
                        if ((EResult)objResult == EResult.OK)
                        {
                            m_objMainContainer.UpdateNodeAfterReset();
                            m_objNodeProperty.AfterResetCompleted();
                        }
                        else
                        {
                            MessageBox.Show(PopupMessages.THE_DEVICE + " " + strSerialNumber + ": " + ControlStrings.FAIL,
                                this.Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;

                    case NodeProperty.Retrieve:
                        if ((bool)objResult)
                        {
                            MessageBox.Show(PopupMessages.PROFILE_SUCCESSFULLY_RETRIEVED, this.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                            // Offers to add the retrieved settings as a profile when none matches,
                            // then reloads the node panel.
                            m_objMainContainer.UpdateProfileData(m_objCurrentNode);
                        }
                        else
                        {
                            MessageBox.Show(PopupMessages.PROFILE_COULD_NOT_BE_RETRIEVED, this.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;

                    case NodeProperty.Send:
                        if ((bool)objResult)
                        {
                            // The completion event goes out before the panel update and the
                            // message box, so listeners see the send before the user is told.
                            m_objNodeManager.SendCompleteEvent(m_objCurrentNode);
                            m_objNodeProperty.AfterSendCompleted();
                            MessageBox.Show(PopupMessages.SENT, this.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        else
                        {
                            MessageBox.Show(PopupMessages.NOT_SENT, this.Text,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        break;
                }
            }
            // Reached on every path, including a dropped result, so the dialog always closes once
            // the call returns.
            this.Close();
        }

        #endregion

        private void InitializeComponent()
        {
            this.lblMessage = new Label();
            this.progressBar = new ProgressBar();
            this.SuspendLayout();

            this.lblMessage.AutoSize = true;
            this.lblMessage.Location = new Point(12, 15);
            this.lblMessage.Name = "lblMessage";

            this.progressBar.Location = new Point(12, 40);
            this.progressBar.Size = new Size(360, 23);
            this.progressBar.Name = "progressBar";
            this.progressBar.Style = ProgressBarStyle.Marquee;

            this.ClientSize = new Size(384, 78);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.progressBar);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Name = "DisplayProgress";
            this.Shown += new EventHandler(this.DisplayProgress_Shown);
            this.FormClosing += new FormClosingEventHandler(this.DisplayProgress_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
