/*
 * Hosts a WPF planning editor inside a Windows Forms user control through an ElementHost and
 * exposes it to a host framework through the editor, view, manager, localization and handler
 * interfaces. The host is expected to call Localize first, which supplies the culture and resource
 * manager. Connect comes next and stores the edited entity, the infrastructure and its managers.
 * Initialize then builds the editor, configures the canvas from settings and rules, and registers
 * a shape type for each visible partition, image or connection child entity. Toolbar search,
 * window activation and closing, menu commands and Ctrl key shortcuts are then routed to the
 * canvas, a search helper and the framework event manager created during Initialize.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Resources;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using System.Windows.Input;
using System.Linq;
using System.Threading;
using System.Windows.Media;
using PlanningEditor;
using PlanningEditor.DrawLib;
using PlanningEditor.DrawLib.Globals;
using PlanningEditor.DrawLib.Globals.Serializers;
using PlanningEditor.FrameworkAdapter;

using ToolFramework;

namespace ToolFramework
{
    /// <summary>
    /// The attribute ties this control to the PlanningEditorAdaptor framework module. The
    /// parameterless constructor only builds the empty host, so nothing else here works until
    /// Localize, Connect and Initialize have run in that order.
    /// </summary>
    [FrameworkInfo(FrameworkModule = enmFrameworkModules.PlanningEditorAdaptor)]
    public class PlanningEditorAdaptor : System.Windows.Forms.UserControl, IPlanMonEditorX, IView, IMgr, ILocalizable, IHandler
    {
        #region declaration
        /// <summary>
        /// Created in Initialize and then used for the WPF control, the toolbar and the active
        /// canvas. It stays null until then, so toolbar search and property access fail if they are
        /// used earlier.
        /// </summary>
        private IPlanningEditor planningEditorHandler;
        /// <summary>
        /// The active canvas, taken from the handler in Initialize. Every use casts it to
        /// DrawingEditorCanvas, so the handler must return that type.
        /// </summary>
        private EditorCanvas editorCanvas;

        /// <summary>
        /// View name taken from the rule in Connect. It is passed to the search rules, the plugin
        /// defaults, SearchUtil and the event manager, so all of them work against the same view.
        /// </summary>
        private string sourceView = string.Empty;
        /// <summary>
        /// Action name used to pick the editor rule in InitializeEditorFeatures. It holds the
        /// double-click constant until Connect replaces it with the rule's action.
        /// </summary>
        private string strAction = Constants.STRING_DOUBLE_CLICK;
        /// <summary>
        /// Entity whose layout the editor shows. Its child collection supplies the shapes, its Id
        /// becomes the canvas ID and its LayoutSize sets the canvas size.
        /// </summary>
        private Entity editorEntity;
        /// <summary>
        /// Created in Initialize before any shape type is registered, because the AddDefault
        /// methods ask it for each entity's back brush.
        /// </summary>
        FrameworkEventManger frameworkEventManager;
        IToolInfrastructure frameworkToolInfrastructure;
        IRuleMgr frameworkRulesMgr;
        IProjectMgr frameworkProjectMgr;
        /// <summary>
        /// Set by Localize and used for every localized text here, including the ALL search filter
        /// and the messages shown when a search finds nothing.
        /// </summary>
        public ResourceManager frameworkRM;
        /// <summary>
        /// Set by Localize and used to parse size strings and to build the editor handler.
        /// </summary>
        public CultureInfo frameworkCulture;
        public IExceptionMgr frameworkExceptionMgr;
        public IEntityMgr frameworkEntityMgr;
        public IMemoryMgr memoryManager;
        /// <summary>
        /// Source name passed to the exception manager, so reported messages show where they came
        /// from.
        /// </summary>
        string fileName = "PlanningEditorAdaptor.cs";
        /// <summary>
        /// Replaced in Initialize by the plugin's defaults for this view and entity. Its
        /// connection, partition, image and z-order settings are then copied into the canvas and
        /// the shape arguments.
        /// </summary>
        PlanningEditorSettings planningEditorSetting = new PlanningEditorSettings();
        /// <summary>
        /// The adapters below are created near the end of Initialize and returned unchanged by the
        /// matching interface properties, which return null before then.
        /// </summary>
        IBirdsEyeView birdsEyeViewAdapter;
        IRuler rulerAdapter;
        private IToolBar toolBarAdapter;
        IInfoBar infoBarAdapter;
        IPoleDirection poleDirectionAdapter;
        ICanvas canvasAdapter;

        /// <summary>
        /// Whole-word search helper created in Initialize and shared with the canvas adapter. The
        /// suggestion list builds its own non-whole-word helper instead.
        /// </summary>
        public SearchUtil searchUtil;
        IPlugin frameworkPlugin;

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// WinForms host whose Child becomes the WPF editor control in Initialize.
        /// </summary>
        private System.Windows.Forms.Integration.ElementHost planningEditorElementHost;
        private PlanningEditorControl planningEditorControl;
        #endregion

        /// <summary>
        /// Menu name of the last handled context menu item, returned by GetCurrentEvent.
        /// </summary>
        internal string strLastEvent = string.Empty;

        #region Constructors
        public PlanningEditorAdaptor()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Subscribed in Initialize. It searches for the toolbar text box's current Text, so an
        /// empty box does nothing.
        /// </summary>
        private void btnSearch_Click(object sender, RoutedEventArgs e)
        {
            Search(this.planningEditorHandler.GetToolBarControl().txtSearch.Text);
        }

        /// <summary>
        /// Subscribed in Initialize to the toolbar search box. Return runs a search with the box's
        /// searchText(). Up and Down go to the box's own keyevnt and are marked handled, so the
        /// keys stop there. Any other key, Return included, refreshes the suggestion list from the
        /// box's current text.
        /// </summary>
        private void txtSearch_KeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            AutofillTextBox txt = sender as AutofillTextBox;
            // Only an AutofillTextBox sender is handled; anything else leaves the event untouched.
            if (txt == null)
            {
                return;
            }
            if (e.Key == System.Windows.Input.Key.Return)
            {
                string text = txt.searchText();
                Search(text);
            }
            // This check is separate from the Return check, so after Return has searched, the else
            // branch still refreshes the suggestions.
            if (e.Key == System.Windows.Input.Key.Down || e.Key == System.Windows.Input.Key.Up)
            {
                txt.keyevnt(e.Key);
                e.Handled = true;
            }
            else
            {
                if (((AutofillTextBox)sender).Text != null)
                {
                    IList<string> list = this.AutoFillSearchContent(((AutofillTextBox)sender).Text);
                    txt.FillContents = list;
                    txt.TextChanged();
                }
            }
        }

        private void txtSearch_TextChanged(object sender, RoutedEventArgs e)
        {
            IList<string> list = this.AutoFillSearchContent(((System.Windows.Controls.TextBox)sender).Text);
            System.Windows.Forms.MessageBox.Show(list.ToString());
        }

        /// <summary>
        /// Builds the suggestion texts for the search box. The type filter comes from the search-by
        /// combo: a selected ShapeType gives its TypeName, and a selected string is used as is,
        /// except that the localized ALL text gets a "~" prefix. For example, if ALL reads "All",
        /// the filter becomes "~All". Blank input returns null instead of an empty list. Each
        /// matched id is looked up in the editor entity's collection and shown by its search-rule
        /// property, or by Name.
        /// </summary>
        private IList<string> AutoFillSearchContent(string searchString)
        {
            IList<string> list = new List<string>();
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return null;
            }


            // This first value is replaced in both branches below, so only the combo selection
            // decides the filter.
            string entityTypeNameFilter = frameworkRM.GetString("ALL");
            ShapeType currentType = this.planningEditorHandler.GetToolBarControl().cmbSearchBy.SelectedItem as ShapeType;

            if (currentType != null)
            {
                entityTypeNameFilter = currentType.TypeName;
            }
            else
            {
                entityTypeNameFilter = this.planningEditorHandler.GetToolBarControl().cmbSearchBy.SelectedItem as string;
                if (entityTypeNameFilter == frameworkRM.GetString("ALL"))
                {
                    entityTypeNameFilter = "~" + entityTypeNameFilter;
                }
            }
            // A separate helper with AllowWholeWord false, so suggestions include partial matches
            // that the whole-word searchUtil field would skip.
            SearchUtil searchUtilObj = new SearchUtil(this.frameworkToolInfrastructure, this.frameworkRM, this.sourceView) { AllowWholeWord = false };
            IList<string> resultEntityIds = searchUtilObj.Search(searchString, entityTypeNameFilter, this.editorEntity);

            EntityCollection entityCollection = this.editorEntity.EntityCollection;
            foreach (string entityId in resultEntityIds)
            {
                Entity entity = entityCollection.GetEntity(entityId, true);
                // The search rule for the entity's type, this view and a CustomWindow names the
                // property whose value is shown; without a rule or property name, Name is used.
                SearchRule rule = this.frameworkRulesMgr.GetSearchRule(entity.EntityTypeCode, sourceView, enmWindowType.CustomWindow);
                if (rule != null && !string.IsNullOrEmpty(rule.m_strPropertyName))
                {
                    list.Add(entity.GetPropertyValue(rule.m_strPropertyName));
                }
                else
                    list.Add(entity.GetPropertyValue("Name"));
            }
            return list;

        }

        /// <summary>
        /// Runs a toolbar search. It builds the filter the same way as AutoFillSearchContent,
        /// searches with the whole-word helper and asks the canvas to locate the matching ids. When
        /// nothing is located, the canvas adapter's SupressSearchFailedMsgBox flag decides what
        /// happens: either a SearchFailed event is fired together with a Display-type report, or
        /// the failure is only logged. Blank input returns before any lookup.
        /// </summary>
        private void Search(string searchString)
        {
            string strApiName = "Search";
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return;
            }

            string entityTypeNameFilter = frameworkRM.GetString("ALL");
            ShapeType currentType = this.planningEditorHandler.GetToolBarControl().cmbSearchBy.SelectedItem as ShapeType;

            if (currentType != null)
            {
                entityTypeNameFilter = currentType.TypeName;
            }
            else
            {
                entityTypeNameFilter = this.planningEditorHandler.GetToolBarControl().cmbSearchBy.SelectedItem as string;
                if (entityTypeNameFilter == frameworkRM.GetString("ALL"))
                {
                    entityTypeNameFilter = "~" + entityTypeNameFilter;
                }
            }

            IList<string> resultEntityIds = this.searchUtil.Search(searchString, entityTypeNameFilter, this.editorEntity);
            // Locate reports whether any id was found on the canvas, and that result alone decides
            // whether the not-found handling runs.
            bool found = ((DrawingEditorCanvas)this.editorCanvas).Locate(resultEntityIds, true);
            if (!found)
            {
                if(this.canvasAdapter.SupressSearchFailedMsgBox)
                {
                    ((CanvasAdapter)this.canvasAdapter).FireSearchFailed(this, new SearchErrorMsgEventArgs(this, frameworkRM.GetString("SEARCH_STRING_NOT_FOUND"), frameworkRM.GetString("ENTER_DIFF_SEARCH_STRING")));
                    this.frameworkExceptionMgr.HandleInfo(this.fileName, strApiName, this.frameworkRM.GetString("SEARCH_STRING_NOT_FOUND"), enmExceptionType.Display, this.frameworkRM.GetString("ENTER_DIFF_SEARCH_STRING"));
                }
                else
                {
                    this.frameworkExceptionMgr.HandleInfo(this.fileName, strApiName, this.frameworkRM.GetString("SEARCH_STRING_NOT_FOUND"), enmExceptionType.Log, this.frameworkRM.GetString("ENTER_DIFF_SEARCH_STRING"));
                }
            }

        }

        /// <summary>
        /// Public search used by other framework code. A blank filter becomes "~" plus the
        /// localized ALL text, and allowWholeWord chooses CaseSensetiveWholeWord over
        /// CaseInsensitive. For example, Search("Pump", null, false) searches every type without
        /// regard to case. The found entities' Id values are passed to the canvas to locate. The
        /// entities are returned even when none could be located, which is only logged; blank input
        /// returns null.
        /// </summary>
        public IList<Entity> Search(string searchString, string entityTypeNameFilter, bool allowWholeWord)
        {

            string strApiName = "Search";
            if (string.IsNullOrWhiteSpace(searchString))
            {
                return null;
            }

            string currentType = frameworkRM.GetString("ALL");
            if (!string.IsNullOrWhiteSpace(entityTypeNameFilter))
            {
                currentType = entityTypeNameFilter;
            }
            else
            {
                currentType = "~" + currentType;
            }

            IList<Entity> resultEntities = this.searchUtil.Search(searchString, currentType, this.editorEntity, (allowWholeWord) ? SearchOption.CaseSensetiveWholeWord : SearchOption.CaseInsensitive);
            IList<string> entityIds = new List<string>();
            resultEntities.ToList().ForEach((i) => entityIds.Add(i.GetPropertyValue("Id")));
            bool found = ((DrawingEditorCanvas)this.editorCanvas).Locate(entityIds, true);

            if (!found)
            {
                this.frameworkExceptionMgr.HandleInfo(this.fileName, strApiName, this.frameworkRM.GetString("SEARCH_STRING_NOT_FOUND"), enmExceptionType.Log, this.frameworkRM.GetString("ENTER_DIFF_SEARCH_STRING"));
            }

            return resultEntities;

        }


        /// <summary>
        /// Returns the visible child entities of one graphical category. The child collection is
        /// fetched by the given entity's type code. An item is kept when the rules manager's
        /// Category value for its type equals the category's numeric value as text, and its
        /// IsOnVisibleRegion property is true. Any exception is reported, and the items matched up
        /// to that point are returned.
        /// </summary>
        private IList<Entity> GetEntitiesByCategory(Entity entity, GraphicalEntityCode graphicalCode)
        {
            ArrayList entityCollection = this.frameworkToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr().GetChildCollection(entity.EntityTypeCode.ToString());
            IList<Entity> matchedEntities = new List<Entity>();
            try
            {
                for (int index = 0; index < entityCollection.Count; index++)
                {
                    string strCategory = frameworkRulesMgr.GetPropertyValue(((Entity)entityCollection[index]).EntityTypeCode, "Category");
                    // Types without a Category rule never match any category.
                    if (string.IsNullOrEmpty(strCategory))
                        continue;

                    // Parsing the enum's own name gives back its value, so this compares Category
                    // with that integer as a decimal string. For example, a code with value 3
                    // matches a Category of "3".
                    if (strCategory == ((int)Enum.Parse(typeof(GraphicalEntityCode), graphicalCode.ToString())).ToString())
                    {
                        // A missing IsOnVisibleRegion value excludes the entity. Text that is not
                        // a boolean makes Convert.ToBoolean throw, which ends the whole scan
                        // through the catch below.
                        if (((Entity)entityCollection[index]).GetPropertyValue("IsOnVisibleRegion") != null && Convert.ToBoolean(((Entity)entityCollection[index]).GetPropertyValue("IsOnVisibleRegion")))
                        {
                            matchedEntities.Add((Entity)entityCollection[index]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                frameworkExceptionMgr.HandleInfo("FrameworkEventManager.cs", "GetEnitiesByCategory", "Err: " + ex.Message, enmExceptionType.Display, "Help");
            }
            return matchedEntities;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Reads the editor entity's LayoutSize, parses it with the culture-aware helper and
        /// applies it to the canvas. Initialize calls it after the editor control is initialized. A
        /// bad or missing value is reported, and the canvas keeps its current size.
        /// </summary>
        void InitializeCanvasSize()
        {
            try
            {
                string propertyValue = this.editorEntity.GetPropertyValue("LayoutSize");
                Size size = Helper.CultureInvariantSizeParse(propertyValue, this.frameworkCulture);
                this.SetEditorCanvasSize(size.Width, size.Height);
            }
            catch (Exception ex)
            {
                frameworkExceptionMgr.HandleInfo(fileName, "InitializeCanvasSize", "Err: " + ex.Message, enmExceptionType.Display, "Help");
            }
        }
        private void EditorControl_DragDrop(object sender, System.Windows.DragEventArgs e)
        {
            if (e.Data.GetData(System.Windows.Forms.DataFormats.Text).ToString().IndexOf(":") != -1)
            {
                string strEntityTypeCode = e.Data.GetData(System.Windows.Forms.DataFormats.Text).ToString().Split(':')[0];
                string strEntityGUID = e.Data.GetData(System.Windows.Forms.DataFormats.Text).ToString().Split(':')[1];
            }
            else
            {
                String strName = e.Data.GetData(System.Windows.Forms.DataFormats.Text).ToString();
            }
        }
        #endregion

        #region IPlanMonEditorX Members

        /// <summary>
        /// Builds the editor after Connect and Localize, in a fixed order. It loads the settings,
        /// creates the handler, control and canvas, applies the settings and rule features, creates
        /// the event manager, registers shape types, initializes the control and sizes the canvas.
        /// After that it creates the search helper and adapters, hooks the parent and context menu
        /// events, and lets the plugin attach its events. It returns true; exceptions from these
        /// steps are not caught here.
        /// </summary>
        public bool Initialize()
        {
            // Settings must be loaded first because their values are copied into the canvas below
            // and read later when shapes are built.
            this.planningEditorSetting = this.frameworkPlugin.InitializePlanningEditorDefaults(this.sourceView, this.editorEntity);

            // Uses the culture and resource manager set by Localize.
            planningEditorHandler = new PlanningEditorHandler(this.frameworkCulture, this.frameworkRM);
            this.planningEditorControl = planningEditorHandler.GetPlanningEditorControl();
            this.planningEditorElementHost.Child = this.planningEditorControl;
            ((UIElement)this.planningEditorHandler.GetToolBarControl().txtSearch).KeyUp += new System.Windows.Input.KeyEventHandler(txtSearch_KeyUp);
            this.planningEditorHandler.GetToolBarControl().btnSearch.Click += new RoutedEventHandler(btnSearch_Click);
            editorCanvas = planningEditorHandler.GetActiveEditorCanvas();
            ((DrawingEditorCanvas)editorCanvas).CanvasID = editorEntity.GetPropertyValue("Id");
            ((DrawingEditorCanvas)editorCanvas).AutoConnect.DeviceBoundary = this.planningEditorSetting.ConnectionSettings.DeviceBoundary;
            ((DrawingEditorCanvas)editorCanvas).AutoConnect.OffsetBetweenLines = this.planningEditorSetting.ConnectionSettings.OffsetBetweenLines;
            ((DrawingEditorCanvas)editorCanvas).EnableZOrderSetting = planningEditorSetting.EnableZOrderSetting;
            ((DrawingEditorCanvas)editorCanvas).ZOrderList = planningEditorSetting.ZOrderList;

            // Rule features are applied to the canvas before any shape type is registered.
            InitializeEditorFeatures();
            // Must exist before the three registration loops, because each AddDefault method calls
            // its GetBackBrush.
            this.frameworkEventManager = new FrameworkEventManger(this.editorEntity, this.frameworkToolInfrastructure, this.planningEditorHandler, this.sourceView, this.frameworkCulture, this.frameworkRM, this.planningEditorSetting);
            // Partitions, image shapes and connections are registered in turn. Each visible child
            // entity adds one ShapeType keyed by its type code.
            IList<Entity> entities = GetEntitiesByCategory(this.editorEntity, GraphicalEntityCode.Partition);
            foreach (Entity entity in entities)
            {
                AddDefaultPartitionDetails(entity);
            }
            IList<Entity> imageEntities = GetEntitiesByCategory(this.editorEntity, GraphicalEntityCode.ImageShape);
            foreach (Entity entity in imageEntities)
            {
                AddDefaultShapeDetails(entity);
            }
            IList<Entity> connectionEntities = GetEntitiesByCategory(this.editorEntity, GraphicalEntityCode.Connection);
            foreach (Entity entity in connectionEntities)
            {
                AddDefaultConnectionShapeDetails(entity);
            }
            
            // The control is initialized only after all shape types are on the canvas.
            this.planningEditorControl.Initialize();

            InitializeCanvasSize();

            // The polyline button is hidden whatever the rule features say.
            this.planningEditorHandler.GetToolBarControl().btnPolyline.Visibility = Visibility.Collapsed;

            // Gives the event manager a reference back to this view.
            this.frameworkEventManager.viewObject = this;
            this.searchUtil = new SearchUtil(this.frameworkToolInfrastructure, this.frameworkRM, this.sourceView) { AllowWholeWord = true };
            birdsEyeViewAdapter = new BirdsEyeViewAdapter(this.planningEditorHandler);
            rulerAdapter = new RulerAdapter(this.planningEditorHandler);
            toolBarAdapter = new ToolbarAdapter(this.planningEditorHandler);
            infoBarAdapter = new InfobarAdapter(this.planningEditorHandler);
            poleDirectionAdapter = new PoleDirectionAdapter(this.planningEditorHandler);
            // The canvas adapter shares the handler, the event manager and the whole-word search
            // helper, so its searches behave like toolbar searches.
            canvasAdapter = new CanvasAdapter(this.planningEditorHandler, this.frameworkToolInfrastructure, this.frameworkEventManager, this.searchUtil);

            // Window activation and closing events are wired later, when this control is placed in
            // a CustomWindow.
            this.ParentChanged += new EventHandler(PlanningEditorAdaptor_ParentChanged);
            ((DrawingEditorCanvas)this.editorCanvas).GetContextMenuItemSource += new ContextMenuItemSource(((CanvasAdapter)canvasAdapter).ContextMenuUpdateActionHandler);

            // Runs after every adapter field is set, so the plugin sees working Canvas, ToolBar
            // and similar properties on this view.
            this.frameworkPlugin.InitializePlanningEditorEvents(this, this.sourceView, this.editorEntity);
            // Editor objects are created last, once the canvas, shape types and adapters are
            // ready.
            this.frameworkEventManager.CreateEditorObjects();
            return true;
        }

        /// <summary>
        /// Closing the window tears the editor down. If the editor was already deactivated, the
        /// call returns false and does nothing.
        /// </summary>
        void PlanningEditorAdaptor_EditorClosing(string strEventName, string strWindowName, object objEntity)
        {
            Uninitialize();
        }

        /// <summary>
        /// Detaches the context menu handler and uninitializes the event manager and the handler.
        /// It returns false without doing anything when it has already run, and true otherwise.
        /// EditorActivate clears the flag, so deactivating and reactivating repeats this pair.
        /// </summary>
        public bool Uninitialize()
        {
            if (this.uninitializeDone)
                return false;
            DrawingEditorCanvas drawingEditorCanvas = (DrawingEditorCanvas)editorCanvas;
            // C# delegates compare by target and method, so this new delegate removes the one
            // added in Initialize or EditorActivate.
            drawingEditorCanvas.GetContextMenuItemSource -= new ContextMenuItemSource(((CanvasAdapter)canvasAdapter).ContextMenuUpdateActionHandler);
            this.frameworkEventManager.UnInitialize();
            this.planningEditorHandler.UnInitialize();
            this.uninitializeDone = true;
            return true;
        }

        /// <summary>
        /// Turns on canvas features named in the editor rule for this entity type, action and view.
        /// The rule gives a comma-separated list matched in lower case, and unknown names are
        /// ignored. Names are not trimmed, so in "allowSearch, allowExport" only the first matches,
        /// because the second is " allowexport". An empty list changes nothing at all. A non-empty
        /// list first forces AllowGroup and AllowAutoConnection off, and every other flag is only
        /// ever set to true.
        /// </summary>
        private void InitializeEditorFeatures()
        {
            EditorRules editorRules = new EditorRules();
            frameworkRulesMgr.GetEditorRuleForEntity(this.editorEntity.EntityTypeCode, this.strAction, this.sourceView, ref editorRules);
            if (!string.IsNullOrEmpty(editorRules.m_strFeatures))
            {
                string[] strFeatureArray = editorRules.m_strFeatures.Split(',');
                // Starting at -1 with a pre-increment makes the first pass read index 0 and stops
                // after the last element.
                int cnt = -1;
                ((DrawingEditorCanvas)this.editorCanvas).AllowGroup = false;
                ((DrawingEditorCanvas)this.editorCanvas).AllowAutoConnection = false;
                while (++cnt < strFeatureArray.Length)
                {
                    switch (strFeatureArray[cnt].ToLower())
                    {
                        case "allowdragdrop":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowDragDrop = true;
                            break;
                        case "allownewconnections":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowNewConnections = true;
                            break;
                        case "allowcanvasedit":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowCanvasEdit = true;
                            break;
                        case "allowcanvasfreeze":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowCanvasFreeze = true;
                            break;
                        case "allowsearch":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowSearch = true;
                            break;
                        case "allowdxf":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowDXF = true;
                            break;
                        case "alloweditornavigation":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowEditorNavigation = true;
                            break;
                        case "allowexport":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowExport = true;
                            break;
                        case "allowtoolbar":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowToolbar = true;
                            break;
                        case "allowoverlapping":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowOverlapping = true;
                            break;
                        case "allowpartitionshapelinking":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowPartitionShapeLinking = true;
                            break;
                        case "allowshowvalue":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowShowValue = true;
                            break;
                        case "allowpropertyediting":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowPropertyEditing = true;
                            break;
                        case "allowstatecolor":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowStateColor = true;
                            break;
                        case "allowgroup":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowGroup = true;
                            break;
                        case "allowautoconnection":
                            ((DrawingEditorCanvas)this.editorCanvas).AllowAutoConnection = true;
                            break;

                    }
                }
            }
        }

        /// <summary>
        /// True after Uninitialize has run; EditorActivate sets it back to false so the next
        /// deactivation tears down again.
        /// </summary>
        private bool uninitializeDone = false;
        /// <summary>
        /// Runs on every parent change. When the new parent is a CustomWindow, the three window
        /// handlers are subscribed to it once.
        /// </summary>
        private void PlanningEditorAdaptor_ParentChanged(object sender, EventArgs e)
        {
            CustomWindow window = this.Parent as CustomWindow;
            if (window == null)
                return;
            window.EditorInActivate -= new EditorActivateHandler(PlanningEditorAdaptor_EditorInActivate);
            window.EditorActivate -= new EditorActivateHandler(PlanningEditorAdaptor_EditorActivate);
            window.EditorClosing -= new EditorActivateHandler(PlanningEditorAdaptor_EditorClosing);
            window.EditorInActivate += new EditorActivateHandler(PlanningEditorAdaptor_EditorInActivate);
            window.EditorActivate += new EditorActivateHandler(PlanningEditorAdaptor_EditorActivate);
            window.EditorClosing += new EditorActivateHandler(PlanningEditorAdaptor_EditorClosing);
        }

        /// <summary>
        /// Reinitializes the event manager with false and clears the teardown flag. The context
        /// menu handler is added again only while the canvas has none, so an activation without a
        /// prior deactivation does not attach it twice.
        /// </summary>
        void PlanningEditorAdaptor_EditorActivate(string strEventName, string strWindowName, object objEntity)
        {
            this.frameworkEventManager.Initialize(false);
            uninitializeDone = false;
            if (((DrawingEditorCanvas)this.editorCanvas).GetContextMenuItemSource == null)
            {
                DrawingEditorCanvas drawingEditorCanvas = (DrawingEditorCanvas)editorCanvas;
                drawingEditorCanvas.GetContextMenuItemSource += new ContextMenuItemSource(((CanvasAdapter)canvasAdapter).ContextMenuUpdateActionHandler);
            }
        }

        /// <summary>
        /// Deactivating the window runs the same teardown as closing.
        /// </summary>
        void PlanningEditorAdaptor_EditorInActivate(string strEventName, string strWindowName, object objEntity)
        {
            Uninitialize();
        }

        /// <summary>
        /// Applies the given width and height as the canvas Size.
        /// </summary>
        internal void SetEditorCanvasSize(double width, double height)
        {
            ((DrawingEditorCanvas)editorCanvas).Size = new System.Windows.Size(width, height);
        }

        /// <summary>
        /// Registers a partition type built from the entity's properties. One ShapeType with
        /// rectangle, ellipse, polyline, polygon and text kinds all share one DrawingParams, so the
        /// colors and font apply to every kind. Any exception, for example when building a Uri from
        /// the Image32 value, is reported and the type is left unregistered.
        /// </summary>
        private void AddDefaultPartitionDetails(Entity entity)
        {
            try
            {
                string entityResxKey = this.frameworkEntityMgr.GetEntityResxKey(entity.EntityTypeCode.ToString());
                ShapeType defaultShape = new ShapeType
                {
                    TypeID = entity.EntityTypeCode.ToString(),
                    TypeName = entity.GetPropertyValue(Constants.ENTITY_TYPE),
                    DisplayName = frameworkRM.GetString(entityResxKey)
                };
                // This caption sits at the bottom left and is used by the rectangle and the
                // polygon. The next one is the same except that it uses the area-caption position
                // and goes to the ellipse.
                Caption caption = new Caption
                {
                    Text = defaultShape.DisplayName,
                    AllowBorder = true,
                    ImageIconSource = new Uri(entity.GetPropertyValue("Image32"), UriKind.RelativeOrAbsolute),
                    ImageIconVisiblity = true,
                    Position = InfoPosition.BottomLeft,
                    TrimDisplayText = false,
                    Visible = this.planningEditorSetting.PartitionSettings.AllowCaption
                };
                Caption areaCaption = new Caption
                {
                    Text = defaultShape.DisplayName,
                    AllowBorder = true,
                    ImageIconSource = new Uri(entity.GetPropertyValue("Image32"), UriKind.RelativeOrAbsolute),
                    ImageIconVisiblity = true,
                    Position = InfoPosition.AreaCaption,
                    TrimDisplayText = false,
                    Visible = this.planningEditorSetting.PartitionSettings.AllowCaption
                };
                DrawingParams drawingParams = new DrawingParams();
                string bodyColor = entity.GetPropertyValue("BodyColor");
                string bodyForeColor = entity.GetPropertyValue("BodyTextColor");
                string bodyFontName = entity.GetPropertyValue("BodyFontName");
                // The border color is read from the BodyColor property.
                string borderColor = entity.GetPropertyValue("BodyColor");
                string toolTip = entity.GetPropertyValue("ToolTip");
                string strSize = entity.GetPropertyValue("Size");
                // The default of 50 by 100 is kept when Size is blank or fails with a
                // FormatException; other parse errors reach the outer catch.
                Size size = new Size(50, 100);
                if (!string.IsNullOrWhiteSpace(strSize))
                {
                    try
                    {
                        size = Helper.CultureInvariantSizeParse(strSize, frameworkCulture);
                    }
                    catch (FormatException)
                    {
                    }

                }
                // The back brush comes from the event manager with 0.3 as its argument. A null
                // result leaves the DrawingParams default in place.
                Brush back = this.frameworkEventManager.GetBackBrush(entity, 0.3);
                if (back != null)
                {
                    drawingParams.BackBrush = back;
                }
                if (!string.IsNullOrWhiteSpace(bodyForeColor))
                {
                    try
                    {
                        // ColorConverter takes color names or hex forms such as "#FF0000". Bad
                        // text throws a FormatException, which is swallowed so the brush keeps its
                        // default.
                        Color foreColor = (Color)ColorConverter.ConvertFromString(bodyForeColor);
                        drawingParams.ForeBrush = new SolidColorBrush(foreColor);
                    }
                    catch (FormatException)
                    {
                    }
                }
                if (!string.IsNullOrWhiteSpace(borderColor))
                {
                    try
                    {
                        Color borderBrushColor = (Color)ColorConverter.ConvertFromString(borderColor);
                        drawingParams.BorderBrush = new SolidColorBrush(borderBrushColor);
                    }
                    catch (FormatException)
                    {
                    }
                }
                if (!string.IsNullOrWhiteSpace(bodyFontName))
                {
                    drawingParams.TextFont = new System.Windows.Media.FontFamily(bodyFontName);
                }
                // Rectangle partitions cannot take connections. Their area info is shown when
                // AllowAreaDisplay is set, and their size comes from the parsed Size.
                RectShapeArgs rectShapeArgs = new RectShapeArgs(null)
                {
                    DrawingArgs = drawingParams,
                    Caption = caption,
                    AllowConnection = false,
                    AdditionalInfo = { Position = InfoPosition.Partition, Visible = this.planningEditorSetting.PartitionSettings.AllowAreaDisplay },
                    ToolTip = toolTip,
                    AllowCloseFromUI = planningEditorSetting.PartitionSettings.AllowClose,
                    Width = size.Width,
                    Height = size.Height

                };
                defaultShape.SupportedShapes.Add(ShapeKind.RECTANGLE, rectShapeArgs);

                EllipseShapeArgs ellipseShapeArgs = new EllipseShapeArgs(null)
                {
                    DrawingArgs =
                        drawingParams,
                    Caption = areaCaption,
                    AllowConnection = false,
                    AdditionalInfo =
                    {
                        Position =
                            InfoPosition.Partition,
                        Visible =
                            this.planningEditorSetting.PartitionSettings.AllowAreaDisplay
                    },
                    ToolTip = toolTip,
                    AllowCloseFromUI = planningEditorSetting.ImageSettings.AllowClose,
                    Width = size.Width,
                    Height = size.Height
                };
                defaultShape.SupportedShapes.Add(ShapeKind.ELLIPSE, ellipseShapeArgs);
                // The polyline kind hides both its caption and its extra info, and gets no size.
                PolylineShapeArgs polylineTypeShapeArgs = new PolylineShapeArgs(null)
                {
                    DrawingArgs = drawingParams,
                    Caption =
                       { Visible = false },
                    AdditionalInfo =
                    {
                        Visible =
                            false
                    },
                    ToolTip = toolTip,

                };
                defaultShape.SupportedShapes.Add(ShapeKind.POLYLINE, polylineTypeShapeArgs);
                // The polygon can be moved and gets no width or height. Its area info position is
                // NotAllowed, while its visibility still follows AllowAreaDisplay.
                PolygonShapeArgs polygonShapeArgs = new PolygonShapeArgs(null)
                {
                    DrawingArgs = drawingParams,
                    Caption = caption,
                    AdditionalInfo =
                    {
                        Position = InfoPosition.NotAllowed,
                        Visible =
                            this.planningEditorSetting.PartitionSettings.AllowAreaDisplay
                    },
                    AllowMove = true,
                    ToolTip = toolTip
                };
                defaultShape.SupportedShapes.Add(ShapeKind.POLYGON, polygonShapeArgs);

                // Text layout is kept on the entity as serialized TextParams bytes. When they are
                // absent, defaults are built with the body font, size 12, the invariant culture,
                // the shared brushes and the parsed size. These are written back to the entity so
                // that later reads deserialize the same values.
                byte[] textParamBytes = entity.GetPropertyValueAsObject<byte[]>("TextParams");
                TextDrawingParams txtBoxTextDetails1;
                if (textParamBytes == null)
                {
                    //If params are null then initialize the default values
                    txtBoxTextDetails1 = new TextDrawingParams(bodyFontName, System.Windows.FontStyles.Normal, System.Windows.FontWeights.Normal, System.Windows.FontStretches.Normal,
                            System.Windows.FlowDirection.LeftToRight, 12, CultureInfo.InvariantCulture, drawingParams.ForeBrush, drawingParams.BackBrush, drawingParams.BorderBrush, false, drawingParams.BorderThickness, 0, size.Width, size.Height);
                    byte[] textDrawingParamsBytes = TextDrawingParamsSerializer.SerializeToByteArray(txtBoxTextDetails1);
                    entity.SetPropertyValueAsObject("TextParams", textDrawingParamsBytes);
                }
                else
                {
                    txtBoxTextDetails1 = TextDrawingParamsSerializer.Deserialize(textParamBytes);
                }

                string txtBoxText = entity.GetPropertyValue("Text");
                // The text kind can be moved, rotated, scaled and resized. Its font, border,
                // culture, width and height come from the text params, not from the shared
                // DrawingParams font.
                TextShapeArgs textShapeArgs = new TextShapeArgs(null)
                {
                    DrawingArgs = drawingParams,
                    Caption =
                       { Visible = false },
                    AdditionalInfo =
                    {
                        Visible =
                            false
                    },
                    AllowMove = true,
                    AllowRotate = true,
                    AllowScale = true,
                    AllowResize = true,
                    ToolTip = toolTip,
                    Text = txtBoxText,
                    FontFamilyName = txtBoxTextDetails1.FontFamily,
                    FontSize = txtBoxTextDetails1.FontSize,
                    FontStrech = txtBoxTextDetails1.FontStrech,
                    FontStyle = txtBoxTextDetails1.FontStyle,
                    FontWeight = txtBoxTextDetails1.FontWeight,
                    AllowBorder = txtBoxTextDetails1.AllowBorder,
                    CultureInfo = txtBoxTextDetails1.CultureInfo,
                    Width = txtBoxTextDetails1.MaxWidth,
                    Height = txtBoxTextDetails1.MaxHeight

                };
                defaultShape.SupportedShapes.Add(ShapeKind.TEXT, textShapeArgs);
                ((DrawingEditorCanvas)this.editorCanvas).ShapeTypesSupported.Add(defaultShape.TypeID, defaultShape);
            }
            catch (Exception ex)
            {
                this.frameworkExceptionMgr.HandleInfo(this.fileName, "AddDefaultPartitionDetails", "Err: " + ex.Message, enmExceptionType.Display, "Help");
            }
        }



        /// <summary>
        /// Registers an image type with a single IMAGE kind drawn from the entity's EntityImage.
        /// Image shapes accept connections but cannot be resized or rotated. Scaling, closing and
        /// captions follow the image settings, and the top-left caption has no icon or border. Any
        /// exception is reported and the type is not registered.
        /// </summary>
        private void AddDefaultShapeDetails(Entity entity)
        {
            try
            {
                string entityResxKey = this.frameworkEntityMgr.GetEntityResxKey(entity.EntityTypeCode.ToString());
                ShapeType defaultShape = new ShapeType
                {
                    TypeID = entity.EntityTypeCode.ToString(),
                    TypeName = entity.GetPropertyValue(Constants.ENTITY_TYPE),
                    DisplayName = frameworkRM.GetString(entityResxKey)
                };
                Caption caption = new Caption
                {
                    Text = defaultShape.DisplayName,
                    AllowBorder = false,
                    ImageIconSource = new Uri(entity.GetPropertyValue("Image32"), UriKind.RelativeOrAbsolute),
                    ImageIconVisiblity = false,
                    Position = InfoPosition.TopLeft,
                    TrimDisplayText = false,
                    Visible = this.planningEditorSetting.ImageSettings.AllowCaption
                };


                DrawingParams drawingParams = new DrawingParams();
                string bodyColor = entity.GetPropertyValue("BodyColor");
                string bodyTextColor = entity.GetPropertyValue("BodyTextColor");
                string bodyFontName = entity.GetPropertyValue("BodyFontName");
                string borderColor = entity.GetPropertyValue("BodyColor");
                string toolTip = entity.GetPropertyValue("ToolTip");

                // The colors and font are handled exactly as for partitions: bad color text is
                // ignored, and the border uses BodyColor.
                Brush back = this.frameworkEventManager.GetBackBrush(entity, 0.3);
                if (back != null)
                {
                    drawingParams.BackBrush = back;
                }
                if (!string.IsNullOrWhiteSpace(bodyTextColor))
                {
                    try
                    {
                        Color foreColor = (Color)ColorConverter.ConvertFromString(bodyTextColor);
                        drawingParams.ForeBrush = new SolidColorBrush(foreColor);
                    }
                    catch (FormatException)
                    {
                    }
                }
                if (!string.IsNullOrWhiteSpace(borderColor))
                {
                    try
                    {
                        Color borderBrushColor = (Color)ColorConverter.ConvertFromString(borderColor);
                        drawingParams.BorderBrush = new SolidColorBrush(borderBrushColor);
                    }
                    catch (FormatException)
                    {
                    }
                }
                if (!string.IsNullOrWhiteSpace(bodyFontName))
                {
                    drawingParams.TextFont = new System.Windows.Media.FontFamily(bodyFontName);
                }

                ImageShapeArgs imageShapeArgs = new ImageShapeArgs(null)
                {
                    ImageShapeSource = new Uri(entity.GetPropertyValue("EntityImage"), UriKind.RelativeOrAbsolute),
                    DrawingArgs = drawingParams,
                    Caption = caption,
                    AdditionalInfo = { Visible = false },
                    AllowResize = false,
                    AllowRotate = false,
                    AllowScale = this.planningEditorSetting.ImageSettings.AllowScale,
                    AllowConnection = true,
                    ToolTip = toolTip,
                    AllowCloseFromUI = planningEditorSetting.ImageSettings.AllowClose
                };
                defaultShape.SupportedShapes.Add(ShapeKind.IMAGE, imageShapeArgs);

                ((DrawingEditorCanvas)this.editorCanvas).ShapeTypesSupported.Add(defaultShape.TypeID, defaultShape);
            }
            catch (Exception ex)
            {
                this.frameworkExceptionMgr.HandleInfo(this.fileName, "AddDefaultShapeDetails", "Err: " + ex.Message, enmExceptionType.Display, "Help");
            }
        }

        /// <summary>
        /// Registers a connection type with a single LINE kind. Lines can be resized but not moved,
        /// their extra info is hidden, and their caption visibility follows the connection
        /// settings. Any exception is reported and the type is not registered.
        /// </summary>
        private void AddDefaultConnectionShapeDetails(Entity entity)
        {
            try
            {
                string entityResxKey = this.frameworkEntityMgr.GetEntityResxKey(entity.EntityTypeCode.ToString());
                ShapeType defaultShape = new ShapeType
                {
                    TypeID = entity.EntityTypeCode.ToString(),
                    TypeName = entity.GetPropertyValue(Constants.ENTITY_TYPE),
                    DisplayName = frameworkRM.GetString(entityResxKey)
                };
                Caption caption = new Caption
                {
                    Text = defaultShape.DisplayName,
                    AllowBorder = false,
                    ImageIconVisiblity = false,
                    Position = InfoPosition.TopLeft,
                    TrimDisplayText = false,
                    Visible = this.planningEditorSetting.ConnectionSettings.AllowCaption
                };

                DrawingParams drawingParams = new DrawingParams();
                string bodyColor = entity.GetPropertyValue("BodyColor");
                string bodyTextColor = entity.GetPropertyValue("BodyTextColor");
                string bodyFontName = entity.GetPropertyValue("BodyFontName");
                string borderColor = entity.GetPropertyValue("BodyColor");
                string toolTip = entity.GetPropertyValue("ToolTip");

                Brush back = this.frameworkEventManager.GetBackBrush(entity, 0.3);
                if (back != null)
                {
                    drawingParams.BackBrush = back;
                }
                if (!string.IsNullOrWhiteSpace(bodyTextColor))
                {
                    try
                    {
                        Color foreColor = (Color)ColorConverter.ConvertFromString(bodyTextColor);
                        drawingParams.ForeBrush = new SolidColorBrush(foreColor);
                    }
                    catch (FormatException)
                    {
                    }
                }
                if (!string.IsNullOrWhiteSpace(borderColor))
                {
                    try
                    {
                        Color borderBrushColor = (Color)ColorConverter.ConvertFromString(borderColor);
                        drawingParams.BorderBrush = new SolidColorBrush(borderBrushColor);
                    }
                    catch (FormatException)
                    {
                    }
                }
                if (!string.IsNullOrWhiteSpace(bodyFontName))
                {
                    drawingParams.TextFont = new System.Windows.Media.FontFamily(bodyFontName);
                }

                // The connection caption has no icon source and uses the same shared drawing
                // parameters as the other shapes.
                ConnectionShapeArgs connectionShapeArgs = new ConnectionShapeArgs(null)
                {
                    DrawingArgs = drawingParams,
                    Caption = caption,
                    AdditionalInfo = { Visible = false },
                    AllowMove = false,
                    AllowResize = true,
                    ToolTip = toolTip
                };
                defaultShape.SupportedShapes.Add(ShapeKind.LINE, connectionShapeArgs);

                ((DrawingEditorCanvas)this.editorCanvas).ShapeTypesSupported.Add(defaultShape.TypeID, defaultShape);
            }
            catch (Exception ex)
            {
                this.frameworkExceptionMgr.HandleInfo(this.fileName, "AddDefaultConnectionShapeDetails", "Err: " + ex.Message, enmExceptionType.Display, "Help");
            }
        }


        #endregion
        #region IPlanMonEditorX Members
        /// <summary>
        /// These properties return the adapters created in Initialize, so they are null when read
        /// before Initialize.
        /// </summary>
        public IBirdsEyeView BirdsEyeView
        {
            get { return birdsEyeViewAdapter; }
        }

        public ICanvas Canvas
        {
            get { return canvasAdapter; }
        }

        public IInfoBar InfoBar
        {
            get { return infoBarAdapter; }
        }

        public IPoleDirection PoleDirection
        {
            get { return poleDirectionAdapter; }
        }

        public IRuler Ruler
        {
            get { return rulerAdapter; }
        }

        public IToolBar ToolBar
        {
            get { return toolBarAdapter; }
        }

        /// <summary>
        /// The tooltip configuration is set straight on the canvas, not through an adapter.
        /// </summary>
        public void SetToolTipConfig(PlanningEditor.DrawLib.Globals.ToolTipConfig toolTipConfig)
        {
            ((DrawingEditorCanvas)editorCanvas).ToolTipConfig = toolTipConfig;
        }

        /// <summary>
        /// The scroll viewer of the hosted WPF control, available once Initialize has created that
        /// control.
        /// </summary>
        public System.Windows.Controls.ScrollViewer MainScrollViewer { get { return this.planningEditorControl.scrollViewer; } }

        /// <summary>
        /// Reads and writes the handler's DrawpadBrush, so it needs an initialized handler.
        /// </summary>
        public System.Windows.Media.Brush NonEditablePadBackBrush
        {
            get
            {
                return this.planningEditorHandler.DrawpadBrush;
            }
            set
            {
                this.planningEditorHandler.DrawpadBrush = value;
            }
        }
        #endregion
        #region IMgr Members

        /// <summary>
        /// Must run before Initialize. It stores the edited entity and fetches the exception,
        /// entity, plugin, rules, project and memory managers from the infrastructure. The rules
        /// manager is replaced only when the container returns one. The view name and action come
        /// from the rule, replacing their defaults. Failures are reported, and fields that were not
        /// yet set stay as they were.
        /// </summary>
        public void Connect(Entity objEntity, IToolInfrastructure objIToolInfrastructure, EditorRules objRule)
        {
            try
            {
                editorEntity = objEntity;
                frameworkToolInfrastructure = objIToolInfrastructure;
                frameworkExceptionMgr = this.frameworkToolInfrastructure.GetIExceptionMgr();
                frameworkEntityMgr = this.frameworkToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr();
                frameworkPlugin = objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIPlugin();
                if (this.frameworkToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr() != null)
                {
                    frameworkRulesMgr = this.frameworkToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIRulesMgr();
                }
                frameworkProjectMgr = this.frameworkToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();

                memoryManager = objIToolInfrastructure.GetIMemoryMgr();
                sourceView = objRule.m_strSourceView;
                strAction = objRule.m_strAction;
            }
            catch (Exception ex)
            {
                frameworkExceptionMgr.HandleInfo(fileName, "Connect", "Err: " + ex.Message, enmExceptionType.Display, "Help");
            }
        }


        #endregion

        #region IView Members

        /// <summary>
        /// The selection context comes from the memory manager set in Connect.
        /// </summary>
        public EntityEventArgs GetContext()
        {
            return memoryManager.GetSelectContext();
        }

        public string GetCurrentEvent()
        {
            return this.strLastEvent;
        }

        public void SelectEntity(Entity objEntity, enmSelectInfoType enmInfoType)
        {
        }


        /// <summary>
        /// Selection goes through the ShapeFactory singleton, not through this control's canvas
        /// field.
        /// </summary>
        public void SelectAll()
        {
            ShapeFactory.Instance.SelectAll();
        }

        public void Rename(Entity objEntity)
        {
        }

        public void Find(string strValue)
        {
        }

        /// <summary>
        /// Only the first entity of a non-empty collection is centered; a null or empty collection
        /// is ignored.
        /// </summary>
        public void Locate(EntityCollection objEntityCollection, Entity objParentEntity)
        {
            if (objEntityCollection != null && objEntityCollection.Count > 0)
                canvasAdapter.LocateToCenter(objEntityCollection.First());
        }

        public void Replace(string strOldValue, string strNewValue)
        {
        }

        public void RefreshView()
        {
        }

        public bool SetEntityBackColor(string strEntityGUID, string strBackColor)
        {
            return false;
        }

        public bool SetEntityForeColor(string strEntityGUID, string strForeColor)
        {
            return false;
        }

        /// <summary>
        /// Returns the entity stored by Connect.
        /// </summary>
        public Entity GetParentEntity()
        {
            return editorEntity;
        }

        /// <summary>
        /// The explicit IView.Show simply shows this control.
        /// </summary>
        void IView.Show()
        {
            this.Show();
        }

        #endregion

        #region IHandler Members

        /// <summary>
        /// Records the menu name as the last event before dispatching. Only the UNDO and REDO codes
        /// act, each through the event manager.
        /// </summary>
        public void HandleContextMenuItem(object Sender, MenuDetails objMenuDetails)
        {
            this.strLastEvent= objMenuDetails.MenuName;
            switch(objMenuDetails.MenuCode)
            {
                case (int)enmMenuType.UNDO:
                    {
                        this.frameworkEventManager.Undo();
                         break;
                    }
                case (int)enmMenuType.REDO:
                    {
                        this.frameworkEventManager.Redo();
                         break;
                    }
            }
        }

        #endregion


        #region IView Members


        public System.Drawing.Bitmap GetBitMap()
        {
            return null;
        }

        #endregion

        #region IView Members


        /// <summary>
        /// Must run before Initialize, which uses this culture and resource manager. It also sets
        /// the calling thread's culture and UI culture, which affects all later formatting and
        /// resource lookups on that thread.
        /// </summary>
        public void Localize(CultureInfo cultureInfo, ResourceManager resourceManager)
        {
            this.frameworkRM = resourceManager;
            this.frameworkCulture = cultureInfo;
            Thread.CurrentThread.CurrentCulture = this.frameworkCulture;
            Thread.CurrentThread.CurrentUICulture = this.frameworkCulture;
        }

        #endregion

        #region IHandler Members


        public void EventHandler(object sender, EntityEventArgs args)
        {
        }

        #endregion

        /// <summary>
        /// Ctrl+Z and Ctrl+Y normally run undo or redo and return true, so the key stops here.
        /// Right after a cut or delete, they only refresh the context menu and current context, and
        /// then the key goes on to the base handler. Ctrl+V never consumes the key: it only
        /// refreshes the context so paste sees the current state. Each test compares the key code
        /// part of keyData with the letter.
        /// </summary>
        protected override bool ProcessCmdKey(ref System.Windows.Forms.Message msg, Keys keyData)
        {
            // The Control test reads the live ModifierKeys state instead of the modifier bits in
            // keyData.
            if ((System.Windows.Forms.Control.ModifierKeys & Keys.Control) != 0)
            {
                if ((keyData & Keys.KeyCode) == Keys.Z)
                {
                    // The memory manager's last event name is compared exactly with "CutCompleted"
                    // and "DeleteCompleted".
                    string strEvent = this.memoryManager.GetEventContext().EventName;
                    if (strEvent == "CutCompleted" || strEvent == "DeleteCompleted")
                    {
                        frameworkEventManager.UpdateContextMenuDetails(null);
                        frameworkEventManager.UpdateCurrentContext(true);
                    }
                    else
                    {
                        frameworkEventManager.Undo();
                        return true;
                    }
                }
                else if ((keyData & Keys.KeyCode) == Keys.Y)
                {
                    string strEvent = this.memoryManager.GetEventContext().EventName;
                    if (strEvent == "CutCompleted" || strEvent == "DeleteCompleted")
                    {
                        frameworkEventManager.UpdateContextMenuDetails(null);
                        frameworkEventManager.UpdateCurrentContext(true);
                    }
                    else
                    {
                        frameworkEventManager.Redo();
                        return true;
                    }
                }
                else if ((keyData & Keys.KeyCode) == Keys.V)
                {
                    frameworkEventManager.UpdateContextMenuDetails(null);
                    frameworkEventManager.UpdateCurrentContext(true);
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #region Override
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only when disposing and when it exists, then lets
            // the base class release the control.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Designer layout: the host is docked to fill this control, so the initial sizes only
        /// matter until the first layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.planningEditorElementHost = new System.Windows.Forms.Integration.ElementHost();
            this.SuspendLayout();
            // 
            // planningEditorElementHost
            // 
            this.planningEditorElementHost.AutoSize = true;
            this.planningEditorElementHost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.planningEditorElementHost.Location = new System.Drawing.Point(0, 0);
            this.planningEditorElementHost.Name = "planningEditorElementHost";
            this.planningEditorElementHost.Size = new System.Drawing.Size(1275, 1877);
            this.planningEditorElementHost.TabIndex = 0;
            this.planningEditorElementHost.Text = "planningEditorElementHost";
            // 
            // PlanningEditorAdaptor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.planningEditorElementHost);
            this.Name = "PlanningEditorAdaptor";
            this.Size = new System.Drawing.Size(1275, 667);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        
    }
}
