using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessComm;
using Honeywell.WirelessTool.DiagnosticView.Business;
//using Honeywell.WirelessTool.WirelessUI;
//using Honeywell.ProcessSolutions.Wireless.PluginFramework.Utility.UIControl;
//using Honeywell.WirelessTool.P2PConfiguration.Business;
using ToolFramework;
//using PlanningEditorInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL;
using Honeywell.WirelessTool.DiagnosticView;
using System.Reflection;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.P2P;
//using Honeywell.WirelessTool.WirelessPlugin.NetworkView.UI;
//using Honeywell.WirelessTool.BackgroundScan;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.PAL.LiveEvents;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.BAL;


namespace Honeywell.WirelessTool.WirelessPlugin
{
    public partial class ScanForm : CustomWindow
    {
        /// <summary>
        /// This is a delegate for Adding entities to the parent safely for multithreading purpose.
        /// </summary>
        /// <param name="entChild"></param>
        /// <param name="entParent"></param>
        public void AddToParent_ToAvoidCrossThreading(Entity entChild, Entity entParent)
        {
            // Marshals onto the UI thread with a blocking Invoke. The re-entered call then sees
            // InvokeRequired false and takes the second branch. Any exception, including one from
            // Invoke itself, is swallowed, so the caller never learns that an add failed.
            try
            {
                if (this.InvokeRequired)
                {
                    AddToParent_ToAvoidCrossThreading_Callback del = new AddToParent_ToAvoidCrossThreading_Callback(AddToParent_ToAvoidCrossThreading);
                    this.Invoke(del, new object[] { entChild, entParent });
                }
                else if ((WirelessPlugin.objDiagnosticPlugin != null) && (WirelessPlugin.objDiagnosticPlugin.m_objIProjectMgr != null))
                {
                    // Skipped without notice when the diagnostics plugin or its project manager is
                    // not set up yet.
                    WirelessPlugin.objDiagnosticPlugin.m_objIProjectMgr.AddToParent(entChild, entParent);
                }
            }
            catch { }
        }

        /// <summary>
        /// This is a delegate for selectings entities safely for multithreading purpose.
        /// </summary>
        /// <param name="entToBeSelected"></param>
        public void SelectEntity_ToAvoidCrossThreading(Entity entToBeSelected)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        WirelessPlugin.objDiagnosticPlugin.SelectEntity(entToBeSelected);
                    }));
                }
            }
            catch { }
        }

        /// <summary>
        /// This is a delegate for Setting entities properties to the parent safely for multithreading purpose.
        /// </summary>
        /// <param name="ent"></param>
        public void SetProperty_ToAvoidCrossThreading(Entity ent, string strPropertyName, string strPropertyValue)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    SetProperty_ToAvoidCrossThreading_Callback del = new SetProperty_ToAvoidCrossThreading_Callback(SetProperty_ToAvoidCrossThreading);
                    this.Invoke(del, new object[] { ent, strPropertyName, strPropertyValue });
                }
                else
                {
                    // Every property value set through here is also tried as shape coordinates in
                    // the inner block.
                    ent.SetPropertyValue(strPropertyName, strPropertyValue);
                    try
                    {
                        //Set the shape coordinates
                        string[] strCoordinates = strPropertyValue.Split(',');
                        // Only the first two comma-separated fields are used. "120.5,80" moves the
                        // shape to X 120.5, Y 80, and "1,2,3" moves it to 1, 2. double.Parse
                        // follows the current culture's decimal separator. A value with fewer than
                        // two fields or a non-numeric field throws and is ignored, so the property
                        // stays set and the shape does not move.
                        double dShapeX = double.Parse(strCoordinates[0]);
                        double dShapeY = double.Parse(strCoordinates[1]);
                        WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetShapeCoordinates(ent, dShapeX, dShapeY);
                    }
                    catch { }
                }
            }
            catch { }
        }

        /// <summary>
        /// This is a delegate for Removing entities safely for multithreading purpose.
        /// </summary>
        /// <param name="entToBeRemoved"></param>
        public void RemoveEntity_ToAvoidCrossThreading(Entity entToBeRemoved)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    RemoveEntity_ToAvoidCrossThreading_Callback del = new RemoveEntity_ToAvoidCrossThreading_Callback(RemoveEntity_ToAvoidCrossThreading);
                    this.Invoke(del, new object[] { entToBeRemoved });
                }
                else if ((WirelessPlugin.objDiagnosticPlugin != null) && (WirelessPlugin.objDiagnosticPlugin.entCurrentNetworkTopology != null) && (WirelessPlugin.objDiagnosticPlugin.entCurrentNetworkTopology.EntityCollection != null))
                {
                    // Drawing removal and collection removal have separate try blocks. A failure
                    // deleting the shape still lets the entity leave the topology collection.
                    try
                    {
                        WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.DeleteEntity(entToBeRemoved);                       
                    }
                    catch { }
                    try
                    {
                        WirelessPlugin.objDiagnosticPlugin.entCurrentNetworkTopology.EntityCollection.Remove(entToBeRemoved);
                    }
                    catch { }
                }
            }
            catch { }
        }
        /// <summary>
        /// This function will be dispatched on the main thread
        /// </summary>
        /// <param str="arg1"></param>
        public void mHandler_fillNodeDetailsInGrids()
        {
            // Marshals the grid refresh onto the UI thread. Errors are swallowed, so a worker
            // thread never sees them.
            try
            {
                if (this.InvokeRequired)
                {
                    fillGridFromSiteSurveyfillGridSiteSurvey del = new fillGridFromSiteSurveyfillGridSiteSurvey(mHandler_fillNodeDetailsInGrids);
                    this.Invoke(del);
                }
                else
                {
                    fillDataGrid();
                }
            }
            catch (System.Exception)
            { }
        }

        /// <summary>
        /// This function starts live events and enables the grid and related controls.
        /// </summary>
        /// <param str="arg"></param>
        private void changeStateForScan(bool bFlag)
        {
            try
            {
                if (this.InvokeRequired)
                {
                    // Re-enters on the UI thread so the cursor and button image are changed there.
                    changeStateForScanCallback del = new changeStateForScanCallback(changeStateForScan);
                    this.Invoke(del, new object[] { bFlag });
                }
                else
                {
                    this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
                    if (bFlag)
                    {
                        // When live events are not running yet, this only clears the stopped flag
                        // and sets the state. The scan command goes to the device only when live
                        // events are already active.
                        if (!(SerialCommLayer.IsLiveEventsActive))
                        {
                            //Set this flag to false, otherwise it will prevent starting of live events
                            bISScanStoppedIn = false;
                            setScanState(true);
                            // Image index 0 marks scan on and index 1 marks scan off.
                            btnScanOn.Image = imageList4.Images[0];
                        }
                        else
                        {
                            this.switchScanCommand(true);
                            setScanState(true);
                            btnScanOn.Image = imageList4.Images[0];
                        }
                    }
                    else
                    {
                        //Bypass setting scan off flag if it is stopped because of switching page to mesh config.
                        if ((SerialCommLayer.IsLiveEventsActive))
                        {
                            // Turning scan off does nothing unless live events are active.
                            setScanState(false);
                            if (!bIsImCompatiableScannOff)
                            {
                                //Handle if USB is disconnected while being at mesh configuration
                                //in such case user should not be able to scan on when he comes back t diagnostics
                                bISScanStoppedIn = true;
                            }
                            btnScanOn.Image = imageList4.Images[1];
                        }
                    }
                }
            }
            catch (System.Exception)
            { }
        }
        /// <summary>
        /// This function is used to turn scanning ON and OFF.
        /// </summary>
        /// <param str="sender"></param>
        /// <param str="e"></param>
        private void chkScanOn_Click(object sender, EventArgs e)
        {
           
        }
        /// <summary>
        /// This function pings the communication layer to check whether USB is connected or not.
        /// </summary>
        /// <param str="arg"></param>
        public bool verifyIfUSBIsConnected()
        {
            // Opening the port is the connectivity test, so on success the port is left open. Any
            // exception counts as not connected.
            try
            {
                if (m_objCommMgrLocal.OpenPort() == EResult.E_SUCCESS)
                {
                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Shows or closes the disconnection dialog on the UI thread. Both actions are suppressed
        /// while the adapter is held in bootloader mode, so the disconnect and reconnect it goes
        /// through during a firmware update raise no dialog.
        /// </summary>
        private void ShowUSBMessage(bool bDisConnected)
        {
            if (this.InvokeRequired)
            {
                ShowUSBMessage_Delegate del = new ShowUSBMessage_Delegate(ShowUSBMessage);
                this.Invoke(del, new object[] { bDisConnected });
            }
            else
            {
                try
                {
                    if (bDisConnected)
                    {
                        if (!bIsUSBKeptInBootloader)
                        {
                            //For 5100 there is anti jam algo that was affecting switching fast between application and boot loader
                            //Only Display message if no message is being displayed
                            if (!bMessageDisplayed)
                            {
                                // The flag is set before ShowDialog, which blocks until the dialog
                                // closes. A disconnect arriving meanwhile only refreshes the
                                // out-of-range data and does not stack a second dialog.
                                bMessageDisplayed = true;

                                fillDataInOutOFRange();

                                objUSBDisconnection = new USBDisconnection();
                                objUSBDisconnection.ShowDialog(WirelessPlugin.objScanForm);
                                //Set the flag to false after the message box is closed
                                bMessageDisplayed = false;
                            }
                            else
                            {
                                fillDataInOutOFRange();
                            }
                        }
                    }
                    else
                    {
                        //For 5100 there is anti jam algo that was affecting switching fast between application and boot loader
                        //Only close message if any message is being displayed
                        //The flag being set to true in if loop above at the same instance will not be set to false hence the below if condition
                        //is true.
                        if (!bIsUSBKeptInBootloader && bMessageDisplayed && objUSBDisconnection != null)
                        {
                            // Closing the modal dialog lets the ShowDialog call above return and
                            // clear bMessageDisplayed.
                            objUSBDisconnection.Close();
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Errors are only kept in strErrorLog, and the caller is not told.
                    strErrorLog = ex.Message;
                }
            }
        }

        /// <summary>
        /// Handles adapter connect and disconnect events. iConnectCounter and iDisconnectCount make
        /// each transition handled once. A connect clears iDisconnectCount, and a disconnect
        /// handled outside a firmware update clears iConnectCounter, so repeated events of the same
        /// kind return early.
        /// </summary>
        void m_objCommMgrLocal_EventUSBAdapterConnectivityDataReceivedEventHandler(object sender, USBAdapterConnectivityDataReceivedEventArgs e)
        {
           WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "m_objCommMgrLocal_EventUSBAdapterConnectivityDataReceivedEventHandler");
           WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(),enmExceptionType.Information, "e.USBStatusMessage" + e.USBStatusMessage);
           WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "e.USBConnectionStatus" + e.USBConnectionStatus.ToString());

           // Runs before the closing check, so the diagnostics plugin is created even while a
           // project is closing.
           if (WirelessPlugin.objDiagnosticPlugin == null)
           {
               WirelessPlugin.dlgInitializeDiagnosticsPlugin();
           }
            
            //Block if closing the project
            if (bisClosingTheProject)
            {
                WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "***************** bisClosingTheProject **************");
                return;
            }
            //if new station generate tha event again and again and later create the station again and again
            if (e.USBConnectionStatus == true)
            {
                WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "e.USBStatusMessage-----------" + e.USBStatusMessage);
                WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "e.USBConnectionStatus--------------" + e.USBConnectionStatus.ToString());
                //Condition added to avoid multiple events
                //while operations are being performed. Counter is used depicting incremental value of this event
                if (iConnectCounter > 0)
                {
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "***************** iConnectCounter **************");
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "---------------------iConnectCounter-------------" + iConnectCounter.ToString());
                    return;
                }
                WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, " iConnectCounter+++++++" + iConnectCounter.ToString());
                // Incremented before any step that can return. A failure below therefore still
                // blocks later connect events until a disconnect resets the counter.
                iConnectCounter++;
                //Message display flag is being kept as false before trying to open the port
                //to discover intermittent problems and also to avoid missing intermediate message.
                if (bMessageDisplayed)
                {
                    // Any open disconnection dialog is dismissed before the port is touched.
                    showUSBDisconnectionMessage(false);
                    bMessageDisplayed = false;
                }

                if (m_objCommMgrLocal != null)
                {
                 // Read before the checkbox update below.
                 iPowerModeValue = m_objCommMgrLocal.getPowerMode();
                }

            

                ChangeStatusOfScanCheckboxBasedOnUSBStatus(true);

                if (!bIsUSBFirmwareUpdate)
                {
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "***************** !bIsUSBFirmwareUpdate **************");
                    // Outside a firmware update, a fresh CommManager replaces the old one, which
                    // lets the port go first. During an update the existing instance is kept and
                    // initialized again.
                    ((ICommManager)sender).DisposePhyLayer();
                    WirelessPlugin.m_objICommManager = new CommManager();
                    
                }

                ComCustomParam objParam = new ComCustomParam();
                if (WirelessPlugin.m_objICommManager.Initialize(objParam) != EResult.E_SUCCESS)
                {
                    // Returning here skips clearing bIsUSBKeptInBootloader, so a firmware update
                    // waiting on that flag keeps waiting until its own retry limit.
                    return;
                }
                SetCommManagerProperties(WirelessPlugin.m_objICommManager);
                udtLiveEventsManager = new LiveEventsManager(m_objCommMgrLocal);
              
                //in case of firmware update after pressing ok or cancel button in scan form we get this event, at that time
                //we are changing value of bIsUSBKeptInBootloader so resetting this value is required
                if (bIsUSBFirmwareUpdate)
                {
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "bIsUSBKeptInBootloader = false");
                    // This releases the wait loop in firmwareUpdateScanObject, which spins while
                    // the flag is true.
                    bIsUSBKeptInBootloader = false;
                }
              
                if (!bIsUSBFirmwareUpdate)
                {
                    // Same start value as the one set on disconnect.
                    iNumberOfScans = -2;
                    if (!B_USB_Detected)
                    {
                        B_USB_Detected = true;
                    }
                }
                bIfUSBRemoved = false;
                iDisconnectCount = 0;
                if (m_objCommMgrLocal != null)
                {
                    // Cleared on both connect and disconnect.
                    m_objCommMgrLocal.HYBERMODE_CHANGED = 0;
                }
            }
            else
            {
                //Call following only for startup. When application starts, config manager is initialized, this code
                //resets the value of bIsUSBKeptInBootloader to false, this creates an issue - FW update alert messages
                // gets dispalyed
                if (!bIsUSBFirmwareUpdate)
                    {
                    //Condition added to prevent disconnect if it has already
                    //already disconnect. Counter is to keep track of incremental value of this event.
                    if (iDisconnectCount > 0)
                    {
                        // Repeated disconnects stop here, before the cache clearing further down.
                        return;
                    }
                    iDisconnectCount++;

                    readFlag = false;
                    iNumberOfScans = -2;
                    if (m_objCommMgrLocal != null)
                    {
                    // Read before DisposePhyLayer below, and this value decides which message is
                    // shown.
                    iPowerModeValue = m_objCommMgrLocal.getPowerMode();
                    }
                    bIfUSBRemoved = true;
                    // Live events are marked inactive before the physical layer is disposed.
                    SerialCommLayer.IsLiveEventsActive = false;
                    if (m_objCommMgrLocal != null)
                    {
                        m_objCommMgrLocal.DisposePhyLayer();
                    }
                    B_USB_Detected = false;
                    //show msgbox unless disconnect happened in the middle of performing configuration because
                    //in this case appropriate error will be shown other wise this message will also be displayed upon trying to perform configuration
                    if (iPowerModeValue != 0)
                    {

                        fillDataInOutOFRange();
                    }
                    //Changing status of scan check box
                    ChangeStatusOfScanCheckboxBasedOnUSBStatus(false);
                    //flag introduced to properly turn off scan checkbox later if it is off when communicator hibernates
                    //this flag will be set to false only when the scan is turned off on communicator.
                    bIsUSBInDiagnostics = isDiagnosticWithLiveEvents();

                    // With power mode 0, the disconnection dialog is raised instead of the
                    // out-of-range refresh above.
                    if (iPowerModeValue == 0)
                    {
                        bUSBRmovedInDiagnostics = true;
                        showUSBDisconnectionMessage(true);
                    }
                    // Lets the next connect event be handled.
                    iConnectCounter = 0;

                    if (m_objCommMgrLocal != null)
                    {
                        
                        m_objCommMgrLocal.HYBERMODE_CHANGED = 0;
                    }
                    
                }
            //Clear cache maintained as soon as usb adaptor does down
            //This is to avoid using stale data at places like configuration
            // for such scenarios like fw update portal is auto launched upon usb connect
            //next time user removes and plugs back usb do not load data from cache but
            //freshly load it.
            try
            {
                // Runs for the first disconnect and for every disconnect during a firmware update.
                // Version data is then read afresh from the adapter after it reconnects.
                strToolsVersionFromUSB = string.Empty;
                strUSBBLBuildNumber = string.Empty;
                strUSBBuildNumber = string.Empty;
                wNodeAdapterGloabel.strHardwareVersion = string.Empty;
                wNodeAdapterGloabel.strSoftwareVersion = string.Empty;
                WirelessPlugin.bIsUSBWasNotCompatibale = false;
            }
            catch
            {
                strErrorLog = string.Empty;
            }
                    

            }
            }

        /// <summary>
        /// This function switches the scan checkbox to OFF
        /// </summary>
        public void CheckOrUncheckScan()
        {
            try
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new MethodInvoker(delegate()
                    {
                        enableDisaableControls(false);
                        btnScanOn.Image = imageList4.Images[1];
                        setScanState(false);
                    }));
                }
            }
            catch
            {
            }
        }
        #region Functions which are used customized to our plugin

        /// <summary>
        /// This is a function to update the firmware.
        /// </summary>
        /// <param str="arg"></param>
        public int firmwareUpdateScanObject(WirelessNode wNode, string strFilename, bool bIsSLCFile, Version newFirmwareVersion, bool bIsBootloader)
        {
            // Runs on the worker thread. The steps run in order: bootloader mode, shared key,
            // selection (handheld types only), erase, download, launch, then key reset. Returns 0
            // on success and -1 for a missing node or general failure. Returns -111 when
            // bIsFirmwareUpdateProgress turns false, -102 when setting the key fails, and -101
            // when erase fails after retries. Returns -100 as passed on from download, -99 when
            // launch fails and -103 when the key reset fails. Any exception returns -1.
            try
            {
                if ((wNode == null) || (wNode.SerialNo.Length == 0))
                {
                    return -1;
                }
                // -5 marks a step that was not run. The checks below accept it as well as 0.
                int iReturnValue = -5;
                int iReturnValue_PLB = -5;

                //We should not try if firmware update is cancelled before changing mode to boot loader
                if (!WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress)
                {
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "bIsFirmwareUpdateProgress is False");
                    return -111;
                }

                // A node already in bootloader mode keeps iReturnValue_PLB at -5, which counts as
                // success at the check below.
                if (wNode.State != NodeState.LiveInBootLoaderMode)
                {

                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "PlaceInBootloaderMode");
                    iReturnValue_PLB = putInBootLoaderMode(wNode);
                }

                //22/9/2013
                if (iReturnValue_PLB == -1 && wNode.Type == NodeType.USB_ADAPTER)                
                {
                    bIsUSBKeptInBootloader = true;
                }

                if (wNode.Type == NodeType.USB_ADAPTER)
                {
                  
                    int iRetries = 0;
                    // During a firmware update, the connect event handler clears this flag once
                    // the adapter reappears. iRetries reaches 150 on the 150th pass, so the loop
                    // makes at most 149 sleeps of 300 ms, about 44.7 s, before returning -1.
                    while (bIsUSBKeptInBootloader)
                    {
                        iRetries++;
                        if (iRetries < 150)
                        {
                            //waiting 45 sec for the event to be fired
                            System.Threading.Thread.Sleep(300);
                            Application.DoEvents();
                        }
                        else
                        {
                            WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "Self Return in elapses retries");
                            return -1;
                        }
                    }

                    if (!bIsUSBKeptInBootloader)//If false i.e. event fired means port was re- opened
                    {
                        // For the adapter, any bootloader result ends as 0 once the flag is clear.
                        // Only the timeout or a failed port open stops it here.
                        iReturnValue_PLB = 0;
                        WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "open port");
                        if (m_objCommMgrLocal.OpenPort() != EResult.USBINBootLoader)
                        {
                            return -1;
                        }
                    }
                    
                }

                //if returned -1(fail), just return -1, never continue with select command or erase command etc
                if (iReturnValue_PLB != 0 && iReturnValue_PLB != -5)
                {
                    return -1;
                }

                // The key is set only for non-adapter nodes when the active region code equals
                // I_NA_REGION_CODE. The same condition guards the reset after launch.
                if (wNode.Type != NodeType.USB_ADAPTER && WirelessPlugin.GetActiveRegionCode() == ToolGlobals.I_NA_REGION_CODE)
                {
                    iReturnValue = SetUSBAdaptorKey(wNode);
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "SetUSBAdaptorKey");
                    if (iReturnValue != 0)
                    {               
                        WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "SetUSBAdaptorKeyError-ReturnVal:" + iReturnValue);
                        return -102;
                    }
                }

                //Firmware update cancel must be checked before going ahead to select, erase and download app code
                if (!WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress)
                {
                    return -111;
                }
                //FU6.2
                if ((wNode.Type == NodeType.FSIO_HANDHELD) || (wNode.Type == NodeType.FSIO_HANDHELD_IS))
                {
                    iReturnValue = selectionRequest(wNode, bIsSLCFile);
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "SelectionCommand");
                    //retrying up to 2 more times, 1 s apart
                    if (iReturnValue != 0)
                    {       
                        for (int i = 0; i < 2; i++)
                        {
                            System.Threading.Thread.Sleep(1000);
                            iReturnValue = selectionRequest(wNode, bIsSLCFile);
                            if (i == 0)
                            {
                                if (iReturnValue == 0)
                                {
                                    //success so breaking
                                    break;
                                }                  
                            }                            
                        }
                    }
                }


                // This also catches a handheld whose selection still failed after retries. Other
                // nodes reach here with -5, or with 0 from the key step.
                if (iReturnValue != -5 && iReturnValue != 0)
                {
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "SelectionCommandError-ReturnVal:" + iReturnValue);
                    return -1;
                }
                
                if (!WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress)
                {
                    return -111;
                }
                // Erase runs for every node type. Only non-adapter nodes get the retries and the
                // -101 result.
                iReturnValue = eraseAppCode(wNode, bIsSLCFile);
                WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "EraseAppCode");
                //FU6.2 retry for erase app code as it is most commonly failing command
                if (iReturnValue != 0 && wNode.Type != NodeType.USB_ADAPTER)
                {
                    //retrying for 2 times after 1 s
                    for (int i = 0; i < 2; i++)
                    {
                        System.Threading.Thread.Sleep(1000);
                        // A failure on the second retry returns -101. Success on either retry
                        // breaks out.
                        iReturnValue = eraseAppCode(wNode, bIsSLCFile);
                        if (iReturnValue != 0 && i == 1)
                        {
                            WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "EraseAppCodeError-ReturnVal:" + iReturnValue);
                            return -101;
                        }
                        if (iReturnValue == 0)
                        {
                            //success so breaking
                            break;
                        }
                    }
                }


                if (wNode.Type != NodeType.USB_ADAPTER)
                {
                    iReturnValue = downloadAppCode(wNode, strFilename, bIsSLCFile, newFirmwareVersion, bIsBootloader);
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "DownloadAppCode");
                    if (iReturnValue != 0)
                    {
                        WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "DownloadAppCodeError-ReturnVal:" + iReturnValue);
                        if (iReturnValue == -100)
                        {
                            return -100;
                        }
                        else if(iReturnValue==-111)
                        {
                            //20/8/2013-6379
                            // The cancelelation have happned, have to wait
                            //till the bootloader num is known
                            System.Threading.Thread.Sleep(2500);
                            return -111;
                        }
                        return -1;
                    }
                }
                else
                {
                    //wait for 5 sec before sending firmwareupdate for usb
                    System.Threading.Thread.Sleep(5000);
                    iReturnValue = downloadAppCodeUSB(wNode, strFilename, newFirmwareVersion);
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "DownloadAppCodeUSB");
                    if (iReturnValue != 0)
                    {
                        WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "DownloadAppCodeUSBError-ReturnVal:" + iReturnValue);
                        if (iReturnValue == -100)
                            return -100;
                        else if (iReturnValue == -111)
                        {
                            //20/8/2013-6379
                            //The cancelelation have happned, have to wait
                            //till the bootloader num is known
                            System.Threading.Thread.Sleep(2500);
                            return -111;
                        }
                        
                        return -1;
                    }
                }

                //if user is okay to cance firmware update progress, the firmware update progress flag would be false
                //and the code should not send firmware packets to device
                if (!WirelessPlugin.objScanForm.bIsFirmwareUpdateProgress)
                {
                    return -111;
                }
                System.Threading.Thread.Sleep(2000);
                iReturnValue = launchAppCode(wNode);
                WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "LaunchAppCode");
                //Wait for 8 seconds after sending launch command to usb boot loader, this is to allow time to reset.
                //No packet should be sent to usb bootloader until the usb reset otherwise retries are being used based upon the port is closed event
                //which may mess up the communication. So instead wait for 8 seconds, reset commmanager and open the port.
                //closing the port after 8s enhancement - port is closed after the launch and the port will be opened after a certain period so
                // that USBC has launched the application and running by then.
                if (iReturnValue == 0 && wNode.Type == NodeType.USB_ADAPTER)
                {
                    //port may take few MS to
                    //close on receiving SUCCESFULL response to LAUNCH command, hence doing port
                    //close here
                    m_objCommMgrLocal.ClosePort();
                    // The 8 s wait happens with the port closed, and this method sends the adapter
                    // no further packets after the launch.
                    System.Threading.Thread.Sleep(8000);
                }
                if (iReturnValue != 0)
                {
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "LaunchAppCodeError-ReturnVal:" + iReturnValue);
                    return -99;
                }

                // Reached only when every step succeeded. Returns taken after the key was set skip
                // this reset.
                if (wNode.Type != NodeType.USB_ADAPTER && WirelessPlugin.GetActiveRegionCode() == ToolGlobals.I_NA_REGION_CODE)
                {
                    iReturnValue = ResetUSBAdaptorKey(wNode);
                    WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "ResetUSBAdaptorKey");
                    if (iReturnValue != 0)
                    {
                        WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "ResetUSBAdaptorKeyError-ReturnVal:" + iReturnValue);
                        return -103;
                    }
                }
                return 0;
            }
            catch(System.Exception)
            {
                WirelessPlugin.Log("firmwareupgrade", "firmwareupgrade", new Exception(), enmExceptionType.Information, "ExceptionInFirmwareUpdate");
                return -1;
            }
            
        }

        private void backgroundWorker2_DoWork(object sender, DoWorkEventArgs e)
        {
            // Inputs come from the fields set by firmwareUpdate, and the result goes back through
            // iReturnValueForUpdate.
            iReturnValueForUpdate = firmwareUpdateScanObject(wNodeFirmwareUpdate,strFirmwareFileName,bIsSLCFileForFirmwareUpdate,newFirmwareVersionForUpdate,bIsBootloader);
        }

        private void backgroundWorker2_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
           
        }

        private void backgroundWorker2_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if ((e.Error == null) && (backgroundWorker2.CancellationPending))
            {
                backgroundWorker2.CancelAsync();
            }
        }
        /// <summary>
        /// This function provides the interface for firmware Update
        /// </summary>
        /// <param name="wNode"></param>
        /// <param name="strFilename"></param>
        /// <param name="bIsSLCFile"></param>
        /// <param name="newFVersionForUpdate"></param>
        /// <param name="bBootloader"></param>
        /// <returns></returns>
        public int firmwareUpdate(WirelessNode wNode, string strFilename, bool bIsSLCFile, Version newFVersionForUpdate, bool bBootloader)
        {
            // Blocking entry point for a firmware update. The work runs on backgroundWorker2 while
            // this thread pumps messages, so the UI stays responsive and Invoke calls from the
            // worker can be served.
            try
            {
                if ((wNode == null) || (wNode.SerialNo.Length == 0))
                {
                    return -1;
                }
                // These fields must be set before RunWorkerAsync, because DoWork reads them.
                newFirmwareVersionForUpdate = newFVersionForUpdate;
                bIsBootloader = bBootloader;
                wNodeFirmwareUpdate = wNode;
                strFirmwareFileName = strFilename;
                //Just before firmware update, fill the icons and  set it to sync pending, will later be corrected when sync is completed
                if (wNodeFirmwareUpdate.Type == NodeType.USB_ADAPTER)
                {
                    fillDataInOutOFRange();
                }

                bIsSLCFileForFirmwareUpdate = bIsSLCFile;
                // RunWorkerAsync throws if the worker is still busy, and the catch then returns
                // -1.
                backgroundWorker2.RunWorkerAsync();
                while (backgroundWorker2.IsBusy)
                {
                   Application.DoEvents();
                }
                backgroundWorker2.CancelAsync();
                while (backgroundWorker1.CancellationPending)
                {
                   Application.DoEvents();
                }
                // Holds whatever the worker stored.
                return iReturnValueForUpdate; ;
            }
            catch (System.Exception)
            {
                return -1;
            }
        }

        /// <summary>
        /// This is a function to request a device to be placed in BootLoader Mode.
        /// </summary>
        /// <param str="arg"></param>
        private int putInBootLoaderMode(WirelessNode wNode)
        {
            // Sends PUT_IN_BOOTLOADER_MODE to the adapter and REQUEST_BOOTLOADER to other nodes.
            // Returns 0 for replies matched below as accepted and -1 for those matched as failures
            // or on any exception. Returns -2 for any other reply and -3 if sending fails.
            try
            {
                WirelessPacket sendPacket = new WirelessPacket();
                if (wNode.Type == NodeType.USB_ADAPTER)
                {
                    sendPacket.MessageType = MessageType.PUT_IN_BOOTLOADER_MODE;
                }
                else
                {
                    sendPacket.MessageType = MessageType.REQUEST_BOOTLOADER;
                }
                sendPacket.SerialNo = wNode.SerialNo;
                sendPacket.NodeType = wNode.Type;

                if (wNode.Type != NodeType.USB_ADAPTER)
                {
                    // A node without an RF bootloader version, or below verFirmwareVersion_4_0,
                    // gets no payload. A version string that Version cannot parse throws and ends
                    // in the catch with -1.
                    Version verFirmware = null;
                    if (string.IsNullOrEmpty(wNode.strRFBootLoaderVersion) == false)
                    {
                        verFirmware = new Version(wNode.strRFBootLoaderVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero);
                    }
                    if ((wNode != null) && (object.ReferenceEquals(verFirmware, null) == false) && (verFirmware.CompareTo(ToolGlobals.verFirmwareVersion_4_0) >= 0))
                    {
                        List<byte> lstPayload = new List<byte>();
                        // A new key is generated and stored on the node here. SetUSBAdaptorKey
                        // reads AESKey16Byte from the node it looks up by serial number.
                        wNode.AESKey16Byte = objSysConfigManager.GenerateHex(16);
                        // Two hex characters make one byte, so "0A1B" gives 0x0A, 0x1B. An
                        // odd-length string throws at Substring.
                        for (int iIndex = 0; iIndex < wNode.AESKey16Byte.Length; iIndex = iIndex + 2)
                        {
                            lstPayload.Add(Convert.ToByte(wNode.AESKey16Byte.Substring(iIndex, 2), 16));
                        }
                        sendPacket.Payload = BytesEncryptionDecryption.EncryptBytes(lstPayload.ToArray());
                    }
                }

                List<WirelessPacket> recievePacketCollection = new List<WirelessPacket>();
                EResult eRetVal = m_objCommMgrLocal.SendPacket(sendPacket, 300, 600, 10, out recievePacketCollection, DiagnosticParsing.ParseNetworkTopologyMetadata);
                if (eRetVal != EResult.E_SUCCESS)
                {
                    return -3;
                }

                if (eRetVal == EResult.E_SUCCESS)
                {
                    // Replies are checked in this order. More than one packet with the second
                    // payload's first byte 1 is success. A single packet with first byte 1 gives
                    // -1. A single packet with a 9-byte payload whose byte 7 is 1 is success. A
                    // first packet whose first byte is 2 gives -1. A null payload in the first or
                    // last check throws and returns -1.
                    if (recievePacketCollection != null && recievePacketCollection.Count > 1 && recievePacketCollection[1].Payload[0] == 1)
                    {
                        //23/9/2013
                        if (wNode.Type == NodeType.USB_ADAPTER)
                        {
                            // Makes firmwareUpdateScanObject wait for the adapter to reconnect.
                            bIsUSBKeptInBootloader = true;
                        }
                        return 0;
                    }
                    else if (recievePacketCollection != null && recievePacketCollection.Count == 1 && recievePacketCollection[0].Payload != null)
                    {
                        if (recievePacketCollection[0].Payload[0] == 1)
                        {
                            return -1;
                        }

                        if (recievePacketCollection[0].Payload.Length == 9 && recievePacketCollection[0].Payload[7] == 1)
                        {
                            return 0;
                        }

                    }
                    else if (recievePacketCollection != null && recievePacketCollection.Count > 0 && recievePacketCollection[0].Payload[0] == 2)
                    {
                        return -1;
                    }
                }
                return -2;
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// This is a function to set the key of the USB Adapter.
        /// </summary>
        /// <param str="arg"></param>
        private int SetUSBAdaptorKey(WirelessNode wNode)
        {
            // Turns scan on for 10 s and off again, then looks the node up by serial number.
            // Returns -1 if it is not found.
            try
            {
                WirelessPacket sendPacket = new WirelessPacket();
                sendPacket.MessageType = MessageType.SHARED_KEY_REQUEST;
                sendPacket.SerialNo = wNode.SerialNo;
                sendPacket.NodeType = wNode.Type;
                List<byte> lstPayload = new List<byte>();
                Version verFirmware = null;

                WirelessPlugin.objScanForm.scanOffON(true);
                System.Threading.Thread.Sleep(10000);
                WirelessPlugin.objScanForm.scanOffON(false);

                // Replaces the caller's node with the one from the scan results. Its bootloader
                // version, not the caller's, picks the key format.
                wNode = WirelessPlugin.objScanForm.giveWirelessNode(sendPacket.SerialNo);
                
                if (wNode == null)
                {
                    return -1;
                }

                if (string.IsNullOrEmpty(wNode.strRFBootLoaderVersion) == false)
                {
                    verFirmware = new Version(wNode.strRFBootLoaderVersion + ToolGlobals.strDotDelimiter + ToolGlobals.strZero);
                }

                if ((wNode != null) && (object.ReferenceEquals(verFirmware, null) == false) && (verFirmware.CompareTo(ToolGlobals.verFirmwareVersion_4_0) >= 0))
                {
                    // The payload starts with 1 (Convert.ToByte(true)) and continues with the key
                    // bytes.
                    lstPayload.Add(Convert.ToByte(true));
                    if (wNode.AESKey16Byte == null)
                    {
                        // A node with no generated key falls back to the default key for 4.0 and
                        // later.
                        lstPayload.AddRange(ToolGlobals.sharedDefaultKeyForFirmwareVersion_4_0_AndAbove);
                    }
                    else
                    {
                        for (int iIndex = 0; iIndex < wNode.AESKey16Byte.Length; iIndex = iIndex + 2)                    
                        {
                            lstPayload.Add(Convert.ToByte(wNode.AESKey16Byte.Substring(iIndex, 2), 16));
                        }
                    }
                    sendPacket.Payload = lstPayload.ToArray();
                }
                else
                {
                    // Older or unknown bootloader versions get the pre-4.0 default key.
                    lstPayload.Add(Convert.ToByte(true));
                    lstPayload.AddRange(ToolGlobals.sharedDefaultKeyForFirmwareVersion_4_0_Below);
                    sendPacket.Payload = lstPayload.ToArray();
                }
                
                
                if (m_objCommMgrLocal.SendPacket(sendPacket) == EResult.E_SUCCESS)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            catch ( System.Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// This is a function to reset the key of the USB Adapter.
        /// </summary>
        /// <returns></returns>
        private int ResetUSBAdaptorKey(WirelessNode wNode)
        {
            try
            {
                WirelessPacket sendPacket = new WirelessPacket();
                sendPacket.MessageType = MessageType.SHARED_KEY_REQUEST;
                sendPacket.SerialNo = wNode.SerialNo;
                sendPacket.NodeType = wNode.Type;
                List<byte> lstPayload = new List<byte>();
                // The whole payload is a single byte 0 (Convert.ToByte(false)). The set request
                // starts with 1 instead.
                lstPayload.Add(Convert.ToByte(false));              
                sendPacket.Payload = lstPayload.ToArray();
                

                if (m_objCommMgrLocal.SendPacket(sendPacket) == EResult.E_SUCCESS)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            catch
            {
                return -1;
            }
        }
        /// <summary>
        /// This is a function to create Wireless Packet.
        /// </summary>
        /// <param str="arg"></param>
        /// <returns></returns>
        private WirelessPacket fillWirelesspacket(WirelessNode wNode)
        {
            // Returns null for no node, and scanOffON passes that on to fillPacketForScan.
            if (wNode == null)
            {
                return null;
            }
            // The type is always FSIO_HANDHELD and the payload is the single byte 1, whatever the
            // node's own type. MessageType is left at its default.
            WirelessPacket packTemp = new WirelessPacket()
            {
                NodeType = NodeType.FSIO_HANDHELD,
                SerialNo = wNode.SerialNo,
                Payload = new byte[1],
            };
            packTemp.Payload[0] = 1;
            return packTemp;
        }

        /// <summary>
        /// This function is to turn scan check box ON and OFF.
        /// </summary>
        /// <param name="bFlag"></param>
        public void scanOffON(bool bFlag)
        {
            
            // Without a detailed topology, a null packet is handed to fillPacketForScan.
            if (WirelessPlugin.objNetworkTopologyDetailed == null)
            {
                fillPacketForScan(null);
            }
            else
            {
                WirelessPacket sendPacket = new WirelessPacket();
                bool bIsGatewaySerialNumberChanged = false;

                // When the node selected on the communicator differs from the gateway of the last
                // retrieved topology, the packet targets that gateway instead. Both serial numbers
                // must be non-empty for this to apply.
                if (WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator != null && WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo != System.String.Empty && strGatewaySerialNumberOfLastRetrievedTopology != System.String.Empty && WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator.SerialNo != strGatewaySerialNumberOfLastRetrievedTopology)
                {
                    sendPacket.SerialNo = strGatewaySerialNumberOfLastRetrievedTopology;
                    bIsGatewaySerialNumberChanged = true;
                }
                if (bIsGatewaySerialNumberChanged)
                {
                    // Same type and payload that fillWirelesspacket builds.
                    sendPacket.NodeType = NodeType.FSIO_HANDHELD;
                    sendPacket.Payload = new byte[1];
                    sendPacket.Payload[0] = 1;
                    fillPacketForScan(sendPacket);
                }
                else
                {
                    WirelessPacket pack = fillWirelesspacket(WirelessPlugin.objNetworkTopologyDetailed.objWirelessNodeSelectedOnCommunicator);
                    fillPacketForScan(pack);
                }
            }

            // Runs on every path, after the packet has been prepared.
            switchEventScan(bFlag);
        }

        #endregion

    }
}
