/*
 * Drives device-management commands from the scan form: gateway lock and unlock, profile download,
 * password authentication and factory reset, all sent through the shared communication manager
 * m_objCommMgrLocal. Each command builds a WirelessPacket with a message type, node type, serial
 * number and payload, then sends it with SendPacket. The reply is judged by the first byte of the
 * first returned packet, which GetResult maps to an EResult, instead of by SendPacket's own return
 * value. A successful profile download also updates the shared collections in
 * uctrlPreCommn.objSystemConfig. A gateway reset runs on the UI thread after a lock step (a
 * password change, then either a lock command or a magnet dialog, depending on firmware version).
 * A reset of other devices runs on a BackgroundWorker that reports each node to UpdateUIStatus
 * while a modal RetrieveForm shows progress.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.PAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.FirmwareUpdate.OverTheMeshUpdate;
using Honeywell.WirelessTool.WirelessPlugin.Common;
using System.Threading;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.ActivationAndSyncStatus.BAL;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.BAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL;
using System.Linq;


namespace Honeywell.WirelessTool.WirelessPlugin
{
    /// <summary>
    /// 
    /// The Scan User Control List 
    /// To display the details of Scanned devices and 
    /// To perform the Device Management operations(Change IDs, Profile, Password, Lock Unlock and Pair device)
    /// 
    /// </summary>
    public partial class ScanForm : CustomWindow
    {
        #region Scan List User Control Mouse Event Delegates

        private void GridCommunicator_MouseDown(object sender, MouseEventArgs e)
        { 
        
        }

        private void GridCommunicator_MouseMove(object sender, MouseEventArgs e)
        {
           
        }
        
        #endregion

        #region Gateway Lock And UnLock

        /// <summary>
        /// 
        /// To Lock or UnLock the Gateway 
        /// 
        /// </summary>
        /// <param name="wNode">the gateway node</param>
        /// <param name="bLockNow"> to represent Lock the gateway or not</param>
        /// <returns> 0 for success, -1 for Negative Response or error</returns>
        private int LockUnlockGateway(WirelessNode wNode, bool bLockNow)
        {
            // Any exception is swallowed and falls through to the final return of -1, with no
            // message shown.
            try
            {
                WirelessPacket oWirelessPacket = new WirelessPacket(wNode);

                oWirelessPacket.MessageType = MessageType.WIRELESS_LOCK_UNLOCK_GATEWAY_COMMAND;

                // The payload is a single byte: 2 when locking and 1 when unlocking.
                oWirelessPacket.Payload = new byte[1];
                if (bLockNow)
                {
                    oWirelessPacket.Payload[0] = Convert.ToByte(2);
                }
                else
                {
                    oWirelessPacket.Payload[0] = Convert.ToByte(1);
                }
                
                // The command is sent through the static WirelessPlugin.objScanForm instance
                // rather than this form. A result of 0 or -1 shows a message, and any other value
                // is returned to the caller without one.
                int iResult = WirelessPlugin.objScanForm.lockUnlockGatewayCode(oWirelessPacket,bLockNow);

                if (iResult == 0)
                {
                    if (bLockNow)
                    {
                        // The cached lock flag in the shared gateway list is updated only after a
                        // 0 result, so the list only reflects a state change the device confirmed.
                        SetGetwayAttributesForGatewayOperation(true, wNode);
                        
                        MessageBox.Show(strLockGatewaymessage, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        SetGetwayAttributesForGatewayOperation(false, wNode);
                        MessageBox.Show(strUnLockGatewaymessage, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else if (iResult == -1)
                {
                    if (bLockNow)
                    {
                        MessageBox.Show(strLockGatewayErrormessage, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                    else
                    {
                        MessageBox.Show(strUnLockGatewayErrormessage, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }

                // The caller gets the raw code, so a value other than 0 or -1 from
                // lockUnlockGatewayCode passes through unchanged.
                return iResult;
            }
            catch
            {

            }
            return -1;
        }

        /// <summary>
        /// Finds the gateway in objScanForm.lstGUINodesGateways by serial number and sets only the
        /// first match's bIsLocked flag. If no entry matches, the list is left unchanged, and
        /// exceptions are swallowed.
        /// </summary>
        private void SetGetwayAttributesForGatewayOperation(bool bIsLockStatus, WirelessNode wNode)
        {
            try
            {
                for (int K = 0; K < WirelessPlugin.objScanForm.lstGUINodesGateways.Count; K++)
                {
                    if (wNode.SerialNo == WirelessPlugin.objScanForm.lstGUINodesGateways[K].SerialNo)
                    {
                        WirelessPlugin.objScanForm.lstGUINodesGateways[K].gateOnlyAttributes.bIsLocked = bIsLockStatus;
                        break;
                    }
                }
            }
            catch (Exception) { }
        } 
        #endregion


        /// <summary>
        /// Shows or closes one reusable modeless LoadingStatusDisplayForm owned by this form. A
        /// form shown with Show is disposed when it is closed, so the show path builds a new
        /// instance when the old one is null or disposed. The reference is never set back to null,
        /// which is why IsDisposed is checked.
        /// </summary>
        private void LoadingFormDisplay(bool bShow)
        {
            try
            {
                if (bShow)
                {
                    if ((objLoadingStatusDisplayForm == null) || (objLoadingStatusDisplayForm.IsDisposed))
                    {
                        objLoadingStatusDisplayForm = new LoadingStatusDisplayForm();
                    }
                    objLoadingStatusDisplayForm.Show(this);
                }
                else
                {
                    if (objLoadingStatusDisplayForm != null)
                    {
                        objLoadingStatusDisplayForm.Close();
                    }
                }

            }
            catch
            {

            }

        }

        /// <summary>
        /// Function which assigns the profile information to the nodes in the list passed as parameter used when broadcast address assignment
        /// </summary>
        /// <param name="lstWNode"></param>
        /// <returns> successful assignment for each node in the list</returns>
        private List<int> assignProfile_InformationToDevices(List<WirelessNode> lstWNode)
        {
            // Holds one entry per input node, in input order: 0 for a skipped or failed node, 2
            // for ERRED_API, and the integer value of EResult.SUCCESS on success. If the port does
            // not open, the list comes back empty.
            List<int> lstResults = new List<int>();
            try
            {
                WirelessNode oSelectedNode = new WirelessNode();
                if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
                {
                    for (int i = 0; i < lstWNode.Count; i++)
                    {
                        if ((lstWNode != null) && (lstWNode.Count > 0))
                        {
                            oSelectedNode = lstWNode[i];

                            // Only COMMISSIONED or ERASED nodes are sent a profile. Other nodes
                            // still record 0, so result positions keep lining up with the input
                            // positions.
                            if ((oSelectedNode.State != NodeState.COMMISSIONED) && (oSelectedNode.State != NodeState.ERASED))
                            {
                                lstResults.Add(0);
                            }
                            else
                            {
                                WirelessPacket oPacketToAssignProfile = new WirelessPacket();

                                oPacketToAssignProfile.MessageType = MessageType.PROFILE_INFORMATION_DOWNLOAD;

                                oPacketToAssignProfile.NodeType = oSelectedNode.Type;

                                oPacketToAssignProfile.SerialNo = oSelectedNode.SerialNo;

                                // Both gateway node types get a payload built with the factory
                                // password text, and every other type gets one built with an empty
                                // string.
                                if ((oSelectedNode.Type == NodeType.GATEWAY_WITH_RANGE_EXTENDER) || (oSelectedNode.Type == NodeType.GATEWAY_WITH_GUI))
                                {
                                    oPacketToAssignProfile.Payload = objSysConfigManager.PayloadForProfileDownload(oSelectedNode, PasswordForm.strFactoryPWText);

                                }
                                else
                                {
                                    oPacketToAssignProfile.Payload = objSysConfigManager.PayloadForProfileDownload(oSelectedNode, string.Empty);

                                }



                                List<WirelessPacket> lstResResults = new List<WirelessPacket>();
                                DiagnosticParsing iDiagParse = DiagnosticParsing.WIRELESS_NG_IO;
                                // The EResult returned by SendPacket is overwritten right below,
                                // so the outcome depends only on whether replies arrived and on
                                // their first byte.
                                EResult eResult = m_objCommMgrLocal.SendPacket(oPacketToAssignProfile, 600, 100, 0, out lstResResults, iDiagParse);


                                if (lstResResults.Count != 0)
                                {
                                    // The first payload byte is turned into its decimal string.
                                    // For example, byte 1 becomes "1" and maps to SUCCESS, byte 2
                                    // becomes "2" and maps to ERRED_API, and any other byte maps
                                    // to FAILED.
                                    eResult = GetResult(lstResResults[0].Payload[0].ToString());
                                }
                                else if (lstResResults.Count == 0)
                                {
                                    eResult = EResult.FAILED;
                                }

                                if (eResult == EResult.SUCCESS)
                                {
                                    lstResults.Add((int)eResult);
                                    // lstWNode[i] is the same node as oSelectedNode here, so the
                                    // profile ID is recorded against the node that was just sent
                                    // the profile.
                                    objSysConfigManager.UpdateProfileInformation(Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.profileID, lstWNode[i]);

                                    // The serial number list is kept free of duplicates, so
                                    // re-running the assignment for the same device adds nothing.
                                    if (!Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.serialNumberOfDevices.Contains(oSelectedNode.SerialNo))
                                    {
                                        Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.serialNumberOfDevices.Add(oSelectedNode.SerialNo);
                                    }
                                    if (Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.devicesProfileAssigned != null)
                                    {
                                        // Linear search by serial number; only the sign of the
                                        // index is used afterwards, to decide whether the node is
                                        // already in devicesProfileAssigned.
                                        int index = -1;
                                        foreach (WirelessNode node in Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.devicesProfileAssigned)
                                        {
                                            if (oSelectedNode.SerialNo == node.SerialNo)
                                            {
                                                index = Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.devicesProfileAssigned.IndexOf(node);
                                                break;
                                            }
                                        }
                                        if (index < 0)
                                        {
                                            // The node is stamped with the current networkID only
                                            // when it is first added, so nodes already in the list
                                            // keep their existing strMeshID.
                                            oSelectedNode.strMeshID = Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.networkID;
                                            Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.devicesProfileAssigned.Add(oSelectedNode);
                                        }
                                    }
                                }
                                else if (eResult == EResult.ERRED_API)
                                {
                                    lstResults.Add(2);
                                }
                                else
                                {
                                    lstResults.Add(0);
                                }

                            }
                        }
                    }
                }
                return lstResults;
            }
            catch (Exception )
            {
                // An exception returns null rather than a partial list, so callers must tell null
                // apart from an empty list.
                return null;
            }
        }

        /// <summary>
        /// Function which assigns the profile information to node
        /// </summary>
        /// <param name="wNode"></param>
        /// <returns> successful assignment for done or not</returns>
        private int assignProfile_InformationToDevice(WirelessNode wNode)
        {
            // Stays -1 when the port fails to open or wNode is null. Otherwise it becomes 0 for a
            // skipped, unbuildable or failed assignment, 2 for ERRED_API, or the SUCCESS value.
            int iResult = -1;
            try
            {
                if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
                {
                    if (wNode != null)
                    {
                        if ((wNode.State != NodeState.COMMISSIONED) && (wNode.State != NodeState.ERASED))
                        {
                            // A node that is neither COMMISSIONED nor ERASED returns 0 before any
                            // packet is built or sent.
                            return 0;
                        }
                        else
                        {
                            WirelessPacket oPacketToAssignProfile = new WirelessPacket();

                            oPacketToAssignProfile.MessageType = MessageType.PROFILE_INFORMATION_DOWNLOAD;

                            oPacketToAssignProfile.NodeType = wNode.Type;

                            oPacketToAssignProfile.SerialNo = wNode.SerialNo;

                            if ((wNode.Type == NodeType.GATEWAY_WITH_RANGE_EXTENDER) || (wNode.Type == NodeType.GATEWAY_WITH_GUI))
                            {
                                oPacketToAssignProfile.Payload = objSysConfigManager.PayloadForProfileDownload(wNode, PasswordForm.strFactoryPWText);

                            }
                            else
                            {
                                oPacketToAssignProfile.Payload = objSysConfigManager.PayloadForProfileDownload(wNode, string.Empty);

                            }

                            // A null payload means there is nothing to send. It is reported as 0,
                            // and no packet goes out even though the port was opened.
                            if (oPacketToAssignProfile.Payload == null)
                            {
                                return 0;
                            }

                            List<WirelessPacket> lstResults = new List<WirelessPacket>();

                            DiagnosticParsing iDiagParse = DiagnosticParsing.WIRELESS_NG_IO;
                            // As in the list version, the EResult from SendPacket is replaced by
                            // the first reply byte, or by FAILED when no reply came back.
                            EResult eResult = m_objCommMgrLocal.SendPacket(oPacketToAssignProfile, 600, 100, 0, out lstResults, iDiagParse);
                            if (lstResults.Count != 0)
                            {
                                eResult = GetResult(lstResults[0].Payload[0].ToString());
                            }
                            else if (lstResults.Count == 0)
                            {
                                eResult = EResult.FAILED;
                            }

                            if (eResult == EResult.SUCCESS)
                            {
                                iResult = (int)eResult;
                                // On success the same shared-configuration updates run as in the
                                // list version: record the profile ID, add the serial number once,
                                // and add the node with the current networkID if it is not yet in
                                // devicesProfileAssigned.
                                objSysConfigManager.UpdateProfileInformation(Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.profileID, wNode);

                                if (!Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.serialNumberOfDevices.Contains(wNode.SerialNo))
                                {
                                    Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.serialNumberOfDevices.Add(wNode.SerialNo);
                                }
                                if (Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.devicesProfileAssigned != null)
                                {
                                    int index = -1;
                                    foreach (WirelessNode node in Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.devicesProfileAssigned)
                                    {
                                        if (wNode.SerialNo == node.SerialNo)
                                        {
                                            index = Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.devicesProfileAssigned.IndexOf(node);
                                            break;
                                        }
                                    }
                                    if (index < 0)
                                    {
                                        wNode.strMeshID = Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.networkID;
                                        Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.PAL.uctrlPreCommn.objSystemConfig.devicesProfileAssigned.Add(wNode);
                                    }
                                }
                            }
                            else if (eResult == EResult.ERRED_API)
                            {
                                iResult = 2;
                            }
                            else
                            {
                                iResult = 0;
                            }
                        }
                    }
                }
                return iResult;
            }
            catch (Exception )
            {
                // An exception gives -1, the same code as a port that failed to open or a null
                // node.
                return -1;
            }
        }

        /// <summary>
        /// Sends the password to the node and returns whether it was accepted
        /// </summary>
        /// <param name="wNode">the node to authenticate with</param>
        /// <param name="strPassword">the password entered</param>
        /// <returns></returns>
        public EResult passwordVerification(WirelessNode wNode, string strPassword)
        {
            
            // Starts as FAILED. The method returns SUCCESS, ERRED_API or FAILED from the reply
            // byte, SYSTEM_EXCEPTION when no reply arrived, and FAILED on an exception.
            EResult result = EResult.FAILED;

            try
            {
                this.Cursor = Cursors.WaitCursor;

                // The version check is an exact string match. For "1.0", a password shorter than 5
                // characters gets one leading space; for any other version, the limit is 8. Only
                // one space is added, so "abc" on version "1.0" becomes " abc", four characters
                // long.
                if (wNode.strSoftwareVersion == "1.0")
                {
                    if (strPassword.Length < 5)
                    {
                        strPassword = strPassword.Insert(0, " ");
                    }
                }
                else
                {
                    if (strPassword.Length < 8)
                    {
                        strPassword = strPassword.Insert(0, " ");
                    }
                }

                //Turn off scan operation
                switchEventScan(false);

                // ASCIIEncoding turns each character outside 7-bit ASCII into '?', so such
                // characters never reach the device as typed.
                ASCIIEncoding asciiEncoding = new ASCIIEncoding();
                WirelessPacket oPacketToSend = new WirelessPacket();
                oPacketToSend.MessageType = MessageType.WIRELESS_AUTHENTICATION_COMMAND;
                oPacketToSend.NodeType = wNode.Type;
                oPacketToSend.SerialNo = wNode.SerialNo;
                oPacketToSend.Payload = asciiEncoding.GetBytes(strPassword);

                List<WirelessPacket> lstResResults = new List<WirelessPacket>();
                DiagnosticParsing iDiagParse = DiagnosticParsing.WIRELESS_NG_IO;
                EResult eResult = m_objCommMgrLocal.SendPacket(oPacketToSend, 600, 100, 0, out lstResResults, iDiagParse);
                // A null or empty reply list maps to SYSTEM_EXCEPTION rather than FAILED, so a
                // caller can tell "no answer" apart from "password refused".
                if (lstResResults != null && lstResResults.Count != 0)
                {
                    result = GetResult(lstResResults[0].Payload[0].ToString());
                }
                else
                {
                    result = EResult.SYSTEM_EXCEPTION;
                }
                return result;
            }
            catch (Exception )
            {

                return EResult.FAILED;
            }
            finally
            {
                // The wait cursor is reset on every exit path, including the exception path.
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Maps the decimal text of a reply byte to an EResult: "1" gives SUCCESS, "2" gives
        /// ERRED_API, and anything else, including "0", gives FAILED.
        /// </summary>
        private EResult GetResult(string strRes)
        {
            EResult bRet = EResult.FAILED;
            if (strRes == "1")
            {
                bRet = EResult.SUCCESS;
            }
            else if (strRes == "2")
            {
                bRet = EResult.ERRED_API;
            }
            else
            {
                bRet = EResult.FAILED;
            }
            return bRet;
        }
        //To reset the device
        /// <summary>
        /// To reset the device to factory default
        /// </summary>
        /// <returns></returns>
        public bool resetDevice(WirelessNode wNode)
        {
            // Returns true only when the port opens and the first reply byte maps to SUCCESS. An
            // ERRED_API reply counts as a failure here.
            try
            {
                // If the port cannot be opened, the method returns false without showing any
                // message.
                if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
                {
                    WirelessPacket oWirelessPacket = new WirelessPacket();
                    oWirelessPacket.MessageType = MessageType.FACTORY_RESET_COMMAND;
                    oWirelessPacket.NodeType = wNode.Type;
                    oWirelessPacket.SerialNo = wNode.SerialNo;
                    List<WirelessPacket> lstResResults = new List<WirelessPacket>();
                    DiagnosticParsing iDiagParse = DiagnosticParsing.WIRELESS_NG_IO;
                    EResult eResult = m_objCommMgrLocal.SendPacket(oWirelessPacket, 600, 100, 0, out lstResResults, iDiagParse);
                    // A null reply list returns false silently, while an empty list or a
                    // non-success reply shows the strReset error first.
                    if (lstResResults != null)
                    {
                        if (lstResResults.Count != 0)
                        {
                            eResult = GetResult(lstResResults[0].Payload[0].ToString());
                        }
                        else if (lstResResults.Count == 0)
                        {
                            eResult = EResult.FAILED;
                        }
                        if (eResult != EResult.SUCCESS)
                        {
                            MessageBox.Show(strReset, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                return false;
            }
            catch (Exception )
            {
                // Exceptions return false without any message, unlike a device that refuses the
                // reset.
                return false;
            }
        }

        /// <summary>
        /// The dictionary keys are the nodes to reset; its bool values are not read in this flow. A
        /// gateway is reset on the UI thread through the lock flow, and other devices are reset on
        /// bgWrkResetDevice. The return value is true when the flow ran to its end, false when it
        /// was abandoned, refused or threw.
        /// </summary>
        public bool resetDevice(ref Dictionary<WirelessNode, bool> lstWirelessNodes)
        {
            try
            {
                // Both workers are created afresh and have their handlers attached on every call,
                // with cancellation and progress reporting turned on.
                bgWrkGWReset = new BackgroundWorker();
                bgWrkGWReset.WorkerSupportsCancellation = true;

                bgWrkResetDevice = new BackgroundWorker();
                bgWrkResetDevice.WorkerSupportsCancellation = true;
                bgWrkResetDevice.DoWork += new DoWorkEventHandler(bgWrkResetDevice_DoWork);
                bgWrkResetDevice.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWrkResetDevice_RunWorkerCompleted);
                bgWrkGWReset.DoWork += new DoWorkEventHandler(bgWrkGWReset_DoWork);
                bgWrkGWReset.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bgWrkGWReset_RunWorkerCompleted);
                bgWrkGWReset.ProgressChanged += new ProgressChangedEventHandler(bgWrkGWReset_ProgressChanged);
                bgWrkResetDevice.ProgressChanged += new ProgressChangedEventHandler(bgWrkResetDevice_ProgressChanged);
                bgWrkResetDevice.WorkerReportsProgress = true;
                bgWrkGWReset.WorkerReportsProgress = true;
                // One ResetNodeEventArgs instance is shared by every node in the run. Its Result
                // is set per node, and its serial number is stamped on in UpdateUIStatus.
                ResetNodeEventArgs evtObj = new ResetNodeEventArgs();

                this.Cursor = Cursors.WaitCursor;
                
                // Scanning is switched off for the whole reset, and the finally block switches it
                // back on whichever way the method exits.
                switchEventScan(false);
                if (m_objCommMgrLocal.OpenPort() == EResult.SUCCESS)
                {
                    // Only the first key is checked. If it is a gateway, only that node is reset
                    // and any other keys are ignored. An empty dictionary makes First throw, which
                    // ends in the catch and returns false.
                    if (IsDeviceGateWay(lstWirelessNodes))
                    {
                        WirelessNode oWirelessNode = lstWirelessNodes.Keys.First();
                        // Lock the gateway as well while resetting

                        if (!oWirelessNode.gateOnlyAttributes.bIsLocked)
                        {
                            // An unlocked gateway must be locked before it is reset. Choosing
                            // Cancel in this prompt returns false with nothing sent.
                            if (MessageBox.Show(strGatewayLockNotifyMmessage, "SWIFT Tools", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) == DialogResult.OK)
                            {
                                if (objLockGateway == null)
                                {
                                    objLockGateway = new GatewayLock();
                                }
                                // The reset continues only when bConfirmedToLock is set after this
                                // call.
                                objLockGateway.SetNodeAndDisplayForm(oWirelessNode,false);
                                if (objLockGateway.bConfirmedToLock)
                                {
                                    LoadingFormDisplay(true);
                                    // The password the user entered is applied with changePassword
                                    // before any lock step. If that fails, the loading form is
                                    // closed, the lock error is shown and false is returned.
                                    if (WirelessPlugin.objScanForm.changePassword(objLockGateway.objWirelessNode, objLockGateway.strPasswordEntered))
                                    {
                                        // strSoftwareVersion is parsed with System.Version, so a
                                        // text that does not parse throws and the method returns
                                        // false through the catch. "2.1" compares below "3.0", and
                                        // "3.0" or "3.2" compare at or above it.
                                        Version versionCompared = new Version(objLockGateway.objWirelessNode.strSoftwareVersion);
                                        // For firmware below 3.0, the lock command must return 0
                                        // before the reset. If that version is below 3.0 but the
                                        // lock fails, the else-if below is also false, so control
                                        // reaches the last else and returns false.
                                        if ((versionCompared.CompareTo(new Version("3.0")) < 0) && (LockUnlockGateway(oWirelessNode, true) == 0))
                                        {
                                            LoadingFormDisplay(false);
                                            // The gateway is recorded as locked in
                                            // LockUnLockCommonTracker before ResetGateWay is
                                            // called.
                                            LockUnLockCommonTracker.Instance.AddToLockingTracker(oWirelessNode.SerialNo, true);
                                            ResetGateWay(evtObj, oWirelessNode);
                                        
                                        }
                                        
                                        else if ((versionCompared.CompareTo(new Version("3.0")) >= 0 ))
                                        {
                                            // For firmware 3.0 and above, the lock command is not
                                            // sent. A magnet timer dialog is used instead, and it
                                            // is stored on the shared scan form as fMagnetTimer.
                                            WirelessPlugin.objScanForm.scanOffON(true);
                                            MagnetActivationTimer objMagnetResetTimer = new MagnetActivationTimer(objLockGateway.objWirelessNode, MagnetLockStatus.MAGNET_ACTIVATION_TO_RESET);
                                            WirelessPlugin.objScanForm.fMagnetTimer = objMagnetResetTimer;

                                            WirelessPlugin.objScanForm.scanOffON(true);
                                            // The dialog is modal. OK with bMagnetPassed leads to
                                            // the reset; OK without it shows the message and
                                            // returns false. Any other dialog result only closes
                                            // the loading form and falls through to return true
                                            // without a reset.
                                            if (objMagnetResetTimer.ShowDialog() == DialogResult.OK)
                                            {
                                                if (objMagnetResetTimer.bMagnetPassed)
                                                {
                                                    LoadingFormDisplay(false);
                                                    LockUnLockCommonTracker.Instance.AddToLockingTracker(oWirelessNode.SerialNo, true);
                                                    ResetGateWay(evtObj, oWirelessNode);
                                                }
                                                else
                                                {
                                                    LoadingFormDisplay(false);
                                                    MessageBox.Show("Magnet not Verified. Verify the gateway is in range and try again.", "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                                    return false;
                                                }

                                            }
                                            else
                                            {
                                                LoadingFormDisplay(false);
                                            }

                                        }
                                        else
                                        {
                                            LoadingFormDisplay(false);
                                            return false;
                                        }
                                    }
                                    else
                                    {
                                        LoadingFormDisplay(false);
                                        MessageBox.Show(strLockGatewayErrormessage, "SWIFT Tools", MessageBoxButtons.OK, MessageBoxIcon.Information);
                                        return false;
                                    }
                                }
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            // A gateway already marked as locked skips the password and lock steps
                            // and is reset directly.
                            ResetGateWay(evtObj, oWirelessNode);
                        }
                    }
                    else
                    {
                        // The worker receives a two-item list: the dictionary at index 0 and the
                        // shared event args at index 1. bgWrkResetDevice_DoWork reads the items in
                        // that order.
                        List<object> packetInputs = new List<object>();
                        packetInputs.Add(lstWirelessNodes);
                        packetInputs.Add(evtObj);
                        bgWrkResetDevice.RunWorkerAsync(packetInputs);
                        // ShowLoadingScreen shows the form with ShowDialog, so this call blocks
                        // until the loading form closes.
                        ShowLoadingScreen(lstWirelessNodes.Count(), false);
                    }

                }
                // True here does not mean every device was reset. Per-node results go out through
                // the progress handlers instead.
                return true;
            }
            catch (Exception )
            {
                return false;
            }
            finally
            {
                // Runs after early returns as well, so the cursor and scanning are always
                // restored.
                this.Cursor = Cursors.Default;
                switchEventScan(true);
            }
        }

        /// <summary>
        /// BackgroundWorker raises ProgressChanged on the context that started the worker, so
        /// UpdateUIStatus runs there. UserState must be an object array holding the event args
        /// first and the node second.
        /// </summary>
        void bgWrkGWReset_ProgressChanged(object sender, ProgressChangedEventArgs progEvnt)
        {
            UpdateUIStatus((progEvnt.UserState as object[])[0] as ResetNodeEventArgs, (progEvnt.UserState as object[])[1] as WirelessNode);
        }

        /// <summary>
        /// Same unpacking as the gateway handler. The array is built by BatchRestDevices for every
        /// node, whether cancelled or not.
        /// </summary>
        void bgWrkResetDevice_ProgressChanged(object sender, ProgressChangedEventArgs progEvnt)
        {
            UpdateUIStatus((progEvnt.UserState as object[])[0] as ResetNodeEventArgs, (progEvnt.UserState as object[])[1] as WirelessNode);
            
        }

        /// <summary>
        /// Builds and shows a modal RetrieveForm whose cancel callback stops either the gateway
        /// worker or the device worker. For example, a count of 3 selects the plural "devices"
        /// text, and the progress bar gets count steps.
        /// </summary>
        private void ShowLoadingScreen(int count, bool gatewayReset)
        {
            if (gatewayReset)
            {
                loadingForm = new RetrieveForm(OnGatewayResetCancel);
                loadingForm.setString("Please wait while setting Gateway to factory default...");
                
            }
            else 
            {
                loadingForm = new RetrieveForm(OnDevicesResetCancel);

                if (count > 1)
                {
                    loadingForm.setString("Please wait while setting devices to factory default...");
                }
                else
                {
                    loadingForm.setString("Please wait while setting device to factory default...");
                }
            }
            loadingForm.SetCancelConfirmationString("Do you want to cancel the factory reset operation?");
            loadingForm.SetProgressProperties(count);
            loadingForm.ShowDialog(this);
        }

        /// <summary>
        /// CancelAsync only sets CancellationPending, which BatchRestDevices checks before each
        /// node. A node already being reset is not interrupted by it. UserCancelled is also set on
        /// the shared communication manager.
        /// </summary>
        private void OnDevicesResetCancel()
        {
            bgWrkResetDevice.CancelAsync();
            m_objCommMgrLocal.UserCancelled = true;
        }

        private void OnGatewayResetCancel()
        {
            bgWrkGWReset.CancelAsync();
            m_objCommMgrLocal.UserCancelled = true;
        }

        /// <summary>
        /// Runs on a worker thread. The packet that BatchRestDevices returns is discarded.
        /// </summary>
        void bgWrkResetDevice_DoWork(object sender, DoWorkEventArgs evtArgs)
        {

            List<object> packet = evtArgs.Argument as List<object>;
            if (packet != null)
            {
                BatchRestDevices(packet[0] as Dictionary<WirelessNode, bool>, packet[1] as ResetNodeEventArgs);
            }

        }

        /// <summary>
        /// Runs when DoWork finishes, whether after a normal run, a cancellation or an exception.
        /// It closes the modal loading form that resetDevice is waiting on.
        /// </summary>
        void bgWrkResetDevice_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            CloseLoadingScreen();
        }

        /// <summary>
        /// Resets each key in turn and reports every node through ReportProgress. It returns the
        /// packet from the last node reset, or an empty new packet if no node was reset.
        /// </summary>
        private WirelessPacket BatchRestDevices(Dictionary<WirelessNode, bool> lstWirelessNodes,ResetNodeEventArgs resetNodeEvtArg)
        {
            WirelessPacket oWirelessPacket = new WirelessPacket();
            foreach (WirelessNode wNode in lstWirelessNodes.Keys)
            {

                // After a cancel, each remaining node is reported as RESET_FAILED without any
                // command being sent, and the progress bar is not advanced for it.
                if (bgWrkResetDevice.CancellationPending)
                {

                    resetNodeEvtArg.Result = EResult.RESET_FAILED;
                    bgWrkResetDevice.ReportProgress(0, new object[] { resetNodeEvtArg, wNode });

                }
                else
                {
                    oWirelessPacket = ResetNode(resetNodeEvtArg, wNode);

                    bgWrkResetDevice.ReportProgress(0, new object[] { resetNodeEvtArg, wNode });
                    // loadingForm belongs to the UI thread, so the progress step is run through
                    // Invoke whenever this code is on the worker thread.
                    Action ProgressBarStep = () => loadingForm.ProgressStepUp();
                    if (this.InvokeRequired)
                    {
                        this.Invoke(ProgressBarStep);
                    }
                    else
                    {
                        ProgressBarStep();
                    }
                }
            }
            return oWirelessPacket;

        }

        /// <summary>
        /// Copies the node's serial number onto the shared event args before passing them to
        /// mHandler, so the handler can tell which device the result is for.
        /// </summary>
        private void UpdateUIStatus(ResetNodeEventArgs resetNodeEvtArg, WirelessNode wNode)
        {
            resetNodeEvtArg.strSerialNo = wNode.SerialNo;
            mHandler.UpdateResetProgressEventHandler(this, resetNodeEvtArg);
        }

        /// <summary>
        /// Decides by the first key alone. Only the two gateway node types count as a gateway. An
        /// empty dictionary throws InvalidOperationException from First, which the caller's try
        /// block turns into false.
        /// </summary>
        private bool IsDeviceGateWay(Dictionary<WirelessNode, bool> lstWirelessNodes)
        {
            WirelessNode oWirelessNode = lstWirelessNodes.Keys.First();
            if (oWirelessNode.Type == NodeType.GATEWAY_WITH_RANGE_EXTENDER || oWirelessNode.Type == NodeType.GATEWAY_WITH_GUI)
            {
                return true;
            }
            return false;
        }
    }
}
