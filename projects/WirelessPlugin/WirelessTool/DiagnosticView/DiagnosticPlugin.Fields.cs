using System;
using System.Data;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Controls;
using System.Threading;
using System.Timers;
using System.Xml.Linq;
using ToolFramework;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.Domain.Behaviors;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.Domain.Entities;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.Presentation;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.Domain.Repository;
using System.Collections.Generic;
using Honeywell.Aegis.Docking;
//using Honeywell.Device.Base.DLLAccess;
//using Honeywell.Device.Comm.Common.DLLAccess;
//using Honeywell.Integration.NetworkWizard;
using PlanningEditor.DrawLib.Globals;
//using Honeywell.Device.Base.Objects;
//using Honeywell.Device.Comm.Common.Objects;
//using Honeywell.Device.SmartRadio.DLLAccess;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Windows.Media;
//using Honeywell.Device.SmartMux.DLLAccess;
//using Honeywell.WirelessTool.WirelessPlugin.Diagnostics.BAL.Domain.values;


namespace Honeywell.WirelessTool.DiagnosticView
{
    /// <summary>
    /// This Plugin deals with the Diagnostic menu and the Network Topology View.
    /// </summary>
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        private int nRSSILimitForExcellentDevices = 50;
        private int nRSSILimitForGoodDevices = 75;
        public List<WeakLinksTracker> lstWeakLinksTracker = new List<WeakLinksTracker>();
        public List<ClassATracker> lstClassATracker = new List<ClassATracker>();
        private List<byte> lstbyteSlotNumbers = new List<byte>();

        string strFileName = "DiagnosticPlugin.cs";

        //In order to keep track of the number of menu items added to the Diagnostic Menu.
        private Dictionary<int, ToolStripItem> m_dctDiagMenuItems = new Dictionary<int, ToolStripItem>();
        private readonly string RETRIEVE_NETWORK_STATISTICS = ControlStrings.RETRIEVE_NETWORK_STATISTICS;
        private readonly string MESH_WIRELESS = ControlStrings.MESH_WIRELESS;
        private readonly string NETWORK_SNAPSHOT = ControlStrings.NETWORK_SNAPSHOT;
        private readonly string EVENT_INFORMATION = ControlStrings.EVENT_INFORMATION;

        private System.Drawing.Color clrSelectedEntity = System.Drawing.Color.AliceBlue;
        private System.Drawing.Color clrParentEntity = System.Drawing.Color.Red;
        private System.Drawing.Color clrChildEntity = System.Drawing.Color.Black;

        private PropertiesForm propForm = new PropertiesForm();
        private LiveEventsTrackForm liveEventsTrackerForm = new LiveEventsTrackForm();
        private List<DeviceLabelsMapping> lstDeviceLabelsMapping = new List<DeviceLabelsMapping>();

        public EstimatedTimeRemainingClass objEstimatedTimeRemaining = new EstimatedTimeRemainingClass();

        #region Variables_For_Events_Handling
        private bool bCompleteNetwork = true;
        private int nNumberOfHardcodedNodes = 50;
        public bool bShowGatewayRebootMessage = true;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why lockObject
        /// guards shared state such as the live-event queue.
        /// </summary>
        private System.Timers.Timer t = new System.Timers.Timer();

        private int iLiveEventsTestSet = 1;

        private List<Bitmap> lstbmpsSnapshots = new List<Bitmap>();
        private List<ParentChildRelationship> lstRelationsPool = new List<ParentChildRelationship>();
        /// <summary>
        /// Contains Information on new device found
        /// </summary>
        private List<string> lstNewFoundDevices = new List<string>();
        private object lockObject = new object();
        private Queue<Object> m_QueueLiveEvents = new Queue<Object>();
        #endregion

        public int nSerialNumberDisplayDigits = -1;
        private char chPropertiesMergingDelimiter = ':';
        private int nHopCountReadFromProject = -1;
        private int nConnectionEntityTypeCode = 14;
        /// <summary>
        /// This list variable will act as a repository for maintaining the Connection Entity relationship
        /// Variable declared as public for clearing the variable on topologies.
        /// </summary>
        public List<ConnectionEntityRelationship> lstConnectionEntityRelationship = new List<ConnectionEntityRelationship>();
        /// <summary>
        /// This variable is used to set the breadcrumb at run-time, set the device properties at a dynamic station.
        /// </summary>
        public List<Entity> lstNetworkTopologyEntities = new List<Entity>();
        private string prjID = string.Empty;
        private string parentID = string.Empty;
        private int nStrapHeight = 20;
        //Variable declared to assign the unique ID to each device entity created
        private List<ParentChildEntities> lstParentChildEntities = new List<ParentChildEntities>();
        private byte nRSSIForDottedLines = 200;
        private string strHealthyRSSI = "60";
        public List<string> m_lstDevicesOnFire = new List<string>();
        #region Enumerated Features Declared For Selecting the Current Feature
#if REPEATED_DECLARATION // CurrentFeature is declared in DiagnosticPlugin.NestedTypes.cs with the members the code uses
        private enum CurrentFeature
        {
            NONE,
            DELETE,
            ADD,
            RESTORE,
            CONNECTION_LINES_TO_PARENT_ADDED,
            GRAPHICAL_VIEW_SELECTED
        }
#endif
        #endregion

        /// <summary>
        /// Starts at NONE until a feature is chosen.
        /// </summary>
        private CurrentFeature enumCurrentFeature = CurrentFeature.NONE;
        private bool bAddPropertiesForm = true;
        /// <summary>
        /// This dictionary stores the frequncy of the network for displaying in the network statistics form.
        /// </summary>
        private Dictionary<byte, string> dctFrequencyMapping = new Dictionary<byte, string>();

        /// <summary>
        /// This variable is used to compare the entity that is being created to avail its type name.
        /// </summary>
        public string strGroupEntityName = "Grouping";

        private int nXOffset = 10;
        private int nYOffset = 10;

        #region Devices_With_Decorators_and_Its_Details
        /// <summary>
        /// This list holds the devices with its Decorator Details
        /// </summary>
        public List<EntityDecoratorInfo> deviceSlcSlotDecoratorDetails = new List<EntityDecoratorInfo>();

        /// <summary>
        /// This list holds the devices with label Decorator Details which will be present on the
        /// top Half of the device
        /// </summary>
        public List<EntityDecoratorInfo> deviceLabelDecoratorDetails = new List<EntityDecoratorInfo>();

        /// <summary>
        /// This list holds the devices with battery Decorator Details which will be present on the
        /// bottom Half of the device
        /// </summary>
        public List<EntityDecoratorInfo> deviceBatteryDecoratorDetails = new List<EntityDecoratorInfo>();
        #endregion

        /// <summary>
        /// This variable contains the set of slot numbers and x,y postions
        /// only for the devices in a Network.
        /// </summary>
        public List<SlotWithXAndYCoordinates> lstSlotWithXAndYCoordinates = new List<SlotWithXAndYCoordinates>();
        /// <summary>
        /// For each device in network contains 
        /// entity X, Y positionans and deviceName,slotnumber.
        /// </summary>
        public Dictionary<string, SlotWithXAndYCoordinates> slotPositions = new Dictionary<string, SlotWithXAndYCoordinates>();

        private int lastAdjustOffsetForOrphanX = 50;
        private int lastAdjustOffsetForOrphanY = 50;
        /// <summary>
        /// This variable is used to store Entity X, Y Position with device properties
        /// </summary>
        public List<CoordinatesOfEntitiesWithSerialInfo> lstCoordinatesOfEntitiesWithSerialInfo = new List<CoordinatesOfEntitiesWithSerialInfo>();
        /// <summary>
        /// Used to store the Battery Backup details from Network Topology.
        /// </summary>
        public List<string> lstBatteryBackup = new List<string>();
        /// <summary>
        /// This dictionary is used to store entity properties.
        /// Entity cannot hold Battery Status details. So this dictionary is used for
        /// storing entity Battery Status.
        /// </summary>
        public Dictionary<string, string> batteryStatusDetails = new Dictionary<string, string>();
        int nHorizontalGap = 150;
        int nVerticalGap = 150;
        /// <summary>
        /// Shared starting X position for both mesh creation and the snapshot. nCommonX is reset to
        /// this value.
        /// </summary>
        int nInitialCommonX = 300;//For both Create Mesh Network and also at the Network Snapshot
        int nCommonX = 300;//This Variable is used during the Update_Mesh_Network alone.
        //In order to avoid breadcrumb lines going off the screen
        private int nMaximumLengthOfARow = 2000;
        private int nHorizontalOffset = 40;

        private int nVerticalOffset = 50;
        private int nCommonX_Reset = 50;

        //Variable to set the Level for all second level entities
        private int nY_SecondLevelOffset = 5;

        // A property, not a field: a WPF-typed field would keep the plug-in from loading where WPF does not run.
        private System.Windows.Media.Typeface typeFace_Device { get { return new System.Windows.Media.Typeface("Calibri"); } }
        private double nFontSizeOfDecorators_Middle = 5.0;
        private double nFontSizeOfDecorators_Bottom = 10.0;

        private List<TextDecoratorSets> lstTextDecoratorSets = new List<TextDecoratorSets>();
        /// <summary>
        /// This variable is used to store the Decorators used to display connection lines info
        /// </summary>
        private List<PlanningEditor.DrawLib.Globals.Decorator> lstTextDecorator_ConnectionLines = new List<PlanningEditor.DrawLib.Globals.Decorator>();

        private int nGroupingEntityTypeCode = 43;
        public int nPacketsRecieved_ForMessageDisplay = -1;

        SaveFileDialog objSaveFileDialog_Screenshots = new SaveFileDialog();

        #region Constructor of DiagnosticPlugin
        /// <summary>
        /// This constructor is used to initialize various variables used during the Network Topology plugin.
        /// </summary>
        public DiagnosticPlugin()
        {
            // The delegate is created in the constructor so that HideShowConnectionLines can be
            // invoked through it before any topology is built.
            dlgHideShowConnectionLines = new dlgtypeHideShowConnectionLines(HideShowConnectionLines);
        }
        #endregion

        #region Plugin_Interface_Methods
        public string CustomPropertyEditor(CustomEditorInput[] objTCustom)
        {
            // Echoes back the first input's source value unchanged. An empty array throws
            // IndexOutOfRangeException.
            return objTCustom[0].SourcePropertyValue;
        }

        public void RemoveWatchEntry(string strPropertyPath, string strPropertyName, string strAccessType)
        {
        }

        /// <summary>
        /// Always returns true, even when closing fails, because every exception is logged and
        /// swallowed. Menu items are removed first, then the status bar is cleared, then only
        /// windows of type Diagnostic are closed and disposed.
        /// </summary>
        public bool Uninitialize()
        {
            string strMethodName = "Uninitialize";
            try
            {
                RemoveDiagnosticMenuItems();
                DisplayStatusMessage("", enmMessgeType.Information);
                Form objMainForm = m_objIMainFrame as Form;
                if (objMainForm != null)
                {
                    // MdiChildren returns an array, so closing forms inside this loop does not
                    // disturb the enumeration.
                    foreach (Form objChildForm in objMainForm.MdiChildren)
                    {
                        CustomWindow objCustomWindow = objChildForm as CustomWindow;
                        if (objCustomWindow != null)
                        {
                            if (objCustomWindow.WindowType == enmWindowType.Diagnostic)
                            {
                                objCustomWindow.Close();
                                objCustomWindow.Dispose();
                            }
                        }
                        else
                        {
                            m_objIExceptionMgr.HandleInfo(strFileName, strMethodName, " window is null", enmExceptionType.Error, "");
                        }
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(strFileName, strMethodName, " form is null", enmExceptionType.Error, "");
                }
                if (m_objDockingMgr != null)
                {
                    // Clears all docking contents, not only the contents this plugin added.
                    m_objDockingMgr.Contents.Clear();
                }
            }
            catch (Exception ex)
            {
                m_objIExceptionMgr.HandleInfo(strFileName, strMethodName, ex.Message, enmExceptionType.Error, "");
            }
            return true;
        }

        public bool LayoutControlEventsHandler(string Eventname, string WindowName, string CtrlType, string CtrlName, object EntityInvolved)
        {
            return true;
        }

        public void EditorActivateHandler(string strEventName, string strWindowName, object Entity)
        {
        }

        public void EntityCreated(object objb)
        {
        }

        public void MonitorValues(string strPropertyPath, string strPropertyName, string strAccessType)
        {
        }

        public bool CustomEntityEditor(ref object objEntity, EditorRules objEditorRule)
        {
            return false;
        }

        public bool CustomEntityEditor(object tabsheet, ref object objEntity, EditorRules objEditorRule)
        {
            return false;
        }

        public void EventHandler(object sender, EntityEventArgs objEvent)
        {
            if (objEvent != null)
            {
                // The root entity is refreshed from the active project on every non-null event,
                // not only on the two file events handled below.
                m_objRootEntity = m_objIProjectMgr.GetActiveProject();
                string strEventName = objEvent.EventName;
                if (strEventName == "CreateNewFileCompleted" || strEventName == "OpenFileCompleted")
                {
                    Entity objEntityOnEvent = objEvent.EntityOnEvent;
                    if (objEntityOnEvent != null)
                    {
                        string strName = objEntityOnEvent.GetPropertyValue("Name");
                        string strId = objEntityOnEvent.GetPropertyValue("Id");
                        if (m_objIToolInfrastructure != null)
                        {
                            m_objIToolInfrastructure.GetToolName();
                            // The name and Id are shown using the INFORMATION message type. The
                            // return value of GetToolName is ignored.
                            DisplayMessageToUser(strName + "-" + strId, DisplayMessageType.INFORMATION);
                        }
                    }
                }
            }
        }
        #endregion

        #region All_Plugin_MethodsToReset_nCommonParameters

        #region ResetnCommonParameters
        private void ResetnCommonVariables()
        {
            // Update runs restart from nInitialCommonX, so nCommonX must be reset before each
            // layout pass, or positions keep drifting right.
            nCommonX = nInitialCommonX;
            nCommonY = 0;
        }
        #endregion

        #region SetnMaximumLengthOfARow
        private void SetnMaximumLengthOfARow()
        {
            if (dtNetworkTopology != null)
            {
                if (dtNetworkTopology.Rows != null)
                {
                    // Row length scales with the topology size. With nVerticalGap at 150, fewer
                    // than 20 rows give 600, 20 to 34 rows give 900, and 35 or more give 1200. A
                    // null table keeps the previous value, which starts at 2000.
                    if (dtNetworkTopology.Rows.Count < 20)
                    {
                        nMaximumLengthOfARow = 4 * nVerticalGap;
                    }
                    else
                    {
                        if (dtNetworkTopology.Rows.Count < 35)
                        {
                            nMaximumLengthOfARow = 6 * nVerticalGap;
                        }
                        else
                        {
                            nMaximumLengthOfARow = 8 * nVerticalGap;
                        }
                    }
                }
            }
        }
        #endregion

        #endregion

        #region ShowHideDecorators
        public void ShowHideDecorators()
        {
            try
            {
                // The create-mesh screen forces the bottom decorators on and the central and image
                // decorators off. Every other screen lets the detailed topology view toggle each
                // set.
                if (Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.enumScreenNameAlpha3 == Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.ScreenNameAlpha3.CREATE_MESH_NETWORK)
                {
                    Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Bottom(true);
                    Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Central(false, false);
                    Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.ShowOrHideDecorators_Image(false);
                }
                else
                {
                    try
                    {
                        Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.Decorators_Bottom_ShowHide();
                        Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.Decorators_Central_ShowHide();
                        Honeywell.WirelessTool.WirelessPlugin.WirelessPlugin.objNetworkTopologyDetailed.Decorators_Image_ShowHide();
                    }
                    catch { }
                }
            }
            catch { }
        }
        #endregion

        #region AddOrphanDevicesToDatabaseAndPlanningEditor
        /// <summary>
        /// Adds each node with an assigned profile from the network that matches the selected mesh
        /// row. Any exception ends the whole pass silently, and nodes already added stay added.
        /// </summary>
        private void AddOrphanDevicesToDatabaseAndPlanningEditor()
        {
            try
            {
                //On selection of data
                if (DiagnosticsGlobal.lstSystemConfiguration != null && DiagnosticsGlobal.lstSystemConfiguration.Count > 0 &&
                        WirelessPlugin.WirelessPlugin.objCreateMeshNetwork != null && WirelessPlugin.WirelessPlugin.objCreateMeshNetwork.lstDisplayedNode != null
                        && WirelessPlugin.WirelessPlugin.objCreateMeshNetwork.lstDisplayedNode[WirelessPlugin.WirelessPlugin.objCreateMeshNetwork.nRowIndexSelected] != null)
                {
                    int iSystem = 0;

                    //find the match for Network ID among network(s) available
                    for (iSystem = 0; iSystem < DiagnosticsGlobal.lstSystemConfiguration.Count; iSystem++)
                    {
                        // Compares network IDs by exact string equality with the mesh ID of the
                        // selected displayed node.
                        if (DiagnosticsGlobal.lstSystemConfiguration[iSystem].networkID.Equals(
                            WirelessPlugin.WirelessPlugin.objCreateMeshNetwork.lstDisplayedNode[WirelessPlugin.WirelessPlugin.objCreateMeshNetwork.nRowIndexSelected].strMeshID)
                        )
                        {
                            if (DiagnosticsGlobal.lstSystemConfiguration[iSystem].devicesProfileAssigned != null)
                            {
                                foreach (WirelessNode objNode in DiagnosticsGlobal.lstSystemConfiguration[iSystem].devicesProfileAssigned)
                                {
                                    AddOrphanDevice(objNode);
                                }
                            }

                            // Stops at the first matching network, so a later entry with the same
                            // network ID is never processed.
                            return;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        #endregion

        #region AddOrphanDevice
        private void AddOrphanDevice(WirelessNode objNode)
        {
            // The checks short-circuit, so RemoveDatarowIfSerialNumberMatches, which deletes rows,
            // runs only when the table and its rows exist. A node whose serial number is already
            // held by a kept row is not added a second time.
            if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology != null
                    && WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows != null && !RemoveDatarowIfSerialNumberMatches(objNode))
            {
                // The empty row must be added first, because PopulateDeviceFieldsInDatatable fills
                // it by index (Rows.Count - 1) and entity creation then reads that same last row.
                WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Add(new object[] { });//Added new object to row. This row was added to dtNetworkTopology and then its value was modified.
                WirelessPlugin.WirelessPlugin.objCreateMeshNetwork.PopulateDeviceFieldsInDatatable(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology,
                    WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count - 1, objNode);

                string strParentID = string.Empty;
                bool bRowIsSkipped = false;
                // Passes a null parent and false, and discards both the skip flag and strParentID.
                WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.CreateEntityForDeviceFoundAndAddToParent(
                    WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count - 1],
                    null, false, ref bRowIsSkipped);
            }
        }
        #endregion

        #region RemoveDatarowIfSerialNumberMatches
        private bool RemoveDatarowIfSerialNumberMatches(WirelessNode objNode)
        {
            bool bFlag_FireAlarm = false;
            List<DataRow> lstdataRowsToBeRemoved = new List<DataRow>();
            for (int i = 0; i < WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Count; i++)
            {
                if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][1] != null
                    && WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][1].ToString().Equals(objNode.SerialNo))
                {
                    if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3] != null && !WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString().Equals(string.Empty))
                    {
                        // A row whose column 3 parses to 1 or 70 is always kept, and the method
                        // returns true, so the caller does not add the node again. If column 3 is
                        // not numeric, int.Parse throws here. The exception is not caught in this
                        // method or in AddOrphanDevice, so it reaches the try in
                        // AddOrphanDevicesToDatabaseAndPlanningEditor and stops the remaining
                        // nodes.
                        if (int.Parse(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) == 1 || int.Parse(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][3].ToString()) == 70)
                        {
                            bFlag_FireAlarm = true;
                            continue;
                        }
                    }

                    // A matching row is kept only when its column 0 holds something other than
                    // empty, "0" or "127". Otherwise the row is queued for removal so that a fresh
                    // row can be added for the same serial number.
                    if (WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][0] != null &&
                        !WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][0].ToString().Equals(string.Empty) &&
                        !WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][0].ToString().Equals("0") &&
                        !WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i][0].ToString().Equals("127"))//Why 127  - because string value is returned as 0x127 for uninitiated hops
                    {
                        bFlag_FireAlarm = true;
                    }
                    else
                    {
                        lstdataRowsToBeRemoved.Add(WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows[i]);
                    }
                }
            }

            // Rows are removed only after the scan, because removing inside the index loop would
            // shift later rows and skip one.
            foreach (DataRow dataRowTBRemoved in lstdataRowsToBeRemoved)
            {
                WirelessPlugin.WirelessPlugin.objDiagnosticPlugin.dtNetworkTopology.Rows.Remove(dataRowTBRemoved);
            }

            // Returns true if at least one row with the same serial number was kept. In that case
            // the caller adds nothing.
            return bFlag_FireAlarm;
        }
        #endregion

        #region ClearNewDevicesList
        public void ClearNewDevicesList()
        {
            try
            {
                // Empties the new-device list. Any exception is ignored.
                lstNewFoundDevices.Clear();
            }
            catch
            { }
        }
        #endregion
        #region AVBaseband Additional Data
        public void GetDeviceTypeFromNetworkTopologyResponse(int rowID)
        {
            try
            {
                // Column 3 holds the device type. If parsing fails, DeviceType keeps its previous
                // value.
                DeviceType = int.Parse(dtNetworkTopology.Rows[rowID][3].ToString());
            }
            catch
            {
            }
        }

        public void GetMUBootloaderVersionFromNetworkTopologyResponse(int rowID)
        {
            try
            {
                // Column 36 holds the packed bootloader and revision byte. If conversion fails,
                // MU_BootloaderVersion keeps its previous value.
                if (dtNetworkTopology.Rows[rowID][36] != null)
                {
                    //0x0040 means    M&U Bootloader  M&U Block Revision  0         0            H&W REV             Sub-Rev field 
                    //This part of code converts a value to binary and selects the sub-rev field (App rev is not got from nwtopology now)
                    string strOneByte = UtilitySupport.DecimalToBase(Convert.ToInt32(dtNetworkTopology.Rows[rowID][36].ToString()), 2);

                    //Create binary with 8 bits always instead just the necesary bits only for 40; 
                    if (strOneByte.Length < 8)
                    {
                        string strTemp = string.Empty;

                        for (int i = 0; i < (8 - strOneByte.Length); i++)
                        {
                            strTemp += "0";
                        }

                        strOneByte = strTemp + strOneByte;
                    }

                    // Takes bits 3 to 6 of the padded 8-bit string. For example, 64 becomes
                    // "1000000", is padded to "01000000", and Substring(3, 4) gives "0000". A
                    // value above 255 gives more than 8 digits and is not padded, so index 3 then
                    // points at a different bit.
                    MU_BootloaderVersion = strOneByte.Substring(3, 4);
                }
            }
            catch
            {
            }
        }

        public void GetAVBaseSpecificInfoFromNetworkTopologyResponse(int rowID)
        {
            try
            {
                // All three AV base columns must be non-null, or none of the AV fields are
                // updated.
                if (dtNetworkTopology.Rows[rowID][38] != null
                    && dtNetworkTopology.Rows[rowID][39] != null
                    && dtNetworkTopology.Rows[rowID][40] != null)
                {
                    // Column 39 is passed as config 2 and column 40 as config 1. ParseAVBaseData
                    // takes config 2 first, so this order must match its parameters.
                    string strNetworkRow_AvBaseConfig2 = dtNetworkTopology.Rows[rowID][39].ToString();
                    string strNetworkRow_AvBaseConfig1 = dtNetworkTopology.Rows[rowID][40].ToString();
                    string strNetworkRow_AVBaseBatteryInfo = dtNetworkTopology.Rows[rowID][38].ToString();
                    UtilitySupport.ParseAVBaseData(strNetworkRow_AvBaseConfig2, strNetworkRow_AvBaseConfig1,
                        strNetworkRow_AVBaseBatteryInfo, ref this.AVBaseCnfg1, ref this.AVBaseCnfg2, ref this.AVBaseBatteryVal);
                }
            }
            catch
            {

            }
        }

        public void GetHardwareVersionFromNetworkTopologyResponse(int rowID)
        {
            try
            {
                // Column 41 is copied as text with no parsing.
                if (dtNetworkTopology.Rows[rowID][41] != null)
                {
                    HWRevision = (dtNetworkTopology.Rows[rowID][41].ToString());
                }
            }
            catch
            { }
        }

        public void GetMUSessionIDFromNetworkTopologyResponse(int rowID)
        {
            try
            {
                // Column 42 is copied as text with no parsing.
                if (dtNetworkTopology.Rows[rowID][42] != null)
                {
                    MUSessionID = (dtNetworkTopology.Rows[rowID][42].ToString());
                }
            }
            catch
            { }
        }
        #endregion

    }
}
