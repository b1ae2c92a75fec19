/*
 * Declares the contracts through which the tool's managers, views, device drivers and plugins
 * reach each other, plus one delegate, three small structs and two enums. Most of the interfaces
 * also inherit IMgr, ILocalizable and IHandler, and most receive an IToolInfrastructure through a
 * Connect method. IToolInfrastructure in turn hands out further managers through its Get methods,
 * so a single infrastructure object links the rest. Plugins are reached in layers: IPluginMgr
 * yields an IPluginContainer, which yields entity, template, view, project and rule managers, an
 * IPlugin and a handler. Nothing here holds state or code; all behaviour lives in the implementing
 * classes.
 */
namespace ToolFramework
{
    /// <summary>
    /// Connect takes a library path besides the infrastructure. Groups are addressed by tab name
    /// alone and items by the pair of tab name and entity type, so every item call needs both keys;
    /// GetCurrentListView hands out the WinForms ListView itself.
    /// </summary>
    public interface IOutlookControl : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure, string strLibraryPath);
        System.Windows.Forms.ListView GetCurrentListView();
        bool AddNewGroup(string strTabName, string strThemeColor);
        /// <summary>
        /// Takes a System.Drawing.Image for the item's icon plus a tab name and theme colour
        /// string, the same pair that AddNewGroup takes.
        /// </summary>
        bool AddNewItem(string strEntityType, System.Drawing.Image icoTemp, string strTabName, string strThemeColor);
        bool DeleteItem(string strTabName, string strEntityType);
        bool DeleteGroup(string strTabName);
        bool ShowItem(string strTabName, string strEntityType);
        bool HideItem(string strTabName, string strEntityType);
        bool ShowGroup(string strTabName);
        bool HideGroup(string strTabName);
    }

    /// <summary>
    /// EditOutputWindow pairs an enmOutputText action with the text it applies to, so one method
    /// covers every kind of edit the enum lists, and its bool reports the outcome.
    /// </summary>
    public interface IOutputControl : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        bool EditOutputWindow(enmOutputText enmAction, string strText);
    }

    /// <summary>
    /// WinForms-side editor contract: shapes use System.Drawing RectangleF and Color, and toolbar
    /// items are WinForms ToolStripItems. As an IView it also carries IView's Connect, selection
    /// and refresh members.
    /// </summary>
    public interface IPlanMonEditor : IView, IMgr, ILocalizable, IHandler
    {
        /// <summary>
        /// Circles and rectangles are kept under strUniqueName, which the Remove methods take back;
        /// the Clear methods drop a whole shape kind at once.
        /// </summary>
        bool AddCircleToEditor(string strUniqueName, System.Drawing.RectangleF objRectF,
                System.Drawing.Color objBorderColor, System.Drawing.Color objFillColor);
        bool RemoveCircleFromEditor(string strUniqueName);
        bool ClearCircles();
        bool AddRectangleToEditor(string strUniqueName, System.Drawing.RectangleF objRectF,
                System.Drawing.Color objBorderColor, System.Drawing.Color objFillColor);
        bool RemoveRectangleFromEditor(string strUniqueName);
        bool ClearRectangles();
        string[] GetToolbarItems();
        bool AddToolbarItem(System.Windows.Forms.ToolStripItem objToolStripItem);
        /// <summary>
        /// Overload with an explicit position; the one above takes no index.
        /// </summary>
        bool AddToolbarItem(System.Windows.Forms.ToolStripItem objToolStripItem, int intItemIndex);
        bool HideToolbarItem(string strToolItemName);
        bool ShowToolbarItem(string strToolItemName);
        /// <summary>
        /// FreezeEditor and UnFreezeEditor form a pair, both reporting through a bool.
        /// </summary>
        bool FreezeEditor();
        bool UnFreezeEditor();
        string[] GetUnits();
        bool AddUnit(string strUnitName);
        bool RemoveUnit(string strUnitName);
        /// <summary>
        /// SendToBack and BringToFront take an Entity rather than a shape name, so they address
        /// entities, not the named circles and rectangles above.
        /// </summary>
        bool SendToBack(Entity objEntity);
        bool BringToFront(Entity objEntity);
        bool SetDefaultCADLayers(string strDefaultLayers);
        /// <summary>
        /// The three fitting methods return void, so callers get no signal of the outcome.
        /// </summary>
        void AutoFitToWidth();
        void AutoFitToHeight();
        void AutoFit();
        EditorLayers ShowEditorLayers { get; set; }
        void SetCanvasBackColor(System.Drawing.Color color);
        EntityLockMode LockMode { get; set; }
    }

    /// <summary>
    /// WPF counterpart of IPlanMonEditor: it exposes its parts (canvas, toolbar, info bar,
    /// bird's-eye view, ruler, pole direction) as objects and uses System.Windows types such as
    /// ScrollViewer and Brush. IPlugin.InitializePlanningEditorEvents receives this interface.
    /// </summary>
    public interface IPlanMonEditorX : IView, IMgr, ILocalizable, IHandler
    {
        ICanvas Canvas { get; }
        IToolBar ToolBar { get; }
        IInfoBar InfoBar { get; }
        IBirdsEyeView BirdsEyeView { get; }
        IRuler Ruler { get; }
        IPoleDirection PoleDirection { get; }
        /// <summary>
        /// Exposed read-only, so callers reach the WPF ScrollViewer object directly rather than
        /// through editor methods.
        /// </summary>
        System.Windows.Controls.ScrollViewer MainScrollViewer { get; }
        System.Windows.Media.Brush NonEditablePadBackBrush { get; set; }
        void SetToolTipConfig(PlanningEditor.DrawLib.Globals.ToolTipConfig toolTipConfig);
    }

    /// <summary>
    /// Hooks a plugin supplies, reachable through IPluginContainer.GetIPlugin. Many are yes/no
    /// capability queries (the Is...Needed, Is...Rqd and Is...Supported methods), and several ref
    /// parameters let the plugin write results back into the caller's variables.
    /// </summary>
    public interface IPlugin : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        /// <summary>
        /// Has the (object, EventArgs) shape of System.EventHandler, so it can be attached to a
        /// WinForms menu item's Click event as a method group.
        /// </summary>
        void MenuEventHandler(object Sender, System.EventArgs Args);
        void WriteData(string strPropertyPath, string strPropertyName, string strPropertyValue);
        void MonitorValues(string strPropertyPath, string strPropertyName, string strAccessType);
        void RemoveWatchEntry(string strPropertyPath, string strPropertyName, string strAccessType);
        void EditorActivateHandler(string strEventName, string strWindowName, object Entity);
        /// <summary>
        /// All three strings are ref, so the plugin fills in vendor, application and version in the
        /// caller's own variables; any the plugin leaves alone keep the caller's prior value.
        /// </summary>
        void GetLicenseInfo(ref string strVendorName, ref string strApplicationName, ref string strVersionName);
        bool ValidatePropertyValue(object objEntity, object objParant, string strPropName, string strValue);
        void EntityCreated(object obj);
        bool LayoutControlEventsHandler(string Eventname, string WindowName, string CtrlType, string CtrlName, object EntityInvolved);
        bool IsUserManagementSupported();
        bool IsLicenseNeeded();
        bool IsAutoLogOffNeeded();
        bool HandleLicense();
        string CustomPropertyEditor(CustomEditorInput[] value);
        /// <summary>
        /// ref lets the plugin replace the entity object the caller holds, not just edit it; the
        /// overload further down adds a tabsheet argument in front.
        /// </summary>
        bool CustomEntityEditor(ref object objEntity, EditorRules objEditorRule);
        bool CustomFrameworkMenuEditor(ref object objEntity, EditorRules objEditorRule);
        bool CustomSearchSupporter(string[] strEntityList, string[] strPropertyList, string[] strAttributeList);
        bool CanEntityDrop(Entity objSource, Entity objDestination);
        bool IsFrameworkEvtsRqd();
        bool IsEntityLevEvtsRqd();
        bool IsUserLevEvtsRqd();
        bool IsUserMgmtRqd();
        bool IsSimulationNeeded();
        bool IsAutoDBMigrationNeeded();
        enmCEapproach GetApproach();
        /// <summary>
        /// Receives the function-block entity and its input values as a string array and answers
        /// with a single string.
        /// </summary>
        string ExecuteFnBlock(Entity FnBlockEntity, string[] strValues);
        DatabaseCredentials GetDatabaseCredentials();
        bool IsProjectExtensionRecoveryRequired();
        /// <summary>
        /// The tabsheet is typed object, so the plugin has to cast it to whatever container type
        /// the caller passes.
        /// </summary>
        bool CustomEntityEditor(object tabsheet, ref object objEntity, EditorRules objEditorRule);
        void SetSelectContext(EntityEventArgs args);
        bool CanMainFrameBeClosed();
        /// <summary>
        /// The strip is passed by ref, so the plugin may add to it or swap in a different
        /// ContextMenuStrip.
        /// </summary>
        bool UpdateEntityContextMenu(IView objIView, string strViewName, EntityCollection objSelectedEntities, ref System.Windows.Forms.ContextMenuStrip objICntxMenuStrip);
        /// <summary>
        /// Both this and the next method take sourceView and editorEntity; this one returns
        /// settings, the next one receives the IPlanMonEditorX itself.
        /// </summary>
        PlanningEditorSettings InitializePlanningEditorDefaults(string sourceView, Entity editorEntity);
        void InitializePlanningEditorEvents(IPlanMonEditorX planMonEditor, string sourceView, Entity editorEntity);
    }

    /// <summary>
    /// Each Get method hands out one manager; GetPluginVersion returns a System.Version, which
    /// compares with the ordinary Version operators.
    /// </summary>
    public interface IPluginContainer : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        IEntityMgr GetIEntityMgr();
        System.Version GetPluginVersion();
        ITemplateMgr GetITemplateMgr();
        IViewMgr GetIViewMgr();
        IProjectMgr GetIProjectMgr();
        IPlugin GetIPlugin();
        IRuleMgr GetIRulesMgr();
        IHandler GetPluginHandler();
    }

    /// <summary>
    /// The active plugin is chosen and reported by name string; SetActivePlugin reports through its
    /// bool.
    /// </summary>
    public interface IPluginMgr : IMgr, ILocalizable, IHandler
    {
        IPluginContainer GetIPluginContainer();
        void Connect(IToolInfrastructure objIToolInfrastructure);
        string GetActivePlugin();
        bool SetActivePlugin(string strPluginName);
    }

    public interface IPoleDirection
    {
        bool IsVisible { get; set; }
        double Angle { get; set; }
        PlanningEditor.DrawLib.Globals.PolePlacementPosition Position { get; set; }
    }

    /// <summary>
    /// Preview, print and page-setup entry points share the (object sender, EntityEventArgs) shape
    /// of IToolEventMgr.RaiseEvent and IToolInfrastructure.SetContext.
    /// </summary>
    public interface IPrintMgr : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        void PreviewProject(object sender, EntityEventArgs args);
        void PrintProject(object sender, EntityEventArgs args);
        void PageSetup(object sender, EntityEventArgs args);
    }

    /// <summary>
    /// Covers project lifetime (create, open, save, close, remove), the entity tree under the root,
    /// selection and active view, and the project's database names and temporary file paths.
    /// </summary>
    public interface IProjectMgr : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        bool SetRoot(Entity objRootEntity);
        /// <summary>
        /// Returns an int, unlike the bool of AddToParent and AddToParentAt.
        /// </summary>
        int AddChildren(int nNumberOfChildren, string strEntityType, Entity objParent);
        bool AddToParent(Entity objChild, Entity objParent);
        bool AddToParentAt(Entity objChild, Entity objParent, int nPosition);
        Entity CreateEntityInstance(string PrjId, string ParentId, string EntityInstanceName);
        void SubscribePlugInEvents(Entity objEntity);
        void SetSelectedEntity(Entity objEntity);
        void SetActiveView(string strViewName);
        /// <summary>
        /// Overloaded on how the entity is identified: a long id here, a path string below. An int
        /// argument resolves to this long form through implicit conversion.
        /// </summary>
        bool UpdateProjectMgr(long lnId, string strPropName, string strValue);
        bool UpdateProjectMgr(string strPath, string strPropName, string strValue);
        void EntityPropertyChangeHandler(string ProjectId, enmType Type);
        void EntityCollectionChanged(string strPrjId, string strEntityID, string strEntityType, enmOperation enmOper);
        Entity GetSelectedEntity();
        bool SetGUIDForEntity(Entity objEntity, string PrjId, string ParentId, bool bRetainCopiedName);
        bool SetEventHandler(Entity objEntity);
        Entity GetActiveProject();
        /// <summary>
        /// Returns bool and delivers the entity through a ref parameter, as GetEntity by name does
        /// below; callers should check the bool before using the reference.
        /// </summary>
        bool GetEntityByGUID(string strGUID, ref Entity objEntity);
        void ClearAllEntities();
        Entity CreateEntity(string PrjId, string ParentId, int EntityTypeCode, bool bWithTemplate);
        Entity CreateEntity(Entity objParent, string PrjId, string ParentId, int EntityTypeCode, bool bWithTemplate);
        string GetActiveView();
        bool GetEntity(string strEntityName, ref Entity objEntity);
        /// <summary>
        /// Parent lookup comes in long and string id forms; each takes the project id in the same
        /// type as the entity id.
        /// </summary>
        Entity GetParentEntity(long ParentEntityId, long ProjectId);
        Entity GetParentEntity(string ParentEntityId, string ProjectId);
        EntityCollection GetProjects();
        void OnCollectionChanged(string strPrjId, string strEntityID, string strEntityType, enmOperation enmOper);
        /// <summary>
        /// RemoveProject is overloaded: the Entity form returns nothing, the string id form below
        /// returns bool.
        /// </summary>
        void RemoveProject(Entity objEntity);
        bool RemoveRoot();
        void UnsubscribePlugInEvents(Entity objEntity);
        bool OpenProject(string strProjectName);
        bool CloseProject();
        bool SaveAllProject();
        /// <summary>
        /// ignoreEvents defaults to true; C# copies an optional parameter's default into each call
        /// site at compile time, so changing it here reaches callers only after they are
        /// recompiled.
        /// </summary>
        bool SaveAsProject(string filePath, bool ignoreEvents = true);
        bool CreateNewProject(string strName);
        bool RemoveProject(string strID);
        void LockProject();
        int GetRootEntityTypecode();
        string GetDefaultExtension();
        /// <summary>
        /// Both loaders take the entity by ref, so after the call the caller's variable may point
        /// at a different Entity instance.
        /// </summary>
        bool LoadEntity(ref Entity objEntity);
        bool LoadEntityUptoLeaf(ref Entity objEntity);
        string ExportProjectasXML();
        string GetActiveDatabaseServerName();
        string GetActiveDatabaseName();
        bool SetActiveDatabaseServerName(string strActiveDatabaseServerName);
        bool SetActiveDatabaseName(string strActiveDatabaseName);
        /// <summary>
        /// Returns a non-generic Hashtable, so keys and values come back as object and need casts.
        /// </summary>
        System.Collections.Hashtable GetDeletedEntitiesId();
        bool SetDeleteConfirmation(bool blnDelete);
        bool GetDeleteConfirmation();
        string ProjectFilePath { get; }
        string ChangeFileExtension(string path);
        string ChangeOriginalFileExtension(string Path);
        /// <summary>
        /// Temp database helpers: the two path methods take a base path and return a path for the
        /// active project, and DeleteTempDBFile takes a temp path.
        /// </summary>
        string GetActiveProjectTempDBPath(string tempPath);
        string GetActiveProjectTargetPath(string targetPath);
        bool DeleteTempDBFile(string tempPath);
        bool LoadEntityImage(Entity graphicalEntity);
        bool UnloadEntityImage(Entity graphicalEntity);
    }

    /// <summary>
    /// Serial-port contract: Open and Close bracket use and IsOpen reports the state. Port, Parity
    /// and StopBit use this framework's own enum types rather than System.IO.Ports ones.
    /// </summary>
    public interface IRS232Driver : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        bool Open();
        void Close();
        string Read();
        /// <summary>
        /// Buffer is passed by ref, so the implementation can replace the array; Offset and Length
        /// bound the region, and an int comes back with it.
        /// </summary>
        int Read(ref byte[] Buffer, int Offset, int Length);
        bool WriteLine(string Message);
        /// <summary>
        /// Byte form with offset and count; the string form above is WriteLine.
        /// </summary>
        bool Write(byte[] Message, int offset, int count);
        int DataBits { get; set; }
        int BaudRate { get; set; }
        PortName Port { get; set; }
        DataParity Parity { get; set; }
        DataStopBit StopBit { get; set; }
        bool IsOpen { get; }
        string ErrorMessage { get; }
        int InBufferSize { get; set; }
        int OutBufferSize { get; set; }
        int ReadTimeout { get; set; }
        int WriteTimeout { get; set; }
    }

    /// <summary>
    /// ShowReport and GetReportDocument take a report name, the kind of string GetReportNames
    /// returns, while ShowCustomReport takes a path. GetReportDocument returns object, so callers
    /// cast it.
    /// </summary>
    public interface IReportMgr : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        string[] GetReportNames();
        object GetReportDocument(string ReportName);
        bool HasReportTemplates { get; }
        void ShowReport(string ReportName);
        void ShowCustomReport(string ReportPath);
        void ShowAllReports();
    }

    /// <summary>
    /// Rule lookups keyed mostly by entity type code, view name and window type.
    /// </summary>
    public interface IRuleMgr : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        /// <summary>
        /// Non-generic ArrayLists: the element type isn't fixed by the signature, so each caller
        /// casts.
        /// </summary>
        System.Collections.ArrayList GetSearchFilterRules();
        System.Collections.ArrayList GetEnumerationRules();
        System.Collections.ArrayList GetConnectionRules();
        string ResolveDisplayFormat(Entity objEntity, string strPropertyName);
        string GetPropertyValue(int nEntityTypeCode, string strProperty);
        string GetAttributeValue(int nEntityTypeCode, string strProperty, string strAttribute);
        System.Collections.ArrayList GetEditorRules();
        System.Collections.Generic.IList<SearchRule> GetSearchRules();
        bool GetEditorRuleForEntity(int nEntityTypeCode, string strAction, string strViewName, ref EditorRules objEditorRules);
        /// <summary>
        /// GetSearchRule is overloaded on arguments and result: by view and window type it returns
        /// a list, and adding an entity type code returns a single SearchRule.
        /// </summary>
        System.Collections.Generic.IList<SearchRule> GetSearchRule(string strViewName, enmWindowType enmWindowType);
        SearchRule GetSearchRule(int iEntityTypeCode, string strViewName, enmWindowType enmWindowType);
        /// <summary>
        /// Source property name and value go in; dependent names and values come back through two
        /// ref arrays the implementation can fill or replace. The no-argument overload above
        /// returns all enumeration rules as an ArrayList.
        /// </summary>
        bool GetEnumerationRules(int nEntityTypeCode, string strSourcePropertyName, string strSourcePropertyValue, ref string[] strDependentPropertyName, ref string[] strDependentPropertyValue);
        /// <summary>
        /// String form of identity generation: takes project, parent, type and copy details and
        /// returns name, id, group id and parent level id through four ref parameters. The overload
        /// below works on Entity objects and adds HastoPersistInfo.
        /// </summary>
        void GenerateEntityIdentity(string PrjId, string ParentId, string EntityType, bool IsCopied, string CopiedName, bool RetainName, ref string EntityName, ref string Id, ref int GroupId, ref int ParentLevelId);
        void GenerateEntityIdentity(Entity objProject, ref Entity objEntity, bool HastoPersistInfo, bool RetainCopiedName);
        bool IsValidValue(Entity objEntity, string strPropertyName, string strValue);
        /// <summary>
        /// Three GetContextMenu overloads: by view and window type, by a ready EditorRules, and by
        /// view and window type with an explicit parent entity. The last bool is bPasteOnParent in
        /// the first two and bContextWithRespectToParent in the third.
        /// </summary>
        System.Collections.ArrayList GetContextMenu(Entity objSelectedEntity, string strWindowName, string strViewName, enmWindowType enmWindowType, bool bContextEvents, bool bAddChild, bool bPasteOnParent);
        System.Collections.ArrayList GetContextMenu(Entity objSelectedEntity, string strWindowName, EditorRules objEditorRule, bool bContextEvents, bool bAddChild, bool bPasteOnParent);
        System.Collections.ArrayList GetContextMenu(Entity objSelectedEntity, string strWindowName, Entity objParentEntity, string strViewName, enmWindowType enmWindowType, bool bContextEvents, bool bAddChild, bool bContextWithRespectToParent);
        System.Collections.ArrayList GetAddChildContextMenu(Entity objSelectedEntity, EditorRules objEditorRule);
        System.Collections.ArrayList GetAddChildContextMenu(Entity objSelectedEntity, EditorRules objEditorRule, EditorRules objParentRule);
        System.Collections.ArrayList GetEntityEventsContextMenu(Entity objSelectedEntity, EditorRules objEditorRule);
        System.Collections.ArrayList GetEditContextMenu(Entity objSelectedEntity, string strWindowName, EditorRules objEditorRule, bool bPasteOnParent);
        /// <summary>
        /// Returns the MaxChild type rather than a plain bool.
        /// </summary>
        MaxChild CanAddTypeCode(Entity objParentEntity, int ChildEntityTypeCode);
        bool IsEntityNameValid(Entity objEntity, string strName);
        /// <summary>
        /// Returns a string and also passes a reference id back through ref.
        /// </summary>
        string HandleReferenceAndCustomEditor(Entity objEntity, string strPropertyName,ref string strReferenceID);
        bool IsValidChild(Entity objChildEntity, Entity objParentEntity);
        bool GetPropertiesWithAttribute(Entity objEntity, TFAttribute objAttribute, ref PropertyCollection objPropCol);
        /// <summary>
        /// Two GetEditorRuleForEntity forms: the earlier one, by type code, action and view, fills
        /// a ref EditorRules and returns bool; this one, by Entity, view and window type, returns
        /// the rule directly.
        /// </summary>
        EditorRules GetEditorRuleForEntity(Entity objEntity, string strViewName, enmWindowType enmWindowType);
        bool IsAlphaNumeric(string strToCheck);
        string GetEntityNameCode(string strName);
        bool SetAttributeValue(int nEntityTypeCode, string strPropertyName, string strAttributeName, string strAttributeValue);
        string GetEntityInfoInTextForPrint(Entity objEntity);
        EntityNameValidationRules GetEntityNameValidationRules();
        string GetEditorsOfEntity(int nEntityTypeCode);
        string GetEntityType(string strMenuDisplayText);
        // Configurable Entity Validation
        System.Collections.ArrayList getFrameworkEvtCode();
        /// <summary>
        /// These lowercase getters return untyped Hashtables, so key and value types are left to
        /// the caller's casts.
        /// </summary>
        System.Collections.Hashtable getEntityTypeCode_EntityEvts();
        System.Collections.Hashtable getPropValueChanges();
        System.Collections.Hashtable getPluginEvents();
        // Configurable Entity Validation-end
        enmBlockType GetBlockType(string EntityType);
        string GetColor(string EntityType);
        string GetEOIdent(string EntityType);
        string GetRefProperty(string EntityType);
        System.Array GetSimRules();
        /// <summary>
        /// The types line up for a chain: the string from GetPathRuleMaxChild and the Hashtable
        /// from GetEntityTypeAndCount fit IsRelationValid's two parameters.
        /// </summary>
        string GetPathRuleMaxChild(string strPathRuleProperty);
        System.Collections.Hashtable GetEntityTypeAndCount(string strParentGuid, string strSelectedEntityGuid, string strSelectedCorner);
        bool IsRelationValid(System.Collections.Hashtable objHashEntityTypes, string strPathRuleMaxChild);
        TrendDisplayInfo GetTrendRule(string strAssociatedElement);
        System.Collections.Hashtable GetTrendRules();
    }

    /// <summary>
    /// A visibility flag, Units as a plain string and six WPF brushes, with Refresh as the only
    /// method.
    /// </summary>
    public interface IRuler
    {
        bool IsVisible { get; set; }
        string Units { get; set; }
        System.Windows.Media.Brush BackBrush { get; set; }
        System.Windows.Media.Brush ForeBrush { get; set; }
        System.Windows.Media.Brush BorderBrush { get; set; }
        System.Windows.Media.Brush FontBrush { get; set; }
        System.Windows.Media.Brush ChipBrush { get; set; }
        System.Windows.Media.Brush RulerInfoBoxBackBrush { get; set; }

        void Refresh();
    }

    /// <summary>
    /// CreateDB takes a template MDF path and target MDF and log paths. The other methods return a
    /// SqlDataReader, which is forward-only and keeps its connection busy until closed, so callers
    /// should dispose it before running another query on that connection unless multiple active
    /// result sets are enabled.
    /// </summary>
    public interface ISQLServerDAL : IDataAccessLayer, IMgr, ILocalizable, IHandler
    {
        bool CreateDB(string strTemplateMDFFilePath, string strProjectMDFFilePath, string strProjectLogFilePath);
        System.Data.SqlClient.SqlDataReader GetEntity(string strEntityType, string strEntityGUID, string strProperties);
        System.Data.SqlClient.SqlDataReader GetChildEntityTableNames(int intParentEntityTypeCode);
        System.Data.SqlClient.SqlDataReader GetChildEntityTypeCodes(int intParentEntityTypeCode);
        System.Data.SqlClient.SqlDataReader GetParentEntityTypeCodes(int intChildEntityTypeCode);
        System.Data.SqlClient.SqlDataReader GetEntityCollectionWithProperties(string strProperties, string strTableName, string strParentId);
    }

    /// <summary>
    /// Two API groups: custom panels created through AddCustomPanel and addressed by name, and
    /// reserved panels set through enums and PanelType.
    /// </summary>
    public interface IStatusbarMgr : IMgr, ILocalizable, IHandler, IControl
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);

        #region TOOL_FRAMEWORK_APIS
        bool AddCustomPanel(string strCustomPanelName, PanelType enmPanelType);

        #region MESSAGE_PANEL

        /// <summary>
        /// Message panel entries are addressed by panel name plus strMsgType, so each call takes
        /// both.
        /// </summary>
        bool ChangeMessageInMessagePanel(string strMessagePanelName, string strMsgType, string strMessage);
        bool AddNewMessagePanelMessageItem(string strMessagePanelName, string strMsgType, string strImage, string strColor);
        bool ChangeMessagePanelItemColor(string strMessagePanelName, string strMsgType, string strColor);
        bool ChangeMessagePanelItemImage(string strMessagePanelName, string strMsgType, string strImage);
        bool DeleteMessagePanelItem(string strMessagePanelName, string strMsgType);
        #endregion

        #region PROGRESSBAR_PANEL
        /// <summary>
        /// Progress panels are addressed by name; start, end and step size each have a setter and a
        /// getter, and the current value has a getter.
        /// </summary>
        bool FillProgressbarPanel(string strProgressbarPanelName, int nPercentage);
        bool ChangeProgressbarPanelColor(string strProgressbarPanelName, string strColor);
        bool ChangeProgressbarStartPoint(string strProgressbarPanelName, int nStartPoint);
        bool ChangeProgressbarEndPoint(string strProgressbarPanelName, int nEndPoint);
        bool ChangeProgressbarStepSize(string strProgressbarPanelName, int nStepSize);
        int GetProgressbarStartPoint(string strProgressbarPanelName);
        int GetProgressbarEndPoint(string strProgressbarPanelName);
        int GetProgressbarStepSize(string strProgressbarPanelName);
        int GetProgressbarValue(string strProgressbarPanelName);
        void StepProgressbar(string strProgressbarPanelName);
        #endregion

        #region STATUS_PANEL
        bool AddNewStatusbarPanelItem(string strStausbarPanelName, string strState, string strImage, string strColor);
        bool ChangeStatusOfStatusbarPanel(string strStatusbarPanelName, string strState);
        /// <summary>
        /// Unlike its siblings, which take colours as strings, this one takes a
        /// System.Drawing.Color despite the parameter name.
        /// </summary>
        bool ChangeStatusbarPanelItemColor(string strStatusbarPanelName, string strState, System.Drawing.Color strColor);
        bool ChangeStatusbarPanelItemImage(string strStatusbarPanelName, string strState, string strImage);
        bool DeleteStatusbarPanelState(string strStatusbarPanelName, string strState);
        #endregion
        #endregion

        #region RESERVED_PANELS_APIS

        #region INFORMATION_PANEL
        bool SetInformationPanelInfo(enmMessgeType enmMessgeType, string strMessage);
        #endregion

        #region PROGRESS_PANEL
        bool SetProgressPanelInfo(enmProgressType enmProgress, object data);
        #endregion

        #region STATUS_PANEL
        bool SetStatusPanelInfo(enmStatusType enmStatusType);
        #endregion
        bool HideItem(PanelType enmPanelType);
        bool ShowItem(PanelType enmPanelType);
        /// <summary>
        /// FillProgressbarPanel is overloaded: this form takes no panel name, unlike the named form
        /// above.
        /// </summary>
        bool FillProgressbarPanel(int intPercentage);
        /// <summary>
        /// ChangePanelSize likewise selects a panel either by PanelType or by name string.
        /// </summary>
        bool ChangePanelSize(PanelType enmPanelType, int intWidth);
        bool ChangePanelSize(string strPanelName, int intWidth);
        /// <summary>
        /// Hands out the WinForms ToolStripStatusLabel behind a named message panel for direct
        /// access.
        /// </summary>
        System.Windows.Forms.ToolStripStatusLabel GetMessagePanelControl(string strMessagePanelName);
        #endregion
    }

    /// <summary>
    /// Also inherits IBlock. The IntPtr that LineMakeCall returns has the type
    /// GetCommHandleFromCallHandle takes.
    /// </summary>
    public interface ITAPIDriver : IMgr, ILocalizable, IHandler, IBlock
    {
        // Must Place in this order due to Inheritance dependency
        void Connect(IToolInfrastructure objIToolInfrastructure);

        // Actual Interface funcitons
        bool Start();
        bool Stop();
        System.IntPtr LineMakeCall(string phoneNumber, string countryCode, string areaCode,
                                    int DeviceID, bool bUsingDialingRules);
        bool HangupCall(int DeviceID);
        bool WriteData(int DeviceID, byte[] dataToWrite, int numberOfBytes);
        int GetTotalTapiDeviceNum();
        TAPIDeviceInfo GetDeviceInfo(int DeviceId);
        System.IntPtr GetCommHandleFromCallHandle(System.IntPtr hCall);
        int GetDeviceIdFromCommHandle(int hCommHandle);
        int GetDeviceIdFromCallHandle(int hCall);

        /// <summary>
        /// Subscribers detach with -= using an equal delegate; two delegates built from the same
        /// method on the same target compare equal.
        /// </summary>
        event DataReceivedEventHandler DataReceived;
        event TapiEventReceivedEventHandler TAPIEventReceived;
    }

    /// <summary>
    /// Server address and port are read-write properties, Status is read-only, and incoming data
    /// arrives through DataReceivedEvent rather than a read method.
    /// </summary>
    public interface ITCPDriver : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        string ServerIPAddress { get; set; }
        int ServerPort { get; set; }
        bool Status { get; }
        bool Start();
        bool Stop();
        event DataReceiverDelegate DataReceivedEvent;
        bool Send(byte[] bSendData);
    }

    /// <summary>
    /// CloneEntity comes with and without an explicit parent Entity; both forms also take project
    /// and parent ids as strings.
    /// </summary>
    public interface ITemplateMgr : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        Entity CloneEntity(int intEntityTypeCode, string ProjectId, string ParentId);
        Entity CloneEntity(Entity objParent, int intEntityTypeCode, string ProjectId, string ParentId);
        Entity GetEntity(string stEntityType);
    }

    public interface IToolBar
    {
        bool IsVisible { get; set; }
        System.Windows.Controls.ToolBarTray PlanToolBarTray { get; }
        System.Windows.Controls.ToolBar DefaultToolBar { get; }
    }

    /// <summary>
    /// Events are subscribed and unsubscribed by name with a TFEvent delegate, and removal matches
    /// an equal delegate, not necessarily the same instance.
    /// </summary>
    public interface IToolEventMgr : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        void SubscribeEvent(string strEventName, TFEvent objDelegate);
        void UnsubscribeEvent(string strEventName, TFEvent objDelegate);
        /// <summary>
        /// Has no event-name parameter, unlike SubscribeEvent and UnsubscribeEvent.
        /// </summary>
        void RaiseEvent(object sender, EntityEventArgs args);
        EventCollection GetToolEventCollection();
    }

    /// <summary>
    /// Its Connect takes the command-line arguments and main frame, unlike the other Connect
    /// methods that take an IToolInfrastructure, and its Get methods hand out the other managers.
    /// </summary>
    public interface IToolInfrastructure : IMgr, ILocalizable, IHandler
    {
        void Connect(string[] strCommandLineArgs, IMainFrame objIMainFrame);
        IHelpMgr GetIHelpMgr();
        System.Globalization.CultureInfo GetCultureInfo();
        System.Resources.ResourceManager GetResourceManager();
        ILicenseMgr GetILicenseMgr();
        IUserMgr GetIUserMgr();
        IVersionMgr GetIVersionMgr();
        IMainFrame GetIMainFrame();
        IMemoryMgr GetIMemoryMgr();
        IConfigMgr GetIConfigMgr();
        IExceptionMgr GetIExceptionMgr();
        IToolEventMgr GetIToolEventMgr();
        IMigrationMgr GetIMigrationMgr();
        IPrintMgr GetIPrintMgr();
        IPluginMgr GetIPluginMgr();
        bool CloseSplash();
        bool SendMsgToSplash(string strStatusMsg);
        string GetToolName();
        void SetContext(object sender, EntityEventArgs args);
        string[] GetCommandlineArgs();
        void ResetAllDeltaChanges();
        bool CheckProjectForSave(string p);
        IDataAccessManager GetIDAM();
        IReportMgr GetIReportMgr();
        IAuditTrailMgr GetIAuditTrailMgr();
        /// <summary>
        /// Keys added here are read back as a List&lt;string&gt; from GetMissingResxKeys.
        /// </summary>
        bool AddMissingResxKey(string strResxKey);
        System.Collections.Generic.List<string> GetMissingResxKeys();
        void CloseProject(object sender, EntityEventArgs objArgs);
        bool IsExtensionRecoveryXMLAvailable(string file);
        /// <summary>
        /// Returns a generic List of LINQ to XML XElement objects.
        /// </summary>
        System.Collections.Generic.List<System.Xml.Linq.XElement> GetUnrecoveredExtensionFileList(string filename);
        string CreateTemp_XMLEntries(string filepath, string strId, string ProjectName);
    }

    /// <summary>
    /// Items are added with name, code, style, image, state and position plus an EventMap.
    /// </summary>
    public interface IToolbarMgr : IMgr, ILocalizable, IHandler, IControl
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        bool AddToolbarItem(string strParentName, string strItemName, string strItemCode, string strDisplayName, string strStyle, string strImageName, bool bEnabled, bool bVisible, int nPosition, EventMap objEventMap);
        /// <summary>
        /// Enable and Disable are overloaded on string[] names and int[] codes; a bare null
        /// argument matches both and fails to compile, so it needs a cast.
        /// </summary>
        bool EnableToolbarItems(string[] strItemNames);
        bool EnableToolbarItems(int[] iItemCodes);
        bool DisableToolbarItems(string[] strItemNames);
        bool DisableToolbarItems(int[] iItemCodes);
        bool ShowToolbarItems(string[] strItemNames);
        bool HideToolbarItems(string[] strItemNames);
        bool HideAllToolbarItems();
        bool ShowAllToolbarItems();
        void UpdateToolbarItemCheck(string strToolbarItem, bool bCheck);
        System.Collections.ArrayList GetToolbarItemsWithProperty(string strPropertyName, bool bState);
        System.Windows.Forms.ToolStripItem FindToolbarButton(string strText);
        void SetContext(Entity objEntity);
        System.Collections.ArrayList GetMainFrameToolStipList();
        /// <summary>
        /// FindMenuItemByName either starts from a given CustomMenuItem or takes only the name.
        /// </summary>
        CustomMenuItem FindMenuItemByName(CustomMenuItem menuItem, string strMenuName);
        CustomMenuItem FindMenuItemByName(string strMenuName);
        void InitializeToolbars(System.Drawing.Color objBackColor, System.Drawing.Image imgBackGroundImage);
    }

    /// <summary>
    /// Items are added by id with X and Y values as two string arrays and a colour; the longer
    /// overload adds pistrFSValue and a unit string. IsTrendItemExists and RemoveTrendItem take the
    /// same id.
    /// </summary>
    public interface ITrendDisplay : IView, IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfra, string strControlFeatures);
        bool AddTrendItem(string pistrID, string pistrDisplayName, string[] piarrXPointValues, string[] piarrYPointValues, System.Drawing.Color piColor);
        bool AddTrendItem(string pistrID, string pistrDisplayName, string[] piarrXPointValues,
                                                          string[] piarrYPointValues, string pistrFSValue,
                                                          System.Drawing.Color piColor, string strUnit);
        bool RemoveTrendItem(string pistrTrendItemID);
        bool RemoveAllTrendItems();
        void SetXTrendPeriod(System.DateTime dtFrom, System.DateTime dtTo);
        TrendDisplayInfo GetTrendDisplayInfo();
        bool IsTrendItemExists(string pistrTrendItemID);
        bool SetTrendDisplayInfo(TrendDisplayInfo objTrendDisplayInfo);
    }

    /// <summary>
    /// Connect takes vendor and product ids as strings ahead of the infrastructure. ReadFile
    /// returns a byte array and passes a byte count back through ref int.
    /// </summary>
    public interface IUSBDriver : IMgr, ILocalizable, IHandler
    {
        void Connect(string strVendorId, string strProductId, IToolInfrastructure objIToolInfrastructure);
        byte[] ReadFile(int intLength, ref int intBytesRead);
        bool WriteFile(byte[] Data);
        bool Disconnect();
    }

    /// <summary>
    /// The login id is an unsigned uint, and LogOn takes a first-time flag.
    /// </summary>
    public interface IUserMgr : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        uint GetLoginUserID();
        string GetLoginUserName();
        string GetLoginUserRole();
        System.Collections.ArrayList GetPrivilegeList();
        void AutoLogOff();
        void LogOff();
        bool LogOn(bool bFiirstTimeLoging);
        void ConfigureUsersAndRoles();
        void ChangePassword();
        bool IsInUse();
        /// <summary>
        /// Returns the auto-logoff timer as an int; the signature fixes no unit.
        /// </summary>
        int GetAutoLogoffTimer();
        string GetActiveUser();
        bool IsUserManagementSupported();
        object GetServerHandler();
        bool IsViewSupportedForLoggedInUser(string p);
    }

    public interface IVersionMgr : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        void ClearReport();
        System.Data.DataTable GetReport();

        int ValidProjectFileVersionAndCulture(string strFileName);

        bool CheckVersionNumbers(string strFileName, System.Version objFrameWorkVrsn, System.Version objPluginVrsn, bool bMadatory);
        BRISARIAVersionInfo OpenBRISARIAVersionInfo { get; }
        BRISARIAVersionInfo CurrentBRISARIAVersionInfo { get; }
        /// <summary>
        /// iCompareResult is out, so the implementation must assign it on every normal return and
        /// callers need not initialise it.
        /// </summary>
        bool IsMigrationRequired(string strProjFilePath, out int iCompareResult);
        bool CanLoadTool();
        System.Data.DataTable GetMissMatchedFiles();
    }

    /// <summary>
    /// Base for views; IPlanMonEditor, IPlanMonEditorX and ITrendDisplay inherit it. Connect binds
    /// an entity, the infrastructure and an EditorRules.
    /// </summary>
    public interface IView : IMgr, ILocalizable, IHandler
    {
        void Connect(Entity objEntity, IToolInfrastructure objIToolInfrastructure, EditorRules objRule);
        EntityEventArgs GetContext();
        string GetCurrentEvent();
        void SelectEntity(Entity objEntity, enmSelectInfoType enmInfoType);
        void SelectAll();
        void Rename(Entity objEntity);
        void Find(string strValue);
        void Replace(string strOldValue, string strNewValue);
        void RefreshView();
        void Show();
        bool SetEntityBackColor(string strEntityGUID, string strBackColor);
        bool SetEntityForeColor(string strEntityGUID, string strForeColor);
        Entity GetParentEntity();
        /// <summary>
        /// Shaped like an event handler, but the second argument is the MenuDetails struct, which
        /// arrives as a copy.
        /// </summary>
        void HandleContextMenuItem(object Sender, MenuDetails objMenuDetails);
        void Locate(EntityCollection objEntityCollection, Entity objParentEntity);
        System.Drawing.Bitmap GetBitMap();
    }

    /// <summary>
    /// Views are looked up by name and by int code: GetViewName(int) and GetViewCode convert
    /// between them, and GetViewName also accepts a path.
    /// </summary>
    public interface IViewMgr : IMgr, ILocalizable, IHandler
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);
        string GetViewName(string strViewPath);
        bool AddView(string strViewXml);
        string GetViewName(int intViewCode);
        int GetViewCode(string strViewName);
        System.Xml.XmlDocument GetViewHashTable(string strViewPath);
        System.Collections.Hashtable GetViewHashTables(); // To find the view in order of providing Easy Access XMLs 
        ViewInfo GetViewInfo(string strViewName, int iEntityTypeCode);
        System.Collections.Hashtable GetViewCodeTable();
    }

    /// <summary>
    /// Matches IPlugin.LayoutControlEventsHandler's parameters and bool result, so that plugin
    /// method can be wrapped in this delegate.
    /// </summary>
    public delegate bool LayoutControlEventsHandler(string Eventname, string WindowName, string CtrlType, string CtrlName, object EntityInvolved);

    /// <summary>
    /// A struct, so copies are independent; default(MDIInfo) has both flags false.
    /// </summary>
    public struct MDIInfo
    {
        public bool IsSDI;

        public bool IsConfirmationNeeded;
    }

    /// <summary>
    /// Value type passed to IView.HandleContextMenuItem; a default instance has MenuCode 0 and null
    /// string and image fields.
    /// </summary>
    public struct MenuDetails
    {
        public string MenuName;
        public int MenuCode;
        public EventMap MenuEventMap;
        public string MenuControlKey;
        public System.Drawing.Image MenuImage;
    }

    /// <summary>
    /// Values run from 0: Completed 0, CompletedWithErrors 1, InProgress 2, Failed 3, NotSupported
    /// 4, Cancelled 5, NOT_STARTED 6.
    /// </summary>
    public enum MigrationStatus : int
    {
        Completed,
        CompletedWithErrors,
        InProgress,
        Failed,
        NotSupported,
        Cancelled,
        // The names MigrationMgr gives these states.
        NOT_STARTED,
        /// <summary>
        /// Aliases share values, e.g. MIGRATION_ERROR equals Failed (3), so a switch can't have
        /// case labels for both, and ToString on a shared value may return either name.
        /// </summary>
        MIGRATION_COMPLETE_WITH_ERRORS = CompletedWithErrors, MIGRATION_ERROR = Failed, MIGRATION_NOT_SUPPPORTED = NotSupported, USER_CANCEL = Cancelled
    }

    /// <summary>
    /// MessagePanel is 0, so default(PanelType) and an unset field mean MessagePanel, not None (3).
    /// </summary>
    public enum PanelType : int
    {
        MessagePanel,
        Progressbar,
        StatusbarPanel,
        None
    }

    /// <summary>
    /// A default instance has all three strings null.
    /// </summary>
    public struct PluginInfo
    {
        public string strPlgnName;
        public string strAsmPath;
        public string strNameSpace;
    }
}
