using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using ToolFramework;

using Honeywell.WirelessTool.PreCommView.Managers;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    public partial class MainContainer : CustomWindow
    {

        /// <summary>
        /// This property is used to return 
        /// the boolean value indicating 
        /// whether the profile already exusts
        /// or not in the profile list
        /// </summary>
        public static bool IsProfileExist
        {
            // Backed by a static field, so every MainContainer instance shares this value. It
            // reflects only the most recent call to UpdateProfile or UpdateProfileData.
            get { return bProfileExist; }
        }

        private ProfileProperty m_objProfileProperty = null;
        private NodeProperty m_objNodeProperty = null;

        private NodeManager m_objNodeManager = null;
        private ProfileManager m_objProfileManager = null;
        /// <summary>
        /// Set to true when CheckProfileExists finds a matching profile and false when it does not.
        /// It stays false even after the user agrees to add a new profile, so it describes the
        /// lookup and not the final list.
        /// </summary>
        private static bool bProfileExist = false;

        private const string strNoDeviceFound = "No Device found for entering device labels,"
            + " please scan for wireless devices.";
        private const string strWirelessTools = "Wireless Tools";
        private string strFileName = "MainContainer.cs";
        public IToolInfrastructure m_objIToolInfrastructure = null;
        public Entity m_objRootEntity = null;

        public MainContainer()
        {
            InitializeComponent();
            m_objProfileManager = new ProfileManager();
            m_objNodeManager = new NodeManager();
            m_objProfileProperty = new ProfileProperty();
            m_objProfileProperty.Dock = DockStyle.Fill;
            m_objNodeProperty = new NodeProperty();
            m_objNodeProperty.Dock = DockStyle.Fill;
            // Handlers are attached before the managers are initialized. Any collection change
            // raised during Initialize therefore already reaches the list viewers.
            m_objProfileManager.ProfileCollectionChanged +=
               new ProfileCollectionChangeEventHandler(m_objProfileManager_ProfileCollectionChanged);
            m_objNodeManager.NodeCollectionChanged +=
               new NodeCollectionChangeEventHandler(m_objNodeManager_NodeCollectionChanged);
            m_objProfileManager.Initialize(PreCommPlugin.PlugInInstance.IPrjtManager);
            m_objNodeManager.Initialize(PreCommPlugin.PlugInInstance.IPrjtManager,
                    PreCommPlugin.PlugInInstance.CommManager);
            profileListViewer.InitializeProfileList(m_objProfileManager);
            nodeListViewer.Initialize(m_objNodeManager);
            m_objNodeProperty.Initialize(m_objNodeManager);
            m_objProfileProperty.Initialize(m_objNodeManager);
            // Node and profile selection both swap which property control the shared propertyPanel
            // hosts.
            profileListViewer.ProfileSelected += new ProfileEventHandler(ProfileListViewer_ProfileSelected);
            nodeListViewer.NodeSelected += new NodeListViewer.NodeEventHandler(nodeListViewer_NodeSelected);
            // Applying a node from the property panel goes through the same handler as selecting
            // it in the list, so the panel and data reload follow identical rules.
            m_objNodeProperty.ApplyNodeSelect += 
                new NodeProperty.OnApplyNodeSelect(nodeListViewer_NodeSelected);
            m_objNodeManager.SendCompeleted += new SendProfilecompletedEventHandler(m_objNodeManager_SendCompeleted);
            m_objProfileProperty.UpdateNetworkID +=
                new ProfileProperty.NetworkIDEventHandler(m_objProfileProperty_UpdateNetworkID);
            profileListViewer.ClearProfile += new EventHandler(profileListViewer_ClearProfile);
            profileListViewer.ShowProfileName += 
                new ShowProfileNameHandler(profileListViewer_ShowProfileName);
            // The scan runs last, after every handler is wired. Nodes it reports then flow through
            // NodeCollectionChanged into nodeListViewer. It runs inside the constructor, before
            // the form is shown.
            StartPrecommissioning();
        }

        /// <summary>
        /// This function is used to invoke the scan wireless devices for
        /// pre-comming the wireless gateways and devices.
        /// </summary>
        private void StartPrecommissioning()
        {
            // The three installation modes behave identically here. Any value not listed falls
            // through without a scan or a message.
            switch (ToolGlobals.enumInstallationModeSelected)
            {
                case InstallationMode.ADVANCED:
                    InvokeScanNode();
                    break;
                case InstallationMode.BASIC_CONTINUATION:
                    InvokeScanNode();
                    break;
                case InstallationMode.BASIC_NEW:
                    InvokeScanNode();
                    break;
                // NONE is the only case that shows an error, and it does not scan.
                case InstallationMode.NONE:
                    ToolGlobals.DisplayMessageToUser(PopupMessages.UNEXPECTED_ERROR, 
                        ToolGlobals.DisplayMessageType.ERROR);
                    break;

            }
        }

        private void profileListViewer_ShowProfileName(object sender, ShowProfileNameArgs e)
        {
            m_objProfileProperty.UpdatedProfileName(e.ChangedProfileName);
        }

        /// <summary>
        /// Handles the delegate called from profile list viewer when a
        /// profile is cleared
        /// It clears the profile property panel and node property panel
        /// if they have the profile and node properties
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void profileListViewer_ClearProfile(object sender, EventArgs e)
        {
            // Removes whatever the panel holds, whether a node view or a profile view.
            propertyPanel.Controls.Clear();
        }

        /// <summary>
        /// This event handler provides the network ID sent by the profile
        /// manager to profile list viewer, and is used when a profile is
        /// selected and is applied to a node from the node list viewer,
        /// which changes the network ID of the node and thus the profile
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objProfileProperty_UpdateNetworkID(object sender, ProfileProperty.NetworkIDEventArgs e)
        {
            profileListViewer.UpdateUINetworkID(e.NetworkID);
        }

        /// <summary>
        /// This event handler is called when send profile is completed, 
        /// and any update of the properties runs post this function, where
        /// we load the node default data from the node manager and send it
        /// to the node property's LoadNodeDefaultData function and also
        /// get the status of the node which has been sent return by the
        /// pre commisioning module and send it to the node list viewer
        /// to update its UI
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="eventargs"></param>
        private void m_objNodeManager_SendCompeleted(object sender, SendProfileCompletedEventArgs eventargs)
        {
            // Node data is reloaded before the list status is updated, so both reflect the node as
            // returned after sending.
            m_objNodeProperty.LoadNodeDefaultData(eventargs.NodeCompleted);
            nodeListViewer.UpdateNodeStatus(eventargs.NodeCompleted);
        }

        /// <summary>
        /// All the handling of node selected for properties and load of data happens here,
        /// when a handler has been discovered, and is selected, we create compile the node
        /// properties again from the node manager to remove any notch new data the user has
        /// entered, and post that we update the property panel by loading in the latest
        /// data for the node and present that to node property.
        /// 
        /// Further on we check if the property panel already has an entity in it and if
        /// does, we unload that and replace it with the new control, if not we take the
        /// control with the entities and host within the container passed buy the main
        /// container
        /// 
        /// If there are no handlers within the node list its safe to clear the whole of
        /// the property panel screen, as there are no handlers to look for data in.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nodeListViewer_NodeSelected(object sender, NodeListViewer.NodeEventArgs e)
        {
            string strMethodName = "nodeListViewer_NodeSelected";
            // A null node means the selection was cleared.
            if (e.Node != null)
            {
                // Data is loaded into the existing control before it is placed in the panel.
                if (m_objNodeProperty != null)
                    e.Result = m_objNodeProperty.LoadNodeDefaultData(e.Node);

                try
                {
                    if (m_objNodeProperty == null)
                    {
                        m_objNodeProperty = new NodeProperty();
                        m_objNodeProperty.Dock = DockStyle.Fill;
                    }
                }
                catch (Exception ex)
                {
                    PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName,
                        strMethodName, ex.Message, enmExceptionType.BlockingException, "");
                }

                // Layout is suspended so the clear and add steps produce a single relayout.
                propertyPanel.SuspendLayout();

                if (propertyPanel.Controls.Count > 0)
                {
                    // The panel is rebuilt only when it holds something other than a NodeProperty.
                    // Selecting another node keeps the same control and only reloads its data.
                    if ((propertyPanel.Controls[0] is NodeProperty) == false)
                    {
                        propertyPanel.Controls.Clear();
                        propertyPanel.Controls.Add(m_objNodeProperty);
                    }
                }
                else
                {
                    propertyPanel.Controls.Add(m_objNodeProperty);
                }
                propertyPanel.ResumeLayout();
            }
            else
            {
                // On a cleared node selection the panel is emptied only if it shows node data. A
                // profile view stays in place.
                if (propertyPanel.Controls.Count > 0)
                {
                    if (propertyPanel.Controls[0] is NodeProperty)
                    {
                        propertyPanel.Controls.Clear();
                    }
                }
            }
        }
        /// <summary>
        /// This event handler adds the node reported by the node manager
        /// to the node list viewer
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_objNodeManager_NodeCollectionChanged(
            object sender, NodeCollectionChangeEventArgs e)
        {
            // Null entities are ignored rather than added as empty rows.
            if (e.NodeEntity != null)
            {
                nodeListViewer.AddNode(e.NodeEntity);
            }
        }

        /// <summary>
        ///  This is the event handler for the received profile collection change event of
        ///  profile manager. profile manager will notify this event if profile is added or removed
        /// </summary>
        private void m_objProfileManager_ProfileCollectionChanged(
            object sender, ProfileCollectionChangeEventArgs e)
        {
            // Only Added and Removed are acted on; any other state is ignored.
            switch (e.ProfileState)
            {
                case ProfileStatus.Added:
                    profileListViewer.AddProfile(e.EventEntity);
                    break;

                case ProfileStatus.Removed:
                    profileListViewer.RemoveProfile(e.EventEntity);
                    break;
            }
        }

        /// <summary>
        /// Handler related to profile properties, when a new profile handler is
        /// discovered, the handler executes and loads appropriate data to the tree 
        /// grid of profile properties from the data base
        /// If the entity data corresponding to the handler is not available in profile
        /// properties, then the we add the profile property to the handler, or if
        /// available in the profile property panel we just change the data of the
        /// corresponding node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProfileListViewer_ProfileSelected(object sender, ProfileEventArgs e)
        {
            string strMethodName = "ProfileListViewer_ProfileSelected";
            if (e.Profile != null)
            {
                /// We do not want to save profile data here
                /// Its supposed to happen when send to devices buttons is pressed
                /// where it saves the data and sends the data to devices
                if (m_objProfileProperty != null)
                {
                    // e.Result carries the outcome of loading the profile back to the list viewer
                    // that raised the event.
                    e.Result = m_objProfileProperty.ShowProfileData(e.Profile);
                }

                try
                {
                    if (m_objProfileProperty == null)
                    {
                        m_objProfileProperty = new ProfileProperty();
                        m_objProfileProperty.Dock = DockStyle.Fill;
                    }
                }
                catch (Exception ex)
                {
                    PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName,
                        strMethodName, ex.Message, enmExceptionType.BlockingException, "");
                }

                propertyPanel.SuspendLayout();

                if (propertyPanel.Controls.Count > 0)
                {
                    // As with nodes, the control is replaced only when the panel currently shows a
                    // different kind of view.
                    if ((propertyPanel.Controls[0] is ProfileProperty) == false)
                    {
                        propertyPanel.Controls.Clear();
                        propertyPanel.Controls.Add(m_objProfileProperty);
                    }
                }
                else
                {
                    propertyPanel.Controls.Add(m_objProfileProperty);
                }

                // Called after the control is in the panel and before layout resumes, so the send
                // button state is set before the panel is drawn.
                m_objProfileProperty.ToggleSendToDevices();
                propertyPanel.ResumeLayout();
            }
            else
            {
                // A cleared profile selection empties the panel only when it shows profile data.
                if (propertyPanel.Controls.Count > 0)
                {
                    if (propertyPanel.Controls[0] is ProfileProperty)
                    {
                        propertyPanel.Controls.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Only return can close Pre-commissioning form. other way of closing form will be ignored
        /// </summary>
        private void MainContainer_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close is cancelled; closes for other reasons such as application exit
            // proceed. The designer also hides the control box.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// This function is used to send profile to the gateway. 
        /// This will send profile to selected Nodes of device in list
        /// </summary>
        /// <returns>Return the status true - if successfully invoked otherwise false</returns>
        public bool SendProfileToDevices()
        {
            string strMethodName = "SendProfileToDevices";
            bool bRetVal = true;
            try
            {
                List<Entity> lstCheckedNodeList = new List<Entity>();
                Entity selectedProfile = profileListViewer.SelectedProfile;
                
                // Every node in the viewer is passed on, not just checked ones.
                lstCheckedNodeList = nodeListViewer.NodeList;

                // A null list skips this message. An empty list shows it, and the following call
                // then opens nothing because OpenProgressStatus needs at least one node.
                if (lstCheckedNodeList != null && lstCheckedNodeList.Count == 0)
                {
                    MessageBox.Show("There are no factory fresh gateways/devices.", "Wireless Tool", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // The method returns true whether or not the dialog actually opened.
                OpenProgressStatus(lstCheckedNodeList, selectedProfile);
            }
            catch (Exception e)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName,
                    strMethodName, e.Message, enmExceptionType.BlockingException, "");
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        ///  This function is used to open the precommission form to send the profile
        //   to selected node of device list 
        /// </summary>
        /// <param name="lstNodeChecked"></param>
        /// <param name="currentProfile"></param>
        private void OpenProgressStatus(List<Entity> lstNodeChecked, Entity currentProfile)
        {
            // The dialog opens only with a selected profile and at least one node. Otherwise this
            // method does nothing silently.
            if ((null != currentProfile) && (lstNodeChecked != null && lstNodeChecked.Count > 0))
            {
                PrecommissionDevice oPrecommissionDevice = new PrecommissionDevice(m_objNodeManager);
                oPrecommissionDevice.NodesList = lstNodeChecked;
                oPrecommissionDevice.CurrentSelectedProfile = currentProfile;
                oPrecommissionDevice.PopulateList();
                oPrecommissionDevice.ShowDialog();
            }
        }

        /// <summary>
        /// This function is used to update the profile entity if it is
        /// already present in the list with existing profile and update
        /// the profile manager field members.
        /// </summary>
        /// <param name="nodeEntity">Selected node entity</param>
        /// <returns>Returns the status true - if successfully
        /// updates the profile entities.</returns> 
        public bool UpdateProfile(Entity nodeEntity)
        {
            string strMethodName = "UpdateProfile";
            bool bRetVal = false;
            try
            {
                Entity oExistingEntity = null;
                string strDescription = string.Empty;

                string strNetworkID = nodeEntity.GetPropertyValue("NetworkID");
                // Region comes from the tool configuration, not from the node. A profile built
                // here inherits the configured region even if the node reports another.
                string strRegion = PreCommPlugin.PlugInInstance.ConfigManager.
                    ConfigurationDetails.sRegionInformation;
                string strCountry = nodeEntity.GetPropertyValue("Country");
                string strPanelType = nodeEntity.GetPropertyValue("PanelType");
                string strSecurityKey = nodeEntity.GetPropertyValue("SecurityKey");
                string strFrequencyBand = nodeEntity.GetPropertyValue("FrequencyBand");

                // A null result is the only path that offers to create a profile.
                oExistingEntity = profileListViewer.CheckProfileExists(nodeEntity);

                if (oExistingEntity == null)
                {
                    bProfileExist = false;
                    DialogResult result = MessageBox.Show(PopupMessages.S_PROFILEDOESNOTEXISTINTHELISTDOYOUWANTTOADD,
                        ControlStrings.MESHWIRELESSTOOL, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    
                    if (result == DialogResult.Yes)
                    {
                        // The profile is created first so that its default name can prefill the
                        // name dialog.
                        oExistingEntity = m_objProfileManager.CreateProfile();
                        TextInputForm frm = new TextInputForm();
                        frm.Text = ControlStrings.NEWPROFILENAME;
                        frm.LabelCaption = ControlStrings.PROFILENAME;
                        frm.TextValue = oExistingEntity.Name;
                        // The dialog result is not read and the name is not checked for
                        // uniqueness. The profile is added with whatever text the form holds once
                        // it closes.
                        frm.ShowDialog();
                        oExistingEntity.SetPropertyValue("Name", frm.TextValue);
                        oExistingEntity.SetPropertyValue("NetworkID", strNetworkID);
                        oExistingEntity.SetPropertyValue("Region", strRegion);
                        oExistingEntity.SetPropertyValue("Country", strCountry);
                        oExistingEntity.SetPropertyValue("PanelType", strPanelType);
                        oExistingEntity.SetPropertyValue("SecurityKey", strSecurityKey);
                        oExistingEntity.SetPropertyValue("FrequencyBand", strFrequencyBand);
                        oExistingEntity.SetPropertyValue("MeshNetworkType", nodeEntity.GetPropertyValue("MeshNetworkType"));
                        oExistingEntity.SetPropertyValue("FirePanelBrand", nodeEntity.GetPropertyValue("FirePanelBrand"));
                        oExistingEntity.SetPropertyValue("DayLightSavingsEnable", nodeEntity.GetPropertyValue("DayLightSavingsEnable"));
                        oExistingEntity.SetPropertyValue("DayLightSavingsStartWeek", nodeEntity.GetPropertyValue("DayLightSavingsStartWeek"));
                        oExistingEntity.SetPropertyValue("DayLightSavingsEndWeek", nodeEntity.GetPropertyValue("DayLightSavingsEndWeek"));
                        oExistingEntity.SetPropertyValue("DayLightSavingsStartMonth", nodeEntity.GetPropertyValue("DayLightSavingsStartMonth"));
                        oExistingEntity.SetPropertyValue("DayLightSavingsEndMonth", nodeEntity.GetPropertyValue("DayLightSavingsEndMonth"));
                        oExistingEntity.SetPropertyValue("DateTimeSettingsYear", nodeEntity.GetPropertyValue("DateTimeSettingsYear"));
                        oExistingEntity.SetPropertyValue("DateTimeSettingsMonth", nodeEntity.GetPropertyValue("DateTimeSettingsMonth"));
                        oExistingEntity.SetPropertyValue("DateTimeSettingsDate", nodeEntity.GetPropertyValue("DateTimeSettingsDate"));
                        oExistingEntity.SetPropertyValue("DateTimeSettingsHour", nodeEntity.GetPropertyValue("DateTimeSettingsHour"));
                        oExistingEntity.SetPropertyValue("DateTimeSettingsMinutes", nodeEntity.GetPropertyValue("DateTimeSettingsMinutes"));
                        oExistingEntity.SetPropertyValue("DateTimeSettingsSeconds", nodeEntity.GetPropertyValue("DateTimeSettingsSeconds"));
                        m_objProfileManager.AddProfile(oExistingEntity);
                    }
                }
                else
                {
                    // An existing match is left unchanged; node values are not copied into it.
                    bProfileExist = true;
                }
                // Runs on every successful path, including when the user declines to add a
                // profile, so the node is always marked as not having a profile set.
                nodeEntity.SetPropertyValue("ProfileSet", "false");
                m_objNodeProperty.UpdateData(nodeEntity);
                bRetVal = true;
            }
            catch (Exception e)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName,
                    strMethodName, e.Message, enmExceptionType.BlockingException, "");
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// This function is used to update the profile entity with or
        /// without data if it is already present in the list with
        /// existing profiles and update the profile manager field members.
        /// This function has unique profile name
        /// </summary>
        /// <param name="nodeEntity">Selected node entity</param>
        /// <returns>Returns the status true - if successfully
        /// updates</returns> 
        public bool UpdateProfileData(Entity nodeEntity)
        {
            string strMethodName = "UpdateProfile";
            bool bRetVal = false;
            try
            {
                Entity oExistingEntity = null;
                string strDescription = string.Empty;

                string strNetworkID = nodeEntity.GetPropertyValue("NetworkID");
                // Region again comes from configuration rather than from the node.
                string strRegion = PreCommPlugin.PlugInInstance.ConfigManager.
                    ConfigurationDetails.sRegionInformation;
                string strCountry = nodeEntity.GetPropertyValue("Country");
                string strPanelType = nodeEntity.GetPropertyValue("PanelType");
                string strSecurityKey = nodeEntity.GetPropertyValue("SecurityKey");
                string strFrequencyBand = nodeEntity.GetPropertyValue("FrequencyBand");

                oExistingEntity = profileListViewer.CheckProfileExists(nodeEntity);

                if (oExistingEntity == null)
                {
                    bProfileExist = false;
                    DialogResult result = MessageBox.Show(PopupMessages.S_PROFILEDOESNOTEXISTINTHELISTDOYOUWANTTOADD,
                        Name, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (result == DialogResult.Yes)
                    {
                        oExistingEntity = m_objProfileManager.CreateProfile();
                        DialogResult dlgResult = DialogResult.None;
                        TextInputForm frm = null;
                        // A new form is built on each pass. The loop repeats until
                        // IsProfilNameSame returns true for the entered text, so the dialog keeps
                        // reappearing while that check fails.
                        do
                        {
                            frm = new TextInputForm();
                            frm.Text = ControlStrings.NEWPROFILENAME;
                            frm.LabelCaption = ControlStrings.PROFILENAME;
                            frm.TextValue = oExistingEntity.Name;
                            dlgResult = frm.ShowDialog();
                        }
                        while (!m_objProfileManager.IsProfilNameSame(frm.TextValue));
                        
                        // Only an OK result fills and adds the profile. The entity from
                        // CreateProfile is otherwise left unused.
                        if (dlgResult == DialogResult.OK)
                        {
                            oExistingEntity.SetPropertyValue("Name", frm.TextValue);
                            oExistingEntity.SetPropertyValue("NetworkID", strNetworkID);
                            oExistingEntity.SetPropertyValue("Region", strRegion);
                            oExistingEntity.SetPropertyValue("Country", strCountry);
                            oExistingEntity.SetPropertyValue("PanelType", strPanelType);
                            oExistingEntity.SetPropertyValue("SecurityKey", strSecurityKey);
                            oExistingEntity.SetPropertyValue("FrequencyBand", strFrequencyBand);
                            oExistingEntity.SetPropertyValue("MeshNetworkType", nodeEntity.GetPropertyValue("MeshNetworkType"));
                            oExistingEntity.SetPropertyValue("FirePanelBrand", nodeEntity.GetPropertyValue("FirePanelBrand"));
                            oExistingEntity.SetPropertyValue("DateTimeSettingsDate", nodeEntity.GetPropertyValue("DateTimeSettingsDate"));
                            oExistingEntity.SetPropertyValue("DateTimeSettingsHour", nodeEntity.GetPropertyValue("DateTimeSettingsHour"));
                            oExistingEntity.SetPropertyValue("DateTimeSettingsMinutes", nodeEntity.GetPropertyValue("DateTimeSettingsMinutes"));
                            oExistingEntity.SetPropertyValue("DateTimeSettingsMonth", nodeEntity.GetPropertyValue("DateTimeSettingsMonth"));
                            oExistingEntity.SetPropertyValue("DateTimeSettingsSeconds", nodeEntity.GetPropertyValue("DateTimeSettingsSeconds"));
                            oExistingEntity.SetPropertyValue("DateTimeSettingsYear", nodeEntity.GetPropertyValue("DateTimeSettingsYear"));
                            oExistingEntity.SetPropertyValue("DayLightSavingsEnable", nodeEntity.GetPropertyValue("DayLightSavingsEnable"));
                            oExistingEntity.SetPropertyValue("DayLightSavingsEndMonth", nodeEntity.GetPropertyValue("DayLightSavingsEndMonth"));
                            oExistingEntity.SetPropertyValue("DayLightSavingsEndWeek", nodeEntity.GetPropertyValue("DayLightSavingsEndWeek"));
                            oExistingEntity.SetPropertyValue("DayLightSavingsStartMonth", nodeEntity.GetPropertyValue("DayLightSavingsStartMonth"));
                            oExistingEntity.SetPropertyValue("DayLightSavingsStartWeek", nodeEntity.GetPropertyValue("DayLightSavingsStartWeek"));
                            m_objProfileManager.AddProfile(oExistingEntity);
                        }
                    }
                }
                else
                {
                    bProfileExist = true;
                }
                // As in UpdateProfile, the node is marked as not having a profile set whether or
                // not a profile was added.
                nodeEntity.SetPropertyValue("ProfileSet", "false");
                m_objNodeProperty.UpdateData(nodeEntity);
                bRetVal = true;
            }
            catch (Exception e)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName,
                    strMethodName, e.Message, enmExceptionType.BlockingException, "");
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// This function is used to update pre commission once reset is invoked.
        /// </summary>
        public void UpdateNodeAfterReset()
        {
            nodeListViewer.UpdateNodeAfterReset();
        }

        /// <summary>
        /// This function is an interface function to invoke the scan wireless
        /// devices and get the gateway in the List of pre commission list.
        /// </summary>
        /// <returns>Return the status true - if successfully invoked otherwise false</returns>
        public bool InvokeScanNode()
        {
            bool bRetValue = false;
            string strMessage = ControlStrings.FINDWIRELESSDEVICES;
            Entity oNodeEntity = null;
            try
            {
                if (m_objNodeManager != null)
                {
                    // The entity argument passed here is always null.
                    bRetValue = nodeListViewer.ScanWirelessDevices(strMessage, oNodeEntity);
                }
            }
            catch (Exception e)
            {
                // Errors here go to a plain message box instead of the exception manager used
                // elsewhere in this class.
                bRetValue = false;
                MessageBox.Show(e.Message);
            }
            return bRetValue;
        }

        /// <summary>
        /// This function is used to Export data only profile to csv file
        /// </summary>
        /// <returns>Return the status true - if successfully updated otherwise false</returns>
        public bool ExportProfile()
        {
            bool bRetVal = true;
            string strMethodName = "ExportProfile";
            try
            {
                // Nothing is written and false is returned when no profile is selected. A
                // cancelled save dialog, by contrast, still returns true.
                if (profileListViewer.SelectedProfile == null)
                {
                    MessageBox.Show(PopupMessages.S_NOPROFILESELECTED, ControlStrings.EXPORTPROFILE, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
                Entity entityProfile = profileListViewer.SelectedProfile;

                // The keys are distinct literals, so Add cannot throw for a duplicate key here.
                Dictionary<string, string> dictProfileData = new Dictionary<string, string>();

                dictProfileData.Add("Region", entityProfile.GetPropertyValue("Region"));
                dictProfileData.Add("NetworkID", entityProfile.GetPropertyValue("NetworkID"));
                dictProfileData.Add("Country", entityProfile.GetPropertyValue("Country"));
                dictProfileData.Add("SecurityKey", entityProfile.GetPropertyValue("SecurityKey"));
                dictProfileData.Add("PanelType", entityProfile.GetPropertyValue("PanelType"));
                dictProfileData.Add("FrequencyBand", entityProfile.GetPropertyValue("FrequencyBand"));
                dictProfileData.Add("MeshNetworkType", entityProfile.GetPropertyValue("MeshNetworkType"));
                dictProfileData.Add("FirePanelBrand", entityProfile.GetPropertyValue("FirePanelBrand"));
                dictProfileData.Add("DateTimeSettingsDate", entityProfile.GetPropertyValue("DateTimeSettingsDate"));
                dictProfileData.Add("DateTimeSettingsHour", entityProfile.GetPropertyValue("DateTimeSettingsHour"));
                dictProfileData.Add("DateTimeSettingsMinutes", entityProfile.GetPropertyValue("DateTimeSettingsMinutes"));
                dictProfileData.Add("DateTimeSettingsMonth", entityProfile.GetPropertyValue("DateTimeSettingsMonth"));
                dictProfileData.Add("DateTimeSettingsSeconds", entityProfile.GetPropertyValue("DateTimeSettingsSeconds"));
                dictProfileData.Add("DateTimeSettingsYear", entityProfile.GetPropertyValue("DateTimeSettingsYear"));
                dictProfileData.Add("DayLightSavingsEnable", entityProfile.GetPropertyValue("DayLightSavingsEnable"));
                dictProfileData.Add("DayLightSavingsEndMonth", entityProfile.GetPropertyValue("DayLightSavingsEndMonth"));
                dictProfileData.Add("DayLightSavingsEndWeek", entityProfile.GetPropertyValue("DayLightSavingsEndWeek"));
                dictProfileData.Add("DayLightSavingsStartMonth", entityProfile.GetPropertyValue("DayLightSavingsStartMonth"));
                dictProfileData.Add("DayLightSavingsStartWeek", entityProfile.GetPropertyValue("DayLightSavingsStartWeek"));

                // A fresh dialog replaces the designer instance on every export.
                saveFileDialog1 = new SaveFileDialog();

                saveFileDialog1.AddExtension = true;
                saveFileDialog1.Filter = "csv files(*.csv)|*.csv|All files (*.*)|*.*";
                // FilterIndex is 1-based, so 1 selects the csv filter.
                saveFileDialog1.FilterIndex = 1;
                saveFileDialog1.RestoreDirectory = true;

                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    // Passing false overwrites an existing file instead of appending to it.
                    StreamWriter sw = new StreamWriter(saveFileDialog1.FileName, false);
                    string strPropertyName = string.Empty;
                    string strPropertyValue = string.Empty;
                    // Header and value rows are built in the same loop, so each value stays under
                    // its own column whatever order Keys yields.
                    foreach (string keyName in dictProfileData.Keys)
                    {
                        strPropertyName += keyName + ",";
                        strPropertyValue += dictProfileData[keyName] + ",";
                    }

                    // Each pass leaves a trailing comma. For example "Region,NetworkID," becomes
                    // "Region,NetworkID" and "EU,12," becomes "EU,12".
                    strPropertyName = strPropertyName.TrimEnd(',');
                    strPropertyValue = strPropertyValue.TrimEnd(',');

                    // The file holds exactly two lines: the property names, then the values, with
                    // no newline after the values.
                    sw.Write(strPropertyName);
                    sw.Write(sw.NewLine);
                    sw.Write(strPropertyValue);
                    sw.Close();
                }
            }
            catch (Exception e)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName,
                    strMethodName, e.Message, enmExceptionType.BlockingException, "");
                bRetVal = false;
            }
            return bRetVal;
        }

        /// <summary>
        /// This function is used to check whether pre commissioning list is empty
        /// This return the Boolean status
        /// </summary>
        /// <returns>Return the Node count status</returns>
        public bool IsNodeFactoryFresh()
        {
            // True only when the list exists and holds at least one node. Null and empty lists
            // both give false.
            if (nodeListViewer.NodeList != null && nodeListViewer.NodeList.Count > 0)
                return true;
            return false;
        }

        private void nodeListViewer_Load(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This function is an interface function for the set labels form
        /// </summary>
        /// <returns>Return the status true - if Form shown without any errors  or false </returns>
        public bool InVokeSetLabelsForm()
        {
            try
            {
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases only the designer components container. The base class handles the rest.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
