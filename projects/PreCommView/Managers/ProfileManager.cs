/*
 * Keeps the profile entities stored under the active project's PreCommView entity and notifies
 * subscribers when profiles are added or removed. Initialize must succeed first: it caches the
 * project manager, resolves the view root (loading it down to leaf level when its IsLoaded
 * property reads "false"), finds the PreCommProfiles container and its Id, and raises an Added
 * event for each existing profile. CreateProfile asks the project manager for a new profile-type
 * entity under that container's Id, gives it an unused name, and fills its settings either with
 * blanks or with configuration defaults. AddProfile checks the name against existing children
 * before attaching the profile. RemoveProfile detaches it, and both raise the change event. The
 * constructor publishes the newest instance through the static Instance property.
 */
using System;
using System.Collections.Generic;
using ToolFramework;
// using Honeywell.WirelessTool.PreCommView.Managers.Data;
using Honeywell.WirelessTool.WirelessInterfaces;
using System.Windows.Forms;
using System.Threading;

namespace Honeywell.WirelessTool.PreCommView.Managers
{   
    public class ProfileManager
    {
        #region PrivateMembers
        /// <summary>
        /// Backing delegate for ProfileCollectionChanged. Initialize, AddProfile and RemoveProfile
        /// check it for null and invoke it directly.
        /// </summary>
        PreCommView.Managers.ProfileCollectionChangeEventHandler m_profileCollectionChanged;
        private IProjectMgr m_objIProjectMgr;
        /// <summary>
        /// Null until a ProfileManager is constructed; each later construction overwrites it with
        /// the newer object.
        /// </summary>
        private static ProfileManager m_objInstance = null;
        Entity m_objPrjRootEntity = null;
        Entity m_objViewRootEntity = null;
        /// <summary>
        /// projectID and profilesParentID stay empty until Initialize sets them, and CreateProfile
        /// passes both to CreateEntity.
        /// </summary>
        string projectID = string.Empty;
        string profilesParentID = string.Empty;
        /// <summary>
        /// The profiles container. FindNewProfileName, IsProfileNameExist, IsProfilNameSame and
        /// RemoveProfile all enumerate or modify its children, so calling them while this is still
        /// null throws a NullReferenceException.
        /// </summary>
        Entity m_objProfilesEntity = null;
        /// <summary>
        /// Read again from the plugin on every CreateProfile call.
        /// </summary>
        IConfigManager m_objConfigMgr = null;      
        string strFileName = "ProfileManager.cs";
        #endregion PrivateMembers

        #region public members

        public event ProfileCollectionChangeEventHandler ProfileCollectionChanged
        {
            // Lock-free subscribe. The loop snapshots the delegate, builds a combined one, and
            // CompareExchange installs it only if the field still holds the snapshot. If another
            // thread changed the field in between, the returned value differs and the loop retries
            // from it. Delegates are immutable, so a lost attempt leaves nothing half-changed.
            add
            {

                ProfileCollectionChangeEventHandler expected;
                ProfileCollectionChangeEventHandler current = m_profileCollectionChanged;
                do
                {
                    expected = current;
                    ProfileCollectionChangeEventHandler updated = (ProfileCollectionChangeEventHandler)Delegate.Combine(expected, value);
                    current = Interlocked.CompareExchange<ProfileCollectionChangeEventHandler>(ref m_profileCollectionChanged, updated, expected);
                }
                while (!object.ReferenceEquals(current, expected));
            }
            // Same compare-and-swap loop for unsubscribing. If the handler was never subscribed,
            // Delegate.Remove returns the list unchanged.
            remove
            {
                ProfileCollectionChangeEventHandler expected;
                ProfileCollectionChangeEventHandler current = m_profileCollectionChanged;
                do
                {
                    expected = current;
                    ProfileCollectionChangeEventHandler updated = (ProfileCollectionChangeEventHandler)Delegate.Remove(expected, value);
                    current = Interlocked.CompareExchange<ProfileCollectionChangeEventHandler>(ref m_profileCollectionChanged, updated, expected);
                }
                while (!object.ReferenceEquals(current, expected));
            }

        }
        /// <summary>
        /// Returns null until the constructor has run.
        /// </summary>
        public static ProfileManager Instance { get { return m_objInstance; } }

        #endregion public members
        #region constructor
        public ProfileManager()
        {
            m_objInstance = this;
        }     
        #endregion constructor

        #region Public Methods

        /// <summary>
        /// Returns true only when every step completes. A failed leaf load returns false without
        /// logging. Any exception is logged as critical and also gives false. m_objIProjectMgr is
        /// assigned first, so it stays set even when a later step fails.
        /// </summary>
        public bool Initialize(IProjectMgr objIProjectMgr)
        {
            bool isOperationSuccess = false;
            string strFunctionName = "Initialize";
            try
            {                
                m_objIProjectMgr = objIProjectMgr;
                m_objPrjRootEntity = m_objIProjectMgr.GetActiveProject();
                m_objViewRootEntity = m_objPrjRootEntity.EntityCollection.GetEntity("PreCommView");
                // Only a value equal to "false", ignoring case, triggers a load. Any other value
                // is taken as already loaded.
                if (m_objViewRootEntity.GetPropertyValue("IsLoaded").Equals("false",StringComparison.InvariantCultureIgnoreCase))
                {
                    // The root is passed by ref, so the project manager may replace the cached
                    // reference. On failure the method returns before projectID and the profiles
                    // container are set.
                    if (m_objIProjectMgr.LoadEntityUptoLeaf(ref m_objViewRootEntity))                   
                        projectID = m_objViewRootEntity.GetPropertyValue("ProjectId");
                    else                                           
                        return false;                   
                }       
                else                              
                    projectID = m_objViewRootEntity.GetPropertyValue("ProjectId");

                m_objProfilesEntity = m_objViewRootEntity.EntityCollection.GetEntity("PreCommProfiles");
                profilesParentID = m_objProfilesEntity.GetPropertyValue("Id");

                // Existing profiles are replayed as Added events only to handlers subscribed at
                // this moment. Handlers that attach later do not receive them.
                if (m_profileCollectionChanged != null && m_objProfilesEntity != null)
                    foreach (Entity obj in m_objProfilesEntity.EntityCollection)
                        m_profileCollectionChanged(this, new ProfileCollectionChangeEventArgs(obj, ProfileStatus.Added));
                isOperationSuccess = true;
            }
            catch (Exception e)
            {
                // The exception message is reported under this file and method name with critical
                // severity.
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strFunctionName, e.Message, enmExceptionType.Critical, "");
                isOperationSuccess = false;
            }
            return isOperationSuccess;
        }
        /// <summary>
        /// Has no exception handling, so errors from the project manager or configuration reach the
        /// caller. Returns null if CreateEntity yields null. If the config manager is null, only
        /// the name is set.
        /// </summary>
        public Entity CreateProfile()
        {
            Entity profile = m_objIProjectMgr.CreateEntity(projectID, profilesParentID, PreComEntityTypeCode.PreCommProfileCode, true);
            if (profile != null)
            {
                string profileName = FindNewProfileName();
                profile.SetPropertyValue("Name", profileName);
                m_objConfigMgr = PreCommPlugin.PlugInInstance.ConfigManager;
                if (m_objConfigMgr != null)
                {
                    // In ADVANCED mode every setting is stored as an empty string. Otherwise the
                    // settings come from configuration defaults and the current local time.
                    if (ToolGlobals.enumInstallationModeSelected == InstallationMode.ADVANCED)
                    {
                        profile.SetPropertyValue("SecurityKey", string.Empty);
                        profile.SetPropertyValue("Region", string.Empty);
                        profile.SetPropertyValue("Country", string.Empty);
                        profile.SetPropertyValue("PanelType", string.Empty);
                        profile.SetPropertyValue("FirePanelBrand", string.Empty);
                        profile.SetPropertyValue("NodeCapacity", string.Empty);
                        profile.SetPropertyValue("FrequencyBand", string.Empty);
                        profile.SetPropertyValue("DayLightSavingsEnable", string.Empty);
                        profile.SetPropertyValue("DayLightSavingsStartWeek", string.Empty);
                        profile.SetPropertyValue("DayLightSavingsEndWeek", string.Empty);
                        profile.SetPropertyValue("DayLightSavingsStartMonth", string.Empty);
                        profile.SetPropertyValue("DayLightSavingsEndMonth", string.Empty);
                        profile.SetPropertyValue("DateTimeSettingsDate", string.Empty);
                        profile.SetPropertyValue("DateTimeSettingsHour", string.Empty);
                        profile.SetPropertyValue("DateTimeSettingsMinutes", string.Empty);
                        profile.SetPropertyValue("DateTimeSettingsMonth", string.Empty);
                        profile.SetPropertyValue("DateTimeSettingsSeconds", string.Empty);
                        profile.SetPropertyValue("DateTimeSettingsYear", string.Empty);
                        profile.SetPropertyValue("MeshNetworkType", string.Empty);
                    }
                    else
                    {
                        // A fresh key comes from ToolGlobals.GenerateHex for each new profile.
                        profile.SetPropertyValue("SecurityKey", ToolGlobals.GenerateHex());
                        profile.SetPropertyValue("Region", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.sRegionInformation);
                        profile.SetPropertyValue("Country", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.sDefaultCountry);
                        profile.SetPropertyValue("PanelType", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.GetDefaultPanelTypedDatabaseValue());
                        profile.SetPropertyValue("FirePanelBrand", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.GetDefaultFirePanelBrandDatabaseValue());
                        profile.SetPropertyValue("NodeCapacity", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.nNumberOfDevices.ToString());
                        profile.SetPropertyValue("FrequencyBand", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.DefaultFrequencies);
                        // The flag is stored as the text "YES" or "NO", not as a boolean string.
                        profile.SetPropertyValue("DayLightSavingsEnable", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.bDayLightSavingsEnabled ? "YES" : "NO");
                        profile.SetPropertyValue("DayLightSavingsStartWeek", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.nDayLightSavingsStartWeek.ToString());
                        profile.SetPropertyValue("DayLightSavingsEndWeek", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.nDayLightSavingsEndWeek.ToString());
                        profile.SetPropertyValue("DayLightSavingsStartMonth", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.nDayLightSavingsStartMonth.ToString());
                        profile.SetPropertyValue("DayLightSavingsEndMonth", PreCommPlugin.PlugInInstance.ConfigManager.ConfigurationDetails.nDayLightSavingsEndMonth.ToString());
                        // Each field reads DateTime.Now separately, so the stored parts can
                        // straddle a boundary. For example, if the Day is read at 23:59:59.999 and
                        // the Hour a moment later, the result pairs the old day with hour 0 of the
                        // next day.
                        profile.SetPropertyValue("DateTimeSettingsDate", DateTime.Now.Day.ToString());
                        profile.SetPropertyValue("DateTimeSettingsHour", DateTime.Now.Hour.ToString());
                        profile.SetPropertyValue("DateTimeSettingsMinutes", DateTime.Now.Minute.ToString());
                        profile.SetPropertyValue("DateTimeSettingsMonth", DateTime.Now.Month.ToString());
                        profile.SetPropertyValue("DateTimeSettingsSeconds", DateTime.Now.Second.ToString());
                        profile.SetPropertyValue("DateTimeSettingsYear", DateTime.Now.Year.ToString());
                        profile.SetPropertyValue("MeshNetworkType", m_objConfigMgr.ConfigurationDetails.chNetworkTypeClassAOrB.ToString());
                    }
                }
            }
            return profile;
        }
        /// <summary>
        /// Counts upward from 1 and returns the first name that matches no child's Name, ignoring
        /// case. With P = ControlStrings.PROFILE and children "P 1" and "p 2", it returns "P 3".
        /// With only "P 2" present, it returns "P 1", so gaps are reused. The loop ends because the
        /// child count is finite.
        /// </summary>
        private string FindNewProfileName()
        {
            string name = string.Empty;
            int i = 1;
            while (true)
            {
                bool isFound = false;
                // The postfix increment makes the first candidate use 1, and the next pass 2.
                name = ControlStrings.PROFILE + " " + i++;

                foreach (Entity ent in m_objProfilesEntity.EntityCollection)
                {
                    if (name.Equals(ent.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        isFound = true;
                        break;
                    }
                }
                if (!isFound)
                    break;
            }
            return name;
        }
        /// <summary>
        /// IsProfileNameExist returns true when no existing profile has the name, so the attach
        /// branch runs only for a unique name. The Added event fires after AddToParent whatever
        /// that call returns. A null profile yields false with no event.
        /// </summary>
        public bool AddProfile(Entity profile)
        {

            bool isOperationSuccess = false;
            string strFunctionName = "AddProfile";
            try
            {
                if (profile != null)
                {
                    bool isExistsName = IsProfileNameExist(profile);
                    if (isExistsName)
                    {
                        isOperationSuccess = m_objIProjectMgr.AddToParent(profile, m_objProfilesEntity);
                        if (m_profileCollectionChanged != null)
                            m_profileCollectionChanged(this, new ProfileCollectionChangeEventArgs(profile, ProfileStatus.Added));
                    }
                    else
                        isOperationSuccess = isExistsName;
                }
            }
            catch (Exception e)
            {
                PreCommPlugin.PlugInInstance.IExceptionMgr.HandleInfo(strFileName, strFunctionName, e.Message, enmExceptionType.Critical, "");
            }
            return isOperationSuccess;
        }

        /// <summary>
        /// Returns true when the profile's name is unused (case-insensitive), and false after
        /// showing a modal warning on the first clash. A null profile throws.
        /// </summary>
        public bool IsProfileNameExist(Entity profile)
        {

            bool isSuccess = true;
            string strProName = profile.Name;
            foreach (Entity objProfile in m_objProfilesEntity.EntityCollection)
            {
                string strName = objProfile.Name;
                if (strName.Equals(strProName, StringComparison.InvariantCultureIgnoreCase))
                {
                    isSuccess = false;
                    MessageBox.Show(PopupMessages.S_PROFILENAMEEXIST, ToolGlobals.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                }
            }
            return isSuccess;
        }
        /// <summary>
        /// Same check as IsProfileNameExist but for a plain name string. It also shows the warning
        /// on a clash.
        /// </summary>
        public bool IsProfilNameSame(String profile)
        {
            bool isSuccess = true;
            string strProName = profile;
            foreach (Entity objProfile in m_objProfilesEntity.EntityCollection)
            {
                string strName = objProfile.Name;
                if (strName.Equals(strProName, StringComparison.InvariantCultureIgnoreCase))
                {
                    isSuccess = false;
                    MessageBox.Show(PopupMessages.S_PROFILENAMEEXIST, ToolGlobals.ToolName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                }
            }
            return isSuccess;
        }

        /// <summary>
        /// Removes the entity straight from the container's collection rather than through the
        /// project manager. The Removed event fires even if Remove returned false. Exceptions are
        /// swallowed: one thrown by a handler after a successful Remove still returns true.
        /// </summary>
        public bool RemoveProfile(Entity profile)
        {
            bool isSuccess = false;
            try
            {
                if (profile != null)
                {
                    isSuccess = m_objProfilesEntity.EntityCollection.Remove(profile);
                    if (m_profileCollectionChanged != null)
                        m_profileCollectionChanged(this, new ProfileCollectionChangeEventArgs(profile, ProfileStatus.Removed));
                }
            }
            catch
            {
            }
            return isSuccess;
        }
        #endregion Public Methods

    }
    /// <summary>
    /// Pairs the affected profile entity with whether it was added or removed.
    /// </summary>
    public class ProfileCollectionChangeEventArgs : EventArgs
    {
        public ProfileCollectionChangeEventArgs(Entity onEvent,ProfileStatus type)
        {
            m_objEventEntity = onEvent;
            m_objprofilestatus = type;
        }
        public Entity EventEntity
        {
            get
            {
                return m_objEventEntity;
            }
        }
        public ProfileStatus ProfileState
        {
            get
            {
                return m_objprofilestatus;
            }
        }
        private ToolFramework.Entity m_objEventEntity = null;
        /// <summary>
        /// The Unknown default is always overwritten by the constructor.
        /// </summary>
        private ProfileStatus m_objprofilestatus=ProfileStatus.Unknown;

    }
}
