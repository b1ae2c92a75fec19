/*
 * Hosts a stack of collapsible group panels, each holding a list view of entity items, and fills
 * them from an XML library stored as a byte array in the resource manager. Callers pass a culture
 * and resource manager through Localize, and the infrastructure and library resource name through
 * Connect. Initialize then parses the library, creating groups through AddNewGroup and items
 * through AddNewItem, which reads each entity's icon, description and localized name from the
 * entity manager. Each new group panel is inserted at child index 0, so code reading Controls[0]
 * sees the most recently added group. Groups are matched by caption text, and items by key or by
 * displayed text; most methods catch failures, send them to the exception manager and return a
 * flag instead of throwing.
 */
using System;
using System.Threading;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Xml;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using ToolFramework;
namespace ToolFramework
{
	/// <summary>
	/// Summary description for OutlookControl.
	/// </summary>
	public class OutlookControl : System.Windows.Forms.UserControl,IOutlookControl,IMgr,ILocalizable,IHandler
	{
		#region Class Data Members
		/// <summary>
		/// Resource name under which LoadDefaultItems fetches the library XML bytes; loading is
		/// refused while it equals the empty or null string constant.
		/// </summary>
		private String m_strLibraryPath=Constants.EMPTY_STRING;
		private System.ComponentModel.IContainer components;
		private IToolInfrastructure m_objIToolInfrastructure;
		private CultureInfo m_objCultureInfo;
		/// <summary>
		/// Supplies both the library XML bytes and the localized menu and item texts, so Localize
		/// must have set it before Initialize, AddNewGroup or AddNewItem run.
		/// </summary>
		private ResourceManager m_objRM;
		private IEntityMgr m_objIEntityMgr;
		private IExceptionMgr m_objIExceptionMgr;
		/// <summary>
		/// The list view that last received focus, as recorded by ListView_GotFocus; stays null
		/// until any group's list is focused.
		/// </summary>
		private ListView m_objCurrentList;
		/// <summary>
		/// Passed as the source label in every exception report from this control; Uninitialize
		/// clears it.
		/// </summary>
		private String m_strFileName;
		#endregion
		#region Constructors and Destructor
		public OutlookControl()
		{
			InitializeComponent();
			m_strFileName = "LibraryControl.cs";
		}
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// OutlookControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "OutlookControl";
			this.ResumeLayout(false);
		}
		/// <summary>
		/// The call is ignored unless both arguments are non-null. Setting the thread's culture and
		/// UI culture means later resource lookups on this thread resolve against the same culture.
		/// </summary>
		public void Localize(CultureInfo objCultureInfo,ResourceManager objRM)
		{
			if (objCultureInfo!=null && objRM!=null)
			{
				m_objRM = objRM;
				m_objCultureInfo = objCultureInfo;
				Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
				Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
			}
		}

		/// <summary>
		/// Initializes the interface
		/// </summary>
		/// <param name="objIToolInfrastructure">ToolInfrastructure Interface element</param>
		/// <param name="strLibraryPath">Library Path where the library file exists</param>
		public void Connect(IToolInfrastructure objIToolInfrastructure,String strLibraryPath)
		{
			// Caches the exception manager and the entity manager reached through the plugin
			// container; Initialize does nothing but report a fatal error if the entity manager
			// was not set here.
			m_objIToolInfrastructure=objIToolInfrastructure;
			m_objIExceptionMgr =m_objIToolInfrastructure.GetIExceptionMgr();
			m_objIEntityMgr=m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr();
			
			// Read by LoadDefaultItems as a resource key, not as a file on disk.
			m_strLibraryPath = strLibraryPath;


		}
		#endregion
		#region Public Methods

		/// <summary>
		/// Loads the Initial Items and Groups to the Library Control along with its properties
		/// </summary>
		/// <returns>bool</returns>
		public bool Initialize()
		{
			bool isConnected=false;
			String strMethodName ="Initialize";
			try
			{
				// Without an entity manager no library is loaded and the method returns false.
				if(m_objIEntityMgr!=null)
				{
					isConnected = LoadDefaultItems();
				}
				else
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,"Entity Manager not found",enmExceptionType.Fatal,"Check the PluginContainer Initialization");
				}
			}
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal,"");
			}
			return isConnected;
		}

		/// <summary>
		/// Loads Initial Items and Groups to the Library Control
		/// </summary>
		/// <returns>bool</returns>
		private bool LoadDefaultItems()
		{
			bool result=false;
			System.Xml.XmlDocument laodedXML = new XmlDocument();
			System.Drawing.Image icoTemp=null;
			XmlNodeList laodedNodes;
			String methodName = "LoadDefaultItems";
			String defGroupName;
			String defThemeColor;
			int defImageIdx;
			int groupItemCount;
			String groupName;
			
			try
			{
				defGroupName = Constants.NULL_STRING;
				defThemeColor = Constants.NULL_STRING;
				defImageIdx = Constants.DEFAULTCURRENTIMAGEID;
				SuspendLayout();
				// Both the empty and the null string constants count as no library; the control is
				// still styled below, and the method still returns true.
				if(m_strLibraryPath!=Constants.EMPTY_STRING && m_strLibraryPath!=Constants.NULL_STRING)
				{
					try
					{
						// The resource must be a byte array; a different type fails the cast and
						// lands in the catch that reports the library path.
						Stream str= new MemoryStream((byte[])(m_objRM.GetObject(m_strLibraryPath)));
						// With no resolver, loading does not fetch external resources such as DTDs
						// or external entities referenced by the document.
						laodedXML.XmlResolver = null;
						laodedXML.Load(str);
						if(laodedXML!=null)
						{
							defThemeColor = Constants.DEFAULTCOLORTHEAM;
							groupName = Constants.EMPTY_STRING;
							
							// Each selected node is one tab set. Its child nodes are read in
							// document order, and each group node sets the group that the entity
							// nodes after it join.
							laodedNodes = laodedXML.SelectNodes(Constants.LIB_XPATH_TAB);
							for(int tabSetIdx=0;tabSetIdx<laodedNodes.Count;tabSetIdx++)
							{
								// The theme color is not reset per tab set, so a tab set without
								// this attribute keeps the color of the previous one.
								if(laodedNodes[tabSetIdx].Attributes[Constants.STRING_COLORTHEME]!=null)
								{
									defThemeColor = laodedNodes[tabSetIdx].Attributes[Constants.STRING_COLORTHEME].Value;
								}
								for(groupItemCount=0;groupItemCount<laodedNodes[tabSetIdx].ChildNodes.Count;groupItemCount++)
								{
									// A group node: its text, localized or raw, becomes groupName
									// for every following entity node until the next group node.
									if(laodedNodes[tabSetIdx].ChildNodes[groupItemCount].Name==Constants.LIB_NAME)
									{
										try
										{
											// The text is treated as a resource key only when the
											// Localize attribute equals STR_TRUE; otherwise, or
											// when the attribute is absent, the raw text is the
											// caption.
											if(laodedNodes[tabSetIdx].ChildNodes[groupItemCount].Attributes["Localize"]!=null)
												if(laodedNodes[tabSetIdx].ChildNodes[groupItemCount].Attributes["Localize"].InnerText == Constants.STR_TRUE)
												{
													String strName = laodedNodes[tabSetIdx].ChildNodes[groupItemCount].InnerText;
													//Keeping the InnerText as the control text if we could not find the corresponding resx key
													try
													{
														// If the key is missing, the raw text becomes the
														// caption and the key is reported to the
														// infrastructure's missing-key list.
														groupName =m_objRM.GetString(strName);
														
													}
													catch(System.Resources.MissingManifestResourceException)
													{
														groupName = strName;
														m_objIToolInfrastructure.AddMissingResxKey(strName);	
													}
												}
												else
													groupName = laodedNodes[tabSetIdx].ChildNodes[groupItemCount].InnerText;
											else
											{
												groupName = laodedNodes[tabSetIdx].ChildNodes[groupItemCount].InnerText;
											}
											
											// The result is overwritten by later steps; continue
											// skips the entity check, because this node has
											// already been handled.
											result = AddNewGroup(groupName, defThemeColor);
											continue;
										}
										catch(Exception excp)
										{
											// No group is created on this path, but groupName
											// still takes the raw text; AddNewItem creates a group
											// for an unknown caption, so following entities can
											// still land under it.
											m_objIExceptionMgr.HandleInfo(m_strFileName,methodName,excp,enmExceptionType.Fatal,"Compile with culture again");
											groupName = laodedNodes[tabSetIdx].ChildNodes[groupItemCount].InnerText;
											continue;
										}
									}
									
									// An entity node joins the current group. Example: a tab set
									// with Group A, Entity X, Entity Y, Group B, Entity Z puts X
									// and Y under A and Z under B. A missing entity type attribute
									// throws, which the catch at the library level reports, ending
									// the whole load.
									if(Constants.LIB_ENTITY==laodedNodes[tabSetIdx].ChildNodes[groupItemCount].Name)
									{
										result = AddNewItem(laodedNodes[tabSetIdx].ChildNodes[groupItemCount].Attributes[Constants.LIB_ENTITYTYPE].Value, icoTemp, groupName, Constants.EMPTY_STRING);
									}
									
								}
								// The Active attribute applies to Controls[0], the group inserted
								// last. Convert.ToBoolean accepts "true" or "false" in any case;
								// any other text throws and ends the load.
								if(laodedNodes[tabSetIdx].Attributes[Constants.STRING_ACTIVE]!=null)
								{
									if(!(Convert.ToBoolean(laodedNodes[tabSetIdx].Attributes[Constants.STRING_ACTIVE].Value)))
									{
										((ControlPanel)this.Controls[0]).State=ExtendedPanelState.Collapsed;
									}
									else
									{
										((ControlPanel)this.Controls[0]).State=ExtendedPanelState.Expanded;
									}
								}
							}
						}
						else
						{
							m_objIExceptionMgr.HandleInfo(m_strFileName,methodName,"XML Document not Loaded",enmExceptionType.Fatal,"Check the Specified Path");
						}		
					}
					catch(Exception excp)
					{
						m_objIExceptionMgr.HandleInfo(m_strFileName,methodName,excp,enmExceptionType.Fatal,"Check the Specified Library Path");
					}
				}
				else
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,methodName,"Invalid Library File Path or Library File not found",enmExceptionType.Fatal,"Check the Library Path specified or check the library file is available in the specified path");
				}
				// Styling is applied whether or not the library loaded, and result becomes true
				// unless an exception escapes to the outer catch.
				AutoScroll = true;
				this.Dock = DockStyle.Top;
				BackColor = Color.White;
				ResumeLayout();
				result = true;
			}
				
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,methodName,excp,enmExceptionType.Fatal," ");

			}

			return result;
		}

		/// <summary>
		/// Adds a new group to the Library Control
		/// </summary>
		/// <param name="strTabName"></param>
		/// <param name="strThemeColor"></param>
		/// <returns>bool</returns>
		public bool AddNewGroup(string strTabName, string strThemeColor)
		{
			// The return value is inverted: true means no group was added (empty name, duplicate
			// caption, or exception), false means the panel was created. AddNewItem relies on this
			// meaning.
			bool isDuplicated=true;
			ControlPanel cp = new ControlPanel();
			// One image list serves as both the large and the small image list of the group, so an
			// icon appended for one view is available to both.
			ImageList icoList=new ImageList();
			ListView lvTemp = new ListView();
			String strMethodName ="AddNewGroup";
			try
			{
				if(strTabName!=Constants.NULL_STRING && strTabName!=Constants.EMPTY_STRING)
				{
					if(!IsGroupDuplicated(strTabName))
					{
						
						SuspendLayout();
						AutoSize = true;
						icoList.ImageSize = new Size(32,32);
						icoList.ColorDepth = ColorDepth.Depth16Bit;
						icoList.TransparentColor=Color.Transparent;
						cp.CaptionSize  = Constants.CAPTIONSIZE;
						cp.CornerStyle = CornerStyle.Normal;
						cp.Animation = Animation.No;
						cp.Width = this.Width;
						cp.Dock = DockStyle.Top;				
						// Clicking the caption's direction control goes to extendedPanel_Click.
						cp.captionCtrl.directionCtrl.Click += new EventHandler(extendedPanel_Click);
						cp.captionCtrl.directionCtrl.Color = Color.Blue;
						cp.captionCtrl.directionCtrl.HoverColor = Color.BlueViolet;
						
						cp.CaptionFont =new Font(Constants.CONTROLLIBRARYFONTFAMILY,Constants.CONTROLLIBRARYFONTSIZE, FontStyle.Bold);
						cp.State = ExtendedPanelState.Expanded;
						if(strThemeColor!=Constants.EMPTY_STRING && strThemeColor!=Constants.NULL_STRING)
						{
							Color defCPColor;
							// The theme color is taken as a known color name; when no name is
							// given, the default color constant is used instead.
							defCPColor = Color.FromName(strThemeColor);
							cp.CaptionColorTwo = defCPColor;
						}
						else
						{
							cp.CaptionColorTwo = Constants.DEFAULTCOLOR;
						}
						cp.CaptionText = strTabName;
						// Five view items in the order TILE, LARGE_ICON, SMALL_ICON, LIST,
						// DETAILS, all handled by LibraryControl_Click, which picks the view by
						// comparing the clicked item's text with the same resource strings.
						MenuItem[] menPopUp={new MenuItem(m_objRM.GetString("TILE")),new MenuItem(m_objRM.GetString("LARGE_ICON")),new MenuItem(m_objRM.GetString("SMALL_ICON")),new MenuItem(m_objRM.GetString("LIST")),new MenuItem(m_objRM.GetString("DETAILS"))};
						menPopUp[0].Click  +=new EventHandler(LibraryControl_Click);
						menPopUp[1].Click  +=new EventHandler(LibraryControl_Click);
						menPopUp[2].Click  +=new EventHandler(LibraryControl_Click);
						menPopUp[3].Click  +=new EventHandler(LibraryControl_Click);
						menPopUp[4].Click  +=new EventHandler(LibraryControl_Click);
						foreach(MenuItem menTemp in menPopUp)
						{
							menTemp.RadioCheck=true;
						}
						lvTemp.ContextMenu = new ContextMenu(menPopUp);
						// Index 3 is the LIST item, checked so that the menu matches the View.List
						// set below.
						menPopUp[3].Checked=true;
						
						lvTemp.Dock = DockStyle.Bottom;
						lvTemp.LargeImageList =icoList;
						lvTemp.FullRowSelect =false;
						lvTemp.SmallImageList=icoList;
						lvTemp.BorderStyle = System.Windows.Forms.BorderStyle.None;
						lvTemp.Scrollable = true;
						// Dragging starts a copy drag with the item's text; focus records this
						// list as the current one for GetCurrentListView.
						lvTemp.ItemDrag +=new ItemDragEventHandler(ListView_ItemDrag);
						lvTemp.GotFocus +=new EventHandler(ListView_GotFocus);
						lvTemp.Columns.Add(Constants.STRING_LVCOLUMN1);
						// Two columns match the two sub-items AddNewItem fills: the display name
						// and the description.
						lvTemp.Columns.Add(Constants.STRING_LVCOLUMN2,Constants.INT_LVCOLUMN2WIDTH);
						lvTemp.View=View.List;
						lvTemp.Columns[0].Width=lvTemp.Width;
						cp.Height=Constants.CPHEIGHT;
						// The list fills the panel below the caption. For example, a panel height
						// of 150 with a caption height of 25 leaves a list height of 125.
						lvTemp.Height=cp.Height-cp.captionCtrl.Height;
						// Other methods read the group's list view as cp.Controls[1] and cast it
						// directly.
						cp.Controls.Add(lvTemp);					
						this.Controls.Add(cp);
						// Moving the new panel to index 0 keeps the newest group at Controls[0],
						// which LoadDefaultItems and AddNewItem read right after creating a group.
						this.Controls.SetChildIndex(cp,0);
						this.Height=250;
						AutoSize = false;
						AutoScroll=true;
						// Height is fixed before AutoScrollMinSize copies the control's current
						// size.
						AutoScrollMinSize=Size;
						ResumeLayout();
						isDuplicated=false;
					}
					else
					{
						
						m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,"GroupName already exist",enmExceptionType.Fatal,"Give some other group name to create","warning");
					}
				}
				else
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,"Invalid Group Name",enmExceptionType.Fatal,"Give valid group name to create","warning");
				}
			}
				
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}
			return isDuplicated;
		}
		private void ListView_GotFocus(object sender, EventArgs e)
		{
			String strMethodName ="AddNewGroup";
			try
			{
				// The sender is the list view that gained focus; GetCurrentListView returns it
				// later.
				m_objCurrentList=(ListView)sender;
			}
				
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}

		}
		public ListView GetCurrentListView()
		{
			return m_objCurrentList;
		}

		/// <summary>
		/// Checks whether the group is already available or not
		/// </summary>
		/// <param name="strTabName"></param>
		/// <returns>bool</returns>
		private bool IsGroupDuplicated(string strTabName)
		{
			bool isMatched=false;
			String strMethodName ="IsGroupDuplicated";
			try
			{
				// Every child is cast to ControlPanel, and the comparison uses ==, so captions
				// must match exactly, including case.
				for(int grpIdx=0;grpIdx<this.Controls.Count;grpIdx++)
				{
					if(((ControlPanel)this.Controls[grpIdx]).CaptionText==strTabName)
					{
						isMatched=true;
						break;
					}
				}
			}
				
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}
			return isMatched;

		}

		/// <summary>
		/// Performs various view functions
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void LibraryControl_Click(object sender, EventArgs e)
		{

			// The sender is a view menu item; its parent context menu's SourceControl is the list
			// view the menu was opened on.
			MenuItem tmpMenu = (MenuItem)sender;
			ContextMenu tmpParent = (ContextMenu)tmpMenu.Parent;
			ListView tmpCtrl = (ListView)tmpParent.SourceControl;
			String strMethodName ="LibraryControl_Click";
			try
			{
				// Gives radio-button behavior: the clicked item is checked and every item with
				// other text is cleared.
				for(int i=0;i<tmpParent.MenuItems.Count;i++)
				{
					if(tmpParent.MenuItems[i].Text==tmpMenu.Text)
					{
						tmpMenu.Checked =true;
					}
					else
					{
						tmpParent.MenuItems[i].Checked =false;
					}

				}
				if(tmpCtrl!=null)
				{
					// Texts are compared with fresh resource lookups; an unmatched text falls back
					// to the list view.
					if(tmpMenu.Text==m_objRM.GetString("DETAILS"))
					{
						tmpCtrl.View=View.Details;	
					}
					else if(tmpMenu.Text==m_objRM.GetString("LARGE_ICON"))
					{
						tmpCtrl.View=View.LargeIcon;	
					}
					else if(tmpMenu.Text==m_objRM.GetString("LIST"))
					{
						tmpCtrl.View=View.List;	
					}
					else if(tmpMenu.Text==m_objRM.GetString("SMALL_ICON"))
					{
						tmpCtrl.View=View.SmallIcon;	
					}
					else if(tmpMenu.Text==m_objRM.GetString("TILE"))
					{
						tmpCtrl.View=View.Tile;	
					}
					else
					{
						tmpCtrl.View=View.List;	
					}
				}
			}

			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}

		}
		/// <summary>
		/// Adds a new item to the given group of the library
		/// </summary>
		/// <param name="strEntityType"></param>
		/// <param name="icoTemp"></param>
		/// <param name="strTabName"></param>
		/// <param name="strThemeColor"></param>
		/// <returns></returns>
		public bool AddNewItem(string strEntityType,Image icoTemp, string strTabName, string strThemeColor)
		{
			bool ret=false;
			bool isDuplicated=false;
			String strMethodName ="AddNewItem";
			int itemIdx=0;
			// The image index kept when the entity has no usable icon file.
			int currentImg=Constants.DEFAULTCURRENTIMAGEID;
			Entity entitySelect=null;
			ControlPanel cp=new ControlPanel();
			ListView lvTemp = new ListView();
			String imagepath=Constants.EMPTY_STRING;
			String Description=Constants.EMPTY_STRING;
			MultiIcon iconTemp;
			try
			{
				if(strEntityType!=Constants.NULL_STRING && strEntityType!=Constants.EMPTY_STRING)
				{	
					if(strTabName!=Constants.NULL_STRING && strTabName!=Constants.EMPTY_STRING)
					{
						if(Controls.Count > 0)
						{
							// The first panel whose caption matches is used. If the loop reaches
							// the last panel without a match, a new group is created, and index 0
							// is read because AddNewGroup inserts there.
							for(int panelIdx=0;panelIdx<Controls.Count;panelIdx++)
							{
								cp=(ControlPanel)this.Controls[panelIdx];
								if(cp.CaptionText==strTabName)
								{
									//Index of the Control Panel with the given tab name
									itemIdx=panelIdx;
									//checking the given Entity is already available in this ControlPanel or not
									isDuplicated=IsDuplicated(cp,strEntityType);
									break;
								}
								if(panelIdx==this.Controls.Count-1)
								{
									isDuplicated=AddNewGroup(strTabName,strThemeColor);
									itemIdx=0;
									cp=(ControlPanel)this.Controls[itemIdx];
									break;
								}
							}
						}
						else
						{
							// With no groups yet, the new group is the only child, at index 0.
							isDuplicated=AddNewGroup(strTabName,strThemeColor);
							cp=(ControlPanel)this.Controls[itemIdx];
						}
						// isDuplicated is also true when AddNewGroup refused to create the group,
						// so that case takes the else branch as well.
						if(isDuplicated==false)
						{
							//Getting the Entity from the Entity Manager with the given Entity Type
							entitySelect=m_objIEntityMgr.GetEntity(strEntityType);
							//Checking whether the Entity is available or not
							if(entitySelect!=null)
							{
								//Getting the Image16 Path from the Entity and Creates a new image and 
								//Adds to the Image list
								imagepath = entitySelect.FrameworkPropertyCollection.GetPropertyValue("Image16");
								Description = entitySelect.FrameworkPropertyCollection.GetPropertyValue(Constants.DESCRIPTION);
								
								// The icon comes from the file named by the entity's Image16
								// property. Appending it sets currentImg to the last index; for
								// example, with three images already present, the new one is 3.
								if(imagepath!=null && File.Exists(imagepath))
								{
									iconTemp=new MultiIcon(imagepath);
									icoTemp=iconTemp.findIcon(MultiIcon.displayType.IsLargeDisplay).ToBitmap();
									((ListView)cp.Controls[1]).LargeImageList.Images.Add(icoTemp);
									currentImg=((ListView)cp.Controls[1]).LargeImageList.Images.Count-1;
								
								}
							}
							else
							{
								m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,"Specified Entity type is not available ",enmExceptionType.Fatal,"Check the library file for correct entity type");
							}
							//Creates a new Item and set its relavent values
							String[] subItems=new String[Constants.SUBITEMSCOUNT];
							// Keeps the raw entity type as the item key, because strEntityType is
							// replaced by display text below.
							String strEntityKey=strEntityType;
							IEntityMgr entMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr();
							entitySelect=m_objIEntityMgr.GetEntity(strEntityType);
							// Maps the entity type code to a resource key, then to localized text;
							// a missing key falls back to the key itself and is reported to the
							// missing-key list.
							String strDefEntityType = entMgr.GetEntityResxKey(entitySelect.EntityTypeCode.ToString());
							if(strDefEntityType!=null)
							{
								try
								{
									strEntityType =m_objRM.GetString(strDefEntityType);
								}
								catch(MissingManifestResourceException )
								{
									strEntityType = strDefEntityType;
									m_objIToolInfrastructure.AddMissingResxKey(strDefEntityType);	
								}
							}
							subItems[0]=strEntityType;
							subItems[1]=Description;
						
							ListViewItem myList = new ListViewItem(subItems, currentImg);
							// The item's Name holds the raw key, which IsDuplicated checks, while
							// its Text holds the display name, which DeleteItem and the drag
							// payload use.
							myList.Name=strEntityKey;
							Description=Constants.EMPTY_STRING;
							imagepath=Constants.EMPTY_STRING;
							lvTemp = (ListView)cp.Controls[1];
							lvTemp.Items.Add(myList);
							cp.Height=Constants.CPHEIGHT;
							lvTemp.Height=cp.Height-cp.captionCtrl.Height;
							cp.Controls.Add(lvTemp);
							cp.ResumeLayout();
						}
						else
						{
							
							m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,"Entity already exist in the specified library",enmExceptionType.Fatal,"Give new Entity to add");
						}
					}
					else
					{
						m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,"Invalid Tab Name",enmExceptionType.Fatal,"Once again Connect with valid Tab Name");
					}
				}
				else
				{
					m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,"Invalid Entity Type",enmExceptionType.Fatal,"Once again Connect with valid Entity type");
				}
			}
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}
			return ret;

		}

		/// <summary>
		/// Unloads and Releases the Resources of the LibraryControl
		/// </summary>
		/// <returns>bool</returns>
		public bool Uninitialize()										
		{
			// Drops the cached references and the library name, but the panels already built stay
			// in place. Localize and Connect must run again before Initialize can load anything.
			bool boolIsUninitialize=false;

			m_strFileName=Constants.EMPTY_STRING;
			m_objCultureInfo=null;
			m_objRM=null;
			m_objIEntityMgr=null;
			m_objIExceptionMgr=null;
			m_strLibraryPath=Constants.EMPTY_STRING;
			boolIsUninitialize=true;
			return boolIsUninitialize;
		}

		/// <summary>
		/// Checks whether the given entity type is already available or not
		/// </summary>
		/// <param name="objCP"></param>
		/// <param name="strEntityType"></param>
		/// <returns>bool</returns>
		private bool IsDuplicated(ControlPanel objCP, string strEntityType)
		{
			bool isDuplicated=false;
			string strMethodName="IsDuplicated";
			try
			{
				// ContainsKey matches the item Name that AddNewItem set to the raw entity type,
				// not the displayed text.
				if(((ListView)objCP.Controls[1]).Items.Count > 0)
				{
					if(((ListView)objCP.Controls[1]).Items.ContainsKey(strEntityType))
						isDuplicated=true;
				}
			}
				
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}
			return isDuplicated;
		}
		/// <summary>
		/// Deletes the entity from the given Contorl Panel
		/// </summary>
		/// <param name="strTabName"></param>
		/// <param name="strEntityType"></param>
		/// <returns>bool</returns>
		public bool DeleteItem(String strTabName, string strEntityType)
		{
			bool isSuccess=false;
			ControlPanel tempCtrl=null;
			String strMethodName="DeleteItem";
			try
			{
				// The result becomes true as soon as the group is found, so the method returns
				// true even when no item's displayed text matched.
				for(int cpIdx=0;cpIdx<this.Controls.Count;cpIdx++)
				{
					tempCtrl=(ControlPanel)this.Controls[cpIdx];
					if(tempCtrl.CaptionText==strTabName)
					{
						isSuccess=true;
						break;
					}
				}
				if(isSuccess)
				{
					for(int cpIdx=0;cpIdx<((ListView)tempCtrl.Controls[1]).Items.Count;cpIdx++)
					{
						if(((ListView)tempCtrl.Controls[1]).Items[cpIdx].Text==strEntityType)
						{
							((ListView)tempCtrl.Controls[1]).Items[cpIdx].Remove();
							isSuccess=true;
							break;
						}
					}
				}
			}
				
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}
			return isSuccess;
		}

		/// <summary>
		/// Deletes the given group from the library
		/// </summary>
		/// <param name="strTabName"></param>
		/// <returns>bool</returns>
		public bool DeleteGroup(String strTabName)
		{
			bool isSuccess=false;
			ControlPanel tempCtrl=null;
			String strMethodName="DeleteGroup";
			try
			{
				for(int cpIdx=0;cpIdx<this.Controls.Count;cpIdx++)
				{
					tempCtrl=(ControlPanel)this.Controls[cpIdx];
					if(tempCtrl.CaptionText==strTabName)
					{
						this.Controls.Remove(tempCtrl);
						isSuccess=true;
						break;
					}
				}
			}
				
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}
			return isSuccess;
		}

		/// <summary>
		/// Looks up the Item with the given entity type in the given control panel
		/// </summary>
		/// <param name="strTabName"></param>
		/// <param name="strEntityType"></param>
		/// <returns>bool</returns>
		public bool ShowItem(String strTabName, string strEntityType)
		{
			// The result reports only whether a panel with the given caption exists.
			bool isSuccess=false;
			ControlPanel tempCtrl=null;
			String strMethodName="ShowItem";
			try
			{
				for(int cpIdx=0;cpIdx<this.Controls.Count;cpIdx++)
				{
					tempCtrl=(ControlPanel)this.Controls[cpIdx];
					if(tempCtrl.CaptionText==strTabName)
					{
						isSuccess=true;
						break;
					}
				}
				if(isSuccess)
				{
					for(int cpIdx=0;cpIdx<((ListView)tempCtrl.Controls[1]).Items.Count;cpIdx++)
					{
						if(((ListView)tempCtrl.Controls[1]).Items[cpIdx].Text==strEntityType)
						{
							break;
						}
					}
				}
			}
				
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}
			return isSuccess;
		}

		/// <summary>
		/// Looks up the Item with the given entity type in the given group
		/// </summary>
		/// <param name="strTabName"></param>
		/// <param name="strEntityType"></param>
		/// <returns>bool</returns>
		public bool HideItem(String strTabName, string strEntityType)
		{
			bool isSuccess=false;
			ControlPanel tempCtrl=null;
			String strMethodName="HideItem";
			try
			{
				for(int cpIdx=0;cpIdx<this.Controls.Count;cpIdx++)
				{
					tempCtrl=(ControlPanel)this.Controls[cpIdx];
					if(tempCtrl.CaptionText==strTabName)
					{
						isSuccess=true;
						break;
					}
				}
				if(isSuccess)
				{
					for(int cpIdx=0;cpIdx<((ListView)tempCtrl.Controls[1]).Items.Count;cpIdx++)
					{
						if(((ListView)tempCtrl.Controls[1]).Items[cpIdx].Text==strEntityType)
						{
							break;
						}
					}
				}
			}
				
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}
			return isSuccess;
		}

		/// <summary>
		/// Shows Tab for with the given name
		/// </summary>
		/// <param name="strTabName"></param>
		/// <returns>bool</returns>
		public bool ShowGroup(String strTabName)
		{
			bool isSuccess=false;
			ControlPanel tempCtrl=null;
			String strMethodName="ShowGroup";
			try
			{
				// Only hidden panels with the caption are shown and expanded, and every match is
				// handled; a group that is already visible yields false.
				for(int cpIdx=0;cpIdx<this.Controls.Count;cpIdx++)
				{
					tempCtrl=(ControlPanel)this.Controls[cpIdx];
					if(tempCtrl.CaptionText==strTabName && !tempCtrl.Visible)
					{
						tempCtrl.Show();

						tempCtrl.Expand();
						isSuccess=true;
					}
				}
			}
				
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}
			return isSuccess;
		}

		/// <summary>
		/// Hides the Tab with the given name
		/// </summary>
		/// <param name="strTabName"></param>
		/// <returns>bool</returns>
		public bool HideGroup(String strTabName)
		{
			bool isSuccess=false;
			ControlPanel tempCtrl=null;
			String strMethodName="HideGroup";
			try
			{
				// Every panel with the caption is hidden; the result is true if at least one
				// matched.
				for(int cpIdx=0;cpIdx<this.Controls.Count;cpIdx++)
				{
					tempCtrl=(ControlPanel)this.Controls[cpIdx];
					if(tempCtrl.CaptionText==strTabName)
					{
						tempCtrl.Hide();
						isSuccess=true;
					}
				}
			}
				
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}
			return isSuccess;
		}

		public void ExecuteTest()
		{

		}

		#endregion

		#region Private Methods
		/// <summary>
		/// Performs the Expand and Collapse action
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void extendedPanel_Click(object sender, EventArgs e)
		{
			// The control is repainted before the click is handled.
			Refresh();
			String strMethodName="extendedPanel_Click";
			try
			{
				((DirectionCtrl)sender).Focus();
				// The sender sits inside a caption control, which sits inside the group panel, so
				// two Parent steps reach the panel.
				ControlPanel selectedCP = (ControlPanel)((CaptionControl)((DirectionCtrl)sender).Parent).Parent;
				// Only the group at Controls[0], the most recently inserted one, changes color.
				if(this.Controls[0]==selectedCP)
				{
					if(selectedCP.State==ExtendedPanelState.Collapsed)
					{
						selectedCP.BackColor = Color.White;
					}
					else
					{
						BackColor = Color.White;
					}
						

				}
			}

			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}

		}
		private void ListView_ItemDrag(object sender,ItemDragEventArgs e)
		{
			String strMethodName="ListView_ItemDrag";
			try
			{
				ListView lv = (ListView)sender;
				ListViewItem lvSelected = (ListViewItem)e.Item;
				// The drag payload joins the first sub-item's display text, the colon constant and
				// the entity-type constant into one string, offered for copy only.
				lv.DoDragDrop(lvSelected.SubItems[0].Text+Constants.STRING_COLON+ Constants.LIB_ENTITYTYPE,DragDropEffects.Copy);

			}
			
			catch(Exception excp)
			{
				m_objIExceptionMgr.HandleInfo(m_strFileName,strMethodName,excp,enmExceptionType.Fatal," ");
			}

		}
		public void EventHandler (object sender, EntityEventArgs args)
		{
		}
	
		#endregion
	}
	/// <summary>
	/// Carries a width and height; the parameterless constructor leaves both at 0.
	/// </summary>
	public class CaptionDraggingEventArgs:EventArgs
	{
		private int width;
		private int height;
		public CaptionDraggingEventArgs()
		{
		}
		public CaptionDraggingEventArgs(int width,int height)
		{
			this.width=width;
			this.height=height;
		}
		public int Width
		{
			get
			{
				return this.width;
			}
			set
			{
				this.width=value;
			}
		}
		public int Height
		{
			get
			{
				return this.height;
			}
			set
			{
				this.height=value;
			}
		}
	}
}
