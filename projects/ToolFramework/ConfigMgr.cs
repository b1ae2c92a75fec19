namespace ToolFramework
{
	using System;
	using System.Xml;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Resources;
	using System.Threading;
	using System.Globalization;
	using System.Collections;
	using System.IO;
	
		
	///<summary>
	///This Manager class is concrete implementation of ConfigMgrInterface which reads the xml based configuration file
	///for Menu Configuration information and Control information.
	///This class also implements the ILocalizable interface for actual localization of resources.
	///</summary>
	public class ConfigMgr : IConfigMgr, IMgr, ILocalizable, IHandler
	{
		private CultureInfo	m_objCultureInfo;
		private ResourceManager m_objRM;
		private string m_strConfigFilePath;
		private string m_strPluginName;
		private AssemblyInfo m_srtPluginAssemblyInfo;
		private string m_strToolName;
		private string m_strToolIcon;
		private string m_strClutureInfo;
		private string	m_strVersionInfo;
		private	string	m_strCopyrightInfo;
		private	string	m_strBackGroundimage;
		private AboutBoxInfo m_srtAboutConfig;
		private SplashInfo m_srtSplashConfig;
		private string m_strFrmwrkTDLFilePath;
		private string m_strPluginTDLFilePath;
		private string m_strTemplateFilePath;
		private ArrayList m_arrRDLFileInfo;
		private ArrayList m_arrViewFilePaths;
		private ArrayList m_arrIncFilePaths;
		private ArrayList m_arrEDLFilePaths;
		private HelpInfo m_srtHelpinfo;
		private UserManagmentStrings m_srtUserManagementStrings;
		private int m_intEntityNameLvl;
		private int m_intStartIndex;
		private int m_intRootEntityTypeCode;
		private string m_strRuntimePath;
		private bool m_bInstanceSupport;
		private bool m_bPrintOption;
		private bool m_bPrintRootAlways = true;
		private int  m_intNoofUndoRedo;
		private string m_strLicenseApplicationName;
		private string m_strLicenseVersionName;
		private string m_strLicenseVendorName;
		private ExceptionInfo m_srtExceptioninfo;
		private MDIInfo m_srtMDIinfo;
		private string strAppStartPath = string.Empty;
		private string m_strProjectFileExtension=string.Empty;
		
		private ErrorReport frmErrorReport;
		
		private ArrayList m_arrErrorReport;
		
		private enmProjectStorageType m_enmProjectStorageType;

		public string strEDLFILEPATH ="EDL";
		public string strRDLFILEPATH ="RDL";
		public string strTDLFILEPATH ="TDL";
		public string  CHAR="\\";
		
		private enmCEapproach m_objSimApproach;		
		private BRISARIAVersionInfo m_objBRISARIAVersionInfo = new BRISARIAVersionInfo();

		private int AT_MaxProperties;
		private int AT_MaxEvents;
		private int AT_MaxUsers;
		private int AT_MaxEntities;
		private double  AT_PromptPercent;
		private AT_ConfigValues m_objCongifValues;
		Utility m_objutility = new Utility();

		/// <summary>
		/// Constructor
		/// </summary>
		public ConfigMgr()
		{
		}

		/// <summary>
		/// Implements Connect of ConfigMgr
		/// </summary>
		/// <param name="strConfigFilePath">
		/// strConfigFilePath is configuration filename
		/// </param>
		public void Connect(string strConfigFilePath)
		{
			// The file name is resolved against the application base directory, not the working
			// directory. BaseDirectory normally already ends with a separator, and Windows path
			// handling accepts the doubled one this produces.
			m_strConfigFilePath = AppDomain.CurrentDomain.BaseDirectory +"\\"+ strConfigFilePath;
		}

		/// <summary>
		/// Implements GetEDLFilesPath of ConfigMgr
		/// </summary>
		/// <returns>
		/// returns EDLFilePath
		/// </returns>
		public ArrayList GetEDLFilesPath()
		{
			return m_arrEDLFilePaths;
		}

		/// <summary>
		/// Implements GetEntityNamingLevel of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns Entity Naming Level
		/// </returns>
		public int GetEntityNamingLevel()
		{
			return m_intEntityNameLvl;
		}

		/// <summary>
		/// Implements GetEntityNamingStartIndex of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns Entity Naming Start Index
		/// </returns>
		public int GetEntityNamingStartIndex()
		{
			return m_intStartIndex;
		}

		/// <summary>
		/// Implements GetExceptionInfo of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns Exception Info
		/// </returns>
		public ExceptionInfo GetExceptionInfo()
		{
			return  m_srtExceptioninfo;
		}

		/// <summary>
		/// Implements GetMDIInfo of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns MDI Info
		/// </returns>
		public MDIInfo GetMDIInfo()
		{
			return  m_srtMDIinfo;
		}

		/// <summary>
		/// Implements GetFrameworkTDLFilePath of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns GetFrameworkTDLFilePath
		/// </returns>
		public string GetFrameworkTDLFilePath()
		{
			return m_strFrmwrkTDLFilePath;
		}
		
		/// <summary>
		/// Implements GetMenuInfo of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns GetHelpInfo
		/// </returns>
		public HelpInfo GetHelpInfo()
		{
			return  m_srtHelpinfo;
		}

		/// <summary>
		/// Implements GetIncludeFilesPath of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns IncludeFilesPath
		/// </returns>
		public ArrayList GetIncludeFilesPath()
		{
			return m_arrIncFilePaths;
		}

		/// <summary>
		/// Implements GetViewFilesPath of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns GetViewFilesPath
		/// </returns>
		public ArrayList GetViewFilesPath()
		{
			return m_arrViewFilePaths;
		}
	
		/// <summary>
		/// Implements GetInstanceSupportInfo of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns GetInstanceSupportInfo
		/// </returns>
		public bool GetInstanceSupportRequired()
		{
			return m_bInstanceSupport;
		}

		/// <summary>
		/// Implements GetNoofUndoRedo of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns GetNoofUndoRedo
		/// </returns>
		public int GetNoofUndoRedo()
		{
			return m_intNoofUndoRedo;
		}

		/// <summary>
		/// Implements GetPluginTDLFilePath of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns PluginTDLFilePath
		/// </returns>
		public string GetPluginTDLFilePath()
		{
			return m_strPluginTDLFilePath;
		}

		/// <summary>
		/// Implements GetPrintOptionRequired of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns PrintOption
		/// </returns>
		public bool GetPrintOptionRequired()
		{
			return m_bPrintOption;
		}
		
		/// <summary>
		/// Implements GetPrintRootAlways of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns GetPrintRootAlways
		/// </returns>
		public bool GetPrintRootAlways()
		{
			return m_bPrintRootAlways;
		}

		/// <summary>
		/// Implements GetRDLFileInfoFilePath of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns GetRDLFileInfoFilePath
		/// </returns>
		public ArrayList GetRDLFileInfo()
		{
			return m_arrRDLFileInfo;
		}

		/// <summary>
		/// Implements GetRootEntityTypecode of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns GetRootEntityTypecode
		/// </returns>
		public int  GetRootEntityTypecode()
		{
			return m_intRootEntityTypeCode;
		}

		/// <summary>
		/// Implements GetRuntimePath of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns GetRuntimePath
		/// </returns>
		public string  GetRuntimePath()
		{
			return m_strRuntimePath;
		}

		/// <summary>
		/// Implements GetSplashInfo of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns Splash Information
		/// </returns>
		public SplashInfo GetSplashInfo()
		{
			return m_srtSplashConfig;
		}

		/// <summary>
		/// Implements GetToolName of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns  Tool Name
		/// </returns>
		public string GetToolName()
		{
			return m_strToolName;
		}

		/// <summary>
		/// Implements GetUserMgmntStrings of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns GetUserMgmntStrings
		/// </returns>
		public UserManagmentStrings GetUserMgmntStrings()
		{
			return m_srtUserManagementStrings;
		}

		/// <summary>
		/// Implements GetToolBackGroundImage of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns Bcakground image of the tool
		/// </returns>
		public string GetToolBackGroundImage()
		{
			return m_strBackGroundimage;
		}
		
		/// <summary>
		/// Implements GetToolIcon of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns Tool Icon
		/// </returns>
		public string GetToolIcon()
		{
			return m_strToolIcon;
		}

		/// <summary>
		/// Implements GetTemplateFilePath of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns Template file path
		/// </returns>
		public string GetTemplateFilePath()
		{
			return m_strTemplateFilePath;
		}
		
		/// <summary>
		/// Implements GetPluginName of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns ActivePlug-In
		/// </returns>
		public string GetPluginName()
		{
			return m_strPluginName;
		}

		/// <summary>
		/// Implements GetLicenseVendorName of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns LicenseVendorName
		/// </returns>
		public string GetLicenseVendorName()
		{
			return m_strLicenseVendorName;
		}

		/// <summary>
		/// Implements GetLicenseApplicationName of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns LicenseApplicationName
		/// </returns>
		public string GetLicenseApplicationName()
		{
			return m_strLicenseApplicationName;
		}

		/// <summary>
		/// Implements GetLicenseVersion of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns LicenseVersion
		/// </returns>
		public string GetLicenseVersion()
		{
			return m_strLicenseVersionName;
		}

		/// <summary>
		/// Implements GetVersion of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns Version
		/// </returns>
		public string GetVersion()
		{
			return m_strVersionInfo;
		}

		/// <summary>
		/// Implements GetCulturalInfo of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns CulturalInfo
		/// </returns>
		public string GetCulturalInfo()
		{
			return m_strClutureInfo;
		}

		/// <summary>
		/// Implements GetCopyRightInfo of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns  CopyRight information
		/// </returns>
		public string GetCopyRightInfo()
		{
			return m_strCopyrightInfo;
		}

		/// <summary>
		/// Implements GetAboutBoxInfo of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns About box information
		/// </returns>
		public AboutBoxInfo GetAboutBoxInfo()
		{
			return m_srtAboutConfig;
		}

		/// <summary>
		/// Implements GetPluginAssemblyInfo of ConfigMgr
		/// </summary>
		/// <returns>
		/// Returns Assembly information
		/// </returns>
		public AssemblyInfo GetPluginAssemblyInfo()
		{
			return m_srtPluginAssemblyInfo;
		}

		/// <summary>
		/// Get Pojcet Storage Type
		/// </summary>
		/// <returns>
		/// Project Storage Type
		/// </returns>
		public enmProjectStorageType GetProjectStorageType()
		{
			return m_enmProjectStorageType;
		}

		/// <summary>
		/// Get Project Extension
		/// </summary>
		/// <returns>
		/// Project Extension
		/// </returns>
		public string GetProjectExtension()
		{
			return m_strProjectFileExtension;
		}
		
		/// <summary>
		/// Gets BRISARIA Version Info
		/// </summary>
		/// <returns>BRISARIA Version Info</returns>
		public BRISARIAVersionInfo GetCurrentBRISARIAVersion()
		{
			return m_objBRISARIAVersionInfo;
		}
		
		/// <summary>
		/// Implements Initialize of ConfigMgr.
		/// Opens the XML file and passes the instance of xml file to the method ParseXML to parse the XML file,
		/// to read the control and menu information. Stores these informations in Internal structure
		/// </summary>
		public  bool Initialize()
		{
			bool bReturn = false;

			// Localize must run before Initialize. Every message below reads its text from this
			// resource manager, so without it nothing is parsed.
			if(m_objRM!=null)
			{
				if (File.Exists(m_strConfigFilePath))
				{
					XmlDocument depMapDoc = new XmlDocument();
					
					try
					{
						// Load throws on malformed XML. The catch below turns that into the
						// syntax-error message and a false result.
						depMapDoc.Load(m_strConfigFilePath);
						if(depMapDoc != null)
						{
							// The lists and the splash info are rebuilt on every Initialize so
							// that a second call does not append to the first call's results. They
							// must exist before ParseXML, because the readers add to them
							// directly.
							m_arrEDLFilePaths = new ArrayList();
							m_arrIncFilePaths = new ArrayList();
							m_arrRDLFileInfo = new ArrayList();
							m_arrViewFilePaths = new ArrayList();
							m_srtSplashConfig = new SplashInfo();
						
							// Readers append human-readable problems here instead of stopping at
							// the first one, so a single run can report every missing setting.
							m_arrErrorReport = new ArrayList();
							frmErrorReport = new ErrorReport();
							bReturn = ParseXML(depMapDoc);
							
							// The report appears only when parsing failed and at least one reader
							// logged a message. Failures reported through a message box leave this
							// list empty, so no grid is shown for them.
							if(!bReturn && m_arrErrorReport.Count > 0)
							{
								frmErrorReport.FillGrid(m_arrErrorReport);
								frmErrorReport.ShowDialog();
							}
						}
						else
						{
						
							MessageBox.Show(m_objRM.GetString("FILESYNTAXERROR", m_objCultureInfo),"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						}
					
					}
					catch(Exception)
					{
						MessageBox.Show(m_objRM.GetString("FILESYNTAXERROR", m_objCultureInfo),"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
						bReturn = false;
					}
				}
				else
				{
					MessageBox.Show(m_strConfigFilePath + m_objRM.GetString("FILE_NOT_FOUND", m_objCultureInfo),"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
				}
			}
			else
			{
				MessageBox.Show("Resource Manager Not Found","Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			return bReturn;
		}
		
		/// <summary>
		/// Implements Uninitialize of ConfigMgr
		/// </summary>
		public  bool Uninitialize()
		{
			return true;
		}

		/// <summary>
		/// Implements ExecuteTest of ConfigMgr
		/// </summary>
		public  void ExecuteTest()
		{
		}	

		/// <summary>
		/// Implements Localize of ILocalizable
		/// </summary>
		public void Localize(CultureInfo objCultureInfo,ResourceManager objRM)
		{
			if(objCultureInfo !=null && objRM!=null)
			{
				m_objRM = objRM;
				m_objCultureInfo = objCultureInfo;
				// This changes culture-dependent formatting and resource lookup for the whole
				// calling thread, not just for this manager.
				Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
				Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
			}
		}

		/// <summary>
		/// ParseXML is a method that parses the xml document, to get control and menu information.
		/// calls the methods to read and store the contents to Internal structure.
		/// </summary>
		/// <param name="XMLDoc">
		/// xml doc file
		/// </param>
		private bool ParseXML(XmlDocument xmlDoc)
		{
			bool bReturn = false;
			
			XmlNode xmlRootNode = xmlDoc.SelectSingleNode("Configuration");
			
			if(xmlRootNode!=null)
			{
				// Exception settings are read only after the plugin settings succeed. A failed
				// plugin setup leaves them unassigned.
				bReturn = InitializePluginSettings(xmlRootNode);
				if (bReturn)
				{
					bReturn = InitializeExceptionSettings(xmlRootNode);
				}
			}
			else
			{
				MessageBox.Show(m_objRM.GetString("FILESYNTAXERROR", m_objCultureInfo),"Error",MessageBoxButtons.OK,MessageBoxIcon.Error);
			}
			
			return bReturn;
		}
		
		/// <summary>
		/// InitializeToolName is a method that reads the ToolName from the xml configuration file
		/// </summary>
		/// <param name="xmlRootNode">
		/// XmlNode xml to be read
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool InitializeToolName(XmlNode xmlRootNode)
		{
			bool bReturn = false;

			XmlNode xmlNode = xmlRootNode.SelectSingleNode("ToolName");
			
			if (xmlNode != null)
			{
				if(xmlNode.InnerText != Constants.NULL_STRING  && xmlNode.InnerText != Constants.EMPTY_STRING)
				{	
					m_strToolName = xmlNode.InnerText;
					bReturn = true;
				}
				else
				{
					m_strToolName = "ToolFramework";
					bReturn = true;
				}
			}
			else
			{
				m_strToolName = "ToolFramework";
				bReturn = true;
			}
			return bReturn;
		}
		
		/// <summary>
		/// InitializePluginSettings is a method that initializes the plugin settings, for the selected plugin.
		/// </summary>
		/// <param name="xmlRootNode">
		/// Configuration xml node 
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool InitializePluginSettings(XmlNode xmlRootNode)
		{
			bool bReturn = false;
			XmlNode xmlPluginsNode = xmlRootNode.SelectSingleNode("Plugins");

			if (xmlPluginsNode != null)
			{
				bReturn = FindActivePluginName(xmlPluginsNode);
				
				if (bReturn == true)
				{
					if (m_strPluginName != null)
					{
						bReturn = InitializeActivePluginSettings(xmlPluginsNode);
					}
					else
					{
						MessageBox.Show("No valid Plugin settings found in configuration file","Error");
					}
				}
				else
				{
					MessageBox.Show("No valid Plugin File Found","Error");
				}
			}
			return bReturn;
		}
		
		
		
		/// <summary>
		/// InitializeExceptionSettings is a method that initializes the Exception Settings Info.
		/// </summary>
		/// <param name="xmlRootNode">
		/// Configuration xml node 
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool InitializeExceptionSettings(XmlNode xmlRootNode)
		{
			bool bReturn = true;

			XmlNode xmlNode = null;
			if (xmlRootNode != null)
			{
				XmlNode xmlExceptionSettingsNode = xmlRootNode.SelectSingleNode("ExceptionSettings");
				if (xmlExceptionSettingsNode != null)
				{
					xmlNode = xmlExceptionSettingsNode.SelectSingleNode("IPAddress");
					if (xmlNode != null)
					{
						// An empty IPAddress falls back to the same default as a missing node.
						m_srtExceptioninfo.strIPAddress = xmlNode.InnerText;
						if (m_srtExceptioninfo.strIPAddress == Constants.EMPTY_STRING)
							m_srtExceptioninfo.strIPAddress = "203.0.113.10";
					}
					else
					{
						m_srtExceptioninfo.strIPAddress = "203.0.113.10";
					}
					
					xmlNode = xmlExceptionSettingsNode.SelectSingleNode("PortAddress");
					if (xmlNode != null)
					{
						try
						{
							// Convert.ToInt32 throws on empty or non-numeric text, and the catch
							// then uses port 9000. The same pattern applies to the backup count
							// (1) and the backup size (5000).
							m_srtExceptioninfo.intPort = Convert.ToInt32(xmlNode.InnerText);
						}
						catch(Exception)
						{
							m_srtExceptioninfo.intPort = 9000;
						}
					}
					else
					{
						m_srtExceptioninfo.intPort = 9000;
					}
	
					xmlNode = xmlExceptionSettingsNode.SelectSingleNode("AllowLogFile");
					if (xmlNode != null)
					{
						try
						{
							// Only "True" or "False" in any case parse; any other text enables log
							// files.
							m_srtExceptioninfo.bAllowLogFile = Convert.ToBoolean(xmlNode.InnerText);
						}
						catch(Exception)
						{
							m_srtExceptioninfo.bAllowLogFile = true;
						}
					}
					else
					{
						m_srtExceptioninfo.bAllowLogFile = true;
					}
					
					xmlNode = xmlExceptionSettingsNode.SelectSingleNode("LogFilePath");
					if (xmlNode != null)
					{
						m_srtExceptioninfo.strLogFilePath = xmlNode.InnerText;
						if (m_srtExceptioninfo.strLogFilePath == Constants.EMPTY_STRING)
						{
							// The default log file goes in the current working directory, which
							// can differ from the application base directory.
							string strFilePath =System.Environment.CurrentDirectory;
							strFilePath += "\\" + "DefaultLog.txt";
							m_srtExceptioninfo.strLogFilePath = strFilePath;
						}
					}
					else
					{
						string strFilePath =System.Environment.CurrentDirectory;
						strFilePath += "\\" + "DefaultLog.txt"; 
						m_srtExceptioninfo.strLogFilePath = strFilePath;
					}

					xmlNode = xmlExceptionSettingsNode.SelectSingleNode("NoOfBackups");
					if (xmlNode != null)
					{
						try
						{
							m_srtExceptioninfo.intNoOfBackups = Convert.ToInt32(xmlNode.InnerText);
						}
						catch(Exception)
						{
							m_srtExceptioninfo.intNoOfBackups = 1;
						}
					}
					else
					{
						m_srtExceptioninfo.intNoOfBackups = 1;
					}

					xmlNode = xmlExceptionSettingsNode.SelectSingleNode("SizeOfBackUp");
					if (xmlNode != null)
					{
						try
						{
							m_srtExceptioninfo.intSizeOfBackups = Convert.ToInt32(xmlNode.InnerText);
						}
						catch(Exception)
						{
							m_srtExceptioninfo.intSizeOfBackups = 5000;
						}
					}
					else
					{
						m_srtExceptioninfo.intSizeOfBackups = 5000;
					}
				}
				else
				{
					// Without an ExceptionSettings section, every logging value takes the same
					// defaults used for individual missing entries.
					AssignDefaultLogInfo();
					bReturn = true;
				}
			}
			return bReturn;
		}

		
		
		/// <summary>
		/// FindActivePluginName is a method that finds out the current active plugin name. 
		/// The active plugin name is the plugin which has the defaultattribute = "true", in the configuration file.
		/// </summary>
		/// <param name="xmlPluginsNode">
		/// Plugins node
		/// </param>
		/// <returns>
		/// true if found
		/// </returns>
		private bool FindActivePluginName(XmlNode xmlPluginsNode)
		{
			string strDefaultplugin = Constants.EMPTY_STRING;
			bool bDefault = false;
			bool bFlag = false;
			bool bIsDefaultValExist = false;
			// This is reset first so that every failure path leaves the name null.
			// InitializePluginSettings checks for that null.
			m_strPluginName = null;
			
			if (xmlPluginsNode != null)
			{
				// The DefaultPlugin attribute is optional. Without it, a choice among several
				// plugins always goes to the selection dialog.
				if (xmlPluginsNode.Attributes.Count > 0)
				{
					if ((xmlPluginsNode.Attributes["DefaultPlugin"] != null))
					{
						strDefaultplugin = xmlPluginsNode.Attributes["DefaultPlugin"].Value;
						bIsDefaultValExist = true;
					}
				}

				XmlNodeList xmlNodeList = xmlPluginsNode.SelectNodes("Plugin");
				
				if(xmlNodeList != null && xmlNodeList.Count > 0)
				{
					// With several Plugin nodes the user may be asked to choose. A single node is
					// taken as-is further below, without trimming and without the dialog.
					if (xmlNodeList.Count > 1)
					{
						SelectionListForm frmObject = new SelectionListForm();
						frmObject.Text = "List of Plugins";
						frmObject.lblSelection.Text = "Select a plugin:";
						frmObject.List.Items.Clear();
						string strName = null;

						for(int intIndex = 0; intIndex < xmlNodeList.Count; intIndex++)
						{
							// A plugin without a Name, or with a blank one, stops the scan with
							// failure. Names collected before it are still offered in the dialog
							// when there are two or more.
							if(xmlNodeList[intIndex].Attributes["Name"] == null)
							{
								bFlag = false;
								break;
							}
							strName = xmlNodeList[intIndex].Attributes["Name"].Value;
							if (strName != null)
							{
								strName=strName.Trim();
								if (strName != Constants.EMPTY_STRING)
								{
									// Duplicate names collapse into one list entry. For example,
									// two plugins both named "A" and one named "B" give a two-item
									// list.
									if(!frmObject.List.Items.Contains(strName))
									{
										frmObject.List.Items.Add(strName);
									}
									// In practice only an exact, case-insensitive match with
									// DefaultPlugin selects a plugin here. Example:
									// DefaultPlugin="sim" matches Name=" Sim " after trimming.
									if (bIsDefaultValExist==true || strDefaultplugin.Equals(strName, StringComparison.OrdinalIgnoreCase))
									{
										if (strDefaultplugin.Equals(strName, StringComparison.OrdinalIgnoreCase) == true)
										{
											m_strPluginName = strName;
											bDefault = true;
											bFlag = true;
											// Scanning stops at the default plugin, so plugins
											// after it are never listed or validated.
											break;	
										}
									}
								}
								else
								{
									bFlag = false;
									break;
								}
							}
							else
							{
								bFlag = false;
								break;
							}
						}
					
						// A dialog is shown only when at least two distinct names were listed and
						// no default matched. Cancelling, or confirming with nothing selected,
						// leaves the result false.
						if (frmObject.List.Items.Count > 1)
						{
							if (bDefault == false)
							{
								frmObject.ShowDialog();
								if(frmObject.blnOk)
								{
									int intSelIndex = frmObject.List.SelectedIndex;
									if( intSelIndex > -1)
									{
										m_strPluginName = frmObject.List.Items[intSelIndex].ToString();
										bFlag = true;
									}
								}
							}
							else
							{
								bFlag = true;
							}
						}
						else if (frmObject.List.Items.Count == 1 && bFlag != false)
						{
							if (bDefault == false)
							{
								m_strPluginName = frmObject.List.Items[0].ToString();
								bFlag = true;
							}
						}
						else
						{
							MessageBox.Show("No valid Plugin settings found in Configuration file","Error");
						}
					}
					else
					{
						if (xmlNodeList[0].Attributes["Name"] != null)
						{
							m_strPluginName = xmlNodeList[0].Attributes["Name"].Value;
							bFlag = true;
						}
						else
						{
							MessageBox.Show("No valid Plugin settings found in Configuration file","Error");
						}
					}
				}
				else
				{
					MessageBox.Show("No valid Plugin settings found in Configuration file","Error");
				}
			}
			return bFlag;
		}
		
		/// <summary>
		/// InitializeActivePluginSettings is a method that initializes the plugin settings, for the selected plugin.
		/// </summary>
		/// <param name="xmlPluginsNode">
		/// Plugins Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool InitializeActivePluginSettings(XmlNode xmlPluginsNode)
		{
			bool bReturn = false;
			bool bReturn1 = false;

			try
			{
				// The readers below run only for a non-empty plugin name that matches a Plugin
				// node's name, both trimmed. The comparison at the loop is ordinal and case-sensitive.
				if ((m_strPluginName != null) && (m_strPluginName != Constants.EMPTY_STRING))
				{
					if(xmlPluginsNode!=null)
					{
						XmlNodeList xmlPluginNodeList = xmlPluginsNode.SelectNodes("Plugin");

						if(xmlPluginNodeList != null && xmlPluginNodeList.Count > 0)
						{
							for(int intIndex = 0; intIndex < xmlPluginNodeList.Count; intIndex++)
							{
								if(xmlPluginNodeList[intIndex].Attributes["Name"].Value.Trim() == m_strPluginName.Trim())
								{
									// ReadAssemblyInfo's result seeds the chain. Each later step
									// keeps false once anything has failed, but every reader still
									// runs, so all problems end up in the error report.
									bReturn = ReadAssemblyInfo(xmlPluginNodeList[intIndex]);
									
									bReturn1 = ReadToolInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;
									
									bReturn1 = ReadTemplateInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;	
									
									bReturn1 = ReadTDLInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;
									
									bReturn1 = ReadRDLInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;	
									
									bReturn1 = ReadEDLInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;
									
									bReturn1 = ReadUserManagementInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;
									
									bReturn1 = ReadHelpInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;
							
									bReturn1 = ReadSplashInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;
									
									bReturn1 = ReadRootEntityInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;

									bReturn1 = ReadPrintInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;

									bReturn1 = ReadEntityNamingInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;

									bReturn1 = ReadInstanceSupportInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;
									
									bReturn1 = ReadViewFileInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;

									bReturn1 = ReadClipboardSettingInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;

									bReturn1 = ReadRunTime(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;

									bReturn1 =  ReadProjectStorageTypeInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;

									bReturn1 = ReadSimulationModeInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;

									bReturn1 =  ReadProjectStorageTypeInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;
								
									bReturn1 = ReadMDIInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;						
									
									bReturn1 = ReadProjectExtensionInfo(xmlPluginNodeList[intIndex]);
									bReturn = (bReturn == true) ? bReturn1 : bReturn;
									// Only the first Plugin node carrying the chosen name is read.
									break;
								}
							}
						}
					}
				}
			}			
			catch(Exception)
			{
				bReturn = false;
			}	

			// An exception thrown by any reader, for example a malformed version string, ends the
			// chain at that point. The result is then false.
			return bReturn;
		}
		

		/// <summary>
		/// ReadAssemblyInfo is a method that reads plugin assembly, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// Plugin Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadAssemblyInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = false;
			string strAssemblyPath = null;

			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("Assembly");
				
				if(xmlNode != null)
				{
					if(xmlNode.Attributes["Path"] != null)
					{
						// The assembly path is relative to the application base directory. The
						// file must exist and a Namespace attribute must be present, otherwise the
						// assembly info is left unassigned.
						strAssemblyPath = AppDomain.CurrentDomain.BaseDirectory + "\\" + xmlNode.Attributes["Path"].Value;
						if(System.IO.File.Exists(strAssemblyPath))
						{
							if(xmlNode.Attributes["Namespace"] != null)
							{
								m_srtPluginAssemblyInfo.strAsmPath = strAssemblyPath;
								m_srtPluginAssemblyInfo.strNameSpace = xmlNode.Attributes["Namespace"].Value;
								bReturn = true;
							}
							else
							{
								m_arrErrorReport.Add("Plugin Assembly Namespace Information is not foundg in Configuration file");
							}
						}
						else
						{
							m_arrErrorReport.Add("Plugin Assembly File not found");
						}
					}
					else
					{
						m_arrErrorReport.Add("Plugin Assembly file path not found");
					}
				}
				else
				{
					m_arrErrorReport.Add("Plugin Assembly Information not found");
				}
			}
			else
			{
				bReturn = false;
			}
			return bReturn;
		}
		
		/// <summary>
		/// ReadToolInfo is a method that reads Tool Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadToolInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = true;
					
			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("ToolName");		
				
				if(xmlNode != null)
				{
					m_strToolName = xmlNode.InnerText;
					
					// An empty tool name is reported as an error. In that case the splash and
					// about product names keep their previous values.
					if(m_strToolName!=Constants.EMPTY_STRING)
					{
						m_srtSplashConfig.strProductName= m_strToolName;
						m_srtAboutConfig.strProductName= m_strToolName;
					}
					else
					{
						bReturn = false;
						m_arrErrorReport.Add("Tool Name should not be Empty");
					}
				}
				else
				{
					bReturn = false;
					m_arrErrorReport.Add("Tool Name information not found");
				}
				
				XmlNode xmlNode2 = xmlPluginNode.SelectSingleNode("ToolIcon");
				// The tool icon is looked up in the Includes folder under the base directory. A
				// missing node and a missing file both fail this reader.
				string strToolIconPath = (xmlNode2 != null) ? AppDomain.CurrentDomain.BaseDirectory + CHAR + "Includes" + CHAR + xmlNode2.InnerText : null;
				if(xmlNode2 != null  && System.IO.File.Exists(strToolIconPath))
				{
					m_strToolIcon = strToolIconPath;
				}
				else
				{
					bReturn = false;
					m_arrErrorReport.Add("Tool Icon file information or Icon file not found");
				}
				
				XmlNode xmlVersionInfoNode = xmlPluginNode.SelectSingleNode("VersionInfo");
				
				if(xmlVersionInfoNode!=null)
				{
					m_strVersionInfo = xmlVersionInfoNode.InnerText;					
				}
				else
				{
					m_strVersionInfo= Constants.EMPTY_STRING; 
				}
				
				m_srtAboutConfig.strVersionInfo = m_strVersionInfo;		
				m_srtSplashConfig.strVersionInfo = m_strVersionInfo;
				
				XmlNode xmlLocalizationNode=xmlPluginNode.SelectSingleNode(Constants.XPATH_LOCALIZATION);
				
				if (xmlLocalizationNode != null) 
				{
					m_strClutureInfo = xmlLocalizationNode.InnerText;					
				}
				else
				{
					m_strClutureInfo= Constants.STRING_DEFAULTCULTURE; 
				}
				m_objBRISARIAVersionInfo.ToolCultureInfo = m_strClutureInfo;

				string strToolAssemblyVersion = null;
				XmlNode xmlNode1 = xmlPluginNode.SelectSingleNode("ToolAssemblyVersion");

				if (xmlNode1 != null)
				{
				    strToolAssemblyVersion = xmlNode1.InnerText;
				}
				else
				{
				    strToolAssemblyVersion = "0.0.0.0";
				}
				
				m_objBRISARIAVersionInfo.ToolAssemblyVersion = new Version(strToolAssemblyVersion);

				string strToolProjectBuildNumber = null;
				xmlNode1 = xmlPluginNode.SelectSingleNode("ToolProjectBuildNumber");

				if (xmlNode1 != null)
				{
					strToolProjectBuildNumber = xmlNode1.InnerText;
				}
				else
				{
					strToolProjectBuildNumber = Constants.EMPTY_STRING;
				}

				m_objBRISARIAVersionInfo.ToolProjectBuildNumber = strToolProjectBuildNumber;

				string strBRISARIAReleaseVersion = null;
				xmlNode1 = xmlPluginNode.SelectSingleNode("BRISARIAReleaseVersion");

				if (xmlNode1 != null)
				{
					strBRISARIAReleaseVersion = xmlNode1.InnerText;
				}
				else
				{
					strBRISARIAReleaseVersion = "0.0.0.0";
				}

				m_objBRISARIAVersionInfo.BRISARIAReleaseVersion = new Version(strBRISARIAReleaseVersion);

				string strBRISARIAAssemblyVersion = null;
				xmlNode1 = xmlPluginNode.SelectSingleNode("BRISARIAAssemblyVersion");

				if (xmlNode1 != null)
				{
					strBRISARIAAssemblyVersion = xmlNode1.InnerText;
				}
				else
				{
					strBRISARIAAssemblyVersion = "0.0.0.0";
				}

				m_objBRISARIAVersionInfo.BRISARIAAssemblyVersion = new Version(strBRISARIAAssemblyVersion);

				XmlNode xmlCopyRightInfoNode = xmlPluginNode.SelectSingleNode("CopyRightInfo");
				
				if(xmlCopyRightInfoNode!=null)
				{
					m_strCopyrightInfo = xmlCopyRightInfoNode.InnerText;					
				}
				else
				{
					m_strCopyrightInfo = Constants.EMPTY_STRING; 
				}
				
				m_srtAboutConfig.strCopyrightInfo = m_strCopyrightInfo;	
				m_srtSplashConfig.strCopyrightInfo = m_strCopyrightInfo;
								
				XmlNode xmlAboutImageNode = xmlPluginNode.SelectSingleNode("AboutImage");
				
				// The about image and the background image are optional. When the node or the file
				// is missing, the previous value is kept and no error is recorded.
				string strAboutImagePath = (xmlAboutImageNode != null) ? AppDomain.CurrentDomain.BaseDirectory + CHAR + "Includes" + CHAR + xmlAboutImageNode.InnerText : null;
				if( xmlAboutImageNode!=null && System.IO.File.Exists(strAboutImagePath))
				{
					m_srtAboutConfig.strAboutImage = strAboutImagePath;			
				}
			
				XmlNode xmlBackgroundImageNode = xmlPluginNode.SelectSingleNode("BackgroundImage");

				string strBackgroundImagePath = (xmlBackgroundImageNode != null) ? AppDomain.CurrentDomain.BaseDirectory + CHAR + "Includes" + CHAR  + xmlBackgroundImageNode.InnerText : null;
				if(xmlBackgroundImageNode!=null && System.IO.File.Exists(strBackgroundImagePath))
				{
					m_strBackGroundimage = strBackgroundImagePath;										
				}
			}
			else
			{
				bReturn = false;
			}
			return bReturn;
		}
		
		/// <summary>
		/// ReadTemplateInfo is a method that reads Template Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadTemplateInfo(XmlNode xmlPluginNode)
		{
			string strDefaulttemplate = Constants.EMPTY_STRING;
			bool bDefault = false;
			bool bFlag = false;
			bool bIsDefaultValExist = false;

			if(xmlPluginNode != null)
			{
				XmlNode xmlTemplateNode = xmlPluginNode.SelectSingleNode("TemplateFiles");

				if(xmlTemplateNode != null)
				{
					if (xmlTemplateNode.Attributes.Count > 0)
					{
						if ((xmlTemplateNode.Attributes["DefaultTemplate"] != null))
						{
							strDefaulttemplate = xmlTemplateNode.Attributes["DefaultTemplate"].Value;
							bIsDefaultValExist = true;
						}
					}
					
					// TemplateFile paths are stored as written in the file, without the
					// base-directory prefix that other file settings receive.
					XmlNodeList xmlNodeList = xmlTemplateNode.SelectNodes("TemplateFile");

					if(xmlNodeList != null && xmlNodeList.Count > 0)
					{
						if (xmlNodeList.Count > 1)
						{
							SelectionListForm frmObject = new SelectionListForm();
							frmObject.List.Items.Clear();
							frmObject.Text = "List of Templates";
							frmObject.lblSelection.Text = "Select a template:";
							string strTemp = null;
							for (int cnt = 0; cnt < xmlNodeList.Count; cnt++)
							{
								// Entries without a Path are skipped silently, and duplicate paths
								// are listed once. The default template is matched
								// case-insensitively, and only against paths added for the first
								// time.
								if(xmlNodeList[cnt].Attributes["Path"] != null)
								{
									strTemp = xmlNodeList[cnt].Attributes["Path"].Value;
									if(!frmObject.List.Items.Contains(strTemp))
									{
										frmObject.List.Items.Add(strTemp);
										if (bIsDefaultValExist==true)
										{
											if (strTemp != null && strDefaulttemplate.Equals(strTemp, StringComparison.OrdinalIgnoreCase))
											{
												m_strTemplateFilePath = strTemp;
												bFlag = true;
												bDefault = true;
												break;
											}
										}
									}
								}
							}
					
							// As with plugins, the dialog appears only for two or more distinct
							// paths with no default match. A cancel is reported with a message
							// box, not in the error report.
							if (frmObject.List.Items.Count > 1)
							{
								if (bDefault==false)
								{
									frmObject.ShowDialog();
									if(frmObject.blnOk)
									{
										int intSelIndex = frmObject.List.SelectedIndex;
										if( intSelIndex > -1)
										{
											m_strTemplateFilePath = frmObject.List.Items[intSelIndex].ToString();
											bFlag = true;
										}
									}
									else
									{
										MessageBox.Show("No valid Template File Found","Error");
									}
								}
								else
								{
									bFlag = true;
								}
							}
							else if (frmObject.List.Items.Count == 1)
							{
								if (bDefault==false)
								{
									m_strTemplateFilePath = frmObject.List.Items[0].ToString();
									bFlag = true;
								}
							}
							else
							{
								MessageBox.Show("No valid Template file information found","Error");
							}
						}
						else if (xmlNodeList[0].Attributes["Path"] != null)
						{
							m_strTemplateFilePath = xmlNodeList[0].Attributes["Path"].Value;
							bFlag = true;
						}
					}
					else
					{
						m_arrErrorReport.Add("Template File information not found");
					}
				}
				else
				{
					m_arrErrorReport.Add("Template File information not found");
				}
			}	
			return bFlag;
		}
		
		/// <summary>
		/// ReadTDLInfo is a method that reads TDL Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadTDLInfo(XmlNode xmlPluginNode)
		{
			string strTDLPath = null;
			bool bReturn = false;

			if(xmlPluginNode != null)
			{
				// Both the framework TDL and the plugin TDL entries are required. The result is
				// true only when both Path attributes exist; the paths are stored as written.
				XmlNode xmlTDLNode = xmlPluginNode.SelectSingleNode("FrameworkTDLFile");

				if(xmlTDLNode != null)
				{
					if (xmlTDLNode.Attributes.Count > 0)
					{
						if (xmlTDLNode.Attributes["Path"] != null)
						{
							strTDLPath = xmlTDLNode.Attributes["Path"].Value;
							m_strFrmwrkTDLFilePath = strTDLPath;
							bReturn = true;
						}
						else
						{
							bReturn = false;
							m_arrErrorReport.Add("Framework TDL file Information not found");
						}
					}
					else
					{
						bReturn = false;
						m_arrErrorReport.Add("Framework TDL file Information not found");
					}
				}
				else
				{
					bReturn = false;
					m_arrErrorReport.Add("Framework TDL file Information not found");
				}

				XmlNode xmlPluginNode1 = xmlPluginNode.SelectSingleNode("PluginTDLFile");

				if(xmlPluginNode1 != null)
				{
					if (xmlPluginNode1.Attributes.Count > 0)
					{
						if (xmlPluginNode1.Attributes["Path"] != null)
						{
							strTDLPath = xmlPluginNode1.Attributes["Path"].Value;
							m_strPluginTDLFilePath = xmlPluginNode1.Attributes["Path"].Value;
							// A successful plugin TDL read never overrides a failure already
							// recorded for the framework TDL.
							if (true == bReturn)
							{
								bReturn = true;
							}
						}
						else
						{
							m_arrErrorReport.Add("Plugin TDL file Information not found");
							bReturn = false;
						}
					}
					else
					{
						m_arrErrorReport.Add("Plugin TDL file Information not found");
						bReturn = false;
					}
				}
				else
				{
					m_arrErrorReport.Add("Plugin TDL file Information not found");
					bReturn = false;
				}
			}
			return bReturn;
		}

		/// <summary>
		/// ReadRDLInfo is a method that reads RDL Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadRDLInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = true;

			string strPath = null;
			RDLFiles srtRDLFileInfo = new RDLFiles();
			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("RDLFiles");
				if (xmlNode != null)
				{
					XmlNodeList xmlNodeList = xmlNode.SelectNodes("RDLFile");

					// This branch is always taken, so an RDLFiles node with no RDLFile children
					// succeeds with an empty list.
					if(xmlNodeList != null || xmlNodeList.Count == 0)
					{
						for(int intIndex = 0; intIndex < xmlNodeList.Count; intIndex ++)
						{
							if(xmlNodeList.Item(intIndex).Attributes["Path"] != null)
							{
								strPath = xmlNodeList.Item(intIndex).Attributes["Path"].Value;
								// Both the file path and the Type value are resolved under the RDL
								// folder beneath the base directory. An entry is added only when
								// both attributes exist and an equal entry is not already present.
								srtRDLFileInfo.strFilePath = AppDomain.CurrentDomain.BaseDirectory + CHAR + strRDLFILEPATH + CHAR + strPath;
								if (xmlNodeList.Item(intIndex).Attributes["Type"] != null)
								{
									strPath = xmlNodeList.Item(intIndex).Attributes["Type"].Value;
									srtRDLFileInfo.strFileType = AppDomain.CurrentDomain.BaseDirectory + CHAR + strRDLFILEPATH + CHAR + strPath;
									if(!(m_arrRDLFileInfo.Contains(srtRDLFileInfo)))
									{
										m_arrRDLFileInfo.Add(srtRDLFileInfo);
									}
								}
								else
								{
									bReturn = false;
									// At this point strPath still holds the entry's Path value, so
									// the message names the file whose Type is missing.
									m_arrErrorReport.Add("Type of RDL File " + strPath + " is not found");
								}
							}
							else
							{
								bReturn = false;
								m_arrErrorReport.Add("RDL File Path not found");
							}
						}
					}
					else
					{
						bReturn = false;
						m_arrErrorReport.Add("RDL File informations not found");
					}
				}
				else
				{
					bReturn = false;
					m_arrErrorReport.Add("RDL File informations not found");
				}
			}
			return bReturn;
		}

		/// <summary>
		/// ReadEDLInfo is a method that reads EDL Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadEDLInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = true;

			string strPath = null;
			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("EDLFiles");
				if (xmlNode != null)
				{
					XmlNodeList xmlNodeList = xmlNode.SelectNodes("EDLFile");

					// As with RDL files, an EDLFiles node with no children succeeds with an empty
					// list. Each path is prefixed with the base directory and the EDL folder.
					if(xmlNodeList != null || xmlNodeList.Count == 0)
					{
						for(int intIndex = 0; intIndex < xmlNodeList.Count; intIndex ++)
						{
							if(xmlNodeList.Item(intIndex).Attributes["Path"] != null)
							{
								strPath = xmlNodeList.Item(intIndex).Attributes["Path"].Value;
								if(!(m_arrEDLFilePaths.Contains(strPath)))
								{
									m_arrEDLFilePaths.Add(AppDomain.CurrentDomain.BaseDirectory + CHAR + strEDLFILEPATH + CHAR + strPath);
								}
							}
							else
							{
								m_arrErrorReport.Add("EDL file Path not found");
								bReturn = false;
							}
						}
					}
					else
					{
						m_arrErrorReport.Add("EDL file informations not found");
						bReturn = false;
					}
				}
				else
				{
					m_arrErrorReport.Add("EDL file informations not found");
					bReturn = false;
				}
			}
			return bReturn;
		}

		/// <summary>
		/// ReadIncludesInfo is a method that reads include Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadIncludesInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = true;
			
			string strPath = null;
			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("IncludeFiles");
				if (xmlNode != null)
				{
					XmlNodeList xmlNodeList = xmlNode.SelectNodes("IncludeFile");

					if(xmlNodeList != null)
					{
						for(int intIndex = 0; intIndex < xmlNodeList.Count; intIndex ++)
						{
							if(xmlNodeList.Item(intIndex).Attributes["Path"] != null)
							{
								strPath = xmlNodeList.Item(intIndex).Attributes["Path"].Value;
								if(!(m_arrIncFilePaths.Contains(strPath)))
								{
									m_arrIncFilePaths.Add(strPath);
								}
							}
							else
							{
								m_arrErrorReport.Add("Include file path not found");
								bReturn = false;
							}
						}
					}
					else
					{
						m_arrErrorReport.Add("Include file information not found");
						bReturn = false;
					}
				}
				else
				{
					m_arrErrorReport.Add("Include file information not found");
					bReturn = false;
				}
			}
			else
			{
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// ReadViewFileInfo is a method that reads view file Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadViewFileInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = false;
			string strPath = null;

			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("ViewFiles");
				if (xmlNode != null)
				{
					XmlNodeList xmlNodeList = xmlNode.SelectNodes("ViewFile");

					if(xmlNodeList != null)
					{
						// View files are required. A missing section or an empty list is reported
						// through a message box, not the error report, so the report dialog may
						// stay hidden for this failure.
						if(xmlNodeList.Count > 0)
						{
							for(int intIndex = 0; intIndex < xmlNodeList.Count; intIndex ++)
							{
								if(xmlNodeList.Item(intIndex).Attributes["Path"] != null)
								{
									strPath = xmlNodeList.Item(intIndex).Attributes["Path"].Value;
									m_arrViewFilePaths.Add(strPath);
									// The result reflects only the last ViewFile entry. A missing
									// path in an earlier entry is logged, but a later valid entry
									// turns the result back to true.
									bReturn = true;
								}
								else
								{
									m_arrErrorReport.Add("View file path not found");
									bReturn = false;
								}
							}
						}
						else
						{
							MessageBox.Show("View file not found","Error");
							bReturn = false;
						}
					}
					else
					{
						MessageBox.Show("View file not found","Error");
						bReturn = false;
					}
				}
				else
				{
					MessageBox.Show("View file not found","Error");
					bReturn = false;
				}
			}
			else
			{
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// ReadHelpInfo is a method that reads Help Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadHelpInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = true;

			if(xmlPluginNode != null)
			{
				// Help settings are optional: a missing HelpFile node, or one without a path
				// attribute, still succeeds. Once a path is given, an unknown help name or a
				// missing index makes the result false without adding anything to the error
				// report.
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("HelpFile");

				if(xmlNode != null)
				{
					if(xmlNode.Attributes.Count > 0)
					{
						if(xmlNode.Attributes[Constants.HELPFILE_PATH] != null)
						{
							m_srtHelpinfo.strHelpFilePath = xmlNode.Attributes[Constants.HELPFILE_PATH].Value;

							XmlNodeList xmlChildNodeList = xmlNode.SelectNodes(Constants.FRAMEWORKDLG_HELP_INDICES);

							if((xmlChildNodeList != null) && (xmlChildNodeList.Count > 0))
							{
								for(int intCount = 0; intCount < xmlChildNodeList.Count; intCount++)
								{
									if(xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_NAME] != null)
									{
										if(xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_NAME].Value != null)
										{
											// Help names are compared after upper-casing, so
											// "Login" and "LOGIN" both fill the login index.
											switch(xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_NAME].Value.ToUpper())
											{
												case "LOGIN":
													if(xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX] != null)
													{
														m_srtHelpinfo.strLoginHelpIndex = xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX].Value;
													}
													else
													{
														bReturn = false;
													}
													break;
												case "ZOOM":
													if(xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX] != null)
													{
														m_srtHelpinfo.strZoomHelpIndex = xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX].Value;
													}
													else
													{
														bReturn = false;
													}
													break;
												case "FIND":
													if(xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX] != null)
													{
														m_srtHelpinfo.strFindHelpIndex = xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX].Value;
													}
													else
													{
														bReturn = false;
													}
													break;
												case "OPEN":
													if(xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX] != null)
													{
														m_srtHelpinfo.strOpenHelpIndex = xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX].Value;
													}
													else
													{
														bReturn = false;
													}
													break;
												case "NEW":
													if(xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX] != null)
													{
														m_srtHelpinfo.strNewHelpIndex = xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX].Value;
													}
													else
													{
														bReturn = false;
													}
													break;
												case "SAVE":
													if(xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX] != null)
													{
														m_srtHelpinfo.strSaveHelpIndex = xmlChildNodeList[intCount].Attributes[Constants.HELPFILE_INDEX].Value;
													}
													else
													{
														bReturn = false;
													}
													break;
												default:
													bReturn = false;
													break;
											}
										}
										else
										{
											bReturn = false;
										}
									}
									else
									{
										bReturn = false;
									}
								}
							}
						}
					}
				}
			}
			else
			{
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// ReadSplashInfo is a method that reads Splash Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadSplashInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = true;
			
			// The whole Splash section is optional, and this reader always succeeds.
			XmlNode xmlNode = xmlPluginNode.SelectSingleNode("Splash");
			
			if(xmlNode != null)
			{
				XmlNode xmlChildNode = null;
				xmlChildNode = xmlNode.SelectSingleNode("Image");

				if (xmlChildNode != null)
				{
					// The splash image is resolved directly under the base directory, not under
					// Includes.
					m_srtSplashConfig.strSplashImage = AppDomain.CurrentDomain.BaseDirectory + CHAR + xmlChildNode.InnerText;
				}
				xmlChildNode = xmlNode.SelectSingleNode("SpinColor");

				if (xmlChildNode != null)
				{
					m_srtSplashConfig.strSpinColor = xmlChildNode.InnerText;
				}
				
				xmlChildNode = xmlNode.SelectSingleNode("Height");

				if (xmlChildNode != null)
				{
					try
					{
						// A height, width or position that does not parse keeps its previous
						// value, which is zero for a fresh splash info.
						m_srtSplashConfig.intHeight = Convert.ToInt32(xmlChildNode.InnerText);						
					}
					catch(Exception)
					{
					}
				}

				xmlChildNode = xmlNode.SelectSingleNode("Width");

				if (xmlChildNode != null)
				{
					try
					{
						m_srtSplashConfig.intWidth = Convert.ToInt32(xmlChildNode.InnerText);						
					}
					catch(Exception)
					{
					}
				}

				// Busy and spin colours are reset to null first, so an absent or empty value
				// yields null rather than a stale or empty string. This also replaces the
				// SpinColor value read earlier in this method.
				m_srtSplashConfig.strBusySpinColor=null;
				xmlChildNode=xmlNode.SelectSingleNode("BusySpinColor");
				if (xmlChildNode!=null && xmlChildNode.InnerText!= Constants.EMPTY_STRING)
				{
					m_srtSplashConfig.strBusySpinColor = xmlChildNode.InnerText;						
				}
				
				m_srtSplashConfig.strSpinColor = null;
				xmlChildNode = xmlNode.SelectSingleNode("SpinColor");

				if (xmlChildNode != null && xmlChildNode.InnerText!= Constants.EMPTY_STRING)
				{
					m_srtSplashConfig.strSpinColor = xmlChildNode.InnerText;
				}

				xmlChildNode = xmlNode.SelectSingleNode("PositionX");
				if (xmlChildNode != null)
				{
					try
					{
						m_srtSplashConfig.intPositionX = Convert.ToInt32(xmlChildNode.InnerText);						
					}
					catch(Exception)
					{
					}
				}

				xmlChildNode = xmlNode.SelectSingleNode("PositionY");
				if (xmlChildNode != null)
				{
					try
					{
						m_srtSplashConfig.intPositionY = Convert.ToInt32(xmlChildNode.InnerText);						
					}
					catch(Exception)
					{
					}
				}

				bReturn = true;
			}
			return bReturn;
		}

		/// <summary>
		/// ReadUserManagementInfo is a method that reads UserManagement Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadUserManagementInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = true;

			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("UserManagement");
				if (xmlNode != null)
				{
					// The sub-checks' own results are ignored. Only an exception thrown while
					// reading them fails this step; otherwise an incomplete section still
					// succeeds.
					try
					{
						XmlNode xmlHierarchy = xmlNode.SelectSingleNode(Constants.USERMGT_HIERARCHYLEVELS);
						Check_UpdateUserMgmt_Hierarchy(xmlHierarchy);
						
						XmlNode xmlEntities = xmlNode.SelectSingleNode(Constants.USERMGT_ENTITIES);
						Check_UpdateUserMgmt_Entities(xmlEntities);

						XmlNode xmlViews = xmlNode.SelectSingleNode(Constants.USERMGT_VIEWS);
						Check_UpdateUserMgmt_Views(xmlViews);
						
						XmlNode xmlTFs = xmlNode.SelectSingleNode(Constants.USERMGT_TFS);
						Check_UpdateUserMgmt_TFs(xmlTFs);
						
						XmlNode xmlUsers = xmlNode.SelectSingleNode("Users");
						Check_UpdateUserMgmt_Users(xmlUsers);

						XmlNode xmlRoles = xmlNode.SelectSingleNode("Roles");
						Check_UpdateUserMgmt_Roles(xmlRoles);

						XmlNode xmlPrivilege = xmlNode.SelectSingleNode("Privileges");
						Check_UpdateUserMgmt_Privilege(xmlPrivilege);
						
						bReturn = true;
					}
					catch(Exception)
					{
						m_arrErrorReport.Add("Invalid User Management settings");
						bReturn = false;
					}
				}
				else
				{
					bReturn = false;
					m_arrErrorReport.Add("User Management settings not found");
				}
			}
			else
			{
				bReturn = false;
			}
			return bReturn;
		}
		
		/// <summary>
		/// Check_UpdateUserMgmt_Hierarchy is a method that reads UserManagement Hierarchy Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlHierarchy">
		/// Hierarchy Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool Check_UpdateUserMgmt_Hierarchy(XmlNode xmlHierarchy)
		{
			bool bReturn = true;
			
			// Each level is optional. A level node that is present must carry the name attribute,
			// otherwise the result is false.
			if(xmlHierarchy != null)
			{
				XmlNode xmlLevel1 = xmlHierarchy.SelectSingleNode(Constants.USERMGT_HIERARCHY_LEVEL1);
				if(xmlLevel1 != null)
				{
					if(xmlLevel1.Attributes.Count > 0)
					{
						if(xmlLevel1.Attributes[Constants.USERMGT_HIERARCHY_LEVEL_NAME] != null)
						{
							m_srtUserManagementStrings.m_strLevel1Name = xmlLevel1.Attributes[Constants.USERMGT_HIERARCHY_LEVEL_NAME].Value;
						}
						else
						{
							bReturn = false;
						}
					}
					else
					{
						bReturn = false;
					}
				}

				XmlNode xmlLevel2 = xmlHierarchy.SelectSingleNode(Constants.USERMGT_HIERARCHY_LEVEL2);
				if(xmlLevel2 != null)
				{
					if(xmlLevel2.Attributes.Count > 0)
					{
						if(xmlLevel2.Attributes[Constants.USERMGT_HIERARCHY_LEVEL_NAME] != null)
						{
							m_srtUserManagementStrings.m_strLevel2Name = xmlLevel2.Attributes[Constants.USERMGT_HIERARCHY_LEVEL_NAME].Value;
						}
						else
						{
							bReturn = false;
						}
					}
					else
					{
						bReturn = false;
					}
				}

				XmlNode xmlLevel3 = xmlHierarchy.SelectSingleNode(Constants.USERMGT_HIERARCHY_LEVEL3);
				if(xmlLevel3 != null)
				{
					if(xmlLevel3.Attributes.Count > 0)
					{
						if(xmlLevel3.Attributes[Constants.USERMGT_HIERARCHY_LEVEL_NAME] != null)
						{
							m_srtUserManagementStrings.m_strLevel3Name = xmlLevel3.Attributes[Constants.USERMGT_HIERARCHY_LEVEL_NAME].Value;
						}
						else
						{
							bReturn = false;
						}
					}
					else
					{
						bReturn = false;
					}
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Check_UpdateUserMgmt_Entities is a method that reads UserManagement Entities Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlEntities">
		/// Entities Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool Check_UpdateUserMgmt_Entities(XmlNode xmlEntities)
		{
			bool bReturn = true;

			if(xmlEntities != null)
			{
				XmlNode xmlEntity = xmlEntities.SelectSingleNode(Constants.USERMGT_ENTITIES_ENTITY);
				if(xmlEntity != null)
				{
					if(xmlEntity.Attributes.Count > 0)
					{
						if(xmlEntity.Attributes[Constants.USERMGT_ENTITIES_ENTITY_EVENTNAME] != null)
						{
							m_srtUserManagementStrings.m_strEntityEventName = xmlEntity.Attributes[Constants.USERMGT_ENTITIES_ENTITY_EVENTNAME].Value;
						}
						else
						{
							bReturn = false;
						}
					}
					else
					{
						bReturn = false;
					}
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Check_UpdateUserMgmt_Views is a method that reads UserManagement Views Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlViews">
		/// Views Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool Check_UpdateUserMgmt_Views(XmlNode xmlViews)
		{
			bool bReturn = true;

			if(xmlViews != null)
			{
				XmlNode xmlView = xmlViews.SelectSingleNode(Constants.USERMGT_VIEW_ACTION);
				if(xmlView != null)
				{
					if(xmlView.Attributes.Count > 0)
					{
						if(xmlView.Attributes[Constants.USERMGT_VIEW_ACTION_NAME] != null)
						{
							m_srtUserManagementStrings.m_strViewActionName = xmlView.Attributes[Constants.USERMGT_VIEW_ACTION_NAME].Value;
						}
						else
						{
							bReturn = false;
						}
					}
					else
					{
						bReturn = false;
					}
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Check_UpdateUserMgmt_TFs is a method that reads UserManagement TFS Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlTFs">
		/// TFS Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool Check_UpdateUserMgmt_TFs(XmlNode xmlTFs)
		{
			bool bReturn = true;

			if(xmlTFs != null)
			{
				XmlNode xmlTF = xmlTFs.SelectSingleNode(Constants.USERMGT_TFS_ACTION);
				if(xmlTF != null)
				{
					if(xmlTF.Attributes.Count > 0)
					{
						if(xmlTF.Attributes[Constants.USERMGT_TFS_ACTION_NAME] != null)
						{
							m_srtUserManagementStrings.m_strTFActionName = xmlTF.Attributes[Constants.USERMGT_TFS_ACTION_NAME].Value;
						}
						else
						{
							bReturn = false;
						}
					}
					else
					{
						bReturn = false;
					}
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Check_UpdateUserMgmt_Users is a method that reads UserManagement Users Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlUsers">
		/// Users Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool Check_UpdateUserMgmt_Users(XmlNode xmlUsers)
		{
			bool bReturn = true;

			if(xmlUsers != null)
			{
				// InnerText of an existing node is never null, so an empty element is stored as an
				// empty label.
				if(xmlUsers.InnerText != null)
				{
					m_srtUserManagementStrings.m_strUserName = xmlUsers.InnerText;
				}
				else
				{
					bReturn = false;
				}
			}
			return bReturn;
		}
		
		/// <summary>
		/// Check_UpdateUserMgmt_Roles is a method that reads UserManagement Roles Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlRoles">
		/// Roles Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool Check_UpdateUserMgmt_Roles(XmlNode xmlRoles)
		{
			bool bReturn = true;

			if(xmlRoles != null)
			{
				if(xmlRoles.InnerText != null)
				{
					m_srtUserManagementStrings.m_strRoleName = xmlRoles.InnerText;
				}
				else
				{
					bReturn = false;
				}
			}
			return bReturn;
		}
		
		/// <summary>
		/// Check_UpdateUserMgmt_Privilege is a method that reads UserManagement Privilege Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPrivilege">
		/// Privilege Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool Check_UpdateUserMgmt_Privilege(XmlNode xmlPrivilege)
		{
			bool bReturn = true;

			if(xmlPrivilege != null)
			{
				if(xmlPrivilege.InnerText != null)
				{
					m_srtUserManagementStrings.m_strPrivilegeName = xmlPrivilege.InnerText;
				}
				else
				{
					bReturn = false;
				}
			}
			return bReturn;
		}

		/// <summary>
		/// ReadRootEntityInfo is a method that reads RootEntity Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadRootEntityInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = true;

			if(xmlPluginNode != null)
			{
				// A default of 1001 is set first. A missing or unparseable TypeCode keeps this
				// default but is still reported and fails the step.
				m_intRootEntityTypeCode = 1001;

				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("RootEntity");
				if(xmlNode != null)
				{
					if(xmlNode.Attributes.Count > 0)
					{
						if (xmlNode.Attributes["TypeCode"] != null)
						{
							try
							{
								m_intRootEntityTypeCode = Convert.ToInt32(xmlNode.Attributes["TypeCode"].Value);
							}
							catch(Exception)
							{
								m_arrErrorReport.Add("Root Entity Type Code is not found");
								bReturn = false;
							}
						}
						else
						{
							m_arrErrorReport.Add("Root Entity Type Code is not found");
							bReturn = false;
						}
					}
					else
					{
						m_arrErrorReport.Add("Root Entity Type Code is not found");
						bReturn = false;
					}
				}
				else
				{
					m_arrErrorReport.Add("Root Entity Type Code is not found");
					bReturn = false;
				}
			}	
			else
			{
				bReturn = false;
			}

			return bReturn;
		}

		/// <summary>
		/// ReadPrintInfo is a method that reads Print Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadPrintInfo(XmlNode xmlPluginNode)
		{
			bool blnReturn = true;
			
			if(xmlPluginNode != null)
			{
				// Both print flags fall back to false whenever the plugin node exists, overriding
				// the field initialiser's true. Values that Convert.ToBoolean rejects (anything
				// other than "True" or "False" in any case) keep false.
				m_bPrintRootAlways = false;
				m_bPrintOption = false;
				
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("Print");
				if(xmlNode != null)
				{
					if(xmlNode.Attributes.Count > 0)
					{
						if (xmlNode.Attributes["RootAlways"] != null)
						{
							try
							{
								m_bPrintRootAlways = Convert.ToBoolean(xmlNode.Attributes["RootAlways"].Value);
							}
							catch(Exception)
							{
							}
						}
						if (xmlNode.Attributes["PrintOption"] != null)
						{
							try
							{
								m_bPrintOption = Convert.ToBoolean(xmlNode.Attributes["PrintOption"].Value);
							}
							catch(Exception)
							{
							}
						}
					}
				}
			}	
			else
			{
				blnReturn = false;
			}

			return blnReturn;
		}

		/// <summary>
		/// ReadEntityNamingInfo is a method that reads Entity Naming Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadEntityNamingInfo(XmlNode xmlPluginNode)
		{
			bool blnReturn = true;
			
			if(xmlPluginNode != null)
			{
				// The defaults are naming level 3 and start index 1. An unparseable attribute
				// keeps the default and is not reported.
				m_intEntityNameLvl = 3;
				m_intStartIndex = 1;
				
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("EntityNaming");
				if(xmlNode != null)
				{
					if(xmlNode.Attributes.Count > 0)
					{
						if (xmlNode.Attributes["Level"] != null)
						{
							try
							{
								m_intEntityNameLvl = Convert.ToInt32(xmlNode.Attributes["Level"].Value);
							}
							catch(Exception)
							{

							}
						}

						if (xmlNode.Attributes["StartIndex"] != null)
						{
							try
							{
								m_intStartIndex = Convert.ToInt32(xmlNode.Attributes["StartIndex"].Value);
							}
							catch(Exception)
							{
				
							}
						}
					}
				}
			}	
			else
			{
				blnReturn = false;
			}
			return blnReturn;
		}
		
		/// <summary>
		/// ReadMDIInfo is a method that reads MDI Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadMDIInfo(XmlNode xmlPluginNode)
		{
			bool blnReturn = true;
			
			if(xmlPluginNode != null)
			{
				// Both flags default to false, so a missing DocumentInterface section means the
				// multi-document interface with no confirmation.
				m_srtMDIinfo.IsSDI = false;
				m_srtMDIinfo.IsConfirmationNeeded = false;
				
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("DocumentInterface");
				if(xmlNode != null)
				{
					if(xmlNode.Attributes.Count > 0)
					{
						if (xmlNode.Attributes["IsSDI"] != null)
						{
							try
							{
								m_srtMDIinfo.IsSDI = Convert.ToBoolean(xmlNode.Attributes["IsSDI"].Value);
							}
							catch(Exception)
							{
							}
						}
						if (xmlNode.Attributes["IsConfirmationNeeded"] != null)
						{
							try
							{
								
								m_srtMDIinfo.IsConfirmationNeeded = Convert.ToBoolean(xmlNode.Attributes["IsConfirmationNeeded"].Value);
							}
							catch(Exception)
							{
							}
						}
					}
				}
			}	
			else
			{
				blnReturn = false;
			}

			return blnReturn;
		}

		/// <summary>
		/// ReadInstanceSupportInfo is a method that reads InstanceSupport Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadInstanceSupportInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = true;
			// The flag is cleared before reading, so an absent or invalid Required attribute means
			// no instance support.
			m_bInstanceSupport = false;

			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("InstanceSupport");
				if(xmlNode != null)
				{
					if(xmlNode.Attributes.Count > 0)
					{
						if (xmlNode.Attributes["Required"] != null)
						{
							try
							{
								m_bInstanceSupport = Convert.ToBoolean(xmlNode.Attributes["Required"].Value);
							}
							catch(Exception)
							{
							}
						}
					}
				}
			}	
			else
			{
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// ReadRunTime is a method that reads Run Time file Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadRunTime(XmlNode xmlPluginNode)
		{
			bool bReturn = true;
			
			if(xmlPluginNode != null)
			{
				// This default runtime name is kept when the Runtime node or its Path attribute is
				// missing.
				m_strRuntimePath = "Toolstudio.exe";
				
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("Runtime");
				if(xmlNode != null)
				{
					if(xmlNode.Attributes.Count > 0)
					{
						if (xmlNode.Attributes["Path"] != null)
						{
							try
							{
								m_strRuntimePath = xmlNode.Attributes["Path"].Value;
							}
							catch(Exception)
							{
							}
						}
					}
				}
			}	
			else
			{
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// ReadClipboardSettingInfo is a method that reads Clipboard Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadClipboardSettingInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = true;
			
			if(xmlPluginNode != null)
			{
				// The undo/redo depth defaults to 20. A value that does not parse keeps 20
				// silently; no range is enforced, so zero or a negative number is accepted.
				m_intNoofUndoRedo = 20;
				
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("ClipboardSettings");
				if(xmlNode != null)
				{
					if(xmlNode.Attributes.Count > 0)
					{
						if (xmlNode.Attributes["NoofUndoRedo"] != null)
						{
							try
							{
								m_intNoofUndoRedo = Convert.ToInt32(xmlNode.Attributes["NoofUndoRedo"].Value);
							}
							catch(Exception)
							{
							}
						}
					}
				}
			}	
			else
			{
				bReturn = false;
			}
			return bReturn;
		}

		/// <summary>
		/// ReadLicenseInfo is a method that reads license Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadLicenseInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = true;

			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode(Constants.LICENSE);

				if(xmlNode != null)
				{
					XmlNode xmlChildNode = xmlNode.SelectSingleNode(Constants.APPLICATION);
					if(xmlChildNode != null)
					{
						if (xmlChildNode.Attributes.Count > 0)
						{
							if (xmlChildNode.Attributes["Name"] != null)
							{
								m_strLicenseApplicationName = xmlChildNode.Attributes["Name"].Value;
							}
							if (xmlChildNode.Attributes["Version"] != null)
							{
								m_strLicenseVersionName = xmlChildNode.Attributes["Version"].Value;
							}
							if(xmlChildNode.Attributes["VendorName"] != null)
							{
								m_strLicenseVendorName = xmlChildNode.Attributes["VendorName"].Value;
							}
						}
					}
				}
				else
				{
					bReturn = false;
				}
			}
			else
			{
				bReturn = false;
			}
			return bReturn;
		}
		
		/// <summary>
		/// AssignDefaultLogInfo is a method that assigns Default Log Information
		/// </summary>
		private void AssignDefaultLogInfo()
		{
			m_srtExceptioninfo.strIPAddress = "203.0.113.10";
			m_srtExceptioninfo.intPort = 9000;
			string strFilePath =System.Environment.CurrentDirectory;
			strFilePath += "\\" + "DefaultLog.txt"; 
			m_srtExceptioninfo.strLogFilePath = strFilePath;
			m_srtExceptioninfo.intNoOfBackups = 1;
			m_srtExceptioninfo.intSizeOfBackups = 5000;
			m_srtExceptioninfo.bAllowLogFile = true;
		}

		/// <summary>
		/// ReadProjectStorageTypeInfo is a method that reads ProjectStorageType Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadProjectStorageTypeInfo(XmlNode xmlPluginNode)
		{
			string strStorageType = null;
			bool bReturn = false;
			
			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("Project");
				if(xmlNode != null)
				{
					if (xmlNode.Attributes.Count > 0)
					{
						if (xmlNode.Attributes["StorageType"] != null)
						{
							strStorageType = xmlNode.Attributes["StorageType"].Value;
							try
							{
								// Enum.Parse here is case-sensitive and also accepts numeric text.
								// Any other unknown value falls back to XML and still counts as
								// success.
								m_enmProjectStorageType =(enmProjectStorageType)Enum.Parse(m_enmProjectStorageType.GetType(), strStorageType);
							}
							catch(Exception)
							{
								m_enmProjectStorageType =enmProjectStorageType.XML;
							}
							
							bReturn =true;
						}
						else
						{
							m_arrErrorReport.Add("Project Storage type info not found");
							bReturn =false;
						}
					}
					else
					{
						m_arrErrorReport.Add("Project Storage type info not found");
						bReturn =false;
					}
				}
				else
				{
					m_arrErrorReport.Add("Project Storage type info not found");
					bReturn =false;
				}
			}
			return bReturn;
		}

		/// <summary>
		/// ReadProjectExtensionInfo is a method that reads ProjectStorageType Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private bool ReadProjectExtensionInfo(XmlNode xmlPluginNode)
		{
			bool bReturn = false;
			if(xmlPluginNode != null)
			{
				// The extension is read from the same Project node as the storage type. It is
				// required: a missing attribute is reported and fails the step.
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("Project");
				if(xmlNode != null)
				{
					if (xmlNode.Attributes.Count > 0)
					{
						if (xmlNode.Attributes["ProjectExtension"] != null)
						{
							try
							{
								m_strProjectFileExtension = xmlNode.Attributes["ProjectExtension"].Value;
							}
							catch(Exception)
							{
							}
							bReturn =true;
						}
						else
						{
							m_arrErrorReport.Add("Project Extension info not found");
							bReturn =false;
						}
					}
					else
					{
						m_arrErrorReport.Add("Project Extension info not found");
						bReturn =false;
					}
				}
				else
				{
					m_arrErrorReport.Add("Project Extension info not found");
					bReturn =false;
				}
			}
			return bReturn;
		}

		/// <summary>
		/// ReadSimulationModeInfo is a method that reads SimulationMode Information, from the xml configuration file
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false
		/// </returns>
		private  bool ReadSimulationModeInfo(XmlNode xmlPluginNode)
		{
			bool blnReturn = true;
			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode("Simulation");

				// The test only checks that some attribute exists, then reads "Mode". When Mode is
				// missing the lookup throws, and the catch selects DEALLOCATE. An absent
				// Simulation node leaves the previous approach unchanged.
				if(xmlNode != null && xmlNode.Attributes.Count > 0 && xmlNode.Attributes[0] != null)
				{
					try
					{
						m_objSimApproach = (enmCEapproach)Enum.Parse(m_objSimApproach.GetType(),xmlNode.Attributes["Mode"].Value.ToString());			
					}
					catch (Exception)
					{
						m_objSimApproach = enmCEapproach.DEALLOCATE;
					}
				}
			}
			else
			{
				blnReturn = false;
			}
			return blnReturn;
		}
		
		/// <summary>
		/// Get Simulation Mode Info.
		/// </summary>
		/// <returns>
		/// enmCEapproach
		/// </returns>
		public enmCEapproach GetSimulationApproach()
		{
			return m_objSimApproach;
		}
		
			
		/// <summary>
		/// ReadAuditTrailTableSizeInfo method will parse ATmaxSizes values
		/// </summary>
		/// <param name="xmlPluginNode">
		/// PluginNode Node
		/// </param>
		/// <returns>
		/// returns true on succesful completion else returns false.
		/// </returns>
		private  bool ReadAuditTrailTableSizeInfo(XmlNode xmlPluginNode)
		{
			bool blnReturn = true;
			if(xmlPluginNode != null)
			{
				XmlNode xmlNode = xmlPluginNode.SelectSingleNode(Constants.AT_TAG);
				
				if(xmlNode != null )
				{ 
					if(xmlNode.Attributes.Count > 4 )
					{
						try 
                        { 
							if(xmlNode.Attributes[Constants.AT_MaxProperties_TAG] !=null)
							{	
								bool blnstatus = int.TryParse(xmlNode.Attributes[Constants.AT_MaxProperties_TAG].Value, out m_objCongifValues.MaxProperties);
							}
							else
							{  
								m_objCongifValues.MaxProperties = 0;
							}
							if(xmlNode.Attributes[Constants.AT_MaxEvents_TAG] !=null)
							{	
								bool blnstatus = int.TryParse(xmlNode.Attributes[Constants.AT_MaxEvents_TAG].Value, out m_objCongifValues.MaxEvents);
							}
							else
							{  
								m_objCongifValues.MaxEvents = 0;
							}
							if( xmlNode.Attributes[Constants.AT_MaxUsers_TAG] != null)
							{	
								
								bool blnstatus = int.TryParse(xmlNode.Attributes[Constants.AT_MaxUsers_TAG].Value, out m_objCongifValues.MaxUsers);
							}
							else
							{  
								m_objCongifValues.MaxUsers = 0;
							}
							if(xmlNode.Attributes[Constants.AT_MaxEntities_TAG] != null)
							{	
								
								bool blnstatus = int.TryParse(xmlNode.Attributes[Constants.AT_MaxEntities_TAG].Value, out m_objCongifValues.MaxEntities);
							}
							else
							{  
								m_objCongifValues.MaxEntities = 0;
							}
							if(xmlNode.Attributes[Constants.AT_PromptPercent_TAG] !=null)
							{	
								bool blnstatus = float.TryParse(xmlNode.Attributes[Constants.AT_PromptPercent_TAG].Value, out m_objCongifValues.PromptPercent);
							}
							else
							{  
								m_objCongifValues.PromptPercent = 0;
							}
							
						}
						catch(Exception)
						{
							m_objCongifValues.MaxEntities = 0;
							m_objCongifValues.MaxEvents = 0;
							m_objCongifValues.MaxProperties = 0;
							m_objCongifValues.MaxUsers = 0;
							m_objCongifValues.PromptPercent = 0;
						}
					}
					else
					{
						m_objCongifValues.MaxEntities = 0;
						m_objCongifValues.MaxEvents = 0;
						m_objCongifValues.MaxProperties = 0;
						m_objCongifValues.MaxUsers = 0;
						m_objCongifValues.PromptPercent = 0;
					}
				}
				else
				{
					m_objCongifValues.MaxEntities = 0;
					m_objCongifValues.MaxEvents = 0;
					m_objCongifValues.MaxProperties = 0;
					m_objCongifValues.MaxUsers = 0;
					m_objCongifValues.PromptPercent = 0;
				}
			}
			else
			{ 
				m_objCongifValues.MaxEntities = 0;
				m_objCongifValues.MaxEvents = 0;
				m_objCongifValues.MaxProperties = 0;
				m_objCongifValues.MaxUsers = 0;
				m_objCongifValues.PromptPercent = 0;
				
				blnReturn = false;
			}
			return blnReturn;
		}
		
		/// <summary>
		/// Get ATConfigValues.
		/// </summary>
		/// <returns>
		/// ATMAXValues.
		/// </returns>
		public AT_ConfigValues GetATConfigValues()
		{
			return m_objCongifValues;
		}
		
		/// <summary>
		/// Crash handling event handler
		/// </summary>
		public void EventHandler(object sender, EntityEventArgs args)
		{
		}
	}
}
