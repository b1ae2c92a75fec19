using System;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;

namespace ToolFramework
{
    /// <summary>
    /// The main frame's windows: editor and view windows (CustomWindow, the view as its first
    /// control) by name, the active one, and the views of each kind. Opening views from the view
    /// rules (InvokeView and the editors) is not written yet; the multiple editor's tabs open
    /// theirs (InvokeMultipleEditorView).
    /// </summary>
    public class DocumentMgr : IDocumentMgr
    {
        private IToolInfrastructure m_objIToolInfrastructure;
        private IMainFrame m_objIMainFrame;
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;
        private readonly Hashtable m_objWindows = new Hashtable();
        private IView m_objActiveDockView;

        public void Connect(IToolInfrastructure objIToolInfrastructure)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
            m_objIMainFrame = objIToolInfrastructure.GetIMainFrame();
        }

        public IView GetActiveWindow()
        {
            if (m_objActiveDockView != null)
            {
                return m_objActiveDockView;
            }
            Form objActive = ((Form)m_objIMainFrame).ActiveMdiChild;
            if (objActive != null && objActive.Controls.Count > 0)
            {
                return objActive.Controls[0] as IView;
            }
            return null;
        }

        /// <summary>Adds a form (a plug-in screen) as a document window of the main frame.</summary>
        public void AddChildToMainFrame(Form objForm, enmFormStyle enmStyle)
        {
            if (objForm == null)
            {
                return;
            }
            objForm.MdiParent = (Form)m_objIMainFrame;
            if (objForm is CustomWindow)
            {
                m_objWindows[objForm.Text] = objForm;
                objForm.FormClosed += delegate { m_objWindows.Remove(objForm.Text); };
            }
            objForm.Show();
        }

        /// <summary>A view in a window the main frame does not list became the active one.</summary>
        public void CustomDockWindow_Activated(object sender, EventArgs e)
        {
            m_objActiveDockView = sender as IView;
        }

        public void CustomDockWindow_Deactivated()
        {
            m_objActiveDockView = null;
        }

        public bool InvokePropertyEditor(Entity objEntity) { return false; }

        public CustomWindow FindWindowByName(string strName)
        {
            return strName == null ? null : m_objWindows[strName] as CustomWindow;
        }

        public void SendWindowMessage(string strWindowName, string strAction, object Data) {  }

        public ArrayList GetNavigationControls() { return ViewsOf(typeof(INavigationControl)); }

        public ArrayList GetErrorControls() { return ViewsOf(typeof(IErrorControl)); }

        public ArrayList GetOutputControls() { return ViewsOf(typeof(IOutputControl)); }

        public ArrayList GetListViewControls() { return ViewsOf(typeof(IListControl)); }

        public ArrayList GetOutlookControls() { return ViewsOf(typeof(IOutlookControl)); }

        public IErrorControl GetErrorControl(string strTitle) { return ViewOf(FindWindowByName(strTitle)) as IErrorControl; }

        public IOutputControl GetOutputControl(string strTitle) { return ViewOf(FindWindowByName(strTitle)) as IOutputControl; }

        public IOutlookControl GetOutlookControl(string strTitle) { return ViewOf(FindWindowByName(strTitle)) as IOutlookControl; }

        public IListControl GetListViewControl(string strTitle) { return ViewOf(FindWindowByName(strTitle)) as IListControl; }

        public INavigationControl GetNavigationControl(string strTitle) { return ViewOf(FindWindowByName(strTitle)) as INavigationControl; }

        public ITrendDisplay GetTrendDisplay(string strTitle) { return ViewOf(FindWindowByName(strTitle)) as ITrendDisplay; }

        public ICustomControl GetCustomControl(string strTitle) { return ViewOf(FindWindowByName(strTitle)) as ICustomControl; }

        public CustomWindow GetEditorWindow(string strEditorName)
        {
            return FindWindowByName(strEditorName);
        }

        public IView GetEditor(string strEditorName)
        {
            return ViewOf(FindWindowByName(strEditorName)) as IView;
        }

        public string FindWhetherEntityHasEditor(Entity objEntity) { return null; }

        public bool SelectEntity(string strWindowName, Entity objEntity, enmSelectInfoType enmSelect, bool bEnable) { return false; }

        public void CloseEntityWindow(Entity objEntity) {  }

        public void CloseEditorWindows()
        {
            foreach (Form objWindow in new ArrayList(m_objWindows.Values))
            {
                if (objWindow.MdiParent != null)
                {
                    objWindow.Close();
                }
            }
        }

        public bool InvokeView(Entity objEntity, EditorRules objEditorRule, string strTreeNodeFullPath) { return false; }

        public bool InvokeFormEditor(Entity objEntity, EditorRules objEditorRule, string strTreeNodeFullPath) { return false; }

        public Hashtable GetAllWindows()
        {
            return m_objWindows;
        }

        /// <summary>
        /// Opens the editor the rule names (its DLL and type, an IView) on the entity in a tab of
        /// the multiple editor, as the editors' bitmaps are made (MainFrame.GetBitMap).
        /// </summary>
        public bool InvokeMultipleEditorView(object tabsheet, Entity objEntity, EditorRules objEditorRule)
        {
            TabPage objTab = tabsheet as TabPage;
            if (objTab == null || objEntity == null || objEditorRule == null || string.IsNullOrEmpty(objEditorRule.m_strDllPath))
            {
                return false;
            }
            try
            {
                IView objEditor = System.Reflection.Assembly.LoadFrom(objEditorRule.m_strDllPath).CreateInstance(objEditorRule.m_strDllNameSpace) as IView;
                if (objEditor == null)
                {
                    return false;
                }
                objEditor.Connect(objEntity, m_objIToolInfrastructure, objEditorRule);
                objEditor.Localize(m_objCultureInfo, m_objRM);
                if (!objEditor.Initialize())
                {
                    return false;
                }
                Control objView = (Control)objEditor;
                objView.Dock = DockStyle.Fill;
                objTab.Controls.Add(objView);
                return true;
            }
            catch (Exception objException)
            {
                m_objIToolInfrastructure.GetIExceptionMgr().HandleInfo("DocumentMgr.cs", "InvokeMultipleEditorView", objException.Message, enmExceptionType.Error, objException.StackTrace);
                return false;
            }
        }

        public void RefreshWindowsafterSave(string strOldName, string strNewName) {  }

        public void SaveCustomWindow(Control ObjCustomWindow, System.Windows.Forms.DialogResult dlgResult) {  }

        public bool CheckEditorForSave(Control objCustomWindow) { return false; }

        public bool Initialize()
        {
            return m_objIToolInfrastructure != null && m_objIMainFrame != null;
        }

        public bool Uninitialize() { CloseEditorWindows(); return true; }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        public void EventHandler(object sender, EntityEventArgs args) {  }

        public bool Show() { return SetDocked(true); }

        public bool Hide() { return SetDocked(false); }

        public bool ShowItem(string strItemName) { return SetWindow(strItemName, true); }

        public bool HideItem(string strItemName) { return SetWindow(strItemName, false); }

        public bool Enable() { return false; }

        public bool Disable() { return false; }

        public bool EnableItem(string strItemName) { return false; }

        public bool EnableItem(int iItemCode) { return false; }

        public bool DisableItem(string strItemName) { return false; }

        public bool DisableItem(int iItemCode) { return false; }

        public bool DeleteItem(string strItemName) { return false; }

        public bool IsExist(string strItemName) { return FindWindowByName(strItemName) != null; }


        private static Control ViewOf(Form objWindow)
        {
            return objWindow != null && objWindow.Controls.Count > 0 ? objWindow.Controls[0] : null;
        }

        private ArrayList ViewsOf(Type objType)
        {
            ArrayList arrViews = new ArrayList();
            foreach (Form objWindow in m_objWindows.Values)
            {
                Control objView = ViewOf(objWindow);
                if (objView != null && objType.IsInstanceOfType(objView))
                {
                    arrViews.Add(objView);
                }
            }
            return arrViews;
        }

        private bool SetWindow(string strName, bool bVisible)
        {
            CustomWindow objWindow = FindWindowByName(strName);
            if (objWindow == null)
            {
                return false;
            }
            objWindow.Visible = bVisible;
            return true;
        }

        private bool SetDocked(bool bVisible)
        {
            foreach (Honeywell.Aegis.Docking.Content objContent in m_objIMainFrame.GetDockingMgr().Contents)
            {
                if (bVisible)
                {
                    m_objIMainFrame.GetDockingMgr().ShowContent(objContent);
                }
                else
                {
                    m_objIMainFrame.GetDockingMgr().HideContent(objContent);
                }
            }
            return true;
        }
    }
}
