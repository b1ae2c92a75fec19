/*
 * Runs the login, logoff and privilege side of the tool framework. It shows a modal login dialog
 * and, for plugins with user management, turns the logged-in user's privileges into read-only
 * entities and properties, removed events, and hidden menu items, toolbar buttons and views.
 * Connect must run first to cache the framework managers, and Localize supplies the resource
 * strings. Initialize then decides whether user management is on and subscribes EventHandler to
 * the LogOn, LogOff, ConfigureUsersAndRoles and ChangePassword tool events. LogOn drives Loggin,
 * which collects what the admin screens can grant and, for non-admin users, calls ReInitialize to
 * apply the decoded privileges, while an idle-timer handler reaches the same LogOff path through
 * AutoLogOff.
 */
using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using System.Collections;
using System.Data.OleDb;
using System.Resources;
using System.Globalization;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

namespace ToolFramework
{
    class UserMgr: IUserMgr, IMgr, ILocalizable, IHandler
    {
        #region Data
        /// <summary>
        /// Source name passed to the exception manager together with each method name, so every
        /// report identifies this class.
        /// </summary>
        string m_strFileName = "UserMgr.cs";
        /// <summary>
        /// Culture set by Localize and handed on to every new login form; it stays null if Localize
        /// was never given both arguments.
        /// </summary>
        private System.Globalization.CultureInfo m_objCultureInfo = null;
        /// <summary>
        /// Resource manager from Localize; menu item names such as USER_MANAGEMENT and
        /// CONFIGURE_USERS_ROLES are looked up through it, so Localize must run before Initialize
        /// or Loggin.
        /// </summary>
        private System.Resources.ResourceManager m_objRM;
        /// <summary>
        /// Set by Connect; every other framework manager below is reached through it, or through
        /// the plugin container and main frame it supplies.
        /// </summary>
        IToolInfrastructure m_objIToolInfrastructure = null;
        IPluginContainer m_objIPluginContainer = null;
        IEntityMgr m_objIEntityMgr = null;
        IExceptionMgr m_objIExceptionMgr = null;
        IProjectMgr m_objIProjectMgr = null;
        /// <summary>
        /// Rules manager from the plugin container; Loggin checks it for null before initializing
        /// it, but the property access and editor rule methods use it directly.
        /// </summary>
        IRuleMgr m_objIRulesMgr = null;
        IMainFrame m_objIMainFrame = null;
        IViewMgr m_objViewMgr = null;
        IMenuMgr m_objIMenuMgr = null;
        IToolbarMgr m_objIToolbarMgr = null;
        /// <summary>
        /// Scratch list of CEntityInfo records built by GetEnitityHierarchy; FindEntitiesss clears
        /// it at the start of each run.
        /// </summary>
        ArrayList m_objEntityList = new ArrayList();
        /// <summary>
        /// Maps a library name to the ArrayList of access-controlled entities in that library;
        /// GetLibaryCollection fills it, and GetEnitityHierarchy removes each entry as it consumes
        /// that library.
        /// </summary>
        Hashtable m_objLibraryTable = new Hashtable();
        IPlugin m_objIPlugin = null;
        /// <summary>
        /// Set by Initialize from the plugin; decides whether Loggin reads user details and applies
        /// privileges, or only hides the user management menus.
        /// </summary>
        bool m_bIsUserMgmtNeeded = false;
        /// <summary>
        /// Set by Initialize from the plugin; when true, LogOn may arm the idle handler and LogOff
        /// unsubscribes it.
        /// </summary>
        bool m_bIsAutoLogOffNeeded = false;
        /// <summary>
        /// Current login dialog; Loggin disposes the previous one and creates a new one for each
        /// login, and GetAutoLogoffTimer reads from it, so one must exist before that call.
        /// </summary>
        LoginForm m_objLoginForm = null;
        /// <summary>
        /// Users and roles dialog, created on demand by ConfigureUsersAndRoles and dropped by
        /// LogOff.
        /// </summary>
        User_Management_Screens.UMMainForm m_objMainForm = null;
        /// <summary>
        /// Change password dialog bound to one user ID when it is built; see ChangePassword.
        /// </summary>
        User_Management_Screens.ChangePasswordForm m_objChgPasswordForm = null;
        /// <summary>
        /// Idle limit in minutes for the current session, compared with the idle duration's
        /// TotalMinutes; zero means no automatic logoff, and both LogOn and LogOff reset it to
        /// zero.
        /// </summary>
        int m_iAutoTimer = 0;

        #endregion Data

        #region Additional Data

        // Array of custom privileges after a valid login
        private System.Collections.ArrayList m_arrStrUserPrivileges = null;
        // To Refer AutoLogOff class, set by user logon dialog box
        private bool m_bApplicationExitFlag = false;       
        // Logged in user's name to be used in AUditingMgr
        public string m_strCurrentLoggedInUserName = null;
        // Logged in user's Role
        public string m_strCurrentLoggedInUserRole = null;   
        // Logged in user's Privilege
        public string m_strCurrentLoggedInUserPrivilege = null;       
        // LogOffTimer to be used in Application TimeOut
        public uint m_uintAutoLogOffTimer = 0;

        //Views supported by Logged In user
        public String m_strCurrentUserSupportedViewCodes = null;

        //Views not supported by Logged In user
        public String m_strCurrentUserNotSupportedViewCodes = null;

        // Events supported by Logged In user
        public String m_strCurrentUserSupportedEventCodes = null;

        // Events not supported by Logged In user
        public String m_strCurrentUserNotSupportedEventCodes = null;

        // Menus supported by Logged In user
        public String m_strCurrentUserSupportedMenuCodes = null;

        // Menus not supported by Logged In user
        public String m_strCurrentUserNotSupportedMenuCodes = null;

        // Views' Names supported by Logged In user
        public String m_strCurrentUserSupportedViews = null;

        // Views' Names not supported by Logged In user
        public String m_strCurrentUserNotSupportedViews = null;

        // Events' Names supported by Logged In user
        public String m_strCurrentUserSupportedEvents = null;

        // Events' Names not supported by Logged In user
        public String m_strCurrentUserNotSupportedEvents = null;

        // Tool functionalities supported by Logged In user
        public String m_strCurrentUserSupportedToolFunctionalities = null;

        // Tool functionalities not supported by Logged In user
        public String m_strCurrentUserNotSupportedToolFunctionalities = null;

        // For Admin to return All Privileges
        public int m_intAdminPrivId = 0;
        /// <summary>
        /// Logged-in user's ID, copied from the login form once when the OK button validates the
        /// user and again after the dialog returns.
        /// </summary>
        public uint m_intUserID = 0;

     
        UserManagmentStrings m_srtUserManagementStrings;

        #endregion Additional Data

        #region Default Data

        /// <summary>
        /// Becomes true in Loggin for any login that is not the first and is never set back, so
        /// from then on the Cancel button only hides the login dialog instead of ending the
        /// application.
        /// </summary>
        bool m_blLogoff = false;
        /// <summary>
        /// Set by the Cancel button, cleared by the OK button and again at the end of every Loggin
        /// run; while it is set, Loggin skips the whole post-login setup.
        /// </summary>
        bool m_blLoginCancel = false;
        /// <summary>
        /// Privilege codec and server access used by the admin and change-password screens;
        /// recreated by SetUserManagementElements on each user-managed login and null before the
        /// first one.
        /// </summary>
        User_Management_Screens.CServerHandler m_objServerHandler = null;
        #endregion Default Data

        #region Added For PERM-SRS Traceability

        /*******************************************
       * Method Name  : GetLoginUserID
       * Purpose      : this method is for returns the userId of the logged in User
       * Parameters   : void
       * Return Value : uint
       * ****************************************/
        public uint GetLoginUserID()
        {
            // Zero until a login succeeds; LogOff does not reset it, so it keeps the last user's
            // ID afterwards.
            return m_intUserID;
        }

        public string GetLoginUserName()
        {
            // Null before the first user-managed login; Loggin sets it from the login form and
            // LogOff does not clear it.
            return m_strCurrentLoggedInUserName;
        }

        public string GetLoginUserRole()
        {
            // Role text exactly as the login form returned it; Loggin compares it with ADMIN
            // ignoring case.
            return m_strCurrentLoggedInUserRole;
        }

        public ArrayList GetPrivilegeList()
        {
            // Returns the field itself, the list ValidateUser filled on the last successful OK,
            // whose UserManagement.Privilege entries ReInitialize decodes.
            return m_arrStrUserPrivileges;
        }

        #endregion Added For PERM-SRS Traceability

        #region Constructor/Destructor

        //Constructor
        public UserMgr()
        {
            // Allocated here so GetPrivilegeList returns an empty list rather than null before any
            // login; LoginOK_Click replaces the whole list on success.
            m_arrStrUserPrivileges = new ArrayList();
            m_srtUserManagementStrings = new UserManagmentStrings();
        }

        #endregion Constructor/Destructor
        #region Default Functions

        // Function to fetch Server initialised Handler...
        public object GetServerHandler()
        {
            // Null until a user-managed login has run SetUserManagementElements;
            // ConfigureUsersAndRoles casts the result to CServerHandler.
            return m_objServerHandler;
        }
       
        #endregion Default Functions

        #region Private Functions

        #region Tool Framework Definition Functions

        /******************************************************************
        * Method Name	: Connect
        * Purpose		: injection pattern
        * Parameters	: IToolInfrastructure
        * Return Type	: void
        * *******************************************************************/
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            // Caches the managers used everywhere else in this class, so Connect must run before
            // Initialize; it has no catch block, so a failing lookup propagates to the caller.
            m_objIToolInfrastructure = objIToolInfrastructure;
            m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
            m_objIMainFrame = m_objIToolInfrastructure.GetIMainFrame();
            m_objIPluginContainer = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer();
            m_objIEntityMgr = m_objIPluginContainer.GetIEntityMgr();
            m_objIRulesMgr = m_objIPluginContainer.GetIRulesMgr();
            m_objIProjectMgr = m_objIPluginContainer.GetIProjectMgr();
            // To Support Peer Integration...
            m_objViewMgr = m_objIPluginContainer.GetIViewMgr();
            // Menu and toolbar managers come from the main frame, while the entity, rules,
            // project, view and plugin objects come from the plugin container.
            m_objIMenuMgr = m_objIMainFrame.GetIMenuMgr();
            m_objIToolbarMgr = m_objIMainFrame.GetIToolbarMgr();
            m_objIPlugin = m_objIPluginContainer.GetIPlugin();
        }// End Connect



        /******************************************************************
        * Method Name	: Initialize
        * Purpose		: Initialize Login Form
        * Parameters	: NULL
        * Return Type	: bool
        * *******************************************************************/
        public bool Initialize()
        {
            string strMethodName = "Initialize";
            try
            {
                // Needs Connect for the plugin and exception manager and, in the else branch,
                // Localize for the resource strings.
                if (m_objIPlugin.IsUserManagementSupported())
                {
                    m_bIsUserMgmtNeeded = true;
                    // The main frame raises these from its user-management menu items.
                    foreach (string strEvent in new string[] { "LogOn", "LogOff", "ConfigureUsersAndRoles", "ChangePassword" })
                    {
                        // Each of the four names matches a case in EventHandler; these
                        // subscriptions are made only here, so a plugin without user management
                        // never receives them.
                        m_objIToolInfrastructure.GetIToolEventMgr().SubscribeEvent(strEvent, new TFEvent(EventHandler));
                    }
                }
                else
                {
                    // Without user management, the user management, log-on and log-off menu items
                    // are hidden by their localized names.
                    m_objIMenuMgr.HideItem(m_objRM.GetString("USER_MANAGEMENT"));
                    m_objIMenuMgr.HideItem(m_objRM.GetString("LOGON"));
                    m_objIMenuMgr.HideItem(m_objRM.GetString("LOGOFF"));
                    m_bIsUserMgmtNeeded = false;
                }
                // The auto logoff flag is read from the plugin independently of the user
                // management flag.
                if (m_objIPlugin.IsAutoLogOffNeeded())
                {
                    m_bIsAutoLogOffNeeded = true;
                }
                else
                {
                    m_bIsAutoLogOffNeeded = false;
                }
               
            }
            catch (Exception objException)
            {
                // An exception is reported, not thrown; the method still returns whatever the flag
                // held at that moment, which is false if the plugin query itself failed.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
            return m_bIsUserMgmtNeeded;
        }// End Initialize

        #endregion Tool Framework Definition Functions
        #region Main Functions

        /******************************************************************
         * Method Name	: Localize
         * Purpose		: To Localize this Object
         * Parameters	: CultureInfo
         * Return Type	: void
         * *******************************************************************/
        public void Localize(System.Globalization.CultureInfo objCultureInfo, System.Resources.ResourceManager objRM)
        {
            // Set up local resource strings.
            if (objCultureInfo != null && objRM != null)
            {
                // Both arguments must be non-null; otherwise the call changes nothing and any
                // earlier resources and culture stay in place.
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;

                // Setting both cultures affects only the thread that calls Localize.
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }

        /******************************************************************
        * Method Name	: IsUserManagementSupported
        * Purpose		: To Check weather the User management is to supported or not
        * Parameters	: NULL
        * Return Type	: bool
        * *******************************************************************/

        public bool IsUserManagementSupported()
        {
            // Reflects the result of the last Initialize call and is false before one has run.
            return m_bIsUserMgmtNeeded;
        }// End IsUserManagementSupported



        /******************************************************************
        * Method Name	: IsViewSupportedForLoggedInUser
        * Purpose		: To Check weather view is  supported by logged in user or not
        * Parameters	: NULL
        * Return Type	: bool
        * *******************************************************************/
        public bool IsViewSupportedForLoggedInUser(string ViewName)
        {
            bool bRet = false;
            // The list holds view names joined by commas and is filled only by ReInitialize on a
            // non-admin login; while it is null or empty, every view reports unsupported.
            if (m_strCurrentUserSupportedViews != null && m_strCurrentUserSupportedViews.Length > 0)
            {
                // IndexOf checks whether the name occurs anywhere in the joined text. Example:
                // with Tree,Grid stored, asking for Grid finds index 5 and the method returns
                // true.
                if (-1 != m_strCurrentUserSupportedViews.IndexOf(ViewName))
                {
                    bRet = true;
                }
            }
            return bRet;
        }

        #endregion Main Functions
        #region Login/Logout Functions

        /******************************************************************
        * Method Name	: LogOn
        * Purpose		: To LogOn using login screen
        * Parameters	: bFiirstTimeLoging
        * Return Type	: bool
        * *******************************************************************/
        public bool LogOn(bool bFiirstTimeLoging)
        {
            bool bRetFlag = false;
            string strMethodName = "LogOn";
            try
            {
                EntityEventArgs objEventArgs = null;
                // Display login screen with configured entities and events
                Loggin(bFiirstTimeLoging);

                // Only a closed login dialog, which sets the exit flag, stops the rest here; a
                // Cancel during a later login still goes on to the completion event and the main
                // frame.
                if (!m_bApplicationExitFlag)
                {


                    objEventArgs = new EntityEventArgs();
                    objEventArgs.EventCode = Convert.ToInt32(enumToolFrameWork.LogOnCompleted);
                    objEventArgs.EventName = "LogOnCompleted";

                    // Subscribers hear LogOnCompleted before the idle handler is armed and before
                    // the main frame is shown.
                    m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(null, objEventArgs);

                    // Reset before deciding, so a session without auto logoff, or with a zero
                    // limit, leaves the idle handler doing nothing even if it were still
                    // subscribed.
                    m_iAutoTimer = 0;
                    if (m_bIsAutoLogOffNeeded)
                    {
                        // The limit is read from the current login form twice, and a value of zero
                        // leaves auto logoff off. Example: a limit of 15 arms the handler, which
                        // logs off once the idle time reaches 15 minutes.
                        if (GetAutoLogoffTimer() > 0)
                        {
                            m_iAutoTimer = GetAutoLogoffTimer();
                            // Each successful LogOn with a limit adds one subscription; LogOff
                            // removes it, and the idle handler removes it and adds it back only
                            // when the logoff did not complete.
                            ApplicationIdleTimer.ApplicationIdle += new ApplicationIdleTimer.ApplicationIdleEventHandler(ApplicationIdleTimer_ApplicationIdle);
                        }
                    }
                    m_objIMainFrame.ShowMainFrame();
                    bRetFlag = true;
                }
            }
            catch (Exception objException)
            {
                // A failure is reported and LogOn returns false.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, Constants.EMPTY_STRING);
            }
            // True only when the dialog was not closed and every step after it ran without an
            // exception.
            return bRetFlag;
        }// End LogOn

        /******************************************************************
        * Method Name	: Loggin
        * Purpose		: To LogOn using login screen
        * Parameters	: bFirsttimeLogin
        * Return Type	: void
        * *******************************************************************/
        private void Loggin(bool bFirsttimeLogin)
        {
            string strMethodName = "Loggin";
            try
            {
                // EventHandler calls LogOn with false; once any call passes false, m_blLogoff
                // stays true and Cancel hides the dialog instead of ending the application.
                if (!bFirsttimeLogin)
                {
                    m_blLogoff = true;
                }

                // If User Disposes the Dialog
                if (m_objLoginForm != null)
                {
                    // A dialog left from an earlier login is disposed first, so each login gets
                    // fresh controls and only one set of handlers is attached to the live form.
                    m_objLoginForm.Dispose();
                    m_objLoginForm = null;
                }

                m_objLoginForm = new LoginForm();
                m_objLoginForm.Connect(m_objIToolInfrastructure);
                m_objLoginForm.Localize(m_objCultureInfo, m_objRM);
                // The form is prepared with Connect, Localize and Initialize in the same order
                // this class expects from its own callers.
                m_objLoginForm.Initialize();

                m_objLoginForm.btnOK.Click += new System.EventHandler(this.LoginOK_Click);
                m_objLoginForm.btnCancel.Click += new System.EventHandler(this.LoginCancel_Click);
                m_objLoginForm.Closing += new System.ComponentModel.CancelEventHandler(this.LoginForm_Closing);
                // Hiding the form ends ShowDialog with the user validated or cancelled, whereas
                // closing it raises Closed, which sets the exit flag and ends the application.
                m_objLoginForm.Closed += new System.EventHandler(this.LoginForm_Closed);

                // Blocks until LoginOK_Click or LoginCancel_Click hides the form, or until the
                // form is closed.
                m_objLoginForm.ShowDialog();

                // Setup runs only after a validated OK, because Cancel sets m_blLoginCancel and
                // closing the form sets m_bApplicationExitFlag.
                if (!m_blLoginCancel && !m_bApplicationExitFlag)
                {
                    // Everything hidden by a previous LogOff is shown again before the privileges
                    // hide parts of it.
                    m_objIMainFrame.GetIMenuMgr().ShowAllMenuItems();
                    m_objIMainFrame.GetIToolbarMgr().ShowAllToolbarItems();

                    m_objIMainFrame.GetIStatusbarMgr().Show();
                    // The first default status panel is set to the text Offline for the new
                    // session.
                    m_objIMainFrame.GetIStatusbarMgr().ChangeStatusOfStatusbarPanel("_DefaultStatusbarPanel0", "Offline");
                    // Both entity stores are cleared and the entity manager initialized again
                    // before any privileges are applied, so ReInitialize works on the entities
                    // created here.
                    m_objIEntityMgr.ClearAllEntities();
                    m_objIProjectMgr.ClearAllEntities();
                    m_objIEntityMgr.Initialize();
                    // This is added to support Views.xml  
                    if (null != m_objIRulesMgr)
                    {
                        // Re-initialized only when the plugin container supplied a rules manager.
                        m_objIRulesMgr.Initialize();
                    }

                    if (m_bIsUserMgmtNeeded)
                    {
                        // The role is read once for the admin test and again for the stored field;
                        // both calls go to the same login form.
                        string userRoleName = m_objLoginForm.GetCurUserRoleName();

                        m_strCurrentLoggedInUserName = m_objLoginForm.GetCurUserLoginName();
                        m_strCurrentLoggedInUserRole = m_objLoginForm.GetCurUserRoleName();
                        // Copied again after LoginOK_Click already stored it, so the field matches
                        // the form's value at the end of the dialog.
                        m_intUserID = m_objLoginForm.m_uiUserID;
                        // Strore LogOnTimer
                        if (m_bIsAutoLogOffNeeded)
                        {
                            // Stored for other readers; LogOn reads the limit again from the login
                            // form through GetAutoLogoffTimer.
                            m_uintAutoLogOffTimer = m_objLoginForm.GetAutoLogOffTimer();
                        }

                        // If Admin, Don't do any thing Rules for him is empty
                        if (userRoleName != null && "ADMIN" == userRoleName.ToUpper())
                        {
                            // Admins get the users and roles item enabled, while every other role
                            // has it hidden below.
                            m_objIMainFrame.GetIMenuMgr().EnableItem(m_objRM.GetString("CONFIGURE_USERS_ROLES"));
                            // Admins still need the server handler and the lists of grantable
                            // entities, views and tool functionalities for the users and roles
                            // dialog, but no privileges are applied to them.
                            SetUserManagementElements();
                        }
                        else
                        {
                            // Initilaise User management APIs
                            SetUserManagementElements();

                            // If not Admin, we need to apply rules
                            ReInitialize();
                            // For Non-Admin and Non-Developer Users, 
                            // we need to Hide
                            m_objIMainFrame.GetIMenuMgr().HideItem(m_objRM.GetString("CONFIGURE_USERS_ROLES"));

                        }

                    }
                    else
                    {
                        // With user management off, the user management and log-off items are
                        // hidden again after ShowAllMenuItems revealed them.
                        m_objIMainFrame.GetIMenuMgr().HideItem(m_objRM.GetString("USER_MANAGEMENT"));
                        m_objIMainFrame.GetIMenuMgr().HideItem(m_objRM.GetString("LOGOFF"));
                    }
                }
                m_blLoginCancel = false; // HAndled Previous to also support 'X' button Close.

            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }

        /******************************************************************
        * Method Name	: SetUserManagementElements
        * Purpose		: To Set User management Elements
        * Parameters	: NULL
        * Return Type	: void
        * *******************************************************************/
        private void SetUserManagementElements()
        {
            string strMethodName = "SetUserManagementElements";
            try
            {
                m_objServerHandler = null;
                // A new handler for each login, so the grantable list below is rebuilt from the
                // current entities, views and menus rather than appended to an older list.
                m_objServerHandler = new User_Management_Screens.CServerHandler();
                // The three arrays are stored on the login form and then copied into the handler's
                // privilege list in the order entities, views, tool functionalities.
                m_objLoginForm.m_objEntities = FindEntitiesss();
                m_objLoginForm.m_objToolFunctionalities = FindToolFunctionalities();
                m_objLoginForm.m_objViews = FindViewNames();

                // Array slots the finders left unset are added as they are, so the privilege list
                // can hold default entries.
                for (int nCount = 0; nCount < m_objLoginForm.m_objEntities.Length; nCount++)
                {
                    m_objServerHandler.m_arrLstPrivileges.Add(m_objLoginForm.m_objEntities[nCount]);
                }
                for (int nCount = 0; nCount < m_objLoginForm.m_objViews.Length; nCount++)
                {
                    m_objServerHandler.m_arrLstPrivileges.Add(m_objLoginForm.m_objViews[nCount]);
                }
                for (int nCount = 0; nCount < m_objLoginForm.m_objToolFunctionalities.Length; nCount++)
                {
                    m_objServerHandler.m_arrLstPrivileges.Add(m_objLoginForm.m_objToolFunctionalities[nCount]);
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }

        /******************************************************************
        * Method Name	: FindEntitiesss
        * Purpose		: To find all entities
        * Parameters	: NULL
        * Return Type	: CEntityInfo[]
        * *******************************************************************/
        private User_Management_Screens.CEntityInfo[] FindEntitiesss()
        {
            string strMethodName = "FindEntitiesss";
            // Both are shared fields, so they are cleared first; the library table must be rebuilt
            // before the hierarchy walk because the walk consumes it.
            m_objEntityList.Clear();
            m_objLibraryTable.Clear();
            GetLibaryCollection();
            // The walk starts at the configured root entity type and appends records in
            // depth-first order.
            GetEnitityHierarchy(m_objIToolInfrastructure.GetIConfigMgr().GetRootEntityTypecode());
            // Sized before the try block, so the caller gets an array of this length even if
            // copying fails.
            User_Management_Screens.CEntityInfo[] arrEntityInfo = new User_Management_Screens.CEntityInfo[m_objEntityList.Count];
            try
            {


                for (int nCount = 0; nCount < m_objEntityList.Count; nCount++)
                {
                    // Only CEntityInfo entries are copied; any other slot keeps its default value,
                    // and array positions match list positions.
                    if (m_objEntityList[nCount] != null && m_objEntityList[nCount] is User_Management_Screens.CEntityInfo)
                    {
                        // To Get CEntityInfo Structures
                        arrEntityInfo[nCount] = ((User_Management_Screens.CEntityInfo)m_objEntityList[nCount]);
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
            return arrEntityInfo;
        }

        /******************************************************************
        * Method Name	: GetLibaryCollection
        * Purpose		: To GetLibaryCollection
        * Parameters	: NULL
        * Return Type	: void
        * *******************************************************************/
        private void GetLibaryCollection()
        {
            string strMethodName = "GetLibaryCollection";
            try
            {
                // Groups entities by library so that GetEnitityHierarchy can add a whole library
                // when it meets the first member.
                EntityCollection objEntityCollection = m_objIEntityMgr.GetEntityCollection();

                for (int i = 0; i < objEntityCollection.Count; i++)
                {

                    string strLibName = objEntityCollection[i].GetPropertyValue(Constants.LIBRARY_NAME);
                    // Only entities with a non-empty library name and access control equal to the
                    // TRUE constant are grouped; all others are handled one at a time in the
                    // hierarchy walk.
                    if (strLibName.Length != 0 && objEntityCollection[i].GetPropertyValue(Constants.ACCESS_CONTROL) == Constants.TRUE)
                    {
                        // Example: entities A and then B, both in library L, give one table entry,
                        // L mapped to the list A, B.
                        if (!m_objLibraryTable.Contains(strLibName))
                        {
                            ArrayList newList = new ArrayList();
                            newList.Add(objEntityCollection[i]);
                            m_objLibraryTable.Add(strLibName, newList);
                        }
                        else
                        {
                            ArrayList newList = (ArrayList)m_objLibraryTable[strLibName];
                            newList.Add(objEntityCollection[i]);
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }

        /******************************************************************
        * Method Name	: GetEnitityHierarchy
        * Purpose		: To GetEnitityHierarchy
        * Parameters	: int
        * Return Type	: void
        * *******************************************************************/
        private void GetEnitityHierarchy(int iEntityTypeCode)
        {
            string strMethodName = "GetEnitityHierarchy";
            try
            {
                // A recursive depth-first walk: the entity for this type code is handled, then
                // each child type code is walked in turn.
                EntityCollection objEntityCollection = m_objIEntityMgr.GetEntityCollection();
                // Get Entity from EntityManager using EntityTypeCode
                Entity objEntity = objEntityCollection.GetEntityFromTypeCode(iEntityTypeCode);

                // Add Entity to CEntityInfo
                ArrayList arrlstChild = new ArrayList();

                // Get Child Entities
                arrlstChild = m_objIEntityMgr.GetAllChildEntityTypes(objEntity);
                User_Management_Screens.CEntityInfo objCEntityInfo;

                // Only Entites with  Access Control
                if (objEntity.GetPropertyValue(Constants.ACCESS_CONTROL) == Constants.TRUE)
                {
                    // An entity without a library name becomes one CEntityInfo record of its own.
                    if ((objEntity.GetPropertyValue(Constants.LIBRARY_NAME) == null || objEntity.GetPropertyValue(Constants.LIBRARY_NAME) == ""))
                    {
                        objCEntityInfo = new User_Management_Screens.CEntityInfo();
                        GetEntityInfo(ref objCEntityInfo, objEntity);
                        m_objEntityList.Add(objCEntityInfo);
                    }
                    else if (objEntity.GetPropertyValue(Constants.ACCESS_CONTROL) == Constants.TRUE && objEntity.GetPropertyValue(Constants.LIBRARY_NAME) != null && objEntity.GetPropertyValue(Constants.LIBRARY_NAME) != "")
                    {
                        ArrayList arrLst;
                        // For a library member the whole library group is added at once. Example:
                        // with L holding A and B, visiting A adds records for A and B, and
                        // visiting B later finds no entry and adds nothing.
                        arrLst = (ArrayList)m_objLibraryTable[objEntity.GetPropertyValue(Constants.LIBRARY_NAME)];
                        if (arrLst != null)
                        {
                            for (int iCount = 0; iCount < arrLst.Count; iCount++)
                            {
                                User_Management_Screens.CEntityInfo objCEntityInfo1;
                                objCEntityInfo1 = new User_Management_Screens.CEntityInfo();
                                GetEntityInfo(ref objCEntityInfo1, ((Entity)arrLst[iCount]));
                                m_objEntityList.Add(objCEntityInfo1);
                            }
                            // Removing the key is what stops the same library from being added a
                            // second time.
                            m_objLibraryTable.Remove(objEntity.GetPropertyValue(Constants.LIBRARY_NAME));
                            //Library table should be empty here considering all the entities of library are added and provided for the user management
                        }
                    }
                }

                // Each child is walked even when the parent produced no record, and a failure
                // inside a child's walk is reported by that call's own catch while the remaining
                // siblings are still walked.
                if (arrlstChild.Count != 0)
                {
                    for (int iCount = 0; iCount < arrlstChild.Count; iCount++)
                    {
                        GetEnitityHierarchy(((Entity)arrlstChild[iCount]).EntityTypeCode);
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }
        /******************************************************************
        * Method Name	: GetEntityInfo
        * Purpose		: To GetEntityInfo
        * Parameters	: CEntityInfo & Entity
        * Return Type	: void
        * *******************************************************************/
        private void GetEntityInfo(ref User_Management_Screens.CEntityInfo objEnityInfo, Entity objEntity)
        {
            // Fills the record passed by reference with the entity's code and name and with the
            // access-controlled events and properties from the two helpers below.
            System.Collections.ArrayList arrLstEvents = new System.Collections.ArrayList();
            System.Collections.ArrayList arrLstProperties = new System.Collections.ArrayList();
            string strMethodName = "GetEntityInfo";
            try
            {
                // A null entity leaves the record unchanged.
                if (objEntity != null)
                {
                    // Convert.ToUInt16 throws for codes outside 0 to 65535, and the catch then
                    // leaves the record only partly filled.
                    objEnityInfo.iEntityTypeCode = Convert.ToUInt16(objEntity.EntityTypeCode);
                    objEnityInfo.stEntityNameIdInfo.iEntityId = Convert.ToUInt16(objEntity.EntityTypeCode);
                    objEnityInfo.stEntityNameIdInfo.bstrEntityName = objEntity.EntityType;

                    arrLstEvents = GetAccesibleEventsCollection(objEntity);
                    arrLstProperties = GetAccesiblePropertiesCollection(objEntity);
                    // Counts are stored first and the arrays sized from them, so after a completed
                    // call iEventsCount and iPropsCount match the array lengths.
                    objEnityInfo.iEventsCount = Convert.ToUInt16(arrLstEvents.Count);
                    objEnityInfo.iPropsCount = Convert.ToUInt16(arrLstProperties.Count);
                    //Allocating Events and Properties Count
                    objEnityInfo.stArrEvents = new User_Management_Screens.stEventInfo[(int)objEnityInfo.iEventsCount];
                    objEnityInfo.stArrProperties = new User_Management_Screens.stPropertyInfo[(int)objEnityInfo.iPropsCount];

                    for (int iCount = 0; iCount < objEnityInfo.iEventsCount; iCount++)
                    {
                        // Entries that are not of the expected type leave default slots in the
                        // arrays.
                        if (arrLstEvents[iCount] != null && arrLstEvents[iCount] is User_Management_Screens.stEventInfo)
                        {
                            // To Get CEntityInfo Structures
                            objEnityInfo.stArrEvents[iCount] = ((User_Management_Screens.stEventInfo)arrLstEvents[iCount]);
                        }
                    }

                    for (int iCount = 0; iCount < objEnityInfo.iPropsCount; iCount++)
                    {
                        if (arrLstProperties[iCount] != null && arrLstProperties[iCount] is User_Management_Screens.stPropertyInfo)
                        {
                            // To Get CEntityInfo Structures
                            objEnityInfo.stArrProperties[iCount] = ((User_Management_Screens.stPropertyInfo)arrLstProperties[iCount]);
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }

        /******************************************************************
        * Method Name	: GetAccesibleEventsCollection
        * Purpose		: To GetAccesibleEventsCollection
        * Parameters	: Entity
        * Return Type	: ArrayList of stEventInfo
        * *******************************************************************/
        private System.Collections.ArrayList GetAccesibleEventsCollection(Entity objEntity)
        {
            System.Collections.ArrayList arrLstEvents = new System.Collections.ArrayList();
            string strMethodName = "GetAccesibleEventsCollection";
            try
            {
                if (objEntity != null)
                {
                    // Only plugin events whose AccessControl is true are offered for granting.
                    for (int iCount = 0; iCount < objEntity.PluginEventCollection.Count; iCount++)
                    {
                        if (objEntity.PluginEventCollection[iCount].AccessControl == true)
                        {
                            User_Management_Screens.stEventInfo objInfo;
                            objInfo = new User_Management_Screens.stEventInfo();
                            objInfo.iEventTypeCode = Convert.ToUInt16(objEntity.PluginEventCollection[iCount].EventCode);
                            objInfo.strEventName = objEntity.PluginEventCollection[iCount].Name;
                            // Every offered event starts with the CanDelete permission;
                            // SetEventAccess later removes events whose decoded permission is None
                            // or CanView.
                            objInfo.objEnumEventPerm = User_Management_Screens.EventAccessPerm.CanDelete;
                            arrLstEvents.Add(objInfo);
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
            return arrLstEvents;
        }

        /******************************************************************
        * Method Name	: GetAccesiblePropertiesCollection
        * Purpose		: To GetAccesiblePropertiesCollection
        * Parameters	: Entity
        * Return Type	: ArrayList of stPropertyInfo
        * *******************************************************************/
        private System.Collections.ArrayList GetAccesiblePropertiesCollection(Entity objEntity)
        {

            System.Collections.ArrayList arrLstProperties = new System.Collections.ArrayList();
            string strMethodName = "GetAccesiblePropertiesCollection";
            try
            {
                if (objEntity != null)
                {

                    int iEntityTypeCode = objEntity.EntityTypeCode;
                    for (int iCount = 0; iCount < objEntity.PluginPropertyCollection.Count; iCount++)
                    {
                        string strPropertyName = objEntity.PluginPropertyCollection[iCount].Name;

                        // The rules manager, not the property object, decides eligibility: for
                        // this entity type the property must have READONLY equal to the FALSE
                        // constant and ACCESS_CONTROL equal to TRUE.
                        if (m_objIRulesMgr.GetAttributeValue(iEntityTypeCode, strPropertyName, Constants.READONLY) == Constants.FALSE &&
                            m_objIRulesMgr.GetAttributeValue(iEntityTypeCode, strPropertyName, Constants.ACCESS_CONTROL) == Constants.TRUE)
                        {
                            User_Management_Screens.stPropertyInfo objInfo;
                            objInfo = new User_Management_Screens.stPropertyInfo();
                            // The type code comes from the PROPERTYCODE attribute; a missing or
                            // out-of-range value throws, and the catch ends the list with the
                            // properties collected so far.
                            objInfo.iPropTypeCode = Convert.ToUInt16(objEntity.PluginPropertyCollection[iCount].GetAttributeValue(Constants.PROPERTYCODE));
                            objInfo.strPropertyName = objEntity.PluginPropertyCollection[iCount].Name;
                            // Each offered property starts with CanDelete, which SetPropertyAccess
                            // handles the same way as CanViewAndModify.
                            objInfo.objEnumPropPerm = User_Management_Screens.PropertyAccessPerm.CanDelete;
                            arrLstProperties.Add(objInfo);
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }

            return arrLstProperties;
        }
        /******************************************************************
        * Method Name	: FindToolFunctionalities
        * Purpose		: To find all Tool Functionalities
        * Parameters	: NULL
        * Return Type	: BRISARIAInfo[]
        * *******************************************************************/
        private User_Management_Screens.BRISARIAInfo[] FindToolFunctionalities()
        {
            System.Collections.ArrayList arrToolFunctionalities = new System.Collections.ArrayList();
            string strMethodName = "FindToolFunctionalities";
            IMenuMgr objMenuMgr = m_objIMainFrame.GetIMenuMgr();
            // The menu manager fills the list with the menu entries it treats as tool
            // functionalities.
            objMenuMgr.FindToolFunctionalities(ref arrToolFunctionalities);
            // Sized from the whole list; entries that are not CustomMenuItem leave default slots.
            User_Management_Screens.BRISARIAInfo[] arrTFInfo = new User_Management_Screens.BRISARIAInfo[arrToolFunctionalities.Count];
            try
            {
                for (int iCount = 0; iCount < arrToolFunctionalities.Count; iCount++)
                {
                    if (arrToolFunctionalities[iCount] is CustomMenuItem)
                    {
                        User_Management_Screens.BRISARIAInfo objTFInfo = new User_Management_Screens.BRISARIAInfo();
                        // The menu separator key is stripped from the menu text to form the
                        // display name.
                        objTFInfo.stTFNameIdInfo.bstrEntityName = (((CustomMenuItem)arrToolFunctionalities[iCount]).Text.Replace(Constants.MENU_SEPARATOR_KEY, ""));
                        objTFInfo.iTFTypeCode = Convert.ToUInt16(((CustomMenuItem)arrToolFunctionalities[iCount]).MenuCode);
                        // Convert.ToByte(true) gives 1, meaning invokable; ReInitialize hides the
                        // menu item and toolbar button when a decoded record carries 0.
                        objTFInfo.bInvoke = Convert.ToByte(true);
                        arrTFInfo[iCount] = objTFInfo;
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
            return arrTFInfo;
        }

        /******************************************************************
        * Method Name	: FindViewNames
        * Purpose		: To find all View Names
        * Parameters	: NULL
        * Return Type	: CViewInfo[]
        * *******************************************************************/
        private User_Management_Screens.CViewInfo[] FindViewNames()
        {
            int iCount = 0;
            string strName = null;
            int iIndex = 0;

            string strMethodName = "FindViewNames";
            User_Management_Screens.CViewInfo[] arrViewInfo = null;
            try
            {
                // One slot per registered view; the hashtable's enumeration order, which Hashtable
                // does not define, decides the slot positions.
                arrViewInfo = new User_Management_Screens.CViewInfo[m_objViewMgr.GetViewHashTables().Count];
                IDictionaryEnumerator objICol = m_objViewMgr.GetViewHashTables().GetEnumerator();
                if (objICol != null)
                {
                    while (objICol.MoveNext())
                    {
                        if (objICol.Value != null)
                        {
                            System.Xml.XmlDocument objParentNode = (System.Xml.XmlDocument)objICol.Value;
                            if (objParentNode != null)
                            {
                                // Each view document is searched for its first View element, whose
                                // ViewCode and Name attributes give the code and the name.
                                System.Xml.XmlNode objNode = objParentNode.SelectSingleNode("//View");
                                if (objNode != null && objNode.Attributes.Count > 0)
                                {
                                    // A missing ViewCode attribute makes the lookup throw, and the
                                    // code then falls back to 0; a missing Name likewise falls
                                    // back to the empty string.
                                    try
                                    {
                                        iIndex = Convert.ToInt32(objNode.Attributes["ViewCode"].Value);
                                    }
                                    catch (Exception)
                                    {
                                        iIndex = 0;
                                    }

                                    try
                                    {
                                        strName = objNode.Attributes["Name"].Value;
                                    }
                                    catch (Exception)
                                    {
                                        strName = Constants.EMPTY_STRING;
                                    }
                                }
                                // Convert.ToUInt16 throws for a code above 65535 or below 0, which
                                // leaves the loop through the outer catch with the later slots
                                // unfilled.
                                arrViewInfo[iCount].iViewTypeCode = Convert.ToUInt16(iIndex);
                                arrViewInfo[iCount].stViewNameIdInfo.iEntityId = Convert.ToUInt16(iIndex);
                                arrViewInfo[iCount].stViewNameIdInfo.bstrEntityName = strName;
                                // Every view is offered as visible; ReInitialize later sorts
                                // decoded views by this flag.
                                arrViewInfo[iCount].bVisible = Convert.ToByte(true);

                            }
                        }
                        // The slot index advances even for null entries, keeping it in step with
                        // the enumeration.
                        iCount++;
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
            // Null only if the view manager call fails before the array is allocated.
            return arrViewInfo;
        }

        /******************************************************************
        * Method Name	: ReInitialize
        * Purpose		: To Render the Rights to Framework
        * Parameters	: NULL
        * Return Type	: bool
        * *******************************************************************/
        private bool ReInitialize()
        {
            //To called from Login to apply Login Privileges
            m_strCurrentUserNotSupportedViews = "";
            // Only the view name and code strings are reset here; they then accumulate across all
            // of the user's privileges.
            m_strCurrentUserSupportedViews = "";
            m_strCurrentUserNotSupportedViewCodes = "";
            m_strCurrentUserSupportedViewCodes = "";
            string strMethodName = "ReInitialize";
            // Always returns true; failures are reported through the exception manager.
            bool bRetValue = true;
            try
            {
                //Foreach Privilege from List of Logged In User get its rights
                for (int iCount = 0; iCount < m_arrStrUserPrivileges.Count; iCount++)
                {
                    // Entries of other types in the privilege list are skipped.
                    if (m_arrStrUserPrivileges[iCount] is UserManagement.Privilege)
                    {
                        // The server handler decodes the privilege's UIDetails into a mixed list
                        // of entity, tool functionality and view records, so
                        // SetUserManagementElements must have run first.
                        System.Collections.ArrayList objArrCustomDataList = m_objServerHandler.DecodePrvlgDetails(((UserManagement.Privilege)m_arrStrUserPrivileges[iCount]).UIDetails);
                        if (objArrCustomDataList != null && objArrCustomDataList.Count > 0)
                        {
                            for (int iCount1 = 0; iCount1 < objArrCustomDataList.Count; iCount1++)
                            {
                                if (objArrCustomDataList[iCount1] is User_Management_Screens.CEntityInfo)
                                {
                                    User_Management_Screens.CEntityInfo objEntityInfo = (User_Management_Screens.CEntityInfo)objArrCustomDataList[iCount1];
                                    // Records for entity types not found in the entity manager are
                                    // ignored.
                                    Entity objEntity = GetEntityFromEntityMgr(objEntityInfo.iEntityTypeCode);
                                    if (objEntity != null)
                                    {
                                        // Read and write together, or write alone, clear ReadOnly
                                        // only when the user holds more than one privilege; with a
                                        // single privilege the entity keeps its current ReadOnly
                                        // value.
                                        if (objEntityInfo.bRead && objEntityInfo.bWrite)
                                        {
                                            if (m_arrStrUserPrivileges.Count > 1)
                                            {
                                                objEntity.ReadOnly = false;
                                            }
                                        }
                                        else if (!objEntityInfo.bRead && objEntityInfo.bWrite)
                                        {
                                            if (m_arrStrUserPrivileges.Count > 1)
                                            {
                                                objEntity.ReadOnly = false;
                                            }
                                        }
                                        else if (objEntityInfo.bRead && !objEntityInfo.bWrite)
                                        {
                                            // Read without write, or neither right, makes the
                                            // entity read-only and adjusts its editor rules to
                                            // match.
                                            objEntity.ReadOnly = true;
                                            UpdateEditorRuleForEntity(objEntity);
                                        }
                                        else if (!objEntityInfo.bRead && !objEntityInfo.bWrite)
                                        {
                                            objEntity.ReadOnly = true;
                                            UpdateEditorRuleForEntity(objEntity);
                                        }
                                        //To Set if more than one user are there to login set properites to not readonly
                                        //TO support user management view panes, when we need to display the user managment entity panes we need to set it readonly TRUE 
                                        //based one want is the value we need to pass to method the parameter is passed to method 
                                        if (m_arrStrUserPrivileges.Count > 1)
                                        {
                                            // With more than one privilege, SetPropertyAccess is
                                            // told so and sets no property writable; with one
                                            // privilege, CanViewAndModify and CanDelete make
                                            // properties writable again.
                                            SetPropertyAccess(ref objEntity, objEntityInfo, true);
                                        }
                                        else
                                        {
                                            SetPropertyAccess(ref objEntity, objEntityInfo, false);
                                        }
                                        // Events the user may not run are removed from the entity
                                        // and their menu and toolbar items hidden.
                                        SetEventAccess(ref objEntity, objEntityInfo);

                                        //if all properties of that entity are readonly make the entire as readonly Entity checking any refrence is situations like Graphical editor need
                                        //this infomation to construct Entity Info Message
                                        if (!objEntity.ReadOnly && IfAllPropertiesReadOnly(objEntity))
                                        {
                                            // An entity left writable but with every property
                                            // read-only becomes read-only as a whole. Example:
                                            // three properties, all access-controlled and
                                            // read-only, count 3 of 3, so the entity is switched
                                            // to read-only.
                                            objEntity.ReadOnly = true;
                                            UpdateEditorRuleForEntity(objEntity);
                                        }
                                    }
                                }
                                else if (objArrCustomDataList[iCount1] is User_Management_Screens.BRISARIAInfo)
                                {
                                    //if tool functionality is not supported to list in the list then no value for bInvoke then remove the custom menu item from the menu manager plugin
                                    //in the perticular plugin project file;
                                    User_Management_Screens.BRISARIAInfo objTFInfo = (User_Management_Screens.BRISARIAInfo)objArrCustomDataList[iCount1];
                                    // A bInvoke of 0 hides the tool functionality's menu item,
                                    // found by its code, and the toolbar button with the same
                                    // text.
                                    if (0 == objTFInfo.bInvoke)
                                    {

                                        IMenuMgr objIMenuMgr = m_objIMainFrame.GetIMenuMgr();
                                        IToolbarMgr objIToolbarMgr = m_objIMainFrame.GetIToolbarMgr();

                                        CustomMenuItem objCustomMenuItem = objIMenuMgr.FindMenuItemByCode((int)objTFInfo.iTFTypeCode);
                                        if (objCustomMenuItem != null)
                                        {

                                            string strMenuName = objCustomMenuItem.Text;
                                            objIMenuMgr.HideItem(strMenuName);

                                            ToolStripItem toolStripButtonItem = objIToolbarMgr.FindToolbarButton(strMenuName);
                                            if (toolStripButtonItem != null)
                                            {
                                                toolStripButtonItem.Visible = false;
                                            }
                                        }
                                    }
                                }
                                else if (objArrCustomDataList[iCount1] is User_Management_Screens.CViewInfo)
                                {
                                    //if View is not supported to list in the user managment list then no value for bInvoke then supported list in Custom 
                                    //Callection to hide the view from menu
                                    if (Convert.ToBoolean(((User_Management_Screens.CViewInfo)objArrCustomDataList[iCount1]).bVisible) == false)
                                    {
                                        // View codes are appended with a leading comma. Example:
                                        // visible codes 3 and 7 build ,3,7, which is trimmed below
                                        // to 3,7.
                                        m_strCurrentUserNotSupportedViewCodes = m_strCurrentUserNotSupportedViewCodes + "," + ((User_Management_Screens.CViewInfo)objArrCustomDataList[iCount1]).iViewTypeCode.ToString();
                                    }
                                    else
                                    {
                                        m_strCurrentUserSupportedViewCodes = m_strCurrentUserSupportedViewCodes + "," + ((User_Management_Screens.CViewInfo)objArrCustomDataList[iCount1]).iViewTypeCode.ToString();
                                    }

                                }

                            }
                            // Removing Starting ',' from both strings
                            if (m_strCurrentUserSupportedViewCodes != null && m_strCurrentUserSupportedViewCodes.Length > 0 && m_strCurrentUserSupportedViewCodes.StartsWith(","))
                            {
                                m_strCurrentUserSupportedViewCodes = m_strCurrentUserSupportedViewCodes.Remove(0, 1);
                            }
                            if (m_strCurrentUserNotSupportedViewCodes != null && m_strCurrentUserNotSupportedViewCodes.Length > 0 && m_strCurrentUserNotSupportedViewCodes.StartsWith(","))
                            {
                                m_strCurrentUserNotSupportedViewCodes = m_strCurrentUserNotSupportedViewCodes.Remove(0, 1);
                            }

                            // Names are rebuilt from the codes collected so far, and the
                            // unsupported views hidden, after each privilege that decoded to a
                            // non-empty list.
                            UpdateSupportedViewNames();
                            UpdateViewForLoggedInUser();


                        }
                    }
                }
                IMenuMgr objIMenuMgr2 = m_objIMainFrame.GetIMenuMgr();
                IToolbarMgr objIToolbarMgr2 = m_objIMainFrame.GetIToolbarMgr();
                // Runs once after all privileges, so that menus whose children were all hidden
                // disappear as well.
                objIMenuMgr2.HideParentMenuIfNoChildMenu();
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
            return bRetValue;
        }

        /******************************************************************
        * Method Name	: GetEntityFromEntityMgr
        * Purpose		: To Get Entity from Entity Manager by type code
        * Parameters	: int
        * Return Type	: Entity
        * *******************************************************************/
        private Entity GetEntityFromEntityMgr(int intEntityTypeCode)
        {
            Entity objEntity = null;
            string strMethodName = "GetEntityFromEntityMgr";
            try
            {
                // A type code of -1 returns null without asking the entity manager; any other code
                // returns whatever GetEntityFromTypeCode gives for it.
                if (-1 != intEntityTypeCode)
                {

                    objEntity = m_objIEntityMgr.GetEntityCollection().GetEntityFromTypeCode(intEntityTypeCode);
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
            return objEntity;
        }

        /******************************************************************
        * Method Name	: UpdateEditorRuleForEntity
        * Purpose		: To Update Editor Rule For Entity
        * Parameters	: Entity
        * Return Type	: void
        * *******************************************************************/
        private void UpdateEditorRuleForEntity(Entity objEntity)
        {
            string strMethodName = "UpdateEditorRuleForEntity";
            try
            {

                // Works on the list returned by GetEditorRules; a rule applies when either its
                // entity type code or its display entity type code equals the entity's.
                ArrayList tmpEditorRules = m_objIRulesMgr.GetEditorRules();

                if (objEntity != null)
                {
                    for (int noRules = 0; noRules < tmpEditorRules.Count; noRules++)
                    {
                        if (((EditorRules)tmpEditorRules[noRules]).m_intEntityTypeCode == objEntity.EntityTypeCode || ((EditorRules)tmpEditorRules[noRules]).m_intDisplayEntityTypeCode == objEntity.EntityTypeCode)
                        {
                            // Rules with no features are left alone.
                            if (((EditorRules)tmpEditorRules[noRules]).m_strFeatures.Length > 0)
                            {
                                if (((EditorRules)tmpEditorRules[noRules]).m_strEditor == "Graphical")
                                {
                                    // For graphical editors AllowCanvasFreeze is removed wherever
                                    // it sits and appended once at the end. Example: Zoom,Pan
                                    // becomes Zoom,Pan,AllowCanvasFreeze, and
                                    // Zoom,Pan,AllowCanvasFreeze comes out in the same form.
                                    string strFeats = ((EditorRules)tmpEditorRules[noRules]).m_strFeatures;
                                    EditorRules editorRules = ((EditorRules)tmpEditorRules[noRules]);
                                    //To make AllowCanvasFreeze as last feature first clean the allow freeze feature(not clean the featues in memory) and add the feature tothe end
                                    strFeats = strFeats.Replace(",AllowCanvasFreeze,", "");
                                    strFeats = strFeats.Replace(",AllowCanvasFreeze", "");
                                    strFeats = strFeats.Replace("AllowCanvasFreeze,", "");
                                    strFeats += ",AllowCanvasFreeze";
                                    editorRules.m_strFeatures = strFeats;
                                    tmpEditorRules[noRules] = editorRules;
                                }
                                else if (((EditorRules)tmpEditorRules[noRules]).m_strEditor == "Grid" && -1 != ((EditorRules)tmpEditorRules[noRules]).m_strFeatures.IndexOf("AllowEdit"))
                                {
                                    // For grid editors that allow editing, every occurrence of
                                    // AllowEdit is cut from the features.
                                    string strFeats = ((EditorRules)tmpEditorRules[noRules]).m_strFeatures;
                                    //To Remove Editor Rule by Checking weather it exists or not
                                    strFeats = strFeats.Replace("AllowEdit", "");
                                    EditorRules editorRules = ((EditorRules)tmpEditorRules[noRules]);
                                    editorRules.m_strFeatures = strFeats;
                                    // The changed rule is removed and added again at the end of
                                    // the list; when the loop reaches it there its features no
                                    // longer contain AllowEdit, so it is not changed twice.
                                    tmpEditorRules.Remove((EditorRules)tmpEditorRules[noRules]);
                                    tmpEditorRules.Add(editorRules);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }


        /******************************************************************
        * Method Name	: SetPropertyAccess
        * Purpose		: To Set privilege of Properties
        * Parameters	: Entity & CEntityInfo & bool
        * Return Type	: void
        * *******************************************************************/
        private void SetPropertyAccess(ref Entity objEntity, User_Management_Screens.CEntityInfo objInfo, bool blnMultipleSelect)
        {
            string strMethodName = "SetPropertyAccess";
            try
            {
                // Only entities whose AccessControl property is the text true are touched;
                // properties are looked up by the type codes carried in the decoded record.
                if (objEntity != null && objEntity.GetPropertyValue("AccessControl") == "true")
                {
                    for (int iCount = 0; iCount < objInfo.iPropsCount; iCount++)
                    {
                        Property objProp = objEntity.PluginPropertyCollection.GetProperty((int)objInfo.stArrProperties[iCount].iPropTypeCode);

                        if (objProp != null)
                        {
                            // If there are multiple Users logged in with differenet roles, 
                            // do not set Access = false
                            switch (objInfo.stArrProperties[iCount].objEnumPropPerm)
                            {
                                // View makes the property read-only in both the rules manager and
                                // the property object, and sets its EditorType to framework.
                                case User_Management_Screens.PropertyAccessPerm.View:

                                    m_objIRulesMgr.SetAttributeValue(objEntity.EntityTypeCode, objProp.Name, "ReadOnly", "true");
                                    objProp.SetAttributeValue("ReadOnly", "true");
                                    objProp.SetAttributeValue("EditorType", "framework");
                                    break;
                                case User_Management_Screens.PropertyAccessPerm.CanViewAndModify:
                                case User_Management_Screens.PropertyAccessPerm.CanDelete:

                                    // CanViewAndModify and CanDelete make the property writable
                                    // only with a single privilege; with several, its current
                                    // setting is kept.
                                    if (!blnMultipleSelect)
                                    {
                                        m_objIRulesMgr.SetAttributeValue(objEntity.EntityTypeCode, objProp.Name, "ReadOnly", "false");
                                        objProp.SetAttributeValue("ReadOnly", "false");
                                    }
                                    break;
                                case User_Management_Screens.PropertyAccessPerm.None:
                                    // None also sets AllowEdit to false before marking the
                                    // property read-only.
                                    objProp.SetAttributeValue("AllowEdit", "false");

                                    m_objIRulesMgr.SetAttributeValue(objEntity.EntityTypeCode, objProp.Name, "ReadOnly", "true");
                                    objProp.SetAttributeValue("ReadOnly", "true");
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    // If User has 'None' rights to whole entity, view nothing. Hide it
                    if (objEntity.ReadOnly)
                    {
                        // When the whole entity is read-only, every access-controlled plugin and
                        // framework property is marked read-only on the property object,
                        // overriding any writable setting made above; the rules manager is not
                        // updated in this pass.
                        for (int nCount = 0; nCount < objEntity.PluginPropertyCollection.Count; nCount++)
                        {
                            if (objEntity.PluginPropertyCollection[nCount].GetAttributeValue("AccessControl") == "true")
                            {
                                objEntity.PluginPropertyCollection[nCount].SetAttributeValue("ReadOnly", "true");
                            }
                        }
                        for (int nCount = 0; nCount < objEntity.FrameworkPropertyCollection.Count; nCount++)
                        {
                            if (objEntity.FrameworkPropertyCollection[nCount].GetAttributeValue("AccessControl") == "true")
                            {
                                objEntity.FrameworkPropertyCollection[nCount].SetAttributeValue("ReadOnly", "true");
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }

        /******************************************************************
        * Method Name	: SetEventAccess
        * Purpose		: To Set privilege of Events
        * Parameters	: Entity & CEntityInfo
        * Return Type	: void
        * *******************************************************************/
        private void SetEventAccess(ref Entity objEntity, User_Management_Screens.CEntityInfo objInfo)
        {
            string strMethodName = "SetEventAccess";
            try
            {
                if (objEntity != null && objEntity.GetPropertyValue("AccessControl") == "true")
                {
                    for (int iCount = 0; iCount < objInfo.iEventsCount; iCount++)
                    {
                        // None and CanView both remove the event; any other value, such as
                        // CanDelete, keeps it.
                        switch (objInfo.stArrEvents[iCount].objEnumEventPerm)
                        {
                            case User_Management_Screens.EventAccessPerm.None:
                            case User_Management_Screens.EventAccessPerm.CanView:
                                Event objEvent = objEntity.PluginEventCollection.GetEvent((int)objInfo.stArrEvents[iCount].iEventTypeCode);

                                if (objEvent != null)
                                {

                                    // The event is removed from the entity's collection by its
                                    // code, and the menu and toolbar items carrying the event's
                                    // name are hidden.
                                    objEntity.PluginEventCollection.Remove(objEvent.EventCode);
                                    // Added to support PERM-SRS Traceability
                                    IMenuMgr objIMenuMgr = m_objIMainFrame.GetIMenuMgr();
                                    IToolbarMgr objIToolbarMgr = m_objIMainFrame.GetIToolbarMgr();
                                    objIMenuMgr.HideItem(objEvent.Name);
                                    objIToolbarMgr.HideItem(objEvent.Name);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }

        /******************************************************************
        * Method Name	: IfAllPropertiesReadOnly
        * Purpose		: To check if all properties are readonly or not
        * Parameters	: Entity
        * Return Type	: bool
        * *******************************************************************/
        private bool IfAllPropertiesReadOnly(Entity objEntity)
        {
            bool bRetValue = false;
            int iReadOnlyCount = 0;
            string strMethodName = "IfAllPropertiesReadOnly";
            try
            {
                if (null != objEntity)
                {
                    for (int iCount = 0; iCount < objEntity.PluginPropertyCollection.Count; iCount++)
                    {
                        // A property counts only when both its AccessControl and ReadOnly
                        // attributes are the text true.
                        if (objEntity.PluginPropertyCollection[iCount].GetAttributeValue("AccessControl") == "true" &&
                            objEntity.PluginPropertyCollection[iCount].GetAttributeValue("ReadOnly") == "true")
                        {
                            iReadOnlyCount += 1;
                        }
                    }
                    // True only when every plugin property was counted. Example: 4 properties with
                    // 3 counted gives false, and 4 of 4 gives true.
                    if (iReadOnlyCount == objEntity.PluginPropertyCollection.Count)
                    {
                        bRetValue = true;
                    }
                    // An entity with no plugin properties makes 0 equal 0 above, and this check
                    // turns that result back to false.
                    if (iReadOnlyCount == 0)
                    {
                        bRetValue = false;
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
            return bRetValue;
        }
        /******************************************************************
        * Method Name	: UpdateSupportedViewNames
        * Purpose		: To update supported view names to the collection
        * Parameters	: NULL
        * Return Type	: void
        * *******************************************************************/
        private void UpdateSupportedViewNames()
        {
            string strMethodName = "UpdateSupportedViewNames";
            try
            {
                if (m_strCurrentUserSupportedViewCodes != null)
                {
                    // Each code is mapped to its view name through the view manager and appended
                    // with a leading comma.
                    string[] SupportStrLst = m_strCurrentUserSupportedViewCodes.Split(Convert.ToChar(","));
                    //Get viewname from viewindex and update it to the collection
                    if (SupportStrLst != null && SupportStrLst.Length > 0)
                    {
                        for (int i = 0; i < SupportStrLst.Length; i++)
                        {
                            try
                            {
                                // Codes that fail to convert or to look up are skipped silently in
                                // this list; an empty code string splits into one empty entry,
                                // which is skipped the same way.
                                int viewIndex = Convert.ToInt32(SupportStrLst[i]);
                                m_strCurrentUserSupportedViews = m_strCurrentUserSupportedViews + "," + m_objViewMgr.GetViewName(viewIndex);
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                }

                if (m_strCurrentUserNotSupportedViewCodes != null)
                {
                    string[] strArr = m_strCurrentUserNotSupportedViewCodes.Split(Convert.ToChar(","));
                    //Get viewname from viewindex and update it to the collection
                    if (strArr != null && strArr.Length > 0)
                    {
                        for (int i = 0; i < strArr.Length; i++)
                        {
                            try
                            {
                                // Failures in the unsupported list are reported to the exception
                                // manager instead of being skipped silently.
                                int viewIndex = Convert.ToInt32(strArr[i]);
                                m_strCurrentUserNotSupportedViews = m_strCurrentUserNotSupportedViews + "," + m_objViewMgr.GetViewName(viewIndex);

                            }
                            catch (Exception objException)
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, Constants.EMPTY_STRING);

                            }
                        }
                    }
                }
                // To Remove Starting ',' from both strings
                if (m_strCurrentUserSupportedViews != null && m_strCurrentUserSupportedViews != Constants.EMPTY_STRING && m_strCurrentUserSupportedViews.StartsWith(","))
                {
                    // The leading comma is removed from the supported names, and the same is done
                    // for the unsupported names next.
                    m_strCurrentUserSupportedViews = m_strCurrentUserSupportedViews.Remove(0, 1);
                }
                if (m_strCurrentUserNotSupportedViews != null && m_strCurrentUserNotSupportedViews != Constants.EMPTY_STRING && m_strCurrentUserNotSupportedViews.StartsWith(","))
                {
                    m_strCurrentUserNotSupportedViews = m_strCurrentUserNotSupportedViews.Remove(0, 1);
                }
                // Removing Elements, if Sorage view name and New View Name are same, in NOT Supported String

                if (m_strCurrentUserNotSupportedViews != null && m_strCurrentUserNotSupportedViews != Constants.EMPTY_STRING &&
                    m_strCurrentUserSupportedViews != null && m_strCurrentUserSupportedViews != Constants.EMPTY_STRING)
                {

                    // Each supported name is cut out of the unsupported text by plain string
                    // replacement, so a view granted by any privilege is not hidden. Example:
                    // supported Tree,Grid and unsupported Grid,Chart leave ,Chart.
                    string[] strArr = m_strCurrentUserSupportedViews.Split(Convert.ToChar(","));

                    // Compare with Not Supported View Names. IF thie Name Exists, Replace it with Empty String
                    for (int i = 0; i < strArr.Length; i++)
                    {
                        m_strCurrentUserNotSupportedViews = m_strCurrentUserNotSupportedViews.Replace(strArr[i], Constants.EMPTY_STRING);
                    }

                    // TO Removing unnecessary ',' from the string
                    m_strCurrentUserSupportedViews = m_strCurrentUserSupportedViews.TrimStart(Convert.ToChar(","));
                    // Only the supported list is trimmed at both ends after the replacements.
                    m_strCurrentUserSupportedViews = m_strCurrentUserSupportedViews.TrimEnd(Convert.ToChar(","));

                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, Constants.EMPTY_STRING);

            }

        }
        /******************************************************************
        * Method Name	: UpdateViewForLoggedInUser
        * Purpose		: To Update View For Logged In User
        * Parameters	: NULL
        * Return Type	: void
        * *******************************************************************/
        private void UpdateViewForLoggedInUser()
        {
            string strMethodName = "UpdateViewForLoggedInUser";
            try
            {
                // Remove Non privilege associated views from the Framework
                if (m_strCurrentUserNotSupportedViews != null && m_strCurrentUserNotSupportedViews.Length > 0)
                {
                    // Each comma-separated name is passed to HideItem, including any empty pieces
                    // left by the replacements in UpdateSupportedViewNames.
                    string[] arrStrArray = m_strCurrentUserNotSupportedViews.Split(Convert.ToChar(","));
                    if (arrStrArray != null && arrStrArray.Length > 0)
                    {
                        for (int i = 0; i < arrStrArray.Length; i++)
                        {
                            m_objIMainFrame.GetIMenuMgr().HideItem(arrStrArray[i]);
                        }
                    }

                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");

            }
        }
        #endregion Login/Logout Functions

        #region Events

        #region Login Events

        /******************************************************************
        * Method Name       : LoginOK_Click
        * Purpose           : To raise login ok event
        * Parameters        : object ,EventArgs
        * Return Type	    : void
        * *******************************************************************/
        private void LoginOK_Click(System.Object sender, System.EventArgs e)
        {
            string strMethodName = "LoginOK_Click";
            try
            {
                // Generating BeforeEvent and AfterEvent for Logon
                // If developer wants to cancel logon based on 'Restrict Multiple Login' property, 
                // use the Login Callback Events

                EntityEventArgs objEventArgs = new EntityEventArgs();
                // LogOnBegin is raised before any validation, with the active project attached; a
                // subscriber that sets Cancel stops this login and leaves the dialog open.
                objEventArgs.EventName = "LogOnBegin";
                objEventArgs.EventCode = Convert.ToInt32(enumToolFrameWork.LogOnBegin);
                objEventArgs.EntityOnEvent = m_objIProjectMgr.GetActiveProject();

                // Active Project in MEMORY will NOT be NULL incase of Delta aand Multiple Logon cnceled
                m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(null, objEventArgs);
                if (!objEventArgs.Cancel)
                {

                    // By Default, assume Login is Not cancelled
                    m_blLoginCancel = false;

                    // The cast throws if the sender is not a Button, and the catch reports it.
                    System.Windows.Forms.Button objButtonSender = ((System.Windows.Forms.Button)sender);
                    if (objButtonSender != null)
                    {
                        ArrayList arrLstStrings = new ArrayList();
                        // Validation runs on the form that owns the clicked button.
                        if (objButtonSender.Parent != null && objButtonSender.Parent is LoginForm)
                        {
                            LoginForm objLoginForm1 = ((LoginForm)objButtonSender.Parent);
                            // ValidateUser fills the list with the user's privileges on success;
                            // on failure nothing is stored and the dialog stays open for another
                            // try.
                            if (objLoginForm1.ValidateUser(ref arrLstStrings) == true)
                            {
                                m_arrStrUserPrivileges = arrLstStrings;
                                m_intUserID = m_objLoginForm.m_uiUserID;
                                // Hiding the form ends its ShowDialog call in Loggin with
                                // m_blLoginCancel false.
                                objLoginForm1.Hide();
                            }
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }

        /******************************************************************
        * Method Name       : LoginCancel_Click
        * Purpose           : To raise login cancel Click
        * Parameters        : object ,EventArgs
        * Return Type	    : void
        * *******************************************************************/
        private void LoginCancel_Click(System.Object sender, System.EventArgs e)
        {
            string strMethodName = "LoginCancel_Click";
            try
            {
                m_blLoginCancel = true;
                //Note :: m_blLogoff is set from "Loggin" method

                System.Windows.Forms.Button objButtonSender = ((System.Windows.Forms.Button)sender);
                {
                    if (objButtonSender != null && objButtonSender.Parent is LoginForm)
                    {
                        // On the first login Cancel ends the application; on later logins it only
                        // hides the dialog, and Loggin then skips its setup because
                        // m_blLoginCancel is set.
                        if (!m_blLogoff)
                        {
                            System.Windows.Forms.Application.Exit();
                        }
                        else
                        {
                            ((LoginForm)objButtonSender.Parent).Hide();
                        }
                    }

                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }

        /******************************************************************
        * Method Name       : LoginForm_Closing
        * Purpose           : To raise login form close
        * Parameters        : object ,EventArgs
        * Return Type	    : void
        * *******************************************************************/
        private void LoginForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
        }
        /******************************************************************
        * Method Name       : LoginForm_Closed
        * Purpose           : To raise login form close
        * Parameters        : object ,EventArgs
        * Return Type	    : void
        * *******************************************************************/
        private void LoginForm_Closed(object sender, System.EventArgs e)
        {
            // Closing the login dialog, as with its title bar close button, always ends the
            // application; the flag tells Loggin and LogOn to skip all remaining login steps.
            m_bApplicationExitFlag = true;
            System.Windows.Forms.Application.Exit();

        }

        /******************************************************************
        * Method Name       : ApplicationIdleTimer_ApplicationIdle
        * Purpose           : To raise application idle
        * Parameters        : ApplicationIdleEventArgs
        * Return Type	    : void
        * *******************************************************************/
        private void ApplicationIdleTimer_ApplicationIdle(ApplicationIdleTimer.ApplicationIdleEventArgs e)
        {

            string strMethodName = "LoginCancel_Click";
            try
            {
                // Does nothing while no limit is set; m_iAutoTimer is zero outside an armed
                // session.
                if (m_iAutoTimer > 0)
                {

                    // Example: with a 10 minute limit, an idle duration of 9.5 minutes does
                    // nothing, and 10 minutes or more starts the logoff.
                    if (e.IdleDuration.TotalMinutes >= m_iAutoTimer)
                    {
                        // The handler is removed before logging off, so it does not fire again
                        // during the logoff. It is added back if the logoff is refused; otherwise
                        // LogOn subscribes it again on the next login.
                        ApplicationIdleTimer.ApplicationIdle -= this.ApplicationIdleTimer_ApplicationIdle;
                        m_objIMainFrame.ShowAutoLogOffForm();
                        // The notice form stays up for 300 milliseconds while this thread sleeps,
                        // then is hidden before the logoff starts.
                        System.Threading.Thread.Sleep(300);
                        m_objIMainFrame.HideAutoLogOffForm();
                        AutoLogOff();
                        if (m_iAutoTimer > 0)
                        {
                            ApplicationIdleTimer.ApplicationIdle += new ApplicationIdleTimer.ApplicationIdleEventHandler(ApplicationIdleTimer_ApplicationIdle);
                        }
                    }
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }

        }

        #endregion Login Events

        /******************************************************************
        * Method Name	: ConfigureUsersAndRoles
        * Purpose		: To Invok  Configuring Users and Roles Dialog
        * Parameters	: NULL
        * Return Type	: void
        * *******************************************************************/
        public void ConfigureUsersAndRoles()
        {
            bool blIsAutologOffSupressed = false;
            string strMethodName = "LoginCancel_Click";
            try
            {
                if (null != m_objIPluginContainer)
                {
                    // Labels for the admin screen are fetched from the config manager on every
                    // call, but are applied only when a new form is built.
                    UserManagmentStrings userMgmntStrs = m_objIToolInfrastructure.GetIConfigMgr().GetUserMgmntStrings();

                    blIsAutologOffSupressed = m_bIsAutoLogOffNeeded;
                    User_Management_Screens.CServerHandler objCServerHandler = (User_Management_Screens.CServerHandler)GetServerHandler();
                    // The form is reused until it is disposed or dropped by LogOff, and it keeps
                    // the server handler that was current when it was built.
                    if (null == m_objMainForm || m_objMainForm.IsDisposed)
                    {
                        // The auto logoff flag is passed through unchanged as the last argument.
                        m_objMainForm = new User_Management_Screens.UMMainForm(objCServerHandler, 1, "Admin", blIsAutologOffSupressed);
                        m_objMainForm.m_strLevel1Name = userMgmntStrs.m_strLevel1Name;
                        m_objMainForm.m_strLevel2Name = userMgmntStrs.m_strLevel2Name;
                        m_objMainForm.m_strLevel3Name = userMgmntStrs.m_strLevel3Name;
                        m_objMainForm.m_strViewActionName = userMgmntStrs.m_strViewActionName;
                        m_objMainForm.m_strEntityEventName = userMgmntStrs.m_strEntityEventName;
                        m_objMainForm.m_strTFActionName = userMgmntStrs.m_strTFActionName;
                        m_objMainForm.m_strUserName = userMgmntStrs.m_strUserName;
                        m_objMainForm.m_strRoleName = userMgmntStrs.m_strRoleName;
                        m_objMainForm.m_strPrivilegeName = userMgmntStrs.m_strPrivilegeName;
                        m_objMainForm.m_strActiveUserName = m_strCurrentLoggedInUserName;
                        m_objMainForm.Initialize();
                    }
                    // Modal; the completion event is raised only after the dialog closes, whatever
                    // the user did in it.
                    m_objMainForm.ShowDialog();
                    m_objMainForm.BringToFront();

                    EntityEventArgs objEventArgs = new EntityEventArgs();
                    objEventArgs.EventCode = Convert.ToInt32(enumToolFrameWork.ConfigureUsersAndRolesCompleted);
                    objEventArgs.EventName = "ConfigureUsersAndRolesCompleted";
                    m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(null, objEventArgs);
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }

        /******************************************************************
        * Method Name	: CloseUserManagementForm
        * Purpose		: To CloseUserManagement Form
        * Parameters	: NULL
        * Return Type	: void
        * *******************************************************************/
        private void CloseUserManagementForm()
        {
            if (m_objMainForm != null)
            {
                m_objMainForm.Close();
            }
        }
        /******************************************************************
        * Method Name	: ChangePassword
        * Purpose		: To Invoke Change Password Dialog
        * Parameters	: NULL
        * Return Type	: void
        * *******************************************************************/
        public void ChangePassword()
        {
            // The dialog is bound to the user ID at creation and is reused until disposed. LogOff
            // disposes it, so a later user gets a form built for their own ID.
            string strMethodName = "ChangePassword";
            try
            {
                uint uiID = 0;
                uiID = GetLoginUserID();
                if (null == m_objChgPasswordForm || m_objChgPasswordForm.IsDisposed)
                {
                    m_objChgPasswordForm = new User_Management_Screens.ChangePasswordForm(uiID, m_objServerHandler);
                }
                m_objChgPasswordForm.ShowDialog();
                m_objChgPasswordForm.BringToFront();

                EntityEventArgs objEventArgs = new EntityEventArgs();
                objEventArgs.EventCode = Convert.ToInt32(enumToolFrameWork.ChangePasswordCompleted);
                objEventArgs.EventName = "ChangePasswordCompleted";
                // Raised unconditionally once the modal dialog closes.
                m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(null, objEventArgs);
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }

        /******************************************************************
        * Method Name	: LogOff
        * Purpose		: To LogOff
        * Parameters	: NULL
        * Return Type	: void
        * *******************************************************************/
        public void LogOff()
        {
            string strMethodName = "LogOff";
            try
            {
                EntityEventArgs objEventArgs = new EntityEventArgs();
                objEventArgs.Result = true;
                // added to detect on what event Close is called
                EntityEventArgs objEventArgs1 = new EntityEventArgs();
                // The CloseFile context is stored before the event is raised; handlers of
                // CloseFile can replace it, and the value read back below decides whether the
                // logoff goes on.
                objEventArgs1.EventCode = Convert.ToInt32(enumToolFrameWork.CloseFile);
                objEventArgs1.EventName = "CloseFile";
                m_objIToolInfrastructure.GetIMemoryMgr().SetEventContext(objEventArgs1);
                m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(null, objEventArgs1);

                //get the context set during delta check of closefile,                
                EntityEventArgs objEventArgs2 = new EntityEventArgs();
                // Logoff goes on when the stored context reports SaveChangesNo, when there is no
                // active project, or when the active project has no delta changes; otherwise
                // nothing below runs and the user stays logged on.
                objEventArgs2 = m_objIToolInfrastructure.GetIMemoryMgr().GetEventContext();

                //To Raise Event when no delta changes in File or user selects not to save changes when prompted
                if (objEventArgs2.EventCode == Convert.ToInt32(enumToolFrameWork.SaveChangesNo) ||
                    null == m_objIProjectMgr.GetActiveProject() || !m_objIProjectMgr.GetActiveProject().DeltaChanges)
                {

                    //To Access UserManagement Form
                    CloseUserManagementForm();
                    // Dropping the reference makes ConfigureUsersAndRoles build a new form next
                    // time.
                    m_objMainForm = null;
                    if (null != m_objChgPasswordForm)
                    {
                        m_objChgPasswordForm.Dispose();
                        m_objChgPasswordForm = null;
                    }
                    // Zero here is what tells the idle handler not to attach itself again.
                    m_iAutoTimer = 0;

                    //To Remove Autologoff Timer
                    if (m_bIsAutoLogOffNeeded)
                    {
                        ApplicationIdleTimer.ApplicationIdle -= this.ApplicationIdleTimer_ApplicationIdle;
                    }
                    IMenuMgr objMenuMgr = m_objIMainFrame.GetIMenuMgr();
                    // Menus, toolbar and status bar are all hidden until the next successful login
                    // shows them again in Loggin; the stored user name, role, ID and privilege
                    // list are left as they are.
                    objMenuMgr.HideAllMenuItems();

                    IToolbarMgr objToolbarMgr = m_objIMainFrame.GetIToolbarMgr();
                    objToolbarMgr.HideAllToolbarItems();

                    IStatusbarMgr objStatusbarMgr = m_objIMainFrame.GetIStatusbarMgr();
                    objStatusbarMgr.Hide();
                    // Status panels are deleted by the names of the enmStatusPanelPosition values
                    // 4, 5 and 6.
                    objStatusbarMgr.DeleteItem(((enmStatusPanelPosition)4).ToString());
                    objStatusbarMgr.DeleteItem(((enmStatusPanelPosition)5).ToString());
                    objStatusbarMgr.DeleteItem(((enmStatusPanelPosition)6).ToString());
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }

        /******************************************************************
        * Method Name	: AutoLogOff
        * Purpose		: To Invoke Autlog Off
        * Parameters	: NULL
        * Return Type	: void
        * *******************************************************************/
        public void AutoLogOff()
        {
            string strMethodName = "AutoLogOff";
            try
            {
                // Uses the ordinary LogOff path, so unsaved changes can still keep the user logged
                // on.
                LogOff();
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName, objException, enmExceptionType.General, "");
            }
        }





        /// <summary>
        /// This method is to diaplay function Tests
        /// </summary>
        /// <returns> retuns void </returns>
        
        public void ExecuteTest()
        {
        }

        /******************************************************************
         * Method Name  : Uninitialize
         * Purpose      : To unload this object
         * Parameters   : NULL
         * Return Type  : bool
         * *******************************************************************/
        public bool Uninitialize()
        {
            // Releases nothing and always reports success.
            return true;
        }// End UnInitialize

        #endregion Events

        #endregion Private Functions
        /******************************************************************
        * Method Name	: EventHandler
        * Purpose		: To Handle Events
        * Parameters	: EntityEventArgs
        * Return Type	: void
        * *******************************************************************/
        public void EventHandler(object sender, EntityEventArgs args)
        {
            // Dispatches the four subscribed tool events by name; LogOn is called with false, so
            // Cancel in that dialog hides it rather than ending the application, and other names
            // are ignored.
            switch (args.EventName)
            {
                case "LogOn":
                    LogOn(false);
                    break;
                case "LogOff":
                    LogOff();
                    break;
                case "ConfigureUsersAndRoles":
                    ConfigureUsersAndRoles();
                    break;
                case "ChangePassword":
                    ChangePassword();
                    break;
            }
        }
        /******************************************************************
        * Method Name	: IsInUse
        * Purpose		: To Check NULL
        * Parameters	: NULL
        * Return Type	: bool
        * *******************************************************************/
        public bool IsInUse()
        {
            // Always reports the manager as in use.
            return true;
        }

        /******************************************************************
         * Method Name	: GetActiveUser
         * Purpose		: To Get Active User
         * Parameters	: NULL
         * Return Type	: string
         * *******************************************************************/
        public string GetActiveUser()
        {
            // Returns the empty-string constant whatever the login state; the logged-in name is
            // available from GetLoginUserName.
            return Constants.EMPTY_STRING;
        }

        /******************************************************************
       * Method Name	: GetAutoLogoffTimer
       * Purpose		: To GetAutoLogoffTimer 
       * Parameters	: NULL
       * Return Type	: int
       * *******************************************************************/
        public int GetAutoLogoffTimer()
        {
            // Reads the limit from the current login form, so Loggin must have created one; the
            // unsigned value is cast to int.
            return (int)m_objLoginForm.GetAutoLogOffTimer();
        }


    }

}
