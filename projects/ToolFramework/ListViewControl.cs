/*
 * Shows entities in a docked ListView, with one row per entity and one column per comma-separated
 * feature name, and keeps the rows in step with property changes. Connect and Localize must run
 * before Initialize or LoadDefaultItems, which rebuild the list from the entity types named in a
 * library XML or from the active project's entities of one type code. A row's Tag holds either an
 * entity type, equal to the row text, or an entity Id, and every handler resolves the entity from
 * it. Property-change events refresh rows and record undo steps under the view name, which
 * HandleContextMenuItem replays for undo and redo.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Xml;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Resources;
using System.Threading;

namespace ToolFramework
{
	/// <summary>
	/// Summary description for ListViewControl.
	/// </summary>
    public class ListViewControl : System.Windows.Forms.UserControl, IListControl, IView, IMgr, ILocalizable, IHandler
	{
    
        #region Global Variables
        /// <summary>
        /// Set by Localize only when both of its arguments are non-null, and cleared by
        /// Uninitialize.
        /// </summary>
        private CultureInfo m_objCultureInfo;
        /// <summary>
        /// Supplies the menu captions and, in LoadDefaultItems, the library XML bytes.
        /// CreateDefaultMenu and the view-mode checks in ListViewControlClick dereference it, so
        /// Localize must run before any list is built.
        /// </summary>
        private ResourceManager m_objRM;
        /// <summary>
        /// Resolves library rows by entity type, meaning rows whose Tag equals their text.
        /// </summary>
        private IEntityMgr m_objIEntityMgr;
        private IToolInfrastructure m_objIToolInfrastructure;
        /// <summary>
        /// Gives the active project, which resolves project rows by Id and looks up the entities
        /// that undo and redo write to.
        /// </summary>
        private IProjectMgr m_objIProjectMgr;


        /// <summary>
        /// Problems found while loading, refreshing or handling events are reported through this
        /// instead of being thrown.
        /// </summary>
        private IExceptionMgr m_objIExceptionMgr;
        private IPluginContainer m_objIPluginContainer;
        /// <summary>
        /// The list now shown. AddListView replaces it on every load, and the mouse handlers
        /// reassign it from their sender, which is that same list.
        /// </summary>
        private ListView m_objCurrentList;
        /// <summary>
        /// When this names an existing file, LoadDefaultItems takes entity types from the library
        /// XML; otherwise it lists the active project's entities.
        /// </summary>
        private string m_strLibraryPath = Constants.EMPTY_STRING;
        /// <summary>
        /// Supplies the editor rule that decides whether the right-click menu on a row offers
        /// Properties.
        /// </summary>
        private IRuleMgr m_objIRulesMgr;
        /// <summary>
        /// Returned as it is by GetContext; Connect writes the view name into it.
        /// </summary>
        private EntityEventArgs m_objEntityEventArgs;
        #endregion

        #region Local Variables
        /// <summary>
        /// Passed as the file name to every HandleInfo call; Uninitialize empties it.
        /// </summary>
        private string m_strFileName;
        private string m_strViewName;
        /// <summary>
        /// Comma-separated column names. One entry may be the state-color feature, which turns on
        /// row back colors instead of adding a column.
        /// </summary>
        private string m_strFeatures;
        /// <summary>
        /// Numeric type code, parsed with Convert.ToInt32, used when no library file is found.
        /// </summary>
        private string m_strEntityTypeCode;
        /// <summary>
        /// Set by LoadDefaultItems when the features contain the state-color entry, and it stays
        /// true for later loads of this control. It also changes the size of the row array in
        /// AddNewItem.
        /// </summary>
        private bool   m_bAllowStateColor;
        /// <summary>
        /// The entity last right-clicked, which the Properties command sends with its event.
        /// </summary>
        private Entity m_objSelectedEntity;
        /// <summary>
        /// True only while HandleContextMenuItem writes values back, so changes it causes that come
        /// back through Event_PropertyValueChanged do not record new undo steps.
        /// </summary>
        private bool m_bUndoRedoInProgress;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #endregion

        #region Contructor

        /// <summary>
        /// Public contructor for the ListControl
        /// </summary>
        public ListViewControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            m_strFileName = "ListViewControl.cs";
            // Created once here. Connect fills in its source names, and GetContext hands out this
            // same instance.
            m_objEntityEventArgs = new EntityEventArgs();
        }

        #endregion

        /// <summary>
        ///  Localize the ListView Control
        /// </summary>
        /// <param name="objCultureInfo"></param>
        /// <param name="objRM"></param>
        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            // If either argument is null, nothing changes, including the thread cultures.
            if (objCultureInfo != null && objRM != null)
            {
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                // Affects formatting and resource lookups on the calling thread only.
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }

        /// <summary>
        /// Connect to the PView and initialize the PView List
        /// </summary>
        /// <param name="objIToolInfrastructure">Instance of toolinfrastructure</param>
        public void Connect(IToolInfrastructure objIToolInfrastructure,
            string strLibraryPath, string strViewName, string strFeatures, string strEntityTypeCode)
        {
            // If the infrastructure is null, this is the only field set before the next line
            // throws.
            m_objIToolInfrastructure = objIToolInfrastructure;
            m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
            m_objIEntityMgr = m_objIToolInfrastructure.GetIPluginMgr().
                GetIPluginContainer().GetIEntityMgr();
            m_strLibraryPath = strLibraryPath;
            m_strFeatures = strFeatures;
            m_strEntityTypeCode = strEntityTypeCode;
            m_objIProjectMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
            m_strViewName = strViewName;
            // Undo steps of this view are kept under its name (window and view).
            m_objEntityEventArgs.SourceViewName = m_objEntityEventArgs.SourceWindowName = strViewName;
            IPluginMgr objIPluginMgr = m_objIToolInfrastructure.GetIPluginMgr();
            m_objIPluginContainer = objIPluginMgr.GetIPluginContainer();
            m_objIRulesMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
        }


        /// <summary>
        /// Refresh the List
        /// </summary>
        public void RefreshListView()
        {
            // Rebuilds the whole list rather than updating rows, so the view mode returns to
            // Details and the selection is lost.
            LoadDefaultItems();
        }

        /// <summary>
        /// Initialize PView List
        /// </summary>
        /// <returns>bool indicates success</returns>
        public bool Initialize()
        {
            bool bReturn = false;
            string strFunctionName = "Initialize";

            // Without an entity manager the list is not built, and false is returned after the
            // problem is reported.
            if (m_objIEntityMgr != null)
            {
                bReturn = LoadDefaultItems();
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                    "Entity Manager not found",
                    enmExceptionType.Mandatory,
                    "Check the PluginContainer Initialization");
            }
            return bReturn;
        }

        /// <summary>
        /// Load the Default Items to the PView List
        /// </summary>
        /// <returns>bool indicates success </returns>
        public bool LoadDefaultItems()
        {
            // Each branch below sets this from the last call it makes, or to false on failure, so
            // only the last row's result survives a loop.
            bool bReturn = true;
            XmlDocument objXmlDoc = new XmlDocument();
            // With no resolver, external references such as DTDs in the library XML are not
            // fetched.
            objXmlDoc.XmlResolver = null;
            XmlNodeList objNodeList = null;
            string strFunctionName = "LoadDefaultItems";
            string strColorTheam = Constants.NULL_STRING;
            string strEntityAttributValue = Constants.NULL_STRING;
            int iTab = Constants.DEFAULTCURRENTIMAGEID;
            // Example: features "Owner, Size" split into ["Owner", " Size"], and the loop trims
            // them to ["Owner", "Size"]. AddListView and AddNewItem use this same array for the
            // columns and the row values.
            string[] strColName = m_strFeatures.Split(',');
            for (int iCount = 0; iCount < strColName.Length; iCount++)
            {
                // The state-color entry is compared before trimming and stays in the array; later
                // code skips it by value instead of removing it.
                if (strColName[iCount].Equals(Constants.ATTRIBUTEVALUE_CONTROL_FEATURE))
                {
                    m_bAllowStateColor = true;
                    continue;
                }
                strColName[iCount] = strColName[iCount].Trim();
            }
            // The file has to exist on disk, but the XML itself comes from the resource manager
            // object stored under the same path string, cast to a byte array.
            if (m_strLibraryPath != Constants.EMPTY_STRING && m_strLibraryPath != Constants.NULL_STRING &&
                File.Exists(m_strLibraryPath))
            {
                try
                {
                    // A resource that is missing or is not a byte array throws here, and the catch
                    // below ends the load with false.
                    Stream objStreamReader = new MemoryStream(
                        (Byte[])m_objRM.GetObject(m_strLibraryPath));
                    objXmlDoc.Load(objStreamReader);
                    if (objXmlDoc != null)
                    {
                        strColorTheam = Constants.DEFAULTCOLORTHEAM;

                        // The library must hold exactly one Tab element anywhere in the document;
                        // zero or several fail the load.
                        objNodeList = objXmlDoc.SelectNodes("//Tab");
                        if (objNodeList.Count == 1)
                        {
                            // The color theme keeps DEFAULTCOLORTHEAM when the Tab has no such
                            // attribute.
                            if (objNodeList[0].Attributes[Constants.STRING_COLORTHEME] != null)
                                strColorTheam = objNodeList[0].Attributes[Constants.STRING_COLORTHEME].Value;

                            // The list is built only after the Tab count check, so a failed check
                            // or a load error leaves the previous list in place.
                            bReturn = AddListView(strColName);
                            for (int iCount = 0; iCount < objNodeList[0].ChildNodes.Count; iCount++)
                            {
                                // Only direct children named Entity become rows, and other
                                // children are ignored. A missing EntityType attribute throws, and
                                // the catch ends the load with false.
                                if ("Entity" == objNodeList[0].ChildNodes[iCount].Name)
                                {
                                    string strTypeValue = Constants.NULL_STRING;
                                    strTypeValue = objNodeList[0].ChildNodes[iCount].Attributes["EntityType"].Value;
                                    // A library row uses the type itself as both text and Tag, and
                                    // AddNewItem skips a type that is already listed.
                                    bReturn = AddNewItem(strTypeValue, strColName, Constants.ENTITY_TYPE);
                                }
                            }
                        }
                        else
                        {
                            bReturn = false;
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                                "XML Document not Loaded", enmExceptionType.Mandatory,
                                "Check the number of Tab");
                        }
                    }
                    else
                    {
                        bReturn = false;
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                            "XML Document not Loaded", enmExceptionType.Mandatory,
                            "Check the Specified Path");
                    }
                }
                catch (Exception objEx)
                {
                    bReturn = false;
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, objEx,
                        enmExceptionType.Mandatory,
                        "Check the Specified Library Path");
                }
            }
            else
            {
                try
                {
                    // A null active project throws when it is used below, and the catch reports it
                    // as a project that is not loaded.
                    Entity objProject = m_objIProjectMgr.GetActiveProject();
                    if (m_strEntityTypeCode != Constants.EMPTY_STRING &&
                        m_strEntityTypeCode != Constants.NULL_STRING)
                    {
                        // A type code that is not a number makes Convert.ToInt32 throw into the
                        // same catch.
                        EntityCollection objEntityCollection = objProject.GetEntityCollection(
                            Convert.ToInt32(m_strEntityTypeCode), true);
                        // Built before the loop, so a project with no entities of this type shows
                        // an empty list with headers and returns true.
                        bReturn = AddListView(strColName);
                        for (int i = 0; i < objEntityCollection.Count; i++)
                        {
                            Entity objEntity = objEntityCollection[i];
                            if (objEntity != null)
                            {
                                // Project rows are keyed by Id; AddNewItem looks the entity up
                                // again and shows its Name.
                                bReturn = AddNewItem(objEntity.GetPropertyValue(
                                    "Id"), strColName, "Id");
                            }
                            else
                            {
                                // A null slot in the collection is reported as a warning, and the
                                // loop goes on with the remaining entities.
                                bReturn = false;
                                m_objIExceptionMgr.HandleInfo(
                                    m_strFileName, strFunctionName,
                                    "Invalid Library File Path and Entity Type Code",
                                    enmExceptionType.Mandatory,
                                    "Check the Entity Type Code", "warning");
                            }
                        }
                    }
                    else
                    {
                        bReturn = false;
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                            "Invalid Library File Path or Library File not found " +
                            "and Entity Type code is note Specified",
                            enmExceptionType.Mandatory,
                            "Check the Library Path specified or check the library file is " +
                            "available in the specified path or Check the Entity type code specified");
                    }
                }
                catch (Exception objEx)
                {
                    bReturn = false;
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, objEx,
                        enmExceptionType.Mandatory,
                        "Check the Project is loaded");
                }
            }
            return bReturn;
        }
        /// <summary>
        /// Add the List in desired manner
        /// </summary>
        /// <param name="ColString"></param>
        /// <returns></returns>

        private bool AddListView(string[] ColString)
        {
            bool bReturn = true;
            ImageList objImageListSmall = new ImageList();
            this.Dock = DockStyle.Fill;
            // A refresh replaces the list it showed.
            if (m_objCurrentList != null) this.Controls.Remove(m_objCurrentList);
            m_objCurrentList = new ListView();
            // One 32x32 image list serves both the large and the small icons, so an index stored
            // by AddNewItem is valid in every view mode.
            objImageListSmall.ImageSize = new System.Drawing.Size(32, 32);
            objImageListSmall.ColorDepth = ColorDepth.Depth16Bit;
            objImageListSmall.TransparentColor = System.Drawing.Color.Transparent;

            // Index 3 is Details in CreateDefaultMenu's fixed order, which matches the View set
            // below.
            m_objCurrentList.ContextMenu = new ContextMenu(CreateDefaultMenu());
            m_objCurrentList.ContextMenu.MenuItems[3].Checked = true;
            m_objCurrentList.Dock = DockStyle.Fill;
            m_objCurrentList.LargeImageList = objImageListSmall;
            m_objCurrentList.FullRowSelect = false;
            m_objCurrentList.SmallImageList = objImageListSmall;
            m_objCurrentList.BorderStyle = BorderStyle.None;
            m_objCurrentList.Scrollable = true;
            m_objCurrentList.ItemDrag += new ItemDragEventHandler(ListView_ItemDrag);

            // Column 0 holds the item text, either the entity name or the type. The feature
            // columns follow from index 1 in the same order in which AddNewItem fills row values,
            // and RefreshItem relies on this order when it maps a column header to a subitem.
            m_objCurrentList.Columns.Add(Constants.STRING_LVCOLUMN1);

            for (int i = 0; i < ColString.Length; i++)
            {
                // Null entries and the state-color entry get no column. Example: features
                // "Owner,Size" give the columns [STRING_LVCOLUMN1, Owner, Size].
                if (ColString[i] != Constants.NULL_STRING &&
                    ColString[i] != Constants.ATTRIBUTEVALUE_CONTROL_FEATURE)
                    m_objCurrentList.Columns.Add(ColString[i], 120);
            }
            m_objCurrentList.View = View.Details;
            m_objCurrentList.Columns[0].Width = 120;
            m_objCurrentList.MouseDown += new MouseEventHandler(ListView_MouseDown);
            m_objCurrentList.MouseMove += new MouseEventHandler(ListView_MouseMove);
            this.Controls.Add(m_objCurrentList);
            this.ResumeLayout(false);
            return bReturn;
        }

        /// <summary>
        /// Mouse move event for the list, shows item tooltips outside the details view
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListView_MouseMove(object sender, MouseEventArgs e)
        {
            m_objCurrentList = (ListView)sender;
            ListViewItem objItem = m_objCurrentList.GetItemAt(e.X, e.Y);
            if (objItem != null)
            {
                // Tooltips are off in Details view, where every column is visible, and on in the
                // icon and list views, where the tooltip built in AddNewItem shows the column
                // values.
                if (m_objCurrentList.View == View.Details)
                {
                    m_objCurrentList.ShowItemToolTips = false;
                }
                else
                {
                    m_objCurrentList.ShowItemToolTips = true;
                }
            }
        }

        /// <summary>
        /// Creating the default Menu
        /// </summary>
        /// <returns></returns>
        private MenuItem[] CreateDefaultMenu()
        {
            // The order is fixed: 0 large icon, 1 small icon, 2 list, 3 details. AddListView and
            // ListView_MouseDown check items by these indexes, while ListViewControlClick tells
            // them apart by their localized text.
            MenuItem[] menuItem = new MenuItem[4];
            menuItem[0] = new MenuItem(m_objRM.GetString("LARGE_ICON"));
            menuItem[1] = new MenuItem(m_objRM.GetString("SMALL_ICON"));
            menuItem[2] = new MenuItem(m_objRM.GetString("LIST"));
            menuItem[3] = new MenuItem(m_objRM.GetString("DETAILS"));
            menuItem[0].Click += new EventHandler(ListViewControlClick);
            menuItem[1].Click += new EventHandler(ListViewControlClick);
            menuItem[2].Click += new EventHandler(ListViewControlClick);
            menuItem[3].Click += new EventHandler(ListViewControlClick);
            // RadioCheck draws each check as a radio bullet; ListViewControlClick keeps only one
            // item checked.
            foreach (MenuItem mnuItmItem in menuItem)
            {
                mnuItmItem.RadioCheck = true;
            }
            return menuItem;
        }
        /// <summary>
        /// Add New column to the list
        /// </summary>
        /// <param name="strEntity"></param>
        /// <param name="ColName"></param>
        /// <param name="strPropertyName"></param>
        /// <returns></returns>
        private bool AddNewItem(string strEntity, string[] ColName, string strPropertyName)
        {
            // Set to false only when no entity is resolved. Empty entity or property strings are
            // reported, and the method still returns true.
            bool bReturn = true;
            Image imgAdd = null;
            string strFunctionName = "AddNewItem";
            int iImage = Constants.DEFAULTCURRENTIMAGEID;
            Entity objEntity = null;
            string strImageFilePath = Constants.EMPTY_STRING;
            string strBackColor = Constants.EMPTY_STRING;
            string[] strValue = null;
            // A row holds the item text plus one value per feature column. When the state-color
            // entry is among the features, it takes a slot of ColName without getting a column, so
            // Length already fits; otherwise one slot is added. Example: "Owner,Size" gives 3
            // slots, and so does "Owner,Size" plus the state-color entry.
            if (m_bAllowStateColor)
            {
                strValue = new string[ColName.Length];
            }
            else
            {
                strValue = new string[ColName.Length + 1];
            }
            string strTooltipText = Constants.EMPTY_STRING;
            if (strEntity != Constants.NULL_STRING && strEntity != Constants.EMPTY_STRING)
            {
                if (strPropertyName != Constants.NULL_STRING && strPropertyName != Constants.EMPTY_STRING)
                {
                    // For Id rows, strEntity is an entity Id looked up in the active project, and
                    // the row text is the entity's Name.
                    if (strPropertyName.Equals("Id"))
                    {
                        if (m_objIProjectMgr.GetActiveProject() != null)
                        {

                            objEntity = m_objIProjectMgr.GetActiveProject().GetEntity(strEntity, true);
                            if (objEntity != null)
                            {
                                // Subscribing here makes later property changes of this entity and
                                // its children reach Event_PropertyValueChanged.
                                SubscribePropertyValueChanged(objEntity);
                                strValue[0] = objEntity.Name;
                                // An Id row's tooltip is the name and " - ", then each column
                                // value followed by a space, for example "Pump - red 12 ".
                                strTooltipText = strTooltipText + strValue[0] + " - ";
                                for (int iCount = 0, iArryCount = 1; iCount < ColName.Length; iCount++)
                                {
                                    if (ColName[iCount] != Constants.ATTRIBUTEVALUE_CONTROL_FEATURE)
                                    {
                                        try
                                        {
                                            // The framework property wins. A null or empty value
                                            // falls back to the plugin property, and if that is
                                            // empty too the column gets a single space, so each
                                            // column still has a subitem.
                                            strValue[iArryCount] = objEntity.FrameworkPropertyCollection.GetPropertyValue(ColName[iCount]);
                                            if (strValue[iArryCount] == Constants.NULL_STRING || strValue[iArryCount] == Constants.EMPTY_STRING)
                                            {
                                                strValue[iArryCount] = objEntity.PluginPropertyCollection.GetPropertyValue(ColName[iCount]);
                                                if (strValue[iArryCount] == Constants.NULL_STRING || strValue[iArryCount] == Constants.EMPTY_STRING)
                                                {
                                                    strValue[iArryCount] = " ";
                                                }
                                            }
                                        }
                                        catch (Exception objEx)
                                        {
                                            // A lookup that throws is reported and the column gets
                                            // a space, so one bad feature name does not stop the
                                            // row.
                                            m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, objEx, enmExceptionType.Mandatory, "Check the Features for correct Property type"); strValue[iArryCount] = " ";
                                        }
                                        strTooltipText = strTooltipText + strValue[iArryCount] + " ";
                                        // Advances only for real columns, which keeps the row
                                        // values lined up with the columns AddListView created.
                                        iArryCount++;
                                    }
                                }
                                // The icon path and state color are read here and used below when
                                // the item is created.
                                strImageFilePath = objEntity.FrameworkPropertyCollection.GetPropertyValue("Image16");
                                strBackColor = objEntity.GetPropertyValue("StateColor");
                            }
                            else
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                                    "Specified Entity type is not available ",
                                    enmExceptionType.Mandatory, "Check the library file for correct entity type");
                            }
                        }
                        else
                        {
                            m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                                "Root Entity is not available ",
                                enmExceptionType.Mandatory, "Help");
                        }
                    }
                    else if (strPropertyName.Equals(Constants.ENTITY_TYPE))
                    {
                        // Each library type is listed once. A type already shown leaves objEntity
                        // null, and the method returns false.
                        if (!IsAvailable(strEntity))
                        {
                            // Type rows are resolved through the entity manager and show the type
                            // string as their text. Their tooltip has no name prefix.
                            objEntity = m_objIEntityMgr.GetEntity(strEntity);
                            if (objEntity != null)
                            {
                                strValue[0] = strEntity;
                                SubscribePropertyValueChanged(objEntity);
                                for (int iCount = 0, iArryCount = 1; iCount < ColName.Length; iCount++)
                                {
                                    if (ColName[iCount] != Constants.ATTRIBUTEVALUE_CONTROL_FEATURE)
                                    {
                                        try
                                        {
                                            strValue[iArryCount] = objEntity.FrameworkPropertyCollection.GetPropertyValue(ColName[iCount]);
                                            if (strValue[iArryCount] == Constants.NULL_STRING || strValue[iArryCount] == Constants.EMPTY_STRING)
                                            {
                                                strValue[iArryCount] = objEntity.PluginPropertyCollection.GetPropertyValue(ColName[iCount]);
                                                if (strValue[iArryCount] == Constants.NULL_STRING || strValue[iArryCount] == Constants.EMPTY_STRING)
                                                {
                                                    strValue[iArryCount] = " ";
                                                }
                                            }
                                        }
                                        catch (Exception objEx)
                                        {
                                            m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                                                objEx, enmExceptionType.Mandatory,
                                                "Check the Features for correct Property type");
                                            strValue[iArryCount] = " ";
                                        }
                                        strTooltipText = strTooltipText + strValue[iArryCount] + " ";
                                        iArryCount++;
                                    }
                                }
                                strImageFilePath = objEntity.FrameworkPropertyCollection.GetPropertyValue("Image16");
                                strBackColor = objEntity.GetPropertyValue("StateColor");
                            }
                            else
                            {
                                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                                    "Specified Entity type is not available ",
                                    enmExceptionType.Mandatory,
                                    "Check the library file for correct entity type");
                            }
                        }
                    }
                    // This also covers a property name that matches neither branch above.
                    if (objEntity == null)
                    {
                        // Nothing to list: the entity was not found, or the library type is
                        // listed already.
                        return false;
                    }
                    // Without an existing icon file the row uses DEFAULTCURRENTIMAGEID. Otherwise
                    // the 32-bit icon is appended to the shared image list and the row gets index
                    // Count - 1, for example 4 after the fifth image is added.
                    if (strImageFilePath != null && File.Exists(strImageFilePath))
                    {
                        MultiIcon multiIcon = new MultiIcon(strImageFilePath);
                        imgAdd = multiIcon.findIcon(MultiIcon.displayType.
                            LargeColor32Bit).ToBitmap();
                        m_objCurrentList.LargeImageList.Images.Add(imgAdd);
                        iImage = m_objCurrentList.LargeImageList.Images.Count - 1;
                    }
                    ListViewItem objItem = new ListViewItem(strValue, iImage);
                    // Back colors apply only when the features ask for state colors;
                    // Color.FromName reads the StateColor value as a color name.
                    if (m_bAllowStateColor && strBackColor != Constants.NULL_STRING)
                    {
                        objItem.BackColor = Color.FromName(strBackColor);
                    }
                    // The Tag is the key used to find the entity again: the Id for project rows,
                    // the type for library rows. Drag, right-click, RefreshItem, RemoveItem and
                    // Locate all match on it.
                    objItem.Tag = strEntity;
                    objItem.ToolTipText = strTooltipText;
                    m_objCurrentList.Items.Add(objItem);
                    bReturn = true;
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                        "Invalid Property Name", enmExceptionType.Mandatory,
                        "Once again Connect with valid Property Name");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                    "Invalid Entity Type", enmExceptionType.Mandatory,
                    "Once again Connect with valid Entity type");
            }
            return bReturn;
        }

        /// <summary>
        /// Check the Entity Type is Avaiable in the list
        /// </summary>
        /// <param name="strEntityType"></param>
        /// <returns></returns>
        private bool IsAvailable(string strEntityType)
        {
            // Compares against row text, which for library rows is the entity type. Needs a list
            // already built by AddListView.
            bool bReturn = false;
            foreach (ListViewItem objItem in m_objCurrentList.Items)
            {
                if (objItem.Text == strEntityType)
                {
                    bReturn = true;
                }
            }
            return bReturn;
        }
        public void ExecuteTest()
        {
        }

        /// <summary>
        /// Subscribe the PropertyValue Changed Event
        /// </summary>
        /// <param name="objEntity"></param>
        /// <returns></returns>
        public bool SubscribePropertyValueChanged(Entity objEntity)
        {
            bool bReturn = false;
            if (objEntity != null)
            {
                // Only the first framework event with the property-changed code is hooked.
                for (int iCount = 0; iCount < objEntity.FrameworkEventCollection.Count; iCount++)
                {
                    if (objEntity.FrameworkEventCollection[iCount].EventCode
                        == Constants.EVENT_FRAMEWORK_PROPERTYVALUECHANGED)
                    {
                        // Removing before adding keeps a single subscription of this handler when
                        // the same entity is loaded again, for example on each refresh.
                        objEntity.FrameworkEventCollection[iCount].TFEvent -=
                            new TFEvent(Event_PropertyValueChanged);
                        objEntity.FrameworkEventCollection[iCount].TFEvent +=
                            new TFEvent(Event_PropertyValueChanged);
                        bReturn = true;
                        break;
                    }
                }
                // Children are subscribed recursively, so a change anywhere below a listed entity
                // reaches this control. The return value reflects only this entity's own event.
                for (int iCount = 0; iCount < objEntity.EntityCollection.Count; iCount++)
                {
                    SubscribePropertyValueChanged(objEntity.EntityCollection[iCount]);
                }
            }
            return bReturn;
        }

        /// <summary>
        /// Uninitialize the PView List
        /// </summary>
        /// <returns></returns>
        public bool Uninitialize()
        {
            bool bReturn = false;
            // Only these references are cleared; Connect and Localize have to run again before the
            // list is loaded.
            m_strFileName = Constants.EMPTY_STRING;
            m_objCultureInfo = null;
            m_objRM = null;
            m_objIEntityMgr = null;
            m_objIExceptionMgr = null;
            m_strLibraryPath = Constants.EMPTY_STRING;
            bReturn = true;
            return bReturn;
        }
        /// <summary>
        /// ListView Item Drag Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            ListView objListView = (ListView)sender;
            ListViewItem objListViewItem = (ListViewItem)e.Item;
            Entity objEntity = null;
            // A Tag equal to the text marks a library row, which is resolved by type through the
            // entity manager. Otherwise the Tag is an Id looked up in the active project.
            if (objListViewItem.Tag.ToString().Equals(objListViewItem.Text))
            {
                objEntity = m_objIEntityMgr.GetEntity(objListViewItem.SubItems[0].Text);
            }
            else
            {
                objEntity = m_objIProjectMgr.GetActiveProject().GetEntity(objListViewItem.Tag.ToString(), true);
            }
            // The drag starts only for an entity that resolves. Its payload is the string Tag +
            // STRING_COLON + NAV_ENTITY, offered as a copy.
            if (objEntity != null)
            {
                objListView.DoDragDrop(objListViewItem.Tag.ToString() + Constants.STRING_COLON +
                    Constants.NAV_ENTITY, DragDropEffects.Copy);
            }
        }

        /// <summary>
        /// Mouse down event for the list item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListView_MouseDown(object sender, MouseEventArgs e)
        {
            string strEntityGUID = Constants.EMPTY_STRING;
            // The sender is the list this handler was attached to in AddListView.
            m_objCurrentList = (ListView)sender;
            ListViewItem objItem = m_objCurrentList.GetItemAt(e.X, e.Y);
            if (objItem != null)
            {
                Entity objEntity = null;
                // Uses the same two row kinds as ListView_ItemDrag, tested the other way round.
                if (!(objItem.Tag.ToString().Equals(objItem.Text)))
                {
                    objEntity = m_objIProjectMgr.GetActiveProject().GetEntity(objItem.Tag.ToString(), true);
                }
                else
                {
                    objEntity = m_objIEntityMgr.GetEntity(objItem.Text);
                }

                // A right click on an entity replaces the view-mode menu with the entity menu and
                // remembers the entity for the Properties command. A left click changes nothing.
                if (objEntity != null && e.Button == MouseButtons.Right)
                {
                    string strToolType = Constants.STRING_MOUSE_DOWN;
                    m_objSelectedEntity = objEntity;
                    m_objCurrentList.ContextMenu = UpdateContextMenu(objEntity, m_strViewName);
                }
            }
            else
            {
                ////With Now List Items
                if (e.Button == MouseButtons.Right)
                {
                    // A right click on empty space restores the view-mode items, which an earlier
                    // right click on a row may have replaced, and checks the item for the current
                    // view using the View enum names.
                    m_objCurrentList.ContextMenu.MenuItems.Clear();
                    m_objCurrentList.ContextMenu.MenuItems.AddRange(CreateDefaultMenu());
                    switch (m_objCurrentList.View.ToString())
                    {
                        case "LargeIcon":
                            m_objCurrentList.ContextMenu.MenuItems[0].Checked = true;
                            break;
                        case "SmallIcon":
                            m_objCurrentList.ContextMenu.MenuItems[1].Checked = true;
                            break;
                        case "List":
                            m_objCurrentList.ContextMenu.MenuItems[2].Checked = true;
                            break;
                        case "Details":
                            m_objCurrentList.ContextMenu.MenuItems[3].Checked = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Update the Context Menu
        /// </summary>
        /// <param name="objEntity"></param>
        /// <param name="strViewName"></param>
        /// <returns></returns>
        private ContextMenu UpdateContextMenu(Entity objEntity, string strViewName)
        {
            ContextMenu menu = new ContextMenu();
            menu.MenuItems.Clear();
            // The rule is looked up for this entity, the view name and the list window type. With
            // no rule, no features, or features lacking allowshowproperty (case ignored), the menu
            // comes back empty.
            EditorRules objEditorRules = m_objIRulesMgr.GetEditorRuleForEntity(objEntity, strViewName, enmWindowType.ListViewControl);
            if (objEditorRules != null && objEditorRules.m_strFeatures != null
                && objEditorRules.m_strFeatures.ToLower().Contains("allowshowproperty"))
            {
                MenuItem item = new MenuItem(m_objRM.GetString("PROPERTIES"));
                MenuDetails objMenuDetails = new MenuDetails();
                objMenuDetails.MenuName = m_objRM.GetString("PROPERTIES");
                objMenuDetails.MenuCode = Constants.MENU_CODE_PROPERTIES;
                // The MenuDetails tag carries the properties menu code along with the localized
                // caption.
                item.Tag = objMenuDetails;
                item.Click += new EventHandler(ListViewControlClick);
                menu.MenuItems.Add(item);
            }
            return menu;
        }

        /// <summary>
        /// List Control Click Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListViewControlClick(object sender, System.EventArgs e)
        {

            // The sender must be a MenuItem directly inside a ContextMenu; either cast throws
            // otherwise.
            MenuItem objMenuItem = (MenuItem)sender;

            ContextMenu objMenu = (ContextMenu)objMenuItem.Parent;

            // Items are matched by caption: the clicked one is checked and every other one is
            // unchecked.
            for (int iCount = 0; iCount < objMenu.MenuItems.Count; iCount++)
            {
                if (objMenu.MenuItems[iCount].Text == objMenuItem.Text)
                {
                    objMenuItem.Checked = true;
                }
                else
                {
                    objMenu.MenuItems[iCount].Checked = false;
                }
            }
            if (m_objCurrentList != null)
            {
                // Commands are told apart by comparing the caption with the localized strings, so
                // m_objRM must still be set.
                if (objMenuItem.Text == m_objRM.GetString("DETAILS"))
                {
                    m_objCurrentList.View = View.Details;
                }
                else if (objMenuItem.Text == m_objRM.GetString("LARGE_ICON"))
                {
                    m_objCurrentList.View = View.LargeIcon;
                }
                else if (objMenuItem.Text == m_objRM.GetString("LIST"))
                {
                    m_objCurrentList.View = View.List;
                }
                else if (objMenuItem.Text == m_objRM.GetString("SMALL_ICON"))
                {
                    m_objCurrentList.View = View.SmallIcon;
                }
                else if (objMenuItem.Text == m_objRM.GetString("PROPERTIES"))
                {
                    // A new event object carries the entity last right-clicked. It is stored as
                    // the memory manager's event context before it is raised to the other tools.
                    EntityEventArgs objEvent = new EntityEventArgs();
                    objEvent.EntityOnEvent = m_objSelectedEntity;
                    objEvent.EventCode = Constants.MENU_CODE_PROPERTIES;
                    objEvent.EventName = "ShowProperties";
                    m_objIToolInfrastructure.GetIMemoryMgr().SetEventContext(objEvent);
                    m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(this, objEvent);
                }
            }
        }

        /// <summary>
        ///  Event to Refresh the List
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void Event_PropertyValueChanged(object sender, EntityEventArgs e)
        {
            string strFunctionName = "Event_PropertyValueChanged";
            Entity objEntity = e.EntityOnEvent;
            Property objProperty = e.PropertyOnEvent;
            try
            {
                if (objEntity != null)
                {
                    if (objProperty != null)
                    {
                        // The row is updated with the new value first. An undo step is recorded
                        // only when the event carries an attribute with the old value.
                        RefreshItem(objEntity, objProperty);
                        if (!m_bUndoRedoInProgress && e.AttributeOnEvent != null)
                        {
                            // The value before the change is this view's undo step.
                            EntityEventArgs objStep = new EntityEventArgs();
                            objStep.EntityOnEvent = objEntity;
                            objStep.PropertiesOnEvent = new PropertyCollection();
                            // The step holds a clone of the changed property with its value set
                            // back to the old one. Example: Owner changed from A to B gives a step
                            // with Owner = A.
                            Property objOld = (Property)objProperty.Clone();
                            objOld.Value = e.AttributeOnEvent.OldValue;
                            objStep.PropertiesOnEvent.Add(objOld);
                            objStep.EventCode = e.EventCode;
                            objStep.EventName = e.EventName;
                            objStep.SourceViewName = objStep.SourceWindowName = m_strViewName;
                            // The step is stored under this view's name, which
                            // HandleContextMenuItem uses to pop it.
                            m_objIToolInfrastructure.GetIMemoryMgr().PushToUndoStack(objStep, true);
                        }
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                        "Invalid Entity", enmExceptionType.Mandatory,
                        "Entity passed is invalid");
                }
            }
            catch (Exception objEx)
            {
                // Any failure while refreshing or recording is reported with its stack trace and
                // is not rethrown.
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, objEx,
                    enmExceptionType.Mandatory, objEx.StackTrace);
            }


        }

        /// <summary>
        ///Remove item from the ListView Based on property name and property value
        /// </summary>
        /// <param name="strValue"></param>
        /// <param name="strPropertyName"></param>
        /// <returns></returns>
        public bool RemoveItem(string strValue, string strPropertyName)
        {
            bool bReturn = false;
            string strFunctionName = "RemoveItem";
            if (strPropertyName != Constants.NULL_STRING && strPropertyName != Constants.EMPTY_STRING)
            {
                if (strValue != Constants.NULL_STRING && strValue != Constants.EMPTY_STRING)
                {
                    // Rows are matched by Tag alone, either an Id or an entity type; the property
                    // name only has to be non-empty. Only the first match is removed.
                    for (int iCount = 0; iCount < m_objCurrentList.Items.Count; iCount++)
                    {
                        if (strValue.Equals(m_objCurrentList.Items[iCount].Tag.ToString()))
                        {
                            m_objCurrentList.Items[iCount].Remove();
                            bReturn = true;
                            break;
                        }
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                        "Invalid Property Value", enmExceptionType.Mandatory,
                        "Help");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                    "Invalid Property Name", enmExceptionType.Mandatory,
                    "Help");
            }
            return bReturn;
        }

        /// <summary>
        ///Modify a item in listview based on passed entity and property
        /// </summary>
        /// <param name="objEntity"></param>
        /// <param name="objProperty"></param>
        /// <returns>bReturn</returns>
        private bool RefreshItem(Entity objEntity, Property objProperty)
        {
            bool bReturn = false;
            string strFunctionName = "RefreshItem";
            // Rows are found by the entity's Id, so only project rows, whose Tag is an Id, can
            // match.
            string strPropertyValue = objEntity.GetPropertyValue("Id");
            string strExistingPropertyValue = objProperty.Value;
            if (objProperty != null && objEntity != null)
            {
                if (strPropertyValue != Constants.NULL_STRING &&
                    strPropertyValue != Constants.EMPTY_STRING)
                {
                    if (strExistingPropertyValue != Constants.NULL_STRING)
                    {
                        for (int iCount = 0; iCount < m_objCurrentList.Items.Count; iCount++)
                        {
                            if (strPropertyValue.Equals(m_objCurrentList.Items[iCount].Tag))
                            {
                                // A name change goes to the item text, column 0.
                                if (objProperty.Name == Constants.ENTITY_NAME)
                                {
                                    m_objCurrentList.Items[iCount].Text = strExistingPropertyValue;
                                }
                                else if (objProperty.Name == "StateColor")
                                {
                                    // State colors are ignored unless the features turned them on.
                                    if (m_bAllowStateColor)
                                    {
                                        m_objCurrentList.Items[iCount].BackColor =
                                            Color.FromName(strExistingPropertyValue);
                                    }
                                }
                                else if (objProperty.Name == "Image16")
                                {
                                    Image imgAdd = null;
                                    if (strExistingPropertyValue != null &&
                                        File.Exists(strExistingPropertyValue))
                                    {
                                        MultiIcon multiIcon = new MultiIcon(strExistingPropertyValue);
                                        imgAdd = multiIcon.findIcon(MultiIcon.displayType.
                                            LargeColor32Bit).ToBitmap();
                                        // The new icon replaces the image at the row's index, in
                                        // place, in the shared image list.
                                        m_objCurrentList.Items[iCount].ImageList.Images[
                                            m_objCurrentList.Items[iCount].ImageIndex] = imgAdd;
                                    }
                                }
                                else
                                {
                                    // Other properties are matched against the column header
                                    // texts. The subitem index equals the column index because
                                    // AddNewItem fills values in column order. Example: columns
                                    // [first, Owner, Size] and a change to Size set SubItems[2].
                                    for (int iArryCount = 0; iArryCount < m_objCurrentList.Columns.Count; iArryCount++)
                                    {
                                        if (objProperty.Name == m_objCurrentList.Columns[iArryCount].Text)
                                        {
                                            bReturn = true;
                                            m_objCurrentList.Items[iCount].SubItems[iArryCount].Text = strExistingPropertyValue;
                                            // Setting both counters to their limits ends both
                                            // loops after the first matching column.
                                            iCount = m_objCurrentList.Items.Count;
                                            iArryCount = m_objCurrentList.Columns.Count;
                                        }
                                    }
                                }
                                // Only the first row with this Id is updated. The result is true
                                // only when a feature column was written; name, color and icon
                                // updates leave it false.
                                break;
                            }
                        }
                    }
                    else
                    {
                        m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                            "Can not Refresh", enmExceptionType.Mandatory,
                            "Property Value is null");
                    }
                }
                else
                {
                    m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                        "Can not Refresh", enmExceptionType.Mandatory,
                        "Id is null", "warning");
                }
            }
            else
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName,
                    "Can not Refresh", enmExceptionType.Mandatory,
                    "Property is null", "warning");
            }
            return bReturn;
        }



        /// <summary>
        /// Gets the controls context sent to other controls on various drag and drop events
        /// </summary>
        /// <returns></returns>
        public EntityEventArgs GetContext()
        {
            // Returns the same instance every time, so a caller that changes it changes what later
            // callers get.
            return m_objEntityEventArgs;
        }



        #region IView Members

        void IView.Show()
        {
            this.Show();
        }

        #endregion

        #region IView Members

        public void SelectAll()
        {
            // Needs a list already built by AddListView.
            foreach (ListViewItem objItem in m_objCurrentList.Items) objItem.Selected = true;
        }

        public void Rename(Entity objEntity)
        {
        }

        public void Find(string strValue)
        {
        }

        public void Replace(string strOldValue, string strNewValue)
        {
        }

        public void ZoomIn()
        {
        }

        public void ZoomOut()
        {
        }

        public void Zoom(int iZoomFactor)
        {
        }

        /// <summary>
        /// The rows follow the active project (a list of the project's entities has none once
        /// it is closed).
        /// </summary>
        public void RefreshView()
        {
            // With no library path and no active project, LoadDefaultItems could only report a
            // problem, so the rows are cleared instead.
            if (m_objCurrentList != null && string.IsNullOrEmpty(m_strLibraryPath) && m_objIProjectMgr.GetActiveProject() == null)
            {
                m_objCurrentList.Items.Clear();
            }
            else
            {
                RefreshListView();
            }
        }

        public bool SetEntityBackColor(string strEntityGUID, string strBackColor)
        {
            return false;
        }

        public bool SetEntityForeColor(string strEntityGUID, string strForeColor)
        {
            return false;
        }

        public Entity GetParentEntity()
        {
            return null;
        }

        public void EventHandler(object sender, EntityEventArgs args)
        {
        }

        #endregion

        #region IView Members


        public void Connect(Entity objEntity, IToolInfrastructure objIToolInfrastructure, EditorRules objEditorRule)
        {
        }



        #endregion

        #region IHandler Members

        public void HandleContextMenuItem(object Sender, MenuDetails objMenuDetails)
        {
            // Undo / Redo (the main frame hands them to the active view): the values of the
            // view's last step are put back, and the values they replace become the other
            // stack's step.
            bool bUndo = objMenuDetails.MenuCode == Constants.MENU_CODE_UNDO;
            // Any other menu code is ignored.
            if (!bUndo && objMenuDetails.MenuCode != Constants.MENU_CODE_REDO) return;
            IMemoryMgr objIMemoryMgr = m_objIToolInfrastructure.GetIMemoryMgr();
            // Steps are popped using this view's name as both the view and the window name, the
            // way Connect and Event_PropertyValueChanged stamp them. An empty stack, or a step
            // without entities or properties, ends the call.
            EntityEventArgs objStep = bUndo ? objIMemoryMgr.PopUndoFromStack(m_strViewName, m_strViewName) : objIMemoryMgr.PopRedoFromStack(m_strViewName, m_strViewName);
            if (objStep == null || objStep.EntitiesOnEvent == null || objStep.PropertiesOnEvent == null) return;
            m_bUndoRedoInProgress = true;
            try
            {
                foreach (Entity objStored in objStep.EntitiesOnEvent)
                {
                    Entity objEntity = null;
                    // The stored entity is used only for its Id. The live entity is fetched from
                    // the project and skipped when it no longer exists.
                    if (!m_objIProjectMgr.GetEntityByGUID(objStored.GetPropertyValue("Id"), ref objEntity)) continue;
                    for (int i = 0; i < objStep.PropertiesOnEvent.Count; i++)
                    {
                        // Each value is swapped: the stored one is written to the entity and the
                        // entity's current one goes into the step. Example: stored Owner A and
                        // current B give Owner = A and a step holding B, which redo swaps back.
                        string strCurrent = objEntity.GetPropertyValue(objStep.PropertiesOnEvent[i].Name);
                        objEntity.SetPropertyValue(objStep.PropertiesOnEvent[i].Name, objStep.PropertiesOnEvent[i].Value);
                        objStep.PropertiesOnEvent[i].Value = strCurrent;
                    }
                }
            }
            finally
            {
                // Cleared in finally so that a failing write cannot leave undo recording off. In
                // that case the step is not pushed.
                m_bUndoRedoInProgress = false;
            }
            objStep.MultipleSelection = true;
            objStep.SourceViewName = objStep.SourceWindowName = m_strViewName;
            // The same step object, now holding the replaced values, moves to the opposite stack.
            if (bUndo) objIMemoryMgr.PushToRedoStack(objStep); else objIMemoryMgr.PushToUndoStack(objStep);
        }

        #endregion

        #region IView Members


        public void Locate(EntityCollection objEntityCollection, Entity objParentEntity)
        {
            // The rows of the located entities (Tag holds the Id) become the selection.
            foreach (ListViewItem objItem in m_objCurrentList.Items)
            {
                // A row is selected when its Tag equals the Id of any non-null entity in the
                // collection, and a null collection deselects every row. Each selected row is
                // scrolled into view in turn.
                objItem.Selected = objEntityCollection != null && objEntityCollection.Cast<Entity>().Any(e => e != null && e.GetPropertyValue("Id") == objItem.Tag as string);
                if (objItem.Selected) objItem.EnsureVisible();
            }
        }

        #endregion

        #region IView Members


        public System.Drawing.Bitmap GetBitMap()
        {
            return null;
        }

        public string getCurrentEvent()
        {
            return Constants.EMPTY_STRING;
        }

        public string GetCurrentEvent()
        {
            return Constants.EMPTY_STRING;
        }

        #endregion

        #region IView Members


        public void SelectEntity(Entity objEntity, enmSelectInfoType enmInfoType)
        {
            return;
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ListViewControl";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
