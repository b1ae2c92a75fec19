using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Threading;
using System.Windows.Forms;
using Honeywell.Aegis.Docking;

namespace ToolFramework
{
    /// <summary>
    /// The navigation view: the active project's entities as a tree (CustomTreeView), one node an
    /// entity, the entity in the node's Tag. A selected node becomes the main frame's select
    /// context; Rename (Edit menu) edits the entity's node label and gives the entity the new name
    /// once the main frame's name check passes.
    /// </summary>
    public class NavigationControl : System.Windows.Forms.UserControl, INavigationControl, IView, IMgr, ILocalizable, IHandler
    {
        #region Data Members
        private string m_strFileName = "NavigationControl.cs";

        private IToolInfrastructure m_objIToolInfrastructure;
        private IExceptionMgr m_objIExceptionMgr;
        private IProjectMgr m_objIProjectMgr;
        private IMainFrame m_objIMainFrame;

        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;

        private string m_strViewName;
        private string m_strDisplayProperty;

        private CustomTreeView m_objTreeView;
        private EntityEventArgs m_objEntityEventArgs;
        #endregion

        #region Constructor
        public NavigationControl()
        {
            m_objTreeView = new CustomTreeView();
            m_objTreeView.Dock = DockStyle.Fill;
            m_objTreeView.HideSelection = false;
            m_objTreeView.LabelEdit = true;
            m_objTreeView.AfterSelect += new TreeViewEventHandler(TreeView_AfterSelect);
            m_objTreeView.AfterLabelEdit += new NodeLabelEditEventHandler(TreeView_AfterLabelEdit);
            m_objTreeView.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(TreeView_NodeMouseDoubleClick);
            this.Controls.Add(m_objTreeView);
            m_objEntityEventArgs = new EntityEventArgs();
        }
        #endregion

        #region Connect, Localize, Initialize
        /// <summary>
        /// Must run before Initialize. The view name is the name of the window that shows the
        /// tree, under which the main frame finds it again (Rename).
        /// </summary>
        public void Connect(IToolInfrastructure objIToolInfrastructure, string strViewXMLPath, string strEvents, string strFeatures, string strViewName, string strDisplayPropertyForEntities, ref Content objContent, bool blnAutoSize)
        {
            m_objIToolInfrastructure = objIToolInfrastructure;
            m_objIExceptionMgr = m_objIToolInfrastructure.GetIExceptionMgr();
            m_objIProjectMgr = m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIProjectMgr();
            m_objIMainFrame = m_objIToolInfrastructure.GetIMainFrame();
            m_strViewName = strViewName;
            m_strDisplayProperty = string.IsNullOrEmpty(strDisplayPropertyForEntities) ? Constants.ENTITY_NAME : strDisplayPropertyForEntities;
            this.AutoSize = blnAutoSize;
        }

        public void Connect(Entity objEntity, IToolInfrastructure objIToolInfrastructure, EditorRules objRule)
        {
        }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if (objCultureInfo != null && objRM != null)
            {
                m_objRM = objRM;
                m_objCultureInfo = objCultureInfo;
                Thread.CurrentThread.CurrentCulture = m_objCultureInfo;
                Thread.CurrentThread.CurrentUICulture = m_objCultureInfo;
            }
        }

        /// <summary>
        /// Fills the tree from the active project; false when no project is open.
        /// </summary>
        public bool Initialize()
        {
            bool bReturn = false;
            string strFunctionName = "Initialize";
            try
            {
                RefreshView();
                bReturn = m_objTreeView.Nodes.Count > 0;
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, objException, enmExceptionType.Warning, "");
            }
            return bReturn;
        }

        public bool Uninitialize()
        {
            m_objTreeView.Nodes.Clear();
            return true;
        }
        #endregion

        #region Tree
        public void RefreshView()
        {
            m_objTreeView.BeginUpdate();
            m_objTreeView.Nodes.Clear();
            Entity objProject = m_objIProjectMgr.GetActiveProject();
            if (objProject != null)
            {
                m_objTreeView.Nodes.Add(CreateNode(objProject));
                m_objTreeView.ExpandAll();
            }
            m_objTreeView.EndUpdate();
        }

        private TreeNode CreateNode(Entity objEntity)
        {
            TreeNode objNode = new TreeNode(objEntity.GetPropertyValue(m_strDisplayProperty));
            objNode.Tag = objEntity;
            foreach (Entity objChild in objEntity.EntityCollection)
            {
                objNode.Nodes.Add(CreateNode(objChild));
            }
            return objNode;
        }

        private TreeNode FindNode(TreeNodeCollection objNodes, Entity objEntity)
        {
            foreach (TreeNode objNode in objNodes)
            {
                if (objNode.Tag == objEntity)
                {
                    return objNode;
                }
                TreeNode objFound = FindNode(objNode.Nodes, objEntity);
                if (objFound != null)
                {
                    return objFound;
                }
            }
            return null;
        }

        /// <summary>
        /// The selected entity becomes the main frame's select context, from this window, with the
        /// Edit menu's items for it: Paste, Rename and Locate, Cut, Copy and Delete below the
        /// project, and "Add &lt;type&gt;" for each entity type that may stand under it.
        /// </summary>
        private void TreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Entity objEntity = e.Node == null ? null : e.Node.Tag as Entity;
            m_objEntityEventArgs = new EntityEventArgs();
            m_objEntityEventArgs.EntityOnEvent = objEntity;
            m_objEntityEventArgs.Parent = objEntity == null ? null : objEntity.ParentEntity;
            m_objEntityEventArgs.EntitiesOnEvent = new EntityCollection();
            if (objEntity != null)
            {
                m_objEntityEventArgs.EntitiesOnEvent.Add(objEntity);
            }
            m_objEntityEventArgs.SourceWindowName = m_strViewName;
            m_objEntityEventArgs.SourceViewName = m_strViewName;
            // Navigate opens the entity's editor in a window titled with the node's path.
            m_objEntityEventArgs.Parameter = e.Node == null ? null : e.Node.FullPath;
            // The main frame hands Rename only to selections of a document window.
            m_objEntityEventArgs.SourceWindowType = enmWindowType.Document;
            m_objEntityEventArgs.MenuItems = new ArrayList();
            if (objEntity != null)
            {
                foreach (string strItem in objEntity.ParentEntity == null ? new[] { "PASTE", "RENAME", "LOCATE" } : new[] { "CUT", "COPY", "PASTE", "DELETE", "RENAME", "LOCATE" })
                {
                    MenuDetails objItem = new MenuDetails();
                    objItem.MenuName = m_objRM.GetString(strItem);
                    m_objEntityEventArgs.MenuItems.Add(objItem);
                }
                foreach (Entity objType in m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer().GetIEntityMgr().GetAllChildEntityTypes(objEntity))
                {
                    MenuDetails objAdd = new MenuDetails();
                    objAdd.MenuName = m_objRM.GetString("ADD") + " " + objType.EntityType;
                    objAdd.MenuCode = Constants.MENU_CODE_ADDCHILD;
                    m_objEntityEventArgs.MenuItems.Add(objAdd);
                }
            }
            m_objIMainFrame.SetContext(this, m_objEntityEventArgs);
        }

        /// <summary>
        /// A double-click opens the editor the entity's double-click rule of this view names, in a
        /// window titled with the node's path.
        /// </summary>
        private void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            Entity objEntity = e.Node.Tag as Entity;
            if (objEntity != null)
            {
                m_objIMainFrame.InvokeEditor(objEntity, null, Constants.STRING_DOUBLE_CLICK, m_strViewName, enmUIDisplayLevel.Entity, e.Node.FullPath);
            }
        }

        /// <summary>
        /// An empty name, or one the main frame's name rules refuse, is refused with INVALID_NAME
        /// and the label stays; otherwise the entity takes the new name.
        /// </summary>
        private void TreeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            string strFunctionName = "TreeView_AfterLabelEdit";
            Entity objEntity = e.Node.Tag as Entity;
            // A null label is an edit left without a change.
            if (e.Label == null || objEntity == null)
            {
                return;
            }
            try
            {
                string strName = e.Label.Trim();
                MainFrame objMainFrame = m_objIMainFrame as MainFrame;
                if (strName == Constants.EMPTY_STRING || (objMainFrame != null && !objMainFrame.IsEntityNameValid(objEntity.EntityTypeCode, strName)))
                {
                    e.CancelEdit = true;
                    MessageBox.Show(m_objRM.GetString("INVALID_NAME"), m_objIToolInfrastructure.GetToolName());
                    return;
                }
                objEntity.Name = strName;
                e.CancelEdit = true;
                e.Node.Text = objEntity.GetPropertyValue(m_strDisplayProperty);
            }
            catch (Exception objException)
            {
                m_objIExceptionMgr.HandleInfo(m_strFileName, strFunctionName, objException, enmExceptionType.Warning, "");
            }
        }
        #endregion

        #region IView Members
        /// <summary>Opens the entity's node label for editing.</summary>
        public void Rename(Entity objEntity)
        {
            TreeNode objNode = FindNode(m_objTreeView.Nodes, objEntity);
            if (objNode != null)
            {
                m_objTreeView.SelectedNode = objNode;
                objNode.BeginEdit();
            }
        }

        public EntityEventArgs GetContext()
        {
            return m_objEntityEventArgs;
        }

        public string GetCurrentEvent()
        {
            return Constants.EMPTY_STRING;
        }

        public void SelectEntity(Entity objEntity, enmSelectInfoType enmInfoType)
        {
            TreeNode objNode = FindNode(m_objTreeView.Nodes, objEntity);
            if (objNode != null)
            {
                m_objTreeView.SelectedNode = objNode;
            }
        }

        public void SelectAll()
        {
        }

        public void Find(string strValue)
        {
        }

        public void Replace(string strOldValue, string strNewValue)
        {
        }

        void IView.Show()
        {
            this.Show();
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
            return m_objEntityEventArgs.Parent;
        }

        public void HandleContextMenuItem(object Sender, MenuDetails objMenuDetails)
        {
        }

        /// <summary>The first located entity's node becomes the selection.</summary>
        public void Locate(EntityCollection objEntityCollection, Entity objParentEntity)
        {
            if (objEntityCollection != null && objEntityCollection.Count > 0)
            {
                SelectEntity(objEntityCollection[0], enmSelectInfoType.Selected);
            }
        }

        public Bitmap GetBitMap()
        {
            return null;
        }

        public void EventHandler(object sender, EntityEventArgs args)
        {
        }
        #endregion
    }
}
