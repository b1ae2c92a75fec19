/*
 * Opens a help file for the tool at a named topic, at its contents, or in answer to a help request
 * on a window. Connect must run first: it caches the exception manager, main frame, the plugin
 * container's managers, the configured help file path and the topic index for each command, and
 * the other methods read only those fields. Localize stores the resource manager that the
 * parameterless ShowHelp uses for its not-found message. HelpRequestedHandler picks a topic from
 * the active view's selected entity by asking the rules manager for that entity type's HelpId, and
 * otherwise falls back to the contents page.
 */
using System;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Data;


namespace ToolFramework
{
    //Desc : clas HelpMgr for showing help


    class HelpMgr : IHelpMgr, IMgr, ILocalizable, IHandler
    {
        /// 
        /// Culture object
        /// 
        private CultureInfo m_objCultureInfo;


        /// 
        /// Resource Manager
        /// 
        private ResourceManager m_objRM;


        /// 
        /// Name of this file - for exception handling
        /// 
        private string m_strFileName = "HelpMgr.cs";

        /// <summary>
        /// The path and topic indexes hold Constants.EMPTY_STRING until Connect copies the
        /// configured values over them.
        /// </summary>
        private string m_strHelpFilePath = Constants.EMPTY_STRING;
        private string m_strOpenHelpIndex = Constants.EMPTY_STRING;
        private string m_strFindHelpIndex = Constants.EMPTY_STRING;
        private string m_strLoginHelpIndex = Constants.EMPTY_STRING;
        private string m_strNewHelpIndex = Constants.EMPTY_STRING;
        private string m_strSaveHelpIndex = Constants.EMPTY_STRING;
        private string m_strZoomHelpIndex = Constants.EMPTY_STRING;

        /// 
        /// Tool Infrastructure
        /// 
        private IToolInfrastructure m_objIToolInfrastructure;


        /// 
        /// PluginContainer
        /// 
        private IPluginContainer m_objIPluginContainer;


        /// 
        /// Entity Manager
        /// 
        private IEntityMgr m_objIEntityMgr;


        /// 
        /// Project Manager
        /// 
        private IProjectMgr m_objIProjectMgr;


        /// 
        /// Rules Manager
        /// 
        private IRuleMgr m_objIRulesMgr;


        /// 
        /// Main Frame
        /// 
        private IMainFrame m_objIMainFrame;


        /// 
        /// View Manager
        /// 
        private IViewMgr m_objViewMgr;


        /// 
        /// RulesMgr for retrieving property from rules based on current entity code
        /// 
        private IRuleMgr m_objRulesMgr = null;


        /// 
        /// MenuMgr
        /// 
        private IMenuMgr m_objIMenuMgr;


        /// 
        /// Exception Manager for handling exceptions thrown
        /// 
        private IExceptionMgr m_objIExceptionMgr;

        /// <summary>
        /// Does no setup; the fields are filled by Connect, which needs the tool infrastructure.
        /// </summary>
        public HelpMgr()
        {
        }


        /// <summary>
        /// Entity events are accepted but ignored; help depends only on the context read when help
        /// is requested.
        /// </summary>
        public void EventHandler(Object sender, EntityEventArgs args)
        {

        }


        /// 
        /// Initializes this instance.
        /// 
        /// true / false
        public bool Initialize()
        {
            //Defining strFunctionName for exception handling
            const string strFunctionName = "Initialize";

            // Does no work, so readiness depends on Connect having run.
            return true;
        }


        /// <summary>
        /// Order matters here: the exception manager and main frame are read before anything can
        /// fail, the plugin container must be fetched before the entity, rules, project and view
        /// managers come from it, and the menu manager comes from the main frame. A null argument
        /// or any null manager along the chain throws here, since nothing is checked.
        /// </summary>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
            m_objIExceptionMgr = objIToolInfrastructure.GetIExceptionMgr();
            m_objIMainFrame = objIToolInfrastructure.GetIMainFrame();
            m_objIPluginContainer = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer();
            m_objIEntityMgr = m_objIPluginContainer.GetIEntityMgr();
            m_objIRulesMgr = m_objIPluginContainer.GetIRulesMgr();
            m_objIProjectMgr = m_objIPluginContainer.GetIProjectMgr();
            m_objViewMgr = m_objIPluginContainer.GetIViewMgr();
            m_objRulesMgr = m_objIPluginContainer.GetIRulesMgr();
            m_objIMenuMgr = m_objIMainFrame.GetIMenuMgr();
            // GetHelpInfo is called once for each field, and each call copies one member, so the
            // path and the six indexes all come from the config manager's help info.
            m_strHelpFilePath = m_objIToolInfrastructure.GetIConfigMgr().GetHelpInfo().strHelpFilePath;
            m_strOpenHelpIndex = m_objIToolInfrastructure.GetIConfigMgr().GetHelpInfo().strOpenHelpIndex;
            m_strFindHelpIndex = m_objIToolInfrastructure.GetIConfigMgr().GetHelpInfo().strFindHelpIndex;
            m_strLoginHelpIndex = m_objIToolInfrastructure.GetIConfigMgr().GetHelpInfo().strLoginHelpIndex;
            m_strNewHelpIndex = m_objIToolInfrastructure.GetIConfigMgr().GetHelpInfo().strNewHelpIndex;
            m_strSaveHelpIndex = m_objIToolInfrastructure.GetIConfigMgr().GetHelpInfo().strSaveHelpIndex;
            m_strZoomHelpIndex = m_objIToolInfrastructure.GetIConfigMgr().GetHelpInfo().strZoomHelpIndex;
        }
        /// <summary>
        /// These getters return the values cached in Connect and do not read the config again, so
        /// later config changes are not picked up.
        /// </summary>
        public string GetOpenHelpIndex()
        {
            return m_strOpenHelpIndex;
        }
        public string GetSaveHelpIndex()
        {
            return m_strSaveHelpIndex;
        }
        public string GetZoomHelpIndex()
        {
            return m_strZoomHelpIndex;
        }
        public string GetLoginHelpIndex()
        {
            return m_strLoginHelpIndex;
        }
        public string GetFindHelpIndex()
        {
            return m_strFindHelpIndex;
        }
        public string GetNewHelpIndex()
        {
            return m_strNewHelpIndex;
        }

        /// 
        /// Localizes the specified obj culture info.
        /// 
        /// The obj culture info.
        /// The obj RM.
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            //take care of null
            if (objCultureInfo != null && objRM != null)
            {
                // Both values are stored only when neither is null, so a call with a null argument
                // keeps the earlier culture and resource manager.
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;

                // The UI culture is set to the same culture, so resource lookups and formatting on
                // this thread match the chosen language.
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                Thread.CurrentThread.CurrentUICulture = Thread.CurrentThread.CurrentCulture;
            }
        }
        /// Name		 : GetHelpfilePath
        /// Description : To get help file path.
        /// 
        /// strHelpfilePath
        /// 
        public string GetHelpfilePath()
        {
            // This returns the path read in Connect, which may be empty or point to a missing
            // file; ShowHelp checks whether the file exists.
            return m_strHelpFilePath;
        }
        /// 
        /// Shows the help file at the given topic
        /// 
        /// true or false
        public bool ShowHelp(string strHelpIndex)
        {
            bool blnSucess = false;
            const string strFunctionName = "Initialize";

            try
            {
                // With a null path nothing is shown and nothing is reported.
                if (m_strHelpFilePath != null)
                {
                    if (System.IO.File.Exists(m_strHelpFilePath))
                    {
                        // The main frame is cast to Control to act as the parent of the help
                        // window; if it is not a Control, the cast throws and the catch block
                        // reports it.
                        Help.ShowHelp((Control)m_objIMainFrame, m_strHelpFilePath, HelpNavigator.Topic, strHelpIndex);
                    }
                    else
                    {
                        // A missing file is reported as information rather than thrown, so the
                        // caller carries on.
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "Help File not Found", enmExceptionType.INFORMATION, "", "warning");
                    }
                }

            }
            catch (Exception objException)
            {
                // Any failure, such as a bad cast or a help viewer error, is passed to the
                // exception manager as a warning instead of reaching the caller.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, objException, enmExceptionType.WARNING, Constants.EMPTY_STRING);
            }
            return blnSucess;
        }
        /// 
        /// Shows the table of contents of the help file
        /// 
        /// true or false
        public bool ShowHelp()
        {
            bool blnSucess = false;
            //Defining strFunctionName for exception handling
            const string strFunctionName = "Initialize";

            try
            {
                // A null path and a missing file are handled the same way: a warning that points
                // to the config file, then a localized HELP_NOT_FOUND message.
                if (m_strHelpFilePath != null)
                {
                    if (System.IO.File.Exists(m_strHelpFilePath))
                    {
                        // Opens the contents as HelpNavigator.TableOfContents does; Mono's Help runs its
                        // viewer (MONO_HELP_VIEWER) for this form only.
                        Help.ShowHelp((Control)m_objIMainFrame, m_strHelpFilePath);
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "Help File not Found", enmExceptionType.WARNING, "Check Config File");
                        // The message text comes from the resource manager stored by Localize, so
                        // Localize must have run with a non-null manager before this point.
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, m_objRM.GetString("HELP_NOT_FOUND"), enmExceptionType.INFORMATION, "");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, "Help File not Found", enmExceptionType.WARNING, "Check Config File");
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, m_objRM.GetString("HELP_NOT_FOUND"), enmExceptionType.INFORMATION, "");
                }
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, objException, enmExceptionType.WARNING, Constants.EMPTY_STRING);
            }
            return blnSucess;
        }


        /// 
        /// Executes the test script
        /// 
        public void ExecuteTest()
        {
        }


        /// 
        /// Uninitializes this instance.
        /// 
        /// true / false
        public bool Uninitialize()
        {
            // Releases nothing; the cached managers stay referenced.
            return true;
        }




        public void HelpRequestedHandler(Object sender, HelpEventArgs args)
        {
            // Only help requests raised by a CustomWindow are handled; anything else returns
            // without showing help.
            if (sender == null || !(sender is CustomWindow)) return;

            CustomWindow objCustomWindow = (CustomWindow)sender;

            // The active window of the document manager, not the sender, supplies the entity
            // context, so help follows the current document selection.
            IView objIView = m_objIMainFrame.GetIDocumentMgr().GetActiveWindow();
            if (objIView == null) return;

            EntityEventArgs objEntityEventArgs = objIView.GetContext();

            //no context of entity
            if (objEntityEventArgs == null)
            {
                // Without an entity context, only the contents page is shown, and only when the
                // file exists; nothing is reported otherwise.
                if (File.Exists(m_strHelpFilePath))
                {
                    if (string.IsNullOrEmpty(objCustomWindow.HelpId))
                    {
                        Help.ShowHelp(objCustomWindow, m_strHelpFilePath,
                            HelpNavigator.TableOfContents, objCustomWindow.HelpId);
                    }
                    else
                    {
                        Help.ShowHelp(objCustomWindow, m_strHelpFilePath, HelpNavigator.TableOfContents, null);
                    }
                }
                return;
            }

            Entity objEntity = null;

            // One entity is chosen: the event entity for a single selection, or the only item of a
            // multiple selection. For example, a multiple selection of three entities gets the
            // contents page, while a multiple selection of one is treated like a single selection.
            if (!objEntityEventArgs.MultipleSelection)
            {
                objEntity = objEntityEventArgs.EntityOnEvent;
            }
            else if (objEntityEventArgs.EntitiesOnEvent.Count == 1)
            {
                objEntity = objEntityEventArgs.EntitiesOnEvent[0];
            }
            else
            {
                if (File.Exists(m_strHelpFilePath))
                {
                    if (string.IsNullOrEmpty(objCustomWindow.HelpId))
                    {
                        Help.ShowHelp(objCustomWindow, m_strHelpFilePath,
                           HelpNavigator.TableOfContents, objCustomWindow.HelpId);
                        return;
                    }

                    Help.ShowHelp(objCustomWindow, m_strHelpFilePath, HelpNavigator.TableOfContents, null);
                }

                return;
            }

            // When the help file is missing, the handler returns without showing or reporting
            // anything.
            if (File.Exists(m_strHelpFilePath))
            {
                if (objEntity != null)
                {
                    // The rules manager looks up the HelpId property by the entity's type code, so
                    // every entity of one type opens the same topic.
                    string strHelpId = m_objIRulesMgr.GetPropertyValue(objEntity.EntityTypeCode, "HelpId");
                    if (!string.IsNullOrEmpty(strHelpId))
                    {
                        // A non-empty HelpId opens that topic directly; an empty or null one falls
                        // through to the contents page.
                        Help.ShowHelp(objCustomWindow, m_strHelpFilePath, HelpNavigator.Topic, strHelpId);
                        return;
                    }
                    Help.ShowHelp(objCustomWindow, m_strHelpFilePath, HelpNavigator.TableOfContents, null);
                    return;
                }
                // This covers a single selection whose event entity is null: the contents page is
                // shown.
                Help.ShowHelp(objCustomWindow, m_strHelpFilePath, HelpNavigator.TableOfContents, null);
                return;
            }
        }
    }
}
