/*
 * Builds the main frame's tool strips from XML toolbar descriptions and lets callers find, add,
 * delete, enable, disable, show, hide and check their items. Connect must run first, because it
 * supplies the main frame and exception manager that every later step uses. Initialize loads the
 * framework toolbars node and then the standard one; each node goes through LoadDefaultToolbars,
 * which creates one ToolStrip per toolbar element. It fills the strip through LoadToolbar,
 * LoadToolbarItems and LoadDropDownItems, hands it to the main frame and records it in
 * m_toolStripList. The lookup and state-change methods walk that list: strips, then their items,
 * then split-button drop-downs searched recursively. Calls that arrive on a thread other than a
 * strip's creator are marshalled with Invoke in the enable and disable methods.
 */
using System;
using System.Xml;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Drawing;

namespace ToolFramework
{
	/// <summary>
	/// This class is the Manager for Main Toolbar. It Supports
	/// Adding, Deleting, Disabling and Enabling the Main Toolbar
	/// Items.
	/// </summary>
	public class ToolbarMgr : IToolbarMgr
	{
		#region Class Variables
		/// <summary>
		/// Main frame set by Connect: it supplies the toolbar XML nodes, places finished strips
		/// through SetMainToolStrip, and provides DefaultToolbarHandler, which is attached to the
		/// Click event of the items built here. It stays null until Connect runs, so loading before
		/// Connect fails with a NullReferenceException.
		/// </summary>
		private IMainFrame				m_objIMainFrame;
		private IToolInfrastructure		m_objIToolInfrastructure;
		/// <summary>
		/// Receives every report through HandleInfo: a missing XML attribute, a missing image file,
		/// a bad tool code or invalid arguments are logged here instead of stopping the load.
		/// </summary>
		private IExceptionMgr			m_objIExceptionMgr;
		/// <summary>
		/// XML node currently being loaded. Each public loader sets it just before calling
		/// LoadDefaultToolbars, which reads it instead of taking a parameter, so the framework load
		/// and the standard load must not interleave.
		/// </summary>
		private XmlNode					m_xmlToolbarsNode;
		/// <summary>
		/// Every ToolStrip created by loading or by a top-level AddToolbarItem call. Only ToolStrip
		/// objects are added, which the many casts in the search methods rely on. Uninitialize
		/// clears it.
		/// </summary>
		private ArrayList				m_toolStripList;
		/// <summary>
		/// Dock side read from the toolbars node's dock attribute, with "top" as the fallback.
		/// AddToolbarItem reuses whatever value the last load left here when it places a new strip.
		/// </summary>
		private string					m_strToolbarLocation = "top";
		private System.Windows.Forms.ToolStripSplitButton m_toolStripSplitButton;
		private System.Windows.Forms.ToolStripMenuItem m_toolStripMenuItem;
		/// <summary>
		/// Resource manager and culture set by Localize; m_objRM resolves localized tooltips and
		/// the window-menu names in AddToolbarItem. Both stay null until Localize is called with
		/// two non-null arguments.
		/// </summary>
		private System.Resources.ResourceManager m_objRM ;
		private System.Globalization.CultureInfo m_objCultureInfo;
		/// <summary>
		/// Background image copied onto each strip that LoadDefaultToolbars creates; only
		/// InitializeToolbars sets it, so it is null for a first Initialize that is not preceded by
		/// InitializeToolbars.
		/// </summary>
		private System.Drawing.Image m_backGroundImage;

		/// <summary>
		/// Source name passed as the first argument to every HandleInfo call made by this class.
		/// </summary>
		private string					m_strFileName = "ToolbarMgr.cs";
		private int						m_intIconHeight = 16;
		/// <summary>
		/// Starting back color taken from the Themes singleton when the manager is constructed;
		/// InitializeToolbars replaces it, and LoadDefaultToolbars copies it onto each new strip.
		/// </summary>
		private System.Drawing.Color		m_backColor = Themes.GetThemesInstance().BackGroundColor;
		Utility							m_objutility = new Utility();
		#endregion

		public ToolbarMgr()
		{
			// The list is created here, so lookups made before Initialize iterate over nothing
			// instead of failing on a null list.
			m_toolStripList = new ArrayList();
			m_toolStripSplitButton = new System.Windows.Forms.ToolStripSplitButton();
			m_toolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
		}

		/// <summary>
		/// This function is the implementation for IMgr.Connect
		/// </summary>
		/// <param name="objIToolInfrastructure"></param>
		public void Connect( IToolInfrastructure objIToolInfrastructure )
		{
			// Only stores references. It must run before Initialize, because the loaders call
			// m_objIMainFrame directly and their error paths go through m_objIExceptionMgr.
			m_objIToolInfrastructure = objIToolInfrastructure;
			m_objIMainFrame = objIToolInfrastructure.GetIMainFrame();
			m_objIExceptionMgr = objIToolInfrastructure.GetIExceptionMgr();
		}

		/// <summary>
		/// This function is the implementation for IMgr.Initialize
		/// </summary>
		/// <returns></returns>
		public bool Initialize()
		{
			bool bReturn = false;
			
			// The framework toolbars load first, and the standard toolbars load only if that step
			// reported success. As a result the framework strips come first in m_toolStripList,
			// which affects which strip is searched first.
			bReturn = LoadDefaultFrameworkToolbarItems();
			if( bReturn == true )
			{
				bReturn = LoadDefaultTDLToolbarItems();
			}
			return true;
		}

		/// <summary>
		/// Reinitializes the toolbars.
		/// </summary>
		/// <param name="objBackColor"></param>
		/// <param name="imgBackGroundImage"></param>
		public void InitializeToolbars(Color objBackColor, Image imgBackGroundImage)
		{
			// The color and image are stored before the rebuild because LoadDefaultToolbars copies
			// these two fields onto every strip it creates.
			this.m_backColor = objBackColor;
			m_backGroundImage = imgBackGroundImage;
			// Uninitialize empties the recorded list first, so the strips built by Initialize
			// replace the old set rather than being appended to it.
			Uninitialize();
			Initialize();
		}
		/// <summary>
		/// This function is the implementation for IMgr.Uninitialize
		/// </summary>
		/// <returns></returns>
		public bool Uninitialize()
		{
			bool bReturn = false;

			// After this the manager holds no strips, and every search returns null or false until
			// the toolbars are loaded again.
			m_toolStripList.Clear();
			ClearAll();
			bReturn = true;
			return bReturn;
		}
		private void ClearAll()
		{
		}	

		public void ExecuteTest()
		{}
		public void Localize(CultureInfo objCultureInfo, System.Resources.ResourceManager objRM)
		{
			// A call with either argument null changes nothing. When both are given, the culture
			// is applied to the calling thread, so a later m_objRM.GetString(key) call with no
			// culture argument looks in that culture's resources.
			if( objCultureInfo!=null && objRM!=null)
			{
				m_objRM = objRM; 
				m_objCultureInfo = objCultureInfo;
				System.Threading.Thread.CurrentThread.CurrentCulture = m_objCultureInfo; 
				System.Threading.Thread.CurrentThread.CurrentUICulture = m_objCultureInfo; 
			}
		}
		#region Load ToolBarItems
		/// <summary>
		/// This is an internal function which is used to load Framework toolbar items 
		/// from Framework.tdl to Main form Toolbar.
		/// This function retrieve the tool bar details from ToolframeWork.TDL
		/// into XmlNode and pass the xmlNode to other called function which is
		/// available in this class to Load Toolbars under Main toolbar.
		/// </summary>
		/// <returns></returns>
		public bool LoadDefaultFrameworkToolbarItems()
		{
			bool bReturn = false;
				
			// GetToolbarsNode can yield null; LoadDefaultToolbars then reports "Toolbars Node not
			// found" and returns false, and Initialize skips the standard toolbars.
			m_xmlToolbarsNode = m_objIMainFrame.GetToolbarsNode(enmType.Framework);
			bReturn = LoadDefaultToolbars();
			return bReturn;
		}

		/// <summary>
		/// This function is to Load Standard toolbar details from any TDL to Main form Toolbar
		/// The pu blic method GetToolbarNode available in MainForm object will return the
		/// XmlNode contains the toolbar items information. This information is passed to other
		/// methods to Load Toolbar under Main toolbar.
		/// </summary>
		/// <returns></returns>
		public bool LoadDefaultTDLToolbarItems()
		{
			bool bReturn = false;
				
			// Same pattern as the framework loader, but it asks the main frame for the standard
			// node; the result of LoadDefaultToolbars is passed through unchanged.
			m_xmlToolbarsNode = m_objIMainFrame.GetToolbarsNode(enmType.Standard);
			if( LoadDefaultToolbars() == true )
			{
				bReturn = true;
			}
			return bReturn;

		}

		/// <summary>
		/// This function return array list of tool strips in main frame. We have used array list 
		/// instead of top, bottom, left, right dock panels because, the tool strip is hidden 
		/// while placing on dock panel
		/// </summary>
		/// <returns></returns>
		public ArrayList GetMainFrameToolStipList()
		{
			// The live field itself is returned, not a copy, so a caller that adds or removes
			// strips changes the set this manager searches. The new empty list is returned only
			// when the field is null.
			ArrayList toolStripList = new ArrayList();
			if( m_toolStripList != null )
			{
				toolStripList = m_toolStripList;
			}
			return toolStripList;
		}
		#endregion
	
		/// <summary>
		/// Gets the toolstripitem
		/// </summary>
		/// <param name="strText"></param>
		/// <returns></returns>
		public System.Windows.Forms.ToolStripItem FindToolbarButton(string strText)
		{
			// Searches only the top-level items of each strip, not drop-down contents. An item
			// matches when its Name, or failing that its ToolTipText, equals strText with
			// Constants.MENU_SEPARATOR_KEY removed. A null or empty strText matches nothing, and
			// null is returned.
			System.Windows.Forms.ToolStripItem toolStripItem = null; 
			for (int intCount = 0; intCount < m_toolStripList.Count; intCount++)
			{
				for (int j = 0; j < ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count; j++)
				{
					if((strText != null && strText != "") &&  ((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items[j].Name.Equals(strText.Replace(Constants.MENU_SEPARATOR_KEY, "")))
					{
						toolStripItem = ((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items[j];
						// This break leaves only the inner loop, so scanning goes on through later
						// strips, and if several strips hold a match the item from the last of
						// them is returned.
						break;

					}
					else if ((strText != null && strText != "") && ((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items[j].ToolTipText != null && ((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items[j].ToolTipText.Equals(strText.Replace(Constants.MENU_SEPARATOR_KEY, "")))
					{
						toolStripItem = ((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items[j];
						break;
					}
				}
			
			}
			return toolStripItem;

		}
		#region Toolbar
		/// <summary>
		/// This is an internal function to load the toolbar items into the controls from the 
		/// XML File.
		/// The XMLNode containing the toolbar details is retreived from Framework.TDL from 
		/// the LoadDefaultFrameworkToolbarItems() method and 
		/// from TDL containing the toolbar details for the particular DLL from 
		/// the LoadDefaultTDLToolbarItems() method.
		/// </summary>
		/// <returns></returns>
		private bool LoadDefaultToolbars()
		{
			// Turns m_xmlToolbarsNode into strips, one per element selected by
			// Constants.XPATH_TOOLBAR, each styled, filled, handed to the main frame and recorded.
			// It returns true once the node exists, whatever happens to the individual toolbars.
			XmlNodeList			xmlToolbarNodeList = null;
			int					intMenuPosition = 1;
			System.Windows.Forms.ToolStrip objToolStrip ;
			bool				bReturn = false;

			string				strProcedureName = "LoadDefaultToolbar";

			if( m_xmlToolbarsNode!=null )
			{
				try
				{
					// When the dock attribute is missing, the attribute indexer yields null and
					// reading Value throws a NullReferenceException; the catch then falls back to
					// "top".
					m_strToolbarLocation=m_xmlToolbarsNode.Attributes[Constants.DOCK_ATTRIBUTE].Value;
				}
				catch (NullReferenceException)
				{
					m_strToolbarLocation = "top";
				}
				if (m_toolStripList != null)
				{
					xmlToolbarNodeList = m_xmlToolbarsNode.SelectNodes(Constants.XPATH_TOOLBAR);
					for( int i=0;i<xmlToolbarNodeList.Count;i++ )
					{
						try
						{
							// Menu position of this toolbar. A missing attribute or a non-numeric
							// value such as "abc" throws, and the catch sets 1, while "3" gives 3.
							// The value is only passed on to SetMainToolStrip.
							intMenuPosition =  Convert.ToInt32(xmlToolbarNodeList[i].Attributes[Constants.MENU_POSITION].Value);
						}
						catch (Exception)
						{
							intMenuPosition = 1;
						}
						// The strip is styled before LoadToolbar fills it. A visible grip lets the
						// user drag the strip.
						objToolStrip = new System.Windows.Forms.ToolStrip();					
						objToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
						objToolStrip.BackColor = this.m_backColor;
						objToolStrip.BackgroundImage = this.m_backGroundImage;
						// Fills the strip either with a single split button holding the toolbar's
						// items or with the items themselves followed by a separator. The boolean
						// result is ignored here.
						LoadToolbar( xmlToolbarNodeList[i],objToolStrip);
						// The strip is handed to the main frame first and then recorded, so the
						// search methods can see it only after it has been placed.
						m_objIMainFrame.SetMainToolStrip( objToolStrip,m_strToolbarLocation,intMenuPosition);
						m_toolStripList.Add( objToolStrip);
					}
					bReturn = true;
				}
				else
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Tool Strip not found",enmExceptionType.UserDefined,"Check ToolbarMgr constructor");
				}
			}
			else
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Toolbars Node not found",enmExceptionType.UserDefined,"Check Framework.TDL file");
			}
			return bReturn;
		}
		#endregion

		#region ToolbarItem
		/// <summary>
		/// This is an internal function which is used to load the toolbarItems for each toolBar
		/// </summary>
		/// <param name="xmlNode"></param>
		/// <param name="objToolStrip"></param>
		/// <returns></returns>
		private bool LoadToolbar( XmlNode xmlNode,System.Windows.Forms.ToolStrip objToolStrip)
		{
			// Reads one toolbar element: its visible, enable, tool-code and style attributes and
			// its display-name and icon child elements. With style "dropdown" it builds a split
			// button and loads every item into its drop-down. Any other non-empty style loads the
			// items straight onto the strip and then appends a separator named after the toolbar.
			// An empty style is reported as invalid and nothing is added.
			string						strDisplayname = Constants.EMPTY_STRING;
			string						strImageName = Constants.EMPTY_STRING;
			string						strToolCode = Constants.EMPTY_STRING;
			string						strStyle = Constants.EMPTY_STRING;
			System.Windows.Forms.ToolStripSplitButton	objToolbarSplitButton = null;
			System.Windows.Forms.ToolStripSeparator		objToolbarSeperator = null;
			bool				bToolbarEnabled = true;
			bool				bToolbarVisible = true;
			bool				bReturn = false;


			string				strProcedureName = "LoadToolbar";


			if( xmlNode!=null )
			{
				try
				{
					// The comparison ignores case, and any value other than "true" hides the
					// toolbar. A missing attribute throws a NullReferenceException, which is
					// reported, and the flag keeps its default of true.
					if( "true" == xmlNode.Attributes[Constants.TOOLBAR_VISIBLE].Value.ToLower() )
					{
						bToolbarVisible = true;
					}
					else
					{
						bToolbarVisible = false;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}
	
				try
				{
					if( "true" == xmlNode.Attributes[Constants.TOOLBAR_ENABLE].Value.ToLower() )
					{
						bToolbarEnabled = true;
					}
					else
					{
						bToolbarEnabled = false;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}
				try
				{
					// A missing tool-code attribute is reported and leaves the code empty; the
					// code ends up in the split button's Tag.
					if( xmlNode.Attributes[Constants.TOOLBAR_TOOLCODE].Value != null)
					{
						strToolCode = xmlNode.Attributes[Constants.TOOLBAR_TOOLCODE].Value;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}
				try
				{
					if( xmlNode.Attributes[Constants.TOOLBAR_STYLE].Value != null)
					{
						strStyle = xmlNode.Attributes[Constants.TOOLBAR_STYLE].Value;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}

				// The display-name child's text becomes the split button's Name, Text and tooltip,
				// and the separator's Name in the non-dropdown case. When the child is absent
				// these stay empty.
				if( xmlNode.SelectSingleNode(Constants.TOOLBAR_DISPLAY_NAME) != null)
				{
					strDisplayname = xmlNode.SelectSingleNode(Constants.TOOLBAR_DISPLAY_NAME).InnerText;
				}
				if( xmlNode.SelectSingleNode(Constants.TOOLBAR_ICON) != null)
				{
					strImageName = xmlNode.SelectSingleNode(Constants.TOOLBAR_ICON).InnerText;
				}
				// A style has to differ from both Constants.EMPTY_STRING and Constants.NULL_STRING
				// before any item of this toolbar is loaded.
				if(strStyle!=Constants.EMPTY_STRING && strStyle!=Constants.NULL_STRING)
				{
					if( strStyle.ToLower() == "dropdown")
					{
						objToolbarSplitButton = new System.Windows.Forms.ToolStripSplitButton();
						objToolbarSplitButton.Name = strDisplayname;
						objToolbarSplitButton.Text = strDisplayname;
						objToolbarSplitButton.ToolTipText = strDisplayname;
						objToolbarSplitButton.Visible = bToolbarVisible;
						objToolbarSplitButton.Enabled = bToolbarEnabled;
						objToolbarSplitButton.Tag = strToolCode;
						objToolbarSplitButton.AutoToolTip = true;
						objToolbarSplitButton.Click += new EventHandler(m_objIMainFrame.DefaultToolbarHandler);
						// The icon text is used as a path exactly as written, so a relative path
						// is resolved against the process's current directory. A missing file is
						// reported and the button is kept without an image.
						if( ( strImageName!=null ) && ( System.IO.File.Exists(strImageName) ) )
						{
							objToolbarSplitButton.Image = System.Drawing.Image.FromFile(strImageName);
							objToolbarSplitButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
						}
						else
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Image File not Found",enmExceptionType.UserDefined,"Give a valid image file Name");
						}
					}
					// Items are loaded in document order. When objToolbarSplitButton is null,
					// LoadToolbarItems puts each one directly on objToolStrip instead of into a
					// drop-down.
					XmlNodeList	xmlToolbarItemNodeList = xmlNode.SelectNodes(Constants.XPATH_TOOLBARITEM);

						if( xmlToolbarItemNodeList != null )
						{
							for( int j=0;j<xmlToolbarItemNodeList.Count;j++ )
							{
								LoadToolbarItems( xmlToolbarItemNodeList[j],objToolbarSplitButton, objToolStrip);
							}
						}
					// The split button is added only after all its items are loaded, so it arrives
					// on the strip complete.
					if( objToolbarSplitButton != null)
					{
						objToolStrip.Items.Add( objToolbarSplitButton );
					}
					else
					{
						objToolbarSeperator = new System.Windows.Forms.ToolStripSeparator();
						objToolbarSeperator.Name = strDisplayname;
						// The separator's Tag holds the number of item nodes this toolbar had; for
						// example, four toolbar-item children give a Tag of 4. Because it is added
						// after the items, it closes this toolbar's group on the strip.
						objToolbarSeperator.Tag = xmlToolbarItemNodeList.Count;
						objToolbarSeperator.Visible = true;
						objToolStrip.Items.Add( objToolbarSeperator );
					}
					bReturn = true;
				}
				else
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Invalid Toolbar Style",enmExceptionType.UserDefined,"Give a valid tool bar Style as Dropdown or Simple");
				}
			}
			else
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Invalid XML node",enmExceptionType.UserDefined,"Give a non-null value XML node");
			}
			return bReturn;
		}

		/// <summary>
		/// This is an internal function which is used to load the DropDown toolbar items 
		/// </summary>
		/// <param name="xmlNode"></param>
		/// <param name="objToolbar"></param>
		/// <param name="objToolStrip"></param>
		/// <returns></returns>
		private bool LoadToolbarItems( XmlNode xmlNode  , System.Windows.Forms.ToolStripSplitButton objToolbar, System.Windows.Forms.ToolStrip objToolStrip)
		{
			// Builds one item from an item node. With a null objToolbar the item goes directly on
			// the strip: a "dropdown" type becomes a split button whose children are loaded back
			// through this method, and any other type becomes a CustomToolbarItem. With a
			// split-button parent it goes into that drop-down: a "separator" type becomes a
			// separator, and anything else becomes a CustomMenuItem whose own children are loaded
			// through LoadDropDownItems.
			string				strDisplayname  = Constants.EMPTY_STRING;
			string				strImageName = Constants.EMPTY_STRING;
			string				strToolCode = Constants.EMPTY_STRING;
			string				strType = Constants.EMPTY_STRING; 
			string				strToolTip = null; 
			System.Windows.Forms.ToolStripSplitButton			objDropDownTool = null;
			System.Windows.Forms.ToolStripSeparator			objSeparatorTool = null;
			CustomMenuItem			dropTool = null;

			CustomToolbarItem		toolbarButton = null;

			XmlNode					xmlEventMap= null;
			// Filled from the node's event-map child. It is attached only to plain buttons and to
			// menu items that are not of the dropdown type.
			EventMap				objAssociatedController = new EventMap(); 
			bool				bToolbarEnabled = true;
			bool				bToolbarVisible = true;
			bool				bReturn = false;

			string				strProcedureName = "LoadToolbarItems";


			if( xmlNode!=null )
			{
				try
				{
					// The same attribute pattern as LoadToolbar: the check ignores case, and a
					// missing attribute is reported through HandleInfo while the flag stays true.
					if( "true" == xmlNode.Attributes[Constants.TOOLBAR_VISIBLE].Value.ToLower() )
					{
						bToolbarVisible = true;
					}
					else
					{
						bToolbarVisible = false;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}

				try
				{
					if( "true" == xmlNode.Attributes[Constants.TOOLBAR_ENABLE].Value.ToLower() )
					{
						bToolbarEnabled = true;
					}
					else
					{
						bToolbarEnabled = false;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}
				try
				{
					// Unlike LoadToolbar, the item's name comes from an attribute rather than a
					// child element; it becomes the Name, Text and fallback tooltip.
					if( xmlNode.Attributes[Constants.TOOLBAR_NAME].Value != null)
					{
						strDisplayname = xmlNode.Attributes[Constants.TOOLBAR_NAME].Value;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}
				try
				{
					if( xmlNode.Attributes[Constants.TOOLBAR_TOOLCODE].Value != null)
					{
						strToolCode = xmlNode.Attributes[Constants.TOOLBAR_TOOLCODE].Value;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}
				try
				{
					// The type attribute chooses between separator, dropdown and plain; a missing
					// attribute leaves the type empty, which falls through to the plain cases.
					if( xmlNode.Attributes[Constants.TOOLBAR_TYPE].Value != null)
					{
						strType = xmlNode.Attributes[Constants.TOOLBAR_TYPE].Value;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}

				if( xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP) != null)
				{
					try
					{
						// The text is treated as a resource key only when the tooltip child has a
						// Localize attribute exactly equal to Constants.STR_TRUE; this comparison
						// keeps case. Otherwise the child's text is used as is.
						if(xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).Attributes["Localize"]!=null)
						{
							if(xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).Attributes["Localize"].InnerText == Constants.STR_TRUE)
							{
								String strTemp = xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).InnerText;
								try
								{
									// GetString returns null for a key absent from a resource set
									// it found, and the tooltip then falls back to the display
									// name further down. A MissingManifestResourceException
									// instead keeps the key itself as the tooltip and records the
									// key through AddMissingResxKey.
									strToolTip = m_objRM.GetString(strTemp);
								}
								catch(MissingManifestResourceException)
								{
									strToolTip = strTemp;
									this.m_objIToolInfrastructure.AddMissingResxKey(strTemp);
								}
							}
							else
							{
								strToolTip = xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).InnerText;
							}
						}
						else
						{
							strToolTip = xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).InnerText;
						}
					}
					catch(Exception e)
					{
						m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,e,enmExceptionType.UserDefined,  Constants.EMPTY_STRING);
						strToolTip = xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).InnerText;
					}
				}
				if( xmlNode.SelectSingleNode(Constants.TOOLBAR_ICON) != null)
				{
					// The icon path is the application base directory followed by a backslash and
					// the icon text, so the icon text is expected to be relative to the
					// application folder.
					strImageName = System.AppDomain.CurrentDomain.BaseDirectory + @"\" +xmlNode.SelectSingleNode(Constants.TOOLBAR_ICON).InnerText;
				}
				if( xmlNode.SelectSingleNode(Constants.MENU_ITEM_EVENTMAP) != null)
				{
					xmlEventMap = xmlNode.SelectSingleNode(Constants.MENU_ITEM_EVENTMAP);
					if( xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_EVENTCODE) != null )
					{
						try
						{
							// A non-numeric event code makes Int32.Parse throw; the failure is
							// reported at Trace level and EventCode keeps the value EventMap
							// starts with. The entity type code below works the same way.
							objAssociatedController.EventCode = Int32.Parse(xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_EVENTCODE).InnerText);
						}
						catch(Exception objEx)
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.Trace,objEx.StackTrace);
						}
					}
					if( xmlEventMap.SelectSingleNode("EventName") != null )
					{
						try
						{
							objAssociatedController.EventName = xmlEventMap.SelectSingleNode("EventName").InnerText;
						}
						catch(Exception objEx)
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.Trace,objEx.StackTrace);
						}
					}
					if( xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_ENTITYTYPECODE) != null )
					{
						try
						{
							objAssociatedController.EntityTypeCode = Int32.Parse(xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_ENTITYTYPECODE).InnerText);
						}
						catch(Exception objEx)
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.Trace,objEx.StackTrace);
						}
					}
					if( xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_RAISEEVENT) != null )
					{
						// RaiseEvent is true only for the text "true" in any letter case; anything
						// else sets false. It is left untouched when the element is absent.
						if( "true" == xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_RAISEEVENT).InnerText.ToLower() )
						{
							objAssociatedController.RaiseEvent = true;
						}
						else
						{
							objAssociatedController.RaiseEvent = false;
						}
					}
				}
				if( objToolbar != null )
				{
					// The strType null check guards this comparison only; a separator in a
					// drop-down keeps the tool code in Tag and takes only the visible flag.
					if( strType!=null && strType.ToLower()=="separator")
					{
						objSeparatorTool = new System.Windows.Forms.ToolStripSeparator();
						objSeparatorTool.Name = strDisplayname;
						objSeparatorTool.Tag = strToolCode;
						objSeparatorTool.Visible = bToolbarVisible;
						objToolbar.DropDown.Items.Add( objSeparatorTool );
					}
					else
					{
						
								dropTool = new CustomMenuItem();
					
						
						try
						{
							// The converted number is discarded, so this only checks that the tool
							// code is numeric. An empty or non-numeric code is reported, but the
							// menu item is still built with the text code in Tag.
							Convert.ToInt32(strToolCode);
						}
						catch(Exception objEx)
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Invalid Typecode" + objEx, enmExceptionType.UserDefined,"Give a valid Typecode file Name");
						}
						dropTool.Name = strDisplayname;
						dropTool.Text = strDisplayname;
						// The tooltip falls back to the display name when it is null or empty,
						// which covers an absent tooltip child and a resource key that GetString
						// could not resolve.
						if(strToolTip!=null && strToolTip != Constants.EMPTY_STRING)
						{
							dropTool.ToolTipText = strToolTip;
						}
						else
						{
							dropTool.ToolTipText = strDisplayname;
						}
						dropTool.Tag = strToolCode;
						dropTool.Enabled = bToolbarEnabled;
						dropTool.Visible = bToolbarVisible;
						dropTool.AutoToolTip = true;
							
						if( (strImageName!=null) && (System.IO.File.Exists(strImageName)) )
						{
							dropTool.Image = System.Drawing.Image.FromFile( strImageName );
							dropTool.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
						}
						else
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Image File not Found",enmExceptionType.UserDefined,"Give a valid image file Name");
						}
						dropTool.Click += new EventHandler(m_objIMainFrame.DefaultToolbarHandler);

						// A "dropdown" menu item gets its nested items loaded through
						// LoadDropDownItems with itself as the parent. Any other type gets the
						// event map instead, so a dropdown menu item carries no event map of its
						// own.
						if( strType.ToLower()=="dropdown")
						{
							XmlNodeList xmlToolbarItemNodeList = xmlNode.SelectNodes(Constants.XPATH_TOOLBARITEM);
							for( int j=0;j<xmlToolbarItemNodeList.Count;j++ )
							{
								LoadDropDownItems( xmlToolbarItemNodeList[j],dropTool, objToolStrip);
							}
						}
						else
						{
							dropTool.EventMap = objAssociatedController;
						}
						// The menu item is added to the parent's drop-down only after its children
						// are loaded.
						objToolbar.DropDown.Items.Add( dropTool );
					}
				}
				else
				{
					if( strType.ToLower()== "dropdown")
					{
						// A top-level split button. Its children are loaded back through this
						// method with the split button as objToolbar, so they go into its
						// drop-down rather than onto the strip.
						objDropDownTool = new System.Windows.Forms.ToolStripSplitButton();
						objDropDownTool.Name = strDisplayname;
						objDropDownTool.Text = strDisplayname;
						if(strToolTip!=null && strToolTip != Constants.EMPTY_STRING)
						{
							objDropDownTool.ToolTipText = strToolTip;
						}
						else
						{
							objDropDownTool.ToolTipText = strDisplayname;
						}
						objDropDownTool.Tag = strToolCode;
						objDropDownTool.AutoToolTip = true;
						objDropDownTool.Click +=new EventHandler(m_objIMainFrame.DefaultToolbarHandler);
							
						// File.Exists returns false for an empty path, so an item without an icon
						// element is reported here and shown without an image.
						if( System.IO.File.Exists(strImageName) )
						{
							objDropDownTool.Image = System.Drawing.Image.FromFile( strImageName );
							objDropDownTool.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
						}
						else
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Image File not Found",enmExceptionType.UserDefined,"Give a valid image file Name");
						}
						XmlNodeList xmlChildNodeList = xmlNode.SelectNodes(Constants.XPATH_TOOLBARITEM);
						for( int i=0;i<xmlChildNodeList.Count;i++ )
						{
							LoadToolbarItems( xmlChildNodeList[i],objDropDownTool, objToolStrip);
						}
						objToolStrip.Items.Add( objDropDownTool );
					}
					else
					{
						// A plain top-level button. ImageScaling None draws its image at the
						// file's own size instead of scaling it to the strip.
						toolbarButton = new CustomToolbarItem();
						toolbarButton.Name = strDisplayname;
						toolbarButton.Tag = strToolCode;
						toolbarButton.Enabled = bToolbarEnabled;
						toolbarButton.Visible = bToolbarVisible;
						if(strToolTip!=null && strToolTip != Constants.EMPTY_STRING)
						{
							toolbarButton.ToolTipText = strToolTip;
						}
						else
						{
							toolbarButton.ToolTipText = strDisplayname;
						}
						toolbarButton.AutoToolTip = true;
						if( System.IO.File.Exists(strImageName) )
						{
							toolbarButton.Image = System.Drawing.Image.FromFile( strImageName );
							toolbarButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
							toolbarButton.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
						}
						else
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Image File not Found",enmExceptionType.UserDefined,"Give a valid image file Name");
						}
						// The event map is attached before the Click handler is wired, so it is
						// already in place when the main frame's handler runs.
						toolbarButton.EventMap = objAssociatedController;
						toolbarButton.Click +=new EventHandler(m_objIMainFrame.DefaultToolbarHandler);
						objToolStrip.Items.Add( toolbarButton );
					}
				}
			}
			else
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Invalid XML node",enmExceptionType.UserDefined,"Give a valid non-null xml node");
			}
			return bReturn;
		}

		/// <summary>
		/// This is an internal function which loads the DropDown toolbar items
		/// </summary>
		/// <param name="xmlNode"></param>
		/// <param name="objDropDownToolbar"></param>
		/// <param name="objToolStrip"></param>
		/// <returns></returns>
		private bool LoadDropDownItems( XmlNode xmlNode, CustomMenuItem objDropDownToolbar, System.Windows.Forms.ToolStrip objToolStrip)
		{
			// Builds one item inside an existing dropdown menu item and recurses for deeper
			// "dropdown" items, much like the drop-down branch of LoadToolbarItems. Here the icon
			// text is used as a path as written, without the base-directory prefix; no EventName
			// is read; and tooltip failures are swallowed without a report. A null parent is
			// reported, and nothing is added.
			string				strDisplayname  = Constants.EMPTY_STRING;
			string				strImageName = Constants.EMPTY_STRING;
			string				strToolCode = Constants.EMPTY_STRING;
			string				strType = Constants.EMPTY_STRING;
			string				strToolTip= Constants.EMPTY_STRING;
			CustomMenuItem			tempDropDownToolbar = null;
			System.Windows.Forms.ToolStripSeparator objSeparatorTool = null;
			XmlNode				xmlEventMap= null;
			EventMap			objAssociatedController = new EventMap(); 
			bool				bToolbarEnabled = true;
			bool				bToolbarVisible = true;
			bool				bReturn = false;

			// Reports from this method carry the procedure name "LoadToolbarItems".
			string				strProcedureName = "LoadToolbarItems";


			if( xmlNode!=null )
			{
				try
				{
					// Both sides are lowercased, so "True" and "TRUE" match as long as
					// Constants.STR_TRUE is the word true in any case.
					if( Constants.STR_TRUE.ToLower().Equals(xmlNode.Attributes[Constants.TOOLBAR_VISIBLE].Value.ToLower() ))
					{
						bToolbarVisible = true;
					}
					else
					{
						bToolbarVisible = false;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}

				try
				{
					if( Constants.STR_TRUE.ToLower().Equals(xmlNode.Attributes[Constants.TOOLBAR_ENABLE].Value.ToLower()) )
					{
						bToolbarEnabled = true;
					}
					else
					{
						bToolbarEnabled = false;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}
				try
				{
					if( xmlNode.Attributes[Constants.TOOLBAR_NAME].Value != null)
					{
						strDisplayname = xmlNode.Attributes[Constants.TOOLBAR_NAME].Value;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}
				try
				{
					if( xmlNode.Attributes[Constants.TOOLBAR_TOOLCODE].Value != null)
					{
						strToolCode = xmlNode.Attributes[Constants.TOOLBAR_TOOLCODE].Value;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}
				try
				{
					if( xmlNode.Attributes[Constants.TOOLBAR_TYPE].Value != null)
					{
						strType = xmlNode.Attributes[Constants.TOOLBAR_TYPE].Value;
					}
				}
				catch(NullReferenceException objEx)
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.UserDefined,objEx.StackTrace);
				}

				if( xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP) != null)
				{
					try
					{
						if(xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).Attributes["Localize"]!=null)
						{
							if(xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).Attributes["Localize"].InnerText == Constants.STR_TRUE)
							{
								String strTemp = xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).InnerText;
								try
								{
									strToolTip = m_objRM.GetString(strTemp);
								}
								catch(MissingManifestResourceException)
								{
									strToolTip = strTemp;
									this.m_objIToolInfrastructure.AddMissingResxKey(strTemp);
								}
							}
							else
							{
								strToolTip = xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).InnerText;
							}
						}
						else
						{
							strToolTip = xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).InnerText;
						}
					}
					catch(Exception)
					{
						strToolTip = xmlNode.SelectSingleNode(Constants.TOOLBAR_TOOLTIP).InnerText;
					}
				}
				if( xmlNode.SelectSingleNode(Constants.TOOLBAR_ICON) != null)
				{
					// The path is taken as written, so a relative icon path here resolves against
					// the current directory, not the application base directory as in
					// LoadToolbarItems.
					strImageName = xmlNode.SelectSingleNode(Constants.TOOLBAR_ICON).InnerText;
				}
				if( xmlNode.SelectSingleNode(Constants.MENU_ITEM_EVENTMAP) != null)
				{
					xmlEventMap = xmlNode.SelectSingleNode(Constants.MENU_ITEM_EVENTMAP);
					if( xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_EVENTCODE) != null )
					{
						try
						{
							objAssociatedController.EventCode = Int32.Parse(xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_EVENTCODE).InnerText);
						}
						catch(Exception objEx)
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.Trace,objEx.StackTrace);
						}
					}
					if( xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_ENTITYTYPECODE) != null )
					{
						try
						{
							objAssociatedController.EntityTypeCode = Int32.Parse(xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_ENTITYTYPECODE).InnerText);
						}
						catch(Exception objEx)
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,objEx,enmExceptionType.Trace,objEx.StackTrace);
						}
					}
					if( xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_RAISEEVENT) != null )
					{
						if( "true".Equals(xmlEventMap.SelectSingleNode(Constants.MENU_ITEM_RAISEEVENT).InnerText.ToLower()) )
						{
							objAssociatedController.RaiseEvent = true;
						}
						else
						{
							objAssociatedController.RaiseEvent = false;
						}
					}
				}
				if( objDropDownToolbar != null)
				{
					// A separator inside the nested drop-down keeps the tool code in Tag and takes
					// only the visible flag.
					if( strType!=null && strType.ToLower()=="separator")
					{
						objSeparatorTool = new System.Windows.Forms.ToolStripSeparator();
						objSeparatorTool.Name = strDisplayname;
						objSeparatorTool.Tag = strToolCode;
						objSeparatorTool.Visible = bToolbarVisible;
						objDropDownToolbar.DropDown.Items.Add(objSeparatorTool);
					}
					else
					{
							tempDropDownToolbar = new CustomMenuItem();
							
						try
						{
							// As in LoadToolbarItems, this only checks that the tool code is
							// numeric; the result is discarded and the item is built anyway.
							Convert.ToInt32(strToolCode);
						}
						catch(Exception objEx)
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Invalid Typecode"+objEx,enmExceptionType.UserDefined,"Give a valid Typecode file Name");
						}
						tempDropDownToolbar.Name = strDisplayname;
						tempDropDownToolbar.Text = strDisplayname;
						if(strToolTip!=null && strToolTip != Constants.EMPTY_STRING)
						{
							tempDropDownToolbar.ToolTipText = strToolTip;
						}
						else
						{
							tempDropDownToolbar.ToolTipText = strDisplayname;
						}
						tempDropDownToolbar.Tag = strToolCode;
						tempDropDownToolbar.Enabled = bToolbarEnabled;
						tempDropDownToolbar.Visible = bToolbarVisible;
						tempDropDownToolbar.AutoToolTip = true;
			
						if( System.IO.File.Exists(strImageName) )
						{
							tempDropDownToolbar.Image = System.Drawing.Image.FromFile( strImageName );
							tempDropDownToolbar.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
						}
						else
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Tool icon do not Found",enmExceptionType.UserDefined,"Check the file path in TDL file");
						}			

						// A "dropdown" item loads its children into its own drop-down by calling
						// this method again, so nesting can go to any depth the XML describes.
						if( strType.ToLower()=="dropdown")
						{
							XmlNodeList xmlChildNodeList = xmlNode.SelectNodes(Constants.XPATH_TOOLBARITEM);
							for( int i=0;i<xmlChildNodeList.Count;i++ )
							{
								tempDropDownToolbar.Click +=new EventHandler(m_objIMainFrame.DefaultToolbarHandler);
								LoadDropDownItems( xmlChildNodeList[i],tempDropDownToolbar, objToolStrip);
							}
						}
						else
						{
							// A leaf item receives the event map and the main frame's Click
							// handler.
							tempDropDownToolbar.EventMap = objAssociatedController;
							tempDropDownToolbar.Click +=new EventHandler(m_objIMainFrame.DefaultToolbarHandler);
						}
						
						objDropDownToolbar.DropDown.Items.Add( tempDropDownToolbar );
					}
				}
				else
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Drop down tool bar not found",enmExceptionType.UserDefined,Constants.EMPTY_STRING);
				}
			}
			else
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Xml Node not Found",enmExceptionType.UserDefined,"Check the file path in TDL file");
			}
			return bReturn;
		}
		/// <summary>
		/// Finds MenuItemt in SplitButton
		/// </summary>
		/// <param name="objToolStripSplitButton"></param>
		/// <param name="strToolbarItemName"></param>
		/// <returns></returns>
		private CustomMenuItem FindToolbarItemByName( System.Windows.Forms.ToolStripSplitButton objToolStripSplitButton, string strToolbarItemName)
		{
			// Depth-first search of a split button's drop-down by Name. When an entry does not
			// match but is a CustomMenuItem with children, the search descends into it through the
			// CustomMenuItem overload. The first match found is returned; null means no match at
			// any depth.
			CustomMenuItem		objToolbarItem = null;
		
			if( objToolStripSplitButton != null )
			{
				for( int i=0;i<objToolStripSplitButton.DropDown.Items.Count;i++ )
				{
					if( objToolStripSplitButton.DropDown.Items[i].Name.Equals( strToolbarItemName ) )
					{
						objToolbarItem = (CustomMenuItem)objToolStripSplitButton.DropDown.Items[i];
						break;
					}
					else
					{
						if(objToolStripSplitButton.DropDown.Items[i] is CustomMenuItem)
						{
							if( ((CustomMenuItem)(objToolStripSplitButton.DropDown.Items[i])).DropDown.Items.Count>0)
							{
								objToolbarItem = this.FindToolbarItemByName( (CustomMenuItem)objToolStripSplitButton.DropDown.Items[i], strToolbarItemName );
								if( objToolbarItem != null)
								{
									break;
								}
							}
						}
					}
				}
			}		
			return objToolbarItem;
		}

		public CustomMenuItem FindMenuItemByName(CustomMenuItem menuItem,string strMenuName)
		{
			
			CustomMenuItem desiredMenu = null;

			if(menuItem!=null && strMenuName!=null)
			{
				// Matching here uses Text, not Name. Constants.MENU_SEPARATOR_KEY is stripped from
				// both sides and both are trimmed, so an item whose text carries the key still
				// matches a query without it.
				strMenuName = strMenuName.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING);
				
				for( int menuLoop=0;menuLoop<menuItem.DropDownItems.Count;menuLoop++ )
				{
					if( strMenuName.Trim() == menuItem.DropDownItems[menuLoop].Text.Replace( Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING).Trim())
					{
						// Only a CustomMenuItem can be returned. A text match on any other item
						// type is passed over, and the loop moves on without descending into it.
						if(menuItem.DropDownItems[menuLoop] is CustomMenuItem)
						{
							desiredMenu = (CustomMenuItem)menuItem.DropDownItems[menuLoop];
							break;
						}
					}
					else
					{
						if(menuItem.DropDownItems[menuLoop] is CustomMenuItem)
						{
							
							if( ((CustomMenuItem)(menuItem.DropDownItems[menuLoop])).DropDownItems.Count >0)
							{
								// Entries that do not match are searched recursively when they
								// have drop-down items of their own; the first non-null result
								// ends the loop.
								desiredMenu = this.FindMenuItemByName( (CustomMenuItem)menuItem.DropDownItems[menuLoop],strMenuName);
								if( desiredMenu != null)
								{
									break;
								}
							}
						}
					}		
				}
			}
			else
			{
				// Without a starting menu item, the search widens to the drop-downs of every split
				// button on every recorded strip.
				desiredMenu = this.FindMenuItemByName(strMenuName);
			}

			return desiredMenu;
		}

		/// <summary>
		/// This method returns the menuitem based on the given name. If MenuItem is not available, then
		/// null is returned.
		/// </summary>
		/// <param name="strMenuName"></param>
		/// <returns></returns>
		public CustomMenuItem FindMenuItemByName(string strMenuName)
		{
			CustomMenuItem			desiredMenu = null;
			// The query is normalized once here; each item's text is normalized inside the
			// comparison below.
			strMenuName = strMenuName.Replace(Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING);
			// The list holds the tool strips; menu items are the drop-down items of their split
			// buttons.
			ArrayList objItems = new ArrayList();
			foreach( System.Windows.Forms.ToolStrip objToolStrip in m_toolStripList )
			{
				foreach( System.Windows.Forms.ToolStripItem objStripItem in objToolStrip.Items )
				{
					if( objStripItem is System.Windows.Forms.ToolStripSplitButton )
					{
						objItems.AddRange( ((System.Windows.Forms.ToolStripSplitButton)objStripItem).DropDownItems );
					}
				}
			}
			// Checks each collected CustomMenuItem by text, strips first and items in order, and
			// descends into it when it does not match. desiredMenu is reassigned on every
			// CustomMenuItem, so when nothing matches the loop ends holding the null from the last
			// recursive search.
			for( int intCount = 0; intCount < objItems.Count; intCount++ )
			{
				if( objItems[intCount] is CustomMenuItem )
				{
					desiredMenu = objItems[intCount] as CustomMenuItem;
					if( strMenuName.Trim() == desiredMenu.Text.Replace( Constants.MENU_SEPARATOR_KEY,Constants.EMPTY_STRING).Trim())
					{
						desiredMenu = objItems[intCount] as CustomMenuItem;
						break;
					}
					else
					{
						desiredMenu = this.FindMenuItemByName((CustomMenuItem)objItems[intCount],strMenuName);
						if( desiredMenu != null)
						{
							break;
						}
					}
				}
			}
			return desiredMenu;
		}

		/// <summary>
		/// Find tool bar item by toolname
		/// </summary>
		/// <param name="objToolbarDropDown"></param>
		/// <param name="strToolbarItemName"></param>
		/// <returns></returns>
		private CustomMenuItem FindToolbarItemByName( CustomMenuItem objToolbarDropDown, string strToolbarItemName)
		{
			// Depth-first search of a menu item's drop-down by Name. Only the query is trimmed, so
			// an item whose own Name has surrounding spaces never matches.
			CustomMenuItem					toolstripmenuitem;
			CustomMenuItem					objToolbarItem = null;
		
			if( objToolbarDropDown != null )
			{
				for( int i=0;i<objToolbarDropDown.DropDown.Items.Count;i++ )
				{
					if(objToolbarDropDown.DropDown.Items[i].Name.Equals( strToolbarItemName.Trim() ) )
					{
						toolstripmenuitem = (CustomMenuItem) objToolbarDropDown.DropDown.Items[i];
						objToolbarItem = toolstripmenuitem;
						break;
					}
					else
					{
						if(objToolbarDropDown.DropDown.Items[i] is CustomMenuItem)
						{						
							if( ((CustomMenuItem)(objToolbarDropDown.DropDown.Items[i])).DropDown.Items.Count>0)
							{
								objToolbarItem = this.FindToolbarItemByName( (CustomMenuItem)objToolbarDropDown.DropDown.Items[i], strToolbarItemName );
								if( objToolbarItem != null)
								{
									break;
								}
							}
						}
					}
				}
			}		
			return objToolbarItem;
		}

		/// <summary>
		/// Find tool bar item by name. Searches in all toolstrip's
		/// </summary>
		/// <param name="strToolbarItemName"></param>
		/// <returns></returns>
		private object FindToolbarItemByName( string strToolbarItemName)
		{
			// Whole-application search by Name. It returns a top-level item of any type, or a
			// CustomMenuItem found inside a split button's drop-down, typed as object so the
			// caller can test which kind it got.
			object		isMenuItem = null;

			for(int intCount = 0; intCount < m_toolStripList.Count; intCount++ )
			{
				for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count;j++ )
				{
					if( ((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items[j].Name.Equals(strToolbarItemName) )
					{
						isMenuItem = ((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items[j];
						// Setting the outer counter to the list's count and breaking ends both
						// loops, so the first match in strip-and-item order is returned.
						intCount = m_toolStripList.Count;
						break;
					}
					else
					{
						if(((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j] is System.Windows.Forms.ToolStripSplitButton)
						{
							isMenuItem = this.FindToolbarItemByName( (System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items[j], strToolbarItemName );
							if( isMenuItem != null)
							{
								intCount = m_toolStripList.Count;
								break;
							}
						}
					}
				}
			}		
			return isMenuItem;
		}

		/// <summary>
		/// Find SplitButton by its name
		/// </summary>
		/// <param name="strToolStripSplitButtonName"></param>
		/// <returns></returns>
		private System.Windows.Forms.ToolStripSplitButton FindSplitButtonByName( string strToolStripSplitButtonName)
		{
			// Finds a top-level split button by Name. There is no break, so when several strips
			// hold the same name the last one found is returned.
			System.Windows.Forms.ToolStripSplitButton		objToolStripSplitButton = null;
		
			for( int i=0;i<m_toolStripList.Count;i++ )
			{
				for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[i]).Items.Count;j++ )
				{
					if(((System.Windows.Forms.ToolStrip)m_toolStripList[i]).Items[j] is System.Windows.Forms.ToolStripSplitButton)
					{
						if( ((System.Windows.Forms.ToolStrip)(m_toolStripList[i])).Items[j].Name.Equals( strToolStripSplitButtonName))
						{
							objToolStripSplitButton = (System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)(m_toolStripList[i])).Items[j];
						}
					}
				}
			}		
			return objToolStripSplitButton;
		}

		/// <summary>
		/// Find toobarbutton by name
		/// </summary>
		/// <param name="strToolStripButtonName"></param>
		/// <returns></returns>
		private CustomToolbarItem FindButtonByName( string strToolStripButtonName)
		{
			// Finds a top-level button by Name; as with the split-button search, the last match
			// across all strips is the one returned.
			CustomToolbarItem    objToolStripButton = null;
		
			for( int i=0;i<m_toolStripList.Count;i++ )
			{
				for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[i]).Items.Count;j++ )
				{
					if(((System.Windows.Forms.ToolStrip)m_toolStripList[i]).Items[j] is System.Windows.Forms.ToolStripButton)
					{
						if( ((System.Windows.Forms.ToolStrip)(m_toolStripList[i])).Items[j].Name.Equals( strToolStripButtonName))
						{
							objToolStripButton = (CustomToolbarItem)((System.Windows.Forms.ToolStrip)(m_toolStripList[i])).Items[j];
						}
					}
				}
			}		
			return objToolStripButton;
		}
		#endregion

		#region Toolbar - Add Item To Toolbar
		/// <summary>
		/// This is the implementation for IToolbarMgr.AddToolbarItem
		/// This function will add a new Toolbar item to the toolbar menu defined in TDL file.
		/// It takes
		/// strParentName - The name of the parent toolitem folder under which the stool item 
		/// needs to be added
		/// strItemName - The name of the toolitem to be added
		/// strDisplayName - The text which needs to be shown
		/// strImageName - The file name of the image which needs to be shown on the tool item
		/// strItemCode - The unique toolcode for the toolitem
		/// blnEnabled - Flag for toolitem to be enabled or disabled
		/// bVisible - Flag for the toolitem to be shown or hidden
		/// nPosition - The position at which the toolitem needs to be added
		/// </summary>
		/// <param name="strParentName"></param>
		/// <param name="strItemName"></param>
		/// <param name="strItemCode"></param>
		/// <param name="strDisplayName"></param>
		/// <param name="strStyle"></param>
		/// <param name="strImageName"></param>
		/// <param name="blnEnabled"></param>
		/// <param name="blnVisible"></param>
		/// <param name="nPosition"></param>
		/// <param name="objEventMap"></param>
		/// <returns></returns>
		public bool AddToolbarItem( string strParentName, string strItemName, string strItemCode, string strDisplayName ,string strStyle , string strImageName , bool blnEnabled, bool blnVisible, int nPosition , EventMap objEventMap)
		{   
			// Validates the arguments in sequence and reports the first problem through
			// HandleInfo. With a known parent it builds a CustomToolbarItem when the parent is a
			// separator, or a CustomMenuItem otherwise, and passes it to the private overload; an
			// empty item name with the "separator" style builds a separator instead. With an empty
			// or null parent name it creates a new strip holding a single button or split button.
			// True is returned only in that new-strip case.
			bool						bReturn = false;
			CustomMenuItem						objCMenuItem = null;
			CustomToolbarItem				objCToolItem = null;
			System.Windows.Forms.ToolStripSplitButton		objSplitButton = null;
			System.Windows.Forms.ToolStripSeparator			objSeperator = null;
			string						strProcedureName = "AddToolbarItem";

			if( strItemName != Constants.NULL_STRING  )
			{
				// The item code must be neither Constants.NULL_STRING nor empty; otherwise a
				// warning is reported and nothing is built.
				if( strItemCode != Constants.NULL_STRING && strItemCode != Constants.EMPTY_STRING)
				{ 
					// IsExist looks at top-level names and at every split-button drop-down, so the
					// parent may be a nested menu item as well as a top-level item.
					if( strParentName!= Constants.NULL_STRING && IsExist( strParentName ))
					{
						object objParent = FindToolbarItemByName( strParentName);
						if( objParent != null )
						{
							if( strItemName != Constants.EMPTY_STRING )
							{ 
								// A duplicate name anywhere in the toolbars is reported as already
								// existing, and nothing is added.
								if(!IsExist(strItemName)) 
								{
									if( strStyle!=Constants.NULL_STRING && strStyle!=Constants.EMPTY_STRING)
									{ 
										// Under a parent only the simple style builds an item. Any
										// other non-empty style falls through this if without
										// building anything or reporting.
										if( Constants.TOOLBAR_SIMPLE.ToLower().Equals( strStyle.ToLower() ))
										{
											if( objParent is System.Windows.Forms.ToolStripSeparator)
											{
												objCToolItem = new CustomToolbarItem();
												objCToolItem.Name = strItemName;
												objCToolItem.Tag = strItemCode; 
												objCToolItem.AutoToolTip = true;
												objCToolItem.ToolTipText = strItemName;
												if( System.IO.File.Exists(strImageName) )
												{
													objCToolItem.Image = System.Drawing.Image.FromFile( strImageName );
													objCToolItem.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
												}
												else
												{
													m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Image File not found",enmExceptionType.UserDefined,"Give valid Image file Name");
												}
												objCToolItem.Visible = blnVisible ;
												objCToolItem.Enabled = blnEnabled;
												// Checks only when the resource manager is set and
												// all five window-related strings resolve to
												// non-empty values. The item then starts checked
												// when its parent is named after the localized
												// WINDOW string and its own name is none of the four
												// fixed window commands.
												if( m_objRM!=null && !String.IsNullOrEmpty(m_objRM.GetString("WINDOW")) && !String.IsNullOrEmpty(m_objRM.GetString("TILE_VERTICALLY")) && !String.IsNullOrEmpty(m_objRM.GetString("TILE_HORIZONTALLY")) && !String.IsNullOrEmpty(m_objRM.GetString("CASCADE")) && !String.IsNullOrEmpty(m_objRM.GetString("CLOSE_WINDOWS"))){
												if(strParentName == m_objRM.GetString("WINDOW") && strItemName != m_objRM.GetString("TILE_VERTICALLY") && strItemName != m_objRM.GetString("TILE_HORIZONTALLY") && strItemName != m_objRM.GetString("CASCADE") && strItemName != m_objRM.GetString("CLOSE_WINDOWS"))
													objCToolItem.Checked =true;
												}
												objCToolItem.Click +=new EventHandler(m_objIMainFrame.DefaultToolbarHandler);
												AddToolbarItem( objParent,objCToolItem,nPosition);
											}
											else
											{
												objCMenuItem = new CustomMenuItem();
												objCMenuItem.Name = strItemName;
												objCMenuItem.Text = strDisplayName;
												objCMenuItem.Tag = strItemCode;
												objCMenuItem.ToolTipText = strItemName;
												objCMenuItem.AutoToolTip = true; 
												if( System.IO.File.Exists(strImageName))
												{
													objCMenuItem.Image = System.Drawing.Image.FromFile( strImageName );
													objCMenuItem.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
												}
												else
												{
													m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Image File not found",enmExceptionType.UserDefined,"Give valid Image file Name");
												}
												objCMenuItem.EventMap = objEventMap;
												objCMenuItem.Visible = blnVisible ;
												objCMenuItem.Enabled = blnEnabled;
												if( m_objRM!=null && !String.IsNullOrEmpty(m_objRM.GetString("WINDOW")) && !String.IsNullOrEmpty(m_objRM.GetString("TILE_VERTICALLY")) && !String.IsNullOrEmpty(m_objRM.GetString("TILE_HORIZONTALLY")) && !String.IsNullOrEmpty(m_objRM.GetString("CASCADE")) && !String.IsNullOrEmpty(m_objRM.GetString("CLOSE_WINDOWS"))){
												if(strParentName == m_objRM.GetString("WINDOW") && strItemName != m_objRM.GetString("TILE_VERTICALLY") && strItemName != m_objRM.GetString("TILE_HORIZONTALLY") && strItemName != m_objRM.GetString("CASCADE") && strItemName != m_objRM.GetString("CLOSE_WINDOWS") && objCToolItem!=null)
												{
													objCToolItem.Checked =true;
													objCToolItem.Click +=new EventHandler(m_objIMainFrame.DefaultToolbarHandler);
												}
												}
												objCMenuItem.Click +=new EventHandler(m_objIMainFrame.DefaultToolbarHandler);
												AddToolbarItem( objParent,objCMenuItem,nPosition);
											}
										}
									}
									else
									{
										m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Toolbar Item Style is not valid",enmExceptionType.UserDefined,"Give valid value for Toolbar Item Style");
									}
								}
								else
								{
									m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Toolbar Item with the given Name already Exists",enmExceptionType.UserDefined,"Give a new toolbar Item Name");
								}
							}
							else
							{
								if( strStyle!=Constants.NULL_STRING && strStyle!=Constants.EMPTY_STRING  )
								{
										
									// With an empty item name, only the "separator" style creates
									// something; any other non-empty style returns without
									// building or reporting.
									if( "separator"==strStyle.ToLower() )
									{
										objSeperator = new System.Windows.Forms.ToolStripSeparator();
										objSeperator.Tag = strItemCode;
										objSeperator.Visible = blnVisible;
										AddToolbarItem(objParent,objSeperator,nPosition);
									}
						
								}
								else
								{
									m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Toolbar Item Style is not valid",enmExceptionType.UserDefined,"Give valid value for Toolbar Item Style","warning");
								}
							}
						}
						else
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Parent Toolbar Item not available",enmExceptionType.UserDefined,"Give valid available Parent Toolbar Item","warning");
						}
					}
					else if( strParentName==Constants.EMPTY_STRING || strParentName==Constants.NULL_STRING)
					{
						if(strItemName != Constants.EMPTY_STRING )
						{ 
							if( strStyle!=Constants.NULL_STRING && strStyle!=Constants.EMPTY_STRING)
							{ 
								if( Constants.TOOLBAR_SIMPLE.ToLower().Equals( strStyle.ToLower() ))
								{
									objCToolItem = new CustomToolbarItem();
									objCToolItem.Name = strItemName;
									objCToolItem.Tag = strItemCode; 
									objCToolItem.ToolTipText = strItemName;
									objCToolItem.AutoToolTip = true;
									objCToolItem.Click +=new EventHandler(m_objIMainFrame.DefaultToolbarHandler);
									if( System.IO.File.Exists(strImageName) )
									{
										objCToolItem.Image = System.Drawing.Image.FromFile( strImageName );
										objCToolItem.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
									}
									else
									{
										m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Image File not found",enmExceptionType.UserDefined,"Give valid Image file Name");
									}
									objCToolItem.EventMap = objEventMap;
									// Each top-level item gets a new strip of its own, with a
									// visible grip, rather than being added to an existing strip.
									System.Windows.Forms.ToolStrip objDroptoolbar = new System.Windows.Forms.ToolStrip();
									objDroptoolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
									// The new strip is empty, so this range test accepts only 0.
									// Any other value, for example 5 or -1, goes to Add, and in
									// both cases the item ends up at index 0.
									if(nPosition > -1 && nPosition <= objDroptoolbar.Items.Count)
									{
										objDroptoolbar.Items.Insert( nPosition, objCToolItem);
									}
									else
									{
										objDroptoolbar.Items.Add( objCToolItem );
									}
														
									// The strip is recorded before it is handed to the main frame,
									// using the dock side left by the last load.
									m_toolStripList.Add( objDroptoolbar );
									m_objIMainFrame.SetMainToolStrip(objDroptoolbar,m_strToolbarLocation,2);
									bReturn = true;
								}
								else if( "dropdown"==strStyle.ToLower()  )
								{
									
									// The split button starts with no drop-down items.
									// RefreshToolbar, which runs after a successful DeleteItem,
									// turns any split button with an empty drop-down into a plain
									// button.
									objSplitButton = new System.Windows.Forms.ToolStripSplitButton();
									objSplitButton.Name = strItemName;
									objSplitButton.Text = strDisplayName;
									objSplitButton.Tag = strItemCode;
									objSplitButton.ToolTipText = strItemName;
									objSplitButton.AutoToolTip = true;

									if( System.IO.File.Exists(strImageName) )
									{
										objSplitButton.Image = System.Drawing.Image.FromFile( strImageName );
										objSplitButton.ImageAlign = System.Drawing.ContentAlignment.MiddleCenter;
									}
									else
									{
										m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Image File not found",enmExceptionType.UserDefined,"Give valid Image file Name");
									}
									System.Windows.Forms.ToolStrip objDroptoolbar = new System.Windows.Forms.ToolStrip();
									objDroptoolbar.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
									if(nPosition > -1 && nPosition <= objDroptoolbar.Items.Count)
									{
										objDroptoolbar.Items.Insert( nPosition, objSplitButton);
									}
									else
									{
										objDroptoolbar.Items.Add( objSplitButton );
									}
																
									m_toolStripList.Add( objDroptoolbar );
									m_objIMainFrame.SetMainToolStrip(objDroptoolbar,m_strToolbarLocation,2);
																																
									bReturn = true;
								}
								else
								{
									m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Toolbar Item Style is not available",enmExceptionType.UserDefined,"Give valid value for Toolbar Item Style");
								}
							}
							else
							{
								m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Toolbar Item Style is not valid",enmExceptionType.UserDefined,"Give valid value for Toolbar Item Style");
							}
						}
						else
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Toolbar Item Name is not valid",enmExceptionType.UserDefined,"Give valid non-empty value for Toolbar Item Name");
						}
					}
				}
				else
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Toolbar Item Code is not valid",enmExceptionType.UserDefined,"Give valid unique value for Toolbar Item Code","warning");
				}
			}
			else
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Toolbar Item Name is not valid",enmExceptionType.UserDefined,"Give valid non-null value for Toolbar Item Name","warning");
			}
			return bReturn;
		}

		/// <summary>
		/// Add toobar item to existing tool strip
		/// </summary>
		/// <param name="objParent"></param>
		/// <param name="objToolbarItem"></param>
		/// <param name="nPosition"></param>
		/// <returns></returns>
		private bool AddToolbarItem( object objParent, object objToolbarItem, int nPosition)
		{   
			bool					bReturn = false;

			bReturn = true;
			return bReturn;
		}
		#endregion

		#region Toolbar - Delete Item
		/// <summary>
		/// This is the implementation for IToolbarMgr.DeleteItem
		/// This function will delete the toolbar item given in the strItemName only if
		/// it is available in any toolbar. 
		/// Pass the ToolItem name in given strName
		/// </summary>
		/// <param name="strItemName"></param>
		/// <returns></returns>
		public bool DeleteItem( string strItemName )
		{
			// Removes the first match per strip. A top-level item with the given Name is removed
			// from the strip; otherwise each split button's drop-down is searched, and a
			// CustomMenuItem found there is removed from that split button's own drop-down list.
			// After each removal RefreshToolbar replaces any split button left empty.
			bool			bReturn = false;
			string			strProcedureName = "DeleteItem";
			CustomMenuItem			objToolbarItem = null;
			if( strItemName != null)
			{
				for( int intCount=0;intCount<m_toolStripList.Count;intCount++ )
				{
					for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count;j++ )
					{
						// RemoveAt shifts the later items down, which is why the inner loop stops
						// right after a removal. The outer loop carries on, so a same-named item
						// on a later strip is removed as well.
						if( ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Name == strItemName )
						{
							((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.RemoveAt(j);
							RefreshToolbar();
							bReturn = true;
							break;
						}
						else
						{
							// This is an exact comparison with the runtime type's full name, so an
							// item of a type derived from the split button, whose name differs, is
							// not searched here.
							if( Constants.TOOLSTRIP_SPLITBUTTON == ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].GetType().ToString() )
							{
								objToolbarItem = FindToolbarItemByName( (System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j],strItemName);
								if( objToolbarItem != null)
								{
									((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Remove( objToolbarItem );
									((System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j]).DropDownItems.Remove( objToolbarItem );
									bReturn = true;
									RefreshToolbar();
									break;
								}
							}
						}
						
					}
				}
			}
			else
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Null value passed to strItemName",enmExceptionType.UserDefined,"Check the calling function");
			}
			return bReturn;
		}
		#endregion

		#region Toolbar - Disable item
		/// <summary>
		///This is the implementation for IToolbarMgr.Disable
		/// This function will disable all toolbar items in the Application
		/// </summary>
		/// <returns></returns>
		public bool Disable()
		{
			// Disables each strip as a whole; the Enabled flags of the individual items are left
			// as they are, so Enable restores the previous per-item state.
			bool			bReturn = false;
			for( int intCount = 0; intCount < m_toolStripList.Count; intCount++ )
			{
				((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Enabled = false;
			}
			bReturn = true;
			return bReturn;
		}

		/// <summary>
		/// This is the implementation for IToolbarMgr.DisableItem
		/// This function will disable any toolbar item whose name is given in strItemName
		/// only if it is available in any toolbar.
		/// </summary>
		/// <param name="strItemName"></param>
		/// <returns></returns>
		public bool DisableItem(string strItemName)
		{
			// Every "&" is removed from the name before comparing, so a name written with a
			// mnemonic marker still matches. A top-level item or a drop-down item at any depth can
			// be disabled; each strip stops at its first match, but every strip is searched.
			bool			bReturn = false;
			string			strProcedureName = "DisableItem";
            System.Windows.Forms.ToolStripMenuItem objToolbarItem = null;

            if (strItemName != null)
            {
                strItemName = strItemName.Replace("&", "");
                for (int intCount = 0; intCount < m_toolStripList.Count; intCount++)
                {
                    // A strip created on another thread cannot be changed from this one, so the
                    // call is marshalled through Invoke. The invoked call runs the whole method
                    // again over all strips, and its result replaces bReturn.
                    if (((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).InvokeRequired == false)
                    {
                        for (int j = 0; j < ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count; j++)
                        {
                            if (((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Name == strItemName)
                            {
                                ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Enabled = false;
                                bReturn = true;
                                break;
                            }
                            else
                            {
                                if (Constants.TOOLSTRIP_SPLITBUTTON == ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].GetType().ToString())
                                {
                                    objToolbarItem = this.FindToolbarItemByName((System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j], strItemName);
                                    if (objToolbarItem != null)
                                    {
                                        objToolbarItem.Enabled = false;
                                        bReturn = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        DisableItemdelegate InvokeDisable = new DisableItemdelegate(DisableItem);
                        bReturn = (bool)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Invoke(InvokeDisable, new object[] { strItemName });
                    }
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strProcedureName, "Null value is passed to ItemName", enmExceptionType.UserDefined, "Check the calling funciton");
            }
			return bReturn;
		}

		/// <summary>
		/// This is the implementation for IToolbarMgr.DisableItem
		/// This function will disable any toolbar item whose tag is given in iToolCode
		/// only if it is available in any toolbar.
		/// </summary>
		/// <param name="iToolCode"></param>
		/// <returns></returns>
		public bool DisableItem(int iToolCode)
		{
			// Matches only top-level items, by a numeric Tag. A null Tag keeps -1. For a
			// non-numeric Tag, TryParse sets the value to 0, so DisableItem(0) also hits items
			// whose Tag is empty or text. Each strip stops at its first match, but all strips are
			// searched.
			bool					bReturn = false;
			for( int intCount = 0; intCount < m_toolStripList.Count; intCount++ )
			{
				if( ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).InvokeRequired == false )
				{
					for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count;j++ )
					{
						int			iTempCode = -1;
						if( ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Tag != null )
						{
							Int32.TryParse(((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Tag.ToString(),out iTempCode);
						}
						if( iTempCode == iToolCode )
						{
							((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Enabled = false;
							bReturn = true;
							break;
						}
					}
				}
				else
				{
					ToolCodeDelegate InvokeDisable = new ToolCodeDelegate( DisableItem);
					bReturn = (bool)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Invoke(InvokeDisable,new object[]{iToolCode});
				}
			}
			return bReturn;

		}
		#endregion

		#region Toolbar - Enable Item
		/// <summary>
		///This is the implementation for IToolbarMgr.Enable
		/// This function will enable all toolbar items in the Application
		/// </summary>
		/// <returns></returns>
		public bool Enable()
		{
			bool			bReturn = false;
			for( int intCount = 0; intCount < m_toolStripList.Count; intCount++ )
			{
				((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Enabled = true;
			}
			bReturn = true;
			return bReturn;
		}

		/// <summary>
		/// This is the implementation for IToolbarMgr.EnableItem
		/// This function will enable any toolbar item whose name is given in strItemName
		/// only if it is available in any toolbar.
		/// </summary>
		/// <param name="strItemName"></param>
		/// <returns></returns>
		public bool EnableItem(string strItemName)
		{
			// Like DisableItem(string), except that top-level names are compared with the trimmed
			// query, while drop-down names are compared without trimming.
			bool			bReturn = false;
			string			strProcedureName = "EnableItem";
			System.Windows.Forms.ToolStripMenuItem objToolbarItem = null;
			if( strItemName != null )
			{
				strItemName = strItemName.Replace("&","");
				for( int intCount=0;intCount<m_toolStripList.Count;intCount++ )
				{
					
					if( ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).InvokeRequired == false )
					{
						for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count;j++ )
						{
							if( ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Name == strItemName.Trim() )
							{
								((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Enabled = true;
								bReturn = true;
								break;
							}
							else
							{
								if( Constants.TOOLSTRIP_SPLITBUTTON == ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].GetType().ToString() )
								{
									objToolbarItem = FindToolbarItemByName( (System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j],strItemName);
									if( objToolbarItem != null)
									{
										objToolbarItem.Enabled = true;
										bReturn = true;
										break;
									}
								}
							}
						}
					}
					else
					{
						// The same delegate type serves both EnableItem(string) and
						// DisableItem(string) because their signatures match.
						DisableItemdelegate InvokeDisable = new DisableItemdelegate(EnableItem);
						bReturn = (bool)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Invoke(InvokeDisable, new object[]{strItemName});
					}
				}
			}
			else
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Null value is passed to ItemName",enmExceptionType.UserDefined,"Check the calling funciton");
			}
			return bReturn;
		}

		/// <summary>
		/// This is the implementation for IToolbarMgr.EnableItem
		/// This function will enable any toolbar item whose tag is given in iToolCode
		/// only if it is available in any toolbar.
		/// </summary>
		/// <param name="iToolCode"></param>
		/// <returns></returns>
		public bool EnableItem(int iToolCode)
		{
			// Tag matching works as in DisableItem(int), including 0 matching non-numeric tags.
			// The difference is that the outer loop stops after the first strip where a match was
			// enabled.
			bool					bReturn = false;
			for( int intCount = 0; intCount < m_toolStripList.Count; intCount++ )
			{
				int					iTempCode;
				if( ((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).InvokeRequired == false )
				{
					for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count;j++ )
					{
						try
						{
							iTempCode = -1;
							if( ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Tag != null )
							{
								Int32.TryParse(((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Tag.ToString(),out iTempCode);
							}
							if( iTempCode == iToolCode )
							{
								((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Enabled = true;
								bReturn = true;
								break;
							}
						}
						catch
						{
						}
					}
					if(bReturn)
					{
						break;
					}
				}
				else
				{
					ToolCodeDelegate InvokeDisable = new ToolCodeDelegate(EnableItem );
					bReturn = (bool)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Invoke(InvokeDisable,new object[]{iToolCode});
				}

			}
			return bReturn;
		}

		/// <summary>
		/// Enables the toolbar items with the given names.
		/// </summary>
		/// <param name="strItemNames"></param>
		/// <returns></returns>
		public bool EnableToolbarItems(string[] strItemNames)
		{
			// Enables each name in turn and ignores the individual results, so true comes back
			// even when no name matched. A null array throws in the foreach.
			bool		bReturn = true;
			foreach( string strItem in strItemNames )
			{
				this.EnableItem(strItem);
			}
			return bReturn;
		}

		/// <summary>
		/// Disables the toolbar items with the given names.
		/// </summary>
		/// <param name="strItemNames"></param>
		/// <returns></returns>
		public bool DisableToolbarItems(string[] strItemNames)
		{
			// Disables each name through the string overload; the per-item results are ignored,
			// and true is returned.
			bool		bReturn = true;
			foreach( string strItem in strItemNames )
			{
				DisableItem(strItem);
			}
			return bReturn;
		}

		/// <summary>
		/// Enables the toolbar items with the given tool codes.
		/// </summary>
		/// <param name="iItemCodes"></param>
		/// <returns></returns>
		public bool EnableToolbarItems(int[] iItemCodes)
		{
			// Each code goes through EnableItem(int), which stops after the first strip with a
			// match.
			bool		bReturn = true;
			foreach( int iItem in iItemCodes )
			{
				this.EnableItem(iItem);
			}
			return bReturn;
		}

		/// <summary>
		/// Disables the toolbar items with the given tool codes.
		/// </summary>
		/// <param name="iItemCodes"></param>
		/// <returns></returns>
		public bool DisableToolbarItems(int[] iItemCodes)
		{
			// Each code goes through DisableItem(int), which handles at most one item per strip.
			bool		bReturn = true;
			foreach( int iItem in iItemCodes )
			{
				this.DisableItem(iItem);
			}
			return bReturn;
		}
		#endregion

		#region Toolbar - View Item
		public bool ShowToolbarItems(string[] strItemNames)
		{
			return true;
		}
		
		public bool HideToolbarItems(string[] strItemNames)
		{
			return true;
		}
		
		public bool Hide()
		{
			// Hides each strip as a whole and leaves the Visible flags of the individual items
			// unchanged.
			bool			bReturn = false;
			for( int intCount = 0; intCount < m_toolStripList.Count; intCount++ )
			{
				((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Visible = false;
			}
			bReturn = true;
			return bReturn;
		}

		public bool HideItem(string strItemName)
		{
			// The name is compared as given, without "&" removal or thread marshalling. It hides a
			// top-level item or a drop-down item at any depth, stopping at the first match on each
			// strip.
			bool			bReturn = false;
			string			strProcedureName = "HideItem";
			System.Windows.Forms.ToolStripMenuItem objToolbarItem = null;

			if( strItemName != null)
			{
				for( int intCount=0;intCount<m_toolStripList.Count;intCount++ )
				{
					for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count;j++ )
					{
						if( ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Name == strItemName )
						{
							((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Visible = false;
							bReturn = true;
							break;
						}
						else if( Constants.TOOLSTRIP_SPLITBUTTON == ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].GetType().ToString() )
						{
							objToolbarItem = this.FindToolbarItemByName( (System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j],strItemName);
							if( objToolbarItem != null)
							{
								objToolbarItem.Visible = false;
								bReturn = true;
								break;
							}
						}
					}
				}
			}
			else
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Null value is passed to ItemName",enmExceptionType.UserDefined,"Check the calling function");
			}
			return bReturn;
		}
		#endregion

		#region Toolbar - Show Items
		public bool Show()
		{
			// Shows each strip as a whole; items hidden individually stay hidden.
			bool			bReturn = false;
			for( int intCount = 0; intCount < m_toolStripList.Count; intCount++ )
			{
				((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Visible = true;
			}
			bReturn = true;
			return bReturn;
		}

		public bool ShowItem(string strItemName)
		{
			// When the item is found inside a split button, the split button is also made visible,
			// because a nested item cannot be reached while its top-level button is hidden.
			bool			bReturn = false;
			string			strProcedureName = "ShowItem";
			System.Windows.Forms.ToolStripMenuItem objToolbarItem = null;

			if( strItemName != null)
			{
				for( int intCount=0;intCount<m_toolStripList.Count;intCount++ )
				{
					for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count;j++ )
					{
						if( ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Name == strItemName )
						{
							((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Visible = true;
							bReturn = true;
							break;
						}
						else if( Constants.TOOLSTRIP_SPLITBUTTON == ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].GetType().ToString() )
						{
							objToolbarItem = this.FindToolbarItemByName( (System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j],strItemName);
							if( objToolbarItem != null)
							{
								((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Visible = true;
								objToolbarItem.Visible = true;
								bReturn = true;
								break;
							}
						}
					}
				}
			}
			else
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strProcedureName,"Null value is passed to ItemName",enmExceptionType.UserDefined,"Check the calling function");
			}
			return bReturn;
		}
		#endregion

		#region Toolbar - Refresh
		/// <summary>
		/// This functions refreshes the toolbars: a split button which has no drop down
		/// items left is replaced by a plain toolbar button.
		/// </summary>
		private void RefreshToolbar()
		{
			// Replaces each split button whose drop-down is empty with a plain button. Only Name,
			// Text, ToolTipText, Enabled and Image are copied to the new button.
			System.Windows.Forms.ToolStripSplitButton				objSplitButton = null;
			System.Windows.Forms.ToolStripButton					objButton = null;
		
		
			for( int intCount = 0; intCount < m_toolStripList.Count; intCount++ )
			{
				for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count;j++ )
				{
					// This uses Constants.TOOLSTRIP_SPLIT_BUTTON, a different constant from the
					// Constants.TOOLSTRIP_SPLITBUTTON used by the search methods, to recognize
					// split buttons by their runtime type name.
					if( Constants.TOOLSTRIP_SPLIT_BUTTON == ((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items[j].GetType().ToString() )
					{
						objSplitButton = (System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items[j];
						// The new button is inserted first and then the old one is removed, so it
						// takes the same position. For example, with j = 2 the button goes in at
						// 2, the split button shifts to 3 and is removed from there.
						if( objSplitButton.DropDownItems.Count == 0 )
						{
							objButton = new System.Windows.Forms.ToolStripButton();
							objButton.Name = objSplitButton.Name;
							objButton.Text = objSplitButton.Text;
							objButton.ToolTipText = objSplitButton.ToolTipText;
							objButton.Enabled = objSplitButton.Enabled;
							objButton.Image = objSplitButton.Image;
							((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items.Insert(j, objButton );
							((System.Windows.Forms.ToolStrip)(m_toolStripList[intCount])).Items.RemoveAt(j+1);
						}
					}
				}
			}
		}
		#endregion

		#region ToolbarItems - ShowAll, HideAll
		public bool HideAllToolbarItems()
		{
			// Hides every drop-down entry of each split button, then each item, then the strip
			// itself, so a later Show() brings the strips back with their items still hidden.
			for( int intCount = 0; intCount < m_toolStripList.Count; intCount++ )
			{
				for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count;j++ )
				{
					if( Constants.TOOLSTRIP_SPLITBUTTON == ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].GetType().ToString() )
					{
						for( int k=0;k<((System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j]).DropDownItems.Count;k++ )
						{
							((System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j]).DropDownItems[k].Visible = false;
						}
					}
					((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Visible = false;
				}
				((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Visible = false;
			}
			return true;
		}

		public bool ShowAllToolbarItems()
		{
			// Makes every drop-down entry, item and strip visible, undoing both
			// HideAllToolbarItems and the individual HideItem calls.
			for( int intCount = 0; intCount < m_toolStripList.Count; intCount++ )
			{
				for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items.Count;j++ )
				{
					if( Constants.TOOLSTRIP_SPLITBUTTON == ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].GetType().ToString() )
					{
						for( int k=0;k<((System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j]).DropDownItems.Count;k++ )
						{
							((System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j]).DropDownItems[k].Visible = true;
						}
					}
					((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Items[j].Visible = true;
				}
				((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Visible = true;

				// Each strip after the first copies its Top to the previous strip; for example, if
				// strip 1 is at 25, strip 0 moves to 25, so consecutive strips are placed on the
				// same row.
				if( intCount > 0 )
				{
					((System.Windows.Forms.ToolStrip)m_toolStripList[intCount-1]).Top = ((System.Windows.Forms.ToolStrip)m_toolStripList[intCount]).Top;
				}
			}
			return true;
        }
        #endregion

        #region Toolbar - Get ToolbarItem With Property
        /// <summary>
        /// Get all tool bar items with certain property
        /// </summary>
        /// <param name="strPropertyName"></param>
        /// <param name="bState"></param>
        /// <returns></returns>
        public ArrayList GetToolbarItemsWithProperty(string strPropertyName, bool bState)
        {
            return new ArrayList();
        }
        #endregion
        #region Toolbar - Update ToolbarItem Check
        /// <summary>
        /// Update toolbar item
        /// </summary>
        /// <param name="strToolItem"></param>
        /// <param name="bCheck"></param>
        public void UpdateToolbarItemCheck(string strToolItem, bool bCheck)
        {
            string strProcedureName = "UpdateToolbarItemCheck"; ;

            // Rejects Constants.EMPTY_STRING and Constants.NULL_STRING before searching.
            if (strToolItem != Constants.EMPTY_STRING && strToolItem != Constants.NULL_STRING)
            {
                // The string overload returns an object, which may be a top-level item of any type
                // or a nested CustomMenuItem; an item of neither checked type, or no match at all,
                // leaves the check state unchanged without a report.
                object isMenuItem = this.FindToolbarItemByName(strToolItem);
                if (isMenuItem is CustomMenuItem)
                {
                    CustomMenuItem objToolbarItem = (CustomMenuItem)isMenuItem;
                    if (objToolbarItem != null)
                    {
                        objToolbarItem.Checked = bCheck;
                        // A menu item gets both Checked and CheckState set so that the two stay
                        // consistent; a toolbar item gets only Checked.
                        objToolbarItem.CheckState = bCheck ? System.Windows.Forms.CheckState.Checked : System.Windows.Forms.CheckState.Unchecked;
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strProcedureName, "MenuItem not Available", enmExceptionType.UserDefined, "Check the MenuItems in Menubar");
                    }
                }
                else if (isMenuItem is CustomToolbarItem)
                {
                    CustomToolbarItem objToolbarItem = (CustomToolbarItem)isMenuItem;
                    if (objToolbarItem != null)
                    {
                        objToolbarItem.Checked = bCheck;
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strProcedureName, "ToolbarItem not Available", enmExceptionType.UserDefined, "Check the ToolbarItems in Toolbar");
                    }
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strProcedureName, "Invalid MenuItem Name", enmExceptionType.UserDefined, "Give valid MenuItem Name");
            }
        }
        #endregion
        /// <summary>
		/// This function will check whether a toolbar item is available in any toolbar or not.
		/// </summary>
		/// <param name="strToolbarName"></param>
		/// <returns></returns>
		public bool IsExist( string strToolbarName )
		{
			// True when any top-level item has this exact Name, or when any split-button drop-down
			// holds it at any depth. AddToolbarItem uses this to check that the parent exists and
			// that the new name is unique.
			bool		bResult = false;
			System.Windows.Forms.ToolStripMenuItem objMenuItem = null;
			for( int i=0;i<m_toolStripList.Count;i++ )
			{
				for( int j=0;j<((System.Windows.Forms.ToolStrip)m_toolStripList[i]).Items.Count;j++ )
				{
					if( ((System.Windows.Forms.ToolStrip)m_toolStripList[i]).Items[j].Name == strToolbarName )
					{
						bResult = true;
						break;
					}
					else
					{
						if( Constants.TOOLSTRIP_SPLITBUTTON == ((System.Windows.Forms.ToolStrip)m_toolStripList[i]).Items[j].GetType().ToString() )
						{
							objMenuItem = this.FindToolbarItemByName( (System.Windows.Forms.ToolStripSplitButton)((System.Windows.Forms.ToolStrip)m_toolStripList[i]).Items[j] ,strToolbarName );
							if( objMenuItem != null)
							{
								bResult = true;
								break;
							}
						}
					}
					
				}
			}
			return bResult;	
		}
		public void SetContext(Entity objEntity)
		{
			// With an entity, the context is reset and then each plugin event in its collection is
			// applied in order through SetToolbarState, using its group name, event code and
			// state. With null, the context is only reset.
			if(objEntity!=null)
			{
				this.ResetContext();
				for( int i=0; i<objEntity.PluginEventCollection.Count;i++ )
				{
					this.SetToolbarState(objEntity.PluginEventCollection[i].GroupName,objEntity.PluginEventCollection[i].EventCode,objEntity.PluginEventCollection[i].State);
				}
			}
			else
			{
				this.ResetContext();
			}
		}
		private void ResetContext()
		{
		}

		/// <summary>
		/// Used with Invoke to run DisableItem(string) and EnableItem(string) on a strip's own
		/// thread; ToolCodeDelegate does the same for the int overloads.
		/// </summary>
		delegate bool DisableItemdelegate(string strname);
		delegate bool ToolCodeDelegate(int iToolCode);
		delegate void ResetContextDelegate();
		delegate bool SetToolbarStateDelegate(string strMainMenu, int intEventCode, enmEventState eState );
		private bool SetToolbarState(string strMainToolbar, int intEventCode, enmEventState eState )
		{
			bool		bReturn = false;
			string		strItemText = Constants.NULL_STRING;
			string		strToolType = Constants.NULL_STRING;

			for( int i=0;i<this.m_toolStripList.Count;i++ )
			{
				System.Windows.Forms.ToolStrip	objMainToolbar = ((System.Windows.Forms.ToolStrip)m_toolStripList[i]);
				if( objMainToolbar.InvokeRequired == false )
				{
					if( strMainToolbar!=Constants.EMPTY && strMainToolbar!=Constants.NULL_STRING && intEventCode>0 )
					{
						for( int j=0;j<objMainToolbar.Items.Count;j++ )
						{
						}
					}
				}
			}
			return bReturn;
		}

		#region Framework Events
		public void EventHandler( object sender , EntityEventArgs args )
		{
		}
		#endregion
	}
}
