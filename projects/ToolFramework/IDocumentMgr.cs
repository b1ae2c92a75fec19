/*
 * Contract for the manager of the main frame's child windows: it adds forms to the frame, reports
 * the active window, finds windows and the typed controls inside them by title, and opens or
 * closes editors for entities. It combines the manager, localization, event handler and item
 * control contracts, so an implementation takes part in initialization, culture changes and event
 * dispatch. Connect hands it the tool infrastructure object.
 */
namespace ToolFramework
{
    using System;
    using System.Collections;
    using System.Windows.Forms;

    public interface IDocumentMgr : IMgr, ILocalizable, IHandler, IControl
    {
        void Connect(IToolInfrastructure objIToolInfrastructure);

        IView GetActiveWindow();

        void AddChildToMainFrame(Form objForm, enmFormStyle enmStyle);

        void CustomDockWindow_Activated(object sender, EventArgs e);

        void CustomDockWindow_Deactivated();

        bool InvokePropertyEditor(Entity objEntity);

        CustomWindow FindWindowByName(string strName);

        /// <summary>
        /// Data is typed as object, so what it holds for each action string is settled between the
        /// caller and the receiving window.
        /// </summary>
        void SendWindowMessage(string strWindowName, string strAction, object Data);

        /// <summary>
        /// These getters return untyped ArrayList collections, so callers must cast each item to
        /// the matching control interface.
        /// </summary>
        ArrayList GetNavigationControls();

        ArrayList GetErrorControls();

        ArrayList GetOutputControls();

        ArrayList GetListViewControls();

        ArrayList GetOutlookControls();

        IErrorControl GetErrorControl(string strTitle);

        IOutputControl GetOutputControl(string strTitle);

        IOutlookControl GetOutlookControl(string strTitle);

        IListControl GetListViewControl(string strTitle);

        INavigationControl GetNavigationControl(string strTitle);

        ITrendDisplay GetTrendDisplay(string strTitle);

        ICustomControl GetCustomControl(string strTitle);

        CustomWindow GetEditorWindow(string strEditorName);

        IView GetEditor(string strEditorName);

        string FindWhetherEntityHasEditor(Entity objEntity);

        bool SelectEntity(string strWindowName, Entity objEntity, enmSelectInfoType enmSelect, bool bEnable);

        /// <summary>
        /// Close the custom editors windows based on context
        /// </summary>
        /// <param name="objEntity">The obj entity.</param>
        void CloseEntityWindow(Entity objEntity);

        /// <summary>
        /// Closes the editor windows if opened
        /// </summary>
        void CloseEditorWindows();

        bool InvokeView(Entity objEntity, EditorRules objEditorRule, string strTreeNodeFullPath);

        bool InvokeFormEditor(Entity objEntity, EditorRules objEditorRule, string strTreeNodeFullPath);

        Hashtable GetAllWindows();

        bool InvokeMultipleEditorView(object tabsheet, Entity objEntity, EditorRules objEditorRule);

        void RefreshWindowsafterSave(string strOldName, string strNewName);

        void SaveCustomWindow(Control ObjCustomWindow, System.Windows.Forms.DialogResult dlgResult);

        bool CheckEditorForSave(Control objCustomWindow);
    }
}
