using System.Collections.Generic;
using Honeywell.WirelessTool.WirelessInterfaces;
using Honeywell.WirelessTool.WirelessPlugin.SystemConfiguration.BAL;
using System.Windows;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public static class DiagnosticsGlobal
    {
        private const char cCommaSeparator = ',';

        #region getting list of downloaded nodes
        /// <summary>
        /// Returns the child collection of the DownloadedNodesList entity, or null when the entity
        /// is absent, has no children, or any step throws.
        /// </summary>
        public static ToolFramework.EntityCollection GetDownloadedNodesList(ToolFramework.Entity m_objPrjRootEntity, ToolFramework.IProjectMgr m_objIProjectMgr)
        {
            try
            {
                ToolFramework.Entity entityDownloadedNodesList = m_objPrjRootEntity.EntityCollection.GetEntity("DownloadedNodesList");
                // Children must be loaded before EntityCollection can be read.
                m_objIProjectMgr.LoadEntityUptoLeaf(ref entityDownloadedNodesList);

                if (entityDownloadedNodesList != null && entityDownloadedNodesList.EntityCollection != null)
                {
                    return entityDownloadedNodesList.EntityCollection;
                }
            }
            catch
            {
            }
            return null;
        }

        #endregion

        #region get all the downloaded nodes
        /// <summary>
        /// The out list is empty when nothing is stored and null when reading throws, so callers
        /// must check for both.
        /// </summary>
        public static void GetDownloadedNodesList(ToolFramework.Entity m_objPrjRootEntity, out List<DownloadedNodes> lstDownloadedNodes, ToolFramework.IProjectMgr m_objIProjectMgr)
        {
            lstDownloadedNodes = new List<DownloadedNodes>();
            try
            {
                ToolFramework.EntityCollection entityCollDownloadedNodes = GetDownloadedNodesList(m_objPrjRootEntity, m_objIProjectMgr);
                if (entityCollDownloadedNodes != null && entityCollDownloadedNodes.Count > 0)
                {
                    for (int i = 0; i < entityCollDownloadedNodes.Count; i++)
                    {
                        ToolFramework.Entity entityDownloadedNodes = entityCollDownloadedNodes[i];
                        m_objIProjectMgr.LoadEntityUptoLeaf(ref entityDownloadedNodes);
                        DownloadedNodes NodesDownloaded = new DownloadedNodes();
                        NodesDownloaded.NetworkID = entityDownloadedNodes.GetPropertyValue("NetworkID");
                        NodesDownloaded.NodesList = entityDownloadedNodes.GetPropertyValue("NodesList");

                        lstDownloadedNodes.Add(NodesDownloaded);
                    }
                }
            }
            catch
            {
                lstDownloadedNodes = null;
            }
        }
        #endregion
      
        #region getting CSV representation of child details for slot 5 onwards
        /// <summary>
        /// Each triple ends with a trailing comma, so concatenated triples split into 3n+1 parts
        /// with an empty last part. Example: slot 5, RSSI 200, address 12 gives "5,200,12,".
        /// </summary>
        public static string GetCSVForFifthChildOnwards(byte nSlotNumber, byte nRSSI, byte nAddress)
        {
            string childDetails = nSlotNumber.ToString() + cCommaSeparator +
                                    nRSSI.ToString() + cCommaSeparator +
                                    nAddress.ToString() + cCommaSeparator;
            return childDetails;
        }
        #endregion

        #region get the strut of child details of a given slot number from CSV
        /// <summary>
        /// Returns the first child with a matching slot; when none matches, a default struct with
        /// all fields zero is returned, which cannot be told apart from a real slot 0 entry.
        /// </summary>
        public static ChildDetails GetSpecificChildDetailsFromCSV(byte nSlotNumber, string strCSV)
        {
            List<ChildDetails> lstChildDetails = GetAllChildDetailsFromCSV(strCSV);
            if (lstChildDetails.Count > 0)
            {
                for (int i = 0; i < lstChildDetails.Count; i++)
                {
                    if (lstChildDetails[i].nSlotNumber == nSlotNumber)
                    {
                        return lstChildDetails[i];
                    }
                }
            }

            return new ChildDetails();
        }
        #endregion

        #region get all the child details in CSV format as list of struct
        public static List<ChildDetails> GetAllChildDetailsFromCSV(string strCSV)
        {
            List<ChildDetails> lstChildDetails = new List<ChildDetails>();
            // strCSV must not be null; an empty string gives an empty list.
            if (!strCSV.Equals(string.Empty))
            {
                string[] strarrReadings = strCSV.Split(cCommaSeparator);

                // Only accepts the 3n+1 shape made by GetCSVForFifthChildOnwards. Example:
                // "5,200,12,6,90,3," splits into 7 parts, giving 2 children. Any other count
                // yields an empty list.
                if ((strarrReadings.Length - 1) % 3 == 0)
                {
                    for (int i = 0; i < ((strarrReadings.Length - 1) / 3); i++)
                    {
                        ChildDetails childDetails = new ChildDetails();
                        // Byte.Parse throws on non-numeric text or values above 255, and the
                        // exception is not caught here.
                        childDetails.nSlotNumber = System.Byte.Parse(strarrReadings[3 * i]);
                        childDetails.nRSSI = System.Byte.Parse(strarrReadings[(3 * i) + 1]);
                        childDetails.nAddress = System.Byte.Parse(strarrReadings[(3 * i) + 2]);

                        lstChildDetails.Add(childDetails);
                    }
                }
            }
            return lstChildDetails;
        }
        #endregion

        #region getting list of device labels mapping
        /// <summary>
        /// Appends to the caller's list rather than replacing it; on any exception the entries
        /// added so far stay and the rest are skipped.
        /// </summary>
        public static void GetDeviceLabelsMapping(ToolFramework.Entity m_objPrjRootEntity, ref List<DeviceLabelsMapping> lstDeviceLabelsMapping, ToolFramework.IProjectMgr m_objIProjectMgr)
        {
            try
            {
                ToolFramework.Entity entityDeviceLabelsEntity = m_objPrjRootEntity.EntityCollection.GetEntity("DeviceLabels");
                m_objIProjectMgr.LoadEntityUptoLeaf(ref entityDeviceLabelsEntity);

                if (entityDeviceLabelsEntity != null && entityDeviceLabelsEntity.EntityCollection != null)
                {
                    for (int i = 0; i < entityDeviceLabelsEntity.EntityCollection.Count; i++)
                    {
                        ToolFramework.Entity entityDeviceLabel = entityDeviceLabelsEntity.EntityCollection[i];
                        m_objIProjectMgr.LoadEntityUptoLeaf(ref entityDeviceLabel);

                        DeviceLabelsMapping deviceLabelsMapping = new DeviceLabelsMapping();
                        // Serial numbers are normalised with FormatSerialNumber so lookups match
                        // the form used elsewhere in the plugin.
                        deviceLabelsMapping.SerialNumber = DiagnosticPlugin.FormatSerialNumber(entityDeviceLabel.GetPropertyValue("SerialNumber"));
                        deviceLabelsMapping.DeviceLabel = entityDeviceLabel.GetPropertyValue("DeviceLabel");
                        lstDeviceLabelsMapping.Add(deviceLabelsMapping);
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        #region deleting a node from list of downloaded nodes
        /// <summary>
        /// Rebuilds the whole list: every network entry is copied with the serial removed, the
        /// children are cleared, then each entry is re-created and saved.
        /// </summary>
        public static bool DeleteNodeFromDownloadedNodesList(string strSerialNumber, ToolFramework.IProjectMgr m_objIProjectMgr, ToolFramework.Entity m_objPrjRootEntity,string projectID)
        {
            try
            {
                ToolFramework.Entity entityDownloadedNodesList = m_objPrjRootEntity.EntityCollection.GetEntity("DownloadedNodesList");

                // Returns true also when no DownloadedNodesList entity exists, since there is
                // nothing to remove.
                if (entityDownloadedNodesList != null)
                {
                    List<DownloadedNodes> lstDownloadedNodes = new List<DownloadedNodes>();

                    foreach (ToolFramework.Entity entityDownloadedNodes in entityDownloadedNodesList.EntityCollection)
                    {
                        DownloadedNodes NodesDownloaded = new DownloadedNodes();
                        NodesDownloaded.NetworkID = entityDownloadedNodes.GetPropertyValue("NetworkID");
                        NodesDownloaded.NodesList = entityDownloadedNodes.GetPropertyValue("NodesList");
                        NodesDownloaded.NodesList = RemoveSerialNumberFromConcatenatedString(strSerialNumber, NodesDownloaded.NodesList);
                        lstDownloadedNodes.Add(NodesDownloaded);
                    }

                    // After Clear, an exception in the re-add loop leaves the entries that were
                    // not yet re-added missing.
                    entityDownloadedNodesList.EntityCollection.Clear();

                    foreach (DownloadedNodes item in lstDownloadedNodes)
                    {
                        // AddDownloadedNodesList saves the whole project on every call, so this
                        // loop saves once per network.
                        AddDownloadedNodesList(item.NetworkID, RemoveSerialNumberFromConcatenatedString(strSerialNumber, item.NodesList), m_objIProjectMgr, m_objPrjRootEntity, projectID);
                    }
                }
                return true;
            }
            catch
            {
            }

            return false;
        }
        #endregion

        #region adding nodes to downloaded nodes list
        /// <summary>
        /// Creates the DownloadedNodesList container on first use, then adds one child entry for
        /// this network and saves the project.
        /// </summary>
        public static bool AddDownloadedNodesList(string strNetworkID, string strNodesList, ToolFramework.IProjectMgr m_objIProjectMgr, ToolFramework.Entity m_objPrjRootEntity,string projectID)
        {
            try
            {
                ToolFramework.Entity entityDownloadedNodesList = m_objPrjRootEntity.EntityCollection.GetEntity("DownloadedNodesList");
                if (entityDownloadedNodesList == null)
                {
                    entityDownloadedNodesList = m_objIProjectMgr.CreateEntity(projectID, m_objPrjRootEntity.GetPropertyValue("Id"), (int)ToolFramework.ProjectAOT.DOWNLOADEDNODESLIST, true);
                }

                if (entityDownloadedNodesList != null)
                {
                    ToolFramework.Entity entityDownloadedNodes = m_objIProjectMgr.CreateEntity(projectID, entityDownloadedNodesList.GetPropertyValue("Id"), (int)ToolFramework.ProjectAOT.SENDNODESLIST, true);
                    entityDownloadedNodes.SetPropertyValue("NetworkID", strNetworkID);
                    entityDownloadedNodes.SetPropertyValue("NodesList", strNodesList);

                    m_objIProjectMgr.AddToParent(entityDownloadedNodes, entityDownloadedNodesList);
                    // The container is attached to the root on every call, including when it
                    // already existed.
                    m_objIProjectMgr.AddToParent(entityDownloadedNodesList, m_objPrjRootEntity);
                    m_objIProjectMgr.SaveAllProject();
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }
        #endregion

        #region setting the modification time to the project
        /// <summary>
        /// An empty timestamp argument leaves that field unchanged. The manager, root entity and
        /// project id fall back to the active plugin state when they are null or empty.
        /// </summary>
        public static bool SetModificationTime(string strDateTimeSiteSurvey, string strDateTimeMeshFormation, ToolFramework.IProjectMgr m_objIProjectMgr, ToolFramework.Entity m_objPrjRootEntity, string projectID)
        {
            try
            {
                if (m_objIProjectMgr == null)
                {
                    m_objIProjectMgr = WirelessPlugin.WirelessPlugin.m_objIProjectMgr;
                }

                if (m_objPrjRootEntity == null)
                {
                    m_objPrjRootEntity = m_objIProjectMgr.GetActiveProject();
                }

                if (projectID.Equals(string.Empty))
                {
                    projectID = m_objPrjRootEntity.GetPropertyValue("ProjectId");
                }
                ModificationRecordsClass modificationRecordObject = GetModificationTime(m_objIProjectMgr, m_objPrjRootEntity, projectID);
                ToolFramework.Entity entityModificationRecords = null;
                bool bEntityModificaionRecordsIsNull = false;
                // When no record exists, a new ModificationRecords entity is created and attached
                // to the root only after its properties are set.
                if (modificationRecordObject == null)
                {
                    modificationRecordObject = new ModificationRecordsClass();
                    entityModificationRecords = m_objIProjectMgr.CreateEntity(projectID, m_objPrjRootEntity.GetPropertyValue("Id"), (int)ToolFramework.ProjectAOT.MODIFICATIONRECORDS, true);
                    bEntityModificaionRecordsIsNull = true;
                }
                else
                {
                    ToolFramework.EntityCollection childColl = new ToolFramework.EntityCollection();

                    m_objPrjRootEntity.EntityCollection.GetCollectionOfType("ModificationRecords", ref childColl);

                    foreach (ToolFramework.Entity entityModification in childColl)
                    {
                        // Records are found by their SiteSurvey property, which the save below
                        // sets whenever either timestamp is given.
                        if (entityModification.GetPropertyValueAsObject<ModificationRecordsClass>("SiteSurvey") != null)
                        {
                            entityModificationRecords = entityModification;
                            break;
                        }
                    }
                }

                if (!strDateTimeMeshFormation.Equals(string.Empty))
                {
                    modificationRecordObject.strMeshFormed = strDateTimeMeshFormation;
                }

                if (!strDateTimeSiteSurvey.Equals(string.Empty))
                {
                    modificationRecordObject.strSiteSurvey = strDateTimeSiteSurvey;
                }

                // Returns false when an existing record could not be found again; nothing is saved
                // in that case.
                if (entityModificationRecords != null)
                {
                    if (!strDateTimeMeshFormation.Equals(string.Empty))
                    {
                        // The whole record object is stored under each property name, so both
                        // names hold both timestamps.
                        entityModificationRecords.SetPropertyValueAsObject("MeshFormation", modificationRecordObject);
                    }

                    if (!strDateTimeSiteSurvey.Equals(string.Empty) || !strDateTimeMeshFormation.Equals(string.Empty))
                    {
                        entityModificationRecords.SetPropertyValueAsObject("SiteSurvey", modificationRecordObject);
                    }
                }
                else
                {
                    return false;
                }
                if (bEntityModificaionRecordsIsNull)
                {
                    m_objIProjectMgr.AddToParent(entityModificationRecords, m_objPrjRootEntity);
                }
                // The result reflects whether SaveAllProject succeeded.
                return m_objIProjectMgr.SaveAllProject();
            }
            catch
            {
            }
            return false;
        }
        #endregion

        #region get modification time stamp
        /// <summary>
        /// Returns the record stored under SiteSurvey on the first ModificationRecords child that
        /// has one, or null. Exceptions are not caught here.
        /// </summary>
        public static ModificationRecordsClass GetModificationTime(ToolFramework.IProjectMgr m_objIProjectMgr, ToolFramework.Entity m_objPrjRootEntity, string projectID)
        {
            if (m_objPrjRootEntity == null)
            {
                m_objPrjRootEntity = m_objIProjectMgr.GetActiveProject();
            }

            ToolFramework.EntityCollection childColl = new ToolFramework.EntityCollection();

            m_objPrjRootEntity.EntityCollection.GetCollectionOfType("ModificationRecords", ref childColl);

            foreach (ToolFramework.Entity entityModification in childColl)
            {
                if (entityModification.GetPropertyValueAsObject<ModificationRecordsClass>("SiteSurvey") != null)
                {
                    return (entityModification.GetPropertyValueAsObject<ModificationRecordsClass>("SiteSurvey"));
                }
            }

            return null;
        }
        #endregion

        #region overloading add downloaded nodes list without a concatenated string
        /// <summary>
        /// Joins the serial numbers with ';' before storing them.
        /// </summary>
        public static bool AddDownloadedNodesList(string strNetworkID, string[] strarrNodesSerialNumbers, ToolFramework.IProjectMgr m_objIProjectMgr, ToolFramework.Entity m_objPrjRootEntity, string projectID)
        {
            string strNodesList = GetSemicolonDelimitedString(strarrNodesSerialNumbers);
            return AddDownloadedNodesList(strNetworkID, strNodesList, m_objIProjectMgr, m_objPrjRootEntity, projectID);
        }
        #endregion

        #region method to get comma delimited string
        /// <summary>
        /// Despite the name, the separator is ';'. Example: {"A","B"} gives "A;B", and an empty
        /// array gives an empty string.
        /// </summary>
        public static string GetSemicolonDelimitedString(string[] strarr)
        {
            string str = string.Empty;
            for (int i = 0; i < strarr.Length; i++)
            {
                str = str + strarr[i] + ";";
            }

            if (str.Length > 0)
            {
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }
        #endregion

        #region method for removing serial number from concatenated string
        /// <summary>
        /// Plain substring replace: a serial contained inside a longer serial is also cut out of
        /// it. Collapsing ";;" handles a removal in the middle, but leading or trailing ';' stay. A
        /// null list gives an empty string.
        /// </summary>
        public static string RemoveSerialNumberFromConcatenatedString(string strSerialNumber, string strConcatenatedString)
        {
            if (strConcatenatedString != null)
            {
                strConcatenatedString = strConcatenatedString.Replace(strSerialNumber, string.Empty);
                strConcatenatedString = strConcatenatedString.Replace(";;", ";");
                return strConcatenatedString;
            }
            return string.Empty;
        }
        #endregion

        public static bool bScanStateFromLastView = true;
        public static bool bSendStartOrStopCommand = false;
        /// <summary>
        /// Canvas size of the planning editor when enlarged, in WPF device-independent units.
        /// </summary>
        public static System.Windows.Size sizePlanningEditorWhenEnlarged = new System.Windows.Size(3600, 3600);

        public static List<SystemConfiguration> lstSystemConfiguration  = null;

        public static FeatureUnderExecution enumFeatureUnderExecution = FeatureUnderExecution.NONE;
        public static WirelessNode nodeSelected = null;
        public static int nNumberOfHistoryEventsRowsAfterFiltering = 0;

        /// <summary>
        /// This holds the live event sent for connection to the Access point.
        /// </summary>
        public static string strTroubleMessageDisplayLiveEventMessage = string.Empty;


        /// <summary>
        /// Value used in Mesh formation form to decide whether to close the form or not
        /// </summary>
        public static bool bConnectFormClosed = false;

        public static Dictionary<string, string> dctSLCLabelsSerialNumbersMapping = new Dictionary<string, string>();

        public static string strSLCPrepend = string.Empty;
        public static string strSerialPrepend = "Serial: ";

        /// <summary>
        /// Shared limits read across the plugin; these are mutable statics, not constants.
        /// </summary>
        public static int NUMBER_OF_PARENTS_CLASSA = 2;
        public static int NUMBER_OF_PARENTS_CLASSB = 2;
        public static int MAX_NUMBER_OF_CHILDREN = 4;
        /// <summary>
        /// The slot number given to devices that have no slot of their own (RefreshDataTable drops
        /// their entities).
        /// </summary>
        public static int MAX_NUMBER_OF_SLOT = 50;
        /// <summary>
        /// RSSI threshold for a weak link, on the same byte scale as ChildDetails.nRSSI.
        /// </summary>
        public static int WEAK_LINK_THRESHOLD_RSSI = 120;

        public static byte NETWORK_CAPACITY = 0;
#if REPEATED_DECLARATION // the code uses the namespace-level MeshNetworkType (Earlier/Structures.cs)
        public enum MeshNetworkType
        {
            NONE = 0,
            CLASS_A = 1,
            CLASS_B = 2
        }
#endif

        public static MeshNetworkType enumMeshNetworkType = MeshNetworkType.NONE;

        public static int nDeviceEntityTypeCode = 10;
        public static int nGatewayEntityTypeCode = 13;

        /// <summary>
        /// Contains value of RMD IM RF Bootloader Version
        /// </summary>
        public static string strRFBootloaderVersion = string.Empty;
        /// <summary>
        /// Contains value of SLC IM RF Bootloader Version
        /// </summary>
        public static string strSLCBootloaderVersion = string.Empty;
        /// <summary>
        /// Contains value of RMD Firmware Version
        /// </summary>
        public static string strRFFirmwareVersion = string.Empty;
        /// <summary>
        /// Contains value of SLC Firmware version
        /// </summary>
        public static string strSLCFirmwareVersion = string.Empty;

        /// <summary>
        /// Marker strings comparing precommissioned devices with retrieved devices.
        /// </summary>
        public static string strNotPrecommissionedButFound = "NotPrecommissionedButFound";
        public static string strNotRetrievedHenceAdded = "NotRetrievedHenceAdded";
        public static string strFoundInBoth = "Both";

        public static bool bIsMeshFormationClose = false;

        /// <summary>
        /// Holds the object of the gateway with which the plug-in is connected.
        /// </summary>
        public static WirelessNode objGatewayConnected = null;

    }

    public enum FeatureUnderExecution
    {
            NONE = 0,
            MESH_TABLE = 1,
            HISTORY = 2,
            DATALOG = 3,
            MESH_FORMATION = 4,
            TOPOLOGY,
            HISTORY_VIEWER,
            LIVE_EVENTS,
            SCAN
    }
}
