using System;
using System.IO;
using System.Text;
using System.Resources;
using System.Globalization;
using System.Data;
using System.Threading;
using System.Collections;
using System.Reflection;
using Microsoft.Win32;


namespace ToolFramework 
{
    /// <summary>
    /// This is the main interface through which the Plugin dll can 
    /// communicate back with the framework. If the framework objlib dll is upated,
    /// then the Interface should also be updated with relevant properties/methods
    /// </summary>
    public class PluginContainer :  IPluginContainer
	{

		/// <summary>
		/// Holds the add-in instance only after Check_UpdateDllFiles has created it and confirmed
		/// it is an IPlugin; it stays null if loading failed.
		/// </summary>
		private IPlugin m_objIPlugin = null;
		private IToolInfrastructure m_objIToolInfrastructure = null;
		private IVersionMgr m_objIVersionMgr = null;
		private IViewMgr m_objIViewMgr = null;
		private ITemplateMgr m_objITemplateMgr = null;
		private IEntityMgr m_objIEntityMgr = null;
		private IRuleMgr m_objIRuleMgr = null;
		private IProjectMgr m_objIProjectMgr = null;
		private IMainFrame m_objIMainFrame = null;
		private ILicenseMgr m_objILicenseMgr = null;
		private IUserMgr m_objIUserMgr = null;
		private IAuditTrailMgr m_objIAuditTrail = null;
		private IExceptionMgr m_objIExceptionMgr = null;
		private IConfigMgr m_objIConfigMgr = null;
		private CultureInfo m_objCultureInfo = null;
		private ResourceManager m_objRM = null;
		private Version m_objPluginVersion = null;
		private ArrayList m_objEntityList = new ArrayList();
		private Hashtable m_objLibraryTable = new Hashtable();
		private string m_strPluginName = null;
		private string m_strPluginAssemblyPath = null;
		private string m_strPluginNamespace = null;
		private string m_strFileName = null;


		/// <summary>
		/// Property used to Get or Set Plugin Name.
		/// </summary>
		public string PluginName
		{
			get
			{
				return m_strPluginName;
			}
			set
			{
				m_strPluginName = value;
			}
		}

		/// <summary>
		/// Property used to Get or Set Plugin Namespace.
		/// </summary>
		public string PluginNamespace
		{
			get
			{
				return m_strPluginNamespace;
			}
			set
			{
				m_strPluginNamespace = value;
			}
		}


        #region Constructor
		/// <summary>
		/// This is the default constructor
		/// Always assign the Filename to the strFileName member variable
		/// </summary>
		public PluginContainer()
		{
			// This name is passed as the source file to every HandleInfo call made by this class.
			m_strFileName = "PluginContainer.cs";
			// Instantiation of various Mgrs to handle subsequent set/get calls 
			m_objIEntityMgr = new EntityMgr();
			// These managers are created here rather than taken from the infrastructure, so the
			// getters below return them even before Connect or Initialize has run.
			m_objIViewMgr = new ViewMgr();
			m_objIRuleMgr = new RuleMgr();
			m_objITemplateMgr = new TemplateMgr();
			m_objIProjectMgr = new ProjectMgr();
		}
		#endregion


		#region IMgr Implementation
		/// <summary>
		/// This method will be called by the MainFrame in turn
		/// to initialize the plugin. This will internally have all the
		/// initialization logic required for the Framework
		/// </summary>
		/// <returns>
		/// Boolean value indicating successful or unsuccessful operation
		/// </returns>
		public bool Initialize() 
		{
			// Each step runs only if the step before it succeeded, and the first failure is
			// reported once. Its false result is what this method returns, and no later manager is
			// connected or initialized.
			bool blnSuccess = true;
			string strMethodName = "Initialize";

			//Step 0: Check the Update Dll files
			blnSuccess = Check_UpdateDllFiles();
            if (blnSuccess)
            {
                // m_objIVersionMgr is assigned in Connect, so Connect must be called before
                // Initialize or this line throws a null reference.
                blnSuccess = m_objIVersionMgr.Initialize();
                if (blnSuccess)
                {
                    //Step 1: Connect to infrastructure and initialize Rules Mgr 
                    m_objIRuleMgr.Connect(m_objIToolInfrastructure);
                    m_objIRuleMgr.Localize(m_objCultureInfo, m_objRM);
					blnSuccess = m_objIRuleMgr.Initialize();

					if (blnSuccess) 
					{
						//Step 2: Connect to infrastructure and initialize Entity Mgr
						m_objIEntityMgr.Connect(m_objIToolInfrastructure);
						m_objIEntityMgr.Localize(m_objCultureInfo, m_objRM);
						blnSuccess = m_objIEntityMgr.Initialize();

						if (blnSuccess)
						{
							//Step 3: Connect to infrastructure and initialize View Mgr
							m_objIViewMgr.Connect(m_objIToolInfrastructure);
							m_objIViewMgr.Localize(m_objCultureInfo, m_objRM);
							blnSuccess = m_objIViewMgr.Initialize();

                            if (blnSuccess)
                            {

                                //Step 4: Connect to infrastructure and localize Template Mgr
                                m_objITemplateMgr.Connect(m_objIToolInfrastructure);
                                // The template manager is connected and localized, but Initialize
                                // is never called on it, so its success has no effect on startup.
                                m_objITemplateMgr.Localize(m_objCultureInfo, m_objRM);

                                //Step 8: Connect to infrastructure and initialize Project Mgr
                                m_objIProjectMgr.Connect(m_objIToolInfrastructure);
                                m_objIProjectMgr.Localize(m_objCultureInfo, m_objRM);
                                // The project manager is brought up before the main frame, so the
                                // frame can rely on projects already being initialized.
                                blnSuccess = m_objIProjectMgr.Initialize();

                                if (blnSuccess)
                                {
                                    //Step 9: Connect to infrastructure and initialize Frame
                                    m_objIMainFrame.Connect(m_objIToolInfrastructure);
                                    m_objIMainFrame.Localize(m_objCultureInfo, m_objRM);
                                    blnSuccess = m_objIMainFrame.Initialize();

                                    if (blnSuccess) 
                                    {
                                        //Step 10: Load Plugin.
                                        blnSuccess = LoadPlugin();

                                        if (blnSuccess)
                                        {
                                            // These start as null and keep that value if
                                            // GetLicenseInfo leaves any of them unset. The license
                                            // manager then receives null for that value.
                                            string strCopyRightMatter = null;
                                            string strPluginID = null;
                                            string strCompanyName = null;

                                            //Step 11: Get the copyrightmatter from the plugin
                                            m_objIPlugin.GetLicenseInfo(
                                                ref strCopyRightMatter,
                                                ref strPluginID,
                                                ref strCompanyName);

                                            //Step 12: Connect to infrastructure and the initialize the License Mgr
                                            m_objILicenseMgr.Connect(m_objIToolInfrastructure,
                                                strCopyRightMatter,
                                                strPluginID,
                                                strCompanyName);
                                            m_objILicenseMgr.Localize(m_objCultureInfo, m_objRM);
                                            blnSuccess = m_objILicenseMgr.Initialize();	

                                            if (blnSuccess) 
                                            {
                                                //Step 13: Connect to infrastructure and the initialize the 
                                                // Audit Trail Mgr
                                                m_objIAuditTrail.Connect(m_objIToolInfrastructure);
                                                m_objIAuditTrail.Localize(m_objCultureInfo, m_objRM);
                                                blnSuccess = m_objIAuditTrail.Initialize();

                                                if (blnSuccess) 
                                                {
                                                    //Step 15: Show the main frame
                                                    blnSuccess = m_objIMainFrame.ShowMainFrame();
                                                }
                                                else {
                                                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
                                                        "Audit Trail Could Not Initialize", 
                                                        enmExceptionType.Data,
                                                        Constants.EMPTY_STRING, "warning");
                                                }
                                            }
                                            else {
                                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
                                                    "LicenseMgr Could Not Initialize", 
                                                    enmExceptionType.Data,
                                                    Constants.EMPTY_STRING, "warning");
                                            }
                                        }
                                        else {
                                            // Unlike the other branches, this report passes no
                                            // "warning" argument.
                                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
                                                "Plugin Could Not Initialize", 
                                                enmExceptionType.Data,
                                                Constants.EMPTY_STRING);
                                        }
                                    }
                                    else 
                                    {
                                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
                                            "MainFrame Could Not Initialize", 
                                            enmExceptionType.Data,
                                            Constants.EMPTY_STRING, "warning");
                                    }
                                }
                                else 
                                {
                                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
                                        "ProjectMgr Could Not Initialize", 
                                        enmExceptionType.Data,
                                        Constants.EMPTY_STRING, "warning");
                                }
                            }
                            else
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
                                        "ViewMgr Could Not Initialize",
                                        enmExceptionType.Data,
                                        Constants.EMPTY_STRING, "warning");
                            }
						}
						else 
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
								"EntityMgr Could Not Initialize", 
								enmExceptionType.Data,
								Constants.EMPTY_STRING, "warning");
						}

					}
					else 
					{
						m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
							"RuleMgr Could Not Initialize", 
							enmExceptionType.Data,
							Constants.EMPTY_STRING, "warning");
					}
				}
                else
                {
					m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
						"VersionMgr Could Not Initialize", 
						enmExceptionType.Data,
						Constants.EMPTY_STRING, "warning");
                }
			}
			else
            {
				// Reached when Check_UpdateDllFiles fails, meaning the add-in assembly was never
				// loaded or instantiated.
				m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
					"PlugIn Could Not Load", 
					enmExceptionType.Data,
					Constants.EMPTY_STRING, "warning");
            }
			return blnSuccess;
		}


		
		/// <summary>
		/// This method will be called by the MainFrame in turn
		/// to end the plugin. 
		/// </summary>
		/// <returns>
		/// Boolean value indicating successful or unsuccessful operation
		/// </returns>
		public bool Uninitialize()
		{
            // This returns true even if the add-in was never loaded. Only the add-in is told to
            // uninitialize; the managers are not.
            bool blnSuccess = false;

			if (m_objIPlugin != null) 
			{
				m_objIPlugin.Uninitialize();
			}
            blnSuccess = true;

            return blnSuccess;
		}


		/// <summary>
		/// This method will be called by the MainFrame to set the
		/// localization/language for the plugin and its sub components
		/// </summary>
		/// <param name="objCultureInfo">
		/// Instance of the Culture Info class that gives information about the
		/// localization/language to be set
		/// </param>
		/// <param name="objRM">
		/// Instance of the Resource Manager class.
		/// </param>
		public void Localize(CultureInfo objCultureInfo,ResourceManager objRM)
		{
			// If either argument is null, the call is ignored and the previous culture and
			// resources are kept. The later resource lookups depend on m_objRM not being null.
			if (objRM != null && objCultureInfo != null)
			{
				m_objRM = objRM;
				m_objCultureInfo = objCultureInfo;

				// Set the current threads culture info that is consumed by all the 
				// forms used by this plugin
				System.Threading.Thread.CurrentThread.CurrentCulture = 
					m_objCultureInfo;
				System.Threading.Thread.CurrentThread.CurrentUICulture = 
					m_objCultureInfo;
			}
		}

		
		/// <summary>
		/// This method is used to execute the Test cases on 
		/// plugin/plugin components.
		/// Usage is to call this method when required by test.
		/// </summary>
		public void ExecuteTest()
		{
		}

        #endregion


		#region IHandler Implementation
		/// <summary>
		/// This method is called by the Event Mgr in turn to execute 
		/// the action as specified.
		/// </summary>
		/// <param name="sender">Object that raised the event</param>
		/// <param name="args">Instance of the EntityEventArgs class containing the
		/// action to execute.
		/// </param>
		public void EventHandler(object sender,EntityEventArgs args)
		{
		}
		#endregion

		/// <summary>
		/// If the argument is null, nothing is assigned. Initialize then fails with a null
		/// reference on the config, version or exception managers.
		/// </summary>
		public void Connect(IToolInfrastructure objIToolInfrastructure)
		{
			if (objIToolInfrastructure != null)
			{
				//Step 0: Get the exception and config mgr from the infrastructure
				m_objIToolInfrastructure = objIToolInfrastructure;
				m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
				m_objIConfigMgr = m_objIToolInfrastructure.GetIConfigMgr();

				//Step 1: Get the Plugin Name from the ConfigInfo
				m_strPluginName = m_objIConfigMgr.GetPluginName();
				
				m_objIVersionMgr = m_objIToolInfrastructure.GetIVersionMgr();
				m_objIMainFrame = m_objIToolInfrastructure.GetIMainFrame();
				m_objILicenseMgr = m_objIToolInfrastructure.GetILicenseMgr();
				m_objIUserMgr = m_objIToolInfrastructure.GetIUserMgr();
				m_objIAuditTrail = m_objIToolInfrastructure.GetIAuditTrailMgr();
			}
		}

		public IEntityMgr GetIEntityMgr()
		{
			return m_objIEntityMgr;
		}

		public ITemplateMgr GetITemplateMgr()
		{
			return m_objITemplateMgr;
		}

		public IViewMgr GetIViewMgr()
		{
			return m_objIViewMgr;
		}

		public IProjectMgr GetIProjectMgr()
		{
			return m_objIProjectMgr;
		}

		public IPlugin GetIPlugin()
		{
			return m_objIPlugin;
		}

		public Version GetPluginVersion()
		{
			return m_objPluginVersion;
		}

		public IRuleMgr GetIRulesMgr()
		{
			return m_objIRuleMgr;
		}

		/// <summary>
		/// This returns the same add-in instance as GetIPlugin, seen through its IHandler
		/// interface.
		/// </summary>
		public IHandler GetPluginHandler()
		{
			return m_objIPlugin;
		}

		#region Private Methods

		/// <summary>
		/// This method handles the actions to be done during plugin loading
		/// 1. Initialises and connects to the plugin
		/// 2. Subscribes the plugin to the tool events
		/// </summary>
		/// <returns>
		/// Boolean indicating success or failure of call
		/// </returns>
		private bool LoadPlugin()
        {
			// Step 0: Declare Local Variables as needed
			bool blnSuccess = false;
			string strMethodName = "LoadPlugin";

            // Step 1: Check to see if the Plugin instance 
            // could be created and the infrastructure is available
            // for it to Initialize
			if (m_objIPlugin != null) 
			{
				// This check is reached only when Initialize runs without a prior Connect. In that
				// case m_objIExceptionMgr is also null, so the report itself throws.
				if (m_objIToolInfrastructure != null) 
				{
					//Step 2: Connect to infrastructure and initialize the Plugin
					m_objIPlugin.Connect(m_objIToolInfrastructure);
					// The add-in receives the culture and resources set on this container. These
					// are null if Localize was never called with both arguments.
					m_objIPlugin.Localize(m_objCultureInfo,m_objRM);
					blnSuccess = m_objIPlugin.Initialize();

                    //Step 3: Check to see if initialisation fails
					if (!blnSuccess)
					{
						m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
							m_objRM.GetString("PLUGIN_INITIALIZATION_FAILED"), 
							enmExceptionType.Data,
							m_objRM.GetString("CHECK_PLUGIN_AVAILABILITY"));
					}
					else 
					{
						//Step 4: If everything is fine subscribe the Events
						InitializeToolEvents();
					}
				}
				else 
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
						m_objRM.GetString("TOOLINFRASTRUCTURE_NOT_FOUND"), 
						enmExceptionType.Fatal,
						m_objRM.GetString("CHECK_TOOLINFRASTRUCTURE_AVAILABILITY"));
				}
			}
			else 
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
					m_objRM.GetString("PLUGIN_MISSING"), 
					enmExceptionType.Fatal,
					m_objRM.GetString("CHECK_PLUGIN_AVAILABILITY"));
			}

            //Step 5: Return Success/Failure of operation to caller
			return blnSuccess;
        }


		/// <summary>
		/// This method will handle the subscription of 
		/// interested events from the plugin.
		/// </summary>
		private void InitializeToolEvents()
        {
			// Every event name is routed to the same add-in EventHandler. The add-in must tell
			// events apart by the sender and arguments it receives.
			IToolEventMgr objIToolEventMgr = m_objIToolInfrastructure.GetIToolEventMgr();

            objIToolEventMgr.SubscribeEvent("AddChildCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("CascadeCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("ChangePasswordCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("CloseFileCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("CloseWindowsCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("ConfigureUsersAndRolesCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("CopyCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("CreateNewFileCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("CutCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("DeleteCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            // This name follows the "...Completed" pattern used by the others; subscribers
            // must use exactly this string.
            objIToolEventMgr.SubscribeEvent("ExitCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("FindCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("LogOffCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("LogOnCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("OpenFileCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("PasteCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("PrintCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("RedoCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("RenameCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("ReplaceCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("SaveAsFileCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("SelectAllCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("TileHorizontallyCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("TileVerticallyCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("UndoCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("ZoomCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("ZoomInCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("ZoomOutCompleted",
                new TFEvent(m_objIPlugin.EventHandler));

            objIToolEventMgr.SubscribeEvent("SaveFileCompleted",
                new TFEvent(m_objIPlugin.EventHandler));
        }

        /// <summary>
        /// Checks for the Plugin dll file and assembly name and creates the assembly instance.
        /// </summary>
        /// <returns>
        /// Boolean value.
        /// </returns>
        private bool Check_UpdateDllFiles()
        {
			bool blnSuccess = false;
			string strMethodName = "Check_UpdateDllFiles";
			
			//Step 0: Get the plugin info from infra structure
			m_strPluginAssemblyPath = m_objIConfigMgr.GetPluginAssemblyInfo().strAsmPath;
			m_strPluginNamespace = m_objIConfigMgr.GetPluginAssemblyInfo().strNameSpace;

            //Step 1: Check to see if the Plugin Assembly Path has been set properly
			if (m_strPluginAssemblyPath != null) 
			{
				//Step 3: Check to see if the Plugin Assembly file exists
                if (File.Exists(m_strPluginAssemblyPath))
                {
	                //Step 2: Check to see if the Plugin Namespace Name has been set properly
					if (m_strPluginNamespace != null) 
					{
						Assembly objAsm = null;

						//Step 4: Have some exception handling and catch any error
						try 
						{
							//Step 5: Load the Plugin & create the instance
							objAsm = Assembly.LoadFrom(m_strPluginAssemblyPath);
							
							if(objAsm != (Assembly)null)
							{
								//Step 5.2: Get the Plugin Version
							    m_objPluginVersion = objAsm.GetName().Version;

								//Step 5.3: Create the instance of the Plugin
								object objImpl = new object();
								if (m_strPluginNamespace != null) 
								{
									// CreateInstance needs a full type name and a public
									// parameterless constructor. It returns null when the type is
									// not found, and that null then fails the IPlugin test below.
									objImpl = objAsm.CreateInstance(m_strPluginNamespace);

									//Step 6: Check to see if the Plugin instance was created and is
									//indeed a plugin object
									if (objImpl is IPlugin) 
									{
										m_objIPlugin = (IPlugin)objImpl;
										blnSuccess = true;
									}	
									else 
									{
										m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
											m_objRM.GetString("INVALID_PLUGIN_LOADED"), 
											enmExceptionType.Fatal,
											m_objRM.GetString("CHECK_PLUGIN_AVAILABILITY"));
									}
								}
								else 
								{
									m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
										m_objRM.GetString("PLUGIN_MISSING"), 
										enmExceptionType.Fatal,
										m_objRM.GetString("CHECK_PLUGIN_AVAILABILITY"));
								}
							}
							else 
							{
								m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
									m_objRM.GetString("PLUGIN_MISSING"), 
									enmExceptionType.Fatal,
									m_objRM.GetString("CHECK_PLUGIN_AVAILABILITY"));
							}
						}
						catch (Exception objException)
						{
							// A load or construction exception is reported twice: once with full
							// detail as a Data entry, then as a Fatal entry with the plain
							// message.
							m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
								m_objRM.GetString("INVALID_PLUGIN_LOADED") + " : " + 
								objException.ToString(), enmExceptionType.Data,
								m_objRM.GetString("CHECK_PLUGIN_AVAILABILITY"));
							m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
								m_objRM.GetString("INVALID_PLUGIN_LOADED"), 
								enmExceptionType.Fatal,
								m_objRM.GetString("CHECK_PLUGIN_AVAILABILITY"));
						}
					}
					else 
					{
						m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
							m_objRM.GetString("NAMESPACE_INFO_MISSSING_PLUGIN_DLL") + m_strPluginAssemblyPath, 
							enmExceptionType.Fatal,
							m_objRM.GetString("CHECK_CONFIG_CONFIG"));
					}
				}
				else 
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
						m_objRM.GetString("DLL") + m_objRM.GetString("FILE_NOT_FOUND") + m_strPluginAssemblyPath, 
						enmExceptionType.Fatal,
						m_objRM.GetString("CHECK_CONFIG_CONFIG"));
				}
			}
			else 
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
					m_objRM.GetString("DLL") + m_objRM.GetString("INFO_NOT_FOUND"), 
					enmExceptionType.Fatal,
					m_objRM.GetString("CHECK_CONFIG_CONFIG"));
			}
            return blnSuccess;
        }
		#endregion
	}
}
