/*
 * Records an audit trail for a tool framework plugin, writing event, entity, property-change and
 * log-on rows through a data access manager. Connect must run first, since it stores the managers
 * that Initialize and every handler use. Initialize then reads the plugin's four logging flags,
 * loads event rules from the rules manager and subscribes handlers to framework events. On file
 * create or open, LogFrameworkEvts walks the entity tree with ExtractEntities, which attaches the
 * entity, property and plugin-event handlers. Those handlers insert rows and raise in-memory
 * per-table counts, which toSaveDate writes back when a file closes.
 */
using System;
using ToolFramework;
using System.Globalization;
using System.Threading;
using System.Resources;
using System.Windows.Forms;
using System.Collections;
using System.Reflection;
using System.Data.OleDb;
using System.Data.SqlClient;


namespace ToolFramework
{
    /// <summary>
    /// Manages AuditTrail functionality 
    /// </summary>
    public class AuditTrailMgr:IAuditTrailMgr
    {

        #region Variable Declarations

        #region Constant declaration
        //Constant for File name.
        private string m_StrFileName = "AuditTrailMgr.cs";

        #endregion
        
        /// <summary>
        /// A variable of type bool to check whether the userlevelfeatures are available or not
        /// </summary>
        private bool isLogOnRaised = false;

        /// <summary>
        /// A variable of type DateTime as a reference for the logon logoff time
        /// </summary>
        private DateTime objRefTime = new DateTime();

        /// <summary>
        /// A variable of type struct, to hold all the log on datails
        /// </summary>
        private LogOnCredentials m_objLogOnInfo;

        #region IMgr specific declarations

        /// <summary>
        /// A variable of type IToolInfrastructure for holding the instance of the interface
        /// </summary>
        private IToolInfrastructure m_objIToolInfrastructure; 

		/// <summary>
		/// Reference to the interface so to access methods throughout the code.
		/// </summary>
        
        private IPlugin m_objIPlugin;

		/// <summary>
        /// Holds instance/reference of the Tool Event Manager.
		/// </summary>
        private IToolEventMgr m_objIToolEvtMgr;

        /// <summary>
        /// Holds instance/reference of the Rules Manager.
        /// </summary>
        private IRuleMgr m_objIRuleMgr;

        /// <summary>
        /// Culture passed to Localize, which also applies it to the calling thread; nothing else in
        /// this class reads it.
        /// </summary>
        private CultureInfo m_objCultureInfo;
        /// <summary>
        /// Resource manager set by Localize; Initialize reads its "StorageTypeError" string when
        /// the storage type is Null, so Localize must have run before that case is reached.
        /// </summary>
        private ResourceManager m_objRM;
        /// <summary>
        /// Exception manager fetched in Connect; nearly every method reports through it, so it must
        /// be set before any of them runs.
        /// </summary>
        private IExceptionMgr m_IExceptionMgr;

        /// <summary>
        /// Data access manager fetched in Connect; every row insert, record count, connection check
        /// and connection open or close in this class goes through it.
        /// </summary>
        private IDataAccessManager m_objIDataAccessMgr;

        /// <summary>
        /// Config manager fetched in Connect. Initialize reads the project storage type from it,
        /// and both database open helpers read the type again on each call.
        /// </summary>
        private IConfigMgr m_objIConfigMgr;

        #endregion

        #region Entity specific Declarations

        /// <summary>
        /// A variable of type bool to hold the information on whether the framework level events are logged
        /// </summary>
        private bool m_bIsFrameworkEventsRqd = false;

        /// <summary>
        /// Aa variable of type bool to hold the information on whether entity level framework events are logged
        /// </summary>
        private bool m_bIsEntityLevEventsRqd = false;

        /// <summary>
        /// A variable of type bool to hold the information on whether plugin events are logged
        /// </summary>
        private bool m_bIsUserLevEventsRqd = false;

        /// <summary>
        /// A variable of type bool to hold the information on whether user management framework events are logged
        /// </summary>
        private bool m_bIsUserMgmtRqd = false;

        /// <summary>
        /// A variable of type string to hold values of event names  
        /// </summary>
        private ArrayList m_objStrFrmworkEvtCode = null;

        /// <summary>
        /// A variable of type hashtable to hold the entity type and the corresponding framework events defined for it
        /// </summary>
        private Hashtable m_objStrEntityCode_entEvts = null;

        /// <summary>
        /// A variable of type hashtable to hold prorpety name and its type
        /// </summary>
        private Hashtable m_objStrPropNames_entEvts = null;

        /// <summary>
        /// A variable of type hashtable to hold entity type and the corresponding events defined in the plugin 
        /// </summary>
        private Hashtable m_objStrEntityCode_pluginEntEvts = null;

        /// <summary>
        /// Running row count for Event_AT. LogFrameworkEvts reloads it from the database on create,
        /// open and save-as, each logged framework, plugin or user event adds one, and toSaveDate
        /// writes it back.
        /// </summary>
        private int m_iEvtTableCount = 0;

        /// <summary>
        /// Running row count for UserManagement_AT; LogUseInf adds one at log on and one more at
        /// log off, and toSaveDate writes it back.
        /// </summary>
        private int m_iUsrMgmtTableCount = 0;

        /// <summary>
        /// Running row count for EntityAddedOrRemoved_AT, raised by each entity row written in
        /// LogEntityLevFrmwkEvents and ExtractEntities.
        /// </summary>
        private int m_iEntityTableCount = 0;

        /// <summary>
        /// Running row count for PropertyValueChanged_AT, raised by each row written in
        /// LogPropValueChanges.
        /// </summary>
        private int m_iPropValuesTableCount = 0;

        /// <summary>
        /// Active database path, captured by LogFrameworkEvts on create, open and save-as. The open
        /// helpers use it as the data source when no connection is open; while it is null or empty
        /// they report and write nothing.
        /// </summary>
        private string strDBPath;

        /// <summary>
        /// Storage type read in Initialize; logUserDefinedEvents refuses to log while it equals the
        /// Null member.
        /// </summary>
        private enmProjectStorageType m_enmStrDatabaseType;
        #endregion

        #endregion
        #region IMgr specific Methods
        
        /// <summary>
        /// Initializes this Manager. Tells the Tool Framework (the host where this plugin 
        /// operates) what tool framework features are required so the framework can
        /// provide these when requested. Also retrieves any data from other modules that
        /// the tool framework does not provide and subscribes to Framework Events the framework
        /// does provide for carrying out the class logic.
        /// </summary>
        /// <returns>True indicates success and false indicates failure.</returns>
        public bool Initialize()
        {
            // Each of the three setup steps below sets this to true on success and none resets it,
            // so the method returns true if any one step succeeds, not only when all do.
            bool blnStatus = false;

            // When the plugin wants none of the four logging kinds, no setup is done and the
            // method reports success. The plugin reference must already have been stored by
            // Connect.
            if ((m_objIPlugin.IsEntityLevEvtsRqd()) || (m_objIPlugin.IsFrameworkEvtsRqd()) || (m_objIPlugin.IsUserLevEvtsRqd()) || (m_objIPlugin.IsUserMgmtRqd()))
            {
                string strMethod = "Initialize";

                // Without a config manager the storage type cannot be known; this is reported as
                // critical and the status stays false.
                if (m_objIConfigMgr != null)
                {
                    m_enmStrDatabaseType = m_objIConfigMgr.GetProjectStorageType();
                    // A Null storage type stops all setup, so no handlers are subscribed;
                    // logUserDefinedEvents' own message links this case to XML file storage.
                    if (m_enmStrDatabaseType != enmProjectStorageType.Null)
                    {

                        // Order matters: this copies the four flags that subscribeFrameworkEvts
                        // reads, and getDataFromRulesMgr loads the event name list that
                        // subscribeFrameworkEvts iterates.
                        if (reqAuditTrailFeatures())
                        {
                            blnStatus = true;
                        }

                        // Loads the four rule tables from the rules manager; its return value
                        // reflects only its last lookup.
                        if (getDataFromRulesMgr())
                        {
                            blnStatus = true;
                        }

                        // Subscribes handlers last, once the flags and rule tables it depends on
                        // are in place.
                        if (subscribeFrameworkEvts())
                        {
                            blnStatus = true;
                        }
                    }
                    else
                    {
                        // The message text comes from the localized resources through m_objRM,
                        // which Localize sets.
                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, m_objRM.GetString("StorageTypeError"), enmExceptionType.Information);
                        blnStatus = false;
                    }
                }
                else
                {
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained for the ConfigMgr, hence not able to find the storage type", enmExceptionType.Critical);
                }
            }
            else
            {
                // Nothing requested counts as success, and the manager stays idle.
                blnStatus = true;
            }

            return blnStatus;
        }

        /// <summary>
        /// This method tells the tool, by setting variables to true or false, of the
        /// frameworks features this plugin requires.
        /// </summary>
        /// <returns>True = success, false = things didn't go so well</returns>
        private bool reqAuditTrailFeatures()
        {
            
            string strMethod = "reqAuditTrailFeatures";
            //This function will tell the framework what services this manager requires.

            bool blnRetVal = false;
            //Determine what the plugin can do

            if (!object.Equals(m_objIPlugin, null))
            {
                // These four flags drive every later choice: which framework events are
                // subscribed, which handlers get attached to entities, and whether rows are
                // written at all.
                m_bIsFrameworkEventsRqd = m_objIPlugin.IsFrameworkEvtsRqd();
                m_bIsEntityLevEventsRqd = m_objIPlugin.IsEntityLevEvtsRqd();
                m_bIsUserLevEventsRqd = m_objIPlugin.IsUserLevEvtsRqd();
                m_bIsUserMgmtRqd = m_objIPlugin.IsUserMgmtRqd();
                // True only means the plugin object was present; all four flags may still be
                // false.
                blnRetVal = true;
               
                
            }
            else
            {
                // The plugin is stored by Connect, so this case means Connect did not get one from
                // the plugin container.
                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Plugin object is not created", enmExceptionType.Critical);
                blnRetVal = false;
            }

            return blnRetVal;
        }

        /// <summary>
        /// This method retrieves data from the RulesManager so that this tool can know what
        /// frameworks events it shold subscribe to and as well as entity level events.
        /// </summary>
        /// <returns>True = success, false = things didn't go so well</returns>
        private bool getDataFromRulesMgr()
        {
            // Each of the four lookups below overwrites this value, so the result follows only the
            // last one: a null plugin-events table returns false even when the other three loaded.
            bool blnReturn = false;
            string strMethod = "getDataFromRulesMgr";
            // The rules manager is fetched through the plugin container and kept in a field,
            // because LogPropValueChanges later asks it for property display names.
            m_objIRuleMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();

            if (!object.Equals(m_objIRuleMgr, null))
            {
                // Each getter is called twice, once for the null test and once to store the
                // result.
                if (!object.Equals(m_objIRuleMgr.getFrameworkEvtCode(), null))
                {
                    // List of framework event names; subscribeFrameworkEvts subscribes
                    // LogFrameworkEvts to each entry, casting it to string.
                    m_objStrFrmworkEvtCode = m_objIRuleMgr.getFrameworkEvtCode();
                    blnReturn = true;
                }
                else
                {
                    // A null table is reported as a warning and its field stays null; the handlers
                    // test these fields for null before using them.
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null returned possibly sinceno framework events are defined in the rules", enmExceptionType.Critical, "", "warning"); 
                    blnReturn = false;
                }

                if (!object.Equals(m_objIRuleMgr.getEntityTypeCode_EntityEvts(), null))
                {
                    // Keyed by entity type code as a string; values are cast to AT_entEvents,
                    // whose isAddLogged and isRemLogged strings are compared with "Yes" to decide
                    // whether add, insert and remove are logged.
                    m_objStrEntityCode_entEvts = m_objIRuleMgr.getEntityTypeCode_EntityEvts();
                    blnReturn = true;
                }
                else
                {
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null returned possibly sinceno framework events are defined in the rules", enmExceptionType.Critical, "", "warning");
                    blnReturn = false;
                }
                if (!object.Equals(m_objIRuleMgr.getPropValueChanges(), null))
                {
                    // Keyed by entity type code as a string; each value is a string that
                    // LogPropValueChanges searches for the changed property's name.
                    m_objStrPropNames_entEvts = m_objIRuleMgr.getPropValueChanges();
                    blnReturn = true;
                }
                else
                {
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null returned possibly sinceno framework events are defined in the rules", enmExceptionType.Critical, "", "warning");
                    blnReturn = false;
                }
                if (!object.Equals(m_objIRuleMgr.getPluginEvents(), null))
                {
                    // Keyed by entity type code as a string; each value is a comma-separated list
                    // of integer plugin event codes that get LogEntityLevPluginEvts attached.
                    m_objStrEntityCode_pluginEntEvts = m_objIRuleMgr.getPluginEvents();
                    blnReturn = true;
                }
                else
                {
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null returned possibly sinceno framework events are defined in the rules", enmExceptionType.Critical, "", "warning");
                    blnReturn = false;
                }
            }
            else
            {
                // With no rules manager all four fields stay null, and the false status leaves
                // them untouched.
                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained  for the RulesMgr object", enmExceptionType.Critical);
            }
            return blnReturn;
        }

        /// <summary>
        /// This method subscribes to events for framework events to which the tool has to respond 
        /// </summary>
        /// <returns>True = success, false = things didn't go so well</returns>
        private bool subscribeFrameworkEvts()
        {
            bool blnReturn = false;

            //Use the booleans m_bIsFrameworkEventsRqd, etc. to determine which ones to subscribe to.

            #region Boolean List
            //Listing down all variables used in the subscribeFrameworkEvts
            bool blnIsSaveAsFileCompletedEvent = false;
            // These flags record which default events the rules list already named, so the
            // fallback subscriptions after the loop do not attach the same handler to them a
            // second time.
            bool blnIsCloseFileCompletedEvent = false;
            bool blnIsOpenFileComplete = false;
            bool blnIsLogOnCompleted = false;
            bool blnIsLogOffCompleted = false;
            bool blnIsCreateNewFileCompleted = false;

            string strMethod = "subscribeFrameworkEvts";
            #endregion Boolean List
            // Without the event manager no handlers are attached and false is returned.
            if (!object.Equals(m_objIToolEvtMgr, null))
            {
                // Two paths: with framework logging wanted, every event in the rules list plus a
                // fixed default set is subscribed and true returned; otherwise only the defaults
                // are subscribed and false is returned.
                if (m_bIsFrameworkEventsRqd)
                {
                    if (!object.Equals(m_objStrFrmworkEvtCode, null))
                    {
                        // Each name in the rules list gets LogFrameworkEvts after the switch; the
                        // switch itself only notes which default events are covered.
                        for (int ctr = 0; ctr < m_objStrFrmworkEvtCode.Count; ctr++)
                        {
                            switch (m_objStrFrmworkEvtCode[ctr].ToString())
                            {
                                case "OpenFileCompleted":
                                    blnIsOpenFileComplete = true;
                                    break;
                                case "CloseFileCompleted":
                                    blnIsCloseFileCompletedEvent = true;
                                    // CloseFileCompleted from the rules also gets toSaveDate, so
                                    // the four table counts are written back whenever a file
                                    // closes.
                                    m_objIToolEvtMgr.SubscribeEvent("CloseFileCompleted", new TFEvent(toSaveDate));
                                    break;
                                case "CreateNewFileCompleted":
                                    blnIsCreateNewFileCompleted = true;
                                    break;
                                case "SaveAsFileCompleted":
                                    blnIsSaveAsFileCompletedEvent = true;
                                    // Sets the result early; the end of this branch sets it true
                                    // in every case anyway.
                                    blnReturn = true;
                                    break;
                                case "LogOnCompleted":
                                    // Naming LogOnCompleted or LogOffCompleted in the rules sets
                                    // its flag, which skips the LogUseInf subscription further
                                    // down for that event, so that event then reaches
                                    // LogFrameworkEvts only.
                                    blnIsLogOnCompleted = true;
                                    break;
                                case "LogOffCompleted":
                                    blnIsLogOffCompleted = true;
                                    break;
                            }

                            // Every listed name gets LogFrameworkEvts, including names the switch
                            // does not know; the cast assumes the list holds strings.
                            m_objIToolEvtMgr.SubscribeEvent((string)m_objStrFrmworkEvtCode[ctr], new TFEvent(LogFrameworkEvts));
                        }
                    }

                    // Defaults not named in the rules are still subscribed, so open, create,
                    // save-as and close are handled whatever the list holds. Example: a list
                    // holding only OpenFileCompleted leads to subscriptions here for
                    // CloseFileCompleted with both handlers, CreateNewFileCompleted and
                    // SaveAsFileCompleted.
                    if (!blnIsCloseFileCompletedEvent)
                    {
                        m_objIToolEvtMgr.SubscribeEvent("CloseFileCompleted", new TFEvent(LogFrameworkEvts));
                        m_objIToolEvtMgr.SubscribeEvent("CloseFileCompleted", new TFEvent(toSaveDate));
                    }
                    if (!blnIsOpenFileComplete)
                    {
                        m_objIToolEvtMgr.SubscribeEvent("OpenFileCompleted", new TFEvent(LogFrameworkEvts));
                    }
                    if (!blnIsCreateNewFileCompleted)
                    {
                        m_objIToolEvtMgr.SubscribeEvent("CreateNewFileCompleted", new TFEvent(LogFrameworkEvts));
                    }
                    if (!blnIsSaveAsFileCompletedEvent)
                    {
                        m_objIToolEvtMgr.SubscribeEvent("SaveAsFileCompleted", new TFEvent(LogFrameworkEvts));
                    }

                    // Log-on and log-off tracking is subscribed only when user management logging
                    // is wanted; LogUseInf handles both events.
                    if (m_bIsUserMgmtRqd)
                    {
                        if (!blnIsLogOffCompleted)
                        {
                            m_objIToolEvtMgr.SubscribeEvent("LogOffCompleted", new TFEvent(LogUseInf));
                            
                        }
                        if (!blnIsLogOnCompleted)
                        {
                            m_objIToolEvtMgr.SubscribeEvent("LogOnCompleted", new TFEvent(LogUseInf));
                        }

                    }
                        // Set whether or not the rules list was null, since the defaults above
                        // were subscribed either way.
                        blnReturn = true;
                }
                else
                {
                    // Even with framework logging off, open, create and close stay subscribed: on
                    // open and create LogFrameworkEvts reloads counts and walks the entity tree to
                    // attach entity handlers, and on close toSaveDate writes the counts. Save-as
                    // is not in this set.
                    m_objIToolEvtMgr.SubscribeEvent("CloseFileCompleted", new TFEvent(LogFrameworkEvts));
                    m_objIToolEvtMgr.SubscribeEvent("CloseFileCompleted", new TFEvent(toSaveDate));
                    m_objIToolEvtMgr.SubscribeEvent("OpenFileCompleted", new TFEvent(LogFrameworkEvts));
                    m_objIToolEvtMgr.SubscribeEvent("CreateNewFileCompleted", new TFEvent(LogFrameworkEvts));
                    if (m_bIsUserMgmtRqd)
                    {
                        m_objIToolEvtMgr.SubscribeEvent("LogOffCompleted", new TFEvent(LogUseInf));
                        m_objIToolEvtMgr.SubscribeEvent("LogOnCompleted", new TFEvent(LogUseInf));
                    }
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Framework events will not be logged", enmExceptionType.Critical, "For logging framework eventsenable in the plugin", "warning");
                    // False signals that framework events themselves will not be logged, although
                    // handlers were attached.
                    blnReturn = false;
                }
            }
            else
            {
                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained for the ToolEventsMgr object", enmExceptionType.Critical, "", "warning");
            }
            return blnReturn;
        }
        
        /// <summary>
        /// This is the Event handler that is invoked by all the framework events to which the tool has to susbcribe 
        /// </summary>
        /// <param name="sender">
        /// A object type that holds the class that has raised the event
        /// </param>
        /// <param name="args">
        /// An object of type <see cref="EntityEventArgs"/> that holds the arguments needed for event handling
        /// </param>

        public void LogFrameworkEvts(object sender, EntityEventArgs args)
        {
            //This function handles the events as they are triggered by the tool framework.
            string strMethod = "LogFrameworkEvts";

            // Nothing happens unless both the data access manager and the arguments are present.
            if ((object)m_objIDataAccessMgr != null && !object.Equals(args, null))
            {
                // Create, open and save-as capture the active database path and reload the four
                // table counts, so the counts start from the rows already stored in that file.
                if ((string.Equals(args.EventName, "CreateNewFileCompleted")) || (string.Equals(args.EventName, "OpenFileCompleted")) || (string.Equals(args.EventName, "SaveAsFileCompleted")))
                {

                     // The path is kept in strDBPath, which the open helpers use to connect when
                     // no connection is open.
                     strDBPath = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr().GetActiveDatabaseName();
                    // Only create and open walk the entity tree to attach handlers; save-as only
                    // refreshes the path and the counts.
                    if (!string.Equals(args.EventName, "SaveAsFileCompleted"))
                    {
                        // ExtractEntities recurses from args.EntityOnEvent; for OpenFileCompleted
                        // it attaches handlers but writes no EntityAdded rows for the entities
                        // found.
                        ExtractEntities(args.EntityOnEvent, args.EventName);
                    }
                        try
                        {
                            // An exception from any count read is reported and the reads after it
                            // are skipped, leaving those counts at their earlier values.
                            m_iEvtTableCount = m_objIDataAccessMgr.GetRecordsCount("Event_AT");
                            m_iUsrMgmtTableCount = m_objIDataAccessMgr.GetRecordsCount("UserManagement_AT");
                            m_iEntityTableCount = m_objIDataAccessMgr.GetRecordsCount("EntityAddedOrRemoved_AT");
                            m_iPropValuesTableCount = m_objIDataAccessMgr.GetRecordsCount("PropertyValueChanged_AT");
                        }
                        catch (Exception exc)
                        {
                            m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, exc, enmExceptionType.Critical);
                        }
                    
                }
                    // A log-on kept in memory by LogUseInf is written on the first framework event
                    // after it, whatever that event is; clearing the flag makes sure it is written
                    // once.
                    if (m_bIsUserMgmtRqd && isLogOnRaised)
                    {
                        
                       
                           // The stored log-off time equals the log-on time; at log off LogUseInf
                           // passes the real log-off time to UpdateUserDetails.
                           m_objIDataAccessMgr.InsertUserDetails(m_objLogOnInfo.strId, m_objLogOnInfo.dtLogOn, m_objLogOnInfo.dtLogOff);
                        isLogOnRaised = false;
                        
                        
                    }
                    // Only with framework logging on is the event itself written to Event_AT.
                    if(m_bIsFrameworkEventsRqd)
                    {
                        try
                        {
                            // When no connection is open, OpenCloseEntityDatabase connects with
                            // the plugin's credentials and strDBPath, inserts this event and
                            // closes again.
                            if (!m_objIDataAccessMgr.GetDBConnectionState())
                            {
                                OpenCloseEntityDatabase(args.EventName, System.DateTime.Now, true);
                            }
                            else
                            {
                                // Framework-level events carry no entity, so the entity id and
                                // type are passed as empty strings.
                                m_objIDataAccessMgr.InsertEvent(args.EventName, "", "", System.DateTime.Now);
                            }
                            // The count is raised whatever OpenCloseEntityDatabase returns.
                            m_iEvtTableCount += 1;

                        }
                        catch (Exception exc)
                        {
                            m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, exc, enmExceptionType.Critical);
                        }
                    }
                
            }
        }

        /// <summary>
        /// Handles the entity level framework events that are raised
        /// </summary>
        /// <param name="sender">
        /// A object of type object that holds the reference of the class that has raised the event
        /// </param>
        /// <param name="args">
        /// A object of type EntityEventArgs that holds the arguments for the Event handler
        /// </param>
        public void LogEntityLevFrmwkEvents(object sender, EntityEventArgs args)
        {
            string strMethod = "LogEntityLevFrmwkEvents";
            // The event name decides which rule flag applies: EntityAdded and EntityInserted use
            // isAddLogged, EntityRemoved uses isRemLogged.
            string strEvtType = args.EventName;
           
            
            if (!object.Equals(args, null))
            {
                // Handlers are attached again on args.EntityOnEvent, so an entity that reaches
                // this handler gets the same watching that ExtractEntities gives the entities it
                // walks.
                if (!object.Equals(args.EntityOnEvent, null))
                {
                    // Removing before adding keeps one subscription per handler: a delegate built
                    // from the same method and target compares equal, so -= drops an existing copy
                    // and does nothing when there is none.
                    Event eachEvent = args.EntityOnEvent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYADDED);
                    eachEvent.TFEvent -= new TFEvent(LogEntityLevFrmwkEvents);

                    Event eventOnEntityRemoved = args.EntityOnEvent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYREMOVED);
                    eventOnEntityRemoved.TFEvent -= new TFEvent(LogEntityLevFrmwkEvents);

                    Event eventOnEntityInserted = args.EntityOnEvent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYINSERTED);
                    eventOnEntityInserted.TFEvent -= new TFEvent(LogEntityLevFrmwkEvents);


                    eachEvent = args.EntityOnEvent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYADDED);
                    eachEvent.TFEvent += new TFEvent(LogEntityLevFrmwkEvents);

                    eventOnEntityRemoved = args.EntityOnEvent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYREMOVED);
                    eventOnEntityRemoved.TFEvent += new TFEvent(LogEntityLevFrmwkEvents);

                    eventOnEntityInserted = args.EntityOnEvent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYINSERTED);
                    eventOnEntityInserted.TFEvent += new TFEvent(LogEntityLevFrmwkEvents);

                    // Property change logging is attached only when entity-level logging is
                    // wanted, again with removal first so it stays single.
                    if (m_bIsEntityLevEventsRqd)
                    {
                        eachEvent = args.EntityOnEvent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_PROPERTYVALUECHANGED);
                        eachEvent.TFEvent -= new TFEvent(LogPropValueChanges);

                        eachEvent = args.EntityOnEvent.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_PROPERTYVALUECHANGED);
                        eachEvent.TFEvent += new TFEvent(LogPropValueChanges);
                    }
                    // Without entity rules the method reports and returns, so no plugin-event
                    // handlers are attached either.
                    if (!object.Equals(m_objStrEntityCode_entEvts, null))
                    {
                        string strIsAddLogged;
                        string strIsRemLogged;
                        if (m_bIsEntityLevEventsRqd)
                        {
                            // Keys are the entity type code as a string; an entity type absent
                            // from the rules gets no row.
                            if (m_objStrEntityCode_entEvts.ContainsKey(args.EntityOnEvent.EntityTypeCode.ToString()))
                            {
                                strIsAddLogged = ((AT_entEvents)m_objStrEntityCode_entEvts[args.EntityOnEvent.EntityTypeCode.ToString()]).isAddLogged;
                                strIsRemLogged = ((AT_entEvents)m_objStrEntityCode_entEvts[args.EntityOnEvent.EntityTypeCode.ToString()]).isRemLogged;

                                // Example: a rule with isAddLogged "Yes" and isRemLogged "No"
                                // gives a row for EntityAdded and for EntityInserted, each stored
                                // under its own event name, but none for EntityRemoved.
                                if (((string.Equals(strEvtType, "EntityAdded")) && (string.Equals(strIsAddLogged, "Yes"))) || ((string.Equals(strEvtType, "EntityRemoved")) && (string.Equals(strIsRemLogged, "Yes"))) || ((string.Equals(strEvtType, "EntityInserted")) && (string.Equals(strIsAddLogged, "Yes"))))
                                {
                                    try
                                    {
                                        if (!string.Equals(args.EventName, null))
                                        {
                                            if ((object)m_objIDataAccessMgr != null)
                                            {
                                                // The row holds the entity's Id property value, its
                                                // name and type, the event name and the current
                                                // local time.
                                                m_objIDataAccessMgr.InsertEntityFrameworkEvent(args.EntityOnEvent.GetPropertyValue("Id"), args.EntityOnEvent.Name, args.EntityOnEvent.EntityType, args.EventName, System.DateTime.Now);
                                                m_iEntityTableCount += 1;
                                            }
                                            else
                                            {
                                                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained for the DataAccessMgr object", enmExceptionType.Critical);
                                            }
                                        }
                                        else
                                        {
                                            m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained for the event Name", enmExceptionType.Critical);
                                        }
                                    }
                                    catch (Exception exc)
                                    {
                                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, exc, enmExceptionType.Critical);
                                    }
                                }
                            }
                        }

                        // Plugin events are wired up for each code listed for this entity type,
                        // when user-level logging is wanted.
                        if (m_bIsUserLevEventsRqd && (!object.Equals(m_objStrEntityCode_pluginEntEvts, null)))
                        {
                            if (m_objStrEntityCode_pluginEntEvts.ContainsKey(args.EntityOnEvent.EntityTypeCode.ToString()))
                            {
                                string[] strTokens;
                                string strPluginEvents;
                                strPluginEvents = (string)m_objStrEntityCode_pluginEntEvts[args.EntityOnEvent.EntityTypeCode.ToString()];
                                // Example: a value "3,7" gives tokens "3" and "7", and
                                // LogEntityLevPluginEvts is attached to plugin events 3 and 7 of
                                // this entity, where those exist.
                                strTokens = strPluginEvents.Split(',');

                                for (int ctr = 0; ctr < strTokens.Length; ctr++)
                                {
                                    try
                                    {
                                        // int.Parse accepts surrounding spaces, so "3, 7" also
                                        // works. A token that is not an integer throws
                                        // FormatException, reported per token so the rest are
                                        // still tried; a token too large for int throws
                                        // OverflowException, which this catch does not handle.
                                        if (!object.Equals(args.EntityOnEvent.PluginEventCollection.GetEvent(int.Parse(strTokens[ctr])), null))
                                        {
                                            Event evtOnPluginEvt = args.EntityOnEvent.PluginEventCollection.GetEvent(int.Parse(strTokens[ctr], CultureInfo.InvariantCulture));
                                            evtOnPluginEvt.TFEvent -= new TFEvent(LogEntityLevPluginEvts);

                                            evtOnPluginEvt = args.EntityOnEvent.PluginEventCollection.GetEvent(int.Parse(strTokens[ctr], CultureInfo.InvariantCulture));
                                            evtOnPluginEvt.TFEvent += new TFEvent(LogEntityLevPluginEvts);
                                        }
                                    }
                                    catch (FormatException fex)
                                    {
                                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, fex, enmExceptionType.Critical, "Insert proper events code into the AuditTrailRules.rdl");
                                    }
                                }
                                // After wiring the plugin events the method returns; nothing is
                                // written for the plugin events here, only when they are raised.
                                return;
                            }
                        }
                    }
                    else
                    {
                        // Reported as critical, and the method returns without attaching
                        // plugin-event handlers.
                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "The Rules defined for the entity level framework events is Null", enmExceptionType.Critical);
                        return;
                    }

                }
                else
                {
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "No entity is associated with this event", enmExceptionType.Critical, "", "warning");
                    return;
                }
            }
            else
            {
                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained as parameter", enmExceptionType.Critical, "", "warning");
            }
        }

        /// <summary>
        /// Handles the framework level events of the type PropertyValueChanged
        /// </summary>
        /// <param name="sender">
        /// A object of type object that holds the reference of the class that has raised the event
        /// </param>
        /// <param name="args">
        /// A object of type EntityEventArgs that holds the arguments for the Event handler
        /// </param>
        public void LogPropValueChanges(object sender, EntityEventArgs args)
        {
            string strMethod = "LogPropValueChanges";
           if (!object.Equals(args, null))
            {
            Property objEntityProperty = args.PropertyOnEvent;
            string strEntityPropertyName = objEntityProperty.Name;
            // Display name is looked up through the rules manager stored by getDataFromRulesMgr,
            // so that method must have run.
            string strDisplayNameOfTheProperty = m_objIRuleMgr.GetAttributeValue(args.EntityOnEvent.EntityTypeCode, strEntityPropertyName, Constants.ATTR_DISPLAYNAME);
            if (strDisplayNameOfTheProperty != null && strDisplayNameOfTheProperty != Constants.EMPTY_STRING)
            {
                // Example: property Speed with display name Max Speed is stored as Speed[Max
                // Speed]; without a display name only Speed is stored.
                strEntityPropertyName = strEntityPropertyName + "[" + strDisplayNameOfTheProperty + "]";
            }

                if (!object.Equals(args.EntityOnEvent, null))
                {
                    if (!object.Equals(objEntityProperty, null))
                    {
                        if (!object.Equals(m_objStrPropNames_entEvts, null))
                        {
                            string strEntEvts;
                            // Only entity types listed in the property rules are logged; other
                            // types are skipped silently.
                            if (m_objStrPropNames_entEvts.ContainsKey(args.EntityOnEvent.EntityTypeCode.ToString()))
                            {
                                strEntEvts = (string)m_objStrPropNames_entEvts[args.EntityOnEvent.EntityTypeCode.ToString()];
                                
                                    // Substring search using the current culture: the rule value
                                    // is searched for the property name, so a name that is part of
                                    // a listed name also matches. Example: the value
                                    // "Length,Width" matches a property named Len.
                                    if ((strEntEvts.IndexOf(objEntityProperty.Name, System.StringComparison.CurrentCulture)) != -1)
                                    {
                                        try
                                        {
                                            if ((object)m_objIDataAccessMgr != null)
                                            {
                                                // Matching uses the raw property name, but the row
                                                // stores the bracketed label together with the
                                                // property's new value and the current local time.
                                                m_objIDataAccessMgr.InsertPropertyValueChangeEvent(args.EntityOnEvent.GetPropertyValue("Id"), args.EntityOnEvent.Name, strEntityPropertyName, objEntityProperty.Value, System.DateTime.Now);
                                                m_iPropValuesTableCount += 1;
                                            }
                                            else
                                            {
                                                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained for the DataAccessMgr object", enmExceptionType.Critical);
                                            }

                                        }
                                        catch (Exception exc)
                                        {
                                            m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, exc, enmExceptionType.Critical);
                                        }
                                    }
                                
                            }

                        }
                    }
                    else
                    {
                        // A missing property is reported as a warning and nothing is written.
                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "No property is associated with the event", enmExceptionType.Critical, "", "warning");
                        return;
                    }
                }
                else
                {
                    // A missing entity is reported and nothing is written.
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "No entity is associated with the event", enmExceptionType.Critical);
                    return;
                }
            }
            else
            {
                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained as parameter", enmExceptionType.Critical);
            }
        }

        /// <summary>
        /// Handles the entity level events related to plugin functionalities
        /// </summary>
        /// <param name="sender">
        /// A object of type object that holds the reference of the class that has raised the event
        /// </param>
        /// <param name="args">
        /// A object of type EntityEventArgs that holds the arguments for the Event handler
        /// </param>
        public void LogEntityLevPluginEvts(object sender, EntityEventArgs args)
        {
            string strMethod = "LogEntityLevPluginEvts";
            if (!object.Equals(args, null))
            {
                // Events may carry a list of entities or a single one; the list is checked first,
                // and each listed entity whose type has plugin rules gets its own Event_AT row.
                if (!object.Equals(args.EntitiesOnEvent, null))
                {
                    
                    if (!string.Equals(args.EventName, null))
                    {
                        try
                        {
                            // An exception inside the loop ends it, so entities after the failing
                            // one are not logged.
                            for (int ctr = 0; ctr < args.EntitiesOnEvent.Count; ctr++)
                            {
                                // The plugin rules table is used here without a null test; a null
                                // table throws, and the catch below reports it.
                                if (m_objStrEntityCode_pluginEntEvts.ContainsKey(args.EntitiesOnEvent[ctr].EntityTypeCode.ToString()))
                                {
                                    if ((object)m_objIDataAccessMgr != null)
                                    {
                                        // The row holds the event name, the entity's Id property
                                        // value, its type and the current local time; the count
                                        // rises by one per row.
                                        m_objIDataAccessMgr.InsertEvent(args.EventName, args.EntitiesOnEvent[ctr].GetPropertyValue("Id"), args.EntitiesOnEvent[ctr].EntityType, System.DateTime.Now);
                                        m_iEvtTableCount += 1;
                                    }
                                    else
                                    {
                                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained for the DataAccessMgr object", enmExceptionType.Critical);
                                    }
                                }
                            }
                        }
                        catch (Exception exc)
                        {
                            m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, exc, enmExceptionType.Critical);
                        }
                    }
                    else
                    {
                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained for the event name", enmExceptionType.Critical);
                        return;
                    }
                }
                else if (args.EntityOnEvent != null)
                {
                    if (!string.Equals(args.EventName, null))
                    {
                        try
                        {
                            if (m_objStrEntityCode_pluginEntEvts.ContainsKey(args.EntityOnEvent.EntityTypeCode.ToString()))
                            {
                                if ((object)m_objIDataAccessMgr != null)
                                {
                                    // Same row layout as in the list path, written for the one
                                    // entity when its type has plugin rules.
                                    m_objIDataAccessMgr.InsertEvent(args.EventName, args.EntityOnEvent.GetPropertyValue("Id"), args.EntityOnEvent.EntityType, System.DateTime.Now);
                                    m_iEvtTableCount += 1;
                                }
                                else
                                {
                                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained for the DataAccessMgr object", enmExceptionType.Critical);
                                }

                            }
                        }
                        catch (Exception exc)
                        {
                            m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, exc, enmExceptionType.Critical);
                        }

                    }
                }
                else
                {
                    // With neither an entity list nor a single entity the event cannot be tied to
                    // anything, so it is reported and ignored.
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "No entity is associated with this event", enmExceptionType.Critical);
                    return;
                }
            }
            else
            {
                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained as parameter", enmExceptionType.Critical);
            }
        }

        /// <summary>
        /// Writes the EntityAddedOrRemoved_AT,PropertyValuesChanged_AT,UserManagement_AT,Event_AT tables contents count to the database 
        /// </summary>
        /// <param name="sender">
        /// A object of type object that holds the reference of the class that has raised the event
        /// </param>
        /// <param name="args">
        /// A object of type EntityEventArgs that holds the arguments for the Event handler
        /// </param>
        public void toSaveDate(object sender, EntityEventArgs args)
        {
            string strMethod = "toSaveDate";
            if (!object.Equals(args, null))
            {
                try
                {
                    if ((object)m_objIDataAccessMgr != null)
                    {
                        // Writes all four in-memory counts back. Example: Event_AT held 10 rows at
                        // open and 3 events were logged since, so 13 is saved for Event_AT.
                        m_objIDataAccessMgr.SaveTableRecordsCount("PropertyValueChanged_AT", m_iPropValuesTableCount);
                        m_objIDataAccessMgr.SaveTableRecordsCount("EntityAddedOrRemoved_AT", m_iEntityTableCount);
                        m_objIDataAccessMgr.SaveTableRecordsCount("Event_AT", m_iEvtTableCount);
                        m_objIDataAccessMgr.SaveTableRecordsCount("UserManagement_AT", m_iUsrMgmtTableCount);
                    }
                    else
                    {
                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained for the DataAccessMgr object", enmExceptionType.Critical);
                    }

                }
                catch (Exception exc)
                {
                    // An exception in one write is reported and skips the writes after it.
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, exc, enmExceptionType.Critical);
                }
            }
            else
            {
                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained as arguments", enmExceptionType.Critical);
            }
        }

        /// <summary>
        /// Uninitializes this Manager.
        /// </summary>
        /// <returns>Always true.</returns>
        public bool Uninitialize()
        {
            string strMethod = "Uninitialize";
            // Only reports itself as not implemented and always returns true; no handler is
            // unsubscribed.
            m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Method not implemented", enmExceptionType.Critical);
            return true;
        }
        #endregion

        #region ILocalizable Members
        /// <summary>
        /// Localize the tool to display the language appropriately.
        /// </summary>
        /// <param name="objCultureInfo">Culture Information of the language</param>
        /// <param name="objRM">ResourceManager of the Tool.</param>
        public void Localize(System.Globalization.CultureInfo objCultureInfo, System.Resources.ResourceManager objRM)
        {
            // Both values must be present; otherwise the earlier culture and resource manager are
            // kept.
            if (objCultureInfo != null && objRM != null)
            {
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                // Culture and UI culture are set on the calling thread only.
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }
        #endregion

        #region IHandler Members
        /// <summary>
        /// This is a method defined specifically for plugin to trigger when the framework or user defined events.
        /// </summary>
        /// <param name="sender">Object type.Holds the information about the entityon which the event occured.</param>
        /// <param name="args">Arguements passed by the caller</param>
        public void EventHandler(object sender, EntityEventArgs args)
        {
            string strMethod = "EventHandler";
            // Only reports itself as not implemented; nothing is logged.
            m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Method not implemented", enmExceptionType.Critical); 


        }
        #endregion

        #region IHandler Members
        /// <summary>
        /// Connect to the tool environment
        /// </summary>
        /// <param name="objIToolInfrastructure">Interface for tool infrastructure.</param>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            string strMethod = "Connect";

            if (objIToolInfrastructure != null)
            {
                // All five managers used by this class are fetched here, so Initialize and every
                // handler depend on Connect having run first.
                m_objIToolInfrastructure = objIToolInfrastructure;
                //Intialize the objects for the required toolframework managers.
                m_objIPlugin = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin();
                m_objIToolEvtMgr = m_objIToolInfrastructure.GetIToolEventMgr();
                m_IExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
                m_objIConfigMgr = m_objIToolInfrastructure.GetIConfigMgr();
                // The data access manager may still be null here; the handlers test for that
                // before writing.
                m_objIDataAccessMgr = m_objIToolInfrastructure.GetIDAM();

            }
            else
            {
                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained as argument", enmExceptionType.Critical);
            }
        }
        #endregion

        /// <summary>
        /// Logs the user defined events.
        /// </summary>
        /// <param name="strEventName">
        /// A string containing the name of the event
        /// </param>
        /// <param name="strEntityId">
        /// A string containing the Id of the corresponding entity on which the event is raised
        /// </param>
        /// <param name="strEntityType">
        /// A string containing the type of the corresponding entity on which the event is raised
        /// </param>
        /// <param name="dt">
        /// A variable of type DateTime type indicating the time at which the event is raised
        /// </param>
        /// <returns>
        /// </returns>
        public bool logUserDefinedEvents(string strEventName, string strEntityId, string strEntityType, DateTime dt)
        {
            string strMethod = "logUserDefinedEvents";
            bool blnStatus = false;


            // Checks run in order: storage type, user-level flag, then each string argument; the
            // first failure is reported and false returned. Empty strings pass, since only null is
            // rejected.
            if (m_enmStrDatabaseType != enmProjectStorageType.Null)
            {
                if (m_bIsUserLevEventsRqd)
                {
                    if (!string.Equals(strEventName, null))
                    {
                        if (!string.Equals(strEntityId, null))
                        {
                            if (!string.Equals(strEntityType, null))
                            {
                                try
                                {


                                    // Unlike framework events, this writes straight through the
                                    // data access manager without checking the connection state or
                                    // opening one.
                                    if ((object)m_objIDataAccessMgr != null)
                                    {
                                        m_objIDataAccessMgr.InsertEvent(strEventName, strEntityId, strEntityType, dt); 
                                        // The count is raised and success reported only after the
                                        // insert returns without throwing.
                                        m_iEvtTableCount += 1;
                                        blnStatus = true;
                                    }
                                    else
                                    {
                                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained for the DataAccessMgr object", enmExceptionType.Critical);
                                    }

                                }
                                catch (Exception exc)
                                {
                                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, exc, enmExceptionType.Critical);
                                    blnStatus = false;
                                }
                            }
                            else
                            {
                                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Entity type is a null String", enmExceptionType.Critical);
                                blnStatus = false;
                            }

                        }
                        else
                        {
                            m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Entity Id is a null String", enmExceptionType.Critical);
                            blnStatus = false;
                        }
                    }
                    else
                    {
                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "EventName is a null String", enmExceptionType.Critical);
                        blnStatus = false;
                    }
                }
                else
                {
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "The userlevel events logging feature is not enabled for the tool", enmExceptionType.Critical);
                    blnStatus = false;
                }
            }
            else
            {
                // The message ties a Null storage type to XML file storage, and the event is
                // dropped.
                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Event is not logged since the AuditTrail feature is not enabled for an XML file storage", enmExceptionType.Critical, "No help");
               
                blnStatus = false;
            }
            return blnStatus;
        }

        /// <summary>
        /// Logs the time when the user logon and logoff the tool with the Ids 
        /// </summary>
        /// <param name="sender">
        /// A object type that holds the status of the object raising the arguments
        /// </param>
        /// <param name="args">
        /// A object of type EntityEventArgs that has all the arguments for the events
        /// </param>
        public void LogUseInf(object sender, EntityEventArgs args)
        {
            
            string strMethod = "LogUseInf";
            // Both times start at the default DateTime value and are overwritten by the branch
            // that matches the event.
            DateTime dtLogOnTime=new DateTime();
            DateTime dtLogOffTime=new DateTime();
            if (!object.Equals(args, null))
            {
                // The user id comes from the event arguments and is what the user management rows
                // are stored under.
                string strId = args.UserId;

                if (!string.Equals(args.EventName, null))
                {
                    // Log on only keeps data in memory: the pending flag, user id, log-on time and
                    // a log-off time equal to it; LogFrameworkEvts inserts the row later.
                    // objRefTime keeps the log-on time for the matching log off.
                    if (string.Equals(args.EventName, "LogOnCompleted"))
                    {
                        dtLogOnTime = System.DateTime.Now;
                        objRefTime = dtLogOnTime;
                        dtLogOffTime = dtLogOnTime;
                        try
                        {
                           
                                isLogOnRaised = true;
                                m_objLogOnInfo.strId = strId;
                                m_objLogOnInfo.dtLogOn = dtLogOnTime;
                                m_objLogOnInfo.dtLogOff = dtLogOffTime;
                                // The count is raised at log on even though the row is written
                                // later, by LogFrameworkEvts.
                                m_iUsrMgmtTableCount += 1;
                        
                        }
                        catch (Exception exc)
                        {
                            m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, exc, enmExceptionType.Critical);
                        }
                    }
                    
                    // A separate test rather than an else; an event name can match at most one of
                    // the two.
                    if (string.Equals(args.EventName, "LogOffCompleted"))
                    {
                        dtLogOffTime = System.DateTime.Now;
                        try
                        {
                            if ((object)m_objIDataAccessMgr != null)
                            {

                                // As with framework events, when no connection is open the helper
                                // connects, updates and closes.
                                if (!m_objIDataAccessMgr.GetDBConnectionState())
                                {
                                    OpenCloseEntityDatabaseForUserMgmt(strId, objRefTime, dtLogOffTime, true);
                                }
                                else
                                {
                                    // UpdateUserDetails gets the user id, the log-on time kept in
                                    // objRefTime and the current time as log-off time.
                                    m_objIDataAccessMgr.UpdateUserDetails(strId, objRefTime, dtLogOffTime);
                                }
                                    // Raised again at log off, so one full session adds two to the
                                    // user management count.
                                    m_iUsrMgmtTableCount += 1;
                            }
                            else
                            {
                                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value for the DataAccess Manager", enmExceptionType.Critical);
                            }
                        }
                        catch (Exception exc)
                        {
                            m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, exc, enmExceptionType.Critical);
                        }

                    }

                    
                }
                else
                {
                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained as event Name", enmExceptionType.Critical);
                    return;
                }

            }
            else
            {
                m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Null value obtained as arguments", enmExceptionType.Critical);
            }
        }

        /// <summary>
        /// Finds all the entities that are inserted into the tool till the tool framework raises the CloseFileCompleted event and logs the events raised on them
        /// </summary>
        /// <param name="objEntity">
        /// A variable of type <see cref="Entity"/> that is the root element for an entity tree that is serialised into XML
        /// </param>
        /// <param name="StrEvtName"> 
        /// A string object containing the framework event name, so as to log requisite entity level information 
        /// </param>
        /// <returns>
        /// True = success
        /// False = failure
        /// </returns>
        private bool ExtractEntities(Entity objEntity, string StrEvtName)
        {
            bool blnReturn = false;
            string strMethod = "ExtractEntities";

            // A null entity returns false; any other entity returns true, even when nothing is
            // attached because neither entity nor user-level logging is wanted.
            if (!object.Equals(objEntity, null))
            {
                string strPropEvts = null;

                String[] strTokens;

                // The type code is read from the entity's own property value here and used
                // directly as the key into the rule tables.
                String strEntityTypeCode = objEntity.GetPropertyValue("EntityTypeCode");
                #region User/Entity Events

                // Recursion happens only inside this block, so with both flags off not even the
                // children are visited.
                if ((m_bIsEntityLevEventsRqd) || (m_bIsUserLevEventsRqd))
                {
                    Event eventOnEntityAdded = objEntity.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYADDED);
                    // Entity handlers are added here without a removal first, so each walk over
                    // the same entity adds another subscription; the property and plugin handlers
                    // below are removed first and stay single.
                    eventOnEntityAdded.TFEvent += new TFEvent(LogEntityLevFrmwkEvents);

                    Event eventOnEntityRemoved = objEntity.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYREMOVED);
                    eventOnEntityRemoved.TFEvent += new TFEvent(LogEntityLevFrmwkEvents);

                    Event eventOnEntityInserted = objEntity.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_ENTITYINSERTED);
                    eventOnEntityInserted.TFEvent += new TFEvent(LogEntityLevFrmwkEvents);


                    if (m_bIsEntityLevEventsRqd)
                    {
                        Event eventOnPropValues = objEntity.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_PROPERTYVALUECHANGED);
                        // Removal first keeps exactly one LogPropValueChanges subscription even
                        // when the same entity is walked again.
                        eventOnPropValues.TFEvent -=new TFEvent(LogPropValueChanges);

                        Event eventOnPropValueChanged = objEntity.FrameworkEventCollection.GetEvent(Constants.EVENT_FRAMEWORK_PROPERTYVALUECHANGED);
                        eventOnPropValueChanged.TFEvent +=new TFEvent(LogPropValueChanges);
                    }
                        // EntityAdded rows are written during the walk for types whose rule has
                        // isAddLogged "Yes", except on OpenFileCompleted. Example: on
                        // CreateNewFileCompleted the root and every descendant of a listed type
                        // each get one row.
                        if (m_objStrEntityCode_entEvts != null)
                        {
                            if (m_objStrEntityCode_entEvts.ContainsKey(strEntityTypeCode))
                            {
                                strPropEvts = ((AT_entEvents)m_objStrEntityCode_entEvts[strEntityTypeCode]).isAddLogged;
                                if (((string.Equals(strPropEvts, "Yes"))) && (!(string.Equals(StrEvtName, "OpenFileCompleted"))))
                                {
                                    // The data access manager is not tested here because
                                    // LogFrameworkEvts, which starts this walk, already required
                                    // it to be present.
                                    m_objIDataAccessMgr.InsertEntityFrameworkEvent(objEntity.GetPropertyValue("Id"), objEntity.Name, objEntity.EntityType, "EntityAdded", System.DateTime.Now);
                                    m_iEntityTableCount += 1;
                                }
                            }
                        }
                    // Same token parsing as in LogEntityLevFrmwkEvents: tokens that fail to parse
                    // are reported one by one and the rest are still wired up.
                    if ((m_bIsUserLevEventsRqd) && (m_objStrEntityCode_pluginEntEvts != null))
                    {
                            if (m_objStrEntityCode_pluginEntEvts.ContainsKey(strEntityTypeCode))
                            {
                                    string strPluginEvents;
                                    strPluginEvents = (string)m_objStrEntityCode_pluginEntEvts[strEntityTypeCode];
                                    if (strPluginEvents != null)
                                    {
                                        strTokens = strPluginEvents.Split(',');
                                        // String.Split always returns an array, so this test
                                        // always passes.
                                        if (strTokens != null)
                                        {
                                            for (int ctr = 0; ctr < strTokens.Length; ctr++)
                                            {
                                                try
                                                {
                                                    if (!object.Equals(objEntity.PluginEventCollection.GetEvent(int.Parse(strTokens[ctr])), null))
                                                    {
                                                        Event eventOnPlugin = objEntity.PluginEventCollection.GetEvent(Int32.Parse(strTokens[ctr], CultureInfo.InvariantCulture));
                                                        eventOnPlugin.TFEvent -= new TFEvent(LogEntityLevPluginEvts);

                                                        Event evtOnPluginEvt = objEntity.PluginEventCollection.GetEvent(Int32.Parse(strTokens[ctr], CultureInfo.InvariantCulture));

                                                        evtOnPluginEvt.TFEvent += new TFEvent(LogEntityLevPluginEvts);
                                                    }
                                                }
                                                catch (FormatException fex)
                                                {
                                                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, fex, enmExceptionType.Critical, "Insert proper events code into the AuditTrailRules.rdl");
                                                }

                                            }

                                        }
                                    }
                            }
                        

                    }
                    // Depth-first walk over EntityCollection in order, one nested call per level;
                    // the children's return values are ignored.
                    for (int ctrEntities = 0; ctrEntities < objEntity.EntityCollection.Count; ctrEntities++)
                    {
                        Entity objEntity1 = objEntity.EntityCollection[ctrEntities];

                        ExtractEntities(objEntity1, StrEvtName);
                    }


                }
                #endregion
                blnReturn = true;
            }
            return blnReturn;

        }
       
        /// <summary>
        /// Opens and closes the database at the path returned by the IPlugin.GetDatabaseName method 
        /// </summary>
        /// <param name="strEventName">
        /// A variable of type string returned by the GetActiveDatabaseName method of the ProjectMgr  
        /// </param>
        /// <param name="dtTime">
        /// A variable of DateTime type returned by GetActiveDatabaseName method of the ProjectMgr  
        /// </param>
        /// <param name="blnOpen">
        /// Boolean value to decide whether the database needs to be open or closed
        /// </param>
        /// <returns>
        /// True = success, False = failure.
        /// </returns>
        private bool OpenCloseEntityDatabase(string strEventName, DateTime dtTime, bool blnOpen)
        {
            // Storage type is read again on each call and picks both the file name and the
            // connection string format.
            enmProjectStorageType enumProjectStorageType = m_objIConfigMgr.GetProjectStorageType();
            bool blnFlag = true;
            string strFileName = Constants.EMPTY_STRING;
            string strMethod = " OpenCloseEntityDatabase(string strDBType, bool blnOpen) ";
            // Credentials are fetched through the plugin on each call, with GetDatabaseCredentials
            // called once for the password and once for the username.
            string strPassword = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().GetDatabaseCredentials().Password;
            string strUsername = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().GetDatabaseCredentials().Username;

            // Only Access and SQL Server storage are handled; any other type is reported and false
            // returned.
            if (enmProjectStorageType.MsAccessDatabase == enumProjectStorageType)
            {
                strFileName = "Tool_MasterDB.mdb";
            }

            else if (enmProjectStorageType.MsSqlServerDatabase == enumProjectStorageType)
            {
                strFileName = "Tool_MasterDB.mdf";
            }
            else
            {
                blnFlag = false;

                m_IExceptionMgr.HandleInfo(m_objIToolInfrastructure.GetIConfigMgr().GetExceptionInfo().strLogFilePath, strMethod, "Database type is not supported. (" + strFileName + ")", enmExceptionType.Critical, Constants.EMPTY_STRING);

            }

            if (blnFlag)
            {
                if (enmProjectStorageType.MsAccessDatabase == enumProjectStorageType)
                {
                    // With blnOpen false nothing is done and true is returned; both callers in
                    // this class pass true.
                    if (blnOpen)
                    {
                        try
                        {
                            // Access needs only a non-empty password, while the SQL Server branch
                            // needs both username and password.
                            if (strPassword != null && strPassword != Constants.EMPTY_STRING)
                            {
                                // strDBPath comes from the last create, open or save-as event;
                                // when it is missing the case is reported and the method still
                                // returns true.
                                if (strDBPath != null && strDBPath != Constants.EMPTY_STRING)
                                {
                                    // Opens a connection, inserts the one event with empty entity
                                    // id and type, then closes it, so the connection is closed
                                    // again after a normal run.
                                    m_objIDataAccessMgr.OpenDBConnection(BuildAccessConnectionString(strDBPath, strPassword));

                                    m_objIDataAccessMgr.InsertEvent(strEventName, "", "", dtTime);

                                    m_objIDataAccessMgr.CloseDBConnection();
                                }
                                else
                                {
                                    if (m_IExceptionMgr != null)
                                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "No database opened to log" + strEventName + "event", enmExceptionType.Critical);
                                }
                            }
                            else
                            {
                                if (m_IExceptionMgr != null)
                                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Invalid password", enmExceptionType.Critical);
                            }

                        }
                        catch (Exception exp)
                        {
                            // Any exception in the open, insert or close sequence is reported and
                            // turns the result false.
                            blnFlag = false;
                            m_IExceptionMgr.HandleInfo(m_objIToolInfrastructure.GetIConfigMgr().GetExceptionInfo().strLogFilePath, strMethod, exp, enmExceptionType.Critical, Constants.EMPTY_STRING);
                        }
                    }
                }

                else if (enmProjectStorageType.MsSqlServerDatabase == enumProjectStorageType)
                {
                    if (blnOpen)
                    {
                        try
                        {
                            // SQL Server logins need both a username and a password; if either is
                            // missing, nothing is opened.
                            if (strUsername != null && strUsername != Constants.EMPTY_STRING && strPassword != null && strPassword != Constants.EMPTY_STRING)
                            {
                                if (strDBPath != null && strDBPath != Constants.EMPTY_STRING)
                                {
                                    // Same open, insert, close sequence as the Access branch,
                                    // using the attached-file connection string.
                                    m_objIDataAccessMgr.OpenDBConnection(BuildSqlServerConnectionString(strDBPath, strUsername, strPassword));

                                    m_objIDataAccessMgr.InsertEvent(strEventName, "", "", dtTime);

                                    m_objIDataAccessMgr.CloseDBConnection();
                                }
                                else
                                {
                                    if (m_IExceptionMgr != null)
                                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "No database opened to log" + strEventName + "event", enmExceptionType.Critical);
                                }
                            }
                            else
                            {
                                if (m_IExceptionMgr != null)
                                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Invalid password or Username", enmExceptionType.Critical);
                            }

                        }
                        catch (Exception exp)
                        {
                            blnFlag = false;
                            m_IExceptionMgr.HandleInfo(m_objIToolInfrastructure.GetIConfigMgr().GetExceptionInfo().strLogFilePath, strMethod, exp, enmExceptionType.Critical, Constants.EMPTY_STRING);
                        }
                    }
                }
            }
            return blnFlag;
        }

        /// <summary>
        /// Opens and closes the database at the path returned by the IPlugin.GetDatabaseName method 
        /// </summary>
        /// <param name="strUserId">
        /// The userID 
        /// </param>
        /// <param name="dtLogonTime">
        ///  A variable of type DateTime for storing the logon time
        /// </param>
        /// <param name="dtLogoffTime">
        ///  A variable of type DateTime for storing the logoff time
        /// </param>
        /// <param name="blnOpen">
        /// Boolean value to decide whether the database needs to be open or closed
        /// </param>
        /// <returns>
        /// True = success, False = failure.
        /// </returns>
        private bool OpenCloseEntityDatabaseForUserMgmt(string strUserId, DateTime dtLogonTime, DateTime dtLogoffTime, bool blnOpen)
        {
            // Same structure as OpenCloseEntityDatabase, but its one write is the
            // UpdateUserDetails call for a log off.
            enmProjectStorageType enumProjectStorageType = m_objIConfigMgr.GetProjectStorageType();
            bool blnFlag = true;
            string strFileName = Constants.EMPTY_STRING;
            string strMethod = " OpenCloseEntityDatabase(string strDBType, bool blnOpen) ";

            // Credentials are fetched through the plugin on each call, as in
            // OpenCloseEntityDatabase.
            string strPassword = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().GetDatabaseCredentials().Password;
            string strUsername = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin().GetDatabaseCredentials().Username;

            if (enmProjectStorageType.MsAccessDatabase == enumProjectStorageType)
            {
                strFileName = "Tool_MasterDB.mdb";
            }

            else if (enmProjectStorageType.MsSqlServerDatabase == enumProjectStorageType)
            {
                strFileName = "Tool_MasterDB.mdf";
            }
            else
            {
                blnFlag = false;

                m_IExceptionMgr.HandleInfo(m_objIToolInfrastructure.GetIConfigMgr().GetExceptionInfo().strLogFilePath, strMethod, "Database type is not supported. (" + strFileName + ")", enmExceptionType.Critical, Constants.EMPTY_STRING);

            }

            if (blnFlag)
            {
                if (enmProjectStorageType.MsAccessDatabase == enumProjectStorageType)
                {
                    if (blnOpen)
                    {
                        try
                        {
                            if (strPassword != null && strPassword != Constants.EMPTY_STRING)
                            {
                                if (strDBPath != null && strDBPath != Constants.EMPTY_STRING)
                                {
                                    // Opens, updates the user row with the log-on and log-off
                                    // times, then closes, so no connection stays open after a
                                    // normal run.
                                    m_objIDataAccessMgr.OpenDBConnection(BuildAccessConnectionString(strDBPath, strPassword));

                                    m_objIDataAccessMgr.UpdateUserDetails(strUserId, dtLogonTime, dtLogoffTime);

                                    m_objIDataAccessMgr.CloseDBConnection();
                                }
                                else
                                {
                                    if (m_IExceptionMgr != null)
                                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "No database opened to log usermanagement event", enmExceptionType.Critical);
                                }
                            }
                            else
                            {
                                if (m_IExceptionMgr != null)
                                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Invalid password or Username", enmExceptionType.Critical);
                            }

                        }
                        catch (Exception exp)
                        {
                            // Any exception in the sequence is reported and makes the result
                            // false.
                            blnFlag = false;
                            m_IExceptionMgr.HandleInfo(m_objIToolInfrastructure.GetIConfigMgr().GetExceptionInfo().strLogFilePath, strMethod, exp, enmExceptionType.Critical, Constants.EMPTY_STRING);
                        }
                    }
                }
                else if (enmProjectStorageType.MsSqlServerDatabase == enumProjectStorageType)
                {
                    if (blnOpen)
                    {
                        try
                        {
                            if (strUsername != null && strUsername != Constants.EMPTY_STRING && strPassword != null && strPassword != Constants.EMPTY_STRING)
                            {



                                if (strDBPath != null && strDBPath != Constants.EMPTY_STRING)
                                {


                                    // SQL Server variant of the same open, update, close sequence.
                                    m_objIDataAccessMgr.OpenDBConnection(BuildSqlServerConnectionString(strDBPath, strUsername, strPassword));

                                    m_objIDataAccessMgr.UpdateUserDetails(strUserId, dtLogonTime, dtLogoffTime);

                                    m_objIDataAccessMgr.CloseDBConnection();

                                }
                                else
                                {
                                    if (m_IExceptionMgr != null)
                                        m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "No database opened to log user management event", enmExceptionType.Critical);

                                }
                            }
                            else
                            {
                                if (m_IExceptionMgr != null)
                                    m_IExceptionMgr.HandleInfo(m_StrFileName, strMethod, "Invalid password or Username", enmExceptionType.Critical);
                            }

                        }
                        catch (Exception exp)
                        {
                            // Any exception is reported and makes the result false, as in the
                            // Access branch.
                            blnFlag = false;
                            m_IExceptionMgr.HandleInfo(m_objIToolInfrastructure.GetIConfigMgr().GetExceptionInfo().strLogFilePath, strMethod, exp, enmExceptionType.Critical, Constants.EMPTY_STRING);
                        }
                    }
                }
            }
            return blnFlag;
        }

        /// <summary>
        /// Builds the connection string for a password protected MS Access database.
        /// </summary>
        private static string BuildAccessConnectionString(string strDatabasePath, string strPassword)
        {
            // The builder quotes each value as needed, so a path or password holding semicolons or
            // quotes stays one value instead of breaking the string.
            OleDbConnectionStringBuilder objBuilder = new OleDbConnectionStringBuilder();
            // Jet 4.0 OLE DB provider, used for Access .mdb files.
            objBuilder.Provider = "Microsoft.Jet.OLEDB.4.0";
            objBuilder.DataSource = strDatabasePath;
            // The Access database password goes under the Jet-specific key, not under the generic
            // Password key.
            objBuilder["Jet OLEDB:Database Password"] = strPassword;
            return objBuilder.ConnectionString;
        }

        /// <summary>
        /// Builds the connection string for an attached SQL Server Express database file.
        /// </summary>
        private static string BuildSqlServerConnectionString(string strDatabasePath, string strUsername, string strPassword)
        {
            // SqlConnectionStringBuilder quotes values as needed, so user name, password and path
            // cannot run into other settings.
            SqlConnectionStringBuilder objBuilder = new SqlConnectionStringBuilder();
            // ".\\SQLEXPRESS" is the SQLEXPRESS instance on the local machine.
            objBuilder.DataSource = ".\\SQLEXPRESS";
            // AttachDBFilename has the server attach the database file at the given path when
            // connecting.
            objBuilder.AttachDBFilename = strDatabasePath;
            // SQL Server authentication with the given login instead of Windows authentication.
            objBuilder.IntegratedSecurity = false;
            objBuilder.UserID = strUsername;
            objBuilder.Password = strPassword;
            return objBuilder.ConnectionString;
        }
    }
}
