/*
 * Runs reset, password, profile upload, mesh topology, commissioning and live event requests
 * against a wireless node, and defines small data holders used by the scan view. Each request
 * builds a WirelessPacket carrying a message type plus the node's type and serial number, sends it
 * through a communication manager's SendPacket, and mostly judges the outcome by passing the first
 * byte of the first reply's payload, as text, to GetResult. Longer jobs run on BackgroundWorkers
 * while a modal progress form is shown. Because ShowDialog blocks, each worker is started before
 * its form is shown, and the worker's completed handler closes the form. State shared between the
 * caller, the worker and the cancel callbacks is held in form fields such as iOperationWorker,
 * lstBackProcess, importCancelled and bResPwdVerification.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Data.SqlTypes;
using Honeywell.WirelessTool.WirelessPlugin;
using Honeywell.WirelessTool.WirelessPlugin.Common;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView;
using ToolFramework;
using System.ComponentModel;

namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// View User Interface between Wireless tool DLL and Diagnostic Tool EXE.
    /// </summary>
    public partial class ScanForm : CustomWindow
    {

        #region Variables declaration
        /// <summary>
        /// Member variable to find message is displayed based on condition
        /// </summary>
        static bool bMessageDisplayed = false;
        /// <summary>
        /// Static, so a single value is shared by every ScanForm instance and every thread that
        /// reads it.
        /// </summary>
        public static bool bIsPasswordCancelled = false;
        /// <summary>
        /// Selects the job backgroundWorker3_DoWork runs. It starts at -1, which matches no job,
        /// and perfromBackgroundOperation sets it to 1 before starting the upload worker. Being
        /// static, it is shared by all instances.
        /// </summary>
        public static int iOperationWorker = -1;

        #region GatewaysMethods
        /// <summary>
        /// Checks access to the node, then hands the reset to bgWrkGWReset. For a node in the
        /// Active, SemiActive, Inactive or Listening state, the user must first confirm, and
        /// answering No returns at once. Nodes in any other state skip the question. The returned
        /// packet is always the empty one built at the start; the reset's outcome reaches listeners
        /// through resetNodeEvtArg in the worker's progress report.
        /// </summary>
        private WirelessPacket ResetGateWay(ResetNodeEventArgs resetNodeEvtArg, WirelessNode wNode)
        {
            WirelessPacket packet = new WirelessPacket();
            if (wNode.State == NodeState.Active || wNode.State == NodeState.SemiActive || wNode.State == NodeState.Inactive || wNode.State == NodeState.Listening)
            {
                if (MessageBox.Show(strGwNormalState + wNode.iSLCAddress + ". Are you sure you want to continue?",
                "SWIFT Tools", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The newest lock record for this serial number is looked up before the node
                    // is re-read from the scan form, so the interval check below sees the current
                    // node object.
                    LockingTracker _lockingTracker = LockUnLockCommonTracker.Instance.lstLockingTracker.FindLast(lt => lt.strSerialNumber.Equals(wNode.SerialNo));
                    wNode = WirelessPlugin.objScanForm.giveWirelessNode(wNode.SerialNo);

                    // A lock record whose status is set and still within its interval grants
                    // access without asking objPasswordManagement. Only when there is no such
                    // record does AllowAccess decide.
                    if (_lockingTracker != null && _lockingTracker.enumLockStatus != LockStatus.NOT_SET && LockUnLockCommonTracker.Instance.LockingTracker_WithinInterval(_lockingTracker, wNode))
                    {
                        bResPwdVerification = EResult.SUCCESS;
                    }
                    else if (objPasswordManagement.AllowAccess(wNode))
                    {
                        bResPwdVerification = EResult.SUCCESS;
                    }
                    else
                    {
                        // bResPwdVerification is a field, not a local. Setting NORESPONSE here
                        // also stops a result left over from an earlier call from starting a
                        // reset.
                        bResPwdVerification = EResult.NORESPONSE;
                    }
                }
                else
                {
                    return packet;
                }
            }
            else
            {
                LockingTracker _lockingTracker = LockUnLockCommonTracker.Instance.lstLockingTracker.FindLast(lt => lt.strSerialNumber.Equals(wNode.SerialNo));
                wNode = WirelessPlugin.objScanForm.giveWirelessNode(wNode.SerialNo);

                if (_lockingTracker != null && _lockingTracker.enumLockStatus != LockStatus.NOT_SET && LockUnLockCommonTracker.Instance.LockingTracker_WithinInterval(_lockingTracker, wNode))
                {
                    bResPwdVerification = EResult.SUCCESS;
                }
                else if (objPasswordManagement.AllowAccess(wNode))
                {
                    bResPwdVerification = EResult.SUCCESS;
                }
                else
                {
                    bResPwdVerification = EResult.NORESPONSE;
                }
            }
            if (bResPwdVerification == EResult.SUCCESS)
            {
                // The order of this list is what bgWrkGWReset_DoWork expects: index 0 holds the
                // node and index 1 holds the event arguments.
                List<object> _objLst = new List<object>();
                _objLst.Add(wNode);
                _objLst.Add(resetNodeEvtArg);
                bgWrkGWReset.RunWorkerAsync(_objLst);
                // Called after RunWorkerAsync, so the worker is already running while the loading
                // screen is up. The completed handler closes it.
                ShowLoadingScreen(1, true);
            }
            return packet;
        }

        /// <summary>
        /// Runs on the worker thread. A pending cancellation is reported as CANCELLED, and the
        /// method returns null without sending anything. Either way a progress report carries the
        /// event arguments and the node as a two-element array.
        /// </summary>
        private WirelessPacket ResetGWinBgWorker(ResetNodeEventArgs resetNodeEvtArg, WirelessNode wNode, WirelessPacket packet)
        {
            if (bgWrkGWReset.CancellationPending)
            {
                resetNodeEvtArg.Result = EResult.CANCELLED;
                bgWrkGWReset.ReportProgress(0, new object[] { resetNodeEvtArg, wNode });
                return null;
            }

            packet = ResetNode(resetNodeEvtArg, wNode);

            bgWrkGWReset.ReportProgress(0, new object[] { resetNodeEvtArg, wNode });

            // The loading form belongs to the UI thread, so its step-up is marshalled through
            // Invoke when called from the worker.
            Action stepUp = () =>
            {
                this.loadingForm.ProgressStepUp();
            };

            if (this.InvokeRequired == true)
            {
                this.Invoke(stepUp);
            }
            else
            {
                stepUp();
            }

            return packet;
        }

        /// <summary>
        /// Scanning is switched off for the length of the reset and back on afterwards. Because no
        /// try/finally guards this, an exception in between skips the second call.
        /// </summary>
        private void bgWrkGWReset_DoWork(object sender, DoWorkEventArgs evtArgs)
        {
            List<object> _objInArg = evtArgs.Argument as List<object>;

            if (_objInArg != null)
            {
                WirelessPlugin.objScanForm.scanOffON(false);
                WirelessPacket _wirelessPacket = new WirelessPacket();
                _wirelessPacket = ResetGWinBgWorker(_objInArg[1] as ResetNodeEventArgs, _objInArg[0] as WirelessNode, _wirelessPacket);
                WirelessPlugin.objScanForm.scanOffON(true);
            }
        }

        private void bgWrkGWReset_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CloseLoadingScreen();
        }

        private void CloseLoadingScreen()
        {
            // A worker's end comes on another thread where the caller's thread has no WinForms
            // context: the dialog is then closed on its own thread, from its modal loop.
            if (this.loadingForm != null && this.loadingForm.InvokeRequired)
            {
                this.loadingForm.BeginInvoke(new System.Windows.Forms.MethodInvoker(CloseLoadingScreen));
                return;
            }
            if (this.loadingForm != null && this.loadingForm.Visible)
            {
                this.loadingForm.Close();
            }
        }

        /// <summary>
        /// Sends one device-reset message and records the outcome in resetNodeEvtArg. With no
        /// replies, the result is NORESPONSE. When the first reply maps to SUCCESS, the result is
        /// SUCCESS; any other mapped value leaves resetNodeEvtArg.Result as it was. A null reply
        /// list skips all of this.
        /// </summary>
        private WirelessPacket ResetNode(ResetNodeEventArgs resetNodeEvtArg, WirelessNode wNode)
        {
            WirelessPacket packet = new WirelessPacket();
            packet.MessageType = MessageType.MsgGWDeviceReset;
            packet.NodeType = wNode.Type;
            packet.SerialNo = wNode.SerialNo;
            List<WirelessPacket> _lstWirelessPackets = new List<WirelessPacket>();
            DiagnosticParsing _caseState = DiagnosticParsing.None;
            EResult lockResult = m_objCommMgrLocal.SendPacket(packet, 600, 100, 0, out _lstWirelessPackets, _caseState);
            if (_lstWirelessPackets != null)
            {
                if (_lstWirelessPackets.Count != 0)
                {
                    // Payload[0] is a byte, so ToString gives its decimal text; a first byte of 1
                    // becomes "1" before GetResult maps it.
                    lockResult = GetResult(_lstWirelessPackets[0].Payload[0].ToString());
                }
                else if (_lstWirelessPackets.Count == 0)
                {
                    lockResult = EResult.NORESPONSE;
                    resetNodeEvtArg.Result = lockResult;
                }
                if (lockResult == EResult.SUCCESS)
                {
                    resetNodeEvtArg.Result = EResult.SUCCESS;
                }
                //SF00852061
                if (wNode.Type == NodeType.BROADBAND_GATEWAY || wNode.Type == NodeType.GATEWAY)
                {
                    if (bgWrkGWReset.CancellationPending)
                    {
                        resetNodeEvtArg.Result = EResult.CANCELLED;
                    }
                }
                else
                {
                    if (bgWrkResetDevice.CancellationPending)
                    {
                        resetNodeEvtArg.Result = EResult.CANCELLED;
                    }
                }
            }

            return packet;
        }

        /// <summary>
        /// Only raises UserCancelled on the local communication manager, and always returns -1.
        /// </summary>
        public int CancelOperation()
        {
            m_objCommMgrLocal.UserCancelled = true;
            return (-1);
        }

        /// <summary>
        /// Sends a password-reset message and returns true only when the first reply maps to
        /// SUCCESS. A failed result shows an error box. A port that does not open, or any
        /// exception, returns false silently.
        /// </summary>
        public bool ResetPassword(WirelessNode wNode)
        {
            try
            {
                ASCIIEncoding _objEncoding = new ASCIIEncoding();
                // Event scanning stays off while the request is exchanged. Every return below
                // turns it back on.
                switchEventScan(false);

                if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
                {
                    WirelessPacket packet = new WirelessPacket();
                    packet.MessageType = MessageType.MsgGWDeviceResetPwd;
                    packet.NodeType = wNode.Type;
                    packet.SerialNo = wNode.SerialNo;
                    List<WirelessPacket> _lstWirelessPackets = new List<WirelessPacket>();
                    DiagnosticParsing _caseState = DiagnosticParsing.None;
                    EResult lockResult = m_objCommMgrLocal.SendPacket(packet, 600, 100, 0, out _lstWirelessPackets, _caseState);
                    // When there are no replies, lockResult keeps whatever SendPacket itself
                    // returned.
                    if (_lstWirelessPackets.Count != 0)
                    {
                        lockResult = GetResult(_lstWirelessPackets[0].Payload[0].ToString());
                    }
                    if (lockResult != EResult.SUCCESS)
                    {
                        MessageBox.Show("Error in resetting password.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        switchEventScan(true);
                        return false;
                    }
                    else
                    {
                        switchEventScan(true);
                        return true;
                    }

                }
                switchEventScan(true);
                return false;
            }
            catch
            {
                switchEventScan(true);
                return false;
            }
        }

        /// <summary>
        /// Sends the new password as its ASCII bytes. ASCIIEncoding turns any character outside
        /// ASCII into '?'. The port is not opened here, and SendPacket's own return value is
        /// discarded: lockResult starts at NORESPONSE, so only a reply whose first byte maps to
        /// SUCCESS makes this return true. No message is shown on failure.
        /// </summary>
        public bool changePassword(WirelessNode wNode, string strPassword)
        {
            try
            {
                ASCIIEncoding _objEncoding = new ASCIIEncoding();
                switchEventScan(false);
                WirelessPacket packet = new WirelessPacket();
                packet.MessageType = MessageType.MsgChangePassword;
                packet.NodeType = wNode.Type;
                packet.SerialNo = wNode.SerialNo;
                packet.Payload = _objEncoding.GetBytes(strPassword);
                List<WirelessPacket> _lstWirelessPackets = new List<WirelessPacket>();
                DiagnosticParsing _caseState = DiagnosticParsing.None;
                EResult lockResult = EResult.NORESPONSE;
                m_objCommMgrLocal.SendPacket(packet, 600, 100, 0, out _lstWirelessPackets, _caseState);
                if (_lstWirelessPackets.Count != 0)
                {
                    lockResult = GetResult(_lstWirelessPackets[0].Payload[0].ToString());
                }
                switchEventScan(true);

                if (lockResult != EResult.SUCCESS)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch (Exception)
            {
                switchEventScan(true);
                return false;
            }
        }

        #endregion

        #region Diagnostics
        /// <summary>
        /// Sends the same device-reset message as ResetNode, but synchronously. It returns the
        /// reply list on success and otherwise null, showing strReset only when the port opened and
        /// the result was not SUCCESS.
        /// </summary>
        private List<WirelessPacket> resetDevice_Information(WirelessNode wNode)
        {
            try
            {
                if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
                {
                    WirelessPacket packet = new WirelessPacket();
                    packet.MessageType = MessageType.MsgGWDeviceReset;
                    packet.NodeType = wNode.Type;
                    packet.SerialNo = wNode.SerialNo;
                    List<WirelessPacket> _lstWirelessPackets = new List<WirelessPacket>();
                    DiagnosticParsing _caseState = DiagnosticParsing.None;
                    EResult lockResult = m_objCommMgrLocal.SendPacket(packet, 600, 100, 0, out _lstWirelessPackets, _caseState);
                    if (_lstWirelessPackets.Count != 0)
                    {
                        lockResult = GetResult(_lstWirelessPackets[0].Payload[0].ToString());
                    }
                    if (lockResult != EResult.SUCCESS)
                    {
                        MessageBox.Show(strReset, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        return null;
                    }
                    else
                    {
                        return _lstWirelessPackets;
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Only command 1 does any work. It sets iOperationWorker, starts backgroundWorker3, then
        /// blocks in the modal import form until the worker's completion closes it. For any other
        /// command, whatever lstBackProcess already held is returned.
        /// </summary>
        internal List<WirelessPacket> perfromBackgroundOperation(int iCommand, WirelessNode wNode, ref bool cancelled)
        {
            try
            {
                cancelled = false;
                if (iCommand == 1)
                {
                    //perform Upload from Device
                    iOperationWorker = 1;
                    backgroundWorker3.RunWorkerAsync(wNode);
                    ShowImportProgress();
                }
                // importCancelled is cleared after being read, so a cancellation is reported only
                // once. In that case cancelled is set and null is returned.
                if (importCancelled)
                {
                    cancelled = true;
                    importCancelled = false;
                    return null;
                }
                return lstBackProcess;
            }
            catch
            {
                return lstBackProcess;
            }
        }

        /// <summary>
        /// The form is given OnImportProfileCancel as its cancel action. Exceptions while building
        /// or showing it are swallowed, so the caller carries on as if the dialog had closed.
        /// </summary>
        private void ShowImportProgress()
        {
            try
            {

                importProgressForm = new Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.RetrieveForm(new Action(OnImportProfileCancel));
                importProgressForm.setString("Please wait while import profile...");
                importProgressForm.SetCancelConfirmationString("Do you want to cancel import profile operation?");
                importProgressForm.ShowDialog();
            }
            catch
            {
            }
        }

        private void CloseImportProgress()
        {
            if (importProgressForm != null && importProgressForm.Visible)
            {
                importProgressForm.Close();
            }
        }

        /// <summary>
        /// Also raises UserCancelled on the communication manager. The worker itself checks
        /// CancellationPending only before the upload starts and after it returns.
        /// </summary>
        private void OnImportProfileCancel()
        {
            backgroundWorker3.CancelAsync();
            m_objCommMgrLocal.UserCancelled = true;
        }

        /// <summary>
        /// Runs only the job chosen by iOperationWorker. A cancellation that arrives during the
        /// upload throws the result away and sets importCancelled, which perfromBackgroundOperation
        /// then turns into a cancelled call. Exceptions are swallowed, so lstBackProcess keeps its
        /// earlier value.
        /// </summary>
        private void backgroundWorker3_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            try
            {
                if (1 == iOperationWorker)
                {
                    WirelessNode wNode = (WirelessNode)e.Argument;
                    lstBackProcess = uploadProfile_InformationFromDevice(wNode);
                    if (backgroundWorker3.CancellationPending)
                    {
                        importCancelled = true;
                        lstBackProcess = null;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void backgroundWorker3_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        /// <summary>
        /// Closing the import form ends the ShowDialog call in ShowImportProgress, which lets
        /// perfromBackgroundOperation read the results.
        /// </summary>
        private void backgroundWorker3_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                CloseImportProgress();
            }
            catch { }
        }

        #endregion

        /// <summary>
        /// Uses the plugin-wide WirelessPlugin.m_objICommManager rather than m_objCommMgrLocal. It
        /// returns the reply list only when SendPacket reports SUCCESS. A port handshake error
        /// shows a message box; other port failures, a send failure, a pending cancellation or an
        /// exception all return null.
        /// </summary>
        private List<WirelessPacket> uploadProfile_InformationFromDevice(WirelessNode wNode)
        {
            try
            {
                if (backgroundWorker3.CancellationPending)
                {
                    return null;
                }
                EResult lockResult = WirelessPlugin.m_objICommManager.OpenPort();
                if (lockResult == EResult.SUCCESS)
                {
                    WirelessPacket packet = new WirelessPacket();
                    packet.MessageType = MessageType.MsgDiscoveryProfileUploaded;
                    packet.NodeType = wNode.Type;
                    packet.SerialNo = wNode.SerialNo;
                    List<WirelessPacket> _lstWirelessPackets = new List<WirelessPacket>();
                    DiagnosticParsing _caseState = DiagnosticParsing.None;
                    if (WirelessPlugin.m_objICommManager.SendPacket(packet, 600, 100, 0, out _lstWirelessPackets, _caseState) != EResult.SUCCESS)
                    {
                        return null;
                    }
                    else
                    {
                        return _lstWirelessPackets;
                    }
                }
                else
                {
                    if (lockResult == EResult.PORT_HANDSHAKE_ERROR)
                    {
                        MessageBox.Show(strSerialPortCommunicationError, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// With showProgress set, a fresh BackgroundWorker with its three handlers is created on
        /// every call, started, and followed by the blocking progress dialog. Without it, the
        /// topology is retrieved synchronously on the calling thread, and nothing happens if
        /// objDiagnosticPlugin is null.
        /// </summary>
        public void FetchNetworkTopologyThroughEventHandler(WirelessNode wNode, bool showProgress)
        {
            if (showProgress == true)
            {
                this.bgRetrieveTopologyWorker = new System.ComponentModel.BackgroundWorker();
                this.bgRetrieveTopologyWorker.WorkerReportsProgress = true;
                this.bgRetrieveTopologyWorker.WorkerSupportsCancellation = true;
                bgRetrieveTopologyWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(bgRetrieveTopologyWorker_DoWork);
                bgRetrieveTopologyWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(bgRetrieveTopologyWorker_ProgressChanged);
                bgRetrieveTopologyWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgRetrieveTopologyWorker_RunWorkerCompleted);
                // The array order, node then flag, is what bgRetrieveTopologyWorker_DoWork casts
                // back. On this path the flag is always true.
                object[] objParams = new object[2];
                objParams[0] = wNode;
                objParams[1] = showProgress;
                bgRetrieveTopologyWorker.RunWorkerAsync(objParams);

                ShowRetrieveTopologyProgress();
            }
            else
            {
                if (WirelessPlugin.objDiagnosticPlugin != null)
                {
                    WirelessPlugin.objDiagnosticPlugin.RetrieveNetworkTopology(wNode, showProgress);
                }
            }

        }

        void bgRetrieveTopologyWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            CloseRetrieveTopologyProgress();
        }

        void bgRetrieveTopologyWorker_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
        }

        void bgRetrieveTopologyWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            object[] objParams = e.Argument as object[];
            WirelessNode wNode = objParams[0] as WirelessNode;
            bool showProgress = (bool)objParams[1];
            if (WirelessPlugin.objDiagnosticPlugin != null)
            {
                WirelessPlugin.objDiagnosticPlugin.RetrieveNetworkTopology(wNode, showProgress);
            }
        }

        /// <summary>
        /// Set to true by the cancel callback and back to false when the progress form is shown or
        /// closed.
        /// </summary>
        public bool RetrieveTopologyCancelled
        {
            set;
            get;
        }

        private void ShowRetrieveTopologyProgress()
        {
            try
            {
                RetrieveTopologyCancelled = false;
                this.retrieveTopologyProgressForm = new Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.RetrieveForm(new Action(OnRetriveTopologyCancel));
                this.retrieveTopologyProgressForm.setString("Please wait while retrieving mesh...");
                this.retrieveTopologyProgressForm.SetCancelConfirmationString("Do you want to cancel mesh retrieving operation?");
                this.retrieveTopologyProgressForm.ShowDialog();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The close runs on the scan form's thread through Invoke when called from elsewhere.
        /// RetrieveTopologyCancelled is set to false in the same step, before the form is closed.
        /// </summary>
        private void CloseRetrieveTopologyProgress()
        {
            if (this.retrieveTopologyProgressForm != null && this.retrieveTopologyProgressForm.Visible)
            {
                Action _objfunc = () =>
                    {
                        RetrieveTopologyCancelled = false;
                        this.retrieveTopologyProgressForm.Close();
                    };

                if (WirelessPlugin.objScanForm.InvokeRequired == true)
                {
                    WirelessPlugin.objScanForm.Invoke(_objfunc);
                }
                else
                {
                    _objfunc();
                }
            }
        }

        /// <summary>
        /// Cancels the worker, raises UserCancelled on the plugin-wide communication manager, and
        /// records the cancellation in RetrieveTopologyCancelled.
        /// </summary>
        private void OnRetriveTopologyCancel()
        {
            bgRetrieveTopologyWorker.CancelAsync();
            WirelessPlugin.m_objICommManager.UserCancelled = true;
            RetrieveTopologyCancelled = true;
        }

        /// <summary>
        /// DiagnosticsGlobal.bSendStartOrStopCommand chooses between the start and stop
        /// commissioning messages and their matching parse mode. Any failure to open the port,
        /// failed send, short reply or exception returns false.
        /// </summary>
        public bool FetchCommissioningThroughBackgroundScanThread(WirelessNode wNode)
        {
            try
            {
                if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
                {
                    WirelessPacket packet = new WirelessPacket();
                    DiagnosticParsing _caseState = DiagnosticParsing.MsgDeviceCommissioning;
                    
                    if (Honeywell.WirelessTool.DiagnosticView.DiagnosticsGlobal.bSendStartOrStopCommand)
                    {
                      
                        packet.MessageType = MessageType.MsgStartDeviceCommissioning;
                        _caseState = DiagnosticParsing.MsgStartParseDeviceCommissioning;
                    }
                    else
                    {
                        packet.MessageType = MessageType.MsgStopDeviceCommissioning;
                        _caseState = DiagnosticParsing.MsgDeviceCommissioning;
                    }
                    
                    packet.SerialNo = wNode.SerialNo;
                    packet.NodeType = wNode.Type;
                    List<WirelessPacket> lstPackets = new List<WirelessPacket>();
                    //Over the mesh diagnostics must not throw a continuous error popup
                    EResult lockResult = m_objCommMgrLocal.SendPacket(packet, 600, 100, 3, out lstPackets, _caseState);

                    // True needs at least two replies. The first needs a payload of three or more
                    // bytes starting with 1, and the second a non-empty payload starting with 1.
                    // For example, replies {1,0,0} and {1} give true, while {1,0,0} alone, or
                    // {0,0,0} and {1}, give false.
                    if (lockResult == EResult.SUCCESS && lstPackets != null && lstPackets.Count > 1 && lstPackets[0] != null && lstPackets[0].Payload != null && lstPackets[0].Payload.Length >= 3 && lstPackets[0].Payload[0] == 1 && lstPackets[1] != null && lstPackets[1].Payload != null && lstPackets[1].Payload.Length > 0 && lstPackets[1].Payload[0] == 1)
                        
                    {
                        return (true);
                    }
                }
            }
            catch { }
            return (false);
        }


        /// <summary>
        /// Requests event data with a one-byte payload of 1 and the live-event parse mode. The send
        /// result and the reply list are not used here, and a port that does not open is ignored.
        /// </summary>
        public void FetchLiveEventThroughBackgroundScanThread(WirelessNode wNode)
        {
            if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
            {
                WirelessPacket packet = new WirelessPacket();
                DiagnosticParsing _caseState = DiagnosticParsing.MsgLiveEventParse;
                packet.MessageType = MessageType.MsgUploadEventData;
                packet.SerialNo = wNode.SerialNo;
                packet.NodeType = wNode.Type;
                packet.Payload = new byte[1];
                packet.Payload[0] = (byte)1;
                List<WirelessPacket> lstPackets = new List<WirelessPacket>();
                //Over the mesh diagnostics must not throw a continuous error popup
                m_objCommMgrLocal.SendPacket(packet, 600, 100, 3, out lstPackets, _caseState);                
            }
        }

        /// <summary>
        /// Asks for the node's attached devices using the attached-devices parse mode. A failed
        /// send shows a plain "error" box and returns null. A port that does not open returns null
        /// with no message.
        /// </summary>
        private List<WirelessPacket> fetchTopologyData(WirelessNode wNode)
        {
            if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
            {
                WirelessPacket packet = new WirelessPacket();
                packet.MessageType = MessageType.MsgGetAttacheddevices1;
                packet.SerialNo = wNode.SerialNo;
                packet.NodeType = wNode.Type;
                List<WirelessPacket> lstPackets = new List<WirelessPacket>();
                DiagnosticParsing _caseState = DiagnosticParsing.MsgGetAttachedDevices;
                //Over the mesh diagnostics must not throw a continuous error popup
                if (m_objCommMgrLocal.SendPacket(packet, 600, 100, 3, out lstPackets, _caseState) != EResult.SUCCESS)
                {
                    System.Windows.Forms.MessageBox.Show("error");
                    return null;
                }
                else
                {
                    return lstPackets;
                }
            }
            else
            {
                return null;
            }
        }

        #endregion

        #region Over the mesh start

        /// <summary>
        /// Only GatewaySerialNo and OverallStatus raise PropertyChanged. The four dictionary
        /// properties are plain auto-properties, so replacing a dictionary or changing its entries
        /// notifies no listener.
        /// </summary>
        public class GatewayMeshUpgradeDetailsClass : INotifyPropertyChanged
        {

            private string gatewaySerialNo;


            private MeshOverallStatus overallStatus;


            /// <summary>
            /// Gateway Serial Number.
            /// </summary>
            public string GatewaySerialNo
            {
                get
                {
                    return gatewaySerialNo;
                }
                set
                {
                    gatewaySerialNo = value;
                    NotifyPropertyChanged("GatewaySerialNo");
                }
            }

            /// <summary>
            /// Remaining number of devices yet to be upgraded per mesh. This information will be updated for each mesh.
            /// </summary>
            public IDictionary<int, bool> MUDeviceCount { get; set; }



            /// <summary>
            /// Updated status of devices per mesh. This information will be updated for each mesh.
            /// </summary>
            public IDictionary<int, bool> MUUpdatedSTATUS { get; set; }



            /// <summary>
            /// Failed status of devices per mesh. This information will be updated for each mesh.
            /// </summary>
            public IDictionary<int, bool> MUFailedSTATUS { get; set; }



            /// <summary>
            /// Current status of devices per mesh. This information will be updated for each mesh.
            /// </summary>
            public IDictionary<int, bool> MUCurrentSTATUS { get; set; }



            /// <summary>
            /// Current mesh upgrade status.
            /// Timed out       - represents timeout state.
            /// Paused          - state to represent paused state.
            /// Gateway Updated - represents the MU status if the underlying device is a Gateway or BBR.
            /// Mesh Updated    - represents the MU status of all devices.
            /// </summary>
            public MeshOverallStatus OverallStatus
            {
                get
                {
                    return overallStatus;
                }
                set
                {
                    overallStatus = value;
                    NotifyPropertyChanged("OverallStatus");
                }
            }


            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// The handler is checked for null so that raising the event with no subscribers does
            /// not throw.
            /// </summary>
            private void NotifyPropertyChanged(String info)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(info));
                }
            }
        };
        #endregion End
    #region DiagnosticListInformation Structure

        /// <summary>
        /// The parameterless constructor marks an unfilled entry with an empty serial number and a
        /// scanned count of -1. The full constructor starts iRSSiCountAbove80 at 0. Neither
        /// constructor sets lDeviceScaned, so it keeps the default 0.
        /// </summary>
        public class ListDevices
        {
            public string strSerialNumbers;
            public int iScannedCount;
            public DateTime dtScannedTime;
            public NodeState nState;
            public long lDeviceScaned;
            public int iRSSIValue;
            public int iRSSiCountAbove80;
            public FireBrand fBrand;
            public bool bIsOnLine;

            public ListDevices()
            {
                strSerialNumbers = string.Empty;
                iScannedCount = -1;
            }

            public ListDevices(string strSerialNumber, int iCount, DateTime dTime, NodeState dState, int iRSSIValueP, FireBrand fBrandP, bool bIsOnLineP)
            {
                strSerialNumbers = strSerialNumber;
                iScannedCount = iCount;
                dtScannedTime = dTime;
                nState = dState;
                iRSSIValue = iRSSIValueP;
                iRSSiCountAbove80 = 0;
                fBrand = fBrandP;
                bIsOnLine = bIsOnLineP;
            }
        }

        #endregion

        #region Private classes and event arguments
        /// <summary>
        /// Holds online and offline counts together with a per-gateway list of child counts, which
        /// starts empty.
        /// </summary>
        class deviceCount
        {
            public int iOnlineDeviceCount;
            public int iOfflineDeviceCount;
            public List<gatewayCounts> gateWayCount = new List<gatewayCounts>();
        }

        class gatewayCounts
        {
            public int iNumberOfChilds;
            public string strSerialNumber;
            public gatewayCounts()
            {
                strSerialNumber = String.Empty;
            }
        }

        /// <summary>
        /// A wrapper for one serial number string that starts as empty rather than null.
        /// </summary>
        class serialNumberDevice
        {
            public string strSerialNumberDevice;

            public serialNumberDevice()
            {
                strSerialNumberDevice = String.Empty;
            }

        }

        /// <summary>
        /// Holds two unsigned serial values, the node type and a mesh identifier, all set together
        /// by the constructor.
        /// </summary>
        class serialNumberCheck
        {
            internal uint serialNumber;
            internal NodeType DeviceType;
            internal uint serialNumber4Bytes;
            internal string strMeshID;

            public serialNumberCheck(uint SerialNumber, NodeType wType, uint serial4Bytes, string strMesh)
            {
                serialNumber = SerialNumber;
                DeviceType = wType;
                serialNumber4Bytes = serial4Bytes;
                strMeshID = strMesh;
            }
        }
        /// <summary>
        /// The constructor sets only the mesh identifier and the gateway serial number. The four
        /// lists start empty and are filled separately; this class does not keep them the same
        /// length.
        /// </summary>
        class GatewayChildsList
        {
            internal List<uint> lststrSerialNumber = new List<uint>();
            internal List<NodeType> lstnType = new List<NodeType>();
            internal List<FireBrand> lstFBrand = new List<FireBrand>();
            internal List<int> lstSLCAddress = new List<int>();
            internal string strGatewaySerialNumber;
            internal string strMeshID;

            public GatewayChildsList(string meshID, string strGatewaySerialNumberLocal)
            {
                strMeshID = meshID;
                strGatewaySerialNumber = strGatewaySerialNumberLocal;
            }
        }

        /// <summary>
        /// Pairs online and offline device counts with their row data fields, and keeps a list of
        /// per-gateway rows that starts empty.
        /// </summary>
        class RowDataDisplayHeader
        {
            public int iRowDataOnlineDevice;
            public int iRowDataOfflineDevice;
            public int iOnlineDevice;
            public int iOfflineDevice;
            public List<RowForGatewayData> gateWayCount = new List<RowForGatewayData>();
        }

        /// <summary>
        /// One gateway's child count, serial number and row data value. The serial number starts as
        /// an empty string rather than null.
        /// </summary>
        class RowForGatewayData
        {
            public int iNumberOfChilds;
            public string strSerialNumber;
            public int iRowDataGateway;

            public RowForGatewayData()
            {
                strSerialNumber = String.Empty;
            }
        }

        #endregion
    }
}
