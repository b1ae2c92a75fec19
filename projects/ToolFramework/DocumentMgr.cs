using System;
using System.Collections;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

namespace ToolFramework
{
    /// <summary>
    /// The main frame's windows: editor and view windows (CustomWindow, the view as its first
    /// control) by name, the active one, and the views of each kind: the docked views the TDL
    /// names (Initialize) and the editors the editor rules open (InvokeView, and the multiple
    /// editor's tabs through InvokeMultipleEditorView).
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

        /// <summary>
        /// Opens the editor the rule names on the entity in a document window of the main frame,
        /// titled with the entity's tree path, with the rule's help id, window state and
        /// maximize/minimize buttons; a window of that title already open is brought to the front
        /// instead.
        /// </summary>
        public bool InvokeView(Entity objEntity, EditorRules objEditorRule, string strTreeNodeFullPath)
        {
            CustomWindow objWindow = FindWindowByName(strTreeNodeFullPath);
            if (objWindow != null)
            {
                objWindow.Activate();
                return true;
            }
            Control objView = (Control)CreateEditor(objEntity, objEditorRule, "InvokeView");
            if (objView == null)
            {
                return false;
            }
            objWindow = new CustomWindow();
            objWindow.Text = strTreeNodeFullPath;
            objWindow.Tag = objEntity;
            objWindow.HelpId = objEditorRule.m_strHelpId;
            objWindow.MaximizeBox = objEditorRule.m_bMaximizeButton;
            objWindow.MinimizeBox = objEditorRule.m_bMinimizeButton;
            if (!string.IsNullOrEmpty(objEditorRule.m_strEditorWindowState))
            {
                objWindow.WindowState = (FormWindowState)Enum.Parse(typeof(FormWindowState), objEditorRule.m_strEditorWindowState);
            }
            objView.Dock = DockStyle.Fill;
            objWindow.Controls.Add(objView);
            // Listed in the main frame's windows (Window menu, tile and cascade).
            m_objIMainFrame.SetMainFrameMDIChild(objWindow);
            AddChildToMainFrame(objWindow, enmFormStyle.Floating);
            return true;
        }

        public bool InvokeFormEditor(Entity objEntity, EditorRules objEditorRule, string strTreeNodeFullPath) { return false; }

        public Hashtable GetAllWindows()
        {
            return m_objWindows;
        }

        /// <summary>
        /// Opens the editor the rule names (its DLL and type, an IView) on the entity in a tab of
        /// the multiple editor.
        /// </summary>
        public bool InvokeMultipleEditorView(object tabsheet, Entity objEntity, EditorRules objEditorRule)
        {
            TabPage objTab = tabsheet as TabPage;
            Control objView = objTab == null ? null : (Control)CreateEditor(objEntity, objEditorRule, "InvokeMultipleEditorView");
            if (objView == null)
            {
                return false;
            }
            objView.Dock = DockStyle.Fill;
            objTab.Controls.Add(objView);
            return true;
        }

        /// <summary>
        /// The editor the rule names (its DLL and type, an IView), connected to the entity,
        /// localized and initialized, as the editors' bitmaps are made (MainFrame.GetBitMap); null
        /// when it can't be loaded or does not initialize (logged).
        /// </summary>
        private IView CreateEditor(Entity objEntity, EditorRules objEditorRule, string strMethodName)
        {
            if (objEntity == null || objEditorRule == null || string.IsNullOrEmpty(objEditorRule.m_strDllPath))
            {
                return null;
            }
            try
            {
                IView objEditor = System.Reflection.Assembly.LoadFrom(objEditorRule.m_strDllPath).CreateInstance(objEditorRule.m_strDllNameSpace) as IView;
                if (objEditor == null)
                {
                    return null;
                }
                objEditor.Connect(objEntity, m_objIToolInfrastructure, objEditorRule);
                objEditor.Localize(m_objCultureInfo, m_objRM);
                return objEditor.Initialize() ? objEditor : null;
            }
            catch (Exception objException)
            {
                m_objIToolInfrastructure.GetIExceptionMgr().HandleInfo("DocumentMgr.cs", strMethodName, objException.Message, enmExceptionType.Error, objException.StackTrace);
                return null;
            }
        }

        public void RefreshWindowsafterSave(string strOldName, string strNewName) {  }

        public void SaveCustomWindow(Control ObjCustomWindow, System.Windows.Forms.DialogResult dlgResult) {  }

        public bool CheckEditorForSave(Control objCustomWindow) { return false; }

        /// <summary>
        /// Docks the windows the framework's and the plug-in's TDL name in their &lt;Windows&gt;
        /// node, one view each in a CustomWindow, the window's Title its name and the docking
        /// content's title:
        ///   &lt;Windows&gt;
        ///     &lt;Window Type="NavigationControl" Title="Plant View" Dock="DockLeft" DisplayProperty="Name" /&gt;
        ///     &lt;Window Type="ListViewControl" Title="Devices" Dock="DockBottom" Features="Name,Value" EntityTypeCode="3" /&gt;
        ///   &lt;/Windows&gt;
        /// Type is the view: NavigationControl, ListViewControl, OutputControl, TrendDisplay,
        /// LibraryControl or OutlookControl. Dock is the docking State (DockLeft, DockRight,
        /// DockTop, DockBottom; DockLeft when absent). The other attributes, each optional, are
        /// what the view's Connect takes: ViewXML (the view file, the window's InfoXML), Events,
        /// Features, DisplayProperty, Library (a library file) and EntityTypeCode. The views are
        /// filled again when a project is created, opened or closed, and after each edit (cut,
        /// paste, delete, add child).
        /// </summary>
        public bool Initialize()
        {
            if (m_objIToolInfrastructure == null || m_objIMainFrame == null)
            {
                return false;
            }
            foreach (XmlNode objWindowsNode in new XmlNode[] { m_objIMainFrame.GetWindowsNode(enmType.Framework), m_objIMainFrame.GetWindowsNode(enmType.Plugin) })
            {
                if (objWindowsNode != null)
                {
                    foreach (XmlNode objWindowNode in objWindowsNode.SelectNodes("Window"))
                    {
                        AddDockedWindow(objWindowNode);
                    }
                }
            }
            foreach (string strEvent in new[] { "CreateNewFileCompleted", "OpenFileCompleted", "CloseFileCompleted", "CutCompleted", "PasteCompleted", "DeleteCompleted", "AddChildCompleted" })
            {
                m_objIToolInfrastructure.GetIToolEventMgr().SubscribeEvent(strEvent, new TFEvent(EventHandler));
            }
            // A document window made active leaves the docked view that was.
            ((Form)m_objIMainFrame).MdiChildActivate += delegate { CustomDockWindow_Deactivated(); };
            return true;
        }

        /// <summary>A window of the TDL (see Initialize): its view connected and docked.</summary>
        private void AddDockedWindow(XmlNode objWindowNode)
        {
            string strType = Attribute(objWindowNode, "Type");
            string strTitle = Attribute(objWindowNode, "Title");
            try
            {
                CustomWindow objWindow = new CustomWindow();
                objWindow.Text = strTitle;
                objWindow.InfoXML = Attribute(objWindowNode, "ViewXML");
                objWindow.TopLevel = false;
                objWindow.FormBorderStyle = FormBorderStyle.None;
                Honeywell.Aegis.Docking.Content objContent = new Honeywell.Aegis.Docking.Content(m_objIMainFrame.GetDockingMgr());
                objContent.Control = objWindow;
                objContent.Title = strTitle;
                Control objView;
                switch (strType)
                {
                    case "NavigationControl":
                        NavigationControl objTree = new NavigationControl();
                        objTree.Connect(m_objIToolInfrastructure, objWindow.InfoXML, Attribute(objWindowNode, "Events"), Attribute(objWindowNode, "Features"), strTitle, Attribute(objWindowNode, "DisplayProperty"), ref objContent, false);
                        objView = objTree;
                        break;
                    case "ListViewControl":
                        ListViewControl objList = new ListViewControl();
                        objList.Connect(m_objIToolInfrastructure, Attribute(objWindowNode, "Library"), strTitle, Attribute(objWindowNode, "Features"), Attribute(objWindowNode, "EntityTypeCode"));
                        objView = objList;
                        break;
                    case "OutputControl":
                        OutputControl objOutput = new OutputControl();
                        objOutput.Connect(m_objIToolInfrastructure);
                        objView = objOutput;
                        break;
                    case "TrendDisplay":
                        TrendDisplay objTrend = new TrendDisplay(objWindow);
                        objTrend.Connect(m_objIToolInfrastructure, Attribute(objWindowNode, "Features"));
                        objView = objTrend;
                        break;
                    case "LibraryControl":
                        LibraryControl objLibrary = new LibraryControl();
                        objLibrary.Connect(m_objIToolInfrastructure, Attribute(objWindowNode, "Library"), Attribute(objWindowNode, "Features"));
                        objView = objLibrary;
                        break;
                    case "OutlookControl":
                        OutlookControl objOutlook = new OutlookControl();
                        objOutlook.Connect(m_objIToolInfrastructure, Attribute(objWindowNode, "Library"));
                        objView = objOutlook;
                        break;
                    default:
                        m_objIToolInfrastructure.GetIExceptionMgr().HandleInfo("DocumentMgr.cs", "Initialize", "Unknown window type " + strType, enmExceptionType.Error, "Check the Windows node of the TDL");
                        return;
                }
                ((ILocalizable)objView).Localize(m_objCultureInfo, m_objRM);
                objView.Dock = DockStyle.Fill;
                objWindow.Controls.Add(objView);
                // Without a project the views stay empty until one is opened.
                ((IMgr)objView).Initialize();
                objView.Enter += CustomDockWindow_Activated;
                m_objWindows[strTitle] = objWindow;
                m_objIMainFrame.GetDockingMgr().Contents.Add(objContent);
                m_objIMainFrame.GetDockingMgr().AddContentWithState(objContent, string.IsNullOrEmpty(Attribute(objWindowNode, "Dock")) ? Honeywell.Aegis.Docking.State.DockLeft : (Honeywell.Aegis.Docking.State)Enum.Parse(typeof(Honeywell.Aegis.Docking.State), Attribute(objWindowNode, "Dock")));
                objWindow.Show();
            }
            catch (Exception objException)
            {
                m_objIToolInfrastructure.GetIExceptionMgr().HandleInfo("DocumentMgr.cs", "Initialize", strTitle + ": " + objException.Message, enmExceptionType.Error, objException.StackTrace);
            }
        }

        private static string Attribute(XmlNode objNode, string strName)
        {
            return objNode.Attributes[strName] == null ? string.Empty : objNode.Attributes[strName].Value;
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

        /// <summary>A project was created, opened, closed or edited: the docked views show the active one.</summary>
        public void EventHandler(object sender, EntityEventArgs args)
        {
            foreach (Form objWindow in m_objWindows.Values)
            {
                if (objWindow.MdiParent == null && ViewOf(objWindow) is IView)
                {
                    ((IView)ViewOf(objWindow)).RefreshView();
                }
            }
        }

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
            Honeywell.Aegis.Docking.Content objContent = m_objIMainFrame.GetDockingMgr().Contents[strName];
            if (objContent != null && bVisible)
            {
                m_objIMainFrame.GetDockingMgr().ShowContent(objContent);
            }
            else if (objContent != null)
            {
                m_objIMainFrame.GetDockingMgr().HideContent(objContent);
            }
            else
            {
                objWindow.Visible = bVisible;
            }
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
