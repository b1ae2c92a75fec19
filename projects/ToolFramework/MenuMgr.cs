using System;
using System.IO;
using System.Collections;
using System.Resources;
using System.Globalization;
using System.Threading;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
namespace ToolFramework
{
	/// <summary>
	/// MenuMgr class implements all the IMenuMgr and IMgr methods. This class 
	/// act as a MainMenuController
	/// 
	/// </summary>
	public class MenuMgr : IMenuMgr, IMgr, ILocalizable, IHandler, IControl
	{
        #region Members
        #region Event declaration

        public event PropertyValueChangedDelegate eventMenuEnabler;

        #endregion Event declaration

        private string m_strMenubarLocation = "top"; // Docking postion of MenuBar
		private IToolInfrastructure m_objIToolInfrastructure;		// Toolfrm's IToolInfrastructure interface.
		private IMainFrame m_objIMainFrm;					// Toolfrm's IMainFrame interface.
		private IExceptionMgr m_objIExceptionMgr;			// Toolfrm's IExceptionMgr interface.
		private ResourceManager m_objRM;					// Culture Resource Object
		private CultureInfo m_objCultureInfo;				// Culture Resource Object
		private MenuStrip m_menuStrip;						// Toolfrm's Menu bar
		private CustomMenuItem m_objMenuItem;				// Menu item.
		private CustomMenuItem m_objInnerMenuItem;			// SubMenu item.
		private XmlNode m_xmlMenuNode;						// Menus node loaded from configuration file.
		private Hashtable m_arrDefaultVisibleMenus;			// Default visible menu.
		private Hashtable m_arrDefaultEnableMenus;			// Default Enabled menus.
		private Hashtable m_arrDefaultCheckedMenus;			// Default Checked menus.
        private string m_strFileName = "MenuMgr.cs";      // for exception hanndling
        #endregion Members

        #region Constructor

        /// <summary>
		/// Class constructor.
		/// </summary>
		public MenuMgr()
		{
			m_menuStrip = new MenuStrip();			
			m_objInnerMenuItem = null;
			m_objMenuItem = null;
		}        
        #endregion Constructor

        /// <summary>
        /// Connect the member variables to respective instances.
        /// </summary>
        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
            m_objIMainFrm = objIToolInfrastructure.GetIMainFrame();
            m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
        }

        #region IMenuMgr implementation

        #region IMgr implementation

        /// <summary>
        /// Initialize the class.
        /// </summary>
        /// <returns></returns>
        public bool Initialize()
		{
			bool bRet = false;
			bool bFrameworkMenu = false;
			bool bTDLMenu = false;
			//Load framework default menu configuration from ToolConfiguratoin file.
			bFrameworkMenu = LoadDefaultFrameworkMenus();
			// Load tdl default menu configuration from ToolConfiguratoin file.
			bTDLMenu = LoadDefaultTDLMenus();
			if((bFrameworkMenu)|| (bTDLMenu))
			{
				// The default snapshots are taken once, after both framework and TDL menus are
				// loaded, so later show or enable calls compare against the configured starting
				// state.
				m_arrDefaultVisibleMenus = GetVisibleMenus(true);
				m_arrDefaultEnableMenus = GetEnabledMenus(true);
				m_arrDefaultCheckedMenus = GetCheckedMenus(true);
                bRet = m_objIMainFrm.SetMainMenuStrip(m_menuStrip, m_strMenubarLocation);
			}
			// Always returns true, even when neither menu set loaded or SetMainMenuStrip failed;
			// bRet is set but not returned, so callers cannot detect a failed initialization.
			return true;
		}
		/// <summary>
		/// Uninitialize the class.
		/// </summary>
		/// <returns></returns>
		public bool Uninitialize()
		{
			bool bRet = false;
			ClearAll();
			bRet = true;
			return bRet;
		}

		/// <summary>
		/// Clear all the class members.
		/// </summary>
		private void ClearAll()
		{
		}

		/// <summary>
		/// Placeholder for test execution.
		/// </summary>
		public void ExecuteTest()
		{
		}

		/// <summary>
		/// Refresh the localized items manager infrastructure
		/// </summary>
		/// <param name="objCultureInfo">New culture.</param>
		/// <param name="objRM">New recource manager.</param>
		public void Localize(CultureInfo objCultureInfo,ResourceManager objRM)
		{
			// Check the parameters validation and change the culture.
			if(objCultureInfo!= null && objRM != null)
			{
				m_objRM = objRM;
				m_objCultureInfo = objCultureInfo;
				// Both culture and UI culture change for the calling thread, which affects
				// formatting and resource lookup beyond the menu.
				Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
				Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
			}
		}
		#endregion IMgr implementation

		#region IMainMenu implementation

		/// <summary>
		/// Hides all the menus in framework menu bar.
		/// </summary>
		/// <returns>True on success, false on failure.</returns>
		public bool HideAllMenuItems()
		{
			for(int i = 0; i < m_menuStrip.Items.Count; i++)
			{
				if(m_menuStrip.Items[i] is CustomMenuItem)
				{
					// For File menu it has Logon / Logoff & Exit. 
					// These two menus should be always enable. 
					// other menus shoul be hide.
					if (m_menuStrip.Items[i].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING) == m_objRM.GetString("FILE"))
					{
						for (int j = 0; j < ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.Count; j++)
						{
							// Exit and Logoff stay visible and enabled so the user can still leave
							// or log on when every other item is hidden.
							if (((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING)==m_objRM.GetString("EXIT")
								|| ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING)==m_objRM.GetString("LOGOFF")
								)
							{
								if(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING)==m_objRM.GetString("LOGOFF"))
								{
									// This is to change the name to Logon
									((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text = Constants.MENU_SEPARATOR_KEY + m_objRM.GetString("LOGON");							
									((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).MenuCode = Constants.MENU_CODE_LOGON;								
								}
								// The text compared here was just rewritten to Logon when it was
								// Logoff, so only the Exit item reaches this branch; it
								// re-prefixes the access key.
								if(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING)==m_objRM.GetString("EXIT"))
								{
									((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text = Constants.MENU_SEPARATOR_KEY + m_objRM.GetString("EXIT");																	
								}
							}
							else
							{
								if(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j] is CustomMenuItem)
								{
									((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).VisibleINUI = false;
								}
								((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Visible =false;
								((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Enabled =false;
							}
						}
					}
					else
					{
						for (int j = 0; j < ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.Count; j++)
						{
							if(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j] is CustomMenuItem)
							{
								((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).VisibleINUI = false;
							}
							((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Visible=false;
							((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Enabled=false;
						}
						((CustomMenuItem)m_menuStrip.Items[i]).Visible = false;
						((CustomMenuItem)m_menuStrip.Items[i]).VisibleINUI = false;
						((CustomMenuItem)m_menuStrip.Items[i]).Enabled = false;
					}
				}
			}
			return true;

		}
		/// <summary>
		/// Show all the default menus in the framework.
		/// </summary>
		/// <returns>True on success, false on failure.</returns>
		public bool ShowAllMenuItems()
		{
			for(int i = 0; i < m_menuStrip.Items.Count; i++)
			{
				if(m_menuStrip.Items[i] is CustomMenuItem)
				{
					for (int j = 0; j < ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.Count; j++)
					{
						if(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING) == m_objRM.GetString("LOGON"))
						{
							// For the menu code to 178 so that these menu logon & logoff would work
							((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text = Constants.MENU_SEPARATOR_KEY + m_objRM.GetString("LOGOFF");							
							((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).MenuCode = Constants.MENU_CODE_LOGOFF;			
						}
						if(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j] is CustomMenuItem)
						{
							((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).VisibleINUI = true;
						}
						((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Visible = true;					
						((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Enabled = true;

						if(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j] is CustomMenuItem)
						{
							CustomMenuItem objMenuItem =  (CustomMenuItem)(((CustomMenuItem)(m_menuStrip.Items[i])).DropDownItems[j]);
							// Items driven by events (EventCode above zero) start disabled and are
							// enabled later only by SetContext for the active entity.
							if(objMenuItem.EventMap.EventCode > 0)
							{
								((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Enabled = false;
							}
						}
					}					
					((CustomMenuItem)m_menuStrip.Items[i]).Visible = true;
					((CustomMenuItem)m_menuStrip.Items[i]).VisibleINUI = true;
					((CustomMenuItem)m_menuStrip.Items[i]).Enabled = true;
					// These commands stay disabled after showing everything until a document
					// context enables them; the calls run once per top-level menu, and each pair
					// repeats the same name.
					DisableItem(m_objRM.GetString("SAVE"));
					DisableItem(m_objRM.GetString("SAVE"));
					DisableItem(m_objRM.GetString("SAVEAS"));
					DisableItem(m_objRM.GetString("SAVEAS"));
					DisableItem(m_objRM.GetString("PRINT"));
					DisableItem(m_objRM.GetString("PRINT"));
					DisableItem(m_objRM.GetString("PRINTPREVIEW"));
					DisableItem(m_objRM.GetString("PRINTPREVIEW"));
					DisableItem(m_objRM.GetString("PAGESETUP"));
					DisableItem(m_objRM.GetString("PAGESETUP"));
					DisableItem(m_objRM.GetString("CLOSE"));
					DisableItem(m_objRM.GetString("CLOSE"));
					DisableItem(m_objRM.GetString("FIND"));
					DisableItem(m_objRM.GetString("FIND"));
				}
			}


			return true;
		}

		/// <summary>
		/// Shows an array of menu items specified by the names. 
		/// </summary>
		/// <param name="strItemNames">Item names array. If this value is null, nothing is changed.</param>
		/// <returns>True on success, false on failure.</returns>
		public bool ShowMenuItems(string[] strItemNames)
		{
			bool bReturn = false;
			if(strItemNames != null)
			{
				for(int i =0;i < strItemNames.Length;i++)
				{
					bReturn = ShowMenu(strItemNames[i],true);
				}
			}
			return bReturn;
		}

		/// <summary>
		/// Hides an array of menu items specified by the names. 
		/// </summary>
		/// <param name="strItemNames">Item names array. If this value is null,
		///  nothing is changed.</param>
		/// <returns>True on success, false on failure.</returns>
		public bool HideMenuItems(string[] strItemNames)
		{
			bool bReturn = false;
			if(strItemNames != null)
			{
				for(int i =0;i < strItemNames.Length;i++)
				{
					
					bReturn = ShowMenu(strItemNames[i],false);		
				}
			}
			return bReturn;

		}

		/// <summary>
		/// Shows the described part of the menu. 
		/// </summary>
		/// <returns>True on success, false on failure.</returns>
		public bool Show()
		{
			bool bReturn = false;
			m_menuStrip.Show();
			bReturn = true;
			return bReturn;
		}

		/// <summary>
		/// Show the menu item from its item name.
		/// </summary>
		/// <param name="strItemName">Specified Menu item name</param>
		/// <returns>True on success, false on failure.</returns>
		public bool ShowItem(string strItemName)
		{
			bool bReturn = false;
			bReturn = ShowMenu(strItemName,true);
			return bReturn;
		}

		/// <summary>
		/// Hides the framework menu bar.
		/// </summary>
		/// <returns>True on success, false on failure.</returns>
		public bool Hide()
		{
			bool bReturn = false;
			m_menuStrip.Hide();
			bReturn = true;
			return bReturn;
		}

		/// <summary>
		/// Hide the menu item from its item name.
		/// </summary>
		/// <param name="strItemName">Specified Menu item name</param>
		/// <returns>True on success, false on failure.</returns>
		public bool HideItem(string strItemName)
		{
			bool bReturn = false;
			bReturn = ShowMenu(strItemName,false);
			return bReturn;
		}
		
		/// <summary>
		/// Checks, if the menu item is available or not
		/// </summary>
		/// <param name="strItemName">name of the menu item to be checked</param>
		/// <returns>True on success, false on failure.</returns>
		public bool IsExist(string strItemName)
		{
			bool returnValue = false;
			CustomMenuItem menuItem = null;
			for(int i = 0; i <m_menuStrip.Items.Count; i++)
			{
				if(m_menuStrip.Items[i] is CustomMenuItem)
				{					
					menuItem = (CustomMenuItem)m_menuStrip.Items[i];
					// Name holds the configuration key, so a top-level menu matches by key, while
					// the nested search compares display text.
					if(menuItem.Name == strItemName)
					{                        
						returnValue = true;
						break;
					}					
					menuItem = FindMenuItemByName(menuItem, strItemName);
					if(menuItem != null)
					{
						returnValue = true;
						break;
					}
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Deletes a menu from the framework menu bar by its name.
		/// </summary>
		/// <param name="strItemName">Menu item name.</param>
		/// <returns>True on success, false on failure.</returns>
		public bool DeleteItem(string strItemName)
		{
			bool bReturn = false;
			CustomMenuItem objMenuItem = null;
			for(int i=0;i < m_menuStrip.Items.Count;i++) // going through all parent menus
			{
				if(m_menuStrip.Items[i] is CustomMenuItem)
				{
					objMenuItem = FindMenuItemByName((CustomMenuItem)m_menuStrip.Items[i],strItemName);
					if(objMenuItem != null)
					{
						objMenuItem.Visible = false;
						// The owner cast assumes the found item hangs under a CustomMenuItem;
						// top-level menus are never found here, because only their children are
						// searched.
						CustomMenuItem objParent = (CustomMenuItem)objMenuItem.OwnerItem;
						objParent.DropDownItems.Remove(objMenuItem);
						bReturn = true;
						break;
					}
				}
			}
			return bReturn;
		}
		
		/// <summary>
		/// Disable all the menu items in the framework.
		/// </summary>
		/// <returns>True on success, false on failure.</returns>
		public bool Disable()
		{
			bool bReturn = false;
			m_menuStrip.Enabled = false;
			bReturn = true;
			return bReturn;
		}
		
		/// <summary>
		/// Disables a menu item by its item name.
		/// </summary>
		/// <param name="strItemName">Specified Menu item name</param>
		/// <returns>True on success, false on failure.</returns>
		public bool DisableItem(string strItemName)
		{
			bool bReturn = false;
			bReturn = EnableMenu(strItemName,false);
			return bReturn;
		}
		/// <summary>
		/// Disables a menu item by its item code.
		/// </summary>
		/// <param name="iMenuCode">Specified Menu item code</param>
		/// <returns>True on success, false on failure.</returns>
		public bool DisableItem(int iMenuCode)
		{
			bool bReturn = false;
			bReturn = EnableMenu(iMenuCode,false);
			return bReturn;
		}
		
		/// <summary>
		/// Enables the entire menu items in the framework.
		///</summary>
		/// <returns>True on success, false on failure.</returns>
		public bool Enable()
		{
			bool bReturn = false;
			m_menuStrip.Enabled = true;
			bReturn = true;
			return bReturn;
		}
		
		/// <summary>
		/// Enables the specified menu items by their item name array.
		/// </summary>
		/// <param name="strItemNames">Item name array.</param>
		/// <returns>True on success, false on failure.</returns>
		public bool EnableMenuItems(string[] strItemNames)
		{
			bool bReturn = false;
			if(strItemNames != null)
			{
				for(int i =0;i < strItemNames.Length;i++)
				{
					bReturn = EnableMenu(strItemNames[i],true);					
				}
			}
			return bReturn;
		}
		
		/// <summary>
		/// Disables an array of menu items specified by the names. 
		/// </summary>
		/// <param name="strItemNames">Item names array. If this value is null, nothing
		/// is changed.</param>
		/// <returns>True on success, false on failure.</returns>
		public bool DisableMenuItems(string[] strItemNames)
		{
			bool bReturn = false;
			if(strItemNames != null)
			{
				for(int i =0;i < strItemNames.Length;i++)
				{					
					bReturn = EnableMenu(strItemNames[i],false);				
				}
			}
			return bReturn;
		}
		
		/// <summary>
		/// Enables the specified menu items by their item code array.
		/// </summary>
		/// <param name="iItemCodes">Item code array.</param>
		/// <returns>True on success, false on failure.</returns>
		public bool EnableMenuItems(int[] iItemCodes)
		{
			bool bReturn = false;
			if(iItemCodes != null)
			{
				for(int i =0;i < iItemCodes.Length;i++)
				{
					bReturn = EnableMenu(iItemCodes[i],true);
				}				
			}
			return bReturn;
		}
		
		/// <summary>
		/// Disables an array of menu items specified by the menu code array. 
		/// </summary>
		/// <param name="iItemCodes">Menu code array.</param>
		/// <returns>True on success, false on failure.</returns>
		public bool DisableMenuItems(int[] iItemCodes)
		{
			bool bReturn = false;
			if(iItemCodes != null)
			{
				for(int i =0;i < iItemCodes.Length;i++)
				{
					bReturn = EnableMenu(iItemCodes[i],false);
				}
			}
			return bReturn;
		}
		
		/// <summary>
		/// Enables a menu item by its item name.
		/// </summary>
		/// <param name="strItemName">Specified Menu item name</param>
		/// <returns>True on success, false on failure.</returns>
		public bool EnableItem(string strItemName)
		{
			bool bReturn = false;
			bReturn = EnableMenu(strItemName,true);
			return bReturn;
		}
		/// <summary>
		/// Enables a menu item by its menu code.
		/// </summary>
		/// <param name="iMenuCode">Specified Menu item code</param>
		/// <returns>True on success, false on failure.</returns>
		public bool EnableItem(int iMenuCode)
		{
			bool bReturn = false;
			bReturn = EnableMenu(iMenuCode,true);
			return bReturn;
		}
		
		/// <summary>
		/// Adds a new menu item into the menu bar.
		/// </summary>
		/// <param name="strParentItemName">Parent item name.If this value is null, 
		/// then the given name is a Menu Item and not a sub item.</param>
		/// <param name="objMenuDetails">Menu details.</param>
		/// <param name="strShortcutKey">Shortcut key for the menu item.</param>
		/// <param name="bEnabled">State of the menu item weather it is enabled or disabled</param>
		/// <param name="nPosition">Position of the menu item</param>
		/// <returns></returns>
		public bool AddMenuItem(string strParentItemName, MenuDetails objMenuDetails, 
			string strShortcutKey, bool bEnabled, int nPosition)
		{
			bool bReturn = false;
			string  strMethod = "AddMenuItem";
			CustomMenuItem objParentMenu = null;
			CustomMenuItem objMenu = new CustomMenuItem();


			// An empty name adds nothing and returns false without logging.
			if(objMenuDetails.MenuName != null && Constants.EMPTY_STRING != objMenuDetails.MenuName)
			{
				objMenu.Text = objMenuDetails.MenuName;			
				objMenu.MenuCode = objMenuDetails.MenuCode;	
				objMenu.EventMap = objMenuDetails.MenuEventMap;
				// Find the shortcut key.
				if(objMenuDetails.MenuControlKey == null)
				{
					objMenuDetails.MenuControlKey = Constants.EMPTY_STRING;
				}
				objMenu.ShortcutKeys = FindShortcutKeys(objMenuDetails.MenuControlKey);
				
				objMenu.ShowShortcutKeys = true;
				// Add click event handler.
				objMenu.Click += new EventHandler(m_objIMainFrm.DefaultMenuHandler);
				// Items added under the Window menu start checked.
				if(strParentItemName == m_objRM.GetString("WINDOW"))
				{
					objMenu.Checked = true;
				}
				if(objMenuDetails.MenuImage != null)
				{
					objMenu.Image = objMenuDetails.MenuImage;
				}
				
				objMenu.Enabled = bEnabled;

				// The access-key marker goes before the first occurrence of the shortcut text; for
				// "Save" with key "S" the result is "&Save". If the text is not found, only a
				// notice is logged.
				int nIndex = objMenu.Text.IndexOf(strShortcutKey);
				if(-1 != nIndex)
				{
					objMenu.Text = objMenu.Text.Insert(nIndex,Constants.MENU_SEPARATOR_KEY);
				}
				else
				{
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid Shortcut key '" + strShortcutKey + "'for " + objMenuDetails.MenuName, enmExceptionType.Unknown, "The shortcut key should be a substring of the MenuItemName");
				}
				// The parent item is a Main item
				
				if(strParentItemName == null)
				{
					// Positions are 1-based: 1 inserts at index 0 and Count inserts before the
					// last menu, so a new top-level menu can never go last.
					if(nPosition > 0 && nPosition <= m_menuStrip.Items.Count)
					{
						m_menuStrip.Items.Insert(nPosition-1 , objMenu);
						bReturn = true;
					}
					else
					{
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid position for the NewMenuItem", enmExceptionType.Unknown, "Check the Position Value. The position index starts from 0");
					}
				}
					// Parent item will be sub item
				else
				{
					// This gives the correct Menu Item for which the sub menu is to be attached.
					for(int i = 0; i < m_menuStrip.Items.Count; i++)
					{
						if(m_menuStrip.Items[i] is CustomMenuItem)
						{
							// A top-level menu can match on text alone; deeper menus are matched
							// by FindMenuItemByName, which also trims.
							if(m_menuStrip.Items[i].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING) == strParentItemName.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING))
							{
								objParentMenu = (CustomMenuItem)m_menuStrip.Items[i];
								break;
							}
							else
							{
								objParentMenu = FindMenuItemByName((CustomMenuItem)m_menuStrip.Items[i],strParentItemName);
								if(objParentMenu != null)
								{
									break;
								}
							}
						}				
					}

					if(objParentMenu != null)
					{
						// Under a parent, position Count + 1 is accepted and appends at the end.
						if((nPosition-1 <= objParentMenu.DropDownItems.Count) && 0 < nPosition)
						{
							objParentMenu.DropDownItems.Insert(nPosition-1,objMenu);
							bReturn = true;
						}
						else
						{
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid Position for the new MenuItemName", enmExceptionType.Unknown, "Check the Position Value. The position index starts from 0");
						}

					}
					else
					{
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, strParentItemName + "Invalid Parent MenuName", enmExceptionType.Unknown, "Check the parent MenuItemName");
					}
				}
			}
			return bReturn;
		}
		
		/// <summary>
		/// Adds a menu to the menu bar.
		/// </summary>
		/// <param name="strParentItemName">Menu name under which the new menu will be added. If it is null, 
		/// then the new menu will added at top level.</param>
		/// <param name="strItemName">Menu name.</param>
		/// <param name="intItemCode">Identification Code of the new menu.</param>
		/// <param name="strShortcutKey">Menu shortcut key.</param>
		/// <param name="strControlKey">Menu control key.</param>
		/// <param name="strImageName">Menu image.</param>
		/// <param name="blnEnabled">Menu enabled or not.</param>
		/// <param name="nPosition">Adding the position of the menu.</param>
		/// <returns>True on succes, false on failure.</returns>
		public bool AddMenuItem(string strParentItemName,string strItemName, int intItemCode, string strShortcutKey, 
			string strControlKey, string strImageName, bool blnEnabled, int nPosition)
		{
			bool bReturn = false;
            string strMethod = "AddMenuItem";
			CustomMenuItem objParentMenu = null;
			CustomMenuItem objMenu = new CustomMenuItem();
			if(strItemName !=null && Constants.EMPTY_STRING != strItemName)
			{
				objMenu.Text = strItemName;			
				objMenu.MenuCode = intItemCode;	
				objMenu.ShortcutKeys = FindShortcutKeys(strControlKey);
				
				objMenu.ShowShortcutKeys = true;
				// Add click event handler.
				objMenu.Click += new EventHandler(m_objIMainFrm.DefaultMenuHandler);
				// This overload checks m_objRM before use, so it works before Localize has been
				// called.
				if(m_objRM != null && !string.IsNullOrEmpty(m_objRM.GetString("WINDOW")) && m_objRM.GetString("WINDOW").Equals(strParentItemName))
				{
					objMenu.Checked = true;
				}
				// Finding Image file
				try
				{
					// Any load failure is logged as a warning, and the item is still added without
					// an image.
					objMenu.Image = Image.FromFile(strImageName);
				}
				catch(FileNotFoundException)
				{
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Image Not found", enmExceptionType.Unknown, "Check the image is not null", "warning");
				}
				/*
				 * 
				 * System.Runtime.InteropServices.ExternalException: Invalid File
				 * System.ArgumentException: The URI format is not correct.
				 * System.NotSupportedException: The requested URI scheme is not supported.
				 */
				catch(Exception exp)
				{
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid File" + exp, enmExceptionType.Unknown, "Check the Filepath", "warning");
				}
				objMenu.Enabled = blnEnabled;
				int nIndex = objMenu.Text.IndexOf(strShortcutKey);
				if(-1 != nIndex)
				{
					objMenu.Text = objMenu.Text.Insert(nIndex,Constants.MENU_SEPARATOR_KEY);
				}
				else
				{
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid Shortcut key '" + strShortcutKey + "'for " + strItemName, enmExceptionType.Unknown, "The shortcut key should be a substring of the MenuItemName");
				}
				// The parent item is a Main item
				if(strParentItemName == null)
				{
					if(nPosition > 0 && nPosition <= m_menuStrip.Items.Count)
					{
						m_menuStrip.Items.Insert(nPosition-1 , objMenu);
						bReturn = true;
					}
					else
					{
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid position for the NewMenuItem", enmExceptionType.Unknown, "Check the Position Value. The position index starts from 0");
					}
				}
					// Parent item will be sub item
				else
				{
					// This gives the correct Menu Item for which the sub menu is to be attached.
					for(int i = 0; i < m_menuStrip.Items.Count; i++)
					{
						if(m_menuStrip.Items[i] is CustomMenuItem)
						{
							if(m_menuStrip.Items[i].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING) == strParentItemName.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING))
							{
								objParentMenu = (CustomMenuItem)m_menuStrip.Items[i];
								break;
							}
							else
							{
								objParentMenu = FindMenuItemByName((CustomMenuItem)m_menuStrip.Items[i] ,strParentItemName);
								if(objParentMenu != null)
								{
									break;
								}
							}
						}				
					}

					if(objParentMenu != null)
					{
						if((nPosition-1 <=objParentMenu.DropDownItems.Count) && 0 < nPosition)
						{
							objParentMenu.DropDownItems.Insert(nPosition-1,objMenu);
							bReturn = true;
						}
						else
						{
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid Position for the new MenuItemName", enmExceptionType.Unknown, "Check the Position Value. The position index starts from 0");
						}

					}
					else
					{
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, strParentItemName + "Invalid Parent MenuName", enmExceptionType.Unknown, "Check the parent MenuItemName");
					}
				}
			}
			return bReturn;
		}
        #endregion IMainMenu implementation

        #region IMenuMgr

        /// <summary>
        /// Find Menu items in menubar which have 'access' as "true". this items will be given to 
        /// 'Usermgr.SetControlAccess'.
        /// </summary>
        /// <param name="objList">list of functinonality</param>
        /// <returns>True on success, False on failure</returns>
        public bool FindToolFunctionalities(ref ArrayList objList)
        {
            for (int i = 0; i < m_menuStrip.Items.Count; i++)
            {
                if (m_menuStrip.Items[i] is CustomMenuItem)
                {
                    // This is to parse all the top level Menus.
                    string strMainMenu = ((CustomMenuItem)m_menuStrip.Items[i]).Text;					
                    for (int j = 0; j < ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.Count; j++)
                    {
                        if ((((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j] is CustomMenuItem) && (((CustomMenuItem)(((CustomMenuItem)m_menuStrip.Items[i])).DropDownItems[j]).Text != Constants.MENU_SEPARATOR_TEXT))
                        {
                            string menu = ((CustomMenuItem)(((CustomMenuItem)m_menuStrip.Items[i])).DropDownItems[j]).Text;
                            // Only access-controlled items that are not event-driven are
                            // collected, and only from the direct children of each top-level menu.
                            if (((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).AccessControl && !((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).EventMap.RaiseEvent)
                            {
                                CustomMenuItem objMenuItem = (CustomMenuItem)((CustomMenuItem)(m_menuStrip.Items[i])).DropDownItems[j];
                                objList.Add(objMenuItem);
                            }
                        }
                    }
                }
            }

            return true;
        }
        /// <summary>
        /// Find the particualar menu item in the framework menu bar by the menu code.
        /// </summary>
        /// <param name="menuItem">Search in.</param>
        /// <param name="MenuCode">Menu code to search.</param>
        /// <returns>CustomMenuItem/ null.</returns>
        public CustomMenuItem FindMenuItemByCode(CustomMenuItem menuItem, int MenuCode)
        {
            CustomMenuItem objCustomMenuFound = null;
            if (menuItem != null)
            {
                // Search the child items.
                for (int i = 0; i < menuItem.DropDownItems.Count; i++)
                {
                    if ((menuItem.DropDownItems[i] is CustomMenuItem) && (((CustomMenuItem)menuItem.DropDownItems[i]).Text != Constants.MENU_SEPARATOR_TEXT))
                    {
                        string menu = ((CustomMenuItem)(menuItem.DropDownItems[i])).Text;
                        // Only the direct children are searched, not deeper levels.
                        if (MenuCode == ((CustomMenuItem)menuItem.DropDownItems[i]).MenuCode)
                        {
                            objCustomMenuFound = (CustomMenuItem)menuItem.DropDownItems[i];
                            break;
                        }
                    }
                } // for--end
            }
            else
            {
                // Go to the top level.
                objCustomMenuFound = FindMenuItemByCode(MenuCode);
            }
            return objCustomMenuFound;
        }
        /// <summary>
        /// Find the particualar menu item in the framework menu bar by the menu code.
        /// </summary>
        /// <param name="MenuCode">Menu code to search.</param>
        /// <returns>CustomMenuItem/ null.</returns>
        public CustomMenuItem FindMenuItemByCode(int MenuCode)
        {
            CustomMenuItem objCustomMenuItem = null;
            for (int mm = 0; mm < m_menuStrip.Items.Count; mm++)
            {
                if (m_menuStrip.Items[mm] is CustomMenuItem)
                {
                    // Search the child items.
                    for (int i = 0; i < ((CustomMenuItem)m_menuStrip.Items[mm]).DropDownItems.Count; i++)
                    {
                        if ((((CustomMenuItem)m_menuStrip.Items[mm]).DropDownItems[i] is CustomMenuItem) && (((CustomMenuItem)(((CustomMenuItem)m_menuStrip.Items[mm])).DropDownItems[i]).Text != Constants.MENU_SEPARATOR_TEXT))
                        {
                            string menu = ((CustomMenuItem)(((CustomMenuItem)m_menuStrip.Items[mm])).DropDownItems[i]).Text;
                            if (MenuCode == ((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[mm]).DropDownItems[i]).MenuCode)
                            {
                                objCustomMenuItem = (CustomMenuItem)((CustomMenuItem)(m_menuStrip.Items[mm])).DropDownItems[i];
                                break;
                            }
                        }
                    }
                }
            }
            return objCustomMenuItem;
        }
        /// <summary>
        /// Find the particualar menu item in the framework menu bar by the menu Name.
        /// </summary>
        /// <param name="menuItem">Search in.</param>
        /// <param name="strMenuName">Menu name to search.</param>
        /// <returns>CustomMenuItem/ null.</returns>
        public CustomMenuItem FindMenuItemByName(CustomMenuItem menuItem, string strMenuName)
        {
            CustomMenuItem objCustomMenuFound = null;
            if (menuItem != null && strMenuName != null)
            {
                strMenuName = strMenuName.Replace(Constants.MENU_SEPARATOR_KEY, Constants.EMPTY_STRING);
                for (int i = 0; i < menuItem.DropDownItems.Count; i++)
                {
                    // Matching uses display text with access-key markers removed and trimmed,
                    // searching depth-first; the first hit wins.
                    if (strMenuName.Trim() == menuItem.DropDownItems[i].Text.Replace(Constants.MENU_SEPARATOR_KEY, Constants.EMPTY_STRING).Trim())
                    {
                        if (menuItem.DropDownItems[i] is CustomMenuItem)
                        {
                            objCustomMenuFound = (CustomMenuItem)menuItem.DropDownItems[i];
                            break;
                        }
                    }
                    else
                    {
                        if (menuItem.DropDownItems[i] is CustomMenuItem && ((CustomMenuItem)menuItem.DropDownItems[i]).DropDownItems.Count > 0)
                        {
                            objCustomMenuFound = FindMenuItemByName(((CustomMenuItem)menuItem.DropDownItems[i]), strMenuName);
                            if (objCustomMenuFound != null)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // A null menu or name falls back to the top-level search, which throws on a null
                // name.
                objCustomMenuFound = FindMenuItemByName(strMenuName);
            }
            return objCustomMenuFound;
        }
       
        /// <summary>
        /// Find the particualar menu item in the framework menu bar by the menu Name.
        /// </summary>
        /// <param name="strMenuName">Menu name to search.</param>
        /// <returns>CustomMenuItem/null</returns>
        public CustomMenuItem FindMenuItemByName(string strMenuName)
        {
            CustomMenuItem objCustomMenuFound = null;
            strMenuName = strMenuName.Replace(Constants.MENU_SEPARATOR_KEY, Constants.EMPTY_STRING);
            for (int i = 0; i < m_menuStrip.Items.Count; i++)
            {
                if (m_menuStrip.Items[i] is CustomMenuItem)
                {
                    if (strMenuName.Trim() == m_menuStrip.Items[i].Text.Replace(Constants.MENU_SEPARATOR_KEY, Constants.EMPTY_STRING).Trim())
                    {
                        objCustomMenuFound =m_menuStrip.Items[i] as CustomMenuItem;
                        break;
                    }
                    else
                    {
                        // Search the child items.
                        objCustomMenuFound = FindMenuItemByName((CustomMenuItem)m_menuStrip.Items[i], strMenuName);
                        if (objCustomMenuFound != null)
                        {
                            break;
                        }
                    }
                }
            }
            return objCustomMenuFound;
        }
        /// <summary>
        /// Find the particular parent menu item by its menu name.
        /// </summary>
        /// <param name="strMenuText">Menu name.</param>
        /// <returns>CustomMenuItem/ null.</returns>
        public CustomMenuItem FindParentMenuByName(string strMenuText)
        {
            CustomMenuItem objCustomMenuItem = null;
            for (int i = 0; i < m_menuStrip.Items.Count; i++)
            {
                string menu = (m_menuStrip.Items[i].Text ?? Constants.EMPTY_STRING).Replace(Constants.MENU_SEPARATOR_KEY, Constants.EMPTY_STRING);
                // Only the search text is trimmed here, so a menu text with surrounding spaces
                // will not match.
                if (strMenuText.Trim() == menu)
                {
                    if (m_menuStrip.Items[i] is CustomMenuItem)
                    {
                        objCustomMenuItem = (CustomMenuItem)m_menuStrip.Items[i];
                        break;
                    }
                }
            }

            return objCustomMenuItem;
        }
		/// <summary>
		/// This function will return all the items with a specified property state.
		/// </summary>
		/// <param name="strPropertyName">Visible, Enabled, Checked</param>
		/// <param name="bState">True or false</param>
		/// <returns>Hashtable of menus</returns>
		public Hashtable GetMenusWithProperty(string strPropertyName, bool bState)
		{
			Hashtable returnValue = new Hashtable();
			// The key is "enable", not "enabled"; unknown names return an empty table.
			switch(strPropertyName.ToLower())
			{
				case "enable":
					returnValue =  GetEnabledMenus(bState);
					break;
				case "visible":
					returnValue = GetVisibleMenus(bState);
					break;
				case "checked":
					returnValue =  GetCheckedMenus(bState);
					break;
				default:
					break;
			}
			return returnValue;
		}

		/// <summary>
		/// This function will alter the menu item state.
		/// </summary>
		/// <param name="strMenuItem">Menu Item Name</param>
		/// <param name="bCheck">True or False</param>
		/// <returns>True on success, false on failure.</returns>
		public bool UpdateMenuItemCheck(string strMenuItem, bool bCheck)
		{
			bool bReturn = false;
			string  strMethod = "UpdateMenuItemCheck";
			// NULL_STRING is compared as a value here, so a real null name passes through to the
			// search.
			if(strMenuItem != Constants.EMPTY_STRING && strMenuItem !=Constants.NULL_STRING)
			{
				CustomMenuItem objMenu = FindMenuItemByName(null,strMenuItem);
				if(objMenu != null)
				{
					objMenu.Checked = bCheck;
					bReturn = true;
				}
				else
				{
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "MenuItem not Available", enmExceptionType.Unknown, "Check the MenuItems in Menubar");
				}
			}
			else
			{
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid MenuItem Name", enmExceptionType.Unknown, "Give valid MenuItem Name");
			}
			return bReturn;
		}
		
		/// <summary>
		/// This function will alter the menu item state.
		/// </summary>
		/// <param name="strOldName">Old Name of the Menu Item</param>
		/// <param name="strNewName">New Name of the Menu Item</param>
		/// <returns>True on success, false on failure.</returns>
		public bool UpdateMenuItemName(string strOldName, string strNewName)
		{
			bool bReturn = false;
			string  strMethod = "UpdateMenuItemName";
			if(strOldName != Constants.NULL_STRING && strOldName !=  Constants.EMPTY_STRING)
			{
				if(strNewName != Constants.NULL_STRING && strNewName != Constants.EMPTY_STRING)
				{
					// The comparison is exact, so names that differ only in access-key marker
					// count as a rename.
					if(!strOldName.Equals(strNewName))
					{
						CustomMenuItem objMenu = FindMenuItemByName(null,strOldName);
						if(objMenu != null)
						{
							objMenu.Text = strNewName;
							bReturn = true;
						}
						else
						{
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Specified Menu Item not Found", enmExceptionType.Unknown, "Check the Menu bar for valid menu item", "warning");
						}
					}
					else
					{
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Old and New names are same", enmExceptionType.Unknown, "Give valid new name", "warning");
					}
				}
				else
				{
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid New Name", enmExceptionType.Unknown, "Give valid new name");
				}
			}
			else
			{
                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "invalid Old Name", enmExceptionType.Unknown, "Give valid new name");
			}
			return bReturn;
		}

		/// <summary>
		/// This will hide the parent menu item if all its child item are hided.
		/// </summary>
		public void HideParentMenuIfNoChildMenu()
		{
			for(int i=0;i < m_menuStrip.Items.Count;i++)
			{
				if(m_menuStrip.Items[i] is CustomMenuItem)
				{
					int nHideCount = 0;
					for (int j = 0; j< ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.Count; j++)
					{
						if( ((((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]) is CustomMenuItem) 
							&&( ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text != Constants.MENU_SEPARATOR_TEXT 
							&& ((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).VisibleINUI))
						{
							nHideCount = nHideCount + 1;
						}
					}
					// Separators and items hidden through VisibleINUI are not counted; a menu with
					// none left is hidden, and none is ever reshown here.
					if(nHideCount == 0)
					{
						m_menuStrip.Items[i].Visible = false;
					}
				}
			}
		}

        /// <summary>
        /// Find the particular parent menu item of whose presence in the menu by its menu name.
        /// </summary>
        /// <param name="strMenuText">Menu name.</param>
        /// <returns>CustomMenuItem/ null.</returns>
        public CustomMenuItem FindParentMenuPresence(string strMenuText)
        {
            CustomMenuItem objCustomMenuItem = null;
            for (int i = 0; i < m_menuStrip.Items.Count; i++)
            {
                string menu = (m_menuStrip.Items[i].Text ?? Constants.EMPTY_STRING).Replace(Constants.MENU_SEPARATOR_KEY, Constants.EMPTY_STRING);
                // Unlike FindParentMenuByName, nothing is trimmed, so the match is exact after
                // access-key markers are removed.
                if (strMenuText == menu)
                {
                    if (m_menuStrip.Items[i] is CustomMenuItem)
                    {
                        objCustomMenuItem = (CustomMenuItem)m_menuStrip.Items[i];
                        break;
                    }
                }
            }

            return objCustomMenuItem;
        }
        #endregion IMenuMgr

		/// <summary>
		/// Set's the context of the whole Menubar based on the Entity control. 
		/// </summary>
		/// <param name="objEntity">Entity object to set the context.</param>
		public void SetContext(Entity objEntity)
		{
			if(objEntity != null)
			{
				// Every event-driven item is disabled first, so only events listed by the new
				// entity end up enabled.
				ResetContext();
				for(int i = 0; i <objEntity.PluginEventCollection.Count; i++)
				{
					this.SetMenuState(objEntity.PluginEventCollection[i].GroupName,
						objEntity.PluginEventCollection[i].EventCode,
						objEntity.PluginEventCollection[i].State);
				}
			}
			else
			{
				ResetContext();
			}
		}
		#endregion IMenuMgr
		#region IHandler

		public void EventHandler(object sender, EntityEventArgs args)
		{

		}
		#endregion IHandler

		#region IControl

		public Color  BackColor
		{
			get
			{
				return m_menuStrip.BackColor;
			}
			set
			{
				// The value is assigned only when it differs, so redundant sets do nothing.
				if(!m_menuStrip.BackColor.Equals(value))
				{
					m_menuStrip.BackColor = value;
				}
			}
		}
		public Image  BackGroundImage
		{
			get
			{
				return m_menuStrip.BackgroundImage;
			}
			set
			{
				if( m_menuStrip.BackgroundImage != value)
				{
					m_menuStrip.BackgroundImage = value;
				}
			}
		}

		#endregion
		#region Private methods
		#region Helper methods

		/// <summary>
		/// Get all the enabled menus.
		/// </summary>
		/// <param name="bEnable">true or false</param>
		/// <returns>Hashtable of enabled menus</returns>
		private Hashtable GetEnabledMenus(bool bEnable)
		{
			Hashtable returnValue = new Hashtable();
			for(int i = 0; i < m_menuStrip.Items.Count; i++)
			{
				if((m_menuStrip.Items[i] is CustomMenuItem)&&(m_menuStrip.Items[i].Enabled == bEnable))
				{
					// Items with the same text in the same state share one key, and the last one
					// found is kept in this snapshot.
					returnValue[m_menuStrip.Items[i].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING).Trim()] = m_menuStrip.Items[i];
					for(int j  = 0; j < ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.Count; j++)
					{
						if((((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Enabled == bEnable)&&(!((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text.Equals(Constants.EMPTY_STRING)))
						{
							returnValue[((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING)] = ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j];
						}
					}
				}
			}
			return returnValue;
		}
		/// <summary>
		/// Get all the visible menus.
		/// </summary>
		/// <param name="bVisible">true or false</param>
		/// <returns>Hashtable of visible menus</returns>
		private Hashtable GetVisibleMenus(bool bVisible)
		{
			Hashtable returnValue = new Hashtable();
			for(int i = 0; i < m_menuStrip.Items.Count; i++)
			{
				if((m_menuStrip.Items[i] is CustomMenuItem)&&(m_menuStrip.Items[i].Visible == bVisible))
				{
					returnValue[m_menuStrip.Items[i].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING).Trim()] = m_menuStrip.Items[i];
					for(int j  = 0; j < ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.Count; j++)
					{
						if((((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Visible == bVisible)&&(!((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text.Equals(Constants.EMPTY_STRING)))
						{
							returnValue[((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING)] = ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j];
						}
					}
				}
			}
			return returnValue;
		}
		/// <summary>
		/// Get all the Checked menus.
		/// </summary>
		/// <param name="bCheck">true or false</param>
		/// <returns>Hashtable of checked menus</returns>
		private Hashtable GetCheckedMenus(bool bCheck)
		{
			Hashtable returnValue = new Hashtable();
			for(int i = 0; i < m_menuStrip.Items.Count; i++)
			{
				if((m_menuStrip.Items[i] is CustomMenuItem)&&(((CustomMenuItem)m_menuStrip.Items[i]).Checked == bCheck))
				{
					returnValue[m_menuStrip.Items[i].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING).Trim()] = m_menuStrip.Items[i];
					for(int j  = 0; j < ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.Count; j++)
					{
						// Only CustomMenuItem children are considered; separator children are
						// skipped.
						if((((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j] is CustomMenuItem)&&(((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).Checked == bCheck)&&(!((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text.Equals(Constants.EMPTY_STRING)))
						{
							returnValue[((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING)] = ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j];
						}
					}
				}
			}
			return returnValue;
		}

		/// <summary>
		/// Enables a particular menu based on the its menu item.
		/// </summary>
		/// <param name="strMenuName">Specified Menu item name</param>
		/// <param name="bEnable">True or False flag to enable or disable the menu item.</param>
		/// <returns>True on success, false on failure.</returns>
		private bool EnableMenu(string strMenuName, bool bEnable)
		{
			bool bReturn = false;
			CustomMenuItem objMenuFound = null;
			for(int i = 0; i <m_menuStrip.Items.Count; i++)
			{
				if(m_menuStrip.Items[i] is CustomMenuItem)
				{					
					objMenuFound = FindMenuItemByName((CustomMenuItem)m_menuStrip.Items[i],strMenuName);
					if(objMenuFound != null)
					{
						// Items hidden through VisibleINUI keep their Enabled state, so an enable
						// call cannot wake a hidden entry; the call still reports true because the
						// item was found.
						if(objMenuFound.VisibleINUI)
						{
							objMenuFound.Enabled =bEnable;
						}
						bReturn = true;
						break;
					}
				}
			}
			return bReturn;
		}
		/// <summary>
		/// Enables a menu item based on the menu code.
		/// </summary>
		/// <param name="iMenuCode">Specified Menu item code</param>
		/// <param name="bEnable">True or false flag to Enable or disable the menu item.</param>
		/// <returns>True on sucess, false on failure.</returns>
		private bool EnableMenu(int iMenuCode, bool bEnable)
		{
			bool bReturn = false;
			CustomMenuItem objMenuFound = null;
			for(int i = 0; i <m_menuStrip.Items.Count; i++)
			{
				if(m_menuStrip.Items[i] is CustomMenuItem)
				{					
					objMenuFound = FindMenuItemByCode((CustomMenuItem)m_menuStrip.Items[i],iMenuCode);
					if(objMenuFound != null)
					{
						// Same rule as the name-based overload: only items shown in the UI change
						// their enabled state.
						if(objMenuFound.VisibleINUI)
						{
							objMenuFound.Enabled =bEnable;
						}
						bReturn = true;
						break;
					}
				}
			}
			return bReturn;
		}
		/// <summary>
		/// Load the default menus in the fraework.
		/// </summary>
		/// <returns>True on success, False on failur.</returns>
		private bool LoadDefaultFrameworkMenus()
		{
			bool bRet = false;
			m_xmlMenuNode = m_objIMainFrm.GetMenusNode(enmType.FRAMEWORK);
			bRet = LoadDefaultMenus();
			return bRet;
		}
		/// <summary>
		/// Load default menus for the TDL functionalities.
		/// </summary>
		/// <returns>True on success, false on failure.</returns>
		private bool LoadDefaultTDLMenus()
		{
			bool bRet = false;
			m_xmlMenuNode = m_objIMainFrm.GetMenusNode(enmType.TDL);
			bRet = LoadDefaultMenus();
			return bRet;
		}
		/// <summary>
		/// Function to Load the default Menus.
		/// </summary>
		/// <returns></returns>
		private bool LoadDefaultMenus()
		{
			bool bRet = false;
			string  strMethod = "LoadDefaultMenus";
			
			int innerPosition = 0;

			if(m_xmlMenuNode != null)
			{
				if(m_menuStrip != null)
				{
					// Get all the default menus.
					XmlNodeList xmlMenuNodes = m_xmlMenuNode.SelectNodes(Constants.XPATH_MENU+"[@Configured='True']");
					// Get the MenubarPosition name (top, left, right or bottom)
					try
					{
						if(m_xmlMenuNode.Attributes[Constants.DOCK_ATTRIBUTE]!= null)
						{
							m_strMenubarLocation = m_xmlMenuNode.Attributes[Constants.DOCK_ATTRIBUTE].Value;
						}
						else
						{
							m_strMenubarLocation = "top";
						}
					}
					catch
					{
						m_strMenubarLocation = "top";
					}
					if(xmlMenuNodes != null)
					{
						for(int i = 0; i < xmlMenuNodes.Count; i++)
						{
							try
							{
								// A non-numeric position gives -1, which appends the menu at the
								// end; a missing attribute throws NullReferenceException, which is
								// not caught here.
								innerPosition = int.Parse(xmlMenuNodes[i].Attributes[Constants.MENU_POSITION].Value);
							}
							catch (FormatException)
							{
								innerPosition = -1;
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid Menu Position", enmExceptionType.Unknown, "Check the .tdl file");
							}

							for(int j = 0; j < xmlMenuNodes[i].ChildNodes.Count; j++)
							{
								// Get the collection of the child nodes of this menu node.
								XmlNodeList xmlInnerNodes = xmlMenuNodes[i].ChildNodes;
								// Children marked Configured with any value other than the true
								// string are skipped; children without the attribute are loaded.
								if(xmlInnerNodes[j].Attributes!=null && xmlInnerNodes[j].Attributes[Constants.MENU_CONFIGURED]!= null && xmlInnerNodes[j].Attributes[Constants.MENU_CONFIGURED].Value != Constants.STR_TRUE)
								{
									continue;
								}
								// Check for the MenuText node.
								if(xmlInnerNodes[j].Name == Constants.MENU_ITEM_NAME)
								{
									// Check the Menu Item is already available. If yes then only take that item.
									// If not available create a new one.
									if(!m_menuStrip.Items.ContainsKey(xmlInnerNodes[j].InnerText))
									{
										string strMenuText = null;
										try
										{
											if(xmlInnerNodes[j].Attributes["Localize"]!= null)
											{
												if(xmlInnerNodes[j].Attributes["Localize"].InnerText == Constants.STR_TRUE)
												{
													string strMenu = xmlInnerNodes[j].InnerText;
													try
													{
														strMenuText = m_objRM.GetString(strMenu);
													}
                                                    catch (System.Resources.MissingManifestResourceException)
                                                    {
                                                        strMenuText = strMenu;
                                                        m_objIToolInfrastructure.AddMissingResxKey(strMenu);
                                                    }
												}
												else
												{
													strMenuText = xmlInnerNodes[j].InnerText;
												}
											}
											else
											{
												strMenuText = xmlInnerNodes[j].InnerText;
											}
										}
										catch(Exception exp)
										{
                                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Problem while loading Menu Text: "+exp, enmExceptionType.Unknown, "Compile with culture again");
											strMenuText = xmlInnerNodes[j].InnerText;
										}
										m_objMenuItem = new CustomMenuItem(strMenuText);	
										m_objMenuItem.Visible = true;
										// Name keeps the unlocalized key so later loads can find
										// the same menu by its configuration text.
										m_objMenuItem.Name = xmlInnerNodes[j].InnerText;
										m_objMenuItem.Click += new EventHandler(m_objIMainFrm.DefaultMenuHandler);
										m_objMenuItem.DropDownOpening += new EventHandler(m_objIMainFrm.DefaultMenuHandler);
										// The Window menu becomes the MDI window list, so open
										// child windows are listed under it.
										if(m_objMenuItem.Name == m_objRM.GetString("WINDOW"))
										{
											m_menuStrip.MdiWindowListItem = m_objMenuItem;
										}
									}
									else
									{
										if(m_menuStrip.Items[xmlInnerNodes[j].InnerText] is CustomMenuItem)
										{
											m_objMenuItem = (CustomMenuItem)m_menuStrip.Items[xmlInnerNodes[j].InnerText];
										}
									}
									
								}
								else if(xmlInnerNodes[j].Name == Constants.MENU_ITEM_SHORTCUT_KEY)
								{
									int nIndex=0; 
									if (m_objMenuItem != null && m_objMenuItem.Text != null)
									{
										// To provide the migration of the text.
										nIndex = m_objMenuItem.Text.IndexOf(xmlInnerNodes[j].InnerText);
										// An access-key marker is inserted only when the text has
										// none yet, so a localized text that already has one keeps
										// it.
										if(-1 != nIndex && !m_objMenuItem.Text.Contains(Constants.MENU_SEPARATOR_KEY))
										{
											m_objMenuItem.Text = m_objMenuItem.Text.Insert(nIndex,Constants.MENU_SEPARATOR_KEY);
										}
									}
								}
								else if(xmlInnerNodes[j].Name == Constants.MENU_ITEM)
								{
									// Create Sub Menus.
									m_objMenuItem = CreateSubMenus(m_objMenuItem,xmlInnerNodes,j);
								}
							}
							// Add this menu item to the menubar.
							if(m_objMenuItem != null)
							{
								// Items that came from an existing entry with the same Name are
								// already on the strip, so they are not inserted a second time
								// when TDL menus extend framework menus.
								if(!m_menuStrip.Items.Contains(m_objMenuItem))
								{
									if(-1 != innerPosition)
									{
										try
										{
											// A position beyond the current item count throws; the
											// menu is then appended instead.
											m_menuStrip.Items.Insert(innerPosition,m_objMenuItem);
										}
										catch(Exception exp)
										{
                                            m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid menu position" + exp, enmExceptionType.Unknown, "Check the position in TDL file");
											m_menuStrip.Items.Add(m_objMenuItem);
										}
									}
									else
									{
										m_menuStrip.Items.Add(m_objMenuItem);
									}
								}
								// Both are reset so the next configured menu neither reuses this
								// position nor adds its children to this item.
								innerPosition =-1;
								m_objMenuItem = null;
							}
						}
						bRet = true;
					}
				}
				m_menuStrip.Visible = true;
			}
			return bRet;
		}

		/// <summary>
		/// This method will create the sub menus.
		/// </summary>
		/// <param name="objSubMenus">Menu item</param>
		/// <param name="xmlMenus">Xml menu nodes.</param>
		/// <param name="j">No. of sub menu items.</param>
		/// <returns>Corresponding menu item.</returns>
		private CustomMenuItem CreateSubMenus(CustomMenuItem objSubMenus, XmlNodeList xmlMenus,int j)
		{
			string  strMethod = "CreateSubMenus";
			// This is for enabling support for SubMenus.
			if(objSubMenus != null)
			{
				// The control-type attribute is required; an element without it throws
				// NullReferenceException here.
				if(Constants.MENU_ITEM_CONTROL_SEPARATOR == xmlMenus[j].Attributes[Constants.MENU_ITEM_CONTROL_TYPE].Value)
				{

					ToolStripSeparator menuItemSeperator=new ToolStripSeparator();						
					// The separator check compares with NUM_FALSE, while the item check below
					// compares with STR_FALSE.
					if(Constants.NUM_FALSE == xmlMenus[j].Attributes[Constants.MENUBAR_ITEM_ENABLE].Value)
					{
						menuItemSeperator.ForeColor = Color.Gray;
					}
					objSubMenus.DropDownItems.Add(menuItemSeperator);
				}
				else if(Constants.MENU_ITEM_CONTROL_ITEM == xmlMenus[j].Attributes[Constants.MENU_ITEM_CONTROL_TYPE].Value)
				{
					m_objInnerMenuItem = new CustomMenuItem();
					m_objInnerMenuItem.Visible = true;
					// This is for the menus which which are not in framework.
					// Have hard coded the value of menu code.
					if(xmlMenus[j].Attributes[Constants.MENU_ITEM_CONTROL_MENUCODE] != null)
					{
						m_objInnerMenuItem.MenuCode = System.Convert.ToInt32(xmlMenus[j].Attributes[Constants.MENU_ITEM_CONTROL_MENUCODE].Value);
					}

					for(int i = 0; i < xmlMenus[j].ChildNodes.Count; i++)
					{
						XmlNodeList xmlInnerNodes = xmlMenus[j].ChildNodes;
						
						if(xmlInnerNodes[i].Name == Constants.MENU_ITEM_NAME)
						{
							try
							{
								if(xmlInnerNodes[i].Attributes["Localize"]!= null)
								{
									if(xmlInnerNodes[i].Attributes["Localize"].InnerText == Constants.STR_TRUE)
									{
										string strMenu = xmlInnerNodes[i].InnerText;
										try
										{
											m_objInnerMenuItem.Text = m_objRM.GetString(strMenu);
										}
                                        catch (System.Resources.MissingManifestResourceException)
                                        {
                                            m_objInnerMenuItem.Text = strMenu;
                                            m_objIToolInfrastructure.AddMissingResxKey(strMenu);
                                        }
									}
									else
									{
										m_objInnerMenuItem.Text = xmlInnerNodes[i].InnerText;
									}
								}
								else
								{
									m_objInnerMenuItem.Text = xmlInnerNodes[i].InnerText;
								}
							}
							catch(Exception exp)
							{
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Problem while loading MenuItem Text: "+exp, enmExceptionType.Unknown, "Compile with culture again");
								m_objInnerMenuItem.Text = xmlInnerNodes[i].InnerText;
							}							
							m_objInnerMenuItem.Name = xmlInnerNodes[i].InnerText;
							if(Constants.STR_FALSE == xmlMenus[j].Attributes[Constants.MENUBAR_ITEM_ENABLE].Value)
							{
								m_objInnerMenuItem.Enabled = false;
							}
							m_objInnerMenuItem.Click += new EventHandler(m_objIMainFrm.DefaultMenuHandler);
							objSubMenus.DropDownItems.Add(m_objInnerMenuItem);
						}
						else if(xmlInnerNodes[i].Name == Constants.MENU_ITEM_SHORTCUT_KEY)
						{
							// To provide the migration of the text like &Properties.
							int nIndex = m_objInnerMenuItem.Text.IndexOf(xmlInnerNodes[i].InnerText);
							if(-1 != nIndex)
							{
								m_objInnerMenuItem.Text = m_objInnerMenuItem.Text.Insert(nIndex,Constants.MENU_SEPARATOR_KEY);
							}
						}
						else if(xmlInnerNodes[i].Name == Constants.MENU_ITEM_CONTROL_KEY)
						{
							m_objInnerMenuItem.ShortcutKeys = FindShortcutKeys(xmlInnerNodes[i].InnerText);
							m_objInnerMenuItem.ShowShortcutKeys = true;
						}
						else if(xmlInnerNodes[i].Name == Constants.MENU_ITEM_IMAGEFILE)
						{
							try
							{
								if(Constants.EMPTY_STRING != xmlInnerNodes[i].InnerText)
								{
									if (File.Exists(xmlInnerNodes[i].InnerText))
									{
										m_objInnerMenuItem.Image = Image.FromFile(xmlInnerNodes[i].InnerText);
									}
								}
							}
							catch (FileNotFoundException exp)
							{
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "'" + xmlInnerNodes[i].InnerText + "'File not found." + exp, enmExceptionType.Unknown, "Check the image path");
							}
						}
						else if(xmlInnerNodes[i].Name == Constants.ACCESS_CONTROL)
						{
							try
							{
								if(Constants.EMPTY_STRING != xmlInnerNodes[i].InnerText)
								{
									if (xmlInnerNodes[i].InnerText == Constants.TRUE)
									{
										m_objInnerMenuItem.AccessControl = true;
									}
								}
							}
							catch (FileNotFoundException exp)
							{
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "'" + xmlInnerNodes[i].InnerText + "'File not found." + exp, enmExceptionType.Unknown, "Check the file path");
							}
						}
						else if(xmlInnerNodes[i].Name == Constants.MENU_ITEM_EVENTMAP)
						{
							// Database Support.
							XmlNodeList xmlEventNodes = xmlInnerNodes[i].ChildNodes;
							EventMap objEventMap = new EventMap();
							for(int k = 0; k < xmlEventNodes.Count; k++)
							{
								if(xmlEventNodes[k].Name == Constants.EVENTMAP_RAISE_EVENT)
								{
									if(xmlEventNodes[k].InnerText!= null)
									{
										// RaiseEvent is true only for the case-insensitive text
										// "true"; anything else leaves the item outside context
										// control.
										if("true" == xmlEventNodes[k].InnerText.ToLower())
										{
											objEventMap.RaiseEvent = true;
										}
										else
										{
											objEventMap.RaiseEvent = false;
										}
									}
									else
									{
										objEventMap.RaiseEvent = false;
									}
								}
								else if(xmlEventNodes[k].Name == Constants.EVENTMAP_ENTITY_TYPECODE)
								{
									try
									{
										objEventMap.EntityTypeCode = Int32.Parse(xmlEventNodes[k].InnerText);
									}
									catch(FormatException exp)
									{
                                        m_objIExceptionMgr.HandleInfo(m_strFileName, strMethod, "Invalid EventTypeCode for the MenuItem " + m_objInnerMenuItem.Text + exp, enmExceptionType.Unknown, "The EventTypeCode should be a unique Integer");
									}
								}
								else if(xmlEventNodes[k].Name == Constants.EVENTMAP_EVENTCODE)
								{
									try
									{
										objEventMap.EventCode = Int32.Parse(xmlEventNodes[k].InnerText);
									}
									catch(FormatException)
									{
									}
								}
								else if(xmlEventNodes[k].Name == "EventName")
								{
									objEventMap.EventName = xmlEventNodes[k].InnerText;
								}
							}
							m_objInnerMenuItem.EventMap = objEventMap;
						}
					}
				}
			}
			return objSubMenus;
		}

		/// <summary>
		/// This method will find the image from the give menu item.
		/// </summary>
		/// <param name="menuItem">Menu item in which to search.</param>
		/// <param name="nMenuCode">Menu code to search.</param>
		/// <returns>Menu image.</returns>
		public Image FindMenuImage(CustomMenuItem menuItem, int nMenuCode)
		{
			CustomMenuItem objMenuItem = FindMenuItemByCode(menuItem, nMenuCode);
			Image imgToRet = null;

			if (objMenuItem != null)
			{
				imgToRet = objMenuItem.Image;
			}
			return imgToRet;
		}
		/// <summary>
		/// This method will find the image from the give menu item.
		/// </summary>
		/// <param name="menuItem">Menu item in which to search.</param>
		/// <param name="strMenuName">Menu name to be find.</param>
		/// <returns>Menu image.</returns>
		public Image FindMenuImage(CustomMenuItem menuItem, string strMenuName)
		{
			CustomMenuItem objMenuItem = FindMenuItemByName(menuItem, strMenuName);
			Image imgToRet = null;

			if (objMenuItem != null)
			{
				imgToRet = objMenuItem.Image;
			}
			return imgToRet;
		}
		/// <summary>
		/// This method will find the shorcutkeys depending on the string.
		/// </summary>
		/// <param name="strShortcutKey">String shortcut key.</param>
		/// <returns>Keys.</returns>
		private Keys FindShortcutKeys(string strShortcutKey)
		{
			Keys keyRet = Keys.None;
			if(strShortcutKey != null  && Constants.EMPTY_STRING != strShortcutKey)
			{
				if(strShortcutKey.ToUpper().StartsWith("CTRL"))
				{
					// Remove the word Ctrl.
					string strKey = strShortcutKey.Remove(0,4);
					try
					{
						keyRet = Keys.Control | (Keys)Enum.Parse(typeof(Keys),strKey);
					}
					catch(ArgumentException)
					{
					}
				}
				else if(strShortcutKey.ToUpper()=="DEL")
				{
					keyRet = Keys.Delete;
				}
				else //Consider a generic KEY or Alt Combination
				{
					try
					{
						// Other names go to Enum.Parse as given, so "F5" maps to Keys.F5; an
						// unknown name gives Keys.None.
						keyRet = (Keys)Enum.Parse(typeof(Keys),strShortcutKey);
					}
					catch(ArgumentException)
					{
					}
				}
			}
			return keyRet;
		}
		/// <summary>
		/// Shows or hides a particular menu item, searching the top level menus and their sub menus
		/// depending on the bHide variable.
		/// (if you want to show the menu item, then bHide = true and vice versa)
		/// </summary>
		/// <param name="strMenuName">Specified Menu item name</param>
		/// <param name="bHide">Shows or hides the menu</param>
		/// <returns>True on success, false on failure.</returns>
		private bool ShowMenu(string strMenuName,bool bHide)
		{
			bool bReturn = false;
			CustomMenuItem objMenuFoundParent = null;
			for(int i = 0; i <m_menuStrip.Items.Count; i++)
			{
				if(m_menuStrip.Items[i] is CustomMenuItem)
				{
					// A top-level match only flips Visible and returns; VisibleINUI and Enabled of
					// that menu are left as they were.
					if(m_menuStrip.Items[i].Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING).Trim().Equals(strMenuName.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING).Trim()))
					{
						m_menuStrip.Items[i].Visible = bHide;
						bReturn = true;
						break;
					}
					objMenuFoundParent = FindMenuItemByName((CustomMenuItem)m_menuStrip.Items[i],strMenuName);
					if(objMenuFoundParent != null)
					{
						objMenuFoundParent.Visible = bHide;
						objMenuFoundParent.VisibleINUI = bHide;
						if(bHide)
						{
							// Showing a nested item also forces the whole strip and its top-level
							// menu visible, otherwise the item would sit inside a hidden parent.
							this.m_menuStrip.Visible = bHide;
							((CustomMenuItem)m_menuStrip.Items[i]).VisibleINUI = bHide;
							((CustomMenuItem)m_menuStrip.Items[i]).Visible = bHide;
						}
						// IndexOf is taken in the top-level menu's direct children; for an item
						// found deeper the index is -1 and no separator is touched.
						int nPosOfItemFoundParent = ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.IndexOf(objMenuFoundParent);
						int nCountItems = ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.Count;
						// Separators next to the shown or hidden item are made visible; with a
						// single child there is no neighbour, so that case is skipped.
						if(nCountItems >1 && nPosOfItemFoundParent > -1 && nPosOfItemFoundParent < nCountItems)
						{
							if(nPosOfItemFoundParent == 0)
							{
								if(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[nPosOfItemFoundParent+1] is ToolStripSeparator)
								{
									((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[nPosOfItemFoundParent+1].Visible = true;
								}
							}
							else if(nPosOfItemFoundParent == nCountItems	-1)
							{
								// For the last item the neighbour is at Count - 2, for example
								// index 3 of 5 when the item is at index 4.
								if(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[nCountItems - 2] is ToolStripSeparator)
								{
									((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[nCountItems - 2].Visible = true;
								}
							}

							else
							{
								if(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[nPosOfItemFoundParent + 1] is ToolStripSeparator)
								{
									((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[nPosOfItemFoundParent + 1].Visible = true;
								}
								if(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[nPosOfItemFoundParent - 1] is ToolStripSeparator)
								{
									((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[nPosOfItemFoundParent - 1].Visible = true;
								}								
							}
							
						}
						m_menuStrip.Items[i].Enabled = true;
						bReturn = true;
						break;
					}
				}
			}
			// objMenuFoundParent is non-null only after a sub-item match, because the top-level
			// branch breaks before it is assigned.
			if(objMenuFoundParent != null)
			{
				if(!bHide)
				{
					objMenuFoundParent.Enabled = false;
				}
				else
				{
					// Enabling on show depends on the default-enabled snapshot, which is keyed by
					// the item text with ampersands removed and trimmed; an item renamed after
					// Initialize will not be found and stays disabled.
					if(m_arrDefaultEnableMenus.ContainsKey(objMenuFoundParent.Text.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING).Trim()))
					{
						objMenuFoundParent.Enabled =true;
					}
					else
					{
						objMenuFoundParent.Enabled =false;
					}
				}
			}
			return bReturn;
		}
	
		/// <summary>
		/// Make the Framework visible or invisible
		/// </summary>
		/// <param name="blnVisible">True or False</param>
		/// <returns>Whether operation successful or not.</returns>
		private bool MakeFrameworkMenuVisible(bool blnVisible)
		{
			bool bRetVal = true;
			if(blnVisible)
			{
				this.m_menuStrip.Show();
			}
			else
			{
				this.m_menuStrip.Hide();
			}
			return bRetVal;
		}

		/// <summary>
		/// EventHandler for MainForm Activated
		/// </summary>
		private void MainMenuActivate(object sender, EventArgs e)
		{
			MakeFrameworkMenuVisible(true);
		}
		/// <summary>
		/// EventHandler for MainForm Deactivated
		/// </summary>
		private void MainMenuDeActivate(object sender, EventArgs e)
		{
			MakeFrameworkMenuVisible(false);
		}

		private delegate void ResetDelegate();
		private void  ResetContext()
		{
			// Menu changes must happen on the UI thread; from another thread the same method is
			// marshalled through Invoke.
			if(!this.m_menuStrip.InvokeRequired)
			{
				for(int i = 0; i < m_menuStrip.Items.Count;i++)
				{
					if(m_menuStrip.Items[i] is CustomMenuItem)
					{
						// Framework menus are not affected by context; only event-driven items in
						// other menus are reset.
						if(((CustomMenuItem)m_menuStrip.Items[i]).MenuType != enmType.FRAMEWORK)
						{
							for(int j = 0; j < ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.Count; j++)
							{
								if((((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j] is CustomMenuItem) 
									&& (((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).EventMap.RaiseEvent ))
								{
									IToolbarMgr objIToolbarMgr = m_objIMainFrm.GetIToolbarMgr();
									if(objIToolbarMgr!=null)
										objIToolbarMgr.DisableItem(((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Text);
									((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j].Enabled = false;
								}
							}
						}
					}
				}
			}
			else
			{
				ResetDelegate objReset = new ResetDelegate(ResetContext);
				m_menuStrip.Invoke(objReset);
			}
		}
		private delegate bool SetMenuStateDelegate(string strMainMenu, int intEventCode, enmEventState eState);
		private bool SetMenuState(string strMainMenu, int intEventCode, enmEventState eState)
		{
			bool bRet = false;
			string strMenuText = Constants.NULL_STRING;
			string strItemName = Constants.NULL_STRING;
			if(!m_menuStrip.InvokeRequired)
			{
				if(strMainMenu != Constants.EMPTY
					&& strMainMenu != Constants.NULL_STRING
					&& intEventCode > 0)
				{
					// Search for the MainParent
					for(int i = 0; i < m_menuStrip.Items.Count; i++)
					{
						strMenuText = m_menuStrip.Items[i].Text;
						strMenuText = strMenuText.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING);
						// Only the first top-level menu whose text without access-key markers
						// equals the group name is searched, and only its direct children.
						if(strMenuText == strMainMenu && m_menuStrip.Items[i] is CustomMenuItem)
						{
							// Start searching for the child items.
							for(int j = 0; j < ((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems.Count; j++)
							{
								if((((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j] is CustomMenuItem )
									&&(((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).EventMap.RaiseEvent)
									&&(((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).EventMap.EventCode == intEventCode))
								{
									IToolbarMgr objIToolbarMgr = m_objIMainFrm.GetIToolbarMgr();
									// Any state other than ALLOW disables both the menu item and
									// the toolbar entry with the same text.
									if(eState == enmEventState.ALLOW)
									{
										((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).Enabled =true;
										if(objIToolbarMgr != null)
											objIToolbarMgr.EnableItem(((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).Text);
									}
									else
									{
										((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).Enabled =false;
										if(objIToolbarMgr!=null)
											objIToolbarMgr.DisableItem(((CustomMenuItem)((CustomMenuItem)m_menuStrip.Items[i]).DropDownItems[j]).Text);
									}
									bRet = true;
									break;
								}
							}
							break;
						}
					}
				}
			}
			else
			{
				// Otherwise call itself with invoke.
				SetMenuStateDelegate objSetState = new SetMenuStateDelegate(SetMenuState);
				// Through Invoke the marshalled call's result is discarded, so this path always
				// returns false.
				m_menuStrip.Invoke(objSetState,new object[]{strMainMenu,intEventCode,eState});
			}
			return bRet;
		}


		#endregion Helper methods
		#endregion Private methods
	}
}
