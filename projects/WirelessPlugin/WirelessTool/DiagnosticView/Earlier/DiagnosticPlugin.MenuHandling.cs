// In this build only the members that DiagnosticView lacks are compiled from this file; the others repeat DiagnosticView members or cannot compile here (README), and stay out under #if DIAGNOSTICVIEW_EARLIER.
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;


using ToolFramework;
using Honeywell.Aegis.Docking;

//using ALTASLib;
using Excel = Microsoft.Office.Interop.Excel;



//using PlanMonEditor;

using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using System.Windows.Forms;


namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region Form Methods

        /// <summary>
        /// Any value other than CLASSA or CLASSB is shown as none.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private string GetMeshNetworkTypeDisplayString(MeshNetworkType enumMeshNetworkType)
        {
            if (enumMeshNetworkType == MeshNetworkType.CLASSA)
            {

                return ControlStrings.CLASS_A;
            }
            else if (enumMeshNetworkType == MeshNetworkType.CLASSB)
            {
                return ControlStrings.CLASS_B;
            }
            else
            {
                return ControlStrings.NONE;
            }
        }

        /// <summary>
        /// Gives the same fixed text for any input.
        /// </summary>
        private string GetSuperframeDurationString(float nValue)
        {
            return "3.4 Seconds";
        }

#endif
        /// <summary>
        /// Maps the network state byte to mode text. States outside 0x01 to 0x06 give an empty
        /// string.
        /// </summary>
        private string GetNetworkStateString(byte nNetworkState)
        {
            try
            {
                switch (nNetworkState)
                {

                    case 0x03:
                        return ControlStrings.COMMISSIONING_MODE;
                       
                    case 0x01:
                        return ControlStrings.FACTORY_FRESH_MODE;
                       
                    case 0x04:
                        return ControlStrings.MESH_OPTIMIZATION_MODE;
                       
                    case 0x05:
                        return ControlStrings.NORMAL_MODE;
                       
                    case 0x02:
                        return ControlStrings.PRECOMM_MODE;
                       
                    case 0x06:
                        return ControlStrings.RESCUE_MODE;
                       
                    default:
                        break;
                }
            }
            catch
            {
            }
            return string.Empty;

        }
#if DIAGNOSTICVIEW_EARLIER

        private string GetFrequencyChannelsDisplayString(byte[] bytearrStatusPacketPayload)
        {
            string strFrequencies = string.Empty;
            try
            {
                // Fewer than 13 bytes means there is no count byte, so the result stays empty.
                if (bytearrStatusPacketPayload != null && bytearrStatusPacketPayload.Length >= 13)
                {

                    // The count byte is at index 12, and the channel bytes follow it one per
                    // channel.
                    int nNoOfFrequencies =
                    int.Parse(bytearrStatusPacketPayload[12].ToString());

                    // Proceeds only when the payload length is exactly 13 plus the count held at
                    // index 12. Example: a count of 3 needs a length of 16, with the channel bytes
                    // at indexes 13, 14 and 15. Any other length leaves the result empty.
                    if (bytearrStatusPacketPayload.Length == 12 + nNoOfFrequencies + 1)
                    {
                        // The list is reset on every valid payload, even though this loop never
                        // adds to it.
                        lstFrequencyChannels = new List<byte>();
                        for (int nCtr = 0; nCtr < nNoOfFrequencies; nCtr++)
                        {
                            // A channel number missing from the map adds an empty entry, so the
                            // text can hold ", , ".
                            strFrequencies = strFrequencies + 
                            GetFrequencyStringAsPerConfigXMLMap(bytearrStatusPacketPayload[13 + nCtr]) + ", ";
                        }

                        // Strips the trailing ", " left by the loop. Example: "A, B, " becomes "A,
                        // B". With a count of 0 the string stays empty.
                        if (strFrequencies.Length > 2 && strFrequencies.Substring(strFrequencies.Length - 2, 2).Equals(", "))
                        {
                            strFrequencies = strFrequencies.Substring(0, strFrequencies.Length - 2);
                        }

                    }

                }
            }
            catch
            {
            }
            return strFrequencies;

        }

        /// <summary>
        ///   Single frequecny is sent in network status as 1 byte
        /// </summary>
        private string GetFrequencyStringAsPerConfigXMLMap(byte nFrequencySerialNumber)
        {
            try
            {
                // The map is filled from configuration only while it is empty, so later calls
                // reuse the first load.
                if (dctFrequencyMapping.Count == 0)
                {
                    // The configuration string holds entries separated by '|'. Each entry is
                    // "number;frequency;x", and only the first two fields are used.
                    string[] strSingletons = m_objConfigMgr.ConfigurationDetails.DefaultFrequencies.Split('|');

                    foreach (string item in strSingletons)
                    {
                        if (item != null)
                        {
                            string[] arrFreq = item.Split(';');
                            // Entries without exactly three fields are skipped. A number that does
                            // not parse, or a duplicate number, throws. The catch then returns
                            // empty and leaves the map only partly filled.
                            if (arrFreq.Length == 3)
                            {
                                // The key is the single channel byte sent in the status packet,
                                // and the value is shown with a " MHz" suffix.
                                dctFrequencyMapping.Add(byte.Parse(arrFreq[0]), arrFreq[1] + " MHz");
                            }
                        }
                    }
                }

                // An unknown channel number gives an empty string rather than an error.
                if (dctFrequencyMapping.ContainsKey(nFrequencySerialNumber))
                {
                    return dctFrequencyMapping[nFrequencySerialNumber];
                }
            }
            catch
            {
            }
            return string.Empty;
        }
#endif


        /// <summary>
        /// Maps raw integer frequency values to display text. Values that are not listed give an
        /// empty string.
        /// </summary>
        private string GetFrequencyMappedString(int nValue)
        {
            switch (nValue)
            {
                case 14787379:
                    return "902.03 MHz";

                case 14793114:
                    return "902.37 MHz";

                case 14798848:
                    return "902.72 MHz";

                case 14804582:
                    return "903.07 MHz";

                case 14810317:
                    return "903.42 MHz";

                case 14816051:
                    return "903.77 MHz";

                case 14821786:
                    return "904.12 MHz";

                case 14827520:
                    return "904.47 MHz";

                case 14860288:
                    return "906.47 MHz";

                case 14893056:
                    return "908.47 MHz";

                case 14925824:
                    return "910.47 MHz";

                case 14958592:
                    return "912.47 MHz";

                case 14991360:
                    return "914.47 MHz";

                case 15024128:
                    return "916.47 MHz";

                case 15056896:
                    return "918.47 MHz";

                case 15089664:
                    return "920.46 MHz";

                case 15122432:
                    return "922.46 MHz";

                case 15155200:
                    return "924.46 MHz";

                case 15160934:
                    return "924.81 MHz";

                case 15166669:
                    return "925.16 MHz";

                case 15172403:
                    return "925.51 MHz";

                case 15178138:
                    return "925.86 MHz";

                case 15183872:
                    return "926.21 MHz";

                case 15189606:
                    return "926.56 MHz";

                case 15195341:
                    return "926.91 MHz";

                default:
                    // A second table of whole-MHz values is checked only after the first table
                    // misses.
                    switch (nValue)
                    {
                        case 14836065:
                            return "905 MHz";

                        case 14868852:
                            return "907 MHz";

                        case 14901639:
                            return "909 MHz";

                        case 14934426:
                            return "911 MHz";

                        case 14967213:
                            return "913 MHz";

                        case 15000000:
                            return "915 MHz";

                        case 15032786:
                            return "917 MHz";

                        case 15065573:
                            return "919 MHz";

                        case 15098360:
                            return "921 MHz";

                        case 15131147:
                            return "923 MHz";

                    }
                    break;
            }
            return string.Empty;
           
        }

        /// <summary>
        /// Byte 7 of the payload is shown as seconds. The payload must have at least 8 bytes, or
        /// indexing throws.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private string GetEndToEndLatency(byte[] bytearrStatusPacketPayload)
        {
            return bytearrStatusPacketPayload[7].ToString() + " " + ControlStrings.SECONDS;
        }
#endif
        #endregion

        #region IWirelessView Members

        /// <summary>
        /// Unintializing the viewmager of tool
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        public EResult UninitializeViewManagers()
        {
            //Clear all before leaving
            ClearAllEntitiesOnPlanningEditor();
            // Live events are stopped only if they were started. The stop call is wrapped by the
            // freeze handler, which is called with true before the stop and false after it.
            if (bLiveEventsStarted)
            {
                HandleStopLiveEventsMessageFreeze(true);
                StopLiveEvents();
                HandleStopLiveEventsMessageFreeze(false);
            }

            RemovePropertyWindowContentForm();
            return EResult.SUCCESS;
        }

        /// <summary>
        /// Saves the all the changes
        /// </summary>
        public EResult SaveAllChanges()
        {
            return EResult.SUCCESS;
        }

        /// <summary>
        /// Resets the data modified flags
        /// </summary>
        public EResult ResetAllDataModifiedFlags()
        {
            // Clears the change flag on the current topology. The topology must already exist, or
            // this throws.
            entCurrentNetworkTopology.DeltaChanges = false;
            return EResult.SUCCESS;
        }

        public void AbortView()
        {
        }
#endif

        #endregion

        #region IPlugin Members
        /// <summary>
        /// Initializes the Diagnostic View Plugin
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        public bool Initialize()
        {
            CreateDiagnosticMenuItems();
            AddDiagnosticMenuItems();
            DefineDatatables();

            // The title is set only when an MDI child is open.
            if (((Form)m_objIMainFrame).ActiveMdiChild != null)
            {
                ((Form)m_objIMainFrame).ActiveMdiChild.Text = "Diagnostics";
            }
            DisplayStatusMessage(string.Empty, enmMessgeType.INFORMATION);
            return true;
        }

        private void DisplayStatusMessage(string strMessage, enmMessgeType msgType)
        {
            // Marshals the call onto the property form's UI thread when needed. If there is no
            // form, the call runs on the current thread.
            if (propForm != null && propForm.InvokeRequired)
            {
                DisplayStatusMessage_CallBack d = new DisplayStatusMessage_CallBack(DisplayStatusMessage);
                propForm.Invoke(d, new object[] { strMessage, msgType });
            }
            else
            {
                DisplayStatusMessage_Invoke(strMessage, msgType);
            }
        }

        private void DisplayStatusMessage_Invoke(string strMessage, enmMessgeType msgType)
        {
            m_objIStatusbarMgr.SetInformationPanelInfo(msgType, strMessage);
        }

        /// <summary>
        /// Stores the infrastructure managers. Connect must run before Initialize and the menu
        /// handler, because both use these managers.
        /// </summary>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
            m_objIMainFrame = objIToolInfrastructure.GetIMainFrame(); // Get the Main GUI from the Toll
            m_objIProjectMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
            m_objIStatusbarMgr = m_objIMainFrame.GetIStatusbarMgr();
            m_objIMenuMgr = m_objIMainFrame.GetIMenuMgr();
            m_objIToolbarMgr = m_objIMainFrame.GetIToolbarMgr();
            m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();

            // The active project is read once, when Connect runs.
            m_objRootEntity = m_objIProjectMgr.GetActiveProject(); //Get the root entity
        }
#endif

        #endregion

        #region Menu Handling

        /// <summary>
        /// Event Handler for Charting the Menu Items Click Events of Honeywell_Diagnostic_Menu
        /// </summary>
        /// <param name="objd">Honeywell_Diagnostic_Menu menu item</param>
        /// <param name="e">Contextual information about the event</param>
#if DIAGNOSTICVIEW_EARLIER
        public void MenuEventHandler(object objd, EventArgs e)
        {
            String strMethodName = "MenuEventHandler";
            CustomMenuItem objCurrentMenu;
            objCurrentMenu = (CustomMenuItem)objd;

            try
            {
                // The menu code comes from Tag when Tag is set, otherwise from MenuCode. A Tag
                // that does not parse leaves 0 and falls through to no case.
                int nTag = -1;
                //This EvenHandler handles the Honeywell_Diagnostic_Menu triggers
                if(objCurrentMenu.Tag!=null)
                    int.TryParse(objCurrentMenu.Tag.ToString(),out nTag);
                else nTag=objCurrentMenu.MenuCode;

                if (nTag == 0)
                    EnableDisableButtons();
                
                switch (nTag)
                {
                    // Retrieve topology. Nothing else happens if the user cancels stopping live
                    // events.
                    case 1430:
                        {
                            //Stop the live events and remove the entities before retrieving.
                            if (ShowLiveEventsStopMessage() == DialogResult.Cancel)
                                break;

                            RemovePropertyWindowContentForm();

                            RetrieveTopology(DiagnosticsGlobal.objGatewayConnected, true);
                        }
                        break;
                    // History events. The previous event list and packet are handed to the dialog
                    // so it can page on from them.
                    case 1420:
                        {
                            ClearNetworkStatusMessage();

                            enumCurrentFeature = CurrentFeature.NONE;
                            bIsEventFromMenu = true;

                            //Stop the live events and remove the entities before retrieving.
                            if (ShowLiveEventsStopMessage() == DialogResult.Cancel)
                                break;


                            RemovePropertyWindowContentForm();
                            GUI.RetrieveHistoryEvent objRetrieveHistory = new GUI.RetrieveHistoryEvent(m_objCommMgr);
                            objRetrieveHistory.nodeGlobal = nodeGlobal;

                            //Page-Up Implementation                                                        
                            objRetrieveHistory.m_objEventEntitiesList = m_objEventEntitiesList;
                            objRetrieveHistory.m_objWirelessPacket = m_objWirelessPacket;

                            if (objRetrieveHistory.ShowDialog() == DialogResult.OK)
                            {
                                // The stored packet is cleared after a successful retrieval, so
                                // the next history dialog starts without one.
                                m_objWirelessPacket = null;

                                m_objEventEntitiesList = objRetrieveHistory.m_objEventEntitiesList;
                                Managers.EventManager objEventManager = new Managers.EventManager();
                                List<EventEntities> objParseList = objEventManager.ParseEvents(m_objEventEntitiesList);
                                // The display form is built once and then reused through
                                // ReInitialize.
                                if (m_frmEventManagementDisplay == null)
                                {
                                    //This form will not be disposed.

                                    this.m_frmEventManagementDisplay = new GUI.EventManagementDisplayForm();
                                    m_objIMainFrame.SetMainFrameMDIChild(this.m_frmEventManagementDisplay);
                                    //Object shared by reference
                                    m_frmEventManagementDisplay.EventEntities = objParseList;
                                    m_frmEventManagementDisplay.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                    m_frmEventManagementDisplay.m_objIToolInfrastructure = m_objIToolInfrastructure;
                                    m_frmEventManagementDisplay.m_objRootEntity = m_objRootEntity;
                                    m_frmEventManagementDisplay.m_DiagPlugin = this;
                                    m_frmEventManagementDisplay.Initialize();
                                    m_frmEventManagementDisplay.ShowInTaskbar = false;
                                    m_frmEventManagementDisplay.Show();
                                }
                                else
                                {
                                    m_frmEventManagementDisplay.EventEntities = objParseList;
                                    m_frmEventManagementDisplay.m_objIToolInfrastructure = m_objIToolInfrastructure;
                                    m_frmEventManagementDisplay.m_objRootEntity = m_objRootEntity;
                                    m_frmEventManagementDisplay.m_DiagPlugin = this;
                                    m_frmEventManagementDisplay.ReInitialize();
                                }

                                bIsEventFromMenu = false;
                                m_CurrentFormState = CurrentState.HISTORY_EVENTS;
                            }
                        }
                        break;
                    // Scan: the state is set to not scanned before scanning. Because of this, the
                    // stop-live-events check returns at once on later menu actions until the state
                    // changes.
                    case 1421:
                        {
                            ClearNetworkStatusMessage();

                            bIsEventFromMenu = true;

                            //Stop the live events and remove the entities before retrieving.
                            if (ShowLiveEventsStopMessage() == DialogResult.Cancel)
                                break;

                            m_CurrentFormState = CurrentState.NOT_SCANNED;
                            ToolFramework.CustomWindow objCustomWindow = ((Form)m_objIMainFrame).ActiveMdiChild as ToolFramework.CustomWindow;

                            // When no CustomWindow is the active MDI child, the planning editor is
                            // opened first so the scan has a window to draw in.
                            if (objCustomWindow == null)
                            {
                                InvokePlanningEditor();
                            }

                            StartScanningAndGetNetworkTopology();
                            bIsEventFromMenu = false;

                            //Again checking this since this is used to enable disable the menu appropriately
                            if (bIsPreAllocatedGatewaySelected)
                            {
                                bIsStartCommMenuEnable = true;
                                bIsStopCommMenuEnable = true;
                            }
                            else
                            {
                                bIsStartCommMenuEnable = false;
                                bIsStopCommMenuEnable = false;
                            }
                        }

                        break;
                    // Chooses the network state text from the two gateway flags. When both flags
                    // have the same value, the commissioning flag decides.
                    case 1423:
                        if (bIsCommGatewaySelected && !bIsNormalModeGateway)
                        {
                            objCommonProperties.strNetworkState = ControlStrings.COMMISSIONING_MODE;
                        }
                        else if(!bIsCommGatewaySelected && bIsNormalModeGateway)
                        {
                            objCommonProperties.strNetworkState = ControlStrings.NORMAL_MODE;
                        }
                        else
                        {
                            if (bIsCommGatewaySelected)
                            {
                                objCommonProperties.strNetworkState = ControlStrings.COMMISSIONING_MODE;
                            }
                            else
                            {
                                objCommonProperties.strNetworkState = ControlStrings.NORMAL_MODE;
                            }
                        }
                        AddPropertiesForm();

                        if (propForm != null)
                        {
                            propForm.UpdateNetworkState(objCommonProperties.strNetworkState);
                        }
                        break;
                    // Network statistics. A form that exists but is no longer an MDI child is
                    // replaced with a new one, not reused.
                    case 1426:
                        {
                            ClearNetworkStatusMessage();

                            bIsEventFromMenu = true;

                            if (ShowLiveEventsStopMessage() == DialogResult.Cancel)
                                break;

                            RemovePropertyWindowContentForm();

                            GUI.NetworkStats objNetworkStats = new GUI.NetworkStats(m_objCommMgr);
                            objNetworkStats.nodeGlobal = nodeGlobal;
                            if (objNetworkStats.ShowDialog() == DialogResult.OK)
                            {
                                if (m_frmNetworkStatsDisplay != null)
                                {
                                    if (m_frmNetworkStatsDisplay.IsMdiChild == false)
                                    {
                                        this.m_frmNetworkStatsDisplay= new GUI.NetworkStatsDisplayForm(dtNetworkTopology);
                                        this.m_frmNetworkStatsDisplay.m_objIToolInfrastructure = this.m_objIToolInfrastructure;
                                        m_objIMainFrame.SetMainFrameMDIChild(this.m_frmNetworkStatsDisplay);
                                        this.m_frmNetworkStatsDisplay.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                        this.m_frmNetworkStatsDisplay.LstNetworkStatsManager =
                                            objNetworkStats.m_lstNetworkStats;
                                        this.m_frmNetworkStatsDisplay.ShowInTaskbar = false;
                                        this.m_frmNetworkStatsDisplay.Show();
                                        // The message is shown only when iAllRSSIInvalid is 0.
                                        if (m_frmNetworkStatsDisplay.iAllRSSIInvalid == 0)
                                        {
                                            MessageBox.Show(m_frmNetworkStatsDisplay.strMessageAllRSSI, PopupMessages.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                        m_CurrentFormState = CurrentState.NETWORK_STAT;
                                    }
                                    else
                                    {
                                        m_frmNetworkStatsDisplay.LstNetworkStatsManager = objNetworkStats.m_lstNetworkStats;
                                        m_frmNetworkStatsDisplay.blIsShowMenu = false;
                                        // A return of -1 leaves the current form state unchanged.
                                        int result = m_frmNetworkStatsDisplay.showStatsForm();
                                        if (result != -1)
                                        {
                                            m_CurrentFormState = CurrentState.NETWORK_STAT;
                                        }
                                        this.m_frmNetworkStatsDisplay.Show();

                                        if (m_frmNetworkStatsDisplay.iAllRSSIInvalid == 0)
                                        {
                                            MessageBox.Show(m_frmNetworkStatsDisplay.strMessageAllRSSI, PopupMessages.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                        }
                                    }
                                }
                                else
                                {
                                    this.m_frmNetworkStatsDisplay = 
                                        new GUI.NetworkStatsDisplayForm(dtNetworkTopology);
                                    this.m_frmNetworkStatsDisplay.m_objIToolInfrastructure = this.m_objIToolInfrastructure;
                                    m_objIMainFrame.SetMainFrameMDIChild(this.m_frmNetworkStatsDisplay);
                                    this.m_frmNetworkStatsDisplay.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                    this.m_frmNetworkStatsDisplay.LstNetworkStatsManager =
                                        objNetworkStats.m_lstNetworkStats;
                                    this.m_frmNetworkStatsDisplay.ShowInTaskbar = false;
                                    this.m_frmNetworkStatsDisplay.Show();
                                    if (m_frmNetworkStatsDisplay.iAllRSSIInvalid == 0)
                                    {
                                        MessageBox.Show(m_frmNetworkStatsDisplay.strMessageAllRSSI, PopupMessages.MESH_WIRELESS, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    }
                                    m_CurrentFormState = CurrentState.NETWORK_STAT;
                                }
                            }
                        }
                        bIsEventFromMenu = false;

                        break;
                    // Saved gateway events. These reuse the same event display form as history
                    // events.
                    case 1422:
                        {
                            ClearNetworkStatusMessage();

                            bIsEventFromMenu = true;

                            //Stop the live events and remove the entities before retrieving.
                            if (ShowLiveEventsStopMessage() == DialogResult.Cancel)
                                break;

                            RemovePropertyWindowContentForm();

                            if (this.m_frmEventManagementDisplay == null)
                            {
                                this.m_frmEventManagementDisplay = new GUI.EventManagementDisplayForm();
                                m_objIMainFrame.SetMainFrameMDIChild(this.m_frmEventManagementDisplay);
                                this.m_frmEventManagementDisplay.EventEntities = GetSavedGatewayEvents();

                                m_frmEventManagementDisplay.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                this.m_frmEventManagementDisplay.m_DiagPlugin = this;
                                this.m_frmEventManagementDisplay.ShowInTaskbar = false;
                                this.m_frmEventManagementDisplay.Show();

                            }
                            else
                            {
                                this.m_frmEventManagementDisplay.EventEntities = GetSavedGatewayEvents();
                                this.m_frmEventManagementDisplay.m_DiagPlugin = this;
                                this.m_frmEventManagementDisplay.ReInitialize();
                            }
                            m_CurrentFormState = CurrentState.HISTORY_EVENTS;
                            bIsEventFromMenu = false;
                        }
                        break;

                    // Saved gateway stats. Unlike the other cases, the property window is removed
                    // before the user is asked about stopping live events, so it is gone even if
                    // the user cancels.
                    case 1428:
                        {
                            ClearNetworkStatusMessage();

                            bIsEventFromMenu = true;

                            RemovePropertyWindowContentForm();

                            //Stop the live events and remove the entities before retrieving.
                            if (ShowLiveEventsStopMessage() == DialogResult.Cancel)
                                break;

                            if (this.m_frmNetworkStatsDisplay == null)
                            {
                                this.m_frmNetworkStatsDisplay = new GUI.NetworkStatsDisplayForm(dtNetworkTopology);
                                this.m_frmNetworkStatsDisplay.m_objIToolInfrastructure = this.m_objIToolInfrastructure;
                                m_objIMainFrame.SetMainFrameMDIChild(this.m_frmNetworkStatsDisplay);
                                this.m_frmNetworkStatsDisplay.m_lstNetworkStatsManager = GetSavedGatewayStats();
                                this.m_frmNetworkStatsDisplay.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                this.m_frmNetworkStatsDisplay.blIsShowMenu = true;
                                this.m_frmNetworkStatsDisplay.ShowInTaskbar = false;
                                this.m_frmNetworkStatsDisplay.Show();
                                m_CurrentFormState = CurrentState.NETWORK_STAT;
                            }
                            else
                            {
                                if (m_frmNetworkStatsDisplay.IsMdiChild == false)
                                {
                                    this.m_frmNetworkStatsDisplay = new GUI.NetworkStatsDisplayForm(dtNetworkTopology);
                                    this.m_frmNetworkStatsDisplay.m_objIToolInfrastructure = this.m_objIToolInfrastructure;
                                    m_objIMainFrame.SetMainFrameMDIChild(this.m_frmNetworkStatsDisplay);
                                    this.m_frmNetworkStatsDisplay.m_lstNetworkStatsManager = GetSavedGatewayStats();
                                    this.m_frmNetworkStatsDisplay.WindowState = System.Windows.Forms.FormWindowState.Maximized;
                                    this.m_frmNetworkStatsDisplay.blIsShowMenu = true;                                    
                                    this.m_frmNetworkStatsDisplay.ShowInTaskbar = false;
                                    this.m_frmNetworkStatsDisplay.Show();
                                    this.m_frmNetworkStatsDisplay.Refresh();
                                    m_CurrentFormState = CurrentState.NETWORK_STAT;
                                }
                                else
                                {
                                    this.m_frmNetworkStatsDisplay.m_lstNetworkStatsManager = GetSavedGatewayStats();
                                    this.m_frmNetworkStatsDisplay.blIsShowMenu = true;

                                    int result = m_frmNetworkStatsDisplay.showStatsForm();
                                    if (result != -1)
                                    {
                                        m_CurrentFormState = CurrentState.NETWORK_STAT;
                                    }
                                }
                            }
                            bIsEventFromMenu = false;
                            break;


                        }

                    // Snapshots work only when the active MDI child title contains the mesh
                    // wireless text. This throws if no MDI child is open, and the catch then
                    // reports the error.
                    case 1424:
                        {
                            ClearNetworkStatusMessage();

                            bIsEventFromMenu = true;

                            //Stop the live events and remove the entities before retrieving.
                            if (ShowLiveEventsStopMessage() == DialogResult.Cancel)
                                break;

                            if (((Form)m_objIMainFrame).ActiveMdiChild.Text.Contains(MESH_WIRELESS))
                            {
                                enumCurrentFeature = CurrentFeature.SNAPSHOTS;
                                InitiateSnapshots();
                                m_CurrentFormState = CurrentState.SNAPSHOT;
                                bIsEventFromMenu = false;
                            }
                            else
                            {
                                DisplayMessageToUser(ControlStrings.SWITCH_TO_MESH_WIRELESS, DisplayMessageType.INFORMATION);
                            }
                        }
                        break;
                    case 1425:
                        {
                            ClearNetworkStatusMessage();

                            bIsEventFromMenu = true;

                            //Stop the live events and remove the entities before retrieving.
                            if (ShowLiveEventsStopMessage() == DialogResult.Cancel)
                                break;

                            enumCurrentFeature = CurrentFeature.SAVE_SNAPSHOT;
                            SaveSnapshots();
                            bIsEventFromMenu = false;
                        }
                        break;

                    // Removes the entities collected as lost from both the list and the topology.
                    // Failures on single entities are ignored.
                    case 1427:
                        {
                            DialogResult objDialogResult = MessageBox.Show(PopupMessages.REMOVE_LOST_DEVICES, PopupMessages.MESH_WIRELESS,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                            if (objDialogResult == DialogResult.Yes)
                            {
                                bool blnFlag = false;
                                if (lstRemovedEntities != null)
                                {
                                    foreach (Entity entityItem in lstRemovedEntities)
                                    {
                                        try
                                        {
                                            lstNetworkTopologyEntities.Remove(entityItem);
                                            entCurrentNetworkTopology.EntityCollection.Remove(entityItem);
                                            blnFlag = true;
                                        }
                                        catch
                                        {
                                            //Do nothing
                                        }

                                    }
                                    // The lost list is emptied after processing, so repeating the
                                    // command reports that nothing was removed.
                                    lstRemovedEntities = new List<Entity>();
                                }


                                if (blnFlag)
                                {
                                    DisplayMessageToUser("The lost device(s) have been removed from the Network Topology.",
                                        DisplayMessageType.INFORMATION);
                                }
                                else
                                {
                                    DisplayMessageToUser("No device has been removed from the Network Topology.",
                                        DisplayMessageType.INFORMATION);
                                }
                                m_bIsDeviceLost = false;
                            }
                        }
                        break;

                    // setting values as per the start commissioning message and sending it to the gateway
                    case 1429:
                        {
                            ClearNetworkStatusMessage();

                            enumCurrentFeature = CurrentFeature.NETWORK_TOPOLOGY;
                            bIsEventFromMenu = true;

                            //Stop the live events and remove the entities before retrieving.
                            if (ShowLiveEventsStopMessage() == DialogResult.Cancel)
                                break;

                            if (bGateModeEndComm)
                            {
                                if (MessageBox.Show("Do you want to change Gateway to Normal Mode and retrieve network topology??", PopupMessages.MESH_WIRELESS,
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                                {

                                    RefreshScreen();
                                    GUI.Start_Commissioning objStarComm = new GUI.Start_Commissioning(m_objCommMgr, nodeGlobal);
                                    objStarComm.bEndCommRequest = true;
                                    // The branch also proceeds when an end was initiated, even if
                                    // the dialog did not return OK.
                                    if (objStarComm.ShowDialog() == DialogResult.OK || objStarComm.bIsEndInitiated)
                                    {
                                        objStarComm.Close();
                                        RetrieveNetworkTopology(nodeGlobal);
                                        StartLiveEvents();
                                        m_CurrentFormState = CurrentState.NETWORK_TOPOLOGY;
                                        bLiveEventsStarted = true;
                                        bIsCommGatewaySelected = false;
                                        bIsPreAllocatedGatewaySelected = false;
                                        bIsNormalModeGateway = true;
                                    }
                                }
                            }
                            else
                            {
                                GUI.Start_Commissioning objStarComm = new GUI.Start_Commissioning(m_objCommMgr, nodeGlobal);
                                objStarComm.bEndCommRequest = false;
                                if (objStarComm.ShowDialog() == DialogResult.OK)
                                {
                                    // When an end was initiated from the start dialog, the dialog
                                    // may already be disposed, so Close is guarded.
                                    if (objStarComm.bIsEndInitiated)
                                    {
                                        if (!objStarComm.IsDisposed)
                                            objStarComm.Close();

                                    }
                                    else
                                    {
                                        objStarComm.Close();
                                        RefreshScreen();
                                        bIsCommGatewaySelected = true;
                                        EnableDisableButtons();
                                        StartLiveEvents();
                                        bLiveEventsStarted = true;
                                        m_CurrentFormState = CurrentState.NETWORK_TOPOLOGY;
                                    }
                                }
                            }
                        }
                        break;
                }

            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(strFileName, strMethodName, objException.Message, enmExceptionType.STANDARD, "");
                DisplayMessageToUser(PopupMessages.UNABLE_TO_PROCESS_REQUEST, DisplayMessageType.ERROR);
            }
            finally
            {
                // The status message is refreshed after every menu action, including after errors
                // and cancels.
                DisplayNetworkStatusMessage();
            }
        }

        /// <summary>
        /// Provides procedure to stop live events.
        /// </summary>
        private DialogResult ShowLiveEventsStopMessage()
        {
            if (m_CurrentFormState == CurrentState.NOT_SCANNED)
                return DialogResult.None;

            // This reads the active MDI child title and throws if no MDI child is open.
            if (!((Form)m_objIMainFrame).ActiveMdiChild.Text.Contains(MESH_WIRELESS) || !bLiveEventsStarted)
            {
                return DialogResult.None;
            }
            else
            {
                DialogResult dlgResult = DialogResult.None;
                // Without a pre-allocated gateway, the user must confirm first. With one, live
                // events are stopped without asking.
                if (bIsPreAllocatedGatewaySelected == false)
                {
                    if (DisplayMessageToUser(PopupMessages.STOP_LIVE_EVENTS_QUESTION, DisplayMessageType.CONFIRMATION) == DialogResult.Yes)
                    {
                        HandleStopLiveEventsMessageFreeze(true);
                        if (StopLiveEvents() == EResult.SUCCESS)
                        {                            
                            bLiveEventsStarted = false;
                            dlgResult = DialogResult.OK;
                        }
                        else
                        {
                            dlgResult = DialogResult.Cancel;
                        }
                        // The property window is removed only when no pre-allocated gateway is
                        // selected, whatever the stop result.
                        if (bIsPreAllocatedGatewaySelected == false)
                        {
                            RemovePropertyWindowContentForm();
                        }
                        HandleStopLiveEventsMessageFreeze(false);
                    }
                    else
                    {
                        DisplayNetworkStatusMessage();
                        dlgResult = DialogResult.Cancel;
                    }
                }
                else
                {
                    HandleStopLiveEventsMessageFreeze(true);
                    if (StopLiveEvents() == EResult.SUCCESS)
                    {
                        bLiveEventsStarted = false;
                        dlgResult = DialogResult.OK;
                    }
                    else
                    {
                        dlgResult = DialogResult.Cancel;
                    }
                    if (bIsPreAllocatedGatewaySelected == false)
                    {
                        RemovePropertyWindowContentForm();
                    }
                    HandleStopLiveEventsMessageFreeze(false);
                }
                return dlgResult;
            }
        }

        /// <summary>
        /// Handles freeze while stopping live events.
        /// </summary>
        /// <param name="bBeforeStop"></param>
        private void HandleStopLiveEventsMessageFreeze(bool bBeforeStop)
        {
            // Runs the freeze handling on the docking control's UI thread when called from another
            // thread.
            if (m_objDockingMgr.OuterControl.InvokeRequired)
            {
                HandleStopLiveEventsMessageFreeze_Callback handleFreezeDelegate = new HandleStopLiveEventsMessageFreeze_Callback(HandleStopLiveEventsMessageFreeze);
                m_objDockingMgr.OuterControl.Invoke(handleFreezeDelegate, new object[] { bBeforeStop });
            }
            else
            {
                HandleStopLiveEventsMessageFreeze_Delegated(bBeforeStop);
            }
        }
#endif


        #endregion
    }
}
