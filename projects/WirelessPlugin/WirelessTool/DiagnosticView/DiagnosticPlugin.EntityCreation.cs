using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Honeywell.WirelessTool.DiagnosticView.Common;
using Honeywell.WirelessTool.DiagnosticView.Business;
using Honeywell.WirelessTool.DiagnosticView.Presentation;
using Honeywell.WirelessTool.WirelessInterfaces;
using ToolFramework;

namespace Honeywell.WirelessTool.DiagnosticView
{
    public partial class DiagnosticPlugin : IWirelessViewPlugin
    {
        #region Creating Entities
        /// <summary>
        /// This method is used to create entities.
        /// CreateEntityForDeviceFoundAndAddToParent method is used only for devices found in the DataTable and doesn't create entity for devices NotJoined.
        /// </summary>
        /// <param name="row">current row of the datatable</param>
        /// <param name="entParentParam">Required when bAddToParent is true, Parent to which created Entity needs to be added</param>
        /// <param name="bAddToParent">If true, created Entity will be added to it's respective parents. Required to be true in only scenarios where SynchronizeEntities
        ///    method is not called to populate entities after this method.</param>
        /// <param name="bSuccessfullyAddedToParent">Whether or not created entity is added to parent entity, this flag is used to determine whether created entity
        ///    is new or already existing in the parent entity.</param>
        /// <returns></returns>
        public Entity CreateEntityForDeviceFoundAndAddToParent(DataRow row, Entity entParentParam, bool bAddToParent, ref bool bSuccessfullyAddedToParent)
        {
            // The created entity is always a child of the current network topology entity, so that
            // entity must be set before this is called.
            prjID = entCurrentNetworkTopology.GetPropertyValue("ProjectId");
            parentID = entCurrentNetworkTopology.GetPropertyValue("Id");
            Entity entCreatedDevice = m_objIProjectMgr.CreateEntity(prjID, parentID, 10, true);

            // Reset before the attempt so a failed add reports false; callers use this flag to
            // tell a new entity from one the parent already had.
            bSuccessfullyAddedToParent = false;
            if (bAddToParent)
            {
                //This call is made from thread. so call AddToParent_ToAvoidCrossThreading of form and invoke adding using parent.
                try
                {
                    // This runs on a worker thread, so the add is marshalled through the scan
                    // form; any exception there is swallowed and leaves the flag false.
                    WirelessPlugin.WirelessPlugin.objScanForm.AddToParent_ToAvoidCrossThreading(entCreatedDevice, entParentParam);
                    bSuccessfullyAddedToParent = true;
                }
                catch { }
            }

            // Column 0 is the slot number; it doubles as the UniqueID and ToolTip set at the end.
            string uniqueid = row[0].ToString();
            entCreatedDevice.SetPropertyValue("Name", string.Empty);
            entCreatedDevice.SetPropertyValue("SlotNumber", row[0].ToString());

            #region Set properties base on MUX Ballot
            // A parse or cast failure anywhere in this block skips the rest of it, leaving
            // DeviceState or DeviceType unset, but entity creation still goes on.
            try
            {
                // LRT?
                if (int.Parse(row[3].ToString()) ==1)
                {
                    entCreatedDevice.SetPropertyValue("DeviceState", objCommonProperties.strLRTStatus);
                }
                else
                {
                    entCreatedDevice.SetPropertyValue("DeviceState", GetDeviceState(row[0].ToString()));
                }

                // The result is discarded; the call only throws when column 1 is not numeric,
                // which jumps to the catch and skips the DeviceType assignment below.
                Convert.ToInt64(row[1]);

                // This unboxing cast needs column 3 to be stored as a byte; any other stored type
                // throws here.
                if ((byte)row[3] == 255)
                {
                    entCreatedDevice.SetPropertyValue("DeviceType", CommonMethods.GetNodeTypeString(255));
                }
                else
                {
                    entCreatedDevice.SetPropertyValue("DeviceType", CommonMethods.GetNodeTypeString(int.Parse(row[3].ToString())));
                }
            }
            catch { }
            #endregion

            // Unlike the block above, this cast is not guarded, so a column 3 that is not a byte
            // makes the whole method throw.
            if ((byte)row[3] == 255)
            {
                entCreatedDevice.SetPropertyValue("EntityImage", GetImagePath((byte)255));
            }
            else
            {
                // Every node type other than 255 takes the circle and square image path, which
                // also decorates the entity.
                GetImagePathForCirclesAndSquaresAndSetEntityAndDecorateCircleAndSquare((byte)row[3], false, entCreatedDevice);
            }
            entCreatedDevice.SetPropertyValue("NetworkState", objCommonProperties.strNetworkState);
            entCreatedDevice.SetPropertyValue("BuildNumber", row[33].ToString());
            entCreatedDevice.SetPropertyValue("SerialNumber", row[1].ToString());
            entCreatedDevice.SetPropertyValue("SuperFrameDuration", objCommonProperties.strSuperFrameDuration);
            entCreatedDevice.SetPropertyValue("EndLatency", objCommonProperties.strEndToEndLatency);
            entCreatedDevice.SetPropertyValue("NetworkCapacity", objCommonProperties.strNetworkCapacity);
            entCreatedDevice.SetPropertyValue("MeshNetworkType", objCommonProperties.strMeshNetworkType);
            entCreatedDevice.SetPropertyValue("SLCAddress", row[2].ToString());
            entCreatedDevice.SetPropertyValue("DeviceCount", row[31].ToString());
            entCreatedDevice.SetPropertyValue("NumberOfNotJoinedDevices", row[29].ToString());
            entCreatedDevice.SetPropertyValue("NotJoinedDevicesCommaSeparatedInfo", row[30].ToString());
            entCreatedDevice.SetPropertyValue("FrequencyChannel", GetFrequencyChannelsTrimmedString(objCommonProperties.strFrequencyChannels));
            // NetworkID packs the max hop count, column 28, the network ID and columns 38 to 42
            // into one value through MergeProperties.
            entCreatedDevice.SetPropertyValue("NetworkID",MergeProperties(GetMaxHopCount(),
                                                                          row[28].ToString(), objCommonProperties.strNetworkID, row[38].ToString(), row[39].ToString(), row[40].ToString(), row[41].ToString(),row[42].ToString()));
            // A child slot of 127 marks an empty child position; its address, RSSI and slot are
            // cleared to empty so UpdateChild can later treat the position as free.
            if (!row[19].ToString().Equals(127.ToString()))
            {
                // Child positions 1 to 4 take addresses from columns 15 to 18, slots from 19 to 22
                // and RSSI from 23 to 26.
                entCreatedDevice.SetPropertyValue("ChildAddress1", row[15].ToString());
                entCreatedDevice.SetPropertyValue("ChildRSSI1", row[23].ToString());
                entCreatedDevice.SetPropertyValue("ChildSlot1", row[19].ToString());
            }
            else
            {
                entCreatedDevice.SetPropertyValue("ChildAddress1", string.Empty);
                entCreatedDevice.SetPropertyValue("ChildRSSI1", string.Empty);
                entCreatedDevice.SetPropertyValue("ChildSlot1", string.Empty);
            }

            if (!row[20].ToString().Equals(127.ToString()))
            {
                entCreatedDevice.SetPropertyValue("ChildAddress2", row[16].ToString());
                entCreatedDevice.SetPropertyValue("ChildRSSI2", row[24].ToString());
                entCreatedDevice.SetPropertyValue("ChildSlot2", row[20].ToString());
            }
            else
            {
                entCreatedDevice.SetPropertyValue("ChildAddress2", string.Empty);
                entCreatedDevice.SetPropertyValue("ChildRSSI2", string.Empty);
                entCreatedDevice.SetPropertyValue("ChildSlot2", string.Empty);
            }
            if (!row[21].ToString().Equals(127.ToString()))
            {
                entCreatedDevice.SetPropertyValue("ChildAddress3", row[17].ToString());
                entCreatedDevice.SetPropertyValue("ChildRSSI3", row[25].ToString());
                entCreatedDevice.SetPropertyValue("ChildSlot3", row[21].ToString());
            }
            else
            {
                entCreatedDevice.SetPropertyValue("ChildAddress3", string.Empty);
                entCreatedDevice.SetPropertyValue("ChildRSSI3", string.Empty);
                entCreatedDevice.SetPropertyValue("ChildSlot3", string.Empty);
            }
            if (!row[22].ToString().Equals(127.ToString()))
            {
                entCreatedDevice.SetPropertyValue("ChildAddress4", row[18].ToString());
                entCreatedDevice.SetPropertyValue("ChildRSSI4", row[26].ToString());
                entCreatedDevice.SetPropertyValue("ChildSlot4", row[22].ToString());
            }
            else
            {
                entCreatedDevice.SetPropertyValue("ChildAddress4", string.Empty);
                entCreatedDevice.SetPropertyValue("ChildRSSI4", string.Empty);
                entCreatedDevice.SetPropertyValue("ChildSlot4", string.Empty);
            }

            Entity entParentFromNewComm = null;
            // Type 1 devices get no parent properties at all and are never registered as a child
            // of another entity.
            if (int.Parse(row[3].ToString()) != 1)
            {
                // A parent slot of 127 means no parent in that position; parents 1 to 3 use
                // columns 4 to 6, 8 to 10 and 12 to 14 as address, slot and RSSI.
                if (!row[5].ToString().Equals(127.ToString()))
                {
                    string strParent1Address = row[4].ToString(), strParent1SlotNumber = row[5].ToString();
                    // The parent must already be in the list to be found, so rows have to arrive
                    // parent before child; leading zeros are stripped so slot "05" matches "5".
                    entParentFromNewComm = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == strParent1Address &&
                                                entity.GetPropertyValue("SlotNumber").TrimStart('0') == strParent1SlotNumber.TrimStart('0'));
                    entCreatedDevice.SetPropertyValue("ParentAddress1", row[4].ToString());
                    entCreatedDevice.SetPropertyValue("ParentRSSI1", row[6].ToString());// At end of this function, this entity is appended to entity list
                    entCreatedDevice.SetPropertyValue("ParentSlot1", row[5].ToString());// At end of this function, this entity is appended to entity list
                    // Must follow the ParentRSSI1 assignment, because UpdateChild reads that RSSI
                    // from the child. A parent not yet listed yields null and is skipped there.
                    UpdateChild(entCreatedDevice, entParentFromNewComm, iParentIndex: 1);
                }
                else
                {
                    entCreatedDevice.SetPropertyValue("ParentAddress1", string.Empty);
                    entCreatedDevice.SetPropertyValue("ParentRSSI1", string.Empty);
                    entCreatedDevice.SetPropertyValue("ParentSlot1", string.Empty);
                }
                if (!row[9].ToString().Equals(127.ToString()))
                {
                    string strParent2Address = row[8].ToString(), strParent2SlotNumber = row[9].ToString();
                    entParentFromNewComm = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == strParent2Address &&
                                                entity.GetPropertyValue("SlotNumber").TrimStart('0') == strParent2SlotNumber.TrimStart('0'));
                    entCreatedDevice.SetPropertyValue("ParentAddress2", row[8].ToString());
                    entCreatedDevice.SetPropertyValue("ParentRSSI2", row[10].ToString());
                    entCreatedDevice.SetPropertyValue("ParentSlot2", row[9].ToString());
                    UpdateChild(entCreatedDevice, entParentFromNewComm, 2);

                }
                else
                {
                    entCreatedDevice.SetPropertyValue("ParentAddress2", string.Empty);
                    entCreatedDevice.SetPropertyValue("ParentRSSI2", string.Empty);
                    entCreatedDevice.SetPropertyValue("ParentSlot2", string.Empty);
                }

                // A third parent is read only for externally managed mesh networks; otherwise the
                // ParentAddress3, ParentRSSI3 and ParentSlot3 properties are left unset.
                if (DiagnosticsGlobal.enumMeshNetworkType == MeshNetworkType.ExternallyManaged)
                {
                    if (!row[13].ToString().Equals(127.ToString()))
                    {
                        string strParent3Address = row[12].ToString(), strParent3SlotNumber = row[13].ToString();
                        entParentFromNewComm = lstNetworkTopologyEntities.Find(entity => entity.GetPropertyValue("SerialNumber") == strParent3Address &&
                                                    entity.GetPropertyValue("SlotNumber").TrimStart('0') == strParent3SlotNumber.TrimStart('0'));
                        entCreatedDevice.SetPropertyValue("ParentAddress3", row[12].ToString());
                        entCreatedDevice.SetPropertyValue("ParentRSSI3", row[14].ToString());
                        entCreatedDevice.SetPropertyValue("ParentSlot3", row[13].ToString());
                        UpdateChild(entCreatedDevice, entParentFromNewComm, iParentIndex: 3);
                    }
                    else
                    {
                        entCreatedDevice.SetPropertyValue("ParentAddress3", string.Empty);
                        entCreatedDevice.SetPropertyValue("ParentRSSI3", string.Empty);
                        entCreatedDevice.SetPropertyValue("ParentSlot3", string.Empty);
                    }
                }
            }

            entCreatedDevice.SetPropertyValue("UniqueID", uniqueid);
            entCreatedDevice.SetPropertyValue("ToolTip", uniqueid);
            // Adding after the parent lookups keeps a device from ever being matched as its own
            // parent, and makes it findable as parent for later rows.
            lstNetworkTopologyEntities.Add(entCreatedDevice);
            entCreatedDevice.SetPropertyValue("IsOnVisibleRegion", "true");
            entCreatedDevice.SetPropertyValue("BodyTextColor", "Blue");
            entCreatedDevice.PropertyValueChanged += device_PropertyValueChanged;
            return entCreatedDevice;
        }

        /// <summary>
        /// This method is used to create entity only for Orphan devices, that are not joined and not present in DeviceList.
        /// </summary>
        /// <param name="wirelessNode"></param>
        /// <returns></returns>
        public Entity CreateEntity(WirelessNode wirelessNode)
        {
            // Orphans are created under the current network topology entity, like devices read
            // from the table.
            prjID = entCurrentNetworkTopology.GetPropertyValue("ProjectId");
            parentID = entCurrentNetworkTopology.GetPropertyValue("Id");
            Entity entCreatedDevice = m_objIProjectMgr.CreateEntity(prjID, parentID, 10, true);
            // Every orphan shares slot number and UniqueID 200, so UniqueID does not tell two
            // orphans apart.
            string strOrphan = 200.ToString();
            entCreatedDevice.SetPropertyValue("Name", wirelessNode.iSLCAddress.ToString());
            entCreatedDevice.SetPropertyValue("SlotNumber", strOrphan);
            entCreatedDevice.SetPropertyValue("UniqueID", strOrphan);
            entCreatedDevice.SetPropertyValue("DeviceState", GetDeviceState(wirelessNode.State.ToString()));
            entCreatedDevice.SetPropertyValue("DeviceType", CommonMethods.GetNodeTypeString(wirelessNode.Type));
            entCreatedDevice.SetPropertyValue("NetworkState", objCommonProperties.strNetworkState);
            entCreatedDevice.SetPropertyValue("BuildNumber", wirelessNode.strHardwareVersion);
            entCreatedDevice.SetPropertyValue("SerialNumber", wirelessNode.SerialNo);
            entCreatedDevice.SetPropertyValue("SuperFrameDuration", objCommonProperties.strSuperFrameDuration);
            entCreatedDevice.SetPropertyValue("EndLatency", objCommonProperties.strEndToEndLatency);
            entCreatedDevice.SetPropertyValue("NetworkCapacity", objCommonProperties.strNetworkCapacity);
            entCreatedDevice.SetPropertyValue("MeshNetworkType", objCommonProperties.strMeshNetworkType);
            entCreatedDevice.SetPropertyValue("SLCAddress", wirelessNode.iSLCAddress.ToString());
            entCreatedDevice.SetPropertyValue("FrequencyChannel", GetFrequencyChannelsTrimmedString(objCommonProperties.strFrequencyChannels));
            // Battery status takes the place of column 28 from the table path, and the five extra
            // fields are empty.
            entCreatedDevice.SetPropertyValue("NetworkID", MergeProperties(GetMaxHopCount(), Convert.ToString(wirelessNode.BatteyStatus), objCommonProperties.strNetworkID, "", "", "", "", ""));
            entCreatedDevice.SetPropertyValue("MeshID", wirelessNode.strMeshID);

            entCreatedDevice.SetPropertyValue("UniqueID", strOrphan);
            entCreatedDevice.SetPropertyValue("ToolTip", strOrphan);
            entCreatedDevice.SetPropertyValue("IsOnVisibleRegion", "true");
            entCreatedDevice.SetPropertyValue("BodyTextColor", "Blue");
            try
            {
                // An orphan of type Orphan is logged and dropped; the caller gets null and must
                // handle it. The entity was already created in the project manager above.
                if (wirelessNode.Type == NodeType.Orphan)
                {
                    WirelessPlugin.WirelessPlugin.Log(@"Diagnostic_Database.cs", "CreateEntity", new Exception("None"), enmExceptionType.Error, "Ignored Unknown Orphan:" + wirelessNode.SerialNo + ", Type:" + wirelessNode.Type.ToString()
                                                + ", SLC:" + wirelessNode.iSLCAddress.ToString() + ", MeshID:" + wirelessNode.strMeshID);
                    entCreatedDevice = null;
                }
            }
            catch (Exception ex)
            {
                WirelessPlugin.WirelessPlugin.Log(@"Diagnostic_Database.cs", "CreateEntity", ex, enmExceptionType.Error, ex.StackTrace);
                entCreatedDevice = null;
            }
            return entCreatedDevice;
        }
        #endregion

        private void device_PropertyValueChanged(string ProjectId, enmType Type)
        {

        }
        
        /// <summary>
        /// UpdateChild takes only device type entities and updates the first free child slot of the parent.
        /// </summary>
        /// <param name="objChild">Child device in a newly created device</param>
        /// <param name="objParent">Parent device in a newly created device</param>
        /// <param name="iParentIndex">Whether parent is parent1,2, or 3</param>
        private void UpdateChild(Entity objChild, Entity objParent, int iParentIndex)
        {
            // A parent missing from the topology list gives null here, and the link is skipped
            // without error.
            if (objParent == null || objChild == null)
            {
                return;//Because device enitity is null. Cant be the case for gateway/network enities ever
            }

            // Any index other than 1 or 3 reads ParentRSSI2.
            string strChildRSSI = iParentIndex == 1 ? objChild.GetPropertyValue("ParentRSSI1") :
                                  iParentIndex == 3 ? objChild.GetPropertyValue("ParentRSSI3") : objChild.GetPropertyValue("ParentRSSI2");
            // The child fills the first empty position of four; with all four filled the child is
            // not recorded on the parent.
            if (objParent.GetPropertyValue("ChildSlot1") == string.Empty)
            {
                objParent.SetPropertyValue("ChildAddress1", objChild.GetPropertyValue("SerialNumber"));
                objParent.SetPropertyValue("ChildRSSI1", strChildRSSI);
                objParent.SetPropertyValue("ChildSlot1", objChild.GetPropertyValue("SlotNumber"));
            }
            else if (objParent.GetPropertyValue("ChildSlot2")== string.Empty)
            {
                objParent.SetPropertyValue("ChildAddress2", objChild.GetPropertyValue("SerialNumber"));
                objParent.SetPropertyValue("ChildRSSI2", strChildRSSI);
                objParent.SetPropertyValue("ChildSlot2", objChild.GetPropertyValue("SlotNumber"));

            }
            else if (objParent.GetPropertyValue("ChildSlot3") == string.Empty)
            {
                objParent.SetPropertyValue("ChildAddress3", objChild.GetPropertyValue("SerialNumber"));
                objParent.SetPropertyValue("ChildRSSI3", strChildRSSI);
                objParent.SetPropertyValue("ChildSlot3", objChild.GetPropertyValue("SlotNumber"));
            }
            else if (objParent.GetPropertyValue("ChildSlot4") == string.Empty)
            {
                objParent.SetPropertyValue("ChildAddress4", objChild.GetPropertyValue("SerialNumber"));
                objParent.SetPropertyValue("ChildRSSI4", strChildRSSI);
                objParent.SetPropertyValue("ChildSlot4", objChild.GetPropertyValue("SlotNumber"));
            }
        }

        public DatabaseCredentials GetDatabaseCredentials()
        {
            DatabaseCredentials objDbCredentials = new DatabaseCredentials();
            objDbCredentials.Username = string.Empty;
            objDbCredentials.Password = string.Empty;
            objDbCredentials.Provider = "Microsoft.Jet.OLEDB.4.0";
            objDbCredentials.Database = "Database";
            objDbCredentials.DataSource = string.Empty;
            objDbCredentials.strConnectionString = "Provider=" + objDbCredentials.Provider +
                                                            ";" + "Data Source=" + objDbCredentials.DataSource + ";" +
                                                            "Jet OLEDB:Database Password=" + objDbCredentials.Password;
            return objDbCredentials;
        }

        public void WriteData(string strPropertyPath, string strPropertyName, string strPropertyValue)
        {
        }

        /// <summary>
        /// Gets entity object from project tree for a specified entity id
        /// </summary>
        /// <param name="strEntityId">Entity id for which entity object needs to be returned</param>
        /// <returns>Entity object</returns>
        public Entity GetEntityFromProject(string strEntityId)
        {
            Entity objEntity = null;
            // The literal text "null" is treated like an empty id and returns null without a
            // search.
            if (strEntityId != "null" && strEntityId != "")
            {
                IProjectMgr objIProjectMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
                if (objIProjectMgr != null)
                {
                    EntityCollection objEntities = objIProjectMgr.GetProjects();
                    if (objEntities != null)
                    {
                        // Projects are searched in order, and the first match wins.
                        for (int i = 0; i < objEntities.Count; i++)
                        {
                            objEntity = objEntities[i].GetEntity(strEntityId, true);
                            if (objEntity != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            return objEntity;
        }

        /// <summary>
        /// Error method
        /// </summary>
        /// <param name="str"></param>
        private void LogErrorMessage(string str)
        {
        }

        //Device type like PDM, PMM, etc
#if REPEATED_DECLARATION // DeviceType is declared in DiagnosticPlugin.PropertiesWindow.cs
        public int DeviceType { get; set; }
#endif

        //Session ID of MU Mode 
        public string MUSessionID { get; set; }

        public string MU_BootloaderVersion { get; set; }

        public string HWRevision { get; set; }

        /// <summary>
        /// Method to InitializeViewManagers
        /// </summary>
        /// <param name="commmgr">CommMgr</param>
        /// <param name="configmgr">Configuration Manager</param>
        /// <returns></returns>
        public EResult InitializeViewManagers(ICommManager commmgr, IConfigManager configmgr)
        {
            m_objCommMgr = commmgr;
            m_objConfigMgr = configmgr;
            m_objCommMgr.DataReceived += new Honeywell.WirelessTool.WirelessInterfaces.DataReceivedEventHandler(m_objCommMgr_DataReceived);
            m_objCommMgr.LiveEventsDataReceived += new LiveEventsDataReceivedEventHandler(m_objCommMgr_LiveEventsDataReceived);
            m_objCommMgr.EventUSBAdapterConnectivityDataReceivedEventHandler += new USBAdapterConnectivityDataReceivedEventHandler(m_objCommMgr_EventUSBAdapterConnectivityDataReceivedEventHandler);
            m_objCommMgr.CommErrorOccured += new CommErrorEventHandler(m_objCommMgr_CommErrorOccured);
            m_objDockingMgr = m_objIMainFrame.GetDockingMgr();

            // Order matters: configuration and the topology entity are read before device entities
            // are listed, loaded into the table and related, and the editor exists before an
            // entity is selected and buttons are set.
            ReadConfiguration();
            m_objEventMapMgr = new EventMapManager();
            ReadNetworkTopologyEntity();
            ListAllDeviceEntities();
            ReadEntitiesValuesIntoDatatable();
            ReadEntityRelationships();
            InvokePlanningEditor();
            SelectFirstEntity();
            EnableDisableButtons();

            // The network status message is shown only when the topology table has rows; otherwise
            // the plain ready message is shown.
            if (dtNetworkTopology != null && dtNetworkTopology.Rows != null && dtNetworkTopology.Rows.Count>0)
            {
                DisplayNetworkStatusMessage();
            }
            else
            {
                DisplayStatusMessage(ControlStrings.READY, ToolFramework.enmMessgeType.Normal);
            }
            DrawEntitiesForNetworkTopologyCommand(false);
            return EResult.Success;
        }

        void m_objCommMgr_EventUSBAdapterConnectivityDataReceivedEventHandler(object sender, USBAdapterConnectivityDataReceivedEventArgs e)
        {
            DisplayStatusMessage_Invoke(e.USBStatusMessage, ToolFramework.enmMessgeType.Normal);
        }

        public void SelectFirstEntity()
        {
            try
            {
                if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
                {
                    foreach (Entity entChildNetwork in entCurrentNetworkTopology.EntityCollection)
                    {
                        if (entChildNetwork.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode ||
                            entChildNetwork.EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
                        {
                            SelectEntity(entChildNetwork);
                            break;
                        }
                    }
                }
            }
            catch
            {
            }
        }

        public void SelectEntity(Entity objEntity)
        {
            m_objIProjectMgr.SetSelectedEntity(objEntity);
        }
        
        /// <summary>
        /// To clear the context menu on right clicking the plugin view.
        /// </summary>
        /// <param name="objIView"></param>
        /// <param name="strViewName"></param>
        /// <param name="objSelectedEntities"></param>
        /// <param name="objICntxMenuStrip"></param>
        /// <returns></returns>
        public bool UpdateEntityContextMenu(IView objIView, string strViewName, EntityCollection objSelectedEntities, ref ContextMenuStrip objICntxMenuStrip)
        {
            if (objICntxMenuStrip != null && objICntxMenuStrip.Items != null)
            {
                objICntxMenuStrip.Items.Clear();
            }
            return true;
        }

        #region Menus and RibbonBar
        /// <summary>
        /// Enables or disables the diagnostic toolbar menus depending on the current state of the plugin.
        /// </summary>
        public void EnableDisableButtons()
        {

            // With no diagnostic menu items registered there is nothing to update, and the active
            // project is not touched.
            if (m_dctDiagMenuItems == null || m_dctDiagMenuItems.Count < 1)
            {
                return;
            }

            Entity entSelectedProject = m_objIProjectMgr.GetActiveProject();
            // Expects the active project to contain DiagnosticView with a GatewayEvents child; if
            // either is missing this throws, since nothing here catches.
            Entity entEventsEntity = entSelectedProject.EntityCollection.GetEntity("DiagnosticView").EntityCollection.GetEntity("GatewayEvents");
            Entity entDiagnosticViewEntity = entSelectedProject.EntityCollection.GetEntity("DiagnosticView");

            #region Comm gateway ballot event exists on datagrid
            bool bIsEventExistsOnDataGridView = false;
            // The saved events are read from the jobsite, as Show History reads them.
            m_objIProjectMgr.LoadEntity(ref entEventsEntity);
            foreach (Entity entsInEvents in entEventsEntity.EntityCollection)
            {
                if (entsInEvents.Name == "DiagEvent")
                {
                    bIsEventExistsOnDataGridView = true;
                    break;
                }
            }
            #endregion

            #region Visibility of Property form

            if (propForm != null && propForm.Visible)
                m_bIsPropertyWindowContentFormShown = true;
            else
                m_bIsPropertyWindowContentFormShown = false;

            #endregion

            #region Device Network stats
            bool bIsNetworkStats_SerialNoFilledIn = false;
            foreach (Entity entChildUderDiagnostics in entDiagnosticViewEntity.EntityCollection)
            {
                if (entChildUderDiagnostics.Name == "NetworkStatistics")
                {
                    // Loads the DiagnosticView entity before the serial number check so the
                    // property read reflects stored data.
                    m_objIProjectMgr.LoadEntity(ref entDiagnosticViewEntity);
                    if (entChildUderDiagnostics.GetPropertyValue("DeviceSerialNumber") != null &&
                        entChildUderDiagnostics.GetPropertyValue("DeviceSerialNumber") != string.Empty)
                    {
                        bIsNetworkStats_SerialNoFilledIn = true;
                    }
                    break;
                }
            }
            #endregion

            #region Actual region to Enable/Disable toolbar menus
            bool bIsGatewayMenuEnable = false;
            // The gateway flag is always true here, so menus 1421 and 1423 depend only on their
            // other conditions.
            bIsGatewayMenuEnable = true;
            foreach (int iMenu in m_dctDiagMenuItems.Keys)
            {
                CustomMenuItem objMenuItem = m_dctDiagMenuItems[iMenu] as CustomMenuItem;
                if (objMenuItem != null)
                {
                    int iMenuCode = -1;
                    if (objMenuItem.Tag != null)
                    {
                        // A numeric Tag takes precedence over MenuCode; a Tag that does not parse
                        // leaves the code 0, which matches no case.
                        int.TryParse(objMenuItem.Tag.ToString(), out iMenuCode);
                    }
                    else
                    {
                        iMenuCode = objMenuItem.MenuCode;
                    }
                    // The start comm button is always keyed by MenuCode, whatever its Tag says.
                    if (objMenuItem.Text == ControlStrings.START_COMM_MODE)
                    {
                        iMenuCode = objMenuItem.MenuCode;
                    }

                    switch (iMenuCode)
                    {
                        case 1421: objMenuItem.Enabled = (bIsGatewayMenuEnable) ? true : false; break;
                        case 1427: objMenuItem.Enabled = m_bIsDeviceLost; break;
                        case 1423: objMenuItem.Enabled = (!m_bIsPropertyWindowContentFormShown && bIsGatewayMenuEnable) ? true : false; break;
                        case 1420: objMenuItem.Enabled = m_bRetrieveTopologySuccess; break;
                        case 1422:
                            {
                                // Event details stay disabled while the event information window
                                // is the active child form.
                                if (((Form)m_objIMainFrame).ActiveMdiChild != null && ((Form)m_objIMainFrame).ActiveMdiChild.Text.Equals(ControlStrings.EVENT_INFORMATION))
                                {
                                    objMenuItem.Enabled = false;
                                    break;
                                }
                                objMenuItem.Enabled = bIsEventExistsOnDataGridView;
                                break;
                            }
                        case 1424: objMenuItem.Enabled = m_bRetrieveTopologySuccess; break;
                        case 1425: objMenuItem.Enabled = m_bIsSnapshotSuccessful && ((Form)m_objIMainFrame).ActiveMdiChild != null &&
                            ((Form)m_objIMainFrame).ActiveMdiChild.Text == NETWORK_SNAPSHOT ? true : false; break;
                        case 1426: objMenuItem.Enabled = m_bRetrieveTopologySuccess; break;
                        case 1428: objMenuItem.Enabled = bIsNetworkStats_SerialNoFilledIn ? true : false; break;
                        case 1429:
                            objMenuItem.Enabled = m_bRetrieveTopologySuccess;
                            // With a comm gateway selected and topology retrieved, the button
                            // switches to end comm mode and the mode flag follows it.
                            if (bIsCommGatewaySelected && m_bRetrieveTopologySuccess)
                            {
                                objMenuItem.Text = objMenuItem.ToolTipText = ControlStrings.END_COMM_MODE;
                                bGateModeEndComm = true;
                            }
                            else if (!bIsNormalModeGateway && !m_bRetrieveTopologySuccess)
                            {
                                //This ensures that UI is in sync with local variable bGateModeEndComm, this is needed because
                                //exit of commmode state could have happened not due to gateway menu button click
                            }
                            else
                            {
                                //Revert back to START COMM btn
                                objMenuItem.Text = objMenuItem.ToolTipText = ControlStrings.START_COMM_MODE;
                                bGateModeEndComm = false;
                            }
                            break;
                        case 1430:
                            {
                                if (bForcefullyEnableAdvanceStatsButton)
                                {
                                    objMenuItem.Enabled = true;
                                }
                                else
                                {
                                    objMenuItem.Enabled = bIsNormalModeGateway;
                                }
                            }
                            break;
                        default: break;
                    }
                }
            }
            #endregion

        }
        #endregion

        #region Refresh plugin properties

        /// <summary>
        /// Event occurs whenever piece of project tree is modified from plugin or any part of framework.
        /// When a dragged device overlaps, its coordinates are reverted while the event handler is delinked and then relinked.
        /// </summary>
        /// <param name="sender">Tree object where change happened leading to this event</param>
        /// <param name="args">Tooltip, Coordinates, DeviceId</param>
        private void PlugInPropertyValueChanged(object sender, EntityEventArgs args)
        {
            try
            {
                if (args != null && args.PropertyOnEvent != null && args.PropertyOnEvent.Name.Equals("Coordinates") && args.EntityOnEvent!=null)
                {
                    if (args.EntityOnEvent.EntityTypeCode == DiagnosticsGlobal.nDeviceEntityTypeCode ||
                        args.EntityOnEvent.EntityTypeCode == DiagnosticsGlobal.nGatewayEntityTypeCode)
                    {
                        if (entCurrentNetworkTopology != null && entCurrentNetworkTopology.EntityCollection != null)
                        {
                            // Setting coordinates back below raises this event again; the flag
                            // lets that second call just reset itself instead of being handled as
                            // a new drag.
                            if (!bHandledPropertyValueChanged)
                            {
                                bHandledPropertyValueChanged = true;
                                // The entity is looked up again in the topology tree, so the
                                // revert changes the tree copy and not only the event argument.
                                Entity entTreeCorrect = entCurrentNetworkTopology.EntityCollection.GetEntity(args.EntityOnEvent.EntityID, true);
                                if (entTreeCorrect != null && DeviceDragOverlaps(entTreeCorrect, args.AttributeOnEvent.Value))
                                {
                                    if (entCurrentNetworkTopology.EntityCollection.Count > 0)
                                    {
                                        foreach (Entity entNetwork in entCurrentNetworkTopology.EntityCollection)
                                        {
                                            // The handler is detached from every child and from
                                            // the topology entity, so the revert does not recurse
                                            // through this method.
                                            IEnumerable<Event> eQuery = from frameworkEvent in entNetwork.FrameworkEventCollection
                                                                        where frameworkEvent.Name == "PropertyValueChanged"
                                                                        select frameworkEvent;
                                            int iEventCount = eQuery.Count();
                                            if (iEventCount > 0)
                                            {
                                                // Single throws if more than one event has this
                                                // name, ending the whole handler through the outer
                                                // catch before the revert.
                                                Event eMultiplePropertyValueChanged = eQuery.Single();
                                                eMultiplePropertyValueChanged.TFEvent -= PlugInPropertyValueChangedHandler;
                                            }
                                        }
                                    }
                                    IEnumerable<Event> eQueryForSingle = from frameworkEvent in entCurrentNetworkTopology.FrameworkEventCollection
                                                                         where frameworkEvent.Name == "PropertyValueChanged"
                                                                         select frameworkEvent;
                                    int iEventCountForSingle = eQueryForSingle.Count();
                                    if (iEventCountForSingle > 0)
                                    {
                                        Event eSinglePropertyValueChanged = eQueryForSingle.Single();
                                        eSinglePropertyValueChanged.TFEvent -= PlugInPropertyValueChangedHandler;
                                    }

                                    #region reset current comm settings back to original to ensure graphicalview properties dont get hurt
                                    entTreeCorrect.SetPropertyValue("Coordinates", args.AttributeOnEvent.OldValue);
                                    // The old value has the form "x,y", for example "120.5,80"
                                    // gives x 120.5 and y 80; a value without a comma throws and
                                    // the catch leaves the handlers detached.
                                    string[] sArrCoordinates = args.AttributeOnEvent.OldValue.Split(',');
                                    double dbX = double.Parse(sArrCoordinates[0]),
                                        dbY = double.Parse(sArrCoordinates[1]);
                                    // The shape on the canvas is moved as well, since changing the
                                    // property alone does not move the drawn shape.
                                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.Canvas.EntityDrawing.SetShapeCoordinates(entTreeCorrect, dbX, dbY);
                                    #endregion

                                    #region relink back the event handler to react to drag events other than overlap events
                                    // The handler is attached again in the same order it was
                                    // removed, so later drags are still caught.
                                    if (entCurrentNetworkTopology.EntityCollection.Count > 0)
                                    {
                                        foreach (Entity entNetwork in entCurrentNetworkTopology.EntityCollection)
                                        {
                                            IEnumerable<Event> eQueryMultiple = from frameworkEvent in entNetwork.FrameworkEventCollection
                                                                                where frameworkEvent.Name == "PropertyValueChanged"
                                                                                select frameworkEvent;
                                            int iEventCountMultiple = eQueryMultiple.Count();
                                            if (iEventCountMultiple > 0)
                                            {
                                                Event eMultiplePropertyValueChanged = eQueryMultiple.Single();
                                                eMultiplePropertyValueChanged.TFEvent += PlugInPropertyValueChangedHandler;
                                            }
                                        }
                                    }
                                    IEnumerable<Event> eQueryForSingleEnd = from frameworkEvent in entCurrentNetworkTopology.FrameworkEventCollection
                                                                            where frameworkEvent.Name == "PropertyValueChanged"
                                                                            select frameworkEvent;
                                    int iEventCountForSingleEnd = eQueryForSingleEnd.Count();
                                    if (iEventCountForSingleEnd > 0)
                                    {
                                        Event eSinglePropertyValueChanged = eQueryForSingleEnd.Single();
                                        eSinglePropertyValueChanged.TFEvent += PlugInPropertyValueChangedHandler;
                                    }
                                    #endregion
                                }
                            }
                            else
                            {
                                //Means this is to capture the next property value changed call
                                bHandledPropertyValueChanged = false;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Tells whether a dragged device overlaps another one, so that its location change can be reverted.
        /// </summary>
        /// <param name="objEnt"></param>
        /// <param name="strCoordinates_NewValue"></param>
        /// <returns></returns>
        public bool DeviceDragOverlaps(Entity objEnt, string strCoordinates_NewValue)
        {
            try
            {
                // Always reports no overlap, so the revert branch above is never taken.
                return false;
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Shows or hides the toolbar of the planning editor
        /// </summary>
        /// <param name="bShow"></param>
        public void ShowHideToolbar(bool bShow)
        {
            try
            {
                if (WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin != null && WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.ToolBar != null)
                {
                    // Both the toolbar and its default toolbar are set, so the default toolbar
                    // hides too; Hidden keeps its layout space instead of collapsing it.
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.ToolBar.IsVisible = bShow;
                    WirelessPlugin.WirelessPlugin.planMonEditor_WirelessPlugin.ToolBar.DefaultToolBar.Visibility = bShow ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
