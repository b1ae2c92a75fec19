/*
 * Shows the plug-in's profiles as a two-column list (name and network ID), and turns toolbar,
 * context-menu and Delete-key actions into calls on a ProfileManager, which must be supplied
 * through InitializeProfileList before any add or delete. The list itself changes only through the
 * public AddProfile and RemoveProfile methods, which add or drop rows and keep the delete, rename
 * and export commands enabled only while rows exist. Selection changes are tracked in
 * m_objLastSelectedItem, which bolds the current row, backs SelectedProfile and UpdateUINetworkID,
 * and triggers the ProfileSelected event. Column clicks sort through a ProfileListSorter, and the
 * Network ID column is kept auto-sized and cannot be resized by hand.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Honeywell.WirelessTool.PreCommView.Managers;
using System.Drawing;
using ToolFramework;

namespace Honeywell.WirelessTool.PreCommView.GUI
{
    public partial class ProfileListViewer : UserControl
    {
        #region Events

        /// <summary>
        /// Occurs when the profile gets selected in the list.
        /// </summary>
        public event ProfileEventHandler ProfileSelected;

        /// <summary>
        /// Raised with null event args when the last row is removed, so subscribers can close
        /// whatever showed the removed profile.
        /// </summary>
        public event EventHandler ClearProfile;

        /// <summary>
        /// Raised after a rename is accepted, carrying the new trimmed name.
        /// </summary>
        public event ShowProfileNameHandler ShowProfileName;

        #endregion

        #region Instance Variables
        /// <summary>
        /// Set by InitializeProfileList; the add and delete handlers call it without a null check.
        /// </summary>
        private ProfileManager m_objProfileMgr = null;
        /// <summary>
        /// Installed as the list's item sorter; SortList sets its column and direction.
        /// </summary>
        private ProfileListSorter m_objSorter = null;
        /// <summary>
        /// Passed as the file identifier in every exception report from this control.
        /// </summary>
        private string strFileName = "ProfileListViewer.cs";
        /// <summary>
        /// True once the plug-in's export menu item has been enabled, so AddListViewItem scans the
        /// menu dictionary only while it is false; reset when the list empties.
        /// </summary>
        private bool isItemEnabled = false;
        /// <summary>
        /// Index of the Network ID column, the second column added in InitializeComponent; it is
        /// auto-sized and cannot be resized by dragging.
        /// </summary>
        private int ilockColumnIndex = 1;
        /// <summary>
        /// Row that is currently bold and treated as selected; it is updated only in
        /// ProfileList_SelectedIndexChanged.
        /// </summary>
        private ListViewItem m_objLastSelectedItem = null;
        #endregion

        #region Construction

        public ProfileListViewer()
        {
            InitializeComponent();
            m_objSorter = new ProfileListSorter();
            // Assigning the sorter here means every later Items.Add and change of Sorting orders
            // rows through ProfileListSorter.
            lstProfiles.ListViewItemSorter = m_objSorter;
            // added to fix the bug of selected profile
            mnuDeleteProfile.Enabled = false;
            // Delete and rename start disabled because the list is empty; AddListViewItem enables
            // them with the first row.
            btnRemove.Enabled = false;
            mnuRenameProfile.Enabled = false;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the Selected Profile.
        /// </summary>
        public Entity SelectedProfile
        {
            get
            {
                Entity selectedProfile = null;

                if (m_objLastSelectedItem != null)
                {
                    // Reads the cached row rather than SelectedItems, so the value follows the
                    // last SelectedIndexChanged and is null after a deselection.
                    selectedProfile = m_objLastSelectedItem.Tag as Entity;
                }
                return selectedProfile;
            }
        }

        #endregion

        #region instance methods

        public void InitializeProfileList(ProfileManager mgr)
        {
            // Must run before the add or delete handlers fire, since both call the manager without
            // checking it.
            m_objProfileMgr = mgr;
        }

        /// <summary>
        /// Adds the new profile to List.
        /// </summary>
        /// <param name="profile"></param>        
        public bool AddProfile(Entity profile)
        {
            bool bRetVal = false;
            string strMethodName = "AddProfile";

            try
            {
                // AddListViewItem catches and reports its own exceptions, so this result is false
                // only if an exception escapes that method.
                AddListViewItem(profile);

                bRetVal = true;
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strMethodName, ex.Message,
                    ToolFramework.enmExceptionType.Critical, "");
                bRetVal = false;
            }

            return bRetVal;
        }

        /// <summary>
        /// Removes the Profile from List.
        /// </summary>
        /// <param name="profile"></param>
        public bool RemoveProfile(Entity profile)
        {
            bool bRetVal = false;
            string strMethodName = "RemoveProfile";

            try
            {
                // The profile argument is not used to find the row; the currently selected row is
                // removed.
                RemoveListViewItem(profile);

                bRetVal = true;
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strMethodName, ex.Message, 
                    ToolFramework.enmExceptionType.Critical, "");
                bRetVal = false;
            }

            return bRetVal;
        }
        private void RemoveListViewItem(Entity profile)
        {
            // With no selection, SelectedItems[0] throws rather than returning null, and
            // RemoveProfile catches that and returns false.
            if (lstProfiles.SelectedItems[0] != null)
            {
                // The index is captured before removal so the neighbouring row can be selected
                // afterwards.
                int index = lstProfiles.SelectedItems[0].Index;
                lstProfiles.Items.Remove(lstProfiles.SelectedItems[0]);
                if (lstProfiles.Items.Count > 0)
                {
                    if (index == 0)
                    {
                        // added to fix the error when profiles start deleting
                        lstProfiles.Items[index].Selected = true;
                    }
                    else
                    {
                        // Selects the row just above the removed one; for example, removing the
                        // row at index 3 selects the row now at index 2, while removing index 0
                        // selects the new first row.
                        lstProfiles.Items[--index].Selected = true;
                    }
                }
                else if (lstProfiles.Items.Count == 0)
                {
                    // With no rows left, profile-specific commands are disabled again, matching
                    // the state set in the constructor.
                    mnuDeleteProfile.Enabled = false;
                    btnRemove.Enabled = false;
                    mnuRenameProfile.Enabled = false;

                    foreach (int iMenuKey in PreCommPlugin.PlugInInstance.m_dctPreComMenuItems.Keys)
                    {
                        ToolFramework.CustomMenuItem objMenuItem = PreCommPlugin.PlugInInstance.m_dctPreComMenuItems[iMenuKey] as ToolFramework.CustomMenuItem;
                        if (objMenuItem == null)
                            continue;
                        // Uses the menu item's Tag when it is set (a Tag that does not parse gives
                        // 0), otherwise its MenuCode, to decide whether it is the export command.
                        int imenucode = -1;
                        if (objMenuItem.Tag != null)
                        {
                            int.TryParse(objMenuItem.Tag.ToString(), out imenucode);
                        }
                        else
                        {
                            imenucode = objMenuItem.MenuCode;
                        }

                        if (imenucode == PreCommMenuItems.ExportProfile)
                        {
                            objMenuItem.Enabled = false;
                            isItemEnabled = false;
                        }

                    }
                    // force closes the popped up form when profiles are removed
                    if (ClearProfile != null)
                    {
                        ClearProfile(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the ListView Item.
        /// </summary>
        /// <param name="profile"></param>
        private void AddListViewItem(Entity profile)
        {
            string strMethodName = "AddListViewItem";

            try
            {
                // Re-enables the delete and rename commands that the constructor or the last
                // removal turned off.
                if (!mnuDeleteProfile.Enabled || !btnRemove.Enabled || !mnuRenameProfile.Enabled)
                {
                    mnuDeleteProfile.Enabled = true;
                    btnRemove.Enabled = true;
                    mnuRenameProfile.Enabled = true;
                }

                ListViewItem item = new ListViewItem();

                string strName = " ";
                strName = profile.GetPropertyValue("Name");
                // The row shows the profile's Name property, and the Entity is kept in Tag so
                // selection, rename, delete and matching can get back to it.
                item.Text = strName;
                item.Tag = profile;

                string networkID = profile.GetPropertyValue("NetworkID");
                // A profile without a NetworkID gets no sub-item, so the row has only one column
                // of data.
                if (networkID != null)
                    item.SubItems.Add(networkID);

                lstProfiles.Items.Add(item);

                // Selecting the new row fires SelectedIndexChanged, which bolds it and raises
                // ProfileSelected for the added profile.
                item.Selected = true;
                lstProfiles.EnsureVisible(item.Index);

                // Enables the plug-in's export command once the list holds a profile; the flag
                // keeps later adds from scanning the menu dictionary again.
                if (!isItemEnabled)
                {
                    foreach (int iMenuKey in PreCommPlugin.PlugInInstance.m_dctPreComMenuItems.Keys)
                    {
                        ToolFramework.CustomMenuItem objMenuItem = PreCommPlugin.PlugInInstance.m_dctPreComMenuItems[iMenuKey] as ToolFramework.CustomMenuItem;
                        if (objMenuItem == null)
                            continue;
                        int imenucode = -1;
                        if (objMenuItem.Tag != null)
                        {
                            int.TryParse(objMenuItem.Tag.ToString(), out imenucode);
                        }
                        else
                        {
                            imenucode = objMenuItem.MenuCode;
                        }

                        if (imenucode == PreCommMenuItems.ExportProfile)
                        {
                            objMenuItem.Enabled = true;
                            isItemEnabled = true;

                        }

                    }

                }

            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strMethodName, ex.Message,
                    ToolFramework.enmExceptionType.Critical, "");
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// Carries out the Renaming of profile name.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mnuRenameProfile_Click(object sender, EventArgs e)
        {
            string strMethodName = "mnuRenameProfile_Click";
            try
            {
                // The placeholder Entity is replaced by the selected row's Tag before it is used.
                Entity profile = new Entity();
                if (lstProfiles.SelectedItems.Count > 0)
                {
                    TextInputForm textInput = new TextInputForm();
                    textInput.Text = ControlStrings.RENAME;
                    textInput.LabelCaption = ControlStrings.PROFILENAME;
                    // added trim to fix the bug of profiles with leading space
                    textInput.TextValue = lstProfiles.SelectedItems[0].Text.Trim();
                    // Names are limited to 40 characters, the same limit AddProfile_Click uses.
                    textInput.TextMaxLength = 40;

                    if (textInput.ShowDialog() == DialogResult.OK)
                    {
                        // added to fix the bug of profiles with leading space
                        textInput.TextValue = textInput.TextValue.Trim();
                        // A name that is empty after trimming is rejected with a message and
                        // nothing changes.
                        if (textInput.TextValue.Length > 0)
                        {
                            // To validate whether any profile exists with the same name.
                            bool isProfileNameSame = ProfileManager.Instance.IsProfilNameSame( textInput.TextValue);
                            // The rename is applied only when
                            // ProfileManager.Instance.IsProfilNameSame returns true; otherwise the
                            // dialog closes with no change and no message.
                            if (isProfileNameSame)
                            {
                                lstProfiles.SelectedItems[0].Text = textInput.TextValue;

                                profile = lstProfiles.SelectedItems[0].Tag as Entity;
                                // Both the row text and the Entity's Name property are updated, so
                                // the list and the stored profile agree.
                                profile.SetPropertyValue("Name", lstProfiles.SelectedItems[0].Text);
                                if (this.ShowProfileName != null)
                                {
                                    ShowProfileNameArgs profilenameargs = new ShowProfileNameArgs(textInput.TextValue);
                                    this.ShowProfileName(this, profilenameargs);
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show(PopupMessages.S_EMPTYPROFILENAME, PopupMessages.S_RENAMEPROFILE, 
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(PopupMessages.S_SELECTPROFILETORENAME, PopupMessages.S_RENAMEPROFILE, 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strMethodName, ex.Message,
                    ToolFramework.enmExceptionType.Critical, "");
            }
        }

        /// <summary>
        /// Carries out the addition of a new profile.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddProfile_Click(object sender, EventArgs e)
        {
            // The manager creates the new profile, and its default name is offered for editing; if
            // creation returns null the handler does nothing.
            Entity profile = m_objProfileMgr.CreateProfile();
            if (profile != null)
            {
                string profileName = string.Empty;
                TextInputForm textInput = new TextInputForm();
                textInput.Text = ToolGlobals.ToolName;
                textInput.LabelCaption = ControlStrings.PROFILENAME;
                textInput.TextValue = profile.Name.Trim();
                textInput.TextMaxLength = 40;

                if (textInput.ShowDialog() == DialogResult.OK)
                {
                    textInput.TextValue = textInput.TextValue.Trim();
                    if (textInput.TextValue.Length > 0)
                    {
                        profile.SetPropertyValue("Name", textInput.TextValue);
                        // This handler does not add a row itself; the list changes only when the
                        // public AddProfile is called.
                        m_objProfileMgr.AddProfile(profile);
                    }
                    else
                    {
                        MessageBox.Show(PopupMessages.S_EMPTYPROFILENAME, PopupMessages.S_ADDPROFILE, 
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                }
            }
        }

        /// <summary>
        /// Carries out profile deletion.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Toolbar button, context-menu item and Delete key all share DeleteProfile.
            DeleteProfile();
        }

        private void DeleteProfile()
        {
            Entity profile = null;

            // An empty list does nothing; a list with rows but no selection shows a prompt asking
            // the user to select a profile.
            if ((lstProfiles != null) && (lstProfiles.Items.Count > 0))
            {
                if (lstProfiles.SelectedItems.Count > 0)
                {
                    if (MessageBox.Show(PopupMessages.S_DELETESELECTEDPROFILE, PopupMessages.S_DELETEPROFILE, 
                        MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                    {
                        profile = lstProfiles.SelectedItems[0].Tag as Entity;

                        if (profile != null)
                        {
                            // The row is not removed here; the list changes only when the public
                            // RemoveProfile is called.
                            m_objProfileMgr.RemoveProfile(profile);
                        }
                    }
                }
                else
                {
                    MessageBox.Show(PopupMessages.S_SELECTPROFILETODELETE, PopupMessages.S_DELETEPROFILE, 
                        MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }


        /// <summary>
        ///Notifies selection of a profile Item 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProfileList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Records in the shared tool globals that navigation came from the profile page.
            ToolGlobals.enumNavigatedFromWhichConfigButtonClick = NavigatedFromWhichConfigButtonClick.PROFILE_PAGE;

            bool isSelectionChanged = false;
            Entity profile = null;

            if (m_objLastSelectedItem != null)
            {
                // The previously bold row is reset to the list's normal font before the new
                // selection is made bold.
                m_objLastSelectedItem.Font = lstProfiles.Font;
                isSelectionChanged = true;
            }

            if (lstProfiles.SelectedItems.Count > 0)
            {
                // A new bold Font is created for each selection change and assigned to the
                // selected row.
                Font boldFont = new Font(lstProfiles.Font, FontStyle.Bold);
                lstProfiles.SelectedItems[0].Font = boldFont;

                isSelectionChanged = true;
                profile = lstProfiles.SelectedItems[0].Tag as Entity;
                m_objLastSelectedItem = lstProfiles.SelectedItems[0];
            }
            else
            {
                // Clearing the cache on deselection makes SelectedProfile return null until
                // another row is selected.
                m_objLastSelectedItem = null;
            }

            // ProfileSelected is raised only when a row is selected, so a change that leaves
            // nothing selected raises nothing.
            if (lstProfiles.SelectedItems.Count > 0)
            {
                if ((isSelectionChanged) && (ProfileSelected != null))
                {
                    ProfileEventArgs evt = new ProfileEventArgs(profile);
                    ProfileSelected(this, evt);
                }
            }
        }

        private void SortList(int index)
        {
            if (lstProfiles.Items.Count > 0)
            {
                m_objSorter.Column = index;

                // The assignment sets the sorter's Ascending to whether the list is currently
                // ascending, then flips the list's order; for example, from Ascending the sorter
                // gets true and Sorting becomes Descending, and from the initial None it gets
                // false and Sorting becomes Ascending.
                if (m_objSorter.Ascending = (lstProfiles.Sorting == SortOrder.Ascending))
                    lstProfiles.Sorting = SortOrder.Descending;
                else
                    lstProfiles.Sorting = SortOrder.Ascending;

                // Repaints the list and its child controls after the order changes.
                lstProfiles.Invalidate(true);

                if (lstProfiles.SelectedItems.Count > 0)
                {
                    // Scrolls the selected row back into view after reordering.
                    lstProfiles.EnsureVisible(lstProfiles.SelectedItems[0].Index);
                }
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (lstProfiles.Items.Count > 0)
            {
                // Selects the first row when rows were added before the control loaded, which
                // fires SelectedIndexChanged for it.
                lstProfiles.Items[0].Selected = true;
            }
        }
        private void ProfileList_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            SortList(e.Column);
        }

        /// <summary>
        /// Notify the registered click event to the ProfileSelected subscribers
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ProfileList_Click(object sender, EventArgs e)
        {
            // Runs on each click, so clicking the already selected row notifies subscribers again
            // even though the selection has not changed.
            Entity profile = null;

            if (lstProfiles.SelectedItems.Count > 0)
            {
                profile = lstProfiles.SelectedItems[0].Tag as Entity;
            }

            // Subscribers can receive a null profile when the click leaves nothing selected.
            if (ProfileSelected != null)
            {
                ProfileEventArgs evt = new ProfileEventArgs(profile);
                ProfileSelected(this, evt);
            }
        }

        /// <summary>
        ///  Checks whether the profile exists
        /// </summary>
        /// <param name="node"> node </param>
        /// <returns> returns matching profile if exists</returns>
        public Entity CheckProfileExists(Entity node)
        {
            Entity matchProfile = null;
            string strMethodName = "CheckProfileExists";
            try
            {
                if ((lstProfiles != null) && (lstProfiles.Items.Count > 0))
                {
                    // Linear scan that returns the first row whose profile matches the node; with
                    // no match or an empty list the result is null.
                    for (int i = 0; i < lstProfiles.Items.Count; i++)
                    {
                        Entity profile = lstProfiles.Items[i].Tag as Entity;
                        if (CompareProfileNode(node, profile))
                        {
                            matchProfile = profile;
                            break;
                        }
                        if (i == lstProfiles.Items.Count - 1)
                            matchProfile = null;
                    }
                }

            }
            catch (Exception ex)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strMethodName, ex.Message,
                    ToolFramework.enmExceptionType.Critical, "");
                // An exception during comparison, such as a missing property value, is reported
                // and treated as no match.
                matchProfile = null;
            }

            return matchProfile;
        }

        /// <summary>
        /// Compares the network settings of a node with those of a profile.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="profile"></param>
        /// <returns></returns>
        private bool CompareProfileNode(Entity node, Entity profile)
        {
            string profileNetworkID = profile.GetPropertyValue("NetworkID");
            string profileCountry = profile.GetPropertyValue("Country");
            string profilePanelType = profile.GetPropertyValue("PanelType");
            string profileSecurityKey = profile.GetPropertyValue("SecurityKey");
            string profileFrequencyBand = profile.GetPropertyValue("FrequencyBand");

            string nodeNetworkID = node.GetPropertyValue("NetworkID");
            string nodeCountry = node.GetPropertyValue("Country");
            string nodePanelType = node.GetPropertyValue("PanelType");
            string nodeSecurityKey = node.GetPropertyValue("SecurityKey");
            string nodeFrequencyBand = node.GetPropertyValue("FrequencyBand");

            // All five settings must match after trimming and upper-casing, so "ab12 " equals
            // "AB12"; a null value on either side throws instead of comparing.
            if ((profileNetworkID.Trim().ToUpper() == nodeNetworkID.Trim().ToUpper()) &&
                (profileCountry.Trim().ToUpper() == nodeCountry.Trim().ToUpper()) &&
              (profilePanelType.Trim().ToUpper() == nodePanelType.Trim().ToUpper()) &&
              (profileSecurityKey.Trim().ToUpper() == nodeSecurityKey.Trim().ToUpper()) &&
              (profileFrequencyBand.Trim().ToUpper() == nodeFrequencyBand.Trim().ToUpper()))
                return true;
            else
                return false;
        }

        public void UpdateUINetworkID(string networkID)
        {
            try
            {
                if (networkID != null)
                {
                    // Writes to the cached row's second column; an exception, such as no cached
                    // row or a row without a network ID sub-item, is swallowed and nothing is
                    // updated.
                    m_objLastSelectedItem.SubItems[1].Text = networkID;
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion

        private void lstProfiles_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // Dragging the Network ID column is cancelled and its width kept, since the column is
            // sized by the Resize handler.
            if (e.ColumnIndex == ilockColumnIndex)
            {
                e.NewWidth = lstProfiles.Columns[e.ColumnIndex].Width;
                e.Cancel = true;
            }
        }

        private void lstProfiles_Resize(object sender, EventArgs e)
        {
            // A width of -2 auto-sizes the column, and as the last column it fills the list's
            // remaining width after each resize.
            lstProfiles.Columns[ilockColumnIndex].Width = -2;
        }

        private void lstProfiles_KeyUp(object sender, KeyEventArgs e)
        {
            // The Delete key goes through the same confirmation path as the delete button and menu
            // item.
            if (e.KeyCode == Keys.Delete)
            {
                DeleteProfile();
            }
        }
    }
}
