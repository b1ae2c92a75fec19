using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Resources;

namespace ToolFramework
{
    /// <summary>
    /// The open project (jobsite) and its entity tree, kept in a project database file through
    /// the data access manager: a new project is a copy of the template database with its root
    /// entity; open reads the root and its descendants back (after a migration when the file's
    /// version is not the tool's); save writes the tree.
    /// </summary>
    public class ProjectMgr : IProjectMgr
    {
        private IToolInfrastructure m_objIToolInfrastructure;
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;
        private readonly EntityCollection m_objProjects = new EntityCollection();
        private Entity m_objActiveProject;
        private Entity m_objSelectedEntity;
        private string m_strActiveView;
        private string m_strProjectFilePath;
        private string m_strActiveDatabaseServerName;
        private readonly Hashtable m_htDeletedEntities = new Hashtable();
        private bool m_bDeleteConfirmation = true;
        private bool m_bTemplateLoaded;

        public void Connect(IToolInfrastructure objIToolInfrastructure) { m_objIToolInfrastructure = objIToolInfrastructure; }

        private IPluginContainer Container { get { return m_objIToolInfrastructure.GetIPluginMgr().GetIPluginContainer(); } }

        private IDataAccessManager DAM { get { return m_objIToolInfrastructure.GetIDAM(); } }

        /// <summary>
        /// The root entity becomes the active project; its ProjectId is its own Id.
        /// </summary>
        public bool SetRoot(Entity objRootEntity)
        {
            if (objRootEntity == null) return false;
            objRootEntity.Root = true;
            if (!m_objProjects.Contains(objRootEntity))
            {
                m_objProjects.Clear();
                m_objProjects.Add(objRootEntity);
            }
            m_objActiveProject = objRootEntity;
            return true;
        }

        public int AddChildren(int nNumberOfChildren, string strEntityType, Entity objParent)
        {
            int nAdded = 0;
            Entity objType = Container.GetIEntityMgr().GetEntity(strEntityType);
            for (int i = 0; objType != null && i < nNumberOfChildren; i++)
            {
                Entity objChild = CreateEntity(objParent, objParent.GetPropertyValue("ProjectId"), objParent.GetPropertyValue("Id"), objType.EntityTypeCode, true);
                if (objChild != null && AddToParent(objChild, objParent)) nAdded++;
            }
            return nAdded;
        }

        public bool AddToParent(Entity objChild, Entity objParent)
        {
            return AddToParentAt(objChild, objParent, -1);
        }

        /// <summary>
        /// Adds the child under the parent (at the position, or last when it is out of range); a
        /// child already there stays as it is.
        /// </summary>
        public bool AddToParentAt(Entity objChild, Entity objParent, int nPosition)
        {
            if (objChild == null || objParent == null) return false;
            if (objParent.EntityCollection.Contains(objChild)) return true;
            objChild.ParentEntity = objParent;
            objChild.SetPropertyValue("ParentId", objParent.GetPropertyValue("Id"));
            SetEventHandler(objChild);
            bool bAdded = (nPosition >= 0 && nPosition < objParent.EntityCollection.Count) ? objParent.EntityCollection.Insert(nPosition, objChild) : objParent.EntityCollection.Add(objChild) >= 0;
            if (bAdded) SetDeltaChanges(true);
            return bAdded;
        }

        public Entity CreateEntityInstance(string PrjId, string ParentId, string EntityInstanceName)
        {
            Entity objEntity = Container.GetIEntityMgr().CloneEntityInstance(EntityInstanceName);
            if (objEntity != null) SetGUIDForEntity(objEntity, PrjId, ParentId, true);
            return objEntity;
        }

        public void SubscribePlugInEvents(Entity objEntity)
        {
            SetEventHandler(objEntity);
        }

        public void SetSelectedEntity(Entity objEntity) { m_objSelectedEntity = objEntity; }

        public void SetActiveView(string strViewName) { m_strActiveView = strViewName; }

        public bool UpdateProjectMgr(long lnId, string strPropName, string strValue)
        {
            return UpdateProjectMgr(lnId.ToString(), strPropName, strValue);
        }

        /// <summary>
        /// Sets the property of the entity of the active project with the Id.
        /// </summary>
        public bool UpdateProjectMgr(string strPath, string strPropName, string strValue)
        {
            Entity objEntity = null;
            return GetEntityByGUID(strPath, ref objEntity) && objEntity.SetPropertyValue(strPropName, strValue);
        }

        public void EntityPropertyChangeHandler(string ProjectId, enmType Type)
        {
            SetDeltaChanges(true);
        }

        /// <summary>
        /// Marks the active project changed or saved; the main frame's Save follows it.
        /// </summary>
        private void SetDeltaChanges(bool bChanged)
        {
            if (m_objActiveProject == null) return;
            m_objActiveProject.DeltaChanges = bChanged;
            IMainFrame objIMainFrame = m_objIToolInfrastructure.GetIMainFrame();
            if (objIMainFrame != null) objIMainFrame.DeltaValueChanged(m_objActiveProject);
        }

        public void EntityCollectionChanged(string strPrjId, string strEntityID, string strEntityType, enmOperation enmOper)
        {
            OnCollectionChanged(strPrjId, strEntityID, strEntityType, enmOper);
        }

        public Entity GetSelectedEntity() { return m_objSelectedEntity; }

        /// <summary>
        /// Gives the entity and its descendants new Ids (children take the new Id as ParentId),
        /// the project and parent Ids, and unless the copied name is kept, the name of its type
        /// with the next free number.
        /// </summary>
        public bool SetGUIDForEntity(Entity objEntity, string PrjId, string ParentId, bool bRetainCopiedName)
        {
            if (objEntity == null) return false;
            string strId = Guid.NewGuid().ToString();
            objEntity.SetPropertyValue("Id", strId);
            objEntity.SetPropertyValue("ProjectId", string.IsNullOrEmpty(PrjId) ? strId : PrjId);
            if (ParentId != null) objEntity.SetPropertyValue("ParentId", ParentId);
            if (!bRetainCopiedName)
            {
                int nIndex = m_objIToolInfrastructure.GetIConfigMgr().GetEntityNamingStartIndex();
                Entity objFound = null;
                while (GetEntity(objEntity.EntityType + nIndex, ref objFound)) nIndex++;
                objEntity.Name = objEntity.EntityType + nIndex;
            }
            for (int i = 0; i < objEntity.EntityCollection.Count; i++)
            {
                objEntity.EntityCollection[i].ParentEntity = objEntity;
                SetGUIDForEntity(objEntity.EntityCollection[i], objEntity.GetPropertyValue("ProjectId"), strId, true);
            }
            return true;
        }

        public bool SetEventHandler(Entity objEntity)
        {
            if (objEntity == null) return false;
            objEntity.PropertyValueChanged -= EntityPropertyChangeHandler;
            objEntity.PropertyValueChanged += EntityPropertyChangeHandler;
            objEntity.CollectionChanged -= EntityCollectionChanged;
            objEntity.CollectionChanged += EntityCollectionChanged;
            return true;
        }

        public Entity GetActiveProject() { return m_objActiveProject; }

        public bool GetEntityByGUID(string strGUID, ref Entity objEntity)
        {
            if (m_objActiveProject == null || string.IsNullOrEmpty(strGUID)) return false;
            objEntity = m_objActiveProject.GetPropertyValue("Id") == strGUID ? m_objActiveProject : m_objActiveProject.GetEntity(strGUID, true);
            return objEntity != null;
        }

        public void ClearAllEntities()
        {
            m_objProjects.Clear();
            m_objActiveProject = null;
            m_objSelectedEntity = null;
            m_htDeletedEntities.Clear();
        }

        public Entity CreateEntity(string PrjId, string ParentId, int EntityTypeCode, bool bWithTemplate)
        {
            return CreateEntity(null, PrjId, ParentId, EntityTypeCode, bWithTemplate);
        }

        /// <summary>
        /// A new entity of the type: from the project template (with the children the template
        /// gives it) when asked and the template holds the type, else from its definition.
        /// </summary>
        public Entity CreateEntity(Entity objParent, string PrjId, string ParentId, int EntityTypeCode, bool bWithTemplate)
        {
            if (bWithTemplate && m_bTemplateLoaded)
            {
                Entity objClone = objParent == null ? Container.GetITemplateMgr().CloneEntity(EntityTypeCode, PrjId, ParentId) : Container.GetITemplateMgr().CloneEntity(objParent, EntityTypeCode, PrjId, ParentId);
                if (objClone != null) return objClone;
            }
            Entity objEntity = Container.GetIEntityMgr().CloneEntity(EntityTypeCode);
            if (objEntity != null)
            {
                objEntity.ParentEntity = objParent;
                SetGUIDForEntity(objEntity, PrjId, ParentId, false);
            }
            return objEntity;
        }

        public string GetActiveView() { return m_strActiveView; }

        /// <summary>
        /// The entity of the active project with the name.
        /// </summary>
        public bool GetEntity(string strEntityName, ref Entity objEntity)
        {
            objEntity = m_objActiveProject == null ? null : FindByName(m_objActiveProject, strEntityName);
            return objEntity != null;
        }

        private static Entity FindByName(Entity objEntity, string strName)
        {
            if (objEntity.Name == strName) return objEntity;
            foreach (Entity objChild in objEntity.EntityCollection)
            {
                Entity objFound = FindByName(objChild, strName);
                if (objFound != null) return objFound;
            }
            return null;
        }

        public Entity GetParentEntity(long ParentEntityId, long ProjectId)
        {
            return GetParentEntity(ParentEntityId.ToString(), ProjectId.ToString());
        }

        public Entity GetParentEntity(string ParentEntityId, string ProjectId)
        {
            Entity objEntity = null;
            GetEntityByGUID(ParentEntityId, ref objEntity);
            return objEntity;
        }

        public EntityCollection GetProjects() { return m_objProjects; }

        /// <summary>
        /// A removed entity is kept among the deleted Ids and the project marked changed.
        /// </summary>
        public void OnCollectionChanged(string strPrjId, string strEntityID, string strEntityType, enmOperation enmOper)
        {
            if (enmOper == enmOperation.Delete && strEntityID != null) m_htDeletedEntities[strEntityID] = strEntityType;
            SetDeltaChanges(true);
        }

        public void RemoveProject(Entity objEntity)
        {
            m_objProjects.Remove(objEntity);
            if (m_objActiveProject == objEntity) m_objActiveProject = null;
        }

        public bool RemoveRoot()
        {
            if (m_objActiveProject == null) return false;
            RemoveProject(m_objActiveProject);
            return true;
        }

        public void UnsubscribePlugInEvents(Entity objEntity)
        {
            if (objEntity == null) return;
            objEntity.PropertyValueChanged -= EntityPropertyChangeHandler;
            objEntity.CollectionChanged -= EntityCollectionChanged;
        }

        /// <summary>
        /// Opens the project file: when its version is not the tool's, the migration manager is
        /// asked first; then the root entity and its descendants are read into the active project.
        /// </summary>
        public bool OpenProject(string strProjectName)
        {
            if (string.IsNullOrEmpty(strProjectName) || !File.Exists(strProjectName)) return false;
            if (m_objActiveProject != null) CloseProject();
            if (!DAM.OpenDBConnection(strProjectName)) return false;
            BRISARIAVersionInfo objFileVersion = DAM.GetBRISARIAVersionInfo();
            BRISARIAVersionInfo objToolVersion = m_objIToolInfrastructure.GetIConfigMgr().GetCurrentBRISARIAVersion();
            if (objFileVersion != null && objToolVersion != null && objToolVersion.BRISARIAReleaseVersion != null && objFileVersion.CompareTo(objToolVersion) != 0)
            {
                DAM.CloseDBConnection();
                if (!m_objIToolInfrastructure.GetIMigrationMgr().CheckAndMigrate(strProjectName, m_objIToolInfrastructure.GetIVersionMgr()) || !DAM.OpenDBConnection(strProjectName))
                {
                    return false;
                }
            }
            Entity objRoot = DAM.GetRootEntity();
            if (objRoot == null)
            {
                DAM.CloseDBConnection();
                return false;
            }
            m_strProjectFilePath = strProjectName;
            SetEventHandler(objRoot);
            LoadChildren(objRoot);
            SetRoot(objRoot);
            SetDeltaChanges(false);
            m_htDeletedEntities.Clear();
            return true;
        }

        /// <summary>
        /// Reads the stored children of the entity, for each child type its rules allow, and theirs.
        /// </summary>
        private void LoadChildren(Entity objEntity)
        {
            DataTable objChildTables = DAM.SelectChildEntityDetailsTable(objEntity.EntityTypeCode);
            foreach (DataRow objRow in objChildTables.Rows)
            {
                foreach (Entity objChild in DAM.LoadAsDummyEntityCollection(objRow["Child_Table_Name"].ToString(), objEntity.GetPropertyValue("Id")))
                {
                    objChild.ParentEntity = objEntity;
                    SetEventHandler(objChild);
                    objEntity.EntityCollection.Add(objChild);
                    LoadChildren(objChild);
                }
            }
            objEntity.SetPropertyValue("IsLoaded", "True");
        }

        public bool CloseProject()
        {
            if (m_objActiveProject == null) return false;
            DAM.CloseDBConnection();
            ClearAllEntities();
            m_strProjectFilePath = null;
            return true;
        }

        /// <summary>
        /// Writes the active project's tree into its file and raises SaveFileCompleted.
        /// </summary>
        public bool SaveAllProject()
        {
            if (m_objActiveProject == null || !DAM.GetDBConnectionState()) return false;
            EntityCollection objRoots = new EntityCollection();
            objRoots.Add(m_objActiveProject);
            if (!DAM.UpdateEntityCollection(objRoots)) return false;
            SetDeltaChanges(false);
            m_htDeletedEntities.Clear();
            RaiseEvent(217, "SaveFileCompleted");
            return true;
        }

        /// <summary>
        /// Copies the project file to the path, makes it the project's file and saves into it.
        /// </summary>
        public bool SaveAsProject(string filePath, bool ignoreEvents)
        {
            if (m_objActiveProject == null || string.IsNullOrEmpty(filePath)) return false;
            DAM.CloseDBConnection();
            if (!string.Equals(Path.GetFullPath(filePath), Path.GetFullPath(m_strProjectFilePath)))
            {
                File.Copy(m_strProjectFilePath, filePath, true);
            }
            if (!DAM.OpenDBConnection(filePath)) return false;
            m_strProjectFilePath = filePath;
            m_objActiveProject.Name = Path.GetFileNameWithoutExtension(filePath);
            bool bSaved = SaveAllProject();
            if (bSaved && !ignoreEvents) RaiseEvent(198, "SaveAsFileCompleted");
            return bSaved;
        }

        /// <summary>
        /// Makes the project file from the template database, with a root entity named after the
        /// file, opens and saves it and raises CreateNewFileCompleted.
        /// </summary>
        public bool CreateNewProject(string strName)
        {
            if (string.IsNullOrEmpty(strName)) return false;
            if (m_objActiveProject != null) CloseProject();
            if (!DAM.CreateDB(Constants.STRING_TOOLMASTERDB_MDB, strName, string.Empty) || !DAM.OpenDBConnection(strName)) return false;
            Entity objRoot = CreateEntity(null, null, GetRootEntityTypecode(), true);
            if (objRoot == null)
            {
                DAM.CloseDBConnection();
                return false;
            }
            objRoot.Name = Path.GetFileNameWithoutExtension(strName);
            SetEventHandler(objRoot);
            SetRoot(objRoot);
            m_strProjectFilePath = strName;
            if (!SaveAllProject()) return false;
            RaiseEvent(165, "CreateNewFileCompleted");
            return true;
        }

        private void RaiseEvent(int iEventCode, string strEventName)
        {
            EntityEventArgs objArgs = new EntityEventArgs();
            objArgs.EventCode = iEventCode;
            objArgs.EventName = strEventName;
            objArgs.EntityOnEvent = m_objActiveProject;
            m_objIToolInfrastructure.GetIToolEventMgr().RaiseEvent(this, objArgs);
        }

        public bool RemoveProject(string strID)
        {
            Entity objProject = m_objProjects.GetEntity(strID, false);
            if (objProject == null) return false;
            RemoveProject(objProject);
            return true;
        }

        public void LockProject() { if (m_objActiveProject != null) m_objActiveProject.ReadOnly = true; }

        public int GetRootEntityTypecode() { return m_objIToolInfrastructure.GetIConfigMgr().GetRootEntityTypecode(); }

        public string GetDefaultExtension() { return m_objIToolInfrastructure.GetIConfigMgr().GetProjectExtension(); }

        /// <summary>
        /// The whole tree is read when the project opens, so an entity is always loaded.
        /// </summary>
        public bool LoadEntity(ref Entity objEntity) { return objEntity != null; }

        public bool LoadEntityUptoLeaf(ref Entity objEntity) { return objEntity != null; }

        public string ExportProjectasXML() { return null; }

        public string GetActiveDatabaseServerName() { return m_strActiveDatabaseServerName; }

        public string GetActiveDatabaseName() { return m_strProjectFilePath; }

        public bool SetActiveDatabaseServerName(string strActiveDatabaseServerName) { m_strActiveDatabaseServerName = strActiveDatabaseServerName; return true; }

        public bool SetActiveDatabaseName(string strActiveDatabaseName) { m_strProjectFilePath = strActiveDatabaseName; return true; }

        public System.Collections.Hashtable GetDeletedEntitiesId() { return m_htDeletedEntities; }

        public bool SetDeleteConfirmation(bool blnDelete) { m_bDeleteConfirmation = blnDelete; return true; }

        public bool GetDeleteConfirmation() { return m_bDeleteConfirmation; }

        public string ProjectFilePath { get { return m_strProjectFilePath; } }

        public string ChangeFileExtension(string path) { return Path.ChangeExtension(path, GetDefaultExtension()); }

        public string ChangeOriginalFileExtension(string Path) { return System.IO.Path.ChangeExtension(Path, ".mdb"); }

        public string GetActiveProjectTempDBPath(string tempPath) { return System.IO.Path.Combine(tempPath, System.IO.Path.GetFileName(m_strProjectFilePath)); }

        public string GetActiveProjectTargetPath(string targetPath) { return System.IO.Path.Combine(targetPath, System.IO.Path.GetFileName(m_strProjectFilePath)); }

        public bool DeleteTempDBFile(string tempPath)
        {
            if (!File.Exists(tempPath)) return false;
            File.Delete(tempPath);
            return true;
        }

        public bool LoadEntityImage(Entity graphicalEntity) { return graphicalEntity != null; }

        public bool UnloadEntityImage(Entity graphicalEntity) { return graphicalEntity != null; }

        /// <summary>
        /// The project template is read when the configuration names one the program holds.
        /// </summary>
        public bool Initialize()
        {
            if (m_objIToolInfrastructure == null) return false;
            string strTemplate = m_objIToolInfrastructure.GetIConfigMgr().GetTemplateFilePath();
            foreach (string strEvent in new[] { "Cut", "Copy", "Paste", "Delete", "AddChild" }) m_objIToolInfrastructure.GetIToolEventMgr().SubscribeEvent(strEvent, new TFEvent(EventHandler));
            foreach (string strEvent in new[] { "CreateNewFile", "OpenFile", "SaveFile", "SaveAsFile", "CloseFile" }) m_objIToolInfrastructure.GetIToolEventMgr().SubscribeEvent(strEvent, new TFEvent(FileEventHandler));
            m_bTemplateLoaded = !string.IsNullOrEmpty(strTemplate) && m_objRM != null && m_objRM.GetObject(strTemplate) != null && Container.GetITemplateMgr().Initialize();
            return true;
        }

        public bool Uninitialize() { return CloseProject() || true; }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        /// <summary>
        /// The edit events the main frame raises on the selection (its select context): cut and
        /// copy put the selected entity on the memory manager's clipboard (a cut also takes it out
        /// of its parent), paste adds the clipboard's entity under the selected one when its type
        /// may stand there (a copy under new Ids and name), delete removes the selection, add child
        /// adds one entity of the menu's type; each then raises its "...Completed" event.
        /// </summary>
        public void EventHandler(object sender, EntityEventArgs args)
        {
            IMemoryMgr objIMemoryMgr = m_objIToolInfrastructure.GetIMemoryMgr();
            EntityCollection objSelection = args.MultipleSelection ? args.EntitiesOnEvent : new EntityCollection();
            if (!args.MultipleSelection && args.EntityOnEvent != null) objSelection.Add(args.EntityOnEvent);
            if (objSelection == null || objSelection.Count == 0 || m_objActiveProject == null) return;
            bool bDone = false;
            foreach (Entity objEntity in objSelection.Cast<Entity>().ToArray())
            {
                switch (args.EventName)
                {
                    case "Cut":
                    case "Copy":
                        ClipBoardData objData = new ClipBoardData();
                        bDone = objData.SetData(objEntity, objEntity.GetPropertyValue("ParentTypeCode"), m_objIToolInfrastructure.GetToolName(), args.EventName == "Cut" ? enmOperation.CUT : enmOperation.Copy, false) && objIMemoryMgr.SetClipBoardData(objData);
                        if (bDone && args.EventName == "Cut") objEntity.ParentEntity.EntityCollection.Remove(objEntity);
                        break;
                    case "Paste":
                        ClipBoardData objClip = objIMemoryMgr.GetClipBoardData();
                        Entity objPasted = objClip == null ? null : objClip.GetClipBoardEntity(objEntity.EntityTypeCode.ToString());
                        if (objPasted == null) break;
                        if (objClip.GetOperation() == enmOperation.Copy) SetGUIDForEntity(objPasted, objEntity.GetPropertyValue("ProjectId"), objEntity.GetPropertyValue("Id"), false);
                        else objIMemoryMgr.ClearClipBoard();
                        bDone = AddToParent(objPasted, objEntity);
                        break;
                    case "Delete":
                        bDone = objEntity.ParentEntity != null && objEntity.ParentEntity.EntityCollection.Remove(objEntity);
                        break;
                    case "AddChild":
                        bDone = AddChildren(1, args.EntityType, objEntity) == 1;
                        break;
                }
            }
            if (bDone) RaiseEvent(args.EventCode + 1, args.EventName + "Completed");
        }

        /// <summary>
        /// The File menu's events the main frame raises: New asks for the file in the main frame's
        /// New dialog (its name check), Open in its Open dialog, Save As in its Save dialog; New,
        /// Open and Close first ask to save a changed project (the delta check, see
        /// CheckForSave); each then raises its "...Completed" event (New and Save As through
        /// CreateNewProject and SaveAsProject, Save through SaveAllProject).
        /// </summary>
        public void FileEventHandler(object sender, EntityEventArgs args)
        {
            IMainFrame objIMainFrame = m_objIToolInfrastructure.GetIMainFrame();
            string strExtension = GetDefaultExtension();
            string strFilter = m_objIToolInfrastructure.GetToolName() + " (*" + strExtension + ")|*" + strExtension;
            string strPath;
            switch (args.EventName)
            {
                case "CreateNewFile":
                    strPath = objIMainFrame.InvokeNewDlg(strExtension, strFilter);
                    if (strPath != null && CheckForSave(args)) CreateNewProject(strPath);
                    break;
                case "OpenFile":
                    strPath = objIMainFrame.InvokeOpenDlg(strExtension, strFilter);
                    if (strPath != null && CheckForSave(args) && OpenProject(strPath)) RaiseEvent(184, "OpenFileCompleted");
                    break;
                case "SaveFile":
                    SaveAllProject();
                    break;
                case "SaveAsFile":
                    strPath = m_objActiveProject == null ? null : objIMainFrame.InvokeSaveDlg(strExtension, strFilter);
                    if (strPath != null) SaveAsProject(strPath, false);
                    break;
                case "CloseFile":
                    if (CheckForSave(args) && CloseProject()) RaiseEvent(157, "CloseFileCompleted");
                    break;
            }
        }

        /// <summary>
        /// The delta check before the active project closes: the event becomes the memory
        /// manager's event context, and when the project has changes the user is asked to save
        /// them (Yes saves, No leaves the context SaveChangesNo, Cancel returns false and the
        /// project stays open). The user manager's log-off reads the context after its Close.
        /// </summary>
        private bool CheckForSave(EntityEventArgs args)
        {
            m_objIToolInfrastructure.GetIMemoryMgr().SetEventContext(args);
            return m_objIToolInfrastructure.CheckProjectForSave(m_objIToolInfrastructure.GetToolName());
        }

    }
}
