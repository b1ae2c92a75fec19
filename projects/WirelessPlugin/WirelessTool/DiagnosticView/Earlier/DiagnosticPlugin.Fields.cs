// In this build only the members that DiagnosticView lacks are compiled from this file; the others repeat DiagnosticView members or cannot compile here (README), and stay out under #if DIAGNOSTICVIEW_EARLIER.
using System;
using System.Data;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ToolFramework;
//using ToolFramework.Utility;
//using Honeywell.Wireless.ConfigTool.ProjectMgr;
using System.Globalization;
using System.Threading;
using System.Resources;
using Honeywell.WirelessTool.WirelessInterfaces;
//using Honeywell.Aegis.Controls.TreeViews;
using Excel = Microsoft.Office.Interop.Excel;
//using Honeywell.WirelessTool.DiagnosticView.Managers;
using Honeywell.Aegis.Docking;
using System.Timers;

namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// Class to define the diagnostic view plugin shell
    /// </summary>
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region IWirelessViewPlugin Members

        /// <summary>
        /// Root entity of the project
        /// </summary>
        private Entity m_objprjrootentity = null;

#if DIAGNOSTICVIEW_EARLIER
        private bool bCompleteNetwork = true; 
        
        int nNumberOfHardcodedNodes = 4; 

        private System.Timers.Timer t = new System.Timers.Timer();

        int iLiveEventsTestSet = 1;
#endif
        #region Datatables for Diagnostics

        /// <summary>
        /// Holds scan results
        /// </summary>
        private DataTable dtScan = null;

        /// <summary>
        /// Holds network topology results
        /// </summary>
        internal DataTable dtNetworkTopology = null;

        #endregion

        internal ICommManager m_objCommMgr = null;
        internal IConfigManager m_objConfigMgr = null;

        /// <summary>
        /// Flag to store whether the live data events are started or not.
        /// </summary>
        bool bLiveEventsStarted = false;


        /// <summary>
        /// Flag to store whether the event collection is from Status or Events Section.
        /// Added to handle the dialog opening two times when there is no communication while Retrieve Message
        /// </summary>
        bool bIsEventFromMenu = false;

        /// <summary>
        /// Form used for displaying the event information along with search and filter options.
        /// </summary>
        public Presentation.EventManagementDisplayForm m_frmEventManagementDisplay = null;

        /// <summary>
        /// Form used for displaying retrieved network statistics
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private GUI.NetworkStatsDisplayForm m_frmNetworkStatsDisplay = null;
#endif

        /// <summary>
        /// The root entity for Entity Tree.
        /// </summary>
        private Entity m_objRootEntity = null;



        /// <summary>
        /// Mainframe interface object used to retrive name of different Properites and methods.
        /// </summary>
        private IMainFrame m_objIMainFrame = null;

        /// <summary>
        /// The name of the class file being used for handling exceptions.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private string strFileName = "DiagnosticPlugin.cs";
#endif

        /// <summary>
        /// ToolInfrastructureInterface Object
        /// </summary> 
        private IToolInfrastructure m_objIToolInfrastructure = null;

        /// <summary>
        /// The exception interface object to see handles PSM exceptions.
        /// </summary> 
        private IExceptionMgr m_objIExceptionMgr = null;

        /// <summary>
        /// The CultureInfo interface object.
        /// </summary>
        private CultureInfo m_objCultureInfo = null;

        /// <summary>
        /// The ResourceManager interface object.
        /// </summary>
        private ResourceManager m_objRM = null;

        /// <summary>
        /// The PSM interface object used as a Wrapper.
        /// </summary>
        internal IProjectMgr m_objIProjectMgr = null;

        /// <summary>
        /// The StatusBarMgr interface object.
        /// </summary>
        private IStatusbarMgr m_objIStatusbarMgr = null;

        /// <summary>
        /// The MenuMgr interface object.
        /// </summary>
        private IMenuMgr m_objIMenuMgr = null;

        /// <summary>
        /// The ToolBarMgr interface object.
        /// </summary>
        private IToolbarMgr m_objIToolbarMgr = null;

        /// <summary>
        /// Extra properties specific to the devices
        /// </summary>
        public List<DeviceSpecificExtraProperties> m_lstDeviceExtraProperties = null;

        /// <summary>
        /// Mapper for the event message codes to text
        /// </summary>        
        private Business.EventMapManager m_objEventMapMgr = null;

        /// <summary>
        /// List of diagnostics menu items managed by the plugin
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private Dictionary<int, ToolStripItem> m_dctDiagMenuItems = new Dictionary<int, ToolStripItem>();
#endif

        /// <summary>
        /// Current state of the screen - based on various user interactions
        /// </summary>
        private CurrentState m_CurrentFormState = CurrentState.NOT_SCANNED;

        /// <summary>
        /// The Manager for Docking UI if you are using Docking UI 
        /// </summary>
        internal DockingManager m_objDockingMgr = null;

        /// <summary>
        /// Device properties window content
        /// </summary>
        private Content objPropertyWindowContent = null;

        /// <summary>
        /// Live Events Window Content
        /// </summary>
        private Content objLiveEventsWindowContent = null;

        /// <summary>
        /// Flag to determine whether communication is at Normal Mode
        /// </summary>
        bool bIsStartCommMenuEnable = false;
        bool bIsStopCommMenuEnable = false;

        public bool bIsNormalModeGateway = false;

        bool bGateModeEndComm = false;

        /// <summary>
        /// Display string for messages RETRIEVE_NETWORK_STATISTICS.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        readonly string RETRIEVE_NETWORK_STATISTICS = ControlStrings.RETRIEVE_NETWORK_STATISTICS;

        /// <summary>
        /// Display string for messages MESH_WIRELESS.
        /// </summary>
        readonly string MESH_WIRELESS = ControlStrings.MESH_WIRELESS;

        /// <summary>
        /// Display string for messages NETWORK_SNAPSHOT.
        /// </summary>
        readonly string NETWORK_SNAPSHOT = ControlStrings.NETWORK_SNAPSHOT;

        /// <summary>
        /// Display string for messages EVENT_INFORMATION.
        /// </summary>
        readonly string EVENT_INFORMATION = ControlStrings.EVENT_INFORMATION;        
#endif

        /// <summary>
        /// Live Events Manager
        /// </summary>
        internal Business.LiveEventsManager m_objLiveEventsManager = null;

        /// <summary>
        /// Maintains the ConnectionEntityTypeCode for the Connection Entity
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private int nConnectionEntityTypeCode = 14;

        /// <summary>
        /// Hop count read from project - whether it is a complete network or not
        /// </summary>
        int nHopCountReadFromProject = -1;
#endif

        /// <summary>
        /// OrphanDevices count read from project - whether it is a complete network or not
        /// </summary>
        int nOrphanDevicesAlreadyFound = 0;

        /// <summary>
        /// Delimiter used to merge single device properties into one
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        char chPropertiesMergingDelimiter = ':';

#endif
        /// <summary>
        /// Boolean variable holding the status of whether to hide the device at the last node or not
        /// As per the CQ63198CQ63694, the DEVICE-AT-LAST-SLOT row must be removed when the device is connected
        /// </summary>
        private bool m_bDeviceAtLastSlotRemoved = false;
#if DIAGNOSTICVIEW_EARLIER

        /// <summary>
        /// Correct number of bytes required as payload for InfoRequest command when 12-byte (96-bit) SG3100 serial number is used.
        /// (It is 8 bytes as per ICD. So, increment all the values accordingly similar to SG3000.)
        /// </summary>
        public int nSerialNumberDisplayDigits = -1;

        object lockObject = new object();
#endif

        /// <summary>
        /// Wireless packet of the selected node
        /// </summary>
        private WirelessPacket m_objWirelessPacket = null;

        /// <summary>
        /// Queue built to hold the live events received from device
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        Queue<Object> m_QueueLiveEvents = new Queue<Object>();
#endif

        /// <summary>
        /// Holds Live Events Wireless Packet
        /// </summary>
        List<WirelessPacket> m_lstWirelessLiveEventsPackets = null;

        /// <summary>
        /// flag to check whether property window/content is shown or not
        /// </summary>
        bool m_bIsPropertyWindowContentFormShown = false;
#if DIAGNOSTICVIEW_EARLIER
        PropertiesForm propForm = new PropertiesForm();

        /// <summary>
        /// Hold the Live events tracked form
        /// </summary>
        GUI.LiveEventsTrackForm liveEventsTrackerForm = new GUI.LiveEventsTrackForm();

        /// <summary>
        /// To hold device labels read from properties xml file.
        /// </summary>
        List<DeviceLabelsMapping> lstDeviceLabelsMapping = new List<DeviceLabelsMapping>();
#endif

        /// <summary>
        /// To hold the orphan device properties values to read in one shot and to write in one shot
        /// </summary>
        DisplayPropertiesValues dspPropOrphanDevice = new DisplayPropertiesValues();

        /// <summary>
        /// To hold the frequency channels which need to read from the properties xml file
        /// </summary>
        private List<Byte> lstFrequencyChannels = null;
#if DIAGNOSTICVIEW_EARLIER

        /// <summary>
        /// To hold the frequency channel mappings, viz. always AFH or Hopping Mode.
        /// </summary>
        Dictionary<Byte, String> dctFrequencyMapping = new Dictionary<byte, String>();


        /// <summary>
        /// Color codes
        /// </summary>
        private Color clrSelectedEntity = Color.AliceBlue;
        private Color clrParentEntity = Color.Red;
        private Color clrChildEntity = Color.Black;
#endif

        /// <summary>
        /// Active status message form. This will contain diagnostic none select state message required to inform the user, 
        /// but don't need to put into event.
        /// </summary>
        Presentation.LiveEventsStatusMessageForm frmLiveEventsMessage = null;

        /// <summary>
        /// To hold the Properties Form is added as a Tab or Docking Container
        /// to handle the show/hide properties i.e. when tool first loads and all the project nodes are closed. 
        /// then the property pane should not be shown.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        bool bAddPropertiesForm = true;
#endif
        /// <summary>
        /// Copy of Current(Latest/Non-Historical) Network Topology Table
        /// </summary>
        DataTable dtCurrentNetworkTopologyBackup = null;
#if DIAGNOSTICVIEW_EARLIER
        private enum CurrentFeature { NONE, MESHNETWORK, RESATEUPDATE,LIVEEVENTS,HISTORICLEVENTS,PRECOMMVIEW,SNAPSHOT};
        CurrentFeature enumCurrentFeature = CurrentFeature.NONE;
#endif
        /// <summary>
        /// Flag to check the Diag view has entered the Precommissioned Node View 
        /// </summary>
        bool bEnteredPrecommView = false;

        bool bConnectFormClosed = false;

        bool m_bRetrieveTopologySuccess = false;

        bool bRetrievingNetworkToplogyCompleted = false;

        /// <summary>
        /// To hold the orphan device RSSI related information
        /// </summary>
        List<OrphanDeviceRSSIInformation> lstOrphanDeviceRSSIInformation = null;

        /// <summary>
        /// To hold the list of devices that are on fire.
        /// The list holds the set of devices which is on fire and the set of devices which are away from the device which is on fire 
        /// If Network Status detects any device on the list, it will display as device on fire.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        public List<String> m_lstDevicesOnFire = new List<String>();              

        /// <summary>
        /// The RSSI value upto which the device is considered to be healthy (or) No DeviceOnFire (or) Strong Links.
        /// </summary>
        string strHealthyRSSI = "60";              
#endif

        /// <summary>
        /// Before Starting Live Events, the flag is checked to make sure that Live events are not started automatically for the device replaced or removed from the network.
        /// This is due to the fact that the device will be sending events while joining the network and leaving the network.
        /// </summary>
        bool m_bIsDeviceLost = false;

        /// <summary>
        /// To hold the flag to enable the Advanced Stats button if the user wants to see the advanced stats even if the network stats data is not valid.
        /// This flag should be enabled only when the user has clicked the Advanced Stats button on the Toolbar/Menu.
        /// </summary>
        bool bForcefullyEnableAdvanceStatsButton = false;

        /// <summary>
        /// To hold the flag that the Right Click on Info Not Present warning has been displayed only once.
        /// </summary>
        bool bRightClickInfoNotPresentMessageDisplayed = false;

        /// <summary>
        /// To hold the condition that if the RSSI value is outside the valid range -95dBm to 0dBm(187-160 as per the code) use this nRSSIForDotttedLines value.
        /// used in the selected device menu click handler method to know if the incoming connection drawing event is from Info Pane selection or Info Pane intentional event i.e. used Right Click on Info Pane.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        byte nRSSIForDottedLines = 200;

        /// <summary>
        /// To hold the parent child entities at any instant of time.
        /// Used to know which are the connections drawn on the snapshot in case of Info Pane Selection and to draw normal solid line.
        /// </summary>
        List<ParentChildEntities> lstParentChildEntities = new List<ParentChildEntities>();
#endif


        /// <summary>
        /// To hold the mouse button clicked i.e. left or right
        /// </summary>
        private MouseButtons enumMouseButtonsClicked = MouseButtons.None;

        /// <summary>
        /// To hold the selected entity for drawing connections on Info Pane or intentional drawing on Snapshot
        /// </summary>
        private Entity m_objSelectedEntity = null;

        private ImageType enumImageTypeOfCurrentDevice = ImageType.NORMAL;

        /// <summary>
        /// To hold the imagefileindex for removal and addition operations
        /// </summary>
        private int nImageFileIndex = 0;

        /// <summary>
        /// To hold the strap height offset depending upon whether status strap is shown or not
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private int nStrapHeight = 20;

        /// <summary>
        /// To hold the NetworkTopologyEntities
        /// </summary>
        List<Entity> lstNetworkTopologyEntities = new List<Entity>();

        private string prjID = string.Empty; // Gateway's ID
        private string parentID = string.Empty; // Project ID
#endif

        /// <summary>
        /// Contains the Current Network Topology Entity
        /// </summary>
        internal Entity entCurrentNetworkTopology = null;

        /// <summary>
        /// Added to facilitate Excel functionality in the tool.
        /// Assumes complete responsibility of Excel manipulation from the tool.
        /// </summary>
        #region Excel

        IDocumentMgr objIDocumMgr = null;
        IPlanMonEditor objIPlanEditor = null; 

        #endregion

        /// <summary>
        /// Contains BRISARIA Entities in the Current Tool Instance
        /// Retrieved and cached only once for the existance of the Plugin
        /// </summary>
        internal List<Entity> lstBRISARIAEntities = null;

        /// <summary>
        /// Downloaded node lists by network ID, so that devices that joined at different Personality ID's / Subnet IDs are told apart
        /// </summary>
        List<DownloadedNodes> lstDownloadedNodes =  null;

        /// <summary>
        /// Contains the list of SerialNumbers of whom no information at all is available.
        /// </summary>
        List<string> lstOrphanDevicesCompletelyUnheard = null;

        /// <summary>
        /// Contains the list of ConnectionEntityRelationship.
        /// Useful to properly Generate MultiCast ports Connections on the Snapshot Mode
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        List<ConnectionEntityRelationship> lstConnectionEntityRelationship = new List<ConnectionEntityRelationship>();

#endif
        /// <summary>
        /// Connection Lines Thickness
        /// </summary>
        int nConnectionLinesThickness = 3;
        
        /// <summary>
        /// To hold the repeater entity to consider the selected Device is repeater and draw the lines until Device at Last Slot i.e. Slot 15
        /// </summary>
        Entity entRepeater = null;

        ParentChildEntities objParentChildEntitiesFirstDottedLineDrawn = null;

        /// <summary>
        /// Contains the ParentChildRelationship which could not be drawn on the snapshot.
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        List<ParentChildRelationship> lstRelationsPool = new List<ParentChildRelationship>();
#endif

        /// <summary>
        /// Contains Network Stats of all devices which could be parsed from the NetworkStats Command
        /// </summary>
        List<NetworkStatsPair> lstNetworkStatsPair = null;

        /// <summary>
        /// Flag to see if the network stats data is valid.
        /// This would be true if atleast one data is valid i.e. not 127
        /// </summary>
        bool bIsNetworkStatsDataValid = false;

        

        bool m_NetworkStatusTopologyChanged = false;        

        /// <summary>
        /// Object for the form which display the snapshot
        /// </summary>
        Presentation.NetworkSnapshotMain objfrmNetworkSnapshotMain = null;

        Business.NetworkSnapshotsManager objNetworkSnapshotsManager = null;

        /// <summary>
        /// To hold network snapshot images of the snapshots taken/displayed
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        List<Bitmap> lstbmpsSnapshots = new List<Bitmap>();

        /// <summary>
        /// Returns the licence information
        /// </summary>
        /// <param name="strVendorName">Vendor string</param>
        /// <param name="strApplicationName">Application string</param>
        /// <param name="strVersionName">Version string</param>
        public void GetLicenseInfo(ref string strVendorName, ref string strApplicationName, ref string strVersionName)
        {
        }

        /// <summary>
        /// Select empty strap for dropping any entity, since no function for the view.
        /// </summary>
        /// <param name="objSourceEntity">Source entity to drag</param>
        /// <param name="objDestinationEntity">Destination entity to drop</param>
        /// <returns>Returns true always</returns>
        public bool CanEntityDrop(Entity objSourceEntity, Entity objDestinationEntity)
        {
            return (true);
        }

        /// <summary>
        /// Define whether plugin support user management
        /// </summary>
        /// <returns>True or False</returns>
        public bool IsUserManagementSupported()
        {
            return (false);
        }

        /// <summary>
        /// Define whether plugin need auto log off
        /// </summary>
        /// <returns>True or False</returns>
        public bool IsAutoLogOffNeeded()
        {
            return (false);
        }

        /// <summary>
        /// Define if plug-in needs license in the .cfg file
        /// </summary>
        /// <returns> returns false always. </returns>
        public bool IsLicenseNeeded()
        {
            return (false);
        }

        /// <summary>
        /// Define license validator. This method allows plug-in to handle license.
        /// </summary>
        /// <returns> returns true always. </returns>
        public bool HandleLicense()
        {
            return (true);
        }

        /// <summary>
        /// Define how to search in plugin, this is valid for Search View only.
        /// </summary>
        /// <param name="strEntityList">Array of entity type list to be searched</param>
        /// <param name="strPropertyList">Array of Property type list to search</param>
        /// <param name="strAttributeList">Array of Attribute list to search</param>
        /// <returns>Returns true or false</returns>
        public bool CustomSearchSupporter(string[] strEntityList, string[] strPropertyList, string[] strAttributeList)
        {
            //we do not want to do any thing - For the details of the parameters please refer the Plug-in developer's guide.            
            return (false);
        }
#endif

        #endregion               

        #region InterfaceImplementationMethods

        /// <summary>
        /// Function used to retrieve the project for the giving project entity id. This project is used for retrieving the connection entities.
        /// The gateway id is taken as input
        /// </summary>
        /// <param name="strEntityId">this is the entity id of the gateway of the corresponding project</param>
        /// <returns></returns>
#if DIAGNOSTICVIEW_EARLIER
        public Entity GetEntityFromProject(string strEntityId)
        {
            Entity objentChildEntity = null;
            // The literal text "null" is treated like an empty id, so neither one searches the
            // projects.
            if (strEntityId != "null" && strEntityId != "")
            {
                IProjectMgr objProjMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
                if (objProjMgr != null)
                {
                    EntityCollection objProjCollection = objProjMgr.GetProjects();
                    if (objProjCollection != null)
                    {
                        // Projects are searched in collection order, and the first project that
                        // contains the id wins.
                        for (int i = 0; i < objProjCollection.Count; i++)
                        {
                            objentChildEntity = objProjCollection[i].GetEntity(strEntityId, true);
                            if (objentChildEntity != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return objentChildEntity;
        }


        /// <summary>
        /// To Retrieve Network Stats
        /// </summary>
        /// <returns>Returns -1 if there is some error while retrieving the network stats otherwise 0</returns>
        internal int RetrieveNetworkStats()
        {
            // Collects one NetworkStatsManager per device, in the order the devices appear in the
            // response payload.
            List<HelperClasses.NetworkStatsManager> lstNetworkStats = new List<HelperClasses.NetworkStatsManager>();

            bool flag = false;

            // Starts as the error value. It is only overwritten by the fill and parse steps once a
            // usable response has arrived.
            int nErrorResult = -1; // If success, it is set to 0;

            DialogResult diagResult = DialogResult.None;

            // Every path out of this block, including the early return on a parse error, passes
            // through the finally block below, so the port is always closed once this method runs.
            try
            {
                // Without a serial number for the selected node there is nothing to address, so
                // this is raised as an error before any port is opened.
                if (nodeGlobal.SerialNo.Equals(String.Empty))
                {
                    diagResult = DialogResult.Cancel;
                    throw new Exception(PopupMessages.EVENTS_DATA_ERROR);
                }
                else
                {
                    DiagnosticParsing retries = DiagnosticParsing.SuccessLocal;                    

                    WirelessPacket wpNetworkStats = new WirelessPacket(nodeGlobal);
                    wpNetworkStats.MessageType = MessageType.NetworkStatisticsRequest;

                    List<WirelessPacket> recvPacket = new List<WirelessPacket>();

                    // Blocks the calling thread for five seconds before the port is opened.
                    Thread.Sleep(5000);
                    if (this.m_objCommMgr.OpenPort() == EResult.PASS)
                    {
                        // The request is only judged by its result and by the packets collected in
                        // recvPacket.
                        EResult objResult = this.m_objCommMgr.SendPacket(wpNetworkStats, 2000, 300, 3, ref recvPacket, retries);

                        // At least two packets are required because the statistics are read from
                        // the second packet (index 1).
                        if (objResult == EResult.PASS && recvPacket != null && recvPacket.Count > 1)
                        {
                            // The first payload byte of the second packet is the device count,
                            // gateway included. It sets how many records fillNetworkStatData reads
                            // and how many RSSI bytes each record holds.
                            int nCount = Convert.ToInt32(recvPacket[1].Payload[0].ToString());

                            nErrorResult = fillNetworkStatData(recvPacket, ref lstNetworkStats, nCount);

                            // The parse result replaces the fill result, so only the parse outcome
                            // decides the early return below.
                            nErrorResult = ParseNetworkStatsData(lstNetworkStats);

                            if (nErrorResult == -1) return nErrorResult;

                            diagResult = DialogResult.OK;
                        }
                        else
                        {
                            // flag records that the user has already been told there are no
                            // statistics. If an exception follows, the catch block returns -2 and
                            // does not show a second, port-error popup.
                            DisplayMessageToUser(PopupMessages.NO_NETWORK_STATS, DisplayMessageType.ERROR);

                            flag = true;
                            diagResult = DialogResult.Cancel;
                        }
                    }
                }
                // Reached on success, when no statistics arrived, and when OpenPort does not pass.
                // Callers get 0 only on success.
                if (diagResult == DialogResult.OK) return 0;
                if (flag) return -2; // no information available
                DisplayMessageToUser(PopupMessages.PORT_ERROR, DisplayMessageType.ERROR);
                return -1; // error in retrieving network stats
            }
            catch(Exception exp)
            {
                // Return codes: -1 means the request failed or could not be read and a port error
                // has been shown; -2 means the gateway gave no statistics and the user has already
                // been told.
                if (!flag)
                {
                    DisplayMessageToUser(PopupMessages.PORT_ERROR, DisplayMessageType.ERROR);
                    return -1; // error in retrieving network stats
                }
                else return -2; // no information available
            }
            finally
            {
                this.m_objCommMgr.ClosePort();
            }
        }

        /// <summary>
        /// Method to fill onto the local NetworkStatsInformation holder class from the packet received.
        /// </summary>
        /// <param name="lstResponse">Network Stats Packet with Live Events (If any)</param>
        /// <param name="m_lstNetworkStats">to hold the parsed Network Stats data</param>
        /// <param name="iDeviceCount">Number of Devices in the Network - includes the Gateway as well.</param>
        /// <returns>Returns -1 if there is some error during parsing the network stats otherwise 0</returns> 
        private int fillNetworkStatData(List<WirelessPacket> lstResponse, ref List<HelperClasses.NetworkStatsManager> m_lstNetworkStats , int iDeviceCount)
        {
            // The response layout is one fixed-size record per device, all read from
            // lstResponse[1] starting at payload index 1 (index 0 holds the count). With N
            // devices, a record is N-1 RSSI bytes, 2 retransmission bytes, 1 rejoin byte and 4
            // serial bytes, so N+6 bytes. For example, N = 4 gives 10 bytes per device and 40
            // bytes in all, at payload indexes 1 to 40.
            try
            {
                int nDeviceCount = iDeviceCount;

                int nPayLoadCtr = 1, nIndex = 1;

                // nPayLoadCtr is never reset between devices. Each record starts where the
                // previous one ended, so any miscount shifts every later device.
                for (int k = 0; k < iDeviceCount; k++)
                {
                    /// To reduce the overhead of resetting everytime
                    iDeviceCount = nDeviceCount;

                    HelperClasses.NetworkStatsManager nsInfo = new HelperClasses.NetworkStatsManager();

                    int j = 0;
                    // A device reports an RSSI for every other device but not for itself, hence
                    // N-1 values. ParseNetworkStatsData relies on this when it skips the device's
                    // own serial number.
                    while (j < iDeviceCount - 1)
                    {
                        nsInfo.DeviceRSSI.Add(Convert.ToInt32(lstResponse[nIndex].Payload[nPayLoadCtr++]));
                        j++;
                    }

                    byte[] arrNetworkStats = new byte[2];
                    int i = 0;
                    while (i < 2)
                    {
                        arrNetworkStats[i] = lstResponse[nIndex].Payload[nPayLoadCtr++];
                        i++;
                    }
                    // The two retransmission bytes are turned into a hex string in their received
                    // order and then into decimal. Their byte order therefore follows
                    // GUI.NetworkStats.GetHexStringFromBytes and HexToDec.
                    string hexStr = GUI.NetworkStats.GetHexStringFromBytes(arrNetworkStats);

                    /// Convert the Hexadecimal string to decimal string
                    nsInfo.deviceRetransmissionCount = HexToDec(hexStr);

                    // The rejoin count is a single byte, so it ranges from 0 to 255.
                    nsInfo.deviceDeviceRe_JoinEvents = lstResponse[nIndex].Payload[nPayLoadCtr++].ToString();

                    arrNetworkStats = new byte[4];
                    i = 0;
                    while (i < 4)
                    {
                        arrNetworkStats[i] = lstResponse[nIndex].Payload[nPayLoadCtr++];
                        i++;
                    }

                    UInt32 SN = 0;
                    // BitConverter reads the four serial bytes in the machine's byte order, which
                    // on Windows is little-endian: bytes 01 00 00 00 give serial "1".
                    SN = BitConverter.ToUInt32(arrNetworkStats, 0);

                    nsInfo.DeviceSerialNumber = SN.ToString();

                    m_lstNetworkStats.Add(nsInfo);
                }
                return 0; // parsing is perfect
            }
            catch
            {
                return -1; // error in parsing
            }
        }

        /// <summary>
        /// Method to Parse the Network Health statistics from the Network Stats Information.
        /// </summary>
        /// <param name="m_lstNetworkStats">the parsed Network Stats data</param>
        /// <returns>Returns 1 on success otherwise -1</returns>
        private int ParseNetworkStatsData(List<HelperClasses.NetworkStatsManager> m_lstNetworkStats)
        {
            try
            {
                // Cleared first so that a failed or empty parse never leaves the Advanced Stats
                // data marked valid from an earlier retrieval.
                bIsNetworkStatsDataValid = false;

                if (m_lstNetworkStats != null)
                {
                    /// read the serial numbers from the packet.
                    string[] strarrDeviceSerialNumbers = new string[m_lstNetworkStats.Count];
                    int i = 0;
                    for (; i < m_lstNetworkStats.Count; i++)
                    {
                        strarrDeviceSerialNumbers[i] = m_lstNetworkStats[i].DeviceSerialNumber;
                    }

                    lstNetworkStatsPair = new List<NetworkStatsPair>();
                    i = 0;
                    for (; i < m_lstNetworkStats.Count; i++)
                    {
                        // Pairs device i with every other device, stepping through the serial list
                        // and skipping device i's own entry. With devices A, B and C, B's two RSSI
                        // values become the pairs B-A and B-C: at k = 1, index 1 is B itself, so j
                        // moves to 2 before the pair is made.
                        int j = 0;
                        for (int k = 0; k < m_lstNetworkStats[i].DeviceRSSI.Count; k++)
                        {
                            NetworkStatsPair tempNST = new NetworkStatsPair();

                            tempNST.strDeviceSerialNumber1 = m_lstNetworkStats[i].DeviceSerialNumber;

                            // The skip only happens when the device's own serial number is exactly
                            // at position j. Two devices reporting the same serial number change
                            // which entries are skipped.
                            if (strarrDeviceSerialNumbers[j].Equals(m_lstNetworkStats[i].DeviceSerialNumber))
                            {
                                j++;
                            }
                            tempNST.strDeviceSerialNumber2 = strarrDeviceSerialNumbers[j];
                            tempNST.nRSSI = m_lstNetworkStats[i].DeviceRSSI[k];

                            lstNetworkStatsPair.Add(tempNST);
                            j++;
                        }
                    }

                    ValidateNetworkStatsData();
                    // Success is 1 here, not 0. RetrieveNetworkStats only checks for -1.
                    return 1; // please don't throw 0 for anyone's operation for now
                }
                else
                    lstNetworkStatsPair = null;
            }
            catch
            {
                // Any failure leaves lstNetworkStatsPair null. ValidateNetworkStatsData then keeps
                // the data marked invalid.
                lstNetworkStatsPair = null;
                return -1;
            }
            return -1;
        }

#endif
        /// <summary>
        /// Method to validate the Network Stats Data
        /// </summary>
        private void ValidateNetworkStatsData()
        {
            // A new data set resets the flag, so the "info not present" warning can be shown once
            // more for this retrieval.
            bRightClickInfoNotPresentMessageDisplayed = false; // initialize flag

            bIsNetworkStatsDataValid = false;
            if ((lstNetworkStatsPair == null) || (lstNetworkStatsPair.Count == 0))
            {
                return;
            }
            else
            {
                for (int i = 0; i < lstNetworkStatsPair.Count; i++)
                {
                    // An RSSI of 127 means no reading for that pair. The data counts as valid as
                    // soon as one pair holds anything else, even if all the other pairs are 127.
                    if (lstNetworkStatsPair[i].nRSSI == 127)
                    {
                        // continue
                    }
                    else
                    {
                        bIsNetworkStatsDataValid = true;
                        break;
                    }
                }
            }
        }
        #endregion

        #region Network Topology Data

        /// <summary>
        /// Fills the parent and child serial numbers of every device from the slot numbers of the other devices
        /// </summary>
#if DIAGNOSTICVIEW_EARLIER
        private void UpdateSerialNumbers()
        {
            // Column indexes follow the order in DefineDatatables: 0 slot, 1 serial, 4/5 Parent1
            // serial/slot, 7/8 Parent2, 10/11 Parent3, 13-16 child serials, 17-20 child slots and
            // 21-24 child RSSIs. Adding or moving a column there breaks these indexes.
            if (dtNetworkTopology != null)
            {
                // Each row's serial number is copied into every other row that names its slot as a
                // parent or child. The cost is rows squared, and slot numbers are matched by their
                // string form.
                for (int nSourceRow = 0; nSourceRow < dtNetworkTopology.Rows.Count; nSourceRow++)
                {
                    string strSlotNumber = dtNetworkTopology.Rows[nSourceRow][0].ToString();
                    object objSerialNumber = dtNetworkTopology.Rows[nSourceRow][1];

                    for (int nTargetRow = 0; nTargetRow < dtNetworkTopology.Rows.Count; nTargetRow++)
                    {
                        // A row is never matched against itself, so a device listing its own slot
                        // as a parent or child gets no serial number from this pass.
                        if (nSourceRow == nTargetRow)
                        {
                            continue;
                        }

                        DataRow drTarget = dtNetworkTopology.Rows[nTargetRow];

                        /// Parent 1 and Parent 2
                        if (strSlotNumber.Equals(drTarget[5].ToString()))
                        {
                            drTarget[4] = objSerialNumber;
                        }
                        if (strSlotNumber.Equals(drTarget[8].ToString()))
                        {
                            drTarget[7] = objSerialNumber;
                        }

                        /// Parent 3 is available only for Class A networks
                        if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.CLASSA && strSlotNumber.Equals(drTarget[11].ToString()))
                        {
                            drTarget[10] = objSerialNumber;
                        }

                        /// Child 1 to Child 4
                        for (int nChild = 0; nChild < 4; nChild++)
                        {
                            if (strSlotNumber.Equals(drTarget[17 + nChild].ToString()))
                            {
                                drTarget[13 + nChild] = objSerialNumber;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Retries to add the pooled parent child relationships to the topology and removes the ones which could be added.
        /// </summary>
        private void UpdateChildrenUsingPoolData()
        {
            if (dtNetworkTopology != null)
            {
                // Matches are collected first and removed after the loop, because removing items
                // from lstRelationsPool while enumerating it would throw.
                List<ParentChildRelationship> lstAddedRelations = new List<ParentChildRelationship>();

                foreach (ParentChildRelationship objRelation in lstRelationsPool)
                {
                    // bNew is false, so a relationship that still cannot be added is not pooled a
                    // second time. It simply stays in the pool for the next retry.
                    if (UpdateChildren(objRelation.nParentSlot, objRelation.nChildSlot, objRelation.nRSSI, false))
                    {
                        lstAddedRelations.Add(objRelation);
                    }
                }

                foreach (ParentChildRelationship objRelation in lstAddedRelations)
                {
                    lstRelationsPool.Remove(objRelation);
                }
            }
        }

        /// <summary>
        /// Adds the scan results from the payload, six bytes per device.
        /// </summary>
        /// <param name="bytearrPayload">Scan result payload</param>
        private void AddScanResult(byte[] bytearrPayload)
        {
            // A payload whose length is not a multiple of six is ignored as a whole, so a partial
            // record never adds a row. dtScan must already have been created by DefineDatatables.
            if (bytearrPayload != null && bytearrPayload.Length % 6 == 0)
            {
                for (int nOffset = 0; nOffset < bytearrPayload.Length; nOffset += 6)
                {
                    // Rows.Add with an empty value array creates a row with all columns null. The
                    // columns are then set one at a time.
                    DataRow drScan = dtScan.Rows.Add(new object[0]);
                    // Only the first byte of each six-byte record is stored. It goes into the
                    // SerialNumber column, which has the string type.
                    drScan[0] = bytearrPayload[nOffset];
                    drScan[1] = ((nOffset / 6) % 2 == 0) ? (byte)1 : (byte)2;
                    drScan[2] = ((nOffset / 6) % 2 == 0) ? (byte)2 : (byte)1;
                }
            }
        }

        /// <summary>
        /// Creates the scan and network topology tables with their columns.
        /// </summary>
        public void DefineDatatables()
        {
            // Both tables are rebuilt from scratch, so any rows they held before are dropped. The
            // column order fixes the numeric indexes used in UpdateSerialNumbers and
            // UpdateChildren.
            dtScan = new DataTable();
            dtScan.Columns.Add("SerialNumber", typeof(string));
            dtScan.Columns.Add("Type", typeof(byte));
            dtScan.Columns.Add("Status", typeof(byte));

            dtNetworkTopology = new DataTable();
            dtNetworkTopology.Columns.Add("SlotNumber", typeof(byte));
            dtNetworkTopology.Columns.Add("DeviceSerialNumber", typeof(string));
            dtNetworkTopology.Columns.Add("SLCAddress", typeof(string));
            dtNetworkTopology.Columns.Add("DeviceType", typeof(byte));

            /// Serial number, slot and RSSI of each of the three parents
            for (int nParent = 1; nParent <= 3; nParent++)
            {
                dtNetworkTopology.Columns.Add("Parent" + nParent + "SerialNumber", typeof(string));
                dtNetworkTopology.Columns.Add("Parent" + nParent + "Slot", typeof(byte));
                dtNetworkTopology.Columns.Add("Parent" + nParent + "RSSI", typeof(byte));
            }

            /// Serial numbers, then slots, then RSSIs of the four children
            for (int nChild = 1; nChild <= 4; nChild++)
            {
                dtNetworkTopology.Columns.Add("Child" + nChild + "SerialNumber", typeof(string));
            }
            for (int nChild = 1; nChild <= 4; nChild++)
            {
                dtNetworkTopology.Columns.Add("Child" + nChild + "Slot", typeof(byte));
            }
            for (int nChild = 1; nChild <= 4; nChild++)
            {
                dtNetworkTopology.Columns.Add("Child" + nChild + "RSSI", typeof(byte));
            }

            dtNetworkTopology.Columns.Add("BatteryLife", typeof(string));
            dtNetworkTopology.Columns.Add("NumberOfNotJoinedDevices", typeof(string));
            dtNetworkTopology.Columns.Add("NotJoinedDevicesCommaSeparatedInfo", typeof(string));
            dtNetworkTopology.Columns.Add("DeviceCount", typeof(string));
            dtNetworkTopology.Columns.Add("MeshNetworkType", typeof(string));
            dtNetworkTopology.Columns.Add("BuildNumber", typeof(string));
            dtNetworkTopology.Columns.Add("Precommissioned", typeof(string));
        }

        /// <summary>
        /// Adds the child slot and RSSI to the first free child column of the parent device.
        /// </summary>
        /// <param name="nParentSlot">Slot of the parent device</param>
        /// <param name="nChildSlot">Slot of the child device</param>
        /// <param name="nRSSI">RSSI of the link</param>
        /// <param name="bNew">true to keep the relationship in the pool when it could not be added</param>
        /// <returns>true if the child was added to the parent</returns>
        private bool UpdateChildren(byte nParentSlot, byte nChildSlot, byte nRSSI, bool bNew)
        {
            // A slot of 127 stands for no device, so such a link is neither stored nor pooled.
            if (nParentSlot == 127 || nChildSlot == 127)
            {
                return false;
            }

            bool bChildAdded = false;
            if (dtNetworkTopology != null)
            {
                foreach (DataRow drDevice in dtNetworkTopology.Rows)
                {
                    // The parent is found by comparing string forms, which works whether the slot
                    // cell holds a byte or is empty.
                    if (drDevice[0].ToString() == nParentSlot.ToString())
                    {
                        for (int nChild = 0; nChild < 4; nChild++)
                        {
                            // An unset cell is DBNull, whose string form is empty, so this finds
                            // the first free child position. A parent holds at most four children;
                            // a fifth goes to the pool when bNew is set.
                            if (drDevice[17 + nChild].ToString().Equals(string.Empty))
                            {
                                drDevice[17 + nChild] = nChildSlot;
                                drDevice[21 + nChild] = nRSSI;
                                bChildAdded = true;
                                break;
                            }
                        }

                        // Stops at the first row with the parent's slot, so when slots are
                        // duplicated only one of those rows gets the child.
                        if (bChildAdded)
                        {
                            break;
                        }
                    }
                }
            }

            // The link is kept in lstRelationsPool so that UpdateChildrenUsingPoolData can retry
            // it, for example after the parent's row has been added.
            if (bNew && !bChildAdded)
            {
                ParentChildRelationship objRelation = new ParentChildRelationship();
                objRelation.nParentSlot = nParentSlot;
                objRelation.nChildSlot = nChildSlot;
                objRelation.nRSSI = nRSSI;
                lstRelationsPool.Add(objRelation);
            }
            return bChildAdded;
        }

        /// <summary>
        /// Validates the data
        /// </summary>
        /// <returns>Returns true always</returns>
        private bool ValidateAll()
        {
            return true;
        }
#endif

        #endregion

        #region Event Handler
        /// <summary>
        /// Event Handler to handle events from Core.
        /// </summary>
        /// <param name="objSender">Source of the Event.</param>
        /// <param name="objEvent">EntityEventArgs to determine which event occured.</param>
#if DIAGNOSTICVIEW_EARLIER
        public void EventHandler(object objSender, EntityEventArgs objEvent)
        {
            bool bIsRetryValue = false;
            if (null != objEvent)
            {
                // The active project is fetched again on every event, so m_objRootEntity follows
                // project switches, and may become null, even for events this handler otherwise
                // ignores.
                this.m_objRootEntity = this.m_objIProjectMgr.GetActiveProject();

                string strEventName = objEvent.EventName;
                switch (strEventName)
                {
                    // New and opened projects are handled the same way.
                    case "CreateNewFileCompleted":
                    case "OpenFileCompleted":
                        {
                            Entity objEntity = objEvent.EntityOnEvent as Entity;
                            if (objEntity != null)
                            {
                                string strEntityName = objEntity.GetPropertyValue("Name");
                                string strEntityID = objEntity.GetPropertyValue("Id");
                                if (m_objIToolInfrastructure != null)
                                {
                                    string strToolname = m_objIToolInfrastructure.GetToolName();
                                    DisplayMessageToUser(strEntityName + "-" + strEntityID, DisplayMessageType.INFORMATION);
                                }
                            }
                            break;
                        }                        
                } 
            }
        }
#endif
        #endregion        
    }
}
