using System;
using System.Collections;
using System.Globalization;
using System.Resources;

namespace ToolFramework
{
    /// <summary>
    /// The open projects and their entity trees (issue 3 writes it: project files and the
    /// data layer). Until then no project is open.
    /// </summary>
    public class ProjectMgr : IProjectMgr
    {
        private IToolInfrastructure m_objIToolInfrastructure;
        private CultureInfo m_objCultureInfo;
        private ResourceManager m_objRM;

        public void Connect(IToolInfrastructure objIToolInfrastructure) { m_objIToolInfrastructure = objIToolInfrastructure; }

        public bool SetRoot(Entity objRootEntity) { return false; }

        public int AddChildren(int nNumberOfChildren, string strEntityType, Entity objParent) { return 0; }

        public bool AddToParent(Entity objChild, Entity objParent) { return false; }

        public bool AddToParentAt(Entity objChild, Entity objParent, int nPosition) { return false; }

        public Entity CreateEntityInstance(string PrjId, string ParentId, string EntityInstanceName) { return default(Entity); }

        public void SubscribePlugInEvents(Entity objEntity) {  }

        public void SetSelectedEntity(Entity objEntity) {  }

        public void SetActiveView(string strViewName) {  }

        public bool UpdateProjectMgr(long lnId, string strPropName, string strValue) { return false; }

        public bool UpdateProjectMgr(string strPath, string strPropName, string strValue) { return false; }

        public void EntityPropertyChangeHandler(string ProjectId, enmType Type) {  }

        public void EntityCollectionChanged(string strPrjId, string strEntityID, string strEntityType, enmOperation enmOper) {  }

        public Entity GetSelectedEntity() { return default(Entity); }

        public bool SetGUIDForEntity(Entity objEntity, string PrjId, string ParentId, bool bRetainCopiedName) { return false; }

        public bool SetEventHandler(Entity objEntity) { return false; }

        public Entity GetActiveProject() { return default(Entity); }

        public bool GetEntityByGUID(string strGUID, ref Entity objEntity) { return false; }

        public void ClearAllEntities() {  }

        public Entity CreateEntity(string PrjId, string ParentId, int EntityTypeCode, bool bWithTemplate) { return default(Entity); }

        public Entity CreateEntity(Entity objParent, string PrjId, string ParentId, int EntityTypeCode, bool bWithTemplate) { return default(Entity); }

        public string GetActiveView() { return null; }

        public bool GetEntity(string strEntityName, ref Entity objEntity) { return false; }

        public Entity GetParentEntity(long ParentEntityId, long ProjectId) { return default(Entity); }

        public Entity GetParentEntity(string ParentEntityId, string ProjectId) { return default(Entity); }

        public EntityCollection GetProjects() { return default(EntityCollection); }

        public void OnCollectionChanged(string strPrjId, string strEntityID, string strEntityType, enmOperation enmOper) {  }

        public void RemoveProject(Entity objEntity) {  }

        public bool RemoveRoot() { return false; }

        public void UnsubscribePlugInEvents(Entity objEntity) {  }

        public bool OpenProject(string strProjectName) { return false; }

        public bool CloseProject() { return false; }

        public bool SaveAllProject() { return false; }

        public bool SaveAsProject(string filePath, bool ignoreEvents) { return false; }

        public bool CreateNewProject(string strName) { return false; }

        public bool RemoveProject(string strID) { return false; }

        public void LockProject() {  }

        public int GetRootEntityTypecode() { return 0; }

        public string GetDefaultExtension() { return null; }

        public bool LoadEntity(ref Entity objEntity) { return false; }

        public bool LoadEntityUptoLeaf(ref Entity objEntity) { return false; }

        public string ExportProjectasXML() { return null; }

        public string GetActiveDatabaseServerName() { return null; }

        public string GetActiveDatabaseName() { return null; }

        public bool SetActiveDatabaseServerName(string strActiveDatabaseServerName) { return false; }

        public bool SetActiveDatabaseName(string strActiveDatabaseName) { return false; }

        public System.Collections.Hashtable GetDeletedEntitiesId() { return default(System.Collections.Hashtable); }

        public bool SetDeleteConfirmation(bool blnDelete) { return false; }

        public bool GetDeleteConfirmation() { return false; }

        public string ProjectFilePath { get { return null; } }

        public string ChangeFileExtension(string path) { return null; }

        public string ChangeOriginalFileExtension(string Path) { return null; }

        public string GetActiveProjectTempDBPath(string tempPath) { return null; }

        public string GetActiveProjectTargetPath(string targetPath) { return null; }

        public bool DeleteTempDBFile(string tempPath) { return false; }

        public bool LoadEntityImage(Entity graphicalEntity) { return false; }

        public bool UnloadEntityImage(Entity graphicalEntity) { return false; }

        public bool Initialize() { return m_objIToolInfrastructure != null; }

        public bool Uninitialize() { return true; }

        public void Localize(CultureInfo objCultureInfo, ResourceManager objRM)
        {
            if (objCultureInfo != null && objRM != null)
            {
                m_objCultureInfo = objCultureInfo;
                m_objRM = objRM;
            }
        }

        public void EventHandler(object sender, EntityEventArgs args) {  }

    }
}
