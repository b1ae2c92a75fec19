namespace ToolFramework
{
    using System;
    using System.Collections;
    using System.Xml;
    using System.Windows.Forms;
    using CrystalDecisions.CrystalReports.Engine;
    using CrystalDecisions.Shared;

    /// <summary>
    /// Main frame contract; it gives access to the document, menu, toolbar and status bar managers.
    /// </summary>
    public interface IMainFrame : IMgr, ILocalizable, IHandler
    {
        #region Methods

        /// <summary>
        /// Links the frame to the tool infrastructure.
        /// </summary>
        void Connect(IToolInfrastructure objIToolInfrastructure);

        /// <summary>
        /// Show and Hide come as a pair for the auto log-off form.
        /// </summary>
        void ShowAutoLogOffForm();
        void HideAutoLogOffForm();

        /// <summary>
        /// Document manager of the frame.
        /// </summary>
        IDocumentMgr GetIDocumentMgr();

        /// <summary>
        /// Menu manager of the frame.
        /// </summary>
        IMenuMgr GetIMenuMgr();

        /// <summary>
        /// Toolbar manager of the frame.
        /// </summary>
        IToolbarMgr GetIToolbarMgr();

        /// <summary>
        /// Status bar manager of the frame.
        /// </summary>
        IStatusbarMgr GetIStatusbarMgr();

        /// <summary>
        /// Docking manager of the frame.
        /// </summary>
        Honeywell.Aegis.Docking.DockingManager GetDockingMgr();

        /// <summary>
        /// Location string places the menu strip.
        /// </summary>
        bool SetMainMenuStrip(MenuStrip objMainMenuStrip, string strMenuStripLocation);

        /// <summary>
        /// Sets the main status strip.
        /// </summary>
        bool SetMainStatusStrip(StatusStrip objMainStatusStrip);

        /// <summary>
        /// intRow chooses the toolbar row at the given location.
        /// </summary>
        bool SetMainToolStrip(ToolStrip objMainToolStrip, string strToolStripLocation, int intRow);

        /// <summary>
        /// Makes the window an MDI child of the frame.
        /// </summary>
        bool SetMainFrameMDIChild(CustomWindow objWindow);

        /// <summary>
        /// Fills the client area with the active child form.
        /// </summary>
        bool FillActiveChildFormToClient(CustomWindow objWindow);

        /// <summary>
        /// Selects all; returns success.
        /// </summary>
        bool SelectAll();

        /// <summary>
        /// Shows properties for the entity in the event args.
        /// </summary>
        bool ShowProperties(object sender, EntityEventArgs args); 

        /// <summary>
        /// Finds the value.
        /// </summary>
        bool Find(string strValue);

        /// <summary>
        /// Replaces the old value with the new one.
        /// </summary>
        bool Replace(string strOldValue, string strNewValue);

        /// <summary>
        /// Zooms in one step.
        /// </summary>
        bool Zoomin();

        /// <summary>
        /// Zooms out one step.
        /// </summary>
        bool Zoomout();

        /// <summary>
        /// Zooms to the given factor.
        /// </summary>
        bool Zoom(int nZoomFactor);

        /// <summary>
        /// Tiles child windows vertically.
        /// </summary>
        bool TileVertically();

        /// <summary>
        /// Tiles child windows horizontally.
        /// </summary>
        bool TileHorizontally();

        /// <summary>
        /// Cascades child windows.
        /// </summary>
        bool Cascade();

        /// <summary>
        /// Closes all editor windows.
        /// </summary>
        bool CloseEditorWindows();

        /// <summary>
        /// Shows the About box.
        /// </summary>
        bool ShowAbout();

        /// <summary>
        /// Shows help.
        /// </summary>
        bool ShowHelp();

        /// <summary>
        /// Navigates to the entity in the event args.
        /// </summary>
        void Navigate(object sender, EntityEventArgs args);

        /// <summary>
        /// Default handlers take the plain EventArgs of menu and toolbar items.
        /// </summary>
        void DefaultMenuHandler(object sender, EventArgs e);
        
        /// <summary>
        /// Default handler for toolbar items.
        /// </summary>
        void DefaultToolbarHandler(object sender, EventArgs e);

        /// <summary>
        /// Raises an event to the plug-in.
        /// </summary>
        void RaisePluginEvent(Event objEvent);

        /// <summary>
        /// XML node getters read from the definition type given.
        /// </summary>
        XmlNode GetWindowsNode(enmType objenmTDLType);

        /// <summary>
        /// Toolbars node for the given definition type.
        /// </summary>
        XmlNode GetToolbarsNode(enmType objenmTDLType);

        /// <summary>
        /// Menus node for the given definition type.
        /// </summary>
        XmlNode GetMenusNode(enmType objenmTDLType);

        /// <summary>
        /// Status bar node for the given definition type.
        /// </summary>
        XmlNode GetStatusbarNode(enmType objenmTDLType);

        /// <summary>
        /// enmEntityorProperty picks whether the editor opens for the entity or the selected
        /// property.
        /// </summary>
        bool InvokeEditor(Entity objSelectedEntity, Property objSelectedProperty, string strAction, string strViewName, enmUIDisplayLevel enmEntityorProperty,string strTreeNodeFullpath);

        /// <summary>
        /// Returns the edited text starting from strOldValue.
        /// </summary>
        string InvokeFormText(string strEditorName, string strOldValue);

        /// <summary>
        /// Returns the value picked from the collection, starting at objListValue.
        /// </summary>
        ListValue InvokeFormPicker(string strPropertyName, ListValueCollection objListValueCollection, ListValue objListValue);

        /// <summary>
        /// Overloads with showHelp set whether the dialog shows a help button.
        /// </summary>
        string InvokeOpenDlg(string strDefaultExt, string strFilter);
        /// <summary>
        /// Same as above, with a help option.
        /// </summary>
        string InvokeOpenDlg(string strDefaultExt, string strFilter, bool showHelp);

        /// <summary>
        /// Dialog overloads return the chosen file path.
        /// </summary>
        string InvokeNewDlg(string strDefaultExt, string strFilter);
        /// <summary>
        /// Same as above, with a help option.
        /// </summary>
        string InvokeNewDlg(string strDefaultExt, string strFilter, bool showHelp);

        /// <summary>
        /// Invokes the save all, open project dlg
        /// </summary>
        /// <param name="lstProject"></param>
        ///  <param name="forOperation"></param>
        ArrayList InvokeSaveAllDlg(ArrayList lstProject, string strOperationDone);

        /// <summary>
        /// Sets the context from the event args.
        /// </summary>
        void SetContext(object sender, EntityEventArgs args);

        /// <summary>
        /// Returns the chosen save path.
        /// </summary>
        string InvokeSaveDlg(string strDefaultExt, string strFilter);

        /// <summary>
        /// Shows the main frame.
        /// </summary>
        bool ShowMainFrame();

        /// <summary>
        /// Call back for value changed in delta column
        /// </summary>
        /// <param name="entity"></param>
        void DeltaValueChanged(Entity objEntity);

        /// <summary>
        /// Sets the title of the application window.
        /// </summary>
        bool SetApplicationTitle(string strTitle);

        /// <summary>
        /// Sets the background image of the application window.
        /// </summary>
        bool SetApplicationBackgroundImage(string strBackgroundImage);

        /// <summary>
        /// Sets the cursor of the tool to busy icon
        /// </summary>
        void Busy();

        /// <summary>
        /// Sets the cursor of the tool to default icon
        /// </summary>
        void NotBusy();

        /// <summary>
        /// Exit the Tool
        /// </summary>
        void ExitTool();

        /// <summary>
        /// Invokes reports in a form
        /// </summary>
        void ShowReportsInForm(Type[] arrReportTypes, ConnectionInfo objConnectionInfo);

        /// <summary>
        /// Shows the report document in form.
        /// </summary>
        /// <param name="CustomReportDocument">The custom report document.</param>
        /// <param name="objConnectionInfo">The object connection info.</param>
        void ShowReportDocumentInForm(ReportDocument CustomReportDocument, ConnectionInfo objConnectionInfo);

        /// <summary>
        /// Invokes the print options dlg to get the selected print option
        /// </summary>
        /// <param name="strTitle"></param>
        /// <param name="strSelectedOption"></param>
        /// <returns></returns>
        bool InvokePrintOptions(string strTitle, ref string strSelectedOption);
        
        /// <summary>
        /// get bitmap of the view for thumbnail image in documents
        /// </summary>
        /// <param name="objEntity"></param>
        /// <param name="strView"></param>
        /// <returns></returns>
        System.Drawing.Bitmap GetBitMap(Entity objEntity, string strView);

        /// <summary>
        /// Shut down application
        /// </summary>
        void ShutDown();

        #endregion
    }
}
