using System;
using System.Resources;
using System.Globalization;
using System.Threading;
using Microsoft.Win32;


namespace ToolFramework
{
	/// <summary>
	/// This is the implementation of the IPluginMgr interface.
	/// This is loaded and initialized by the MainFrame.
	/// Also, handles the plugin loading and setting of the active plugin
	/// </summary>
	public class PluginMgr : IPluginMgr
	{
		private IPluginContainer m_objIPluginContainer = null;
		private string m_strActivePlugin = null;
		private IMainFrame m_objIMainFrame = null;
		private IToolInfrastructure m_objIToolInfrastructure = null;
		private IExceptionMgr m_objIExceptionMgr = null;
		private IConfigMgr m_objIConfigMgr = null;
		private string m_strFileName = null;
		private ResourceManager m_objRM = null;
		private CultureInfo m_objCultureInfo = null;

		#region Constructor
		/// <summary>
		/// This is the default constructor.
		/// Always assign the Filename to the strFileName member variable
		/// </summary>
		public PluginMgr()
		{
			// Step 0: Always assign the Filename to the strFileName member variable.
            m_strFileName = "PluginMgr";
			
			// Step 1: Instantiate the Plugin Container
            m_objIPluginContainer = new PluginContainer();
		}
		#endregion

		#region IMgr Implementation
		/// <summary>
		/// This method will be called by the MainFrame in turn
		/// to iniitialie the PluginMgr
		/// </summary>
		/// <returns>
		/// Boolean value indicating success or failure of operation
		/// </returns>
		public bool Initialize()
        {
			// Step 0: Declare internal variables and assign values as required
			string strMethodName = "Initialize";

			// The active add-in name starts as the configured name. SetActivePlugin may replace it
			// later.
			m_strActivePlugin = m_objIConfigMgr.GetPluginName();

			// Step 1: Connect to infrastructure and initialize
			m_objIPluginContainer.Connect(m_objIToolInfrastructure);
			m_objIPluginContainer.Localize(m_objCultureInfo,m_objRM);
            bool success = false;
			success = m_objIPluginContainer.Initialize();
            // Step 2: Check to see if the initialise fails and report it
			if (!success) 
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName, strMethodName,
					"Plugin Container Initialization Failed", 
					enmExceptionType.Data,
					"Check Plugin Container Initialization", "warning");
			}

			// Step 3: Return the status to the caller
			return success;
        }


		/// <summary>
        /// This method will be called by the mainframe in turn
        /// to uninitialize the pluginmgr
		/// </summary>
		/// <returns>
		/// Boolean value indicating success or failure of operation
		/// </returns>
		public bool Uninitialize()
		{
            bool blnSuccess = false;

            // Nothing is released here; the container's own Uninitialize is not called.
            blnSuccess = true;
            return blnSuccess;
		}


		/// <summary>
		/// This is used to execute test cases/routines as required
		/// </summary>
		public void ExecuteTest()
		{
		}


		/// <summary>
		/// This method will be called by the Mainframe in turn.
		/// Used to set the culture and localization information
		/// </summary>
		/// <param name="objCultureInfo">
		/// Instance of the CultureInfo class containing the language information
		/// to set for the Plugin
		/// </param>
		/// <param name="objRM">
		/// Instance of the ResourceManager class containing the Resources for the
		/// language/localization specified
		/// </param>
		public void Localize(CultureInfo objCultureInfo,ResourceManager objRM)
		{
			if (objRM != null && objCultureInfo != null)
			{
				m_objRM = objRM;
				m_objCultureInfo = objCultureInfo;

				// Set the current threads culture info that is consumed by all the 
				// forms used by this project
				System.Threading.Thread.CurrentThread.CurrentCulture = 
					m_objCultureInfo;
				System.Threading.Thread.CurrentThread.CurrentUICulture = 
					m_objCultureInfo;
			}
		}

		#endregion

		#region IPluginMgr Implementation
		/// <summary>
		/// This method is used to set the connection for the plugin mgr to the
		/// tool infrastructure
		/// </summary>
		/// <param name="objIToolInfrastructure">
		/// Instance of the Tool Infrastructure class
		/// </param>
		public void Connect(IToolInfrastructure objIToolInfrastructure)
		{
			if (objIToolInfrastructure != null)
			{
				// Get the Main Frame object, the exception mgr
				// and also the config mgr
				m_objIToolInfrastructure = objIToolInfrastructure;
				m_objIMainFrame = m_objIToolInfrastructure.GetIMainFrame();
				m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
				m_objIConfigMgr = m_objIToolInfrastructure.GetIConfigMgr();
			}
		}


		/// <summary>
		/// This method is used to get the default plugin name
		/// </summary>
		/// <returns>
		/// String value indicating the name of the default plugin
		/// </returns>
		public string GetDefaultPluginName()
		{
			return m_objIConfigMgr.GetPluginName();
		}


		/// <summary>
		/// Used to get the PluginContainer instance
		/// </summary>
		/// <returns>
		/// Instance of the PluginContainer class
		/// </returns>
		public IPluginContainer GetIPluginContainer()
		{
			return m_objIPluginContainer;
		}

		/// <summary>
		/// Used to get the Name of the currently active Plugin
		/// </summary>
		/// <returns>
		/// String value indicating the name of the active plugin.
		/// Returns null if there is no active plugin as such.
		/// </returns>
		public string GetActivePlugin()
		{
			return m_strActivePlugin;
		}


		/// <summary>
		/// Used to set the active plugin. This is used when there are
		/// multiple plugins configured.
		/// </summary>
		/// <param name="strPluginName">
		/// String value indicating the name of the plugin to set as active.
		/// </param>
		/// <returns>
		/// Boolean value indicating success or failure
		/// </returns>
		public bool SetActivePlugin(string strPluginName)
		{
			bool blnSuccess = false;

			//Step 0: Remember the name of the active plugin
			m_strActivePlugin = strPluginName;
			blnSuccess = true;

			return blnSuccess;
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
			//Pass the event thru to the plugin
			m_objIPluginContainer.GetIPlugin().EventHandler(sender, args);
		}
		#endregion
	}
}
