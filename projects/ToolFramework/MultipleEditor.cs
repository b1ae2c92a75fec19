using System;
using System.Resources;
using System.Globalization;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel; 


namespace ToolFramework
{
    /// <summary>
    /// Shows each descendant entity that has a Grid editor rule on its own tab and loads each tab's
    /// editor on its first visit.
    /// </summary>
    public class MultipleEditor: UserControl, IMultipleEditor, IView, IMgr, ILocalizable, IHandler
    {
        #region Private variables
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;
        private IToolInfrastructure m_objIToolinfrastructure;
        private IDocumentMgr m_objIDocumentMgr;
        private Entity m_objParentEntity;
        private List<Entity> m_objEntityTabsheetList;
        private TabControl m_objTabControl;
        private IProjectMgr m_objIProjectMgr;
        private IRuleMgr m_objIRulesMgr;
        /// <summary>
        /// This is the index of the tab activated last; the tab change handler sends InActivate to
        /// it.
        /// </summary>
        private int m_intPreviousTabIndex = 0;
        private EditorRules m_objEditorRules;
        /// <summary>
        /// This holds the view of the tab loaded most recently, which is not always the selected
        /// tab.
        /// </summary>
        private ToolFramework.IView objCurrentView;
        private System.ComponentModel.IContainer components;

        #endregion
        
        #region Constructor
        
        /// <summary>
        /// Constructor
        /// </summary>
        public MultipleEditor()
        {
            InitializeComponent();
            // The list is created here so the entity search can add to it before any tab exists.
            m_objEntityTabsheetList = new List<Entity>();
        }
        #endregion
        
        #region Public methods
        /// <summary>
        /// This method is used to connect the UI with controls.
        /// </summary>
        /// <param name="objEntity"> Reference to Entity class.</param>
        /// <param name="objIToolInfrastructure">reference to Infrastructure object.</param>
        public void Connect(Entity objEntity, IToolInfrastructure objIToolInfrastructure, EditorRules objRule)
        {
            // Connect must run before Initialize. The rules, project and document managers set
            // here are used when the tabs are built and loaded, and the source view of objRule is
            // used to look up each tab's editor rule.
            this.m_objParentEntity = objEntity;
            this.m_objIToolinfrastructure = objIToolInfrastructure;
            this.m_objEditorRules = objRule;
            m_objIProjectMgr = objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
            m_objIRulesMgr = objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
            m_objIDocumentMgr = objIToolInfrastructure.GetIMainFrame().GetIDocumentMgr();
        }

        public bool SubscribeEntityAdded(Entity objEntity)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SubscribeEntityRemoved(Entity objEntity)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SubscribeEntityReplaced(Entity objEntity)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool SubscribePropertyValueChanged(Entity objEntity)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to show the entity.
        /// </summary>
        /// <param name="strEntityGUID">GUID of the entity to show.</param>
        /// <returns>Boolean value</returns>
        public bool ShowEntity(string strEntityGUID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to hide the entity.
        /// </summary>
        /// <param name="strEntityGUID">GUID of the entity to hide.</param>
        /// <returns>Boolean value</returns>
        public bool HideEntity(string strEntityGUID)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to show the property.
        /// </summary>
        /// <param name="strPropertyName">Name of the property to show.</param>
        /// <returns>Boolean value</returns>
        public bool ShowProperty(string strPropertyName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to hide the property.
        /// </summary>
        /// <param name="strPropertyName">Name of the Property to hide.</param>
        /// <returns>Boolean value</returns>
        public bool HideProperty(string strPropertyName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool BlinkEntity(string strEntityGUID, Color strBlinkColor, Color strFontColor)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool BlinkEntity(string strEntityGUID, Color strColor, enmBlinkType objenmBlinkType)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool BlinkProperty(string strEntityGUID, string strPropertyName, Color strBlinkColor, Color strFontColor)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool BlinkProperty(string strEntityGUID, string strPropertyName, Color strColor,enmBlinkType objenmBlinkType)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool BlinkProperty(string strEntityGUID, string strPropertyName, string strBlinkImage)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to stop the blinking of Entity.
        /// </summary>
        /// <param name="strEntityGUID">Entity GUID of the entity to stop highlighting.</param>
        /// <returns>Boolean value</returns>
        public bool StopBlinkEntity(string strEntityGUID)
        {
            throw new Exception("The method or operation is not implemented.");
        }


        /// <summary>
        /// This function is used to stop the blinking of blinking entities.
        /// </summary>
        /// <returns>Boolean value</returns>
        public bool StopAllBlinking()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to stop the blinking of Property.
        /// </summary>
        /// <param name="strEntityGUID">Entity GUID of the entity to stop highlighting.</param>
        /// <param name="strPropertyName">Name of the property to stop highlighting.</param>
        /// <returns>Boolean value</returns>
        public bool StopBlinkProperty(string strEntityGUID, string strPropertyName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to set the entity Backcolor.
        /// </summary>
        /// <param name="strEntityGUID">Entity GUID of the entity.</param>
        /// <param name="strBackColor">BackColor of the entity. It will be in HTML code format.</param>
        /// <returns>Boolean value</returns>
        public bool SetEntityBackColor(string strEntityGUID, string strBackColor)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to set the entity ForeColor.
        /// </summary>
        /// <param name="strEntityGUID">Entity GUID of the entity.</param>
        /// <param name="strForeColor">ForeColor of the entity. It will be in HTML code format.</param>
        /// <returns>Boolean value</returns>
        public bool SetEntityForeColor(string strEntityGUID, string strForeColor)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to set the entity FontStyle.
        /// </summary>
        /// <param name="strEntityGUID">Entity GUID of the entity.</param>
        /// <param name="strFontName">Font Name of the entity.</param>
        /// <returns>Boolean value</returns>
        public bool SetEntityFontStyle(string strEntityGUID, string strFontName)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to set the properyt BackColor.
        /// </summary>
        /// <param name="strEntityGUID">Entity GUID of the entity.</param>
        /// <param name="strPropertytName">Name of the property.</param>
        /// <param name="strBackColor">BackColore of the Property. It will be in HTML code format.</param>
        /// <returns>Boolean value</returns>
        public bool SetPropertyBackColor(string strEntityGUID, string strPropertyName, string strBackColor)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to set the property ForeColor.
        /// </summary>
        /// <param name="strEntityGUID">Entity GUID of the entity.</param>
        /// <param name="strPropertytName">Name of the property.</param>
        /// <param name="strForeColor">ForeColor of the Property. It will be in HTML code format.</param>
        /// <returns>Boolean value</returns>
        public bool SetPropertyForeColor(string strEntityGUID, string strPropertyName, string strForeColor)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        /// <summary>
        /// This function is used to Refresh the view
        /// </summary>
        public void RefreshView()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public int GetEntityCount()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void DisableContextMenu()
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void EnableContextMenu()
        {
            throw new Exception("The method or operation is not implemented.");
        }
        #endregion

        #region IPlugin Members

        /// <summary>
        /// This function is used to initialize the UI.
        /// </summary>
        /// <returns>Boolean value</returns>
        public bool Initialize()
        {
            // When user selects systemparts or do double click on
            // entity it is required to load entities in tabsheet
            GetEntityForTabsheets(m_objParentEntity.EntityCollection);
            // This builds the tabs from the list filled just above. Connect must have run first,
            // because the search uses the rules manager set there.
            LoadMultiTabControl();
            // Only the first tab is loaded now; the others load when they are first selected.
            LoadEntityOnTab(0);
            // Tab 0 counts as the active tab, so the first tab change sends InActivate to it.
            m_intPreviousTabIndex = 0;
            Show();
            this.Dock = DockStyle.Fill;
            return true;
        }

        /// <summary>
        /// This function is used to uninitialize the UI.
        /// </summary>
        /// <returns>Boolean value</returns>
        public bool Uninitialize()
        {
            // The null check lets Uninitialize run more than once.
            if (m_objEntityTabsheetList != null)
            {
                m_objEntityTabsheetList.Clear();
                m_objEntityTabsheetList = null;
            }
            return true;

        }

		public void ExecuteTest()
        {
        }
        #endregion

        #region ILocalizable Members

        /// <summary>
        /// This method is used to implement the localization of controls.
        /// </summary>
        /// <param name="objCultureInfo">reference to culture information.</param>
        /// <param name="objRM">reference to Resource Manager.</param>

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if (objCultureInfo != null && objRM != null)
            {
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                // This sets both cultures on the calling thread, so they apply to all later
                // formatting and resource lookups on that thread, not only to this control. If
                // either argument is null, nothing changes.
                System.Threading.Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                System.Threading.Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }
        #endregion

        #region Private methods


        private void GetEntityForTabsheets(EntityCollection objEntityColn)
        {
            if (objEntityColn == null)
                return;

            // The search is depth first and each matching entity is added before its descendants,
            // so a child's tab follows its parent's tab. Children are searched whether or not the
            // parent matched. The entity given to Connect is not tested itself, only its
            // collection. An entity met twice is added twice.
            foreach (Entity currEntity in objEntityColn)
            {

                // An entity gets a tab when some editor rule for its type code names the "Grid"
                // editor.
                if (CheckTabNavigation(currEntity.EntityTypeCode, "Grid"))
                {

                    m_objEntityTabsheetList.Add(currEntity);
                }


                if (currEntity.EntityCollection != null)
                {
                    GetEntityForTabsheets(currEntity.EntityCollection);
                }
            }
        }

        private void LoadMultiTabControl()
        {
            TabPage objTab;
            int intImageIndex = 0;
            EntityTabPage objTabPage;
            
            // With no matching entities no TabControl is created and m_objTabControl stays null,
            // so LoadEntityOnTab does nothing.
            if (this.m_objEntityTabsheetList.Count > 0)
            {
                this.m_objTabControl = new TabControl();        // 5. instantiate the TabControl
                m_objTabControl.ImageList = new ImageList();
                m_objTabControl.Dock = DockStyle.Fill;

                // 6. add a handler for when a new tab is selected.
                this.m_objTabControl.SelectedIndexChanged += new System.EventHandler(m_objTabControl_SelectedIndexChanged);
                string strImageString;
                MultiIcon objMultiIcon;
                Image img;
                foreach (Entity objEntity in this.m_objEntityTabsheetList)
                {
                    objTab = new TabPage();        // 7. Instantiate a TabPage
                    // Every tab gets an EntityTabPage in Tag, because LoadEntityOnTab and
                    // RaisePluginEvents cast Tag back to it.
                    objTabPage = new EntityTabPage();
                    objTabPage.EntityTag = objEntity;
                    strImageString = objEntity.GetPropertyValue("Image16");
                    if (strImageString != Constants.EMPTY_STRING)
                    {
                        objMultiIcon = new MultiIcon(strImageString);
                        img = objMultiIcon.findIcon(MultiIcon.displayType.bit32).ToBitmap();
                        if (img != null)
                        {
                            m_objTabControl.ImageList.Images.Add(img);
                            // The counter only advances when an image is added, so tab image
                            // indices stay aligned with the ImageList. With images on tabs A and C
                            // but not on B, A gets 0, C gets 1, and B keeps no image.
                            objTab.ImageIndex = intImageIndex;
                            intImageIndex++;
                        }
                    }
                    objTab.Text = objEntity.GetPropertyValue(Constants.ENTITY_TYPE);
                    // 10. store the TabPageinto the TabControl

                    objTab.Tag = objTabPage;
                    m_objTabControl.TabPages.Add(objTab);        
                }
                this.Controls.Add(m_objTabControl);                    
            }
        }

        private void m_objTabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            TabPage m_objSelectedPage = m_objTabControl.SelectedTab;
            if (m_objSelectedPage != null)
            {
                // InActivate goes to the tab being left before Activate goes to the tab being
                // entered.
                RaisePluginEvents(m_intPreviousTabIndex, "InActivate");
                // A tab is loaded on its first visit. A tab whose editor did not load has no
                // controls, so loading is tried again on every visit.
                if (m_objSelectedPage.Controls.Count == 0)
                {
                    LoadEntityOnTab(m_objTabControl.SelectedIndex);
                }
                RaisePluginEvents(m_objTabControl.SelectedIndex, "Activate");
                // This must be updated last, because the next tab change sends InActivate to this
                // index.
                m_intPreviousTabIndex = m_objTabControl.SelectedIndex;
            }
        }

        private void LoadEntityOnTab(int intTabIndex)
        {
            // A missing tab control and an index outside the tab pages, including 0 when there are
            // no tabs, are ignored.
            if (m_objTabControl != null && intTabIndex > -1 && intTabIndex < m_objTabControl.TabPages.Count)
            {
                string strEventSubscribed;
                bool blnReturnValue;
                EntityTabPage objTabSelected = (EntityTabPage)m_objTabControl.TabPages[intTabIndex].Tag;
                Entity objNewEntity = objTabSelected.EntityTag;
                EditorRules objRule = new EditorRules();
                if (objNewEntity != null)
                {
                    // When no rule is found, objRule stays a default EditorRules, and its
                    // subscribed events are still read below. In that case the editor is not
                    // loaded and the tab stays empty.
                    blnReturnValue = m_objIRulesMgr.GetEditorRuleForEntity(objNewEntity.EntityTypeCode, Constants.STRING_DOUBLE_CLICK, m_objEditorRules.m_strSourceView, ref objRule);
                    if (blnReturnValue)
                    {
                        // LoadEntity may swap the reference. The view gets the returned entity,
                        // but the tab's EntityTag keeps the one it held before this call.
                        m_objIProjectMgr.LoadEntity(ref objNewEntity);
                        blnReturnValue = m_objIDocumentMgr.InvokeMultipleEditorView(m_objTabControl.TabPages[intTabIndex], objNewEntity, objRule);
                        if (blnReturnValue)
                        {
                            // objCurrentView is set only when the first control on the tab is an
                            // IView. Otherwise it keeps the view of a tab loaded earlier.
                            if (m_objTabControl.TabPages[intTabIndex].Controls.Count > 0 &&
                                m_objTabControl.TabPages[intTabIndex].Controls[0] is IView)
                                objCurrentView = (IView)m_objTabControl.TabPages[intTabIndex].Controls[0];
                        }
                    }
                    strEventSubscribed = objRule.m_strEventsSubscribed;
                    // The subscription list is replaced on each load of the tab, not merged with
                    // the old one.
                    if (strEventSubscribed != Constants.NULL_STRING)
                    {
                        objTabSelected.SubscribedEvents = new System.Collections.ArrayList();
                        // Entries are split on commas and not trimmed. "Activate,InActivate" gives
                        // two usable names, while "Activate, InActivate" stores " InActivate",
                        // which RaisePluginEvents will never match.
                        objTabSelected.SubscribedEvents.AddRange(strEventSubscribed.Split(','));
                        // A tab loaded from the tab change handler receives Activate here, and
                        // again from the handler once this returns.
                        RaisePluginEvents(intTabIndex, "Activate");
                    }
                }
            }
        }

        private void RaisePluginEvents(int intTagPageIndex, string strEvent)
        {
            EntityTabPage objTabSelected = (EntityTabPage)m_objTabControl.TabPages[intTagPageIndex].Tag;
            Entity objEntity =  objTabSelected.EntityTag;

            // An event is passed on only when the tab's subscription list holds that exact name,
            // compared case sensitively. A tab with no subscription list gets nothing.
            if (objEntity != null && objTabSelected.SubscribedEvents != null && objTabSelected.SubscribedEvents.Contains(strEvent))
            {
                AssingEventsToPlugin(objEntity, strEvent);
            }
        }

        /// <summary>
        /// This function is used to call the plugin function
        /// </summary>
        public void AssingEventsToPlugin(Entity objEntity, String strEventsSubscribed)
        {
            if (strEventsSubscribed != null)
            {
                //Calling the plugin editor activate function
                IPlugin objIPlugin = m_objIToolinfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin();
                // Nothing is sent when the container returns no plugin.
                if (objIPlugin != null)
                {
                    // The event name goes as the first argument and the second argument is always
                    // null here. Every tab's events go to the one plugin the container returns.
                    objIPlugin.EditorActivateHandler(strEventsSubscribed, null, objEntity);
                }
            }
        }

        public bool CheckTabNavigation(int intEntityType, string strEditor)
        {

            bool blnRetValue = false;
            ArrayList arrEditorRules = m_objIRulesMgr.GetEditorRules();
            for (var intCounter = 0; intCounter < arrEditorRules.Count; intCounter++)
            {
                // The first rule matching both the editor name and the type code ends the search,
                // so the order of the rules does not change the result.
                if (((EditorRules)arrEditorRules[intCounter]).m_strEditor == strEditor &&
                    ((EditorRules)arrEditorRules[intCounter]).m_intEntityTypeCode == intEntityType)
                {

                    blnRetValue = true;
                    break;
                }
            }

            return blnRetValue;
        }
        #endregion

        #region IView Members

        public void HandleContext(string strMenuItem)
        {
        }

        /// <summary>
        /// This function is used to find the given string in the grid
        /// </summary>
        public void Find(string strValue)
        {
            // The forwarding methods in this region work on the first control of the selected tab.
            // They act only when that control is an IGridEditor; otherwise they do nothing or
            // return null.
            TabPage m_objSelectedPage = m_objTabControl != null ? m_objTabControl.SelectedTab : null;
            IView objView = null;
            if (m_objSelectedPage != null && m_objSelectedPage.Controls.Count > 0)
            {
                objView = (IView)m_objSelectedPage.Controls[0];
                if (objView is IGridEditor)
                    objView.Find(strValue);
            }
        }

        /// <summary>
        /// Get the context of current position
        /// </summary>
        public EntityEventArgs GetContext()
        {
            EntityEventArgs objEntityEventArgs = null;
            TabPage m_objSelectedPage = m_objTabControl != null ? m_objTabControl.SelectedTab : null;
            IView objView = null;
            if (m_objSelectedPage != null && m_objSelectedPage.Controls.Count > 0)
            {
                objView = (IView)m_objSelectedPage.Controls[0];
                if (objView is IGridEditor)
                    objEntityEventArgs = objView.GetContext();
            }
            return objEntityEventArgs;
        }

        /// <summary>
        /// Returns parent entity.
        /// </summary>
        public Entity GetParentEntity()
        {
            Entity objEntity = null;
            TabPage m_objSelectedPage = m_objTabControl != null ? m_objTabControl.SelectedTab : null;
            IView objView = null;
            if (m_objSelectedPage != null && m_objSelectedPage.Controls.Count > 0)
            {
                objView = (IView)m_objSelectedPage.Controls[0];
                if (objView is IGridEditor)
                    objEntity = objView.GetParentEntity();
            }
            return objEntity;
        }

        /// <summary>
        /// This function is used to handle the menu items.
        /// </summary>
        public void HandleContextMenuItem(object Sender, MenuDetails objMenuDetails)
        {
            TabPage m_objSelectedPage = m_objTabControl != null ? m_objTabControl.SelectedTab : null;
            IView objView = null;
            if (m_objSelectedPage != null && m_objSelectedPage.Controls.Count > 0)
            {
                objView = (IView)m_objSelectedPage.Controls[0];
                if (objView is IGridEditor)
                    objView.HandleContextMenuItem(Sender, objMenuDetails);
            }
        }

        /// <summary>
        /// This function is used to rename the entity in the grid.
        /// </summary>
        /// <param name="objEntity">Entity to rename.</param>
        public void Rename(Entity objEntity)
        {
            TabPage m_objSelectedPage = m_objTabControl != null ? m_objTabControl.SelectedTab : null;
            IView objView = null;
            if (m_objSelectedPage != null && m_objSelectedPage.Controls.Count > 0)
            {
                objView = (IView)m_objSelectedPage.Controls[0];
                if (objView is IGridEditor)
                    objView.Rename(objEntity);
            }
        }

        /// <summary>
        /// This function is used to replace the value in grid
        /// </summary>
        public void Replace(string strOldValue, string strNewValue)
        {
            TabPage m_objSelectedPage = m_objTabControl != null ? m_objTabControl.SelectedTab : null;
            IView objView = null;
            if (m_objSelectedPage != null && m_objSelectedPage.Controls.Count > 0)
            {
                objView = (IView)m_objSelectedPage.Controls[0];
                if (objView is IGridEditor)
                    objView.Replace(strOldValue, strNewValue);
            }
        }

        public void SelectAll()
        {
            TabPage m_objSelectedPage = m_objTabControl != null ? m_objTabControl.SelectedTab : null;
            IView objView = null;
            if (m_objSelectedPage != null && m_objSelectedPage.Controls.Count > 0)
            {
                objView = (IView)m_objSelectedPage.Controls[0];
                if (objView is IGridEditor)
                    objView.SelectAll();
            }
        }

        public void Zoom(int iZoomFactor)
        {
        }

        public void ZoomIn()
        {
        }

        public void ZoomOut()
        {

        }

        public void EventHandler(object sender, EntityEventArgs args)
        {
        }

        public void Locate(EntityCollection objEntityCollection, Entity objParentEntity)
        {
            TabPage m_objSelectedPage = m_objTabControl != null ? m_objTabControl.SelectedTab : null;
            IView objView = null;
            if (m_objSelectedPage != null && m_objSelectedPage.Controls.Count > 0)
            {
                objView = (IView)m_objSelectedPage.Controls[0];
                if (objView is IGridEditor)
                    objView.Locate(objEntityCollection, objParentEntity);
            }
        }

        /// <summary>
        /// This function is used to Get the Bitmap
        /// </summary>
        public Bitmap GetBitMap()
        {
            Bitmap objBitMap = null;
            TabPage m_objSelectedPage = m_objTabControl != null ? m_objTabControl.SelectedTab : null;
            IView objView = null;
            if (m_objSelectedPage != null && m_objSelectedPage.Controls.Count > 0)
            {
                objView = (IView)m_objSelectedPage.Controls[0];
                if (objView is IGridEditor)
                    objBitMap = objView.GetBitMap();
            }
            return objBitMap;
        }

        /// <summary>
        /// This returns Constants.EMPTY_STRING when the selected tab has no grid editor.
        /// </summary>
        public string GetCurrentEvent()
        {
            TabPage m_objSelectedPage = m_objTabControl != null ? m_objTabControl.SelectedTab : null;
            var strCurrentEvent = Constants.EMPTY_STRING;
            IView objView = null;
            if (m_objSelectedPage != null && m_objSelectedPage.Controls.Count > 0)
            {
                objView = (IView)m_objSelectedPage.Controls[0];
                if (objView is IGridEditor)
                    strCurrentEvent = objView.GetCurrentEvent();
            }
            return strCurrentEvent;
        }

        public void SelectEntity(Entity objEntity, enmSelectInfoType enmInfoType)
        {
            TabPage m_objSelectedPage = m_objTabControl != null ? m_objTabControl.SelectedTab : null;
            IView objView = null;
            if (m_objSelectedPage != null && m_objSelectedPage.Controls.Count > 0)
            {
                // Unlike the other forwarding methods, this one passes the call to any view,
                // without checking for IGridEditor.
                objView = (IView)m_objSelectedPage.Controls[0];
                objView.SelectEntity(objEntity, enmInfoType);
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Text = "MultipleEditor";
        }

        #endregion
    }
}
